// Stand-in for the Unity engine (see README.md): the frame loop, time, input, scenes and the UI's two components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { LeftShift }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();

        // The host holds these for the next frame: "Axis=value", or the name of a button or key.
        public static void Hold(params string[] tokens)
        {
            heldBefore = held;
            held = new HashSet<string>();
            axes.Clear();
            foreach (string[] token in tokens.Select(t => t.Split('=')))
            {
                if (token.Length == 2) axes[token[0]] = float.Parse(token[1]);
                else held.Add(token[0]);
            }
        }

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public static class Application
    {
        public static bool quitting;
        public static void Quit() => quitting = true;
    }

    // The host's side of the engine: the loaded scene's objects and one frame of the loop.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyQueue = new List<GameObject>();
        // Frames drawn a physics step: 2 is a machine twice as fast, with frames of 0.01 s.
        public static int framesPerStep = 1;
        static int frame;

        public static void Frame()
        {
            Time.deltaTime = Physics.step / framesPerStep * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (Time.timeScale > 0 && ++frame % framesPerStep == 0)
            {
                Behaviours().ForEach(b => Call(b, "FixedUpdate"));
                Physics.Step();
            }
            Behaviours().ForEach(b => Call(b, "Update"));
            destroyQueue.ForEach(o => o.Remove());
            destroyQueue.Clear();
            SceneManager.EndFrame();
        }

        // Calls a script's method by name, private or public, as the engine does.
        public static void Call(Component component, string method, params object[] args) =>
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers how each scene is built.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string loadedScene;
        static string nextScene;

        public static void LoadSceneAsync(string sceneName) => nextScene = sceneName;

        public static void LoadScene(string sceneName)
        {
            Engine.objects.ToList().ForEach(o => o.Remove());
            loadedScene = sceneName;
            scenes[sceneName]();
        }

        internal static void EndFrame()
        {
            string sceneName = nextScene;
            nextScene = null;
            if (sceneName != null) LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

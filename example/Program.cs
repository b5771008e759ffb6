// The start: does the engine's part on the stand-in. It loads a scene, feeds input a line at a time and
// prints the screen after each line.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            Console.Write(Step(line));
        }
    }

    public static void Start(string sceneName)
    {
        Scenes.Register();
        Time.time = 0;
        Time.timeScale = 1;
        Engine.framesPerStep = 1;
        Application.quitting = false;
        SceneManager.LoadScene(sceneName);
    }

    // "[N] TOKEN..." holds the tokens for N frames; "click METHOD" clicks a button of the scene's LoadScenes.
    public static string Step(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.Hold();
        if (words.Length == 2 && words[0] == "click")
        {
            Engine.Call(Engine.objects.Select(o => o.GetComponent<LoadScenes>()).First(c => c != null), words[1]);
            words = new string[0];
        }
        if (words.Length > 0 && int.TryParse(words[0], out int frames)) words = words[1..];
        else frames = 1;
        for (int i = 0; i < frames; i++)
        {
            Input.Hold(words);
            Engine.Frame();
        }
        return Screen();
    }

    public static string Screen()
    {
        var screen = new StringBuilder($"{SceneManager.loadedScene} t={Time.time:F2}\n");
        GameObject car = GameObject.Find("Car");
        if (car != null) screen.Append($"Car {car.transform.position} {car.transform.eulerAngles.y:F2}\n");
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            if (text != null) screen.Append($"{o.name}: {text.text}\n");
            else if (image != null) screen.Append($"{o.name}: {image.fillAmount:F2}\n");
        }
        return screen.ToString();
    }
}

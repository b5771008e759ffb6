// Stand-in for the Unity engine (see README.md): objects, components and the loaded scene's list of them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject can be queued: the cast throws for a component, whereas Unity can also
        /// destroy a single component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add((GameObject)obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            copy.transform.localScale = original.transform.localScale;
            // Components are copied with MemberwiseClone, so their reference fields still point at
            // the original's objects, and children are not copied; Unity copies the whole
            // hierarchy and points internal references at the copies.
            copy.components.AddRange(original.components.Skip(1).Select(c => c.CopyTo(copy)));
            return copy;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Dead(Object o) => o is null || o.destroyed;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        // A prefab stays out of the scene: only its copies are found and updated.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab) Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal void Remove()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(this);
            transform.children.ForEach(c => c.gameObject.Remove());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal Component CopyTo(GameObject copy)
        {
            var component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    // Positions are world positions; the parent only hides its children and lets Find reach them.
    public class Transform : Component
    {
        const float Deg2Rad = MathF.PI / 180;
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        Vector3 angles;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Transform parent
        {
            get => parentTransform;
            // Setting null throws here, while Unity accepts null to detach the object.
            set { parentTransform = value; value.children.Add(this); }
        }

        // Yaw and pitch only: roll is left out.
        public Vector3 forward => new Vector3(Sin(angles.y) * Cos(angles.x), -Sin(angles.x), Cos(angles.y) * Cos(angles.x));
        public Vector3 up => new Vector3(Sin(angles.y) * Sin(angles.x), Cos(angles.x), Cos(angles.y) * Sin(angles.x));

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(-MathF.Atan2(d.y, flat) / Deg2Rad, MathF.Atan2(d.x, d.z) / Deg2Rad, 0);
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
        static float Sin(float degrees) => MathF.Sin(degrees * Deg2Rad);
        static float Cos(float degrees) => MathF.Cos(degrees * Deg2Rad);
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;

        // Stands in for the audio device: prints what would be heard.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"sound {clip.name} at {position}");
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored; Unity adds the required component when the script is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class HideInInspector : Attribute { }
}

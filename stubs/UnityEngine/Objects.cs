// Stand-in for the Unity engine's scene objects (UnityEngine): game objects, their components and
// behaviours, with only the members the scripts call. Unity itself is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString() { return name; }

        /// <summary>Removes a game object and its children from the scene.</summary>
        public static void Destroy(Object obj)
        {
            // Removes the object and its children at once, where Unity waits until the frame's
            // end; a component passed here is left in place, where Unity would remove it.
            if (obj is GameObject go) Engine.Remove(go);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // A MonoBehaviour added here gets Awake only from the engine's next frame, where Unity
            // calls it inside AddComponent when the object is active.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        /// <summary>Active objects only, as in Unity.</summary>
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(go => go.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(go => go.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    /// <summary>Keeps the world position and rotation; setting the parent keeps both.</summary>
    public class Transform : Component
    {
        /// <summary>
        /// A plain world position: moving a parent leaves its children where they were, unlike
        /// Unity, where children move with their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }

    /// <summary>Awake, Start and Update are found by name and called by the engine's frame.</summary>
    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time); }

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(routine); }

        public static void print(object message) { Console.WriteLine(message); }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A sphere around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Camera : Component { }

    /// <summary>Keeps its bool parameters; there are no clips to play.</summary>
    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>A named blank: there is no art here.</summary>
    public class Sprite : Object { }

    public class HideInInspector : Attribute { }
}

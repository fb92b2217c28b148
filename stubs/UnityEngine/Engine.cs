// Stand-in for the Unity engine's player loop: the part a host runs. It holds the scene, runs
// frames in Unity's order and scaled time, and loads a scene through the builder the host
// registers for its index. Unity itself is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameLength = 1f / 60f;
        const double Epsilon = 1e-6;

        /// <summary>The host's scene builders, by build index.</summary>
        public static readonly Dictionary<int, Action> Builders = new Dictionary<int, Action>();
        public static bool HasQuit { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int levelToLoad = -1;
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> coroutines = new List<Pending>();
        static double time;
        static int frame;

        class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public int frame;
        }

        /// <summary>The objects that are active in hierarchy, in the order they were made.</summary>
        public static List<GameObject> Live() { return objects.Where(go => go.activeInHierarchy).ToList(); }

        public static List<GameObject> Roots() { return objects.Where(go => go.transform.parent == null).ToList(); }

        /// <summary>A fresh engine: no scene, no time passed, time scale 1, audio on, no key down.</summary>
        public static void Reset()
        {
            Clear();
            time = 0;
            levelToLoad = -1;
            HasQuit = false;
            Time.timeScale = 1f;
            AudioListener.pause = false;
            Input.pressed = Input.down = Input.up = KeyCode.None;
        }

        /// <summary>Removes every object and runs the builder of that index; static fields stay.</summary>
        public static void Load(int index)
        {
            Clear();
            Application.loadedLevel = index;
            Builders[index]();
        }

        /// <summary>The key is down in the next frame and up in the one after.</summary>
        public static void Press(KeyCode key) { Input.pressed = key; }

        /// <summary>One frame; true when it ended by loading a scene.</summary>
        public static bool Frame()
        {
            frame++;
            Time.deltaTime = FrameLength * Time.timeScale;
            time += Time.deltaTime;
            Input.up = Input.down;
            Input.down = Input.pressed;
            Input.pressed = KeyCode.None;
            foreach (MonoBehaviour b in Behaviours()) if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in Behaviours()) if (b.awoken && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "Update");
            foreach (Pending p in invokes.Where(p => p.due <= time + Epsilon).ToList())
            {
                invokes.Remove(p);
                if (!p.owner.gameObject.destroyed) Guard(() => p.owner.Call(p.method));
            }
            foreach (Pending p in coroutines.Where(p => p.frame < frame && p.due <= time + Epsilon).ToList())
            {
                if (p.owner.gameObject.activeInHierarchy) Step(p); else coroutines.Remove(p);
            }
            if (levelToLoad < 0) return false;
            int level = levelToLoad;
            levelToLoad = -1;
            Load(level);
            return true;
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent = null;
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
        }

        internal static void Schedule(MonoBehaviour owner, string method, float seconds)
        {
            invokes.Add(new Pending { owner = owner, method = method, due = time + seconds });
        }

        /// <summary>Runs the routine to its first yield at once.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Pending p = new Pending { owner = owner, routine = routine };
            coroutines.Add(p);
            Step(p);
        }

        internal static void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(p => p.routine == routine); }

        static void Step(Pending p)
        {
            bool running = false;
            Guard(() => running = p.routine.MoveNext());
            if (!running) { coroutines.Remove(p); return; }
            p.frame = frame;
            p.due = time + (p.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
        }

        static void Call(MonoBehaviour b, string method)
        {
            if (b.enabled && b.gameObject.activeInHierarchy) Guard(() => b.Call(method));
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Console.Error.WriteLine(cause.GetType().Name + ": " + cause.Message);
            }
        }

        static void Clear()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
        }
    }
}

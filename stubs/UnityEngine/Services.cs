// Stand-in for the Unity engine's services (UnityEngine): time, input, saved preferences, the
// application, physics rays against sphere colliders, debug drawing and random numbers, with only
// the members the scripts call. Unity itself is not rebuilt here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled: 0 while timeScale is 0.</summary>
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode pressed, down, up;

        public static bool GetKeyDown(KeyCode key) { return key == down; }

        public static bool GetKeyUp(KeyCode key) { return key == up; }
    }

    /// <summary>Kept in a text file, one "key=value" a line, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        public const string File = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values().TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values().TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
            Save();
        }

        static void Set(string key, object value)
        {
            Values()[key] = value;
            Save();
        }

        static void Save()
        {
            System.IO.File.WriteAllLines(File, values.Select(v => v.Key + "=" + (v.Value is float f
                ? f.ToString("0.0#######", CultureInfo.InvariantCulture) : v.Value.ToString())));
        }

        static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (!System.IO.File.Exists(File)) return values;
            foreach (string[] pair in System.IO.File.ReadAllLines(File).Select(line => line.Split('=')))
            {
                values[pair[0]] = pair[1].Contains('.') ? float.Parse(pair[1], CultureInfo.InvariantCulture) : (object)int.Parse(pair[1]);
            }
            return values;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>The scene of that index replaces this one after the frame.</summary>
        public static void LoadLevel(int index) { Engine.levelToLoad = index; }

        /// <summary>There is no browser here: prints the address.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>Prints, and ends the host's run.</summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.HasQuit = true;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest sphere collider along the ray within maxDistance; one that holds the
        /// ray's start is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float nearest = maxDistance;
            foreach (Collider c in Engine.Live().SelectMany(go => go.GetComponents<Collider>()))
            {
                Vector3 toCenter = c.transform.position - origin;
                float along = Vector3.Dot(toCenter, dir);
                float missSquared = toCenter.sqrMagnitude - along * along;
                float r2 = c.radius * c.radius;
                if (toCenter.sqrMagnitude <= r2 || missSquared > r2) continue;
                float distance = along - (float)Math.Sqrt(r2 - missSquared);
                if (distance < 0 || distance > nearest) continue;
                nearest = distance;
                hitInfo = new RaycastHit { point = origin + dir * distance, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>There is no renderer: drawing does nothing.</summary>
    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }
}

// The host's loop: starts in the menu scene and reads the player's input from standard input, one
// line an input, then runs a frame. See README.md for the lines it takes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>A fresh engine in the menu scene, its first frame run.</summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.Reset();
        Engine.Load(Scenes.Menu);
        Step();
    }

    /// <summary>One input of the player's, then one frame.</summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            if (words[0] == "show") { Show(); return; }
            if (words[0] == "wait")
            {
                for (int i = 0; i < float.Parse(words[1]) / Engine.FrameLength; i++) Step();
                return;
            }
            if (words[0] == "key")
            {
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                Step();
            }
            else if (words[0] == "move") GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
            else if (words[0] == "kill") Kill();
            else Click(words);
        }
        catch (Exception e)
        {
            Console.WriteLine("? " + line + ": " + e.Message);
            return;
        }
        Step();
    }

    /// <summary>The first component of that type on an active object.</summary>
    public static T Find<T>() where T : Component { return (T)Find(typeof(T).Name); }

    /// <summary>A frame, and the first frame of a scene that it loaded.</summary>
    static void Step()
    {
        if (Engine.Frame()) Engine.Frame();
    }

    /// <summary>What a button's click does: a public method with its one argument, int or string.</summary>
    static void Click(string[] words)
    {
        string[] name = words[0].Split('.');
        Component target = Find(name[0]) ?? throw new ArgumentException("no " + name[0] + " in the scene");
        MethodInfo method = target.GetType().GetMethod(name[1]) ?? throw new ArgumentException("no method " + name[1]);
        object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(words[1]) : (object)words[1]).ToArray();
        try { method.Invoke(target, args); }
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
    }

    static Component Find(string typeName)
    {
        return Engine.Live().SelectMany(go => go.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == typeName);
    }

    /// <summary>The player's gun kills the nearest enemy.</summary>
    static void Kill()
    {
        Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
        GameObject enemy = GameObject.FindGameObjectsWithTag("enemy").OrderBy(e => Vector3.Distance(e.transform.position, player)).First();
        enemy.GetComponent<EnemyAI>().Health = 0;
        UnityEngine.Object.Destroy(enemy);
    }

    static void Show()
    {
        foreach (GameObject root in Engine.Roots()) Show(root, "");
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", File.Exists(PlayerPrefs.File) ? File.ReadAllLines(PlayerPrefs.File) : new string[0]));
        Console.WriteLine("timeScale " + Time.timeScale + ", audio " + (AudioListener.pause ? "paused" : "on"));
    }

    static void Show(GameObject go, string indent)
    {
        string line = indent + go.name;
        if (!go.activeSelf) { Console.WriteLine(line + " (off)"); return; }
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Text text) line += " \"" + text.text + "\"";
            if (c is Image image) line += " [" + image.sprite + "]";
            if (c is Slider slider) line += " = " + slider.value;
            if (c is Button button && !button.interactable) line += " (locked)";
            if (c is Animator animator) line += " {" + string.Join(" ", Scenes.EnemyFlags.Where(animator.GetBool)) + "}";
        }
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}

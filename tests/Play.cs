using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays from a fresh save, through the example's scenes and input lines.</summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        GamePlayDesign.isLevelComplete = false;
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    protected static MainMenu Menu() { return Host.Find<MainMenu>(); }

    /// <summary>The menu, then the level chosen with 5 enemies and started with "play" twice.</summary>
    protected static GamePlayDesign StartLevel(int level)
    {
        Host.Start();
        Do("MainMenu.levelSelection " + level, "MainMenu.TotalEnemies 5", "MainMenu.TopPanel play", "MainMenu.TopPanel play");
        return Host.Find<GamePlayDesign>();
    }

    protected static EnemyAI[] Enemies()
    {
        return GameObject.FindGameObjectsWithTag("enemy").Select(e => e.GetComponent<EnemyAI>()).ToArray();
    }

    protected static bool On(GameObject go, int child) { return go.transform.GetChild(child).gameObject.activeSelf; }

    protected static Sprite Sprite(GameObject go, int child) { return go.transform.GetChild(child).GetComponent<Image>().sprite; }

    /// <summary>What the action prints.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}

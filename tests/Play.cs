using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the start does: the example's scenes and commands, in a save folder of the test's own.</summary>
static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    /// <summary>
    /// A new start, as when the program runs again: every object goes, the progress that a start
    /// would not hold yet is cleared, and the menu loads. A new save folder unless one is given.
    /// </summary>
    public static string NewStart(string folder = null)
    {
        Engine.Reset();
        PlayerData.instance = null;
        PlayerData.missionLevel = PlayerData.steeringType = 0;
        Application.persistentDataPath = folder ?? Path.Combine(Path.GetTempPath(), "arena-tests", Guid.NewGuid().ToString());
        SceneManager.LoadScene("menu");
        Engine.Step();
        return Application.persistentDataPath;
    }

    /// <summary>From a first start's menu: levels up to this one opened, then its button and a frame.</summary>
    public static void Mission(int level = 1)
    {
        PlayerData.highestLevel = level;
        Find("MenuManager").GetComponent<MenuManager>().OpenLevels();
        Run("click Start", "click Steering1", "click Level" + level, "frames 1");
    }

    /// <summary>Runs the example's commands and returns what they print.</summary>
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
                Program.Run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>The first object of that name, active or not.</summary>
    public static GameObject Find(string name)
    {
        return Engine.Objects.First(go => go.name == name);
    }

    public static bool Active(string name)
    {
        return Find(name).activeInHierarchy;
    }

    public static GameManager Game => GameManager.instance;
}

using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as examples/Play does, on a fresh engine and a fresh save file, and
// drives it with the same typed commands.
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Engine.Reset();
        // Static events and queues would otherwise still hold the objects of the previous test.
        foreach (FieldInfo f in typeof(GameData).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
        {
            if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly)
            {
                f.SetValue(null, null);
            }
            else if (f.GetValue(null) is Queue queue)
            {
                f.FieldType.GetMethod("Clear").Invoke(queue, null);
            }
        }
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    // What the game logged so far.
    protected string Output
    {
        get { return output.ToString(); }
    }

    // The logged lines that read exactly so.
    protected string[] Lines(string text)
    {
        return Output.Split('\n').Where(line => line.Trim() == text).ToArray();
    }

    protected static GameData Data
    {
        get { return GameData.instance; }
    }

    // Starts as examples/Play does: the scenes, the Android shell's call, the menu, one frame.
    protected static void Start()
    {
        Scenes.Register();
        Module.InitAndroidCustomAPI();
        SceneManager.LoadScene("MenuGame");
        Engine.Frame();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    // From the menu to a one-player game on that map.
    protected static void PlayMap(int map)
    {
        Start();
        Run("tap MapUI.ShowMapUI1P", "tap MapItem#" + map + ".SelectMap", "wait 1");
    }

    protected static GameplayController Game
    {
        get { return GameplayController.instance; }
    }

    // Press for the run-up, release to jump.
    protected static void Jump()
    {
        Run("tap GameplayController.OnPressDownScreen", "wait 0.5", "tap GameplayController.OnPressUpScreen");
    }

    // A jump with a tuck from the first to the second second of the flight; from stage 0 it
    // enters the water well.
    protected static void TuckedDive()
    {
        Jump();
        Run("wait 1", "tap GameplayController.OnPressDownScreen", "wait 1", "tap GameplayController.OnPressUpScreen", "wait 8");
    }

    // The word the entry was judged with, while it shows.
    protected static string Judged()
    {
        GameObject text = Game.IngameUI.TextDoneJump;
        return text.activeSelf ? text.transform.GetChild(1).GetComponent<UILabel>().text : null;
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }
}

using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts the game as the Android shell and Unity would, then plays it from typed commands, one a
// line (see Commands).
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Module.InitAndroidCustomAPI();
        SceneManager.LoadScene("MenuGame");

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line))
            {
                break;
            }
        }
        if (Engine.ErrorCount > 0)
        {
            Console.WriteLine("errors logged: " + Engine.ErrorCount);
        }
    }
}

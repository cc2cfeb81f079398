// The start: does the engine's part for the game's scripts. It builds the levels in code (Levels.cs),
// loads level 0 and runs the frame loop from commands typed one a line (Commands.cs).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.Logged = Console.WriteLine;
        Start("playerprefs.txt");
        Console.WriteLine("commands: " + Commands.Usage);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line)) { }
    }

    /// <summary>Clears the engine, keeps PlayerPrefs in the given file and loads level 0.</summary>
    public static void Start(string prefsFile)
    {
        Engine.Reset();
        PlayerPrefs.path = prefsFile;
        Engine.levels[0] = Levels.Menu;
        Engine.levels[1] = Levels.Game;
        Application.LoadLevel(0);
        Engine.Frame();
    }
}

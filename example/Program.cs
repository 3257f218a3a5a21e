// The game's start, in Unity's place: loads the Menu scene (or the one --scene names) on the
// PlayerPrefs file that --prefs names, then runs the commands read from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = "playerprefs.txt", scene = "Menu";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--scene") scene = args[i + 1];
        }
        Play.Launch(prefs, scene);
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Play.Run(line);
        }
        Application.Quit();
    }
}

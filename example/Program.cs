// The start: plays the engine's part for the game's scripts on the engine stand-in. It builds the
// first scene, steps frames, and reads commands from standard input, one a line.
using UnityEngine;

public static class Program
{
    /// <summary>Starts from LoadingScene, or from the scene named as the first argument, as the editor plays an open scene.</summary>
    public static void Main(string[] args)
    {
        Scenes.Start(args.Length > 0 ? args[0] : "LoadingScene");
        string line;
        while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit")
            Commands.Run(line);
    }
}

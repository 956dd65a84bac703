// The start: plays the engine's part for the game's scripts on the engine stand-in. It builds the
// first scene, steps frames, and reads commands from standard input, one a line.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit")
            Commands.Run(line);
    }
}

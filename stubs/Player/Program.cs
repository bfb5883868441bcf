// The example player: does the Unity engine's part for the game's scripts. It loads scene 0, then reads one
// command a line from standard input (show, call, click, gui, key, wait, load, quit), each followed by one frame.
using System;
using UnityEngine;

namespace ExamplePlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Start();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                string output = Commands.Run(line);
                if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
            }
            if (Engine.QuitRequested) Console.WriteLine("(the game quit)");
            return 0;
        }
    }
}

// The start: Unity's part and no more. Registers the scene builders, loads the first scene,
// runs frames and reads the player's typed commands (see README.md).
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var log = Environment.GetEnvironmentVariable("GAME_LOG");
            Debug.Output = string.IsNullOrEmpty(log) ? TextWriter.Null : new StreamWriter(log, true) { AutoFlush = true };
            var game = new GameSession();
            game.Start();
            var console = new Commands(game, Console.Out);
            console.Execute("show");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!console.Execute(line)) break;
            }
            EngineLoop.Quit();
            return 0;
        }
    }
}

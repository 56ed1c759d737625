// A run of the game as the host starts it, in a data folder of its own.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class GameRun
    {
        public readonly string DataDir;
        public readonly GameSession Session = new GameSession();
        public readonly StringWriter Output = new StringWriter();
        public readonly Commands Commands;

        public GameRun(string dataDir = null)
        {
            DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            UnityEngine.Debug.Output = TextWriter.Null;
            Commands = new Commands(Session, Output);
            Session.Start();
        }

        // Runs a player's command and returns what the host printed for it.
        public string Do(string command)
        {
            Output.GetStringBuilder().Clear();
            Commands.Execute(command);
            return Output.ToString();
        }
    }
}

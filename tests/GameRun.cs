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

        // A start of the game; the statics of an earlier run are dropped, as with a new process.
        public GameRun(string dataDir = null)
        {
            UnityEngine.Purchasing.Purchaser.m_StoreController = null;
            GMHZ_Show.IncentivizedComplited = null;
            GMHZ_Show.IncentivizedIncomplited = null;
            DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            UnityEngine.Debug.Output = TextWriter.Null;
            Commands = new Commands(Session, Output);
            Session.Start();
        }

        // A first run, with the daily reward window that opens at start closed.
        public static GameRun Menu()
        {
            var run = new GameRun();
            run.Do("press backButton");
            return run;
        }

        // Career, the class, the Nth mission of the list, Play in the description, the commands in the booster
        // shop and its Play; the level loads and its dialogs are closed.
        public string Play(string classButton = "_suvButton", int mission = 1, params string[] inShop)
        {
            Do("press ScreenMainMenu._careerButton");
            Do("press ScreenChooseMissionClass." + classButton);
            Do("press _startButton#" + mission);
            Do("press ScreenMissionDescription._loadLevelButton");
            foreach (var command in inShop) Do(command);
            Do("press ScreenBoosterShop._loadLevelButton");
            var screen = Do("wait 8");
            while (screen.Contains("[ScreenPopupMission]")) screen = Do("press CloseButton");
            return screen;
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

// Achievements, game services, DLC maps, quality and console.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DLCSystem;
using GameServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Checks achievements, game-service sign-in, DLC map downloads, and the first-start graphics
    /// and console setup through GameRun, reading PlayerPrefs, singletons, files and the active
    /// scene. WaitFor pumps game frames with real sleeps between them, so work done on other
    /// threads has time to land. Restarts on the same DataDir show what was saved. The failure test
    /// points the DLC manager at a local listener that accepts a connection and never answers, so
    /// the download hangs until cancelled, and fails once the listener stops.
    /// </summary>
    public class ServiceTests
    {
        // Frames with real time between them: the download's callbacks come from other threads.
        private static bool WaitFor(GameRun run, Func<bool> condition)
        {
            // Up to 500 rounds of a 10 ms sleep plus 0.05 s of game time, so at least 5 seconds of
            // real time before giving up.
            for (int i = 0; i < 500 && !condition(); i++)
            {
                Thread.Sleep(10);
                run.Session.Wait(0.05f);
            }
            // Checked once more, so a condition that turns true on the last round still counts.
            return condition();
        }

        [Fact]
        public void AchievementEarnedAtItsLimitShowsItsPopupAndIsClaimedOnceInTheProfile()
        {
            var run = new GameRun();
            // One car purchase reaches the first purchase achievement's limit of 1, shows its
            // popup and saves the counter.
            AchievementsController.Instance.Increment(StatisticValues.BuyCar);
            Assert.Contains("[AchievementButton]\n  AchievementNameText: First purchase", run.Do("show").Replace("\r", ""));
            Assert.Equal(1, PlayerPrefs.GetInt("BuyCar"));

            var profile = run.Do("press profileButton");
            // The limit-1 achievement can be claimed; another at 1/5 cannot yet.
            Assert.Contains("AchievementBarProgressCountText: 1/1\n  button AchievementGetRewardButton\n", profile.Replace("\r", ""));
            Assert.Contains("AchievementBarProgressCountText: 1/5\n  button AchievementGetRewardButton (disabled)", profile.Replace("\r", ""));
            run.Do("press AchievementGetRewardButton");
            // Claiming pays 500 gold and removes the active claim button.
            Assert.Equal(500, PlayerData.Instance.Gold);
            Assert.DoesNotContain("button AchievementGetRewardButton\n", run.Do("show").Replace("\r", ""));

            // After a restart the claimed achievement is still listed, and nothing is left to
            // claim.
            new GameRun(run.DataDir);
            Assert.Contains(AchievementNames.BuyFirstCar, PlayerData.AchievmentsGetting);
            Assert.False(AchievementsController.Instance.IsHaveRewardForGet());
        }

        [Fact]
        public void AchievementIsEarnedOnlyAtItsLimit()
        {
            var run = new GameRun();
            // Nine loot box openings are below the limit; the tenth reaches it and gives exactly
            // one reward.
            for (int i = 0; i < 9; i++) AchievementsController.Instance.Increment(StatisticValues.OpenLootbox);
            Assert.False(AchievementsController.Instance.IsHaveRewardForGet());
            AchievementsController.Instance.Increment(StatisticValues.OpenLootbox);
            Assert.Equal(1, AchievementsController.Instance.RewardForGetCount());
        }

        [Fact]
        public void SignInAnswersNotSignedInSoProgressAndTheLeaderboardAreSkipped()
        {
            var run = new GameRun();
            var services = GameServiceManager.Instance;
            Assert.False(services.IsAutheticated);
            Assert.Null(services.AchievementsController);
            Assert.Null(services.LeaderboardController);
            // Non-null starting values, so the null asserts prove the callback ran with nulls.
            object board = "", score = "";
            services.LoadLeaderboard(LeaderboardNames.Main, 10, false, UnityEngine.SocialPlatforms.TimeScope.AllTime, (b, s) => { board = b; score = s; });
            Assert.Null(board);
            Assert.Null(score);
            bool? reported = null;
            services.ReportScore(LeaderboardNames.Main, 5, ok => reported = ok);
            Assert.False(reported);
            // With no sign-in, IsFirstAuth is never written.
            Assert.False(PlayerPrefs.HasKey("IsFirstAuth"));
        }

        [Fact]
        public void DlcMapIsDownloadedMarkedDownloadedAndItsSceneLoaded()
        {
            var run = new GameRun();
            // Marks the company's first mission finished, so its second mission, the snow map, can
            // be started.
            PlayerData.extraCompaniesMissionsSettings.AllCompaniesMissionsSettings[0].missionsConfig.FinishedMissionsList[0].FinishedMission = 1;
            run.Do("press selectButton");
            Assert.Contains("Snow pass", run.Do("press _startButton#2"));
            run.Do("press _loadLevelButton");
            run.Do("press ScreenBoosterShop._loadLevelButton");
            // The load downloads the DLC part and then switches to level_taiga.
            Assert.True(WaitFor(run, () => SceneManager.GetActiveScene().name.Contains("level_taiga")));
            Assert.Equal(1, PlayerPrefs.GetInt("part3.isDownloaded"));
            Assert.True(File.Exists(Path.Combine(run.DataDir, "dlc", "part3")));

            // After a restart, the loader scene loads level_taiga from the part already on disk.
            var again = new GameRun(run.DataDir);
            Singleton<SceneLoaderController>.Instance.sceneToLoadName = "level_taiga";
            SceneManager.LoadScene("LoadScrene");
            Assert.True(WaitFor(again, () => SceneManager.GetActiveScene().name.Contains("level_taiga")));
        }

        [Fact]
        public void CancelledDownloadCanBeRetriedAndAFailedOneDeletesThePartialFileAndShowsTheError()
        {
            var run = new GameRun();
            // Port 0 picks a free port; the accept callback does nothing, so the request gets no
            // answer.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            server.BeginAcceptTcpClient(_ => { }, null);
            // Points the DLC manager at the local listener.
            Singleton<DLCManager>.Instance.CopyParams("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port, "game", InitMode.On_Start, false);
            Singleton<SceneLoaderController>.Instance.sceneToLoadName = "level_taiga";
            SceneManager.LoadScene("LoadScrene");
            var partial = Path.Combine(run.DataDir, "dlc", "part3");
            // The partial file appears once the download has started.
            Assert.True(WaitFor(run, () => File.Exists(partial)));

            run.Do("press cancelButton");
            Assert.True(WaitFor(run, () => run.Do("show").Contains("bytesText: Canceled")));
            // Stopping the listener makes the retry fail.
            server.Stop();
            run.Do("press downloadButton");
            Assert.True(WaitFor(run, () => run.Do("show").Contains("errorText: Download failed")));
            // The failure deletes the partial file, sets no downloaded flag and stays on the
            // loader scene.
            Assert.False(File.Exists(partial));
            Assert.Contains("button downloadButton", run.Do("show"));
            Assert.False(PlayerPrefs.HasKey("part3.isDownloaded"));
            Assert.Equal("LoadScrene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void QualityIsChosenAtTheFirstStartOnlyAndTheConsoleFollowsItsConfig()
        {
            var run = new GameRun();
            Assert.Equal(SettingsGraphicsEnum.High, PlayerData.SettingsGraphics);
            // The console reporter is a private field, so it is read by reflection; the config
            // leaves it inactive.
            var reporter = (Reporter)typeof(ReporterController).GetField("reporter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ReporterController.Instance);
            Assert.False(reporter.gameObject.activeSelf);

            // A second start keeps the quality chosen at the first one.
            new GameRun(run.DataDir);
            Assert.Equal(SettingsGraphicsEnum.High, PlayerData.SettingsGraphics);
        }
    }
}

// Boot and profile.
using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void BootLoadsTheMenuAndShowsTheMainMenu()
        {
            // Constructing GameRun boots the game and leaves "menu" as the active scene.
            var run = new GameRun();
            Assert.Equal("menu", SceneManager.GetActiveScene().name);
            var screen = run.Do("show");
            Assert.Contains("[ScreenMainMenu]", screen);
            Assert.Contains("button _careerButton", screen);
        }

        [Fact]
        public void FirstRunSavesTheDefaultProfileAndALaterRunLoadsIt()
        {
            // A fresh data directory gets a default profile saved, with 10 oil.
            var first = new GameRun();
            Assert.True(File.Exists(Path.Combine(first.DataDir, "playerInformation_v1_4.json")));
            Assert.Equal(10, PlayerData.Instance.Oil);
            PlayerData.Instance.SetMusicMute(true);
            PlayerData.Instance.ChangeGold(250);

            // Booting again on the same DataDir loads the saved file, so the mute setting and the
            // 250 gold must both have been written to disk.
            new GameRun(first.DataDir);
            Assert.True(PlayerData.MusicMute);
            Assert.Equal(250, PlayerData.Instance.Gold);
        }
    }
}

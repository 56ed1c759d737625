// Upgrades, tuning, settings.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test starts a fresh run from the main menu, works the garage screens through host
    /// commands and then checks PlayerData and the car object itself; tests that end with new
    /// GameRun(run.DataDir) restart the game on the same data folder to show what the profile kept.
    /// </summary>
    public class GarageTests
    {
        /// <summary>
        /// Opens the dealer, the first garage and then a button of the lower panel: in these tests
        /// chooseButton#1 leads to ScreenUpgrade and chooseButton#2 to ScreenTuning.
        /// </summary>
        private static GameRun InGarage(string downPanelButton)
        {
            var run = GameRun.Menu();
            Garage.Do(run, "press ScreenMainMenu._dealerButton");
            Garage.Do(run, "press _garageButton#1");
            Garage.Do(run, "press " + downPanelButton);
            return run;
        }

        /// <summary>
        /// The parts of the current car's engine upgrade, in list order; First throws
        /// InvalidOperationException if that car has no engine upgrade.
        /// </summary>
        private static InformationCarUpgradePart[] Engines()
        {
            return PlayerData.CarInformation.CurrentCar.InformationCarUpgrades.First(u => u.TypeUpgrade == TypeUpgradeEnum.Engine).UpgradeParts.ToArray();
        }

        private static InformationCarTuningPart[] Parts(TypeTuningEnum type)
        {
            return PlayerData.CarInformation.CurrentCar.InformationCarTunings.First(t => t.TypeTuning == type).TuningParts.ToArray();
        }

        /// <summary>
        /// The controller on the garage's car object; the tests read it only after backButton has
        /// closed the part list.
        /// </summary>
        private static float MaxSpeed()
        {
            return MenuController.Instance.CarGameObject.GetComponent<RCC_CarControllerV3>().maxspeed;
        }

        [Fact]
        public void UpgradeBuysAPartForCardsAndTheCarGetsItsValue()
        {
            // The five cards given are exactly what this part takes: after _buyPart#1 the count is
            // 0 and Engines()[1] is both bought and current.
            var run = InGarage("chooseButton#1");
            PlayerData.Instance.ChangeCountCard("card.engine", 5);
            var parts = Garage.Do(run, "press ScreenUpgrade._engineButton");
            Assert.Contains("_namePartText: Tuned engine", parts);

            parts = Garage.Do(run, "press _buyPart#1");
            Assert.Contains("_engineInformationStatText: 60", parts);
            Assert.Equal(0, Garage.Cards("card.engine"));
            Assert.True(Engines()[1].IsBought && Engines()[1].IsCurrent);
            Assert.Contains("[ScreenUpgrade]", Garage.Do(run, "press backButton"));
            // With the bought engine the car's top speed is 120; choosing the first engine again
            // brings it back to 110.
            Assert.Equal(120f, MaxSpeed());

            Garage.Do(run, "press ScreenUpgrade._engineButton");
            Garage.Do(run, "press _usePart#1");
            Assert.True(Engines()[0].IsCurrent);
            Garage.Do(run, "press backButton");
            Assert.Equal(110f, MaxSpeed());

            // The constructor restarts the session on the same data folder, so the checks below
            // read what was saved, not the objects of the first run.
            new GameRun(run.DataDir);
            Assert.True(Engines()[1].IsBought && Engines()[0].IsCurrent);
        }

        [Fact]
        public void UpgradeWithoutEnoughCardsIsRefusedAndScrollingPreviewsAPart()
        {
            var run = InGarage("chooseButton#1");
            // Four cards, one short of the five spent in the test above, so the purchase is
            // refused and the count stays 4.
            PlayerData.Instance.ChangeCountCard("card.engine", 4);
            Garage.Do(run, "press ScreenUpgrade._engineButton");
            Assert.Contains("_descriptionInfoText: Not enough cards.", Garage.Do(run, "press _buyPart#1"));
            Assert.False(Engines()[1].IsBought);
            Assert.Equal(4, Garage.Cards("card.engine"));
            // Scrollbar Horizontal is the bar the ScrollRect creates under the scroll view;
            // setting it to 1 scrolls the part list to its end, and the preview then shows +40.
            Assert.Contains("_engineInformationUpgradeText: +40", Garage.Do(run, "set Scrollbar Horizontal 1"));
        }

        [Fact]
        public void TheSuspensionPartMovesTheCarsOwnWheels()
        {
            var run = InGarage("chooseButton#1");
            PlayerData.Instance.ChangeCountCard("card.suspension", 5);
            Garage.Do(run, "press ScreenUpgrade._suspensionButton");
            Garage.Do(run, "press _buyPart#1");
            Garage.Do(run, "press backButton");
            var car = MenuController.Instance.CarGameObject.GetComponent<RCC_CarControllerV3>();
            // The bought suspension is expected on this car object's own front-left wheel
            // collider: a local height of 0.7, compared to three decimals.
            Assert.Equal(0.7f, car.FrontLeftWheelCollider.transform.localPosition.y, 3);
        }

        [Fact]
        public void TuningPreviewsBuysForGoldAndUsesAColour()
        {
            var run = InGarage("chooseButton#2");
            // The shared paint material, so a preview or a purchase shows up as its colour.
            var paint = Resources.Load<Material>("CarPaint");
            PlayerData.Instance.ChangeGold(1000);
            Assert.Contains("_costForGoldPartText: 400", Garage.Do(run, "press ScreenTuning._colorButton"));

            // _preUsePart only previews: the part is marked isPreCurrent and the paint turns red,
            // and leaving with backButton drops both.
            Garage.Do(run, "press _preUsePart#1");
            Assert.True(Parts(TypeTuningEnum.Color)[1].isPreCurrent);
            Assert.Equal(new Color(0.8f, 0.1f, 0.1f, 1f), paint.color);
            Assert.Contains("[ScreenTuning]", Garage.Do(run, "press backButton"));
            Assert.False(Parts(TypeTuningEnum.Color)[1].isPreCurrent);
            Assert.Equal(Color.white, paint.color);

            Garage.Do(run, "press ScreenTuning._colorButton");
            // A gold purchase is also confirmed with the popup's button named
            // buyForDiamondsButton; 1000 - 400 leaves 600 gold.
            Assert.Contains("buyForDiamondsCostText: 400", Garage.Do(run, "press _buyForGoldButton#1"));
            Garage.Do(run, "press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Equal(600, PlayerData.Instance.Gold);
            Assert.True(Parts(TypeTuningEnum.Color)[1].IsBounght && Parts(TypeTuningEnum.Color)[1].IsCurrent);
            Assert.Equal(new Color(0.8f, 0.1f, 0.1f, 1f), paint.color);

            Garage.Do(run, "press _usePart#1");
            Assert.True(Parts(TypeTuningEnum.Color)[0].IsCurrent);
            Assert.Equal(Color.white, paint.color);
        }

        [Fact]
        public void TuningForDiamondsIsRefusedWithoutThemAndBuysTheBumperWithThem()
        {
            var run = InGarage("chooseButton#2");
            Garage.Do(run, "press ScreenTuning._bumperButton");
            Garage.Do(run, "press _buyForDiamondsButton#1");
            // The player has no diamonds yet, so the popup refuses; after 20 are given, the bumper
            // costs 15 and leaves 5.
            Assert.Contains("_descriptionInfoText: Not enough diamonds.", Garage.Do(run, "press ScreenPopupMenu.buyForDiamondsButton"));
            Assert.False(Parts(TypeTuningEnum.Bumper)[1].IsBounght);

            PlayerData.Instance.ChangeDiamond(20);
            Garage.Do(run, "press _buyForDiamondsButton#1");
            Garage.Do(run, "press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Equal(5, PlayerData.Instance.Diamond);
            Assert.True(Parts(TypeTuningEnum.Bumper)[1].IsCurrent);
        }

        [Fact]
        public void SettingsAreAppliedAndSavedInTheProfile()
        {
            var run = GameRun.Menu();
            Assert.Contains("[ScreenSetting]", Garage.Do(run, "press optionsButton"));
            Garage.Do(run, "press ScreenSetting._graphicSettingButton");
            // The pressed quality button turns disabled and the quality level becomes 0.
            Assert.Contains("button _lowButton (disabled)", Garage.Do(run, "press ScreenSettingGraphics._lowButton"));
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            // backButton#2 is the second button named backButton in the printed screen.
            Garage.Do(run, "press backButton#2");

            Garage.Do(run, "press ScreenSetting._audioSettingButton");
            Assert.Contains("_musicValue: 40%", Garage.Do(run, "set _musicScrollbar 0.4"));
            Assert.Equal(0.4f, run.Session.FindObject("_music").GetComponent<AudioSource>().volume, 3);
            // Muting the sound hides the sound value text and sets the tap sound's volume to 0.
            Assert.DoesNotContain("_soundValue", Garage.Do(run, "set soundMuteToggle 1"));
            Assert.Equal(0f, run.Session.FindObject("_tapSound").GetComponent<AudioSource>().volume);
            Garage.Do(run, "press backButton#2");

            Garage.Do(run, "press ScreenSetting._controlSettingButton");
            Garage.Do(run, "press ScreenSettingSteering._drivingWheelButton");
            Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);

            // QualitySettings is static and outlives the run, so the level is set to 2 first:
            // reading 0 after the restart shows it was applied again from the saved Low setting.
            QualitySettings.SetQualityLevel(2);
            new GameRun(run.DataDir);
            Assert.Equal(SettingsGraphicsEnum.Low, PlayerData.SettingsGraphics);
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            Assert.Equal(0.4f, PlayerData.MusicValue, 3);
            Assert.True(PlayerData.SoundMute);
            Assert.Equal(SteeringTypeEnum.SteeringWheel, PlayerData.SteeringType);
        }
    }
}

// In-game HUD and pause, boosters, car condition, towing and cargo, navigation
// and diamonds, tutorial.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts its own GameRun, most reach the first Suv mission through Play(), and then
    /// drive it with host commands (press, trigger, collide, hold, tap, leave, set, wait) while
    /// checking the printed screen and the static game state.
    /// </summary>
    public class InGameTests
    {
        /// <summary>
        /// Found by the name of the Suv car's clone; the truck test does not use it.
        /// </summary>
        private static GameObject Car() { return GameObject.Find("SuvCar(Clone)"); }

        /// <summary>
        /// Condition of one damage part of the current car, read from the car's damage record in
        /// PlayerData rather than from the car object.
        /// </summary>
        private static float Part(PartCarDamageEnum part)
        {
            var car = PlayerData.CarInformation.CurrentCar.CarType;
            return PlayerData.CarInformation.FindDamageInformationCar(car).PartInformationCarList.Find(p => p.NamePart == part).ConditonalPart;
        }

        /// <summary>
        /// How many boosters of the type the player owns.
        /// </summary>
        private static int Boosters(TypeBoosterEnum type) { return PlayerData.BoosterConfig.GetInformationBooster(type); }

        // The second Suv mission (a trailer with boxes) or the third (a tow in the jungle) opened by passing the first ones.
        private static void PassSuvMissions(int count)
        {
            PlayerData.LocationMission = LocationEnum.Desert;
            for (int i = 0; i < count; i++) PlayerData.Instance.FinishMission(i, CarClassEnum.Suv);
        }

        [Fact]
        public void PauseResumeCameraAndResetTheCarForDiamonds()
        {
            var run = new GameRun();
            Assert.Contains("button _pauseButton", run.Play());
            var pause = run.Do("press ScreenGame._pauseButton");
            Assert.Contains("[ScreenPause]", pause);
            Assert.Contains("_resumeText: Resume", pause);
            // Pausing stops the game by setting timeScale to 0; resuming sets it back to 1.
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("[ScreenGame]", run.Do("press ScreenPause._resumeButton"));
            Assert.Equal(1f, Time.timeScale);
            // The pause shown as the app loses focus, and resumed at once: the game runs on.
            GameManager.Instance.GuiController.showScreen<ScreenPause>();
            run.Do("press ScreenPause._resumeButton");
            Assert.Equal(1f, Time.timeScale);
            run.Do("press ScreenGame._cameraSwitchButton");
            Assert.True(RCCCamManager.Instance.OrbitScript.enabled);

            // Of the 60 diamonds given, 50 go to the reset, leaving 10; once NavPoint1 has been
            // reached the car is put back at z 50, and the orbit camera chosen above is switched
            // off.
            PlayerData.Instance.ChangeDiamond(60, true);
            run.Do("trigger NavPoint1 SuvCar(Clone)");
            Assert.Contains("Put your car back on the road?", run.Do("press ScreenGame._resetButton"));
            run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Equal(50f, Car().transform.position.z);
            Assert.Equal(10, PlayerData.Instance.Diamond);
            Assert.False(RCCCamManager.Instance.OrbitScript.enabled);
        }

        [Fact]
        public void TheCarIsNotResetWithoutDiamonds()
        {
            var run = new GameRun();
            run.Play();
            run.Do("trigger NavPoint1 SuvCar(Clone)");
            run.Do("press ScreenGame._resetButton");
            // Without diamonds the popup refuses and the car stays at its start, z 0.
            Assert.Contains("_informationText: Not enough diamonds.", run.Do("press ScreenPopupMenu.buyForDiamondsButton"));
            Assert.Equal(0f, Car().transform.position.z);
        }

        [Fact]
        public void ThePauseRestartsTheMissionOrLeavesForTheSettings()
        {
            var run = new GameRun();
            run.Play();
            run.Do("press ScreenGame._pauseButton");
            Assert.Contains("Restart the mission?", run.Do("press ScreenPause.restartButton"));
            // Confirming the restart leads back to the first mission's description, so the level
            // is loaded again by hand and its two opening dialogs closed, as Play does.
            Assert.Contains("_nameMissionText: First ride", run.Do("press ScreenPopupMenu.buyForDiamondsButton"));

            run.Do("press ScreenMissionDescription._loadLevelButton");
            run.Do("press ScreenBoosterShop._loadLevelButton");
            run.Do("wait 8");
            run.Do("press CloseButton");
            run.Do("press CloseButton");
            run.Do("press ScreenGame._pauseButton");
            Assert.Contains("Open the settings?", run.Do("press ScreenPause.settingsButton"));
            run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            var menu = run.Do("wait 8");
            Assert.Equal("menu", SceneManager.GetActiveScene().name);
            Assert.Contains("[ScreenSetting]", menu);
            // The two level starts in this test leave 8 oil, where
            // SkipLevelForAnAdStartsTheNextMission ends with 9 after one.
            Assert.Equal(8, PlayerData.Instance.Oil);
        }

        [Fact]
        public void SkipLevelForAnAdStartsTheNextMission()
        {
            var run = new GameRun();
            run.Play();
            run.Do("wait 10");
            // After a pause the button shows one ad a click.
            run.Do("press ScreenGame._pauseButton");
            run.Do("press ScreenPause._resumeButton");
            int ads = 0;
            // GameRun sets IncentivizedComplited to null, so only this handler counts the ads
            // shown during this run.
            GMHZ_Show.IncentivizedComplited += () => ads++;
            Assert.Contains("MissionText: The camp is out of supplies.", run.Do("press skipLevelButton"));
            Assert.Equal(1, ads);
            // Closing the next mission's description starts it with the timer at 06:59, and the
            // skipped mission counts as finished: MissionLevel 1 and one finished Suv mission.
            Assert.Contains("_timerLabel: 06:59", run.Do("press CloseButton"));
            Assert.Equal(1, PlayerData.MissionLevel);
            Assert.Equal(1, PlayerData.Instance.GetCurrentFinishedMissionsByCarClass(CarClassEnum.Suv).FinishedMission);
            Assert.Equal(9, PlayerData.Instance.Oil);
        }

        [Fact]
        public void WinchAndTyreControls()
        {
            var run = new GameRun();
            run.Play();
            Assert.Contains("Winch on: tap a tree", run.Do("press WinchButton._winchOpenButton"));
            // Tapping the tree hooks the winch to it; holding the pull button for a second moves
            // the car along positive x.
            run.Do("tap Tree");
            Assert.True(WinchLogic.instance.Attached);
            run.Do("hold dragButton 1");
            Assert.True(Car().GetComponent<Rigidbody>().velocity.x > 0f);
            Assert.Contains("Winch off", run.Do("press WinchButton._winchCloseButton"));
            Assert.False(WinchLogic.instance.Attached);

            Assert.Contains("The tyres are let down", run.Do("press TireReleaseSystemDisplay._tireReleaseOnButton"));
            // The tyre message is still shown 1.7 seconds after the tyres are let down.
            Assert.Contains("The tyres are let down", run.Do("wait 1.7"));
        }

        [Fact]
        public void BoostersAreBoughtInTheShopAndSpentInTheMission()
        {
            var run = new GameRun();
            PlayerData.Instance.ChangeGold(300);
            PlayerData.Instance.ChangeDiamond(10, true);
            // Three purchases, each confirmed in the popup: gold, diamonds, gold. Gold ends at 0
            // with one SlowMo and one RepairToolkit, so the two gold presses together bought a
            // single booster.
            var game = run.Play("_suvButton", 1, "press buyForGoldButton", "press ScreenPopupMenu.buyForDiamondsButton",
                "press buyForDiamondsButton", "press ScreenPopupMenu.buyForDiamondsButton",
                "press buyForGoldButton", "press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Equal(1, Boosters(TypeBoosterEnum.BoosterSlowMo));
            Assert.Equal(1, Boosters(TypeBoosterEnum.RepairToolkit));
            Assert.Equal(0, PlayerData.Instance.Gold);
            // Split gives one more piece than there are matches, so Length - 1 counts the
            // "_countBoxText: 1" lines, here expected to be 2.
            Assert.Equal(2, game.Split("_countBoxText: 1").Length - 1);

            // A crash at 20 takes the engine below 50; the repair toolkit brings it back to 100.
            run.Do("collide SuvCar(Clone) Rock 20");
            Assert.True(Part(PartCarDamageEnum.Engine) < 50f);
            run.Do("press BoosterRepairToolkitUI._boosterButton");
            Assert.Equal(100f, Part(PartCarDamageEnum.Engine));
            run.Do("press BoosterSlowMoUI._boosterButton");
            // Slow motion sets timeScale to 0.3; 6 seconds later it is back to 1, both boosters
            // are spent and no count box is left on screen.
            Assert.Equal(0.3f, Time.timeScale);
            var after = run.Do("wait 6");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0, Boosters(TypeBoosterEnum.BoosterSlowMo) + Boosters(TypeBoosterEnum.RepairToolkit));
            Assert.DoesNotContain("_countBoxText", after);
        }

        [Fact]
        public void ABoosterBoughtInTheBoosterShopIsKeptAfterARestart()
        {
            var run = new GameRun();
            PlayerData.Instance.ChangeGold(300);
            run.Do("press ScreenMainMenu._careerButton");
            run.Do("press ScreenChooseMissionClass._suvButton");
            run.Do("press _startButton");
            run.Do("press ScreenMissionDescription._loadLevelButton");
            run.Do("press buyForGoldButton");
            run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            new GameRun(run.DataDir);
            Assert.Equal(1, Boosters(TypeBoosterEnum.BoosterSlowMo));
            Assert.Equal(0, PlayerData.Instance.Gold);
        }

        [Fact]
        public void AutoUsedInsuranceAndAntifreezeAreSpentAtTheStartAndProtectTheCar()
        {
            var run = new GameRun();
            PlayerData.Instance.ChangeGold(300);
            PlayerData.Instance.ChangeDiamond(15, true);
            // buyForGoldButton#4 and buyForDiamondsButton#3 buy the two boosters and
            // _useBoosterButton#4 and #7 mark them for use; both are already spent once the level
            // has started.
            run.Play("_suvButton", 1, "press buyForGoldButton#4", "press ScreenPopupMenu.buyForDiamondsButton",
                "press buyForDiamondsButton#3", "press ScreenPopupMenu.buyForDiamondsButton", "press _useBoosterButton#4", "press _useBoosterButton#7");
            Assert.Equal(0, Boosters(TypeBoosterEnum.Antifreeze) + Boosters(TypeBoosterEnum.CarInsurance));

            run.Do("collide SuvCar(Clone) Rock 20");
            // Insured, the car takes no damage from the same crash at 20 that leaves the engine
            // under 50 in the booster test; with antifreeze, 20 seconds of low-gear gas leave the
            // temperature at 0, where the overheating test reaches 0.5 to 0.6 after 40.
            Assert.Equal(100f, Part(PartCarDamageEnum.Engine));
            run.Do("press lowGearButton");
            Assert.DoesNotContain("error", run.Do("hold gasButton 20"));
            Assert.Equal(0f, PlayerData.CarInformation.CurrentCar.temperature);
        }

        [Fact]
        public void ExtraTimeKeepsTheTimeConditionWhenTheTimeIsUp()
        {
            var run = new GameRun();
            PlayerData.Instance.ChangeDiamond(10, true);
            run.Play("_suvButton", 1, "press buyForDiamondsButton#2", "press ScreenPopupMenu.buyForDiamondsButton", "press _useBoosterButton#6");
            // After 300 seconds the timer still shows 00:2x and the ExtraTime booster is spent;
            // reaching the goal then still earns the 100 gold of the time condition. Carriage
            // returns are removed so the expected newline matches on any platform.
            Assert.Contains("_timerLabel: 00:2", run.Do("wait 300"));
            Assert.Equal(0, Boosters(TypeBoosterEnum.ExtraTime));
            run.Do("trigger Goal SuvCar(Clone)");
            var win = run.Do("wait 1");
            Assert.Contains("_conditionOneText: Finish in time\n  _goldConditionOneText: 100", win.Replace("\r", ""));
            Assert.Contains("button _claimBonusButton", win);
        }

        [Fact]
        public void ACrashDamagesThePartOnTheHitSideByTheSpeed()
        {
            var run = new GameRun();
            run.Play();
            // A crash at 10 takes 27 from the engine, leaving 73, and its indicator in the
            // condition display turns orange (1, 0.5, 0).
            Assert.Contains("_informationText: The engine is damaged!", run.Do("collide SuvCar(Clone) Rock 10"));
            Assert.Equal(73f, Part(PartCarDamageEnum.Engine), 1);
            var engine = Object.FindObjectOfType<ScreenGame>().DisplayConditionCar.transform.Find("_engine");
            Assert.Equal(new Color(1f, 0.5f, 0f, 1f), engine.GetComponent<UnityEngine.UI.Image>().color);

            // The rock is moved 3 along x and 1 back along z from the car, so the next crash hits
            // the back right wheel: at 40 it takes 75, leaving 25, and a second later the car is
            // wrecked while the front right wheel stays at 100.
            GameObject.Find("Rock").transform.position = Car().transform.position + new Vector3(3f, 0f, -1f);
            Assert.Contains("A wheel is damaged!", run.Do("collide SuvCar(Clone) Rock 40"));
            Assert.Equal(25f, Part(PartCarDamageEnum.WheelBackRight), 1);
            Assert.Contains("_reasonLoseText: Your car is wrecked!", run.Do("wait 1"));
            Assert.Equal(100f, Part(PartCarDamageEnum.WheelFrontRight));
        }

        [Fact]
        public void ADamageCurveOfSeveralPointsIsReadOnTheSegmentOfTheSpeed()
        {
            var run = new GameRun();
            var curve = PlayerData.SettingDamage.CountDamageList;
            // Three points: 0 to 0, 50 to 20, 100 to 75. The expected damage fits speeds of 36 and
            // 72, that is 10 and 20 times 3.6: 36 lies on the first segment, 36 / 50 × 20 = 14.4;
            // 72 lies on the second, 20 + (72 - 50) / 50 × 55 = 44.2.
            PlayerData.SettingDamage.CountDamageList = new System.Collections.Generic.List<SettingDamageSystem.CountDamage>
            {
                new SettingDamageSystem.CountDamage { CarSpeed = 0, Damage = 0 },
                new SettingDamageSystem.CountDamage { CarSpeed = 50, Damage = 20 },
                new SettingDamageSystem.CountDamage { CarSpeed = 100, Damage = 75 }
            };
            // PlayerData.SettingDamage is static, so the original curve is put back even when an
            // assertion fails, before any later test runs.
            try
            {
                run.Play();
                run.Do("collide SuvCar(Clone) Rock 10");
                Assert.Equal(100f - 14.4f, Part(PartCarDamageEnum.Engine), 1);
                run.Do("collide SuvCar(Clone) Rock 20");
                Assert.Equal(100f - 14.4f - 44.2f, Part(PartCarDamageEnum.Engine), 1);
            }
            finally
            {
                PlayerData.SettingDamage.CountDamageList = curve;
            }
        }

        [Fact]
        public void TheEngineOverheatsInLowGearLosesTheMissionAndCoolsDownOverTime()
        {
            var run = new GameRun();
            run.Play();
            // Low gear and 40 seconds of gas warm the engine to 0.5 to 0.6; another 40 seconds
            // overheat it and lose the mission.
            Assert.Contains("_informationText: Low gear on", run.Do("press lowGearButton"));
            run.Do("hold gasButton 40");
            var warm = PlayerData.CarInformation.CurrentCar.temperature;
            Assert.InRange(warm, 0.5f, 0.6f);
            Assert.Contains("[ScreenLose]", run.Do("hold gasButton 40"));
            Assert.Contains("_reasonLoseText: The engine overheated!", run.Do("show"));
            Assert.True(PlayerData.CarInformation.CurrentCar.isTemperatureOutOfLimits);
            // A minute after the loss the temperature has come down to between 0.85 and 0.95.
            run.Do("wait 60");
            Assert.InRange(PlayerData.CarInformation.CurrentCar.temperature, 0.85f, 0.95f);
        }

        [Fact]
        public void TheWinchAndTheTowedCarInTheTowMission()
        {
            var run = new GameRun();
            PassSuvMissions(2);
            // An ExtraTime booster is owned, yet this mission shows no booster button.
            PlayerData.BoosterConfig.AddBooster(TypeBoosterEnum.ExtraTime);
            run.Play("_suvButton", 3);
            Assert.Equal("level_jungle", SceneManager.GetActiveScene().name);
            Assert.DoesNotContain("_boosterButton", run.Do("show"));
            run.Do("press WinchButton._winchOpenButton");
            run.Do("tap Tree");
            run.Do("press WinchButton._winchCloseButton");
            // Entering the evacuation zone opens a popup, which is closed before the towed car
            // reaches its search zone and is hooked up.
            Assert.Contains("Drive up to the car and hook it up", run.Do("trigger EvacuationZone SuvCar(Clone)"));
            run.Do("press ScreenPopupMenu._closeButton");
            Assert.Contains("The car is hooked up.", run.Do("trigger SearchZone TowedCar(Clone)"));
            var towed = GameObject.Find("TowedCar(Clone)");
            Assert.True(towed.GetComponent<EvacuatableObject>().IsConnected);
            // Towing at 162 km/h with the towed car far from the hitch: the truck keeps its mass.
            var body = Car().GetComponent<Rigidbody>();
            // 45 m/s is the 162 km/h of the comment above; a 0.1-second wait passes at that speed.
            body.velocity = new Vector3(0f, 0f, 45f);
            run.Do("wait 0.1");
            Assert.Equal(1f, Car().transform.Find("carRigidbody").GetComponent<Rigidbody>().mass);
            body.velocity = Vector3.zero;

            // The truck turns from 0 to 260 degrees, a drop of 100 across 0/360: the towed car is put behind it anew, once.
            Car().transform.rotation = Quaternion.Euler(0f, 260f, 0f);
            run.Do("wait 1");
            // The towed car has turned with the truck to 260, to one decimal, and is still hooked.
            Assert.Equal(260f, towed.transform.eulerAngles.y, 1);
            Assert.True(towed.GetComponent<EvacuatableObject>().IsConnected);

            // The winch was used above, so the second condition, not to use it, pays 0 gold.
            run.Do("wait 1");
            run.Do("trigger Goal SuvCar(Clone)");
            var win = run.Do("wait 1").Replace("\r", "");
            Assert.Contains("[ScreenWin]", win);
            Assert.Contains("_conditionTwoText: Do not use the winch\n  _goldConditionTwoText: 0", win);
        }

        [Fact]
        public void TheTowedCarIsHookedAgainAfterTheCarIsReset()
        {
            var run = new GameRun();
            PassSuvMissions(2);
            run.Play("_suvButton", 3);
            run.Do("trigger SearchZone TowedCar(Clone)");
            run.Do("trigger NavPoint1 SuvCar(Clone)");
            PlayerData.Instance.ChangeDiamond(50, true);
            run.Do("press ScreenGame._resetButton");
            run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            var towed = GameObject.Find("TowedCar(Clone)");
            // After the reset the towed car is within 5 of the car and unhooked; its search zone
            // hooks it again.
            Assert.True(Vector3.Distance(Car().transform.position, towed.transform.position) < 5f);
            Assert.False(towed.GetComponent<EvacuatableObject>().IsConnected);
            run.Do("trigger SearchZone TowedCar(Clone)");
            Assert.True(towed.GetComponent<EvacuatableObject>().IsConnected);
        }

        [Fact]
        public void TheTrailerIsLoadedAndLosingMoreThanHalfTheCargoLosesTheMissionAlsoAfterAReset()
        {
            var run = new GameRun();
            PassSuvMissions(1);
            PlayerData.Instance.ChangeDiamond(50, true);
            run.Play("_suvButton", 2);
            run.Do("wait 6");
            Assert.NotNull(GameObject.Find("Trailer1(Clone)"));
            // The winch is used and the car reset for diamonds before any cargo is lost, so the
            // loss is counted after a reset.
            run.Do("press WinchButton._winchOpenButton");
            run.Do("tap Tree");
            Assert.True(WinchLogic.instance.Attached);
            run.Do("press WinchButton._winchCloseButton");
            run.Do("trigger NavPoint1 SuvCar(Clone)");
            run.Do("press ScreenGame._resetButton");
            run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            run.Do("wait 3");
            run.Do("leave CargoZone box1");
            // Losing two boxes keeps the mission running; losing the third loses it.
            Assert.Contains("[ScreenGame]", run.Do("leave CargoZone box2"));
            Assert.Contains("_reasonLoseText: You lost the cargo!", run.Do("leave CargoZone box3"));
        }

        [Fact]
        public void TheTruckLosesTheMissionWithItsFirstFragileBarrel()
        {
            var run = new GameRun();
            // The truck, Car5, is bought and chosen so the truck class can be played; losing a
            // single barrel is enough to lose.
            PlayerData.CarInformation.BuyCar(CarTypeEnum.Car5);
            PlayerData.CarInformation.SetUseCar(CarTypeEnum.Car5);
            run.Play("_truckButton");
            run.Do("wait 6");
            Assert.Contains("_reasonLoseText: You lost the cargo!", run.Do("leave CargoZone barrel1"));
        }

        [Fact]
        public void ThePathLeadsOverTheNavPointsAndADiamondIsPickedUpOnce()
        {
            var run = new GameRun();
            run.Play();
            var navigation = NavigationController.Instance;
            Assert.Equal(new[] { "NavPoint0", "NavPoint1", "NavPoint2", "NavPoint3" }, navigation.currentPath.Select(p => p.name));
            // Reaching NavPoint2 drops both it and NavPoint1 from the path, leaving NavPoint3;
            // reaching that empties the path.
            run.Do("trigger NavPoint2 SuvCar(Clone)");
            Assert.Equal(new[] { "NavPoint3" }, navigation.currentPath.Select(p => p.name));
            run.Do("trigger NavPoint3 SuvCar(Clone)");
            Assert.Empty(navigation.currentPath);

            var diamond = Object.FindObjectOfType<DiamondObject>();
            run.Do("trigger " + diamond.name + " SuvCar(Clone)");
            // The diamond gives 10; once taken it is no longer active, so a second trigger gets an
            // error and the count stays at 10.
            Assert.Equal(10, PlayerData.Instance.Diamond);
            Assert.Contains("error: no active object " + diamond.name, run.Do("trigger " + diamond.name + " SuvCar(Clone)"));
            Assert.Equal(10, PlayerData.Instance.Diamond);
        }

        [Fact]
        public void PathFinderTakesTheLinksAndFindsNoPathToAnUnlinkedPoint()
        {
            var run = new GameRun();
            run.Play();
            // Sorted by name, so with NavPoint0 to NavPoint3 the index matches the number in the
            // name.
            var points = Object.FindObjectsOfType<NavPoint>().OrderBy(p => p.name).ToArray();
            var founder = new PathFounder();
            founder.RefreshGraph(points);
            System.Collections.Generic.List<NavPoint> path;
            founder.FoundPath(points[3], points[1], out path);
            Assert.Equal(new[] { "NavPoint3", "NavPoint2", "NavPoint1" }, path.Select(p => p.name));
            // Rebuilt without NavPoint0, the graph still gives the same path from 3 to 1.
            founder.RefreshGraph(points.Skip(1).ToArray());
            founder.FoundPath(points[3], points[1], out path);
            Assert.Equal(new[] { "NavPoint3", "NavPoint2", "NavPoint1" }, path.Select(p => p.name));

            // NavPoint0 is unlinked in both directions, so the rebuilt graph finds no path to it
            // or from it and FoundPath gives a null path.
            points[0].navLinks.Clear();
            points[1].navLinks.Remove(points[0]);
            founder.RefreshGraph(points);
            founder.FoundPath(points[3], points[0], out path);
            Assert.Null(path);
            founder.FoundPath(points[3], points[1], out path);
            // path is an out argument, so the null checked next comes from this call alone.
            founder.FoundPath(points[0], points[1], out path);
            Assert.Null(path);
        }

        [Fact]
        public void TheTutorialTeachesTheWinchAndTheTyresAndEndsTheFirstMission()
        {
            var run = new GameRun();
            run.Play();
            // Each tutorial zone shows its step and stops the game with timeScale 0 until
            // TutorCloseButton is pressed.
            Assert.Contains("StepText: Drive along the road", run.Do("trigger TutorZone0 SuvCar(Clone)"));
            Assert.Equal(0f, Time.timeScale);
            run.Do("press TutorCloseButton");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("StepText: Stuck? Open the winch", run.Do("trigger TutorZone1 SuvCar(Clone)"));
            run.Do("press TutorCloseButton");
            run.Do("press WinchButton._winchOpenButton");
            Assert.Contains("StepText: Hold the pull button", run.Do("tap Tree"));
            run.Do("press TutorCloseButton");
            run.Do("hold dragButton 1");
            Assert.Contains("StepText: Well done!", run.Do("trigger TutorWinchEnd SuvCar(Clone)"));
            run.Do("press TutorCloseButton");
            run.Do("press WinchButton._winchCloseButton");
            Assert.Contains("StepText: Mud ahead!", run.Do("trigger TutorZone2 SuvCar(Clone)"));
            // In the mud zone, setting the tyre scrollbar to 0.1 ends the first mission with a
            // win.
            Assert.Contains("[ScreenWin]", run.Do("set TireReleaseScrollbar 0.1"));
            Assert.Equal(1, PlayerData.Instance.GetCurrentFinishedMissionsByCarClass(CarClassEnum.Suv).FinishedMission);
        }
    }
}

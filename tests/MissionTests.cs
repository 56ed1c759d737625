// Player level, choose a mission, play a mission, win, lose.
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class MissionTests
    {
        /// <summary>
        /// Strips carriage returns so expectations written with "\n" match multi-line screen text.
        /// Unlike Garage.Do it does not fail on "error", so refusals can be asserted.
        /// </summary>
        private static string Do(GameRun run, string command) { return run.Do(command).Replace("\r", ""); }

        /// <summary>
        /// Total of all card counts, used to measure what a box adds.
        /// </summary>
        private static int Cards() { return PlayerData.Instance.PlayerCardsList.Sum(c => c.CountCard); }

        // A box claimed on the win screen and opened: the screens once its card is closed.
        private static string ClaimBox(GameRun run, string claimButton)
        {
            // Claim, open, wait 3 seconds for the card reveal, then close the card. The returned
            // screens show what the win screen offers next.
            run.Do("press ScreenWin." + claimButton);
            run.Do("press ScreenOpenBox._boxesOpenButton");
            run.Do("wait 3");
            return Do(run, "press ScreenOpenBox._cardCloseButton");
        }

        private static void UseMonsterTruck()
        {
            // The car must be bought before it can be set as the car in use.
            PlayerData.CarInformation.BuyCar(CarTypeEnum.Car3);
            PlayerData.CarInformation.SetUseCar(CarTypeEnum.Car3);
        }

        [Fact]
        public void ChoosingAMissionShowsItsDescriptionAndPlaySpendsOilAndLoadsItsLevel()
        {
            var run = new GameRun();
            Assert.Contains("button _suvButton\n  _suvText: SUV", Do(run, "press ScreenMainMenu._careerButton"));
            var list = Do(run, "press ScreenChooseMissionClass._suvButton");
            // Only the first mission is available; the second is locked and its start button is
            // disabled.
            Assert.Contains("_missionName: First ride\n  _missionReward: 300\n  _statusMissionText: Available\n  button _startButton\n", list);
            Assert.Contains("_missionName: Supply run\n  _missionReward: 400\n  _statusMissionText: Locked\n  button _startButton (disabled)", list);

            var description = run.Do("press _startButton");
            Assert.Contains("_levelButtonNameText: Play", description);
            Assert.Contains("_nameMissionText: First ride", description);
            Assert.Contains("_rewardText: 300", description);
            Assert.Contains("conditionText: Finish in time 05:00", description);
            Assert.Contains("_bonusNameText: Bronze box", description);
            // Play on the description leads to the booster shop first; the level loads only from
            // the shop's own button.
            Assert.Contains("[ScreenBoosterShop]", run.Do("press ScreenMissionDescription._loadLevelButton"));

            run.Do("press ScreenBoosterShop._loadLevelButton");
            // Oil starts at 10 (see SpendOil(10) emptying it below), and each play costs 1: 10 − 1
            // = 9.
            Assert.Equal(9, PlayerData.Instance.Oil);
            // Eight seconds lets the level scene finish loading before the scene name is read.
            var level = run.Do("wait 8");
            Assert.Equal("level_desert", SceneManager.GetActiveScene().name);
            Assert.Contains("MissionText: Welcome, driver!", level);

            // A mission set up with one condition, and that one none: its description is filled, and Play checks the damaged car.
            run = new GameRun();
            // Replaces the first mission's conditions with one default condition. The description
            // must still build, and Play still catches the damaged car.
            PlayerData.MissionsConfig.MissionClassCarList[0].MissionsList[0].ConditionsMission = new[] { new ConditionsMission() };
            Garage.Damage(40f);
            run.Do("press ScreenMainMenu._careerButton");
            run.Do("press ScreenChooseMissionClass._suvButton");
            Garage.Do(run, "press _startButton");
            Assert.Contains("[ScreenCarDamaged]", run.Do("press ScreenMissionDescription._loadLevelButton"));
        }

        [Fact]
        public void ANextMissionOpensOnlyWhenThePreviousIsPassedAndAReplayKeepsTheProgress()
        {
            var run = new GameRun();
            run.Do("press ScreenMainMenu._careerButton");
            run.Do("press ScreenChooseMissionClass._suvButton");
            // Mission 2's start button is inactive because mission 1 has not been passed.
            Assert.Contains("error: _startButton is not active", run.Do("press _startButton#2"));

            // FinishMission uses the current location, and passing mission 1 moves it to the
            // jungle, so it is reset to the desert before each call.
            PlayerData.LocationMission = LocationEnum.Desert;
            Assert.True(PlayerData.Instance.FinishMission(0, CarClassEnum.Suv));
            Assert.Equal(1, PlayerData.MissionLevel);
            Assert.True(PlayerData.Instance.FinishMission(1, CarClassEnum.Suv));
            Assert.Equal(LocationEnum.Loc8_jungle1, PlayerData.LocationMission);
            PlayerData.LocationMission = LocationEnum.Desert;
            // Replaying mission 0 must not lower the progress from 2.
            PlayerData.Instance.FinishMission(0, CarClassEnum.Suv);
            Assert.Equal(2, PlayerData.Instance.GetCurrentFinishedMissionsByCarClass(CarClassEnum.Suv).FinishedMission);

            var again = new GameRun(run.DataDir);
            again.Do("press ScreenMainMenu._careerButton");
            var list = Do(again, "press ScreenChooseMissionClass._suvButton");
            // With two missions passed, missions 1 to 3 are open. Disabled buttons read "button
            // _startButton (disabled)", so splitting on the exact text with "\n" counts 3 open
            // buttons.
            Assert.Equal(3, list.Split("button _startButton\n").Length - 1);
        }

        [Fact]
        public void PlayIsRefusedWithoutOilAndADamagedCarGoesThroughTheCarScreenFirst()
        {
            var run = new GameRun();
            // Spends all 10 starting oil. Play then stays in the menu and shows the empty-tank
            // popup.
            PlayerData.Instance.SpendOil(10);
            run.Play();
            Assert.Equal("menu", SceneManager.GetActiveScene().name);
            Assert.Contains("[EmptyOilTankPopup]", run.Do("show"));

            var damaged = new GameRun();
            // Damaging only the first part is enough to route Play through the car-damaged screen.
            PlayerData.CarInformation.FindDamageInformationCar(CarTypeEnum.Car1).PartInformationCarList[0].ConditonalPart = 40f;
            PlayerData.Instance.ChangeGold(5000);
            damaged.Do("press ScreenMainMenu._careerButton");
            damaged.Do("press ScreenChooseMissionClass._suvButton");
            damaged.Do("press _startButton");
            var screen = damaged.Do("press ScreenMissionDescription._loadLevelButton");
            Assert.Contains("[ScreenCarDamaged]", screen);
            Assert.DoesNotContain("[ScreenBoosterShop]", screen);
            Assert.DoesNotContain("button nextButton", screen);

            // The hard repair is paid with gold despite the button's name, as the gold balance
            // check shows.
            damaged.Do("press ScreenCarDamaged.repairHardButton");
            Assert.Contains("messageText: Your car is in good shape", damaged.Do("press ScreenPopupMenu.buyForDiamondsButton"));
            Assert.Equal(0f, PlayerData.CarInformation.FindMaxDamagePart(CarTypeEnum.Car1));
            Assert.True(PlayerData.Instance.Gold < 5000);
            // Once repaired, the car screen's next button continues to the booster shop.
            Assert.Contains("[ScreenBoosterShop]", damaged.Do("press ScreenCarDamaged.nextButton"));
        }

        [Fact]
        public void AMissionRunsFromCheckpointToCheckpointToItsGoalUnderItsTimer()
        {
            var run = new GameRun();
            UseMonsterTruck();
            var game = run.Play("_monsterTruckButton");
            Assert.Contains("[ScreenGame]", game);
            // The monster truck mission's timer starts just under four minutes; the prefix matches
            // any of 03:50 to 03:59.
            Assert.Contains("_timerLabel: 03:5", game);
            Assert.NotNull(run.Session.FindObject("MonsterTruckCar(Clone)"));
            // FindObject throws ArgumentException for a missing object. Checkpoint2 exists only
            // after Checkpoint1 is passed.
            Assert.Throws<System.ArgumentException>(() => run.Session.FindObject("Checkpoint2"));
            // Using the low gear is what makes condition three pay 0 on the win screen.
            run.Do("press lowGearButton");

            run.Do("trigger Checkpoint1 MonsterTruckCar(Clone)");
            // A passed checkpoint becomes the reset point and is removed from the scene.
            Assert.Equal("Checkpoint1", GameManager.Instance.PointReset.name);
            Assert.Throws<System.ArgumentException>(() => run.Session.FindObject("Checkpoint1"));
            run.Do("trigger Checkpoint2 MonsterTruckCar(Clone)");
            Assert.Equal("Checkpoint2", GameManager.Instance.PointReset.name);

            run.Do("trigger Goal MonsterTruckCar(Clone)");
            var win = Do(run, "wait 2");
            Assert.Contains("[ScreenWin]", win);
            Assert.Contains("_goldTotalText: 450", win);
            Assert.Contains("_conditionThreeText: Do not use the low gear\n  _goldConditionThreeText: 0", win);
        }

        [Fact]
        public void AHardTimerRunningOutEndsTheMissionAsALossByTimeAndSavesNoProgress()
        {
            var run = new GameRun();
            UseMonsterTruck();
            run.Play("_monsterTruckButton");
            // 245 seconds is past the roughly four-minute timer, which ends the run as a timer
            // loss. No mission is recorded and no gold is paid.
            var lose = run.Do("wait 245");
            Assert.Contains("[ScreenLose]", lose);
            Assert.Contains("_reasonLoseText: Time is up!", lose);
            Assert.Equal(CauseOfDeathEnum.Timer, GameManager.Instance.LastCauseOfDeath);
            Assert.Equal(0, PlayerData.Instance.GetCurrentFinishedMissionsByCarClass(CarClassEnum.MonsterTruck).FinishedMission);
            Assert.Equal(0, PlayerData.Instance.Gold);
        }

        [Fact]
        public void AForwardTimerEndsWhenALongFrameStepsPastItsTime()
        {
            var run = new GameRun();
            run.Play();
            // A one-second timer fed frames of 0.5, 0.4 and 0.3 goes from 0.9 to 1.2 on the third
            // frame. It must end even though it never lands exactly on 1.
            var timer = new TimerBehaviour(1f, GameManager.Instance.TimerGui) { isStartTimer = true };
            foreach (var frame in new[] { 0.5f, 0.4f, 0.3f, 0.05f })
            {
                UnityEngine.EngineLoop.RunFrame(frame);
                timer.UpdateTimer();
            }
            Assert.True(timer.IsTimerEnd);
        }

        [Fact]
        public void AWinCreditsGoldTheDoubleRewardAndTheBonusBoxSavesProgressAndGoesOnToTheNextMission()
        {
            var run = new GameRun();
            run.Play();
            run.Do("trigger Goal SuvCar(Clone)");
            var win = Do(run, "wait 2");
            // The mission's 300 gold is credited as soon as the win screen shows. The condition
            // lines are display totals (280 here) and do not change the balance.
            Assert.Contains("_goldTotalText: 300", win);
            Assert.Contains("_goldConditionOneText: 100", win);
            Assert.Contains("_goldConditonTotalText:   280", win);
            Assert.Contains("button _claimBonusButton\n  _claimBonusText: Get bonus box", win);
            // The menu button stays hidden until the bonus box is claimed.
            Assert.DoesNotContain("button _menuButton", win);
            Assert.Equal(300, PlayerData.Instance.Gold);

            // Doubling the reward adds another 300: 300 → 600.
            run.Do("press ScreenWin._doubleRewardButton");
            Assert.Equal(600, PlayerData.Instance.Gold);
            var cards = Cards();
            Assert.Contains("NameBoxText: Bronze box", run.Do("press ScreenWin._claimBonusButton"));
            // The bronze bonus box adds its 3 cards when claimed, before it is opened.
            Assert.Equal(cards + 3, Cards());
            run.Do("press ScreenOpenBox._boxesOpenButton");
            run.Do("wait 3");
            var after = run.Do("press ScreenOpenBox._cardCloseButton");
            Assert.Contains("button _nextRightButton", after);
            Assert.Contains("button _menuButton", after);

            // The first two presses step through to the next mission's description, the third
            // shows it.
            run.Do("press ScreenWin._nextRightButton");
            run.Do("press nextButton");
            var next = run.Do("press nextButton");
            Assert.Contains("_nameMissionText: Supply run", next);

            // Reloading from the data directory shows the win, gold and cards were saved.
            new GameRun(run.DataDir);
            Assert.Equal(1, PlayerData.Instance.GetCurrentFinishedMissionsByCarClass(CarClassEnum.Suv).FinishedMission);
            Assert.Equal(600, PlayerData.Instance.Gold);
            Assert.Equal(cards + 3, Cards());
        }

        [Fact]
        public void AWinWithABoxAndABonusBoxOffersTheMenuOnlyWhenBothAreClaimed()
        {
            var run = new GameRun();
            // Giving the first mission a silver box means a win offers two boxes. The menu only
            // appears once both are claimed.
            PlayerData.MissionsConfig.MissionClassCarList[0].MissionsList[0].BoxReward = TypeBoxEnum.BoxSilver;
            run.Play();
            run.Do("trigger Goal SuvCar(Clone)");
            run.Do("wait 2");
            var after = ClaimBox(run, "_claimBonusButton");
            // After the bonus box only the mission box remains claimable; neither menu nor next is
            // offered yet.
            Assert.Contains("button _claimButton", after);
            Assert.DoesNotContain("button _menuButton", after);
            Assert.DoesNotContain("button _next", after);
            Assert.Contains("button _menuButton", ClaimBox(run, "_claimButton"));
        }

        [Fact]
        public void AFailedConditionGivesNoGoldAndNoBonusBoxButTheMissionGoesOn()
        {
            var run = new GameRun();
            run.Play();
            // Waiting 301 seconds passes the mission's 05:00 time condition. The game screen is
            // still up, so this timer only fails the condition and does not end the mission.
            Assert.Contains("[ScreenGame]", run.Do("wait 301"));
            run.Do("trigger Goal SuvCar(Clone)");
            var win = Do(run, "wait 2");
            Assert.Contains("_goldConditionOneText: 0\n", win);
            Assert.Contains("_goldConditionTwoText: 100", win);
            // The failed condition takes 100 off the conditions total (280 → 180). The mission's
            // 300 gold is still paid.
            Assert.Contains("_goldConditonTotalText:   180", win);
            // A failed condition also withholds the bonus box, so the menu and next buttons show
            // at once.
            Assert.DoesNotContain("_claimBonusButton", win);
            Assert.Contains("button _nextLeftButton", win);
            Assert.Contains("button _menuButton", win);
            Assert.Equal(300, PlayerData.Instance.Gold);
        }

        [Fact]
        public void ALossShowsItsCauseAndRestartsTheMissionOrGoesToTheMenu()
        {
            var run = new GameRun();
            run.Play();
            // Falling into the river ends the run as a drowning after a second.
            run.Do("trigger River SuvCar(Clone)");
            var lose = Do(run, "wait 1");
            Assert.Contains("[ScreenLose]", lose);
            Assert.Contains("_reasonLoseText: Your car sank!", lose);
            Assert.Contains("button _restartButton\n  _restartText: Restart", lose);
            Assert.Equal(CauseOfDeathEnum.Drowning, GameManager.Instance.LastCauseOfDeath);

            // Restart returns to the same mission's description and goes through the booster shop
            // again.
            Assert.Contains("_nameMissionText: First ride", run.Do("press ScreenLose._restartButton"));
            run.Do("press ScreenMissionDescription._loadLevelButton");
            run.Do("press ScreenBoosterShop._loadLevelButton");
            var again = run.Do("wait 8");
            Assert.Contains("MissionText: Welcome, driver!", again);
            // Two plays from the starting 10 oil leave 8.
            Assert.Equal(8, PlayerData.Instance.Oil);
            while (again.Contains("[ScreenPopupMission]")) again = run.Do("press CloseButton");

            run.Do("trigger River SuvCar(Clone)");
            run.Do("press ScreenLose._menuButton");
            // Going to the menu reloads the menu scene, and a loss leaves the mission unfinished.
            Assert.Contains("[ScreenMainMenu]", run.Do("wait 8"));
            Assert.Equal("menu", SceneManager.GetActiveScene().name);
            Assert.Equal(0, PlayerData.Instance.GetCurrentFinishedMissionsByCarClass(CarClassEnum.Suv).FinishedMission);
        }

        [Fact]
        public void AWinLevelsThePlayerUpAndTheNewLevelScreenPaysItsDiamonds()
        {
            var run = new GameRun();
            Assert.Contains("playerLevelText: Level: 1", run.Do("show"));
            run.Play();
            run.Do("trigger Goal SuvCar(Clone)");
            run.Do("wait 2");
            ClaimBox(run, "_claimBonusButton");

            // Leaving the win screen after a level-up shows the new-level screens, which pay 5
            // diamonds on display.
            var screen = run.Do("press ScreenWin._menuButton");
            Assert.Contains("[NewLevelInformation]", screen);
            Assert.Contains("[ScreenNewLevel]", screen);
            Assert.Contains("newLevelNumberText: 2", screen);
            Assert.Contains("rewardAmountText: 5 diamonds", screen);
            Assert.Equal(5, PlayerData.Instance.Diamond);

            run.Do("press nextButton");
            run.Do("press nextButton");
            var menu = run.Do("wait 8");
            Assert.Contains("playerLevelText: Level: 2", menu);
            Assert.Contains("playerLevelRankText: Driver", menu);
        }

        [Fact]
        public void ExperienceCarriesOverEachLevelsThresholdAndTheLevelIsKept()
        {
            var run = new GameRun();
            var level = PlayerLevelController.Instance;
            // 300 + 400 = 700 experience reaches level 2. A further 50 reaches level 3, so the
            // surplus over each threshold carries over.
            level.AddExp(300);
            level.AddExp(400);
            Assert.Equal(2, level.CurPlayerLevel);
            level.AddExp(50);
            Assert.Equal(3, level.CurPlayerLevel);
            // Level 3's diamond reward is 10.
            Assert.Equal(10, level.LasDiamondsReward);

            new GameRun(run.DataDir);
            // After a reload the level is kept and no level reward is left pending.
            Assert.Equal(3, PlayerLevelController.Instance.CurPlayerLevel);
            Assert.False(PlayerLevelController.Instance.IsNeedGetRewardForLevel);
        }
    }
}

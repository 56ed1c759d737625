// Daily reward, daily missions, oil, earn by ads, popups after a mission, extra companies.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GM.Localization;
using UnityEngine;
using VALRABEX.Plugins.Rewards;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the game through GameRun text commands ("show", "press X", "wait N") and checks the
    /// rendered screen text, the saved profile read by Shop.Profile, and PlayerData or PlayerPrefs
    /// state. Timers are not waited out in real time: saved timestamps are moved back through
    /// DateTimeSaver or PlayerData fields, and EngineLoop.RunFrame advances simulated seconds. A
    /// second GameRun on the same DataDir stands for a restart, so each check after it shows what
    /// was saved. ClaimedBefore and WinDaily put state in place directly and then reopen a screen
    /// or report a finish, so the asserts see the game's own reaction to that state.
    /// </summary>
    public class RewardTests
    {
        [Fact]
        public void DailyRewardIsShownAtStartAndClaimedOnceADay()
        {
            // Keeps the caller's culture so the finally block can put it back after the culture
            // changes.
            var culture = CultureInfo.CurrentCulture;
            // The first start runs under en-US, so the claim time is saved in that culture's
            // formats.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var run = new GameRun();
            // A fresh GameRun opens the daily reward window by itself on the first start, offering
            // day 1, which is gold.
            var screen = run.Do("show");
            Assert.Contains("[ScreenDailyReward]", screen);
            Assert.Contains("CurrentDayText: Day 1", screen);
            Assert.Contains("RewardNameText: Gold", screen);
            run.Do("press ScreenDailyReward._getRewardButton");
            // Claiming and then confirming closes the reward popup; the window then shows a
            // disabled claim button and a countdown to the next day.
            screen = run.Do("press ScreenDailyReward._okButton");
            Assert.Contains("button _getRewardButton (disabled)", screen);
            Assert.Contains("StatusRewardText: Come back tomorrow for the next reward", screen);
            Assert.Matches(@"TimeToReward: \d\d:\d\d:\d\d", screen);
            // The countdown must show a real remaining time, since the next reward is about a day
            // away.
            Assert.DoesNotContain("TimeToReward: 00:00:00", screen);
            // The day 1 claim leaves 500 gold in the saved profile.
            Assert.Equal(500, Shop.Profile(run).Gold);

            // A second claim on the same day is refused both by the button name and by its click
            // handler name.
            Assert.Contains("error: _getRewardButton is not active", run.Do("press ScreenDailyReward._getRewardButton"));
            Assert.Contains("error: no visible button for ScreenDailyReward.OnGetClick", run.Do("press ScreenDailyReward.OnGetClick"));
            // The next start is in another language, with other date formats.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Restart on the same data under de-DE: the saved claim time must still be read as
                // today, so the window stays closed and the bonuses button shows the same waiting
                // status.
                run = new GameRun(run.DataDir);
                Assert.DoesNotContain("[ScreenDailyReward]", run.Do("show"));
                Assert.Contains("StatusRewardText: Come back tomorrow", run.Do("press ScreenMainMenu._bonusesButton"));
            }
            finally { CultureInfo.CurrentCulture = culture; }
            // Gold is still 500, so the restart gave no second reward.
            Assert.Equal(500, PlayerData.Instance.Gold);
        }

        [Fact]
        public void DailyRewardDaysFollowOnDailyAndStartAgainAfterAMissedDayOrTheLastDay()
        {
            var run = GameRun.Menu();
            // Day 1 claimed one day ago: the next reward is day 2.
            Assert.Contains("CurrentDayText: Day 2", ClaimedBefore(run, 1, 1));
            run.Do("press ScreenDailyReward._getRewardButton");
            run.Do("press ScreenDailyReward._okButton");
            // The day 2 reward is two cards of card.car2 in the saved profile.
            Assert.Equal(2, Shop.Cards(Shop.Profile(run), "card.car2"));

            // Day 2 claimed two days ago means a day was missed, so the cycle starts again at day
            // 1.
            Assert.Contains("CurrentDayText: Day 1", ClaimedBefore(run, 2, 3));
            // Day 7 claimed yesterday is the last day, so the cycle starts again at day 1 as well.
            Assert.Contains("CurrentDayText: Day 1", ClaimedBefore(run, 1, 7));
            // Day 4 claimed yesterday offers day 5, a silver box, and confirming the claim opens
            // that box.
            Assert.Contains("RewardNameText: Silver box", ClaimedBefore(run, 1, 4));
            run.Do("press ScreenDailyReward._getRewardButton");
            Assert.Contains("NameBoxText: Silver box", run.Do("press ScreenDailyReward._okButton"));
        }

        // The last reward (day) was claimed that many days ago; the reward window is opened again.
        private static string ClaimedBefore(GameRun run, int days, int day)
        {
            // Writes the last claim time and day under the keys the reward window reads.
            DateTimeSaver.SetDateTime("DailyRewardScript.lastDailyReward", DateTime.Now.AddDays(-days));
            PlayerPrefs.SetInt("DailyRewardScript.lastRewardDay", day);
            // Leaving the window and reopening it through the bonuses button makes it read the
            // edited keys again.
            run.Do("press backButton");
            return run.Do("press ScreenMainMenu._bonusesButton");
        }

        [Fact]
        public void DailyMissionsOfferThreeMissionsAndAGoldBoxWhenAllAreDoneWithAllStars()
        {
            var run = GameRun.Menu();
            var screen = run.Do("press ScreenMainMenu._dailyJobButton");
            // Three missions are drawn, each with its own start button.
            Assert.Equal(3, Regex.Matches(screen, "button _startButton").Count);
            // The box stays closed until every mission is passed with all its stars.
            Assert.Contains("button _openBoxeButton (disabled)", screen);
            var missions = PlayerData.RandomDailyMissions;
            // Picks the first mission whose car class is Suv or Any; the "#n" suffix of press is
            // 1-based, hence the +1.
            var playable = Array.FindIndex(missions, m => m.missionCarClass == CarClassEnum.Suv || m.missionCarClass == CarClassEnum.Any);
            screen = run.Do("press _startButton#" + (playable + 1));
            // The description screen shows that mission's name as localized text.
            Assert.Contains("_nameMissionText: " + LocalizationService.Instance.GetTextByKey(missions[playable].Name), screen);
            // Loading the level goes to the booster shop first, not straight into the level.
            Assert.Contains("[ScreenBoosterShop]", run.Do("press ScreenMissionDescription._loadLevelButton"));

            // WinDaily stands for a win of each mission without playing it.
            foreach (var mission in missions) WinDaily(mission);
            Shop.BackToMenu(run);
            screen = run.Do("press ScreenMainMenu._dailyJobButton");
            Assert.Equal(3, Regex.Matches(screen, "_statusMissionText: Passed").Count);
            // With all three missions passed with all stars, the box is a gold box.
            Assert.Contains("NameBoxText: Gold box", run.Do("press ScreenDailyMissions._openBoxeButton"));
            run.Do("press ScreenOpenBox._cardCloseButton");
            run.Do("press backButton");
            // After the box is opened the button is disabled again, so the box is given once per
            // set of missions.
            Assert.Contains("button _openBoxeButton (disabled)", run.Do("press ScreenMainMenu._dailyJobButton"));

            // A daily mission passed before a restart stays passed: it counts once.
            Assert.Equal(3, PlayerPrefs.GetInt("DailyMissionComplete"));
            // Restart, then win missions[0] again: the counter stays at 3.
            new GameRun(run.DataDir);
            WinDaily(missions[0]);
            Assert.Equal(3, PlayerPrefs.GetInt("DailyMissionComplete"));
        }

        [Fact]
        public void DailyMissionsWithAMissedStarGiveNoBoxAndAreDrawnAgainAfterADay()
        {
            var run = GameRun.Menu();
            run.Do("press ScreenMainMenu._dailyJobButton");
            var missions = PlayerData.RandomDailyMissions;
            foreach (var mission in missions) WinDaily(mission);
            // One star is unset after the wins, so not all stars are done and the box must stay
            // closed.
            missions[0].ConditionsMission[0].IsDoneCondition = false;
            run.Do("press backButton");
            Assert.Contains("button _openBoxeButton (disabled)", run.Do("press ScreenMainMenu._dailyJobButton"));

            // Moves the daily job time 25 hours back, past the 24-hour period, so reopening the
            // screen draws new missions.
            PlayerData.Instance.TimeDailyJob = DateTime.Now.AddHours(-25).ToBinary();
            run.Do("press backButton");
            var screen = run.Do("press ScreenMainMenu._dailyJobButton");
            // A freshly started 24-hour period shows 23 whole hours left.
            Assert.Contains("_timeHourCount: 23", screen);
            // NotSame checks that the array was replaced, not only its contents changed.
            Assert.NotSame(missions, PlayerData.RandomDailyMissions);
            Assert.Equal(3, PlayerData.RandomDailyMissions.Length);
            // The new missions start unplayed: no star, not passed, no box.
            Assert.All(PlayerData.RandomDailyMissions, m => Assert.DoesNotContain(m.ConditionsMission, c => c.IsDoneCondition));
            Assert.DoesNotContain("_statusMissionText: Passed", screen);
            Assert.Contains("button _openBoxeButton (disabled)", screen);
        }

        [Fact]
        public void DailyMissionsDrawnBeforeARestartArePassedWhenWonAfterIt()
        {
            var run = GameRun.Menu();
            run.Do("press ScreenMainMenu._dailyJobButton");
            // The missions are drawn, then the restart loads them from the save; the wins below
            // use those reloaded objects.
            run = new GameRun(run.DataDir);
            foreach (var mission in PlayerData.RandomDailyMissions) WinDaily(mission);
            var screen = run.Do("press ScreenMainMenu._dailyJobButton");
            Assert.Equal(3, Regex.Matches(screen, "_statusMissionText: Passed").Count);
            // Carriage returns are stripped so the match on "\n" works for either line ending; no
            // "(disabled)" follows the button name.
            Assert.Contains("button _openBoxeButton\n", screen.Replace("\r", ""));
            // Each daily mission is marked passed in the saved profile as well.
            Assert.All(Shop.Profile(run).RandomDailyMission, mission => Assert.True(mission.IsPassed));
        }

        // What a won daily mission leaves (MapMissions.OnFinishMission, ScreenWin): the mission passed, its stars as played (all).
        private static void WinDaily(MissionInformation mission)
        {
            // Every condition done means every star is won.
            foreach (var condition in mission.ConditionsMission) condition.IsDoneCondition = true;
            // Sets the daily company, car class, level and location that the finish reads as the
            // current mission.
            PlayerData.Instance.companyType = CompanyType.Daily;
            PlayerData.CarClassMission = mission.missionCarClass;
            PlayerData.MissionLevel = mission.Id;
            PlayerData.LocationMission = mission.NameLocation;
            // Reports the finish for the mission's id and class, as a played win would.
            PlayerData.Instance.FinishMission(mission.Id, mission.missionCarClass);
        }

        [Fact]
        public void AnEmptyTankStopsAMissionAndIsFilledForDiamondsOrAnAd()
        {
            var run = GameRun.Menu();
            run.Do("press ScreenMainMenu._careerButton");
            run.Do("press ScreenChooseMissionClass._suvButton");
            run.Do("press _startButton");
            run.Do("press ScreenMissionDescription._loadLevelButton");
            // Spending 10 empties the tank, which holds 10 when full.
            PlayerData.Instance.SpendOil(10);
            var screen = run.Do("press ScreenBoosterShop._loadLevelButton");
            Assert.Contains("[EmptyOilTankPopup]", screen);
            // With no oil, the load opens the refill popup with a price of 20 diamonds, and the
            // map is not opened.
            Assert.Contains("costDiamondsText: 20", screen);
            Assert.DoesNotContain("[ScreenOpenMapsMission]", screen);

            // The ad gives one unit of oil and closes the popup.
            Assert.DoesNotContain("[EmptyOilTankPopup]", run.Do("press EmptyOilTankPopup.buyForAdsButton"));
            Assert.Equal(1, PlayerData.Instance.Oil);
            PlayerData.Instance.SpendOil(1);
            // Empties the tank again and gives exactly the 20 diamonds the refill costs.
            PlayerData.Instance.ChangeDiamond(20);
            run.Do("press ScreenBoosterShop._loadLevelButton");
            run.Do("press EmptyOilTankPopup.buyForDiamondsButton");
            // The refill must be confirmed in a second popup; afterwards the tank is full at 10
            // and diamonds are 0.
            run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Equal(new[] { 10, 0 }, new[] { Shop.Profile(run).Oil, Shop.Profile(run).Diamonds });

            Assert.Contains("[ScreenOpenMapsMission]", run.Do("press ScreenBoosterShop._loadLevelButton"));
            // Starting the mission spends one unit, so 10 becomes 9.
            Assert.Equal(9, Shop.Profile(run).Oil);
        }

        [Fact]
        public void OilComesBackEveryEightMinutesUpToAFullTankAlsoAfterARestart()
        {
            var run = GameRun.Menu();
            // 10 − 3 = 7; each 480-second (eight-minute) frame brings back one unit, so two frames
            // give 9.
            PlayerData.Instance.SpendOil(3);
            EngineLoop.RunFrame(480);
            EngineLoop.RunFrame(480);
            Assert.Equal(9, PlayerData.Instance.Oil);

            // After a restart, two more frames give 10, and the tank goes no higher.
            new GameRun(run.DataDir);
            EngineLoop.RunFrame(480);
            EngineLoop.RunFrame(480);
            Assert.Equal(10, PlayerData.Instance.Oil);

            PlayerData.Instance.SpendOil(5);
            // The time is edited after Quit, so the next start reads the edited value.
            EngineLoop.Quit();
            // 5 units plus 1000 seconds away: 1000 / 480 gives 2 whole units, so the next start
            // shows 7.
            DateTimeSaver.SetDateTime("oilGeneratorActiveTimeKey", DateTime.Now.AddSeconds(-1000));
            new GameRun(run.DataDir);
            Assert.Equal(7, PlayerData.Instance.Oil);

            // Filled up while away: the time past the full tank is not kept for the next unit.
            EngineLoop.Quit();
            // One hour away is 3600 / 480 = 7.5 units, more than needed to fill the tank, so the
            // start shows 10; spending 1 leaves 9.
            DateTimeSaver.SetDateTime("oilGeneratorActiveTimeKey", DateTime.Now.AddHours(-1));
            new GameRun(run.DataDir);
            PlayerData.Instance.SpendOil(1);
            // One second later it is still 9, as no leftover time was carried over.
            EngineLoop.RunFrame(1);
            Assert.Equal(9, PlayerData.Instance.Oil);
        }

        [Fact]
        public void OilForAnAdInTheShopWaitsItsCooldown()
        {
            var run = GameRun.Menu();
            run.Do("press shopButton");
            Shop.Section(run, "Oil");
            // Reads the text of the cooldown timer panel, or null when no panel is shown.
            UnityEngine.UI.Text Timer() => run.Session.FindObjects("timerPanelGO").Select(g => g.GetComponentInChildren<UnityEngine.UI.Text>()).SingleOrDefault();
            Assert.Null(Timer());
            run.Do("press buyForAdsButton");
            // The shop ad adds 2 to a full tank, taking it to 12, above the usual full level of
            // 10.
            Assert.Equal(12, PlayerData.Instance.Oil);
            // The cooldown starts near three minutes, so the timer reads 02:5x.
            Assert.StartsWith("02:5", Timer().text);
            Assert.False(Singleton<OilForAdsController>.Instance.IsAdsAvailable);
            // After 180 simulated seconds the ad is available again.
            EngineLoop.RunFrame(180);
            Assert.True(Singleton<OilForAdsController>.Instance.IsAdsAvailable);
            // One more short wait lets the screen hide the timer panel.
            run.Do("wait 0.1");
            Assert.Null(Timer());
        }

        [Fact]
        public void EarnButtonPaysGoldForAnAdWithACooldownAndThePrizeWheelSpinsForAnAd()
        {
            var run = GameRun.Menu();
            var screen = run.Do("press earnButton");
            // One earn ad leaves the profile at 1100 gold and starts a cooldown of about three
            // minutes.
            Assert.Equal(1100, Shop.Profile(run).Gold);
            Assert.Contains("timerText: 02:5", screen);
            Assert.False(Singleton<EarnController>.Instance.IsAdsAvailable);
            EngineLoop.RunFrame(180);
            Assert.True(Singleton<EarnController>.Instance.IsAdsAvailable);
            Assert.DoesNotContain("timerText", run.Do("wait 0.1"));

            Assert.Contains("[SpinWheel]", run.Do("press spinWheelButton"));
            // Fixed seed for the wheel draw; the checks below still handle both a win and a loss.
            UnityEngine.Random.InitState(4); // a draw that wins a prize
            // While the wheel turns, the close button is disabled.
            Assert.Contains("button closeButton (disabled)", run.Do("press spinBtn"));
            run.Do("wait 1");
            // The spin button stays inactive during the spin.
            Assert.Contains("error: spinBtn is not active", run.Do("press spinBtn"));
            // After 21 more seconds the wheel has stopped and the spin button is back.
            screen = run.Do("wait 21");
            Assert.Contains("button spinBtn\n", screen.Replace("\r", ""));
            // The prize is the gold gained over 1100; 0 means a loss, shown with its own close
            // button.
            var prize = PlayerData.Instance.Gold - 1100;
            Assert.Contains(prize == 0 ? "button closeLoseButton" : "textCount: " + prize, screen);
            run.Do("press " + (prize == 0 ? "closeLoseButton" : "closeWinButton"));
            // A later ad for the Earn button does not turn the wheel again.
            Assert.Contains("button closeButton\n", run.Do("press earnButton").Replace("\r", ""));
            Assert.DoesNotContain("[SpinWheel]", run.Do("press closeButton"));
        }

        [Fact]
        public void PopupsAfterMissionsFollowTheWinAndLossCounters()
        {
            var run = GameRun.Menu();
            // A lost mission (false) first shows the starter pack popup, and the next loss shows
            // the upgrade popup.
            PlayerData.Instance.CheckExtraBonuses(false);
            var screen = run.Do("wait 1");
            Assert.Contains("[StarterPackPopup]", screen);
            run.Do("press StarterPackPopup.cancelButton");
            PlayerData.Instance.CheckExtraBonuses(false);
            Assert.Contains("[UpgradeYourCarPopup]", run.Do("wait 1"));
            run.Do("press UpgradeYourCarPopup.noButton");

            // Six won missions show the bonus popup, and taking its bonus leads to the rate popup.
            for (int i = 0; i < 6; i++) PlayerData.Instance.CheckExtraBonuses(true);
            Assert.Contains("[BonusExtraPopup]", run.Do("wait 1"));
            Assert.Contains("[RateUsExtraPopup]", run.Do("press BonusExtraPopup.getBonusButton"));
            run.Do("press RateUsExtraPopup.rateButton");
            // After the bonus and the rating, gold is 1000, and rating opens the store page.
            Assert.Equal(1000, PlayerData.Instance.Gold);
            Assert.Contains("play.google.com", Application.LastOpenedURL);

            // The seventh win shows the like popup; the profile then counts 7 extra wins.
            PlayerData.Instance.CheckExtraBonuses(true);
            Assert.Contains("[LikeUsPopup]", run.Do("wait 0.1"));
            run.Do("press LikeUsPopup.likeButton");
            var profile = Shop.Profile(run);
            Assert.Equal(new[] { 1000, 300, 7 }, new[] { profile.Gold, profile.Diamonds, profile.ExtraCountMissionWin });
        }

        [Fact]
        public void RateUsWindowSendsLowRatingsToEmailAndHighOnesToTheStore()
        {
            var run = GameRun.Menu();
            Assert.Contains("[StarsManager]", run.Do("press rateUsButton"));
            // A two-star rating offers only the email button, not the store button.
            var screen = run.Do("press star2");
            Assert.Contains("button ButtonEmail", screen);
            Assert.DoesNotContain("button ButtonRateUs", screen);
            // Email closes the rating window, opens a mailto link and saves RateUs as 1.
            Assert.DoesNotContain("[StarsManager]", run.Do("press ButtonEmail"));
            Assert.StartsWith("mailto:", Application.LastOpenedURL);
            Assert.StartsWith("mailto:support%40example.com?", Application.LastOpenedURL);
            Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));

            run.Do("press rateUsButton");
            // A five-star rating offers the store button, which opens the game's store page.
            Assert.Contains("button ButtonRateUs", run.Do("press star5"));
            run.Do("press ButtonRateUs");
            Assert.Contains("play.google.com", Application.LastOpenedURL);
            Assert.EndsWith("details?id=com.example.towtruck", Application.LastOpenedURL);
        }

        [Fact]
        public void ExtraCompaniesOpenByTheirConditionAndKeepTheirOwnProgress()
        {
            var run = GameRun.Menu();
            var screen = run.Do("show");
            // The menu lists the extra company with its two opening conditions.
            Assert.Contains("titleText: Rescue service", screen);
            Assert.Contains("conditionText: Reach level 2", screen);
            Assert.Contains("conditionText: Drive a Monster Truck", screen);
            screen = run.Do("press selectButton");
            Assert.Contains("_missionName: Flat tyre", screen);
            // At least one start button stays disabled until a mission of this company is
            // finished.
            Assert.Contains("button _startButton (disabled)", screen);
            Assert.Contains("[ScreenMissionDescription]", run.Do("press _startButton"));
            // Finishes the mission that the description screen set as current.
            PlayerData.Instance.FinishMission(PlayerData.MissionLevel, PlayerData.CarClassMission);

            Shop.BackToMenu(run);
            Assert.DoesNotContain("(disabled)", run.Do("press selectButton"));
            // The finish is counted in Company1_'s own Suv progress.
            Assert.Equal(1, Shop.Profile(run).extraCompanyData.First(c => c.type == ExtraCompanyType.Company1_).progress.First(p => p.CarClass == CarClassEnum.Suv).FinishedMission);

            // 250 experience reaches level 2, so that condition is no longer shown.
            Singleton<PlayerLevelController>.Instance.AddExp(250);
            Shop.BackToMenu(run);
            Assert.DoesNotContain("Reach level 2", run.Do("show"));
            // The second company's select button opens a popup menu.
            Assert.Contains("[ScreenPopupMenu]", run.Do("press selectButton#2"));
        }
    }
}

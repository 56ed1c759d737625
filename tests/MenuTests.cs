// Main menu, car dealer, garage.
using System.Linq;
using Xunit;

namespace Tests
{
    internal static class Garage
    {
        // A player's command that must go through without an error; returns the screens it shows.
        public static string Do(GameRun run, string command)
        {
            // Goes through the run's own Do and then fails the test if the returned screen text
            // contains "error", because a refused command comes back as text rather than as an
            // exception (see the "error: _startButton is not active" check in MissionTests). A
            // screen whose normal text holds that word would fail here too.
            var screen = run.Do(command);
            Assert.DoesNotContain("error", screen);
            return screen;
        }

        // Every part of the current car at that condition (100 = intact).
        public static void Damage(float condition)
        {
            // Works on the static PlayerData, not on a GameRun, so it changes the car of whichever
            // run was set up last. Call it after creating the run.
            foreach (var part in PlayerData.CarInformation.CurrentCar.InformationCarDamages.PartInformationCarList) part.ConditonalPart = condition;
        }

        /// <summary>
        /// Number of cards the player holds under that card name.
        /// </summary>
        public static int Cards(string name)
        {
            var card = PlayerData.Instance.PlayerCardsList.FirstOrDefault(c => c.NameCard == name);
            // A name with no entry counts as zero, so checks after spending cards pass whether the
            // entry is removed or kept at zero.
            return card == null ? 0 : card.CountCard;
        }
    }

    public class MenuTests
    {
        [Fact]
        public void MainMenuOpensCareerDealerBoxesDailyAndCompanies()
        {
            var run = GameRun.Menu();
            Assert.Contains("_careerText: Career", run.Do("show"));
            // The starting car is intact, so Career opens the mission classes directly instead of
            // the damage popup.
            Assert.Contains("[ScreenChooseMissionClass]", Garage.Do(run, "press ScreenMainMenu._careerButton"));
            Assert.Contains("[ScreenMainMenu]", Garage.Do(run, "press backButton"));
            Assert.Contains("[ScreenDealer]", Garage.Do(run, "press ScreenMainMenu._dealerButton"));
            Garage.Do(run, "press backButton");
            Assert.Contains("[ScreenShopBox]", Garage.Do(run, "press ScreenMainMenu._boxesButton"));
            Assert.Contains("[ScreenDailyMissions]", Garage.Do(run, "press ScreenMainMenu._dailyJobButton"));
            Garage.Do(run, "press backButton");
            Assert.Contains("[ScreenDailyReward]", Garage.Do(run, "press ScreenMainMenu._bonusesButton"));
            Garage.Do(run, "press backButton");

            // The second company is locked behind level 2, so selecting it shows its info panel
            // instead of its missions.
            var info = Garage.Do(run, "press selectButton#2");
            Assert.Contains("nameText: Logging company", info);
            Assert.Contains("conditionText: Reach level 2", info);
            Assert.Contains("[ScreenMainMenu]", Garage.Do(run, "press ScreenCompanyInfo.closeButton"));
            // The first company opens its missions and records its type on PlayerData.
            Assert.Contains("[ScreenMissions]", Garage.Do(run, "press selectButton#1"));
            Assert.Equal(CompanyType.Extra, PlayerData.Instance.companyType);
            Assert.Contains("[ScreenMainMenu]", Garage.Do(run, "press backButton"));
        }

        [Fact]
        public void CareerWithABrokenCarShowsTheDamagePopup()
        {
            var run = GameRun.Menu();
            // At condition 25 the damage popup blocks Career.
            Garage.Damage(25f);
            var screen = Garage.Do(run, "press ScreenMainMenu._careerButton");
            Assert.Contains("_descriptionInfoText: Your car is badly damaged. Repair it in the garage.", screen);
            Assert.DoesNotContain("[ScreenChooseMissionClass]", screen);

            Garage.Do(run, "press ScreenPopupMenu._closeButton");
            // At condition 26 Career goes through, so the cut-off lies between 25 and 26.
            Garage.Damage(26f);
            Assert.Contains("[ScreenChooseMissionClass]", Garage.Do(run, "press ScreenMainMenu._careerButton"));
        }

        [Fact]
        public void DealerBuysACarForItsCardsAndUsesAnOwnedCar()
        {
            var run = GameRun.Menu();
            // 20 cards is exactly the Ranger's price, shown as "20/20".
            PlayerData.Instance.ChangeCountCard("card.car2", 20);
            var dealer = Garage.Do(run, "press ScreenMainMenu._dealerButton");
            Assert.Contains("_nameCarText: Ranger", dealer);
            Assert.Contains("_cardsCount: 20/20", dealer);

            // The first buy button is the Ranger's. Buying it takes all 20 cards, marks it bought
            // and makes it the car in use.
            dealer = Garage.Do(run, "press _buyButton#1");
            var ranger = PlayerData.CarInformation.GetCarOfType(CarTypeEnum.Car2);
            Assert.True(ranger.IsBougth && ranger.IsUseCar);
            Assert.Equal(0, Garage.Cards("card.car2"));
            Assert.Contains("_cardsCount: 0/20", dealer);

            // Use buttons are numbered by car: #1 switches back to the starting car, #2 to the
            // Ranger.
            Garage.Do(run, "press _useButton#1");
            Assert.Equal(CarTypeEnum.Car1, PlayerData.CarInformation.CurrentCar.CarType);
            Garage.Do(run, "press _useButton#2");

            // A new run on the same data directory reloads the saved data, so the checks below
            // read what was persisted.
            new GameRun(run.DataDir);
            Assert.Equal(CarTypeEnum.Car2, PlayerData.CarInformation.CurrentCar.CarType);
            Assert.True(PlayerData.CarInformation.GetCarOfType(CarTypeEnum.Car1).IsBougth);
        }

        [Fact]
        public void BuyingACarWithoutEnoughCardsIsRefused()
        {
            var run = GameRun.Menu();
            // One card short of the 20-card price.
            PlayerData.Instance.ChangeCountCard("card.car2", 19);
            Garage.Do(run, "press ScreenMainMenu._dealerButton");
            Assert.Contains("_descriptionInfoText: Not enough cards.", Garage.Do(run, "press _buyButton#1"));
            Assert.False(PlayerData.CarInformation.GetCarOfType(CarTypeEnum.Car2).IsBougth);
            Assert.Equal(19, Garage.Cards("card.car2"));
        }

        [Fact]
        public void GarageBrowsesCarsAndRepairsForGoldThroughTheConfirmDialog()
        {
            var run = GameRun.Menu();
            // Condition 90 gives an engine damage of 100 − 90 = 10, shown as "-10".
            Garage.Damage(90f);
            // Starting from the 0 gold a fresh player has, the 250-gold repair later leaves 1000 −
            // 250 = 750.
            PlayerData.Instance.ChangeGold(1000);
            Garage.Do(run, "press ScreenMainMenu._dealerButton");
            var garage = Garage.Do(run, "press _garageButton#1");
            Assert.Contains("carNameText: Scout", garage);
            Assert.Contains("_engineInformationDamageText: -10", garage);
            // The engine's bar is cut by its damage: 90% of the bar that the damage colour shows.
            var bar = run.Session.FindObject("_engineDamageStatImage").GetComponent<UnityEngine.UI.Image>().fillAmount;
            // The stat bar is the damage-colour bar scaled by the condition: fill × 0.9, compared
            // to 3 decimal places.
            Assert.Equal(bar * 0.9f, run.Session.FindObject("_engineStatImage").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
            Assert.NotNull(MenuController.Instance.CarGameObject);

            // Right and left step through the cars. The unowned Ranger shows its card progress
            // instead of a repair.
            var other = Garage.Do(run, "press ScreenGarage.rightButton");
            Assert.Contains("carNameText: Ranger", other);
            Assert.Contains("cardsCountText: 0/20", other);
            Garage.Do(run, "press ScreenGarage.leftButton");

            // The repair opens a confirm popup priced at 250. Its button is named
            // buyForDiamondsButton, but the charge comes out of gold.
            Assert.Contains("buyForDiamondsCostText: 250", Garage.Do(run, "press ScreenGarage.repairButton"));
            garage = Garage.Do(run, "press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Equal(750, PlayerData.Instance.Gold);
            Assert.Equal(0f, PlayerData.CarInformation.ConditionDamageCar(CarTypeEnum.Car1));
            // After a full repair the repair button is no longer on the garage screen.
            Assert.DoesNotContain("repairButton", garage);
        }

        [Fact]
        public void RepairCostIsClampedToTheFullRepairAndRefusedWithoutGold()
        {
            var run = GameRun.Menu();
            // Condition 10 is the heaviest damage in these tests, and the cost shown is 1000, the
            // full-repair price. The player holds 999, one gold short.
            Garage.Damage(10f);
            PlayerData.Instance.ChangeGold(999);
            Garage.Do(run, "press ScreenMainMenu._dealerButton");
            Assert.Contains("_costRepairText: 1000", Garage.Do(run, "press _garageButton#1"));

            Garage.Do(run, "press ScreenGarage.repairButton");
            Assert.Contains("_descriptionInfoText: Not enough gold.", Garage.Do(run, "press ScreenPopupMenu.buyForDiamondsButton"));
            Assert.Equal(999, PlayerData.Instance.Gold);
            // The refused repair leaves the worst part at 100 − 10 = 90 damage.
            Assert.Equal(90f, PlayerData.CarInformation.FindMaxDamagePart(CarTypeEnum.Car1));
        }

        [Fact]
        public void GarageCoolsAnOverheatedCarForDiamondsOrAnAd()
        {
            var run = GameRun.Menu();
            var car = PlayerData.CarInformation.CurrentCar;
            // Overheated car with temperature 0.5; the cooldown costs 100 diamonds.
            car.isTemperatureOutOfLimits = true;
            car.temperature = 0.5f;
            // Exactly the cooldown price, so the balance must end at 0.
            PlayerData.Instance.ChangeDiamond(100);
            Garage.Do(run, "press ScreenMainMenu._dealerButton");
            Assert.Contains("_costCooldownForDiamondsText: 100", Garage.Do(run, "press _garageButton#1"));
            Garage.Do(run, "press ScreenGarage.cooldownForDiamondsButton");
            Assert.DoesNotContain("cooldownTimerText", Garage.Do(run, "press ScreenPopupMenu.buyForDiamondsButton"));
            Assert.Equal(0, PlayerData.Instance.Diamond);
            Assert.False(car.isTemperatureOutOfLimits);

            // Overheating again and reopening the garage shows the cooldown timer again. This time
            // the ad button clears it without spending diamonds.
            car.isTemperatureOutOfLimits = true;
            Garage.Do(run, "press backButton");
            Assert.Contains("cooldownTimerText", Garage.Do(run, "press _garageButton#1"));
            Garage.Do(run, "press ScreenGarage.cooldownForAdsButton");
            Assert.False(car.isTemperatureOutOfLimits);
        }
    }
}

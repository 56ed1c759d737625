// Shop, boxes and cards.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    internal static class Shop
    {
        // Back to the menu as a mission ends (GameManager.Menu: the loading screen loads "menu"), the daily reward window closed.
        public static void BackToMenu(GameRun run)
        {
            // Screen switching goes through the menu's GuiController, so MenuController.Instance
            // must already exist, as it does after GameRun.Menu().
            var gui = MenuController.Instance.GuiController;
            gui.showScreen<Loading>();
            gui.FindScreenWithCast<Loading>().LoadLevel("menu");
            run.Do("wait 3");
            run.Do("press backButton");
        }

        public static SavePlayerData Profile(GameRun run)
        {
            // The profile is read back from the save file in run.DataDir rather than from
            // PlayerData.Instance, so asserts built on it only pass once a change has been written
            // to disk.
            return JsonUtility.FromJson<SavePlayerData>(File.ReadAllText(Path.Combine(run.DataDir, "playerInformation_v1_4.json")));
        }

        public static int Cards(SavePlayerData profile, string name = null)
        {
            // With a null name every card's count is summed; otherwise only cards whose NameCard
            // matches exactly. A profile with no cards gives 0.
            return profile.PlayerCards.Where(c => name == null || c.NameCard == name).Sum(c => c.CountCard);
        }

        /// <summary>
        /// The order has to match the shop's section buttons, because Section turns a position here
        /// into a button number.
        /// </summary>
        private static readonly string[] Sections = { "Diamonds", "Gold", "Boxes", "Packs", "SpecialOffer", "Oil", "Booster", "Ads" };

        // The shop's tab of that section, as the shop lists its section buttons.
        public static string Section(GameRun run, string section)
        {
            // Index plus one gives the button number: "Diamonds" presses selectButton#1 and
            // "Boxes" presses selectButton#3. A name missing from Sections gives IndexOf -1, so it
            // presses selectButton#0.
            return run.Do("press selectButton#" + (System.Array.IndexOf(Sections, section) + 1));
        }
    }

    public class ShopTests
    {
        [Fact]
        public void ShopSellsGameGoodsThroughTheConfirmDialogAndRealMoneyGoodsStayUnpaid()
        {
            var run = GameRun.Menu();
            // 1000 gold covers the two 300-gold purchases below: 1000 drops to 700 after the box,
            // then to 400 after the booster.
            PlayerData.Instance.ChangeGold(1000);
            var screen = run.Do("press shopButton");
            Assert.Contains("[ScreenInApps]", screen);
            Assert.Contains("titleText: 100 diamonds", screen);

            Shop.Section(run, "Boxes");
            Assert.Contains("Do you want to buy it?", run.Do("press buyForGoldButton"));
            // The confirm button is named buyForDiamondsButton but also confirms gold purchases;
            // confirming opens the box screen straight away.
            screen = run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Contains("NameBoxText: Bronze box", screen);
            Assert.Equal(700, Shop.Profile(run).Gold);
            // A bronze box credits 3 cards, and the save already holds them before the box screen
            // is closed.
            Assert.Equal(3, Shop.Cards(Shop.Profile(run)));

            // The box has to be opened and closed before the shop tabs respond to presses again.
            run.Do("press ScreenOpenBox._boxesOpenButton");
            run.Do("wait 3");
            run.Do("press ScreenOpenBox._cardCloseButton");
            Shop.Section(run, "Booster");
            run.Do("press buyForGoldButton");
            run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Equal(400, Shop.Profile(run).Gold);
            Assert.Equal(1, Shop.Profile(run).PlayerBoosters.First(b => b.TypeBooster == TypeBoosterEnum.BoosterSlowMo).CountBoosters);
        }

        [Fact]
        public void BuyingWithoutGoldOrDiamondsIsRefusedWithAMessage()
        {
            var run = GameRun.Menu();
            run.Do("press shopButton");
            Shop.Section(run, "Boxes");
            run.Do("press buyForGoldButton");
            var screen = run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Contains("Not enough gold.", screen);
            Assert.DoesNotContain("[ScreenOpenBox]", screen);

            // Oil starts at 10, so spending 5 leaves 5, and the refused purchase has to leave it
            // there.
            PlayerData.Instance.SpendOil(5);
            Shop.Section(run, "Oil");
            run.Do("press buyForDiamondsButton");
            Assert.Contains("Not enough diamonds.", run.Do("press ScreenPopupMenu.buyForDiamondsButton"));
            Assert.Equal(5, PlayerData.Instance.Oil);

            // A refill costs exactly the 20 diamonds granted here: oil goes from 5 back to 10 and
            // diamonds fall to 0.
            PlayerData.Instance.ChangeDiamond(20);
            run.Do("press buyForDiamondsButton");
            run.Do("press ScreenPopupMenu.buyForDiamondsButton");
            Assert.Equal(10, PlayerData.Instance.Oil);
            Assert.Equal(0, PlayerData.Instance.Diamond);
        }

        [Fact]
        public void UnpaidRealMoneyGoodsGrantNothingAndCanBeTappedAgain()
        {
            var run = GameRun.Menu();
            // This only reads the special offer's contents; backButton returns to the main menu
            // before the shop is opened.
            Assert.Contains("descriptionText: 10000 gold  300 diamonds", run.Do("press specialOfferButton"));
            run.Do("press backButton");
            run.Do("press shopButton");
            Shop.Section(run, "Ads");
            run.Do("press buyButton");
            // Pressing buyButton a second time must still work with no error, and the button must
            // still be listed, because the first purchase was never paid.
            var screen = run.Do("press buyButton");
            Assert.DoesNotContain("error", screen);
            Assert.Contains("button buyButton", screen);
            Assert.True(PlayerData.Instance.isNeedAds);

            // CheckExtraBonuses(false) brings up the starter pack popup; the one-second wait lets
            // it appear before its button is pressed.
            PlayerData.Instance.CheckExtraBonuses(false);
            run.Do("wait 1");
            Assert.DoesNotContain("[StarterPackPopup]", run.Do("press StarterPackPopup.buyButton"));
            var profile = Shop.Profile(run);
            // Gold, diamonds and cards are summed so that one assert covers all three: an unpaid
            // starter pack has to leave each of them at 0.
            Assert.Equal(0, profile.Gold + profile.Diamonds + Shop.Cards(profile));
        }

        [Fact]
        public void PaidPurchasesGrantWhatTheProductHolds()
        {
            // The flag is static and so outlives this test; the finally block resets it so that
            // later tests see purchases stay unpaid.
            StandInStore.TestPurchasesSucceed = true;
            try
            {
                var run = GameRun.Menu();
                run.Do("press shopButton");
                // The second product in the diamonds section grants 550 diamonds once it is paid.
                run.Do("press buyButton#2");
                Assert.Equal(550, PlayerData.Instance.Diamond);

                Shop.Section(run, "Ads");
                // Once ad removal is paid for, its buy button is no longer listed and ads are
                // switched off.
                Assert.DoesNotContain("button buyButton", run.Do("press buyButton"));
                Assert.False(PlayerData.Instance.isNeedAds);

                // Spending all 10 oil first makes the pack's oil visible: the profile is back at
                // 10 oil after the purchase.
                PlayerData.Instance.SpendOil(10);
                PlayerData.Instance.CheckExtraBonuses(false);
                run.Do("wait 1");
                var screen = run.Do("press StarterPackPopup.buyButton");
                Assert.DoesNotContain("[StarterPackPopup]", screen);
                Assert.Contains("NameBoxText: Gold box", screen);
                var profile = Shop.Profile(run);
                // Diamonds are 650 because the pack's 100 are added to the 550 bought earlier; the
                // 5 cards come from the gold box the pack opens.
                Assert.Equal(new[] { 5000, 650, 10, 5 }, new[] { profile.Gold, profile.Diamonds, profile.Oil, Shop.Cards(profile) });
            }
            finally
            {
                StandInStore.TestPurchasesSucceed = false;
            }
        }

        [Fact]
        public void BoxShopOpensABoxCreditsItsCardsAndACarIsUnlockedByItsCards()
        {
            var run = GameRun.Menu();
            // 19 cards leave car2 one card short of the 20 that the later assert expects once the
            // box is opened.
            PlayerData.Instance.SetCountCard("card.car2", 19);
            Assert.Contains("_nameText: Bronze box", run.Do("press ScreenMainMenu._boxesButton"));
            var screen = run.Do("press _buyButton");
            Assert.Contains("[ScreenOpenBox]", screen);
            Assert.Contains("_rarityText: Common", screen);
            // 22 is the 19 set above plus the 3 cards of a bronze box.
            Assert.Equal(22, Shop.Cards(Shop.Profile(run)));
            Assert.True(Shop.Cards(Shop.Profile(run), "card.car2") >= 20);

            run.Do("press ScreenOpenBox._boxesOpenButton");
            run.Do("wait 3");
            // Closing the card view is the step that shows the new car popup for car2.
            screen = run.Do("press ScreenOpenBox._cardCloseButton");
            Assert.DoesNotContain("[ScreenOpenBox]", screen);
            Assert.Contains("[NewCarPopup]", screen);
            Assert.Equal(CarTypeEnum.Car2, PlayerData.NewAvailableCar.CarType);
            Assert.Contains(2, Shop.Profile(run).IdNotAccessibleCards);
        }

        [Fact]
        public void EachBoxGivesItsCardCountWithItsGuaranteedRarityFirstAndShowsItsChances()
        {
            var run = GameRun.Menu();
            // A fixed seed makes the card draws repeatable between runs.
            Random.InitState(7);
            var openBox = MenuController.Instance.GuiController.FindScreenWithCast<ScreenOpenBox>();
            var before = Shop.Cards(Shop.Profile(run));
            // OpenBox is called directly on the box screen, so no gold is spent here and only the
            // card count changes.
            openBox.OpenBox(TypeBoxEnum.BoxGold);
            Assert.Equal(before + 5, Shop.Cards(Shop.Profile(run)));
            var cards = openBox.GetComponentsInChildren<CardInBox>();
            Assert.Equal(5, cards.Length);
            // The first card shown has to carry the gold box's guaranteed rarity, Rare.
            Assert.Equal("Rare", cards[0].transform.Find("_rarityText").GetComponent<UnityEngine.UI.Text>().text);
            run.Do("press ScreenOpenBox._cardCloseButton");

            var rareAndLegendary = Shop.Cards(Shop.Profile(run), "card.car5") + Shop.Cards(Shop.Profile(run), "card.car6");
            // Four default boxes must add no car5 or car6 cards, which matches the Rare 0% shown
            // in the information panel below.
            for (int i = 0; i < 4; i++) openBox.OpenBox(TypeBoxEnum.BoxDefault);
            Assert.Equal(rareAndLegendary, Shop.Cards(Shop.Profile(run), "card.car5") + Shop.Cards(Shop.Profile(run), "card.car6"));

            run.Do("press shopButton");
            Shop.Section(run, "Boxes");
            var screen = run.Do("press informationButton");
            Assert.Contains("text: Common 90%", screen);
            Assert.Contains("text: Uncommon 10%", screen);
            Assert.Contains("text: Rare 0%", screen);
            Assert.Contains("cardGuaranteedText: Common <color=white>guaranteed</color>", screen);
        }
    }
}

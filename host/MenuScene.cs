// The scene "menu": main menu, garage, dealer, shop and the other menu screens under one
// GUIController, the garage car spawn point, cameras and the menu's managers and popups.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.MenuGui.MainGuiMenu;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VALRABEX.Plugins.DailyReward;
using VALRABEX.Plugins.Rewards;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Menu screens that BuildMenu adds to the GUIController after the main menu, in this
        /// order. Each type must derive from ScreenGUI, because Screen casts the added component to
        /// that type. MenuScreensSetup and the helpers after it look the screens up by type, so a
        /// type that is removed here also has to be removed from those lookups.
        /// </summary>
        private static readonly Type[] MenuScreens =
        {
            typeof(ScreenChooseMissionClass), typeof(ScreenMissions), typeof(ScreenMissionDescription), typeof(ScreenCarDamaged),
            typeof(ScreenBoosterShop), typeof(ScreenOpenMapsMission), typeof(Loading), typeof(ScreenDealer), typeof(ScreenGarage),
            typeof(ScreenUpgrade), typeof(ScreenDealerPartCar), typeof(ScreenTuning), typeof(ScreenDealerTuningPart),
            typeof(ScreenSetting), typeof(ScreenSettingAudio), typeof(ScreenSettingGraphics), typeof(ScreenSettingSteering),
            typeof(ScreenProfilePlayer), typeof(ScreenShopBox), typeof(ScreenOpenBox), typeof(ScreenInApps),
            typeof(ScreenInAppsDescription), typeof(ScreenDailyReward), typeof(ScreenDailyMissions), typeof(ScreenCompanyInfo),
            typeof(ScreenPopupMenu)
        };

        /// <summary>
        /// Builds the whole menu scene in a fixed order. First the canvas and every screen, then
        /// the screens' fields, then the controller and cameras, then the shared managers and
        /// popups. Prefabs.AssignAll comes last.
        /// </summary>
        private static void BuildMenu()
        {
            Obj<EventSystem>("EventSystem");
            var canvas = Obj<Canvas>("Canvas");
            var gui = canvas.gameObject.AddComponent<GUIController>();
            // The main menu is the one screen not made through Screen, so it is not deactivated
            // and is the screen showing at start.
            var main = Obj<ScreenMainMenu>("ScreenMainMenu", canvas.transform);
            gui.screens.Add(main);
            gui.activeScreen = main;
            // Every other screen is added after the main menu and starts inactive.
            foreach (var type in MenuScreens) gui.screens.Add(Screen(type, canvas.transform));
            // Runs only after all screens are in gui.screens, because it finds each one through
            // gui.FindScreenWithCast.
            MenuScreensSetup(gui);

            var menu = Obj<MenuController>("MenuController");
            menu.GuiController = gui;
            // A LayerMask of -1 has every bit set, so the mask covers all 32 layers.
            Set(menu, "_layerMask", (LayerMask)(-1));
            var camera = Obj<Camera>("Main Camera");
            // The MainCamera tag is what lets Unity's Camera.main return this camera.
            camera.tag = "MainCamera";
            menu.MainCamera = camera;
            var garageCamera = Obj<CameraGarageManager>("CameraGarage");
            // The garage camera gets its own Camera and is then hidden, so at start only the main
            // camera renders.
            garageCamera.gameObject.AddComponent<Camera>();
            garageCamera.gameObject.SetActive(false);
            menu.CameraGarage = garageCamera;
            // Names of the six part cards (engine, suspension, buses, racks, bumper, color), given
            // to the controller's fields.
            Set(menu, "_nameCardEngine", "card.engine");
            Set(menu, "_nameCardSuspension", "card.suspension");
            Set(menu, "_nameCardBuses", "card.buses");
            Set(menu, "_nameCardRacks", "card.racks");
            Set(menu, "_nameCardBumper", "card.bumper");
            Set(menu, "_nameCardColor", "card.color");
            Obj<CrossPromoBanner>("CrossPromoBanner", canvas.transform);

            CommonManagers(canvas.transform);
            // The daily reward object is a copy of the Resources prefab "DailyReward". If that
            // resource is missing, Load returns null and Instantiate throws.
            var daily = UnityEngine.Object.Instantiate(Resources.Load<DailyRewardScript>("DailyReward"));
            // Its reward screen is the instance already added to gui above, not a new one.
            Set(daily, "_screenDailyReward", gui.FindScreenWithCast<ScreenDailyReward>());
            Obj<EarnController>("EarnController");
            Obj<OilForAdsController>("OilForAdsController");
            // Must run after the screens exist, because the wheel's button is made under the
            // ScreenMainMenu found on the canvas.
            PrizeWheel(canvas.transform);
            // true marks the menu build, so the level-only overheating popup is left out.
            Popups(canvas.transform, true);
            // Kept last so that every component built above is already in the active scene when
            // AssignAll scans it for empty prefab and score fields.
            Prefabs.AssignAll();
        }

        /// <summary>
        /// Makes one screen object under the canvas. Passing false to SetParent keeps the new
        /// object's local position, rotation and scale instead of its world values.
        /// </summary>
        private static ScreenGUI Screen(Type type, Transform canvas)
        {
            var go = new GameObject(type.Name);
            go.transform.SetParent(canvas, false);
            // AddComponent runs while the object is still active, so the screen's Awake runs here,
            // before it is hidden on the next line.
            var screen = (ScreenGUI)go.AddComponent(type);
            go.SetActive(false);
            return screen;
        }

        // Managers that both the menu and the levels hold.
        private static void CommonManagers(Transform canvas)
        {
            Obj<AudioController>("AudioController");
            var level = Obj<PlayerLevelController>("PlayerLevelController");
            Set(level, "levelConfig", Resources.Load<PlayerLevelConfig>("PlayerLevelConfig"));
            var small = Obj<SmallPopupsController>("SmallPopupsController", canvas);
            var achievementPopup = Obj<AchievementButton>("AchievementPopup", canvas);
            // The reward button inside the achievement popup and the popup itself both start
            // hidden. The popup is then handed to the small-popups controller.
            Child(achievementPopup, "AchievementGetRewardButton").SetActive(false);
            achievementPopup.gameObject.SetActive(false);
            Set(small, "achievementInforamtion", achievementPopup);
            // The new-level popup is hidden the same way and handed to the same controller.
            var levelPopup = Obj<NewLevelInformation>("NewLevelPopup", canvas);
            levelPopup.gameObject.SetActive(false);
            Set(small, "newLevelInformation", levelPopup);
            Obj<AchievementController>("AchievementController");

            // The rating window as the manager looks it up by name: RateUsCanvas/Panel/{ButtonRateUs, ButtonEmail, ButtonClose}.
            var rate = Obj<RateUsManager>("RateUsCanvas", canvas);
            rate.panel.name = "Panel";
            rate.buttonRateUs = Part(rate.panel.transform, "ButtonRateUs", typeof(Button), typeof(ButtonRateUs));
            // Each button's click calls the handler of the script on the same object, so Part must
            // give both components to one object.
            rate.buttonRateUs.GetComponent<Button>().onClick.AddListener(rate.buttonRateUs.GetComponent<ButtonRateUs>().OnClikedRateUs);
            rate.buttonWriteUs = Part(rate.panel.transform, "ButtonEmail", typeof(Button), typeof(ButtonSendEmail));
            rate.buttonWriteUs.GetComponent<Button>().onClick.AddListener(rate.buttonWriteUs.GetComponent<ButtonSendEmail>().OnClikedSendEmail);
            rate.closeRateUs.name = "ButtonClose";
            rate.closeRateUs.transform.SetParent(rate.panel.transform, false);
            // The close button gets its ButtonClose script here, and its click is routed to that
            // script.
            rate.closeRateUs.onClick.AddListener(rate.closeRateUs.gameObject.AddComponent<ButtonClose>().OnClickedClose);
            var stars = rate.panel.AddComponent<StarsManager>();
            // Five star objects, named star1 to star5, each with an Image and a Button. They are
            // made under the StarsManager's object and kept in that order.
            stars.stars = Enumerable.Range(1, 5).Select(i => Part(stars, "star" + i, typeof(Image), typeof(Button))).ToArray();
            for (int i = 0; i < stars.stars.Length; i++)
            {
                // A per-iteration copy of i for the closure. Capturing i directly would leave
                // every star calling OnClicked(5), the value of i after the loop. With the copy,
                // star1 calls OnClicked(0) and star5 calls OnClicked(4).
                var star = i;
                stars.stars[i].GetComponent<Button>().onClick.AddListener(() => stars.OnClicked(star));
            }
        }

        // The extra popups after a mission; the level also has the overheating popup.
        private static void Popups(Transform canvas, bool isMenu)
        {
            // Builds the popups that follow a mission and hands their list to the controller.
            var controller = Obj<ExtraPopupsController>("ExtraPopupsController", canvas);
            var popups = new List<ExtraPopup>
            {
                Popup<BonusExtraPopup>(canvas, ExtraPopupType.Bonus),
                Popup<RateUsExtraPopup>(canvas, ExtraPopupType.RateUs),
                Popup<LikeUsPopup>(canvas, ExtraPopupType.LikeUs),
                Popup<NewCarPopup>(canvas, ExtraPopupType.NewCar),
                Popup<UpgradeYourCarPopup>(canvas, ExtraPopupType.UpgradeYourCar),
                Popup<StarterPackPopup>(canvas, ExtraPopupType.StarterPack),
                Popup<EmptyOilTankPopup>(canvas, ExtraPopupType.EmptyOil)
            };
            // The indexes follow the list above: 3 is the NewCarPopup, which learns whether it
            // lives in the menu, and 0 is the BonusExtraPopup, which gets a bonus of 500.
            Set(popups[3], "isMenu", isMenu);
            Set(popups[0], "_bonusAmount", 500);
            // In a level, the overheating popup is appended at the end, so indexes 0 to 6 stay the
            // same in both builds.
            if (!isMenu) popups.Add(Popup<CarTemperatureOutOfLimitsPopup>(canvas, ExtraPopupType.TemperatureOutOfLimits));
            // The list is given to the controller only after the optional append, so in levels it
            // holds eight popups and in the menu seven.
            Set(controller, "popups", popups);
        }

        /// <summary>
        /// Makes one popup named after its class and tags it with its ExtraPopupType. Its popupGO
        /// points back at its own object, and it starts hidden.
        /// </summary>
        private static ExtraPopup Popup<T>(Transform canvas, ExtraPopupType type) where T : ExtraPopup
        {
            var popup = Obj<T>(typeof(T).Name, canvas);
            popup.type = type;
            Set(popup, "popupGO", popup.gameObject);
            popup.gameObject.SetActive(false);
            return popup;
        }

        private static void PrizeWheel(Transform canvas)
        {
            // The prize wheel. Its setup comes from the Resources asset "SpinWheelSetup", and its
            // UI handler sits on the same object.
            var spin = Obj<RewardSpinScript>("RewardSpin", canvas);
            spin.spinWheelSetup = Resources.Load<SpinWheelSetup>("SpinWheelSetup");
            var ui = spin.gameObject.AddComponent<RewardSpinUIHandler>();
            spin.rewardSpinUIHandler = ui;
            // The wheel is opened by a spinWheelButton made under the main menu. Passing true to
            // GetComponentInChildren also searches inactive children.
            ui.spinWheelBtns = new[] { Part(canvas.GetComponentInChildren<ScreenMainMenu>(true), "spinWheelButton", typeof(Button)).GetComponent<Button>() };
            // Two format strings for the wheel's titles. With 20 the first gives "-20%", and with
            // 500 the second gives "+500".
            ui.formatTitle = new[] { "-{0}%", "+{0}" };
            ui.closeButton.onClick.AddListener(ui.OnCloseClick);
            // The wheel's panel holds the wheel, its buttons and the win and lose windows; all hidden at start.
            ui.panel.name = "SpinWheel";
            ui.panel.AddComponent<SpinWheel>();
            // Moves the money text, the spin and close buttons and both result windows under the
            // wheel panel. The win window's texts and close button go under that window, and the
            // lose window's close button under the lose window.
            foreach (var part in new Component[] { ui.moneyText, ui.spinBtn, ui.closeButton, ui.popupWin.transform, ui.popupLose.transform })
                part.transform.SetParent(ui.panel.transform, false);
            foreach (var part in new Component[] { ui.textTitle, ui.textCount, ui.closeWinButton })
                part.transform.SetParent(ui.popupWin.transform, false);
            ui.closeLoseButton.transform.SetParent(ui.popupLose.transform, false);
            // Both result windows and the panel start hidden, so the wheel shows nothing until it
            // is opened.
            ui.popupWin.SetActive(false);
            ui.popupLose.SetActive(false);
            ui.panel.SetActive(false);
        }

        // What the menu screens' inspectors hold beyond the stand-in's defaults.
        private static void MenuScreensSetup(GUIController gui)
        {
            // Gives the main menu its text keys. Each Keys call takes pairs of field name and
            // localization key.
            var main = gui.FindScreenWithCast<ScreenMainMenu>();
            Keys(main, "_keyBoxesLocalization", "menu.boxes", "_keyCareerLocalization", "menu.career", "_keyDealerLocalization", "menu.dealer",
                "_keyBonusesLocalization", "menu.bonuses", "_keyDailyLocalization", "menu.daily", "_keyCarDamageLocalization", "Message.CarWracked");
            ((Button)Get(main, "_bonusesButton")).onClick.AddListener(() => gui.showScreen<ScreenDailyReward>(true));
            // The test achievements button is moved under the test panel.
            Child(main, "testShowAchievementsButton").transform.SetParent(Child(main, "testPanelGO").transform, false);
            // The rate-us button's click calls the ButtonShowRatingWindows script on the same
            // object.
            var rateUsButton = Part(main, "rateUsButton", typeof(Button), typeof(ButtonShowRatingWindows));
            rateUsButton.GetComponent<Button>().onClick.AddListener(rateUsButton.GetComponent<ButtonShowRatingWindows>().OnClicked);
            var classes = gui.FindScreenWithCast<ScreenChooseMissionClass>();
            Keys(classes, "_keyMonsterTruckLocalization", "MissionClass.MonsterTruck", "_keySuvLocalization", "MissionClass.Suv", "_keyTruckLocalization", "MissionClass.Truck");
            // Each mission class button gets its label as a child.
            Nest(classes, "_monsterTruckButton", "_monsterTruckText");
            Nest(classes, "_suvButton", "_suvText");
            Nest(classes, "_truckButton", "_truckText");
            Set(main, "isNeedEarn", true);
            Set(main, "isNeedShop", true);
            Part(main, "specialOfferButton", typeof(Button), typeof(OpenInAppPackScreenButton));
            Obj<PlayerLevelPanelUI>("PlayerLevelPanel", main.transform);

            // The mission list, the dealer and the dealer part screen each get a SliderMenu on
            // their own object.
            foreach (var slider in new ScreenGUI[] { gui.FindScreenWithCast<ScreenMissions>(), gui.FindScreenWithCast<ScreenDealer>(), gui.FindScreenWithCast<ScreenDealerPartCar>() })
                slider.gameObject.AddComponent<SliderMenu>();
            var partScreen = gui.FindScreenWithCast<ScreenDealerPartCar>();
            // The parent of the upgrade part buttons gets a ScrollRect.
            Child(partScreen, "_upgradePartButtonParent").AddComponent<ScrollRect>();

            MissionScreensSetup(gui);
            // The daily reward screen's get-reward panel is made under that screen and stored in
            // its _panelGetReward field.
            Set(gui.FindScreenWithCast<ScreenDailyReward>(), "_panelGetReward", Obj<DailyRewardPanelGetReward>("PanelGetReward", gui.FindScreenWithCast<ScreenDailyReward>().transform));


            var garage = gui.FindScreenWithCast<ScreenGarage>();
            // The JSON creates exactly two garage bottom-panel entries, titled by the keys
            // menu.upgrade and menu.tuning. UiFields then gives each entry its UI objects.
            JsonUtility.FromJsonOverwrite("{\"downPanelButtons\":[{\"titleKey\":\"menu.upgrade\"},{\"titleKey\":\"menu.tuning\"}]}", garage);
            foreach (var item in (Array)Get(garage, "downPanelButtons")) UiFields(item, garage.transform);
            // Must be stored in the garage before GarageScreensSetup runs, because that method
            // reads the statuses of this panel through the garage's indicatorsPanel field.
            var indicators = Obj<CarIndicatorsPanel>("indicatorsPanel", garage.transform);
            Indicators(indicators);
            Set(garage, "indicatorsPanel", indicators);

            var audio = gui.FindScreenWithCast<ScreenSettingAudio>();
            // Both audio scrollbar objects get an Image.
            Child(audio, "_musicScrollbar").AddComponent<Image>();
            Child(audio, "_soundScrollbar").AddComponent<Image>();

            var shopBox = gui.FindScreenWithCast<ScreenShopBox>();
            // Adds one BoxButton to the shop's existing list for each box in the SettingBoxs
            // asset, named "box" followed by the box type.
            var boxButtons = (List<BoxButton>)Get(shopBox, "boxButtons");
            foreach (var box in PlayerDataBoxes()) boxButtons.Add(Obj<BoxButton>("box" + box, shopBox.transform));

            var openBox = gui.FindScreenWithCast<ScreenOpenBox>();
            // The card panel of the open-box screen gets an Image.
            Child(openBox, "_cardPanel").AddComponent<Image>();

            var inApps = gui.FindScreenWithCast<ScreenInApps>();
            Inspector(inApps, "InAppSections");

            var profile = gui.FindScreenWithCast<ScreenProfilePlayer>();
            // The profile screen's achievements panel is made under that screen and stored in its
            // field.
            Set(profile, "achievementsPanel", Obj<AchievementsPanel>("achievementsPanel", profile.transform));
            // Both calls come after the indicators panel was stored in the garage.
            // GarageScreensSetup depends on it.
            RewardScreensSetup(gui);
            GarageScreensSetup(gui);
        }

        // The mission list, dealer, garage, upgrade, tuning and settings screens: their back buttons, text keys, the
        // garage's buy and use panels and the buttons that its damage and temperature indicators show.
        private static void GarageScreensSetup(GUIController gui)
        {
            // Twelve screens show a back button. The main menu is not among them.
            foreach (var screen in new ScreenGUI[] { gui.FindScreenWithCast<ScreenChooseMissionClass>(), gui.FindScreenWithCast<ScreenMissions>(), gui.FindScreenWithCast<ScreenDealer>(),
                gui.FindScreenWithCast<ScreenGarage>(), gui.FindScreenWithCast<ScreenUpgrade>(), gui.FindScreenWithCast<ScreenDealerPartCar>(),
                gui.FindScreenWithCast<ScreenTuning>(), gui.FindScreenWithCast<ScreenDealerTuningPart>(), gui.FindScreenWithCast<ScreenSetting>(),
                gui.FindScreenWithCast<ScreenSettingAudio>(), gui.FindScreenWithCast<ScreenSettingGraphics>(), gui.FindScreenWithCast<ScreenSettingSteering>() })
                Set(screen, "isNeedBackButton", true);

            var garage = gui.FindScreenWithCast<ScreenGarage>();
            Keys(garage, "_keyEngineNameLocalization", "upgrade.engine", "_keySuspensionNameLocalization", "upgrade.suspension",
                "_keyBusesNameLocalization", "upgrade.buses", "_keyRacksNameLocalization", "upgrade.racks");
            // The cards panel and both buy buttons go under the buy panel. The next lines then
            // fill the cards panel and each button with their texts and icons.
            Nest(garage, "buyPanelGO", "cardsPanelGO", "cardBuyButton", "diamondsBuyButton");
            Nest(garage, "cardsPanelGO", "carCardsIconImage", "cardsCountText");
            Nest(garage, "cardBuyButton", "cardBuyButtonCostText", "cardBuyButtonIconImage");
            Nest(garage, "diamondsBuyButton", "diamondsBuyButtonCostText");
            Nest(garage, "usePanelGO", "useButton");
            Nest(garage, "repairButton", "_costRepairText");
            Nest(garage, "cooldownForDiamondsButton", "_costCooldownForDiamondsText");
            // Both entries come from Indicators, which always makes two. Entry 0 shows the repair
            // button, and entry 1 shows the two cool-down buttons, one paid in diamonds and one
            // through ads.
            var statuses = (Array)Get(Get(garage, "indicatorsPanel"), "statuses");
            Set(statuses.GetValue(0), "interactionButtonsGOs", new[] { Child(garage, "repairButton") });
            Set(statuses.GetValue(1), "interactionButtonsGOs", new[] { Child(garage, "cooldownForDiamondsButton"), Child(garage, "cooldownForAdsButton") });

            // The upgrade screen uses the same key for a part's name and for its button, for
            // example upgrade.engine for both.
            Keys(gui.FindScreenWithCast<ScreenUpgrade>(), "_keyEngineNameLocalization", "upgrade.engine", "_keySuspensionNameLocalization", "upgrade.suspension",
                "_keyBusesNameLocalization", "upgrade.buses", "_keyRacksNameLocalization", "upgrade.racks",
                "_keyEngineButtonNameLocalization", "upgrade.engine", "_keySuspensionButtonNameLocalization", "upgrade.suspension",
                "_keyBusesButtonNameLocalization", "upgrade.buses", "_keyRackButtonNameLocalization", "upgrade.racks");
            Keys(gui.FindScreenWithCast<ScreenDealerPartCar>(), "_keyEngineNameLocalization", "upgrade.engine", "_keySuspensionNameLocalization", "upgrade.suspension",
                "_keyBusesNameLocalization", "upgrade.buses", "_keyRacksNameLocalization", "upgrade.racks", "_keyYourCardsLocalization", "garage.your.cards");
            Keys(gui.FindScreenWithCast<ScreenTuning>(), "_keyBumperButtonLocalization", "tuning.bumper", "_keyColorButtonLocalization", "tuning.color");
            Keys(gui.FindScreenWithCast<ScreenDealerTuningPart>(), "_keyYourCardsLocalization", "garage.your.cards");

            Keys(gui.FindScreenWithCast<ScreenSetting>(), "_keyGraphicsNameSettingLocalization", "settings.graphics",
                "_keyAudioNameSettingLocalization", "settings.audio", "_keyControlNameSettingLocalization", "settings.steering");
            Keys(gui.FindScreenWithCast<ScreenSettingGraphics>(), "_keySettingNameLocalization", "settings.graphics",
                "_keyLowLocalization", "settings.graphics.low", "_keyOptimalLocalization", "settings.graphics.optimal", "_keyHighLocalization", "settings.graphics.high");
            Keys(gui.FindScreenWithCast<ScreenSettingAudio>(), "_keyAudioSettingsLocalization", "settings.audio",
                "_keyMusicTextLocalization", "settings.music", "_keySoundTextLocalization", "settings.sound");
            // The music and sound scrollbars go, each with its value text, under their own scroll
            // panels.
            Nest(gui.FindScreenWithCast<ScreenSettingAudio>(), "musicScrollPanelGO", "_musicScrollbar", "_musicValue");
            Nest(gui.FindScreenWithCast<ScreenSettingAudio>(), "soundScrollPanelGO", "_soundScrollbar", "_soundValue");
            Keys(gui.FindScreenWithCast<ScreenSettingSteering>(), "_keySettingNameLocalization", "settings.steering", "_keyArrowsNameSettingLocalization", "settings.steering.arrows",
                "_keyTurnDeviceNameSettingLocalization", "settings.steering.tilt", "_keyDrivingWheelNameSettingLocalization", "settings.steering.wheel");
        }

        // The shop, box, daily reward and daily missions screens: their text keys, the chance lines of the
        // box information and the panels that hold the timers.
        private static void RewardScreensSetup(GUIController gui)
        {
            // Four reward screens show a back button.
            foreach (var screen in new ScreenGUI[] { gui.FindScreenWithCast<ScreenInApps>(), gui.FindScreenWithCast<ScreenInAppsDescription>(),
                gui.FindScreenWithCast<ScreenDailyReward>(), gui.FindScreenWithCast<ScreenDailyMissions>() })
                Set(screen, "isNeedBackButton", true);
            // The buy-for-diamonds button of the popup menu gets its text, its cost text and its
            // diamond image as children.
            Nest(gui.FindScreenWithCast<ScreenPopupMenu>(), "buyForDiamondsButton", "buyForDiamondsText", "buyForDiamondsCostText", "diamondImage");
            var openBox = gui.FindScreenWithCast<ScreenOpenBox>();
            Keys(openBox, "_keyOpenButtonLocalization", "box.open.all");

            var boxInfo = gui.FindScreenWithCast<ScreenInAppsDescription>();
            // Creates four chance lines, one per rarity in this order. UiFields then gives each
            // line its UI objects under the box information screen.
            JsonUtility.FromJsonOverwrite("{\"chancesTexts\":[{\"rareType\":\"CommonCar\"},{\"rareType\":\"Uncommon\"},{\"rareType\":\"Rape\"},{\"rareType\":\"Legendary\"}]}", boxInfo);
            foreach (var item in (Array)Get(boxInfo, "chancesTexts")) UiFields(item, boxInfo.transform);

            var dailyReward = gui.FindScreenWithCast<ScreenDailyReward>();
            Keys(dailyReward, "_keyTitleDailyRewardLocalization", "daily.reward.title", "_keyDayDailyRewardLocalization", "daily.reward.day",
                "_keyGetDailyRewardLocalization", "daily.reward.status.get", "_keyNoGetDailyRewardLocalization", "daily.reward.status.claimed",
                "_keyGetRewardButtonLocalization", "daily.reward.button", "_keyokButtonTextLocalization", "button.Ok",
                "_keyCongratutationsTextLocalization", "daily.reward.congratulations");
            // The get-reward panel holds the OK button and its text, the congratulations text and
            // the reward image. It starts hidden.
            Nest(dailyReward, "PanelGet", "_okButton", "_okButtonText", "_congratutationsText", "ImageReward");
            Child(dailyReward, "PanelGet").SetActive(false);
            // A text that shows the time left until the next daily reward.
            Part(dailyReward, "timeToRewardText", typeof(Text), typeof(DailyRewardText)).GetComponent<DailyRewardText>().currentType = DailyRewardText.InfoType.TimeToReward;

            var dailyMissions = gui.FindScreenWithCast<ScreenDailyMissions>();
            Keys(dailyMissions, "_keyHourLocalization", "daily.missions.hours", "_keyMinutesLocalization", "daily.missions.minutes",
                "_keyMessageCompleteLocalization", "daily.missions.complete", "_keyOpenBoxeLocalization", "daily.missions.openbox",
                "_keyDailyQuestsNewMessage", "daily.missions.new");
            // The daily job timer holds the hour and minute counts and their labels. The complete
            // task object holds the completion message.
            Nest(dailyMissions, "_dailyJobTimer", "_timeHourCount", "_hourText", "_timeMinutesCount", "_minutesText");
            Nest(dailyMissions, "_completeTask", "_messageCompleteText");
        }

        // Puts the objects of the owner's fields under the object of its panel field, as the prefab nests them.
        internal static void Nest(Component owner, string panel, params string[] fields)
        {
            // Passing false keeps each child's local transform. The panel is looked up once per
            // field, so each call with n fields moves n objects under that one panel.
            foreach (var field in fields) Child(owner, field).transform.SetParent(Child(owner, panel).transform, false);
        }

        // The screens before a mission, which the menu and the levels both hold: the description's three
        // conditions, the car-damaged screen's states and indicators, the booster shop's products and counters.
        private static void MissionScreensSetup(GUIController gui)
        {
            // Gives the description screen three conditions, named condition1 to condition3, in
            // that order.
            var description = gui.FindScreenWithCast<ScreenMissionDescription>();
            Set(description, "conditionsDescriptions", Enumerable.Range(1, 3)
                .Select(i => Obj<ScreenMissionDescriptionCondition>("condition" + i, description.transform)).ToArray());
            Keys(description, "_keyLevelButtonNameLocalization", "button.play");
            Nest(description, "_loadLevelButton", "_levelButtonNameText");
            var damaged = gui.FindScreenWithCast<ScreenCarDamaged>();
            // Creates four damage states in this order: AllRight, SmallDamage,
            // TemperatureOutOfLimits and HardDamage. Each state has its message key.
            JsonUtility.FromJsonOverwrite("{\"typedParts\":[{\"state\":\"AllRight\",\"messageKey\":\"Message.CarAllRight\"},{\"state\":\"SmallDamage\",\"messageKey\":\"Message.CarSmallDamage\"},"
                + "{\"state\":\"TemperatureOutOfLimits\",\"messageKey\":\"Message.CarTemperature.OverStep\"},{\"state\":\"HardDamage\",\"messageKey\":\"Message.CarWracked\"}]}", damaged);
            // Each state's objects: Next while the car can go, repair for its damage, cool-down when it overheated, the garage when it can't go.
            Nest(damaged, "repairSmallButton", "repairSmallCostText");
            Nest(damaged, "repairHardButton", "repairHardCostText");
            Nest(damaged, "cooldownForDiamondsButton", "costCooldownForDiamondsText");
            var states = (Array)Get(damaged, "typedParts");
            // These arrays line up with the typedParts order above. For example, entry 2,
            // TemperatureOutOfLimits, shows the two cool-down buttons and the garage button.
            var objects = new[] { new[] { "nextButton" }, new[] { "nextButton", "repairSmallButton" },
                new[] { "cooldownForDiamondsButton", "cooldownForAdsButton", "gargeButton" }, new[] { "repairHardButton", "gargeButton" } };
            // The loop runs four times. The states array must have at least four entries, which
            // the JSON above provides.
            for (int i = 0; i < objects.Length; i++) Set(states.GetValue(i), "objectsForState", objects[i].Select(field => Child(damaged, field)).ToArray());
            // The car-damaged screen gets its own indicators panel, built the same way as the
            // garage's.
            var indicators = Obj<CarIndicatorsPanel>("carIndicatorsPanel", damaged.transform);
            Indicators(indicators);
            Set(damaged, "carIndicatorsPanel", indicators);
            Set(damaged, "playerCarDisplayCondition", Obj<DisplayConditionCarInMenu>("playerCarDisplayCondition", damaged.transform));
            var boosterShop = gui.FindScreenWithCast<ScreenBoosterShop>();
            // The booster shop sells every product of the InAppConfig asset whose section is
            // Booster, in the asset's order.
            Set(boosterShop, "_productBooster", PlayerDataBoosterProducts());
            Set(boosterShop, "isNeedGold", true);
            Set(boosterShop, "isNeedDiamonds", true);
        }

        private static void Indicators(CarIndicatorsPanel panel)
        {
            // Two default status entries. UiFields then gives each one its GameObject and UI
            // component fields under the panel.
            JsonUtility.FromJsonOverwrite("{\"statuses\":[{},{}]}", panel);
            foreach (var item in (Array)Get(panel, "statuses")) UiFields(item, panel.transform);
        }

        internal static void Keys(Component screen, params string[] fieldsAndKeys)
        {
            // Reads the arguments in pairs of field and key. With an odd count, the last field has
            // no key and fieldsAndKeys[i + 1] throws an IndexOutOfRangeException.
            for (int i = 0; i < fieldsAndKeys.Length; i += 2) Set(screen, fieldsAndKeys[i], fieldsAndKeys[i + 1]);
        }

        // The UI objects that a [Serializable] entry of an inspector list names.
        internal static void UiFields(object item, Transform owner)
        {
            // Looks at all instance fields, public and private, that the entry's own type
            // declares.
            foreach (var field in item.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                // Unity's bool test on the value skips a field that already holds a live object. A
                // non-object value such as a string gives false and falls through.
                if (field.GetValue(item) as UnityEngine.Object) continue;
                var go = new GameObject(field.Name);
                go.transform.SetParent(owner, false);
                // A GameObject field gets the new object itself.
                if (field.FieldType == typeof(GameObject)) field.SetValue(item, go);
                else if (typeof(Component).IsAssignableFrom(field.FieldType) && field.FieldType.Assembly == typeof(Text).Assembly) field.SetValue(item, go.AddComponent(field.FieldType));
                else UnityEngine.Object.DestroyImmediate(go);
            }
        }

        private static InAppConcretType[] PlayerDataBoosterProducts()
        {
            // Lists, in the asset's order, the product type of each InAppConfig entry in the
            // Booster section.
            return Resources.Load<InAppConfig>("InAppConfig").data.Where(d => d.SectionType == InAppSectionType.Booster).Select(d => d.type).ToArray();
        }

        private static IEnumerable<TypeBoxEnum> PlayerDataBoxes()
        {
            // Lists the type of every box in the SettingBoxs asset, in the asset's order.
            return Resources.Load<BoxsSetting>("SettingBoxs").BoxsList.Select(b => b.TypeBox);
        }
    }
}

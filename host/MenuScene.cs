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

        private static void BuildMenu()
        {
            Obj<EventSystem>("EventSystem");
            var canvas = Obj<Canvas>("Canvas");
            var gui = canvas.gameObject.AddComponent<GUIController>();
            var main = Obj<ScreenMainMenu>("ScreenMainMenu", canvas.transform);
            gui.screens.Add(main);
            gui.activeScreen = main;
            foreach (var type in MenuScreens) gui.screens.Add(Screen(type, canvas.transform));
            MenuScreensSetup(gui);

            var menu = Obj<MenuController>("MenuController");
            menu.GuiController = gui;
            Set(menu, "_layerMask", (LayerMask)(-1));
            var camera = Obj<Camera>("Main Camera");
            camera.tag = "MainCamera";
            menu.MainCamera = camera;
            var garageCamera = Obj<CameraGarageManager>("CameraGarage");
            garageCamera.gameObject.AddComponent<Camera>();
            garageCamera.gameObject.SetActive(false);
            menu.CameraGarage = garageCamera;
            Set(menu, "_nameCardEngine", "card.engine");
            Set(menu, "_nameCardSuspension", "card.suspension");
            Set(menu, "_nameCardBuses", "card.buses");
            Set(menu, "_nameCardRacks", "card.racks");
            Set(menu, "_nameCardBumper", "card.bumper");
            Set(menu, "_nameCardColor", "card.color");
            Obj<CrossPromoBanner>("CrossPromoBanner", canvas.transform);

            CommonManagers(canvas.transform);
            var daily = UnityEngine.Object.Instantiate(Resources.Load<DailyRewardScript>("DailyReward"));
            Set(daily, "_screenDailyReward", gui.FindScreenWithCast<ScreenDailyReward>());
            Obj<EarnController>("EarnController");
            Obj<OilForAdsController>("OilForAdsController");
            PrizeWheel(canvas.transform);
            Popups(canvas.transform, true);
            Prefabs.AssignAll();
        }

        private static ScreenGUI Screen(Type type, Transform canvas)
        {
            var go = new GameObject(type.Name);
            go.transform.SetParent(canvas, false);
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
            achievementPopup.gameObject.SetActive(false);
            Set(small, "achievementInforamtion", achievementPopup);
            var levelPopup = Obj<NewLevelInformation>("NewLevelPopup", canvas);
            levelPopup.gameObject.SetActive(false);
            Set(small, "newLevelInformation", levelPopup);
            Obj<AchievementController>("AchievementController");

            var rate = Obj<RateUsManager>("RateUsManager", canvas);
            rate.buttonRateUs = Part(rate, "buttonRateUs", typeof(Button), typeof(ButtonRateUs));
            rate.buttonWriteUs = Part(rate, "buttonWriteUs", typeof(Button), typeof(ButtonSendEmail));
            rate.closeRateUs.gameObject.AddComponent<ButtonClose>();
            var stars = rate.panel.AddComponent<StarsManager>();
            stars.stars = Enumerable.Range(1, 5).Select(i => Part(stars, "star" + i, typeof(Image), typeof(Button))).ToArray();
        }

        // The extra popups after a mission; the level also has the overheating popup.
        private static void Popups(Transform canvas, bool isMenu)
        {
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
            Set(popups[3], "isMenu", isMenu);
            if (!isMenu) popups.Add(Popup<CarTemperatureOutOfLimitsPopup>(canvas, ExtraPopupType.TemperatureOutOfLimits));
            Set(controller, "popups", popups);
        }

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
            var spin = Obj<RewardSpinScript>("RewardSpin", canvas);
            spin.spinWheelSetup = Resources.Load<SpinWheelSetup>("SpinWheelSetup");
            var ui = spin.gameObject.AddComponent<RewardSpinUIHandler>();
            spin.rewardSpinUIHandler = ui;
            ui.spinWheelBtns = new[] { Part(ui, "spinWheelButton", typeof(Button)).GetComponent<Button>() };
            ui.formatTitle = new[] { "-{0}%", "+{0}" };
            ui.closeButton.onClick.AddListener(ui.OnCloseClick);
            Part(ui.panel.GetComponent<Transform>() ?? ui.transform, "SpinWheel", typeof(SpinWheel));
        }

        // What the menu screens' inspectors hold beyond the stand-in's defaults.
        private static void MenuScreensSetup(GUIController gui)
        {
            var main = gui.FindScreenWithCast<ScreenMainMenu>();
            Keys(main, "_keyBoxesLocalization", "menu.boxes", "_keyCareerLocalization", "menu.career", "_keyDealerLocalization", "menu.dealer",
                "_keyBonusesLocalization", "menu.bonuses", "_keyDailyLocalization", "menu.daily", "_keyCarDamageLocalization", "Message.CarWracked");
            ((Button)Get(main, "_bonusesButton")).onClick.AddListener(() => gui.showScreen<ScreenDailyReward>(true));
            Child(main, "testShowAchievementsButton").transform.SetParent(Child(main, "testPanelGO").transform, false);
            Part(main, "rateUsButton", typeof(Button), typeof(ButtonShowRatingWindows));
            Set(main, "isNeedEarn", true);
            Set(main, "isNeedShop", true);
            Part(main, "specialOfferButton", typeof(Button), typeof(OpenInAppPackScreenButton));

            foreach (var slider in new ScreenGUI[] { gui.FindScreenWithCast<ScreenMissions>(), gui.FindScreenWithCast<ScreenDealer>(), gui.FindScreenWithCast<ScreenDealerPartCar>() })
                slider.gameObject.AddComponent<SliderMenu>();
            var partScreen = gui.FindScreenWithCast<ScreenDealerPartCar>();
            Child(partScreen, "_upgradePartButtonParent").AddComponent<ScrollRect>();

            var description = gui.FindScreenWithCast<ScreenMissionDescription>();
            Set(description, "conditionsDescriptions", Enumerable.Range(1, 3)
                .Select(i => Obj<ScreenMissionDescriptionCondition>("condition" + i, description.transform)).ToArray());

            var damaged = gui.FindScreenWithCast<ScreenCarDamaged>();
            JsonUtility.FromJsonOverwrite("{\"typedParts\":[{\"state\":\"AllRight\",\"messageKey\":\"Message.CarAllRight\"},{\"state\":\"SmallDamage\",\"messageKey\":\"Message.CarSmallDamage\"},"
                + "{\"state\":\"TemperatureOutOfLimits\",\"messageKey\":\"Message.CarTemperature.OverStep\"},{\"state\":\"HardDamage\",\"messageKey\":\"Message.CarWracked\"}]}", damaged);
            var damagedIndicators = Obj<CarIndicatorsPanel>("carIndicatorsPanel", damaged.transform);
            Indicators(damagedIndicators);
            Set(damaged, "carIndicatorsPanel", damagedIndicators);
            Set(damaged, "playerCarDisplayCondition", Obj<DisplayConditionCarInMenu>("playerCarDisplayCondition", damaged.transform));
            Set(gui.FindScreenWithCast<ScreenDailyReward>(), "_panelGetReward", Obj<DailyRewardPanelGetReward>("PanelGetReward", gui.FindScreenWithCast<ScreenDailyReward>().transform));

            var booster = gui.FindScreenWithCast<ScreenBoosterShop>();
            Set(booster, "_productBooster", PlayerDataBoosterProducts());

            var garage = gui.FindScreenWithCast<ScreenGarage>();
            JsonUtility.FromJsonOverwrite("{\"downPanelButtons\":[{\"titleKey\":\"menu.upgrade\"},{\"titleKey\":\"menu.tuning\"}]}", garage);
            foreach (var item in (Array)Get(garage, "downPanelButtons")) UiFields(item, garage.transform);
            var indicators = Obj<CarIndicatorsPanel>("indicatorsPanel", garage.transform);
            Indicators(indicators);
            Set(garage, "indicatorsPanel", indicators);

            var audio = gui.FindScreenWithCast<ScreenSettingAudio>();
            Child(audio, "_musicScrollbar").AddComponent<Image>();
            Child(audio, "_soundScrollbar").AddComponent<Image>();

            var shopBox = gui.FindScreenWithCast<ScreenShopBox>();
            var boxButtons = (List<BoxButton>)Get(shopBox, "boxButtons");
            foreach (var box in PlayerDataBoxes()) boxButtons.Add(Obj<BoxButton>("box" + box, shopBox.transform));

            var openBox = gui.FindScreenWithCast<ScreenOpenBox>();
            Child(openBox, "_cardPanel").AddComponent<Image>();

            var inApps = gui.FindScreenWithCast<ScreenInApps>();
            Inspector(inApps, "InAppSections");

            var profile = gui.FindScreenWithCast<ScreenProfilePlayer>();
            Set(profile, "achievementsPanel", Obj<AchievementsPanel>("achievementsPanel", profile.transform));
        }

        private static void Indicators(CarIndicatorsPanel panel)
        {
            JsonUtility.FromJsonOverwrite("{\"statuses\":[{},{}]}", panel);
            foreach (var item in (Array)Get(panel, "statuses")) UiFields(item, panel.transform);
        }

        private static void Keys(Component screen, params string[] fieldsAndKeys)
        {
            for (int i = 0; i < fieldsAndKeys.Length; i += 2) Set(screen, fieldsAndKeys[i], fieldsAndKeys[i + 1]);
        }

        // The UI objects that a [Serializable] entry of an inspector list names.
        internal static void UiFields(object item, Transform owner)
        {
            foreach (var field in item.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                if (field.GetValue(item) as UnityEngine.Object) continue;
                var go = new GameObject(field.Name);
                go.transform.SetParent(owner, false);
                if (field.FieldType == typeof(GameObject)) field.SetValue(item, go);
                else if (typeof(Component).IsAssignableFrom(field.FieldType) && field.FieldType.Assembly == typeof(Text).Assembly) field.SetValue(item, go.AddComponent(field.FieldType));
                else UnityEngine.Object.DestroyImmediate(go);
            }
        }

        private static InAppConcretType[] PlayerDataBoosterProducts()
        {
            return Resources.Load<InAppConfig>("InAppConfig").data.Where(d => d.SectionType == InAppSectionType.Booster).Select(d => d.type).ToArray();
        }

        private static IEnumerable<TypeBoxEnum> PlayerDataBoxes()
        {
            return Resources.Load<BoxsSetting>("SettingBoxs").BoxsList.Select(b => b.TypeBox);
        }
    }
}

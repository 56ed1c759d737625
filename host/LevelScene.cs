// The level scenes: one per map of MapsConfig, holding the missions that can be played at its
// location (from the main, daily and extra companies' configs), the road with its nav points,
// goal zones, checkpoints and diamonds, GameManager and the in-game screens.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.MenuGui.MainGuiMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        // The goal lies this far up the road from the car's spawn point.
        public const float RoadLength = 150f;

        private static readonly Type[] LevelScreens =
        {
            typeof(WinchButton), typeof(ScreenPopupMission), typeof(ScreenPause), typeof(ScreenPopupMenu), typeof(ScreenWin),
            typeof(ScreenLose), typeof(ScreenOpenBox), typeof(ScreenMissionDescription), typeof(ScreenBoosterShop),
            typeof(ScreenCarDamaged), typeof(ScreenOpenMapsMission), typeof(Loading), typeof(ScreenNewLevel),
            typeof(ScreenAchievementsInGame), typeof(ScreenTutorial)
        };

        private static readonly Dictionary<Type, TypeBoosterEnum> BoosterUIs = new Dictionary<Type, TypeBoosterEnum>
        {
            { typeof(BoosterSlowMoUI), TypeBoosterEnum.BoosterSlowMo }, { typeof(BoosterNoWreckUI), TypeBoosterEnum.NoWreck },
            { typeof(BoosterFastStartUI), TypeBoosterEnum.FastStart }, { typeof(BoosterTireChainsUI), TypeBoosterEnum.TireChains },
            { typeof(BoosterEngineAdditiveUI), TypeBoosterEnum.EngineAdditive }, { typeof(BoosterAntifreezeUI), TypeBoosterEnum.Antifreeze },
            { typeof(BoosterRepairToolkitUI), TypeBoosterEnum.RepairToolkit }, { typeof(BoosterExtraTimeUI), TypeBoosterEnum.ExtraTime },
            { typeof(BoosterCarInsuranceUI), TypeBoosterEnum.CarInsurance }
        };

        // What a mission's part of the level holds besides its goal zone.
        private enum MissionKind { Reach, Checkpoints, Tow, TrailerCargo, TruckCargo }

        private static readonly Dictionary<(LocationEnum, int), MissionKind> MissionKinds = new Dictionary<(LocationEnum, int), MissionKind>
        {
            { (LocationEnum.Desert, 1), MissionKind.TrailerCargo },
            { (LocationEnum.Desert, 2), MissionKind.Checkpoints },
            { (LocationEnum.Desert, 3), MissionKind.Tow },
            { (LocationEnum.Loc8_jungle1, 0), MissionKind.Tow },
            { (LocationEnum.Loc8_jungle1, 2), MissionKind.TruckCargo }
        };

        private static Action LevelBuilder(string sceneName)
        {
            var map = Resources.Load<MapsConfig>("MapsConfig").MapsList.FirstOrDefault(m => m.NameScene == sceneName || sceneName.EndsWith("/" + m.NameScene + ".unity"));
            if (map == null) return null;
            return () => BuildLevel(map.Location);
        }

        private static void BuildLevel(LocationEnum location)
        {
            Obj<EventSystem>("EventSystem");
            var canvas = Obj<Canvas>("Canvas");
            var gui = canvas.gameObject.AddComponent<GUIController>();
            var game = Obj<ScreenGame>("ScreenGame", canvas.transform);
            game.gameObject.SetActive(false);
            gui.screens.Add(game);
            gui.activeScreen = game;
            foreach (var type in LevelScreens) gui.screens.Add(Screen(type, canvas.transform));
            LevelScreensSetup(gui, game);

            var manager = Obj<GameManager>("GameManager");
            var timer = Obj<TimerGUI>("MissionTimer", game.transform);
            Set(manager, "_timerGui", timer);
            Obj<PanelInformationGame>("PanelInformation", canvas.transform);
            Set(Obj<PanelInformationGame>("PausePanelInformation", canvas.transform), "isPausePanel", true);
            Set(Obj<CarController>("CarController"), "_layerSpawn", (LayerMask)(-1));
            Obj<CargoController>("CargoController");
            Obj<EvacuationController>("EvacuationController");
            Obj<BoosterController>("BoosterController");
            var after = Obj<ScreensAfterMissionController>("ScreensAfterMissionController");
            Set(after, "catchers", new Catcher[] { Obj<PlayerLevelCatcher>("PlayerLevelCatcher"), Obj<AchievementsCatcher>("AchievementsCatcher"), Obj<NewDailyMissionsCatcher>("NewDailyMissionsCatcher") });
            Obj<RGSK.SurfaceManager>("SurfaceManager");

            var camera = Obj<Camera>("Main Camera");
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<RCCCarCamera>();
            Obj<RCCCamManager>("RCCCamManager");
            var mobileButtons = Obj<RCC_MobileButtons>("RCC_MobileButtons", canvas.transform);
            mobileButtons.tireReleaseScrollbar = Part(mobileButtons, "TireReleaseScrollbar", typeof(Scrollbar)).GetComponent<Scrollbar>();
            mobileButtons.tireReleaseScrollbar.value = 1f;
            mobileButtons.gasButton = Part(mobileButtons, "gasButton", typeof(Button), typeof(RCC_UIController)).GetComponent<RCC_UIController>();
            var winch = Obj<WinchLogic>("WinchLogic");
            winch.gameObject.AddComponent<LineRenderer>();
            winch.dragButton.gameObject.AddComponent<EventTrigger>();
            // The pull button sits on the winch screen, whose close button is the one the winch presses when it lets go.
            var winchScreen = gui.FindScreenWithCast<WinchButton>();
            winch.dragButton.transform.SetParent(winchScreen.transform, false);
            winch.stopButton = (Button)Get(winchScreen, "_winchCloseButton");
            winch.inputMask = -1;
            winch.groundMask = -1;

            CommonManagers(canvas.transform);
            Obj<URLButton>("URLButton");
            Popups(canvas.transform, false);
            Road();
            Set(Obj<LoseWaterTrigger>("River"), "causeOfDeath", CauseOfDeathEnum.Drowning);
            Missions(location);
            Tutorial(location, gui);
            Prefabs.AssignAll();
        }

        // Which mission teaches the game (Resources/Tutorial.json, with the tutorial's sections and steps).
        [Serializable]
        private class TutorialMission
        {
            public LocationEnum location = (LocationEnum)(-1);
            public int missionId = -1;
        }

        // The tutorial, in the level of its mission: the mission's first task starts it (ExtInitTutor). A zone
        // on the road starts each lesson: driving, the winch (its steps follow the hook to the tree and the
        // arrival there) and the tyres (let down, which ends the mission). Each step shows on the tutorial screen.
        private static void Tutorial(LocationEnum location, GUIController gui)
        {
            var data = JsonUtility.FromJson<TutorialMission>(System.IO.File.ReadAllText(System.IO.Path.Combine(Resources.Root, "Tutorial.json")));
            if (data.location != location) return;
            var mission = UnityEngine.Object.FindObjectsOfType<Mission>().First(m => m.IdMission == data.missionId);
            Obj<ExtInitTutor>("InitTutor", mission.GetComponentInChildren<Task>(true).transform);

            var tutor = Obj<TutorController>("TutorController");
            Inspector(tutor, "Tutorial");
            Set(tutor, "layerMaskTerrain", (LayerMask)(-1));
            var lessons = Child(tutor, "TutorGameobject").transform;
            lessons.gameObject.SetActive(false);
            var screen = gui.FindScreenWithCast<ScreenTutorial>();
            var sections = (List<SectionTutor>)Get(tutor, "sectionsTutor");
            for (int s = 0; s < sections.Count; s++)
            {
                for (int i = 0; i < sections[s].StepsTutor.Count; i++)
                {
                    var step = sections[s].StepsTutor[i];
                    step.GameObjectCanvas = new GameObject("Step" + s + "." + i);
                    step.GameObjectCanvas.transform.SetParent(screen.transform, false);
                    step.StepText = Part(step.GameObjectCanvas.transform, "StepText", typeof(Text)).GetComponent<Text>();
                    step.CloseButton = Part(step.GameObjectCanvas.transform, "TutorCloseButton", typeof(Button)).GetComponent<Button>();
                    step.GameObjectsStep = new GameObject[0];
                    step.GameObjectCanvas.SetActive(false);
                }
                var start = Obj<OnTutorialTriggerEnter>("TutorZone" + s, lessons);
                start.transform.position = new Vector3(0f, 0f, 5f + 15f * s);
                start.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                Set(start, "indexOfTutorial", s);
                Set(start, "isNewSection", true);
                var lesson = new GameObject(sections[s].NameSection + "Lesson");
                lesson.transform.SetParent(lessons, false);
                lesson.SetActive(false);
                sections[s].SectionGameObjects = new[] { lesson };
            }
            var winchLesson = sections[1].SectionGameObjects[0].transform;
            Set(Obj<TutorWinch>("TutorWinch", winchLesson), "indexOfTutorial", 1);
            var atTree = Obj<TutorWinchEnd>("TutorWinchEnd", winchLesson);
            atTree.transform.position = new Vector3(7f, 0f, 19f);
            atTree.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            Set(atTree, "indexOfTutorial", 2);
            var tyres = Obj<TutorTires>("TutorTires", sections[2].SectionGameObjects[0].transform);
            Set(tyres, "tireScrollbar", UnityEngine.Object.FindObjectOfType<RCC_MobileButtons>().tireReleaseScrollbar);
            Set(tyres, "NextIndextutor", 1);
        }

        // The damage display's messages and its colours from undamaged to broken.
        private const string DamageDisplay = "{\"_keyEngineCarDamageLocalization\":\"message.damage.engine\",\"_keyWheelCarDamageLocalization\":\"message.damage.wheel\","
            + "\"_keyCarDamageLocalization\":\"message.damage.car\",\"NoDamageColor\":{\"r\":0,\"g\":1,\"b\":0,\"a\":1},\"LowDamageColor\":{\"r\":1,\"g\":1,\"b\":0,\"a\":1},"
            + "\"MidleDamageColor\":{\"r\":1,\"g\":0.5,\"b\":0,\"a\":1},\"HardDamageColor\":{\"r\":1,\"g\":0.25,\"b\":0,\"a\":1},\"BreakageDamageColor\":{\"r\":1,\"g\":0,\"b\":0,\"a\":1}}";

        private static void LevelScreensSetup(GUIController gui, ScreenGame game)
        {
            var player = Obj<DisplayConditionCar>("displayConditionCar", game.transform);
            Set(game, "displayConditionCar", player);
            var towed = Obj<DisplayConditionCar>("evacuateDisplayConditionCar", game.transform);
            foreach (var display in new[] { player, towed }) JsonUtility.FromJsonOverwrite(DamageDisplay, display);
            Set(towed, "isForPlayerCar", false);
            towed.gameObject.SetActive(false);
            Set(game, "evacuateDisplayConditionCar", towed);
            Set(game, "temperatureIndicator", Obj<TemperatureIndicatorUI>("temperatureIndicator", game.transform));
            var boosters = BoosterUIs.Select(pair =>
            {
                var ui = (BoosterUI)new GameObject(pair.Key.Name).AddComponent(pair.Key);
                ui.transform.SetParent(game.transform, false);
                Set(ui, "_typeBooster", pair.Value);
                // The booster's button, count and used mark sit on its panel, which shows while the player has it.
                foreach (var part in new[] { "_boosterButton", "_countBoxText", "_usedPanel" }) Child(ui, part).transform.SetParent(Child(ui, "_panelObject").transform, false);
                Child(ui, "_usedPanel").SetActive(false);
                return ui;
            }).ToArray();
            Set(boosters.OfType<BoosterExtraTimeUI>().First(), "timerGUI", Obj<TimerGUI>("extraTimeTimer", game.transform));
            Set(game, "allBoostersUIs", boosters);
            Part(game, "skipLevelButton", typeof(Button), typeof(SkipLevelButton));
            // The low-gear and diff-lock buttons act on the car that the mission spawned.
            Part(game, "lowGearButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(() => GameManager.Instance.CarController.CurrentOffroadCarController.LowGear());
            Part(game, "diffLockButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(() => GameManager.Instance.CarController.CurrentOffroadCarController.DiffLock());

            Child(game, "connectButton").transform.SetParent(Child(game, "debugEvacuationPartGO").transform, false);
            Child(game, "disconnectButton").transform.SetParent(Child(game, "debugEvacuationPartGO").transform, false);
            Child(game, "debugEvacuationPartGO").transform.SetParent(Child(game, "debugPartGO").transform, false);
            var win = gui.FindScreenWithCast<ScreenWin>();
            Keys(win, "_keyDoubleRewardLocalization", "win.double.reward", "_keyClaimLocalization", "win.claim", "_keyGetBonusLocalization", "win.bonus", "_keyMenuLocalization", "pause.menu");
            Nest(win, "_doubleRewardButton", "_doubleRewardText");
            Nest(win, "_claimButton", "_claimText");
            Nest(win, "_claimBonusButton", "_claimBonusText");
            Nest(win, "_menuButton", "_menuText");
            var lose = gui.FindScreenWithCast<ScreenLose>();
            Keys(lose, "_keyMenuLocalization", "pause.menu", "_keyRestartLocalization", "button.restart");
            Nest(lose, "_menuButton", "_menuText");
            Nest(lose, "_restartButton", "_restartText");
            Set(gui.FindScreenWithCast<ScreenPause>(), "screenPauseGame", true);
            Keys(gui.FindScreenWithCast<ScreenPause>(), "_keyResumeLocalization", "pause.resume", "_keyMenuLocalization", "pause.menu",
                "_keyFreeGamesLocalization", "pause.free.games", "_keyRateUsLocalization", "pause.rate.us");
            Set(gui.FindScreenWithCast<WinchButton>(), "isCanBeActiveScreen", false);
            Keys(gui.FindScreenWithCast<WinchButton>(), "_keyWinchOnLocalizaion", "message.winch.on", "_keyWinchOffLocalizaion", "message.winch.off");
            Child(gui.FindScreenWithCast<WinchButton>(), "_winchCloseButton").SetActive(false);
            var tyres = Obj<TireReleaseSystemDisplay>("TireReleaseSystemDisplay", game.transform);
            Keys(tyres, "_keyTireReleaseOnLocalizaion", "message.tires.down", "_keyTireReleaseOffLocalizaion", "message.tires.up");
            Child(tyres, "_tireReleaseOffButton").SetActive(false);
            MissionScreensSetup(gui);
            Child(gui.FindScreenWithCast<ScreenOpenBox>(), "_cardPanel").AddComponent<Image>();
            Set(gui.FindScreenWithCast<ScreenAchievementsInGame>(), "achievementsPanel", Obj<AchievementsPanel>("achievementsPanel", gui.FindScreenWithCast<ScreenAchievementsInGame>().transform));
            Set(gui.FindScreenWithCast<ScreenAchievementsInGame>().GetComponentInChildren<AchievementsPanel>(true), "isOnlyForGetReward", true);
        }

        // The road up the level: nav points every 50 m, diamonds beside the middle ones, a rock on the way
        // and a tree beside it to hook the winch to.
        private static void Road()
        {
            var navigation = Obj<NavigationController>("Navigation");
            var points = Enumerable.Range(0, 4).Select(i =>
            {
                var point = Obj<NavPoint>("NavPoint" + i, navigation.transform);
                point.transform.position = new Vector3(0f, 0f, i * RoadLength / 3f);
                point.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                return point;
            }).ToArray();
            for (int i = 0; i < points.Length; i++)
                points[i].navLinks = points.Where((p, j) => Math.Abs(i - j) == 1).ToList();
            Set(navigation, "navPoints", points);
            Set(navigation, "arrowPrefab", Serialization.CreateTemplate("NavigationArrow", new[] { typeof(NavigationArrow) }));
            Obj<DiamondsInWorldController>("DiamondsInWorld");
            for (int i = 1; i <= 2; i++)
            {
                var diamond = Obj<DiamondObject>("Diamond" + i);
                diamond.transform.position = points[i].transform.position + Vector3.right * 3f;
                diamond.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            }
            var rock = new GameObject("Rock");
            rock.transform.position = new Vector3(2f, 0f, 25f);
            rock.AddComponent<BoxCollider>();
            // The trunk's collider stands above the ground, so a tap's ray meets the tree before the ground.
            var tree = new GameObject("Tree");
            tree.transform.position = new Vector3(8f, 1f, 20f);
            tree.AddComponent<BoxCollider>();
        }

        // One Mission per mission of this location, in Id order, created last: MapMissions starts one at once.
        private static void Missions(LocationEnum location)
        {
            var root = new GameObject("MapMissions");
            var configs = new[] { PlayerData.MissionsConfig, PlayerData.DailyMissionsConfig }
                .Concat(PlayerData.extraCompaniesMissionsSettings.AllCompaniesMissionsSettings.Select(s => s.missionsConfig));
            var missions = configs.SelectMany(c => c.MissionClassCarList)
                .SelectMany(c => c.MissionsList.Where(m => m.NameLocation == location).Select(m => (c.CarClass, m)))
                .OrderBy(x => x.m.Id);
            foreach (var (carClass, info) in missions)
            {
                var mission = Obj<Mission>("Mission" + info.Id + "_" + carClass, root.transform);
                Set(mission, "_idMission", info.Id);
                Set(mission, "_carClass", carClass);
                MissionKind kind;
                MissionKinds.TryGetValue((location, info.Id), out kind);
                Tasks(mission, info, kind);
            }
            root.AddComponent<MapMissions>();
        }

        private static void Tasks(Mission mission, MissionInformation info, MissionKind kind)
        {
            bool timer = info.ConditionsMission.Any(c => c.TypeConditionMission == ConditionMissionTypeEnum.Condition1_Timer
                                                         || c.TypeConditionMission == ConditionMissionTypeEnum.Condition5_HardTimer);
            if (kind == MissionKind.Tow)
            {
                var tow = Obj<TaskEvacuate>("TaskEvacuate", mission.transform);
                Set(tow, "stepsCount", 1);
                Set(tow, "_isTimer", timer);
                Child(tow, "pointToSpawnCarForEvacuate").transform.position = new Vector3(0f, 0f, RoadLength / 2f);
                Set(tow, "carForEvacuatePrefab", Resources.Load<GameObject>("Cars/TowedCar"));
            }
            var reach = Obj<TaskReach>("TaskReach", mission.transform);
            Set(reach, "stepsCount", 1);
            Set(reach, "_isTimer", timer && kind != MissionKind.Tow);
            var zone = Obj<ReachZone>("Goal", reach.transform);
            zone.transform.position = new Vector3(0f, 0f, kind == MissionKind.Tow ? 0f : RoadLength);
            zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            Set(reach, "reachZone", zone);
            Set(reach, "targetPoint", zone.transform);
            if (kind == MissionKind.Checkpoints)
            {
                var checkpoints = Obj<ExtTaskCheckpoints>("Checkpoints", reach.transform);
                for (int i = 1; i <= 2; i++)
                {
                    var checkpoint = Obj<TaskCheckpoint>("Checkpoint" + i, checkpoints.transform);
                    checkpoint.transform.position = new Vector3(0f, 0f, i * RoadLength / 3f);
                    checkpoint.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                }
            }
            if (kind == MissionKind.TrailerCargo || kind == MissionKind.TruckCargo)
            {
                Set(Obj<ExtInitSelfContent>("Cargo", reach.transform), "_cargoType", kind == MissionKind.TrailerCargo ? TypeCargoEnum.box : TypeCargoEnum.barrel);
                Obj<ExtLoseCargoChecker>("CargoLoss", reach.transform);
            }
        }
    }
}

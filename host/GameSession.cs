// One run of the game on the stand-in engine: registers the scenes, boots through the first
// scene, runs frames and finds the objects that the player's commands name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public class GameSession
    {
        public const float FrameSeconds = 0.05f;

        // Boots the game: the first scene "Loading" loads the menu. A game still running quits first.
        public void Start()
        {
            EngineLoop.Quit();
            EngineLoop.Reset();
            Scenes.Register();
            SceneManager.LoadNow("Loading");
            RunUntil(() => SceneManager.GetActiveScene().name == Scenes.Menu, 20f);
            Wait(1f);
        }

        public void Wait(float seconds) { EngineLoop.Run(seconds, FrameSeconds); }

        // Runs frames until the condition holds or the time is up; true when it held.
        public bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float passed = 0f; passed < seconds; passed += FrameSeconds)
            {
                if (condition()) return true;
                EngineLoop.RunFrame(FrameSeconds);
            }
            return condition();
        }

        // A screen, or a popup window that shows over the screens (extra popups, rating and prize-wheel windows,
        // the in-game message panels, the achievement and new-level popups), or the car's touch controls.
        public static bool IsScreen(MonoBehaviour behaviour)
        {
            return behaviour is ScreenGUI || behaviour is ExtraPopup || behaviour is TalroDor.VSRATE.StarsManager || behaviour is VALRABEX.Plugins.Rewards.SpinWheel
                   || behaviour is PanelInformationGame || behaviour is RCC_MobileButtons || behaviour is NewLevelInformation
                   || behaviour is AchievementButton && behaviour.GetComponentInParent<ScreenGUI>() == null;
        }

        public IEnumerable<MonoBehaviour> VisibleScreens()
        {
            return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(IsScreen).OrderBy(s => PathOf(s.gameObject));
        }

        public IEnumerable<GameObject> FindObjects(string namePart)
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .Where(g => g.name.IndexOf(namePart, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(PathOf);
        }

        // An active object by name or path (a/b/c).
        public GameObject FindObject(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                       .FirstOrDefault(g => g.name == name || PathOf(g) == name)
                   ?? throw new ArgumentException("no active object " + name);
        }

        // The active components of the game whose type has this name.
        public IEnumerable<Component> FindComponents(string typeName)
        {
            var type = typeof(ScreenGUI).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName)
                       ?? throw new ArgumentException("no type " + typeName);
            return UnityEngine.Object.FindObjectsOfType(type).Cast<Component>();
        }

        public static string PathOf(GameObject go)
        {
            var parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }
    }
}

// The prefabs that the scenes' inspectors name (screens' button and panel prefabs): inactive
// templates made once, with what the prefab asset would hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Makes one shared template per component type and hands it to every prefab field of that
    /// type.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>
        /// The cache behind Of, one template per type.
        /// </summary>
        private static readonly Dictionary<Type, Component> templates = new Dictionary<Type, Component>();

        /// <summary>
        /// Empties the cache, so the next call to Of for any type builds a new template.
        /// </summary>
        public static void Clear() { templates.Clear(); }

        // Every null prefab field (a field of a game component type whose name says prefab) of the
        // scene's components gets the template of its type, and every null score field its own
        // animated counter on a text.
        public static void AssignAll()
        {
            // Only the active scene is scanned. Objects in other loaded scenes keep their fields
            // as they are.
            var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            // Passing true also includes inactive objects, so hidden screens and popups get their
            // fields as well.
            foreach (var root in scene.GetRootGameObjects())
                foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true))
                    Assign(component);
        }

        private static void Assign(Component component)
        {
            // Walks from the component's own type up to MonoBehaviour. GetFields with DeclaredOnly
            // returns only the fields each type declares, and private fields of a base class are
            // reachable only through that base type.
            for (var t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // The name test ignores case, so a field named _itemPrefab and one named
                    // PrefabButton both match.
                    if (field.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) < 0) continue;
                    // Only fields whose type is a component from the game's own assembly (that of
                    // ScreenGUI) get a template.
                    if (!typeof(Component).IsAssignableFrom(field.FieldType) || field.FieldType.Assembly != typeof(ScreenGUI).Assembly) continue;
                    if (field.GetValue(component) as UnityEngine.Object) continue;
                    // Fields of the same type share one template object.
                    field.SetValue(component, Of(field.FieldType));
                }
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    // A score field that is still empty gets its own Text with an AnimatedScore,
                    // named after the field and made under the component.
                    if (field.FieldType != typeof(AnimatedScore) || field.GetValue(component) as UnityEngine.Object) continue;
                    field.SetValue(component, Scenes.Part(component, field.Name, typeof(Text), typeof(AnimatedScore)).GetComponent<AnimatedScore>());
                }
            }
        }

        public static Component Of(Type type)
        {
            Component template;
            // Unity's bool test also rejects a template that has been destroyed, so the template
            // is rebuilt.
            if (templates.TryGetValue(type, out template) && template) return template;
            template = Serialization.CreateTemplate(type.Name, new[] { type }).GetComponent(type);
            // Some types get extra setup first: nested parts, text keys or counters.
            if (type == typeof(MenuTopPanel)) TopPanel(template);
            else if (type == typeof(ShortTopPanel)) ShortTopPanel(template);
            else if (type == typeof(InAppBuyButtonWithTimer)) Scenes.Nest(template, "timerPanelGO", "timerText");
            else if (type == typeof(SelectDailyJobButton)) DailyJobButton(template);
            else if (type == typeof(SelectLevelButton))
                Scenes.Keys(template, "_keyStatusMissionAvailableLocalization", "daily.status.available", "_keyStatusMissionPassedLocalization", "daily.status.passed",
                    "_keyStatusMissionNoAvailableLocalization", "mission.status.locked");
            else if (type == typeof(CarMenuButton)) CarButton(template);
            else if (type == typeof(ButtonUpgradePart)) UpgradePartButton(template);
            else if (type == typeof(ButtonTuningPart)) TuningPartButton(template);
            // Wiring happens after that setup, so the wiring covers the parts added above it. Only
            // then is the template cached.
            Serialization.WireTemplate(template.gameObject);
            templates[type] = template;
            return template;
        }

        // The top bar of the menu screens: earn, shop, options and profile buttons, gold, diamonds and oil.
        private static void TopPanel(Component panel)
        {
            // The earn button's timer text goes under its timer panel.
            Scenes.Nest(Scenes.Add<EarnButton>(panel, "earnButton"), "timerPanelGO", "timerText");
            // The shop button opens the in-app screen at its Diamonds section.
            Scenes.Set(Scenes.Add<OpenInAppScreenButton>(panel, "shopButton"), "type", InAppSectionType.Diamonds);
            Scenes.Set(panel, "optionsButton", Scenes.Part(panel, "optionsButton", typeof(Button), typeof(GameOptionsButton)).GetComponent<GameOptionsButton>());
            Scenes.Add<ProfileButton>(panel, "profileButton");
            Counters(panel, true, true, true);
        }

        private static void DailyJobButton(Component button)
        {
            Scenes.Nest(button, "debugIdPanelGO", "debugIdText");
            Scenes.Keys(button, "_keyStatusMissionAvailableLocalization", "daily.status.available", "_keyStatusMissionPassedLocalization", "daily.status.passed",
                "_keyMessageCarTypeLocalization", "daily.status.cartype");
        }

        // The dealer's car card: buy (cost in cards) or use, and the keys of its texts.
        private static void CarButton(Component button)
        {
            Scenes.Nest(button, "_buyButton", "_buyCarText", "_costCarText");
            Scenes.Nest(button, "_useButton", "_useCarText");
            Scenes.Keys(button, "UseText", "garage.use", "UsedText", "garage.used", "_keyBuyCarTextLocalization", "button.Buy",
                "_keyCardsInfoLocalization", "garage.cards", "_keyPopupBuyLocalization", "Message.PopupNoCards");
        }

        private static void UpgradePartButton(Component button)
        {
            Scenes.Nest(button, "_buyPart", "_costPartText");
            Scenes.Nest(button, "_usePart", "_UseCarText");
            Scenes.Keys(button, "UseText", "garage.use", "UsedText", "garage.used", "_keyPopupBuyPartLocalization", "Message.PopupNoCards");
        }

        private static void TuningPartButton(Component button)
        {
            Scenes.Nest(button, "_buyForGoldButton", "_costForGoldPartText");
            Scenes.Nest(button, "_buyForDiamondsButton", "_costForDiamondsPartText");
        }

        private static void ShortTopPanel(Component panel)
        {
            Counters(panel, true, true, true);
        }

        private static void Counters(Component panel, bool gold, bool diamonds, bool oil)
        {
            // A ShortTopPanel puts each counter under its own part object. Any other panel holds
            // the counters directly.
            var goldParent = panel is ShortTopPanel ? Scenes.Child(panel, "goldPartGO").transform : panel.transform;
            var diamondsParent = panel is ShortTopPanel ? Scenes.Child(panel, "diamondsPartGO").transform : panel.transform;
            var oilParent = panel is ShortTopPanel ? Scenes.Child(panel, "oilPartGO").transform : panel.transform;
            // Gold and diamonds get an animated counter and a listener each. Oil gets only a text
            // with its listener.
            if (gold) Scenes.Part(goldParent, "gold", typeof(Text), typeof(AnimatedScore), typeof(MoneyListener));
            if (diamonds) Scenes.Part(diamondsParent, "diamonds", typeof(Text), typeof(AnimatedScore), typeof(DiamondListener));
            if (oil) Scenes.Part(oilParent, "oil", typeof(Text), typeof(OilListener));
        }
    }
}

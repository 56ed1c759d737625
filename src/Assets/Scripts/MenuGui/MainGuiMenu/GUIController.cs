/// <summary>
/// GUI controller.
/// </summary>

using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DLCSystem;


namespace Assets.Scripts.MenuGui.MainGuiMenu
{
    /// <summary>
    /// Keeps the list of menu screens, tracks which one is active, pauses and resumes the game for
    /// screens that ask for it, and passes float GUI events along by string tag. Screens are looked
    /// up by type, so the first listed screen that can be cast to a type is the one used.
    /// </summary>
    public class GUIController : MonoBehaviour
    {
        public List<ScreenGUI> screens;

        public ScreenGUI activeScreen;   // screen in game
        private ScreenGUI lastActiveScreen;

        /// <summary>
        /// Maps each tag to the combined delegate of its listeners, and RaiseGuiEvent calls that
        /// whole chain with one value.
        /// </summary>
        Dictionary<string, Action<float>> guiEvents = new Dictionary<string, Action<float>>();
        
        void Awake()
        {
            // FindObjectsOfType returns only active objects, so screens on inactive objects must
            // already be in the serialized list. The Contains check keeps screens assigned in the
            // inspector from being added twice.
            List<ScreenGUI> listScreens = FindObjectsOfType<ScreenGUI>().OfType<ScreenGUI>().ToList();
            foreach (ScreenGUI foundScreen in listScreens)
            {
                if (!screens.Contains(foundScreen))
                {
                    screens.Add(foundScreen);
                }
            }

            InitScreen();
        }

        private void InitScreen()
        {
            foreach (ScreenGUI screen in screens)
            {
                screen.Init(this);
            }
        }
        
        public void AddScreen(ScreenGUI newScreen)
        {
            screens.Add(newScreen);
        }
        
        public void RemoveScreen(ScreenGUI screen)
        {
            screens.Remove(screen);
        }

        /// <summary>
        /// Matching uses "as", so a subclass of T also matches. Only the first match in list order
        /// is shown, and nothing happens if none is found.
        /// </summary>
        public void showScreen<T>(bool isPopupScreen = false) where T : ScreenGUI
        {
            foreach (ScreenGUI screen in screens)
            {
                if (screen as T != null)
                {
                    ShowSelectedScreen(screen, isPopupScreen);
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the text on the matching screen without hiding other screens or changing the
        /// active screen or the pause state.
        /// </summary>
        public void showScreen<T>(string text) where T : ScreenGUI
        {
            foreach (ScreenGUI screen in screens)
            {
                if (screen as T != null)
                {
                    ShowSelectedTextScreen(screen, text);
                    return;
                }
            }
        }

        public void showScreen(ScreenGUI screen, bool isPopupScreen = false)
        {
            foreach (ScreenGUI listedScreen in screens)
            {
                if (screen.Equals(listedScreen))
                {
                    ShowSelectedScreen(listedScreen, isPopupScreen);
                    break;
                }
            }
        }

        public ScreenGUI FindScreen<T>() where T : ScreenGUI
        {
            foreach (ScreenGUI screen in screens)
            {
                if (screen as T != null)
                {
                    return screen;
                }
            }
            return null;
        }
        
        public T FindScreenWithCast<T>() where T : ScreenGUI
        {
            ScreenGUI screen = screens.Find(s => s as T != null);
            if (screen != null)
            {
                return screen as T;
            }
            return null;
        }

        public bool isActiveScreen<T>() where T : ScreenGUI
        {
            foreach (ScreenGUI screen in screens)
            {
                if (screen as T != null)
                {
                    return activeScreen.Equals(screen);
                }
            }
            return false;
        }

        void ShowSelectedScreen(ScreenGUI s, bool isPopupScreen = false)
        {
            // A popup is shown on top of the current screens: nothing is hidden, and both the
            // active screen and the pause state are left as they are.
            if (isPopupScreen)
            {
                if (s != null)
                {
                    s.Show();
                }

                return;
            }
            
            // Hiding first also resumes the game if the outgoing active screen had paused it.
            HideAllScreens();

            if (s != null)
            {
                s.Show();
              
                // A screen that cannot be active is shown without becoming activeScreen.
                // lastActiveScreen changes only when a different screen takes over.
                if (s.IsCanBeActiveScreen)
                {
                    if (s != activeScreen)
                    {
                        lastActiveScreen = activeScreen;
                        activeScreen = s;
                    }
                }

                // This tests activeScreen, not s. If s cannot be active, the previous active
                // screen stays recorded, and if that screen pauses the game, the game is paused
                // again even though that screen is now hidden.
                if (activeScreen && activeScreen.IsPausedGame)
                {
                    PauseGame();
                }
            }
        }

        void ShowSelectedTextScreen(ScreenGUI s, string text)
        {
            if (s != null)
            {
                s.Show(text);
            }
        }

        public void HideAllScreens()
        {
            if (activeScreen && activeScreen.IsPausedGame)
            {
                ResumeGame();
            }
            foreach (ScreenGUI s in screens)
            {
                s.Hide();                
            }
        }

        /// <summary>
        /// Audio is muted at once, but time stops 0.1 seconds later and only if the active screen
        /// still asks for a pause then. A quick switch to a non-pausing screen therefore keeps the
        /// game running.
        /// </summary>
        public void PauseGame()
		{          
            Singleton<AudioController>.Instance.SetMuteFromPause(true);
            Invoker.InvokeDelayed(InvokedPauseGame, .1f);
        }
        
        private void InvokedPauseGame()
        {
            if (activeScreen && activeScreen.IsPausedGame)
            {
                Time.timeScale = 0.0f;
            }
        }

        public void ResumeGame()
        {
            Time.timeScale = 1.0f;
            Singleton<AudioController>.Instance.SetMuteFromPause(false);
        }

        /// <summary>
        /// Shows the previous active screen as a normal screen. When it can be active, this swaps
        /// activeScreen and lastActiveScreen, so two calls in a row go from A to B and back to A.
        /// If lastActiveScreen is null, every screen is just hidden.
        /// </summary>
        public void RestoreScreen()
        {
            ShowSelectedScreen(lastActiveScreen);
        }
        
        public void RaiseGuiEvent(string tag, float value)
        {
            Action<float> actions;
            if (guiEvents.TryGetValue(tag, out actions))
            {
                actions(value);
            }
        }
        
        /// <summary>
        /// Adding the same handler twice makes it run twice for each event.
        /// </summary>
        public void AddEventListener(string tag, Action<float> onEvent)
        {
            Action<float> actions;
            if (guiEvents.TryGetValue(tag, out actions))
            {
                actions += onEvent;
                guiEvents[tag] = actions;
            }
            else
            {
                guiEvents[tag] = onEvent;
            }
        }
        
        public void RemoveEventListener(string tag, Action<float> onEvent)
        {
            Action<float> actions;
            if (guiEvents.TryGetValue(tag, out actions))
            {
                // If onEvent is the tag's only listener, the tag is removed. Otherwise onEvent is
                // taken out of the chain, and a handler that is not in the chain leaves it
                // unchanged.
                if (actions == onEvent)
                {
                    guiEvents.Remove(tag);
                }
                else
                {
                    actions -= onEvent;
                    guiEvents[tag] = actions;
                }
            }
        }
    }
}

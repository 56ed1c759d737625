/*
 * Base for menu screens. Init stores the GUIController that screens use to switch to one another.
 * Show enables the object, calls the OnShow hook and sends a screen-view analytics event with the
 * object's name, and Hide disables the object. Every active screen also sends an event with its
 * name when the application loses focus.
 */
using System.Collections.Generic;
using Assets.Scripts.MenuGui.MainGuiMenu;
using UnityEngine;
using UnityEngine.Analytics;

public abstract class ScreenGUI : MonoBehaviour
{
    [SerializeField] private bool screenPauseGame;
    protected GUIController _controller; // основной контролер
    [SerializeField] private bool isCanBeActiveScreen = true;

    public bool IsPausedGame => screenPauseGame;
    public bool IsCanBeActiveScreen => isCanBeActiveScreen;

    /// <summary>
    /// Инициализация текущего объекта, сохраняет ссылку на главный контролер
    /// </summary>
    public virtual void Init(GUIController controller)
    {
        _controller = controller;
    }

    protected virtual void OnShow()
    {
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        OnShow();
        var eventName = "Показ экрана";
        var eventDictionary = new Dictionary<string, object>();
        eventDictionary.Add("Открытое окно", name);
        Analytics.CustomEvent(eventName, eventDictionary);
    }

    /// <summary>
    /// The text argument is ignored, and unlike Show() this overload sends no analytics event.
    /// </summary>
    public virtual void Show(string text)
    {
        gameObject.SetActive(true);
        OnShow();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity sends this to every active screen, so several visible screens each log their own
    /// event.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            var eventName = "Выход приложения из фокуса на странице";
            var eventDictionary = new Dictionary<string, object>();
            eventDictionary.Add("Название страницы", name);
            Analytics.CustomEvent(eventName, eventDictionary);
        }
    }
}

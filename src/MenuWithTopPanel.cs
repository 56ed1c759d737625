/*
 * Screen base that builds its own top bar from a prefab in Start and configures it from inspector
 * flags. The back button is routed to OnBackButtonClick, which by default opens ScreenMainMenu and
 * plays a tap.
 */
using UnityEngine;
using System;
using Assets.Scripts.MenuGui.MainGuiMenu;

public class MenuWithTopPanel : ScreenGUI
{
    [Header("Head")] [SerializeField] private MenuTopPanel topPanelPrefab;
    [SerializeField] private bool isNeedEarn;
    [SerializeField] private bool isNeedShop;
    [SerializeField] private bool isNeedBackButton;
    [SerializeField] private bool isNeedPrivacy;

    protected MenuTopPanel topPanel;

    /// <summary>
    /// Must be assigned before Start, because Start passes its value to the panel only once.
    /// </summary>
    protected Action newOpenOptionsAction;
    [SerializeField] private bool isOptionsInteractable = true;
    [SerializeField] private bool isProfileInteraclable = true;

    /// <summary>
    /// Not virtual, so a subclass that declares its own Start must call base.Start(), or no top
    /// panel is created.
    /// </summary>
    protected void Start()
    {
        topPanel = Instantiate(topPanelPrefab, transform);
        topPanel.SetPanel(isNeedEarn, isNeedShop, isNeedBackButton, OnBackButtonClick, isNeedPrivacy,
            isOptionsInteractable, isProfileInteraclable, newOpenOptionsAction);
    }

    /// <summary>
    /// The instance method is passed as a delegate, so an override in a subclass also handles back
    /// clicks.
    /// </summary>
    protected virtual void OnBackButtonClick()
    {
        _controller.showScreen<ScreenMainMenu>(false);
        Singleton<AudioController>.Instance.PlayTap();
    }
}

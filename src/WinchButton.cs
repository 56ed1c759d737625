/*
 * Game-screen control for the winch with open and close buttons. Opening posts a localized
 * message, lets WinchLogic attach and leaves only this screen shown. Closing posts its own
 * message, stops attaching, ends any dragging and shows the game screen again.
 */
using VALRABEX;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

//Управление лебедкой на экране игры
public class WinchButton : ScreenGUI
{
    [Header("Button")]
    [SerializeField] Button _winchOpenButton;
    [SerializeField] Button _winchCloseButton;

    #region KEY LOCALIZATION
    [Header("Key Localization")]
    [SerializeField] string _keyWinchOnLocalizaion;
    [SerializeField] string _keyWinchOffLocalizaion;
    #endregion

    private void Start() 
    {
        // Runtime listeners are cleared first, so each button keeps one runtime handler.
        _winchCloseButton.onClick.RemoveAllListeners();
        _winchCloseButton.onClick.AddListener(CloseWinch);
        
        _winchOpenButton.onClick.RemoveAllListeners();
        _winchOpenButton.onClick.AddListener(OpenWinch);
    }

    void OpenWinch()
    {
        GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyWinchOnLocalizaion));

        _winchOpenButton.gameObject.SetActive(false);
        _winchCloseButton.gameObject.SetActive(true);
        Singleton<WinchLogic>.Instance.CanAttach(true);
        

        // Hides every screen, then shows this one again, so only the winch control stays visible
        // while attaching is allowed.
        GameManager.Instance.GuiController.HideAllScreens();
        GameManager.Instance.GuiController.showScreen<WinchButton>(true);
    }

    void CloseWinch()
    {
        GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyWinchOffLocalizaion));

        _winchOpenButton.gameObject.SetActive(true);
        _winchCloseButton.gameObject.SetActive(false);
        Singleton<WinchLogic>.Instance.CanAttach(false);
        // Dragging is stopped too, so turning the winch off also ends a drag in progress.
        Singleton<WinchLogic>.Instance.StopDragging();
        
        GameManager.Instance.GuiController.showScreen<ScreenGame>(false);
    }
}

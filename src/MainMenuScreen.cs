/*
 * Main menu wiring: both the career and garage buttons open GarageScreen through the controller,
 * and every enable turns on the main camera and resets the cash display to the player's gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScreen : ScreenGUI
{
    [SerializeField] private Button _careerButton;
    [SerializeField] private Button _gargeButton;
    [SerializeField] private GameObject _mainCamera;
    [SerializeField] private AnimatedScore _cashText;

    private void Start()
    {
        _careerButton.onClick.RemoveAllListeners();
        _careerButton.onClick.AddListener(OpenGameScreen);
        _gargeButton.onClick.RemoveAllListeners();
        _gargeButton.onClick.AddListener(OpenGarageScreen);
    }

    private void OnEnable()
    {
        _mainCamera.gameObject.SetActive(true);
        _cashText.Init(PlayerData.Instance.Gold);
    }

    private void OpenGameScreen()
    {
        // Career leads to the same garage screen as the garage button.
        OpenGarageScreen();
    }

    private void OpenGarageScreen()
    {
        // _controller comes from ScreenGUI.Init, so a click before Init has run would throw.
        _controller.showScreen<GarageScreen>(false);
    }
}

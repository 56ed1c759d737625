/*
 * Lets the player pick Low, Optimal or High graphics quality with three buttons. A choice is
 * written to PlayerData.SettingsGraphics and saved at once, and UpdateButton then disables the
 * button of the current quality so it reads as selected. Enabling the screen runs UpdateButton, so
 * the disabled button matches the stored setting. Back only deactivates this screen.
 */
using System;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenSettingGraphics : MenuWithTopPanel
{
    [Header("Main")] 
    [SerializeField] private Button _lowButton;
    [SerializeField] private Button _optimalButton;
    [SerializeField] private Button _highButton;
    [SerializeField] private Text _settingNameText;
    [SerializeField] private Text _lowText;
    [SerializeField] private Text _optimalText;
    [SerializeField] private Text _highText;
    [SerializeField] private string _keySettingNameLocalization;
    [SerializeField] private string _keyLowLocalization;
    [SerializeField] private string _keyOptimalLocalization;
    [SerializeField] private string _keyHighLocalization;
    // Start is called before the first frame update
    void Start()
    {
        base.Start();

        _settingNameText.text = LocalizationService.Instance.GetTextByKey(_keySettingNameLocalization);
        _lowText.text = LocalizationService.Instance.GetTextByKey(_keyLowLocalization);
        _optimalText.text = LocalizationService.Instance.GetTextByKey(_keyOptimalLocalization);
        _highText.text = LocalizationService.Instance.GetTextByKey(_keyHighLocalization);
        
        _lowButton.onClick.RemoveAllListeners();
        _lowButton.onClick.AddListener(() =>
        {
            SetGraphics(SettingsGraphicsEnum.Low);
        });
        
        _optimalButton.onClick.RemoveAllListeners();
        _optimalButton.onClick.AddListener(() =>
        {
            SetGraphics(SettingsGraphicsEnum.Optimal);
        });
        
        _highButton.onClick.RemoveAllListeners();
        _highButton.onClick.AddListener(() =>
        {
            SetGraphics(SettingsGraphicsEnum.High);
        });
    }

    protected override void OnBackButtonClick()
    {
        gameObject.SetActive(false);
        Singleton<AudioController>.Instance.PlayTap();
    }

    private void OnEnable()
    {
        UpdateButton();
    }

    /// <summary>
    /// Saves right after storing, so there is no separate confirm step; the buttons are then
    /// redrawn from the stored value.
    /// </summary>
    private void SetGraphics(SettingsGraphicsEnum type)
    {
        Singleton<AudioController>.Instance.PlayTap();
        PlayerData.SettingsGraphics = type;
        PlayerData.Instance.Save();
        UpdateButton();
    }
    
    private void UpdateButton()
    {
        
        // All three are re-enabled first so that only the button for the current value ends up
        // disabled.
        _lowButton.interactable = true;
        _optimalButton.interactable = true;
        _highButton.interactable = true;
        switch (PlayerData.SettingsGraphics)
        {
            case SettingsGraphicsEnum.Low:
                _lowButton.interactable = false;
                break;
            case SettingsGraphicsEnum.Optimal:
                _optimalButton.interactable = false;
                break;
            case SettingsGraphicsEnum.High:
                _highButton.interactable = false;
                break;

            // A stored value outside the three listed qualities throws here, which also happens
            // from OnEnable.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}

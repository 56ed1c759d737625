/*
 * Lets the player choose how steering works: arrow buttons, tilting the device
 * (SteeringTypeEnum.Accelerometer) or an on-screen wheel. A press stores the type through
 * PlayerData.Instance.SetStereringType, saves, and redraws the buttons from
 * PlayerData.SteeringType, disabling the one that matches. OnEnable runs the same redraw, so the
 * marked button follows the stored type whenever the screen opens. Back only deactivates the
 * screen.
 */
using System;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenSettingSteering : MenuWithTopPanel
{
    [Header("Main")] 
    [SerializeField] private Button _arrowButton;
    /// <summary>
    /// Button for tilt steering; Start maps it to SteeringTypeEnum.Accelerometer.
    /// </summary>
    [SerializeField] private Button _turnDeviceButton;
    [SerializeField] private Button _drivingWheelButton;
    [SerializeField] private Text _settingNameText;
    [SerializeField] private Text _arrowsNameSettingText;
    [SerializeField] private Text _turnDeviceNameSettingText;
    [SerializeField] private Text _DrivingWheelNameSettingText;
    [SerializeField] private string _keySettingNameLocalization;
    [SerializeField] private string _keyArrowsNameSettingLocalization;
    [SerializeField] private string _keyTurnDeviceNameSettingLocalization;
    [SerializeField] private string _keyDrivingWheelNameSettingLocalization;

    // Start is called before the first frame update
    void Start()
    {
        base.Start();

        _settingNameText.text = LocalizationService.Instance.GetTextByKey(_keySettingNameLocalization);
        _arrowsNameSettingText.text = LocalizationService.Instance.GetTextByKey(_keyArrowsNameSettingLocalization);
        _turnDeviceNameSettingText.text = LocalizationService.Instance.GetTextByKey(_keyTurnDeviceNameSettingLocalization);
        _DrivingWheelNameSettingText.text = LocalizationService.Instance.GetTextByKey(_keyDrivingWheelNameSettingLocalization);

        _arrowButton.onClick.RemoveAllListeners();
        _arrowButton.onClick.AddListener(() =>
        {
            SetSetting(SteeringTypeEnum.Arrows);
        });
        
        _turnDeviceButton.onClick.RemoveAllListeners();
        _turnDeviceButton.onClick.AddListener(() =>
        {
            SetSetting(SteeringTypeEnum.Accelerometer);
        });
        
        _drivingWheelButton.onClick.RemoveAllListeners();
        _drivingWheelButton.onClick.AddListener(() =>
        {
            SetSetting(SteeringTypeEnum.SteeringWheel);
        });
    }

    protected override void OnBackButtonClick()
    {
        gameObject.SetActive(false);
        Singleton<AudioController>.Instance.PlayTap();
    }

    /// <summary>
    /// UpdateButton reads PlayerData.SteeringType, so it runs only after the type is stored and
    /// saved.
    /// </summary>
    private void SetSetting(SteeringTypeEnum type)
    {
        Singleton<AudioController>.Instance.PlayTap();
        PlayerData.Instance.SetStereringType(type);
        PlayerData.Instance.Save();
        UpdateButton();
    }

    private void OnEnable()
    {
        UpdateButton();
    }
    
    private void UpdateButton()
    {
        
        // All three are re-enabled first; the switch then disables only the current type's button,
        // e.g. Accelerometer disables _turnDeviceButton.
        _arrowButton.interactable = true;
        _turnDeviceButton.interactable = true;
        _drivingWheelButton.interactable = true;
        switch (PlayerData.SteeringType)
        {
            case SteeringTypeEnum.Arrows:
                _arrowButton.interactable = false;
                break;
            case SteeringTypeEnum.Accelerometer:
                _turnDeviceButton.interactable = false;
                break;
            case SteeringTypeEnum.SteeringWheel:
                _drivingWheelButton.interactable = false;
                break;

            // Any stored type other than the three handled throws, including when the screen is
            // enabled.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}

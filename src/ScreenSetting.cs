/*
 * Settings hub with three buttons that open the graphics, audio and steering screens through the
 * screen controller, each with a tap sound. Start localizes the three labels once from Inspector
 * keys and wires the buttons, clearing earlier listeners first so each button has one handler.
 * Back deactivates this screen directly and plays a tap instead of running the base back handling.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenSetting : MenuWithTopPanel
{
    [Header("Setting")]
    [SerializeField] private Button _graphicSettingButton;
    [SerializeField] private Button _audioSettingButton;
    [SerializeField] private Button _controlSettingButton;
    [SerializeField] private Text _graphicNameSettingText;
    [SerializeField] private Text _audioNameSettingText;
    [SerializeField] private Text _controlNameSettingText;
    [SerializeField] private string _keyGraphicsNameSettingLocalization;
    [SerializeField] private string _keyAudioNameSettingLocalization;
    [SerializeField] private string _keyControlNameSettingLocalization;
    private void Start()
    {
        base.Start();

        _graphicNameSettingText.text = LocalizationService.Instance.GetTextByKey(_keyGraphicsNameSettingLocalization);
        _audioNameSettingText.text = LocalizationService.Instance.GetTextByKey(_keyAudioNameSettingLocalization);
        _controlNameSettingText.text = LocalizationService.Instance.GetTextByKey(_keyControlNameSettingLocalization);

        _graphicSettingButton.onClick.RemoveAllListeners();
        _graphicSettingButton.onClick.AddListener(() =>
        {            
            // Only the sub-screen is shown; this screen is not deactivated here, unlike
            // ScreenShopBox, which hides itself before showing settings.
            _controller.showScreen<ScreenSettingGraphics>(true);
            Singleton<AudioController>.Instance.PlayTap();
        });
        _audioSettingButton.onClick.RemoveAllListeners();
        _audioSettingButton.onClick.AddListener(() =>
        {
            _controller.showScreen<ScreenSettingAudio>(true);
            Singleton<AudioController>.Instance.PlayTap();
        });
        _controlSettingButton.onClick.RemoveAllListeners();
        _controlSettingButton.onClick.AddListener(() =>
        {
            _controller.showScreen<ScreenSettingSteering>(true);
            Singleton<AudioController>.Instance.PlayTap();
        });

        
    }

    protected override void OnBackButtonClick()
    {
        gameObject.SetActive(false);
        Singleton<AudioController>.Instance.PlayTap();
    }

    private void OnEnable()
    {
    }
}

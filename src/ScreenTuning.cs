/*
 * Tuning menu with a bumper button and a color button; either one records the chosen
 * TypeTuningEnum on MenuController and opens ScreenDealerTuningPart, while back returns to
 * ScreenGarage. Button labels are localized once in Start.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenTuning : MenuWithTopPanel
{
    [Header("Down Panel")] 
    [SerializeField] private Button _bumperButton;
    [SerializeField] private Button _colorButton;
    [SerializeField] private Text _bumperButtonText;
    [SerializeField] private Text _colorButtonText;
    [SerializeField] private string _keyBumperButtonLocalization;
    [SerializeField] private string _keyColorButtonLocalization;


    private void Start()
    {
        base.Start();

        _bumperButtonText.text = LocalizationService.Instance.GetTextByKey(_keyBumperButtonLocalization);
        _colorButtonText.text = LocalizationService.Instance.GetTextByKey(_keyColorButtonLocalization);

        // Removing listeners first leaves each button with only the handler added here.
        _bumperButton.onClick.RemoveAllListeners();
        _bumperButton.onClick.AddListener(() =>
        {
            ShowSelectTuning(TypeTuningEnum.Bumper);
        });
        _colorButton.onClick.RemoveAllListeners();
        _colorButton.onClick.AddListener(() =>
        {
            ShowSelectTuning(TypeTuningEnum.Color);
        });
    }

    protected override void OnBackButtonClick()
    {
        _controller.showScreen<ScreenGarage>(false);
        Singleton<AudioController>.Instance.PlayTap();
    }
    
    /// <summary>
    /// The tuning type is stored on MenuController before ScreenDealerTuningPart is shown, so it is
    /// already set when that screen appears.
    /// </summary>
    private void ShowSelectTuning(TypeTuningEnum type)
    {
        Singleton<AudioController>.Instance.PlayTap();
        MenuController.Instance.TypeTuning = type;
        _controller.showScreen<ScreenDealerTuningPart>(false);
    }
}

/*
 * Lose screen. Each time it is enabled it stops the music, plays the fail sound, resumes music
 * after failSoundLength seconds and kills the car's engine. It then shows a general message plus a
 * localized reason picked from GameManager.LastCauseOfDeath. FillScreen swaps the restart and menu
 * buttons for a Next button when the after-mission controller reports something caught, and Next
 * runs those screens with FillScreen as the callback. Restart returns to the mission description;
 * Menu goes through GameManager.Menu, which saves and loads the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenLose : MenuWithShortTopPanel
{
	#region Screens After Lose
	[Header("For Screens After Lose")]
	[SerializeField]
	private Button nextButton;
    #endregion
    [Header("Button")]
    [SerializeField]
    private GameObject buttonsRootGO;
    [Space]
	[SerializeField]
	private Button _menuButton;
	[SerializeField]
	private Text _menuText;
	[SerializeField]
	private string _keyMenuLocalization;

    [Space]
    [SerializeField]
	private Button _restartButton;
	[SerializeField]
	private Text _restartText;
	[SerializeField]
	private string _keyRestartLocalization;

    [Header("Text")]
    [SerializeField]
	private Text _sectionNameText;
	[SerializeField]
	private string _keySectionNametLocalization;

    [Space]
    [SerializeField]
	private Text _messageText;

	[SerializeField]
	private Text _reasonLoseText;

    [Space]
	[SerializeField]
	private string _keyMessageLocalization = "Message.FailMisssionDescription";

	[SerializeField]
	private string _keyFailTimeLocalization = "Message.TimeFail";
	[SerializeField]
	private string _keyFailDrowLocalization = "Message.CarSunk";
	[SerializeField]
	private string _keyFailBrokeCarLocalization = "Message.CarFail";
	[SerializeField]
	private string _keyFailBrokeEvacuateCarLocalization = "Message.EvacuateCarFail";
	[SerializeField]
	private string _keyFailTemperatureOutOfLimitLocalization = "Message.TemperatureOutOfLimitFail";
	[SerializeField]
	private string _keyFailLoseCargoLocalization = "Message.LoseCargo";

    /// <summary>
    /// Seconds to wait after the fail sound starts before the music resumes.
    /// </summary>
    private float failSoundLength = 9f;

    private void Start()
    {
        // Base screen setup runs before buttons and texts are wired; labels are localized once
        // here, not on each enable.
        base.Start();
        _restartButton.onClick.RemoveAllListeners();
        _restartButton.onClick.AddListener(RestartGame);
        _restartText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyRestartLocalization);

        _menuButton.onClick.RemoveAllListeners();
        _menuButton.onClick.AddListener(MenuLoad);
        _menuText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyMenuLocalization);

        _sectionNameText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(_keySectionNametLocalization);

        nextButton.onClick.RemoveAllListeners();
        nextButton.onClick.AddListener(OnNextButtonClick);
    }

    private void OnEnable()
    {
        AudioController.Instance.StopMusic();
        AudioController.Instance.PlayFail();
        Invoker.InvokeDelayed(AudioController.Instance.PlayMusic, failSoundLength);
        GameManager.Instance.CarController.CurrentRccCarControllerV3.KillEngine();

        //в зависимости от LastCauseOfDeathEnum печатать сообщение
        var loseMessage = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyMessageLocalization);

        // The localized general message replaces SetTextLose's default, which applies only when it
        // is called without an argument.
        SetTextLose(loseMessage);
        
        // Buttons are refreshed on every enable, so each loss reflects the current caught state.
        FillScreen();
    }

    private void FillScreen()
    {
        // When something is caught, only Next is shown, so the player goes through the
        // after-mission screens before FillScreen runs again.
        var isSomethingCatched = ScreensAfterMissionController.Instance.IsSomethingCatched();
        nextButton.gameObject.SetActive(isSomethingCatched);
        buttonsRootGO.gameObject.SetActive(!isSomethingCatched);
        _restartButton.gameObject.SetActive(!isSomethingCatched);
    }

    private void SetTextLose(string message = "I believe that you will be able to pass this mission even better!")
    {
        string fail = string.Empty;

        // Example: CauseOfDeathEnum.Timer looks up _keyFailTimeLocalization; a cause with no case
        // leaves the reason text empty.
        switch (GameManager.Instance.LastCauseOfDeath)
        {
            case CauseOfDeathEnum.Timer:
                fail = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyFailTimeLocalization);
                break;
            case CauseOfDeathEnum.Drowning:
                fail = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyFailDrowLocalization);
                break;
            case CauseOfDeathEnum.BrokenCar:
                fail = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyFailBrokeCarLocalization);
                break;
            case CauseOfDeathEnum.BrokenEvacuateCar:
                fail = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyFailBrokeEvacuateCarLocalization);
                break;
            case CauseOfDeathEnum.TemperatureOutOfLimit:
                fail = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyFailTemperatureOutOfLimitLocalization);
                break;
            case CauseOfDeathEnum.LoseCargo:
                fail = GM.Localization.LocalizationService.Instance.GetTextByKey(_keyFailLoseCargoLocalization);
                break;            
        }

        _reasonLoseText.text = fail;
        _messageText.text = message;
    }

    private void RestartGame()
    {
        Singleton<AudioController>.Instance.PlayTap();
        // The gear is forced forward before returning to the mission description screen.
        GameManager.Instance.ForcedSetForwardCarDirectionOnGear();
        _controller.showScreen<ScreenMissionDescription>();
        PlayerData.Instance.CheckExtraBonuses(false);
    }

    private void MenuLoad()
    {
        Singleton<AudioController>.Instance.PlayTap();
        GameManager.Instance.Menu();
    }

    private void OnNextButtonClick()
    {
        // FillScreen is handed over as the callback, so the buttons can be refreshed once those
        // screens are done.
        ScreensAfterMissionController.Instance.ShowAllScreensAfterMissions(FillScreen);
    }
}

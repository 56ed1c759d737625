/*
 * Win screen shown after a mission. Each time it is enabled, DisplayReward reads the current
 * mission's conditions and reward data, fills the three condition rows, credits the base gold at
 * once and decides which box claim buttons are owed. The claim handlers open the box screen and,
 * once no claim button remains, show the menu button and let UpdateNextButton reveal a next
 * button. The double-reward button shows an incentivized ad through GMHZ_Show's static events and,
 * on completion, credits the same gold again. The menu and next exits first hand control to any
 * pending after-mission screens.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GM.Localization;

//Победный экран. Открывается после завершения миссии
public class ScreenWin : MenuWithShortTopPanel
{
    [Header("Text Reward")]
    [SerializeField] Text _goldTotalText;
    [SerializeField] Text _totalText;
    [SerializeField] string _keyTotalGoldLocalization;

    [Header("Text Condition")]
    [SerializeField] AnimatedScore _goldConditonTotalText;
    [SerializeField] GameObject _conditonPanel;

    [Header("ConditionOne")]
    [SerializeField] Text _conditionOneText;
    [SerializeField] Text _goldConditionOneText;

    [Header("ConditionTwo")]
    [SerializeField] Text _conditionTwoText;
    [SerializeField] Text _goldConditionTwoText;

    [Header("ConditionThree")]
    [SerializeField] Text _conditionThreeText;
    [SerializeField] Text _goldConditionThreeText;

    [Header("Star Image")]
    [SerializeField] Image _conditionOneImage;
    [SerializeField] Image _conditionTwoImage;
    [SerializeField] Image _conditionThreeImage;

    [Header("Other Text")]
    [SerializeField] Text _nameSection;
    [SerializeField] string _keyNameSectionLocalization;

    [Space][SerializeField] Text _bonusText;
    [SerializeField] string _keyBonusTextLocalization;

    [Header("Buttons")]
    [SerializeField] Button _doubleRewardButton;
    [SerializeField] Text _doubleRewardText;
    [SerializeField] string _keyDoubleRewardLocalization;

    [Space][SerializeField] Image _claimBoxImage;
    [SerializeField] Button _claimButton;
    [SerializeField] Text _claimText;
    [SerializeField] string _keyClaimLocalization;

    [Space][SerializeField] Image _claimBonusBoxImage;
    [SerializeField] Button _claimBonusButton;
    [SerializeField] Text _claimBonusText;
    [SerializeField] string _keyGetBonusLocalization;

    [Space][SerializeField] Button _nextLeftButton;
    [SerializeField] Button _nextRightButton;

    [Space][SerializeField] Button _menuButton;
    [SerializeField] Text _menuText;
    [SerializeField] string _keyMenuLocalization;

    [Header("Other")]
    [SerializeField] GameObject _panelSuperBonus;
    [SerializeField] Image _imageSuperBonus;
    [SerializeField] Text _nameBonusReward;

    /// <summary>
    /// True only when all three mission conditions are done; it enables the bonus box claim button
    /// and sets its sprites.
    /// </summary>
    bool _bigBonus;
    /// <summary>
    /// True when the mission's box reward is anything other than None.
    /// </summary>
    bool _isBoxCardBonus;
    /// <summary>
    /// Gold summed over the done conditions; here it only feeds the animated total.
    /// </summary>
    int _totalConditionReward;
    /// <summary>
    /// Base mission gold, doubled in place after the ad reward so the label shows the new sum.
    /// </summary>
    int _totalReward;
    List<ConditionsMission> _conditionsMissionsList;
    /// <summary>
    /// Stops GiveReward from paying twice and picks which of the two next buttons may show.
    /// </summary>
    bool isDoubleRewardEarned = false;
    /// <summary>
    /// Set from outside through SetIsLastMission; it hides the next buttons and sends LoadNextLevel
    /// to the menu path instead.
    /// </summary>
    bool isLastMission = false;
    /// <summary>
    /// True while a box claim button is still visible; it keeps the menu and next buttons hidden.
    /// </summary>
    bool isNeedReward = false;
    /// <summary>
    /// Seconds to wait after the win sound before background music resumes.
    /// </summary>
    float winSoundLength = 14f;

    private void Start()
    {
        // Unity calls only this Start, so the base Start is called here to keep the spawned top
        // panel.
        base.Start();
        _nameSection.text = LocalizationService.Instance.GetTextByKey(_keyNameSectionLocalization);
        _bonusText.text = LocalizationService.Instance.GetTextByKey(_keyBonusTextLocalization);
        _doubleRewardText.text = LocalizationService.Instance.GetTextByKey(_keyDoubleRewardLocalization);
        _claimText.text = LocalizationService.Instance.GetTextByKey(_keyClaimLocalization);
        _claimBonusText.text = LocalizationService.Instance.GetTextByKey(_keyGetBonusLocalization);
        _menuText.text = LocalizationService.Instance.GetTextByKey(_keyMenuLocalization);
        _totalText.text = LocalizationService.Instance.GetTextByKey(_keyTotalGoldLocalization);

        //ONCLICK DOUBLE REWARD BUTTON
        _doubleRewardButton.onClick.RemoveAllListeners();
        // Runtime listeners are cleared before adding, so each button keeps one runtime handler.
        _doubleRewardButton.onClick.AddListener(GetDoubleReward);
        
        //ONCLICK BOX BUTTON
        _claimButton.onClick.RemoveAllListeners();
        _claimButton.onClick.AddListener(OpenBox);
        
        //ONCLICK BONUS BOX BUTTON
        _claimBonusButton.onClick.RemoveAllListeners();
        _claimBonusButton.onClick.AddListener(OpenBonusBox);
        
        //ONCLICK NEXT BUTTON
        _nextLeftButton.onClick.RemoveAllListeners();
        // Both next buttons load the next level; UpdateNextButton shows at most one of them.
        _nextLeftButton.onClick.AddListener(NextLevel);
        _nextRightButton.onClick.RemoveAllListeners();
        _nextRightButton.onClick.AddListener(NextLevel);
        
        //ONCLICK MENU BUTTON
        _menuButton.onClick.RemoveAllListeners();
        _menuButton.onClick.AddListener(OpenMenu);
    }

    /// <summary>
    /// Hides its own button and opens the mission's bonus box on the box screen.
    /// </summary>
    void OpenBonusBox()
    {
        Singleton<AudioController>.Instance.PlayTap();
        _claimBonusButton.gameObject.SetActive(false);
        Mission currentMission = Singleton<MapMissions>.Instance.CurrentMission;
        MissionInformation currentMissionInformation = PlayerData.Instance.GetCurrentMissionInformation(currentMission.CarClass, currentMission.IdMission, currentMission.LocalitonName);

        _controller.FindScreen<ScreenOpenBox>().GetComponent<ScreenOpenBox>().OpenBox(currentMissionInformation.BonusBox);
        // If the regular box button is still visible, the menu and next buttons stay hidden.
        // Example: with both boxes owed, claiming the bonus first leaves isNeedReward true, and
        // only the second claim frees the menu.
        isNeedReward = _claimButton.gameObject.activeSelf;
        _menuButton.gameObject.SetActive(!isNeedReward);
        UpdateNextButton(true);
    }

    /// <summary>
    /// If after-mission screens are caught, they are shown first with Menu passed in as the action
    /// to continue with; otherwise the menu opens directly.
    /// </summary>
    void OpenMenu()
    {
        Singleton<AudioController>.Instance.PlayTap();
        if(Singleton<ScreensAfterMissionController>.Instance.IsSomethingCatched())
        {
            Singleton<ScreensAfterMissionController>.Instance.ShowAllScreensAfterMissions(
                GameManager.Instance.Menu);
        }
        else
        {
            GameManager.Instance.Menu();
        }
    }

    /// <summary>
    /// Mirror of OpenBonusBox for the regular box reward, checking the bonus button instead.
    /// </summary>
    void OpenBox()
    {
        Singleton<AudioController>.Instance.PlayTap();
        _claimButton.gameObject.SetActive(false);
        Mission currentMission = Singleton<MapMissions>.Instance.CurrentMission;
        MissionInformation currentMissionInformation = PlayerData.Instance.GetCurrentMissionInformation(currentMission.CarClass, currentMission.IdMission, currentMission.LocalitonName);

        _controller.FindScreen<ScreenOpenBox>().GetComponent<ScreenOpenBox>().OpenBox(currentMissionInformation.BoxReward);
        isNeedReward = _claimBonusButton.gameObject.activeSelf;
        _menuButton.gameObject.SetActive(!isNeedReward);
        UpdateNextButton(true);
    }

    void NextLevel()
    {
        // Same gate as OpenMenu, continuing with LoadNextLevel.
        if(Singleton<ScreensAfterMissionController>.Instance.IsSomethingCatched())
        {
            Singleton<ScreensAfterMissionController>.Instance.ShowAllScreensAfterMissions(
                LoadNextLevel);
        }
        else
        {
            LoadNextLevel();
        }
    }

    void LoadNextLevel()
    {
        // With no further mission, it falls back to the menu path.
        if(isLastMission)
        {
            OpenMenu();
            return;
        }

        PlayerData.Instance.CheckExtraBonuses(true);
        Singleton<AudioController>.Instance.PlayTap();
        GameManager.Instance.ShowAdsAfterMission();
        _controller.showScreen<ScreenMissionDescription>(false);
    }

    void GetDoubleReward()
    {
        Singleton<AudioController>.Instance.PlayTap();

        // Detaching first keeps one handler per event across repeated presses, then both ad
        // outcomes are listened for before the ad is requested.
        NotGiveReward();
        GMHZ_Show.IncentivizedComplited += GiveReward;
        GMHZ_Show.IncentivizedIncomplited += NotGiveReward;

        GMHZ_Show.Instance.ShowIncentivized();
    }

    /// <summary>
    /// Credits _totalReward a second time. With a base of 100 the player gets 100 more and the
    /// label shows 200.
    /// </summary>
    void GiveReward()
    {
        if (isDoubleRewardEarned == false)
        {
            GameManager.Instance.SetShownDoubleReward(true);
            // Detaches both handlers so later ads cannot trigger this, and the flag blocks any
            // repeat.
            NotGiveReward(); isDoubleRewardEarned = true;

            PlayerData.Instance.ChangeGold(_totalReward, true);
            _totalReward *= 2;
            _goldTotalText.text = _totalReward.ToString();
        }
    }

    /// <summary>
    /// Detaches both ad handlers. It runs when the ad is not completed and before each new
    /// subscription; detaching a handler that is not attached does nothing.
    /// </summary>
    void NotGiveReward()
    {
        GMHZ_Show.IncentivizedComplited -= GiveReward;
        GMHZ_Show.IncentivizedIncomplited -= NotGiveReward;
    }

    /// <summary>
    /// Runs each time the screen is shown: it resets the ad flag, rebuilds the rewards, plays the
    /// win sound, resumes music after winSoundLength seconds and stops the car's engine.
    /// </summary>
    void OnEnable ()
    {
        isDoubleRewardEarned = false;
        DisplayReward();

        Singleton<AudioController>.Instance.StopMusic();
        Singleton<AudioController>.Instance.PlayWin();
        Invoker.InvokeDelayed(Singleton<AudioController>.Instance.PlayMusic, winSoundLength);
        
        // Both next buttons end hidden here, even if the UpdateNextButton call in DisplayReward
        // showed one.
        _nextLeftButton.gameObject.SetActive(false);
        _nextRightButton.gameObject.SetActive(false);
        GameManager.Instance.CarController.CurrentRccCarControllerV3.KillEngine();
    }

    public void UpdateNextButton(bool finishMission)
    {
        // Daily missions and owed box claims hide both next buttons.
        if (PlayerData.Instance.companyType == CompanyType.Daily || isNeedReward)
        {
            _nextLeftButton.gameObject.SetActive(false);
            _nextRightButton.gameObject.SetActive(false);
            return;
        }
        // When finishMission is true and more missions remain, the left button shows before the ad
        // reward and the right one after it.
        _nextLeftButton.gameObject.SetActive(finishMission && !isLastMission && !isDoubleRewardEarned);
        _nextRightButton.gameObject.SetActive(finishMission && !isLastMission && isDoubleRewardEarned);
    }

    public void SetIsLastMission(bool value)
    {
        isLastMission = value;
    }

    /// <summary>
    /// A non-empty condition list must hold at least three entries, because indices 0 to 2 are
    /// read.
    /// </summary>
    void DisplayReward()
    {    
        _conditionsMissionsList = new List<ConditionsMission>();
        _conditionsMissionsList = Singleton<MapMissions>.Instance.CurrentMission.ConditionsMissionsList;
        _totalConditionReward = 0;
        
        if (_conditionsMissionsList.Count == 0)
        {
            _conditonPanel.gameObject.SetActive(false);
            _bigBonus = false;
        }
        else
        {
            // The big bonus needs all three conditions done.
            _bigBonus = _conditionsMissionsList[0].IsDoneCondition && 
                        _conditionsMissionsList[1].IsDoneCondition && 
                        _conditionsMissionsList[2].IsDoneCondition;

            _conditonPanel.gameObject.SetActive(true);
            // Each condition's gold and name key come from the config entry of the same condition
            // type; First throws if no entry matches.
            ConditionMission conditionOneData = PlayerData.ConditionMissionsConfig.ConditionMissionsList.First(condition => condition.ConditionMissionType == _conditionsMissionsList[0].TypeConditionMission);
            // Example: done, not done and done, with rewards of 50, 30 and 20, give a total of 70.
            _totalConditionReward += _conditionsMissionsList[0].IsDoneCondition ? conditionOneData.GoldReward : 0;
            ConditionMission conditionTwoData = PlayerData.ConditionMissionsConfig.ConditionMissionsList.First(condition => condition.ConditionMissionType == _conditionsMissionsList[1].TypeConditionMission);
            _totalConditionReward += _conditionsMissionsList[1].IsDoneCondition ? conditionTwoData.GoldReward : 0;
            ConditionMission conditionThreeData = PlayerData.ConditionMissionsConfig.ConditionMissionsList.First(condition => condition.ConditionMissionType == _conditionsMissionsList[2].TypeConditionMission);
            _totalConditionReward += _conditionsMissionsList[2].IsDoneCondition ? conditionThreeData.GoldReward : 0;

            _conditionOneText.text = LocalizationService.Instance.GetTextByKey(conditionOneData.NameConditionMission);
            // The star shows only for a done condition, and the gold label falls back to 0
            // otherwise.
            _conditionOneImage.gameObject.SetActive(_conditionsMissionsList[0].IsDoneCondition);
            _goldConditionOneText.text = _conditionsMissionsList[0].IsDoneCondition ? conditionOneData.GoldReward.ToString() : "0";

            _conditionTwoText.text = LocalizationService.Instance.GetTextByKey(conditionTwoData.NameConditionMission);
            _conditionTwoImage.gameObject.SetActive(_conditionsMissionsList[1].IsDoneCondition);
            _goldConditionTwoText.text = _conditionsMissionsList[1].IsDoneCondition ? conditionTwoData.GoldReward.ToString() : "0";

            _conditionThreeText.text = LocalizationService.Instance.GetTextByKey(conditionThreeData.NameConditionMission);
            _conditionThreeImage.gameObject.SetActive(_conditionsMissionsList[2].IsDoneCondition);
            _goldConditionThreeText.text = _conditionsMissionsList[2].IsDoneCondition ? conditionThreeData.GoldReward.ToString() : "0";

            _goldConditonTotalText.Init(_totalConditionReward);
        }

        Mission currentMission = Singleton<MapMissions>.Instance.CurrentMission;
        MissionInformation currentMissionInformation;

        currentMissionInformation = PlayerData.Instance.GetCurrentMissionInformation(currentMission.CarClass, currentMission.IdMission, currentMission.LocalitonName);

        // For daily missions, copies the done flags by position onto the matching entry of the
        // random daily list, which must have no more conditions than the current list.
        if (PlayerData.Instance.companyType == CompanyType.Daily)
        {
            ConditionsMission[] newCurrentConditionMissions = 
                PlayerData.RandomDailyMissions.First(
                    (mission) => 
                        (mission.missionCarClass == Singleton<MapMissions>.Instance.CurrentMission.CarClass && 
                        mission.Id == Singleton<MapMissions>.Instance.CurrentMission.IdMission && 
                        mission.NameLocation == Singleton<MapMissions>.Instance.CurrentMission.LocalitonName)).ConditionsMission;
            for (int i = 0; i < newCurrentConditionMissions.Length; i++)
            {
                newCurrentConditionMissions[i].IsDoneCondition = _conditionsMissionsList[i].IsDoneCondition;
            }
        }

        // The base gold is the mission's GoldReward; the condition total is not added to it here.
        _totalReward = currentMissionInformation.GoldReward;
        _goldTotalText.text = _totalReward.ToString();

        // The super-bonus panel is switched off; with the big bonus only its sprite and name are
        // filled.
        _panelSuperBonus.SetActive(false);
        if (_bigBonus)
        {
            _imageSuperBonus.sprite = PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == currentMissionInformation.BonusBox).ImageBoxSprite;
            _nameBonusReward.text = LocalizationService.Instance.GetTextByKey(PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == currentMissionInformation.BonusBox).NameBox);

            _claimBonusBoxImage.sprite = PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == currentMissionInformation.BonusBox).ImageBoxSprite;
        }

        _isBoxCardBonus = currentMissionInformation.BoxReward != TypeBoxEnum.None;

        _claimBonusButton.gameObject.SetActive(_bigBonus);
        _claimButton.gameObject.SetActive(_isBoxCardBonus);
        // The claim image is cleared when there is no box.
        _claimBoxImage.sprite = _isBoxCardBonus ? PlayerData.BoxsConfig.BoxsList.First(box => box.TypeBox == currentMissionInformation.BoxReward).ImageBoxSprite : null;

        // Base gold is credited as soon as the screen opens; the ad reward credits it once more
        // later.
        PlayerData.Instance.ChangeGold(_totalReward, true);

        // Any owed box keeps the player on this screen until it is claimed.
        isNeedReward = _bigBonus || _isBoxCardBonus;
        _menuButton.gameObject.SetActive(!isNeedReward);
        UpdateNextButton(true);
    }

    private void Update() 
    {
        // Polled every frame: the button is clickable only while an ad is available and is hidden
        // once the reward is earned.
        _doubleRewardButton.interactable = GMHZ_Show.IncentivizedAvailable;
        _doubleRewardButton.gameObject.SetActive(!isDoubleRewardEarned);
    }
}

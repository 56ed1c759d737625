/*
 * Drives one achievement row in a list. Init fills in the icon, localized texts, reward panels and
 * progress from data that AchievementsPanel supplies. UpdateInformation redraws the progress bar,
 * overlay and claim button whenever the state changes. Pressing the claim button runs GetReward,
 * which records the claim in PlayerData, pays gold and diamonds, moves the row to the end of its
 * parent and opens the box screen. Init must run before the button can be pressed, because
 * GetReward reads the panel, id and reward amounts that Init stores.
 */
using System;
using System.Linq;
using DG.Tweening;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class AchievementButton : MonoBehaviour
{
    [Header("AchievementComplete")] [SerializeField]
    private Image AchievementCompleteImage;

    [SerializeField] private Text AchievementCompleteText;
    /// <summary>
    /// Localization key for the completed label, resolved once in Start.
    /// </summary>
    [SerializeField] private string _keyAchievementCompleteLocalization;

    [Header("AchievementIcon")] [SerializeField]
    private Image AchievementIconImage;

    [Header("AchievementName")] [SerializeField]
    private Text AchievementNameText;

    [Header("AchievementDescription")] [SerializeField]
    private Text AchievementDescriptionText;

    [Header("ProgressBar")] [SerializeField]
    private Image AchievementBarProgressImage;

    [SerializeField] private Text AchievementBarProgressCountText;

    [Header("GetRewardButton")] [SerializeField]
    private Button AchievementGetRewardButton;

    [SerializeField] private Text AchievementGetRewardText;
    [SerializeField] private string _keyGetRewardLocalization;

    [Header("RewardPanel")] [Header("Gold")]
    [SerializeField]
    private Text AchievementCountGoldRewardText;

    [SerializeField] private GameObject PanelGold;

    [Header("Diamond")] [SerializeField] private Text AchievementCountDiamondRewardText;
    [SerializeField] private GameObject PanelDiamond;

    [Header("Box")] [SerializeField] private Text AchievementCountBoxRewardText;
    [SerializeField] private Image AchievementCountBoxRewardImage;
    [SerializeField] private GameObject PanelBox;

    [SerializeField]
    private GameObject AchievementBackGroundNonActive;

    /// <summary>
    /// Cached state mirrored by UpdateInformation. _needValue is set only in Init and is the
    /// denominator of the progress bar.
    /// </summary>
    private int _currentValue;
    private int _needValue;
    private bool _isEarned;
    private bool _isGetReward;
    private AchievementNames _id;
    /// <summary>
    /// Gold amount, diamond amount and box type paid out by GetReward, all stored by Init.
    /// </summary>
    private int _infoCountReward;
    private int _infoCountSecondReward;
    private TypeBoxEnum _infoTypeBox;
    private AchievementsPanel _achievementsPanel;
    /// <summary>
    /// Optional callback from the panel's creator, run last in GetReward. A null value means
    /// nothing extra runs.
    /// </summary>
    private Action extraGetRewardAction;

    public AchievementNames Id => _id;

    /// <summary>
    /// Setting this only stores the value. The bar and text change on the next UpdateInformation
    /// call.
    /// </summary>
    public int CurrentValue
    {
        set { _currentValue = value; }
        get { return _currentValue; }
    }

    private void Start()
    {
        AchievementCompleteText.text = LocalizationService.Instance.GetTextByKey(_keyAchievementCompleteLocalization);
        AchievementGetRewardText.text = LocalizationService.Instance.GetTextByKey(_keyGetRewardLocalization);
        // Listeners are cleared first so the button holds exactly one GetReward handler.
        AchievementGetRewardButton.onClick.RemoveAllListeners();
        AchievementGetRewardButton.onClick.AddListener(() => GetReward());
    }

    private void GetReward()
    {
        // Adding the id to this collection is what later lets AchievementsPanel treat the
        // achievement as claimed.
        PlayerData.AchievmentsGetting.Add(Id);
        PlayerData.Instance.ChangeGold(_infoCountReward, true);
        PlayerData.Instance.ChangeDiamond(_infoCountSecondReward, true);
        _isGetReward = true;
        // Redraws with the claimed flag set, so the claim button hides and the completed mark
        // shows.
        UpdateInformation(_currentValue, _isEarned, _isGetReward);
        // Finds this row in the panel's list by id and moves its transform to the last sibling
        // index, so claimed rows sink to the bottom of the layout.
        var achivButton = _achievementsPanel.AchievementButtonList.First(achiv => achiv.Id == _id);
        achivButton.transform.SetSiblingIndex(_achievementsPanel.AchievementButtonList.Count - 1);
        // The box screen is reached through the menu's GUI controller in the menu scene and
        // through the game manager's controller otherwise.
        if (SceneLoaderController.Instance.IsMenu)
        {
            MenuController.Instance.GuiController.FindScreenWithCast<ScreenOpenBox>()
                .OpenBox(_infoTypeBox);
        }
        else
        {
            GameManager.Instance.GuiController.FindScreenWithCast<ScreenOpenBox>()
                .OpenBox(_infoTypeBox);
        }

        if (extraGetRewardAction != null)
        {
            extraGetRewardAction();
        }

    }

    public void Init(AchievementsPanel achievementsPanel, AchievementNames id,
        Sprite achievementIconImage, string achievementName, string achievementDescription, int needValue,
        int currentValue, bool isEarned, bool isGetReward, int infoCountReward, int infoCountSecondReward, 
        TypeBoxEnum infoTypeBox, Action extraGetRewardAction)
    {
        this.extraGetRewardAction = extraGetRewardAction;
        _achievementsPanel = achievementsPanel;
        AchievementIconImage.sprite = achievementIconImage;
        // Name and description arrive here as localization keys, unlike ShowInformation, which
        // takes ready text.
        AchievementNameText.text = LocalizationService.Instance.GetTextByKey(achievementName);
        AchievementDescriptionText.text = LocalizationService.Instance.GetTextByKey(achievementDescription);
        _currentValue = currentValue;
        _needValue = needValue;
        _id = id;
        _isGetReward = isGetReward;
        _isEarned = isEarned;

        _infoCountReward = infoCountReward;
        _infoCountSecondReward = infoCountSecondReward;
        _infoTypeBox = infoTypeBox;
        AchievementCountGoldRewardText.text = infoCountReward.ToString();
        // A gold or diamond count of zero or less hides its panel. For example,
        // infoCountSecondReward 0 leaves only the gold and box panels.
        if (infoCountReward <= 0)
        {
            PanelGold.SetActive(false);
        }
        else
        {
            PanelGold.SetActive(true);
        }
        AchievementCountDiamondRewardText.text = infoCountSecondReward.ToString();
        if (infoCountSecondReward <= 0)
        {
            PanelDiamond.SetActive(false);
        }
        else
        {
            PanelDiamond.SetActive(true);
        }

        // A box reward always shows count 1 with that label hidden. Its sprite comes from the
        // first config entry whose type matches, and First throws if none matches.
        if (infoTypeBox != TypeBoxEnum.None)
        {
            AchievementCountBoxRewardText.text = "1";
            AchievementCountBoxRewardText.gameObject.SetActive(false);
            AchievementCountBoxRewardImage.sprite = PlayerData.BoxsConfig.BoxsList
                .First(box => box.TypeBox == infoTypeBox).ImageBoxSprite;
            PanelBox.SetActive(true);
        }
        else
        {
            PanelBox.SetActive(false);
        }
        
        // Draws progress and button state from the values just stored.
        UpdateInformation(_currentValue, _isEarned, _isGetReward);
    }

    /// <summary>
    /// Displays static details only, using raw text rather than localization keys, and hides the
    /// non-active overlay. Progress, rewards and the button stay as they were.
    /// </summary>
    public void ShowInformation(AchievementNames id,
        Sprite achievementIconImage, string achievementName, string achievementDescription)
    {
        AchievementIconImage.sprite = achievementIconImage;
        AchievementNameText.text = achievementName;
        AchievementDescriptionText.text = achievementDescription;
        AchievementBackGroundNonActive.gameObject.SetActive(false);
    }

    public void UpdateInformation(int currentValue, bool isEarned, bool isGetReward)
    {
        _currentValue = currentValue;
        _isGetReward = isGetReward;
        _isEarned = isEarned;
        // An earned achievement shows need over need, so current 12 with need 10 reads 10/10. An
        // unearned one reads, for example, 3/10.
        AchievementBarProgressCountText.text = $"{(_isEarned ? _needValue : _currentValue)}/{_needValue}";
        // Fill is current over need, so 3/10 gives 0.3. Unity clamps fillAmount to the range 0 to
        // 1, so a value past the target still shows a full bar.
        AchievementBarProgressImage.fillAmount = (float) _currentValue / _needValue;
        // Resulting states: not earned shows the dark overlay and a disabled button; earned but
        // unclaimed shows an active button; claimed shows the complete mark with the button
        // hidden, since the last SetActive call decides visibility.
        AchievementGetRewardButton.gameObject.SetActive(_isGetReward);
        AchievementCompleteImage.gameObject.SetActive(_isGetReward);
        AchievementBackGroundNonActive.gameObject.SetActive(!_isEarned);
        AchievementGetRewardButton.interactable = _isEarned;
        AchievementGetRewardButton.gameObject.SetActive(!_isGetReward);
    }
}

/*
 * Shows the daily reward calendar and claims the current day's reward. On enable it rebuilds one
 * cell per entry in DailyRewardScript's reward list and fills the panel for the current day, given
 * by the one-based rewardDaysCount. Claiming takes two clicks: the get button shows a
 * congratulation panel, and that panel's OK button grants the reward through GetReward, calls
 * ApplyReward, and then refreshes the status text, button state and table. Each reward is matched
 * to its display info by reward type, and box rewards also by box type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using GM.Localization;
using VALRABEX.Plugins.DailyReward;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScreenDailyReward : MenuWithTopPanel
{
    [Header("Main")]
    [Header("Text")]
    [SerializeField]
    private Text _subTitle;

    [SerializeField]
    private string _keyTitleDailyRewardLocalization;

    [Space]
    [SerializeField]
    private string _keyDayDailyRewardLocalization;

    [SerializeField]
    private string _keyGetDailyRewardLocalization;

    [SerializeField]
    private string _keyNoGetDailyRewardLocalization;

    [Header("Daily Reward Inforamtion")]
    [SerializeField]
    private DailyRewardPanelGetReward _panelGetReward;

    [SerializeField]
    private DailyRewadCell _dailyRewadCellPrefabs;

    [SerializeField]
    private Transform _rewardTableTransform;

    [Header("Button")]
    [SerializeField]
    private Button _getRewardButton;

    [SerializeField]
    private Text _getRewardButtonText;

    [SerializeField]
    private string _keyGetRewardButtonLocalization;


    [Header("PanelGet")]
    [SerializeField]
    private GameObject PanelGet;
    [SerializeField]
    private Button _okButton;
    [SerializeField]
    private Text _okButtonText;

    [SerializeField]
    private string _keyokButtonTextLocalization;
    [SerializeField]
    private Text _congratutationsText;


    [SerializeField]
    private string _keyCongratutationsTextLocalization;
    [SerializeField]
    private Image ImageReward;


    /// <summary>
    /// Tracks the cells currently in the table so that UpdateTableReward can destroy them before
    /// building new ones.
    /// </summary>
    private List<DailyRewadCell> RewardCellsList = new List<DailyRewadCell>();

    /// <summary>
    /// Listeners are wired in Awake so they exist before the first OnEnable. Clearing each button's
    /// listeners first leaves only the handler added here.
    /// </summary>
    private void Awake()
    {
        _okButtonText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyokButtonTextLocalization);
        _congratutationsText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyCongratutationsTextLocalization);

        _getRewardButton.onClick.RemoveAllListeners();
        _getRewardButton.onClick.AddListener(OpenCongratulations);
        _okButton.onClick.RemoveAllListeners();
        _okButton.onClick.AddListener(OnGetClick);
    }

    /// <summary>
    /// Back only plays a tap sound and deactivates this screen.
    /// </summary>
    protected override void OnBackButtonClick()
    {
        CloseScreen();
    }

    /// <summary>
    /// Opening the panel grants nothing; the reward is given only when the panel's OK button runs
    /// OnGetClick.
    /// </summary>
    private void OpenCongratulations()
    {
        AudioController.Instance.PlayTap();
        PanelGet.gameObject.SetActive(true);
    }

    private void CloseScreen()
    {
        AudioController.Instance.PlayTap();
        gameObject.SetActive(false);
    }

    private void Start()
    {
        {
            base.Start();

            _subTitle.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyTitleDailyRewardLocalization);
            _getRewardButtonText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyGetRewardButtonLocalization);
        }
    }

    private void UpdateMoney()
    {

    }

    /// <summary>
    /// Runs every time the screen is shown, so the table and panel reflect the reward state at that
    /// moment.
    /// </summary>
    public void OnEnable()
    {
        UpdateTableReward();
        UpdatePaneGetReward();
        UpdateMoney();
    }

    public void UpdatePaneGetReward()
    {
        // rewardDaysCount is one-based: day 1 reads index 0 and day 7 reads index 6. A count of
        // zero or one past the end of the list makes the indexer throw.
        var reward = DailyRewardScript.instance.RewardsList[DailyRewardScript.rewardDaysCount - 1];
        DailyRewardInformation rewardInformation = null;

        // Non-box rewards have one info entry per type, but box rewards all share the Box type, so
        // the box type must match as well. First throws if nothing matches.
        if (reward.TypeDailyRewardDailyReward != TypeDailyRewardEnum.Box)
        {
            rewardInformation = DailyRewardScript.instance.TypesRewardInformationsList.First(
                                    typeReward => typeReward.TypeDailyRewardDailyReward == reward.TypeDailyRewardDailyReward);
        }
        else
        {
            rewardInformation = DailyRewardScript.instance.TypesRewardInformationsList.First(
                typeReward => typeReward.TypeDailyRewardDailyReward == reward.TypeDailyRewardDailyReward &&
                              typeReward.boxType == reward.boxType);
        }

        _panelGetReward.CurrentDayText.text = string.Format("{0} {1}",
            MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyDayDailyRewardLocalization),
            DailyRewardScript.rewardDaysCount);
        _panelGetReward.RewardNameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(rewardInformation.NameReward);
        // The chained assignment gives the congratulation image and the panel image the same
        // sprite.
        ImageReward.sprite =
        _panelGetReward.RewardImage.sprite = rewardInformation.RewardSprite;

        // Once the reward has been claimed, the "no get" text is shown instead.
        _panelGetReward.StatusRewardText.text = DailyRewardScript.isDailyRewardClaimed
            ? MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyNoGetDailyRewardLocalization)
            : MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyGetDailyRewardLocalization);

        // The button state comes from CheckDailyReward, not from the claimed flag used above.
        _getRewardButton.interactable = DailyRewardScript.instance.CheckDailyReward();
    }

    public void UpdateTableReward()
    {
        // Destroy takes effect at the end of the frame. The list is then replaced, so only the
        // cells built below are tracked.
        foreach (DailyRewadCell cell in RewardCellsList)
        {
            Destroy(cell.gameObject);
        }

        RewardCellsList = new List<DailyRewadCell>();

        for (int i = 0; i < DailyRewardScript.instance.RewardsList.Count; i++)
        {
            var currentElementPannel = Instantiate(_dailyRewadCellPrefabs, _rewardTableTransform);
            Sprite rewardSprite = null;

            var reward = DailyRewardScript.instance.RewardsList[i];
            DailyRewardInformation rewardInformation = null;

            if (reward.TypeDailyRewardDailyReward != TypeDailyRewardEnum.Box)
            {
                rewardInformation = DailyRewardScript.instance.TypesRewardInformationsList.First(
                    typeReward => typeReward.TypeDailyRewardDailyReward == reward.TypeDailyRewardDailyReward);
            }
            else
            {
                rewardInformation = DailyRewardScript.instance.TypesRewardInformationsList.First(
                    typeReward => typeReward.TypeDailyRewardDailyReward == reward.TypeDailyRewardDailyReward &&
                                  typeReward.boxType == reward.boxType);
            }
            rewardSprite = rewardInformation.RewardSprite;

            // Day labels are one-based. Example with rewardDaysCount 3: cells 1 and 2 get false
            // and true for the last two flags, cell 3 gets true and false, and later cells get
            // false and false.
            currentElementPannel.Init((i + 1).ToString(), DailyRewardScript.instance.RewardsList[i].CountReward.ToString(),
                rewardSprite, i + 1 == DailyRewardScript.rewardDaysCount, i + 1 < DailyRewardScript.rewardDaysCount);

            RewardCellsList.Add(currentElementPannel);
        }
    }

    public void OnGetClick()
    {
        // GetReward reads and grants the day's reward before ApplyReward is called. The status,
        // button and table are then recomputed from DailyRewardScript.
        PanelGet.gameObject.SetActive(false);
        AudioController.Instance.PlayTap();
        GetReward();
        DailyRewardScript.instance.ApplyReward();
        _panelGetReward.StatusRewardText.text = DailyRewardScript.isDailyRewardClaimed
            ? MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyNoGetDailyRewardLocalization)
            : MonoSingleton<LocalizationService>.Instance.GetTextByKey(_keyGetDailyRewardLocalization);

        _getRewardButton.interactable = DailyRewardScript.instance.CheckDailyReward();
        UpdateTableReward();
    }

    public void GetReward()
    {
        // The info lookup follows the same rule as in UpdatePaneGetReward and throws the same way
        // when nothing matches.
        var reward = DailyRewardScript.instance.GetRewardDay();
        DailyRewardInformation rewardInformation = null;

        if (reward.TypeDailyRewardDailyReward != TypeDailyRewardEnum.Box)
        {
            rewardInformation = DailyRewardScript.instance.TypesRewardInformationsList.First(
                typeReward => typeReward.TypeDailyRewardDailyReward == reward.TypeDailyRewardDailyReward);
        }
        else
        {
            rewardInformation = DailyRewardScript.instance.TypesRewardInformationsList.First(
                typeReward => typeReward.TypeDailyRewardDailyReward == reward.TypeDailyRewardDailyReward &&
                              typeReward.boxType == reward.boxType);
        }

        switch (reward.TypeDailyRewardDailyReward)
        {
            case TypeDailyRewardEnum.Money:
                // Gold is added in a single call. The card rewards below instead draw one card per
                // unit of CountReward and add each with a count of 1.
                PlayerData.Instance.ChangeGold(reward.CountReward, true);
                Debug.Log("Добавлено " + reward.CountReward + " монет");
                break;
            case TypeDailyRewardEnum.Box:
                Debug.LogError("Добавить выдачу боксов");
                // Box rewards are passed to the open-box screen with the reward's box type.
                _controller.FindScreen<ScreenOpenBox>().GetComponent<ScreenOpenBox>().OpenBox(reward.boxType);
                break;
            case TypeDailyRewardEnum.CardCummonCar:
                for (int i = 0; i < reward.CountReward; i++)
                {
                    Card cardLocal = PlayerData.CardsConfig.GetCard(CardRarityEnum.CommonCar);
                    PlayerData.Instance.ChangeCountCard(cardLocal.NameCard, 1, true);
                    Debug.Log("Добавлено " + reward.CountReward + " каточка " + cardLocal.NameCard);
                }
                break;
            case TypeDailyRewardEnum.CardUpgrade:
                for (int i = 0; i < reward.CountReward; i++)
                {
                    Card cardLocal = PlayerData.CardsConfig.GetCard(CardTypeEnum.CardUpgrade);
                    PlayerData.Instance.ChangeCountCard(cardLocal.NameCard, 1, true);
                    Debug.Log("Добавлено " + reward.CountReward + " каточка Апгрейд " + cardLocal.NameCard);
                }
                break;
            case TypeDailyRewardEnum.CardUncommon:
                for (int i = 0; i < reward.CountReward; i++)
                {
                    Card cardLocal = PlayerData.CardsConfig.GetCard(CardRarityEnum.Uncommon);
                    PlayerData.Instance.ChangeCountCard(cardLocal.NameCard, 1, true);
                    Debug.Log("Добавлено " + reward.CountReward + " каточка тюнинг" + cardLocal.NameCard);
                }
                break;
            default:
                // A reward type with no case here throws, so nothing is granted and OnGetClick
                // never reaches ApplyReward.
                throw new ArgumentOutOfRangeException();
        }
    }
}

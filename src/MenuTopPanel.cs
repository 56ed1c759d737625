/*
 * Configures a shared top bar for whichever screen owns it. SetPanel toggles the earn, shop, back
 * and privacy elements, sets whether options and profile are interactable, and stores the back
 * callback. Back clicks run the most recently stored action. Each time the panel is enabled, the
 * profile button refreshes its reward badge, glow and count from AchievementsController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MenuTopPanel : MonoBehaviour
{
    [SerializeField] private Button earnButton;
    [SerializeField] private Button shopButton;
    [SerializeField] private Button backButton;
    [SerializeField] private GameObject privacyPanelGO;
    [SerializeField] private GameOptionsButton optionsButton;
    [SerializeField] private Button profileButton;
    [SerializeField] private Image profileHaveRewardImage;
    [SerializeField] private Text profileRewardsCountText;
    [SerializeField] private GameObject profileGlowGO;

    /// <summary>
    /// Replaced on every SetPanel call; while it is null, back clicks do nothing.
    /// </summary>
    private Action backButtonAction;

    public void SetPanel(bool isNeedEarn, bool isNeedShop, bool isNeedBackButton, Action backButtonAction,
        bool isNeedPrivacy, bool isOptionsInteractable, bool isProfileInteraclable, Action newOpenOptionsAction)
    {
        earnButton.gameObject.SetActive(isNeedEarn);
        shopButton.gameObject.SetActive(isNeedShop);
        backButton.gameObject.SetActive(isNeedBackButton);
        this.backButtonAction = backButtonAction;
        privacyPanelGO.SetActive(isNeedPrivacy);
        optionsButton.interactable = isOptionsInteractable;
        profileButton.interactable = isProfileInteraclable;
        optionsButton.SetNewOpenOptionsAction(newOpenOptionsAction);
    }

    void Start()
    {
        // The listener is added once, and SetPanel can swap the stored action later without
        // registering it again.
        backButton.onClick.AddListener(OnBackButtonClick);
    }

    private void OnBackButtonClick()
    {
        if (backButtonAction != null)
        {
            backButtonAction();
        }
    }

    void OnEnable()
    {
        UpdateProfileButton();
    }

    /// <summary>
    /// Public so the badge can be refreshed outside OnEnable; the badge and glow are always shown
    /// or hidden together.
    /// </summary>
    public void UpdateProfileButton()
    {
        // The count text is written even when there is no reward, so it can show 0 behind a hidden
        // badge.
        var isHaveReward = Singleton<AchievementsController>.Instance.IsHaveRewardForGet();
        profileHaveRewardImage.gameObject.SetActive(isHaveReward);
        profileGlowGO.SetActive(isHaveReward);
        profileRewardsCountText.text = Singleton<AchievementsController>.Instance.RewardForGetCount().ToString();
    }
}

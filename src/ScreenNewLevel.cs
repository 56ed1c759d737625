/*
 * Fills the level-up screen with the player's current level, rank title and last diamond reward
 * when it starts, then asks PlayerLevelController to grant the reward for the previous level.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ScreenNewLevel : ScreenFromCatcher
{
    [Header("ScreenNewLevel")]
    [SerializeField] private Text newLevelNumberText;
    [SerializeField] private Text rankTitleText;
    [SerializeField] private Text rewardAmountText;

    void Awake()
    {
    }

    void Start()
    {
        base.Start();
        FillScreen();
        Singleton<PlayerLevelController>.Instance.GetRewardForPrevLevel();
    }

    private void FillScreen()
    {
        newLevelNumberText.text = $"{Singleton<PlayerLevelController>.Instance.CurPlayerLevel}";
        rankTitleText.text = $"{Singleton<PlayerLevelController>.Instance.GetPlayerRank()}";
        // The amount is followed by the localized diamonds label.
        rewardAmountText.text = $"{Singleton<PlayerLevelController>.Instance.LasDiamondsReward} {LocalizationService.Instance.GetTextByKey("inapp.diamonds.title.count")}";
    }
}

/*
 * Tracks player experience and level in PlayerPrefs and raises a level-up. AddExp adds experience
 * and, once the threshold from the config entry for the current level is met, moves up one level
 * and keeps the surplus. It then shows the popup, fires OnGetNewLevel, and holds the diamond
 * reward until GetRewardForPrevLevel pays it out.
 */
using System;
using UnityEngine;
using GM.Localization;

public class PlayerLevelController : Singleton<PlayerLevelController> {
    [SerializeField]
    private PlayerLevelConfig levelConfig;

    [SerializeField]
    string playerLevelRankFormatKey = "level.rank.{0}";

    private int curPlayerExp;
    /// <summary>
    /// Levels start at 1, so config entry 0 is never used as a threshold.
    /// </summary>
    private int curPlayerLevel = 1;

    private int lastDiamondsReward;
    private bool isNeedGetRewardForLevel;
    public bool IsNeedGetRewardForLevel {
        get {
            return isNeedGetRewardForLevel;
        }
    }
    
    private string playerExpKey = "playerExpKey";
    private string playerLevelKey = "playerLevelKey";

    private bool isLoaded;
    public int CurPlayerLevel {
        get {
            if(!isLoaded) {
                Load();
            }

            return curPlayerLevel;
        }
    }

    public int LasDiamondsReward {
        get {
            return lastDiamondsReward;
        }
    }

    public bool IsPlayerOnMaxLevel {
        get {
            return levelConfig.IsPlayerOnMaxLevel(curPlayerLevel);
        }
    }

    public System.Action OnGetNewLevel;

    private void Awake() {
        Load();
        // Saving right after loading writes the defaults (0 experience, level 1) on first launch.
        Save();
    }

    private void Load() {
        isLoaded = true;
        curPlayerExp = PlayerPrefs.GetInt(playerExpKey);
        // Without a stored level, the default of 1 is kept.
        if (PlayerPrefs.HasKey(playerLevelKey)) {
            curPlayerLevel = PlayerPrefs.GetInt(playerLevelKey);
        }
    }
    private void Save() {
        PlayerPrefs.SetInt(playerExpKey, curPlayerExp);
        PlayerPrefs.SetInt(playerLevelKey, curPlayerLevel);
    }

    public void AddExp(int value) {
        if(!IsPlayerOnMaxLevel) {
            curPlayerExp += value;

            PlayerLevelInfo curLevelInfo = levelConfig.GetLevelInfoById(curPlayerLevel);
            int expNeedForNextLevel = curLevelInfo.expForLevel;
            // At most one level is gained per call. For example, at level 1 with 200 experience
            // and a threshold of 300, adding 250 gives 450, so the player reaches level 2 with 150
            // left even if that beats the next threshold.
            if (expNeedForNextLevel <= curPlayerExp) {
                curPlayerExp -= expNeedForNextLevel;
                isNeedGetRewardForLevel = true;
                lastDiamondsReward = curLevelInfo.rewardInDiamonds;
                curPlayerLevel++;

                // Shows the new level and its rank, with the reward taken from the entry of the
                // level just completed.
                Singleton<SmallPopupsController>.Instance.ShowNewLevel(curPlayerLevel, GetPlayerRank(), curLevelInfo.rewardInDiamonds, PlayerData.Instance.Oil);

                if(OnGetNewLevel != null) {
                    OnGetNewLevel.Invoke();
                }
            }
            
            Save();
        }
    }

    public string GetPlayerRank() {
        string rank = "-";
        if (curPlayerLevel > 0) {
            // Builds the rank key from the format, so level 3 looks up "level.rank.3".
            rank = MonoSingleton<LocalizationService>.Instance.GetTextByKey(string.Format(playerLevelRankFormatKey, curPlayerLevel));
        }
        return rank;
    }

    /// <summary>
    /// Pays the reward stored at the last level-up. Calling it again pays the same amount again.
    /// </summary>
    public void GetRewardForPrevLevel() {
        isNeedGetRewardForLevel = false;
        PlayerData.Instance.ChangeDiamond(lastDiamondsReward, true);
    }
}

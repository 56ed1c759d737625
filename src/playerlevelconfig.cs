/*
 * Asset holding per-level experience thresholds and diamond rewards, indexed directly by player
 * level.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerLevelConfig", menuName = "Configs/PlayerLevel/PlayerLevelConfig")]
public class PlayerLevelConfig : ScriptableObject {
    [SerializeField]
    private PlayerLevelInfo[] playerLevelsData;

    public PlayerLevelInfo GetLevelInfoById(int id) {
        // Uses the level number as the array index. An id outside the array throws
        // IndexOutOfRangeException.
        return playerLevelsData[id];
    }

    public bool IsPlayerOnMaxLevel(int currentPlayerLevel) {
        // For example, with 5 entries, levels 1 to 4 can still level up and level 5 is the
        // maximum.
        return currentPlayerLevel >= playerLevelsData.Length;
    }
}

[Serializable]
public class PlayerLevelInfo {
    public int expForLevel;
    public int rewardInDiamonds;
}

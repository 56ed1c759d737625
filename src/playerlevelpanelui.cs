/*
 * Panel showing the localized level label with the current level or MAX, and the player's rank. It
 * refreshes each time it is enabled. A debug button, visible only when debug functions are on,
 * adds 250 experience and refreshes the panel.
 */
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class PlayerLevelPanelUI : MonoBehaviour {
    [SerializeField]
    private Text playerLevelRankText;
    [SerializeField]
    private Text playerLevelText;

    [SerializeField]
    string playerLevelPreKey = "player.level";

    [Header("Debug")]
    [SerializeField]
    private Button add250ExpButton;

    private void Start() {
        add250ExpButton.gameObject.SetActive(PlayerData.IsNeedDebugFunsctions);
        // The listener is added even when the button is hidden. It just cannot be clicked then.
        add250ExpButton.onClick.AddListener(OnDebugAdd250ExpButtonClick);
    }

    private void OnEnable() {
        RefreshPanel();
    }
    void RefreshPanel() {
        int level = Singleton<PlayerLevelController>.Instance.CurPlayerLevel;
        // For example, at level 3 this reads "<label>: 3", and at the maximum level it reads
        // "<label>: MAX".
        playerLevelText.text = string.Format("{0}: {1}", MonoSingleton<LocalizationService>.Instance.GetTextByKey(playerLevelPreKey), Singleton<PlayerLevelController>.Instance.IsPlayerOnMaxLevel ? "MAX" : level.ToString());

        string rank = Singleton<PlayerLevelController>.Instance.GetPlayerRank();
        playerLevelRankText.text = rank;
    }

    private void OnDebugAdd250ExpButtonClick() {
        Singleton<PlayerLevelController>.Instance.AddExp(250);
        RefreshPanel();
    }
}

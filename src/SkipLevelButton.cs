/*
 * Skip-level button that is interactable only while a rewarded ad is available. Clicking shows the
 * ad, and a completed ad advances to the next level while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class SkipLevelButton : MonoBehaviour {

    Button skipLevelButton;

    void Start() {
        skipLevelButton = GetComponent<Button>();
    }

    void Update() {
        skipLevelButton.interactable = GMHZ_Show.IncentivizedAvailable;
    }

    void NextLevel() {
        PlayerData.Instance.FinishMission(PlayerData.MissionLevel, PlayerData.CarClassMission);
        GameManager.Instance.NextLevel();
    }

    // Method for OnEnable()
    void OnEnable() {
        // OnEnable runs before Start, so the first enable must fetch the Button here.
        if (skipLevelButton == null)
            skipLevelButton = GetComponent<Button>();
        skipLevelButton.onClick.AddListener(GMHZ_Show.Instance.ShowIncentivized);
        GMHZ_Show.IncentivizedComplited += NextLevel;
    }

    // Method for OnDisable()
    void OnDisable() {
        skipLevelButton.onClick.RemoveListener(GMHZ_Show.Instance.ShowIncentivized);
        GMHZ_Show.IncentivizedComplited -= NextLevel;
    }

}

/*
 * Button that plays a rewarded ad and adds reward gold when the ad completes. A tap subscribes
 * GiveReward and NotGiveReward to the ad outcome events, and either outcome removes both, so each
 * ad answers one tap. After a payout, EarnController's cooldown starts and a timer panel counts
 * down each frame until the controller reports ads available again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class EarnButton : MonoBehaviour {

    public int reward = 1100;

    public Text rewardText;
    public Text moneyText;

    Button earnButton;

    [SerializeField]
    private GameObject timerPanelGO;

    [SerializeField]
    private Text timerText;

    private bool isNeedWaitAds;

    void GiveReward() {
        PlayerData.Instance.ChangeGold(reward, true);
        NotGiveReward();
        Singleton<EarnController>.Instance.OnShowEarnAds();
        FillTimerPanel();
    }
	
	public void OnEnable() {
		if (earnButton == null)
        {
            earnButton = gameObject.GetComponent<Button>();
        }

        // Clearing before adding keeps a single handler after repeated disable and enable cycles.
        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButtonHandler);
        FillTimerPanel();
    }

    public void OnDisable() {
        earnButton.onClick.RemoveAllListeners();
    }
	
	public void EarnButtonHandler() {
        Singleton<AudioController>.Instance.PlayTap();
        GMHZ_Show.IncentivizedComplited += GiveReward;
        GMHZ_Show.IncentivizedIncomplited += NotGiveReward;
        GMHZ_Show.Instance.ShowIncentivized();

        var EVENT_NAME = "Нажатие на кнопку Earn";
        var parameters = new System.Collections.Generic.Dictionary<string, object>();
        // Falls back to a fixed placeholder name when no menu screen is active.
        parameters.Add("Название окна", MenuController.Instance.GuiController.activeScreen ? MenuController.Instance.GuiController.activeScreen.name : "some_screen_in_menu");
        parameters.Add("Время", System.DateTime.Now.TimeOfDay);

        Analytics.CustomEvent(EVENT_NAME, parameters);
    }

    void NotGiveReward() {
        GMHZ_Show.IncentivizedComplited -= GiveReward;
        GMHZ_Show.IncentivizedIncomplited -= NotGiveReward;
    }

    private void Update() {
        // Debug builds keep the button clickable even when no ad is loaded.
        earnButton.interactable = GMHZ_Show.IncentivizedAvailable || Debug.isDebugBuild;

        if (this.isNeedWaitAds) {
            this.timerText.text = StringParser.GetTimeString(Singleton<EarnController>.Instance.TimeBeeforeAds, false);
            // Once the controller reports ads available, the panel hides and the countdown stops
            // updating.
            this.isNeedWaitAds = !Singleton<EarnController>.Instance.IsAdsAvailable;
            if (!this.isNeedWaitAds) {
                this.OnTimerEnd();
            }
        }
    }

    public void FillTimerPanel() {
        this.isNeedWaitAds = !Singleton<EarnController>.Instance.IsAdsAvailable;
        this.timerPanelGO.SetActive(this.isNeedWaitAds);
    }

    private void OnTimerEnd() {
        this.timerPanelGO.SetActive(false);
    }
}

using System;
using UnityEngine;

/// <summary>
/// Tracks the cooldown between rewarded coin ads and keeps it across sessions and focus changes.
/// OnShowEarnAds restarts the wait, and Update adds time until timeToWaitEarnAds is reached, then
/// marks ads available. While waiting, the availability flag, a timestamp and the elapsed seconds
/// are saved to PlayerPrefs on destroy or focus loss. They are reloaded on start or focus gain,
/// with the time spent away added on.
/// </summary>
public class EarnController : Singleton<EarnController> {

	[SerializeField]
	private float timeToWaitEarnAds = 180f;

    private bool isAdsAvailable = false;

    private bool isNeedWait = false;
    private float timer = 0f;

    private string EarnControllerAvailableKey = "EarnControllerAvailableKey.Key";
    private string EarnControllerActiveTimeKey = "EarnControllerActiveTimeKey.Key";
    private string EarnControllerTimerKey = "EarnControllerTimerKey.Key";

    #region Getters

    public bool IsAdsAvailable {
        get { return this.isAdsAvailable; }
    }

    public float Timer {
        get { return this.timer; }
    }

    /// <summary>
    /// Seconds still to wait: a timer of 30 with the 180 default gives 150. After StopWait the
    /// timer is 0, so this reports the full wait.
    /// </summary>
    public float TimeBeeforeAds {
        get { return this.timeToWaitEarnAds - this.timer; }
    }

    #endregion

    private void Start() {
        this.LoadDifferenceTime();
        // Saving right after loading stamps the current time, so the next load measures time away
        // from this start.
        this.SaveDifferenceTime();
    }

    void LoadDifferenceTime() {
        this.isAdsAvailable = PlayerPrefs.GetInt(this.EarnControllerAvailableKey) == 1 ? true : false;
        if (this.isAdsAvailable == false) {
            // Example: a saved timer of 60 and 50 s away give a timer of 110. Being away 200 s
            // exceeds 180 and makes ads available at once.
            int diffrent = DateTimeSaver.GetDifferenceInSeconds(this.EarnControllerActiveTimeKey);
            if (diffrent > this.timeToWaitEarnAds) {
                this.isAdsAvailable = true;
            }
            if (this.isAdsAvailable == false) {
                this.timer = PlayerPrefs.GetInt(this.EarnControllerTimerKey);
                this.timer += diffrent;
            }
        }
        if (this.isAdsAvailable == false) {
            this.isNeedWait = true;
        }
    }

    public void OnShowEarnAds() {
        this.StartWait();
    }

    void StartWait() {
        this.timer = 0;
        this.isAdsAvailable = false;
        this.isNeedWait = true;
    }

    void StopWait() {
        this.isNeedWait = false;
        this.timer = 0;
    }

    void Update() {
        if (this.isNeedWait) {
            // Unscaled time keeps the cooldown running while popups hold timeScale at 0.
            this.timer += Time.unscaledDeltaTime;
            if (this.timer >= this.timeToWaitEarnAds) {
                this.isAdsAvailable = true;
                this.StopWait();
            }
        }
    }

    protected void OnDestroy() {
        if (this.isNeedWait) {
            this.SaveDifferenceTime();
        }
    }

    void OnApplicationFocus(bool focus) {
        if (this.isNeedWait) {
            if (focus == false) {
                this.SaveDifferenceTime();
            } else if (focus == true) {
                this.LoadDifferenceTime();
            }
        }
    }

    void SaveDifferenceTime() {
        PlayerPrefs.SetInt(this.EarnControllerAvailableKey, this.isAdsAvailable ? 1 : 0);
        DateTimeSaver.SetDateTime(this.EarnControllerActiveTimeKey, System.DateTime.Now);
        // The timer is truncated to whole seconds, so 59.7 is stored as 59.
        PlayerPrefs.SetInt(this.EarnControllerTimerKey, (int)this.timer);
    }

}

/*
 * Runs the cooldown that gates oil-for-ads offers: after an ad is shown, IsAdsAvailable stays
 * false until timeToWaitOilAds seconds of unscaled time pass. The timer, the availability flag and
 * a timestamp are saved to PlayerPrefs on start, on losing focus and on destroy while waiting.
 * They are restored with the absent time added on start and on regaining focus.
 */
using UnityEngine;

public class OilForAdsController : Singleton<OilForAdsController> 
{
    bool isAdsAvailable;

    bool isNeedWait;
    float timer;
    [SerializeField]
    float timeToWaitOilAds = 180;

    string oilForAdsControllerAvailableKey = "oilForAdsControllerAvailable.Key";
    string oilForAdsControllerActiveTimeKey = "oilForAdsControllerActiveTime.Key";
    string oilForAdsControllerTimerKey = "oilForAdsControllerTimer.Key";

    public bool IsAdsAvailable { get { return isAdsAvailable; } }
    public float Timer { get { return timer; } }
    /// <summary>
    /// Remaining seconds; StopWait zeroes the timer, so once ads are available this reads the full
    /// wait again.
    /// </summary>
    public float TimeBeeforeAds { get { return timeToWaitOilAds - timer; } }

    private void Start()
    {
        LoadDifferenceTime();
        SaveDifferenceTime();
    }

    private void LoadDifferenceTime()
    {
        isAdsAvailable = PlayerPrefs.GetInt(oilForAdsControllerAvailableKey) == 1 ;
        if (!isAdsAvailable)
        {
            int differenceInSeconds = DateTimeSaver.GetDifferenceInSeconds(oilForAdsControllerActiveTimeKey);

            // Time away alone beyond the wait makes ads available. Otherwise it is added to the
            // saved timer and Update finishes the rest; for example, a saved 100 plus 50 away
            // leaves 30 seconds.
            if (differenceInSeconds > timeToWaitOilAds)
                isAdsAvailable = true;

            if (!isAdsAvailable)
            {
                timer = PlayerPrefs.GetInt(oilForAdsControllerTimerKey);

                timer += differenceInSeconds;
            }
        }

        if(!isAdsAvailable)
            isNeedWait = true;
    }

    public void OnShowOilAds()
    {
        StartWait();
    }
    void StartWait()
    {
        timer = 0;
        isAdsAvailable = false;
        isNeedWait = true;
    }
    void StopWait()
    {
        isNeedWait = false;
        timer = 0;
    }

    private void Update()
    {
        if (isNeedWait)
        {
            timer += Time.unscaledDeltaTime;

            if (timer >= timeToWaitOilAds)
            {
                isAdsAvailable = true;
                StopWait();
            }
        }
    }

    protected void OnDestroy()
    {
        if (isNeedWait)
        {
            SaveDifferenceTime();
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        if (isNeedWait)
        {
            if (!focus)
            {
                SaveDifferenceTime();
            }
            else if (focus)
            {
                LoadDifferenceTime();
            }
        }
    }

    void SaveDifferenceTime()
    {
        PlayerPrefs.SetInt(oilForAdsControllerAvailableKey, isAdsAvailable ? 1 : 0);
        DateTimeSaver.SetDateTime(oilForAdsControllerActiveTimeKey, System.DateTime.Now);
        // The timer is stored as whole seconds, dropping any fraction.
        PlayerPrefs.SetInt(oilForAdsControllerTimerKey, (int)timer);
    }
}

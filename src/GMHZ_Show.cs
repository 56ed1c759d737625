/*
 * The game's ads over Heyzap (set up by GMHZ_Init). A rewarded ad reports its end through
 * IncentivizedComplited (watched to the end) or IncentivizedIncomplited (closed early, failed, or
 * none loaded); callers subscribe before ShowIncentivized and unsubscribe themselves.
 * PositiveShowNow shows an interstitial unless the player bought the removal of ads.
 */
using System;
using Heyzap;

public class GMHZ_Show : Singleton<GMHZ_Show>
{
    public static Action IncentivizedComplited;
    public static Action IncentivizedIncomplited;

    public static bool IncentivizedAvailable
    {
        get { return HZIncentivizedAd.IsAvailable(); }
    }

    private void Awake()
    {
        HZIncentivizedAd.SetDisplayListener(OnIncentivizedState);
    }

    public void ShowIncentivized()
    {
        if (IncentivizedAvailable)
        {
            HZIncentivizedAd.Show();
        }
        else
        {
            HZIncentivizedAd.Fetch();
            Raise(IncentivizedIncomplited);
        }
    }

    public void PositiveShowNow()
    {
        if (PlayerData.Instance.isNeedAds && HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
    }

    private static void OnIncentivizedState(string state, string tag)
    {
        switch (state)
        {
            case "incentivized_result_complete":
                Raise(IncentivizedComplited);
                break;
            case "incentivized_result_incomplete":
            case "failed":
                Raise(IncentivizedIncomplited);
                break;
        }
    }

    private static void Raise(Action action)
    {
        if (action != null)
        {
            action.Invoke();
        }
    }
}

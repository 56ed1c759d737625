/*
 * On Awake, starts Heyzap ads, optionally opens the mediation test suite, grants GDPR consent and
 * turns on debug logs.
 */
using Heyzap;
using UnityEngine;

public class GMHZ_Init : MonoBehaviour {
    public bool test_ads;

    private void Awake() {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        if (test_ads) {
            HeyzapAds.ShowMediationTestSuite ();
        }
        HeyzapAds.SetGdprConsent (true);
        HeyzapAds.ShowDebugLogs();
    }
}

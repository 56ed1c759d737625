/*
 * Rate-us popup that stays suppressed once the don't-show PlayerPrefs key exists, unless SetForced
 * was called before Show. Rating plays a purchase sound, grants 500 gold, opens the rate URL and
 * sets the key. Later only hides the popup, so it can appear again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TalroDor.VSRATE;

public class RateUsExtraPopup : ExtraPopup
{
    [SerializeField]
    private Button dontshowButton;
    [SerializeField]
    private Button laterButton;
    [SerializeField]
    private Button rateButton;

    private bool isNeedForced = false;

    [SerializeField]
    private string dontShowKey = "RateUsExtraPopup.dialog.rateus.dontshow.key";

    public void Start()
    {
        dontshowButton.onClick.AddListener(DontShowButtonClick);
        laterButton.onClick.AddListener(LaterButtonClick);
        rateButton.onClick.AddListener(RateNowButtonClick);
    }

    public void SetForced()
    {
        isNeedForced = true;
    }

    /// <summary>
    /// The forced flag works once: it is cleared when used, so only the next Show bypasses the key.
    /// </summary>
    public override void Show()
    {
        if (!PlayerPrefs.HasKey(dontShowKey) || isNeedForced)
        {
            isNeedForced = false;
            base.Show();
        }
        else
        {
            Debug.Log("RateUs popup was set at don't show");
        }
    }

    private void DontShowButtonClick()
    {
        PlayerPrefs.SetInt(dontShowKey, 1);
        Hide();
    }

    private void LaterButtonClick()
    {
        Hide();
    }
    
    private void RateNowButtonClick()
    {
        Singleton<AudioController>.Instance.PlayBuy();
        PlayerData.Instance.ChangeGold(500, true);
        RateUsManager.OpenRateUsURL();

        PlayerPrefs.SetInt(dontShowKey, 1);

		Hide();
    }
}

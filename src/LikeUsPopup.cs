using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LikeUsPopup : ExtraPopup
{
    [SerializeField]
    private Button dontshowButton;
    [SerializeField]
    private Button laterButton;
    [SerializeField]
    private Button likeButton;

    [SerializeField]
    private Text rewardText;

    [SerializeField]
    private int rewardAmount = 300;

    [SerializeField]
    private string dontShowKey = "LikeUsPopup.dialog.likeus.dontshow.key";

#if UNITY_ANDROID
    private const string ANDROID_URL_CONSTANT_PART = "https://play.google.com/store/apps/details?id=";
#endif

    public void Start()
    {
        dontshowButton.onClick.AddListener(DontShowButtonClick);
        laterButton.onClick.AddListener(LaterButtonClick);
        likeButton.onClick.AddListener(LikeButtonClick);

        rewardText.text = string.Format("{0:### ### ###}", rewardAmount);
    }

    public override void Show()
    {
        if (PlayerPrefs.GetInt(dontShowKey) != 1)
        {
            base.Show();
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

    private void LikeButtonClick()
    {
        Application.OpenURL(GetFacebookURL());

        PlayerData.Instance.ChangeDiamond(rewardAmount, true);
        PlayerPrefs.SetInt(dontShowKey, 1);
        Hide();

        PlayerData.ExtraIsLikePlayer = true;
    }

    private string GetFacebookURL()
    {
        var shareText = "http://m.facebook.com/sharer.php?u=";
        shareText = "https://www.facebook.com/Example-Studio-1000000000000000/";

        return shareText;
    }
}

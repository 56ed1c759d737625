/*
 * Extends the locked shop entry with a countdown panel, shown while OilForAdsController reports
 * that ads are unavailable. FillTimerPanel runs after the core Init and decides whether to wait.
 * While waiting, Update rewrites the remaining time each frame and hides the panel once ads become
 * available.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppBuyButtonWithTimer : InAppBuyButtonWithLock
{
    [Header("InAppBuyButtonWithTimer")]
    [SerializeField]
    private GameObject timerPanelGO;
    [SerializeField]
    private Text timerText;

    private System.Action buyButtonClickAction;

    /// <summary>
    /// Set only by FillTimerPanel and Update. Once it is false, Update stops polling until the core
    /// Init runs again, so ads becoming unavailable later does not show the panel again.
    /// </summary>
    private bool isNeedWaitAds;

    public override void Init(string title, InAppTitleType titleType, string description, string cost, int amount, Sprite backSprite, System.Action buyButtonClickAction, 
        Sprite iconSprite, 
        bool isDisplayAmount, bool isNeedDownBlackImage, bool isNeedAmountPanel, bool isNeedIappImage = false, Sprite iappImageSprite = null, bool isNeedIAppImageExtraTransform = false, Vector2 imagePosition = new Vector2(),
        Vector2 imageSize = new Vector2(),
        bool isNeedSimpleFlag = false, bool isNeedFireFlag = false, int discountValue = 0, bool isNeedBestValue = false, bool isNeedGlow = false)
    {
        base.Init(title, titleType, description, cost, amount, backSprite, buyButtonClickAction, iconSprite, isDisplayAmount, isNeedDownBlackImage, isNeedAmountPanel,
            isNeedIappImage, iappImageSprite, isNeedIAppImageExtraTransform, imagePosition, imageSize, isNeedSimpleFlag, isNeedFireFlag, discountValue, isNeedBestValue, isNeedGlow);
        FillTimerPanel();

    }

    public void FillTimerPanel() 
    {
        isNeedWaitAds = !Singleton<OilForAdsController>.Instance.IsAdsAvailable;
        timerPanelGO.SetActive(isNeedWaitAds);
       

    }

    protected void Update()
    {
        // This method hides the base Update, so calling the base keeps the lock panel refreshing
        // every frame.
        base.Update();
        if (isNeedWaitAds)
        {
            timerText.text = StringParser.GetTimeString(Singleton<OilForAdsController>.Instance.TimeBeeforeAds, false);
            isNeedWaitAds = !Singleton<OilForAdsController>.Instance.IsAdsAvailable;
            if (!isNeedWaitAds)
            {
                OnTimerEnd();
            }
        }
    }

    private void OnTimerEnd()
    {
        timerPanelGO.SetActive(false);
    }

}

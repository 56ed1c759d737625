/*
 * Adds a lock panel to the shop entry, shown whenever the player's oil is at or above its maximum.
 * The panel is set right after the core Init and re-evaluated every frame in Update, so it follows
 * oil changes while the entry is active.
 */
using UnityEngine;

public class InAppBuyButtonWithLock : InAppBuyButton
{
    [Header("InAppBuyButtonWithLock")]
    [SerializeField]
    private GameObject lockPanelGO;

    private System.Action buyButtonClickAction;

    private bool isFullTank;

    /// <summary>
    /// Only this overload refreshes the lock at once; entries set up by the other overloads wait
    /// for the next Update.
    /// </summary>
    public override void Init(string title, InAppTitleType titleType, string description, string cost, int amount, Sprite backSprite, System.Action buyButtonClickAction, 
        Sprite iconSprite, 
        bool isDisplayAmount, bool isNeedDownBlackImage, bool isNeedAmountPanel, bool isNeedIappImage = false, Sprite iappImageSprite = null, bool isNeedIAppImageExtraTransform = false, Vector2 imagePosition = new Vector2(),
        Vector2 imageSize = new Vector2(),
        bool isNeedSimpleFlag = false, bool isNeedFireFlag = false, int discountValue = 0, bool isNeedBestValue = false, bool isNeedGlow = false)
    {
        base.Init(title, titleType, description, cost, amount, backSprite, buyButtonClickAction, iconSprite, isDisplayAmount, isNeedDownBlackImage, isNeedAmountPanel, 
            isNeedIappImage, iappImageSprite, isNeedIAppImageExtraTransform, imagePosition, imageSize, isNeedSimpleFlag, isNeedFireFlag, discountValue, isNeedBestValue, isNeedGlow);
        FillLockPanel();

    }

    public void FillLockPanel() 
    {   
        // Example: Oil 100 with MaxOil 100 shows the lock, and Oil 99 hides it.
        isFullTank = PlayerData.Instance.Oil >= PlayerData.Instance.MaxOil;
        lockPanelGO.SetActive(isFullTank);

    }

    protected void Update()
    {
        FillLockPanel();

    }

}

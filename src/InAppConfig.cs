/*
 * Holds the shop catalogue as an asset: one InAppProductData entry per offer, with its store
 * product type and id, localization keys, rewards, display options and prices. GetDataByType looks
 * up an entry by its InAppConcretType.
 */
using System.Linq; 
using UnityEngine;
using UnityEngine.Purchasing;

[CreateAssetMenu(fileName = "In App Config", menuName = "Configs/InAppConfig")]
public class InAppConfig : ScriptableObject
{
    public InAppProductData[] data;

    public InAppProductData GetDataByType(InAppConcretType type)
    {
        // First returns the earliest matching entry when types repeat and throws
        // InvalidOperationException when none matches.
        return data.First(x => x.type == type);
    }
}

[System.Serializable]
public class InAppProductData
{
    [Header("Main Information")]
    public ProductType productType;
    public InAppConcretType type;
    public InAppSectionType SectionType;
    public string productId;
    public string titleKey;
    public string descriptionKey;
  
    [Header("Reward Information")]
    public int amound;
    public int amoundSecond;

    /// <summary>
    /// Defaults to Normal, which in InAppBuyButton shows the full title panel.
    /// </summary>
    public InAppTitleType titleType = InAppTitleType.Normal;

    public InAppPackBox InAppPackBox;
    public InAppPackBooster InAppPackBooster;

    [Header("Display Information")]
    public Sprite iconSprite;
    public Sprite backSprite;
    /// <summary>
    /// The same key type that UIDisplayInformation.GetSpriteBackInApp turns into a sprite.
    /// </summary>
    public TypeBackInAppEnum TypeBack;
    public bool isNeedIAppImage;
    public Sprite IAppImageSprite;
    public bool isNeedIAppImageExtraTransform;
    public Vector2 imagePosition;
    public Vector2 imageSize;

    public PurchaseType purchaseType;
    public int goldCost = 0;
    public int diamondsCost = 0;

    public bool DisplayAmount = true;
    public bool isNeedDownBlackImage;
    public bool isNeedAmountPanel;


    public bool isNeedSimpleFlag;

    public bool isNeedFireFlag;

    public int discountValue;

    public bool isNeedBestValueFlag;

    public bool isNeedGlow;
}

[System.Serializable]
public class InAppPackBox
{
    public TypeBoxEnum TypeBox;
    public int CountBox;
}

[System.Serializable]
public class InAppPackBooster
{
    public TypeBoosterEnum TypeBooster;
    public int CountBooster;
}

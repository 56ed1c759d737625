/*
 * Wraps Unity IAP as a singleton that persists across scenes: on start it gathers product IDs from
 * the in-app config, registers them with the store and receives the initialization result, which
 * also decides whether ads are shown. Purchases go through BuyProduct, and the store calls back
 * into ProcessPurchase. ProcessPurchase grants currencies, boxes, cards or ad removal from the
 * matching config entry, saves, and raises onPurchaseComplete; failures raise onPurchaseFailed.
 * The controller and extension provider are static, so every instance shares one store connection,
 * and Start skips initialization when a connection already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class Purchaser : global::Singleton<Purchaser>, IStoreListener
    {
        /// <summary>
        /// Set only in OnInitialized; together with the extension provider it is what IsInitialized
        /// checks.
        /// </summary>
        public static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;
        [SerializeField]
        private List<InAppSimpleData> productList;

        private class InAppSimpleData
        {
            public string productId;
            public ProductType productType;
        }

        private void Awake()
        {
            // The instance that is the singleton survives scene loads; any other copy destroys
            // itself.
            if (Instance == this)
                DontDestroyOnLoad(gameObject);
            else
                Destroy(gameObject);
        }

        /// <summary>
        /// Raised by ProcessPurchase and OnPurchaseFailed; subscribers must detach themselves, as
        /// nothing here clears them.
        /// </summary>
        public Action onPurchaseComplete;
        public Action onPurchaseFailed;

        // Start is called before the first frame update
        private void Start()
        {
            // Only when the config is present is the serialized list replaced by the config
            // entries that have a non-empty productId; otherwise the inspector list is used as is.
            if (PlayerData.inAppConfig)
            {
                productList = new List<InAppSimpleData>();
                foreach (var inApp in PlayerData.inAppConfig.data)
                {
                    if (inApp.productId != string.Empty)
                    {
                        productList.Add(new InAppSimpleData()
                        {
                            productId = inApp.productId,
                            productType = inApp.productType
                        });
                    }
                }
            }

            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (var item in productList)
            {
                Debug.Log("product" + item.productId);
                if (item.productId != string.Empty)
                {
                    Debug.Log("product " + item.productId + " TRUE");
                    // The store-specific ID for the "GooglePlay" store is the same string as the
                    // productId.
                    builder.AddProduct(item.productId, item.productType, new IDs()
                    {
                        { item.productId, "GooglePlay"}
                    });
                }
                else
                {
                    Debug.LogError("product " + item.productId + " FALSE");
                }
            }

            // Initialization is asynchronous: the result arrives in OnInitialized or
            // OnInitializeFailed, and until then IsInitialized stays false.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Returns null before initialization; once initialized, WithID yields the matching
        /// product, or null for an unknown ID.
        /// </summary>
        public Product GetInfoAboutProduct(string productId)
        {
            if (IsInitialized())
            {
                return m_StoreController.products.WithID(productId);
            }
            else
            {
                return null;
            }
        }

        public bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
        public void BuyProduct(InAppProductData inAppProductData) => BuyProductID(inAppProductData.productId);

        private void BuyProductID(string productId)
        {
            try
            {
                // Only an existing product marked availableToPurchase starts a purchase; the other
                // paths, exceptions included, only log and do not raise onPurchaseFailed.
                if (IsInitialized())
                {
                    Product product = m_StoreController.products.WithID(productId);

                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        m_StoreController.InitiatePurchase(product);
                    }
                    else
                    {
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                else
                {
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            catch (Exception e)
            {
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }

        /// <summary>
        /// App Store requerment for restore purchaises
        /// </summary>
        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // Transaction restore through the Apple extension runs only on iOS and macOS players;
            // the callback only logs the result flag.
            if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ||
                UnityEngine.Application.platform == RuntimePlatform.OSXPlayer)
            {
                Debug.Log("RestorePurchases started ...");

                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                apple.RestoreTransactions((result) =>
                {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + UnityEngine.Application.platform);
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");

            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            // Ads stay on unless the DisableAds product already has a receipt; First throws if the
            // config has no DisableAds entry.
            PlayerData.Instance.isNeedAds = !m_StoreController.products.WithID(PlayerData.inAppConfig.data
                .First(inApp => inApp.type == InAppConcretType.DisableAds).productId).hasReceipt;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
            // When the store cannot start, ads are switched off as well.
            PlayerData.Instance.isNeedAds = false;
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // The config entry is found by matching the purchased product's ID; an unknown ID
            // grants nothing but still raises onPurchaseComplete and returns Complete.
            var inApp = PlayerData.inAppConfig.data
                .FirstOrDefault(data => data.productId == args.purchasedProduct.definition.id);
            if (inApp != null)
            {
                switch (inApp.SectionType)
                {
                    case InAppSectionType.None:
                        break;
                    case InAppSectionType.Diamonds:
                        PlayerData.Instance.ChangeDiamond(inApp.amound, true);
                        break;
                    case InAppSectionType.Gold:
                        PlayerData.Instance.ChangeGold(inApp.amound, true);
                        break;
                    case InAppSectionType.Boxes:
                        break;
                    case InAppSectionType.Packs:
                        // Packs and SpecialOffer grant the same: 10 oil, amound gold, amoundSecond
                        // diamonds, and the configured boxes opened on the box screen.
                        PlayerData.Instance.ChangeOil(10, true);
                        PlayerData.Instance.ChangeGold(inApp.amound, true);
                        PlayerData.Instance.ChangeDiamond(inApp.amoundSecond, true);
                        MenuController.Instance.GuiController.FindScreenWithCast<ScreenOpenBox>().OpenBox(inApp.InAppPackBox.TypeBox, inApp.InAppPackBox.CountBox);
                        break;
                    case InAppSectionType.SpecialOffer:
                        PlayerData.Instance.ChangeOil(10, true);
                        PlayerData.Instance.ChangeGold(inApp.amound, true);
                        PlayerData.Instance.ChangeDiamond(inApp.amoundSecond, true);
                        MenuController.Instance.GuiController.FindScreenWithCast<ScreenOpenBox>().OpenBox(inApp.InAppPackBox.TypeBox, inApp.InAppPackBox.CountBox);
                        break;
                    case InAppSectionType.Ads:
                        PlayerData.Instance.isNeedAds = false;
                        break;
                    case InAppSectionType.CardDetail:
                        List<Card> cards = PlayerData.CardsConfig.CardsList.Where(card => card.CardType == CardTypeEnum.CardUpgrade).ToList();
                        // amoundSecond is split evenly over all upgrade cards by integer division:
                        // 100 across 3 cards gives 33 each, and the remaining 1 is not granted.
                        int countCards = inApp.amoundSecond / cards.Count();
                        foreach (var card in cards)
                        {
                            PlayerData.Instance.ChangeCountCard(card.NameCard, countCards, true);
                        }
                        break;
                    case InAppSectionType.Booster:
                        break;
                    case InAppSectionType.ExtraOilTank:
                        PlayerData.Instance.ChangeExtraOil(inApp.amound, true);
                        break;
                    default:
                        // This throw happens before Save and before onPurchaseComplete, so neither
                        // runs for an unlisted section type.
                        throw new ArgumentOutOfRangeException();
                }

                // Grants are persisted before the purchase is reported finished.
                PlayerData.Instance.Save();

                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }

            onPurchaseComplete?.Invoke();

            // Complete tells Unity IAP the purchase is fully processed, so it is not delivered
            // again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // Subscribers are notified before the failure is logged; the log uses the
            // store-specific ID.
            onPurchaseFailed?.Invoke();

            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }
    }
}

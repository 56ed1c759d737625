// Stand-in for the store of Unity IAP (UnityEngine.Purchasing): initializes at once with the
// products that the game registered, and answers every purchase unpaid (a purchase failure).
// Only test code may set StandInStore.TestPurchasesSucceed to have purchases go through.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.products);
            // Calls OnInitialized at once, before Initialize returns, with every registered
            // product; Unity IAP initializes asynchronously and can instead report
            // OnInitializeFailed.
            listener.OnInitialized(store, store);
        }
    }

    public class StandInStore : IStoreController, IExtensionProvider
    {
        internal const string StoreName = "GooglePlay";

        // Test code only: when true, a purchase goes through to ProcessPurchase instead of failing unpaid.
        public static bool TestPurchasesSucceed;

        private readonly IStoreListener listener;
        private int transactions;

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            // Each product gets the same price, 0.99 in USD, where Unity IAP fills the metadata
            // from the store's listing.
            products = new ProductCollection(definitions
                .Select(d => new Product(d, new ProductMetadata("USD", 0.99m))).ToList());
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            if (!TestPurchasesSucceed)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.transactionID = "stand-in-" + (++transactions);
            if (product.definition.type != ProductType.Consumable)
                product.receipt = "{\"Store\":\"" + StoreName + "\",\"TransactionID\":\"" + product.transactionID + "\"}";
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }
    }
}

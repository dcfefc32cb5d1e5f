// Stand-in for the store's set-up used by IapManager.cs and Purchaser.cs: the module that picks the
// device's store, the builder that lists the products, and Initialize, which opens the store.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        /// <summary>The store the device would use; it decides each product's store-specific id.</summary>
        internal readonly string storeName;

        private StandardPurchasingModule(string storeName)
        {
            this.storeName = storeName;
        }

        public static StandardPurchasingModule Instance()
        {
            return Instance(AndroidStore.GooglePlay);
        }

        public static StandardPurchasingModule Instance(AndroidStore androidStore)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.OSXPlayer:
                    return new StandardPurchasingModule(AppleAppStore.Name);
                case RuntimePlatform.Android:
                    return new StandardPurchasingModule(androidStore.ToString());
                default:
                    return new StandardPurchasingModule(StandInStore.Name);
            }
        }
    }

    public class ConfigurationBuilder
    {
        private readonly StandardPurchasingModule module;
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder(StandardPurchasingModule module)
        {
            this.module = module;
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder(module);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            return AddProduct(id, type, null);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.RemoveAll(p => p.id == id);
            string storeId = storeIDs == null ? id : storeIDs.IdFor(module.storeName, id);
            products.Add(new ProductDefinition(id, storeId, type));
            return this;
        }
    }

    public enum InitializationFailureReason { NoProductsAvailable }

    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : class;
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        /// <summary>The store answers on the next frame, as a device store answers later.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.products);
            StoreAnswers.Later(() => {
                // Every configured product counts as available, since no store is asked; Unity IAP
                // drops products the store does not know and fails with NoProductsAvailable when
                // none are left.
                if (store.products.all.Length == 0)
                {
                    Debug.Log("Store: no products to sell");
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                Debug.Log("Store: open with " + store.products.all.Length + " products");
                listener.OnInitialized(store, store);
            });
        }
    }
}

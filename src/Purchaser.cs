/*
 * Sets up in-app purchasing with one non-consumable product and one subscription, and passes
 * purchase requests on to the store. Initialization is asynchronous: InitializePurchasing hands
 * the product list to UnityPurchasing, and BuyNonConsumable, BuySubscription and RestorePurchases
 * act only after OnInitialized has stored the controller and extension provider. Until then they
 * log and return. The store reports back through ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string kProductIDNonConsumable = "nonconsumable";

    public static string kProductIDSubscription = "subscription";

    /// <summary>
    /// Store-specific IDs for the subscription, mapped below to the App Store and Google Play,
    /// while the non-consumable uses its generic ID on every store.
    /// </summary>
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Static, so the controller stored by OnInitialized is shared by every Purchaser instance and
    /// outlives scene loads, and Start skips initialization once it is set.
    /// </summary>
    private static IStoreController m_StoreController;

    private static IExtensionProvider m_StoreExtensionProvider;

    private static Action<bool> dt;

    void Start()
    {
        if (m_StoreController == null)
        {
            this.InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Returns early once OnInitialized has stored both store objects, so
        // UnityPurchasing.Initialize is not called again.
        if (this.IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs
        {
            { kProductNameAppleSubscription, AppleAppStore.Name },
            { kProductNameGooglePlaySubscription, GooglePlay.Name},
        });

        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyNonConsumable()
    {
        this.BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }


    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A product the store did not return, or one it marks unavailable, is not bought, and
            // the request is only logged.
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


    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is requested only on iOS and macOS, and on other platforms such as Android it
        // only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");


            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // The callback reports only whether the restore ran, and restored purchases themselves
            // come back through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Compares the product ID ordinally: only the subscription logs PASS, while the
        // non-consumable and any other ID log FAIL.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every product, which tells the store the transaction is
        // finished so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}

/*
 * Runs in-app subscription purchasing through Unity IAP and keeps the app's premium flag in step
 * with what the store reports. Start launches a coroutine that retries store initialization every
 * 15 seconds. Once OnInitialized has stored the static controller and extension references, the
 * same loop checks receipts once and calls PremiumWasBought or PremiumWasCanceled when the saved
 * VIP flag disagrees with them. BuyProductID and RestorePurchases start store operations that
 * answer through ProcessPurchase or OnPurchaseFailed, which validate receipts, report the sale to
 * analytics and Kochava, and hide the loading screen. Several methods read the static controller,
 * so they depend on initialization having finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DG.Tweening;
using PaintCraft.Controllers;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPManager : Singleton<IAPManager>, IStoreListener
{

    /// <summary>
    /// Static, so the reference is shared by every instance. It stays null until OnInitialized
    /// runs, and IsInitialized requires it and the extension provider to be set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Loaded in InitializePurchasing and used there only to list the product ids registered with
    /// the builder.
    /// </summary>
    private ProductCatalog catalog;

    /// <summary>
    /// When true, Start does not begin the init loop. Purchasing then never initializes, and
    /// BuyProductID and RestorePurchases only log failures.
    /// </summary>
    public bool disablePurchasingForTesting = false;

    /// <summary>
    /// Base store ids for the three tiers. ProcessPurchase reads analytics names from these
    /// products, so each must be present in the catalog.
    /// </summary>
    public const string kProductIDSubscription1 = "week01";
    public const string kProductIDSubscription2 = "month01";
    public const string kProductIDSubscription3 = "year01";

    /// <summary>
    /// ProcessPurchase treats each parent id as the same tier as its base and child ids.
    /// OnInitialized caches only the child ids.
    /// </summary>
    public const string kProductAmazonIDSubscriptionParent1 = "premium.weekly";
    public const string kProductAmazonIDSubscriptionParent2 = "premium.monthly";
    public const string kProductAmazonIDSubscriptionParent3 = "premium.yearly";

    public const string kProductAmazonIDSubscriptionChild1 = "premium.weekly.01";
    public const string kProductAmazonIDSubscriptionChild2 = "premium.monthly.01";
    public const string kProductAmazonIDSubscriptionChild3 = "premium.yearly.01";

    /// <summary>
    /// Seconds between passes of IAPInitLoop, both while initialization is retried and after it has
    /// succeeded.
    /// </summary>
    static float checkTimeOutInSec = 15;

    /// <summary>
    /// Cached by OnInitialized and null before it runs. A lookup may also return null when the
    /// catalog lacks that id.
    /// </summary>
    private Product iap01;
    private Product iap02;
    private Product iap03;
    private Product iapAmazon01;
    private Product iapAmazon02;
    private Product iapAmazon03;

    public Product Iap01 { get { return iap01; } }
    public Product Iap02 { get { return iap02; } }
    public Product Iap03 { get { return iap03; } }
    public Product IapAmazon01 { get { return iapAmazon01; } }
    public Product IapAmazon02 { get { return iapAmazon02; } }
    public Product IapAmazon03 { get { return iapAmazon03; } }

    private static Action<bool> restoreCallback;
    private static Dictionary<string,int> rightShiftOrders;
    private static Dictionary<string,int> leftShiftOrders;

    /// <summary>
    /// "__Internal" binds to native code linked into the app binary rather than to a separate
    /// library.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "_getReceipt")]
    private static extern string _getReceipt();

    // Самое главное - подписка активна или нет
    public bool SubscriptionIsActive()
    {

        // Returns true at the first product that has a receipt passing ReceiptIsValid, so one
        // valid subscription of any tier is enough. It dereferences m_StoreController and needs
        // initialization first.
        foreach (Product p in m_StoreController.products.all)
        {

            GooglePurchaseData googleData = new GooglePurchaseData(p.receipt);

            // hasReceipt is checked before validation, so products without receipts never reach
            // the validator.
            if (p.hasReceipt && ReceiptIsValid(p.receipt))
            {
                return true;
            }
        }
        return false;
    }

    // Проверка чека через CrossPlatformValidator. Магазины, которые валидатор не поддерживает, проверяются самим магазином.
    private static bool ReceiptIsValid(string receipt)
    {
        // The validator is built on each call from the tangle data and the bundle id. A receipt
        // counts as valid only when Validate returns without throwing.
        try
        {
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
            validator.Validate(receipt);
            return true;
        }
        catch (StoreNotSupportedException)
        {
            // Reached when the validator cannot handle the receipt's store. On Apple platforms,
            // and on Android targeting Google Play, that result is rejected. Elsewhere it is
            // accepted, so an Android build targeting the Amazon store returns true here.
            // Exceptions other than the two caught ones propagate to the caller.
            bool validatedStore = Application.platform == RuntimePlatform.IPhonePlayer ||
                                  Application.platform == RuntimePlatform.OSXPlayer ||
                                  (Application.platform == RuntimePlatform.Android &&
                                   Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.GooglePlay);
            return !validatedStore;
        }
        catch (IAPSecurityException)
        {
            // A receipt that fails signature or content checks counts as inactive.
            return false;
        }
    }

    void Start()
    {
        if (disablePurchasingForTesting == false)
        {
            // The coroutine never ends, so it runs for as long as this component stays enabled.
            StartCoroutine(IAPInitLoop());

        }
    }

    IEnumerator IAPInitLoop()
    {
        // While initialization is pending or has failed, each pass calls InitializePurchasing
        // again. After it succeeds, passes do nothing once PremiumChecked has been set.
        while (true)
        {
            if (!IsInitialized())
            {
                InitializePurchasing();
            }
            else
            {

                if (Singleton<AppManager>.Inst.PremiumChecked == false)
                {
                    // The flag is set before the check, so the receipt comparison runs once per
                    // AppManager state even if it then changes nothing.
                    Singleton<AppManager>.Inst.PremiumChecked = true;


                    // Reconciles the store with the saved flag. An active receipt with VIP off
                    // grants premium. No active receipt with VIP on revokes it. Matching states
                    // leave everything unchanged.
                    if (SubscriptionIsActive() && Singleton<AppManager>.Inst.AppState.IsVIPEnabled == false)
                    {
                        PremiumWasBought();
                    }

                    if (!SubscriptionIsActive() && Singleton<AppManager>.Inst.AppState.IsVIPEnabled == true)
                        PremiumWasCanceled();
                }
            }

            yield return new WaitForSeconds(checkTimeOutInSec);

        }
    }

    public void InitializePurchasing()
    {
        // Also guards against a second UnityPurchasing.Initialize call after the references are
        // set.
        if (IsInitialized())
            return;

        // The purchasing module is chosen from the app's target Android store, so the same build
        // can point at Google Play or the Amazon store.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(Singleton<AppManager>.Inst.AppState.TargetAndroidStore));
        Debug.Log(Singleton<AppManager>.Inst.AppState.TargetAndroidStore + " IAP store selected");

        // Load the product catalog.
        catalog = ProductCatalog.LoadDefaultCatalog();
        
        foreach (var item in catalog.allProducts)
        {
            // Every catalog entry is registered as a subscription, whatever type the catalog gives
            // it.
            builder.AddProduct(item.id, ProductType.Subscription);
        }

        // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed on
        // this object.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Both references are set together in OnInitialized, so either null means the store is not
    /// ready.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
                // The loading screen shown here is hidden by OnPurchaseFailed or by the rejecting
                // paths of ProcessPurchase. The accepted paths leave it up and reload the scene
                // instead.
                Singleton<LoadingScreen>.Inst.Show();
            }
            // Otherwise ...
            else
            {
                // Covers ids missing from the store controller and products the store reports as
                // unavailable. No loading screen is shown in this case.
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    //  Вызов restore для мака и ios.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");

            // Each path that ends without a store callback hides the loading screen here, since no
            // ProcessPurchase will follow to do it.
            Singleton<LoadingScreen>.Inst.Hide();

            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                if (result)
                {
                    // This does not mean anything was restored, 
                    // merely that the restoration process succeeded.
                    Debug.Log("Transactions restoration started - if success it calls ProcessPurchase method");
                }
                else
                {
                    // A failed restore produces no ProcessPurchase call, so the screen is hidden
                    // here.
                    Singleton<LoadingScreen>.Inst.Hide();

                    // Restoration failed.
                    Debug.Log("Restoration failed");
                }

            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);

            // On platforms other than iOS and macOS, no restore request is made and the screen is
            // hidden at once.
            Singleton<LoadingScreen>.Inst.Hide();
        }

    }



    /// <summary>
    /// Storing both references is what makes IsInitialized true. The next pass of IAPInitLoop then
    /// runs the premium check.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Caches the Product objects that the public properties return.
        iap01 = m_StoreController.products.WithID(kProductIDSubscription1);
        iap02 = m_StoreController.products.WithID(kProductIDSubscription2);
        iap03 = m_StoreController.products.WithID(kProductIDSubscription3);
        iapAmazon01 = m_StoreController.products.WithID(kProductAmazonIDSubscriptionChild1);
        iapAmazon02 = m_StoreController.products.WithID(kProductAmazonIDSubscriptionChild2);
        iapAmazon03 = m_StoreController.products.WithID(kProductAmazonIDSubscriptionChild3);
    }


    /// <summary>
    /// Only logs the reason. The references stay null, so IAPInitLoop tries to initialize again on
    /// its next pass.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("ProcessPurchaseStarted");
        Debug.Log("e.purchasedProduct.definition : " + e.purchasedProduct.definition.id);


        // The purchase is accepted only if some product has a valid receipt and this purchase's
        // own receipt also validates. Otherwise it returns Complete without granting premium, so
        // the transaction is finished rather than kept pending.
        if (SubscriptionIsActive() == false || !ReceiptIsValid(e.purchasedProduct.receipt))
        {
            Debug.Log("IAP error : No receipt with active subscription for this purchase!");
            Singleton<LoadingScreen>.Inst.Hide();

            return PurchaseProcessingResult.Complete;
        }

        // Builds an analytics tag from popup order and split-test version. With PremiumIsSecond
        // true and a version of 3, it gives "premium_is_second3".
        string premiumIsString = "premium_is_";

        if (Singleton<AnalyticsManager>.Inst.PremiumIsSecond)
            premiumIsString += "second";
        else
            premiumIsString += "first";

        premiumIsString += Singleton<AppManager>.Inst.AppState.PremiumPopupSplitTestVersion;

        Kochava.Event exchangeEvent = new Kochava.Event(Kochava.EventType.Purchase);

        // Each tier accepts its base, child and parent ids. The event name and "iap_name" always
        // use the base id's definition, so all three ids report under one name.
        if (e.purchasedProduct.definition.id == kProductIDSubscription1 || e.purchasedProduct.definition.id == kProductAmazonIDSubscriptionChild1 || e.purchasedProduct.definition.id == kProductAmazonIDSubscriptionParent1)
        {
            exchangeEvent.price = 2.99f;
            exchangeEvent.currency = "USD";
            exchangeEvent.name = m_StoreController.products.WithID(kProductIDSubscription1).definition.id;
            exchangeEvent.itemAddedFrom = premiumIsString;
            exchangeEvent.SetCustomValue("app_first_installed_version", Singleton<AppManager>.Inst.AppFirstInstalledVersion);

            AnalyticsWrapper.CustomEvent("transaction", new Dictionary<string, object>()
                {
                { "iap_name", m_StoreController.products.WithID(kProductIDSubscription1).definition.id },
                { "popup_is_second", Singleton<AnalyticsManager>.Inst.PremiumIsSecond },
                { "premium_popups_split_test_version", Singleton<AppManager>.Inst.AppState.PremiumPopupSplitTestVersion },
                });

            PremiumWasBought();
        }
        else if (e.purchasedProduct.definition.id == kProductIDSubscription2 || e.purchasedProduct.definition.id == kProductAmazonIDSubscriptionChild2 || e.purchasedProduct.definition.id == kProductAmazonIDSubscriptionParent2)
        {
            exchangeEvent.price = 7.99f;
            exchangeEvent.currency = "USD";
            exchangeEvent.name = m_StoreController.products.WithID(kProductIDSubscription2).definition.id;
            exchangeEvent.itemAddedFrom = premiumIsString;
            exchangeEvent.SetCustomValue("app_first_installed_version", Singleton<AppManager>.Inst.AppFirstInstalledVersion);

            AnalyticsWrapper.CustomEvent("transaction", new Dictionary<string, object>()
                {
                { "iap_name", m_StoreController.products.WithID(kProductIDSubscription2).definition.id },
                { "popup_is_second", Singleton<AnalyticsManager>.Inst.PremiumIsSecond },
                { "premium_popups_split_test_version", Singleton<AppManager>.Inst.AppState.PremiumPopupSplitTestVersion },
                });

            PremiumWasBought();
        }
        else if (e.purchasedProduct.definition.id == kProductIDSubscription3 || e.purchasedProduct.definition.id == kProductAmazonIDSubscriptionChild3 || e.purchasedProduct.definition.id == kProductAmazonIDSubscriptionParent3)
        {
            exchangeEvent.price = 39.99f;
            exchangeEvent.currency = "USD";
            exchangeEvent.name = m_StoreController.products.WithID(kProductIDSubscription3).definition.id;
            exchangeEvent.itemAddedFrom = premiumIsString;
            exchangeEvent.SetCustomValue("app_first_installed_version", Singleton<AppManager>.Inst.AppFirstInstalledVersion);

            AnalyticsWrapper.CustomEvent("transaction", new Dictionary<string, object>()
                {
                { "iap_name", m_StoreController.products.WithID(kProductIDSubscription3).definition.id },
                { "popup_is_second", Singleton<AnalyticsManager>.Inst.PremiumIsSecond },
                { "premium_popups_split_test_version", Singleton<AppManager>.Inst.AppState.PremiumPopupSplitTestVersion },
                });

            PremiumWasBought();
        }
        else
        {
            // An unmatched id hides the loading screen and does not grant premium. The event built
            // above is still sent below for Google Play with no price set.
            Debug.Log("IAP error: tried to buy item not presented! Check out store and app iap settings!");
            Singleton<LoadingScreen>.Inst.Hide();
        }



        // The first Kochava event is sent only on Android builds targeting Google Play. The Amazon
        // path sends its own event in the loop below.
        if (Application.platform == RuntimePlatform.Android && Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.GooglePlay)
            Kochava.Tracker.SendEvent(exchangeEvent);



        ////////// фишка подтверждения транзакции
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        // The receipt is validated again, and each IPurchaseReceipt it yields is logged and
        // reported. An IAPSecurityException here skips only this reporting. Premium has already
        // been granted above.
        try
        {
            IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);

            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }

            foreach (var productReceipt in result)
            {
                Kochava.Event exchangeEvent2 = new Kochava.Event(Kochava.EventType.Purchase);
                // Uses the same tier mapping as above, so each validated receipt sends another
                // "transaction" analytics event in addition to the one already sent.
                switch (productReceipt.productID.ToString())
                {
                    case kProductIDSubscription1:
                    case kProductAmazonIDSubscriptionChild1:
                    case kProductAmazonIDSubscriptionParent1:
                        exchangeEvent2.price = 2.99f;
                        exchangeEvent2.currency = "USD";
                        exchangeEvent2.name = m_StoreController.products.WithID(kProductIDSubscription1).definition.id;
                        exchangeEvent2.itemAddedFrom = premiumIsString;
                        exchangeEvent2.SetCustomValue("app_first_installed_version", Singleton<AppManager>.Inst.AppFirstInstalledVersion);

                        AnalyticsWrapper.CustomEvent("transaction", new Dictionary<string, object>()
                            {
                            { "iap_name", m_StoreController.products.WithID(kProductIDSubscription1).definition.id },
                            { "popup_is_second", Singleton<AnalyticsManager>.Inst.PremiumIsSecond },
                            { "premium_popups_split_test_version", Singleton<AppManager>.Inst.AppState.PremiumPopupSplitTestVersion },
                            });
                        break;
                    case kProductIDSubscription2:
                    case kProductAmazonIDSubscriptionChild2:
                    case kProductAmazonIDSubscriptionParent2:
                        exchangeEvent2.price = 7.99f;
                        exchangeEvent2.currency = "USD";
                        exchangeEvent2.name = m_StoreController.products.WithID(kProductIDSubscription2).definition.id;
                        exchangeEvent2.itemAddedFrom = premiumIsString;
                        exchangeEvent2.SetCustomValue("app_first_installed_version", Singleton<AppManager>.Inst.AppFirstInstalledVersion);

                        AnalyticsWrapper.CustomEvent("transaction", new Dictionary<string, object>()
                            {
                            { "iap_name", m_StoreController.products.WithID(kProductIDSubscription2).definition.id },
                            { "popup_is_second", Singleton<AnalyticsManager>.Inst.PremiumIsSecond },
                            { "premium_popups_split_test_version", Singleton<AppManager>.Inst.AppState.PremiumPopupSplitTestVersion },
                            });
                        break;
                    case kProductIDSubscription3:
                    case kProductAmazonIDSubscriptionChild3:
                    case kProductAmazonIDSubscriptionParent3:

                        exchangeEvent2.price = 39.99f;
                        exchangeEvent2.currency = "USD";
                        exchangeEvent2.name = m_StoreController.products.WithID(kProductIDSubscription3).definition.id;
                        exchangeEvent2.itemAddedFrom = premiumIsString;
                        exchangeEvent2.SetCustomValue("app_first_installed_version", Singleton<AppManager>.Inst.AppFirstInstalledVersion);

                        AnalyticsWrapper.CustomEvent("transaction", new Dictionary<string, object>()
                            {
                            { "iap_name", m_StoreController.products.WithID(kProductIDSubscription3).definition.id },
                            { "popup_is_second", Singleton<AnalyticsManager>.Inst.PremiumIsSecond },
                            { "premium_popups_split_test_version", Singleton<AppManager>.Inst.AppState.PremiumPopupSplitTestVersion },
                            });

                        break;
                    default:
                        Debug.Log("IAP error: tried to buy item not presented! Check out store and app iap settings!");
                        Singleton<LoadingScreen>.Inst.Hide();
                        break;
                }


                // The receipt is decoded as a JSON object with "Store" and "Payload" keys. A
                // missing key throws KeyNotFoundException, which the catch below does not handle.
                Dictionary<string, object> googlePurchase = (Dictionary<string, object>)UnityEngine.Purchasing.MiniJson.JsonDecode(e.purchasedProduct.receipt);
                if (null != googlePurchase)
                {
                    //Fetch the Store name.
                    string store = (string)googlePurchase["Store"];
                    //Fetch the Payload string.
                    string payload = (string)googlePurchase["Payload"];

                    // Only Android builds targeting the Amazon store decode the payload and send
                    // the second Kochava event, one per validated receipt.
                    if (Application.platform == RuntimePlatform.Android && Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.AmazonAppStore)
                    {
                        Dictionary<string, object> payloadObj = (Dictionary<string, object>)UnityEngine.Purchasing.MiniJson.JsonDecode(payload);
                        if (null != payloadObj)
                        {
                            // json
                            string signedData = (string)payloadObj["json"];
                            //Fetch signature
                            string signature = (string)payloadObj["signature"];
                            // Attaches the payload's "json" and "signature" fields to the event as
                            // the store receipt.
                            exchangeEvent2.setReceiptFromGooglePlayStore(signedData, signature);
                        }
                        Kochava.Tracker.SendEvent(exchangeEvent2);
                    }
                }
            }
        }


        catch (IAPSecurityException)
        {

            // Complete is returned even here, so the store will not deliver this transaction
            // again.
            Debug.Log("Invalid receipt or product id, not unlocking content");

        }
        /////////////////  конец фишки подтверждения

        return PurchaseProcessingResult.Complete;

    }

    /// <summary>
    /// Покупка купленна или устройство помотрелоо на покупку второй раз.
    /// </summary>
    public void PremiumWasBought()
    {
        // Pending drawing changes are written to disk first, because the scene is reloaded shortly
        // afterwards.
        if (CanvasController.Inst)
        {
            Singleton<CanvasController>.Inst.SaveChangesToDiskImmediately();
        }

        // Sets the in-memory flag and the persisted flag together, so the init loop's comparison
        // and later launches agree.
        Singleton<AppManager>.Inst.AppState.IsVIPEnabled = true;

        Singleton<PlayerPrefsManager>.Inst.SavePremiumStatus(true);

        // CancelInvoke clears any pending reload on this component, so repeated calls within half
        // a second, such as several restored products, reload the scene only once.
        CancelInvoke();
        Invoke("ReloadScene", 0.5f);
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it would silently stop the reload.
    /// </summary>
    void ReloadScene()
    {
        Singleton<SceneManagerCA>.Inst.ReloadScene();
    }

    /// <summary>
    /// Покупка отменена или истекла. Тоже проверяется.
    /// </summary>
    public void PremiumWasCanceled()
    {
        // Mirrors PremiumWasBought, but the scene reload is immediate and not debounced.
        if (CanvasController.Inst)
        {
            Singleton<CanvasController>.Inst.SaveChangesToDiskImmediately();
        }

        Singleton<AppManager>.Inst.AppState.IsVIPEnabled = false;

        Singleton<PlayerPrefsManager>.Inst.SavePremiumStatus(false);

        Singleton<SceneManagerCA>.Inst.ReloadScene();
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Hides the screen that BuyProductID showed. Nothing else changes, and premium state is
        // left as it was.
        Singleton<LoadingScreen>.Inst.Hide();

        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Unpacks a receipt nested as JSON inside JSON: the receipt's "Payload" string holds an object
    /// whose "json" string holds the purchase details.
    /// </summary>
    private class GooglePurchaseData
    {
        public string inAppPurchaseData;
        public string inAppDataSignature;

        public GooglePurchaseJson json;

        public GooglePurchaseData(string receipt)
        {
            // Any parse failure is caught. The two strings become empty and json keeps its default
            // value, so construction does not throw on bad input.
            try
            {
                // JsonUtility matches JSON keys to field names exactly, so the struct fields below
                // must keep the key spelling, including the capital in "Payload".
                GooglePurchaseReceipt purrec = JsonUtility.FromJson<GooglePurchaseReceipt>(receipt);
                GooglePurchasePayload payload = JsonUtility.FromJson<GooglePurchasePayload>(purrec.Payload);
                GooglePurchaseJson googleJson = JsonUtility.FromJson<GooglePurchaseJson>(payload.json);
                inAppPurchaseData = payload.json;
                inAppDataSignature = payload.signature;
                json = googleJson;
            }
            catch
            {
                Debug.Log("Could not parse receipt: " + receipt);
                inAppPurchaseData = string.Empty;
                inAppDataSignature = string.Empty;
            }
        }

        [Serializable]
        struct GooglePurchasePayload
        {
            public string json;
            public string signature;
        }

        [Serializable]
        struct GooglePurchaseReceipt
        {
            public string Payload;
        }

        [Serializable]
        public struct GooglePurchaseJson
        {
            /// <summary>
            /// Every field is a string, so numeric or boolean values in the JSON are left at their
            /// defaults.
            /// </summary>
            public string autoRenewing;
            public string orderId;
            public string packageName;
            public string productId;
            public string purchaseTime;
            public string purchaseState;
            public string developerPayload;
            public string purchaseToken;
        }

    }

}

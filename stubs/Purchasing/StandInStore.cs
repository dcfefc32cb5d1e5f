// Stand-in for the device's store behind IapManager.cs and Purchaser.cs. No payment can be made
// here, so every purchase answers unpaid (payment declined) unless a test approved it beforehand
// through TestStore. An approved purchase is owned from then on (for this process) and gets a
// receipt of this store, which is neither Google Play nor Apple.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal const string Name = "StandInStore";

        /// <summary>Receipts of the owned products, by product id.</summary>
        private static readonly Dictionary<string, string> owned = new Dictionary<string, string>();
        internal static bool approveNext;
        private static readonly JsonSerializerOptions plainJson = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly IStoreListener listener;
        private readonly ProductCollection collection;

        internal StandInStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            collection = new ProductCollection(definitions.Select(d => new Product(d)));
        }

        public ProductCollection products
        {
            get { return collection; }
        }

        internal static string ReceiptOf(string productId)
        {
            string receipt;
            return owned.TryGetValue(productId, out receipt) ? receipt : null;
        }

        internal static void Reset()
        {
            owned.Clear();
            approveNext = false;
            StoreAnswers.Clear();
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null || !collection.all.Contains(product))
            {
                Debug.Log("Store: no such product to buy");
                if (product != null)
                {
                    StoreAnswers.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                }
                return;
            }
            bool approved = approveNext;
            approveNext = false;
            StoreAnswers.Later(() => {
                if (!approved)
                {
                    Debug.Log("Store: purchase of " + product.definition.id + " declined (not paid)");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                owned[product.definition.id] = MakeReceipt(product);
                Debug.Log("Store: " + product.definition.id + " bought");
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }

        /// <summary>The unified receipt: the store's name, the transaction and the store's own payload.</summary>
        private static string MakeReceipt(Product product)
        {
            string transaction = Guid.NewGuid().ToString("N");
            var payload = new Dictionary<string, object> {
                { "productId", product.definition.storeSpecificId },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
                { "transactionId", transaction },
            };
            var receipt = new Dictionary<string, object> {
                { "Store", Name },
                { "TransactionID", transaction },
                { "Payload", JsonSerializer.Serialize(payload, plainJson) },
            };
            return JsonSerializer.Serialize(receipt, plainJson);
        }

        public T GetExtension<T>() where T : class
        {
            return this as T;
        }

        /// <summary>Says the restore ran, then hands every owned product to ProcessPurchase again.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            StoreAnswers.Later(() => {
                Debug.Log("Store: restoring " + collection.all.Count(p => p.hasReceipt) + " owned products");
                callback(true);
                foreach (Product product in collection.all.Where(p => p.hasReceipt))
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            });
        }
    }

    /// <summary>Runs the store's answers on the next frame, from a hidden object that survives scene loads.</summary>
    internal class StoreAnswers : MonoBehaviour
    {
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static StoreAnswers runner;

        internal static void Later(Action answer)
        {
            pending.Enqueue(answer);
            if (runner == null)
            {
                var holder = new GameObject("StoreAnswers");
                DontDestroyOnLoad(holder);
                runner = holder.AddComponent<StoreAnswers>();
            }
        }

        internal static void Clear()
        {
            pending.Clear();
        }

        private void Update()
        {
            // Answers queued while these run wait for the next frame.
            for (int count = pending.Count; count > 0 && pending.Count > 0; count--)
            {
                pending.Dequeue()();
            }
        }
    }
}

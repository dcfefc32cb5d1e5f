// Stand-in for the store's product catalog read by IapManager.cs: the products listed in
// Resources/IAPProductCatalog.json beside the binaries ({"products": [{"id": ..., "type": ...}]}).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class ProductCatalogItem
    {
        public string id;
        public ProductType type = ProductType.Consumable;
    }

    public class ProductCatalog
    {
        public readonly List<ProductCatalogItem> allProducts = new List<ProductCatalogItem>();

        /// <summary>The catalog file's products; an empty catalog when the file is missing or unreadable.</summary>
        public static ProductCatalog LoadDefaultCatalog()
        {
            var catalog = new ProductCatalog();
            // Read as a plain file under the program's folder; Unity IAP loads the catalog as the
            // TextAsset IAPProductCatalog through Resources instead.
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "IAPProductCatalog.json");
            var root = File.Exists(path) ? MiniJson.JsonDecode(File.ReadAllText(path)) as Dictionary<string, object> : null;
            object products;
            if (root == null || !root.TryGetValue("products", out products) || !(products is List<object>))
            {
                Debug.LogWarning("Store: no product catalog at " + path);
                return catalog;
            }
            foreach (var entry in ((List<object>)products).OfType<Dictionary<string, object>>())
            {
                object id, type;
                if (!entry.TryGetValue("id", out id) || !(id is string))
                {
                    continue;
                }
                var item = new ProductCatalogItem { id = (string)id };
                ProductType parsed;
                if (entry.TryGetValue("type", out type) && Enum.TryParse(type as string, out parsed))
                {
                    item.type = parsed;
                }
                catalog.allProducts.Add(item);
            }
            return catalog;
        }
    }
}

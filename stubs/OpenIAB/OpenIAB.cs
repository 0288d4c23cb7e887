// Stand-in for the OpenIAB billing plug-in (namespace OnePF). There is no store here, so it always
// answers unpaid: purchaseProduct raises purchaseFailedEvent, and nothing in this file ever raises
// purchaseSucceededEvent. The events are plain static delegate fields so that a test can raise one.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING,
        VERIFY_SKUS,
        VERIFY_ONLY_KNOWN
    }

    public enum SearchStrategy
    {
        INSTALLER,
        BEST_FIT,
        INSTALLER_THEN_BEST_FIT
    }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
        public SearchStrategy storeSearchStrategy;
    }

    public class Inventory
    {
    }

    public class Purchase
    {
        public Purchase(string sku)
        {
            Sku = sku;
        }

        public string Sku { get; private set; }

        public override string ToString()
        {
            return "Purchase(" + Sku + ")";
        }
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class OpenIAB
    {
        public const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;

        /// <summary>
        /// The plug-in records the store-specific SKU for later purchases; this stub keeps nothing.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku)
        {
        }

        /// <summary>
        /// Only logs: neither billingSupportedEvent nor billingNotSupportedEvent is raised here,
        /// while the plug-in reports its setup through one of them.
        /// </summary>
        public static void init(Options options)
        {
            UnityEngine.Debug.Log("OpenIAB: init (no store available here)");
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            UnityEngine.Debug.Log("OpenIAB: purchaseProduct " + sku);
            Action<int, string> failed = OpenIABEventManager.purchaseFailedEvent;
            if (failed != null)
            {
                failed(BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE, "The store is not available here; " + sku + " was not bought.");
            }
        }

        /// <summary>
        /// Raises consumePurchaseSucceededEvent at once, inside the call, where the plug-in answers
        /// only after the store does.
        /// </summary>
        public static void consumeProduct(Purchase purchase)
        {
            UnityEngine.Debug.Log("OpenIAB: consumeProduct " + purchase);
            Action<Purchase> consumed = OpenIABEventManager.consumePurchaseSucceededEvent;
            if (consumed != null)
            {
                consumed(purchase);
            }
        }
    }
}

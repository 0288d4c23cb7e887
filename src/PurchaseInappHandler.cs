/*
 * Sells six coin packs through OpenIAB on the Google store and credits coins when a purchase
 * succeeds. Start keeps a single persistent instance, hooks the billing events, maps each SKU and
 * starts billing. Purchase opens the store flow. When the success event arrives, the handler
 * consumes the purchase and calls successpurchase, which adds the pack's coins to GameData and
 * notifies the shop listener. The other billing events only log.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;



public class PurchaseInappHandler : MonoBehaviour
{
    static PurchaseInappHandler mInstance = null;
    /// <summary>
    /// Coin amounts per pack, in the same order as the SKUs in successpurchase: index 0 is the 099
    /// pack and index 5 is the 4999 pack.
    /// </summary>
    static int[] shopCoinAmount = { 5000, 18000, 40000, 62000, 190000, 350000};

    /// <summary>
    /// This listener is optional. It is set through setShopcoinListner and called only after coins
    /// are credited; a null listener is skipped.
    /// </summary>
    listener.shopcoinsListener shoplistener;
    float timecallshowinter;
    public void setShopcoinListner(listener.shopcoinsListener shop)
    {
        shoplistener = shop;
    }

    public static PurchaseInappHandler Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<PurchaseInappHandler>();
            }

            return mInstance;
        }
    }

    void Start()
    {

        //################ INAPP ############
        if (mInstance)
        {
            Destroy(gameObject);
            return;
        }

        mInstance = this;
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        // Each SKU maps to the same name on the Google store; Purchase and successpurchase use
        // these exact strings.
        OpenIAB.mapSku("diving_product_pelsarex_099", OpenIAB_Android.STORE_GOOGLE, "diving_product_pelsarex_099");
        OpenIAB.mapSku("diving_product_pelsarex_299", OpenIAB_Android.STORE_GOOGLE, "diving_product_pelsarex_299");
        OpenIAB.mapSku("diving_product_pelsarex_599", OpenIAB_Android.STORE_GOOGLE, "diving_product_pelsarex_599");
        OpenIAB.mapSku("diving_product_pelsarex_999", OpenIAB_Android.STORE_GOOGLE, "diving_product_pelsarex_999");
        OpenIAB.mapSku("diving_product_pelsarex_2999", OpenIAB_Android.STORE_GOOGLE, "diving_product_pelsarex_2999");
        OpenIAB.mapSku("diving_product_pelsarex_4999", OpenIAB_Android.STORE_GOOGLE, "diving_product_pelsarex_4999");

        InitBilling();
        DontDestroyOnLoad(gameObject);
    }


    public void InitBilling()
    {
        string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        // Google is the only preferred and available store, keyed by the public key above.
        // Inventory is not checked at startup, and both timeouts are in milliseconds.
        Options options = new Options
        {
            checkInventoryTimeoutMs = 20000,
            discoveryTimeoutMs = 10000,
            checkInventory = false,
			verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
            prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
            availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
            storeKeys = new Dictionary<string, string>
            {
                { OpenIAB_Android.STORE_GOOGLE, base64EncodedPublicKey }
            },
            storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
        };

        OpenIAB.init(options);
    }

    public void Purchase(string namesku)
    {
       // The payload is empty. The result comes back later through purchaseSucceededEvent or
       // purchaseFailedEvent, not as a return value.
       OpenIAB.purchaseProduct(namesku, string.Empty);

    }
    private void successpurchase(string Sku) {
        // An unknown SKU matches no case and keeps this default, which credits 5000 coins. For
        // example, "diving_product_pelsarex_999" selects index 3 and adds 62000.
        int gold = shopCoinAmount[0];
        switch (Sku)
        {
            case "diving_product_pelsarex_099":
                gold = shopCoinAmount[0];
                break;
            case "diving_product_pelsarex_299":
                gold = shopCoinAmount[1];
                break;
            case "diving_product_pelsarex_599":
                gold = shopCoinAmount[2];
                break;
            case "diving_product_pelsarex_999":
                gold = shopCoinAmount[3];
                break;
            case "diving_product_pelsarex_2999":
                gold = shopCoinAmount[4];
                break;
            case "diving_product_pelsarex_4999":
                gold = shopCoinAmount[5];
                break;
        }
        GameData.instance.PlayerCoin += gold;
        if(shoplistener != null)
        {
            shoplistener.onSuccessPurchase();
        }
    }

    private void billingSupportedEvent() {
        Debug.Log("billingSupportedEvent");
    }
    private void billingNotSupportedEvent(string error) {
        Debug.Log("billingNotSupportedEvent: " + error);
    }
    private void queryInventorySucceededEvent(Inventory inventory) {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
    }
    private void queryInventoryFailedEvent(string error) {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }
    private void purchaseSucceededEvent(Purchase purchase) {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        // Consuming the purchase lets the same pack be bought again. Coins are credited right
        // after this call rather than in consumePurchaseSucceededEvent.
        OpenIAB.consumeProduct(purchase);
        successpurchase(purchase.Sku);
    }
    private void purchaseFailedEvent(int errorCode, string errorMessage) {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
    }
    private void consumePurchaseSucceededEvent(Purchase purchase) {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        

    }
    private void consumePurchaseFailedEvent(string error) {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }
}

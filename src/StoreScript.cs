/*
 * Connects the scene to Google in-app billing through the Prime31 plugin. OnEnable initializes
 * billing and attaches a handler to each billing manager event, and OnDisable detaches the same
 * handlers. Callers start a purchase with PurchaseProduct or a restore with RestoreProduct, and
 * the results arrive later through the event handlers. When a result matches the ad-free product
 * id, the handlers raise SuccessfullPurchase_Event with that id. Other outcomes are only logged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System;

public class StoreScript : MonoBehaviour {

    /// <summary>
    /// Product ids accepted by queryInventorySucceededEvent; Start fills it with the single key
    /// "unlock_all".
    /// </summary>
    private Hashtable table;
    private bool showUnlockAllButton;
    private bool enableGUI = true;
    void OnEnable()
    {
        // Billing is initialized with AdNetworkID_Android.INAPP_ID before the handlers are
        // attached and before any purchase or query call.
        GoogleIAB.init(AdNetworkID_Android.INAPP_ID);
        // Listen to all events for illustration purposes
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }
    /// <summary>
    /// Raised with the product id when a purchase or an owned inventory item matches the ad-free
    /// id; it is null with no subscribers, so every raise checks it first.
    /// </summary>
    public event Action<string> SuccessfullPurchase_Event;
    void Start () {
        table = new Hashtable();
        table.Add("unlock_all", -1);
    }

  
    /// <summary>
    /// Mirrors OnEnable, because the manager events are static and would otherwise keep calling
    /// this object after it is disabled.
    /// </summary>
    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

    }

    #region Event listeners

    void billingSupportedEvent()
    {
        Debug.Log(" *** billingSupportedEvent");
    }
    void billingNotSupportedEvent(string error)
    {
        Debug.Log(" *** billingNotSupportedEvent  " + error);
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("  ***  queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);
        for (int i =0;i<purchases.Count;i++)
        {
            // A purchase is reported only when its id is a key in table and also equals the
            // ad-free id; other owned items are only logged above.
            if((table.Contains(purchases[i].productId))&&(purchases[i].productId==AdNetworkID_Android.AD_FREE_INAPP_ID))
            {
                if(SuccessfullPurchase_Event!=null)
                {
                    SuccessfullPurchase_Event(purchases[i].productId);
                }
            }
        }
    }
    void queryInventoryFailedEvent(string error)
    {
        Debug.Log(" *** queryInventoryFailedEvent  " + error);
    }

    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log(" *** purchaseCompleteAwaitingVerificationEvent. purchaseData  " + purchaseData + ", signature  " + signature);
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log(" ***---- purchaseSucceededEvent  " + purchase);
        // Trim removes surrounding whitespace from the returned id before the comparison;
        // purchases of any other id are only logged.
        if(purchase.productId.Trim()==AdNetworkID_Android.AD_FREE_INAPP_ID)
        {
            if(SuccessfullPurchase_Event!=null)
            {
                SuccessfullPurchase_Event(purchase.productId);
            }
        }
      
    }


    void purchaseFailedEvent(string error)
    {
        Debug.Log(" *** purchaseFailedEvent  " + error);
    }


    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log(" ***----- consumePurchaseSucceededEvent  " + purchase);
    }
    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log(" *** consumePurchaseFailedEvent  " + error);
    }

    #endregion

    /// <summary>
    /// Opens the store purchase flow; the outcome comes back later through purchaseSucceededEvent
    /// or purchaseFailedEvent.
    /// </summary>
    public void PurchaseProduct(string sku)
    {
        GoogleIAB.purchaseProduct(sku);
    }

    public void RestoreProduct()
    {
        // Queries only the ad-free id; owned items arrive through queryInventorySucceededEvent,
        // and failures arrive through queryInventoryFailedEvent.
        GoogleIAB.queryInventory(new string[] { AdNetworkID_Android.AD_FREE_INAPP_ID });
    }

    void MarkAppAdFree()
    {
    }

    /// <summary>
    /// Sets weapon1 through weapon4 and unlock_all to 1, then saves PlayerPrefs so the values are
    /// written to disk right away.
    /// </summary>
    void UnlockAll()
    {

        for (int i = 1; i <= 4;i++)
        {
            PlayerPrefs.SetInt("weapon" + i, 1);
        }
       

        PlayerPrefs.SetInt("unlock_all", 1);
        PlayerPrefs.Save();
    }

    public bool isInternetConnected()
    {
        // True for LAN/Wi-Fi or carrier data reachability, and false for NotReachable.
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
        Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }
}

// Stand-in for the Google billing plug-in (namespace Prime31), not rebuilt. It answers unpaid:
// a purchase fails and the inventory is empty, unless a test's own call marks a product paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31 {
public class GooglePurchase {
    public string productId;
    public override string ToString() { return "GooglePurchase " + productId; }
}

public class GoogleSkuInfo {
    public string productId;
}

public static class Utils {
    public static void logObject(object obj) { Debug.Log(obj is System.Collections.IEnumerable list ? string.Join(", ", list.Cast<object>()) : obj); }
}

public static class GoogleIABManager {
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
    internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
    internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
}

public static class GoogleIAB {
    private static readonly HashSet<string> paid = new HashSet<string>();

    // Tests only: marks a product paid, or unpaid again
    public static void SetPaidForTesting(string sku, bool isPaid) {
        if (isPaid) paid.Add(sku); else paid.Remove(sku);
    }

    /// <summary>
    /// This stub ignores the key and raises billingSupportedEvent at once inside the call; the
    /// plug-in answers later, from the store.
    /// </summary>
    public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }

    public static void purchaseProduct(string sku) {
        // Succeeds or fails at once by the paid set alone, where the plug-in first shows the
        // store's purchase flow.
        if (paid.Contains(sku)) GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
        else GoogleIABManager.PurchaseFailed("not paid: " + sku);
    }

    public static void queryInventory(string[] skus) {
        GoogleIABManager.QueryInventorySucceeded(skus.Where(paid.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
            skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
    }
}
}

//Stand-in for the Google Play billing plugin. It answers unpaid: a purchase succeeds
//only when a test's own call has set GoogleIAB.purchasesSucceed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
    public string productId;

    public override string ToString()
    {
        return productId;
    }
}

public class GoogleSkuInfo
{
    public string productId;
}

public static class GoogleIAB
{
    public static bool purchasesSucceed;
    //the purchases the user owns
    public static List<GooglePurchase> purchases = new List<GooglePurchase>();

    /// <summary>
    /// init only logs; the Prime31 plugin answers init by raising billingSupportedEvent or
    /// billingNotSupportedEvent, and nothing here raises either.
    /// </summary>
    public static void init(string key)
    {
        Debug.Log("GoogleIAB.init");
    }
    /// <summary>
    /// The purchase settles before this call returns, with no store dialog, unlike the plugin's
    /// asynchronous Play flow.
    /// </summary>
    public static void purchaseProduct(string sku)
    {
        GoogleIABManager.Purchase(sku);
    }
    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.QueryInventory(skus);
    }
}

public static class GoogleIABManager
{
    public static event System.Action billingSupportedEvent;
    public static event System.Action<string> billingNotSupportedEvent;
    public static event System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event System.Action<string> queryInventoryFailedEvent;
    public static event System.Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event System.Action<GooglePurchase> purchaseSucceededEvent;
    public static event System.Action<string> purchaseFailedEvent;
    public static event System.Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event System.Action<string> consumePurchaseFailedEvent;

    internal static void Purchase(string sku)
    {
        if (!GoogleIAB.purchasesSucceed)
        {
            purchaseFailedEvent?.Invoke("unpaid: " + sku);
            return;
        }
        GooglePurchase purchase = new GooglePurchase { productId = sku };
        GoogleIAB.purchases.Add(purchase);
        purchaseSucceededEvent?.Invoke(purchase);
    }
    internal static void QueryInventory(string[] skus)
    {
        queryInventorySucceededEvent?.Invoke(GoogleIAB.purchases.Where(p => skus.Contains(p.productId)).ToList(),
            skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(string.Join(", ", ((System.Collections.IEnumerable)obj).Cast<object>()));
        }
    }
}

// Stand-in for the Google Play in-app billing plug-in (GoogleIAB): a billing service is not rebuilt.
// It answers unpaid: every purchase fails with a not-paid error. The store's result calls
// (purchaseSucceeded, purchaseFailed, purchaseCancelled) are public so that a test can answer.
using System;
using UnityEngine;

public static class GoogleIAB
{
    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<string> purchaseCancelledEvent;

    public static void init(string publicKey) => Debug.Log("GoogleIAB: billing started");
    public static void queryInventory(string[] skus) => Debug.Log($"GoogleIAB: inventory asked for {string.Join(", ", skus)}");
    public static void consumeProduct(string sku) => Debug.Log($"GoogleIAB: consume {sku}");

    public static void purchaseProduct(string sku)
    {
        Debug.Log($"GoogleIAB: purchase {sku}");
        purchaseFailed("Purchase failed: the payment was not made.");
    }

    public static void purchaseSucceeded(string sku) => purchaseSucceededEvent?.Invoke(sku);
    public static void purchaseFailed(string error) => purchaseFailedEvent?.Invoke(error);
    public static void purchaseCancelled(string error) => purchaseCancelledEvent?.Invoke(error);
}

/*
 * Listens to the billing plug-in's purchase results while enabled and hands them on to
 * PurchaseScript: a purchase that went through or failed stops the loading with a message and
 * a success flag, one the buyer cancelled is reported as cancelled.
 */
using UnityEngine;

public class GoogleIABEventListener : MonoBehaviour
{
    public delegate void StopLoadingDelegate(string message, bool success);
    public delegate void PurchaseCancelDelegate();

    public static event StopLoadingDelegate StopLoadingListner;
    public static event PurchaseCancelDelegate PurchaseCancelListner;

    void OnEnable()
    {
        GoogleIAB.purchaseSucceededEvent += purchaseSucceeded;
        GoogleIAB.purchaseFailedEvent += purchaseFailed;
        GoogleIAB.purchaseCancelledEvent += purchaseCancelled;
    }

    void OnDisable()
    {
        GoogleIAB.purchaseSucceededEvent -= purchaseSucceeded;
        GoogleIAB.purchaseFailedEvent -= purchaseFailed;
        GoogleIAB.purchaseCancelledEvent -= purchaseCancelled;
    }

    void purchaseSucceeded(string productId)
    {
        Debug.Log("purchaseSucceeded: " + productId);
        if (StopLoadingListner != null)
            StopLoadingListner(productId, true);
    }

    void purchaseFailed(string error)
    {
        Debug.Log("purchaseFailed: " + error);
        if (StopLoadingListner != null)
            StopLoadingListner(error, false);
    }

    void purchaseCancelled(string error)
    {
        Debug.Log("purchaseCancelled: " + error);
        if (PurchaseCancelListner != null)
            PurchaseCancelListner();
    }
}

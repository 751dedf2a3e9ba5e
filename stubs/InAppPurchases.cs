// Stand-in for the store's in-app purchases, which can't be had here. It answers unpaid: a purchase
// comes back cancelled and a restore finds nothing, unless a test's own call put the ID in bought.
using System.Collections.Generic;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string Id);
    void PurchaseCanceled(string Id);
}

public class PELDERIXInAppPurchases : MonoBehaviour
{
    public class SKU
    {
        public string ID;
    }

    // Remove ads first, unlock all second.
    public SKU[] SKUS;

    public static readonly HashSet<string> bought = new HashSet<string>();

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("Store: buying " + id);
        if (bought.Contains(id))
            listener.PurchaseSuccessful(id);
        else
            listener.PurchaseCanceled(id);
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        Debug.Log("Store: restoring " + bought.Count + " purchases");
        foreach (string id in bought)
            listener.PurchaseSuccessful(id);
    }
}

using System;
using UnityEngine;

/// <summary>
/// Sells the in-app products through the store's billing. Slot 0 of currentInApps removes ads
/// and slot 1 unlocks all levels.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour
{
    public static InAppPurchaseManager inAppManager;

    public InApp[] currentInApps;
    private string buyingId;

    public delegate void onPurchaseSucessFull();
    public static event onPurchaseSucessFull PurchaseSucessFull;

    void Awake ()
    {
        inAppManager = this;
    }

    /* Remembers the product being bought; listeners hear of it only when it is paid */
    public void BuyProduct (string temp)
    {
        buyingId = temp;

        if (Billing.purchase(temp) && PurchaseSucessFull != null)
        {
            PurchaseSucessFull();
        }
    }

    public string getBuyingId ()
    {
        return buyingId;
    }

    [Serializable]
    public class InApp
    {
        public string inAppID;
    }
}

/*
 * Start initializes the Soomla store with a SoomlaTest built from purchaseIDs and subscribes
 * handlers to its purchase and error events. Each handler logs to the console and appends to
 * eventLog. Only OnMarketPurchase changes game state: it grants ad removal when the purchased item
 * id equals purchaseIDs[0].
 */
using System.Collections.Generic;
using Soomla;
using UnityEngine;
using Soomla.Store;

public class SoomlaFoo : MonoBehaviour {

    public string[] purchaseIDs;

    /// <summary>
    /// Entries are added directly after the "&lt;nothing&gt;" text, with no separator between them.
    /// </summary>
    private string eventLog = "<nothing>";

void Start() 
{
        Debug.Log("Initialize Soomla Foo Purchase Items No-" + purchaseIDs.Length);
        // purchaseIDs needs at least one id, because OnMarketPurchase reads purchaseIDs[0] and an
        // empty array throws there.
        SoomlaStore.Initialize(new SoomlaTest(purchaseIDs));

        StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased += OnItemPurchased;
        StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
}

public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi)
{
    Debug.Log ("OnMarketPurchaseStarted: " + pvi.ItemId);
    eventLog = eventLog + "OnMarketPurchaseStarted: " + pvi.ItemId;
}

public void OnItemPurchaseStarted(PurchasableVirtualItem pvi)
{
    Debug.Log ("OnItemPurchaseStarted: " + pvi.ItemId);
    eventLog = eventLog + "OnItemPurchaseStarted: " + pvi.ItemId;
}

public void OnMarketPurchase(PurchasableVirtualItem pvi, string item, Dictionary<string, string> parameters)
{
    Debug.Log ("OnMarketPurchase: " + pvi.ItemId);
    Debug.Log("Remove Ads Purchased Successfully !");

    // Ids other than the first are only logged and recorded in eventLog.
    if (pvi.ItemId == purchaseIDs[0])
    {
        Debug.Log("Remove Ads Purchased Successfully !");
        // Only the first grant hides the banner; later purchase events for the same item leave
        // RemoveAds at 1, which MainMenu and LevelManager check before showing ads.
        if (Preferences.Instance.RemoveAds == 0)
        {
            Preferences.Instance.RemoveAds = 1;
            ConsoliAds.Instance.HideBanner();
        }
    }

        eventLog = eventLog + "OnMarketPurchase: " + pvi.ItemId;
}

public void OnItemPurchased(PurchasableVirtualItem pvi, string item) 
{
    Debug.Log ("OnItemPurchased: " + pvi.ItemId);
    eventLog = eventLog + "OnItemPurchased: " + pvi.ItemId;
}

public void OnStoreControllerInitialized() 
{
    Debug.Log ("OnStoreControllerInitialized");
    eventLog += "OnStoreControllerInitialized";
}

public void OnUnexpectedErrorInStore(string err) 
{
    Debug.Log ("OnUnexpectedErrorInStore" + err);
    // Store errors are only logged and recorded, with no change to game state.
    eventLog = eventLog + "OnUnexpectedErrorInStore" + err;
}

}

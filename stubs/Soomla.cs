// Stand-in for the Soomla store (billing). It answers unpaid: buying an item starts its purchase and
// never completes it, restoring finds nothing, and an unknown item is an error event. Only a test's
// own call raises OnMarketPurchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public class PurchasableVirtualItem
    {
        public string ItemId;

        public PurchasableVirtualItem(string itemId) { ItemId = itemId; }
    }

    public interface IStoreAssets
    {
        PurchasableVirtualItem[] GetGoods();
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static Action<string> OnUnexpectedErrorInStore = delegate { };
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;

        public static void Initialize(IStoreAssets storeAssets) { assets = storeAssets; }

        public static void RestoreTransactions() => Debug.Log("RestoreTransactions: no purchases to restore");
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = Array.Find(SoomlaStore.assets.GetGoods(), good => good.ItemId == itemId);
            if (item == null)
            {
                StoreEvents.OnUnexpectedErrorInStore("unknown item " + itemId);
                return;
            }
            StoreEvents.OnItemPurchaseStarted(item);
            StoreEvents.OnMarketPurchaseStarted(item);
        }
    }
}

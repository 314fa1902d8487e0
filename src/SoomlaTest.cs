using System;
using Soomla.Store;

// The store's assets: one good for each purchase ID.
public class SoomlaTest : IStoreAssets
{
    public static PurchasableVirtualItem[] goods;

    public SoomlaTest(string[] purchaseIDs)
    {
        goods = Array.ConvertAll(purchaseIDs, id => new PurchasableVirtualItem(id));
    }

    public PurchasableVirtualItem[] GetGoods()
    {
        return goods;
    }
}

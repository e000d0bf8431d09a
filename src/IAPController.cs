/*
 * Sets up in-app purchases through the store library and reflects the no-ads item in the GUI and
 * the ad controller.
 */
using Soomla.Store;
using System.Collections.Generic;
using UnityEngine;

public static class IAPController
{
    public static bool NoAdsPurchased
    {
        get
        {
            // The item counts as owned when its inventory balance is above zero.
            return StoreInventory.GetItemBalance(StoreAssets.NO_ADS.ItemId) > 0;
        }
    }

    public static void Start()
    {
        // Subscribed before Initialize, so the handler is in place even if the event fires during
        // that call.
        StoreEvents.OnSoomlaStoreInitialized += IAPController.OnSoomlaStoreInitialized;
        SoomlaStore.Initialize(new StoreAssets());
        StoreEvents.OnMarketPurchase += IAPController.OnMarketPurchase;
    }

    private static void OnSoomlaStoreInitialized()
    {
        if (!IAPController.NoAdsPurchased)
        {
            MonoSingleton<GUIController>.Instance.SetPurchaseButtons(true);
        }
    }

    private static void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        // Runs for every market purchase event: it hides the purchase buttons and turns ads off.
        MonoSingleton<GUIController>.Instance.SetPurchaseButtons(false);
        AdsController.OnNoAds();
    }

    public static void NoAds()
    {
        StoreInventory.BuyItem(StoreAssets.NO_ADS.ItemId);
    }

    public static void RestoreTransactions()
    {
        if (!SoomlaStore.TransactionsAlreadyRestored())
        {
            SoomlaStore.RestoreTransactions();
        }
    }
}

// Stand-in for the Soomla store SDK (plain; no billing on this machine): it answers unpaid. Every
// balance is 0, a purchase does not go through and a restore restores nothing. Nothing here can
// switch it to paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets { }

    public class PurchasableVirtualItem
    {
        public string ItemId;
        public PurchasableVirtualItem(string itemId) { ItemId = itemId; }
    }

    public static class StoreEvents
    {
        public delegate void Action();
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            Debug.Log("Store: initialized");
            StoreEvents.OnSoomlaStoreInitialized();
        }

        public static bool TransactionsAlreadyRestored() => false;
        public static void RestoreTransactions() { Debug.Log("Store: nothing to restore"); }
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId) => 0;
        public static void BuyItem(string itemId) { Debug.Log("Store: purchase of " + itemId + " not completed (no billing here)"); }
    }
}

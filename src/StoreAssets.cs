using Soomla.Store;

/// <summary>
/// The game's store catalogue: one item, the no-ads purchase.
/// </summary>
public class StoreAssets : IStoreAssets
{
    public static PurchasableVirtualItem NO_ADS = new PurchasableVirtualItem("no_ads");
}

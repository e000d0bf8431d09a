/*
 * Internal promotion contract: LoadCampaign takes a URL, two events report the result, and Show
 * displays it.
 */
namespace Telbetor.Internal
{
    internal interface IPromotion
    {
        event PromotionDelegate PromotionLoaded;
        event PromotionCodeDelegate PromotionFailedToLoad;

        void LoadCampaign(string url);

        bool IsLoaded();

        bool HasPromotion();

        void Show();
    }
}

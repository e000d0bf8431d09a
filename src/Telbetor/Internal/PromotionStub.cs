/*
 * Promotion backend without native code: LoadCampaign marks it loaded and raises PromotionLoaded
 * at once, inside the call. HasPromotion mirrors IsLoaded, Show does nothing, and the failure
 * event is never raised.
 */
using UnityEngine;

namespace Telbetor.Internal
{
    internal class PromotionStub : IPromotion
    {
        private readonly Promotion _parent;

        private bool _isLoaded;

        public PromotionStub(Promotion parent)
        {
            _parent = parent;
        }

        public event PromotionDelegate PromotionLoaded;
        public event PromotionCodeDelegate PromotionFailedToLoad;

        void IPromotion.LoadCampaign(string url)
        {
            _isLoaded = true;
            if (PromotionLoaded != null) PromotionLoaded.Invoke(_parent);
        }

        bool IPromotion.IsLoaded()
        {
            return _isLoaded;
        }

        bool IPromotion.HasPromotion()
        {
            return _isLoaded;
        }

        void IPromotion.Show()
        {
            
        }
    }
}

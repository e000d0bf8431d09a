using UnityEngine;
using Telbetor.Internal;

namespace Telbetor
{
    public class Promotion
    {
        private readonly IPromotion _concretePromotion;

        public Promotion()
        {
            // Android & Stub
#if UNITY_ANDROID && !UNITY_EDITOR
            _concretePromotion = new PromotionAndroid(this);
#endif

            if (_concretePromotion == null)
            {
                _concretePromotion = new PromotionStub(this);
            }
        }

        public event PromotionDelegate PromotionLoaded
        {
            add { _concretePromotion.PromotionLoaded += value; }
            remove { _concretePromotion.PromotionLoaded -= value; }
        }

        public event PromotionCodeDelegate PromotionFailedToLoad
        {
            add { _concretePromotion.PromotionFailedToLoad += value; }
            remove { _concretePromotion.PromotionFailedToLoad -= value; }
        }

        public void LoadCampaign(string url)
        {
            _concretePromotion.LoadCampaign(url);
        }

        public bool IsLoaded()
        {
            return _concretePromotion.IsLoaded();
        }

        public bool HasPromotion()
        {
            return _concretePromotion.HasPromotion();
        }

        public void Show()
        {
            _concretePromotion.Show();

        }
    }
}

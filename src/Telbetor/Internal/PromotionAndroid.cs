/*
 * Android backend of the promotion wrapper: it binds a Java promotion object to the current Unity
 * activity and forwards its listener callbacks as C# events. The constructor fetches the activity,
 * constructs the Java object with it and registers a proxy listener. LoadCampaign and Show are
 * posted to the activity's UI thread, while HasPromotion and IsLoaded query the Java object
 * directly.
 */
using UnityEngine;


namespace Telbetor.Internal
{
    internal class PromotionAndroid : IPromotion
    {
        private readonly AndroidJavaObject _androidPromotionObject;
        private readonly AndroidJavaObject _androidActivity;
        /// <summary>
        /// The public Promotion wrapper, passed as the sender of both events.
        /// </summary>
        private readonly Promotion _parent;

        public PromotionAndroid(Promotion parent)
        {
            _parent = parent;

            _androidActivity = AndroidJavaHelper.GetStaticField("com.unity3d.player.UnityPlayer", "currentActivity");
            _androidPromotionObject = AndroidJavaHelper.ConstructObject("com.telbetor.promotion.Promotion", _androidActivity);
            _androidPromotionObject.CallMethod("setListener", new PromotionCallback(this));
        }

        public event PromotionDelegate PromotionLoaded;
        public event PromotionCodeDelegate PromotionFailedToLoad;

        bool IPromotion.HasPromotion()
        {
            return _androidPromotionObject.CallMethod<bool>("hasPromotion");
        }

        bool IPromotion.IsLoaded()
        {
            return _androidPromotionObject.CallMethod<bool>("isLoaded");
        }

        void IPromotion.LoadCampaign(string url)
        {
            // runOnUiThread only queues the work on the Android UI thread, so this call does not
            // wait for loading.
            _androidActivity.CallMethod("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                _androidPromotionObject.CallMethod("loadCampaign", url);
            }));
        }

        void IPromotion.Show()
        {
            _androidActivity.CallMethod("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                _androidPromotionObject.CallMethod("show");
            }));
        }

        private class PromotionCallback : AndroidJavaProxy
        {
            private readonly PromotionAndroid _parent;

            /// <summary>
            /// Implements the named Java listener interface; calls are dispatched to the methods
            /// below by name, so those names must match the Java ones.
            /// </summary>
            public PromotionCallback(PromotionAndroid parent) : base("com.telbetor.promotion.Promotion$Listener")
            {
                _parent = parent;
            }

            void onPromotionLoaded(AndroidJavaObject androidPromotionObject)
            {
                if (_parent.PromotionLoaded != null) _parent.PromotionLoaded(_parent._parent);
            }

            void onPromotionFailedToLoad(AndroidJavaObject androidPromotionObject, int code)
            {
                if (_parent.PromotionFailedToLoad != null) _parent.PromotionFailedToLoad(_parent._parent, code);
            }
        }
    }
}

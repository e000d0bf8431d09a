/*
 * Requests a promotion interstitial and shows it once loaded. RequestTelbetorPromo creates the
 * promotion, subscribes both handlers and starts loading. Whichever handler runs first
 * unsubscribes both and drops the reference.
 */
using Telbetor;
using UnityEngine;

public class TelbetorPromoAndroid : MonoBehaviour
{
    public static int showCount;

    private static Promotion _promotion;

    public static void RequestTelbetorPromo()
    {
        // The request is skipped whenever showCount is nonzero, which it is after the first call.
        if (TelbetorPromoAndroid.showCount != 0)
        {
            return;
        }
        // Raised before loading starts, so a repeat call during loading returns early.
        TelbetorPromoAndroid.showCount++;
        TelbetorPromoAndroid._promotion = new Promotion();
        TelbetorPromoAndroid._promotion.PromotionLoaded += TelbetorPromoAndroid.OnPromotionLoaded;
        TelbetorPromoAndroid._promotion.PromotionFailedToLoad += TelbetorPromoAndroid.OnPromotionFailedToLoad;
        TelbetorPromoAndroid._promotion.LoadCampaign("http://promo.example/iphone/pushnotification/interstitiel_android.php?app=hophophop");
    }

    private static void OnPromotionLoaded(Promotion promotion)
    {
        TelbetorPromoAndroid.ShowPromotionMessage("OnPromotionLoaded", false);
        if (promotion.HasPromotion())
        {
            // With the non-Android backend, this handler runs inside LoadCampaign and Show does
            // nothing.
            promotion.Show();
        }
        else
        {
            TelbetorPromoAndroid.ShowPromotionMessage("No promotion to show", true);
        }
        if (TelbetorPromoAndroid._promotion != null)
        {
            TelbetorPromoAndroid._promotion.PromotionLoaded -= TelbetorPromoAndroid.OnPromotionLoaded;
            TelbetorPromoAndroid._promotion.PromotionFailedToLoad -= TelbetorPromoAndroid.OnPromotionFailedToLoad;
        }
        TelbetorPromoAndroid._promotion = null;
    }

    private static void OnPromotionFailedToLoad(Promotion promotion, int code)
    {
        // A failure only logs the error; the request is not retried because showCount stays at 1.
        TelbetorPromoAndroid.ShowPromotionMessage("OnPromotionFailedToLoad", true);
        if (TelbetorPromoAndroid._promotion != null)
        {
            TelbetorPromoAndroid._promotion.PromotionLoaded -= TelbetorPromoAndroid.OnPromotionLoaded;
            TelbetorPromoAndroid._promotion.PromotionFailedToLoad -= TelbetorPromoAndroid.OnPromotionFailedToLoad;
        }
        TelbetorPromoAndroid._promotion = null;
    }

    private static void ShowPromotionMessage(string message, bool isError = false)
    {
        if (isError)
        {
            Debug.LogError(message);
        }
        else
        {
            Debug.Log(message);
        }
    }
}

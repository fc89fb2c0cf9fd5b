/*
 * Mirrors the purchase handler as internal hooks: FireIsValidPurchase asks whether an sku is
 * handled, and FireOnInAppPurchaseFinished forwards the finished result.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// In app purchase listener interface for integration with Google Mobile Ads SDK for Android.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(string sku);
    }
}

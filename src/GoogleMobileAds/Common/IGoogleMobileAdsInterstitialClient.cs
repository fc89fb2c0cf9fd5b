/*
 * Defines the interstitial lifecycle a platform client provides: create for an ad unit, load a
 * request, report whether it is loaded, show it and destroy it.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface with the native GoogleMobileAds plugin for android describing the interstitial ad
    /// functions supported via UnityPlayerProxy.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        /// <summary>
        /// Takes the listener whose Fire methods receive purchase callbacks, together with the
        /// Android public key string.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}

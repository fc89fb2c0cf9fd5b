/*
 * Lists the callbacks an ad raises over its life: load success, or failure with a message, then
 * opening, closing, closed and leaving the app.
 */
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Ad listener interface for integration with Google Mobile Ads SDK for Android.
    /// </summary>
    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();
        void FireAdClosed();

        void FireAdLeftApplication();
    }
}

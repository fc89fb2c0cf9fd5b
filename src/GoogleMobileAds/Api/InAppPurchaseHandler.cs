/*
 * Declares both sides of an in-app purchase exchange. A handler answers IsValidPurchase for each
 * sku, and only for the skus it accepts does it later get OnInAppPurchaseFinished with a result
 * object. That result exposes the product id and FinishPurchase, which the handler calls once the
 * purchase is consumed or acknowledged.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes the in app purchase and tells the Google Mobile Ads SDK that the purchase is
        /// completed and ad can now be attributed. This should be called after the consumer is
        /// consumed or the transaction is acknowledged.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product id for this purchase.
        /// </summary>
        string ProductId
        {
            get;
        }
    }

    /// <summary>
    /// AndroidPublicKey gives the same kind of string that the interstitial client's
    /// SetInAppPurchaseParams takes as its key argument.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called when an in-app purchase that {@link InAppPurchaseHandler} handles has finished.
        /// </summary>
        /// <param name="result">The purchase result for this in app purchase.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called if {@link InAppPurchaseHandler} handles this sku. If true, the SDK will call
        /// onInAppPurchaseFinished when the purchase has finished. If false is returned,
        /// onInAppPurchaseFinished will not be called.
        /// </summary>
        /// <param name="sku">The sku of the in app purchase.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the base64 encoded ECB public key portion of the key pair for your application from
        /// Play Store.
        /// </summary>
        string AndroidPublicKey
        {
            get;
        }
    }
}

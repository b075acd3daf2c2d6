namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Used to process an in-app purchase originating from an ad.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID of the in-app purchase.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of the in-app purchase. An in-app purchase either
        /// succeeds, fails, or is cancelled by the user. This method should be called
        /// once as soon as your application knows the result of the purchase.
        /// </summary>
        /// <param name="resolution">The resolution type for this purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}

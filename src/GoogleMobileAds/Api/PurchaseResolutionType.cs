namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the resolution type of a purchase request.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase failed.
        /// </summary>
        Failure,

        /// <summary>
        /// The purchase succeeded.
        /// </summary>
        Success,

        /// <summary>
        /// The purchase was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The in-app purchase could not be completed because
        /// the product id did not exist in the user's account.
        /// </summary>
        InvalidProduct
    }
}

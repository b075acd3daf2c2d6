namespace GoogleMobileAds.Api
{
    /// <summary>
    /// For custom in-app purchase processing.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in-app purchase.
        /// </summary>
        /// <param name="purchase">In-app purchase request.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handles in-app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID of the purchase.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }

        /// <summary>
        /// Records the final result of the in-app purchase (i.e. that it is successful and
        /// that the item has been given to the user).
        ///
        /// A user's in-app purchase will succeed if one of the following is true:
        /// - You are able to deliver the item without processing any of the result:
        ///   callback bytes, such as the purchase signature.
        /// - You have processed the result callback bytes and have successfully delivered
        ///   the item. For how to process the result callback bytes, please refer to this
        ///   example we have in our GitHub repository,
        ///   https://github.com/googleads/googleads-mobile-plugin-unity
        ///
        /// The success of the purchase is determined by whether or not this method is called.
        /// It must be called in all scenarios where the user has successfully received the
        /// item.
        ///
        /// Note: This only applies to in-app purchases that are triggered by ads. In-app
        /// purchases that you surface in your own UI require you to call this method within
        /// iabHelper.HandlePurchaseResult.
        /// </summary>
        void FinishPurchase();
    }
}

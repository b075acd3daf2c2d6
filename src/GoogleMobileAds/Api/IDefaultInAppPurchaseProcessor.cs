#if UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// For custom in-app purchase processing.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in-app purchase from outs in the Unity plugin. The Unity plugin
        /// returns the purchase result in raw byte format.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Returns whether or not the purchase is valid
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Android custom public key
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
#endif

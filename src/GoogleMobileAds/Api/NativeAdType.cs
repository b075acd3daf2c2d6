namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native custom format type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Template Ad.
        /// </summary>
        CustomTemplate
    }
}

namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// Specifies the types of native ads an adloader will load.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// Set to true to request an ad loader for a templated ad.
        /// </summary>
        public bool customTemplateAd;
        /// <summary>
        /// Further native ad types the loader may request, besides custom templates.
        /// </summary>
        public bool appInstallAd;
        public bool contentAd;
    }
}

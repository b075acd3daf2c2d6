namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // This interface defines the messages that are exchanged between Unity's C# code and the plugin.
    // Each platform that supports ad loader should have a class that implements this interface such
    // as IOSAdLoaderClient or AndroidAdLoaderClient. All methods must be implemented unless
    // otherwise specified as "optional". Any event marked as "optional" will not be called and
    // doesn't need to be implemented. An empty subscription of the event should appear in the
    // Client otherwise.
    internal interface IAdLoaderClient
    {
        // This event is called when the ad loader failed to load an ad.
        //
        // This event passes an error code and message.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This event is called when a custom native template ad is loaded.
        event EventHandler<CustomNativeEventArgs> onCustomNativeTemplateAdLoaded;

        // Loads an ad using the provided ad request.
        void LoadAd(AdRequest request);
    }
}

namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // This interface defines the messages that are exchanged between Unity's C# code and the plugin.
    // Each platform that supports banner ads should have a class that implements this interface,
    // such as IOSBannerClient and AndroidBannerClient. All methods must be implemented unless
    // otherwise specified as "optional". Any event marked as "optional" will not be called and
    // doesn't need to be implemented.  An empty subscription of the event should appear in the
    // Client otherwise.
    internal interface IBannerClient
    {
        // Optional. This event is called when an ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // Optional. This event is called when an ad request failed.
        //
        // This event passes an error code and message
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Optional. This event is called when the ad is opening an overlay that covers the
        // screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Optional. This event is called when a user is returning to the application after
        // touching an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Optional. This event is called when a user has left the app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view with the specified ad size.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad using the provided ad request.
        void LoadAd(AdRequest request);

        // Shows the banner view.
        void ShowBannerView();

        // Hides the banner view.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}

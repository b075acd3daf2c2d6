namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    // This interface defines the messages that are exchanged between Unity's C# code and the plugin.
    // Each platform that supports native custom template ad should have a class that implements
    // this interface such as IOSCustomNativeTemplateClient. All methods must be implemented unless
    // otherwise specified as "optional". Any event marked as "optional" will not be called and
    // doesn't need to be implemented.
    internal interface ICustomNativeTemplateClient
    {
        // Returns the asset ID string.
        string GetTemplateId();

        // Returns the byte array for the image asset specified by key.
        byte[] GetImageByteArray(string key);

        // Returns a list of strings with the available asset names.
        List<string> GetAvailableAssetNames();

        // Returns the string value of the asset specified by the given key.
        string GetText(string key);

        // Performs a click on the custom native ad for the given asset name.
        void PerformClick(string assetName);

        // Records impression for the custom native template ad.
        void RecordImpression();
    }
}

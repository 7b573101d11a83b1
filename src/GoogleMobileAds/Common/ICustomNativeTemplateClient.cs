using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // CustomNativeTemplateClient defines a custom native template ad.
    public interface ICustomNativeTemplateClient
    {
        // Get the ID of the ad's corresponding Custom Native Template.
        string GetTemplateId();

        // Get image from native ad as a byte array.
        byte[] GetImageByteArray(string key);

        // Get a list of assests' name corresponding with the ICustomNativeTemplateClient
        // in String form. (For Unity purpose)
        List<string> GetAvailableAssetNames();

        // Get specified string as asset.
        string GetText(string key);

        // Signals the Custom Native Template client to perform click event.
        void PerformClick(string assetName);

        // Signals the Custom Native Template client that impression on view.
        void RecordImpression();
    }
}

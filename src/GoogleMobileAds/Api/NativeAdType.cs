namespace GoogleMobileAds.Api
{
    // Describes the native ad format type
    public enum NativeAdType
    {
        // Native Ad Template with Custom fields such as Attribution Icon.
        CustomTemplate
    }
}

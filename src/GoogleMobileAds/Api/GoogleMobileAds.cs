namespace GoogleMobileAds.Api
{
    /// <summary>
    /// NotReady is first, so an unset AdapterState reads as NotReady.
    /// </summary>
    public enum AdapterState
    {
        NotReady,
        Ready
    };

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    public enum NativeAdType
    {
        // Ad created using a custom template.
        CustomTemplate
    };
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Unknown is 0, so an unset Gender field reads as Unknown.
    /// </summary>
    public enum Gender
    {
        // These values are defined by the Google Mobile Ads SDK.
        Unknown,
        Male,
        Female
    }
}

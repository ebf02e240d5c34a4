namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Order sets the integer values: Top is 0 and Center is 6.
    /// </summary>
    public enum AdPosition
    {
        // These values are defined by the Google Mobile Ads SDK.
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}

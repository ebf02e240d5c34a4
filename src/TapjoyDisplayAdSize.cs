using System.ComponentModel;

/// <summary>
/// Each Description holds the size as text; SIZE_320X50 is 0 and the default.
/// </summary>
public enum TapjoyDisplayAdSize
{
    #region Enumeration
    /// <summary>
    /// Indicates that the size of the ad is 320x50 pixels.
    /// </summary>
    [Description("320x50")]
    SIZE_320X50,

    /// <summary>
    /// Indicates that the size of the ad is 640x100 pixels.
    /// </summary>
    [Description("640x100")]
    SIZE_640X100,

    /// <summary>
    /// Indicates that the size of the ad is 768x90 pixels.
    /// </summary>
    [Description("768x90")]
    SIZE_768X90
    #endregion
}

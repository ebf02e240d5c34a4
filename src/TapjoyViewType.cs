/// <summary>
/// Specifies the Tapjoy view type
/// </summary>
public enum TapjoyViewType
{	
	/// <summary>
	/// Tapjoy Virtual Currency Offerwall.
	/// </summary>
	OFFERWALL,
	
	/// <summary>
	/// Tapjoy Direct Integration Full Screen Ad
	/// </summary>
	FULL_SCREEN_AD,
	
	/// <summary>
	/// Tapjoy Direct Video Ad.
	/// </summary>
	VIDEO_AD,
	
}

namespace ChartboostSDK{
public enum CBStatusBarBehavior{ //Android and WP specific
	Ignore = 0, //Make status bar appear on top of Unity
	RespectButtons = 1, //Respect status bar, but allow interaction with the bar buttons
	Respect = 2 //Respect status bar and block bar buttons
}


/// <summary>
/// Any unrecognised error code falls into Internal rather than a new member.
/// </summary>
public enum CBClickError{ //CBImpressionError.ClickError gives you this error detail
//CBImpression will also describe occurence of aggregate impressions
	
	UriInvalid = 0, //The click uri was invalid
	UriUnrecognized = 1, //The click uri was unrecognisable
	AgeGateFailure = 2, //Age gate failed
	Internal = 3 //Internal error - will be caused by unrecognisable error codes
}

/// <summary>
/// Numbering starts at 1, so a zero default is not a defined member.
/// </summary>
public enum CBLevelType{ //type for storing level progression information
	HIGHEST_LEVEL_REACHED = 1,	
	CURRENT_AREA = 2,
	CHARACTER_LEVEL = 3,
	OTHER_SEQUENTIAL = 4,
	OTHER_NONSEQUENTIAL = 5,
}


}

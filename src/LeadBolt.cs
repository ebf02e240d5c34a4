/*
 * Holds ad section ids as static strings, so other code can read them without creating an
 * instance.
 */
using UnityEngine;

public class LeadBolt
{
	public static string adInterstitial = "YOUR_INTERSTITIAL_SECTION_ID"; // Full screen 
	public static string adAlert = "YOUR_ALERT_SECTION_ID"; // full screen alert
    public static string adAppWall = "YOUR_APPWALL_SECTION_ID";
	public static string adAudio = "YOUR_AUDIO_SECTION_ID";
}

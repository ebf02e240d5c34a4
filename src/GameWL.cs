using UnityEngine;

/// <summary>
/// One cross-promotion entry of the list AdsWL reads: a button (adtype 0) shown on the screens
/// flagged, or a full-screen ad (adtype 1) shown every showinterval seconds, showcount times.
/// </summary>
public class GameWL {
	public int adtype;
	public bool bMenuShow;
	public bool bExitShow;
	public bool bPlayShow;
	public bool bStoreShow;
	public Texture2D texture;
	public float showinterval;
	public int showcount;
	public int hasShowCount;
	// A web link (http...) or the store package to open when tapped.
	public string package;
	// Where the image is fetched from, and the file it is kept in.
	public string img;
	public string filename;
}

using UnityEngine;

/// <summary>
/// GUI scaling: xScale is the screen's width over the 800 px the GUI is laid out for.
/// </summary>
public class AdjustGui {
	public static float xScale = Screen.width / 800f;
}

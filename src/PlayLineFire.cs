using UnityEngine;

/// <summary>
/// The radar mini-map of the play screen: its size and its bottom-right corner, in the play GUI's
/// local units.
/// </summary>
public class PlayLineFire {
	public static float xDistance = 100f;
	public static float yDistance = 100f;
	public static Vector3 mapRBPos = new Vector3(350f, -190f, 2.109206f);
}

using UnityEngine;

/// <summary>
/// Plays the clips GangsterCS asks for. A death clip marks the gangster dead.
/// </summary>
public class GangsterAnimNew : MonoBehaviour {
	public bool bDeath = false;

	public void playAnimByName(string name) {
		animation.Play(name);
		if (System.Enum.IsDefined(typeof(DIECS), name)) {
			bDeath = true;
		}
	}
}

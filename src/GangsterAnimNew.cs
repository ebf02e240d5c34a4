using UnityEngine;

/// <summary>
/// Plays the clips GangsterCS asks for. A death clip marks the gangster dead; when a reload clip
/// ends, "ReloadComplete" goes back to the gangster.
/// </summary>
public class GangsterAnimNew : MonoBehaviour {
	public bool bDeath = false;
	string reloadClip = null;

	void Update () {
		if (reloadClip != null && !animation.IsPlaying(reloadClip)) {
			reloadClip = null;
			SendMessage("ReloadComplete");
		}
	}

	public void playAnimByName(string name) {
		animation.Play(name);
		string clip = name.Replace("_m", "");
		reloadClip = System.Enum.IsDefined(typeof(RELOADCS), clip) ? name : null;
		if (System.Enum.IsDefined(typeof(DIECS), clip)) {
			bDeath = true;
		}
	}
}

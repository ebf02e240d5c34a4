using UnityEngine;

/// <summary>
/// A zombie's animation state; bDeath is set once it dies.
/// </summary>
public class ZombieAnim : MonoBehaviour {
	public bool bDeath = false;
}

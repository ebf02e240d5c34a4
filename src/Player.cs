using UnityEngine;

/// <summary>
/// The player on "_Player".
/// </summary>
public class Player : MonoBehaviour {
	public static bool bGameOver = false;
	public static float lifeValue = 100f;
	public static float ShootingInterval = 0.1f;
}

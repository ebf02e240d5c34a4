/// <summary>
/// Touch input: lSize is the size of a touch, set from the equipped gloves.
/// </summary>
public class FingerEvent {
	public static float lSize = 15f;
}

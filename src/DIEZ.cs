using UnityEngine;

/// <summary>
/// Names three death variants after None, the zero and default value.
/// </summary>
public enum DIEZ
{
	None,
	death1,
	death2,
	death3
}

using UnityEngine;

/// <summary>
/// Names two death variants after None, which as zero is the default.
/// </summary>
public enum DIESS
{
	None,
	death1,
	death2
}

/*
 * Names one idle variant; None is zero, so unset values read None.
 */
using UnityEngine;

public enum IDLESS
{
	None,
	idle
}

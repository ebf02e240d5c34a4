/*
 * Names one death variant; None is zero, so unset values read None.
 */
using UnityEngine;

public enum DIEB
{
	None,
	death1
}

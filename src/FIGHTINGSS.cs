/*
 * Names three shoot variants; None is zero, so unset values read None.
 */
using UnityEngine;

public enum FIGHTINGSS
{
	None,
	shoot1,
	shoot2,
	shoot3
}

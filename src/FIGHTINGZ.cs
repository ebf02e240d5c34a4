/*
 * Names three skill variants and shoot1; None is the zero default.
 */
using UnityEngine;

public enum FIGHTINGZ
{
	None,
	walkskill,
	runskill,
	refskill,
	shoot1
}

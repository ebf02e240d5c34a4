/*
 * Names walk and run variants; None is zero, the default value.
 */
using UnityEngine;

public enum FINDINGDESTROYOBJSS
{
	None,
	walk,
	run
}

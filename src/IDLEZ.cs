/*
 * Names two idle variants after None, which as zero is the default.
 */
using UnityEngine;

public enum IDLEZ
{
	None,
	idle1,
	idle2
}

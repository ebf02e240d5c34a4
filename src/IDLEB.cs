/*
 * Names two idle variants after None, which as zero is the default.
 */
using UnityEngine;

public enum IDLEB
{
	None,
	idle1,
	idle2
}

/*
 * Six pay items numbered from zero in declared order; c3w, being zero, is the default value.
 */
using UnityEngine;

public enum PAYITEM
{
	c3w,
	c63w,
	c130w,
	c335w,
	c530w,
	c690w
}

/*
 * Four grid directions plus zero; their integer values index the per-direction fence tables.
 */
using UnityEngine;

public enum MoveTo {
	up,
	right,
	down,
	left,
	zero
}

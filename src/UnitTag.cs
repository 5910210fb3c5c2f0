/*
 * Kinds of map unit; each IUnit reports one through TagUnit.
 */
using UnityEngine;

public enum UnitTag {
	Barn,
	Floor,
	ArrowPlayer,
	ArrowRotate,
	ArrowTo1,
	ArrowTo4,
	Teleport,
	Decoration,
	Fence
}

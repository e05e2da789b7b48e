/*
 * Names five slide positions, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

[System.Serializable]

public enum SlidePosition {
	Returned = 0,
	Extended = 1,
	Void = 2,
	Moving = 3,
	Locked = 4
}

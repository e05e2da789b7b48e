/*
 * Names three stock types, Sliding, Animated and Rotating, numbered 0 to 2.
 */
using UnityEngine;

[System.Serializable]

public enum StockType {
	Sliding = 0,
	Animated = 1,
	Rotating = 2
}

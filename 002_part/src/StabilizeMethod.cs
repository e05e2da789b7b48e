/*
 * Names four stabilize methods; Both is 3, after Foregrip and Stock.
 */
using UnityEngine;

[System.Serializable]

public enum StabilizeMethod {
	None = 0,
	Foregrip = 1,
	Stock = 2,
	Both = 3
}

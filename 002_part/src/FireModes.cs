using UnityEngine;

/// <summary>
/// The fire selector's position; None is a weapon without a selector, which fires like Semi.
/// </summary>
[System.Serializable]

public enum FireModes {
	Safe = 0,
	None = 1,
	Semi = 2,
	Burst = 3,
	Full = 4
}

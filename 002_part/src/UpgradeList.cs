using UnityEngine;

[System.Serializable]

public enum UpgradeList {
	/// <summary>
	/// None is 0, the list of no upgrades.
	/// </summary>
	None = 0,
	Essential = 6,
	Stability = 5,
	Capacity = 2,
	OperationSpeed = 4,
	DPS = 3,
	Accuracy = 1
}

using UnityEngine;

[System.Serializable]

public enum UpgradeList {
	/// <summary>
	/// No member is 0, so default(UpgradeList) has no name; assign explicitly.
	/// </summary>
	Essential = 6,
	Stability = 5,
	Capacity = 2,
	OperationSpeed = 4,
	DPS = 3,
	Accuracy = 1
}

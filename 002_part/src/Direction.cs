using UnityEngine;

/// <summary>
/// A swipe direction, or the side a rail or mount faces (Magazine and Barrel for those mounts).
/// </summary>
[System.Serializable]

public enum Direction {
	None = 0,
	Up = 1,
	Down = 2,
	Left = 3,
	Right = 4,
	Magazine = 5,
	Barrel = 6
}

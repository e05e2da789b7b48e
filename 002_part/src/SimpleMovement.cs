using UnityEngine;

/// <summary>
/// The movement a SimpleMovementHandler applies each frame.
/// </summary>
[System.Serializable]

public enum SimpleMovement {
	Rotate = 0
}

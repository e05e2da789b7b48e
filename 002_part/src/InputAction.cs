using UnityEngine;

/// <summary>
/// The gesture a touch handler has read in the current frame.
/// </summary>
[System.Serializable]

public enum InputAction {
	Released = 0,
	Began = 1,
	Dragged = 2,
	Stationary = 3,
	PinchedIn = 4,
	PinchedOut = 5
}

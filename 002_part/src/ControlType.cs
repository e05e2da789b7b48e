using UnityEngine;

/// <summary>
/// The range control scheme; GlobalControl.CURRENTCONTROLTYPE holds the current one.
/// </summary>
[System.Serializable]

public enum ControlType {
	Screen = 0,
	Thumbstick = 1,
	Tilt = 2,
	ThumbstickSlide = 3
}

/*
 * Names three touch control types: button, joystick and slider, numbered 0 to 2.
 */
using UnityEngine;

[System.Serializable]

public enum TouchControlType {
	button = 0,
	joystick = 1,
	slider = 2
}

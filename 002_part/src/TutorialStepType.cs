/*
 * Names nine tutorial step types, numbered 0 to 8 in declaration order.
 */
using UnityEngine;

[System.Serializable]

public enum TutorialStepType {
	Slide = 0,
	SlideBack = 1,
	SlideForward = 2,
	HandleUp = 3,
	HandleDown = 4,
	Fire = 5,
	Reload = 6,
	ShotgunReload = 7,
	SlideRelease = 8
}

/*
 * Names three sideshow target modes: standard, yes_no and designated, numbered 0 to 2.
 */
using UnityEngine;

[System.Serializable]

public enum sideshowTargetMode {
	standard = 0,
	yes_no = 1,
	designated = 2
}

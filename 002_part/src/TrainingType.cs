/*
 * Names four training types, numbered 0 to 3 in declaration order.
 */
using UnityEngine;

[System.Serializable]

public enum TrainingType {
	Reload = 0,
	Sighting = 1,
	Accuracy = 2,
	Mastery = 3
}

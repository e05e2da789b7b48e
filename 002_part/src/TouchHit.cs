/*
 * Names four touch hit results; Nothing, at 3, is the last value.
 */
using UnityEngine;

[System.Serializable]

public enum TouchHit {
	Weapon = 0,
	GUI = 1,
	Attachment = 2,
	Nothing = 3
}

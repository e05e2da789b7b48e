/*
 * Lists slider types; Camouflage, at 0, is the only value.
 */
using UnityEngine;

[System.Serializable]

public enum SliderType {
	Camouflage = 0
}

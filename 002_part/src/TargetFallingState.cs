/*
 * Names three falling states for a target; NotFalling is 2.
 */
using UnityEngine;

[System.Serializable]

public enum TargetFallingState {
	Falling_Destroyed = 0,
	Falling_Active = 1,
	NotFalling = 2
}

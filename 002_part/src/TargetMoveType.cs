/*
 * Names three target move types: PingPong, Drop and Stop, numbered 0 to 2.
 */
using UnityEngine;

[System.Serializable]

public enum TargetMoveType {
	PingPong = 0,
	Drop = 1,
	Stop = 2
}

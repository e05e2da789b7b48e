/*
 * Names six kinds of target hit, numbered 0 to 5 in declaration order.
 */
using UnityEngine;

[System.Serializable]

public enum TypeOfTargetHit {
	Normal = 0,
	Headshot = 1,
	Bullseye = 2,
	Destructable = 3,
	SideShow = 4,
	Civilian = 5
}

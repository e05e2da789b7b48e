/*
 * Names fourteen target types numbered 0 to 13; Unity stores enum fields as these integers, so
 * reordering changes saved values.
 */
using UnityEngine;

[System.Serializable]

public enum TargetType {
	Default = 0,
	Precision = 1,
	Terrorist = 2,
	ArmouredTerrorist = 3,
	Nominated = 4,
	Zombie = 5,
	Zombie1 = 6,
	Zombie2 = 7,
	Zombie3 = 8,
	Random = 9,
	Civilian = 10,
	Clamp = 11,
	Clamp2 = 12,
	Circle = 13
}

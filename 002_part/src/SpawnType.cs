/*
 * Lists three spawn kinds, Tagged, NamedSpawns and Zombie, numbered 0 to 2.
 */
using UnityEngine;

[System.Serializable]

public enum SpawnType {
	Tagged = 0,
	NamedSpawns = 1,
	Zombie = 2
}

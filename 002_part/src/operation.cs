/*
 * Names two operations, Get as 0 and Set as 1.
 */
using UnityEngine;

[System.Serializable]

public enum operation {
	Get = 0,
	Set = 1
}

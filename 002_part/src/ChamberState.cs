using UnityEngine;

/// <summary>
/// What the chamber (or a cylinder chamber) holds: nothing, a live round, or a fired case.
/// </summary>
[System.Serializable]

public enum ChamberState {
	Empty = 0,
	Loaded = 1,
	Fired = 2
}

using UnityEngine;

/// <summary>
/// The hint model the simulator tutorial shows: none, a moving arrow, or a tap marker.
/// </summary>
[System.Serializable]

public enum SimTutModel {
	None = 0,
	Arrow = 1,
	Tap = 2
}

using UnityEngine;

/// <summary>
/// A hinged part such as a hammer or bolt lever; Moving is anywhere between, half-cock included.
/// </summary>
[System.Serializable]

public enum HingeState {
	Up = 0,
	Down = 1,
	Moving = 2
}

using UnityEngine;

/// <summary>
/// The player's movement sounds that animation events ask for in the action range.
/// </summary>
[System.Serializable]

public enum PlayerSounds {
	Breathing = 0,
	Running = 1,
	Walking = 2,
	Sliding = 3,
	Vaulting = 4
}

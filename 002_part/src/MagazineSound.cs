using UnityEngine;

/// <summary>
/// The magazine sounds an animation event can ask for.
/// </summary>
[System.Serializable]

public enum MagazineSound {
	MagIn = 0,
	MagOut = 1,
	MagBump = 2
}

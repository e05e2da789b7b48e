using UnityEngine;

/// <summary>
/// The props of the destruction ranges.
/// </summary>
[System.Serializable]

public enum DestructibleType {
	Apple = 0,
	Pumpkin = 1,
	Watermelon = 2,
	Pineapple = 3,
	BeerBottle = 4
}

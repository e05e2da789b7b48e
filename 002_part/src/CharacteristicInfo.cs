/*
 * Serializable record pairing a named characteristic with its current and maximum integer values.
 */
using UnityEngine;

[System.Serializable]
public class CharacteristicInfo {
	public string name;
	public int currentValue;
	public int maxValue;

	public CharacteristicInfo (string name, int currentValue, int maxValue) {
		this.name = name;
		this.currentValue = currentValue;
		this.maxValue = maxValue;
	}

    public CharacteristicInfo() { }
}

using UnityEngine;

/// <summary>
/// The fire selector of the simulated weapon.
/// </summary>
[System.Serializable]
public class FireSelectProperties {
	public FireSelectLogic logicController;
}

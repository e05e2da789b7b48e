using UnityEngine;

/// <summary>
/// The fire selector switch of the simulated weapon (under Z_FMRoot); a tap on C_FMSwitch moves it
/// to the next fire mode.
/// </summary>
[System.Serializable]
public class FireSelectLogic : MonoBehaviour {
	public virtual void ToggleFireMode () {
		throw new System.NotImplementedException("simulator");
	}
}

using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The fire selector switch of the simulated weapon (under Z_FMRoot); a tap on C_FMSwitch moves it
/// to the next fire mode.
/// </summary>
[System.Serializable]
public class FireSelectLogic : MonoBehaviour {
	private SimWeaponManager controller_weaponManager;
	private SimManager controller_simManager;
	private Transform selector;
	private Transform[] modePositions;
	private FireModes[] modes;
	private int modeIndex;

	public virtual void Start () {
		controller_weaponManager = (SimWeaponManager) gameObject.GetComponent(typeof(SimWeaponManager));
		controller_simManager = (SimManager) gameObject.GetComponent(typeof(SimManager));
		Array positions = new Array();
		Array positionModes = new Array();
		// Z_FMSwitch is the lever; every other child, in hierarchy order, is a selector position
		// named after its mode (Z_FM_Safe, Z_FM_Semi, Z_FM_Burst, Z_FM_Full)
		foreach (Transform child in GameObject.Find("Z_FMRoot").transform) {
			if (child.name == "Z_FMSwitch") {
				selector = child;
			} else {
				positions.Add(child);
				positionModes.Add(System.Enum.Parse(typeof(FireModes), child.name.Substring("Z_FM_".Length)));
			}
		}
		modePositions = (Transform[]) positions.ToBuiltin(typeof(Transform));
		modes = (FireModes[]) positionModes.ToBuiltin(typeof(FireModes));
		// The lever starts at the position of the mode the weapon is set to
		modeIndex = Mathf.Max(0, System.Array.IndexOf(modes, controller_weaponManager.receiverProperties.fireMode));
		selector.rotation = modePositions[modeIndex].rotation;
	}

	public virtual void ToggleFireMode () {
		// A held press moves the lever one step only
		controller_simManager.LockInputUntilRelease();
		// Ping-pongs along the positions as the safety lever does: Safe, Semi, Burst, Full, Burst,
		// Semi, Safe
		if (modeIndex >= modes.Length - 1)
			modeIndex *= -1;
		modeIndex++;
		selector.rotation = modePositions[Mathf.Abs(modeIndex)].rotation;
		controller_weaponManager.receiverProperties.fireMode = modes[Mathf.Abs(modeIndex)];
		controller_simManager.PlaySound(controller_weaponManager.safetyProperties.toggleSound);
		if (GlobalControl.debugDisplay)
			Debug.Log("Fire mode " + controller_weaponManager.receiverProperties.fireMode);
	}
}

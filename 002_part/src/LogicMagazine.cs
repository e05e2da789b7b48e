using UnityEngine;
using System.Collections;

/// <summary>
/// The magazine of the simulated weapon (under Z_MagazineRoot): dragging it out and reloading it.
/// </summary>
[System.Serializable]
public class LogicMagazine : MonoBehaviour {
	private SimWeaponManager controller_weaponManager;
	private SimManager controller_simManager;
	private bool hasMagTilt;
	private bool tilted;
	private bool magazineOut;

	// How far down the finger must drag the magazine before it comes out
	public float dragResistance = 0.03f;

	public virtual void Start () {
		controller_weaponManager = (SimWeaponManager) gameObject.GetComponent(typeof(SimWeaponManager));
		controller_simManager = (SimManager) gameObject.GetComponent(typeof(SimManager));
		// A weapon whose magazine rocks out has a MagTilt clip; the others drop it straight out
		foreach (AnimationState state in SimWeaponManager.WEAPON.animation)
			if (state.name.Contains("MagTilt"))
				hasMagTilt = true;
	}

	// Called every frame of a press on C_Magazine
	public virtual void HandleDown () {
		if (magazineOut)
			return;
		// Gripping the magazine tilts it forward, and a drag down takes it out
		if (hasMagTilt && !tilted) {
			tilted = true;
			controller_weaponManager.PlayMagTiltAnimation(true);
		}
		if (controller_simManager.TestForSwipe(dragResistance, Direction.Down))
			OnMagRemove();
	}

	public virtual IEnumerator HandleRelease () {
		if (!magazineOut) {
			// Let go before it came out: a tilted magazine rocks back in
			if (tilted) {
				tilted = false;
				controller_weaponManager.PlayMagTiltAnimation(false);
			}
			yield break;
		}
		// A fresh magazine goes in; the round in the chamber stays where it is
		controller_simManager.LockInput(true);
		controller_weaponManager.PlayReloadAnimation();
		yield return StartCoroutine(controller_simManager.AnimationWait(SimWeaponManager.WEAPON));
		controller_weaponManager.SetAmmoFromCurrentMag();
		if (hasMagTilt)
			controller_weaponManager.ResetEjectAnimation();
		magazineOut = false;
		tilted = false;
		controller_simManager.LockInput(false);
		if (GlobalControl.debugDisplay)
			Debug.Log("Magazine in, " + controller_weaponManager.GetAmmo() + " rounds");
	}

	// Takes the magazine out, as the tutorial's reload does before HandleRelease
	public virtual void OnMagRemove () {
		magazineOut = true;
		controller_simManager.LockInputUntilRelease();
		controller_weaponManager.PlayMagEjectAnimation();
		controller_weaponManager.TriggerMagazineSound(MagazineSound.MagOut);
		// The rounds left go with it
		controller_weaponManager.SetAmmo(0);
		if (GlobalControl.debugDisplay)
			Debug.Log("Magazine out");
	}
}

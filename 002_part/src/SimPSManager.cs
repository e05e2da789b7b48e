/*
 * Gives the weapon a muzzle-flash particle effect and plays it on request. Awake walks the
 * children of PS_Root and, at the one named PS_Muzzle, spawns a muzzle prefab chosen by game mode
 * and charge mass. UpdateSuppressor later points psActiveMuzzle either at a suppressed effect or
 * back at psMuzzle. EmitMuzzle and EmitEjection play whatever system is currently set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SimPSManager : MonoBehaviour {
	
	private ParticleSystem psMuzzle;
	
	private ParticleSystem psChamber;
	
	private ParticleSystem psChamberToggled;
	
	private ParticleSystem psActiveMuzzle;
	
	private bool suppressorAttached = false;
	
	private bool disableSuppressorInRage = false;
	
	// Use this for initialization
	public virtual void Awake () {
		GameObject objectWithPS;
		// Only the direct children of PS_Root are visited. A child named PS_Muzzle gets a particle
		// system; the two ejection names are skipped with continue.
		IEnumerator enumerator = GameObject.Find("PS_Root").transform.GetEnumerator();
		while (enumerator.MoveNext()) {
			Transform anchor = (Transform)enumerator.Current;
			string gameObjectName = anchor.gameObject.name;
			if (gameObjectName == "PS_Muzzle") {
				string particleName = null;
				if (GlobalControl.CURRENTGAMEMODE == GameMode.Menu || GlobalControl.CURRENTGAMEMODE == GameMode.Simulator) {
					particleName = "Particles/";
					// Menu and Simulator use two size bands, and every other mode uses three range
					// bands. For example, a chargeMass of 1.0 gives PS_Muzzle_Small here but
					// PS_Muzzle_Range_Medium in range mode, because 1.0 is above 0.8 and at most
					// 1.8.
					if (GlobalControl.ACTIVEWEAPON.characteristics.ammunition.chargeMass <= 1.4f)
						particleName += "PS_Muzzle_Small";
					else
						particleName += "PS_Muzzle_Large";
				}
				else {
					//**Disable suppressor PS in range mode
					disableSuppressorInRage = true;
					particleName = "Particles/RangeMuzzles/";
					if (GlobalControl.ACTIVEWEAPON.characteristics.ammunition.chargeMass <= 0.8f)
						particleName += "PS_Muzzle_Range_Small";
					else
					if (GlobalControl.ACTIVEWEAPON.characteristics.ammunition.chargeMass <= 1.8f)
						particleName += "PS_Muzzle_Range_Medium";
					else
						particleName += "PS_Muzzle_Range_Large";
				}
				objectWithPS = Instantiate(Resources.Load(particleName)) as GameObject;				
				objectWithPS.transform.position = anchor.position;
				// Parenting to the anchor keeps the effect moving with the muzzle point.
				objectWithPS.transform.parent = anchor;
				
				psMuzzle = objectWithPS.GetComponent("ParticleSystem") as ParticleSystem; 
				// The system is stopped at spawn so it emits only through EmitMuzzle, and it
				// becomes the default active muzzle.
				psMuzzle.Stop();
				psActiveMuzzle = psMuzzle;
			}
			else
			if (gameObjectName == "PE_Ejection") {
				continue;
			}
			else
			if (gameObjectName == "PE_EjectionToggled") {
				continue;
			}
		}
	}
	
	public virtual void UpdateSuppressor (bool attaching) {
		suppressorAttached = attaching;
		if (suppressorAttached == true) {
			// Each attaching call instantiates a new suppressed effect under PE_MuzzleSuppressed;
			// detaching returns to the base muzzle without spawning anything.
			GameObject suppressedMuzzle = GameObject.Find("PE_MuzzleSuppressed");
			if (suppressedMuzzle) {
				GameObject objectWithPS = Instantiate(Resources.Load("Particles/PS_Muzzle_Suppressed")) as GameObject;				
				objectWithPS.transform.position = suppressedMuzzle.transform.position;
				objectWithPS.transform.parent = suppressedMuzzle.transform;
				psActiveMuzzle = objectWithPS.GetComponent("ParticleSystem") as ParticleSystem; 
				psActiveMuzzle.Stop();
			}
			else
				psActiveMuzzle = null; //Can occur in invalid combos with hotswap enabled
		}
		else
			psActiveMuzzle = psMuzzle;
	}	
	
	public virtual void EmitMuzzle () {
		// In range mode a weapon with a suppressor shows no flash at all.
		if (suppressorAttached && disableSuppressorInRage) return;
		if (psActiveMuzzle)
			psActiveMuzzle.Play(true);
	}
		
	public virtual void EmitEjection () {
		if (psChamber)
			psChamber.Play(true);	
	}
}

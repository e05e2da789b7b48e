/*
 * Swaps in the simulator control object for the active weapon. Awake starts the LoadGun coroutine,
 * which clears cached upgrades and tears down any existing LocalControl-tagged object. It then
 * loads the weapon's SimControl_ prefab from Resources and parents it under this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SimSceneLoader : MonoBehaviour {

	private MenuInterface menuInterface; 
	
	public virtual void Awake () {
		menuInterface = GameObject.Find("/UI-Master").GetComponent("MenuInterface") as MenuInterface;
		StartCoroutine(LoadGun());
	}
	
	public virtual IEnumerator LoadGun () {
		//Ad-hoc fix for those that manage to cache upgrades over time due to performance data
		GlobalControl.ResetCachedUpgrades();
		
		GameObject localControl = GameObject.FindWithTag("LocalControl");
		if (localControl) {
			(localControl.GetComponent("SimManager") as SimManager).LockInput(true);
			// Input is locked before the destroy. Destroy only completes at the end of the frame,
			// so the yield below lets the old control object disappear before the new one is
			// created.
			Destroy(localControl);
			
			Resources.UnloadUnusedAssets();
		}
		
		yield return null;
		
		string shortNameOfWeapon = null;
		// The inner if takes the else, so alternate weapons load their source weapon's prefab. The
		// instance is still named after the alternate's own short name.
		if (GlobalControl.ACTIVEWEAPON != null) 
			if (GlobalControl.ACTIVEWEAPON.isAlternate) 
				shortNameOfWeapon = GlobalControl.ACTIVEWEAPON.sourceWeapon.shortNameOfItem; 
			else 
				shortNameOfWeapon = GlobalControl.ACTIVEWEAPON.shortNameOfItem; 
		
		string newWeaponPath = "Guns/" + GlobalControl.ACTIVEWEAPON.packPath + "/SimControl_" + shortNameOfWeapon;
		
		GameObject controlObject = Instantiate(Resources.Load(newWeaponPath)) as GameObject;
		controlObject.name = "SimControl_" + GlobalControl.ACTIVEWEAPON.shortNameOfItem;
		
		controlObject.transform.parent = gameObject.transform;
	}
}

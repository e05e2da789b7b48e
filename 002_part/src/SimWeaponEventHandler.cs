/*
 * Passes weapon events to whichever manager the scene provides. Awake picks the simulator manager
 * when a LocalControl-tagged object exists, and otherwise the RangeGunHandler on the Gun-tagged
 * object. Each request method then forwards on the useSimEvents flag.
 */
using UnityEngine;

[System.Serializable]
public class SimWeaponEventHandler : MonoBehaviour {
	
	public SimWeaponManager		managerSim;
	public RangeGunHandler		managerRange;
	/// <summary>
	/// Fixed once in Awake; only the manager matching it is looked up.
	/// </summary>
	private bool				useSimEvents;
	
	public virtual void Awake () {
		GameObject sceneManager = GameObject.FindWithTag("LocalControl");
		if (sceneManager) {
			managerSim = sceneManager.GetComponent(typeof(SimWeaponManager)) as SimWeaponManager;
			useSimEvents = true;
		}
		else {
			useSimEvents = false;
			managerRange = GameObject.FindWithTag("Gun").GetComponent("RangeGunHandler") as RangeGunHandler;
		}
	}
	
	//FOR RANGE SHOOTING - IDENTIFY OBJECT FIRST AND THEN APPEND NEW FUNCTIONS TO THAT DEPTH
	
	public virtual void RequestReloadSound (MagazineSound soundToTrigger) {
		if (useSimEvents)
			managerSim.TriggerMagazineSound(soundToTrigger);
		else
			managerRange.TriggerMagazineSound(soundToTrigger);
	}
	
	public virtual void RequestSlideSound (SlidePosition soundToTrigger) {
		// Slide sounds are forwarded only in range mode; in sim mode the request does nothing.
		if (useSimEvents)
			return;
		
		managerRange.RequestSlideSound(soundToTrigger);
	}
	
	public virtual void FlashMuzzle () {
		if (useSimEvents)
			managerSim.RequestMuzzleFlash();
		else
			managerRange.RequestMuzzleFlash();
	}
	
	public virtual void EjectShell () {
		if (useSimEvents)
			managerSim.RequestShellEjection();
		else
			managerRange.RequestShellEjection();
	}
	
	public virtual void ChamberRound () {
		// Chambering is forwarded only in sim mode; range mode ignores it.
		if (useSimEvents)
			managerSim.ChamberRound();
	}
}

/*
 * Drives a weapon's safety control. On start it caches the weapon and sim managers and sorts the
 * children of the scene object "Z_SafetyRoot" into the movable safety part and pose markers. Each
 * press, if the slide position allows, it moves the safety to the next pose and applies that
 * state's flags to the slide and hammer.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class LogicSafety : MonoBehaviour
{
    private SimWeaponManager controller_weaponManager;
    private SimManager controller_simManager;
    private SafetyProperties _safety;
    private Transform safety;
    private int safetyIndex;
    private Transform[] safetyStates;

	 // Use this for initialization
	 public virtual void Start ()
	 {
		  controller_weaponManager = (SimWeaponManager)gameObject.GetComponent(typeof(SimWeaponManager));
		  controller_simManager = (SimManager)gameObject.GetComponent(typeof(SimManager));
		  _safety = controller_weaponManager.safetyProperties;
		  _safety.safetyStates[0].engagesSafety = false;
		  Array states = new Array ();
		  Transform root = GameObject.Find ("Z_SafetyRoot").transform;
		  foreach (Transform child in root) {
				string childName = child.name;
				if (childName == "Z_Safety" || childName == "Z_SafetyLever") {
					 safety = child;
				} else {
					 states.Add (child);
				}
		  }
		  // Markers keep their child order under the root, and their indices must match the
		  // entries of _safety.safetyStates.
		  safetyStates = ((Transform[])new Array (states).ToBuiltin (typeof(Transform)));
	 }

    public virtual void HandleDown ()
    {
	    controller_simManager.LockInputUntilRelease ();
	    SlideSpecific slide = controller_weaponManager.slideClass;
	    bool proper = false;
	    // Void means any slide position is accepted.
	    if (_safety.requiredSlidePosition == SlidePosition.Void) {
		    proper = true;
	    }else if (_safety.requiredSlidePosition == slide.position) {
		    proper = true;
	    }
	    if (proper) {
		    // The index ping-pongs: with three poses, presses visit 1, 2, 1 (after flipping to
		    // -2), 0, then 1 again.
		    if (safetyIndex >= safetyStates.Length - 1) {
			    safetyIndex *= -1;
		    }
		    safetyIndex++;
		    Transform target = safetyStates [Mathf.Abs (safetyIndex)];
		    safety.rotation = target.rotation;
		    safety.position = target.position;
		    SafetyFunctions functions = _safety.safetyStates [Mathf.Abs (safetyIndex)];
		    _safety.safetyEngaged = functions.engagesSafety;
		    controller_weaponManager.slideClass.locked = functions.locksSlide;
		    controller_weaponManager.hammerClass.locked = functions.locksHammer;
		    controller_weaponManager.hammerClass.disengaged = functions.disengagesHammer;
		    if (functions.decocks) {
			    controller_weaponManager.hammerClass.logicController.ForceHammerState (HingeState.Up);
		    }
		    controller_simManager.PlaySound (_safety.toggleSound);
	    }
    }

    public virtual void Main ()
    {
    }
}

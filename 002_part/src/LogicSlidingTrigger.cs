/*
 * Lets the player drag a sliding trigger by touch and fires the weapon when it reaches its end
 * stop. Start finds sibling SimWeaponManager and SimManager components and scans
 * Z_SlidingTriggerRoot for the trigger, its min and max markers, and a collider. HandleDown runs a
 * coroutine that moves the trigger along world z after the finger's x, clamped between the
 * markers. HandleRelease snaps the trigger back and clears SimManager's static offset flag. Start
 * must have found all three markers before any touch handler runs.
 */
using P31RestKit;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

[System.Serializable]
public class LogicSlidingTrigger : MonoBehaviour 
{
	#region [Internal Controllers]
	private SimWeaponManager controllerWeaponManager;
	private SimManager controllerSimManager;
	/// <summary>
	/// Read from the weapon manager's receiver properties, so SimWeaponManager must sit on this
	/// same GameObject.
	/// </summary>
	private GunSimReceiverLogic logicController;
	#endregion
	#region [Trigger Vars]
	private Transform trigger;
	private Transform triggerReset;
	
	private Transform triggerMax;
	private Transform triggerMin;
	
	/// <summary>
	/// Gap between trigger z and finger x at first contact, so the trigger follows the finger
	/// without jumping to it.
	/// </summary>
	private float touchOffset;
	#endregion
	#region [Init]
	
	// Use this for initialization
	new public void Start()
	{
		controllerWeaponManager = (SimWeaponManager)gameObject.GetComponent(typeof(SimWeaponManager));
		controllerSimManager = (SimManager)gameObject.GetComponent(typeof(SimManager));
		logicController = controllerWeaponManager.receiverProperties.logicController;
		
		GameObject temp_triggerRoot = null;
		Transform temp_triggerParent = null;
		Transform temp_trigger = null;
		
		temp_triggerRoot = GameObject.Find("Z_SlidingTriggerRoot");	//sliding trigger root hinge
		
		if(temp_triggerRoot) //check to make sure we have the root hinge, otherwise this all fails
		{
			temp_triggerParent = temp_triggerRoot.transform;	//assign to the trigger root transform
			
			// Only direct children of the root are checked.
			foreach(Transform triggerPart in temp_triggerParent)
			{
				if(triggerPart.name == "Z_SlidingTrigger")
				{
					temp_trigger = triggerPart;
					
					//we have to rename the collider
					GameObject triggerCollider = GameObject.Find("C_SlidingTrigger");
					
					// When no C_SlidingTrigger exists, a C_Trigger object is renamed to it. If
					// neither exists, the component removes itself and stops scanning.
					if(!triggerCollider)
					{
						if(!RenameSlidingCollider())
						{
							Debug.Log(" couldn't rename/find the object");
							Destroy(this);
							break;
						}
					}
					
					//NOTE:  THIS IS THE TRIGGER PART
					trigger = temp_trigger;
					controllerWeaponManager.slidingTrigger = trigger.gameObject;
					
					//NOTE:  The return spot uses this piece marker
					
					triggerReset = temp_trigger;
					// Parenting the collider to the trigger makes it move with the drag.
					GameObject.Find("C_SlidingTrigger").transform.parent = temp_trigger;
				}
				else if(triggerPart.name == "Z_SlidingTriggerMax")
				{
					triggerMax = triggerPart;
				}
				else if(triggerPart.name == "Z_SlidingTriggerMin")
				{
					triggerMin = triggerPart;
				}
			}	
		}
	}
	
	
	
	#endregion
	#region [Touch Delegates]
	
	public new void HandleDown()
	{
		StartCoroutine(HandleSlidingTrigger());
	}
	
	public new IEnumerator HandleSlidingTrigger()
	{
		// The static flag makes the offset be taken once per touch. HandleRelease resets it.
		if(!SimManager.OFFSETDONE)
		{
			SimManager.OFFSETDONE = true;
			touchOffset = trigger.position.z - controllerSimManager.GetInitialHitPoint().x;	//the difference between the finger and the trigger upon initial touch.  
		}
		
		// Example: trigger z 2.0 and first hit x 1.5 give an offset of 0.5. A later hit x of 1.8
		// places the trigger at z 2.3, limited to the min and max markers.
		float temp_triggerOffset = Mathf.Clamp((touchOffset + controllerSimManager.GetTriggerHitPoint().x), triggerMin.position.z, triggerMax.position.z);
		Vector3 temp_triggerPosition = trigger.position;
		temp_triggerPosition.z = temp_triggerOffset;
		trigger.position = temp_triggerPosition;
		
		
		// Firing starts only when the clamped position matches the max marker within float
		// tolerance.
		if(Mathf.Approximately(trigger.position.z, triggerMax.position.z))
			yield return StartCoroutine(logicController.HandleFiring(true));
	}
	
	public new void HandleRelease()
	{
		// The trigger and min marker are both children of the root, so copying the local position
		// puts the trigger back on the marker.
		trigger.localPosition = triggerMin.localPosition;
		SimManager.OFFSETDONE = false;
	}

	
	
	#endregion
	#region [Trigger Collider Helper]
	/// <summary>
	/// Returns false when no C_Trigger object exists. Start then treats the setup as unusable.
	/// </summary>
	public bool RenameSlidingCollider()
	{
		GameObject temp_triggerCollider = GameObject.Find("C_Trigger");
		
		if(temp_triggerCollider)
		{
			temp_triggerCollider.name = "C_SlidingTrigger";
			return true;
		}
		else
		{
			Debug.LogWarning("SlidingCollider not set up properly");
			return false;
		}
	}
	#endregion
	
	#region [Main]
	
	new public void Main()
	{
	
	}
	#endregion
}

using P31RestKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;


[System.Serializable]
public class LogicLidAccessMagazine : MonoBehaviour 
{
	#region [ Internal Controllers]

	private SimWeaponManager controller_weaponManager;
	private SimManager controller_simManager;
	private LogicMagazine controller_magazine;

	#endregion
	#region [ Access Vars ]

	//prevents doube press of access
	private bool lidAnimating;
	/// <summary>
	/// Chooses the swipe direction: closed needs an upward swipe to open, open needs a downward
	/// swipe to close.
	/// </summary>
	private bool lidOpen;
	/// <summary>
	/// Passed to TestForSwipe as the swipe threshold; set to 0.25 in the constructor.
	/// </summary>
	private float swipeResistance;

	private GameObject lid;

	#endregion

	#region [ System Overrides ]

	public LogicLidAccessMagazine()
	{
		swipeResistance = 0.25f;
	}
	
	// Use this for initialization
	public new void Start()
	{
		controller_weaponManager = (SimWeaponManager)gameObject.GetComponent(typeof(SimWeaponManager));
		controller_simManager = (SimManager)gameObject.GetComponent(typeof(SimManager));
		controller_magazine = (LogicMagazine)gameObject.GetComponent(typeof(LogicMagazine));
		
		//NOTE:	These are CUSTOM to the AK series of weapons, because of the body move along with the root. on other weapons this may not be the case,
		//		and you'll need to make a seperate controller for them that handles this type of movement
		
		lid = GameObject.Find("Z_TopLidRoot");
		
		// With the lid found, the magazine stays locked until the lid opens; without it, access is
		// granted at once so the magazine can still be used.
		if(lid)
		{
			GameObject lidCollider = GameObject.Find("C_Lid");
			
			// Parenting the collider to the lid root makes it move with the lid animation.
			if(lidCollider)
				lidCollider.transform.parent = lid.transform;
			
			controller_magazine.SetMagazineAccess(false);
		}
		else
		{
			Debug.LogWarning("TopLidRoot Not Found");
			controller_magazine.SetMagazineAccess(true);
		}
	}

	#endregion
	#region [ Touch Input ]

	public new void HandleDown()
	{
		// Ignores touches while a lid animation runs, so one swipe cannot start two coroutines.
		if(lidAnimating)
			return;
		
		Direction neededDir = lidOpen ? Direction.Down : Direction.Up;
		
		if(controller_simManager.TestForSwipe(swipeResistance, neededDir))
		{
			if(!lidOpen)
				StartCoroutine(OpenLid());
			else
				StartCoroutine(CloseLid());
		}
	}

	public new void HandleRelease()
	{
		controller_simManager.LockInput(false);
	}

	#endregion
	#region [ Lid Animation ]

	public new IEnumerator OpenLid()
	{
		// Input stays locked until the finger lifts; HandleRelease unlocks it.
		controller_simManager.LockInputUntilRelease();
		
		lidAnimating = true;
		
		yield return StartCoroutine(controller_weaponManager.PlayLidOpenAnimation());
		
		// The state flips only after the animation ends, so the next swipe direction changes then.
		lidOpen = true;
		lidAnimating = false;
	}

	public new IEnumerator CloseLid()
	{
		controller_simManager.LockInputUntilRelease();
		
		lidAnimating = true;
		
		yield return StartCoroutine(controller_weaponManager.PlayLidCloseAnimation());
		
		lidOpen = false;
		lidAnimating = false;
	}

	#endregion
}

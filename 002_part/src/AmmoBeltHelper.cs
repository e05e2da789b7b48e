using JsonFx.Json;
using P31RestKit;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds one shell instance per "Z_Belt_" marker under "Z_BeltRoot" and registers itself with the
/// simulator's weapon manager or the active gun handler.
/// </summary>
[System.Serializable]
public class AmmoBeltHelper : MonoBehaviour 
{
	#region [Ammo Belt Vars]
	public GameObject[] beltAmmo;
	#endregion
	#region [Init]
	
	// Use this for initialization
	new public void InitCustom()
	{
		Weapon currentAcctiveWeapon = GlobalControl.ACTIVEWEAPON;
		
		//load ammo prefab based on active weapon
		string shell = GlobalControl.GetShellToUse(currentAcctiveWeapon.ejectionProperty) + "_Belt";
		GameObject ammoPrefab = (GameObject)Resources.Load("Ammunition/" + shell);
		UnityScript.Lang.Array temp_beltAmmo = new UnityScript.Lang.Array();
		
		//now the new stuff.  This will instantiate ammo prefabs into a specially tagged "Z_Belt_" transform sitting atop a "Z_BeltRoot" in the gun model
		GameObject beltRoot = GameObject.Find("Z_BeltRoot");
		
		if(beltRoot) //check to make sure we have the root hinge, otherwise this all fails
		{
			Component[] beltChildren = beltRoot.GetComponentsInChildren( typeof(Transform) );	//obtain all children of the belt root	
			
			for(int i = 0; i < beltChildren.Length; i++)
			{
				// Substring match, so any descendant whose name holds "Z_Belt_" gets a shell, in
				// the order GetComponentsInChildren returns them.
				if(beltChildren[i].name.Contains("Z_Belt_"))
				{
					GameObject bulletInstance = (GameObject)Instantiate(ammoPrefab);	//instance of the belt ammo to add to the belt
					temp_beltAmmo.Add(bulletInstance);
					bulletInstance.transform.position = beltChildren[i].transform.position;
					// The shell is placed at the marker's world position before parenting, so it
					// keeps that spot and then follows the marker.
					bulletInstance.transform.parent = (Transform)beltChildren[i];
				}
			}
		}
		else
			Debug.LogWarning(" No beltroot found");
		
		beltAmmo = new GameObject[temp_beltAmmo.length];
		// With no belt root or no markers this is an empty array, and later AdjustBeltAmmo calls
		// hide nothing.
		beltAmmo = (GameObject[])temp_beltAmmo.ToBuiltin(typeof(GameObject));
		
		if(GlobalControl.CURRENTGAMEMODE == GameMode.Simulator || GlobalControl.CURRENTGAMEMODE == GameMode.Menu)
		{
			SimWeaponManager manager = MenuInterface.selfReference.GetSimWeaponManager();
			if(manager)
				manager.SetAmmoBeltHelper(this);
		}
		else
		{
			GlobalControl.CURRENTGUNHANDLER.SetAmmoBeltHelper(this);
		}
	}
	#endregion
	#region [Belt Ammo Management]
	public new void AdjustBeltAmmo(int shellsToShow)
	{
		AdjustBeltAmmo(shellsToShow, false);
	
	}
	
	public new void AdjustBeltAmmo(int shellsToShow, bool forceUpdate)
	{
		// Only reacts when fewer shells than belt slots should show, unless forced; a request for
		// the full belt or more is skipped without forceUpdate.
		if(shellsToShow < beltAmmo.Length || forceUpdate)
		{
			int temp_shellCount = 0;
			
			// Example: 10 slots and 7 to show hides the first 3; a negative count clamps to hiding
			// all 10.
			int amountToDestroy = Mathf.Clamp(beltAmmo.Length - shellsToShow, 0, beltAmmo.Length);
			
			foreach(GameObject item in beltAmmo)
			{
				
				// Shells are hidden from the start of the array, not destroyed, so a forced update
				// can show them again.
				if(temp_shellCount < amountToDestroy)
				{
					item.renderer.enabled = false;
				}
				else
				{
					item.renderer.enabled = true;
				}
				
				temp_shellCount++;
			}
		}
	}
	
	
	#endregion
}

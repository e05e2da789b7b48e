/// <summary>
/// Attachment_SubstituteMesh.cs - Attempts to load offset models for attachments that may or may not require them.
/// </summary>

using UnityEngine;

[System.Serializable]
public class Attachment_SubstituteMesh : MonoBehaviour
{	
	/// <summary>
	/// Checks if the parent Attachment needs a different mesh or additional parts to fit onto the Weapon it's being attached to
	/// </summary>
	/// <returns>
	/// A <see cref="GameObject"/>
	/// </returns>
	public 
	GameObject SubstituteMesh()
	{
		Attachment_BaseLogic baseComponent =  (Attachment_BaseLogic)gameObject.GetComponent(typeof(Attachment_BaseLogic));
		SimGUIFunctions basics = null;
		
		// The prefab path is this name plus an optional suffix; with no match below, substituteFix
		// stays null and concatenation adds nothing, so the base mesh loads.
		string substituteMeshName = baseComponent.attachmentToLoad;
		string substituteFix = null;
		string currentWeaponType = GlobalControl.ACTIVEWEAPON.shortNameOfItem;
		// Alternate weapons take their substitution from the source weapon's short name.
		if(GlobalControl.ACTIVEWEAPON.isAlternate)
			currentWeaponType = GlobalControl.ACTIVEWEAPON.sourceWeapon.shortNameOfItem;
		
		Debug.Log(" Searching for substitution with "+substituteMeshName);
		
		basics = GlobalControl.CURRENTSIMGUIFUNCTIONS;
		
		//Setup substitution for underbarrel pistols on shotgun
		switch(substituteMeshName)
		{
		case "U_PistolMount":
			if(currentWeaponType == "DESERTEAGLE")
			{
				substituteFix = "Large";	
			}
			break;
		case "U_ShotgunFlashlightMount":
			if(currentWeaponType  == "M1897")
			{
				substituteFix = "Large";	
			}
			break;
		case "S_PistolStock":
			if(currentWeaponType  == "M1911")
			{
				substituteFix = "Small";	
			}
			break;
		case "S_PRO_Skeleton_Stock":
		case "S_PRO_Hammer_Stock":
		case "S_PRO_SOCOM_Stock":
		case "S_ARStock":
		case "S_BRStock":
		case "M_Quad60":
		case "M_Quad100":
		case "M_Drum556":
			switch(currentWeaponType )
			{
			case "PP19":
			case "AK47":			
				substituteFix = "_AK47";	
				break;
			
			case "M870":			
				substituteFix = "_M870";	
				break;
				
			case "STENMKIIS":
				substituteFix = "_Sten";	
				break;
			}
			
			Debug.Log(" Substitution commencing");
			// Ammunition is checked after the weapon name, so these calibres override any suffix
			// set by the weapon switch.
			switch(GlobalControl.ACTIVEWEAPON.characteristics.ammunition.ammoType)
			{
			case AmmoTypes.Ammo_338LM:
			case AmmoTypes.Ammo_30_06:
			case AmmoTypes.Ammo_762x54:
				substituteFix = "Large";	
			break;
			}			
			break;
		case "M_PistolDrum":
		case "M_Pistol50Drum":
		case "M_Extended9mm":
			switch(currentWeaponType )
			{
			case "Delisle":			
				substituteFix = "Small";	
				break;
			}
			break;
		}
		
		GameObject substituteMesh = (GameObject)Resources.Load("pRail/"+substituteMeshName+substituteFix);
		// A missing variant falls back to the unsuffixed prefab and logs an error; if that is also
		// absent, Instantiate receives null.
		if(substituteMesh==null)
		{
			substituteMesh = (GameObject)Resources.Load("pRail/"+substituteMeshName);
			Debug.LogError("Mesh substitution error, "+substituteMeshName+substituteFix+" does not exist!");
		}
		GameObject substitute = (GameObject)Instantiate(substituteMesh);
		// The clone takes the attachment's own name rather than the suffixed prefab name.
		substitute.name = baseComponent.attachmentToLoad;			
		Transform substituteTransform= substitute.transform;
		substituteTransform.parent = gameObject.transform;
		
		//Attachments need to be put in the right places to work, these transforms do that
		switch(baseComponent.attachmentConnectionType )
		{
		case AttachmentConnectionType.Picatinny:
			//this is just a straight placeholder here as it should never be needed for mesh substitutions
			//Unless some crazy bugger wants to make their own substitution.
			substituteTransform.rotation 	= gameObject.transform.rotation;
			substituteTransform.position 	= gameObject.transform.position;
			break;
		case AttachmentConnectionType.Magazine:
			// Only the local Z rotation is zeroed; X and Y from the prefab are kept.
			Vector3 localEuler = substituteTransform.localEulerAngles;
			localEuler.z = 0.0f;
			substituteTransform.localEulerAngles = localEuler;
			
			// Assumes CURRENTSIMGUIFUNCTIONS is set; this rotates the parent attachment, not just
			// the substitute mesh.
			if(basics.rotationOverride)
				substituteTransform.parent.localRotation = basics.rotationOverride.localRotation;
			
			substituteTransform.localPosition = Vector3.zero;
			break;			
			
		case AttachmentConnectionType.Upgrade:
			substituteTransform.localRotation = Quaternion.identity;
			break;			
		
		case AttachmentConnectionType.Stock:
		case AttachmentConnectionType.Barrel:
			substituteTransform.localPosition = Vector3.zero;
			break;
		}		
		
		Component[] comparisonComponents;
		// The search runs after parenting, so end markers inside the substitute mesh are
		// registered as well as those already on the attachment.
		comparisonComponents 			= gameObject.GetComponentsInChildren(typeof(Transform));
		for(int i=0;i<comparisonComponents.Length;i++)
		{
			switch(comparisonComponents[i].gameObject.name)
			{
				case "Z_AttachEnd":
				case "Z_AttachStart":
					((Attachment_BaseLogic)(gameObject.GetComponent(typeof(Attachment_BaseLogic)))).RegisterBoundary((Transform)comparisonComponents[i]);
				break;
			}			
		}		
		return substitute;
	}
	
}

/*
 * Builds the pistol mount mesh for the active weapon. The M1911, M9, G17 and G18 get the standard
 * rail prefab and every other weapon gets the Large variant, placed at the parent's A_PistolMount
 * point and parented under this object. It then passes the first Z_AttachStart or Z_AttachEnd
 * marker found in this object's hierarchy to Attachment_BaseLogic as a boundary.
 */
using UnityEngine;

[System.Serializable]
public class Upgrade_PistolMount : MonoBehaviour
{
public Upgrade_PistolMount ()
{
}

		public virtual GameObject SubstituteMesh()
		{					
				GameObject substitute = null;
				
				Transform attachPoint = transform.parent.Find("A_PistolMount");
				
				string path = "pRail/U_PistolMount";
				
				if((GlobalControl.ACTIVEWEAPON.shortNameOfItem == "M1911") ||
					(GlobalControl.ACTIVEWEAPON.shortNameOfItem == "M9") ||
					(GlobalControl.ACTIVEWEAPON.shortNameOfItem == "G17") ||
					(GlobalControl.ACTIVEWEAPON.shortNameOfItem == "G18"))
				{					
					//do nothing
				}
				else
				{	
					path += "Large";
				}
						
				substitute = (GameObject)Instantiate(Resources.Load(path),attachPoint.position,attachPoint.rotation);
				
				substitute.name = "U_PistolMount";
				
				substitute.transform.parent = gameObject.transform;	
				
				// GetComponentsInChildren covers this object and the substitute just parented
				// under it, so the substitute's markers are searched too.
				Component[] markers = gameObject.GetComponentsInChildren(typeof(Transform));
				
				for(int i = 0; i < (markers.Length); i++)
				{						
					string nameOfObject = markers[i].gameObject.name;
					//NOTE: you have to put this on the Logic script since this is what's slapped onto the object								
					if(nameOfObject == "Z_AttachEnd" || 
						nameOfObject == "Z_AttachStart")
					{										
						Attachment_BaseLogic attachController = (Attachment_BaseLogic)this.gameObject.GetComponent(typeof(Attachment_BaseLogic));						
						attachController.RegisterBoundary((Transform)markers[i]);	
						break;
					}
				}

				
				return substitute;
		}
	
}

/*
 * Pivots the P90 magazine between a lowered and a raised angle as a drag's height changes, and on
 * release while raised runs the eject and reload animations and then refills ammo. Start reads
 * both angles from marker children of Z_P90MagazineRoot and parents this object under the
 * magazine. HandleDown compares the trigger hit height with a stored offset and starts
 * PivotMagazine once the height moves past dragResistance. HandleRelease acts only if the magazine
 * is raised. Both coroutines keep SimManager input locked until they finish.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class P90_MagazineLogic : MonoBehaviour
{
    private SimManager controllerSimManager;
    private SimWeaponManager controllerWeaponManager;
    private Transform magazine;
    float magazineDownRot;
    float magazineUpRot;
    bool magazineUp = false;
    string magEjectAnimation = "P90_MagEject_copy";

    int dragDirection;
    /// <summary>
    /// Height the next toggle is measured from. It is reset after each toggle, so flipping back
    /// needs a fresh drag of dragResistance the other way.
    /// </summary>
    float touchOffset;

    int magazineRotateRate = 8;
    public float dragResistance;

    public virtual void Start() 
    {
        controllerSimManager = (SimManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimManager));
        controllerWeaponManager = (SimWeaponManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager));

        name = "C_Attachment";
        Transform markerRoot = GameObject.Find("Z_P90MagazineRoot").transform;
        
        foreach (Transform objectInPath in markerRoot)
                {                         
					string nameOfObject = objectInPath.name;

					if(nameOfObject == "Z_MagazineMaxRot")
                    {                                                                                        
						magazineUpRot = objectInPath.eulerAngles.z;
						continue;
					}
					if(nameOfObject == "Z_Magazine")
					{
						magazine = objectInPath;
						gameObject.transform.parent = magazine;
						magazineDownRot = objectInPath.eulerAngles.z; //curious that this is lower...
					}
				}
    }

    public virtual void HandleDown() 
    {                
        float dragValue = controllerSimManager.GetTriggerHitPoint().y;

        
        // OFFSETDONE is a static flag on SimManager. While it is false, the current height becomes
        // the reference, so this reading is compared against itself.
        if(SimManager.OFFSETDONE == false)
        {
            SimManager.OFFSETDONE = true;
            touchOffset = dragValue;
        }        
        
        if(!magazineUp)
        {
            // Example: with an offset of 0.20 and dragResistance of 0.05, a reading of 0.26 raises
            // the magazine and sets the offset to 0.26, so lowering then needs a reading below
            // 0.21.
            if(dragValue > touchOffset + dragResistance)
            {
            
                magazineUp = true;
                StartCoroutine(PivotMagazine());
                touchOffset = dragValue;
                return;
            }
        }
        else if(dragValue < touchOffset - dragResistance)
        {
            magazineUp = false;
            StartCoroutine(PivotMagazine());
            touchOffset = dragValue;
            return;
        }
    }

	public virtual IEnumerator PivotMagazine() 
	{
	
	controllerSimManager.LockInput(true);
            float dest = 0;
            if(magazineUp) 
            {
                dest = magazineUpRot;               
            }
            else 
            {
                dest =  magazineDownRot;
            }
            
            float startRot = magazine.eulerAngles.z;
            float i= 0.0f;
            
            while(i < 1.0f)
            {
                i+= Time.deltaTime * magazineRotateRate;
                
                Vector3 rot = magazine.eulerAngles;
                // Mathf.Lerp clamps i to 1, so the last frame lands exactly on dest even when i
                // overshoots. At a rate of 8 this takes about 1/8 second.
                rot.z = Mathf.Lerp(startRot,dest,i);
                magazine.eulerAngles = rot;
                
            	yield return null;
            }
            
            controllerSimManager.LockInput(false);
     }

	public virtual IEnumerator HandleRelease () 
    {
                
        if(magazineUp) //we're in a released state
        {            
            controllerSimManager.LockInput(true);
            SimWeaponManager.WEAPON.animation.Rewind(magEjectAnimation);
            SimWeaponManager.WEAPON.animation.Play(magEjectAnimation);
            // Yielding the SimManager-run AnimationWait makes the reload clip start only after the
            // eject clip has finished.
            yield return controllerSimManager.StartCoroutine(controllerSimManager.AnimationWait(SimWeaponManager.WEAPON));
            controllerWeaponManager.PlayReloadAnimation();
            yield return controllerSimManager.StartCoroutine(controllerSimManager.AnimationWait(SimWeaponManager.WEAPON));
            controllerWeaponManager.SetAmmoFromCurrentMag();
            // Clears the raised state, so a later release does nothing until the magazine is
            // dragged up again.
            magazineUp = false;
            controllerSimManager.LockInput(false);
        }        
    }
}

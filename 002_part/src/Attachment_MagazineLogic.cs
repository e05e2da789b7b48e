/*
 * Sets a weapon's magazine capacity from this attachment, either on the sim weapon manager of the
 * LocalControl-tagged object or on the gun of the Gun-tagged object, as chosen by the attachment's
 * base logic flags.
 */
using System;
using UnityEngine;
[Serializable]
public class Attachment_MagazineLogic : MonoBehaviour
{
	public int myMagazineCapacity;
	public bool isNativeMag;
	// Use this for initialization
	public virtual void InitAttachment ()
	{
		Attachment_BaseLogic attLogic = (Attachment_BaseLogic)gameObject.GetComponent(typeof(Attachment_BaseLogic));
		// Preview-only attachments skip both branches, because the else below pairs with the inner
		// useSimControls check.
		if(!attLogic.previewOnly)
		if(attLogic.useSimControls)
		{
			SimWeaponManager simWeapon = (SimWeaponManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager));
			if(isNativeMag)
			{
				// A native magazine adds to current ammo: 10 ammo plus capacity 5 gives 15.
				simWeapon.AlterMagazineCapacity(0);
				simWeapon.AlterMagazineCapacity(simWeapon.GetAmmo() + myMagazineCapacity);
			}
			else
				simWeapon.AlterMagazineCapacity(myMagazineCapacity);
		}
		else
		{
			GameObject gunObject = GameObject.FindWithTag("Gun");
			if(gunObject)
			{
				RangeGunHandler gun = (RangeGunHandler)gunObject.GetComponent(typeof(RangeGunHandler));
				if(gun)
					if(isNativeMag)
						gun.AlterMagazineCapacity(gun.maxMagCapacity + myMagazineCapacity);
					else
						gun.AlterMagazineCapacity(myMagazineCapacity);
			}
		}
	}
	public virtual void  KillAttachment ()
	{
		Attachment_BaseLogic attLogic = (Attachment_BaseLogic)gameObject.GetComponent(typeof(Attachment_BaseLogic));
		// Only the sim weapon is reset.
		if(attLogic.useSimControls)
		((SimWeaponManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager))).AlterMagazineCapacity(0);
	}
	public virtual void Main (){
	}
}

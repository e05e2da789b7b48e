/// <summary>
/// Attachment_Suppressor.cs - Toggles sound suppression on and off when attaching and detatching suppressors
/// </summary>

using UnityEngine;
[System.Serializable]
public class Attachment_Suppressor : MonoBehaviour
{
	/// <summary>
	/// Initializes the attachment.
	/// </summary>
	public 
	void InitAttachment()
	{
		Attachment_BaseLogic baseComponent =  (Attachment_BaseLogic)gameObject.GetComponent(typeof(Attachment_BaseLogic));
		//Tell the simulator what's the new status of the weapon - ie suppressed or not.		
		if(!baseComponent.previewOnly)
		{
			// Only these modes report suppression to the weapon manager; the range gun handler
			// below is notified in every mode.
			switch(GlobalControl.CURRENTGAMEMODE)
			{
				case GameMode.Simulator:
				case GameMode.Upgrades:
				case GameMode.Menu:
					((SimWeaponManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager))).ToggleWeaponSuppression();
				break;
			}

			GameObject root = GameObject.FindWithTag("Gun");
			if(root)
			{
				RangeGunHandler script = (RangeGunHandler) root.GetComponent(typeof(RangeGunHandler));			
				if(script)
					((RangeGunHandler)script.GetComponent(typeof(RangeGunHandler))).AttachSuppresor();	
			}
		}
		
	}
	
	/// <summary>
	/// Kills the attachment.
	/// </summary>
	public 
	void KillAttachment()
	{
		// Removal undoes the toggle only in the same modes that applied it.
		switch(GlobalControl.CURRENTGAMEMODE)
		{
			case GameMode.Simulator:
			case GameMode.Upgrades:
			case GameMode.Menu:

			break;
			
			default:
				return;
		}
		
		
		
		Attachment_BaseLogic baseComponent =  (Attachment_BaseLogic)gameObject.GetComponent(typeof(Attachment_BaseLogic));
		// Preview attachments never toggled on, so they must not toggle off.
		if(!baseComponent.previewOnly)
			((SimWeaponManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager))).ToggleWeaponSuppression();		
	}
	
}

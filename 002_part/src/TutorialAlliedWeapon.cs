/*
 * Gives out a free M1911 after an update notice. State is kept in three fields. isStarted stops a
 * second activation in the same session. isPopRun records that the update popup was closed.
 * eventStep moves the weapon step forward. The update popup's callback, GenPopRun, sets isPopRun
 * and restarts the tutorial, so the next Run reaches the weapon step. That step either shows the
 * gift dialogue or ends the tutorial when Player extraData already holds "M1911Received".
 */
using UnityEngine;
[System.Serializable]
public class TutorialAlliedWeapon : TutorialEvent
{
	private bool isStarted = false;
	private int eventStep = 0;
	private bool isPopRun = false;

	public override bool CheckForActivation()
	{
		if (GlobalControl.debugDisplay == true)
		Debug.Log("Checking if allied weapon should be given out - Gamemode: " + GlobalControl.CURRENTGAMEMODE + " extraweaponstut is " + GlobalControl.EXTRAWEAPONSTUT + " and showcase is " + GlobalControl.SHOWCASEMODE);
		if (GlobalControl.EXTRAWEAPONSTUT == false && GlobalControl.CURRENTGAMEMODE == GameMode.Menu && isStarted == false)
		{	
			Init();
			Run();
			return true;
		}
		//This is to prevent multiple entries on the same session
		else if (isStarted == true)
		{
			// A started event still advances through Run, but reports false so it is not counted
			// as a new activation.
			Run();
			return false;
		}
		return false;
	}
	public override void Init()
	{
		GlobalControl.LASTACTIVETAB = 1;
		if (GlobalControl.debugDisplay == true)
		Debug.Log("Initing wep give step lol");
		isStarted = true;
	}

	public override void Run()
	{
		// Until GenPopRun has fired, every Run call shows the update popup again.
		if (isPopRun == false)
			MenuInterface.selfReference.ShowGenericLargePopup("NEW UPDATE", "Welcome to the Gun Club 3 Allied update! We've got lots of new features to try out!\n\n- New Allied Range, with new events & competitions!\n- Challenge friends and view your range replays!\n- New Allied Guns, including a free M1911!\n- Camouflage can now be applied to attachments!\n- Fire select in range!", (GenPopRun));
		else if (eventStep == 0)
		{
			if (Player.Instance.extraData.Contains("M1911Received") == false)
			{
				if (GlobalControl.debugDisplay == true)
					Debug.Log(" No Allied Weapon Yet");
				GlobalControl.FREEWEAPON = GlobalControl.weapon_M1911;
				MenuInterface.selfReference.ShowDialoguePopup(GlobalControl.SHOPGIRLNAME, "You'll need an authentic Allied weapon for the new range. I'm going to set you up with a free M1911 pistol, one of the most iconic weapons in history.", "FREE WEAPON", "", false, "OKAY", "DealerGiftWeapon", "", "", "shopgirlallied", false);
				// After this, eventStep is 1 and no branch matches, so further Run calls do
				// nothing.
				eventStep += 1;
			} else
            {
				if (GlobalControl.debugDisplay == true)
					Debug.Log(" Got Allied Weapon ");
				MenuInterface.selfReference.TutorialEndFromDialogue();
			}


		}
	}
	public override void GenPopRun()
    {
		// The flag is set before the restart so the Run it triggers takes the weapon branch
		// instead of reopening the popup.
		isPopRun = true;
		MenuInterface.selfReference.TutorialStartFromDialogue();
    }
	public override void Complete()
	{
		if (GlobalControl.debugDisplay == true)
		Debug.Log("Ending allied weapon tut step");
	}
}

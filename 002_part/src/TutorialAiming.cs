/*
 * Runs the pistol aiming tutorial from the menu. CheckForActivation passes only in Menu mode when
 * the tutorial start is ready and the aiming tutorial is not already on; Init then sets that flag
 * and shows the shop dialogue. Run loads the tutorial range. Complete clears the flag so a later
 * check can pass again.
 */
using UnityEngine;
[System.Serializable]
public class TutorialAiming : TutorialEvent
{
	public override bool CheckForActivation()
	{
		// The last active tab is set to 1 on every check, whether or not the tutorial activates.
		GlobalControl.LASTACTIVETAB = 1;
		if (GlobalControl.debugDisplay == true)
		Debug.Log("Checking if aiming tutorial should be activated - Gamemode: " + GlobalControl.CURRENTGAMEMODE);
		if (GlobalControl.CURRENTGAMEMODE == GameMode.Menu && GlobalControl.AIMINGTUTORIALON == false && GlobalControl.TUTORIALSTARTREADY == true)
		{	
			Init();
			return true;
		}
		return false;
	}
	public override void Init()
	{
		GlobalControl.LASTACTIVETAB = 1;
		// Setting this flag before the dialogue makes the check above fail on any later call until
		// Complete clears it.
		GlobalControl.AIMINGTUTORIALON = true;
		MenuInterface.selfReference.ShowDialoguePopup(GlobalControl.SHOPGIRLNAME, "Hi there! You must be new around here.\n\nIf you're looking to buy some weapons, I'm your gal. But before I sell you anything, let's make sure you know how to handle a gun.\n\nTake this pistol and show me what you can do.", "WELCOME", "You have been loaned an Eagle AE pistol.", false, "OKAY", "TutorialStartFromDialogue", "", "", "shopgirl");
	}
	public override void Run()
	{
		if (GlobalControl.debugDisplay == true)
		Debug.Log("OKAY GOTTA START THE AIMING TUTORIAL NOW LOL");
		MenuInterface.selfReference.LoadTutorialRange();
	}
	public override void Complete()
	{
		if (GlobalControl.debugDisplay == true)
		Debug.Log("End and clean up any remaining parts of the tutorial step");
		GlobalControl.AIMINGTUTORIALON = false;
	}
}

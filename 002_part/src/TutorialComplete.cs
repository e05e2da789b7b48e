/*
 * A tutorial step that shows the closing "Tutorial Complete" dialogue, but only in game modes
 * other than upgrades, map view, the ranges and the dealer, and not in simulator showcase.
 * CheckForActivation calls Init, which finds the MenuInterface on the UI-Master object, resets the
 * step counter and sets isOn. Run then shows the popup once, and Complete clears isOn.
 */
using UnityEngine;

[System.Serializable]
public class TutorialComplete : TutorialEvent {

	
	MenuInterface mui;
	int stepNo;
	private bool isOn;

	public TutorialComplete()
	{
	}
	
	public override bool CheckForActivation ()
	{
		// isOn blocks re-activation while this step is already running.
		if(!isOn && GlobalControl.CURRENTGAMEMODE != GameMode.Upgrades && GlobalControl.CURRENTGAMEMODE != GameMode.MapView
		   && GlobalControl.CURRENTGAMEMODE != GameMode.ChallengeRange && GlobalControl.CURRENTGAMEMODE != GameMode.Dealer 
		   && GlobalControl.CURRENTGAMEMODE != GameMode.SimpleRange && GlobalControl.SHOWCASEMODE != ShowcaseMode.Simulator)
		{
			Init();
			return true;
		}
		return false;
	}
	
	public override void Init()
	{
		mui = (MenuInterface)GameObject.Find("UI-Master").GetComponent("MenuInterface");
		stepNo = 0;

		isOn = true;

		mui.TutorialStartFromDialogue();
	}
	
	public override void Run()
	{
		// stepNo becomes 1 after the first Run, so later Run calls do nothing and the popup is
		// shown only once.
		if(stepNo == 0)
		{
			mui.ShowDialoguePopup(GlobalControl.SHOPGIRLNAME, "Now you know how this place works, there's nothing left but to go out there and make a name for yourself.\n\nIf you come back every day you'll get a bonus reward. The reward will increase for each consecutive day you participate, so check back in regularly. Time to claim today's   $      [#8EF98D]cash bonus[#FFFFFF]. See you on the range!", "CONGRATULATIONS", "Tutorial Complete", false, "OKAY", "TutorialFinalEndFromDialogue", "", "", "shopgirl");
			mui.ParseCashIcon();
			stepNo ++;
		}
	}
	
	public override void Complete()
	{
		if(GlobalControl.debugDisplay)Debug.Log("End and clean up any remaining parts of the tutorial step");
		// Clearing isOn lets CheckForActivation start this step again.
		isOn = false;
	}
}

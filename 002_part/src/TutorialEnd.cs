/*
 * A tutorial step shown when the game is at the menu, a showcase mode other than NoShowcase is
 * set, and TUTORIALENDING is false. Init finds the MenuInterface and opens the daily trials
 * dialogue, and Run hands control to the menu's TutorialEndFromDialogue. It keeps no activation
 * flag of its own and relies on GlobalControl.TUTORIALENDING.
 */
using UnityEngine;

[System.Serializable]
public class TutorialEnd : TutorialEvent {
	
	MenuInterface mui;
	
	public TutorialEnd()
	{
	}
	
	public override bool CheckForActivation ()
	{
		if(GlobalControl.debugDisplay)Debug.Log("Checking if end of tutorial should be activated - Gamemode: " + GlobalControl.CURRENTGAMEMODE);
		if(!GlobalControl.TUTORIALENDING && GlobalControl.CURRENTGAMEMODE == GameMode.Menu &&
		   GlobalControl.SHOWCASEMODE != ShowcaseMode.NoShowcase)
		{
			Init();
			return true;
		}
		return false;
	}
	
	public override void Init()
	{
		mui = (MenuInterface)GameObject.Find("UI-Master").GetComponent("MenuInterface");
		// The OKAY button is given the callback name "TutorialStartFromDialogue".
		mui.ShowDialoguePopup(GlobalControl.TRAINERNAME, "That's enough for now - you get the idea. You get one run with the loaned weapon on each new daily, but you can play through them again with your own as much as you'd like. Check in daily for new activities and bigger prizes.", "DAILY TRIALS", "New Daily Trials are available every day!", false, "OKAY", "TutorialStartFromDialogue", "", "", "training");
	}
	
	public override void Run()
	{
		// There is no step guard, so this runs on every call, and it needs mui from Init.
		mui.TutorialEndFromDialogue();
	}
	
	public override void Complete()
	{
		if(GlobalControl.debugDisplay)Debug.Log("End and clean up any remaining parts of the tutorial step");
	}
}

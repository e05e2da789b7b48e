/*
 * Runs the accuracy training tutorial as a step machine on stepNo. Each Run call does one step;
 * popup callbacks trigger the next call. Activation from map view starts at step 0, which
 * highlights the back button, and step 1 goes back to the showcase. Activation from the menu with
 * a showcase open sets ignoreMap and jumps straight to step 2. Step 2 selects the accuracy upgrade
 * and prompts to buy. Step 3 buys it. Step 4 loops back to 3 while TUT_FAILCHECK is set. Complete
 * clears the shared GlobalControl flags.
 */
using UnityEngine;

[System.Serializable]
public class TutorialCapacity : TutorialEvent {
	//BASIC SET UP STEPS 'N' STUFF
	private MenuInterface mui;
	/// <summary>
	/// Runs from 0 to 5. Init resets it to 0. No branch handles 5, so Run is inert once it is
	/// reached.
	/// </summary>
	private int stepNo = 0;
	/// <summary>
	/// When true, step 0 skips the back-button path and step 1 is never run.
	/// </summary>
	private bool ignoreMap = false;

	//CHECKS IF THE EVENT SHOULD BE RUN OR NOT
	public override bool CheckForActivation()
	{
		GlobalControl.LASTACTIVETAB = 1;
		if (GlobalControl.debugDisplay == true)
		Debug.Log("Checking if RELOAD TRAINING should be activated - Gamemode: " + GlobalControl.CURRENTGAMEMODE + " Showcase Mode: " + GlobalControl.SHOWCASEMODE);
		// Map view is tested first, and it clears ignoreMap so a value left from an earlier
		// showcase activation cannot skip the back-button step.
		if (GlobalControl.CURRENTGAMEMODE == GameMode.MapView)
		{
			ignoreMap = false;
			Init();
			return true;
        }
        else if (GlobalControl.CURRENTGAMEMODE == GameMode.Menu && GlobalControl.SHOWCASEMODE != ShowcaseMode.NoShowcase)
        {
            //Start this tutorial from the showcase!
            ignoreMap = true;
            Init();
            return true;
        }
        return false;
	}
	//SETS UP THE CONDITIONS AND CONTEXT POPUP TRIGGER
	public override void Init()
	{
		// Run uses mui without looking it up, so Init must run before any Run call.
		mui = (MenuInterface)GameObject.Find("UI-Master").GetComponent(typeof(MenuInterface));
		GlobalControl.CAPATUTORIAL = true;
		stepNo = 0;
        mui.ShowDialoguePopup(GlobalControl.MECHANICNAME, GlobalControl.CERTIFICATETUTORIALTEXT + "Weapon skills are key to success here in the Club. Each weapon has its own certification certificate with several attributes to train in to unlock that weapon's true potential.\n\nFor now, let's train you in accuracy for your " + GlobalControl.ACTIVEWEAPON.nameOfItem + " which will reduce potentially costly misses.", "TIME FOR TRAINING", "New training available", false, "TRAIN", "TutorialStartFromDialogue", "", "", "mechanic");
	}
	//STEPS TO RUN THROUGH FOR THIS EVENT
	public override void Run()
	{
        // Starts null so step 2 adds a HighlightButton only when the buy button has none.
        HighlightButton highlight = null;
        if (stepNo == 0)
        {
            if (ignoreMap == false)
            {
                BoxCollider backBtn = (BoxCollider)GameObject.Find("Pop-Ups/TabBar/BackBtn/TB_BackButton").GetComponent(typeof(BoxCollider));

                mui.CreateFocusBlock(backBtn);
                backBtn.gameObject.AddComponent(typeof(HighlightButton));
                // Tapping continues with mui.TutorialStartFromDialogue, which leads into step 1.
                mui.ShowRangeTutorialPopup("Tap back to go to the showcase.", new Vector3(498.939f, 0.7588427f, 0), false, true, false, mui.TutorialStartFromDialogue);
                stepNo += 1;
            } else
            {//We are in the showcase already...
                // Jumps over step 1. The popup continues through LaunchModShowcase, so the next
                // Run lands on step 2.
                stepNo = 2;
                BoxCollider ldrBtn = (BoxCollider)GameObject.Find("UI-Master/MenuUI/ShowcasePanel/BtnStandLdr/Button_Leaderboards").GetComponent(typeof(BoxCollider));
                mui.CreateFocusBlock(ldrBtn);
                mui.TutorialCoverAllExcept(ldrBtn.gameObject.GetComponent(typeof(TutorialDisable)) as TutorialDisable);
                ldrBtn.gameObject.AddComponent(typeof(HighlightButton));
                mui.ShowRangeTutorialPopup("Tap here to enter the upgrades and training area.",
                    new Vector3(499.4689f, -0.6625936f, 0), true, true, false, mui.LaunchModShowcase);
            }
        }
        else if (stepNo == 1)
        {
            // No popup is shown in this step; stepNo still advances to 2 for the next Run.
            GlobalControl.ENDUICOVER = true;
            mui.TabBarBack();
            mui.contTutAfterShowFadeA = true;
            stepNo += 1;
        } else if (stepNo == 2)
        {
            mui.selectAccuracySU();
            mui.DisplaySimpleUpgradeItem(GlobalControl.attributeUpgrade_Accuracy1);
            GameObject go = GameObject.Find("Button_BuyWithCash");
            // Each use of go is null-guarded. If the button is missing, the highlight and focus
            // block are skipped, but the popup still shows and the step advances.
            if (go) highlight = (HighlightButton)go.GetComponent(typeof(HighlightButton));
            if (go && highlight == null)
                go.AddComponent(typeof(HighlightButton));
            if (go)
                mui.CreateFocusBlock((BoxCollider)go.GetComponent(typeof(BoxCollider)));

            //We want to touch that button to train, highlight then block focus!
            mui.ShowRangeTutorialPopupThin("Tap here to buy.", new Vector3(500.5f, -0.4431086f, 0), true, false, false, mui.TutorialStartFromDialogue);
            stepNo++;
        } else if (stepNo == 3)
        {
            //We clicked the training button, remove the highlight!
            GameObject go = GameObject.Find("Button_BuyWithCash");
            if (go) highlight = (HighlightButton)go.GetComponent(typeof(HighlightButton));
            // The highlight found on the buy button is destroyed before the purchase so it does
            // not stay on after the tap.
            if (highlight)
                Object.Destroy(highlight);
            // After this purchase, stepNo is 4, and the next Run picks its branch by
            // TUT_FAILCHECK.
            mui.buyWithCashSU();
            stepNo++;
        } else if(stepNo == 4 && GlobalControl.TUT_FAILCHECK == true)
        {//We got a low roll so it failed! Redo the popup dialogue parts!
            // The flag is cleared and stepNo is set back to 3, so a failed roll repeats the buy
            // step. This repeats until a Run at step 4 finds the flag false.
            GlobalControl.TUT_FAILCHECK = false;
            highlight = (HighlightButton)GameObject.Find("Button_BuyWithCash").GetComponent(typeof(HighlightButton));
            // Unity's bool conversion of a component is false when it is missing, so a highlight
            // is added only if none exists.
            if (highlight == false)
                GameObject.Find("Button_BuyWithCash").AddComponent(typeof(HighlightButton));
            // The focus block looks up the full hierarchy path, while the highlight uses the bare
            // object name.
            mui.CreateFocusBlock((BoxCollider)GameObject.Find("UI-Master/SimpleUpgradesUI/SU_PurchaseButtons/SimpleUgradesCash/Button_BuyWithCash").GetComponent(typeof(BoxCollider)));
            mui.ShowRangeTutorialPopupThin("Tap here to buy.", new Vector3(500.5f, -0.4431086f, 0), true, false, false, mui.TutorialStartFromDialogue);
            stepNo = 3;
        } else if(stepNo == 4)
        {
            // Without a failure, the same buy prompt is shown once more and stepNo moves to 5, the
            // end of the sequence.
            highlight = (HighlightButton)GameObject.Find("Button_BuyWithCash").GetComponent(typeof(HighlightButton));
            if (highlight == false)
                GameObject.Find("Button_BuyWithCash").AddComponent(typeof(HighlightButton));
            mui.CreateFocusBlock((BoxCollider)GameObject.Find("UI-Master/SimpleUpgradesUI/SU_PurchaseButtons/SimpleUgradesCash/Button_BuyWithCash").GetComponent(typeof(BoxCollider)));
            mui.ShowRangeTutorialPopupThin("Tap here to buy.", new Vector3(500.5f, -0.4431086f, 0), true, false, false, mui.TutorialStartFromDialogue);
            stepNo += 1;
        }
	}
	//END EVENT IN THE MANAGER ENUMERATION THING
	public override void Complete()
	{
		if (GlobalControl.debugDisplay == true)
		Debug.Log("End and clean up any remaining parts of the tutorial step");
		GlobalControl.CAPATUTORIAL = false;
        // Clearing the fail flag here stops a leftover failure from sending a later run of this
        // tutorial back to step 3.
        GlobalControl.TUT_FAILCHECK = false;
	}
}

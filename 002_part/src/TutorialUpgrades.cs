/*
 * Walks the player into buying an upgrade with cash, starting from either the map view or the
 * showcase menu. CheckForActivation picks the path through ignoreMap and calls Init, which sets
 * UPGRADETUT, resets stepNo and shows the mechanic's dialogue. Each Run call performs the step at
 * stepNo and advances it. Steps 0 and 1 lead from the map back to the showcase, 2 opens the cash
 * purchase, 3 buys, and 4 either repeats the buy prompt when TUT_FAILCHECK is set or moves on.
 * Complete clears UPGRADETUT and TUT_FAILCHECK.
 */
using UnityEngine;

[System.Serializable]
public class TutorialUpgrades : TutorialEvent {

	MenuInterface mui;
	/// <summary>
	/// Step counter for Run. At 5 or above no branch matches, so Run does nothing.
	/// </summary>
	int stepNo = 0;

	/// <summary>
	/// Set on the showcase path and cleared on the map path, so only a start in the showcase skips
	/// the back-button step.
	/// </summary>
	bool ignoreMap = false;

	public TutorialUpgrades(){


	}

	public override bool CheckForActivation(){

		if(GlobalControl.debugDisplay) Debug.Log( "Checking if UPGRADES should be activated - Gamemode: " + GlobalControl.CURRENTGAMEMODE + " Showcase Mode: " + GlobalControl.SHOWCASEMODE);
		if(GlobalControl.CURRENTGAMEMODE == GameMode.MapView ){

			ignoreMap = false;
			Init();
			return true;
		}

		else if(GlobalControl.CURRENTGAMEMODE == GameMode.Menu && GlobalControl.SHOWCASEMODE != ShowcaseMode.NoShowcase ){

			ignoreMap = true;
			Init();
			return true;
		}

		else{ return false; }

	}

	public override void Init(){


		mui = GameObject.Find("UI-Master").GetComponent<MenuInterface>();

		GlobalControl.UPGRADETUT = true;
		stepNo = 0;

        mui.ShowDialoguePopup( ""+GlobalControl.MECHANICNAME, ""+
                             "Hate to say it, but that punk's right.\n" +
                             "You'll never beat that range without more firepower.\n" +
                             "\nLuckily for you, firepower is my bread and butter.\n" +
                             "Step into my workshop and let's tweak that shooter.", ""+
                             "UPGRADE", ""+
                             "You can buy or earn cash to upgrade your weapons.", false, ""+
                             "OKAY", ""+
                             "TutorialStartFromDialogue", ""+
                             "", ""+
                             "", ""+
                             "mechanic");



	}

	public override void Run(){

		HighlightButton tempHigh;


		if( stepNo == 0 ){

			if(!ignoreMap){
				BoxCollider backBtn = GameObject.Find("Pop-Ups/TabBar/BackBtn/TB_BackButton").GetComponent<BoxCollider>();
				mui.CreateFocusBlock( backBtn );
				backBtn.gameObject.AddComponent<HighlightButton>();

				mui.ShowRangeTutorialPopup( "Tap back to go to the showcase.",
											new Vector3( 498.939f,0.7588427f, 0), false,
											true, false, new ActionCallable(() => mui.TutorialStartFromDialogue()) );
				stepNo++;
			}
			else{

				// Skips step 1, which only returns from the map, so the next Run call goes
				// straight to the purchase step.
				stepNo = 2;
				BoxCollider ldrBtn = GameObject.Find("UI-Master/MenuUI/ShowcasePanel/BtnStandLdr/Button_Leaderboards").GetComponent<BoxCollider>();

				mui.CreateFocusBlock( ldrBtn );
				// Passes this button's TutorialDisable as the single exception when covering the
				// UI.
				mui.TutorialCoverAllExcept( ldrBtn.gameObject.GetComponent<TutorialDisable>() );
				ldrBtn.gameObject.AddComponent<HighlightButton>();

				mui.ShowRangeTutorialPopup( "Tap here to upgrade your weapon.",
											new Vector3( 499.4689f,-0.6625936f, 0), true,
											true, false, new ActionCallable(() => mui.LaunchModShowcase()) );
			}
		}

		else if( stepNo == 1 ){

			// Reached only on the map path. It sets ENDUICOVER, backs out of the tab bar and sets
			// contTutAfterShowFadeA before moving on to step 2.
			GlobalControl.ENDUICOVER = true;
			mui.TabBarBack();

			mui.contTutAfterShowFadeA = true;
			stepNo++;

		}

		else if( stepNo == 2 ){

			 			mui.selectDamageSU();

			 			// A HighlightButton is added only when none is present, so repeated
			 			// prompts do not stack highlights on the button.
			 			tempHigh = GameObject.Find("Button_BuyWithCash").GetComponent<HighlightButton>();
			 			if(!tempHigh) GameObject.Find("Button_BuyWithCash").AddComponent<HighlightButton>();

			 			mui.CreateFocusBlock( GameObject.Find("UI-Master/SimpleUpgradesUI/SU_PurchaseButtons/SimpleUgradesCash/Button_BuyWithCash").GetComponent<BoxCollider>() );
			 			mui.ShowRangeTutorialPopupThin( "Tap here to buy.", new Vector3(500.5f,-0.4431086f, 0), true, false, false, new ActionCallable(() => mui.TutorialStartFromDialogue()));

			 			stepNo++;
		}

		else if (stepNo == 3){

						tempHigh = GameObject.Find("Button_BuyWithCash").GetComponent<HighlightButton>();
			 			// The highlight is removed before buying, so step 4 can add a fresh one.
			 			if(tempHigh) Destroy(tempHigh);


			 			mui.buyWithCashSU();
			 			stepNo++;
		}

		else if (stepNo == 4 && GlobalControl.TUT_FAILCHECK ){

                        // This fail-check branch must stay before the plain stepNo == 4 branch;
                        // otherwise a failed purchase would advance to 5 instead of retrying.
                        // Example: 2 then 3 (buy), then 4 with TUT_FAILCHECK set. The flag is
                        // cleared, the prompt is shown again and stepNo returns to 3, so the next
                        // Run call buys again.
                        GlobalControl.TUT_FAILCHECK = false;

                        tempHigh = GameObject.Find("Button_BuyWithCash").GetComponent<HighlightButton>();
                        if(!tempHigh) GameObject.Find("Button_BuyWithCash").AddComponent<HighlightButton>();

                        mui.CreateFocusBlock( GameObject.Find("UI-Master/SimpleUpgradesUI/SU_PurchaseButtons/SimpleUgradesCash/Button_BuyWithCash").GetComponent<BoxCollider>() );
                        mui.ShowRangeTutorialPopupThin( "Tap here to buy.", new Vector3(500.5f,-0.4431086f, 0), true, false, false, new ActionCallable(() => mui.TutorialStartFromDialogue()));

                        stepNo = 3;


		}

		else if (stepNo == 4){


                        // With no failure flagged, the buy prompt is shown once more and stepNo
                        // reaches 5, where Run stops matching.
                        tempHigh = GameObject.Find("Button_BuyWithCash").GetComponent<HighlightButton>();
                        if(!tempHigh) GameObject.Find("Button_BuyWithCash").AddComponent<HighlightButton>();

                        mui.CreateFocusBlock( GameObject.Find("UI-Master/SimpleUpgradesUI/SU_PurchaseButtons/SimpleUgradesCash/Button_BuyWithCash").GetComponent<BoxCollider>() );
                        mui.ShowRangeTutorialPopupThin( "Tap here to buy.", new Vector3(500.5f,-0.4431086f, 0), true, false, false, new ActionCallable(() => mui.TutorialStartFromDialogue()));

                        stepNo++;
		}

	}



	public override void NoDel(){}

	public override void Complete(){
		if(GlobalControl.debugDisplay) Debug.Log("End and clean up any remaining parts of the tutorial step");

		GlobalControl.UPGRADETUT = false;
		GlobalControl.TUT_FAILCHECK = false;

	}

	/// <summary>
	/// Adapts a System.Action to Boo's ICallable for the popups; Call ignores its arguments and
	/// returns null.
	/// </summary>
	private sealed class ActionCallable : Boo.Lang.ICallable {

		private readonly System.Action action;

		public ActionCallable(System.Action action){
			this.action = action;
		}

		public object Call(object[] args){
			action();
			return null;
		}
	}

}

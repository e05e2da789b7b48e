/*
 * Shows the post-upgrade step that sends the player back to retry the competition event.
 * CheckForActivation sets LASTACTIVETAB to 1, then chooses from the game mode whether the guided
 * steps run. It then calls Init, which sets both tutorial flags and shows the mechanic's dialogue.
 * Run advances through inStep, and Complete clears the flags.
 */
using UnityEngine;

[System.Serializable]
public class TutorialUpgraded : TutorialEvent {

	MenuInterface mui;

	/// <summary>
	/// Step counter for Run. At 0 it shows the Next prompt and at 1 it highlights the range event.
	/// At -1, set when ignoreSteps is true, Run matches no branch and does nothing.
	/// </summary>
	int inStep = 0;

	bool ignoreSteps = false;


	public TutorialUpgraded(){

	}

	public override bool CheckForActivation(){

		GlobalControl.LASTACTIVETAB = 1;

		if(GlobalControl.debugDisplay) Debug.Log( "Checking if Upgraded-Beatable tut should be activated - Gamemode: " + GlobalControl.CURRENTGAMEMODE + " - Showcase: " + GlobalControl.SHOWCASEMODE, this);

		// Only a menu start with a showcase plays the guided steps. A plain menu or the action
		// range still shows the dialogue but skips the steps.
		if(GlobalControl.CURRENTGAMEMODE == GameMode.Menu && GlobalControl.SHOWCASEMODE != ShowcaseMode.NoShowcase ){

			ignoreSteps = false;
			Init();
			return true;
		}

		else if(GlobalControl.CURRENTGAMEMODE == GameMode.Menu ){

			ignoreSteps = true;
			Init();
			return true;
		}

		else if(GlobalControl.CURRENTGAMEMODE == GameMode.ActionRange ){

			ignoreSteps = true;
			Init();
			return true;
		}

		else{ return false; }
	}

	public override void Init(){


		mui = GameObject.Find("UI-Master").GetComponent<MenuInterface>();

		GlobalControl.BEATABLETUT = true;
		GlobalControl.UNBEATABLETUT = true;

		if(!ignoreSteps){
		    inStep = 0;
		}
		else{
		    inStep = -1;
		}

		mui.ShowDialoguePopup( ""+GlobalControl.MECHANICNAME, ""+
							 "Now we're talking!\n" +
							 "\nWith this new ammo your gun will pack more punch than a heavyweight at a christmas party... or something...\n" +
							 "you know what I mean.\n" +
							 "\nHead back to that qualifer and give it another shot!", ""+
							 "NICE UPGRADE", ""+
							 "Retry the Competition Event with your new upgrade.", false, ""+
							 "OKAY", ""+
							 "TutorialStartFromDialogue", ""+
							 "", ""+
							 "", ""+
							 "mechanic");


	}

	public override void Run(){

        if(inStep == 0){


        		mui.CreateFocusBlock( GameObject.Find("UI-Master/MenuUI/ShowcasePanel/BtnStandNxt/Button_Next").GetComponent<BoxCollider>() );
                // The popup's callback opens the map view, where step 1 highlights the range
                // event.
                mui.ShowRangeTutorialPopupThin( "Tap 'Next' to go to the range",
                                        new Vector3( 500.95f,-0.608062695f, 0), true, true, true, new ActionCallable(() => mui.LaunchMapView()));
                inStep++;

           }

        else if (inStep == 1){
        	// inStep is not advanced past 1 here, so this branch is reached again on each later
        	// Run call.
        	GameObject.Find("MapViewPrefab(Clone)/MapView_Event/Event_Range").AddComponent<HighlightButton>();
        }



	}



	public override void NoDel(){}

	public override void Complete(){
		if(GlobalControl.debugDisplay) Debug.Log("End and clean up any remaining parts of the tutorial step");

		GlobalControl.BEATABLETUT = false;
		GlobalControl.UNBEATABLETUT = false;
	}

	/// <summary>
	/// Wraps a System.Action as a Boo ICallable so a lambda can serve as a popup callback; Call
	/// ignores its arguments and returns null.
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

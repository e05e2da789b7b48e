/*
 * Offers a capacity-upgrade tutorial in the menu when a showcase mode is set. CheckForActivation
 * calls Init on success, which finds the menu interface, raises the tutorial flags and shows a
 * dialogue whose buttons name the TutorialEndFromDialogue and LaunchModShowcase handlers. Run, at
 * step zero, selects the capacity upgrade and ends the dialogue, and Complete clears the accuracy
 * flag.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TutorialAccuracy : TutorialEvent
{
    private MenuInterface mui;
    private int stepNo;
    private bool ignoreMap;

    public override bool CheckForActivation()
    {
        // This assignment happens on every check, whether or not the tutorial activates.
        GlobalControl.LASTACTIVETAB = 1;

        if (GlobalControl.debugDisplay)
            Debug.Log("Checking if capacity tut should be activated - Gamemode: " + GlobalControl.CURRENTGAMEMODE);

        if (GlobalControl.CURRENTGAMEMODE == GameMode.Menu && GlobalControl.SHOWCASEMODE != ShowcaseMode.NoShowcase)
        {
            ignoreMap = true;

            Init();
            return true;
        }
        return false;
    }

    public override void Init()
    {
        mui = GameObject.Find("UI-Master").GetComponent<MenuInterface>();

        GlobalControl.ACCURATUTORIAL = true;
        GlobalControl.TUTCAPASPARKLE = true;
        stepNo = 0;

        // The message names the active weapon, so ACTIVEWEAPON must be set before Init runs.
        var message = "Hey Rockefeller, why don't you spend some of that cash on a capacity upgrade for your " + GlobalControl.ACTIVEWEAPON.nameOfItem + "?" +
            "\n\n" + "Less time reloading means more time shooting. Or tweeting about shooting. Or tweeting about your cats shooting." +
            "\n\n" + "So how 'bout it?";

        mui.ShowDialoguePopup(GlobalControl.MECHANICNAME, message, "CAPACITY TRAINING", "You can accept or declide this offer as desired.", true, "NO THANKS", "TutorialEndFromDialogue", "UPGRADE", "LaunchModShowcase", "mechanic");
    }

    public override void Run()
    {
        if (stepNo == 0)
        {
            mui.selectCapacitySU();
            mui.TutorialEndFromDialogue();
        }
    }

    public override void Complete()
    {
        if (GlobalControl.debugDisplay)
            Debug.Log("End and clean up any remaining parts of the tutorial step");

        GlobalControl.ACCURATUTORIAL = false;
    }
}

using UnityEngine;

/// <summary>
/// Walks tutorialEvents in order; tutorialEventIndex equal to or past the array length means the
/// tutorial is finished.
/// </summary>
[System.Serializable]
public class TutorialHandler : MonoBehaviour 
{
	public TutorialEvent[] tutorialEvents;
	public int tutorialEventIndex = 0;
	public bool debugSkipAtStartup = false;
	
	bool isInit = false;
	
	public int alliedTutorialStartPoint = 22;
	
	// Use this for initialization
	public virtual void Init () 
	{
		if(GlobalControl.debugDisplay == true){
			Debug.Log("Initialising TutorialHandler");
		}
		
		// Resume from the stage saved with the player, so completed steps are not replayed.
		tutorialEventIndex = Player.Instance.tutorialStage;
		
		
		if(debugSkipAtStartup == true){
			
			// Setting the index to the length marks every step done, and saving stores that on the
			// player.
			tutorialEventIndex = tutorialEvents.Length;
			SaveTutorialStatus();
		}
		
		isInit = true;
		
	}
	
	// Check if any tutorial events should activate
	public virtual bool CheckActivation () 
	{
		if(isInit == false)
		{
			Init();
		}
		
		// can't activate anything because we've passed then end of all the events
		if(tutorialEventIndex >= tutorialEvents.Length) return false;
		
		// can't activate because we don't have server session sorted yet - this needs to happen before all this stuff
		if(ServerManager.Session.newDeviceInUseChecked == false) return false;
		
		if(GlobalControl.debugDisplay == true)
		{
			Debug.Log("TutHandler - Check if a part of the tutorial is ready to activate");
		}
		
		// Only the current step is checked; later steps wait until it completes.
		return tutorialEvents[tutorialEventIndex].CheckForActivation();
	}
	
	// Activate the current tutorial event directly (start it)
	public virtual void StartTutorial()
	{		
		if(isInit == false) Init();
		
		if(tutorialEventIndex >= tutorialEvents.Length) return;
		tutorialEvents[tutorialEventIndex].Run();	
	}
	
	// End the current tutorial event and progress to next stage of the tutorial
	public virtual void EndTutorialEvent()
	{
		if(isInit == false) return;
		
		if(tutorialEventIndex >= tutorialEvents.Length) return;
		
		tutorialEvents[tutorialEventIndex].Complete();
		// Advance before saving so the stored stage points at the next step, not the one just
		// finished.
		tutorialEventIndex++;
		
		// Save the tutorial state in the player object
		SaveTutorialStatus();
		Player.Save();
		// Lets the next step start straight away if its conditions already hold.
		CheckActivation();
		
	}
	
	public virtual bool IsTutorialActive()
	{
		if(isInit == false) return false;
		
		if(tutorialEventIndex >= tutorialEvents.Length) return false;
		
		return tutorialEvents[tutorialEventIndex].GetIsActive();
	}
	
	public virtual bool IsTutorialActiveAtIndex(int atIndex)
	{
		if(isInit == false) return false;
		if(tutorialEventIndex >= tutorialEvents.Length) return false;
		if(tutorialEvents[tutorialEventIndex].GetIsActive() && atIndex == tutorialEventIndex)
		{
			return true;
		}
		return false;
	}
	
	public virtual void SkipTutorial()
	{
		if(isInit == false) return;
		
		// Completes the current step first so its cleanup runs before the index jumps to the end;
		// no later step is checked, and the skipped tutorial is saved with the player.
		if(tutorialEventIndex < tutorialEvents.Length) tutorialEvents[tutorialEventIndex].Complete();
		tutorialEventIndex = tutorialEvents.Length;	
		SaveTutorialStatus();
		Player.Save();
	}
	
	public virtual void SaveTutorialStatus()
	{
		Player.Instance.tutorialStage = tutorialEventIndex;
	}
	
	public virtual bool IsTutorialEnded()
	{
		// The saved stage is read first, as the menu asks before any step is checked
		if(isInit == false) Init();
		if(tutorialEventIndex >= tutorialEvents.Length) return true;
		return false;
	}
	
	public virtual bool IsAlliedTutorialActive()
	{
		// True from the allied start point through the end, including after the last step; with
		// the default 22 that is index 22 onward.
		if(tutorialEventIndex <= tutorialEvents.Length && tutorialEventIndex >= alliedTutorialStartPoint)
		{
			return true;
		}
		return false;
	}	
	
	/// <summary>
	/// Does not save to the player and does not run Complete on the step being left.
	/// </summary>
	public virtual void SetTutorialEventIndex(int tutorialEventIndex)
	{
		this.tutorialEventIndex = tutorialEventIndex;
	}
}

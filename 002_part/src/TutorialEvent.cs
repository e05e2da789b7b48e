using UnityEngine;

/// <summary>
/// Base for one tutorial step; subclasses override these hooks and the handler calls them in order:
/// CheckForActivation, Run, then Complete.
/// </summary>
[System.Serializable]
public class TutorialEvent : MonoBehaviour
{
	public bool isActive;
	
	public virtual bool GetIsActive()
	{
		return isActive;
	}

	public virtual void SetIsActive(bool newState)
	{
		isActive = newState;
	}
	
	// Check if tutorial event meets the requirements to start
	public virtual bool CheckForActivation () 
	{
		Debug.Log("Check if tutorial event should be activated");
		// Base step never activates by itself, so a subclass must override this to be started
		// through CheckActivation.
		return false;
	}

	// Initialization for when a state begins and progresses to running
	public virtual void Init ()
	{
		Debug.Log("Init anything the tutorial event needs");
	}
	
	public virtual void Run ()
	{
		Debug.Log("Show tutorial event objects and start tutorial event run");
	}

	// Clean up
	public virtual void Complete ()
	{
		Debug.Log("End and clean up any remaining parts of the tutorial step");
	}

	// Callback for when the step's generic large popup is closed: the step goes on
	public virtual void GenPopRun ()
	{
		MenuInterface.selfReference.TutorialStartFromDialogue();
	}

	// Callback for a popup that should do nothing when closed
	public virtual void NoDel ()
	{
		Debug.Log("Popup closed with nothing more to run");
	}


}

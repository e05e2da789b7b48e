/*
 * Shows the downloaded challenge's user name and a running clock of the time since the frame was
 * last enabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReplayUIFrame : MonoBehaviour
{
	public SpriteText usernameLabel;
	public SpriteText timerLabel;
	public SpriteText fDotLabel;
	public SpriteText typeLabel;
	
	private float startTime;
	private bool timerRunning;
	
    public virtual void OnEnable ()
	{
		var username = StorageManager.Instance.downloadedChallenge.UserName;
		if (!string.IsNullOrEmpty(username))
		{
			usernameLabel.Text = username;
		}
		else
		{
			usernameLabel.Text = string.Empty;
		}
		
		startTime = Time.time;
		StartCoroutine(RunTimer());
	}

	public virtual void OnDisable ()
	{
		// Unity stops a disabled object's coroutines, so RunTimer never reaches its own reset;
		// clearing the flag here lets the next OnEnable start a new timer.
		timerRunning = false;
		usernameLabel.Text = string.Empty;
	}
	
	public virtual IEnumerator RunTimer ()
	{
		// Stops a second loop from writing the label at the same time.
		if (timerRunning)
		{
			yield break;
		}
		timerRunning = true;
		while (timerRunning && gameObject.activeInHierarchy)
		{
			timerLabel.Text = UtilsHandler.ReturnTimeFloatAsFormattedString(
				Time.time - startTime);
			yield return null;
		}
		timerRunning = false;
	}

	public virtual void Main ()
	{
	}
}

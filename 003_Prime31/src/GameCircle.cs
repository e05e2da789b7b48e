using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

public class GameCircle : MonoBehaviour {	
	
	bool usesLeaderboards;
	bool usesAchievements = true;
	bool usesWhispersync;
	
	bool achievementsGCloaded = true;
	
	
	public static GameCircle instance;
	
	void Start()
	{
		// A reload of the scene brings another copy: the kept one already holds the callbacks
		if (instance != null && instance != this) { Destroy(this); return; }
		instance = this;
		
		InitialiseGameCircle();
		// Keeps this object alive across scene loads so the registered service callbacks still
		// reach it.
		DontDestroyOnLoad (this);
	}
	void InitialiseGameCircle()
	{
		// Limitations in GameCircle mean that there is no simple way to tell when all of the async functions have completed
		// for leaderboards and achievments on Start-Up. To get around this, we'll setup some event handlers to catch the
		// callbacks.  This will also check Service Readiness
		AGSClient.ServiceReadyEvent += serviceReadyHandler;
		AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;
		
		// Initalise all the services that your game uses.
		AGSClient.Init(usesLeaderboards, usesAchievements, usesWhispersync);
		
		AGSAchievementsClient.UpdateAchievementSucceededEvent += updateAchievementSucceeded;
		AGSAchievementsClient.UpdateAchievementFailedEvent += updateAchievementFailed;
		AGSAchievementsClient.RequestAchievementsFailedEvent += RequestAchievementsFailed;
		AGSAchievementsClient.RequestAchievementsSucceededEvent += RequestAchievementsSucceeded;
	}
	
	public void StoreAchievements(LocalAchievement[] achievements)
	{
		
		Debug.Log ("Recieved In-Game Achievements: " +achievements.Length);
		achievementsIG = achievements;
	}
	
		void RequestAchievementsFailed (string error)
	{
		Log("Failed to pull achievement list. Error: " + error);
	}
	
	void RequestAchievementsSucceeded (List<AGSAchievement> listedAchievements)
	{
		Debug.Log("unlockedIG "+CountUnlocked(achievementsIG) + " unlockedGC "+CountUnlocked(listedAchievements));
		// Compares only how many are unlocked, not which ones. For example, 3 unlocked in game and
		// 2 online triggers a full resend, but equal counts over different sets do not.
		if (CountUnlocked(listedAchievements) != CountUnlocked(achievementsIG))
		{
			SyncAchievements(listedAchievements);
		}
	}
	
	int CountUnlocked(List<AGSAchievement> collection)
	{
		int count = 0;
		foreach (AGSAchievement ags in collection)
		{
			if (ags.isUnlocked)
			{
				count++;	
			}
		}
		return count;
	}
	
	int CountUnlocked(LocalAchievement[] collection)
	{
		int count = 0;
		foreach (LocalAchievement achievement in collection)
		{
			if (achievement.GetIsUnlocked())
			{
				count++;	
			}
		}
		return count;
	}
	
	void SyncAchievements(List<AGSAchievement> listedAchievements)
	{
		// add missing achievements
		Debug.Log ("_____+++++++++++_____Syncing Achievements");
		AGSAchievement[] listA = listedAchievements.ToArray();
		Debug.Log ("listedAchievements.ToArray() : " + listA.Length);
		
		Queue<string> tempQueue = new Queue<string>(); 
		// Resends every achievement unlocked in game, including ones already unlocked online, each
		// at 100 percent.
		for(int i = 0; i != achievementsIG.Length; i++) {
        if (achievementsIG[i].GetIsUnlocked())
		{
			tempQueue.Enqueue(achievementsIG[i].shortNameOfItem);
			
		}
    }
		while(tempQueue.Count > 0)
		{
			UpdateAchievement(tempQueue.Dequeue());
		}								 
	}
	
	void serviceNotReadyHandler (string error)
	{
		Log ("Service is not ready. Error: "+error);
	}
	
	void serviceReadyHandler ()
	{
		Log ("Service is ready");
		
		// request the achievements here to sync if needed
		AGSAchievementsClient.RequestAchievements ();
		if ( achievementsQueue.Count > 0)
		{
			Debug.Log ("Popping Achievements");
			PopAchievements();
		}
	}
	
	/// <summary>
	/// Every id is queued. The queue is flushed only when the service is ready and lastInQueue is
	/// true; otherwise it waits for a later such call or for serviceReadyHandler.
	/// </summary>
	public void AchievementReached(string achievementId, bool lastInQueue) { 
		achievementsQueue.Enqueue(achievementId);
		if (AGSClient.IsServiceReady() && lastInQueue)
		{
			PopAchievements();
		}
	}
	
	void PopAchievements()
	{
		while(achievementsQueue.Count > 0)
		{
			UpdateAchievement(achievementsQueue.Dequeue());
		}
	}
	
	void UpdateAchievement(string achievementId)
	{
		// The id was already dequeued, so if the service is not ready it is dropped, not requeued.
		if (AGSClient.IsServiceReady())
		{
			AGSAchievementsClient.UpdateAchievementProgress(achievementId, 100.0f);
		}
	}

	void updateAchievementSucceeded(string achievementId)
	{
		Log ("Unlocked Achievement Successfull: "+ achievementId);
	}
	
	void updateAchievementFailed(string achievementId, string error)
	{
		Log ("Unlocked Achievement Failed: " + achievementId);
	}
	
	void Log(string text)
	{
		Debug.Log (text);
	}
	
	public void ShowProfile()
	{
		if (AGSClient.IsServiceReady()) 
		{
 			AGSClient.ShowSignInPage();
		}
	}
	/// <summary>
	/// Static, so queued ids are shared by all instances and outlive any one of them.
	/// </summary>
	static Queue<string> achievementsQueue = new Queue<string>();
	
private LocalAchievement [] achievementsIG; // collection of achievements from the in-game menu
}

/*
 * Models one achievement: display text, score, tags and unlock state, plus an optional condition
 * that Validate polls to unlock it. Each instance built by the main constructor takes the next
 * value of a counter shared by all instances as its list position. Unlock stamps today's date and
 * raises a popup, while the other unlock and relock methods change state quietly. GetBaseData
 * passes id, score and date on for saving.
 */
using UnityEngine;

public class LocalAchievement
{
	public int uniqueId; //helps us to track achievements, code will take this and get the appropriate image, title, text, etc. for each achievements. can increase later to unique texts for special cases
	
	public string nameOfItem; //added for achievement notifications
	
	public string shortNameOfItem; //This does NOT have to by rean abreviation
	public string descriptionOfItem;
	
	public bool isHidden;
	public int scoreAmount;
	
	public int listIndex;//helps us to keep unlocked acheivements in unique spots in the list. Track number of acheivements - used mostly while initializing
	
	public string[] tags;
	
	public string earnedDate;
	
	private bool isUnlocked;
	private System.Func<bool> validator;
	
	/// <summary>
	/// Shallow copy: the tags array and the validator delegate are shared with the source, and
	/// listIndex is copied without advancing the counter.
	/// </summary>
	public LocalAchievement(LocalAchievement copyFrom)
	{
		this.uniqueId = copyFrom.uniqueId;
		this.nameOfItem = copyFrom.nameOfItem;
		this.shortNameOfItem = copyFrom.shortNameOfItem;
		this.descriptionOfItem = copyFrom.descriptionOfItem;
		this.scoreAmount = copyFrom.scoreAmount;
		this.isHidden = copyFrom.isHidden;
		this.tags = copyFrom.tags;
		this.earnedDate = copyFrom.earnedDate;
		this.listIndex = copyFrom.listIndex;
		this.validator = copyFrom.validator;
		this.isUnlocked = copyFrom.isUnlocked;
	}
	
	public int GetId()
	{
		return uniqueId;
	}
	
	/// <summary>
	/// Shared by all instances and never reset here, so the third achievement built with the main
	/// constructor gets listIndex 2.
	/// </summary>
	static int acListIteration = 0;
	public LocalAchievement(int newUID, string nameOfItem, string shortNameOfItem, string descriptionOfItem, System.Func<bool> newValidator,
		int newScore, bool isHidden, string[] newTags)
	{
		this.uniqueId = newUID;
		this.nameOfItem =  nameOfItem;
		this.shortNameOfItem = shortNameOfItem;
		this.descriptionOfItem = descriptionOfItem;
		this.scoreAmount = newScore;
		this.isHidden = isHidden;
		SetValidator(newValidator);
		this.tags = newTags;
		
		earnedDate = null;
		listIndex = acListIteration;
		acListIteration++;
	}
	
	public void Unlock()
	{
		isUnlocked = true;
		earnedDate = System.DateTime.Now.ToString("yyyy-MM-dd");
		// Only this unlock path shows a popup.
		AchievementPopup.NewAchievementPop(nameOfItem, shortNameOfItem);
	}
	
	/// <summary>
	/// Leaves earnedDate as it was and shows no popup.
	/// </summary>
	public void UnlockNoTriggers()
	{
		isUnlocked = true;
	}
	
	public void UnlockOnPreviousDate(string newDate)
	{
		isUnlocked = true;
		earnedDate = newDate;
	}
	
	/// <summary>
	/// Keeps earnedDate; RelockResetDate is the variant that clears it.
	/// </summary>
	public void Relock()
	{
		isUnlocked = false;
	}
	
	public void RelockNoTriggers()
	{
		isUnlocked = false;
	}
	
	public void RelockResetDate()
	{
		isUnlocked = false;
		earnedDate = null;
	}
	
	public bool GetIsUnlocked()
	{
		return isUnlocked;
	}
	
	public void SetValidator(System.Func<bool> newValidator)
	{
		validator = newValidator;
	}

	
	public void Validate()
	{
		if(isUnlocked || validator == null)
		{
			//automatically throw out without a value if it is already unlocked, or if it has no validator
			return;
		}
		
		// The condition runs only while locked, so once it returns true Unlock fires once and
		// later calls return early.
		if(validator())
		{
			Unlock();
		}
	}
	
	public bool CheckForTag(string checkTag)
	{	
		foreach(string tag in tags){
			if(tag == checkTag){return true;}
		}
		return false;
	}
	
	public Player.AchievementData GetBaseData()
	{
		return new Player.AchievementData(uniqueId, scoreAmount, earnedDate);
	}
}

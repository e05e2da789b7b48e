using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The map of ladders and events (UI-Prefabs/MapView/MapViewPrefab). Its state is static: the
/// other screens read the selected event's requirements and the challenge ladder's state from it.
/// </summary>
[System.Serializable]
public class MapView : MonoBehaviour
{
	/// <summary>
	/// True while the selected event is a competition range.
	/// </summary>
	public static bool isCompetitionRange;
	/// <summary>
	/// Lets every daily event be played when GlobalControl.UNLOCKALL is on.
	/// </summary>
	public static bool unlockAllDailyEvents;
	/// <summary>
	/// Short names of the ammunition upgrades the selected event asks for.
	/// </summary>
	public static string[] requiredItem_ammoTypes;

	// The item the last locked ladder asked for, and the event an Action or Competition ladder
	// plays as an action range with the mode it has in the other ladders that share it
	private static StoreItem requiredItem;
	private static LadderEvent actionEvent;
	private static GameMode actionEventMode;
	// Whether a challenge from the server is taken on (SetChallengeServerState)
	private static bool challengeLadder;

	// The pack shown and the ladder picked; the buttons are made from the prefab's templates
	public int pack;
	public Ladder selectedLadder;
	private List<UIButton> ladderButtons = new List<UIButton>();
	private List<UIButton> eventButtons = new List<UIButton>();

	public virtual void Start()
	{
		// Back from a range: the event played as an action range has its own mode again
		RestorePreviousGameMode();
		// A tab a pack; the map opens on the active pack, the default pack before any range
		for(int p = 0; p < GlobalControl.LADDERS.Length; p++)
		{
			int tab = p;
			UIButton tabButton = (UIButton)transform.Find("Packs/Pack_" + p).GetComponent(typeof(UIButton));
			tabButton.Text = PackHandler.rangeNames[p].ToUpper();
			tabButton.SetValueChangedDelegate(obj => SelectPack(tab));
		}
		int activePack = System.Array.IndexOf(PackHandler.rangeLevels, GlobalControl.ACTIVEPACK);
		SelectPack(activePack < 0 ? 1 : activePack);
	}

	// Shows the pack's ladders, each with how many of its events are passed
	public virtual void SelectPack(int newPack)
	{
		pack = newPack;
		GlobalControl.ACTIVEPACK = PackHandler.rangeLevels[pack];
		selectedLadder = null;
		ReturnLoanedWeapon();
		Ladder[] ladders = GlobalControl.LADDERS[pack];
		for(int i = 0; i < Mathf.Max(ladders.Length, ladderButtons.Count); i++)
		{
			UIButton button = GetButton(ladderButtons, "Ladder", i, SelectLadder);
			button.gameObject.SetActive(i < ladders.Length);
			if(i >= ladders.Length)
				continue;
			int progress = Player.LadderProgress[pack][i];
			button.Text = ladders[i].ladderName.ToUpper() + "  " + progress + "/" + ladders[i].ladderEvents.Length;
			MapViewLadderButton ladderButton = (MapViewLadderButton)button.GetComponent(typeof(MapViewLadderButton));
			ladderButton.Init();
			ladderButton.SetProgress(progress, ladders[i].ladderEvents.Length);
			ladderButton.SetSelected(false);
		}
		ShowEvents();
	}

	// A ladder opens with its licence (packs from 2 up) and a weapon of its kind owned; a locked one
	// offers what it lacks, bought with coins from the dialogue
	public virtual void SelectLadder(int ladderNumber)
	{
		Ladder ladder = GlobalControl.LADDERS[pack][ladderNumber];
		ReturnLoanedWeapon();
		requiredItem = null;
		if(!ItemOwnership.CheckLicence(ladder))
			requiredItem = ItemOwnership.GetRequiredLicence(ladder);
		else if(!ItemOwnership.GetPackWeaponOwnership(ladder))
		{
			WeaponType weaponType = ItemOwnership.GetWeaponType(ladder);
			foreach(Weapon weapon in PackHandler.GetPackWeapons(ladder.ladderPack))
			{
				if(weaponType == WeaponType.Any || weapon.weaponType == weaponType)
				{
					requiredItem = weapon;
					break;
				}
			}
		}
		if(requiredItem != null)
		{
			MenuInterface menu = MenuInterface.selfReference;
			menu.pendingPurchase = requiredItem;
			menu.ShowDialoguePopup(GlobalControl.SHOPGIRLNAME, "The " + ladder.ladderName + " needs the " + requiredItem.nameOfItem + ".\n\n" + requiredItem.descriptionOfItem, "LADDER LOCKED", "Buy the " + requiredItem.nameOfItem + "?", false, "No Thanks", "", "", "", "shopgirl", true);
			return;
		}
		selectedLadder = ladder;
		// The Marksman and Daily ladders lend their weapon with its config, the Daily one the pick of
		// the server's day
		if(ladder.ladderName == "Marksman" || ladder.ladderName == "Daily")
		{
			if(ladder.ladderName == "Daily")
				LoanedWeapon.RandomizeLoanedWeapons(ServerManager.FetchServerTime().Day, ladder.ladderPack);
			LoanedWeapon.InitLoanedWeapons(ladder.ladderName, ladder.ladderPack);
			LoanedWeapon.EquipLoanedWeapon();
			StorageManager.weaponConfigs[GlobalControl.ACTIVEWEAPON.weaponID] = LoanedWeapon.GetLoanedConfig(ladder.ladderPack);
		}
		// A competition is shot with a weapon of its type: the first of the pack's owned ones unless
		// the player holds one
		WeaponType ladderWeaponType = ItemOwnership.GetWeaponType(ladder);
		if(ladder.ladderNameShort == "Competition" && GlobalControl.ACTIVEWEAPON.weaponType != ladderWeaponType)
		{
			foreach(Weapon weapon in PackHandler.GetPackWeapons(ladder.ladderPack))
			{
				if(weapon.weaponType == ladderWeaponType && weapon.itemPurchased)
				{
					GlobalControl.GetInstance().EquipWeapon(weapon);
					break;
				}
			}
		}
		for(int i = 0; i < GlobalControl.LADDERS[pack].Length; i++)
			((MapViewLadderButton)ladderButtons[i].GetComponent(typeof(MapViewLadderButton))).SetSelected(i == ladderNumber);
		ShowEvents();
	}

	// Plays the event: it becomes the active one, with its place in the ladder (the events are
	// shared between ladders), and its range loads behind the fade
	public virtual void SelectEvent(int eventIndex)
	{
		LadderEvent ladderEvent = selectedLadder.ladderEvents[eventIndex];
		ladderEvent.eventListIndex = eventIndex;
		GlobalControl.CURRENTACTIVELADDER = selectedLadder;
		GlobalControl.CURRENTACTIVEEVENT = ladderEvent;
		isCompetitionRange = selectedLadder.ladderNameShort == "Competition";
		StartCoroutine(LoadEvent(ladderEvent));
	}

	private IEnumerator LoadEvent(LadderEvent ladderEvent)
	{
		MenuInterface menu = MenuInterface.selfReference;
		menu.FadeOut(true);
		yield return new WaitForSeconds(menu.mainFadeTime);
		menu.LoadRange(ladderEvent);
	}

	// The picked ladder's events: those up to its progress are open and show their best score
	private void ShowEvents()
	{
		int count = selectedLadder == null ? 0 : selectedLadder.ladderEvents.Length;
		for(int i = 0; i < Mathf.Max(count, eventButtons.Count); i++)
		{
			UIButton button = GetButton(eventButtons, "Event", i, SelectEvent);
			button.gameObject.SetActive(i < count);
			if(i >= count)
				continue;
			bool open = GlobalControl.UNLOCKALL || i <= Player.LadderProgress[pack][selectedLadder.ladderNumber];
			button.controlIsEnabled = open;
			button.Text = selectedLadder.ladderEvents[i].eventName.ToUpper() + (open ? "  BEST " + Player.LadderEventScores[pack][selectedLadder.ladderNumber][i].highScore : "  LOCKED");
		}
	}

	// The list's button at index, made from the prefab's template (Ladders/Template, Events/Template)
	// the first time
	private UIButton GetButton(List<UIButton> buttons, string kind, int index, System.Action<int> select)
	{
		if(index == buttons.Count)
		{
			Transform template = transform.Find(kind + "s/Template");
			GameObject copy = (GameObject)Instantiate(template.gameObject);
			copy.name = kind + "_" + index;
			copy.transform.parent = template.parent;
			UIButton button = (UIButton)copy.GetComponent(typeof(UIButton));
			button.SetValueChangedDelegate(obj => select(index));
			buttons.Add(button);
		}
		return buttons[index];
	}

	// Character names of the competition events, in event order: the pack's lists follow its
	// competition ladders, so the third competition of a pack faces its third list
	public static string[] GetAllCompetitionCharacters()
	{
		Ladder ladder = GlobalControl.CURRENTACTIVELADDER;
		int competition = 0;
		foreach(Ladder other in GlobalControl.LADDERS[ladder.ladderPack])
		{
			if(other == ladder)
				break;
			if(other.ladderNameShort == "Competition")
				competition++;
		}
		return PackHandler.competition_Characters[ladder.ladderPack][competition];
	}

	// Ammo boxes the selected event costs to start: two for a competition, one for any other
	public static int GetAmmoRequirement()
	{
		if(GlobalControl.CURRENTACTIVELADDER != null && GlobalControl.CURRENTACTIVELADDER.ladderNameShort == "Competition")
			return 2;
		return 1;
	}

	// The weapon lent for a Marksman or Daily ladder goes back as the ladder is left: the player
	// holds his own again
	public static void ReturnLoanedWeapon()
	{
		if(LoanedWeapon.isUsingLoanedWeapon)
			LoanedWeapon.ResetLoanedWeapon();
	}

	// True while a challenge from the server is taken on: the ladder played is the challenge's
	public static bool GetChallengeLadderState()
	{
		return challengeLadder;
	}

	// A challenge from the server taken on (true) or done with (false): done, the rounds played are
	// the player's own again
	public static void SetChallengeServerState(bool state)
	{
		challengeLadder = state;
		if (!state)
		{
			// A challenge round cut short gives the lent weapon back, as the end of a round does
			if (PlaybackHandler.PLAYBACK_isChallenge)
			{
				GlobalControl.ResetLoanedWeaponStats(GlobalControl.ACTIVEWEAPON.weaponID);
				GlobalControl.ACTIVEWEAPON = GlobalControl.PREVIOUSWEAPON;
			}
			PlaybackHandler.PLAYBACK_isChallenge = false;
			PlaybackHandler.PLAYBACK_currentState = PlaybackState.idle;
		}
	}

	// The item the last locked ladder asked for; with none, the first of the mechanic's essential
	// upgrades the active weapon lacks (the upgrade screen shows it)
	public static StoreItem GetRequiredItem()
	{
		if(requiredItem != null)
			return requiredItem;
		foreach(StoreItem item in GlobalControl.SIMPLEUPGRADE_ESSENTIALPATH)
		{
			if(!ItemOwnership.CheckOwnership(item))
				return item;
		}
		return GlobalControl.SIMPLEUPGRADE_ESSENTIALPATH[0];
	}

	// Plays the event in the given mode and keeps the mode it has in the other ladders, which it
	// gets back when another event is played this way or the map opens
	public static GameMode SetPreviousGameMode(LadderEvent ladderEvent, GameMode gameMode)
	{
		if(actionEvent != ladderEvent)
		{
			RestorePreviousGameMode();
			actionEvent = ladderEvent;
			actionEventMode = ladderEvent.rangeMode;
		}
		return gameMode;
	}

	private static void RestorePreviousGameMode()
	{
		if(actionEvent != null)
			actionEvent.rangeMode = actionEventMode;
		actionEvent = null;
	}
}

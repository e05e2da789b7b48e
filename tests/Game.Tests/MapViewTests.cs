using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Stand-ins for the range's scene handler and round (other parts) recording what the menu asks
public class SceneRecorder : MenuSceneHandler
{
	public List<string> calls = new List<string>();
	public override void SpawnSceneDelay(string scenePrefab, GameMode gameMode) { calls.Add(scenePrefab + " " + gameMode); }
	public override IEnumerator DestroyScene() { calls.Add("destroy"); yield break; }
}

public class RangeRecorder : SpawnedRangeHandler
{
	public List<string> calls = new List<string>();
	public override void EndRunEarly() { calls.Add("end"); }
	public override void EndRunEarly(bool state) { calls.Add("end " + state); }
}

public abstract class MenuPlay : Play, System.IDisposable
{
	protected MenuInterface menu;
	protected SceneRecorder scenes;

	// The game's state outlives a test: the next one starts in the menu with no pack
	void System.IDisposable.Dispose()
	{
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.ACTIVEPACK = null;
		GlobalControl.popUpActive = false;
		Dispose();
	}

	// A saved player (coins, what the test sets), the menu up, its scene handler recording
	protected void MenuUp(int coins, System.Action player)
	{
		Scenes.GlobalControlObject();
		Player.CoinsOwned = coins;
		player();
		Player.Save();
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
		menu.SceneHandler = scenes = new GameObject("Constructor").AddComponent<SceneRecorder>();
	}

	protected static UIButton Button(string path) { return GameObject.Find(path).GetComponent<UIButton>(); }
	protected static void Tap(string path) { Button(path).Tap(); Engine.RunSeconds(0.1f); }
}

// The map view: the active pack's ladders with their progress, a locked ladder's licence and
// weapon bought from the dialogue, and an event picked loading its range.
public class MapViewTests : MenuPlay
{
	const string Map = "MapViewPrefab(Clone)/";

	void MapUp(int coins)
	{
		// Two events of the Events ladder passed, the first with its best score
		MenuUp(coins, () => { Player.LadderProgress[1][1] = 2; Player.LadderEventScores[1][1][0].highScore = 900; });
		menu.LaunchMapView();
		Engine.RunSeconds(2f);
	}

	[Fact]
	public void TheDefaultPacksLaddersShowTheirProgressAndOpenTheEventsPassed()
	{
		MapUp(0);
		Assert.Equal(GameMode.MapView, GlobalControl.CURRENTGAMEMODE);
		Assert.Equal("EVENTS  2/21", Button(Map + "Ladders/Ladder_1").Text);
		Assert.Equal(2f / 21f, Button(Map + "Ladders/Ladder_1").layers[4].width, 3);
		Assert.Equal("ACTION  0/20", Button(Map + "Ladders/Ladder_15").Text);

		Tap(Map + "Ladders/Ladder_1");
		Assert.Equal("EVENT 1  BEST 900", Button(Map + "Events/Event_0").Text);
		Assert.True(Button(Map + "Events/Event_2").controlIsEnabled);
		Assert.Equal("EVENT 4  LOCKED", Button(Map + "Events/Event_3").Text);
		Assert.False(Button(Map + "Events/Event_3").controlIsEnabled);
	}

	[Fact]
	public void ALockedLadderOffersItsLicenceThenItsWeaponAndOpensOnceBoth()
	{
		MapUp(100);
		Tap(Map + "Packs/Pack_2");
		Tap(Map + "Ladders/Ladder_0");
		Licence licence = GlobalControl.LICENCES[0][1];
		Assert.Same(licence, MapView.GetRequiredItem());
		Assert.Same(licence, menu.dpwPurchaseButton.Data);
		Assert.True(menu.dpwPopup.gameObject.activeSelf);
		Assert.Equal(1, GameObject.Find(Map + "Events").transform.childCount);

		menu.dpwPurchaseButton.Tap();
		Assert.True(licence.itemPurchased);
		Tap(Map + "Ladders/Ladder_0");
		Assert.Same(GlobalControl.weapon_M3, menu.dpwPurchaseButton.Data);
		menu.dpwPurchaseButton.Tap();
		Assert.Equal(0, Player.CoinsOwned);

		Tap(Map + "Ladders/Ladder_0");
		Assert.Equal("EVENT 20  BEST 0", Button(Map + "Events/Event_0").Text);
	}

	[Fact]
	public void AnEventPickedLoadsItsRangeAndAnActionLadderPlaysItAsAnActionRange()
	{
		MapUp(0);
		Tap(Map + "Ladders/Ladder_1");
		Tap(Map + "Events/Event_1");
		Engine.RunSeconds(1f);
		Assert.Contains("Prefab_DefaultRange SimpleRange", scenes.calls);
		Assert.Same(LadderEvents.event_02, GlobalControl.CURRENTACTIVEEVENT);
		Assert.Equal(1f, GlobalControl.CURRENTACTIVEEVENT.eventListIndex);
		Assert.False(menu.mapViewObject);

		// The Action ladder's first event is shared with the Events ladder, where it stays simple
		menu.LaunchMapView();
		Engine.RunSeconds(2f);
		Tap(Map + "Ladders/Ladder_15");
		Tap(Map + "Events/Event_0");
		Engine.RunSeconds(1f);
		Assert.Contains("Prefab_DefaultRange ActionRange", scenes.calls);
		menu.LaunchMapView();
		Engine.RunSeconds(2f);
		Assert.Equal(GameMode.SimpleRange, LadderEvents.event_08.rangeMode);
	}
}

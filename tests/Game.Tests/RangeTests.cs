using UnityEngine;
using Xunit;

// A round as the program plays it: the map view's event loads the range with the gun for an ammo
// box, the fire pad's shots hit the targets that come up, the results pay once, climb the rank and count
// toward the mechanic's offer, and the ladder's progress and best score outlast a restart.
public class RangeTests : Play, System.IDisposable
{
	void System.IDisposable.Dispose()
	{
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.ACTIVEPACK = null;
		Dispose();
	}

	static void Start()
	{
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
	}

	static void Tap(string path)
	{
		GameObject.Find(path).GetComponent<UIButton>().Tap();
		Engine.RunSeconds(0.1f);
	}

	[Fact]
	public void AnEventPlayedFromTheMapViewPaysOnceAndKeepsItsProgress()
	{
		Start();
		int events = OfferManager.eventsSinceLastUpgrade;
		MenuInterface.selfReference.LaunchMapView();
		Engine.RunSeconds(2f);
		Tap("MapViewPrefab(Clone)/Ladders/Ladder_1");
		Tap("MapViewPrefab(Clone)/Events/Event_0");
		Engine.RunSeconds(9f);
		Assert.Equal(9, Player.AmmunitionTokens);
		Assert.True(GlobalControl.CURRENTRANGEHANDLER.rangeIsActive);

		Shoot(18);
		int best = Player.LadderEventScores[1][1][0].highScore;
		int prize = Player.PrizeMoneyOwned;
		Assert.True(GlobalControl.RANGETARGETSHIT > 0);
		Assert.True(best > 0);
		Assert.True(prize > 0);
		Assert.Equal(best.ToString(), GameObject.Find("UI-Master/RangeUI-AnimatedResults/ScoreBar/ANR_ScoreLabel").GetComponent<SpriteText>().Text);
		Engine.RunSeconds(5f);
		Assert.Equal(prize, Player.PrizeMoneyOwned);
		Assert.Equal(Player.Instance.Score >= GlobalControl.RANKINCREMENTS[0] ? 1 : 0, Player.Instance.previousRank);
		Assert.Equal(events + 1, OfferManager.eventsSinceLastUpgrade);

		Restart();
		Start();
		Assert.Equal(1, Player.LadderProgress[1][1]);
		Assert.Equal(best, Player.LadderEventScores[1][1][0].highScore);
		Assert.Equal(prize, Player.PrizeMoneyOwned);
	}
}

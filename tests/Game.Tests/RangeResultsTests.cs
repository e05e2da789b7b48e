using UnityEngine;
using Xunit;

// After a round: the stage banner, the animated results paying once and kept by the save, the
// results' buttons (restart, next, exit, showcase) and the simple range's target buttons.
public class RangeResultsTests : MenuPlay
{
	RangeRecorder range;

	// The menu after a gold round of the Events ladder's first event; the round's part stands in
	// (its result, and the ladder's progress and best score its stats update keeps)
	void RoundDone(System.Action player)
	{
		MenuUp(0, () => {
			player();
			Player.LadderProgress[1][1] = 1;
			Player.LadderEventScores[1][1][0].highScore = 800;
		});
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Events;
		GlobalControl.CURRENTACTIVEEVENT = LadderEvents.event_01;
		LadderEvents.event_01.eventListIndex = 0;
		GlobalControl.SetGameMode(GameMode.SimpleRange);
		GlobalControl.LASTRANGERESULT = new StorageManager.RangeResult { Score = 800, topScore = 1000, scorePercent = 80, scoreResult = "Gold", Time = 42.5f,
			LongestStreak = 7, AccuracyPercentage = 84f, BonusPoints = 3, perfectReloads = 6, totalReloads = 8 };
		PlayerPrefs.SetInt("FinaliseScore.Runningscore", 8);
		PlayerPrefs.SetInt("FinaliseScore.TargetsHit", 8);
		PlayerPrefs.SetInt("FinaliseScore.TotalTargets", 10);
		GlobalControl.CURRENTRANGEHANDLER = range = new GameObject("Range").AddComponent<RangeRecorder>();
		menu.RequestUI("RangeUI-AnimatedResults");
		menu.StartCoroutine_Auto(menu.AnimateResultScreen());
		Engine.RunSeconds(8f);
	}

	ParticleSystem Star(int n) { return menu.allStars.transform.Find("ANR_Star" + n).GetComponent<ParticleSystem>(); }

	[Fact]
	public void TheBannerPlaysAndGoesAsTheRoundEnds()
	{
		MenuUp(0, () => { });
		menu.PlayStageComplete(true);
		Engine.RunSeconds(1f);
		Assert.True(menu.scSpark.isPlaying);
		Engine.RunSeconds(menu.GetStageCompleteTimer());
		Assert.False(menu.stageCompleteLeft.gameObject.activeSelf);
		Assert.False(menu.scSpark.isPlaying);
	}

	[Fact]
	public void AGoldPaysItsPrizeAndExperienceOnceAndTheSaveKeepsThemAndTheLadder()
	{
		RoundDone(() => { });
		// Event prize 500, reloads 19, bonus 6, accuracy 42, streak 35
		Assert.Equal(602, Player.PrizeMoneyOwned);
		Assert.Equal("602", menu.resultPrizeTotalInner.Text);
		Assert.Equal("8", menu.resultTargetsHitA.Text);
		Assert.True(Star(3).isPlaying && Star(3).gameObject.activeSelf);
		Assert.False(Star(4).gameObject.activeSelf);
		Engine.RunSeconds(5f);
		Assert.Equal(602, Player.PrizeMoneyOwned);
		menu.RequestUI("MapViewUI");
		Assert.False(Star(3).isPlaying);

		// A second gold on the event pays a tenth of its prize
		Restart();
		RoundDone(() => {
			Assert.Equal(602, Player.PrizeMoneyOwned);
			Assert.Equal(602, Player.Instance.weaponExperience[GlobalControl.weapon_G36K.weaponID]);
			Assert.Equal(500, Player.LadderEventScores[1][1][0].prizeMoneyReceived);
			Assert.Equal(1, Player.LadderProgress[1][1]);
			Assert.Equal(800, Player.LadderEventScores[1][1][0].highScore);
		});
		Assert.Equal(602 + 152, Player.PrizeMoneyOwned);
	}

	[Fact]
	public void TheResultsRestartGoOnToTheNextEventAndLeaveForTheMapOrTheShowcase()
	{
		RoundDone(() => { });
		menu.SendMessage("RestartRange");
		Engine.RunSeconds(2f);
		Assert.Equal("Prefab_DefaultRange SimpleRange", scenes.calls[scenes.calls.Count - 1]);
		menu.ResultNext();
		Engine.RunSeconds(2f);
		Assert.Same(LadderEvents.event_02, GlobalControl.CURRENTACTIVEEVENT);
		Assert.Equal(2, scenes.calls.FindAll(c => c.StartsWith("Prefab")).Count);

		// The second event is not passed: next leaves for the map, as the pause menu's exit does
		menu.ResultNext();
		Engine.RunSeconds(2f);
		Assert.True(menu.mapViewObject);
		menu.SendMessage("ExitRangeEarly");
		Engine.RunSeconds(3f);
		menu.SendMessage("RestartRangeEarly");
		Engine.RunSeconds(3f);
		Assert.Equal(new[] {"end", "end True"}, range.calls);

		menu.SendMessage("ReturnToShowcase");
		Engine.RunSeconds(3f);
		Assert.Equal(GameMode.Menu, GlobalControl.CURRENTGAMEMODE);
		Assert.True(menu.showcaseHandler);
		Assert.Equal("destroy", scenes.calls[scenes.calls.Count - 1]);
	}

	[Fact]
	public void TheSimpleRangeReturnsSendsMovesAndResetsItsPaperTarget()
	{
		MenuUp(0, () => { });
		GlobalControl.CURRENTRANGEHANDLER = range = new GameObject("Range").AddComponent<RangeRecorder>();
		range.alleyAudioSource = range.gameObject.AddComponent<AudioSource>();
		range.alleyConveyorStartAudio = range.alleyConveyorStopAudio = (AudioClip)Resources.Load("Audio/Conveyor", typeof(AudioClip));
		range.lerpRate = 10f;
		range.currentTargetLevel = 2;
		PaperRecorder paper = new GameObject("Target_Clamp").AddComponent<PaperRecorder>();
		range.playerTarget = paper.transform;
		paper.transform.position = new Vector3(0f, 0f, -10f);
		// As the alley's round starts: the target is down the range
		menu.simpleRangeUI.BringIn();
		menu.ToggleTargetRecieve(true);
		const string ui = "UI-Master/RangeUI-SimpleRange/";

		Tap(ui + "ReturnTarget_SimpleRange/Return_Target_SR");
		Engine.RunSeconds(1.5f);
		Assert.Equal(0f, paper.transform.position.z, 3);
		Tap(ui + "Target_Distance/Distance_Target_Up_SR");
		Assert.Equal("15m", menu.simpleTargetDistanceText.Text);
		Tap(ui + "SendTarget_SimpleRange/Send_Target_SR");
		Engine.RunSeconds(2f);
		Assert.Equal(-15f, paper.transform.position.z, 3);
		Tap(ui + "Target_Distance/Distance_Target_Down_SR");
		Engine.RunSeconds(1f);
		Assert.Equal(-10f, paper.transform.position.z, 3);
		Tap(ui + "ResetButton/Reset_Target_SR");
		Assert.Equal(1, paper.resets);
	}

	// The paper target (the range's part) counting its resets
	public class PaperRecorder : PaperTargetHandler
	{
		public int resets;
		public override void Start() { }
		public override void Update() { }
		public override void ResetTarget() { resets++; }
	}
}

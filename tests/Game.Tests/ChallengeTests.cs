/*
 * Runs the challenge flow through the menu, with GameServerChallenges' Records and Answers playing
 * the server's part. Send builds one ChallengeData and adds it to Records, and the menu then
 * fetches it by ID 7. The player's answer is read back from Answers under the challenger's ucid,
 * 12. Results are checked on the ChallengeResults UI through Text. The tests leave static state
 * behind, so Dispose resets it after each one.
 */
using UnityEngine;
using Xunit;

// Challenges and replays as the program plays them: a round recorded and kept on the game's server
// stand-in as a challenge is fetched by its ID and replayed with the challenger's weapon lent, then
// answered (up to three attempts) with the answer sent and the results comparing both rounds;
// leaving after the third attempt deletes it.
public class ChallengeTests : Play, System.IDisposable
{
	/// <summary>
	/// Implemented explicitly, so the plain Dispose() call on the last line reaches the Dispose
	/// inherited from Play rather than this method. xUnit calls this after each test.
	/// </summary>
	void System.IDisposable.Dispose()
	{
		PlaybackHandler.EndPlayback();
		PlaybackHandler.PLAYBACK_isChallenge = false;
		PlaybackHandler.PLAYBACK_isRecording = false;
		MapView.SetChallengeServerState(false);
		GameServerChallenges.Records.Clear();
		GameServerChallenges.Answers.Clear();
		// The tests switch the active weapon to the Desert Eagle, so it is put back to the G36K,
		// along with the game mode and pack.
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_G36K;
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.ACTIVEPACK = null;
		Dispose();
	}

	static MenuInterface Start()
	{
		// The engine is reset before Init loads, and two seconds let the menu come up before
		// selfReference is read.
		Engine.Reset();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		return MenuInterface.selfReference;
	}

	// Challenge 7 (the player's ucid 12) on the Events ladder's first event with the G36K
	static void Send(StorageManager.RangeResult result, PlaybackInstance playback)
	{
		StorageManager.ChallengeData challenge = new StorageManager.ChallengeData();
		challenge.UserName = "Ace";
		challenge.challengeID = 7;
		challenge.ucid = 12;
		challenge.ladderPack = 1;
		challenge.ladderNumber = 1;
		challenge.weaponID = GlobalControl.weapon_G36K.weaponID;
		challenge.result = result;
		challenge.playback = playback;
		// The same ID 7 is what ViewReplayDelayed, FetchChallengeById and the ChallengeCount_7
		// pref use later.
		GameServerChallenges.Records.Add(ServerManager.ChallengeRecord(challenge));
	}

	static string Text(string path)
	{
		// GameObject.Find returns null for a path that does not exist, so a wrong path fails at
		// GetComponent.
		return GameObject.Find("UI-Master/RangeUI-ChallengeResults/" + path).GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void ARecordedRoundIsFetchedByItsIdReplayedAndAnswered()
	{
		MenuInterface menu = Start();
		menu.LaunchMapView();
		Engine.RunSeconds(2f);
		// Event_0 is the ladder's first event, which Send records as ladderNumber 1 on ladderPack
		// 1.
		GameObject.Find("MapViewPrefab(Clone)/Ladders/Ladder_1").GetComponent<UIButton>().Tap();
		GameObject.Find("MapViewPrefab(Clone)/Events/Event_0").GetComponent<UIButton>().Tap();
		Engine.RunSeconds(9f);
		Shoot(18);
		StorageManager.RangeResult aces = GlobalControl.LASTRANGERESULT;
		// The shots must have been recorded as release times, or the challenge would carry nothing
		// to replay.
		Assert.NotEmpty(StorageManager.Instance.playbackStorage.releaseTimes);
		Send(aces, StorageManager.Instance.playbackStorage);

		// The active weapon is switched first, so the test can show that the replay lends the
		// challenger's G36K and hands the Desert Eagle back afterwards.
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_DESERTEAGLE;
		// SendMessage calls ViewReplayDelayed by name with challenge ID 7 as its argument.
		menu.gameObject.SendMessage("ViewReplayDelayed", 7);
		Engine.RunSeconds(10f);
		Assert.True(PlaybackHandler.PLAYBACK_isPlayback);
		Assert.True(Camera.main.GetComponent<PlaybackInstance>());
		Assert.Equal("Ace", GameObject.Find("UI-Master/RangeUI-Replay/RPL_Username").GetComponent<SpriteText>().Text);
		Assert.Equal(GlobalControl.weapon_G36K, GlobalControl.ACTIVEWEAPON);
		SpawnedRangeHandler replay = GlobalControl.CURRENTRANGEHANDLER;
		// Twenty seconds let the replay run to its end and return the menu to ChallengeUI.
		Engine.RunSeconds(20f);
		// The recorded lifts fired the gun with no finger on the pad
		Assert.True(replay.shotsHit > 0);
		Assert.Equal("ChallengeUI", menu.activeUI.name);
		Assert.Equal(GlobalControl.weapon_DESERTEAGLE, GlobalControl.ACTIVEWEAPON);

		// Accepting the challenge lends the challenger's G36K again for the player's round.
		GameObject.Find("UI-Master/ChallengeUI/Challenge_Accept/Button_Challenge_Accept").GetComponent<UIButton>().Tap();
		Engine.RunSeconds(9f);
		Assert.Equal(GlobalControl.weapon_G36K, GlobalControl.ACTIVEWEAPON);
		Shoot(18);
		int score = GlobalControl.LASTRANGERESULT.Score;
		// The first answer sets the attempt count to 1 and sends both the score and the release
		// times, stored in Answers under ucid 12.
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengeCount_7"));
		Assert.Equal(score.ToString(), GameServerChallenges.Answers[12]["Score"]);
		Assert.NotEmpty(GameServerChallenges.Answers[12]["releaseTimes"]);
		Assert.Equal(score.ToString(), Text("CHR_PlayerPanel/CHR_PlayerPanel_Child/CHR_PlayerUsername/CHR_PlayerScore"));
		Assert.Equal(aces.Score.ToString(), Text("CHR_ChallengerPanel/CHR_ChallengerPanel_Child/CHR_ChallengerUsername/CHR_ChallengerScore"));
		// Only a strictly higher score wins; an equal score counts as a loss, as
		// ATieLosesTheChallenge checks.
		Assert.Equal(score > aces.Score ? "WIN" : "LOSS", Text("CHR_StampPanel/CHR_PlayerWinLoss"));
		Assert.Equal(GlobalControl.weapon_DESERTEAGLE, GlobalControl.ACTIVEWEAPON);
	}

	[Fact]
	public void TheThirdAttemptIsTheLastAndLeavingAfterItDeletesTheChallenge()
	{
		MenuInterface menu = Start();
		StorageManager.RangeResult result = new StorageManager.RangeResult();
		result.Score = 500;
		// An empty PlaybackInstance on a new object is enough here, because this test never
		// replays the round.
		Send(result, new GameObject("Replay").AddComponent<PlaybackInstance>());
		// Sets what the menu would hold after fetching challenge 7, with no replay: the downloaded
		// data, the ID and the challenger's ucid.
		menu.storageManager.downloadedChallenge = ServerManager.FetchChallengeById(7);
		menu.currentChallengeID = 7;
		menu.currentChallengeUCID = 12;
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_DESERTEAGLE;
		// Two attempts have already been made, so AcceptChallenge counts this one as the third (2
		// becomes 3, checked below).
		PlayerPrefs.SetInt("ChallengeCount_7", 2);
		menu.AcceptChallenge();
		Engine.RunSeconds(9f);
		SpawnedRangeHandler range = GlobalControl.CURRENTRANGEHANDLER;
		Assert.True(range.rangeIsActive);
		Assert.Equal(3, PlayerPrefs.GetInt("ChallengeCount_7"));

		// Restarting during the last attempt starts nothing new: four seconds later the same range
		// handler is still current and active.
		menu.gameObject.SendMessage("RestartRangeEarly");
		Engine.RunSeconds(4f);
		Assert.Equal(range, GlobalControl.CURRENTRANGEHANDLER);
		Assert.True(range.rangeIsActive);

		// Leaving after the third attempt deletes challenge 7 and its attempt-count pref, returns
		// playback to idle and gives the Desert Eagle back.
		menu.gameObject.SendMessage("ExitRangeEarly");
		Engine.RunSeconds(4f);
		Assert.Null(ServerManager.FetchChallengeById(7));
		Assert.False(PlayerPrefs.HasKey("ChallengeCount_7"));
		Assert.Equal(PlaybackState.idle, PlaybackHandler.PLAYBACK_currentState);
		Assert.Equal(GlobalControl.weapon_DESERTEAGLE, GlobalControl.ACTIVEWEAPON);
	}

	[Fact]
	public void ATieLosesTheChallenge()
	{
		MenuInterface menu = Start();
		StorageManager.RangeResult result = new StorageManager.RangeResult();
		// 900 becomes both the challenger's score and, through LASTRANGERESULT, the player's, so
		// the two scores are equal.
		result.Score = 900;
		Send(result, new GameObject("Replay").AddComponent<PlaybackInstance>());
		menu.storageManager.downloadedChallenge = ServerManager.FetchChallengeById(7);
		GlobalControl.LASTRANGERESULT = result;
		// Runs the results coroutine by name, with no round played beforehand.
		menu.StartCoroutine("ChallengeResultQueue");
		Engine.RunSeconds(2f);
		Assert.Equal("LOSS", Text("CHR_StampPanel/CHR_PlayerWinLoss"));
		Assert.Equal("WIN", Text("CHR_StampPanel/CHR_ChallengerWinLoss"));
		// The header label uses the challenger's UserName from Send.
		Assert.Equal("Ace wins this one!", Text("CHR_WhiteResultLabelBkgHeader/CHR_ResultPanelLabel"));
	}
}

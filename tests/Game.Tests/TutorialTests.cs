using System;
using UnityEngine;
using Xunit;

// The tutorial as the program plays it: the welcome's range from a new player's first start, the
// steps' dialogues and popups with their focus and covers, the stages saved and resumed after a
// restart, and the rounds and the training's roll that its steps wait for.
public class TutorialTests : Play, IDisposable
{
	const string Dialogue = "Pop-Ups/DialoguePopup/ScreenBottomAlign/";
	const string Popup = "Pop-Ups/RangeTutorialPopup/RTP_Align/RTP_OkayBtn";
	const string Thin = "Pop-Ups/RangeTutorialPopupThin/RTP_Align/RTP_OkayBtn";
	MenuInterface menu;

	public TutorialTests() { ResetFlags(); }

	// The game's state outlives a test: the next one starts in the menu with no tutorial flag up
	public new void Dispose()
	{
		ResetFlags();
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.ACTIVEPACK = null;
		GlobalControl.popUpActive = false;
		base.Dispose();
	}

	static void ResetFlags()
	{
		GlobalControl.AIMINGTUTORIALON = GlobalControl.UPGRADETUT = GlobalControl.CAPATUTORIAL = GlobalControl.ACCURATUTORIAL = false;
		GlobalControl.BEATABLETUT = GlobalControl.UNBEATABLETUT = GlobalControl.TUT_FAILCHECK = GlobalControl.UICOVERON = GlobalControl.ENDUICOVER = false;
	}

	// A player saved at the stage (a new one for stage 0), then the program's start and the showcase
	void Showcase(int stage, int money = 0)
	{
		PlayerPrefs.UseFile(null);
		Scenes.GlobalControlObject();
		Player.Instance.tutorialStage = stage;
		Player.PrizeMoneyOwned = money;
		Player.Instance.extraData["M1911Received"] = 1;
		Player.Save();
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
		menu.SendMessage("LandingToShowcase");
		Engine.RunSeconds(3f);
	}

	static string Title { get { return GameObject.Find(Dialogue + "DPW_TitleText").GetComponent<SpriteText>().Text; } }
	static bool Up(string path) { return GameObject.Find(path).activeInHierarchy; }
	int Stage { get { return menu.tutorialHandler.tutorialEventIndex; } }

	static void Tap(string path, float seconds = 1f)
	{
		GameObject.Find(path).GetComponent<UIButton>().Tap();
		Engine.RunSeconds(seconds);
	}

	static void Press(float x, float y)
	{
		Input.Touch(x, y, TouchPhase.Began);
		Engine.RunFrames(1);
		Input.Touch(x, y, TouchPhase.Ended);
		Engine.RunSeconds(1f);
	}

	static void Round()
	{
		MenuInterface.selfReference.LaunchMapView();
		Engine.RunSeconds(2f);
		Tap("MapViewPrefab(Clone)/Ladders/Ladder_1", 0.1f);
		Tap("MapViewPrefab(Clone)/Events/Event_0", 45f);
	}

	[Fact]
	public void TheWelcomesRangeTeachesAimAndFireThenItsEndSavesTheNextStage()
	{
		Showcase(0);
		Assert.Equal("WELCOME", Title);
		Tap(Dialogue + "DPW_1BTN_Main", 8f);
		SpawnedRangeHandler range = GlobalControl.CURRENTRANGEHANDLER;
		Assert.Equal(GlobalControl.weapon_DESERTEAGLE, GlobalControl.ACTIVEWEAPON);
		Assert.True(range.aimGUI.activeSelf);
		Assert.False(range.fireGUI.activeSelf);

		// 1.5 s of a finger down brings the fire button and its popup; pressing it, the practice
		Press(300f, 300f);
		Engine.RunSeconds(1f);
		Assert.True(range.fireGUI.activeSelf);
		Assert.StartsWith("Hit this button", menu.rangeTutorialPopupHandler.bodyText.Text);
		Press(1000f, 100f);
		Engine.RunSeconds(1f);
		Assert.False(menu.rangeTutorialPopup.gameObject.activeSelf);
		Assert.True(menu.speechPopup.gameObject.activeSelf);
		Assert.False(range.rangeIsActive);

		// Closing the speech resumes the range: three targets, shot down, end the welcome
		menu.speechPopup.Dismiss();
		Engine.RunSeconds(6f);
		Assert.True(range.rangeIsActive);
		Assert.Equal(new[] {0, 1, 2}, range.currentRangeSequence);
		for (int shot = 0; shot < 3; shot++)
			Press(1000f, 100f);
		Engine.RunSeconds(12f);
		Assert.Equal(3, GlobalControl.RANGETARGETSHIT);
		Assert.Equal(1, Player.Instance.tutorialStage);
		Assert.False(GlobalControl.AIMINGTUTORIALON);
		Assert.Equal(GlobalControl.weapon_G36K, GlobalControl.ACTIVEWEAPON);
		Assert.Equal(ShowcaseMode.Lobby, GlobalControl.SHOWCASEMODE);
	}

	[Fact]
	public void ARestartResumesAtTheSavedStepAndThePastLastStepSeesNone()
	{
		// Saved at the Allied update, with its pistol received: its notice ends it, the daily
		// trials and the end follow, and the end's OKAY brings the day's reward
		Showcase(22);
		Assert.Equal("NEW UPDATE", menu.glpTitleText.Text);
		Tap("Pop-Ups/GenericLargePopup/ScreenBottomAlign/GLP_1BTN_Main");
		Assert.Equal("DAILY TRIALS", Title);
		Tap(Dialogue + "DPW_1BTN_Main");
		Assert.Equal("CONGRATULATIONS", Title);
		// The text's cash marker gives way to the icon
		Assert.DoesNotContain("$", menu.dpwText.Text);
		Tap(Dialogue + "DPW_1BTN_Main");
		Assert.Equal(25, Player.Instance.tutorialStage);
		Assert.True(menu.drpPopup.gameObject.activeSelf);

		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		MenuInterface.selfReference.SendMessage("LandingToShowcase");
		Engine.RunSeconds(3f);
		Assert.False(Up("Pop-Ups/DialoguePopup"));
		Assert.False(Up("Pop-Ups/GenericLargePopup"));
	}

	[Fact]
	public void TheUpgradeStepsPopupsPointFocusAndCoverUntilItsBuyEndsIt()
	{
		Showcase(8, 6000);
		Assert.Equal("UPGRADE", Title);
		Tap(Dialogue + "DPW_1BTN_Main");
		Assert.Equal(new Vector2(499.4689f, -0.6625936f), (Vector2)menu.rangeTutorialPopupHandler.pointer.position);
		Assert.True(GlobalControl.UICOVERON);
		Assert.Equal(4, GameObject.Find("UI-Master/UIFocusOverlay").GetComponentsInChildren<BoxCollider>().Length);
		BoxCollider next = GameObject.Find("UI-Master/MenuUI/ShowcasePanel/BtnStandNxt/Button_Next").GetComponent<BoxCollider>();
		Assert.False(next.enabled);

		// The popup's button opens the upgrades (the focus goes with the showcase's button); the
		// thin popup's buys the ammunition, and a frame later the step ends
		Tap(Popup, 4f);
		Assert.Equal(GameMode.Upgrades, GlobalControl.CURRENTGAMEMODE);
		Assert.Equal("FULL METAL JACKET", menu.attributeName_SU.Text);
		Assert.NotEmpty(GameObject.Find("Button_BuyWithCash").GetComponents<HighlightButton>());
		Tap(Thin);
		Assert.Equal(4500, Player.PrizeMoneyOwned);
		Assert.Equal(9, Player.Instance.tutorialStage);
		Assert.False(GlobalControl.UPGRADETUT);
		Assert.NotEmpty(GameObject.Find("TB_BackButton").GetComponents<HighlightButton>());
		Assert.False(GlobalControl.UICOVERON);
		Assert.True(next.enabled);
	}

	[Fact]
	public void AFailedTrainingRollIsPaidForAndOffersTheBuyAgain()
	{
		Showcase(10, 6000);
		Assert.Equal("TIME FOR TRAINING", Title);
		Tap(Dialogue + "DPW_1BTN_Main");
		Tap(Popup, 4f);
		Assert.Equal("ACCURACY TRAINING I", menu.attributeName_SU.Text);
		UnityEngine.Random.seed = Seed(false);
		Tap(Thin);
		Assert.Equal("TRAINING FAILED", menu.purchaseStatus_SU.Text);
		Assert.Equal(5000, Player.PrizeMoneyOwned);
		Assert.Equal(0, GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[1][0]);
		Assert.True(menu.rangeTutorialPopupThin.gameObject.activeSelf);
		Assert.False(GlobalControl.TUT_FAILCHECK);
		Assert.Equal(10, Stage);

		UnityEngine.Random.seed = Seed(true);
		Tap(Thin);
		Assert.Equal(1, GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[1][0]);
		Assert.Equal(4000, Player.PrizeMoneyOwned);
		Assert.Equal(11, Stage);
	}

	// A seed whose first roll passes the training (below 0.75) or fails it
	static int Seed(bool pass)
	{
		int seed = 0;
		while (new System.Random(seed).NextDouble() < 0.75 != pass)
			seed++;
		return seed;
	}

	[Fact]
	public void ARoundEndsAStepWithNoPartOfItsOwnButNotTheUpgradeStep()
	{
		Showcase(7);
		Round();
		Assert.Equal(8, Player.Instance.tutorialStage);
		menu.StartCoroutine(menu.RestartRange());
		Engine.RunSeconds(45f);
		Assert.Equal(8, Player.Instance.tutorialStage);
	}

	[Fact]
	public void TheChallengeCoverStaysOnAChallengeTriedThreeTimes()
	{
		Showcase(25);
		menu.currentChallengeID = 42;
		PlayerPrefs.SetInt("ChallengeCount_42", 3);
		menu.RequestUI("RangeUI-AnimatedResults");
		Engine.RunFrames(2);
		BoxCollider challenge = GameObject.Find("UI-Master/RangeUI-AnimatedResults/ANR_Container/ANR_Container_Buttons/ANR_BTNPanel/BtnStandChallenge/Button_MyWep").GetComponent<BoxCollider>();
		menu.TutorialCoverAllExcept(null);
		Assert.False(challenge.enabled);
		PlayerPrefs.SetInt("ChallengeCount_42", 1);
		menu.TutorialCoverAllExcept(null);
		Assert.True(challenge.enabled);
	}

	// A step the showcase started once, started again from the map view, begins at the tab bar's
	// back button, the way to the showcase
	[Theory]
	[InlineData(8)]
	[InlineData(10)]
	public void AnUpgradesStepStartedAgainFromTheMapViewPointsBackToTheShowcase(int stage)
	{
		Showcase(stage, 6000);
		menu.LaunchMapView();
		Engine.RunSeconds(2f);
		Tap(Dialogue + "DPW_1BTN_Main");
		Assert.Equal("Tap back to go to the showcase.", menu.rangeTutorialPopupHandler.bodyText.Text);
		Assert.NotEmpty(GameObject.Find("TB_BackButton").GetComponents<HighlightButton>());
	}

	// A skip ends the tutorial: the step after the current one does not start
	[Fact]
	public void ASkipStartsNoNextStep()
	{
		Showcase(7);
		menu.tutorialHandler.SkipTutorial();
		Engine.RunSeconds(1f);
		Assert.False(Up("Pop-Ups/DialoguePopup"));
		Assert.False(GlobalControl.UPGRADETUT);
		Assert.Equal(25, Player.Instance.tutorialStage);
	}
}

using System;
using UnityEngine;

public partial class MenuInterface : MonoBehaviour
{
	/// <summary>
	/// Every lookup below uses a fixed hierarchy path. If an object is renamed or moved, Find
	/// returns null and the cast or the next member access throws. That aborts the rest of Start,
	/// so later popups are never hidden and later handlers are never registered.
	/// </summary>
	public virtual void Start ()
	{
		// GameObject.Find only returns active objects, so "_GlobalControl" must already be active
		// in the scene when this Start runs. The StorageManager and the tutorial and timegate
		// controllers are all read from it.
		globalControl = (GlobalControl) GameObject.Find ("_GlobalControl").GetComponent (typeof(GlobalControl));
		storageManager = (StorageManager) globalControl.GetComponent (typeof(StorageManager));

		//sets prerequisites.
		UIMan = transform.Find ("UIManager").gameObject;
		// "Pop-Ups" is looked up by name across the whole scene rather than under this transform.
		// It must be active at this point, or the popup lookups below fail.
		popUpParent = GameObject.Find ("Pop-Ups");
		panelManager = (UIPanelManager) this.gameObject.GetComponent (typeof(UIPanelManager));
		tutorialHandler = (TutorialHandler) globalControl.transform.Find ("_TutorialHandler").GetComponent (typeof(TutorialHandler));

		// The drag threshold is passed as a literal. Changing it alters drag detection for the
		// whole UI.
		SetNewDragThreshold (0.377607f);

		//prevents objects from being destroyed upon loading.
		DontDestroyOnLoad (this);
		DontDestroyOnLoad (UIMan);
		// The popup root is found by a scene-wide name rather than under this transform, so it is
		// kept across scene loads by its own call.
		DontDestroyOnLoad (popUpParent);

		// Disables the camera on this object at startup.
		camera.enabled = false;

		//attach popup panels
		weaponPurchaseBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("SimulatorWeaponConfirmation/SIMW_ScreenBottomAlign/BackgroundAnimator_SIMW").GetComponent (typeof(UIBistateInteractivePanel));
		attachmentPurchaseBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("AttachmentPurchaseConfirmation/BackgroundAnimator_APC").GetComponent (typeof(UIBistateInteractivePanel));
		dealerPurchaseBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("DealerPurchaseConfirmation/BackgroundAnimator_DPC").GetComponent (typeof(UIBistateInteractivePanel));
		dialougeBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("DialoguePopup/BackgroundAnimator_DPW").GetComponent (typeof(UIBistateInteractivePanel));
		genericLargeBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("GenericLargePopup/BackgroundAnimator_GLP").GetComponent (typeof(UIBistateInteractivePanel));
		simpleupgradesBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("SUPurchaseConfirmation/BackgroundAnimator_SUPC").GetComponent (typeof(UIBistateInteractivePanel));
		levelUpBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("LevelUpPopup/BackgroundAnimator_LUP").GetComponent (typeof(UIBistateInteractivePanel));
		ammoboxBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("AmmoBoxPopup/BackgroundAnimator_ABP").GetComponent (typeof(UIBistateInteractivePanel));
		inviteFriendsBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("InviteFriendPopup/BackgroundAnimator_IFP").GetComponent (typeof(UIBistateInteractivePanel));
		loginPanelBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginSelection/BackgroundAnimator_LSE").GetComponent (typeof(UIBistateInteractivePanel));
		loginEmailPanelBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginViaEmail/BackgroundAnimator_LVE").GetComponent (typeof(UIBistateInteractivePanel));
		timegatePanelBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("TimeGatePopup/BackgroundAnimator_TG").GetComponent (typeof(UIBistateInteractivePanel));
		timegateAnimatingBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("TimeGateTimeUpConfirmation/BackgroundAnimator_TGC").GetComponent (typeof(UIBistateInteractivePanel));
		trainingAnimatingBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("TrainingPopup/BackgroundAnimator_TUP").GetComponent (typeof(UIBistateInteractivePanel));
		loginEmailPasswordPanelBackground = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginViaEmailPassword/BackgroundAnimator_LVEP").GetComponent (typeof(UIBistateInteractivePanel));

		//assigned values.
		InGameRightHanded = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_Hand/ROUI_Btn_Handed_Right").GetComponent (typeof(UIRadioBtn));
		InGameLeftHanded = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_Hand/ROUI_Btn_Handed_Left").GetComponent (typeof(UIRadioBtn));
		InGameInverted = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_Axis/ROUI_Btn_YAxis_Inverted").GetComponent (typeof(UIRadioBtn));
		InGameStandardInverted = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_Axis/ROUI_Btn_YAxis_Standard").GetComponent (typeof(UIRadioBtn));
		InGameSFXOn = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_SFX/ROUI_Btn_SFX_On").GetComponent (typeof(UIRadioBtn));
		InGameSFXOff = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_SFX/ROUI_Btn_SFX_Off").GetComponent (typeof(UIRadioBtn));
		InGameMusicOn = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_Music/ROUI_Btn_Music_On").GetComponent (typeof(UIRadioBtn));
		InGameMusicOff = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_Music/ROUI_Btn_Music_Off").GetComponent (typeof(UIRadioBtn));
		InGameAccelerometerOn = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_Accel/ROUI_AccelerometerOn").GetComponent (typeof(UIRadioBtn));
		InGameAccelerometerOff = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_Accel/ROUI_AccelerometerOff").GetComponent (typeof(UIRadioBtn));
		InGameSnipeSliderOn = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_SnipeSlide/ROUI_SnipeSlideOn").GetComponent (typeof(UIRadioBtn));
		InGameSnipeSilderOff = (UIRadioBtn) transform.Find ("RangeUI-Options/ROUI_ToggleHolder_SnipeSlide/ROUI_SnipeSlideOff").GetComponent (typeof(UIRadioBtn));
		rangeAccelSlider = (UISlider) transform.Find ("RangeUI-Options/ROUI_Accel_Slider").GetComponent (typeof(UISlider));
		// The in-range accelerometer slider reports changes to InGameAccelSliderChange. The menu
		// slider uses a separate handler, registered further down.
		rangeAccelSlider.AddValueChangedDelegate (InGameAccelSliderChange);

		timegateController = (TimegateController) globalControl.transform.Find ("TimeGateController").GetComponent (typeof(TimegateController));
		timegateUnlockPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("TimeGateTimeUpConfirmation").GetComponent (typeof(UIBistateInteractivePanel));
		timegatePopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("TimeGatePopup").GetComponent (typeof(UIBistateInteractivePanel));
		// The timegate popup is dismissed first and then deactivated, so it starts both logically
		// closed and invisible.
		timegatePopup.Dismiss ();
		timegatePopup.gameObject.SetActive (false);

		// The friends move buttons are kept as a GameObject so the whole group can be toggled as
		// one.
		friendsMoveButtons = transform.Find ("FriendsUI/BottomBar_Friends/MoveButtons_Friends").gameObject;

		//range menu

		zoomText = (SpriteText) transform.Find ("RangeUI-Started/JoyBackgroundParent/Button_SightZoom/ZoomText").GetComponent (typeof(SpriteText));	//zoom level indicator (1.0,1.5,2.0)
		androidBackPosition = transform.Find ("AndroidBackTap").transform;

		//simple upgrades statistic pips.
		statParent = transform.Find ("SimpleUpgradesUI/TrainingPips").gameObject;
		trainingPip1 = statParent.transform.Find ("TrainingPipFilled/Training_Level1").gameObject;
		trainingPip2 = statParent.transform.Find ("TrainingPipFilled/Training_Level2").gameObject;
		trainingPip3 = statParent.transform.Find ("TrainingPipFilled/Training_Level3").gameObject;
		trainingPip4 = statParent.transform.Find ("TrainingPipFilled/Training_Level4").gameObject;
		trainingPip5 = statParent.transform.Find ("TrainingPipFilled/Training_Level5").gameObject;

		filledPips1 = statParent.transform.Find ("TrainingPipFilledGrey/Filled_Level1").gameObject;
		filledPips2 = statParent.transform.Find ("TrainingPipFilledGrey/Filled_Level2").gameObject;
		filledPips3 = statParent.transform.Find ("TrainingPipFilledGrey/Filled_Level3").gameObject;
		filledPips4 = statParent.transform.Find ("TrainingPipFilledGrey/Filled_Level4").gameObject;
		filledPips5 = statParent.transform.Find ("TrainingPipFilledGrey/Filled_Level5").gameObject;

		//input items into the groups of pips.
		filledPipGroup = new GameObject[5];
		trainingGroup = new GameObject[5];

		filledPipGroup [0] = filledPips1;
		filledPipGroup [1] = filledPips2;
		filledPipGroup [2] = filledPips3;
		filledPipGroup [3] = filledPips4;
		filledPipGroup [4] = filledPips5;

		trainingGroup [0] = trainingPip1;
		trainingGroup [1] = trainingPip2;
		trainingGroup [2] = trainingPip3;
		trainingGroup [3] = trainingPip4;
		trainingGroup [4] = trainingPip5;

		navArrowRoot_SU = transform.Find ("SimpleUpgradesUI/SU_NavArrow").gameObject;
		navArrowLeft_SU = navArrowRoot_SU.transform.Find ("SU_NavArrowLeft").gameObject;
		navArrowRight_SU = navArrowRoot_SU.transform.Find ("SU_NavArrowRight").gameObject;

		extraInfoGroup_SU = transform.Find ("SimpleUpgradesUI/SU_InfoText").gameObject;
		increaseDetail_SU = (SpriteText) extraInfoGroup_SU.transform.Find ("SU_Title_Detail").GetComponent (typeof(SpriteText));
		increaseTitle_SU = (SpriteText) extraInfoGroup_SU.transform.Find ("SU_IncreaseTitle").GetComponent (typeof(SpriteText));
		percentageText_SU = (SpriteText) extraInfoGroup_SU.transform.Find ("SU_Training_PercentageText").GetComponent (typeof(SpriteText));
		noUpgradesAvailable_SU = transform.Find ("SimpleUpgradesUI/SU_NoUpgrades").gameObject;

		//level up button.
		levelUpShareButton = (UIButton) popUpParent.transform.Find ("LevelUpPopup/LUP_ScreenBaseAlignment/LUP_ButtonTransition/LUP_ShareBtn").GetComponent (typeof(UIButton));
		// SetValueChangedDelegate is used here, while other controls use AddValueChangedDelegate.
		levelUpShareButton.SetValueChangedDelegate (LevelUpShare);

		levelUpShareCover = popUpParent.transform.Find ("LevelUpPopup/LUP_ScreenBaseAlignment/LUP_ButtonTransition/LUP_ShareCover").gameObject;

		LUP_Standard = (UIButton) popUpParent.transform.Find ("LevelUpPopup/LUP_ScreenBaseAlignment/LUP_ButtonTransition/LUP_CollectBtn").GetComponent (typeof(UIButton));
		LUP_LongButton = (UIButton) popUpParent.transform.Find ("LevelUpPopup/LUP_ScreenBaseAlignment/LUP_ButtonTransition/LUP_CollectBtnLong").GetComponent (typeof(UIButton));

		//option screen
		OptionsConfirmRestart = popUpParent.transform.Find ("OptionsConfirmRestart").gameObject;
		// The restart confirmation starts hidden.
		OptionsConfirmRestart.SetActive (false);

		//level up screen elements.
		levelUpPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("LevelUpPopup").GetComponent (typeof(UIBistateInteractivePanel));
		levelUpBluePanel = (UIPanel) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg").GetComponent (typeof(UIPanel));

		levelUpBulgeBar = (BulgeBar) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_GreyBkg/LUP_PromotionHolder/LUP_BarHolder/LUP_BulgeBar").GetComponent (typeof(BulgeBar));
		levelUpBarHolder = (UIPanel) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_GreyBkg/LUP_PromotionHolder/LUP_BarHolder").GetComponent (typeof(UIPanel));
		levelUpPromotedLabel = (SpriteText) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_GreyBkg/LUP_PromotionHolder/LUP_PromotedLabel").GetComponent (typeof(SpriteText));
		levelUpGratsLabel = (SpriteText) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_GratsBar/LUP_GratsLabel").GetComponent (typeof(SpriteText));

		levelUpRankName = (SpriteText) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_BonusBkg/LUP_RankName").GetComponent (typeof(SpriteText));
		levelUpRankNamePanel = (UIPanel) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_BonusBkg/LUP_RankName").GetComponent (typeof(UIPanel));

		levelUpRankPanel = (UIPanel) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_BonusBkg/LUP_Rank").GetComponent (typeof(UIPanel));

		levelUpRankNoLabel = (SpriteText) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_BonusBkg/LUP_RankNumber").GetComponent (typeof(SpriteText));
		levelUpRankNoPanel = (UIPanel) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_BonusBkg/LUP_RankNumber").GetComponent (typeof(UIPanel));

		levelUpCoins = (UIButton) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_BonusBkg/LUP_CoinIcon").GetComponent (typeof(UIButton));
		levelUpCoinsPanel = (UIPanel) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_BonusBkg/LUP_CoinIcon").GetComponent (typeof(UIPanel));

		levelUpButtonPanel = (UIPanel) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_ButtonTransition").GetComponent (typeof(UIPanel));
		levelUpPromotionHolder = (UIPanel) levelUpPopup.transform.Find ("LUP_ScreenBaseAlignment/LUP_BlueBkg/LUP_GreyBkg/LUP_PromotionHolder").GetComponent (typeof(UIPanel));

		//setup the UI screen
		CalcScreenEZGUI ();

		uiScreenHelper = transform.Find ("UI-Screen-Alignment-Tool");
		// This is the right edge in world space. The left edge comes from a separate child object.
		uiScreenRight = uiScreenHelper.position.x; //global position on the right edge
		uiScreenLeft = transform.Find ("UI-Screen-Alignment-Tool/UI-Screen-Alignment-Tool-Left").position.x;
		uiScreenRightGUISpace = uiScreenHelper.localPosition.x;
		// The left GUI-space edge is the mirror of the right one, so an x of 12 gives -12. This
		// assumes the helper sits symmetrically about its parent's origin.
		uiScreenLeftGUISpace = (uiScreenHelper.localPosition.x * -1);

		// These are published to static fields so other code can read the screen bounds without a
		// reference to this menu.
		GlobalControl.SCREEN_RIGHT = uiScreenRight;
		GlobalControl.SCREEN_LEFT = uiScreenLeft;

		// debugDisplay is only copied from GlobalControl near the end of Start. Here it still
		// holds its value from before Start.
		if (debugDisplay) {
			Debug.Log ("Screen Right - Global : " + uiScreenRight + " - Local : " + uiScreenRightGUISpace);
			Debug.Log ("Screen Left - Global : " + uiScreenLeft + " - Local : " + uiScreenLeftGUISpace);
		}

		//achievements
		achievementPanel = (UIBistateInteractivePanel) popUpParent.transform.Find ("AchievementPopup").GetComponent (typeof(UIBistateInteractivePanel));
		// Only the "Dismiss Forward" transition reports to AchievementFinishedClosing. A backward
		// dismiss does not call it.
		achievementPanel.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (AchievementFinishedClosing);	

		//screenshot
		screenShotConfirm = (UIBistateInteractivePanel) popUpParent.transform.Find ("ConfirmScreenshotShare").GetComponent (typeof(UIBistateInteractivePanel));
		screenshotPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("ScreenshotPopup").GetComponent (typeof(UIBistateInteractivePanel));
		screenshotPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (ScreenshotFinishedClosing);
		// The preview keeps the renderer's material, so later texture changes apply to that
		// instance.
		screenshotPreview = screenshotPopup.transform.Find ("SP-Screen-Preview").renderer.material;
		screenshotObject = screenshotPopup.transform.Find ("SP-Screen-Preview").gameObject;

		inGameJoySlider = (UISlider) transform.Find ("RangeUI-Options/ROUI_Joystick_Slider").GetComponent (typeof(UISlider));

		//level 5+ icon
		superIndicator = (Renderer) transform.Find ("SimulatorUI/SuperIndicator").GetComponent (typeof(Renderer));

		ssSaveButton = (UIButton) screenshotPopup.transform.Find ("SP-Button-Save").GetComponent (typeof(UIButton));
		ssShareButton = (UIButton) screenshotPopup.transform.Find ("SP-Button-Share").GetComponent (typeof(UIButton));

		//ammobox
		ammoBoxPanel = (UIBistateInteractivePanel) popUpParent.transform.Find ("AmmoBoxPopup").GetComponent (typeof(UIBistateInteractivePanel));
		// Both arrays start with ten empty slots. Nothing here fills them.
		ammoBoxPanels = new GameObject[10];
		ammoBoxBkgPanels = new GameObject[10];
		// Ticking starts on and the real-time counter starts off, before any ammo box logic runs.
		ammoBoxTicking = true;
		ammoBoxRTCounter = false;
		// The prefab is loaded from Resources by path. It is null if the asset is not under that
		// path.
		ammoBoxEjectShellPrefab = (GameObject) Resources.Load ("UI-Prefabs/AmmoBox_EjectShell");

		//login screen
		usernameLoginInput = (UITextField) popUpParent.transform.Find ("LoginViaEmailUsername/ScreenBottomAlign/LVEU_UsernameInput").GetComponent (typeof(UITextField));
		passwordLoginInput = (UITextField) popUpParent.transform.Find ("LoginViaEmailPassword/ScreenBottomAlign/LVEP_PasswordInput").GetComponent (typeof(UITextField));
		passwordLoginDispText = (SpriteText) popUpParent.transform.Find ("LoginViaEmailPassword/ScreenBottomAlign/LVEP_Pur2Label").GetComponent (typeof(SpriteText));
		usernameLoginDispText = (SpriteText) popUpParent.transform.Find ("LoginViaEmailUsername/ScreenBottomAlign/LVEU_Pur2Label").GetComponent (typeof(SpriteText));

		mergeLoginInput = (UITextField) popUpParent.transform.Find ("LoginMergePassword/ScreenBottomAlign/LMUI_PasswordInfoField").GetComponent (typeof(UITextField));
		mergeInfoLabel = (SpriteText) popUpParent.transform.Find ("LoginMergePassword/ScreenBottomAlign/LMUI_DescInfoLabel").GetComponent (typeof(SpriteText));
		loginMergePanel = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginMergePassword").GetComponent (typeof(UIBistateInteractivePanel));

		profilePanel = (UIPanel) transform.Find ("ProfileUI").GetComponent (typeof(UIPanel));	//top level panel for profile
		// Both bring-in directions call ProfileFinishedOpening, so it runs however the profile
		// screen is entered.
		profilePanel.GetTransition ("Bring In Forward").AddTransitionEndDelegate (ProfileFinishedOpening);
		profilePanel.GetTransition ("Bring In Back").AddTransitionEndDelegate (ProfileFinishedOpening);

		emailInfoInput = (UITextField) popUpParent.transform.Find ("LoginViaEmail/ScreenBottomAlign/LVE_PersonalNameInput").GetComponent (typeof(UITextField));
		emailLoginButton = (UIButton) popUpParent.transform.Find ("LoginViaEmail/ScreenBottomAlign/LVE_NextBtn").GetComponent (typeof(UIButton));

		emailLoginNextArrowButton = (UIButton) popUpParent.transform.Find ("LoginViaEmail/ScreenBottomAlign/LVE_NextBtn/LVE_NextArrowBit").GetComponent (typeof(UIButton));

		// Typed email text passes through EmailTextValidation before the field accepts it.
		emailInfoInput.SetValidationDelegate (EmailTextValidation);

		loginViaEmailPasswordPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginViaEmailPassword").GetComponent (typeof(UIBistateInteractivePanel));
		loginViaEmailUsernamePopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginViaEmailUsername").GetComponent (typeof(UIBistateInteractivePanel));

		resultMessagePanel = (UIBistateInteractivePanel) transform.Find ("RangeUI-ChallengeResults/CHR_WhiteResultLabelBkgHeader").GetComponent (typeof(UIBistateInteractivePanel));
		challengeResultStamps = (UIBistateInteractivePanel) transform.Find ("RangeUI-ChallengeResults/CHR_StampPanel").GetComponent (typeof(UIBistateInteractivePanel));

		CHR_ChallengePanel = (UIBistateInteractivePanel) transform.Find ("RangeUI-ChallengeResults/ANR_Container_Buttons/CHR_ChallengesPanel").GetComponent (typeof(UIBistateInteractivePanel));
		CHR_TryAgainPanel = (UIBistateInteractivePanel) transform.Find ("RangeUI-ChallengeResults/ANR_Container_Buttons/CHR_TryAgainPanel").GetComponent (typeof(UIBistateInteractivePanel));
		CHR_ReplyPanel = (UIBistateInteractivePanel) transform.Find ("RangeUI-ChallengeResults/ANR_Container_Buttons/CHR_ReplyPanel").GetComponent (typeof(UIBistateInteractivePanel));
		CHR_ViewReplayPanel = (UIBistateInteractivePanel) transform.Find ("RangeUI-ChallengeResults/ANR_Container_Buttons/CHR_ViewReplayPanel").GetComponent (typeof(UIBistateInteractivePanel));
		simUiTutDarken = (UIButton) transform.Find ("SimulatorUI/SIMUI_TUTDARKEN").GetComponent (typeof(UIButton));

		player_Name = (SpriteText) transform.Find ("RangeUI-ChallengeResults/CHR_PlayerPanel/CHR_PlayerPanel_Child/CHR_PlayerUsername").GetComponent (typeof(SpriteText));
		player_Time = (SpriteText) player_Name.transform.Find ("CHR_PlayerTimeLabel").GetComponent (typeof(SpriteText));
		player_Headshots = (SpriteText) player_Name.transform.Find ("CHR_PlayerHeadshots").GetComponent (typeof(SpriteText));
		player_Stat = (SpriteText) player_Name.transform.Find ("CHR_PlayerStat").GetComponent (typeof(SpriteText));
		player_Accuracy = (SpriteText) player_Name.transform.Find ("CHR_PlayerAccuracy").GetComponent (typeof(SpriteText));
		player_Score = (SpriteText) player_Name.transform.Find ("CHR_PlayerScore").GetComponent (typeof(SpriteText));
		player_Result = (SpriteText) transform.Find ("RangeUI-ChallengeResults/CHR_StampPanel/CHR_PlayerWinLoss").GetComponent (typeof(SpriteText));
		cash_IconChallenges = transform.Find ("RangeUI-ChallengeResults/CHR_StampPanel/CHR_NotesIcon").gameObject;
		//challenger setup.
		challenger_Name = (SpriteText) transform.Find ("RangeUI-ChallengeResults/CHR_ChallengerPanel/CHR_ChallengerPanel_Child/CHR_ChallengerUsername").GetComponent (typeof(SpriteText));
		challenger_Time = (SpriteText) challenger_Name.transform.Find ("CHR_ChallengerTimeLabel").GetComponent (typeof(SpriteText));
		challenger_Headshots = (SpriteText) challenger_Name.transform.Find ("CHR_ChallengerHeadshots").GetComponent (typeof(SpriteText));
		challenger_Stat = (SpriteText) challenger_Name.transform.Find ("CHR_ChallengerStat").GetComponent (typeof(SpriteText));
		challenger_Accuracy = (SpriteText) challenger_Name.transform.Find ("CHR_ChallengerAccuracy").GetComponent (typeof(SpriteText));
		challenger_Score = (SpriteText) challenger_Name.transform.Find ("CHR_ChallengerScore").GetComponent (typeof(SpriteText));
		challenger_Result = (SpriteText) transform.Find ("RangeUI-ChallengeResults/CHR_StampPanel/CHR_ChallengerWinLoss").GetComponent (typeof(SpriteText));

		result_ChallengeMessage = (SpriteText) transform.Find ("RangeUI-ChallengeResults/CHR_WhiteResultLabelBkgHeader/CHR_ResultPanelLabel").GetComponent (typeof(SpriteText));

		tryAgainCover = transform.Find ("RangeUI-ChallengeResults/ANR_Container_Buttons/CHR_TryAgainPanel/BtnStandRestart/Try_Again_Cover").gameObject;

		//profile page setup
		profile_Username_Text = (SpriteText) transform.Find ("ProfileUI/Profile_Achievements/Profile_Username").GetComponent (typeof(SpriteText));
		profile_RankNumber_Text = (SpriteText) transform.Find ("ProfileUI/Profile_Achievements/Profile_Rank_Number").GetComponent (typeof(SpriteText));
		profile_RankName_Text = (SpriteText) transform.Find ("ProfileUI/Profile_Achievements/Profile_Rank").GetComponent (typeof(SpriteText));
		profile_Ratio_Text = (SpriteText) transform.Find ("ProfileUI/Profile_Achievements/Profile_Achievements_Ratio").GetComponent (typeof(SpriteText));
		profile_Percentage_Text = (SpriteText) transform.Find ("ProfileUI/Profile_Achievements/Profile_Rank_Percentage").GetComponent (typeof(SpriteText));
		profileProgressBar = (BulgeBar) transform.Find ("ProfileUI/Profile_Achievements/Achievements_BulgeBar_1").GetComponent (typeof(BulgeBar));
		profileFriendBlock = transform.Find ("ProfileUI/OfflineFriendBlock").gameObject;

		inviteFriendName = (SpriteText) popUpParent.transform.Find ("InviteFriendPopup/IFP_ImagePlacementHelper/InviteFriendsTextName").GetComponent (typeof(SpriteText));
		// The shop name is shown uppercased, whatever case GlobalControl holds.
		inviteFriendName.Text = GlobalControl.SHOPGIRLNAME.ToUpper ();

		dealerPlane = transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandWpnInfo/DEALER_ButtonGroup/DEALER_BuyCash/dealer_plane").gameObject;	//icon of the new weapon
		deliveryIcon_myGuns = transform.Find ("MenuUI/ShowcasePanel/BtnStandOpt/MyGuns_DeliveryIcon").gameObject;

		//leaderboards
		rightLeaderboardTab = transform.Find ("LeaderBoardsUI/LB_Background/RightTabSelected_LB").gameObject;
		leftLeaderboardTab = transform.Find ("LeaderBoardsUI/LB_Background/LeftTabSelected_LB").gameObject;
		noScoresMessage = (SpriteText) transform.Find ("LeaderBoardsUI/LB_Background/LB-NoScoresMessage").GetComponent (typeof(SpriteText));

		//personal info page
		changePassOrig = (UITextField) transform.Find ("PersonalUI/PUI_Orig_Pass").GetComponent (typeof(UITextField));
		changePassNew = (UITextField) transform.Find ("PersonalUI/PUI_New_Pass").GetComponent (typeof(UITextField));
		changePassConf = (UITextField) transform.Find ("PersonalUI/PUI_Conf_Pass").GetComponent (typeof(UITextField));
		
		changePassOrigLabel = (SpriteText) transform.Find ("PersonalUI/PUI_Orig_Pass_Labella").GetComponent (typeof(SpriteText));
		changePassNewLabel = (SpriteText) transform.Find ("PersonalUI/PUI_New_Pass_Labella").GetComponent (typeof(SpriteText));
		changePassConfLabel = (SpriteText) transform.Find ("PersonalUI/PUI_Conf_Pass_Labella").GetComponent (typeof(SpriteText));
		
		changePassModifyBtn = (UIButton) transform.Find ("PersonalUI/PUI_PasswordModify").GetComponent (typeof(UIButton));
		
		puiFacebookLogin = (UIButton) transform.Find ("PersonalUI/PUI_FacebookLogin").GetComponent (typeof(UIButton));
		puiFacebookStatus = (SpriteText) transform.Find ("PersonalUI/PUI_AccStatusText").GetComponent (typeof(SpriteText));

		inviteFriendPanel = (UIBistateInteractivePanel) popUpParent.transform.Find ("InviteFriendPopup").GetComponent (typeof(UIBistateInteractivePanel));
		endGameFriendUI = transform.Find ("RangeUI-SendChallenge").gameObject;

		genericPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("GenericPopup").GetComponent (typeof(UIBistateInteractivePanel));
		genericPopupText = (SpriteText) genericPopup.transform.Find ("GP-Text-Alert").GetComponent (typeof(SpriteText));
		genericPopupTitle = (SpriteText) genericPopup.transform.Find ("GP-Text-Title").GetComponent (typeof(SpriteText));
		genericPopupBtn = (UIButton) genericPopup.transform.Find ("GP-Button-Okay").GetComponent (typeof(UIButton));
		
		trainingPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("TrainingPopup").GetComponent (typeof(UIBistateInteractivePanel));
		trainingCertBtn = (UIButton) trainingPopup.transform.Find ("TRPP_CERTTXT").GetComponent (typeof(UIButton));
		trainingPopUpCollider = trainingPopup.transform.Find ("Alignment/Shown_Both/CertificateCollider").gameObject;
		trainingCertificateBackground = trainingPopup.transform.Find ("BackgroundAnimator_TUP/TUP_ScreenDarken").transform;
		// LinkTrainingPopup runs after trainingPopup and its children are assigned, so it can use
		// them.
		LinkTrainingPopup ();

		cspPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("ChallengeSent").GetComponent (typeof(UIBistateInteractivePanel));
		cspUsernameText = (SpriteText) cspPopup.transform.Find ("CSP_ScreenBottomAlign/CSP_PurchGunNameLabel").GetComponent (typeof(SpriteText));
		cspBackBtn = (UIButton) cspPopup.transform.Find ("CSP_ScreenBottomAlign/CSP_BackBtn").GetComponent (typeof(UIButton));
		
		ispPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("InviteSent").GetComponent (typeof(UIBistateInteractivePanel));
		ispUsernameText = (SpriteText) ispPopup.transform.Find ("ISP_ScreenBottomAlign/ISP_UserNameLabel").GetComponent (typeof(SpriteText));
		ispBackBtn = (UIButton) ispPopup.transform.Find ("ISP_ScreenBottomAlign/ISP_BackBtn").GetComponent (typeof(UIButton));

		achEarnedPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("AchievementEarned").GetComponent (typeof(UIBistateInteractivePanel));
		achEarnedPreText = (SpriteText) achEarnedPopup.transform.Find ("AEA_Bkg/AEA_PreTxt").GetComponent (typeof(SpriteText));
		achEarnedText = (SpriteText) achEarnedPopup.transform.Find ("AEA_Bkg/AEA_NameTxt").GetComponent (typeof(SpriteText));

		// The field name is short on purpose (see the comment beside it). Keep it short when
		// refactoring.
		scNxtBtn = transform.Find ("MenuUI").gameObject;	//small - because Android checks for this
		scNxtBtnLnd = transform.Find ("LandingUI").gameObject;	//small - because Android checks for this

		resultTextToggle = (SpriteText) transform.Find ("RangeUI-AnimatedResults/ANR_Container/ANR_Bkg_Right/ANR_BlueOverlay/ANR_TitleBarB/ANR_ValueBkgMain1/ANR_ValueBkgMain2/ANR_ValueTxtA_Toggle").GetComponent (typeof(SpriteText));

		suiScrollerLeftLeft = (UIScrollList) transform.Find ("StatisticsUI/SUI_Bkg/SUI_GreyBkg/SUI_PanelLeftLeft/SUI_ScrollerLeftLeft").GetComponent (typeof(UIScrollList));
		suiScrollerLeftRight = (UIScrollList) transform.Find ("StatisticsUI/SUI_Bkg/SUI_GreyBkg/SUI_PanelLeftRight/SUI_ScrollerLeftRight").GetComponent (typeof(UIScrollList));
		suiScrollerRight = (UIScrollList) transform.Find ("StatisticsUI/SUI_Bkg/SUI_GreyBkg/SUI_PanelRight/SUI_ScrollerRight").GetComponent (typeof(UIScrollList));
		
		loginSelectionPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginSelection").GetComponent (typeof(UIBistateInteractivePanel));
		loginSelectionCover = loginSelectionPopup.transform.Find ("ScreenBottomAlign/ServerLoading/LSE_Cover").gameObject;
		loginViaEmailPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginViaEmail").GetComponent (typeof(UIBistateInteractivePanel));

		loginOffline = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginOffline").GetComponent (typeof(UIBistateInteractivePanel));

		facebookLoginSelect = (UIButton) popUpParent.transform.Find ("LoginSelection/ScreenBottomAlign/LSE_FBLOGIN").GetComponent (typeof(UIButton));
		facebookLoginSelectArrow = (UIButton) popUpParent.transform.Find ("LoginSelection/ScreenBottomAlign/LSE_FBLOGIN/LSE_BItttt").GetComponent (typeof(UIButton));
		facebookLoginSelectText = (SpriteText) popUpParent.transform.Find ("LoginSelection/ScreenBottomAlign/LSE_FBLOGIN/LSE_PurchAText").GetComponent (typeof(SpriteText));

		simOptionsPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("SimulatorOptions").GetComponent (typeof(UIBistateInteractivePanel));
		simOptionsUp = false;

		tpdPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("TournamentPopup").GetComponent (typeof(UIBistateInteractivePanel));
		// There are six spawn points at indices 0 to 5, matching the six-slot holder array below.
		tpdSpawns = new Transform[6];
		tpdSpawns [0] = tpdPopup.transform.Find ("ScreenBottomAlign/TPD_Background/TPD_PersonSpawn0").transform;
		tpdSpawns [1] = tpdPopup.transform.Find ("ScreenBottomAlign/TPD_Background/TPD_PersonSpawn1").transform;
		tpdSpawns [2] = tpdPopup.transform.Find ("ScreenBottomAlign/TPD_Background/TPD_PersonSpawn2").transform;
		tpdSpawns [3] = tpdPopup.transform.Find ("ScreenBottomAlign/TPD_Background/TPD_PersonSpawn3").transform;
		tpdSpawns [4] = tpdPopup.transform.Find ("ScreenBottomAlign/TPD_Background/TPD_PersonSpawn4").transform;
		tpdSpawns [5] = tpdPopup.transform.Find ("ScreenBottomAlign/TPD_Background/TPD_PersonSpawn5").transform;

		// The holders array starts empty, with one slot per spawn point.
		tpdHolders = new TournamentPerson[6];
		tpdTapCont = (SpriteText) tpdPopup.transform.Find ("ScreenBottomAlign/TPD_TapCont").GetComponent (typeof(SpriteText));
		tpdCharDesc = (SpriteText) tpdPopup.transform.Find ("ScreenBottomAlign/TPD_Background/TPD_YellowBarBottom/TPD_CharDesc").GetComponent (typeof(SpriteText));
		// LinkDailyRewardUI runs after the tournament popup fields are set.
		LinkDailyRewardUI ();

		dealerPurchPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("DealerPurchaseConfirmation").GetComponent (typeof(UIBistateInteractivePanel));
		purchaseButtonGroup = dealerPurchPopup.transform.Find ("ScreenBottomAlign").gameObject;
		dealerPurchCoins = (SpriteText) purchaseButtonGroup.transform.Find ("DPC_CoinsCost").GetComponent (typeof(SpriteText));
		dealerPurchCash = (SpriteText) purchaseButtonGroup.transform.Find ("DPC_CashCost").GetComponent (typeof(SpriteText));
		dealerGunDescription = (SpriteText) purchaseButtonGroup.transform.Find ("DPC_Pur2Label").GetComponent (typeof(SpriteText));
		dealerPurchCoinsBtn = (UIButton) purchaseButtonGroup.transform.Find ("DPC_PurchBtnB").GetComponent (typeof(UIButton));
		dealerPurchCashBtn = (UIButton) purchaseButtonGroup.transform.Find ("DPC_PurchBtnA").GetComponent (typeof(UIButton));
		dealerWeaponNamePopupA = (SpriteText) purchaseButtonGroup.transform.Find ("DPC_PurchGunNameLabel").GetComponent (typeof(SpriteText));
		dealerWeaponNameStrip = (SpriteText) transform.Find ("DealerUI/DEALER_TopPanel/DEALER_GunName").GetComponent (typeof(SpriteText));
		dealerCashCost = (SpriteText) transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandWpnInfo/DEALER_ButtonGroup/DEALER_BuyCash/DEALER_MoneyCost").GetComponent (typeof(SpriteText));
		dealerCoinsCost = (SpriteText) transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandWpnInfo/DEALER_ButtonGroup/DEALER_BuyCoin/DEALER_CoinsCost").GetComponent (typeof(SpriteText));
		dealerFullScreenButton = (UIButton) transform.Find ("DealerUI/DEALER_BottomPanel/Full_View").GetComponent (typeof(UIButton));
		dealerWeaponNameType = (SpriteText) transform.Find ("DealerUI/DEALER_TopPanel/DEALER_GunType").GetComponent (typeof(SpriteText));
		dealerStatsDesc = (SpriteText) transform.Find ("DealerUI/DEALER_TopPanel/StatLeftAligner/DUI_StatsPanelLeft/DEALER_GunDescription_Stats").GetComponent (typeof(SpriteText));
		dealerAlliedLogo = transform.Find ("DealerUI/DEALER_TopPanel/Pack_Logos/DEALER_ALLIEDLOGO").gameObject;
		dealerLogoContainer = transform.Find ("DealerUI/DEALER_TopPanel/Pack_Logos").gameObject;

		dealerPurchBtn = (UIButton) transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandBuy/DEALER_PURCH_BTN").GetComponent (typeof(UIButton));
		dealerPurchDelivery = (UIButton) transform.Find ("DealerUI/DEALER_BottomPanel/DEALER_DELIVER_BTN").GetComponent (typeof(UIButton));
		dealerPurchIcon = (UIButton) transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandBuy/DEALER_PURCH_BTN_Icon_Buy").GetComponent (typeof(UIButton));
		dealerButtonPanel = transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandWpnInfo/DEALER_ButtonGroup").gameObject;
		dealerCashIcon = purchaseButtonGroup.transform.Find ("Button_NotesIcon").gameObject;
		dealerCoinIcon = purchaseButtonGroup.transform.Find ("Button_CoinsIcon").gameObject;
		dealerCashRoot = transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandWpnInfo/DEALER_ButtonGroup/DEALER_BuyCash").gameObject;
		dealerCoinRoot = transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandWpnInfo/DEALER_ButtonGroup/DEALER_BuyCoin").gameObject;
		dealerOrText = transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandWpnInfo/DEALER_ButtonGroup/DEALER_OrText").gameObject;
		dealerGiftRoot = transform.Find ("DealerUI/DEALER_BottomPanel/BtnStandWpnInfo/DEALER_BuyGift").gameObject;
		dealerSaleStamp = (UIButton) transform.Find ("DealerUI/DEALER_BottomPanel/DEALER_ONSALE").GetComponent (typeof(UIButton));

		attachPurchPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("AttachmentPurchaseConfirmation").GetComponent (typeof(UIBistateInteractivePanel));
		attachPurchCoins = (SpriteText) attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CoinGroup/APC_CoinsCost").GetComponent (typeof(SpriteText));
		attachPurchCash = (SpriteText) attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CashGroup/APC_CashCost").GetComponent (typeof(SpriteText));

		attachPurchCoinsBtn = (UIButton) attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CoinGroup/APC_PurchBtnB").GetComponent (typeof(UIButton));
		attachPurchCashBtn = (UIButton) attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CashGroup/APC_PurchBtnA").GetComponent (typeof(UIButton));
		attachPurchName = (SpriteText) attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_PurchGunNameLabel").GetComponent (typeof(SpriteText));
		APC_orLabel = attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_OrLabel").gameObject;

		attachImagePlacement = attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_ImageBkg/APC_ImagePlacementHelper");
		attachPurchTopSlider = (StatisticDiffer) attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_SliderTop").GetComponent (typeof(StatisticDiffer));
		attachPurchBottomSlider = (StatisticDiffer) attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_SliderBottom").GetComponent (typeof(StatisticDiffer));

		rangePauseMenu = transform.Find ("RangeUI-PauseMenu").gameObject;
		rangeOptionsMenu = transform.Find ("RangeUI-Options").gameObject;
		rangeStartedMenu = transform.Find ("RangeUI-Started").gameObject;

		dealerStatPanelRight = (UIPanel) transform.Find ("DealerUI/DEALER_TopPanel/StatsRightAligner/DUI_StatsPanelRight").GetComponent (typeof(UIPanel));
		dealerStatPanelLeft = (UIPanel) transform.Find ("DealerUI/DEALER_TopPanel/StatLeftAligner/DUI_StatsPanelLeft").GetComponent (typeof(UIPanel));
		dealerStatOpenArrow = transform.Find ("DealerUI/DEALER_TopPanel/BtnStandStats/Button_Stats/DUI_Arrow_Icon_Stats").transform;
		dealerTextObject = (SpriteText) transform.Find ("DealerUI/DEALER_TopPanel/BtnStandStats/Button_Stats/DUI_HideText").GetComponent (typeof(SpriteText));
		dealerNewButton = transform.Find ("DealerUI/DEALER_BottomPanel/DEALER_NEWITEM").gameObject;
		progMergePanel = (UIBistateInteractivePanel) popUpParent.transform.Find ("LoginProgressSelect").GetComponent (typeof(UIBistateInteractivePanel));

		progMergeScoreL = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelLeft/LPMUI_Score_L").GetComponent (typeof(SpriteText));
		progMergeCOwnedL = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelLeft/LPMUI_Coins_L").GetComponent (typeof(SpriteText));
		progMergeCPurchasedL = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelLeft/LPMUI_CoinsPurch_L").GetComponent (typeof(SpriteText));
		progMergePML = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelLeft/LPMUI_Money_L").GetComponent (typeof(SpriteText));
		progMergePMEarntL = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelLeft/LPMUI_MoneyEarn_L").GetComponent (typeof(SpriteText));
		progMergePMPurchL = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelLeft/LPMUI_MoneyPurch_L").GetComponent (typeof(SpriteText));
		progMergePWarnL = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelLeft/LPMUI_PurchaseWarning_L").GetComponent (typeof(SpriteText));
		progMergeScoreS = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelRight/LPMUI_Score_S").GetComponent (typeof(SpriteText));
		progMergeCOwnedS = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelRight/LPMUI_Coins_S").GetComponent (typeof(SpriteText));
		progMergeCPurchasedS = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelRight/LPMUI_CoinsPurch_S").GetComponent (typeof(SpriteText));
		progMergePMS = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelRight/LPMUI_Money_S").GetComponent (typeof(SpriteText));
		progMergePMEarntS = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelRight/LPMUI_MoneyEarn_S").GetComponent (typeof(SpriteText));
		progMergePMPurchS = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelRight/LPMUI_MoneyPurch_S").GetComponent (typeof(SpriteText));
		progMergePWarnS = (SpriteText) progMergePanel.transform.Find ("ScreenBottomAlign/LPMUI_PanelRight/LPMUI_PurchaseWarning_S").GetComponent (typeof(SpriteText));
		
		scoreFeed_1 = (SpriteText) transform.Find ("RangeUI-Started/RangeTopUIPanel/TabbackgroundParentLeft/UI_Score_Feed1").GetComponent (typeof(SpriteText));

		rangeFireModeBtn = (UIButton) transform.Find ("RangeUI-Started/RSUI_FireMode_Holder/RSUI_FireMode").GetComponent (typeof(UIButton));

		landingUI = (UIPanel) transform.Find ("LandingUI").GetComponent (typeof(UIPanel));
		// Entering the landing screen in either direction hides the tab bar back control, and
		// leaving it in either direction shows that control again.
		landingUI.GetTransition ("Bring In Forward").AddTransitionEndDelegate (TabBarHideBack);
		landingUI.GetTransition ("Bring In Back").AddTransitionEndDelegate (TabBarHideBack);
		landingUI.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (TabBarShowBack);
		landingUI.GetTransition ("Dismiss Back").AddTransitionEndDelegate (TabBarShowBack);

		stageCompleteParent = transform.Find ("RangeUI-Started/RUI_StageComplete").gameObject;
		stageCompleteLeft = (UIBistateInteractivePanel) transform.Find ("RangeUI-Started/RUI_StageComplete/RUI_StagePanel").GetComponent (typeof(UIBistateInteractivePanel));
		stageCompleteRight = (UIBistateInteractivePanel) transform.Find ("RangeUI-Started/RUI_StageComplete/RUI_CompletePanel").GetComponent (typeof(UIBistateInteractivePanel));

		ammoBoxRefillBtn = (UIButton) popUpParent.transform.Find ("AmmoBoxPopup/ABP-Button-Refill").GetComponent (typeof(UIButton));
		ammoBoxInviteBtn = (UIButton) popUpParent.transform.Find ("AmmoBoxPopup/ABP-Button-Invite").GetComponent (typeof(UIButton));
		ammoBoxWaitBtn = (UIButton) popUpParent.transform.Find ("AmmoBoxPopup/ABP-Button-Wait").GetComponent (typeof(UIButton));

		challengeWins_Text = (SpriteText) transform.Find ("ChallengeUI/CUI_Text_Logo/CUI_WinsText").GetComponent (typeof(SpriteText));
		challengeLosses_Text = (SpriteText) transform.Find ("ChallengeUI/CUI_Text_Logo/CUI_LossesText").GetComponent (typeof(SpriteText));
		challengeAcceptBtn = (UIButton) transform.Find ("ChallengeUI/Challenge_Accept/Button_Challenge_Accept").GetComponent (typeof(UIButton));
		challengeAcceptBtn.SetValueChangedDelegate (AcceptChallenge);
		
		acceptChallengeBlocker = transform.Find ("ChallengeUI/Challenge_Accept/Challenge_Accept_Cover").gameObject;	//make the button unclickable when we haven't transitioned
		challengeOutbox = (UIRadioBtn) transform.Find ("ChallengeUI/ChallengeToggleHolder/ChallengeOutbox").GetComponent (typeof(UIRadioBtn));
		challengeInbox = (UIRadioBtn) transform.Find ("ChallengeUI/ChallengeToggleHolder/ChallengeInbox").GetComponent (typeof(UIRadioBtn));

		landingPanel = (UIPanel) transform.Find ("LandingUI/LandingPanel").GetComponent (typeof(UIPanel));
		landingPanelPos = (Transform) transform.Find ("LandingUI/LandingPanel").GetComponent (typeof(Transform));

		rangeGrenadeButton = (UIButton) transform.Find ("RangeUI-Started/FireBackgroundParent/RSUI_Btn_Grenade").GetComponent (typeof(UIButton));
		rangeGrenadeIcon = (UIButton) transform.Find ("RangeUI-Started/FireBackgroundParent/RSUI_Btn_Grenade/Button_Grenade_Icon").GetComponent (typeof(UIButton));
		rangeGrenadeText = (SpriteText) transform.Find ("RangeUI-Started/FireBackgroundParent/RSUI_Btn_Grenade/RSUI_Btn_Grenade_Text").GetComponent (typeof(SpriteText));
		// The tab bar starts flagged as not showing.
		tabBarShowing = false;

		tabBar = (Transform) popUpParent.transform.Find ("TabBar").GetComponent (typeof(Transform));
		tabBarPanel = (UIPanel) popUpParent.transform.Find ("TabBar").GetComponent (typeof(UIPanel));
		tabBarWeaponName = (SpriteText) tabBar.transform.Find ("TB_Weapon_Name_Label").GetComponent (typeof(SpriteText));
		tabBarBackBtn = (UIButton) tabBar.transform.Find ("BackBtn/TB_BackButton").GetComponent (typeof(UIButton));
		tabBarBackArrow = (UIButton) tabBar.transform.Find ("BackBtnArrow/TB_BackArrow").GetComponent (typeof(UIButton));
		tabBarBackHidden = (UIButton) tabBar.transform.Find ("BtnGapHiddenBackBtnFiller/TB_BackHidden").GetComponent (typeof(UIButton));

		tabBarPrizeMoney = (SpriteText) tabBar.transform.Find ("TB_PrizeMoney_Label").GetComponent (typeof(SpriteText));
		tabBarCoins = (SpriteText) tabBar.transform.Find ("TB_Coins_Label").GetComponent (typeof(SpriteText));
		tabBarAmmoBox = (Transform) tabBar.transform.Find ("AmmoBoxParent").GetComponent (typeof(Transform));
		
		rankIcon = tabBar.transform.Find ("TabBar_Rank_Plane").gameObject;
		rankNumber = (SpriteText) tabBar.transform.Find ("TB_RankNumber").GetComponent (typeof(SpriteText));
		rankProgressBar = (BulgeBar) tabBar.transform.Find ("Tab_ProgressBar").GetComponent (typeof(BulgeBar));

		tabUsername = (SpriteText) tabBar.transform.Find ("TB_Username").GetComponent (typeof(SpriteText));

		tbCashInUp = (ParticleSystem) tabBar.transform.Find ("NotesIcon/Button_NotesIcon/TB_CashInUp").GetComponent (typeof(ParticleSystem));
		tbCoinsInUp = (ParticleSystem) tabBar.transform.Find ("CoinsIcon/Button_CoinsIcon/TB_CoinsInUp").GetComponent (typeof(ParticleSystem));
		tbCoinInUp = (ParticleSystem) tabBar.transform.Find ("CoinsIcon/Button_CoinsIcon/TB_CoinInUp").GetComponent (typeof(ParticleSystem));

		resultProgressBar = (BulgeBar) transform.Find ("RangeUI-AnimatedResults/ExperienceBar/ANR_ExperienceBar").GetComponent (typeof(BulgeBar));
		resultNextLevel = (SpriteText) transform.Find ("RangeUI-AnimatedResults/ExperienceBar/ANR_NextLevel").GetComponent (typeof(SpriteText));

		// The bulge bars are initialised before anything sets their values.
		rankProgressBar.Init ();
		resultProgressBar.Init ();

		// The rank materials come from Resources paths. A wrong path yields null with no error at
		// this point.
		rankMaterial = (Material) Resources.Load ("Icons/RankIcons/Rank_Material");
		secondaryRankMaterial = (Material) Resources.Load ("Icons/RankIcons/Rank_Material_Next");

		simpleUpgradesPlane = transform.Find ("SimpleUpgradesUI/SU_PlaneIcon").gameObject;
		simMoneyText = (SpriteText) transform.Find ("SimulatorUI/SIMUI_MoneyIcon/SIMUI_MoneyText").GetComponent (typeof(SpriteText));
		simCoinText = (SpriteText) transform.Find ("SimulatorUI/SIMUI_CoinsIcon/SIMUI_CoinsText").GetComponent (typeof(SpriteText));

		rangeTutorialPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("RangeTutorialPopup").GetComponent (typeof(UIBistateInteractivePanel));
		rangeTutorialPopupHandler = (TutorialPopupHandler) rangeTutorialPopup.transform.Find ("RTP_Manager").GetComponent (typeof(TutorialPopupHandler));

		rangeTutorialPopupThin = (UIBistateInteractivePanel) popUpParent.transform.Find ("RangeTutorialPopupThin").GetComponent (typeof(UIBistateInteractivePanel));
		rangeTutorialPopupHandlerThin = (TutorialPopupHandler) rangeTutorialPopupThin.transform.Find ("RTP_Manager").GetComponent (typeof(TutorialPopupHandler));

		mainFade = (UIBistateInteractivePanel) popUpParent.transform.Find ("_MainFade").GetComponent (typeof(UIBistateInteractivePanel));
		snapshotFade = (UIBistateInteractivePanel) popUpParent.transform.Find ("CameraFade").GetComponent (typeof(UIBistateInteractivePanel));
		mainFadeText = (SpriteText) mainFade.transform.Find ("MainFade_Black/MainFade_Text").GetComponent (typeof(SpriteText));
		tournFade = (UIBistateInteractivePanel) popUpParent.transform.Find ("TournamentFade").GetComponent (typeof(UIBistateInteractivePanel));
	
		challengeComingSoon = (UIBistateInteractivePanel) popUpParent.transform.Find ("ChallengesComingSoon").GetComponent (typeof(UIBistateInteractivePanel));
		challengeComingSoonBackground = (UIBistateInteractivePanel) challengeComingSoon.transform.Find ("BackgroundAnimator_CCS").GetComponent (typeof(UIBistateInteractivePanel));

		imageProccessPopup = popUpParent.transform.Find ("ProcessingPopUp").gameObject;

		dpwPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("DialoguePopup").GetComponent (typeof(UIBistateInteractivePanel));
		dpwName = (SpriteText) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_ImageBackground/DPW_ImageLabel/DPW_ImageLabelText").GetComponent (typeof(SpriteText));
		dpwText = (SpriteText) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_BlueOverlay/DPW_MainText").GetComponent (typeof(SpriteText));
		dpwInstText = (SpriteText) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_InstructionText").GetComponent (typeof(SpriteText));
		dpwTitleText = (SpriteText) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_TitleText").GetComponent (typeof(SpriteText));

		// The three dialogue buttons (single main, two-button left and right) all route to
		// RedirectDialoguePopup. That handler has to tell them apart itself.
		dpwButtons = new UIButton[3];
		dpwButtons [0] = (UIButton) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_1BTN_Main").GetComponent (typeof(UIButton));
		dpwButtons [0].AddValueChangedDelegate (RedirectDialoguePopup);
		dpwButtons [1] = (UIButton) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_2BTN_Left").GetComponent (typeof(UIButton));
		dpwButtons [1].AddValueChangedDelegate (RedirectDialoguePopup);
		dpwButtons [2] = (UIButton) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_2BTN_Right").GetComponent (typeof(UIButton));
		dpwButtons [2].AddValueChangedDelegate (RedirectDialoguePopup);

		dpwArrowLeft = (UIButton) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_2BTN_Left/DPW_LeftBtnArrow").GetComponent (typeof(UIButton));
		dpwArrowRight = (UIButton) dpwPopup.transform.Find ("ScreenBottomAlign/DPW_2BTN_Right/DPW_RightBtnArrow").GetComponent (typeof(UIButton));
		dpwPlane = (UIButton) dpwPopup.transform.Find ("DPW_Plane").GetComponent (typeof(UIButton));
		// Both dismiss directions call DpwPopupClosed. OnTransitionEndDelegate is added to the
		// same transitions later.
		dpwPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (DpwPopupClosed);
		dpwPopup.GetTransition ("Dismiss Back").AddTransitionEndDelegate (DpwPopupClosed);

		dpwPurchaseObject = dpwPopup.transform.Find ("DPW_PurchBtnB").gameObject;
		dpwPurchaseButton = (UIButton) dpwPurchaseObject.GetComponent (typeof(UIButton));
		dpwPurchasePrice = (SpriteText) dpwPurchaseObject.transform.Find ("DPW_CoinsCost").GetComponent (typeof(SpriteText));
		dpwPurchaseText = (SpriteText) dpwPurchaseObject.transform.Find ("DPW_DescText").GetComponent (typeof(SpriteText));

		glpPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("GenericLargePopup").GetComponent (typeof(UIBistateInteractivePanel));
		glpText = (SpriteText) glpPopup.transform.Find ("ScreenBottomAlign/GLP_BlueOverlay/GLP_MainText").GetComponent (typeof(SpriteText));
		glpTitleText = (SpriteText) glpPopup.transform.Find ("ScreenBottomAlign/GLP_TitleText").GetComponent (typeof(SpriteText));
		glpButton = (UIButton) glpPopup.transform.Find ("ScreenBottomAlign/GLP_1BTN_Main").GetComponent (typeof(UIButton));
		glpPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (GlpPopupClosed);
		glpPopup.GetTransition ("Dismiss Back").AddTransitionEndDelegate (GlpPopupClosed);
	
		((UIPanel) transform.Find ("RangeUI-AnimatedResults").GetComponent (typeof(UIPanel))).GetTransition ("Dismiss Forward").AddTransitionEndDelegate (EndStarParticles);
		((UIPanel) transform.Find ("RangeUI-AnimatedResults").GetComponent (typeof(UIPanel))).GetTransition ("Dismiss Back").AddTransitionEndDelegate (EndStarParticles);
	
		speechPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("SpeechPopup").GetComponent (typeof(UIBistateInteractivePanel));
		speechName = (SpriteText) speechPopup.transform.Find ("SPP_ScreenBottomAlign/SPP_ImageBackground/SPP_ImageLabel/SPP_ImageLabelText").GetComponent (typeof(SpriteText));
		speechText = (SpriteText) speechPopup.transform.Find ("SPP_SpeechPoint/SPP_Align/SPP_BlueText/SPP_MainTxt").GetComponent (typeof(SpriteText));

		Transform suNavButtons = transform.Find ("SimpleUpgradesUI/SU_NavButtons/SU_ToggleStates");

		simpleUpgradesDialougeName = (SpriteText) transform.Find ("SimpleUpgradesUI/SU_SetElements/SU_ImageLabel/SU_ImageLabelText").GetComponent (typeof(SpriteText));
		// The mechanic name is shown uppercased.
		simpleUpgradesDialougeName.Text = GlobalControl.MECHANICNAME.ToUpper ();

		accuracyCover_SU = suNavButtons.Find ("SU_ToggleState_Accuracy").gameObject;
		capacityCover_SU = suNavButtons.Find ("SU_ToggleState_Capacity").gameObject;
		damageCover_SU = suNavButtons.Find ("SU_ToggleState_DamagePerSecond").gameObject;
		operationCover_SU = suNavButtons.Find ("SU_ToggleState_OperationSpeed").gameObject;
		stabilityCover_SU = suNavButtons.Find ("SU_ToggleState_Stability").gameObject;
		essentialCover_SU = suNavButtons.Find ("SU_ToggleState_Essential").gameObject;

		Transform suPurchaseButtons = transform.Find ("SimpleUpgradesUI/SU_PurchaseButtons").transform;
		cashButton_SU = suPurchaseButtons.Find ("SimpleUgradesCash").gameObject;
		deliverButton_SU = suPurchaseButtons.Find ("SimpleUgradesDeliver").gameObject;
		coinsButton_SU = suPurchaseButtons.Find ("SimpleUgradesCoins").gameObject;
		purchasedButton_SU = suPurchaseButtons.Find ("SimpleUpgradesPurchased").gameObject;

		statProgress_SU = (StatisticDiffer) transform.Find ("SimpleUpgradesUI/SU_UpgradeVariant/SU_StatsIncrease/SU_StatisticDiffer").GetComponent (typeof(StatisticDiffer));
		upgradeImage_SU = transform.Find ("SimpleUpgradesUI/SU_UpgradeVariant/SU_AttachmentImage").gameObject;

		splitText_SU = transform.Find ("SimpleUpgradesUI/SU_SetElements/SU_SplitText").gameObject;
		recommendedUpgrade_SU = (SpriteText) transform.Find ("SimpleUpgradesUI/SU_NavigateOptions/SU_UpgradeTxt").GetComponent (typeof(SpriteText));
		recommendedName_SU = (SpriteText) transform.Find ("SimpleUpgradesUI/SU_SetElements/Text_Fields/SU_GunName").GetComponent (typeof(SpriteText));
		recommendedType_SU = (SpriteText) transform.Find ("SimpleUpgradesUI/SU_SetElements/Text_Fields/SU_UpgradeAttribute").GetComponent (typeof(SpriteText));
		attributeName_SU = (SpriteText) transform.Find ("SimpleUpgradesUI/SU_UpgradeVariant/SU_ItemName").GetComponent (typeof(SpriteText));
		purchaseStatus_SU = (SpriteText) transform.Find ("SimpleUpgradesUI/SU_SetElements/Text_Fields/SU_UpgradePossibility").GetComponent (typeof(SpriteText));
		purchaseCashAmount_SU = (SpriteText) transform.Find ("SimpleUpgradesUI/SU_PurchaseButtons/SimpleUgradesCash/SU_MoneyCost").GetComponent (typeof(SpriteText));
		purchaseCoinsAmount_SU = (SpriteText) transform.Find ("SimpleUpgradesUI/SU_PurchaseButtons/SimpleUgradesCoins/SU_CoinsCost").GetComponent (typeof(SpriteText));

		tbAmmoGlow = (UIButton) tabBar.transform.Find ("AmmoBkg/TB_AmmoGlow").GetComponent (typeof(UIButton));

		cameraUIObject = popUpParent.transform.Find ("WatermarkPrefab").gameObject;

		// Switching the watermark on and then off makes it go through activation once, so its
		// Awake runs now, and it is still left hidden.
		cameraUIObject.SetActive (true);
		cameraUIObject.SetActive (false);

		simMotionSlow = (UIRadioBtn) popUpParent.transform.Find ("SimulatorOptions/ScreenBottomAlign/SMO_ToggleHolder/SMO_Btn_Motion_Slow").GetComponent (typeof(UIRadioBtn));
		simMotionStandard = (UIRadioBtn) popUpParent.transform.Find ("SimulatorOptions/ScreenBottomAlign/SMO_ToggleHolder/SMO_Btn_Motion_Standard").GetComponent (typeof(UIRadioBtn));

		simAmmoUnlimited = (UIRadioBtn) popUpParent.transform.Find ("SimulatorOptions/ScreenBottomAlign/SMO_ToggleHolder/SMO_Btn_Ammo_Unlimited").GetComponent (typeof(UIRadioBtn));															 
		simAmmoStandard = (UIRadioBtn) popUpParent.transform.Find ("SimulatorOptions/ScreenBottomAlign/SMO_ToggleHolder/SMO_Btn_Ammo_Standard").GetComponent (typeof(UIRadioBtn));														 

		simSFXOn = (UIRadioBtn) popUpParent.transform.Find ("SimulatorOptions/ScreenBottomAlign/SMO_ToggleHolder/SMO_Btn_SFX_On").GetComponent (typeof(UIRadioBtn));
		simSFXOff = (UIRadioBtn) popUpParent.transform.Find ("SimulatorOptions/ScreenBottomAlign/SMO_ToggleHolder/SMO_Btn_SFX_Off").GetComponent (typeof(UIRadioBtn));

		simEnvironmentBasic = (UIRadioBtn) popUpParent.transform.Find ("SimulatorOptions/ScreenBottomAlign/SMO_ToggleHolder/SMO_Btn_Env_Basic").GetComponent (typeof(UIRadioBtn));
		simEnvironmentLive = (UIRadioBtn) popUpParent.transform.Find ("SimulatorOptions/ScreenBottomAlign/SMO_ToggleHolder/SMO_Btn_Env_Adv").GetComponent (typeof(UIRadioBtn));

		simuiMain = transform.Find ("SimulatorUI").gameObject;
		simuiExit = transform.Find ("SimulatorUI/SIMUI_BackButton").gameObject;

		Transform tabButtons = transform.Find ("SimulatorUI");

		// The toggle buttons are only assigned when "SimulatorUI" is found. Otherwise the two
		// fields keep their previous values.
		if (tabButtons) {
			simUpgradeBtn = (UIStateToggleBtn) tabButtons.Find ("SIMUI_Upgrades").GetComponent (typeof(UIStateToggleBtn));
			simOptionsBtn = (UIStateToggleBtn) tabButtons.Find ("SIMUI_Options").GetComponent (typeof(UIStateToggleBtn));
		}

		simOptionsTab = (UIButton) simuiMain.transform.Find ("SIMUI_Options/TB_BackButtonCap_Settings").GetComponent (typeof(UIButton));

		//option variables
		controlJoystick = (UIRadioBtn) transform.Find ("OptionsUI/OUI_ToggleHolder/OUI_Btn_Type_ControlJoy").GetComponent (typeof(UIRadioBtn));
		controlScreen = (UIRadioBtn) transform.Find ("OptionsUI/OUI_ToggleHolder/OUI_Btn_Type_ControlScreen").GetComponent (typeof(UIRadioBtn));

		leftHanded = (UIRadioBtn) transform.Find ("NotificationOptionsUI/OUI_ToggleHolder/OUI_Btn_Handed_Left").GetComponent (typeof(UIRadioBtn));
		rightHanded = (UIRadioBtn) transform.Find ("NotificationOptionsUI/OUI_ToggleHolder/OUI_Btn_Handed_Right").GetComponent (typeof(UIRadioBtn));
		yInverted = (UIRadioBtn) transform.Find ("OptionsUI/OUI_ToggleHolder/OUI_Btn_YAxis_Inverted").GetComponent (typeof(UIRadioBtn));
		yStandard = (UIRadioBtn) transform.Find ("OptionsUI/OUI_ToggleHolder/OUI_Btn_YAxis_Standard").GetComponent (typeof(UIRadioBtn));
		slideOff = (UIRadioBtn) transform.Find ("OptionsUI/OUI_ToggleHolder/OUI_Btn_Slide_Off").GetComponent (typeof(UIRadioBtn));
		slideOn = (UIRadioBtn) transform.Find ("OptionsUI/OUI_ToggleHolder/OUI_Btn_Slide_On").GetComponent (typeof(UIRadioBtn));
		typeTilt = (UIRadioBtn) transform.Find ("OptionsUI/OUI_ToggleHolder/OUI_Btn_Type_Tilt").GetComponent (typeof(UIRadioBtn));
		typeStick = (UIRadioBtn) transform.Find ("OptionsUI/OUI_ToggleHolder/OUI_Btn_Type_Joystick").GetComponent (typeof(UIRadioBtn));
	
		SFXOff = (UIRadioBtn) transform.Find ("AudioOptionsUI/OUI_ToggleHolder/OUI_Btn_SFX_Off").GetComponent (typeof(UIRadioBtn));
		SFXOn = (UIRadioBtn) transform.Find ("AudioOptionsUI/OUI_ToggleHolder/OUI_Btn_SFX_On").GetComponent (typeof(UIRadioBtn));

		musicOn = (UIRadioBtn) transform.Find ("AudioOptionsUI/OUI_ToggleHolder/OUI_Btn_Music_On").GetComponent (typeof(UIRadioBtn));
		musicOff = (UIRadioBtn) transform.Find ("AudioOptionsUI/OUI_ToggleHolder/OUI_Btn_Music_Off").GetComponent (typeof(UIRadioBtn));

		chEvery = (UIRadioBtn) transform.Find ("NotificationOptionsUI/OUI_ToggleHolder/OUI_Btn_Challenge_Everyone").GetComponent (typeof(UIRadioBtn));
		chFriend = (UIRadioBtn) transform.Find ("NotificationOptionsUI/OUI_ToggleHolder/OUI_Btn_Challenge_Friend").GetComponent (typeof(UIRadioBtn));

		notOff = (UIRadioBtn) transform.Find ("NotificationOptionsUI/OUI_ToggleHolder/OUI_Btn_CNotifcation_Off").GetComponent (typeof(UIRadioBtn));
		notOn = (UIRadioBtn) transform.Find ("NotificationOptionsUI/OUI_ToggleHolder/OUI_Btn_CNotifcation_On").GetComponent (typeof(UIRadioBtn));

		ammoNotOn = (UIRadioBtn) transform.Find ("NotificationOptionsUI/OUI_ToggleHolder/OUI_Btn_UnlockNots_On").GetComponent (typeof(UIRadioBtn));
		ammoNotOff = (UIRadioBtn) transform.Find ("NotificationOptionsUI/OUI_ToggleHolder/OUI_Btn_UnlockNots_Off").GetComponent (typeof(UIRadioBtn));

		graphicsLow = (UIRadioBtn) transform.Find ("AudioOptionsUI/GraphicsSliderGroup/OUI_Btn_Graphics_Low").GetComponent (typeof(UIRadioBtn));
		graphicsMed = (UIRadioBtn) transform.Find ("AudioOptionsUI/GraphicsSliderGroup/OUI_Btn_Graphics_Med").GetComponent (typeof(UIRadioBtn));
		graphicsHig = (UIRadioBtn) transform.Find ("AudioOptionsUI/GraphicsSliderGroup/OUI_Btn_Graphics_High").GetComponent (typeof(UIRadioBtn));
	
		versionNumber = (SpriteText) transform.Find ("OptionsUI/OUI_VersionControl_BuildNumber").GetComponent (typeof(SpriteText));
		
		ouiSlider = (UISlider) transform.Find ("OptionsUI/OUI_Accel_Slider").GetComponent (typeof(UISlider));
		ouiJoySlider = (UISlider) transform.Find ("OptionsUI/OUI_Joystick_Slider").GetComponent (typeof(UISlider));

		// Each slider gets its own handler: menu accelerometer, menu joystick, and in-range
		// joystick.
		ouiSlider.AddValueChangedDelegate (AccelSliderChange);
		ouiJoySlider.AddValueChangedDelegate (JoystickSliderChange);
		inGameJoySlider.AddValueChangedDelegate (MenuJoystickSliderChange);

		graphicsGroup = transform.Find ("AudioOptionsUI/GraphicsSliderGroup").gameObject;

		audioHeader1 = (SpriteText) transform.Find ("OptionsUI/OUI_Controls_Audio/AudioTitle_Button_Label").GetComponent (typeof(SpriteText));
		audioHeader2 = (SpriteText) transform.Find ("AudioOptionsUI/OUI_Controls_Audio/AudioTitle_Button_Label_1").GetComponent (typeof(SpriteText));
		audioHeader3 = (SpriteText) transform.Find ("NotificationOptionsUI/OUI_Controls_Audio/AudioTitle_Button_Label_2").GetComponent (typeof(SpriteText));

		reloadSlider = (UIProgressBar) transform.Find ("RangeUI-Started/RSUI_Reload_Slider").GetComponent (typeof(UIProgressBar));
		reloadPointA = transform.Find ("RangeUI-Started/RSUI_Reload_Slider/RSUI_Reload_A");
		reloadPointB = transform.Find ("RangeUI-Started/RSUI_Reload_Slider/RSUI_Reload_B");
		// The reload window runs from 0.35 to 0.65, the middle 30% of the slider.
		reloadGameA = 0.35f;
		reloadGameB = 0.65f;

		reloadGameBtn = (UIButton)transform.Find("RangeUI-Started/Button_Reload_Gamebtn").GetComponent(typeof(UIButton));
		reloadGameLeft = (UIButton) transform.Find ("RangeUI-Started/RSUI_Reload_Slider/Background/RSUI_ReloadMiniGameBars/RSUI_ReloadGameLeft").GetComponent (typeof(UIButton));
		reloadGameRight = (UIButton) transform.Find ("RangeUI-Started/RSUI_Reload_Slider/Background/RSUI_ReloadMiniGameBars/RSUI_ReloadGameRight").GetComponent (typeof(UIButton));
		reloadGameMid = (UIButton) transform.Find ("RangeUI-Started/RSUI_Reload_Slider/Background/RSUI_ReloadMiniGameBars/RSUI_ReloadGameMid").GetComponent (typeof(UIButton));
		
		reloadGameGroup = transform.Find ("RangeUI-Started/RSUI_Reload_Slider").gameObject;

		//for tutorialization
		sweetStartPoint = transform.Find ("RangeUI-Started/RSUI_Reload_Slider/SweetPoint_Start");
		sweetEndPoint = transform.Find ("RangeUI-Started/RSUI_Reload_Slider/SweetPoint_End");
		sweetPointObject = transform.Find ("RangeUI-Started/RSUI_Reload_Slider/Slider_SweetPoint").gameObject;

		// The reload mini-game starts hidden. The sweet point transforms are looked up before this
		// line.
		reloadGameGroup.SetActive (false);

		//range hp up
		rangeHPBar = (BulgeBar) transform.Find ("RangeUI-Started/HPBulgeBar_BulgeBar").GetComponent (typeof(BulgeBar));
		rangeHPBar.Init ();
		hpGroup = (UIButton) transform.Find ("RangeUI-Started/HPBulgeBar_BulgeBar/HP_BackgroundGroup").GetComponent (typeof(UIButton));

		//menu scaling factor
		menuScaleFactor = GlobalControl.EZGUI_WIDTH / 1.5f;

		//in-game game statistics
		LinkResultScreen ();
		
		//attachment purchcase code
		APC_CoinGroup = attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CoinGroup");
		APC_CashGroup = attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CashGroup");
		APC_promptText = (SpriteText) attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_Pur2Label").GetComponent (typeof(SpriteText));
		initialPositionCoins = attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CoinGroup_Position");
		initialPositionCash = attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CashGroup_Position");
		iconCost = attachPurchPopup.transform.Find ("ScreenBottomAlign/APC_CashGroup/APC_CashCost");

		purchaseConfirmationPanel = (UIBistateInteractivePanel) popUpParent.transform.Find ("PurchaseConfirmation").GetComponent (typeof(UIBistateInteractivePanel));
		purchaseConfirmationPanel.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (PurchaseConfirmationClose);
		purchaseConfirmationPanel.GetTransition ("Dismiss Back").AddTransitionEndDelegate (PurchaseConfirmationClose);

		//simulator weapon purchase panel
		purchaseWeaponSimConfirmation = (UIBistateInteractivePanel) popUpParent.transform.Find ("SimulatorWeaponConfirmation").GetComponent (typeof(UIBistateInteractivePanel));
		weaponSim_GunName = (SpriteText) purchaseWeaponSimConfirmation.transform.Find ("SIMW_ScreenBottomAlign/SIMW_PurchGunNameLabel").GetComponent (typeof(SpriteText));
		weaponSim_Description = (SpriteText) purchaseWeaponSimConfirmation.transform.Find ("SIMW_ScreenBottomAlign/SIMW_Pur2Label").GetComponent (typeof(SpriteText));
		weaponSim_CashCost = (SpriteText) purchaseWeaponSimConfirmation.transform.Find ("SIMW_ScreenBottomAlign/SIMW_PurchBtnA/SIMW_DPC_CashCost").GetComponent (typeof(SpriteText));
		weaponSim_CoinCost = (SpriteText) purchaseWeaponSimConfirmation.transform.Find ("SIMW_ScreenBottomAlign/SIMW_PurchBtnB/SIMW_CoinsCost").GetComponent (typeof(SpriteText));
		weaponSimCashBtn = (UIButton) purchaseWeaponSimConfirmation.transform.Find ("SIMW_ScreenBottomAlign/SIMW_PurchBtnA").GetComponent (typeof(UIButton));
		weaponSimCoinBtn = (UIButton) purchaseWeaponSimConfirmation.transform.Find ("SIMW_ScreenBottomAlign/SIMW_PurchBtnB").GetComponent (typeof(UIButton));

		// The simulator weapon confirmation starts hidden. Its dismiss handler is added further
		// down, while it is inactive.
		purchaseWeaponSimConfirmation.gameObject.SetActive (false);

		weaponList = GlobalControl.WEAPONS;
		camouflageSettingList = GlobalControl.CAMOUFLAGESETTINGS;

		//sound
		uiListener = (AudioListener) this.GetComponent (typeof(AudioListener));
		// AudioHandler gets the UI source before its SFX are initialised, and the music source
		// before BGM is initialised. Each init follows its own setter.
		AudioHandler.SetUISource ((AudioSource) GetComponent (typeof(AudioSource)));
		AudioHandler.InitUISFX ();
		AudioHandler.SetBGMSource ((AudioSource) transform.Find ("MusicManager").GetComponent (typeof(AudioSource)));
		AudioHandler.InitBGM ();

		// From here on, each popup gets its dismiss handler first and is deactivated afterwards.
		// This way the handler is already in place the first time the popup is shown.
		ammoBoxPanel.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		ammoBoxPanel.gameObject.SetActive (false);
		achievementPanel.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		achievementPanel.gameObject.SetActive (false);
		screenshotPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		screenshotPopup.gameObject.SetActive (false);
		screenShotConfirm.gameObject.SetActive (false);

		inviteFriendPanel.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		inviteFriendPanel.gameObject.SetActive (false);

		genericPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		genericPopup.gameObject.SetActive (false);
		// Two end delegates are attached to the same transition, with EndTrainingPopup added
		// first.
		trainingPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (EndTrainingPopup);
		trainingPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		trainingPopup.gameObject.SetActive (false);
		imageProccessPopup.SetActive (false);
		cspPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		cspPopup.gameObject.SetActive (false);
		ispPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		ispPopup.gameObject.SetActive (false);

		purchaseWeaponSimConfirmation.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (PurchaseConfirmationClose);

		dealerPurchPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (PurchaseConfirmationClose);
		dealerPurchPopup.gameObject.SetActive (false);
		// The pop sound plays when the achievement popup finishes appearing, in either direction.
		achEarnedPopup.GetTransition ("Bring In Forward").AddTransitionEndDelegate (PlayAchievementPopSound);
		achEarnedPopup.GetTransition ("Bring In Back").AddTransitionEndDelegate (PlayAchievementPopSound);
		achEarnedPopup.gameObject.SetActive (false);

		popup_SU = (UIBistateInteractivePanel) popUpParent.transform.Find ("SUPurchaseConfirmation").GetComponent (typeof(UIBistateInteractivePanel));
		popup_SU.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (PurchaseConfirmationClose);
		popup_SU.gameObject.SetActive (false);

		Transform screenBottomAlign_SU = popup_SU.gameObject.transform.Find ("ScreenBottomAlign");
		SUPOP_name = (SpriteText) screenBottomAlign_SU.Find ("SUPC_PurchGunNameLabel").GetComponent (typeof(SpriteText));
		SUPOP_bCash = screenBottomAlign_SU.Find ("SUPC_PurchBtnA").gameObject;
		SUPOP_bCoin = screenBottomAlign_SU.Find ("SUPC_PurchBtnB").gameObject;
		SUPOP_priceCash = (SpriteText) screenBottomAlign_SU.Find ("SUPC_CashCost").GetComponent (typeof(SpriteText));
		SUPOP_priceCoin = (SpriteText) screenBottomAlign_SU.Find ("SUPC_CoinsCost").GetComponent (typeof(SpriteText));

		dpwPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		dpwPopup.GetTransition ("Dismiss Back").AddTransitionEndDelegate (OnTransitionEndDelegate);
		dpwPopup.gameObject.SetActive (false);

		glpPopup.gameObject.SetActive (false);

		speechPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (SpeechPopupEnded);
		speechPopup.GetTransition ("Dismiss Back").AddTransitionEndDelegate (SpeechPopupEnded);
		speechPopup.gameObject.SetActive (false);

		challengeComingSoon.gameObject.SetActive (false);

		rangeTutorialPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		rangeTutorialPopup.GetTransition ("Dismiss Back").AddTransitionEndDelegate (OnTransitionEndDelegate);
		rangeTutorialPopup.gameObject.SetActive (false);

		rangeTutorialPopupThin.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		rangeTutorialPopupThin.GetTransition ("Dismiss Back").AddTransitionEndDelegate (OnTransitionEndDelegate);
		rangeTutorialPopupThin.gameObject.SetActive (false);

		purchaseConfirmationPanel.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		purchaseConfirmationPanel.gameObject.SetActive (false);

		simOptionsPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		simOptionsPopup.gameObject.SetActive (false);

		levelUpPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (LevelUpEndDelegate);
		// RemoveCoin runs when the dismiss starts. LevelUpEndDelegate runs when it ends.
		levelUpPopup.GetTransition ("Dismiss Forward").AddTransitionStartDelegate (RemoveCoin);
		levelUpPopup.gameObject.SetActive (false);

		attachPurchPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (PurchaseConfirmationClose);
		attachPurchPopup.gameObject.SetActive (false);

		loginSelectionPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		loginSelectionPopup.gameObject.SetActive (false);
		loginViaEmailPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		loginViaEmailPopup.gameObject.SetActive (false);
		loginViaEmailPasswordPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		loginViaEmailPasswordPopup.gameObject.SetActive (false);
		loginViaEmailUsernamePopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		loginViaEmailUsernamePopup.gameObject.SetActive (false);
		loginOffline.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		loginOffline.gameObject.SetActive (false);
		// The progress merge panel uses its own end handler in place of OnTransitionEndDelegate.
		progMergePanel.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (ProgMergeDismissEnd);
		progMergePanel.gameObject.SetActive (false);
		loginMergePanel.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTransitionEndDelegate);
		loginMergePanel.gameObject.SetActive (false);

		leftJoystick = (UIButton) this.transform.Find ("RangeUI-Started/JoyBackgroundParent/Background_Joystick/Left_Joystick_Indicator").GetComponent (typeof(UIButton));
		// The joystick's drag position is passed through DragRestriction.
		leftJoystick.SetDragPosUpdater (DragRestriction);

		mainFade.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnFadeInEnd);
		// The opening fade is started from a coroutine, so it continues after Start returns.
		// OnFadeInEnd is attached before it starts.
		StartCoroutine (MainFadeInitDelay ());

		tournFade.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnTFadeInEnd);
		tournFade.gameObject.SetActive (false);

		snapshotFade.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (OnCameraFlashEnd);
		snapshotFade.gameObject.SetActive (false);

		tpdPopup.GetTransition ("Dismiss Forward").AddTransitionEndDelegate (FinishTournamentPopup);
		tpdPopup.gameObject.SetActive (false);

		//default to closed.
		timegateUnlockPopup.gameObject.SetActive (false);

		//start the tournamentbegin coroutine after the range UI has transitioned.
		((UIPanel) transform.Find ("RangeUI").GetComponent (typeof(UIPanel))).GetTransition ("Bring In Forward").AddTransitionEndDelegate (CheckTournamentPopup);
		((UIPanel) transform.Find ("RangeUI").GetComponent (typeof(UIPanel))).GetTransition ("Bring In Back").AddTransitionEndDelegate (CheckTournamentPopup);

		((UIPanel) transform.Find ("RangeUI").GetComponent (typeof(UIPanel))).GetTransition ("Dismiss Forward").AddTransitionEndDelegate (CheckEndTournamentPopup);
		((UIPanel) transform.Find ("RangeUI").GetComponent (typeof(UIPanel))).GetTransition ("Dismiss Back").AddTransitionEndDelegate (CheckEndTournamentPopup);

		//simple ranges
		simpleRangeUI = (UIPanel) transform.Find ("RangeUI-SimpleRange").GetComponent (typeof(UIPanel));
		simpleRangeTargetIn = simpleRangeUI.transform.Find ("ReturnTarget_SimpleRange").gameObject;
		simpleRangeTargetOut = simpleRangeUI.transform.Find ("SendTarget_SimpleRange").gameObject;
		simpleRangeDistance = (UIButton) simpleRangeUI.transform.Find ("Target_Distance").GetComponent (typeof(UIButton));
		simpleTargetDistanceText = (SpriteText) simpleRangeUI.transform.Find ("Target_Distance/Distance_Target_Text_SR").GetComponent (typeof(SpriteText));

		//targeting button
		((UIButton) transform.Find ("RangeUI-SimpleRange/ReturnTarget_SimpleRange/Return_Target_SR").GetComponent (typeof(UIButton))).SetValueChangedDelegate (TargetRangeButton);
		((UIButton) transform.Find ("RangeUI-SimpleRange/SendTarget_SimpleRange/Send_Target_SR").GetComponent (typeof(UIButton))).SetValueChangedDelegate (TargetRangeButton);
		((UIButton) transform.Find ("RangeUI-SimpleRange/Target_Distance/Distance_Target_Up_SR").GetComponent (typeof(UIButton))).SetValueChangedDelegate (GetNewTargetPositionUp);
		((UIButton) transform.Find ("RangeUI-SimpleRange/Target_Distance/Distance_Target_Down_SR").GetComponent (typeof(UIButton))).SetValueChangedDelegate (GetNewTargetPositionDown);
		((UIButton) transform.Find ("RangeUI-SimpleRange/ResetButton/Reset_Target_SR").GetComponent (typeof(UIButton))).SetValueChangedDelegate (ResetTarget);
		statTextGroup = transform.Find ("RangeUI-Started/RangeTopUIPanel/TabbackgroundParentRight/StatTextHolder").gameObject;
		scoreValue = transform.Find ("RangeUI-Started/RangeTopUIPanel/TabbackgroundParentLeft/ScoreCountLabel").gameObject;
		scoreTitle = transform.Find ("RangeUI-Started/Background_HeaderGroup/TabbackgroundParentLeft/ScoreHeadingLabel").gameObject;

		//friend page

		FriendUI = (UIPanel) transform.Find ("FriendsUI").GetComponent (typeof(UIPanel));

		friendsUsername = (UIStateToggleBtn) transform.Find ("FriendsUI/Top_Buttons_GC3Uname").GetComponent (typeof(UIStateToggleBtn));
		friendsEmail = (UIStateToggleBtn) transform.Find ("FriendsUI/Top_Buttons_Email").GetComponent (typeof(UIStateToggleBtn));
		friendsFacebook = (UIStateToggleBtn) transform.Find ("FriendsUI/Top_Buttons_Facebook").GetComponent (typeof(UIStateToggleBtn));

		friendsFacebookSubGroup = transform.Find ("FriendsUI/Facebook_Search").gameObject;
		friendsEmailSubgroup = transform.Find ("FriendsUI/Email_Search").gameObject;
		friendsUsernameSubGroup = transform.Find ("FriendsUI/Username_Search").gameObject;
		
		usernameSearchButton = (UIStateToggleBtn) transform.Find ("FriendsUI/Username_Search/Bottom_Buttons_Searching_Username").GetComponent (typeof(UIStateToggleBtn));
		emailSearchButton = (UIStateToggleBtn) transform.Find ("FriendsUI/Email_Search/Bottom_Buttons_Searching").GetComponent (typeof(UIStateToggleBtn));
		facebookSearchButton = (UIStateToggleBtn) transform.Find ("FriendsUI/Facebook_Search/Bottom_Buttons_Searching_Facebook").GetComponent (typeof(UIStateToggleBtn));

		characterMaterial = (Material) Resources.Load ("Materials/Material-CharacterPopUp");

		newGuns = transform.Find ("MenuUI/NewGuns").gameObject;

		//multitouch protection
		maxTouchy = ((UIManager) UIMan.GetComponent (typeof(UIManager))).numTouches;
		EnableMultitouch (false);

		// Both joystick sliders start from the same global sensitivity. They are set after their
		// value-changed handlers are attached.
		inGameJoySlider.Value = GlobalControl.JOYSTICK_SENSITIVITY;
		ouiJoySlider.Value = GlobalControl.JOYSTICK_SENSITIVITY;

		// From here on, debugDisplay follows GlobalControl.
		debugDisplay = GlobalControl.debugDisplay;

		// When RENDERQUALITY is 1, achievement popups are shown without their icon.
		if (GlobalControl.RENDERQUALITY == 1)
						AchievementPopup.SetShowIcon (false);

		// The test server message is only added when the session reports the test server.
		if (ServerManager.Session.TestServer)
				gameObject.AddComponent (typeof(TestServerMessage));
	}
}

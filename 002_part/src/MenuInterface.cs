using System;
using System.Collections;
using UnityEngine;

public partial class MenuInterface : MonoBehaviour
{
	// The menu instance, for scripts that have no reference to it
	public static MenuInterface selfReference;

	// The full-screen UI requested last, the dialogue buttons' actions, and what runs when the large
	// popup or the speech bubble closes
	public UIPanel activeUI;
	public string[] dialogueActions = new string[3];
	public System.Action glpOnClose;
	public Boo.Lang.ICallable speechCallback;

	// Controllers and UI roots
	public GlobalControl globalControl;
	public StorageManager storageManager;
	public GameObject UIMan;
	public GameObject popUpParent;
	public UIPanelManager panelManager;
	public TutorialHandler tutorialHandler;

	// Popup backgrounds
	public UIBistateInteractivePanel weaponPurchaseBackground;
	public UIBistateInteractivePanel attachmentPurchaseBackground;
	public UIBistateInteractivePanel dealerPurchaseBackground;
	public UIBistateInteractivePanel dialougeBackground;
	public UIBistateInteractivePanel genericLargeBackground;
	public UIBistateInteractivePanel simpleupgradesBackground;
	public UIBistateInteractivePanel levelUpBackground;
	public UIBistateInteractivePanel ammoboxBackground;
	public UIBistateInteractivePanel inviteFriendsBackground;
	public UIBistateInteractivePanel loginPanelBackground;
	public UIBistateInteractivePanel loginEmailPanelBackground;
	public UIBistateInteractivePanel timegatePanelBackground;
	public UIBistateInteractivePanel timegateAnimatingBackground;
	public UIBistateInteractivePanel trainingAnimatingBackground;
	public UIBistateInteractivePanel loginEmailPasswordPanelBackground;

	// Range options
	public UIRadioBtn InGameRightHanded;
	public UIRadioBtn InGameLeftHanded;
	public UIRadioBtn InGameInverted;
	public UIRadioBtn InGameStandardInverted;
	public UIRadioBtn InGameSFXOn;
	public UIRadioBtn InGameSFXOff;
	public UIRadioBtn InGameMusicOn;
	public UIRadioBtn InGameMusicOff;
	public UIRadioBtn InGameAccelerometerOn;
	public UIRadioBtn InGameAccelerometerOff;
	public UIRadioBtn InGameSnipeSliderOn;
	public UIRadioBtn InGameSnipeSilderOff;
	public UISlider rangeAccelSlider;

	// Timegate popups
	public TimegateController timegateController;
	public UIBistateInteractivePanel timegateUnlockPopup;
	public UIBistateInteractivePanel timegatePopup;

	// Friends buttons, zoom text and Android back tap
	public GameObject friendsMoveButtons;
	public SpriteText zoomText;
	public Transform androidBackPosition;

	// Simple upgrades pips and info
	public GameObject statParent;
	public GameObject trainingPip1;
	public GameObject trainingPip2;
	public GameObject trainingPip3;
	public GameObject trainingPip4;
	public GameObject trainingPip5;
	public GameObject filledPips1;
	public GameObject filledPips2;
	public GameObject filledPips3;
	public GameObject filledPips4;
	public GameObject filledPips5;
	public GameObject[] filledPipGroup;
	public GameObject[] trainingGroup;
	public GameObject navArrowRoot_SU;
	public GameObject navArrowLeft_SU;
	public GameObject navArrowRight_SU;
	public GameObject extraInfoGroup_SU;
	public SpriteText increaseDetail_SU;
	public SpriteText increaseTitle_SU;
	public SpriteText percentageText_SU;
	public GameObject noUpgradesAvailable_SU;

	// Level-up popup
	public UIButton levelUpShareButton;
	public GameObject levelUpShareCover;
	public UIButton LUP_Standard;
	public UIButton LUP_LongButton;

	// Options restart confirmation
	public GameObject OptionsConfirmRestart;

	// Level-up popup elements
	public UIBistateInteractivePanel levelUpPopup;
	public UIPanel levelUpBluePanel;
	public BulgeBar levelUpBulgeBar;
	public UIPanel levelUpBarHolder;
	public SpriteText levelUpPromotedLabel;
	public SpriteText levelUpGratsLabel;
	public SpriteText levelUpRankName;
	public UIPanel levelUpRankNamePanel;
	public UIPanel levelUpRankPanel;
	public SpriteText levelUpRankNoLabel;
	public UIPanel levelUpRankNoPanel;
	public UIButton levelUpCoins;
	public UIPanel levelUpCoinsPanel;
	public UIPanel levelUpButtonPanel;
	public UIPanel levelUpPromotionHolder;

	// Screen alignment
	public Transform uiScreenHelper;
	public float uiScreenRight;
	public float uiScreenLeft;
	public float uiScreenRightGUISpace;
	public float uiScreenLeftGUISpace;

	// Debug output
	public bool debugDisplay;

	// Achievements and screenshots
	public UIBistateInteractivePanel achievementPanel;
	public UIBistateInteractivePanel screenShotConfirm;
	public UIBistateInteractivePanel screenshotPopup;
	public Material screenshotPreview;
	public GameObject screenshotObject;

	// In-range joystick slider and level 5+ icon
	public UISlider inGameJoySlider;
	public Renderer superIndicator;
	public UIButton ssSaveButton;
	public UIButton ssShareButton;

	// Ammo box
	public UIBistateInteractivePanel ammoBoxPanel;
	public GameObject[] ammoBoxPanels;
	public GameObject[] ammoBoxBkgPanels;
	public bool ammoBoxTicking;
	public bool ammoBoxRTCounter;
	public GameObject ammoBoxEjectShellPrefab;

	// Login and profile panel
	public UITextField usernameLoginInput;
	public UITextField passwordLoginInput;
	public SpriteText passwordLoginDispText;
	public SpriteText usernameLoginDispText;
	public UITextField mergeLoginInput;
	public SpriteText mergeInfoLabel;
	public UIBistateInteractivePanel loginMergePanel;
	public UIPanel profilePanel;

	// Login via email
	public UITextField emailInfoInput;
	public UIButton emailLoginButton;
	public UIButton emailLoginNextArrowButton;
	public UIBistateInteractivePanel loginViaEmailPasswordPopup;
	public UIBistateInteractivePanel loginViaEmailUsernamePopup;

	// Challenge results
	public UIBistateInteractivePanel resultMessagePanel;
	public UIBistateInteractivePanel challengeResultStamps;
	public UIBistateInteractivePanel CHR_ChallengePanel;
	public UIBistateInteractivePanel CHR_TryAgainPanel;
	public UIBistateInteractivePanel CHR_ReplyPanel;
	public UIBistateInteractivePanel CHR_ViewReplayPanel;
	public UIButton simUiTutDarken;
	public SpriteText player_Name;
	public SpriteText player_Time;
	public SpriteText player_Headshots;
	public SpriteText player_Stat;
	public SpriteText player_Accuracy;
	public SpriteText player_Score;
	public SpriteText player_Result;
	public GameObject cash_IconChallenges;
	public SpriteText challenger_Name;
	public SpriteText challenger_Time;
	public SpriteText challenger_Headshots;
	public SpriteText challenger_Stat;
	public SpriteText challenger_Accuracy;
	public SpriteText challenger_Score;
	public SpriteText challenger_Result;
	public SpriteText result_ChallengeMessage;
	public GameObject tryAgainCover;

	// Profile page
	public SpriteText profile_Username_Text;
	public SpriteText profile_RankNumber_Text;
	public SpriteText profile_RankName_Text;
	public SpriteText profile_Ratio_Text;
	public SpriteText profile_Percentage_Text;
	public BulgeBar profileProgressBar;
	public GameObject profileFriendBlock;

	// Invite popup, dealer plane and delivery icon
	public SpriteText inviteFriendName;
	public GameObject dealerPlane;
	public GameObject deliveryIcon_myGuns;

	// Leaderboards
	public GameObject rightLeaderboardTab;
	public GameObject leftLeaderboardTab;
	public SpriteText noScoresMessage;

	// Personal info page
	public UITextField changePassOrig;
	public UITextField changePassNew;
	public UITextField changePassConf;
	public SpriteText changePassOrigLabel;
	public SpriteText changePassNewLabel;
	public SpriteText changePassConfLabel;
	public UIButton changePassModifyBtn;
	public UIButton puiFacebookLogin;
	public SpriteText puiFacebookStatus;

	// Invite, generic, training, challenge-sent and achievement popups
	public UIBistateInteractivePanel inviteFriendPanel;
	public GameObject endGameFriendUI;
	public UIBistateInteractivePanel genericPopup;
	public SpriteText genericPopupText;
	public SpriteText genericPopupTitle;
	public UIButton genericPopupBtn;
	public UIBistateInteractivePanel trainingPopup;
	public UIButton trainingCertBtn;
	public GameObject trainingPopUpCollider;
	public Transform trainingCertificateBackground;
	public UIBistateInteractivePanel cspPopup;
	public SpriteText cspUsernameText;
	public UIButton cspBackBtn;
	public UIBistateInteractivePanel ispPopup;
	public SpriteText ispUsernameText;
	public UIButton ispBackBtn;
	public UIBistateInteractivePanel achEarnedPopup;
	public SpriteText achEarnedPreText;
	public SpriteText achEarnedText;

	// Menu and landing roots
	public GameObject scNxtBtn;
	public GameObject scNxtBtnLnd;

	// Result toggle text and statistics scrollers
	public SpriteText resultTextToggle;
	public UIScrollList suiScrollerLeftLeft;
	public UIScrollList suiScrollerLeftRight;
	public UIScrollList suiScrollerRight;

	// Login selection
	public UIBistateInteractivePanel loginSelectionPopup;
	public GameObject loginSelectionCover;
	public UIBistateInteractivePanel loginViaEmailPopup;
	public UIBistateInteractivePanel loginOffline;
	public UIButton facebookLoginSelect;
	public UIButton facebookLoginSelectArrow;
	public SpriteText facebookLoginSelectText;

	// Simulator options popup
	public UIBistateInteractivePanel simOptionsPopup;
	public bool simOptionsUp;

	// Tournament popup
	public UIBistateInteractivePanel tpdPopup;
	public Transform[] tpdSpawns;
	public TournamentPerson[] tpdHolders;
	public SpriteText tpdTapCont;
	public SpriteText tpdCharDesc;

	// Dealer
	public UIBistateInteractivePanel dealerPurchPopup;
	public GameObject purchaseButtonGroup;
	public SpriteText dealerPurchCoins;
	public SpriteText dealerPurchCash;
	public SpriteText dealerGunDescription;
	public UIButton dealerPurchCoinsBtn;
	public UIButton dealerPurchCashBtn;
	public SpriteText dealerWeaponNamePopupA;
	public SpriteText dealerWeaponNameStrip;
	public SpriteText dealerCashCost;
	public SpriteText dealerCoinsCost;
	public UIButton dealerFullScreenButton;
	public SpriteText dealerWeaponNameType;
	public SpriteText dealerStatsDesc;
	public GameObject dealerAlliedLogo;
	public GameObject dealerLogoContainer;
	public UIButton dealerPurchBtn;
	public UIButton dealerPurchDelivery;
	public UIButton dealerPurchIcon;
	public GameObject dealerButtonPanel;
	public GameObject dealerCashIcon;
	public GameObject dealerCoinIcon;
	public GameObject dealerCashRoot;
	public GameObject dealerCoinRoot;
	public GameObject dealerOrText;
	public GameObject dealerGiftRoot;
	public UIButton dealerSaleStamp;

	// Attachment purchase
	public UIBistateInteractivePanel attachPurchPopup;
	public SpriteText attachPurchCoins;
	public SpriteText attachPurchCash;
	public UIButton attachPurchCoinsBtn;
	public UIButton attachPurchCashBtn;
	public SpriteText attachPurchName;
	public GameObject APC_orLabel;
	public Transform attachImagePlacement;
	public StatisticDiffer attachPurchTopSlider;
	public StatisticDiffer attachPurchBottomSlider;

	// Range menus
	public GameObject rangePauseMenu;
	public GameObject rangeOptionsMenu;
	public GameObject rangeStartedMenu;

	// Dealer statistics
	public UIPanel dealerStatPanelRight;
	public UIPanel dealerStatPanelLeft;
	public Transform dealerStatOpenArrow;
	public SpriteText dealerTextObject;
	public GameObject dealerNewButton;

	// Progress merge
	public UIBistateInteractivePanel progMergePanel;
	public SpriteText progMergeScoreL;
	public SpriteText progMergeCOwnedL;
	public SpriteText progMergeCPurchasedL;
	public SpriteText progMergePML;
	public SpriteText progMergePMEarntL;
	public SpriteText progMergePMPurchL;
	public SpriteText progMergePWarnL;
	public SpriteText progMergeScoreS;
	public SpriteText progMergeCOwnedS;
	public SpriteText progMergeCPurchasedS;
	public SpriteText progMergePMS;
	public SpriteText progMergePMEarntS;
	public SpriteText progMergePMPurchS;
	public SpriteText progMergePWarnS;

	// Score feed and fire mode
	public SpriteText scoreFeed_1;
	public UIButton rangeFireModeBtn;

	// Landing UI
	public UIPanel landingUI;

	// Stage complete
	public GameObject stageCompleteParent;
	public UIBistateInteractivePanel stageCompleteLeft;
	public UIBistateInteractivePanel stageCompleteRight;

	// Ammo box buttons
	public UIButton ammoBoxRefillBtn;
	public UIButton ammoBoxInviteBtn;
	public UIButton ammoBoxWaitBtn;

	// Challenges screen
	public SpriteText challengeWins_Text;
	public SpriteText challengeLosses_Text;
	public UIButton challengeAcceptBtn;
	public GameObject acceptChallengeBlocker;
	public UIRadioBtn challengeOutbox;
	public UIRadioBtn challengeInbox;

	// Landing panel
	public UIPanel landingPanel;
	public Transform landingPanelPos;

	// Grenade button
	public UIButton rangeGrenadeButton;
	public UIButton rangeGrenadeIcon;
	public SpriteText rangeGrenadeText;

	// Tab bar
	public bool tabBarShowing;
	public Transform tabBar;
	public UIPanel tabBarPanel;
	public SpriteText tabBarWeaponName;
	public UIButton tabBarBackBtn;
	public UIButton tabBarBackArrow;
	public UIButton tabBarBackHidden;
	public SpriteText tabBarPrizeMoney;
	public SpriteText tabBarCoins;
	public Transform tabBarAmmoBox;
	public GameObject rankIcon;
	public SpriteText rankNumber;
	public BulgeBar rankProgressBar;
	public SpriteText tabUsername;
	public ParticleSystem tbCashInUp;
	public ParticleSystem tbCoinsInUp;
	public ParticleSystem tbCoinInUp;

	// Result experience bar
	public BulgeBar resultProgressBar;
	public SpriteText resultNextLevel;

	// Rank materials
	public Material rankMaterial;
	public Material secondaryRankMaterial;

	// Simple upgrades plane and simulator texts
	public GameObject simpleUpgradesPlane;
	public SpriteText simMoneyText;
	public SpriteText simCoinText;

	// Range tutorial popups
	public UIBistateInteractivePanel rangeTutorialPopup;
	public TutorialPopupHandler rangeTutorialPopupHandler;
	public UIBistateInteractivePanel rangeTutorialPopupThin;
	public TutorialPopupHandler rangeTutorialPopupHandlerThin;

	// Fades
	public UIBistateInteractivePanel mainFade;
	public UIBistateInteractivePanel snapshotFade;
	public SpriteText mainFadeText;
	public UIBistateInteractivePanel tournFade;

	// Challenges coming soon and processing popup
	public UIBistateInteractivePanel challengeComingSoon;
	public UIBistateInteractivePanel challengeComingSoonBackground;
	public GameObject imageProccessPopup;

	// Dialogue popup
	public UIBistateInteractivePanel dpwPopup;
	public SpriteText dpwName;
	public SpriteText dpwText;
	public SpriteText dpwInstText;
	public SpriteText dpwTitleText;
	public UIButton[] dpwButtons;
	public UIButton dpwArrowLeft;
	public UIButton dpwArrowRight;
	public UIButton dpwPlane;
	public GameObject dpwPurchaseObject;
	public UIButton dpwPurchaseButton;
	public SpriteText dpwPurchasePrice;
	public SpriteText dpwPurchaseText;

	// Generic large popup
	public UIBistateInteractivePanel glpPopup;
	public SpriteText glpText;
	public SpriteText glpTitleText;
	public UIButton glpButton;

	// Speech popup
	public UIBistateInteractivePanel speechPopup;
	public SpriteText speechName;
	public SpriteText speechText;

	// Simple upgrades screen
	public SpriteText simpleUpgradesDialougeName;
	public GameObject accuracyCover_SU;
	public GameObject capacityCover_SU;
	public GameObject damageCover_SU;
	public GameObject operationCover_SU;
	public GameObject stabilityCover_SU;
	public GameObject essentialCover_SU;
	public GameObject cashButton_SU;
	public GameObject deliverButton_SU;
	public GameObject coinsButton_SU;
	public GameObject purchasedButton_SU;
	public StatisticDiffer statProgress_SU;
	public GameObject upgradeImage_SU;
	public GameObject splitText_SU;
	public SpriteText recommendedUpgrade_SU;
	public SpriteText recommendedName_SU;
	public SpriteText recommendedType_SU;
	public SpriteText attributeName_SU;
	public SpriteText purchaseStatus_SU;
	public SpriteText purchaseCashAmount_SU;
	public SpriteText purchaseCoinsAmount_SU;

	// Tab bar ammo glow and watermark
	public UIButton tbAmmoGlow;
	public GameObject cameraUIObject;

	// Simulator options
	public UIRadioBtn simMotionSlow;
	public UIRadioBtn simMotionStandard;
	public UIRadioBtn simAmmoUnlimited;
	public UIRadioBtn simAmmoStandard;
	public UIRadioBtn simSFXOn;
	public UIRadioBtn simSFXOff;
	public UIRadioBtn simEnvironmentBasic;
	public UIRadioBtn simEnvironmentLive;

	// Simulator UI
	public GameObject simuiMain;
	public GameObject simuiExit;
	public UIStateToggleBtn simUpgradeBtn;
	public UIStateToggleBtn simOptionsBtn;
	public UIButton simOptionsTab;

	// Options
	public UIRadioBtn controlJoystick;
	public UIRadioBtn controlScreen;
	public UIRadioBtn leftHanded;
	public UIRadioBtn rightHanded;
	public UIRadioBtn yInverted;
	public UIRadioBtn yStandard;
	public UIRadioBtn slideOff;
	public UIRadioBtn slideOn;
	public UIRadioBtn typeTilt;
	public UIRadioBtn typeStick;
	public UIRadioBtn SFXOff;
	public UIRadioBtn SFXOn;
	public UIRadioBtn musicOn;
	public UIRadioBtn musicOff;
	public UIRadioBtn chEvery;
	public UIRadioBtn chFriend;
	public UIRadioBtn notOff;
	public UIRadioBtn notOn;
	public UIRadioBtn ammoNotOn;
	public UIRadioBtn ammoNotOff;
	public UIRadioBtn graphicsLow;
	public UIRadioBtn graphicsMed;
	public UIRadioBtn graphicsHig;
	public SpriteText versionNumber;
	public UISlider ouiSlider;
	public UISlider ouiJoySlider;
	public GameObject graphicsGroup;
	public SpriteText audioHeader1;
	public SpriteText audioHeader2;
	public SpriteText audioHeader3;

	// Reload mini-game
	public UIProgressBar reloadSlider;
	public Transform reloadPointA;
	public Transform reloadPointB;
	public float reloadGameA;
	public float reloadGameB;
	public UIButton reloadGameBtn;
	public UIButton reloadGameLeft;
	public UIButton reloadGameRight;
	public UIButton reloadGameMid;
	public GameObject reloadGameGroup;
	public Transform sweetStartPoint;
	public Transform sweetEndPoint;
	public GameObject sweetPointObject;

	// Range HP bar
	public BulgeBar rangeHPBar;
	public UIButton hpGroup;

	// Menu scaling
	public float menuScaleFactor;

	// Attachment purchase layout
	public Transform APC_CoinGroup;
	public Transform APC_CashGroup;
	public SpriteText APC_promptText;
	public Transform initialPositionCoins;
	public Transform initialPositionCash;
	public Transform iconCost;

	// Purchase confirmations
	public UIBistateInteractivePanel purchaseConfirmationPanel;
	public UIBistateInteractivePanel purchaseWeaponSimConfirmation;
	public SpriteText weaponSim_GunName;
	public SpriteText weaponSim_Description;
	public SpriteText weaponSim_CashCost;
	public SpriteText weaponSim_CoinCost;
	public UIButton weaponSimCashBtn;
	public UIButton weaponSimCoinBtn;

	// Catalogue lists
	public Weapon[] weaponList;
	public Camouflage[] camouflageSettingList;

	// Sound
	public AudioListener uiListener;

	// Simple upgrades purchase popup
	public UIBistateInteractivePanel popup_SU;
	public SpriteText SUPOP_name;
	public GameObject SUPOP_bCash;
	public GameObject SUPOP_bCoin;
	public SpriteText SUPOP_priceCash;
	public SpriteText SUPOP_priceCoin;

	// Joystick
	public UIButton leftJoystick;

	// Simple ranges
	public UIPanel simpleRangeUI;
	public GameObject simpleRangeTargetIn;
	public GameObject simpleRangeTargetOut;
	public UIButton simpleRangeDistance;
	public SpriteText simpleTargetDistanceText;

	// Range statistics and score labels
	public GameObject statTextGroup;
	public GameObject scoreValue;
	public GameObject scoreTitle;

	// Friends page
	public UIPanel FriendUI;
	public UIStateToggleBtn friendsUsername;
	public UIStateToggleBtn friendsEmail;
	public UIStateToggleBtn friendsFacebook;
	public GameObject friendsFacebookSubGroup;
	public GameObject friendsEmailSubgroup;
	public GameObject friendsUsernameSubGroup;
	public UIStateToggleBtn usernameSearchButton;
	public UIStateToggleBtn emailSearchButton;
	public UIStateToggleBtn facebookSearchButton;

	// Character material and new guns marker
	public Material characterMaterial;
	public GameObject newGuns;

	// Multitouch protection
	public int maxTouchy;

	// Simple upgrades state
	public StoreItem[] sortedStabilityUpgrades;
	public StoreItem[] sortedCapacityUpgrades;
	public StoreItem[] sortedOpSpeedUpgrades;
	public StoreItem[] sortedDpsUpgrades;
	public StoreItem[] sortedAccUpgrades;
	public StoreItem[] sortedEssentialUpgrades;
	public Transform iconRoot;
	public GameObject genericIcon;
	public Attachment[] nativeMagazineUpgrades;
	public int activeWeaponID;
	public bool canAttachScope;
	public SimGUIFunctions simGUI;
	public bool scopeUpgradeAvailable;
	public StoreItem scopeUpgrade;
	public bool canAttachFore;
	public bool foreUpgradeAvailable;
	public StoreItem foreUpgrade;
	public bool canAttachMag;
	public UIButton trainingOverlay;
	public SpriteText trainingDescription;
	public SpriteText titleDescription;
	public SpriteText trainingPercentage;
	public GameObject[] stabilityIcons;
	public GameObject[] capacityIcons;
	public GameObject[] opSpeedIcons;
	public GameObject[] dpsIcons;
	public GameObject[] accIcons;
	public GameObject[] essentialIcons;
	public GameObject[] activeIconList;
	public int activeIconIndex;
	public UpgradeList activeUpgradeMode;
	public int stabilityIndex;
	public int capacityIconsIndex;
	public int opSpeedIndex;
	public int dpsIndex;
	public int accIndex;
	public int essentialIndex;
	public StoreItem[] activeUpgradeList;
	public GameObject activeCountdown;
	public StoreItem activeTimegatePurchase;

	// Scene loading, fades and ammo box timer
	public Texture2D facebookLevelUpImage;
	public string infoDisplay;
	public UIBistateInteractivePanel drpPopup;
	public int initEzInterval = 4;
	public ServerManager.AsyncResult newDeviceInUseCheck;
	public ShowcaseHandler showcaseHandler;
	public MenuSceneHandler SceneHandler;
	public bool loadRangeFromMapView;
	public GameObject mapViewObject;
	public bool fadedOut;
	public float loadFadeTime = 1f;
	public float mainFadeTime = 0.5f;
	public DateTime serverTimeAmmo;

	// Range flow and challenges
	public string[] scoreFeed;
	public bool showcaseFirstRun;
	public GameObject currentSelectionRibbon;
	public bool contTutAfterShowFadeA;
	public bool tutorialRangeResumed;
	public bool startingRangeLock;
	public int currentChallengeID;
	public int currentChallengeUCID;
	public bool relFrameTap;
	public bool completedEvent;

	// Tab bar counters, rank and results
	public bool isCyclingTabText;
	public float cashLerpTime = 1f;
	public int coinTabCurrent;
	public int coinTabTarget;
	public int moneyTabCurrent;
	public int moneyTabTarget;
	public bool isUpdatingRank;
	public bool updateResultBar;
	public UIButton resultPendingLevelUpBlocker;
	public GameObject animatedResultsParent;
	public bool debugEditorFacebookLogin;

	// Logout, dealer, store exit and upgrade offers
	public ServerManager.AsyncResult submitUserDataResult;
	public bool stopSparkleDealerBit;
	public bool displayUpgradeOffer;
	public bool preStoreTabBack;
	public GameObject storeWindow;
	public DealerManager dealerManager;
	public bool offerRepurchase;
	public StoreItem pendingPurchase;

	// Login results and challenge results
	public ServerManager.AsyncResult autoRegisterUserResult;
	public ServerManager.AsyncResult progressMergeLocalResult;
	public ServerManager.AsyncResult loginResultEmail;
	public bool playerWonChallenge;
	public UIBistateInteractivePanel[] challengerResultPips;
	public UIBistateInteractivePanel[] playerResultPips;

	// Animated range results
	public bool resultSkipper;
	public BulgeBar resultBulgeBar;
	public int sScorePercent;
	public SpriteText resultScoreSlideLabel;
	public int sTotalScore;
	public string sScoreResult;
	public int starLevel;
	public UIButton resultStampFailed;
	public UIBistateInteractivePanel resultStampPanel;
	public GameObject allStars;
	public bool resultPrizeAdded;
	public LadderEvent thisEvent;
	public Ladder thisLadder;
	public int eventReward;
	public int[] sValues;
	public int totalPrize;
	public int[] sExValues;
	public int sCurrentScore;
	public int sTargetsHit;
	public int sNumberOfTargets;
	public int sTopScore;
	public int sTopTargets;
	public float checkTarHits;
	public float checkAddPerPip;
	public float checkCurr;
	public GameObject challengeCover;
	public GameObject dailyRangeBlocker;
	public float sTotalTimeTaken;
	public float sAverageTimeTaken;
	public bool sGotAchievements;
	public SpriteText resultPrizeTotalInner;
	public SpriteText[] resultPrizeInner;
	public UIButton[] resultPrizeInfo;
	public SpriteText resultTimeDisplay;
	public SpriteText resultTargetsHitA;
	public SpriteText resultAvgTimeDisplay;
	public UIBistateInteractivePanel[] resultPips;
	public int prizeMoneyEarnt;

	// Popups, stage complete effects and daily rewards
	public PanelType activePopUp;
	public UIBistateInteractivePanel loginEmailUsernamePanelBackground;
	public UIButton scHeatLeft;
	public UIButton scHeatRight;
	public ParticleSystem scSpark;
	public ParticleSystem scDusty;
	public Color scCCol;
	public UIButton zFlasher;
	public DateTime serverTime;

	// Daily reward popup and tournament
	public UIButton[] drpCollect;
	public UIButton[] drpFix;
	public UIButton[] drpFuture;
	public SpriteText[] drpHeader;
	public SpriteText[] drpPrize;
	public int[] drpWins;
	public UIButton drpFooter;
	public int dailyClaimStage;
	public int dailyClaimFailStage;
	public bool tournEnder;

	// Sets the UI manager's drag threshold
	public virtual void SetNewDragThreshold(float threshold)
	{
		((UIManager)UIMan.GetComponent(typeof(UIManager))).dragThreshold = threshold;
	}

	// Fits the EZGUI layout to the screen
	public virtual void CalcScreenEZGUI()
	{
		// Half the width the UI camera sees; the alignment tool marks the right edge of the screen and
		// its Left child the left edge
		GlobalControl.EZGUI_WIDTH = camera.orthographicSize * camera.aspect;
		Transform alignmentTool = transform.Find("UI-Screen-Alignment-Tool");
		alignmentTool.position = camera.transform.position + new Vector3(GlobalControl.EZGUI_WIDTH, 0f, 0f);
		alignmentTool.Find("UI-Screen-Alignment-Tool-Left").position = camera.transform.position - new Vector3(GlobalControl.EZGUI_WIDTH, 0f, 0f);
	}

	public virtual void LinkTrainingPopup()
	{
		// The certificate button closes the training popup
		trainingCertBtn.scriptWithMethodToInvoke = this;
		trainingCertBtn.methodToInvoke = "HideTrainingPopup";
	}

	// Finds the daily reward popup (drpPopup) and its slots
	public virtual void LinkDailyRewardUI()
	{
		// Five days a streak: a slot shows the day collected, today's prize to collect, a missed day
		// to fix, or a day to come; the fifth day is the mystery drop
		drpPopup = (UIBistateInteractivePanel) popUpParent.transform.Find ("DailyRewardPopup").GetComponent (typeof(UIBistateInteractivePanel));
		drpCollect = new UIButton[5];
		drpFix = new UIButton[5];
		drpFuture = new UIButton[5];
		drpHeader = new SpriteText[5];
		drpPrize = new SpriteText[5];
		for (int day = 0; day < 5; day++) {
			Transform slot = drpPopup.transform.Find ("ScreenBottomAlign/DRP_Day" + (day + 1));
			drpCollect [day] = (UIButton) slot.Find ("DRP_Collect").GetComponent (typeof(UIButton));
			drpFix [day] = (UIButton) slot.Find ("DRP_Fix").GetComponent (typeof(UIButton));
			drpFuture [day] = (UIButton) slot.Find ("DRP_Future").GetComponent (typeof(UIButton));
			drpHeader [day] = (SpriteText) slot.Find ("DRP_Header").GetComponent (typeof(SpriteText));
			drpPrize [day] = (SpriteText) slot.Find ("DRP_Prize").GetComponent (typeof(SpriteText));
		}
		drpWins = new int[] {10, 20, 30, 40, 100};
		drpFooter = (UIButton) drpPopup.transform.Find ("ScreenBottomAlign/DRP_Footer").GetComponent (typeof(UIButton));
	}

	// Finds the animated results screen's labels, pips and stamps
	public virtual void LinkResultScreen()
	{
		Transform results = transform.Find ("RangeUI-AnimatedResults");
		animatedResultsParent = results.gameObject;
		resultPendingLevelUpBlocker = (UIButton) results.Find ("ANR_LevelUpBlocker").GetComponent (typeof(UIButton));
		resultBulgeBar = (BulgeBar) results.Find ("ScoreBar/ANR_ScoreBulgeBar").GetComponent (typeof(BulgeBar));
		resultScoreSlideLabel = (SpriteText) results.Find ("ScoreBar/ANR_ScoreLabel").GetComponent (typeof(SpriteText));
		resultStampPanel = (UIBistateInteractivePanel) results.Find ("ANR_Stamp").GetComponent (typeof(UIBistateInteractivePanel));
		resultStampFailed = (UIButton) results.Find ("ANR_Stamp/ANR_StampFailed").GetComponent (typeof(UIButton));
		allStars = results.Find ("ANR_Stars").gameObject;
		challengeCover = results.Find ("ANR_ChallengeCover").gameObject;
		dailyRangeBlocker = results.Find ("ANR_DailyBlocker").gameObject;
		resultTimeDisplay = (SpriteText) results.Find ("Stats/ANR_Time").GetComponent (typeof(SpriteText));
		resultTargetsHitA = (SpriteText) results.Find ("Stats/ANR_TargetsHit").GetComponent (typeof(SpriteText));
		resultAvgTimeDisplay = (SpriteText) results.Find ("Stats/ANR_AverageTime").GetComponent (typeof(SpriteText));
		resultPrizeTotalInner = (SpriteText) results.Find ("Prizes/ANR_PrizeTotal").GetComponent (typeof(SpriteText));
		// One prize row for each of the five scores the results add up
		resultPrizeInner = new SpriteText[5];
		resultPrizeInfo = new UIButton[5];
		for (int row = 0; row < 5; row++) {
			resultPrizeInner [row] = (SpriteText) results.Find ("Prizes/ANR_Prize" + row).GetComponent (typeof(SpriteText));
			resultPrizeInfo [row] = (UIButton) results.Find ("Prizes/ANR_PrizeInfo" + row).GetComponent (typeof(UIButton));
		}
		// Ten hit pips on the results, and ten for each side of a challenge
		resultPips = new UIBistateInteractivePanel[10];
		playerResultPips = new UIBistateInteractivePanel[10];
		challengerResultPips = new UIBistateInteractivePanel[10];
		Transform challengeResults = transform.Find ("RangeUI-ChallengeResults");
		for (int pip = 0; pip < 10; pip++) {
			resultPips [pip] = (UIBistateInteractivePanel) results.Find ("Pips/ANR_Pip" + pip).GetComponent (typeof(UIBistateInteractivePanel));
			playerResultPips [pip] = (UIBistateInteractivePanel) challengeResults.Find ("PlayerPips/CR_Pip" + pip).GetComponent (typeof(UIBistateInteractivePanel));
			challengerResultPips [pip] = (UIBistateInteractivePanel) challengeResults.Find ("ChallengerPips/CR_Pip" + pip).GetComponent (typeof(UIBistateInteractivePanel));
		}
	}

	public virtual void EnableMultitouch(bool enable)
	{
		((UIManager)UIMan.GetComponent(typeof(UIManager))).numTouches = enable ? maxTouchy : 1;
	}

	// The opening fade, started from Start
	public virtual IEnumerator MainFadeInitDelay()
	{
		// The menu opens behind the fade once Start has linked everything: the panels warm up, the
		// tab bar comes up with the player's balances, the music starts and the landing screen fades in
		yield return null;
		yield return StartCoroutine(InitializeEzGuiPanels());
		OpenTabBar();
		UpdateTabBar();
		AudioHandler.PlayBGM(AudioHandler.aBGMusic);
		OpenLandingUI();
		// The start has succeeded: the start-up loader's count of failed starts begins again
		PlayerPrefs.SetInt("GC3_InitFailCount", 0);
		// The server's time drives the ammo boxes and the daily reward; a server that gives no answer
		// leaves the menu offline (MaxValue)
		serverTime = ServerManager.FetchServerTime();
		serverTimeAmmo = serverTime;
		BeginAmmoTimer();
		// The player signs in: a returning player's account is checked, a new player registered
		LoginInterface.GetInstance().SignIn();
		CheckDailyRewards();
		StartCoroutine_Auto(CheckRank());
	}

	public virtual TutorialHandler GetTutorialHandler()
	{
		return tutorialHandler;
	}

	public virtual void InGameAccelSliderChange(IUIObject obj)
	{
		SetAccelSensitivity(rangeAccelSlider.Value);
	}

	public virtual void AccelSliderChange(IUIObject obj)
	{
		SetAccelSensitivity(ouiSlider.Value);
	}

	public virtual void JoystickSliderChange(IUIObject obj)
	{
		SetJoystickSensitivity(ouiJoySlider.Value);
	}

	public virtual void MenuJoystickSliderChange(IUIObject obj)
	{
		SetJoystickSensitivity(inGameJoySlider.Value);
	}

	// Drag position updater of the range joystick: the indicator follows the finger on the UI's
	// plane, but no further from its background than the aiming stick's reach
	public virtual void DragRestriction(POINTER_INFO ptr)
	{
		Joystick stick = TouchControl.FindStick();
		Vector3 centre = leftJoystick.transform.parent.position;
		Vector3 offset = ptr.ray.origin - centre;
		offset.z = 0f;
		leftJoystick.transform.position = centre + Vector3.ClampMagnitude(offset, stick.joystickOuterRadius) + Vector3.forward * (leftJoystick.transform.position.z - centre.z);
	}

	// The level-up popup's share button: the promotion is shared through Facebook, so the player's
	// account must be linked with it; otherwise the player is told to link one
	public virtual void LevelUpShare(IUIObject obj)
	{
		if(!Server.IsLinkedWithFacebook(Server.FetchCurrentUser()))
		{
			ShowGenericPopup("Link your account with Facebook to share your promotion with your friends.", "FACEBOOK");
			return;
		}
		// Shared once: from now on the long collect button takes the place of share and collect
		Player.Instance.extraData["hasSharedToFB"] = true;
		Player.Save();
		levelUpShareButton.gameObject.SetActive(false);
		LUP_Standard.gameObject.SetActive(false);
		LUP_LongButton.gameObject.SetActive(true);
	}

	// Validation delegate of the email field
	public virtual string EmailTextValidation(UITextField field, string text, ref int insertion)
	{
		// An email holds no spaces: they are taken out as they are typed
		string email = text.Replace(" ", string.Empty);
		insertion = Mathf.Clamp(insertion - (text.Length - email.Length), 0, email.Length);
		return email;
	}

	// The dialogue popup's three buttons
	public virtual void RedirectDialoguePopup(IUIObject obj)
	{
		// The tapped button's action is sent to the menu once the popup is closed
		string action = dialogueActions[System.Array.IndexOf(dpwButtons, obj)];
		HandlePopUp(PanelType.Dialogue, false);
		if(action != null && action != string.Empty)
			gameObject.SendMessage(action);
	}

	// Send and return buttons of the simple range target
	public virtual void TargetRangeButton(IUIObject obj)
	{
		// The paper target comes back to the bench (forward, level 0) or goes down the range to the
		// distance chosen; the other button shows
		SpawnedRangeHandler range = GlobalControl.CURRENTRANGEHANDLER;
		range.isTargetForward = !range.isTargetForward;
		ToggleTargetRecieve(!range.isTargetForward);
		range.StartCoroutine_Auto(range.MoveTarget(range.isTargetForward ? 0f : range.currentTargetLevel * -5f));
	}

	// The distance buttons: ten distances five metres apart; a target down the range goes to the
	// new one at once, a target at the bench goes there when it is sent
	public virtual void GetNewTargetPositionUp(IUIObject obj)
	{
		SpawnedRangeHandler range = GlobalControl.CURRENTRANGEHANDLER;
		range.currentTargetLevel = Mathf.Min(range.currentTargetLevel + 1, 10);
		simpleTargetDistanceText.Text = range.currentTargetLevel * 5 + "m";
		if(!range.isTargetForward)
			range.StartCoroutine_Auto(range.MoveTarget(range.currentTargetLevel * -5f));
	}

	public virtual void GetNewTargetPositionDown(IUIObject obj)
	{
		SpawnedRangeHandler range = GlobalControl.CURRENTRANGEHANDLER;
		range.currentTargetLevel = Mathf.Max(range.currentTargetLevel - 1, 1);
		simpleTargetDistanceText.Text = range.currentTargetLevel * 5 + "m";
		if(!range.isTargetForward)
			range.StartCoroutine_Auto(range.MoveTarget(range.currentTargetLevel * -5f));
	}

	// The reset button: the paper target's holes go
	public virtual void ResetTarget(IUIObject obj)
	{
		((PaperTargetHandler)GlobalControl.CURRENTRANGEHANDLER.playerTarget.GetComponent(typeof(PaperTargetHandler))).ResetTarget();
	}

	// The challenge screen's accept button: after the challenger's replay the challenge is taken on
	// over the range the replay leaves (AcceptChallengeGenerator)
	public virtual void AcceptChallenge(IUIObject obj)
	{
		StartCoroutine_Auto(new AcceptChallengeGenerator(this).GetEnumerator());
	}

	// Takes the downloaded challenge on: its round is played for the answer, three times at most
	public virtual void AcceptChallenge()
	{
		PlaybackHandler.PLAYBACK_currentState = PlaybackState.replyToChallenge;
		MapView.SetChallengeServerState(true);
		ChallengeRestart();
	}

	public virtual void AchievementFinishedClosing(EZTransition transition)
	{
		// The menu is free once the achievement popup has gone
		GlobalControl.popUpActive = false;
	}

	public virtual void ScreenshotFinishedClosing(EZTransition transition)
	{
		// The showcase camera moves again once the screenshot popup has gone
		showcaseHandler.isTakingScreenShot = false;
	}

	public virtual void ProfileFinishedOpening(EZTransition transition)
	{
		// The profile shows the player's name and rank, and how far the next rank is
		int rank = Mathf.Clamp(Player.Instance.previousRank, 0, GlobalControl.RANKINCREMENTS.Length - 1);
		int rankFloor = rank > 0 ? GlobalControl.RANKINCREMENTS[rank - 1] : 0;
		float progress = Mathf.Clamp01((float)(Player.Instance.Score - rankFloor) / (GlobalControl.RANKINCREMENTS[rank] - rankFloor));
		profile_Username_Text.Text = ServerManager.Session.UserName ?? string.Empty;
		profile_RankNumber_Text.Text = (rank + 1).ToString();
		profile_RankName_Text.Text = GlobalControl.RANKTITLES[Mathf.Clamp(rank, 0, GlobalControl.RANKTITLES.Length - 1)].longName.ToUpper();
		profile_Percentage_Text.Text = Mathf.RoundToInt(progress * 100f) + "%";
		profileProgressBar.SetValue(progress);
		profileFriendBlock.SetActive(ServerManager.SessionDetail.PreAuthOffline);
	}

	public virtual void DpwPopupClosed(EZTransition transition)
	{
		dpwPlane.Hide(true);
	}

	public virtual void GlpPopupClosed(EZTransition transition)
	{
		GlobalControl.popUpActive = false;
		System.Action onClose = glpOnClose;
		glpOnClose = null;
		if(onClose != null)
			onClose();
	}

	// The results' stars stop sparkling once the results have gone
	public virtual void EndStarParticles(EZTransition transition)
	{
		for(int star = 1; star <= 4; star++)
			((ParticleSystem)allStars.transform.Find("ANR_Star" + star).GetComponent(typeof(ParticleSystem))).Stop();
	}

	public virtual void PurchaseConfirmationClose(EZTransition transition)
	{
		pendingPurchase = null;
		GlobalControl.popUpActive = false;
	}

	// End delegate shared by most popups' dismiss transitions
	public virtual void OnTransitionEndDelegate(EZTransition transition)
	{
		GlobalControl.popUpActive = false;
	}

	public virtual void EndTrainingPopup(EZTransition transition)
	{
		// The certificate's collider and the darkened background go with the popup
		DisplayTrainingCollider(false);
		trainingAnimatingBackground.Dismiss();
	}

	public virtual void PlayAchievementPopSound(EZTransition transition)
	{
		AudioHandler.PlayUISound(AudioHandler.aUILevelUpExplosion);
	}

	public virtual void SpeechPopupEnded(EZTransition transition)
	{
		GlobalControl.popUpActive = false;
		Boo.Lang.ICallable callback = speechCallback;
		speechCallback = null;
		if(callback != null)
			callback.Call(null);
	}

	public virtual void LevelUpEndDelegate(EZTransition transition)
	{
		// The new rank's coin award is paid and the menu's music comes back
		GlobalControl.popUpActive = false;
		GlobalControl.LEVELUPPENDING = false;
		resultPendingLevelUpBlocker.Hide(true);
		levelUpBackground.Dismiss();
		AddCoinsSynced(int.Parse(levelUpCoins.Text));
		AudioHandler.RestoreMenuMusic();
	}

	// Start delegate of the level-up popup's dismiss
	public virtual void RemoveCoin(EZTransition transition)
	{
		// The spinning coin goes as the popup starts to close
		GameObject coin = GameObject.Find("ClubCoin(Clone)");
		if(coin)
			Destroy(coin);
	}

	public virtual void ProgMergeDismissEnd(EZTransition transition)
	{
		// The menu is free once the progress select has gone
		GlobalControl.popUpActive = false;
	}

	public virtual void OnFadeInEnd(EZTransition transition)
	{
		fadedOut = false;
	}

	// The tournament's fade has lifted: the rival's taunt is over (ShowTournamentTaunt)
	public virtual void OnTFadeInEnd(EZTransition transition)
	{
		tournEnder = true;
	}

	public virtual void OnCameraFlashEnd(EZTransition transition)
	{
		// The flash covers the screen, so it goes once it has faded
		snapshotFade.gameObject.SetActive(false);
	}

	// The tournament's popup has gone: its slots are cleared for the next showing, and the end of a
	// tournament waiting on it goes on (ShowEndingTournament)
	public virtual void FinishTournamentPopup(EZTransition transition)
	{
		foreach(TournamentPerson holder in tpdHolders)
		{
			if(holder == null)
				continue;
			holder.SetSelected(false);
			holder.SetLocked(false);
			holder.SetDefeated(false);
		}
		tournEnder = true;
	}

	// The range's UI brings in the tournament's ladder before a competition round
	public virtual void CheckTournamentPopup(EZTransition transition)
	{
		if(MapView.isCompetitionRange)
			ShowTournamentPopup(false);
	}

	// ...and it goes with the range's UI
	public virtual void CheckEndTournamentPopup(EZTransition transition)
	{
		if(tpdPopup.gameObject.activeSelf)
			tpdPopup.Dismiss();
	}

	public virtual void FadeIn()
	{
		mainFade.Dismiss();
	}

	public virtual void FadeOut()
	{
		FadeOut(false);
	}

	public virtual void FadeOut(bool showText)
	{
		mainFadeText.Hide(!showText);
		mainFade.BringIn();
		fadedOut = true;
	}

	public virtual float GetFadeTime()
	{
		return mainFadeTime;
	}

	public virtual float GetLoadFadeTime()
	{
		return loadFadeTime;
	}

	// Switches to the named UI (e.g. "RangeUI", "EmptyUI")
	public virtual void RequestUI(string uiName)
	{
		// One full-screen UI at a time: the one requested last is dismissed for the new one
		UIPanel requested = (UIPanel)transform.Find(uiName).GetComponent(typeof(UIPanel));
		if(activeUI && activeUI != requested)
			activeUI.Dismiss();
		activeUI = requested;
		activeUI.BringIn();
	}

	public virtual void EnableUIListener(bool enable)
	{
		uiListener.enabled = enable;
	}

	public virtual void OpenMenuUI()
	{
		RequestUI("MenuUI");
		OpenTabBar();
		UpdateTabBar();
		if(!isCyclingTabText)
			StartCoroutine_Auto(CycleTabText(new string[] {string.Empty, GlobalControl.RANKTITLES[Mathf.Clamp(Player.Instance.previousRank, 0, GlobalControl.RANKTITLES.Length - 1)].longName.ToUpper()}));
	}

	public virtual void CloseLandingUI()
	{
		landingUI.Dismiss();
		if(activeUI == landingUI)
			activeUI = null;
	}

	// The alley's notification (AlleyTutorialA) goes if it is still up
	public virtual void CloseAlleyNotification()
	{
		if(speechPopup.gameObject.activeSelf)
			HandlePopUp(PanelType.SpeechBubble, false);
	}

	// Brings the weapon showcase up in the menu (ReturnToShowcaseGenerator)
	public virtual void LaunchShowcase()
	{
		StartCoroutine_Auto(LaunchShowcase(GameMode.Menu));
	}

	// Opens the map view (OpenMapView): the range left goes, and a map already up gives way to the
	// new one; from the map a range's exit comes back to the map, not the showcase
	public virtual void LaunchMapView()
	{
		GlobalControl.RANGETOSHOWCASE = false;
		if(SceneHandler)
			StartCoroutine_Auto(SceneHandler.DestroyScene());
		if(mapViewObject)
			Destroy(mapViewObject);
		StartCoroutine_Auto(OpenMapView());
	}

	// Opens the simple upgrades screen
	public virtual void LaunchModShowcase()
	{
		LaunchModShowcase(false);
	}

	// Opens the simple upgrades screen; openUpgrades also shows the item MapView asks for
	public virtual void LaunchModShowcase(bool openUpgrades)
	{
		StartCoroutine_Auto(SimpleUpgrades(openUpgrades));
	}

	// Brings in or dismisses the popup of the given type (without an item)
	public virtual void HandlePopUp(PanelType panelType, bool bringIn)
	{
		// A popup that shows no store item
		StoreItem noItem = new StoreItem();
		noItem.typeOfItem = TypeOfItem.NoType;
		StartCoroutine_Auto(HandlePopUp(panelType, bringIn, noItem));
	}

	// Shows a character's dialogue popup with one button or two; the actions name the methods
	// the buttons run
	public virtual void ShowDialoguePopup(string characterName, string text, string title, string instruction, bool twoButtons, string button1Text, string button1Action, string button2Text, string button2Action, string image)
	{
		ShowDialoguePopup(characterName, text, title, instruction, twoButtons, button1Text, button1Action, button2Text, button2Action, image, false);
	}

	// isPurchase shows the popup's purchase button
	public virtual void ShowDialoguePopup(string characterName, string text, string title, string instruction, bool twoButtons, string button1Text, string button1Action, string button2Text, string button2Action, string image, bool isPurchase)
	{
		dpwName.Text = characterName.ToUpper();
		dpwText.Text = text;
		dpwTitleText.Text = title;
		dpwInstText.Text = instruction;
		// One main button, or a left and a right one
		dpwButtons[0].gameObject.SetActive(!twoButtons);
		dpwButtons[1].gameObject.SetActive(twoButtons);
		dpwButtons[2].gameObject.SetActive(twoButtons);
		dialogueActions = new string[3];
		if(twoButtons)
		{
			dpwButtons[1].Text = button1Text;
			dialogueActions[1] = button1Action;
			dpwButtons[2].Text = button2Text;
			dialogueActions[2] = button2Action;
		}
		else
		{
			dpwButtons[0].Text = button1Text;
			dialogueActions[0] = button1Action;
		}
		LoadDialogueImage(image);
		if(isPurchase)
			StartCoroutine_Auto(HandlePopUp(PanelType.DialoguePurchase, true, pendingPurchase));
		else
			HandlePopUp(PanelType.Dialogue, true);
	}

	public virtual void ShowGenericLargePopup(string title, string text, System.Action onClose)
	{
		glpTitleText.Text = title;
		glpText.Text = text;
		glpOnClose = onClose;
		glpButton.SetValueChangedDelegate(obj => glpPopup.Dismiss());
		GlobalControl.popUpActive = true;
		glpPopup.BringIn();
	}

	// Puts the cash icon in place of the marker in the dialogue text: the "$" gives way to the
	// icon shown over its place
	public virtual void ParseCashIcon()
	{
		dpwText.Text = dpwText.Text.Replace("$", " ");
		dpwPopup.transform.Find("ScreenBottomAlign/DPW_BlueOverlay/DPW_CashIcon").gameObject.SetActive(true);
	}

	// Speech bubble of a character; callback runs when it closes
	public virtual void CreateSpeechBubble(string text, string characterName, string image, Boo.Lang.ICallable callback)
	{
		speechName.Text = characterName;
		speechText.Text = text;
		speechCallback = callback;
		LoadDialogueImage(image);
		HandlePopUp(PanelType.SpeechBubble, true);
	}

	// A world position in the EZGUI camera's space
	public virtual Vector3 WorldToEZGUI(Vector3 worldPosition)
	{
		// Where the main camera shows it, on the orthographic UI camera's plane
		Vector3 screen = Camera.main.WorldToScreenPoint(worldPosition);
		return new Vector3((screen.x / Screen.width * 2f - 1f) * camera.orthographicSize * camera.aspect, (screen.y / Screen.height * 2f - 1f) * camera.orthographicSize, screen.z);
	}

	// The progress select: the local progress (left) against the progress the account holds on the
	// server (right)
	public virtual void UpdateShowMergeLogin()
	{
		ServerManager.UserData server = ServerManager.FetchUserData();
		progMergeScoreL.Text = Player.Instance.Score.ToString();
		progMergeCOwnedL.Text = Player.CoinsOwned.ToString();
		progMergePML.Text = "$" + Player.PrizeMoneyOwned;
		progMergePMEarntL.Text = "$" + Player.Instance.prizeMoneyEarned;
		progMergeScoreS.Text = server.Score.ToString();
		progMergeCOwnedS.Text = server.CoinsOwned.ToString();
		progMergePMS.Text = "$" + server.PrizeMoneyOwned;
		progMergePMEarntS.Text = "$" + server.PrizeMoneyEarned;
		GlobalControl.popUpActive = true;
		progMergePanel.BringIn();
	}

	// The progress select's keep-local button: the local progress goes to the account
	// (_ProgressMergeAccount waits for the server's answer)
	public virtual void ProgressMergeLocal()
	{
		progMergePanel.Dismiss();
		progressMergeLocalResult = ServerManager.AsyncResult.None;
		ServerManager.OnUserDataSubmitted += OnProgressMergeLocalCompleted;
		StartCoroutine_Auto(_ProgressMergeAccount());
		ServerManager.SubmitUserData();
	}

	public virtual void OpenTabBar()
	{
		tabBarPanel.BringIn();
		tabBarShowing = true;
	}

	public virtual void CloseTabBar()
	{
		tabBarPanel.Dismiss();
		tabBarShowing = false;
	}

	public virtual void TabBarBack()
	{
		// Back from the store leaves it, back in the dealer leaves the dealer for the showcase, and
		// back from any other screen goes to the landing screen
		if(GlobalControl.STOREMODE != StoreMode.NoStore)
			StartCoroutine_Auto(ExitStore());
		else if(GlobalControl.CURRENTGAMEMODE == GameMode.Dealer)
			StartCoroutine_Auto(FadeOutPurge());
		else if(activeUI != landingUI)
			StartCoroutine_Auto(ReturnToLanding());
	}

	// The tab bar's store: the coin and cash packs
	public virtual void TabBarStore()
	{
		OpenStore(StoreMode.GlobalStore, "StoreUI");
	}

	// The store's window over the screen, with a button for each pack the platform sells; the
	// tab bar's back leaves it
	private void OpenStore(StoreMode mode, string storeUI)
	{
		preStoreTabBack = tabBarBackBtn.IsHidden();
		GlobalControl.STOREMODE = mode;
		storeWindow = (GameObject)Instantiate(Resources.Load("UI-Prefabs/StoreWindow"));
		foreach(string sku in StoreListenerSpawner.skus)
		{
			string product = sku;
			((UIButton)storeWindow.transform.Find(product).GetComponent(typeof(UIButton))).SetValueChangedDelegate(obj => StoreListenerSpawner.PurchaseProduct(product));
		}
		LockInputBehindRibbon(true);
		RequestUI(storeUI);
		TabBarShowBack();
	}

	public virtual void TabBarHideBack()
	{
		tabBarBackBtn.Hide(true);
		tabBarBackArrow.Hide(true);
	}

	public virtual void TabBarHideBack(EZTransition transition)
	{
		TabBarHideBack();
	}

	public virtual void TabBarShowBack()
	{
		tabBarBackBtn.Hide(false);
		tabBarBackArrow.Hide(false);
	}

	public virtual void TabBarShowBack(EZTransition transition)
	{
		TabBarShowBack();
	}

	public virtual void RefreshTabBarName()
	{
		tabBarWeaponName.Text = GlobalControl.ACTIVEWEAPON.nameOfItem;
	}

	public virtual void DisplayCoinText()
	{
		tabBarCoins.Text = coinTabCurrent.ToString();
	}

	public virtual void DisplayMoneyText()
	{
		tabBarPrizeMoney.Text = "$" + moneyTabCurrent;
	}

	public virtual IEnumerator PlayTBCoinMini()
	{
		StartCoroutine_Auto(MakeCoinSound(1));
		tbCoinInUp.Play();
		yield return new WaitForSeconds(cashLerpTime);
		tbCoinInUp.Stop();
	}

	public virtual IEnumerator PlayTBCash()
	{
		tbCashInUp.Play();
		yield return new WaitForSeconds(cashLerpTime);
		tbCashInUp.Stop();
	}

	public virtual IEnumerator MakeCoinSound(int count)
	{
		// The coins land one after another over the counter's animation
		for(int coin = 0; coin < count; coin++)
		{
			AudioHandler.PlayUISound(AudioHandler.aUICoinExplosion);
			yield return new WaitForSeconds(cashLerpTime / count);
		}
	}

	public virtual void ShowLevelUpPopup()
	{
		// Either collect button closes the popup, which pays the award
		LUP_Standard.SetValueChangedDelegate(obj => levelUpPopup.Dismiss());
		LUP_LongButton.SetValueChangedDelegate(obj => levelUpPopup.Dismiss());
		GlobalControl.popUpActive = true;
		levelUpPopup.BringIn();
	}

	public virtual bool IsLevelUpActive()
	{
		return levelUpPopup.gameObject.activeSelf;
	}

	// Next button of the range results
	public virtual void ResultNext()
	{
		// The ladder's next event once it is open (the restart loads the active event), else the map
		Ladder ladder = GlobalControl.CURRENTACTIVELADDER;
		int next = (int)GlobalControl.CURRENTACTIVEEVENT.eventListIndex + 1;
		if(next < ladder.ladderEvents.Length && (GlobalControl.UNLOCKALL || next <= Player.LadderProgress[ladder.ladderPack][ladder.ladderNumber]))
		{
			GlobalControl.CURRENTACTIVEEVENT = ladder.ladderEvents[next];
			GlobalControl.CURRENTACTIVEEVENT.eventListIndex = next;
			StartCoroutine_Auto(RestartRange());
		}
		else
			StartCoroutine_Auto(ExitRange());
	}

	// Adds one ammo box; false when none was added
	public virtual bool AddAmmoBoxCount()
	{
		// Ten boxes at most
		if(Player.AmmunitionTokens >= 10)
			return false;
		Player.AmmunitionTokens++;
		return true;
	}

	// A shell jumps out of the tab bar's ammo box and falls away, as the refill adds a box
	public virtual void EjectAmmoBoxShell()
	{
		GameObject shell = (GameObject)Instantiate(ammoBoxEjectShellPrefab, tabBarAmmoBox.position, Quaternion.identity);
		shell.transform.parent = tabBarAmmoBox;
		((AmmoBoxEjectedShell)shell.GetComponent(typeof(AmmoBoxEjectedShell))).Init(new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), 1.2f, 0f), new Vector3(0.1f, 1f, 0f), new Vector3(0f, -4f, 0f), 0.6f);
	}

	public virtual void RemoveAmmoBoxCount()
	{
		if(Player.AmmunitionTokens <= 0)
			return;
		Player.AmmunitionTokens--;
		Player.Save();
		StartCoroutine_Auto(AmmoGlowRed());
	}

	public virtual void BeginAmmoTimer()
	{
		StartCoroutine_Auto(RunAmmoBoxTimer());
		// The wait button's countdown runs alongside, once
		if(!ammoBoxRTCounter)
			StartCoroutine_Auto(AmmoTimer());
	}

	public virtual void ShowAmmoBoxWarning()
	{
		HandlePopUp(PanelType.AmmoBox, true);
	}

	// The time of the last ammo box timer update, kept across runs
	public virtual DateTime GetLastTimerUpdate()
	{
		// Kept in PlayerPrefs so the boxes keep coming while the game is closed
		if(!PlayerPrefs.HasKey("AmmoTimerLastUpdate"))
			return DateTime.MinValue;
		return new DateTime(long.Parse(PlayerPrefs.GetString("AmmoTimerLastUpdate")), DateTimeKind.Utc);
	}

	public virtual void SetLastTimerUpdate(DateTime time)
	{
		PlayerPrefs.SetString("AmmoTimerLastUpdate", time.Ticks.ToString());
	}

	// Waits the given real-time seconds, whatever the time scale
	public virtual IEnumerator PollRealtimeSeconds(int seconds)
	{
		// Real time, so a slowed or paused game does not hold the timers back
		float end = Time.realtimeSinceStartup + seconds;
		while(Time.realtimeSinceStartup < end)
			yield return null;
	}

	// Fades the button's colour from one colour to another over duration seconds
	public virtual IEnumerator LerpUIButtonColour(UIButton button, Color from, Color to, float duration)
	{
		float elapsed = 0f;
		while(elapsed < duration)
		{
			elapsed += Time.deltaTime;
			button.Color = Color.Lerp(from, to, elapsed / duration);
			yield return null;
		}
		button.Color = to;
	}

	// Too little of a currency for the pending purchase: the store opens on that currency's packs,
	// and leaving it offers the purchase again
	public virtual void OfferCurrencyPurchase()
	{
		offerRepurchase = true;
		if(pendingPurchase.transactionCurrency == CurrencyType.Coins)
			OpenStore(StoreMode.CoinPurchase, "StoreUI-Coins");
		else
			OpenStore(StoreMode.PrizeMoneyPurchase, "StoreUI");
	}

	public virtual bool GetTrainingPopupActive()
	{
		return trainingPopup.gameObject.activeSelf;
	}

	public virtual void HideTrainingPopup()
	{
		trainingPopup.Dismiss();
	}

	// Shows the selected upgrade's details and prices
	public virtual void updateSimpleUpgradesInformation()
	{
		StoreItem item = activeUpgradeList[activeIconIndex];
		AttributeUpgrade upgrade = item as AttributeUpgrade;
		// Every attribute upgrade but ammunition is a training; trainings share the generic icon
		bool isTraining = upgrade != null && upgrade.upgradeType != UpgradeType.AmmunitionType;
		bool owned = upgrade != null ? GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[activeWeaponID][upgrade.bundleID] >= upgrade.upgradeLevel : item.itemPurchaseStatus[activeWeaponID] > 0;

		// A countdown shown before belongs to the item shown before
		if(activeCountdown)
			Destroy(activeCountdown);
		noUpgradesAvailable_SU.SetActive(false);
		simpleUpgradesPlane.SetActive(true);
		navArrowRoot_SU.SetActive(activeUpgradeList.Length > 1);
		// A slot is empty where the item's icon did not load (CreateUpgradePanels)
		if(activeIconList[activeIconIndex])
			activeIconList[activeIconIndex].SetActive(true);
		recommendedUpgrade_SU.Text = "UPGRADE " + (activeIconIndex + 1) + " OF " + activeUpgradeList.Length;
		recommendedName_SU.Text = GlobalControl.ACTIVEWEAPON.nameOfItem.ToUpper();
		recommendedType_SU.Text = increaseDetail_SU.Text;
		attributeName_SU.Text = item.nameOfItem.ToUpper();

		// A training shows its level's pips and increase; the other upgrades show neither
		trainingOverlay.Hide(!isTraining);
		if(isTraining)
		{
			titleDescription.Text = item.nameOfItem.ToUpper();
			trainingDescription.Text = item.descriptionOfItem;
			AdjustStatIndicator(upgrade.upgradeLevel, trainingPercentage);
		}
		else
		{
			extraInfoGroup_SU.SetActive(false);
			AdjustStatIndicator(0, trainingPercentage);
		}

		cashButton_SU.SetActive(false);
		coinsButton_SU.SetActive(false);
		splitText_SU.SetActive(false);
		deliverButton_SU.SetActive(false);
		purchasedButton_SU.SetActive(false);
		if(owned)
		{
			purchasedButton_SU.SetActive(true);
			purchaseStatus_SU.Text = "PURCHASED";
		}
		else if(timegateController.CheckUnlockAvailability(item, activeWeaponID))
		{
			// On its way: the deliver button and the time left in place of the prices
			HideSimpleUpgradeOptions();
			UpdateActiveSelectionTimeGate(item);
			CreateNewDeliveryBlock(item, activeIconList[activeIconIndex]);
			purchaseStatus_SU.Text = "ON ITS WAY";
		}
		else
		{
			purchaseCashAmount_SU.Text = "$" + item.priceOfItem;
			cashButton_SU.SetActive(true);
			// A training can also be bought with coins, through the coins button
			if(isTraining)
			{
				purchaseCoinsAmount_SU.Text = item.coinPriceOfItem.ToString();
				((UIButton)coinsButton_SU.transform.Find("Button_BuyWithCoins").GetComponent(typeof(UIButton))).SetValueChangedDelegate(obj => SimTrainingBuyWithCoins(item));
				coinsButton_SU.SetActive(true);
				splitText_SU.SetActive(true);
			}
			purchaseStatus_SU.Text = "UPGRADE AVAILABLE";
		}
	}

	public virtual void selectAccuracySU()
	{
		toggleSimpleSelection((int)UpgradeList.Accuracy);
	}

	public virtual void selectCapacitySU()
	{
		toggleSimpleSelection((int)UpgradeList.Capacity);
	}

	public virtual void selectDamageSU()
	{
		toggleSimpleSelection((int)UpgradeList.DPS);
	}

	// Buys the selected upgrade with prize money. A training is paid for whether or not it passes:
	// it passes three times in four, and a failed one leaves the weapon's level as it was. A part
	// is delivered: it is the player's once the timegate gives it
	public virtual void buyWithCashSU()
	{
		StoreItem item = activeUpgradeList[activeIconIndex];
		AttributeUpgrade upgrade = item as AttributeUpgrade;
		int levelBefore = upgrade != null ? GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[activeWeaponID][upgrade.bundleID] : 0;
		if(!GlobalControl.PurchaseItem(item, CurrencyType.PrizeMoney, activeWeaponID))
		{
			purchaseStatus_SU.Text = "NOT ENOUGH CASH";
			return;
		}
		UpdateTabBar(false, true);
		if(upgrade != null && upgrade.upgradeType != UpgradeType.AmmunitionType)
		{
			// A failed roll: the level goes back to what it was, and a tutorial offers the buy again
			if(UnityEngine.Random.value >= 0.75f)
			{
				GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[activeWeaponID][upgrade.bundleID] = levelBefore;
				Player.Save();
				GlobalControl.TUT_FAILCHECK = true;
				purchaseStatus_SU.Text = "TRAINING FAILED";
				return;
			}
			trainingCertBtn.Text = item.nameOfItem.ToUpper();
			GlobalControl.popUpActive = true;
			trainingAnimatingBackground.BringIn();
			trainingPopup.BringIn();
			StartCoroutine_Auto(TrainingCollider());
		}
		else if(item.typeOfItem == TypeOfItem.Attachment || item.typeOfItem == TypeOfItem.UpgradeAttachment)
		{
			// Paid now, the player's when it arrives: the countdown starts its delivery
			item.itemPurchaseStatus[activeWeaponID] = 0;
			HideSimpleUpgradeOptions();
			UpdateActiveSelectionTimeGate(item);
			CreateNewDeliveryBlock(item, activeIconList[activeIconIndex]);
			purchaseStatus_SU.Text = "ON ITS WAY";
			return;
		}
		updateSimpleUpgradesInformation();
		// The upgrades screen's tutorials end their step once the buy has gone through
		if(GlobalControl.UPGRADETUT || GlobalControl.CAPATUTORIAL)
			StartCoroutine_Auto(TabBarGlow());
	}

	// Loads the range of the event
	public virtual void LoadRange(LadderEvent ladderEvent)
	{
		StartCoroutine_Auto(LoadShootingRange(ladderEvent));
	}

	// The challenge's round (again): its event with the challenger's weapon, an attempt counted when
	// its countdown starts
	public virtual void ChallengeRestart()
	{
		SetChallengeRange(storageManager.downloadedChallenge);
		PlaybackHandler.PLAYBACK_isChallenge = true;
		StartCoroutine_Auto(DisplayRangeList());
	}

	// The challenge's event becomes the active one, at its place in its ladder, and the challenger's
	// weapon is lent: the player's own comes back when the round ends (EndRun). A restart from a
	// challenge round's pause menu finds the player's own put aside already
	public virtual void SetChallengeRange(StorageManager.ChallengeData challenge)
	{
		Ladder ladder = GlobalControl.LADDERS[challenge.ladderPack][challenge.ladderNumber];
		GlobalControl.CURRENTACTIVELADDER = ladder;
		GlobalControl.CURRENTACTIVEEVENT = ladder.ladderEvents[challenge.eventIndex];
		GlobalControl.CURRENTACTIVEEVENT.eventListIndex = challenge.eventIndex;
		MapView.isCompetitionRange = ladder.ladderNameShort == "Competition";
		if (!PlaybackHandler.PLAYBACK_isChallenge)
			GlobalControl.PREVIOUSWEAPON = GlobalControl.ACTIVEWEAPON;
		GlobalControl.ACTIVEWEAPON = GlobalControl.WEAPONS[challenge.weaponID];
		GlobalControl.SaveExistingConfig(GlobalControl.ACTIVEWEAPON);
	}

	// The challenge leaves the player's list: its attempt count goes, and with deleteOnServer the
	// server's record of it for the player (ucid), told the attempts made
	public virtual void DeleteChallenge(int challengeID, int attempts, bool deleteOnServer, int ucid)
	{
		PlayerPrefs.DeleteKey("ChallengeCount_" + challengeID);
		if (deleteOnServer)
			ServerManager.DeleteChallenge(ucid, attempts);
	}

	// A hit's score rising from its place on the range as it fades (RangeScoreText)
	public virtual void SpawnRangeFloatingText(Vector3 position, string content, float size)
	{
		GameObject floating = (GameObject)Instantiate(Resources.Load("UI-Prefabs/RangeFloatingText"), position, Quaternion.identity);
		((SpriteText)floating.GetComponent(typeof(SpriteText))).SetCharacterSize(size);
		((RangeScoreText)floating.GetComponent(typeof(RangeScoreText))).Init(content);
	}

	// The score feed, empty as a round starts: its line is what scoreFeed_1 shows
	public virtual void InitFloatingText()
	{
		scoreFeed = new string[1];
		scoreFeed_1.Text = string.Empty;
	}

	public virtual void HideFeedText()
	{
		scoreFeed_1.Text = string.Empty;
	}

	// The round's score and statistics labels (the simple range has none)
	public virtual void ToggleStatDisplay(bool show)
	{
		statTextGroup.SetActive(show);
		scoreValue.SetActive(show);
		scoreTitle.SetActive(show);
	}

	// The simple range's return button while its target is down the range, the send button while it
	// is back at the bench
	public virtual void ToggleTargetRecieve(bool show)
	{
		simpleRangeTargetIn.SetActive(show);
		simpleRangeTargetOut.SetActive(!show);
	}

	// The stage complete banner as a round ends: sparks and glowing heat for a pass, dust for a
	// fail (TutorialPanStageGenerator)
	public virtual void PlayStageComplete(bool passed)
	{
		// The banner's effects are found the first time; the heat shows only as it fades from white
		if(!scHeatLeft)
		{
			scHeatLeft = (UIButton)stageCompleteLeft.transform.Find("RUI_StageHeat").GetComponent(typeof(UIButton));
			scHeatRight = (UIButton)stageCompleteRight.transform.Find("RUI_CompleteHeat").GetComponent(typeof(UIButton));
			scSpark = (ParticleSystem)stageCompleteParent.transform.Find("RUI_Spark").GetComponent(typeof(ParticleSystem));
			scDusty = (ParticleSystem)stageCompleteParent.transform.Find("RUI_Dust").GetComponent(typeof(ParticleSystem));
			scCCol = new Color(1f, 1f, 1f, 0f);
			scHeatLeft.SetColor(scCCol);
			scHeatRight.SetColor(scCCol);
		}
		stageCompleteParent.SetActive(true);
		stageCompleteLeft.BringIn();
		stageCompleteRight.BringIn();
		StartCoroutine_Auto(new TutorialPanStageGenerator(passed, null, this).GetEnumerator());
	}

	// Seconds the stage complete banner takes
	public virtual float GetStageCompleteTimer()
	{
		// TutorialPanStageGenerator: 0.7 s in, 2.4 s of effects, 0.3 s out
		return 3.4f;
	}

	// The rival's word after a competition round, over the tournament's fade; it goes on once the
	// speech bubble is closed and the fade has lifted (EndTournamentTaunt, OnTFadeInEnd)
	public virtual IEnumerator ShowTournamentTaunt(bool passed)
	{
		tournEnder = false;
		tournFade.BringIn();
		PackHandler.GetRivalTaunt(passed);
		while(!tournEnder)
			yield return null;
		tournEnder = false;
	}

	// The rival's speech bubble was closed: the tournament's fade lifts
	public virtual void EndTournamentTaunt()
	{
		tournFade.Dismiss();
	}

	// Opens the simulator on the showcase's weapon: its screen over the weapon, the tab bar away,
	// the weapon's controls live and its tutorial running
	public virtual void LoadSimulator()
	{
		GlobalControl.SetGameMode(GameMode.Simulator);
		CloseTabBar();
		RequestUI("SimulatorUI");
		simMoneyText.Text = "$" + Player.PrizeMoneyOwned;
		simCoinText.Text = Player.CoinsOwned.ToString();
		showcaseHandler.ChangeShowcaseMode(ShowcaseMode.Simulator);
		showcaseHandler.TurnOnSimBackground();
		SimManager simManager = (SimManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimManager));
		simManager.SetTimeTracker(false);
		simManager.EnableSimTriggers(true);
		if(simManager.GetTutorialStep(0) >= 0)
			simManager.RunTutorial();
	}

	public virtual void HandleSimInterface(ModMode mode)
	{
		// The selection ribbon over the simulator: a touched rail or mod point of the weapon opens
		// its category there (ModMode.Attach is the only mode its caller asks for)
		currentSelectionRibbon = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI-Prefabs/SelectionRibbon"));
		GameObject localControl = GameObject.FindWithTag("LocalControl");
		((SimManager)localControl.GetComponent(typeof(SimManager))).RegisterModModeHandler((UpgradeModeManager)currentSelectionRibbon.GetComponent(typeof(UpgradeModeManager)));
		// The rails and mod points answer touches only while the ribbon is up
		((SimGUIFunctions)localControl.GetComponent(typeof(SimGUIFunctions))).SetIndicatorDisplay(true);
	}

	// Opens the My Guns list of the owned weapons (hide false), whose buttons equip a weapon and
	// load it, or closes it back to the screen it came from (hide true)
	public virtual void ToggleSimMyGuns(bool hide)
	{
		if(hide)
		{
			if(GlobalControl.CURRENTGAMEMODE == GameMode.Simulator)
				RequestUI("SimulatorUI");
			else
				OpenUIForScene();
			return;
		}
		RequestUI("GunSelectionUI");
		foreach(Weapon weapon in weaponList)
		{
			if(!weapon.itemPurchased)
				continue;
			Weapon chosen = weapon;
			UIButton gunButton = (UIButton)activeUI.transform.Find("Gun_" + weapon.shortNameOfItem).GetComponent(typeof(UIButton));
			gunButton.Text = weapon.nameOfItem;
			gunButton.SetValueChangedDelegate(obj => {
				ToggleSimMyGuns(true);
				StartCoroutine_Auto(EquipWeapon(chosen));
			});
		}
	}

	public virtual void LockInputBehindRibbon(bool locked)
	{
		// While locked the weapon takes no touches but those on its rails and mod points; the store's
		// exit unlocks it in every mode, so there may be no weapon
		GameObject localControl = GameObject.FindWithTag("LocalControl");
		if(localControl)
			((SimManager)localControl.GetComponent(typeof(SimManager))).menuInputOnly = locked;
	}

	public virtual void DestroyRibbon()
	{
		// A range is starting (with or without a ribbon up): the ribbon goes and the weapon's rails
		// stop answering touches; its attachments stay on
		if(currentSelectionRibbon)
			Destroy(currentSelectionRibbon);
		GameObject localControl = GameObject.FindWithTag("LocalControl");
		if(localControl)
			((SimGUIFunctions)localControl.GetComponent(typeof(SimGUIFunctions))).SetIndicatorDisplay(false);
	}

	// The tutorial's range: its round waits behind the tutorial's first steps (the range's
	// RangeTutorial) until the tutorial resumes it (ResumeStartRange); then its countdown runs,
	// without the tutorial's check this time, and the round starts
	public virtual IEnumerator StartTutorialRange()
	{
		tutorialRangeResumed = false;
		while(!tutorialRangeResumed)
			yield return null;
		SpawnedRangeHandler range = GlobalControl.CURRENTRANGEHANDLER;
		range.StartCoroutine_Auto(new SpawnedRangeHandler.CountDownGenerator(true, range).GetEnumerator());
	}

	// The welcome's range: the loaned pistol on the practice ladder's tutorial event
	// (StartTutorialSequence)
	public virtual void LoadTutorialRange()
	{
		StartCoroutine_Auto(StartTutorialSequence());
	}

	// The tutorial's range is over: the loan ends (the player's own G36K is the weapon again), the
	// aiming step ends and the menu comes back on the showcase, where the next step starts
	public virtual void EndTutRange()
	{
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_G36K;
		tutorialHandler.EndTutorialEvent();
		StartCoroutine_Auto(LaunchShowcase(GameMode.Menu));
		OpenMenuUI();
	}

	// The tutorial's speech in the range is over: the tutorial's range goes on to its countdown
	// (StartTutorialRange)
	public virtual void ResumeStartRange()
	{
		tutorialRangeResumed = true;
	}

	// A dialogue's or popup's button goes on with the tutorial's step. A buy in the upgrades
	// screen's tutorials that failed its training roll is offered again at once
	public virtual void TutorialStartFromDialogue()
	{
		tutorialHandler.StartTutorial();
		if(GlobalControl.TUT_FAILCHECK && (GlobalControl.UPGRADETUT || GlobalControl.CAPATUTORIAL))
			tutorialHandler.StartTutorial();
	}

	// A dialogue's or popup's button ends the tutorial's step; the next one starts if it can
	public virtual void TutorialEndFromDialogue()
	{
		tutorialHandler.EndTutorialEvent();
	}

	// Blocks input everywhere but the given collider: a focus overlay on the UI camera with its
	// covers round the collider, until the control goes or the tutorial ends the cover (ENDUICOVER)
	public virtual void CreateFocusBlock(BoxCollider focus)
	{
		GameObject block = new GameObject("UIFocusOverlay");
		block.transform.parent = transform;
		block.transform.localPosition = Vector3.zero;
		((UIFocusOverlay)block.AddComponent(typeof(UIFocusOverlay))).Init(focus);
	}

	// Every tutorial cover of the menu's controls but the given one checks itself: a control
	// whose step the tutorial has not reached takes no touches
	public virtual void TutorialCoverAllExcept(TutorialDisable except)
	{
		foreach(TutorialDisable control in GetComponentsInChildren<TutorialDisable>(true))
			if(control != except)
				control.CheckStatus();
	}

	// The range tutorial popup pointing at newPos; newDelegate runs when it is closed
	public virtual void ShowRangeTutorialPopup(string newText, Vector3 newPos, bool isUp, bool isOffset, bool isPointerRight, Boo.Lang.ICallable newDelegate)
	{
		rangeTutorialPopupHandler.SetupPopup(newText, newPos, isUp, isOffset, isPointerRight, newDelegate, false);
		HandlePopUp(PanelType.RangeTutorial, true);
	}

	public virtual void ShowRangeTutorialPopup(string newText, Vector3 newPos, bool isUp, bool isOffset, bool isPointerRight, System.Action newDelegate)
	{
		ShowRangeTutorialPopup(newText, newPos, isUp, isOffset, isPointerRight, new CompilerGenerated.ActionCallable(newDelegate));
	}

	// The range tutorial's popup pointing at newPos, with no action of its own; deactivateBtn hides
	// its okay button
	public virtual void ShowRangeTutorialPopup(string newText, Vector3 newPos, bool isUp, bool isOffset, bool isPointerRight, bool deactivateBtn)
	{
		rangeTutorialPopupHandler.SetupPopup(newText, newPos, isUp, isOffset, isPointerRight, null, deactivateBtn);
		HandlePopUp(PanelType.RangeTutorial, true);
	}

	// The thin form of the range tutorial popup, for the upgrade screens' buttons
	public virtual void ShowRangeTutorialPopupThin(string newText, Vector3 newPos, bool isUp, bool isOffset, bool isPointerRight, Boo.Lang.ICallable newDelegate)
	{
		rangeTutorialPopupHandlerThin.SetupPopup(newText, newPos, isUp, isOffset, isPointerRight, newDelegate, false);
		HandlePopUp(PanelType.RangeTutorialThin, true);
	}

	public virtual void ShowRangeTutorialPopupThin(string newText, Vector3 newPos, bool isUp, bool isOffset, bool isPointerRight, System.Action newDelegate)
	{
		ShowRangeTutorialPopupThin(newText, newPos, isUp, isOffset, isPointerRight, new CompilerGenerated.ActionCallable(newDelegate));
	}

	public virtual void Awake()
	{
		selfReference = this;
	}

	// The options: each toggle pair of the options screens sends one of these with 1 (on) or 0
	// (off); the settings are kept by GlobalControl
	public virtual void SetLeftHanded(int on)
	{
		GlobalControl.LEFTHANDED = on == 1;
		GlobalControl.SaveSettings();
	}

	public virtual void SetInvertedYAxis(int on)
	{
		GlobalControl.INVERTYAXIS = on == 1;
		GlobalControl.SaveSettings();
	}

	public virtual void SetSFX(int on)
	{
		GlobalControl.AUDIO_DISABLE_SFX = on != 1;
		GlobalControl.SaveSettings();
	}

	public virtual void SetMusic(int on)
	{
		GlobalControl.AUDIO_DISABLE_MUSIC = on != 1;
		AudioHandler.BGMAudioSource.enabled = on == 1;
		GlobalControl.SaveSettings();
	}

	public virtual void SetAccelerometer(int on)
	{
		GlobalControl.CURRENTCONTROLTYPE = on == 1 ? ControlType.Tilt : ControlType.Thumbstick;
		GlobalControl.SaveSettings();
	}

	public virtual void SetSnipeSlider(int on)
	{
		GlobalControl.SNIPESLIDER = on == 1;
		GlobalControl.SaveSettings();
	}

	// The simulator options' ammunition: the magazine empties (1) or never does (0); the loaded
	// weapon follows at once
	public virtual void SetSimLimitedAmmo(int on)
	{
		GlobalControl.SIMULATOR_LIMITEDAMMO = on == 1;
		GlobalControl.SaveSettings();
		SimWeaponManager weapon = (SimWeaponManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager));
		if(weapon.useUnlimitedAmmo == GlobalControl.SIMULATOR_LIMITEDAMMO)
			weapon.ToggleUnlimitedAmmo();
	}

	// The menu's and the range's sliders of one setting follow each other
	public virtual void SetAccelSensitivity(float sensitivity)
	{
		GlobalControl.ACCEL_SENSITIVITY = sensitivity;
		ouiSlider.Value = sensitivity;
		rangeAccelSlider.Value = sensitivity;
		GlobalControl.SaveSettings();
	}

	public virtual void SetJoystickSensitivity(float sensitivity)
	{
		GlobalControl.JOYSTICK_SENSITIVITY = sensitivity;
		ouiJoySlider.Value = sensitivity;
		inGameJoySlider.Value = sensitivity;
		GlobalControl.SaveSettings();
	}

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

		// The field name is short on purpose (see the comment beside it).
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

	public virtual void OpenLandingUI()
	{
		RequestUI("LandingUI");
		FadeIn();
	}

	public virtual void OpenLeaderBoards()
	{
		RequestUI("LeaderBoardsUI");
	}

	public virtual void toggleLeaderboardType()
	{
		// 0 and 1 are the two boards the screen switches between
		GlobalControl.leaderBoardType = 1 - GlobalControl.leaderBoardType;
		// The server's players ranked by score (1, the left tab) or by prize money earned (0, the
		// right tab), the first ten a row; with none, or no answer, the no-scores message shows
		leftLeaderboardTab.SetActive(GlobalControl.leaderBoardType == 1);
		rightLeaderboardTab.SetActive(GlobalControl.leaderBoardType == 0);
		ServerManager.UserData[] entries = ServerManager.FetchLeaderboard(GlobalControl.leaderBoardType);
		int shown = entries == null ? 0 : Mathf.Min(entries.Length, 10);
		noScoresMessage.Hide(shown > 0);
		for(int row = 0; row < 10; row++)
		{
			SpriteText entry = (SpriteText)transform.Find("LeaderBoardsUI/LB_Background/LB_Entry" + row).GetComponent(typeof(SpriteText));
			if(row >= shown)
				entry.Text = string.Empty;
			else
				entry.Text = (row + 1) + "  " + entries[row].UserName + "  " + (GlobalControl.leaderBoardType == 1 ? entries[row].Score.ToString() : "$" + entries[row].PrizeMoneyEarned);
		}
	}

	public virtual void OpenStatistics()
	{
		RequestUI("StatisticsUI");
		// The player's own statistics: the totals (names on the left, values beside them) and the
		// rounds fired with each weapon used (right)
		int rounds = 0;
		int reloads = 0;
		int seconds = 0;
		int line = 0;
		StorageManager.WeaponStatistic[] weapons = storageManager.weaponStatistics.storedWeaponStatistics;
		for(int weapon = 0; weapon < weapons.Length; weapon++)
		{
			rounds += weapons[weapon].bulletsFired;
			reloads += weapons[weapon].timesReloaded;
			seconds += weapons[weapon].timeSpent;
			if(weapons[weapon].bulletsFired > 0)
				StatisticsLine(suiScrollerRight, line++).Text = GlobalControl.WEAPONS[weapon].nameOfItem.ToUpper() + "  " + weapons[weapon].bulletsFired;
		}
		int eventsPassed = 0;
		foreach(int[] pack in Player.LadderProgress)
			foreach(int passed in pack)
				eventsPassed += passed;
		string[] names = {"RANK SCORE", "EVENTS PASSED", "PRIZE MONEY EARNED", "ROUNDS FIRED", "RELOADS", "TIME ON THE RANGE"};
		string[] values = {Player.Instance.Score.ToString(), eventsPassed.ToString(), "$" + Player.Instance.prizeMoneyEarned, rounds.ToString(), reloads.ToString(), seconds / 60 + "m " + seconds % 60 + "s"};
		for(int stat = 0; stat < names.Length; stat++)
		{
			StatisticsLine(suiScrollerLeftLeft, stat).Text = names[stat];
			StatisticsLine(suiScrollerLeftRight, stat).Text = values[stat];
		}
	}

	// A line of a statistics list
	public virtual SpriteText StatisticsLine(UIScrollList list, int line)
	{
		return (SpriteText)list.transform.Find("SUI_Line" + line).GetComponent(typeof(SpriteText));
	}

	public virtual void ProfileBack()
	{
		OpenLandingUI();
	}

	// Shows the named character's image in the dialogue popup
	public virtual void LoadDialogueImage(string image)
	{
		// The character shown in the dialogue popups, with the sound that brings it in
		characterMaterial.mainTexture = PackHandler.GetCharacterTexture(image);
		AudioHandler.PlayUISound(PackHandler.GetCharacterSound(image));
	}

	// The login screen (after a logout): the saved session is forgotten and the login selection
	// comes up (LoginSelectionGenerator)
	public virtual void OpenLogin()
	{
		GlobalControl.loginInitialisation = true;
		ServerManager.SaveSession();
		StartCoroutine_Auto(new LoginSelectionGenerator(this).GetEnumerator());
	}

	// Logs out (also the dialogue action "Logout"): the session and the local player are cleared
	// and the login screen opens (LogoutGenerator)
	public virtual void Logout()
	{
		StartCoroutine_Auto(LogoutClearPlayer());
	}

	// A player signed in (a new account, or an email login): the way in is kept with the session for
	// the next start, the session is sorted so the tutorial can start, the login is over and, for an
	// email account, the progress the account holds on the server replaces the local one
	public virtual void LoginSuccessful(LoginInterface.PreAuth preAuth)
	{
		ServerManager.SessionDetail.PreAuthEmail = preAuth == LoginInterface.PreAuth.Email;
		ServerManager.SessionDetail.PreAuthAuto = preAuth == LoginInterface.PreAuth.Auto;
		ServerManager.Session.newDeviceInUseChecked = true;
		GlobalControl.TUTORIALSTARTREADY = true;
		ServerManager.SaveSession();
		GlobalControl.loginInitialisation = false;
		if(preAuth == LoginInterface.PreAuth.Email)
		{
			ServerManager.UserData saved = ServerManager.FetchUserData();
			if(saved != null && saved.SaveData != null)
			{
				PlayerPrefs.SetString(Player.SAVEKEY, saved.SaveData);
				Player.Load();
			}
		}
		OpenTabBar();
		UpdateTabBar();
	}

	// The server gives no answer: the player is told and plays offline, the session sorted as it is
	public virtual void LoginOfflinePopup()
	{
		ServerManager.SessionDetail.PreAuthOffline = true;
		ServerManager.Session.newDeviceInUseChecked = true;
		GlobalControl.TUTORIALSTARTREADY = true;
		GlobalControl.loginInitialisation = false;
		OpenTabBar();
		HandlePopUp(PanelType.LoginOffline, true);
	}

	// The local progress is the account's now
	public virtual void ProgressMergeComplete()
	{
		ShowGenericPopup("The progress on this device has been saved to your account.", "PROGRESS SAVED");
	}

	// A new player (the first start, or the login selection's new-player button): the server makes
	// an automatic account for this device (_AutoRegisterUser waits for it)
	public virtual void AutoRegisterUser()
	{
		GlobalControl.loginInitialisation = true;
		autoRegisterUserResult = ServerManager.AsyncResult.None;
		ServerManager.RegisterAutoUser(result => autoRegisterUserResult = result);
		StartCoroutine_Auto(_AutoRegisterUser());
	}

	// The login selection's email button: the email panel comes up once the selection has gone
	public virtual void LoginViaEmail()
	{
		HandlePopUp(PanelType.LoginSelection, false);
		StartCoroutine_Auto(DelaySubmitPasswordButton());
	}

	// The email panel's next button: a well-formed email goes on to the password panel; a malformed
	// one is refused with a popup over the email panel
	public virtual void SubmitEmail()
	{
		string email = emailInfoInput.Text;
		int at = email.IndexOf('@');
		if(at < 1 || at != email.LastIndexOf('@') || email.LastIndexOf('.') < at + 2 || email.EndsWith("."))
		{
			ShowGenericPopup("Please enter a valid email address.", "INVALID EMAIL");
			HandlePopUp(PanelType.LoginViaEmail, true);
			return;
		}
		passwordLoginDispText.Text = "Enter the password of " + email;
		HandlePopUp(PanelType.LoginViaEmail, false);
		StartCoroutine_Auto(DelaySubmitUserPassword());
	}

	// The password panel's button: the server checks the email and password (_checkLoginDetails waits
	// for its answer)
	public virtual void SubmitPassword()
	{
		loginResultEmail = ServerManager.AsyncResult.None;
		ServerManager.LoginUser(emailInfoInput.Text, passwordLoginInput.Text, result => loginResultEmail = result);
		StartCoroutine_Auto(_checkLoginDetails());
	}

	// The logout button: the progress is backed up first (BackupBeforeLogoutGenerator waits for the
	// server's answer)
	public virtual void AttemptBackupBeforeLogout()
	{
		submitUserDataResult = ServerManager.AsyncResult.Pending;
		ServerManager.OnUserDataSubmitted += OnAttemptBackupBeforeLogoutCompleted;
		StartCoroutine_Auto(BackupBeforeLogout());
		ServerManager.SubmitUserData();
	}

	// ServerManager.OnUserDataSubmitted handler while a logout waits for its backup
	public virtual void OnAttemptBackupBeforeLogoutCompleted(ServerManager.AsyncResult result)
	{
		// Backed up: the logout goes ahead; the generator deals with the other answers
		submitUserDataResult = result;
		if(result == ServerManager.AsyncResult.Success)
			Logout();
	}

	// ServerManager.OnUserDataSubmitted handler while local progress merges into an account
	public virtual void OnProgressMergeLocalCompleted(ServerManager.AsyncResult result)
	{
		// The submit's answer in the merge's terms: no answer is no connection, any other refusal a
		// failure
		if(result == ServerManager.AsyncResult.Success)
			progressMergeLocalResult = ServerManager.AsyncResult.Success;
		else if(result == ServerManager.AsyncResult.Error_ServerInaccessible)
			progressMergeLocalResult = ServerManager.AsyncResult.NoConnection;
		else
			progressMergeLocalResult = ServerManager.AsyncResult.Fail;
	}

	// A returning player's account: progress sent to it from another device since is offered
	// against the local progress (WaitForDeviceInUseCheck)
	public virtual void CheckDeviceInUse()
	{
		newDeviceInUseCheck = ServerManager.AsyncResult.None;
		ServerManager.CheckNewDeviceInUse(result => newDeviceInUseCheck = result);
		StartCoroutine_Auto(WaitForDeviceInUseCheck());
	}

	// The options screen's redeem button: the promo code typed is checked and sent to the backend;
	// its answer shows under the field, and the code's items (TRANSACTIONITEMS, numbered from 1) are
	// given
	public virtual void RedeemPromoCode()
	{
		Transform promo = transform.Find("OptionsUI/OUI_PromoCode");
		SpriteText response = (SpriteText)promo.Find("OUI_PromoResponse").GetComponent(typeof(SpriteText));
		PromoCode._CodeResponse = message => response.Text = message;
		PromoCode._ClaimItems = ids =>
		{
			foreach(int id in ids)
				globalControl.RegisterTransactionItem(GlobalControl.TRANSACTIONITEMS[id - 1]);
			UpdateTabBar();
		};
		PromoCode.RedeemCode(((UITextField)promo.Find("OUI_PromoInput").GetComponent(typeof(UITextField))).Text);
	}

	public virtual void ShowGenericPopup(string message, string title)
	{
		genericPopupText.Text = message;
		genericPopupTitle.Text = title;
		genericPopupBtn.SetValueChangedDelegate(obj => HandlePopUp(PanelType.Generic, false));
		HandlePopUp(PanelType.Generic, true);
	}

	public virtual void UpdateTabBar()
	{
		RefreshTabBarName();
		UpdateTabBar(true, true);
	}

	public virtual void UpdateTabBar(bool animateCoins, bool animateMoney)
	{
		// The counters run to the player's balances; without animation they jump there
		coinTabTarget = Player.CoinsOwned;
		moneyTabTarget = Player.PrizeMoneyOwned;
		if(animateCoins)
			StartCoroutine_Auto(AnimateCoinNumber(cashLerpTime));
		else
		{
			coinTabCurrent = coinTabTarget;
			DisplayCoinText();
		}
		if(animateMoney)
			StartCoroutine_Auto(AnimateMoneyNumber(cashLerpTime));
		else
		{
			moneyTabCurrent = moneyTabTarget;
			DisplayMoneyText();
		}
	}

	// Turns the tab bar's back button into the exit button
	public virtual void SetTabBarBackExit()
	{
		// The button shows without the back arrow: it leaves the screen (the dealer, the
		// upgrades), and ExitStoreGenerator puts the back button as it was
		tabBarBackBtn.Hide(false);
		tabBarBackArrow.Hide(true);
	}

	public virtual void AddCoinsSynced(int amount)
	{
		Player.CoinsOwned += amount;
		Player.Save();
		UpdateTabBar(true, false);
	}

	// Opens the UI that belongs to the current game mode
	public virtual void OpenUIForScene()
	{
		// The screen that belongs to the game mode the menu is in
		if(GlobalControl.CURRENTGAMEMODE == GameMode.MapView)
			RequestUI("MapViewUI");
		else if(GlobalControl.CURRENTGAMEMODE == GameMode.Dealer)
			RequestUI("DealerUI");
		else if(GlobalControl.CURRENTGAMEMODE == GameMode.Upgrades)
			RequestUI("UpgradesUI");
		else
			OpenMenuUI();
	}

	// Dialogue button actions
	public virtual void DeclineUpgradeOffer()
	{
		OfferManager.upgradeOfferPending = false;
		displayUpgradeOffer = false;
	}

	public virtual void LaunchModShowcaseOffer()
	{
		DeclineUpgradeOffer();
		LaunchModShowcase(true);
	}

	public virtual void DealerGiftWeapon()
	{
		StartCoroutine_Auto(DealerGift(GlobalControl.FREEWEAPON));
	}

	// The tutorial's last dialogue: its step ends, and with the tutorial over the day's reward
	// (its cash bonus) is checked on the server's time a frame later (TutorialItemBundleGenerator)
	public virtual void TutorialFinalEndFromDialogue()
	{
		tutorialHandler.EndTutorialEvent();
		serverTime = ServerManager.FetchServerTime();
		StartCoroutine_Auto(new TutorialItemBundleGenerator(this).GetEnumerator());
	}

	// Opens the dealer behind the fade (LaunchDealerGenerator)
	public virtual void LaunchDealer()
	{
		StartCoroutine_Auto(new LaunchDealerGenerator(this).GetEnumerator());
	}

	// The map view gives way to the dealer, as it does to the showcase (CloseMapViewForShowcase)
	public virtual void CloseMapViewForDealer()
	{
		MapView.ReturnLoanedWeapon();
		Destroy(mapViewObject);
		EnableUIListener(true);
		LaunchDealer();
	}

	// The menu lets go of what it holds and no longer uses before the showroom loads its cases
	public virtual void DealerDegrade()
	{
		Resources.UnloadUnusedAssets();
	}

	// The dealer's buy buttons: the weapon in the case, for prize money or for coins
	public virtual void DealerPurchaseCashButton()
	{
		DealerPurchase(CurrencyType.PrizeMoney);
	}

	public virtual void DealerPurchaseCoinsButton()
	{
		DealerPurchase(CurrencyType.Coins);
	}

	// Buys the weapon in the dealer's case; the dealer's free gift is given for nothing. With too
	// little of the currency nothing is taken and the dealer's purchase popup shows the prices
	// and which currency is short
	public virtual void DealerPurchase(CurrencyType currency)
	{
		Weapon weapon = dealerManager.GetCaseWeapon();
		// An owned weapon is not bought again
		if(weapon.itemPurchased)
			return;
		if(weapon == GlobalControl.FREEWEAPON)
		{
			// The gift is given once: it is the player's, no longer free, and marked received (the
			// allied tutorial offers the M1911 until "M1911Received" is there); its button stops
			// glowing
			GlobalControl.GiveItem(weapon, weapon.weaponID);
			GlobalControl.FREEWEAPON = null;
			Player.Instance.extraData[weapon.shortNameOfItem + "Received"] = 1;
			Player.Save();
			foreach(HighlightButton glow in dealerGiftRoot.GetComponentsInChildren<HighlightButton>(true))
				Destroy(glow);
		}
		else if(!GlobalControl.PurchaseItem(weapon, currency, weapon.weaponID))
		{
			// The weapon waits as the pending purchase while the popup is up; its dismissal drops it
			pendingPurchase = weapon;
			dealerWeaponNamePopupA.Text = weapon.nameOfItem.ToUpper();
			dealerGunDescription.Text = "You need more " + (currency == CurrencyType.Coins ? "coins" : "cash") + " to buy the " + weapon.nameOfItem + ".";
			dealerPurchCash.Text = "$" + weapon.priceOfItem;
			dealerPurchCoins.Text = weapon.coinPriceOfItem.ToString();
			dealerCashIcon.SetActive(currency != CurrencyType.Coins);
			dealerCoinIcon.SetActive(currency == CurrencyType.Coins);
			StartCoroutine_Auto(HandlePopUp(PanelType.DealerPurchase, true, weapon));
			dealerPurchaseBackground.BringIn();
			return;
		}
		// Bought from the popup's other button, the popup goes
		if(dealerPurchPopup.gameObject.activeSelf)
		{
			HandlePopUp(PanelType.DealerPurchase, false);
			dealerPurchaseBackground.Dismiss();
		}
		UpdateTabBar(currency == CurrencyType.Coins, currency != CurrencyType.Coins);
		dealerManager.ShowCase();
	}

	// The buying tutorial's glow on the dealer's buy button, every frame until the first weapon is
	// equipped; it is added once
	public virtual void HighlightFirstWeaponPurchaseButton()
	{
		if(!dealerPurchBtn.GetComponent(typeof(HighlightButton)))
			dealerPurchBtn.gameObject.AddComponent(typeof(HighlightButton));
	}

	// The purchase popup of an item for the active weapon (an attachment, a mount, a licence): its
	// name, its two prices and a button for each currency
	public virtual void ShowPurchaseDecision(StoreItem item)
	{
		attachPurchName.Text = item.nameOfItem.ToUpper();
		attachPurchCoins.Text = item.coinPriceOfItem.ToString();
		attachPurchCash.Text = "$" + item.priceOfItem;
		attachPurchCoinsBtn.SetValueChangedDelegate(obj => BuyItem(item, CurrencyType.Coins, PanelType.AttachPurchase));
		attachPurchCashBtn.SetValueChangedDelegate(obj => BuyItem(item, CurrencyType.PrizeMoney, PanelType.AttachPurchase));
		StartCoroutine_Auto(HandlePopUp(PanelType.AttachPurchase, true, item));
	}

	// Buys the item for the active weapon in the currency and closes its popup; with too little
	// of that currency it becomes the pending purchase: the store is offered on the currency, and
	// leaving the store offers the purchase again
	private void BuyItem(StoreItem item, CurrencyType currency, PanelType popup)
	{
		item.transactionCurrency = currency;
		if(GlobalControl.PurchaseItem(item, currency, GlobalControl.GetActiveWeaponID()))
		{
			UpdateTabBar(true, true);
			HandlePopUp(popup, false);
		}
		else
		{
			pendingPurchase = item;
			StartCoroutine_Auto(OfferCurrency());
		}
	}

	// Buys a training with coins; coins always pass it
	public virtual void SimTrainingBuyWithCoins(StoreItem item)
	{
		if(!GlobalControl.PurchaseItem(item, CurrencyType.Coins, activeWeaponID))
		{
			purchaseStatus_SU.Text = "NOT ENOUGH COINS";
			return;
		}
		UpdateTabBar(true, false);
		trainingCertBtn.Text = item.nameOfItem.ToUpper();
		GlobalControl.popUpActive = true;
		trainingAnimatingBackground.BringIn();
		trainingPopup.BringIn();
		StartCoroutine_Auto(TrainingCollider());
		updateSimpleUpgradesInformation();
	}

	// The dialogue popup's purchase button (value-changed delegate); the item is in its Data and
	// costs the coins it shows
	public virtual void BeginDialoguePurchase(IUIObject obj)
	{
		BuyItem((StoreItem)obj.Data, CurrencyType.Coins, PanelType.DialoguePurchase);
	}

	// The shop's offer of the sale weapon, when there is one: her dialogue with the weapon to buy
	public virtual void LaunchWeaponOffer()
	{
		if(GlobalControl.SALEWEAPON == null)
			return;
		// The offer is made once, as a visit to the dealer uses it once
		pendingPurchase = GlobalControl.SALEWEAPON;
		GlobalControl.SALEWEAPON = null;
		ShowDialoguePopup(GlobalControl.SHOPGIRLNAME, "I've got a " + pendingPurchase.nameOfItem + " in the store that I think you'll like.\n\n" + pendingPurchase.descriptionOfItem, "SPECIAL OFFER", "Buy the " + pendingPurchase.nameOfItem + "?", false, "No Thanks", "", "", "", "shopgirl", true);
	}

	// Whether the weapon has a mastery level left to train
	public virtual bool TestIfMasteryTrainingAvailable()
	{
		return GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[activeWeaponID][GlobalControl.upgradeBundle_Mastery.indexReference] < GlobalControl.upgradeBundle_Mastery.upgrades.Length;
	}

	// The certificate's collider, up while the training popup shows
	public virtual void DisplayTrainingCollider(bool show)
	{
		trainingPopUpCollider.SetActive(show);
	}

	// The results start blank: no stamp, pips or stars
	public virtual void ResetResultScreen()
	{
		resultStampFailed.Hide(true);
		resultStampPanel.Dismiss();
		foreach(UIBistateInteractivePanel pip in resultPips)
			pip.Dismiss();
		ToggleStarItems("0");
	}

	// Prize money for the event at the given result ("Failed", "Bronze", ... "Platinum")
	public virtual int CalculateEventReward(string scoreResult)
	{
		// An event pays more the higher it is in its ladder and a medal its share of that; once the
		// event has paid a gold or platinum prize it pays a tenth. What it pays goes on the event's
		// record (prizeMoneyEarnt)
		float share = 0f;
		if(scoreResult == "Platinum")
			share = 1.5f;
		else if(scoreResult == "Gold")
			share = 1f;
		else if(scoreResult == "Silver")
			share = 0.5f;
		else if(scoreResult == "Bronze")
			share = 0.25f;
		prizeMoneyEarnt = Mathf.RoundToInt((500 + 100 * thisEvent.eventListIndex) * share);
		if(Player.LadderEventScores[thisLadder.ladderPack][thisLadder.ladderNumber][(int)thisEvent.eventListIndex].prizeMoneyReceived > 0)
			prizeMoneyEarnt /= 10;
		return prizeMoneyEarnt;
	}

	// The stars of the medal (ANR_Star1 to ANR_Star4) show, the others not
	public virtual void ToggleStarItems(string starLevel)
	{
		for(int star = 1; star <= 4; star++)
			allStars.transform.Find("ANR_Star" + star).gameObject.SetActive(star <= int.Parse(starLevel));
	}

	// The medal's stars sparkle one after another
	public virtual IEnumerator AnimateStars(int starLevel)
	{
		for(int star = 1; star <= starLevel; star++)
		{
			((ParticleSystem)allStars.transform.Find("ANR_Star" + star).GetComponent(typeof(ParticleSystem))).Play();
			AudioHandler.PlayUISound(AudioHandler.aUIResultStamp);
			yield return new WaitForSeconds(0.25f);
		}
	}

	// Counts a time label from one value to another over duration seconds
	public virtual IEnumerator LerpSpriteTextTime(SpriteText label, float from, float to, float duration)
	{
		// Seconds with hundredths
		for(float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
		{
			label.Text = Mathf.Lerp(from, to, elapsed / duration).ToString("0.00");
			yield return null;
		}
		label.Text = to.ToString("0.00");
	}

	// Counts a number label from one value to another over duration seconds
	public virtual IEnumerator LerpSpriteTextValue(SpriteText label, int from, int to, float duration)
	{
		return LerpSpriteTextValue(label, from, to, duration, false);
	}

	public virtual IEnumerator LerpSpriteTextValue(SpriteText label, int from, int to, float duration, bool isPercent)
	{
		string sign = isPercent ? "%" : string.Empty;
		for(float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
		{
			label.Text = Mathf.RoundToInt(Mathf.Lerp(from, to, elapsed / duration)) + sign;
			yield return null;
		}
		label.Text = to + sign;
	}

	// Adds a prize value onto a results label, counting up to the sum over duration seconds
	public virtual IEnumerator ResultAddToScoreTotalOverTime(SpriteText label, int from, int add, float duration)
	{
		return LerpSpriteTextValue(label, from, from + add, duration, false);
	}

	public virtual IEnumerator ResultAddToScoreTotalOverTime(UIButton label, int from, int add, float duration)
	{
		return ResultAddToScoreTotalOverTime(label, from, add, duration, false);
	}

	public virtual IEnumerator ResultAddToScoreTotalOverTime(UIButton label, int from, int add, float duration, bool isPercent)
	{
		return LerpSpriteTextValue(label.spriteText, from, from + add, duration, isPercent);
	}

	// The stage complete banner goes once its effects have played (TutorialPanStageGenerator)
	public virtual void ResetStageComplete()
	{
		stageCompleteLeft.Dismiss();
		stageCompleteRight.Dismiss();
	}

	// The downloaded challenge's round replayed: it becomes the current challenge, its event loads
	// with the challenger's weapon and the replay kept in the storage plays on the range's camera
	public virtual void ViewReplay()
	{
		StorageManager.ChallengeData challenge = storageManager.downloadedChallenge;
		currentChallengeID = challenge.challengeID;
		currentChallengeUCID = challenge.ucid;
		SetChallengeRange(challenge);
		PlaybackHandler.InitPlayback(PlaybackState.replayChallenge);
		FadeOut();
		StartCoroutine_Auto(DisplayRangeList());
	}

	// The challenge results screen: both results, then each side's name, time, streak, accuracy,
	// score and score fraction (0..1)
	public virtual IEnumerator ChallengeResults(StorageManager.RangeResult playerResult, StorageManager.RangeResult challengerResult, string playerName, float playerTime, int playerStreak, float playerAccuracy, int playerScore, float playerPercent, string challengerName, float challengerTime, int challengerStreak, float challengerAccuracy, int challengerScore, float challengerPercent)
	{
		// Each side's figures; the headshots are the bullseyes
		player_Name.Text = playerName;
		player_Time.Text = UtilsHandler.ReturnTimeFloatAsFormattedString(playerTime);
		player_Headshots.Text = playerResult.bullseyes.ToString();
		player_Stat.Text = playerStreak.ToString();
		player_Accuracy.Text = Mathf.RoundToInt(playerAccuracy) + "%";
		player_Score.Text = playerScore.ToString();
		challenger_Name.Text = challengerName;
		challenger_Time.Text = UtilsHandler.ReturnTimeFloatAsFormattedString(challengerTime);
		challenger_Headshots.Text = challengerResult.bullseyes.ToString();
		challenger_Stat.Text = challengerStreak.ToString();
		challenger_Accuracy.Text = Mathf.RoundToInt(challengerAccuracy) + "%";
		challenger_Score.Text = challengerScore.ToString();
		// The pips fill side by side, one for each tenth of the top score reached
		for (int pip = 0; pip < challengerResultPips.Length; pip++)
		{
			if (pip < Mathf.RoundToInt(playerPercent * 10f))
				playerResultPips[pip].BringIn();
			if (pip < Mathf.RoundToInt(challengerPercent * 10f))
				challengerResultPips[pip].BringIn();
			yield return new WaitForSeconds(0.1f);
		}
		// The stamps: the higher score wins, a tie loses (ChallengeResultQueue)
		player_Result.Text = playerWonChallenge ? "WIN" : "LOSS";
		challenger_Result.Text = playerWonChallenge ? "LOSS" : "WIN";
		AudioHandler.PlayUISound(AudioHandler.aUIResultStamp);
		challengeResultStamps.BringIn();
		result_ChallengeMessage.Text = playerWonChallenge ? "You beat " + challengerName + "!" : challengerName + " wins this one!";
		resultMessagePanel.BringIn();
		yield return new WaitForSeconds(0.4f);
		// Try again is covered once the three attempts are used
		tryAgainCover.SetActive(PlayerPrefs.GetInt("ChallengeCount_" + currentChallengeID) >= 3);
		CHR_ChallengePanel.BringIn();
		CHR_TryAgainPanel.BringIn();
		CHR_ViewReplayPanel.BringIn();
	}

	// The tournament's ladder: its six opponents from the qualifier to the championship, the one
	// about to be faced picked out (ShowTournamentPopupGenerator); with progressMod the one just
	// beaten falls and a tap goes on. The slots are found the first time, at the popup's person
	// spawns.
	public virtual void ShowTournamentPopup(bool progressMod)
	{
		for(int i = 0; i < tpdHolders.Length; i++)
			if(tpdHolders[i] == null)
				tpdHolders[i] = new TournamentPerson(tpdSpawns[i]);
		tpdTapCont.Hide(!progressMod);
		tpdPopup.BringIn();
		StartCoroutine_Auto(new ShowTournamentPopupGenerator(progressMod, this).GetEnumerator());
	}

	// The alley's first visit: the range master tells how its paper target works
	public virtual void AlleyTutorialA()
	{
		CreateSpeechBubble("Welcome to the Shooting Alley. No clock and no score in here, so take your time. Put a few rounds through your paper, then bring it back to the bench to check your grouping. Pick a distance to send it out again, or hang a fresh sheet whenever you like.", GlobalControl.TRAINERNAME, "training", null);
	}

	public virtual void ToggleProcessing(bool isProcessing)
	{
		imageProccessPopup.SetActive(isProcessing);
	}

	public virtual void CheckDailyRewards()
	{
		StartCoroutine_Auto(CheckAppLaunchDailyRewards());
	}

	public virtual void EarnDailyReward(int stage)
	{
		StartCoroutine_Auto(EarnDailyReward(stage, false, 0));
	}

	// Today's prize is paid, and the day and the streak's stage (1 to 5) are kept
	public virtual void CollectDailyReward()
	{
		Player.Instance.extraData["dailyRewardLastTime"] = serverTime;
		Player.Instance.extraData["dailyRewardLastStage"] = dailyClaimStage + 1;
		AddCoinsSynced(drpWins[dailyClaimStage]);
		GlobalControl.popUpActive = false;
		drpPopup.Dismiss();
	}

	public virtual void ShowDailyRewardsPopup()
	{
		foreach(UIButton collect in drpCollect)
			collect.SetValueChangedDelegate(obj => CollectDailyReward());
		GlobalControl.popUpActive = true;
		drpPopup.BringIn();
	}
}

/*
 * Holds inspector-assigned references to UI widgets across the game's screens, so code can reach
 * them through this one component. The class has no methods and every field is public; an
 * unassigned field reads as null. Fields are grouped by screen: login and profile, level-up popup,
 * dealer and attachment purchases, progress merge, landing, tab bar, tutorial and fade panels,
 * stats, range controls and friend search.
 */
using UnityEngine;

public class UIReference : MonoBehaviour {
	// Achievement UI Stuff
	public UIBistateInteractivePanel achievementPanel;
	/// <summary>
	/// Most popups in this class are UIBistateInteractivePanel, the same type TutorialPopupHandler
	/// closes with Dismiss().
	/// </summary>
	public UIBistateInteractivePanel screenshotPopup;
	public Renderer superIndicator;
	
	public UIButton ssSaveButton;
	
	public UIBistateInteractivePanel ammoBoxPanel;
	/// <summary>
	/// The username and password login fields each come as a UITextField input plus a separate
	/// SpriteText display label.
	/// </summary>
	public UITextField usernameLoginInput;
	public UITextField passwordLoginInput;
	public SpriteText passwordLoginDispText;
	public SpriteText usernameLoginDispText;
	public UITextField mergeLoginInput;
	
	// Profile Related
	public UIPanel profilePanel;
	public UITextField emailInfoInput;
	public UIButton emailLoginButton;
	public UIButton emailLoginNextArrowButton;
	public UIBistateInteractivePanel loginViaEmailPasswordPopup;
	public UIBistateInteractivePanel loginViaEmailUsernamePopup;
	/// <summary>
	/// Profile values are SpriteText labels written as text, and progress is shown on a BulgeBar.
	/// </summary>
	public SpriteText profile_Username_Text;
	public SpriteText profile_RankNumber_Text;
	public SpriteText profile_RankName_Text;
	public SpriteText profile_Ratio_Text;
	public SpriteText profile_Percentage_Text;
	public BulgeBar profileProgressBar;
	
	public SpriteText currentLeaderboard;
	public SpriteText switchLeaderboard;
	/// <summary>
	/// Three text fields used together for a password change.
	/// </summary>
	public UITextField changePassOrig;
	public UITextField changePassNew;
	public UITextField changePassConf;
	public UIBistateInteractivePanel inviteFriendPanel;
	public GameObject endGameFriendUI;
	public UIBistateInteractivePanel genericPopup;
	public SpriteText genericPopupText;
	public SpriteText genericPopupTitle;
	public UIButton genericPopupBtn;
	public UIBistateInteractivePanel cspPopup;
	public SpriteText cspUsernameText;
	public UIButton cspBackBtn;
	public UIBistateInteractivePanel achEarnedPopup;
	public SpriteText achEarnedText;
	public GameObject scNxtBtn;
	
	// Level Up Popup 
	public UIBistateInteractivePanel levelUpPopup;
	/// <summary>
	/// Most stretched labels in this popup sit beside a UIPanel container noted next to it. When
	/// one is moved or resized, its container is the matching panel.
	/// </summary>
	public UIPanel levelUpBluePanel;
	public UIPanel levelUpPromotionHolder;
	public BulgeBar levelUpBulgeBar;
	public SpriteText levelUpPromotedLabel; // "YOU HAVE BEEN PROMOTED" w/ Stretching
	public SpriteText levelUpReachedRankLabel; // "YOU HAVE REACHED THE RANK OF" w/ stretching
	public SpriteText levelUpGratsLabel; // "CONGRATULATION SIR" w/ Stretching
	public SpriteText levelUpBonusLabel; // "HERE IS A BONUS" w/ stretching
	public UIPanel levelUpBonusLabelPanel; // Scroll List contaner Panel
	public SpriteText levelUpRankName; // "ENSIGN" w/ stretching
	public UIPanel levelUpRankNamePanel; // Scroll List container panel
	public UIPanel levelUpRankPanel; // rank item in scroll list
	public SpriteText levelUpRankNoLabel; // "RANK 1" w/ stretching
	public UIPanel levelUpRankNoPanel; // Scroll List container panel
	public UIButton levelUpCoins; // "200 COINS" w/ stretching
	public UIPanel levelUpCoinsPanel; // Scroll List container panel
	public UIPanel levelUpButtonPanel; // Container for the button.
	public Transform levelUpPersonPlacement; // The person that pops out of the level up popup
	
	public UIScrollList suiScrollerLeftLeft;
	public UIScrollList suiScrollerLeftRight;
	public UIScrollList suiScrollerRight;
	
	public UIBistateInteractivePanel loginSelectionPopup;
	public UIBistateInteractivePanel loginViaEmailPopup;
	public UIBistateInteractivePanel loginOffline;
	public UIBistateInteractivePanel simOptionsPopup;
	
	// Dealer UI
	public UIBistateInteractivePanel dealerPurchPopup;
	public UIButton dealerFullScreenButton;
	public SpriteText dealerPurchCoins;
	public SpriteText dealerPurchCash;
	public UIButton dealerPurchCoinsBtn;
	public UIButton dealerPurchCashBtn;
	public SpriteText dealerCashCost;
	public SpriteText dealerCoinsCost;
	public SpriteText dealerWeaponNamePopupA;
	public SpriteText dealerWeaponNameStrip;
	public SpriteText dealerWeaponNameType;
	public SpriteText dealerStatsDesc;
	public UIButton dealerPurchBtn;
	public UIButton dealerPurchIcon;
	
	public GameObject purchaseButtonGroup;
	public GameObject dealerButtonPanel;
	public GameObject dealerCashIcon;
	public GameObject dealerCoinIcon;
	
	/// <summary>
	/// The attachment popup repeats the dealer popup's coin and cash label and button pairs, plus a
	/// name label and an image placement.
	/// </summary>
	public UIBistateInteractivePanel attachPurchPopup;
	public SpriteText attachPurchCoins;
	public SpriteText attachPurchCash;
	public UIButton attachPurchCoinsBtn;
	public UIButton attachPurchCashBtn;
	public SpriteText attachPurchName;
	public Transform attachImagePlacement;
	
	/// <summary>
	/// Two StatisticDiffer sliders for the attachment popup, plus the dealer stat panels and the
	/// arrow that opens them.
	/// </summary>
	public StatisticDiffer attachPurchTopSlider;
	public StatisticDiffer attachPurchBottomSlider;
	public UIPanel dealerStatPanelRight;
	public UIPanel dealerStatPanelLeft;
	public Transform dealerStatOpenArrow;
	public SpriteText dealerTextObject;
	
	// Progress Save/ Move Progress.
	public SpriteText progMergeScoreL;
	public SpriteText progMergeCOwnedL;
	public SpriteText progMergeCPurchasedL;
	public SpriteText progMergePML;
	public SpriteText progMergePMEarntL;
	public SpriteText progMergePMPurchL;
	public SpriteText progMergeScoreS;
	public SpriteText progMergeCOwnedS;
	public SpriteText progMergeCPurchasedS;
	public SpriteText progMergePMS;
	public SpriteText progMergePMEarntS;
	public SpriteText progMergePMPurchS;
	
	public SpriteText scoreFeed_1;
	
	// Landing
	public UIPanel landingUI;
	public SpriteText optionsDisplayUser;
	public SpriteText optionsDisplayEmail;
	public SpriteText optionsDisplayBuild;
	
	/// <summary>
	/// Three ammo box buttons: refill, invite and wait.
	/// </summary>
	public UIButton ammoBoxRefillBtn;
	public UIButton ammoBoxInviteBtn;
	public UIButton ammoBoxWaitBtn;
	
	// Landing - Challenges
	public GameObject inbox_icon_toggle;
	public GameObject outbox_icon_toggle;
	public SpriteText inbox_outbox_toggleTextLeft;
	public SpriteText inbox_outbox_toggleTextRight;
	public SpriteText challengeWins_Text;
	public SpriteText challengeLosses_Text;
	public UIButton challengeAcceptBtn;
	
	// Landing - Showcase
	public UIPanel landingPanel;
	public Transform landingPanelPos;
	public UIButton rangeGrenadeButton;
	public UIButton rangeGrenadeIcon;
	public SpriteText rangeGrenadeText;
	
	// New Tab Bar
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
	public SpriteText simMoneyText;
	public SpriteText simCoinText;
	
	public UIBistateInteractivePanel rangeTutorialPopup;
	/// <summary>
	/// This is a TutorialPopupHandler, whose SetupPopup overloads set the text, pointer position,
	/// placement and callback.
	/// </summary>
	public TutorialPopupHandler rangeTutorialPopupHandler;
	
	/// <summary>
	/// Two fade panels of the same bistate type as the popups.
	/// </summary>
	public UIBistateInteractivePanel mainFade;
	public UIBistateInteractivePanel snapshotFade;
	
	// DPW Popup
	public UIBistateInteractivePanel dpwPopup;
	public SpriteText dpwName; // The name of the weapon in the top right
	public SpriteText dpwText; // The description of the attachment in the body
	public SpriteText dpwInstText; // The actual instuction in the footer
	public SpriteText dpwTitleText; // The SU/ Tutorial title
	public UIButton dpwArrowLeft;
	public UIButton dpwArrowRight;
	
	// Stats UI
	public GameObject accuracyCover_SU;
	public GameObject capacityCover_SU;
	public GameObject damageCover_SU;
	public GameObject operationCover_SU;
	public GameObject stabilityCover_SU;
	
	/// <summary>
	/// Cash and coin buttons, matching the cash and coin amount labels further down.
	/// </summary>
	public GameObject cashButton_SU;
	public GameObject coinsButton_SU;
	
	public StatisticDiffer statProgress_SU;
	
	public GameObject upgradeImage_SU;
	public GameObject splitText_SU;
	
	public SpriteText recommendedUpgrade_SU;
	public SpriteText recommendedName_SU;
	public SpriteText recommendedType_SU;
	
	public SpriteText attributeUpgrade_SU;
	public SpriteText attributeName_SU;
	
	public SpriteText purchaseStatus_SU;
	public SpriteText purchaseCashAmount_SU;
	public SpriteText purchaseCoinsAmount_SU;
	
	public SpriteText navTypeAccuracy_SU;
	public SpriteText navTypeCapacity_SU;
	public SpriteText navTypeDamage_SU;
	public SpriteText navTypeOperation_SU;
	public SpriteText navTypeStability_SU;
	
	public UIButton landingNextShine;
	public UIButton showcaseNextShine;
	
	public GameObject cameraUIObject;
	
	// Ranger Stuff
	public UISlider ouiSlider;
	public UISlider ouiJoySlider;
	
	/// <summary>
	/// The reload progress bar comes with two endpoint transforms, A and B, plus a button and a
	/// group object.
	/// </summary>
	public UIProgressBar reloadSlider;
	public Transform reloadPointA;
	public Transform reloadPointB;
	public UIButton reloadGameBtn;
	public GameObject reloadGameGroup;
	
	public BulgeBar rangeHPBar;
	/// <summary>
	/// sweetStartPoint and sweetEndPoint are two transforms, and sweetPointObject is a separate
	/// object placed next to them.
	/// </summary>
	public Transform sweetStartPoint;
	public Transform sweetEndPoint;
	public GameObject sweetPointObject;
	public UIButton hpGroup;
	public UIBistateInteractivePanel purchaseConfirmationPanel;
	public UIBistateInteractivePanel popup_SU;
	
	/// <summary>
	/// Two simple-range target objects, in and out, plus a distance button and a distance label.
	/// </summary>
	public GameObject simpleRangeTargetIn;
	public GameObject simpleRangeTargetOut;
	public UIButton simpleRangeDistance;
	public SpriteText simpleTargetDistanceText;

	// Friend Search UI
	public UIPanel FriendUI;
	/// <summary>
	/// Each of the three search modes has a toggle button, a sub-group GameObject and a search
	/// button; all the toggles and search buttons are UIStateToggleBtn.
	/// </summary>
	public UIStateToggleBtn friendsUsername;
	public UIStateToggleBtn friendsEmail;
	public UIStateToggleBtn friendsFacebook;
	public GameObject friendsFacebookSubGroup;
	public GameObject friendsEmailSubgroup;
	public GameObject friendsUsernameSubGroup;
	public UIStateToggleBtn usernameSearchButton;
	public UIStateToggleBtn emailSearchButton;
	public UIStateToggleBtn facebookSearchButton;
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The dealer showroom on the "Dealer/Dealer" prefab: weapon cases, fullscreen view and exit.
/// DealerInputManager beside it turns touches into these calls.
/// </summary>
[System.Serializable]
public class DealerManager : MonoBehaviour {
	public float windowedFOV = 40f; // The camera's view of the case beside the dealer's screen
	public float fullscreenFOV = 30f; // The closer view of fullscreen
	public float fullscreenTime = 0.5f; // Seconds the switch in or out of fullscreen takes
	public float tiltWidening = 0.5f; // Degrees the view widens for each degree it tilts from level

	private bool isFullscreen;
	private bool isWithinFirstRun;
	private bool switching;
	private Weapon[] cases;
	private int caseIndex;
	private GameObject caseWeapon;
	private Transform weaponMount;
	private Transform cameraTarget;
	private Camera dealerCamera;
	private DealerInputManager inputManager;
	private MenuInterface menuInterface;

	public virtual void Start() {
		weaponMount = transform.Find("WeaponCase/WeaponMount");
		cameraTarget = transform.Find("CameraTarget");
		dealerCamera = (Camera)cameraTarget.Find("DealerCamera").GetComponent(typeof(Camera));
		inputManager = (DealerInputManager)GetComponent(typeof(DealerInputManager));
		menuInterface = (MenuInterface)GameObject.Find("UI-Master").GetComponent(typeof(MenuInterface));
		// One case for each weapon the store may show; the dealer opens on its free gift or the
		// weapon on offer, if there is one
		cases = GlobalControl.AVAILABLEWEAPONS;
		caseIndex = Mathf.Max(0, System.Array.IndexOf(cases, GlobalControl.FREEWEAPON ?? GlobalControl.SALEWEAPON));
		// The visit that opens on the free gift (DealerGiftWeapon) is the dealer's first run: leaving
		// the store there keeps the back button hidden (ExitStoreGenerator)
		isWithinFirstRun = GlobalControl.FREEWEAPON != null;
		ShowCase();
		// The menu faded out to open the dealer
		menuInterface.FadeIn();
	}

	public virtual bool GetFullscreenState() {
		return isFullscreen;
	}

	// Switches the showroom in or out of fullscreen over several frames
	public virtual IEnumerator ToggleFullscreen() {
		// A switch under way is finished first
		if(switching)
			yield break;
		switching = true;
		// The state turns at once, so the pinch that is still held starts no second switch
		isFullscreen = !isFullscreen;
		// Fullscreen is the view alone: the dealer's screen and the tab bar go, and the view
		// comes back level when it ends
		if(isFullscreen) {
			menuInterface.activeUI.Dismiss();
			menuInterface.CloseTabBar();
		}
		else
			cameraTarget.localRotation = Quaternion.identity;
		float from = dealerCamera.fieldOfView;
		float to = isFullscreen ? fullscreenFOV : windowedFOV;
		for(float time = 0f; time < fullscreenTime; time += Time.deltaTime) {
			dealerCamera.fieldOfView = Mathf.Lerp(from, to, time / fullscreenTime);
			yield return null;
		}
		dealerCamera.fieldOfView = to;
		if(!isFullscreen) {
			menuInterface.activeUI.BringIn();
			menuInterface.OpenTabBar();
		}
		switching = false;
	}

	// A double tap on the showroom goes in or out of fullscreen
	public virtual void HandleTap() {
		StartCoroutine(ToggleFullscreen());
	}

	// A swipe brings the next case round, one a swipe; past the last comes the first
	public virtual void NextCase() {
		caseIndex = (caseIndex + 1) % cases.Length;
		ShowCase();
		inputManager.LockInputUntilRelease();
	}

	public virtual void PrevCase() {
		caseIndex = (caseIndex + cases.Length - 1) % cases.Length;
		ShowCase();
		inputManager.LockInputUntilRelease();
	}

	// angleDeg is the camera pitch in degrees, 352 to 374
	public virtual void TiltFOV(float angleDeg) {
		// The further the view tilts from level, the wider it opens, so the case stays in sight
		dealerCamera.fieldOfView = fullscreenFOV + Mathf.Abs(angleDeg - 360f) * tiltWidening;
	}

	public virtual bool GetIsWithinFirstRun() {
		return isWithinFirstRun;
	}

	// The weapon in the case now
	public virtual Weapon GetCaseWeapon() {
		return cases[caseIndex];
	}

	// Puts the case's weapon on show with its name, kind, description and prices on the dealer's
	// screen; the free gift shows its own button instead of the prices, and an owned weapon
	// neither
	public virtual void ShowCase() {
		Weapon weapon = cases[caseIndex];
		if(caseWeapon)
			Destroy(caseWeapon);
		caseWeapon = (GameObject)Instantiate(Resources.Load("Dealer/Weapons/" + weapon.shortNameOfItem));
		caseWeapon.transform.parent = weaponMount;
		caseWeapon.transform.localPosition = Vector3.zero;
		caseWeapon.transform.localRotation = Quaternion.identity;
		menuInterface.dealerWeaponNameStrip.Text = weapon.nameOfItem.ToUpper();
		menuInterface.dealerWeaponNameType.Text = weapon.weaponType.ToString().ToUpper();
		menuInterface.dealerStatsDesc.Text = weapon.descriptionOfItem;
		menuInterface.dealerCashCost.Text = "$" + weapon.priceOfItem;
		menuInterface.dealerCoinsCost.Text = weapon.coinPriceOfItem.ToString();
		bool gift = weapon == GlobalControl.FREEWEAPON && !weapon.itemPurchased;
		menuInterface.dealerGiftRoot.SetActive(gift);
		menuInterface.dealerButtonPanel.SetActive(!gift && !weapon.itemPurchased);
	}

	// The showroom goes once the menu has faded out (FadeOutPurgeGenerator)
	public virtual void ExitDealer() {
		Destroy(gameObject);
	}
}

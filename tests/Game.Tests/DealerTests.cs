using UnityEngine;
using Xunit;

// The dealer: LaunchDealer opens the showroom behind the fade, the player's touches on the weapon
// case work it through DealerInputManager, the buy buttons buy the case's weapon through the store,
// and the exit and the free gift run through the menu's own routines.
public class DealerTests : Play, System.IDisposable
{
	MenuInterface menu;
	DealerManager dealer;

	// The next test starts in the menu's mode, as a start of the program does
	void System.IDisposable.Dispose()
	{
		GlobalControl.SetGameMode(GameMode.Menu);
		Dispose();
	}

	// A player with this much and the menu up on the landing screen
	void MenuUp(int coins, int cash)
	{
		Scenes.GlobalControlObject();
		Player.CoinsOwned = coins;
		Player.PrizeMoneyOwned = cash;
		Player.Save();
		Restart();
		// The menu's mode and no offer or gift, as at a start of the program: other tests leave theirs
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.SALEWEAPON = GlobalControl.FREEWEAPON = null;
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
	}

	void DealerUp(int coins, int cash)
	{
		MenuUp(coins, cash);
		menu.LaunchDealer();
		Engine.RunSeconds(1f);
		dealer = menu.dealerManager;
	}

	string CaseName { get { return menu.dealerWeaponNameStrip.Text; } }

	// A finger put down at (x, y), moved by (dx, dy) and lifted, then time for the taps to part
	static void Drag(float x, float y, float dx, float dy)
	{
		Input.Touch(x, y, TouchPhase.Began);
		Engine.Step();
		for (int i = 1; i <= 3; i++) { Input.Touch(x + dx * i / 3, y + dy * i / 3, TouchPhase.Moved); Engine.Step(); }
		Input.Touch(x + dx, y + dy, TouchPhase.Ended);
		Engine.Step();
		Engine.RunSeconds(0.5f);
	}

	[Fact]
	public void TheDealerOpensBehindTheFadeAndItsExitReturnsToTheShowcase()
	{
		DealerUp(0, 0);
		Assert.Equal(GameMode.Dealer, GlobalControl.CURRENTGAMEMODE);
		Assert.False(menu.fadedOut);
		Assert.True(menu.transform.Find("DealerUI").gameObject.activeSelf);
		Assert.Equal(GlobalControl.AVAILABLEWEAPONS[0].nameOfItem.ToUpper(), CaseName);
		Assert.Equal("$" + GlobalControl.AVAILABLEWEAPONS[0].priceOfItem, menu.dealerCashCost.Text);

		menu.TabBarBack();
		Engine.RunSeconds(1.5f);
		Assert.False(menu.dealerManager);
		Assert.Null(GameObject.Find("DealerCamera"));
		Assert.Equal(GameMode.Menu, GlobalControl.CURRENTGAMEMODE);
		Assert.True(menu.transform.Find("MenuUI").gameObject.activeSelf);
		Assert.True(menu.showcaseHandler);
	}

	[Fact]
	public void SwipesChangeTheCasePinchGoesFullscreenWhereADragTiltsAndADoubleTapComesBack()
	{
		DealerUp(0, 0);
		Drag(700f, 320f, -300f, 0f);
		Assert.Equal("G36K", CaseName);
		Drag(700f, 320f, -100f, 0f);
		Assert.Equal("G36K", CaseName);
		Drag(400f, 320f, 300f, 0f);
		Assert.Equal("DESERT EAGLE", CaseName);

		Input.Touch(TouchPhase.Began, new Vector2(500f, 320f), new Vector2(600f, 320f));
		Engine.Step();
		Input.Touch(TouchPhase.Moved, new Vector2(440f, 320f), new Vector2(660f, 320f));
		Engine.Step();
		Engine.RunSeconds(1f);
		Assert.True(dealer.GetFullscreenState());
		Assert.False(menu.transform.Find("DealerUI").gameObject.activeSelf);
		Camera camera = GameObject.Find("DealerCamera").GetComponent<Camera>();
		Assert.Equal(dealer.fullscreenFOV, camera.fieldOfView);

		// A finger held still after its drag leaves the view where the drag took it
		Input.Touch(500f, 300f, TouchPhase.Began);
		Engine.Step();
		Input.Touch(500f, 320f, TouchPhase.Moved);
		Engine.Step();
		for (int i = 0; i < 5; i++) { Input.Touch(500f, 320f, TouchPhase.Stationary); Engine.Step(); }
		Assert.Equal(359f, camera.transform.parent.localEulerAngles.x, 2);
		Input.Touch(500f, 320f, TouchPhase.Ended);
		Engine.Step();
		Engine.RunSeconds(0.5f);

		Drag(500f, 300f, 0f, 200f);
		Assert.Equal(352f, camera.transform.parent.localEulerAngles.x, 2);
		Assert.Equal(dealer.fullscreenFOV + 8f * dealer.tiltWidening, camera.fieldOfView, 2);

		for (int tap = 0; tap < 2; tap++)
		{
			Input.Touch(500f, 300f, TouchPhase.Began);
			Engine.Step();
			Input.Touch(500f, 300f, TouchPhase.Ended);
			Engine.Step();
		}
		Engine.RunSeconds(1f);
		Assert.False(dealer.GetFullscreenState());
		Assert.True(menu.transform.Find("DealerUI").gameObject.activeSelf);
		Assert.Equal(dealer.windowedFOV, camera.fieldOfView);
		Assert.Equal(0f, camera.transform.parent.localEulerAngles.x, 2);
	}

	[Fact]
	public void BuyingWithCashOrCoinsTakesThatCurrencyAndIsKept()
	{
		DealerUp(100, 10000);
		dealer.NextCase();
		dealer.NextCase();
		Assert.Same(GlobalControl.weapon_MP5A3, dealer.GetCaseWeapon());
		menu.DealerPurchaseCashButton();
		Assert.True(GlobalControl.weapon_MP5A3.itemPurchased);
		Assert.Equal(4000, Player.PrizeMoneyOwned);
		Assert.False(menu.dealerButtonPanel.activeSelf);
		menu.DealerPurchaseCashButton();
		Assert.Equal(4000, Player.PrizeMoneyOwned);

		dealer.NextCase();
		menu.DealerPurchaseCoinsButton();
		Assert.True(GlobalControl.weapon_TMP.itemPurchased);
		Assert.Equal(55, Player.CoinsOwned);
		Engine.RunSeconds(1.5f);
		Assert.Equal("55", menu.tabBarCoins.Text);

		Restart();
		GlobalControl.weapon_MP5A3.itemPurchased = GlobalControl.weapon_TMP.itemPurchased = false;
		Engine.LoadScene("Init");
		Engine.RunSeconds(1f);
		Assert.True(GlobalControl.weapon_MP5A3.itemPurchased && GlobalControl.weapon_TMP.itemPurchased);
		Assert.Equal(55, Player.CoinsOwned);
		Assert.Equal(4000, Player.PrizeMoneyOwned);
	}

	[Fact]
	public void TooLittleIsRefusedWithTheDealersPurchasePopup()
	{
		DealerUp(100, 500);
		dealer.NextCase();
		dealer.NextCase();
		menu.DealerPurchaseCashButton();
		Engine.RunFrames(2);
		Assert.False(GlobalControl.weapon_MP5A3.itemPurchased);
		Assert.Equal(500, Player.PrizeMoneyOwned);
		Assert.True(menu.dealerPurchPopup.gameObject.activeSelf);
		Assert.Same(GlobalControl.weapon_MP5A3, menu.pendingPurchase);
		Assert.Equal("You need more cash to buy the MP5A3.", menu.dealerGunDescription.Text);
		Assert.True(menu.dealerCashIcon.activeSelf && !menu.dealerCoinIcon.activeSelf);

		// Coins are enough: bought from the popup's other button, which closes it
		menu.DealerPurchaseCoinsButton();
		Engine.RunFrames(2);
		Assert.True(GlobalControl.weapon_MP5A3.itemPurchased);
		Assert.Equal(40, Player.CoinsOwned);
		Assert.False(menu.dealerPurchPopup.gameObject.activeSelf);
		Assert.Null(menu.pendingPurchase);
	}

	[Fact]
	public void TheFreeGiftOpensTheDealerAndIsGivenOnce()
	{
		MenuUp(0, 9000);
		GlobalControl.FREEWEAPON = GlobalControl.weapon_M1891;
		menu.DealerGiftWeapon();
		Engine.RunSeconds(1f);
		dealer = menu.dealerManager;
		Assert.Same(GlobalControl.weapon_M1891, dealer.GetCaseWeapon());
		Assert.False(menu.dealerButtonPanel.activeSelf);
		Transform giftButton = menu.dealerGiftRoot.transform.Find("Button_BuyGift");
		Assert.NotEmpty(giftButton.GetComponents<HighlightButton>());
		// The gift's visit is the dealer's first run: leaving the store there keeps the back hidden
		menu.TabBarStore();
		Engine.RunSeconds(1f);
		menu.TabBarBack();
		Engine.RunSeconds(1f);
		Assert.True(menu.tabBarBackBtn.IsHidden());

		menu.DealerPurchaseCashButton();
		Engine.RunFrames(1);
		Assert.True(GlobalControl.weapon_M1891.itemPurchased);
		Assert.Equal(9000, Player.PrizeMoneyOwned);
		Assert.Null(GlobalControl.FREEWEAPON);
		Assert.Empty(giftButton.GetComponents<HighlightButton>());
		Assert.False(menu.dealerGiftRoot.activeSelf);

		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(1f);
		Assert.True(GlobalControl.weapon_M1891.itemPurchased);
		Assert.True(Player.Instance.extraData.Contains("M1891Received"));
		Assert.Equal(9000, Player.PrizeMoneyOwned);
	}

	[Fact]
	public void FromTheMapViewTheGiftClosesTheMapForTheDealer()
	{
		MenuUp(0, 0);
		menu.LaunchMapView();
		Engine.RunSeconds(2f);
		GlobalControl.FREEWEAPON = GlobalControl.weapon_M1891;
		menu.DealerGiftWeapon();
		Engine.RunSeconds(1f);
		Assert.False(menu.mapViewObject);
		Assert.Equal(GameMode.Dealer, GlobalControl.CURRENTGAMEMODE);
		Assert.Same(GlobalControl.weapon_M1891, menu.dealerManager.GetCaseWeapon());
		Assert.False(menu.dealerButtonPanel.activeSelf);
	}
}

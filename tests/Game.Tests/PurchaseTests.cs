/*
 * Each fact loads the Init scene and waits two seconds, then sets both currencies directly. It
 * then drives MenuInterface's purchase methods and reads the results from Player's balances,
 * ItemOwnership and popup states. MenuUp and Tap are this class's own; Tap waits two frames so the
 * button's handlers run before asserting. GoogleIABManager.purchasesSucceed is a static switch
 * that a test turns on only around a tap and always turns back off.
 */
using UnityEngine;
using Xunit;

// Buying in the menu: the attachment purchase popup, the dialogue's purchase (licences, the
// shop's weapon offer), and too little money sending the player to the store's packs, which the
// platform's billing does not pay for unless a test says so.
public class PurchaseTests : Play
{
	MenuInterface menu;

	void MenuUp(int coins, int prizeMoney)
	{
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
		// Balances are set after the scene is up, so they replace whatever the loaded save held.
		Player.CoinsOwned = coins;
		Player.PrizeMoneyOwned = prizeMoney;
	}

	static void Tap(string path) { GameObject.Find(path).GetComponent<UIButton>().Tap(); Engine.RunFrames(2); }

	[Fact]
	public void TheAttachmentPopupBuysWithEitherCurrencyAndTheItemStaysOwned()
	{
		MenuUp(100, 5000);
		int g36 = GlobalControl.weapon_G36K.weaponID;
		Attachment suppressor = GlobalControl.attachment_SMGSuppressor;
		menu.ShowPurchaseDecision(suppressor);
		Engine.RunFrames(2);
		Assert.True(menu.attachPurchPopup.gameObject.activeSelf);
		Assert.Equal("SMG SUPPRESSOR", menu.attachPurchName.Text);
		// The cash button spends prize money by priceOfItem and leaves coins untouched.
		menu.attachPurchCashBtn.Tap();
		Engine.RunFrames(2);
		Assert.Equal(5000 - suppressor.priceOfItem, Player.PrizeMoneyOwned);
		Assert.Equal(100, Player.CoinsOwned);
		Assert.True(ItemOwnership.CheckOwnership(suppressor));
		Assert.False(menu.attachPurchPopup.gameObject.activeSelf);

		menu.ShowPurchaseDecision(GlobalControl.attachment_ACOG);
		Engine.RunFrames(2);
		// The coins button spends coinPriceOfItem instead; the deduction is already visible right
		// after the tap.
		menu.attachPurchCoinsBtn.Tap();
		Assert.Equal(100 - GlobalControl.attachment_ACOG.coinPriceOfItem, Player.CoinsOwned);

		// Restart and reload carry the balances over; itemPurchaseStatus is indexed by weapon ID,
		// and 1 marks both attachments bought for the G36K.
		Restart();
		MenuUp(Player.CoinsOwned, Player.PrizeMoneyOwned);
		Assert.Equal(1, suppressor.itemPurchaseStatus[g36]);
		Assert.Equal(1, GlobalControl.attachment_ACOG.itemPurchaseStatus[g36]);
	}

	[Fact]
	public void TheDialoguesPurchaseBuysALicenceAndTheWeaponTheShopOffersWithCoins()
	{
		MenuUp(400, 0);
		Licence licence = GlobalControl.LICENCES[0][0];
		// The dialogue prices whatever pendingPurchase holds: this licence costs 50, so 400
		// becomes 350.
		menu.pendingPurchase = licence;
		menu.ShowDialoguePopup(GlobalControl.SHOPGIRLNAME, "A licence.", "LICENCE", "", false, "No Thanks", "", "", "", "shopgirl", true);
		Engine.RunFrames(2);
		Assert.Equal("50", menu.dpwPurchasePrice.Text);
		menu.dpwPurchaseButton.Tap();
		Assert.True(licence.itemPurchased);
		Assert.Equal(350, Player.CoinsOwned);

		// Prize money earned past the offer's mark: the shop offers an unowned weapon
		Player.Instance.prizeMoneyEarned = 4000;
		// With prizeMoneyEarned at 4000 the validation puts an unowned weapon into pendingPurchase
		// while SALEWEAPON stays null.
		menu.SendMessage("ValidateOffer");
		Engine.RunSeconds(1f);
		Weapon offered = (Weapon)menu.pendingPurchase;
		Assert.False(offered.itemPurchased);
		Assert.Null(GlobalControl.SALEWEAPON);
		Assert.Equal("SPECIAL OFFER", menu.dpwTitleText.Text);
		Assert.True(menu.dpwPurchaseObject.activeSelf);
		menu.dpwPurchaseButton.Tap();
		Assert.True(offered.itemPurchased);
		Assert.Equal(350 - offered.coinPriceOfItem, Player.CoinsOwned);
	}

	[Fact]
	public void SevenEventsOnTheMechanicOffersUpgradesAndHisButtonOpensThem()
	{
		MenuUp(0, 0);
		menu.SendMessage("LandingToShowcase");
		Engine.RunSeconds(2f);
		GlobalControl.SALEWEAPON = null;
		// Setting the counter to eventsBeforeUpgradeOffer makes this validation offer the upgrade
		// and zero the counter.
		OfferManager.eventsSinceLastUpgrade = OfferManager.eventsBeforeUpgradeOffer;
		menu.SendMessage("ValidateOffer");
		Engine.RunSeconds(2f);
		Assert.Equal("UPGRADE", menu.dpwTitleText.Text);
		Assert.Equal(0, OfferManager.eventsSinceLastUpgrade);
		// Accepting clears the pending flag and switches to Upgrades mode; the test then puts the
		// mode and popUpActive back.
		Tap("Pop-Ups/DialoguePopup/ScreenBottomAlign/DPW_2BTN_Right");
		Engine.RunSeconds(3f);
		Assert.False(OfferManager.upgradeOfferPending);
		Assert.Equal(GameMode.Upgrades, GlobalControl.CURRENTGAMEMODE);
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.popUpActive = false;
	}

	[Fact]
	public void TooLittleMoneyOpensTheStoreWhosePacksArePaidOnlyWhenATestSaysSo()
	{
		MenuUp(0, 100);
		Attachment scope = GlobalControl.attachment_RifleScope;
		menu.ShowPurchaseDecision(scope);
		Engine.RunFrames(2);
		// 100 prize money cannot pay for the rifle scope, so nothing is spent and the store opens
		// in PrizeMoneyPurchase mode.
		menu.attachPurchCashBtn.Tap();
		Engine.RunSeconds(2f);
		Assert.Equal(100, Player.PrizeMoneyOwned);
		Assert.False(ItemOwnership.CheckOwnership(scope));
		Assert.Equal(StoreMode.PrizeMoneyPurchase, GlobalControl.STOREMODE);
		Assert.True(menu.transform.Find("StoreUI").gameObject.activeSelf);

		// The platform does not pay: nothing is credited and the player is told
		Tap("StoreWindow(Clone)/cashcrate");
		Assert.Contains("GoogleIAB.purchaseProduct: cashcrate", Lines);
		Assert.Equal(100, Player.PrizeMoneyOwned);
		Assert.Equal("PURCHASE FAILED", menu.genericPopupTitle.Text);

		GoogleIABManager.purchasesSucceed = true;
		// finally clears the static switch even if the tap throws; with purchases succeeding, the
		// pack credits 27500.
		try { Tap("StoreWindow(Clone)/cashcrate"); }
		finally { GoogleIABManager.purchasesSucceed = false; }
		Assert.Equal(100 + 27500, Player.PrizeMoneyOwned);

		// Leaving the store offers the scope again, and now it can be paid for
		menu.TabBarBack();
		// Leaving the store resets STOREMODE and brings back the scope's purchase popup, which the
		// new balance now pays.
		Engine.RunSeconds(2f);
		Assert.Equal(StoreMode.NoStore, GlobalControl.STOREMODE);
		Assert.True(menu.attachPurchPopup.gameObject.activeSelf);
		menu.attachPurchCashBtn.Tap();
		Assert.True(ItemOwnership.CheckOwnership(scope));
	}
}

/*
 * Drives the upgrades screen end to end through the real menu. Each test seeds the player's coins
 * and cash, then walks from the init scene to the showcase and checks the screen's texts, buttons
 * and the global ownership tables. Purchases are checked again after a second Restart with a fresh
 * global control object, so they must have been saved, not only held in memory.
 */
using System;
using UnityEngine;
using Xunit;

// The mechanic's simple upgrades screen on the starting G36K, opened from the menu's showcase as
// the start command's script does: the sorted lists, the selected item's prices, buying with cash
// and coins, the training's certificate and a part's delivery.
public class UpgradeShopTests : Play, IDisposable
{
	MenuInterface menu;
	/// <summary>
	/// Index of the starting weapon in the per-weapon ownership and purchase-status arrays the
	/// tests read.
	/// </summary>
	const int G36K = 1;

	// The game's state outlives a test: the next one starts in the menu's mode, no popup up
	public new void Dispose()
	{
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.popUpActive = false;
		base.Dispose();
	}

	/// <summary>
	/// The global control object must exist before Player is written, and the values are saved
	/// before Restart so they survive it. The waits give the scene and the two menu transitions
	/// time to finish. Every test calls this before touching menu, which is unset until then.
	/// </summary>
	void Shop(int coins, int money)
	{
		Scenes.GlobalControlObject();
		Player.CoinsOwned = coins;
		Player.PrizeMoneyOwned = money;
		Player.Save();
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		menu = MenuInterface.selfReference;
		menu.SendMessage("LandingToShowcase");
		Engine.RunSeconds(2f);
		menu.SendMessage("LaunchModShowcase");
		Engine.RunSeconds(3f);
	}

	/// <summary>
	/// Text the screen sets after each buy attempt, read by the tests to tell a purchase from a
	/// refusal.
	/// </summary>
	string Status { get { return menu.purchaseStatus_SU.Text; } }

	[Fact]
	public void OpensOnTheCheapestAccuracyUpgradeWithTheListsSortedByPrice()
	{
		Shop(0, 0);
		Assert.Equal(GameMode.Upgrades, GlobalControl.CURRENTGAMEMODE);
		Assert.Equal(UpgradeList.Accuracy, menu.activeUpgradeMode);
		Assert.Equal("ACCURACY TRAINING I", menu.attributeName_SU.Text);
		Assert.Equal("$1000", menu.purchaseCashAmount_SU.Text);
		Assert.Equal("10", menu.purchaseCoinsAmount_SU.Text);
		Assert.True(menu.coinsButton_SU.activeSelf);
		Assert.Equal("+5%", menu.percentageText_SU.Text);
		// Every list must be non-decreasing in coin price: 10 then 10 passes, while 20 then 10
		// fails with the pair named in the message.
		foreach (StoreItem[] list in new[] {menu.sortedAccUpgrades, menu.sortedStabilityUpgrades, menu.sortedCapacityUpgrades, menu.sortedDpsUpgrades})
		{
			Assert.NotEmpty(list);
			for (int i = 1; i < list.Length; i++)
				Assert.True(list[i - 1].coinPriceOfItem <= list[i].coinPriceOfItem, list[i - 1].shortNameOfItem + " before " + list[i].shortNameOfItem);
		}

		menu.selectDamageSU();
		Assert.Equal("FULL METAL JACKET", menu.attributeName_SU.Text);
		Assert.Equal("$1500", menu.purchaseCashAmount_SU.Text);
		// The damage upgrade offers no coins button, so it can only be bought with cash.
		Assert.False(menu.coinsButton_SU.activeSelf);
		menu.selectCapacitySU();
		Assert.Equal("40 ROUND MAGAZINE", menu.attributeName_SU.Text);
	}

	[Fact]
	public void CashBuysTheAmmunitionAndTooLittleCashIsRefused()
	{
		Shop(0, 2000);
		menu.selectDamageSU();
		menu.buyWithCashSU();
		// 2000 minus the $1500 price shown for the ammunition leaves 500.
		Assert.Equal(500, Player.PrizeMoneyOwned);
		Assert.Equal(1, GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[G36K][GlobalControl.upgradeBundle_Ammuntion.indexReference]);
		Assert.Equal("PURCHASED", Status);
		Assert.True(menu.purchasedButton_SU.activeSelf);

		menu.selectAccuracySU();
		menu.buyWithCashSU();
		// The accuracy training costs $1000 and only 500 is left, so the purchase is refused and
		// neither the cash nor ownership slot 0 changes.
		Assert.Equal("NOT ENOUGH CASH", Status);
		Assert.Equal(500, Player.PrizeMoneyOwned);
		Assert.Equal(0, GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[G36K][0]);

		// Reloading the global state from storage shows the spent cash and the ownership were both
		// saved.
		Restart();
		Scenes.GlobalControlObject();
		Assert.Equal(500, Player.PrizeMoneyOwned);
		Assert.Equal(1, GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[G36K][GlobalControl.upgradeBundle_Ammuntion.indexReference]);
	}

	[Fact]
	public void CoinsButtonTrainsAndShowsTheCertificate()
	{
		Shop(15, 0);
		menu.coinsButton_SU.transform.Find("Button_BuyWithCoins").GetComponent<UIButton>().Tap();
		Engine.RunFrames(2);
		// 15 coins minus the 10-coin price leaves 5.
		Assert.Equal(5, Player.CoinsOwned);
		Assert.Equal(1, GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[G36K][0]);
		Assert.True(menu.trainingPopup.gameObject.activeSelf);
		Assert.Equal("PURCHASED", Status);

		menu.trainingCertBtn.Tap();
		Engine.RunFrames(2);
		Assert.False(menu.trainingPopup.gameObject.activeSelf);
		Assert.False(menu.trainingPopUpCollider.activeSelf);
		// The next accuracy level cannot be afforded with the 5 coins left, so the count stays at
		// 5.
		menu.SimTrainingBuyWithCoins(GlobalControl.attributeUpgrade_Accuracy2);
		Assert.Equal("NOT ENOUGH COINS", Status);
		Assert.Equal(5, Player.CoinsOwned);

		Restart();
		Scenes.GlobalControlObject();
		Assert.Equal(1, GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[G36K][0]);
	}

	[Fact]
	public void APartIsDeliveredAfterItsCountdown()
	{
		// Ending at 1000 from 6000 means the magazine cost 5000. Its purchase status stays 0 while
		// the timegate key waits in the player's extra data.
		Shop(0, 6000);
		menu.selectCapacitySU();
		StoreItem magazine = menu.sortedCapacityUpgrades[0];
		menu.buyWithCashSU();
		Engine.RunFrames(2);
		string key = TimegateController.TimegateKey(magazine, G36K);
		Assert.Equal(1000, Player.PrizeMoneyOwned);
		Assert.Equal(0, magazine.itemPurchaseStatus[G36K]);
		Assert.True(Player.Instance.extraData.ContainsKey(key));
		Assert.Equal("ON ITS WAY", Status);
		Assert.True(menu.deliverButton_SU.activeSelf);
		Assert.False(menu.cashButton_SU.activeSelf);
		// The countdown starts just under five minutes, so after two frames it reads like 4:59.
		Assert.StartsWith("4:5", menu.activeCountdown.GetComponent<TimerController>().countdownText.Text);

		// Five minutes on, the timegate gives the magazine and the screen shows it as bought
		Player.Instance.extraData[key] = DateTime.UtcNow;
		// The wait lets the timer see the stored time and hand the magazine over, which removes
		// the key and the countdown object.
		Engine.RunSeconds(1.5f);
		Assert.Equal(1, magazine.itemPurchaseStatus[G36K]);
		Assert.False(Player.Instance.extraData.ContainsKey(key));
		Assert.Equal("PURCHASED", Status);
		Assert.False(menu.deliverButton_SU.activeSelf);
		Assert.False(menu.activeCountdown);

		Restart();
		Scenes.GlobalControlObject();
		Assert.Equal(1, magazine.itemPurchaseStatus[G36K]);
	}

	[Fact]
	public void AWeaponWithoutTheMasteryBundleListsNoMasteryLevels()
	{
		Shop(0, 0);
		Assert.Contains(GlobalControl.attributeUpgrade_Mastery1, menu.sortedOpSpeedUpgrades);
		// Writing -1 into the bundle's slot marks the weapon as lacking it. The lists are only
		// rebuilt when GenerateUpgradeList is called again.
		GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[G36K][GlobalControl.upgradeBundle_Mastery.indexReference] = -1;
		menu.GenerateUpgradeList();
		Assert.DoesNotContain(GlobalControl.attributeUpgrade_Mastery1, menu.sortedOpSpeedUpgrades);
		Assert.DoesNotContain(GlobalControl.attributeUpgrade_Mastery2, menu.sortedOpSpeedUpgrades);
	}

	// An upgrade whose icon prefab does not load keeps an empty slot: it is shown all the same,
	// and another category can be chosen from it
	[Fact]
	public void AnUpgradeWhoseIconDidNotLoadIsShownAndLeft()
	{
		const string icon = "Icons/AttachmentRibbon/AttachmentIcon-NativePlus_556_10";
		// Supplying a texture where the icon is loaded leaves that icon's slot empty. The finally
		// block restores the placeholder so later tests still load it.
		Resources.Supply(icon, () => new Texture2D(1, 1));
		try
		{
			Shop(0, 0);
			menu.selectCapacitySU();
			Assert.Null(menu.activeIconList[menu.activeIconIndex]);
			Assert.Equal("40 ROUND MAGAZINE", menu.attributeName_SU.Text);
			menu.selectDamageSU();
			Assert.Equal("FULL METAL JACKET", menu.attributeName_SU.Text);
		}
		finally
		{
			Resources.Supply(icon, () => new GameObject(icon) { placeholder = true });
		}
	}

	// While the training's certificate is up, showing an upgrade of another category only closes
	// it: the selection stays on the training
	[Fact]
	public void AnUpgradeShownOverTheTrainingPopupOnlyClosesIt()
	{
		Shop(15, 0);
		menu.coinsButton_SU.transform.Find("Button_BuyWithCoins").GetComponent<UIButton>().Tap();
		Engine.RunFrames(2);
		Assert.True(menu.trainingPopup.gameObject.activeSelf);
		string shown = menu.attributeName_SU.Text;

		// An upgrade from another category; the asserts below show the selection and the displayed
		// name stay unchanged.
		menu.DisplaySimpleUpgradeItem(menu.sortedDpsUpgrades[1]);
		Assert.False(menu.trainingPopup.gameObject.activeSelf);
		Assert.Equal(UpgradeList.Accuracy, menu.activeUpgradeMode);
		Assert.Equal(0, menu.activeIconIndex);
		Assert.Equal(shown, menu.attributeName_SU.Text);
	}
}

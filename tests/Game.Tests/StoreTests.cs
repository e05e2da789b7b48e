/*
 * Checks GlobalControl's catalogue and the rules built on it without a scene. Each fact builds the
 * state object through NewGame, edits statics on Player, GlobalControl, OfferManager or
 * LoanedWeapon directly, and asserts what the rule methods return. Persistence is tested by
 * Player.Save, Restart and a second NewGame, and the bundle through SaveDataBundle's byte form.
 * Prices are recalculated against what a weapon owns and then reset, and offers are validated
 * against prizeMoneyEarned, ownership and ladder progress.
 */
using System;
using UnityEngine;
using Xunit;

// The game's state: the catalogue, ownership, the player's record and what rests on them.
public class StoreTests : Play
{
	// A new game, from the Init scene's state object as the start command builds it.
	static GameObject NewGame() { return Scenes.GlobalControlObject(); }

	static int Id(Weapon weapon) { return weapon.weaponID; }

	[Fact]
	public void ProgressSurvivesSaveAndLoad()
	{
		NewGame();
		// One record of each kind is set so the reload proves each is saved, down to the equipped
		// weapon.
		Player.CoinsOwned = 75;
		Player.PrizeMoneyOwned = 1200;
		Player.Instance.weaponExperience[Id(GlobalControl.weapon_MP5A3)] = 300;
		Player.Instance.extraData["offerIndex"] = 2;
		Player.LadderProgress[1][3] = 5;
		GlobalControl.weapon_MP5A3.itemPurchased = true;
		GlobalControl.attachment_ACOG.itemPurchaseStatus[Id(GlobalControl.weapon_MP5A3)] = 1;
		GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[Id(GlobalControl.weapon_MP5A3)][0] = 2;
		GlobalControl.LICENCES[0][1].itemPurchased = true;
		GlobalControl.SELFREFERENCE.EquipWeapon(GlobalControl.weapon_MP5A3);
		Player.Save();

		Restart();
		NewGame();
		Assert.Equal(75, Player.CoinsOwned);
		Assert.Equal(1200, Player.PrizeMoneyOwned);
		Assert.Equal(300, Player.Instance.weaponExperience[Id(GlobalControl.weapon_MP5A3)]);
		Assert.Equal(2, Player.Instance.extraData["offerIndex"]);
		Assert.Equal(5, Player.LadderProgress[1][3]);
		Assert.True(GlobalControl.weapon_MP5A3.itemPurchased);
		Assert.Equal(1, GlobalControl.attachment_ACOG.itemPurchaseStatus[Id(GlobalControl.weapon_MP5A3)]);
		Assert.Equal(2, GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[Id(GlobalControl.weapon_MP5A3)][0]);
		Assert.True(GlobalControl.LICENCES[0][1].itemPurchased);
		Assert.Same(GlobalControl.weapon_MP5A3, GlobalControl.ACTIVEWEAPON);

		// Without a saved record a new game starts: the starting weapon only.
		PlayerPrefs.UseFile(null);
		Restart();
		NewGame();
		Assert.False(GlobalControl.weapon_MP5A3.itemPurchased);
		Assert.True(GlobalControl.weapon_G36K.itemPurchased);
		Assert.Equal(0, Player.CoinsOwned);
	}

	[Fact]
	public void SaveBundleRoundTripsAndRejectsBadBytes()
	{
		NewGame();
		Player.Instance.extraData["dailyRewardLastTime"] = new DateTime(2026, 12, 13);
		StorageManager.weaponConfigs[3] = new StorageManager.WeaponConfig(true, "1.0", new[] {"A_Stock"}, new[] {"ACOG"}, new string[0], new string[0],
			new string[0], new string[0], "", "", "", 1f, 1f, 1f, 1f, 0f, 1f);
		SaveDataBundle bundle = new SaveDataBundle();
		// The bundle gathers the current player and weaponConfigs, so the date and slot 3's config
		// must be set before this call.
		bundle.RegenerateSaveData();

		SaveDataBundle copy = SaveDataBundle.FromByteArray(SaveDataBundle.ToByteArray(bundle));
		Assert.Equal(new DateTime(2026, 12, 13), copy.player.extraData["dailyRewardLastTime"]);
		Assert.Equal("ACOG", copy.weaponConfigurations[3].railAttachmentNames[0]);
		// Empty or arbitrary bytes give null rather than a bundle.
		Assert.Null(SaveDataBundle.FromByteArray(new byte[0]));
		Assert.Null(SaveDataBundle.FromByteArray(new byte[] {1, 2, 3}));
	}

	[Fact]
	public void OwnershipFollowsTheRulesOfEachKindOfItem()
	{
		NewGame();
		// Attachment and upgrade ownership is judged for the active weapon, here the MP5A3.
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_MP5A3;
		int mp5 = Id(GlobalControl.weapon_MP5A3);

		Assert.True(ItemOwnership.CheckOwnership(GlobalControl.weapon_G36K));
		Assert.False(ItemOwnership.CheckOwnership(GlobalControl.weapon_MP5A3.productID));
		Assert.True(ItemOwnership.CheckOwnership(GlobalControl.attachment_IronSights));
		Assert.True(ItemOwnership.CheckOwnership(GlobalControl.CAMOUFLAGESETTINGS[0]));
		Assert.False(ItemOwnership.CheckOwnership(GlobalControl.CAMOUFLAGESETTINGS[1]));
		Assert.False(ItemOwnership.CheckOwnership(GlobalControl.attachment_ACOG));
		GlobalControl.attachment_ACOG.itemPurchaseStatus[mp5] = 1;
		Assert.True(ItemOwnership.CheckOwnership(GlobalControl.attachment_ACOG.productID));

		// Level 1 in the accuracy bundle owns Accuracy1 but not Accuracy2.
		GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[mp5][GlobalControl.upgradeBundle_Accuracy.indexReference] = 1;
		Assert.True(ItemOwnership.CheckOwnership(GlobalControl.attributeUpgrade_Accuracy1));
		Assert.False(ItemOwnership.CheckOwnership(GlobalControl.attributeUpgrade_Accuracy2));

		// An alternate weapon comes with every attachment.
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_GOLDENEAGLE;
		Assert.True(ItemOwnership.CheckOwnership(GlobalControl.attachment_RifleScope));
	}

	[Fact]
	public void RequiredItemsAreFoundAmongTheOwnedOnes()
	{
		NewGame();
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_AWSM;
		MapView.requiredItem_ammoTypes = new[] {"HollowPoint"};
		// Must run after the active weapon and required ammo names are set, since the lists below
		// come from them.
		ItemOwnership.SetRequiredAttachmentArrays();

		Assert.Equal(new[] {GlobalControl.attachment_RifleScope}, ItemOwnership.GetRequiredAttachments(AttachmentType.Scope));
		Assert.Equal(new[] {GlobalControl.attachment_Flashlight, GlobalControl.attachment_TacticalGrip}, ItemOwnership.GetRequiredAttachments(AttachmentType.Flashlight));
		Assert.Equal(new[] {GlobalControl.attributeUpgrade_HollowPoint}, ItemOwnership.GetRequiredAmmo());
		Assert.False(ItemOwnership.GetAttachmentTypeOwnership(AttachmentType.Scope));
		// Marking the scope bought for the AWSM makes the type owned and returns it as the
		// attachment item.
		GlobalControl.attachment_RifleScope.itemPurchaseStatus[Id(GlobalControl.weapon_AWSM)] = 1;
		Assert.True(ItemOwnership.GetAttachmentTypeOwnership(AttachmentType.Scope));
		Assert.Same(GlobalControl.attachment_RifleScope, ItemOwnership.GetAttachmentItem());
		Assert.False(ItemOwnership.GetAmmoTypeOwnership("HollowPoint"));
		// Ammunition bundle level 2 is what owns HollowPoint.
		GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[Id(GlobalControl.weapon_AWSM)][GlobalControl.upgradeBundle_Ammuntion.indexReference] = 2;
		Assert.True(ItemOwnership.GetAmmoTypeOwnership("HollowPoint"));
		Assert.Same(GlobalControl.attributeUpgrade_HollowPoint, ItemOwnership.GetAmmoItem());
	}

	[Fact]
	public void LaddersNeedAPackWeaponAndFromPackTwoALicence()
	{
		NewGame();
		// The pistol ladder needs its pack weapon, owned once the Desert Eagle is bought; the
		// events ladder needs none.
		Assert.False(ItemOwnership.GetPackWeaponOwnership(Ladders.ladder_Default_Pistol));
		Assert.True(ItemOwnership.GetPackWeaponOwnership(Ladders.ladder_Default_Events));
		GlobalControl.weapon_DESERTEAGLE.itemPurchased = true;
		Assert.True(ItemOwnership.GetPackWeaponOwnership(Ladders.ladder_Default_Pistol));

		Assert.True(ItemOwnership.CheckLicence(Ladders.ladder_Default_Pistol));
		// Default ladders need no licence; the allied pistol ladder needs LICENCES[0][0].
		Assert.False(ItemOwnership.CheckLicence(Ladders.ladder_Allied_Pistol));
		Assert.Same(GlobalControl.LICENCES[0][0], ItemOwnership.GetRequiredLicence(Ladders.ladder_Allied_Pistol));
		GlobalControl.LICENCES[0][0].itemPurchased = true;
		Assert.True(ItemOwnership.CheckLicence(Ladders.ladder_Allied_Pistol));
		// A ladder for any weapon asks for the licence of the weapon in hand.
		GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_M1891;
		Assert.Same(GlobalControl.LICENCES[0][4], ItemOwnership.GetRequiredLicence(Ladders.ladder_Allied_Zombie));
	}

	[Fact]
	public void UpgradesCostTheDifferenceFromWhatIsOwned()
	{
		GlobalControl control = NewGame().GetComponent<GlobalControl>();
		int awsm = Id(GlobalControl.weapon_AWSM);
		// Leaves HollowPoint at 1500, half of its 3000.
		control.RecalculateAmmoPrices(1);
		Assert.Equal(3000 - 1500, GlobalControl.attributeUpgrade_HollowPoint.priceOfItem);
		GlobalControl.NATIVEMAGAZINES556[0].itemPurchaseStatus[awsm] = 1;
		// Owning magazine 0 for the AWSM halves magazine 1 from 10000 to 5000.
		control.RecalculateNativeMagazinePrices(GlobalControl.NATIVEMAGAZINES556, awsm);
		Assert.Equal(10000 - 5000, GlobalControl.NATIVEMAGAZINES556[1].priceOfItem);
		GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[awsm][GlobalControl.upgradeBundle_Mastery.indexReference] = 1;
		// Mastery level 1 brings Mastery2 down to 5000, while Accuracy2 reads 2500.
		control.RecalculateTrainingPrices(awsm);
		Assert.Equal(10000 - 5000, GlobalControl.attributeUpgrade_Mastery2.priceOfItem);
		Assert.Equal(2500, GlobalControl.attributeUpgrade_Accuracy2.priceOfItem);

		// The resets restore each base price.
		control.ResetAmmoPrices();
		control.ResetNativeMagazinePrices();
		control.ResetTrainingPrices();
		Assert.Equal(3000, GlobalControl.attributeUpgrade_HollowPoint.priceOfItem);
		Assert.Equal(10000, GlobalControl.NATIVEMAGAZINES556[1].priceOfItem);
		Assert.Equal(10000, GlobalControl.attributeUpgrade_Mastery2.priceOfItem);
	}

	[Fact]
	public void LoanedWeaponIsLentAndGivenBack()
	{
		NewGame();
		Weapon own = GlobalControl.ACTIVEWEAPON;
		// The Marksman ladder lends the M1891.
		LoanedWeapon.InitLoanedWeapons("Marksman", 2);
		Assert.Same(GlobalControl.weapon_M1891, LoanedWeapon.GetLoanedWeapon());
		LoanedWeapon.RandomizeLoanedWeapons(12, 1);
		LoanedWeapon.InitLoanedWeapons("Daily", 1);
		Assert.NotSame(GlobalControl.weapon_AWSM, LoanedWeapon.GetLoanedWeapon());
		Assert.True(LoanedWeapon.isUsingLoanedWeapon);

		GlobalControl.ACCURACY[Id(LoanedWeapon.GetLoanedWeapon())] = 0.99f;
		// The lent weapon's accuracy is captured first; the change made while it is equipped is
		// undone by ResetLoanedWeapon, which also returns the player's own weapon.
		float before = GlobalControl.ACCURACY[Id(LoanedWeapon.GetLoanedWeapon())];
		LoanedWeapon.EquipLoanedWeapon();
		Assert.Same(LoanedWeapon.GetLoanedWeapon(), GlobalControl.ACTIVEWEAPON);
		GlobalControl.ACCURACY[Id(GlobalControl.ACTIVEWEAPON)] = 0.1f;
		LoanedWeapon.ResetLoanedWeapon();
		Assert.Same(own, GlobalControl.ACTIVEWEAPON);
		Assert.Equal(before, GlobalControl.ACCURACY[Id(LoanedWeapon.GetLoanedWeapon())]);
		Assert.False(LoanedWeapon.isUsingLoanedWeapon);

		LoanedWeapon.SetChallengeLoanedWeapon(GlobalControl.weapon_P90);
		// A challenge weapon set beforehand is lent without isUsingLoanedWeapon turning on.
		LoanedWeapon.InitLoanedWeapons("Challenge", 1);
		Assert.Same(GlobalControl.weapon_P90, LoanedWeapon.GetLoanedWeapon());
		Assert.False(LoanedWeapon.isUsingLoanedWeapon);
	}

	[Fact]
	public void OfferPicksAnUnownedWeaponThatIsFree()
	{
		NewGame();
		Engine.RunFrames(1);
		OfferManager.progressionConfirmed = false;
		OfferManager.offerNow = false;
		GlobalControl.SALEWEAPON = null;
		// 3499 gives no offer and leaves offerIndex at 0, while 3500 below picks the only unowned
		// weapon not on sale and sets offerIndex to 1.
		Player.Instance.prizeMoneyEarned = 3499;
		OfferManager.Validate();
		Assert.Null(GlobalControl.SALEWEAPON);
		Assert.Equal(0, Player.Instance.extraData["offerIndex"]);

		// Everything standard is owned, on sale or on its way but the M870.
		foreach (Weapon weapon in GlobalControl.WEAPONS)
			if (!weapon.isAlternate && weapon != GlobalControl.weapon_M870)
				weapon.itemPurchased = true;
		GlobalControl.weapon_M870.onSale = false;
		Player.Instance.prizeMoneyEarned = 3500;
		OfferManager.Validate();
		Assert.Same(GlobalControl.weapon_M870, GlobalControl.SALEWEAPON);
		Assert.Equal(1, Player.Instance.extraData["offerIndex"]);

		GlobalControl.SALEWEAPON = null;
		// A timegate entry set to now for the M870 means no offer comes even at 8500.
		Player.Instance.extraData[TimegateController.TimegateKey(GlobalControl.weapon_M870, 0)] = DateTime.UtcNow;
		Player.Instance.prizeMoneyEarned = 8500;
		OfferManager.Validate();
		Assert.Null(GlobalControl.SALEWEAPON);
	}

	[Fact]
	public void ProgressOfferComesAtTheLadderMilestones()
	{
		NewGame();
		Engine.RunFrames(1);
		OfferManager.offerNow = false;
		GlobalControl.SALEWEAPON = null;
		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_SMG;
		Player.LadderProgress[1][2] = 16;
		// progressionConfirmed is set true again before every Validate.
		OfferManager.progressionConfirmed = true;
		OfferManager.Validate();
		Assert.Same(GlobalControl.weapon_MP5A3, GlobalControl.SALEWEAPON);

		GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Competition_1;
		Player.LadderProgress[1][9] = 4;
		OfferManager.progressionConfirmed = true;
		OfferManager.Validate();
		Assert.Same(GlobalControl.weapon_GOLDENEAGLE, GlobalControl.SALEWEAPON);

		// Progress equal to the ladder's event count marks the ladder completed.
		Player.LadderProgress[1][9] = Ladders.ladder_Default_Competition_1.ladderEvents.Length;
		OfferManager.progressionConfirmed = true;
		OfferManager.Validate();
		Assert.True(OfferManager.ladderCompleted);
	}

	[Fact]
	public void StatBarsShowBaseAndCurrentAgainstTheMaximum()
	{
		NewGame();
		StatsManager stats = new GameObject("StatsCanvas").AddComponent<StatsManager>();
		// One frame passes before the manager is used.
		Engine.RunFrames(1);
		GlobalControl.ACCURACY[Id(GlobalControl.weapon_AWSM)] = 1f;
		stats.UpdateStatsDisplay(GlobalControl.weapon_AWSM);

		StatisticDiffer accuracy = stats.transform.Find("STATS_Acc_Slider_Holder/DUIStatisticDiffer").GetComponent<StatisticDiffer>();
		Assert.Equal("Accuracy", accuracy.statName);
		// The base fraction reads 0.95 while the current one follows the ACCURACY of 1 set above.
		Assert.Equal(0.95f, accuracy.baseFraction, 3);
		Assert.Equal(1f, accuracy.currentFraction, 3);
		Assert.Equal("AWSM", stats.transform.Find("STATS_Weapon_Name").GetComponent<SpriteText>().Text);
	}
}

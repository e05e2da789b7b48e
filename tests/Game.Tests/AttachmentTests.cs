/*
 * Drives the G36K in the attachment simulator with scripted touches and ribbon taps, then checks
 * what each fitted attachment changes. Every test calls SimulatorUp first, because Part, Listed,
 * Pick and Playing all read the gun and ribbon fields it fills. Touch turns a part's world
 * position into a screen point through the simulator camera, feeds one touch and steps one frame.
 * Tap is a Began touch followed by an Ended one, and Pick taps a ribbon item by name. The
 * assertions read the rail's children, the ribbon's listing, the weapon's ammo and the gun's
 * playing audio.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Attachments: a touched rail opens its category in the selection ribbon with the attachments the
// player owns for the weapon, and a tapped one goes on the rail and changes the weapon. The touches
// run through SimManager.
public class AttachmentTests : Play
{
	/// <summary>
	/// The object tagged LocalControl once the simulator is up; Part resolves every part path
	/// beneath its G36K child.
	/// </summary>
	GameObject gun;
	/// <summary>
	/// The current selection ribbon's UpgradeModeManager, taken from the menu after the simulator
	/// opens in Attach mode.
	/// </summary>
	UpgradeModeManager ribbon;

	// The G36K in the simulator with the ribbon up, as the menu opens it.
	void SimulatorUp(StoreItem owned)
	{
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		// Marks the given item as purchased for the G36K before the showcase opens. The first test
		// owns only the rifle scope, and picking the suppressor there brings up the purchase popup
		// instead of fitting it.
		owned.itemPurchaseStatus[GlobalControl.weapon_G36K.weaponID] = 1;
		MenuInterface menu = MenuInterface.selfReference;
		menu.LaunchShowcase();
		Engine.RunSeconds(1f);
		menu.LoadSimulator();
		menu.HandleSimInterface(ModMode.Attach);
		// One frame runs before the tag lookup, so the gun that LoadSimulator places is already in
		// the scene.
		Engine.RunFrames(1);
		gun = GameObject.FindWithTag("LocalControl");
		ribbon = menu.currentSelectionRibbon.GetComponent<UpgradeModeManager>();
	}

	/// <summary>
	/// Paths are relative to the G36K child, so "A_Barrel" means G36K/A_Barrel; Transform.Find
	/// returns null when no such part exists.
	/// </summary>
	Transform Part(string path) { return gun.transform.Find("G36K/" + path); }

	// One frame with the finger at that part, moved by dx, dy pixels.
	static void Touch(Transform at, float dx = 0f, float dy = 0f, TouchPhase phase = TouchPhase.Began)
	{
		// The dx and dy offsets are added in screen pixels, so a drag is written as a series of
		// Touch calls with growing offsets and phase Moved.
		Vector3 p = SimManager.simCamera.WorldToScreenPoint(at.position);
		Input.Touch(p.x + dx, p.y + dy, phase);
		// Exactly one frame per call, so each Touch is one touch sample.
		Engine.Step();
	}

	/// <summary>
	/// A Began touch and then an Ended touch on the same spot, followed by one more frame for the
	/// tap to be handled.
	/// </summary>
	static void Tap(Transform at)
	{
		Touch(at);
		Touch(at, 0f, 0f, TouchPhase.Ended);
		Engine.RunFrames(1);
	}

	void Pick(string item)
	{
		// Picking an item that is already fitted takes it off again, as the suppressor and
		// magazine tests show.
		ribbon.transform.Find("Items/" + item).GetComponent<UIButton>().Tap();
		Engine.RunFrames(1);
	}

	/// <summary>
	/// Only the buttons whose parent is Items are kept, in hierarchy order as
	/// GetComponentsInChildren returns them; other buttons on the ribbon are left out.
	/// </summary>
	string[] Listed() { return ribbon.GetComponentsInChildren<UIButton>().Where(b => b.transform.parent.name == "Items").Select(b => b.name).ToArray(); }

	/// <summary>
	/// Reads clip.name on every AudioSource of the G36K object, so each of those sources needs a
	/// clip set.
	/// </summary>
	bool Playing(string clip) { return gun.transform.Find("G36K").GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip); }

	[Fact]
	public void TouchedRailOpensItsCategoryAndAnUnownedAttachmentIsOfferedForSale()
	{
		SimulatorUp(GlobalControl.attachment_RifleScope);
		// Highlighting turns the rail button to highlightColor, and the first rail tap turns it
		// back to white.
		ribbon.HighlightRailButton();
		Assert.Equal(ribbon.highlightColor, ribbon.railButton.Color);

		Tap(Part("A_PRail_Up"));
		Assert.Equal("Scopes", ribbon.categoryText.Text);
		// The top rail lists all three scopes, including ones the player has not bought.
		Assert.Equal(new[] {"ACOG", "Holographic", "PST_RifleScope"}, Listed());
		Assert.Equal(Color.white, ribbon.railButton.Color);
		Tap(Part("A_Barrel"));
		Assert.Equal("Barrel", ribbon.categoryText.Text);
		Assert.Equal(new[] {"SMGSuppressor"}, Listed());
		Pick("SMGSuppressor");
		// Picking an attachment the player does not own opens the purchase popup and leaves the
		// barrel with no child.
		Assert.True(MenuInterface.selfReference.attachPurchPopup.gameObject.activeSelf);
		Assert.Equal(0, Part("A_Barrel").childCount);
	}

	[Fact]
	public void SuppressorQuietsTheShotAndMovesTheFlashUntilTakenOff()
	{
		SimulatorUp(GlobalControl.attachment_SMGSuppressor);
		SimWeaponManager weapon = gun.GetComponent<SimWeaponManager>();
		Tap(Part("A_Barrel"));
		Pick("SMGSuppressor");
		// The fire sound is played directly rather than through the trigger. With the suppressor
		// on, the clip that plays is Supressor_3.
		weapon.PlayFireSound();
		Assert.True(Playing("Supressor_3"));
		// The muzzle effect has moved under PE_MuzzleSuppressed.
		Assert.Equal(1, Part("PE_MuzzleSuppressed").childCount);

		// Half a second passes before the same item is picked a second time, which takes it off.
		Engine.RunSeconds(0.5f);
		Pick("SMGSuppressor");
		weapon.PlayFireSound();
		Assert.True(Playing("G36K_Fire"));
		Assert.Equal(0, Part("A_Barrel").childCount);
	}

	[Fact]
	public void MagazineExtensionAddsItsRoundsUntilTakenOff()
	{
		SimulatorUp(GlobalControl.NATIVEMAGAZINES556[0]);
		SimWeaponManager weapon = gun.GetComponent<SimWeaponManager>();
		Tap(Part("Z_MagazineRoot/Z_Magazine/A_Magazine"));
		Assert.Equal("Magazines", ribbon.categoryText.Text);
		Pick("NativeMag10");
		// The stock 30 rounds plus the 10 that NativeMag10 adds gives 40; taking the extension off
		// brings the count back to 30.
		Assert.Equal(40, weapon.GetAmmo());
		Pick("NativeMag10");
		Assert.Equal(30, weapon.GetAmmo());
	}

	[Fact]
	public void FoldingStockTakesTheWeaponsMeshAndSwingsUpWhenDragged()
	{
		SimulatorUp(GlobalControl.attachment_ARStock);
		Tap(Part("A_Stock"));
		Assert.Equal("Stocks", ribbon.categoryText.Text);
		Pick("ARStock");
		Transform hinge = Part("Z_StockRoot/Z_Hinge");
		Attachment_BaseLogic stock = hinge.Find("C_Attachment").GetComponent<Attachment_BaseLogic>();
		// Both ends of the fitted stock hang off S_ARStock, the weapon's own stock mesh.
		Assert.Equal("S_ARStock", stock.attachStart.parent.name);
		Assert.Equal("S_ARStock", stock.attachEnd.parent.name);
		// Halfway along its slide.
		Assert.Equal(0.05f, hinge.Find("Z_Slide").localPosition.x, 3);

		// A drag: a Began touch 20 pixels right of the stock, a Moved touch at the same point,
		// then a Moved touch 15 pixels higher. That 15-pixel rise should swing the hinge to
		// between 5 and 15 degrees about z.
		Touch(stock.transform, 20f);
		Touch(stock.transform, 20f, 0f, TouchPhase.Moved);
		Touch(stock.transform, 20f, 15f, TouchPhase.Moved);
		Assert.InRange(hinge.localEulerAngles.z, 5f, 15f);
	}

	[Fact]
	public void LauncherBarrelStepsWithAClickOnASwipe()
	{
		SimulatorUp(GlobalControl.attachment_Launcher);
		Tap(Part("A_PRail_Down"));
		Pick("M203");
		Transform launcher = Part("A_PRail_Down/C_Attachment");
		// A speed of 0 holds the M203_Open animation still until the launcher is swiped.
		Assert.Equal(0f, launcher.Find("M203_Barrel").animation["M203_Open"].speed);

		// Holding 20 pixels to the right gives no click. The click plays only once the finger has
		// come back 40 pixels, to 20 pixels left of the launcher.
		Touch(launcher, 20f);
		Touch(launcher, 20f, 0f, TouchPhase.Moved);
		Assert.False(Playing("M203_Click"));
		Touch(launcher, -20f, 0f, TouchPhase.Moved);
		Assert.True(Playing("M203_Click"));
	}
}

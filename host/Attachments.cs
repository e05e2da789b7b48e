// The simulator's attachment prefabs, which the unwritten assets hold: the selection ribbon
// (UI-Prefabs/SelectionRibbon) and the attachments a ribbon button puts on a rail
// (pRail/<item's short name>), each with Attachment_BaseLogic, the part scripts that change the
// weapon and the inspector values those read; the mesh a substitution loads and the suppressed
// fire sounds.
using UnityEngine;

public static class Attachments
{
	public static void Supply()
	{
		Resources.Supply("UI-Prefabs/SelectionRibbon", Ribbon);
		Resources.Supply("pRail/SMGSuppressor", Suppressor);
		foreach (int rounds in new[] {2, 4, 5, 10, 20})
		{
			int extra = rounds;
			Resources.Supply("pRail/NativeMag" + extra, () => NativeMagazine(extra));
		}
		Resources.Supply("pRail/ARStock", FoldingStock);
		Resources.Supply("pRail/S_ARStock", StockMesh);
		Resources.Supply("pRail/M203", Launcher);
		for (int level = 0; level <= 10; level++)
		{
			string name = "Audio/Supressor_" + level;
			Resources.Supply(name, () => new AudioClip { length = 0.3f });
		}
	}

	// The rail button, the category's name and the button each listed attachment copies.
	static GameObject Ribbon()
	{
		GameObject ribbon = new GameObject("SelectionRibbon");
		UpgradeModeManager manager = ribbon.AddComponent<UpgradeModeManager>();
		manager.railButton = new GameObject("RailButton").AddComponent<UIButton>();
		manager.railButton.transform.parent = ribbon.transform;
		manager.categoryText = new GameObject("CategoryText").AddComponent<SpriteText>();
		manager.categoryText.transform.parent = ribbon.transform;
		Transform items = new GameObject("Items").transform;
		items.parent = ribbon.transform;
		manager.itemButton = new GameObject("ItemButton").AddComponent<UIButton>();
		manager.itemButton.transform.parent = items;
		new GameObject("control_text", typeof(SpriteText)).transform.parent = manager.itemButton.transform;
		manager.itemButton.gameObject.SetActive(false);
		return ribbon;
	}

	static Attachment_BaseLogic Attachment(string name, AttachmentConnectionType connection)
	{
		Attachment_BaseLogic logic = new GameObject(name).AddComponent<Attachment_BaseLogic>();
		logic.attachmentToLoad = name;
		logic.attachmentConnectionType = connection;
		return logic;
	}

	// A collider the weapon's input reaches (its part renames the object C_Attachment).
	static void Touchable(GameObject attachment, Vector3 size)
	{
		BoxCollider box = attachment.AddComponent<BoxCollider>();
		box.size = size;
		attachment.tag = "AttachmentCollider";
	}

	static GameObject Suppressor()
	{
		return Attachment("SMGSuppressor", AttachmentConnectionType.Barrel).gameObject.AddComponent<Attachment_Suppressor>().gameObject;
	}

	// An extension of the weapon's own magazine by some rounds.
	static GameObject NativeMagazine(int extra)
	{
		Attachment_MagazineLogic magazine = Attachment("NativeMag" + extra, AttachmentConnectionType.Magazine).gameObject.AddComponent<Attachment_MagazineLogic>();
		magazine.isNativeMag = true;
		magazine.myMagazineCapacity = extra;
		return magazine.gameObject;
	}

	// The folding stock: swings on the weapon's Z_StockRoot hinge; its mesh depends on the weapon.
	static GameObject FoldingStock()
	{
		Attachment_BaseLogic logic = Attachment("ARStock", AttachmentConnectionType.Stock);
		logic.attachmentToLoad = "S_ARStock";
		logic.gameObject.AddComponent<Attachment_SubstituteMesh>();
		logic.gameObject.AddComponent<Attachment_StockHinge>().rotationAngleMultiplier = 300f;
		Touchable(logic.gameObject, new Vector3(0.06f, 0.2f, 0.25f));
		return logic.gameObject;
	}

	// The stock's mesh with the markers of its two ends, the weapon end first.
	static GameObject StockMesh()
	{
		GameObject mesh = new GameObject("S_ARStock");
		new GameObject("Z_AttachStart").transform.parent = mesh.transform;
		Transform end = new GameObject("Z_AttachEnd").transform;
		end.parent = mesh.transform;
		end.localPosition = new Vector3(0f, 0f, 0.25f);
		return mesh;
	}

	// The under-barrel launcher, whose barrel a swipe slides open and shut in four clicked steps.
	static GameObject Launcher()
	{
		Attachment_AnimationScrub scrub = Attachment("M203", AttachmentConnectionType.Picatinny).gameObject.AddComponent<Attachment_AnimationScrub>();
		scrub.animatedObjectName = "M203_Barrel";
		scrub.frameCount = 4;
		scrub.swipeResistance = 0.02f;
		scrub.clickSound = new AudioClip { name = "M203_Click", length = 0.1f };
		Touchable(scrub.gameObject, new Vector3(0.06f, 0.06f, 0.2f));
		Animation barrel = new GameObject("M203_Barrel").AddComponent<Animation>();
		barrel.transform.parent = scrub.transform;
		barrel.clip = new AnimationClip { name = "M203_Open", length = 0.4f };
		barrel.AddClip(barrel.clip, barrel.clip.name);
		return scrub.gameObject;
	}
}

// The tutorial's parts, which the unwritten Init scene and assets hold: the tutorial handler's steps (TutorialEvent components, one a step, in the scene's order), the menu controls the tutorial points at or covers (TutorialDisable) (the welcome's range plays on the Practice ladder's multi-target set, host/ZombieRange.cs).
// The steps: 0 the welcome and its range (TutorialAiming); 1 to 7 rounds to play (from stage 4 the
// showcase takes its gestures, TUTPROGRESS_SIM); 8 the first upgrade, the ammunition
// (TutorialUpgrades); 9 the upgraded retry (TutorialUpgraded), a round; 10 accuracy training
// (TutorialCapacity); 11 a round; 12 the capacity offer (TutorialAccuracy); 13 to 21 rounds (the
// results' Next glows until stage 18); 22 the Allied update's free weapon (TutorialAlliedWeapon,
// the handler's alliedTutorialStartPoint); 23 the daily trials (TutorialEnd); 24 the end with the
// cash bonus (TutorialComplete). A round's step is a plain TutorialEvent: it has no part of its
// own, and the end of a round completes it. The showcase's Next button is covered until the
// upgraded retry (stage 9), the results' challenge button (TutorialChallengeCover) until the
// tutorial is over. The upgrades screen's cash button is a written control (a part,
// Engine.PrefabParts): a lookup by its name finds it only while it shows, with only the highlight
// put on it.
using UnityEngine;

public static class Tutorial
{
	// The handler's steps, each a component on its own child of the handler
	public static TutorialEvent[] Steps(Transform handler)
	{
		TutorialEvent[] steps = new TutorialEvent[25];
		for (int i = 0; i < steps.Length; i++)
		{
			GameObject step = new GameObject("Step_" + i);
			step.transform.parent = handler;
			switch (i)
			{
				case 0: steps[i] = step.AddComponent<TutorialAiming>(); break;
				case 8: steps[i] = step.AddComponent<TutorialUpgrades>(); break;
				case 9: steps[i] = step.AddComponent<TutorialUpgraded>(); break;
				case 10: steps[i] = step.AddComponent<TutorialCapacity>(); break;
				case 12: steps[i] = step.AddComponent<TutorialAccuracy>(); break;
				case 22: steps[i] = step.AddComponent<TutorialAlliedWeapon>(); break;
				case 23: steps[i] = step.AddComponent<TutorialEnd>(); break;
				case 24: steps[i] = step.AddComponent<TutorialComplete>(); break;
				default: steps[i] = step.AddComponent<TutorialEvent>(); break;
			}
		}
		return steps;
	}

	// The menu's controls the tutorial uses, with their colliders
	public static void Controls()
	{
		Engine.PrefabParts.Add("Button_BuyWithCash");
		GameObject buy = new GameObject("Button_BuyWithCash", typeof(UIButton));
		buy.transform.parent = GameObject.Find("UI-Master/SimpleUpgradesUI/SU_PurchaseButtons/SimpleUgradesCash").transform;
		buy.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.1f, 0f);
		Cover<TutorialDisable>("UI-Master/MenuUI/ShowcasePanel/BtnStandNxt/Button_Next", 9);
		Cover<TutorialChallengeCover>("UI-Master/RangeUI-AnimatedResults/ANR_Container/ANR_Container_Buttons/ANR_BTNPanel/BtnStandChallenge/Button_MyWep", 25);
	}

	static void Cover<T>(string path, int disableBeforeStep) where T : TutorialDisable
	{
		GameObject control = GameObject.Find(path);
		control.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.1f, 0f);
		control.AddComponent<T>().disableBeforeStep = disableBeforeStep;
	}
}

// The dealer's showroom, which the unwritten assets hold as the "Dealer/Dealer" prefab: the
// dealer's manager and its touch input, the weapon case (its collider tagged WeaponCollider, the
// mount the case's weapon is put on) and the camera on its tilting pivot two metres in front of
// the case, with its own sound listener. The weapons shown in the case (Dealer/Weapons/<name>)
// are the unwritten models, blank here. DealerCamera is a prefab part (Engine.PrefabParts), so
// no dealer finds none.
using UnityEngine;

public static class Dealer
{
	public static void Supply()
	{
		Engine.PrefabParts.Add("DealerCamera");
		Resources.Supply("Dealer/Dealer", Showroom);
	}

	// The case is 1.6 m wide and 0.6 m high; in the camera's 40 degree view it covers the screen
	// from x 216 to 920 and y 188 to 452 (1136 x 640)
	static GameObject Showroom()
	{
		GameObject dealer = new GameObject("Dealer");
		DealerManager manager = dealer.AddComponent<DealerManager>();
		dealer.AddComponent<DealerInputManager>();
		GameObject weaponCase = new GameObject("WeaponCase") { tag = "WeaponCollider" };
		weaponCase.transform.parent = dealer.transform;
		weaponCase.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.6f, 0.3f);
		new GameObject("WeaponMount").transform.parent = weaponCase.transform;
		Transform pivot = new GameObject("CameraTarget").transform;
		pivot.parent = dealer.transform;
		pivot.localPosition = new Vector3(0f, 0f, -2f);
		GameObject camera = new GameObject("DealerCamera", typeof(Camera), typeof(AudioListener));
		camera.transform.parent = pivot;
		camera.transform.localPosition = Vector3.zero;
		camera.GetComponent<Camera>().fieldOfView = manager.windowedFOV;
		return dealer;
	}
}

using UnityEngine;

/// <summary>
/// The charging handle of the Vector (on C_VectorHandle); Vector_BoltRelease sends the bolt home
/// through it.
/// </summary>
[System.Serializable]
public class Vector_SlideLogic : MonoBehaviour {
	// The handle runs home from the back, and the bolt chambers the next round
	public virtual void ReturnBolt () {
		SimWeaponManager weapon = (SimWeaponManager) GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager));
		weapon.AnimateLerpSlideReturn(1f);
		weapon.slideClass.logicController.OnBoltReturn();
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// The slide or bolt of the simulated weapon (under Z_SlideRoot): dragging it back and letting it
/// run home, the slide release, and the bolt callbacks of the charge animation.
/// </summary>
[System.Serializable]
public class LogicSlide : MonoBehaviour {
	// Called every frame of a press on C_Slide or C_SlideRelease, with the name of the trigger hit
	public virtual void HandleDown (string triggerHit) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual IEnumerator HandleRelease () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void ForceSlidePosition (SlidePosition newPosition) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void HandleSlideRelease () {
		throw new System.NotImplementedException("simulator");
	}

	// The charge animation has pulled the bolt fully back
	public virtual void OnBoltExtend () {
		throw new System.NotImplementedException("simulator");
	}

	// The charge animation has let the bolt return
	public virtual void OnBoltReturn () {
		throw new System.NotImplementedException("simulator");
	}
}

using UnityEngine;

/// <summary>
/// The charging handle of the Vector (on C_VectorHandle); Vector_BoltRelease sends the bolt home
/// through it.
/// </summary>
[System.Serializable]
public class Vector_SlideLogic : MonoBehaviour {
	public virtual void ReturnBolt () {
		throw new System.NotImplementedException("simulator");
	}
}

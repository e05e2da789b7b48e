/*
 * Each frame copies the target's world position onto this object and, when faceForward is set, its
 * forward direction too.
 */
using UnityEngine;

[System.Serializable]
public class FollowTransform: MonoBehaviour {
			public Transform targetTransform;
			public bool faceForward = false;
			private Transform thisTransform;

	 public	void  Start (){
	thisTransform = transform;
}

	 public	void  Update (){
	thisTransform.position = targetTransform.position;
	if(faceForward) thisTransform.forward = targetTransform.forward;
}
	}

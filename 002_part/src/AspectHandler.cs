using UnityEngine;

// Based on device aspect ratios we can add edge markers (images as plane gos) to support an UI layer edge if required. This means the camera can remain fixed on the focused center piece.
[System.Serializable]
public class AspectHandler : MonoBehaviour 
{
	// Object to position at left and right spatial edges based on camera scaling behaviour
	public GameObject[] edgeObjects;
	
}

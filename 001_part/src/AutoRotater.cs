/*
 * Spins the object each frame by rotationMultiplier degrees per second about its local axes.
 */
using UnityEngine;

public class AutoRotater : MonoBehaviour {
	
	public Vector3 rotationMultiplier;

	void Update () 
	{
		transform.Rotate(rotationMultiplier * Time.deltaTime);
	}
}

/*
 * Spins the object continuously about rotationAxis in its own local space at speed degrees per
 * second; the length of the axis also scales the rate.
 */
using UnityEngine;

public class Motor_Rotator : MonoBehaviour
{

	public Vector3 rotationAxis = Vector3.forward;
	public float speed = 5;

	// Update is called once per frame
	void Update() 
	{
		transform.Rotate(rotationAxis * speed * Time.deltaTime, Space.Self);
	}
	
	private void SetRotationSpeed(float newSpeed)
	{
		speed = newSpeed;
	}
	
	private float GetRotationSpeed()
	{
		return speed;
	}
	
	private void SetAxisOfRotation(Vector3 newAxis)
	{
		rotationAxis = newAxis;
	}
	
	private Vector3 GetRotationAxis()
	{
		return rotationAxis;
	}
	
}

/*
 * Swings the object back and forth about rotationAxis between two angle limits, measured from its
 * starting local rotation. Update moves a tracked angle by currentSpeed. At a limit it reflects
 * the angle, parks it for reversalDelay seconds, or stops it. It then writes the starting angles
 * plus the axis times that angle.
 */
using UnityEngine;

public class Motor_RotateSpecial : MonoBehaviour {
	
	private float currentSpeed;
	private float currentAngle;
	private Vector3 startingLocalEulerAngles;
	
	public bool endless = true;
	public Vector3 rotationAxis = Vector3.forward;
	public float speed = 25f;
	public bool pingPong = true;
	public float rotationLimit_positive = 30;
	public float rotationLimit_negative = -30;
	public bool smoothReversal = false;
	public float reversalDelay = 0;
	private float delayCountdown;


	// Use this for initialization
	void Start()
	{
		startingLocalEulerAngles = transform.localEulerAngles;
		currentAngle = 0;
		currentSpeed = speed;
		delayCountdown = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(delayCountdown > 0)
		{
			delayCountdown -= Time.deltaTime;
			
			if(delayCountdown < 0)
			{
				// Exact comparison works because the limit branches set currentAngle to the limit
				// itself before starting a delay.
				if(currentAngle == rotationLimit_positive)
				{
					currentSpeed = -speed;
				}
				
				else
				{
					currentSpeed = speed;
				}
			}
		}
		
		currentAngle += currentSpeed * Time.deltaTime;

		if(currentAngle > rotationLimit_positive)
		{
			if(pingPong)
			{
				// With endless off and speed 25, the angle climbs to +30, bounces, and is then
				// parked at -30 by the matching branch below; a negative speed runs the mirror
				// path.
				if(!endless && speed < 0)
				{
					currentAngle = rotationLimit_positive;
					currentSpeed = 0;
				}
				
				else if(reversalDelay > 0)
				{
					currentAngle = rotationLimit_positive;
					currentSpeed= 0;
					delayCountdown = reversalDelay;
				}
				
				else
				{
					// Reflects the overshoot back inside the range: limit 30 and angle 32 give 28.
					currentAngle = rotationLimit_positive - (currentAngle - rotationLimit_positive);
					currentSpeed = -currentSpeed;
				}
				
				
			}
			else if(!endless)
			{
				currentAngle = rotationLimit_positive;
				currentSpeed = 0;
			}
		}
		
		else if(currentAngle < rotationLimit_negative)
		{
			if(pingPong)
			{
				if(!endless && speed > 0)
				{
					currentAngle = rotationLimit_negative;
					currentSpeed = 0;
				}
				
				else if(reversalDelay > 0)
				{
					currentAngle = rotationLimit_negative;
					currentSpeed= 0;
					delayCountdown = reversalDelay;	
				}
				
				else
				{
					currentAngle = rotationLimit_negative - (currentAngle - rotationLimit_negative);
					currentSpeed = -currentSpeed;
				}
				
				
			}
			else if(!endless)
			{
				currentAngle = rotationLimit_negative;
				currentSpeed = 0;
			}
		}
		
		transform.localEulerAngles = startingLocalEulerAngles + (rotationAxis * currentAngle);
	}
	
	/// <summary>
	/// Editing speed has no effect on an ongoing swing, because speed is copied into currentSpeed
	/// only in Start and when a delay ends.
	/// </summary>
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
	
	private void ReverseDirection()
	{
		currentSpeed = -currentSpeed;
	}
}

/*
 * Slides the object back and forth along slideAxis, between its starting local position and
 * maxDistance from it. Update advances a tracked distance by currentSpeed and bounces or pauses at
 * either end. It then turns the distance into an offset from the starting local position.
 */
using UnityEngine;

public class Motor_Slider : MonoBehaviour {

	
	private float currentSpeed = 1f;
	private float currentDistance;
	private Vector3 startPos = Vector3.zero;
	public Vector3 slideAxis = Vector3.forward;
	public float maxSpeed = 1;
	public float startingDistance = 0;
	public float maxDistance = 5;
	public bool smoothReversal;
	public float reversalDelay;
	private float delayCountdown;
	
	// Use this for initialization
	void Start ()
	{
		startPos = transform.localPosition;	
		currentSpeed = maxSpeed;
		currentDistance = startingDistance;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(delayCountdown > 0)
		{
			delayCountdown -= Time.deltaTime;
			
			if(delayCountdown < 0)
			{
				// A paused slider rests at exactly 0 or maxDistance, so 0 means it is waiting at
				// the start and should head outward.
				if(currentDistance == 0)
				{
					currentSpeed = maxSpeed;
				}
				
				else
				{
					currentSpeed = -maxSpeed;
				}
			}
		}
		
		currentDistance += currentSpeed * Time.deltaTime;
		
		if(currentDistance > maxDistance)
		{
			if(reversalDelay > 0)
			{
				currentDistance = maxDistance;
				currentSpeed= 0;
				delayCountdown = reversalDelay;
			}
			
			else
			{
				// Overshoot is reflected: maxDistance 5 and distance 5.2 become 4.8; at the other
				// end, -0.3 becomes 0.3.
				currentDistance = maxDistance - (currentDistance - maxDistance);
				currentSpeed = -maxSpeed;
			}
		}
		
		else if(currentDistance < 0)
		{
			if(reversalDelay > 0)
			{
				currentDistance = 0;
				currentSpeed= 0;
				delayCountdown = reversalDelay;
			}
			
			else
			{
				currentDistance = 0-currentDistance;
				currentSpeed = maxSpeed;
			}
		}
		
		// slideAxis is read in the object's own space, turned into world space, then into the
		// parent's space so it matches localPosition; the object therefore needs a parent.
		transform.localPosition = startPos + (transform.parent.InverseTransformDirection(transform.TransformDirection(slideAxis)) * currentDistance);
	}
	
	private void SetSlideAxis(Vector3 newAxis)
	{
		slideAxis = newAxis;
	}
	
	private Vector3 GetSlideAxis()
	{
		return slideAxis;
	}
	
	/// <summary>
	/// A new max speed takes effect at the next bounce or at the end of a delay, when currentSpeed
	/// is reset from maxSpeed.
	/// </summary>
	private void SetMaxSlideSpeed(float newSpeed)
	{
		maxSpeed = newSpeed;
	}
	
	private float GetMaxSlideSpeed()
	{
		return maxSpeed;
	}
	
	private void SetMaxSlideDistance(float newDistance)
	{
		maxDistance = newDistance;
	}
	
	private float GetMaxSlideDistance()
	{
		return maxDistance;
	}
	
	private void SetStartingSlideDistance(float newDistance)
	{
		startingDistance = newDistance;
	}
	
	private float GetStartingSlideDistance()
	{
		return startingDistance;
	}
	
	private void SetReversal(bool smooth)
	{
		smoothReversal = smooth;
	}
	
	private bool GetReversal()
	{
		return smoothReversal;
	}
	
	private void SetReversalDelay(float newDelay)
	{
		reversalDelay = newDelay;
	}
	
	private float GetReversalDelay()
	{
		return reversalDelay;
	}
	
	void OnDrawGizmos()
	{
		
		
		Gizmos.color = Color.cyan;
		// Draws the full travel from the current world position along the transformed axis.
		Gizmos.DrawLine(transform.position, transform.position + (transform.TransformDirection(slideAxis)*maxDistance) );
		
	}
}

/*
 * Moves its object's local position, or its local Euler angles, along motionAxis by an offset that
 * Update advances at speed between a negative and a positive limit. Start records the starting
 * pose, mirrors a negative speed into a positive one and applies startingOffset; nothing moves
 * until Go or GoAgain is called. At each limit, pingPong, endless, repeat and the delay fields
 * decide whether the motor reflects, pauses, parks or runs on, and smoothReversal eases the mapped
 * position with a cosine.
 */
using UnityEngine;

[System.Serializable]
public class SideshowMechanismMotor : MonoBehaviour
{
	public bool translateInsteadOfRotate;
	public bool startOnSpawn;
	public bool endless;
	public bool pingPong;
	public bool smoothReversal;
	public bool repeat;
	public Vector3 motionAxis;
	public float speed;
	public float motionLimit_positive;
	public float motionLimit_negative;
	public float reversalDelay;
	public float delayAtPositiveLimit;
	public float delayAtNegativeLimit;
	public float startingDelay;
	public float startingOffset;
	public bool enableDebugLogging;
	/// <summary>
	/// Cleared only by Stop; while false, Update returns at once, so delays do not count down
	/// either.
	/// </summary>
	private bool isGoing;
	private float currentSpeed;
	/// <summary>
	/// Un-eased offset from startingCoordinates along the axis; every limit check and reflection
	/// uses this value.
	/// </summary>
	private float currentOffset;
	private float currentMotionLimit_positive;
	private float currentMotionLimit_negative;
	private Vector3 startingCoordinates;
	private float delayCountdown;
	private Coroutine motionCoroutine;
	private bool hasRunOnce;
	
	public SideshowMechanismMotor()
	{
		this.endless = true;
		this.pingPong = true;
		this.motionAxis = Vector3.forward;
		this.speed = 25f;
		this.motionLimit_positive = 30f;
		this.motionLimit_negative = - 30f;
	}

	public virtual void Start()
	{
		// initialise values
		if(translateInsteadOfRotate)
		{
			startingCoordinates = transform.localPosition;
		}
		else
		{
			startingCoordinates = transform.localEulerAngles;
		}
		currentOffset = startingOffset;
		hasRunOnce = false;
		// A negative speed is mirrored: limits 40 and -10 become 10 and -40 on the negated axis,
		// which is the same span, and the two limit delays swap.
		if(speed < 0)
		{
			if(translateInsteadOfRotate)
				startingCoordinates += motionAxis * currentMotionLimit_positive;
			float temp = motionLimit_positive;
			motionLimit_positive = -motionLimit_negative;
			motionLimit_negative = -temp;
			temp = delayAtPositiveLimit;
			delayAtPositiveLimit = delayAtNegativeLimit;
			delayAtNegativeLimit = temp;
			motionAxis *= -1;
			speed = -speed;
		}
		currentMotionLimit_positive = motionLimit_positive;
		currentMotionLimit_negative = motionLimit_negative;
		// The starting delay counts down only once Go has been called.
		delayCountdown = startingDelay;
		if(translateInsteadOfRotate)
		{
			// The axis is read in the object's own local frame and converted into its parent's
			// frame, so the object needs a parent.
			transform.localPosition = startingCoordinates + transform.parent.InverseTransformDirection(transform.TransformDirection(motionAxis)) * startingOffset;
		}
		else
		{
			transform.localEulerAngles = startingCoordinates + motionAxis * startingOffset;
		}
		if(startOnSpawn)
			Go();
	}

	public virtual void Update()
	{
		if(!isGoing)return;
		
		float timeElapsed = Time.deltaTime;
		// handle delay
		if(delayCountdown > 0)
		{
			currentSpeed = 0;
			delayCountdown -= Time.deltaTime;
			if(delayCountdown < 0)
			{
				// Frame time left after the pause ends is still used: a 0.05 s frame with 0.02 s
				// remaining moves the motor for 0.03 s.
				timeElapsed = 0 - delayCountdown;
				delayCountdown = 0;
				if(startingDelay > 0)
				{
					startingDelay = 0;
					currentSpeed = speed;
				}
				else if(pingPong)
				{
					if(currentOffset == motionLimit_positive)
						currentSpeed = -speed;
					else currentSpeed = speed;
				}
				else if(repeat)
				{
					currentSpeed = speed;
					// With repeat, the end of the pause begins another run, with limits moved on
					// by GoAgain.
					GoAgain();
				}
			}
		}
		// move
		currentOffset += currentSpeed * timeElapsed;
		// determine new direction or zero speed
		if(currentSpeed > 0 && currentOffset > currentMotionLimit_positive)
		{
			if(pingPong)
			{
				if(!endless && !(speed >= 0))
				{
					currentOffset = currentMotionLimit_positive;
					currentSpeed = 0;
				}
				else if(delayAtPositiveLimit > 0)
				{
					currentOffset = currentMotionLimit_positive;
					currentSpeed = 0;
					delayCountdown = delayAtPositiveLimit;
				}
				else if(reversalDelay > 0)
				{
					currentOffset = currentMotionLimit_positive;
					currentSpeed = 0;
					delayCountdown = reversalDelay;
				}
				else
				{
					
					// Overshoot is reflected back off the limit: limit 30 and offset 32 give 28,
					// now moving down.
					currentOffset = currentMotionLimit_positive - (currentOffset - currentMotionLimit_positive);
					currentSpeed = -speed;
				}
			}
			else if(!endless)
			{
				// Without endless, the motor parks at the limit with zero speed, though isGoing
				// stays true.
				currentOffset = currentMotionLimit_positive;
				currentSpeed = 0;
			}
			else if(repeat)
			{
				// With repeat but no delay set, nothing changes here and the offset runs on past
				// the limit.
				if(delayAtPositiveLimit > 0)
				{
					currentOffset = currentMotionLimit_positive;
					currentSpeed = 0;
					delayCountdown = delayAtPositiveLimit;
				}
				else if(reversalDelay > 0)
				{
					currentOffset = currentMotionLimit_positive;
					currentSpeed = 0;
					delayCountdown = reversalDelay;
				}
			}
		}
		else
			if(currentSpeed < 0 && currentOffset < currentMotionLimit_negative)
		{
			if(pingPong)
			{
				if(!endless && !(speed <= 0))
				{
					currentOffset = currentMotionLimit_negative;
					currentSpeed = 0;
				}
				else if(delayAtNegativeLimit > 0)
				{
					currentOffset = currentMotionLimit_negative;
					currentSpeed = 0;
					delayCountdown = delayAtNegativeLimit;
				}
				else if(reversalDelay > 0)
				{
					currentOffset = currentMotionLimit_negative;
					currentSpeed = 0;
					delayCountdown = reversalDelay;
				}
				else
				{
					currentOffset = currentMotionLimit_negative - (currentOffset - currentMotionLimit_negative);
					currentSpeed = speed;
				}
			}
			else if(!endless)
			{
				currentOffset = currentMotionLimit_negative;
				currentSpeed = 0;
			}
			else if(repeat)
			{
				if(delayAtNegativeLimit > 0)
				{
					currentOffset = currentMotionLimit_negative;
					currentSpeed = 0;
					delayCountdown = delayAtNegativeLimit;
				}
				else if(reversalDelay > 0)
				{
					currentOffset = currentMotionLimit_negative;
					currentSpeed = 0;
					delayCountdown = reversalDelay;
				}
			}
		}
		float position = currentOffset;
		// smooth motion
		if(pingPong && smoothReversal && (currentMotionLimit_positive - currentMotionLimit_negative) != 0)
		{
			// Example with limits -30 and 30: offset 15 gives 0.75 here and an eased position of
			// about 21.2, while offset 0 stays at 0.
			float normalisedOffset = (currentOffset - currentMotionLimit_negative) / (currentMotionLimit_positive - currentMotionLimit_negative);
			// A cosine ease across the range, so speed falls to zero at each limit; each limit
			// gives its own position.
			position = (1 - Mathf.Cos(normalisedOffset * Mathf.PI)) * 0.5f * (currentMotionLimit_positive - currentMotionLimit_negative) + currentMotionLimit_negative;
			if(enableDebugLogging)
				print("   normalisedOffset: " + normalisedOffset + "   smoothedOffset: " + position);
		}
		if(translateInsteadOfRotate)
		{
			transform.localPosition = startingCoordinates + transform.parent.InverseTransformDirection(transform.TransformDirection(motionAxis)) * position;
		}
		else
		{
			transform.localEulerAngles = startingCoordinates + motionAxis * position;
		}
	}

	/// <summary>
	/// Only the stored speed changes; the current motion keeps its speed until something reads
	/// speed again.
	/// </summary>
	public virtual void SetSpeed(float newSpeed)
	{
		speed = newSpeed;
	}

	public virtual void Go()
	{
		currentSpeed = speed;
		isGoing = true;
		hasRunOnce = true;
	}

	public virtual void Stop()
	{
		// Freezes the offset where it is; a later Go resumes from there at speed.
		isGoing = false;
	}

	public virtual void Reverse()
	{
		currentSpeed = - currentSpeed;
	}

	public virtual void GoAgain()
	{
		if(hasRunOnce)
		{
			if(speed > 0)
			{
				// Both limits move on by the distance from startingOffset to the limit in the
				// direction of speed: limits -30 and 30 with offset 0 become 0 and 60.
				currentMotionLimit_positive = currentMotionLimit_positive + (motionLimit_positive - startingOffset);
				currentMotionLimit_negative = currentMotionLimit_negative + (motionLimit_positive - startingOffset);
			}
			else if(speed < 0)
			{
				currentMotionLimit_positive = currentMotionLimit_positive + (motionLimit_negative - startingOffset);
				currentMotionLimit_negative = currentMotionLimit_negative + (motionLimit_negative - startingOffset);
			}
			currentSpeed = speed;
			isGoing = true;
		}
		else
			Go();
	}

	public virtual void OnDrawGizmos()
	{
		// Draws a cyan line along the world motion axis, as long as the span between the public
		// limits.
		if(translateInsteadOfRotate)
		{
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(transform.position + transform.TransformDirection(motionAxis) * (currentOffset - motionLimit_negative), transform.position + transform.TransformDirection(motionAxis) * (currentOffset - motionLimit_positive));
		}
	}
}

/*
 * Steps a named GameObject's default animation clip forward or backward by a fixed time slice in
 * response to swipes, treating the clip as frameCount equal steps. InitAttachment must run first,
 * and only in Simulator or Menu mode, to find the object, freeze the clip's speed and look up the
 * SimManager. HandleDown asks SimManager whether a swipe happened and passes its direction to
 * AdjustAnimation. Position is kept between calls in pastTime and currentIndex.
 */
using UnityEngine;

[System.Serializable]
public class Attachment_AnimationScrub : MonoBehaviour {

	private SimManager simManager;
	public string animatedObjectName;   //the Unity GameObject whose animation is scrubbed
	private GameObject animatedObject;
	public int frameCount;
	public float swipeResistance = 0.1f;
	public Direction forwardDirection = Direction.Right;
	public Direction backwardsDirection = Direction.Left;
	public AudioClip clickSound;
	public Transform colliderParent;
	
	// PRIVATE
	private string animationName;
	private float frameGradiation;
	private float pastTime;
	private int currentIndex; 
	
	public virtual void InitAttachment()
	{

		if(GlobalControl.CURRENTGAMEMODE == GameMode.Simulator || GlobalControl.CURRENTGAMEMODE == GameMode.Menu)
		{
			animatedObject = GameObject.Find(animatedObjectName);

			//Transform data found in editor may be overwritten by animation
			if(colliderParent)
				gameObject.transform.parent = colliderParent;
			
			animationName =  animatedObject.animation.clip.name;
			// Each step is the clip length divided by frameCount; a 2-second clip with frameCount
			// 8 steps 0.25 s.
			frameGradiation = animatedObject.animation[animationName].length / frameCount;
			// With speed zero the clip never advances by itself, so its time changes only through
			// AdjustAnimation.
			animatedObject.animation[animationName].speed = 0;
			gameObject.name = "C_Attachment";
			simManager = (SimManager) GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimManager));
		}	
	}
	
	
	public virtual void HandleDown()
	{
		Direction directionSwiped = Direction.None;
		
		bool makeAdjustments = false;

		// Forward is tested first, so when both directions pass, forward wins.
		if(simManager.TestForSwipe(swipeResistance, forwardDirection))
		{
			 makeAdjustments = true;
			 directionSwiped = forwardDirection;
		}
		else if(simManager.TestForSwipe(swipeResistance, backwardsDirection))
		{
			makeAdjustments = true;
			directionSwiped = backwardsDirection;
		}	
	
		//play animation
		if(makeAdjustments)
		{
			makeAdjustments = false;
			simManager.LockInput(true);
		
			AdjustAnimation(directionSwiped);
		
			simManager.LockInput(false);
		
		
			simManager.RecacheInitialHitPoint();
		}
		
	}

	public virtual void AdjustAnimation(Direction directionSwiped)
	{
		bool stepRefused = false;

		// Stop at the end of the previous call rewinds the clip, so the saved time is restored
		// before stepping.
		animatedObject.animation[animationName].time = pastTime;
		
		if( directionSwiped == backwardsDirection)
		{
			if( (currentIndex-1) >= 0 )
			{
				animatedObject.animation[animationName].time -= frameGradiation; 
				currentIndex--;
			}
			else
				stepRefused = true;
		}	
		else if(directionSwiped == forwardDirection)
		{
			// currentIndex runs from 0 to frameCount inclusive, so frameCount steps span the whole
			// clip.
			if( (currentIndex+1) <= frameCount )
			{
				animatedObject.animation[animationName].time += frameGradiation; 
				currentIndex++;
			}
			else
				stepRefused = true;
		}
		
		// stepRefused is true when a step was refused at either end; nothing is
		// sampled then.
		if(!stepRefused)
		{
			pastTime = animatedObject.animation[animationName].time;
			animatedObject.animation.Play();
			animatedObject.animation.Sample();
		
			// Clicks on odd indices and at both ends; with frameCount 4, indices 0, 1, 3 and 4
			// click and 2 is silent.
			if(currentIndex % 2 != 0 || currentIndex == 0 || currentIndex == frameCount)
				simManager.PlaySound(clickSound);

			animatedObject.animation.Stop();
		}
	}
}

/*
 * Moves a SpriteText across both axes while fading it out, then destroys its own GameObject. An
 * Init overload must run first, because Update does nothing until then. The shorter overloads
 * supply defaults: a 1.5 second life, a 0.5 upward speed, and no sideways motion or acceleration.
 * Each of them ends in the seven-argument form.
 */
using UnityEngine;

[System.Serializable]
public class RangeScoreText : MonoBehaviour {

	private float scrollAcceleration;
	private float scrollVelocity = 0.5f;
	
	private float scrollAccelerationX;
	private float scrollVelocityX = 0.5f;
	
	private float scrollDuration = 1.5f;
	
	private bool isInit = false;
	
	private float currentAlpha;
	
	public virtual void Init (string useText, float useDura, float useVel, float useAccel, float useVelX, float useAccelX, Color colour)
	{
		((SpriteText) GetComponent(typeof(SpriteText))).Color = colour;
		
		currentAlpha = 1f;
		scrollAcceleration = useAccel;
		scrollVelocity = useVel;
		scrollDuration = useDura;
		
		scrollAccelerationX = useAccelX;
		scrollVelocityX = useVelX;
		
		((SpriteText) GetComponent(typeof(SpriteText))).Text = useText;
		isInit = true;
	}
	public virtual void Init (string useText, float useDura, float useVel, float useAccel, float useVelX, float useAccelX)
	{
		Init(useText,useDura,useVel,useAccel,useVelX,useAccelX, Color.white);
	}
	/// <summary>
	/// Mind the order: this overload takes velocity before duration, while the full form takes
	/// duration before velocity.
	/// </summary>
	public virtual void Init (string useText, float useVel, float useDura)
	{
		Init(useText, useDura, useVel, 0f,0f,0f);
	}
	
	public virtual void Init (string useText)
	{
		Init(useText, 0.5f, 1.5f);
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(isInit)
		{
			if(currentAlpha > 0f)
			{
				scrollVelocity += scrollAcceleration * Time.deltaTime;
				scrollVelocityX += scrollAccelerationX * Time.deltaTime;
				transform.position = new Vector3(transform.position.x, (transform.position.y + (scrollVelocity * Time.deltaTime)), transform.position.z);
				transform.position = new Vector3((transform.position.x + (scrollVelocityX * Time.deltaTime)), transform.position.y , transform.position.z);
				
				// Alpha falls linearly and reaches zero after scrollDuration seconds; at the
				// default 1.5 and 60 frames a second, it drops about 0.011 per frame over roughly
				// 90 frames.
				currentAlpha = currentAlpha - (Time.deltaTime / scrollDuration);
				
				Color tempColor = ((SpriteText) GetComponent(typeof(SpriteText))).Color;
				tempColor.a = currentAlpha;
				((SpriteText) GetComponent(typeof(SpriteText))).Color = tempColor;
			}
			else
			{
				Destroy(transform.gameObject);
			}
			
		}
	}
	
	public virtual void Main ()
	{
	}
}

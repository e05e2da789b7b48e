/*
 * Tints the button red and stretches the object vertically, then fades it out and destroys it.
 * Awake starts the Init coroutine, which sets the flags that Update reads. Update first grows the
 * height for a quarter second, then lowers alpha from 1 to 0 over scrollDuration seconds before
 * destroying the game object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeScratch : MonoBehaviour
{
	private float scrollDuration;

	private float scaleSpeed;

	public UIButton scratchObject;

	private bool isInit;

	private bool isScale;

	private float currentAlpha;

	public FadeScratch()
	{
		this.scrollDuration = 1.5f;
		this.scaleSpeed = 0.25f;
	}

	public virtual void Awake()
	{
		base.StartCoroutine(this.Init(1.5f));
	}

	public virtual IEnumerator Init(float useDura)
	{
		((SpriteRoot)this.scratchObject).Color = Color.red;
		this.currentAlpha = 1f;
		// Replaces the 1.5 set in the constructor.
		this.scrollDuration = useDura;
		this.isScale = true;
		yield return new WaitForSeconds(0.25f);
		this.isScale = false;
		this.isInit = true;
	}

	public virtual void Update()
	{
		if (this.isScale && base.transform.localScale.y < 2.5f)
		{
			// Grows 4 units per second when scaleSpeed is 0.25. The 2.5 cap is checked before each
			// step, so the last step can overshoot slightly.
			float newHeight = base.transform.localScale.y + Time.deltaTime / this.scaleSpeed;
			Vector3 scale = base.transform.localScale;
			scale.y = newHeight;
			base.transform.localScale = scale;
		}
		if (this.isInit)
		{
			if (this.currentAlpha > 0f)
			{
				// With a duration of 1.5, alpha drops about 0.67 per second.
				this.currentAlpha = this.currentAlpha - Time.deltaTime / this.scrollDuration;
				Color color = ((SpriteRoot)this.scratchObject).Color;
				color.a = this.currentAlpha;
				((SpriteRoot)this.scratchObject).Color = color;
			}
			else
			{
				UnityEngine.Object.Destroy(base.transform.gameObject);
			}
		}
	}
}

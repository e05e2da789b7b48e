/*
 * Removes an object on Awake according to GlobalControl.RENDERQUALITY. When desiredLevel is at
 * least that value, it destroys the object, deactivates it, or hides its renderer, as actionToTake
 * selects.
 */
using System;
using UnityEngine;

[Serializable]
public class PerformanceGimper : MonoBehaviour
{
	private int deviceLevel;
	
	public int desiredLevel;
	
	public GimpAction actionToTake;
	
	public PerformanceGimper()
	{
		this.deviceLevel = 3;
		this.desiredLevel = 20;
	}
	
	public virtual void Awake()
	{
		this.deviceLevel = GlobalControl.RENDERQUALITY;
		this.Gimp();
	}
	
	public virtual void Gimp()
	{
		// With quality 3 and the default desiredLevel of 20, the action runs.
		if (this.desiredLevel < this.deviceLevel)
		{
			return;
		}
		if (this.actionToTake == GimpAction.destroy)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (this.actionToTake == GimpAction.disable)
		{
			base.gameObject.SetActive(false);
		}
		if (this.actionToTake == GimpAction.deactivateRenderer)
		{
			// An object without a renderer is deactivated instead.
			if (!base.renderer)
			{
				base.gameObject.SetActive(false);
			}
			else
			{
				base.renderer.enabled = false;
			}
		}
	}
}

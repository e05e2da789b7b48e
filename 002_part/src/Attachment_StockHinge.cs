/*
 * Lets the player drag a stock attachment in the simulator. InitAttachment finds the hinge, the
 * stock and their limit markers under the stock root, parents this object to the moving part and
 * centres the stock. Each HandleDown call then slides the stock along x and, when hinged, turns
 * the hinge about z, both clamped to those limits. InitAttachment must run first, in Simulator or
 * Menu mode, because HandleDown uses the transforms it finds. The drag start is captured once per
 * press through the shared SimManager.OFFSETDONE flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Attachment_StockHinge : MonoBehaviour
{
	public bool hinged = true;

	private SimManager simManager;

	private Transform hinge;

	private Transform stock;

	private float stockResetPos;

	private float stockMaxPos;

	public float rotationAngleMultiplier;

	private float hingeResetRot;

	private float hingeMaxRot;

	private float rotationPrevious;

	private Vector2 touchOffset;

	public virtual void InitAttachment()
	{
		if (GlobalControl.CURRENTGAMEMODE == GameMode.Simulator || GlobalControl.CURRENTGAMEMODE == GameMode.Menu)
		{
			simManager = (SimManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimManager));
			foreach (Transform item in GameObject.Find("Z_StockRoot").transform)
			{
				string name = item.name;
				if (name == "Z_Hinge")
				{
					hinge = item;
					hingeMaxRot = hinge.eulerAngles.z;
					base.gameObject.transform.parent = item;
					foreach (Transform hingeChild in item)
					{
						string hingeChildName = hingeChild.name;
						if (hingeChildName == "Z_Slide")
						{
							stock = hingeChild;
						}
						else if (hingeChildName == "Z_SlideMax")
						{
							stockMaxPos = hingeChild.localPosition.x;
						}
						else if (hingeChildName == "Z_SlideReset")
						{
							stockResetPos = hingeChild.localPosition.x;
						}
					}
				}
				else if (name == "Z_HingeUpRot")
				{
					hingeResetRot = item.eulerAngles.z;
				}
				else if (name == "Z_Stock")
				{
					stock = item;
					stockResetPos = item.localPosition.x;
					if (!hinged)
					{
						base.gameObject.transform.parent = item;
					}
				}
				else if (name == "Z_StockMax")
				{
					stockMaxPos = item.localPosition.x;
				}
			}
			Vector3 localPosition = stock.localPosition;
			// Starts the stock midway between its reset and max x, so reset 0 and max 0.4 give
			// 0.2.
			localPosition.x = (stockResetPos + stockMaxPos) * 0.5f;
			stock.localPosition = localPosition;
		}
		base.gameObject.name = "C_Attachment";
	}

	public virtual void HandleDown()
	{
		Vector2 triggerHitPoint = simManager.GetTriggerHitPoint();
		if (!SimManager.OFFSETDONE)
		{
			SimManager.OFFSETDONE = true;
			if (hinged)
			{
				rotationPrevious = hinge.eulerAngles.z;
			}
			// The x part keeps the stock's gap to the pointer so it moves without jumping, and the
			// y part records the starting pointer height for the hinge angle.
			touchOffset = new Vector2(stock.localPosition.x - triggerHitPoint.x, triggerHitPoint.y);
		}
		if (hinged)
		{
			// Vertical pointer travel since the press, scaled by rotationAngleMultiplier, is added
			// to the starting angle.
			float z = Mathf.Clamp(rotationPrevious + (triggerHitPoint.y - touchOffset.y) * rotationAngleMultiplier, hingeMaxRot, hingeResetRot);
			hinge.rotation = Quaternion.Euler(new Vector3(hinge.eulerAngles.x, hinge.eulerAngles.y, z));
		}
		float x = Mathf.Clamp(touchOffset.x + triggerHitPoint.x, stockResetPos, stockMaxPos);
		Vector3 localPosition = stock.localPosition;
		localPosition.x = x;
		stock.localPosition = localPosition;
	}

	public virtual void HandleRelease()
	{
	}

	public virtual void Main()
	{
	}
}

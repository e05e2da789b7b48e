using UnityEngine;

[System.Serializable]
public class NewIconHandler : MonoBehaviour {
	public GameObject newIcon;
	public void PositionElement (int iconType)
	{
		if(iconType == 0)//position it for pvp, on top of the map tree display
		{
			// Type 0 offsets from wherever the icon already is, so each call shifts it again; the
			// other types set absolute coordinates.
			newIcon.transform.localPosition = new Vector3(newIcon.transform.localPosition.x-0.1648326f,
			                                              newIcon.transform.localPosition.y, newIcon.transform.localPosition.z);
			newIcon.transform.localPosition = new Vector3(newIcon.transform.localPosition.x,
			                                              newIcon.transform.localPosition.y+0.3403473f, newIcon.transform.localPosition.z);
			
		}
		else if(iconType == 1)//position it for pvp, on top of the map points display
		{
			// Vector3 is a struct, so localPosition returns a copy; the copy must be edited and
			// assigned back for the change to take effect.
			Vector3 tempPos = newIcon.transform.localPosition;
			tempPos.x = -0.1648326f;
			newIcon.transform.localPosition = tempPos;
			tempPos = newIcon.transform.localPosition;
			tempPos.y = 0.3403473f;
			newIcon.transform.localPosition = tempPos;
			
		}
		else if(iconType == 2)//position it for challenge on the map tree
		{
			// Types 2 and 3 also set scale, and types 0 and 1 never reset it, so an icon reused
			// after type 2 or 3 keeps the smaller scale.
			Vector3 tempPos = newIcon.transform.localPosition;
			tempPos.x = -0.125365f;
			newIcon.transform.localPosition = tempPos;
			tempPos = newIcon.transform.localPosition;
			tempPos.y = 0.08614659f;
			newIcon.transform.localPosition = tempPos;
			newIcon.transform.localScale = new Vector3(0.65f,0.65f, 0.65f);
			
		}
		else if(iconType == 3)//position it for challenge on the up arrow in taps
		{
			Vector3 tempPos = newIcon.transform.localPosition;
			tempPos.x = -0.1863302f;
			newIcon.transform.localPosition = tempPos;
			tempPos = newIcon.transform.localPosition;
			tempPos.y = 0.07721907f;
			newIcon.transform.localPosition = tempPos;
			newIcon.transform.localScale = new Vector3(0.8f,0.8f, 0.8f);
			
		}
	}

	public virtual void Main ()
	{
	}
}

/*
 * Keeps a UI marker over a point on a world object: each frame that point is converted to UI
 * coordinates and set as the marker's position, and the marker destroys itself once the target is
 * gone.
 */
using UnityEngine;

[System.Serializable] 
public class IndicatorLogic : MonoBehaviour{
    private Transform myTransform;	
	private MenuInterface menuInterface;
	
	public Transform myPos;
	public Vector3 myOffset = Vector3.zero;
	
	public  void Start ()
	{
		myTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		menuInterface = (MenuInterface)GameObject.Find ("/UI-Master").GetComponent (typeof(MenuInterface));
	}
	
	public  void Update ()
	{
		if (myPos)
		{
			// myOffset is in myPos's local space, so it follows the target's rotation and scale.
			Vector3 newPos = myPos.TransformPoint (myOffset);									
			
			myTransform.localPosition = menuInterface.WorldToEZGUI(newPos);
			Vector3 localPos = myTransform.localPosition;
			// z is fixed at 1.5 after the conversion so the marker keeps a constant depth.
			localPos.z = 1.5f;
			myTransform.localPosition = localPos;
		}		
		
		else
			Destroy (gameObject);
	}
}

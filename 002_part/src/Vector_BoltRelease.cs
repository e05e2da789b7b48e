/*
 * Drives the Vector's bolt release lever. Awake finds the lever and its engaged angle under
 * Z_TDIHandle, the Vector_SlideLogic on C_VectorHandle, and the slide state from
 * SimWeaponManager.slideClass. HandleDown acts only while that state's releaseEngaged is true: it
 * locks input until release, moves the lever to its rest angle through HandleLock, and asks the
 * slide logic to return the bolt. HandleLock flips releaseEngaged and sets the lever's y rotation
 * at once, either to the engaged marker's angle or to 0.
 */
using UnityEngine;

[System.Serializable]
public class Vector_BoltRelease : MonoBehaviour
{
	private SimManager controllerSimManager;
	private SimWeaponManager controllerWeaponManager;

	Transform boltRelease;
	float boltReleaseEngagedRot;
	
	Vector_SlideLogic vectorSlideLogic;	
	SlideSpecific _slide;
	
	public virtual void Awake ()
        {
        
                Transform markerRoot = GameObject.Find("Z_TDIHandle").transform;

                vectorSlideLogic = (Vector_SlideLogic)GameObject.Find("C_VectorHandle").GetComponent(typeof(Vector_SlideLogic));
                controllerWeaponManager = (SimWeaponManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager));
                _slide = controllerWeaponManager.slideClass;

                foreach (Transform objectInPath in markerRoot)
                {                         
                        string nameOfObject = objectInPath.name;

                        
                        if(nameOfObject == "Z_SlideRelease")
                        {
                                boltRelease = objectInPath;
                                continue;
                        }
                        
                        if(nameOfObject == "Z_SlideReleaseEngaged")
                        {
                                boltReleaseEngagedRot = objectInPath.eulerAngles.y;
                                continue;
                        }

                }

        }

        public virtual void Start ()
        {
        	controllerSimManager = (SimManager)GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimManager));
        	
        	// The rename to C_Attachment happens in Start, after Awake has already looked up
        	// objects by name.
        	name = "C_Attachment";
        }

		public virtual void HandleDown()
		{
			if(_slide.releaseEngaged)
			{
						controllerSimManager.LockInputUntilRelease();
						HandleLock();
						
				vectorSlideLogic.ReturnBolt();
			}
		}
		
		public virtual void HandleLock()
		{
			float destRot;			
				_slide.releaseEngaged = !_slide.releaseEngaged;
				
				if(_slide.releaseEngaged)
				{
						destRot = boltReleaseEngagedRot;
				} 
				else 
					{
						// 0 is an absolute y angle, not the lever's rotation as read in Awake.
						destRot = 0;
					}
					
					
					Vector3 rot = boltRelease.eulerAngles;
					rot.y = destRot;
					boltRelease.eulerAngles = rot;	
		}
}

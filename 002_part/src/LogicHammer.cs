/*
 * Drives a hammer transform's z rotation from drag input and returns it when released. Start finds
 * the hammer and its up and down reference angles under a root object. HandleDown turns the
 * trigger hit point into a drag value. HandleHammer stores the first value as an offset and
 * rotates relative to it on later calls, and EvaluateHammerPosition maps the angle to a hinge
 * state. HandleRelease animates toward up or half-way, then commits the state through
 * ForceHammerState on the hinge object shared from the weapon manager.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LogicHammer : MonoBehaviour {
	
	HammerSpecific _hammer;
	
	SimManager controller_simManager;
	SimWeaponManager controller_weaponManager;
	
	Transform hammer;
	
	bool hammerOffsetDone;
	
	float rotationUp;
	float rotationDown;
	
	float rotationPrevious;
	float rotationOffset;
	float rotationAngleMultiplier = 280;
	
	float angleMultiplier = 100;
	
	public virtual void  Start (){
		
		controller_simManager = ((SimManager) 	 gameObject.GetComponent(typeof(SimManager)));
		controller_weaponManager = ((SimWeaponManager) 	 gameObject.GetComponent(typeof(SimWeaponManager)));
		_hammer = controller_weaponManager.hammerClass;
	
		// Children named Z_HammerDown and Z_HammerDownRot both set the down angle, so if both
		// exist the later one wins. The hammer stays null until this loop finds Z_Hammer.
		foreach(Transform t in GameObject.Find("Z_HammerRoot").transform){
	
			switch(t.name)
			{
				case "Z_Hammer":
					hammer = t;
					rotationUp = t.eulerAngles.z;
					break;
				case "Z_HammerDown":
				case "Z_HammerDownRot":
					rotationDown = t.eulerAngles.z;
					break;
			}
		}
	}
	
	public virtual void  HandleDown (){
		if(!_hammer.locked){
			
			float delta = 0.0f;
			
			string triggerType = controller_simManager.GetTriggerHit();
			
			if(triggerType == "C_Slide")
				delta = controller_simManager.GetTriggerHitPoint().x;
			// A hammer hit uses the inverted, scaled y value. Any other trigger name leaves delta
			// at zero.
			if(triggerType == "C_Hammer")
				delta = controller_simManager.GetTriggerHitPoint().y * -1.25f;
			
			if(_hammer.hammerState != HingeState.Down){
				HandleHammer(delta);
				EvaluateHammerPosition();
			}
		}
	}

	public virtual void  HandleHammer ( float hitPos  ){
		if(!hammerOffsetDone){
			CacheHammerOffset(hitPos);
		}else{
			// Example: previous 10, offset 0.2 and hitPos 0.25 give 10 + 0.05 * 280 = 24. The
			// result is then held between the up and down angles.
			float destAngle = Mathf.Clamp(rotationPrevious + ((hitPos - rotationOffset) * rotationAngleMultiplier), rotationUp, rotationDown);
			hammer.rotation = Quaternion.Euler( new Vector3(hammer.eulerAngles.x, hammer.eulerAngles.y, destAngle));
		}
	}
	
	public virtual void EvaluateHammerPosition (){
		
		// Up is tested first, so a hammer at both angles counts as Up and plays no sound.
		if(Mathf.Approximately(hammer.eulerAngles.z , rotationUp)){
			if(_hammer.hammerState != HingeState.Up){
				_hammer.hammerState = HingeState.Up;
			}
		}else if(Mathf.Approximately(hammer.eulerAngles.z , rotationDown)){
			if(_hammer.hammerState != HingeState.Down){
				controller_simManager.PlaySound(_hammer.cockSound);
				_hammer.hammerState = HingeState.Down;
			}
		}else{
			_hammer.hammerState = HingeState.Moving;
		}
	}
	
	public virtual void CacheHammerOffset ( float hitPos  ){
		
		hammerOffsetDone = true;
		
		rotationPrevious = hammer.eulerAngles.z;
		rotationOffset = hitPos;
	}
	
	public virtual IEnumerator HandleRelease (){

		if(!_hammer.locked && !controller_weaponManager.slideClass.releaseEngaged){
					
			// Clearing the flag makes the next drag store a fresh offset instead of rotating.
			hammerOffsetDone = false;
			
			float dest = 0.0f;
			HingeState newState = default(HingeState);
			bool adjustedState = false;
			
			// A disengaged hammer returns up even when it is Down.
			if(_hammer.disengaged){
				dest = rotationUp;
				newState = HingeState.Up;
				adjustedState = true;
			}else if(_hammer.hammerState != HingeState.Down){
				
				adjustedState = true;
				
				// Example: up 0 and down 40 give 20. From 20 onward, a hammer that can half-cock
				// rests at 20 in the Moving state.
				float halfWay = (rotationUp + rotationDown) * 0.5f;
				
				if(hammer.eulerAngles.z >= halfWay){
					
					if(_hammer.canHalfCock){
						dest = halfWay;
						newState = HingeState.Moving;
						controller_simManager.PlaySoundWithPitchShift(_hammer.cockSound, 0.5f);
					}else{
						dest = rotationUp;
						newState = HingeState.Up;
					}
				}else{
					dest = rotationUp;
					newState = HingeState.Up;
				}
			}
			if(adjustedState){
				float initialPos = hammer.eulerAngles.z;
				
				float i = 0f;
				while(i < 1f){
					// At 60 fps each frame adds 0.5, so the move takes two frames. Lerp clamps i
					// above 1, so the hammer lands exactly on dest.
					i += Time.deltaTime * 30;
					Vector3 angles = hammer.eulerAngles;
					angles.z = Mathf.Lerp( initialPos , dest , i );
					hammer.eulerAngles = angles;
					yield return null;
				}
				// A Moving state from half-cock keeps the animated angle, because ForceHammerState
				// only snaps the angle for Up and Down.
				ForceHammerState(newState);
			}
		}
	}
	
	public virtual void ForceHammerState ( HingeState newState  ){
		
		_hammer.hammerState = newState;
		
		if(hammer){
			Vector3 angles;
			switch(newState)
			{
				case HingeState.Down:
					angles = hammer.eulerAngles;
					angles.z = rotationDown;
					hammer.eulerAngles = angles;
					break;
				case HingeState.Up:
					angles = hammer.eulerAngles;
					angles.z = rotationUp;
					hammer.eulerAngles = angles;
					break;
			}
		}
	}

	public virtual void Main (){}
}

/*
 * Makes a range object react to hits. Each hit plays its particle effect and sound and reports its
 * info string to the current range handler. After enough hits, it either deactivates itself and
 * its linked objects or stays active but ignores further hits. Reset restores the object and
 * clears the hit state.
 */
using UnityEngine;

[System.Serializable]
public class RangeExtrasHandler : MonoBehaviour {
	public MiscType miscType = MiscType.Generic;
	public DisableType disableType = DisableType.BecomeInactive;
	
	public string miscInfo = "light";
	public ParticleSystem particleEffect;
	public AudioClip audioClip;
	public GameObject[] extraDisable;
	/// <summary>
	/// A value of -1 means the object is never disabled; with 3, the third Hit call disables it.
	/// </summary>
	public int hitsBeforeDisable = 1;
	private int currentHits;
	private bool disabled;
	
	public void  Hit () {
		Hit(false);
	}
	
	/// <summary>
	/// isByGrenade is not read in this method.
	/// </summary>
	public void  Hit ( bool isByGrenade  ){
		if(disabled)	return;
			
		currentHits++;
		switch(miscType){
			case MiscType.Generic:
				if(particleEffect)
					particleEffect.Play();
				if(audioClip && !GlobalControl.AUDIO_DISABLE_SFX)
					AudioHandler.PlaySoundAtPoint(transform.position, audioClip);
				GlobalControl.CURRENTRANGEHANDLER.RegisterMiscHit(miscInfo);
				break;
			default:
				Debug.LogWarning("Misc range object triggered without known type!");	
				break;
		}
		
		if(currentHits >= hitsBeforeDisable && hitsBeforeDisable != -1){
			switch(disableType){
				case DisableType.BecomeInactive:
					gameObject.SetActive(false);
					for(var i = 0; i < extraDisable.Length; i++)
						extraDisable[i].SetActive(false);
					break;
				case DisableType.DisableFunction:
					// The object stays visible, but later Hit calls return at the first check.
					disabled = true;
					break;
				default:
					Debug.LogWarning("Misc range object ended without known disable type!");
					disabled = true;
					break;
			}	
		}
	}
	
	/// <summary>
	/// Skips sound, reporting and hit counting, and always deactivates the object and its linked
	/// objects.
	/// </summary>
	public void ForcedHit () {
		if(particleEffect)
			particleEffect.Play();
		
		gameObject.SetActive(false);
		
		for(int i = 0; i < extraDisable.Length; i++)
			extraDisable[i].SetActive(false);
		
		disabled = true;
	}
	
	public string GetMiscInfo () {
		return miscInfo;
	}
	
	public void Reset () {
		if(gameObject)
			gameObject.SetActive(true);
			
		// When extraDisable is null, the method returns here, so currentHits and disabled keep
		// their values.
		if(extraDisable == null) return;
			
		for(int i = 0; i < extraDisable.Length; i++)
			if(extraDisable[i])	extraDisable[i].SetActive(true);
		currentHits = 0;
		disabled = false;
	}

	public void Main () {}
}

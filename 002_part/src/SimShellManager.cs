using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SimShellManager : MonoBehaviour {
	
	public EjectionProperty _ejection;
	
	public int				shellsToCreate;
	
	/// <summary>
	/// Set in Awake, which runs before Start, so shell count and pool parenting can depend on it.
	/// </summary>
	private bool			simMode=false;

	/// <summary>
	/// Pool cursor. GenerateRigidbodies leaves it at -1, so the first EjectShell uses slot 0.
	/// </summary>
	private int				currentIndex;
	
	private Rigidbody[]		ammoCase;
	
	/// <summary>
	/// For each pooled case this holds its last child object, which is treated as the slug.
	/// </summary>
	private GameObject[]	ammoSlug;
	
	private GameObject		feedShell;
	
	private GameObject		feedSlug;
	
	private GameObject		slideShell;
	
	private GameObject		slideSlug;
	
	public Vector3			emptyShellVelocity;
	
	/// <summary>
	/// Point that pooled shells are reset to before each ejection.
	/// </summary>
	private Transform		resetTransform;
	
	private bool 			roundFed;
	
	private bool			isShotgun=false;
	
	public bool				isCylinder=false;
	
	private GameObject[]	displayRounds;
	
	private AudioSource[]	shellAudioSources;
	
	private int				audioCurrentSource=0;
	
	private AudioClip		soundDrop;
	
	public float			slowMotionModifier = 0.7f; //To reduce pitch changes in slow motion
	
	public virtual void Awake () {
		// Menu and Simulator count as sim mode; every other mode gets the smaller range setup.
		if (GlobalControl.CURRENTGAMEMODE == GameMode.Simulator || GlobalControl.CURRENTGAMEMODE == GameMode.Menu)
			simMode = true;
	}
	
	// Use this for initialization
	public virtual void Start () {
		_ejection = GlobalControl.ACTIVEWEAPON.ejectionProperty;
		
		string ammoToLoad = GlobalControl.GetShellToUse(_ejection);
		
		//Is there a better way to determine this?
		if (ammoToLoad.Contains("RED"))
			isShotgun = true;
		
		if (GameObject.Find("Z_Cylinder"))
			isCylinder = true;
		
		// Cylinders pool one shell per chamber. Sim mode pools 1.5 times capacity, clamped to 25
		// and truncated: a capacity of 15 gives 22, and 30 gives 25. Other modes always pool 8.
		if (isCylinder) {
			shellsToCreate = (int)GlobalControl.ACTIVEWEAPON.characteristics.capacity;
			displayRounds = new GameObject[shellsToCreate];
		}
		else
		if (simMode)
			shellsToCreate = (int)Mathf.Clamp(GlobalControl.ACTIVEWEAPON.characteristics.capacity * 1.5f, 0, 25);
		else
			shellsToCreate = 8;

		Transform ejectionPoint = null;
		
		bool generatedEjectionShell = false;
		
		//This lets me use the same shell spawn point as used in the sim with menu and range as well
		GameObject ammoEjectionTransform = GameObject.Find("Z_AmmoEjection");
		
		// An existing Z_AmmoEjection marker takes priority for the pool. Otherwise the slide block
		// below creates one.
		if (ammoEjectionTransform) {
			generatedEjectionShell = true;
			resetTransform = ammoEjectionTransform.transform;
			
			GenerateRigidbodies(ammoToLoad);
		}
		
		if (isCylinder) {
			Transform chambers = GameObject.Find("Z_Cylinder").transform;
			int count = 0;
			// Each chamber child whose name contains Bullet receives a round at its local origin,
			// filled in child order.
			foreach (Transform chamber in chambers) {
				//**ASSUMPTION: Cylinders use chamber holder parent group as Bullet* and AmmoLocation
				if (chamber.name.Contains("Bullet")) {
					var newBullet = Instantiate(Resources.Load("Ammunition/" + ammoToLoad)) as GameObject;		
					Transform t = newBullet.transform;
					t.parent = chamber;
					t.localPosition = Vector3.zero;
					displayRounds[count] = newBullet;
					count++;
				}
			}
		}
				
		ammoEjectionTransform = GameObject.Find("Z_AmmoFeed");
		
		if (ammoEjectionTransform) { 
			ejectionPoint = ammoEjectionTransform.transform;
			feedShell = Instantiate(Resources.Load("Ammunition/" + ammoToLoad), ejectionPoint.position, ejectionPoint.rotation) as GameObject;
			feedShell.name = feedShell.name + "_Feed";
			feedShell.transform.parent = ejectionPoint;
			// Child 0 is the slug. Shotguns keep it hidden on the feed round.
			feedSlug = feedShell.transform.GetChild(0).gameObject;
			if (isShotgun)
				feedSlug.SetActive(false);
		}
		
		//This is where a) for LoadMed) ammo should move to first before going to the feed
		ammoEjectionTransform = GameObject.Find("Z_LoadingShell");
		
		if (ammoEjectionTransform) { 
			// A loading marker replaces displayRounds with a two-slot array. Slot 1 stays null
			// when Z_LoadingShell2 is missing, and ToggleShotgunLoading skips null slots.
			displayRounds = new GameObject[2];
			GameObject newRound;
			ejectionPoint = ammoEjectionTransform.transform;
			newRound = Instantiate(Resources.Load("Ammunition/" + ammoToLoad), ejectionPoint.position, ejectionPoint.rotation) as GameObject;
			newRound.transform.parent = ejectionPoint;
			// The first child is removed from loading rounds, so they show without the part used
			// as the slug elsewhere.
			Destroy(newRound.transform.GetChild(0).gameObject);
			displayRounds[0] = newRound;
			
			//second shell
			ammoEjectionTransform = GameObject.Find("Z_LoadingShell2");
			if (ammoEjectionTransform) { 
				ejectionPoint = ammoEjectionTransform.transform;
				newRound = Instantiate(Resources.Load("Ammunition/" + ammoToLoad), ejectionPoint.position, ejectionPoint.rotation) as GameObject;
				newRound.transform.parent = ejectionPoint;
				Destroy(newRound.transform.GetChild(0).gameObject);
				displayRounds[1] = newRound;
			}
			
			// Loading rounds start hidden.
			ToggleShotgunLoading(false);
		}
		
		ammoEjectionTransform = GameObject.Find("Z_AmmoSlide");
		
		if (!ammoEjectionTransform)
			ammoEjectionTransform = GameObject.Find("Z_AmmoSlide_Range");
		
		if (ammoEjectionTransform) { 
			ejectionPoint = ammoEjectionTransform.transform;
			slideShell = Instantiate(Resources.Load("Ammunition/" + ammoToLoad), ejectionPoint.position, ejectionPoint.rotation) as GameObject;
			slideShell.name = slideShell.name + "_Slide";
			slideShell.transform.parent = ejectionPoint;
			slideShell.transform.localPosition = Vector3.zero;
			slideSlug = slideShell.transform.GetChild(0).gameObject;
			// The slide round starts hidden until OnFeedComplete shows it.
			slideShell.SetActive(false);
			if (isShotgun)
				slideSlug.SetActive(false);
			
			//**Making this intelligent so that both stacks can eject using same pool
			if (!generatedEjectionShell) {
				generatedEjectionShell = true;
				
				// A Z_AmmoEjection object is made at the slide point and the pool is parented
				// under it. resetTransform is then switched to the slide marker, so later resets
				// use the slide's current position and rotation.
				GameObject go = new GameObject("Z_AmmoEjection");
				resetTransform = go.transform;
				resetTransform.position = ejectionPoint.position;
				resetTransform.rotation = ejectionPoint.rotation;
				resetTransform.parent = gameObject.transform;
				
				GenerateRigidbodies(ammoToLoad);
				
				resetTransform = ejectionPoint;
			}
		}
		
		//If this is an auto with a transparent magazine for prefiring phase - have it display the round for the count remaining
		//**NOTE: This is only used in the Sim, not the range
		if (GameObject.Find("Z_AmmoMag")) {
			List<GameObject> rounds = new List<GameObject>();
			//**This assumes Z_Magazine is a parent transform with child indicies for rounds
			Transform mag = GameObject.Find("Z_Magazine").transform;
			// A single template round is cloned at each Z_AmmoMag child and then destroyed.
			// displayRounds is only replaced when at least one slot was found.
			GameObject strippingRound = Instantiate(Resources.Load("Ammunition/" + ammoToLoad)) as GameObject;
			foreach (Transform t in mag) {
				//**Prefix transform with desired orientation (Z- away from aperture pointing towards feedramp)
				if (t.name.Contains("Z_AmmoMag")) {
					GameObject stripper = Instantiate(strippingRound, t.position, t.rotation) as GameObject;
					stripper.transform.parent = t;
					rounds.Add(stripper);
					stripper.name = stripper.name + "_Stripper";
				}
			}
			Destroy(strippingRound);
			
			if (rounds.Count > 0)
				displayRounds = rounds.ToArray();
		}
		
		soundDrop=Resources.Load("Audio/Shell_Bounce_01") as AudioClip;
		
		//** Compute eject offset
		emptyShellVelocity = new Vector3(_ejection.shellVelocity.x - _ejection.emptyShellDeviation, _ejection.shellVelocity.y - _ejection.emptyShellDeviation, 
										_ejection.shellVelocity.z - _ejection.emptyShellDeviation);
		
		GameObject soundSource = new GameObject("ShellSoundSource");
		soundSource.transform.parent = gameObject.transform;
		
		//For making sure sounds don't clip
		shellAudioSources = new AudioSource[(int)(shellsToCreate * 0.5f)];
		
		for (int x=0; x<shellAudioSources.Length; x++) {
			shellAudioSources[x]=soundSource.AddComponent(typeof(AudioSource)) as AudioSource;
			shellAudioSources[x].volume = GlobalControl.VOLUMESOUND;
		}
		
	}
	
	public virtual void GenerateRigidbodies(string ammoToLoad) {
		// In range mode the pool follows Unsighted_Pivot instead of this object.
		if (simMode)
			resetTransform.parent = gameObject.transform;
		else
			resetTransform.parent = GameObject.Find("Unsighted_Pivot").transform;
			
		// A configured template is built once, cloned shellsToCreate times, and then destroyed, so
		// every clone inherits its layer, collider and rigidbody.
		var defaultCaseEjectPrefab = Instantiate(Resources.Load("Ammunition/"+ammoToLoad), resetTransform.position, resetTransform.rotation) as GameObject;
		
		if (simMode && GlobalControl.RENDERQUALITY == 3) {
			defaultCaseEjectPrefab.AddComponent("BoxCollider");
			defaultCaseEjectPrefab.layer = 16; //Ignore Raycast
		}
		else
			defaultCaseEjectPrefab.layer = 10; //Shots pass through RBs in mag, but still hit complex colliders
		
		defaultCaseEjectPrefab.name = defaultCaseEjectPrefab.name + "_Ejection";
		defaultCaseEjectPrefab.AddComponent("Rigidbody");
		defaultCaseEjectPrefab.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
	
		ammoCase=new Rigidbody[shellsToCreate];
		ammoSlug = new GameObject[shellsToCreate];
		
		currentIndex=0;
		
		while (currentIndex<shellsToCreate) { 
			Rigidbody newShell = (Instantiate(defaultCaseEjectPrefab, resetTransform.position, resetTransform.rotation) as GameObject).rigidbody;
			
			newShell.name = ammoToLoad;
			
			ammoCase[currentIndex] = newShell;
			
			newShell.transform.parent = resetTransform;
			
			foreach (Transform t in newShell.transform) {
				ammoSlug[currentIndex] = t.gameObject;
			}
			(newShell).gameObject.SetActive(false);
			currentIndex++;
		}
		Destroy(defaultCaseEjectPrefab);
		currentIndex=-1;
	}
	
	public virtual void EjectShell(ChamberState shellState) {
		// Advances the ring cursor, wrapping to 0 at shellsToCreate. With 8 shells the order runs
		// 0 through 7 and then back to 0. This reuses the oldest shell.
		if (currentIndex+1 >= shellsToCreate)
			currentIndex = 0;		
		else
			currentIndex+=1;
		
		ReinitAmmo();
		
		Vector3 valueRange;
		
		//**ASSUMPTION: shotguns will always be set to eject case first in prefiring stage
		if (shellState == ChamberState.Fired) {
			valueRange = emptyShellVelocity;
			// A fired case uses the reduced velocity and keeps its slug child visible only for
			// shotguns. A live round uses the full velocity, and shotguns hide its slug.
			ammoSlug[currentIndex].SetActive(isShotgun);
		}
		else {
			valueRange = _ejection.shellVelocity;
			if (isShotgun)
				ammoSlug[currentIndex].SetActive(false);
		}

		if (slideShell)
			slideShell.SetActive(false);
		
		// Each force axis is drawn uniformly from the range of the chosen velocity plus or minus
		// velocityDeviation. Each torque axis is drawn from 0 up to randomRotSpeed.
		ammoCase[currentIndex].AddRelativeForce(new Vector3(Random.Range(valueRange.x-_ejection.velocityDeviation, valueRange.x+_ejection.velocityDeviation),
										Random.Range(valueRange.y-_ejection.velocityDeviation, valueRange.y+_ejection.velocityDeviation),
										Random.Range(valueRange.z-_ejection.velocityDeviation, valueRange.z+_ejection.velocityDeviation))
									);
		
		ammoCase[currentIndex].AddRelativeTorque(Random.Range(0f, _ejection.randomRotSpeed.x),
											Random.Range(0f, _ejection.randomRotSpeed.y),
											Random.Range(0f, _ejection.randomRotSpeed.z));
		
		StartCoroutine(PlayShellDropSound());
	}
	
	public virtual void HideAllShells() {
		// Requires the pool to exist, meaning GenerateRigidbodies has run.
		for (int x=0; x<shellsToCreate; x++) {
			ammoCase[x].gameObject.SetActive(false);
			ammoSlug[x].gameObject.SetActive(false);
		}
	}
	
	public virtual void ReinitAmmo() {
		// Velocities are cleared before teleporting so a reused shell does not carry motion from
		// its last flight.
		ammoCase[currentIndex].velocity = Vector3.zero;
		ammoCase[currentIndex].angularVelocity = Vector3.zero;
		
		ammoCase[currentIndex].transform.position = resetTransform.position;
		ammoCase[currentIndex].transform.rotation = resetTransform.rotation;
		ammoCase[currentIndex].gameObject.SetActive(true);
		
		ammoSlug[currentIndex].gameObject.SetActive(true);
	}
	
	public virtual IEnumerator PlayShellDropSound() {
		//Wait to emit shell drop sound in sim so it matches with particle scratter better (rising edge spike)
		if (Time.timeScale < 1)
			yield return new WaitForSeconds(3);
		else
			yield return new WaitForSeconds(1);
		
		AudioSource audioSource = GetNextAudioSource();
		
		if (Time.timeScale < 1)
			audioSource.pitch *= slowMotionModifier;
		
		audioSource.clip=soundDrop;

		if (!GlobalControl.AUDIO_DISABLE_SFX)
			audioSource.Play();
	}
	
	public virtual AudioSource GetNextAudioSource() {
		// Round-robin over the sources; the first call returns index 1. With 4 sources the order
		// is 1, 2, 3, 0.
		if (audioCurrentSource + 1 >= shellAudioSources.Length)
			audioCurrentSource = 0;		
		else
			audioCurrentSource++;
		
		//for sounds played in slow motion
		shellAudioSources[audioCurrentSource].pitch = 1; 
		
		return shellAudioSources[audioCurrentSource];
	}
	
	public virtual void OnMagEmpty () {
		if (feedShell)
			feedShell.SetActive(false);
	}
	
	public virtual void OnMagReload () {
		if (feedShell)
			feedShell.SetActive(true);
	}
	
	public virtual void OnFeedComplete () {
		if (slideShell) {
			slideShell.SetActive(true);
			if (isShotgun)
				slideSlug.SetActive(false);
		}
	}
	
	public virtual void ToggleShotgunLoading (bool enable) {
		for (int x=0; x<displayRounds.Length; x++) {
			if (displayRounds[x])
				displayRounds[x].SetActive(enable);
		}
	}
}

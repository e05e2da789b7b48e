/*
 * Spawns a random target on a pop-up lever that starts lying at 270 degrees, then raises it after
 * a delay. PopTargetDown lowers it back to 270.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Sideshow_PopUpBoxHandler: MonoBehaviour {
			private Transform popUpLever;
			private Transform targetSpawnPoint;

	 public void  Awake (){
	popUpLever = transform.Find("PopUpLever");
	targetSpawnPoint = popUpLever.Find("TargetSpawn");
	
	popUpLever.localEulerAngles = new Vector3(270, 0, 0);
}

	public	void  Start (){
	// The integer overload excludes the top value, so the index is 0 to 3.
	SetTargetType(Random.Range(0,4));
	// Integer overload again, so the delay is a whole 5 to 9 seconds.
	StartCoroutine(PopTargetUp(Random.Range(5,10)));
}

	public	IEnumerator  PopTargetUp ( float delay  ){
	yield return new WaitForSeconds(delay);
	
	float leverAngle = popUpLever.localEulerAngles.x;
	
	while (leverAngle < 359.99f)
	{
		// At 90 degrees a second, the swing from 270 takes about one second.
		leverAngle += 90 * Time.deltaTime;
		// The lever stops short of 360. That value would read back from the transform as 0, and
		// PopTargetDown's loop would then not run.
		if (leverAngle > 359.99f) leverAngle = 359.99f;
		popUpLever.localEulerAngles = new Vector3(leverAngle, 0, 0);
		yield return null;
	}
}

	public	IEnumerator  PopTargetDown ( float delay  ){
	yield return new WaitForSeconds(delay);
	
	float leverAngle = popUpLever.localEulerAngles.x;
	
	while (leverAngle > 270)
	{
		leverAngle -= 90 * Time.deltaTime;
		if (leverAngle < 270) leverAngle = 270;
		popUpLever.localEulerAngles = new Vector3(leverAngle, 0, 0);
		yield return null;
	}
}

	 public	void  SetTargetType ( int  type  ){
	GameObject targetSpawn = Instantiate(SideshowMechanismSpawner.reference.targets[type], targetSpawnPoint.position, targetSpawnPoint.rotation) as GameObject;
	// Parenting the target to the lever makes it rise and fall with the lever.
	targetSpawn.transform.parent = targetSpawnPoint.parent;
}
	}

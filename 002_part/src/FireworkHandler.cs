/*
 * Spawns a fireworks particle prefab from Resources at a fixed position, plays it one frame later,
 * then after delay seconds destroys both it and this component.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FireworkHandler : MonoBehaviour {
	string fireworkFile = "Particles/PS_Fireworks";
	GameObject firework;
	float delay = 3.5f;
	public virtual IEnumerator Start() {
		firework = (GameObject)Instantiate(Resources.Load(fireworkFile), new Vector3(500.8118f, 0.02908f, -0.3147626f), Quaternion.identity);
		yield return null;
		firework.particleSystem.Play();
		yield return new WaitForSeconds(delay);
		Destroy(firework);
		Destroy(this);
	}
}

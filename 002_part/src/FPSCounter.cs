/*
 * Shows frames per second on the attached GUIText by averaging each frame's rate over every
 * updateInterval window, then resetting.
 */
using System;
using UnityEngine;

[Serializable]
public class FPSCounter : MonoBehaviour {
	public float updateInterval = 0.5f;
	float accum = 0;
	int frames = 0;
	float timeleft;
	public virtual void Start() {
		if(!guiText){
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	public virtual void Update () {
		timeleft -= Time.deltaTime;
		// Adds this frame's rate, e.g. timeScale 1 over deltaTime 0.02 gives 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		if(timeleft <= 0){
			guiText.text = (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}

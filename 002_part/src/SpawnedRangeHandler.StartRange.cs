/*
 * Runs one round of the shooting range as a coroutine, for whichever GameMode GlobalControl holds
 * when it starts. A switch first does mode-specific setup. For the sequence-based modes it then
 * classifies the first entry of currentRangeSequence as civilian, hostage or multi-target and pops
 * the first targets. Each mode then has its own loop, which yields every frame or at a set
 * interval while rangeIsActive stays true and ends on its own rule: sequence end, time out, player
 * death, hit counts or rounds played. State is shared through fields of this partial class and
 * static values on GlobalControl and RangeEvent. On exit, timeFinished is stamped and EndRange is
 * started only if the range is still active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SpawnedRangeHandler : MonoBehaviour {
	//==================================================================================================
	// Range Controller :: Spawned Variation
	//==================================================================================================
	
	public IEnumerator StartRange() {
		if(debugDisplay) Debug.Log("StartRange() : Current GlobalControl GameMode = " + GlobalControl.CURRENTGAMEMODE);
		
		// The mode is read once and the dispatch below uses this copy, though the Marksman
		// distance check inside the loop reads GlobalControl.CURRENTGAMEMODE again.
		var currentMode = GlobalControl.CURRENTGAMEMODE;
		
		// These four locals are filled only by the Zombie setup and read only by the Zombie loop;
		// every other mode leaves them at their defaults.
		float zTimeWait = 0;
		string[] animNameArray = null;
		int zIndex = 0;
		bool alreadyWaited = false;
		
		// Modes with no case here (SimpleRange, MultiTargetRange, FlyingFruitRange, SideshowRange)
		// skip setup and run on the field values they already have.
		switch(currentMode) {
			case(GameMode.MarksmanRange):
				WeaponSway.Sway ();
				SniperCalibrate ();
				break;
				
			case(GameMode.Destruction):
				SpawnDestructionTargets(true);
				break;
				
			case(GameMode.ActionRange):
				rangeStartTime = Time.time;
				break;
				
			case(GameMode.NominatedTarget):	
				// NominatedTarget gets a zero-filled sequence of nomTargetRangeLength entries, and
				// each target stays up for a fixed 5 seconds.
				currentRangeSequence = new int[nomTargetRangeLength];
				targetUpTime = 5;
				break;
				
			case(GameMode.WaveMode):
				currentRangeSequence = new int[nomTargetRangeLength];
				// The trigger is looked up by its instance name, and its animation is looped only
				// when the object is found.
				GameObject wMaster = GameObject.Find("TargetTrigger(Clone)");
				
				if(wMaster){
					wMaster.animation.wrapMode = WrapMode.Loop;
					wMaster.animation.Play();
				}
				
				// WaveMode ends up with a 1000-entry sequence, all zeros.
				currentRangeSequence = new int[1000];
				targetUpTime = 5;
				break;
				
			case(GameMode.Zombie): //Zombie
				
				zTimeWait = zombieSpawnTime;
				UnityScript.Lang.Array animArray = new UnityScript.Lang.Array();
				
				// The names of every AnimationState on spawnContainer's Animation component are
				// collected in iteration order, so each name is one movement path a zombie can
				// play.
				Animation animComp = (Animation)spawnContainer.GetComponent("Animation");
				
				foreach (AnimationState aState in animComp) {
					animArray.Add(aState.name);
				}
				
				animNameArray = (string[])animArray.ToBuiltin(typeof(string));
				
				// Lerp picks a path count between the ladder minimum and the number of clips; e.g.
				// minimum 3, 9 clips and indexValue 0.5 give 6, and the int cast truncates 6.5 to
				// 6. The clamp below covers a minimum larger than the clip count.
				zombieSequenceLength = (int)Mathf.Lerp(currentLadder.ladderMinZLength, animNameArray.Length, indexValue);
				zombieSpawnSequence = new int[animNameArray.Length];
				
				// Identity mapping, so zIndex k plays clip k.
				for(loopIndex=0; loopIndex<zombieSpawnSequence.Length; loopIndex++) {
					zombieSpawnSequence[loopIndex] = loopIndex;
				}
				
				if(zombieSequenceLength >animNameArray.Length)
					zombieSequenceLength = animNameArray.Length;
				
				// Health starts at 100 because the loop scales it to the HP bar with /100f.
				currentProgress = 0;
				ShowHPBar(true);
				RangeEvent.playerHealth = 100;
				
				break;
				
			case(GameMode.ShootingAlley): //Shooting Alley
				// Shooting Alley only prepares its UI here; its loop below just waits.
				menuInterface.simpleRangeUI.BringIn();
				menuInterface.ToggleTargetRecieve(true);
				menuInterface.ToggleStatDisplay(false);
				
				LinkGUI();
				ToggleGUI();
				timeCountGUI.Hide(true);
			
				break;
		}
		
		
		
		// Check against current target sequence to see if it is set to use civilian targets
		if(useCivTargets) {
			// Each tag check compares the entry at currentProgress with a list of sequence values,
			// so currentProgress must index inside currentRangeSequence.
			for(loopIndex=0; loopIndex<civTargetSequence.Length; loopIndex++) {
				if (currentRangeSequence[currentProgress] == civTargetSequence[loopIndex]) {
					isTargetCivilian = true;
					break;
				}
			}
		}
		
		// Check against current target sequence to see if it is set to use hostage targets
		if(useHostageTargets) {
			for(loopIndex=0; loopIndex<hostageTargetSequence.Length; loopIndex++) {
				// A hostage match clears the civilian flag, so a value on both lists is treated as
				// a hostage.
				if (currentRangeSequence[currentProgress] == hostageTargetSequence[loopIndex]) {
					hostageTargetPopup = true;
					if(isTargetCivilian == true) isTargetCivilian = false;
					break;
				}
			}
		}
		
		// Check against current target sequence to see if it is set to use multi-targets
		if(useMultiTargets && !isTargetCivilian) {
			// Multi-targets are skipped for civilian entries; a hostage entry has already lost its
			// civilian flag, so it can also be a multi-target.
			for(loopIndex=0; loopIndex<multiTargetSequence.Length; loopIndex++) {
				if (currentRangeSequence[currentProgress] == multiTargetSequence[loopIndex]) {
					multiTargetPopup = true;
					break;
				}
			}
		}
		
		// Activate targets for the initial hit
		if( (currentMode == GameMode.SimpleRange) || (currentMode == GameMode.MarksmanRange) || (currentMode == GameMode.ActionRange) ) {
			// Only these three modes pop a first target here; liveTargets is indexed by
			// currentProgress in step with currentRangeSequence.
			liveTargets[currentProgress].gameObject.SetActive(true);
			
			liveTargets[currentProgress].TargetPopup();
			liveTargets[currentProgress].isReady = true;
			
			//Check for hostages pop-up
			if(useHostageTargets) {
				if(hostageTargetPopup == true) {
					for(loopIndex=0; loopIndex<hostageTargetSequence.Length; loopIndex++) {
						if (currentRangeSequence[currentProgress] == hostageTargetSequence[loopIndex]) {
							// Headshot announcements are switched off while a hostage is up.
							announceHeadshots = false;
							
							hostageLiveTargets[hostageSequenceProgress].gameObject.SetActive(true);
							
							hostageLiveTargets[hostageSequenceProgress].TargetPopup();
							// Parenting the hostage to the live target makes it move with that
							// target; hostageSequenceProgress advances by one per hostage shown.
							hostageLiveTargets[hostageSequenceProgress].transform.parent = liveTargets[currentProgress].transform;
							hostageTargetPopup = false;
							hostageSequenceProgress++;
							break;
						}
					}
				}
			}
			
			//Check for multi-target pop-up
			if(useMultiTargets) {
				if(multiTargetPopup == true) {
					// The two extra targets appear one per multiTargetPopupDelay. Because the
					// range can stop during each wait, rangeIsActive is checked after it.
					// tempMulti keeps the pair so the main loop can watch their isReady.
					for(loopIndex=0; loopIndex<2; loopIndex++) {
						yield return new WaitForSeconds(multiTargetPopupDelay);
						
						if(rangeIsActive) {
							multiLiveTargets[multiCurrentProgress].gameObject.SetActive(true);
							multiLiveTargets[multiCurrentProgress].TargetPopup();
							multiLiveTargets[multiCurrentProgress].isReady = true;
							
							tempMulti[loopIndex] = multiLiveTargets[multiCurrentProgress];
							multiCurrentProgress++;
							multiTargetPopup = false;
						} else {
							break;
						}
					}
				} else if(!multiTargetPopup) {
					for(loopIndex=0; loopIndex<2; loopIndex++) {
						// With no multi pop, tempMulti is still filled from the next two
						// multiLiveTargets without showing them, and the counter is reset to 0,
						// e.g. 0 then 1, then back to 0.
						tempMulti[loopIndex] = multiLiveTargets[multiCurrentProgress];
						multiCurrentProgress++;
					}
					
					multiCurrentProgress = 0;
				}
			} else {
				// Without multi-targets both slots point at the current live target, so the
				// three-way isReady checks reduce to that single target.
				tempMulti[0] = liveTargets[currentProgress];
				tempMulti[1] = liveTargets[currentProgress];
			}
		}
		
		// Handle time-based targets in any mode that uses them
		if ((currentMode == GameMode.ActionRange) || (currentMode == GameMode.SimpleRange) || (currentMode == GameMode.MarksmanRange)) {
			while(rangeIsActive) {
				// Handles individual targets in a sequence
				if ( !((Time.time <= timeSinceLastPopup || isCountDownTimer) && (liveTargets[currentProgress].isReady || tempMulti[0].isReady || tempMulti[1].isReady)) ) {
					// Once time has run out or player has hit the targets
					if (Time.time >= timeSinceLastPopup) {
						if (liveTargets[currentProgress].gameObject.activeSelf == true) {
							liveTargets[currentProgress].TargetDrop();
						
							if(isTargetCivilian == false) {
								targetsMissed++;
								lastHitByGrenade = false;
							} else {
								isTargetCivilian = false;
							}
						}
						
						lastRayKnown = false;
						
						if(useHostageTargets) {
							if(hostageSequenceProgress > 0) {
								// The hostage to drop is the last one shown, at
								// hostageSequenceProgress - 1.
								hostageDropProgress = hostageSequenceProgress-1;
								if(hostageLiveTargets[hostageDropProgress].isReady == true) {
									hostageLiveTargets[hostageDropProgress].TargetDrop();
								}
							}
						}
					
						if(useMultiTargets) {
							if(multiCurrentProgress > 0) {
								// The last two multi-targets are walked backwards from
								// multiCurrentProgress - 1, e.g. 4 gives indices 3 and 2, and each
								// still active is dropped and counted as missed.
								multiDropCurrentProgress = (multiCurrentProgress-1);
								
								for(loopIndex=0; loopIndex<2; loopIndex++) {
									if(multiLiveTargets[multiDropCurrentProgress].gameObject.activeSelf == true) {
										multiLiveTargets[multiDropCurrentProgress].TargetDrop();
										targetsMissed++;
										lastHitByGrenade = false;
									}
									
									multiDropCurrentProgress--;
								}
							}
						}
					} else {
						// Here the targets were cleared before the deadline, so a ready hostage is
						// moved off by its own HostageTargetDrop coroutine instead of being
						// dropped.
						if(useHostageTargets) {
							if(hostageSequenceProgress > 0) {
								hostageDropProgress = hostageSequenceProgress-1;
								if(hostageLiveTargets[hostageDropProgress].isReady == true) {
									StartCoroutine(hostageLiveTargets[hostageDropProgress].HostageTargetDrop(liveTargets[currentProgress].transform, hostageDefaultPosition));
								}
							}
						}
					}
					
					if(isEventNightMode) {
						// Simple test for night mode to kick in
						if(currentProgress == NightController.nightModeTrigger) {
							NightController.SetTorchState(true);
							NightController.LightExplode();
						}
					}
					
					// On the last entry the time display is updated and the loop exits before
					// currentProgress could step past the array; e.g. length 10 stops at progress
					// 9.
					if(currentProgress >= (currentRangeSequence.Length-1)) {
						if(isCountDownTimer == false) {
							UpdateTimeDisplayGUI();
						} else {
							UpdateNegativeTimeDisplayGUI(rangeStartTime + rangeEndTime);
						}
						
						break;
					}
					
					else if((isActionRange == true) && (actionRangeProgress < cameraAnimationSequence.Length) && (currentRangeSequence[currentProgress] == cameraAnimationSequence[actionRangeProgress])) {	
						var animFadeSpeed = 1;
						
						// Camera rotation is restricted to ±15 during the move, and the wait for
						// the PopDown clip lets the target finish dropping first.
						StartCoroutine(ClampCameraRotation.RestrictCameraBounds(new Vector2(-15, 15)));
						
						yield return new WaitForSeconds(liveTargets[currentProgress].targetAnim["PopDown"].length);
						
						// The clip is added under its own name so it can be played and its speed
						// set by that name.
						playerCamera.animation.AddClip(actionSequenceAnimations[actionRangeProgress], actionSequenceAnimations[actionRangeProgress].name);
						playerCamera.animation[actionSequenceAnimations[actionRangeProgress].name].speed = animFadeSpeed;
						
						playerCamera.animation.Play(actionSequenceAnimations[actionRangeProgress].name);
						
						AudioHandler.LoadAnnounce(Announcement.NextWaypoint);
						
						UpdateTimeDisplayGUI();
						
						// The loop waits each frame until the clip stops or the range ends; only a
						// completed move adds its elapsed time to actionRangeAnimationTime and
						// advances actionRangeProgress.
						actionAnimationTimer = Time.time;
						
						while(rangeIsActive && playerCamera.animation.isPlaying) {
							yield return null;
						}
						
						if(rangeIsActive) {
							actionRangeAnimationTime += (Time.time - actionAnimationTimer);
							
							StopCoroutine("ClampCameraRotation.RestrictCameraBounds");
							ClampCameraRotation.RestoreCameraBounds();
							
							// The camera rotation is captured after the move so later code starts
							// from the new view.
							playerCameraRotation = playerCameraControls.transform.localEulerAngles;
							
							actionRangeProgress++;
						} else {
							break;
						}
					}
					
					// After advancing, the new entry is tagged as before, but a civilian match
					// also cancels any pending multi pop, and a hostage match clears the civilian
					// flag outright.
					currentProgress++;
					
					// Check against current target sequence to see if it is set to use civilian targets
					if(useCivTargets) {
						for(loopIndex=0; loopIndex<civTargetSequence.Length; loopIndex++) {
							if (currentRangeSequence[currentProgress] == civTargetSequence[loopIndex]) {
								isTargetCivilian = true;
								multiTargetPopup = false;
								break;
							}
						}
					}
					
					// Check against current target sequence to see if it is set to use hostage targets
					if(useHostageTargets) {
						for(loopIndex=0; loopIndex<hostageTargetSequence.Length; loopIndex++) {
							if (currentRangeSequence[currentProgress] == hostageTargetSequence[loopIndex]) {
								hostageTargetPopup = true;
								isTargetCivilian = false;
								break;
							}
						}
					}
					
					// Check against current target sequence to see if it is set to use multi-targets
					if(useMultiTargets && !isTargetCivilian) {
						for(loopIndex=0; loopIndex<multiTargetSequence.Length; loopIndex++) {
							if (currentRangeSequence[currentProgress] == multiTargetSequence[loopIndex]) {
								multiTargetPopup = true;
								break;
							}
						}
					}
					
					// Shooty targets are marked only on entries that are neither civilian nor
					// hostage.
					if(useShootyTargets && !isTargetCivilian && !hostageTargetPopup) {
						for(loopIndex=0; loopIndex<shootyTargetSequence.Length; loopIndex++) {
							if (currentRangeSequence[currentProgress] == shootyTargetSequence[loopIndex]) {
								liveTargets[currentProgress].isShootyTarget = true;
								break;
							}
						}
					}
					
					// The next target pops only when the previous target and both tempMulti slots
					// are no longer ready. Otherwise this step shows nothing, though
					// currentProgress has already advanced and the up time is restarted below.
					if( !liveTargets[currentProgress].isReady && !tempMulti[0].isReady && !tempMulti[1].isReady ) {
						liveTargets[currentProgress].gameObject.SetActive(true);
						
						if(hostageTargetPopup == true) {
							// With a hostage pending, the live target pops with the hostage
							// object, and the hostage pops against the live target at
							// hostageDefaultPosition.
							liveTargets[currentProgress].TargetPopup(hostageLiveTargets[hostageSequenceProgress].gameObject);
						} else {
							liveTargets[currentProgress].TargetPopup();
						}
						
						if(hostageTargetPopup == true) {
							announceHeadshots = false;
							
							hostageLiveTargets[hostageSequenceProgress].gameObject.SetActive(true);
							hostageLiveTargets[hostageSequenceProgress].TargetPopup(liveTargets[currentProgress].gameObject, hostageDefaultPosition);
							hostageSequenceProgress++;
							hostageTargetPopup = false;
						} else {
							// Turns headshot announcements back on for a popup without a hostage.
							announceHeadshots = true;
						}
						
						if(useMultiTargets){
							if(multiTargetPopup == true) {
								for(loopIndex=0; loopIndex<2; loopIndex++) {
									yield return new WaitForSeconds(multiTargetPopupDelay);
									
									if(rangeIsActive) {
										multiLiveTargets[multiCurrentProgress].gameObject.SetActive(true);
										multiLiveTargets[multiCurrentProgress].TargetPopup();
										tempMulti[loopIndex] = multiLiveTargets[multiCurrentProgress];
										multiCurrentProgress++;
										multiTargetPopup = false;
									} else {
										break;
									}
								}
							}
						} else {
							tempMulti[0] = liveTargets[currentProgress];
							tempMulti[1] = liveTargets[currentProgress];
						}
						
						if(GlobalControl.CURRENTGAMEMODE == GameMode.MarksmanRange) {
							// Marksman mode also shows the distance to the target at this index.
							ShowTargetDistance(currentProgress);
						}
					}
					
					// The new deadline is truncated to whole seconds: Time.time 12.7 plus 5 gives
					// 17.
					timeSinceLastPopup = (int)(Time.time + targetUpTime);
				}
				
				if(useShootyTargets) {
					// Shooty targets can hurt the player, and health below 1 ends the range with
					// playerDied set.
					SetHPBar(RangeEvent.playerHealth/100f);
					
					if(RangeEvent.playerHealth < 1) {
						playerDied = true;
						break;
					}
				}
				
				if(isCountDownTimer) {
					// A countdown ends at rangeStartTime + rangeEndTime with timeRanOut set. A
					// count-up range instead ends after three hostages are shot, except during
					// playback.
					if(Time.time > (rangeStartTime + rangeEndTime)) {
						timeRanOut = true;
						break;
					}
					
					UpdateNegativeTimeDisplayGUI(rangeStartTime + rangeEndTime);
				} else {
					UpdateTimeDisplayGUI();
					
					if(hostagesShot >= 3 && !PlaybackHandler.PLAYBACK_isPlayback) break;
				}
				
				if(GlobalControl.RENDERQUALITY > 1) {
					// Above render quality 1, each active volumetric light is turned to the
					// camera's yaw every frame, keeping its own pitch and roll.
					foreach(Transform volumetricLight in volumetricLights) {
						if(volumetricLight.gameObject.activeSelf) {
							Vector3 lightAngles = volumetricLight.eulerAngles;
							lightAngles.y = mainCamTrans.eulerAngles.y;
							volumetricLight.eulerAngles = lightAngles;
						}
					}
				}
				
				yield return null;
			}
		} else if(currentMode == GameMode.NominatedTarget) {
			int[] nomTargetController = null;
			var nomRoundsPlayed = 0;
			
			CreateNominatedIndicator(new Vector3(498.67f, 0.6f, 0));
			
			while(rangeIsActive) {
				// Each nominated round restarts the up time and draws a fresh set of liveTargets
				// indices, the first of which is the nominated one.
				timeSinceLastPopup = (int)(Time.time + nomTargetUptime);
				
				nomTargetController = RandomSequence(nomTargetMaxPopups, 0, liveTargets.Length);
				
				currentNominatedTargetIndex = nomTargetController[0];
				
				var nomIconSeq = new int[nomTargetController.Length];
				
				// The nominated target gets icon 0 to 3, and the others cycle through 0 to 4
				// skipping that icon; e.g. nominated 2 gives 0, 1, 3, 4, 0, 1.
				nomIconSeq[0] = Random.Range(0, 4);
				
				var subIcons = 0;
				
				for(loopIndex=1; loopIndex<nomTargetController.Length; loopIndex++) {
					if(subIcons > 4) {
						subIcons = 0;
					}
					
					if(subIcons == nomIconSeq[0]) {
						subIcons++;
					}
					
					nomIconSeq[loopIndex] = subIcons;
					
					subIcons++;
				}
				
				SetNominatedIndicator((NominatedIconType)nomIconSeq[0]);
				
				for(loopIndex=0; loopIndex<nomTargetController.Length; loopIndex++) {
					liveTargets[nomTargetController[loopIndex]].gameObject.SetActive(true);
					liveTargets[nomTargetController[loopIndex]].TargetPopup();
					liveTargets[nomTargetController[loopIndex]].ShowNomination(nomIconSeq[loopIndex]);
					
					// Every popped target in a round is set to instantDeath.
					liveTargets[nomTargetController[loopIndex]].instantDeath = true;
				}
				
				// Draws a red editor debug line to the nominated target for 5 seconds.
				Debug.DrawLine(Camera.main.transform.position, liveTargets[nomTargetController[0]].transform.position, Color.red, 5.0f);
				
				// A round lasts until the up time passes or the nominated target stops being
				// ready; hits on the other targets do not end it.
				while ( (Time.time <= timeSinceLastPopup) && (liveTargets[nomTargetController[0]].isReady) ) {
					yield return null;
				}
				
				HideNominatedIndicator();
				
				// Any target still ready at the end of the round is dropped.
				for(loopIndex=0; loopIndex<liveTargets.Length; loopIndex++) {
					if(liveTargets[loopIndex].isReady) {
						liveTargets[loopIndex].TargetDrop();
					}
				}
				
				nomRoundsPlayed++;
				
				// After nomTargetRangeLength rounds the loop ends; otherwise it pauses
				// nomTargetTimeBetweenRounds before the next.
				if(nomRoundsPlayed >= nomTargetRangeLength) {
					break;
				}
				
				yield return new WaitForSeconds(nomTargetTimeBetweenRounds);
			}
			
			// The indicator is destroyed whether the loop ended by round count or by the range
			// stopping.
			DestroyNominatedIndicator();
		} else if(currentMode == GameMode.MultiTargetRange) { //MultiTargetRange
			rangeEndTime = RangeEvent.modeTime_MultiTarget;
		
			// MultiTargetRange pops all numberOfTargets targets one after another, separated by
			// multiTargetPopupDelay.
			for (loopIndex=0; loopIndex<numberOfTargets; loopIndex++) {
				liveTargetObjects[loopIndex].SetActive (true);
				liveTargets[loopIndex].TargetPopup();
				
				yield return new WaitForSeconds(multiTargetPopupDelay);
			}
			
			//Wait for range to end
			while(rangeIsActive) {
				// On time out every still-active target is dropped and counted as missed and
				// timeRanOut is set, but the loop does not break here; it ends when the drop count
				// reaches numberOfTargets or the range stops.
				if(Time.time > (rangeStartTime + rangeEndTime)) {
					for(loopIndex=0; loopIndex<liveTargets.Length; loopIndex++) {
						if(liveTargetObjects[loopIndex].activeSelf == true) {
							liveTargets[loopIndex].TargetDrop();
							targetsMissed++;
						}
					}
					
					lastRayKnown = false;
					timeRanOut = true;
				}
				
				if(GlobalControl.RANGETARGETSDROPPED == numberOfTargets) {	
					// When the last ray is known and camera lerp is enabled, the final hit gets an
					// impact effect, a sound and a camera lerp.
					if(lastRayKnown && isCamLerpEnabled) {
						GlobalControl.CURRENTGUNHANDLER.ImpactParticle(lastRay, true);
						AudioHandler.PlayUISound(AudioHandler.aUIWoodSmack);
						StartCoroutine(FinalCamLerp(0.3f, 0.065f));
					}
					
					break;
				} else {
					UpdateNegativeTimeDisplayGUI(rangeStartTime + rangeEndTime);
				}
				
				yield return null;
			}
		} else if(currentMode == GameMode.WaveMode) {
			// WaveMode only waits here until rangeIsActive turns false.
			while(rangeIsActive) {
				yield return null;
			}
		} else if(currentMode == GameMode.Destruction) {
			// Destruction resets its hit count and counts down, ending when hits reach
			// numOfDestructionTargets or time runs out.
			GlobalControl.RANGEDESTRUCTIBLESHIT = 0;
			rangeEndTime = RangeEvent.modeTime_Destruction;
			isCountDownTimer = true;
			
			while(rangeIsActive) {
				if(GlobalControl.RANGEDESTRUCTIBLESHIT >= numOfDestructionTargets) {
					break;
				} else {
					if(Time.time > (rangeStartTime + rangeEndTime)) {
						timeRanOut = true;
						break;
					} else {
						UpdateNegativeTimeDisplayGUI(rangeStartTime + rangeEndTime);
					}
				}
				
				yield return null;
			}
		} else if(currentMode == GameMode.FlyingFruitRange) { //Field Target (trix shot variant)
			//Ensures all targets will be reset
			currentProgress = 0;
			
			// Both fruit counters are reset, because their sum decides when the range ends.
			RangeEvent.rangeTarget_DestructableHit = 0;
			RangeEvent.rangeTarget_DestructableDestroyed = 0;
			
			rangeEndTime = RangeEvent.modeTime_FlyingFruit;
			isCountDownTimer = true;
			
			// The first fruit launches at once and the rest every 0.25 s, up to a cap of 100.
			var lastLaunchTime = rangeStartTime;
			var launchInterval = 0.25f;
			
			//Generate initial target
			Vector3 force = new Vector3(Random.Range(-2f, 2f), Random.Range(-1f, 5f), Random.Range(5f, 10f));
			GameObject currentTarget;
			GameObject[] destructionSpawnPoints = destructionTargetObject;
			var spawnIndex = 0;
			
			numOfDestructionTargets = 100;
			
			// Each fruit is a copy of a spawn point object at that point's position with a random
			// rotation, placed under the same parent and activated before the push.
			currentTarget = (GameObject)Instantiate(destructionSpawnPoints[spawnIndex], destructionSpawnPoints[spawnIndex].transform.position, Random.rotation);
			currentTarget.transform.parent = destructionSpawnPoints[spawnIndex].transform.parent;
			currentTarget.SetActive(true);
			currentTarget.rigidbody.AddForce(force, ForceMode.Impulse);
			
			currentProgress++;
			// Spawn points are used in turn, e.g. with three points: 0, 1, 2, 0.
			spawnIndex = (spawnIndex + 1) % destructionSpawnPoints.Length;
			
			while(rangeIsActive) {
				if(currentProgress < numOfDestructionTargets) {
					if(Time.time > (lastLaunchTime + launchInterval)) {
						force = new Vector3(Random.Range(-2f, 2f), Random.Range(-1f, 5f), Random.Range(5f, 10f));
						
						currentTarget = (GameObject)Instantiate(destructionSpawnPoints[spawnIndex], destructionSpawnPoints[spawnIndex].transform.position, Random.rotation);
						currentTarget.transform.parent = destructionSpawnPoints[spawnIndex].transform.parent;
						currentTarget.SetActive(true);
						currentTarget.rigidbody.AddForce(force, ForceMode.Impulse);
						
						lastLaunchTime = Time.time;
						
						currentProgress++;
						spawnIndex++;
						
						if(spawnIndex == destructionSpawnPoints.Length) spawnIndex = 0;
					}
				}
				
				// The range ends once hit plus destroyed fruit reach numOfDestructionTargets, or
				// when time runs out.
				if((RangeEvent.rangeTarget_DestructableHit + RangeEvent.rangeTarget_DestructableDestroyed) >= numOfDestructionTargets) {
					break;
				} else {
					if(Time.time > (rangeStartTime + rangeEndTime)) {
						timeRanOut = true;
						break;
					} else {
						UpdateNegativeTimeDisplayGUI(rangeStartTime + rangeEndTime);
					}
				}
				
				yield return null;
			}
		} else if(currentMode == GameMode.Zombie) {	//Zombie
			// The timer is started by name so the exits below can stop it by that name.
			StartCoroutine("AdditionalTimer");
			
			while(rangeIsActive) {
				SetHPBar(RangeEvent.playerHealth/100f);
				
				if(RangeEvent.playerHealth < 1) {
					StopCoroutine("AdditionalTimer"); //<--- The Timer Is A Coroutine, Not An Actual Function.  Also, Not A Good Way To Kill Coroutines, But Works
					playerDied = true;
					break;
				}
				
				// Dropping every live target also ends the zombie range.
				if(GlobalControl.RANGETARGETSDROPPED >= liveTargets.Length) {
					StopCoroutine("AdditionalTimer"); //<--- The Timer Is A Coroutine, Not An Actual Function.  Also, Not A Good Way To Kill Coroutines, But Works
					break;
				}
				
				// One zombie is released per pass, with zTimeWait between passes. Indices below
				// zombieRunners move at zombieRunnerSpeed and are flagged as runners; e.g. with 2
				// runners, zombies 0 and 1 run.
				if(currentProgress < zombieCount) {
					ZombieHandler currentZombie;
					
					currentZombie = (ZombieHandler)zombieMovers[currentProgress].GetComponent("ZombieHandler");
					
					if(currentProgress >= zombieRunners) {
						currentZombie.zombieAnimationSpeed = zombieSpeed;
						zombieMovers[currentProgress].animation[animNameArray[zIndex]].speed = zombieSpeed;
					} else {
						currentZombie.zombieAnimationSpeed = RangeEvent.zombieRunnerSpeed;
						zombieMovers[currentProgress].animation[animNameArray[zIndex]].speed = RangeEvent.zombieRunnerSpeed;
						liveTargets[currentProgress].zombieRunner = true;
					}
					
					zombieMovers[currentProgress].Play(animNameArray[zombieSpawnSequence[zIndex]]);

					liveTargets[currentProgress].gameObject.SetActive(true);
					liveTargets[currentProgress].TargetPopup();
					
					currentProgress++;
					zIndex++;
					
					// zIndex wraps at zombieSequenceLength, so only that many paths are used; e.g.
					// 4 gives 0, 1, 2, 3, 0.
					if(zIndex == zombieSequenceLength) zIndex = 0;
				} else if(alreadyWaited == false) {
					// After the last spawn, targetUpTime is extended once by one clip length
					// divided by zombieSpeed, with zIndex stepped back one and held at 0 or above.
					zIndex--;
					if(zIndex < 0) zIndex = 0;
						
					targetUpTime += (zombieMovers[currentProgress-1].animation[animNameArray[zIndex]].length/zombieSpeed);
						
					alreadyWaited = true;
				}
				
				if(isEventNightMode) {
					// Simple test for night mode to kick in
					if(currentProgress == NightController.nightModeTrigger) {
						NightController.SetTorchState(true);
						NightController.LightExplode();
					}
				}
				
				yield return new WaitForSeconds(zTimeWait);
			}
		} else if(currentMode == GameMode.ShootingAlley) { //Shooting Alley
			while(rangeIsActive) {
				//Just sit and wait for player input
				yield return null;
			}
		} else if(currentMode == GameMode.SideshowRange) { //SideShow-RapidFire
			// Sideshow counts down and ends when hits reach numOfSideshowTargets or time runs out.
			isCountDownTimer = true;
			
			while(rangeIsActive) {
				if(GlobalControl.RANGETARGETSHIT >= numOfSideshowTargets) {
					break;
				} else {
					if(Time.time > (rangeStartTime + rangeEndTime)) {
						timeRanOut = true;
						break;
					} else {
						UpdateNegativeTimeDisplayGUI(rangeStartTime + rangeEndTime);
					}
				}
			
				yield return null;
			}
		}
		
    if(debugDisplay) Debug.Log("StartRange() : Range Is Finished");
    
    // timeFinished is recorded whichever loop ended.
    timeFinished = Time.time;
	
		// EndRange starts only if the range is still active; if rangeIsActive was cleared
		// elsewhere, nothing is started here.
		if(rangeIsActive) StartCoroutine(EndRange());
	}

}

using System;
using System.Collections;
using UnityEngine;

public partial class SpawnedRangeHandler : MonoBehaviour
{
    // Links to the menu, the tutorial, the scene handler and the active ladder and event.
    public bool debugDisplay;
    public MenuInterface menuInterface;
    public TutorialHandler tutorialHandler;
    public MenuSceneHandler SceneHandler;
    public Ladder currentLadder;
    public LadderEvent currentRangeEvent;
    public int currentLadderProgress;
    public float listIndex;
    public float indexValue;

    // Round state.
    public bool rangeIsActive;
    public bool rangeIsEnding;
    public bool isActionRange;
    public bool isQualifier;
    public bool isCountDownTimer;
    public bool isCountDownHarshlyScored;
    public bool isDailyRange;
    public bool isEventNightMode;
    public bool targetsActive;
    public bool needsInitTarget;
    public bool playerDied;
    public bool timeRanOut;
    public bool announceHeadshots;
    public bool lastHitByGrenade;
    public bool lastRayKnown;
    public RaycastHit lastRay;
    public bool isCamLerpEnabled;
    public bool cameraCutting;
    public float rangeStartTime;
    public float rangeEndTime;
    public float qualifierEndTime;
    public float timeFinished;
    public int timeSinceLastPopup;

    // Sequence and difficulty.
    public int i20;
    public int i0;
    public int offsetSequenceNum;
    public int sequenceLength;
    public int sequenceRepeat;
    public int[] sequenceOffset;
    public int[] currentRangeSequence;
    public UnityScript.Lang.Array mergeArrays;
    public int numberOfTargets;
    public int targetHealth;
    public int targetHealthDefault;
    public float targetUpTime;
    public float targetMoveSpeed;
    public float targetShootDelay;
    public float movingTargetPercent;
    public int numberMultiTargets;
    public int numberOfCivTargets;
    public int numberOfHosTargets;
    public bool useCivTargets;
    public bool useHostageTargets;
    public bool useMultiTargets;
    public bool useMovingTargets;
    public bool useHpTargets;
    public bool useShootyTargets;
    public int[] civTargetSequence;
    public int[] hostageTargetSequence;
    public int[] multiTargetSequence;
    public int[] multiHpTargetSequence;
    public int[] hpTargetSequence;
    public int[] movingTargetSequence;
    public int[] shootyTargetSequence;
    public float idealTargetResponseTime;

    // Progress through the sequence and the score counts.
    public int currentProgress;
    public int multiCurrentProgress;
    public int multiDropCurrentProgress;
    public int hostageSequenceProgress;
    public int hostageDropProgress;
    public bool isTargetCivilian;
    public bool hostageTargetPopup;
    public bool multiTargetPopup;
    public float multiTargetPopupDelay;
    public int targetsMissed;
    public int hostagesShot;
    public int totalHitPoints;
    public int totalHostileTargets;
    public int totalHostages;

    // Spawned targets. The ID tables map collider instance IDs to array indexes.
    public string initTargetToSpawn;
    public GameObject spawnContainer;
    public GameObject targetContainer;
    public int targetPrefabChildren;
    public int liveTargetSpawnChildren;
    public GameObject[] liveTargetObjects;
    public TargetHandler[] liveTargets;
    public Vector3[] liveTargetPositions;
    public Hashtable liveTargetsID;
    public GameObject[] multiTargetSpawns;
    public GameObject[] multiLiveTargetObjects;
    public TargetHandler[] multiLiveTargets;
    public Hashtable multiLiveTargetsID;
    public TargetHandler[] tempMulti;
    public GameObject[] hostageTargetSpawns;
    public GameObject[] hostageTargetObjects;
    public TargetHandler[] hostageLiveTargets;
    public Hashtable hostageTargetsID;
    public Vector3 hostageDefaultPosition;
    public GameObject[] bonusTargetObjects;
    public TargetHandler[] bonusTargets;
    public Vector2 bonusTargetUpTime;
    public GameObject[] coinObjects;
    public Transform[] coinTransforms;
    public int coinIndex;

    // Action range: one static prefab per event and the camera moves between them.
    public GameObject[] actionTargetPrefabs;
    public int[] cameraAnimationSequence;
    public AnimationClip[] actionSequenceAnimations;
    public int actionRangeProgress;
    public float actionAnimationTimer;
    public float actionRangeAnimationTime;

    // Nominated target.
    public int nomTargetRangeLength;
    public int nomTargetMaxPopups;
    public float nomTargetUptime;
    public float nomTargetTimeBetweenRounds;
    public int currentNominatedTargetIndex;

    // Destruction and flying fruit.
    public GameObject demoSpawnGroup;
    public GameObject[] destructionTargetObject;
    public int numOfDestructionTargets;

    // Zombie.
    public int zombieCount;
    public float zombieSpeed;
    public float zombieSpawnTime;
    public int zombieRunners;
    public int zombieSequenceLength;
    public int[] zombieTargetSequence;
    public int[] zombieSpawnSequence;
    public GameObject zombieAnimationObject;
    public GameObject zombieScratchParent;
    public GameObject zombieTargetSpawns;
    public Animation[] zombieMovers;

    // Shooting alley.
    public Transform playerTarget;
    public bool moveTarget;
    public bool isTargetForward;
    public int currentTargetLevel;
    public float lerpRate;
    public AudioSource alleyAudioSource;
    public AudioClip alleyConveyorStartAudio;
    public AudioClip alleyConveyorStopAudio;

    // Sideshow.
    public GameObject bullseyeTextParent;
    public GameObject[] sideshowTargetObjects;
    public SideshowTargetHandler[] sideshowLiveTargets;
    public Hashtable sideshowTargetsID;
    public int numOfSideshowTargets;
    public int sideshowTargetHealth;
    public float sideshowTimeHandicap;
    public float shotgunTimeHandicap;
    public float sideshowIdealTime;

    // Camera, scene props and GUI.
    public Camera mainCam;
    public Transform mainCamTrans;
    public GameObject playerCamera;
    public GameObject playerCameraControls;
    public Vector3 playerCameraRotation;
    public Transform[] volumetricLights;
    public RangeExtrasHandler[] rangeExtrasHandlers;
    public GameObject[] rangeCountDown;
    public UIInteractivePanel[] rangeCountDownPrefab;
    public SpriteText timeCountGUI;

    // First-range tutorial: time only counts while the player is touching.
    public bool shootyCounting;
    public bool isTutCountFiring;

    public IEnumerator SpawnTargets(GameMode gameMode)
    {
        InitSpawnTargets();
        string spawnTargetParentID = null;
        string spawnPrefabPath = null;
        string spawnCollectiblePrefabPath = null;
        bool isWave = false;
        SpawnType spawnType = default(SpawnType);
        GameObject[] spawnTargets = null;
        TargetType[] zombieMixTypes = null;
        int[] zombieMixMaxDamage = null;
        GameMode mode = gameMode;
        if (mode == GameMode.MarksmanRange || mode == GameMode.SimpleRange)
        {
            spawnType = SpawnType.NamedSpawns;
            spawnPrefabPath = PackHandler.GetPrefabToSpawn(currentLadder.ladderPack, TargetType.Default);
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Static/Static_Targets_" + PackHandler.rangePrefix[currentLadder.ladderPack] + currentRangeEvent.eventRange;
            SetDifficultyValues();
            // Each spawn is used sequenceRepeat times. For example, a length of 6 with 2 repeats
            // gives 12 targets.
            numberOfTargets = sequenceLength * sequenceRepeat;
            if (debugDisplay)
            {
                Debug.Log("SpawnTargets() : || ------------------------------------ || Target Up Time = " + targetUpTime + ", Numer of Targets = " + numberOfTargets + ", targetHealth = " + targetHealth + ", targetMoveSpeed = " + targetMoveSpeed + ", sequenceLength = " + sequenceLength + ", sequenceOffset = [" + sequenceOffset[0] + "], [" + sequenceOffset[1] + "], movingTargetPercent = " + movingTargetPercent + ", numberMultiTargets = " + numberMultiTargets + ", number of Civilians = " + numberOfCivTargets + ", number of Hostages = " + numberOfHosTargets);
            }
            currentRangeSequence = new int[sequenceLength];
            i20 = sequenceOffset[0];
            // Fills from offsetSequenceNum, which must start at 0 and stay within sequenceLength.
            for (; i20 < sequenceOffset[1]; offsetSequenceNum += 1, i20 += 1)
                currentRangeSequence[offsetSequenceNum] = i20;
            UnityScript.Lang.Array second = new UnityScript.Lang.Array((IEnumerable)currentRangeSequence);
            mergeArrays = new UnityScript.Lang.Array((IEnumerable)second);
            // The sequence is joined to a copy of itself, so every spawn point is used twice. For
            // example, offsets [2,5] give 2,3,4,2,3,4. Entries at or after sequenceLength form the
            // second ("_B") pass.
            currentRangeSequence = (int[])second.Concat((System.Collections.ICollection)mergeArrays, new object[0]).ToBuiltin(typeof(int));
            GenerateDifficultySequences();
        }
        else if (mode == GameMode.ActionRange)
        {
            int[] actionBounds = null;
            LadderEvent[] actionSequence = null;
            int actionLength = 0;
            int actionSequenceStart = 0;
            string weaponType = GlobalControl.ACTIVEWEAPON.weaponType.ToString();
            isActionRange = true;
            spawnPrefabPath = PackHandler.GetPrefabToSpawn(currentLadder.ladderPack, TargetType.Default);
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Static/Static_Targets_" + PackHandler.rangePrefix[currentLadder.ladderPack];
            string ladderName = currentLadder.ladderName;
            if (ladderName == "Action")
            {
                int[] actionProgression = PackHandler.actionSequenceSteps[currentLadder.ladderPack];
                bool actionTrue = true;
                // Each band is tested in order, so listIndex below actionProgression[0] gives
                // 2-event sequences, then 3, 4 and 5. listIndex must be below
                // actionProgression[3]. Otherwise actionLength stays 0 and actionTargetPrefabs[0]
                // cannot be read further down.
                if (actionTrue == listIndex < actionProgression[0])
                {
                    actionLength = 2;
                    actionSequenceStart = (int)(listIndex * actionLength);
                }
                else if (actionTrue == listIndex < actionProgression[1])
                {
                    actionLength = 3;
                    // The start is the sum of all shorter bands laid end to end in
                    // LadderEvents.actionSequence. For example, with progression [3,6,9,12] and
                    // listIndex 4: 3*2 + (4-3)*3 = 9, so events 9..11 are used.
                    actionSequenceStart = (int)(
                        actionProgression[0] * 2 +
                        (listIndex - actionProgression[0]) * actionLength
                        );
                }
                else if (actionTrue == listIndex < actionProgression[2])
                {
                    actionLength = 4;
                    // With progression [3,6,9,12] and listIndex 7: 3*2 + 3*3 + (7-6)*4 = 19, so
                    // events 19..22 are used.
                    actionSequenceStart = (int)(
                        actionProgression[0] * 2 +
                        (actionProgression[1] - actionProgression[0]) * 3 +
                        (listIndex - actionProgression[1]) * actionLength
                        );
                }
                else if (actionTrue == listIndex < actionProgression[3])
                {
                    actionLength = 5;
                    // With progression [3,6,9,12] and listIndex 10: 6 + 9 + 3*4 + (10-9)*5 = 42,
                    // so events 42..46 are used.
                    actionSequenceStart = (int)(
                        actionProgression[0] * 2 +
                        (actionProgression[1] - actionProgression[0]) * 3 +
                        (actionProgression[2] - actionProgression[1]) * 4 +
                        (listIndex - actionProgression[2]) * actionLength
                        );
                }
                actionSequence = new LadderEvent[actionLength];
                Debug.Log("LadderEvents.actionSequence[ currentLadder.ladderPack ].length = " +
                    LadderEvents.actionSequence[currentLadder.ladderPack].Length
                    + ", actionSequenceStart = " + actionSequenceStart + ", actionLength = " + actionLength);
                i20 = 0;
                // actionSequenceStart is advanced in step with i20, so it must leave room for
                // actionLength events in the pack's sequence.
                for (; i20 < actionLength; actionSequenceStart += 1, i20 += 1)
                    actionSequence[i20] = LadderEvents.actionSequence[currentLadder.ladderPack][actionSequenceStart];
            }
            else if (ladderName == weaponType + " Competition")
            {
                actionSequence = currentLadder.ladderEvents;
                actionBounds = new int[] { 1, currentLadder.ladderEvents.Length };
                // Event count grows with indexValue from 1 to the ladder's event total. For
                // example, 5 events at indexValue 0.5 gives Lerp 3, rounded to 3.
                actionLength = Mathf.RoundToInt(
                    Mathf.Lerp(actionBounds[0], actionBounds[1], indexValue)
                    );
                // The first entry of a competition ladder is a single-target timed qualifier that
                // uses the circle target.
                if (listIndex == 0)
                {
                    isQualifier = true;
                    rangeEndTime = qualifierEndTime;
                    isCountDownTimer = true;
                    isCountDownHarshlyScored = true;
                    actionLength = 1;
                    spawnPrefabPath = "RangeTargets/Target_Circle";
                }
            }
            spawnContainer = new GameObject("SpawnContainer");
            actionTargetPrefabs = new GameObject[actionLength];
            i20 = 0;
            // The parent is set in the loop step, after the instance exists. Each prefab is loaded
            // by appending the event's range to the static-targets path.
            for (; i20 < actionTargetPrefabs.Length; actionTargetPrefabs[i20].transform.parent = spawnContainer.transform, i20 += 1)
                actionTargetPrefabs[i20] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(spawnCollectiblePrefabPath + actionSequence[i20].eventRange));
            targetPrefabChildren = actionTargetPrefabs[0].transform.childCount;
            // One child of each prefab is the camera spawn point, which is skipped when spawn
            // points are gathered. It is therefore not counted here.
            targetPrefabChildren--;
            SetDifficultyValues();
            numberOfTargets = sequenceLength;
            // Holds sequenceLength entries per prefab. This assumes sequenceOffset[1] -
            // sequenceOffset[0] equals sequenceLength and that offsetSequenceNum starts at 0.
            currentRangeSequence = new int[sequenceLength * actionTargetPrefabs.Length];
            i20 = 0;
            while (i20 < actionTargetPrefabs.Length)
            {
                int j = sequenceOffset[0];
                for (; j < sequenceOffset[1]; offsetSequenceNum += 1, j += 1)
                    currentRangeSequence[offsetSequenceNum] = j + targetPrefabChildren * i20;
                i20 += 1;
            }
            GenerateDifficultySequences();
            // The camera moves after the last in-sequence target of each prefab. With N prefabs
            // there are N-1 moves, so a single prefab yields empty arrays.
            int animationIndex = sequenceOffset[1] - 1;
            cameraAnimationSequence = new int[actionTargetPrefabs.Length - 1];
            i20 = 0;
            for (; i20 < cameraAnimationSequence.Length; i20 += 1)
            {
                if (i20 == 0)
                    cameraAnimationSequence[i20] = animationIndex;
                else
                    cameraAnimationSequence[i20] = animationIndex + targetPrefabChildren * i20;
            }
            GameObject animationPath = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RangePrefabs/CameraAnimations/" + PackHandler.rangePrefix[currentLadder.ladderPack] + "_CameraAnims"));
            actionSequenceAnimations = new AnimationClip[actionTargetPrefabs.Length - 1];
            i20 = 0;
            for (; i20 < actionSequenceAnimations.Length; i20 += 1)
                actionSequenceAnimations[i20] = animationPath.animation[PackHandler.rangePrefix[currentLadder.ladderPack] + actionSequence[i20].eventRange + "-" + PackHandler.rangePrefix[currentLadder.ladderPack] + actionSequence[i20 + 1].eventRange].clip;
            // Only the clips are kept. The instantiated holder object is not needed once they are
            // read.
            UnityEngine.Object.Destroy(animationPath);
        }
        else if (mode == GameMode.NominatedTarget)
        {
            spawnTargetParentID = "TargetSpawn_Nom";
            spawnPrefabPath = "RangeTargets/Target_Nominated";
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Prefab_Targets_" + PackHandler.rangePrefix[currentLadder.ladderPack] + currentRangeEvent.eventRange;
            spawnType = SpawnType.Tagged;
        }
        else if (mode == GameMode.WaveMode)
        {
            spawnTargetParentID = "TargetSpawn_Wave";
            spawnPrefabPath = "RangeTargets/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Target_Zombie";
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/Prefab_Targets_" + PackHandler.rangePrefix[currentLadder.ladderPack] + currentRangeEvent.eventRange;
            isWave = true;
        }
        else if (mode == GameMode.FlyingFruitRange || mode == GameMode.Destruction)
        {
            string spawnContainerPath = null;
            spawnContainerPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Destruction/Destruction_" + PackHandler.rangePrefix[currentLadder.ladderPack] + currentRangeEvent.eventRange;
            demoSpawnGroup = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(spawnContainerPath), Vector3.zero, Quaternion.identity);
            spawnContainer = demoSpawnGroup;
            menuInterface.InitFloatingText();
            isDailyRange = true;
        }
        else if (mode == GameMode.Zombie)
        {
            spawnPrefabPath = "RangeTargets/Target_Zombie";
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Zombie/Zombie_" + PackHandler.rangePrefix[currentLadder.ladderPack] + currentRangeEvent.eventRange;
            spawnType = SpawnType.Zombie;
            // The int cast truncates. For example, a min of 10, a max of 20 and indexValue 0.55
            // give 15.5, which becomes 15.
            zombieCount = (int)Mathf.Lerp(currentLadder.ladderMinZCount, currentLadder.ladderMaxZCount, indexValue);
            zombieSpeed = Mathf.Lerp(currentLadder.ladderMinZSpeed, currentLadder.ladderMaxZSpeed, indexValue);
            zombieSpawnTime = Mathf.Lerp(currentLadder.ladderMinZSpawnTime, currentLadder.ladderMaxZSpawnTime, indexValue);
            zombieRunners = (int)Mathf.Lerp(currentLadder.ladderMinMixed, currentLadder.ladderMaxMixed, indexValue);
            zombieMixTypes = new TargetType[] { TargetType.Zombie1, TargetType.Zombie2, TargetType.Zombie3 };
            zombieMixMaxDamage = new int[] { 200, 250, 300 };
            GameObject zombieAnimsPath = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(spawnCollectiblePrefabPath));
            zombieAnimsPath.name = "ZombieAnimationObject";
            foreach (Transform zombieAnimChild in zombieAnimsPath.transform)
            {
                UnityEngine.Object.Destroy(zombieAnimChild.gameObject);
            }
            // Destroy takes effect at the end of the frame. Waiting one frame lets the template
            // lose its children before it is cloned per zombie.
            yield return null;
            zombieAnimationObject = zombieAnimsPath;
            zombieTargetSequence = new int[zombieCount];
            int zombieTypeIndex = 0;
            i20 = 0;
            // Zombie types cycle 0,1,2,0,... so any count mixes the three types evenly. For
            // example, 5 zombies give 0,1,2,0,1.
            while (i20 < zombieCount)
            {
                zombieTargetSequence[i20] = zombieTypeIndex;
                zombieTypeIndex += 1;
                if (zombieTypeIndex > 2)
                    zombieTypeIndex = 0;
                // totalHitPoints is accumulated from zombieMixMaxDamage after the type index has
                // advanced, with a factor of 2 per zombie.
                totalHitPoints += 2 * zombieMixMaxDamage[zombieTypeIndex];
                i20 += 1;
            }
            currentRangeSequence = zombieTargetSequence;
            totalHostileTargets = zombieCount;
            // The whole round lasts one spawn interval per zombie. For example, 2 s and 10 zombies
            // give 20 s.
            targetUpTime = zombieSpawnTime * zombieCount;
            numberOfTargets = zombieCount;
            if (debugDisplay)
            {
                Debug.Log("SpawnTargets() : || ------------------------------------ || indexValue = " + indexValue + ", zombieCount = " + zombieCount + ", zombieSpeed = " + zombieSpeed + ", zombieSpawnTime = " + zombieSpawnTime + ", totalHitPoints = " + totalHitPoints);
            }
            zombieScratchParent = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RangeTargets/Zombie_ScratchParent"), Vector3.zero, Quaternion.identity);
            zombieScratchParent.transform.parent = menuInterface.transform;
            zombieScratchParent.transform.position = menuInterface.transform.position;
        }
        else if (mode == GameMode.MultiTargetRange)
        {
            string levelCheck = GlobalControl.CURRENTACTIVELADDER.ladderName;
            spawnType = SpawnType.NamedSpawns;
            spawnPrefabPath = "RangeTargets/Target_" + PackHandler.targetNames[currentLadder.ladderPack];
            spawnTargetParentID = "TargetSpawn_MultiTarget";
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Static/Static_Targets_" + PackHandler.rangePrefix[currentLadder.ladderPack] + currentRangeEvent.eventRange;
            // Truncated like the zombie count. For example, 4..8 at indexValue 0.9 gives 7.6,
            // which becomes 7.
            numberOfTargets = (int)Mathf.Lerp(currentLadder.ladderMinTargets, currentLadder.ladderMaxTargets, indexValue);
            var ladderProgress = currentLadderProgress;
            targetUpTime = 30f;
            targetMoveSpeed = 0;
            targetHealth = 25;
        }
        else if (mode == GameMode.ShootingAlley)
        {
            spawnType = SpawnType.NamedSpawns;
            spawnPrefabPath = "RangeTargets/Target_Clamp";
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/" + "Prefab_Targets_ShootingAlley_01";
            targetsActive = true;
            currentRangeSequence = new int[6];
            i20 = 0;
            for (; i20 < currentRangeSequence.Length; i20 += 1)
                currentRangeSequence[i20] = i20;
            // The alley always uses the first 6 spawn points in order.
            sequenceLength = currentRangeSequence.Length;
        }
        else if (mode == GameMode.SideshowRange)
        {
            GameObject spawnCase;
            SideshowMechanismSpawner spawnComponent;

            needsInitTarget = false;
            bullseyeTextParent = new GameObject("Bullseye UI Text");
            spawnCase = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RangePrefabs/Daily/Prefab_SideshowRangeBase"), PackHandler.GetMechPosition(), PackHandler.GetMechRotation());
            spawnComponent = (SideshowMechanismSpawner)spawnCase.GetComponent(typeof(SideshowMechanismSpawner));
            spawnComponent.SpawnMech(currentRangeEvent.eventRange);
            spawnContainer = spawnCase;
            rangeEndTime = currentRangeEvent.eventTimeLimit;

            sideshowTargetMode currentTargetMode = spawnComponent.targetMode;
            if (currentTargetMode == sideshowTargetMode.standard)
            {
            }
            else if (currentTargetMode != sideshowTargetMode.yes_no)
            {
                if (currentTargetMode == sideshowTargetMode.designated)
                    rangeEndTime += sideshowTimeHandicap;
            }
            if (GlobalControl.ACTIVEWEAPON.weaponType == WeaponType.Shotgun && LoanedWeapon.isUsingLoanedWeapon)
                rangeEndTime += shotgunTimeHandicap;
            if (GlobalControl.UNLOCKALL && MapView.unlockAllDailyEvents)
                rangeEndTime = 10000000;

            numOfSideshowTargets = ((SideshowSequencer)spawnContainer.GetComponent(typeof(SideshowSequencer))).GetNumTargetsRequiredToWin();
            numberOfTargets = numOfSideshowTargets;
            totalHostileTargets = numOfSideshowTargets;
            // Time is shared equally per target. For example, 60 s with 12 targets gives 5 s each.
            targetUpTime = rangeEndTime / numOfSideshowTargets;
            idealTargetResponseTime = sideshowIdealTime;
            // Sideshow hit points are the same for every target, unlike the zombie mix.
            totalHitPoints = totalHostileTargets * sideshowTargetHealth;
            isDailyRange = true;

            if (debugDisplay)
            {
                Debug.Log("SpawnTargets() : || ------------------------------------ || numOfSideshowTargets = " + numOfSideshowTargets + ", targetUpTime = " + targetUpTime + ", totalHitPoints = " + totalHitPoints + ", rangeEndTime = " + rangeEndTime);
            }
        }
        ShowDontShootUI(gameMode);
        if (!tutorialHandler.IsTutorialEnded())
            CalculateTutorialRequirements();
        UnityScript.Lang.Array spawnArray = new UnityScript.Lang.Array();
        GameObject[] spawnChildren = null;
        if (isActionRange)
        {
            i20 = 0;
            while (i20 < actionTargetPrefabs.Length)
            {
                spawnChildren = TransformExtensions.GetOrderChildren(actionTargetPrefabs[i20].transform);
                int th = 0;
                for (th = 0; th < spawnChildren.Length; th++)
                    if (spawnChildren[th].name != "SPAWNPOINT_StaticRangeCamera")
                        spawnArray.Push(spawnChildren[th]);
                i20 += 1;
            }
            spawnTargets = (GameObject[])spawnArray.ToBuiltin(typeof(GameObject));
        }
        else
        {
            if (debugDisplay)
                Debug.Log(" Trying to load: " + spawnCollectiblePrefabPath);
            // Action, destruction and sideshow modes leave this path null and keep the container
            // they already created.
            if (!string.IsNullOrEmpty(spawnCollectiblePrefabPath))
                spawnContainer = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(spawnCollectiblePrefabPath), Vector3.zero, Quaternion.identity);
            spawnContainer.name = "SpawnContainer";
            spawnContainer.SetActive(true);
            if (spawnType == SpawnType.Tagged)
            {
                spawnTargets = GameObject.FindGameObjectsWithTag(spawnTargetParentID);
            }
            else if (spawnType == SpawnType.NamedSpawns)
            {
                spawnChildren = TransformExtensions.GetOrderChildren(spawnContainer.transform);
                i20 = 0;
                for (; i20 < spawnChildren.Length; i20 += 1)
                    if (spawnChildren[i20].name != "SPAWNPOINT_StaticRangeCamera")
                        spawnArray.Push(spawnChildren[i20]);
                spawnTargets = (GameObject[])spawnArray.ToBuiltin(typeof(GameObject));
            }
            else if (spawnType == SpawnType.Zombie)
            {
                zombieTargetSpawns = new GameObject("ZombieTargetSpawns");
                spawnTargets = new GameObject[zombieCount];
                zombieMovers = new Animation[spawnTargets.Length];
                int k = 0;
                for (; k < spawnTargets.Length; spawnTargets[k].transform.parent = zombieTargetSpawns.transform, k++)
                    spawnTargets[k] = new GameObject("ZombieSpawn_" + k);
            }
            else if (debugDisplay)
                Debug.Log("SpawnTargets() : SpawnType not defined, please define a spawn type for this GameMode.");
        }
        SpawnHandler[] spawnPointTypes = null;
        int n = 0;
        // spawnPointTypes stays null when there are no spawns. The placement loop then uses zombie
        // or default prefabs.
        if (spawnTargets.Length > 0)
        {
            spawnPointTypes = new SpawnHandler[spawnTargets.Length];
            n = 0;
            for (; n < spawnTargets.Length; n++)
                spawnPointTypes[n] = (SpawnHandler)spawnTargets[n].GetComponent(typeof(SpawnHandler));
        }
        if (useMultiTargets)
        {
            UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
            foreach (GameObject spawn in spawnArray)
            {
                foreach (Transform spawnChild in spawn.transform)
                {
                    if (spawnChild.tag == "Multi_Target")
                    {
                        arr.Add(spawnChild.gameObject);
                    }
                }
            }
            multiTargetSpawns = (GameObject[])arr.ToBuiltin(typeof(GameObject));
            arr = null;
            // Every sequence entry has room for two multi targets, matching the two multi spawns
            // per point.
            multiLiveTargets = new TargetHandler[
                currentRangeSequence.Length * 2
            ];
            multiLiveTargetObjects = new GameObject[
                currentRangeSequence.Length * 2
            ];
            multiLiveTargetsID = new Hashtable();
        }
        int hostageIndex = 0;
        if (useHostageTargets)
        {
            hostageIndex = 0;
            // Hostage arrays are sized for every hostage entry in each repeat pass. hostageIndex
            // grows once per placed hostage.
            hostageLiveTargets = new TargetHandler[
                hostageTargetSequence.Length *
                sequenceRepeat
            ];
            hostageTargetObjects = new GameObject[
                hostageTargetSequence.Length *
                sequenceRepeat
            ];
            hostageTargetsID = new Hashtable();
            UnityScript.Lang.Array arr2 = new UnityScript.Lang.Array();
            foreach (GameObject spawn in spawnArray)
            {
                foreach (Transform spawnChild in spawn.transform)
                {
                    if (spawnChild.tag == "Hostage_Target")
                    {
                        arr2.Add(spawnChild.gameObject);
                    }
                }
            }
            hostageTargetSpawns = (GameObject[])arr2.ToBuiltin(typeof(GameObject));
        }
        spawnArray = null;
        liveTargetsID = new Hashtable();
        liveTargets = new TargetHandler[currentRangeSequence.Length];
        liveTargetObjects = new GameObject[currentRangeSequence.Length];
        liveTargetPositions = new Vector3[currentRangeSequence.Length];
        targetContainer = new GameObject("TargetContainer");
        string thisSpawnTarget = null;
        SpawnHandler thisSpawnHP = null;
        int currentHostileTargets = 0;
        int currentCivilianTargets = 0;
        int currentNoneHostileTargets = 0;
        int currentHurtTargets = 0;
        n = 0;
        while (n < currentRangeSequence.Length)
        {
            if (spawnPointTypes != null) thisSpawnHP = spawnPointTypes[currentRangeSequence[n]];
            if (useCivTargets)
            {
                // A spawn listed as civilian but also as hostage is not a civilian. It keeps a
                // hostile target, and the hostage is placed beside it below.
                isTargetCivilian = false;
                i20 = 0;
                for (; i20 < civTargetSequence.Length; i20 += 1)
                {
                    if (currentRangeSequence[n] == civTargetSequence[i20])
                    {
                        isTargetCivilian = true;
                        if (useHostageTargets)
                        {
                            // i20 is reused here. The outer loop is left by the following break,
                            // so the reset does not resume the civilian scan.
                            i20 = 0;
                            for (; i20 < hostageTargetSequence.Length; i20 += 1)
                            {
                                if (currentRangeSequence[n] == hostageTargetSequence[i20])
                                {
                                    isTargetCivilian = false;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }
            // The qualifier ignores per-spawn target types so it always uses the circle target set
            // above.
            if (thisSpawnHP != null && !isQualifier)
                thisSpawnTarget = PackHandler.GetPrefabToSpawn(currentLadder.ladderPack, thisSpawnHP.targetType);
            else if (GlobalControl.CURRENTGAMEMODE == GameMode.Zombie)
                thisSpawnTarget = PackHandler.GetPrefabToSpawn(currentLadder.ladderPack, zombieMixTypes[zombieTargetSequence[n]]);
            else
                thisSpawnTarget = spawnPrefabPath;
            initTargetToSpawn = thisSpawnTarget;
            if (debugDisplay)
                Debug.Log(" Prefab to Spawn is " + thisSpawnTarget);
            if (isTargetCivilian)
            {
                currentCivilianTargets++;
                liveTargetObjects[n] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(PackHandler.GetCivilianPrefab(currentLadder.ladderPack)), spawnTargets[currentRangeSequence[n]].transform.position, spawnTargets[currentRangeSequence[n]].transform.rotation);
            }
            else
            {
                liveTargetObjects[n] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(thisSpawnTarget), spawnTargets[currentRangeSequence[n]].transform.position, spawnTargets[currentRangeSequence[n]].transform.rotation);
                currentHostileTargets++;
            }
            liveTargets[n] = liveTargetObjects[n].GetComponent(typeof(TargetHandler)) as TargetHandler;
            if (thisSpawnHP != null)
            {
                // Type ID 0 marks main targets, 1 multi targets and 2 hostages. Hit lookup uses
                // these together with the array ID.
                liveTargets[n].thisTargetTypeID = 0;
                liveTargets[n].thisTargetArrayID = n;
                liveTargets[n].maxDamage = targetHealthDefault;
                liveTargets[n].targetContainer = targetContainer;
                liveTargets[n].shootDelay = targetShootDelay;
                liveTargets[n].targetMustMove = thisSpawnHP.targetMustMove;
                liveTargets[n].targetMoveOffset = thisSpawnHP.targetMoveOffset;
                liveTargets[n].targetMovementEndAction = thisSpawnHP.targetMovementEndAction;
                // The spawn point's own flag sets speed first. The moving-target sequence below
                // can still give speed to a non-moving spawn.
                if (liveTargets[n].targetMustMove)
                    liveTargets[n].targetMoveSpeed = targetMoveSpeed;
                else
                    liveTargets[n].targetMoveSpeed = 0;
                if (!isTargetCivilian)
                {
                    if (useMovingTargets)
                    {
                        i20 = 0;
                        for (; i20 < movingTargetSequence.Length; i20 += 1)
                        {
                            if (currentRangeSequence[n] == movingTargetSequence[i20])
                            {
                                liveTargets[n].targetMoveSpeed = targetMoveSpeed;
                                liveTargets[n].targetHasMovement = true;
                                break;
                            }
                        }
                    }
                    if (useHpTargets)
                    {
                        GameObject bodyArmourObj = null;
                        Material bodyArmourTex = null;
                        int[] targetHealthLevels = RangeEvent.rangeTarget_HealthLevels;
                        i20 = 0;
                        for (; i20 < hpTargetSequence.Length; i20 += 1)
                        {
                            if (currentRangeSequence[n] == hpTargetSequence[i20])
                            {
                                liveTargets[n].maxDamage = targetHealth;
                                // Armour is shown only when health is above the base level in
                                // rangeTarget_HealthLevels.
                                if (targetHealth > targetHealthLevels[0])
                                {
                                    currentHurtTargets++;
                                    bodyArmourObj = liveTargetObjects[n].transform.Find("TargetStrut/Target/BodyArmour").gameObject;
                                    bodyArmourObj.SetActive(true);
                                    bodyArmourTex = liveTargetObjects[n].transform.Find("TargetStrut/Target/BodyArmour").renderer.material;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            switch (gameMode)
            {
                case GameMode.MultiTargetRange:
                case GameMode.ActionRange:
                    liveTargetObjects[n].name = liveTargetObjects[n].name + ("_" + currentRangeSequence[n]);
                    break;
                case GameMode.ShootingAlley:
                    if (thisSpawnTarget != "RangeTargets/Target_Clamp")
                        liveTargetObjects[n].name = liveTargetObjects[n].name + ("_" + n);
                    else playerTarget = liveTargetObjects[n].transform;
                    break;
                default:
                    // Names must be unique because colliders are found by name below. The suffix
                    // tells the first pass ("_A") from the repeat ("_B").
                    if (n < sequenceLength)
                        liveTargetObjects[n].name = liveTargetObjects[n].name + ("_" + currentRangeSequence[n] + "_A");
                    else liveTargetObjects[n].name = liveTargetObjects[n].name + ("_" + currentRangeSequence[n] + "_B");
                    break;
            }
            liveTargetObjects[n].transform.parent = targetContainer.transform;
            liveTargetPositions[n] = liveTargetObjects[n].transform.position;
            if (useMultiTargets && !isTargetCivilian)
            {
                i20 = 0;
                for (; i20 < multiTargetSequence.Length; i20 += 1)
                {
                    if (currentRangeSequence[n] == multiTargetSequence[i20])
                    {
                        int m = 0;
                        while (m < liveTargetSpawnChildren)
                        {
                            // Multi spawns come in pairs per spawn point, so point p uses entries
                            // 2p and 2p+1.
                            multiLiveTargetObjects[i0 + m] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(thisSpawnTarget), multiTargetSpawns[currentRangeSequence[n] * 2 + m].transform.position, multiTargetSpawns[currentRangeSequence[n] * 2 + m].transform.rotation);
                            multiLiveTargets[i0 + m] = multiLiveTargetObjects[i0 + m].GetComponent(typeof(TargetHandler)) as TargetHandler;
                            multiLiveTargets[i0 + m].maxDamage = targetHealthDefault;
                            multiLiveTargets[i0 + m].thisTargetTypeID = 1;
                            multiLiveTargets[i0 + m].thisTargetArrayID = i0 + m;
                            if (useHpTargets)
                            {
                                GameObject bodyArmourObj = null;
                                Material bodyArmourTex = null;
                                int[] targetHealthLevels = RangeEvent.rangeTarget_HealthLevels;
                                i20 = 0;
                                for (; i20 < multiHpTargetSequence.Length; i20 += 1)
                                {
                                    if (currentRangeSequence[n] == multiHpTargetSequence[i20])
                                    {
                                        multiLiveTargets[i0 + m].maxDamage = targetHealth;
                                        if (targetHealth > targetHealthLevels[0])
                                        {
                                            bodyArmourObj = multiLiveTargetObjects[i0 + m].transform.Find("TargetStrut/Target/BodyArmour").gameObject;
                                            bodyArmourObj.SetActive(true);
                                            bodyArmourTex = multiLiveTargetObjects[i0 + m].transform.Find("TargetStrut/Target/BodyArmour").renderer.material;
                                        }
                                        break;
                                    }
                                }
                            }
                            multiLiveTargetObjects[i0 + m].transform.localScale = liveTargetObjects[n].transform.localScale;
                            if (isActionRange)
                                multiLiveTargetObjects[i0 + m].name = multiLiveTargetObjects[i0 + m].name + ("_" + currentRangeSequence[n] + "_Multi_" + m);
                            else if (n < sequenceLength)
                                multiLiveTargetObjects[i0 + m].name = multiLiveTargetObjects[i0 + m].name + ("_" + currentRangeSequence[n] + "_Multi_A_" + m);
                            else multiLiveTargetObjects[i0 + m].name = multiLiveTargetObjects[i0 + m].name + ("_" + currentRangeSequence[n] + "_Multi_B_" + m);
                            multiLiveTargetObjects[i0 + m].transform.parent = targetContainer.transform;
                            // Multi targets start hidden and are revealed during play.
                            multiLiveTargets[i0 + m].gameObject.SetActive(false);
                            // Each collider's instance ID maps to the target's array index, so a
                            // hit can be traced back to its target. Hashtable.Add throws if the
                            // same ID is added twice.
                            multiLiveTargetsID.Add(targetContainer.transform.Find(multiLiveTargetObjects[i0 + m].name + "/TargetStrut/Target").collider.GetInstanceID(), i0 + m);
                            int x = 1;
                            // Extra colliders must be numbered 1 to 15 without gaps. The scan
                            // stops at the first missing number.
                            for (; x < 16; x++)
                                if (targetContainer.transform.Find(multiLiveTargetObjects[i0 + m].name + "/TargetStrut/Target/Target_Collider_" + x))
                                    multiLiveTargetsID.Add(targetContainer.transform.Find(multiLiveTargetObjects[i0 + m].name + "/TargetStrut/Target/Target_Collider_" + x).collider.GetInstanceID(), i0 + m);
                                else break;
                            // i0 advances by 2 once the second of the pair is placed, so the next
                            // multi pair gets fresh slots.
                            if (i0 + m == i0 + 1)
                                i0 += 2;
                            m += 1;
                        }
                        break;
                    }
                }
            }
            if (useHostageTargets)
            {
                i20 = 0;
                for (; i20 < hostageTargetSequence.Length; i20 += 1)
                {
                    if (currentRangeSequence[n] == hostageTargetSequence[i20])
                    {
                        currentNoneHostileTargets++;
                        hostageTargetObjects[hostageIndex] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(PackHandler.GetCivilianPrefab(currentLadder.ladderPack)), hostageTargetSpawns[currentRangeSequence[n]].transform.position, hostageTargetSpawns[currentRangeSequence[n]].transform.rotation);
                        hostageTargetObjects[hostageIndex].transform.localScale = liveTargetObjects[n].transform.localScale;
                        if (n < sequenceLength)
                            hostageTargetObjects[hostageIndex].name = hostageTargetObjects[hostageIndex].name + ("_" + currentRangeSequence[n] + "_Hostage_A");
                        else hostageTargetObjects[hostageIndex].name = hostageTargetObjects[hostageIndex].name + ("_" + currentRangeSequence[n] + "_Hostage_B");
                        // Links the hostile target to its hostage by name.
                        liveTargets[n].hostageTargetName = hostageTargetObjects[hostageIndex].name;
                        hostageTargetObjects[hostageIndex].transform.parent = targetContainer.transform;
                        // Hostages start hidden and are shown with their hostile target.
                        hostageTargetObjects[hostageIndex].gameObject.SetActive(false);
                        hostageLiveTargets[hostageIndex] = hostageTargetObjects[hostageIndex].GetComponent(typeof(TargetHandler)) as TargetHandler;
                        hostageLiveTargets[hostageIndex].maxDamage = targetHealthDefault;
                        hostageLiveTargets[hostageIndex].thisTargetTypeID = 2;
                        hostageLiveTargets[hostageIndex].thisTargetArrayID = hostageIndex;
                        hostageLiveTargets[hostageIndex].targetContainer = targetContainer;
                        hostageTargetsID.Add(targetContainer.transform.Find(hostageTargetObjects[hostageIndex].name + "/TargetStrut/Target").collider.GetInstanceID(), hostageIndex);
                        int x = 1;
                        for (; x < 16; x++)
                            if (targetContainer.transform.Find(hostageTargetObjects[hostageIndex].name + "/TargetStrut/Target/Target_Collider_" + x))
                                hostageTargetsID.Add(targetContainer.transform.Find(hostageTargetObjects[hostageIndex].name + "/TargetStrut/Target/Target_Collider_" + x).collider.GetInstanceID(), hostageIndex);
                            else break;
                        hostageIndex++;
                        break;
                    }
                }
            }
            // The main "TargetStrut/Target" collider must exist on every prefab. Without it,
            // collider is null and the lookup fails.
            int colliderID = targetContainer.transform.Find(liveTargetObjects[n].name + "/TargetStrut/Target").collider.GetInstanceID();
            liveTargetsID.Add(targetContainer.transform.Find(liveTargetObjects[n].name + "/TargetStrut/Target").collider.GetInstanceID(), n);
            int colliderIndex = 1;
            for (; colliderIndex < 16; colliderIndex++)
                if (targetContainer.transform.Find(liveTargetObjects[n].name + "/TargetStrut/Target/Target_Collider_" + colliderIndex))
                    liveTargetsID.Add(targetContainer.transform.Find(liveTargetObjects[n].name + "/TargetStrut/Target/Target_Collider_" + colliderIndex).collider.GetInstanceID(), n);
                else break;
            if (GlobalControl.CURRENTGAMEMODE == GameMode.Zombie)
            {
                // Zombie health is reset from the mix table whatever was set above. Unknown types
                // fall back to the first value.
                switch (liveTargets[n].targetType)
                {
                    case TargetType.Zombie1:
                        liveTargets[n].maxDamage = zombieMixMaxDamage[0];
                        break;
                    case TargetType.Zombie2:
                        liveTargets[n].maxDamage = zombieMixMaxDamage[1];
                        break;
                    case TargetType.Zombie3:
                        liveTargets[n].maxDamage = zombieMixMaxDamage[2];
                        break;
                    default:
                        liveTargets[n].maxDamage = zombieMixMaxDamage[0];
                        break;
                }
                liveTargets[n].thisTargetArrayID = n;
                GameObject currentZombieAnims = (GameObject)UnityEngine.Object.Instantiate(zombieAnimationObject);
                currentZombieAnims.name = "ZombieAnimationObject_" + n;
                currentZombieAnims.transform.parent = targetContainer.transform;
                // Each zombie sits under its own copy of the animation object, so the movement
                // clip drives it.
                liveTargetObjects[n].transform.parent = currentZombieAnims.transform;
                zombieMovers[n] = currentZombieAnims.animation;
            }
            // The alley starts with targets active. Other modes hide them until the round reveals
            // them.
            if (!targetsActive)
                liveTargets[n].gameObject.SetActive(false);
            n++;
        }
        totalHostages = currentNoneHostileTargets;
        GlobalControl.CURRENTGAMEID = 0;
        menuInterface.InitFloatingText();
        // The scene handler is looked up lazily on the root "/Constructor" object.
        if (!SceneHandler)
            SceneHandler = (MenuSceneHandler)GameObject.Find("/Constructor").GetComponent(typeof(MenuSceneHandler));
        SceneHandler.InitRange(gameMode);
        if (!SceneHandler.spawnedGun)
            SceneHandler.SpawnGun(GlobalControl.ACTIVEWEAPON);
        if (currentLadder.ladderNightEvents != null)
        {
            // Waits one frame before night mode is checked against the final target count.
            yield return null;
            isEventNightMode = NightController.CheckNightMode(numberOfTargets);
        }
        switch (GlobalControl.CURRENTGAMEMODE)
        {
            case GameMode.MarksmanRange:
                WeaponSway.InitSway();
                CalculateScoringRequirements();
                break;
            case GameMode.SimpleRange:
            case GameMode.ActionRange:
                CalculateScoringRequirements();
                break;
            default:
                if (GlobalControl.CURRENTGAMEMODE == GameMode.FlyingFruitRange)
                {
                    SpawnDestructionTargets(false);
                }
                else if (GlobalControl.CURRENTGAMEMODE == GameMode.ShootingAlley)
                {
                    menuInterface.CloseTabBar();
                    menuInterface.RequestUI("RangeUI-Started");
                    InitStartRange();
                    StartCoroutine_Auto(MenuInterface.selfReference.AlleyTutorial());
                }
                break;
        }
        // Runs after all loading and placement, so only assets no longer referenced are released.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        yield return null;
        // Replays go straight to the replay UI and countdown.
        if (PlaybackHandler.PLAYBACK_isPlayback)
        {
            menuInterface.RequestUI("RangeUI-Replay");
            RangeCountDown();
        }
    }

    public virtual void InitSpawnTargets()
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// Sets the target up time, health, speed and sequence values that SpawnTargets reads.
    /// </summary>
    public virtual void SetDifficultyValues()
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// Fills the civilian, hostage, multi, hp, moving and shooty target sequences.
    /// </summary>
    public virtual void GenerateDifficultySequences()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void CalculateScoringRequirements()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void CalculateTutorialRequirements()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void ShowDontShootUI(GameMode gameMode)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void SpawnDestructionTargets(bool state)
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// Starts the round once the countdown is over.
    /// </summary>
    public virtual void InitStartRange()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void RangeTutorial()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual IEnumerator ShowThirdTutPartOne()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void SetTutCounting(bool state)
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// True when the tutorial takes over the end of the round.
    /// </summary>
    public virtual bool CheckTutorial()
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// Works out the result of the round; true when it is passed.
    /// </summary>
    public virtual bool FinaliseScore()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void UpdateStats()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void RangeCleanUp()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void HandleChallengeData()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void EndRunEarly()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void EndRunEarly(bool state)
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// Zombie round timer, started and stopped by name.
    /// </summary>
    public virtual IEnumerator AdditionalTimer()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual IEnumerator LerpPositionOverTime(Transform target, Vector3 destination, float overTime, float amount, bool state)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void InitAlleyConveyor()
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// A shot range prop reports its misc info, e.g. "light".
    /// </summary>
    // A shot of the range gun hit what the ray met: a target takes the damage and scores, a prop
    // or the paper target takes the hit
    public virtual void RegisterHit(RaycastHit hit, float damage)
    {
        throw new System.NotImplementedException("range");
    }

    // The range gun fired a shot (it counts toward the accuracy)
    public virtual void RegisterShotFired()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void RegisterMiscHit(string miscInfo)
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// count random indexes in min..max; the first is the nominated target.
    /// </summary>
    public virtual int[] RandomSequence(int count, int min, int max)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void SniperCalibrate()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void SetControlState(bool state)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void LinkGUI()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void ToggleGUI()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void HideGUI()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void HideTutorialGUI(bool hideFireUI, bool hideAimUI)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void InitialGUIUpdate()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void UpdateScoreGUI()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void UpdateTimeDisplayGUI()
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// Shows the time left until endTime.
    /// </summary>
    public virtual void UpdateNegativeTimeDisplayGUI(float endTime)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void ShowHPBar(bool state)
    {
        throw new System.NotImplementedException("range");
    }

    /// <summary>
    /// value runs from 0 to 1.
    /// </summary>
    public virtual void SetHPBar(float value)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void ShowTargetDistance(int targetIndex)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void CreateNominatedIndicator(Vector3 position)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void SetNominatedIndicator(NominatedIconType iconType)
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void HideNominatedIndicator()
    {
        throw new System.NotImplementedException("range");
    }

    public virtual void DestroyNominatedIndicator()
    {
        throw new System.NotImplementedException("range");
    }
}

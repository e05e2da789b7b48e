using System;
using System.Collections;
using System.Linq;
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
    public int loopIndex;
    public int multiTargetSlot;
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
    // The sign over the range showing the weapon of the target to shoot
    public GameObject nominatedIndicator;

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
    // The health a zombie at the player scratches off him each second (AdditionalTimer)
    public float zombieDamage = 10f;
    // The health a shooting target's shot takes off the player (TargetHandler)
    public float targetShotDamage = 25f;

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

    // The round's score. A hostile target down gives targetPoints, up to maxTimeBonus for the
    // share of its up time left and streakBonus for each earlier target of the streak (10 at
    // most); a civilian or hostage hit costs civilianPenalty and the streak. timeBonus is the time
    // bonuses' part of score.
    public int targetPoints = 100;
    public int maxTimeBonus = 100;
    public int streakBonus = 10;
    public int civilianPenalty = 250;
    public int score;
    public int timeBonus;
    public int streak;
    public int longestStreak;
    public int civiliansShot;
    public int bonusPoints;
    // The sideshow's bullseyes hit (the Daily ladder's results pay for them)
    public int bullseyes;
    // Shots fired and shots that hit a hostile target (the accuracy); the range gun counts its
    // reloads here
    public int shotsFired;
    public int shotsHit;
    public int reloads;
    public int perfectReloads;
    // The best score the round allows, and the scores of bronze, silver, gold and platinum
    public int topScore;
    public int[] scoreRequirements;

    // The range's labels and control groups on the menu's RangeUI-Started (LinkGUI)
    public SpriteText scoreCountGUI;
    public SpriteText targetDistanceGUI;
    public GameObject fireGUI;
    public GameObject aimGUI;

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
            loopIndex = sequenceOffset[0];
            // Fills from offsetSequenceNum, which must start at 0 and stay within sequenceLength.
            for (; loopIndex < sequenceOffset[1]; offsetSequenceNum += 1, loopIndex += 1)
                currentRangeSequence[offsetSequenceNum] = loopIndex;
            UnityScript.Lang.Array sequence = new UnityScript.Lang.Array((IEnumerable)currentRangeSequence);
            mergeArrays = new UnityScript.Lang.Array((IEnumerable)sequence);
            // The sequence is joined to a copy of itself, so every spawn point is used twice. For
            // example, offsets [2,5] give 2,3,4,2,3,4. Entries at or after sequenceLength form the
            // second ("_B") pass.
            currentRangeSequence = (int[])sequence.Concat((System.Collections.ICollection)mergeArrays, new object[0]).ToBuiltin(typeof(int));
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
                // Each band is tested in order, so listIndex below actionProgression[0] gives
                // 2-event sequences, then 3, 4 and 5. listIndex must be below
                // actionProgression[3]. Otherwise actionLength stays 0 and actionTargetPrefabs[0]
                // cannot be read further down.
                if (listIndex < actionProgression[0])
                {
                    actionLength = 2;
                    actionSequenceStart = (int)(listIndex * actionLength);
                }
                else if (listIndex < actionProgression[1])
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
                else if (listIndex < actionProgression[2])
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
                else if (listIndex < actionProgression[3])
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
                loopIndex = 0;
                // actionSequenceStart is advanced in step with loopIndex, so it must leave room for
                // actionLength events in the pack's sequence.
                for (; loopIndex < actionLength; actionSequenceStart += 1, loopIndex += 1)
                    actionSequence[loopIndex] = LadderEvents.actionSequence[currentLadder.ladderPack][actionSequenceStart];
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
            loopIndex = 0;
            // The parent is set in the loop step, after the instance exists. Each prefab is loaded
            // by appending the event's range to the static-targets path.
            for (; loopIndex < actionTargetPrefabs.Length; actionTargetPrefabs[loopIndex].transform.parent = spawnContainer.transform, loopIndex += 1)
                actionTargetPrefabs[loopIndex] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(spawnCollectiblePrefabPath + actionSequence[loopIndex].eventRange));
            targetPrefabChildren = actionTargetPrefabs[0].transform.childCount;
            // One child of each prefab is the camera spawn point, which is skipped when spawn
            // points are gathered. It is therefore not counted here.
            targetPrefabChildren--;
            SetDifficultyValues();
            numberOfTargets = sequenceLength;
            // Holds sequenceLength entries per prefab. This assumes sequenceOffset[1] -
            // sequenceOffset[0] equals sequenceLength and that offsetSequenceNum starts at 0.
            currentRangeSequence = new int[sequenceLength * actionTargetPrefabs.Length];
            loopIndex = 0;
            while (loopIndex < actionTargetPrefabs.Length)
            {
                int j = sequenceOffset[0];
                for (; j < sequenceOffset[1]; offsetSequenceNum += 1, j += 1)
                    currentRangeSequence[offsetSequenceNum] = j + targetPrefabChildren * loopIndex;
                loopIndex += 1;
            }
            GenerateDifficultySequences();
            // The camera moves after the last in-sequence target of each prefab. With N prefabs
            // there are N-1 moves, so a single prefab yields empty arrays.
            int animationIndex = sequenceOffset[1] - 1;
            cameraAnimationSequence = new int[actionTargetPrefabs.Length - 1];
            loopIndex = 0;
            for (; loopIndex < cameraAnimationSequence.Length; loopIndex += 1)
            {
                if (loopIndex == 0)
                    cameraAnimationSequence[loopIndex] = animationIndex;
                else
                    cameraAnimationSequence[loopIndex] = animationIndex + targetPrefabChildren * loopIndex;
            }
            GameObject cameraAnimations = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RangePrefabs/CameraAnimations/" + PackHandler.rangePrefix[currentLadder.ladderPack] + "_CameraAnims"));
            actionSequenceAnimations = new AnimationClip[actionTargetPrefabs.Length - 1];
            loopIndex = 0;
            for (; loopIndex < actionSequenceAnimations.Length; loopIndex += 1)
                actionSequenceAnimations[loopIndex] = cameraAnimations.animation[PackHandler.rangePrefix[currentLadder.ladderPack] + actionSequence[loopIndex].eventRange + "-" + PackHandler.rangePrefix[currentLadder.ladderPack] + actionSequence[loopIndex + 1].eventRange].clip;
            // Only the clips are kept. The instantiated holder object is not needed once they are
            // read.
            UnityEngine.Object.Destroy(cameraAnimations);
        }
        else if (mode == GameMode.NominatedTarget)
        {
            spawnTargetParentID = "TargetSpawn_Nom";
            spawnPrefabPath = "RangeTargets/Target_Nominated";
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Prefab_Targets_" + PackHandler.rangePrefix[currentLadder.ladderPack] + currentRangeEvent.eventRange;
            spawnType = SpawnType.Tagged;
            // A target at each of the set's first nomTargetMaxPopups spawns, in their order
            currentRangeSequence = new int[nomTargetMaxPopups];
            for (loopIndex = 0; loopIndex < currentRangeSequence.Length; loopIndex += 1)
                currentRangeSequence[loopIndex] = loopIndex;
        }
        else if (mode == GameMode.WaveMode)
        {
            spawnTargetParentID = "TargetSpawn_Wave";
            spawnPrefabPath = "RangeTargets/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/Target_Zombie";
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/Prefab_Targets_" + PackHandler.rangePrefix[currentLadder.ladderPack] + currentRangeEvent.eventRange;
            isWave = true;
            // As the nominated range: a target at each of the set's first nomTargetMaxPopups spawns
            currentRangeSequence = new int[nomTargetMaxPopups];
            for (loopIndex = 0; loopIndex < currentRangeSequence.Length; loopIndex += 1)
                currentRangeSequence[loopIndex] = loopIndex;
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
            GameObject zombieAnimsTemplate = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(spawnCollectiblePrefabPath));
            zombieAnimsTemplate.name = "ZombieAnimationObject";
            foreach (Transform zombieAnimChild in zombieAnimsTemplate.transform)
            {
                UnityEngine.Object.Destroy(zombieAnimChild.gameObject);
            }
            // Destroy takes effect at the end of the frame. Waiting one frame lets the template
            // lose its children before it is cloned per zombie.
            yield return null;
            zombieAnimationObject = zombieAnimsTemplate;
            zombieTargetSequence = new int[zombieCount];
            int zombieTypeIndex = 0;
            loopIndex = 0;
            // Zombie types cycle 0,1,2,0,... so any count mixes the three types evenly. For
            // example, 5 zombies give 0,1,2,0,1.
            while (loopIndex < zombieCount)
            {
                zombieTargetSequence[loopIndex] = zombieTypeIndex;
                zombieTypeIndex += 1;
                if (zombieTypeIndex > 2)
                    zombieTypeIndex = 0;
                // totalHitPoints adds up the health of each zombie's type.
                totalHitPoints += zombieMixMaxDamage[zombieTargetSequence[loopIndex]];
                loopIndex += 1;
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
            targetUpTime = 30f;
            targetMoveSpeed = 0;
            targetHealth = 25;
            // A target at each of the set's first numberOfTargets spawns, in their order
            currentRangeSequence = new int[numberOfTargets];
            for (loopIndex = 0; loopIndex < currentRangeSequence.Length; loopIndex += 1)
                currentRangeSequence[loopIndex] = loopIndex;
        }
        else if (mode == GameMode.ShootingAlley)
        {
            spawnType = SpawnType.NamedSpawns;
            spawnPrefabPath = "RangeTargets/Target_Clamp";
            spawnCollectiblePrefabPath = "RangePrefabs/Targets/" + PackHandler.rangeLevels[currentLadder.ladderPack] + "/" + "Prefab_Targets_ShootingAlley_01";
            targetsActive = true;
            currentRangeSequence = new int[6];
            loopIndex = 0;
            for (; loopIndex < currentRangeSequence.Length; loopIndex += 1)
                currentRangeSequence[loopIndex] = loopIndex;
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
            loopIndex = 0;
            while (loopIndex < actionTargetPrefabs.Length)
            {
                spawnChildren = TransformExtensions.GetOrderChildren(actionTargetPrefabs[loopIndex].transform);
                int childIndex = 0;
                for (childIndex = 0; childIndex < spawnChildren.Length; childIndex++)
                    if (spawnChildren[childIndex].name != "SPAWNPOINT_StaticRangeCamera")
                        spawnArray.Push(spawnChildren[childIndex]);
                loopIndex += 1;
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
                loopIndex = 0;
                for (; loopIndex < spawnChildren.Length; loopIndex += 1)
                    if (spawnChildren[loopIndex].name != "SPAWNPOINT_StaticRangeCamera")
                        spawnArray.Push(spawnChildren[loopIndex]);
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
            UnityScript.Lang.Array multiSpawnList = new UnityScript.Lang.Array();
            foreach (GameObject spawn in spawnArray)
            {
                foreach (Transform spawnChild in spawn.transform)
                {
                    if (spawnChild.tag == "Multi_Target")
                    {
                        multiSpawnList.Add(spawnChild.gameObject);
                    }
                }
            }
            multiTargetSpawns = (GameObject[])multiSpawnList.ToBuiltin(typeof(GameObject));
            multiSpawnList = null;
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
            UnityScript.Lang.Array hostageSpawnList = new UnityScript.Lang.Array();
            foreach (GameObject spawn in spawnArray)
            {
                foreach (Transform spawnChild in spawn.transform)
                {
                    if (spawnChild.tag == "Hostage_Target")
                    {
                        hostageSpawnList.Add(spawnChild.gameObject);
                    }
                }
            }
            hostageTargetSpawns = (GameObject[])hostageSpawnList.ToBuiltin(typeof(GameObject));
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
                loopIndex = 0;
                for (; loopIndex < civTargetSequence.Length; loopIndex += 1)
                {
                    if (currentRangeSequence[n] == civTargetSequence[loopIndex])
                    {
                        isTargetCivilian = true;
                        if (useHostageTargets)
                        {
                            // loopIndex is reused here. The outer loop is left by the following break,
                            // so the reset does not resume the civilian scan.
                            loopIndex = 0;
                            for (; loopIndex < hostageTargetSequence.Length; loopIndex += 1)
                            {
                                if (currentRangeSequence[n] == hostageTargetSequence[loopIndex])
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
                        loopIndex = 0;
                        for (; loopIndex < movingTargetSequence.Length; loopIndex += 1)
                        {
                            if (currentRangeSequence[n] == movingTargetSequence[loopIndex])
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
                        Material bodyArmourMaterial = null;
                        int[] targetHealthLevels = RangeEvent.rangeTarget_HealthLevels;
                        loopIndex = 0;
                        for (; loopIndex < hpTargetSequence.Length; loopIndex += 1)
                        {
                            if (currentRangeSequence[n] == hpTargetSequence[loopIndex])
                            {
                                liveTargets[n].maxDamage = targetHealth;
                                // Armour is shown only when health is above the base level in
                                // rangeTarget_HealthLevels.
                                if (targetHealth > targetHealthLevels[0])
                                {
                                    currentHurtTargets++;
                                    bodyArmourObj = liveTargetObjects[n].transform.Find("TargetStrut/Target/BodyArmour").gameObject;
                                    bodyArmourObj.SetActive(true);
                                    bodyArmourMaterial = liveTargetObjects[n].transform.Find("TargetStrut/Target/BodyArmour").renderer.material;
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
                loopIndex = 0;
                for (; loopIndex < multiTargetSequence.Length; loopIndex += 1)
                {
                    if (currentRangeSequence[n] == multiTargetSequence[loopIndex])
                    {
                        int m = 0;
                        while (m < liveTargetSpawnChildren)
                        {
                            // Multi spawns come in pairs per spawn point, so point p uses entries
                            // 2p and 2p+1.
                            multiLiveTargetObjects[multiTargetSlot + m] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(thisSpawnTarget), multiTargetSpawns[currentRangeSequence[n] * 2 + m].transform.position, multiTargetSpawns[currentRangeSequence[n] * 2 + m].transform.rotation);
                            multiLiveTargets[multiTargetSlot + m] = multiLiveTargetObjects[multiTargetSlot + m].GetComponent(typeof(TargetHandler)) as TargetHandler;
                            multiLiveTargets[multiTargetSlot + m].maxDamage = targetHealthDefault;
                            multiLiveTargets[multiTargetSlot + m].thisTargetTypeID = 1;
                            multiLiveTargets[multiTargetSlot + m].thisTargetArrayID = multiTargetSlot + m;
                            if (useHpTargets)
                            {
                                GameObject bodyArmourObj = null;
                                Material bodyArmourMaterial = null;
                                int[] targetHealthLevels = RangeEvent.rangeTarget_HealthLevels;
                                loopIndex = 0;
                                for (; loopIndex < multiHpTargetSequence.Length; loopIndex += 1)
                                {
                                    if (currentRangeSequence[n] == multiHpTargetSequence[loopIndex])
                                    {
                                        multiLiveTargets[multiTargetSlot + m].maxDamage = targetHealth;
                                        if (targetHealth > targetHealthLevels[0])
                                        {
                                            bodyArmourObj = multiLiveTargetObjects[multiTargetSlot + m].transform.Find("TargetStrut/Target/BodyArmour").gameObject;
                                            bodyArmourObj.SetActive(true);
                                            bodyArmourMaterial = multiLiveTargetObjects[multiTargetSlot + m].transform.Find("TargetStrut/Target/BodyArmour").renderer.material;
                                        }
                                        break;
                                    }
                                }
                            }
                            multiLiveTargetObjects[multiTargetSlot + m].transform.localScale = liveTargetObjects[n].transform.localScale;
                            if (isActionRange)
                                multiLiveTargetObjects[multiTargetSlot + m].name = multiLiveTargetObjects[multiTargetSlot + m].name + ("_" + currentRangeSequence[n] + "_Multi_" + m);
                            else if (n < sequenceLength)
                                multiLiveTargetObjects[multiTargetSlot + m].name = multiLiveTargetObjects[multiTargetSlot + m].name + ("_" + currentRangeSequence[n] + "_Multi_A_" + m);
                            else multiLiveTargetObjects[multiTargetSlot + m].name = multiLiveTargetObjects[multiTargetSlot + m].name + ("_" + currentRangeSequence[n] + "_Multi_B_" + m);
                            multiLiveTargetObjects[multiTargetSlot + m].transform.parent = targetContainer.transform;
                            // Multi targets start hidden and are revealed during play.
                            multiLiveTargets[multiTargetSlot + m].gameObject.SetActive(false);
                            // Each collider's instance ID maps to the target's array index, so a
                            // hit can be traced back to its target. Hashtable.Add throws if the
                            // same ID is added twice.
                            multiLiveTargetsID.Add(targetContainer.transform.Find(multiLiveTargetObjects[multiTargetSlot + m].name + "/TargetStrut/Target").collider.GetInstanceID(), multiTargetSlot + m);
                            int x = 1;
                            // Extra colliders must be numbered 1 to 15 without gaps. The scan
                            // stops at the first missing number.
                            for (; x < 16; x++)
                                if (targetContainer.transform.Find(multiLiveTargetObjects[multiTargetSlot + m].name + "/TargetStrut/Target/Target_Collider_" + x))
                                    multiLiveTargetsID.Add(targetContainer.transform.Find(multiLiveTargetObjects[multiTargetSlot + m].name + "/TargetStrut/Target/Target_Collider_" + x).collider.GetInstanceID(), multiTargetSlot + m);
                                else break;
                            // multiTargetSlot advances by 2 once the second of the pair is placed, so the next
                            // multi pair gets fresh slots.
                            if (multiTargetSlot + m == multiTargetSlot + 1)
                                multiTargetSlot += 2;
                            m += 1;
                        }
                        break;
                    }
                }
            }
            if (useHostageTargets)
            {
                loopIndex = 0;
                for (; loopIndex < hostageTargetSequence.Length; loopIndex += 1)
                {
                    if (currentRangeSequence[n] == hostageTargetSequence[loopIndex])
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
            case GameMode.Zombie:
            case GameMode.MultiTargetRange:
            case GameMode.NominatedTarget:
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
        // Replays go straight to the replay UI and countdown; the round's labels count behind it.
        if (PlaybackHandler.PLAYBACK_isPlayback)
        {
            LinkGUI();
            menuInterface.RequestUI("RangeUI-Replay");
            RangeCountDown();
        }
    }

    // Links the round to the menu (unless one is linked already), the tutorial, and the ladder and
    // event the map view chose; allocates the round's small arrays and starts the counts afresh.
    public virtual void InitSpawnTargets()
    {
        if (!menuInterface)
            menuInterface = (MenuInterface)GameObject.Find("UI-Master").GetComponent(typeof(MenuInterface));
        tutorialHandler = menuInterface.GetTutorialHandler();
        currentLadder = GlobalControl.CURRENTACTIVELADDER;
        currentRangeEvent = GlobalControl.CURRENTACTIVEEVENT;
        currentLadderProgress = Player.LadderProgress[currentLadder.ladderPack][currentLadder.ladderNumber];
        // The event's place in its ladder sets the difficulty: indexValue runs from 0 at the first
        // event to 1 at the last. For example, list index 10 of a 21-event ladder gives 0.5.
        listIndex = currentRangeEvent.eventListIndex;
        indexValue = listIndex / Mathf.Max(1, currentLadder.ladderEvents.Length - 1);
        sequenceOffset = new int[2];
        tempMulti = new TargetHandler[2];
        rangeCountDown = new GameObject[4];
        rangeCountDownPrefab = new UIInteractivePanel[4];
        mainCam = Camera.main;
        mainCamTrans = mainCam.transform;
        playerCamera = mainCam.gameObject;
        // The scene's volumetric lights (turned to the camera during the round) and its props
        // (shot for bonus points, broken at night)
        GameObject[] lights = GameObject.FindGameObjectsWithTag("VolumetricLight");
        volumetricLights = new Transform[lights.Length];
        for (loopIndex = 0; loopIndex < lights.Length; loopIndex++)
            volumetricLights[loopIndex] = lights[loopIndex].transform;
        rangeExtrasHandlers = GetComponentsInChildren<RangeExtrasHandler>(true);
        GlobalControl.RANGETARGETSHIT = 0;
        GlobalControl.RANGETARGETSDROPPED = 0;
        GlobalControl.RANGEDESTRUCTIBLESHIT = 0;
    }

    /// <summary>
    /// Sets the target up time, health, speed and sequence values that SpawnTargets reads.
    /// </summary>
    public virtual void SetDifficultyValues()
    {
        // Every spawn point is used twice: SpawnTargets joins the sequence to a copy of itself.
        sequenceRepeat = 2;
        // The first spawn points of the target set, from 4 at the ladder's first event to 8 at
        // its last. For example, indexValue 0.5 gives spawn points 0..5.
        sequenceLength = Mathf.RoundToInt(Mathf.Lerp(4f, 8f, indexValue));
        sequenceOffset[0] = 0;
        sequenceOffset[1] = sequenceLength;
        // A target stays up 3 s at the first event and 1.5 s at the last.
        targetUpTime = Mathf.Lerp(3f, 1.5f, indexValue);
        // One hit of any weapon takes a target down. The armoured targets take the health step
        // (RangeEvent.rangeTarget_HealthLevels) of the event's place: the first step, no armour, at
        // the ladder's first event and the last at its end. For example, indexValue 0.5 of four
        // steps gives the third.
        targetHealthDefault = 25;
        int[] healthLevels = RangeEvent.rangeTarget_HealthLevels;
        targetHealth = healthLevels[Mathf.RoundToInt(indexValue * (healthLevels.Length - 1))];
        useHpTargets = targetHealth > healthLevels[0];
        // Civilians stand among the targets from the ladder's second event: one, and two in its
        // second half.
        useCivTargets = listIndex > 0;
        numberOfCivTargets = Mathf.RoundToInt(Mathf.Lerp(1f, 2f, indexValue));
        // From a quarter of the ladder targets move along their spawn points' offsets: a quarter
        // of them then and half at its end, at 1 m/s rising to 2.
        useMovingTargets = indexValue >= 0.25f;
        movingTargetPercent = Mathf.Lerp(0.25f, 0.5f, indexValue);
        targetMoveSpeed = Mathf.Lerp(1f, 2f, indexValue);
        // From halfway a spawn point brings up a pair of multi-targets with its target and another
        // holds a hostage beside it; two of each at the end.
        useMultiTargets = indexValue >= 0.5f;
        numberMultiTargets = Mathf.RoundToInt(Mathf.Lerp(0f, 2f, indexValue));
        useHostageTargets = useMultiTargets;
        numberOfHosTargets = numberMultiTargets;
        // In the last quarter targets left up shoot back: after 1 s, and after 0.5 s at the end.
        useShootyTargets = indexValue >= 0.75f;
        targetShootDelay = Mathf.Lerp(1f, 0.5f, indexValue);
    }

    /// <summary>
    /// Fills the civilian, hostage, multi, hp, moving and shooty target sequences.
    /// </summary>
    public virtual void GenerateDifficultySequences()
    {
        // Each kind stands at random spawn points of the sequence, both passes of such a point. Of
        // one random order of the points the civilians take the first, the hostages the next and
        // the multi-targets those after. The moving targets are the moving share of the points
        // after the civilians, and as many shooting targets follow the hostages; the armoured ones
        // are drawn on their own, as many as the event's share of the ladder.
        int[] points = RandomSequence(sequenceLength, sequenceOffset[0], sequenceOffset[1]);
        int movingCount = Mathf.RoundToInt(sequenceLength * movingTargetPercent);
        int taken = 0;
        if (useCivTargets)
        {
            civTargetSequence = points.Skip(taken).Take(numberOfCivTargets).ToArray();
            taken += numberOfCivTargets;
        }
        if (useMovingTargets)
            movingTargetSequence = points.Skip(taken).Take(movingCount).ToArray();
        if (useHostageTargets)
        {
            hostageTargetSequence = points.Skip(taken).Take(numberOfHosTargets).ToArray();
            taken += numberOfHosTargets;
        }
        if (useMultiTargets)
            multiTargetSequence = points.Skip(taken).Take(numberMultiTargets).ToArray();
        if (useShootyTargets)
            shootyTargetSequence = points.Skip(taken).Take(movingCount).ToArray();
        if (useHpTargets)
        {
            hpTargetSequence = RandomSequence(Mathf.RoundToInt(sequenceLength * indexValue), sequenceOffset[0], sequenceOffset[1]);
            multiHpTargetSequence = hpTargetSequence;
        }
    }

    // The round's top score, with every hostile target down at once in one streak, and the medal
    // scores: bronze, silver, gold and platinum at 40, 55, 70 and 85 per cent of it.
    public virtual void CalculateScoringRequirements()
    {
        totalHostileTargets = 0;
        for (loopIndex = 0; loopIndex < liveTargets.Length; loopIndex++)
            if (liveTargets[loopIndex].targetType != TargetType.Civilian)
                totalHostileTargets++;
        // The daily ranges' targets are their sideshow targets or destructibles
        if (isDailyRange)
            totalHostileTargets = numOfSideshowTargets + numOfDestructionTargets;
        topScore = 0;
        for (loopIndex = 0; loopIndex < totalHostileTargets; loopIndex++)
            topScore += targetPoints + maxTimeBonus + streakBonus * Mathf.Min(loopIndex, 10);
        scoreRequirements = new int[] {
            Mathf.RoundToInt(topScore * 0.4f),
            Mathf.RoundToInt(topScore * 0.55f),
            Mathf.RoundToInt(topScore * 0.7f),
            Mathf.RoundToInt(topScore * 0.85f)
        };
    }

    // The welcome's range: its first three targets in order ("Shoot the 3 targets"), and its medal
    // scores from them as CalculateScoringRequirements works them out
    public virtual void CalculateTutorialRequirements()
    {
        if (!GlobalControl.AIMINGTUTORIALON)
            return;
        numberOfTargets = 3;
        currentRangeSequence = new int[] { 0, 1, 2 };
        topScore = 0;
        for (loopIndex = 0; loopIndex < numberOfTargets; loopIndex++)
            topScore += targetPoints + maxTimeBonus + streakBonus * loopIndex;
        scoreRequirements = new int[] {
            Mathf.RoundToInt(topScore * 0.4f),
            Mathf.RoundToInt(topScore * 0.55f),
            Mathf.RoundToInt(topScore * 0.7f),
            Mathf.RoundToInt(topScore * 0.85f)
        };
    }

    // The "don't shoot" sign of the range's UI is up in the target modes when civilians or hostages
    // stand among the targets.
    public virtual void ShowDontShootUI(GameMode gameMode)
    {
        bool targetMode = gameMode == GameMode.SimpleRange || gameMode == GameMode.MarksmanRange || gameMode == GameMode.ActionRange;
        menuInterface.transform.Find("RangeUI-Started/RSUI_DontShoot").gameObject.SetActive(targetMode && (useCivTargets || useHostageTargets));
    }

    // Each spawn point of the destruction set gets its destructible under it, of the spawn's kind
    // or one of the five at random: up for the destruction round (state), hidden as the ones the
    // flying fruit round throws. Each is a target of the round.
    public virtual void SpawnDestructionTargets(bool state)
    {
        SpawnHandler[] spawns = demoSpawnGroup.GetComponentsInChildren<SpawnHandler>();
        destructionTargetObject = new GameObject[spawns.Length];
        for (loopIndex = 0; loopIndex < spawns.Length; loopIndex++)
        {
            DestructibleType type = spawns[loopIndex].randomDestructable ? PackHandler.destructionTargetTypes[UnityEngine.Random.Range(0, PackHandler.destructionTargetTypes.Length)] : spawns[loopIndex].destructibleType;
            destructionTargetObject[loopIndex] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RangeTargets/Destructibles/Destructible_" + type), spawns[loopIndex].transform.position, spawns[loopIndex].transform.rotation);
            destructionTargetObject[loopIndex].transform.parent = spawns[loopIndex].transform;
            destructionTargetObject[loopIndex].SetActive(state);
        }
        numOfDestructionTargets = destructionTargetObject.Length;
    }

    /// <summary>
    /// Starts the round once the countdown is over.
    /// </summary>
    public virtual void InitStartRange()
    {
        rangeIsActive = true;
        rangeIsEnding = false;
        rangeStartTime = Time.time;
        // The player starts the round unhurt
        RangeEvent.playerHealth = 100;
        // The first target's up time runs from here, as the round's loop counts the next ones.
        timeSinceLastPopup = (int)(Time.time + targetUpTime);
        SetControlState(true);
        // Aiming and firing take a finger each.
        menuInterface.EnableMultitouch(true);
        StartCoroutine_Auto(StartRange());
    }

    // The countdown has given the round to the tutorial. The welcome's range shows the aim
    // control first and counts the player's touches (AimPracticeGenerator); a range with shooting targets warns of
    // them the first time; the other tutorials show nothing in the round, and its countdown runs on
    public virtual void RangeTutorial()
    {
        if (GlobalControl.AIMINGTUTORIALON)
        {
            HideTutorialGUI(true, false);
            StartCoroutine_Auto(new AimPracticeGenerator(this).GetEnumerator());
        }
        else if (useShootyTargets && !Player.Instance.extraData.ContainsKey("ShotWarnTut"))
        {
            // The first range whose targets shoot back warns of them, at the health bar, once; the
            // countdown runs when the warning is closed
            Player.Instance.extraData["ShotWarnTut"] = true;
            menuInterface.ShowRangeTutorialPopup("Some targets shoot back! Take them down quickly or they will hurt you.", menuInterface.rangeHPBar.transform.position, true, true, false, () => StartCoroutine_Auto(new CountDownGenerator(true, this).GetEnumerator()));
        }
        else
            StartCoroutine_Auto(new CountDownGenerator(true, this).GetEnumerator());
    }

    // The fire button comes up with its popup, which stays until the player presses it; the
    // firing practice (FiringPracticeGenerator) follows
    public virtual IEnumerator ShowThirdTutPartOne()
    {
        HideTutorialGUI(false, false);
        while (!shootyCounting)
            yield return null;
        menuInterface.HandlePopUp(PanelType.RangeTutorial, false);
        yield return StartCoroutine_Auto(new FiringPracticeGenerator(this).GetEnumerator());
    }

    // A finger on the controls: the first range's tutorial steps count their time only then.
    public virtual void SetTutCounting(bool state)
    {
        shootyCounting = state;
    }

    /// <summary>
    /// True when the tutorial takes over the end of the round.
    /// </summary>
    public virtual bool CheckTutorial()
    {
        // Outside the tutorial the round ends as usual.
        if (tutorialHandler.IsTutorialEnded())
            return false;
        // A step with no part of its own waits for a round to be played, as the upgraded retry
        // (BEATABLETUT) does: the round's end completes it, and the round ends as usual
        if (tutorialHandler.tutorialEvents[tutorialHandler.tutorialEventIndex].GetType() == typeof(TutorialEvent) || GlobalControl.BEATABLETUT)
            tutorialHandler.EndTutorialEvent();
        return false;
    }

    /// <summary>
    /// Works out the result of the round; true when it is passed.
    /// </summary>
    public virtual bool FinaliseScore()
    {
        // The medal of the highest score reached; below bronze, three hostages shot or the player
        // shot down fails.
        string[] medals = { "Bronze", "Silver", "Gold", "Platinum" };
        string scoreResult = "Failed";
        // The daily ranges' medal scores come from the targets they ended with
        if (isDailyRange)
            CalculateScoringRequirements();
        for (loopIndex = 0; loopIndex < scoreRequirements.Length; loopIndex++)
            if (score >= scoreRequirements[loopIndex])
                scoreResult = medals[loopIndex];
        if (hostagesShot >= 3 || playerDied)
            scoreResult = "Failed";
        // A sideshow or destruction round is won by all its hits before the time runs out
        if (timeRanOut && (GlobalControl.CURRENTGAMEMODE == GameMode.SideshowRange || GlobalControl.CURRENTGAMEMODE == GameMode.Destruction))
            scoreResult = "Failed";
        StorageManager.RangeResult result = new StorageManager.RangeResult();
        result.Score = score;
        result.topScore = topScore;
        result.scorePercent = topScore > 0 ? Mathf.Clamp(Mathf.RoundToInt(score * 100f / topScore), 0, 100) : 0;
        result.scoreResult = scoreResult;
        result.Time = timeFinished - rangeStartTime - actionRangeAnimationTime;
        result.LongestStreak = longestStreak;
        result.AccuracyPercentage = shotsFired > 0 ? shotsHit * 100f / shotsFired : 0f;
        result.BonusPoints = bonusPoints;
        result.bullseyes = bullseyes;
        result.perfectReloads = perfectReloads;
        result.totalReloads = reloads;
        GlobalControl.LASTRANGERESULT = result;
        // The results screen reads the targets and the score's parts from these keys.
        PlayerPrefs.SetInt("FinaliseScore.TargetsHit", GlobalControl.RANGETARGETSHIT);
        PlayerPrefs.SetInt("FinaliseScore.TotalTargets", totalHostileTargets);
        PlayerPrefs.SetInt("FinaliseScore.Runningscore", score - timeBonus);
        PlayerPrefs.SetFloat("FinaliseScore.TimeBonus", timeBonus);
        // Flawless: every hostile target down, no civilian or hostage hit and no shot missed.
        bool flawless = GlobalControl.RANGETARGETSHIT == totalHostileTargets && civiliansShot + hostagesShot == 0 && shotsHit == shotsFired;
        PlayerPrefs.SetInt("VO_Flawless", flawless ? 1 : 0);
        return scoreResult != "Failed";
    }

    // Keeps the round: the weapon's shots, reloads and time, the ladder's progress past a passed
    // event and the event's high score, one more event toward the mechanic's upgrade offer; the
    // player is saved.
    public virtual void UpdateStats()
    {
        OfferManager.eventsSinceLastUpgrade++;
        StorageManager statsController = (StorageManager)GameObject.Find("_GlobalControl").GetComponent(typeof(StorageManager));
        StorageManager.WeaponStatistic weaponStats = statsController.weaponStatistics.storedWeaponStatistics[GlobalControl.ACTIVEWEAPON.weaponID];
        weaponStats.bulletsFired += shotsFired;
        weaponStats.timesReloaded += reloads;
        weaponStats.timeSpent += (int)(timeFinished - rangeStartTime);
        statsController.saveStats("WeaponStatistics");
        StorageManager.RangeResult result = GlobalControl.LASTRANGERESULT;
        int eventIndex = (int)currentRangeEvent.eventListIndex;
        // Progress is the number of the ladder's events passed in order, so passing event 3
        // opens event 4.
        if (result.scoreResult != "Failed" && Player.LadderProgress[currentLadder.ladderPack][currentLadder.ladderNumber] < eventIndex + 1)
            Player.LadderProgress[currentLadder.ladderPack][currentLadder.ladderNumber] = eventIndex + 1;
        EventHighScore best = Player.LadderEventScores[currentLadder.ladderPack][currentLadder.ladderNumber][eventIndex];
        if (result.Score > best.highScore)
        {
            best.highScore = result.Score;
            best.scorePercent = result.scorePercent;
            best.weaponId = GlobalControl.ACTIVEWEAPON.weaponID;
        }
        Player.Save();
    }

    // Takes down what the round spawned (targets, target sets, countdown panels) and the night's
    // torch; the scene with this handler stays until the scene handler destroys it.
    public virtual void RangeCleanUp()
    {
        GameObject[] spawned = { targetContainer, spawnContainer, zombieScratchParent, zombieAnimationObject, zombieTargetSpawns, bullseyeTextParent };
        foreach (GameObject go in spawned)
            if (go)
                Destroy(go);
        foreach (GameObject panel in rangeCountDown)
            if (panel)
                Destroy(panel);
        if (isEventNightMode)
            NightController.SetTorchState(false);
    }

    // The round's result for the challenge it was played for.
    public virtual void HandleChallengeData()
    {
        // Outside a challenge there is nothing to hand on.
        if (PlaybackHandler.PLAYBACK_currentState == PlaybackState.idle || PlaybackHandler.PLAYBACK_currentState == PlaybackState.replayFromGame)
            return;
        // The challenger's replay is over: the challenge screen offers to take it on.
        if (PlaybackHandler.PLAYBACK_currentState == PlaybackState.replayChallenge)
        {
            PlaybackHandler.EndPlayback();
            menuInterface.RequestUI("ChallengeUI");
            return;
        }
        // A round played for the challenge: its result and recording are the player's answer, sent
        // to the server, and the results set both rounds side by side.
        StorageManager.ChallengeData challenge = StorageManager.Instance.downloadedChallenge;
        StorageManager.ChallengeData answer = new StorageManager.ChallengeData();
        answer.UserName = ServerManager.Session.UserName;
        answer.challengeID = challenge.challengeID;
        answer.ucid = challenge.ucid;
        answer.ladderPack = challenge.ladderPack;
        answer.ladderNumber = challenge.ladderNumber;
        answer.eventIndex = challenge.eventIndex;
        answer.weaponID = challenge.weaponID;
        answer.result = GlobalControl.LASTRANGERESULT;
        answer.playback = StorageManager.Instance.playbackStorage;
        ServerManager.SubmitChallengeAnswer(menuInterface.currentChallengeUCID, answer);
        menuInterface.RequestUI("RangeUI-ChallengeResults");
        menuInterface.StartCoroutine("ChallengeResultQueue");
    }

    // The player leaves the round for the map view or the showcase.
    public virtual void EndRunEarly()
    {
        EndRunEarly(false);
    }

    // The player leaves the round before its end (state: to play again at once, a restart or a
    // challenge): it stops with no result and its targets go. The scene handler takes the scene
    // down or spawns it again.
    public virtual void EndRunEarly(bool state)
    {
        rangeIsActive = false;
        rangeIsEnding = false;
        StopAllCoroutines();
        SetControlState(false);
        RangeCleanUp();
    }

    // The zombie round's clock beside its loop, which waits a spawn interval a pass: the time so far
    // every frame, and each second every zombie that has walked its whole path and still stands
    // scratches the player (a scratch across the screen) for zombieDamage of his health. For
    // example, two zombies at the player for five seconds take 100: he is dead.
    public virtual IEnumerator AdditionalTimer()
    {
        float nextScratch = Time.time + 1f;
        while (rangeIsActive)
        {
            UpdateTimeDisplayGUI();
            if (Time.time >= nextScratch)
            {
                nextScratch += 1f;
                for (int zombie = 0; zombie < currentProgress; zombie++)
                {
                    if (liveTargets[zombie].isReady && !zombieMovers[zombie].isPlaying)
                    {
                        RangeEvent.playerHealth -= zombieDamage;
                        GameObject scratch = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RangeTargets/Zombie_Scratch"));
                        scratch.transform.parent = zombieScratchParent.transform;
                        scratch.transform.localPosition = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.3f, 0.3f), 0f);
                    }
                }
            }
            yield return null;
        }
    }

    // Moves target the given share of the way to destination over overTime seconds (0.6 stops short
    // of it), facing it all the way when state is set.
    public virtual IEnumerator LerpPositionOverTime(Transform target, Vector3 destination, float overTime, float amount, bool state)
    {
        Vector3 start = target.position;
        Vector3 end = Vector3.Lerp(start, destination, amount);
        float began = Time.time;
        while (Time.time < began + overTime)
        {
            target.position = Vector3.Lerp(start, end, (Time.time - began) / overTime);
            if (state)
                target.LookAt(destination);
            yield return null;
        }
        target.position = end;
    }

    // The paper target's conveyor: its running sound goes with the target, and it carries the
    // target 5 units (one level) a second.
    public virtual void InitAlleyConveyor()
    {
        alleyAudioSource = (AudioSource)playerTarget.gameObject.AddComponent(typeof(AudioSource));
        alleyAudioSource.clip = (AudioClip)Resources.Load("Audio/AlleyConveyor", typeof(AudioClip));
        alleyAudioSource.loop = true;
        alleyConveyorStartAudio = (AudioClip)Resources.Load("Audio/AlleyConveyorStart", typeof(AudioClip));
        alleyConveyorStopAudio = (AudioClip)Resources.Load("Audio/AlleyConveyorStop", typeof(AudioClip));
        lerpRate = 5f;
    }

    // A shot of the range gun hit what the ray met: a target takes the damage and scores, a prop
    // or the paper target takes the hit
    public virtual void RegisterHit(RaycastHit hit, float damage)
    {
        int colliderID = hit.collider.GetInstanceID();
        if (liveTargetsID != null && liveTargetsID.ContainsKey(colliderID))
            liveTargets[(int)liveTargetsID[colliderID]].TargetHit(hit, damage);
        else if (multiLiveTargetsID != null && multiLiveTargetsID.ContainsKey(colliderID))
            multiLiveTargets[(int)multiLiveTargetsID[colliderID]].TargetHit(hit, damage);
        else if (hostageTargetsID != null && hostageTargetsID.ContainsKey(colliderID))
            hostageLiveTargets[(int)hostageTargetsID[colliderID]].TargetHit(hit, damage);
        else if (sideshowTargetsID != null && sideshowTargetsID.ContainsKey(colliderID))
            sideshowLiveTargets[(int)sideshowTargetsID[colliderID]].TargetHit(hit);
        else
        {
            RangeExtrasHandler extras = (RangeExtrasHandler)hit.collider.GetComponent(typeof(RangeExtrasHandler));
            if (extras)
                extras.Hit();
        }
    }

    // The range gun fired a shot (it counts toward the accuracy)
    public virtual void RegisterShotFired()
    {
        shotsFired++;
    }

    // Each prop shot is a bonus point, shown in the score feed, e.g. "LIGHT 2". A destructible (its
    // misc info names its kind, e.g. "Apple") is a target of the destruction and flying fruit
    // rounds: it scores its points, the time bonus for the share of the round's time left and the
    // streak's bonus, e.g. "APPLE 180".
    public virtual void RegisterMiscHit(string miscInfo)
    {
        if (Enum.IsDefined(typeof(DestructibleType), miscInfo))
        {
            GlobalControl.RANGEDESTRUCTIBLESHIT++;
            RangeEvent.rangeTarget_DestructableHit++;
            GlobalControl.RANGETARGETSHIT++;
            shotsHit++;
            streak++;
            longestStreak = Mathf.Max(longestStreak, streak);
            int bonus = Mathf.RoundToInt(maxTimeBonus * Mathf.Clamp01(1f - (Time.time - rangeStartTime) / rangeEndTime));
            int points = targetPoints + bonus + streakBonus * Mathf.Min(streak - 1, 10);
            timeBonus += bonus;
            score += points;
            menuInterface.StartCoroutine_Auto(menuInterface.RangeScore(string.Empty, Vector3.zero, miscInfo.ToUpper(), 1f, points, 0f));
            return;
        }
        bonusPoints++;
        menuInterface.StartCoroutine_Auto(menuInterface.ScoreFeed(miscInfo.ToUpper(), bonusPoints));
    }

    /// <summary>
    /// count random indexes in min..max; the first is the nominated target.
    /// </summary>
    public virtual int[] RandomSequence(int count, int min, int max)
    {
        // The indexes min..max-1 in random order, the first count of them (all when fewer).
        int[] pool = new int[max - min];
        for (int i = 0; i < pool.Length; i++)
            pool[i] = min + i;
        int[] sequence = new int[Mathf.Min(count, pool.Length)];
        for (int i = 0; i < sequence.Length; i++)
        {
            int pick = UnityEngine.Random.Range(i, pool.Length);
            sequence[i] = pool[pick];
            pool[pick] = pool[i];
        }
        return sequence;
    }

    // The marksman's sight is set for the first target's distance, shown on the distance label (the
    // round's loop shows each later one as it comes up).
    public virtual void SniperCalibrate()
    {
        ShowTargetDistance(currentProgress);
    }

    // The player's controls: live and unlocked during the round, off and locked outside it.
    public virtual void SetControlState(bool state)
    {
        GlobalControl.CONTROLSENABLED = state;
        GlobalControl.CONTROLSLOCK = !state;
    }

    // Finds the range's labels and control groups on the menu's RangeUI-Started.
    public virtual void LinkGUI()
    {
        Transform rangeUI = menuInterface.transform.Find("RangeUI-Started");
        timeCountGUI = (SpriteText)rangeUI.Find("RangeTopUIPanel/TabbackgroundParentRight/TimeCountLabel").GetComponent(typeof(SpriteText));
        scoreCountGUI = (SpriteText)menuInterface.scoreValue.GetComponent(typeof(SpriteText));
        targetDistanceGUI = (SpriteText)rangeUI.Find("RangeTopUIPanel/TabbackgroundParentRight/TargetDistanceLabel").GetComponent(typeof(SpriteText));
        fireGUI = rangeUI.Find("FireBackgroundParent").gameObject;
        aimGUI = rangeUI.Find("JoyBackgroundParent").gameObject;
    }

    // Brings the range's UI in with the controls, the time and, in the modes where the player can
    // be hurt, the HP bar.
    public virtual void ToggleGUI()
    {
        menuInterface.RequestUI("RangeUI-Started");
        fireGUI.SetActive(true);
        aimGUI.SetActive(true);
        timeCountGUI.Hide(false);
        targetDistanceGUI.Hide(GlobalControl.CURRENTGAMEMODE != GameMode.MarksmanRange);
        ShowHPBar(useShootyTargets || GlobalControl.CURRENTGAMEMODE == GameMode.Zombie);
    }

    // The round is over: the controls and the HP bar go; the labels stay for the stage complete.
    public virtual void HideGUI()
    {
        fireGUI.SetActive(false);
        aimGUI.SetActive(false);
        ShowHPBar(false);
    }

    // The tutorial brings the round's controls in one at a time: the fire and aim groups hidden
    // as asked
    public virtual void HideTutorialGUI(bool hideFireUI, bool hideAimUI)
    {
        fireGUI.SetActive(!hideFireUI);
        aimGUI.SetActive(!hideAimUI);
    }

    // The labels before the start: no score, and the time of a count-down round or none.
    public virtual void InitialGUIUpdate()
    {
        scoreCountGUI.Text = "0";
        timeCountGUI.Text = (isCountDownTimer ? rangeEndTime : 0f).ToString("0.00");
    }

    public virtual void UpdateScoreGUI()
    {
        scoreCountGUI.Text = score.ToString();
    }

    // The round's time so far, without the action range's camera moves, e.g. "12.34".
    public virtual void UpdateTimeDisplayGUI()
    {
        timeCountGUI.Text = (Time.time - rangeStartTime - actionRangeAnimationTime).ToString("0.00");
    }

    /// <summary>
    /// Shows the time left until endTime.
    /// </summary>
    public virtual void UpdateNegativeTimeDisplayGUI(float endTime)
    {
        timeCountGUI.Text = Mathf.Max(0f, endTime - Time.time).ToString("0.00");
    }

    public virtual void ShowHPBar(bool state)
    {
        menuInterface.rangeHPBar.gameObject.SetActive(state);
    }

    /// <summary>
    /// value runs from 0 to 1.
    /// </summary>
    public virtual void SetHPBar(float value)
    {
        menuInterface.rangeHPBar.SetValue(value);
    }

    // The distance from the camera to the target that came up, in whole metres, e.g. "25m".
    public virtual void ShowTargetDistance(int targetIndex)
    {
        targetDistanceGUI.Text = Mathf.RoundToInt(Vector3.Distance(mainCamTrans.position, liveTargets[targetIndex].transform.position)) + "m";
    }

    // The sign of the nominated range, at its place over the range, hidden until a round shows it.
    public virtual void CreateNominatedIndicator(Vector3 position)
    {
        nominatedIndicator = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RangeTargets/NominatedIndicator"), position, Quaternion.identity);
        nominatedIndicator.SetActive(false);
    }

    // The sign comes up showing the icon of that weapon (its child "Icon_<type>"), the others hidden.
    public virtual void SetNominatedIndicator(NominatedIconType iconType)
    {
        nominatedIndicator.SetActive(true);
        foreach (Transform icon in nominatedIndicator.transform)
            icon.gameObject.SetActive(icon.name == "Icon_" + iconType);
    }

    public virtual void HideNominatedIndicator()
    {
        nominatedIndicator.SetActive(false);
    }

    public virtual void DestroyNominatedIndicator()
    {
        UnityEngine.Object.Destroy(nominatedIndicator);
    }
}

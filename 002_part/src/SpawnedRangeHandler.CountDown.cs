/*
 * Runs three timed sequences for the shooting range as coroutines, each driven by a hand-written
 * state machine: a loop that pops random bonus targets up and down, a short coin drop, and the
 * countdown before a round. Each enumerator keeps its progress in _state. The default case is the
 * first call, state 2 resumes after a yielded WaitForSeconds, and state 1 means finished. All
 * three read and write fields of the owning SpawnedRangeHandler, such as coinIndex, bonusTargets
 * and rangeCountDownPrefab. RangeCountDown starts the countdown, which either hands off to the
 * tutorial or shows four panels and then calls InitStartRange.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class SpawnedRangeHandler : MonoBehaviour
{
    /// <summary>
    /// Each GetEnumerator call builds a fresh enumerator bound to the same handler, so every
    /// started coroutine has its own targetIndex.
    /// </summary>
    [Serializable]
    internal sealed class BonusTargetsGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal SpawnedRangeHandler self;
        public BonusTargetsGenerator(SpawnedRangeHandler self_) { self = self_; }
        public override IEnumerator<WaitForSeconds> GetEnumerator() { return new BonusTargetsGenerator.BonusTargetsEnumerator(self); }
        [Serializable]
        internal sealed class BonusTargetsEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Index of the target that is currently up, kept across the yield so that state 2
            /// drops the same target that was raised.
            /// </summary>
            internal int targetIndex;
            internal SpawnedRangeHandler self;
            public BonusTargetsEnumerator(SpawnedRangeHandler self_) { self = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // On resuming after the wait, the target raised on the previous pass is
                        // lowered before a new one is chosen.
                        self.bonusTargets[targetIndex].TargetDrop();
                        break;
                    default:
                        targetIndex = 0;
                        break;
                }
                // The loop goes on only while the range is active. Once rangeIsActive is false,
                // the coroutine ends after dropping its last target and raises no new one.
                if (self.rangeIsActive && self.bonusTargetObjects != null)
                {
                    // Integer Random.Range excludes its upper bound, so with 4 bonus target
                    // objects the index runs from 0 to 3. That index is used on bonusTargets, so
                    // bonusTargets needs at least as many entries as bonusTargetObjects.
                    targetIndex = UnityEngine.Random.Range(0, self.bonusTargetObjects.Length);
                    self.bonusTargets[targetIndex].TargetPopup();
                    // Float Random.Range includes both ends, so a bonusTargetUpTime of (1, 3)
                    // keeps each target up for between 1 and 3 seconds.
                    return Yield(2, new WaitForSeconds(UnityEngine.Random.Range(self.bonusTargetUpTime.x, self.bonusTargetUpTime.y)));
                }
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class CoinDropGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// Spawn point, raised by 0.5 units on the first step.
        /// </summary>
        internal Vector3 position;
        internal SpawnedRangeHandler self;
        public CoinDropGenerator(Vector3 pos, SpawnedRangeHandler self_) { position = pos; self = self_; }
        public override IEnumerator<WaitForSeconds> GetEnumerator() { return new CoinDropGenerator.CoinDropEnumerator(position, self); }
        [Serializable]
        internal sealed class CoinDropEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Pool slot claimed by this drop. It is remembered so that state 2 deactivates this
            /// same coin even if other drops have moved coinIndex on since.
            /// </summary>
            internal int coinSlot;
            internal Vector3 position;
            internal SpawnedRangeHandler self;
            public CoinDropEnumerator(Vector3 pos, SpawnedRangeHandler self_) { position = pos; self = self_; }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        self.coinObjects[coinSlot].SetActive(false);
                        YieldDefault(1);
                        return false;
                }
                if (self.coinObjects == null)
                {
                    return false;
                }
                position.y += 0.5f;
                // coinIndex is shared by every drop and walks the pool as a ring. With 5 coins and
                // coinIndex 4, it becomes 5, wraps to 0, and slot 0 is reused even if an earlier
                // drop still shows it.
                self.coinIndex++;
                if (self.coinIndex >= self.coinObjects.Length)
                {
                    self.coinIndex = 0;
                }
                coinSlot = self.coinIndex;
                self.coinObjects[coinSlot].SetActive(true);
                self.coinTransforms[coinSlot].position = position;
                self.coinObjects[coinSlot].rigidbody.velocity = new Vector3(0.0f, 5.0f, 0.0f);
                // The coin stays active for 3 seconds; state 2 then hides it and the coroutine
                // ends.
                return Yield(2, new WaitForSeconds(3.0f));
            }
        }
    }

    [Serializable]
    internal sealed class CountDownGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal bool skipTutorialCheck;
        internal SpawnedRangeHandler self;
        public CountDownGenerator(bool skipTutCheck, SpawnedRangeHandler self_) { skipTutorialCheck = skipTutCheck; self = self_; }
        public override IEnumerator<WaitForSeconds> GetEnumerator() { return new CountDownGenerator.CountDownEnumerator(skipTutorialCheck, self); }
        [Serializable]
        internal sealed class CountDownEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Holds the stored play count for the current challenge, used only while incrementing
            /// it.
            /// </summary>
            internal int challengeCount;
            internal int panelIndex;
            /// <summary>
            /// Which of the four countdown panels is showing. State 2 hides it and moves on to the
            /// next.
            /// </summary>
            internal int countIndex;
            internal bool skipTutorialCheck;
            internal SpawnedRangeHandler self;
            public CountDownEnumerator(bool skipTutCheck, SpawnedRangeHandler self_) { skipTutorialCheck = skipTutCheck; self = self_; }
            public override bool MoveNext()
            {
                if (_state == 1)
                {
                    return false;
                }
                if (_state == 2)
                {
                    // A missing or destroyed panel at resume ends the coroutine without calling
                    // InitStartRange.
                    if (!(self.rangeCountDownPrefab[countIndex]))
                    {
                        return false;
                    }
                    self.rangeCountDownPrefab[countIndex].gameObject.SetActive(false);
                    countIndex++;
                }
                else
                {
                    // Live play links and toggles the GUI. Playback instead attaches a
                    // PlaybackInstance to the main camera and forces skipTutorialCheck, so the
                    // tutorial never interrupts a replay.
                    if (!(PlaybackHandler.PLAYBACK_isPlayback))
                    {
                        self.LinkGUI();
                        self.ToggleGUI();
                    }
                    else
                    {
                        self.mainCam.gameObject.AddComponent(typeof(PlaybackInstance));
                        skipTutorialCheck = true;
                    }
                    if (!(PlaybackHandler.PLAYBACK_isPlayback) && self.tutorialHandler.IsTutorialEnded())
                    {
                        // The recording length is the sequence length times the target up time,
                        // truncated to an int: 20 entries at 1.5 seconds give 30.
                        PlaybackHandler.InitRecording((UnityEngine.Camera.main).transform, (int)(self.currentRangeSequence.Length * self.targetUpTime));
                    }
                    // Per-challenge attempt counter in PlayerPrefs. The first run stores 1, and
                    // each later run reads the value and stores it plus one.
                    if (PlaybackHandler.PLAYBACK_isChallenge)
                    {
                        if (!(PlayerPrefs.HasKey("ChallengeCount_" + self.menuInterface.currentChallengeID)))
                        {
                            PlayerPrefs.SetInt("ChallengeCount_" + self.menuInterface.currentChallengeID, 1);
                        }
                        else
                        {
                            challengeCount = PlayerPrefs.GetInt("ChallengeCount_" + self.menuInterface.currentChallengeID);
                            challengeCount++;
                            PlayerPrefs.SetInt("ChallengeCount_" + self.menuInterface.currentChallengeID, challengeCount);
                        }
                    }
                    self.InitialGUIUpdate();
                    // Any tutorial flag diverts to RangeTutorial and ends the coroutine with no
                    // countdown. So do shooty targets while the player has no ShotWarnTut entry.
                    // Because && binds tighter than ||, the extraData check applies only together
                    // with useShootyTargets.
                    if (!(skipTutorialCheck) && (GlobalControl.AIMINGTUTORIALON || GlobalControl.FIRSTPAIDRANGETUT || GlobalControl.UNBEATABLETUT || GlobalControl.PISTOLCOMPTUT || GlobalControl.MARKSMANCOMPTUT || self.useShootyTargets && !Player.@Instance.extraData.ContainsKey("ShotWarnTut")))
                    {
                        if (GlobalControl.SHOOTTUTORIALON)
                        {
                            self.HideTutorialGUI(true, true);
                            RangeGunHandler.ammo = 9;
                        }
                        else
                        {
                            if (GlobalControl.AIMINGTUTORIALON)
                            {
                                self.HideTutorialGUI(true, true);
                            }
                            else
                            {
                                self.HideTutorialGUI(false, false);
                            }
                        }
                        self.RangeTutorial();
                        YieldDefault(1);
                        return false;
                    }
                    // Resets the time scale before the countdown, so the one-second waits are not
                    // stretched or frozen by an earlier time scale.
                    Time.timeScale = 1.0f;
                    self.rangeCountDown[0] = (GameObject)Instantiate(Resources.Load("UI-Prefabs/RangeCountDown-3"));
                    self.rangeCountDown[1] = (GameObject)Instantiate(Resources.Load("UI-Prefabs/RangeCountDown-2"));
                    self.rangeCountDown[2] = (GameObject)Instantiate(Resources.Load("UI-Prefabs/RangeCountDown-1"));
                    self.rangeCountDown[3] = (GameObject)Instantiate(Resources.Load("UI-Prefabs/RangeCountDown-Start"));
                    // Panels are collected only if the first prefab loaded, and each one stays
                    // hidden until its turn.
                    if (self.rangeCountDown[0])
                    {
                        panelIndex = 0;
                        while (panelIndex < self.rangeCountDown.Length)
                        {
                            self.rangeCountDownPrefab[panelIndex] = (UIInteractivePanel)self.rangeCountDown[panelIndex].GetComponent(typeof(UIInteractivePanel));
                            self.rangeCountDownPrefab[panelIndex].gameObject.SetActive(false);
                            panelIndex++;
                        }
                    }
                    AudioHandler.LoadAnnounce(Announcement.@CountDown);
                    countIndex = 0;
                }
                // Shows the next non-null panel for one second and skips null entries. With all
                // four present, the countdown takes about four seconds: 3, 2, 1, Start.
                while (countIndex < self.rangeCountDownPrefab.Length)
                {
                    if (self.rangeCountDownPrefab[countIndex])
                    {
                        self.rangeCountDownPrefab[countIndex].gameObject.SetActive(true);
                        ((UIPanelBase)self.rangeCountDownPrefab[countIndex]).BringIn();
                        return Yield(2, new WaitForSeconds(1.0f));
                    }
                    countIndex++;
                }
                // After the last panel, the round itself begins.
                self.InitStartRange();
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Starts the countdown (CountDownGenerator) with the tutorial check on.
    /// </summary>
    public virtual void RangeCountDown()
    {
        // Each call starts an independent countdown. Two calls would run two sequences that both
        // write rangeCountDown and rangeCountDownPrefab.
        StartCoroutine_Auto(new CountDownGenerator(false, this).GetEnumerator());
    }
}

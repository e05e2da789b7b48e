/*
 * Runs the menu's timed effects as Unity coroutines: returning to the menu, cycling the tab bar's
 * weapon label, counting coins and money up, stepping the rank display, and playing the level-up
 * popup with its coin and fireworks. Each public method returns the enumerator of a nested
 * generator. That enumerator's MoveNext is a state machine on _state: the default branch is the
 * first run, numbered states resume after a Yield, and state 1 means finished. The generators read
 * and write fields of the MenuInterface they hold, such as the coin and money current/target
 * pairs, isUpdatingRank and isCyclingTabText, plus Player.Instance.previousRank. Some start others
 * through StartCoroutine_Auto: CheckRank starts PlayLevelUp, which starts ShowSpinningCoin, which
 * starts PlayFireworks and through it PlayRandomClip; AnimateCoinNumber starts PlayTBCoin or
 * PlayTBCoinMini.
 */
using System.Collections.Generic;
using System;

public partial class MenuInterface : UnityEngine.MonoBehaviour
{

    internal sealed partial class ReturnToMenuGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Hands out a new Enumerator bound to the menu instance, so every enumeration starts again
        /// from the default branch.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal MenuInterface menu;

            public Enumerator(MenuInterface self_)
            {
                menu = self_;
            }

            /// <summary>
            /// Moves the menu back from gameplay in at most two runs. The first run fades out if
            /// needed and waits; the resume in state 2 goes straight to the menu setup below the
            /// switch.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        // completedEvent is cleared on the first run whether or not a fade is
                        // needed.
                        menu.completedEvent = false;
                        if (!menu.fadedOut)
                        {
                            menu.FadeOut();
                            // Waits mainFadeTime seconds so the fade finishes before the menu is
                            // rebuilt. When fadedOut is already true, this wait is skipped and the
                            // setup runs in the same frame.
                            return Yield(2, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                        }
                        break;
                }
                // The mode is switched before the showcase and menu UI open. CycleTabText below
                // only keeps cycling while CURRENTGAMEMODE is Menu.
                GlobalControl.SetGameMode(GameMode.Menu);
                // The ladder is left: a weapon it lent goes back
                MapView.ReturnLoanedWeapon();
                menu.LaunchShowcase();
                menu.OpenMenuUI();
                // YieldDefault(1) stores the finished state and returning false ends the
                // coroutine. Any later MoveNext hits case 1 and returns false at once; the other
                // generators here end the same way.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Returns a coroutine that rotates the tab bar's weapon label through the given mode suffixes
    /// while the game stays in menu mode.
    /// </summary>
    public virtual System.Collections.IEnumerator CycleTabText(string[] modes)
    {
        return new CycleTabTextGenerator(modes, this).GetEnumerator();
    }

    [Serializable]
    internal sealed class CycleTabTextGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal string[] modes;

        internal MenuInterface menu;

        public CycleTabTextGenerator(string[] modes, MenuInterface self_)
        {
            this.modes = modes;
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(modes, menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Position in modes: advanced after each wait and reset to 0 at the start of every
            /// pass.
            /// </summary>
            internal int index;

            internal string[] modes;

            internal MenuInterface menu;

            public Enumerator(string[] modes, MenuInterface self_)
            {
                this.modes = modes;
                menu = self_;
            }

            /// <summary>
            /// State 2 resumes after showing a mode (a 5 second wait) and state 3 after skipping a
            /// null or empty entry (one frame); both step to the next index. Example: with modes {
            /// "A", "", "B" } and a weapon named Pistol, the label reads "Pistol A" for 5 seconds,
            /// the empty entry costs one frame, and "Pistol B" shows for 5 seconds. Then the mode
            /// is checked and the cycle restarts at "A".
            /// </summary>
            public override bool MoveNext()
            {
                bool checkMode = false;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                    case 3:
                        index++;
                        break;
                    default:
                        // isCyclingTabText stays true for the whole cycle and is cleared only on
                        // the exit path below.
                        menu.isCyclingTabText = true;
                        checkMode = true;
                        break;
                }
                while (true)
                {
                    // Each full pass over the modes checks the game mode again and restarts at
                    // index 0. The cycle therefore runs without end while in the menu; an empty
                    // array waits a frame before each check.
                    if (checkMode)
                    {
                        if (GlobalControl.CURRENTGAMEMODE != GameMode.Menu)
                        {
                            // Leaving menu mode exits the loop so that the plain weapon name can
                            // be restored.
                            break;
                        }
                        index = 0;
                        checkMode = false;
                    }
                    if (index < modes.Length)
                    {
                        if (modes[index] != null && modes[index] != string.Empty)
                        {
                            // The label is rebuilt from ACTIVEWEAPON on every step, so a change of
                            // weapon shows up with the next mode.
                            menu.tabBarWeaponName.Text = GlobalControl.ACTIVEWEAPON.nameOfItem + " " + modes[index];
                            return Yield(2, new UnityEngine.WaitForSeconds(5f));
                        }
                        // Null or empty entries are skipped with a single frame yield instead of
                        // the 5 second display.
                        return YieldDefault(3);
                    }
                    // The end of the array has been reached. The loop goes back to the top to
                    // re-check the mode and wrap around; with no modes at all it first waits a
                    // frame and resumes at the start, where the mode is checked.
                    if (modes.Length == 0)
                        return YieldDefault(0);
                    checkMode = true;
                }
                // Exit path: the suffix is dropped so the label shows only the weapon's name.
                menu.tabBarWeaponName.Text = GlobalControl.ACTIVEWEAPON.nameOfItem;
                menu.isCyclingTabText = false;
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Returns a coroutine for the larger coin gain effect, which AnimateCoinNumber starts when the
    /// coin count rises by more than one.
    /// </summary>
    public virtual System.Collections.IEnumerator PlayTBCoin()
    {
        return new PlayTBCoinGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class PlayTBCoinGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal MenuInterface menu;

        public PlayTBCoinGenerator(MenuInterface self_)
        {
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal MenuInterface menu;

            public Enumerator(MenuInterface self_)
            {
                menu = self_;
            }

            /// <summary>
            /// The first run starts MakeCoinSound with 10, plays tbCoinsInUp and waits cashLerpTime
            /// seconds. The resume in state 2 stops tbCoinsInUp and finishes, so the effect lasts
            /// exactly as long as that wait.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        menu.tbCoinsInUp.Stop();
                        YieldDefault(1);
                        return false;
                    default:
                        menu.StartCoroutine_Auto(menu.MakeCoinSound(10));
                        menu.tbCoinsInUp.Play();
                        return Yield(2, new UnityEngine.WaitForSeconds(menu.cashLerpTime));
                }
            }
        }
    }

    /// <summary>
    /// Returns a coroutine that counts coinTabCurrent toward coinTabTarget over lerpTime seconds,
    /// redrawing the coin text every frame.
    /// </summary>
    public virtual System.Collections.IEnumerator AnimateCoinNumber(float lerpTime)
    {
        return new AnimateCoinNumberGenerator(lerpTime, this).GetEnumerator();
    }

    [Serializable]
    internal sealed class AnimateCoinNumberGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal float lerpTime;

        internal MenuInterface menu;

        public AnimateCoinNumberGenerator(float lerpTime, MenuInterface self_)
        {
            this.lerpTime = lerpTime;
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new Enumerator(lerpTime, menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// The lerp runs between start and target values captured on the first run. Only the
            /// final snap reads coinTabTarget again.
            /// </summary>
            internal float elapsed;

            internal float startValue;

            internal float targetValue;

            internal float lerpTime;

            internal MenuInterface menu;

            public Enumerator(float lerpTime, MenuInterface self_)
            {
                this.lerpTime = lerpTime;
                menu = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        elapsed = 0f;
                        startValue = menu.coinTabCurrent;
                        targetValue = menu.coinTabTarget;
                        // A rise of more than one coin plays the full effect, a rise of one plays
                        // the mini effect, and no rise plays nothing. Example: from 10, a target
                        // of 15 starts PlayTBCoin, 11 starts PlayTBCoinMini, and 10 or less starts
                        // neither.
                        if (menu.coinTabTarget > menu.coinTabCurrent + 1)
                        {
                            menu.StartCoroutine_Auto(menu.PlayTBCoin());
                        }
                        else if (menu.coinTabTarget > menu.coinTabCurrent)
                        {
                            menu.StartCoroutine_Auto(menu.PlayTBCoinMini());
                        }
                        break;
                }
                // deltaTime is added before the lerp, so the first frame already moves the number,
                // and Mathf.Lerp clamps its fraction to 0..1, so an overshooting last frame lands
                // on the target. Example: start 0, target 200, lerpTime 2 and 0.5 seconds elapsed
                // give (int)Mathf.Lerp(0, 200, 0.25) = 50. The cast truncates toward zero.
                if (elapsed < lerpTime)
                {
                    elapsed += UnityEngine.Time.deltaTime;
                    menu.coinTabCurrent = (int)UnityEngine.Mathf.Lerp(startValue, targetValue, elapsed / lerpTime);
                    menu.DisplayCoinText();
                    return YieldDefault(2);
                }
                // Snaps to coinTabTarget as it stands now. A lerpTime of zero or less skips the
                // animation entirely, and a target changed mid-run still ends up displayed.
                menu.coinTabCurrent = menu.coinTabTarget;
                menu.DisplayCoinText();
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Returns a coroutine for the money counter. It works like AnimateCoinNumber but adds a
    /// ticking sound while the amount rises.
    /// </summary>
    public virtual System.Collections.IEnumerator AnimateMoneyNumber(float lerpTime)
    {
        return new AnimateMoneyNumberGenerator(lerpTime, this).GetEnumerator();
    }

    [Serializable]
    internal sealed class AnimateMoneyNumberGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal float lerpTime;

        internal MenuInterface menu;

        public AnimateMoneyNumberGenerator(float lerpTime, MenuInterface self_)
        {
            this.lerpTime = lerpTime;
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new Enumerator(lerpTime, menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal float elapsed;

            internal float startValue;

            internal float targetValue;

            /// <summary>
            /// playSound gates both the cash effect and the per-frame ticks; frameCount and
            /// soundInterval space those ticks out.
            /// </summary>
            internal bool playSound;

            internal int frameCount;

            internal int soundInterval;

            internal float lerpTime;

            internal MenuInterface menu;

            public Enumerator(float lerpTime, MenuInterface self_)
            {
                this.lerpTime = lerpTime;
                menu = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        elapsed = 0f;
                        startValue = menu.moneyTabCurrent;
                        targetValue = menu.moneyTabTarget;
                        playSound = false;
                        frameCount = 0;
                        soundInterval = 5;
                        // Sound plays only for an increase, and only once the level has been
                        // loaded for at least 6 seconds. If either check fails, the count runs
                        // silently.
                        if (menu.moneyTabTarget > menu.moneyTabCurrent)
                        {
                            playSound = true;
                        }
                        if (!(UnityEngine.Time.timeSinceLevelLoad >= 6))
                        {
                            playSound = false;
                        }
                        if (playSound)
                        {
                            menu.StartCoroutine_Auto(menu.PlayTBCash());
                        }
                        break;
                }
                if (elapsed < lerpTime)
                {
                    frameCount++;
                    elapsed += UnityEngine.Time.deltaTime;
                    menu.moneyTabCurrent = (int)UnityEngine.Mathf.Lerp(startValue, targetValue, elapsed / lerpTime);
                    menu.DisplayMoneyText();
                    // Ticks land on frames 1, 6, 11 and so on, since frameCount % 5 == 1. The
                    // second argument grows by 0.1 per second from 0.95; at 0.5 seconds elapsed it
                    // is 1.0.
                    if (playSound && frameCount % soundInterval == 1)
                    {
                        AudioHandler.PlayUISound(AudioHandler.aUIMoneyChange, 0.95f + elapsed * 0.1f, elapsed);
                    }
                    return YieldDefault(2);
                }
                // As with coins, the end snaps to moneyTabTarget as it stands now, covering a zero
                // lerpTime and any mid-run change of target.
                menu.moneyTabCurrent = menu.moneyTabTarget;
                menu.DisplayMoneyText();
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Returns a coroutine that advances the rank display from Player.Instance.previousRank to the
    /// rank the player's total experience reaches. It animates each step and starts PlayLevelUp if
    /// any rank was gained.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckRank()
    {
        return new CheckRankGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class CheckRankGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal MenuInterface menu;

        public CheckRankGenerator(MenuInterface self_)
        {
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new Enumerator(menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// rankedUp records whether at least one rank was crossed. currentRank is a zero-based
            /// index, shown to the player as currentRank + 1.
            /// </summary>
            internal bool rankedUp;

            internal float totalExperience;

            internal int index;

            internal int currentRank;

            internal float progress;

            internal MenuInterface menu;

            public Enumerator(MenuInterface self_)
            {
                menu = self_;
            }

            /// <summary>
            /// State 2 resumes while the rank bar's fill animation is still running, so the loop
            /// body skips straight to the isLerping check.
            /// </summary>
            public override bool MoveNext()
            {
                bool waitingForBar = false;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        waitingForBar = true;
                        break;
                    default:
                        // isUpdatingRank keeps two runs from stepping ranks at once. A second call
                        // ends immediately, and the flag is cleared near the end of this run.
                        if (menu.isUpdatingRank)
                        {
                            return false;
                        }
                        menu.isUpdatingRank = true;
                        rankedUp = false;
                        totalExperience = 0f;
                        // Experience is summed over every weapon only when storageManager is set;
                        // otherwise the total stays 0 and DEBUGRANKAMOUNT is not used either. With
                        // DEBUGRANK on, DEBUGRANKAMOUNT is the base that the weapon totals are
                        // added to.
                        if (menu.storageManager != null)
                        {
                            if (GlobalControl.DEBUGRANK)
                            {
                                totalExperience = GlobalControl.DEBUGRANKAMOUNT;
                            }
                            for (index = 0; index < Player.Instance.weaponExperience.Length; index++)
                            {
                                totalExperience += Player.Instance.weaponExperience[index];
                            }
                        }
                        // Starts from the rank stored last time, so only ranks gained since then
                        // are animated.
                        currentRank = Player.Instance.previousRank;
                        if (menu.debugDisplay)
                        {
                            UnityEngine.Debug.Log(" Total Rank is " + totalExperience);
                        }
                        break;
                }
                // Each pass crosses one rank. It shows the next rank's icon and number, fills the
                // bars to 1 over one second, waits until rankProgressBar stops lerping, then
                // empties the bars and moves on. Example: from index 2, with RANKINCREMENTS[2] =
                // 300, [3] = 600, [4] = 1000 and 650 experience, it crosses twice and stops at
                // index 4, shown as rank 5.
                while (true)
                {
                    if (!waitingForBar)
                    {
                        // The loop stops when the current index's threshold covers the total, or
                        // when index 33 is reached, which is the highest index it steps to.
                        if (GlobalControl.RANKINCREMENTS[currentRank] >= totalExperience || currentRank >= 33)
                        {
                            break;
                        }
                        menu.rankMaterial.mainTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Icons/RankIcons/Rank_" + (currentRank + 1).ToString(), typeof(UnityEngine.Texture2D));
                        menu.rankNumber.Text = (currentRank + 1).ToString();
                        if (menu.updateResultBar)
                        {
                            // The result bar fills in step only when updateResultBar is set; only
                            // rankProgressBar is waited on.
                            menu.StartCoroutine_Auto(menu.resultProgressBar.LerpOverTime(1f, 1f));
                        }
                        menu.StartCoroutine_Auto(menu.rankProgressBar.LerpOverTime(1f, 1f));
                    }
                    if (menu.rankProgressBar.isLerping)
                    {
                        return YieldDefault(2);
                    }
                    waitingForBar = false;
                    currentRank++;
                    // The bars are reset to empty before the next rank's fill or the final partial
                    // fill below.
                    menu.rankProgressBar.SetValue(0f);
                    if (menu.updateResultBar)
                    {
                        menu.resultProgressBar.SetValue(0f);
                    }
                    rankedUp = true;
                }
                // Experience beyond the threshold at index 33 pins the display at rank 34 on both
                // materials and clamps the index to 33.
                if (!(totalExperience <= GlobalControl.RANKINCREMENTS[33]))
                {
                    menu.rankMaterial.mainTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Icons/RankIcons/Rank_" + "34", typeof(UnityEngine.Texture2D));
                    menu.secondaryRankMaterial.mainTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Icons/RankIcons/Rank_" + "34", typeof(UnityEngine.Texture2D));
                    menu.rankNumber.Text = "34";
                    currentRank = 33;
                }
                if (GlobalControl.debugDisplay)
                {
                    UnityEngine.Debug.Log("You are now rank: " + (currentRank + 1));
                }
                // The reached rank is saved so that the next run starts from it.
                Player.Instance.previousRank = currentRank;
                menu.rankMaterial.mainTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Icons/RankIcons/Rank_" + (currentRank + 1).ToString(), typeof(UnityEngine.Texture2D));
                menu.rankNumber.Text = (currentRank + 1).ToString();
                // The next-rank icon and label are set only while currentRank + 2 is under 33;
                // otherwise they keep their earlier values.
                if (currentRank + 2 < 33)
                {
                    menu.secondaryRankMaterial.mainTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Icons/RankIcons/Rank_" + (currentRank + 2).ToString(), typeof(UnityEngine.Texture2D));
                    menu.resultNextLevel.Text = (currentRank + 2).ToString();
                }
                menu.RefreshTabBarName();
                progress = 0f;
                // Progress is measured inside the current rank's band. For example, with
                // thresholds of 100 at index currentRank - 1 and 300 at currentRank, and 250 total
                // experience, progress is (250 - 100) / (300 - 100) = 0.75. At index 0 the band
                // starts from zero instead.
                if (currentRank - 1 >= 0)
                {
                    progress = (totalExperience - GlobalControl.RANKINCREMENTS[currentRank - 1]) / (GlobalControl.RANKINCREMENTS[currentRank] - GlobalControl.RANKINCREMENTS[currentRank - 1]);
                }
                else
                {
                    progress = totalExperience / GlobalControl.RANKINCREMENTS[currentRank];
                }
                // Both bars ease to the band fraction over half a second. The result bar follows
                // only when updateResultBar is set and the bar is active in the hierarchy.
                menu.StartCoroutine_Auto(menu.rankProgressBar.LerpOverTime(0.5f, progress));
                if (menu.updateResultBar && menu.resultProgressBar.gameObject.activeInHierarchy)
                {
                    menu.StartCoroutine_Auto(menu.resultProgressBar.LerpOverTime(0.5f, progress));
                    menu.resultNextLevel.Text = (currentRank + 2).ToString();
                }
                // The guard is released before the level-up sequence starts, so a new CheckRank
                // can run while the popup plays.
                menu.isUpdatingRank = false;
                if (rankedUp)
                {
                    // Demo builds skip the level-up presentation; rankedUp is cleared either way.
                    if (!GlobalControl.DEMOBUILD)
                    {
                        menu.StartCoroutine_Auto(menu.PlayLevelUp());
                    }
                    rankedUp = false;
                }
                // The flag is raised when the displayed rank is 3 and the RatingOffered key has
                // never been saved, or whenever DEBUGRATEAPP is on.
                if ((currentRank + 1 == 3 && !UnityEngine.PlayerPrefs.HasKey("RatingOffered")) || GlobalControl.DEBUGRATEAPP)
                {
                    GlobalControl.LOGREVIEWNAG = true;
                }
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Returns a coroutine that shows the level-up popup and brings in its panels one after
    /// another.
    /// </summary>
    public virtual System.Collections.IEnumerator PlayLevelUp()
    {
        return new PlayLevelUpGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class PlayLevelUpGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal MenuInterface menu;

        public PlayLevelUpGenerator(MenuInterface self_)
        {
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Seconds between panels, set to 0.3 on the first run.
            /// </summary>
            internal float delay;

            internal MenuInterface menu;

            public Enumerator(MenuInterface self_)
            {
                menu = self_;
            }

            /// <summary>
            /// The first run resets the popup. States 2 to 5 each bring in one panel with a
            /// drop-down sound and wait delay seconds, and state 6 finishes. That makes five waits,
            /// 1.5 seconds at 0.3 each.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // The spinning coin and the result music start together with the first
                        // panel.
                        menu.StartCoroutine_Auto(menu.ShowSpinningCoin());
                        AudioHandler.PlayBGMOnce(AudioHandler.aUIResultMusic);
                        menu.levelUpRankPanel.BringIn();
                        AudioHandler.PlayUISound(AudioHandler.aUIResultDropDown);
                        return Yield(3, new UnityEngine.WaitForSeconds(delay));
                    case 3:
                        menu.levelUpRankNoLabel.Text = "RANK " + (Player.Instance.previousRank + 1).ToString();
                        menu.levelUpRankNoPanel.BringIn();
                        AudioHandler.PlayUISound(AudioHandler.aUIResultDropDown);
                        return Yield(4, new UnityEngine.WaitForSeconds(delay));
                    case 4:
                        // The title index is clamped into RANKTITLES, so a rank beyond the table
                        // shows its last title and a negative one shows its first.
                        menu.levelUpRankName.Text = GlobalControl.RANKTITLES[UnityEngine.Mathf.Clamp(Player.Instance.previousRank, 0, GlobalControl.RANKTITLES.Length - 1)].longName;
                        menu.levelUpRankNamePanel.BringIn();
                        AudioHandler.PlayUISound(AudioHandler.aUIResultDropDown);
                        return Yield(5, new UnityEngine.WaitForSeconds(delay));
                    case 5:
                        // The coin reward label is set to the fixed text 1.
                        menu.levelUpCoins.Text = "1";
                        menu.levelUpCoinsPanel.BringIn();
                        AudioHandler.PlayUISound(AudioHandler.aUIResultDropDown);
                        return Yield(6, new UnityEngine.WaitForSeconds(delay));
                    case 6:
                        YieldDefault(1);
                        return false;
                    default:
                        AudioHandler.StopBGM();
                        AudioHandler.LoadAnnounce(Announcement.Promoted);
                        menu.resultPendingLevelUpBlocker.Hide(false);
                        menu.ShowLevelUpPopup();
                        menu.levelUpBackground.BringIn();
                        // All four panels are dismissed first so that each can be brought in by
                        // its own step.
                        menu.levelUpRankPanel.Dismiss();
                        menu.levelUpRankNamePanel.Dismiss();
                        menu.levelUpRankNoPanel.Dismiss();
                        menu.levelUpCoinsPanel.Dismiss();
                        menu.LUP_LongButton.gameObject.SetActive(false);
                        delay = 0.3f;
                        menu.levelUpShareCover.SetActive(false);
                        // Without the pre-auth flag on the session, the share button stops taking
                        // clicks and its cover is shown.
                        if (!ServerManager.SessionDetail.PreAuthFacebook)
                        {
                            menu.levelUpShareButton.gameObject.collider.enabled = false;
                            menu.levelUpShareCover.SetActive(true);
                        }
                        // Once extraData holds the entry checked here, the share and standard
                        // buttons are hidden and the long button is shown instead. This overrides
                        // the cover set just above.
                        if (Player.Instance.extraData.Contains("hasSharedToFB"))
                        {
                            menu.levelUpShareButton.gameObject.SetActive(false);
                            menu.LUP_Standard.gameObject.SetActive(false);
                            menu.levelUpShareCover.SetActive(false);
                            menu.levelUpShareButton.gameObject.collider.enabled = false;
                            menu.LUP_LongButton.gameObject.SetActive(true);
                        }
                        return Yield(2, new UnityEngine.WaitForSeconds(delay));
                }
            }
        }
    }

    /// <summary>
    /// Returns a coroutine that spawns the level-up coin, plays its sounds and particles, and after
    /// 2.1 seconds highlights the popup's collect button.
    /// </summary>
    public virtual System.Collections.IEnumerator ShowSpinningCoin()
    {
        return new ShowSpinningCoinGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class ShowSpinningCoinGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal MenuInterface menu;

        public ShowSpinningCoinGenerator(MenuInterface self_)
        {
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal UnityEngine.GameObject coin;

            internal UnityEngine.Transform levelUpParticles;

            internal UnityEngine.GameObject collectButton;

            internal MenuInterface menu;

            public Enumerator(MenuInterface self_)
            {
                menu = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // After the 2.1 second wait, the collect button is looked up by its full
                        // scene path, and a HighlightButton component is added to it only if it is
                        // found.
                        collectButton = UnityEngine.GameObject.Find("Pop-Ups/LevelUpPopup/LUP_ScreenBaseAlignment/LUP_ButtonTransition/LUP_CollectBtn");
                        if (collectButton != null)
                        {
                            collectButton.AddComponent(typeof(HighlightButton));
                        }
                        YieldDefault(1);
                        return false;
                    default:
                        AudioHandler.PlayUISound((UnityEngine.AudioClip)UnityEngine.Resources.Load("Audio/CoinExplosion", typeof(UnityEngine.AudioClip)));
                        coin = null;
                        // The coin prefab is loaded from Resources and instantiated, and the
                        // fireworks coroutine is handed this instance.
                        coin = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Icons/Coin/ClubCoin"));
                        menu.StartCoroutine_Auto(menu.PlayFireworks(coin));
                        // If the instance is null, the sequence ends here without the particles,
                        // the explosion sound or the button highlight.
                        if (coin == null)
                        {
                            YieldDefault(1);
                            return false;
                        }
                        // PS_LevelUp is an optional child; its particles play only when it is
                        // found.
                        levelUpParticles = coin.transform.Find("PS_LevelUp");
                        if (levelUpParticles != null)
                        {
                            ((UnityEngine.ParticleSystem)levelUpParticles.GetComponent(typeof(UnityEngine.ParticleSystem))).Play();
                        }
                        AudioHandler.PlayUISound(AudioHandler.aUILevelUpExplosion);
                        return Yield(2, new UnityEngine.WaitForSeconds(2.1f));
                }
            }
        }
    }

    /// <summary>
    /// Returns a coroutine that keeps firing the coin's three firework systems while the level-up
    /// popup stays open.
    /// </summary>
    public virtual System.Collections.IEnumerator PlayFireworks(UnityEngine.GameObject spinningCoin)
    {
        return new PlayFireworksGenerator(spinningCoin, this).GetEnumerator();
    }

    [Serializable]
    internal sealed class PlayFireworksGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal UnityEngine.GameObject spinningCoin;

        internal MenuInterface menu;

        public PlayFireworksGenerator(UnityEngine.GameObject spinningCoin, MenuInterface self_)
        {
            this.spinningCoin = spinningCoin;
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(spinningCoin, menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// The two pop clips and three particle systems are looked up once on the first run and
            /// reused by every round.
            /// </summary>
            internal UnityEngine.AudioClip[] popClips;

            internal UnityEngine.ParticleSystem[] fireworks;

            internal int index;

            internal UnityEngine.GameObject spinningCoin;

            internal MenuInterface menu;

            public Enumerator(UnityEngine.GameObject spinningCoin, MenuInterface self_)
            {
                this.spinningCoin = spinningCoin;
                menu = self_;
            }

            /// <summary>
            /// State 2 resumes after a 0.3 second gap and moves to the next firework; state 3
            /// resumes after the 2 second pause and starts a new round. Each round takes 3 × 0.3 +
            /// 2 = 2.9 seconds.
            /// </summary>
            public override bool MoveNext()
            {
                bool checkActive = false;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        index++;
                        break;
                    case 3:
                        checkActive = true;
                        break;
                    default:
                        popClips = new UnityEngine.AudioClip[2];
                        popClips[0] = (UnityEngine.AudioClip)UnityEngine.Resources.Load("Audio/FireWorkPop1", typeof(UnityEngine.AudioClip));
                        popClips[1] = (UnityEngine.AudioClip)UnityEngine.Resources.Load("Audio/FireWorkPop2", typeof(UnityEngine.AudioClip));
                        fireworks = new UnityEngine.ParticleSystem[3];
                        fireworks[0] = (UnityEngine.ParticleSystem)spinningCoin.transform.Find("PS_Fireworks").GetComponent(typeof(UnityEngine.ParticleSystem));
                        fireworks[1] = (UnityEngine.ParticleSystem)spinningCoin.transform.Find("PS_Fireworks2").GetComponent(typeof(UnityEngine.ParticleSystem));
                        fireworks[2] = (UnityEngine.ParticleSystem)spinningCoin.transform.Find("PS_Fireworks3").GetComponent(typeof(UnityEngine.ParticleSystem));
                        checkActive = true;
                        break;
                }
                if (checkActive)
                {
                    // The popup is checked only at the start of a round, so a round already begun
                    // plays to its end. Once IsLevelUpActive is false, the coroutine finishes.
                    if (!menu.IsLevelUpActive())
                    {
                        YieldDefault(1);
                        return false;
                    }
                    // One random pop sound is scheduled 0.4 seconds into each round.
                    menu.StartCoroutine_Auto(menu.PlayRandomClip(popClips, 0.4f));
                    index = 0;
                }
                if (index < fireworks.Length)
                {
                    // A missing particle component is skipped, but its 0.3 second slot is still
                    // waited out.
                    if (fireworks[index] != null)
                    {
                        fireworks[index].Play();
                    }
                    return Yield(2, new UnityEngine.WaitForSeconds(0.3f));
                }
                return Yield(3, new UnityEngine.WaitForSeconds(2f));
            }
        }
    }

    /// <summary>
    /// Returns a coroutine that waits OffsetTime seconds, then plays one clip picked at random from
    /// audioClips. It does not use the menu instance.
    /// </summary>
    public virtual System.Collections.IEnumerator PlayRandomClip(UnityEngine.AudioClip[] audioClips, float OffsetTime)
    {
        return new PlayRandomClipGenerator(audioClips, OffsetTime).GetEnumerator();
    }

    [Serializable]
    internal sealed class PlayRandomClipGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal UnityEngine.AudioClip[] audioClips;

        internal float offsetTime;

        public PlayRandomClipGenerator(UnityEngine.AudioClip[] audioClips, float OffsetTime)
        {
            this.audioClips = audioClips;
            offsetTime = OffsetTime;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(audioClips, offsetTime);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal UnityEngine.AudioClip[] audioClips;

            internal float offsetTime;

            public Enumerator(UnityEngine.AudioClip[] audioClips, float OffsetTime)
            {
                this.audioClips = audioClips;
                offsetTime = OffsetTime;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Random.Range with int bounds excludes the upper bound, so any index from
                        // 0 to Length - 1 can be picked.
                        AudioHandler.PlayUISound(audioClips[UnityEngine.Random.Range(0, audioClips.Length)]);
                        YieldDefault(1);
                        return false;
                    default:
                        return Yield(2, new UnityEngine.WaitForSeconds(offsetTime));
                }
            }
        }
    }

    /// <summary>
    /// Generator that, once the tutorial has ended, leaves the results or backs out of the current
    /// tab, waits for the fade and two further frames, then opens the store tab.
    /// </summary>
    [Serializable]
    internal sealed class OpenStoreAfterTutorialGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal MenuInterface menu;

        public OpenStoreAfterTutorialGenerator(MenuInterface self_)
        {
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal MenuInterface menu;

            public Enumerator(MenuInterface self_)
            {
                menu = self_;
            }

            /// <summary>
            /// If the tutorial hasn't ended, nothing happens. Otherwise ResultNext runs when the
            /// animated results are showing, or TabBarBack runs if they are not. Then one frame
            /// passes, GetFadeTime seconds are waited, two more frames pass, and TabBarStore opens
            /// the store. GetFadeTime is read only when that wait begins.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        return Yield(3, new UnityEngine.WaitForSeconds(menu.GetFadeTime()));
                    case 3:
                        return YieldDefault(4);
                    case 4:
                        return YieldDefault(5);
                    case 5:
                        menu.TabBarStore();
                        YieldDefault(1);
                        return false;
                    default:
                        if (!menu.tutorialHandler.IsTutorialEnded())
                        {
                            YieldDefault(1);
                            return false;
                        }
                        if (menu.animatedResultsParent.activeSelf)
                        {
                            menu.ResultNext();
                        }
                        else
                        {
                            menu.TabBarBack();
                        }
                        return YieldDefault(2);
                }
            }
        }
    }

    /// <summary>
    /// Generator that waits one frame, then asks tutorialHandler to check its activation.
    /// </summary>
    [Serializable]
    internal sealed class CheckTutorialActivationGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal MenuInterface menu;

        public CheckTutorialActivationGenerator(MenuInterface self_)
        {
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new Enumerator(menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal MenuInterface menu;

            public Enumerator(MenuInterface self_)
            {
                menu = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        menu.tutorialHandler.CheckActivation();
                        YieldDefault(1);
                        return false;
                    default:
                        return YieldDefault(2);
                }
            }
        }
    }

    /// <summary>
    /// Generator that clears the debug editor login flag at once, then calls OpenTabBar one frame
    /// later.
    /// </summary>
    [Serializable]
    internal sealed class OpenTabBarGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal MenuInterface menu;

        public OpenTabBarGenerator(MenuInterface self_)
        {
            menu = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new Enumerator(menu);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal MenuInterface menu;

            public Enumerator(MenuInterface self_)
            {
                menu = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        menu.OpenTabBar();
                        YieldDefault(1);
                        return false;
                    default:
                        menu.debugEditorFacebookLogin = false;
                        return YieldDefault(2);
                }
            }
        }
    }
}

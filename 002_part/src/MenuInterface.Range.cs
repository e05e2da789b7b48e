/*
 * Runs the menu's timed sequences for the shooting range as Unity coroutines: button glows and
 * flashes, ammo refill and countdown text, score feed updates, starting, restarting and leaving a
 * range, and the trip back to the showcase. Most public methods build a generator holding their
 * arguments plus a back-reference to this MenuInterface, and return its enumerator. In each
 * enumerator, MoveNext switches on _state to resume at the step after the last yield. Yielding
 * null waits a frame, WaitForSeconds waits scaled time, and a nested Coroutine waits until it
 * ends. The steps act on this component's fields and on static state in GlobalControl, Player and
 * PlaybackHandler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;

public partial class MenuInterface : MonoBehaviour
{
    /// <summary>
    /// Pulses the ammo glow button red. It lerps from a transparent (1, 0.4, 0.4) tint up to opaque
    /// red, passing 0.3f, then back down, passing 0.5f. The fade down starts only after the fade up
    /// has finished.
    /// </summary>
    public virtual IEnumerator AmmoGlowRed()
    {
        // A new generator and enumerator are built on every call, so each call starts again at
        // state 0 and shares no progress with earlier calls.
        return new AmmoGlowRedGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class AmmoGlowRedGenerator : GenericGenerator<Coroutine>
    {
        /// <summary>
        /// Host component whose StartCoroutine_Auto runs the nested lerps. It is handed on to the
        /// enumerator.
        /// </summary>
        internal MenuInterface self;

        public AmmoGlowRedGenerator(MenuInterface self_)
        {
            self = self_;
        }

        /// <summary>
        /// Hands out a new enumerator each time, so separate enumerations of one generator do not
        /// share a state.
        /// </summary>
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new AmmoGlowRedEnumerator(self);
        }

        [Serializable]
        internal sealed class AmmoGlowRedEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal MenuInterface self;

            public AmmoGlowRedEnumerator(MenuInterface self_)
            {
                self = self_;
            }

            /// <summary>
            /// State 0 starts the upward lerp and yields its Coroutine, so Unity resumes here in
            /// state 2 only after that lerp ends. State 2 does the same for the downward lerp, and
            /// state 3 closes the sequence. Both ends of the pulse have alpha 0.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        return Yield(2, self.StartCoroutine_Auto(self.LerpUIButtonColour(self.tbAmmoGlow, new Color(1f, 0.4f, 0.4f, 0f), Color.red, 0.3f)));
                    case 2:
                        return Yield(3, self.StartCoroutine_Auto(self.LerpUIButtonColour(self.tbAmmoGlow, Color.red, new Color(1f, 0.4f, 0.4f, 0f), 0.5f)));
                    case 3:
                        // Leaving the state at 1 before returning false marks the enumerator
                        // finished: any later MoveNext falls to default and returns false.
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    /// <summary>
    /// Flashes a given button white. It lerps from transparent white to opaque white and back,
    /// passing 0.1f to each lerp, and each half is waited out before the next begins.
    /// </summary>
    [Serializable]
    internal sealed class ButtonFlashGenerator : GenericGenerator<Coroutine>
    {
        /// <summary>
        /// Button to flash. It is captured at construction and copied into every enumerator this
        /// generator creates.
        /// </summary>
        internal UIButton button;

        internal MenuInterface self;

        public ButtonFlashGenerator(UIButton button, MenuInterface self_)
        {
            this.button = button;
            self = self_;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new ButtonFlashEnumerator(button, self);
        }

        [Serializable]
        internal sealed class ButtonFlashEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal UIButton button;

            internal MenuInterface self;

            public ButtonFlashEnumerator(UIButton button, MenuInterface self_)
            {
                this.button = button;
                self = self_;
            }

            /// <summary>
            /// Same two-step pattern as the ammo glow: each yielded Coroutine makes the next step
            /// wait until the current lerp has completed.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        return Yield(2, self.StartCoroutine_Auto(self.LerpUIButtonColour(button, new Color(1f, 1f, 1f, 0f), Color.white, 0.1f)));
                    case 2:
                        return Yield(3, self.StartCoroutine_Auto(self.LerpUIButtonColour(button, Color.white, new Color(1f, 1f, 1f, 0f), 0.1f)));
                    case 3:
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    /// <summary>
    /// Same two-step flash as ButtonFlashGenerator, except that the transparent end is tinted (1,
    /// 0.4, 0.4) while the peak stays opaque white.
    /// </summary>
    [Serializable]
    internal sealed class ButtonFlashRedGenerator : GenericGenerator<Coroutine>
    {
        internal UIButton button;

        internal MenuInterface self;

        public ButtonFlashRedGenerator(UIButton button, MenuInterface self_)
        {
            this.button = button;
            self = self_;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new ButtonFlashRedEnumerator(button, self);
        }

        [Serializable]
        internal sealed class ButtonFlashRedEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal UIButton button;

            internal MenuInterface self;

            public ButtonFlashRedEnumerator(UIButton button, MenuInterface self_)
            {
                this.button = button;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        // The start colour has zero alpha, so the red tint only shows while the
                        // colour blends towards white, and again as it fades out.
                        return Yield(2, self.StartCoroutine_Auto(self.LerpUIButtonColour(button, new Color(1f, 0.4f, 0.4f, 0f), Color.white, 0.1f)));
                    case 2:
                        return Yield(3, self.StartCoroutine_Auto(self.LerpUIButtonColour(button, Color.white, new Color(1f, 0.4f, 0.4f, 0f), 0.1f)));
                    case 3:
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    // Offers the currency the pending purchase lacks, once the screen has gone back
    // (OfferCurrencyGenerator)
    public virtual IEnumerator OfferCurrency()
    {
        return new OfferCurrencyGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class OfferCurrencyGenerator : GenericGenerator<WaitForSeconds>
    {
        internal MenuInterface self;

        public OfferCurrencyGenerator(MenuInterface self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new OfferCurrencyEnumerator(self);
        }

        [Serializable]
        internal sealed class OfferCurrencyEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuInterface self;

            public OfferCurrencyEnumerator(MenuInterface self_)
            {
                self = self_;
            }

            /// <summary>
            /// TabBarBack runs at once, a null yield lets one frame pass, and then GetFadeTime
            /// seconds go by. After that OfferCurrencyPurchase runs. The offer therefore opens one
            /// frame plus one fade time after the back action.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        self.TabBarBack();
                        return YieldDefault(2);
                    case 2:
                        // WaitForSeconds counts scaled time, so this wait never ends while
                        // Time.timeScale is 0.
                        return Yield(3, new WaitForSeconds(self.GetFadeTime()));
                    case 3:
                        self.OfferCurrencyPurchase();
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    /// <summary>
    /// Adds ammo boxes 0.2 s apart for as long as Player.AmmunitionTokens is below 10, then saves
    /// the player once.
    /// </summary>
    public virtual IEnumerator RefillAmmo()
    {
        return new RefillAmmoGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class RefillAmmoGenerator : GenericGenerator<WaitForSeconds>
    {
        internal MenuInterface self;

        public RefillAmmoGenerator(MenuInterface self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new RefillAmmoEnumerator(self);
        }

        [Serializable]
        internal sealed class RefillAmmoEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuInterface self;

            public RefillAmmoEnumerator(MenuInterface self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    // States 0 and 2 share one body, which forms a loop: each pass either yields
                    // back into state 2 or saves and finishes. If there are already 10 or more
                    // tokens, nothing is added and the save runs on the first step. The loop ends
                    // only when the token count reaches 10. For example, at 7 tokens, if each
                    // AddAmmoBoxCount adds one, three passes take about 0.6 s before the save.
                    case 0:
                    case 2:
                        if (Player.AmmunitionTokens < 10)
                        {
                            self.AddAmmoBoxCount();
                            self.EjectAmmoBoxShell();
                            return Yield(2, new WaitForSeconds(0.2f));
                        }
                        // The save runs once, after the last box, rather than after each box.
                        Player.Save();
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the ammo box wait button's text up to date for as long as ammoBoxRTCounter is true.
    /// Between refreshes it waits on PollRealtimeSeconds(1) as a nested coroutine.
    /// </summary>
    public virtual IEnumerator AmmoTimer()
    {
        return new AmmoTimerGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class AmmoTimerGenerator : GenericGenerator<Coroutine>
    {
        internal MenuInterface self;

        public AmmoTimerGenerator(MenuInterface self_)
        {
            self = self_;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new AmmoTimerEnumerator(self);
        }

        [Serializable]
        internal sealed class AmmoTimerEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            /// <summary>
            /// Time left, computed as REQUIRED_TIMER_UPDATE minus DIFF_TIMER_UPDATE and recomputed
            /// on every pass while tokens are below 10.
            /// </summary>
            internal TimeSpan remaining;

            internal MenuInterface self;

            public AmmoTimerEnumerator(MenuInterface self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    // Setting the flag on entry starts the loop. Clearing ammoBoxRTCounter from
                    // anywhere else ends the loop at its next pass, through the finishing branch
                    // below.
                    case 0:
                        self.ammoBoxRTCounter = true;
                        break;
                    case 2:
                        break;
                    default:
                        return false;
                }
                if (self.ammoBoxRTCounter)
                {
                    // At 10 or more tokens the countdown is replaced by FULL!. The loop keeps
                    // polling, so the countdown text comes back once the token count drops below
                    // 10.
                    if (Player.AmmunitionTokens >= 10)
                    {
                        self.ammoBoxWaitBtn.Text = "FULL!";
                    }
                    else
                    {
                        remaining = GlobalControl.REQUIRED_TIMER_UPDATE.Subtract(GlobalControl.DIFF_TIMER_UPDATE);
                        // OFFLINE shows only when offline regeneration is off and serverTimeAmmo
                        // still equals DateTime.MinValue or DateTime.MaxValue. With a minute or
                        // more left, minutes are rounded up: 4 m 10 s shows 5 MINUTES, and exactly
                        // 1 m 0 s shows 2 MINUTES. Hours are not shown, so 1 h 5 m shows 6
                        // MINUTES. Under a minute only Seconds is shown, so 42 s shows 42 SECS.
                        if (!GlobalControl.OFFLINEAMMOREGEN && (self.serverTimeAmmo == DateTime.MinValue || self.serverTimeAmmo == DateTime.MaxValue))
                            self.ammoBoxWaitBtn.Text = "OFFLINE";
                        else if (remaining >= new TimeSpan(0, 1, 0))
                            self.ammoBoxWaitBtn.Text = $"{remaining.Minutes + 1} MINUTES";
                        else
                            self.ammoBoxWaitBtn.Text = $"{remaining.Seconds} SECS";
                    }
                    // Yielding the poll's Coroutine means the next refresh happens in state 2 only
                    // after PollRealtimeSeconds finishes.
                    return Yield(2, self.StartCoroutine_Auto(self.PollRealtimeSeconds(1)));
                }
                // This point is reached only once ammoBoxRTCounter has been cleared.
                YieldDefault(1);
                return false;
            }
        }
    }

    // A line of the range's score feed (ScoreFeedGenerator)
    public virtual IEnumerator ScoreFeed(string content, int score)
    {
        return new ScoreFeedGenerator(content, score, this).GetEnumerator();
    }

    [Serializable]
    internal sealed class ScoreFeedGenerator : GenericGenerator<WaitForSeconds>
    {
        internal string content;

        internal int score;

        internal MenuInterface self;

        public ScoreFeedGenerator(string content, int score, MenuInterface self_)
        {
            this.content = content;
            this.score = score;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ScoreFeedEnumerator(content, score, self);
        }

        [Serializable]
        internal sealed class ScoreFeedEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal string content;

            internal int score;

            internal MenuInterface self;

            public ScoreFeedEnumerator(string content, int score, MenuInterface self_)
            {
                this.content = content;
                this.score = score;
                self = self_;
            }

            /// <summary>
            /// Waits 0.8 s, then writes content and score joined by one space into scoreFeed_1; for
            /// example, "Hit" and 150 give "Hit 150". It then calls ResetFeed on the ScoreFeedFade
            /// of the same GameObject and asks the range handler to update its score GUI.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        return Yield(2, new WaitForSeconds(0.8f));
                    case 2:
                        // The scoreFeed_1 object must carry a ScoreFeedFade. If it does not,
                        // GetComponent returns null and the ResetFeed call throws.
                        // GlobalControl.CURRENTRANGEHANDLER must also be set when this step runs.
                        self.scoreFeed_1.Text = $"{content} {score}";
                        ((ScoreFeedFade)((Component)self.scoreFeed_1).gameObject.GetComponent(typeof(ScoreFeedFade))).ResetFeed();
                        GlobalControl.CURRENTRANGEHANDLER.UpdateScoreGUI();
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    // The floating score of a hit at its place on the range, after delay (RangeScoreGenerator)
    public virtual IEnumerator RangeScore(string content, Vector3 position, string shotType, float damageMultiplier, int damageInflicted, float delay)
    {
        return new RangeScoreGenerator(content, position, shotType, damageMultiplier, damageInflicted, delay, this).GetEnumerator();
    }

    [Serializable]
    internal sealed class RangeScoreGenerator : GenericGenerator<WaitForSeconds>
    {
        internal string content;

        internal Vector3 position;

        internal string shotType;

        internal float damageMultiplier;

        internal int damageInflicted;

        /// <summary>
        /// Seconds to wait before anything is shown. Zero or a negative value skips the wait, so
        /// everything runs in the first MoveNext call without a frame passing.
        /// </summary>
        internal float delay;

        internal MenuInterface self;

        public RangeScoreGenerator(string content, Vector3 position, string shotType, float damageMultiplier, int damageInflicted, float delay, MenuInterface self_)
        {
            this.content = content;
            this.position = position;
            this.shotType = shotType;
            this.damageMultiplier = damageMultiplier;
            this.damageInflicted = damageInflicted;
            this.delay = delay;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new RangeScoreEnumerator(content, position, shotType, damageMultiplier, damageInflicted, delay, self);
        }

        [Serializable]
        internal sealed class RangeScoreEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Text form of the damage dealt, or empty when the damage is zero.
            /// </summary>
            internal string damageText;

            internal string content;

            internal Vector3 position;

            internal string shotType;

            internal float damageMultiplier;

            internal int damageInflicted;

            internal float delay;

            internal MenuInterface self;

            public RangeScoreEnumerator(string content, Vector3 position, string shotType, float damageMultiplier, int damageInflicted, float delay, MenuInterface self_)
            {
                this.content = content;
                this.position = position;
                this.shotType = shotType;
                this.damageMultiplier = damageMultiplier;
                this.damageInflicted = damageInflicted;
                this.delay = delay;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        // When delay is 0 or less, the code breaks out to the display code below
                        // in the same call.
                        if (!(delay <= 0f))
                            return Yield(2, new WaitForSeconds(delay));
                        break;
                    case 2:
                        break;
                    default:
                        return false;
                }
                damageText = null;
                // With zero damage the feed line is the shot type followed by a trailing space,
                // for example "Body "; with 35 damage it reads "Body 35".
                if (damageInflicted != 0)
                    damageText = damageInflicted.ToString();
                else
                    damageText = string.Empty;
                // scoreFeed[0] is written first and then copied to the label, so the array holds
                // the newest line.
                self.scoreFeed[0] = $"{shotType} {damageText}";
                self.scoreFeed_1.Text = self.scoreFeed[0];
                ((ScoreFeedFade)((Component)self.scoreFeed_1).gameObject.GetComponent(typeof(ScoreFeedFade))).ResetFeed();
                GlobalControl.CURRENTRANGEHANDLER.UpdateScoreGUI();
                // Floating text is spawned only when content is not empty. Its third argument is
                // 1.5 times the multiplier, so a multiplier of 2.0 gives 3.0 and 1.0 gives 1.5.
                if (content != string.Empty)
                    self.SpawnRangeFloatingText(position, content, 1.5f * damageMultiplier);
                YieldDefault(1);
                return false;
            }
        }
    }

    // Returns to the showcase and opens the destination mode (ReturnToShowcaseGenerator)
    public virtual IEnumerator LaunchShowcase(GameMode showcaseDestination)
    {
        return new ReturnToShowcaseGenerator(showcaseDestination, this).GetEnumerator();
    }

    [Serializable]
    internal sealed class ReturnToShowcaseGenerator : GenericGenerator<object>
    {
        internal GameMode destination;

        internal MenuInterface self;

        public ReturnToShowcaseGenerator(GameMode showcaseDestination, MenuInterface self_)
        {
            destination = showcaseDestination;
            self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new ReturnToShowcaseEnumerator(destination, self);
        }

        [Serializable]
        internal sealed class ReturnToShowcaseEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// Holds the instantiated SimulatorHandler resource. It is set only in the branch where
            /// no showcase handler exists yet.
            /// </summary>
            internal GameObject handlerObject;

            internal GameMode destination;

            internal MenuInterface self;

            public ReturnToShowcaseEnumerator(GameMode showcaseDestination, MenuInterface self_)
            {
                destination = showcaseDestination;
                self = self_;
            }

            /// <summary>
            /// State 0 switches the game back to the menu in one step. Only the Upgrades and
            /// Simulator destinations go further, each after two null-yield frames (states 2 and
            /// 3). Upgrades then opens the mod showcase. Simulator loads the simulator, waits a
            /// frame, attaches the sim interface, waits another frame, then records the follow-up
            /// purchase and highlights the rail button. Every path through these steps ends at the
            /// shared tail below.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        // Unity's object test skips a missing or destroyed SceneHandler.
                        // DestroyScene runs as its own coroutine and is not waited on, so the menu
                        // setup below continues in the same frame.
                        if (self.SceneHandler)
                            self.StartCoroutine_Auto(self.SceneHandler.DestroyScene());
                        // Menu music is started only when the BGM source is silent, so music that
                        // is already playing is not restarted.
                        if (!AudioHandler.BGMAudioSource.isPlaying)
                            AudioHandler.PlayBGM(AudioHandler.aBGMusic);
                        GlobalControl.SetGameMode(GameMode.Menu);
                        GlobalControl.SHOWCASEMODE = ShowcaseMode.Lobby;
                        QualityHandler.GetInstance().QualityCheck();
                        // An existing showcase handler is reused. Otherwise the SimulatorHandler
                        // resource is instantiated, and that prefab must carry a ShowcaseHandler
                        // for the cast below to yield a usable reference.
                        if (self.showcaseHandler)
                            self.showcaseHandler.SetShowcaseSceneActive(true);
                        else
                        {
                            handlerObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("SimulatorHandler"));
                            self.showcaseHandler = (ShowcaseHandler)handlerObject.GetComponent(typeof(ShowcaseHandler));
                        }
                        self.EnableUIListener(false);
                        self.tutorialHandler.CheckActivation();
                        if (self.showcaseFirstRun)
                            self.showcaseFirstRun = false;
                        // Any other destination skips the extra frames and goes straight to the
                        // tail in this same call.
                        if (destination == GameMode.Upgrades || destination == GameMode.Simulator)
                            return YieldDefault(2);
                        break;
                    case 2:
                        return YieldDefault(3);
                    case 3:
                        if (destination == GameMode.Upgrades)
                        {
                            self.LaunchModShowcase(true);
                        }
                        else if (destination == GameMode.Simulator)
                        {
                            self.LoadSimulator();
                            return YieldDefault(4);
                        }
                        break;
                    case 4:
                        // The attach call comes one frame after LoadSimulator, and another frame
                        // passes before the required item is read.
                        self.HandleSimInterface(ModMode.Attach);
                        return YieldDefault(5);
                    case 5:
                        // currentSelectionRibbon must carry an UpgradeModeManager, or the call on
                        // the cast result throws.
                        GlobalControl.SIMFOLLOWUPPURCHASE = MapView.GetRequiredItem();
                        ((UpgradeModeManager)self.currentSelectionRibbon.GetComponent(typeof(UpgradeModeManager))).HighlightRailButton();
                        break;
                    default:
                        return false;
                }
                // ShowcaseDelayFadein is started but not waited on; it waits loadFadeTime on its
                // own before fading in.
                if (self.fadedOut)
                    self.StartCoroutine_Auto(self.ShowcaseDelayFadein());
                // Frame-rate monitoring starts only once the tutorial has ended.
                if (self.tutorialHandler.IsTutorialEnded())
                    self.StartCoroutine(GlobalControl.MonitorFrameRate());
                YieldDefault(1);
                return false;
            }
        }
    }

    // Fades in after the load fade time (ShowcaseFadeInGenerator)
    public virtual IEnumerator ShowcaseDelayFadein()
    {
        return new ShowcaseFadeInGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class ShowcaseFadeInGenerator : GenericGenerator<WaitForSeconds>
    {
        internal MenuInterface self;

        public ShowcaseFadeInGenerator(MenuInterface self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ShowcaseFadeInEnumerator(self);
        }

        [Serializable]
        internal sealed class ShowcaseFadeInEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuInterface self;

            public ShowcaseFadeInEnumerator(MenuInterface self_)
            {
                self = self_;
            }

            /// <summary>
            /// Waits loadFadeTime seconds of scaled time, then fades in and handles a pending
            /// tutorial step and the timegate check.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        return Yield(2, new WaitForSeconds(self.loadFadeTime));
                    case 2:
                        self.FadeIn();
                        // contTutAfterShowFadeA is cleared before it is used, so this tutorial
                        // step shows at most once per time the flag is set. GameObject.Find only
                        // finds active objects. The leaderboards button path must resolve, or
                        // GetComponent on null throws. The popup's callback is LaunchModShowcase,
                        // and its position vector is used as given.
                        if (self.contTutAfterShowFadeA)
                        {
                            self.contTutAfterShowFadeA = false;
                            self.CreateFocusBlock((BoxCollider)GameObject.Find("UI-Master/MenuUI/ShowcasePanel/BtnStandLdr/Button_Leaderboards").GetComponent(typeof(BoxCollider)));
                            self.ShowRangeTutorialPopup("Tap upgrades to upgrade your weapon.", new Vector3(499.4689f, -0.6625936f, 0f), true, true, false, new CompilerGenerated.ActionCallable(self.LaunchModShowcase));
                        }
                        // StartCheck is called only when isRunning is false, so coming back here
                        // does not restart a check that is already running.
                        if (!self.timegateController.isRunning)
                            self.timegateController.StartCheck();
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    /// <summary>
    /// Spends the ammo the current map needs, one box at a time, then starts the range. It holds
    /// startingRangeLock until about four seconds after the start.
    /// </summary>
    public virtual IEnumerator StartRange()
    {
        return new StartRangeGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class StartRangeGenerator : GenericGenerator<WaitForSeconds>
    {
        internal MenuInterface self;

        public StartRangeGenerator(MenuInterface self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new StartRangeEnumerator(self);
        }

        [Serializable]
        internal sealed class StartRangeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal int ammoToRemove;

            internal MenuInterface self;

            public StartRangeEnumerator(MenuInterface self_)
            {
                self = self_;
            }

            /// <summary>
            /// Example: with a requirement of 3, RemoveAmmoBoxCount runs three times 0.2 s apart
            /// (once from state 0, then twice from state 2). The count then reaches 0, a 1 s wait
            /// follows, state 3 starts the range, 4 s pass, and state 4 clears the lock. The range
            /// starts about 1.6 s after the first step.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        // With too few tokens, the warning is shown and the sequence finishes
                        // without taking the lock or requesting a UI change.
                        if (Player.AmmunitionTokens < MapView.GetAmmoRequirement())
                        {
                            self.ShowAmmoBoxWarning();
                            YieldDefault(1);
                            return false;
                        }
                        // The lock stays true from here until state 4, which runs 4 s after
                        // SceneHandler.StartRange.
                        self.startingRangeLock = true;
                        self.RequestUI("EmptyUI");
                        // With the aiming tutorial on, no ammo is removed: after 1 s the sequence
                        // goes straight to the range start in state 3.
                        if (GlobalControl.AIMINGTUTORIALON)
                            return Yield(3, new WaitForSeconds(1f));
                        // The count is kept in a field so that it survives between the yielded
                        // steps.
                        ammoToRemove = MapView.GetAmmoRequirement();
                        break;
                    case 2:
                        // Decrements first and then reaches the shared test below, so the final
                        // pass sees 0 and moves on to the 1 s wait.
                        ammoToRemove--;
                        break;
                    case 3:
                        self.SceneHandler.StartRange();
                        // The timegate check started at the showcase fade-in is cancelled once the
                        // range starts.
                        self.timegateController.CancelCheck();
                        return Yield(4, new WaitForSeconds(4f));
                    case 4:
                        self.startingRangeLock = false;
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
                if (ammoToRemove > 0)
                {
                    self.RemoveAmmoBoxCount();
                    return Yield(2, new WaitForSeconds(0.2f));
                }
                return Yield(3, new WaitForSeconds(1f));
            }
        }
    }

    /// <summary>
    /// Accepts a challenge from inside a running range. It restores time scale, fades out, waits
    /// the fade time plus a frame, ends the round early and accepts the challenge. It then waits a
    /// frame, the load fade time and another frame, and fades in if the screen is still faded out.
    /// </summary>
    [Serializable]
    internal sealed class AcceptChallengeGenerator : GenericGenerator<WaitForSeconds>
    {
        internal MenuInterface self;

        public AcceptChallengeGenerator(MenuInterface self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new AcceptChallengeEnumerator(self);
        }

        [Serializable]
        internal sealed class AcceptChallengeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuInterface self;

            public AcceptChallengeEnumerator(MenuInterface self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        // Time scale is set to 1 before waiting because WaitForSeconds counts
                        // scaled time; with the game paused at 0, the fade wait would never end.
                        Time.timeScale = 1f;
                        self.FadeOut();
                        return Yield(2, new WaitForSeconds(self.GetFadeTime()));
                    case 2:
                        return YieldDefault(3);
                    case 3:
                        self.TabBarShowBack();
                        // GlobalControl.CURRENTRANGEHANDLER must be set when this step runs,
                        // because it is used here without a check.
                        GlobalControl.CURRENTRANGEHANDLER.EndRunEarly(true);
                        self.AcceptChallenge();
                        return YieldDefault(4);
                    case 4:
                        return Yield(5, new WaitForSeconds(self.GetLoadFadeTime()));
                    case 5:
                        return YieldDefault(6);
                    case 6:
                        // FadeIn runs only while fadedOut is still set.
                        if (self.fadedOut)
                            self.FadeIn();
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    // The results' restart: the event loads again (RestartRangeGenerator)
    public virtual IEnumerator RestartRange()
    {
        return new RestartRangeGenerator(false, this).GetEnumerator();
    }

    // The pause menu's restart: the round running is ended first
    public virtual IEnumerator RestartRangeEarly()
    {
        return new RestartRangeGenerator(true, this).GetEnumerator();
    }

    [Serializable]
    internal sealed class RestartRangeGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// When true, the running round is ended before the reload.
        /// </summary>
        internal bool earlyRangeRestart;

        internal MenuInterface self;

        public RestartRangeGenerator(bool earlyRangeRestart, MenuInterface self_)
        {
            this.earlyRangeRestart = earlyRangeRestart;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new RestartRangeEnumerator(earlyRangeRestart, self);
        }

        [Serializable]
        internal sealed class RestartRangeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal bool earlyRangeRestart;

            internal MenuInterface self;

            public RestartRangeEnumerator(bool earlyRangeRestart, MenuInterface self_)
            {
                this.earlyRangeRestart = earlyRangeRestart;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        // A challenge reply whose stored attempt count is 3 or more stops here
                        // without fading or restarting. The key is built from the challenge id;
                        // for example, id 12 reads ChallengeCount_12, and a missing key reads as
                        // 0.
                        if (PlaybackHandler.PLAYBACK_currentState == PlaybackState.replyToChallenge && PlayerPrefs.GetInt("ChallengeCount_" + self.currentChallengeID) >= 3)
                            return false;
                        // Time scale is reset to 1 so that the scaled fade wait below can elapse
                        // even if the game was paused.
                        Time.timeScale = 1f;
                        self.FadeOut();
                        return Yield(2, new WaitForSeconds(self.GetFadeTime()));
                    case 2:
                        return YieldDefault(3);
                    case 3:
                        self.TabBarShowBack();
                        if (earlyRangeRestart)
                            GlobalControl.CURRENTRANGEHANDLER.EndRunEarly(true);
                        // Challenge replies restart through ChallengeRestart, and everything else
                        // reloads CURRENTACTIVEEVENT.
                        if (PlaybackHandler.PLAYBACK_currentState == PlaybackState.replyToChallenge)
                            self.ChallengeRestart();
                        else
                            self.LoadRange(GlobalControl.CURRENTACTIVEEVENT);
                        return YieldDefault(4);
                    case 4:
                        // A frame, the load fade time and another frame pass before the fade-in
                        // check in state 6.
                        return Yield(5, new WaitForSeconds(self.GetLoadFadeTime()));
                    case 5:
                        return YieldDefault(6);
                    case 6:
                        if (self.fadedOut)
                            self.FadeIn();
                        YieldDefault(1);
                        return false;
                    default:
                        return false;
                }
            }
        }
    }

    // The results' exit to the map view (ExitRangeGenerator)
    public virtual IEnumerator ExitRange()
    {
        return new ExitRangeGenerator(false, true, this).GetEnumerator();
    }

    // The pause menu's exit: the round running is ended first
    public virtual IEnumerator ExitRangeEarly()
    {
        return new ExitRangeGenerator(true, true, this).GetEnumerator();
    }

    // The results' way back to the showcase: set before the exit, which then goes there
    public virtual IEnumerator ReturnToShowcase()
    {
        GlobalControl.RANGETOSHOWCASE = true;
        return ExitRange();
    }

    [Serializable]
    internal sealed class ExitRangeGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// When true, EndRunEarly is called on the range handler during the exit work.
        /// </summary>
        internal bool endRunEarly;

        /// <summary>
        /// When true, time scale is restored and the screen faded out. Then a frame, the fade time
        /// and another frame pass before the exit work. When false, the exit work runs in the first
        /// step. Both wrappers shown here pass true.
        /// </summary>
        internal bool fadeOut;

        internal MenuInterface self;

        public ExitRangeGenerator(bool endRunEarly, bool fadeOut, MenuInterface self_)
        {
            this.endRunEarly = endRunEarly;
            this.fadeOut = fadeOut;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ExitRangeEnumerator(endRunEarly, fadeOut, self);
        }

        [Serializable]
        internal sealed class ExitRangeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal bool endRunEarly;

            internal bool fadeOut;

            internal MenuInterface self;

            public ExitRangeEnumerator(bool endRunEarly, bool fadeOut, MenuInterface self_)
            {
                this.endRunEarly = endRunEarly;
                this.fadeOut = fadeOut;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        if (fadeOut)
                        {
                            Time.timeScale = 1f;
                            self.FadeOut();
                            return YieldDefault(2);
                        }
                        break;
                    case 2:
                        return Yield(3, new WaitForSeconds(self.GetFadeTime()));
                    case 3:
                        return YieldDefault(4);
                    case 4:
                        break;
                    default:
                        return false;
                }
                // When the stored attempt count for the current challenge is 3 or more during a
                // challenge or a reply, the server state is cleared and the local count key is
                // deleted. DeleteChallenge is called only when currentChallengeUCID is 0 or more.
                if (PlayerPrefs.GetInt("ChallengeCount_" + self.currentChallengeID) >= 3 && (PlaybackHandler.PLAYBACK_currentState == PlaybackState.replyToChallenge || PlaybackHandler.PLAYBACK_isChallenge))
                {
                    MapView.SetChallengeServerState(false);
                    PlayerPrefs.DeleteKey("ChallengeCount_" + self.currentChallengeID);
                    if (self.currentChallengeUCID >= 0)
                        self.DeleteChallenge(self.currentChallengeID, 3, true, self.currentChallengeUCID);
                }
                self.DestroyRibbon();
                self.relFrameTap = false;
                // EndRunEarly runs only when a range handler exists and the caller asked for an
                // early end.
                if (GlobalControl.CURRENTRANGEHANDLER && endRunEarly)
                    GlobalControl.CURRENTRANGEHANDLER.EndRunEarly();
                // Time scale is set again here because, when fadeOut is false, the reset in state
                // 0 is skipped.
                Time.timeScale = 1f;
                self.OpenTabBar();
                if (GlobalControl.CURRENTGAMEMODE == GameMode.ShootingAlley)
                    ((UIPanelBase)self.simpleRangeUI).Dismiss();
                AudioHandler.RestoreMenuMusic();
                // Going to the showcase needs RANGETOSHOWCASE plus either a completed event or an
                // accepted challenge tutorial. RangeExitFading is started and not waited on.
                // Otherwise the map view opens and the UI listener is turned back on.
                if (GlobalControl.RANGETOSHOWCASE && (self.completedEvent || GlobalControl.CHALLENGETUTORIALACCEPTED))
                {
                    self.StartCoroutine_Auto(self.RangeExitFading());
                }
                else
                {
                    self.LaunchMapView();
                    self.EnableUIListener(true);
                }
                // Returning false ends the coroutine in both cases; during a challenge reply the
                // state is simply left at the step that led here, instead of being set to 1.
                if (PlaybackHandler.PLAYBACK_currentState != PlaybackState.replyToChallenge)
                    YieldDefault(1);
                return false;
            }
        }
    }

    // Leaves the range for the showcase and menu (ReturnToMenuGenerator)
    public virtual IEnumerator RangeExitFading()
    {
        // Started from the exit step when the player goes back to the showcase; the exit step does
        // not wait for it to finish.
        return new ReturnToMenuGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed partial class ReturnToMenuGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// Menu component that the return steps act on, passed in at construction.
        /// </summary>
        internal MenuInterface self;

        public ReturnToMenuGenerator(MenuInterface self_)
        {
            self = self_;
        }
    }
}

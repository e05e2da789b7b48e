/*
 * Runs the menu's screen changes as Unity coroutines: each public method wraps a nested generator
 * class, and that class's Enumerator is a switch-based state machine over the inherited _state
 * field. The usual path fades the screen out, waits menu.mainFadeTime seconds so the fade has
 * finished, and only then opens or closes UI pieces; some paths then wait menu.loadFadeTime and
 * fade back in. A default (null) yield makes Unity wait one frame, so the bare YieldDefault states
 * give the newly opened UI or other scripts a frame before the next step. Every generator stores
 * the MenuInterface and arguments it was given, and GetEnumerator always builds a new Enumerator,
 * so each run starts again from state 0. The final YieldDefault(1) only moves the state to 1,
 * which no case handles, so MoveNext returns false then and on any later call.
 */
using System;
using System.Collections.Generic;

public partial class MenuInterface : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Fades out, waits mainFadeTime, then closes the landing UI, launches the showcase and opens
    /// the menu UI; this coroutine itself never calls FadeIn.
    /// </summary>
    public virtual System.Collections.IEnumerator LandingToShowcase() {
        return new LandingToShowcaseGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class LandingToShowcaseGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        /// <summary>
        /// The MonoBehaviour whose methods and fields every step uses; it is handed unchanged to
        /// each new Enumerator.
        /// </summary>
        internal MenuInterface menu;
        public LandingToShowcaseGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            // A fresh Enumerator per call, so two runs never share a _state value.
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                // _state is 0 on the first MoveNext; Yield(2, …) records 2, so the call after the
                // wait resumes in case 2.
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    // Unity resumes this coroutine mainFadeTime seconds after FadeOut is called,
                    // so the UI is swapped only once the screen is dark; with mainFadeTime at 0.5
                    // the swap happens half a second later.
                    return Yield(2, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                case 2:
                    menu.CloseLandingUI();
                    menu.LaunchShowcase();
                    menu.OpenMenuUI();
                    // Sets the state to 1, and the break falls through to return false, so no
                    // value is produced and the coroutine ends here.
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Like LandingToShowcase, but the landing UI is not closed, and a frame passes before and
    /// after the mainFadeTime wait: about two frames plus mainFadeTime before the showcase
    /// launches.
    /// </summary>
    public virtual System.Collections.IEnumerator Showcase() {
        return new ShowcaseGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class ShowcaseGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal MenuInterface menu;
        public ShowcaseGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    // A null yield, so Unity waits exactly one frame after FadeOut is called
                    // before the timed wait starts.
                    return YieldDefault(2);
                case 2:
                    return Yield(3, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                case 3:
                    // One more frame after the timed wait before the showcase launches.
                    return YieldDefault(4);
                case 4:
                    menu.LaunchShowcase();
                    menu.OpenMenuUI();
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Fades out, waits mainFadeTime and opens the landing UI; the coroutine ends without calling
    /// FadeIn.
    /// </summary>
    public virtual System.Collections.IEnumerator ReturnToLanding() {
        return new ReturnToLandingGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class ReturnToLandingGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal MenuInterface menu;
        public ReturnToLandingGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    return Yield(2, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                case 2:
                    menu.OpenLandingUI();
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Fades out, swaps the landing UI for the leaderboards and fades back in one frame later.
    /// </summary>
    public virtual System.Collections.IEnumerator Leaderboards() {
        return new LeaderboardsGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class LeaderboardsGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal MenuInterface menu;
        public LeaderboardsGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    return Yield(2, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                case 2:
                    menu.CloseLandingUI();
                    // Setting the type to 0 right before toggleLeaderboardType means the toggle
                    // starts from the same value each time, whatever type was shown last.
                    GlobalControl.leaderBoardType = 0;
                    menu.toggleLeaderboardType();
                    menu.OpenLeaderBoards();
                    // The leaderboards get one frame after opening before FadeIn reveals them.
                    return YieldDefault(3);
                case 3:
                    menu.FadeIn();
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Same fade-out, swap and one-frame fade-in shape as Leaderboards, for the statistics screen.
    /// </summary>
    public virtual System.Collections.IEnumerator Statistics() {
        return new StatisticsGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class StatisticsGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal MenuInterface menu;
        public StatisticsGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    return Yield(2, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                case 2:
                    menu.CloseLandingUI();
                    // The button sound plays after the fade-out wait, together with the screen
                    // change, not when the button is pressed.
                    AudioHandler.PlayUISound(AudioHandler.aUIButton);
                    menu.OpenStatistics();
                    return YieldDefault(3);
                case 3:
                    menu.FadeIn();
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    // Waits for the backup a logout starts with (BackupBeforeLogoutGenerator)
    public virtual System.Collections.IEnumerator BackupBeforeLogout()
    {
        // The result is read from menu.submitUserDataResult, which this coroutine never sets; it
        // only waits for that field to leave Pending and then acts on it.
        return new BackupBeforeLogoutGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class BackupBeforeLogoutGenerator : Boo.Lang.GenericGenerator<object> {
        internal MenuInterface menu;
        public BackupBeforeLogoutGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<object> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                // The first run and each later frame share this check, since state 2 only means
                // "poll again".
                case 2:
                    if (menu.submitUserDataResult == ServerManager.AsyncResult.Pending) {
                        // While the submit is Pending, wait one frame and come back to state 2;
                        // there is no frame limit, so polling lasts as long as the value stays
                        // Pending.
                        return YieldDefault(2);
                    }
                    if (menu.submitUserDataResult == ServerManager.AsyncResult.Error_TokenInvalidOrExpired) {
                        // An invalid or expired token logs out at once, with no popup.
                        menu.Logout();
                    } else if (menu.submitUserDataResult == ServerManager.AsyncResult.Error_ServerInaccessible) {
                        // An unreachable server asks for confirmation before logging out without a
                        // backup, with GlobalControl.TRAINERNAME passed as the first argument.
                        menu.ShowDialoguePopup(GlobalControl.TRAINERNAME, "Unable to reach Gunclub 3 servers,\n logging out now will " + "\n" + "cause you to lose any progress " + "\n" + "since you where last online!", "LOGGING OUT", "Logout without backing up?", true, "CANCEL", string.Empty, "OKAY", "Logout", "training");
                    } else if (menu.submitUserDataResult == ServerManager.AsyncResult.Error) {
                        // A general Error shows the same kind of confirmation, with
                        // GlobalControl.MECHANICNAME passed as the first argument; any result
                        // other than these three shows nothing.
                        menu.ShowDialoguePopup(GlobalControl.MECHANICNAME, "Your user progress could not be backed up," + "\n" + "logging out now may cause you to lose any progress" + "\n" + "since you where last online!", "LOGGING OUT", "Logout without backing up?", true, "CANCEL", string.Empty, "OKAY", "Logout", "training");
                    }
                    // Runs for every non-Pending result, so OnAttemptBackupBeforeLogoutCompleted
                    // stops being called for later submissions; C# removes a handler built from
                    // the same target and method even though a new delegate object is created
                    // here.
                    ServerManager.OnUserDataSubmitted -= new ServerManager.SubmitUserDataResultHander(menu.OnAttemptBackupBeforeLogoutCompleted);
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    // Tears the session down and returns to the login screen (LogoutGenerator)
    public virtual System.Collections.IEnumerator LogoutClearPlayer()
    {
        // The enumerator yields the Coroutine of OfflineMessageBuffer.Flush, and Unity resumes it
        // only once that coroutine has finished.
        return new LogoutGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class LogoutGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        internal MenuInterface menu;
        public LogoutGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    // Every reset below runs only after the flush has ended, so Flush runs while
                    // the current session and player still exist.
                    return Yield(2, menu.StartCoroutine_Auto(OfflineMessageBuffer.Flush()));
                case 2:
                    // These flags are reached through the SessionDetail type, not the session
                    // instance, so replacing the session on the line after them would not clear
                    // them; each one is reset here.
                    ServerManager.SessionDetail.PreAuthEmail = false;
                    ServerManager.SessionDetail.PreAuthAuto = false;
                    ServerManager.SessionDetail.PreAuthFacebook = false;
                    ServerManager.SessionDetail.PreAuthOffline = false;
                    // The old session object is dropped and replaced by a new one; whatever still
                    // held the old one no longer sees ServerManager.Session change.
                    ServerManager.Session = new ServerManager.SessionDetail(10);
                    // Player data and global control state are cleared before the tab bar closes
                    // and the login screen opens, so the login screen starts with no player
                    // loaded.
                    Player.Delete();
                    GlobalControl.ResetGlobalControl();
                    menu.CloseTabBar();
                    menu.OpenLogin();
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Records the gift as the free weapon if none is pending, moves to the dealer and, one frame
    /// later, highlights the dealer's buy-gift button.
    /// </summary>
    public virtual System.Collections.IEnumerator DealerGift(Weapon gift) {
        return new DealerGiftGenerator(gift, this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class DealerGiftGenerator : Boo.Lang.GenericGenerator<object> {
        /// <summary>
        /// The gift weapon is stored on both the generator and its Enumerator so each run gets the
        /// same value.
        /// </summary>
        internal Weapon gift;
        internal MenuInterface menu;
        public DealerGiftGenerator(Weapon gift, MenuInterface menu) {
            this.gift = gift;
            this.menu = menu;
        }
        public override IEnumerator<object> GetEnumerator() {
            return new Enumerator(gift, menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
            internal GameMode gameMode;
            internal UnityEngine.GameObject giftButton;
            internal Weapon gift;
            internal MenuInterface menu;
            public Enumerator(Weapon gift, MenuInterface menu) {
                this.gift = gift;
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    // An existing free weapon is kept; the gift argument then changes nothing.
                    if (GlobalControl.FREEWEAPON == null) {
                        GlobalControl.FREEWEAPON = gift;
                    }
                    // MapView closes the map for the dealer, Menu closes the landing UI and
                    // launches the dealer; in any other mode neither happens, yet the button step
                    // below still runs.
                    gameMode = GlobalControl.CURRENTGAMEMODE;
                    if (gameMode == GameMode.MapView) {
                        menu.CloseMapViewForDealer();
                    } else if (gameMode == GameMode.Menu) {
                        menu.CloseLandingUI();
                        menu.LaunchDealer();
                    }
                    // One frame so the dealer screen opened above has a frame to build its UI
                    // before the button is looked up.
                    return YieldDefault(2);
                case 2:
                    // Looks up the child named "Button_BuyGift" under dealerGiftRoot's transform.
                    giftButton = menu.dealerGiftRoot.transform.Find("Button_BuyGift").gameObject;
                    // Unity's bool conversion on the GameObject guards the AddComponent; each run
                    // adds another HighlightButton.
                    if (giftButton) {
                        giftButton.AddComponent(typeof(HighlightButton));
                    }
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    // Equips an owned weapon and loads it into the showcase (EquipWeaponGenerator); with no loader
    // given, the one on "Loader" loads it
    public virtual System.Collections.IEnumerator EquipWeapon(Weapon wep) {
        // The null scene loader sends case 2 to find the loader itself.
        return new EquipWeaponGenerator(wep, null, this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class EquipWeaponGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        /// <summary>
        /// The weapon to equip; it goes to GlobalControl through menu.globalControl.EquipWeapon
        /// after the fade-out.
        /// </summary>
        internal Weapon weapon;
        internal SimSceneLoader sceneLoader;
        internal MenuInterface menu;
        public EquipWeaponGenerator(Weapon wep, SimSceneLoader scnLoad, MenuInterface menu) {
            this.weapon = wep;
            this.sceneLoader = scnLoad;
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(weapon, sceneLoader, menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal Weapon weapon;
            internal SimSceneLoader sceneLoader;
            internal MenuInterface menu;
            public Enumerator(Weapon wep, SimSceneLoader scnLoad, MenuInterface menu) {
                this.weapon = wep;
                this.sceneLoader = scnLoad;
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    return Yield(2, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                case 2:
                    // Equipping happens while the screen is dark, then the active scope is cleared
                    // and the tab bar refreshed for the new weapon.
                    menu.globalControl.EquipWeapon(weapon);
                    GlobalControl.ACTIVESCOPE = null;
                    menu.UpdateTabBar();
                    // Unity's null check on the component: a passed-in loader is used as is,
                    // otherwise the SimSceneLoader on the "Loader" object is fetched.
                    if (!sceneLoader) {
                        sceneLoader = (SimSceneLoader)UnityEngine.GameObject.Find("Loader").GetComponent(typeof(SimSceneLoader));
                    }
                    if (sceneLoader) {
                        // LoadGun runs as its own coroutine and is not waited on; the fixed
                        // loadFadeTime wait below decides when the screen fades back in.
                        menu.StartCoroutine_Auto(sceneLoader.LoadGun());
                    }
                    return Yield(3, new UnityEngine.WaitForSeconds(menu.loadFadeTime));
                case 3:
                    menu.FadeIn();
                    // During the buying tutorial, the fade-in also starts the tutorial from the
                    // dialogue and sets stopSparkleDealerBit.
                    if (GlobalControl.BUYINGTUTON) {
                        menu.TutorialStartFromDialogue();
                        menu.stopSparkleDealerBit = true;
                    }
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    // Opens the simple upgrades screen on the active weapon (SimpleUpgradesGenerator)
    public virtual System.Collections.IEnumerator SimpleUpgrades(bool openUpgrades) {
        // openUpgrades true makes the coroutine show the simple-upgrade item from
        // MapView.GetRequiredItem before fading in.
        return new SimpleUpgradesGenerator(openUpgrades, this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class SimpleUpgradesGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal bool openUpgrades;
        internal MenuInterface menu;
        public SimpleUpgradesGenerator(bool openUpgrades, MenuInterface menu) {
            this.openUpgrades = openUpgrades;
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(openUpgrades, menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            /// <summary>
            /// The fields below hold values between states: components of the LocalControl object,
            /// the new icon root, and the selection worked out in state 3.
            /// </summary>
            internal UnityEngine.GameObject localControl;
            internal SimCameraControls cameraControls;
            internal SimManager simManager;
            internal UnityEngine.GameObject iconRootObject;
            internal int selection;
            internal float iconHeight;
            internal UnityEngine.Vector3 iconPosition;
            internal bool openUpgrades;
            internal MenuInterface menu;
            public Enumerator(bool openUpgrades, MenuInterface menu) {
                this.openUpgrades = openUpgrades;
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    return Yield(2, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                case 2:
                    return YieldDefault(3);
                case 3:
                    // The game mode is set to Upgrades before any of the upgrades UI is built.
                    GlobalControl.SetGameMode(GameMode.Upgrades);
                    menu.activeWeaponID = GlobalControl.ACTIVEWEAPON.weaponID;
                    // For an alternate weapon the source weapon's ID is used, so upgrades are
                    // looked up for the source weapon.
                    if (GlobalControl.ACTIVEWEAPON.isAlternate) {
                        menu.activeWeaponID = GlobalControl.ACTIVEWEAPON.sourceWeapon.weaponID;
                    }
                    menu.LoadDialogueImage("mechanic");
                    menu.SetTabBarBackExit();
                    // The LocalControl-tagged object supplies the camera controls, sim manager and
                    // sim GUI used for the rest of the setup.
                    localControl = UnityEngine.GameObject.FindWithTag("LocalControl");
                    cameraControls = (SimCameraControls)localControl.GetComponent(typeof(SimCameraControls));
                    simManager = (SimManager)localControl.GetComponent(typeof(SimManager));
                    menu.simGUI = (SimGUIFunctions)localControl.GetComponent(typeof(SimGUIFunctions));
                    // The camera switches to the Ammo mod mode, its inertia is stopped, and sim
                    // input and camera locks are set before the upgrades UI is requested.
                    cameraControls.UpdateCameraForMode(ModMode.Ammo);
                    cameraControls.KillInertia();
                    simManager.LockInput(true);
                    simManager.SetCameraLocks();
                    menu.RequestUI("SimpleUpgradesUI");
                    menu.showcaseHandler.TurnOnSimBackground();
                    // A new IconRoot is created on each run and parented under the
                    // "SU_AttachmentImage" object.
                    iconRootObject = new UnityEngine.GameObject("IconRoot");
                    menu.iconRoot = iconRootObject.transform;
                    menu.iconRoot.parent = UnityEngine.GameObject.Find("SU_AttachmentImage").transform;
                    menu.iconRoot.localPosition = UnityEngine.Vector3.zero;
                    // The root was just placed at local zero, so the height becomes 0 + 0.04115236
                    // = 0.04115236 on the local y axis.
                    iconHeight = menu.iconRoot.localPosition.y + 0.04115236f;
                    iconPosition = menu.iconRoot.localPosition;
                    iconPosition.y = iconHeight;
                    menu.iconRoot.localPosition = iconPosition;
                    // rotation is the world rotation, so the icons start unrotated whatever the
                    // parent's rotation is.
                    menu.iconRoot.rotation = UnityEngine.Quaternion.identity;
                    // Each flag comes from searching the weapon's rails in one direction (up,
                    // down, magazine).
                    menu.canAttachScope = menu.simGUI.SearchForRailDirection(Direction.Up, false);
                    menu.canAttachFore = menu.simGUI.SearchForRailDirection(Direction.Down, false);
                    menu.canAttachMag = menu.simGUI.SearchForRailDirection(Direction.Magazine, false);
                    // Scope and fore upgrade state and every icon index are reset before
                    // GenerateUpgradeList, so nothing from the last visit carries over.
                    menu.scopeUpgradeAvailable = false;
                    menu.foreUpgradeAvailable = false;
                    menu.scopeUpgrade = null;
                    menu.foreUpgrade = null;
                    menu.activeIconIndex = 0;
                    menu.stabilityIndex = 0;
                    menu.capacityIconsIndex = 0;
                    menu.opSpeedIndex = 0;
                    menu.dpsIndex = 0;
                    menu.accIndex = 0;
                    menu.essentialIndex = 0;
                    menu.GenerateUpgradeList();
                    // Selection 1 is the default; a pending upgrade offer is used once and then
                    // cleared.
                    selection = 1;
                    if (menu.displayUpgradeOffer) {
                        menu.displayUpgradeOffer = false;
                        // Order of choice: DPS upgrades give 3, else capacity upgrades give 2,
                        // else op speed upgrades give 4; for example no DPS or capacity upgrades
                        // and 3 op speed upgrades give 4 only if mastery training is available,
                        // otherwise 1 stays.
                        if (menu.sortedDpsUpgrades.Length > 0) {
                            selection = 3;
                        } else if (menu.sortedCapacityUpgrades.Length > 0) {
                            selection = 2;
                        } else if (menu.sortedOpSpeedUpgrades.Length > 0) {
                            // Six or more op speed upgrades choose 4 without the mastery check;
                            // fewer than six need TestIfMasteryTrainingAvailable to return true.
                            if (menu.sortedOpSpeedUpgrades.Length < 6) {
                                if (menu.TestIfMasteryTrainingAvailable()) {
                                    selection = 4;
                                }
                            } else {
                                selection = 4;
                            }
                        }
                    }
                    menu.toggleSimpleSelection(selection);
                    // loadFadeTime gives the UI requested above time to load while the screen is
                    // still dark.
                    return Yield(4, new UnityEngine.WaitForSeconds(menu.loadFadeTime));
                case 4:
                    return YieldDefault(5);
                case 5:
                    // Upgrade, capacity or accuracy tutorial flags start the tutorial one frame
                    // after the load wait.
                    if (GlobalControl.UPGRADETUT || GlobalControl.CAPATUTORIAL || GlobalControl.ACCURATUTORIAL) {
                        menu.tutorialHandler.StartTutorial();
                    }
                    // With openUpgrades, two extra frames pass (states 6 and 7) before the
                    // required item is shown; without it, the fade-in comes one frame later.
                    if (openUpgrades) {
                        return YieldDefault(6);
                    }
                    return YieldDefault(8);
                case 6:
                    return YieldDefault(7);
                case 7:
                    menu.DisplaySimpleUpgradeItem(MapView.GetRequiredItem());
                    return YieldDefault(8);
                case 8:
                    // FadeIn is the last step on both paths.
                    menu.FadeIn();
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    // Shows the training popup's collider 0.75 seconds after the popup (TrainingColliderGenerator)
    public virtual System.Collections.IEnumerator TrainingCollider() {
        return new TrainingColliderGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class TrainingColliderGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal MenuInterface menu;
        public TrainingColliderGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    return Yield(2, new UnityEngine.WaitForSeconds(0.75f));
                case 2:
                    // If the training popup has been closed during the 0.75 second wait, no
                    // collider is shown.
                    if (menu.GetTrainingPopupActive()) {
                        menu.DisplayTrainingCollider(true);
                    }
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    // Leaves the store for the screen it came from, offering the pending purchase again
    // (ExitStoreGenerator)
    public virtual System.Collections.IEnumerator ExitStore() {
        return new ExitStoreGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class ExitStoreGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal MenuInterface menu;
        public ExitStoreGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal GameMode gameMode;
            internal TypeOfItem itemType;
            internal AttributeUpgrade attributeUpgrade;
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    // One frame passes after FadeOut before the timed wait starts.
                    return YieldDefault(2);
                case 2:
                    // The wait uses GetFadeTime(), not the mainFadeTime field read by the other
                    // transitions.
                    return Yield(3, new UnityEngine.WaitForSeconds(menu.GetFadeTime()));
                case 3:
                    return YieldDefault(4);
                case 4:
                    if (menu.debugDisplay) {
                        UnityEngine.Debug.Log("EXITING STORE");
                    }
                    // The back button is restored to how it was before the store opened, according
                    // to preStoreTabBack.
                    if (menu.preStoreTabBack) {
                        menu.TabBarHideBack();
                    } else {
                        menu.TabBarShowBack();
                    }
                    // The store window is destroyed and the store mode cleared before the previous
                    // screen is rebuilt.
                    UnityEngine.Object.Destroy(menu.storeWindow);
                    GlobalControl.STOREMODE = StoreMode.NoStore;
                    gameMode = GlobalControl.CURRENTGAMEMODE;
                    // Each game mode brings its own screen back: the simulator closes the tab bar,
                    // the map view relaunches, ranges request the animated results UI.
                    if (gameMode == GameMode.Simulator) {
                        menu.CloseTabBar();
                    } else if (gameMode == GameMode.MapView) {
                        menu.LaunchMapView();
                    } else if (gameMode == GameMode.Upgrades) {
                        menu.OpenUIForScene();
                    } else if (gameMode == GameMode.MarksmanRange || gameMode == GameMode.ActionRange || gameMode == GameMode.SimpleRange) {
                        menu.RequestUI("RangeUI-AnimatedResults");
                    } else if (gameMode == GameMode.Dealer) {
                        // In the dealer's first run the back button is hidden, which overrides the
                        // choice made from preStoreTabBack above.
                        if (menu.dealerManager.GetIsWithinFirstRun()) {
                            menu.TabBarHideBack();
                        }
                    }
                    // Runs for every mode, after the mode-specific step above, and input behind
                    // the ribbon is unlocked right after.
                    menu.OpenUIForScene();
                    menu.LockInputBehindRibbon(false);
                    // When a purchase was pending, it is offered again in a way that fits the mode
                    // the player returns to.
                    if (menu.offerRepurchase) {
                        if (GlobalControl.CURRENTGAMEMODE == GameMode.Upgrades) {
                            menu.StartCoroutine_Auto(menu.HandlePopUp(PanelType.SimpleUpgrade, true, menu.pendingPurchase));
                            menu.simpleupgradesBackground.BringIn();
                        } else if (GlobalControl.CURRENTGAMEMODE == GameMode.Dealer) {
                            // Prize-money currencies, sale or not, go back to the dealer's cash
                            // button; every other currency goes to the coins button.
                            if (menu.pendingPurchase.transactionCurrency == CurrencyType.SALE_PrizeMoney || menu.pendingPurchase.transactionCurrency == CurrencyType.PrizeMoney) {
                                menu.DealerPurchaseCashButton();
                            } else {
                                menu.DealerPurchaseCoinsButton();
                            }
                        } else {
                            // Outside Upgrades and Dealer the item type decides: a weapon reopens
                            // the sim weapons popup, an attribute upgrade that is not an
                            // ammunition type is offered for coins, a licence gets nothing, and
                            // any other type gets ShowPurchaseDecision.
                            itemType = menu.pendingPurchase.typeOfItem;
                            if (itemType == TypeOfItem.Weapon) {
                                menu.StartCoroutine_Auto(menu.HandlePopUp(PanelType.SimWeapons, true, menu.pendingPurchase));
                            } else if (itemType == TypeOfItem.AttributeUpgrade) {
                                attributeUpgrade = menu.pendingPurchase as AttributeUpgrade;
                                if (attributeUpgrade.upgradeType != UpgradeType.AmmunitionType) {
                                    menu.SimTrainingBuyWithCoins(menu.pendingPurchase);
                                }
                            } else if (itemType != TypeOfItem.Licence) {
                                menu.ShowPurchaseDecision(menu.pendingPurchase);
                            }
                        }
                    }
                    // Both values are cleared whether or not an offer was made, so a later store
                    // exit never repeats this one.
                    menu.offerRepurchase = false;
                    menu.pendingPurchase = null;
                    if (menu.debugDisplay) {
                        UnityEngine.Debug.Log(GlobalControl.CURRENTGAMEMODE);
                    }
                    return YieldDefault(5);
                case 5:
                    // The wait uses GetLoadFadeTime(), one frame after the screen was rebuilt, so
                    // the new UI loads while the screen is still dark.
                    return Yield(6, new UnityEngine.WaitForSeconds(menu.GetLoadFadeTime()));
                case 6:
                    return YieldDefault(7);
                case 7:
                    // FadeIn runs only if menu.fadedOut is still set at this point.
                    if (menu.fadedOut) {
                        menu.FadeIn();
                    }
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Fades out, waits mainFadeTime and calls ProfileBack; this coroutine itself never calls
    /// FadeIn.
    /// </summary>
    public virtual System.Collections.IEnumerator FadeProfileBack() {
        return new ProfileBackGenerator(this).GetEnumerator();
    }

    [System.Serializable]
    internal sealed class ProfileBackGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal MenuInterface menu;
        public ProfileBackGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    menu.FadeOut();
                    return Yield(2, new UnityEngine.WaitForSeconds(menu.mainFadeTime));
                case 2:
                    menu.ProfileBack();
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Waits waitTime seconds, then loads the named dialogue image through LoadDialogueImage.
    /// </summary>
    [System.Serializable]
    internal sealed class DialogueImageGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal string image;
        internal float waitTime;
        internal MenuInterface menu;
        public DialogueImageGenerator(string image, float waitTime, MenuInterface menu) {
            this.image = image;
            this.waitTime = waitTime;
            this.menu = menu;
        }
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new Enumerator(image, waitTime, menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            /// <summary>
            /// Each enumerator holds its own image name and delay.
            /// </summary>
            internal string image;
            internal float waitTime;
            internal MenuInterface menu;
            public Enumerator(string image, float waitTime, MenuInterface menu) {
                this.image = image;
                this.waitTime = waitTime;
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    // The delay is waitTime seconds, taken from the arguments given to the
                    // generator.
                    return Yield(2, new UnityEngine.WaitForSeconds(waitTime));
                case 2:
                    menu.LoadDialogueImage(image);
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Waits one frame, then passes the login selection panel type and true to HandlePopUp.
    /// </summary>
    [System.Serializable]
    internal sealed class LoginSelectionGenerator : Boo.Lang.GenericGenerator<object> {
        internal MenuInterface menu;
        public LoginSelectionGenerator(MenuInterface menu) {
            this.menu = menu;
        }
        public override IEnumerator<object> GetEnumerator() {
            return new Enumerator(menu);
        }
        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
            internal MenuInterface menu;
            public Enumerator(MenuInterface menu) {
                this.menu = menu;
            }
            public override bool MoveNext() {
                switch (_state) {
                case 0:
                    // A null yield, so the HandlePopUp call waits for the next frame.
                    return YieldDefault(2);
                case 2:
                    menu.HandlePopUp(PanelType.LoginSelection, true);
                    YieldDefault(1);
                    break;
                }
                return false;
            }
        }
    }
}

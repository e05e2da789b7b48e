/*
 * Runs the menu's loading and transition coroutines: it warms up the EZGUI panels in batches at
 * startup, moves between the landing screen, map view, showcase, tutorial and shooting range,
 * quits the app, and runs the ammo box regeneration clock. Most transitions share one pattern:
 * FadeOut, wait mainFadeTime, swap UI or scene objects and GlobalControl state, then wait
 * loadFadeTime and FadeIn when fadedOut is set. The ammo timer collects elapsed time in
 * GlobalControl.DIFF_TIMER_UPDATE and turns each full 8-minute span into a box. The Debug methods
 * start offer validation, a popup or the level-up animation directly.
 */
using System;
using System.Collections;

public partial class MenuInterface : UnityEngine.MonoBehaviour
{
    public virtual void DebugLogOffer()
    {
        // Both OfferManager flags are set before ValidateOffer starts, so that coroutine begins
        // with them already true.
        OfferManager.offerNow = true;
        OfferManager.progressionConfirmed = true;
        StartCoroutine_Auto(ValidateOffer());
    }

    public virtual void DebugShowPopup()
    {
        HandlePopUp(PanelType.AmmoBox, true);
    }

    public virtual void DebugLevelUp(int newLevel)
    {
        StartCoroutine_Auto(PlayLevelUp());
    }

    public virtual void Main()
    {
        // Loads the level-up image from a Resources path and fills infoDisplay with a fixed
        // two-line text.
        facebookLevelUpImage = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("Facebook/LevelUpPost")));
        infoDisplay = "LOOK AT ALL OF THIS TEST TEXT OMG SO WOW" + "\n" + "LOOK AT THIS OTHER LINE SO WOW";
    }

    public virtual IEnumerator InitializeEzGuiPanels()
    {
        // Each transform.Find child must exist under this object, because calling .gameObject on a
        // missing child throws before any panel is touched.
        UnityEngine.GameObject[] panels = new UnityEngine.GameObject[]
        {
            mainFade.gameObject,
            achEarnedPopup.gameObject,
            achievementPanel.gameObject,
            ammoBoxPanel.gameObject,
            attachPurchPopup.gameObject,
            snapshotFade.gameObject,
            challengeComingSoon.gameObject,
            cspPopup.gameObject,
            ispPopup.gameObject,
            screenShotConfirm.gameObject,
            drpPopup.gameObject,
            dealerPurchPopup.gameObject,
            dpwPopup.gameObject,
            glpPopup.gameObject,
            genericPopup.gameObject,
            inviteFriendPanel.gameObject,
            levelUpPopup.gameObject,
            loginMergePanel.gameObject,
            loginOffline.gameObject,
            progMergePanel.gameObject,
            loginSelectionPopup.gameObject,
            loginViaEmailPopup.gameObject,
            loginViaEmailPasswordPopup.gameObject,
            loginViaEmailUsernamePopup.gameObject,
            OptionsConfirmRestart.gameObject,
            imageProccessPopup.gameObject,
            dealerPurchPopup.gameObject,
            rangeTutorialPopup.gameObject,
            rangeTutorialPopupThin.gameObject,
            screenshotPopup.gameObject,
            simOptionsPopup.gameObject,
            purchaseWeaponSimConfirmation.gameObject,
            speechPopup.gameObject,
            popup_SU.gameObject,
            timegatePopup.gameObject,
            timegateUnlockPopup.gameObject,
            tournFade.gameObject,
            tpdPopup.gameObject,
            trainingPopup.gameObject,
            cameraUIObject.gameObject,
            transform.Find("AltShowcaseUI").gameObject,
            transform.Find("AudioOptionsUI").gameObject,
            transform.Find("ChallengeUI").gameObject,
            transform.Find("DealerUI").gameObject,
            transform.Find("EmptyDealerUI").gameObject,
            transform.Find("EmptyUI").gameObject,
            transform.Find("FriendsListUI").gameObject,
            FriendUI.gameObject,
            transform.Find("GunSelectionUI").gameObject,
            transform.Find("LeaderBoardsUI").gameObject,
            transform.Find("MapViewUI").gameObject,
            scNxtBtn.gameObject,
            transform.Find("NotificationOptionsUI").gameObject,
            transform.Find("OptionsUI").gameObject,
            transform.Find("PersonalUI").gameObject,
            profilePanel.gameObject,
            transform.Find("RangeUI").gameObject,
            transform.Find("RangeUI-AnimatedResults").gameObject,
            transform.Find("RangeUI-ChallengeResults").gameObject,
            transform.Find("RangeUI-Options").gameObject,
            transform.Find("RangeUI-PauseMenu").gameObject,
            transform.Find("RangeUI-Replay").gameObject,
            transform.Find("RangeUI-Results").gameObject,
            endGameFriendUI.gameObject,
            simpleRangeUI.gameObject,
            transform.Find("RangeUI-Started").gameObject,
            transform.Find("RangeUI-TournamentEnd").gameObject,
            transform.Find("SimpleUpgradesUI").gameObject,
            transform.Find("SimulatorUI").gameObject,
            transform.Find("SimulatorUI-Menu").gameObject,
            transform.Find("StatisticsUI").gameObject,
            transform.Find("StoreUI").gameObject,
            transform.Find("StoreUI-Coins").gameObject,
            transform.Find("UpgradesUI").gameObject
        };

        // Steps through the array in batches of initEzInterval panels. With an interval of 10,
        // panels 0-9 are shown and then hidden, then 10-19, and so on. initEzInterval must be
        // positive, or batchStart never advances and the loop never ends.
        int batchStart = 0;
        int offset = 0;
        while (batchStart < panels.Length)
        {
            for (offset = 0; offset < initEzInterval; offset++)
            {
                // The bounds check covers a last batch that runs past the array. Unity's bool test
                // on a GameObject skips null or destroyed entries.
                if (batchStart + offset < panels.Length && panels[batchStart + offset])
                {
                    panels[batchStart + offset].SetActive(true);
                }
            }

            // Waits two frames, so each batch stays active through two frame updates before it is
            // hidden again.
            yield return null;
            yield return null;

            for (offset = 0; offset < initEzInterval; offset++)
            {
                if (batchStart + offset < panels.Length && panels[batchStart + offset])
                {
                    panels[batchStart + offset].SetActive(false);
                }
            }

            // The step equals the batch size, so the next batch starts at the first panel this
            // one did not cover.
            batchStart += initEzInterval;
        }

        // After every batch has been hidden, only LandingUI is left shown, and
        // MenuSceneHandler.ezguiInit marks the warm-up as done.
        transform.Find("LandingUI").gameObject.SetActive(true);
        camera.enabled = true;
        MenuSceneHandler.ezguiInit = true;
        // -2 is Unity's SleepTimeout.SystemSetting value, which hands screen dimming back to the
        // device setting.
        UnityEngine.Screen.sleepTimeout = -2;
    }

    public virtual IEnumerator WaitForDeviceInUseCheck()
    {
        // Checks once per frame until newDeviceInUseCheck leaves None.
        while (newDeviceInUseCheck == ServerManager.AsyncResult.None)
        {
            yield return null;
        }

        // Only Success calls UpdateShowMergeLogin. Resetting to None afterwards makes the next use
        // of this coroutine wait for a fresh result.
        if (newDeviceInUseCheck == ServerManager.AsyncResult.Success) UpdateShowMergeLogin();
        newDeviceInUseCheck = ServerManager.AsyncResult.None;
    }

    public virtual IEnumerator FadeOutAndQuit()
    {
        // Waits one frame, the fade time, then one more frame, so the fade has finished before
        // Application.Quit runs.
        FadeOut();
        yield return null;
        yield return new UnityEngine.WaitForSeconds(GetFadeTime());
        yield return null;
        UnityEngine.Application.Quit();
    }

    public virtual IEnumerator LoadShootingRange(LadderEvent range)
    {
        if (debugDisplay) UnityEngine.Debug.Log("LoadShootingRange() --------------------------------- || Event = " + range);
        if (showcaseHandler) showcaseHandler.DestroyShowcaseHandler();
        // Looks up the MenuSceneHandler on the root "/Constructor" object only when no handler is
        // held yet.
        if (!SceneHandler)
        {
            SceneHandler = ((MenuSceneHandler)(UnityEngine.GameObject.Find("/Constructor").GetComponent((typeof(MenuSceneHandler)))));
        }

        AudioHandler.StopBGM();
        EnableUIListener(false);
        OpenTabBar();
        // Sets loadRangeFromMapView, destroys the map view, and locks and disables controls before
        // the range scene is spawned.
        loadRangeFromMapView = true;
        UnityEngine.Object.Destroy(mapViewObject);
        GlobalControl.CONTROLSLOCK = true;
        GlobalControl.CONTROLSENABLED = false;
        string ladderName = GlobalControl.CURRENTACTIVELADDER.ladderNameShort;
        // For the Action and Competition ladders, the event's rangeMode is replaced with the
        // result of MapView.SetPreviousGameMode before PackHandler.SpawnScene reads it.
        if (((ladderName == "Action") || (ladderName == "Competition")))
        {
            range.rangeMode = MapView.SetPreviousGameMode(range, GameMode.ActionRange);
        }

        PackHandler.SpawnScene(range, SceneHandler);
        // RangeUI is requested only for live play, not for a playback or for ShootingAlley mode.
        if (!PlaybackHandler.PLAYBACK_isPlayback && range.rangeMode != GameMode.ShootingAlley)
            RequestUI("RangeUI");
        // Fades back in only when the screen is currently faded out, after loadFadeTime.
        if (fadedOut)
        {
            yield return new UnityEngine.WaitForSeconds(loadFadeTime);
            FadeIn();
        }
    }

    public virtual IEnumerator StartTutorialSequence()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // If the aiming tutorial is already on, event 0 of the default practice ladder loads with
        // the Desert Eagle. Otherwise event 1 loads with the G36K, and both tutorial flags are
        // switched on.
        if (GlobalControl.AIMINGTUTORIALON)
        {
            // The weapon, event and ladder globals are set before the fade, so they are in place
            // when LoadRange runs.
            GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_DESERTEAGLE;
            GlobalControl.CURRENTACTIVEEVENT = Ladders.ladder_Default_Practice.ladderEvents[0];
            GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Practice;
            FadeOut(true);
            yield return new UnityEngine.WaitForSeconds(mainFadeTime);
            LoadRange(Ladders.ladder_Default_Practice.ladderEvents[0]);
        }
        else
        {
            GlobalControl.ACTIVEWEAPON = GlobalControl.weapon_G36K;
            GlobalControl.CURRENTACTIVEEVENT = Ladders.ladder_Default_Practice.ladderEvents[1];
            GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Practice;
            GlobalControl.AIMINGTUTORIALON = true;
            GlobalControl.SHOOTTUTORIALON = true;
            FadeOut(true);
            yield return new UnityEngine.WaitForSeconds(mainFadeTime);
            LoadRange(Ladders.ladder_Default_Practice.ladderEvents[1]);
        }

        // Both branches end here, so StartTutorialRange starts after either LoadRange call.
        StartCoroutine_Auto(StartTutorialRange());
    }

    public virtual IEnumerator FadeInAndStartRange()
    {
        // Waits two frames before the fade check and StartRange.
        yield return null;
        yield return null;
        if (fadedOut)
        {
            yield return new UnityEngine.WaitForSeconds(loadFadeTime);
            FadeIn();
        }

        StartCoroutine_Auto(StartRange());
    }

    public virtual IEnumerator OpenMapView()
    {
        FadeOut();
        yield return new UnityEngine.WaitForSeconds(mainFadeTime);
        // The landing UI is closed and the showcase destroyed only after the fade has covered the
        // screen. The map view prefab is created after MapView mode and MapViewUI are set, and the
        // tutorial check runs once it exists.
        CloseLandingUI();
        if (showcaseHandler) showcaseHandler.DestroyShowcaseHandler();
        EnableUIListener(true);
        GlobalControl.SetGameMode(GameMode.MapView);
        RequestUI("MapViewUI");
        mapViewObject = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI-Prefabs/MapView/MapViewPrefab"))));
        tutorialHandler.CheckActivation();
        if (fadedOut)
        {
            yield return new UnityEngine.WaitForSeconds(loadFadeTime);
            FadeIn();
        }
    }

    public virtual IEnumerator CloseMapViewForShowcase(GameMode showcaseDestination)
    {
        FadeOut();
        CloseAlleyNotification();
        yield return new UnityEngine.WaitForSeconds(mainFadeTime);
        // Clears the challenge server state if it is set and hands back any loaned weapon before
        // the map view object is destroyed.
        if (MapView.GetChallengeLadderState()) MapView.SetChallengeServerState(false);
        MapView.ReturnLoanedWeapon();
        LoanedWeapon.isUsingLoanedWeapon = false;
        UnityEngine.Object.Destroy(mapViewObject);
        EnableUIListener(true);
        // LaunchShowcase is started without waiting for it, so OpenMenuUI runs in the same frame.
        StartCoroutine_Auto(LaunchShowcase(showcaseDestination));
        OpenMenuUI();
    }

    public virtual IEnumerator DelayedToggleSimMyGuns(float timeDelay)
    {
        UnityEngine.Debug.Log(" OPening My Guns");
        yield return new UnityEngine.WaitForSeconds(timeDelay);
        ToggleSimMyGuns(false);
    }

    public virtual IEnumerator RunAmmoBoxTimer()
    {
        // With server regeneration, DateTime.MinValue in serverTimeAmmo means no server time yet,
        // so the coroutine waits each frame.
        while (!GlobalControl.OFFLINEAMMOREGEN && serverTimeAmmo == System.DateTime.MinValue)
        {
            yield return null;
        }

        // DateTime.MaxValue or a pre-auth offline session makes it wait 15 seconds and restart
        // through BeginAmmoTimer, which ends this run.
        if (!GlobalControl.OFFLINEAMMOREGEN && (serverTimeAmmo == System.DateTime.MaxValue || ServerManager.SessionDetail.PreAuthOffline))
        {
            yield return StartCoroutine_Auto(PollRealtimeSeconds(15));
            BeginAmmoTimer();
            yield break;
        }

        // When not already ticking, this waits one frame only, not a loop.
        if (!ammoBoxTicking)
        {
            yield return null;
        }

        ammoBoxTicking = true;
        // Each ammo box costs 8 minutes of collected time.
        GlobalControl.REQUIRED_TIMER_UPDATE = new System.TimeSpan(0, 8, 0);
        System.DateTime currentTime = default(System.DateTime);
        System.DateTime lastUpdate = default(System.DateTime);
        // Offline regeneration follows the device's UTC clock. Otherwise the clock starts at the
        // server time and moves forward one second per poll.
        if (GlobalControl.OFFLINEAMMOREGEN) currentTime = System.DateTime.UtcNow;
        else currentTime = serverTimeAmmo;

        while (ammoBoxTicking)
        {
            yield return StartCoroutine_Auto(PollRealtimeSeconds(1));
            if (GlobalControl.OFFLINEAMMOREGEN) currentTime = System.DateTime.UtcNow;
            else currentTime = currentTime + new System.TimeSpan(0, 0, 1);
            lastUpdate = GetLastTimerUpdate();
            // With no stored last update, the first tick adds zero time.
            if (lastUpdate == System.DateTime.MinValue) lastUpdate = currentTime;
            GlobalControl.DIFF_TIMER_UPDATE += currentTime.Subtract(lastUpdate);
            SetLastTimerUpdate(currentTime);
            // A negative total, such as after the device clock moves back, is clamped to zero.
            if (GlobalControl.DIFF_TIMER_UPDATE < new System.TimeSpan(0, 0, 0)) GlobalControl.DIFF_TIMER_UPDATE = new System.TimeSpan(0, 0, 0);
            bool boxAdded = false;
            // Strictly greater: 17 minutes gives two boxes and leaves 1 minute, while exactly 8
            // minutes gives none yet. The time is spent even when AddAmmoBoxCount returns false.
            while (GlobalControl.DIFF_TIMER_UPDATE > GlobalControl.REQUIRED_TIMER_UPDATE)
            {
                if (AddAmmoBoxCount())
                {
                    boxAdded = true;
                }

                GlobalControl.DIFF_TIMER_UPDATE -= GlobalControl.REQUIRED_TIMER_UPDATE;
            }

            // Saves the player once per tick, however many boxes were added in it.
            if (boxAdded)
            {
                boxAdded = false;
                if (GlobalControl.debugDisplay) UnityEngine.Debug.Log("Saving Player after added many boxes");
                Player.Save();
            }
        }
    }
}

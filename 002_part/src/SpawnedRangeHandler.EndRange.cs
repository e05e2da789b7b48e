/*
 * Runs the end of a shooting range as a chain of coroutines, each built from a generator class
 * that keeps a back-reference to the handler. EndRange handles two cases: during playback it only
 * clears the UI, and otherwise it finalises the score, locks controls and plays the stage-complete
 * and competition screens. After either branch it starts EndRun. EndRun either records stats or
 * restores replay state, saves recordings, fades out, cleans up and picks the results or tutorial
 * screen before fading back in. The other generators drive tutorial timing, a slowed final camera
 * move and the player's target conveyor, sharing flags such as rangeIsActive, rangeIsEnding,
 * shootyCounting and moveTarget with the rest of the class.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using JsonFx.Json;
using JsonFx.Json.Resolvers;
using JsonFx.Json.Serialization;
using JsonFx.Json.Serialization.Resolvers;
using UnityScript.Lang;
using P31RestKit;
public partial class SpawnedRangeHandler : MonoBehaviour
{
    /// <summary>
    /// Body of EndRange; each enumeration builds a fresh iterator over the same handler.
    /// </summary>
    [Serializable]
    internal sealed class EndRangeGenerator : Boo.Lang.GenericGenerator<YieldInstruction>
    {
        internal SpawnedRangeHandler handler;
        public EndRangeGenerator( SpawnedRangeHandler self_ ) => handler = self_;
        public override System.Collections.Generic.IEnumerator<YieldInstruction> GetEnumerator()
        {
            // Playback skips scoring entirely: only the UI is cleared and a fixed 1.25 seconds
            // pass before EndRun.
            if ( PlaybackHandler.PLAYBACK_isPlayback )
            {
                MenuInterface.selfReference.RequestUI( "EmptyUI" );
                yield return new WaitForSeconds( 1.25f );
            }
            else
            {
                // rangeIsEnding is raised first; EndRun lowers it again only on the results-screen
                // path.
                handler.rangeIsEnding = true;
                // Runs alongside this sequence rather than being awaited, so unsighting happens
                // about half a second later while the score is being finalised.
                handler.StartCoroutine( "UnsightGun" );
                bool passed = handler.FinaliseScore();
                GameMode mode = GlobalControl.CURRENTGAMEMODE;
                // The tutorial progress counter moves on in these two modes whether or not the
                // range was passed.
                if ( mode == GameMode.Destruction || mode == GameMode.SideshowRange )
                    GlobalControl.TUTPROGTRACK++;
                handler.HideGUI();
                handler.SetControlState( false );
                GlobalControl.CONTROLSLOCK = true;
                handler.menuInterface.PlayStageComplete( passed );
                // Competition screens wait until the stage-complete animation's own time has
                // elapsed.
                yield return new WaitForSeconds( handler.menuInterface.GetStageCompleteTimer() );
                // In a competition a pass first runs the ending tournament, and the certificate
                // text is only written while the tutorial is unfinished; the taunt is shown for
                // both outcomes.
                if ( MapView.isCompetitionRange )
                {
                    if ( passed )
                    {
                        yield return handler.StartCoroutine_Auto( handler.menuInterface.ShowEndingTournament() );
                        if ( !handler.menuInterface.GetTutorialHandler().IsTutorialEnded() )
                            GlobalControl.CERTIFICATETUTORIALTEXT = "Nicely done!\n\n";
                    }
                    else if ( !handler.menuInterface.GetTutorialHandler().IsTutorialEnded() )
                        GlobalControl.CERTIFICATETUTORIALTEXT = "Solid effort - I'm sure you'll pass that qualifier in no time.\n\n";
                    yield return handler.StartCoroutine_Auto( handler.menuInterface.ShowTournamentTaunt( passed ) );
                }
            }
            // EndRun is started but not awaited, so EndRange finishes here.
            handler.StartCoroutine_Auto( handler.EndRun() );
        }
    }
    public virtual IEnumerator EndRange()
    {
        return new EndRangeGenerator( this ).GetEnumerator();
    }
    /// <summary>
    /// Body of EndRun: shuts down the range, then shows results or the tutorial end behind a fade.
    /// </summary>
    [Serializable]
    internal sealed class EndRunGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal SpawnedRangeHandler handler;
        public EndRunGenerator( SpawnedRangeHandler self_ ) => handler = self_;
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            // Clearing rangeIsActive ends the UpdateTimeDisplay loop on its next frame.
            handler.rangeIsActive = false;
            handler.SetControlState( false );
            if ( GlobalControl.RENDERQUALITY > 1 )
                AchievementPopup.SetShowIcon( true );
            handler.menuInterface.EnableMultitouch( false );
            // When CheckTutorial returns true, nothing below runs: no stats, no recording, no fade
            // and no cleanup.
            if ( handler.CheckTutorial() )
                yield break;
            if ( PlaybackHandler.PLAYBACK_isPlayback )
            {
                if ( handler.debugDisplay )
                    UnityEngine.Debug.Log( "Endrun(): isPlayback - Current playback state = " + PlaybackHandler.PLAYBACK_currentState );
                // The count is never reset here, so the achievement is forced on the fifth replay
                // viewed and again on every later one.
                GlobalControl.replaysViewed++;
                if ( GlobalControl.replaysViewed >= 5 )
                    Achievements.ForceUnlock( "force_watchreplays" );
                // A replay ran with a loaned weapon: its stats are reset, the previous weapon is
                // restored and the replay camera object is removed.
                GlobalControl.ResetLoanedWeaponStats( GlobalControl.ACTIVEWEAPON.weaponID );
                GlobalControl.ACTIVEWEAPON = GlobalControl.PREVIOUSWEAPON;
                if ( Camera.main.gameObject )
                    UnityEngine.Object.Destroy( Camera.main.gameObject );
            }
            else
                handler.UpdateStats();
            // Recording is saved for any recording state except replayChallenge.
            if ( PlaybackHandler.PLAYBACK_isRecording && PlaybackHandler.PLAYBACK_currentState != PlaybackState.replayChallenge )
                PlaybackHandler.SaveRecording();
            // The challenge flag is cleared so the next run does not start as a challenge with the
            // restored weapon.
            if ( PlaybackHandler.PLAYBACK_isChallenge )
            {
                GlobalControl.ResetLoanedWeaponStats( GlobalControl.ACTIVEWEAPON.weaponID );
                GlobalControl.ACTIVEWEAPON = GlobalControl.PREVIOUSWEAPON;
                PlaybackHandler.PLAYBACK_isChallenge = false;
            }
            handler.menuInterface.FadeOut();
            // Cleanup waits for the full fade so the range is torn down behind a dark screen.
            yield return new WaitForSeconds( handler.menuInterface.GetFadeTime() );
            handler.RangeCleanUp();
            handler.menuInterface.OpenTabBar();
            handler.menuInterface.HideFeedText();
            // With the aiming tutorial off, results appear only for replayFromGame or idle, the
            // animation only for idle, and rangeIsEnding is lowered only there; with it on,
            // EndTutRange runs unless replying to a challenge.
            if ( !GlobalControl.AIMINGTUTORIALON )
            {
                if ( PlaybackHandler.PLAYBACK_currentState == PlaybackState.replayFromGame || PlaybackHandler.PLAYBACK_currentState == PlaybackState.idle )
                {
                    handler.menuInterface.RequestUI( "RangeUI-AnimatedResults" );
                    if ( PlaybackHandler.PLAYBACK_currentState != PlaybackState.replayFromGame )
                        handler.StartCoroutine_Auto( handler.menuInterface.AnimateResultScreen() );
                    handler.rangeIsEnding = false;
                }
            }
            else if ( PlaybackHandler.PLAYBACK_currentState != PlaybackState.replyToChallenge )
            {
                handler.menuInterface.EndTutRange();
            }
            handler.HandleChallengeData();
            // Waits 0.2 seconds beyond the load fade time before fading back in.
            yield return new WaitForSeconds( handler.menuInterface.GetLoadFadeTime() + 0.2f );
            handler.menuInterface.FadeIn();
        }
    }
    public virtual IEnumerator EndRun()
    {
        return new EndRunGenerator( this ).GetEnumerator();
    }
    [Serializable]
    internal sealed class UnsightGunGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal SpawnedRangeHandler handler;
        public UnsightGunGenerator( SpawnedRangeHandler self_ ) => handler = self_;
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            // After half a second the gun is unsighted only if it is still sighted.
            yield return new WaitForSeconds( 0.5f );
            if ( GlobalControl.CURRENTGUNHANDLER.isSighted )
                handler.StartCoroutine_Auto( GlobalControl.CURRENTGUNHANDLER.Sight( false ) );
        }
    }
    /// <summary>
    /// Started by name from EndRange.
    /// </summary>
    public virtual IEnumerator UnsightGun()
    {
        return new UnsightGunGenerator( this ).GetEnumerator();
    }
    [Serializable]
    internal sealed class UpdateTimeDisplayGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal SpawnedRangeHandler handler;
        public UpdateTimeDisplayGenerator( SpawnedRangeHandler self_ ) => handler = self_;
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            // Redraws the time display once per frame for as long as the range is active.
            while ( handler.rangeIsActive )
            {
                handler.UpdateTimeDisplayGUI();
                yield return null;
            }
        }
    }
    [Serializable]
    internal sealed class AimPracticeGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal SpawnedRangeHandler handler;
        public AimPracticeGenerator( SpawnedRangeHandler self_ ) => handler = self_;
        /// <summary>
        /// Counts 1.5 seconds only on frames where shootyCounting is set, then shows the
        /// fire-button popup, unlocks controls and moves on to ShowThirdTutPartOne.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            float elapsed = 0;
            handler.isTutCountFiring = false;
            // At 60 frames per second with shootyCounting held, this takes about 90 counted
            // frames; frames without the flag add nothing.
            while ( elapsed < 1.5f )
            {
                if ( handler.shootyCounting )
                    elapsed += Time.deltaTime;
                // Time scale is forced back to 1 on every frame, including frames that are not
                // counted.
                Time.timeScale = 1.0f;
                yield return null;
            }
            handler.shootyCounting = false;
            handler.menuInterface.ShowRangeTutorialPopup( "Hit this button to fire the weapon.\nTry shooting now.", GameObject.Find( "RSUI_RIGHT_INNER" ).transform.position, true, true, true, true );
            GlobalControl.CONTROLSENABLED = true;
            GlobalControl.CONTROLSLOCK = false;
            handler.StartCoroutine_Auto( handler.ShowThirdTutPartOne() );
        }
    }
    [Serializable]
    internal sealed class FiringPracticeGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal SpawnedRangeHandler handler;
        public FiringPracticeGenerator( SpawnedRangeHandler self_ ) => handler = self_;
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            float elapsed = 0;
            handler.isTutCountFiring = true;
            // Same 1.5-second counted wait as aim practice, with isTutCountFiring set to tell the
            // two apart.
            while ( elapsed < 1.5f )
            {
                if ( handler.shootyCounting )
                    elapsed += Time.deltaTime;
                // The magazine is refilled each frame, so firing during the count never empties
                // it.
                RangeGunHandler.ammo = GlobalControl.CURRENTGUNHANDLER.maxMagCapacity;
                yield return null;
            }
            handler.shootyCounting = false;
            // Controls are locked again until the speech bubble's callback resumes the range
            // start.
            GlobalControl.CONTROLSENABLED = false;
            GlobalControl.CONTROLSLOCK = true;
            RangeGunHandler.ammo = GlobalControl.CURRENTGUNHANDLER.maxMagCapacity;
            handler.menuInterface.CreateSpeechBubble( "There are other control schemes in the options menu that you can try out at any time. For now, let's start with something easy. Shoot the 3 targets.", GlobalControl.SHOPGIRLNAME, "shopgirl", new CompilerGenerated.ActionCallable( handler.menuInterface.ResumeStartRange ) );
        }
    }
    [Serializable]
    internal sealed class FinalCamLerpGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal float newTimeScale;
        internal float overTime;
        internal SpawnedRangeHandler handler;
        public FinalCamLerpGenerator( float newTimeScale, float overTime, SpawnedRangeHandler self_ )
        {
            this.newTimeScale = newTimeScale;
            this.overTime = overTime;
            handler = self_;
        }
        /// <summary>
        /// WaitForSeconds runs on scaled time, so the real wait is overTime*3/newTimeScale; with
        /// overTime 1 and newTimeScale 0.5 that is 6 seconds. A newTimeScale of 0 never finishes
        /// the wait.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            GlobalControl.CURRENTGUNHANDLER.ResetFOV();
            GlobalControl.CURRENTRANGEGUN.SetActive( false );
            Time.timeScale = newTimeScale;
            // The camera moves toward the point of the last ray hit over overTime while the gun
            // object is hidden.
            handler.StartCoroutine_Auto( handler.LerpPositionOverTime( handler.mainCamTrans, handler.lastRay.point, overTime, 0.6f, true ) );
            yield return new WaitForSeconds( overTime * 3 );
            Time.timeScale = 1.0f;
        }
    }
    public virtual IEnumerator FinalCamLerp( float newTimeScale, float overTime )
    {
        return new FinalCamLerpGenerator( newTimeScale, overTime, this ).GetEnumerator();
    }
    // Moves the player's paper target to destination on its conveyor (MoveTargetGenerator)
    public virtual System.Collections.IEnumerator MoveTarget( float destination )
    {
        return new MoveTargetGenerator( destination, this ).GetEnumerator();
    }

    [Serializable]
    internal sealed class MoveTargetGenerator : Boo.Lang.GenericGenerator<System.Type>
    {
        internal float destination;
        internal SpawnedRangeHandler handler;
        public MoveTargetGenerator( float destination, SpawnedRangeHandler self_ )
        {
            this.destination = destination;
            handler = self_;
        }
        public override System.Collections.Generic.IEnumerator<System.Type> GetEnumerator()
        {
            // The loop below runs while moveTarget stays true; clearing it elsewhere stops the
            // target.
            handler.moveTarget = true;
            // The conveyor audio is set up lazily on the first move.
            if ( !handler.alleyAudioSource )
                handler.InitAlleyConveyor();
            yield return typeof( WaitForFixedUpdate );
            if ( !GlobalControl.AUDIO_DISABLE_SFX )
            {
                handler.alleyAudioSource.Play();
                AudioHandler.PlaySoundAtPoint( handler.playerTarget.position, handler.alleyConveyorStartAudio );
            }
            while ( handler.moveTarget )
            {
                // MoveTowards never overshoots: with z 0, destination -10, lerpRate 5 and a 0.02
                // frame, z becomes -0.1.
                float newZ = Mathf.MoveTowards( handler.playerTarget.position.z, destination, Time.deltaTime * handler.lerpRate );
                Vector3 position = handler.playerTarget.position;
                position.z = newZ;
                handler.playerTarget.position = position;
                // The loop ends on arrival or when moveTarget has been cleared.
                if ( Mathf.Approximately( handler.playerTarget.position.z, destination ) || !handler.moveTarget )
                    break;
                yield return typeof( WaitForFixedUpdate );
                // The level's position is level times -5, so level 2 gives -10; if the target is
                // not forward and the destination no longer matches it, this move stops.
                float levelZ = handler.currentTargetLevel * -5;
                if ( !handler.isTargetForward && ( !handler.moveTarget || levelZ != destination ) )
                    break;
            }
            // Stop audio plays whichever way the loop ended.
            if ( !GlobalControl.AUDIO_DISABLE_SFX )
            {
                handler.alleyAudioSource.Stop();
                AudioHandler.PlaySoundAtPoint( handler.playerTarget.position, handler.alleyConveyorStopAudio );
            }
        }
    }
}

/*
 * Coroutines for the login and account menu flow. Several of them poll a shared result field that
 * other code sets (autoRegisterUserResult, progressMergeLocalResult, loginResultEmail) until it
 * leaves None, then branch on Success, Fail or NoConnection to show popups or finish the login.
 * Others reopen a panel a frame later, highlight a purchase button once the tutorial ends, or
 * prepare and start the challenge result comparison.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx.Json;


public partial class MenuInterface : MonoBehaviour
{
    IEnumerator _AutoRegisterUser()
    {
        	// Waits one frame at a time while no result has arrived, keeping
        	// GC3WebClientAsync.Processing set to true for the whole wait.
        	while ( autoRegisterUserResult == ServerManager.AsyncResult.None )
{
GC3WebClientAsync.Processing = true;
yield return null;
}
Debug.Log( " Processing is now false " );
GC3WebClientAsync.Processing = false;
AudioHandler.PlayUISound( AudioHandler.aUINext );
HandlePopUp( PanelType.LoginSelection, false );
if ( autoRegisterUserResult == ServerManager.AsyncResult.Success )
{
LoginInterface.GetInstance().OnNewAccountCreated( LoginInterface.PreAuth.Auto );
}
else
{
if ( autoRegisterUserResult == ServerManager.AsyncResult.Fail )
{
ShowGenericPopup( "Error creating temporary user. Please try again.", "ERROR" );
HandlePopUp( PanelType.LoginSelection, true );
}
else
{
if ( autoRegisterUserResult == ServerManager.AsyncResult.NoConnection )
{
LoginOfflinePopup();
}
}
}
// Resetting to None means a later registration attempt waits for a new result instead of reusing
// this one.
autoRegisterUserResult = ServerManager.AsyncResult.None;
}
    
    IEnumerator _ProgressMergeAccount()
    {
        	// Same polling pattern as registration, but without touching the Processing flag.
        	while ( progressMergeLocalResult == ServerManager.AsyncResult.None )
{
yield return null;
}
if ( progressMergeLocalResult == ServerManager.AsyncResult.Success )
{
ProgressMergeComplete();
}
else
{
if ( progressMergeLocalResult == ServerManager.AsyncResult.NoConnection )
{
ShowGenericPopup( "Unable to reach GC3 Server, check connection and try again", "CONNECTION ERROR" );
StartCoroutine_Auto( LogoutClearPlayer() );
}
else
{
if ( progressMergeLocalResult == ServerManager.AsyncResult.Fail )
{
ShowGenericPopup( "Due to an issue with your local data, we were unable to syncronise it to the GC3 Server.", "ACCOUNT BACKUP FAILED" );
}
}
}
// The handler is removed whatever the outcome, so this subscription fires for only one submission.
ServerManager.OnUserDataSubmitted -= new ServerManager.SubmitUserDataResultHander(OnProgressMergeLocalCompleted);
}
    
    IEnumerator DelaySubmitPasswordButton()
    {
        	// Reopening the panel is held back by one frame.
        	yield return null;
HandlePopUp( PanelType.LoginViaEmail, true );
}
    
    IEnumerator DelaySubmitUserPassword()
    {
        	yield return null;
HandlePopUp( PanelType.LoginViaEmailPassword, true );
}
    
    IEnumerator DelaySubmitUserName()
    {
        	yield return null;
HandlePopUp( PanelType.LoginViaEmailUsername, true );
}
    
    IEnumerator _checkLoginDetails()
    {
        	while ( loginResultEmail == ServerManager.AsyncResult.None )
{
yield return null;
}
AudioHandler.PlayUISound( AudioHandler.aUINext );
// The result is copied into a local before branching, and the field is reset to None at the end.
ServerManager.AsyncResult returnResult = loginResultEmail;
if ( returnResult == ServerManager.AsyncResult.Success )
{
// The email and password typed by the user are stored in the session before the password field is
// cleared.
ServerManager.Session.Email = emailInfoInput.Text;
ServerManager.Session.CachedPassword = passwordLoginInput.Text;
passwordLoginInput.Text = String.Empty;
HandlePopUp( PanelType.LoginViaEmailPassword, false );
loginEmailPasswordPanelBackground.Dismiss();
RefreshTabBarName();
// Only in menu mode is the local player rebuilt: the old player is deleted, a new game state is
// created, login completes, and the result is saved.
if ( GlobalControl.CURRENTGAMEMODE == GameMode.Menu )
{
Player.Delete();
GlobalControl.GetInstance().InitNewGameState();
LoginSuccessful( LoginInterface.PreAuth.Email );
Player.Save();
}
ServerManager.SessionDetail.PreAuthOffline = false;
}
else
{
if ( returnResult == ServerManager.AsyncResult.Fail )
{
// On a failed login the panel stays open with an error message and an empty password field.
passwordLoginDispText.Text = "Incorrect login details, please try again!";
passwordLoginInput.Text = String.Empty;
}
else
{
if ( returnResult == ServerManager.AsyncResult.NoConnection )
{
LoginOfflinePopup();
}
}
}
loginResultEmail = ServerManager.AsyncResult.None;
}
    
    IEnumerator LoadRangeDelayed()
    {
        	// The panel is reopened every half second, at least once, until a GameObject named
        	// "LoginSelection" exists.
        	do
{
yield return new WaitForSeconds( 0.5f );
HandlePopUp( PanelType.LoginSelection, true );
} while ( GameObject.Find( "LoginSelection" ) == null );
}
    
    IEnumerator DisplayRangeList()
    {
        	yield return null;
LoadRange( GlobalControl.CURRENTACTIVEEVENT );
}
    
    IEnumerator ViewReplayDelayed( int challengeId )
    {
        	if ( debugDisplay )
{
Debug.Log( "Getting Challenge ID: " + challengeId );
}
storageManager.downloadedChallenge = ServerManager.FetchChallengeById( challengeId );
storageManager.playbackStorage = storageManager.downloadedChallenge.playback;
yield return null;
ViewReplay();
}
    
    IEnumerator delaySparkleDealerBit()
    {
        	// Waits for the tutorial to end, then highlights the button every frame until
        	// stopSparkleDealerBit is set.
        	while ( !(tutorialHandler.IsTutorialEnded()) )
{
yield return null;
}
do
{
if ( stopSparkleDealerBit )
{
break;
}
HighlightFirstWeaponPurchaseButton();
yield return null;
} while ( true );
}
    
    IEnumerator ChallengeResultQueue()
    {
        StorageManager.RangeResult playerRes = null;
StorageManager.RangeResult challRes = null;
playerRes = GlobalControl.LASTRANGERESULT;
challRes = storageManager.downloadedChallenge.result;
yield return null;
string challName = storageManager.downloadedChallenge.UserName;
// Percent values become fractions, for example a scorePercent of 75 gives 0.75.
float playPercent = playerRes.scorePercent / 100f;
float challPercent = challRes.scorePercent / 100f;
if ( debugDisplay )
{
Debug.Log( playPercent + " " + challPercent );
}
// A tie goes to the challenger: equal scores leave playerWonChallenge false.
if ( playerRes.Score > challRes.Score )
{
playerWonChallenge = true;
}
else
{
playerWonChallenge = false;
}
// Uses the same index for both arrays, so playerResultPips must be at least as long as
// challengerResultPips.
for ( int idx = 0; idx < challengerResultPips.Length; idx++ )
{
challengerResultPips[ idx ].Dismiss();
playerResultPips[ idx ].Dismiss();
}
yield return null;
StartCoroutine_Auto( ChallengeResults( playerRes, challRes, ServerManager.Session.UserName, playerRes.Time, playerRes.LongestStreak, playerRes.AccuracyPercentage, playerRes.Score, playPercent, challName, challRes.Time, challRes.LongestStreak, challRes.AccuracyPercentage, challRes.Score, challPercent ) );
yield return null;
}
    
}

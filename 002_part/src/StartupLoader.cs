/*
 * Counts startup attempts in PlayerPrefs and, unless too many have piled up, loads the "Init"
 * scene asynchronously while Update copies its progress onto the load bar. When the count passes
 * 2, or simulateCrash is set, FixStartup resets the count, hides the bar and background, and
 * enables input and the support button. OpenSupportPage opens a web view, and CheckReports spawns
 * the crash reporter prefab when crash reports exist.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using JsonFx.Json;
using JsonFx.Json.Resolvers;
using JsonFx.Json.Serialization;
using JsonFx.Json.Serialization.Resolvers;
using UnityScript.Lang;
using P31RestKit;
[Serializable]
public class StartupLoader : MonoBehaviour
{
    private AsyncOperation async;

    private bool simulateCrash;

    public Collider supportButton;

    public GameObject bkg;

    public BulgeBar loadBar;

    public SpriteText loadText;

    public UIManager uiManager;

    public virtual void Start () => BeginLoad();
    public virtual void BeginLoad ()
    {
        if ( !FailCheck() )
            return;
        SetLoadText( "LOADING" );
        loadBar.Init();
        // Update reads this handle each frame; it stays null when FailCheck fails.
        async = Application.LoadLevelAsync( "Init" );
    }
    public virtual void Update ()
    {
        // Progress drives the bar only once loading has started.
        if ( async != null )
            loadBar.SetValue( async.progress );
    }
    public virtual void CheckReports ()
    {
        if ( CrashReport.reports.Length <= 0 )
            return;
        GameObject crashReporter = ( GameObject )Resources.Load( "Reporting/CrashReporter" );
        if ( !crashReporter )
            Debug.LogWarning( "Crash reporter does not exist!" );
        else
            Instantiate( crashReporter );
    }
    /// <summary>
    /// The counter is increased before loading; the menu clears it once it has come up, so only
    /// starts that never get there count.
    /// </summary>
    public virtual bool FailCheck ()
    {
        if ( !PlayerPrefs.HasKey( "GC3_InitFailCount" ) )
            PlayerPrefs.SetInt( "GC3_InitFailCount", 0 );
        int failCount = PlayerPrefs.GetInt( "GC3_InitFailCount" );
        Debug.Log( "GC3 Startup Fail Count : " + failCount );
        failCount++;
        PlayerPrefs.SetInt( "GC3_InitFailCount", failCount );
        bool result;
        // Starting from 0, launches write 1, 2 and then 3, so the third start without the counter
        // being cleared takes the fix path.
        if ( PlayerPrefs.GetInt( "GC3_InitFailCount" ) > 2 || simulateCrash )
        {
            FixStartup();
            result = false;
        }
        else
            result = true;
        return result;
    }
    public virtual void SetLoadText ( string newText )
    {
        if ( loadText )
            loadText.Text = newText;
    }
    public virtual void FixStartup ()
    {
        Debug.Log( "GC3 Startup Fail Count Too High - Simulating External Fixes" );
        SetLoadText( "STARTUP TROUBLES HAVE BEEN DETECTED\nTAP THE SCREEN TO CONTACT SUPPORT" );
        // The count goes back to 0, so the next launch tries a normal load again.
        PlayerPrefs.SetInt( "GC3_InitFailCount", 0 );
        uiManager.blockInput = false;
        supportButton.enabled = true;
        loadBar.gameObject.SetActive( false );
        bkg.SetActive( false );
    }
    public virtual void OpenSupportPage ()
    {
        Debug.Log( "OpenSupportPage() - Startup has failed, opening support page." );
        EtceteraAndroid.showWebView( "http://support.example/support.php" );
    }
}

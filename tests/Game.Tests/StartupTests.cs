/*
 * Loads the Startup scene and steps the engine until the loader has built Init, seen as a
 * MenuInterface in the scene. The loader logs a count of starts kept in PlayerPrefs. On the third
 * start it stops with a support prompt and resets the count to 0, so the fourth start loads again.
 * The second fact checks that the load bar never moves backwards.
 */
using UnityEngine;
using Xunit;

public class StartupTests : Play
{
	StartupLoader Launch()
	{
		Engine.LoadScene("Startup");
		StartupLoader loader = GameObject.Find("StartupLoader").GetComponent<StartupLoader>();
		Engine.RunFrames(1);
		return loader;
	}

	// Whether Init is built: its menu is there
	static bool InitBuilt { get { return Object.FindObjectOfType(typeof(MenuInterface)); } }

	// Frames until the loader has built Init (or a few seconds have passed).
	static void RunUntilInit()
	{
		// At most 100 steps, so a start that never builds Init ends the loop instead of hanging.
		for (int i = 0; i < 100 && !InitBuilt; i++)
			Engine.Step();
	}

	[Fact]
	public void ThirdUnclearedStartShowsSupportAndTheNextLoadsAgain()
	{
		for (int run = 0; run < 2; run++)
		{
			StartupLoader loader = Launch();
			Assert.Contains("GC3 Startup Fail Count : " + run, Lines);
			Assert.Equal("LOADING", loader.loadText.Text);
			RunUntilInit();
			Assert.True(InitBuilt);
			Restart();
		}

		StartupLoader failed = Launch();
		RunUntilInit();
		Assert.Contains("GC3 Startup Fail Count : 2", Lines);
		Assert.Equal("STARTUP TROUBLES HAVE BEEN DETECTED\nTAP THE SCREEN TO CONTACT SUPPORT", failed.loadText.Text);
		Assert.False(InitBuilt);
		Assert.True(failed.supportButton.enabled);
		Assert.False(failed.uiManager.blockInput);
		Assert.False(failed.loadBar.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("GC3_InitFailCount"));
		failed.SendMessage("OpenSupportPage");
		Assert.Contains("EtceteraAndroid.showWebView: http://support.example/support.php", Lines);

		Restart();
		Launch();
		RunUntilInit();
		Assert.Contains("GC3 Startup Fail Count : 0", Lines);
		Assert.True(InitBuilt);
	}

	[Fact]
	public void LoadBarFollowsTheLoadUntilInitIsBuilt()
	{
		Engine.LoadScene("Startup");
		BulgeBar bar = GameObject.Find("LoadBar").GetComponent<BulgeBar>();
		float last = -1f;
		while (!InitBuilt)
		{
			Engine.Step();
			Assert.True(bar.currentValue >= last);
			last = bar.currentValue;
		}
		Assert.True(last > 0.5f);
	}
}

// Test helper: a fresh start of the engine stand-in for each test, with prefs in memory holding a
// player past the tutorial, script faults thrown into the test and the Debug lines kept for
// checking.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected Play()
	{
		Engine.Reset();
		Engine.RethrowExceptions = true;
		Engine.SceneBuilder = Scenes.Build;
		PlayerPrefs.UseFile(null);
		GameServer.ClockStart = null;
		GameServer.Offline = false;
		// A start of the program holds no lent weapon: a test that ends on a Marksman or Daily
		// ladder leaves its loan in LoanedWeapon's statics
		LoanedWeapon.isUsingLoanedWeapon = false;
		Console.SetOut(log);
		PastTutorial();
	}

	// A test's saved player is past the tutorial (its last stage, the number of the tutorial
	// handler's steps), unless the test starts from new prefs.
	static void PastTutorial()
	{
		GameObject globalControl = Scenes.GlobalControlObject();
		Player.Instance.tutorialStage = globalControl.transform.Find("_TutorialHandler").GetComponent<TutorialHandler>().tutorialEvents.Length;
		Player.Save();
		Engine.Reset();
	}

	public void Dispose() { Console.SetOut(console); }

	protected List<string> Lines { get { return new List<string>(log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)); } }

	// Lifts of a finger on the range's fire pad, a second apart, then the time the round's end takes
	protected static void Shoot(int shots)
	{
		for (int shot = 0; shot < shots; shot++)
		{
			Input.Touch(1000f, 100f, TouchPhase.Began);
			Engine.RunFrames(1);
			Input.Touch(1000f, 100f, TouchPhase.Ended);
			Engine.RunSeconds(1f);
		}
		Engine.RunSeconds(12f);
	}

	// Ends this start of the program and begins another with the same prefs, as a second run of
	// the start command does.
	protected void Restart()
	{
		Engine.Reset();
		log.GetStringBuilder().Clear();
	}
}

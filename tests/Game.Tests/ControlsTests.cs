using UnityEngine;
using Xunit;

// The range's controls as the options set them up (stick, slider, tilt, the fire pad and its
// reticle), the movement sounds, the language texts, the render quality, the ammo box's shells
// and the start-up count.
public class ControlsTests : Play, System.IDisposable
{
	void System.IDisposable.Dispose()
	{
		GlobalControl.SetGameMode(GameMode.Menu);
		GlobalControl.ACTIVEPACK = null;
		GlobalControl.CURRENTCONTROLTYPE = ControlType.Thumbstick;
		GlobalControl.SNIPESLIDER = GlobalControl.INVERTYAXIS = false;
		GlobalControl.RENDERQUALITY = 3;
		Application.systemLanguage = SystemLanguage.English;
		Input.acceleration = new Vector3(0f, 0f, -1f);
		Dispose();
	}

	MenuInterface Start()
	{
		// The options' defaults (a new player's)
		GlobalControl.JOYSTICK_SENSITIVITY = GlobalControl.ACCEL_SENSITIVITY = 0.5f;
		Restart();
		Engine.LoadScene("Init");
		Engine.RunSeconds(2f);
		return MenuInterface.selfReference;
	}

	static void Touch(TouchPhase phase, float x, float y, int frames = 1)
	{
		for (int i = 0; i < frames; i++) { Input.Touch(x, y, phase); Engine.Step(); }
	}

	// The first event of the default pack's first ladder, through its countdown
	static void FirstRound(MenuInterface menu)
	{
		menu.LaunchMapView();
		Engine.RunSeconds(2f);
		GameObject.Find("MapViewPrefab(Clone)/Ladders/Ladder_1").GetComponent<UIButton>().Tap();
		GameObject.Find("MapViewPrefab(Clone)/Events/Event_0").GetComponent<UIButton>().Tap();
		Engine.RunSeconds(9f);
	}

	// A scene of the range as the range spawns it, for a mode no host target set plays yet
	static Transform Scene(GameMode mode, Ladder ladder)
	{
		GlobalControl.SetGameMode(mode);
		GlobalControl.CURRENTACTIVELADDER = ladder;
		GlobalControl.CURRENTACTIVEEVENT = ladder.ladderEvents[0];
		FirstPersonControls.controlType = GlobalControl.CURRENTCONTROLTYPE;
		GameObject scene = (GameObject)Object.Instantiate(Resources.Load("RangePrefabs/01_Default/Prefab_DefaultRange"));
		Engine.RunFrames(2);
		return scene.transform.Find("PlayerCamera");
	}

	[Fact]
	public void TheOptionsControlsAimWithinTheBoundsAndThePadFires()
	{
		MenuInterface menu = Start();
		menu.SetSnipeSlider(1);
		menu.SetInvertedYAxis(1);
		FirstRound(menu);
		Transform cam = Camera.main.transform;
		Assert.True(cam.GetComponent<TouchControl>() && cam.GetComponent<SliderControl>());
		Assert.False(cam.GetComponent<TiltControl>());

		// The stick centres where the finger lands; full push right turns 60 degrees a second
		Touch(TouchPhase.Began, 200f, 200f);
		Touch(TouchPhase.Moved, 264f, 200f, 5);
		Assert.Equal(6f, cam.localEulerAngles.y, 3);
		// Pushed up with the Y axis inverted it looks down, 40 degrees a second
		Touch(TouchPhase.Moved, 200f, 264f, 5);
		Assert.Equal(4f, cam.localEulerAngles.x, 3);
		Touch(TouchPhase.Moved, 264f, 200f, 80);
		Assert.Equal(90f, cam.localEulerAngles.y, 3);
		Engine.RunFrames(1);
		// A finger slid away from the pads turns the view a tenth of a degree a pixel
		Touch(TouchPhase.Began, 600f, 600f);
		Touch(TouchPhase.Moved, 580f, 600f);
		Assert.Equal(88f, cam.localEulerAngles.y, 3);

		// The fire pad shows the reticle while held, until the lift
		Touch(TouchPhase.Began, 1000f, 100f, 2);
		GameObject reticle = cam.GetComponent<FirstPersonControls>().reticle;
		Assert.True(reticle.activeSelf);
		Touch(TouchPhase.Ended, 1000f, 100f);
		Engine.RunFrames(2);
		Assert.False(reticle.activeSelf);

		// Dragged, the joystick's indicator stays within the stick's reach of its background
		Transform indicator = menu.leftJoystick.transform;
		menu.DragRestriction(new POINTER_INFO { ray = new Ray(indicator.parent.position + Vector3.right, Vector3.forward) });
		Assert.Equal(0.2f, (indicator.position - indicator.parent.position).x, 3);
	}

	[Fact]
	public void TheStickLetsGoWhenItsFingerLiftsAndRescalesLinearlyPastItsDeadZone()
	{
		MenuInterface menu = Start();
		FirstRound(menu);
		Joystick stick = TouchControl.FindStick();

		// A second finger comes from outside into the zone while the stick's own is pushed full
		// right; the stick's finger lifts (the stand-in gives a frame's fingers one phase) and the
		// other stays
		Input.Touch(TouchPhase.Began, new Vector2(600f, 600f), new Vector2(200f, 200f));
		Engine.Step();
		Input.Touch(TouchPhase.Moved, new Vector2(100f, 100f), new Vector2(264f, 200f));
		Engine.Step();
		Assert.Equal(new Vector2(1f, 0f), stick.GetJoystickPosition());
		Input.Touch(TouchPhase.Ended, new Vector2(100f, 100f), new Vector2(264f, 200f));
		Engine.Step();
		Touch(TouchPhase.Stationary, 100f, 100f, 3);
		Assert.Equal(Vector2.zero, stick.GetJoystickPosition());
		Engine.RunFrames(1);

		// Past the dead zone the push is remapped to the full range: half out gives (0.5 - 0.05) / 0.95
		stick.normalizeAfterDeadzone = true;
		Touch(TouchPhase.Began, 200f, 200f);
		Touch(TouchPhase.Moved, 232f, 200f);
		Assert.Equal(0.45f / 0.95f, stick.GetJoystickPosition().x, 4);
	}

	[Fact]
	public void TiltTurnsTheMarksmanViewAndKeepsTheScreenAwake()
	{
		Start().SetAccelerometer(1);
		Transform cam = Scene(GameMode.MarksmanRange, Ladders.ladder_Default_Marksman);
		Assert.True(cam.GetComponent<TiltControl>() && cam.GetComponent<SliderControl>());
		Assert.Equal(-1, Screen.sleepTimeout);
		GlobalControl.CONTROLSLOCK = false;
		// Right edge down and top back from the way it was held: 60 and 40 degrees a second a g
		Input.acceleration = new Vector3(0.3f, 0.2f, -1f);
		Engine.RunSeconds(1f);
		Assert.Equal(18f, cam.localEulerAngles.y, 1);
		Assert.Equal(352f, cam.localEulerAngles.x, 1);
		Object.Destroy(cam.root.gameObject);
		Engine.RunFrames(1);
		Assert.Equal(120, Screen.sleepTimeout);
	}

	[Fact]
	public void MovementSoundsPlayLoopAndStopOnTheCameraAnimationsEvents()
	{
		Start();
		Animation moves = Scene(GameMode.ActionRange, Ladders.ladder_Default_Action).animation;
		AnimationClip clip = new AnimationClip { name = "DR_01-DR_02", length = 1f };
		clip.AddEvent(new AnimationEvent { time = 0.1f, functionName = "RequestLoopingSound", intParameter = (int)PlayerSounds.Running });
		clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "StopSound" });
		clip.AddEvent(new AnimationEvent { time = 0.6f, functionName = "RequestSound", intParameter = (int)PlayerSounds.Vaulting });
		moves.AddClip(clip, clip.name);
		moves.Play(clip.name);
		AudioSource player = moves.GetComponent<AudioSource>();
		Engine.RunSeconds(0.2f);
		Assert.Same(player, AudioHandler.audioSourcePlayer);
		Assert.Equal("RunningLoop", player.clip.name);
		Assert.True(player.loop && player.isPlaying);
		Engine.RunSeconds(0.35f);
		Assert.False(player.isPlaying);
		Engine.RunSeconds(0.1f);
		Assert.Equal("Vaulting", player.clip.name);
		Assert.False(player.loop);
	}

	[Fact]
	public void TextsComeFromTheDeviceLanguagesColumnWithMarksForMissingOnes()
	{
		Application.systemLanguage = SystemLanguage.French;
		Engine.LoadScene("Init");
		Assert.Equal("PLEIN !", LanguageHandler.GetText(1));
		Assert.Equal("!!", LanguageHandler.GetText(450));
		Restart();
		Application.systemLanguage = SystemLanguage.Spanish;
		Engine.LoadScene("Init");
		Assert.Equal("..", LanguageHandler.GetText(1));
		Restart();
		// A language with no column reads English
		Application.systemLanguage = SystemLanguage.Russian;
		Engine.LoadScene("Init");
		Assert.Equal("FULL!", LanguageHandler.GetText(1));
	}

	[Fact]
	public void ShowcasePartsAboveTheRenderQualityGoAsSet()
	{
		MenuInterface menu = Start();
		menu.LaunchShowcase();
		Engine.RunSeconds(1f);
		Transform scene = menu.showcaseHandler.transform.Find("ShowcaseScene");
		// The layout guides are gone on every device
		Assert.Equal(2, scene.childCount);
		Assert.True(scene.Find("Reflections").renderer.enabled);
		// A slow device drops the level; the next return to the showcase applies it
		GlobalControl.RENDERQUALITY = 1;
		menu.LaunchShowcase();
		Engine.RunSeconds(1f);
		Assert.False(scene.Find("Reflections").renderer.enabled);
		Assert.False(scene.Find("DustMotes").gameObject.activeSelf);
	}

	[Fact]
	public void EachBoxTheRefillAddsEjectsAShellThatFallsAway()
	{
		MenuInterface menu = Start();
		Player.AmmunitionTokens = 7;
		menu.StartCoroutine(menu.RefillAmmo());
		Engine.RunSeconds(0.5f);
		Assert.Equal(3, menu.tabBarAmmoBox.GetComponentsInChildren<AmmoBoxEjectedShell>().Length);
		Engine.RunSeconds(1f);
		Assert.Empty(menu.tabBarAmmoBox.GetComponentsInChildren<AmmoBoxEjectedShell>());
	}

	[Fact]
	public void OnlyStartsThatNeverReachTheMenuCount()
	{
		for (int run = 0; run < 3; run++)
		{
			Engine.LoadScene("Startup");
			Engine.RunSeconds(3f);
			Assert.Contains("GC3 Startup Fail Count : 0", Lines);
			Restart();
		}
		Engine.LoadScene("Startup");
		Engine.RunFrames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("GC3_InitFailCount"));
	}
}

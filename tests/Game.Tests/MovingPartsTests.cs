/*
 * Tests each small behaviour on its own bare GameObject made by Make, runs the engine for a fixed
 * span and reads back the transform, colour, texture or text. Expected values are speed times
 * elapsed time; for example, 90 degrees a second about y for one second turns forward onto
 * Vector3.right. Tests that change statics, such as the game mode and weaponSways, set them back
 * at the end.
 */
using UnityEngine;
using Xunit;

// The scene's small moving parts, each run by the engine's frame loop (50 frames a second).
public class MovingPartsTests : Play
{
	/// <summary>
	/// The new object is named after the component type, and the component is added with its
	/// default field values.
	/// </summary>
	static T Make<T>() where T : MonoBehaviour { return new GameObject(typeof(T).Name).AddComponent<T>(); }

	/// <summary>
	/// Passes when actual lies within expected ± tolerance, bounds included; the default tolerance
	/// is 0.05.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 0.05f) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }

	[Fact]
	public void RotatorsTurnBySpeedAndTime()
	{
		AutoRotater auto = Make<AutoRotater>();
		auto.rotationMultiplier = new Vector3(0f, 90f, 0f);
		Motor_Rotator motor = Make<Motor_Rotator>();
		MapViewUtility icon = Make<MapViewUtility>();
		icon.isLadderIcon = true;
		LimitedAutoRotater rocking = Make<LimitedAutoRotater>();
		// After one second the rocking tilt is expected at 20/π, about 6.37 degrees, and after two
		// seconds back near zero.
		rocking.Init(new Vector3(0f, 0f, 10f), Mathf.PI);

		Engine.RunSeconds(1f);
		// Turning forward (0,0,1) by 90 degrees about y gives (1,0,0).
		Assert.True(Vector3.Distance(Vector3.right, auto.transform.forward) < 0.01f);
		// With default settings, the motor is expected at 5 degrees after one second and the
		// ladder icon at 45.
		Near(5f, motor.transform.localEulerAngles.z);
		Near(45f, icon.transform.localEulerAngles.z, 0.5f);
		Near(20f / Mathf.PI, rocking.transform.localEulerAngles.z, 0.2f);
		Engine.RunSeconds(1f);
		// DeltaAngle maps the reading into -180 to 180, so a small negative tilt, which
		// localEulerAngles reports as close to 360, still counts as near zero.
		Near(0f, Mathf.DeltaAngle(0f, rocking.transform.localEulerAngles.z), 0.2f);
	}

	[Fact]
	public void RotateSpecialSwingsBetweenItsLimits()
	{
		Motor_RotateSpecial swing = Make<Motor_RotateSpecial>();
		Motor_RotateSpecial pausing = Make<Motor_RotateSpecial>();
		pausing.reversalDelay = 0.5f;

		// At the default 25 degrees a second, 1.4 s is 35 degrees of travel.
		Engine.RunSeconds(1.4f);
		// 35 degrees of travel past a limit of 30 comes back to 25.
		Near(25f, swing.transform.localEulerAngles.z, 0.6f);
		// The pausing one reached its 30-degree limit at 1.2 s and is held there for
		// reversalDelay.
		Near(30f, pausing.transform.localEulerAngles.z, 0.01f);
		// Traced for the pausing one: held at 30 until 1.7 s, then 0.5 s back at 25 degrees a
		// second is 12.5 degrees, which leaves 17.5.
		Engine.RunSeconds(0.8f);
		// Half a second at the limit, then half a second back.
		Near(17.5f, pausing.transform.localEulerAngles.z, 0.6f);
	}

	[Fact]
	public void SliderRunsOutAndBackAlongItsAxis()
	{
		Motor_Slider slider = Make<Motor_Slider>();
		// Parented to a track and started one unit along x; that x must not change while the
		// slider runs along z.
		slider.transform.parent = new GameObject("Track").transform;
		slider.transform.localPosition = new Vector3(1f, 0f, 0f);

		// 3 units after 3 s means one unit a second.
		Engine.RunSeconds(3f);
		Near(3f, slider.transform.localPosition.z);
		// From 3 it reaches 5 after two more seconds and then runs back one unit, ending at 4.
		Engine.RunSeconds(3f);
		// Six units of travel on a five-unit track turn back at the end.
		Near(4f, slider.transform.localPosition.z);
		Near(1f, slider.transform.localPosition.x, 0.001f);
	}

	[Fact]
	public void CamoSwapChangesTheTextureEachSecond()
	{
		Material gun = new Material("HK_MP5");
		// The material and both camouflage textures are supplied under the paths AutoCamoSwap
		// loads.
		Resources.Supply("Guns/00_Free/Materials/HK_MP5", () => gun);
		Texture2D first = new Texture2D(1, 1), second = new Texture2D(1, 1);
		Resources.Supply("CamouflageTextures/Camouflage_1", () => first);
		Resources.Supply("CamouflageTextures/Camouflage_2", () => second);
		Make<AutoCamoSwap>();

		// 0.9 s falls before the first one-second swap and 1.1 s after it, so the two checks
		// bracket the swap.
		Engine.RunSeconds(0.9f);
		Assert.Null(gun.GetTexture("_Texture2"));
		Engine.RunSeconds(0.2f);
		Assert.Same(first, gun.GetTexture("_Texture2"));
		Engine.RunSeconds(1f);
		Assert.Same(second, gun.GetTexture("_Texture2"));
	}

	[Fact]
	public void RenderQueueIsSetOnTheRenderersOwnMaterials()
	{
		GameObject go = new GameObject("Glass");
		Renderer renderer = go.AddComponent<MeshRenderer>();
		Material shared = new Material("Shared"), second = new Material("Second");
		renderer.sharedMaterials = new[] { shared, second };
		go.AddComponent<SetRenderQueue>();

		// renderer.materials gives the renderer's own material copies; the first is expected at
		// 3000 and the second at 2000.
		Assert.Equal(3000, renderer.materials[0].renderQueue);
		Assert.Equal(2000, renderer.materials[1].renderQueue);
	}

	[Fact]
	public void FollowersTrackTheirTargets()
	{
		Transform target = new GameObject("Target").transform;
		FollowTransform follow = Make<FollowTransform>();
		follow.targetTransform = target;
		follow.faceForward = true;
		TrackForSeconds tracker = Make<TrackForSeconds>();
		tracker.Init(target, 1f);

		target.position = new Vector3(1f, 2f, 3f);
		target.rotation = Quaternion.Euler(0f, 90f, 0f);
		Engine.RunFrames(2);
		Assert.Equal(target.position, follow.transform.position);
		Assert.True(Vector3.Distance(Vector3.right, follow.transform.forward) < 0.001f);
		// The tracker sits 0.5 past the target on z: a target at (1,2,3) puts it at (1,2,3.5).
		Assert.Equal(new Vector3(1f, 2f, 3.5f), tracker.transform.position);

		// Once its one second has run out it stops tracking, so moving the target to zero leaves
		// the tracker where it was.
		Engine.RunSeconds(1.1f);
		target.position = Vector3.zero;
		Engine.RunFrames(2);
		Assert.False(tracker.shouldTrack);
		Assert.Equal(new Vector3(1f, 2f, 3.5f), tracker.transform.position);
	}

	[Fact]
	public void ScoreTextsFloatFadeAndGo()
	{
		SpriteText feed = Make<SpriteText>();
		feed.gameObject.AddComponent<ScoreFeedFade>();
		RangeScoreText score = Make<SpriteText>().gameObject.AddComponent<RangeScoreText>();
		score.Init("+100");

		// At 0.5 s the feed's alpha is 0.5, which fits a one-second fade. The score text has risen
		// 0.25 and its alpha is 2/3, which fits a linear fade over 1.5 s.
		Engine.RunSeconds(0.5f);
		Near(0.5f, feed.Color.a);
		Assert.Equal("+100", score.GetComponent<SpriteText>().Text);
		Near(0.25f, score.transform.position.y, 0.02f);
		Near(2f / 3f, score.GetComponent<SpriteText>().Color.a);
		Engine.RunSeconds(1.1f);
		Assert.True(feed.Color.a <= 0f);
		// A destroyed Unity object converts to false, so this checks that the score text has been
		// destroyed.
		Assert.False(score);
	}

	[Fact]
	public void ScratchStretchesRedThenFadesAndGoes()
	{
		GameObject go = new GameObject("Scratch");
		// The object stays inactive while FadeScratch is added and given its button, so its
		// start-up runs only after scratchObject is set.
		go.SetActive(false);
		FadeScratch scratch = go.AddComponent<FadeScratch>();
		scratch.scratchObject = go.AddComponent<UIButton>();
		go.SetActive(true);

		Engine.RunSeconds(0.3f);
		// At 0.3 s it is stretched to about 2 on y and red; by 1.05 s its alpha is about half; by
		// 2.05 s the object itself is gone.
		Near(2f, go.transform.localScale.y, 0.1f);
		Assert.Equal(Color.red.r, scratch.scratchObject.Color.r);
		Engine.RunSeconds(0.75f);
		Near(0.5f, scratch.scratchObject.Color.a, 0.05f);
		Engine.RunSeconds(1f);
		Assert.False(go);
	}

	[Fact]
	public void FireworkPlaysThenCleansUp()
	{
		FireworkHandler handler = Make<FireworkHandler>();
		// Three frames let the handler spawn PS_Fireworks(Clone) and start it playing.
		Engine.RunFrames(3);
		GameObject firework = GameObject.Find("PS_Fireworks(Clone)");
		Assert.True(firework.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(new Vector3(500.8118f, 0.02908f, -0.3147626f), firework.transform.position);

		// After 3.6 s the firework object and the handler component are both destroyed, while the
		// handler's GameObject is expected to remain.
		Engine.RunSeconds(3.6f);
		Assert.False(firework);
		Assert.False(handler);
		Assert.True(handler.gameObject);
	}

	// Sway lives only in the marksman range
	[Fact]
	public void WeaponSwayStopsWhenAskedTo()
	{
		// The mode is saved here and restored at the end, with weaponSways set to null, so neither
		// stays in effect.
		GameMode mode = GlobalControl.CURRENTGAMEMODE;
		GlobalControl.CURRENTGAMEMODE = GameMode.MarksmanRange;
		WeaponSway sway = Make<WeaponSway>();
		WeaponSway.InitSway();
		WeaponSway.Sway(1f, 0.5f);
		Engine.RunSeconds(0.5f);
		Assert.NotEqual(Quaternion.identity, sway.transform.localRotation);
		WeaponSway.Sway(false);
		// The rotation is read one frame after the stop and must not change over the next half
		// second.
		Engine.RunFrames(1);
		Quaternion stopped = sway.transform.localRotation;
		Engine.RunSeconds(0.5f);
		Assert.Equal(stopped, sway.transform.localRotation);
		GlobalControl.CURRENTGAMEMODE = mode;
		WeaponSway.weaponSways = null;
	}

	[Fact]
	public void FpsCounterShowsTheFrameRate()
	{
		// With a GUIText on its object the counter shows 50.00 after 0.6 s, since the engine runs
		// 50 frames a second.
		FPSCounter counter = new GameObject("FPS").AddComponent<GUIText>().gameObject.AddComponent<FPSCounter>();
		Engine.RunSeconds(0.6f);
		Assert.Equal("50.00", counter.guiText.text);
		// With no GUIText on its object, the counter disables itself within its first frame.
		FPSCounter bare = Make<FPSCounter>();
		Engine.RunFrames(1);
		Assert.False(bare.enabled);
	}
}

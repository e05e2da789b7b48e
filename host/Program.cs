// The start: plays the engine's part. It builds the first scene, runs frames and reads a script
// of commands, one a line (README.md lists them); Debug lines print as they happen and
// PlayerPrefs live in a file, so a second run continues the first.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string script = null, prefs = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else script = args[i];
		}
		if (script == null)
		{
			Console.Error.WriteLine("usage: dotnet run --project host -- SCRIPT [--prefs FILE]");
			return 2;
		}
		PlayerPrefs.UseFile(Path.GetFullPath(prefs));
		Application.persistentDataPath = Path.GetFullPath(prefs) + ".data";
		Directory.CreateDirectory(Application.persistentDataPath);
		Engine.SceneBuilder = Scenes.Build;
		Application.systemLanguage = DeviceLanguage(CultureInfo.CurrentUICulture);
		// A device that draws fewer frames a second than the host's 50 (GAME_FRAME_RATE)
		if (float.TryParse(Environment.GetEnvironmentVariable("GAME_FRAME_RATE"), NumberStyles.Float, CultureInfo.InvariantCulture, out float rate) && rate > 0f)
			Engine.FrameStep = 1f / rate;
		Engine.LoadScene("Startup");
		foreach (string raw in File.ReadAllLines(script))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.Out.WriteLine("> " + line);
			if (!Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) || Engine.QuitRequested) break;
		}
		PlayerPrefs.Save();
		return 0;
	}

	static bool Run(string[] word)
	{
		switch (word[0])
		{
			case "frames": Engine.RunFrames(int.Parse(word[1])); return true;
			case "wait": Engine.RunSeconds(float.Parse(word[1], CultureInfo.InvariantCulture)); return true;
			case "send":
				GameObject.Find(word[1]).SendMessage(word[2], word.Length > 3 ? Argument(string.Join(" ", word, 3, word.Length - 3)) : null);
				return true;
			case "tap":
				AutoSpriteControlBase[] controls = GameObject.Find(word[1]).GetComponents<AutoSpriteControlBase>();
				if (controls.Length == 0) Console.Out.WriteLine("host: no control at " + word[1]);
				else controls[0].Tap();
				return true;
			case "touch":
				// X Y for each finger, then the phase
				int numbers = word.Length - 1 - (word.Length % 2 == 0 ? 1 : 0);
				TouchPhase phase = numbers < word.Length - 1 ? (TouchPhase)Enum.Parse(typeof(TouchPhase), word[word.Length - 1], true) : TouchPhase.Began;
				Vector2[] fingers = new Vector2[numbers / 2];
				for (int i = 0; i < fingers.Length; i++)
					fingers[i] = new Vector2(float.Parse(word[1 + 2 * i], CultureInfo.InvariantCulture), float.Parse(word[2 + 2 * i], CultureInfo.InvariantCulture));
				Input.Touch(phase, fingers);
				Engine.Step();
				return true;
			case "key": Input.PressKey(word[1]); Engine.Step(); return true;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture), float.Parse(word[3], CultureInfo.InvariantCulture));
				return true;
			case "text": Console.Out.WriteLine(Describe(word[1])); return true;
			case "type": GameObject.Find(word[1]).GetComponent<UITextField>().Text = string.Join(" ", word, 2, word.Length - 2); return true;
			case "offline": GameServer.Offline = word[1] == "1"; return true;
			case "quit": return false;
			default: Console.Out.WriteLine("host: unknown command " + word[0]); return true;
		}
	}

	// The device's language is the machine's (its culture, from LANG on Linux); a machine with no
	// language set, or one the engine does not name, gives Unknown, as the engine reports it
	static SystemLanguage DeviceLanguage(CultureInfo culture)
	{
		string language = culture.Name == "" ? "" : CultureInfo.GetCultureInfo(culture.TwoLetterISOLanguageName).EnglishName;
		return Enum.TryParse(language, out SystemLanguage named) ? named : SystemLanguage.Unknown;
	}

	static object Argument(string text)
	{
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return text;
	}

	// The text and shown state of the control at a path, or where the object there is and what it
	// plays (GetComponents, so that looking adds nothing to a blank object).
	static string Describe(string path)
	{
		GameObject go = GameObject.Find(path);
		string state = go.activeInHierarchy ? "active" : "inactive";
		SpriteText[] labels = go.GetComponents<SpriteText>();
		if (labels.Length > 0) return path + ": \"" + labels[0].Text + "\" " + state + (labels[0].IsHidden() ? " hidden" : "");
		BulgeBar[] bars = go.GetComponents<BulgeBar>();
		if (bars.Length > 0) return path + ": " + bars[0].currentValue.ToString("0.00", CultureInfo.InvariantCulture) + " " + state;
		GUIText[] guiTexts = go.GetComponents<GUIText>();
		if (guiTexts.Length > 0) return path + ": \"" + guiTexts[0].text + "\" " + state;
		SpriteRoot[] sprites = go.GetComponents<SpriteRoot>();
		if (sprites.Length > 0 && sprites[0] is AutoSpriteControlBase control) return path + ": \"" + control.Text + "\" " + state + (control.IsHidden() ? " hidden" : "");
		return path + ": " + state + (sprites.Length > 0 && sprites[0].IsHidden() ? " hidden" : "") + Playing(go);
	}

	// Where the object is and what it shows or sounds now: a renderer that does not draw, the clips
	// its animation plays, its particles, its sounds.
	static string Playing(GameObject go)
	{
		string playing = " at " + go.transform.localPosition + " turned " + go.transform.localEulerAngles;
		foreach (Animation animation in go.GetComponents<Animation>())
			foreach (AnimationState clip in animation)
				if (clip.enabled) playing += " playing " + clip.name;
		foreach (Renderer renderer in go.GetComponents<Renderer>())
			if (!renderer.enabled) playing += " not drawn";
		foreach (ParticleSystem particles in go.GetComponents<ParticleSystem>())
			if (particles.isPlaying) playing += " emitting";
		foreach (AudioSource source in go.GetComponents<AudioSource>())
			if (source.isPlaying) playing += " sounding " + source.clip.name;
		return playing;
	}
}

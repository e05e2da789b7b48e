using System.Collections;
using UnityEngine;

/// <summary>
/// The game's sounds: the menu's UI source and music source, the player's source, and the clips
/// the menu and the ranges play through them. Every member is static.
/// </summary>
public class AudioHandler
{
	// Music; AsyncLoader assigns these in its Awake
	public static AudioClip aBGMusic;
	public static AudioClip aRRMusic;
	public static AudioClip aIRMusic;

	// UI sounds
	public static AudioClip aUIButton;
	public static AudioClip aUINext;
	public static AudioClip aUIWhoosh;
	public static AudioClip aUIWoodSmack;
	public static AudioClip aUIMoneyChange;
	public static AudioClip aUICoinExplosion;
	public static AudioClip aUILevelUpExplosion;
	public static AudioClip aUIResultMusic;
	public static AudioClip aUIResultDropDown;
	public static AudioClip aUIResultBarSlide;
	public static AudioClip aUIResultStamp;
	public static AudioClip aUIResultCashCount;
	public static AudioClip aUIResultEnd;

	// The source the background music plays through
	public static AudioSource BGMAudioSource;
	// The source of the player's movement sounds
	public static AudioSource audioSourcePlayer;
	// The source the menu's UI sounds play through
	private static AudioSource uiSource;

	public static void SetUISource(AudioSource source)
	{
		uiSource = source;
	}

	// Loads the UI sound clips
	public static void InitUISFX()
	{
		aUIButton = LoadClip("UI_Button");
		aUINext = LoadClip("UI_Next");
		aUIWhoosh = LoadClip("UI_Whoosh");
		aUIWoodSmack = LoadClip("UI_WoodSmack");
		aUIMoneyChange = LoadClip("UI_MoneyChange");
		aUICoinExplosion = LoadClip("UI_CoinExplosion");
		aUILevelUpExplosion = LoadClip("UI_LevelUpExplosion");
		aUIResultMusic = LoadClip("UI_ResultMusic");
		aUIResultDropDown = LoadClip("UI_ResultDropDown");
		aUIResultBarSlide = LoadClip("UI_ResultBarSlide");
		aUIResultStamp = LoadClip("UI_ResultStamp");
		aUIResultCashCount = LoadClip("UI_ResultCashCount");
		aUIResultEnd = LoadClip("UI_ResultEnd");
	}

	public static void SetBGMSource(AudioSource source)
	{
		BGMAudioSource = source;
	}

	public static void InitBGM()
	{
		BGMAudioSource.loop = true;
		BGMAudioSource.enabled = !GlobalControl.AUDIO_DISABLE_MUSIC;
	}

	// Sets up audioSourcePlayer on the player's object; false when it could not be set up
	public static bool InitPlayerAudioSource(GameObject player)
	{
		if(!player)
			return false;
		audioSourcePlayer = (AudioSource)player.GetComponent(typeof(AudioSource));
		if(!audioSourcePlayer)
			audioSourcePlayer = (AudioSource)player.AddComponent(typeof(AudioSource));
		return true;
	}

	public static void PlayBGM(AudioClip clip)
	{
		BGMAudioSource.loop = true;
		BGMAudioSource.clip = clip;
		BGMAudioSource.Play();
		if(GlobalControl.debugDisplay) Debug.Log("Music: " + (clip ? clip.name : "none"));
	}

	public static void PlayBGMOnce(AudioClip clip)
	{
		PlayBGM(clip);
		BGMAudioSource.loop = false;
	}

	// Plays clip once, then continues with next
	public static IEnumerator PlayBGMThenContinue(AudioClip clip, AudioClip next)
	{
		PlayBGMOnce(clip);
		yield return new WaitForSeconds(clip.length);
		PlayBGM(next);
	}

	public static void StopBGM()
	{
		BGMAudioSource.Stop();
	}

	public static void RestoreMenuMusic()
	{
		if(BGMAudioSource.clip != aBGMusic || !BGMAudioSource.isPlaying)
			PlayBGM(aBGMusic);
	}

	public static void PlayUISound(AudioClip clip)
	{
		PlayUISound(clip, 1f, 0f);
	}

	public static void PlayUISound(AudioClip clip, float pitch, float offset)
	{
		if(GlobalControl.AUDIO_DISABLE_SFX || !uiSource)
			return;
		uiSource.clip = clip;
		uiSource.pitch = pitch;
		uiSource.time = offset;
		uiSource.Play();
	}

	public static void PlaySoundAtPoint(Vector3 position, AudioClip clip)
	{
		if(GlobalControl.AUDIO_DISABLE_SFX)
			return;
		GameObject sound = new GameObject("OneShotAudio");
		sound.transform.position = position;
		AudioSource source = (AudioSource)sound.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = GlobalControl.VOLUMESOUND;
		source.Play();
		Object.Destroy(sound, clip.length);
	}

	public static void LoadAnnounce(Announcement announcement)
	{
		PlayUISound(LoadClip("Announce_" + announcement));
	}

	private static AudioClip LoadClip(string clipName)
	{
		return (AudioClip)Resources.Load("Audio/" + clipName, typeof(AudioClip));
	}
}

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

	public static void SetUISource(AudioSource source)
	{
		throw new System.NotImplementedException("menu");
	}

	// Loads the UI sound clips
	public static void InitUISFX()
	{
		throw new System.NotImplementedException("menu");
	}

	public static void SetBGMSource(AudioSource source)
	{
		throw new System.NotImplementedException("menu");
	}

	public static void InitBGM()
	{
		throw new System.NotImplementedException("menu");
	}

	// Sets up audioSourcePlayer on the player's object; false when it could not be set up
	public static bool InitPlayerAudioSource(GameObject player)
	{
		throw new System.NotImplementedException("menu");
	}

	public static void PlayBGM(AudioClip clip)
	{
		throw new System.NotImplementedException("menu");
	}

	public static void PlayBGMOnce(AudioClip clip)
	{
		throw new System.NotImplementedException("menu");
	}

	// Plays clip once, then continues with next
	public static IEnumerator PlayBGMThenContinue(AudioClip clip, AudioClip next)
	{
		throw new System.NotImplementedException("menu");
	}

	public static void StopBGM()
	{
		throw new System.NotImplementedException("menu");
	}

	public static void RestoreMenuMusic()
	{
		throw new System.NotImplementedException("menu");
	}

	public static void PlayUISound(AudioClip clip)
	{
		throw new System.NotImplementedException("menu");
	}

	public static void PlayUISound(AudioClip clip, float pitch, float offset)
	{
		throw new System.NotImplementedException("menu");
	}

	public static void PlaySoundAtPoint(Vector3 position, AudioClip clip)
	{
		throw new System.NotImplementedException("menu");
	}

	public static void LoadAnnounce(Announcement announcement)
	{
		throw new System.NotImplementedException("menu");
	}
}

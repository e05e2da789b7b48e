using UnityEngine;

[System.Serializable]
public class PlayerAnimationEventHandler : MonoBehaviour
{
    /// <summary>
    /// PlayerAnimationEventHandler.cs
    /// 
    /// Defines behavior for Animation Events on the player.
    /// </summary>

    // True when the AudioSource for the player has been properly initialized.
    private bool initialized = false;

    // Sounds to be played as the player is animated.
    private AudioClip runningSound;
    private AudioClip vaultingSound;
    private AudioClip walkingSound;
    private AudioClip slidingSound;

    public virtual void Awake()
    {
        // In other game modes the sounds stay unloaded until InitSounds is called elsewhere.
        if (GlobalControl.CURRENTGAMEMODE == GameMode.ActionRange)
            InitSounds();
    }

    /// <summary>
    /// Prepares AudioClips in this class for playing. This function **MUST** be
    /// called somewhere **before** the sounds are actually played.
    /// </summary>
    public virtual void InitSounds()
    {
        runningSound = (AudioClip)Resources.Load("Audio/RunningLoop", typeof(AudioClip));
        vaultingSound = (AudioClip)Resources.Load("Audio/Vaulting", typeof(AudioClip));
        walkingSound = (AudioClip)Resources.Load("Audio/WalkingLoop", typeof(AudioClip));
        slidingSound = (AudioClip)Resources.Load("Audio/Sliding", typeof(AudioClip));

        // Playback is gated on this result, so a clip is never played through an audio source that
        // failed to set up.
        initialized = AudioHandler.InitPlayerAudioSource(gameObject);
    }

    /// <summary>
    /// Run the sound specified by soundtype by giving it to PlaySound. The sound is
    /// repeatable.
    /// </summary>
    public virtual void RequestLoopingSound(PlayerSounds soundType)
    {
        PlaySound(soundType, true);
    }

    /// <summary>
    /// Like RequestLoopingSound, but the sound is played once.
    /// </summary>
    public virtual void RequestSound(PlayerSounds soundType)
    {
        PlaySound(soundType, false);
    }

    /// <summary>
    /// Play a sound. The sound is only played if it was loaded and the player's audio source is initialized.
    /// </summary>
    public virtual void PlaySound(PlayerSounds soundType, bool isLooping)
    {
        AudioClip tmpClip = null;
        switch (soundType)
        {
            // Breathing has no clip of its own and uses the running loop.
            case PlayerSounds.Breathing:
            case PlayerSounds.Running:
                tmpClip = runningSound;
                break;

            case PlayerSounds.Walking:
                tmpClip = walkingSound;
                break;

            case PlayerSounds.Sliding:
                tmpClip = slidingSound;
                break;

            case PlayerSounds.Vaulting:
                tmpClip = vaultingSound;
                break;
        }

        // The loop flag is set even when nothing plays. Sound types not listed here leave the clip
        // null, and nothing plays for them.
        AudioHandler.audioSourcePlayer.loop = isLooping;

        if (tmpClip && initialized)
        {
            AudioHandler.audioSourcePlayer.clip = tmpClip;
            // With sound effects disabled, the clip is still assigned but not started.
            if (!GlobalControl.AUDIO_DISABLE_SFX)
                AudioHandler.audioSourcePlayer.Play();
        }
    }

    /// <summary>
    /// Stop playing a sound because the sound action was canceled.
    /// </summary>
    public virtual void StopSound()
    {
        // The player shares one audio source, so this stops whatever sound is currently playing on
        // it.
        AudioHandler.audioSourcePlayer.Stop();
    }
    
}

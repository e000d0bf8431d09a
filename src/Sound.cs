/*
 * Plays game sounds and controls music volume, keeping both mute flags in Saving. Each AudioSource
 * in _audioSources is picked by the integer value of an ESound member. The jump sound's pitch
 * rises with every jump and returns to its initial value on OnHit or Reset.
 */
using System;
using UnityEngine;

/// <summary>
/// OnDown plays the sound chosen in the inspector through the shared SoundController, so the SFX
/// mute applies.
/// </summary>
public class ButtonSound : MonoBehaviour
{
    [SerializeField]
    private SoundController.ESound _sound;

    private void OnDown()
    {
        MonoSingleton<SoundController>.Instance.Play(_sound);
    }

    private void OnUp()
    {
    }
}

public class SoundController : MonoSingleton<SoundController>
{
    public enum ESound
    {
        BasicButton = 0,
        Bounce = 1,
        Death = 2,
        Jump = 3,
        LockedCharacter = 4,
        MenuStart = 5,
        Mushroom = 6,
        NewCharacter = 7,
        NewRecord = 8,
        OpenDoor = 9,
        TopHit = 10,
        BottomHit = 11,
        BigButton = 12,
        Gift = 13,
        Reward = 14
    }

    /// <summary>
    /// Order must match the ESound values; for example, Reward (14) needs at least 15 sources.
    /// </summary>
    [SerializeField]
    private AudioSource[] _audioSources;
    [SerializeField]
    private AudioSource _musicSource;
    [SerializeField]
    private float _pitchStep;

    /// <summary>
    /// Captured once in Init, before any jump or mute changes them, as the values to restore.
    /// </summary>
    private static float _initialPitch;
    private static float _initialMusicVolume;

    private static bool _muteSFX;

    private static bool _muteMusic;

    private float JumpPitch
    {
        get { return _audioSources[(int)ESound.Jump].pitch; }
        set { _audioSources[(int)ESound.Jump].pitch = value; }
    }

    public bool MuteSFX
    {
        get { return _muteSFX; }
        set
        {
            _muteSFX = value;
            Saving.SetValue(Saving.MUTE_SFX, value ? 1 : 0);
        }
    }

    public bool MuteMusic
    {
        get { return _muteMusic; }
        // Takes effect at once, whereas MuteSFX only blocks later Play calls.
        set
        {
            _muteMusic = value;
            Saving.SetValue(Saving.MUTE_MUSIC, value ? 1 : 0);
            UpdateMusicVolume(_muteMusic);
        }
    }

    public override void Init()
    {
        base.Init();

        _initialPitch = JumpPitch;
        _initialMusicVolume = _musicSource.volume;

        // A stored 1 means muted; a missing key reads 0, so sound starts unmuted.
        _muteSFX = Saving.GetValue(Saving.MUTE_SFX) == 1;
        _muteMusic = Saving.GetValue(Saving.MUTE_MUSIC) == 1;

        UpdateMusicVolume(_muteMusic);
    }

    public void Play(ESound sound)
    {
        OnPlay(sound, delegate()
        {
            _audioSources[(int)sound].Play();
        });
    }

    /// <summary>
    /// The delay is lost when a jump overlaps a playing jump, because that path uses PlayOneShot.
    /// </summary>
    public void Play(ESound sound, float delay)
    {
        OnPlay(sound, delegate()
        {
            _audioSources[(int)sound].PlayDelayed(delay);
        });
    }

    private void OnPlay(ESound sound, Action action)
    {
        if (!MuteSFX && action != null)
        {
            if (sound == ESound.Jump)
            {
                AudioSource source = _audioSources[(int)sound];

                // If the jump sound is still playing, a one-shot is layered on top instead of
                // restarting the source.
                if (!source.isPlaying)
                {
                    action();
                }
                else
                {
                    source.PlayOneShot(source.clip);
                }

                // Example: with a start pitch of 1 and a step of 0.05, the third jump plays at 1.1
                // and leaves the pitch at 1.15.
                JumpPitch += _pitchStep;
            }
            else
            {
                action();
            }
        }
    }

    private void UpdateMusicVolume(bool mute)
    {
        _musicSource.volume = mute ? 0 : _initialMusicVolume;
    }

    public void OnHit()
    {
        JumpPitch = _initialPitch;
    }

    /// <summary>
    /// When music is not muted, true silences it and false restores its volume; when it is muted,
    /// nothing changes and the music stays silent.
    /// </summary>
    public void OnAds(bool state)
    {
        if (!MuteMusic)
        {
            UpdateMusicVolume(state);
        }
    }

    public void Reset()
    {
        JumpPitch = _initialPitch;
    }
}

/*
 * Drives one AudioSource as either background music or a sound effect, following the global
 * GameMaster.music and GameMaster.sfx switches. On enable it caches the source, applies start-up
 * settings and subscribes to GameController's music-toggle, sfx-toggle and game-over events; it
 * unsubscribes on disable. Music sources loop mainClip during game over and play the current
 * world's track otherwise. Effect sources play through PlayMusic, with an optional random clip and
 * pitch.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip mainClip;
    /// <summary>
    /// Music sources index this by ChangeWorld.change.worldIndex in StopAndStart, while PlayMusic
    /// uses entries 0 and 1; for effects it is the pool randVoice draws from.
    /// </summary>
    public List<AudioClip> clips;
    public bool music;
    public bool stopOnGameOver;
    public bool randVoice;
    public bool playOnAwake;
    [Header("Pitch")]
    public bool randPitch;
    [Range(0.0f, 3.0f)]
    public float minPitch;
    [Range(0.0f, 3.0f)]
    public float maxPitch;

    private AudioSource audioSrc;

    [Range(0f, 1f)]
    public float volume = 1f;

    /// <summary>
    /// A property so that Go tweens can animate it by name in OnGameOver.
    /// </summary>
    public float MainVolume
    {
        get { return audioSrc.volume; }
        set
        {
            audioSrc.volume = value;
        }
    }

    void OnEnable()
    {
        audioSrc = GetComponent<AudioSource>();


        OnStartSpawning();
        GameController.onMusicToggled += StopAndStart;
        GameController.onSFXToggled += SfxPlay;
        GameController.gameOverEvent += OnGameOver;
    }

    void OnDisable()
    {
        GameController.onMusicToggled -= StopAndStart;
        GameController.onSFXToggled -= SfxPlay;
        GameController.gameOverEvent -= OnGameOver;
    }

    private void OnStartSpawning()
    {

        // Clamps an inverted range so Random.Range gets min no greater than max; for example, 1.5
        // to 1.2 becomes 1.2 to 1.2.
        if (minPitch > maxPitch)
        {
            minPitch = maxPitch;
        }

        if (music)
        {
            StopAndStart();
        }
        if (playOnAwake)
        {
            PlayMusic();
        }

    }

    private void OnGameOver()
    {
        if (stopOnGameOver)
        {
            // Fades to silence over one second; only the next StopAndStart or PlayMusic sets the
            // volume back to volume.
            Go.to(this, 1f, new GoTweenConfig()
                .floatProp("MainVolume", 0f)
                .setEaseType(GoEaseType.Linear));
        }

    }

    public void StopAndStart()
    {
        if (music)
        {
            if (GameMaster.music)
            {
                if (GameController.gc.gameover)
                {
                    audioSrc.Stop();
                    audioSrc.volume = volume;
                    audioSrc.clip = mainClip;
                    audioSrc.loop = true;
                    audioSrc.Play();
                }
                else
                {
                    audioSrc.Stop();
                    audioSrc.volume = volume;
                    audioSrc.clip = clips[ChangeWorld.change.worldIndex];
                    audioSrc.loop = false;
                    audioSrc.Play();
                }
            }
            else if (!GameMaster.music && GameMaster.sfx)
            {
                if (GameController.gc.gameover)
                {
                    audioSrc.Stop();
                    audioSrc.volume = 0.05f;
                    audioSrc.clip = mainClip;
                    audioSrc.Play();
                }
                else
                {
                    audioSrc.Stop();
                }
            }
            else
            {
                audioSrc.Stop();
            }
        }
        else
        {
            // Effect sources react to the music toggle only by stopping when sfx is off.
            if (!GameMaster.sfx)
            {
                audioSrc.Stop();
            }
        }

    }

    /// <summary>
    /// Restarts only effect sources marked playOnAwake; other effect sources are stopped, even if
    /// one is mid-play.
    /// </summary>
    public void SfxPlay()
    {
        if (!music)
        {
            if (GameMaster.sfx && playOnAwake)
            {
                audioSrc.Play();
            }
            else
            {
                audioSrc.Stop();
            }
        }
    }


    public void PlayMusic()
    {
        if (randVoice)
        {
            // The integer Random.Range excludes the upper bound, so any index from 0 to Count-1
            // can come up; an empty list throws.
            int clipNum = Random.Range(0, clips.Count);
            audioSrc.clip = clips[clipNum];
        }
        if (randPitch)
        {
            float pit = Random.Range(minPitch, maxPitch);
            audioSrc.pitch = pit;

        }

        audioSrc.volume = volume;

        // For music sources, any clip picked above is replaced: clips[0] when music is on,
        // clips[1] otherwise, so at least two clips are needed.
        if (music)
        {
            if (GameMaster.music)
            {
                audioSrc.Stop();
                audioSrc.volume = volume;
                audioSrc.clip = clips[0];
                if (GameController.gc.gameover)
                {
                    audioSrc.loop = true;
                }
                else
                {
                    audioSrc.loop = false;
                }
                audioSrc.Play();
            }
            else
            {
                audioSrc.Stop();
                audioSrc.volume = volume;
                audioSrc.clip = clips[1];
                audioSrc.Play();
            }
        }
        else
        {
            if (GameMaster.sfx)
            {
                audioSrc.Play();
            }
            else
            {
                audioSrc.Stop();
            }
        }

    }
}

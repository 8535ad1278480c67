/*
 * Single place to trigger one-shot game sounds. Each method calls PlayMusic on the AudioManager of
 * its assigned GameObject, so mute settings and any random clip or pitch come from that
 * AudioManager. Other scripts reach these methods through the static al.
 */
using UnityEngine;

public class AudioLibrary : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last instance to wake wins; calls made before
    /// any Awake find it null.
    /// </summary>
    public static AudioLibrary al;

    public GameObject clickSound;
    public GameObject lifeSound;
    public GameObject starSound;
    public GameObject openCrateSound;
    public GameObject boomSound;
    public GameObject springBoingSound;
    public GameObject changeWorldSound;
    public GameObject engineStartSound;
    public GameObject engineEndSound;
    public GameObject flagSound;
    public GameObject keySound;
    public GameObject rewardPanelSound;
    public GameObject errorSound;
    public GameObject creditsSound;

    void Awake()
    {
        al = this;
    }

    /// <summary>
    /// Every sound GameObject must carry an AudioManager; GetComponent returns null otherwise, and
    /// the call throws.
    /// </summary>
    public void PlayLifeSound()
    {
        lifeSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void CreditsSound()
    {
        creditsSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void PlayStarSound()
    {
        starSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void PlayClickSound()
    {
        clickSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void PlayOpenCrateSound()
    {
        openCrateSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void BoomSound()
    {
        boomSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void SpringBoingSound()
    {
        springBoingSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void ChangeWorldSound()
    {
        changeWorldSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void EngineStartSound()
    {
        engineStartSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void EngineEndSound()
    {
        engineEndSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void FlagSound()
    {
        flagSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void KeySound()
    {
        keySound.GetComponent<AudioManager>().PlayMusic();
    }

    public void RewardPanelSound()
    {
        rewardPanelSound.GetComponent<AudioManager>().PlayMusic();
    }

    public void ErrorSound()
    {
        errorSound.GetComponent<AudioManager>().PlayMusic();
    }
}

/*
 * Wraps the Heyzap ad SDK: it starts the SDK, preloads a rewarded video, and shows interstitial
 * and rewarded ads on request. While GameController.gc reports game over, Update polls about once
 * a second for network reachability and rewarded-ad availability. The TestResult and IsAdReady
 * setters call GameController.gc.CheckAdIsReady only when the value actually changes. Each Show
 * method clears homePermission before showing an ad and registers a display listener that restores
 * permission and audio volume when the ad ends or fails.
 */
using Heyzap;
using UnityEngine;

public class AdvertisementScript : MonoBehaviour
{
    /// <summary>
    /// Shared instance; the first enabled copy claims it and is kept across scene loads, and any
    /// later copy destroys itself in OnEnable.
    /// </summary>
    public static AdvertisementScript adClass;

    private bool interstitialShow;
    private float checkTimer;
    private bool adIsReady;
    /// <summary>
    /// Seconds since the last availability poll, reset to zero after each check made during game
    /// over.
    /// </summary>
    private float timer;
    /// <summary>
    /// Starts true, so the network counts as reachable until the first poll says otherwise.
    /// </summary>
    private bool connectionTestResult = true;
    /// <summary>
    /// Reward the next completed rewarded video grants (0, 1 or 2, as handled in ShowRewardedAd),
    /// or -1 when no rewarded ad is pending.
    /// </summary>
    public int rewardType = -1;

    /// <summary>
    /// Last reachability result; assigning the current value does nothing, so a poll that finds no
    /// change does not call CheckAdIsReady.
    /// </summary>
    public bool TestResult
    {
        get { return connectionTestResult; }
        set
        {
            if (connectionTestResult != value)
            {
                connectionTestResult = value;

                GameController.gc.CheckAdIsReady();
            }
        }
    }

    /// <summary>
    /// Whether a rewarded video is loaded, copied from HZIncentivizedAd.IsAvailable; like
    /// TestResult, only a real change notifies GameController.
    /// </summary>
    public bool IsAdReady
    {
        get { return adIsReady; }
        set
        {
            if (adIsReady != value)
            {
                adIsReady = value;

                GameController.gc.CheckAdIsReady();
            }
        }
    }

    private void OnEnable()
    {
        if (adClass == null)
        {
            DontDestroyOnLoad(gameObject);
            adClass = this;
        }
        else if (adClass != this)
        {
            Destroy(gameObject);
        }
    }

    void Awake()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        // Preloads a rewarded video so that IsAvailable can be true by the time the player reaches
        // game over.
        HZIncentivizedAd.Fetch();
        
    }

    public virtual void Update()
    {
        timer += Time.deltaTime;

        // The timer keeps growing outside game over, so the first check runs on the first
        // game-over frame once more than a second has built up.
        if (GameController.gc.gameover && timer > 1f)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // With no network, IsAdReady keeps its old value; only TestResult changes.
                TestResult = false;
            }
            else
            {
                TestResult = true;

                IsAdReady = HZIncentivizedAd.IsAvailable();
            }

            timer = 0f;
        }
    }

    /// <summary>
    /// Does nothing when GameMaster.purchased is set; otherwise it needs a loaded interstitial and
    /// homePermission, which stays false while another ad is on screen.
    /// </summary>
    public void ShowInterstitial()
    {
        if (!GameMaster.purchased)
        {
            if (HZInterstitialAd.IsAvailable() && GameController.gc.homePermission)
            {
                // Records gameover at show time; only ads that started during game over may pause
                // or resume play. If the game is running again, 'show' and 'audio_starting' pause
                // it, and 'hide', 'failed' and 'audio_finished' call PauseTheGame again while it
                // is paused.
                var lastState = GameController.gc.gameover;
                // Blocks other ads and resets interstitialTimer (see ChangePermission) until the
                // listener hands permission back.
                ChangePermission(false);

                HZInterstitialAd.Show();

                // Built fresh on each call so it captures this call's lastState; SDK states not
                // checked here are ignored.
                HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag)
                {
                    if (adState.Equals("show"))
                    {
                        if (lastState)
                        {
                            if (!GameController.gc.gameover && !GameController.gc.pause)
                            {
                                GameController.gc.PauseTheGame(true, false);
                            }
                        }

                        // Mutes all game audio while the ad plays; 'hide', 'failed' and
                        // 'audio_finished' restore volume 1.
                        AudioListener.volume = 0f;
                    }
                    if (adState.Equals("hide"))
                    {
                        if (lastState)
                        {
                            if (!GameController.gc.gameover && GameController.gc.pause)
                            {
                                GameController.gc.PauseTheGame(true, false);
                            }
                        }

                        AudioListener.volume = 1f;

                        // Permission returns only once the ad is gone or has failed, so
                        // homePermission stays false for the whole display.
                        ChangePermission(true);
                    }
                    if (adState.Equals("failed"))
                    {
                        if (lastState)
                        {
                            if (!GameController.gc.gameover && GameController.gc.pause)
                            {
                                GameController.gc.PauseTheGame(true, false);
                            }
                        }

                        AudioListener.volume = 1f;

                        ChangePermission(true);
                    }
                    if (adState.Equals("audio_starting"))
                    {
                        if (lastState)
                        {
                            if (!GameController.gc.gameover && !GameController.gc.pause)
                            {
                                GameController.gc.PauseTheGame(true, false);
                            }
                        }

                        AudioListener.volume = 0f;
                    }
                    if (adState.Equals("audio_finished"))
                    {
                        if (lastState)
                        {
                            if (!GameController.gc.gameover && GameController.gc.pause)
                            {
                                GameController.gc.PauseTheGame(true, false);
                            }
                        }

                        AudioListener.volume = 1f;

                        ChangePermission(true);
                    }
                };

                HZInterstitialAd.SetDisplayListener(listener);
            }
        }
    }

    /// <summary>
    /// Acts only during game over. On completion every adNum of 0, 1 or 2 increments
    /// GameMaster.videoWatched: 0 also calls OnWatchVideo and saves, 1 calls
    /// KeySmithClass.ksc.OnClaimReward, and 2 calls ChangeCamera(false, true). Any other value
    /// grants nothing but still resets the ad state.
    /// </summary>
    public void ShowRewardedAd(int adNum)
    {
        if (GameController.gc.gameover)
        {
            if (HZIncentivizedAd.IsAvailable() && GameController.gc.homePermission)
            {
                // Kept in a field that the listener reads when the result arrives; every outcome
                // resets it to -1.
                rewardType = adNum;

                ChangePermission(false);

                // Muted before Show, whereas the interstitial waits for its 'show' state.
                AudioListener.volume = 0f;

                HZIncentivizedAd.Show();

                HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
                {
                    if (adState.Equals("incentivized_result_complete"))
                    {

                        switch (rewardType)
                        {
                            case 0:

                                GameController.gc.OnWatchVideo();

                                GameMaster.videoWatched++;

                                GameMaster.gameMaster.Save();

                                break;
                            case 1:

                                GameMaster.videoWatched++;

                                KeySmithClass.ksc.OnClaimReward();
                                break;
                            case 2:

                                GameMaster.videoWatched++;

                                GameController.gc.ChangeCamera(false, true);

                                break;

                        }

                        // Cleared after granting, so a repeated completion state falls through the
                        // switch and grants nothing more.
                        rewardType = -1;

                        AudioListener.volume = 1f;

                        // Marks the video as used until the next game-over poll reads
                        // HZIncentivizedAd.IsAvailable again.
                        IsAdReady = false;

                        ChangePermission(true);

                    }
                    if (adState.Equals("incentivized_result_incomplete"))
                    {
                        rewardType = -1;

                        AudioListener.volume = 1f;

                        IsAdReady = false;

                        ChangePermission(true);
                    }
                    if (adState.Equals("failed"))
                    {
                        rewardType = -1;

                        AudioListener.volume = 1f;

                        IsAdReady = false;

                        ChangePermission(true);
                    }
                };

                HZIncentivizedAd.SetDisplayListener(listener);

                // Saves right after Show, before the listener has granted anything; case 0 saves
                // again once its reward is given.
                GameMaster.gameMaster.Save();
            }
            else
            {

                // With no video loaded, or while another ad holds permission, the player hears an
                // error sound and gets the watch-later prompt instead.
                AudioLibrary.al.ErrorSound();
                WatchLaterHandler._Instance.ShowWatchLater();
            }
        }
    }

    /// <summary>
    /// Revoking permission also zeroes GameController.gc.interstitialTimer, so that timer restarts
    /// each time an ad opens.
    /// </summary>
    private void ChangePermission(bool per)
    {
        if (per)
        {
            GameController.gc.homePermission = true;
        }
        else
        {
            GameController.gc.homePermission = false;
            GameController.gc.interstitialTimer = 0f;
        }
    }

    public void ShowTest()
    {
        // Opens the SDK's mediation test suite.
        HeyzapAds.ShowMediationTestSuite();
    }
}

/*
 * Runs the main game loop for one scene: menu buttons, starting and ending a run, pausing, level
 * completion, settings toggles, keys, stars and the choice of ad, rate prompt or promo after each
 * game over. Most persistent state lives in static GameMaster fields, and changes are written with
 * GameMaster.gameMaster.Save(). A run starts with OnRestart, which hides the menu and calls
 * SpawnAgain. It ends in GameOverTrigger, which shows the menu again through ButtonSet. Completing
 * a world runs a chain of tween callbacks: CompleteGame, then AfterCompleteZeroRotCam,
 * AfterCharacterArrive and AfterAllComplete, which finally calls GameOverTrigger(false). The
 * static gc field gives other scripts access to this instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class GameController : MonoBehaviour
{
    public Vector2 spawnPosition = new Vector2(0, 6);
    /// <summary>
    /// Assigned in Awake, so other scripts can reach this controller from their own Start methods.
    /// </summary>
    public static GameController gc;
    public GameObject explodeParticle;
    public GameObject bloodParticle;
    public GameObject jumpParticle;
    public GameObject fireWorkParticle;
    public GameObject starParticle;
    public GameObject character;
    public GameObject completeLevelText;
    public List<Button> allButtons;
    public List<Button> defaultButtons;
    public Button startButton;
    public Button jackPotButton;
    public Button videoButton;
    public GameObject astro;
    public GameObject highScoreFlag;
    public GameObject fadeInPanel;
    public GameObject slidePanel;
    public Color startColor;
    public Color endColor;
    /// <summary>
    /// True between GameOverTrigger and the start of the spawn coroutine. It gates OnRestart,
    /// Escape handling and the app-resume pause.
    /// </summary>
    public bool gameover;
    public bool restartState;
    public int score;
    public GameObject gameName;
    public Text nextLifeText;
    public Text startText;
    public Text keyText;

    public bool canRotate;
    /// <summary>
    /// Set by CompleteGame to block repeated completion and to block pausing during the completion
    /// sequence. GameOverTrigger clears it.
    /// </summary>
    public bool completeStat;
    public Vector3 onCompletePosition;
    public bool pause;
    public GameObject mainMusicGO;
    public GameObject playerParticle;

    public GameObject pausePanel;
    [Header("Setting")]
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;
    public Sprite sfxOnSprite;
    public Sprite sfxOffSprite;
    public Button musicButton;
    public Button sfxButton;
    public Button settingButton;
    public bool isSetting;
    /// <summary>
    /// Resting anchored positions of the music and sfx buttons, captured in PreStart. The buttons
    /// tween back to these when the settings menu closes.
    /// </summary>
    private Vector2 musicDefaultPos;
    private Vector2 sfxDefaulPos;

    private bool isRateReady;
    private bool onRate;

    private bool worldIsCleared;

    public Camera mainCam;
    public Camera jackPotCam;


    public GameObject newNotification;
    public delegate void OnGameOver();
    /// <summary>
    /// Raised at the end of GameOverTrigger, after the menu buttons have started animating in.
    /// </summary>
    public static event OnGameOver gameOverEvent;

    public delegate void OnMusicToggle();
    public static event OnMusicToggle onMusicToggled;

    public delegate void OnSFXToggle();
    public static event OnSFXToggle onSFXToggled;

    /// <summary>
    /// Completed-level object passed to CompleteGame. Its first child is tweened and later hidden
    /// by the completion callbacks.
    /// </summary>
    private GameObject lastCompleteObject;
    private bool homePressed;
    /// <summary>
    /// Counts seconds in Update while homePressed is false and homePermission is true. It stops
    /// growing once homePressed is set at 5 seconds.
    /// </summary>
    public float interstitialTimer;
    public bool homePermission = true;
    public bool canMinimizeApp = true;

    private System.TimeSpan promoSecDelay;

    /// <summary>
    /// Counts how many times the rate popup was shown by this instance. GameOverTrigger only offers
    /// the rate popup while it is zero.
    /// </summary>
    private int ratePopShow;

    private void Awake()
    {
        gc = this;
        isSetting = false;
        // Start on the main camera. PreStart applies the same state again through ChangeCamera,
        // which also resets canMinimizeApp.
        mainCam.enabled = true;
        jackPotCam.enabled = false;


    }

    private void Start()
    {
        PreStart();

    }

    private void Update()
    {
        // During active play, Escape toggles pause with an interstitial. It is ignored during the
        // double-jump tutorial and the completion sequence.
        if (Input.GetKeyDown(KeyCode.Escape) && !gameover && !GameMaster.doubleJumpTutorial && !completeStat)
        {
            PauseTheGame(false, true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && canMinimizeApp && gameover)
        {
            QuitHandler._Instance.ShowQuit();
        }

        if (!homePressed && homePermission)
        {
            interstitialTimer += Time.deltaTime;
        }
        // Once 5 seconds have accumulated, homePressed latches true. Both the timer and this check
        // then stop.
        if(interstitialTimer >= 5f && !homePressed)
        {
            homePressed = true;
        }
    }

    private Vector2 pauseVelocity;
    public GameObject pauseBtn;
    /// <summary>
    /// Scene setup, called once from Start. The button positions must be read before
    /// SettingPositioning runs, because closing the settings tweens back to them. Every button is
    /// zeroed in scale so ButtonSet can pop the right ones in.
    /// </summary>
    void PreStart()
    {
        pause = false;
        ChangeCamera(true, false);
        // A count of 0 changes no keys. It only clamps the stored count, refreshes the key label
        // and the video button, and runs the key achievement check.
        GetKey(0);
        LifeManager.lm.StartCheck();
        musicDefaultPos = musicButton.GetComponent<RectTransform>().anchoredPosition;
        sfxDefaulPos = sfxButton.GetComponent<RectTransform>().anchoredPosition;
        SettingPositioning();
        CheckSlideToUnlock();

        startText.text = GameMaster.collectedStars.ToString();
        for (int i = 0; i < allButtons.Count; i++)
        {
            allButtons[i].transform.localScale = Vector2.zero;
        }
        ButtonSet();
        FadeIn();
    }

    void FadeIn()
    {
        fadeInPanel.SetActive(true);
        // Tweens the panel image color to endColor over one second, linearly. It starts from
        // whatever color the panel currently has.
        Go.to(fadeInPanel.GetComponent<Image>(), 1f, new GoTweenConfig().colorProp("color", endColor).setEaseType(GoEaseType.Linear));
    }

    public void NextLifeTextSetting(string next)
    {
        nextLifeText.text = next;
    }

    /// <summary>
    /// Adds count lives through LifeManager. On the game-over screen it also swaps the video button
    /// back to the start button.
    /// </summary>
    public void ReFuel(int count)
    {
        LifeManager.lm.LifeEditor(count);
        if (gameover)
        {
            ChangeVideoButton();
        }
    }

    /// <summary>
    /// Builds one SpriteState for both buttons. Each button keeps its own disabled and pressed
    /// sprites, while the highlighted sprite and the Image sprite are set to the on or off sprite
    /// matching the current GameMaster flag. The settings are saved afterwards.
    /// </summary>
    private void SetSettingSprites()
    {
        SpriteState spriteState = new SpriteState();
        if (GameMaster.music)
        {
            spriteState.disabledSprite = musicButton.spriteState.disabledSprite;
            spriteState.pressedSprite = musicButton.spriteState.pressedSprite;
            spriteState.highlightedSprite = musicOnSprite;
            musicButton.GetComponent<Image>().sprite = musicOnSprite;
            musicButton.spriteState = spriteState;
        }
        else
        {
            spriteState.disabledSprite = musicButton.spriteState.disabledSprite;
            spriteState.pressedSprite = musicButton.spriteState.pressedSprite;
            spriteState.highlightedSprite = musicOffSprite;
            musicButton.GetComponent<Image>().sprite = musicOffSprite;
            musicButton.spriteState = spriteState;
        }
        if (GameMaster.sfx)
        {
            spriteState.disabledSprite = sfxButton.spriteState.disabledSprite;
            spriteState.pressedSprite = sfxButton.spriteState.pressedSprite;
            spriteState.highlightedSprite = sfxOnSprite;
            sfxButton.GetComponent<Image>().sprite = sfxOnSprite;
            sfxButton.spriteState = spriteState;
        }
        else
        {
            spriteState.disabledSprite = sfxButton.spriteState.disabledSprite;
            spriteState.pressedSprite = sfxButton.spriteState.pressedSprite;
            spriteState.highlightedSprite = sfxOffSprite;
            sfxButton.GetComponent<Image>().sprite = sfxOffSprite;
            sfxButton.spriteState = spriteState;
        }

        GameMaster.gameMaster.Save();
    }

    /// <summary>
    /// Flips the persisted music flag, refreshes the button sprites (which also saves), then
    /// notifies listeners so they can react to the new value.
    /// </summary>
    public void MusicToggle()
    {
        GameMaster.music = !GameMaster.music;
        SetSettingSprites();
        if (onMusicToggled != null)
        {
            onMusicToggled();
        }
    }

    public void SFXToggle()
    {
        GameMaster.sfx = !GameMaster.sfx;
        SetSettingSprites();
        // Music listeners are also raised when music is off, and only when sfx listeners are
        // registered.
        if (onSFXToggled != null)
        {
            onSFXToggled();
            if (!GameMaster.music)
            {
                onMusicToggled();
            }
        }
    }

    /// <summary>
    /// Opening or closing the settings also closes the worlds side panel if it is open, so the two
    /// do not overlap.
    /// </summary>
    public void SettingToggle()
    {
        isSetting = !isSetting;
        if (WorldsSidePanelScript.wsp.openState)
        {
            WorldsSidePanelScript.wsp.ChangePosition(WorldsSidePanelScript.states.close, GoEaseType.BackIn);
        }
        SettingPositioning();
    }

    /// <summary>
    /// Both buttons are made interactable in either direction. Existing tweens on each
    /// RectTransform are killed first, so a quick second toggle starts from the current position
    /// instead of fighting the older tween. The sfx button follows 0.2 seconds after the music
    /// button.
    /// </summary>
    private void SettingPositioning()
    {
        musicButton.interactable = true;
        sfxButton.interactable = true;

        if (isSetting)
        {
            SetSettingSprites();
            Go.killAllTweensWithTarget(musicButton.gameObject.GetComponent<RectTransform>());
            Go.to(musicButton.gameObject.GetComponent<RectTransform>(), 0.5f, new GoTweenConfig().vector2Prop("anchoredPosition", Vector2.zero).scale(1f).setEaseType(GoEaseType.BackOut));
            Go.killAllTweensWithTarget(sfxButton.gameObject.GetComponent<RectTransform>());
            Go.to(sfxButton.gameObject.GetComponent<RectTransform>(), 0.5f, new GoTweenConfig().vector2Prop("anchoredPosition", Vector2.zero).scale(1f).setDelay(0.2f).setEaseType(GoEaseType.BackOut));
        }
        else
        {
            Go.killAllTweensWithTarget(musicButton.gameObject.GetComponent<RectTransform>());
            Go.to(musicButton.gameObject.GetComponent<RectTransform>(), 0.5f, new GoTweenConfig().vector2Prop("anchoredPosition", musicDefaultPos).scale(0f).setEaseType(GoEaseType.BackIn));
            Go.killAllTweensWithTarget(sfxButton.gameObject.GetComponent<RectTransform>());
            Go.to(sfxButton.gameObject.GetComponent<RectTransform>(), 0.5f, new GoTweenConfig().vector2Prop("anchoredPosition", sfxDefaulPos).scale(0f).setDelay(0.2f).setEaseType(GoEaseType.BackIn));
        }
    }


   

    /// <summary>
    /// Adds a star to the current world's count, capped at maxStar. The global counter only rises
    /// when the world count stays within the cap. Example: with maxStar 3 and collectedStar already
    /// 3, the count becomes 4, is clamped back to 3, and CollectedStarUp is skipped.
    /// </summary>
    public void StarUp()
    {
        GameMaster.worlds[ChangeWorld.change.worldIndex].collectedStar += 1;
        if (GameMaster.worlds[ChangeWorld.change.worldIndex].collectedStar > GameMaster.worlds[ChangeWorld.change.worldIndex].maxStar)
        {
            GameMaster.worlds[ChangeWorld.change.worldIndex].collectedStar = GameMaster.worlds[ChangeWorld.change.worldIndex].maxStar;
        }
        else
        {
            CollectedStarUp();
        }
        ChangeWorld.change.SetLevelStars();
    }

    /// <summary>
    /// Adds count to the global star total, refreshes its label, punches the label scale, plays the
    /// star sound and saves.
    /// </summary>
    public void CollectedStarUp(int count = 1)
    {
        GameMaster.collectedStars += count;
        startText.text = GameMaster.collectedStars.ToString();
        Go.to(startText.transform, 1f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.Punch));
        AudioLibrary.al.PlayStarSound();

        GameMaster.gameMaster.Save();
    }

    /// <summary>
    /// Adds inc to the run score and pushes it to the world's score text. OnRestart calls it with 0
    /// after zeroing score, to refresh the display.
    /// </summary>
    public void ScoreUpTrigger(int inc = 10)
    {
        score += inc;
        ChangeWorld.change.SetScoreText(score);
    }



    /// <summary>
    /// Ends a run. It closes the side panel, records the game-over count, runs the achievement
    /// checks, stops the character, restores music, closes the settings and shows the menu again.
    /// It then picks at most one of a rate popup, an interstitial or a promo, and saves. isBlooded
    /// is false when called from level completion, which skips the explosion and the high-score
    /// sound.
    /// </summary>
    public void GameOverTrigger(bool isBlooded = true)
    {
        WorldsSidePanelScript.wsp.ChangePosition(WorldsSidePanelScript.states.close, GoEaseType.BackOut);
        WorldsSidePanelScript.wsp.ResetAll();

        GameMaster.gameOverCount++;

        CheckSlideToUnlock();

        AchievementSystem.achSys.AchievementChecker();
        AchievementSystem.achSys.StarAchievementChecker();
        // The physics body is made non-kinematic again before the character object is deactivated.
        character.transform.GetChild(0).GetComponent<Rigidbody2D>().isKinematic = false;
        completeStat = false;
        gameover = true;
        CharacterMovement.cm.ResetJump(false);
        MusicManager.mm.SetMusic();
        // CheckMaxScore comes first in the condition, so lastScore and bestScore are updated even
        // when isBlooded is false.
        if(CheckMaxScore() && isBlooded){
            AudioLibrary.al.FlagSound();
        }

        CheckAdIsReady();

        isSetting = false;
        SettingPositioning();
        character.SetActive(false);
        if(isBlooded)
        {
            explodeParticle.SetActive(true);
            explodeParticle.GetComponent<BloodSpawner>().MakeBoom();
        }

        gameName.GetComponent<GameNameScript>().AnimateNameIn();

        ButtonSet();
        ShowPauseButton(false);
        if (gameOverEvent != null)
        {
            gameOverEvent();
        }

        MainCamPlayerFollower.mcpf.canFollow = false;
        MainCamPlayerFollower.mcpf.CameraPunch(0.2f, 1f, GoEaseType.BackOut);

        // The first matching branch wins. Example: with gamePlayed 20 and the game not yet rated,
        // the rate popup is shown the first time; once ratePopShow is nonzero, 20 % 4 == 0 shows
        // an interstitial instead. With gamePlayed 7, only the promo branch can run, and only
        // while promoCount is below promoMax.
        if(GameMaster.gamePlayed %5 == 0 && !GameMaster.rated && ratePopShow == 0)
        {
            ShowRateUsBtn();
        }
        else if (GameMaster.gamePlayed % 4 == 0 )
        {
           
            AdvertisementScript.adClass.ShowInterstitial();
            
            // The interstitial branch also resets dieCycle to 0.
            GameMaster.dieCycle = 0;
        }
        else if(GameMaster.promoCount < GameMaster.promoMax)
        {

            // If the promo SDK has not finished initializing, this game over starts it instead of
            // showing a promo.
            if (AlvaRaSDK._Instance.initialized)
            {
                AlvaRaSDK._Instance.ShowPromo();
            }
            else
            {
                AlvaRaSDK._Instance.OnStart();
            }


        }

        GameMaster.gameMaster.Save();
    }


    /// <summary>
    /// Starts the completion sequence when the character reaches a level end. The completeStat
    /// guard makes repeated calls do nothing until GameOverTrigger clears the flag. The camera
    /// rotates to zero z over 2 seconds, and its tween callback continues the chain.
    /// </summary>
    public void CompleteGame(GameObject go)
    {
        if (!completeStat)
        {
            lastCompleteObject = go;
            completeStat = true;
            canRotate = false;
            character.SetActive(false);
            bloodParticle.GetComponent<ParticleSystem>().Stop();
            // The target x and y angles are read from this controller's own transform, not from
            // the camera's.
            Go.to(mainCam.transform, 2f, new GoTweenConfig().localRotation(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0), false).onComplete(AfterCompleteZeroRotCam).setEaseType(GoEaseType.BackInOut));
            completeLevelText.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Second step of the chain. The camera moves to onCompletePosition while the completed
    /// object's first child drops to a local y of minus onCompletePosition.y minus 5 (for a y of
    /// 10, that is -15), after a 1 second delay. The localized "world name / conquered" text pops
    /// in after 2 seconds, colored by world index.
    /// </summary>
    private void AfterCompleteZeroRotCam(object obj)
    {
        MainCamPlayerFollower.mcpf.GoToPosition(onCompletePosition, 1.2f);
        AudioLibrary.al.EngineEndSound();
        jumpParticle.GetComponent<ParticleSystem>().Play();
        Go.to(lastCompleteObject.transform.GetChild(0).transform, 2f,
                                  new GoTweenConfig().setDelay(1).setEaseType(GoEaseType.CubicIn).onComplete(AfterCharacterArrive).localPosition(new Vector3(0, -onCompletePosition.y - 5, 0), false));

        completeLevelText.GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(GameMaster.worlds[ChangeWorld.change.worldIndex].name) + "\n" + LanguageManager.Instance.GetTextValue("conquered");
        completeLevelText.GetComponent<TextMesh>().color = BackgroundChanger.bc.textcolors[ChangeWorld.change.worldIndex];
        Go.to(completeLevelText.transform, 0.2f, new GoTweenConfig().setDelay(2).scale(new Vector3(0.064f, 0.064f, 0.064f)).setEaseType(GoEaseType.BackOut));
    }

    /// <summary>
    /// Third step, run when the drop tween finishes. It marks the world complete, clears obstacles,
    /// hides the dropped child and plays the fireworks. After 3 seconds the camera parent tweens
    /// back to (0, 0, -10), and that tween calls AfterAllComplete.
    /// </summary>
    private void AfterCharacterArrive(object obj)
    {
        ChangeWorld.change.WorldComplete();
        SpawnObstacles.sobs.DestroyActiveObstacles();
        lastCompleteObject.transform.GetChild(0).gameObject.SetActive(false);
        AudioLibrary.al.BoomSound();
        fireWorkParticle.GetComponent<ParticleSystem>().Play(true);
        Go.to(mainCam.transform.parent, 1.5f, new GoTweenConfig().localPosition(new Vector3(0, 0, -10), false)
                                           .setDelay(3).setEaseType(GoEaseType.BackInOut).onComplete(AfterAllComplete));
        Go.to(completeLevelText.transform, 1f, new GoTweenConfig().scale(0.085f).setEaseType(GoEaseType.Punch));
    }

    /// <summary>
    /// Final step. It grants one life, shows the daily reward, plays the flag sound if keys are at
    /// their maximum, clears the completion text and reuses the normal game-over path without
    /// blood.
    /// </summary>
    private void AfterAllComplete(object obj)
    {
        LifeManager.lm.LifeEditor(1);
        highScoreFlag.SetActive(true);
        DailyReward.dr.ShowReward(1);
        if (GameMaster.collectedKeys == GameMaster.maxCollectedKey)
        {
            AudioLibrary.al.FlagSound();
        }
        completeLevelText.GetComponent<TextMesh>().text = string.Empty;
        GameOverTrigger(false);
    }

    /// <summary>
    /// Pops the default buttons in with staggered delays (0.05 seconds for the first, 0.10 for the
    /// second, and so on). It then shows the start button if any lives remain, or the video button
    /// otherwise, and zeroes the scale of the other one.
    /// </summary>
    private void ButtonSet()
    {
        for (int i = 0; i < defaultButtons.Count; i++)
        {
            defaultButtons[i].interactable = true;
            Go.to(defaultButtons[i].transform, 0.5f, new GoTweenConfig().scale(1f).setDelay((i + 1) * 0.05f).setEaseType(GoEaseType.BackOut));
        }

        if (GameMaster.life != 0)
        {
            ChangeWorld.change.CheckStartButton();
            Go.to(startButton.transform, 0.5f, new GoTweenConfig().scale(1f).setDelay(0.05f).setEaseType(GoEaseType.BackOut));
            videoButton.transform.localScale = Vector2.zero;
        }
        else
        {
            videoButton.interactable = true;
            Go.to(videoButton.transform, 0.5f, new GoTweenConfig().scale(1f).setDelay(0.05f).setEaseType(GoEaseType.BackOut));
            startButton.transform.localScale = Vector2.zero;
        }
    }

    /// <summary>
    /// Only acts on the game-over screen and only for an open world. The played count rises before
    /// the attempt is recorded, and obstacles are cleared before SetLevel builds the new ones. The
    /// menu buttons then shrink with staggered delays, the first one immediately.
    /// </summary>
    public void OnRestart()
    {
        if (gameover && ChangeWorld.change.IsWorldOpen())
        {
            GameMaster.firstTimePlay = false;
            AudioListener.volume = 1;
             ShowPauseButton(true);
            if (slidePanel.activeInHierarchy)
            {
                slidePanel.GetComponent<SlideToNextWorld>().PanelAnimatedOut();
            }

            GameMaster.gamePlayed += 1;
            
            ChangeWorld.change.AddAttemptToWorld();
            SpawnObstacles.sobs.DestroyActiveObstacles();

            score = 0;
            ScoreUpTrigger(0);
            ChangeWorld.change.SetBestScoreText(false);
            explodeParticle.GetComponent<BloodSpawner>().OnRestart();
            SpawnObstacles.sobs.SetLevel();

            for (int i = 0; i < allButtons.Count; i++)
            {
                Go.killAllTweensWithTarget(allButtons[i].transform);
                allButtons[i].interactable = false;
                Go.to(allButtons[i].transform, 0.5f, new GoTweenConfig().scale(0f).setDelay(i * 0.05f).setEaseType(GoEaseType.BackIn));
            }
            WorldsSidePanelScript.wsp.ChangePosition(WorldsSidePanelScript.states.play, GoEaseType.BackIn);

            highScoreFlag.GetComponent<HighScoreFlag>().RemoveFlag();

            gameName.GetComponent<GameNameScript>().AnimateNameOut();

            // Spawning runs as a coroutine, and it clears gameover before its first possible wait.
            SpawnAgain();

            if (astro.activeInHierarchy)
            {
                AstroManager.am.FireTheEngine(ChangeWorld.change.worldIndex);
            }

            GameMaster.worlds[ChangeWorld.change.worldIndex].isPlayed = true;

            MusicManager.mm.SetMusic();
        }
    }

    /// <summary>
    /// Clears the current world's obstacles, the blood effect and the high-score flag when the
    /// player switches worlds.
    /// </summary>
    public void OnChangeWorld()
    {
        SpawnObstacles.sobs.DestroyActiveObstacles();
        AudioLibrary.al.ChangeWorldSound();
        explodeParticle.GetComponent<BloodSpawner>().OnRestart();
        highScoreFlag.GetComponent<HighScoreFlag>().RemoveFlag();
    }

    /// <summary>
    /// Like ButtonSet, but without the staggered delays and without zeroing the unused start or
    /// video button. It also tries the rate popup.
    /// </summary>
    public void OnGameLoaded()
    {
        for (int i = 0; i < defaultButtons.Count; i++)
        {
            defaultButtons[i].interactable = true;
            Go.to(defaultButtons[i].transform, 0.5f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
        }
        ShowRateUsBtn();
        if (GameMaster.life != 0)
        {
            ChangeWorld.change.CheckStartButton();
            Go.to(startButton.transform, 0.5f, new GoTweenConfig().scale(1f).setDelay(0.05f).setEaseType(GoEaseType.BackOut));

        }
        else
        {
            videoButton.interactable = true;
            Go.to(videoButton.transform, 0.5f, new GoTweenConfig().scale(1f).setDelay(0.05f).setEaseType(GoEaseType.BackOut));

        }


    }

    public void SpawnAgain()
    {
        StartCoroutine(AfterSpawnCalled());
    }


    /// <summary>
    /// Clears gameover and enables rotation right away. If AstroManager reports a flight, the spawn
    /// waits one second. It then places the character's first child at spawnPosition, activates it
    /// and spends one life through LifeEditor(-1).
    /// </summary>
    IEnumerator AfterSpawnCalled()
    {
        gameover = false;
        canRotate = true;
        if (AstroManager.am.IsFlied())
        {
            yield return new WaitForSeconds(1f);
        }
        CharacterCustomControl.ccc.PrepairCharacter();
        character.transform.GetChild(0).localPosition = spawnPosition;
        character.SetActive(true);
        character.transform.GetChild(0).GetComponent<CharacterMovement>().ResetJump(false);
        LifeManager.lm.LifeEditor(-1);
        ChangeWorld.change.OnStartGame();
    }



    /// <summary>
    /// Stores the run score as the world's lastScore. When that beats bestScore, it records the new
    /// best, shows the best-score text and the flag, saves, and returns true. A tie returns false.
    /// </summary>
    public bool CheckMaxScore()
    {
        GameMaster.worlds[ChangeWorld.change.worldIndex].lastScore = score;
        if (GameMaster.worlds[ChangeWorld.change.worldIndex].lastScore > GameMaster.worlds[ChangeWorld.change.worldIndex].bestScore)
        {
            GameMaster.worlds[ChangeWorld.change.worldIndex].bestScore = GameMaster.worlds[ChangeWorld.change.worldIndex].lastScore;
            ChangeWorld.change.SetBestScoreText(true);
            highScoreFlag.SetActive(true);
            GameMaster.gameMaster.Save();
            return true;
        }
        return false;
    }


    /// <summary>
    /// Disables the button to prevent double use, then adds maxLife lives through ReFuel.
    /// </summary>
    public void OnWatchVideo()
    {
        videoButton.interactable = false;
        ReFuel(GameMaster.maxLife);
    }
    /// <summary>
    /// The video button has three children, and exactly one of them is shown. Child 0 appears when
    /// TestResult is true and an ad is ready, child 1 when TestResult is true and no ad is ready,
    /// and child 2 when TestResult is false. The button is interactable in every case.
    /// </summary>
    public void CheckAdIsReady()
    {
        if (AdvertisementScript.adClass.TestResult)
        {
            VideoButtonTextScale(videoButton.transform.GetChild(2).gameObject, false);
            if (AdvertisementScript.adClass.IsAdReady)
            {
                VideoButtonTextScale(videoButton.transform.GetChild(0).gameObject, true);
                VideoButtonTextScale(videoButton.transform.GetChild(1).gameObject, false);
                videoButton.interactable = true;
            }
            else
            {
                VideoButtonTextScale(videoButton.transform.GetChild(0).gameObject, false);
                VideoButtonTextScale(videoButton.transform.GetChild(1).gameObject, true);
                videoButton.interactable = true;
            }
        }
        else
        {
            videoButton.interactable = true;
            VideoButtonTextScale(videoButton.transform.GetChild(0).gameObject, false);
            VideoButtonTextScale(videoButton.transform.GetChild(1).gameObject, false);
            VideoButtonTextScale(videoButton.transform.GetChild(2).gameObject, true);
        }
    }

    /// <summary>
    /// Hiding also zeroes the scale, so the next show animates the child up from nothing.
    /// </summary>
    private void VideoButtonTextScale(GameObject go, bool state)
    {
        if (state)
        {

            go.SetActive(state);
            Go.to(go.transform, 0.5f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
        }
        else
        {
            go.SetActive(state);
            go.transform.localScale = Vector2.zero;
        }

    }

    /// <summary>
    /// Shows the start button after a 0.4 second delay while the video button shrinks away.
    /// </summary>
    public void ChangeVideoButton()
    {
        ChangeWorld.change.CheckStartButton();
        Go.to(startButton.transform, 0.5f, new GoTweenConfig().scale(1f).setDelay(0.4f).setEaseType(GoEaseType.BackOut));
        Go.to(videoButton.transform, 0.5f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn));
    }

    /// <summary>
    /// Only shows the popup when the game is unrated and an ad is ready. Each showing increments
    /// ratePopShow.
    /// </summary>
    void ShowRateUsBtn()
    {

        if (!GameMaster.rated && AdvertisementScript.adClass.IsAdReady)
        {


            RateUsHandler._Instance.ShowRatePopUp();
            ratePopShow++;
        }

    }

    public void RateButtonClicked()
    {

        // Marks a pending rating, so the reward in OnApplicationFocus is granted when focus
        // returns from the store page.
        onRate = true;

        OpenSite("https://play.google.com/store/apps/details?id=com.example.lb");
       

    }

    public void LikeButtonClicked()
    {

        // Chooses between two social pages by system language.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            
           OpenSite("https://weibo.com/exampleofficial?topnav=1&wvr=6&topsug=1");

        }
        else
        {
           OpenSite("https://www.facebook.com/ExampleGamesWorld/");


        }
      


    }

    /// <summary>
    /// When focus returns after the rate button, the pending flag is cleared first. The rating
    /// reward (character achievement, sound, notification, closing the popup) is granted once,
    /// guarded by the persisted rated flag.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (onRate)
        {


            if (hasFocus && onRate == true)
            {
                onRate = false;

                if (!GameMaster.rated)
                {
                    AchievementSystem.achSys.CharacterAchievement(FriendNameEnum.Friends.maxx.ToString());
                    AudioLibrary.al.CreditsSound();
                    GameMaster.rated = true;
                    
                    ShowNewNotification(true);
                    RateUsHandler._Instance.CloseRatePopUp();
                    GameMaster.gameMaster.Save();
                }

            }
            
        }

        
        
    }

    
    public void ShowNewNotification(bool open)
    {
        if (open)
        {
            newNotification.SetActive(true);
        }
        else
        {
            // Closing goes through the notification's own component instead of deactivating the
            // object here.
            newNotification.GetComponent<FriendZoneNewNotification>().RemoveNotif();
        }
    }

    public void OpenSite(string site)
    {
        Application.OpenURL(site);
    }

    /// <summary>
    /// The star's grandparent holds the EnemyClass. Its objIndex selects the flag to clear in the
    /// current world's star array, before the particle is moved to vec and played.
    /// </summary>
    public void OnGetStar(Vector2 vec, GameObject go)
    {
        int goIndex = go.transform.parent.parent.GetComponent<EnemyClass>().objIndex;
        GameMaster.worldsStar[ChangeWorld.change.worldIndex][goIndex] = false;
        starParticle.transform.position = vec;
        starParticle.GetComponent<ParticleSystem>().Play();
        StarUp();
    }

    /// <summary>
    /// Enabling the jackpot camera disables the game-over quit prompt. If both or neither camera is
    /// requested, the main camera is forced on and the jackpot camera off.
    /// </summary>
    public void ChangeCamera(bool main, bool jack)
    {
        if (jack)
        {
            canMinimizeApp = false;
        }
        else
        {
            canMinimizeApp = true;
        }
        mainCam.enabled = main;
        jackPotCam.enabled = jack;
        mainCam.gameObject.SetActive(main);
        jackPotCam.gameObject.SetActive(jack);

        if (!main && !jack || main && jack)
        {
            mainCam.enabled = true;
            jackPotCam.enabled = false;
            mainCam.gameObject.SetActive(true);
            jackPotCam.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pause entry point for UI and other scripts. It is ignored during the double-jump tutorial
    /// and the completion sequence.
    /// </summary>
    public void InGamePause(bool withInterstitial)
    {
        if (!GameMaster.doubleJumpTutorial && !completeStat)
        {
            PauseTheGame(false, withInterstitial);
        }
    }

    /// <summary>
    /// Kills pending tweens on the pause button so a show followed quickly by a hide cannot end
    /// with the wrong scale. Showing waits one second.
    /// </summary>
    private void ShowPauseButton(bool show)
    {
        if (show)
        {
            pauseBtn.GetComponent<Button>().interactable = true;
            Go.killAllTweensWithTarget(pauseBtn.transform);
            Go.to(pauseBtn.transform, 0.5f, new GoTweenConfig().scale(1f).setDelay(1).setEaseType(GoEaseType.BackOut));
        }
        else
        {
            pauseBtn.GetComponent<Button>().interactable = false;
            Go.killAllTweensWithTarget(pauseBtn.transform);
            Go.to(pauseBtn.transform, 0.5f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn));
        }
    }

    /// <summary>
    /// Each call toggles the pause state. Pausing stops the music and player particles, stores the
    /// body velocity, and makes the body Static to freeze it. The tutorial flag only skips the
    /// pause panel. Resuming hides the panel, restarts music if enabled, makes the body Dynamic and
    /// then restores the stored velocity.
    /// </summary>
    public void PauseTheGame(bool tutorial,bool showInter)
    {
        pause = !pause;
        if (pause)
        {
            
            if (!tutorial)
            {
                pausePanel.SetActive(true);
            }
            if (showInter)
            {
                AdvertisementScript.adClass.ShowInterstitial();
            }
            mainMusicGO.GetComponent<AudioSource>().Pause();
            playerParticle.GetComponent<ParticleSystem>().Pause();
            // The velocity is read before the body type changes, so it can be restored on resume.
            pauseVelocity = character.transform.GetChild(0).GetComponent<Rigidbody2D>().velocity;
            character.transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
        else
        {
            pausePanel.SetActive(false);
            if (GameMaster.music)
            {
                mainMusicGO.GetComponent<AudioSource>().Play();
            }
            playerParticle.GetComponent<ParticleSystem>().Play();
            character.transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            character.transform.GetChild(0).GetComponent<Rigidbody2D>().velocity = pauseVelocity;
        }
    }

    /// <summary>
    /// Shows the slide-to-unlock panel once play has started outside the tutorial and the slide has
    /// not been done. When the slide is done and the panel is still visible, the panel is animated
    /// out and the state saved.
    /// </summary>
    public void CheckSlideToUnlock()
    {
        if (!GameMaster.isSlideYet && !GameMaster.firstTimePlay && !GameMaster.doubleJumpTutorial)
        {
            slidePanel.SetActive(true);
        }
        else if (GameMaster.isSlideYet && slidePanel.activeInHierarchy)
        {
            slidePanel.GetComponent<SlideToNextWorld>().PanelAnimatedOut();
            GameMaster.gameMaster.Save();
        }

    }

    /// <summary>
    /// Positive counts add keys only below the maximum, and negative counts remove keys only above
    /// zero. The result is then clamped to 0..maxCollectedKey. Example: with a maximum of 5 and 4
    /// keys, GetKey(3) gives 7, clamped to 5, and the label shows MAX.
    /// </summary>
    public void GetKey(int count = 1)
    {
       
        if(count > 0 && GameMaster.collectedKeys < GameMaster.maxCollectedKey)// Artir
        {
            GameMaster.collectedKeys += count;
            Go.to(keyText.transform, 1f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.Punch));
            if (count > 0)
            {
                AudioLibrary.al.KeySound();
            }
            GameMaster.gameMaster.Save();
        }
        else if(count < 0 && GameMaster.collectedKeys > 0)//Azalt
        {
            GameMaster.collectedKeys += count;
            Go.to(keyText.transform, 1f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.Punch));
            GameMaster.gameMaster.Save();
        }

        CheckAdIsReady();
        
        if(GameMaster.collectedKeys > GameMaster.maxCollectedKey)
        {
            GameMaster.collectedKeys = GameMaster.maxCollectedKey;
        }
        else if(GameMaster.collectedKeys <= 0)
        {
            GameMaster.collectedKeys = 0;
        }

        if(GameMaster.collectedKeys == GameMaster.maxCollectedKey)
        {
            keyText.text = "MAX";
        }
        else
        {
            keyText.text = GameMaster.collectedKeys.ToString();
        }
       
        AchievementSystem.achSys.KeyAchievementChecker();
       
    }

    /// <summary>
    /// On returning to the app during active play, the game is paused automatically. On returning
    /// to the game-over screen, daily key rewards are checked.
    /// </summary>
    void OnApplicationPause(bool pauseStat)
    {
        if(!pauseStat && !pause && !gameover && !completeStat)
        {
            PauseTheGame(false, false);
        }

        if (gameover && !pauseStat)
        {
            DailyReward.dr.CheckForKey();
        }
    }

}

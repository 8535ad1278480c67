/*
 * Drives the world-selection globe on the menu. Arrow keys or a horizontal swipe step worldIndex
 * through the worlds, spin the globe, swap its material and tint, and refresh the score, lock or
 * coming-soon panel. A change runs as a chain of tween callbacks: SwipeLeft or SwipeRight, then
 * AfterLeft or AfterRight at mid-spin, then AtLast. The onChange flag stays true across that whole
 * chain, so no second swipe can start and the start button stays disabled. The unlock rule
 * (collected stars against the world's needed stars, with coming-soon worlds never open) is
 * written out in WorldStarCheck, AfterSetWorld and SetMaterialColor, so a change to it belongs in
 * all three. Other scripts reach this instance through the static change field set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeWorld : MonoBehaviour {

    /// <summary>
    /// Single instance reached by other scripts; assigned in Awake.
    /// </summary>
    public static ChangeWorld change;
    /// <summary>
    /// The globe's Euler angles, captured when a swipe starts; the mid-spin and final tween targets
    /// are computed from them, so the spin ends 360 degrees from where it began.
    /// </summary>
    float x, y, z;
    /// <summary>
    /// One material per world, indexed by worldIndex; its Count also sets the wrap-around range in
    /// WorldIndexCheck.
    /// </summary>
    public List<Material> mats = new List<Material>();

    /// <summary>
    /// Touch start and latest positions in screen pixels; only their x difference is compared
    /// against measure.
    /// </summary>
    private Vector2 fp;
    private Vector2 lp;
    /// <summary>
    /// Minimum horizontal finger travel, in pixels, for a release to count as a swipe.
    /// </summary>
    public float measure = 80;

    public int worldIndex;
    /// <summary>
    /// True from the start of a swipe until AtLast runs; it blocks new swipes in Update and keeps
    /// the start button off.
    /// </summary>
    public bool onChange;

    public Text scoreText;
    public Text maxScoreText;
    public Text lockText;
    public Text levelStarsText;
    public GameObject scorePanel;
    public GameObject lockPanel;
    public GameObject underConstructionPanel;
    public GameObject worldPanel;
    public GameObject world;

    void Awake()
    {
        change = this;
    }

    // Use this for initialization
    void Start ()
    {
        // Starts on the world that OnStartGame last stored in GameMaster.
        worldIndex = GameMaster.worldIndex;

        GetComponent<Renderer>().material = mats[worldIndex];

        CheckStartButton();
        SetWorldPanels();

        AstroManager.am.ChangeShip(worldIndex);

        world.GetComponent<CharacterRotation>().speed = GameMaster.worlds[worldIndex].rotSpeed;
    }

    float xAcc;

    public Color lockColor;
    void Update()
    {
        // Eases the texture offset toward a tenth of the device tilt, so tilting slowly pans the
        // globe's texture sideways.
        xAcc = Mathf.Lerp(xAcc, Input.acceleration.x / 10, Time.deltaTime);
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(xAcc, GetComponent<Renderer>().material.mainTextureOffset.y);
		
        // Swiping is allowed only on the menu (game over), when no change is running, no restart
        // is in progress, the main camera is active and none of the reward, credits, store or key
        // smith overlays is open.
        if(GameController.gc.gameover && !onChange && !GameController.gc.restartState && GameController.gc.mainCam.isActiveAndEnabled
           && !DailyReward.dr.isRewardShown && !CreditsHandler.ch.creditShown && !StoreHandler.sh.storeShown && !KeySmithClass.ksc.isKeySmithShown)
        {
            // For keyboard controler
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                CreditsHandler.ch.Interactable(false);
                GameMaster.isSlideYet = true;
                SwipeLeft();
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                CreditsHandler.ch.Interactable(false);
                GameMaster.isSlideYet = true;
                SwipeRight();
            }


            // For touch control
            if (Input.touchCount > 0)
            {
                Touch t = Input.GetTouch(0);
                // When player first touch the screen
                if (t.phase == TouchPhase.Began)
                {
                    fp = t.position;
                    lp = t.position;
                }
                // When player holding first touch
                if (t.phase == TouchPhase.Moved)
                {
                    lp = t.position;
                }
                // Whem player release touch
                if (t.phase == TouchPhase.Ended)
                {
                    // fp.x - lp.x is negative when the finger moved right; for example fp.x 100
                    // and lp.x 250 give -150, which is below -80, so a rightward drag longer than
                    // measure calls SwipeLeft and lowers the index. Shorter drags do nothing.
                    if (fp.x - lp.x < -measure)
                    {
                        CreditsHandler.ch.Interactable(false);
                        GameMaster.isSlideYet = true;
                        SwipeLeft();
                    }
                    else if (fp.x - lp.x > measure)
                    {
                        CreditsHandler.ch.Interactable(false);
                        GameMaster.isSlideYet = true;
                        SwipeRight();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Wraps the index at both ends: with five materials, -1 becomes 4 and 5 becomes 0.
    /// </summary>
    void WorldIndexCheck(int index)
    {
        if(index < 0)
        {
            worldIndex = mats.Count - 1;
        }
        else if(index >= mats.Count)
        {
            worldIndex = 0;
        }
        else
        {
            worldIndex = index;
        }
    }

    public void SwipeLeft()
    {
        // Set first so Update ignores further input and CheckStartButton keeps the start button
        // disabled until AtLast.
        onChange = true;

        GameController.gc.OnChangeWorld();
        WorldIndexCheck(worldIndex - 1);


        CheckStartButton();
        SetWorldPanels();
        AstroManager.am.ChangeShip(worldIndex);

        CheckStartButton();

        BackgroundChanger.bc.ChangeBackgrounds();

		// Saved into fields because AfterLeft computes its target from these starting angles.
		x = transform.localEulerAngles.x;
		y = transform.localEulerAngles.y;
		z = transform.localEulerAngles.z;

        // WorldRotation3D is turned off during the spin and back on in AtLast; killing earlier
        // tweens keeps a leftover spin from fighting this one.
        GetComponent<WorldRotation3D>().enabled = false;
        Go.killAllTweensWithTarget(transform);
		// First half of the spin: 190 degrees in 0.4 s with a BackIn ease; AfterLeft swaps the
		// material while the globe is turned away.
		Go.to(transform, 0.4f, new GoTweenConfig().localEulerAngles(new Vector3(x, y - 190, z)).onComplete(AfterLeft).setEaseType(GoEaseType.BackIn));

        ResetWorldRotation();

        GameController.gc.CheckSlideToUnlock();
        WorldsSidePanelScript.wsp.ResetAll();
    }

	/// <summary>
	/// Applies the new world's material and tint, then finishes the turn to a full 360 degrees from
	/// the start over one second.
	/// </summary>
	void AfterLeft(object obj)
    {
        GetComponent<Renderer>().material = mats[worldIndex];
        SetMaterialColor();

        Go.to(transform, 1f, new GoTweenConfig().localEulerAngles(new Vector3(x, y - 360, z)).onComplete(AtLast).setEaseType(GoEaseType.BackOut));
    }

    public void SwipeRight()
    {
        onChange = true;

        GameController.gc.OnChangeWorld();
        WorldIndexCheck(worldIndex + 1);

        SetWorldPanels();
        AstroManager.am.ChangeShip(worldIndex);

        CheckStartButton();

        BackgroundChanger.bc.ChangeBackgrounds();

        x = transform.localEulerAngles.x;
        y = transform.localEulerAngles.y;
        z = transform.localEulerAngles.z;

        GetComponent<WorldRotation3D>().enabled = false;
        Go.killAllTweensWithTarget(transform);
        // Mirrors SwipeLeft with positive angles, so the globe turns the other way.
        Go.to(transform, 0.4f, new GoTweenConfig().localEulerAngles(new Vector3(x, y + 190, z)).onComplete(AfterRight).setEaseType(GoEaseType.BackIn));

        ResetWorldRotation();

        GameController.gc.CheckSlideToUnlock();
        WorldsSidePanelScript.wsp.ResetAll();
    }

    /// <summary>
    /// Same as AfterLeft, finishing at +360 degrees.
    /// </summary>
    void AfterRight(object obj)
    {
        GetComponent<Renderer>().material = mats[worldIndex];
        SetMaterialColor();

        Go.to(transform, 1f, new GoTweenConfig().localEulerAngles(new Vector3(x, y + 360, z)).onComplete(AtLast).setEaseType(GoEaseType.BackOut));
    }

    /// <summary>
    /// Ends the change by restoring the world's rotation speed, clearing onChange and re-enabling
    /// globe rotation; CheckStartButton runs after onChange is cleared, so an open world's start
    /// button turns back on.
    /// </summary>
    void AtLast(object obj)
    {
        world.GetComponent<CharacterRotation>().speed = GameMaster.worlds[worldIndex].rotSpeed;
        onChange = false;
        GetComponent<WorldRotation3D>().enabled = true;

        CheckStartButton();
        CreditsHandler.ch.Interactable(true);
    }

    #region WORLD INFO SECTION

    /// <summary>
    /// Start is enabled only when the world is open and no change is running.
    /// </summary>
    public void CheckStartButton()
    {
        if (WorldStarCheck())
        {
            if (onChange)
            {
                GameController.gc.startButton.interactable = false;
            }
            else
            {
                GameController.gc.startButton.interactable = true;
            }
        }
        else
        {
            GameController.gc.startButton.interactable = false;
        }
    }

    /// <summary>
    /// Coming-soon worlds are never open; otherwise the world opens once total collected stars
    /// reach its requirement, e.g. 30 collected against 30 needed is open.
    /// </summary>
    public bool WorldStarCheck()
    {
        if (GameMaster.worlds[worldIndex].commingSoon)
        {
            return false;
        }
        else
        {
            return GameMaster.collectedStars >= GameMaster.worlds[worldIndex].neededStarToOpen;
        }
    }

    public void SetWorldPanels()
    {
        // Shrinks the panel to zero in 0.5 s; AfterSetWorld fills in the content while it is
        // hidden and grows it back.
        Go.killAllTweensWithTarget(worldPanel.transform);
        Go.to(worldPanel.transform, 0.5f, new GoTweenConfig().scale(0).onComplete(AfterSetWorld).setEaseType(GoEaseType.BackIn));
    }

    /// <summary>
    /// Picks one of three panels: coming soon, unlocked with scores and stars, or locked with the
    /// number of stars still needed.
    /// </summary>
    void AfterSetWorld(object obj)
    {
        if (GameMaster.worlds[worldIndex].commingSoon)
        {
            scorePanel.SetActive(false);
            lockPanel.SetActive(false);
            underConstructionPanel.SetActive(true);

            Go.to(worldPanel.transform, 0.5f, new GoTweenConfig().scale(1).setEaseType(GoEaseType.BackOut));
        }
        else if(GameMaster.collectedStars >= GameMaster.worlds[worldIndex].neededStarToOpen)
        {
			scorePanel.SetActive(true);
            lockPanel.SetActive(false);
            underConstructionPanel.SetActive(false);

            Go.to(worldPanel.transform, 0.5f, new GoTweenConfig().scale(1).setEaseType(GoEaseType.BackOut));

            SetScoreText();
            SetBestScoreText();

            change.SetLevelStars();
        }
        else
        {

			scorePanel.SetActive(false);
            lockPanel.SetActive(true);
            underConstructionPanel.SetActive(false);

            Go.to(worldPanel.transform, 0.5f, new GoTweenConfig().scale(1).setEaseType(GoEaseType.BackOut));

            // Remaining stars are needed minus collected, for example 30 needed and 18 collected
            // gives 12, which is inserted into the localized format string.
            string neededText = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("needMoreToDiscover"), (GameMaster.worlds[worldIndex].neededStarToOpen - GameMaster.collectedStars).ToString());

            string thePreText = string.Empty;
            // Adds an article before the world name only when the default language is English.
            if(SmartLocalization.LanguageManager.Instance.defaultLanguage == "en")
            {
                thePreText = "The ";
            }

            lockText.text = neededText + "\n" + thePreText + SmartLocalization.LanguageManager.Instance.GetTextValue(GameMaster.worlds[worldIndex].name);

        }
    }

    /// <summary>
    /// Unlike WorldStarCheck, this does not look at the coming-soon flag.
    /// </summary>
    public bool IsWorldOpen()
    {
        return GameMaster.collectedStars >= GameMaster.worlds[worldIndex].neededStarToOpen;
    }

    public void SetScoreText()
    {
        // A best score above zero means the world has been played, so the last score is shown;
        // otherwise a welcome text.
        if (GameMaster.worlds[worldIndex].bestScore > 0)
        {
            scoreText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("last") + ": " + GameMaster.worlds[worldIndex].lastScore.ToString();
        }
        else
        {
            scoreText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("welcomeTo");
        }
    }

    public void SetScoreText(int score)
    {
        // Shows progress against the level's obstacles, e.g. "7/40".
        scoreText.text = score.ToString() + "/" + LevelDesign.ld.GetLevelObstacleCount(worldIndex);
    }

    /// <summary>
    /// With high true the text always announces a new score; otherwise it shows conquered when the
    /// best score reaches the obstacle count, the best score itself, or the world name for an
    /// unplayed world.
    /// </summary>
    public void SetBestScoreText(bool high = false)
    {
        if(high == false)
        {
            if (GameMaster.worlds[worldIndex].bestScore > 0)
            {
                if(LevelDesign.ld.GetLevelObstacleCount(worldIndex) <= GameMaster.worlds[worldIndex].bestScore)
                {
                    maxScoreText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("conquered");
                }
                else
                {
                    maxScoreText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("best") + ": " + GameMaster.worlds[worldIndex].bestScore;
                }
            }
            else
            {
                string thePreText = string.Empty;
                if(SmartLocalization.LanguageManager.Instance.defaultLanguage == "en")
                {
                    thePreText = "The ";
                }
                maxScoreText.text = thePreText + SmartLocalization.LanguageManager.Instance.GetTextValue(GameMaster.worlds[worldIndex].name);
            }
        }
        else
        {
            maxScoreText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("newScore");
        }
    }

    public void SetLevelStars()
    {
        // Shows "collected/max" until all stars are collected, then the complete text, and records
        // completeStars on the world.
        if (GameMaster.worlds[worldIndex].collectedStar < GameMaster.worlds[worldIndex].maxStar)
        {
            levelStarsText.text = GameMaster.worlds[worldIndex].collectedStar + "/" + GameMaster.worlds[worldIndex].maxStar;
        }
        else
        {
            levelStarsText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("complete");

            if (!GameMaster.worlds[worldIndex].completeStars)
            {
                GameMaster.worlds[worldIndex].completeStars = true;
            }
        }
    }

    public void WorldComplete()
    {
        if (!GameMaster.worlds[worldIndex].conquered)
        {
            GameMaster.worlds[worldIndex].conquered = true;
        }
    }

    #endregion

    #region MATERIAL SECTION

    /// <summary>
    /// The tint follows the same three states as the panels: black for coming soon, white for open,
    /// lockColor for locked.
    /// </summary>
    public void SetMaterialColor()
    {
        if (GameMaster.worlds[worldIndex].commingSoon)
        {
            GetComponent<Renderer>().material.color = Color.black;
        }
        else if (GameMaster.collectedStars >= GameMaster.worlds[worldIndex].neededStarToOpen)
        {
            GetComponent<Renderer>().material.color = Color.white;
        }
        else
        {
            GetComponent<Renderer>().material.color = lockColor;
        }
    }

    #endregion

    public void OnStartGame()
    {
        // Stores the chosen world before saving so the next Start opens on it.
        GameMaster.worldIndex = worldIndex;
        GameMaster.gameMaster.Save();
    }

    public void WorldPunch()
    {
        // The Punch ease bumps the scale and returns it.
        Go.to(transform, 1f, new GoTweenConfig().scale(0.048f).setEaseType(GoEaseType.Punch));
    }

    /// <summary>
    /// Both the main camera and the globe's parent rotate back to zero over 1.4 s while the globe
    /// spins.
    /// </summary>
    void ResetWorldRotation()
    {
        Go.to(GameController.gc.mainCam.transform, 1.4f, new GoTweenConfig().localRotation(new Vector3(0, 0, 0)).setEaseType(GoEaseType.BackInOut));
        Go.to(transform.parent, 1.4f, new GoTweenConfig().localRotation(new Vector3(0, 0, 0)).setEaseType(GoEaseType.BackInOut));
    }

    public void AddAttemptToWorld()
    {
        // Counts one attempt on the current world; nothing is saved here.
        GameMaster.worlds[worldIndex].attempt++;
    }
}

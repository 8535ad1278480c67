/*
 * Tracks timed life refills and draws the life icons. GameMaster.time holds the moment the next
 * life is due. CheckForLife compares it with the clock, works out how many lives are owed, moves
 * the deadline forward and updates the countdown text. Update then hands any owed lives to
 * GameController.gc.ReFuel. LifeEditor applies a life delta, clamps it to GameMaster.maxLife, tops
 * up missing icons, recolors and animates them, and saves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LifeManager : MonoBehaviour
{
    public static LifeManager lm;
    /// <summary>
    /// Minutes per refilled life; it feeds the refill count, the countdown and completeRefuel.
    /// </summary>
    public int minForEveryFill = 6;
    public GameObject mainLife;
    public GameObject lifeObj;
    public Color activeColor, deactiveColor;

    /// <summary>
    /// Lives owed at the last CheckForLife call; zero unless the deadline had passed.
    /// </summary>
    public int fillCount;
    public TimeSpan nextLifeTimer;

    public DateTime completeRefuel;

    private void OnEnable()
    {
        lm = this;
    }

    public void StartCheck()
    {
        // Applies the lives owed while away, or a zero delta that still redraws the icons and
        // saves.
        if (CheckForLife())
        {
            LifeEditor(fillCount);
        }
        else
        {
            LifeEditor(0);
        }
    }

    void Update()
    {
        // CheckForLife returns true only in the frame the deadline passes, because it also pushes
        // the deadline forward.
        if (CheckForLife())
        {
            GameController.gc.ReFuel(fillCount);
        }
    }

    public void AddLife(int count, bool buy)
    {
        // A purchase adds one icon and raises maxLife by one, ignoring count, then refills to the
        // new maximum and saves.
        if (buy)
        {
            Instantiate(lifeObj, mainLife.transform);
            GameMaster.maxLife += 1;

            GameController.gc.ReFuel(GameMaster.maxLife);
            GameMaster.gameMaster.Save();
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                Instantiate(lifeObj, mainLife.transform);
            }
        }
    }

    public void LifeEditor(int i = 0)
    {
        // Only tops up: if there are more icons than maxLife, the count is negative and the loop
        // adds none.
        if (GameMaster.maxLife != mainLife.transform.childCount)
        {
            AddLife(GameMaster.maxLife - mainLife.transform.childCount, false);
        }
        if (i > 0 && GameController.gc.gameover)
        {
            AudioLibrary.al.PlayLifeSound();
        }

        GameMaster.life += i;

        if (GameMaster.life < 0)
        {
            GameMaster.life = 0;
        }
        else if (GameMaster.life > GameMaster.maxLife)
        {
            GameMaster.life = GameMaster.maxLife;
        }

        // Icons with an index below life are lit and punch-tweened, alternating target scales 0
        // and 1.5 and staggered by 0.1 s per icon; the rest have their tweens killed, are shrunk
        // to half size and are dimmed.
        for (int j = 0; j < mainLife.transform.childCount; j++)
        {
            if (j + 1 <= GameMaster.life)
            {
                Go.killAllTweensWithTarget(mainLife.transform.GetChild(j));
                mainLife.transform.GetChild(j).localScale = new Vector2(1f, 1f);
                
                if (j % 2 == 0)
                    Go.to(mainLife.transform.GetChild(j), 2f, new GoTweenConfig().scale(0, false).setDelay(j * 0.1f).setEaseType(GoEaseType.Punch));
                else
                    Go.to(mainLife.transform.GetChild(j), 2f, new GoTweenConfig().scale(1.5f, false).setDelay(j * 0.1f).setEaseType(GoEaseType.Punch));

                mainLife.transform.GetChild(j).GetComponent<Image>().color = activeColor;
            }
            else
            {
                Go.killAllTweensWithTarget(mainLife.transform.GetChild(j));
                mainLife.transform.GetChild(j).localScale = new Vector2(.5f, .5f);
                mainLife.transform.GetChild(j).GetComponent<Image>().color = deactiveColor;
            }
        }

        // Time when all lives are full: the pending life at GameMaster.time plus one interval for
        // each further missing life; for example, maxLife 5, life 2 and 6 minutes gives time plus
        // 12 minutes.
        completeRefuel = GameMaster.time.AddMinutes((GameMaster.maxLife - GameMaster.life - 1) * minForEveryFill);
        GameMaster.gameMaster.Save();
    }

    public bool CheckForLife()
    {
        if (GameMaster.life < GameMaster.maxLife)
        {
            nextLifeTimer = GameMaster.time - DateTime.Now;
            if (nextLifeTimer.TotalSeconds < 0)
            {
                // Lives owed since the deadline, counting the one due at it; for example, 13.5
                // minutes past gives floor(13.5 / 6) = 2, plus 1, so 3.
                fillCount = Mathf.FloorToInt((int)(-nextLifeTimer.TotalMinutes / minForEveryFill)) + 1;
                // Time left to the next life, built from the negative parts: at 13.5 minutes past,
                // Minutes is -13 and Seconds is -30, so 5 + (-13 % 6 = -1) = 4 minutes and 60 - 30
                // = 30 seconds. That gives 4:30, the next due point at 18 minutes.
                nextLifeTimer = new TimeSpan(0,
                    minForEveryFill - 1 + Mathf.FloorToInt(nextLifeTimer.Minutes % minForEveryFill),
                    60 + nextLifeTimer.Seconds);

                GameMaster.time = DateTime.Now + nextLifeTimer;
                GameController.gc.NextLifeTextSetting(nextLifeTimer.Minutes.ToString("00") + ":" + nextLifeTimer.Seconds.ToString("00") + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("leftToRefuel"));
                return true;
            }
            else
            {
                fillCount = 0;
                GameController.gc.NextLifeTextSetting(nextLifeTimer.Minutes.ToString("00") + ":" + nextLifeTimer.Seconds.ToString("00") + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("leftToRefuel"));
                return false;
            }
        }
        else
        {
            // While lives are full, the deadline keeps being reset to one interval from now, so
            // after a loss the next life is due about minForEveryFill minutes later.
            GameMaster.time = DateTime.Now.AddMinutes(minForEveryFill);
            GameController.gc.NextLifeTextSetting(SmartLocalization.LanguageManager.Instance.GetTextValue("full"));
            fillCount = 0;
            return false;
        }
    }
}

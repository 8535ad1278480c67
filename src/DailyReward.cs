/*
 * Runs the key reward popup. A daily key is offered once per calendar day, and ShowReward with
 * type 1 offers one for conquering a world. The popup grows in and the key image drops into place,
 * which enables the claim button; claiming flies the key to the chance button, and then
 * OnKeyComplete grants it, saves and rechecks achievements. When the key count already equals the
 * maximum, only a back button is shown and no key is given. isRewardShown stays true while the
 * popup is up, which blocks world swiping.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
    public static DailyReward dr;

	public GameObject claimRewardPanel;
    public GameObject claimHolder;
    public Text menuText;
    public GameObject mainPanel;
    public GameObject keyImage;
    public GameObject chanceButton;
    public Button claimButton;
    public Button backButton;

    public bool isRewardShown = false;
    private bool maxLevel = false;

    /// <summary>
    /// 0 for the daily reward, 1 for the conquered reward; only type 0 marks the day as collected.
    /// </summary>
    private int type = 0;

    /// <summary>
    /// Registers the instance and clears both flags on every enable.
    /// </summary>
    void OnEnable()
    {
        isRewardShown = false;
        maxLevel = false;
        dr = this;
    }

    // Use this for initialization
    void Start ()
    {
        CheckForKey();
    }

    public void CheckForKey()
    {
        System.DateTime currentDate = System.DateTime.Now;
        // Today's short date string is looked up in the stored list of reward days; if today is
        // already there, nothing is shown.
        if(!GameMaster.collectRewardDays.Contains(currentDate.Date.ToShortDateString()))
        {
            // The reward shows only when today is at least one day after the last play date, and
            // today's key count is then reset; a player who already played today has the day
            // marked without a reward.
            if ((System.DateTime.Now.Date - GameMaster.LastPlayDate.Date).Days > 0)
            {
                ShowReward();
                if (GameMaster.todayKeys != 0)
                {
                    GameMaster.todayKeys = 0;
                }
            }
            else
            {
                GameMaster.gameMaster.SetRewardDay();
            }
        }
    }

    public void ShowReward(int rType = 0)
    {
        type = rType;

        // Only exact equality with the maximum counts as full.
        if (GameMaster.collectedKeys == GameMaster.maxCollectedKey)
        {
            maxLevel = true;
            menuText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("reachMaxKey");
        }
        else
        {
            if (type == 0)
            {
                maxLevel = false;
                menuText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("yourDailyReward");
            }
            else if (type == 1)
            {
                maxLevel = false;
                menuText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("conqueredReward");
            }
        }

        if (!maxLevel)
        {
            // ResetPanels clears isRewardShown, so it must run before the flag is set true.
            ResetPanels(maxLevel);
            isRewardShown = true;
            GameController.gc.canMinimizeApp = false;
            AudioLibrary.al.RewardPanelSound();
            claimRewardPanel.SetActive(true);
            Go.to(claimHolder.transform, 0.5f, new GoTweenConfig().scale(1).setEaseType(GoEaseType.BackOut));
            // The key slides from 40 units above to the centre after a 0.1 s delay;
            // AfterKeyAdjusted enables claiming only then.
            Go.to(keyImage.transform, 0.3f, new GoTweenConfig().localPosition(Vector3.zero).setDelay(0.1f).onComplete(AfterKeyAdjusted).setEaseType(GoEaseType.BackIn));
        }
        else
        {
            ResetPanels(maxLevel);
            isRewardShown = true;
            GameController.gc.canMinimizeApp = false;
            AudioLibrary.al.ErrorSound();
            claimRewardPanel.SetActive(true);
            Go.to(claimHolder.transform, 0.5f, new GoTweenConfig().scale(1).setEaseType(GoEaseType.BackOut));
            // Even with no key to give, a daily popup still uses up the day.
            if (type == 0)
            {
                GameMaster.gameMaster.SetRewardDay();
            }
            GameMaster.gameMaster.Save();
        }
    }

    void AfterKeyAdjusted(object obj)
    {
        claimButton.interactable = true;
    }

    public void OnClaimReward()
    {
        // Both buttons are disabled at once so a second tap during the tweens cannot claim again.
        claimButton.interactable = false;
        backButton.interactable = false;

        if (!maxLevel)
        {
            Go.to(mainPanel.transform, 0.5f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn));
            // The key shrinks to 0.2 while flying to the chance button over one second;
            // OnKeyComplete runs when it lands.
            Go.to(keyImage.transform, 1f, new GoTweenConfig().scale(0.2f).onComplete(OnKeyComplete).position(chanceButton.transform.position).setEaseType(GoEaseType.BackIn));
        }
        else
        {
            Go.to(mainPanel.transform, 0.5f, new GoTweenConfig().scale(0).onComplete(OnKeyComplete).setEaseType(GoEaseType.BackIn));
        }
    }

    /// <summary>
    /// Grants one key only when not at the maximum, then saves, releases the popup and app
    /// minimizing, and checks key achievements.
    /// </summary>
    void OnKeyComplete(object obj)
    {
        claimRewardPanel.SetActive(false);
        if (!maxLevel)
        {
            GameController.gc.GetKey(1);
        }

        if (type == 0)
        {
            GameMaster.gameMaster.SetRewardDay();
        }

        GameMaster.gameMaster.Save();

        isRewardShown = false;
        GameController.gc.canMinimizeApp = true;

        AchievementSystem.achSys.KeyAchievementChecker();
    }

    void ResetPanels(bool reachMax = false)
    {
        isRewardShown = false;
        // When full, only the back button shows and the key is hidden; otherwise the claim button
        // shows but stays disabled, and the key is reset to full scale 40 units up, ready for its
        // drop.
        if (maxLevel)
        {
            claimButton.gameObject.SetActive(false);
            backButton.gameObject.SetActive(true);
            backButton.interactable = true;
            claimButton.interactable = true;
            keyImage.SetActive(false);
        }
        else
        {
            claimButton.gameObject.SetActive(true);
            backButton.gameObject.SetActive(false);
            claimButton.interactable = false;
            keyImage.SetActive(true);
            keyImage.transform.localScale = Vector3.one;
            keyImage.transform.localPosition = new Vector3(0, 40f, 0);
        }
        // The holder starts at zero scale for the grow-in tween, and the main panel returns to
        // full scale in case a previous claim shrank it.
        claimHolder.transform.localScale = Vector3.zero;
        mainPanel.transform.localScale = Vector3.one;
    }
}

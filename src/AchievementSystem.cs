/*
 * Bridges game progress kept in GameMaster to Google Play Games achievements. The checker methods
 * compare GameMaster counters and world flags against fixed thresholds and pass short internal
 * names to ReportAchievement, which converts each one through AndroidKeyChange and reports it at
 * 100 percent progress. A name that cannot be sent now, or whose report fails, is queued in
 * GameMaster.retryToAchieve, and names confirmed by the callback go into GameMaster.achieved. Each
 * successful sign-in runs ManageAchievements, which prunes queued names that are already achieved
 * and sends the rest again.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementSystem : MonoBehaviour
{

    /// <summary>
    /// Set in OnEnable to the most recently enabled instance, giving static access to it.
    /// </summary>
    public static AchievementSystem achSys;

    //notif pops
    [Header("Notification System")]
    public GameObject notifPop;
    public Text notifText;

    static Dictionary<string, int> pj;

    private void OnEnable()
    {
        achSys = this;
    }

    void Awake()
    {
        // Sign-in is requested as soon as the object loads, so a success replays the retry queue
        // through ManageAchievements.
        AuthenticateLocalUser();
    }

    public void AuthenticateLocalUser()
    {
        // The platform is configured with default settings and activated only while no user is
        // signed in, but Authenticate below runs either way.
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
        }

        PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            // A failed sign-in is ignored, and queued names stay in retryToAchieve until a later
            // sign-in succeeds.
            if (success)
            {
                ManageAchievements();

            }
        });
    }

    public void ShowAchievement()
    {
        // The UI opens only while GameController.gc.gameover is true. When the user is not signed
        // in, the call only starts sign-in and does not open the UI, even if that sign-in
        // succeeds.
        if (!GameController.gc.gameover)
        {
            return;
        }
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            AuthenticateLocalUser();
        }
    }

    public void ReportAchievement(string achievementName)
    {
        var online = PlayGamesPlatform.Instance.IsAuthenticated();
        string iosId = achievementName;

        // A name already in achieved, or any name while offline, is not sent and is queued instead
        // unless it is already queued. The check against achieved uses the internal name, before
        // conversion.
        if (!GameMaster.achieved.Contains(iosId) && online)
        {
            // Only the converted ID is sent, while both lists store the internal name; for
            // example, "2_star" is sent as ACHIEVEMENT_ID_2_STAR but recorded as "2_star".
            iosId = AndroidKeyChange(achievementName);
            // On success the callback adds the name to achieved but does not remove it from
            // retryToAchieve. That removal happens in the next ManageAchievements.
            PlayGamesPlatform.Instance.ReportProgress(iosId, 100, (result) =>
            {
                if (result)
                {
                    GameMaster.achieved.Add(achievementName);
                }
                // A failed report is queued once, and the Contains check keeps duplicates out.
                if (!result && !GameMaster.retryToAchieve.Contains(achievementName))
                {
                    GameMaster.retryToAchieve.Add(achievementName);
                }
            });
        }
        else if (!GameMaster.retryToAchieve.Contains(achievementName))
        {
            GameMaster.retryToAchieve.Add(achievementName);
        }
    }


    #region AchievementCheckers
    public void AchievementChecker()
    {
        var a = false;
        var b = false;
        for (int i = 0; i < GameMaster.worlds.Count; i++)
        {
            // Both flags are reset for each world, so "_done" needs conquered and completeStars on
            // the same world. For example, levelIndex 3 with both flags set reports "3_conq",
            // "3_star" and then "3_done".
            a = false;
            b = false;
            if (GameMaster.worlds[i].conquered)
            {
                ReportAchievement(GameMaster.worlds[i].levelIndex + "_conq");

                a = true;
            }
            if (GameMaster.worlds[i].completeStars)
            {
                ReportAchievement(GameMaster.worlds[i].levelIndex + "_star");

                b = true;
            }
            if (a && b)
            {
                ReportAchievement(GameMaster.worlds[i].levelIndex + "_done");
            }
        }

        if (!GameMaster.doubleJumpTutorial)
        {
            ReportAchievement("gotit");
        }

        // The thresholds are separate ifs, not else-ifs, so a count of 1200 reports 100_jump,
        // 500_jump and 1000_jump in one call. Names already in achieved are not sent again.
        if (GameMaster.jumpCount >= 100)
        {
            ReportAchievement("100_jump");
        }
        if (GameMaster.jumpCount >= 500)
        {
            ReportAchievement("500_jump");
        }
        if (GameMaster.jumpCount >= 1000)
        {
            ReportAchievement("1000_jump");
        }
        if (GameMaster.jumpCount >= 2000)
        {
            ReportAchievement("2000_jump");
        }
        if (GameMaster.jumpCount >= 5000)
        {
            ReportAchievement("5000_jump");
        }
    }

    public void StarAchievementChecker()
    {
        // Same cumulative pattern as the jump checks: 55 collected stars report 15_star, 30_star
        // and 50_star.
        if (GameMaster.collectedStars >= 15)
        {
            ReportAchievement("15_star");
        }
        if (GameMaster.collectedStars >= 30)
        {
            ReportAchievement("30_star");
        }
        if (GameMaster.collectedStars >= 50)
        {
            ReportAchievement("50_star");
        }
        if (GameMaster.collectedStars >= 70)
        {
            ReportAchievement("70_star");
        }
        if (GameMaster.collectedStars >= 90)
        {
            ReportAchievement("90_star");
        }
    }
    public void KeyAchievementChecker()
    {
        // maxkey needs exact equality, not at-least. If maxCollectedKey is 0, maxkey and nokey are
        // both reported together.
        if (GameMaster.collectedKeys == GameMaster.maxCollectedKey)
        {
            ReportAchievement("maxkey");

        }
        if (GameMaster.collectedKeys == 0)
        {
            ReportAchievement("nokey");

        }

    }

    public void CharacterAchievement(string name)
    {
        // Lowercasing makes a name such as "Feta" match the exact, case-sensitive "feta" case in
        // AndroidKeyChange.
        name = name.ToLower();
        ReportAchievement(name);
    }

    void ManageAchievements()
    {
        if (GameMaster.retryToAchieve.Count > 0)
        {
            // Matches are gathered into a separate list and removed afterwards, because removing
            // inside the index loop would skip the element after each removal.
            List<string> achievedOnline = new List<string>();
            for (var i = 0; i < GameMaster.retryToAchieve.Count; i++)
            {
                if (GameMaster.achieved.Contains(GameMaster.retryToAchieve[i]))
                {
                    achievedOnline.Add(GameMaster.retryToAchieve[i]);
                }
            }
            if (achievedOnline.Count > 0)
            {
                for (var i = 0; i < achievedOnline.Count; i++)
                {
                    GameMaster.retryToAchieve.Remove(achievedOnline[i]);
                }
                achievedOnline.Clear();
            }
            if (GameMaster.retryToAchieve.Count > 0)
            {
                // ReportAchievement does not grow the queue here, because each name passed to it
                // is already in retryToAchieve and its Contains checks refuse a second copy.
                for (var i = 0; i < GameMaster.retryToAchieve.Count; i++)
                {
                    ReportAchievement(GameMaster.retryToAchieve[i]);
                }
            }
        }
    }

    #endregion
    #region Android
    string AndroidKeyChange(string ach)
    {
        // The switch compares strings exactly and case-sensitively, and each internal name maps to
        // its own ACHIEVEMENT_ID constant.
        switch (ach)
        {
            case "gotit":
                return "ACHIEVEMENT_ID_GOTIT";
            case "0_conq":
                return "ACHIEVEMENT_ID_0_CONQ";
            case "0_star":
                return "ACHIEVEMENT_ID_0_STAR";
            case "0_done":
                return "ACHIEVEMENT_ID_0_DONE";
            case "1_conq":
                return "ACHIEVEMENT_ID_1_CONQ";
            case "1_star":
                return "ACHIEVEMENT_ID_1_STAR";
            case "1_done":
                return "ACHIEVEMENT_ID_1_DONE";
            case "2_conq":
                return "ACHIEVEMENT_ID_2_CONQ";
            case "2_star":
                return "ACHIEVEMENT_ID_2_STAR";
            case "2_done":
                return "ACHIEVEMENT_ID_2_DONE";
            case "3_conq":
                return "ACHIEVEMENT_ID_3_CONQ";
            case "3_star":
                return "ACHIEVEMENT_ID_3_STAR";
            case "3_done":
                return "ACHIEVEMENT_ID_3_DONE";
            case "4_conq":
                return "ACHIEVEMENT_ID_4_CONQ";
            case "4_star":
                return "ACHIEVEMENT_ID_4_STAR";
            case "4_done":
                return "ACHIEVEMENT_ID_4_DONE";
            case "15_star":
                return "ACHIEVEMENT_ID_15_STAR";
            case "30_star":
                return "ACHIEVEMENT_ID_30_STAR";
            case "50_star":
                return "ACHIEVEMENT_ID_50_STAR";
            case "70_star":
                return "ACHIEVEMENT_ID_70_STAR";
            case "90_star":
                return "ACHIEVEMENT_ID_90_STAR";
            case "maxkey":
                return "ACHIEVEMENT_ID_MAXKEY";
            case "nokey":
                return "ACHIEVEMENT_ID_NOKEY";
            case "100_jump":
                return "ACHIEVEMENT_ID_100_JUMP";
            case "500_jump":
                return "ACHIEVEMENT_ID_500_JUMP";
            case "1000_jump":
                return "ACHIEVEMENT_ID_1000_JUMP";
            case "2000_jump":
                return "ACHIEVEMENT_ID_2000_JUMP";
            case "5000_jump":
                return "ACHIEVEMENT_ID_5000_JUMP";
            case "feta":
                return "ACHIEVEMENT_ID_FETA";
            case "zyzo":
                return "ACHIEVEMENT_ID_ZYZO";
            case "lulu":
                return "ACHIEVEMENT_ID_LULU";
            case "maxx":
                return "ACHIEVEMENT_ID_MAXX";
            case "knox":
                return "ACHIEVEMENT_ID_KNOX";
            case "zeon":
                return "ACHIEVEMENT_ID_ZEON";
            case "eras":
                return "ACHIEVEMENT_ID_ERAS";
            case "boxe":
                return "ACHIEVEMENT_ID_BOXE";
            case "nana":
                return "ACHIEVEMENT_ID_NANA";
            case "tisa":
                return "ACHIEVEMENT_ID_TISA";
            case "rbow":
                return "ACHIEVEMENT_ID_RBOW";
            case "pigy":
                return "ACHIEVEMENT_ID_PIGY";
            case "kody":
                return "ACHIEVEMENT_ID_KODY";
            default:
                return "ACHIEVEMENT_ID_GOTIT";
        }
    }

    #endregion
}

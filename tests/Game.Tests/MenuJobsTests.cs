// The menu jobs (quit dialog, lives, daily reward, key smith, jackpot, store, no ads, rate us, like), one test
// each, through the menu of the scenes that host/ builds.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Game.Tests.Play;
using Friends = FriendNameEnum.Friends;

namespace Game.Tests
{
    /// <summary>
    /// Each test boots a fresh Play, whose new save folder means no earlier test's save is loaded,
    /// and waits to the menu. It then drives the menu with host commands and checks the result two
    /// ways: from what the screen listing shows, through Text and ButtonShown, and from the static
    /// GameMaster fields. Tests run one at a time because the assembly turns off parallel runs.
    /// </summary>
    public class MenuJobsTests
    {
        [Fact]
        public void QuitDialog_EscapeAsks_NoAndEscapeClose_YesQuits()
        {
            var p = new Play().ToMenu();
            // The waits let the scene advance before the screen is read.
            p.Do("key Escape", "wait 0.6");
            Assert.Equal("Do you really want to quit?", Text(p, "QuitText"));
            p.Do("click QuitNoButton", "wait 0.6");
            // Text gives null once no object named QuitText is shown, so the dialog has closed.
            Assert.Null(Text(p, "QuitText"));
            // The first Escape opens the dialog and the second closes it, so the quit flag must
            // still be false.
            p.Do("key Escape", "wait 0.6", "key Escape", "wait 0.6");
            Assert.Null(Text(p, "QuitText"));
            Assert.False(Engine.Quit);
            p.Do("key Escape", "wait 0.6", "click QuitYesButton");
            Assert.True(Engine.Quit);
        }

        [Fact]
        public void Lives_RunSpendsOne_SavedTimerRefills_VideoRefuels()
        {
            var p = new Play().ToMenu();
            p.TutorialsDone();
            // TutorialsDone lets the run be paused and makes a run without jumps end at the first
            // spike.
            p.Do("click StartButton", "wait 1");
            // Starting a run spends one of the five lives.
            Assert.Equal(4, GameMaster.life);
            // The next life is six minutes away; after the one-second wait the countdown reads
            // 05:5x.
            Assert.StartsWith("05:5", Text(p, "NextLifeText"));

            // Back 7 minutes after the next life was due: two lives have come, the third comes in 5 minutes.
            GameMaster.life = 0;
            GameMaster.time = DateTime.Now.AddMinutes(-7);
            // Save writes the edited life and time. Play(keepSave: true) leaves the save folder as
            // it is, so the reboot loads them.
            GameMaster.gameMaster.Save();
            p = new Play(keepSave: true).ToMenu();
            Assert.Equal(2, GameMaster.life);
            // Trace: the life was due at now−7, so it came then, the next came at now−1, and the
            // third is due at now+5. The regex also takes 04:5x for the seconds spent booting.
            Assert.Matches("^0(4:5\\d|5:00) left to refuel$", Text(p, "NextLifeText"));

            // The last life spent in a run: the menu offers a video instead of a run, and the video fills the lives.
            GameMaster.life = 1;
            // Six seconds is long enough for the jumpless run to end and spend the last life.
            p.Do("click StartButton", "wait 6");
            Assert.Equal(0, GameMaster.life);
            Assert.True(ButtonShown(p, "VideoButton"));
            Assert.False(ButtonShown(p, "StartButton"));
            p.Do("click VideoButton", "wait 1");
            Assert.Equal(5, GameMaster.life);
            Assert.Equal("Full", Text(p, "NextLifeText"));
            Assert.True(ButtonShown(p, "StartButton"));
        }

        [Fact]
        public void DailyReward_NextDayGivesAKey_OnceADay()
        {
            var p = new Play().ToMenu();
            // A fresh save has nothing to claim on its first day.
            Assert.Null(Text(p, "DailyRewardText"));
            NextDay();
            // The key smith count is set to 2 so the new-day reset can be seen dropping it to 0.
            GameMaster.todayKeys = 2;
            // Leaving the app and coming back makes the menu check the date again.
            p.Do("away", "back", "wait 1");
            Assert.Equal("Here is your daily reward!", Text(p, "DailyRewardText"));
            Assert.Equal(0, GameMaster.todayKeys);
            p.Do("click DailyClaimButton", "wait 1.2");
            Assert.False(DailyReward.dr.claimRewardPanel.activeSelf);
            // A new save starts with 2 keys, so the reward brings them to 3.
            Assert.Equal("3", Text(p, "KeyText"));

            // After the reboot the reward panel must not come back and the key count must hold,
            // which shows the reward is given once a day.
            p = new Play(keepSave: true).ToMenu();
            Assert.False(DailyReward.dr.claimRewardPanel.activeSelf);
            Assert.Equal("3", Text(p, "KeyText"));
        }

        [Fact]
        public void KeySmith_VideoGivesAKey_TwiceADay()
        {
            var p = new Play().ToMenu();
            // Trace: with i = 0 the label reads X2 and the keys go from 2 to 3; with i = 1 it
            // reads X1 and they go to 4.
            for (int i = 0; i < 2; i++)
            {
                p.Do("click KeySmithButton", "wait 0.6");
                Assert.Equal("Keys left for today: X" + (2 - i), Text(p, "KeySmithText"));
                p.Do("click KeySmithClaimButton", "wait 1.5");
                Assert.False(KeySmithClass.ksc.claimRewardPanel.activeSelf);
                Assert.Equal((3 + i).ToString(), Text(p, "KeyText"));
            }
            p.Do("key Escape", "wait 0.6");                   // the panel is gone: Escape asks to quit
            Assert.Equal("Do you really want to quit?", Text(p, "QuitText"));
            p.Do("click QuitNoButton", "wait 0.6");
            // A third visit finds no keys left and offers no claim button.
            p.Do("click KeySmithButton", "wait 0.6");
            Assert.Equal("The key smith is closed. Come back tomorrow!", Text(p, "KeySmithText"));
            Assert.False(ButtonShown(p, "KeySmithClaimButton"));
            p.Do("click KeySmithBackButton", "wait 0.6");
            Assert.False(KeySmithClass.ksc.claimRewardPanel.activeSelf);
            // 2 starting keys plus the two video rewards.
            Assert.Equal(4, GameMaster.collectedKeys);
        }

        [Fact]
        public void Jackpot_VideoOpensTheCrate_OneReward_BackToTheWorld()
        {
            var p = new Play().ToMenu();
            p.Do("click JackPotButton", "wait 0.2");
            // Look lists the active cameras, so the jackpot view replaces the main one.
            Assert.Contains("camera JackPotCamera", p.Look());
            Assert.DoesNotContain("camera MainCamera", p.Look());
            p.Do("click ChanceButton", "wait 2.6");
            int shown = 0;
            foreach (string t in new[] { "JackPotLifeText", "JackPotStarText", "JackPotKeyText" })
            {
                // Counts how many of the three reward texts are showing.
                if (Text(p, t) != null) shown++;
            }
            Assert.Equal(1, shown);
            p.Do("click BackToWorldButton");
            Assert.Contains("camera MainCamera", p.Look());
            Assert.DoesNotContain("camera JackPotCamera", p.Look());
        }

        [Fact]
        public void Store_Browse_BuyWithKeys_Equip_SpecialOnesNotForKeys()
        {
            var p = new Play().ToMenu();
            // Keys are set before the store opens so the price check starts from 10.
            GameMaster.collectedKeys = 10;
            p.Do("click StoreButton", "wait 0.6");
            // The store opens on bobo.
            Assert.Equal("bobo", Text(p, "CharacterName"));
            p.Do("click zyzo");
            Assert.Equal("zyzo", Text(p, "CharacterName"));
            Assert.Equal("X3", Text(p, "PriceText"));
            p.Do("click BuyButton");
            // Trace: 10 keys minus the price of 3 leaves 7.
            Assert.Equal("7", Text(p, "KeyText"));
            Assert.Equal(Friends.zyzo, GameMaster.currentCharName);
            // The buy button stays listed but can't be pressed once zyzo is owned.
            Assert.Contains("button BuyButton: can't press", p.Look());
            Assert.False(Friend("zyzo").lockSprite.activeSelf);
            Assert.True(Friend("zyzo").selectedTick.activeSelf);
            Assert.False(Friend("bobo").selectedTick.activeSelf);

            string[] names = { "knox", "maxx", "nana", "tisa" };
            // Each label matches the name at the same index: the store shows that text instead of
            // a key price.
            string[] labels = { "Share to unlock", "Rate us to unlock", "Remove ads to unlock", "Remove ads to unlock" };
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                p.Do("click " + name);
                Assert.Equal(labels[i], Text(p, "UnlockText"));
                p.Do("click BuyButton");
                // Pressing buy must not add a special character to the owned list.
                Assert.DoesNotContain(Enum.Parse<Friends>(name), GameMaster.buyedCharacters);
            }
            // None of the special characters took any keys.
            Assert.Equal(7, GameMaster.collectedKeys);
            Assert.Equal(Friends.zyzo, GameMaster.currentCharName);

            // Clicking a character already owned equips it without a purchase.
            p.Do("click bobo");
            Assert.Equal(Friends.bobo, GameMaster.currentCharName);
            p.Do("click zyzo", "click StoreCloseButton", "wait 0.6");
            Assert.False(StoreHandler.sh.storePanel.activeSelf);
            p.Do("click StartButton", "wait 1.5");
            // The run uses the last equipped character's sprite.
            Assert.Equal("friend_zyzo", CharacterCustomControl.ccc.characterSprite.GetComponent<SpriteRenderer>().sprite.name);
        }

        [Fact]
        public void NoAds_StoreDeclines_GrantedPurchaseGivesNoAdsALifeSlotNanaTisa()
        {
            var p = new Play().ToMenu();
            p.Do("click NoAdsButton", "wait 0.6");
            // Do returns what the commands printed, and that includes the purchase log.
            string said = p.Do("click PurchaseBuyButton", "wait 0.1");
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'noads', PurchaseFailureReason: PaymentDeclined", said);
            Assert.False(GameMaster.purchased);
            Assert.True(ButtonShown(p, "PurchaseBuyButton"));

            // Grant hands Purchaser a granted noads product directly.
            Grant();
            Assert.True(GameMaster.purchased);
            Assert.Equal("OK", Text(p, "NoAdDoneText"));
            Assert.False(ButtonShown(p, "PurchaseBuyButton"));
            // The purchase raises the cap from 5 to 6 and fills the lives; the life bar gets a
            // sixth child.
            Assert.Equal(6, GameMaster.maxLife);
            Assert.Equal(6, GameMaster.life);
            Assert.Equal(6, LifeManager.lm.mainLife.transform.childCount);
            // A second grant must not raise the cap again.
            Grant();
            Assert.Equal(6, GameMaster.maxLife);

            p.Do("click PurchaseCloseButton", "wait 0.6", "click StoreButton", "wait 0.6");
            foreach (string name in new[] { "nana", "tisa" })
            {
                p.Do("click " + name);
                // A single click now equips nana and tisa with no purchase step.
                Assert.Equal(Enum.Parse<Friends>(name), GameMaster.currentCharName);
                Assert.False(Friend(name).lockSprite.activeSelf);
            }

            // No interstitial on pause any more (one would take the ad permission at once).
            p.TutorialsDone();
            // Tutorials must be done for the pause button to work during the run.
            p.Do("click StoreCloseButton", "wait 0.6", "click StartButton", "wait 2", "click PauseButton");
            Assert.True(GameController.gc.pausePanel.activeSelf);
            Assert.True(GameController.gc.homePermission);
        }

        [Fact]
        public void RateUs_PopupOnTheFifthGame_RatingUnlocksMaxx()
        {
            var p = new Play().ToMenu();
            p.TutorialsDone();
            // The run about to start is the fifth game, which brings up the rate popup.
            GameMaster.gamePlayed = 4;
            p.Do("click StartButton", "wait 6");
            Assert.Equal("Rate Us", Text(p, "RateUsText"));
            // Coming back to the app after the store page closes the popup.
            string said = p.Do("click RateButton", "away", "back", "wait 0.6");
            Assert.Contains("Opening URL: https://play.google.com/store/apps/details?id=com.example.lb", said);
            Assert.True(GameMaster.rated);
            Assert.Null(Text(p, "RateUsText"));
            // Rating unlocks maxx, so a click equips it.
            p.Do("click StoreButton", "wait 0.6", "click maxx");
            Assert.Equal(Friends.maxx, GameMaster.currentCharName);
        }

        [Theory]
        [InlineData("en_US.UTF-8", "https://www.facebook.com/ExampleGamesWorld/")]
        [InlineData("zh_CN.UTF-8", "https://weibo.com/exampleofficial?topnav=1&wvr=6&topsug=1")]
        public void LikeButton_OpensThePageOfThePhonesLanguage(string locale, string url)
        {
            // The locale must be set before the Play boots so the game reads the phone's language
            // at launch.
            InLocale(locale, () =>
            {
                var p = new Play().ToMenu();
                // The newline makes sure the printed URL ends exactly there and is not only a
                // prefix of a longer one.
                Assert.Contains("Opening URL: " + url + "\n", p.Do("click LikeButton"));
            });
        }

        // ---- Helpers shared with EconomyRulesTests.

        // The text a shown object of that name carries, or null when none is shown.
        internal static string Text(Play p, string name)
        {
            // Look prints one line per shown text as "text Name: value"; for example "text
            // KeyText: 3" gives "3".
            string head = "text " + name + ": ";
            foreach (string line in p.Look().Split('\n'))
            {
                // Only the first matching line counts. The '\r' is trimmed in case lines end in
                // CRLF.
                if (line.StartsWith(head)) return line.Substring(head.Length).TrimEnd('\r');
            }
            return null;
        }

        // The calendar moves to the day after the last play, with today's reward not collected.
        internal static void NextDay()
        {
            // Backdating the last play by one day makes the next date check count as a new day.
            GameMaster.LastPlayDate = DateTime.Now.AddDays(-1);
            GameMaster.collectRewardDays.Clear();
        }

        // The store copy of a character (after the store has opened once).
        internal static FriendsClass Friend(string name)
        {
            // The store's lcd holds one child per character, named after it. The result is null
            // when no child has that name.
            Transform lcd = StoreHandler.sh.lcd.transform;
            for (int i = 0; i < lcd.childCount; i++)
            {
                if (lcd.GetChild(i).name == name) return lcd.GetChild(i).GetComponent<FriendsClass>();
            }
            return null;
        }

        // The paid no-ads purchase, built here (the store stand-in never grants one).
        static void Grant()
        {
            // The product is a NonConsumable built with its receipt flag true, so ProcessPurchase
            // handles it like a finished purchase.
            Purchaser._Instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("noads", ProductType.NonConsumable), true)));
        }
    }
}

// The remaining jobs (share, credits, watch later, achievements, tutorials, obstacle behaviours, analytics, promo,
// localized texts), each through the scenes the host builds.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using Heyzap;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// The tests drive the built scenes through Play. They check results on GameMaster, on
    /// components found in the scene and in the text the host logs.
    /// </summary>
    public class ExtrasJobsTests
    {
        /// <summary>
        /// This gives the first component of type T on any object active in its hierarchy, or null.
        /// An obstacle that isn't active is never sampled.
        /// </summary>
        static T Active<T>() where T : Component
        {
            return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        [Fact]
        public void Share_TheScreenGoesToTheShareSheet_UnlocksKnox()
        {
            var p = new Play().ToMenu();
            // Do returns the log lines its steps produced, which is how the share sheet's caption
            // and attachment are checked.
            string shared = p.Do("click ShareButton");
            Assert.Contains("Share sheet: \"Can you beat my score?\" with screenshot.png", shared);
            Assert.True(GameMaster.shared);
            Assert.False(ObjectActive("SharePanel"));
            Assert.True(ObjectActive("StarPanel") && ObjectActive("ButtonsPanel") && ObjectActive("LifePanel") && ObjectActive("KeyPanel"));
            // The new-item notification shows because sharing unlocked a friend.
            Assert.True(ObjectActive("NewNotification"));
            Assert.Contains("audio credits", p.Look());

            // A second Play over the save shows that shared and the unlocked knox were written,
            // not only set in memory.
            new Play(keepSave: true).ToMenu().Do("click StoreButton", "wait 1");
            Assert.True(GameMaster.shared);
            Assert.False(GameObject.Find("knox").GetComponent<FriendsClass>().lockSprite.activeSelf);
            Assert.Contains(FriendNameEnum.Friends.knox, GameMaster.buyedCharacters);
        }

        [Fact]
        public void Credits_OpenTheirLinks_CloseByButtonOrEscape()
        {
            var p = new Play().ToMenu();
            p.Do("click CreditsButton", "wait 0.6");
            Assert.Contains("text CreditsTitle: Credits", p.Look());
            // The three links open in button order. The pattern fixes only each link's host; the
            // rest of each link is any text without spaces.
            string links = p.Do("click WebsiteButton", "click FacebookButton", "click InstagramButton");
            Assert.Matches("Opening URL: http://www\\.\\S+\nOpening URL: https://www\\.facebook\\.com/\\S+\nOpening URL: https://www\\.instagram\\.com/\\S+\n", links);
            p.Do("click CreditsCloseButton", "wait 0.6");
            Assert.False(ObjectActive("CreditsPanel"));

            // Escape closes only the credits and doesn't go on to the quit panel; minimizing stays
            // allowed.
            p.Do("click CreditsButton", "wait 0.6", "key Escape", "wait 0.6");
            Assert.False(ObjectActive("CreditsPanel"));
            Assert.False(ObjectActive("QuitPanel"));
            Assert.True(GameController.gc.canMinimizeApp);
        }

        [Fact]
        public void WatchLater_NoVideo_ShowsThePopup()
        {
            var p = new Play().ToMenu();
            // adsUnavailable is static, so finally restores it even when an assert fails;
            // otherwise later tests would run with no ads.
            try
            {
                HeyzapAds.adsUnavailable = true;
                p.Do("click JackPotButton", "wait 0.6");
                string look = p.Look();
                Assert.Contains("text WatchLaterText: No video right now. Please try again later!", look);
                Assert.Contains("audio error", look);
                // canMinimizeApp stays off while the popup is open.
                Assert.False(GameController.gc.canMinimizeApp);
                p.Do("click WatchLaterCloseButton", "wait 0.6");
                Assert.False(ObjectActive("WatchLaterPanel"));

                // The key smith's claim also needs a video, so it opens the same popup. After
                // Escape, no key is counted for today.
                p.Do("click KeySmithButton", "wait 0.6", "click KeySmithClaimButton", "wait 0.6");
                Assert.True(ObjectActive("WatchLaterPanel"));
                p.Do("key Escape", "wait 0.6");
                Assert.False(ObjectActive("WatchLaterPanel"));
                Assert.Equal(0, GameMaster.todayKeys);
            }
            finally
            {
                HeyzapAds.adsUnavailable = false;
            }
        }

        [Fact]
        public void Achievements_QueuedWhileSignedOut_SentOnSignIn()
        {
            var p = SignedOut();
            // Two shares queue knox only once.
            p.Do("click ShareButton", "click ShareButton");
            Assert.Equal(new[] { "knox" }, GameMaster.retryToAchieve);
            // Pressed signed out, the button signs in; the queued report goes then.
            p.Do("click AchievementsButton", "wait 0.2");
            Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
            // After sign-in the queued knox moves into achieved.
            Assert.Equal(new[] { "knox" }, GameMaster.achieved);
        }

        [Fact]
        public void Tutorials_HoldTheRunUntilTheJumpThenTheDoubleJump_DoneOnce()
        {
            var p = new Play().ToMenu();
            // At 2.5 s into the first run, the jump tutorial hasn't started yet, and a press then
            // must not lift the character (compared to two decimals).
            p.Do("click StartButton", "wait 2.5");
            float y = Body().position.y;
            p.Do("key Space", "wait 0.2");
            Assert.Equal(y, Body().position.y, 2);

            // The run then pauses on the jump bubble, and waiting doesn't move the character until
            // Space is pressed.
            p.Do("wait 1.5");
            Assert.True(GameController.gc.pause);
            Assert.Contains("text JumpBubble: Tap to jump", p.Look());
            p.Do("wait 1");
            Assert.Equal(y, Body().position.y, 2);
            p.Do("key Space", "wait 0.3");
            Assert.False(GameController.gc.pause);
            Assert.False(GameMaster.jumpTutorial);
            // Rising more than 0.5 shows that the press which closed the tutorial also made the
            // jump.
            Assert.True(Body().position.y > y + 0.5f);

            // 1.7 s later the run pauses again for the double jump. The press clears it and leaves
            // both jumps available.
            p.Do("wait 1.7");
            Assert.True(GameController.gc.pause);
            Assert.Contains("text DoubleJumpBubble: Tap again in the air to double jump", p.Look());
            p.Do("key Space", "wait 0.3");
            Assert.False(GameController.gc.pause);
            Assert.False(GameMaster.doubleJumpTutorial);
            Assert.True(CharacterMovement.cm.canJump && CharacterMovement.cm.canDoubleJump);

            // Done once, for good: the next launch runs past both without stopping.
            p.Do("wait 6");
            var next = new Play(keepSave: true).ToMenu();
            Assert.False(GameMaster.jumpTutorial || GameMaster.doubleJumpTutorial);
            next.Do("click StartButton");
            // This runs up to 80 steps of 0.1 s, stopping at the game over, and a pause at any
            // step fails the test.
            for (int i = 0; i < 80 && !GameController.gc.gameover; i++)
            {
                next.Do("wait 0.1");
                Assert.False(GameController.gc.pause);
            }
            Assert.True(GameController.gc.gameover);
        }

        // Each world's special obstacles (host/Field.cs) with what their script moves or changes; the character is
        // made immune to hazards so that every obstacle of the level comes by.
        static readonly Dictionary<int, Dictionary<string, Func<float>>> Behaviours = new Dictionary<int, Dictionary<string, Func<float>>>
        {
            [1] = new Dictionary<string, Func<float>>
            {
                { "EnemyRotation", () => Of<EnemyRotation>(c => c.transform.localEulerAngles.z) },
                { "SineMovement", () => Of<SineMovement>(c => c.transform.localPosition.y) },
                { "SineScale", () => Of<SineScale>(c => c.transform.localScale.y) },
                { "colorSwitch", () => Of<colorSwitch>(c => c.GetComponent<SpriteRenderer>().color.g) },
            },
            [2] = new Dictionary<string, Func<float>>
            {
                { "SineRotation", () => Of<SineRotation>(c => c.transform.localEulerAngles.z) },
                { "ShakeObjects", () => Of<ShakeObjects>(c => c.transform.localScale.x) },
                { "SpringTrigger", () => Of<SpringTrigger>(c => Body().position.y > Field.R + 2f ? 1 : 0) },
                { "Enemy_Circle_Rotation", () => Of<Enemy_Circle_Rotation>(c => c.transform.localEulerAngles.z) },
            },
            [3] = new Dictionary<string, Func<float>>
            {
                { "Enemy_XAxisMovement", () => Of<Enemy_XAxisMovement>(c => c.transform.localEulerAngles.z) },
                { "Enemy_YAxisMovement", () => Of<Enemy_YAxisMovement>(c => c.transform.localPosition.y) },
                { "EnemyMoveTo", () => Of<EnemyMoveTo>(c => c.transform.localPosition.y) },
                { "TimeWarp", () => Of<TimeWarp>(c => Time.timeScale) },
            },
            [4] = new Dictionary<string, Func<float>>
            {
                { "FollowerEnemy", () => Of<FollowerEnemy>(c => c.lightSprite.GetComponent<SpriteRenderer>().color.g) },
                { "HomingTarget", () => Of<HomingTarget>(c => c.GetComponent<Rigidbody2D>().velocity.magnitude) },
            },
        };

        /// <summary>
        /// The value comes from the first active T, or NaN when none is active, so the caller can
        /// skip frames before the obstacle appears.
        /// </summary>
        static float Of<T>(Func<T, float> f) where T : Component
        {
            T c = Active<T>();
            return c == null ? float.NaN : f(c);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void ObstacleScripts_ObstacleSpawned_TheyAct(int world)
        {
            var p = new Play().ToMenu();
            // 100 stars clears every threshold up to the highest, 70.
            GameMaster.collectedStars = 100;
            // Changing the tag DeadTrigger matches is what keeps hazards from ending the run.
            Body().GetComponent<DeadTrigger>().tagName = "none";
            // One right press per world from Earth reaches the wanted world, with 1.6 s for each
            // slide.
            for (int i = 0; i < world; i++)
            {
                p.Do("key RightArrow", "wait 1.6");
            }
            p.Do("click StartButton");

            var seen = Behaviours[world].ToDictionary(b => b.Key, b => new List<float>());
            // This runs 16 s at 60 steps a second, each step one frame of 0.0167 s.
            for (int frame = 0; frame < 16 * 60; frame++)
            {
                // The follower wakes when the character leaves the ground.
                p.Do(world == 4 && frame % 50 == 0 ? "key Space" : "wait 0.0167");
                foreach (KeyValuePair<string, Func<float>> b in Behaviours[world])
                {
                    // NaN means no such obstacle is active in this frame, so nothing is recorded.
                    float v = b.Value();
                    if (!float.IsNaN(v))
                        seen[b.Key].Add(v);
                }
            }
            Assert.False(GameController.gc.gameover);
            foreach (var s in seen)
            {
                // Each script must have been seen, and its values must spread by more than 0.1.
                // For example, a rotation from 0 to 30 degrees passes and a still one fails.
                Assert.True(s.Value.Count > 0 && s.Value.Max() - s.Value.Min() > 0.1f, s.Key + " did nothing");
            }
        }

        [Fact]
        public void Analytics_StartsWithTheScene_LogsEvents()
        {
            var p = new Play().ToMenu();
            Assert.Contains("Analytics user property: sign_up_method = Memo", p.log);
            Assert.Same(AnalyticsManager._Instance, GameObject.Find("Analytics").GetComponent<AnalyticsManager>());
            // Session.Capture returns only what this action logs. An event without a parameter
            // prints no brackets, and the float prints as 1.5.
            string events = Session.Capture(() =>
            {
                AnalyticsManager._Instance.LogEvent("level_start", "world", 2);
                AnalyticsManager._Instance.LogEvent("score", "best", 1.5f);
                AnalyticsManager._Instance.LogEvent("share");
            });
            Assert.Equal("Analytics event: level_start (world = 2)\nAnalytics event: score (best = 1.5)\nAnalytics event: share\n", events);
        }

        [Fact]
        public void Promo_CallbacksCountTheExposure_ReachTheListener()
        {
            // A player past both tutorials: a run on the earth ends at its first spike.
            var p = new Play().ToMenu().TutorialsDone();
            Assert.True(AlvaRaSDK._Instance.initialized);
            // Six seconds is enough for the run to end. The first game over raises promoCount to
            // 1, and the second leaves it there.
            p.Do("click StartButton", "wait 6");
            Assert.True(GameController.gc.gameover);
            Assert.Equal(1, GameMaster.promoCount);
            p.Do("click StartButton", "wait 6");
            Assert.Equal(2, GameMaster.gamePlayed);
            Assert.Equal(1, GameMaster.promoCount);

            GameObject phoneSide = GameObject.Find("AlvaraPromoManager");
            // The messages call the listener's handlers by name. The expected text has init and
            // show success, then the failure and its reason, and nothing for getAwardSuccess or
            // for the init sent after the listener is disabled.
            string said = Session.Capture(() =>
            {
                phoneSide.SendMessage("pushInitSuccess", null);
                phoneSide.SendMessage("pushShowSuccess", null);
                phoneSide.SendMessage("AlvaraPromoFailed", "no fill");
                phoneSide.SendMessage("getAwardSuccess", "10");
                phoneSide.GetComponent<AlvaraPromoEventListener>().enabled = false;
                phoneSide.SendMessage("pushInitSuccess", null);
            });
            Assert.Equal("push plat init success\npush plat show success\nalvara failed\nno fill\n", said);
        }

        [Theory]
        [InlineData("en_US.UTF-8", "Play", "Welcome to", "The Earth", "title_en")]
        [InlineData("zh_CN.UTF-8", "开始", "欢迎来到", "地球", "title_zh-CHS")]
        [InlineData("zh_TW.UTF-8", "開始", "歡迎來到", "地球", "title_zh-CHT")]
        public void Texts_FollowTheSystemLanguage(string locale, string play, string welcome, string world, string title)
        {
            // InLocale runs the whole Play under the given locale. The labels and the title art
            // follow the language, and the two Chinese scripts each get their own.
            InLocale(locale, () =>
            {
                string look = new Play().ToMenu().Look();
                Assert.Contains("text StartButtonLabel: " + play + "\n", look);
                Assert.Contains("text ScoreText: " + welcome + "\n", look);
                Assert.Contains("text MaxScoreText: " + world + "\n", look);
                Assert.Equal(title, GameObject.Find("TitleArt").GetComponent<Image>().sprite.name);
            });
        }
    }
}

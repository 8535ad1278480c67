// The rules the core jobs rest on: world unlocking and star counting, the branches after a game over, the save file,
// and the guard against starting a locked world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game.Tests.CoreJobsTests;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own Play and takes it to the menu before touching the static GameMaster
    /// and controller state it asserts on. Play(keepSave: true) reopens the game over the save the
    /// earlier Play wrote, which is how the save tests check a round trip.
    /// </summary>
    public class CoreRulesTests
    {
        [Fact]
        public void Worlds_OpenByStarThresholds_StarsCountedUpToTheWorldsMax()
        {
            var p = new Play().ToMenu();
            Assert.Equal(new[] { 0, 10, 30, 50, 70, -1 }, GameMaster.worlds.Select(w => w.neededStarToOpen));
            // These maxima add up to 100 stars over the six worlds.
            Assert.Equal(new[] { 12, 22, 20, 20, 20, 6 }, GameMaster.worlds.Select(w => w.maxStar));
            Assert.Equal(new[] { false, false, false, false, false, true }, GameMaster.worlds.Select(w => w.commingSoon));

            // The wait lets the slide to the second world finish before ChangeWorld is asked about
            // it.
            p.Do("key RightArrow", "wait 2");                 // the moon opens at 10 stars
            GameMaster.collectedStars = 9;
            // 9 is one short of the threshold of 10, so neither check may pass; with || either one
            // returning true fails the assert.
            Assert.False(ChangeWorld.change.IsWorldOpen() || ChangeWorld.change.WorldStarCheck());
            GameMaster.collectedStars = 10;
            // Exactly 10 passes both checks, so the threshold counts as met when equal.
            Assert.True(ChangeWorld.change.IsWorldOpen() && ChangeWorld.change.WorldStarCheck());
            // Two left presses from the second world go past the first world and wrap round to the
            // last, the coming-soon one.
            p.Do("key LeftArrow", "wait 2", "key LeftArrow", "wait 2");
            GameMaster.collectedStars = 1000;                 // under construction: no number of stars opens it
            Assert.False(ChangeWorld.change.WorldStarCheck());
            // One right press from the last world wraps back to the first world, Earth.
            p.Do("key RightArrow", "wait 2");

            // Earth's last star completes it; a star beyond the world's max counts for nothing.
            GameMaster.collectedStars = 20;
            // With 11 of Earth's 12 stars and 20 in total, one StarUp should give 11→12 and 20→21
            // and set completeStars.
            GameMaster.worlds[0].collectedStar = 11;
            GameController.gc.StarUp();
            Assert.Equal(12, GameMaster.worlds[0].collectedStar);
            Assert.Equal(21, GameMaster.collectedStars);
            Assert.True(GameMaster.worlds[0].completeStars);
            Assert.Contains("text LevelStarsText: Complete!", p.Look());
            // A second StarUp at Earth's cap of 12 changes neither count, so the total isn't
            // raised past what the world allows.
            GameController.gc.StarUp();
            Assert.Equal(12, GameMaster.worlds[0].collectedStar);
            Assert.Equal(21, GameMaster.collectedStars);
        }

        [Fact]
        public void Load_MendsSaveFromAnotherDesign_KeepsProgress()
        {
            var p = new Play().ToMenu();
            // The next lines mix progress the load must keep (best score, stars) with design
            // values it must not keep: a changed threshold and name, a seventh world, and a star
            // list of the wrong length.
            GameMaster.worlds[0].bestScore = 7;
            GameMaster.worlds[0].collectedStar = 2;
            GameMaster.worlds[1].neededStarToOpen = 99;
            GameMaster.worlds[1].name = "oldMoon";
            GameMaster.worlds.Add(new WorldClass("gone", 5, 0, 3, 6, false, false, false, false, -50, 3.2f));
            // A single false flag on Earth is progress that must come back as it was.
            GameMaster.worldsStar[0][0] = false;
            GameMaster.worldsStar[1] = new List<bool> { false, false, false };   // a list of another length
            GameMaster.gameMaster.Save();

            // Over this save, the load keeps the built-in design (six worlds, threshold 10, the
            // name "moon") but copies per-player values (best 7, two stars). A star list whose
            // length no longer matches is replaced by a full list of 22 true flags.
            p = new Play(keepSave: true).ToMenu();
            Assert.Equal(6, GameMaster.worlds.Count);
            Assert.Equal(10, GameMaster.worlds[1].neededStarToOpen);
            Assert.Equal("moon", GameMaster.worlds[1].name);
            Assert.Equal(7, GameMaster.worlds[0].bestScore);
            Assert.Equal(2, GameMaster.worlds[0].collectedStar);
            // Earth's saved list has the right length of 12, so it is kept as saved: false, then
            // eleven true.
            Assert.Equal(new[] { false }.Concat(Enumerable.Repeat(true, 11)), GameMaster.worldsStar[0]);
            Assert.Equal(Enumerable.Repeat(true, 22), GameMaster.worldsStar[1]);
            // The restored best score must also show on the menu, not just sit in GameMaster.
            Assert.Contains("MaxScoreText: Best: 7", p.Look());
        }

        [Fact]
        public void GameOver_PromoOnce_InterstitialOnFourth_RateOnFifth()
        {
            // TutorialsDone skips the tutorial pauses, so each start runs straight on to the fall
            // that Die waits for.
            var p = new Play().ToMenu().TutorialsDone();
            var seen = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                seen.Add(Die(p));
            }
            // Over five deaths from a new save: the first game over brings the promo, the second
            // and third nothing, the fourth an interstitial and the fifth the rate popup.
            Assert.Equal(new[] { "promo", "", "", "interstitial", "rate" }, seen);
            Assert.Equal(5, GameMaster.gamePlayed);
            // Five deaths from the starting five lives leave none, so each run spends exactly one
            // life.
            Assert.Equal(0, GameMaster.life);
        }

        /// <summary>
        /// played is the count before the run, and the run raises it by one. So 19 tests the
        /// twentieth game over and 4 tests the fifth.
        /// </summary>
        [Theory]
        [InlineData(19, false, "rate")]                      // the rate popup goes before the interstitial
        [InlineData(19, true, "interstitial")]
        [InlineData(4, true, "promo")]                       // rated: the fifth game falls through to the promo
        public void GameOver_BranchOrder(int played, bool rated, string expected)
        {
            var p = new Play().ToMenu().TutorialsDone();
            GameMaster.gamePlayed = played;
            GameMaster.rated = rated;
            // Die joins every branch it sees into one string, so an exact match also shows that no
            // other branch fired on the same game over.
            Assert.Equal(expected, Die(p));
        }

        [Fact]
        public void SaveAndLoad_EveryPlayerDataField()
        {
            new Play().ToMenu();
            // PlayerData is found by name through reflection, so a field added to it joins this
            // test with no edit here.
            Type data = typeof(GameMaster).Assembly.GetType("PlayerData");
            // worlds and worldsStar are left out because their rows are checked by hand below.
            // Every other PlayerData field needs a public static GameMaster field of the same
            // name; otherwise GetField gives null and the next assert fails.
            var fields = data.GetFields().Where(f => f.Name != "worlds" && f.Name != "worldsStar")
                .Select(f => typeof(GameMaster).GetField(f.Name, BindingFlags.Public | BindingFlags.Static)).ToList();
            Assert.DoesNotContain(null, fields);
            var saved = new Dictionary<FieldInfo, object>();
            // n gives each field its own value, so two fields swapped in save or load could not
            // both still compare equal.
            int n = 0;
            foreach (FieldInfo f in fields)
            {
                saved[f] = Distinct(f, ++n);
                f.SetValue(null, saved[f]);
            }
            // The world lists aren't among the reflected fields, so one change is made by hand to
            // each, on the third world.
            GameMaster.worlds[2].bestScore = 9;
            GameMaster.worlds[2].attempt = 4;
            GameMaster.worldsStar[2][3] = false;
            GameMaster.gameMaster.Save();

            // Each field is reset to its type's default before loading: 0, false, an empty list,
            // DateTime.MinValue or the enum's zero. A value that matches afterwards can only have
            // come from the save.
            foreach (FieldInfo f in fields)
            {
                f.SetValue(null, Activator.CreateInstance(f.FieldType));
            }
            // Starting from empty world lists checks that Load rebuilds all six worlds, not only
            // mends the entries that already exist.
            GameMaster.worlds = new List<WorldClass>();
            GameMaster.worldsStar = new List<List<bool>>();
            GameMaster.gameMaster.Load();

            foreach (FieldInfo f in fields)
            {
                object now = f.GetValue(null);
                IEnumerable list = now as IEnumerable;
                // A loaded list is a new object, so lists are compared item by item; a string is
                // also IEnumerable but is compared whole.
                if (list != null && !(now is string))
                    Assert.True(((IEnumerable)saved[f]).Cast<object>().SequenceEqual(list.Cast<object>()), f.Name);
                else
                    Assert.True(Equals(saved[f], now), f.Name + ": " + saved[f] + " became " + now);
            }
            Assert.Equal(6, GameMaster.worlds.Count);
            Assert.Equal(9, GameMaster.worlds[2].bestScore);
            Assert.Equal(4, GameMaster.worlds[2].attempt);
            Assert.False(GameMaster.worldsStar[2][3]);
            // The flag next to the changed one staying true shows that only the single saved
            // change came back.
            Assert.True(GameMaster.worldsStar[2][2]);
        }

        [Fact]
        public void StartingALockedWorld_Refused()
        {
            var p = new Play().ToMenu();
            // With the starting star count the second world is locked, so its start button offers
            // nothing to press.
            p.Do("key RightArrow", "wait 2");
            Assert.Contains("no button to press", p.Do("click StartButton"));
            GameController.gc.OnRestart();                   // the start, were its button pressed anyway
            p.Do("wait 1.5");
            // OnRestart on a locked world ends at once as a game over with the character hidden,
            // and spends no life, game count or world attempt.
            Assert.True(GameController.gc.gameover);
            Assert.False(GameController.gc.character.activeSelf);
            Assert.Equal(5, GameMaster.life);
            Assert.Equal(0, GameMaster.gamePlayed);
            Assert.Equal(0, GameMaster.worlds[1].attempt);
            // The lock notice stays on the screen.
            Assert.Contains("LockText", p.Look());
        }

        // A value unlike the one a new player starts with, for each kind of saved field.
        static object Distinct(FieldInfo f, int n)
        {
            Type t = f.FieldType;
            // worldIndex has to stay a valid index into the six worlds, so it gets 3 instead of
            // 10+n.
            if (t == typeof(int)) return f.Name == "worldIndex" ? 3 : 10 + n;
            if (t == typeof(float)) return 100.5f + n;
            // Flipping the current value differs from the starting value whatever that was.
            if (t == typeof(bool)) return !(bool)f.GetValue(null);
            // The seconds part takes n, which works only while n stays under 60; a 60th field
            // would make the constructor throw.
            if (t == typeof(DateTime)) return new DateTime(2030, 1, 2, 3, 4, n);
            if (t == typeof(FriendNameEnum.Friends)) return FriendNameEnum.Friends.knox;
            if (t == typeof(List<string>)) return new List<string> { f.Name + "1", f.Name + "2" };
            if (t == typeof(List<FriendNameEnum.Friends>))
                return new List<FriendNameEnum.Friends> { FriendNameEnum.Friends.bobo, FriendNameEnum.Friends.maxx };
            // A saved field of a kind not handled above stops the test with its name, so that kind
            // needs a value added here.
            throw new InvalidOperationException("no value for " + f.Name);
        }

        // Plays a run to the fall (no jumps) and tells what the game over brought: "promo", "interstitial" or "rate".
        static string Die(Play p)
        {
            // The counts are taken before the run, so only this game over's promo and ad are
            // counted: the promo by a rise in promoCount, the ad by the log's new tail.
            int promos = GameMaster.promoCount, logged = p.log.Length;
            p.Do("click StartButton");
            // The test fails if the run hasn't ended within the limit given to Until.
            Assert.True(Until(p, () => GameController.gc.gameover, 10));
            // The wait gives the game-over branch time to show its popup or ad before they are
            // read.
            p.Do("wait 1.5");
            bool ad = p.log.Substring(logged).Contains("Ads: interstitial shown");
            string seen = (GameMaster.promoCount > promos ? "promo" : "") + (ad ? "interstitial" : "");
            // The rate popup is recognised by its pressable button. Closing it lets the next run
            // start from the menu.
            if (p.Look().Contains("button RateButton: can press"))
            {
                seen += "rate";
                p.Do("click RateCloseButton", "wait 0.6");
            }
            return seen;
        }
    }
}

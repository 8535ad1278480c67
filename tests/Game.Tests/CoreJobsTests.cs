// The core jobs (start, launch and resume, a run, dying, stars, conquering a world, switching worlds,
// settings, pause), each played through the scenes host/ builds, as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Every test starts from a new Play and drives it only through commands (click, key, wait,
    /// away, back) and the text that Look returns. The assertions read the static game state on
    /// GameMaster, GameController.gc, ChangeWorld.change and SpawnObstacles.sobs.
    /// </summary>
    public class CoreJobsTests
    {
        [Fact]
        public void Start_LogoSkippedWithSpace_LoadsGameScene()
        {
            var p = new Play();
            Assert.Contains("camera LogoCamera", p.Look());
            p.Do("key Space", "wait 0.2");                    // before timeToSkip: ignored
            Assert.DoesNotContain("Please wait", p.Look());
            // The second Space lands 0.6 s in (0.2 + 0.4), after the ignored window. 0.8 s later
            // the loading text is shown, but the logo camera is still up because the fade has not
            // finished.
            p.Do("wait 0.4", "key Space", "wait 0.8");
            string look = p.Look();
            Assert.Contains("text LoadingText: Please wait...", look);
            Assert.Contains("camera LogoCamera", look);
            p.Do("wait 0.7");                                 // the fade ends 1.2 s after the skip: scene 1 loads
            look = p.Look();
            Assert.NotNull(GameController.gc);
            Assert.Contains("camera MainCamera", look);
            Assert.DoesNotContain("LogoCamera", look);
        }

        [Fact]
        public void FirstLaunch_CreatesSaveWithSixWorlds_SecondLaunchResumes()
        {
            var p = new Play();
            // A plain new Play starts with no save file; it appears only once ToMenu has run the
            // game as far as the menu.
            string save = Path.Combine(Play.SaveFolder, "circleInfo.dat");
            Assert.False(File.Exists(save));
            p.ToMenu();
            Assert.True(File.Exists(save));
            Assert.Equal(new[] { "earth", "moon", "candyLand", "coldIce", "newTech", "underConstruction" },
                GameMaster.worlds.Select(w => w.name));
            string look = p.Look();
            // These are the values of a fresh save: no stars, 2 keys, full life, and the earth's
            // 12 stars to collect.
            foreach (string s in new[] { "StarText: 0", "KeyText: 2", "NextLifeText: Full", "ScoreText: Welcome to",
                "MaxScoreText: The Earth", "LevelStarsText: 0/12", "button StartButton: can press" })
            {
                Assert.Contains(s, look);
            }

            RunUntilScore(p, 3);                              // the two tutorials and a spike, then a fall
            int stars = GameMaster.collectedStars;
            Assert.True(stars > 0);

            // keepSave reopens the game on the file the first run wrote. The score, stars and the
            // life spent on that run must come back, and the tutorial flags are cleared once both
            // tutorials have been played through.
            p = new Play(keepSave: true).ToMenu();
            look = p.Look();
            Assert.Contains("ScoreText: Last: 3", look);
            Assert.Contains("MaxScoreText: Best: 3", look);
            Assert.Contains("StarText: " + stars, look);
            Assert.Contains("LevelStarsText: " + stars + "/12", look);
            Assert.Contains("left to refuel", look);
            Assert.Equal(4, GameMaster.life);
            Assert.False(GameMaster.jumpTutorial || GameMaster.doubleJumpTutorial);
        }

        [Fact]
        public void Run_SpendsLife_SpawnsOnLevelTimes_JumpsAndScores()
        {
            // TutorialsDone skips the tutorial bubbles, so the run below is never paused by them.
            var p = new Play().ToMenu().TutorialsDone();
            p.Do("click StartButton");
            Assert.Equal(4, GameMaster.life);
            Assert.Contains("left to refuel", p.Look());
            // Earth: the first obstacle 1 s into the run, the next 1.8 s later.
            p.Do("wait 0.9");
            Assert.Equal(0, ActiveObstacles());
            // Each wait straddles a spawn time by 0.1 s. The count is 0 at 0.9 s and 1 at 1.1 s
            // (spawn at 1.0 s), still 1 at 2.7 s, and 2 at 2.9 s (spawn at 2.8 s = 1.0 + 1.8).
            p.Do("wait 0.2");
            Assert.Equal(1, ActiveObstacles());
            p.Do("wait 1.6");
            Assert.Equal(1, ActiveObstacles());
            p.Do("wait 0.2");
            Assert.Equal(2, ActiveObstacles());

            Assert.True(Until(p, Danger, 3));
            // The ground height is read only once a hazard is in reach, before any jump, so both
            // peaks below are measured from the standing height.
            float ground = Body().position.y;
            p.Do("key Space", "wait 0.3");
            float single = Body().position.y;
            Assert.True(single > ground + 1);
            p.Do("key Space");                                // in the air: the double jump lifts again
            float top = 0;
            // The condition always returns false, so Until runs its whole 0.5 s (30 frames) and
            // only records the highest point reached. Its return value is ignored.
            Until(p, () =>
            {
                top = Math.Max(top, Body().position.y);
                return false;
            }, 0.5f);
            Assert.True(top > ground + 2.2f, "double jump peak " + (top - ground));

            // Clearing the first obstacle gives score 1. On the earth the score text shows it out
            // of 12.
            Assert.True(Until(p, () => GameController.gc.score == 1, 2));
            Assert.Contains("text ScoreText: 1/12", p.Look());
            Assert.False(GameController.gc.gameover);
        }

        [Fact]
        public void Die_GameOverWithBestScoreFlag_MenuBack()
        {
            var p = new Play().ToMenu().TutorialsDone();
            RunUntilScore(p, 2);
            Assert.True(GameController.gc.gameover);
            Assert.Equal(2, GameMaster.worlds[0].bestScore);
            string look = p.Look();
            Assert.Contains("MaxScoreText: New Best!", look);
            Assert.True(GameObject.Find("HighScoreFlag") != null);
            Assert.Contains("button StartButton: can press", look);
            Assert.DoesNotContain("PauseButton", look);
            // After a game over the start button is usable again, the pause button is gone and the
            // menu music is back.
            Assert.Contains("audio menuMusic", look);

            RunUntilScore(p, 0);                              // a worse run: no flag, the best stays
            look = p.Look();
            Assert.Contains("MaxScoreText: Best: 2", look);
            Assert.Null(GameObject.Find("HighScoreFlag"));
            Assert.Equal(2, GameMaster.worlds[0].bestScore);
            Assert.Equal(0, GameMaster.worlds[0].lastScore);
        }

        [Fact]
        public void Stars_CollectedOncePerObstacle_Remembered()
        {
            var p = new Play().ToMenu().TutorialsDone();
            RunUntilScore(p, 1);
            Assert.Equal(1, GameMaster.collectedStars);
            Assert.False(GameMaster.worldsStar[0][0]);

            p.Do("click StartButton");
            Assert.True(Until(p, () => Obstacle(0).activeSelf, 3));
            // The first obstacle's star was taken in the earlier run, so it stays hidden in this
            // one.
            Assert.False(Obstacle(0).GetComponent<EnemyClass>().star.activeSelf);
            Assert.True(Until(p, () => GameController.gc.score == 2, 8, pilot: true));
            Assert.Equal(2, GameMaster.collectedStars);      // the second obstacle's star only
            // This only ends the run. Whether it ends within 8 s is not asserted.
            Until(p, () => GameController.gc.gameover, 8);

            p = new Play(keepSave: true).ToMenu();
            Assert.Contains("StarText: 2", p.Look());
            Assert.Contains("LevelStarsText: 2/12", p.Look());
            p.Do("click StartButton");
            // After a reload both stars collected so far stay hidden, and the star count is
            // unchanged.
            Assert.True(Until(p, () => ActiveObstacles() == 2, 5));
            Assert.False(Obstacle(0).GetComponent<EnemyClass>().star.activeSelf);
            Assert.False(Obstacle(1).GetComponent<EnemyClass>().star.activeSelf);
            Assert.Equal(2, GameMaster.collectedStars);
        }

        [Fact]
        public void ConquerWorld_EndSequence_ConqueredPlusLifeAndReward()
        {
            var p = new Play().ToMenu();
            p.Do("click StartButton");
            // The pilot plays the whole earth for up to 40 s. Life is still 4 here (one spent on
            // the start) and is 5 after the game over, so conquering gives a life back.
            Assert.True(Until(p, () => p.Look().Contains("text CompleteLevelText: Earth / Conquered!"), 40, pilot: true));
            Assert.Equal(4, GameMaster.life);
            Assert.True(Until(p, () => GameController.gc.gameover, 15));
            Assert.True(GameMaster.worlds[0].conquered);
            Assert.Equal(12, GameMaster.worlds[0].bestScore);
            Assert.Equal(5, GameMaster.life);
            p.Do("wait 1");
            Assert.Contains("text DailyRewardText: World conquered! Here is your reward!", p.Look());
            // Claiming the reward takes the keys from 2 to 3.
            p.Do("click DailyClaimButton", "wait 1.5");
            Assert.Equal(3, GameMaster.collectedKeys);
            Assert.Contains("text KeyText: 3", p.Look());

            p = new Play(keepSave: true).ToMenu();
            Assert.Contains("MaxScoreText: Conquered!", p.Look());
        }

        [Fact]
        public void SwitchWorlds_ArrowsAndSidePanel_LockedAndUnderConstruction()
        {
            var p = new Play().ToMenu();
            // Each switch gets 2 s to finish before the state is read.
            p.Do("key RightArrow", "wait 2");
            Assert.Equal(1, ChangeWorld.change.worldIndex);
            Assert.Equal(BackgroundChanger.bc.skycolors[1], Camera.main.backgroundColor);   // the new world's sky
            string look = p.Look();
            // The moon stays locked while fewer than 10 stars are collected, and the start button
            // refuses to start it.
            Assert.Contains("text LockText: Collect 10 more stars to discover / The Moon", look);
            Assert.Contains("button StartButton: can't press", look);
            p.Do("key LeftArrow", "wait 2", "key LeftArrow", "wait 2");   // earth, then round to the last world
            // Two left arrows from world 1 go to 0 and then wrap to index 5, the last of the six
            // worlds.
            Assert.Equal(5, ChangeWorld.change.worldIndex);
            look = p.Look();
            Assert.Contains("text UnderConstructionText: Under Construction", look);
            Assert.DoesNotContain("LockText", look);
            Assert.Contains("button StartButton: can't press", look);

            // Ten stars is exactly the moon's unlock count, so picking it from the side panel
            // (given 0.7 s to open) makes it playable. Its total is 22 stars.
            GameMaster.collectedStars = 10;
            p.Do("click SidePanelButton", "wait 0.7", "click moon", "wait 2");
            Assert.Equal(1, ChangeWorld.change.worldIndex);
            look = p.Look();
            Assert.Contains("text MaxScoreText: The Moon", look);
            Assert.Contains("text LevelStarsText: 0/22", look);
            Assert.Contains("button StartButton: can press", look);
            p.Do("click StartButton", "wait 1.1");
            Assert.Contains("text ScoreText: 0/22", p.Look());
            // Starting a run copies the selected world into GameMaster.worldIndex.
            Assert.Equal(1, GameMaster.worldIndex);
        }

        [Fact]
        public void Settings_MusicAndSoundToggles_Saved()
        {
            var p = new Play().ToMenu();
            p.Do("click SettingsButton", "wait 1");
            p.Do("click MusicButton", "wait 0.1");
            Assert.False(GameMaster.music);
            AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
            Assert.Equal(0.05f, music.volume);                // music off, sound on: the menu tune stays, faint
            p.Do("click SfxButton", "wait 0.1");
            Assert.False(GameMaster.sfx);
            // With both music and sound off, the menu music no longer plays at all.
            Assert.DoesNotContain("audio menuMusic", p.Look());
            p.Do("click StartButton", "wait 4", "key Space", "wait 0.5");   // the tutorial bubble pauses, the jump resumes
            // The run itself plays no audio either, so no "audio " entry appears in the look.
            Assert.DoesNotContain("audio ", p.Look());

            p = new Play(keepSave: true).ToMenu();
            Assert.False(GameMaster.music || GameMaster.sfx);
            Assert.DoesNotContain("audio menuMusic", p.Look());
            p.Do("click SettingsButton", "wait 1");
            // After a reload the button sprites follow the saved settings, which shows the toggles
            // were written to the save.
            Assert.Equal("musicOff", GameObject.Find("MusicButton").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("sfxOff", GameObject.Find("SfxButton").GetComponent<UnityEngine.UI.Image>().sprite.name);
            p.Do("click MusicButton", "wait 0.1");
            Assert.Contains("audio menuMusic", p.Look());
            Assert.Equal(1f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
        }

        [Fact]
        public void Pause_ButtonEscapeAndBackground_FreezeAndResume()
        {
            var p = new Play().ToMenu().TutorialsDone();
            p.Do("click StartButton", "wait 1.2");          // the pause button grows in after 1 s
            p.Do("click PauseButton");
            AssertPaused(p, true);
            p.Do("click ResumeButton");
            AssertPaused(p, false);
            p.Do("key Escape");
            AssertPaused(p, true);
            p.Do("key Escape");
            AssertPaused(p, false);
            // Leaving the app and coming back pauses a running game, just as the button and Escape
            // do.
            p.Do("away", "back");
            AssertPaused(p, true);
            p.Do("click ResumeButton");
            AssertPaused(p, false);
        }

        /// <summary>
        /// Samples the world's z rotation and the body's height, lets 0.3 s pass, then checks that
        /// the pause flag, the title and the motion agree. When paused, the world must not turn
        /// (within 0.01 degrees) and the body must not move. When running, the world must have
        /// turned. No state may end in game over.
        /// </summary>
        static void AssertPaused(Play p, bool paused)
        {
            Transform world = GameObject.Find("World").transform;
            float z = world.eulerAngles.z, y = Body().position.y;
            p.Do("wait 0.3");
            Assert.Equal(paused, GameController.gc.pause);
            Assert.Equal(paused, p.Look().Contains("text PauseTitle: Paused"));
            // A turn that crosses the 0/360 wrap gives a large difference, which still counts as
            // moving, as it should.
            Assert.Equal(paused, Math.Abs(world.eulerAngles.z - z) < 0.01f);
            if (paused) Assert.Equal(y, Body().position.y);
            Assert.False(GameController.gc.gameover);
        }

        // ---- Shared helpers (CoreRulesTests uses them too).

        // Starts a run, jumps the obstacles until the score reaches `score`, then stops jumping until the fall.
        internal static void RunUntilScore(Play p, int score)
        {
            p.Do("click StartButton");
            // The pilot gets up to 30 s to reach the score. After that no more jumps are made, so
            // the next hazard ends the run within 10 s.
            Assert.True(Until(p, () => GameController.gc.score >= score, 30, pilot: true));
            Assert.True(Until(p, () => GameController.gc.gameover, 10));
            p.Do("wait 1.5");                                 // the menu comes back
        }

        // Runs frame by frame until the condition holds (true) or the time is up (false). The pilot presses Space as a
        // player would when a hazard on the rim comes within reach (which also answers the tutorials' bubbles).
        internal static bool Until(Play p, Func<bool> done, float seconds, bool pilot = false)
        {
            // Starting at -100 lets the pilot jump on the very first step, since f - lastJump is
            // then over 30.
            int lastJump = -100;
            // The loop takes seconds * 60 steps, for example 0.5 s gives 30. A step either presses
            // Space or waits one 60th of a second, never both.
            for (int f = 0; f < seconds * 60; f++)
            {
                if (done()) return true;
                // More than 30 steps must pass between presses, so one hazard in reach for several
                // frames triggers a single jump, not one per frame.
                if (pilot && f - lastJump > 30 && Danger())
                {
                    p.Do("key Space");
                    lastJump = f;
                }
                else p.Do("wait " + (1 / 60f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // The condition is checked once more after the last step, so a condition that comes
            // true on that step still counts.
            return done();
        }

        // A hazard on the rim 0.45 to 0.8 ahead of the character: a jump now clears it.
        static bool Danger()
        {
            foreach (GameObject g in Engine.Objects)
            {
                // Only active objects tagged "enemy" count. Pooled hazards that are switched off,
                // or whose parent is off, are skipped.
                if (g.tag != "enemy" || !g.activeInHierarchy) continue;
                Vector3 at = g.transform.position;
                // Objects at height 2 or below are not treated as hazards, however close they are
                // in x.
                if (at.x > -0.8f && at.x < -0.45f && at.y > 2f) return true;
            }
            return false;
        }

        /// <summary>
        /// Indexes the spawner's list of obstacles for the current level, in its own order.
        /// </summary>
        internal static GameObject Obstacle(int i) { return SpawnObstacles.sobs.levelObstacles[i]; }

        /// <summary>
        /// Counts the children of the spawn parent whose own activeSelf is set. A child under an
        /// inactive parent would still be counted.
        /// </summary>
        internal static int ActiveObstacles()
        {
            Transform pool = SpawnObstacles.sobs.spawnPosParent.transform;
            int n = 0;
            for (int i = 0; i < pool.childCount; i++)
            {
                if (pool.GetChild(i).gameObject.activeSelf) n++;
            }
            return n;
        }
    }
}

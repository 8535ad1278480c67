// The rules under the achievements (AchievementSystem): which achievement names the game's state gives, each
// queued once while signed out.
using Xunit;

namespace Game.Tests
{
    public class AchievementRulesTests
    {
        [Fact]
        public void Names_FollowTheStateAtEachThreshold_QueuedOnce()
        {
            // Signed out, past both tutorials: a run on the earth ends at its first spike.
            var p = Play.SignedOut().TutorialsDone();
            GameMaster.worlds[0].conquered = true;
            GameMaster.worlds[0].completeStars = true;
            GameMaster.worlds[1].conquered = true;
            GameMaster.worlds[2].completeStars = true;
            GameMaster.jumpCount = 1000;
            GameMaster.collectedStars = 50;
            p.Do("click StartButton", "wait 6");
            Assert.True(GameController.gc.gameover);
            string[] atGameOver = { "0_conq", "0_star", "0_done", "1_conq", "2_star", "gotit", "100_jump", "500_jump",
                "1000_jump", "15_star", "30_star", "50_star" };
            Assert.Equal(atGameOver, GameMaster.retryToAchieve);

            // A second game over queues nothing twice; spending the last keys on a character adds "nokey" and its name.
            p.Do("click StartButton", "wait 6");
            Assert.Equal(atGameOver, GameMaster.retryToAchieve);
            GameMaster.collectedKeys = 3;
            p.Do("click StoreButton", "wait 1", "click zyzo", "click BuyButton");
            Assert.Equal(0, GameMaster.collectedKeys);
            Assert.Equal(new[] { "nokey", "zyzo" }, GameMaster.retryToAchieve.GetRange(atGameOver.Length, 2));
        }
    }
}

// The rules under the menu jobs: the life timer and refuel, keys and their bounds, the jackpot's rewards, the store.
using System;
using System.Collections.Generic;
using Xunit;
using static Game.Tests.MenuJobsTests;
using static Game.Tests.Play;
using Friends = FriendNameEnum.Friends;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts a new Play at the menu and reads the screen through helpers. Text gives
    /// null for a text that isn't present, which the jackpot test uses to tell which reward came.
    /// </summary>
    public class EconomyRulesTests
    {
        [Fact]
        public void LifeTimer_HourPastDue_NeverBeyondTheSlots()
        {
            var p = new Play().ToMenu();
            // One life left, the next due an hour ago: the slots fill and the timer rests.
            GameMaster.life = 1;
            // With the next life due an hour ago, every empty slot is overdue. The count must stop
            // at the 5 slots, and the timer text must show Full instead of counting down.
            GameMaster.time = DateTime.Now.AddMinutes(-60);
            p.Do("wait 0.1");
            Assert.Equal(5, GameMaster.life);
            Assert.Equal("Full", Text(p, "NextLifeText"));
        }

        [Fact]
        public void Keys_CappedAtTheMax_KeySmithAndDailyRewardGiveNoneThere()
        {
            var p = new Play().ToMenu();
            // The jackpot's two keys at 19 make 20, the most a player carries; another key is refused.
            GameMaster.collectedKeys = 19;
            GameController.gc.GetKey(2);
            GameController.gc.GetKey(1);
            Assert.Equal(20, GameMaster.collectedKeys);
            // At the cap the counter reads MAX instead of the number.
            Assert.Equal("MAX", Text(p, "KeyText"));

            p.Do("click KeySmithButton", "wait 0.6");
            Assert.Equal("You have the most keys you can carry!", Text(p, "KeySmithText"));
            // With no claim button, the key smith can't push the count past the cap.
            Assert.False(ButtonShown(p, "KeySmithClaimButton"));
            p.Do("click KeySmithBackButton", "wait 0.6");

            NextDay();
            // NextDay makes the daily reward due. Going away and coming back makes the menu offer
            // it, here only as the full-keys message.
            p.Do("away", "back", "wait 0.6");
            Assert.Equal("You have the most keys you can carry!", Text(p, "DailyRewardText"));
            Assert.False(ButtonShown(p, "DailyClaimButton"));
            p.Do("click DailyBackButton", "wait 0.6");
            Assert.False(DailyReward.dr.claimRewardPanel.activeSelf);
            Assert.Equal(20, GameMaster.collectedKeys);
            // Today's date is recorded as collected even though no key was added.
            Assert.Contains(DateTime.Now.ToShortDateString(), GameMaster.collectRewardDays);
        }

        [Fact]
        public void Jackpot_FillsTheLives_OrGivesAStar_OrOneOrTwoKeys()
        {
            var p = new Play().ToMenu();
            p.Do("key LeftArrow", "wait 2");                  // the world under construction stays tinted locked
            var seen = new HashSet<string>();
            // The reward is random, so the loop spins up to 40 times and stops once all three
            // rewards have come.
            for (int i = 0; i < 40 && seen.Count < 3; i++)
            {
                // Reset before each spin: one life, so a full refill shows, and two keys as the
                // base the key reward adds to.
                GameMaster.life = 1;
                GameMaster.collectedKeys = 2;
                int stars = GameMaster.collectedStars;
                // The 2.6 s wait covers the spin before the reward texts are read.
                p.Do("click JackPotButton", "wait 0.1", "click ChanceButton", "wait 2.6");
                string life = Text(p, "JackPotLifeText"), star = Text(p, "JackPotStarText"), key = Text(p, "JackPotKeyText");
                // Only the text of the reward won is present, so the first one that isn't null
                // names it.
                if (life != null)
                {
                    Assert.Equal("Full", life);
                    Assert.Equal(GameMaster.maxLife, GameMaster.life);
                    seen.Add("life");
                }
                else if (star != null)
                {
                    Assert.Equal("X1", star);
                    Assert.Equal(stars + 1, GameMaster.collectedStars);
                    Assert.Equal((stars + 1).ToString(), Text(p, "StarText"));
                    Assert.Equal(WorldMaterialChanger.wmc.lockColor, WorldMaterialChanger.wmc.MatColor);
                    seen.Add("star");
                }
                else
                {
                    Assert.Matches("^X[12]$", key);
                    // The key reward is 1 or 2. For example, X2 on the base of 2 leaves 4 keys.
                    Assert.Equal(2 + int.Parse(key.Substring(1)), GameMaster.collectedKeys);
                    seen.Add("key");
                }
                // Going back to the world screen makes the next spin start from the same place.
                p.Do("click BackToWorldButton");
            }
            Assert.Equal(3, seen.Count);
        }

        [Fact]
        public void Store_ExactPriceBuys_BrowsingKeepsTheEquipped_ChoiceSaved()
        {
            var p = new Play().ToMenu();
            GameMaster.collectedKeys = 5;
            // The 5 keys pay lulu's price exactly and leave 0, so a balance equal to the price is
            // enough to buy.
            p.Do("click StoreButton", "wait 0.6", "click lulu", "click BuyButton");
            Assert.Equal(0, GameMaster.collectedKeys);
            Assert.Contains(Friends.lulu, GameMaster.buyedCharacters);
            Assert.Equal(Friends.lulu, GameMaster.currentCharName);

            // Browsing another friend changes the name and price shown, but the equipped friend
            // stays lulu.
            p.Do("click pigy");
            Assert.Equal("pigy", Text(p, "CharacterName"));
            Assert.Equal("X19", Text(p, "PriceText"));
            Assert.Equal(Friends.lulu, GameMaster.currentCharName);

            // Reopening over the save shows the choice was stored. The store opens on lulu,
            // unlocked and ticked, and the default bobo is no longer ticked.
            p = new Play(keepSave: true).ToMenu();
            p.Do("click StoreButton", "wait 0.6");
            Assert.Equal("lulu", Text(p, "CharacterName"));
            Assert.False(Friend("lulu").lockSprite.activeSelf);
            Assert.True(Friend("lulu").selectedTick.activeSelf);
            Assert.False(Friend("bobo").selectedTick.activeSelf);
        }

        [Fact]
        public void Store_TooFewKeys_RefusedWithTheErrorSound()
        {
            var p = new Play().ToMenu();
            // The starting 2 keys don't reach zyzo's price. After the error sound, the keys, the
            // owned list and the equipped friend are as they were.
            p.Do("click StoreButton", "wait 0.6", "click zyzo", "click BuyButton");
            Assert.Contains("audio error", p.Look());
            Assert.Equal(2, GameMaster.collectedKeys);
            Assert.DoesNotContain(Friends.zyzo, GameMaster.buyedCharacters);
            Assert.Equal(Friends.bobo, GameMaster.currentCharName);
        }
    }
}

/*
 * Checks how chips map to a level and which amounts depend on that level. It covers exact
 * threshold boundaries, random purses that must map back to their own level, the signed
 * level-change string, the three stakes per level and mode, and the dealer, video and pack rewards
 * read through Parameters. Tests that seed Unity's random generator or touch stored prefs or the
 * language run inside a Fresh scope.
 */
using System.Linq;
using BigTwo.NgonNgu;
using Config;
using Xunit;

namespace BigTwo.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Each pair sits one chip either side of a threshold: 26749 stays at 0 and 26750 reaches
        /// 1, 430163 is 2 and 430164 is 3. Chips far past the last threshold still give 10.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(26749, 0)]
        [InlineData(26750, 1)]
        [InlineData(430163, 2)]
        [InlineData(430164, 3)]
        [InlineData(2483983211, 9)]
        [InlineData(2483983212, 10)]
        [InlineData(99999999999, 10)]
        public void ChipsGiveTheLevelWhoseThresholdTheyReached(long chips, int level)
        {
            Assert.Equal(level, LevelManager.MoneyToLevel(chips));
        }

        [Fact]
        public void ARandomPurseAtALevelIsOfThatLevel()
        {
            using (new Fresh())
            {
                // A fixed seed makes the 220 draws (11 levels, 20 each) repeat from run to run.
                UnityEngine.Random.InitState(7);
                for (int level = 0; level <= 10; level++)
                {
                    for (int n = 0; n < 20; n++)
                    {
                        long chips = LevelManager.RandomMoneyAtLevel(level);
                        Assert.Equal(level, LevelManager.MoneyToLevel(chips));
                        Assert.True(chips >= 200);
                    }
                }
            }
        }

        [Fact]
        public void CheckLevelUpNamesTheNewLevelWithItsDirection()
        {
            using (new Fresh())
            {
                // The second argument is the level held before. 95414 chips sit at level 2, so
                // coming from 1 gives '+' and the level 2 name. 26749 drops to 0 with '-', and
                // 26750 stays at 1, which returns an empty string.
                Assert.Equal("+" + NgonNguFactory.Instance.Level(2), LevelManager.CheckLevelUp(95414, 1));
                Assert.Equal("-" + NgonNguFactory.Instance.Level(0), LevelManager.CheckLevelUp(26749, 1));
                Assert.Equal("", LevelManager.CheckLevelUp(26750, 1));
            }
        }

        [Theory]
        [InlineData(95414, KieuChoi.DemLa, "500,1000,1500")]
        [InlineData(0, KieuChoi.NhatAnTat, "2500,1500,1000")]
        [InlineData(12955650082, KieuChoi.TruyenThong, "5000000,3000000,2000000")]
        public void TheStakesOnOfferFollowTheLevelAndMode(long chips, KieuChoi mode, string stakes)
        {
            Assert.Equal(stakes, string.Join(",", LevelManager.GetMoneyBet(chips, mode).Select(s => (long)s)));
        }

        [Theory]
        [InlineData(0, 900, 1800)]
        [InlineData(95414, 4500, 9000)]
        [InlineData(2483983211, 900000, 1800000)]
        [InlineData(12955650082, 900000, 1800000)]
        public void DealerAndVideoRewardsFollowTheLevel(long chips, long dealer, long video)
        {
            using (new Fresh())
            {
                ZPlayerPrefs.SetLong("chipPlayer", chips);
                var parameters = new Parameters();

                Assert.Equal(dealer, (long)parameters.DealerSalary);
                Assert.Equal(video, (long)parameters.VideoSalary);
                long tet = parameters.ThuongTetSalary;
                // In every row the video reward is twice the dealer reward, and the Tet reward is
                // asserted only as a range.
                Assert.InRange(tet, 2 * video, 4 * video);
            }
        }

        [Theory]
        [InlineData("10k", 30000)]
        [InlineData("500k", 20000000)]
        public void ABoughtPackPaysItsChips(string id, long chips)
        {
            Assert.Equal(chips, (long)new Parameters().GetCardSalary(id));
        }

        [Theory]
        [InlineData(20000, 100000)]
        [InlineData(30000, 300000)]
        public void ACardPricePaysItsListedChipsOrTenTimesItself(long price, long chips)
        {
            Assert.Equal(chips, (long)new Parameters().GetCardSalary(price));
        }
    }
}

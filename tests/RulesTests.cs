using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BigTwo.Tests
{
    // Card c: rank c / 4 (0 three, 1 four ... 11 ace, 12 two), suit c % 4.
    public class RulesTests
    {
        private static List<int> Cards(string s)
        {
            return s.Split(',').Select(int.Parse).ToList();
        }

        // A hand as the table builds it from the chosen cards (RealPlay): its type, top card the highest.
        private static HitCard Hand(string s)
        {
            List<int> cards = Cards(s);
            return new HitCard(GameRules.KiemTraBaiHopLe(new List<int>(cards)), 0, 0, cards);
        }

        [Theory]
        [InlineData("21", 1)]               // single
        [InlineData("9,8", 2)]              // pair of fives
        [InlineData("8,12", 0)]             // two ranks
        [InlineData("23,20,21", 3)]         // three eights
        [InlineData("20,21,24", 0)]         // not one rank
        [InlineData("0,1,2,3", 0)]          // four cards are no hand
        [InlineData("16,0,10,5,15", 5)]     // 3 4 5 6 7 of mixed suits
        [InlineData("1,9,21,33,45", 6)]     // five of suit 1
        [InlineData("8,9,10,40,41", 7)]     // fives full of kings
        [InlineData("28,29,30,31,4", 8)]    // four tens and a four
        [InlineData("2,6,10,14,18", 9)]     // 3 to 7 of suit 2
        [InlineData("0,1,8,20,33", 0)]      // pair and three singles
        [InlineData("0,5,8,12,20", 0)]      // a gap in the run
        public void KiemTraBaiHopLeAndWhatTypeNameTheHand(string cards, int type)
        {
            Assert.Equal(type, GameRules.KiemTraBaiHopLe(Cards(cards)));
        }

        [Theory]
        [InlineData("4", "3", true)]                               // rank before suit
        [InlineData("51", "50", true)]                             // same rank: higher suit
        [InlineData("3", "4", false)]                              // lower single
        [InlineData("8,11", "9,10", true)]
        [InlineData("8,9", "10,11", false)]                        // lower pair
        [InlineData("20", "8,9", false)]                           // a single does not answer a pair
        [InlineData("8,9,10", "4,5,6", true)]
        [InlineData("1,9,17,25,37", "28,33,38,43,47", true)]      // flush over a higher straight
        [InlineData("28,33,38,43,47", "1,9,17,25,37", false)]
        [InlineData("0,1,2,4,5", "3,11,19,35,51", true)]          // full house over flush
        [InlineData("40,41,42,43,0", "0,1,2,4,5", true)]          // four of a kind over full house
        [InlineData("0,4,8,12,16", "44,45,46,47,1", true)]        // straight flush over four
        [InlineData("0,5,10,15,16", "4,9,14,19,20", false)]       // lower straight
        [InlineData("0,4,8,12,16", "1,5,9,13,17", false)]         // lower straight flush
        public void SoSanhLetsOnlyAHigherHandOfTheSameTypeOrAStrongerFiveCardTypeBeatTheTable(string hit, string table, bool beats)
        {
            Assert.Equal(beats, GameRules.SoSanh(Hand(hit), Hand(table)));
            Assert.True(GameRules.SoSanh(Hand(hit), null));
        }

        [Fact]
        public void AFullHouseFromTheScanIsRankedByItsThree()
        {
            var scan = new ScanList();
            HitCard foursOverThrees = scan.FullHouse7(Cards("4,5,6,0,1")).Single();
            HitCard threesOverTwos = scan.FullHouse7(Cards("0,1,2,48,49")).Single();

            Assert.True(GameRules.SoSanh(foursOverThrees, threesOverTwos));
            Assert.False(GameRules.SoSanh(threesOverTwos, foursOverThrees));
        }

        [Theory]
        [InlineData("9,4,5,2,1,0", "7:0,1,2,4,5 1:9")]            // the full house takes the three and the pair
        [InlineData("40,18,14,10,6,2", "9:2,6,10,14,18 1:40")]    // the straight flush, not a flush or a straight
        [InlineData("8,3,2,1,0", "8:0,1,2,3,8")]
        [InlineData("30,16,15,10,5,0", "5:0,5,10,15,16 1:30")]
        [InlineData("51,22,20,3,0", "2:0,3 2:20,22 1:51")]
        public void ScanSplitsAHandIntoItsStrongestHands(string hand, string hits)
        {
            List<HitCard> found = QuetBai.Scan(Cards(hand));

            var names = found.Select(h => h.Type + ":" + string.Join(",", h.ListCard.OrderBy(c => c))).OrderBy(n => n);
            Assert.Equal(hits.Split(' ').OrderBy(n => n), names);
        }

        [Fact]
        public void SortingAHandByItsHandsKeepsEveryCard()
        {
            // Two of its hands hold the same two: their order must be consistent.
            List<int> hand = Cards("31,5,21,27,10,23,6,47,9,51,3,43,35");

            Assert.Equal(hand.OrderBy(c => c), GameRules.XepBai(hand).OrderBy(c => c));
        }

        [Fact]
        public void PassesEndTheRoundAndTheLastHitterLeadsTheNext()
        {
            using (new Fresh())
            {
                var turns = new TurnManager(4, 0);
                turns.SetCountPlayerInRound(0);
                turns.NextTurn();
                Assert.Equal(1, turns.GetCurrentTurn());

                foreach (int seat in new[] { 1, 2 })
                {
                    turns.SetFalseRound(seat);
                    turns.NextTurn();
                    Assert.Equal(seat + 1, turns.GetCurrentTurn());
                    Assert.False(turns.NeedReset);
                }

                turns.SetFalseRound(3);
                turns.NextTurn();
                Assert.True(turns.NeedReset);

                turns.ResetNewRound();
                Assert.Equal(0, turns.GetCurrentTurn());
                turns.NextTurn();
                Assert.Equal(1, turns.GetCurrentTurn());
            }
        }

        [Fact]
        public void WhenEverySeatPassesBeforeAnyoneFinishedTheNextSeatStillPlayingLeads()
        {
            using (new Fresh())
            {
                var turns = new TurnManager(4, 0);
                turns.SetCountPlayerInRound(0);
                turns.SetCong(3);
                foreach (int seat in new[] { 0, 1, 2, 3 })
                {
                    turns.SetFalseRound(seat);
                }
                turns.NextTurn();
                Assert.True(turns.NeedReset);

                turns.ResetNewRound();
                Assert.Equal(0, turns.GetCurrentTurn());
            }
        }

        [Fact]
        public void AFinishedSeatGetsNoMoreTurns()
        {
            using (new Fresh())
            {
                var turns = new TurnManager(4, 0);
                turns.SetCountPlayerInRound(0);
                turns.NextTurn();
                turns.NextTurn();
                turns.NextTurn();
                turns.SetHadWin(3);
                foreach (int seat in new[] { 0, 1, 2, 0 })
                {
                    turns.NextTurn();
                    Assert.Equal(seat, turns.GetCurrentTurn());
                }
            }
        }

        [Fact]
        public void WhenAFinishedSeatsLastHandStandsTheNextSeatLeads()
        {
            using (new Fresh())
            {
                var turns = new TurnManager(4, 0);
                turns.SetCountPlayerInRound(0);
                turns.SetHadWin(0);
                turns.NextTurn();
                foreach (int seat in new[] { 1, 2, 3 })
                {
                    Assert.Equal(seat, turns.GetCurrentTurn());
                    turns.SetFalseRound(seat);
                    turns.NextTurn();
                }
                Assert.True(turns.NeedReset);

                turns.ResetNewRound();
                Assert.Equal(1, turns.GetCurrentTurn());
                Assert.Equal(3, turns.GetSoNguoiChoiConDanh);
                turns.NextTurn();
                turns.NextTurn();
                turns.NextTurn();
                Assert.Equal(1, turns.GetCurrentTurn());
            }
        }
    }
}

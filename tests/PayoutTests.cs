using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BigTwo.Tests
{
    // Card c: rank c / 4 (12 is a two; 48 and 49 the black twos), suit c % 4. A seat for each rank given.
    public class PayoutTests
    {
        private static List<long> Longs(string s)
        {
            return s.Split(',').Select(long.Parse).ToList();
        }

        private static List<int> Cards(string s)
        {
            return s == "" ? new List<int>() : s.Split(',').Select(int.Parse).ToList();
        }

        [Theory]
        // Counting cards: a loser pays a bet a card, two with ten or more, 39 when scooped; the first takes it all.
        [InlineData(KieuChoi.DemLa, 10, "1,4,4,5", "|1,5,9,13,17,21,25,29,33,37|2,6,10,14,18,22,26,30,34|3,7,11,15,19,23,27,31,35,39,43,44,45",
            "100000,100000,100000,100000", "680,-200,-90,-390")]
        // Traditional: last pays the first two bets, third pays the second one; last's twos (black one bet,
        // red two) go to the third.
        [InlineData(KieuChoi.TruyenThong, 100, "3,1,4,2", "||50,48,5|",
            "100000,100000,100000,100000", "200,200,-500,100")]
        // Traditional, scooped: three bets and the two left to the first.
        [InlineData(KieuChoi.TruyenThong, 100, "1,2,3,5", "|||0,1,10,11,16,17,26,27,32,33,42,43,51",
            "100000,100000,100000,100000", "500,100,-100,-500")]
        // First takes all: three bets shared by the losers, plus each two left.
        [InlineData(KieuChoi.NhatAnTat, 90, "1,4,4,4", "|51,4,9|8,13|20,25,30,35,40",
            "100000,100000,100000,100000", "450,-270,-90,-90")]
        // Caps: a loser pays at most his chips, a winner takes at most his own.
        [InlineData(KieuChoi.DemLa, 10, "1,4,4,5", "|1,5,9,13,17,21,25,29,33,37|2,6,10,14,18,22,26,30,34|3,7,11,15,19,23,27,31,35,39,43,44,45",
            "300,150,1000,1000", "300,-150,-90,-390")]
        [InlineData(KieuChoi.TruyenThong, 100, "3,1,4,2", "||50,48,5|",
            "100000,100000,400,100000", "100,200,-400,100")]
        // Traditional, two seats: the loser pays two bets and his twos to the winner (four entries still).
        [InlineData(KieuChoi.TruyenThong, 100, "1,2", "|48,51,5", "100000,100000", "500,-500,0,0")]
        public void TinhXuFinishPaysByModeAndRank(KieuChoi mode, long bet, string ranks, string hands, string chips, string paid)
        {
            List<int> rank = Cards(ranks);
            string[] hand = hands.Split('|');
            var players = Longs(chips).Select((c, i) => new ThongTinNguoiChoi(c, "p" + i, i)).ToList();
            var tinhXu = new TinhXu(new ThongSoVanBai(rank.Count, bet, 0, mode), players,
                Enumerable.Range(0, rank.Count).ToDictionary(i => i, i => rank[i]),
                Enumerable.Range(0, rank.Count).ToDictionary(i => i, i => Cards(hand[i])));

            Assert.Equal(Longs(paid), tinhXu.TinhXuFinish());
        }

        [Fact]
        public void AnEmptyHandHoldsNothingToPayFor()
        {
            Assert.Empty(QuetBai.QuetBaiThoi(new List<int>()));
        }

        private class Table : Enviroment
        {
            public Table(List<int> seat0, long[] chips)
                : base(new ThongSoVanBai(4, 10, 0, KieuChoi.DemLa), chips.Select((c, i) => new ThongTinNguoiChoi(c, "p" + i, i)).ToList(), new List<string>())
            {
                List<int> rest = Enumerable.Range(0, 52).Except(seat0).ToList();
                for (int i = 0; i < 4; i++)
                {
                    _danhSachBaiHienTai[i] = i == 0 ? seat0 : rest.Skip((i - 1) * 13).Take(13).ToList();
                    _danhSachXepHang[i] = (int)RankType.Not;
                }
                _tinhXu = new TinhXu(_thongSoVanBai, _thongTinNguoiChoi, _danhSachXepHang, _danhSachBaiHienTai);
            }

            public bool AnTrang() { return KiemTraAnTrang(); }

            public List<int> Ranks { get { return _danhSachXepHang.Values.ToList(); } }

            public List<long> Pay()
            {
                _kieuKetThuc = KetThucType.AnTrang;
                TinhXu();
                return soXuThayDoi;
            }
        }

        [Fact]
        public void ThirteenRanksInOneHandWinAtOnceAndEveryOtherSeatPays()
        {
            using (new Fresh())
            {
                var notRun = new Table(Testing.TestSanhToiGia_Doi2(), new long[] { 1000, 1000, 50, 1000 });
                Assert.False(notRun.AnTrang());
                Assert.All(notRun.Ranks, r => Assert.Equal((int)RankType.Not, r));

                var table = new Table(Testing.TestSanhRong(), new long[] { 1000, 1000, 50, 1000 });
                Assert.True(table.AnTrang());
                Assert.Equal(new[] { 52, 6, 6, 6 }, table.Ranks);

                // Thirteen bets each in DemLa; the seat holding 50 pays only those.
                Assert.Equal(new long[] { 310, -130, -50, -130 }, table.Pay());
                Assert.Equal(new long[] { 1310, 870, 0, 870 }, table.GetThongTinNguoiChoi.Select(p => p.SoXu));
            }
        }
    }
}

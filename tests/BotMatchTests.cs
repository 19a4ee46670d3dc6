/*
 * Runs whole matches played only by bots in each play mode and checks that chips move between
 * players with nothing gained or lost. It then checks which pair a single AI answers with. Ranks
 * reads the private _danhSachXepHang dictionary of Enviroment by reflection, so renaming that
 * field breaks the first test. The second test deals a hand, feeds three plays through
 * PlayerDanhBai in order and asks SuyNghiDanh for the reply to the last one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BigTwo;
using UnityEngine;
using Xunit;

namespace BigTwo.Tests
{
    public class BotMatchTests
    {
        /// <summary>
        /// Coroutines need a MonoBehaviour to run on; this empty one provides it.
        /// </summary>
        private class Runner : MonoBehaviour { }

        private static Dictionary<int, int> Ranks(Enviroment env)
        {
            return (Dictionary<int, int>)typeof(Enviroment).GetField("_danhSachXepHang", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(env);
        }

        [Theory]
        [InlineData(KieuChoi.DemLa)]
        [InlineData(KieuChoi.TruyenThong)]
        [InlineData(KieuChoi.NhatAnTat)]
        public void EveryAiPlaysWholeMatchesAndTheChipsMoveByTinhXu(KieuChoi mode)
        {
            using (new Fresh())
            {
                Random.InitState(7);
                // The same seeded run covers two seatings; the second shifts the names one seat
                // and puts "other" in seat 0.
                foreach (string[] seats in new[] { new[] { "franc", "dollar", "dong", "yen" }, new[] { "other", "franc", "dollar", "dong" } })
                {
                    var players = Enumerable.Range(0, 4).Select(i => new ThongTinNguoiChoi(100000, Names.TiengViet[i], i)).ToList();
                    var env = new EnviromentTest(new ThongSoVanBai(4, 10, 0, mode), players, seats.ToList());
                    Coroutine match = new GameObject("runner").AddComponent<Runner>().StartCoroutine(env.DanhBai());
                    Engine.RunUntilIdle();

                    Assert.Empty(Engine.Exceptions);
                    Assert.Contains(Ranks(env).Values, r => r == (int)RankType.First || r > 50);
                    // Chips are zero-sum: the changes add up to 0, at least one is nonzero, and
                    // each balance is 100000 plus its own change.
                    Assert.Equal(0, env.SoXuThayDoi.Sum());
                    Assert.Contains(env.SoXuThayDoi, x => x != 0);
                    for (int i = 0; i < 4; i++) Assert.Equal(100000 + env.SoXuThayDoi[i], players[i].SoXu);
                }
            }
        }

        // Seat 1, down to three cards, plays a pair of sixes. Dong and franc hold their pair of sevens
        // split between two straights; yen keeps its kings, which would leave its threes stranded.
        [Theory]
        [InlineData("dong", "0,5,8,12,16,17", "16,17")]
        [InlineData("franc", "0,5,8,12,16,17", "16,17")]
        [InlineData("yen", "0,1,20,21,40,41", "20,21")]
        public void AComputerPlayerAnswersAPairWithTheRightPairOfItsHand(string ai, string hand, string answer)
        {
            AITheHeMoi player = AIFactory.SinhAI(0, ai, 1f, null, null);
            player.TaoVanBaiMoi(hand.Split(',').Select(int.Parse).ToList());
            HitCard last = null;
            foreach (string play in new[] { "24,29,34,39,43", "44,45,46", "13,14" })
            {
                List<int> cards = play.Split(',').Select(int.Parse).ToList();
                // KiemTraBaiHopLe gets its own copy of the list, so nothing it does to that list
                // reaches the cards kept in HitCard.
                last = new HitCard(GameRules.KiemTraBaiHopLe(new List<int>(cards)), 1, 0, cards);
                player.PlayerDanhBai(last);
            }

            // A pass (null) yields an empty string, and sorting makes the comparison independent
            // of the order the AI returns its cards in.
            Assert.Equal(answer, string.Join(",", player.SuyNghiDanh(last)?.ListCard.OrderBy(c => c) ?? Enumerable.Empty<int>()));
        }
    }
}

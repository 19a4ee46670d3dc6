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
                foreach (string[] seats in new[] { new[] { "franc", "dollar", "dong", "yen" }, new[] { "other", "franc", "dollar", "dong" } })
                {
                    var players = Enumerable.Range(0, 4).Select(i => new ThongTinNguoiChoi(100000, Names.TiengViet[i], i)).ToList();
                    var env = new EnviromentTest(new ThongSoVanBai(4, 10, 0, mode), players, seats.ToList());
                    Coroutine match = new GameObject("runner").AddComponent<Runner>().StartCoroutine(env.DanhBai());
                    Engine.RunUntilIdle();

                    Assert.Empty(Engine.Exceptions);
                    Assert.Contains(Ranks(env).Values, r => r == (int)RankType.First || r > 50);
                    Assert.Equal(0, env.SoXuThayDoi.Sum());
                    Assert.Contains(env.SoXuThayDoi, x => x != 0);
                    for (int i = 0; i < 4; i++) Assert.Equal(100000 + env.SoXuThayDoi[i], players[i].SoXu);
                }
            }
        }
    }
}

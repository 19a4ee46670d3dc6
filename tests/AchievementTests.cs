/*
 * Checks the achievement list, the in-match achievement notices, progress reporting and the chip
 * medal through a Host, which takes text commands and returns what the screen shows. AtTheMenu
 * starts a game on saved data with English chosen, and AtTheTable builds on it by seeding Unity's
 * random and loading the Play scene. Tests either set ZPlayerPrefs counters before the start or
 * call GameManager.FinishMatch with a rank as its first argument. In these tests, 1 and 51 count
 * as wins, 2 as a loss and 5 as a scooped match.
 */
using System.IO;
using System.Text.Json.Nodes;
using BigTwo.Example;
using BigTwo.NgonNgu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace BigTwo.Tests
{
    public class AchievementTests
    {
        /// <summary>The game started on the saved data, English chosen before.</summary>
        private static Host AtTheMenu(Fresh game)
        {
            ZPlayerPrefs.SetString("language", "english");
            game.Restart();
            return game.Start();
        }

        /// <summary>The game started in English, then the table.</summary>
        private static Host AtTheTable(Fresh game)
        {
            Host host = AtTheMenu(game);
            // A fixed seed makes whatever the Play scene draws from Unity's random the same on
            // every run.
            Random.InitState(1);
            SceneManager.LoadScene("Play");
            host.Execute("show");
            return host;
        }

        [Fact]
        public void TheListShowsCappedProgressAchievedFirstAndRecordsAReachedTargetSilently()
        {
            using (var game = new Fresh())
            {
                // The saved counters are set before the start: a streak one short of 3, and
                // twosChopped at 12.
                ZPlayerPrefs.SetInt("winStreak", 2);
                ZPlayerPrefs.SetInt("twosChopped", 12);
                Host host = AtTheMenu(game);

                // The click returns the text of the opened list, with entries numbered from one in
                // the order shown.
                string shown = host.Execute("click AchievementIcon");

                // Entry numbers differ from achievement indices: index 7 leads as entry 1, index 1
                // follows as entry 2, and index 32 appears as entry 33.
                Assert.Contains("1. " + NgonNguFactory.Instance.Achievement(7) + " (", shown);
                Assert.Contains("10/10 done", shown);
                Assert.Contains("2. " + NgonNguFactory.Instance.Achievement(1) + " (", shown);
                Assert.Contains("33. " + NgonNguFactory.Instance.Achievement(32) + " (", shown);
                // Opening the list is enough to record the reached achievement, yet no notice
                // element is created for it.
                Assert.True(GameManager.Instance.HadAch(7));
                Assert.Null(GameObject.Find("AchievementElementNoti(Clone)"));

                // Closing first lets the next click rebuild the list, so the streak raised to 3
                // shows as a finished 3/3.
                host.Execute("click CloseAchievement");
                ZPlayerPrefs.SetInt("winStreak", 3);
                Assert.Contains(" 3/3\n", host.Execute("click AchievementIcon"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void ThreeWinsInARowShowTheNewAchievementReportProgressAndAPrefChangeSavesThePlayer()
        {
            using (var game = new Fresh())
            {
                Host host = AtTheTable(game);
                // Two wins, one of them at rank 51, leave the streak one short, so the notice must
                // not show yet.
                GameManager.Instance.FinishMatch(1, 0, 0);
                GameManager.Instance.FinishMatch(51, 0, 0);
                Assert.DoesNotContain("Win 3 match continuous", host.Execute("wait 0"));

                GameManager.Instance.FinishMatch(1, 0, 0);
                Assert.Contains("Win 3 match continuous", host.Execute("wait 0"));
                Assert.True(GameManager.Instance.HadAch(1));

                // After the third win all 33 entries are reported: a reached one as 100, a partly
                // done one as a lower percentage, 60 here.
                GameManager.Instance.ReportAllProgress();
                Assert.Equal(33, Social.ReportedProgress.Count);
                Assert.Equal(100, Social.ReportedProgress[GameIds.Achievements.ListId[0]]);
                Assert.Equal(60, Social.ReportedProgress[GameIds.Achievements.ListId[1]]);

                // A change of the chip pref alone, given two seconds, writes the player into the
                // leaderboard held in the local gamesparks.json.
                ZPlayerPrefs.SetLong("chipPlayer", 777);
                host.Execute("wait 2");
                string server = File.ReadAllText(Path.Combine(game.Dir, "gamesparks.json"));
                Assert.Contains(JsonNode.Parse(server)["leaderboards"]["LEADERBOARD"].AsObject(), e => (long)e.Value["XU"] == 777);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void ALossBreaksTheWinStreak()
        {
            using (var game = new Fresh())
            {
                Host host = AtTheTable(game);
                GameManager.Instance.FinishMatch(1, 0, 0);
                GameManager.Instance.FinishMatch(1, 0, 0);
                // The rank-2 loss between the wins restarts the streak, so only the final win
                // counts and the current value is 1.
                GameManager.Instance.FinishMatch(2, 0, 0);
                GameManager.Instance.FinishMatch(1, 0, 0);

                Assert.DoesNotContain("Win 3 match continuous", host.Execute("wait 0"));
                Assert.False(GameManager.Instance.HadAch(1));
                Assert.Equal(1, GameManager.Instance.GetCurrent(1));
            }
        }

        [Fact]
        public void TwoScoopedMatchesInARowUnlockBadLuck()
        {
            using (var game = new Fresh())
            {
                Host host = AtTheTable(game);
                GameManager.Instance.FinishMatch(5, 0, 0);
                GameManager.Instance.FinishMatch(5, 0, 0);

                Assert.Contains("So sad! Scooped 2 match continuous", host.Execute("wait 0"));
                Assert.True(GameManager.Instance.HadAch(15));
                Assert.False(GameManager.Instance.HadAch(23));
            }
        }

        [Fact]
        public void ChipsOverOneHundredBillionEarnAMedalAfterItsNotice()
        {
            using (var game = new Fresh())
            {
                // One chip above one hundred billion, saved before the start, earns the medal. The
                // notice shows first, and the medal button appears only after its OK, which also
                // saves ConBacHangBet as 1.
                ZPlayerPrefs.SetLong("chipPlayer", 100000000001);
                Host host = AtTheMenu(game);
                string shown = host.Output();
                Assert.Contains(NgonNguFactory.Instance.Congratulation, shown);
                Assert.Contains(NgonNguFactory.Instance.MedalName(0), shown);
                Assert.DoesNotContain("[Medal(Clone)]", shown);

                Assert.Contains("Medals: conbacbet", host.Execute("click ButtonOk"));
                Assert.Equal(1, ZPlayerPrefs.GetInt("ConBacHangBet"));
                Assert.Contains(NgonNguFactory.Instance.MedalInfos(0), host.Execute("click Medal(Clone)"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void AnAnnouncedMedalStaysWithoutANoticeWhenTheChipsFall()
        {
            using (var game = new Fresh())
            {
                // With the medal already announced and the default chips, the start lists the
                // medal without a notice.
                ZPlayerPrefs.SetInt("ConBacHangBet", 1);
                Host host = AtTheMenu(game);
                string shown = host.Output();

                Assert.DoesNotContain(NgonNguFactory.Instance.MedalName(0), shown);
                Assert.Contains("Medals: conbacbet", shown);
            }
        }
    }
}

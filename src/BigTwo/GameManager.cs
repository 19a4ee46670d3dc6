/*
 * Turns each finished match into ZPlayerPrefs counters and streaks, then unlocks, with a notice,
 * every achievement whose current value has reached its target in
 * GameIds.Achievements.ListRequire. GetCurrent maps an achievement id to the stored value it
 * measures, and FinishMatch and ReportAllProgress both go through it. FinishMatch writes every
 * counter before its achievement loop, so a target reached in this match unlocks in the same call.
 */
using UnityEngine;

namespace BigTwo
{
    /// <summary>
    /// The player's statistics and achievements, kept with ZPlayerPrefs. Achievement ids are 1..33
    /// as in NgonNguAbstract.Achievement.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        public int SoVanDaChoi { get { return ZPlayerPrefs.GetInt("matchesPlayed"); } }

        /// <summary>
        /// rank is seat 0's rank: 1 or 51 and above is a win, 5 is scooped.
        /// </summary>
        public void FinishMatch(int rank, int soHeoBiChat, int soHeoDenBiChat)
        {
            // Rank 1 and any rank from 51 up count as wins, so 52 does; every other rank, 5
            // included, ends the win streak and extends the loss streak.
            bool win = rank == 1 || rank >= 51;
            ZPlayerPrefs.SetInt("matchesPlayed", SoVanDaChoi + 1);
            ZPlayerPrefs.SetInt("winStreak", win ? ZPlayerPrefs.GetInt("winStreak") + 1 : 0);
            ZPlayerPrefs.SetInt("lossStreak", win ? 0 : ZPlayerPrefs.GetInt("lossStreak") + 1);
            // Only consecutive rank-5 results build this streak; any other rank, a win included,
            // resets it to 0.
            ZPlayerPrefs.SetInt("scoopedStreak", rank == 5 ? ZPlayerPrefs.GetInt("scoopedStreak") + 1 : 0);
            ZPlayerPrefs.SetInt("wins", ZPlayerPrefs.GetInt("wins") + (win ? 1 : 0));
            ZPlayerPrefs.SetInt("twosChopped", ZPlayerPrefs.GetInt("twosChopped") + soHeoBiChat);
            ZPlayerPrefs.SetInt("blackTwosChopped", ZPlayerPrefs.GetInt("blackTwosChopped") + soHeoDenBiChat);

            for (int id = 1; id <= GameIds.Achievements.ListRequire.Length; id++)
            {
                if (!HadAch(id) && GetCurrent(id) >= GameIds.Achievements.ListRequire[id - 1])
                {
                    UnlockAchievementWithoutNoti(id);
                    AchievementNoti.Instance.ShowNewAch(id);
                }
            }
        }

        public double GetCurrent(int id)
        {
            // The tests run in ascending order, so each <= covers only ids above the previous
            // test: 1-6, 7-13, 14, 15-16, 17, 18, 19, 20-22, 23-26, then everything above 26; id 0
            // and below read the win streak.
            if (id <= 6) return ZPlayerPrefs.GetInt("winStreak");
            if (id <= 13) return ZPlayerPrefs.GetInt("twosChopped");
            if (id == 14) return ZPlayerPrefs.GetFloat("timePlayer") / 60;
            if (id <= 16) return ZPlayerPrefs.GetInt("scoopedStreak");
            if (id == 17) return ZPlayerPrefs.GetInt("blackTwosChopped");
            if (id == 18) return SoVanDaChoi;
            if (id == 19) return ZPlayerPrefs.GetLong("soTienNapCard") > 0 ? 1 : 0;
            // Dividing by the double 1e9 keeps the fraction: 2,500,000,000 chips give 2.5.
            if (id <= 22) return ZPlayerPrefs.GetLong("chipPlayer") / 1e9;
            if (id <= 26) return ZPlayerPrefs.GetInt("lossStreak");
            return ZPlayerPrefs.GetInt("wins");
        }

        public bool HadAch(int id)
        {
            return ZPlayerPrefs.GetInt("achievement" + id) == 1;
        }

        public void UnlockAchievementWithoutNoti(int id)
        {
            ZPlayerPrefs.SetInt("achievement" + id, 1);
        }

        public void AutoSave()
        {
            Singleton<GameSparksManager>.Instance.SavePlayer();
        }

        public void ReportAllProgress()
        {
            for (int id = 1; id <= GameIds.Achievements.ListRequire.Length; id++)
            {
                // Capped at 100: a win streak of 2 against id 1's target of 3 reports about 66.7,
                // and a streak of 7 reports 100.
                double percent = System.Math.Min(100, GetCurrent(id) * 100 / GameIds.Achievements.ListRequire[id - 1]);
                Social.ReportProgress(GameIds.Achievements.ListId[id - 1], percent, success => { });
            }
        }
    }
}

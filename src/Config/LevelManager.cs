/*
 * Maps a chip balance to a level index. From that level it derives a localized level name, a
 * random balance and three bet amounts for a play mode. Levels come from _Money_Level, an
 * ascending list of eleven thresholds, so every lookup yields 0 to 10, which matches the eleven
 * rows of each bet table. XuLyLevelUp links this to stored state: it compares the "chipPlayer"
 * balance with the saved "level", then saves the new level and shows a notice when they differ.
 */
using BigTwo;
using BigTwo.NgonNgu;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    class LevelManager
    {
        // Money Array
        private static readonly ObscuredLong[,] _dem_la_money_bet = {
            {100, 200, 300}    ,
            {200, 300, 500},
            {500, 1000, 1500},
            {1000, 1500, 3000},
            {2000, 3000, 5000},
            {3000, 5000, 10000},
            {10000, 20000, 30000},
            {30000, 50000, 80000},
            {80000, 150000, 200000},
            {180000, 250000, 300000},
            {250000, 500000, 1000000}
        };

        private static readonly ObscuredLong[,] _nhat_an_tat_money_bet = {
            {1000, 1500, 2500}    ,
            {2000, 3000, 5000},
            {5000, 8000, 12000},
            {10000, 15000, 25000},
            {15000, 25000, 40000},
            {30000, 50000, 80000},
            {100000, 150000, 200000},
            {200000, 400000, 600000},
            {500000, 1000000, 1500000},
            {1000000, 1500000, 2500000},
            {2000000, 4000000, 8000000}
        };
        private static readonly ObscuredLong[,] _truyen_thong_money_bet = {
            {500, 1000, 2000}    ,
            {2000, 3000, 4000},
            {5000, 8000, 10000},
            {10000, 15000, 20000},
            {15000, 25000, 40000},
            {20000, 40000, 80000},
            {80000, 120000, 200000},
            {200000, 300000, 500000},
            {500000, 800000, 1000000},
            {1000000, 1500000, 2000000},
            {2000000, 3000000, 5000000}
        };

        private static ObscuredLong[] _Money_Level = new ObscuredLong[] { 26750, 95414, 430164, 1511664, 4429986, 13871671, 59706671, 257466623, 1057433212, 2483983212, 12955650082 };

        /// <summary>
        /// Returns the index of the first threshold above money, so a balance equal to a threshold
        /// already counts as the next level. Example: 26750 is not below 26750 but is below 95414,
        /// giving 1. A balance of 100 gives 0, and anything at or over the last threshold stays at
        /// 10.
        /// </summary>
        public static int MoneyToLevel(ObscuredLong money)
        {
            for (int i = 0; i < _Money_Level.Length; i++)
            {
                if (money < _Money_Level[i])
                    return i;
            }
            return _Money_Level.Length - 1;
        }

        public static string MoneyToLevelName(ObscuredLong money)
        {
            var level = MoneyToLevel(money);
            return NgonNguFactory.Instance.Level(level);
        }

        /// <summary>
        /// Returns the new level's name with "+" for a rise, "-" for a drop, or an empty string
        /// when nothing changed. XuLyLevelUp reads the first character as the direction.
        /// </summary>
        public static string CheckLevelUp(ObscuredLong money, int levelNow)
        {
            int levelUp = MoneyToLevel(money);
            if (levelNow < levelUp)
                return "+" + NgonNguFactory.Instance.Level(levelUp);
            if (levelNow > levelUp)
                return "-" + NgonNguFactory.Instance.Level(levelUp);
            return "";
        }

        public static ObscuredLong RandomMoneyAtLevel(int level)
        {
            // Valid only for levels 0 to 10. Level 0 draws from 200 up to the first threshold, and
            // other levels draw from the previous threshold up to their own; for example, level 2
            // gives 95414 to 430164. A level past 10 indexes out of range.
            ObscuredLong pre = level <= 0 ? 200 : _Money_Level[level - 1];
            return (ObscuredLong)Random.Range(pre, _Money_Level[level]);
        }

        public static ObscuredLong[] GetMoneyBet(ObscuredLong money, KieuChoi kc)
        {
            int level = MoneyToLevel(money);
            ObscuredLong[] bets = new ObscuredLong[3];
            // DemLa keeps the table's ascending order, while the other two modes reverse the
            // columns so that bets[0] is the largest. Example: money 50000 is level 1, giving 200,
            // 300, 500 for DemLa and 5000, 3000, 2000 for NhatAnTat. Any other mode leaves the
            // array elements at their default.
            switch (kc)
            {
                case KieuChoi.DemLa:
                    bets[0] = (_dem_la_money_bet[level, 0]);
                    bets[1] = (_dem_la_money_bet[level, 1]);
                    bets[2] = (_dem_la_money_bet[level, 2]);
                    break;
                case KieuChoi.NhatAnTat:
                    bets[0] = (_nhat_an_tat_money_bet[level, 2]);
                    bets[1] = (_nhat_an_tat_money_bet[level, 1]);
                    bets[2] = (_nhat_an_tat_money_bet[level, 0]);
                    break;
                case KieuChoi.TruyenThong:
                    bets[0] = (_truyen_thong_money_bet[level, 2]);
                    bets[1] = (_truyen_thong_money_bet[level, 1]);
                    bets[2] = (_truyen_thong_money_bet[level, 0]);
                    break;
                default:
                    break;
            }

            return bets;
        }

        public static void XuLyLevelUp(System.Action act = null, System.Action actUp = null, System.Action actDown = null)
        {
            // Reads the balance and the saved level from player prefs. When the level is
            // unchanged, nothing happens and no callback runs.
            var levelChange = CheckLevelUp(ZPlayerPrefs.GetLong("chipPlayer"), PlayerPrefs.GetInt("level"));
            if (levelChange != "")
            {
                char sign = levelChange[0];
                levelChange = levelChange.Remove(0, 1);
                PlayerPrefs.SetInt("level", MoneyToLevel(ZPlayerPrefs.GetLong("chipPlayer")));
                if (sign == '+')
                {
                    NotiBoard.OpenNoti(NgonNguFactory.Instance.LevelUp + " \n<color=#ffa500ff>" + levelChange + "</color>" , NgonNguFactory.Instance.Congratulation, null);
                    if (actUp != null)
                        actUp();
                    
                }
                else
                {
                    NotiBoard.OpenNoti(NgonNguFactory.Instance.LevelDown + " \n <color=#ffa500ff>" + levelChange + "</color>", NgonNguFactory.Instance.Aww, null);
                    if (actDown != null)
                        actDown();
                }

                // act runs after the direction-specific callback, for either a rise or a drop.
                if (act != null)
                    act();
            }
            
        }
    }
}

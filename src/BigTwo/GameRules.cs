/*
 * Static rules for the card game, where each card is an int from 0 to 51, its rank is card / 4 and
 * its suit is card % 4. KiemTraBaiHopLe sorts and classifies a set of played cards, and SoSanh
 * then decides whether that play may follow the last one. CheckKetThuc reads the ranking table to
 * decide whether the hand is over, and KiemTraHang marks plays that count as hang. XepBai orders a
 * hand with QuetBai.Scan and SoSanhHitCard, and the GetName overloads build readable text for
 * logs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BigTwo
{
    public static class GameRules
    {
        public enum Type
        {
            DON = 1,
            DOI = 2,
            XAM = 3,
            SANH = 5,
            THUNG = 7,
            TUQUY_THUNG_PHA_SANH = 8,
            THUNG_PHA_SANH = 9
        }

        /// <summary>
        /// Returns true when h1 may be played over h2. A null h2 means a new round with nothing to
        /// beat. Plays of different types are allowed only when both type values exceed
        /// PoolType.NotPass, and then the higher type value wins. Plays of the same type compare
        /// only MaxCard: a pair with MaxCard 21 beats one with MaxCard 20 (both rank 5, suit 1 over
        /// suit 0).
        /// </summary>
        public static bool SoSanh(HitCard h1, HitCard h2)
        {
            // Bài đánh ở vòng chơi mới, không so sánh với các quân bài nào khác.
            if (h2 == null)
            {
                return true;
            }

            if (h1.Type != h2.Type)
            {
                if (h1.Type > (int)PoolType.NotPass && h2.Type > (int)PoolType.NotPass)
                {
                    // Từ bài tứ quý trở lên thì thắng khi so sánh kiểu bài.
                    if (h1.Type > h2.Type)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Ngược lại, kiểu bài khác nhau là không được phép.
                    return false;
                }
            }
            else
            {
                // An equal MaxCard returns false, so a play must be strictly higher to follow.
                if (h1.MaxCard > h2.MaxCard)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        ///  Kiem tra bai hop le, tra ve kieu bai/
        /// </summary>
        public static Int32 KiemTraBaiHopLe(List<int> temp)
        {
            // The copy loop writes into 13 slots, so the list must hold at most 13 cards, a full
            // hand.
            int[] cacLa = new int[13];
            // Sort works in place, so the caller's list, such as hitCard.ListCard, comes back
            // sorted in ascending order.
            temp.Sort();
            int listCount = temp.Count;

            if (listCount == 1)
            {
                return (int)DanhBaiType.Le;
            }

            for (int i = 0; i < listCount; i++)
            {
                cacLa[i] = temp[i];
            }

            // Two cards form a pair when they share a rank: 20 and 23 both give 20 / 4 = 23 / 4 =
            // 5.
            if (listCount == 2 && cacLa[0] / 4 == cacLa[1] / 4)
            {
                return (int)DanhBaiType.Doi;
            }

            if (listCount == 3 && cacLa[0] / 4 == cacLa[1] / 4 && cacLa[1] / 4 == cacLa[2] / 4)
            {
                return (int)DanhBaiType.Sam;
            }

            // gọi hàm kiểm tra
            if (listCount == 5)
            {
                // Every five-card set is classified by ScanList.WhatType, and its result is
                // returned unchanged.
                ScanList scanList = new ScanList();
                return scanList.WhatType(temp);
            }

            // Four cards, or two or three cards of mixed rank, reach this point. They are logged
            // and PoolType.Wast is returned, which callers treat as an invalid play.
            string name = "";
            foreach (int t in temp) name += (GetName(t) + " ");

            Debug.Log("Loi khong dinh dang: " + name);
            return (int)PoolType.Wast;
        }

        /// <summary>
        ///  Kiem tra bai hop loai hang, hop le de an tien
        /// </summary>
        public static bool KiemTraHang(HitCard hit)
        {
            // A play counts as hang when its highest card is above 47, which is rank 2 in
            // GetName's mapping (48 / 4 + 3 = 15). It also counts when its type is
            // CardType.Quarter or its type value is at least 15.
            if (hit.MaxCard > 47 || hit.Type == (int)CardType.Quarter || hit.Type >= 15)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///  Kiem tra cuoi van bai
        /// </summary>
        public static bool CheckKetThuc(KieuChoi kieuChoi, Dictionary<int, int> danhSachXepHang)
        {
            // DemLa and NhatAnTat end as soon as any player holds RankType.First. TruyenThong ends
            // once fewer than two players are still RankType.Not. Any other KieuChoi value returns
            // false.
            switch (kieuChoi)
            {
                case KieuChoi.DemLa:
                case KieuChoi.NhatAnTat:
                {
                    foreach (var p in danhSachXepHang)
                    {
                        if (p.Value == (int)RankType.First)
                        {
                            return true;
                        }
                    }

                    return false;
                }
                case KieuChoi.TruyenThong:
                {
                    int tempNotCorcCount = 0;
                    foreach (var p in danhSachXepHang)
                    {
                        if (p.Value == (int)RankType.Not)
                        {
                            tempNotCorcCount++;
                        }
                    }

                    // With four players and two finished, two are still Not, so play goes on. When
                    // a third finishes, only one remains and the hand ends.
                    if (tempNotCorcCount >= 2)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///  Xep bai tu nho den lon
        /// </summary>
        public static List<int> XepBaiTangDan(List<int> ds)
        {
            // The list is copied first, so the caller's list keeps its order.
            List<int> lists = new List<int>(ds);
            lists.Sort();
            return lists;
        }

        private static List<int> RemoveCards(List<int> h, List<int> res)
        {
            // The loop runs over a copy, so removing from h does not break the enumeration. h
            // itself is changed in place and returned.
            foreach (var k in new List<int>(h))
            {
                if (res.Contains(k))
                {
                    h.Remove(k);
                }
            }

            return h;
        }

        /// <summary>
        /// Xep bai theo thu tu hà bai
        /// </summary>
        public static List<int> XepBai(List<int> ds)
        {
            // A null input is treated like an empty hand, and both return an empty list.
            List<int> lists = ds == null ? new List<int>() : new List<int>(ds);
            List<int> res = new List<int>();

            if (ds == null || ds.Count <= 0)
            {
                return res;
            }

            // QuetBai.Scan splits the hand into groups that can be played. The groups are sorted
            // in ascending order with SoSanhHitCard.
            List<HitCard> vector = QuetBai.Scan(lists);

            vector.Sort(SoSanhHitCard);

            foreach (HitCard t in vector)
            {
                foreach (int l in t.ListCard)
                {
                    // A card that appears in several groups keeps only its first place, so every
                    // card is added exactly once.
                    if (res.Contains(l) == false)
                    {
                        res.Add(l);
                    }
                }
            }

            // The reversal puts the groups that SoSanhHitCard ranks highest first.
            res.Reverse();
            return res;
        }

        /// <summary>
        /// When either group holds a card above 47, the groups are compared by MaxCard first. Ties,
        /// or groups with no such card, are compared by card count. For example, a single 50
        /// against a pair with MaxCard 30 returns 1.
        /// </summary>
        static int SoSanhHitCard(HitCard x, HitCard y)
        {
            // Hands holding a top card sort by their highest card, then by size.
            if (x.MaxCard > 47 || y.MaxCard > 47)
            {
                if (x.MaxCard > y.MaxCard)
                {
                    return 1;
                }
                else if (x.MaxCard < y.MaxCard)
                {
                    return -1;
                }
            }

            if (x.ListCard.Count > y.ListCard.Count)
            {
                return 1;
            }
            else if (x.ListCard.Count < y.ListCard.Count)
            {
                return -1;
            }

            return 0;
        }

        #region ham ho tro

        ///<summary>
        /// Tra ve ten co cac thong so
        /// </summary>
        public static string GetName(HitCard hitCard)
        {
            // Builds "Kieu: " followed by a type label, the rank and the suit. A type not listed
            // in the switch adds no label.
            int maxCard = hitCard.MaxCard;
            string res = "Kieu: ";
            switch (hitCard.Type)
            {
                case (int)DanhBaiType.Le:
                    res += " Le - ";
                    break;

                case (int)DanhBaiType.Doi:
                    res += " Doi - ";
                    break;

                case (int)DanhBaiType.Sam:
                    res += " Sam - ";
                    break;
                case (int)CardType.Quarter:
                    res += " Tu Quy - ";
                    break;
                case (int)CardType.Straight:
                    res += " Sanh - ";
                    break;
                case (int)CardType.Flush:
                    res += " Thung - ";
                    break;
                case (int)CardType.CaiLung:
                    res += " Cu Lu - ";
                    break;
                case (int)CardType.TuQuy:
                    res += " Tu Quy - ";
                    break;
                case (int)CardType.StradghtFlush:
                    res += " Thung pha sanh - ";
                    break;
            }

            string cc = "";
            // The suit comes from card % 4: 0 ro, 1 chuong, 2 co, 3 bich.
            switch (maxCard % 4)
            {
                case 0:
                    cc = "ro";
                    break;
                case 1:
                    cc = "chuong";
                    break;
                case 2:
                    cc = "co";
                    break;
                case 3:
                    cc = "bich";
                    break;
            }

            // The rank is card / 4 + 3, so 0 gives 3, 44 gives 14 (A) and 48 gives 15 (2). Ranks
            // 11 to 15 print as J, Q, K, A and 2, and lower ranks print as numbers.
            int k = (maxCard / 4) + 3;

            switch (k)
            {
                case 11:
                    res += "J " + cc;
                    break;
                case 12:
                    res += "Q " + cc;
                    break;
                case 13:
                    res += "K " + cc;
                    break;
                case 14:
                    res += "A " + cc;
                    break;
                case 15:
                    res += "2 " + cc;
                    break;
                default:
                    res += k + " " + cc;
                    break;
            }

            return res;
        }

        /// <summary>
        ///  Tra ve name
        /// </summary>
        public static string GetName(int MaxCard)
        {
            // Gives the same rank and suit text as the HitCard overload, but with no type label.
            string res = "";
            string cc = "";
            switch (MaxCard % 4)
            {
                case 0:
                    cc = "ro";
                    break;
                case 1:
                    cc = "chuong";
                    break;
                case 2:
                    cc = "co";
                    break;
                case 3:
                    cc = "bich";
                    break;
            }

            int k = (MaxCard / 4) + 3;

            switch (k)
            {
                case 11:
                    res += "J " + cc;
                    break;
                case 12:
                    res += "Q " + cc;
                    break;
                case 13:
                    res += "K " + cc;
                    break;
                case 14:
                    res += "A " + cc;
                    break;
                case 15:
                    res += "2 " + cc;
                    break;
                default:
                    res += k + " " + cc;
                    break;
            }

            return res;
        }

        // Tinh toan tra ve luot
        private static int GetPrevTurn(int luotHienTai, ThongSoVanBai thongSoVanBai)
        {
            int soNguoiChoi = thongSoVanBai.SoNguoiChoi;
            // Tính lượt trước
            return (luotHienTai + soNguoiChoi - 1) % soNguoiChoi;
        }

        private static int GetNextTurn(int luotHienTai, ThongSoVanBai thongSoVanBai)
        {
            int soNguoiChoi = thongSoVanBai.SoNguoiChoi;
            // Tính lượt tiếp theo
            return (luotHienTai + 1) % soNguoiChoi;
        }

        #endregion
    }
}

/*
 * Splits a hand of integer card codes into HitCard combinations and works out which combination a
 * player's tapped cards stand for. Scan sorts the caller's list and runs the ScanList searches in
 * order from StraightFlush9 down to HighCard1, removing each found group's cards so later searches
 * only see what is left. The overload with a last play runs only the search for that play's Type,
 * and ScanAll gives every search a fresh copy of the whole hand, so its groups may share cards.
 * QuetBaiPlayerMuonDanh builds candidates in one of these ways and picks one that holds all tapped
 * cards and beats the last play. The Quet* helpers work on sorted lists, treating code / 4 as the
 * rank, and RemoveDanhSach takes the cards of found groups out of a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BigTwo
{
    public class QuetBai
    {
        /// <summary>
        /// Return ListHiCard được chia từ ListQuanBai đầu vào
        /// </summary>
        public static List<HitCard> Scan(List<int> danhSachQuanBai)
        {
            // An empty hand gives null rather than an empty list; QuetBaiThoi turns that null into
            // an empty list.
            if (danhSachQuanBai.Count < 1)
            {
                return null;
            }

            var danhSachHitCard = new List<HitCard>();
            // Sorts the caller's own list in ascending code order, so cards of one rank (same code
            // / 4) sit next to each other for the searches below.
            danhSachQuanBai.Sort();

            var scanList = new ScanList();

            // Each group's cards are removed before the next search runs, so a card taken by an
            // earlier search can't be reused by a later one. At the end the caller's list holds
            // only the cards no search took.
            var listFind = scanList.StraightFlush9(danhSachQuanBai);
            danhSachHitCard.AddRange(listFind);
            RemoveDanhSach(danhSachQuanBai, listFind);

            listFind = scanList.Four8(danhSachQuanBai);
            danhSachHitCard.AddRange(listFind);
            RemoveDanhSach(danhSachQuanBai, listFind);

            listFind = scanList.FullHouse7(danhSachQuanBai);
            danhSachHitCard.AddRange(listFind);
            RemoveDanhSach(danhSachQuanBai, listFind);

            listFind = scanList.Flush6(danhSachQuanBai);
            danhSachHitCard.AddRange(listFind);
            RemoveDanhSach(danhSachQuanBai, listFind);

            listFind = scanList.Straight5(danhSachQuanBai);
            danhSachHitCard.AddRange(listFind);
            RemoveDanhSach(danhSachQuanBai, listFind);

            listFind = scanList.Triple3(danhSachQuanBai);
            danhSachHitCard.AddRange(listFind);
            RemoveDanhSach(danhSachQuanBai, listFind);

            listFind = scanList.Pair2(danhSachQuanBai);
            danhSachHitCard.AddRange(listFind);
            RemoveDanhSach(danhSachQuanBai, listFind);

            listFind = scanList.HighCard1(danhSachQuanBai);
            danhSachHitCard.AddRange(listFind);
            RemoveDanhSach(danhSachQuanBai, listFind);

            // The second count logged is the number of cards no search claimed.
            if (Const.SyvazaDebug)
            {
                Debug.Log("danhSachHitCard.Count = " + danhSachHitCard.Count + ":" + danhSachQuanBai.Count);
            }

            return danhSachHitCard;
        }

        /// <summary>
        /// Runs only the search matching the last play's Type. Unlike the other overload, this
        /// method does not call RemoveDanhSach, although it still sorts the caller's list.
        /// </summary>
        public static List<HitCard> Scan(List<int> danhSachQuanBai, HitCard lastCard)
        {
            if (danhSachQuanBai.Count < 1)
            {
                return null;
            }

            // A null last play is a free lead, so the full greedy split is returned instead.
            if (lastCard == null)
            {
                return Scan(danhSachQuanBai);
            }

            var scanList = new ScanList();
            danhSachQuanBai.Sort();

            switch (lastCard.Type)
            {
                case 9: return scanList.StraightFlush9(danhSachQuanBai);
                case 8: return scanList.Four8(danhSachQuanBai);
                case 7: return scanList.FullHouse7(danhSachQuanBai);
                case 6: return scanList.Flush6(danhSachQuanBai);
                case 5: return scanList.Straight5(danhSachQuanBai);
                case 3: return scanList.Triple3(danhSachQuanBai);
                case 2: return scanList.Pair2(danhSachQuanBai);
                case 1: return scanList.HighCard1(danhSachQuanBai);
                // Type 4 has no case here and, like any other unlisted Type, gives null.
                default: return null;
            }
        }

        /// <summary>
        /// Each search gets the whole hand again, so groups of different Types can share cards, for
        /// example a pair inside a full house. The caller's list is only read, not sorted or
        /// changed.
        /// </summary>
        public static List<HitCard> ScanAll(List<int> danhSachQuanBai)
        {
            if (danhSachQuanBai.Count < 1)
            {
                return null;
            }

            var danhSachHitCard = new List<HitCard>();

            var scanList = new ScanList();

            var danhSachQuanBaiCopy = new List<int>();

            danhSachQuanBaiCopy.Sort();
            danhSachQuanBaiCopy.AddRange(danhSachQuanBai);
            var listFind = scanList.StraightFlush9(danhSachQuanBaiCopy);
            danhSachHitCard.AddRange(listFind);

            // Refilling the copy before each search makes it start from the full hand, whatever
            // the previous search left in the copy.
            danhSachQuanBaiCopy.Clear();
            danhSachQuanBaiCopy.AddRange(danhSachQuanBai);
            listFind = scanList.Four8(danhSachQuanBaiCopy);
            danhSachHitCard.AddRange(listFind);

            danhSachQuanBaiCopy.Clear();
            danhSachQuanBaiCopy.AddRange(danhSachQuanBai);
            listFind = scanList.FullHouse7(danhSachQuanBaiCopy);
            danhSachHitCard.AddRange(listFind);

            danhSachQuanBaiCopy.Clear();
            danhSachQuanBaiCopy.AddRange(danhSachQuanBai);
            listFind = scanList.Flush6(danhSachQuanBaiCopy);
            danhSachHitCard.AddRange(listFind);

            danhSachQuanBaiCopy.Clear();
            danhSachQuanBaiCopy.AddRange(danhSachQuanBai);
            listFind = scanList.Straight5(danhSachQuanBaiCopy);
            danhSachHitCard.AddRange(listFind);

            danhSachQuanBaiCopy.Clear();
            danhSachQuanBaiCopy.AddRange(danhSachQuanBai);
            listFind = scanList.Triple3(danhSachQuanBaiCopy);
            danhSachHitCard.AddRange(listFind);

            danhSachQuanBaiCopy.Clear();
            danhSachQuanBaiCopy.AddRange(danhSachQuanBai);
            listFind = scanList.Pair2(danhSachQuanBaiCopy);
            danhSachHitCard.AddRange(listFind);

            danhSachQuanBaiCopy.Clear();
            danhSachQuanBaiCopy.AddRange(danhSachQuanBai);
            listFind = scanList.HighCard1(danhSachQuanBaiCopy);
            danhSachHitCard.AddRange(listFind);

            return danhSachHitCard;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true for a Type 1 or 2 group holding a
        /// card above 47, for any Type 4 group, or for any Type above 14. For example, a pair with
        /// MaxCard 49 gives true and a triple with MaxCard 49 gives false.
        /// </summary>
        public static bool KiemTraHang(HitCard hitCard)
        {
            if (hitCard.MaxCard > 47 && hitCard.Type < 3 || hitCard.Type == 4 || hitCard.Type > 14)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Quet bai player muon danh
        /// </summary>
        public static List<int> QuetBaiPlayerMuonDanh(List<int> danhSachBaiPlayer, List<int> baiPlayerChon, HitCard lastCard)
        {
            // The tapped cards themselves are the fallback result, returned whenever no candidate
            // qualifies.
            var baiPlayerMuonDanh = new List<int>();

            // Sorting the caller's list puts the lowest tapped card first; the tie-break below
            // compares it with each candidate's first card.
            baiPlayerChon.Sort();
            baiPlayerMuonDanh.AddRange(baiPlayerChon);

            // Quet ra danh sach HitCard
            var danhSachHitCard = new List<HitCard>();

            if (lastCard == null)
            {
                // A single tapped card on a free lead is played as it is. Two or more tapped cards
                // make every combination in the whole hand a candidate.
                if (baiPlayerChon.Count > 1)
                {
                    danhSachHitCard = ScanAll(danhSachBaiPlayer);
                }
                else
                {
                    return baiPlayerMuonDanh;
                }
            }
            else
            {
                int lastType = lastCard.Type;
                // The searches below all work on this one copy, so the player's hand list is not
                // changed by this method.
                var copyDanhSachBaiPlayer = new List<int>(danhSachBaiPlayer);

                // A last play whose Type is outside 1 to 10 leaves the tapped cards unchanged.
                if (lastType < 1 || lastType > 10)
                {
                    return baiPlayerMuonDanh;
                }

                var scanList = new ScanList();

                danhSachHitCard.Sort();

                // For any last Type above 4, candidates come from all five searches from
                // StraightFlush9 down to Straight5, so a different Type in that range can answer.
                // Types 1 to 3 only get candidates of the same kind, and Type 4 gets none, so the
                // tapped cards are returned.
                if (lastCard.Type > 4)
                {
                    danhSachHitCard.AddRange(scanList.StraightFlush9(copyDanhSachBaiPlayer)); // 9
                    danhSachHitCard.AddRange(scanList.Four8(copyDanhSachBaiPlayer)); // 8
                    danhSachHitCard.AddRange(scanList.FullHouse7(copyDanhSachBaiPlayer)); // 7
                    danhSachHitCard.AddRange(scanList.Flush6(copyDanhSachBaiPlayer)); // 6
                    danhSachHitCard.AddRange(scanList.Straight5(copyDanhSachBaiPlayer)); // 5
                }
                else if (lastCard.Type == 1)
                {
                    danhSachHitCard.AddRange(scanList.HighCard1(copyDanhSachBaiPlayer));
                }
                else if (lastCard.Type == 2)
                {
                    danhSachHitCard.AddRange(scanList.Pair2(copyDanhSachBaiPlayer));
                }
                else if (lastCard.Type == 3)
                {
                    danhSachHitCard.AddRange(scanList.Triple3(copyDanhSachBaiPlayer));
                }
            }

            // Tim HitCard co sap xep giong baiPlayerChon
            HitCard find = null;
            foreach (var hit in danhSachHitCard)
            {
                if (Const.SyvazaDebug)
                {
                    Debug.Log("[Chon bai]" + GameRules.GetName(hit));
                }

                // A candidate has to contain every tapped card and must beat the last play under
                // GameRules.SoSanh. The first one found becomes the choice, and later ones can
                // replace it only as the comment below describes.
                if (ContainsAll(hit.ListCard, baiPlayerChon))
                {
                    if (GameRules.SoSanh(hit, lastCard))
                    {
                        if (find == null)
                        {
                            find = hit;
                        }
                        else
                        {
                            // Among candidates that qualify, one whose lowest card equals the
                            // lowest tapped card is preferred; between two of those, the one
                            // SoSanh reports as weaker is kept.
                            if (hit.ListCard[0] == baiPlayerChon[0])
                            {
                                if (find.ListCard[0] != baiPlayerChon[0])
                                {
                                    find = hit;
                                }
                                else if (GameRules.SoSanh(find, hit))
                                {
                                    find = hit;
                                }
                            }
                        }
                    }
                }
            }

            if (find != null)
            {
                baiPlayerMuonDanh = find.ListCard;
                if (Const.SyvazaDebug)
                {
                    Debug.Log("Chon bai select: " + GameRules.GetName(find));
                }
            }

            // This is either the chosen candidate's ListCard or the sorted tapped cards.
            return baiPlayerMuonDanh;
        }

        /// <summary>
        /// Quét heo, đôi, ba, tứ quý, sảnh, thùng, cù lũ, thùng phá sảnh
        /// </summary>
        public static List<HitCard> QuetBaiThoi(List<int> danhSachQuanBai)
        {
            // Quét ra danh sách HitCard
            var danhSachHitCard = Scan(danhSachQuanBai) ?? new List<HitCard>();

            // Kiểm tra heo sảnh đôi cu rồi
            var danhSachHeoThoi = new List<HitCard>();

            // Finds the combinations still held at the end that count as "thoi" (penalised); Scan
            // sorts and empties the list passed in, and an empty hand holds none.
            foreach (var hit in danhSachHitCard)
            {
                if (GameRules.KiemTraHang(hit))
                {
                    danhSachHeoThoi.Add(hit);
                }
            }

            return danhSachHeoThoi;
        }

        /// <summary>
        /// Quét heo
        /// </summary>
        public static List<HitCard> QuetHeo(List<int> danhSachQuanBai)
        {
            // Collects every code above 47 into one HitCard whose Type is their count, and takes
            // them out of the caller's list. For example, a hand of [3, 48, 51] gives one
            // HitCard(2, -1, [48, 51]) and leaves [3].
            var heo = new List<HitCard>();

            var danhSachHeo = danhSachQuanBai.Where(t => t > 47).ToList();
            if (danhSachHeo.Count > 0)
            {
                foreach (var t in danhSachHeo)
                {
                    danhSachQuanBai.Remove(t);
                }

                // Only one group is made, however many such cards there are; with none, the result
                // is empty.
                heo.Add(new HitCard(danhSachHeo.Count, -1, danhSachHeo));
            }

            RemoveDanhSach(danhSachQuanBai, heo);

            return heo;
        }

        /// <summary>
        /// Quét ba//tứ Quý
        /// </summary>
        /// <param name="loaiKhap">Số quân khớp. nếu 3 là ba, 4 là tứ quý</param>
        /// <param name="danhSachQuanBai">Danh sách quân bài</param>
        public static IEnumerable<HitCard> QuetKhap(int loaiKhap, List<int> danhSachQuanBai)
        {
            var ba = new List<HitCard>();

            // Expects a sorted list, since only neighbouring positions are compared. The bound
            // keeps a full window of loaiKhap cards inside the list.
            for (int i = 0; i < danhSachQuanBai.Count - loaiKhap + 1; i++)
            {
                bool ok = true;

                for (int j = i + 1; j < i + loaiKhap; j++)
                {
                    // Every card in the window must share the rank of the first one (code / 4).
                    if (danhSachQuanBai[i] / 4 != danhSachQuanBai[j] / 4)
                    {
                        ok = false;
                        break;
                    }
                }

                if (ok)
                {
                    var l = new List<int>();

                    for (int k = i; k < i + loaiKhap; k++)
                    {
                        l.Add(danhSachQuanBai[k]);
                    }

                    // The group's Type is the match size, so 3 for three of a kind and 4 for four
                    // of a kind.
                    ba.Add(new HitCard(loaiKhap, -1, l));

                    // Jumps past the matched window so groups don't overlap. For example, with [8,
                    // 9, 10, 11, 13] and loaiKhap 3, the window 8, 9, 10 matches (rank 2) and i
                    // becomes 3. That is not below the bound 5 - 3 + 1 = 3, so 11 stays in the
                    // list.
                    i += l.Count - 1;
                }
            }

            // Removes the found cards from the caller's list.
            RemoveDanhSach(danhSachQuanBai, ba);

            return ba;
        }

        /// <summary>
        /// Quét ba tứ quý
        /// </summary>
        /// <param name="loaiKhap">Số quân khớp. nếu 3 là ba, 4 là tứ quý</param>
        /// <param name="danhSachQuanBai">Danh sách quân bài</param>
        public static IEnumerable<HitCard> QuetAllKhap(int loaiKhap, List<int> danhSachQuanBai)
        {
            // Same as QuetKhap, except that i does not skip past a match, so windows may overlap.
            // Four cards [8, 9, 10, 11] with loaiKhap 3 give both [8, 9, 10] and [9, 10, 11].
            var ba = new List<HitCard>();

            for (int i = 0; i < danhSachQuanBai.Count - loaiKhap + 1; i++)
            {
                bool ok = true;

                for (int j = i + 1; j < i + loaiKhap; j++)
                {
                    if (danhSachQuanBai[i] / 4 != danhSachQuanBai[j] / 4)
                    {
                        ok = false;
                        break;
                    }
                }

                if (ok)
                {
                    var l = new List<int>();

                    for (int k = i; k < i + loaiKhap; k++)
                    {
                        l.Add(danhSachQuanBai[k]);
                    }

                    ba.Add(new HitCard(loaiKhap, -1, l));
                }
            }

            // In the overlapping example, all four cards leave the list: repeated codes that are
            // already gone are just not found.
            RemoveDanhSach(danhSachQuanBai, ba);

            return ba;
        }

        /// <summary>
        /// Quét sảnh: sảnh đến 5, 6, 7 quân
        /// </summary>
        public static IEnumerable<HitCard> QuetDay(int loaiDay, List<int> danhSachQuanBai)
        {
            // Finds straights of loaiDay consecutive ranks in a sorted list, using only codes
            // below 48. Each straight gets Type 2 + loaiDay, and the straights found share no
            // card.
            var day = new List<HitCard>();

            // A start position needs at least two cards after it.
            for (int i = 0; i < danhSachQuanBai.Count - 2; i++)
            {
                // Codes 48 and above never take part in a straight. In a sorted list they come
                // last, so once one is reached, all later cards are skipped too.
                if (danhSachQuanBai[i] < 48)
                {
                    int soLaDay = 1; // 2 y nghia: 1. So luong phan tu trong danh sach sanh. 2. Loai sanh
                    var l = new List<int>();
                    l.Add(danhSachQuanBai[i]);

                    for (int j = i + 1; j < danhSachQuanBai.Count; j++)
                    {
                        if (danhSachQuanBai[j] < 48)
                        {
                            // sub is the rank step from the previous position. A step of 0 is a
                            // duplicate rank, which is passed over without being added; a step of
                            // 1 extends the run; a larger step ends the attempt from this start.
                            int sub = danhSachQuanBai[j] / 4 - danhSachQuanBai[j - 1] / 4;

                            if (sub == 0)
                            {
                                if (soLaDay == loaiDay)
                                {
                                    l.RemoveAt(l.Count - 1);
                                    l.Add(danhSachQuanBai[j]);
                                    day.RemoveAt(day.Count - 1);
                                    day.Add(new HitCard(2 + soLaDay, -1, l));
                                }
                            }
                            else if (sub == 1)
                            {
                                soLaDay++;
                                l.Add(danhSachQuanBai[j]);

                                if (soLaDay == loaiDay)
                                {
                                    // Worked case with loaiDay 3 and [0, 4, 5, 8]: 0 and 4 give
                                    // two ranks, 5 repeats rank 1 and is skipped, and 8 (rank 2,
                                    // one above 5's rank 1) completes [0, 4, 8] as a Type 5 group.
                                    day.Add(new HitCard(2 + soLaDay, -1, l));
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    if (soLaDay == loaiDay)
                    {
                        // After a full straight the scan goes on past its top card, also past any
                        // duplicate ranks it stepped over, so straights share no card.
                        i = danhSachQuanBai.IndexOf(l[l.Count - 1]);
                    }
                }
            }

            // Removes the cards of every straight found from the caller's list.
            RemoveDanhSach(danhSachQuanBai, day);

            return day;
        }

        /// <summary>
        /// Quét sảnh: sảnh đến 11, 8 quân
        /// </summary>
        public static IEnumerable<HitCard> QuetAllDay(int loaiDay, List<int> danhSachQuanBai)
        {
            // Unlike QuetDay, every start position is tried and nothing is skipped after a match,
            // so straights from different starts can overlap.
            var day = new List<HitCard>();

            for (int i = 0; i < danhSachQuanBai.Count - 2; i++)
            {
                if (danhSachQuanBai[i] < 48)
                {
                    int soLaDay = 1; // 2 y nghia: 1. So luong phan tu trong danh sach sanh. 2. Loai sanh
                    var l = new List<int> { danhSachQuanBai[i] };

                    for (int j = i + 1; j < danhSachQuanBai.Count; j++)
                    {
                        if (danhSachQuanBai[j] < 48)
                        {
                            int sub = danhSachQuanBai[j] / 4 - danhSachQuanBai[j - 1] / 4;

                            // Once a run is complete, each further card of the top rank adds
                            // another group with that card as the top. For example, with loaiDay 3
                            // and [0, 4, 8, 9], start 0 gives [0, 4, 8] and then a second group
                            // with 9 in place of 8.
                            if (sub == 0)
                            {
                                if (soLaDay == loaiDay)
                                {
                                    l.RemoveAt(l.Count - 1);
                                    l.Add(danhSachQuanBai[j]);
                                    day.Add(new HitCard(2 + soLaDay, -1, l));
                                }
                            }
                            else if (sub == 1)
                            {
                                // A step past a complete run pushes soLaDay above loaiDay, so no
                                // more groups come from this start.
                                soLaDay++;
                                l.Add(danhSachQuanBai[j]);

                                if (soLaDay == loaiDay)
                                {
                                    day.Add(new HitCard(2 + soLaDay, -1, l));
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }

            RemoveDanhSach(danhSachQuanBai, day);

            return day;
        }

        /// <summary>
        /// Xóa danh sách bài trong danh sách quân bài
        /// </summary>
        public static void RemoveDanhSach(List<int> danhSachQuanBai, List<HitCard> danhSachHitCard)
        {
            // Each listed code removes one matching entry from the list. A code that is no longer
            // there is ignored, since List.Remove just returns false.
            foreach (var hit in danhSachHitCard)
            {
                foreach (int x in hit.ListCard)
                {
                    danhSachQuanBai.Remove(x);
                }
            }
        }

        /// <summary>
        /// True when every item of b is found in a, and true for an empty b. Counts are not
        /// compared, so b = [5, 5] matches a = [5].
        /// </summary>
        static bool ContainsAll<T>(IEnumerable<T> a, IEnumerable<T> b)
        {
            foreach (var bItem in b)
            {
                if (!a.Contains(bItem))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

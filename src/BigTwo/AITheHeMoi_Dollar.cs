/*
 * Picks plays for a computer player in a climbing card game, where cards are numbers and value / 4
 * groups cards of the same rank. Both entry points copy the hand and pass it to ScanXuLy, which
 * greedily cuts it into combos from the strongest kind down to single cards. DanhLaBaiNhoNhat then
 * leads the combo with the lowest first card. ChonBaiDanh answers the last play with the cheapest
 * combo that beats it, and falls back to TachBai, which breaks a larger combo into a single, pair
 * or triple. Per-player card counts in _soLaBaiConLai are reset to 13 by TaoVanBaiMoi and lowered
 * by PlayerDanhBai, so TaoVanBaiMoi must run before any play is reported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BigTwo
{
    public class AITheHeMoi_Dollar : AITheHeMoi
    {
        /// <summary>
        /// Cards left per player, keyed by player index 0 to 3. It has no entries until
        /// TaoVanBaiMoi runs, and PlayerDanhBai reads the key before subtracting, so a play
        /// reported earlier throws KeyNotFoundException.
        /// </summary>
        Dictionary<int, int> _soLaBaiConLai = new Dictionary<int, int>();

        int _require2XeTuQuy_Le = 3;
        int _require2XeDoiThong_Le = 1;
        /// <summary>
        /// Hand-size limit for breaking a pair or triple whose MaxCard is above 47: ChonBaiDanh
        /// allows it only when this player holds 7 cards or fewer.
        /// </summary>
        int _require2XeHeo = 7;
        public AITheHeMoi_Dollar(int indexPlayer, float thoiGianMax, Enviroment context, List<int> dsHienTai) : base(indexPlayer, thoiGianMax, context, dsHienTai)
        {
        }


        /// <summary>
        /// Runs the base reset first, then puts every seat back to a full 13 cards.
        /// </summary>
        public override void TaoVanBaiMoi(List<int> dsHienTai)
        {
            base.TaoVanBaiMoi(dsHienTai);

            for (int i = 0; i < 4; i++)
            {
                _soLaBaiConLai[i] = 13;
            }
        }
        /// <summary>
        /// Leads with the combo whose first card is lowest. The hand must hold at least one card,
        /// because ScanXuLy returns null for an empty list and listQuet[0] is read at once.
        /// </summary>
        public override HitCard DanhLaBaiNhoNhat()
        {
            List<int> danhSachLocal = new List<int>(_danhSachBaiHienTai);
            List<HitCard> listQuet = ScanXuLy(danhSachLocal);
            HitCard resultCard = listQuet[0];
            int minIndex = listQuet[0].ListCard[0];
            // Starts from combo 0 and walks the rest from the end down to index 1. Because the
            // test is <=, a combo checked later (lower index) wins a tie on first card, and combo
            // 0 is kept only if no other first card is equal or lower.
            for (int i = listQuet.Count - 1; i > 0; i--)
            {
                if (listQuet[i].ListCard[0] <= minIndex)
                {
                    resultCard = listQuet[i];
                    minIndex = listQuet[i].ListCard[0];
                }
            }

            return resultCard;
        }

        /// <summary>
        /// Answers lastCard with the combo that beats it and has the smallest MaxCard, and tries
        /// breaking a combo only if none does. Null means pass. The scan works on a copy, so
        /// _danhSachBaiHienTai itself is left as it was.
        /// </summary>
        public override HitCard ChonBaiDanh(HitCard lastCard)
        {
            List<int> danhSachLocal = new List<int>(_danhSachBaiHienTai);
            List<HitCard> listQuet = ScanXuLy(danhSachLocal);
            HitCard resultCard = null;
            if (listQuet != null)
            {
                for (int i = listQuet.Count - 1; i >= 0; i--)
                {
                    // GameRules.SoSanh decides whether a combo beats lastCard. Among the combos
                    // that do, a lower MaxCard replaces the pick; for example, beaters with
                    // MaxCard 30 and 22 leave the one at 22.
                    if (GameRules.SoSanh(listQuet[i], lastCard))
                    {
                        if (resultCard == null || resultCard.MaxCard > listQuet[i].MaxCard)
                        {
                            resultCard = listQuet[i];
                        }
                    }
                }


                //neu ma bang null thi tach bai
                if (resultCard == null)
                {
                    // Breaking is tried only when the last play is a single, pair or triple; any
                    // other kind gets null here, which means pass.
                    if (lastCard.Type == (int)GameRules.Type.DON || lastCard.Type == (int)GameRules.Type.DOI || lastCard.Type == (int)GameRules.Type.XAM)
                    {
                        for (int i = listQuet.Count - 1; i >= 0; i--)
                        {
                            if (listQuet[i].MaxCard > lastCard.MaxCard)
                            {
                                // Candidates must top lastCard's MaxCard and be a pair, a triple,
                                // or a type at or above SANH in the enum's order, so single cards
                                // are never split.
                                if (listQuet[i].Type == (int)GameRules.Type.DOI || listQuet[i].Type == (int)GameRules.Type.XAM || listQuet[i].Type >= (int)GameRules.Type.SANH)
                                {
                                    // Straights and higher can always be broken. A pair or triple
                                    // can be broken only if its MaxCard is 47 or below, or if the
                                    // hand is down to _require2XeHeo (7) cards; for example, a
                                    // pair with MaxCard 49 is skipped in a 10-card hand but used
                                    // once the hand has 7.
                                    if ((listQuet[i].Type != (int)GameRules.Type.DOI && listQuet[i].Type != (int)GameRules.Type.XAM) || listQuet[i].MaxCard <= 47 || _danhSachBaiHienTai.Count <= _require2XeHeo)
                                    {
                                        HitCard hit = TachBai(listQuet[i], lastCard);
                                        if (hit != null)
                                        {
                                            if (resultCard == null || resultCard.MaxCard > hit.MaxCard)
                                            {
                                                resultCard = hit;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return resultCard;
        }


        /// <summary>
        /// Keeps the per-player count in step with each play; a 5-card play by seat 2 takes its
        /// count from 13 to 8.
        /// </summary>
        public override void PlayerDanhBai(HitCard h)
        {
            base.PlayerDanhBai(h);
            _soLaBaiConLai[h.PlayerHit] -= h.ListCard.Count;
        }


        /// <summary>
        /// Carves out of baiTach a play of lastCard's type that beats it, and returns null if none
        /// can be made. It sorts baiTach.ListCard and may remove a card from it, so the scanned
        /// combo is changed in place.
        /// </summary>
        HitCard TachBai(HitCard baiTach, HitCard lastCard)
        {
            if (baiTach.ListCard.Count < lastCard.ListCard.Count)
            {
                return null;
            }

            // A combo the same size as lastCard is returned whole, with no further check here that
            // it beats lastCard.
            if (baiTach.ListCard.Count == lastCard.ListCard.Count)
            {
                return baiTach;
            }

            //sort lai de tach duoc bai nho nhat
            baiTach.ListCard.Sort();
            // Only single, pair and triple targets are handled; any other type falls through to
            // null.
            switch (lastCard.Type)
            {
                case (int)GameRules.Type.DON:
                    if (baiTach.Type == (int)GameRules.Type.SANH || baiTach.Type == (int)GameRules.Type.THUNG_PHA_SANH)
                    {
                        // From a straight or straight flush, only the fourth card onward is
                        // offered as a single, lowest first. For example, sorted [12, 17, 22, 26,
                        // 30] against a single 20 yields 26, not 22.
                        for (int i = 3; i < baiTach.ListCard.Count; i++)
                        {
                            int value = baiTach.ListCard[i];
                            if (value > lastCard.MaxCard)
                            {
                                return new HitCard(lastCard.Type, value, _index, new List<int>() { value });
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in baiTach.ListCard)
                        {
                            if (item > lastCard.MaxCard)
                            {
                                return new HitCard(lastCard.Type, item, _index, new List<int>() { item });
                            }
                        }
                    }
                    break;
                case (int)GameRules.Type.DOI:
                    // The odd card of this type sits at one end of the sorted list: if the first
                    // two cards share value / 4 it is the last card, otherwise it is the first.
                    // For example, [8, 9, 10, 11, 12] drops 12, and [3, 8, 9, 10, 11] drops 3.
                    if (baiTach.Type == (int)GameRules.Type.TUQUY_THUNG_PHA_SANH)
                    {
                        int oddCardIndex = 0;
                        //check xem la phia trc hay sau
                        if (baiTach.ListCard[0] / 4 == baiTach.ListCard[1] / 4)
                        {
                            oddCardIndex = baiTach.ListCard.Count - 1;
                        }
                        baiTach.ListCard.RemoveAt(oddCardIndex);
                    }
                    // From a triple, or from what remains of the type above, the two lowest cards
                    // form the pair. The test uses the lower card, but MaxCard is set to the
                    // second; for example, [24, 25, 27] against a pair with MaxCard 20 gives {24,
                    // 25} with MaxCard 25.
                    if (baiTach.Type == (int)GameRules.Type.XAM || baiTach.Type == (int)GameRules.Type.TUQUY_THUNG_PHA_SANH)
                    {
                        //neu la xam or tu quy thang pha sanh chi lay 2 quan hint ra
                        if (baiTach.ListCard[0] > lastCard.MaxCard)
                            return new HitCard(lastCard.Type, baiTach.ListCard[1], _index, new List<int>() { baiTach.ListCard[0], baiTach.ListCard[1] });
                    }
                    // A flush is searched for two cards with the same value / 4 whose lower card
                    // beats lastCard.MaxCard. Because the list is sorted, the lowest such pair is
                    // found first.
                    if (baiTach.Type == (int)GameRules.Type.THUNG)
                    {
                        //thung phai tach thanh doi
                        for (int i = 0; i < baiTach.ListCard.Count - 1; i++)
                        {
                            if (baiTach.ListCard[i] > lastCard.MaxCard)
                            {
                                for (int j = i + 1; j < baiTach.ListCard.Count; j++)
                                {
                                    if (baiTach.ListCard[i] / 4 == baiTach.ListCard[j] / 4)
                                    {
                                        return new HitCard(lastCard.Type, baiTach.ListCard[j], _index, new List<int>() { baiTach.ListCard[i], baiTach.ListCard[j] });
                                    }
                                }
                            }
                        }
                    }
                    break;
                case (int)GameRules.Type.XAM:
                    // Drops the odd card as in the pair case. If the first remaining card beats
                    // lastCard.MaxCard, it offers the first three cards as a triple with MaxCard
                    // set to the third.
                    if (baiTach.Type == (int)GameRules.Type.TUQUY_THUNG_PHA_SANH)
                    {
                        int oddCardIndex = 0;
                        //check xem la phia trc hay sau
                        if (baiTach.ListCard[0] / 4 == baiTach.ListCard[1] / 4)
                        {
                            oddCardIndex = baiTach.ListCard.Count - 1;
                        }
                        baiTach.ListCard.RemoveAt(oddCardIndex);
                        if (baiTach.ListCard[0] > lastCard.MaxCard)
                            return new HitCard(lastCard.Type, baiTach.ListCard[2], _index, new List<int>() { baiTach.ListCard[0], baiTach.ListCard[1], baiTach.ListCard[2] });
                    }

                    // A flush is searched for three cards sharing value / 4, the first of them
                    // above lastCard.MaxCard. The sorted scan order returns the lowest such set.
                    if (baiTach.Type == (int)GameRules.Type.THUNG)
                    {
                        for (int i = 0; i < baiTach.ListCard.Count - 2; i++)
                        {
                            if (baiTach.ListCard[i] > lastCard.MaxCard)
                            {
                                for (int j = i + 1; j < baiTach.ListCard.Count - 1; j++)
                                {
                                    if (baiTach.ListCard[i] / 4 == baiTach.ListCard[j] / 4)
                                    {
                                        for (int k = j + 1; k < baiTach.ListCard.Count; k++)
                                        {
                                            if (baiTach.ListCard[k] / 4 == baiTach.ListCard[j] / 4)
                                            {
                                                return new HitCard(lastCard.Type, baiTach.ListCard[k], _index, new List<int>() { baiTach.ListCard[i], baiTach.ListCard[j], baiTach.ListCard[k] });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            return null;
        }


        /// <summary>
        /// Cuts a hand into combos greedily and returns null for an empty list. It sorts the list
        /// it is given in place and passes that list to QuetBai.RemoveDanhSach after each pass, so
        /// callers hand it a copy of the hand.
        /// </summary>
        List<HitCard> ScanXuLy(List<int> danhSachQuanBai)
        {
            if (danhSachQuanBai.Count < 1)
            {
                return null;
            }

            ScanList scanList = new ScanList();
            List<HitCard> main = new List<HitCard>();
            danhSachQuanBai.Sort();

            List<HitCard> cards = null;

            // The passes run in the order of their names, from StraightFlush9 down to HighCard1.
            // Each pass scans the list after RemoveDanhSach has dropped the previous pass's cards,
            // and the combos are added to main in that same order.
            cards = scanList.StraightFlush9(danhSachQuanBai); main.AddRange(cards);
            QuetBai.RemoveDanhSach(danhSachQuanBai, cards);

            cards = scanList.Four8(danhSachQuanBai); main.AddRange(cards);
            QuetBai.RemoveDanhSach(danhSachQuanBai, cards);

            cards = scanList.FullHouse7(danhSachQuanBai); main.AddRange(cards);
            QuetBai.RemoveDanhSach(danhSachQuanBai, cards);

            cards = scanList.Flush6(danhSachQuanBai); main.AddRange(cards);
            QuetBai.RemoveDanhSach(danhSachQuanBai, cards);

            cards = scanList.Straight5(danhSachQuanBai); main.AddRange(cards);
            QuetBai.RemoveDanhSach(danhSachQuanBai, cards);

            cards = scanList.Triple3(danhSachQuanBai); main.AddRange(cards);
            QuetBai.RemoveDanhSach(danhSachQuanBai, cards);

            cards = scanList.Pair2(danhSachQuanBai); main.AddRange(cards);
            QuetBai.RemoveDanhSach(danhSachQuanBai, cards);

            cards = scanList.HighCard1(danhSachQuanBai); main.AddRange(cards);
            QuetBai.RemoveDanhSach(danhSachQuanBai, cards);

            return main;
        }
    }

}

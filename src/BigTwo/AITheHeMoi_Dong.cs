/*
 * Picks plays for a computer player, using the same card coding and the same greedy ScanXuLy and
 * TachBai steps as the Dollar variant, but with more state and limits that depend on the game
 * mode. Besides per-player card counts, it tracks LaBaiChu_Le, the highest card number not yet
 * played this deal, which PlayerDanhBai lowers as cards come out. ChonBaiDanh hands off to
 * ChonBaiDanh_VeNhat. On a lead, that method weighs how many combos are left and how few cards the
 * closest opponent holds. When following, it tries in turn normal beaters, a wider QuetBai.Scan
 * against a near-empty hand, and finally breaking a combo. TaoVanBaiMoi must run first to seed the
 * counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BigTwo
{
    public class AITheHeMoi_Dong : AITheHeMoi
    {
        /// <summary>
        /// Cards left per player, keyed 0 to 3 and set by TaoVanBaiMoi. PlayerDanhBai,
        /// SoQuanBaiNhoNhat_AllPlayer and the follow logic all read it, and PlayerDanhBai throws if
        /// a key was never set.
        /// </summary>
        Dictionary<int, int> _soLaBaiConLai = new Dictionary<int, int>();

        /// <summary>
        /// Highest card number still unplayed this deal. It starts at 51, the top card value this
        /// code works with.
        /// </summary>
        int LaBaiChu_Le = 51;
        #region FIND_BEST_DANH
        /// <summary>
        /// Read from the current deal's KieuChoi on every access: 3 for DemLa and NhatAnTat, 1 for
        /// TruyenThong, and 3 otherwise.
        /// </summary>
        int _require2XeTuQuy_Le { get { switch (_context.GetThongSoVanBai.KieuChoi) { case KieuChoi.DemLa: case KieuChoi.NhatAnTat: return 3; case KieuChoi.TruyenThong: return 1; default: return 3; } } }
        int _require2XeDoiThong_Le = 1;
        /// <summary>
        /// Hand-size limit for breaking a pair or triple with MaxCard above 47, by KieuChoi: 8 for
        /// DemLa and NhatAnTat, 3 for TruyenThong, and 5 otherwise. For example, in TruyenThong
        /// such a pair is broken only with 3 or fewer cards left.
        /// </summary>
        int _require2XeHeo { get { switch (_context.GetThongSoVanBai.KieuChoi) { case KieuChoi.DemLa: case KieuChoi.NhatAnTat: return 8; case KieuChoi.TruyenThong: return 3; default: return 5; } } }

        /// <summary>
        /// If the player who made lastCard holds this many cards or fewer, ChonBaiDanh_VeNhat also
        /// searches the wider QuetBai.Scan list before it breaks combos.
        /// </summary>
        int _requireChanDau = 5;
        #endregion


        public AITheHeMoi_Dong(int indexPlayer, float thoiGianMax, Enviroment context, List<int> dsHienTai) : base(indexPlayer, thoiGianMax, context, dsHienTai)
        {

        }

        #region THUAT TOAN
        /// <summary>
        /// Resets the base state and sets every seat's count to 13.
        /// </summary>
        public override void TaoVanBaiMoi(List<int> dsHienTai)
        {
            base.TaoVanBaiMoi(dsHienTai);

            for (int i = 0; i < 4; i++)
            {
                _soLaBaiConLai[i] = 13;
            }
            // The previous deal may have lowered this value, so it goes back to 51 for each new
            // deal.
            LaBaiChu_Le = 51;
        }
        /// <summary>
        /// Takes the number of cards in h off that player's tally; for example, a pair from seat 1
        /// leaves it 11 of 13.
        /// </summary>
        public override void PlayerDanhBai(HitCard h)
        {
            base.PlayerDanhBai(h);
            _soLaBaiConLai[h.PlayerHit] -= h.ListCard.Count;

            // Steps down past every card played this deal (h is already in the list), so after 51
            // and 50 are played, together or in different turns, the value becomes 49.
            while (_danhSachBaiDaDanh.Exists(x => x.ListCard.Contains(LaBaiChu_Le)))
            {
                LaBaiChu_Le--;
            }
        }
        /// <summary>
        /// Same as the Dollar variant: leads the combo with the lowest first card. It needs a
        /// non-empty hand, because ScanXuLy returns null for an empty one.
        /// </summary>
        public override HitCard DanhLaBaiNhoNhat()
        {
            List<int> danhSachLocal = new List<int>(_danhSachBaiHienTai);
            List<HitCard> listQuet = ScanXuLy(danhSachLocal);
            HitCard resultCard = listQuet[0];
            int minIndex = listQuet[0].ListCard[0];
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
        /// Every decision, lead or follow, goes through ChonBaiDanh_VeNhat; a null lastCard there
        /// means this player leads.
        /// </summary>
        public override HitCard ChonBaiDanh(HitCard lastCard)
        {
            return ChonBaiDanh_VeNhat(lastCard);
        }

        /// <summary>
        /// Returns the play for this turn, or null to pass. It works on a scan of a copy of the
        /// hand, and each later stage runs only while resultCard is still null.
        /// </summary>
        HitCard ChonBaiDanh_VeNhat(HitCard lastCard)
        {
            List<int> danhSachLocal = new List<int>(_danhSachBaiHienTai);
            List<HitCard> listQuet = ScanXuLy(danhSachLocal);
            HitCard resultCard = null;

            // Smallest card count of any other player.
            int soQuanBaiConLaiItNhat = SoQuanBaiNhoNhat_AllPlayer;
            if (listQuet != null)
            {
                // Leading: with one combo left, the whole hand goes out at once.
                if (lastCard == null)
                {
                    if (listQuet.Count == 1)
                        return listQuet[0];
                    // With two combos, the one holding LaBaiChu_Le goes first; if neither holds
                    // it, the general lead rules below decide.
                    if (listQuet.Count == 2)
                    {
                        foreach (var item in listQuet)
                        {
                            if (item.ListCard.Contains(LaBaiChu_Le))
                            {
                                resultCard = item;
                                return resultCard;
                            }
                        }
                    }
                    // With three combos, if one holds LaBaiChu_Le and another holds LaBaiChu_Le -
                    // 1, that other combo is led and the top-card combo is kept. For example, with
                    // LaBaiChu_Le at 49, combos holding 49 and 48 lead the 48 combo.
                    if (listQuet.Count == 3)
                    {
                        foreach (var item in listQuet)
                        {
                            if (item.ListCard.Contains(LaBaiChu_Le))
                            {
                                foreach (var item2 in listQuet)
                                {
                                    if (item2 != item && item2.ListCard.Contains(LaBaiChu_Le - 1))
                                    {
                                        return item2;
                                    }
                                }
                            }
                        }
                    }
                    // When the closest opponent holds 1 to 3 cards, this leads the lowest-MaxCard
                    // combo whose size differs from that count; an opponent on 1 card means no
                    // single is led if a pair or larger exists. Larger counts, including
                    // int.MaxValue, skip this step.
                    switch (soQuanBaiConLaiItNhat)
                    {
                        case 3:
                        case 2:
                        case 1:
                            for (int i = listQuet.Count - 1; i >= 0; i--)
                            {
                                if (listQuet[i].ListCard.Count != soQuanBaiConLaiItNhat)
                                {
                                    if (resultCard == null || resultCard.MaxCard > listQuet[i].MaxCard)
                                    {
                                        resultCard = listQuet[i];
                                    }
                                }
                            }
                            break;
                    }
                    // If the filter left nothing, for example when every combo is a single against
                    // an opponent on 1 card, the lowest-MaxCard combo is led anyway.
                    if (resultCard == null)
                    {
                        for (int i = listQuet.Count - 1; i >= 0; i--)
                        {
                            if (resultCard == null || resultCard.MaxCard > listQuet[i].MaxCard)
                            {
                                resultCard = listQuet[i];
                            }
                        }
                    }
                }

                if (resultCard == null)
                {
                    // Against a single, when some opponent is down to 1 card, the highest-MaxCard
                    // beater is played instead of the lowest; for example, beaters at 30 and 45
                    // give 45.
                    if(soQuanBaiConLaiItNhat == 1 && lastCard != null && lastCard.Type == (int)GameRules.Type.DON)
                    {
                        //danh cao nhat
                        for (int i = listQuet.Count - 1; i >= 0; i--)
                        {
                            if (GameRules.SoSanh(listQuet[i], lastCard))
                            {
                                if (resultCard == null || resultCard.MaxCard < listQuet[i].MaxCard)
                                {
                                    resultCard = listQuet[i];
                                }
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the cheapest beater by MaxCard is chosen from the combos
                        // SoSanh accepts.
                        for (int i = listQuet.Count - 1; i >= 0; i--)
                        {
                            if (GameRules.SoSanh(listQuet[i], lastCard))
                            {
                                if (resultCard == null || resultCard.MaxCard > listQuet[i].MaxCard)
                                {
                                    resultCard = listQuet[i];
                                }
                            }
                        }
                    }
                }
                if (resultCard == null && lastCard != null)
                {
                    // Runs only when the player who made lastCard has at most _requireChanDau (5)
                    // cards; an opponent on 4 cards triggers the wider scan, but one on 6 does
                    // not.
                    if (_soLaBaiConLai[lastCard.PlayerHit] <= _requireChanDau)
                    {
                        // ScanXuLy has emptied danhSachLocal, so the wider scan gets a fresh copy
                        // of the hand.
                        List<HitCard> listQuetAllowFloat = QuetBai.Scan(new List<int>(_danhSachBaiHienTai), lastCard);
                        if (listQuetAllowFloat != null)
                        {
                            foreach (var item in listQuetAllowFloat)
                            {
                                if (GameRules.SoSanh(item, lastCard))
                                {
                                    // The wider list is also cut down to the beater with the
                                    // lowest MaxCard.
                                    if (resultCard == null || resultCard.MaxCard > item.MaxCard)
                                    {
                                        resultCard = item;
                                    }
                                }
                            }
                        }
                    }
                }

                //neu ma bang null thi tach bai
                if (resultCard == null)
                {
                    // Last resort is breaking a combo. It uses the same type filter as the Dollar
                    // variant, but _require2XeHeo now depends on KieuChoi.
                    if (lastCard.Type == (int)GameRules.Type.DON || lastCard.Type == (int)GameRules.Type.DOI || lastCard.Type == (int)GameRules.Type.XAM)
                    {
                        for (int i = listQuet.Count - 1; i >= 0; i--)
                        {
                            if (listQuet[i].MaxCard > lastCard.MaxCard)
                            {
                                if (listQuet[i].Type == (int)GameRules.Type.DOI || listQuet[i].Type == (int)GameRules.Type.XAM || listQuet[i].Type >= (int)GameRules.Type.SANH)
                                {
                                    // Pairs and triples above 47 may be broken only when the hand
                                    // is at or under _require2XeHeo, for example 8 cards in DemLa.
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
        /// Smallest card count among the other seats, skipping this player's own index.
        /// </summary>
        int SoQuanBaiNhoNhat_AllPlayer
        {
            get
            {
                int min = int.MaxValue;
                foreach (var item in _soLaBaiConLai)
                {
                    if (item.Key != _index && item.Value < min)
                    {
                        min = item.Value;
                    }
                }
                // Stays int.MaxValue while the dictionary has no other seat, and no case in the
                // lead switch matches that value.
                return min;
            }
        }

        /// <summary>
        /// Same splitting as the Dollar variant: it sorts baiTach.ListCard in place, may drop a
        /// card from it, and returns a play of lastCard's type above lastCard.MaxCard, or null.
        /// </summary>
        HitCard TachBai(HitCard baiTach, HitCard lastCard)
        {
            if (baiTach.ListCard.Count < lastCard.ListCard.Count)
            {
                return null;
            }

            // A combo the same size as lastCard is returned whole.
            if (baiTach.ListCard.Count == lastCard.ListCard.Count)
            {
                return baiTach;
            }

            //sort lai de tach duoc bai nho nhat
            baiTach.ListCard.Sort();
            switch (lastCard.Type)
            {
                case (int)GameRules.Type.DON:
                    // Straights give singles only from their fourth card on.
                    if (baiTach.Type == (int)GameRules.Type.SANH || baiTach.Type == (int)GameRules.Type.THUNG_PHA_SANH)
                    {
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
                    // The odd card of this type is removed from whichever end does not share value
                    // / 4 with its neighbour; for example, [20, 21, 22, 23, 40] loses 40.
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
                    if (baiTach.Type == (int)GameRules.Type.XAM || baiTach.Type == (int)GameRules.Type.TUQUY_THUNG_PHA_SANH)
                    {
                        //neu la xam or tu quy thang pha sanh chi lay 2 quan hint ra
                        if (baiTach.ListCard[0] > lastCard.MaxCard)
                            return new HitCard(lastCard.Type, baiTach.ListCard[1], _index, new List<int>() { baiTach.ListCard[0], baiTach.ListCard[1] });
                    }
                    // Flush: finds the lowest same-rank pair whose lower card beats
                    // lastCard.MaxCard.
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
                    // After the odd card is removed, the first three cards make the triple if the
                    // first beats lastCard.MaxCard, and MaxCard is set to the third.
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

                    // Flush: finds the lowest three cards of one value / 4 above lastCard.MaxCard.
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
        /// Greedy split like the Dollar version. It sorts its input in place and returns null for
        /// an empty list, which ChonBaiDanh_VeNhat's null check on listQuet catches.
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

            // Strongest kinds run first: each pass sees the list after RemoveDanhSach has taken
            // the previous pass's cards, and the combos are added to main in that order.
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
        #endregion THUAT TOAN
    }
}

/*
 * Picks plays for a bot seat and keeps two memories per deal: how many cards each seat has left,
 * and which of the 52 card values are still unplayed. TaoVanBaiMoi resets both and PlayerDanhBai
 * updates them after every play, so TaoVanBaiMoi must run first. ScanXuLy splits a copy of the
 * hand into disjoint groups, trying the strongest combination types first. ChonBaiDanh then tries
 * a chain of rules in turn: finish a hand of one to four groups, lead, beat the last play, block
 * an opponent who is nearly out, and finally break a group with TachBai. KiemTraKhaNangConBai
 * checks the unplayed cards to see whether a group could still be beaten.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BigTwo
{
    public class AITheHeMoi_Franc : AITheHeMoi 
    {
        /// <summary>
        /// Seat index to cards left, keyed 0 to 3. It stays empty until TaoVanBaiMoi fills it, and
        /// the `-=` in PlayerDanhBai reads the key first, so it throws KeyNotFoundException before
        /// that.
        /// </summary>
        private Dictionary<int, int> _soLaBaiConLai = new Dictionary<int, int>();
        /// <summary>
        /// True means that card value has not been played yet. The array starts all false and only
        /// TaoVanBaiMoi sets it to true, so KiemTraKhaNangConBai sees no unplayed cards before the
        /// first deal.
        /// </summary>
        private bool[] _memoryCard = new bool[52]; // lưu vế nhưng lá bài đã tung ra
        /// <summary>
        /// Highest card value not yet played. A group that contains it is treated as unbeatable in
        /// the short-hand rules of ChonBaiDanh. By cardName's mapping, 51 is the top 2.
        /// </summary>
        private int LaBaiChu_Le = 51; // lá bài lele

        private int _require2XeDoiThong_Le = 1;
        private int _requireChanDau = 5; // có thể chặn đầu bài khi đối phương con lại số lá bài nhỏ hơn hoặc bằng

        public AITheHeMoi_Franc(int indexPlayer, float thoiGianMax, Enviroment context, List<int> dsHienTai) : base(indexPlayer, thoiGianMax, context, dsHienTai)
        {

        }

        /// <summary>
        /// Resets the per-deal memory after the base setup: four seats of 13 cards each (52 in
        /// all), no card played, and the top card back at 51.
        /// </summary>
        public override void TaoVanBaiMoi(List<int> dsHienTai)
        {
            base.TaoVanBaiMoi(dsHienTai);
            for (int i = 0; i < 4; i++)
            {
                _soLaBaiConLai[i] = 13;
            }

            LaBaiChu_Le = 51;

            for (int i = 0; i < 52; i++)
            {
                _memoryCard[i] = true;
            }
        }

        /// <summary>
        /// Keeps both memories in step with each play seen, including the bot's own plays if they
        /// are reported here.
        /// </summary>
        public override void PlayerDanhBai(HitCard h)
        {
            base.PlayerDanhBai(h);

            // Subtracts the size of the play, so a seat at 13 that plays a five-card group drops
            // to 8.
            _soLaBaiConLai[h.PlayerHit] -= h.ListCard.Count;

            // Loops rather than decrementing once. With 51 and 50 both played, in this play or an
            // earlier one, the value ends at 49.
            while (h.ListCard.Contains(LaBaiChu_Le) || !_memoryCard[LaBaiChu_Le])
            {
                LaBaiChu_Le--;
            }

            // This runs after the loop above. During the loop the current play's cards are still
            // marked unplayed, which is why the loop also tests h.ListCard directly.
            foreach(var card in h.ListCard)
            {
                _memoryCard[card] = false;
            }
        }

        /// <summary>
        /// Returns the group whose first card is lowest. The hand must hold at least one card: for
        /// an empty hand ScanXuLy returns null and the indexing throws. The loop runs downward and
        /// stops above index 0, which is already the starting value. Because it uses &lt;=, ties go
        /// to the lower index: first cards [12, 0, 0] give index 2, then index 1.
        /// </summary>
        public override HitCard DanhLaBaiNhoNhat()
        {
            var cloneDsHienTai = new List<int>(_danhSachBaiHienTai);

            var xulySources = ScanXuLy(cloneDsHienTai);
            HitCard min = xulySources[0]; int minCardValue = xulySources[0].ListCard[0];

            for (int i = xulySources.Count - 1; i > 0; i--)
            {
                if (xulySources[i].ListCard[0] <= minCardValue)
                {
                    min = xulySources[i];
                    minCardValue = xulySources[i].ListCard[0];
                }
            }

            return min;
        }

        public override HitCard ChonBaiDanh(HitCard lastCard)
        {
            return ChonBaiDanh_VeNhat(lastCard);
        }

        /// <summary>
        /// Tries each rule in order and returns the first hit, or null when no rule finds a play.
        /// On an empty hand ScanXuLy returns null, every rule is skipped and null comes back.
        /// </summary>
        private HitCard ChonBaiDanh_VeNhat(HitCard lastCard)
        {
            var cloneDsHienTai = new List<int>(_danhSachBaiHienTai);
            var xulySources = ScanXuLy(cloneDsHienTai); 

            HitCard card = null;
            // Read once per call. Each read walks the dictionary, and the value cannot change
            // within this method.
            var soLaBaiConLaiNhoNhat_TatCaPlayer = SoQuanBaiNhoNhat_AllPlayer;

            if (xulySources != null)
            {
                #region đánh bài theo luật dễ dàng: luật 1X, XX, XXX, XXXX    

                // When the hand is a single group, the whole group is played if GameRules.SoSanh
                // accepts it against the last play.
                if (xulySources.Count == 1 && GameRules.SoSanh(xulySources[0], lastCard))
                {
                    return xulySources[0];
                }

                // With two groups, the first group that is safe and beats the last play is played.
                // Safe means it holds the top unplayed card, or no combination of its kind made
                // from unplayed cards has a higher MaxCard. The unplayed set also includes the
                // bot's own other cards.
                if (xulySources.Count == 2)
                {
                    foreach (var x in xulySources)
                    {
                        if (x.ListCard.Contains(LaBaiChu_Le) || !KiemTraKhaNangConBai(x))
                        {
                            if (GameRules.SoSanh(x, lastCard))
                            {
                                return x;
                            }
                        }
                    }
                }

                // With three groups, the safe groups that beat the last play are collected first,
                // using the same test as the two-group case.
                if (xulySources.Count == 3)
                {                    
                    List<HitCard> duLieu = new List<HitCard>();

                    foreach (var x in xulySources)
                    {
                        if (x.ListCard.Contains(LaBaiChu_Le) || !KiemTraKhaNangConBai(x))
                        {
                            if (GameRules.SoSanh(x, lastCard))
                            {
                                duLieu.Add(x);
                            }
                        }
                    }

                    // With exactly one safe group, the bot plays a different group of the same
                    // type that also beats the last play, and keeps the safe one in hand. If none
                    // exists, it falls through to the later rules.
                    if (duLieu.Count == 1)
                    {
                        foreach (var x in xulySources)
                        {
                            if (duLieu[0] != x && x.Type == duLieu[0].Type && GameRules.SoSanh(x, lastCard))
                            {
                                return x;
                            }
                        }
                    }

                    // With two safe groups, the first one found is played. With zero or three, it
                    // falls through.
                    if (duLieu.Count == 2)
                    {
                        return duLieu[0];
                    }
                }               

                if (xulySources.Count == 4)
                {
                    List<HitCard> duLieu = new List<HitCard>();

                    foreach (var x in xulySources)
                    {
                        if (x.ListCard.Contains(LaBaiChu_Le) || !KiemTraKhaNangConBai(x))
                        {
                            if (GameRules.SoSanh(x, lastCard))
                            {
                                duLieu.Add(x);
                            }
                        }
                    }

                    // With one or two safe groups, the candidate is the lowest-MaxCard group of a
                    // safe group's type that beats the last play. The candidate is only stored in
                    // card. The lead rule below can still replace it with a group whose MaxCard is
                    // lower, and a null result lets the later rules run.
                    if (duLieu.Count > 0 && duLieu.Count < 3)
                    {
                        HitCard haiXe_DoiThong = null;

                        foreach (var x in duLieu)
                        {
                            foreach (var y in xulySources)
                            {
                                // kiểm tra xe, đôi thông
                                if (x != y && y.Type == x.Type && GameRules.SoSanh(y, lastCard))
                                {
                                    if (haiXe_DoiThong == null || haiXe_DoiThong.MaxCard > y.MaxCard)
                                    {
                                        haiXe_DoiThong = y;
                                    }
                                }
                            }
                        }

                        card = haiXe_DoiThong;
                    }

                    // With three safe groups out of four, the first is played. With all four safe,
                    // nothing is returned here.
                    if (duLieu.Count == 3)
                    {
                        return duLieu[0];
                    }
                }
                #endregion

                // Lead rules, used when there is no last play to beat.
                if (lastCard == null)
                {
                    // When some opponent has 1 to 3 cards, a group of exactly that many cards is
                    // never led. Example: an opponent with 2 cards rules out pairs, and the
                    // lowest-MaxCard group among the singles, triples and larger groups is chosen.
                    // Because of the > test this can also replace a candidate from the four-group
                    // rule.
                    if (soLaBaiConLaiNhoNhat_TatCaPlayer >= 1 && 
                        soLaBaiConLaiNhoNhat_TatCaPlayer <= 3)
                    {
                        for (int i = xulySources.Count - 1; i >= 0; i--)
                        {
                            if (xulySources[i].ListCard.Count != soLaBaiConLaiNhoNhat_TatCaPlayer)
                            {
                                if (card == null || card.MaxCard > xulySources[i].MaxCard)
                                {
                                    card = xulySources[i];
                                }
                            }
                        }
                    }

                    // Otherwise the bot leads the group with the lowest MaxCard. Ties keep the
                    // higher index, because the loop runs downward and only a strictly lower
                    // MaxCard replaces the candidate.
                    if(card == null)
                    {
                        for (int i = xulySources.Count - 1; i >= 0; i--)
                        {
                            if (card == null || card.MaxCard > xulySources[i].MaxCard)
                            {
                                card = xulySources[i];
                            }
                        }
                    }
                    
                }

                if (card == null)
                {
                    // When some opponent holds one card and the last play is a single, the
                    // highest-MaxCard group that beats it is chosen (note the < test). Otherwise
                    // the lowest one is chosen.
                    if (soLaBaiConLaiNhoNhat_TatCaPlayer == 1 && lastCard != null && lastCard.Type == (int)GameRules.Type.DON)
                    {
                        for (int i = xulySources.Count - 1; i >= 0; i--)
                        {
                            if (GameRules.SoSanh(xulySources[i], lastCard))
                            {
                                if (card == null || card.MaxCard < xulySources[i].MaxCard)
                                {
                                    card = xulySources[i];
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = xulySources.Count - 1; i >= 0; i--)
                        {
                            if (GameRules.SoSanh(xulySources[i], lastCard))
                            {
                                if (card == null || card.MaxCard > xulySources[i].MaxCard)
                                {
                                    card = xulySources[i];
                                }
                            }
                        }
                    }
                }

                #region đánh bài chặn đầu
                // Blocking applies only when the seat that made the last play has at most
                // _requireChanDau cards, for example 5 cards left but not 6. Candidates come from
                // QuetBai.Scan over the whole hand, so they are not limited to ScanXuLy's groups
                // and can cut across them.
                if (card == null && lastCard != null &&
                    _soLaBaiConLai[lastCard.PlayerHit] <= _requireChanDau)
                {
                    // ScanXuLy has emptied cloneDsHienTai, so the rescan gets a fresh copy.
                    var sources = QuetBai.Scan(new List<int>(_danhSachBaiHienTai), lastCard);
                    if (sources != null)
                    {
                        foreach (var x in sources)
                        {
                            if (GameRules.SoSanh(x, lastCard))
                            {
                                if (card == null || card.MaxCard > x.MaxCard)
                                {
                                    card = x;
                                }
                            }
                        }
                    }
                }
                #endregion

                // đánh bài chặt tách bài
                if (card == null)
                {
                    // Splitting applies only against singles, pairs and triples. Each group with a
                    // higher MaxCard is offered to TachBai, and the lowest split result wins.
                    if (lastCard.Type == (int)GameRules.Type.DON || lastCard.Type == (int)GameRules.Type.DOI || lastCard.Type == (int)GameRules.Type.XAM)
                    {
                        for (int i = xulySources.Count - 1; i >= 0; i--)
                        {
                            if (xulySources[i].MaxCard > lastCard.MaxCard)
                            {
                                // Pairs, triples and any type at or above SANH in the enum order
                                // are eligible to be split.
                                if (xulySources[i].Type == (int)GameRules.Type.DOI || xulySources[i].Type == (int)GameRules.Type.XAM || xulySources[i].Type >= (int)GameRules.Type.SANH)
                                {
                                    // Because && binds tighter than ||, every eligible type other
                                    // than a pair or triple passes. A pair or triple passes only
                                    // if its MaxCard is at most 47 (an ace or lower, by cardName)
                                    // or the hand has at most _require2XeHeo cards. So pairs and
                                    // triples of 2s are kept whole in a large hand.
                                    if (xulySources[i].Type != (int)GameRules.Type.DOI && xulySources[i].Type != (int)GameRules.Type.XAM || (xulySources[i].MaxCard <= 47 || _danhSachBaiHienTai.Count <= _require2XeHeo))
                                    {
                                        // TachBai sorts, and may remove from, this group's
                                        // ListCard. That only changes the groups built for this
                                        // call.
                                        var tach = TachBai(xulySources[i], lastCard);
                                        if (tach != null)
                                        {
                                            if (card == null || card.MaxCard > tach.MaxCard)
                                            {
                                                card = tach;
                                            }
                                        }
                                    }                                   
                                }
                            }
                        }
                    }
                }                
            }
                       
            return card;
        }

        /// <summary>
        /// Fewest cards left in any other seat. It is int.MaxValue before the counts are filled.
        /// </summary>
        private int SoQuanBaiNhoNhat_AllPlayer
        {
            get
            {
                var min = int.MaxValue;
                foreach(var value in _soLaBaiConLai)
                {
                    // The bot's own seat is skipped, so the minimum is taken over opponents only.
                    if (value.Key != _index && value.Value < min)
                    {
                        min = value.Value;
                    }
                }

                return min;
            }
        }
   

        /// <summary>
        /// Cuts a play of lastCard's type out of a larger group, or returns null. A group with
        /// fewer cards than the last play gives null. A group with the same count is returned
        /// whole, with no type check here.
        /// </summary>
        private HitCard TachBai(HitCard baiTach, HitCard lastCard)
        {
            if (baiTach.ListCard.Count < lastCard.ListCard.Count)
            {
                return null;
            }
            else if(baiTach.ListCard.Count == lastCard.ListCard.Count)
            {
                return baiTach;
            }

            // Sorts the group's own list in place, so the index-based picks below run from the
            // lowest card up.
            baiTach.ListCard.Sort();
           
            switch (lastCard.Type)
            {
                case (int)GameRules.Type.DON:
                    // For a straight or straight flush, only indices 3 and up are offered as
                    // singles, which are the two highest cards of a five-card group. Example: [4,
                    // 9, 13, 16, 20] against a single with MaxCard 10 gives the single 16.
                    if(baiTach.Type == (int)GameRules.Type.SANH || baiTach.Type == (int)GameRules.Type.THUNG_PHA_SANH)
                    {
                        for(int i = 3; i < baiTach.ListCard.Count; i++ )
                        {
                            var val = baiTach.ListCard[i];
                            if (val > lastCard.MaxCard)
                            {
                                return new HitCard(lastCard.Type, val, _index, new List<int>(new int[] { val }));
                            }
                        }
                    }
                    else
                    {
                        // For other groups, the lowest card above the last play's MaxCard becomes
                        // a single.
                        foreach (var val in baiTach.ListCard)
                        {
                            if (val > lastCard.MaxCard)
                            {
                                return new HitCard(lastCard.Type, val, _index, new List<int>(new int[] { val }));
                            }
                        }
                    }                 
                    break;
                case (int)GameRules.Type.DOI:
                    // A four with one extra card drops the extra card first. Cards of one rank
                    // share value/4, so [3, 8, 9, 10, 11] has 0 != 2 at the front and removes
                    // index 0, while [8, 9, 10, 11, 40] removes the last card.
                    if(baiTach.Type == (int)GameRules.Type.TUQUY_THUNG_PHA_SANH)
                    {
                        var oddCardIndex = baiTach.ListCard[0] / 4 != baiTach.ListCard[1] / 4 ? 0 : (baiTach.ListCard.Count - 1);
                        baiTach.ListCard.RemoveAt(oddCardIndex);
                    }
                    
                    // The pair is made from the two lowest cards, with the higher of the two as
                    // MaxCard. It is used only if the lowest card already beats the last play's
                    // MaxCard.
                    if (baiTach.Type == (int)GameRules.Type.XAM || baiTach.Type == (int)GameRules.Type.TUQUY_THUNG_PHA_SANH)
                    {
                        if (baiTach.ListCard[0] > lastCard.MaxCard)
                        {
                            return new HitCard(lastCard.Type, baiTach.ListCard[1], _index, new List<int>(new int[] { baiTach.ListCard[0], baiTach.ListCard[1] }));
                        }
                    }
                    
                    // Looks for the first card above the last play's MaxCard that has a later card
                    // of the same rank (value/4), and pairs those two cards.
                    if(baiTach.Type == (int)GameRules.Type.THUNG)
                    {
                        for(int i = 0; i < baiTach.ListCard.Count - 1; i++)
                        {
                            if(baiTach.ListCard[i] > lastCard.MaxCard)
                            {
                                for(int j = i + 1; j < baiTach.ListCard.Count; j++)
                                {
                                    if(baiTach.ListCard[i] / 4 == baiTach.ListCard[j] / 4)
                                    {
                                        return new HitCard(lastCard.Type, baiTach.ListCard[j], _index, new List<int>(new int[] { baiTach.ListCard[i], baiTach.ListCard[j] }));
                                    }
                                }
                            }
                        }
                    }
                    break;
                case (int)GameRules.Type.XAM:
                    // After the extra card is dropped, the three lowest of the four make the
                    // triple, with the third as MaxCard.
                    if (baiTach.Type == (int)GameRules.Type.TUQUY_THUNG_PHA_SANH)
                    {
                        var oddCardIndex = baiTach.ListCard[0] / 4 != baiTach.ListCard[1] / 4 ? 0 : (baiTach.ListCard.Count - 1);
                        baiTach.ListCard.RemoveAt(oddCardIndex);

                        if (baiTach.ListCard[0] > lastCard.MaxCard)
                        {
                            return new HitCard(lastCard.Type, baiTach.ListCard[2], _index, new List<int>(new int[] { baiTach.ListCard[0], baiTach.ListCard[1], baiTach.ListCard[2] }));
                        }
                    }

                    // Looks for three cards of the same rank, the first of which beats the last
                    // play's MaxCard, and returns them as a triple.
                    if(baiTach.Type == (int)GameRules.Type.THUNG)
                    {
                        for(int i = 0; i < baiTach.ListCard.Count - 2; i++)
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
                                                return new HitCard(lastCard.Type, baiTach.ListCard[k], _index, new List<int>(new int[] { baiTach.ListCard[i], baiTach.ListCard[j], baiTach.ListCard[k] }));                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                // No split is tried for these types, so the method returns null.
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Returns true if the unplayed cards, minus h's own cards, can form a combination that
        /// QuetBai.Scan matches against h with a higher MaxCard. Only MaxCard is compared. The
        /// unplayed set comes from _memoryCard, so it also includes cards still in the bot's hand.
        /// </summary>
        private bool KiemTraKhaNangConBai(HitCard h)
        {
            var cloneCards_AND_MemoryNotPlay = new List<int>();

            for (int i = 0; i < 52; i++)
            {
                if (_memoryCard[i])
                {
                    cloneCards_AND_MemoryNotPlay.Add(i);
                }
            }

            if (h != null && h.ListCard.Count > 0)
            {
                foreach (var l in h.ListCard)
                {
                    cloneCards_AND_MemoryNotPlay.Remove(l);
                }
            }

            var scan = QuetBai.Scan(cloneCards_AND_MemoryNotPlay, h);
            if (scan.Count > 0)
            {
                foreach (var s in scan)
                {
                    if (s.MaxCard > h.MaxCard)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool KiemTraKhaNangConBai(int type)
        {
            return KiemTraKhaNangConBai(new HitCard(type, 0, null));
        }

        /// <summary>
        /// Sorts the list it is given and strips each found group out of it before the next, weaker
        /// scan runs, so each card ends up in only one group. Because of the order, a card that
        /// could be in both a straight and a pair goes to the straight. Callers pass a copy, since
        /// the argument ends up changed.
        /// </summary>
        private List<HitCard> ScanXuLy(List<int> danhSachQuanBai)
        {
            if (danhSachQuanBai.Count < 1)
                return null;

            var findSpecial = new ScanList();
            var danhSachTraVeQuet = new List<HitCard>();
            danhSachQuanBai.Sort();

            var data = findSpecial.StraightFlush9(danhSachQuanBai);
            danhSachTraVeQuet.AddRange(data);
            QuetBai.RemoveDanhSach(danhSachQuanBai, data);

            data = findSpecial.Four8(danhSachQuanBai);
            danhSachTraVeQuet.AddRange(data);
            QuetBai.RemoveDanhSach(danhSachQuanBai, data);

            data = findSpecial.FullHouse7(danhSachQuanBai);
            danhSachTraVeQuet.AddRange(data);
            QuetBai.RemoveDanhSach(danhSachQuanBai, data);

            data = findSpecial.Flush6(danhSachQuanBai);
            danhSachTraVeQuet.AddRange(data);
            QuetBai.RemoveDanhSach(danhSachQuanBai, data);

            data = findSpecial.Straight5(danhSachQuanBai);
            danhSachTraVeQuet.AddRange(data);
            QuetBai.RemoveDanhSach(danhSachQuanBai, data);

            data = findSpecial.Triple3(danhSachQuanBai);
            danhSachTraVeQuet.AddRange(data);
            QuetBai.RemoveDanhSach(danhSachQuanBai, data);

            data = findSpecial.Pair2(danhSachQuanBai);
            danhSachTraVeQuet.AddRange(data);
            QuetBai.RemoveDanhSach(danhSachQuanBai, data);

            data = findSpecial.HighCard1(danhSachQuanBai);
            danhSachTraVeQuet.AddRange(data);
            QuetBai.RemoveDanhSach(danhSachQuanBai, data);

            return danhSachTraVeQuet;
        }
        #region OverLap Base Biến Của AITheHeMoi
        /// <summary>
        /// Threshold chosen by the game mode: 3 for DemLa and NhatAnTat, 1 for TruyenThong, and 3
        /// otherwise.
        /// </summary>
        private int _require2XeTuQuy_Le
        {
            get
            {
                switch (_context.GetThongSoVanBai.KieuChoi)
                {
                    case KieuChoi.DemLa:
                    case KieuChoi.NhatAnTat:
                        return 3;
                    case KieuChoi.TruyenThong:
                        return 1;
                    default:
                        return 3;
                }
            }
        }

        /// <summary>
        /// Hand size at or below which ChonBaiDanh's split rule may break pairs and triples of 2s:
        /// 8 for DemLa and NhatAnTat, 3 for TruyenThong, 5 otherwise.
        /// </summary>
        private int _require2XeHeo
        {
            get
            {
                switch (_context.GetThongSoVanBai.KieuChoi)
                {
                    case KieuChoi.DemLa:
                    case KieuChoi.NhatAnTat:
                        return 8;
                    case KieuChoi.TruyenThong:
                        return 3;
                    default:
                        return 5;
                }
            }
        }

        /// <summary>
        /// By game mode: 3 for DemLa and NhatAnTat, 5 otherwise. TruyenThong gives int.MinValue,
        /// which no card count is ever less than or equal to.
        /// </summary>
        private int _require2ChayHang
        {
            get
            {
                switch (_context.GetThongSoVanBai.KieuChoi)
                {
                    case KieuChoi.DemLa:
                    case KieuChoi.NhatAnTat:
                        return 3;
                    case KieuChoi.TruyenThong:
                        return int.MinValue;
                    default:
                        return 5;
                }
            }
        }
        #endregion
    }
}

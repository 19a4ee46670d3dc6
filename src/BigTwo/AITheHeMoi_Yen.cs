/*
 * Picks plays for a bot seat by listing candidate combinations with QuetBai's scans and filtering
 * them with GameRules.SoSanh, and keeps no state of its own beyond the base class. On a lead,
 * ChonBaiDanh takes the lowest beating candidate from ScanXuLyDanhtiep. When following,
 * ScanXuLyDanhTra applies rules for the last play's type and, where those rules don't return,
 * picks the candidate that leaves the fewest cards over according to kiemTraLe. The static helpers
 * count each seat's remaining cards from a play history and turn card values into short labels for
 * logs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BigTwo
{
    public class AITheHeMoi_Yen : AITheHeMoi
    {
        public AITheHeMoi_Yen(int indexPlayer, float thoiGianMax, Enviroment context, List<int> dsHienTai) : base(indexPlayer, thoiGianMax, context, dsHienTai)
        {

        }

        /// <summary>
        /// Returns the candidate whose first card is lowest, scanning downward with &lt;= so ties
        /// go to the lower index. The hand must not be empty: ScanBatDauGame returns null for an
        /// empty list and the indexing throws.
        /// </summary>
        public override HitCard DanhLaBaiNhoNhat()
        {
            var cloneDsHienTai = new List<int>(_danhSachBaiHienTai);

            var xulySources = ScanBatDauGame(cloneDsHienTai);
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

        /// <summary>
        /// Works on a copy because the static scanners sort, and may change, the list they are
        /// given.
        /// </summary>
        public override HitCard ChonBaiDanh(HitCard lastCard)
        {
            var cloneDsHienTai = new List<int>(_danhSachBaiHienTai);
            HitCard card = null;
            if (lastCard == null) {
                card = ScanXuLyDanhtiep(cloneDsHienTai, lastCard);
            }
            else {
                card = ScanXuLyDanhTra(lastCard, cloneDsHienTai);
            }
            return card;
        }
        /// <summary>
        /// Sorts the given list in place and branches on the numeric type of the last play. Returns
        /// null for an empty hand or when no candidate beats the last play. A type outside 1 to 14
        /// leaves the candidate list empty, so the result is null.
        /// </summary>
        public static HitCard ScanXuLyDanhTra(HitCard lastCard , List<int> danhSachQuanBai) {
            if (danhSachQuanBai.Count < 1)
                return null;
            danhSachQuanBai.Sort();
            List<HitCard> all_nuoc_co_the_di = new List<HitCard>();
            switch (lastCard.Type) {
                case 1:
                    // The candidate list, in order: fours, then QuetDay for each argument from 12
                    // down to 3, then triples, pairs and singles.
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(4, danhSachQuanBai));
                    for (int i = 12; i >= 3; i--) {
                        all_nuoc_co_the_di.AddRange(QuetBai.QuetDay(i, danhSachQuanBai));
                    }
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(3, danhSachQuanBai));
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(2, danhSachQuanBai));
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(1, danhSachQuanBai));

                    List<List<int>> ListScore = new List<List<int>>();

                    for (int j = all_nuoc_co_the_di.Count - 1; j >= 0; j--) {
                        if (GameRules.SoSanh(all_nuoc_co_the_di[j], lastCard)) {
                            int quan_wish_bai_muc_dich = 0,quan_warn_bai_muc_dich=0;
                            for (int x = all_nuoc_co_the_di.Count - 1; x >= 0; x--) {
                                if(x != j) {
                                    // Counts the other candidates with MaxCard at least 44 (aces
                                    // and 2s, by cardName) and those at most 7 (3s and 4s).
                                    // Example: 2 high and 3 low pass the test below with a score
                                    // of -1, while 1 high and 3 low are dropped.
                                    if (all_nuoc_co_the_di[x].MaxCard >= 44) {
                                        quan_wish_bai_muc_dich++;
                                    }
                                    else if (all_nuoc_co_the_di[x].MaxCard <= 7) {
                                        quan_warn_bai_muc_dich++;
                                    }
                                }
                            }
                            if (quan_wish_bai_muc_dich >= quan_warn_bai_muc_dich-1) {
                                ListScore.Add(new List<int>() { j, quan_wish_bai_muc_dich- quan_warn_bai_muc_dich});
                            }
                            
                        }
                    }
                    if (ListScore.Count == 0) {
                        return null;
                    }
                    else {
                        // The best score starts at 0, so when no score is positive the first kept
                        // entry wins, which is the highest candidate index because j ran downward.
                        // Among tied positive scores the strict < keeps the lowest candidate
                        // index. Example: entries (5, 0), (3, 2), (1, 2) give candidate 1. Both
                        // outcomes return here, so singles never reach the fallback below.
                        int id_max = ListScore[0][0],max_value_score = 0;
                        
                        for(int i = ListScore.Count - 1; i >= 0; i--) {
                            if (max_value_score < ListScore[i][1]) {
                                max_value_score = ListScore[i][1];
                                id_max = ListScore[i][0];
                            }
                        }
                        return all_nuoc_co_the_di[id_max];
                        
                    }
                case 2:
                    List<HitCard> all_nuoc_co_the_di_2 = new List<HitCard>();
                    // The scans below consume a copy, so the fallback still sees the whole hand;
                    // dsHienTai_Hai keeps the hand less its fours and threes, and each candidate is
                    // judged on its own copy of that.
                    var dsHienTai_Hai_1 = new List<int>(danhSachQuanBai);

                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(4, dsHienTai_Hai_1));
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(3, dsHienTai_Hai_1));
                    var dsHienTai_Hai = new List<int>(dsHienTai_Hai_1);

                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(2, dsHienTai_Hai_1));
                    // Each candidate is judged on a fresh copy of the snapshot. List.Remove leaves
                    // the copy unchanged for cards that are not in it, such as cards taken by the
                    // four and triple scans.
                    if (all_nuoc_co_the_di.Count >= 0) {
                        for (int a = all_nuoc_co_the_di.Count - 1; a >= 0; a--) {
                            List<int> dsHienTai_Hai_2 = new List<int>(dsHienTai_Hai);
                            if (GameRules.SoSanh(all_nuoc_co_the_di[a], lastCard)) {

                                foreach (int j in all_nuoc_co_the_di[a].ListCard) {
                                    dsHienTai_Hai_2.Remove(j);
                                }
                                all_nuoc_co_the_di_2.Clear();
                                all_nuoc_co_the_di_2.AddRange(QuetBai.QuetKhap(2, dsHienTai_Hai_2));
                                // If no other pair is left once this candidate's cards are
                                // removed, the candidate is played at once.
                                if (all_nuoc_co_the_di_2.Count == 0) { 
                                    return all_nuoc_co_the_di[a];
                                }
                                else {
                                    bool check_xu_ly_trong_nay = false;
                                    bool coBaiLonHon = false;
                                    int maxIndexLow = 0;
                                    // coBaiLonHon records that a higher pair remains and
                                    // check_xu_ly_trong_nay that a lower pair remains. Because the
                                    // loop runs downward, maxIndexLow ends at the lowest index
                                    // that holds a lower pair.
                                    for (int x = all_nuoc_co_the_di_2.Count - 1; x >= 0; x--) {
                                        if (all_nuoc_co_the_di_2[x].MaxCard > all_nuoc_co_the_di[a].MaxCard) {
                                            coBaiLonHon = true;
                                        }
                                        if (all_nuoc_co_the_di_2[x].MaxCard < all_nuoc_co_the_di[a].MaxCard) {
                                            check_xu_ly_trong_nay = true;
                                            maxIndexLow = x;
                                        }
                                        
                                    }
                                    // The candidate is played when no lower pair remains, when a
                                    // higher pair also remains, or when the lower pair at
                                    // maxIndexLow has MaxCard above 7 (higher than a 4, by
                                    // cardName). Otherwise the next candidate is tried, and the
                                    // fallback below runs if none qualify.
                                    if (!check_xu_ly_trong_nay || coBaiLonHon && check_xu_ly_trong_nay ||
                                        !coBaiLonHon && check_xu_ly_trong_nay && all_nuoc_co_the_di_2[maxIndexLow].MaxCard > 7) {
                                        return all_nuoc_co_the_di[a];
                                    }
                                }
                            }

                        }
                    }
                    break;
                case 3:
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(4, danhSachQuanBai));
                    // Each candidate list is passed to showListCard after it is built.
                    showListCard(all_nuoc_co_the_di);
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(3, danhSachQuanBai));
                    showListCard(all_nuoc_co_the_di);
                    break;
                case 4:
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(4, danhSachQuanBai));
                    showListCard(all_nuoc_co_the_di);
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(4, danhSachQuanBai));
                    // The QuetDay argument is the type minus 2, so type 5 scans with 3 and type 14
                    // with 12, the same 3 to 12 range that the single-card case loops over.
                    all_nuoc_co_the_di.AddRange(QuetBai.QuetDay(lastCard.Type - 2, danhSachQuanBai));
                    showListCard(all_nuoc_co_the_di);
                    break;
            }

            // Fallback: for each candidate that beats the last play, its cards are removed from a
            // fresh copy of the hand and kiemTraLe counts what is left over. The fewest leftover
            // cards wins, ties go to the lower MaxCard, and 999 only marks that nothing has been
            // counted yet.
            int number_bai_le_min = 999;
            HitCard ca = null;
            for (int i = all_nuoc_co_the_di.Count - 1; i >= 0; i--) {
                List<int> dsHienTai_thuAmTham = new List<int>(danhSachQuanBai);
                if (GameRules.SoSanh(all_nuoc_co_the_di[i], lastCard)) {
                    Debug.Log("nhung con co kha nang danh tra: "+ all_nuoc_co_the_di[i].MaxCard);
                    if (ca == null) {
                        ca = all_nuoc_co_the_di[i];
                        RemoveDanhSach(dsHienTai_thuAmTham, all_nuoc_co_the_di[i]);
                        number_bai_le_min = kiemTraLe(dsHienTai_thuAmTham);
                        Debug.Log("so con le:  " + number_bai_le_min);
                    }
                    else {
                        RemoveDanhSach(dsHienTai_thuAmTham, all_nuoc_co_the_di[i]);
                        int number_bai_le = kiemTraLe(dsHienTai_thuAmTham);
                        
                        if (number_bai_le == number_bai_le_min) {
                            if (ca.MaxCard > all_nuoc_co_the_di[i].MaxCard) {
                                ca = all_nuoc_co_the_di[i];
                            }
                        }
                        else {
                            if (number_bai_le < number_bai_le_min) {
                                ca = all_nuoc_co_the_di[i];
                                number_bai_le_min = number_bai_le;
                                Debug.Log("so con le else:  " + number_bai_le_min);
                            }
                        }
                    }
                }
            }
            return ca;
        }
        /// <summary>
        /// Builds one text of each entry's type and card label, using cardName.
        /// </summary>
        public static void showListCard(List<HitCard> list_card) {
            string data = "";
            foreach (var c in list_card) {
                data+="( type: "+c.Type + " - "+ cardName(c.MaxCard)+")";
            }
        }
        /// <summary>
        /// Sorts the hand in place and returns every candidate, in the same order as the
        /// single-card case of ScanXuLyDanhTra, without checking any of them against the last play.
        /// </summary>
        public static List<HitCard> ScanXuLyDanhTra1(HitCard lastCard, List<int> danhSachQuanBai,List<HitCard> _danhSachBaiDaDanh)
        {
            if (danhSachQuanBai.Count < 1)
                return null;
            List<HitCard> all_nuoc_co_the_di = new List<HitCard>();
            danhSachQuanBai.Sort();
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(4, danhSachQuanBai));
            for (int i = 12; i >= 3; i--)
            {
                all_nuoc_co_the_di.AddRange(QuetBai.QuetDay(i, danhSachQuanBai));
            }
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(3, danhSachQuanBai));
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(2, danhSachQuanBai));
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(1, danhSachQuanBai));
            return all_nuoc_co_the_di;   
        }
        /// <summary>
        /// Lead scan: candidates from QuetDay(5), then triples, pairs and singles. Among those that
        /// SoSanh accepts against lastCard, the lowest MaxCard wins, with ties going to the higher
        /// index because of the downward loop and the strict &gt;. Returns null for an empty hand
        /// or when nothing is accepted.
        /// </summary>
        public static HitCard ScanXuLyDanhtiep(List<int> danhSachQuanBai,HitCard lastCard)
        {
            

            if (danhSachQuanBai.Count < 1)
                return null;

            if (danhSachQuanBai.Count < 1)
                return null;
            List<HitCard> all_nuoc_co_the_di = new List<HitCard>();
            danhSachQuanBai.Sort();
            all_nuoc_co_the_di.AddRange(QuetBai.QuetDay(5, danhSachQuanBai));
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(3, danhSachQuanBai));
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(2, danhSachQuanBai));
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(1, danhSachQuanBai));

            HitCard min = null;

            if (all_nuoc_co_the_di != null)
            {
                for (int i = all_nuoc_co_the_di.Count - 1; i >= 0; i--)
                {
                    if (GameRules.SoSanh(all_nuoc_co_the_di[i], lastCard))
                    {  
                        if (min == null || min.MaxCard > all_nuoc_co_the_di[i].MaxCard)
                        {
                            min = all_nuoc_co_the_di[i];
                        }
                    }
                    
                }
            }

            return min;
        }


        /// <summary>
        /// Removes one copy of each card in the play. List.Remove drops only the first match and
        /// does nothing for a value that is missing.
        /// </summary>
        private static void RemoveDanhSach(List<int> danhSachQuanBai, HitCard danhSachHitCard)
        {
            foreach (var cardHit in danhSachHitCard.ListCard)
            {
                danhSachQuanBai.Remove(cardHit);
            }
        }
        /// <summary>
        /// Returns the smallest leftover card count seen across four scan orders, or 0 for an empty
        /// list. Codes 4, 3 and 2 scan fours, triples and pairs, code 0 runs QuetDay from 12 down
        /// to 3, code 1 records the current count, and 15 and 16 do nothing. Each order ends in 1,
        /// so exactly four counts are compared.
        /// </summary>
        public static int kiemTraLe(List<int>danhSachQuanBai)
        {
            if (danhSachQuanBai.Count < 1)
                return 0;
           
            // tổ hợp chiến thuật
            List<List<int>> all_list_scan_card__Tamky = new List<List<int>>();
            all_list_scan_card__Tamky.Add(new List<int>() {16,4,15,3,0,2,1});
            all_list_scan_card__Tamky.Add(new List<int>() { 16, 4, 15, 3, 2, 0, 1 });
            all_list_scan_card__Tamky.Add(new List<int>() { 16, 4, 15, 0, 2, 3, 1 });   
            all_list_scan_card__Tamky.Add(new List<int>() { 16, 4, 15, 2, 0, 3, 1 }); 
            
            int number_bai_le_min = 999,number_bai_le = 999;
            foreach (var itemCase in all_list_scan_card__Tamky) {
                // This is the argument list itself, not a copy, so all four orders act on the same
                // list and the caller sees the changes. ScanXuLyDanhTra passes a throwaway copy
                // for this reason.
                List<int> danhSachQuanBai_last = danhSachQuanBai;
                danhSachQuanBai_last.Sort();
                foreach (var j in itemCase) {
                    switch (j) {
                        #region
                        case 4:
                            QuetBai.QuetKhap(4, danhSachQuanBai_last);
                            break;
                        case 3:
                            QuetBai.QuetKhap(3, danhSachQuanBai_last);
                            break;
                        case 0:
                            for (int i = 12; i >= 3; i--) {
                                QuetBai.QuetDay(i, danhSachQuanBai_last);
                            }
                            break;
                        case 2:
                            QuetBai.QuetKhap(2, danhSachQuanBai_last);
                            break;
                        case 1:
                            // getMin
                            number_bai_le = danhSachQuanBai_last.Count;
                            if(number_bai_le<number_bai_le_min) {
                                number_bai_le_min = number_bai_le;
                            }

                            break;
                        case 15:break;
                        case 16:break;
                        #endregion
                    }
                }
            }
            return number_bai_le_min;
        }
        /// <summary>
        /// Lead candidates in order: QuetDay(5), then triples, pairs and singles. Returns null for
        /// an empty hand and sorts the given list in place.
        /// </summary>
        public static List<HitCard> ScanBatDauGame(List<int> danhSachQuanBai)
        {
            

            if (danhSachQuanBai.Count < 1)
                return null;
            List<HitCard> all_nuoc_co_the_di = new List<HitCard>();
            danhSachQuanBai.Sort();
            all_nuoc_co_the_di.AddRange(QuetBai.QuetDay(5, danhSachQuanBai));
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(3, danhSachQuanBai));
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(2, danhSachQuanBai));
            all_nuoc_co_the_di.AddRange(QuetBai.QuetKhap(1, danhSachQuanBai));
            return all_nuoc_co_the_di;
        }
        /// <summary>
        /// Returns null for an empty hand. Otherwise it sorts the hand in place and returns a new
        /// empty list, since the loop over thuTuKieu adds nothing.
        /// </summary>
        public static List<HitCard> QuetBaiTheoThuTu(List<int> danhSachQuanBai, List<int> thuTuKieu)
        {
           
            if (danhSachQuanBai.Count < 1)
                return null;
            
            var danhSachTraVeQuet = new List<HitCard>();
            danhSachQuanBai.Sort();

            foreach (var i in thuTuKieu)
            {
            }

            return danhSachTraVeQuet;

        }
        /// <summary>
        /// Starts each of seats 0 to 3 at 13 and subtracts each play's size from the seat that made
        /// it, skipping null entries. Example: a seat that plays a pair and then a triple ends at
        /// 8. An empty history gives null rather than four 13s.
        /// </summary>
        public static List<int> cardNumberEnemy(List<HitCard> _danhSachBaiDanh)
        {
            
            if (_danhSachBaiDanh.Count < 1)
                return null;
            List<int> cardNumberEnemy = new List<int>(new int[] { 13,13,13,13 });

            foreach (var c in _danhSachBaiDanh) {
                if (c != null) {
                    cardNumberEnemy[c.PlayerHit] -= c.ListCard.Count;
                }
            }
            return cardNumberEnemy;
        }
        /// <summary>
        /// The suffix comes from value % 4 and the rank from value / 4 + 3, with ranks 11 to 15
        /// shown as J, Q, K, A and 2. Example: 0 gives rank 3 with the "!" suffix, and 51 gives 12
        /// + 3 = 15, shown as "2@@".
        /// </summary>
        public static string cardName(int number) {
            string card2 = "";
            string card = "";
            switch (number % 4) {
                case 0:
                    card = "!";
                    break;
                case 1:
                    card = "!!";
                    break;
                case 2:
                    card = "@";
                    break;
                case 3:
                    card = "@@";
                    break;

            }
            int number2 = (number / 4) + 3;
            switch (number2) {
                case 11:
                    card2 += "J" + card;
                    break;
                case 12:
                    card2 += "Q" + card;
                    break;
                case 13:
                    card2 += "K" + card;
                    break;
                case 14:
                    card2 += "A" + card;
                    break;
                case 15:
                    card2 += "2" + card;
                    break;
                default:
                    card2 += number2.ToString() + card;
                    break;
            }
            return card2;
        }
    }
}

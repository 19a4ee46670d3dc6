/*
 * Finds every playable Big Two combination in a list of integer cards, and classifies a hand. The
 * scans treat card / 4 as the rank and card % 4 as the suit, so the four cards of one rank are
 * consecutive integers. Each scan copies its input, sorts the copy from high to low, and builds
 * each match as a HitCard in the order it finds them. It then passes the working copy and the
 * results to RemoveDanhSach before returning. FullHouse7 and StraightFlush9 are built from the
 * results of Triple3, Pair2, Straight5 and Flush6. WhatType runs the five-card scans from
 * strongest to weakest and stops at the first one that finds exactly one hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BigTwo
{
    public class ScanList : QuetBai
    {

        /// <summary>
        /// Returns one single-card hit per input card, highest first. Duplicate values are not
        /// merged: each occurrence becomes its own hit. The dictionary is keyed by a running
        /// counter, so repeated cards never collide. An empty list gives an empty result.
        /// </summary>
        public List<HitCard> HighCard1(List<int> l)
        {
            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            // Copying keeps the sort below from reordering the caller's list.
            List<int> danhSachTam_ = new List<int>(l);
            int demMoc_ = 0;
            Dictionary<int, GroupCard> danhSachBaiRoi_ = new Dictionary<int, GroupCard>();
            List<int> boBai_ = new List<int>();
            GroupCard gc_ = new GroupCard();
            // Sort then Reverse gives descending order, so stronger singles come first. For
            // example, {3, 40, 17} becomes {40, 17, 3}.
            danhSachTam_.Sort();
            danhSachTam_.Reverse();
            foreach (int k in danhSachTam_)
            {

                boBai_ = new List<int>();
                boBai_.Clear();

                boBai_.Add(k);
                gc_.danhSachBai = boBai_;
                gc_.loaiBai = (int)DanhBaiType.Le;
                gc_.maxCard = boBai_[0];

                // demMoc_ is post-incremented, so the entry just added sits at demMoc_ - 1, which
                // is where the debug lines read it back.
                danhSachBaiRoi_.Add(demMoc_++, gc_);

                returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                if (Const.ThanhDebug)
                {
                    Debug.Log("High1: " + danhSachBaiRoi_[demMoc_ - 1].danhSachBai[0]);
                    Debug.Log("High1max: " + danhSachBaiRoi_[demMoc_ - 1].maxCard);

                }
            }
            if (Const.ThanhDebug)
            {

                if (danhSachBaiRoi_ != null) Debug.Log("Mau Thau: " + danhSachBaiRoi_.Count);
                else Debug.Log("Mau Thau NULL");
                foreach (GroupCard i in danhSachBaiRoi_.Values)
                {
                    Debug.Log("mXCrD: " + i.danhSachBai[0]);
                }
            }

            RemoveDanhSach(danhSachTam_, returnDanhSachRiengBiet_);
            return returnDanhSachRiengBiet_;

        }
        /// <summary>
        /// Returns every two-card combination of one rank, once for each pair of suits. Each card k
        /// is matched only with higher cards of its own rank, so for distinct cards a pair is
        /// listed once, and four cards of one rank give six pairs. Pairs of higher ranks come first
        /// because the scan walks the descending copy.
        /// </summary>
        public List<HitCard> Pair2(List<int> l)
        {

            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            List<int> danhSachTam_ = new List<int>(l);
            int demMoc_ = 0;
            Dictionary<int, GroupCard> danhSachBaiRoi_ = new Dictionary<int, GroupCard>();
            List<int> boBai_ = new List<int>();
            GroupCard gc_ = new GroupCard();
            danhSachTam_.Sort();
            danhSachTam_.Reverse();
            foreach (int k in danhSachTam_)
            {
                // The bound 3 - k % 4 keeps k + i inside k's rank, because i can reach suit 3 at
                // most. For k = 9 (suit 1) it checks 10 and 11. For k = 11 (suit 3) the loop does
                // not run.
                for (int i = 1; i <= 3 - k % 4; i++)
                {
                    if (danhSachTam_.Contains(k + i))
                    {


                        boBai_ = new List<int>();
                        boBai_.Clear();
                        boBai_.Add(k);
                        boBai_.Add(k + i);
                        // Reversing puts the higher-suit card first, so boBai_[0] and maxCard are the
                        // stronger card of the pair.
                        boBai_.Reverse();
                        gc_.danhSachBai = boBai_;
                        gc_.loaiBai = (int)DanhBaiType.Doi;
                        gc_.maxCard = boBai_[0];

                        danhSachBaiRoi_.Add(demMoc_++, gc_);

                        returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                        if (Const.ThanhDebug)
                        {
                            Debug.Log("Doi: " + danhSachBaiRoi_[demMoc_ - 1].danhSachBai[0] + " " + danhSachBaiRoi_[demMoc_ - 1].danhSachBai[1]);
                            Debug.Log("Doimax: " + danhSachBaiRoi_[demMoc_ - 1].maxCard);

                        }
                    }
                }
            }

            RemoveDanhSach(danhSachTam_, returnDanhSachRiengBiet_);
            if (Const.ThanhDebug)
            {

                Debug.Log("Doi: " + danhSachBaiRoi_.Count);
            }
            return returnDanhSachRiengBiet_;
        }
        /// <summary>
        /// Returns every three-card combination of one rank. Only cards of suit 0 or 1 can start a
        /// triple, because the bound 2 - k % 4 is zero or negative for suits 2 and 3. The cards are
        /// stored in ascending order starting with k, so boBai_[0] and maxCard hold the lowest card
        /// of the triple.
        /// </summary>
        public List<HitCard> Triple3(List<int> l)
        {

            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            List<int> danhSachTam_ = new List<int>(l);
            int demMoc_ = 0;
            Dictionary<int, GroupCard> danhSachBaiRoi_ = new Dictionary<int, GroupCard>();
            List<int> boBai_ = new List<int>();
            GroupCard gc_ = new GroupCard();
            danhSachTam_.Sort();
            danhSachTam_.Reverse();
            foreach (int k in danhSachTam_)
            {
                // For a suit-0 k, i = 1 gives {k, k+1, k+2} and i = 2 gives {k, k+2, k+3}. For a
                // suit-1 k, only i = 1 runs and gives the three top suits; for example, k = 9
                // gives 9, 10, 11.
                for (int i = 1; i <= 2 - k % 4; i++)
                {
                    if (danhSachTam_.Contains(k + i) && danhSachTam_.Contains(k + i + 1))
                    {
                        boBai_ = new List<int>();
                        boBai_.Clear();
                        boBai_.Add(k);
                        boBai_.Add(k + i);
                        boBai_.Add(k + i + 1);
                        gc_.danhSachBai = boBai_;
                        gc_.loaiBai = (int)DanhBaiType.Sam;
                        gc_.maxCard = boBai_[0];
                        danhSachBaiRoi_.Add(demMoc_++, gc_);

                        returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                    }
                    {
                        // When i is 2 this also tries the remaining gap pattern {k, k + 1, k + 3},
                        // so all four suits of a rank give all four triples. For example, k = 8
                        // gives 8, 9, 11.
                        if (i == 2 && danhSachTam_.Contains(k + 1) && danhSachTam_.Contains(k + i + 1))
                        {
                            boBai_ = new List<int>();
                            boBai_.Clear();
                            boBai_.Add(k);
                            boBai_.Add(k + 1);
                            boBai_.Add(k + i + 1);
                            gc_.danhSachBai = boBai_;
                            gc_.loaiBai = (int)DanhBaiType.Sam;
                            gc_.maxCard = boBai_[0];
                            danhSachBaiRoi_.Add(demMoc_++, gc_);

                            returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                        }
                    }
                }
            }
            RemoveDanhSach(danhSachTam_, returnDanhSachRiengBiet_);
            if (Const.ThanhDebug)
            {

                Debug.Log("Sam Co: " + danhSachBaiRoi_.Count);
            }
            return returnDanhSachRiengBiet_;
        }
        /// <summary>
        /// Returns every five-card run of consecutive ranks that ends at some card's rank, and
        /// counts each choice of suit as a separate run. Only ranks below the top card's rank are
        /// searched, so runs do not wrap around. Each hit lists its top card first, then one card
        /// from each lower rank in descending order.
        /// </summary>
        public List<HitCard> Straight5(List<int> l)
        {

            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            List<int> danhSachTam_ = new List<int>(l);
            int demMoc_ = 0;
            Dictionary<int, GroupCard> danhSachBaiRoi_ = new Dictionary<int, GroupCard>();
            List<int> boBai_ = new List<int>();
            GroupCard gc_ = new GroupCard();
            // danhSachTemp_ is a second copy, and the search reads it in sorted order.
            // danhSachTam_ keeps the input order and is the list handed to RemoveDanhSach.
            List<int> danhSachTemp_ = new List<int>(danhSachTam_);
            danhSachTemp_.Sort();
            danhSachTemp_.Reverse();
            foreach (int k in danhSachTemp_)
            {
                // limit_ rounds k down to the first card of its rank. For example, k = 21 gives 21
                // / 4 = 5, then 5 * 4 = 20.
                int limit_ = k;
                limit_ /= 4;
                limit_ *= 4;
                // A run needs four ranks below the top one, so the test is made on the rounded
                // value and only ranks of 3 or more go on.
                if (limit_ >= 12)
                {
                    // Each nested loop tries all four suits of the next lower rank. For limit_ =
                    // 20, i covers 16..19, j covers 12..15, x covers 8..11, and y gives z in 4..7,
                    // so the run spans ranks 5 down to 1. A hand holding two cards of one rank
                    // therefore gives one run for each of them.
                    for (int i = 1; i <= 4; i++)
                    {
                        if (danhSachTemp_.Contains(limit_ - i))
                        {
                            for (int j = 1; j <= 4; j++)
                            {
                                if (danhSachTemp_.Contains(limit_ - 4 - j))
                                {
                                    for (int x = 1; x <= 4; x++)
                                    {
                                        if (danhSachTemp_.Contains(limit_ - 8 - x))
                                        {
                                            for (int y = 1; y <= 4; y++)
                                            {
                                                int z = limit_ - 12 - y;
                                                if (danhSachTemp_.Contains(z))
                                                {
                                                    boBai_ = new List<int>();
                                                    boBai_.Clear();
                                                    // The top card is k itself, so each card of the top
                                                    // rank starts its own runs.
                                                    boBai_.Add(k);
                                                    boBai_.Add(limit_ - i);
                                                    boBai_.Add(limit_ - 4 - j);
                                                    boBai_.Add(limit_ - 8 - x);
                                                    boBai_.Add(z);
                                                    gc_.danhSachBai = boBai_;
                                                    gc_.loaiBai = (int)CardType.Straight;
                                                    gc_.maxCard = boBai_[0];
                                                    danhSachBaiRoi_.Add(demMoc_++, gc_);

                                                    returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }


            }
            RemoveDanhSach(danhSachTam_, returnDanhSachRiengBiet_);
            if (Const.ThanhDebug)
            {

                Debug.Log("Sanh: " + danhSachBaiRoi_.Count);
            }
            return returnDanhSachRiengBiet_;
        }
        /// <summary>
        /// Returns every five-card combination of one suit. The cards are split into four suit
        /// lists, and each list holding n ≥ 5 cards yields every subset of five, n choose 5 in all;
        /// for example, six cards of one suit give six flushes. The suits are handled in the order
        /// 0, 1, 2, 3.
        /// </summary>
        public List<HitCard> Flush6(List<int> l)
        {

            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            List<int> danhSachTam_ = new List<int>(l);
            int demMoc_ = 0;
            Dictionary<int, GroupCard> danhSachBaiRoi_ = new Dictionary<int, GroupCard>();
            List<int> boBai_ = new List<int>();
            GroupCard gc_ = new GroupCard();
            danhSachTam_.Sort();
            danhSachTam_.Reverse();
            List<int> tempRo_ = new List<int>();
            List<int> tempCo_ = new List<int>();
            List<int> tempPhe_ = new List<int>();
            List<int> tempBich_ = new List<int>();
            foreach (int k in danhSachTam_)
            {
                // Cards are bucketed by k % 4. Because danhSachTam_ was sorted descending first,
                // each bucket is also descending, so boBai_[0] is the highest card of each flush.
                switch (k % 4)
                {
                    case 0:
                        tempRo_.Add(k);
                        break;
                    case 1:
                        tempCo_.Add(k);
                        break;
                    case 2:
                        tempPhe_.Add(k);
                        break;
                    case 3:
                        tempBich_.Add(k);
                        break;
                }
            }
            // Each suit list is enumerated on its own, so a flush never mixes suits.
            int numRo_ = tempRo_.Count;
            if (numRo_ >= 5)
            {


                // The indices rise strictly (i < j < x < y < z), and each upper bound leaves room
                // for the indices after it. So each subset is produced exactly once, and z never
                // passes numRo_ - 1. With numRo_ = 5, every loop runs once and the whole suit list
                // becomes one flush.
                for (int i = 0; i <= numRo_ - 5; i++)
                {
                    for (int j = i + 1; j <= numRo_ - 4; j++)
                    {
                        for (int x = j + 1; x <= numRo_ - 3; x++)
                        {
                            for (int y = x + 1; y <= numRo_ - 2; y++)
                            {
                                for (int z = y + 1; z <= numRo_ - 1; z++)
                                {
                                    boBai_ = new List<int>();
                                    boBai_.Clear();
                                    boBai_.Add(tempRo_[i]);
                                    boBai_.Add(tempRo_[j]);
                                    boBai_.Add(tempRo_[x]);
                                    boBai_.Add(tempRo_[y]);
                                    boBai_.Add(tempRo_[z]);
                                    gc_.danhSachBai = boBai_;
                                    gc_.loaiBai = (int)CardType.Flush;
                                    gc_.maxCard = boBai_[0];
                                    danhSachBaiRoi_.Add(demMoc_++, gc_);

                                    returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                                }
                            }
                        }
                    }
                }
            }
            // The suit-1 list is enumerated the same way as suit 0.
            int numCo_ = tempCo_.Count;
            if (numCo_ >= 5)
            {
                for (int i = 0; i <= numCo_ - 5; i++)
                {
                    for (int j = i + 1; j <= numCo_ - 4; j++)
                    {
                        for (int x = j + 1; x <= numCo_ - 3; x++)
                        {
                            for (int y = x + 1; y <= numCo_ - 2; y++)
                            {
                                for (int z = y + 1; z <= numCo_ - 1; z++)
                                {
                                    boBai_ = new List<int>();
                                    boBai_.Clear();
                                    boBai_.Add(tempCo_[i]);
                                    boBai_.Add(tempCo_[j]);
                                    boBai_.Add(tempCo_[x]);
                                    boBai_.Add(tempCo_[y]);
                                    boBai_.Add(tempCo_[z]);
                                    gc_.danhSachBai = boBai_;
                                    gc_.loaiBai = (int)CardType.Flush;
                                    gc_.maxCard = boBai_[0];
                                    danhSachBaiRoi_.Add(demMoc_++, gc_);

                                    returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                                }
                            }
                        }
                    }
                }
            }
            // The suit-2 list is enumerated the same way.
            int numPhe_ = tempPhe_.Count;
            if (numPhe_ >= 5)
            {
                for (int i = 0; i <= numPhe_ - 5; i++)
                {
                    for (int j = i + 1; j <= numPhe_ - 4; j++)
                    {
                        for (int x = j + 1; x <= numPhe_ - 3; x++)
                        {
                            for (int y = x + 1; y <= numPhe_ - 2; y++)
                            {
                                for (int z = y + 1; z <= numPhe_ - 1; z++)
                                {
                                    boBai_ = new List<int>();
                                    boBai_.Clear();
                                    boBai_.Add(tempPhe_[i]);
                                    boBai_.Add(tempPhe_[j]);
                                    boBai_.Add(tempPhe_[x]);
                                    boBai_.Add(tempPhe_[y]);
                                    boBai_.Add(tempPhe_[z]);
                                    gc_.danhSachBai = boBai_;
                                    gc_.loaiBai = (int)CardType.Flush;
                                    gc_.maxCard = boBai_[0];
                                    danhSachBaiRoi_.Add(demMoc_++, gc_);

                                    returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                                }
                            }
                        }
                    }
                }
            }
            // The suit-3 list is enumerated the same way.
            int numBich_ = tempBich_.Count;
            if (numBich_ >= 5)
            {
                for (int i = 0; i <= numBich_ - 5; i++)
                {
                    for (int j = i + 1; j <= numBich_ - 4; j++)
                    {
                        for (int x = j + 1; x <= numBich_ - 3; x++)
                        {
                            for (int y = x + 1; y <= numBich_ - 2; y++)
                            {
                                for (int z = y + 1; z <= numBich_ - 1; z++)
                                {
                                    boBai_ = new List<int>();
                                    boBai_.Clear();
                                    boBai_.Add(tempBich_[i]);
                                    boBai_.Add(tempBich_[j]);
                                    boBai_.Add(tempBich_[x]);
                                    boBai_.Add(tempBich_[y]);
                                    boBai_.Add(tempBich_[z]);
                                    gc_.danhSachBai = boBai_;
                                    gc_.loaiBai = (int)CardType.Flush;
                                    gc_.maxCard = boBai_[0];
                                    danhSachBaiRoi_.Add(demMoc_++, gc_);

                                    returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                                }
                            }
                        }
                    }
                }
            }
            RemoveDanhSach(danhSachTam_, returnDanhSachRiengBiet_);
            if (Const.ThanhDebug)
            {

                Debug.Log("Thung: " + danhSachBaiRoi_.Count);
            }
            return returnDanhSachRiengBiet_;
        }
        /// <summary>
        /// Combines every triple from Triple3 with every pair from Pair2 of a different rank,
        /// comparing ranks as MaxCard / 4. Both branches build the same hit, so it does not matter
        /// which rank is higher; only equal ranks are skipped. That skip leaves out pairs taken
        /// from the triple's own rank. The hit stores the triple's MaxCard, so the full house is
        /// ranked by its triple.
        /// </summary>
        public List<HitCard> FullHouse7(List<int> l)
        {

            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            List<int> danhSachTam_ = new List<int>(l);
            int demMoc_ = 0;
            Dictionary<int, GroupCard> danhSachBaiRoi_ = new Dictionary<int, GroupCard>();

            List<int> boBai_ = new List<int>();
            GroupCard gc_ = new GroupCard();
            // Pair2 runs again for each triple. For example, 8, 9, 10, 20, 21 gives one triple {8,
            // 9, 10} and the pairs (9, 8), (10, 8), (10, 9), (21, 20). The first three share rank
            // 2 with the triple, which leaves one full house: 8, 9, 10, 21, 20.
            foreach (HitCard i in Triple3(danhSachTam_))
                foreach (HitCard j in Pair2(danhSachTam_))
                {
                    // Integer division drops the suit, so 10 / 4 and 8 / 4 are both 2 and count as
                    // the same rank.
                    if (i.MaxCard / 4 > j.MaxCard / 4)
                    {
                        boBai_ = new List<int>();
                        boBai_.Clear();
                        boBai_.AddRange(i.ListCard);
                        boBai_.AddRange(j.ListCard);

                        gc_.danhSachBai = boBai_;
                        gc_.loaiBai = (int)CardType.CaiLung;
                        gc_.maxCard = i.MaxCard;
                        danhSachBaiRoi_.Add(demMoc_++, gc_);

                        returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai, gc_.maxCard));
                    }
                    else if (i.MaxCard / 4 < j.MaxCard / 4)
                    {
                        boBai_ = new List<int>();
                        boBai_.Clear();
                        boBai_.AddRange(i.ListCard);
                        boBai_.AddRange(j.ListCard);
                        gc_.danhSachBai = boBai_;
                        gc_.loaiBai = (int)CardType.CaiLung;
                        gc_.maxCard = i.MaxCard;
                        danhSachBaiRoi_.Add(demMoc_++, gc_);

                        returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai, gc_.maxCard));
                    }
                }
            RemoveDanhSach(danhSachTam_, returnDanhSachRiengBiet_);
            if (Const.ThanhDebug)
            {

                Debug.Log("Cu Lu: " + danhSachBaiRoi_.Count);
            }
            return returnDanhSachRiengBiet_;
        }
        /// <summary>
        /// Returns every four of a kind paired with one kicker. A quad is found only from its
        /// suit-0 card, which needs the three cards above it in the list. Every card of another
        /// rank becomes a kicker, one hit per kicker; for example, 8, 9, 10, 11, 20 yields the
        /// single hit 20, 8, 9, 10, 11.
        /// </summary>
        public List<HitCard> Four8(List<int> l)
        {
            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            List<int> danhSachTam_ = new List<int>(l);
            int demMoc_ = 0;
            Dictionary<int, GroupCard> danhSachBaiRoi_ = new Dictionary<int, GroupCard>();

            List<int> boBai_ = new List<int>();
            GroupCard gc_ = new GroupCard();
            // With fewer than five cards no quad plus kicker can exist, so the empty list is
            // returned before any sorting.
            if (danhSachTam_.Count < 5)
            {
                return returnDanhSachRiengBiet_;
            }
            danhSachTam_.Sort();
            danhSachTam_.Reverse();
            foreach (int k in danhSachTam_)
            {
                if (k % 4 == 0 && danhSachTam_.Contains(k + 1) && danhSachTam_.Contains(k + 2) && danhSachTam_.Contains(k + 3))
                {
                    foreach (int i in danhSachTam_)
                    {
                        // Any card outside the quad's rank can be the kicker, giving one hit per
                        // kicker. The kicker is added first, so boBai_[0] and gc_.maxCard are the
                        // kicker, not a quad card.
                        if (i / 4 != k / 4)
                        {
                            boBai_ = new List<int>();
                            boBai_.Clear();
                            boBai_.Add(i);
                            boBai_.Add(k);
                            boBai_.Add(k + 1);
                            boBai_.Add(k + 2);
                            boBai_.Add(k + 3);
                            gc_.danhSachBai = boBai_;
                            gc_.loaiBai = (int)CardType.TuQuy;
                            gc_.maxCard = boBai_[0];
                            danhSachBaiRoi_.Add(demMoc_++, gc_);

                            returnDanhSachRiengBiet_.Add(new HitCard(gc_.loaiBai, -1, gc_.danhSachBai));
                        }
                    }
                }
            }
            RemoveDanhSach(danhSachTam_, returnDanhSachRiengBiet_);
            if (Const.ThanhDebug)
            {

                Debug.Log("Tu Quy: " + danhSachBaiRoi_.Count);
            }
            return returnDanhSachRiengBiet_;
        }
        /// <summary>
        /// Returns each run that is also a flush. Each run from Straight5 is passed on its own to
        /// Flush6, which yields one hit when all five cards share a suit and none otherwise. So
        /// each straight flush appears once per run, with its cards in descending order.
        /// </summary>
        public List<HitCard> StraightFlush9(List<int> l)
        {
            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            List<int> danhSachTam_ = new List<int>(l);
            Dictionary<int, GroupCard> danhSachBaiRoi_ = new Dictionary<int, GroupCard>();


            foreach (HitCard i in Straight5(danhSachTam_))
            {
                foreach (HitCard k in Flush6(i.ListCard))
                {
                    // The new hit keeps Flush6's cards but takes the straight-flush type.
                    returnDanhSachRiengBiet_.Add(new HitCard((int)CardType.StradghtFlush, -1, k.ListCard));
                }
            }

            RemoveDanhSach(danhSachTam_, returnDanhSachRiengBiet_);
            if (Const.ThanhDebug)
            {

                Debug.Log("Thung Pha Sanh: " + danhSachBaiRoi_.Count);
            }
            return returnDanhSachRiengBiet_;

        }
        public Dictionary<int, int> RoyalFlush(List<int> listCard)
        {
            return null;
        }
        /// <summary>
        /// Classifies a hand by trying the five-card scans from strongest to weakest: straight
        /// flush, four of a kind, full house, flush, straight. The first scan that returns exactly
        /// one hit decides the type. If none does, the result is PoolType.Wast as an int. A
        /// straight flush stops at the first test, so it never reaches the flush or straight tests.
        /// </summary>
        public int WhatType(List<int> l)
        {
            List<int> danhSachTam_ = new List<int>(l);
            List<HitCard> returnDanhSachRiengBiet_ = new List<HitCard>();
            // kieu keeps this default unless one of the scans below matches.
            int kieu = (int)PoolType.Wast;

            List<int> boBai_ = new List<int>();
            boBai_.Clear();
            boBai_.AddRange(danhSachTam_);
            // For a five-card hand, a matching scan gives exactly one hit; for example, a plain
            // flush gives one from Flush6 and a plain run one from Straight5. Larger inputs can
            // give several hits, and a type with several hits does not match the Count == 1 test.
            if (StraightFlush9(boBai_).Count == 1)
            {
                kieu = (int)CardType.StradghtFlush;
                return kieu;
            }
            // boBai_ is refilled from the untouched copy before each scan, so every check starts from
            // the same cards regardless of what the previous scan did with its input.
            boBai_.Clear();
            boBai_.AddRange(danhSachTam_);
            if (Four8(boBai_).Count == 1)
            {
                kieu = (int)CardType.TuQuy;
                return kieu;
            }
            boBai_.Clear();
            boBai_.AddRange(danhSachTam_);
            // Example: 8, 9, 10, 20, 21 gives one full house, so the result is CardType.CaiLung.
            if (FullHouse7(boBai_).Count == 1)
            {
                kieu = (int)CardType.CaiLung;
                return kieu;
            }

            boBai_.Clear();
            boBai_.AddRange(danhSachTam_);
            if (Flush6(boBai_).Count == 1)
            {
                kieu = (int)CardType.Flush;
                return kieu;
            }

            boBai_.Clear();
            boBai_.AddRange(danhSachTam_);
            if (Straight5(boBai_).Count == 1)
            {
                kieu = (int)CardType.Straight;
                return kieu;
            }

            // This point is reached only when no scan matched, so the log shows the PoolType.Wast
            // value.
            if (Const.ThanhDebug)
            {

                Debug.Log("What Type: " + kieu);
            }
            return kieu;
        }
    }

}

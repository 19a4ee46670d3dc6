/*
 * Works out each seat's signed coin change at the end of a game, where negative values are
 * payments. It uses the game settings, each player's balance (SoXu), each seat's finishing rank,
 * and the cards each seat still holds. TinhXuBiMat gives one seat's amount from its rank, the play
 * mode (KieuChoi) and the seat count, adding leftover-card penalties from TinhXuHeoThoi on the
 * groups QuetBai.QuetBaiThoi finds. TinhXuFinish moves these amounts between losers and finishers,
 * and TinhXuAnTrang splits what Bug-ranked seats pay among seats ranked 51 or more. Losses are
 * capped at the seat's balance at several steps.
 */
using System.Collections.Generic;

namespace BigTwo
{
    public class TinhXu
    {
        private readonly ThongSoVanBai _thongSoVanBai;
        private readonly List<ThongTinNguoiChoi> _thongTinNguoiChoi = new List<ThongTinNguoiChoi>();
        /// <summary>
        /// Seat index mapped to that seat's finishing rank.
        /// </summary>
        private readonly Dictionary<int, int> _danhSachXepHang = new Dictionary<int, int>();
        /// <summary>
        /// Seat index mapped to the card codes that seat still holds.
        /// </summary>
        private readonly Dictionary<int, List<int>> _danhSachBaiHienTai = new Dictionary<int, List<int>>();

        /// <summary>
        /// Keeps the caller's objects themselves, so any changes the caller makes to them later are
        /// seen by these calculations.
        /// </summary>
        public TinhXu(ThongSoVanBai tsvb, List<ThongTinNguoiChoi> ttnc, Dictionary<int, int> dsxh, Dictionary<int, List<int>> dsbht)
        {
            _thongSoVanBai = tsvb;
            _thongTinNguoiChoi = ttnc;
            _danhSachXepHang = dsxh;
            _danhSachBaiHienTai = dsbht;
        }

        public List<long> TinhXuAnTrang()
        {
            // Sized for four seats, so SoNguoiChoi must be at most 4.
            long[] AT = new long[4];
            long TongAT = 0;
            int soAT = 0;

            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                if (_danhSachXepHang[i] == (int)RankType.Bug)
                {
                    // A Bug-ranked seat pays its TinhXuBiMat amount, which is already capped at
                    // its balance, and that payment adds to the pot.
                    long bm = TinhXuBiMat(i);
                    AT[i] += bm;
                    if (-AT[i] > _thongTinNguoiChoi[i].SoXu)
                    {
                        AT[i] = -_thongTinNguoiChoi[i].SoXu;
                    }
                    TongAT += -bm;
                }
                else if (_danhSachXepHang[i] >= 51)
                {
                    soAT++;
                }
            }
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                if (_danhSachXepHang[i] >= 51)
                {
                    // Each seat ranked 51 or more gets an equal integer share of the pot. For
                    // example, two Bug seats paying 30 each make 60, so two winners get 30 each; a
                    // pot of 61 also gives 30 each. Seats of any other rank stay at 0.
                    AT[i] = TongAT / soAT;
                }
            }
            return new List<long>(AT);
        }

        public List<long> TinhXuFinish()
        {
            long[] TongT = new long[4];
            long TienBiMat = 0;
            // Maps rank to seat, with -1 for ranks no seat holds.
            int[] thuTu = { -1, -1, -1, -1, -1, -1, -1 };

            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                // Ranks must lie in 0 to 6 to index thuTu. If two seats share a rank, the later
                // seat replaces the earlier one.
                thuTu[_danhSachXepHang[i]] = i;
                TongT[i] = 0;
            }

            // Traditional mode: depending on seat count and placement, each loss is paid to the
            // first or second finisher, and the last player also pays "thoi" penalties to the one
            // just ahead.
            if (_thongSoVanBai.KieuChoi == KieuChoi.TruyenThong && _thongSoVanBai.SoNguoiChoi >= 2)
            {
                for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
                {
                    // In traditional mode, TinhXuBiMat adds leftover penalties only for ranks
                    // above the seat count. For the finishing places, those penalties are handled
                    // in the cases below.
                    TienBiMat = TinhXuBiMat(i);
                    List<int> temp = new List<int>(_danhSachBaiHienTai[i]);

                    switch (_danhSachXepHang[i])
                    {
                        // The first finisher pays nothing here; its gain comes from the others'
                        // payments.
                        case 1:
                            continue;
                        case 2:
                            switch (_thongSoVanBai.SoNguoiChoi)
                            {
                                case 4:
                                    // In a four-seat game, the second finisher moves no coins in
                                    // this method.
                                    continue;
                                // The loser pays the winner its rank amount and then its leftover
                                // penalty. If both together exceed its balance, it ends at minus
                                // its balance and the winner gets only the rest. Example: balance
                                // 25, rank amount -20, penalty -10. The winner first gets 20, and
                                // since 30 > 25 it then gets 25 - 20 = 5 more, while the loser
                                // ends at -25.
                                case 2:
                                    TongT[i] += TienBiMat;
                                    TongT[thuTu[1]] += -TienBiMat;
                                    long heoThoi1 = TinhXuHeoThoi(QuetBai.QuetBaiThoi(temp), i);
                                    if (-(TongT[i] + heoThoi1) > _thongTinNguoiChoi[i].SoXu)
                                    {
                                        TongT[thuTu[1]] += _thongTinNguoiChoi[i].SoXu + TongT[i];
                                        TongT[i] = -_thongTinNguoiChoi[i].SoXu;
                                        continue;
                                    }
                                    else
                                    {
                                        TongT[thuTu[1]] += -heoThoi1;
                                        TongT[i] += heoThoi1;
                                        continue;
                                    }
                                // With three seats, second place pays the first finisher its rank
                                // amount, with no leftover penalty.
                                case 3:
                                    TongT[i] += TienBiMat;
                                    TongT[thuTu[1]] += -TienBiMat;
                                    continue;
                                default:
                                    continue;
                            }
                        case 3:
                            switch (_thongSoVanBai.SoNguoiChoi)
                            {
                                case 2:
                                    continue;
                                // With three seats, last place pays its rank amount to the first
                                // finisher but pays its leftover penalty to the second finisher
                                // (thuTu[2]), under the same balance cap.
                                case 3:
                                    TongT[i] += TienBiMat;
                                    TongT[thuTu[1]] += -TienBiMat;
                                    long heoThoi2 = TinhXuHeoThoi(QuetBai.QuetBaiThoi(temp), i);
                                    if (-(TongT[i] + heoThoi2) > _thongTinNguoiChoi[i].SoXu)
                                    {
                                        TongT[thuTu[2]] += _thongTinNguoiChoi[i].SoXu + TongT[i];
                                        TongT[i] = -_thongTinNguoiChoi[i].SoXu;
                                        continue;
                                    }
                                    else
                                    {
                                        TongT[thuTu[2]] += -heoThoi2;
                                        TongT[i] += heoThoi2;
                                        continue;
                                    }
                                // With four seats, third place pays the second finisher instead of
                                // the first.
                                case 4:
                                    TongT[i] += TienBiMat;
                                    TongT[thuTu[2]] += -TienBiMat;
                                    continue;
                                default:
                                    continue;
                            }
                        // Fourth place pays the first finisher its rank amount and pays its
                        // leftover penalty to the third finisher, but only when a seat holds rank
                        // 3.
                        case 4:
                            TongT[i] += TienBiMat;
                            TongT[thuTu[1]] += -TienBiMat;

                            if (thuTu[3] != -1)
                            {
                                long heoThoi4 = TinhXuHeoThoi(QuetBai.QuetBaiThoi(temp), i);
                                if (-(TongT[i] + heoThoi4) > _thongTinNguoiChoi[i].SoXu)
                                {
                                    TongT[thuTu[3]] += _thongTinNguoiChoi[i].SoXu + TongT[i];
                                    TongT[i] = -_thongTinNguoiChoi[i].SoXu;
                                    continue;
                                }
                                else
                                {
                                    TongT[thuTu[3]] += -heoThoi4;
                                    TongT[i] += heoThoi4;
                                    continue;
                                }
                            }
                            continue;
                        // Any other rank value pays its amount to the first finisher.
                        default:
                            TongT[i] += TienBiMat;
                            TongT[thuTu[1]] += -TienBiMat;
                            continue;
                    }
                }
            }
            else
            {
                // Other modes, or fewer than two seats: every seat not ranked First pays its
                // TinhXuBiMat amount to the seat at rank 1.
                for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
                {
                    if (_danhSachXepHang[i] != (int)RankType.First)
                    {
                        TienBiMat = TinhXuBiMat(i);
                        TongT[i] += TienBiMat;
                        TongT[thuTu[1]] += -TienBiMat;
                    }
                }
            }

            // Final clamp: a gain can't exceed the seat's own balance and a loss can't exceed it
            // either. For example, balance 50 and a total of +80 gives 50.
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                if (TongT[i] > 0 && TongT[i] > _thongTinNguoiChoi[i].SoXu)
                {
                    TongT[i] = _thongTinNguoiChoi[i].SoXu;
                }
                else if (TongT[i] + _thongTinNguoiChoi[i].SoXu < 0)
                {
                    TongT[i] = -_thongTinNguoiChoi[i].SoXu;
                }
            }
            return new List<long>(TongT);
        }

        /// <summary>
        /// Returns the seat's signed amount in stakes (SoTienCuoc): positive means it receives
        /// coins, negative means it pays. First and rank 0 give 0, and amounts not set by the
        /// tables below stay at minus one stake.
        /// </summary>
        public long TinhXuBiMat(int indexP)
        {
            int thu = _danhSachXepHang[indexP];

            if (thu == (int)RankType.First || thu == 0)
            {
                return 0;
            }

            long tienBiMat = -_thongSoVanBai.SoTienCuoc;

            // Bug costs 2 stakes in traditional and NhatAnTat modes and 13 in DemLa; Corc costs 3
            // and 39 respectively.
            if (thu == (int)RankType.Bug)
            {
                switch (_thongSoVanBai.KieuChoi)
                {
                    case KieuChoi.TruyenThong:
                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 2;
                        break;
                    case KieuChoi.DemLa:
                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 13;
                        break;
                    case KieuChoi.NhatAnTat:
                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 2;
                        break;
                    default:
                        break;
                }
            }
            else if (thu == (int)RankType.Corc)
            {
                switch (_thongSoVanBai.KieuChoi)
                {
                    case KieuChoi.TruyenThong:
                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 3;
                        break;
                    case KieuChoi.DemLa:
                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 39;
                        break;
                    case KieuChoi.NhatAnTat:
                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 3;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (_thongSoVanBai.KieuChoi)
                {
                    case KieuChoi.TruyenThong:
                        // The traditional table by seat count, from first place down: two seats
                        // +2, -2; three seats +3, -1, -2; four seats +2, +1, -1, -2. Seat counts
                        // or ranks not listed keep minus one stake.
                        switch (_thongSoVanBai.SoNguoiChoi)
                        {
                            case 2:
                                switch (thu)
                                {
                                    case 1:
                                        tienBiMat = _thongSoVanBai.SoTienCuoc * 2;
                                        break;
                                    case 2:
                                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 2;
                                        break;
                                }
                                break;

                            case 3:
                                switch (thu)
                                {
                                    case 1:
                                        tienBiMat = _thongSoVanBai.SoTienCuoc * 3;
                                        break;
                                    case 2:
                                        tienBiMat = -_thongSoVanBai.SoTienCuoc;
                                        break;
                                    case 3:
                                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 2;
                                        break;
                                }
                                break;
                            case 4:
                                switch (thu)
                                {
                                    case 1:
                                        tienBiMat = _thongSoVanBai.SoTienCuoc * 2;
                                        break;
                                    case 2:
                                        tienBiMat = _thongSoVanBai.SoTienCuoc;
                                        break;
                                    case 3:
                                        tienBiMat = -_thongSoVanBai.SoTienCuoc;
                                        break;
                                    case 4:
                                        tienBiMat = -_thongSoVanBai.SoTienCuoc * 2;
                                        break;
                                }
                                break;
                        }
                        break;
                    case KieuChoi.DemLa:
                        // In DemLa, a loser pays per card held, at double rate above nine cards.
                        // With a stake of 10, ten cards cost -200 and nine cards cost -90. First
                        // place gets 13 stakes per seat.
                        int soThiBien = 1;
                        if (_danhSachBaiHienTai[indexP].Count > 9)
                        {
                            soThiBien = 2;
                        }

                        switch (thu)
                        {
                            case 1:
                                tienBiMat = _thongSoVanBai.SoTienCuoc * 13 * _thongSoVanBai.SoNguoiChoi;
                                break;
                            case 2:
                                tienBiMat = -_thongSoVanBai.SoTienCuoc * soThiBien * _danhSachBaiHienTai[indexP].Count;
                                break;
                            case 3:
                                tienBiMat = -_thongSoVanBai.SoTienCuoc * soThiBien * _danhSachBaiHienTai[indexP].Count;
                                break;
                            case 4:
                                tienBiMat = -_thongSoVanBai.SoTienCuoc * soThiBien * _danhSachBaiHienTai[indexP].Count;
                                break;
                        }
                        break;
                    case KieuChoi.NhatAnTat:
                        switch (thu)
                        {
                            case 1:
                                tienBiMat = _thongSoVanBai.SoTienCuoc * 3;
                                break;
                            case 2:
                                // The three stakes that first place gets are split among the other
                                // seats with integer division of the negative product. A stake of
                                // 5 with three seats gives -15 / 2 = -7.
                                tienBiMat = -_thongSoVanBai.SoTienCuoc * 3 / (_thongSoVanBai.SoNguoiChoi - 1);
                                break;
                            case 3:
                                tienBiMat = -_thongSoVanBai.SoTienCuoc * 3 / (_thongSoVanBai.SoNguoiChoi - 1);
                                break;
                            case 4:
                                tienBiMat = -_thongSoVanBai.SoTienCuoc * 3 / (_thongSoVanBai.SoNguoiChoi - 1);
                                break;
                        }
                        break;
                }
            }

            // Leftover penalties are added here in every mode except traditional. In traditional
            // mode they are added only for a rank number above the seat count.
            if (_thongSoVanBai.KieuChoi != KieuChoi.TruyenThong || thu > _thongSoVanBai.SoNguoiChoi)
            {
                List<int> temp = new List<int>(_danhSachBaiHienTai[indexP]);
                tienBiMat += TinhXuHeoThoi(QuetBai.QuetBaiThoi(temp), indexP);
            }

            // The payment is cut to the seat's balance.
            if (-tienBiMat > _thongTinNguoiChoi[indexP].SoXu)
            {
                tienBiMat = -_thongTinNguoiChoi[indexP].SoXu;
            }

            return tienBiMat;
        }

        /// <summary>
        /// Sums penalties for the given groups. Each card of a group with MaxCard above 47 costs
        /// one stake if its code is below 50 and two stakes otherwise, so [48, 51] costs 3 stakes.
        /// Any other group costs 2 stakes. Counting stops at the first null entry.
        /// </summary>
        public long TinhXuHeoThoi(List<HitCard> listPigCard, int indexP)
        {
            long xu = 0;

            for (int i = 0; i < listPigCard.Count; i++)
            {
                HitCard pigCard = listPigCard[i];
                if (pigCard == null)
                {
                    break;
                }

                // DemLa charges nothing.
                if (_thongSoVanBai.KieuChoi != KieuChoi.DemLa)
                {
                    if (pigCard.MaxCard > 47)
                    {
                        for (int j = 0; j < pigCard.ListCard.Count; j++)
                        {
                            if (pigCard.ListCard[j] < 50)
                            {
                                xu -= _thongSoVanBai.SoTienCuoc;
                            }
                            else
                            {
                                xu -= 2 * _thongSoVanBai.SoTienCuoc;
                            }
                        }
                    }
                    else
                    {
                        xu -= 2 * _thongSoVanBai.SoTienCuoc;
                    }
                }
            }

            // The total is capped at the seat's balance.
            if (-xu > _thongTinNguoiChoi[indexP].SoXu)
            {
                xu = -_thongTinNguoiChoi[indexP].SoXu;
            }

            return xu;
        }
    }
}

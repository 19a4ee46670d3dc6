/*
 * Runs a live Big Two-style match as a Unity coroutine and reports it to the UI through events.
 * DanhBai deals and waits, checks for an instant win, then lets Danh3Ro make the opening lead. It
 * then loops over turns: seat 0 waits for the UI bridge (NguoiChoiHanhDong) unless auto-play is
 * on, other seats ask their AI, each play is validated, and every AI is told the result. The
 * coroutine and the UI-facing methods share hitCard, _hanhDongNguoiChoi, _pausing and
 * _thayNguoiChoi0BangAI. Every coin change goes through ThayDoiXu, which saves seat 0's total to
 * ZPlayerPrefs before raising its event. EnviromentTest is a zero-wait variant, and the remaining
 * classes carry event data.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using BigTwo;
using UnityEngine.SceneManagement;
using NgonNguFactory = BigTwo.NgonNgu.NgonNguFactory;

public class EnviromentReal : BigTwo.Enviroment
{
    /// <summary>
    /// When true, seat 0's turn does not wait for the UI and the AI at index 0 plays for it;
    /// BatTatAuto sets it, and it also releases a wait already in progress.
    /// </summary>
    private bool _thayNguoiChoi0BangAI = false;
    /// <summary>
    /// Set by NguoiChoiHanhDong; DanhBai waits on seat 0 until this leaves Null, then puts it back
    /// to Null so the next seat-0 turn waits again.
    /// </summary>
    private ActionHit _hanhDongNguoiChoi = ActionHit.Null;
    private bool _pausing = false;
    /// <summary>
    /// Static, so every instance shares it. Danh3Ro sets it true only when it has to look up the
    /// first player, and any play through NguoiChoiDanhBai clears it; while it is true, an
    /// auto-played seat 0 leads its smallest card.
    /// </summary>
    private static bool _luotDanhDauTien = true;
    /// <summary>
    /// Recomputed at the top of every turn from _timeWaitToHit, so KetThucTruyenThong and
    /// TuaTruyenThong only change it until that turn's recomputation.
    /// </summary>
    protected float delayAI;
    private int _quanBaiNguoiChoiDanh = int.MinValue;

    #region Event
    public delegate void ChiaBaiEventHandler(object sender, System.EventArgs e);
    public event ChiaBaiEventHandler ChiaBaiHandler;
    /// <summary>
    /// Every raiser below checks for subscribers first, so raising with no listener does nothing.
    /// </summary>
    private void ChiaChoPlayer(int p, List<int> d)
    {
        if (ChiaBaiHandler != null)
        {
            ChiaBaiEventArgs e = new ChiaBaiEventArgs(p, d);
            ChiaBaiHandler(this, e);
        }
    }

    public delegate void ThayDoiXuEventHandler(object sender, System.EventArgs e);
    public event ThayDoiXuEventHandler ThayDoiXuHandler;
    /// <summary>
    /// Saves the coins before notifying, so listeners read the updated total; the event args take
    /// their own copy of s.
    /// </summary>
    private void ThayDoiXu(List<long> s)
    {
        UpdateXuNguoiChoi(s);
        if (ThayDoiXuHandler != null)
        {
            ThayDoiXuEventArgs e = new ThayDoiXuEventArgs(s);
            ThayDoiXuHandler(this, e);
        }
    }

    public delegate void DanhBaiEventHandler(object sender, System.EventArgs e);
    public event DanhBaiEventHandler DanhBaiHandler;
    private void NguoiChoiDanhBaiHandler(HitCard h)
    {
        if (DanhBaiHandler != null)
        {
            NguoiChoiLaBaiEventArgs e = new NguoiChoiLaBaiEventArgs(h.PlayerHit, h);
            DanhBaiHandler(this, e);
        }
    }

    public delegate void DoiLuotEventHandler(object sender, System.EventArgs e);
    public event DoiLuotEventHandler DoiLuotHandler;
    private void DoiLuotNguoiChoi(int p)
    {
        if (DoiLuotHandler != null)
        {
            DoiLuotEventArgs e = new DoiLuotEventArgs(p);
            DoiLuotHandler(this, e);
        }
    }

    public delegate void ChoQuaEventHandler(object sender, System.EventArgs e);
    public event ChoQuaEventHandler ChoQuaHandler;
    private void ChoQua(int p)
    {
        if (ChoQuaHandler != null)
        {
            DoiLuotEventArgs e = new DoiLuotEventArgs(p);
            ChoQuaHandler(this, e);
        }
    }

    public delegate void KetThucEventHandler(object sender, System.EventArgs e);
    public event KetThucEventHandler KetThucHandler;
    /// <summary>
    /// Overload that carries the data, as distinct from the parameterless override further down,
    /// which calls it.
    /// </summary>
    private void KetThucVanBai(KetThucType k, List<long> l, System.Collections.Generic.Dictionary<int, int> d)
    {
        if (KetThucHandler != null)
        {
            KetThucVanEventArgs e = new KetThucVanEventArgs(k, l, d);
            KetThucHandler(this, e);
        }
    }

    public delegate void HetBaiTruyenThongEventHandler(object sender, System.EventArgs e);
    public event HetBaiTruyenThongEventHandler HetBaiTruyenThongHandler;
    private void HetBaiTruyenThong(System.Collections.Generic.Dictionary<int, int> d)
    {
        if (HetBaiTruyenThongHandler != null)
        {
            HetBaiTruyenThongEventArgs e = new HetBaiTruyenThongEventArgs(d);
            HetBaiTruyenThongHandler(this, e);
        }
    }

    public delegate void ChoNguoiChoiEventHandler(object sender, System.EventArgs e);
    public event ChoNguoiChoiEventHandler ChoNguoiChoiHandler;
    private void ChoNguoiChoi(int p)
    {
        if (ChoNguoiChoiHandler != null)
        {
            WaitForPlayerEventArgs e = new WaitForPlayerEventArgs(p);
            ChoNguoiChoiHandler(this, e);
        }
    }

    public delegate void NguoiChoiBatDauEventHandler(object sender, System.EventArgs e);
    public event NguoiChoiBatDauEventHandler NguoiChoiBatDauHandler;
    private void NguoiChoiBatDau(int p)
    {
        if (NguoiChoiBatDauHandler != null)
        {
            WaitForPlayerEventArgs e = new WaitForPlayerEventArgs(p);
            NguoiChoiBatDauHandler(this, e);
        }
    }

    public delegate void DuoiNguoiChoiEventHandler(object sender, System.EventArgs e);
    public event DuoiNguoiChoiEventHandler DuoiNguoiChoiHandler;
    private void DuoiNguoiChoi(int p)
    {
        if (DuoiNguoiChoiHandler != null)
        {
            WaitForPlayerEventArgs e = new WaitForPlayerEventArgs(p);
            DuoiNguoiChoiHandler(this, e);
        }
    }

    public delegate void ResetVongBaiEventHandler(object sender, System.EventArgs e);
    public event ResetVongBaiEventHandler ResetVongBaiHandler;
    private void ResetVongBai()
    {
        if (ResetVongBaiHandler != null)
        {
            // Sender and args are both null, so handlers of this event must not use them.
            ResetVongBaiHandler(null, null);
        }
    }
    #endregion

    public EnviromentReal() : base()
    {
        // Both constructors read the first player from the stored "NguoiChoiDauTien" value;
        // Danh3Ro treats -1 as unknown and finds the holder itself.
        _timeWaitToHit = Const.ThoiGianChoAI;
        _nguoiChoiDauTien = ZPlayerPrefs.GetInt("NguoiChoiDauTien");
        _enviromentType = EnviromentType.Play;
    }

    public EnviromentReal(ThongSoVanBai thongSo, List<ThongTinNguoiChoi> nc, List<string> aitype) : base(thongSo, nc, aitype)
    {
        _timeWaitToHit = Const.ThoiGianChoAI;
        _nguoiChoiDauTien = ZPlayerPrefs.GetInt("NguoiChoiDauTien");
        _enviromentType = EnviromentType.Play;
    }

    #region Virtual Function
    public override IEnumerator DanhBai()
    {
        BatDauVanBai();

        // Đợi chia bài xong
        yield return new WaitForSeconds(Const.ThoiGianChiaBai * _thongSoVanBai.SoNguoiChoi * 15f);
        // Discards any action the UI sent during dealing, so seat 0's first wait is not released
        // early.
        _hanhDongNguoiChoi = ActionHit.Null;
        yield return new WaitForSeconds(_timeWaitToHit);
        // Kiểm tra ăn trắng
        if (KiemTraAnTrang())
        {
            _kieuKetThuc = KetThucType.AnTrang;
            KetThucVanBai();
            yield break;
        }

        Danh3Ro();
        hitCard = null;

        while (true)
        {
            // The float Range is inclusive, so a wait of 1 second gives a pause between 0.5 and
            // 1.5 seconds.
            delayAI = UnityEngine.Random.Range(_timeWaitToHit / 2, _timeWaitToHit * 1.5f);

            // Lấy index của người chơi
            int index = _turnManager.GetCurrentTurn();
            if (ThanhDebug)
            {
                Debug.Log(_turnCount + ". Den luot nguoi choi: " + index);
            }

            // Nếu là luot cua nguoi choi index = 0
            if (index == 0)
            {
                // wait hitcard
                yield return new WaitUntil(() => (_hanhDongNguoiChoi != ActionHit.Null || _thayNguoiChoi0BangAI));
                _hanhDongNguoiChoi = ActionHit.Null;
            }

            // A human seat 0 skips this block and keeps the hitCard stored by NguoiChoiHanhDong; a
            // pass leaves hitCard null because it is cleared at the end of each turn. For an
            // auto-played seat 0, the first lead of the match is its smallest card, turn 0 uses
            // DanhLaBaiDauTien, and later turns answer _lastCard.
            if (index != 0 || _thayNguoiChoi0BangAI)
            {
                if (index == 0)
                {
                    if (_luotDanhDauTien)
                    {
                        hitCard = _danhSachAI[index].DanhLaBaiNhoNhat();
                    }
                    else
                    {
                        if (_turnCount == 0)
                        {
                            hitCard = _danhSachAI[index].DanhLaBaiDauTien();
                        }
                        else
                        {
                            hitCard = _danhSachAI[index].SuyNghiDanh(lastCard: _lastCard);
                        }
                    }
                }
                else
                {
                    hitCard = _danhSachAI[index].SuyNghiDanh(lastCard: _lastCard);
                }

                yield return new WaitForSeconds(delayAI);
            }

            // A null card counts as a pass, and so does a card that fails KiemTraBaiHopLe, which
            // has already shown its notice.
            if (hitCard == null)
            {
                NguoiChoiBoQua(index);
            }
            else
            {
                // Set Player Hit
                hitCard.SetPlayerHit(index);
                hitCard.SetRoundIndex(_roundIndex);

                if (KiemTraBaiHopLe(hitCard))
                {
                    NguoiChoiDanhBai(hitCard);
                }
                else
                {
                    NguoiChoiBoQua(index);
                }
            }

            if (hitCard != null)
            {
                Debug.Log(hitCard.PlayerHit);
            }
            // Every AI receives the result, null included, so each can follow the table.
            foreach (var ai in _danhSachAI)
            {
                ai.PlayerDanhBai(hitCard);
            }

            // The match ends only once more than one rank has been handed out and
            // GameRules.CheckKetThuc agrees; the check gets a copy of the ranking dictionary, not
            // the original.
            if (_thuTuXepHang > 1 && GameRules.CheckKetThuc(_thongSoVanBai.KieuChoi, new System.Collections.Generic.Dictionary<int, int>(_danhSachXepHang)))
            {
                // Xet thu tu xep hang neu truyen thong
                if (_thongSoVanBai.KieuChoi == KieuChoi.TruyenThong && _thongSoVanBai.SoNguoiChoi > _thuTuXepHang)
                {
                    // Unranked seats receive the following ranks in seat order: with _thuTuXepHang
                    // at 3 and seats 1 and 3 still Not, seat 1 gets 3 and seat 3 gets 4.
                    for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
                    {
                        if (_danhSachXepHang[i] == (int)RankType.Not)
                        {
                            _danhSachXepHang[i] = _thuTuXepHang++;
                        }
                    }
                }

                // Ket thuc tran
                yield return new WaitForSeconds(delayAI);

                // Chat heo; its coins are paid before the match has an ending type, so only the
                // final payout reports the match.
                if (KiemTraChatHang())
                {
                    if (ThanhDebug)
                    {
                        Debug.Log("Co chat hang!");
                    }
                    ThayDoiXu(soXuThayDoi);
                    yield return new WaitForSeconds(Const.TimeChangeXu);
                }

                // The ending type is set only after any chặt payout, so the final ThayDoiXu inside
                // KetThucVanBai is the one that reports the finished match.
                _kieuKetThuc = KetThucType.Thuong;
                KetThucVanBai();
                break;
            }
            // Doi luot nguoi choi
            _turnManager.NextTurn();
            // A small round closes when the turn manager asks for a reset or when the turn comes
            // back to whoever played the last card, meaning everyone else passed. Chặt coins are
            // paid before ResetNewRound starts the new round.
            if (_turnManager.NeedReset || (_lastCard != null && _turnManager.GetCurrentTurn() == _lastCard.PlayerHit))
            {
                if (KiemTraChatHang())
                {
                    if (ThanhDebug)
                    {
                        Debug.Log("Co chat hang!");
                    }
                    ThayDoiXu(soXuThayDoi);
                }
                // Ket thuc vong bai nho, tao vong bai moi
                ResetNewRound();
                // A non-zero seat is announced here and again after the wait below; seat 0 is
                // announced only once, after the wait.
                if (_turnManager.GetCurrentTurn() != 0)
                {
                    DoiLuotNguoiChoi(_turnManager.GetCurrentTurn());
                }
                yield return new WaitForSeconds(_timeWaitToHit);
                // Fires only after the pause, so the last play of the round stays shown for
                // _timeWaitToHit before listeners reset the table.
                ResetVongBai();
            }

            // Hien thi luot cua nguoi choi dang duoc doi
            DoiLuotNguoiChoi(_turnManager.GetCurrentTurn());
            _turnCount++;

            hitCard = null;
            // Pausing takes effect only here, between turns; a turn already in progress finishes
            // first.
            yield return new WaitUntil(() => _pausing == false);
        }
    }

    /// <summary>
    /// Makes the opening lead. If no first player is stored (-1), it finds one and marks the
    /// first-lead flag. An AI opener plays its smallest card at once and the turn advances. Seat 0
    /// only gets NguoiChoiBatDau and leads from the main loop. NguoiChoiBatDau is raised for any
    /// opener only when the first player came from storage.
    /// </summary>
    protected override void Danh3Ro()
    {
        if (_nguoiChoiDauTien == -1)
        {
            // Tìm người chơi có 3 rô
            TimNguoiChoiDauTien();
            _turnManager.SetCountPlayerInRound(_nguoiChoiDauTien);
            _luotDanhDauTien = true;

            if (_nguoiChoiDauTien != 0)
            {
                HitCard h = _danhSachAI[_nguoiChoiDauTien].DanhLaBaiNhoNhat();
                // A rejected opening card is only logged; the turn still advances without a card
                // on the table.
                if (KiemTraBaiHopLe(h))
                {
                    h.SetPlayerHit(_nguoiChoiDauTien);
                    NguoiChoiDanhBai(h);
                    foreach (var ai in _danhSachAI)
                    {
                        ai.PlayerDanhBai(h);
                    }
                }
                else
                {
                    Debug.LogError("Đánh bài không hợp lệ");
                }

                _turnManager.NextTurn();
                DoiLuotNguoiChoi(_turnManager.GetCurrentTurn());
                _turnCount++;
            }
            else
            {
                NguoiChoiBatDau(0);
            }
        }
        else
        {
            _turnManager.SetCountPlayerInRound(_nguoiChoiDauTien);
            NguoiChoiBatDau(_nguoiChoiDauTien);

            if (_nguoiChoiDauTien != 0)
            {
                HitCard h = _danhSachAI[_nguoiChoiDauTien].DanhLaBaiNhoNhat();
                if (KiemTraBaiHopLe(h))
                {
                    h.SetPlayerHit(_nguoiChoiDauTien);
                    NguoiChoiDanhBai(h);
                    foreach (var ai in _danhSachAI)
                    {
                        ai.PlayerDanhBai(h);
                    }
                }
                else
                {
                    Debug.LogError("Đánh bài không hợp lệ");
                }

                _turnManager.NextTurn();
                DoiLuotNguoiChoi(_turnManager.GetCurrentTurn());
                _turnCount++;
            }
        }
    }

    /// <summary>
    /// The base class records the pass first, then the pass event is raised for that seat.
    /// </summary>
    protected override void NguoiChoiBoQua(int playerIndex)
    {
        base.NguoiChoiBoQua(playerIndex);
        ChoQua(playerIndex);
    }

    /// <summary>
    /// Clears the first-lead flag on any accepted play. In traditional mode, emptying a hand raises
    /// HetBaiTruyenThong with the live ranking dictionary before the play event, so listeners see
    /// the finish first.
    /// </summary>
    protected override void NguoiChoiDanhBai(HitCard hitCard)
    {
        base.NguoiChoiDanhBai(hitCard);
        _luotDanhDauTien = false;

        // Kiem tra het bai
        if (_danhSachBaiHienTai[hitCard.PlayerHit].Count <= 0 && _thongSoVanBai.KieuChoi == KieuChoi.TruyenThong)
        {
            HetBaiTruyenThong(_danhSachXepHang);
        }

        NguoiChoiDanhBaiHandler(hitCard);
    }

    /// <summary>
    /// For each seat from last to 0, raises the deal event with a copy of the hand in dealt order
    /// and then sorts the hand. Listeners therefore get the unsorted order, while later code such
    /// as KiemTraLaBaiNhoNhat relies on the sort.
    /// </summary>
    protected override void ChiaBai()
    {
        base.ChiaBai();

        // Hien thi quan bai
        for (int i = _thongSoVanBai.SoNguoiChoi - 1; i >= 0; i--)
        {
            ChiaChoPlayer(i, new List<int>(_danhSachBaiHienTai[i]));
            _danhSachBaiHienTai[i].Sort();
            Debug.Log("Ds bai hien tai: " + _danhSachBaiHienTai[i].Count);
        }

        foreach (var h in QuetBai.ScanAll(_danhSachBaiHienTai[0]))
        {
            Debug.Log("[Scan All]" + GameRules.GetName(h));
        }
    }

    /// <summary>
    /// Lets the base class settle the match, then raises the end event with the ending type, the
    /// coin list and the ranking.
    /// </summary>
    protected override void KetThucVanBai()
    {
        base.KetThucVanBai();

        KetThucVanBai(_kieuKetThuc, soXuThayDoi, _danhSachXepHang);
    }
    #endregion

    protected override void TinhXu()
    {
        base.TinhXu();

        // Adds the negative of seat 0's change to _thongTinNguoiChoi[0]; UpdateXuNguoiChoi later
        // sets that balance from the stored chipPlayer total.
        _thongTinNguoiChoi[0].ThemXu(-soXuThayDoi[0]);
    }

    /// <summary>
    /// Two checks in order: the card set must be a valid pattern (not Wast), then it must beat
    /// _lastCard by GameRules.SoSanh. Each failure shows its own notice and returns false; AI plays
    /// go through the same path.
    /// </summary>
    protected override bool KiemTraBaiHopLe(HitCard hitCard)
    {
        // kiem tra bai dung luat
        if (GameRules.KiemTraBaiHopLe(hitCard.ListCard) != (int)PoolType.Wast)
        {
            // kiem tra bai lon hon
            if (GameRules.SoSanh(hitCard, _lastCard))
            {
                return true;
            }
            else
            {
                NotiBoard.FadeText(NgonNguFactory.Instance.BiggerCard);
            }
        }
        else
        {
            NotiBoard.FadeText(NgonNguFactory.Instance.InvalidCard);
        }

        return false;
    }

    /// <summary>
    /// Reports the finish to GameManager only once an ending type is set, passing seat 0's rank and
    /// the chặt counts. It then adds s[0] to the stored chipPlayer total, saves, and passes ThemXu
    /// the gap between that total and SoXu: stored 800 with SoXu 900 gives ThemXu(-100).
    /// </summary>
    void UpdateXuNguoiChoi(List<long> s)
    {
        if (_kieuKetThuc != KetThucType.Null)
        {
            GameManager.Instance.FinishMatch(_danhSachXepHang[0], _soHeoBiChat, _soHeoDenBiChat);
        }
        // Update Số Xu
        Debug.Log("[THay Doi Xu] Nguoi choi thay doi xu: " + s[0]);
        ZPlayerPrefs.SetLong("chipPlayer", ZPlayerPrefs.GetLong("chipPlayer") + s[0]);
        ZPlayerPrefs.Save();
        _thongTinNguoiChoi[0].ThemXu(ZPlayerPrefs.GetLong("chipPlayer") - _thongTinNguoiChoi[0].SoXu);
    }

    #region Bridge from UI
    /// <summary>
    /// Both methods rewrite seat 0's entry and pay through ThayDoiXu, so each call writes to
    /// ZPlayerPrefs: NhanDoiXu turns -300 into -600, and calling it twice applies the change twice.
    /// </summary>
    public void MienThuaXu()
    {
        soXuThayDoi[0] = 0;
        ThayDoiXu(soXuThayDoi);
    }

    public void NhanDoiXu()
    {
        soXuThayDoi[0] *= 2;
        ThayDoiXu(soXuThayDoi);
    }

    public void UpdateXu()
    {
        ThayDoiXu(soXuThayDoi);
    }

    public void PauseToggle(bool b)
    {
        _pausing = b;
    }

    /// <summary>
    /// A null card means pass; otherwise the card is stored in hitCard for DanhBai to validate on
    /// seat 0's turn.
    /// </summary>
    public void NguoiChoiHanhDong(HitCard h)
    {
        if (h == null)
        {
            _hanhDongNguoiChoi = ActionHit.ChoQua;
            if (ThanhDebug)
                Debug.Log("Nguoi choi cho qua!");
        }
        else
        {
            this.hitCard = h;
            _hanhDongNguoiChoi = ActionHit.Danh;
            if (ThanhDebug)
                Debug.Log("Nguoi choi " + h.PlayerHit + " danh quan bai: " + GameRules.GetName(h));

        }
    }

    public HitCard LastCard { get { return _lastCard; } }

    public bool LuotDanhDauTien { get { return _luotDanhDauTien; } }

    /// <summary>
    /// Index 0 is the smallest value because ChiaBai sorts each hand; an empty hand throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public bool KiemTraLaBaiNhoNhat(int laBai)
    {
        Debug.Log("la bai: la nho nhat -> " + laBai + ":" + _danhSachBaiHienTai[0][0]);
        return laBai == _danhSachBaiHienTai[0][0];
    }

    /// <summary>
    /// Returns how many cards the seat still holds.
    /// </summary>
    public int GetSoBaiDaDanh(int indexP)
    {
        return _danhSachBaiHienTai[indexP].Count;
    }

    public List<int> GetDsBaiHienTai(int indexP)
    {
        // Returns a copy, so callers cannot change the hand.
        return new List<int>(_danhSachBaiHienTai[indexP]);
    }
    #endregion
    public void BatTatAuto(bool b)
    {
        _thayNguoiChoi0BangAI = b;
    }

    public void KetThucTruyenThong()
    {
        // Sets both waits to zero so the remaining turns run without pauses; TuaTruyenThong sets
        // them to the ThoiGianTuaAI constant instead.
        delayAI = _timeWaitToHit = 0;
    }

    public void TuaTruyenThong()
    {
        delayAI = _timeWaitToHit = Const.ThoiGianTuaAI;
    }
}

/// <summary>
/// Same match engine with no wait between plays and the TestAI type; it exposes the coin changes
/// and can clear the stored first player.
/// </summary>
public class EnviromentTest : Enviroment
{
    public EnviromentTest() : base()
    {
        _timeWaitToHit = 0;
        _enviromentType = EnviromentType.TestAI;
    }

    public EnviromentTest(ThongSoVanBai t, List<ThongTinNguoiChoi> nc, List<string> types) : base(t, nc, types)
    {
        _timeWaitToHit = 0;
        _enviromentType = EnviromentType.TestAI;
    }

    /// <summary>
    /// AsReadOnly wraps the live list, so later coin changes show through, but callers cannot
    /// modify it.
    /// </summary>
    public IList<long> SoXuThayDoi => soXuThayDoi.AsReadOnly();

    public void ResetNguoiChoiDauTien()
    {
        // -1 is the value EnviromentReal.Danh3Ro treats as unknown, prompting a lookup.
        _nguoiChoiDauTien = -1;
    }
}

/// <summary>
/// Stores the list it is given; EnviromentReal passes a copy made before the hand is sorted.
/// </summary>
public class ChiaBaiEventArgs : System.EventArgs
{
    private int _playerIndex;
    private List<int> _danhSachQuanBai;

    public ChiaBaiEventArgs(int p, List<int> d)
    {
        _playerIndex = p;
        _danhSachQuanBai = d;
    }

    public int PlayerIndex { get { return _playerIndex; } }

    public List<int> DanhSachQuanBai { get { return _danhSachQuanBai; } }
}

public class NguoiChoiLaBaiEventArgs : System.EventArgs
{
    private int _playerIndex;
    private HitCard _laBai;

    public NguoiChoiLaBaiEventArgs(int p, HitCard l)
    {
        _playerIndex = p;
        _laBai = l;
    }

    public int PlayerIndex { get { return _playerIndex; } }

    public HitCard LaBai { get { return _laBai; } }
}

public class ThayDoiXuEventArgs : System.EventArgs
{
    private List<long> _soXuThayDoi;

    public ThayDoiXuEventArgs(List<long> s)
    {
        // Copies the list, so later changes to the coin list do not reach listeners that already
        // hold these args.
        _soXuThayDoi = new List<long>(s);
    }

    public List<long> SoXuThayDoi { get { return _soXuThayDoi; } }
}

/// <summary>
/// Keeps the references it is given, so later changes to the coin list or ranking show through
/// these args.
/// </summary>
public class KetThucVanEventArgs : System.EventArgs
{
    private KetThucType _kieuKetThuc;
    private List<long> _soXuThayDoi;
    private System.Collections.Generic.Dictionary<int, int> _danhSachXepHang;

    public KetThucVanEventArgs(KetThucType k, List<long> s, System.Collections.Generic.Dictionary<int, int> d)
    {
        _kieuKetThuc = k;
        _soXuThayDoi = s;
        _danhSachXepHang = d;
    }

    public KetThucType KieuKetThuc { get { return _kieuKetThuc; } }

    public List<long> SoXuThayDoi { get { return _soXuThayDoi; } }

    public System.Collections.Generic.Dictionary<int, int> DanhSachXepHang { get { return _danhSachXepHang; } }
}

/// <summary>
/// Holds the live ranking dictionary, so ranks added later in the match appear here too.
/// </summary>
public class HetBaiTruyenThongEventArgs : System.EventArgs
{
    private System.Collections.Generic.Dictionary<int, int> _danhSachXepHang;
    public HetBaiTruyenThongEventArgs(System.Collections.Generic.Dictionary<int, int> d)
    {
        _danhSachXepHang = d;
    }

    public System.Collections.Generic.Dictionary<int, int> DanhSachXepHang { get { return _danhSachXepHang; } }
}

public class WaitForPlayerEventArgs : System.EventArgs
{
    private int _playerIndex;
    public WaitForPlayerEventArgs(int p)
    {
        _playerIndex = p;
    }

    public int PlayerIndex { get { return _playerIndex; } }
}

public class ChuyenBaiEventArgs : System.EventArgs
{
    private int _nguoiChuyen;
    private int _nguoiNhan;
    private int _laBai;

    public ChuyenBaiEventArgs(int p1, int p2, int l)
    {
        _nguoiChuyen = p1;
        _nguoiNhan = p2;
        _laBai = l;
    }

    public int NguoiChuyen { get { return _nguoiChuyen; } }
    public int NguoiNhan { get { return _nguoiNhan; } }
    public int LaBai { get { return _laBai; } }
}

public class GuiBaiEventArgs : System.EventArgs
{
    private int _nguoiChuyen;
    private int _nguoiNhan;
    private int _indexPhom;
    private int _laBai;

    public GuiBaiEventArgs(int p1, int p2, int i, int q)
    {
        _nguoiChuyen = p1;
        _nguoiNhan = p2;
        _indexPhom = i;
        _laBai = q;
    }

    public int NguoiChuyen { get { return _nguoiChuyen; } }
    public int NguoiNhan { get { return _nguoiNhan; } }
    public int IndexPhom { get { return _indexPhom; } }
    public int LaBai { get { return _laBai; } }
}

public class HaPhomEventArgs : System.EventArgs
{
    private int _playerIndex;
    private System.Collections.Generic.Dictionary<int, List<int>> _danhSachPhomHa;

    public HaPhomEventArgs(int p, System.Collections.Generic.Dictionary<int, List<int>> d)
    {
        _playerIndex = p;
        _danhSachPhomHa = d;
    }

    public int PlayerIndex { get { return _playerIndex; } }

    public System.Collections.Generic.Dictionary<int, List<int>> DanhSachPhomHa { get { return _danhSachPhomHa; } }
}

/// <summary>
/// Used for both the turn-change event and the pass event.
/// </summary>
public class DoiLuotEventArgs : System.EventArgs
{
    private int _playerIndex;
    public DoiLuotEventArgs(int p)
    {
        _playerIndex = p;
    }

    public int PlayerIndex { get { return _playerIndex; } }
}

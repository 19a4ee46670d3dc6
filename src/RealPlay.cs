/*
 * Runs one local four-seat card match in which seat 0 is the human and the other seats are AI.
 * Awake reads the bet, chip balance and play mode from ZPlayerPrefs, then builds or refreshes the
 * player records, creates one analyzer per seat, and creates the EnviromentReal that drives the
 * match. It then subscribes to that environment's events and starts its DanhBai coroutine. The
 * event handlers forward dealing, turns, plays, passes, round resets and the result to
 * GameObjectManager, keep _matchState in step, and record each step in MatchSaver. The human's
 * card taps build _laBaiSeDanh, which NguoiChoiDanhBai validates before handing it to the
 * environment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using Random = UnityEngine.Random;
using BigTwo;
using BigTwo.NgonNgu;
using UnityEngine.UI;
using System.Linq;
using Manager;
using Config;

//================ CLASSS REAL PLAY ===============
/// <summary>
/// Xu ly AI tinh, chay state, nguoi choi, enviroment;
/// </summary>
public class RealPlay : MonoBehaviour
{
    /// <summary>
    /// Seat whose turn it is, set by NguoiChoiBatDau and DoiLuot.
    /// </summary>
    private int _luotTurnHienTai;
    private MatchState _matchState;
    private LoaiSort _loaiXepBai;
    private GameObjectManager _objManager;
    private EnviromentReal _enviroment;
    /// <summary>
    /// Card ids that seat 0 currently has raised; cleared after the human plays or the hand is
    /// re-sorted.
    /// </summary>
    private readonly List<int> _laBaiSeDanh = new List<int>();
    /// <summary>
    /// Static and indexed by seat number, so handlers can pass PlayerIndex straight in; rebuilt by
    /// KhoiTaoAI on every Awake.
    /// </summary>
    private static List<CaldeLix.Analyze> _aiAnalyzes = new List<CaldeLix.Analyze>();
    /// <summary>
    /// Static, so the records outlive a scene reload; KhoiTaoNguoiChoi reuses them instead of
    /// building new ones when NguoiChoiDauTien is above -1.
    /// </summary>
    private static List<ThongTinNguoiChoi> _playerInfos;

    private PlayerAvatars _playerAvatar;
    private string[] _aiTypes;
    /// <summary>
    /// Grows by a fixed Const.ThoiGianChoAI per turn change rather than by measured time, and is
    /// added to "timePlayer" when the match ends.
    /// </summary>
    private float playedTime;
    /// <summary>
    /// Incremented on every round reset and stamped on each recorded play, so the saved match can
    /// be split into rounds.
    /// </summary>
    private int _roundIndex;
    private bool _pausing;

    ThongSoVanBai _thongSoVanBai = new ThongSoVanBai(4, 10, 0, KieuChoi.TruyenThong);
    MatchSaver _matchSaver = new MatchSaver();
    /// <summary>
    /// True while the current round has no card played yet: the human may not pass, and the pass
    /// button is switched off when their turn comes.
    /// </summary>
    private bool _batDauVongMoi = true;

    //=========================== MAIN METHODD ==============================

    void Awake()
    {
        _objManager = GetComponent<GameObjectManager>();
        _playerAvatar = GetComponent<PlayerAvatars>();

        // KhoiTao must run first because it creates _enviroment, which SetupHandler subscribes to.
        KhoiTao();
        SetupHandler();

        // StartCoroutine runs the coroutine up to its first yield at once, so the handlers have to
        // be attached before this call or the first events could be missed.
        StartCoroutine(_enviroment.DanhBai());
    }

    private void KhoiTao()
    {
        // Order matters: the seat count comes from _thongSoVanBai, KhoiTaoAI reads
        // _playerInfos[i].IdAvt, and the environment needs both _playerInfos and _aiTypes.
        KhoiTaoVanBai();
        KhoiTaoNguoiChoi();
        KhoiTaoAI();
        KhoiTaoMoiTruong();

        AdVideoManager.Instance.LoadAd();
    }

    #region Khoi Tao Ban Dau

    // LoadLevel;
    private void KhoiTaoVanBai()
    {
        // The seat count is fixed at 4, the level is derived from the chip balance, and the stored
        // int "kieuChoi" is cast to KieuChoi.
        _thongSoVanBai = new ThongSoVanBai(4, ZPlayerPrefs.GetLong("moneyBet"), Config.LevelManager.MoneyToLevel(ZPlayerPrefs.GetLong("chipPlayer")), (KieuChoi)ZPlayerPrefs.GetInt("kieuChoi"));
        PlayerPrefs.SetInt("level", Config.LevelManager.MoneyToLevel(ZPlayerPrefs.GetLong("chipPlayer")));

        AdMobManager.Instance.LoadInterstitial();
        AdMobManager.Instance.HideBanner();
    }

    // Create AI and Ghi Nho
    private void KhoiTaoAI()
    {
        _aiAnalyzes = new List<CaldeLix.Analyze>();
        Config.LevelManager.MoneyToLevel(ZPlayerPrefs.GetLong("chipPlayer"));
        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            // Seat 0 also gets an analyzer, so list index and seat number stay equal.
            _aiAnalyzes.Add(new CaldeLix.Analyze(this, i, _playerInfos[i].IdAvt));
        }
    }

    // Ready Player;
    private void KhoiTaoNguoiChoi()
    {
        _aiTypes = new string[_thongSoVanBai.SoNguoiChoi];
        // The reuse branch assumes the static _playerInfos already holds SoNguoiChoi records from
        // an earlier match.
        if (ZPlayerPrefs.GetInt("NguoiChoiDauTien") > -1)
        {
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                _playerInfos[i].ChangeHandler += CapNhatAvatar;
            }

            // Starts at 1 because seat 0, the human, is synced from ZPlayerPrefs further down.
            for (int i = 1; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                // An AI that cannot cover the bet is replaced, e.g. 300 coins against a 500 bet
                // gives -200 and triggers a replacement.
                if (_playerInfos[i].SoXu - ZPlayerPrefs.GetLong("moneyBet") < 0)
                {
                    var thongTinNguoiChoiMoi = Util.RandomNguoiChoiMoi(i, _playerInfos, _thongSoVanBai.Level);

                    // The existing record is edited in place instead of being swapped out, so the
                    // ChangeHandler attached above stays on it.
                    var thongTinNguoiChoiCu = _playerInfos[i];
                    NotiBoard.OpenNoti(thongTinNguoiChoiCu.Ten + " " + NgonNguFactory.Instance.Lose + ", " + thongTinNguoiChoiMoi.Ten + " " + NgonNguFactory.Instance.Replace, () => { });
                    thongTinNguoiChoiCu.Ten = thongTinNguoiChoiMoi.Ten;
                    // Passes new minus current coins, e.g. 2000 - 300 = 1700, so adding it leaves
                    // the record at the newcomer's balance.
                    thongTinNguoiChoiCu.ThemXu(thongTinNguoiChoiMoi.SoXu - thongTinNguoiChoiCu.SoXu);
                    thongTinNguoiChoiCu.IdAvt = thongTinNguoiChoiMoi.IdAvt;
                }

                _aiTypes[i] = AIFactory.AIGenerateFromIndex(_playerInfos[i].IdAvt);
            }

            _aiTypes[0] = AIFactory.AIGenerateFromIndex(16);
            // Same difference trick, which brings seat 0 to the stored "chipPlayer" value.
            _playerInfos[0].ThemXu(ZPlayerPrefs.GetLong("chipPlayer") - _playerInfos[0].SoXu);
            _playerInfos[0].Ten = ZPlayerPrefs.GetString("playerName");
            _playerInfos[0].IdAvt = ZPlayerPrefs.GetInt("nameAvatar");
            _playerAvatar.SetupPlayerAvatar(_playerInfos);
        }
        else
        {
            TaoBanChoiMoi();
            _playerAvatar.SetupPlayerAvatar(_playerInfos);
        }
    }

    public void TaoBanChoiMoi()
    {
        _thongSoVanBai = new ThongSoVanBai(4, ZPlayerPrefs.GetLong("moneyBet"), Config.LevelManager.MoneyToLevel(ZPlayerPrefs.GetLong("chipPlayer")), (KieuChoi)ZPlayerPrefs.GetInt("kieuChoi"));

        // The human is seat 0 and the generated opponents follow; the last generated entry is
        // removed before the loop reads SoNguoiChoi seats.
        _playerInfos = new List<ThongTinNguoiChoi>{
            new ThongTinNguoiChoi(ZPlayerPrefs.GetLong("chipPlayer"), ZPlayerPrefs.GetString("playerName"),ZPlayerPrefs.GetInt("nameAvatar"))
        };
        _playerInfos.AddRange(Util.RandomNguoiChoi(_thongSoVanBai));
        _playerInfos.RemoveAt(_playerInfos.Count - 1);

        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            _playerInfos[i].ChangeHandler += CapNhatAvatar;
            // _aiTypes was already allocated by KhoiTaoNguoiChoi before this method is called from
            // there.
            _aiTypes[i] = AIFactory.AIGenerateFromIndex(_playerInfos[i].IdAvt);
        }

        // Seat 0 gets the fixed type "franc" instead of one picked from its avatar.
        _aiTypes[0] = "franc";
        AIFactory.AIGenerateFromIndex(0);
    }

    private void KhoiTaoMoiTruong()
    {
        // The environment gets its own list copy of _aiTypes.
        _enviroment = new EnviromentReal(_thongSoVanBai, _playerInfos, new List<String>(_aiTypes));

        _matchSaver.SetAiTypes(_aiTypes);
        _matchSaver.SetBetValue(_thongSoVanBai.SoTienCuoc);
        // Reads exactly four seats, matching the 4 passed to every ThongSoVanBai here.
        long[] arr = { _playerInfos[0].SoXu, _playerInfos[1].SoXu, _playerInfos[2].SoXu, _playerInfos[3].SoXu };
        _matchSaver.SetCurrentMoney(arr);
        _matchSaver.SetType(_thongSoVanBai.KieuChoi.ToString());
        _matchSaver.SetFirstPlayer(ZPlayerPrefs.GetInt("NguoiChoiDauTien"));
    }

    #endregion
    //============================ HANDLER ENVIROMENT
    #region HANDLER ENVIROMENT
    private void CapNhatAvatar(object sender, EventArgs e)
    {
        _playerAvatar.SetupPlayerAvatar(_playerInfos);
    }

    /// <summary>
    /// Runs when an ad reward is granted and resyncs seat 0's coins from the stored "chipPlayer"
    /// balance.
    /// </summary>
    private void CapNhatXuNguoiChoi(object sender, EventArgs e)
    {
        _playerInfos[0].ThemXu(ZPlayerPrefs.GetLong("chipPlayer") - _playerInfos[0].SoXu);
        _playerAvatar.SetupPlayerAvatar(_playerInfos);
    }

    private void ChiaBai(object sender, EventArgs e)
    {
        ChiaBaiEventArgs args = (ChiaBaiEventArgs)e;

        // Only seat 0's cards get the tap callback and move the match into the dealing state; the
        // other seats are only shown, sorted ascending.
        if (args.PlayerIndex == 0)
        {
            _objManager.ChiaBai(args.PlayerIndex, GameRules.XepBaiTangDan(args.DanhSachQuanBai), laBai =>
            {
                ChonLaBaiDeDanh(laBai);
            });
            SetMatchState(MatchState.ChiaBai);
        }
        else
        {
            _objManager.ChiaBai(args.PlayerIndex, GameRules.XepBaiTangDan(args.DanhSachQuanBai));
        }

        _matchSaver.SetDanhSachBai(args.PlayerIndex, args.DanhSachQuanBai);
    }

    private void NguoiChoiBatDau(object sender, EventArgs e)
    {
        WaitForPlayerEventArgs args = (WaitForPlayerEventArgs)e;

        _objManager.SetBorderDenLuot(args.PlayerIndex);
        _luotTurnHienTai = args.PlayerIndex;

        // When the human opens, the pass button is switched off, because passing is never allowed
        // on an opening turn.
        if (args.PlayerIndex == 0)
        {
            SetMatchState(MatchState.Danh);
            _objManager.TatNutChoQua();
        }
    }

    private void ChoNguoiChoi(object sender, EventArgs e)
    {
    }

    private void ThayDoiXu(object sender, EventArgs e)
    {
        ThayDoiXuEventArgs args = (ThayDoiXuEventArgs)e;
        _objManager.ThayDoiXu(args.SoXuThayDoi);
        // After a coin change the state goes back to waiting on other players.
        SetMatchState(MatchState.ChoNguoiKhac);
        _matchSaver.SetMoneysChange(args.SoXuThayDoi.ToArray());
    }

    private void DanhBai(object sender, EventArgs e)
    {
        NguoiChoiLaBaiEventArgs args = (NguoiChoiLaBaiEventArgs)e;
        // Any play means the round has started, which makes passing allowed from now on.
        _batDauVongMoi = false;
        _objManager.DanhBai(args.PlayerIndex, args.LaBai, _enviroment.GetSoBaiDaDanh(args.PlayerIndex));

		if (args.PlayerIndex == 0)
        {
            // After the human plays, the remaining hand is laid out again with the current sort
            // and the selection is emptied.
            XepBai();

            SetMatchState(MatchState.DanhXong);
            _laBaiSeDanh.Clear();
        }

		if (args.PlayerIndex != 0)
            _aiAnalyzes[args.PlayerIndex].PlayVoice(args.LaBai);
        _matchSaver.AddHitCard(args.LaBai, _roundIndex);
        Debug.Log($"Nguoi choi: {args.PlayerIndex} danh la bai: {GameRules.GetName(args.LaBai.MaxCard)}");
    }
    
    private void ChoQua(object sender, EventArgs e)
    {
        DoiLuotEventArgs args = (DoiLuotEventArgs)e;
        if (args.PlayerIndex != 0)
        {
            // The passing AI reacts at once (delay 0) with the ChoQua action.
            _aiAnalyzes[args.PlayerIndex].Action(new CaldeLix.EventHit(CaldeLix.ActionType.ChoQua, 1), 0);
        }

        _objManager.HienThiChoQua(args.PlayerIndex);

        // The pass is saved as a HitCard of type -1 for this seat and round.
        _matchSaver.AddHitCard(new HitCard(-1, args.PlayerIndex, _roundIndex, null), _roundIndex);
    }

    private void DoiLuot(object sender, EventArgs e)
    {
        DoiLuotEventArgs args = (DoiLuotEventArgs)e;
        _objManager.SetBorderDenLuot(args.PlayerIndex);
        _luotTurnHienTai = args.PlayerIndex;

        if (args.PlayerIndex == 0)
        {
            SetMatchState(MatchState.Danh);
            // The pass button is switched off only when the human leads a fresh round.
            if (_batDauVongMoi)
                _objManager.TatNutChoQua();
        }
        else
        {
            SetMatchState(MatchState.ChoNguoiKhac);
        }

        // For example, 30 turn changes add 30 × Const.ThoiGianChoAI, however long the turns really
        // took.
        playedTime += Const.ThoiGianChoAI;
    }

    private void ResetVongBai(object sender, EventArgs e)
    {
        _objManager.LatUpBoBai();
        _batDauVongMoi = true;
        _roundIndex++;
    }

    private void KetThucVanBai(object sender, EventArgs e)
    {
        KetThucVanEventArgs args = (KetThucVanEventArgs)e;

        _objManager.KetThuc(args.KieuKetThuc, args.SoXuThayDoi, args.DanhSachXepHang);
        // Every seat's leftover cards are revealed.
        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++) { _objManager.HienThiBaiConLai(i, _enviroment.GetDsBaiHienTai(i)); }
        SetMatchState(MatchState.KetThuc);

        ZPlayerPrefs.SetFloat("timePlayer", ZPlayerPrefs.GetFloat("timePlayer") + playedTime);
        ZPlayerPrefs.Save();

        Debug.Log($"Ket thuc van bai: {args.KieuKetThuc}");

        //AI
        for (int i = 1; i < args.DanhSachXepHang.Count; i++)
        {
            if (args.DanhSachXepHang[i] == (int)RankType.First)
            {
                _aiAnalyzes[i].Action(new CaldeLix.EventHit(CaldeLix.ActionType.VoDoi, 1), Const.ThoiGianPhanUng / 2f);
            }
            else if (args.DanhSachXepHang[i] == (int)RankType.Corc)
            {
                _aiAnalyzes[i].Action(new CaldeLix.EventHit(CaldeLix.ActionType.ThoiHang, 1), Const.ThoiGianPhanUng);
                _aiAnalyzes[Util.RandomKhac(1, _thongSoVanBai.SoNguoiChoi, i)].Action(new CaldeLix.EventHit(CaldeLix.ActionType.ThoiHang, 3), Const.ThoiGianPhanUng * 1.5f);
                break;
            }
            else if (args.DanhSachXepHang[i] >= 51)
            {
                _aiAnalyzes[i].Action(new CaldeLix.EventHit(CaldeLix.ActionType.AnTrang, 1), Const.ThoiGianPhanUng / 2f);
                _aiAnalyzes[Util.RandomKhac(1, _thongSoVanBai.SoNguoiChoi, i)].Action(new CaldeLix.EventHit(CaldeLix.ActionType.KinhNgac, 1), Const.ThoiGianPhanUng);
                break;
            }
        }
        _matchSaver.SetMoneysChange(args.SoXuThayDoi.ToArray());
        // The ranking list is copied into an int array for SetBxh before the record is saved.
        int[] arrRanks = new int[args.DanhSachXepHang.Count];
        for (int i = 0; i < args.DanhSachXepHang.Count; i++) arrRanks[i] = args.DanhSachXepHang[i];
        _matchSaver.SetBxh(arrRanks);
        _matchSaver.Save();
    }

    private void HetBaiTruyenThong(object sender, EventArgs e)
    {
        HetBaiTruyenThongEventArgs args = (HetBaiTruyenThongEventArgs)e;
        _objManager.HetBaiTruyenThong(args.DanhSachXepHang);
    }

    private void DuoiNguoiChoi(object sender, EventArgs e)
    {
    }

    #endregion
    //============ ACTION TO GAMEOBJECTMANAGER ================
    private void SetMatchState(MatchState state)
    {
        // Keeps the local state and the UI's state equal; every state change goes through here.
        _matchState = state;
        _objManager.SetMatchState(_matchState);
    }

    private void ChonLaBaiDeDanh(int laBai)
    {
        // Tapping a card that is already raised lowers only that card; nothing is rescanned.
        if (_laBaiSeDanh.Contains(laBai))
        {
            Debug.Log("Xoa la bai ==: " + laBai);
            _laBaiSeDanh.Remove(laBai);
            _objManager.ChonLaBaiLenXuong(laBai);
            return;
        }

        _objManager.ChonLaBaiLenXuong(laBai);
        _laBaiSeDanh.Add(laBai);

        // QuetBai looks at the hand, the selection and the last card played, and any card it
        // returns that is not raised yet gets raised and added, e.g. a selection [5] with a result
        // [5, 6, 7] raises 6 and 7.
        var result = QuetBai.QuetBaiPlayerMuonDanh(_enviroment.GetDsBaiHienTai(0), _laBaiSeDanh, _enviroment.LastCard);
        foreach (var t in result)
        {
            if (!_laBaiSeDanh.Contains(t))
            {
                _laBaiSeDanh.Add(t);
                _objManager.ChonLaBaiLenXuong(t);
            }
        }
    }

    private void XepBai()
    {
        // Any sort type other than TangDan or Phom falls back to ascending order.
        var danhSachBai = _loaiXepBai switch
        {
            LoaiSort.TangDan => GameRules.XepBaiTangDan(_enviroment.GetDsBaiHienTai(0)),
            LoaiSort.Phom => GameRules.XepBai(_enviroment.GetDsBaiHienTai(0)),
            _ => GameRules.XepBaiTangDan(_enviroment.GetDsBaiHienTai(0))
        };

        _objManager.HienThiBaiConLai(0, danhSachBai);
        _laBaiSeDanh.Clear();
    }

    //============HANDLER TO BUTTON===========
    public void HanhDongXepBai()
    {
        // Toggles between the two sort types; any other value is left as it is and XepBai then
        // uses its ascending fallback.
        switch (_loaiXepBai)
        {
            case LoaiSort.TangDan:
                _loaiXepBai = LoaiSort.Phom;
                break;
            case LoaiSort.Phom:
                _loaiXepBai = LoaiSort.TangDan;
                break;
        }

        XepBai();
        Manager.Audio.Instance.PlaySoundUpDown();
    }

    public void ShowEmotion(int index, Sprite myEmotionSprite, float time = 0)
    {
        StartCoroutine(ShowEmotionIcon(index, myEmotionSprite, time));
    }

    private IEnumerator ShowEmotionIcon(int index, Sprite myEmotionSprite, float time)
    {
        // Waits the given delay, so a call with time 0 shows the emotion on the next frame.
        yield return new WaitForSeconds(time);

        _objManager.ShowEmotion(index, myEmotionSprite);
    }

    public void PlayVoice(int index, AudioClip[] myAudioVoice, float time = 0)
    {
        StartCoroutine(PlayVoiceSound(index, myAudioVoice, time));
    }

    private IEnumerator PlayVoiceSound(int index, AudioClip[] myAudioVoice, float time)
    {
        yield return new WaitForSeconds(time);

        _objManager.PlayVoice(index, myAudioVoice);
    }

    public void NguoiChoiDanhBai()
    {
        // Checks run in this order: an empty selection, an invalid combination, a play that does
        // not beat the last card, and an opening play that lacks the smallest card; only a play
        // that passes all of them reaches the environment.
        if (_laBaiSeDanh.Count == 0)
        {
            NotiBoard.FadeText(NgonNguFactory.Instance.FadeText_ChonQuanBai);
            return;
        }

        var kieuDanhBai = GameRules.KiemTraBaiHopLe(_laBaiSeDanh);
        // Sorting puts the highest card last, used as the HitCard's top card (for a full house the
        // highest of its three, as ScanList ranks it), and the lowest first for the opening check.
        _laBaiSeDanh.Sort();
        // For a full house, index 2 of the sorted five always belongs to the triple:
        // [8,9,10,20,21] gives 10, the last card of rank 2, and [8,9,20,21,22] gives 22, the last
        // card of rank 5.
        var laBaiDanh = new HitCard(kieuDanhBai, 0, _laBaiSeDanh, kieuDanhBai == (int)CardType.CaiLung ? _laBaiSeDanh.Last(c => c / 4 == _laBaiSeDanh[2] / 4) : _laBaiSeDanh[_laBaiSeDanh.Count - 1]);

        if (kieuDanhBai == (int)PoolType.Wast)
        {
            NotiBoard.FadeText(NgonNguFactory.Instance.InvalidCard);
            return;
        }
        if (!GameRules.SoSanh(laBaiDanh, _enviroment.LastCard))
        {
            NotiBoard.FadeText(NgonNguFactory.Instance.BiggerCard);
            return;
        }
        // After the sort, _laBaiSeDanh[0] is the lowest selected card, which is the one checked
        // here.
        if (_enviroment.LuotDanhDauTien && !_enviroment.KiemTraLaBaiNhoNhat(_laBaiSeDanh[0]))
        {
            NotiBoard.FadeText(NgonNguFactory.Instance.SmallestCard);
            return;
        }
        _enviroment.NguoiChoiHanhDong(laBaiDanh);
    }

    public void NguoiChoiChoQua()
    {
        if (!_batDauVongMoi)
        {
            // A null play tells the environment that the human passes.
            _enviroment.NguoiChoiHanhDong(null);
        }
        else
        {
            NotiBoard.FadeText(NgonNguFactory.Instance.KhongDuocChoQua);
        }
    }

    public void BatTatAuto(bool b)
    {
        _enviroment.BatTatAuto(b);
        if (b)
        {
            NotiBoard.FadeText(NgonNguFactory.Instance.FadeText_BatTuDong);
        }
        else
        {
            NotiBoard.FadeText(NgonNguFactory.Instance.FadeText_TatTuDong);
        }
        Manager.Audio.Instance.PlaySoundClick();
    }

    public void MienThuaXu()
    {
        _enviroment.MienThuaXu();
    }

    public void NhanDoiXu()
    {
        _enviroment.NhanDoiXu();
    }

    public void UpdateXu()
    {
        _enviroment.UpdateXu();
    }

    public void TuaTruyenThong()
    {
        _enviroment.TuaTruyenThong();
    }

    public void KetThucTruyenThong()
    {
        _enviroment.KetThucTruyenThong();
    }

    public void PauseToggle()
    {
        _pausing = !_pausing;
        _enviroment.PauseToggle(_pausing);
    }

    public void ChoiLai()
    {
        // A replay needs chips of at least the bet, e.g. 1000 - 1000 = 0 is allowed; otherwise a
        // notice opens the add-chips panel.
        if (ZPlayerPrefs.GetLong("chipPlayer") - ZPlayerPrefs.GetLong("moneyBet") >= 0)
        {
            ScreenFaderSingleton.Instance.FadeAndReloadLevel();
        }
        else
        {
            NotiBoard.OpenNoti(NgonNguFactory.Instance.DontEnoughChip, () =>
            {
                _objManager.OpenThemXu();
            });
        }
    }

    public void BackScene()
    {
        // Leaves for the previous scene only after the player confirms.
        NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.BackToMenu + "?", () =>
        {
            ScreenFaderSingleton.Instance.FadeAndLoadPreviousLevel();
        }, null);
    }

    //================ RECEIVE HANDLER ===============
    private void SetupHandler()
    {
        AdVideoManager.Instance.OnAdRewarded += CapNhatXuNguoiChoi;

        _enviroment.ChiaBaiHandler += ChiaBai;
        _enviroment.ChoNguoiChoiHandler += ChoNguoiChoi;
        _enviroment.NguoiChoiBatDauHandler += NguoiChoiBatDau;
        _enviroment.ThayDoiXuHandler += ThayDoiXu;
        _enviroment.DanhBaiHandler += DanhBai;
        _enviroment.DoiLuotHandler += DoiLuot;
        _enviroment.ChoQuaHandler += ChoQua;
        _enviroment.KetThucHandler += KetThucVanBai;
        _enviroment.ResetVongBaiHandler += ResetVongBai;
        _enviroment.HetBaiTruyenThongHandler += HetBaiTruyenThong;
    }

    private void OnDestroy()
    {
        // Wrapped so that an exception here does not stop the unsubscriptions below.
        try
        {
            AdVideoManager.Instance.OnAdRewarded -= CapNhatXuNguoiChoi;
        }
        catch (Exception)
        {
            // ignored
        }

        _enviroment.ChiaBaiHandler -= ChiaBai;
        _enviroment.ChoNguoiChoiHandler -= ChoNguoiChoi;
        _enviroment.NguoiChoiBatDauHandler -= NguoiChoiBatDau;
        _enviroment.ThayDoiXuHandler -= ThayDoiXu;
        _enviroment.DanhBaiHandler -= DanhBai;
        _enviroment.DoiLuotHandler -= DoiLuot;
        _enviroment.ChoQuaHandler -= ChoQua;
        _enviroment.KetThucHandler -= KetThucVanBai;
        _enviroment.ResetVongBaiHandler -= ResetVongBai;
        _enviroment.HetBaiTruyenThongHandler -= HetBaiTruyenThong;

        // The player records are static, so without this step later changes to them would still
        // call CapNhatAvatar on this destroyed component.
        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            _playerInfos[i].ChangeHandler -= CapNhatAvatar;
        }
    }

}

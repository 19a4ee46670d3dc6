using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BigTwo
{
    /// <summary>
    /// Drives one round for all seats as a coroutine: deal, opening play, turn loop, bomb penalties
    /// and final payout. Player indices run from 0 to SoNguoiChoi - 1 and key every per-player
    /// dictionary.
    /// </summary>
    public class Enviroment
    {
        protected EnviromentType _enviromentType = EnviromentType.Play;

        // Thong tin cua nguoi choi: passport
        protected List<ThongTinNguoiChoi> _thongTinNguoiChoi = new List<ThongTinNguoiChoi>();

        // Bai duoc phat ban dau cua tat ca cac nguoi choi, luu trong bo nho khong bi thay doi trong qua trinh danh
        protected Dictionary<int, List<int>> _danhSachBaiBanDau = new Dictionary<int, List<int>>();

        // Danh sach cac bai hien tai nguoi choi dang co
        protected readonly Dictionary<int, List<int>> _danhSachBaiHienTai = new Dictionary<int, List<int>>();

        // List cac bai bi loai
        protected Dictionary<int, List<int>> _danhSachBaiBiLoai = new Dictionary<int, List<int>>();

        // Danh sach xep hang *
        protected Dictionary<int, int> _danhSachXepHang = new Dictionary<int, int>();

        // Danh sach cac bai theo thu tu ha bai *
        protected List<int> _thuTuHaBai = new List<int>();

        // Danh sach lich su cac bai da danh cua tat ca cac vong choi
        protected List<HitCard> _danhSachBaiDaDanh = new List<HitCard>();

        // Trang thai hien tai
        protected VanBaiState _trangThaiVanBai;

        // Thong so van bai
        protected ThongSoVanBai _thongSoVanBai;

        // Manager vong choi
        protected TurnManager _turnManager;

        // Ds Ai
        protected List<AITheHeMoi> _danhSachAI = new List<AITheHeMoi>();

        // Thu tu xep hang
        protected int _thuTuXepHang = 1;

        // So heo bi chat
        protected int _soHeoBiChat;

        // So heo den bi chat
        protected int _soHeoDenBiChat;

        /// <summary>
        /// Static, so the seat that opens survives across instances and rounds; -1 means the opener
        /// is found from the lowest card, any other value means the previous winner leads freely.
        /// </summary>
        protected static int _nguoiChoiDauTien = -1;

        // Kiểu Ai của các người chơi
        protected List<string> _aiTypes = new List<string>();

        // Kiểu kết thúc 
        protected KetThucType _kieuKetThuc = KetThucType.Null;

        // Số xu thay đổi của từng người chơi
        protected List<long> soXuThayDoi = new List<long>();

        // Số lượt đi
        protected int _turnCount;
        /// <summary>
        /// Delay in seconds between turns; the first play waits twice this long after dealing.
        /// </summary>
        protected float _timeWaitToHit;

        // Bài gần nhất được đánh đi
        protected HitCard _lastCard;

        // Chỉ số vòng chơi
        protected int _roundIndex;

        public List<int> ThuTuHaBai
        {
            get { return _thuTuHaBai; }
        }

        public Dictionary<int, List<int>> DanhSachBaiBiLoai
        {
            get { return _danhSachBaiBiLoai; }
        }

        public ThongSoVanBai GetThongSoVanBai
        {
            get { return _thongSoVanBai; }
        }

        public List<ThongTinNguoiChoi> GetThongTinNguoiChoi
        {
            get { return _thongTinNguoiChoi; }
        }

        public static bool ThanhDebug = Const.ThanhDebug;

        // Khoi tri khoi tao game voi danh sach nguoi choi va thong so game
        protected Enviroment()
        {
            _thongSoVanBai = new ThongSoVanBai();
        }

        /// <summary>
        /// The three lists are kept by reference, not copied; nc and aitype must each hold at least
        /// SoNguoiChoi entries or Init indexes past their end.
        /// </summary>
        protected Enviroment(ThongSoVanBai thongSo, List<ThongTinNguoiChoi> nc, List<string> aitype)
        {
            _thongSoVanBai = thongSo;
            _thongTinNguoiChoi = nc;
            _aiTypes = aitype;
        }

        // Khoi tao va  bat dau van bai
        protected void BatDauVanBai()
        {
            _trangThaiVanBai = VanBaiState.BatDau;
            // Init must run before ChiaBai because dealing appends to the per-player lists and
            // hands each AI its cards, both of which Init creates.
            Init();

            ChiaBai();
        }

        // Khoi tao lan dau
        protected void Init()
        {
            // Gán 1 list rỗng để add bài
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                _danhSachBaiBanDau[i] = new List<int>();
                _danhSachBaiHienTai[i] = new List<int>();
                _danhSachBaiBiLoai[i] = new List<int>();
                // Everyone starts unranked; CheckKetThuc counts these Not entries to decide when
                // the round is over.
                _danhSachXepHang[i] = (int) RankType.Not;
            }

            // Khoi tao Turn manager
            _turnManager = new TurnManager(_thongSoVanBai.SoNguoiChoi, _nguoiChoiDauTien);

            // Khoi tao bai danh cuoi cung
            _lastCard = null;
            // Next finishing position to hand out; it is post-incremented each time a player
            // empties their hand, so a value above First means someone has finished.
            _thuTuXepHang = (int) RankType.First;
            _kieuKetThuc = KetThucType.Null;

            // TinhXu receives the live ranking and hand dictionaries, so it sees later changes
            // without being rebuilt.
            _tinhXu = new TinhXu(_thongSoVanBai, _thongTinNguoiChoi, _danhSachXepHang, _danhSachBaiHienTai);
            _turnCount = 0;

            // Khoi tao list các AI
            _danhSachAI.Clear();
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                // Each AI gets its seat index and this environment; _aiTypes[i] must exist for
                // every seat.
                _danhSachAI.Add(AIFactory.SinhAI(i, _aiTypes[i], _timeWaitToHit, this, null));
            }
        }

        // Chia bai cho nguoi choi
        protected virtual void ChiaBai()
        {
            List<int> cacLaBaiDaXaoTron = XaoBai();

            // Thirteen cards per player, so four players use the whole 52-card deck; with fewer
            // players the tail of the shuffled deck is never dealt.
            int tongSoLa = _thongSoVanBai.SoNguoiChoi * 13;

            int i = 0;

            // Chia ngẫu nhiên
            for (i = 0; i < tongSoLa; i++)
            {
                // Round-robin deal: card i goes to seat i % SoNguoiChoi, so with 4 players seat 0
                // gets indices 0, 4, 8, ... 48.
                _danhSachBaiBanDau[i % _thongSoVanBai.SoNguoiChoi].Add(cacLaBaiDaXaoTron[i]);
                _danhSachBaiHienTai[i % _thongSoVanBai.SoNguoiChoi].Add(cacLaBaiDaXaoTron[i]);
            }

            // Chia bài tự động
            for (i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                // The AI gets a copy so its own edits cannot alter the environment's record of the
                // hand.
                List<int> temp = new List<int>(_danhSachBaiHienTai[i]);
                _danhSachAI[i].TaoVanBaiMoi(temp);
            }
        }

        // Trả về danh sách bài đã xào trộn
        protected List<int> XaoBai()
        {
            List<int> cacLaBai = new List<int>();
            for (int i = 0; i < 52; i++)
            {
                cacLaBai.Add(i);
            }

            // Each position is swapped with a position drawn from the unswapped tail, so every
            // order of the deck is equally likely.
            for (int j = 0; j < 52; j++)
            {
                int randomIndex = UnityEngine.Random.Range(j, 52);
                int swt = cacLaBai[j];
                cacLaBai[j] = cacLaBai[randomIndex];
                cacLaBai[randomIndex] = swt;
            }

            return cacLaBai;
        }

        // Đánh ba rô
        protected virtual void Danh3Ro()
        {
            // Only the very first round, with no carried-over winner, forces the opening play;
            // otherwise the previous winner simply takes the first turn in the loop.
            if (_nguoiChoiDauTien == -1)
            {
                // Tìm người chơi xuất phát
                TimNguoiChoiDauTien();

                // Thiết lập số lượt được đánh khi đến lượt đánh.
                _turnManager.SetCountPlayerInRound(_nguoiChoiDauTien);

                // The opener plays their lowest card, which is why the lowest-card holder was
                // chosen to start.
                HitCard hitCard = _danhSachAI[_nguoiChoiDauTien].DanhLaBaiNhoNhat();

                if (KiemTraBaiHopLe(hitCard))
                {
                    hitCard.SetPlayerHit(_nguoiChoiDauTien);
                    NguoiChoiDanhBai(hitCard);

                    // Every AI is told of the opening play, as of every later one.
                    foreach (var ai in _danhSachAI)
                    {
                        ai.PlayerDanhBai(hitCard);
                    }
                }
                else
                {
                    Debug.LogError("Đánh bài không hợp lệ");
                }

                _turnManager.NextTurn();
                _turnCount++;
            }
        }

        protected HitCard hitCard = null;

        // Luong xu ly viec danh bai
        public virtual IEnumerator DanhBai()
        {
            BatDauVanBai();

            // Extra pause after dealing before the opening play.
            yield return new WaitForSeconds(_timeWaitToHit * 2);

            Danh3Ro();

            hitCard = null;

            while (true)
            {
                // Lượt người chơi hiện tại
                yield return new WaitForSeconds(_timeWaitToHit);

                int luotHienTai = _turnManager.GetCurrentTurn();

                if (ThanhDebug || Const.ForceDebug)
                {
                    Debug.Log(_turnCount + ". Den luot nguoi choi: " + luotHienTai);
                }

                // A null result means the AI passes on the current table card.
                hitCard = _danhSachAI[luotHienTai].SuyNghiDanh(_lastCard);

                if (hitCard == null)
                {
                    NguoiChoiBoQua(luotHienTai);
                }
                else
                {
                    // Thiết lập người chơi đánh bài và kiểm tra
                    hitCard.SetPlayerHit(luotHienTai);
                    hitCard.SetRoundIndex(_roundIndex);

                    if (KiemTraBaiHopLe(hitCard))
                    {
                        NguoiChoiDanhBai(hitCard);
                    }
                    // bài không hợp lệ
                    else
                    {
                        // An illegal play is treated exactly like a pass, so the turn still
                        // advances.
                        NguoiChoiBoQua(luotHienTai);
                    }
                }

                // thông báo toàn bộ bot về lượt đánh của người chơi
                foreach (var ai in _danhSachAI)
                {
                    // Every AI, the player who just acted included, is told of the move; on a pass
                    // hitCard holds the pass record that NguoiChoiBoQua built.
                    ai.PlayerDanhBai(hitCard);
                }

                // Kiểm tra kết thúc ván bài
                if (_thuTuXepHang > 1 && GameRules.CheckKetThuc(_thongSoVanBai.KieuChoi, new Dictionary<int, int>(_danhSachXepHang)))
                {
                    // Ở chế độ truyền thống, xếp hạng cho các người chơi còn lại
                    if (_thongSoVanBai.KieuChoi == KieuChoi.TruyenThong && _thongSoVanBai.SoNguoiChoi > _thuTuXepHang)
                    {
                        // Remaining unranked players are given places in seat order, not by cards
                        // left.
                        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
                        {
                            if (_danhSachXepHang[i] == (int) RankType.Not)
                            {
                                _danhSachXepHang[i] = _thuTuXepHang++;
                            }
                        }
                    }
                    _kieuKetThuc = KetThucType.Thuong;
                    KetThucVanBai();
                    break;
                }

                // Lượt tiếp theo
                _turnManager.NextTurn();

                // Kiểm tra người chơi không đánh lá nào có thể đánh được khi bài đến lượt mình.
                if (_turnManager.NeedReset || (_lastCard != null && _turnManager.GetCurrentTurn() == _lastCard.PlayerHit))
                {
                    // Bomb penalties are settled before the reset, while the history still holds
                    // this trick's round index.
                    KiemTraChatHang();
                    ResetNewRound();
                }

                hitCard = null;
                _turnCount++;
            }
        }

        /// <summary>
        ///  Khởi tạo vòng chơi mới
        /// </summary>
        protected virtual void ResetNewRound()
        {
            _turnManager.ResetNewRound();

            // Bài đánh gần nhất: Nhấn. Khi mới đánh thì bài có giá trị như sau mới đúng quy tắc
            _lastCard = null;

            // Plays are stamped with this index so bomb checks only pair plays from the same
            // trick.
            _roundIndex++;

            if (ThanhDebug) Debug.Log("Reset vong` choi");
        }

        /// <summary>
        ///  Kiem tra bai hop le
        /// </summary>
        protected virtual bool KiemTraBaiHopLe(HitCard hitCard)
        {
            // Nếu bài r hợp lệ
            if (GameRules.KiemTraBaiHopLe(hitCard.ListCard) != (int) PoolType.Wast)
            {
                // With no table card (null) any well-formed hand is accepted.
                if (GameRules.SoSanh(hitCard, _lastCard))
                {
                    return true;
                }
                else
                {
                    Debug.LogError("Bạn cần chọn lá bài lớn hơn");
                }
            }
            else
            {
                Debug.LogError("Bài không đúng định dạng cua nguoi choi: " + hitCard.PlayerHit);
            }

            return false;
        }

        /// <summary>
        ///  Tìm người chơi đánh lá bài nhỏ nhất, hiện đang là lá 3 rô
        /// </summary>
        protected virtual void TimNguoiChoiDauTien()
        {
            // thiet lap ban dau bang gia tri lon nhat cua la 3 co
            int temp = 53;
            // The smallest card number wins; card 0 is the lowest card, so its holder opens.
            // Starting at 53 means any dealt card replaces it.
            foreach (int k in _danhSachBaiHienTai.Keys)
            {
                foreach (int t in _danhSachBaiHienTai[k])
                {
                    // Lá nhỏ nhất
                    if (t < temp)
                    {
                        _nguoiChoiDauTien = k;
                        temp = t;

                        // The chosen opener is also saved to player prefs.
                        ZPlayerPrefs.SetInt("NguoiChoiDauTien", _nguoiChoiDauTien);
                        ZPlayerPrefs.Save();
                    }
                }
            }

            Debug.Log("Nho nhat: " + GameRules.GetName(temp) + " nguoi choi: " + _nguoiChoiDauTien);
        }

        /// <summary>
        /// Nguoi choi bo qua luot
        /// </summary>
        /// <param name="playerIndex">Nguoi choi bo qua</param>
        protected virtual void NguoiChoiBoQua(int playerIndex)
        {
            // Đánh dấu user bỏ qua lượt
            _turnManager.SetFalseRound(playerIndex);

            if (ThanhDebug || Const.ForceDebug)
            {
                Debug.Log(_turnCount + ". Nguoi choi: " + playerIndex + " bo luot.");
            }

            // A pass is stored as a HitCard with an empty card list, so history scans must skip
            // plays with no cards.
            hitCard = new HitCard(-1, playerIndex, _roundIndex, null);
            _danhSachBaiDaDanh.Add(hitCard);
        }

        /// <summary>
        /// Nguoi choi danh bai
        /// </summary>
        /// <param name="hitCard">HitCard Object</param>
        protected virtual void NguoiChoiDanhBai(HitCard hitCard)
        {
            //  Loại bỏ những lá đã đánh khỏi danh sách bài hiện tại
            foreach (int thisCard in hitCard.ListCard)
            {
                // Cards move from the hand into the discard list one by one; a card not in the
                // hand is still added to the discard list.
                _danhSachBaiHienTai[hitCard.PlayerHit].Remove(thisCard);
                _danhSachBaiBiLoai[hitCard.PlayerHit].Add(thisCard);
            }

            if (ThanhDebug || Const.ForceDebug)
            {
                Debug.Log(_turnCount + ". Nguoi choi: " + hitCard.PlayerHit + " danh: " + GameRules.GetName(hitCard));
            }

            // Nếu danh sách bài hiện tại = 0 => đánh hết bài rồi.
            if (_danhSachBaiHienTai[hitCard.PlayerHit].Count <= 0)
            {
                // Người về nhất sẽ đánh trước ở ván sau
                if (_thuTuXepHang == (int) RankType.First)
                {
                    // Only the first player to finish leads the next round, through the static
                    // _nguoiChoiDauTien.
                    _nguoiChoiDauTien = hitCard.PlayerHit;
                    
                    ZPlayerPrefs.SetInt("NguoiChoiDauTien", _nguoiChoiDauTien);
                    ZPlayerPrefs.Save();
                }

                // Thiết lập với người chơi này đánh xong tất cả bài trong tay.
                _turnManager.SetHadWin(hitCard.PlayerHit);

                // Lưu thứ tự bài đã đánh xong.
                _danhSachXepHang[hitCard.PlayerHit] = _thuTuXepHang++;

                // Kiểm tra cóc
                for (int i = 0; i < _danhSachBaiHienTai.Count; i++)
                {
                    // Người chơi này nếu còn >= 13 lá chứng tỏ không cầm bài (cóc)
                    if (_danhSachBaiHienTai[i].Count >= 13)
                    {
                        // Thiết lập kết thúc cho người trả tiền.
                        _danhSachXepHang[i] = (int) RankType.Corc;

                        // Cho phép AI này được đánh khi đến lượt.
                        _turnManager.SetCong(i);
                    }
                }

                if (ThanhDebug || Const.ForceDebug)
                {
                    Debug.Log(_turnCount + ". Nguoi choi: " + hitCard.PlayerHit + " da het bai!");
                }
            }

            // Lưu bài đánh
            _danhSachBaiDaDanh.Add(hitCard);

            // Refesh danh sach bai cua ai
            _danhSachAI[hitCard.PlayerHit].RefreshDanhSachBai(_danhSachBaiBiLoai[hitCard.PlayerHit]);

            // Bài gần nhất được đánh đi là
            _lastCard = hitCard;
        }

        /// <summary>
        ///  Kết thúc game
        /// </summary>
        protected virtual void KetThucVanBai()
        {
            if (ThanhDebug || Const.ForceDebug)
            {
                Debug.Log("Ket thuc game!");
            }

            TinhXu();
            DuoiNguoiChoi();
        }

        /// <summary>
        /// True when each sorted card is exactly one rank (card / 4) above the one before, e.g.
        /// 0,4,8 gives ranks 0,1,2. A pair breaks it, and a list of zero or one card passes.
        /// </summary>
        private bool checkStraight(List<int> danhSachBai)
        {
            int n = danhSachBai.Count;
            List<int> temp = new List<int>(danhSachBai);
            temp.Sort();
            for (int i = 0; i < n - 1; i++)
            {
                if (temp[i + 1] / 4 - temp[i] / 4 != 1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Người chơi ăn trắng
        /// </summary>
        protected bool KiemTraAnTrang()
        {
            bool checkAnTrang = false;
            // Check an trang
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                // Bài của người chơi hiện tại
                List<int> danhSachBai = new List<int>(_danhSachBaiHienTai[i]);

                // Ăn tráng => thiết lập giá trị hòa trên bàn
                if (checkStraight(danhSachBai))
                {
                    checkAnTrang = true;

                    // Người chơi nào ăn trắng => đánh dấu cho kết quả cao nhất.
                    _danhSachXepHang[i] = (int) RankType.StraightFlush;
                }

                // This sits inside the player loop, so once any player has qualified it runs on
                // every later iteration as well, clearing the opener each time.
                if (checkAnTrang)
                {
                    _nguoiChoiDauTien = -1;

                    ZPlayerPrefs.SetInt("NguoiChoiDauTien", _nguoiChoiDauTien);
                    ZPlayerPrefs.Save();
                }
            }

            if (checkAnTrang)
            {
                for (int j = 0; j < _thongSoVanBai.SoNguoiChoi; j++)
                {
                    // Những người chơi không ăn trắng
                    if (_danhSachXepHang[j] < 51)
                    {
                        _danhSachXepHang[j] = (int) RankType.Bug;
                    }
                }
            }

            return checkAnTrang;
        }

        protected TinhXu _tinhXu = null;

        /// <summary>
        ///  Kiểm tra các lá Có thể chặt hàng sau khi 1 người có lá bom cuối cùng
        /// </summary>
        protected virtual bool KiemTraChatHang()
        {
            int chatHangPlayerIndex = -1;
            int chatDuocPlayerIndex = -1;
            int soHeoTim = 0;
            int soHeoDen = 0;
            List<HitCard> khongDem = new List<HitCard>();

            // Walks history backwards to the last real play; the loop stops at i > 0, so entry 0
            // is never treated as the bomb. If that last play is not a bomb, the method returns at
            // once.
            for (int i = _danhSachBaiDaDanh.Count - 1; i > 0; i--)
            {
                if (_danhSachBaiDaDanh[i] != null && _danhSachBaiDaDanh[i].ListCard.Count > 0)
                {
                    // bài đã đánh có bom cuối cùng (tứ quý, thùng phá sảnh)
                    if (_danhSachBaiDaDanh[i].Type >= (int) CardType.TuQuy)
                    {
                        chatHangPlayerIndex = _danhSachBaiDaDanh[i].PlayerHit;
                        // add 1 lần bài bom
                        khongDem.Add(_danhSachBaiDaDanh[i]);

                        // bắt đầu bài gần nhất
                        for (int j = i - 1; j >= 0; j--)
                        {
                            // giá trị != null để bỏ qua lượt chơi của các người chơi
                            if (_danhSachBaiDaDanh[j] != null && _danhSachBaiDaDanh[j].ListCard.Count > 0)
                            {
                                // phải là bài hàng và chưa kết thúc
                                if (GameRules.KiemTraHang(_danhSachBaiDaDanh[j])
                                    && _turnManager.GetHadWin(_danhSachBaiDaDanh[j].PlayerHit) == false
                                    && GameRules.SoSanh(_danhSachBaiDaDanh[i], _danhSachBaiDaDanh[j])
                                    && _danhSachBaiDaDanh[i].RoundIndex == _danhSachBaiDaDanh[j].RoundIndex)
                                {
                                    // nếu là lần đầu tiên người sở hữu bài bị chặt
                                    if (chatDuocPlayerIndex == -1)
                                    {
                                        // Người chơi bị chặt hàng
                                        chatDuocPlayerIndex = _danhSachBaiDaDanh[j].PlayerHit;
                                    }

                                    // gửi các bài hàng vào 1 temporary array để tí nữa tính xu chặt heo
                                    khongDem.Add(_danhSachBaiDaDanh[j]);

                                    // nếu người chặt là người chơi đầu tiên
                                    if (chatHangPlayerIndex == 0)
                                    {
                                        // duyệt hết các lá hàng vừa chơi
                                        foreach (var hien in _danhSachBaiDaDanh[j].ListCard)
                                        {
                                            // nếu là heo (từ 48-49-50-51)
                                            if (hien > 47)
                                            {
                                                // tăng số heo bị chặt
                                                soHeoTim++;
                                                // nếu là lá heo đen
                                                if (hien <= 49)
                                                {
                                                    // tính số heo đen
                                                    soHeoDen++;
                                                }
                                            }
                                        }
                                    }
                                }
                                // nếu là bài hàng nhưng đã có ng chiến thắng
                                // hoặc bài hàng ko chặt được
                                // hoặc bài hàng phải là cùng vòng chơi
                                else
                                {
                                    break;
                                }
                            }
                        }

                        break;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // nếu không có người chơi bị chặt
            // hoặc có người chơi bị chặt nhưng cũng là người duy nhất sở hữu bài bom này vì có thể bỏ qua lượt
            // hoặc chỉ có 1 lá vì nếu nó đã chặt thì sẽ vừa có bài chặt và bị chặt
            if (chatDuocPlayerIndex == -1 || chatDuocPlayerIndex == chatHangPlayerIndex || khongDem.Count <= 1)
            {
                return false;
            }

            // cộng số heo bị chặt
            _soHeoBiChat += soHeoTim;
            _soHeoDenBiChat += soHeoDen;

            // reset lại số xu thay đổi
            soXuThayDoi = new List<long>();
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                soXuThayDoi.Add(0);
            }

            // remove chính nó 
            khongDem.RemoveAt(0);

            long soXuPlayerBiChat = _thongTinNguoiChoi[chatHangPlayerIndex].SoXu;
            long soXuPlayerChat = _tinhXu.TinhXuHeoThoi(khongDem, chatDuocPlayerIndex);

            // so sánh số xu cược với số dư tương ứng
            // nếu cược lớn hơn số dư thì chỉ đc chặt tối đa số dư
            // vd: p1 có 60.000 p2 có 100.000, p1 heo đen cược 75.000, P2 heo bích cược 50.000
            // p1 trừ 60.000, p2 đc chặt tối đa 60.000
            if (-soXuPlayerChat > soXuPlayerBiChat)
            {
                soXuPlayerChat = -soXuPlayerBiChat;
            }

            // thực hiện giảm xu của chặt hàng
            soXuThayDoi[chatDuocPlayerIndex] = soXuPlayerChat;
            soXuThayDoi[chatHangPlayerIndex] = -soXuPlayerChat;

            // trả lại số xu cho 2 player
            _thongTinNguoiChoi[chatHangPlayerIndex].ThemXu(soXuThayDoi[chatHangPlayerIndex]);
            _thongTinNguoiChoi[chatDuocPlayerIndex].ThemXu(soXuThayDoi[chatDuocPlayerIndex]);

            return true;
        }

        /// <summary>
        ///  Tinh xu
        /// </summary>
        protected virtual void TinhXu()
        {
            // Any other ending type leaves soXuThayDoi as it was, so whatever was last stored
            // there is paid out again.
            switch (_kieuKetThuc)
            {
                case KetThucType.Thuong:
                {
                    soXuThayDoi = _tinhXu.TinhXuFinish();
                    break;
                }
                case KetThucType.AnTrang:
                {
                    soXuThayDoi = _tinhXu.TinhXuAnTrang();
                    break;
                }
            }

            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                _thongTinNguoiChoi[i].ThemXu(soXuThayDoi[i]);
            }
        }

        protected virtual void DuoiNguoiChoi()
        {
            for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
            {
                if (_thongTinNguoiChoi[i].SoXu <= 0)
                {
                    // Thong bao.
                    Debug.Log("Nguoi choi " + i + " het tien, out game !!");
                }
            }
        }

        /// <summary>
        ///  Tra ve danh sach nhung la co the bi danh
        /// </summary>
        protected List<int> GetDanhSachBaiCoTheDanh(int indexPlayer)
        {
            return new List<int>(_danhSachBaiHienTai[indexPlayer]);
        }
    }
}

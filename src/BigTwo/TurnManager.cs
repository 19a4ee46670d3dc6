/*
 * Tracks whose turn it is during play. _vaoVong marks seats still taking part in the current round
 * and _hadWin marks seats that have finished the game. NextTurn passes the turn to the next seat
 * after the current one that is in the round and unfinished; when there is none, NeedReset stays
 * true, and ResetNewRound then picks who leads and lets every unfinished seat back in. SetHadWin
 * records the latest finisher, which ResetNewRound uses to pick the next leader when needed.
 * _roundCount counts the turns each seat has taken in the current round.
 */
using System.Collections.Generic;

namespace BigTwo
{
    public class TurnManager
    {
        private int _soNguoiChoi;
        private int _nguoiChoiDauTien;

        public static TurnManager Instance = new TurnManager();

        // Khai bao danh sach nguoi choi dau vao: Mac dinh neu nguoi choi chon roi => NextTurn()
        private bool[] _vaoVong;
        private bool[] _hadWin;

        private bool _huongSai;

        // Khai bao danh sach nguoi choi thang vong xac dinh player tiep theo trong vong.
        private int _lastWinPlayer = -2;

        private bool _needReset = true;

        private int _currentTurn = -1;

        /// <summary>
        /// Seat index mapped to the number of turns that seat has taken in this round.
        /// </summary>
        private Dictionary<int, int> _roundCount = new Dictionary<int, int>();

        public TurnManager()
        {
            _soNguoiChoi = 4;
            _nguoiChoiDauTien = 0;
            _currentTurn = _nguoiChoiDauTien;
        }

        public TurnManager(int soNguoiChoi, int nguoiChoiDauTien)
        {
            _soNguoiChoi = soNguoiChoi;
            _nguoiChoiDauTien = nguoiChoiDauTien;
            _currentTurn = nguoiChoiDauTien;

            _vaoVong = new bool[_soNguoiChoi];
            _hadWin = new bool[_soNguoiChoi];

            Init();
        }

        /// <summary>
        /// Needs the arrays made by the two-argument constructor. It puts every seat back in the
        /// round, clears all finishes, and zeroes the counts.
        /// </summary>
        public void Init()
        {
            _needReset = false;

            for (int i = 0; i < _soNguoiChoi; i++)
            {
                _vaoVong[i] = true;
                _hadWin[i] = false;

                _roundCount[i] = 0;
            }
        }

        public void ResetNewRound()
        {
            _needReset = false;

            int playerWinRound = -1;

            for (int i = 0; i < _soNguoiChoi; i++)
            {
                // The first choice is the lowest-indexed seat that is still in the round and
                // unfinished.
                if (_vaoVong[i] && !_hadWin[i])
                {
                    playerWinRound = i;
                    break;
                }
            }

            // If no player has a turn, or no one is left in the round, the next holder of the lead
            // is found by going round from the last finisher. With _lastWinPlayer at -2 this
            // starts from index -1, the last seat; the loop bound adds two seat counts so that it
            // still covers every seat.
            if (_huongSai || playerWinRound == -1)
            {
                for (int i = _lastWinPlayer + 1; i < _lastWinPlayer + _soNguoiChoi + _soNguoiChoi; i++)
                {
                    int index = (i + _soNguoiChoi) % _soNguoiChoi;
                    if (!_hadWin[index])
                    {
                        playerWinRound = index;
                        break;
                    }
                }
                UnityEngine.Debug.Log("Huong sai!");
            }
            else
            {
                UnityEngine.Debug.Log("Con duy nhat 1 nguoi!");
            }

            UnityEngine.Debug.Log("[TurnManager] Reset new round playerWinRound: " + playerWinRound);

            _currentTurn = playerWinRound;

            // Unfinished seats join the new round and finished ones stay out. The counts restart,
            // and the leader's count becomes 1.
            for (int i = 0; i < _soNguoiChoi; i++)
            {
                if (!_hadWin[i])
                {
                    _vaoVong[i] = true;
                }
                else
                {
                    _vaoVong[i] = false;
                }

                _roundCount[i] = 0;
            }

            _roundCount[GetCurrentTurn()]++;

            // Cleared so that only a finish recorded after this reset steers the next search.
            _lastWinPlayer = -2;

            UnityEngine.Debug.Log("Round Histore: " + GetCurrentTurn());
        }

        public void SetFalseRound(int playerIndex)
        {
            _vaoVong[playerIndex] = false;
        }

        public void NextTurn()
        {
            // Assumes a reset is needed. Only finding a next seat in the default case clears this.
            _needReset = true;
            _huongSai = false;

            // Xac dinh player_vaoVong tiep theo
            int playerEnter = _currentTurn;
            int soNguoiChoi = 0;
            int playerWithTurnEnterIndex = 0;

            for (int i = 0; i < _soNguoiChoi; i++)
            {
                UnityEngine.Debug.Log(string.Format("Hit round : vao vong {0}:{1}", _vaoVong[i], _roundCount[i]));

                if (_vaoVong[i])
                {
                    playerWithTurnEnterIndex = i;
                    soNguoiChoi++;
                }
            }

            switch (soNguoiChoi)
            {
                case 0:
                    _huongSai = true;
                    break;

                // With one seat left in the round, the turn goes to it if it hasn't finished.
                // NeedReset still stays true and its count isn't increased, so the round is reset.
                // If that seat has finished, _huongSai sends ResetNewRound to search from the last
                // finisher.
                case 1:
                    if (_hadWin[playerWithTurnEnterIndex])
                    {
                        // HuongSai
                        _huongSai = true;
                    }
                    else
                    {
                        _currentTurn = playerWithTurnEnterIndex;
                    }

                    break;
                default:
                    // Walks forward from the current seat, wrapping around, for at most one full
                    // lap.
                    for (int i = 0; i < _soNguoiChoi; i++)
                    {
                        playerEnter = (playerEnter + 1) % _soNguoiChoi;

                        if (_vaoVong[playerEnter] && !_hadWin[playerEnter])
                        {
                            _needReset = false;
                            _currentTurn = playerEnter;
                            break;
                        }
                    }
                    break;
            }

            if (!_needReset)
            {
                _roundCount[GetCurrentTurn()]++;
            }

            UnityEngine.Debug.Log("Round Histore: " + GetCurrentTurn());

            // When two or fewer seats were in the round, finished seats are taken out of it.
            if (soNguoiChoi <= 2)
            {
                UnityEngine.Debug.Log("_lastWinPlayer == _currentTurn");

                for (int i = 0; i < _soNguoiChoi; i++)
                {
                    if (_hadWin[i])
                    {
                        _vaoVong[i] = false;
                    }
                }
            }
        }

        /// <summary>
        /// Puts seat n back in the round, gives it the turn, and counts that turn.
        /// </summary>
        public void SetCountPlayerInRound(int n)
        {
            _vaoVong[n] = true;
            _currentTurn = n;

            _roundCount[GetCurrentTurn()]++;

            UnityEngine.Debug.Log("Round Histore: " + GetCurrentTurn());
        }

        public void ResetVaoVong()
        {
            for (int i = 0; i < _soNguoiChoi; i++)
            {
                _vaoVong[i] = true;
            }
        }

        public bool GetHadWin(int index)
        {
            // Out-of-range indexes report as finished.
            if (index < 0 || index >= _hadWin.Length)
            {
                return true;
            }

            return _hadWin[index];
        }

        public int GetCurrentTurn()
        {
            return _currentTurn;
        }

        public int GetSoNguoiChoiConDanh
        {
            get
            {
                int soNguoiChoi = 0;

                // Counts the seats that have not finished.
                foreach (var t in _hadWin)
                {
                    if (!t)
                    {
                        soNguoiChoi++;
                    }
                }

                return soNguoiChoi;
            }
        }

        public void SetHadWin(int playerIndex)
        {
            _hadWin[playerIndex] = true;
            // Also makes this seat the starting point for ResetNewRound's search for the next
            // leader.
            _lastWinPlayer = playerIndex;
        }

        public void SetCong(int playerIndex)
        {
            // Marks the seat finished without changing _lastWinPlayer, unlike SetHadWin.
            _hadWin[playerIndex] = true;
        }

        public bool NeedReset => _needReset;
    }
}

/*
 * Runs repeated card games between AI types in an EnviromentTest and logs chip results. Awake
 * creates four players and an environment, then kieuThiDau selects the mode. One mode plays
 * SoVan_DinhDanh games with the fixed line-up _aiTypes. The other plays SoVan_AllRandom games,
 * each with a random line-up, and adds up each AI type's net chips. Each game is the coroutine
 * DanhBai, awaited with yield return StartCoroutine, so games run one after another. The same
 * _playerInfos list is given to the environment and read afterwards for SoXu.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Config;
using UnityEngine;

public class Test : MonoBehaviour
{
    private EnviromentTest _enviroment;
    public BigTwo.KieuChoi kieuChoi;
    public KieuThiDau kieuThiDau;

    private List<ThongTinNguoiChoi> _playerInfos = new List<ThongTinNguoiChoi>();
    /// <summary>
    /// Indexed by seat; "dollar" appears twice, so the fixed mode seats two players of that type.
    /// </summary>
    private string[] _aiTypes = new string[] { "franc", "dollar", "dollar", "dong" };
    private string[] _listAllAI = new string[] { "franc", "dollar", "dong" };
    /// <summary>
    /// SortedDictionary keeps the keys in name order. The final ranking sorts by value separately.
    /// </summary>
    private SortedDictionary<string, long> _listAIXu = new SortedDictionary<string, long>();
    private SortedDictionary<string, int> _soLanThiDauCuaAI = new SortedDictionary<string, int>();
    /// <summary>
    /// Replaced in Awake with the inspector's kieuChoi. Level is 0 in both, so the player draw that
    /// runs first sees the same level.
    /// </summary>
    private ThongSoVanBai _thongSoVanBai = new ThongSoVanBai(4, 10, 0, BigTwo.KieuChoi.DemLa);

    public int SoVan_DinhDanh = 100;
    public int SoVan_AllRandom = 100;
    public long SoTienKhoiTao = 100000;

    public enum KieuThiDau
    {
        Random = 0,
        XacDinh = 1,
    }

    private void Awake()
    {
        KhoiTaoNguoiChoiTest();
        // Four players, bet 10, level 0.
        _thongSoVanBai = new ThongSoVanBai(4, 10, 0, kieuChoi);
        _enviroment = new EnviromentTest(_thongSoVanBai, _playerInfos, new List<string>(_aiTypes));
        switch (kieuThiDau)
        {
            case KieuThiDau.Random:
                StartCoroutine(ThiDauAll_Random(SoVan_AllRandom));
                break;
            case KieuThiDau.XacDinh:
                StartCoroutine(ThiDau(SoVan_DinhDanh));
                break;
        }
    }

    private IEnumerator ThiDauAll_Random(int soVan)
    {
        foreach (string ai in _listAllAI)
        {
            _listAIXu[ai] = 0;
            _soLanThiDauCuaAI[ai] = 0;
        }

        for (int i = 0; i < soVan; i++)
        {
            string[] listAi = new string[4];
            List<string> pool = new List<string>(_listAllAI);
            // Draws with replacement because the pool never shrinks, so one line-up can hold four
            // "dong". _soLanThiDauCuaAI therefore counts seats, not games.
            for (int j = 0; j < 4; j++)
            {
                int index = UnityEngine.Random.Range(0, pool.Count);
                listAi[j] = pool[index];
                _soLanThiDauCuaAI[listAi[j]]++;
            }

            // Resets every seat to SoTienKhoiTao before each game. The list already holds four
            // entries, so its elements are replaced in place.
            KhoiTaoNguoiChoiTest();
            _enviroment = new EnviromentTest(_thongSoVanBai, _playerInfos, new List<string>(listAi));
            yield return StartCoroutine(_enviroment.DanhBai());

            for (int k = 0; k < 4; k++)
            {
                // Net result per seat: for example, a seat that ends at 100250 from 100000 adds
                // 250 to its AI type.
                _listAIXu[listAi[k]] += _playerInfos[k].SoXu - SoTienKhoiTao;
            }

            Debug.Log(i + ". Xong!");
        }

        int rank = 0;
        // Ascending sort reversed, so the highest net total is printed first as rank 1.
        foreach (KeyValuePair<string, long> result in _listAIXu.OrderBy(x => x.Value).Reverse())
        {
            Debug.Log("[" + (++rank) + "] " + result.Key + " - Result: " + result.Value + " - So Lan Choi: " + _soLanThiDauCuaAI[result.Key]);
        }
    }

    /// <summary>
    /// Reuses the same environment and players, so chips carry over between games and the logs show
    /// running balances.
    /// </summary>
    private IEnumerator ThiDau(int soVan)
    {
        for (int i = 0; i < soVan; i++)
        {
            yield return StartCoroutine(_enviroment.DanhBai());
            Debug.Log(i + ". Xong!");
            for (int j = 0; j < _thongSoVanBai.SoNguoiChoi; j++)
            {
                // Reads _aiTypes by seat, so it assumes SoNguoiChoi is at most 4.
                Debug.Log(i + ". So xu nguoi choi: " + j + ":" + _aiTypes[j] + " la: " + _playerInfos[j].SoXu);
            }
        }
    }

    /// <summary>
    /// Draws four distinct name indices in [Level*9, Level*9+9), because Random.Range excludes its
    /// int maximum. At level 0 that range is 0..8. Each do-while redraws until the new index
    /// differs from the earlier ones.
    /// </summary>
    private void KhoiTaoNguoiChoiTest()
    {
        int[] names = new int[4];
        names[0] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
        do
        {
            names[1] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
        } while (names[0] == names[1]);
        do
        {
            names[2] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
        } while (names[2] == names[1] || names[2] == names[0]);
        do
        {
            names[3] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
        } while (names[3] == names[1] || names[3] == names[2] || names[3] == names[0]);

        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            // Indices past the end of Names.TiengViet are redrawn from its last nine entries.
            if (names[i] >= Names.TiengViet.Length)
            {
                names[i] = UnityEngine.Random.Range(Names.TiengViet.Length - 9, Names.TiengViet.Length);
            }

            ThongTinNguoiChoi player = new ThongTinNguoiChoi(SoTienKhoiTao, Names.TiengViet[names[i]], names[i]);
            // Once the list has one entry per seat, entries are overwritten rather than appended,
            // so repeated calls keep its size fixed.
            if (_playerInfos.Count == _thongSoVanBai.SoNguoiChoi)
            {
                _playerInfos[i] = player;
            }
            else
            {
                _playerInfos.Add(player);
            }
        }
    }

    /// <summary>
    /// Seat 0 comes from the saved profile in ZPlayerPrefs. Seats 1 to 3 get distinct level-range
    /// names and random money for the level.
    /// </summary>
    private void KhoiTaoNguoiChoiReal()
    {
        _playerInfos.Add(new ThongTinNguoiChoi(ZPlayerPrefs.GetLong("chipPlayer"), ZPlayerPrefs.GetString("playerName"), ZPlayerPrefs.GetInt("nameAvatar")));
        int[] names = new int[4];
        names[1] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
        do
        {
            names[2] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
        } while (names[2] == names[1]);
        do
        {
            names[3] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
        } while (names[3] == names[1] || names[3] == names[2]);

        for (int i = 1; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            if (names[i] >= Names.TiengViet.Length)
            {
                names[i] = UnityEngine.Random.Range(Names.TiengViet.Length - 9, Names.TiengViet.Length);
            }

            _playerInfos.Add(new ThongTinNguoiChoi(LevelManager.RandomMoneyAtLevel(_thongSoVanBai.Level), Names.TiengViet[names[i]], names[i]));
        }
    }
}

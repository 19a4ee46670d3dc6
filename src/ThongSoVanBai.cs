/*
 * Holds the settings for one game: player count, bet, level and play mode, set only through the
 * constructors. The parameterless constructor keeps the defaults: 4 players, bet 100, level 0 and
 * TruyenThong.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ThongSoVanBai
{
    private int _level = default;
    private int _soNguoiChoi = 4;
    private long _soTienCuoc = 100;
    private BigTwo.KieuChoi _kieuChoi = BigTwo.KieuChoi.TruyenThong;

    public ThongSoVanBai(){}

    public ThongSoVanBai(int sn, long st, int lv, BigTwo.KieuChoi kc)
    {
        _soNguoiChoi = sn;
        _soTienCuoc = st;
        _level = lv;
        _kieuChoi = kc;
    }
    public int SoNguoiChoi
    {
        get { return _soNguoiChoi;}
    }

    public long SoTienCuoc
    {
        get { return _soTienCuoc; }
    }

    public int Level
    {
        get { return _level; }
    }

    public BigTwo.KieuChoi KieuChoi
    {
        get { return _kieuChoi;}
    }
}

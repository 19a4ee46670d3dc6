/*
 * Holds shared tuning values for the card game: deal and animation timings, AI delays, card
 * scales, the number of games before a review prompt, UI tint colours and the culture used to
 * format coin amounts. The fields are static and mutable rather than const, so other code can
 * change them at run time. Several use obscured wrapper types that are assigned from plain
 * literals through implicit conversion.
 */
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
public static class Const {
    public const bool PlayGamesDebugLogsEnabled = false;
    public static ObscuredBool ThanhDebug = false;
    public static ObscuredBool ForceDebug = false;
    public static ObscuredBool SyvazaDebug = false;

    public static ObscuredFloat UpDownLaBai = 0.3f;
    public static ObscuredFloat TimeUpDownLaBai = 0.1f;
    public static ObscuredFloat ThoiGianPhatBai = 0.3f;

    public static ObscuredFloat TimeChangeXu = 4f;

    /// <summary>
    /// Written as 3f / 70 so the division is done in float (about 0.043); plain 3 / 70 would be
    /// integer division and give 0.
    /// </summary>
    public static ObscuredFloat ThoiGianChiaBai = 3f / 70;

    public static ObscuredFloat ThoiGianSaveGame = 2;

    public static ObscuredFloat ThoiGianPhanUng = 1f;

    public static float ThoiGianChoAI = 1.4f;
    public static ObscuredFloat ThoiGianTuaAI = 0.5f;

    public static float HienThiBai_X = 1.15f;

    public static float ScaleSizeLaBai = 2.7f;
    public static float ScaleSizeLaBai_DaDanh = 2.2f;
    /// <summary>
    /// ExitGame shows the rate prompt once games played reach this count (&gt;= 30).
    /// </summary>
    public static int SoVanBaiChoiDeReview = 30;

    public static Color BoiDenLaBai_Nhat = new Color32(210, 210, 210, 255);

    public static Color BoiDenLaBai_Dam = new Color32(100, 100, 100, 255);

    public static Color MauTrongSuot = new Color32(255, 255, 255, 0);
    public static Color MauDoXepHang = new Color32(255, 81, 84, 255);
    public static Color MauXamXepHang = new Color32(210, 210, 210, 170);

    /// <summary>
    /// The de-DE culture groups thousands with '.' and uses ',' for decimals, so 1234567 with
    /// format "N0" prints as "1.234.567".
    /// </summary>
    public static CultureInfo CultureXu = CultureInfo.CreateSpecificCulture("de-DE");
}

/*
 * Fourteen action kinds as an enum, valued zero through thirteen in declared order.
 */
namespace CaldeLix
{
    public enum ActionType
    {
        ChatHang,
        ChatHangDe,
        ChatBaiDe,
        DotCong,
        AnTrang,
        ThoiHang,
        TaoCoHang,
        NanQua,
        VoDoi,
        ChoQua,
        BaBichDanhTruoc,
        NhatDanhTruoc,
        KinhNgac,
        Thang
    }
}

/// <summary>
/// A hit's Type. BigTwo code uses the English names, CaldeLix.Voice the Vietnamese ones; names
/// for the same hand share a value.
/// </summary>
public enum CardType
{
    MotBai = 1,
    DoiNho = 2,
    BaLa = 3,
    Quarter = 4,
    Tu = 4,
    Straight = 5,
    Sanh = 5,
    Flush = 6,
    Thung = 6,
    CaiLung = 7,
    TuQuy = 8,
    StradghtFlush = 9,
    ThungPhaSanh = 9,
    AnTrang = 14
}

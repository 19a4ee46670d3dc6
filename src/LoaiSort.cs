/// <summary>
/// Two-valued enum; TangDan is zero and so is the default.
/// </summary>
public enum LoaiSort
{
    TangDan,
    Phom

};

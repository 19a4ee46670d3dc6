/// <summary>
/// Hand kinds that Check.checkValid returns.
/// </summary>
public enum KieuBai
{
    KHONGHOP = 0,
    THU = 2,
    BA = 3,
    TU = 4
}

/// <summary>
/// Six medal kinds, valued 0 to 5 in declared order.
/// </summary>
public enum MedalType
{
    ConBacHangBet,
    ConBacHangBa,
    ConBacHangNhi,
    ConBacHangNhat,
    BacDauBoiTinhHangNhi,
    BacDauBoiTinhHangNhat
}

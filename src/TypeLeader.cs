/// <summary>
/// Two enums valued from zero in declared order; the trailing comma in TypePromoteVideo is legal
/// C#.
/// </summary>
public enum TypeLeader  {
	MyRank,
    Top
};
public enum TypePromoteVideo
{
    DoubleBet,
    DoubleWin,
    DecreaseLose,
    MakeMoney,
};

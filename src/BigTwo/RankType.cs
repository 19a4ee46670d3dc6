namespace BigTwo
{
    /// <summary>
    /// A seat's rank: First, then 2 and 3; Not is fourth or not finished, Corc scooped, Bug lost to
    /// an instant win, StraightFlush the dragon instant win.
    /// </summary>
    public enum RankType
    {
        First = 1,
        Not = 4,
        Corc = 5,
        Bug = 6,
        StraightFlush = 52
    }
}

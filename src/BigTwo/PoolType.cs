namespace BigTwo
{
    /// <summary>
    /// Wast is not a hand; types above NotPass (four of a kind and up) beat lower types.
    /// </summary>
    public enum PoolType
    {
        Wast = 0,
        NotPass = 3
    }
}

namespace GameMain
{
    /// <summary>
    /// The two control schemes of the boss battle.
    /// </summary>
    public enum PlayType
    {
        One,
        Two,
    }
}

namespace GameMain
{
    /// <summary>
    /// Carried by BossBattleStatusEvent: the battle starts or ends.
    /// </summary>
    public enum BossBattleStatus
    {
        Start,
        End,
    }
}

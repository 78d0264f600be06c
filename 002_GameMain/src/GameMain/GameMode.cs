namespace GameMain
{
    /// <summary>
    /// Modes of the framework's demo game; SurvivalGame is the only one.
    /// </summary>
    public enum GameMode : byte
    {
        Survival,
    }
}

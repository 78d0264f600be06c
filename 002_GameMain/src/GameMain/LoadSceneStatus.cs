namespace GameMain
{
    /// <summary>
    /// Carried by LoadBossSceneEventSets: a boss scene begins to load, or has loaded.
    /// </summary>
    public enum LoadSceneStatus
    {
        BeginLoad,
        LoadFinished,
    }
}

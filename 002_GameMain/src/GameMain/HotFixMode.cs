namespace GameMain
{
    /// <summary>
    /// Debug loads the hot-fix assembly with its symbols; Release loads the assembly only.
    /// </summary>
    public enum HotFixMode
    {
        Debug,
        Release,
    }
}

// Stand-in for GameFramework's GameFrameworkAction delegates.
namespace GameFramework
{
    /// <summary>
    /// A callback taking one argument (the hot-fix layer converts its delegates to this type).
    /// </summary>
    public delegate void GameFrameworkAction<in T>(T obj);
}

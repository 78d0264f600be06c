// Stand-in for GameFramework's IUIGroupHelper (GameFramework.UI).
namespace GameFramework.UI
{
    /// <summary>
    /// The engine side of a UI group: puts the group at a drawing depth.
    /// </summary>
    public interface IUIGroupHelper
    {
    }
}

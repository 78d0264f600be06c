// Stand-in for GameFramework namespaces that the sources import without naming any of their types
// (GameFramework.Localization, GameFramework.Network, GameFramework.Download): a namespace only
// exists in an assembly through a type, so each holds one internal marker.
namespace GameFramework.Localization
{
    internal static class LocalizationNamespace
    {
    }
}

namespace GameFramework.Network
{
    internal static class NetworkNamespace
    {
    }
}

namespace GameFramework.Download
{
    internal static class DownloadNamespace
    {
    }
}

// Stand-in for the UnityEngine.Networking namespace, which the sources import without naming any of its types:
// a namespace only exists in an assembly through a type, so it holds one internal marker.
namespace UnityEngine.Networking
{
    internal static class NetworkingNamespace
    {
    }
}

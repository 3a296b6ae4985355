// Stand-in for Unity's UnityEngine.Rendering.UI namespace (not available here): src/Buff.cs names it in a using line only.
namespace UnityEngine.Rendering.UI
{
    internal static class NamespaceMarker
    {
    }
}

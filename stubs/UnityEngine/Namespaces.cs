// Stand-in for Unity modules that the scripts only name in a `using`: each namespace needs one type to
// exist in this assembly, and nothing of them is called.
namespace UnityEngine.SceneManagement
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.Rendering
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.Playables
{
    internal static class NamespaceMarker { }
}

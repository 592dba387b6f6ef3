// Stands in for the Unity engine and the third-party Unity packages whose namespaces the project's
// code names only in `using` lines (no type from them is used). A namespace exists in a compiled
// library only through a type, so each holds one internal marker.
namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.Profiling { internal static class NamespaceMarker { } }
namespace UnityEngine.Purchasing { internal static class NamespaceMarker { } }
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Options { internal static class NamespaceMarker { } }
namespace UIWidgets { internal static class NamespaceMarker { } }

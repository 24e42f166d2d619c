// Stand-in for DevExpress (not served here): namespaces that src/ imports by `using` only. Written from the calls in
// src/, built on WinForms.
namespace DevExpress.Utils.Drawing { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Localization { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Serializing.Helpers { internal static class NamespaceMarker { } }

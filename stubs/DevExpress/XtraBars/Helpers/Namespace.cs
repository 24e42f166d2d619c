// Stand-in for DevExpress (not served here): the DevExpress.XtraBars.Helpers namespace, imported by `using` only.
// Written from the calls in src/, built on WinForms.
namespace DevExpress.XtraBars.Helpers { internal static class NamespaceMarker { } }

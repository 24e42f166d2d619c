// Stand-in for DevExpress (not served here): the DevExpress.XtraLayout namespace, imported by `using` only. Written from
// the calls in src/, built on WinForms.
namespace DevExpress.XtraLayout { internal static class NamespaceMarker { } }

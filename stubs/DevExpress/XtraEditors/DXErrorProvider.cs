// Stand-in for DevExpress (not served here): the DevExpress.XtraEditors.DXErrorProvider namespace, which the files
// import without using any of its types. Written from the calls in src/, built on WinForms.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    internal static class NamespaceMarker { }
}

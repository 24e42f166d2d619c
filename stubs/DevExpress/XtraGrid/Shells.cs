// Stand-in for DevExpress (not served here): namespaces of the grid that the files import without using a type. Written from the calls in src/, built on WinForms.
namespace DevExpress.XtraGrid.Views.Layout { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Menu { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Repository { internal static class NamespaceHolder { } }

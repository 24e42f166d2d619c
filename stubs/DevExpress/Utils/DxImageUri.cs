// Stand-in for DevExpress (not served here): DxImageUri, the name of a built-in image an item asks for. The name is kept;
// no image library is shipped, so it resolves to no image. Written from the calls in src/, built on WinForms.
namespace DevExpress.Utils
{
    public partial class DxImageUri
    {
        public string Uri { get; set; } = "";

        public override string ToString() => Uri ?? "";
    }
}

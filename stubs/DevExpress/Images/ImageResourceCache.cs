// Stand-in for DevExpress (not served here): ImageResourceCache, the built-in image library. No images are shipped here:
// every look-up gives null, so callers keep their own fallbacks. Written from the calls in src/, built on WinForms.
using System.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.Images
{
    public partial class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();

        public Image GetImage(string id) => null;

        public SvgImage GetSvgImage(string id) => null;
    }
}

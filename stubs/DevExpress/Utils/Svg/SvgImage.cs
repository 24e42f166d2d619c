// Stand-in for DevExpress (not served here): SvgImage (keeps the SVG text) and SvgBitmap (renders a blank bitmap of the
// asked size; no SVG drawing). Written from the calls in src/, built on WinForms.
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace DevExpress.Utils.Svg
{
    [Serializable]
    public partial class SvgImage
    {
        public SvgImage() { }

        public SvgImage(string svgText) { SvgText = svgText ?? ""; }

        /// <summary>The SVG markup this image was read from ("" when none).</summary>
        public string SvgText { get; } = "";

        public static SvgImage FromStream(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, leaveOpen: true))
                return new SvgImage(reader.ReadToEnd());
        }
    }

    public partial class SvgBitmap
    {
        private readonly SvgImage image;

        public SvgBitmap(SvgImage image) { this.image = image; }

        public static SvgBitmap Create(SvgImage image) => new SvgBitmap(image);

        /// <summary>A transparent bitmap of the asked size (at least 1x1).</summary>
        public Image Render(Size size, object palette, DefaultBoolean useDefaultPalette, DefaultBoolean useSvgPalette)
            => new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
    }
}

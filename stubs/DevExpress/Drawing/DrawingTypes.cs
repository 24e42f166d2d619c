// Stand-in for DevExpress (not served here): DevExpress.Drawing font, margin, dash-style and paper-kind types used by the reports. Written from the calls in src/, built on WinForms.
using System;
using System.Globalization;

namespace DevExpress.Drawing
{
    [Flags]
    public enum DXFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }

    /// <summary>A report font: family name, size in points and style (kept and saved with the layout).</summary>
    public class DXFont
    {
        public DXFont(string familyName, float size) : this(familyName, size, DXFontStyle.Regular) { }

        public DXFont(string familyName, float size, DXFontStyle style)
        {
            Name = string.IsNullOrEmpty(familyName) ? "Segoe UI" : familyName;
            Size = size > 0 ? size : 9f;
            Style = style;
        }

        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}pt, {2}", Name, Size, Style);
        }
    }

    /// <summary>Page margins in report units, given as left, right, top, bottom.</summary>
    public class DXMargins
    {
        public DXMargins(float left, float right, float top, float bottom)
        {
            Left = left; Right = right; Top = top; Bottom = bottom;
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", Left, Right, Top, Bottom);
        }
    }

    public enum DXDashStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind
    {
        Custom = 0,
        Letter = 1,
        Legal = 5,
        A3 = 8,
        A4 = 9,
        A5 = 11,
        B5 = 13
    }
}

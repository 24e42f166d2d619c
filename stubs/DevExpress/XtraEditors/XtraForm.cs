// Stand-in for DevExpress (not served here): XtraForm, a WinForms Form with the appearance and icon options the files
// set. Written from the calls in src/, built on WinForms.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        /// <summary>Kept only: an SVG cannot be drawn as the window icon here.</summary>
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance.Changed += (s, e) => AppearanceApplier.Apply(Appearance, this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
    }
}

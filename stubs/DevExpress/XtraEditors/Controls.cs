// Stand-in for DevExpress (not served here): the plain controls SimpleButton and CheckButton (Buttons), LabelControl (a
// Label), PanelControl (a Panel), GroupControl (a panel with a caption bar) and XtraScrollableControl (a scrolling panel),
// with the image options of the button. Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>Applies an AppearanceObject's font and colours to a control.</summary>
    internal static class AppearanceApplier
    {
        public static void Apply(AppearanceObject app, Control c, bool backColor = true)
        {
            if (app.Options.UseFont && app.FontOrNull != null && !Equals(c.Font, app.FontOrNull)) c.Font = app.FontOrNull;
            if (app.Options.UseForeColor && !app.ForeColor.IsEmpty) c.ForeColor = app.ForeColor;
            if (backColor && app.Options.UseBackColor && !app.BackColor.IsEmpty)
            {
                try { c.BackColor = app.BackColor; } catch (ArgumentException) { c.BackColor = Color.FromArgb(255, app.BackColor); }
            }
        }
    }

    public class SimpleButtonImageOptions
    {
        private Image image;
        private DevExpress.Utils.Svg.SvgImage svgImage;
        private Size svgImageSize;
        private ImageAlignToText imageToTextAlignment;

        internal event EventHandler Changed;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public Image Image { get => image; set { image = value; OnChanged(); } }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get => svgImage; set { svgImage = value; OnChanged(); } }
        public Size SvgImageSize { get => svgImageSize; set { svgImageSize = value; OnChanged(); } }
        public ImageAlignToText ImageToTextAlignment { get => imageToTextAlignment; set { imageToTextAlignment = value; OnChanged(); } }
        /// <summary>
        /// ImageUri is created but never read: ApplyImage uses only Image and SvgImage, whereas
        /// DevExpress loads the button's image from the URI it names.
        /// </summary>
        public DevExpress.Utils.DxImageUri ImageUri { get; } = new DevExpress.Utils.DxImageUri();
    }

    public class SimpleButton : Button
    {
        private string toolTip = "";

        public SimpleButton()
        {
            UseVisualStyleBackColor = true;
            Appearance.Changed += (s, e) => ApplyAppearance();
            ImageOptions.Changed += (s, e) => ApplyImage();
        }

        protected override Size DefaultSize => new Size(75, 23);

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        /// <summary>
        /// ButtonStyle and PaintStyle are only stored; nothing in this stub draws by them, while
        /// DevExpress paints the button's border and flat look from them.
        /// </summary>
        public BorderStyles ButtonStyle { get; set; }
        public PaintStyles PaintStyle { get; set; }
        public string ToolTip
        {
            get => toolTip;
            set { toolTip = value ?? ""; ToolTipHelper.Set(this, toolTip); }
        }

        private void ApplyAppearance()
        {
            AppearanceApplier.Apply(Appearance, this);
            if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty) UseVisualStyleBackColor = false;
            if (Appearance.Options.UseTextOptions) TextAlign = Appearance.TextOptions.ToContentAlignment() == ContentAlignment.TopLeft && Appearance.TextOptions.HAlignment == HorzAlignment.Default
                ? ContentAlignment.MiddleCenter : AlignOf(Appearance.TextOptions);
            if (Appearance.TextOptions.HotkeyPrefix == HKeyPrefix.None) UseMnemonic = false;
        }

        private static ContentAlignment AlignOf(TextOptions t)
        {
            int col = t.HAlignment == HorzAlignment.Near ? 0 : t.HAlignment == HorzAlignment.Far ? 2 : 1;
            int row = t.VAlignment == VertAlignment.Top ? 0 : t.VAlignment == VertAlignment.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + col));
        }

        private void ApplyImage()
        {
            var img = ImageOptions.Image;
            if (img == null && ImageOptions.SvgImage != null)
            {
                var size = ImageOptions.SvgImageSize.IsEmpty ? new Size(16, 16) : ImageOptions.SvgImageSize;
                img = DevExpress.Utils.Svg.SvgBitmap.Create(ImageOptions.SvgImage).Render(size, null, DefaultBoolean.Default, DefaultBoolean.Default);
            }
            base.Image = img;
            switch (ImageOptions.ImageToTextAlignment)
            {
                case ImageAlignToText.RightTop: case ImageAlignToText.RightCenter: case ImageAlignToText.RightBottom:
                    TextImageRelation = TextImageRelation.TextBeforeImage; break;
                case ImageAlignToText.TopLeft: case ImageAlignToText.TopCenter: case ImageAlignToText.TopRight:
                    TextImageRelation = TextImageRelation.ImageAboveText; break;
                case ImageAlignToText.BottomLeft: case ImageAlignToText.BottomCenter: case ImageAlignToText.BottomRight:
                    TextImageRelation = TextImageRelation.TextAboveImage; break;
                default:
                    TextImageRelation = img == null ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText; break;
            }
        }
    }

    [DefaultEvent("CheckedChanged")]
    public class CheckButton : SimpleButton
    {
        private bool isChecked;

        public event EventHandler CheckedChanged;

        /// <summary>Buttons of one parent with the same GroupIndex (not -1) act like radio buttons.</summary>
        public int GroupIndex { get; set; } = -1;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && GroupIndex != -1 && Parent != null)
                    foreach (Control c in Parent.Controls)
                        if (c != this && c is CheckButton other && other.GroupIndex == GroupIndex) other.Checked = false;
                if (!(Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty))
                {
                    UseVisualStyleBackColor = !value;
                    BackColor = value ? SystemColors.ControlDark : SystemColors.Control;
                }
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (GroupIndex == -1) Checked = !Checked;
            else if (!Checked) Checked = true;
            base.OnClick(e);
        }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private bool allowHtmlString;
        private string rawText = "";
        private string toolTip = "";
        private BorderStyles borderStyle;

        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// ShowToolTips is only stored: the ToolTip setter attaches the text whatever its value,
        /// while in DevExpress false keeps the label's tooltip from showing.
        /// </summary>
        public bool ShowToolTips { get; set; } = true;

        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public string ToolTip
        {
            get => toolTip;
            set { toolTip = value ?? ""; ToolTipHelper.Set(this, toolTip); }
        }

        /// <summary>Default and Horizontal grow the width with the text, Vertical wraps at the width the form gives and grows
        /// the height (with no width given yet it keeps growing with the text; docked Fill, Left or Right it keeps the height
        /// its dock gives), None keeps the set size (docked to a side, it widens to its text).</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            set
            {
                autoSizeMode = value;
                base.AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal || value == LabelAutoSizeMode.Vertical && Width == 0 && Dock == DockStyle.None;
                FitSize();
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // A character the font lacks (an emoji) stands taller than the font's line, and Mono then draws none of the
            // text: the label is as tall as its text measures.
            var size = base.GetPreferredSize(proposedSize);
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
                size.Height = Math.Max(size.Height, (int)Math.Ceiling(g.MeasureString(base.Text, Font).Height) + Padding.Vertical);
            return size;
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // A width from the form (not the text's own) ends the growing of a Vertical label that had none.
            if (autoSizeMode == LabelAutoSizeMode.Vertical && base.AutoSize && (specified & BoundsSpecified.Width) != 0 && width != PreferredWidth) base.AutoSize = false;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>When true, simple HTML tags (&lt;b&gt;, &lt;color=...&gt;, &lt;br&gt;...) are removed from the shown text and its
        /// entities (&amp;nbsp;...) decoded.</summary>
        public bool AllowHtmlString
        {
            get => allowHtmlString;
            // Tags are only removed here, so the bold, colour and other formatting they ask for is
            // not drawn, unlike DevExpress, which renders it.
            set { allowHtmlString = value; Text = rawText; }
        }

        public override string Text
        {
            // The shown (tag-free) text: WinForms paints what this getter returns.
            get => base.Text;
            set
            {
                rawText = value ?? "";
                base.Text = allowHtmlString ? StripTags(rawText) : rawText;
            }
        }

        private static string StripTags(string s) =>
            System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(s, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase), @"</?[a-zA-Z][^<>]*>", ""));

        private void ApplyAppearance()
        {
            AppearanceApplier.Apply(Appearance, this);
            var t = Appearance.TextOptions;
            if (Appearance.Options.UseTextOptions || t.HAlignment != HorzAlignment.Default || t.VAlignment != VertAlignment.Default)
            {
                int col = t.HAlignment == HorzAlignment.Center ? 1 : t.HAlignment == HorzAlignment.Far ? 2 : 0;
                int row = t.VAlignment == VertAlignment.Center ? 1 : t.VAlignment == VertAlignment.Bottom ? 2 : 0;
                TextAlign = (ContentAlignment)(1 << (row * 4 + col));
            }
            if (t.Trimming == Trimming.EllipsisCharacter || t.Trimming == Trimming.EllipsisWord) AutoEllipsis = true;
            if (t.HotkeyPrefix == HKeyPrefix.None) UseMnemonic = false;
            FitSize();
        }

        private void FitSize()
        {
            if (autoSizeMode == LabelAutoSizeMode.None && (Dock == DockStyle.Left || Dock == DockStyle.Right))
                Width = Math.Max(Width, TextRenderer.MeasureText(base.Text, Font).Width + Padding.Horizontal);
            if (autoSizeMode != LabelAutoSizeMode.Vertical || base.AutoSize || Width <= 0 || Dock == DockStyle.Fill || Dock == DockStyle.Left || Dock == DockStyle.Right) return;
            var size = TextRenderer.MeasureText(base.Text.Length == 0 ? " " : base.Text, Font, new Size(Math.Max(1, Width - Padding.Horizontal), int.MaxValue),
                TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            int h = size.Height + Padding.Vertical + 2;
            if (Height != h) Height = h;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The fonts here run wider than the designer's: a caption grown over the control to its right goes behind it,
            // so that the value there stays readable. A docked label keeps its place: that is its place in the docking order.
            int i = -1;
            // A DevExpress label leaves its parent's order of controls as it is; this stub moves
            // itself behind an overlapping right-hand sibling each time it paints.
            if (Parent != null && Dock == DockStyle.None)
                foreach (Control c in Parent.Controls)
                    if (c.Left > Left && c.Visible && c.Bounds.IntersectsWith(Bounds)) i = Math.Max(i, Parent.Controls.GetChildIndex(c));
            if (i > Parent?.Controls.GetChildIndex(this)) Parent.Controls.SetChildIndex(this, i);
            base.OnPaint(e);
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitSize(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitSize(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); FitSize(); }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle = BorderStyles.Default;
        private DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Appearance.Changed += (s, e) => AppearanceApplier.Apply(Appearance, this);
        }

        protected override Size DefaultSize => new Size(200, 100);

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => lookAndFeel ?? (lookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this));

        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel with a caption bar at the top; the children are placed below it.</summary>
    public class GroupControl : PanelControl
    {
        private bool showCaption = true;

        public GroupControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            AppearanceCaption.Changed += (s, e) => { PerformLayout(); Invalidate(); };
        }

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();

        public bool ShowCaption { get => showCaption; set { showCaption = value; PerformLayout(); Invalidate(); } }

        private Font CaptionFont => AppearanceCaption.Options.UseFont && AppearanceCaption.FontOrNull != null ? AppearanceCaption.FontOrNull : Font;

        private int CaptionHeight => showCaption ? CaptionFont.Height + 8 : 0;

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                int h = CaptionHeight;
                return new Rectangle(r.X, r.Y + h, r.Width, Math.Max(0, r.Height - h));
            }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            var bar = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            using (var b = new SolidBrush(ControlPaint.Light(SystemColors.Control)))
                e.Graphics.FillRectangle(b, bar);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, bar.Bottom - 1, bar.Right, bar.Bottom - 1);
            var fore = AppearanceCaption.Options.UseForeColor && !AppearanceCaption.ForeColor.IsEmpty ? AppearanceCaption.ForeColor : ForeColor;
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, new Rectangle(6, 0, bar.Width - 12, bar.Height), fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
            Appearance.Changed += (s, e) => AppearanceApplier.Apply(Appearance, this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}

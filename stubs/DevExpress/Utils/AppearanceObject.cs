// Stand-in for DevExpress (not served here): AppearanceObject with its options and text options; the values are kept
// so the owning control can apply them. Written from the calls in src/, built on WinForms.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        private Color backColor = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        private Font font;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        /// <summary>Raised after any value changes, so the owning control can apply it again.</summary>
        public event EventHandler Changed;

        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }

        public Color BackColor
        {
            get => backColor;
            set { backColor = value; Options.UseBackColor = !value.IsEmpty; }
        }

        public Color ForeColor
        {
            get => foreColor;
            set { foreColor = value; Options.UseForeColor = !value.IsEmpty; }
        }

        public Color BorderColor
        {
            get => borderColor;
            set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; }
        }

        /// <summary>The set font, or the default control font when none was set (never null).</summary>
        public Font Font
        {
            get => font ?? System.Windows.Forms.Control.DefaultFont;
            set { font = value; Options.UseFont = value != null; }
        }

        /// <summary>The font set on this appearance, or null.</summary>
        public Font FontOrNull => font;

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public partial class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useBackColor, useForeColor, useBorderColor, useFont, useTextOptions;

        public AppearanceOptions() { }
        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }

        public bool UseBackColor { get => useBackColor; set { useBackColor = value; owner?.OnChanged(); } }
        public bool UseForeColor { get => useForeColor; set { useForeColor = value; owner?.OnChanged(); } }
        public bool UseBorderColor { get => useBorderColor; set { useBorderColor = value; owner?.OnChanged(); } }
        public bool UseFont { get => useFont; set { useFont = value; owner?.OnChanged(); } }
        public bool UseTextOptions { get => useTextOptions; set { useTextOptions = value; owner?.OnChanged(); } }
    }

    public partial class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;
        private Trimming trimming;
        private HKeyPrefix hotkeyPrefix;

        public TextOptions() { }
        internal TextOptions(AppearanceObject owner) { this.owner = owner; }

        public HorzAlignment HAlignment { get => hAlignment; set { hAlignment = value; Changed(); } }
        public VertAlignment VAlignment { get => vAlignment; set { vAlignment = value; Changed(); } }
        public WordWrap WordWrap { get => wordWrap; set { wordWrap = value; Changed(); } }
        public Trimming Trimming { get => trimming; set { trimming = value; Changed(); } }
        public HKeyPrefix HotkeyPrefix { get => hotkeyPrefix; set { hotkeyPrefix = value; Changed(); } }

        private void Changed()
        {
            if (owner == null) return;
            owner.Options.UseTextOptions = true;
        }

        /// <summary>The WinForms content alignment matching HAlignment/VAlignment (Near/Top when Default).</summary>
        public ContentAlignment ToContentAlignment()
        {
            int col = hAlignment == HorzAlignment.Center ? 1 : hAlignment == HorzAlignment.Far ? 2 : 0;
            int row = vAlignment == VertAlignment.Center ? 1 : vAlignment == VertAlignment.Bottom ? 2 : 0;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }
}

// Stand-in for DevExpress (not served here): CheckEdit (a CheckBox), RadioGroup (a panel of RadioButtons), PictureEdit
// (a PictureBox) and the two progress bars (ProgressBar). Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    [DefaultEvent("CheckedChanged")]
    public class CheckEdit : BaseEdit
    {
        public CheckEdit() { base.EditValue = false; }

        protected override Control CreateInnerControl()
        {
            var c = new CheckBox { Text = "Check", AutoSize = false, UseVisualStyleBackColor = true };
            c.CheckedChanged += (s, e) =>
            {
                if (IsUpdatingDisplay) return;
                IsModified = true;
                SetEditValue(c.Checked, false);
            };
            return c;
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        protected override Size DefaultSize => new Size(75, 20);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        private CheckBox Box => (CheckBox)Inner;

        public bool Checked
        {
            get => RepositoryItemCheckEdit.IsChecked(EditValue);
            set => EditValue = value;
        }

        public event EventHandler CheckedChanged;

        public override object EditValue
        {
            get => base.EditValue;
            // Every assigned value is turned into a bool here, so EditValue only ever holds true
            // or false; DevExpress's CheckEdit keeps the assigned value and matches it against
            // Properties.ValueChecked, ValueUnchecked and ValueGrayed, and can also show a third,
            // grayed state that this stub lacks.
            set => base.EditValue = RepositoryItemCheckEdit.IsChecked(value);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            Box.AutoCheck = !p.ReadOnly;
            if (Box.Text != p.Caption) Box.Text = p.Caption;
            Box.TextAlign = p.Appearance.Options.UseTextOptions ? p.Appearance.TextOptions.ToContentAlignment() : ContentAlignment.MiddleLeft;
            base.OnPropertiesChanged();
        }

        protected override void ShowValue(object value) => Box.Checked = RepositoryItemCheckEdit.IsChecked(value);

        protected override string GetDisplayedText() => Properties.Caption;
        protected override void SetTextFromCode(string text) => Properties.Caption = text;
    }

    public class RadioGroup : BaseEdit
    {
        private readonly List<RadioButton> buttons = new List<RadioButton>();

        protected override Control CreateInnerControl() => new Panel { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();
        protected override Size DefaultSize => new Size(100, 96);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;

        private Panel Box => (Panel)Inner;

        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get => Properties.Items.GetItemIndexByValue(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }

        public BorderStyles BorderStyle { get => Properties.BorderStyle; set => Properties.BorderStyle = value; }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            Box.BorderStyle = p.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            bool rebuild = buttons.Count != p.Items.Count;
            for (int i = 0; !rebuild && i < buttons.Count; i++) rebuild = buttons[i].Tag != p.Items[i];
            if (rebuild)
            {
                Box.SuspendLayout();
                foreach (var b in buttons) b.Dispose();
                buttons.Clear();
                foreach (var item in p.Items)
                {
                    var rb = new RadioButton { Text = item.Description, Tag = item, Enabled = item.Enabled, AutoSize = false, UseVisualStyleBackColor = true };
                    var it = item;
                    rb.CheckedChanged += (s, e) =>
                    {
                        if (IsUpdatingDisplay || !rb.Checked) return;
                        IsModified = true;
                        SetEditValue(it.Value, false);
                    };
                    buttons.Add(rb);
                    Box.Controls.Add(rb);
                }
                Box.ResumeLayout();
            }
            foreach (var rb in buttons) rb.AutoCheck = !p.ReadOnly;
            LayoutButtons();
            base.OnPropertiesChanged();
        }

        private void LayoutButtons()
        {
            int n = buttons.Count;
            if (n == 0) return;
            var area = Box.ClientRectangle;
            int rowHeight = Math.Max(Font.Height + 6, 18);
            int cols = Properties.Columns > 0 ? Properties.Columns : area.Height >= n * rowHeight ? 1 : n;
            int rows = (n + cols - 1) / cols;
            int w = Math.Max(1, area.Width / cols), h = Math.Max(1, area.Height / rows);
            for (int i = 0; i < n; i++)
            {
                int r = i / cols, c = i % cols;
                int bh = Math.Min(h, rowHeight);
                buttons[i].SetBounds(area.X + c * w + 4, area.Y + r * h + (h - bh) / 2, Math.Max(1, w - 6), bh);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutButtons();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutButtons();
        }

        protected override void ShowValue(object value)
        {
            int index = Properties.Items.GetItemIndexByValue(value);
            for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == index;
        }

        protected override string GetDisplayedText()
        {
            int i = SelectedIndex;
            return i >= 0 ? Properties.Items[i].Description : "";
        }

        protected override void SetTextFromCode(string text) { }
    }

    public class PictureEdit : BaseEdit
    {
        private DevExpress.Utils.Svg.SvgImage svgImage;

        protected override Control CreateInnerControl() => new PictureBox { SizeMode = PictureBoxSizeMode.Normal, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();
        protected override Size DefaultSize => new Size(100, 96);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;

        private PictureBox Box => (PictureBox)Inner;

        /// <summary>The shown image; EditValue may also be the image's bytes.</summary>
        public Image Image
        {
            get => Box.Image;
            set => EditValue = value;
        }

        public DevExpress.Utils.Svg.SvgImage SvgImage
        {
            get => svgImage;
            set { svgImage = value; if (value != null && Image == null) EditValue = DevExpress.Utils.Svg.SvgBitmap.Create(value).Render(new Size(Math.Max(1, Width), Math.Max(1, Height)), null, DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default); }
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            switch (p.SizeMode)
            {
                // StretchHorizontal and StretchVertical stretch both ways here, and Squeeze, like
                // Zoom, also enlarges small images; in DevExpress the first two stretch along one
                // axis only, and Squeeze shows an image at its own size when it fits and shrinks
                // it only when it does not.
                case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: Box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: Box.SizeMode = PictureBoxSizeMode.Zoom; break;
                default: Box.SizeMode = PictureBoxSizeMode.Normal; break;
            }
            Box.BorderStyle = p.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            base.OnPropertiesChanged();
        }

        protected override void ShowValue(object value)
        {
            Image img = value as Image;
            if (img == null && value is byte[] bytes && bytes.Length > 0)
            {
                try { img = Image.FromStream(new MemoryStream(bytes)); } catch (ArgumentException) { }
            }
            Box.Image = img;
        }

        protected override string GetDisplayedText() => "";
        protected override void SetTextFromCode(string text) { }
    }

    public class ProgressBarControl : BaseEdit
    {
        protected override Control CreateInnerControl() => new ProgressBar { Minimum = 0, Maximum = 100, Style = ProgressBarStyle.Continuous };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();
        protected override Size DefaultSize => new Size(100, 18);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;

        private ProgressBar Bar => (ProgressBar)Inner;

        public ProgressBarControl() { base.EditValue = 0; }

        /// <summary>The current position, kept within Minimum..Maximum.</summary>
        public int Position
        {
            get => EditValueHelper.IsNull(EditValue) ? 0 : Convert.ToInt32(EditValue);
            set => EditValue = value;
        }

        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                int v = EditValueHelper.IsNull(value) ? Properties.Minimum : Convert.ToInt32(value);
                base.EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, v));
            }
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            Bar.Minimum = Math.Min(p.Minimum, p.Maximum);
            Bar.Maximum = Math.Max(p.Minimum, p.Maximum);
            Bar.Step = p.Step;
            Bar.Style = p.ProgressViewStyle == ProgressViewStyle.Broken ? ProgressBarStyle.Blocks : ProgressBarStyle.Continuous;
            base.OnPropertiesChanged();
        }

        protected override void ShowValue(object value) => Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, Position));

        protected override string GetDisplayedText()
        {
            var p = Properties;
            int range = Math.Max(1, p.Maximum - p.Minimum);
            return p.PercentView ? (Position - p.Minimum) * 100 / range + "%" : Position.ToString();
        }

        protected override void SetTextFromCode(string text) { }
    }

    public class MarqueeProgressBarControl : BaseEdit
    {
        protected override Control CreateInnerControl() => new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 100 };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMarqueeProgressBar();
        protected override Size DefaultSize => new Size(100, 18);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;

        private ProgressBar Bar => (ProgressBar)Inner;

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            Bar.Style = p.Stopped ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
            Bar.MarqueeAnimationSpeed = Math.Max(1, p.MarqueeAnimationSpeed);
            if (p.Stopped) Bar.Value = Bar.Minimum;
            base.OnPropertiesChanged();
        }

        protected override string GetDisplayedText() => Convert.ToString(EditValue) ?? "";
        /// <summary>
        /// Text set here goes to EditValue, which the WinForms ProgressBar never draws;
        /// DevExpress's MarqueeProgressBarControl paints its text over the bar when
        /// Properties.ShowTitle is on.
        /// </summary>
        protected override void SetTextFromCode(string text) => EditValue = text;
    }
}

// Stand-in for DevExpress (not served here): TextEdit (a TextBox), MemoEdit (a multi-line TextBox) and ButtonEdit
// (a TextBox with buttons beside it). Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        protected override Control CreateInnerControl() => new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        /// <summary>The TextBox of this editor (null when the editor shows another control).</summary>
        protected TextBox Box => Inner as TextBox;

        protected override Size DefaultSize => new Size(100, 20);

        private Label promptLabel;

        /// <summary>Shows Properties.NullValuePrompt in grey over the empty text box.</summary>
        private void UpdatePrompt()
        {
            var box = Box;
            if (box == null || box.Multiline && box.ReadOnly) return;
            string prompt = PromptText;
            bool show = !string.IsNullOrEmpty(prompt) && box.TextLength == 0 && box.Visible
                && !box.Focused;
            if (!show) { if (promptLabel != null) promptLabel.Visible = false; return; }
            if (promptLabel == null)
            {
                promptLabel = new Label { AutoSize = false, ForeColor = SystemColors.GrayText, Cursor = Cursors.IBeam, UseMnemonic = false };
                promptLabel.Click += (s, e) => Box?.Focus();
                box.Controls.Add(promptLabel);
            }
            var area = box.ClientRectangle;
            promptLabel.Bounds = new Rectangle(area.X + 2, area.Y + 2, Math.Max(1, area.Width - 4), Math.Max(1, area.Height - 4));
            promptLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            promptLabel.Text = prompt;
            promptLabel.Font = box.Font;
            promptLabel.BackColor = box.BackColor;
            promptLabel.TextAlign = box.TextAlign == HorizontalAlignment.Right ? ContentAlignment.MiddleRight
                : box.TextAlign == HorizontalAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            if (box.Multiline) promptLabel.TextAlign = ContentAlignment.TopLeft;
            promptLabel.Visible = true;
        }

        /// <summary>The grey text shown while the box is empty.</summary>
        protected virtual string PromptText => base.Properties is RepositoryItemTextEdit p ? p.NullValuePrompt : "";

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); UpdatePrompt(); }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); UpdatePrompt(); }

        public TextEdit()
        {
            if (Box != null)
            {
                Box.GotFocus += (s, e) => UpdatePrompt();
                Box.LostFocus += (s, e) => UpdatePrompt();
            }
        }

        protected override void OnPropertiesChanged()
        {
            var box = Box;
            if (box != null)
            {
                var p = Properties;
                box.ReadOnly = p.ReadOnly;
                // A MaxLength of 0 or less caps the box at 32767 characters in this stub. In
                // DevExpress, 0 leaves the length unlimited.
                box.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
                box.UseSystemPasswordChar = p.UseSystemPasswordChar;
                if (!box.UseSystemPasswordChar) box.PasswordChar = p.PasswordChar;
                box.CharacterCasing = p.CharacterCasing;
                box.TextAlign = p.TextAlignment;
                box.BorderStyle = p.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
            base.OnPropertiesChanged();
            UpdatePrompt();
        }

        protected override void ShowValue(object value)
        {
            var box = Box;
            if (box == null) return;
            string text = box.ContainsFocus && !(value is string)
                ? EditValueHelper.FormatForEdit(value, Properties.EditFormat, Properties.Mask)
                : EditValueHelper.Format(value, Properties.DisplayFormat, Properties.Mask);
            if (box.Text != text) box.Text = text;
        }

        protected override void OnInnerTextChanged()
        {
            if (IsUpdatingDisplay || Box == null) return;
            IsModified = true;
            SetEditValue(Properties.ParseText(Box.Text), false);
        }

        protected override void OnEnter(EventArgs e)
        {
            if (Box != null && EditValue != null && !(EditValue is string)) UpdateDisplay();
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (Box != null && EditValue != null && !(EditValue is string)) BeginInvokeIfCreated(UpdateDisplay);
        }

        private void BeginInvokeIfCreated(Action a)
        {
            if (IsHandleCreated) BeginInvoke(a); else a();
        }

        // ---- TextBox members ----

        public int SelectionStart { get => Box?.SelectionStart ?? 0; set { if (Box != null) Box.SelectionStart = value; } }
        public int SelectionLength { get => Box?.SelectionLength ?? 0; set { if (Box != null) Box.SelectionLength = value; } }
        public string SelectedText { get => Box?.SelectedText ?? ""; set { if (Box != null) Box.SelectedText = value; } }
        public int MaxLength { get => Properties.MaxLength; set => Properties.MaxLength = value; }
        public bool UseSystemPasswordChar { get => Properties.UseSystemPasswordChar; set => Properties.UseSystemPasswordChar = value; }
        public char PasswordChar { get => Properties.PasswordChar; set => Properties.PasswordChar = value; }
        public override void SelectAll() { if (Box != null) { Box.SelectAll(); } }
        public void AppendText(string text) { if (Box != null) Box.AppendText(text); else Text += text; }
    }

    public class MemoEdit : TextEdit
    {
        protected override Control CreateInnerControl() => new TextBox
        {
            Multiline = true, AutoSize = false, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, WordWrap = true,
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle
        };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        protected override Size DefaultSize => new Size(100, 96);

        protected override void OnPropertiesChanged()
        {
            if (Box != null && base.Properties is RepositoryItemMemoEdit p)
            {
                Box.ScrollBars = p.ScrollBars;
                Box.WordWrap = p.WordWrap;
            }
            base.OnPropertiesChanged();
        }

        public string[] Lines { get => Box?.Lines ?? new string[0]; set { if (Box != null) Box.Lines = value; } }
    }

    public class ButtonEdit : TextEdit
    {
        private readonly Panel buttonPanel;
        private readonly List<Button> shownButtons = new List<Button>();

        public ButtonEdit()
        {
            buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };
            Controls.Add(buttonPanel);
            LayoutButtons();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        public event ButtonPressedEventHandler ButtonClick
        {
            add => Properties.ButtonClick += value;
            remove => Properties.ButtonClick -= value;
        }

        /// <summary>False for the buttons the inner control draws itself (the drop-down arrow of a combo box...).</summary>
        protected virtual bool ShowsButton(EditorButton button) => button.Visible;

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (buttonPanel == null) return;
            var style = base.Properties is RepositoryItemButtonEdit p ? p.TextEditStyle : TextEditStyles.Standard;
            if (Box != null) Box.ReadOnly = Properties.ReadOnly || style == TextEditStyles.DisableTextEditor;
            if (Inner != null) Inner.Visible = style != TextEditStyles.HideTextEditor;
            LayoutButtons();
        }

        private void LayoutButtons()
        {
            if (buttonPanel == null) return;
            foreach (var b in shownButtons) b.Dispose();
            shownButtons.Clear();
            buttonPanel.Controls.Clear();
            if (!(base.Properties is RepositoryItemButtonEdit p)) return;
            bool fill = p.TextEditStyle == TextEditStyles.HideTextEditor;
            int x = 0;
            foreach (var eb in p.Buttons)
            {
                if (!ShowsButton(eb)) continue;
                var b = new EditorButtonView(eb) { Enabled = eb.Enabled, Font = Font };
                if (eb.Appearance.Options.UseForeColor) b.ForeColor = eb.Appearance.ForeColor;
                if (eb.Appearance.Options.UseBackColor) b.BackColor = eb.Appearance.BackColor;
                if (eb.Appearance.Options.UseFont && eb.Appearance.FontOrNull != null) b.Font = eb.Appearance.FontOrNull;
                int w = eb.Width > 0 ? eb.Width : string.IsNullOrEmpty(eb.Caption) ? 22 : TextRenderer.MeasureText(eb.Caption, b.Font).Width + 14;
                b.SetBounds(x, 0, w, buttonPanel.Height);
                b.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                b.Click += (s, e) => { if (eb.Enabled) OnEditorButtonClick(eb); };
                if (!string.IsNullOrEmpty(eb.ToolTip)) ToolTipHelper.Set(b, eb.ToolTip);
                x += w;
                shownButtons.Add(b);
                buttonPanel.Controls.Add(b);
            }
            if (fill)
            {
                buttonPanel.Dock = DockStyle.Fill;
                // Share the whole width among the buttons.
                if (shownButtons.Count > 0 && Width > 0)
                {
                    int w = Math.Max(1, Width / shownButtons.Count);
                    for (int i = 0; i < shownButtons.Count; i++) shownButtons[i].SetBounds(i * w, 0, i == shownButtons.Count - 1 ? Width - i * w : w, Height);
                    foreach (var b in shownButtons) b.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                }
            }
            else
            {
                buttonPanel.Dock = DockStyle.Right;
                buttonPanel.Width = x;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (buttonPanel != null && buttonPanel.Dock == DockStyle.Fill) LayoutButtons();
        }

        /// <summary>The drawn button of one EditorButton: its caption or image, else a glyph for its kind.</summary>
        private sealed class EditorButtonView : Button
        {
            private readonly EditorButton button;

            public EditorButtonView(EditorButton button)
            {
                this.button = button;
                TabStop = false;
                Tag = button;
                Text = button.Caption;
                Image = button.ImageOptions.Image;
                SetStyle(ControlStyles.Selectable, false);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics;
                var r = ClientRectangle;
                ButtonRenderer.DrawButton(g, r, Enabled ? System.Windows.Forms.VisualStyles.PushButtonState.Normal : System.Windows.Forms.VisualStyles.PushButtonState.Disabled);
                var fore = Enabled ? ForeColor : SystemColors.GrayText;
                if (!string.IsNullOrEmpty(button.Caption))
                {
                    TextRenderer.DrawText(g, button.Caption, Font, r, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                    return;
                }
                if (Image != null)
                {
                    g.DrawImage(Image, r.X + (r.Width - Image.Width) / 2, r.Y + (r.Height - Image.Height) / 2, Image.Width, Image.Height);
                    return;
                }
                int cx = r.Width / 2, cy = r.Height / 2, s = Math.Max(3, Math.Min(r.Width, r.Height) / 4);
                using (var pen = new Pen(fore, 2))
                using (var brush = new SolidBrush(fore))
                {
                    switch (button.Kind)
                    {
                        case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: case ButtonPredefines.SpinDown:
                            g.FillPolygon(brush, new[] { new Point(cx - s, cy - s / 2), new Point(cx + s, cy - s / 2), new Point(cx, cy + s / 2 + 1) }); break;
                        case ButtonPredefines.Up: case ButtonPredefines.SpinUp:
                            g.FillPolygon(brush, new[] { new Point(cx - s, cy + s / 2), new Point(cx + s, cy + s / 2), new Point(cx, cy - s / 2 - 1) }); break;
                        case ButtonPredefines.Left: case ButtonPredefines.SpinLeft:
                            g.FillPolygon(brush, new[] { new Point(cx + s / 2, cy - s), new Point(cx + s / 2, cy + s), new Point(cx - s / 2 - 1, cy) }); break;
                        case ButtonPredefines.Right: case ButtonPredefines.SpinRight:
                            g.FillPolygon(brush, new[] { new Point(cx - s / 2, cy - s), new Point(cx - s / 2, cy + s), new Point(cx + s / 2 + 1, cy) }); break;
                        case ButtonPredefines.Plus:
                            g.DrawLine(pen, cx - s, cy, cx + s, cy); g.DrawLine(pen, cx, cy - s, cx, cy + s); break;
                        case ButtonPredefines.Minus:
                            g.DrawLine(pen, cx - s, cy, cx + s, cy); break;
                        case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear:
                            g.DrawLine(pen, cx - s, cy - s, cx + s, cy + s); g.DrawLine(pen, cx - s, cy + s, cx + s, cy - s); break;
                        case ButtonPredefines.OK:
                            g.DrawLines(pen, new[] { new Point(cx - s, cy), new Point(cx - s / 3, cy + s - 1), new Point(cx + s, cy - s) }); break;
                        case ButtonPredefines.Search:
                            g.DrawEllipse(pen, cx - s, cy - s, s + s / 2, s + s / 2); g.DrawLine(pen, cx + s / 2, cy + s / 2, cx + s, cy + s); break;
                        case ButtonPredefines.Undo: case ButtonPredefines.Redo:
                            g.DrawArc(pen, cx - s, cy - s, 2 * s, 2 * s, 180, 270); break;
                        default:
                            for (int i = -1; i <= 1; i++) g.FillRectangle(brush, cx + i * (s + 1) - 1, cy, 2, 2);
                            break;
                    }
                }
            }
        }

        /// <summary>Called when the user presses one of the buttons: raises ButtonClick.</summary>
        protected virtual void OnEditorButtonClick(EditorButton button)
        {
            Properties.RaiseButtonClick(this, button);
        }

        /// <summary>Presses a button from code, as a click would.</summary>
        public void PerformClick(EditorButton button)
        {
            if (button != null) OnEditorButtonClick(button);
        }
    }
}

// Stand-in for DevExpress (not served here): SpinEdit (a NumericUpDown), DateEdit and TimeEdit (DateTimePickers).
// Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : ButtonEdit
    {
        private const decimal Unlimited = 999999999999999m;

        protected override Control CreateInnerControl()
        {
            var spin = new NumericUpDown { Minimum = -Unlimited, Maximum = Unlimited, DecimalPlaces = 2, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            spin.ValueChanged += (s, e) =>
            {
                if (IsUpdatingDisplay) return;
                IsModified = true;
                SetEditValue(Properties.Clamp(spin.Value), false);
            };
            return spin;
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        private NumericUpDown Spin => (NumericUpDown)Inner;

        protected override bool ShowsButton(EditorButton b) => b.Visible && !IsSpinKind(b.Kind);

        private static bool IsSpinKind(ButtonPredefines k) =>
            k == ButtonPredefines.Combo || k == ButtonPredefines.DropDown || k == ButtonPredefines.SpinUp || k == ButtonPredefines.SpinDown;

        /// <summary>The value as a number (0 when empty).</summary>
        public decimal Value
        {
            get { var v = EditValue; return EditValueHelper.IsNull(v) ? 0m : ToDecimal(v); }
            set => EditValue = value;
        }

        public event EventHandler ValueChanged;

        public override object EditValue
        {
            get => base.EditValue;
            set => base.EditValue = EditValueHelper.IsNull(value) ? null : (object)Properties.Clamp(ToDecimal(value));
        }

        private static decimal ToDecimal(object v)
        {
            if (v is decimal d) return d;
            if (v is string s) return EditValueHelper.TryParseDecimal(s, out var p) ? p : 0m;
            try { return Convert.ToDecimal(v, CultureInfo.CurrentCulture); } catch { return 0m; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            var spin = Spin;
            spin.ReadOnly = p.ReadOnly;
            spin.InterceptArrowKeys = !p.ReadOnly;
            spin.Increment = p.Increment <= 0 ? 1 : p.Increment;
            spin.Minimum = p.HasLimits ? Math.Min(p.MinValue, p.MaxValue) : -Unlimited;
            spin.Maximum = p.HasLimits ? Math.Max(p.MinValue, p.MaxValue) : Unlimited;
            spin.DecimalPlaces = p.Decimals;
            spin.ThousandsSeparator = true;
            base.OnPropertiesChanged();
        }

        protected override void ShowValue(object value)
        {
            var spin = Spin;
            if (EditValueHelper.IsNull(value)) { spin.Text = ""; return; }
            decimal d = Math.Max(spin.Minimum, Math.Min(spin.Maximum, ToDecimal(value)));
            if (spin.Value != d) spin.Value = d;
            // The text is written too, so a value equal to the previous one still shows after an empty text.
            string t = d.ToString("N" + spin.DecimalPlaces, CultureInfo.CurrentCulture);
            if (spin.Text != t) spin.Text = t;
        }

        protected override void OnInnerTextChanged()
        {
            if (IsUpdatingDisplay) return;
            IsModified = true;
            string text = Spin.Text;
            if (string.IsNullOrWhiteSpace(text)) { SetEditValue(null, false); return; }
            if (EditValueHelper.TryParseDecimal(text, out var d)) SetEditValue(Properties.Clamp(d), false);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            UpdateDisplay();
        }

        public override void SelectAll() => Spin.Select(0, Spin.Text.Length);
    }

    public class DateEdit : ButtonEdit
    {
        /// <summary>Mono's picker writes every typed digit into the selected part and passes over separators, so
        /// "15.03.2024" typed in a row ended as day 24: a separator moves on to the next part, and the typed text, once it
        /// reads as a whole date, becomes the value.</summary>
        private sealed class TypedDatePicker : DateTimePicker
        {
            private readonly DateEdit owner;
            private string typed = "";

            public TypedDatePicker(DateEdit owner)
            {
                this.owner = owner;
                // Mono's calendar gives each day a cell one Font.Height tall and draws no text taller than its cell.
                DropDown += (s, e) => CalendarFont = CalendarFontFor(Font);
            }

            protected override void OnEnter(EventArgs e) { typed = ""; base.OnEnter(e); }
            protected override void OnMouseDown(MouseEventArgs e) { typed = ""; base.OnMouseDown(e); }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                base.OnKeyPress(e);
                if (char.IsControl(e.KeyChar) || char.IsLetter(e.KeyChar)) return;
                typed += e.KeyChar;
                if (!char.IsDigit(e.KeyChar)) OnKeyDown(new KeyEventArgs(Keys.Right));
                string format = Regex.Replace(owner.Properties.DateFormat, "d+|M+", m => m.Length == 2 ? m.Value.Substring(1) : m.Value);
                if (DateTime.TryParseExact(typed, format, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d) && d >= MinDate && d <= MaxDate) { typed = ""; Value = d; }
            }

            /// <summary>The font's nearest smaller size whose digits fit a calendar cell.</summary>
            private static Font CalendarFontFor(Font font)
            {
                using (var bmp = new Bitmap(1, 1))
                using (var g = Graphics.FromImage(bmp))
                    for (float size = font.SizeInPoints; size > 6; size -= 0.25f)
                    {
                        var f = new Font(font.FontFamily, size, font.Style);
                        if (g.MeasureString("30", f).Height <= f.Height) return f;
                        f.Dispose();
                    }
                return font;
            }
        }

        protected override Control CreateInnerControl()
        {
            var p = new TypedDatePicker(this) { Format = DateTimePickerFormat.Custom, CustomFormat = " " };
            p.ValueChanged += (s, e) => PickerChanged();
            p.KeyDown += (s, e) =>
            {
                // Delete (or Ctrl+0) empties a date that may be empty.
                if ((e.KeyCode == Keys.Delete || (e.Control && e.KeyCode == Keys.D0)) && !Properties.ReadOnly)
                {
                    EditValue = null; e.Handled = true;
                }
            };
            p.CloseUp += (s, e) => PickerChanged();
            return p;
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        private DateTimePicker Picker => (DateTimePicker)Inner;

        protected override bool ShowsButton(EditorButton b) => b.Visible && b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown;

        /// <summary>The date (DateTime.MinValue when empty).</summary>
        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        public override object EditValue
        {
            get => base.EditValue;
            set => base.EditValue = ToDate(value);
        }

        internal static object ToDate(object value)
        {
            if (EditValueHelper.IsNull(value)) return null;
            if (value is DateTime) return value;
            if (value is DateTimeOffset o) return o.DateTime;
            if (value is string s)
                return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d) ? (object)d : null;
            try { return Convert.ToDateTime(value, CultureInfo.CurrentCulture); } catch { return null; }
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            // A read-only date disables the whole picker in this stub, so it greys out and cannot
            // take focus. In DevExpress, a read-only editor stays focusable and only refuses
            // edits.
            Picker.Enabled = !p.ReadOnly;
            base.OnPropertiesChanged();
        }

        protected override void ShowValue(object value)
        {
            var picker = Picker;
            if (value is DateTime d)
            {
                if (d < DateTimePicker.MinimumDateTime) d = DateTimePicker.MinimumDateTime;
                if (d > DateTimePicker.MaximumDateTime) d = DateTimePicker.MaximumDateTime;
                picker.CustomFormat = Properties.DateFormat;
                if (picker.Value != d) picker.Value = d;
            }
            else picker.CustomFormat = " ";
        }

        private void PickerChanged()
        {
            if (IsUpdatingDisplay) return;
            IsModified = true;
            var d = Picker.Value;
            var p = Properties;
            if (p.MinValue != DateTime.MinValue && d < p.MinValue) d = p.MinValue;
            if (p.MaxValue != DateTime.MinValue && d > p.MaxValue && p.MaxValue >= p.MinValue) d = p.MaxValue;
            SetEditValue(d, true);
        }

        protected override string GetDisplayedText() => EditValue is DateTime d ? Properties.GetDisplayText(d) : "";
        protected override void SetTextFromCode(string text) => EditValue = ToDate(text);
    }

    public class TimeEdit : ButtonEdit
    {
        protected override Control CreateInnerControl()
        {
            var p = new DateTimePicker { Format = DateTimePickerFormat.Custom, ShowUpDown = true, CustomFormat = "HH:mm:ss" };
            p.ValueChanged += (s, e) => { if (!IsUpdatingDisplay) { IsModified = true; SetEditValue(Picker.Value, false); } };
            return p;
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTimeEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;

        private DateTimePicker Picker => (DateTimePicker)Inner;

        protected override bool ShowsButton(EditorButton b) => b.Visible && b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown;

        /// <summary>The time as a DateTime (today's date at midnight when empty).</summary>
        public DateTime Time
        {
            get => EditValue is DateTime d ? d : DateTime.Today;
            set => EditValue = value;
        }

        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                if (value is TimeSpan ts) value = DateTime.Today.Add(ts);
                base.EditValue = DateEdit.ToDate(value);
            }
        }

        protected override void OnPropertiesChanged()
        {
            // As in DateEdit, read-only disables the picker here, so the time greys out and cannot
            // take focus. In DevExpress, a read-only editor stays focusable.
            Picker.Enabled = !Properties.ReadOnly;
            Picker.CustomFormat = Properties.TimeFormat;
            base.OnPropertiesChanged();
        }

        protected override void ShowValue(object value)
        {
            var picker = Picker;
            if (value is DateTime d)
            {
                if (d < DateTimePicker.MinimumDateTime) d = DateTimePicker.MinimumDateTime;
                if (d > DateTimePicker.MaximumDateTime) d = DateTimePicker.MaximumDateTime;
                picker.CustomFormat = Properties.TimeFormat;
                if (picker.Value != d) picker.Value = d;
            }
            else picker.CustomFormat = " ";
        }

        protected override string GetDisplayedText() => EditValue is DateTime d ? Properties.GetDisplayText(d) : "";
        protected override void SetTextFromCode(string text) => EditValue = DateEdit.ToDate(text);
    }
}

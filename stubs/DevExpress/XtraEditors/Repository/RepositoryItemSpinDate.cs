// Stand-in for DevExpress (not served here): the settings of SpinEdit, DateEdit and TimeEdit. Written from the calls in
// src/, built on WinForms.
using System;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue, maxValue, increment = 1;
        private bool isFloatValue = true;

        protected override EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Combo);
        protected override BaseEdit CreateEditorCore() => new SpinEdit();

        /// <summary>The smallest value; MinValue = MaxValue = 0 means no limits.</summary>
        public decimal MinValue { get => minValue; set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; OnPropertiesChanged(); } }
        public decimal Increment { get => increment; set { increment = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get => isFloatValue; set { isFloatValue = value; OnPropertiesChanged(); } }

        internal bool HasLimits => minValue != 0 || maxValue != 0;

        /// <summary>The value brought within MinValue..MaxValue (whole when IsFloatValue is false).</summary>
        internal decimal Clamp(decimal v)
        {
            if (!isFloatValue) v = Math.Round(v, 0, MidpointRounding.AwayFromZero);
            if (HasLimits) { if (v < minValue) v = minValue; if (v > maxValue && maxValue >= minValue) v = maxValue; }
            return v;
        }

        /// <summary>Decimals shown: from the display format or mask, else 2 for float values, else 0.</summary>
        internal int Decimals
        {
            get
            {
                if (!isFloatValue) return 0;
                int d = EditValueHelper.DecimalsOf(DisplayFormat.FormatType != FormatType.None ? DisplayFormat.FormatString : "");
                if (d < 0) d = EditValueHelper.DecimalsOf(Mask.EditMask);
                if (d < 0) d = EditValueHelper.DecimalsOf(EditFormat.FormatString);
                return d < 0 ? 2 : Math.Min(d, 10);
            }
        }

        internal override object ParseText(string text) =>
            EditValueHelper.TryParseDecimal(text, out var d) ? (object)Clamp(d) : null;

        public override string GetDisplayText(object editValue)
        {
            if (EditValueHelper.IsNull(editValue)) return NullText;
            if (DisplayFormat.FormatType == FormatType.None && EditValueHelper.IsNumber(editValue) && !(Mask.UseMaskAsDisplayFormat && Mask.EditMask.Length > 0))
                return Convert.ToDecimal(editValue).ToString("N" + Decimals, CultureInfo.CurrentCulture);
            return base.GetDisplayText(editValue);
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private DateTime minValue = DateTime.MinValue, maxValue = DateTime.MinValue;

        public RepositoryItemDateEdit()
        {
            CalendarTimeProperties = new RepositoryItemTimeEdit();
        }

        protected override EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Combo);
        protected override BaseEdit CreateEditorCore() => new DateEdit();

        public RepositoryItemTimeEdit CalendarTimeProperties { get; }
        public DateTime MinValue { get => minValue; set { minValue = value; OnPropertiesChanged(); } }
        public DateTime MaxValue { get => maxValue; set { maxValue = value; OnPropertiesChanged(); } }
        public DefaultBoolean CalendarTimeEditing { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean VistaDisplayMode { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean VistaEditTime { get; set; } = DefaultBoolean.Default;

        /// <summary>The .NET date format shown: display format, else the date mask, else the short date pattern.</summary>
        internal string DateFormat => DateFormatOf(this, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);

        internal static string DateFormatOf(RepositoryItemTextEdit p, string fallback)
        {
            if (p.DisplayFormat.FormatType == FormatType.DateTime && !string.IsNullOrEmpty(p.DisplayFormat.FormatString))
                return StandardToCustom(p.DisplayFormat.FormatString);
            if (!string.IsNullOrEmpty(p.Mask.EditMask) && (p.Mask.IsDateTime || p.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.None))
                return StandardToCustom(p.Mask.EditMask);
            return fallback;
        }

        /// <summary>Turns a one-letter standard date format ("d", "g"...) into its pattern.</summary>
        private static string StandardToCustom(string f)
        {
            if (f.Length != 1) return f;
            var dtf = CultureInfo.CurrentCulture.DateTimeFormat;
            switch (f)
            {
                case "d": return dtf.ShortDatePattern;
                case "D": return dtf.LongDatePattern;
                case "t": return dtf.ShortTimePattern;
                case "T": return dtf.LongTimePattern;
                case "g": return dtf.ShortDatePattern + " " + dtf.ShortTimePattern;
                case "G": return dtf.ShortDatePattern + " " + dtf.LongTimePattern;
                case "f": return dtf.LongDatePattern + " " + dtf.ShortTimePattern;
                case "F": return dtf.FullDateTimePattern;
                default: return f;
            }
        }

        public override string GetDisplayText(object editValue)
        {
            if (EditValueHelper.IsNull(editValue)) return NullText;
            if (editValue is DateTime dt) return dt.ToString(DateFormat, CultureInfo.CurrentCulture);
            return base.GetDisplayText(editValue);
        }

        /// <summary>
        /// Typed text is read by DateTime.TryParse in the current culture, so neither DateFormat
        /// nor the edit mask affects how it is read, and text that does not parse gives null. In
        /// DevExpress, a date mask governs how the text is read.
        /// </summary>
        internal override object ParseText(string text) =>
            DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d) ? (object)d : null;
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        protected override EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Combo);
        protected override BaseEdit CreateEditorCore() => new TimeEdit();

        internal string TimeFormat => RepositoryItemDateEdit.DateFormatOf(this, CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);

        public override string GetDisplayText(object editValue)
        {
            if (editValue is DateTime dt) return dt.ToString(TimeFormat, CultureInfo.CurrentCulture);
            return base.GetDisplayText(editValue);
        }
    }
}

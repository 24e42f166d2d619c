// Stand-in for DevExpress (not served here): editor masks (MaskType, MaskProperties, MaskSettings) and the numeric mask
// manager marker type. The mask decides how typed text becomes the edit value and how values are shown; no key-by-key
// masking. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan, TimeSpanAdvancingCaret }

    public class MaskProperties
    {
        private MaskType maskType;
        private string editMask = "";
        private bool useMaskAsDisplayFormat;

        internal event EventHandler Changed;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public MaskType MaskType { get => maskType; set { maskType = value; OnChanged(); } }
        public string EditMask { get => editMask; set { editMask = value ?? ""; OnChanged(); } }
        public bool UseMaskAsDisplayFormat { get => useMaskAsDisplayFormat; set { useMaskAsDisplayFormat = value; OnChanged(); } }

        /// <summary>True when typed text is read as a number.</summary>
        internal bool IsNumeric => maskType == MaskType.Numeric;
        internal bool IsDateTime => maskType == MaskType.DateTime || maskType == MaskType.DateTimeAdvancingCaret;
    }

    /// <summary>Key/value mask settings ("MaskManagerType", "mask", ...); they set the matching MaskProperties.</summary>
    public class MaskSettings
    {
        private readonly MaskProperties mask;

        public MaskSettings() : this(new MaskProperties()) { }
        internal MaskSettings(MaskProperties mask) { this.mask = mask; }

        public void Set(string key, object value)
        {
            if (string.Equals(key, "MaskManagerType", StringComparison.OrdinalIgnoreCase) && value is Type t)
            {
                if (t == typeof(DevExpress.Data.Mask.NumericMaskManager)) mask.MaskType = MaskType.Numeric;
            }
            else if (string.Equals(key, "mask", StringComparison.OrdinalIgnoreCase))
            {
                mask.EditMask = Convert.ToString(value) ?? "";
            }
        }
    }
}

namespace DevExpress.Data.Mask
{
    /// <summary>Marks the numeric mask in MaskSettings.Set("MaskManagerType", typeof(NumericMaskManager)).</summary>
    public class NumericMaskManager { }
}

// Stand-in for DevExpress (not served here): FormatInfo, the display/edit format of columns and editors. Written from
// the calls in src/, built on WinForms.
using System;
using System.Globalization;

namespace DevExpress.Utils
{
    public partial class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        /// <summary>Formats a value with FormatString ("N2", "dd.MM.yyyy", "{0:N2} TL"...); null gives "".</summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            string fmt = FormatString;
            if (FormatType == FormatType.None || string.IsNullOrEmpty(fmt)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            try
            {
                if (fmt.Contains("{0")) return string.Format(CultureInfo.CurrentCulture, fmt, value);
                if (value is IFormattable f) return f.ToString(fmt, CultureInfo.CurrentCulture);
            }
            catch (FormatException) { }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}

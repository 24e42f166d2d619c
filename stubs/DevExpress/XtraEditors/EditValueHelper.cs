// Stand-in for DevExpress (not served here): shared helpers of the editors (value comparison, reading rows of a data
// source, formatting a value for display). Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors
{
    internal static class EditValueHelper
    {
        public static bool IsNull(object v) => v == null || v is DBNull;

        public static bool IsNumber(object v) =>
            v is byte || v is sbyte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong ||
            v is float || v is double || v is decimal;

        /// <summary>Equality that treats null and DBNull alike, numbers of different types by value (5 == 5L == 5m),
        /// and a number equal to its invariant text.</summary>
        public static bool ValuesEqual(object a, object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            if (Equals(a, b)) return true;
            if (IsNumber(a) && IsNumber(b))
            {
                try { return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture); }
                catch (OverflowException) { return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture); }
            }
            if (a is string || b is string || a.GetType().IsEnum || b.GetType().IsEnum)
                return string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.Ordinal);
            return false;
        }

        /// <summary>The rows of a data source (a list, a DataTable/DataSet through IListSource, or any enumerable).</summary>
        public static IList GetList(object dataSource)
        {
            if (dataSource == null) return new object[0];
            if (dataSource is IListSource src)
            {
                var l = src.GetList();
                if (src.ContainsListCollection && l != null && l.Count > 0 && l[0] is ITypedList)
                {
                    // A DataSet: use its first table.
                    var first = ((ITypedList)l).GetItemProperties(null);
                    if (first.Count > 0) return first[0].GetValue(l[0]) as IList ?? l;
                }
                return l ?? new object[0];
            }
            if (dataSource is IList list) return list;
            if (dataSource is IEnumerable en)
            {
                var a = new ArrayList();
                foreach (var o in en) a.Add(o);
                return a;
            }
            return new object[0];
        }

        /// <summary>The value of a field (column or property) of one row; the row itself when the member is empty.</summary>
        public static object GetMemberValue(object row, string member)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(member)) return row;
            if (row is System.Data.DataRow dr)
                return dr.Table.Columns.Contains(member) ? dr[member] : null;
            var pd = TypeDescriptor.GetProperties(row).Find(member, true);
            return pd?.GetValue(row);
        }

        /// <summary>The field names of the rows of a data source.</summary>
        public static string[] GetMemberNames(object dataSource)
        {
            if (dataSource is IListSource src) dataSource = GetList(dataSource);
            PropertyDescriptorCollection props = null;
            if (dataSource is ITypedList tl) props = tl.GetItemProperties(null);
            else
            {
                var list = GetList(dataSource);
                if (list.Count > 0 && list[0] != null) props = TypeDescriptor.GetProperties(list[0]);
                else
                {
                    var t = dataSource?.GetType();
                    var it = t == null ? null : ListItemType(t);
                    if (it != null) props = TypeDescriptor.GetProperties(it);
                }
            }
            if (props == null) return new string[0];
            var names = new string[props.Count];
            for (int i = 0; i < props.Count; i++) names[i] = props[i].Name;
            return names;
        }

        private static Type ListItemType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            foreach (var i in t.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>)) return i.GetGenericArguments()[0];
            return null;
        }

        /// <summary>Text for a value: the display format when set, else the mask when it is used as display format,
        /// else the value's own text; null gives "".</summary>
        public static string Format(object value, FormatInfo displayFormat, MaskProperties mask)
        {
            if (IsNull(value)) return "";
            if (displayFormat != null && displayFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(displayFormat.FormatString))
                return displayFormat.GetDisplayText(value);
            if (mask != null && mask.UseMaskAsDisplayFormat && !string.IsNullOrEmpty(mask.EditMask) && value is IFormattable f
                && (mask.IsNumeric || mask.IsDateTime))
            {
                try { return f.ToString(mask.EditMask, CultureInfo.CurrentCulture); } catch (FormatException) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Text for a value being edited: the edit format or the numeric mask, else the value's own text.</summary>
        public static string FormatForEdit(object value, FormatInfo editFormat, MaskProperties mask)
        {
            if (IsNull(value)) return "";
            if (editFormat != null && editFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(editFormat.FormatString))
                return editFormat.GetDisplayText(value);
            if (mask != null && (mask.IsNumeric || mask.IsDateTime) && !string.IsNullOrEmpty(mask.EditMask) && value is IFormattable f)
            {
                try { return f.ToString(mask.EditMask, CultureInfo.CurrentCulture); } catch (FormatException) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Reads typed text as a number in the current culture (also accepting the invariant form).</summary>
        public static bool TryParseDecimal(string text, out decimal value)
        {
            text = (text ?? "").Trim();
            if (text.Length == 0) { value = 0; return false; }
            if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value)) return true;
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>Number of decimals a numeric format string shows ("N2" → 2, "#,##0.00###" → 5), or -1 if unknown.</summary>
        public static int DecimalsOf(string format)
        {
            if (string.IsNullOrEmpty(format)) return -1;
            char c = char.ToUpperInvariant(format[0]);
            if ((c == 'N' || c == 'F' || c == 'C' || c == 'P') && (format.Length == 1 || char.IsDigit(format[1])))
                return format.Length == 1 ? 2 : int.TryParse(format.Substring(1), out int d) ? d : -1;
            if (c == 'D' && (format.Length == 1 || char.IsDigit(format[1]))) return 0;
            int dot = format.IndexOf('.');
            if (dot < 0) return format.IndexOfAny(new[] { '0', '#' }) >= 0 ? 0 : -1;
            int n = 0;
            for (int i = dot + 1; i < format.Length && (format[i] == '0' || format[i] == '#'); i++) n++;
            return n;
        }
    }
}

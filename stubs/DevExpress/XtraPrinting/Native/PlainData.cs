// Stand-in for DevExpress (not served here): reads rows and fields from a data source (lists, DataTable/DataView/DataSet, single objects) the way reports and links need it; Mono lacks part of ListBindingHelper. Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Native
{
    internal static class PlainData
    {
        /// <summary>The list named by dataMember under dataSource (or dataSource itself), as an object.</summary>
        public static object GetList(object dataSource, string dataMember)
        {
            if (dataSource == null) return null;
            if (dataSource is DataSet set)
            {
                if (string.IsNullOrEmpty(dataMember)) return set.Tables.Count > 0 ? set.Tables[0].DefaultView : null;
                return set.Tables.Contains(dataMember) ? set.Tables[dataMember].DefaultView : null;
            }
            try { return ListBindingHelper.GetList(dataSource, string.IsNullOrEmpty(dataMember) ? null : dataMember); }
            catch
            {
                object list = dataSource is IListSource ls ? ls.GetList() : dataSource;
                if (string.IsNullOrEmpty(dataMember)) return list;
                var first = AsList(list).FirstOrDefault();
                return first == null ? null : TypeDescriptor.GetProperties(first)[dataMember]?.GetValue(first);
            }
        }

        public static List<object> Rows(object dataSource, string dataMember) => AsList(GetList(dataSource, dataMember));

        public static List<object> AsList(object value)
        {
            if (value == null || value == DBNull.Value) return new List<object>();
            if (value is IListSource ls) value = ls.GetList();
            if (value is string || !(value is IEnumerable e)) return new List<object> { value };
            return e.Cast<object>().ToList();
        }

        /// <summary>The browsable fields of the rows of the list (typed lists, generic lists, or the first row).</summary>
        public static PropertyDescriptorCollection ItemProperties(object dataSource, string dataMember)
        {
            object list = GetList(dataSource, dataMember);
            if (list is IListSource ls) list = ls.GetList();
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            Type item = ItemType(list?.GetType());
            if (item == null && list != null && !(list is IEnumerable)) item = list.GetType();
            if (item == null)
            {
                var first = AsList(list).FirstOrDefault();
                if (first == null) return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
                return TypeDescriptor.GetProperties(first, new Attribute[] { BrowsableAttribute.Yes });
            }
            return TypeDescriptor.GetProperties(item, new Attribute[] { BrowsableAttribute.Yes });
        }

        /// <summary>T for T[], IEnumerable&lt;T&gt; and lists with a typed indexer; null otherwise.</summary>
        public static Type ItemType(Type t)
        {
            if (t == null || t == typeof(string)) return null;
            if (t.IsArray) return t.GetElementType();
            var en = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? t
                : t.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if (en != null) return en.GetGenericArguments()[0];
            if (typeof(IList).IsAssignableFrom(t))
            {
                var idx = t.GetProperty("Item", new[] { typeof(int) });
                if (idx != null && idx.PropertyType != typeof(object)) return idx.PropertyType;
            }
            return null;
        }
    }
}

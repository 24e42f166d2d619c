// Stand-in for DevExpress (not served here): the item types and collections held by editor properties (combo box
// items, radio group items, look-up columns) and InvalidValueExceptionEventArgs. Written from the calls in src/, built
// on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A list that tells its owner whenever it changes.</summary>
    public class NotifyingItemCollection<T> : IList<T>, IList
    {
        private readonly List<T> list = new List<T>();
        private int updateCount;
        private bool changedWhileLocked;

        /// <summary>Raised after the list changes (once per BeginUpdate/EndUpdate pair).</summary>
        internal event EventHandler CollectionChanged;

        protected void OnChanged()
        {
            if (updateCount > 0) { changedWhileLocked = true; return; }
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void BeginUpdate() => updateCount++;
        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0 && changedWhileLocked) { changedWhileLocked = false; OnChanged(); }
        }

        public T this[int index] { get => list[index]; set { list[index] = value; OnChanged(); } }
        public int Count => list.Count;
        public bool IsReadOnly => false;
        public int Add(T item) { list.Add(item); OnChanged(); return list.Count - 1; }
        public void AddRange(IEnumerable<T> items) { list.AddRange(items); OnChanged(); }
        public void Insert(int index, T item) { list.Insert(index, item); OnChanged(); }
        public bool Remove(T item) { bool r = list.Remove(item); if (r) OnChanged(); return r; }
        public void RemoveAt(int index) { list.RemoveAt(index); OnChanged(); }
        public void Clear() { list.Clear(); OnChanged(); }
        public bool Contains(T item) => list.Contains(item);
        public int IndexOf(T item) => list.IndexOf(item);
        public void CopyTo(T[] array, int index) => list.CopyTo(array, index);
        public IEnumerator<T> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();

        void ICollection<T>.Add(T item) => Add(item);
        object IList.this[int index] { get => list[index]; set => this[index] = (T)value; }
        bool IList.IsFixedSize => false;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => list;
        int IList.Add(object value) => Add((T)value);
        bool IList.Contains(object value) => value is T t && Contains(t);
        int IList.IndexOf(object value) => value is T t ? IndexOf(t) : -1;
        void IList.Insert(int index, object value) => Insert(index, (T)value);
        void IList.Remove(object value) { if (value is T t) Remove(t); }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
    }

    /// <summary>The items of a combo box editor (any objects; their text is shown).</summary>
    public class ComboBoxItemCollection : NotifyingItemCollection<object>
    {
        public void AddRange(object[] items) => base.AddRange(items);
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description ?? ""; }

        public object Value { get; set; }
        public string Description { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public override string ToString() => Description;
    }

    public class RadioGroupItemCollection : NotifyingItemCollection<RadioGroupItem>
    {
        public void AddRange(RadioGroupItem[] items) => base.AddRange(items);
        /// <summary>The index of the first item whose value equals the given one, or -1.</summary>
        internal int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++) if (DevExpress.XtraEditors.EditValueHelper.ValuesEqual(this[i].Value, value)) return i;
            return -1;
        }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName ?? ""; Caption = caption ?? ""; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }

        public string FieldName { get; set; } = "";
        public string Caption { get; set; } = "";
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
        public override string ToString() => Caption;
    }

    public class LookUpColumnInfoCollection : NotifyingItemCollection<LookUpColumnInfo>
    {
        public LookUpColumnInfo this[string fieldName]
        {
            get
            {
                foreach (var c in this) if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
                return null;
            }
        }
    }

    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(string errorText, Exception exception, object value)
        {
            ErrorText = errorText ?? ""; Exception = exception; Value = value;
        }
        public InvalidValueExceptionEventArgs() : this("", null, null) { }

        public string ErrorText { get; set; }
        public Exception Exception { get; }
        public object Value { get; }
        public string WindowCaption { get; set; } = "";
        public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;
    }

    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
}

// Stand-in for DevExpress (not served here): EditorButton (a button shown beside an editor's text), its collection and
// the ButtonPressed event data. Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        private string caption = "";
        private bool visible = true, enabled = true;
        private ButtonPredefines kind;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { this.kind = kind; Appearance.Changed += (s, e) => OnChanged(); }

        public ButtonPredefines Kind { get => kind; set { kind = value; OnChanged(); } }
        public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public string ToolTip { get; set; } = "";
        public object Tag { get; set; }
        /// <summary>The button's width in pixels; 0 or less lets the editor choose.</summary>
        public int Width { get; set; } = -1;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();

        /// <summary>Raised when a setting changes, so the editor showing the button can redraw it.</summary>
        internal event EventHandler Changed;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class EditorButtonCollection : IList<EditorButton>, IList
    {
        private readonly List<EditorButton> list = new List<EditorButton>();

        /// <summary>Raised after buttons are added, removed or changed.</summary>
        internal event EventHandler CollectionChanged;
        /// <summary>Called before buttons are added.</summary>
        internal event Action BeforeAdd;
        private void OnChanged() => CollectionChanged?.Invoke(this, EventArgs.Empty);

        public EditorButton this[int index] { get => list[index]; set { Detach(list[index]); list[index] = value; Attach(value); OnChanged(); } }
        public int Count => list.Count;
        public bool IsReadOnly => false;

        public int Add(EditorButton button) { BeforeAdd?.Invoke(); list.Add(button); Attach(button); OnChanged(); return list.Count - 1; }
        public void AddRange(EditorButton[] buttons) { BeforeAdd?.Invoke(); foreach (var b in buttons) { list.Add(b); Attach(b); } OnChanged(); }
        public void Insert(int index, EditorButton button) { BeforeAdd?.Invoke(); index = Math.Min(index, list.Count); list.Insert(index, button); Attach(button); OnChanged(); }
        public bool Remove(EditorButton button) { bool r = list.Remove(button); if (r) { Detach(button); OnChanged(); } return r; }
        public void RemoveAt(int index) { var b = list[index]; list.RemoveAt(index); Detach(b); OnChanged(); }
        public void Clear() { foreach (var b in list) Detach(b); list.Clear(); OnChanged(); }
        public bool Contains(EditorButton button) => list.Contains(button);
        public int IndexOf(EditorButton button) => list.IndexOf(button);
        public void CopyTo(EditorButton[] array, int index) => list.CopyTo(array, index);
        public IEnumerator<EditorButton> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();

        private void Attach(EditorButton b) { if (b != null) b.Changed += ButtonChanged; }
        private void Detach(EditorButton b) { if (b != null) b.Changed -= ButtonChanged; }
        private void ButtonChanged(object sender, EventArgs e) => OnChanged();

        void ICollection<EditorButton>.Add(EditorButton item) => Add(item);
        object IList.this[int index] { get => list[index]; set => this[index] = (EditorButton)value; }
        bool IList.IsFixedSize => false;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => list;
        int IList.Add(object value) => Add((EditorButton)value);
        bool IList.Contains(object value) => value is EditorButton b && Contains(b);
        int IList.IndexOf(object value) => value is EditorButton b ? IndexOf(b) : -1;
        void IList.Insert(int index, object value) => Insert(index, (EditorButton)value);
        void IList.Remove(object value) { if (value is EditorButton b) Remove(b); }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

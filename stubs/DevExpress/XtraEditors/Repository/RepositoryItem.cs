// Stand-in for DevExpress (not served here): RepositoryItem, the settings and events shared by an editor and by the
// grid cells that use it (GridColumn.ColumnEdit), and RepositoryItemCollection. Written from the calls in src/, built on
// WinForms.
//
// For the grid: CreateEditor() gives a live editor that uses this very item (so its settings and events apply), and
// GetDisplayText(value) gives a cell's text. RaiseButtonClick on RepositoryItemButtonEdit fires ButtonClick/ButtonPressed.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        private string nullText = "";
        private BorderStyles borderStyle;
        private int lockCount;
        private bool changedWhileLocked;

        public RepositoryItem()
        {
            Appearance.Changed += (s, e) => OnPropertiesChanged();
        }

        public string Name { get; set; } = "";

        /// <summary>The standalone editor that owns these settings (null for an item that lives in a grid).</summary>
        internal BaseEdit OwnerEdit { get; set; }

        public bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; OnPropertiesChanged(); } }
        public string NullText { get => nullText; set { nullText = value ?? ""; OnPropertiesChanged(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public event EventHandler EditValueChanged;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event EventHandler Leave;

        /// <summary>Raised after a setting changes, so the editor showing this item can apply it.</summary>
        internal event EventHandler PropertiesChanged;

        protected internal void OnPropertiesChanged()
        {
            if (lockCount > 0) { changedWhileLocked = true; return; }
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
        }

        public virtual void BeginInit() => lockCount++;
        public virtual void EndInit()
        {
            if (lockCount > 0 && --lockCount == 0 && changedWhileLocked) { changedWhileLocked = false; OnPropertiesChanged(); }
        }
        public void BeginUpdate() => BeginInit();
        public void EndUpdate() => EndInit();

        internal void RaiseEditValueChanged(object sender, EventArgs e) => EditValueChanged?.Invoke(sender, e);
        internal void RaiseKeyDown(object sender, KeyEventArgs e) => KeyDown?.Invoke(sender, e);
        internal void RaiseKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);
        internal void RaiseLeave(object sender, EventArgs e) => Leave?.Invoke(sender, e);

        /// <summary>A new editor of this item's kind that uses this item as its Properties (same settings, same events).</summary>
        public BaseEdit CreateEditor()
        {
            var edit = CreateEditorCore();
            edit.UseProperties(this);
            return edit;
        }

        protected virtual BaseEdit CreateEditorCore() => new TextEdit();

        /// <summary>The text a cell shows for the value.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            if (EditValueHelper.IsNull(editValue)) return nullText;
            return EditValueHelper.Format(editValue, DisplayFormat, null);
        }
    }

    /// <summary>The repository items kept by a grid (RepositoryItems.Add / AddRange).</summary>
    public class RepositoryItemCollection : NotifyingItemCollection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) => base.AddRange(items);
    }
}

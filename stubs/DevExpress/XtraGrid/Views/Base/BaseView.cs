// Stand-in for DevExpress (not served here): BaseView, the common part of grid views (name, owner grid, update locks, mouse/key events). Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        private int updateLock;
        private bool initializing;

        public string Name { get; set; } = "";
        public object Tag { get; set; }

        /// <summary>The grid that shows this view. Setting it makes the view known to the grid.</summary>
        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                if (value != null && !value.ViewCollection.Contains(this)) value.ViewCollection.Add(this);
                OnGridControlChanged();
            }
        }

        public bool IsFocusedView => gridControl != null && gridControl.FocusedView == this && gridControl.ContainsFocus;
        protected bool IsLockUpdate => updateLock > 0 || initializing;

        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event MouseEventHandler MouseWheel;

        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            OnEndInit();
        }

        public virtual void BeginUpdate() { updateLock++; }

        public virtual void EndUpdate()
        {
            if (updateLock > 0) updateLock--;
            if (updateLock == 0) OnEndUpdate();
        }


        public virtual void Focus() => gridControl?.Focus();
        public virtual void RefreshData() { }
        internal virtual void LayoutChanged() { }
        public virtual void Invalidate() => gridControl?.Invalidate(true);

        protected virtual void OnGridControlChanged() { }
        protected virtual void OnEndInit() { }
        protected virtual void OnEndUpdate() { }

        internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal void RaiseMouseWheel(MouseEventArgs e) => MouseWheel?.Invoke(this, e);

        /// <summary>Called by the grid when its DataSource (or DataMember) changes; populate: a view without columns gets the fields.</summary>
        internal virtual void OnDataSourceChanged(bool populate = true) { }

        /// <summary>Called by the grid when this view becomes (or stops being) its main view.</summary>
        internal virtual void Attach(GridControl grid) { }
        internal virtual void Detach() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Detach();
            base.Dispose(disposing);
        }
    }
}

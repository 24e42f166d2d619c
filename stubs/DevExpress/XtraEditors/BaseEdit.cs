// Stand-in for DevExpress (not served here): BaseEdit, the base of all editors. It hosts one WinForms control (the
// "inner" control that the user works with), keeps EditValue, forwards the inner control's keyboard, mouse and text
// events as its own, and applies its Properties (a RepositoryItem). Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    [DefaultEvent("EditValueChanged")]
    public class BaseEdit : Control
    {
        private RepositoryItem properties;
        private object editValue;
        private int displayLock;
        private string toolTip = "";

        public BaseEdit()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            properties.PropertiesChanged += PropertiesChangedHandler;
            Inner = CreateInnerControl();
            if (Inner != null)
            {
                Inner.Dock = DockStyle.Fill;
                // Mono's text box takes back its single-line height when its handle is made; lay it out again.
                Inner.HandleCreated += (s, e) => BeginInvoke((Action)(() => PerformLayout()));
                HookInner(Inner);
                Controls.Add(Inner);
            }
        }

        /// <summary>The WinForms control the user works with.</summary>
        protected internal Control Inner { get; }

        protected virtual Control CreateInnerControl() => null;
        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();

        protected override Size DefaultSize => new Size(100, 20);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties => properties;

        /// <summary>Makes this editor use the given item as its settings (used for grid cell editors).</summary>
        internal void UseProperties(RepositoryItem item)
        {
            if (item == null || item == properties) return;
            properties.PropertiesChanged -= PropertiesChangedHandler;
            if (properties.OwnerEdit == this) properties.OwnerEdit = null;
            properties = item;
            properties.PropertiesChanged += PropertiesChangedHandler;
            OnPropertiesChanged();
        }

        private void PropertiesChangedHandler(object sender, EventArgs e) => OnPropertiesChanged();

        /// <summary>Applies the Properties to the inner control.</summary>
        protected virtual void OnPropertiesChanged()
        {
            ApplyAppearance(properties.Appearance);
            UpdateDisplay();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            OnPropertiesChanged();
        }

        protected void ApplyAppearance(AppearanceObject app)
        {
            var target = Inner ?? this;
            if (app.Options.UseFont && app.FontOrNull != null && !Equals(Font, app.FontOrNull)) Font = app.FontOrNull;
            if (app.Options.UseForeColor && !app.ForeColor.IsEmpty) target.ForeColor = app.ForeColor;
            if (app.Options.UseBackColor && !app.BackColor.IsEmpty)
            {
                try { target.BackColor = app.BackColor; } catch (ArgumentException) { }
            }
        }

        // ---- value ----

        [Bindable(true), DefaultValue(null)]
        public virtual object EditValue
        {
            get => editValue;
            set => SetEditValue(value, true);
        }

        public event EventHandler EditValueChanged
        {
            add => properties.EditValueChanged += value;
            remove => properties.EditValueChanged -= value;
        }

        /// <summary>Stores a new value; shows it in the inner control when updateDisplay; raises EditValueChanged when it changed.</summary>
        protected void SetEditValue(object value, bool updateDisplay)
        {
            if (value is DBNull) value = null;
            bool changed = !Equals(editValue, value);
            editValue = value;
            if (updateDisplay) UpdateDisplay();
            if (changed) OnEditValueChanged();
        }

        protected virtual void OnEditValueChanged()
        {
            properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        /// <summary>Shows the current value in the inner control without raising change events from it.</summary>
        protected void UpdateDisplay()
        {
            if (Inner == null) return;
            displayLock++;
            try { ShowValue(editValue); }
            finally { displayLock--; }
        }

        /// <summary>True while the editor itself is writing to the inner control.</summary>
        protected bool IsUpdatingDisplay => displayLock > 0;

        protected virtual void ShowValue(object value) { }

        public bool IsEditorActive => ContainsFocus;
        public new bool Focused => ContainsFocus;

        public virtual bool IsModified { get; set; }

        // ---- text ----

        public override string Text
        {
            get => Inner != null ? GetDisplayedText() : base.Text;
            set { if (Inner != null) SetTextFromCode(value ?? ""); else base.Text = value; }
        }

        protected virtual string GetDisplayedText() => Inner.Text;
        protected virtual void SetTextFromCode(string text) => Inner.Text = text;

        // ---- focus, tool tips ----

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (Inner != null && Inner.CanFocus) Inner.Focus();
        }

        protected override void Select(bool directed, bool forward)
        {
            if (Inner != null && Inner.CanSelect) Inner.Select();
            else base.Select(directed, forward);
        }

        public virtual void SelectAll() { }

        public string ToolTip
        {
            get => toolTip;
            set { toolTip = value ?? ""; ToolTipHelper.Set(this, toolTip); if (Inner != null) ToolTipHelper.Set(Inner, toolTip); }
        }



        public bool ReadOnly { get => properties.ReadOnly; set => properties.ReadOnly = value; }

        // ---- events of the inner control ----

        private void HookInner(Control c)
        {
            c.KeyDown += (s, e) => OnKeyDown(e);
            c.KeyUp += (s, e) => OnKeyUp(e);
            c.KeyPress += (s, e) => OnKeyPress(e);
            c.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            c.Click += (s, e) => OnClick(e);
            c.DoubleClick += (s, e) => OnDoubleClick(e);
            c.MouseDown += (s, e) => OnMouseDown(Translate(c, e));
            c.MouseUp += (s, e) => OnMouseUp(Translate(c, e));
            c.MouseClick += (s, e) => OnMouseClick(Translate(c, e));
            c.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Translate(c, e));
            c.MouseMove += (s, e) => OnMouseMove(Translate(c, e));
            c.MouseWheel += (s, e) => OnMouseWheel(Translate(c, e));
            c.MouseEnter += (s, e) => OnMouseEnter(e);
            c.MouseLeave += (s, e) => OnMouseLeave(e);
            c.TextChanged += (s, e) => { OnInnerTextChanged(); OnTextChanged(e); };
        }

        private MouseEventArgs Translate(Control c, MouseEventArgs e)
        {
            var p = PointToClient(c.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        /// <summary>Called when the user changed the inner control's text.</summary>
        protected virtual void OnInnerTextChanged() { }

        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (!e.Handled) properties.RaiseKeyDown(this, e); }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); if (!e.Handled) properties.RaiseKeyUp(this, e); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); properties.RaiseLeave(this, e); }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                properties.PropertiesChanged -= PropertiesChangedHandler;
                if (properties.OwnerEdit == this) properties.OwnerEdit = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>One shared WinForms ToolTip for the plain tool tips of the stand-in controls.</summary>
    internal static class ToolTipHelper
    {
        private static ToolTip tip;

        public static void Set(Control c, string text)
        {
            if (c == null) return;
            if (tip == null)
            {
                if (string.IsNullOrEmpty(text)) return;
                tip = new ToolTip();
            }
            tip.SetToolTip(c, string.IsNullOrEmpty(text) ? null : text);
        }
    }
}

// Stand-in for DevExpress (not served here): SplitContainerControl (two panels with a draggable splitter between them)
// and SplitterControl (a WinForms Splitter). Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    /// <summary>One of the two panels of a SplitContainerControl (no caption by default).</summary>
    public class SplitGroupPanel : GroupControl
    {
        public SplitGroupPanel()
        {
            ShowCaption = false;
            BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }
    }

    public class SplitContainerControl : Control, ISupportInitialize
    {
        private const int SplitterWidth = 6;
        private bool horizontal = true;
        private int splitterPosition = 100;
        private SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        private SplitPanelVisibility panelVisibility = SplitPanelVisibility.Both;
        private bool dragging;
        private int dragOffset;
        private int initCount;

        public SplitContainerControl()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            Panel1 = new SplitGroupPanel { Name = "Panel1" };
            Panel2 = new SplitGroupPanel { Name = "Panel2" };
            Controls.Add(Panel1);
            Controls.Add(Panel2);
        }

        protected override Size DefaultSize => new Size(400, 200);

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }

        public event EventHandler SplitterPositionChanged;
        public event EventHandler SplitterMoved;

        /// <summary>True: the panels are side by side (left/right); false: one above the other.</summary>
        public bool Horizontal { get => horizontal; set { horizontal = value; PerformLayout(); Invalidate(); } }

        public SplitFixedPanel FixedPanel { get => fixedPanel; set { fixedPanel = value; PerformLayout(); } }

        public SplitPanelVisibility PanelVisibility { get => panelVisibility; set { panelVisibility = value; PerformLayout(); } }

        /// <summary>The size of the fixed panel (Panel2 when FixedPanel is Panel2, otherwise Panel1).</summary>
        public int SplitterPosition
        {
            get => splitterPosition;
            set
            {
                if (value < 0) value = 0;
                if (splitterPosition == value) return;
                splitterPosition = value;
                PerformLayout();
                Invalidate();
                SplitterPositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private int Extent => horizontal ? ClientSize.Width : ClientSize.Height;

        /// <summary>Where the splitter starts, measured from the left (or top).</summary>
        private int SplitterStart
        {
            get
            {
                int extent = Extent;
                // Any FixedPanel other than Panel2, including None, is laid out here as if Panel1
                // were fixed, so Panel1 keeps its size when the control is resized. In DevExpress,
                // None resizes both panels in proportion.
                int pos = fixedPanel == SplitFixedPanel.Panel2 ? extent - SplitterWidth - splitterPosition : splitterPosition;
                return Math.Max(0, Math.Min(pos, Math.Max(0, extent - SplitterWidth)));
            }
        }

        private Rectangle SplitterBounds
        {
            get
            {
                if (panelVisibility != SplitPanelVisibility.Both) return Rectangle.Empty;
                int s = SplitterStart;
                return horizontal ? new Rectangle(s, 0, SplitterWidth, ClientSize.Height) : new Rectangle(0, s, ClientSize.Width, SplitterWidth);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (initCount > 0) return;
            var r = ClientRectangle;
            Panel1.Visible = panelVisibility != SplitPanelVisibility.Panel2;
            Panel2.Visible = panelVisibility != SplitPanelVisibility.Panel1;
            if (panelVisibility == SplitPanelVisibility.Panel1) { Panel1.Bounds = r; return; }
            if (panelVisibility == SplitPanelVisibility.Panel2) { Panel2.Bounds = r; return; }
            int s = SplitterStart;
            if (horizontal)
            {
                Panel1.Bounds = new Rectangle(0, 0, s, r.Height);
                Panel2.Bounds = new Rectangle(s + SplitterWidth, 0, Math.Max(0, r.Width - s - SplitterWidth), r.Height);
            }
            else
            {
                Panel1.Bounds = new Rectangle(0, 0, r.Width, s);
                Panel2.Bounds = new Rectangle(0, s + SplitterWidth, r.Width, Math.Max(0, r.Height - s - SplitterWidth));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var b = SplitterBounds;
            if (b.IsEmpty) return;
            e.Graphics.FillRectangle(SystemBrushes.Control, b);
            if (horizontal) e.Graphics.DrawLine(SystemPens.ControlDark, b.X + b.Width / 2, b.Y, b.X + b.Width / 2, b.Bottom);
            else e.Graphics.DrawLine(SystemPens.ControlDark, b.X, b.Y + b.Height / 2, b.Right, b.Y + b.Height / 2);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !SplitterBounds.Contains(e.Location)) return;
            dragging = true;
            Capture = true;
            dragOffset = (horizontal ? e.X : e.Y) - SplitterStart;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging)
            {
                Cursor = SplitterBounds.Contains(e.Location) ? (horizontal ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
                return;
            }
            int start = Math.Max(0, Math.Min((horizontal ? e.X : e.Y) - dragOffset, Extent - SplitterWidth));
            SplitterPosition = fixedPanel == SplitFixedPanel.Panel2 ? Extent - SplitterWidth - start : start;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging) return;
            dragging = false;
            Capture = false;
            SplitterMoved?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0 && --initCount == 0) PerformLayout(); }
    }

    public class SplitterControl : Splitter
    {
    }
}

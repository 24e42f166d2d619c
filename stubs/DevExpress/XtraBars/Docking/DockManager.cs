// Stand-in for DevExpress (not served here): DockManager and DockPanel. A dock panel is a WinForms panel docked to an
// edge of the form, with a title bar and a close button; Visibility shows or hides it. Written from the calls in src/,
// built on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    /// <summary>AutoHide panels are shown like visible ones (the stand-in does not slide them away).</summary>
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockManager : Component
    {
        private readonly List<DockPanel> panels = new List<DockPanel>();

        public DockManager(ContainerControl form) { Form = form; }

        public ContainerControl Form { get; }

        /// <summary>Adds a panel docked to the given edge of the form.</summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = new DockPanel();
            panel.Dock = ToDockStyle(dock);
            panels.Add(panel);
            if (Form != null)
            {
                Form.Controls.Add(panel);
                // Docked before the fill area of the form: the control added last would otherwise be laid out first.
                Form.Controls.SetChildIndex(panel, 0);
            }
            return panel;
        }

        /// <summary>Lays the form out again, so panels shown or hidden take their place at once.</summary>
        public void ForceInitialize() => Form?.PerformLayout();

        internal static DockStyle ToDockStyle(DockingStyle dock)
        {
            switch (dock)
            {
                case DockingStyle.Top: return DockStyle.Top;
                case DockingStyle.Bottom: return DockStyle.Bottom;
                case DockingStyle.Left: return DockStyle.Left;
                case DockingStyle.Fill: return DockStyle.Fill;
                case DockingStyle.Float: return DockStyle.None;
                default: return DockStyle.Right;
            }
        }
    }

    /// <summary>The area of a dock panel under its title bar, where the content goes.</summary>
    public class ControlContainer : Panel { }

    [ToolboxItem(false)]
    public class DockPanel : Panel
    {
        private readonly Label title;
        private DockVisibility visibility = DockVisibility.Visible;

        public DockPanel()
        {
            Width = 250;
            ControlContainer = new ControlContainer { Dock = DockStyle.Fill };
            title = new Label
            {
                Dock = DockStyle.Top,
                Height = 24,
                TextAlign = ContentAlignment.MiddleLeft,
                BackColor = SystemColors.ActiveCaption,
                ForeColor = SystemColors.ActiveCaptionText,
                Padding = new Padding(4, 0, 0, 0),
            };
            var close = new Button { Text = "×", Dock = DockStyle.Right, Width = 24, FlatStyle = FlatStyle.Flat, TabStop = false };
            close.FlatAppearance.BorderSize = 0;
            close.Click += (s, e) => Visibility = DockVisibility.Hidden;
            title.Controls.Add(close);
            Controls.Add(ControlContainer);
            Controls.Add(title);
        }

        public ControlContainer ControlContainer { get; }

        public override string Text
        {
            get => title?.Text ?? base.Text;
            set { base.Text = value; if (title != null) title.Text = value; }
        }

        public DockVisibility Visibility
        {
            get => visibility;
            set
            {
                if (visibility == value) return;
                visibility = value;
                base.Visible = value != DockVisibility.Hidden;
            }
        }
    }
}

// Stand-in for DevExpress (not served here): XtraTabControl (a WinForms TabControl) and XtraTabPage (a TabPage).
// Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPageImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { UseVisualStyleBackColor = true; }

        public XtraTabPageImageOptions ImageOptions { get; } = new XtraTabPageImageOptions();
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        /// <summary>The shown page (null when there is none).</summary>
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set
            {
                pendingPage = null;
                if (value == null) return;
                if (TabPages.Contains(value)) SelectedTab = value;
                else pendingPage = value; // selected once it is added
            }
        }

        private XtraTabPage pendingPage;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (pendingPage != null && e.Control == pendingPage) { var p = pendingPage; pendingPage = null; SelectedTab = p; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

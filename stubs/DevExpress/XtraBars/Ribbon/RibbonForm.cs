// Stand-in for DevExpress (not served here): RibbonForm, a form that shows a ribbon and a status bar. It keeps an MDI
// client (or any fill-docked child) docked last, so the ribbon, status bar and side panels keep their room. Written from
// the calls in src/, built on WinForms.
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        private RibbonControl ribbon;

        public RibbonControl Ribbon
        {
            get => ribbon;
            set
            {
                ribbon = value;
                if (ribbon != null && ribbon.Parent == null) Controls.Add(ribbon);
            }
        }

        public RibbonStatusBar StatusBar { get; set; }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Docking runs from the last child to the first; the MDI client fills what is left, so it goes first in
            // the list. A panel brought to the front afterwards is put back behind it.
            var mdi = Controls.OfType<MdiClient>().FirstOrDefault();
            if (mdi != null && Controls.GetChildIndex(mdi) != 0) Controls.SetChildIndex(mdi, 0);
            base.OnLayout(levent);
        }
    }
}

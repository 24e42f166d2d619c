// Stand-in for DevExpress (not served here): ListBoxControl, a WinForms ListBox with an appearance. Written from the
// calls in src/, built on WinForms.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class ListBoxControl : ListBox
    {
        public ListBoxControl()
        {
            IntegralHeight = false;
            Appearance.Changed += (s, e) => AppearanceApplier.Apply(Appearance, this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public int ItemCount => Items.Count;
    }
}

// Stand-in for DevExpress (not served here): DXMouseEventArgs, mouse arguments that a handler can mark Handled. Controls
// that want to honour Handled raise their mouse events with this type. Written from the calls in src/, built on WinForms.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public partial class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta) { }

        public DXMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }

        public bool Handled { get; set; }

        /// <summary>The same object when it already is a DXMouseEventArgs, otherwise a copy (marking it handled then
        /// changes nothing for the sender).</summary>
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            if (e is DXMouseEventArgs dx) return dx;
            return e == null ? new DXMouseEventArgs(MouseButtons.None, 0, 0, 0, 0) : new DXMouseEventArgs(e);
        }
    }
}

/*
 * Adds report entries to the reports tree, showing an indented, bulleted caption while the node's
 * Tag keeps the plain report key.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace LORBETOR._4
{
    public partial class frmRaporlar : XtraForm
    {
        private TreeListNode RaporDugumuEkle(TreeListNode parent, string reportKey, string displayTitle = null)
        {
            // Without a display title the key itself becomes the caption.
            string title = "   • " + (displayTitle ?? reportKey);
            TreeListNode node = treeRaporlar.AppendNode(new object[] { title }, parent);
            node.Tag = reportKey;
            return node;
        }
    }
}

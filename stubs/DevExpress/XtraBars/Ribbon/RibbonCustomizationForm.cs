// Stand-in for DevExpress (not served here): the ribbon customization dialog, a tree of pages, groups and items where
// each item's check box says whether it is shown. Written from the calls in src/, built on WinForms.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Localization;

namespace DevExpress.XtraBars.Ribbon
{
    internal class RibbonCustomizationForm : Form
    {
        private readonly RibbonControl ribbon;
        private readonly TreeView tree;

        internal RibbonCustomizationForm(RibbonControl ribbon)
        {
            this.ribbon = ribbon;
            Text = BarLocalizer.Active.GetLocalizedString(BarString.CustomizationEditFormCaption);
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(420, 520);
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;

            tree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
            foreach (var page in ribbon.Pages.Where(p => p.Visible))
            {
                var pn = tree.Nodes.Add(page.Text);
                foreach (var group in page.Groups)
                {
                    var gn = pn.Nodes.Add(group.Text);
                    foreach (var link in group.ItemLinks.Where(l => l.Item != null && !string.IsNullOrWhiteSpace(l.Item.Caption)))
                        gn.Nodes.Add(new TreeNode(link.Item.Caption) { Tag = link.Item, Checked = link.Item.IsShown });
                    gn.Checked = gn.Nodes.Cast<TreeNode>().Any(n => n.Checked);
                }
                pn.Checked = pn.Nodes.Cast<TreeNode>().Any(n => n.Checked);
            }
            tree.ExpandAll();
            tree.AfterCheck += (s, e) =>
            {
                if (e.Action == TreeViewAction.Unknown) return;
                foreach (TreeNode child in e.Node.Nodes) { child.Checked = e.Node.Checked; foreach (TreeNode c2 in child.Nodes) c2.Checked = e.Node.Checked; }
            };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(4) };
            var cancel = new Button { Text = "İptal", DialogResult = DialogResult.Cancel, Width = 90 };
            var ok = new Button { Text = "Tamam", DialogResult = DialogResult.OK, Width = 90 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(tree);
            Controls.Add(buttons);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // This stub only sets the items' Visibility from their check boxes, on OK. The
            // DevExpress customization form also lets the user add, rename and reorder pages and
            // groups, which this stub does not offer.
            if (DialogResult != DialogResult.OK) return;
            foreach (TreeNode pn in tree.Nodes)
                foreach (TreeNode gn in pn.Nodes)
                    foreach (TreeNode n in gn.Nodes)
                        if (n.Tag is BarItem item)
                            item.Visibility = n.Checked ? BarItemVisibility.Always : BarItemVisibility.Never;
        }
    }
}

using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>Editors of the DevExpress stand-in as the program's screens use them (under Xvfb).</summary>
[Collection("db")]
public class EditorTests
{
    [Fact]
    public void ReportTreeSearchBoxShowsOnlyTheReportsWhoseNamesMatch()
    {
        TestDb.Fresh();
        using var frm = new frmRaporlar();
        frm.Show();
        var shown = Ekran.Alan<TreeList>(frm, "treeRaporlar").Controls.OfType<TreeView>().Single();
        List<string> Reports()
        {
            var list = new List<string>();
            void Walk(TreeNodeCollection nodes) { foreach (TreeNode n in nodes) { if (n.Nodes.Count == 0) list.Add(n.Text); Walk(n.Nodes); } }
            Walk(shown.Nodes);
            return list;
        }
        int all = Reports().Count;

        // frmRaporlar's search box is a SearchControl whose Client is the report tree.
        var search = Ekran.Alan<SearchControl>(frm, "searchTree");
        search.Text = "kritik";
        Assert.NotEmpty(Reports());
        Assert.All(Reports(), r => Assert.Contains("kritik", r.ToLower(new System.Globalization.CultureInfo("tr-TR"))));

        search.Text = "";
        Assert.Equal(all, Reports().Count);
    }
}

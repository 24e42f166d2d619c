using System.Reflection;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The report tree of frmRaporlar, built by the form's own Load on a fresh database (under Xvfb).</summary>
[Collection("db")]
public class RaporlarTests
{
    [Fact]
    public void TreeHoldsANodeForEveryReportKeyOfTheReportSwitch()
    {
        TestDb.Fresh();
        using var frm = new frmRaporlar();
        frm.Show();

        const BindingFlags gizli = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        var tree = (TreeList)typeof(frmRaporlar).GetField("treeRaporlar", gizli).GetValue(frm);
        var dugumler = new HashSet<string>();
        void Topla(IEnumerable<TreeListNode> nodes)
        {
            foreach (var n in nodes) { dugumler.Add(n.Tag as string); Topla(n.Nodes); }
        }
        Topla(tree.Nodes);

        // The report switch (BtnRaporGetir_Click and YeniDepoVeVaryantRaporSqlOlustur) compares the
        // selected node's key with the RAP_ constants: one report each, 71 in all.
        var anahtarlar = typeof(frmRaporlar).GetFields(gizli)
            .Where(f => f.IsLiteral && f.Name.StartsWith("RAP_"))
            .Select(f => (string)f.GetValue(null)).ToList();
        Assert.Equal(71, anahtarlar.Count);
        Assert.Empty(anahtarlar.Where(k => !dugumler.Contains(k)));
    }

    /// <summary>Genel Stok Envanter with its lower detail panel shown: the splitter docks between the report grid and the panel.</summary>
    [Fact]
    public void LowerDetailSplitterSitsBetweenTheGridAndThePanel()
    {
        var basliklar = new List<string>();
        Ekran.Calistir(basliklar, null, () =>
        {
            var frm = new frmRaporlar();
            frm.Show();
            Ekran.Pompala(500);
            var agac = Ekran.Alan<TreeList>(frm, "treeRaporlar");
            string rapor = (string)typeof(frmRaporlar).GetField("RAP_STOK_ENVANTER", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            TreeListNode Bul(IEnumerable<TreeListNode> d) => d.Select(n => n.Tag as string == rapor ? n : Bul(n.Nodes)).FirstOrDefault(n => n != null);
            agac.FocusedNode = Bul(agac.Nodes);
            Ekran.Pompala(500);
            var panel = Ekran.Alan<Control>(frm, "pnlAltDetayContainer");
            var ayirici = Ekran.Alan<Control>(frm, "splitterAltDetay");
            Assert.True(panel.Visible && ayirici.Visible);
            Assert.Equal(panel.Top, ayirici.Bottom);
            frm.Dispose();
        });
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
    }

    /// <summary>A click on the expand button of an expanded category in the report tree collapses it.</summary>
    [Fact]
    public void ClickOnACategorysExpandButtonCollapsesIt()
    {
        var basliklar = new List<string>();
        bool once = false, sonra = true;
        Ekran.Calistir(basliklar, null, () =>
        {
            var frm = new frmRaporlar();
            frm.Show();
            Ekran.Pompala(500);
            var agac = Ekran.Alan<TreeList>(frm, "treeRaporlar");
            var ic = (TreeView)typeof(TreeList).GetProperty("InnerTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(agac);
            TreeNode Dugum(TreeListNode n) => (TreeNode)typeof(TreeListNode).GetProperty("TreeNode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(n);
            // A category in view: the tree is scrolled to the focused report.
            var kategori = agac.Nodes.First(n => n.HasChildren && Dugum(n).Bounds.Top >= 0 && Dugum(n).Bounds.Bottom <= ic.ClientSize.Height);
            var dugum = Dugum(kategori);
            // The +/- box stands left of the node's text, within one indent.
            var tik = new MouseEventArgs(MouseButtons.Left, 1, dugum.Bounds.Left - 8, dugum.Bounds.Top + dugum.Bounds.Height / 2, 0);
            once = kategori.Expanded;
            foreach (var olay in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(Control).GetMethod(olay, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ic, new object[] { tik });
            Ekran.Pompala(300);
            sonra = kategori.Expanded;
            frm.Dispose();
        });
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        Assert.True(once);
        Assert.False(sonra);
    }
}

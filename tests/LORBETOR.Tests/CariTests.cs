using System.Data;
using System.Reflection;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The account card frmCariEkleDuzenle, saved through its own Kaydet handler on a fresh database.</summary>
[Collection("db")]
public class CariTests
{
    /// <summary>The card with its warning box turned into a list, so a refusal does not wait for a click.</summary>
    private sealed class Kart : frmCariEkleDuzenle
    {
        public readonly List<string> Uyarilar = new();
        public Kart() : base(0) { }
        protected override void Uyari(string mesaj, Control alan) => Uyarilar.Add(mesaj);
        public void Yaz(string alan, string metin) => Controls.Find(alan, true)[0].Text = metin;
        public void Kaydet() => btnKaydet_Click(this, EventArgs.Empty);
    }

    [Fact]
    public void NewAccountIsStoredWithGeneratedCodeAndReturnsOk()
    {
        TestDb.Fresh();
        using var kart = new Kart();
        kart.Yaz("txtAdSoyad", "Deneme Ticaret");
        kart.Yaz("txtTelefon", "0212 555 00 00");
        kart.Kaydet();

        Assert.Empty(kart.Uyarilar);
        Assert.Equal(DialogResult.OK, kart.DialogResult);
        using var conn = TestDb.Open();
        using var cmd = new SqlCommand("SELECT CariKodu, CariTipi, Telefon, AktifMi FROM Cariler WHERE AdSoyad = 'Deneme Ticaret'", conn);
        using var r = cmd.ExecuteReader();
        Assert.True(r.Read());
        Assert.Equal("M000001", r["CariKodu"]);
        Assert.Equal("Müşteri", r["CariTipi"]);
        Assert.Equal("0212 555 00 00", r["Telefon"]);
        Assert.True(Convert.ToBoolean(r["AktifMi"]));
    }

    [Fact]
    public void SaveWithoutTitleIsRefused()
    {
        TestDb.Fresh();
        using var kart = new Kart();
        kart.Yaz("txtTelefon", "0212 555 00 00");
        kart.Kaydet();

        Assert.Single(kart.Uyarilar);
        Assert.NotEqual(DialogResult.OK, kart.DialogResult);
        Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM Cariler WHERE CariTipi <> 'Kasa'")));
    }

    /// <summary>Hızlı Satış's account picker on an active account whose type was never set (NULL): listed as a customer.</summary>
    [Fact]
    public void QuickPickerListsAnAccountWithoutAType()
    {
        TestDb.Fresh();
        TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) VALUES ('M000001', 'Tipsiz Ticaret', NULL, 1)");
        using var dlg = new frmCariHizliSecimDialog();
        var dt = (DataTable)typeof(frmCariHizliSecimDialog).GetField("dtCariler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);

        var satir = Assert.Single(dt.Rows.Cast<DataRow>(), r => (string)r["AdSoyad"] == "Tipsiz Ticaret");
        Assert.Equal("Müşteri", satir["CariTipi"]);
    }
}

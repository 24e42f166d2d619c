using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

[Collection("db")]
public class SenetTests
{
    /// <summary>A customer's note collected in cash enters the cash book as cash in, as a collected cheque does.</summary>
    [Fact]
    public void CollectedNoteEntersTheCashBookAsCashIn()
    {
        TestDb.Fresh();
        int senetId = CekSenetServisi.SenetKaydet(new SenetModel { SenetNo = "S-1", Tutar = 800m, Borclu = "Deneme Ticaret", PortfoyNo = CekSenetServisi.SonrakiSenetPortfoyNoUret() });
        CekSenetServisi.SenetDurumGuncelle(senetId, "Tahsil Edildi", DateTime.Now, kasayaIsle: true);

        Assert.Equal("Nakit Giriş", TestDb.Scalar("SELECT IslemTipi FROM KasaHareketleri WHERE Tutar = 800"));
    }
}

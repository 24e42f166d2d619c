/*
 * Takes a backup on frmYedekle after adding one depot, adds another, then restores, answering the
 * confirmation with Yes; the depots must return to the backed-up set.
 */
using DevExpress.XtraEditors;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>Yedekle & Geri Yükle: a backup taken on the screen and restored later brings the database back to it.</summary>
[Collection("db")]
public class YedekleTests
{
    [Fact]
    public void RestoringABackupBringsBackItsRowsAndDropsLaterOnes()
    {
        var basliklar = new List<string>();
        // A unique temp name, deleted in finally whatever the outcome.
        string yedek = Path.Combine(Path.GetTempPath(), "yedek_" + Guid.NewGuid().ToString("N") + ".bak");
        try
        {
            Ekran.Calistir(basliklar, "Yes", () =>
            {
                TestDb.Scalar("INSERT INTO Depolar (DepoKodu, DepoAdi, VarsayilanMi, AktifMi) VALUES ('DEP-02', 'YEDEK DEPO', 0, 1)");
                var frm = new frmYedekle();
                frm.Show();
                Ekran.Pompala(500);
                Ekran.Alan<TextEdit>(frm, "txtBackupPath").Text = yedek;
                Ekran.Alan<SimpleButton>(frm, "btnBackup").PerformClick();
                // Added after the backup, so the restore must drop it.
                TestDb.Scalar("INSERT INTO Depolar (DepoKodu, DepoAdi, VarsayilanMi, AktifMi) VALUES ('DEP-03', 'SONRAKI DEPO', 0, 1)");
                Ekran.Alan<TextEdit>(frm, "txtRestorePath").Text = yedek;
                Ekran.Alan<SimpleButton>(frm, "btnRestore").PerformClick();
                Ekran.Pompala(300);
                frm.Dispose();
            });

            // Both captions must have been recorded: the restore confirmation and its completion.
            Assert.Contains("Kritik Onay", basliklar);
            Assert.Contains("Geri Yükleme Tamamlandı", basliklar);
            Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
            // Names in DepoID order: the existing MERKEZ DEPO, then YEDEK DEPO from before the
            // backup, with SONRAKI DEPO gone.
            Assert.Equal("MERKEZ DEPO|YEDEK DEPO", TestDb.Scalar("SELECT group_concat(DepoAdi, '|') FROM (SELECT DepoAdi FROM Depolar ORDER BY DepoID)"));
        }
        finally { File.Delete(yedek); }
    }
}

/*
 * Handles the checkout side of the quick-sale form. It recomputes basket totals and change from
 * the in-memory basket table, runs the optional stock and credit-limit checks, gets POS approval
 * for card payments and writes the finished sale to SQL Server. HesaplaGenelToplam fills the
 * shared fields _araToplam, _toplamKdv, _toplamAdet and _genelToplam, and may reset
 * _genelIskontoTutar. The checks and SatisTamamla read these fields later, so totals must be
 * recalculated whenever the basket or discount changes. KrediKartiSatisBaslat and ParcaliOdemeYap
 * put card payments behind POS approval before handing off to the sale-completion methods.
 * SatisTamamla validates first, then records the receipt, its lines, stock exits and account
 * entries in one transaction, and prints and resets the form only after a commit.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LORBETOR._4;
using DevExpress.XtraPrinting.BarCode;

namespace LORBETOR._4
{
    public partial class frmHizliSatis : DevExpress.XtraEditors.XtraForm
    {
        // ============================================================
        // YARDIMCI / HESAPLAMA METODLARI
        // ============================================================

        private void HesaplaGenelToplam()
        {
            // Totals are rebuilt from scratch on each call by walking every basket row; the fields
            // are reset first so repeated calls do not accumulate.
            decimal toplam = 0;
            _araToplam = 0;
            _toplamKdv = 0;
            _toplamAdet = 0;

            foreach (System.Data.DataRow row in _dtSepet.Rows)
            {
                decimal mik = Convert.ToDecimal(row["Miktar"]);
                // ToplamTutar is treated as the VAT-inclusive line amount; the net and VAT parts
                // are split out of it below rather than added on top.
                decimal brTutar = Convert.ToDecimal(row["ToplamTutar"]);
                decimal kdvOran = Convert.ToDecimal(row["KdvOrani"]);

                // The cast drops any fraction, so a quantity of 2.5 adds 2 to the piece count
                // shown in the label; the money totals are unaffected.
                _toplamAdet += (int)mik;
                toplam += brTutar;

                if (kdvOran > 0)
                {
                    // Backs the net amount out of the gross: a 118.00 line at 18% gives 118 / 1.18
                    // = 100.00 net and 18.00 VAT.
                    decimal net = brTutar / (1 + (kdvOran / 100m));
                    _toplamKdv += (brTutar - net);
                    _araToplam += net;
                }
                else
                {
                    // Lines with a rate of zero or below add their full amount to the subtotal and
                    // nothing to VAT.
                    _araToplam += brTutar;
                }
            }

            // İskonto doğrulaması
            if (_genelIskontoTutar >= toplam)
            {
                // A discount equal to or above the gross total is dropped entirely rather than
                // capped: a total of 100 with a discount of 100 resets the discount to 0, and 100
                // stays payable.
                _genelIskontoTutar = 0; // Güvenlik kilidi
            }

            // Subtotal and VAT above are computed before the discount, so the discount lowers only
            // the grand total and is shown as its own segment in the summary.
            _genelToplam = Math.Max(0, toplam - _genelIskontoTutar);

            lblKalemBilgi.Text = $"Kalem Sayısı: {_dtSepet.Rows.Count}  |  Toplam Adet: {_toplamAdet}";
            
            // The discount segment appears in the summary only when a discount survived the check
            // above.
            if (_genelIskontoTutar > 0)
            {
                lblOzetDetay.Text = $"Ara Toplam: {_araToplam:N2} TL  |  KDV: {_toplamKdv:N2} TL  |  İsk: -{_genelIskontoTutar:N2} TL";
            }
            else
            {
                lblOzetDetay.Text = $"Ara Toplam: {_araToplam:N2} TL  |  KDV: {_toplamKdv:N2} TL";
            }

            // The grand total label is set before ParaUstuHesapla runs; that method reads
            // _genelToplam to refresh the change display.
            lblGenelToplamTutar.Text = $"{_genelToplam:N2} TL";

            // Para üstü hesapla
            ParaUstuHesapla();
        }



        /// <summary>
        /// Refreshes only the change labels from the received-amount box and _genelToplam; it
        /// writes no fields.
        /// </summary>
        private void ParaUstuHesapla()
        {
            // Currency symbols and the TL suffix are stripped before parsing, and parsing uses the
            // thread's current culture, so the decimal separator must match it.
            string alinanText = txtAlinanPara.Text.Replace("₺", "").Replace("TL", "").Trim();
            // An unparsable, empty, zero or negative amount falls through to the waiting state
            // instead of showing a shortfall.
            if (decimal.TryParse(alinanText, out decimal alinan) && alinan > 0)
            {
                // Example: 200 received against a 150.00 total gives 50.00 change, while 100
                // received shows a shortfall of 50.00.
                decimal paraUstu = alinan - _genelToplam;
                if (paraUstu >= 0)
                {
                    lblParaUstuAmount.Text = $"Para Üstü: {paraUstu:N2} TL";
                    lblParaUstuDurum.Text = "Para Üstü Verilecek";
                }
                else
                {
                    lblParaUstuAmount.Text = $"Eksik: {Math.Abs(paraUstu):N2} TL";
                    lblParaUstuDurum.Text = "Eksik Tutar Var";
                }
            }
            else
            {
                lblParaUstuAmount.Text = "Para Üstü: 0,00 TL";
                lblParaUstuDurum.Text = "Ödeme Bekleniyor";
            }
        }



        /// <summary>
        /// Opens the product picker, optionally pre-filled with search text, and adds each chosen
        /// product to the basket.
        /// </summary>
        private void UrunAramaDialogAc(string aramaMetni = "")
        {
            // The second constructor argument is passed as true. The selection list is read only
            // after an OK result with at least one item.
            using (var frm = new frmStokSecimDialog(aramaMetni, true))
            {
                if (frm.ShowDialog(this) == DialogResult.OK && frm.SecilenUrunler != null && frm.SecilenUrunler.Count > 0)
                {
                    // Seçilen ürünleri sepete ekle
                    foreach (var u in frm.SecilenUrunler)
                    {
                        // BasimAdedi is used as the quantity to add, falling back to 1 when it is
                        // zero or negative.
                        SepeteUrunEkle(u.StokID, u.Barkod, u.StokAdi, u.BasimAdedi > 0 ? u.BasimAdedi : 1, u.Birim, u.SatisFiyati, u.KdvOrani);
                    }
                }
                // Focus returns to the barcode box whether or not anything was chosen, so scanning
                // can continue at once.
                txtBarkod.Focus();
            }
        }

        /// <summary>
        /// Returns false only when the user declines a low-stock warning.
        /// </summary>
        private bool StokMiktarKontroluYap()
        {
            // With the stock-check parameter off, the sale is allowed without querying the
            // database.
            if (!SistemParametreleri.Guncel.HizliSatisStokMiktarKontrolu)
            {
                return true; // Kapalıysa eksi stoğa düşmesine izin ver
            }

            try
            {
                // One connection is opened for the whole check and reused for each row's query.
                using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Each basket row is checked on its own against the full warehouse stock, so
                    // two rows of the same product are not summed before the comparison.
                    foreach (System.Data.DataRow r in _dtSepet.Rows)
                    {
                        int stokId = Convert.ToInt32(r["StokID"]);
                        decimal satisMik = Convert.ToDecimal(r["Miktar"]);
                        string urunAdi = r["StokAdi"].ToString() ?? "";

                        // Current stock is the sum of the product's movements in the selected
                        // warehouse: entries add, exits subtract and any other direction counts as
                        // zero. For example, entries of 10 and exits of 7 give 3.
                        using (var cmdCheck = new System.Data.SqlClient.SqlCommand("SELECT ISNULL(SUM(CASE WHEN HareketYonu = N'GİRİŞ' THEN Miktar WHEN HareketYonu = N'ÇIKIŞ' THEN -Miktar ELSE 0 END), 0) FROM StokHareketleri WHERE StokID = @sid AND DepoID = @depo", conn))
                        {
                            cmdCheck.Parameters.AddWithValue("@sid", stokId);
                            cmdCheck.Parameters.AddWithValue("@depo", _seciliDepoId);
                            object res = cmdCheck.ExecuteScalar();
                            // A null or DBNull result is read as zero stock; ISNULL in the query
                            // already returns 0 when no movements exist.
                            decimal mevcutStok = (res != null && res != DBNull.Value) ? Convert.ToDecimal(res) : 0;

                            // Low stock only warns. Answering Yes lets the sale go on and drive
                            // stock negative, while No stops at the first such product.
                            if (mevcutStok < satisMik)
                            {
                                string msg = $"'{urunAdi}' ürününde seçili depoda yeterli stok bulunmuyor!\n\n" +
                                             $"Mevcut Stok: {mevcutStok:N2}\n" +
                                             $"Satış Miktarı: {satisMik:N2}\n\n" +
                                             "Stok eksiye düşürülecek. Satışa devam etmek istiyor musunuz?";
                                if (DevExpress.XtraEditors.XtraMessageBox.Show(msg, "Yetersiz Stok Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A database error is logged and the method still returns true, so a failed check
                // does not block the sale.
                Logger.Kaydet("Hata", "Hızlı Satış", "Stok kontrol hatası: " + ex.Message);
            }
            return true;
        }


        /// <summary>
        /// Returns false only when a credit sale would exceed the customer's limit and the user
        /// declines to go on.
        /// </summary>
        private bool CariLimitKontroluYap()
        {
            // With the limit-check parameter off, no balance comparison is made.
            if (!SistemParametreleri.Guncel.HizliSatisCariLimitKontrolu)
            {
                return true; // Kapalıysa limitsiz satışa izin ver
            }

            // No selected customer, or a limit of zero or less, is treated as unlimited.
            if (_seciliCariId <= 0 || _seciliCariBorcLimiti <= 0)
            {
                return true; // Perakende veya limitsiz ise dokunma
            }

            // The projected balance adds the discounted grand total to the cached balance. For
            // example, a balance of 800 plus a sale of 300 gives 1100, which is over a 1000 limit
            // and triggers the prompt.
            decimal yeniBakiye = _seciliCariBakiye + _genelToplam;
            if (yeniBakiye > _seciliCariBorcLimiti)
            {
                string msg = $"Dikkat: {_seciliCariAdi} isimli müşterinin tanımlı borç limiti aşılacak!\n\n" +
                             $"Tanımlı Borç Limiti: {_seciliCariBorcLimiti:N2} ₺\n" +
                             $"Güncel Bakiye (Borç): {_seciliCariBakiye:N2} ₺\n" +
                             $"Yeni Satış Tutarı: {_genelToplam:N2} ₺\n" +
                             $"İşlem Sonrası Borç: {yeniBakiye:N2} ₺\n\n" +
                             "Limit aşımına rağmen veresiye satış işlemine devam edilsin mi?";
                // Returns the user's answer, so Yes lets the credit sale go past the limit.
                return DevExpress.XtraEditors.XtraMessageBox.Show(msg, "Müşteri Borç Limiti Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
            }

            return true;
        }

        /// <summary>
        /// Runs on the caller's connection and transaction, so a newly created retail account is
        /// rolled back together with the sale if the sale fails.
        /// </summary>
        private static int GetirVeyaOlusturPerakendeCariId(SqlConnection conn, SqlTransaction tran)
        {
            // Either retail name matches, cash-register accounts are excluded, and the lowest
            // CariID wins when several rows qualify.
            using (var cmdBul = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE AdSoyad IN (N'.NAKİT SATIŞLAR', N'PERAKENDE SATIŞ') AND CariTipi != 'Kasa' ORDER BY CariID ASC", conn, tran))
            {
                object res = cmdBul.ExecuteScalar();
                if (res != null && res != DBNull.Value)
                {
                    return Convert.ToInt32(res);
                }
            }

            // Yoksa perakende cariyi oluştur
            using (var cmdEkle = new SqlCommand("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('PRK-01', N'.NAKİT SATIŞLAR', N'Müşteri', 1)", conn, tran))
            {
                // OUTPUT INSERTED.CariID returns the new identity in the same statement, so no
                // second lookup is needed.
                return Convert.ToInt32(cmdEkle.ExecuteScalar());
            }
        }

        /// <summary>
        /// Finds or creates the central cash-register account inside the sale transaction; a
        /// created row survives only if that transaction commits.
        /// </summary>
        private static int GetirVeyaOlusturMerkezKasaId(SqlConnection conn, SqlTransaction tran)
        {
            // Matches on both account type and exact name. If several rows match, TOP 1 without
            // ORDER BY leaves the choice to the server.
            using (var cmdBul = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE CariTipi = 'Kasa' AND AdSoyad = 'MERKEZ KASA'", conn, tran))
            {
                object res = cmdBul.ExecuteScalar();
                if (res != null && res != DBNull.Value)
                {
                    return Convert.ToInt32(res);
                }
            }

            // Yoksa merkez kasa carisini oluştur
            using (var cmdEkle = new SqlCommand("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('KASA-01', 'MERKEZ KASA', 'Kasa', 1)", conn, tran))
            {
                return Convert.ToInt32(cmdEkle.ExecuteScalar());
            }
        }

        /// <summary>
        /// Kredi kartı satışında POS cihazından onay alır
        /// </summary>
        private void KrediKartiSatisBaslat()
        {
            // An empty basket or a total of zero or less stops the flow before any POS
            // interaction.
            if (_dtSepet.Rows.Count == 0 || _genelToplam <= 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Sepette satılacak ürün bulunmuyor!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // With POS integration on, the sale is recorded only after the license allows the
            // physical POS feature and the terminal reports success.
            if (SistemParametreleri.Guncel.PosEntegrasyonuAktif)
            {
                // Lisans POS Cihazı özelliği açık mı?
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.FizikiPos, showDialog: true, owner: this))
                {
                    return;
                }

                // The terminal dialog is given the discounted grand total to charge.
                using (var posForm = new frmPosIslem(_genelToplam))
                {
                    var res = posForm.ShowDialog(this);
                    if (res == DialogResult.OK && posForm.Sonuc.Basarili)
                    {
                        // The approval code is carried into the receipt description, which
                        // SatisTamamla passes through TemizleHareketAciklamasi before storing.
                        string aciklama = "Kredi Kartı (POS Onay Kodu: " + posForm.Sonuc.OnayKodu + ")";
                        SatisTamamla("Kredi Kartı", aciklama); // Satışı tamamla
                    }
                    else
                    {
                        // A cancelled dialog or failed result leaves the basket untouched, so the
                        // cashier can retry or choose another payment.
                        DevExpress.XtraEditors.XtraMessageBox.Show("POS ödemesi onaylanmadığı için satış tamamlanmadı.", "İşlem İptal", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                // Entegrasyon kapalıysa doğrudan tamamla (kayıt amaçlı)
                SatisTamamla("Kredi Kartı", "");
            }
        }

        /// <summary>
        /// Once the adjustments succeed, later calls return at once through the static flag. The
        /// batch runs on the sale's own connection and transaction.
        /// </summary>
        private static void EnsureHizliSatisSchema(SqlConnection conn, SqlTransaction tran)
        {
            if (_hizliSatisSchemaChecked)
            {
                return;
            }
            try
            {
                // Adds the IslemNotu column to CariHareketler when it is absent. It also makes
                // Fisler.CariID nullable, dropping and rebuilding its index around the change, so
                // retail receipts can store NULL for the customer.
                string schemaSql = @"
IF COL_LENGTH('dbo.CariHareketler', 'IslemNotu') IS NULL ALTER TABLE dbo.CariHareketler ADD IslemNotu NVARCHAR(MAX) NULL;
IF EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Fisler') AND name = 'CariID' AND is_nullable = 0)
BEGIN
    IF EXISTS (SELECT * FROM sys.indexes WHERE name = 'IX_Fisler_CariID' AND object_id = OBJECT_ID('dbo.Fisler'))
        DROP INDEX [IX_Fisler_CariID] ON [dbo].[Fisler];
    ALTER TABLE [dbo].[Fisler] ALTER COLUMN [CariID] [int] NULL;
    CREATE NONCLUSTERED INDEX [IX_Fisler_CariID] ON [dbo].[Fisler]([CariID]);
END";
                using (var schemaCmd = new SqlCommand(schemaSql, conn, tran))
                {
                    schemaCmd.ExecuteNonQuery();
                    // The flag is set only after the batch succeeds. The empty catch below
                    // swallows failures, which leaves the flag false, so the next sale tries
                    // again.
                    _hizliSatisSchemaChecked = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validation runs first and may open dialogs, and nothing is written until every check
        /// passes. All writes then happen in one transaction. Printing, the turnover update and the
        /// reset follow only a commit.
        /// </summary>
        public void SatisTamamla(string odemeTuru, string ozelAciklama = "")
        {
            if (_dtSepet.Rows.Count == 0) 
            { 
                XtraMessageBox.Show("Sepetiniz boş! Lütfen önce ürün ekleyiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                return; 
            }

            // Tutar Kontrolü (Sıfır Ödeme Koruması)
            if (_genelToplam <= 0)
            {
                // Stops a receipt from being recorded with no payable amount.
                XtraMessageBox.Show("Toplam tutar sıfır veya negatif olamaz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Veresiye Satış Validasyonu
            if (odemeTuru == "Veresiye")
            {
                // A credit sale needs a real customer. If none is selected, or the name contains
                // the retail label, the customer picker opens, and the sale aborts if the choice
                // is still invalid. Only credit sales run the limit check below.
                if (_seciliCariId <= 0 || _seciliCariAdi.Contains("Perakende Satış"))
                {
                    XtraMessageBox.Show("Veresiye / Açık Hesap satışı için lütfen bir müşteri (cari) seçiniz!", "Müşteri Seçimi Gerekli", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    MusteriSecimDialogAc();
                    if (_seciliCariId <= 0 || _seciliCariAdi.Contains("Perakende Satış")) return;
                }

                // Gelişmiş Limit Kontrolü
                if (!CariLimitKontroluYap())
                {
                    return;
                }
            }

            // Stok Kontrolü
            if (!StokMiktarKontroluYap())
            {
                return;
            }

            // Yükleme Noktasına Sevk (Yol 1) cari zorunluluğu
            if (chkYuklemeNoktasi.Checked && _seciliCariId <= 0)
            {
                // Dispatch to a loading point needs a customer, so a retail sale is refused unless
                // one is picked in the dialog.
                XtraMessageBox.Show("Yükleme noktasına sevk işlemi yapabilmek için lütfen bir müşteri (cari) seçiniz!\n\nPerakende satışlarda yükleme emri verilemez.", "Müşteri Seçimi Gerekli", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                MusteriSecimDialogAc();
                if (_seciliCariId <= 0)
                {
                    return;
                }
            }

            // Field dispatch data is produced only when the loading-point box is checked and the
            // MobilSaha license feature is allowed; the license check shows no dialog.
            bool mobilSahaSevk = chkYuklemeNoktasi.Checked && LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, false, null);
            // Stays 0 unless the receipt insert succeeds, and later gates printing.
            int olusanFisID = 0;

            try
            {
                if (mobilSahaSevk && _seciliCariId > 0)
                {
                    // Called before the sale connection is opened, with null connection and
                    // transaction arguments.
                    SahaSiparisYonetimi.Yol1SemasiniGarantile(null, null, false);
                }

                using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The receipt, lines, stock exits, account entries and loading order share
                    // this transaction, so a failure in any of them rolls them all back.
                    using (var tran = conn.BeginTransaction())
                    {
                        // Şema kendini tamir et
                        EnsureHizliSatisSchema(conn, tran);

                        try
                        {

                        // 1. Fişi Kaydet
                        int? cariIdParam = _seciliCariId > 0 ? _seciliCariId : (int?)null;
                        // Receipts without a customer store NULL as CariID and use the retail
                        // label in descriptions.
                        string cariAdi = _seciliCariId > 0 ? _seciliCariAdi : "Perakende Satış";
                        string fisQuery = @"
                            INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, GenelToplam, IskontoTutar)
                            OUTPUT INSERTED.FisID
                            VALUES (@tur, @no, GETDATE(), @cid, @depo, @ack, @ara, @kdv, @toplam, @isk)";

                        using (var fisCmd = new System.Data.SqlClient.SqlCommand(fisQuery, conn, tran))
                        {
                            fisCmd.Parameters.AddWithValue("@tur", "Hızlı Satış");
                            // _fisNo, the form's current receipt number, is reused in every note
                            // this sale writes.
                            fisCmd.Parameters.AddWithValue("@no", _fisNo);
                            if (cariIdParam.HasValue && cariIdParam.Value > 0)
                            {
                                fisCmd.Parameters.AddWithValue("@cid", cariIdParam.Value);
                            }
                            else
                            {
                                fisCmd.Parameters.AddWithValue("@cid", DBNull.Value);
                            }
                            fisCmd.Parameters.AddWithValue("@depo", _seciliDepoId);
                            // A description passed in by the caller, such as one with a POS
                            // approval code, is cleaned and stored. Otherwise the description is
                            // built from the payment type and customer name, e.g. "Hızlı Satış
                            // (Nakit) - Perakende Satış".
                            string uiAciklama = !string.IsNullOrEmpty(ozelAciklama) ? (SahaSiparisYonetimi.TemizleHareketAciklamasi(ozelAciklama)) : ("Hızlı Satış (" + odemeTuru + ") - " + cariAdi);
                            fisCmd.Parameters.AddWithValue("@ack", uiAciklama);
                            // Stores the totals last computed by HesaplaGenelToplam, so they match
                            // the basket as it stood when the sale began.
                            fisCmd.Parameters.AddWithValue("@ara", _araToplam);
                            fisCmd.Parameters.AddWithValue("@kdv", _toplamKdv);
                            fisCmd.Parameters.AddWithValue("@toplam", _genelToplam);
                            fisCmd.Parameters.AddWithValue("@isk", _genelIskontoTutar);

                            // The new FisID links every line, stock movement and account entry
                            // written below.
                            olusanFisID = Convert.ToInt32(fisCmd.ExecuteScalar());
                        }

                        // 2. Kalemleri Kaydet
                        var yuklemeKalemleri = new List<SahaSiparisYonetimi.YuklemeKalemInput>();
                        // Each basket row produces a receipt line and a stock exit. When a
                        // customer is selected, it also produces a debit entry and possibly a
                        // loading item.
                        foreach (System.Data.DataRow r in _dtSepet.Rows)
                        {
                            int stId = Convert.ToInt32(r["StokID"]);
                            string barkod = r["Barkod"]?.ToString() ?? "";
                            string uAdi = r["StokAdi"].ToString() ?? "";
                            decimal mik = Convert.ToDecimal(r["Miktar"]);
                            decimal birFiy = Convert.ToDecimal(r["BirimFiyat"]);
                            decimal isk = Convert.ToDecimal(r["IskontoOrani"]);
                            decimal kdv = Convert.ToDecimal(r["KdvOrani"]);
                            decimal brToplam = Convert.ToDecimal(r["ToplamTutar"]);

                            int createdKalemID = 0;
                            // The line total is written as both ToplamTutar and NetTutar, and
                            // KdvTutari is stored as 0.
                            string kalemQuery = @"
                                INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, IskontoOrani, KdvOrani, ToplamTutar, NetTutar, KdvTutari, DepoID, StokID)
                                OUTPUT INSERTED.KalemID
                                VALUES (@fid, @bar, @adi, @mik, @fiy, @isk, @kdv, @toplam, @toplam, 0, @depo, @stokId)";

                            using (var kalCmd = new System.Data.SqlClient.SqlCommand(kalemQuery, conn, tran))
                            {
                                kalCmd.Parameters.AddWithValue("@fid", olusanFisID);
                                kalCmd.Parameters.AddWithValue("@bar", barkod);
                                kalCmd.Parameters.AddWithValue("@adi", uAdi);
                                kalCmd.Parameters.AddWithValue("@mik", mik);
                                kalCmd.Parameters.AddWithValue("@fiy", birFiy);
                                kalCmd.Parameters.AddWithValue("@isk", isk);
                                kalCmd.Parameters.AddWithValue("@kdv", kdv);
                                kalCmd.Parameters.AddWithValue("@toplam", brToplam);
                                kalCmd.Parameters.AddWithValue("@depo", _seciliDepoId);
                                kalCmd.Parameters.AddWithValue("@stokId", stId);

                                // The new KalemID ties the stock movement and the account entry to
                                // this line.
                                createdKalemID = Convert.ToInt32(kalCmd.ExecuteScalar());
                            }

                            // Stok Hareketi Çıkışı Ekle
                            StokDepoServisi.StokHareketiKaydet(
                                stId, _seciliDepoId, "ÇIKIŞ", "Hızlı Satış",
                                mik, birFiy, brToplam, kdv,
                                olusanFisID, createdKalemID,
                                cariIdParam, "Hızlı Satış Fiş No: " + _fisNo,
                                KullaniciSession.ID > 0 ? KullaniciSession.ID : 1,
                                conn, tran);

                            // Müşterinin (Cari) Hesabına Borç Olarak Aktar (Perakende 0 ise atla)
                            if (_seciliCariId > 0)
                            {
                                // The product name is cleaned for the account description, falls
                                // back to the raw name if cleaning leaves only blanks, and is cut
                                // to 250 characters.
                                string insAciklama = SahaSiparisYonetimi.TemizleHareketAciklamasi(uAdi);
                                if (string.IsNullOrWhiteSpace(insAciklama))
                                {
                                    insAciklama = uAdi;
                                }
                                if (insAciklama.Length > 250)
                                {
                                    insAciklama = insAciklama.Substring(0, 250);
                                }

                                // With field dispatch, the full quantity is recorded as still to
                                // be delivered; otherwise nothing is pending.
                                decimal kalanTeslim = mobilSahaSevk ? mik : 0;
                                string hareketNotu = "Hızlı Satış - FİŞ NO: " + _fisNo;

                                // Each line is posted as a debit (Borç) for its full line total
                                // with a VAT amount of 0, and is linked to the receipt line
                                // through FisKalemID.
                                string cariHareketQuery = @"
                                    INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, DepoID, StokID, FisKalemID, KalanTeslimMiktar, TeslimAciklama, IslemNotu)
                                    OUTPUT INSERTED.HareketID
                                    VALUES (@cid, N'Borç', @ack, @mik, @bf, @tutar, GETDATE(), @kdv, 0, @tutar, @uid, @depo, @sid, @fkid, @kalanMik, NULL, @islemNotu)";
                                using (var chCmd = new System.Data.SqlClient.SqlCommand(cariHareketQuery, conn, tran))
                                {
                                    chCmd.Parameters.AddWithValue("@cid", _seciliCariId);
                                    chCmd.Parameters.AddWithValue("@ack", insAciklama);
                                    chCmd.Parameters.AddWithValue("@mik", mik);
                                    chCmd.Parameters.AddWithValue("@bf", birFiy);
                                    chCmd.Parameters.AddWithValue("@tutar", brToplam);
                                    chCmd.Parameters.AddWithValue("@kdv", kdv);
                                    chCmd.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                    chCmd.Parameters.AddWithValue("@depo", _seciliDepoId);
                                    chCmd.Parameters.AddWithValue("@sid", stId);
                                    chCmd.Parameters.AddWithValue("@fkid", createdKalemID);
                                    chCmd.Parameters.AddWithValue("@kalanMik", kalanTeslim);
                                    chCmd.Parameters.AddWithValue("@islemNotu", hareketNotu);

                                    // The returned HareketID links the loading item back to this
                                    // debit entry.
                                    int createdCariID = Convert.ToInt32(chCmd.ExecuteScalar());

                                    // Only positive quantities become loading items, and only
                                    // inside the customer branch, so retail sales never collect
                                    // any.
                                    if (mobilSahaSevk && mik > decimal.Zero)
                                    {
                                        yuklemeKalemleri.Add(new SahaSiparisYonetimi.YuklemeKalemInput
                                        {
                                            CariHareketID = createdCariID,
                                            FisID = olusanFisID,
                                            FisKalemID = createdKalemID,
                                            StokID = stId > 0 ? (int?)stId : null,
                                            DepoID = _seciliDepoId > 0 ? (int?)_seciliDepoId : null,
                                            UrunAdi = insAciklama,
                                            Birim = "Adet",
                                            Miktar = mik,
                                            BirimFiyat = birFiy,
                                            KdvOrani = kdv
                                        });
                                    }
                                }
                            }
                        }

                        // İskonto varsa cari hesaba alacak olarak işle
                        if (_seciliCariId > 0 && _genelIskontoTutar > 0)
                        {
                            // Line debits are posted at their pre-discount totals, so the basket
                            // discount is credited back as one Alacak entry. For example, lines of
                            // 100 with a discount of 10 leave the customer owing 90 on a credit
                            // sale.
                            string iskQuery = @"
                                INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                                VALUES (@cid, N'Alacak', @ack, 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @islemNotu)";
                            using (var iskCmd = new System.Data.SqlClient.SqlCommand(iskQuery, conn, tran))
                            {
                                iskCmd.Parameters.AddWithValue("@cid", _seciliCariId);
                                iskCmd.Parameters.AddWithValue("@ack", "İSKONTO");
                                iskCmd.Parameters.AddWithValue("@tutar", _genelIskontoTutar);
                                iskCmd.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                iskCmd.Parameters.AddWithValue("@islemNotu", "Hızlı Satış - FİŞ NO: " + _fisNo);
                                iskCmd.ExecuteNonQuery();
                            }
                        }

                        // Eğer tahsilat varsa (Nakit veya Kredi Kartı), cari hesaba otomatik Alacak kaydı
                        if (odemeTuru == "Nakit" || odemeTuru == "Kredi Kartı")
                        {
                            // For cash and card, the customer's debits are offset by a credit for
                            // the grand total. Continuing the example, debits of 100 against
                            // credits of 10 + 90 leave the balance at zero. Every other payment
                            // type, Veresiye included, skips this block and leaves the debt open.
                            string cariKaydiQuery = @"
                                INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                                VALUES (@cid, N'Alacak', @ack, 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @islemNotu)";

                            // Müşterinin (Cari) Hesabına Alacak (Tahsilat) Kaydı Oluştur
                            if (_seciliCariId > 0)
                            {
                                string tahsilatAciklama = "TAHSİLAT (" + odemeTuru + ")";
                                string tahsilatNotu = "Hızlı Satış - FİŞ NO: " + _fisNo;
                                using (var cariCmd = new System.Data.SqlClient.SqlCommand(cariKaydiQuery, conn, tran))
                                {
                                    cariCmd.Parameters.AddWithValue("@cid", _seciliCariId);
                                    cariCmd.Parameters.AddWithValue("@ack", tahsilatAciklama);
                                    cariCmd.Parameters.AddWithValue("@tutar", _genelToplam);
                                    cariCmd.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                    cariCmd.Parameters.AddWithValue("@islemNotu", tahsilatNotu);
                                    cariCmd.ExecuteNonQuery();
                                }
                            }

                            // Merkez Kasa Cari Hesabına Alacak (Gelen Kasa Bakiyesi) Kaydı Oluştur
                            int merkezKasaCariId = GetirVeyaOlusturMerkezKasaId(conn, tran);
                            // The cash-register entry is written for every cash or card sale,
                            // retail ones included, and names the payment channel and the
                            // customer.
                            string kasaAciklama = odemeTuru == "Kredi Kartı" 
                                ? $"Hızlı Satış (POS / Kredi Kartı) - {cariAdi} (FİŞ NO: {_fisNo})" 
                                : $"Hızlı Satış (Nakit) - {cariAdi} (FİŞ NO: {_fisNo})";

                            // The description is cut to 250 characters before the insert.
                            if (kasaAciklama.Length > 250)
                            {
                                kasaAciklama = kasaAciklama.Substring(0, 250);
                            }

                            string kasaKaydiQuery = @"
                                INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID)
                                VALUES (@kcid, N'Alacak', @kack, 1, @ktutar, @ktutar, GETDATE(), 0, 0, @ktutar, @uid)";

                            using (var kasaCmd = new System.Data.SqlClient.SqlCommand(kasaKaydiQuery, conn, tran))
                            {
                                kasaCmd.Parameters.AddWithValue("@kcid", merkezKasaCariId);
                                kasaCmd.Parameters.AddWithValue("@kack", kasaAciklama);
                                kasaCmd.Parameters.AddWithValue("@ktutar", _genelToplam);
                                kasaCmd.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                kasaCmd.ExecuteNonQuery();
                            }
                        }

                        // The loading order is created in the same transaction only when dispatch
                        // is active, a customer is selected and at least one positive-quantity
                        // line was collected.
                        if (mobilSahaSevk && _seciliCariId > 0 && yuklemeKalemleri.Count > 0)
                        {
                            // The loader name falls back from the full name to the user name, and
                            // then to "Ofis".
                            string yukleyenAdSoyad = string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? (KullaniciSession.KullaniciAdi ?? "Ofis") : KullaniciSession.AdSoyad;
                            SahaSiparisYonetimi.FisYuklemeEmriOlustur(
                                olusanFisID,
                                null,
                                _seciliCariId,
                                "HizliSatis",
                                _fisNo,
                                DateTime.Now,
                                yukleyenAdSoyad,
                                "Hızlı Satış (" + odemeTuru + ")",
                                yuklemeKalemleri,
                                conn,
                                tran
                            );
                        }

                        // The commit happens only after every insert has succeeded.
                        tran.Commit();
                        }
                        catch (Exception innerEx)
                        {
                            // On any failure the transaction is rolled back, and the error is
                            // rethrown with the original attached, so the outer handler shows it.
                            tran.Rollback();
                            throw new Exception($"İşlem geri alındı: {innerEx.Message}", innerEx);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Returning here skips printing, the turnover update and the reset, which leaves
                // the basket for another attempt.
                XtraMessageBox.Show("Satış işlemi kaydedilirken hata oluştu:\n" + ex.Message, "Kayıt Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // 4. Fiş Yazdır
            if (chkFisYazdir.Checked && olusanFisID > 0)
            {
                // Printing happens after the commit and uses the stored receipt ID.
                FisYazdirParametreyeGore(olusanFisID);
            }

            // Günlük ciroyu güncelle
            GunlukCiroGuncelle();

            // The form is reset only after a successful save.
            FisiSifirla(true);
        }

        /// <summary>
        /// Splits a payment into cash and card: it asks for the cash part, derives the card part,
        /// gets POS approval for it when needed, and hands both amounts on.
        /// </summary>
        private void ParcaliOdemeYap()
        {
            // Uses the same empty-basket and non-positive-total guard as the card flow.
            if (_dtSepet.Rows.Count == 0 || _genelToplam <= 0)
            {
                XtraMessageBox.Show("Sepette satılacak ürün bulunmuyor!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Kullanıcıdan yalnızca Nakit tutarını sor
            string inputStr = DevExpress.XtraEditors.XtraInputBox.Show(
                $"Ödenecek Toplam Tutar: {_genelToplam:N2} ₺\n\nLütfen NAKİT alınan tutarı giriniz (Kalan tutar Kredi Kartı / POS olarak işlenecektir):",
                "Parçalı Tahsilat (Nakit + Kredi Kartı)",
                (_genelToplam / 2).ToString("N2"));

            // Blank input, including a cancelled input box, aborts without a message.
            if (string.IsNullOrWhiteSpace(inputStr))
            {
                return;
            }

            // The amount is parsed with Turkish culture, which uses comma decimals, after the lira
            // sign is removed. Values below zero or above the grand total are rejected.
            if (!decimal.TryParse(inputStr.Replace("₺", "").Trim(), System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("tr-TR"), out decimal alinanNakit) || alinanNakit < 0 || alinanNakit > _genelToplam)
            {
                XtraMessageBox.Show("Lütfen 0 ile genel toplam arasında geçerli bir nakit tutarı giriniz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The card part is the remainder rounded to 2 decimals. For example, a total of 250.00
            // with 100 in cash puts 150.00 on card, and a full cash payment gives 0, which skips
            // the POS step.
            decimal kartTutari = Math.Round(_genelToplam - alinanNakit, 2);

            // Kart kısmı varsa ve entegrasyon aktifse POS onayı al
            if (kartTutari > 0)
            {
                // When POS integration is off, the card part is recorded without terminal
                // approval.
                if (SistemParametreleri.Guncel.PosEntegrasyonuAktif)
                {
                    if (!LisansManager.OzellikIzinliMi(LisansOzellik.FizikiPos, showDialog: true, owner: this))
                    {
                        return;
                    }

                    // Only the card part is sent to the terminal, not the whole total.
                    using (var posForm = new frmPosIslem(kartTutari))
                    {
                        if (posForm.ShowDialog(this) == DialogResult.OK && posForm.Sonuc.Basarili)
                        {
                            // POS Onayı başarılı, devam et
                        }
                        else
                        {
                            XtraMessageBox.Show("Kredi kartı tutarı POS cihazından onaylanmadığı için parçalı satış tamamlanmadı.", "POS Onayı Alınamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
            }

            // The cash and card amounts go to SatisTamamlaParcali, which records the split sale.
            SatisTamamlaParcali(alinanNakit, kartTutari);
        }
    }
}

/*
 * Records a quick sale paid partly in cash and partly by card, keeps parked ("held") baskets in
 * memory, and maps the form's function keys to these actions. A split sale runs in this order. It
 * checks stock and, when needed, requires a customer. Then one SQL transaction writes the receipt
 * header, a line and a stock movement for each basket row, and, when a customer is chosen, debit,
 * discount and collection rows. It adds cash and POS credit rows on the central cash account and
 * an optional loading order, then commits. After that it prints, refreshes the day's turnover and
 * clears the screen. Parking and recalling share the form fields _dtSepet, _fisNo, the customer
 * fields and the total fields with the sale code, and FisiSifirla resets all of them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraReports.UI;

namespace LORBETOR._4
{
    public partial class frmHizliSatis : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The header, collection and customer rows use the form-level totals (_araToplam,
        /// _toplamKdv, _genelToplam, _genelIskontoTutar), while nakitTutar and kartTutar feed only
        /// the description texts and the two cash-account rows.
        /// </summary>
        private void SatisTamamlaParcali(decimal nakitTutar, decimal kartTutar)
        {
            // When the stock check returns false, this method stops before any database work.
            if (!StokMiktarKontroluYap())
                return;

            // Yükleme noktasına sevk perakendede yapılamaz; cari seçimi zorunlu
            // tutulur ki saha tarafı satırı okuyabilsin.
            if (chkYuklemeNoktasi.Checked && _seciliCariId <= 0)
            {
                XtraMessageBox.Show("Yükleme noktasına sevk işlemi yapabilmek için lütfen bir müşteri (cari) seçiniz!\n\nPerakende satışlarda yükleme emri verilemez.",
                    "Müşteri Seçimi Gerekli", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The customer dialog gets one chance; if the user still leaves no customer
                // selected, the sale is abandoned with nothing written.
                MusteriSecimDialogAc();
                if (_seciliCariId <= 0) return;
            }

            // A loading order needs both the checkbox and the MobilSaha license feature. Without
            // the license the sale still goes through, still requires a customer because the
            // checkbox is checked, and just skips the loading order.
            bool yukleEmriAcilsin = chkYuklemeNoktasi.Checked
                                    && LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, false);

            // Declared outside the try so the print step after the transaction can use it; any
            // failure returns from the catch before printing.
            int yeniFisId = 0;
            try
            {
                // This runs before the connection and transaction below are opened, so it is not
                // covered by their rollback.
                if (yukleEmriAcilsin && _seciliCariId > 0)
                    SahaSiparisYonetimi.Yol1SemasiniGarantile();

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {
                        // Runs on the same connection and transaction before any insert, so the
                        // statements that follow see its effects.
                        EnsureHizliSatisSchema(conn, trans);

                        try
                        {
                            // 1. FİŞ (Başlık) KAYDI OLUŞTUR
                            int? fisCariId = _seciliCariId > 0 ? _seciliCariId : (int?)null;
                            // With no customer, the receipt and cash-account descriptions use the
                            // fixed label "Perakende Satış".
                            string fisCariAdi = _seciliCariId > 0 ? _seciliCariAdi : "Perakende Satış";
                            // Example: nakit 150 and kart 250 with no customer gives "Parçalı
                            // Hızlı Satış (Nakit: 150.00 ₺ + Kart: 250.00 ₺) - Perakende Satış".
                            // The separators in N2 follow the current culture.
                            string aciklama = $"Parçalı Hızlı Satış (Nakit: {nakitTutar:N2} ₺ + Kart: {kartTutar:N2} ₺) - {fisCariAdi}";
                            // OUTPUT INSERTED.FisID makes ExecuteScalar return the new header's
                            // id, which links every later row to this receipt.
                            string cmdFisSql = @"
                    INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, GenelToplam, IskontoTutar)
                    OUTPUT INSERTED.FisID
                    VALUES (@tur, @no, GETDATE(), @cid, @depo, @ack, @ara, @kdv, @toplam, @isk)";

                            using (SqlCommand cmdFis = new SqlCommand(cmdFisSql, conn, trans))
                            {
                                cmdFis.Parameters.AddWithValue("@tur", "Hızlı Satış");
                                cmdFis.Parameters.AddWithValue("@no", _fisNo);
                                // ADO.NET treats a parameter whose Value is null as not supplied,
                                // so a missing customer must be sent as DBNull.Value to store SQL
                                // NULL.
                                if (fisCariId.HasValue && fisCariId.Value > 0) cmdFis.Parameters.AddWithValue("@cid", fisCariId.Value);
                                else cmdFis.Parameters.AddWithValue("@cid", DBNull.Value);

                                cmdFis.Parameters.AddWithValue("@depo", _seciliDepoId);
                                cmdFis.Parameters.AddWithValue("@ack", aciklama);
                                cmdFis.Parameters.AddWithValue("@ara", _araToplam);
                                cmdFis.Parameters.AddWithValue("@kdv", _toplamKdv);
                                // Header totals are taken from the form fields as they stand; they
                                // are not recomputed from the basket rows here.
                                cmdFis.Parameters.AddWithValue("@toplam", _genelToplam);
                                cmdFis.Parameters.AddWithValue("@isk", _genelIskontoTutar);

                                yeniFisId = Convert.ToInt32(cmdFis.ExecuteScalar());
                            }

                            // 2. SEPETTEKİ KALEMLERİ VE STOKLARI İŞLE
                            var yukleKalemleri = new List<SahaSiparisYonetimi.YuklemeKalemInput>();

                            // Each basket row yields one FisKalemleri line and one stock movement.
                            // When a customer is selected it also yields one debit row, and it
                            // yields one loading item when the order is on and the quantity is
                            // positive.
                            foreach (DataRow row in _dtSepet.Rows)
                            {
                                int stokId = Convert.ToInt32(row["StokID"]);
                                string barkod = row["Barkod"]?.ToString() ?? "";
                                string stokAdi = row["StokAdi"].ToString() ?? "";
                                decimal miktar = Convert.ToDecimal(row["Miktar"]);
                                decimal fiyat = Convert.ToDecimal(row["BirimFiyat"]);
                                decimal iskontoOrani = Convert.ToDecimal(row["IskontoOrani"]);
                                decimal kdvOrani = Convert.ToDecimal(row["KdvOrani"]);
                                decimal toplamTutar = Convert.ToDecimal(row["ToplamTutar"]);

                                // NetTutar receives the same @toplam value as ToplamTutar and
                                // KdvTutari is written as 0, so the line carries no VAT split.
                                string cmdKalemSql = @"
                        INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, IskontoOrani, KdvOrani, ToplamTutar, NetTutar, KdvTutari, DepoID, StokID)
                        OUTPUT INSERTED.KalemID
                        VALUES (@fid, @bar, @adi, @mik, @fiy, @isk, @kdv, @toplam, @toplam, 0, @depo, @stokId)";

                                int yeniKalemId = 0;
                                using (SqlCommand cmdKalem = new SqlCommand(cmdKalemSql, conn, trans))
                                {
                                    cmdKalem.Parameters.AddWithValue("@fid", yeniFisId);
                                    cmdKalem.Parameters.AddWithValue("@bar", barkod);
                                    cmdKalem.Parameters.AddWithValue("@adi", stokAdi);
                                    cmdKalem.Parameters.AddWithValue("@mik", miktar);
                                    cmdKalem.Parameters.AddWithValue("@fiy", fiyat);
                                    cmdKalem.Parameters.AddWithValue("@isk", iskontoOrani);
                                    cmdKalem.Parameters.AddWithValue("@kdv", kdvOrani);
                                    cmdKalem.Parameters.AddWithValue("@toplam", toplamTutar);
                                    cmdKalem.Parameters.AddWithValue("@depo", _seciliDepoId);
                                    cmdKalem.Parameters.AddWithValue("@stokId", stokId);

                                    // The new KalemID ties this line to its stock movement and to
                                    // the customer debit row through FisKalemID.
                                    yeniKalemId = Convert.ToInt32(cmdKalem.ExecuteScalar());
                                }

                                // Stok Hareketi
                                StokDepoServisi.StokHareketiKaydet(
                                    stokId, _seciliDepoId, "ÇIKIŞ", "Hızlı Satış",
                                    miktar, fiyat, toplamTutar, kdvOrani,
                                    yeniFisId, yeniKalemId,
                                    fisCariId, "Parçalı Hızlı Satış - Fiş: " + _fisNo,
                                    KullaniciSession.ID > 0 ? KullaniciSession.ID : 1,
                                    conn, trans, null, null);

                                // Cari Hareket (Rapor tutarlılığı için müşteri varsa borç kaydı atılır)
                                if (_seciliCariId > 0)
                                {
                                    // The cleaned product name is the customer row's description.
                                    // A blank result falls back to the raw name, and anything over
                                    // 250 characters keeps only its first 250.
                                    string cariAciklama = SahaSiparisYonetimi.TemizleHareketAciklamasi(stokAdi);
                                    if (string.IsNullOrWhiteSpace(cariAciklama)) cariAciklama = stokAdi;
                                    if (cariAciklama.Length > 250) cariAciklama = cariAciklama.Substring(0, 250);
                                    // With a loading order the whole quantity is still to be
                                    // delivered (miktar 5 gives 5); without one nothing is pending
                                    // (0).
                                    decimal kalanTeslim = yukleEmriAcilsin ? miktar : 0m;
                                    string cariIslemNotu = $"Parçalı Hızlı Satış - FİŞ NO: {_fisNo}";
                                    // A debit row for the line total, with Tutar and NetTutar
                                    // equal, KdvTutari 0, and links back to the stock id and the
                                    // receipt line.
                                    string cmdCariSql = @"
                            INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, DepoID, StokID, FisKalemID, KalanTeslimMiktar, TeslimAciklama, IslemNotu)
                            OUTPUT INSERTED.HareketID
                            VALUES (@cid, N'Borç', @ack, @mik, @bf, @tutar, GETDATE(), @kdv, 0, @tutar, @uid, @depo, @sid, @fkid, @kalanMik, NULL, @islemNotu)";
                                    using (SqlCommand cmdCari = new SqlCommand(cmdCariSql, conn, trans))
                                    {
                                        cmdCari.Parameters.AddWithValue("@cid", _seciliCariId);
                                        cmdCari.Parameters.AddWithValue("@ack", cariAciklama);
                                        cmdCari.Parameters.AddWithValue("@mik", miktar);
                                        cmdCari.Parameters.AddWithValue("@bf", fiyat);
                                        cmdCari.Parameters.AddWithValue("@tutar", toplamTutar);
                                        cmdCari.Parameters.AddWithValue("@kdv", kdvOrani);
                                        cmdCari.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                        cmdCari.Parameters.AddWithValue("@depo", _seciliDepoId);
                                        cmdCari.Parameters.AddWithValue("@sid", stokId);
                                        cmdCari.Parameters.AddWithValue("@fkid", yeniKalemId);
                                        cmdCari.Parameters.AddWithValue("@kalanMik", kalanTeslim);
                                        cmdCari.Parameters.AddWithValue("@islemNotu", cariIslemNotu);
                                        // The returned HareketID becomes the CariHareketID of the
                                        // loading item, so the loading order points at this exact
                                        // debit row.
                                        int yeniCariId = Convert.ToInt32(cmdCari.ExecuteScalar());

                                        // Rows with zero or negative quantity still get their
                                        // debit row but are left out of the loading order.
                                        if (yukleEmriAcilsin && miktar > 0)
                                        {
                                            // The unit is always sent as "Adet", and the product
                                            // name is the cleaned, truncated description, not the
                                            // raw basket name.
                                            yukleKalemleri.Add(new SahaSiparisYonetimi.YuklemeKalemInput
                                            {
                                                CariHareketID = yeniCariId,
                                                FisID = yeniFisId,
                                                FisKalemID = yeniKalemId,
                                                StokID = stokId > 0 ? stokId : (int?)null,
                                                DepoID = _seciliDepoId > 0 ? _seciliDepoId : (int?)null,
                                                UrunAdi = cariAciklama,
                                                Birim = "Adet",
                                                Miktar = miktar,
                                                BirimFiyat = fiyat,
                                                KdvOrani = kdvOrani
                                            });
                                        }
                                    }
                                }
                            }

                            // Genel iskonto cariye alacak olarak işlenir
                            if (_seciliCariId > 0 && _genelIskontoTutar > 0m)
                            {
                                // One credit row per sale for the header discount, with Miktar 1
                                // and BirimFiyat equal to Tutar; it is skipped when there is no
                                // customer or the discount is zero.
                                string iskAck = "İSKONTO";
                                string iskNot = $"Parçalı Hızlı Satış - FİŞ NO: {_fisNo}";
                                string iskSql = @"
                        INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                        VALUES (@cid, N'Alacak', @ack, 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @islemNotu)";
                                using (SqlCommand cmdIsk = new SqlCommand(iskSql, conn, trans))
                                {
                                    cmdIsk.Parameters.AddWithValue("@cid", _seciliCariId);
                                    cmdIsk.Parameters.AddWithValue("@ack", iskAck);
                                    cmdIsk.Parameters.AddWithValue("@tutar", _genelIskontoTutar);
                                    cmdIsk.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                    cmdIsk.Parameters.AddWithValue("@islemNotu", iskNot);
                                    cmdIsk.ExecuteNonQuery();
                                }
                            }

                            // Tahsilat — müşteri bakiyesine düşen ödeme
                            if (_seciliCariId > 0)
                            {
                                // The collection credit is for _genelToplam, not for nakit plus
                                // kart. Example: lines of 500, a discount of 50 and _genelToplam
                                // 450 give the customer 500 debit against 50 + 450 credit.
                                string tahsAck = "TAHSİLAT (Parçalı)";
                                string tahsNot = $"Parçalı Hızlı Satış - FİŞ NO: {_fisNo} (Nakit {nakitTutar:N2} ₺ + Kart {kartTutar:N2} ₺)";
                                string tahsSql = @"
                        INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                        VALUES (@cid, N'Alacak', @ack, 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @islemNotu)";
                                using (SqlCommand cmdTahs = new SqlCommand(tahsSql, conn, trans))
                                {
                                    cmdTahs.Parameters.AddWithValue("@cid", _seciliCariId);
                                    cmdTahs.Parameters.AddWithValue("@ack", tahsAck);
                                    cmdTahs.Parameters.AddWithValue("@tutar", _genelToplam);
                                    cmdTahs.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                    cmdTahs.Parameters.AddWithValue("@islemNotu", tahsNot);
                                    cmdTahs.ExecuteNonQuery();
                                }
                            }

                            // 3. MERKEZ KASA ID'Sİ BUL
                            int merkezKasaId = GetirVeyaOlusturMerkezKasaId(conn, trans);

                            // 4. HAREKETLERİ BÖLEREK MERKEZ KASAYA GEÇİR

                            // Eğer Nakit varsa Nakit kasaya kaydet
                            if (nakitTutar > 0)
                            {
                                // Cash part as a credit on the central cash account; skipped when
                                // nakitTutar is zero or negative, and written without an
                                // IslemNotu.
                                string cmdKasaNakitSql = @"
                        INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID)
                        VALUES (@kcid, N'Alacak', @kack, 1, @ktutar, @ktutar, GETDATE(), 0, 0, @ktutar, @uid)";
                                using (SqlCommand cmdKasaN = new SqlCommand(cmdKasaNakitSql, conn, trans))
                                {
                                    cmdKasaN.Parameters.AddWithValue("@kcid", merkezKasaId);
                                    cmdKasaN.Parameters.AddWithValue("@kack", $"Parçalı Hızlı Satış (Nakit Kısım) - {(_seciliCariId > 0 ? _seciliCariAdi : "Perakende Satış")} (FİŞ NO: {_fisNo})");
                                    cmdKasaN.Parameters.AddWithValue("@ktutar", nakitTutar);
                                    cmdKasaN.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                    cmdKasaN.ExecuteNonQuery();
                                }
                            }

                            // Eğer Kart varsa POS (Kredi Kartı) hesabına kaydet
                            if (kartTutar > 0)
                            {
                                // The card part goes to the same merkezKasaId as the cash part and
                                // differs only in its Aciklama text. Example: 150 cash and 250
                                // card give two credit rows of 150 and 250.
                                string cmdKasaPosSql = @"
                        INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID)
                        VALUES (@kcid, N'Alacak', @kack, 1, @ktutar, @ktutar, GETDATE(), 0, 0, @ktutar, @uid)";
                                using (SqlCommand cmdKasaP = new SqlCommand(cmdKasaPosSql, conn, trans))
                                {
                                    cmdKasaP.Parameters.AddWithValue("@kcid", merkezKasaId);
                                    cmdKasaP.Parameters.AddWithValue("@kack", $"Parçalı Hızlı Satış (POS / Kredi Kartı) - {(_seciliCariId > 0 ? _seciliCariAdi : "Perakende Satış")} (FİŞ NO: {_fisNo})");
                                    cmdKasaP.Parameters.AddWithValue("@ktutar", kartTutar);
                                    cmdKasaP.Parameters.AddWithValue("@uid", KullaniciSession.ID > 0 ? KullaniciSession.ID : 1);
                                    cmdKasaP.ExecuteNonQuery();
                                }
                            }

                            // Yükleme Noktasına Gönderim Seçiliyse Otomatik Yükleme Emri Oluştur
                            if (yukleEmriAcilsin && _seciliCariId > 0 && yukleKalemleri.Count > 0)
                            {
                                // The recorder is the full name when it is not blank, else the
                                // user name, else "Ofis".
                                string kaydeden = string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad)
                                    ? (KullaniciSession.KullaniciAdi ?? "Ofis")
                                    : KullaniciSession.AdSoyad;
                                // Gets the open connection and transaction, so a failure inside it
                                // lands in the catch below and rolls back the whole sale, header
                                // included.
                                SahaSiparisYonetimi.FisYuklemeEmriOlustur(
                                    yeniFisId,
                                    null,
                                    _seciliCariId,
                                    "HizliSatis",
                                    _fisNo,
                                    DateTime.Now,
                                    kaydeden,
                                    "Parçalı Hızlı Satış",
                                    yukleKalemleri,
                                    conn,
                                    trans);
                            }

                            // Commit is reached only after every insert above has succeeded.
                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Rolls back everything written in this transaction and rethrows with
                            // an "İşlem geri alındı" prefix, keeping the original as the inner
                            // exception.
                            trans.Rollback();
                            throw new Exception("İşlem geri alındı: " + ex.Message, ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Returning here skips printing, the turnover refresh and the reset, so the basket
                // stays on screen after any failure. This includes failures in the schema step and
                // in opening the connection.
                XtraMessageBox.Show("Parçalı satış hatası:\n" + ex.Message, "Kayıt Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Printing starts only after commit; its own errors are caught inside
            // FisYazdirParametreyeGore and cannot undo the sale.
            if (chkFisYazdir.Checked && yeniFisId > 0)
            {
                FisYazdirParametreyeGore(yeniFisId);
            }

            // The turnover is refreshed from the database, so it already includes the receipt just
            // committed.
            GunlukCiroGuncelle();
            // Passing true also clears the selected customer, and the reset gives the screen a new
            // receipt number.
            FisiSifirla(true); // Ekranı temizle
        }

        // Fişi Sistem Parametrelerindeki yazıcı, şablon ve kopya sayısıyla sessizce yazdırır
        private void FisYazdirParametreyeGore(int fisId)
        {
            try
            {
                var p = SistemParametreleri.Guncel;
                string secilenYazici = p.HizliSatisYaziciAdi;
                string secilenSablon = p.HizliSatisSablonAdi;
                // A copy count of zero or a negative value in the settings is raised to 1.
                int kopyaSayisi = Math.Max(1, p.HizliSatisKopyaSayisi);

                RaporYardimcisi.FisSessizYazdir(fisId, secilenSablon, secilenYazici, kopyaSayisi);
            }
            catch (Exception ex)
            {
                // A printing failure is shown only as a warning; the receipt is already saved.
                XtraMessageBox.Show("Fiş yazdırma sırasında hata: " + ex.Message, "Yazdırma Uyarısı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // --- GELİŞMİŞ ÇOKLU FİŞ BEKLETME MOTORU ---
        private void FisiBekletVeyaCagir()
        {
            // With items in the basket and nothing held yet, F6 parks the basket at once without
            // opening the list dialog.
            if (_bekleyenFisler.Count == 0 && _dtSepet.Rows.Count > 0)
            {
                // Hızlıca beklemeye gönder ve boş fiş aç
                FisiBeklemeyeAl();
                BekletButonMetniniGuncelle();
                return;
            }

            // With nothing held and nothing in the basket there is nothing to show, so only an
            // information message appears.
            if (_bekleyenFisler.Count == 0 && _dtSepet.Rows.Count == 0)
            {
                XtraMessageBox.Show("Bekleyen herhangi bir fiş bulunmuyor ve sepetiniz boş.", "Bilgi",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Captured before the dialog so the list form knows whether it can offer parking the
            // current basket.
            bool sepetDolu = _dtSepet.Rows.Count > 0;
            using (var dlg = new frmBekleyenFisler(_bekleyenFisler, sepetDolu))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The user chose to park the current basket instead of recalling one;
                    // FisiBeklemeyeAl then clears the screen.
                    if (dlg.MevcutSepetiBekletSecildi)
                    {
                        FisiBeklemeyeAl();
                    }
                    else if (dlg.SecilenFis != null)
                    {
                        // Mevcut sepet doluysa önce sıfırlamadan beklemeye al
                        if (sepetDolu)
                        {
                            // The current basket is parked without a reset, because
                            // FisiSepeteYukle replaces the receipt number, customer fields and
                            // rows right after.
                            FisiBeklemeyeAl(sifirla: false);
                        }
                        FisiSepeteYukle(dlg.SecilenFis);
                        // The recalled receipt is taken off the held list after its data has been
                        // loaded onto the screen.
                        _bekleyenFisler.Remove(dlg.SecilenFis);
                    }
                }
            }
            // Runs after every dialog outcome, cancel included, so the button reflects the current
            // held count.
            BekletButonMetniniGuncelle();
        }

        /// <summary>
        /// With sifirla false, the screen keeps its receipt number and customer so the caller can
        /// overwrite them.
        /// </summary>
        private void FisiBeklemeyeAl(bool sifirla = true)
        {
            // An empty basket is never parked, so no held receipt has zero rows.
            if (_dtSepet.Rows.Count == 0) return;

            // The snapshot holds the receipt number, customer, balance, discount and a copy of the
            // rows. DataTable.Copy duplicates structure and data, so clearing _dtSepet later
            // leaves the held rows intact.
            _bekleyenFisler.Add(new BekleyenFisModel
            {
                FisNo = _fisNo,
                CariId = _seciliCariId,
                CariAdi = _seciliCariAdi,
                CariBakiye = _seciliCariBakiye,
                GenelIskonto = _genelIskontoTutar,
                Sepet = _dtSepet.Copy(),
                Tarih = DateTime.Now,
                Toplam = _genelToplam
            });

            if (sifirla)
            {
                FisiSifirla(true);
            }
        }

        private void FisiSepeteYukle(BekleyenFisModel held)
        {
            // A null selection leaves the screen unchanged.
            if (held == null) return;

            // The held receipt number is reused, so the recalled sale is recorded under the number
            // it had when parked.
            _fisNo = held.FisNo;
            lblFisNo.Text = _fisNo;
            _seciliCariId = held.CariId;
            _seciliCariAdi = held.CariAdi;
            _seciliCariBakiye = held.CariBakiye;
            // The discount is restored before HesaplaGenelToplam is called below.
            _genelIskontoTutar = held.GenelIskonto;

            // Cari Arama Kutusu Güncelle
            btnMusteriDegistir.Text = _seciliCariId > 0 ? _seciliCariAdi : "Perakende Satış (Seç)";
            // Shows the balance stored at parking time, not a freshly read one.
            lblMusteriBakiye.Text = _seciliCariId > 0 ? $"Bakiye: {_seciliCariBakiye:N2} TL" : "Perakende";

            // Clearing and importing row by row keeps the same _dtSepet instance the form works
            // with. ImportRow copies each row's values and state into this table's columns.
            _dtSepet.Rows.Clear();
            if (held.Sepet != null)
            {
                foreach (DataRow row in held.Sepet.Rows)
                {
                    _dtSepet.ImportRow(row);
                }
            }

            // The held Toplam is not reused; the totals are recomputed from the restored rows.
            HesaplaGenelToplam();
            txtBarkod.Focus();
        }

        private void BekletButonMetniniGuncelle()
        {
            // Example: three held receipts show "Bekleyen (3)" with amber colors as a reminder.
            if (_bekleyenFisler.Count > 0)
            {
                btnBeklet.Text = $"Bekleyen ({_bekleyenFisler.Count})";
                btnBeklet.Appearance.BackColor = Color.FromArgb(254, 243, 199); // Soft Amber
                btnBeklet.Appearance.ForeColor = Color.FromArgb(180, 83, 9); // Dark Amber
                btnBeklet.Appearance.Options.UseBackColor = true;
                btnBeklet.Appearance.Options.UseForeColor = true;
            }
            else
            {
                // Setting the Use flags to false, not just the colors to Empty, lets the button
                // fall back to the skin's default look.
                btnBeklet.Text = "Beklet (F6)";
                btnBeklet.Appearance.BackColor = Color.Empty;
                btnBeklet.Appearance.ForeColor = Color.Empty;
                btnBeklet.Appearance.Options.UseBackColor = false;
                btnBeklet.Appearance.Options.UseForeColor = false;
            }
        }

        private void FisiTemizleOnayli()
        {
            // An empty basket is not prompted for.
            if (_dtSepet.Rows.Count == 0) return;
            var res = XtraMessageBox.Show("Mevcut fişi iptal etmek ve sepeti temizlemek istediğinizden emin misiniz?", "Fiş İptali", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
            {
                // Only a Yes answer clears the basket and the customer; held receipts are not
                // touched.
                FisiSifirla(true);
            }
        }

        /// <summary>
        /// Clears the basket, the header discount and the cash-received box, sets the quick
        /// quantity back to 1 and issues a new receipt number. The customer is cleared only when
        /// musteriSifirla is true. It then recomputes the totals and the hold button text.
        /// </summary>
        private void FisiSifirla(bool musteriSifirla)
        {
            _dtSepet.Rows.Clear();
            _genelIskontoTutar = 0;
            spnHizliMiktar.Value = 1;
            YeniFisNoUret();
            if (musteriSifirla) MusteriTemizle();
            txtAlinanPara.Text = "";
            HesaplaGenelToplam();
            BekletButonMetniniGuncelle();
            txtBarkod.Focus();
        }

        // Bugünkü Hızlı Satış cirosunu gösterir
        private void GunlukCiroGuncelle()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Sums GenelToplam over every receipt of type 'Hızlı Satış' whose date is
                    // today by the server clock. Casting both sides to DATE compares calendar days
                    // only, and ISNULL returns 0 when there are none.
                    string sql = "SELECT ISNULL(SUM(GenelToplam), 0) FROM Fisler WHERE FisTuru = 'Hızlı Satış' AND CAST(Tarih AS DATE) = CAST(GETDATE() AS DATE)";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        object res = cmd.ExecuteScalar();
                        // Guards against a null or DBNull result and shows 0 then.
                        decimal bugunku = res != null && res != DBNull.Value ? Convert.ToDecimal(res) : 0;
                        lblGunlukCiro.Text = $"Bugünkü POS: {bugunku:N2} TL";
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// F2 to F5 start the cash, card, credit and split sales, F6 parks or recalls, F7 cancels
        /// with a prompt, F8 toggles printing, and F9 searches with the current barcode text.
        /// Setting Handled stops further processing of the key.
        /// </summary>
        private void FrmHizliSatis_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F1:
                    MusteriSecimDialogAc();
                    e.Handled = true;
                    break;
                case Keys.F2:
                    SatisTamamla("Nakit", "");
                    e.Handled = true;
                    break;
                case Keys.F3:
                    KrediKartiSatisBaslat();
                    e.Handled = true;
                    break;
                case Keys.F4:
                    SatisTamamla("Veresiye", "");
                    e.Handled = true;
                    break;
                case Keys.F5:
                    ParcaliOdemeYap();
                    e.Handled = true;
                    break;
                case Keys.F6:
                    FisiBekletVeyaCagir();
                    e.Handled = true;
                    break;
                case Keys.F7:
                    FisiTemizleOnayli();
                    e.Handled = true;
                    break;
                case Keys.F8:
                    chkFisYazdir.Checked = !chkFisYazdir.Checked;
                    e.Handled = true;
                    break;
                case Keys.F9:
                    UrunAramaDialogAc(txtBarkod.Text);
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    // Escape only clears a non-empty, focused barcode box; in any other case the
                    // key is not marked handled.
                    if (txtBarkod.Focused && !string.IsNullOrEmpty(txtBarkod.Text))
                    {
                        txtBarkod.Text = "";
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Disposes the components container when disposing from code, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

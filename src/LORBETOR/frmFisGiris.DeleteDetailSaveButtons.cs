/*
 * Handles three actions of a receipt entry form: deleting the loaded receipt or field offer,
 * importing lines from another saved receipt into the line grid, and saving the receipt, with
 * optional print preview. The handlers share the form state _fisId, _sahaTeklifId, _eskiFisNo,
 * _fisTuru and the line table dtKalemler. Deleting a receipt removes stock movements, lines,
 * matching account movements and the header inside one transaction, then resets the form through
 * BtnYeniFis_Click. Importing merges incoming lines into dtKalemler and then recalculates the
 * totals with Hesapla. Saving first checks permissions and required fields and removes blank rows,
 * then persists through FisiKaydet before any preview is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmFisGiris : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The permission check runs before any dialog. A field offer (_sahaTeklifId &gt; 0) is
        /// handled before a receipt, so when both ids are set only the offer is deleted. When both
        /// ids are zero or less, the handler only shows a warning.
        /// </summary>
        private void BtnFisiSil_Click(object? sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.fisSil")) return;

            if (_sahaTeklifId > 0)
            {
                if (MessageBox.Show("Bu saha teklifini kalıcı olarak silmek istediğinize emin misiniz?", "Silme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    try
                    {
                        // Deletion of the offer is delegated. On an exception the message is shown
                        // and the form keeps its current contents.
                        SahaSiparisYonetimi.TeklifSil(_sahaTeklifId);
                        MessageBox.Show("Teklif başarıyla silindi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Called with null sender and args as a plain reset to an empty new
                        // receipt.
                        BtnYeniFis_Click(null, null);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else if (_fisId > 0)
            {
                string engellemeDetayi;
                // If deliveries or loading orders are still tied to this receipt, the out
                // parameter carries the reason text. The handler returns before asking for
                // confirmation, so nothing is deleted.
                if (TeslimatYonetimi.FiseBagliSahaYuklemeTeslimatVarMi(_fisId, out engellemeDetayi))
                {
                    MessageBox.Show(
                        $"Bu fiş silinemez!\n\nEngelleme Nedeni:\n{engellemeDetayi}\n\nİşleme devam etmek için lütfen önce ilgili teslimatları/emirleri temizleyiniz:\n• Teslim edilmiş ise: 'Teslim Edilenler' ekranından teslimatı geri alınız.\n• Yükleme noktasında bekliyor ise: 'Yükleme Noktası' ekranından yükleme emrini iptal ediniz.",
                        "Silme İşlemi Engellendi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (MessageBox.Show("Bu fişi kalıcı olarak silmek istediğinize emin misiniz?", "Silme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // All four deletes use this one connection and transaction, so a failure in
                    // any step rolls back the ones before it.
                    using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        con.Open();
                        // The header row in Fisler is deleted last, after the stock movements, the
                        // FisKalemleri rows keyed by the same FisID, and the account movements
                        // tied to the old number.
                        var tx = con.BeginTransaction();
                        try
                        {
                            // 1) Stok hareketlerini ve stok sayaçlarını geri al
                            StokDepoServisi.FisStokHareketleriniSil(_fisId, con, tx);

                            // 2) Fiş kalemlerini sil
                            SqlCommand komKalemSil = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @fid", con, tx);
                            // AddWithValue infers the parameter type from _fisId's runtime type.
                            komKalemSil.Parameters.AddWithValue("@fid", _fisId);
                            komKalemSil.ExecuteNonQuery();

                            // 3) Cari hareketlerini sil
                            if (!string.IsNullOrEmpty(_eskiFisNo))
                            {
                                // Matches account movements whose description ends with the old
                                // receipt number as a separate token, not as the tail of a longer
                                // number. It runs only when that number is known;
                                // otherwise account movements are left as they are.
                                SqlCommand komCariSil = new SqlCommand("DELETE FROM CariHareketler WHERE Aciklama = @fno OR Aciklama LIKE '%[^0-9A-Za-z]' + @fno", con, tx);
                                // Example with _eskiFisNo "A12": "A12" and "Satış A12" match.
                                // "XA12" and "Satış A12 ek" do not, because the text must end with
                                // the number and the character before it must be neither a digit
                                // nor a Latin letter.
                                komCariSil.Parameters.AddWithValue("@fno", _eskiFisNo);
                                komCariSil.ExecuteNonQuery();
                            }

                            // 4) Fişi sil
                            SqlCommand komFisSil = new SqlCommand("DELETE FROM Fisler WHERE FisID = @fid", con, tx);
                            komFisSil.Parameters.AddWithValue("@fid", _fisId);
                            komFisSil.ExecuteNonQuery();

                            tx.Commit();

                            // Stok kontrolü ayarını kaydet
                            if (chkStokKontrolu != null) SetStokKontroluAyari(chkStokKontrolu.Checked);

                            MessageBox.Show("Fiş başarıyla silindi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            BtnYeniFis_Click(null, null);
                        }
                        catch (Exception ex)
                        {
                            // Rolls back the stock reversal and any deletes already run in this
                            // transaction; the form stays loaded.
                            tx.Rollback();
                            MessageBox.Show("Hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Silinecek kaydedilmiş bir fiş bulunmuyor.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the receipt list and imports the lines of the chosen receipt into dtKalemler. It
        /// returns without change if nothing was chosen (id zero or less), if the open receipt
        /// itself was chosen, or if the options dialog is not confirmed with OK.
        /// </summary>
        private void BtnDetayGetir_Click(object? sender, EventArgs e)
        {
            frmFislerListesi frm = new frmFislerListesi();
            frm.ShowDialog();
            if (frm.SecilenFisID <= 0) return;
            if (frm.SecilenFisID == _fisId) { MessageBox.Show("Şu an açık olan fişi seçemezsiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }

            // The selected option decides the merge. AyriSatirEkle adds every incoming line as its
            // own row; any other option merges it into an existing row with the same product name.
            frmDetayAktarimSecenekleri frmSecenek = new frmDetayAktarimSecenekleri();
            if (frmSecenek.ShowDialog() != DialogResult.OK) return;

            using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                con.Open();
                // Fiş kalemlerini çek
                SqlCommand komKalemler = new SqlCommand("SELECT * FROM FisKalemleri WHERE FisID = @fid", con);
                komKalemler.Parameters.AddWithValue("@fid", frm.SecilenFisID);

                // Lines are read one by one, and each is applied to dtKalemler before the next is
                // read. Later incoming lines with the same name therefore merge into rows created
                // or updated by earlier ones.
                using (SqlDataReader dr = komKalemler.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        string urunAdi = dr["UrunAdi"].ToString();
                        decimal gelenMiktar = Convert.ToDecimal(dr["Miktar"]);
                        decimal gelenFiyat = Convert.ToDecimal(dr["BirimFiyat"]);
                        decimal gelenKdv = Convert.ToDecimal(dr["KdvOrani"]);
                        decimal gelenIskonto = Convert.ToDecimal(dr["IskontoOrani"]);

                        bool urunDatagridde = false;

                        if (frmSecenek.SecilenAktarim != frmDetayAktarimSecenekleri.AktarimSecenegi.AyriSatirEkle)
                        {
                            foreach (DataRow rw in dtKalemler.Rows)
                            {
                                // Matching is an exact, case-sensitive comparison of UrunAdi. The
                                // break means only the first matching row is updated.
                                if (rw["UrunAdi"].ToString() == urunAdi)
                                {
                                    urunDatagridde = true;
                                    decimal eskiMiktar = Convert.ToDecimal(rw["Miktar"]);
                                    // Quantities are always added. Only BirlestirYeniFiyat also takes the
                                    // incoming price, VAT and discount; otherwise the existing row
                                    // keeps its own.
                                    rw["Miktar"] = eskiMiktar + gelenMiktar;

                                    // Under the other merge option, the row keeps its original
                                    // price, VAT and discount, but its amounts are still
                                    // recalculated for the new quantity.
                                    if (frmSecenek.SecilenAktarim == frmDetayAktarimSecenekleri.AktarimSecenegi.BirlestirYeniFiyat)
                                    {
                                        rw["BirimFiyat"] = gelenFiyat;
                                        rw["KdvOrani"] = gelenKdv;
                                        rw["IskontoOrani"] = gelenIskonto;
                                    }

                                    // Tutarı Yeniden Hesapla (Her iki durumda)
                                    decimal uMiktar = Convert.ToDecimal(rw["Miktar"]);
                                    decimal uFiyat = Convert.ToDecimal(rw["BirimFiyat"]);
                                    decimal uIskonto = Convert.ToDecimal(rw["IskontoOrani"]);
                                    decimal uKdv = Convert.ToDecimal(rw["KdvOrani"]);

                                    // Discount is taken from the gross amount, and VAT from the
                                    // net. Example: quantity 10, price 5, discount 10, VAT 20
                                    // gives gross 50, discount 5, net 45, VAT 9, total 54.
                                    decimal brutTutar = uMiktar * uFiyat;
                                    decimal iskontoTutari = brutTutar * (uIskonto / 100);
                                    decimal netTutar = brutTutar - iskontoTutari;
                                    decimal kdvTutari = netTutar * (uKdv / 100);
                                    decimal toplam = netTutar + kdvTutari;

                                    rw["NetTutar"] = netTutar;
                                    rw["KdvTutari"] = kdvTutari;
                                    rw["ToplamTutar"] = toplam;

                                    break;
                                }
                            }
                        }

                        // Reached for unmatched products and for every line under AyriSatirEkle.
                        // The amounts use the same formula as the merge path.
                        if (!urunDatagridde)
                        {
                            DataRow yeniRw = dtKalemler.NewRow();
                            yeniRw["UrunAdi"] = urunAdi;
                            yeniRw["Miktar"] = gelenMiktar;
                            yeniRw["BirimFiyat"] = gelenFiyat;
                            yeniRw["IskontoOrani"] = gelenIskonto;
                            yeniRw["KdvOrani"] = gelenKdv;

                            decimal bTutar = gelenMiktar * gelenFiyat;
                            decimal bIskonto = bTutar * (gelenIskonto / 100);
                            decimal nTutar = bTutar - bIskonto;
                            decimal bKdv = nTutar * (gelenKdv / 100);
                            decimal top = nTutar + bKdv;

                            yeniRw["NetTutar"] = nTutar;
                            yeniRw["KdvTutari"] = bKdv;
                            yeniRw["ToplamTutar"] = top;

                            // Only the columns set here are filled. Any other columns of
                            // dtKalemler keep their default values in the new row.
                            yeniRw["Sil"] = "X";
                            dtKalemler.Rows.Add(yeniRw);
                        }
                    }
                }
            }
            // Recalculates the form totals once, after all incoming lines have been applied.
            Hesapla();
        }

        private void BtnKaydet_Click(object? sender, EventArgs e)
        {
            // A transfer receipt skips the account requirement and needs two distinct depots
            // instead.
            bool StokHareketiTipindeFis = IsTransferFisi();
            // Required permission: ofis.depoTransfer for transfers. Otherwise it is
            // ofis.fisDuzenle when a receipt or field offer is loaded, and ofis.fisEkle for a new
            // record.
            string reqKey = StokHareketiTipindeFis ? "ofis.depoTransfer" : (_fisId > 0 || _sahaTeklifId > 0 ? "ofis.fisDuzenle" : "ofis.fisEkle");
            // A transfer is also allowed with only ofis.fisEkle. For example, a user without
            // ofis.depoTransfer but with ofis.fisEkle passes. For non-transfers, the required key
            // alone decides.
            if (!KullaniciSession.YetkiVarMi(reqKey) && (!StokHareketiTipindeFis || !KullaniciSession.YetkiVarMi("ofis.fisEkle")))
            {
                YetkiSistemi.UyariGosterIfYok(reqKey);
                return;
            }
            // Saha teklifinden gelen harici teklif cari almayabilir.
            bool sahaTeklifKaynaklisHariciTeklif = _sahaTeklifId > 0 && _fisTuru == "Harici Teklif";
            // An account is mandatory, except for transfers and for an external offer that came
            // from a field offer.
            if (!StokHareketiTipindeFis && !sahaTeklifKaynaklisHariciTeklif)
            {
                if (sluCari.EditValue == null || string.IsNullOrWhiteSpace(sluCari.EditValue.ToString()))
                {
                    MessageBox.Show("Cari seçimi zorunludur!");
                    return;
                }
            }
            if (StokHareketiTipindeFis)
            {
                // EditValue is converted with Convert.ToInt32, and ids of zero or below count as
                // not selected.
                if (sluCikisDepo.EditValue == null || Convert.ToInt32(sluCikisDepo.EditValue) <= 0) { MessageBox.Show("Lütfen çıkış deposunu seçiniz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                if (sluGirisDepo.EditValue == null || Convert.ToInt32(sluGirisDepo.EditValue) <= 0) { MessageBox.Show("Lütfen giriş deposunu seçiniz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                // The source and target depot must differ; equal ids stop the save before anything
                // is written.
                if (Convert.ToInt32(sluCikisDepo.EditValue) == Convert.ToInt32(sluGirisDepo.EditValue)) { MessageBox.Show("Çıkış deposu ile giriş deposu aynı olamaz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            }

            // Commits a cell still being edited into dtKalemler, so it counts in the blank-row
            // filter and the totals below.
            gvKalemler.CloseEditor();
            gvKalemler.UpdateCurrentRow();

            // Boş satırları grid'den tamamen sil (delete marker bırakmadan)
            if (dtKalemler != null)
            {
                // Iterates backwards because Delete on a newly added row removes it at once and
                // shifts later indexes. The AcceptChanges that follows physically removes the
                // other deleted rows and marks all remaining rows Unchanged.
                for (int i = dtKalemler.Rows.Count - 1; i >= 0; i--)
                {
                    if (dtKalemler.Rows[i].RowState == DataRowState.Deleted) continue;
                    string? urunAdi = dtKalemler.Rows[i]["UrunAdi"]?.ToString()?.Trim();
                    if (string.IsNullOrWhiteSpace(urunAdi))
                        dtKalemler.Rows[i].Delete();
                }
                dtKalemler.AcceptChanges();
            }

            // After blank rows are removed, a receipt with no named product line cannot be saved.
            if (dtKalemler == null || dtKalemler.Rows.Count == 0)
            {
                MessageBox.Show("Lütfen en az 1 kalem giriniz.");
                return;
            }

            // Hesapla runs first so the total text boxes match the cleaned rows. They are parsed
            // in Turkish format, where "1.234,56" reads as 1234.56. Quantity and discount use
            // TryParse with the current culture and fall back to 0.
            Hesapla();
            decimal araTop = decimal.Parse(txtAraToplam.Text, System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("tr-TR"));
            decimal kdvTop = decimal.Parse(txtToplamKdv.Text, System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("tr-TR"));
            decimal genelTop = decimal.Parse(txtGenelToplam.Text, System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("tr-TR"));
            decimal toplamMiktar = 0;
            decimal.TryParse(txtToplamMiktar.Text, out toplamMiktar);
            decimal toplamIskonto = 0;
            decimal.TryParse(txtToplamIskonto.Text, out toplamIskonto);

            // The finishing dialog receives the totals and receipt type. Any result other than OK
            // leaves the form open and nothing saved.
            using (frmFisBitti frm = new frmFisBitti(toplamMiktar, araTop, kdvTop, toplamIskonto, genelTop, _fisTuru, Modal))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // --- FİŞİ VERİTABANINA KAYDET ---
                    bool sonuc = FisiKaydet();
                    // When saving fails, no preview, close or reset happens.
                    if (!sonuc) return;

                    // Only an informational message is shown here; this handler sends nothing.
                    if (frm.Sonuc == FisBittiSonuc.KaydetVeEBelgeGonder)
                    {
                        // DevExpress standart MessageBox
                        DevExpress.XtraEditors.XtraMessageBox.Show("İşNet entegrasyonu tamamlandığında, bu fiş otomatik olarak e-Belge (GİB) portaline iletilecektir!", "E-Belge Gönderimi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // A preview is built only for the two preview results, and only after a
                    // successful save.
                    if (frm.Sonuc == FisBittiSonuc.KaydetVeOnizle || frm.Sonuc == FisBittiSonuc.KaydetOnizleVeYeniFis)
                    {
                        // --- ÖNİZLEME VERİLERİNİ HAZIRLA ---
                        List<FisRaporModel> raporListesi = new List<FisRaporModel>();
                        FirmaBilgisi firma = FirmaConfig.FirmaBilgisiGetir();
                        // The official name falls back to the short name, and then to a fixed
                        // placeholder when both are empty.
                        string firmaAdResmi = !string.IsNullOrEmpty(firma.FirmaUnvan) ? firma.FirmaUnvan : (!string.IsNullOrEmpty(firma.KisaAd) ? firma.KisaAd : "FİRMA TANIMLANMADI");

                        FisRaporModel rapor = new FisRaporModel();

                        // Firma Tablosu Verileri
                        rapor.Firma.FirmaUnvan = firmaAdResmi;
                        rapor.Firma.KisaAd = firma.KisaAd;
                        rapor.Firma.Yetkili = firma.Yetkili;
                        rapor.Firma.VergiDairesi = firma.VergiDairesi;
                        rapor.Firma.VergiNo = firma.VergiNo;
                        rapor.Firma.VergiDairesiVeNo = firma.VergiDairesiVeNo;
                        rapor.Firma.Adres = firma.Adres;
                        rapor.Firma.Ilce = firma.Ilce;
                        rapor.Firma.Il = firma.Il;
                        rapor.Firma.TamAdres = firma.TamAdres;
                        rapor.Firma.Telefon = firma.Telefon;
                        rapor.Firma.Gsm = firma.Gsm;
                        rapor.Firma.Eposta = firma.Eposta;
                        rapor.Firma.WebSitesi = firma.WebSitesi;
                        rapor.Firma.BankaAdi = firma.BankaAdi;
                        rapor.Firma.Iban = firma.Iban;
                        rapor.Firma.TicaretSicilNo = firma.TicaretSicilNo;
                        rapor.Firma.MersisNo = firma.MersisNo;
                        // A transfer shows "source -> target" depot names in place of an account,
                        // with type "Depo".
                        rapor.Cari.CariAdi = StokHareketiTipindeFis ? sluCikisDepo.Text + " -> " + sluGirisDepo.Text : sluCari.Text; // Gönderici → Alıcı
                        rapor.Cari.CariTipi = StokHareketiTipindeFis ? "Depo" : "Müşteri";

                        // Belge Tablosu Verileri
                        rapor.Belge.FisNo = txtFisNo.Text;
                        // The date comes from the date editor, but the time is the current clock
                        // at preview time.
                        rapor.Belge.Tarih = deTarih.DateTime.ToString("dd.MM.yyyy");
                        rapor.Belge.Saat = DateTime.Now.ToString("HH:mm");
                        rapor.Belge.TarihSaat = rapor.Belge.Tarih + " " + rapor.Belge.Saat;
                        rapor.Belge.FisTuru = _fisTuru;
                        rapor.Belge.Aciklama = txtGenelAciklama?.Text ?? "";
                        // The order of checks matters. "Saha Teklifi" contains both words and
                        // yields SAHA SİPARİŞ FİŞİ, "Harici Teklif" yields FİYAT TEKLİFİ, and any
                        // unmatched type becomes SATIŞ FATURASI.
                        if (StokHareketiTipindeFis)
                            rapor.Belge.BelgeBasligi = "DEPO TRANSFER FİŞİ";
                        else if (_fisTuru.IndexOf("İrsaliye", StringComparison.OrdinalIgnoreCase) >= 0)
                            rapor.Belge.BelgeBasligi = "SEVK İRSALİYESİ";
                        else if (_fisTuru.IndexOf("Teklif", StringComparison.OrdinalIgnoreCase) >= 0 || _fisTuru.IndexOf("Saha", StringComparison.OrdinalIgnoreCase) >= 0)
                            rapor.Belge.BelgeBasligi = _fisTuru.IndexOf("Saha", StringComparison.OrdinalIgnoreCase) >= 0 ? "SAHA SİPARİŞ FİŞİ" : "FİYAT TEKLİFİ";
                        else if (_fisTuru.IndexOf("Gider", StringComparison.OrdinalIgnoreCase) >= 0)
                            rapor.Belge.BelgeBasligi = "GİDER PUSULASI";
                        else
                            rapor.Belge.BelgeBasligi = "SATIŞ FATURASI";

                        // Finansal Toplamlar
                        decimal araToplam = Convert.ToDecimal(txtAraToplam.EditValue ?? 0);
                        // These totals are re-read from EditValue rather than the parsed text, and
                        // a null value counts as 0.
                        decimal iskonto = Convert.ToDecimal(txtToplamIskonto.EditValue ?? 0);
                        decimal kdv = Convert.ToDecimal(txtToplamKdv.EditValue ?? 0);
                        decimal genelToplam = Convert.ToDecimal(txtGenelToplam.EditValue ?? 0);

                        rapor.FinansalToplamlar.AraToplam = araToplam;
                        rapor.FinansalToplamlar.ToplamIskonto = iskonto;
                        rapor.FinansalToplamlar.ToplamKdv = kdv;
                        rapor.FinansalToplamlar.NetToplam = genelToplam;
                        rapor.FinansalToplamlar.YaziylaTutar = RaporYardimcisi.YaziyaCevir(genelToplam);

                        // DepoTransfer Verileri
                        if (StokHareketiTipindeFis)
                        {
                            rapor.DepoTransfer.CikisDepoAdi = sluCikisDepo.Text;
                            rapor.DepoTransfer.VarisDepoAdi = sluGirisDepo.Text;
                            rapor.DepoTransfer.SevkTarihi = rapor.Belge.TarihSaat;
                            rapor.DepoTransfer.TransferNotu = rapor.Belge.Aciklama;
                            // Fixed labels, not taken from user input.
                            rapor.DepoTransfer.SevkEdenPersonel = "Depo Sorumlusu";
                            rapor.DepoTransfer.TeslimAlanPersonel = "Yetkili Personel";
                        }

                        // Kalemler Tablosu
                        int sira = 1;
                        // SiraNo numbers only non-deleted rows, consecutively from 1. Optional
                        // columns are checked with Columns.Contains, defaulting to an empty
                        // string, or "Adet" for the unit.
                        foreach (DataRow dr in dtKalemler.Rows)
                        {
                            if (dr.RowState != DataRowState.Deleted)
                            {
                                decimal miktar = Convert.ToDecimal(dr["Miktar"] == DBNull.Value ? 0 : dr["Miktar"]);
                                decimal fiyat = Convert.ToDecimal(dr["BirimFiyat"] == DBNull.Value ? 0 : dr["BirimFiyat"]);
                                decimal kdvVal = dr.Table.Columns.Contains("KdvOrani") && dr["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(dr["KdvOrani"]) : 0;
                                // The line amount uses ToplamTutar, which includes discount and
                                // VAT, and counts DBNull as 0.
                                decimal toplam = Convert.ToDecimal(dr["ToplamTutar"] == DBNull.Value ? 0 : dr["ToplamTutar"]);

                                rapor.Kalemler.Add(new FisKalemRaporModel
                                {
                                    SiraNo = sira++,
                                    Barkod = dr.Table.Columns.Contains("Barkod") ? (dr["Barkod"]?.ToString() ?? "") : "",
                                    UrunKodu = dr.Table.Columns.Contains("UrunKodu") ? (dr["UrunKodu"]?.ToString() ?? "") : "",
                                    UrunAdi = dr["UrunAdi"]?.ToString() ?? "",
                                    Birim = dr.Table.Columns.Contains("Birim") ? (dr["Birim"]?.ToString() ?? "Adet") : "Adet",
                                    Miktar = miktar,
                                    BirimFiyat = fiyat,
                                    KdvOrani = kdvVal,
                                    Tutar = toplam
                                });
                            }
                        }

                        if (StokHareketiTipindeFis)
                        {
                            // Transfer totals are derived from the line models just built, so they
                            // match what the report prints.
                            rapor.DepoTransfer.ToplamKalemAdedi = rapor.Kalemler.Count;
                            rapor.DepoTransfer.ToplamMiktar = rapor.Kalemler.Sum(k => k.Miktar);
                        }

                        raporListesi.Add(rapor);

                        // The preview opens only if a template is picked and the dialog returns
                        // OK; otherwise saving is already complete.
                        using (frmFisTasarimlari frmTasarim = new frmFisTasarimlari(true, _fisTuru))
                        {
                            if (frmTasarim.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(frmTasarim.SecilenSablon))
                            {
                                RaporYardimcisi.OnizlemeAc(frmTasarim.SecilenSablon, raporListesi, this);
                            }
                        }
                    }

                    // For KaydetOnizleVeYeniFis this handler neither closes nor resets the form.
                    // Otherwise a modal form closes with OK, and a non-modal one is reset to a new
                    // receipt.
                    if (frm.Sonuc != FisBittiSonuc.KaydetOnizleVeYeniFis)
                    {
                        if (Modal)
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        else
                        {
                            BtnYeniFis_Click(null, null);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Handles the warehouse-related menu actions, stock card deletion, keyboard shortcuts and disposal
 * for the stock management form. The Depolar and Sil buttons each build an array of tuples and
 * pass it to YukariAcilanButonListesiGoster, which opens it from that button. Each tuple holds a
 * label, an icon key, an action, a flag and an optional color. Warehouse screens open as MDI
 * children when the form is hosted in AnaForm, and as modal dialogs otherwise. Afterwards the
 * stock list is reloaded through Listele, and the statement is refilled when _isEkstreModu is set
 * and _seciliStokID is positive. Deletion runs several usage checks on one open SQL connection
 * before it removes the stock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LORBETOR._4;

namespace LORBETOR._4
{
    public partial class frmStokYonetimi : DevExpress.XtraEditors.XtraForm
    {
        private void DepoYonetimiAc()
        {
            // The pattern match checks that the form is hosted in AnaForm and binds it at the same
            // time; a standalone form takes the modal branch instead.
            if (this.MdiParent is AnaForm ana)
            {
                ana.OpenFormInTab(new frmDepoYonetimi());
            }
            else
            {
                using (var frm = new frmDepoYonetimi())
                {
                    frm.ShowDialog();
                    // Only the modal branch reloads here, because ShowDialog blocks until the
                    // warehouse form closes, so Listele sees whatever was changed there.
                    Listele();
                }
            }
        }

        private void SayimFisiOlusturAc()
        {
            // The permission check runs before the license feature check; if either returns false,
            // nothing is opened.
            if (!LORBETOR._4.YetkiSistemi.UyariGosterIfYok("ofis.depoSayim")) return;

            // Sayım Fişi Oluşturmak için Çoklu Depo Transfer özelliği gereklidir
            if (!LORBETOR._4.LisansManager.OzellikIzinliMi(LORBETOR._4.LisansOzellik.CokluDepoTransfer, true, this)) return;

            if (this.MdiParent is AnaForm ana)
            {
                // Zaten mevcut bir Sayım sekmesi varsa odaklan
                foreach (Form child in ana.MdiChildren)
                {
                    // Only one count slip form is kept among the MDI children, so an existing,
                    // undisposed one is brought forward instead of opening a second.
                    if (child is frmDepoSayimFisi existing && !existing.IsDisposed)
                    {
                        existing.Activate();
                        return;
                    }
                }

                var frm = new frmDepoSayimFisi();
                // Fiş kaydedildiğinde listeyi anında güncelle
                frm.SayimDegisti += (s, e) => 
                {
                    // The handler runs each time the count form raises SayimDegisti, which can
                    // happen after this form has closed; the IsDisposed test guards that case, and
                    // any exception thrown during the refresh is discarded.
                    try
                    {
                        // IsDisposed kontrolü ile nesne disposed olduysa çökmeyi önle
                        if (!this.IsDisposed)
                        {
                            // The list is reloaded with _seciliStokID so the current selection is
                            // kept.
                            Listele(_seciliStokID);
                            if (_isEkstreModu && _seciliStokID > 0)
                                EkstreyiDoldur(_seciliStokID);
                        }
                    }
                    catch { }
                };
                // The form is shown without a modal result, so refreshing in tab mode depends on
                // the SayimDegisti event above.
                frm.MdiParent = ana;
                frm.Show();
            }
            else
            {
                using (var frm = new frmDepoSayimFisi())
                {
                    // In dialog mode the list is refreshed only on DialogResult.OK; cancelling
                    // leaves the list and the statement untouched.
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        Listele(_seciliStokID);
                        if (_isEkstreModu && _seciliStokID > 0)
                            EkstreyiDoldur(_seciliStokID);
                    }
                }
            }
        }

        private void btnDepolar_Click(object sender, EventArgs e)
        {
            // The fourth tuple element is true only for the count slip entry, which is also the
            // only entry here with a color. Entries that reuse click handlers pass a null sender
            // and EventArgs.Empty.
            var items = new (string, string, System.Action, bool, Color?)[]
            {
                ("Sayım Fişi Oluştur", "actions/new", () => SayimFisiOlusturAc(), true, Color.FromArgb(22, 101, 52)),
                ("Sayım / Hızlı Giriş-Çıkış (Tek Ürün)", "actions/open", () => btnHizliGirisCikis_Click(null, EventArgs.Empty), false, null),
                ("Depolar Arası Transfer Fişi", "navigation", () => btnDepoTransfer_Click(null, EventArgs.Empty), false, null),
                ("Seçili Ürünün Depo Dağılımı", "chart/chartpie", () => DepoDagilimiGoster(), false, null),
                ("Depo Tanımları ve Yönetimi", "business/home", () => DepoYonetimiAc(), false, null),
                ("Geçmiş Hareketleri Depoyla Eşitle", "actions/refresh", () => btnGecmisSenkronize_Click(null, EventArgs.Empty), false, null)
            };
            YukariAcilanButonListesiGoster(btnDepolar, items);
        }

        private void btnSil_Click(object sender, EventArgs e)
        {
            // The last entry calls no method and only sets the filter radio group to "Pasifler".
            var items = new (string, string, System.Action, bool, Color?)[]
            {
                ("Seçili Stoğu Tamamen Sil (Del)", "actions/delete", () => StokSilIslemi(), false, Color.DarkRed),
                ("Pasife Al / Aktife Al", "actions/cancel", () => PasifDurumDegistir(), false, null),
                ("Kırmızı Listeye Ekle / Çıkar", "actions/warning", () => KirmiziListeDegistir(), false, null),
                ("Pasif Stokları Listele", "actions/showworktimeonly", () => { radioGroupFiltre.EditValue = "Pasifler"; }, false, null)
            };
            YukariAcilanButonListesiGoster(btnSil, items);
        }

        /// <summary>
        /// Deletes the focused stock card only when nothing uses it. The checks run in order: the
        /// permission, a valid selection, rows in StokHareketleri, rows in FisKalemleri, and then
        /// the service checks on movement count and barcode movements. Any hit shows a warning and
        /// returns. After the user confirms, the parent link is read, the barcodes and the stock
        /// row are deleted in one transaction, and an emptied variant parent has its flag cleared.
        /// </summary>
        private void StokSilIslemi()
        {
            if (!LORBETOR._4.YetkiSistemi.UyariGosterIfYok("ofis.stokSil")) return;
            int id = SeciliStokIdGetir();
            // An id of 0 or less means no stock row is selected, so the method stops with an
            // information message.
            if (id <= 0) { XtraMessageBox.Show("Lütfen silmek istediğiniz ürünü seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }

            // The name is used only in the confirmation text; a null cell becomes an empty string.
            string adi = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "StokAdi")?.ToString() ?? "";

            try
            {
                using (var baglanti = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    baglanti.Open();

                    // 1. STOK HAREKETLERİ KONTROLÜ
                    using (var cmd = new System.Data.SqlClient.SqlCommand("SELECT COUNT(1) FROM StokHareketleri WHERE StokID = @id", baglanti))
                    {
                        cmd.Parameters.AddWithValue("@id", id);
                        // COUNT(1) always returns one row, so ExecuteScalar yields a number. For
                        // example, 3 movements produces the "3 adet" warning and the method stops.
                        int hareketVarMi = Convert.ToInt32(cmd.ExecuteScalar());

                        if (hareketVarMi > 0)
                        {
                            XtraMessageBox.Show(
                                $"Bu stoğa ait {hareketVarMi} adet hareket kaydı bulunduğu için silinemez!\n" +
                                "Önce hareketlerini temizleyiniz veya stoğu Pasife alınız.",
                                "Silme Engellendi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    // 2. FİŞ KALEMLERİ KONTROLÜ
                    using (var cmd = new System.Data.SqlClient.SqlCommand("SELECT COUNT(1) FROM FisKalemleri WHERE StokID = @id", baglanti))
                    {
                        cmd.Parameters.AddWithValue("@id", id);
                        int fisKalemiVarMi = Convert.ToInt32(cmd.ExecuteScalar());

                        if (fisKalemiVarMi > 0)
                        {
                            XtraMessageBox.Show(
                                $"Bu stoğa ait {fisKalemiVarMi} adet fiş kalemi bulunduğu için silinemez!\n" +
                                "Önce fiş kayıtlarını temizleyiniz veya stoğu Pasife alınız.",
                                "Silme Engellendi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    string secilenBarkod = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "Barkod")?.ToString() ?? "";
                    // The service checks reuse the same open connection and also consider the
                    // focused row's barcode, so a stock whose barcode appears in movements is
                    // blocked as well.
                    if (StokDepoServisi.StokHareketSayisiGetir(id, baglanti) > 0 ||
                        StokDepoServisi.BarkodHareketVarMi(id, secilenBarkod, baglanti))
                    {
                        XtraMessageBox.Show(
                            "Bu stoğa (veya tanımlı barkodlarına) ait cari/fiş/stok hareket kaydı bulunduğu için silinemez!\n" +
                            "Önce hareketlerini temizleyiniz veya stoğu Pasife alınız.",
                            "Silme Engellendi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Kullanıcı Onayı
                    if (XtraMessageBox.Show($"'{adi}' isimli stok kartını tamamen silmek istediğinize emin misiniz?", "Stok Sil", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // The row handle is captured before deleting so the reload can restore
                        // focus near the same position.
                        int focusedRowHandle = gvStoklar.FocusedRowHandle;
                        // AnaStokID must be read before the delete, because the row no longer
                        // exists afterwards; a NULL value leaves this null, and the variant parent
                        // step below is then skipped.
                        int? anaIdSilinen = null;
                        using (var cmd = new System.Data.SqlClient.SqlCommand(
                            "SELECT AnaStokID FROM dbo.Stoklar WHERE StokID = @id", baglanti))
                        {
                            cmd.Parameters.AddWithValue("@id", id);
                            object o = cmd.ExecuteScalar();
                            if (o != null && o != DBNull.Value)
                                anaIdSilinen = Convert.ToInt32(o);
                        }
                        // The child barcode rows are removed before the stock row, inside one
                        // transaction, so the two deletions commit together.
                        var tx = baglanti.BeginTransaction();
                        using (var cmdBar = new System.Data.SqlClient.SqlCommand(
                            "DELETE FROM dbo.StokBarkodlari WHERE StokID = @id", baglanti, tx))
                        {
                            cmdBar.Parameters.AddWithValue("@id", id);
                            cmdBar.ExecuteNonQuery();
                        }
                        using (var cmdSil = new System.Data.SqlClient.SqlCommand(
                            "DELETE FROM dbo.Stoklar WHERE StokID = @id", baglanti, tx))
                        {
                            cmdSil.Parameters.AddWithValue("@id", id);
                            cmdSil.ExecuteNonQuery();
                        }
                        tx.Commit();
                        // This runs after the commit, outside the transaction. For example, if
                        // parent 10 has variants 11 and 12, deleting 12 leaves a count of 1 and
                        // the flag stays set; deleting the last variant gives 0, and
                        // VaryantAnaKartiMi on 10 is set to 0.
                        if (anaIdSilinen.HasValue)
                        {
                            using (var cmdKalan = new System.Data.SqlClient.SqlCommand(
                                "SELECT COUNT(1) FROM dbo.Stoklar WHERE AnaStokID = @anaId", baglanti))
                            {
                                cmdKalan.Parameters.AddWithValue("@anaId", anaIdSilinen.Value);
                                if (Convert.ToInt32(cmdKalan.ExecuteScalar()) == 0)
                                {
                                    using (var cmdAnaPasif = new System.Data.SqlClient.SqlCommand(
                                        "UPDATE dbo.Stoklar SET VaryantAnaKartiMi = 0 WHERE StokID = @anaId", baglanti))
                                    {
                                        cmdAnaPasif.Parameters.AddWithValue("@anaId", anaIdSilinen.Value);
                                        cmdAnaPasif.ExecuteNonQuery();
                                    }
                                }
                            }
                        }
                        // The reload passes -1 instead of the deleted id, together with the saved
                        // row handle.
                        Listele(-1, focusedRowHandle);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the connection, the queries or the transaction all end up in this
                // single error message.
                XtraMessageBox.Show("Stok silinirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnYenile_Click(object sender, EventArgs e)
        {
            // Refresh refills the statement only in statement mode with a selected stock; in every
            // other case it reloads the list.
            if (_isEkstreModu && _seciliStokID > 0)
                EkstreyiDoldur(_seciliStokID);
            else
                Listele();
        }

        private void btnKapat_Click(object sender, EventArgs e) => this.Close();

        /// <summary>
        /// Escape goes back or closes the form. Enter opens the statement from the list. F1 and F3
        /// add a stock, F2 and F4 edit one, F5 refreshes and Delete deletes. Each handled key sets
        /// e.Handled.
        /// </summary>
        private void frmStokYonetimi_KeyDown(object sender, KeyEventArgs e)
        {
            // ESC TUŞU İLE GERİ DÖN
            if (e.KeyCode == Keys.Escape)
            {
                // Eğer Ekstre Modundaysak Liste Moduna Dön
                if (_isEkstreModu || (gcHareketler != null && gcHareketler.Visible))
                {
                    // Escape is treated as statement mode even when the flag is false, as long as
                    // the movements grid is visible.
                    btnGeri_Click(sender, e); // Geri butonu fonksiyonunu çağırır
                    e.Handled = true;
                }
                else
                {
                    // Listedeysek formu kapat
                    this.Close();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Enter && !_isEkstreModu)
            {
                // Liste ekranındaysa ve bir satır seçiliyse içeri gir (Ekstre Ekranı)
                if (gcStoklar.ContainsFocus && gvStoklar.FocusedRowHandle >= 0)
                {
                    // Enter needs focus inside the stock grid and a non-negative row handle;
                    // DevExpress uses negative handles for group and special rows.
                    EkstreEkraninaGec();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.F1 || e.KeyCode == Keys.F3) { btnYeni_Click(sender, e); e.Handled = true; }
            else if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.F4) { btnDuzenle_Click(sender, e); e.Handled = true; }
            else if (e.KeyCode == Keys.F5) { btnYenile_Click(sender, e); e.Handled = true; }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete is ignored while either search box has focus, so erasing typed text never
                // triggers a stock deletion.
                if (!searchControl1.Focused && !searchControlHareketler.Focused)
                {
                    StokSilIslemi();
                    e.Handled = true;
                }
            }
        }

        private void btnGecmisSenkronize_Click(object sender, EventArgs e)
        {
            // The permission check comes first; any answer other than Yes on the confirmation
            // cancels the sync.
            if (!LORBETOR._4.YetkiSistemi.UyariGosterIfYok("ofis.depoEkleDuzenle")) return;
            if (XtraMessageBox.Show(
                "Geçmişteki tüm fiş kalemleri (alış/satış faturaları) ve cari hareketlerdeki ürün hareketleri varsayılan depoya aktarılacaktır.\n\n" +
                "Daha önce aktarılmış kayıtlar tekrar aktarılmaz (mükerrer kayıt engeli mevcuttur).\n\n" +
                "İşlemi başlatmak istiyor musunuz?",
                "Geçmiş Hareketleri Depoyla Eşitle",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                // The service returns four counts: entries from slips, exits from slips, entries
                // from account movements and exits from account movements. The list is reloaded
                // before the summary is shown.
                var (fFis, sFis, fCari, sCari) = StokDepoServisi.GecmisHareketleriDepoyaAktar();

                // Listeyi yenile
                Listele();

                // For example, counts of 5, 3, 2 and 0 are reported as a total of 10.
                int toplam = fFis + sFis + fCari + sCari;
                XtraMessageBox.Show(
                    $"Depo senkronizasyonu tamamlandı!\n\n" +
                    $"• Fişlerden Giriş (Alış/İade): {fFis} adet\n" +
                    $"• Fişlerden Çıkış (Satış): {sFis} adet\n" +
                    $"• Cari Hareketlerden Giriş (Tedarikçi Alışı/İade): {fCari} adet\n" +
                    $"• Cari Hareketlerden Çıkış (Satış): {sCari} adet\n\n" +
                    $"Toplam {toplam} hareket başarıyla depoya işlendi.",
                    "Senkronizasyon Başarılı",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(
                    "Senkronizasyon sırasında bir hata oluştu: " + ex.Message,
                    "Hata",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The designer component container is disposed only on an explicit dispose; the base class
        /// runs in every case.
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

/*
 * Builds the right-click menus for the two grids on this account-management form: the account list
 * (gvCariler) and the selected account's statement (gvHareketler). It also wires the grid and
 * search events so that the statement side follows the focused account row. Each menu item checks
 * rights, and sometimes a licence feature, then acts on seciliCariID or on the focused movement
 * row. Writes go straight to SQL Server, and afterwards the lists are reloaded through
 * TumSistemiYenile, ListeyiDoldur or EkstreyiDoldur. The PopupMenuShowing handlers set captions
 * and visibility for the clicked row just before showing the menu.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraReports.UI;
using Krypton.Toolkit;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    public partial class frmCariYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Creates a new BarManager and subscribes lambdas to gvCariler, gvHareketler and
        /// searchControl1, so those controls must already exist. A second call would build a second
        /// pair of menus and subscribe every grid handler again, so it is meant to run once per
        /// form instance. Only searchControl1 is null-checked.
        /// </summary>
        private void InitializeDevExpressMenus()
        {
            // Both popup menus are created against this manager, so it has to exist before any
            // PopupMenu below.
            barManager1 = new DevExpress.XtraBars.BarManager();
            // Calls the focus handler directly, passing -1 as the previous handle. This re-runs
            // the handler after rows are added or removed even when the focused handle number
            // stays the same, for example handle 0 now pointing at a different record.
            gvCariler.RowCountChanged += (s, e) =>
            {
                if (gvCariler.FocusedRowHandle >= 0)
                {
                    GvCariler_FocusedRowChanged(gvCariler, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, gvCariler.FocusedRowHandle));
                }
            };

            // The search box is optional here. Without it the keyboard shortcuts into the grid are
            // simply not wired.
            if (searchControl1 != null)
            {
                searchControl1.KeyDown += (s, e) =>
                {
                    // Tab or Down arrow moves the keyboard into the account grid.
                    // _enteredFromSearch records that the focus came from the search box, and a
                    // row click clears it again.
                    if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Down)
                    {
                        e.Handled = true;
                        _enteredFromSearch = true;
                        gcCariler.Focus();
                    }
                    else if (e.KeyCode == Keys.Enter)
                    {
                        // Enter is marked handled so the search control does not process it
                        // further. It does not move focus or open anything.
                        e.Handled = true;
                    }
                };
            }

            // Same reasoning as RowCountChanged: a filter change can leave the same handle focused
            // while the record behind it changes, so the handler is forced to run again.
            gvCariler.ColumnFilterChanged += (s, e) =>
            {
                if (gvCariler.FocusedRowHandle >= 0)
                {
                    GvCariler_FocusedRowChanged(gvCariler, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, gvCariler.FocusedRowHandle));
                }
            };

            // A mouse click on a row resets the search-entry flag and runs the focus handler for
            // the clicked handle. Negative handles, such as group rows or the filter row, are
            // skipped.
            gvCariler.RowClick += (s, e) =>
            {
                _enteredFromSearch = false;
                gcCariler.Focus();
                if (e.RowHandle >= 0)
                {
                    GvCariler_FocusedRowChanged(gvCariler, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, e.RowHandle));
                }
            };

            // Binds the bar manager to this form, which the popup menus created from it need in
            // order to show here.
            barManager1.Form = this;

            // The two popups share barManager1. Their items are filled after all buttons are built
            // and then shown from the PopupMenuShowing handlers at the end of this method.
            popupCariler = new DevExpress.XtraBars.PopupMenu(barManager1);
            popupHareketler = new DevExpress.XtraBars.PopupMenu(barManager1);

            // 1. Cariler Listesi Popup Menüsü Elemanları
            DevExpress.XtraBars.BarButtonItem btnKartYenile = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yenile");
            btnKartYenile.ImageOptions.ImageUri.Uri = "Refresh";
            // Refresh on the account menu reloads everything through TumSistemiYenile, not only
            // the list.
            btnKartYenile.ItemClick += (a, b) => TumSistemiYenile();

            DevExpress.XtraBars.BarButtonItem btnYeniCari = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yeni Cari Ekle");
            // Enabled is read from the session once, when the menu is built. A rights change later
            // in the session is caught only by the UyariGosterIfYok check inside the click
            // handler.
            btnYeniCari.Enabled = KullaniciSession.YetkiVarMi("ofis.cariEkle");
            btnYeniCari.ImageOptions.ImageUri.Uri = "Add";
            btnYeniCari.ItemClick += (a, b) =>
            {
                // UyariGosterIfYok returns false when the right is missing, and the handler then
                // stops before opening any dialog.
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariEkle")) return;
                // The editor is opened with id 0 for a new account. The lists are reloaded only
                // when the dialog ends with OK.
                using (frmCariEkleDuzenle frm = new frmCariEkleDuzenle(0))
                {
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK) TumSistemiYenile();
                }
            };

            DevExpress.XtraBars.BarButtonItem btnCariDuzenle = new DevExpress.XtraBars.BarButtonItem(barManager1, "Düzenle");
            btnCariDuzenle.Enabled = KullaniciSession.YetkiVarMi("ofis.cariDuzenle");
            btnCariDuzenle.ImageOptions.ImageUri.Uri = "Edit";
            btnCariDuzenle.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariDuzenle")) return;
                // seciliCariID is -1 when no account is selected, and the menu item then does
                // nothing, without a message.
                if (seciliCariID != -1)
                {
                    using (frmCariEkleDuzenle frm = new frmCariEkleDuzenle(seciliCariID))
                    {
                        if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK) TumSistemiYenile();
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnHareketGir = new DevExpress.XtraBars.BarButtonItem(barManager1, "+ Hareket Gir");
            btnHareketGir.Enabled = KullaniciSession.YetkiVarMi("ofis.cariHareket");
            btnHareketGir.ImageOptions.ImageUri.Uri = "NewOrder";
            // This item and Tahsilat Al reuse the form's button handlers. Only their captions
            // change per account type in the popup handler.
            btnHareketGir.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnHareketler_Click);

            DevExpress.XtraBars.BarButtonItem btnTahsilatAl = new DevExpress.XtraBars.BarButtonItem(barManager1, "Tahsilat Al");
            btnTahsilatAl.Enabled = KullaniciSession.YetkiVarMi("ofis.cariHareket");
            btnTahsilatAl.ImageOptions.ImageUri.Uri = "Currency";
            btnTahsilatAl.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnTahsilat_Click);

            DevExpress.XtraBars.BarButtonItem btnTahsilatGunuAl = new DevExpress.XtraBars.BarButtonItem(barManager1, "Tahsilat Günü Al");
            btnTahsilatGunuAl.Enabled = KullaniciSession.YetkiVarMi("ofis.cariTopluIslem");
            btnTahsilatGunuAl.ImageOptions.ImageUri.Uri = "Today";
            btnTahsilatGunuAl.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariTopluIslem")) return;
                // The right is checked before the licence feature, so a user lacking both sees
                // only the rights warning. Passing true and this lets OzellikIzinliMi show its own
                // message.
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.TahsilatPlanVeHatirlatma, true, this)) return;
                if (seciliCariID != -1)
                {
                    // The second constructor argument is 0 here. The dialog gets only the account
                    // id, and the lists reload on OK.
                    using (frmTahsilatGunuAl frm = new frmTahsilatGunuAl(seciliCariID, 0))
                    {
                        if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK) TumSistemiYenile();
                    }
                }
            };

            // Plan Listesi has no Enabled rule. Its caption only gets the licence suffix for the
            // payment-plan feature when the popup is shown.
            DevExpress.XtraBars.BarButtonItem btnPlanListesi = new DevExpress.XtraBars.BarButtonItem(barManager1, "Plan Listesi");
            btnPlanListesi.ImageOptions.ImageUri.Uri = "List";
            btnPlanListesi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnPlanListesi_Click);

            DevExpress.XtraBars.BarButtonItem btnCariSil = new DevExpress.XtraBars.BarButtonItem(barManager1, "Sil");
            btnCariSil.Enabled = KullaniciSession.YetkiVarMi("ofis.cariSil");
            btnCariSil.ImageOptions.ImageUri.Uri = "Delete";
            btnCariSil.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariSil")) return;
                if (seciliCariID != -1)
                {
                    // Before any delete, the movements of the account are counted. An account with
                    // at least one row in CariHareketler is blocked and the user is pointed to
                    // clearing the movements or making it inactive.
                    int hareketSayisi = 0;
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        SqlCommand cmd = new SqlCommand("SELECT COUNT(1) FROM CariHareketler WHERE CariID = @cid", conn);
                        cmd.Parameters.AddWithValue("@cid", seciliCariID);
                        hareketSayisi = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    // Any count above zero stops the handler here, so the confirmation question is
                    // only asked for accounts without movements.
                    if (hareketSayisi > 0)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("Bu cariye ait hareket kaydı bulunduğu için silinemez!\nÖnce hareketlerini temizleyiniz veya cariyi Pasife alınız.", "Silme Engellendi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }

                    // Only an explicit Yes deletes. No or closing the box leaves the data
                    // unchanged and skips the reload.
                    if (DevExpress.XtraEditors.XtraMessageBox.Show("Seçili cari kartı silmek istediğinize emin misiniz?", "Cari Sil", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            // Deletes by primary key with a parameter, and after that the whole
                            // system is reloaded so the row disappears from the list.
                            SqlCommand cmd = new SqlCommand("DELETE FROM Cariler WHERE CariID = @cid", conn);
                            cmd.Parameters.AddWithValue("@cid", seciliCariID);
                            cmd.ExecuteNonQuery();
                        }
                        TumSistemiYenile();
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnPasifYap = new DevExpress.XtraBars.BarButtonItem(barManager1, "Pasif Yap");
            btnPasifYap.Enabled = KullaniciSession.YetkiVarMi("ofis.cariDuzenle");
            btnPasifYap.ImageOptions.ImageUri.Uri = "Cancel";
            btnPasifYap.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariDuzenle")) return;
                if (seciliCariID != -1)
                {
                    if (DevExpress.XtraEditors.XtraMessageBox.Show("Seçili cari kart pasife Alınacak. Emin misiniz?", "Pasif Yap", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            // Making an account inactive keeps the row and sets AktifMi to 0,
                            // which keeps its movements intact, unlike Sil.
                            SqlCommand cmd = new SqlCommand("UPDATE Cariler SET AktifMi = 0 WHERE CariID = @cid", conn);
                            cmd.Parameters.AddWithValue("@cid", seciliCariID);
                            cmd.ExecuteNonQuery();
                        }
                        TumSistemiYenile();
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnPasifCariler = new DevExpress.XtraBars.BarButtonItem(barManager1, "Pasifler Listesi");
            btnPasifCariler.ImageOptions.ImageUri.Uri = "ShowWorkTimeOnly";
            // The inactive-accounts dialog is opened without a rights or selection check. The main
            // lists are refreshed only when it returns OK.
            btnPasifCariler.ItemClick += (a, b) =>
            {
                using (frmPasifCariler frm = new frmPasifCariler())
                {
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        TumSistemiYenile();
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnKirmiziListe = new DevExpress.XtraBars.BarButtonItem(barManager1, "Kırmızı Listeye Ekle");
            btnKirmiziListe.Enabled = KullaniciSession.YetkiVarMi("ofis.cariDuzenle");
            btnKirmiziListe.ImageOptions.ImageUri.Uri = "Warning";
            btnKirmiziListe.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariDuzenle")) return;
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.KirmiziListeVeRisk, true, this)) return;
                if (seciliCariID != -1)
                {
                    // Toggles the flag. The current KirmiziListe value is read first, and the
                    // opposite is written on the same connection. A NULL or missing value counts
                    // as false, so the first click sets the flag to true.
                    bool mevcutDurum = false;
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        SqlCommand cmdCheck = new SqlCommand("SELECT KirmiziListe FROM Cariler WHERE CariID = @cid", conn);
                        cmdCheck.Parameters.AddWithValue("@cid", seciliCariID);
                        object result = cmdCheck.ExecuteScalar();
                        if (result != null && result != DBNull.Value)
                        {
                            mevcutDurum = Convert.ToBoolean(result);
                        }

                        SqlCommand cmd = new SqlCommand("UPDATE Cariler SET KirmiziListe = @k WHERE CariID = @cid", conn);
                        // Example: a stored 1 is read as true, so @k becomes false and the account
                        // leaves the red list. A stored NULL or 0 becomes true.
                        cmd.Parameters.AddWithValue("@k", !mevcutDurum);
                        cmd.Parameters.AddWithValue("@cid", seciliCariID);
                        cmd.ExecuteNonQuery();
                    }
                    TumSistemiYenile();
                }
            };

            DevExpress.XtraBars.BarButtonItem btnCariWhatsApp = new DevExpress.XtraBars.BarButtonItem(barManager1, "WhatsApp ile Bakiye / Ekstre Gönder");
            // The WhatsApp item uses an SVG icon from the helper, sized to 16×16 to match the
            // other menu icons.
            btnCariWhatsApp.ImageOptions.SvgImage = WhatsAppYardimcisi.GetWhatsAppSvgIcon();
            btnCariWhatsApp.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnCariWhatsApp.ItemClick += (a, b) =>
            {
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.WhatsAppEkstreVeMutabakat, true, this)) return;
                // SenkronizeSeciliCariID is called before seciliCariID is tested, so this item
                // works with the id after that sync rather than a possibly stale value.
                SenkronizeSeciliCariID();
                if (seciliCariID != -1)
                {
                    // -1 as the entry argument means no single entry was chosen, so the whole
                    // balance/statement is sent. The lists are reloaded only when the helper
                    // reports true. The statement grid is not passed: from the list it may still
                    // hold another account's movements, so the PDF is built for this account.
                    if (WhatsAppYardimcisi.CariBakiyeEkstreGonder(seciliCariID, this, -1))
                    {
                        TumSistemiYenile();
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnCariMutabakat = new DevExpress.XtraBars.BarButtonItem(barManager1, "Cari Bakiye Mutabakat Mektubu (PDF / WhatsApp)");
            // Tries the signature icon first and falls back to the print icon when it returns
            // null. Any exception from the icon lookup is swallowed, so the item can still be
            // shown with no icon.
            try { btnCariMutabakat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/signature") ?? MenuIconHelper.GetSvgImage("actions/print"); } catch { }
            btnCariMutabakat.ItemClick += (a, b) =>
            {
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.WhatsAppEkstreVeMutabakat, true, this)) return;
                SenkronizeSeciliCariID();
                if (seciliCariID != -1)
                {
                    using (frmCariMutabakat frm = new frmCariMutabakat(seciliCariID))
                    {
                        // The reconciliation dialog is shown modally with this form as owner, and
                        // nothing is reloaded afterwards, whatever the result.
                        frm.ShowDialog(this);
                    }
                }
            };
            DevExpress.XtraBars.BarButtonItem btnCariYazdir = new DevExpress.XtraBars.BarButtonItem(barManager1, "Cari Listesini Yazdır");
            btnCariYazdir.ImageOptions.ImageUri.Uri = "Print";
            // Prints the account grid with a title ending in the current date in dd.MM.yyyy form.
            btnCariYazdir.ItemClick += (a, b) => GridExportYardimcisi.Yazdir(gcCariler, gvCariler, "Cari Hesap Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"));

            DevExpress.XtraBars.BarButtonItem btnCariDisaAktar = new DevExpress.XtraBars.BarButtonItem(barManager1, "Cari Listesini Dışa Aktar");
            btnCariDisaAktar.ImageOptions.ImageUri.Uri = "ExportFile";
            // Export file name is CariListesi_ followed by today's date as yyyyMMdd digits.
            btnCariDisaAktar.ItemClick += (a, b) => GridExportYardimcisi.ExportGrid(gcCariler, $"CariListesi_{DateTime.Now:yyyyMMdd}");

            // These two statement items sit in the account menu as well, and they print or export
            // whatever gcHareketler currently shows.
            DevExpress.XtraBars.BarButtonItem btnEkstreYazdir = new DevExpress.XtraBars.BarButtonItem(barManager1, "Ekstre Yazdır");
            btnEkstreYazdir.ImageOptions.ImageUri.Uri = "Print";
            btnEkstreYazdir.ItemClick += (a, b) => {
                // The title uses the account name label when it has text. Otherwise it falls back
                // to the word Cari, so an empty label still gives a usable title.
                string hedef = (lblMusteriAdi != null && !string.IsNullOrEmpty(lblMusteriAdi.Text)) ? lblMusteriAdi.Text : "Cari";
                GridExportYardimcisi.Yazdir(gcHareketler, gvHareketler, hedef + " Ekstresi - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy"));
            };

            DevExpress.XtraBars.BarButtonItem btnEkstreDisaAktar = new DevExpress.XtraBars.BarButtonItem(barManager1, "Ekstre Dışa Aktar");
            btnEkstreDisaAktar.ImageOptions.ImageUri.Uri = "ExportFile";
            btnEkstreDisaAktar.ItemClick += (a, b) => {
                string hedef = (lblMusteriAdi != null && !string.IsNullOrEmpty(lblMusteriAdi.Text)) ? lblMusteriAdi.Text : "Cari";
                // Spaces in the whole name, account name included, are replaced by underscores, so
                // the label Demo Cari gives Demo_Cari_Ekstre_ followed by the yyyyMMdd date.
                GridExportYardimcisi.ExportGrid(gcHareketler, $"{hedef}_Ekstre_{DateTime.Now:yyyyMMdd}".Replace(" ", "_"));
            };

            DevExpress.XtraBars.BarButtonItem btnKartGrKaydet = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Kaydet");
            // Icons for these items are set by key through MenuIconHelper instead of ImageUri.
            MenuIconHelper.SetBarIcon(btnKartGrKaydet, "save");
            btnKartGrKaydet.ItemClick += (a, b) =>
            {
                // SaveAllLayouts receives the whole form and its Name, not just this grid, so the
                // save item in either menu stores the layouts of every grid the helper finds on
                // the form.
                GridLayoutHelper.SaveAllLayouts(this, this.Name);
                DevExpress.XtraEditors.XtraMessageBox.Show("Cari listesi sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            DevExpress.XtraBars.BarButtonItem btnKartGrSifirla = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Sıfırla");
            MenuIconHelper.SetBarIcon(btnKartGrSifirla, "reset");
            btnKartGrSifirla.ItemClick += (a, b) =>
            {
                // Reset targets only gvCariler, saved under this form's Name. The message tells
                // the user the default layout applies after the form is reopened.
                GridLayoutHelper.ResetLayout(gvCariler, this.Name, "gvCariler");
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            // The array order is the order the items appear in the account popup.
            popupCariler.AddItems(new DevExpress.XtraBars.BarItem[] {
                btnKartYenile, btnYeniCari, btnCariDuzenle, btnHareketGir, btnTahsilatAl, btnTahsilatGunuAl, btnPlanListesi, btnCariSil, btnPasifYap, btnPasifCariler, btnKirmiziListe, btnCariWhatsApp, btnCariMutabakat,
                btnCariYazdir, btnCariDisaAktar, btnEkstreYazdir, btnEkstreDisaAktar, btnKartGrKaydet, btnKartGrSifirla
            });

            // 2. Hareketler Listesi Popup Menüsü Elemanları
            DevExpress.XtraBars.BarButtonItem btnHrkYenile = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yenile");
            btnHrkYenile.ImageOptions.ImageUri.Uri = "Refresh";
            // Refresh in the statement menu reloads only the statement through EkstreyiDoldur, not
            // the account list.
            btnHrkYenile.ItemClick += (a, b) => EkstreyiDoldur();

            DevExpress.XtraBars.BarButtonItem btnHrkDuzenle = new DevExpress.XtraBars.BarButtonItem(barManager1, "Hareketi Düzenle");
            btnHrkDuzenle.Enabled = KullaniciSession.YetkiVarMi("ofis.cariDuzenle");
            btnHrkDuzenle.ImageOptions.ImageUri.Uri = "Edit";
            btnHrkDuzenle.ItemClick += (a, b) => {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariDuzenle")) return;
                // Editing reuses the double-click handler with null sender and args, so that
                // handler has to work from the focused row rather than from its parameters.
                GvHareketler_DoubleClick(null, null);
            };

            DevExpress.XtraBars.BarButtonItem btnHrkNotGir = new DevExpress.XtraBars.BarButtonItem(barManager1, "Not Gir");
            btnHrkNotGir.Enabled = KullaniciSession.YetkiVarMi("ofis.cariDuzenle");
            MenuIconHelper.SetBarIcon(btnHrkNotGir, "edit");
            btnHrkNotGir.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariDuzenle")) return;
                HareketNotGirDialogAc();
            };

            DevExpress.XtraBars.BarButtonItem btnHrkNotKaldir = new DevExpress.XtraBars.BarButtonItem(barManager1, "Notu Kaldır");
            btnHrkNotKaldir.Enabled = KullaniciSession.YetkiVarMi("ofis.cariDuzenle");
            MenuIconHelper.SetBarIcon(btnHrkNotKaldir, "cancel");
            btnHrkNotKaldir.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariDuzenle")) return;
                // A negative handle means no data row is focused, for example a group row or
                // nothing at all, and the item does nothing.
                int selectedRowHandle = gvHareketler.FocusedRowHandle;
                if (selectedRowHandle >= 0)
                {
                    object value = GetUnderlyingValue(gvHareketler, selectedRowHandle, "HareketID");
                    if (value != null && value != DBNull.Value)
                    {
                        int hareketId = Convert.ToInt32(value);
                        // Ids of zero or below are ignored, so only stored movements reach the
                        // database.
                        if (hareketId > 0)
                        {
                            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                            {
                                conn.Open();
                                // EnsureIslemNotuColumn runs on the open connection before the
                                // UPDATE that writes to IslemNotu.
                                EnsureIslemNotuColumn(conn);
                                using (SqlCommand cmd = new SqlCommand("UPDATE CariHareketler SET IslemNotu = NULL WHERE HareketID = @hid", conn))
                                {
                                    cmd.Parameters.AddWithValue("@hid", hareketId);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            // The movement id is passed back to EkstreyiDoldur after the note is
                            // cleared.
                            EkstreyiDoldur(hareketId);
                        }
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnHrkSil = new DevExpress.XtraBars.BarButtonItem(barManager1, "Hareketi Sil");
            btnHrkSil.Enabled = KullaniciSession.YetkiVarMi("ofis.cariSil");
            btnHrkSil.ImageOptions.ImageUri.Uri = "Delete";
            btnHrkSil.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariSil")) return;
                // Deletion starts from the focused statement row and reads HareketID from the
                // underlying data, not from the displayed cell.
                int selectedRowHandle = gvHareketler.FocusedRowHandle;
                if (selectedRowHandle >= 0)
                {
                    object valueObj = GetUnderlyingValue(gvHareketler, selectedRowHandle, "HareketID");
                    if (valueObj != null && valueObj != DBNull.Value)
                    {
                        int hareketID = Convert.ToInt32(valueObj);
                        string kisitliBilgi;
                        // A movement tied to a field loading or delivery record cannot be deleted.
                        // kisitliBilgi carries the reason, which is shown together with the steps
                        // to undo the delivery or cancel the loading order first.
                        if (TeslimatYonetimi.CariHareketeBagliSahaYuklemeFisiVarMi(hareketID, out kisitliBilgi))
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show(
                                "Bu cari hareket silinemez!\n\nEngelleme Nedeni:\n" + kisitliBilgi +
                                "\n\nİşleme devam etmek için lütfen önce ilgili fişleri/emirleri temizleyiniz:\n" +
                                "• Teslim edilmiş ise: 'Teslim Edilenler' ekranından teslimatı geri alınız.\n" +
                                "• Yükleme noktasında bekliyor ise: 'Yükleme Noktası' ekranından yükleme emrini iptal ediniz.",
                                "Silme İşlemi Engellendi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return;
                        }

                        if (DevExpress.XtraEditors.XtraMessageBox.Show("Seçili cari hareketi silmek istediğinize emin misiniz?", "Hareket Sil", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                            {
                                // Order matters here. The linked stock movement is reversed first,
                                // then the automatic counter entries are removed, and the entry
                                // itself goes last. The steps run inside one transaction.
                                conn.Open();
                                // Stock reversal, deletion of counter entries and deletion of the
                                // movement all use this transaction, so they are committed
                                // together by the Commit below.
                                SqlTransaction tran = conn.BeginTransaction();

                                // AKILLI STOK SENKRONİZASYONU: Bağlantılı Stok Hareketini Geri Al
                                StokDepoServisi.CariHareketStokHareketiniSil(hareketID, conn, tran);

                                // Otomatik üretilmiş olan karşı hareket (Tahsilat/Ödeme) kaydını da sil
                                using (SqlCommand cmd2 = new SqlCommand("DELETE FROM CariHareketler WHERE IslemNotu = @ref", conn, tran))
                                {
                                    // Counter entries are found by the IslemNotu value
                                    // REF_CARI_HRK: followed by the id, so deleting movement 57
                                    // also removes rows whose IslemNotu is exactly
                                    // REF_CARI_HRK:57.
                                    cmd2.Parameters.AddWithValue("@ref", "REF_CARI_HRK:" + hareketID.ToString());
                                    cmd2.ExecuteNonQuery();
                                }

                                // The movement itself is deleted last, after its stock link and
                                // counter entries are gone.
                                SqlCommand cmd = new SqlCommand("DELETE FROM CariHareketler WHERE HareketID = @hid", conn, tran);
                                cmd.Parameters.AddWithValue("@hid", hareketID);
                                cmd.ExecuteNonQuery();
                                tran.Commit();
                            }
                            // Both the statement and the account list are reloaded after a delete,
                            // not only the statement the row came from.
                            EkstreyiDoldur();
                            ListeyiDoldur();
                        }
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnHrkYeniSatis = new DevExpress.XtraBars.BarButtonItem(barManager1, "+ Satış Hareketi Gir");
            btnHrkYeniSatis.Enabled = KullaniciSession.YetkiVarMi("ofis.cariHareket");
            btnHrkYeniSatis.ImageOptions.ImageUri.Uri = "NewOrder";
            btnHrkYeniSatis.ItemClick += (a, b) =>
            {
                // Unlike the account menu's item, this one first syncs seciliCariID and then calls
                // the shared handler with null arguments, with no rights check of its own here.
                SenkronizeSeciliCariID();
                this.BtnHareketler_Click(null, null);
            };

            DevExpress.XtraBars.BarButtonItem btnHrkTahsilatAl = new DevExpress.XtraBars.BarButtonItem(barManager1, "Tahsilat Al");
            btnHrkTahsilatAl.Enabled = KullaniciSession.YetkiVarMi("ofis.cariHareket");
            btnHrkTahsilatAl.ImageOptions.ImageUri.Uri = "Currency";
            btnHrkTahsilatAl.ItemClick += (a, b) =>
            {
                SenkronizeSeciliCariID();
                this.BtnTahsilat_Click(null, null);
            };

            DevExpress.XtraBars.BarButtonItem btnHrkPosaGonder = new DevExpress.XtraBars.BarButtonItem(barManager1, "POS'a Gönder");
            btnHrkPosaGonder.Enabled = KullaniciSession.YetkiVarMi("ofis.cariHareket");
            btnHrkPosaGonder.ImageOptions.SvgImage = PosTerminalServisi.GetPosCardSvgIcon();
            btnHrkPosaGonder.ItemClick += (a, b) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cariHareket")) return;
                // The POS item checks the movement right, then hands off to
                // BtnHrkPosaGonder_Click. Whether it is shown at all is decided in the popup
                // handler from the row's amount.
                this.BtnHrkPosaGonder_Click();
            };

            DevExpress.XtraBars.BarButtonItem btnHrkDekont = new DevExpress.XtraBars.BarButtonItem(barManager1, "Dekont Yazdır");
            MenuIconHelper.SetBarIcon(btnHrkDekont, "preview");
            btnHrkDekont.ItemClick += (a, b) => {
                int focusedRow = gvHareketler.FocusedRowHandle;
                if (focusedRow >= 0)
                {
                    object hValue = GetUnderlyingValue(gvHareketler, focusedRow, "HareketID");
                    // A receipt is printed only for a focused row with a positive HareketID. Every
                    // other case, including no focused row, falls through to the warning below.
                    if (hValue != null && hValue != DBNull.Value && Convert.ToInt32(hValue) > 0)
                    {
                        RaporYardimcisi.DekontSecVeYazdir(Convert.ToInt32(hValue), this);
                        return;
                    }
                }
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen dekont yazdırılacak geçerli bir işlem satırı seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            };

            DevExpress.XtraBars.BarButtonItem btnHrkWhatsApp = new DevExpress.XtraBars.BarButtonItem(barManager1, "WhatsApp ile Bakiye / Ekstre Gönder");
            btnHrkWhatsApp.ImageOptions.SvgImage = WhatsAppYardimcisi.GetWhatsAppSvgIcon();
            btnHrkWhatsApp.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnHrkWhatsApp.ItemClick += (a, b) =>
            {
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.WhatsAppEkstreVeMutabakat, true, this)) return;
                SenkronizeSeciliCariID();
                if (seciliCariID != -1)
                {
                    // spHareketIdHrk stays -1 unless the focused row has a positive HareketID.
                    // Here, unlike the account menu, the statement grid and view are passed along,
                    // so the helper gets the movement and the grid the user is looking at.
                    int spHareketIdHrk = -1;
                    int hrkHandle = gvHareketler.FocusedRowHandle;
                    if (hrkHandle >= 0)
                    {
                        object valObjHrk = GetUnderlyingValue(gvHareketler, hrkHandle, "HareketID");
                        if (valObjHrk != null && valObjHrk != DBNull.Value && Convert.ToInt32(valObjHrk) > 0)
                        {
                            spHareketIdHrk = Convert.ToInt32(valObjHrk);
                        }
                    }
                    // The lists are reloaded only when the helper returns true.
                    if (WhatsAppYardimcisi.CariBakiyeEkstreGonder(seciliCariID, this, spHareketIdHrk, gcHareketler, gvHareketler))
                    {
                        TumSistemiYenile();
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnHrkMutabakat = new DevExpress.XtraBars.BarButtonItem(barManager1, "Cari Bakiye Mutabakat Mektubu (PDF / WhatsApp)");
            try { btnHrkMutabakat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/signature") ?? MenuIconHelper.GetSvgImage("actions/print"); } catch { }
            btnHrkMutabakat.ItemClick += (a, b) =>
            {
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.WhatsAppEkstreVeMutabakat, true, this)) return;
                SenkronizeSeciliCariID();
                if (seciliCariID != -1)
                {
                    using (frmCariMutabakat frm = new frmCariMutabakat(seciliCariID))
                    {
                        frm.ShowDialog(this);
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnEkstreGridYaz = new DevExpress.XtraBars.BarButtonItem(barManager1, "Ekstre Yazdır");
            btnEkstreGridYaz.ImageOptions.ImageUri.Uri = "Print";
            btnEkstreGridYaz.ItemClick += (a, b) => {
                string hedef = (lblMusteriAdi != null && !string.IsNullOrEmpty(lblMusteriAdi.Text)) ? lblMusteriAdi.Text : "Cari";
                GridExportYardimcisi.Yazdir(gcHareketler, gvHareketler, hedef + " Ekstresi - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy"));
            };

            DevExpress.XtraBars.BarButtonItem btnEkstreDisari = new DevExpress.XtraBars.BarButtonItem(barManager1, "Dışa Aktar");
            btnEkstreDisari.ImageOptions.ImageUri.Uri = "ExportFile";
            btnEkstreDisari.ItemClick += (a, b) => {
                string hedef = (lblMusteriAdi != null && !string.IsNullOrEmpty(lblMusteriAdi.Text)) ? lblMusteriAdi.Text : "Cari";
                GridExportYardimcisi.ExportGrid(gcHareketler, $"{hedef}_Ekstre_{DateTime.Now:yyyyMMdd}".Replace(" ", "_"));
            };

            DevExpress.XtraBars.BarButtonItem btnHrkYolla = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yükleme Noktasına Gönder");
            // Shipping to the loading point is enabled by either of two rights.
            // BtnYolla_ButtonClick is called with null arguments.
            btnHrkYolla.Enabled = KullaniciSession.YetkiVarMi("ofis.cariTopluIslem") || KullaniciSession.YetkiVarMi("ofis.mobilYukleme");
            btnHrkYolla.ImageOptions.ImageUri.Uri = "Forward";
            btnHrkYolla.ItemClick += (a, b) => BtnYolla_ButtonClick(null, null);

            DevExpress.XtraBars.BarButtonItem btnHrkGrKaydet = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Kaydet");
            MenuIconHelper.SetBarIcon(btnHrkGrKaydet, "save");
            btnHrkGrKaydet.ItemClick += (a, b) =>
            {
                GridLayoutHelper.SaveAllLayouts(this, this.Name);
                DevExpress.XtraEditors.XtraMessageBox.Show("Ekstre sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            DevExpress.XtraBars.BarButtonItem btnHrkGrSifirla = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Sıfırla");
            MenuIconHelper.SetBarIcon(btnHrkGrSifirla, "reset");
            btnHrkGrSifirla.ItemClick += (a, b) =>
            {
                GridLayoutHelper.ResetLayout(gvHareketler, this.Name, "gvHareketler");
                DevExpress.XtraEditors.XtraMessageBox.Show("Ekstre görünümü varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            DevExpress.XtraBars.BarButtonItem btnHrkYuklemeIptal = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yükleme Emrini İptal Et (Yükleme Noktasından Kaldır)");
            btnHrkYuklemeIptal.Enabled = KullaniciSession.YetkiVarMi("ofis.cariTopluIslem") || KullaniciSession.YetkiVarMi("ofis.mobilYukleme");
            MenuIconHelper.SetBarIcon(btnHrkYuklemeIptal, "cancel");
            btnHrkYuklemeIptal.ItemClick += (a, b) =>
            {
                // Either right is enough to cancel. When both are missing the warning is raised
                // for ofis.mobilYukleme, the right named in the message.
                if (!KullaniciSession.YetkiVarMi("ofis.cariTopluIslem") && !KullaniciSession.YetkiVarMi("ofis.mobilYukleme"))
                {
                    YetkiSistemi.UyariGosterIfYok("ofis.mobilYukleme");
                    return;
                }
                // Cancelling a loading order also needs the MobilSaha licence feature, checked
                // after the rights.
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
                int selRow = gvHareketler.FocusedRowHandle;
                if (selRow >= 0)
                {
                    object hValue = GetUnderlyingValue(gvHareketler, selRow, "HareketID");
                    if (hValue != null && hValue != DBNull.Value)
                    {
                        int hID = Convert.ToInt32(hValue);
                        string cariAdi = (lblMusteriAdi != null && !string.IsNullOrEmpty(lblMusteriAdi.Text)) ? lblMusteriAdi.Text : "Müşteri";
                        // The account name falls back to Müşteri and the description to an empty
                        // string. Both are only used in the confirmation text.
                        string aciklama = GetUnderlyingValue(gvHareketler, selRow, "Açıklama")?.ToString() ?? "";

                        if (DevExpress.XtraEditors.XtraMessageBox.Show(
                            $"Bu harekete ait yükleme emrini iptal etmek ve Yükleme Noktasından kaldırmak istediğinize emin misiniz?\n\n" +
                            $"Cari: {cariAdi}\n" +
                            $"Hareket / Ürün: {aciklama}\n\n" +
                            $"Not: Bu siparişe ait yapılmış teslimatlar da iptal edilecektir.",
                            "Yükleme Emrini İptal Et",
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The cancel is recorded under the user's full name, or under the user
                            // name when the full name is blank or whitespace.
                            string islemYapanAdi = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;
                            string mesaj;
                            // The movement id is passed as a string, with null as the first
                            // argument. On failure the helper's message is shown to the user and
                            // no grid is reloaded.
                            bool basari = TeslimatYonetimi.YuklemeEmriIptalEt(null, hID.ToString(), islemYapanAdi, out mesaj);

                            if (basari)
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show("Yükleme emri başarıyla iptal edildi ve yükleme noktasından kaldırıldı.", "Başarılı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                // On success the statement is reloaded with the movement id and
                                // the account list is reloaded too.
                                EkstreyiDoldur(hID);
                                ListeyiDoldur();
                            }
                            else
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show("İptal edilirken hata oluştu:\n" + mesaj, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            };

            DevExpress.XtraBars.BarButtonItem btnHrkTeslimatiGeriAl = new DevExpress.XtraBars.BarButtonItem(barManager1, "Teslimatı Geri Al (Yükleme Noktasına İade Et)");
            btnHrkTeslimatiGeriAl.Enabled = KullaniciSession.YetkiVarMi("ofis.cariTopluIslem") || KullaniciSession.YetkiVarMi("ofis.mobilYukleme");
            MenuIconHelper.SetBarIcon(btnHrkTeslimatiGeriAl, "cancel");
            btnHrkTeslimatiGeriAl.ItemClick += (a, b) =>
            {
                if (!KullaniciSession.YetkiVarMi("ofis.cariTopluIslem") && !KullaniciSession.YetkiVarMi("ofis.mobilYukleme"))
                {
                    YetkiSistemi.UyariGosterIfYok("ofis.mobilYukleme");
                    return;
                }
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
                int selRow = gvHareketler.FocusedRowHandle;
                if (selRow >= 0)
                {
                    object hValue = GetUnderlyingValue(gvHareketler, selRow, "HareketID");
                    if (hValue != null && hValue != DBNull.Value)
                    {
                        int hareketID = Convert.ToInt32(hValue);
                        string cariAdi = (lblMusteriAdi != null && !string.IsNullOrEmpty(lblMusteriAdi.Text)) ? lblMusteriAdi.Text : "Müşteri";
                        // The partial-delivery dialog is opened for this movement and account name
                        // with true as its third argument. Both grids reload only when it returns
                        // OK.
                        using (frmKismiTeslimat frm = new frmKismiTeslimat(hareketID, cariAdi, true))
                        {
                            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                EkstreyiDoldur();
                                ListeyiDoldur();
                            }
                        }
                    }
                }
            };

            // The array order is the order the items appear in the statement popup. Visibility of
            // several of them is changed per row in the popup handler below.
            popupHareketler.AddItems(new DevExpress.XtraBars.BarItem[] {
                btnHrkYenile, btnHrkDuzenle, btnHrkNotGir, btnHrkNotKaldir, btnHrkSil, btnHrkYuklemeIptal, btnHrkTeslimatiGeriAl, btnHrkYeniSatis, btnHrkTahsilatAl, btnHrkPosaGonder,
                btnHrkYolla, btnHrkDekont, btnHrkWhatsApp, btnHrkMutabakat,
                btnEkstreGridYaz, btnEkstreDisari, btnHrkGrKaydet, btnHrkGrSifirla
            });

            // 3. Grid Event'leri
            gvCariler.PopupMenuShowing += (s, e) => {
                // Right-clicking a column header keeps the grid's own menu and appends save and
                // reset items. Row and empty-area clicks show the custom popup instead.
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    DevExpress.Utils.Menu.DXMenuItem mGrKaydet = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, ev1) => {
                        GridLayoutHelper.SaveAllLayouts(this, this.Name);
                        DevExpress.XtraEditors.XtraMessageBox.Show("Cari listesi sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(mGrKaydet, "save");

                    DevExpress.Utils.Menu.DXMenuItem mGrSifirla = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, ev1) => {
                        GridLayoutHelper.ResetLayout(gvCariler, this.Name, "gvCariler");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(mGrSifirla, "reset");

                    e.Menu.Items.Add(mGrKaydet);
                    e.Menu.Items.Add(mGrSifirla);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell)
                {
                    // The clicked row is focused first, so the menu works with the row under the
                    // cursor rather than a previously focused one.
                    gvCariler.FocusedRowHandle = e.HitInfo.RowHandle;

                    string tipi = GetUnderlyingValue(gvCariler, e.HitInfo.RowHandle, "Tipi")?.ToString() ?? "";
                    // Supplier accounts get purchase and payment wording. Any other type,
                    // including an empty one, gets sales and collection wording. The comparison
                    // ignores case and surrounding spaces.
                    if (tipi.Trim().Equals("Tedarikçi", StringComparison.OrdinalIgnoreCase))
                    {
                        btnHareketGir.Caption = "+ Alış Hareketi Gir";
                        btnTahsilatAl.Caption = "Ödeme Yap";
                        btnTahsilatGunuAl.Caption = "Ödeme Günü Al";
                    }
                    else
                    {
                        btnHareketGir.Caption = "+ Satış Hareketi Gir";
                        btnTahsilatAl.Caption = "Tahsilat Al";
                        btnTahsilatGunuAl.Caption = "Tahsilat Günü Al";
                    }

                    object kirmiziVal = GetUnderlyingValue(gvCariler, e.HitInfo.RowHandle, "KirmiziListe");
                    bool isKirmizi = kirmiziVal != null && kirmiziVal != DBNull.Value && Convert.ToBoolean(kirmiziVal);
                    // The red-list caption follows the row's current flag, so the toggle item
                    // reads Add or Remove, each followed by the licence suffix for the red-list
                    // feature.
                    btnKirmiziListe.Caption = (isKirmizi ? "Kırmızı Listeden Çıkar" : "Kırmızı Listeye Ekle") + LisansManager.OzellikEtiketEki(LisansOzellik.KirmiziListeVeRisk);
                    // Appended with += after the plain caption is reset just above, so the suffix
                    // appears once per showing and does not pile up.
                    btnTahsilatGunuAl.Caption += LisansManager.OzellikEtiketEki(LisansOzellik.TahsilatPlanVeHatirlatma);
                    btnPlanListesi.Caption = "Plan Listesi" + LisansManager.OzellikEtiketEki(LisansOzellik.TahsilatPlanVeHatirlatma);
                    btnCariWhatsApp.Caption = "WhatsApp ile Bakiye / Ekstre Gönder" + LisansManager.OzellikEtiketEki(LisansOzellik.WhatsAppEkstreVeMutabakat);
                    btnCariMutabakat.Caption = "Cari Bakiye Mutabakat Mektubu (PDF / WhatsApp)" + LisansManager.OzellikEtiketEki(LisansOzellik.WhatsAppEkstreVeMutabakat);


                    MenuIconHelper.ShowPopup(popupCariler, Control.MousePosition);
                }
                else if (e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.EmptyRow)
                {
                    // On the empty area below the rows no account is focused by this handler, so
                    // the wording is reset to the customer form. The licence suffixes are still
                    // applied before the popup is shown.
                    btnTahsilatGunuAl.Caption = "Tahsilat Günü Al" + LisansManager.OzellikEtiketEki(LisansOzellik.TahsilatPlanVeHatirlatma);
                    btnPlanListesi.Caption = "Plan Listesi" + LisansManager.OzellikEtiketEki(LisansOzellik.TahsilatPlanVeHatirlatma);
                    btnKirmiziListe.Caption = "Kırmızı Listeye Ekle" + LisansManager.OzellikEtiketEki(LisansOzellik.KirmiziListeVeRisk);
                    btnCariWhatsApp.Caption = "WhatsApp ile Bakiye / Ekstre Gönder" + LisansManager.OzellikEtiketEki(LisansOzellik.WhatsAppEkstreVeMutabakat);
                    btnCariMutabakat.Caption = "Cari Bakiye Mutabakat Mektubu (PDF / WhatsApp)" + LisansManager.OzellikEtiketEki(LisansOzellik.WhatsAppEkstreVeMutabakat);
                    MenuIconHelper.ShowPopup(popupCariler, Control.MousePosition);
                }
            };


            gvHareketler.PopupMenuShowing += (s, e) => {
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    DevExpress.Utils.Menu.DXMenuItem mHrkGrKaydet = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, ev1) => {
                        GridLayoutHelper.SaveAllLayouts(this, this.Name);
                        DevExpress.XtraEditors.XtraMessageBox.Show("Ekstre sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(mHrkGrKaydet, "save");

                    DevExpress.Utils.Menu.DXMenuItem mHrkGrSifirla = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, ev1) => {
                        GridLayoutHelper.ResetLayout(gvHareketler, this.Name, "gvHareketler");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Ekstre görünümü varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(mHrkGrSifirla, "reset");

                    e.Menu.Items.Add(mHrkGrKaydet);
                    e.Menu.Items.Add(mHrkGrSifirla);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell || e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.EmptyRow)
                {
                    // On the statement, the account type comes from the lblTipi text, and a plain
                    // substring test for Tedarikçi picks the purchase wording. Without the label
                    // it defaults to Müşteri.
                    string tipi = (lblTipi != null) ? lblTipi.Text : "Müşteri";
                    if (tipi.Contains("Tedarikçi"))
                    {
                        btnHrkYeniSatis.Caption = "+ Alış Hareketi Gir";
                        btnHrkTahsilatAl.Caption = "Ödeme Yap";
                        btnHrkPosaGonder.Caption = "POS'a Gönder (Ödeme Yap)" + LisansManager.OzellikEtiketEki(LisansOzellik.FizikiPos);
                    }
                    else
                    {
                        btnHrkYeniSatis.Caption = "+ Satış Hareketi Gir";
                        btnHrkTahsilatAl.Caption = "Tahsilat Al";
                        btnHrkPosaGonder.Caption = "POS'a Gönder (Tahsilat Al)" + LisansManager.OzellikEtiketEki(LisansOzellik.FizikiPos);

                    }
                    btnHrkYolla.Caption = "Yükleme Noktasına Gönder" + LisansManager.OzellikEtiketEki(LisansOzellik.MobilSaha);
                    btnHrkYuklemeIptal.Caption = "Yükleme Emrini İptal Et (Yükleme Noktasından Kaldır)" + LisansManager.OzellikEtiketEki(LisansOzellik.MobilSaha);
                    btnHrkTeslimatiGeriAl.Caption = "Teslimatı Geri Al (Yükleme Noktasına İade Et)" + LisansManager.OzellikEtiketEki(LisansOzellik.MobilSaha);
                    btnHrkWhatsApp.Caption = "WhatsApp ile Bakiye / Ekstre Gönder" + LisansManager.OzellikEtiketEki(LisansOzellik.WhatsAppEkstreVeMutabakat);
                    btnHrkMutabakat.Caption = "Cari Bakiye Mutabakat Mektubu (PDF / WhatsApp)" + LisansManager.OzellikEtiketEki(LisansOzellik.WhatsAppEkstreVeMutabakat);

                    // Per-row visibility is computed only for a real row. An empty-area click
                    // hides the row-specific items in the else branch below.
                    if (e.HitInfo.InRow || e.HitInfo.InRowCell)
                    {
                        gvHareketler.FocusedRowHandle = e.HitInfo.RowHandle;
                        string aciklamaHrk = gvHareketler.GetRowCellValue(e.HitInfo.RowHandle, "Açıklama")?.ToString() ?? "";
                        // The description is taken from the displayed cell first, and the
                        // underlying data is read only when that comes back empty.
                        if (string.IsNullOrEmpty(aciklamaHrk)) aciklamaHrk = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "Açıklama")?.ToString() ?? "";

                        string teslimDurumHrk = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "TeslimAciklama")?.ToString() ?? "";
                        bool isFinancial = FinansalVeyaSistemHareketiMi(aciklamaHrk);
                        object miktarVal = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "Miktar");
                        object kalanVal = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "KalanTeslimMiktar");
                        decimal totalQty = 0;
                        decimal remainingQty = 0;

                        if (miktarVal != null && miktarVal != DBNull.Value)
                        {
                            // Unparsable quantities stay 0, since TryParse leaves its out value at
                            // 0 on failure.
                            decimal.TryParse(miktarVal.ToString(), out totalQty);
                        }
                        if (kalanVal != null && kalanVal != DBNull.Value)
                        {
                            decimal.TryParse(kalanVal.ToString(), out remainingQty);
                        }
                        else
                        {
                            // A missing remaining quantity means nothing has been delivered yet,
                            // so remaining is set equal to the total.
                            remainingQty = totalQty;
                        }

                        // Delivered quantity is total minus remaining, never negative. With Miktar
                        // 10 and KalanTeslimMiktar 4 it is 6, and with remaining 12 against total
                        // 10 it is 0.
                        decimal teslimEdilenMiktar = totalQty > remainingQty ? (totalQty - remainingQty) : 0;
                        // A row counts as cancelled when either the delivery status or the
                        // description contains İptal.
                        bool isCancelled = teslimDurumHrk.Contains("İptal") || aciklamaHrk.Contains("İptal");

                        // ÖNCELİKLE YENİ TESLİMAT API'SINDEN GELEN YOL1 VERİLERİNİ OKU
                        object y1EmirObj = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "Yol1EmirSayisi");
                        // A positive Yol1EmirSayisi selects the column-based rules below. Zero or
                        // a missing value falls back to matching status text.
                        int y1EmirSayisi = y1EmirObj != null && y1EmirObj != DBNull.Value ? Convert.ToInt32(y1EmirObj) : 0;

                        bool showYuklemeIptal;
                        bool showTeslimatiGeriAl;

                        if (y1EmirSayisi > 0)
                        {
                            object y1KalanObj = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "Yol1Kalan");
                            object y1TeslimObj = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "Yol1TeslimEdilen");
                            decimal y1Kalan = y1KalanObj != null && y1KalanObj != DBNull.Value ? Convert.ToDecimal(y1KalanObj) : 0;
                            decimal y1Teslim = y1TeslimObj != null && y1TeslimObj != DBNull.Value ? Convert.ToDecimal(y1TeslimObj) : 0;

                            // Example: Yol1Kalan 3 shows the cancel item. Yol1Kalan 0 with
                            // Yol1TeslimEdilen 5 flags undo-delivery, and the delivered quantity
                            // becomes 5, replacing the value derived from Miktar.
                            showYuklemeIptal = y1Kalan > 0;
                            showTeslimatiGeriAl = (y1Kalan <= 0 && y1Teslim > 0);

                            // Teslim edilen miktarı doğru göstermek için teslimEdilenMiktar değerini API'den gelen y1Teslim ile eziyoruz
                            teslimEdilenMiktar = y1Teslim;
                        }
                        else
                        {
                            // ESKİ METİN TABANLI MOTOR YEDEK (FALLBACK)
                            showYuklemeIptal = !isFinancial && !isCancelled && (
                                aciklamaHrk.Contains("Yükleme Noktasına Gönderildi")
                                || teslimDurumHrk.Contains("Yükleme Noktasına Gönderildi"));

                            // In the text fallback, undo-delivery needs a delivered or completed
                            // status, no pending loading-point text, and no kalan in the status.
                            // Financial and cancelled rows never qualify.
                            showTeslimatiGeriAl = !isFinancial && !isCancelled && (
                                aciklamaHrk.Contains("Teslim Edildi")
                                || teslimDurumHrk.Contains("Teslim Edildi")
                                || teslimDurumHrk.Contains("Tamamlandı"))
                                && !aciklamaHrk.Contains("Yükleme Noktasına Gönderildi")
                                && !teslimDurumHrk.Contains("kalan");
                        }

                        // Send to loading point is hidden for financial rows and for rows already
                        // at the loading point or delivered, so a row cannot be sent twice from
                        // this menu.
                        if (isFinancial || showYuklemeIptal || showTeslimatiGeriAl)
                        {
                            btnHrkYolla.Visibility = BarItemVisibility.Never;
                        }
                        else
                        {
                            btnHrkYolla.Visibility = BarItemVisibility.Always;
                        }

                        // The cancel-loading item needs a non-financial row whose flag was set by
                        // one of the two paths above.
                        btnHrkYuklemeIptal.Visibility = (!isFinancial && showYuklemeIptal) ? BarItemVisibility.Always : BarItemVisibility.Never;

                        // Undo-delivery visibility depends on the delivered quantity and not on
                        // showTeslimatiGeriAl, which only affects the send item. Any positive
                        // delivered amount on an active, non-financial row shows it.
                        bool teslimatGeriAlinabilir = !isFinancial && !isCancelled && (teslimEdilenMiktar > 0);
                        btnHrkTeslimatiGeriAl.Visibility = teslimatGeriAlinabilir ? BarItemVisibility.Always : BarItemVisibility.Never;

                        object hIdVal = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "HareketID");
                        int sHareketID = hIdVal != null && hIdVal != DBNull.Value ? Convert.ToInt32(hIdVal) : -1;
                        string mevcutIslemNotu = GetUnderlyingValue(gvHareketler, e.HitInfo.RowHandle, "IslemNotu")?.ToString()?.Trim() ?? "";
                        // The amount is read only for rows with a positive id. Other rows count as
                        // 0, which hides the POS item.
                        decimal hareketTutari = sHareketID > 0 ? ExtractHareketTutar(e.HitInfo.RowHandle) : 0;
                        bool isKasa = string.Equals(tipi, "Kasa", StringComparison.OrdinalIgnoreCase);
                        // POS is offered only for non-Kasa accounts, stored movements and positive
                        // amounts. Kasa is matched exactly, ignoring case.
                        btnHrkPosaGonder.Visibility = (!isKasa && sHareketID > 0 && hareketTutari > 0) ? BarItemVisibility.Always : BarItemVisibility.Never;
                        btnHrkNotGir.Visibility = sHareketID > 0 ? BarItemVisibility.Always : BarItemVisibility.Never;
                        // Remove-note appears only when the row's IslemNotu holds non-blank text
                        // after trimming.
                        btnHrkNotKaldir.Visibility = (sHareketID > 0 && !string.IsNullOrWhiteSpace(mevcutIslemNotu)) ? BarItemVisibility.Always : BarItemVisibility.Never;
                    }
                    else
                    {
                        // These items need a specific row, so they are hidden when the empty area
                        // is right-clicked.
                        btnHrkPosaGonder.Visibility = BarItemVisibility.Never;
                        btnHrkYolla.Visibility = BarItemVisibility.Never;
                        btnHrkTeslimatiGeriAl.Visibility = BarItemVisibility.Never;
                        btnHrkNotGir.Visibility = BarItemVisibility.Never;
                        btnHrkNotKaldir.Visibility = BarItemVisibility.Never;
                    }

                    // The popup opens at the current mouse position, after every caption and
                    // visibility has been set for this click.
                    MenuIconHelper.ShowPopup(popupHareketler, Control.MousePosition);
                }
            };
        }
    }
}

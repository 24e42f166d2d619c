/*
 * Lists cheques for a chosen status and due-date range in a read-only grid, colours rows by status
 * and days left, and shows per-status counts and totals in an HTML label at the bottom. The
 * constructor builds the controls, then wires every event, so the designer code must run first.
 * ListeyiYukle is the single reload path: the add, edit, status and delete actions, the refresh
 * button, the status filter and the context menu all return to it after a change. Every action is
 * gated by a permission check, both when enabling the buttons and again inside each handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;

namespace LORBETOR._4
{
    public partial class frmCekYonetimi : DevExpress.XtraEditors.XtraForm
    {
        // UI Elemanları
        private PopupMenu popupMenu;
        private BarManager barManager;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.PanelControl pnlFilters;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraGrid.GridControl gcCekler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCekler;
        private DevExpress.XtraEditors.SearchControl searchControl;
        private DevExpress.XtraEditors.RadioGroup radioDurum;
        private DevExpress.XtraEditors.DateEdit dtBaslangic;
        private DevExpress.XtraEditors.DateEdit dtBitis;
        private DevExpress.XtraEditors.LabelControl lblAltOzet;

        private DevExpress.XtraEditors.SimpleButton btnMusteriCekiEkle;
        private DevExpress.XtraEditors.SimpleButton btnFirmaCekiEkle;
        private DevExpress.XtraEditors.SimpleButton btnDuzenle;
        private DevExpress.XtraEditors.SimpleButton btnSil;
        private DevExpress.XtraEditors.SimpleButton btnDurumDegistir;
        private DevExpress.XtraEditors.SimpleButton btnYazdir;
        private DevExpress.XtraEditors.SimpleButton btnExcel;
        private DevExpress.XtraEditors.SimpleButton btnYenile;
        private DevExpress.XtraEditors.SimpleButton btnKapat;

        public frmCekYonetimi()
        {
            // SetupEvents subscribes to the controls created here; reversing the two calls would
            // dereference null buttons.
            InitializeComponent();
            SetupEvents();
        }

        private void SetupEvents()
        {
            // Data is loaded before the saved layout is restored, so the grid's columns, generated
            // from the DataTable, already exist when the layout is applied.
            this.Load += (s, e) => {
                ListeyiYukle();
                GridLayoutHelper.RestoreLayout(gvCekler, this.Name);
            };

            this.FormClosing += (s, e) => GridLayoutHelper.SaveLayout(gvCekler, this.Name);

            // Hızlı Klavye Kısayolları
            this.KeyDown += (s, e) => {
                // The designer sets KeyPreview, so these keys reach the form even when the grid
                // has focus. Each key is tested with its own if, not else-if, but only one KeyCode
                // can match per press.
                if (e.KeyCode == Keys.Escape) this.Close();

                // İşlem Kısayolları
                if (e.KeyCode == Keys.F1) btnMusteriCekiEkle.PerformClick();
                if (e.KeyCode == Keys.F2) btnFirmaCekiEkle.PerformClick();
                if (e.KeyCode == Keys.F3) btnDuzenle.PerformClick();
                if (e.KeyCode == Keys.F4) btnDurumDegistir.PerformClick();
                if (e.KeyCode == Keys.F5) btnYenile.PerformClick();
                // Delete is ignored while the search box has focus, so erasing search text does
                // not open the delete confirmation.
                if (e.KeyCode == Keys.Delete && !searchControl.ContainsFocus) btnSil.PerformClick();
            };

            // YETKİ KISITLAMALARI
            bool duzenleYetki = KullaniciSession.YetkiVarMi("ofis.cekSenetEkleDuzenle");
            // Enabling the buttons here only affects the mouse; the handlers check the permission
            // again, which also covers the context menu and keyboard routes that call the methods
            // directly.
            bool silYetki = KullaniciSession.YetkiVarMi("ofis.cekSenetSil");

            if (btnMusteriCekiEkle != null) btnMusteriCekiEkle.Enabled = duzenleYetki;
            if (btnFirmaCekiEkle != null) btnFirmaCekiEkle.Enabled = duzenleYetki;
            if (btnDuzenle != null) btnDuzenle.Enabled = duzenleYetki;
            if (btnDurumDegistir != null) btnDurumDegistir.Enabled = duzenleYetki;
            if (btnSil != null) btnSil.Enabled = silYetki;

            // Butonlar
            btnMusteriCekiEkle.Click += (s, e) => {
                // When the check returns false the handler stops before the entry dialog opens.
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetEkleDuzenle")) return;
                // Id 0 opens the entry dialog for a new record, and the second argument sets the
                // cheque type. The list reloads only when the dialog returns OK.
                using (frmCekGiris frm = new frmCekGiris(0, "Müşteri Çeki"))
                    { if (frm.ShowDialog() == DialogResult.OK) ListeyiYukle(); }
            };
            btnFirmaCekiEkle.Click += (s, e) => {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetEkleDuzenle")) return;
                using (frmCekGiris frm = new frmCekGiris(0, "Firma Çeki"))
                    { if (frm.ShowDialog() == DialogResult.OK) ListeyiYukle(); }
            };
            btnDuzenle.Click += (s, e) => Duzenle();
            btnSil.Click += (s, e) => Sil();
            btnDurumDegistir.Click += (s, e) => DurumDegistir();
            btnYenile.Click += (s, e) => ListeyiYukle();
            btnKapat.Click += (s, e) => this.Close();

            // Yazdır ve Excel
            btnYazdir.Click += (s, e) => GridExportYardimcisi.Yazdir(gcCekler, gvCekler,
                $"Çek Portföy ve Takip Listesi - {DateTime.Now:dd.MM.yyyy}");
            // The file name carries the current date, for example CekListesi_20240105 for 5
            // January 2024.
            btnExcel.Click += (s, e) => GridExportYardimcisi.ExportGrid(gcCekler, $"CekListesi_{DateTime.Now:yyyyMMdd}");

            // Filtre ve Grid Olayları
            radioDurum.SelectedIndexChanged += (s, e) => ListeyiYukle();
            gvCekler.DoubleClick += (s, e) => Duzenle();

            // GRID RENKLENDİRME KURALLARI
            gvCekler.RowStyle += (s, e) =>
            {
                // Negative handles are non-data rows such as the auto-filter row or group rows,
                // which keep their default style.
                if (e.RowHandle < 0 || !(s is GridView view)) return;

                string durum = view.GetRowCellValue(e.RowHandle, "Durum")?.ToString() ?? "";
                object oKalan = view.GetRowCellValue(e.RowHandle, "Kalan Gün");
                // A missing or DBNull day count becomes 999, which falls outside both due-date
                // bands below, so such rows get no due-date colour.
                int kalanGun = oKalan != null && oKalan != DBNull.Value ? Convert.ToInt32(oKalan) : 999;

                // The branches are checked in order: bounced first, then collected or paid, then
                // overdue, then due within a week. A status match always wins over the day count.
                if (durum == "Karşılıksız")
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 230, 230);
                    e.Appearance.ForeColor = Color.DarkRed;
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
                else if (durum == "Tahsil Edildi" || durum == "Ödendi")
                {
                    e.Appearance.BackColor = Color.FromArgb(235, 250, 235);
                    e.Appearance.ForeColor = Color.DarkGreen;
                }
                else if (kalanGun < 0 && (durum == "Portföyde" || durum == "Tahsile Verildi"))
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 240, 240);
                    e.Appearance.ForeColor = Color.Red;
                }
                else if (kalanGun >= 0 && kalanGun <= 7 && (durum == "Portföyde" || durum == "Tahsile Verildi"))
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 255, 230);
                }
            };

            // POPUP MENÜ
            gvCekler.PopupMenuShowing += (s, e) =>
            {
                // In the column header menu, save and reset layout items are appended to the
                // grid's own menu.
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    DevExpress.Utils.Menu.DXMenuItem itemSaveCol = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                    {
                        GridLayoutHelper.SaveLayout(gvCekler, this.Name);
                        XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(itemSaveCol, "save");

                    DevExpress.Utils.Menu.DXMenuItem itemResetCol = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                    {
                        GridLayoutHelper.ResetLayout(gvCekler, this.Name);
                        XtraMessageBox.Show("Görünüm sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(itemResetCol, "reset");

                    ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(itemSaveCol);
                    ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(itemResetCol);
                }
                else if (e.MenuType == GridMenuType.Row || e.MenuType == GridMenuType.User)
                {
                    // The popup is cleared and rebuilt with new items each time it opens, so the
                    // links from the previous opening do not pile up.
                    popupMenu.ClearLinks();
                    BarButtonItem itemYenile = new BarButtonItem(barManager, "Yenile");
                    MenuIconHelper.SetBarIcon(itemYenile, "refresh");
                    itemYenile.ItemClick += (s1, e1) => ListeyiYukle();

                    BarButtonItem itemDuzenleR = new BarButtonItem(barManager, "Düzenle");
                    MenuIconHelper.SetBarIcon(itemDuzenleR, "edit");
                    itemDuzenleR.ItemClick += (s1, e1) => Duzenle();

                    BarButtonItem itemDurumR = new BarButtonItem(barManager, "Bordro / Durum Değiştir");
                    MenuIconHelper.SetBarIcon(itemDurumR, "apply");
                    itemDurumR.ItemClick += (s1, e1) => DurumDegistir();

                    BarButtonItem itemSilR = new BarButtonItem(barManager, "Sil");
                    MenuIconHelper.SetBarIcon(itemSilR, "delete");
                    itemSilR.ItemClick += (s1, e1) => Sil();

                    BarButtonItem itemYazdirR = new BarButtonItem(barManager, "Listeyi Yazdır");
                    MenuIconHelper.SetBarIcon(itemYazdirR, "print");
                    // Print and Excel go through the toolbar buttons, so both paths use the same
                    // titles and file names.
                    itemYazdirR.ItemClick += (s1, e1) => btnYazdir.PerformClick();

                    BarButtonItem itemExcelR = new BarButtonItem(barManager, "Excel'e Aktar");
                    MenuIconHelper.SetBarIcon(itemExcelR, "export");
                    itemExcelR.ItemClick += (s1, e1) => btnExcel.PerformClick();

                    BarButtonItem itemSaveR = new BarButtonItem(barManager, "Görünümü Kaydet");
                    MenuIconHelper.SetBarIcon(itemSaveR, "save");
                    itemSaveR.ItemClick += (s1, e1) => { GridLayoutHelper.SaveLayout(gvCekler, this.Name); XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); };

                    BarButtonItem itemResetR = new BarButtonItem(barManager, "Görünümü Sıfırla");
                    MenuIconHelper.SetBarIcon(itemResetR, "reset");
                    itemResetR.ItemClick += (s1, e1) => { GridLayoutHelper.ResetLayout(gvCekler, this.Name); XtraMessageBox.Show("Görünüm sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); };

                    popupMenu.AddItems(new BarItem[] {
                        itemYenile, itemDuzenleR, itemDurumR, itemSilR, itemYazdirR, itemExcelR, itemSaveR, itemResetR
                    });
                    // e.Point is in grid coordinates, so it is converted to screen coordinates
                    // before the popup is shown.
                    MenuIconHelper.ShowPopup(popupMenu, gcCekler.PointToScreen(e.Point));
                }
            };
        }

        private void ListeyiYukle()
        {
            try
            {
                // The status argument is the radio item's value, not its caption. For example, the
                // "Tahsilde" caption sends "Tahsile Verildi", and the first item sends "Tümü".
                DataTable dt = CekSenetServisi.CekleriGetir(
                    radioDurum.EditValue?.ToString(),
                    dtBaslangic.DateTime,
                    dtBitis.DateTime);

                // Column formatting must follow this assignment, because the grid's columns are
                // built from the table only once it is bound.
                gcCekler.DataSource = dt;

                // Each column is looked up by its caption-style name and skipped if the table
                // lacks it, so a changed query result does not throw here.
                if (gvCekler.Columns.Count > 0)
                {
                    // The id columns stay in the data for GetSeciliCekId and other code but are
                    // hidden from the user.
                    if (gvCekler.Columns["CekID"] != null) gvCekler.Columns["CekID"].Visible = false;
                    if (gvCekler.Columns["CariID"] != null) gvCekler.Columns["CariID"].Visible = false;
                    if (gvCekler.Columns["CiroCariID"] != null) gvCekler.Columns["CiroCariID"].Visible = false;
                    if (gvCekler.Columns["KayitTarihi"] != null) gvCekler.Columns["KayitTarihi"].Visible = false;

                    if (gvCekler.Columns["Tutar"] != null)
                    {
                        gvCekler.Columns["Tutar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        gvCekler.Columns["Tutar"].DisplayFormat.FormatString = "N2";
                        // The footer sum covers the rows visible in the grid, after the
                        // auto-filter and search are applied.
                        gvCekler.Columns["Tutar"].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                        gvCekler.Columns["Tutar"].SummaryItem.DisplayFormat = "Toplam: {0:N2} TL";
                    }
                    if (gvCekler.Columns["Vade Tarihi"] != null)
                    {
                        gvCekler.Columns["Vade Tarihi"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        gvCekler.Columns["Vade Tarihi"].DisplayFormat.FormatString = "dd.MM.yyyy";
                    }
                    if (gvCekler.Columns["Giriş Tarihi"] != null)
                    {
                        gvCekler.Columns["Giriş Tarihi"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        gvCekler.Columns["Giriş Tarihi"].DisplayFormat.FormatString = "dd.MM.yyyy";
                    }
                    if (gvCekler.Columns["İşlem Tarihi"] != null)
                    {
                        gvCekler.Columns["İşlem Tarihi"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        gvCekler.Columns["İşlem Tarihi"].DisplayFormat.FormatString = "dd.MM.yyyy";
                    }
                }

                // The summary is built only after a successful load, and inside the same try. A
                // failure here also ends in the error message, and the grid keeps whatever it was
                // last bound to.
                AltOzetiGuncelle(dt);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Çek listesi alınamadı: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AltOzetiGuncelle(DataTable dt)
        {
            // A null table leaves the previous summary text in place.
            if (dt == null) return;

            decimal tPortfoy = 0, tTahsil = 0, tCiro = 0, tTahsilEdilen = 0, tKarsili = 0;
            decimal tFirmaCekiToplam = 0;
            int cPortfoy = 0, cTahsil = 0, cCiro = 0, cTahsilEdilen = 0, cKarsili = 0, cFirmaCeki = 0;

            // Unlike the grid setup, this loop reads "Çek Türü", "Durum" and "Tutar" without
            // checking that they exist. A missing column throws, and the caller's catch reports
            // it.
            foreach (DataRow r in dt.Rows)
            {
                // DBNull turns into an empty string through ToString, so a row with a null type or
                // status falls through every bucket without failing.
                string cekTuru = r["Çek Türü"]?.ToString() ?? "";
                string durum = r["Durum"]?.ToString() ?? "";
                decimal tutar = r["Tutar"] != DBNull.Value ? Convert.ToDecimal(r["Tutar"]) : 0;

                // Firma Çeki rows all go into one total whatever their status; the five status
                // buckets below count only the other cheques. A status outside those five is
                // counted nowhere.
                if (cekTuru == "Firma Çeki")
                {
                    tFirmaCekiToplam += tutar; cFirmaCeki++;
                }
                else
                {
                    if (durum == "Portföyde") { tPortfoy += tutar; cPortfoy++; }
                    else if (durum == "Tahsile Verildi") { tTahsil += tutar; cTahsil++; }
                    else if (durum == "Ciro Edildi") { tCiro += tutar; cCiro++; }
                    else if (durum == "Tahsil Edildi") { tTahsilEdilen += tutar; cTahsilEdilen++; }
                    else if (durum == "Karşılıksız") { tKarsili += tutar; cKarsili++; }
                }
            }

            // The tags are the label's HTML formatting, which works because AllowHtmlString is set
            // in the designer. The pending total is portfolio plus collection: for example,
            // portfolio rows of 1,000 and 500 with one collection row of 250 give 1,750.00 TL.
            lblAltOzet.Text =
                $"<b><color=#1F4E79>PORTFÖY:</color></b> <b>{cPortfoy} Adet</b> ({tPortfoy:N2} TL) &nbsp;•&nbsp; " +
                $"<b><color=#D97706>TAHSİLDE:</color></b> <b>{cTahsil} Adet</b> ({tTahsil:N2} TL) &nbsp;•&nbsp; " +
                $"<b><color=#2563EB>CİRO:</color></b> <b>{cCiro} Adet</b> ({tCiro:N2} TL) &nbsp;•&nbsp; " +
                $"<b><color=DarkGreen>TAHSİL EDİLEN:</color></b> <b>{cTahsilEdilen} Adet</b> ({tTahsilEdilen:N2} TL) &nbsp;•&nbsp; " +
                $"<b><color=DarkRed>KARŞILIKSIZ:</color></b> <b>{cKarsili} Adet</b> ({tKarsili:N2} TL)<br>" +
                $"<b><color=#B22222>FİRMA (BORÇ) ÇEKLERİMİZ:</color></b> <b>{cFirmaCeki} Adet</b> (<b>{tFirmaCekiToplam:N2} TL</b>) &nbsp;&nbsp;&nbsp;&nbsp;│&nbsp;&nbsp;&nbsp;&nbsp; " +
                $"<b>TOPLAM BEKLEYEN ÇEK ALACAĞIMIZ:</b> <b><color=DarkGreen>{(tPortfoy + tTahsil):N2} TL</color></b>";
        }

        /// <summary>
        /// Returns 0 when no data row has focus or its CekID is empty. Every caller treats a value
        /// of 0 or less as "nothing selected".
        /// </summary>
        private int GetSeciliCekId()
        {
            if (gvCekler.FocusedRowHandle >= 0)
            {
                object id = gvCekler.GetRowCellValue(gvCekler.FocusedRowHandle, "CekID");
                if (id != null && id != DBNull.Value) return Convert.ToInt32(id);
            }
            return 0;
        }

        /// <summary>
        /// Shared by the Düzenle button, F3, the row double-click and the context menu, so the
        /// permission check lives here rather than in each caller.
        /// </summary>
        private void Duzenle()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetEkleDuzenle")) return;

            int id = GetSeciliCekId();
            // With no selection it returns without a message, unlike DurumDegistir, so a
            // double-click on an empty area does nothing visible.
            if (id <= 0) return;

            // The dialog is opened with the selected id and always the "Müşteri Çeki" type,
            // whatever the row's Çek Türü is.
            using (frmCekGiris frm = new frmCekGiris(id, "Müşteri Çeki"))
                { if (frm.ShowDialog() == DialogResult.OK) ListeyiYukle(); }
        }

        private void DurumDegistir()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetEkleDuzenle")) return;

            int id = GetSeciliCekId();
            if (id <= 0) { XtraMessageBox.Show("Lütfen işlem yapmak istediğiniz çeki seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }

            // These values come from the focused row and are used only to build the HTML summary
            // shown in the status dialog. Convert.ToDecimal turns a null Tutar into 0.
            string cekNo = gvCekler.GetRowCellValue(gvCekler.FocusedRowHandle, "Çek No")?.ToString() ?? "";
            string tutar = Convert.ToDecimal(gvCekler.GetRowCellValue(gvCekler.FocusedRowHandle, "Tutar")).ToString("N2");
            string banka = gvCekler.GetRowCellValue(gvCekler.FocusedRowHandle, "Banka")?.ToString() ?? "";
            string durum = gvCekler.GetRowCellValue(gvCekler.FocusedRowHandle, "Durum")?.ToString() ?? "";
            string ozet = $"Çek No: <b>{cekNo}</b> ({banka}) &nbsp;|&nbsp; Tutar: <b>{tutar} TL</b>";

            // The first argument is fixed to true here. The dialog receives the id, the summary
            // and the current status, and the list reloads only on OK.
            using (frmCekSenetDurumDegistir frm = new frmCekSenetDurumDegistir(true, id, ozet, durum))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ListeyiYukle();
                }
            }
        }

        private void Sil()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetSil")) return;

            int id = GetSeciliCekId();
            if (id <= 0) return;

            string cekNo = gvCekler.GetRowCellValue(gvCekler.FocusedRowHandle, "Çek No")?.ToString() ?? "";
            // Nothing is deleted unless the user answers Yes, and the prompt names the cheque
            // number so the user can confirm the right row.
            if (XtraMessageBox.Show($"Çek No: '{cekNo}' olan çek kaydını silmek istediğinize emin misiniz?", "Silme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // The reload runs only when the delete succeeds; if it throws, the error is
                    // shown and the grid keeps its current rows.
                    CekSenetServisi.CekSil(id);
                    ListeyiYukle();
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("Silme hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}

/*
 * Shows the central cash account's movements for a chosen date range in a grid, framed by an
 * opening-balance row before the period and a closing-balance row after it, with a footer label of
 * income, expense and net cash. The constructor wires events, shortcuts and menus, and Load sets
 * the current month, finds or creates the cash account and then loads the list. ListeyiYenile
 * queries the database and rebuilds _dtKasa, then AramaYap filters that table's DefaultView and
 * AltToplamiHesapla recomputes the label from the rows that pass. Add and edit open a dialog and
 * delete runs a DELETE, each followed by a refresh, and every action on a single movement skips
 * rows whose HareketID is not positive.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Data.SqlClient; // DEVASA HIZ İÇİN ŞART
using DevExpress.XtraGrid.Views.Grid; // GRID GÖRÜNÜŞ KÜTÜPHANESİ EKLENDİ

namespace LORBETOR._4
{
    public class frmKasaYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// ID of the central cash account in Cariler, set only by MerkezKasaKontrolVeGetir. While
        /// it is 0 the account is not resolved yet, and ListeyiYenile and Ekle return without doing
        /// anything.
        /// </summary>
        private int _merkezKasaCariId = 0;
        /// <summary>
        /// The grid's data source, replaced by a new table on each refresh and null until the first
        /// successful load, which AramaYap and AltToplamiHesapla check before touching it. After a
        /// load, row 0 is the -1 opening row and the last row is the -2 closing row.
        /// </summary>
        private DataTable _dtKasa;

        /// <summary>
        /// Designer container. barManager1 and popupMenu1 are created with it, so Dispose releases
        /// them through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.SearchControl txtAra;
        private DevExpress.XtraEditors.DateEdit dtpBitis;
        private DevExpress.XtraEditors.DateEdit dtpBaslangic;
        private DevExpress.XtraEditors.SimpleButton btnBugun;
        private DevExpress.XtraEditors.SimpleButton btnTumu;
        private DevExpress.XtraEditors.SimpleButton btnBuYil;
        private DevExpress.XtraEditors.SimpleButton btnBuAy;
        /// <summary>
        /// gcKasa hosts gvKasa as its main view: the view handles focus, rows and styling, while
        /// the control holds the data source, receives the mouse wheel and converts points to
        /// screen coordinates.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcKasa;
        private DevExpress.XtraGrid.Views.Grid.GridView gvKasa;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.LabelControl lblKasaBakiye;
        private DevExpress.XtraEditors.SimpleButton btnKapat;
        private DevExpress.XtraEditors.SimpleButton btnYazdir;
        private DevExpress.XtraEditors.SimpleButton btnSil;
        private DevExpress.XtraEditors.SimpleButton btnDuzenle;
        private DevExpress.XtraEditors.SimpleButton btnEkle;
        private DevExpress.XtraEditors.SimpleButton btnYenile;
        private DevExpress.XtraEditors.SimpleButton btnDisaAktar;
        /// <summary>
        /// The bar manager owns the mnu items, which are shown only through popupMenu1. Its four
        /// dock controls get zero thickness in InitializeComponent, so no toolbar takes up space on
        /// the form.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem mnuYenile;
        private DevExpress.XtraBars.BarButtonItem mnuDuzenle;
        private DevExpress.XtraBars.BarButtonItem mnuSil;
        private DevExpress.XtraBars.BarButtonItem mnuEkle;
        private DevExpress.XtraBars.BarButtonItem mnuYazdir;
        private DevExpress.XtraBars.BarButtonItem mnuDisaAktar;
        private DevExpress.XtraBars.PopupMenu popupMenu1;

        public frmKasaYonetimi()
        {
            // InitializeComponent must run first, because every handler below is attached to
            // controls it creates.
            InitializeComponent();
            // Load does the first query. The constructor itself runs no SQL, so building the form
            // does not depend on the database.
            this.Load += FrmKasaYonetimi_Load;
            this.FormClosing += FrmKasaYonetimi_FormClosing;

            // Arama Kontrolünü Bağla
            txtAra.TextChanged += (s, e) => AramaYap();

            // Tarih Değişimlerini Bağla (Listeler Oto Yenilensin)
            dtpBaslangic.EditValueChanged += (s, e) => ListeyiYenile();
            // Each date change starts a full server query. A quick-filter button sets both dates
            // one after the other, so it can run ListeyiYenile twice, and the first run uses the
            // new start date with the old end date.
            dtpBitis.EditValueChanged += (s, e) => ListeyiYenile();

            // Hızlı Filtre Butonları
            btnBugun.Click += (s, e) => { dtpBaslangic.EditValue = DateTime.Today; dtpBitis.EditValue = DateTime.Today; };
            // The first of the month plus one month minus one day gives the month's last day,
            // whatever its length.
            btnBuAy.Click += (s, e) => { dtpBaslangic.EditValue = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1); dtpBitis.EditValue = ((DateTime)dtpBaslangic.EditValue).AddMonths(1).AddDays(-1); };
            // The editors hold dates with no time part. ListeyiYenile compares with CAST(Tarih AS
            // DATE), so movements at any time on 31 December fall inside the year.
            btnBuYil.Click += (s, e) => { dtpBaslangic.EditValue = new DateTime(DateTime.Today.Year, 1, 1); dtpBitis.EditValue = new DateTime(DateTime.Today.Year, 12, 31); };
            // A wide fixed range stands in for "all movements".
            btnTumu.Click += (s, e) => { dtpBaslangic.EditValue = new DateTime(2000, 1, 1); dtpBitis.EditValue = new DateTime(2099, 12, 31); };

            // 🔥 GRID RENKLENDİRMELERİ VE ETKİLEŞİM OLAYLARI
            gvKasa.RowCellStyle += GvKasa_RowCellStyle;
            // RowStyle colours whole rows from their text, and RowCellStyle, attached just above,
            // then enlarges the font of the money cells in each row.
            gvKasa.RowStyle += GvKasa_RowStyle;
            // Double-click and Enter both go through Duzenle, so its permission check and its
            // guard against synthetic rows apply to them as well.
            gvKasa.DoubleClick += (s, e) => Duzenle(); // Çift tıklayınca düzenleme penceresi açılsın
            gvKasa.PopupMenuShowing += GvKasa_PopupMenuShowing;
            // Setting Handled keeps the Enter key from also being processed by the grid after the
            // edit dialog has been opened.
            gvKasa.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { Duzenle(); e.Handled = true; } }; // Enter ile düzenle

            gvKasa.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.True;
            // The focused cell gets no separate highlight, and the focus rectangle is drawn around
            // the cell instead.
            gvKasa.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvKasa.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;

            // The mouse wheel moves the focused row by one instead of scrolling by pixels. Marking
            // the event handled stops the grid's own scroll from also running.
            this.gcKasa.MouseWheel += (s, e) =>
            {
                // A zero delta moves nothing, and the event is left to the grid.
                if (e.Delta != 0)
                {
                    DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    // A negative delta is a wheel turn toward the user and moves one row down; a
                    // positive one moves one row up.
                    if (e.Delta < 0) gvKasa.MoveNext();
                    else gvKasa.MovePrev();
                }
            };

            // Klavye Kısayolları
            this.KeyPreview = true;
            // KeyPreview lets the form see keys before the focused control does, so the shortcuts
            // work while the grid or an editor has focus.
            this.KeyDown += FrmKasaYonetimi_KeyDown;

            // Butonlara Olay Bağla
            btnYenile.Click += (s, e) => ListeyiYenile();
            // The buttons only call the shared methods. Permission checks live inside those
            // methods, so every entry point to an action is checked the same way.
            btnEkle.Click += (s, e) => Ekle();
            btnDuzenle.Click += (s, e) => Duzenle();
            btnSil.Click += (s, e) => Sil();
            btnYazdir.Click += (s, e) => Yazdir();

            // The designer's export button is turned into the Z-report button. Exporting stays
            // reachable through the menu item.
            btnDisaAktar.Text = "Gün Sonu Z Raporu";
            btnDisaAktar.Width = 165;
            btnDisaAktar.Visible = true;
            btnDisaAktar.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnDisaAktar.Click += (s, e) =>
            {
                // Permission is checked before the licence, and either failure ends the click
                // before the report form is created.
                if (!YetkiSistemi.UyariGosterIfYok("ofis.gunSonuZ")) return;
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.HizliSatisVeZ, true, this)) return;
                // The Z report opens for the period's start day, or for today if no start date is
                // set.
                using (var frm = new frmGunSonuZRaporu(dtpBaslangic.EditValue != null ? ((DateTime)dtpBaslangic.EditValue).Date : DateTime.Today))
                {
                    // The dialog is modal and owned by this form, and the using block disposes it
                    // after it closes. The cash list is not refreshed afterward.
                    frm.ShowDialog(this);
                }
            };
            // The button stays clickable only with the Z-report permission. The click handler
            // checks permission and licence again.
            if (btnDisaAktar != null)
                btnDisaAktar.Enabled = KullaniciSession.YetkiVarMi("ofis.gunSonuZ");


            // Close raises FormClosing, which saves the grid layouts, just as Escape does.
            btnKapat.Click += (s, e) => this.Close();

            // Topbar menüsü olayları
            mnuYenile.ItemClick += (s, e) => ListeyiYenile();
            mnuEkle.ItemClick += (s, e) => Ekle();
            mnuDuzenle.ItemClick += (s, e) => Duzenle();
            mnuSil.ItemClick += (s, e) => Sil();
            mnuYazdir.ItemClick += (s, e) => Yazdir();
            mnuDisaAktar.ItemClick += (s, e) => DisaAktar();
            // Extra items are created in code on barManager1 and appended to popupMenu1 further
            // down, after the designer's six links.
            var mnuDekontYazdır = new DevExpress.XtraBars.BarButtonItem(barManager1, "Dekont Yazdır");
            MenuIconHelper.SetBarIcon(mnuDekontYazdır, "preview");
            mnuDekontYazdır.ItemClick += (s, e) => {
                // A receipt is only offered for a real movement. A focused synthetic row or no
                // selection falls through to the warning.
                if (gvKasa.FocusedRowHandle >= 0)
                {
                    object hareketVal = gvKasa.GetRowCellValue(gvKasa.FocusedRowHandle, "HareketID");
                    // Null and DBNull are both rejected before Convert.ToInt32, which would throw
                    // on DBNull. A value of 0 or below marks a synthetic balance row.
                    if (hareketVal != null && hareketVal != DBNull.Value && Convert.ToInt32(hareketVal) > 0)
                    {
                        // The return skips the warning below, which shows only when no real
                        // movement is focused.
                        RaporYardimcisi.DekontSecVeYazdir(Convert.ToInt32(hareketVal), this);
                        return;
                    }
                }
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen dekont yazdırılacak geçerli bir kasa işlemi seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            };

            // This bar item and the grid's own context-menu item call the same layout helper with
            // the form's Name as the key, so both save to the same place.
            var mnuSutunAyarlariniKaydet = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Kaydet");
            MenuIconHelper.SetBarIcon(mnuSutunAyarlariniKaydet, "save");
            mnuSutunAyarlariniKaydet.ItemClick += (s, e) =>
            {
                GridLayoutHelper.SaveLayout(gvKasa, this.Name);
                DevExpress.XtraEditors.XtraMessageBox.Show("Kasa sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            var mnuVarsayilanYap = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Sıfırla");
            MenuIconHelper.SetBarIcon(mnuVarsayilanYap, "reset");
            mnuVarsayilanYap.ItemClick += (s, e) =>
            {
                GridLayoutHelper.ResetLayout(gvKasa, this.Name);
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            // The caption gets the licence suffix for the feature, and the item is enabled only
            // with the Z-report permission.
            var mnuZ = new DevExpress.XtraBars.BarButtonItem(barManager1, "Gün Sonu Z Raporu (Patron Ekranı)" + LisansManager.OzellikEtiketEki(LisansOzellik.HizliSatisVeZ));
            // Enabled is read once from the session here. It does not change if permissions change
            // while the form stays open.
            mnuZ.Enabled = KullaniciSession.YetkiVarMi("ofis.gunSonuZ");
            mnuZ.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");
            mnuZ.ItemClick += (s, e) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.gunSonuZ")) return;
                if (!LisansManager.OzellikIzinliMi(LisansOzellik.HizliSatisVeZ, true, this)) return;
                // Same start-date rule as the Z-report button: the start editor's date without
                // time, or today when the editor is empty.
                using (var frm = new frmGunSonuZRaporu(dtpBaslangic.EditValue != null ? ((DateTime)dtpBaslangic.EditValue).Date : DateTime.Today))
                {
                    frm.ShowDialog(this);
                }
            };
            // AddItems appends after the designer's links, so the Z report, receipt and layout
            // items come last in the popup.
            popupMenu1.AddItems(new DevExpress.XtraBars.BarItem[] { mnuZ, mnuDekontYazdır, mnuSutunAyarlariniKaydet, mnuVarsayilanYap });

            // Icons are optional. Any failure while loading them is swallowed so the form still
            // opens.
            try
            {
                // The image cache is touched so it exists before the icon helper runs.
                var _ = DevExpress.Images.ImageResourceCache.Default;

                // Each button reuses the image already loaded for its menu item, so one lookup
                // serves both.
                mnuYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                btnYenile.ImageOptions.SvgImage = mnuYenile.ImageOptions.SvgImage;

                mnuDuzenle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
                btnDuzenle.ImageOptions.SvgImage = mnuDuzenle.ImageOptions.SvgImage;

                mnuSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                btnSil.ImageOptions.SvgImage = mnuSil.ImageOptions.SvgImage;

                mnuEkle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                btnEkle.ImageOptions.SvgImage = mnuEkle.ImageOptions.SvgImage;

                mnuYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
                btnYazdir.ImageOptions.SvgImage = mnuYazdir.ImageOptions.SvgImage;

                mnuDisaAktar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");
                btnDisaAktar.ImageOptions.SvgImage = mnuDisaAktar.ImageOptions.SvgImage;
                // Only the Z-report and close buttons get an explicit image size. The others keep
                // the default size.
                btnDisaAktar.ImageOptions.SvgImageSize = new Size(18, 18);

                btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The dates are set first, then the account is resolved, then the list is loaded. The
        /// earlier date events do nothing because the account ID is still 0.
        /// </summary>
        private void FrmKasaYonetimi_Load(object sender, EventArgs e)
        {
            dtpBaslangic.EditValue = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dtpBitis.EditValue = ((DateTime)dtpBaslangic.EditValue).AddMonths(1).AddDays(-1);

            // This must run before ListeyiYenile, which does nothing while the account ID is 0. If
            // the lookup or insert throws, Load stops here and no list is shown.
            MerkezKasaKontrolVeGetir();
            ListeyiYenile(); // Açılışta otomatik listele
            // The button and the menu item for each action are enabled from the same permission.
            // The methods check again, so double-click and Enter, which skip the buttons, are
            // still guarded.
            if (btnEkle != null) btnEkle.Enabled = KullaniciSession.YetkiVarMi("ofis.kasaEkle");
            if (mnuEkle != null) mnuEkle.Enabled = KullaniciSession.YetkiVarMi("ofis.kasaEkle");
            if (btnDuzenle != null) btnDuzenle.Enabled = KullaniciSession.YetkiVarMi("ofis.kasaDuzenle");
            if (mnuDuzenle != null) mnuDuzenle.Enabled = KullaniciSession.YetkiVarMi("ofis.kasaDuzenle");
            if (btnSil != null) btnSil.Enabled = KullaniciSession.YetkiVarMi("ofis.kasaSil");
            if (mnuSil != null) mnuSil.Enabled = KullaniciSession.YetkiVarMi("ofis.kasaSil");
            // Bekletme yok: forma takılı layout'lar açılışta uygulanır
            GridLayoutHelper.RestoreAllLayouts(this, this.Name);
        }

        /// <summary>
        /// Layouts are saved on every close, including closing with Escape.
        /// </summary>
        private void FrmKasaYonetimi_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bekletme yok: kapanışta layout'lar hemen kaydedilir
            GridLayoutHelper.SaveAllLayouts(this, this.Name, kapanis: true);
        }

        /// <summary>
        /// Form-level shortcuts, seen first because KeyPreview is on: Escape closes, F1 adds, F2
        /// edits, Delete removes and F3 prints. Keys not listed here pass on untouched.
        /// </summary>
        private void FrmKasaYonetimi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F1)
            {
                // PerformClick runs the button's Click handler, so a shortcut does exactly what
                // its button does, including the checks inside the called method.
                btnEkle.PerformClick();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F2)
            {
                btnDuzenle.PerformClick();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete is not treated as a shortcut while the search box has focus, so it still
                // deletes text there.
                if (!txtAra.Focused)
                {
                    btnSil.PerformClick();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.F3)
            {
                btnYazdir.PerformClick();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Either extends the grid's own menu with the layout items or shows popupMenu1 instead,
        /// depending on where the right-click landed. A click anywhere else shows nothing extra.
        /// </summary>
        private void GvKasa_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // The row-type menu, which is the grid's own menu, gets the layout save and reset
            // items. A right-click on a row or on empty space shows the form's popup menu instead.
            if (e.MenuType == GridMenuType.Row && e.Menu != null)
            {
                // BeginGroup draws a separator before the two layout items, setting them apart
                // from the grid's own entries.
                var mnuSutunAyarlariniKaydet = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                {
                    GridLayoutHelper.SaveLayout(gvKasa, this.Name);
                    DevExpress.XtraEditors.XtraMessageBox.Show("Kasa sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }) { BeginGroup = true };
                MenuIconHelper.SetIcon(mnuSutunAyarlariniKaydet, "save");

                var mnuVarsayilanYap = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                {
                    GridLayoutHelper.ResetLayout(gvKasa, this.Name);
                    DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                });
                MenuIconHelper.SetIcon(mnuVarsayilanYap, "reset");

                e.Menu.Items.Add(mnuSutunAyarlariniKaydet);
                e.Menu.Items.Add(mnuVarsayilanYap);
            }
            else if (e.HitInfo.InRow || e.HitInfo.InRowCell || e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.EmptyRow)
            {
                // Right-clicking a row focuses it first, so the edit, delete and receipt actions
                // act on the clicked row.
                if (e.HitInfo.InRow || e.HitInfo.InRowCell)
                    gvKasa.FocusedRowHandle = e.HitInfo.RowHandle;

                // e.Point is in grid coordinates, so it is converted to screen coordinates before
                // the popup is shown there.
                MenuIconHelper.ShowPopup(popupMenu1, gcKasa.PointToScreen(e.Point));
            }
        }

        /// <summary>
        /// Finds the central cash account by its fixed type and name, and creates it if it is
        /// missing. This means every later query has a nonzero account ID to filter on.
        /// </summary>
        private void MerkezKasaKontrolVeGetir()
        {
            // Opens its own connection for this call only. Every database method in this form does
            // the same, and none keeps a connection open between calls.
            using (SqlConnection baglanti = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                baglanti.Open();
                using (SqlCommand cmd = new SqlCommand("SELECT CariID FROM Cariler WHERE CariTipi = 'Kasa' AND AdSoyad = 'MERKEZ KASA'", baglanti))
                {
                    // ExecuteScalar returns null when no row matches, which leads to the insert
                    // branch below.
                    object personelId = cmd.ExecuteScalar();
                    if (personelId != null && personelId != DBNull.Value)
                    {
                        _merkezKasaCariId = Convert.ToInt32(personelId);
                    }
                    else
                    {
                        // OUTPUT INSERTED.CariID returns the new key in the same statement, so no
                        // second lookup is needed.
                        string sqlSihirle = "INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('KASA-01', 'MERKEZ KASA', 'Kasa', 1)";
                        using (SqlCommand cmdInsert = new SqlCommand(sqlSihirle, baglanti))
                        {
                            // The new account is active and carries the same type and name that
                            // the lookup searches for, so the next opening finds it instead of
                            // inserting again.
                            _merkezKasaCariId = Convert.ToInt32(cmdInsert.ExecuteScalar());
                        }
                    }
                }
            }
        }

        // =======================================================
        // 🚀 DEVASA VERİTABANI İŞLEMLERİ (FULL SERVER-SIDE)
        // =======================================================
        private void ListeyiYenile()
        {
            // This guard is needed because Load sets both date editors before the cash account is
            // looked up, and each change fires a refresh. Until _merkezKasaCariId is set, those
            // calls return without querying.
            if (_merkezKasaCariId == 0 || dtpBaslangic.EditValue == null || dtpBitis.EditValue == null) return;

            // Direct casts are possible because the guard above ensures both values are set.
            DateTime bas = (DateTime)dtpBaslangic.EditValue;
            DateTime bit = (DateTime)dtpBitis.EditValue;

            using (SqlConnection baglanti = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                baglanti.Open();

                // The opening balance covers only movements dated strictly before the start day.
                // 'Alacak' rows add their amount and every other type subtracts it. ISNULL turns
                // an empty history into 0, so Convert.ToDecimal never sees DBNull.
                string sqlDevir = "SELECT ISNULL(SUM(CASE WHEN IslemTipi = 'Alacak' THEN Tutar ELSE -Tutar END), 0) FROM CariHareketler WHERE CariID = @id AND CAST(Tarih AS DATE) < @baslangic";
                // Two queries share one connection: this scalar for the opening balance first,
                // then the period's rows.
                SqlCommand cmdDevir = new SqlCommand(sqlDevir, baglanti);
                cmdDevir.Parameters.AddWithValue("@id", _merkezKasaCariId);
                cmdDevir.Parameters.AddWithValue("@baslangic", bas.Date);
                // For example, earlier movements of 1000 as Alacak and 400 of another type give an
                // opening balance of 600.
                decimal devir = Convert.ToDecimal(cmdDevir.ExecuteScalar());

                // Alacak is shown as income (Gelir) and Borc as expense (Gider). The view's
                // running balance is negated so that a positive KalanBakiye means cash in the box.
                // Sorting by Tarih and then SıraNo keeps the running balance in posting order.
                string sql = @"
                    SELECT 
                        HareketID, 
                        SıraNo, 
                        Tarih, 
                        CASE WHEN Alacak > 0 THEN 'Gelir' WHEN Borc > 0 THEN 'Gider' ELSE 'İşlem' END AS [İşlem Tipi],
                        Açıklama, 
                        Alacak AS [Gelir], 
                        Borc AS [Gider], 
                        (KalanBakiye * -1) AS [KalanBakiye] 
                    FROM vw_CariEkstre 
                    WHERE CariID = @cid AND CAST(Tarih AS DATE) >= @bas AND CAST(Tarih AS DATE) <= @bit 
                    ORDER BY Tarih ASC, SıraNo ASC";

                using (SqlCommand cmd = new SqlCommand(sql, baglanti))
                {
                    cmd.Parameters.AddWithValue("@cid", _merkezKasaCariId);
                    cmd.Parameters.AddWithValue("@bas", bas.Date);
                    cmd.Parameters.AddWithValue("@bit", bit.Date);
                    // Fill uses the connection that is already open and leaves it open, and the
                    // using block closes it.
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // The result columns take their names from the SQL aliases, so every later
                    // lookup by İşlem Tipi, Gelir, Gider or KalanBakiye depends on those aliases.
                    _dtKasa = new DataTable();
                    da.Fill(_dtKasa);

                    // Two synthetic rows frame the period: -1 is the opening balance and -2 is the
                    // closing balance. Every piece of code that totals, edits, deletes or prints
                    // receipts only acts on HareketID > 0, so these rows never reach the database.
                    DataRow rowDevirBasi = _dtKasa.NewRow();
                    // Only ID, date, description and balance are set, and the other columns stay
                    // DBNull. InsertAt 0 places this row above every query row, whatever their
                    // order.
                    rowDevirBasi["HareketID"] = -1;
                    rowDevirBasi["Tarih"] = bas.Date;
                    rowDevirBasi["Açıklama"] = "DÖNEM ÖNCESİ BAKİYE";
                    rowDevirBasi["KalanBakiye"] = devir;
                    _dtKasa.Rows.InsertAt(rowDevirBasi, 0);

                    decimal donemGelir = 0;
                    decimal donemGider = 0;
                    // The synthetic rows are skipped by the ID check. At this point only the -1
                    // row exists, and its Gelir and Gider are null.
                    foreach (DataRow row in _dtKasa.Rows)
                    {
                        // DBNull is tested before the conversion, because Convert.ToInt32 would
                        // throw on it.
                        if (row["HareketID"] != DBNull.Value && Convert.ToInt32(row["HareketID"]) > 0)
                        {
                            // A null Gelir or Gider counts as 0, so a movement with only one side
                            // filled still adds correctly.
                            donemGelir += Convert.ToDecimal(row["Gelir"] == DBNull.Value ? 0 : row["Gelir"]);
                            donemGider += Convert.ToDecimal(row["Gider"] == DBNull.Value ? 0 : row["Gider"]);
                        }
                    }

                    // For example, an opening balance of 500, income of 300 and expense of 200
                    // give a closing cash of 600.
                    decimal netKasa = devir + (donemGelir - donemGider);

                    // Added after all query rows, so RowCount - 1 below points at this row when
                    // the grid is not sorted differently.
                    DataRow rowDevirSonu = _dtKasa.NewRow();
                    rowDevirSonu["HareketID"] = -2;
                    rowDevirSonu["Tarih"] = bit.Date;
                    rowDevirSonu["Açıklama"] = "DÖNEM SONU BAKİYE";
                    // The closing row carries the period's income and expense totals, not a single
                    // movement, so it reads as a summary line.
                    rowDevirSonu["Gelir"] = donemGelir;
                    rowDevirSonu["Gider"] = donemGider;
                    rowDevirSonu["KalanBakiye"] = netKasa;
                    _dtKasa.Rows.Add(rowDevirSonu);

                    // Column settings below run after every rebind, because a new DataTable can
                    // regenerate the grid's columns.
                    gcKasa.DataSource = _dtKasa;

                    // HareketID is hidden, but edit, delete and the receipt item still read it
                    // through GetRowCellValue.
                    if (gvKasa.Columns["HareketID"] != null) gvKasa.Columns["HareketID"].Visible = false;
                    // Each column is looked up by name and skipped if it is absent, so a renamed
                    // alias loses only its formatting instead of throwing.
                    if (gvKasa.Columns["Tarih"] != null) { gvKasa.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime; gvKasa.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm"; gvKasa.Columns["Tarih"].Width = 120; }
                    if (gvKasa.Columns["SıraNo"] != null) gvKasa.Columns["SıraNo"].Width = 60;
                    if (gvKasa.Columns["İşlem Tipi"] != null) gvKasa.Columns["İşlem Tipi"].Width = 80;
                    if (gvKasa.Columns["Açıklama"] != null) gvKasa.Columns["Açıklama"].Width = 250;
                    if (gvKasa.Columns["Gelir"] != null) { gvKasa.Columns["Gelir"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric; gvKasa.Columns["Gelir"].DisplayFormat.FormatString = "N2"; gvKasa.Columns["Gelir"].Width = 100; }
                    if (gvKasa.Columns["Gider"] != null) { gvKasa.Columns["Gider"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric; gvKasa.Columns["Gider"].DisplayFormat.FormatString = "N2"; gvKasa.Columns["Gider"].Width = 100; }
                    if (gvKasa.Columns["KalanBakiye"] != null) { gvKasa.Columns["KalanBakiye"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric; gvKasa.Columns["KalanBakiye"].DisplayFormat.FormatString = "N2"; gvKasa.Columns["KalanBakiye"].Width = 120; }

                    // BestFitColumns runs after the fixed widths above and sizes the columns to
                    // their content.
                    gvKasa.BestFitColumns();
                    // Focus goes to the last row, which is the closing-balance row, so the current
                    // cash position is visible after each refresh.
                    if (gvKasa.RowCount > 0) gvKasa.FocusedRowHandle = gvKasa.RowCount - 1;

                    // The search filter is reapplied because _dtKasa was replaced and the new
                    // DefaultView has no RowFilter.
                    AramaYap();
                }
            }
        }

        /// <summary>
        /// Runs on each keystroke in the search box and after each refresh. It filters in memory on
        /// _dtKasa.DefaultView and sends no query to the database.
        /// </summary>
        private void AramaYap()
        {
            if (_dtKasa == null) return;
            // Single quotes are doubled, and [, ], * and % are wrapped in brackets. This makes
            // them match literally inside the DataView LIKE expression instead of ending the
            // string or acting as wildcards.
            string filtreMetni = txtAra.Text.Trim().Replace("'", "''");
            // For example, the text 50% becomes 50[%], which LIKE reads as a literal percent sign
            // rather than a wildcard.
            filtreMetni = System.Text.RegularExpressions.Regex.Replace(filtreMetni, @"[\[\]\*%]", m => "[" + m.Value + "]");

            // The test uses the trimmed, escaped text, so a box holding only spaces clears the
            // filter.
            if (!string.IsNullOrEmpty(filtreMetni))
            {
                // The synthetic rows have no İşlem Tipi, so they stay visible only when the text
                // matches their fixed descriptions.
                _dtKasa.DefaultView.RowFilter = $"[Açıklama] LIKE '%{filtreMetni}%' OR [İşlem Tipi] LIKE '%{filtreMetni}%'";
            }
            else
            {
                _dtKasa.DefaultView.RowFilter = "";
            }

            // The totals are recomputed after every filter change, including clearing the filter.
            AltToplamiHesapla();
        }

        /// <summary>
        /// Writes the footer label from the rows that pass the current filter. The synthetic rows
        /// are left out of the sums, because the closing row already holds the period totals and
        /// would double them.
        /// </summary>
        private void AltToplamiHesapla()
        {
            if (_dtKasa == null) return;

            decimal filtreliGelir = 0;
            decimal filtreliGider = 0;

            // DefaultView respects the current RowFilter, so these totals follow the search box
            // live.
            foreach (DataRowView rowView in _dtKasa.DefaultView)
            {
                if (rowView["HareketID"] != DBNull.Value && Convert.ToInt32(rowView["HareketID"]) > 0)
                {
                    filtreliGelir += Convert.ToDecimal(rowView["Gelir"] == DBNull.Value ? 0 : rowView["Gelir"]);
                    filtreliGider += Convert.ToDecimal(rowView["Gider"] == DBNull.Value ? 0 : rowView["Gider"]);
                }
            }

            // With no search text, the label is a full cash statement. A positive opening balance
            // is added to income and a negative one to expense. For example, an opening balance of
            // -150 with 400 income and 100 expense shows 400 income, 250 expense and 150 net.
            if (string.IsNullOrEmpty(txtAra.Text.Trim()))
            {
                // Stays 0 when the table is empty or row 0 is not the opening row.
                decimal donemOncesiBakiye = 0;
                // The opening balance is read only if row 0 really is the -1 synthetic row.
                if (_dtKasa.Rows.Count > 0 && Convert.ToInt32(_dtKasa.Rows[0]["HareketID"]) == -1)
                {
                    donemOncesiBakiye = Convert.ToDecimal(_dtKasa.Rows[0]["KalanBakiye"] == DBNull.Value ? 0 : _dtKasa.Rows[0]["KalanBakiye"]);
                }

                decimal yuvarlanmisFiltreliGelir = donemOncesiBakiye > 0 ? Math.Abs(donemOncesiBakiye) + filtreliGelir : filtreliGelir;
                decimal yuvarlanmisFiltreliGider = donemOncesiBakiye < 0 ? Math.Abs(donemOncesiBakiye) + filtreliGider : filtreliGider;
                // With no filter, this equals the closing row's KalanBakiye, since both add the
                // same income and expense to the same opening balance.
                decimal netKasa = donemOncesiBakiye + (filtreliGelir - filtreliGider);
                lblKasaBakiye.Text = $"TOPLAM GELİR: {yuvarlanmisFiltreliGelir:N2}  TL   |   TOPLAM GİDER: {yuvarlanmisFiltreliGider:N2}  TL   |   NET KASA: {netKasa:N2}  TL";
                lblKasaBakiye.Appearance.ForeColor = netKasa >= 0 ? System.Drawing.Color.DarkGreen : System.Drawing.Color.Crimson;
            }
            else
            {
                // With a filter active, the opening balance is left out, because the visible rows
                // are a subset. The difference covers only the matching movements.
                decimal fark = filtreliGelir - filtreliGider;
                // For example, matching rows with 120 income and 200 expense show a difference of
                // -80 in crimson.
                lblKasaBakiye.Text = $"[FİLTRELENEN] TOPLAM GELİR: {filtreliGelir:N2}  TL   |   TOPLAM GİDER: {filtreliGider:N2}  TL   |   FARK: {fark:N2}  TL";
                lblKasaBakiye.Appearance.ForeColor = fark >= 0 ? System.Drawing.Color.DarkGreen : System.Drawing.Color.Crimson;
            }
        }

        // ==================================================
        // 🔥 GRID RENKLERİNİ VE GÖRÜNÜMÜNÜ AYARLAYAN ALGORİTMA
        // ==================================================
        private void GvKasa_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Negative handles are not data rows, so they keep the default style.
            if (e.RowHandle < 0) return;

            // Colouring depends on the text of the description and type, not on the amounts. The
            // synthetic rows are recognised by their fixed descriptions, so changing those strings
            // in ListeyiYenile would drop their highlight.
            string aciklama = (gvKasa.GetRowCellValue(e.RowHandle, "Açıklama")?.ToString() ?? "").ToUpper();
            // ToUpper uses the current culture, and under Turkish rules the type 'Gelir' becomes
            // GELİR and matches the checks below.
            string islemTipi = (gvKasa.GetRowCellValue(e.RowHandle, "İşlem Tipi")?.ToString() ?? "").ToUpper();

            // Devir Satırları
            if (aciklama == "DÖNEM ÖNCESİ BAKİYE" || aciklama == "DÖNEM SONU BAKİYE")
            {
                // HighPriority lets this appearance take precedence over the even-row and
                // focused-row appearances.
                e.Appearance.BackColor = System.Drawing.Color.LightYellow;
                e.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25f, System.Drawing.FontStyle.Bold);
                e.HighPriority = true;
            }
            // Gelir Satırları (Tahsilat / Gelir)
            else if (islemTipi.Contains("TAHSİLAT") || islemTipi.Contains("GELİR") || aciklama.Contains("TAHSİLAT") || aciklama.Contains("GELİR"))
            {
                // Income is tested before expense, so a row whose description contains both GELİR
                // and ÖDEME is coloured green.
                e.Appearance.ForeColor = System.Drawing.Color.Green;
                // The bold font is built from the current row font, so it keeps that font's family
                // and size.
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                e.Appearance.Options.UseFont = true;
                e.HighPriority = true;
            }
            // Gider Satırları (Ödeme / Gider)
            else if (islemTipi.Contains("ÖDEME") || islemTipi.Contains("GİDER") || islemTipi.Contains("ÇIKIŞ") || aciklama.Contains("ÖDEME") || aciklama.Contains("GİDER") || aciklama.Contains("ÇIKIŞ"))
            {
                e.Appearance.ForeColor = System.Drawing.Color.Red;
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                e.Appearance.Options.UseFont = true;
                e.HighPriority = true;
            }
        }

        private void GvKasa_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (e.RowHandle < 0) return;

            // Field names are the SQL aliases set in ListeyiYenile, so renaming an alias there
            // drops its larger font here.
            string cName = e.Column.FieldName;

            // Only the money columns get the larger bold font. Other cells keep the row font.
            if (cName == "Gelir" || cName == "Gider" || cName == "KalanBakiye")
            {
                e.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25f, System.Drawing.FontStyle.Bold);
            }
        }

        // ==========================================================
        // ÜST MENÜ BUTONLARI (EKLE, DÜZENLE, SİL, YAZDIR)
        // ==========================================================
        private void Ekle()
        {
            // The permission check repeats here because this method is reached from the button,
            // the menu and F1, and it shows a warning when access is denied.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.kasaEkle")) return;
            if (_merkezKasaCariId == 0) return;
            // Duzenle opens the same dialog with the same arguments except for the movement ID,
            // which is 0 here.
            using (frmHareketGirDegistirSil frm = new frmHareketGirDegistirSil(_merkezKasaCariId, "Kasa", 0, false))
            {
                // Only an OK result refreshes, so a cancelled dialog leaves the list as it was.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ListeyiYenile();
                }
            }
        }

        private void Duzenle()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.kasaDuzenle")) return;
            // Negative handles are group or special grid rows. Non-positive IDs are the synthetic
            // balance rows, so neither can be edited.
            if (gvKasa.FocusedRowHandle < 0) return;

            object hareketVal = gvKasa.GetRowCellValue(gvKasa.FocusedRowHandle, "HareketID");
            if (hareketVal == null || hareketVal == DBNull.Value) return;

            int kasaHareketId = Convert.ToInt32(hareketVal);
            if (kasaHareketId <= 0) return;

            // Unlike Ekle, there is no check on _merkezKasaCariId here. A row with a positive ID
            // exists only after a load, and a load runs only once the ID is set.
            using (frmHareketGirDegistirSil frm = new frmHareketGirDegistirSil(_merkezKasaCariId, "Kasa", kasaHareketId, false))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ListeyiYenile();
                }
            }
        }

        private void Sil()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.kasaSil")) return;
            // With no focused data row, a warning is shown, while Duzenle in the same case returns
            // silently.
            if (gvKasa.FocusedRowHandle < 0)
            {
                XtraMessageBox.Show("Lütfen silinecek işlemi seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            object hareketVal = gvKasa.GetRowCellValue(gvKasa.FocusedRowHandle, "HareketID");
            if (hareketVal == null || hareketVal == DBNull.Value) return;

            int kasaHareketId = Convert.ToInt32(hareketVal);
            // The synthetic balance rows exist only in memory and are refused with a message.
            if (kasaHareketId <= 0)
            {
                XtraMessageBox.Show("Dönem öncesi veya sonu bakiye satırları silinemez.", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Nothing is deleted unless the user answers Yes.
            if (XtraMessageBox.Show("Seçili kasa işlemini kalıcı olarak silmek istiyor musunuz?", "Kritik Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The description and type are read before deleting, because the refresh afterward
                // replaces the grid data that the log entry needs.
                string eskiAciklama = gvKasa.GetRowCellValue(gvKasa.FocusedRowHandle, "Açıklama")?.ToString() ?? "";
                string eskiTip = gvKasa.GetRowCellValue(gvKasa.FocusedRowHandle, "İşlem Tipi")?.ToString() ?? "";

                using (SqlConnection baglanti = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    baglanti.Open();
                    // Linked stock movements are removed first, on the same connection, before the
                    // movement row itself is deleted.
                    StokDepoServisi.CariHareketStokHareketiniSil(kasaHareketId, baglanti);
                    // The DELETE matches the row by HareketID alone.
                    using (SqlCommand cmd = new SqlCommand("DELETE FROM CariHareketler WHERE HareketID=@id", baglanti))
                    {
                        cmd.Parameters.AddWithValue("@id", kasaHareketId);
                        cmd.ExecuteNonQuery();
                    }
                }

                // The log entry is written only after the connection block completes. An exception
                // during the delete skips both the log entry and the refresh.
                Logger.Kaydet("Kasa Hareketi Silindi", "Kasa Yönetimi", $"Silinen İşlem: {eskiAciklama} ({eskiTip})");
                ListeyiYenile();
            }
        }

        /// <summary>
        /// Both print and export work from gcKasa as it stands, after any filtering and styling
        /// applied in this form.
        /// </summary>
        private void Yazdir()
        {
            // Printing and exporting are skipped when the grid has no rows.
            if (gvKasa.RowCount == 0) return;
            // The title carries today's date, not the period chosen in the date editors.
            GridExportYardimcisi.Yazdir(gcKasa, gvKasa, "Kasa Ekstresi - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy"));
        }

        private void DisaAktar()
        {
            if (gvKasa.RowCount == 0) return;
            // The file name gets today's date in yyyyMMdd form after the fixed prefix.
            GridExportYardimcisi.ExportGrid(gcKasa, $"Kasa_Ekstre_{DateTime.Now:yyyyMMdd}");
        }

        /// <summary>
        /// Disposes the designer container, which holds barManager1 and popupMenu1. The base call
        /// disposes the controls in the form's Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel with the search box, two date editors and four range
        /// buttons, the grid filling the middle, and a bottom panel with the balance label and the
        /// action buttons. BeginInit and EndInit bracket the DevExpress components so their
        /// properties apply together. gvKasa is made read-only through OptionsBehavior.Editable =
        /// false, so changes go only through the dialog and Delete.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.btnTumu = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuYil = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuAy = new DevExpress.XtraEditors.SimpleButton();
            this.btnBugun = new DevExpress.XtraEditors.SimpleButton();
            this.dtpBitis = new DevExpress.XtraEditors.DateEdit();
            this.dtpBaslangic = new DevExpress.XtraEditors.DateEdit();
            this.txtAra = new DevExpress.XtraEditors.SearchControl();
            this.gcKasa = new DevExpress.XtraGrid.GridControl();
            this.gvKasa = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();
            this.btnDisaAktar = new DevExpress.XtraEditors.SimpleButton();
            this.btnYazdir = new DevExpress.XtraEditors.SimpleButton();
            this.btnEkle = new DevExpress.XtraEditors.SimpleButton();
            this.btnSil = new DevExpress.XtraEditors.SimpleButton();
            this.btnDuzenle = new DevExpress.XtraEditors.SimpleButton();
            this.btnYenile = new DevExpress.XtraEditors.SimpleButton();
            this.lblKasaBakiye = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.mnuYenile = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDuzenle = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSil = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEkle = new DevExpress.XtraBars.BarButtonItem();
            this.mnuYazdir = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDisaAktar = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAra.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcKasa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvKasa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnTumu);
            this.pnlTop.Controls.Add(this.btnBuYil);
            this.pnlTop.Controls.Add(this.btnBuAy);
            this.pnlTop.Controls.Add(this.btnBugun);
            this.pnlTop.Controls.Add(this.dtpBitis);
            this.pnlTop.Controls.Add(this.dtpBaslangic);
            this.pnlTop.Controls.Add(this.txtAra);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1200, 60);
            this.pnlTop.TabIndex = 0;
            // 
            // btnTumu
            // 
            this.btnTumu.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnTumu.Appearance.Options.UseFont = true;
            this.btnTumu.Location = new System.Drawing.Point(842, 16);
            this.btnTumu.Name = "btnTumu";
            this.btnTumu.Size = new System.Drawing.Size(80, 28);
            this.btnTumu.TabIndex = 6;
            this.btnTumu.Text = "Tümü";
            // 
            // btnBuYil
            // 
            this.btnBuYil.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBuYil.Appearance.Options.UseFont = true;
            this.btnBuYil.Location = new System.Drawing.Point(756, 16);
            this.btnBuYil.Name = "btnBuYil";
            this.btnBuYil.Size = new System.Drawing.Size(80, 28);
            this.btnBuYil.TabIndex = 5;
            this.btnBuYil.Text = "Bu Yıl";
            // 
            // btnBuAy
            // 
            this.btnBuAy.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBuAy.Appearance.Options.UseFont = true;
            this.btnBuAy.Location = new System.Drawing.Point(670, 16);
            this.btnBuAy.Name = "btnBuAy";
            this.btnBuAy.Size = new System.Drawing.Size(80, 28);
            this.btnBuAy.TabIndex = 4;
            this.btnBuAy.Text = "Bu Ay";
            // 
            // btnBugun
            // 
            this.btnBugun.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBugun.Appearance.Options.UseFont = true;
            this.btnBugun.Location = new System.Drawing.Point(584, 16);
            this.btnBugun.Name = "btnBugun";
            this.btnBugun.Size = new System.Drawing.Size(80, 28);
            this.btnBugun.TabIndex = 3;
            this.btnBugun.Text = "Bugün";
            // 
            // dtpBitis
            // 
            this.dtpBitis.EditValue = null;
            this.dtpBitis.Location = new System.Drawing.Point(448, 17);
            this.dtpBitis.Name = "dtpBitis";
            this.dtpBitis.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.dtpBitis.Properties.Appearance.Options.UseFont = true;
            this.dtpBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpBitis.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpBitis.Size = new System.Drawing.Size(120, 26);
            this.dtpBitis.TabIndex = 2;
            // 
            // dtpBaslangic
            // 
            this.dtpBaslangic.EditValue = null;
            this.dtpBaslangic.Location = new System.Drawing.Point(322, 17);
            this.dtpBaslangic.Name = "dtpBaslangic";
            this.dtpBaslangic.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.dtpBaslangic.Properties.Appearance.Options.UseFont = true;
            this.dtpBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpBaslangic.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpBaslangic.Size = new System.Drawing.Size(120, 26);
            this.dtpBaslangic.TabIndex = 1;
            // 
            // txtAra
            // 
            this.txtAra.Location = new System.Drawing.Point(12, 17);
            this.txtAra.Name = "txtAra";
            this.txtAra.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.txtAra.Properties.Appearance.Options.UseFont = true;
            this.txtAra.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Repository.ClearButton(),
            new DevExpress.XtraEditors.Repository.SearchButton()});
            this.txtAra.Properties.NullValuePrompt = "Açıklama veya tür arayın...";
            this.txtAra.Size = new System.Drawing.Size(294, 26);
            this.txtAra.TabIndex = 0;
            // 
            // gcKasa
            // 
            this.gcKasa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcKasa.Location = new System.Drawing.Point(0, 60);
            this.gcKasa.MainView = this.gvKasa;
            this.gcKasa.Name = "gcKasa";
            this.gcKasa.Size = new System.Drawing.Size(1200, 577);
            this.gcKasa.TabIndex = 1;
            this.gcKasa.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvKasa});
            // 
            // gvKasa
            // 
            this.gvKasa.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.gvKasa.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvKasa.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.gvKasa.Appearance.Row.Options.UseFont = true;
            this.gvKasa.GridControl = this.gcKasa;
            this.gvKasa.Name = "gvKasa";
            this.gvKasa.OptionsBehavior.Editable = false;
            this.gvKasa.OptionsView.EnableAppearanceEvenRow = true;
            this.gvKasa.OptionsView.ShowGroupPanel = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblKasaBakiye);
            this.pnlBottom.Controls.Add(this.btnEkle);
            this.pnlBottom.Controls.Add(this.btnDuzenle);
            this.pnlBottom.Controls.Add(this.btnSil);
            this.pnlBottom.Controls.Add(this.btnYenile);
            this.pnlBottom.Controls.Add(this.btnYazdir);
            this.pnlBottom.Controls.Add(this.btnDisaAktar);
            this.pnlBottom.Controls.Add(this.btnKapat);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 637);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1200, 43);
            this.pnlBottom.TabIndex = 2;
            // 
            // lblKasaBakiye
            // 
            this.lblKasaBakiye.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblKasaBakiye.Appearance.ForeColor = System.Drawing.Color.MediumSeaGreen;
            this.lblKasaBakiye.Appearance.Options.UseFont = true;
            this.lblKasaBakiye.Appearance.Options.UseForeColor = true;
            this.lblKasaBakiye.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblKasaBakiye.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblKasaBakiye.Location = new System.Drawing.Point(2, 2);
            this.lblKasaBakiye.Name = "lblKasaBakiye";
            this.lblKasaBakiye.Padding = new System.Windows.Forms.Padding(12, 0, 10, 0);
            this.lblKasaBakiye.Size = new System.Drawing.Size(230, 39);
            this.lblKasaBakiye.TabIndex = 0;
            this.lblKasaBakiye.Text = "NET KASA: 0,00  TL";
            // 
            // btnEkle
            // 
            this.btnEkle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnEkle.Appearance.Options.UseFont = true;
            this.btnEkle.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnEkle.Location = new System.Drawing.Point(232, 2);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new System.Drawing.Size(140, 39);
            this.btnEkle.TabIndex = 1;
            this.btnEkle.Text = "+ Hareket Gir";
            // 
            // btnDuzenle
            // 
            this.btnDuzenle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnDuzenle.Appearance.Options.UseFont = true;
            this.btnDuzenle.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDuzenle.Location = new System.Drawing.Point(372, 2);
            this.btnDuzenle.Name = "btnDuzenle";
            this.btnDuzenle.Size = new System.Drawing.Size(90, 39);
            this.btnDuzenle.TabIndex = 2;
            this.btnDuzenle.Text = "Düzenle";
            // 
            // btnSil
            // 
            this.btnSil.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnSil.Appearance.Options.UseFont = true;
            this.btnSil.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSil.Location = new System.Drawing.Point(462, 2);
            this.btnSil.Name = "btnSil";
            this.btnSil.Size = new System.Drawing.Size(90, 39);
            this.btnSil.TabIndex = 3;
            this.btnSil.Text = "Sil";
            // 
            // btnYenile
            // 
            this.btnYenile.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnYenile.Appearance.Options.UseFont = true;
            this.btnYenile.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnYenile.Location = new System.Drawing.Point(552, 2);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new System.Drawing.Size(90, 39);
            this.btnYenile.TabIndex = 4;
            this.btnYenile.Text = "Yenile";
            // 
            // btnYazdir
            // 
            this.btnYazdir.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnYazdir.Appearance.Options.UseFont = true;
            this.btnYazdir.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnYazdir.Location = new System.Drawing.Point(642, 2);
            this.btnYazdir.Name = "btnYazdir";
            this.btnYazdir.Size = new System.Drawing.Size(100, 39);
            this.btnYazdir.TabIndex = 5;
            this.btnYazdir.Text = "Yazdır";
            // 
            // btnDisaAktar
            // 
            this.btnDisaAktar.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnDisaAktar.Appearance.Options.UseFont = true;
            this.btnDisaAktar.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDisaAktar.Location = new System.Drawing.Point(742, 2);
            this.btnDisaAktar.Name = "btnDisaAktar";
            this.btnDisaAktar.Size = new System.Drawing.Size(110, 39);
            this.btnDisaAktar.TabIndex = 6;
            this.btnDisaAktar.Text = "Dışa Aktar";
            // 
            // btnKapat
            // 
            this.btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnKapat.Appearance.Options.UseFont = true;
            this.btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnKapat.Location = new System.Drawing.Point(1098, 2);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(100, 39);
            this.btnKapat.TabIndex = 7;
            this.btnKapat.Text = "Kapat [ESC]";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuYenile,
            this.mnuDuzenle,
            this.mnuSil,
            this.mnuEkle,
            this.mnuYazdir,
            this.mnuDisaAktar});
            this.barManager1.MaxItemId = 6;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1200, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 680);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1200, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 680);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1200, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 680);
            // 
            // mnuYenile
            // 
            this.mnuYenile.Caption = "Yenile";
            this.mnuYenile.Id = 0;
            this.mnuYenile.Name = "mnuYenile";
            // 
            // mnuDuzenle
            // 
            this.mnuDuzenle.Caption = "Düzenle";
            this.mnuDuzenle.Id = 1;
            this.mnuDuzenle.Name = "mnuDuzenle";
            // 
            // mnuSil
            // 
            this.mnuSil.Caption = "Sil";
            this.mnuSil.Id = 2;
            this.mnuSil.Name = "mnuSil";
            // 
            // mnuEkle
            // 
            this.mnuEkle.Caption = "+ Hareket Gir";
            this.mnuEkle.Id = 3;
            this.mnuEkle.Name = "mnuEkle";
            // 
            // mnuYazdir
            // 
            this.mnuYazdir.Caption = "Yazdır";
            this.mnuYazdir.Id = 4;
            this.mnuYazdir.Name = "mnuYazdir";
            // 
            // mnuDisaAktar
            // 
            this.mnuDisaAktar.Caption = "Dışa Aktar";
            this.mnuDisaAktar.Id = 5;
            this.mnuDisaAktar.Name = "mnuDisaAktar";
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuYenile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDuzenle),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSil),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEkle, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuYazdir, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDisaAktar)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // frmKasaYonetimi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 680);
            this.Controls.Add(this.gcKasa);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmKasaYonetimi";
            this.Text = "Kasa Yönetimi";
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtpBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBaslangic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAra.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcKasa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvKasa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

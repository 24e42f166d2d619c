/*
 * Shows a dialog that lists vouchers from the Fisler table and lets the user pick one, filtered by
 * a date range, a customer, description text and an optional voucher-type filter given to the
 * constructor. The constructor stores the trimmed filter, and may disable the customer lookup.
 * Load restores saved window and grid layouts, fills the customer lookup, builds the context menu
 * and runs the first query. Filtrele builds the query each time, taking its type condition from
 * FisTuruFiltreKosuluOlustur. Choosing a row stores its ID and number and closes the dialog with
 * OK. FormClosing saves the layouts under the same keys that Load read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace LORBETOR._4
{
    /// <summary>
    /// Callers should read SecilenFisID and SecilenFisNo only after ShowDialog returns OK; if no
    /// row was chosen they keep their initial values of 0 and an empty string.
    /// </summary>
    public class frmFislerListesi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the trimmed filter, or an empty string. The constructor reads it to set the title
        /// and the lookup state, and every Filtrele call reads it, so it is fixed for the life of
        /// the form.
        /// </summary>
        private readonly string _fisTuruFiltresi = "";
        public string SecilenFisNo { get; private set; } = "";

        private IContainer components;
        private PanelControl pnlUst;
        private LabelControl lblCari;
        private LabelControl lblTarih;
        private LabelControl lblAyrac;
        private LabelControl lblAciklama;
        private SearchLookUpEdit sluCari;
        private DateEdit deBaslangic;
        private DateEdit deBitis;
        private TextEdit txtAciklama;
        private SimpleButton btnGoster;

        private DevExpress.XtraGrid.GridControl gcFisler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvFisler;

        public int SecilenFisID { get; private set; }

        /// <summary>
        /// Opens the list with no type filter: all types except the excluded ones, with the
        /// customer lookup enabled.
        /// </summary>
        public frmFislerListesi() : this("") { }

        public frmFislerListesi(string fisTuruFiltresi)
        {
            // A null filter becomes an empty string, so later code only needs the
            // IsNullOrWhiteSpace test and never has to check for null.
            _fisTuruFiltresi = fisTuruFiltresi?.Trim() ?? "";
            InitializeComponent();

            if (!string.IsNullOrWhiteSpace(_fisTuruFiltresi))
            {
                // For example, the filter "Satış Faturası" gives the title "Fişler Listesi - Satış
                // Faturası".
                this.Text = "Fişler Listesi - " + _fisTuruFiltresi;
                
                // Transfer ve sayım fişlerinde Firma/Cari filtre alanını deaktif et
                if (_fisTuruFiltresi.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0 || 
                    _fisTuruFiltresi.IndexOf("Sayım", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    sluCari.Enabled = false;
                }
            }
        }

        private static string FisTuruFiltreKosuluOlustur(string filtre, out bool parametreliEslesme)
        {
            parametreliEslesme = false;
            if (string.IsNullOrWhiteSpace(filtre)) return "";
            string f = filtre.Trim();

            // Order matters: these broad types are tested first, so a filter containing both
            // "Sayım" and "Satış" matches by Sayım and never reaches the sales checks.
            if (f.IndexOf("Sayım", StringComparison.OrdinalIgnoreCase) >= 0) return " AND f.FisTuru LIKE N'%Sayım%'";
            if (f.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0) return " AND f.FisTuru LIKE N'%Transfer%'";
            if (f.IndexOf("Hızlı Satış", StringComparison.OrdinalIgnoreCase) >= 0) return " AND f.FisTuru LIKE N'%Hızlı Satış%'";
            if (f.IndexOf("Teklif", StringComparison.OrdinalIgnoreCase) >= 0) return " AND f.FisTuru LIKE N'%Teklif%'";
            if (f.IndexOf("Saha", StringComparison.OrdinalIgnoreCase) >= 0) return " AND f.FisTuru LIKE N'%Saha%'";

            // Worked case: "Satış İade Faturası" contains none of the broad words above, so it
            // reaches these flags with satis, iade and fatura all true and returns the Satış İade
            // Fatura/Faturası pair.
            bool alis = f.IndexOf("Alış", StringComparison.OrdinalIgnoreCase) >= 0;
            bool satis = f.IndexOf("Satış", StringComparison.OrdinalIgnoreCase) >= 0;
            // Both dotted and undotted spellings are tested because OrdinalIgnoreCase does not
            // fold "İ" to "I", so "Iade" would not match "İade".
            bool iade = f.IndexOf("İade", StringComparison.OrdinalIgnoreCase) >= 0 || f.IndexOf("Iade", StringComparison.OrdinalIgnoreCase) >= 0;
            bool irsaliye = f.IndexOf("İrsaliye", StringComparison.OrdinalIgnoreCase) >= 0 || f.IndexOf("Irsaliye", StringComparison.OrdinalIgnoreCase) >= 0;
            bool fatura = f.IndexOf("Fatura", StringComparison.OrdinalIgnoreCase) >= 0;

            // Each type is matched under both its short and its suffixed name, e.g. "Satış Fatura"
            // and "Satış Faturası", so either stored form is listed.
            if (satis && !iade && fatura) return " AND f.FisTuru IN (N'Satış Fatura', N'Satış Faturası')";
            if (satis && iade && fatura) return " AND f.FisTuru IN (N'Satış İade Fatura', N'Satış İade Faturası')";
            if (alis && !iade && fatura) return " AND f.FisTuru IN (N'Alış Fatura', N'Alış Faturası')";
            if (alis && iade && fatura) return " AND f.FisTuru IN (N'Alış İade Fatura', N'Alış İade Faturası')";

            if (satis && !iade && irsaliye) return " AND f.FisTuru IN (N'Satış İrsaliye', N'Satış İrsaliyesi')";
            if (satis && iade && irsaliye) return " AND f.FisTuru IN (N'Satış İade İrsaliye', N'Satış İade İrsaliyesi')";
            if (alis && !iade && irsaliye) return " AND f.FisTuru IN (N'Alış İrsaliye', N'Alış İrsaliyesi')";
            if (alis && iade && irsaliye) return " AND f.FisTuru IN (N'Alış İade İrsaliye', N'Alış İade İrsaliyesi')";

            // Any filter not matched above is compared for exact equality with the voucher type,
            // passed as a parameter rather than concatenated.
            parametreliEslesme = true;
            return " AND f.FisTuru = @ftur";
        }

        private void FrmFislerListesi_Load(object sender, EventArgs e)
        {
            // Restores the saved size and position before any data is loaded.
            GridLayoutHelper.RestoreFormBounds(this, null);
            deBaslangic.DateTime = new DateTime(DateTime.Now.Year, 1, 1);
            deBitis.DateTime = DateTime.Now;

            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                // Aktif carileri çekip lookup'a yüklüyoruz
                SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM Cariler WHERE AktifMi = 1", conn);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                // A "Tümü" row with CariID 0 is put first; Filtrele treats any value not above 0
                // as no customer filter.
                DataRow allRow = dt.NewRow();
                // Only CariID and AdSoyad are set on the extra row; every other column taken from
                // Cariler stays DBNull.
                allRow["CariID"] = 0;
                allRow["AdSoyad"] = "Tümü";
                dt.Rows.InsertAt(allRow, 0);
                sluCari.Properties.DataSource = dt;
                sluCari.Properties.DisplayMember = "AdSoyad";
                sluCari.Properties.ValueMember = "CariID";
                // Selects the "Tümü" row, so the first Filtrele call adds no customer condition.
                sluCari.EditValue = 0;

                // SearchLookUpEdit sütunlarını gizleyip sadece CariTipi ve AdSoyad gösteriyoruz
                if (sluCari.Properties.View.Columns.Count == 0)
                {
                    // Columns are generated and hidden only when the view has none yet; a view
                    // that already has columns keeps them as they are.
                    sluCari.Properties.PopulateViewColumns();
                    foreach (DevExpress.XtraGrid.Columns.GridColumn col in sluCari.Properties.View.Columns)
                    {
                        if (col.FieldName != "CariTipi" && col.FieldName != "AdSoyad")
                            col.Visible = false;
                    }
                }
            }

            // Saved layouts are restored after the lookup columns exist, otherwise the view would
            // have no columns to apply them to.
            GridLayoutHelper.RestoreLayout(gvFisler, this.Name, "gvFisler");
            if (sluCari.Properties.View != null)
            {
                GridLayoutHelper.RestoreLayout(sluCari.Properties.View, this.Name, "sluCariView");
            }

            #region Sağ Tık Menüsü
            DevExpress.Utils.Menu.DXPopupMenu rightClickMenu = new DevExpress.Utils.Menu.DXPopupMenu();
            
            DevExpress.Utils.Menu.DXMenuItem menuYenile = new DevExpress.Utils.Menu.DXMenuItem("Yenile (F5)", (s, ev) => { Filtrele(); });
            MenuIconHelper.SetIcon(menuYenile, "refresh");
            rightClickMenu.Items.Add(menuYenile);

            // Sends null arguments, which GvFisler_DoubleClick ignores; it uses only the focused
            // row.
            DevExpress.Utils.Menu.DXMenuItem menuSec = new DevExpress.Utils.Menu.DXMenuItem("Seç / Fişi Aç", (s, ev) => { GvFisler_DoubleClick(null, null); });
            MenuIconHelper.SetIcon(menuSec, "edit");
            rightClickMenu.Items.Add(menuSec);

            DevExpress.Utils.Menu.DXMenuItem menuFisYazdir = new DevExpress.Utils.Menu.DXMenuItem("Fişi Yazdır / Önizle", (s, ev) =>
            {
                // Printing needs a focused data row with a numeric FisID. The voucher's type is
                // passed to the template dialog, and printing runs only if that dialog returns OK
                // with a non-empty template name.
                int rowHandle = gvFisler.FocusedRowHandle;
                if (rowHandle >= 0)
                {
                    object val = gvFisler.GetRowCellValue(rowHandle, "FisID");
                    if (val != null && int.TryParse(val.ToString(), out int fId))
                    {
                        string ftur = gvFisler.GetRowCellValue(rowHandle, "FisTuru")?.ToString() ?? "";
                        using (frmFisTasarimlari sablonForm = new frmFisTasarimlari(true, ftur))
                        {
                            if (sablonForm.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(sablonForm.SecilenSablon))
                            {
                                RaporYardimcisi.FisYazdir(fId, sablonForm.SecilenSablon, this);
                            }
                        }
                    }
                }
            });
            MenuIconHelper.SetIcon(menuFisYazdir, "preview");
            rightClickMenu.Items.Add(menuFisYazdir);

            // The print title adds today's date in dd.MM.yyyy form, so each printout shows the day
            // it was made.
            DevExpress.Utils.Menu.DXMenuItem menuYazdir = new DevExpress.Utils.Menu.DXMenuItem("Listeyi Yazdır", (s, ev) => { GridExportYardimcisi.Yazdir(gcFisler, gvFisler, "Fişler Listesi - " + DateTime.Now.ToString("dd.MM.yyyy")); }) { BeginGroup = true };
            MenuIconHelper.SetIcon(menuYazdir, "print");
            rightClickMenu.Items.Add(menuYazdir);

            // The export file name ends with a yyyyMMdd stamp, so exports made on different days
            // get different names.
            DevExpress.Utils.Menu.DXMenuItem menuExcel = new DevExpress.Utils.Menu.DXMenuItem("Dışa Aktar", (s, ev) => { GridExportYardimcisi.ExportGrid(gcFisler, $"FislerListesi_{DateTime.Now:yyyyMMdd}"); });
            MenuIconHelper.SetIcon(menuExcel, "export");
            rightClickMenu.Items.Add(menuExcel);

            DevExpress.Utils.Menu.DXMenuItem menuKaydet = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, ev) =>
            {
                GridLayoutHelper.SaveLayout(gvFisler, this.Name, "gvFisler");
                XtraMessageBox.Show("Fişler listesi sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }) { BeginGroup = true };
            MenuIconHelper.SetIcon(menuKaydet, "save");

            DevExpress.Utils.Menu.DXMenuItem menuSifirla = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, ev) =>
            {
                GridLayoutHelper.ResetLayout(gvFisler, this.Name, "gvFisler");
                XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
            MenuIconHelper.SetIcon(menuSifirla, "reset");

            // Save and reset are added last; BeginGroup on the save item draws a separator between
            // them and the print and export items above.
            rightClickMenu.Items.Add(menuKaydet);
            rightClickMenu.Items.Add(menuSifirla);

            // Column-header menus get save and reset items added; a right-click on rows or empty
            // space replaces the built-in menu with the form's own menu.
            gvFisler.PopupMenuShowing += (s, ev) =>
            {
                if (ev.MenuType == GridMenuType.Column && ev.Menu != null)
                {
                    // These save and reset items do the same work as the form menu's items, under
                    // the same "gvFisler" key, so a layout saved from either menu is the same
                    // layout.
                    DevExpress.Utils.Menu.DXMenuItem saveItem = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) => {
                        GridLayoutHelper.SaveLayout(gvFisler, this.Name, "gvFisler");
                        XtraMessageBox.Show("Fişler listesi sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(saveItem, "save");

                    DevExpress.Utils.Menu.DXMenuItem resetItem = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) => {
                        GridLayoutHelper.ResetLayout(gvFisler, this.Name, "gvFisler");
                        XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(resetItem, "reset");

                    ev.Menu.Items.Add(saveItem);
                    ev.Menu.Items.Add(resetItem);
                }
                else if (ev.HitInfo.InRow || ev.HitInfo.InRowCell || !ev.HitInfo.InColumn)
                {
                    // Setting Allow to false suppresses the grid's built-in menu, so only the
                    // form's menu appears, at the click point relative to gcFisler.
                    ev.Allow = false;
                    MenuIconHelper.ShowMenu(rightClickMenu, UserLookAndFeel.Default, null, gcFisler, ev.Point);
                }
            };
            #endregion

            // Runs last so the first query uses the default dates set above: 1 January of this
            // year through today.
            Filtrele();
        }

        private void FrmFislerListesi_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The keys here (the form Name plus "gvFisler" or "sluCariView") must match the ones
            // used in Load and in the lookup popup handlers, or the saved layouts will not be
            // found next time.
            GridLayoutHelper.SaveLayout(gvFisler, this.Name, "gvFisler", kapanis: true);
            if (sluCari.Properties.View != null)
            {
                GridLayoutHelper.SaveLayout(sluCari.Properties.View, this.Name, "sluCariView");
            }
            GridLayoutHelper.SaveFormBounds(this, null);
        }

        private void BtnGoster_Click(object sender, EventArgs e) => Filtrele();

        /// <summary>
        /// Rebuilds the query from the current filters and rebinds the grid; every user value goes
        /// in as a parameter.
        /// </summary>
        private void Filtrele()
        {
            // Each query uses a new connection. The adapter's Fill opens and closes it, so no
            // connection stays open between queries.
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                // Vouchers with no customer show the warehouse name for counts and transfers, with
                // a fixed text when the warehouse is also missing. Types containing "Teslim" or
                // "İptal"/"Iptal" are never listed.
                string sql = @"SELECT f.FisID, f.FisNo, f.FisTuru, 
                                      COALESCE(c.AdSoyad, 
                                          CASE 
                                              WHEN f.FisTuru LIKE N'%Sayım%' THEN ISNULL(d.DepoAdi + N' (Sayım Fişi)', N'Depo Sayım Fişi')
                                              WHEN f.FisTuru LIKE N'%Transfer%' THEN ISNULL(d.DepoAdi + N' (Depo Transferi)', N'Depo Transferi')
                                              ELSE N'' 
                                          END) AS FirmaCariAdi, 
                                      f.Tarih, f.GenelToplam, f.Aciklama 
                               FROM Fisler f 
                               LEFT JOIN Cariler c ON f.CariID = c.CariID
                               LEFT JOIN Depolar d ON f.DepoID = d.DepoID
                               WHERE f.Tarih >= @bas AND f.Tarih <= @bit 
                                 AND f.FisTuru NOT LIKE '%Teslim%' 
                                 AND f.FisTuru NOT LIKE '%İptal%'
                                 AND f.FisTuru NOT LIKE '%Iptal%'";

                // Fiş türü filtresi yoksa bekleyen ve harici teklifleri gizle
                bool parametreliEslesme = false;
                // A type filter replaces the default exclusion of pending and external offers, so
                // a filter containing "Teklif" can list them.
                if (!string.IsNullOrWhiteSpace(_fisTuruFiltresi))
                {
                    sql += FisTuruFiltreKosuluOlustur(_fisTuruFiltresi, out parametreliEslesme);
                }
                else
                {
                    sql += " AND f.FisTuru NOT IN (N'Bekleyen Teklif', N'Harici Teklif')";
                }

                // The customer filter is skipped while the lookup is disabled, so for transfers
                // and counts a selection made earlier has no effect. This same test is repeated
                // below for the parameter and the two must stay in step.
                if (sluCari.Enabled && sluCari.EditValue != null && Convert.ToInt32(sluCari.EditValue) > 0)
                {
                    sql += " AND f.CariID = @cid";
                }
                if (!string.IsNullOrWhiteSpace(txtAciklama.Text))
                {
                    sql += " AND f.Aciklama LIKE @ack";
                }
                // FisID is the tie-breaker so vouchers on the same date keep a stable order.
                sql += " ORDER BY f.Tarih DESC, f.FisID DESC";

                SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
                // Only the date part of the start editor is used, so the range always begins at
                // midnight of the start day.
                adapter.SelectCommand.Parameters.AddWithValue("@bas", deBaslangic.DateTime.Date);
                // Covers the whole end day: a 31.03 end date becomes 31.03 23:59:59. Times later
                // than that within the last second are left out.
                adapter.SelectCommand.Parameters.AddWithValue("@bit", deBitis.DateTime.Date.AddDays(1).AddSeconds(-1));
                
                if (parametreliEslesme)
                {
                    // The trimmed filter is bound unchanged, so in this case the voucher type must
                    // equal the filter text exactly.
                    adapter.SelectCommand.Parameters.AddWithValue("@ftur", _fisTuruFiltresi);
                }

                if (sluCari.Enabled && sluCari.EditValue != null && Convert.ToInt32(sluCari.EditValue) > 0)
                {
                    // EditValue is converted a second time here. The value 0 from the "Tümü" row
                    // fails the > 0 test, so the condition and its parameter are both skipped.
                    adapter.SelectCommand.Parameters.AddWithValue("@cid", Convert.ToInt32(sluCari.EditValue));
                }
                if (!string.IsNullOrWhiteSpace(txtAciklama.Text))
                {
                    // Text is wrapped as %text% for a contains match; % or _ typed by the user
                    // still act as wildcards.
                    adapter.SelectCommand.Parameters.AddWithValue("@ack", $"%{txtAciklama.Text}%");
                }

                DataTable dt = new DataTable();
                adapter.Fill(dt);
                // Binding a new DataTable replaces the old rows in one step; the columns are
                // rebuilt from its schema.
                gcFisler.DataSource = dt;

                // Run after each rebind because the grid columns are generated from the new
                // DataTable.
                if (gvFisler.Columns["FisID"] != null) gvFisler.Columns["FisID"].Visible = false;
                if (gvFisler.Columns["GenelToplam"] != null)
                {
                    gvFisler.Columns["GenelToplam"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    // N2 shows two decimal places with group separators in the current culture, so
                    // 1234.5 is shown as 1,234.50 under an English culture.
                    gvFisler.Columns["GenelToplam"].DisplayFormat.FormatString = "N2";
                }
            }
        }

        /// <summary>
        /// Also called from the context menu with null arguments, so it must not use sender or e.
        /// Nothing happens when no data row is focused.
        /// </summary>
        private void GvFisler_DoubleClick(object sender, EventArgs e)
        {
            // Negative handles belong to group rows or to no focus at all, so only a real data row
            // is returned.
            if (gvFisler.FocusedRowHandle >= 0)
            {
                // Both properties are set before DialogResult, so a caller that reads them after
                // ShowDialog returns OK gets the chosen row's values.
                SecilenFisID = Convert.ToInt32(gvFisler.GetRowCellValue(gvFisler.FocusedRowHandle, "FisID"));
                SecilenFisNo = gvFisler.GetRowCellValue(gvFisler.FocusedRowHandle, "FisNo").ToString();
                // The form is closed explicitly after DialogResult is set, because this is a
                // handler and not a dialog button.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when it exists and disposal came from Dispose
            // rather than the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls in code between BeginInit/EndInit pairs. Name is set here before
        /// Load uses this.Name as the layout key. gcFisler is added before pnlUst, so the
        /// top-docked panel takes its strip first and the grid fills the space below it. The
        /// lookup's popup handlers restore and save its layout each time it opens and closes, in
        /// addition to the calls in Load and FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            pnlUst = new PanelControl();
            lblCari = new LabelControl();
            sluCari = new SearchLookUpEdit();
            lblTarih = new LabelControl();
            deBaslangic = new DateEdit();
            lblAyrac = new LabelControl();
            deBitis = new DateEdit();
            lblAciklama = new LabelControl();
            txtAciklama = new TextEdit();
            btnGoster = new SimpleButton();
            gcFisler = new DevExpress.XtraGrid.GridControl();
            gvFisler = new DevExpress.XtraGrid.Views.Grid.GridView();

            ((System.ComponentModel.ISupportInitialize)pnlUst).BeginInit(); pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)sluCari.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deBaslangic.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deBaslangic.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deBitis.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deBitis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtAciklama.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcFisler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvFisler).BeginInit();
            SuspendLayout();

            pnlUst.Dock = DockStyle.Top; pnlUst.Height = 100;
            pnlUst.Controls.Add(lblCari);
            pnlUst.Controls.Add(sluCari);
            pnlUst.Controls.Add(lblTarih);
            pnlUst.Controls.Add(deBaslangic);
            pnlUst.Controls.Add(lblAyrac);
            pnlUst.Controls.Add(deBitis);
            pnlUst.Controls.Add(lblAciklama);
            pnlUst.Controls.Add(txtAciklama);
            pnlUst.Controls.Add(btnGoster);

            lblCari.Text = "Firma/Cari:";
            Name = "frmFislerListesi";
            lblCari.Location = new System.Drawing.Point(20, 20);
            sluCari.Location = new System.Drawing.Point(100, 18);
            sluCari.Width = 200;

            sluCari.Popup += (s, e) => {
                if (sluCari.Properties.View != null) GridLayoutHelper.RestoreLayout(sluCari.Properties.View, this.Name, "sluCariView");
            };
            sluCari.Closed += (s, e) => {
                if (sluCari.Properties.View != null) GridLayoutHelper.SaveLayout(sluCari.Properties.View, this.Name, "sluCariView");
            };

            lblTarih.Text = "Tarih Aralığı:";
            lblTarih.Location = new System.Drawing.Point(320, 20);
            deBaslangic.Location = new System.Drawing.Point(400, 18);
            deBaslangic.Width = 100;
            lblAyrac.Text = "/";
            lblAyrac.Location = new System.Drawing.Point(505, 20);
            deBitis.Location = new System.Drawing.Point(520, 18);
            deBitis.Width = 100;

            lblAciklama.Text = "Açıklama:";
            lblAciklama.Location = new System.Drawing.Point(20, 60);
            txtAciklama.Location = new System.Drawing.Point(100, 58);
            txtAciklama.Width = 520;

            btnGoster.Text = "Göster";
            btnGoster.Location = new System.Drawing.Point(630, 56);
            btnGoster.Size = new System.Drawing.Size(100, 25);
            btnGoster.Click += BtnGoster_Click;

            gcFisler.Dock = DockStyle.Fill;
            gcFisler.MainView = gvFisler;
            gvFisler.GridControl = gcFisler;
            gvFisler.OptionsBehavior.Editable = false;
            gvFisler.OptionsView.ShowGroupPanel = false;
            gvFisler.DoubleClick += GvFisler_DoubleClick;

            ClientSize = new System.Drawing.Size(800, 500);
            Controls.Add(gcFisler);
            Controls.Add(pnlUst);
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Fişler Listesi";
            Load += FrmFislerListesi_Load;
            FormClosing += FrmFislerListesi_FormClosing;

            ((System.ComponentModel.ISupportInitialize)pnlUst).EndInit(); pnlUst.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)sluCari.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deBaslangic.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deBaslangic.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deBitis.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deBitis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtAciklama.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcFisler).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvFisler).EndInit();
            ResumeLayout(false);
        }
    }
}

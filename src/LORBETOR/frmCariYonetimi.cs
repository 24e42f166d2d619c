/*
 * Runs the account screen, which has two views: a searchable, type-filtered list of accounts and a
 * statement of one account's movements over a date range. The list's focused row, search Enter,
 * the Enter key, a double-click, CariSec and the assistant entry points all set seciliCariID. They
 * then switch views through EkstreEkraninaGec and fill the statement with EkstreyiDoldur, in that
 * order. Action buttons and the F1–F6 keys check a permission, and some also a license feature,
 * before opening a modal dialog. When a dialog returns OK, they call TumSistemiYenile and then
 * EkstreyiDoldur, usually with the saved movement's ID so the cursor can land on it. Grid values
 * are read through GetUnderlyingValue, which falls back from the view cell to the bound DataRow.
 * On closing, filters and search text are cleared before the grid layouts are saved.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using Krypton.Toolkit;
using Microsoft.Data.Sqlite;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;

namespace LORBETOR._4
{
    public partial class frmCariYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// BtnGeri_Click reads this flag to decide whether focus goes back to the search box or to
        /// the account grid.
        /// </summary>
        private bool _enteredFromSearch = false;
        /// <summary>
        /// Read once in the constructor, so it reflects the session's rights at the moment the form
        /// is built.
        /// </summary>
        private bool isAdmin = false;
        private bool _isRefreshing = false;
        private const string SplitterPosKey = "CariYonetimiSplitterPos";
        private System.Windows.Forms.TableLayoutPanel _tlpAltOzet;
        private DevExpress.XtraEditors.LabelControl _lblAltMusteriOzet;
        private DevExpress.XtraEditors.LabelControl _lblAltTedarikciOzet;
        private DevExpress.XtraEditors.LabelControl _lblAltGenelOzet;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _emptyTextEdit;
        private static bool _islemNotuColumnEnsured = false;
        /// <summary>
        /// The account every action works on; -1 means none is selected.
        /// </summary>
        private int seciliCariID = -1;

        /// <summary>
        /// Opens in the list view. No database work here: AnaForm.OpenFormInTab builds a new
        /// instance even when one is already open, and OnLoad fills the lists.
        /// </summary>
        public frmCariYonetimi()
        {
            InitializeComponent();
            isAdmin = KullaniciSession.YetkiVarMi("Admin");
            // Ekstre varsayılan olarak tüm geçmişi bugünün sonuna kadar kapsar.
            dtBaslangic.DateTime = new DateTime(2000, 1, 1);
            // Today plus one day minus one tick is today at 23:59:59.9999999, so a movement
            // stamped at any time today still falls inside the range.
            dtBitis.DateTime = DateTime.Today.AddDays(1).AddTicks(-1);
            splitContainerControlRight.PanelVisibility = SplitPanelVisibility.Panel1;
            // Must run after InitializeComponent because it sets properties on designer controls.
            // It starts the form in the list view with the statement grid hidden.
            EkranModu(false);
            // Each call adds another copy of every handler, so the wiring runs exactly once, here.
            WireUpEvents();
            InitializeDevExpressMenus();
            gvCariler.FocusedRowChanged += GvCariler_FocusedRowChanged;
            gvCariler.CustomRowFilter += GvCariler_CustomRowFilter;
            gvCariler.CustomDrawCell += GvCariler_CustomDrawCell;
            // Acts only when the mouse is over a row or cell, not a header or empty space. It then
            // routes through the Enter handler, so a double-click and Enter open the statement the
            // same way.
            gvCariler.DoubleClick += (s, e) => { var hit = gvCariler.CalcHitInfo(gcCariler.PointToClient(Cursor.Position)); if (hit.InRow || hit.InRowCell) GvCariler_KeyDown(s, new KeyEventArgs(Keys.Enter)); };
            gvHatirlatmalar.CustomDrawCell += GvHatirlatmalar_CustomDrawCell;
            gvHareketler.RowStyle += GvHareketler_RowStyle;
            gvHareketler.DoubleClick += GvHareketler_DoubleClick;
        }

        /// <summary>
        /// Copies the focused account row's CariID into seciliCariID, but only while the list grid
        /// is visible and a data row is focused. In the statement view it leaves the ID alone, so
        /// the action keys target the account whose statement is open. A null or DBNull cell also
        /// keeps the previous ID.
        /// </summary>
        private void SenkronizeSeciliCariID()
        {
            if (gcCariler == null || !gcCariler.Visible) return;
            if (gvCariler == null || gvCariler.FocusedRowHandle < 0) return;
            object val = GetUnderlyingValue(gvCariler, gvCariler.FocusedRowHandle, "CariID");
            if (val != null && val != DBNull.Value)
            {
                seciliCariID = Convert.ToInt32(val);
            }
        }

        /// <summary>
        /// Resolves a cell in a fixed order: the view's value, then the DataRow column with the
        /// exact name, then a column whose name matches ignoring case. For a field name containing
        /// Müşteri, Musteri or Ad, it last tries the first column whose name contains Müşteri, Ad
        /// or Unvan. Example: asking for "Müşteri Adı" on a table that only has "Unvan" returns the
        /// Unvan value. It returns null for a negative handle, when nothing matches, or when any
        /// step throws.
        /// </summary>
        private object GetUnderlyingValue(DevExpress.XtraGrid.Views.Grid.GridView view, int rowHandle, string fieldName)
        {
            if (view == null || rowHandle < 0) return null;
            try
            {
                object val = view.GetRowCellValue(rowHandle, fieldName);
                if (val != null && val != DBNull.Value) return val;

                DataRow row = view.GetDataRow(rowHandle);
                if (row != null && row.Table != null)
                {
                    if (row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value) return row[fieldName];

                    foreach (DataColumn col in row.Table.Columns)
                    {
                        if (col.ColumnName.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            if (row[col] != DBNull.Value) return row[col];
                        }
                    }

                    // These substring checks are case-sensitive, unlike the column-name match just
                    // above.
                    if (fieldName.Contains("Müşteri") || fieldName.Contains("Musteri") || fieldName.Contains("Ad"))
                    {
                        foreach (DataColumn col in row.Table.Columns)
                        {
                            if (col.ColumnName.Contains("Müşteri") || col.ColumnName.Contains("Ad") || col.ColumnName.Contains("Unvan"))
                            {
                                if (row[col] != DBNull.Value) return row[col];
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Every control is null-checked, so the wiring skips any control the designer did not
        /// create. Each button's Enabled state mirrors a permission at wiring time, and most click
        /// handlers check the permission again through UyariGosterIfYok before acting.
        /// </summary>
        private void WireUpEvents()
        {
            if (gcCariler != null) gcCariler.MouseWheel += GridControl_MouseWheel;
            if (gcHareketler != null) gcHareketler.MouseWheel += GridControl_MouseWheel;

            if (gvCariler != null) gvCariler.KeyDown += GvCariler_KeyDown;
            if (gvHareketler != null) gvHareketler.KeyDown += GvHareketler_KeyDown;
            
            if (btnYeniCariEkle2 != null) 
            {
                btnYeniCariEkle2.Enabled = KullaniciSession.YetkiVarMi("ofis.cariEkle");
                btnYeniCariEkle2.Click += (s, ev) => {
                    if (!YetkiSistemi.UyariGosterIfYok("ofis.cariEkle")) return;
                    // An ID of 0 opens the dialog for a new account. Only an OK result triggers
                    // the refresh.
                    using (var f = new frmCariEkleDuzenle(0)) { if (f.ShowDialog() == DialogResult.OK) TumSistemiYenile(); }
                };
            }

            if (btnTahsilatAl2 != null) 
            {
                btnTahsilatAl2.Enabled = KullaniciSession.YetkiVarMi("ofis.cariHareket");
                // Syncing first makes the list's focused row the target when the button is pressed
                // from the list view.
                btnTahsilatAl2.Click += (s, ev) => { SenkronizeSeciliCariID(); BtnTahsilat_Click(s, ev); };
            }
            if (btnPosTahsilat != null)
            {
                btnPosTahsilat.Enabled = KullaniciSession.YetkiVarMi("ofis.cariHareket");
                btnPosTahsilat.Click += (s, ev) => { SenkronizeSeciliCariID(); BtnPosTahsilat_Click(s, ev); };
            }
            if (btnSatisHareketiGir != null) 
            {
                btnSatisHareketiGir.Enabled = KullaniciSession.YetkiVarMi("ofis.cariHareket");
                btnSatisHareketiGir.Click += (s, ev) => { SenkronizeSeciliCariID(); BtnHareketler_Click(s, ev); };
            }
            
            if (btnTahsilatGunuAl2 != null) 
            {
                btnTahsilatGunuAl2.Enabled = KullaniciSession.YetkiVarMi("ofis.cariTopluIslem");
                btnTahsilatGunuAl2.Click += (s, ev) => {
                    if (!YetkiSistemi.UyariGosterIfYok("ofis.cariTopluIslem")) return;
                    // The license feature is checked only after the permission passes. Either
                    // failure stops the click.
                    if (!LisansManager.OzellikIzinliMi(LisansOzellik.TahsilatPlanVeHatirlatma, true, this)) return;
                    // With no account selected the click does nothing and shows no message.
                    if (seciliCariID != -1) { using (var f = new frmTahsilatGunuAl(seciliCariID, 0)) { if (f.ShowDialog() == DialogResult.OK) TumSistemiYenile(); } }
                };
            }
            if (btnGeri != null) btnGeri.Click += BtnGeri_Click;
            if (btnFiltrele != null) btnFiltrele.Click += BtnFiltrele_Click;
            if (btnOzetGor != null) btnOzetGor.Click += BtnOzetGor_Click;
            if (radioGroupFiltre != null) radioGroupFiltre.SelectedIndexChanged += RadioGroupFiltre_SelectedIndexChanged;
            if (searchControl1 != null) searchControl1.PreviewKeyDown += SearchControl1_PreviewKeyDown;

            if (gvCariler != null)
            {
                // Runs on every filter change, including the type filter set in
                // RadioGroupFiltre_SelectedIndexChanged. It recomputes the bottom totals and moves
                // seciliCariID to the first visible row, so actions target a row the user can see.
                // When the filter leaves no rows, the previous ID stays.
                gvCariler.ColumnFilterChanged += (s, e) =>
                {
                    AltToplamlariGüncelle();
                    if (gvCariler.RowCount > 0)
                    {
                        object val = GetUnderlyingValue(gvCariler, 0, "CariID");
                        if (val != null && val != DBNull.Value)
                        {
                            seciliCariID = Convert.ToInt32(val);
                        }
                    }
                };
            }

            // KeyPreview lets Frm_KeyDown see Escape and the F-keys before the focused grid or
            // editor handles them.
            this.KeyPreview = true;
            this.KeyDown += Frm_KeyDown;
            this.FormClosing += FrmCariYonetimi_FormClosing;
        }

        /// <summary>
        /// Filters and search text are cleared first so the saved layouts do not carry them into
        /// the next opening. Any error is swallowed so a layout problem never blocks closing.
        /// </summary>
        private void FrmCariYonetimi_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (gvCariler != null) gvCariler.ActiveFilter.Clear();
                if (gvHareketler != null) gvHareketler.ActiveFilter.Clear();
                if (searchControl1 != null) searchControl1.Text = string.Empty;
                GridLayoutHelper.SaveAllLayouts(this, this.Name, kapanis: true);
            }
            catch { }
        }

        /// <summary>
        /// Tab or Down applies the search text at once, moves focus into the grid and focuses the
        /// first match. Enter skips the grid and opens the statement of the first match directly.
        /// Setting IsInputKey keeps these keys from being used for dialog navigation.
        /// </summary>
        private void SearchControl1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
                if (gvCariler != null && searchControl1 != null) gvCariler.ApplyFindFilter(searchControl1.Text);
                gcCariler.Select();
                gcCariler.Focus();
                if (gvCariler.RowCount > 0)
                {
                    gvCariler.FocusedRowHandle = 0; 
                    // Setting FocusedRowHandle to the row already focused raises no event, so the
                    // handler is called by hand to refresh the account details.
                    GvCariler_FocusedRowChanged(gvCariler, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, 0));
                }
            }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                e.IsInputKey = true;
                if (gvCariler != null && searchControl1 != null) gvCariler.ApplyFindFilter(searchControl1.Text);
                if (gvCariler.RowCount > 0)
                {
                    // Row 0 is the first row after the find filter. If it has no CariID, Enter
                    // does nothing.
                    var val = gvCariler.GetRowCellValue(0, "CariID");
                    if (val != null && val != DBNull.Value)
                    {
                        seciliCariID = Convert.ToInt32(val);
                        EkstreEkraninaGec();
                        EkstreyiDoldur();
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the list first, then filters by substring of the selected value. A value
        /// containing "teri" keeps Tipi = 'Müşteri', one containing "edarik" keeps Tipi =
        /// 'Tedarikçi', and one containing "rm" keeps KirmiziListe rows. Any other value clears the
        /// filter. The checks run in that order, so the first match wins.
        /// </summary>
        private void RadioGroupFiltre_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (radioGroupFiltre == null || radioGroupFiltre.EditValue == null || gvCariler == null) return;
            ListeyiDoldur();
            string filterValue = radioGroupFiltre.EditValue.ToString();
            gvCariler.ActiveFilter.Clear();
            if (filterValue.Contains("teri")) gvCariler.ActiveFilterString = "[Tipi] = 'Müşteri'";
            else if (filterValue.Contains("edarik")) gvCariler.ActiveFilterString = "[Tipi] = 'Tedarikçi'";
            else if (filterValue.Contains("rm")) gvCariler.ActiveFilterString = "[KirmiziListe] = true";
            else gvCariler.ActiveFilterString = "";
        }

        /// <summary>
        /// Escape steps back one level: from the statement to the list, and from the list it closes
        /// the form. F1 to F6 press the matching action buttons, so each key goes through the same
        /// permission and license checks as a click.
        /// </summary>
        private void Frm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (gcHareketler != null && gcHareketler.Visible)
                    BtnGeri_Click(null, null);
                else
                    this.Close();
            }
            else if (e.KeyCode == Keys.F1)
            {
                if (btnYeniCariEkle2 != null) btnYeniCariEkle2.PerformClick();
            }
            else if (e.KeyCode == Keys.F2)
            {
                // Syncing here and again in the button's click handler is harmless, because both
                // read the same focused row.
                SenkronizeSeciliCariID();
                if (btnTahsilatAl2 != null) btnTahsilatAl2.PerformClick();
            }
            else if (e.KeyCode == Keys.F3)
            {
                SenkronizeSeciliCariID();
                if (btnSatisHareketiGir != null) btnSatisHareketiGir.PerformClick();
            }
            else if (e.KeyCode == Keys.F4)
            {
                if (btnTahsilatGunuAl2 != null) btnTahsilatGunuAl2.PerformClick();
            }
            else if (e.KeyCode == Keys.F5)
            {
                if (btnPlanListesi != null) btnPlanListesi.PerformClick();
            }
            else if (e.KeyCode == Keys.F6)
            {
                // F6 is the only key that checks Enabled first, so it does nothing when POS
                // collection is not permitted.
                if (btnPosTahsilat != null && btnPosTahsilat.Enabled) btnPosTahsilat.PerformClick();
            }
        }

        /// <summary>
        /// Handled stops the grid's own Enter behaviour. The row's CariID is taken when present,
        /// and the focus handler is called directly to refresh the details. The statement then
        /// opens for seciliCariID, which may still be the previous account if the row had no ID.
        /// </summary>
        private void GvCariler_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                if (gvCariler.FocusedRowHandle >= 0)
                {
                    object val = gvCariler.GetRowCellValue(gvCariler.FocusedRowHandle, "CariID");
                    if (val != null && val != DBNull.Value)
                    {
                        seciliCariID = Convert.ToInt32(val);
                    }
                    GvCariler_FocusedRowChanged(gvCariler, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, gvCariler.FocusedRowHandle));
                }
                if (seciliCariID != -1)
                {
                    EkstreEkraninaGec();
                    EkstreyiDoldur();
                }
            }
        }

        /// <summary>
        /// The net balance is SUM(Borc) − SUM(Alacak) over the account's rows in vw_CariEkstre,
        /// with ISNULL turning a missing result into 0. Example: Borc 1500 and Alacak 400 give
        /// 1100. The name and type passed to the dialog are whatever the header labels currently
        /// show.
        /// </summary>
        private void BtnIskontoIsle_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cariHareket")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.IskontoIslemi, true, this)) return;
            if (seciliCariID == -1) { XtraMessageBox.Show("Lütfen iskonto işlenecek cariyi seçin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            string cariAdi = lblMusteriAdi.Text;
            decimal netBakiye = 0m;
            using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                using (var cmd = new System.Data.SqlClient.SqlCommand("SELECT ISNULL(SUM(Borc) - SUM(Alacak), 0) FROM vw_CariEkstre WHERE CariID = @id", conn))
                {
                    cmd.Parameters.AddWithValue("@id", seciliCariID);
                    object val = cmd.ExecuteScalar();
                    if (val != null && val != DBNull.Value) netBakiye = Convert.ToDecimal(val);
                }
            }
            using (var frm = new frmIskonto(seciliCariID, cariAdi, netBakiye, lblTipi.Text))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Both the whole system and the open statement are reloaded, because a
                    // discount changes the balance and adds a movement.
                    TumSistemiYenile(); EkstreyiDoldur();
                }
            }
        }

        /// <summary>
        /// Passing a null sender skips the mouse hit test in GvHareketler_DoubleClick, so Enter
        /// opens the focused row wherever the mouse is.
        /// </summary>
        private void GvHareketler_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) GvHareketler_DoubleClick(null, null);
        }

        private void BtnKapat_Click(object sender, EventArgs e) { this.Close(); }

        /// <summary>
        /// A movement ID of -1 opens the dialog for a new entry. The fourth argument is true here
        /// and false in BtnHareketler_Click; otherwise the two open the same dialog the same way.
        /// </summary>
        private void BtnTahsilat_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cariHareket")) return;
            if (seciliCariID == -1) return;
            string tip = lblTipi != null ? lblTipi.Text : "";
            using (var frm = new frmHareketGirDegistirSil(seciliCariID, tip, -1, true))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    TumSistemiYenile(); 
                    // KaydedilenHareketID lets the reloaded statement put the cursor on the entry
                    // just saved.
                    EkstreyiDoldur(frm.KaydedilenHareketID); 
                }
            }
        }

        /// <summary>
        /// Requires a positive ID, which is stricter than the -1 checks elsewhere. The type comes
        /// from the header label, where "-" or blank means unknown. Cash (Kasa) accounts are
        /// refused, compared case-insensitively after trimming.
        /// </summary>
        private void BtnPosTahsilat_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cariHareket")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.FizikiPos, true, this)) return;
            if (seciliCariID <= 0)
            {
                XtraMessageBox.Show("Lütfen önce bir cari seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string cariTipi = lblTipi != null && !string.IsNullOrWhiteSpace(lblTipi.Text) && lblTipi.Text != "-"
                ? lblTipi.Text.Trim()
                : "";

            if (string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase))
            {
                XtraMessageBox.Show(
                    "Kasa hesapları için POS tahsilat/ödeme işlemi yapılamaz.",
                    "Bilgi",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            using (var frm = new frmCariPosOdeme(seciliCariID))
            {
                // The refresh runs only when the dialog returns OK and reports a saved movement
                // with a positive ID.
                if (frm.ShowDialog(this) == DialogResult.OK && frm.KaydedilenHareketID > 0)
                {
                    // Manuel POS tahsilat/ödeme işlemi sonrası tarih filtresini bugüne çek ki yeni hareket listede görünsün
                    if (dtBitis != null && dtBitis.DateTime.Date < DateTime.Today)
                    {
                        dtBitis.DateTime = DateTime.Today;
                    }

                    TumSistemiYenile();
                    EkstreyiDoldur(frm.KaydedilenHareketID);
                }
            }
        }

/// <summary>
/// Returns the first positive value among Borc, Alacak, Toplam Tutar and Tutar, in that order, or 0
/// if none is positive. Each value goes through ToString and decimal.TryParse in the current
/// culture. An unparseable, zero or negative value counts as 0. Example: Borc 0 and Alacak 250 give
/// 250.
/// </summary>
private decimal ExtractHareketTutar(int rowHandle)
{
    decimal ReadDec(string col)
    {
        object raw = GetUnderlyingValue(gvHareketler, rowHandle, col);
        if (raw != null && raw != DBNull.Value && decimal.TryParse(raw.ToString(), out decimal v) && v > 0)
            return v;
        return 0m;
    }

    decimal borc = ReadDec("Borc");
    if (borc > 0) return borc;
    decimal alacak = ReadDec("Alacak");
    if (alacak > 0) return alacak;

    decimal toplam = ReadDec("Toplam Tutar");
    if (toplam > 0) return toplam;
    return ReadDec("Tutar");
}

        /// <summary>
        /// Sends the focused statement movement's amount to the POS terminal, then records a
        /// matching POS movement. Nothing is recorded unless the terminal result reports success.
        /// The refresh, the confirmation and the optional receipt follow only when the save returns
        /// a positive ID.
        /// </summary>
        private void BtnHrkPosaGonder_Click()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cariHareket")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.FizikiPos, true, this)) return;

            if (seciliCariID <= 0 || gvHareketler == null || gvHareketler.FocusedRowHandle < 0)
                return;

            int rowHandle = gvHareketler.FocusedRowHandle;
            object hareketObj = GetUnderlyingValue(gvHareketler, rowHandle, "HareketID");
            int seciliHareketID = hareketObj != null && hareketObj != DBNull.Value ? Convert.ToInt32(hareketObj) : -1;

            // Opening and closing balance rows carry a HareketID of 0 or less, so they are refused
            // here.
            if (seciliHareketID <= 0)
            {
                XtraMessageBox.Show("Sistem veya özet satırları POS'a gönderilemez.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string cariTipi = lblTipi != null && !string.IsNullOrWhiteSpace(lblTipi.Text) && lblTipi.Text != "-"
                ? lblTipi.Text.Trim()
                : "";

            if (string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase))
            {
                XtraMessageBox.Show(
                    "Kasa hesapları için POS tahsilat/ödeme işlemi yapılamaz.",
                    "Bilgi",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            decimal tutar = ExtractHareketTutar(rowHandle);
            if (tutar <= 0)
            {
                XtraMessageBox.Show("Seçili harekette POS'a gönderilecek geçerli bir tutar bulunamadı.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string aciklama = GetUnderlyingValue(gvHareketler, rowHandle, "Açıklama")?.ToString()?.Trim() ?? "";

            // Supplier-type accounts get a payment ("Ödeme"), all other types a collection
            // ("Tahsilat"). The same choice drives the messages and the movement type below.
            bool tedarikci = PosTerminalServisi.IsTedarikciTipi(cariTipi);
            string tur = tedarikci ? "Ödeme" : "Tahsilat";

            // "Seçilmedi" is the header's placeholder text, so it falls back to "Cari" just like
            // an empty label.
            string cariAdi = (lblMusteriAdi != null && !string.IsNullOrWhiteSpace(lblMusteriAdi.Text) && lblMusteriAdi.Text != "Seçilmedi")
                ? lblMusteriAdi.Text.Trim()
                : "Cari";

            // Example: with header "Demo" and description "Fatura 12" the title is "Demo -
            // Tahsilat (Fatura 12)". An empty description gives "Demo - Tahsilat".
            string notBasligi = string.IsNullOrWhiteSpace(aciklama)
                ? $"{cariAdi} - {tur}"
                : $"{cariAdi} - {tur} ({aciklama})";

            using (var posForm = new frmPosIslem(tutar, true, notBasligi))
            {
                // Any of three outcomes counts as a failure: the dialog did not return OK, it
                // returned no result, or the result is not successful. The result's message is
                // shown when there is one.
                if (posForm.ShowDialog(this) != DialogResult.OK || posForm.Sonuc == null || !posForm.Sonuc.Basarili)
                {
                    string hataDetayi = posForm.Sonuc?.Mesaj ?? "POS işlemi iptal edildi veya onay alınamadı.";
                    // Lower-casing with tr-TR applies Turkish casing rules, so "Tahsilat" becomes
                    // "tahsilat" and "Ödeme" becomes "ödeme" in the sentence.
                    XtraMessageBox.Show(
                        $"POS cihazından onay alınamadığı için otomatik {tur.ToLower(new System.Globalization.CultureInfo("tr-TR"))} hareketi oluşturulmadı.\n\nDetay: {hataDetayi}",
                        "POS Onayı Alınamadı",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                string hareketTuru = tedarikci ? "ÖDEME (POS / Kredi Kartı)" : "TAHSİLAT (POS / Kredi Kartı)";
                // The movement is stamped with the current time. Its description is the original
                // movement's description, not the POS title.
                int yeniHareketID = PosTerminalServisi.CariPosHareketKaydet(
                    seciliCariID,
                    cariTipi,
                    tutar,
                    DateTime.Now,
                    hareketTuru,
                    posForm.Sonuc,
                    aciklama,
                    0);

                if (yeniHareketID > 0)
                {
                    // Manuel POS tahsilat/ödeme işlemi sonrası tarih filtresini bugüne çek ki yeni hareket listede görünsün
                    if (dtBitis != null && dtBitis.DateTime.Date < DateTime.Today)
                    {
                        dtBitis.DateTime = DateTime.Today;
                    }

                    TumSistemiYenile();
                    EkstreyiDoldur(yeniHareketID);
                    // The approval code line is added only when the terminal returned one. N2
                    // shows two decimals with group separators, for example 1250.5 shows as
                    // "1.250,50" under a Turkish culture.
                    string bilgiMesaji = string.IsNullOrWhiteSpace(posForm.Sonuc.OnayKodu)
                        ? $"POS işlemi onaylandı ve otomatik {tur.ToLower(new System.Globalization.CultureInfo("tr-TR"))} kaydedildi.\n\nTutar: {tutar:N2} TL"
                        : $"POS işlemi onaylandı ve otomatik {tur.ToLower(new System.Globalization.CultureInfo("tr-TR"))} kaydedildi.\n\nTutar: {tutar:N2} TL\nOnay Kodu: {posForm.Sonuc.OnayKodu}";
                    XtraMessageBox.Show(
                        bilgiMesaji,
                        "POS İşlemi Tamamlandı",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    // POS sonrası otomatik dekont
                    if (frmHareketGirDegistirSil.GetOtomatikDekontAyari())
                    {
                        RaporYardimcisi.DekontSecVeYazdir(yeniHareketID, this);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as BtnTahsilat_Click, with false as the dialog's fourth argument.
        /// </summary>
        private void BtnHareketler_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cariHareket")) return;
            if (seciliCariID == -1) return;
            string tip = lblTipi != null ? lblTipi.Text : "";
            using (var frm = new frmHareketGirDegistirSil(seciliCariID, tip, -1, false))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    TumSistemiYenile(); 
                    EkstreyiDoldur(frm.KaydedilenHareketID); 
                }
            }
        }

        /// <summary>
        /// Looks up cariId in the current, filtered list. If it is missing and the type filter is
        /// not the first option, the filter is reset to index 0 and the lookup is retried. The find
        /// filter is not cleared, so an account hidden by search text is not found, and then
        /// nothing changes. hareketId goes to EkstreyiDoldur, and -1 means no particular movement.
        /// </summary>
        public void CariSec(int cariId, int hareketId = -1)
        {
            if (gvCariler != null)
            {
                int handle = gvCariler.LocateByValue("CariID", cariId);
                if (handle < 0 && radioGroupFiltre != null && radioGroupFiltre.SelectedIndex != 0)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which reloads the list
                    // and clears the type filter before the retry.
                    radioGroupFiltre.SelectedIndex = 0;
                    handle = gvCariler.LocateByValue("CariID", cariId);
                }

                if (handle >= 0)
                {
                    seciliCariID = cariId;
                    gvCariler.FocusedRowHandle = handle;
                    gvCariler.MakeRowVisible(handle);
                    GvCariler_FocusedRowChanged(gvCariler, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, handle));
                    EkstreEkraninaGec();
                    EkstreyiDoldur(hareketId);
                }
            }
        }

        /// <summary>
        /// Swaps between the list view (accounts, search and type filter) and the statement view
        /// (movements and their date filter). "Visible" of the two grids is what the other parts
        /// read to know which view is showing.
        /// </summary>
        private void EkranModu(bool ekstre)
        {
            splitContainerControlMain.PanelVisibility = ekstre ? SplitPanelVisibility.Panel2 : SplitPanelVisibility.Panel1;
            // The list-side controls and the statement-side controls are always set to opposite
            // visibility.
            gcCariler.Visible = searchControl1.Visible = cmbAramaTipi.Visible = radioGroupFiltre.Visible = !ekstre;
            gcHareketler.Visible = pnlHareketlerTop.Visible = ekstre;
        }

        /// <summary>
        /// Shows the statement view of seciliCariID; the callers fill it with EkstreyiDoldur.
        /// </summary>
        private void EkstreEkraninaGec()
        {
            // A non-positive ID, such as the -1 for no selection, leaves the screen in the list
            // view.
            if (seciliCariID <= 0) return;
            EkranModu(true);
            gcHareketler.Focus();
        }

        private void BtnGeri_Click(object sender, EventArgs e)
        {
            EkranModu(false);
            // Back to where the user came from: the search box, or the account row.
            if (_enteredFromSearch && searchControl1 != null)
            {
                searchControl1.Focus();
                searchControl1.SelectAll();
            }
            else
            {
                // The focused row is scrolled into view because the list may have been filtered or
                // reloaded while the statement was showing.
                gcCariler.Focus();
                if (gvCariler.FocusedRowHandle >= 0) gvCariler.MakeRowVisible(gvCariler.FocusedRowHandle);
            }
        }

        private void BtnFiltrele_Click(object sender, EventArgs e)
        {
            // Reloads the statement for the chosen date range.
            if (seciliCariID > 0) EkstreyiDoldur();
        }

        /// <summary>
        /// Opens the movement summary (frmHareketOzeti) of the selected account for the statement's
        /// date range.
        /// </summary>
        private void BtnOzetGor_Click(object sender, EventArgs e)
        {
            // Only the date parts go to the summary, so dtBitis's end-of-day time is dropped.
            if (seciliCariID <= 0) return;
            string cariAdi = lblMusteriAdi != null ? lblMusteriAdi.Text : "";
            using (var frm = new frmHareketOzeti(seciliCariID, cariAdi, dtBaslangic.DateTime.Date, dtBitis.DateTime.Date))
            {
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the focused statement movement in frmHareketGirDegistirSil. Called with null
        /// arguments from the menu and the Enter key; from a mouse double-click only a row hit
        /// counts. The opening and closing balance rows (HareketID of 0 or less) are not opened.
        /// </summary>
        private void GvHareketler_DoubleClick(object sender, EventArgs e)
        {
            if (gvHareketler == null || seciliCariID <= 0) return;
            if (sender != null)
            {
                var hit = gvHareketler.CalcHitInfo(gcHareketler.PointToClient(Cursor.Position));
                if (!hit.InRow && !hit.InRowCell) return;
            }
            // The row index is kept so the cursor can return to the same position after the dialog
            // closes.
            int satir = gvHareketler.FocusedRowHandle;
            if (satir < 0) return;
            object val = GetUnderlyingValue(gvHareketler, satir, "HareketID");
            int hareketId = val != null && val != DBNull.Value ? Convert.ToInt32(val) : -1;
            if (hareketId <= 0) return;
            // The edit permission is checked only after a real movement is found, so balance rows
            // never raise a permission warning.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cariDuzenle")) return;

            string tip = lblTipi != null ? lblTipi.Text : "";
            using (var frm = new frmHareketGirDegistirSil(seciliCariID, tip, hareketId, false))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    TumSistemiYenile();
                    // A deleted movement leaves KaydedilenHareketID at -1, so the cursor keeps its row.
                    EkstreyiDoldur(frm.KaydedilenHareketID, satir);
                }
            }
        }

        /// <summary>
        /// The wheel moves the focused row by one instead of scrolling the grid.
        /// </summary>
        private void GridControl_MouseWheel(object sender, MouseEventArgs e)
        {
            var gv = (sender as DevExpress.XtraGrid.GridControl)?.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gv != null && e.Delta != 0)
            {
                // Marking the DevExpress mouse args handled stops the grid's own scrolling. A
                // negative delta, the wheel turned toward the user, moves to the next row.
                DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                if (e.Delta < 0) gv.MoveNext();
                else gv.MovePrev();
            }
        }

        /// <summary>
        /// The assistant's account command: opens the account's statement, then the movement entry
        /// ("hareket") or the collection/payment entry ("tahsilat") when asked.
        /// </summary>
        public void AsistanCariIslem(int cariId, string islemTuru)
        {
            // CariSec both selects the account and opens its statement. The action runs only if
            // seciliCariID equals cariId afterwards, and any other islemTuru value leaves just the
            // statement open.
            CariSec(cariId);
            if (seciliCariID != cariId) return;
            if (islemTuru == "hareket") BtnHareketler_Click(null, null);
            else if (islemTuru == "tahsilat") BtnTahsilat_Click(null, null);
        }

        /// <summary>
        /// The assistant's search: goes back to the list, searches for the text and focuses the
        /// account (cariId when given, else the first match); with islemTuru it then runs
        /// AsistanCariIslem. Returns false only on an error, as the stock screen's twin does.
        /// </summary>
        public bool AsistanCariAramaVeSecim(string aramaMetni, int cariId = -1, string islemTuru = null)
        {
            try
            {
                // Returning to the list first matters because the lookup below works on the
                // account grid, which is hidden in the statement view.
                if (gcHareketler.Visible) BtnGeri_Click(null, null);
                // Blank search text keeps the current find filter rather than clearing it.
                if (!string.IsNullOrWhiteSpace(aramaMetni))
                {
                    searchControl1.Text = aramaMetni;
                    gvCariler.ApplyFindFilter(aramaMetni);
                }

                // With a cariId the exact row is located; without one the first row of the search
                // result is used, or -1 if the result is empty.
                int hedef = cariId > 0 ? gvCariler.LocateByValue("CariID", cariId) : (gvCariler.RowCount > 0 ? 0 : -1);
                if (hedef < 0 && cariId > 0 && radioGroupFiltre.SelectedIndex != 0)
                {
                    // The type filter may hide the account; "Tümü" shows every type.
                    radioGroupFiltre.SelectedIndex = 0;
                    hedef = gvCariler.LocateByValue("CariID", cariId);
                }
                if (hedef >= 0)
                {
                    gvCariler.FocusedRowHandle = hedef;
                    gvCariler.MakeRowVisible(hedef);
                    GvCariler_FocusedRowChanged(gvCariler, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, hedef));
                    // Passes seciliCariID as it stands after the focus handler, not cariId.
                    if (!string.IsNullOrWhiteSpace(islemTuru)) AsistanCariIslem(seciliCariID, islemTuru);
                }
                // Not finding the account still returns true; only an exception returns false.
                return true;
            }
            catch
            {
                return false;
            }
        }

        private IContainer components = null;
        private DevExpress.XtraEditors.ComboBoxEdit cmbAramaTipi;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.PopupMenu popupCariler;
        private DevExpress.XtraBars.PopupMenu popupHareketler;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlMain;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlLeft;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlRight;
        private DevExpress.XtraGrid.GridControl gcCariler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCariler;
        private DevExpress.XtraGrid.GridControl gcHatirlatmalar;
        private DevExpress.XtraGrid.Views.Grid.GridView gvHatirlatmalar;
        private DevExpress.XtraGrid.GridControl gcHareketler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvHareketler;
        private DevExpress.XtraGrid.GridControl gcOzet;      
        private DevExpress.XtraGrid.Views.Grid.GridView gvOzet; 
        private DevExpress.XtraEditors.SearchControl searchControl1; 
        private DevExpress.XtraEditors.RadioGroup radioGroupFiltre; 
        public DevExpress.XtraEditors.PanelControl pnlTopInfo;
        public DevExpress.XtraEditors.LabelControl lblMusteriBaslik;
        /// <summary>
        /// The header name read by the discount and POS flows. "Seçilmedi" is treated as no name.
        /// </summary>
        public DevExpress.XtraEditors.LabelControl lblMusteriAdi;
        public DevExpress.XtraEditors.LabelControl lblTelefonBaslik;
        public DevExpress.XtraEditors.LabelControl lblTelefon;
        public DevExpress.XtraEditors.LabelControl lblTipBaslik;
        /// <summary>
        /// The account type shown in the header is passed to the movement dialogs and checked for
        /// "Kasa" and for supplier types. "-" is treated as unknown.
        /// </summary>
        public DevExpress.XtraEditors.LabelControl lblTipi;
        public DevExpress.XtraEditors.LabelControl lblLimitBaslik;
        public DevExpress.XtraEditors.LabelControl lblLimit;
        public DevExpress.XtraEditors.LabelControl lblToplamBorc;
        public DevExpress.XtraEditors.LabelControl lblToplamAlacak;
        public DevExpress.XtraEditors.LabelControl lblBakiyeBaslik;
        public DevExpress.XtraEditors.LabelControl lblCanliBakiye;
        public DevExpress.XtraEditors.PanelControl pnlActionButtons;
        public DevExpress.XtraEditors.SimpleButton btnYeniCariEkle2;
        public DevExpress.XtraEditors.SimpleButton btnIskontoIsle;
        public DevExpress.XtraEditors.SimpleButton btnPosTahsilat;
        public DevExpress.XtraEditors.SimpleButton btnTahsilatAl2;
        public DevExpress.XtraEditors.SimpleButton btnSatisHareketiGir;
        public DevExpress.XtraEditors.SimpleButton btnTahsilatGunuAl2;
        private DevExpress.XtraEditors.PanelControl panelTopRight;
        public DevExpress.XtraEditors.PanelControl pnlHareketlerTop;
        public DevExpress.XtraEditors.SimpleButton btnGeri;
        public DevExpress.XtraEditors.LabelControl lblBaslangic;
        /// <summary>
        /// Together with dtBitis this sets the statement range. The constructor sets it from
        /// 2000-01-01 to the end of today.
        /// </summary>
        public DevExpress.XtraEditors.DateEdit dtBaslangic;
        public DevExpress.XtraEditors.LabelControl lblBitis;
        public DevExpress.XtraEditors.DateEdit dtBitis;
        public DevExpress.XtraEditors.SimpleButton btnFiltrele;
        public DevExpress.XtraEditors.SimpleButton btnOzetGor;
        public DevExpress.XtraEditors.SearchControl searchControlHareketler;
        public DevExpress.XtraEditors.PanelControl pnlBottom;
        public DevExpress.XtraEditors.LabelControl lblAltToplam;
        public DevExpress.XtraEditors.PanelControl panelControl1;
        public DevExpress.XtraEditors.SimpleButton btnKapat;
        /// <summary>
        /// Pressed by F5 through PerformClick in Frm_KeyDown.
        /// </summary>
        public DevExpress.XtraEditors.SimpleButton btnPlanListesi; 
    }
}

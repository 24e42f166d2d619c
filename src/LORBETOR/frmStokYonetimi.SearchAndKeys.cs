/*
 * Keeps the stock list screen and the per-stock movement statement screen of one form in step.
 * Both screens share a single area: the list grid with its search and filter controls, or the
 * movement grid with its header panel, and the switching code toggles which group is visible.
 * Keyboard, mouse wheel and external calls all end up in BilgiPaneliniGuncelle, which loads the
 * focused row into the info panel and `_seciliStokID`. EkstreEkraninaGec and btnGeri_Click then
 * switch screens, and `_isEkstreModu` and `_enteredFromSearch` record which screen is showing and
 * where focus should return.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace LORBETOR._4
{
    public partial class frmStokYonetimi : XtraForm
    {
        /// <summary>
        /// Fills the info panel from the focused list row, then queries the database for movement
        /// totals and per-depot balances. The database part runs only for a positive stock ID, so a
        /// row without one leaves the total and depot labels as they were.
        /// </summary>
        private void BilgiPaneliniGuncelle()
        {
            // A negative handle means no data row is focused, for example an empty or fully
            // filtered list. The stored selection is cleared so EkstreEkraninaGec will refuse to
            // open.
            if (gvStoklar.FocusedRowHandle < 0)
            {
                _seciliStokID = -1;
                _seciliStokAdi = "";
                lblUrunAdi.Text = "Seçilmedi";
                lblBarkod.Text = "-"; lblKategori.Text = "-"; lblBirim.Text = "-"; lblKritikStok.Text = "-";
                lblToplamGiris.Text = "Top. Giriş: 0,00"; lblToplamCikis.Text = "Top. Çıkış: 0,00";
                lblCanliBakiye.Text = "0,00 Adet";
                lblDepoDagilimi.Text = "";
                return;
            }

            // A null cell falls back to -1, which keeps the ID non-positive and skips the database
            // queries below.
            _seciliStokID = Convert.ToInt32(gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "StokID") ?? -1);
            _seciliStokAdi = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "StokAdi")?.ToString() ?? "";
            lblUrunAdi.Text = _seciliStokAdi;

            lblBarkod.Text = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "Barkod")?.ToString() ?? "-";
            lblKategori.Text = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "Kategori")?.ToString() ?? "-";

            string birimAdi = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "Birim")?.ToString() ?? "Adet";
            lblBirim.Text = birimAdi;

            decimal kritik = Convert.ToDecimal(gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "KritikStok") ?? 0);
            lblKritikStok.Text = kritik > 0 ? $"{kritik:N2} {birimAdi}" : "-";

            decimal mevcutStok = Convert.ToDecimal(gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "Mevcut Stok") ?? 0);
            lblCanliBakiye.Text = $"{mevcutStok:N2} {birimAdi}";

            // A negative balance, meaning more has left than entered, is shown in dark red.
            if (mevcutStok < 0) lblCanliBakiye.ForeColor = Color.DarkRed;
            else lblCanliBakiye.ForeColor = Color.ForestGreen;

            if (_seciliStokID > 0)
            {
                try
                {
                    using (var cn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        cn.Open();
                        // Sums incoming and outgoing quantities separately. ISNULL turns the empty
                        // sum of a stock with no movements into 0.
                        string sql = @"
                        SELECT 
                            ISNULL(SUM(CASE WHEN HareketYonu = 'GİRİŞ' THEN Miktar ELSE 0 END), 0) AS TopGiris,
                            ISNULL(SUM(CASE WHEN HareketYonu = 'ÇIKIŞ' THEN Miktar ELSE 0 END), 0) AS TopCikis
                        FROM StokHareketleri 
                        WHERE StokID = @sid";
                        using (var cm = new System.Data.SqlClient.SqlCommand(sql, cn))
                        {
                            cm.Parameters.AddWithValue("@sid", _seciliStokID);
                            using (var dr = cm.ExecuteReader())
                            {
                                if (dr.Read())
                                {
                                    decimal toplamGiris = Convert.ToDecimal(dr["TopGiris"]);
                                    decimal toplamCikis = Convert.ToDecimal(dr["TopCikis"]);
                                    lblToplamGiris.Text = $"Top. Giriş: {toplamGiris:N2} {birimAdi}";
                                    lblToplamCikis.Text = $"Top. Çıkış: {toplamCikis:N2} {birimAdi}";
                                }
                            }
                        }

                        // The LEFT JOIN lists every active depot, and HAVING then drops those
                        // whose net balance is zero. For example, a depot with 10 in and 4 out
                        // shows as "Name: 6,00".
                        string qDepolar = @"
                        SELECT d.DepoAdi, 
                               ISNULL(SUM(CASE WHEN sh.HareketYonu = 'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = 'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS DepoBakiye
                        FROM Depolar d
                        LEFT JOIN StokHareketleri sh ON sh.DepoID = d.DepoID AND sh.StokID = @sid
                        WHERE d.AktifMi = 1
                        GROUP BY d.DepoID, d.DepoAdi
                        HAVING ISNULL(SUM(CASE WHEN sh.HareketYonu = 'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = 'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) <> 0";
                        using (var cmDep = new System.Data.SqlClient.SqlCommand(qDepolar, cn))
                        {
                            cmDep.Parameters.AddWithValue("@sid", _seciliStokID);
                            using (var drDep = cmDep.ExecuteReader())
                            {
                                var sb = new System.Text.StringBuilder();
                                while (drDep.Read())
                                {
                                    // Separators go only between entries, so one depot gives no
                                    // leading or trailing bar.
                                    if (sb.Length > 0) sb.Append("  |  ");
                                    sb.Append($"{drDep["DepoAdi"]}: {Convert.ToDecimal(drDep["DepoBakiye"]):N2}");
                                }
                                lblDepoDagilimi.Text = sb.ToString();
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure, whether in the connection or a query, is swallowed here and the
                    // labels show "-" in place of the totals.
                    lblToplamGiris.Text = "Top. Giriş: -"; lblToplamCikis.Text = "Top. Çıkış: -";
                    lblDepoDagilimi.Text = "";
                }
            }
        }

        /// <summary>
        /// Maps the radio choice to a grid filter expression. Any value other than the three known
        /// ones removes the filter.
        /// </summary>
        private void FiltreyiUygula()
        {
            string secim = radioGroupFiltre.EditValue?.ToString() ?? "Aktifler";

            if (secim == "Aktifler")
            {
                gvStoklar.ActiveFilterString = "[Durum] = 'Aktif'";
            }
            else if (secim == "Kritik")
            {
                // A row passes if it is red-listed, if it has a positive threshold it has reached,
                // or if its stock is negative. With KritikStok 5 and stock 3 it is listed. With
                // KritikStok 0 and stock 0 it is listed only if red-listed.
                gvStoklar.ActiveFilterString = "[KirmiziListe] = True OR ([KritikStok] > 0 AND [Mevcut Stok] <= [KritikStok]) OR [Mevcut Stok] < 0";
            }
            else if (secim == "Pasifler")
            {
                gvStoklar.ActiveFilterString = "[Durum] = 'Pasif'";
            }
            else
            {
                gvStoklar.ActiveFilter.Clear();
            }

            // Filtering can move focus to another row, so the panel is reloaded to match it.
            if (gvStoklar.FocusedRowHandle >= 0) BilgiPaneliniGuncelle();
        }

        /// <summary>
        /// Sets the same match mode on the search box and on the grid's find panel so that both
        /// interpret the text the same way.
        /// </summary>
        private void AramaFiltresiniGuncelle()
        {
            string arama = cmbAramaTipi.EditValue?.ToString() ?? "İçeren";
            if (arama == "İle Başlayan")
            {
                searchControl1.Properties.FilterCondition = DevExpress.Data.Filtering.FilterCondition.StartsWith;
                gvStoklar.OptionsFind.Condition = DevExpress.Data.Filtering.FilterCondition.StartsWith;
            }
            else if (arama == "Eşit")
            {
                searchControl1.Properties.FilterCondition = DevExpress.Data.Filtering.FilterCondition.Equals;
                gvStoklar.OptionsFind.Condition = DevExpress.Data.Filtering.FilterCondition.Equals;
            }
            else
            {
                searchControl1.Properties.FilterCondition = DevExpress.Data.Filtering.FilterCondition.Contains;
                gvStoklar.OptionsFind.Condition = DevExpress.Data.Filtering.FilterCondition.Contains;
            }

            // DevExpress Bug: Aynı kelimeyi arardığında Search Control yenilemez. Sonuna boşluk eklemeyip siliyoruz, tetikleniyor.
            searchControl1.Text += " ";
            // Trim also strips any leading or trailing spaces the user typed.
            searchControl1.Text = searchControl1.Text.Trim();
        }

        /// <summary>
        /// Marking the key as an input key lets the search box receive Tab, Down and Enter as
        /// ordinary keys instead of having the form treat them as navigation. The filter is applied
        /// at once so the rows used below match the current text.
        /// </summary>
        private void SearchControl1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true; // Sistemin seçimine takılmayı engeller ("Çift Öt" sorunu)
                if (gvStoklar != null && searchControl1 != null)
                {
                    gvStoklar.ApplyFindFilter(searchControl1.Text);
                }
                _enteredFromSearch = true;
                gcStoklar.Select(); gcStoklar.Focus();
                // The first matching row is focused and the panel is loaded, so the list is ready
                // for keyboard use.
                if (gvStoklar.RowCount > 0) { gvStoklar.FocusedRowHandle = 0; BilgiPaneliniGuncelle(); }
            }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                e.IsInputKey = true; // Sistemin seçimine takılmayı engeller
                if (gvStoklar != null && searchControl1 != null)
                {
                    gvStoklar.ApplyFindFilter(searchControl1.Text);
                }
                _enteredFromSearch = true;
                
                // Artık fokusu liste üzerine geçirmiyoruz!
                if (gvStoklar.RowCount > 0)
                {
                    object valID = gvStoklar.GetRowCellValue(0, "StokID");
                    // The first visible row must hold a real StokID before the statement opens.
                    // Otherwise EkstreEkraninaGec would return with nothing selected.
                    if (valID != null && valID != DBNull.Value)
                    {
                        gvStoklar.FocusedRowHandle = 0;
                        BilgiPaneliniGuncelle();
                        EkstreEkraninaGec(); // Doğrudan seçili ilk stoğun hareketlerine geç!
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the PreviewKeyDown handler above. Setting Handled stops the search box from
        /// processing these keys itself.
        /// </summary>
        private void SearchControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Down)
            {
                e.Handled = true;
                _enteredFromSearch = true;
                gcStoklar.Focus();
            }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                e.Handled = true; // Sesi kapatır
            }
        }

        /// <summary>
        /// Lets Tab or Down move from the movement search box into the movement grid with its first
        /// row focused.
        /// </summary>
        private void SearchControlHareketler_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
                gcHareketler.Select(); gcHareketler.Focus();
                if (gvHareketler.RowCount > 0) { gvHareketler.FocusedRowHandle = 0; }
            }
        }

        private void GvStoklar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                if (gvStoklar.FocusedRowHandle >= 0)
                {
                    BilgiPaneliniGuncelle();
                    EkstreEkraninaGec();
                }
            }
        }

        private void GvHareketler_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                EkstreHareketiAc();
            }
            else if (e.KeyCode == Keys.Back) // Geri Dönüş Başlık Butonunu Tetikle
            {
                e.Handled = true;
                // Backspace in the movement grid acts like the back button.
                btnGeri_Click(sender, e);
            }
        }

        /// <summary>
        /// Each wheel step moves the focused row by one instead of scrolling the grid. A negative
        /// Delta, which is a downward turn, moves to the next row.
        /// </summary>
        private void GridControl_MouseWheel(object? sender, MouseEventArgs e)
        {
            var gc = sender as DevExpress.XtraGrid.GridControl;
            var gv = gc?.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gv != null && e.Delta != 0)
            {
                // Marking the DevExpress event handled stops the grid's own scrolling, so the
                // wheel moves focus only.
                DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                if (e.Delta < 0) gv.MoveNext();
                else gv.MovePrev();
            }
        }

        /// <summary>
        /// Runs before the focused control's KeyDown handlers. Returning true consumes the key, so
        /// Enter on a focused grid row is handled here first.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter || keyData == Keys.Return)
            {
                if (gcStoklar.ContainsFocus && gcStoklar.Visible && gvStoklar.FocusedRowHandle >= 0)
                {
                    BilgiPaneliniGuncelle();
                    EkstreEkraninaGec();
                    return true;
                }
                else if (gcHareketler.ContainsFocus && gcHareketler.Visible && gvHareketler.FocusedRowHandle >= 0)
                {
                    EkstreHareketiAc();
                    return true;
                }
            }
            else if (keyData == Keys.Escape)
            {
                // Escape goes back to the list while the statement is showing, and closes the form
                // otherwise. Either way the key is consumed.
                if (_isEkstreModu || (gcHareketler != null && gcHareketler.Visible))
                {
                    btnGeri_Click(null, null);
                    return true;
                }
                else
                {
                    this.Close();
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Opens the movement statement for `_seciliStokID`. If no ID is loaded yet but a row is
        /// focused, the panel is refreshed first, and the method returns if there is still no
        /// positive ID.
        /// </summary>
        private void EkstreEkraninaGec()
        {
            if (_seciliStokID <= 0 && gvStoklar.FocusedRowHandle >= 0)
            {
                BilgiPaneliniGuncelle();
            }
            if (_seciliStokID <= 0) return;

            _isEkstreModu = true;

            // Hareketler ekranı açılırken tüm tarih aralığını (geniş) getir
            if (dtBaslangic != null) dtBaslangic.DateTime = new DateTime(2000, 1, 1);
            // The end date is the last tick of today, 23:59:59.9999999, so movements from any time
            // today are included.
            if (dtBitis != null) dtBitis.DateTime = DateTime.Now.Date.AddDays(1).AddTicks(-1);

            gcStoklar.Visible = false;
            searchControl1.Visible = false;
            cmbAramaTipi.Visible = false;
            radioGroupFiltre.Visible = false;

            pnlHareketlerTop.Visible = true;
            pnlHareketlerTop.BringToFront();
            gcHareketler.Visible = true;
            gcHareketler.BringToFront();

            EkstreyiDoldur(_seciliStokID);

            if (gvHareketler.RowCount > 0)
            {
                // With more than one row the second-to-last row gets focus, otherwise the only row
                // does. For example, 5 rows focus handle 3 and 1 row focuses handle 0.
                gvHareketler.FocusedRowHandle = gvHareketler.RowCount > 1 ? gvHareketler.RowCount - 2 : gvHareketler.RowCount - 1;
                gvHareketler.MakeRowVisible(gvHareketler.FocusedRowHandle);
            }
            gcHareketler.Focus();
        }

        // Asistan üzerinden harici arama ve satır seçimi
        public bool AsistanStokAramaVeSecim(string aramaMetni, int stokId = -1)
        {
            // Returns false only when an exception is thrown. It still returns true when no row
            // matches.
            try
            {
                // Eğer ekstre ekranındaysak önce liste ekranına dön
                if (gcHareketler != null && gcHareketler.Visible)
                {
                    btnGeri_Click(null, null);
                }

                // A blank search text leaves both the search box and the current find filter
                // unchanged.
                if (searchControl1 != null && !string.IsNullOrWhiteSpace(aramaMetni))
                {
                    searchControl1.Text = aramaMetni;
                }

                if (gvStoklar != null && !string.IsNullOrWhiteSpace(aramaMetni))
                {
                    gvStoklar.ApplyFindFilter(aramaMetni);
                }

                int targetRow = -1;
                
                if (stokId > 0 && gvStoklar != null)
                {
                    // If LocateByValue finds nothing, the visible rows are scanned one by one for
                    // the same ID. A positive stokId that appears nowhere leaves no row focused.
                    targetRow = gvStoklar.LocateByValue("StokID", stokId);
                    
                    if (targetRow < 0)
                    {
                        for (int i = 0; i < gvStoklar.RowCount; i++)
                        {
                            object? val = gvStoklar.GetRowCellValue(i, "StokID");
                            if (val != null && Convert.ToInt32(val) == stokId)
                            {
                                targetRow = i;
                                break;
                            }
                        }
                    }
                }
                else if (gvStoklar != null && gvStoklar.RowCount > 0)
                {
                    // With no ID given, the first row of the filtered list is chosen.
                    targetRow = 0;
                }

                if (targetRow >= 0 && gvStoklar != null)
                {
                    gvStoklar.FocusedRowHandle = targetRow;
                    gvStoklar.ClearSelection();
                    gvStoklar.SelectRow(targetRow);
                    gvStoklar.MakeRowVisible(targetRow);
                    BilgiPaneliniGuncelle();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Also called with null arguments from the Escape key and from AsistanStokAramaVeSecim, so
        /// the arguments are never read.
        /// </summary>
        private void btnGeri_Click(object sender, EventArgs e)
        {
            // Geri dönüşte, son hareketler ekranındaki sütun düzeni varsa kaydet ki
            // bir sonraki stok için de aynı düzen korunsun.
            try
            {
                // The layout is saved only while the grid has the movement column "Giren Miktar".
                // Errors during the save are ignored so that going back always completes.
                if (gvHareketler != null && gvHareketler.Columns["Giren Miktar"] != null)
                {
                    GridLayoutHelper.SaveLayout(gvHareketler, this.Name, "gvHareketlerV4", kapanis: true);
                }
            }
            catch { }

            _isEkstreModu = false;
            gcHareketler.Visible = false;
            pnlHareketlerTop.Visible = false;
            searchControl1.Visible = true;
            cmbAramaTipi.Visible = true;
            radioGroupFiltre.Visible = true;
            gcStoklar.Visible = true;
            gcStoklar.BringToFront();

            // Focus returns to where the user came from: the search box with its text selected, or
            // the list at its focused row.
            if (_enteredFromSearch && searchControl1 != null)
            {
                searchControl1.Focus();
                searchControl1.SelectAll();
            }
            else
            {
                gcStoklar.Focus();
                if (gvStoklar.RowCount > 0 && gvStoklar.FocusedRowHandle >= 0)
                {
                    gvStoklar.MakeRowVisible(gvStoklar.FocusedRowHandle);
                }
            }
        }

        /// <summary>
        /// Reloads the statement with the date range now in the pickers. Nothing happens when no
        /// stock is selected.
        /// </summary>
        private void btnFiltrele_Click(object? sender, System.EventArgs e)
        {
            if (_seciliStokID > 0) EkstreyiDoldur(_seciliStokID);
        }
    }
}

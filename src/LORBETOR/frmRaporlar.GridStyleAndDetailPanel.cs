/*
 * Styles the main report grid and fills a lower detail grid with a breakdown for the row focused
 * in it. The ID helpers read a warehouse or slip number from the focused row's cells; for the
 * warehouse they can also look the number up by name in the database. The detail refresher
 * resolves a stock id, a warehouse id and the selected warehouse filter. Then it picks one of five
 * SQL breakdowns, either by which id is positive or by which report is current and which column
 * the row carries. It binds the result to gcAltDetay and rebuilds and formats its columns. Its
 * output depends only on the focused row handle of gvRaporlar at the moment of the call and on the
 * panel's visibility and checkbox.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmRaporlar : XtraForm
    {
        /// <summary>
        /// Enlarges the row and header fonts by 2 points only while the row font is below 15, so
        /// repeated calls stop growing it: a 9-point font goes 9, 11, 13, 15 and then stays. The
        /// header font grows under the same row-font test, not its own size check. Each new Font is
        /// built from family and size only, which gives Regular style, so any bold or italic on
        /// these appearances is dropped.
        /// </summary>
        private void SetupGridStyle()
        {
            if (this.gvRaporlar.Appearance.Row.Font.Size < 15f)
            {
                this.gvRaporlar.Appearance.Row.Font = new Font(this.gvRaporlar.Appearance.Row.Font.FontFamily, this.gvRaporlar.Appearance.Row.Font.Size + 2f);
                this.gvRaporlar.Appearance.HeaderPanel.Font = new Font(this.gvRaporlar.Appearance.HeaderPanel.Font.FontFamily, this.gvRaporlar.Appearance.HeaderPanel.Font.Size + 2f);

            }
            // Turning off the focused-cell appearance and drawing the focus rectangle around the
            // whole row makes the selection read as a row, which matches how the detail panel
            // reacts to the focused row rather than a cell.
            this.gvRaporlar.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvRaporlar.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvRaporlar.OptionsView.ShowGroupPanel = true;
            this.gvRaporlar.GroupPanelText = "Gruplamak istediğiniz sütun başlığını buraya sürükleyin";
            this.gvRaporlar.OptionsView.ShowAutoFilterRow = true;
            this.gvRaporlar.OptionsView.ShowIndicator = true;
            this.gvRaporlar.OptionsView.ColumnAutoWidth = true;
            this.gvRaporlar.OptionsView.RowAutoHeight = false;
            // Both even and odd appearances must be enabled for the alternating back colors set
            // next to take effect.
            this.gvRaporlar.OptionsView.EnableAppearanceEvenRow = true;
            this.gvRaporlar.OptionsView.EnableAppearanceOddRow = true;
            this.gvRaporlar.Appearance.EvenRow.BackColor = Color.FromArgb(245, 245, 250);
            this.gvRaporlar.Appearance.OddRow.BackColor = Color.White;
        }

        /// <summary>
        /// Returns a positive warehouse id for the focused row, or -1 when none can be found. A
        /// negative handle, meaning no focus or a group row, returns -1 at once.
        /// </summary>
        private int GetDepoIdFromFocusedRow()
        {
            if (this.gvRaporlar.FocusedRowHandle < 0) return -1;
            // Columns are tried in this order and the first positive value wins. If DepoID is
            // empty and HedefDepoID holds 3, the result is 3 even when KaynakDepoID holds another
            // id.
            string[] olasiCols = { "DepoID", "HedefDepoID", "KaynakDepoID" };
            foreach (string col in olasiCols)
            {
                if (this.gvRaporlar.Columns[col] != null)
                {
                    var val = this.gvRaporlar.GetRowCellValue(this.gvRaporlar.FocusedRowHandle, col);
                    // The value is parsed from its text, so integer cells of any width work. A
                    // DBNull, unparsable, zero or negative value falls through to the next column
                    // instead of returning.
                    if (val != null && val != DBNull.Value && int.TryParse(val.ToString(), out int id) && id > 0) return id;
                }
            }
            // Falls back to a lookup by name when no id column gave a positive number, preferring
            // the "Depo Adı" column over "Depo". A blank name skips the database entirely.
            if (this.gvRaporlar.Columns["Depo Adı"] != null || this.gvRaporlar.Columns["Depo"] != null)
            {
                string colAd = this.gvRaporlar.Columns["Depo Adı"] != null ? "Depo Adı" : "Depo";
                string ad = this.gvRaporlar.GetRowCellValue(this.gvRaporlar.FocusedRowHandle, colAd)?.ToString() ?? "";
                if (!string.IsNullOrWhiteSpace(ad))
                {
                    try
                    {
                        // Each call opens its own short-lived connection. Any SQL or connection
                        // error is swallowed by the empty catch and the method ends at -1.
                        using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            // TOP 1 without ORDER BY means that when two warehouses share a name,
                            // which DepoID comes back is not fixed.
                            using (var cmd = new SqlCommand("SELECT TOP 1 DepoID FROM dbo.Depolar WHERE DepoAdi = @ad", conn))
                            {
                                cmd.Parameters.AddWithValue("@ad", ad);
                                object res = cmd.ExecuteScalar();
                                if (res != null && res != DBNull.Value) return Convert.ToInt32(res);
                            }
                        }
                    }
                    catch { }
                }
            }
            return -1;
        }

        /// <summary>
        /// Reads only the FisID column, with no name fallback or database access. A missing column,
        /// a null or non-positive value, or no focused row all give -1.
        /// </summary>
        private int GetFisIdFromFocusedRow()
        {
            if (this.gvRaporlar.FocusedRowHandle < 0) return -1;
            if (this.gvRaporlar.Columns["FisID"] != null)
            {
                var val = this.gvRaporlar.GetRowCellValue(this.gvRaporlar.FocusedRowHandle, "FisID");
                if (val != null && val != DBNull.Value && int.TryParse(val.ToString(), out int id) && id > 0) return id;
            }
            return -1;
        }

        /// <summary>
        /// Rebuilds the detail grid for the focused row. It does nothing at all when the panel is
        /// hidden or the detail view is absent, so a hidden panel keeps whatever it last showed.
        /// </summary>
        private void AltDetayPaneliniGuncelle()
        {
            if (this.pnlAltDetayContainer == null || !this.pnlAltDetayContainer.Visible || this.gvAltDetay == null) return;
            // With no data row focused, the detail grid is emptied and the title asks the user to
            // pick a row.
            if (this.gvRaporlar.FocusedRowHandle < 0)
            {
                this.gcAltDetay.DataSource = null;
                this.lblAltDetayBaslik.Text = "Seçili satırın depo / ürün detay kırılımını görmek için üst tablodan bir satır seçiniz.";
                return;
            }

            // Every failure below is swallowed by the empty catch. The title label may already
            // show the new heading while the grid still holds the previous result.
            try
            {
                int focusedHandle = this.gvRaporlar.FocusedRowHandle;
                // All three ids are resolved before choosing a branch. The warehouse lookup can
                // therefore query the database even when the stock id branch is the one used.
                int focusedStokId = GetStokIdFromFocusedRow();
                int focusedDepoId = GetDepoIdFromFocusedRow();
                int seciliDepoId = GetSeciliDepoId();
                // A missing checkbox counts as unchecked, so rows without movement are kept.
                bool hareketsizGizle = this.chkAltSifirGizle != null && this.chkAltSifirGizle.Checked;

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string query = "";
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;

                        // Branches are tried in order: stock, warehouse, category report,
                        // brand/season report, monthly trend. A row carrying both a stock id and a
                        // warehouse id shows the product's spread over warehouses, not the
                        // warehouse's product list.
                        if (focusedStokId > 0)
                        {
                            // The title name comes from "Ürün Adı", else "Varyant Tam Adı", else
                            // stays empty.
                            string ad = this.gvRaporlar.Columns["Ürün Adı"] != null ? (this.gvRaporlar.GetRowCellValue(focusedHandle, "Ürün Adı")?.ToString() ?? "") : (this.gvRaporlar.Columns["Varyant Tam Adı"] != null ? (this.gvRaporlar.GetRowCellValue(focusedHandle, "Varyant Tam Adı")?.ToString() ?? "") : "");
                            this.lblAltDetayBaslik.Text = "🏬 '" + ad + "' — Tüm Depolardaki Dağılımı (Giren / Çıkan / Kalan)";
                            // With the checkbox on, groups whose GİRİŞ and ÇIKIŞ sums are both
                            // zero are dropped. Movements with any other direction value count
                            // toward neither sum. The fragment is a fixed literal spliced into the
                            // SQL, not user text.
                            string havingFilter = hareketsizGizle ? @"HAVING (ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) <> 0
                                 OR ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) <> 0)" : "";
                            // Every active warehouse is crossed with the single stock row and
                            // left-joined to its movements, so warehouses without movement still
                            // appear with zeros unless filtered. Kalan is in minus out: in 10 and
                            // out 4 give Kalan 6 and a cost value of 6 × AlisFiyati. A Kalan of
                            // zero or less gives 0 in both value columns. An unknown StokID
                            // crosses with an empty set and returns no rows. The default warehouse
                            // sorts first.
                            query = $@"
                        SELECT
                            d.DepoID,
                            d.DepoKodu AS [Depo Kodu],
                            d.DepoAdi AS [Depo Adı],
                            CASE WHEN d.VarsayilanMi = 1 THEN N'EVET' ELSE N'HAYIR' END AS [Varsayılan],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Giren],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Çıkan],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS [Kalan],
                            CASE WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0
                                 THEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * ISNULL(MAX(s.AlisFiyati), 0)
                                 ELSE 0 END AS [Maliyet Değeri (TL)],
                            CASE WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0
                                 THEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * ISNULL(MAX(s.SatisFiyati), 0)
                                 ELSE 0 END AS [Satış Değeri (TL)],
                            MAX(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Tarih END) AS [Son Giriş],
                            MAX(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Tarih END) AS [Son Çıkış]
                        FROM dbo.Depolar d
                        CROSS JOIN (SELECT StokID, AlisFiyati, SatisFiyati FROM dbo.Stoklar WHERE StokID = @sid) s
                        LEFT JOIN dbo.StokHareketleri sh ON sh.DepoID = d.DepoID AND sh.StokID = s.StokID
                        WHERE d.AktifMi = 1
                        GROUP BY d.DepoID, d.DepoKodu, d.DepoAdi, d.VarsayilanMi
                        {havingFilter}
                        ORDER BY d.VarsayilanMi DESC, d.DepoAdi ASC";
                            cmd.Parameters.AddWithValue("@sid", focusedStokId);
                        }
                        else if (focusedDepoId > 0)
                        {
                            // The title uses "Depo Adı", else the source-warehouse column, else
                            // the literal "Seçili Depo" when neither column exists.
                            string depoAdi = this.gvRaporlar.Columns["Depo Adı"] != null ? (this.gvRaporlar.GetRowCellValue(focusedHandle, "Depo Adı")?.ToString() ?? "") : (this.gvRaporlar.Columns["Çıkış Deposu (Kaynak)"] != null ? (this.gvRaporlar.GetRowCellValue(focusedHandle, "Çıkış Deposu (Kaynak)")?.ToString() ?? "") : "Seçili Depo");
                            this.lblAltDetayBaslik.Text = "📦 " + depoAdi + " — Ürün ve Varyant Kırılımı (Giren / Çıkan / Kalan)";
                            string havingFilter = hareketsizGizle ? @"HAVING (ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) <> 0
                                 OR ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) <> 0)" : "";
                            // Lists every active stock card that is not a variant master, with
                            // movements limited to the focused warehouse. Sorting puts nonzero
                            // balances first, then items whose total moved quantity is nonzero but
                            // nets to zero, then untouched items, each by name. For example, in 5
                            // and out 5 give Kalan 0 but a moved total of 10, so the item lands in
                            // the middle group.
                            query = $@"
                        SELECT
                            s.StokID,
                            ISNULL(s.StokKodu, '') AS [Stok Kodu],
                            ISNULL(s.Barkod, '') AS [Barkod],
                            s.StokAdi AS [Ürün Adı],
                            CASE WHEN s.AnaStokID IS NOT NULL THEN N'Varyant' ELSE N'Standart' END AS [Tip],
                            ISNULL(s.Kategori, '-') AS [Kategori],
                            ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Giren],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Çıkan],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS [Kalan],
                            CASE WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0
                                 THEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * s.SatisFiyati
                                 ELSE 0 END AS [Satış Değeri (TL)]
                        FROM dbo.Stoklar s
                        LEFT JOIN dbo.StokHareketleri sh ON sh.StokID = s.StokID AND sh.DepoID = @did
                        WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                        GROUP BY s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.AnaStokID, s.Kategori, s.Birim, s.SatisFiyati
                        {havingFilter}
                        ORDER BY
                            CASE WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) <> 0 THEN 0
                                 WHEN ISNULL(SUM(sh.Miktar), 0) <> 0 THEN 1 ELSE 2 END,
                            s.StokAdi ASC";
                            cmd.Parameters.AddWithValue("@did", focusedDepoId);
                        }
                        else if (this.CurrentReportName == RAP_KATEGORI_BAZLI_STOK && this.gvRaporlar.Columns["Kategori / Ürün Grubu"] != null)
                        {
                            string kat = this.gvRaporlar.GetRowCellValue(focusedHandle, "Kategori / Ürün Grubu")?.ToString() ?? "";
                            this.lblAltDetayBaslik.Text = "📂 Kategori: '" + kat + "' — Ürün ve Varyant Kırılımı (Giren / Çıkan / Kalan)";
                            // A null or blank-after-trim category is compared as 'Kategorisiz', so
                            // the grid cell must carry that same text for uncategorised items to
                            // match. Results sort by largest remaining balance first.
                            query = $@"
                        SELECT
                            s.StokID,
                            ISNULL(s.StokKodu, '') AS [Stok Kodu],
                            ISNULL(s.Barkod, '') AS [Barkod],
                            s.StokAdi AS [Ürün Adı],
                            ISNULL(s.Marka, '-') AS [Marka],
                            ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Giren],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Çıkan],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS [Kalan],
                            CASE WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0
                                 THEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * s.SatisFiyati
                                 ELSE 0 END AS [Satış Değeri (TL)]
                        FROM dbo.Stoklar s
                        LEFT JOIN dbo.StokHareketleri sh ON sh.StokID = s.StokID AND (@did = 0 OR sh.DepoID = @did)
                        WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                          AND ISNULL(NULLIF(LTRIM(RTRIM(s.Kategori)), ''), N'Kategorisiz') = @kat
                        GROUP BY s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.Marka, s.Birim, s.SatisFiyati
                        ORDER BY [Kalan] DESC, s.StokAdi ASC";
                            cmd.Parameters.AddWithValue("@did", seciliDepoId);
                            cmd.Parameters.AddWithValue("@kat", kat);
                        }
                        else if (this.CurrentReportName == RAP_MARKA_SEZON_ANALIZI && this.gvRaporlar.Columns["Marka"] != null)
                        {
                            string marka = this.gvRaporlar.GetRowCellValue(focusedHandle, "Marka")?.ToString() ?? "";
                            string sezon = this.gvRaporlar.Columns["Sezon / Koleksiyon"] != null ? (this.gvRaporlar.GetRowCellValue(focusedHandle, "Sezon / Koleksiyon")?.ToString() ?? "") : "";
                            this.lblAltDetayBaslik.Text = $"🏷\uFE0F {marka} / {sezon} — Ürün ve Varyant Kırılımı (Giren / Çıkan / Kalan)";
                            // Brand and season are normalised in SQL the same way as categories:
                            // blank or null becomes 'Markasız' or 'Genel / Dört Mevsim' before
                            // comparing with the grid's text.
                            query = $@"
                        SELECT
                            s.StokID,
                            ISNULL(s.StokKodu, '') AS [Stok Kodu],
                            ISNULL(s.Barkod, '') AS [Barkod],
                            s.StokAdi AS [Ürün Adı],
                            ISNULL(s.Kategori, '-') AS [Kategori],
                            ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Giren],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Çıkan],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS [Kalan],
                            CASE WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0
                                 THEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * s.SatisFiyati
                                 ELSE 0 END AS [Satış Değeri (TL)]
                        FROM dbo.Stoklar s
                        LEFT JOIN dbo.StokHareketleri sh ON sh.StokID = s.StokID AND (@did = 0 OR sh.DepoID = @did)
                        WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                          AND ISNULL(NULLIF(LTRIM(RTRIM(s.Marka)), ''), N'Markasız') = @marka
                          AND ISNULL(NULLIF(LTRIM(RTRIM(s.Sezon)), ''), N'Genel / Dört Mevsim') = @sezon
                        GROUP BY s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.Kategori, s.Birim, s.SatisFiyati
                        ORDER BY [Kalan] DESC, s.StokAdi ASC";
                            cmd.Parameters.AddWithValue("@did", seciliDepoId);
                            cmd.Parameters.AddWithValue("@marka", marka);
                            cmd.Parameters.AddWithValue("@sezon", sezon);
                        }
                        else if (this.CurrentReportName == RAP_AYLIK_STOK_TREND && this.gvRaporlar.Columns["Dönem (Yıl-Ay)"] != null)
                        {
                            // The period text is compared with FORMAT(sh.Tarih, 'yyyy-MM'), so it
                            // must be exactly four-digit year, hyphen, two-digit month.
                            string donem = this.gvRaporlar.GetRowCellValue(focusedHandle, "Dönem (Yıl-Ay)")?.ToString() ?? "";
                            this.lblAltDetayBaslik.Text = "📅 " + donem + " Dönemi — Ürün Bazlı Giriş / Çıkış Kırılımı";
                            // Starts from movements with an inner join, so only products moved in
                            // that period appear, and stock cards are not filtered by AktifMi
                            // here. Amounts sum ToplamTutar rather than quantity times price, and
                            // the biggest outgoing totals sort first.
                            query = $@"
                        SELECT
                            s.StokID,
                            ISNULL(s.StokKodu, '') AS [Stok Kodu],
                            s.StokAdi AS [Ürün Adı],
                            ISNULL(s.Kategori, '-') AS [Kategori],
                            ISNULL(NULLIF(s.Birim, ''), N'Adet') AS [Birim],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Giren],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Çıkan],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.ToplamTutar ELSE 0 END), 0) AS [Giriş Tutarı (TL)],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.ToplamTutar ELSE 0 END), 0) AS [Çıkış Tutarı (TL)]
                        FROM dbo.StokHareketleri sh
                        INNER JOIN dbo.Stoklar s ON sh.StokID = s.StokID
                        WHERE FORMAT(sh.Tarih, 'yyyy-MM') = @donem AND (@did = 0 OR sh.DepoID = @did)
                        GROUP BY s.StokID, s.StokKodu, s.StokAdi, s.Kategori, s.Birim
                        ORDER BY [Çıkış Tutarı (TL)] DESC, [Giriş Tutarı (TL)] DESC";
                            cmd.Parameters.AddWithValue("@donem", donem);
                            cmd.Parameters.AddWithValue("@did", seciliDepoId);
                        }
                        else
                        {
                            // Rows that match no branch get an empty grid and a message instead of
                            // a query.
                            this.gcAltDetay.DataSource = null;
                            this.lblAltDetayBaslik.Text = "Seçili satır için ek kırılım bulunmuyor.";
                            return;
                        }

                        // The SQL text is only attached after a branch has both built it and added
                        // the parameters it names.
                        cmd.CommandText = query;
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            this.gcAltDetay.DataSource = dt;
                            // PopulateColumns rebuilds the columns from the new table on each
                            // refresh, so every width, font, format and summary below has to be
                            // reapplied each time.
                            this.gvAltDetay.PopulateColumns(dt);

                            // The id columns stay in the data so they remain readable from the
                            // row, but they are hidden from view.
                            if (this.gvAltDetay.Columns["StokID"] != null) this.gvAltDetay.Columns["StokID"].Visible = false;
                            if (this.gvAltDetay.Columns["DepoID"] != null) this.gvAltDetay.Columns["DepoID"].Visible = false;

                            // Product and warehouse name columns are widened, set bold and given a
                            // row count summary, cleared first so only one count item remains.
                            if (this.gvAltDetay.Columns["Ürün Adı"] != null)
                            {
                                this.gvAltDetay.Columns["Ürün Adı"].Width = 210;
                                this.gvAltDetay.Columns["Ürün Adı"].AppearanceCell.Font = new Font("Segoe UI", 8.75f, FontStyle.Bold);
                                this.gvAltDetay.Columns["Ürün Adı"].Summary.Clear();
                                this.gvAltDetay.Columns["Ürün Adı"].Summary.Add(DevExpress.Data.SummaryItemType.Count, "Ürün Adı", "Kalem: {0:N0}");
                            }
                            if (this.gvAltDetay.Columns["Depo Adı"] != null)
                            {
                                this.gvAltDetay.Columns["Depo Adı"].Width = 180;
                                this.gvAltDetay.Columns["Depo Adı"].AppearanceCell.Font = new Font("Segoe UI", 8.75f, FontStyle.Bold);
                                this.gvAltDetay.Columns["Depo Adı"].Summary.Clear();
                                this.gvAltDetay.Columns["Depo Adı"].Summary.Add(DevExpress.Data.SummaryItemType.Count, "Depo Adı", "Depo: {0:N0}");
                            }

                            // Only visible columns are formatted, so the hidden id columns are
                            // skipped. Dates show as day.month.year. Decimal and double columns
                            // get two decimals and a sum summary, so Giren, Çıkan, Kalan and the
                            // value columns total only when the database returns them as one of
                            // those types.
                            foreach (DevExpress.XtraGrid.Columns.GridColumn c in this.gvAltDetay.Columns)
                            {
                                if (!c.Visible) continue;
                                if (c.ColumnType == typeof(DateTime))
                                {
                                    c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                    c.DisplayFormat.FormatString = "dd.MM.yyyy";
                                    c.Width = 82;
                                }
                                else if (c.ColumnType == typeof(decimal) || c.ColumnType == typeof(double))
                                {
                                    c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                    c.DisplayFormat.FormatString = "N2";
                                    c.Width = 85;
                                    c.Summary.Clear();
                                    c.Summary.Add(DevExpress.Data.SummaryItemType.Sum, c.FieldName, "{0:N2}");
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }
}

/*
 * Provides the product-suggestion popup for the line-item grid gvKalemler and the arithmetic that
 * fills in each item row. PopupGetirForCell queries candidate product names with a price and VAT
 * rate, then shows them in a borderless popup under the active cell editor. Clicking or
 * double-clicking a suggestion calls SecimiUygulaForGrid, which writes the choice into the focused
 * row or a new row and then recomputes it through HesaplaSatir. The popup form, its grid and the
 * _isPopupOpen flag are shared by these methods, and InitPopup must run before PopupGetirForCell,
 * which uses _popupGrid and _popupGridView without checking them. SonFiyatiVeKdvGetirSatir fills
 * price and VAT from a barcode, stock code or last movement, and the closing handler saves the
 * grid layouts.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace LORBETOR._4
{
    public partial class frmFisGiris : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Popup window that is shown without taking activation, so keystrokes keep going to the
        /// grid's cell editor while suggestions are visible.
        /// </summary>
        private sealed class NoFocusPopup : Form
        {
            protected override bool ShowWithoutActivation => true;
            /// <summary>
            /// Adds extra extended window-style bits to the base creation parameters, together with
            /// ShowWithoutActivation.
            /// </summary>
            protected override CreateParams CreateParams { get { CreateParams cp = base.CreateParams; cp.ExStyle |= 0x08000080; return cp; } }
        }

        /// <summary>
        /// Recomputes the net, VAT and total amounts of one item row from its quantity, unit price,
        /// discount rate and VAT rate, then calls Hesapla.
        /// </summary>
        private void HesaplaSatir(int rowHandle)
        {
            // Negative handles are skipped unless they belong to the new-item row, so group rows
            // are never written to.
            if (rowHandle < 0 && !gvKalemler.IsNewItemRow(rowHandle)) return;

            // The values handed to the conversion helpers are 1 for quantity, 0 for price and
            // discount, and 20 for the VAT rate.
            decimal miktar = ToDecimalSafe(gvKalemler.GetRowCellValue(rowHandle, "Miktar"), decimal.One);
            decimal birimFiyat = ToDecimalSafe(gvKalemler.GetRowCellValue(rowHandle, "BirimFiyat"), 0);
            decimal iskOran = ToDecimalSafe(gvKalemler.GetRowCellValue(rowHandle, "IskontoOrani"), 0);
            int kdvOran = ToIntSafe(gvKalemler.GetRowCellValue(rowHandle, "KdvOrani"), 20);

            // Example: quantity 2 at price 50 gives gross 100; a 10% discount leaves net 90; 20%
            // VAT adds 18, so the total is 108.
            decimal brutTutar = miktar * birimFiyat;
            decimal iskTutar = brutTutar * (iskOran / 100m);
            decimal netTutar = brutTutar - iskTutar;

            decimal kdvTutari = netTutar * ((decimal)kdvOran / 100m);
            decimal toplamTutar = netTutar + kdvTutari;

            // The handler is detached while the three results are written, so these writes do not
            // re-enter GvKalemler_CellValueChanged; it is attached again right after.
            gvKalemler.CellValueChanged -= GvKalemler_CellValueChanged;
            gvKalemler.SetRowCellValue(rowHandle, "NetTutar", netTutar);
            gvKalemler.SetRowCellValue(rowHandle, "KdvTutari", kdvTutari);
            gvKalemler.SetRowCellValue(rowHandle, "ToplamTutar", toplamTutar);
            gvKalemler.CellValueChanged += GvKalemler_CellValueChanged;

            Hesapla();
        }

        /// <summary>
        /// Builds the popup form and its read-only grid once and wires the click, double-click and
        /// form-level events that apply, delete or hide suggestions.
        /// </summary>
        private void InitPopup()
        {
            // The DimGray background with a one-pixel padding shows as a thin frame around the
            // docked grid, and TopMost keeps the popup above the form.
            _popupForm = new NoFocusPopup
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.Manual,
                ShowInTaskbar = false,
                BackColor = System.Drawing.Color.DimGray,
                Padding = new Padding(1),
                TopMost = true
            };

            _popupGrid = new DevExpress.XtraGrid.GridControl();
            _popupGridView = new DevExpress.XtraGrid.Views.Grid.GridView(_popupGrid);
            _popupGrid.MainView = _popupGridView;
            _popupGrid.Dock = DockStyle.Fill;
            _popupForm.Controls.Add(_popupGrid);

            // Without group panel, indicator or headers and with editing off, the grid is a plain
            // list; the focus rectangle covers the whole row.
            _popupGridView.OptionsView.ShowGroupPanel = false;
            _popupGridView.OptionsView.ShowIndicator = false;
            _popupGridView.OptionsView.ShowColumnHeaders = false;
            _popupGridView.OptionsBehavior.Editable = false;
            _popupGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            _popupGridView.OptionsSelection.MultiSelect = false;
            _popupGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;

            // A click on the Sil cell hides that name permanently; a click on any other cell
            // applies the suggestion at once.
            _popupGridView.RowCellClick += (s, ev) =>
            {
                if (ev.Column.FieldName == "Sil")
                {
                    // An empty name means no database write and no deletion, but the click is
                    // still marked handled.
                    string deleteAck = _popupGridView.GetRowCellValue(ev.RowHandle, "Ürün Adı")?.ToString() ?? "";
                    if (!string.IsNullOrEmpty(deleteAck))
                    {
                        using (SqlConnection c = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            c.Open();
                            // Records the name in GizliAciklamalar unless it is already there.
                            // Each source in the suggestion query excludes names in that table, so
                            // the entry stops appearing in later searches.
                            SqlCommand cmd = new SqlCommand("IF NOT EXISTS (SELECT 1 FROM GizliAciklamalar WHERE Aciklama = @ack) INSERT INTO GizliAciklamalar (Aciklama) VALUES (@ack)", c);
                            cmd.Parameters.AddWithValue("@ack", deleteAck);
                            cmd.ExecuteNonQuery();
                        }
                        // Only the visible popup row is removed here; the underlying item data is
                        // not touched.
                        _popupGridView.DeleteRow(ev.RowHandle);
                    }
                    ev.Handled = true;
                    return;
                }

                SecimiUygulaForGrid(ev.RowHandle);
                ev.Handled = true;
            };

            // Double-click applies whichever popup row has focus, provided it is a data row.
            _popupGridView.DoubleClick += (s, ev) =>
            {
                if (_popupGridView.FocusedRowHandle >= 0)
                {
                    SecimiUygulaForGrid(_popupGridView.FocusedRowHandle);
                }
            };

            // The popup is placed in screen coordinates, so moving the form would leave it behind;
            // it is hidden instead.
            this.LocationChanged += (s, e) => { if (_popupForm != null && _popupForm.Visible) _popupForm.Hide(); };
            // The popup is a separate top-level form that is never added to this form's controls,
            // so it is disposed here explicitly.
            this.FormClosed += (s, e) => { if (_popupForm != null) _popupForm.Dispose(); };
        }

        /// <summary>
        /// Searches suggestions for the text in cellEdit, or lists every candidate when
        /// tumunuGoster is true, and shows or hides the popup to match the result.
        /// </summary>
        private void PopupGetirForCell(TextEdit cellEdit, bool tumunuGoster = false)
        {
            string aranan = cellEdit?.Text?.Trim() ?? "";
            // Empty or whitespace-only text closes the popup unless a full listing was requested.
            if (!tumunuGoster && aranan.Length < 1)
            {
                if (_popupForm != null) _popupForm.Hide();
                _isPopupOpen = false; return;
            }

            // Showing or refreshing the popup can disturb the editor, so the caret position is
            // saved here and restored in the BeginInvoke below.
            int cursorPos = cellEdit != null ? cellEdit.SelectionStart : 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;

                    // Drops any candidate whose text equals a variant master card's stock name,
                    // even when that text comes from line items or account movements.
                    string svaFilter = "t.Aciklama NOT IN (SELECT s_va.StokAdi FROM dbo.Stoklar s_va WHERE ISNULL(s_va.VaryantAnaKartiMi, 0) = 1 AND s_va.StokAdi IS NOT NULL)";
                    string whereClause, sql;
                    if (tumunuGoster)
                    {
                        whereClause = "WHERE " + svaFilter;
                    }
                    else
                    {
                        whereClause = "WHERE t.Aciklama LIKE @ara AND " + svaFilter;
                    }

                    // Candidates t are the union of three sources, duplicates removed: active
                    // stock names (no variant masters, and not closed for sale or for purchase
                    // depending on @isAlis), receipt line product names, and account movement
                    // descriptions, each with its own keyword exclusions. For each name, B.Fiyat
                    // is the newest of three prices: the latest account movement, the latest
                    // receipt line outside the two cancelled types, and the stock card. A related
                    // text matches when it equals the name or continues with " (" or " - ", so
                    // "Vida" matches "Vida (10'lu)". The stock card row is dated 1900-01-01, so it
                    // wins only when no dated price exists, and on an equal date and time an
                    // account movement (Oncelik 1) beats a receipt line. In purchase mode the card
                    // price is AlisFiyati when positive, else SatisFiyati when positive, else
                    // AlisFiyati. A name with no price gets 0. KdvOrani is taken from the stock
                    // card first, then the newest receipt line, then the newest account movement,
                    // and is 0 if none has a positive rate.
                    sql = $@"
                SELECT t.Aciklama AS [Ürün Adı],
                ISNULL((
                    SELECT TOP 1 x.BirimFiyat
                    FROM (
                        SELECT TOP 1 CAST(ch.Tarih AS DATE) AS Gun, ch.Tarih, ch.HareketID AS Sira, 1 AS Oncelik, ch.BirimFiyat
                        FROM CariHareketler ch
                        LEFT JOIN Stoklar s0 ON s0.StokID = ch.StokID
                        WHERE (ch.Aciklama = t.Aciklama
                               OR ch.Aciklama LIKE t.Aciklama + N' (%'
                               OR ch.Aciklama LIKE t.Aciklama + N' - %'
                               OR s0.StokAdi = t.Aciklama)
                          AND ch.BirimFiyat > 0
                          AND ch.Aciklama NOT LIKE N'Mobilden Gelen Teklif - %Tahsilat%'
                        ORDER BY CAST(ch.Tarih AS DATE) DESC, ch.HareketID DESC
                        UNION ALL
                        SELECT TOP 1 CAST(f.Tarih AS DATE) AS Gun, f.Tarih, fk.KalemID AS Sira, 2 AS Oncelik, fk.BirimFiyat
                        FROM FisKalemleri fk
                        INNER JOIN Fisler f ON f.FisID = fk.FisID
                        LEFT JOIN Stoklar s1 ON s1.StokID = fk.StokID
                        WHERE (fk.UrunAdi = t.Aciklama
                               OR fk.UrunAdi LIKE t.Aciklama + N' (%'
                               OR fk.UrunAdi LIKE t.Aciklama + N' - %'
                               OR s1.StokAdi = t.Aciklama)
                          AND fk.BirimFiyat > 0
                          AND f.FisTuru NOT IN (N'İptal Edilen Teklif', N'İptal Edilen Teslimat')
                        ORDER BY CAST(f.Tarih AS DATE) DESC, fk.KalemID DESC
                        UNION ALL
                        SELECT TOP 1 CAST('1900-01-01' AS DATE) AS Gun, CAST('1900-01-01' AS DATETIME) AS Tarih, s2.StokID AS Sira, 3 AS Oncelik,
                               CASE WHEN @isAlis = 1 AND s2.AlisFiyati > 0 THEN s2.AlisFiyati
                                    WHEN s2.SatisFiyati > 0 THEN s2.SatisFiyati
                                    ELSE s2.AlisFiyati END AS BirimFiyat
                        FROM Stoklar s2
                        WHERE s2.StokAdi = t.Aciklama AND s2.AktifMi = 1 AND (s2.SatisFiyati > 0 OR s2.AlisFiyati > 0)
                    ) x
                    ORDER BY x.Gun DESC, x.Tarih DESC, x.Oncelik ASC, x.Sira DESC
                ), 0) AS [B.Fiyat],
                (
                    COALESCE(
                        (SELECT TOP 1 KdvOrani FROM Stoklar s WHERE s.StokAdi = t.Aciklama AND s.AktifMi = 1 AND s.KdvOrani > 0),
                        (SELECT TOP 1 KdvOrani FROM FisKalemleri f WHERE f.UrunAdi = t.Aciklama AND f.KdvOrani > 0 ORDER BY f.KalemID DESC),
                        (SELECT TOP 1 KDVOrani FROM CariHareketler c WHERE (c.Aciklama = t.Aciklama OR c.Aciklama LIKE t.Aciklama + N' (%' OR c.Aciklama LIKE t.Aciklama + N' - %') AND c.KDVOrani > 0 ORDER BY c.HareketID DESC),
                        0
                    )
                ) AS [KdvOrani],
                N'✕' AS [Sil]
                FROM (
                    SELECT DISTINCT StokAdi AS Aciklama FROM Stoklar 
                    WHERE AktifMi = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0 AND (@isAlis = 1 OR ISNULL(SatisaKapali, 0) = 0) AND (@isAlis = 0 OR ISNULL(AlisaKapali, 0) = 0) 
                      AND StokAdi IS NOT NULL AND StokAdi <> ''
                      AND StokAdi NOT LIKE '%Mobilden Gelen%'
                      AND StokAdi NOT LIKE '%(Saha)%'
                      AND StokAdi NOT LIKE '%saha asistan%'
                      AND StokAdi NOT LIKE '%Yükleme Noktasına%'
                      AND StokAdi NOT LIKE '%Ykleme Noktasna%'
                      AND StokAdi NOT LIKE '%Teslim Edildi%'
                      AND StokAdi NOT LIKE '%Çek%' 
                      AND StokAdi NOT LIKE '[Senet%' 
                      AND StokAdi NOT LIKE '%Senet%' 
                      AND StokAdi NOT LIKE 'AVANS%' 
                      AND StokAdi NOT LIKE '%AVANS%' 
                      AND StokAdi NOT LIKE 'BORÇ%' 
                      AND StokAdi NOT LIKE '%BORÇ%' 
                      AND StokAdi NOT LIKE '%TAHSİLAT%' 
                      AND StokAdi NOT LIKE '%ÖDEME%' 
                      AND StokAdi NOT LIKE '%VİRMAN%' 
                      AND StokAdi NOT LIKE '%BAKİYE%' 
                      AND StokAdi NOT LIKE '%KISMİ%'
                      AND StokAdi NOT LIKE '%NAKİT%'
                      AND StokAdi NOT LIKE '%KREDİ KARTI%'
                      AND StokAdi NOT LIKE '%BANKA%'
                      AND StokAdi NOT IN (SELECT Aciklama FROM GizliAciklamalar)
                    UNION
                    SELECT DISTINCT UrunAdi AS Aciklama FROM FisKalemleri 
                    WHERE UrunAdi IS NOT NULL AND UrunAdi <> '' 
                      AND UrunAdi NOT LIKE '%Mobilden Gelen%' 
                      AND UrunAdi NOT LIKE '%(Saha)%' 
                      AND UrunAdi NOT LIKE '%Yükleme Noktasına%' 
                      AND UrunAdi NOT LIKE '%Ykleme Noktasna%' 
                      AND UrunAdi NOT LIKE '[Çek%' 
                      AND UrunAdi NOT LIKE '%Çek%' 
                      AND UrunAdi NOT LIKE '[Senet%' 
                      AND UrunAdi NOT LIKE '%Senet%' 
                      AND UrunAdi NOT LIKE '%AVANS%' 
                      AND UrunAdi NOT LIKE '%BORÇ%' 
                      AND UrunAdi NOT LIKE '%TAHSİLAT%' 
                      AND UrunAdi NOT LIKE '%ÖDEME%' 
                      AND UrunAdi NOT LIKE '%VİRMAN%' 
                      AND UrunAdi NOT IN (SELECT Aciklama FROM GizliAciklamalar)
                    UNION
                    SELECT DISTINCT Aciklama FROM CariHareketler 
                    WHERE Aciklama IS NOT NULL AND Aciklama <> '' 
                      AND Aciklama NOT IN ('TAHSİLAT', 'ÖDEME', 'GELİR', 'GİDER', 'ÇIKIŞ') 
                      AND Aciklama NOT LIKE '%Fatura%' 
                      AND Aciklama NOT LIKE '%TAHSİLAT%' 
                      AND Aciklama NOT LIKE '%ÖDEME%' 
                      AND Aciklama NOT LIKE '%Fiş No:%' 
                      AND Aciklama NOT LIKE '%İrsaliye%' 
                      AND Aciklama NOT LIKE '%DEVİR%' 
                      AND Aciklama NOT LIKE '%Mobilden Gelen%' 
                      AND Aciklama NOT LIKE '%(Saha)%' 
                      AND Aciklama NOT LIKE '%Yükleme Noktasına%' 
                      AND Aciklama NOT LIKE '%Ykleme Noktasna%' 
                      AND Aciklama NOT LIKE '[Çek%' 
                      AND Aciklama NOT LIKE '%Çek%' 
                      AND Aciklama NOT LIKE '[Senet%' 
                      AND Aciklama NOT LIKE '%Senet%' 
                      AND Aciklama NOT LIKE '%AVANS%' 
                      AND Aciklama NOT LIKE '%BORÇ%' 
                      AND Aciklama NOT LIKE '%VİRMAN%' 
                      AND Aciklama NOT LIKE '%BAKİYE%' 
                      AND Aciklama NOT LIKE '%KISMİ%' 
                      AND Aciklama NOT LIKE '%NAKİT%' 
                      AND Aciklama NOT LIKE '%KREDİ KARTI%' 
                      AND Aciklama NOT LIKE '%BANKA%' 
                      AND Aciklama NOT IN (SELECT Aciklama FROM GizliAciklamalar)
                ) t
                {whereClause}
                ORDER BY t.Aciklama ASC";

                    if (!tumunuGoster)
                    {
                        // Wrapping the trimmed text in % makes it a contains match, so "vid" finds
                        // "Vida".
                        cmd.Parameters.AddWithValue("@ara", "%" + aranan + "%");
                    }
                    // Purchase mode is chosen when _fisTuru contains "Alış"; it affects both which
                    // stock items qualify and which card price is used.
                    cmd.Parameters.AddWithValue("@isAlis", (_fisTuru != null && _fisTuru.Contains("Alış")) ? 1 : 0);
                    cmd.CommandText = sql;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    System.Data.DataTable dtResults = new System.Data.DataTable();
                    da.Fill(dtResults);

                    if (dtResults.Rows.Count > 0)
                    {
                        _popupGrid.DataSource = dtResults;
                        // PopulateColumns rebuilds the columns from each new result table, so
                        // widths, formats and styles must be set again after every search.
                        _popupGridView.PopulateColumns();

                        if (_popupGridView.Columns["Ürün Adı"] != null)
                            _popupGridView.Columns["Ürün Adı"].Width = 260;

                        if (_popupGridView.Columns["B.Fiyat"] != null)
                        {
                            _popupGridView.Columns["B.Fiyat"].Width = 90;
                            _popupGridView.Columns["B.Fiyat"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            // Shows two to five decimals: 1234.5 displays as "1,234.50" and
                            // 0.123456 as "0.12346".
                            _popupGridView.Columns["B.Fiyat"].DisplayFormat.FormatString = "#,##0.00###";
                            _popupGridView.Columns["B.Fiyat"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            _popupGridView.Columns["B.Fiyat"].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        }

                        // The VAT column stays in the data for SecimiUygulaForGrid to read but is
                        // not displayed.
                        if (_popupGridView.Columns["KdvOrani"] != null)
                            _popupGridView.Columns["KdvOrani"].Visible = false;

                        if (_popupGridView.Columns["Sil"] != null)
                        {
                            _popupGridView.Columns["Sil"].Width = 40;
                            _popupGridView.Columns["Sil"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            _popupGridView.Columns["Sil"].AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);
                            _popupGridView.Columns["Sil"].AppearanceCell.ForeColor = System.Drawing.Color.Crimson;
                            _popupGridView.Columns["Sil"].AppearanceCell.Options.UseFont = true;
                            _popupGridView.Columns["Sil"].AppearanceCell.Options.UseForeColor = true;
                        }

                        // If the editor is gone or has no window handle, the results are already
                        // bound but the popup is neither positioned nor shown, and _isPopupOpen is
                        // left unchanged.
                        if (cellEdit == null || !cellEdit.IsHandleCreated) return;

                        Point locationPoint = cellEdit.PointToScreen(new Point(0, cellEdit.Height));
                        int rowH = 25;
                        // Roughly 25 pixels per row plus 10, capped at 200: 3 results give 85
                        // pixels, while 10 results would give 260 and are capped at 200.
                        int height = Math.Min(dtResults.Rows.Count * rowH + 10, 200);

                        _popupForm.Location = locationPoint;
                        // The popup is at least 350 pixels wide even when the cell is narrower.
                        _popupForm.Width = Math.Max(cellEdit.Width, 350);
                        _popupForm.Height = height;

                        if (!_popupForm.Visible) _popupForm.Show();
                        else _popupForm.Refresh();

                        _isPopupOpen = true;

                        // Queued so it runs after the popup has been shown: it returns focus to
                        // the cell editor and puts the caret back where the user was typing.
                        this.BeginInvoke(new System.Action(() =>
                        {
                            if (cellEdit != null && !cellEdit.Focused)
                            {
                                cellEdit.Focus();
                            }
                            if (cellEdit != null)
                            {
                                cellEdit.SelectionStart = cursorPos;
                            }
                        }));
                    }
                    else
                    {
                        if (_popupForm != null) _popupForm.Hide();
                        _isPopupOpen = false;
                    }
                }
            }
            catch
            {
                if (_popupForm != null) _popupForm.Hide();
                _isPopupOpen = false;
            }
        }

        /// <summary>
        /// Applies one popup row to gvKalemler, either updating the focused item row or appending a
        /// new one, then recomputes totals and moves the user to the quantity cell.
        /// </summary>
        private void SecimiUygulaForGrid(int targetPopupRow = -1)
        {
            // A negative argument means the popup's focused row is used; a row outside the popup's
            // range ends the call without changes.
            int currentPopupRow = targetPopupRow >= 0 ? targetPopupRow : _popupGridView.FocusedRowHandle;
            if (currentPopupRow < 0 || currentPopupRow >= _popupGridView.RowCount) return;

            object aciklamaObj = _popupGridView.GetRowCellValue(currentPopupRow, "Ürün Adı");
            object fiyatObj = _popupGridView.GetRowCellValue(currentPopupRow, "B.Fiyat");
            object kdvOraniObj = _popupGridView.GetRowCellValue(currentPopupRow, "KdvOrani");

            string aciklama = aciklamaObj?.ToString() ?? "";
            if (string.IsNullOrWhiteSpace(aciklama)) return;

            decimal fiyat = 0;
            if (fiyatObj != DBNull.Value && fiyatObj != null)
            {
                // The price is parsed from its string form; if parsing fails, fiyat becomes 0.
                decimal.TryParse(fiyatObj.ToString(), out fiyat);
            }

            // Transfer receipts always get VAT 0. Otherwise the popup rate is used when positive,
            // and 20 otherwise, so a suggestion whose KdvOrani fell back to 0 gets 20.
            int kdvOrani = IsTransferFisi() ? 0 : 20;
            if (kdvOraniObj != DBNull.Value && kdvOraniObj != null && !IsTransferFisi())
            {
                int kdvTmp = ToIntSafe(kdvOraniObj, 20);
                if (kdvTmp > 0) kdvOrani = kdvTmp;
            }

            int row = gvKalemler.FocusedRowHandle;

            // A new data row is appended when no data row has focus, when the new-item row has
            // focus, or when the item table is empty.
            if (row < 0 || gvKalemler.IsNewItemRow(row) || dtKalemler.Rows.Count == 0)
            {
                DataRow newRow = dtKalemler.NewRow();
                newRow["UrunAdi"] = aciklama;
                newRow["Miktar"] = 1m;
                // A transfer receipt with a positive exit depot selected uses that depot; every
                // other case asks StokDepoServisi for the default depot.
                int varsayilanDep = (sluCikisDepo != null && IsTransferFisi() && sluCikisDepo.EditValue != null && Convert.ToInt32(sluCikisDepo.EditValue) > 0)
                    ? Convert.ToInt32(sluCikisDepo.EditValue)
                    : StokDepoServisi.VarsayilanDepoIdGetir(null, null);
                newRow["DepoID"] = varsayilanDep;
                newRow["BirimFiyat"] = fiyat;
                newRow["IskontoOrani"] = 0m;
                newRow["KdvOrani"] = kdvOrani;
                newRow["Sil"] = "✕";
                dtKalemler.Rows.Add(newRow);
                // Converts the appended row's data-source index into its view handle, which can
                // differ from the index when the view is sorted.
                row = gvKalemler.GetRowHandle(dtKalemler.Rows.Count - 1);
            }
            else
            {
                if (gvKalemler.ActiveEditor != null)
                {
                    // The name is pushed into the open editor and posted first, so pending editor
                    // text does not overwrite the values written below.
                    gvKalemler.ActiveEditor.EditValue = aciklama;
                    gvKalemler.PostEditor();
                }

                gvKalemler.SetRowCellValue(row, "UrunAdi", aciklama);
                gvKalemler.SetRowCellValue(row, "BirimFiyat", fiyat);
                gvKalemler.SetRowCellValue(row, "KdvOrani", kdvOrani);

                object miObj = gvKalemler.GetRowCellValue(row, "Miktar");
                // An empty or zero quantity is reset to 1 so the row totals are not zero; an
                // existing positive quantity is kept.
                if (miObj == null || miObj == DBNull.Value || ToDecimalSafe(miObj, 0) == 0)
                {
                    gvKalemler.SetRowCellValue(row, "Miktar", 1m);
                }
                object iskObj = gvKalemler.GetRowCellValue(row, "IskontoOrani");
                if (iskObj == null || iskObj == DBNull.Value)
                {
                    gvKalemler.SetRowCellValue(row, "IskontoOrani", 0m);
                }
            }

            // The popup closes before the recomputation so it does not stay over the updated row.
            if (_popupForm != null) _popupForm.Hide();
            _isPopupOpen = false;

            HesaplaSatir(row);
            Hesapla();

            // The handle is copied into its own local before the lambda captures it; the lambda is
            // queued so focus moves to the Miktar cell and its editor opens once the current click
            // or edit event has finished.
            int finalRowHandle = row;
            this.BeginInvoke(new System.Action(() =>
            {
                gvKalemler.FocusedRowHandle = finalRowHandle;
                gvKalemler.FocusedColumn = gvKalemler.Columns["Miktar"];
                gvKalemler.ShowEditor();
            }));
        }

        /// <summary>
        /// Fills the unit price and VAT rate of a row from a typed product text, trying a barcode
        /// or stock-code match first and the last recorded movement second.
        /// </summary>
        private void SonFiyatiVeKdvGetirSatir(int rowHandle, string urunAdi)
        {
            if (string.IsNullOrWhiteSpace(urunAdi)) return;
            try
            {
                bool isAlis = _fisTuru != null && _fisTuru.Contains("Alış");
                var barkodSonuc = StokDepoServisi.BarkodVeyaKodCozumle(urunAdi.Trim(), null, null, true);
                // On a barcode or code match the row's name is replaced by the stock name, and a
                // multiplier above 1 scales the quantity: a typed quantity of 2 with multiplier 12
                // becomes 24, and an empty quantity counts as 1, giving 12.
                if (barkodSonuc.Bulundu)
                {
                    gvKalemler.SetRowCellValue(rowHandle, "UrunAdi", barkodSonuc.StokAdi);
                    object mObj = gvKalemler.GetRowCellValue(rowHandle, "Miktar");
                    decimal mevcutMiktar = mObj != null && mObj != DBNull.Value && ToDecimalSafe(mObj, 0) > 0
                        ? ToDecimalSafe(mObj, 0) : 1m;
                    if (barkodSonuc.Carpan > 1m)
                    {
                        gvKalemler.SetRowCellValue(rowHandle, "Miktar", mevcutMiktar * barkodSonuc.Carpan);
                    }

                    // Purchase receipts prefer the purchase price when it is positive and
                    // otherwise use the effective unit sale price; sales receipts always use the
                    // effective unit sale price. A non-positive result leaves the existing price
                    // as it is.
                    decimal birimFiyatSc = isAlis
                        ? (barkodSonuc.AlisFiyati > 0 ? barkodSonuc.AlisFiyati : barkodSonuc.EfektifBirimSatisFiyati)
                        : barkodSonuc.EfektifBirimSatisFiyati;
                    if (birimFiyatSc > 0)
                    {
                        gvKalemler.SetRowCellValue(rowHandle, "BirimFiyat", birimFiyatSc);
                    }
                    // VAT is overwritten only on non-transfer receipts and only with a positive
                    // rate.
                    if (!IsTransferFisi() && barkodSonuc.KdvOrani > 0)
                    {
                        gvKalemler.SetRowCellValue(rowHandle, "KdvOrani", barkodSonuc.KdvOrani);
                    }
                    HesaplaSatir(rowHandle);
                    Hesapla();
                    return;
                }

                decimal sonFiyat; int sonKdv;
                // Fallback lookup by name: a positive price or VAT rate that is found is written,
                // but this path does not call HesaplaSatir or Hesapla itself.
                if (StokDepoServisi.SonHareketFiyatiVeKdvGetir(urunAdi.Trim(), 0, isAlis, out sonFiyat, out sonKdv, null))
                {
                    if (sonFiyat > 0) gvKalemler.SetRowCellValue(rowHandle, "BirimFiyat", sonFiyat);
                    if (!IsTransferFisi() && sonKdv > 0) gvKalemler.SetRowCellValue(rowHandle, "KdvOrani", sonKdv);
                }
            }
            catch { }
        }

        /// <summary>
        /// Saves the item grid layout when the form closes, passing kapanis as true, and saves the
        /// customer lookup's grid layout only if that lookup has a view.
        /// </summary>
        private void FrmFisGiris_FormClosing(object sender, FormClosingEventArgs e)
        {
            GridLayoutHelper.SaveLayout(gvKalemler, this.Name, "gvKalemler", kapanis: true);
            if (sluCari.Properties.View != null)
                GridLayoutHelper.SaveLayout(sluCari.Properties.View, this.Name, "sluCariView");
        }
    }
}

/*
 * Wires up the warehouse form's three grids and builds the warehouse movement statement.
 * SetupGridBehaviors hooks up selection, double-click, row colouring and the statement's footer
 * sums. Double-clicking a contents row calls DepoEkstresiniAc with the selected warehouse id and
 * that row's stock id. ListeleDepoEkstresi reads the date range and type filter from the form,
 * then queries the carry-forward totals before the start date and the movements inside the range.
 * It builds a table that starts with a carry-forward row (HareketID 0), lists the matching
 * movements with a running on-hand, and ends with a closing row (HareketID -1). Those two marker
 * ids drive the statement's row colours and its footer sums.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace LORBETOR._4
{
    public partial class frmDepoYonetimi : XtraForm
    {
        /// <summary>
        /// Only attaches handlers. The colouring and summary handlers read cells by column name, so
        /// they rely on the bound tables keeping the names VarsayilanMi, Depodaki Mevcut Stok,
        /// HareketID and StokID.
        /// </summary>
        private void SetupGridBehaviors()
        {
            gvDepolar.FocusedRowChanged += (s, e) => DepoSeciminiGuncelle();

            gvDepolar.DoubleClick += (s, e) =>
            {
                // A negative row handle is not a data row in the DevExpress grid, so the
                // double-click opens contents only when a real warehouse row is focused.
                if (gvDepolar.FocusedRowHandle >= 0) DepoIceriginiAc();
            };

            gvDepolar.RowStyle += (s, e) =>
            {
                if (e.RowHandle >= 0)
                {
                    // A missing value counts as not default. Only the default warehouse row gets
                    // the light green background and bold font.
                    bool varsayilanMi = Convert.ToBoolean(gvDepolar.GetRowCellValue(e.RowHandle, "VarsayilanMi") ?? false);
                    if (varsayilanMi)
                    {
                        e.Appearance.BackColor = Color.FromArgb(240, 253, 244);
                        e.Appearance.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
                    }
                }
            };

            gvIcerik.DoubleClick += (s, e) =>
            {
                if (gvIcerik.FocusedRowHandle >= 0)
                {
                    var stokIdCell = gvIcerik.GetRowCellValue(gvIcerik.FocusedRowHandle, "StokID");
                    // The stock id is parsed from the cell's text, so a null or non-numeric cell
                    // does nothing instead of opening a statement.
                    if (stokIdCell != null && int.TryParse(stokIdCell.ToString(), out int stokId))
                    {
                        DepoEkstresiniAc(_seciliDepoID, stokId);
                    }
                }
            };

            gvIcerik.RowStyle += (s, e) =>
            {
                if (e.RowHandle >= 0)
                {
                    // Rows are coloured by on-hand quantity. Below zero gets a pale red background
                    // and dark red text, exactly zero gets grey text, and positive rows keep the
                    // default look. A null cell is read as 0 and so shows grey.
                    decimal mevcut = Convert.ToDecimal(gvIcerik.GetRowCellValue(e.RowHandle, "Depodaki Mevcut Stok") ?? 0m);

                    if (mevcut < 0)
                    {
                        e.Appearance.BackColor = Color.FromArgb(254, 242, 242);
                        e.Appearance.ForeColor = Color.DarkRed;
                    }
                    else if (mevcut == 0)
                    {
                        e.Appearance.ForeColor = Color.Gray;
                    }
                }
            };

            gvEkstre.RowStyle += (s, e) =>
            {
                if (e.RowHandle >= 0)
                {
                    // HareketID marks the rows that ListeleDepoEkstresi builds itself. 0 is the
                    // period-start carry-forward (pale yellow, bold) and -1 is the period-end
                    // closing row (pale slate, bold); real movements keep the default look.
                    int hareketId = Convert.ToInt32(gvEkstre.GetRowCellValue(e.RowHandle, "HareketID") ?? 0);

                    if (hareketId == 0)
                    {
                        e.Appearance.BackColor = Color.FromArgb(254, 249, 195);
                        e.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
                    }
                    else if (hareketId == -1)
                    {
                        e.Appearance.BackColor = Color.FromArgb(241, 245, 249);
                        e.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
                    }
                }
            };

            gvEkstre.DoubleClick += (s, e) =>
            {
                EkstreBelgesiniVeyaKartiniAc();
            };

            gvEkstre.CustomSummaryCalculate += (s, e) =>
            {
                // Only real movement rows are summed; the carry-forward (0) and closing (-1) rows are skipped.
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
                {
                    // Start resets the running total for each recalculation. Calculate is then
                    // called once per row with that row's value of the summary's column.
                    e.TotalValue = 0m;
                }
                else if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
                {
                    int hareketId = Convert.ToInt32(gvEkstre.GetRowCellValue(e.RowHandle, "HareketID") ?? 0);
                    // Null values are skipped because a movement fills only its own direction's
                    // columns and leaves the other direction empty. Example: carry-forward row 0
                    // with 100 in, a 10 entry, a 30 exit and the -1 row give a Giren Miktar footer
                    // of 10 and a Çıkan Miktar footer of 30.
                    if (hareketId != 0 && hareketId != -1 && e.FieldValue != null && e.FieldValue != DBNull.Value)
                        e.TotalValue = Convert.ToDecimal(e.TotalValue) + Convert.ToDecimal(e.FieldValue);
                }
            };
        }

        public void ListeleDepoEkstresi(int depoId, int stokIdFiltresi = 0)
        {
            // A non-positive warehouse id returns silently and leaves whatever statement was shown
            // before.
            if (depoId <= 0) return;

            try
            {
                DateTime bas = dtEkstreBaslangic.DateTime.Date;
                // The upper bound is one tick before midnight after the chosen end date. For
                // example, an end date of 15.03 gives 15.03 23:59:59.9999999, so the inclusive
                // comparison reaches through that whole day.
                DateTime bit = dtEkstreBitis.DateTime.Date.AddDays(1).AddTicks(-1);
                // The type filter is the combo's text, matched against the exact strings in the
                // movement query. Any other non-empty text marks every movement as not matching,
                // so only the carry-forward and closing rows are listed.
                string tur = cmbEkstreTur.Text.Trim();

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // 1. FİLTRE BAŞLANGIÇ TARİHİNE KADAR OLAN DEVİR (DEVİR ÖNCESİ) HESAPLAMASI
                    decimal devirGiren = 0, devirCikan = 0, devirGirisTutar = 0, devirCikisTutar = 0;
                    // The carry-forward sums every movement before the start date regardless of
                    // the type filter, so the opening balance is the warehouse's full stock at
                    // that moment. A stock filter of 0 means all stocks. SUM over no rows gives
                    // NULL, hence ISNULL to 0, and directions other than GİRİŞ and ÇIKIŞ add
                    // nothing.
                    using (SqlCommand cmd = new SqlCommand(@"
                    SELECT 
                        ISNULL(SUM(CASE WHEN HareketYonu = N'GİRİŞ' THEN Miktar ELSE 0 END), 0) AS DevirGiren,
                        ISNULL(SUM(CASE WHEN HareketYonu = N'ÇIKIŞ' THEN Miktar ELSE 0 END), 0) AS DevirCikan,
                        ISNULL(SUM(CASE WHEN HareketYonu = N'GİRİŞ' THEN ToplamTutar ELSE 0 END), 0) AS DevirGirisTutar,
                        ISNULL(SUM(CASE WHEN HareketYonu = N'ÇIKIŞ' THEN ToplamTutar ELSE 0 END), 0) AS DevirCikisTutar
                    FROM dbo.StokHareketleri
                    WHERE DepoID = @depoId AND Tarih < @bas
                      AND (@sid = 0 OR StokID = @sid)", conn))
                    {
                        cmd.Parameters.AddWithValue("@depoId", depoId);
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@sid", stokIdFiltresi);
                        using (SqlDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                devirGiren = Convert.ToDecimal(rdr["DevirGiren"]);
                                devirCikan = Convert.ToDecimal(rdr["DevirCikan"]);
                                devirGirisTutar = Convert.ToDecimal(rdr["DevirGirisTutar"]);
                                devirCikisTutar = Convert.ToDecimal(rdr["DevirCikisTutar"]);
                            }
                        }
                    }

                    // 2. FİLTRELERE UYGUN ASIL CANLI EKSTRE HAREKETLERİ
                    using SqlCommand hareketleriCmd = new SqlCommand(@"
                    SELECT 
                        sh.HareketID,
                        sh.Tarih,
                        sh.HareketYonu,
                        sh.HareketTuru,
                        sh.StokID,
                        s.Barkod,
                        s.StokAdi AS [Stok / Ürün Adı],
                        s.Birim,
                        ISNULL(sh.Miktar, 0) AS Miktar,
                        ISNULL(sh.BirimFiyat, 0) AS BirimFiyat,
                        ISNULL(sh.ToplamTutar, 0) AS ToplamTutar,
                        ISNULL(c.AdSoyad, ISNULL(f.FisNo, '')) AS [Cari / Belge],
                        f.FisNo,
                        CASE 
                            WHEN ch.HareketID IS NOT NULL AND LTRIM(RTRIM(ISNULL(ch.Aciklama, ''))) <> '' THEN ch.Aciklama 
                            ELSE sh.Aciklama 
                        END AS [Açıklama],
                        sh.FisID,
                        sh.CariHareketID,
                        CASE WHEN @tur = N'Tüm Hareketler' OR @tur = N'Tümü' 
                           OR (@tur = N'Alış Faturası' AND sh.HareketTuru LIKE N'%Alış%')
                           OR (@tur = N'Satış Faturası' AND sh.HareketTuru LIKE N'%Satış%')
                           OR (@tur = N'Depolar Arası Transfer' AND sh.HareketTuru LIKE N'%Transfer%')
                           OR (@tur = N'İade' AND sh.HareketTuru LIKE N'%İade%')
                           OR (@tur = N'Sayım / Manuel' AND (sh.HareketTuru LIKE N'%Sayım%' OR sh.HareketTuru LIKE N'%Manuel%')) THEN 1 ELSE 0 END AS TurUygun
                    FROM dbo.StokHareketleri sh
                    INNER JOIN dbo.Stoklar s ON s.StokID = sh.StokID
                    LEFT JOIN dbo.Cariler c ON c.CariID = sh.CariID
                    LEFT JOIN dbo.Fisler f ON f.FisID = sh.FisID
                    LEFT JOIN dbo.CariHareketler ch ON ch.HareketID = sh.CariHareketID
                    WHERE sh.DepoID = @depoId 
                      AND sh.Tarih >= @bas AND sh.Tarih <= @bit
                      AND (@sid = 0 OR sh.StokID = @sid)
                    ORDER BY sh.Tarih ASC, sh.HareketID ASC", conn);

                    // The query returns every in-range movement and computes TurUygun rather than
                    // filtering by type in WHERE. That way, filtered-out movements still reach the
                    // loop and keep the running balance right. Ordering by date and then id makes
                    // the running on-hand accumulate in time order. Cari / Belge falls back from
                    // the account name to the receipt number. The account movement's description
                    // wins over the stock movement's when it is not blank.
                    hareketleriCmd.Parameters.AddWithValue("@depoId", depoId);
                    hareketleriCmd.Parameters.AddWithValue("@bas", bas);
                    hareketleriCmd.Parameters.AddWithValue("@bit", bit);
                    hareketleriCmd.Parameters.AddWithValue("@sid", stokIdFiltresi);
                    // An empty combo is treated as the all-movements choice.
                    hareketleriCmd.Parameters.AddWithValue("@tur", string.IsNullOrEmpty(tur) ? "Tüm Hareketler" : tur);

                    using SqlDataAdapter da = new SqlDataAdapter(hareketleriCmd);
                    DataTable dt = new DataTable();
                    da.Fill(dt);

                    // 3. GİRİŞ / ÇIKIŞ AYRI KOLONLARLA GÖSTERİLECEK EKSTRE TABLOSU
                    DataTable ekstreTablosu = new DataTable();
                    // Entry and exit get separate quantity, price and amount columns. The four id
                    // columns are kept for the row markers and the double-click lookups, and are
                    // hidden after binding.
                    ekstreTablosu.Columns.Add("HareketID", typeof(int));
                    ekstreTablosu.Columns.Add("FisID", typeof(int));
                    ekstreTablosu.Columns.Add("StokID", typeof(int));
                    ekstreTablosu.Columns.Add("CariHareketID", typeof(int));
                    ekstreTablosu.Columns.Add("Tarih", typeof(DateTime));
                    ekstreTablosu.Columns.Add("Fiş No", typeof(string));
                    ekstreTablosu.Columns.Add("Hareket Türü", typeof(string));
                    ekstreTablosu.Columns.Add("Stok / Ürün Adı", typeof(string));
                    ekstreTablosu.Columns.Add("Birim", typeof(string));
                    ekstreTablosu.Columns.Add("Giren Miktar", typeof(decimal));
                    ekstreTablosu.Columns.Add("Giriş Fiyat", typeof(decimal));
                    ekstreTablosu.Columns.Add("Giriş Tutar", typeof(decimal));
                    ekstreTablosu.Columns.Add("Çıkan Miktar", typeof(decimal));
                    ekstreTablosu.Columns.Add("Çıkış Fiyat", typeof(decimal));
                    ekstreTablosu.Columns.Add("Çıkış Tutar", typeof(decimal));
                    ekstreTablosu.Columns.Add("Kalan Depo Mevcudu", typeof(decimal));
                    ekstreTablosu.Columns.Add("Cari / Belge", typeof(string));
                    ekstreTablosu.Columns.Add("Açıklama", typeof(string));

                    // The running on-hand starts at the carry-forward net. For example, 100 in and
                    // 25 out before the start date start the balance at 75. The four period totals
                    // count only the movements that get a row.
                    decimal liveMevcut = devirGiren - devirCikan;
                    decimal donemGirenToplam = 0;
                    decimal donemCikanToplam = 0;
                    decimal donemGirisTutarToplam = 0;
                    decimal donemCikisTutarToplam = 0;

                    // DEVİR (DEVİR ÖNCESİ) SATIRI EKLE
                    var devirRow = ekstreTablosu.NewRow();
                    // The carry-forward row shows the before-start entry and exit quantities and
                    // amounts, and its ids of 0 mark it for styling and footer exclusion. Its
                    // price columns stay empty.
                    devirRow["HareketID"] = 0;
                    devirRow["FisID"] = 0;
                    devirRow["StokID"] = 0;
                    devirRow["CariHareketID"] = 0;
                    devirRow["Tarih"] = bas;
                    devirRow["Fiş No"] = "-";
                    devirRow["Hareket Türü"] = "--- DÖNEM BAŞI DEVİR ---";
                    devirRow["Stok / Ürün Adı"] = "-";
                    devirRow["Birim"] = "";
                    devirRow["Giren Miktar"] = devirGiren;
                    devirRow["Giriş Tutar"] = devirGirisTutar;
                    devirRow["Çıkan Miktar"] = devirCikan;
                    devirRow["Çıkış Tutar"] = devirCikisTutar;
                    devirRow["Kalan Depo Mevcudu"] = liveMevcut;
                    devirRow["Cari / Belge"] = "DEVİR BAKİYESİ";
                    devirRow["Açıklama"] = $"Filtre başlangıç tarihine ({bas:dd.MM.yyyy}) kadar olan devir";
                    ekstreTablosu.Rows.Add(devirRow);

                    foreach (DataRow row in dt.Rows)
                    {
                        string yon = row["HareketYonu"]?.ToString() ?? "";
                        decimal miktar = Convert.ToDecimal(row["Miktar"]);
                        decimal fiyat = Convert.ToDecimal(row["BirimFiyat"]);
                        decimal tutar = Convert.ToDecimal(row["ToplamTutar"]);

                        // A movement of another type than the one chosen gets no row, but still
                        // moves the running on-hand, so the balances stay the warehouse's real
                        // stock like the carry-forward.
                        if (Convert.ToInt32(row["TurUygun"]) == 0)
                        {
                            liveMevcut += yon == "GİRİŞ" ? miktar : yon == "ÇIKIŞ" ? -miktar : 0;
                            continue;
                        }

                        var dataRow = ekstreTablosu.NewRow();
                        dataRow["HareketID"] = row["HareketID"];
                        // Null foreign keys are stored as 0, so the lookup columns hold a number
                        // on every movement row.
                        dataRow["FisID"] = row["FisID"] != DBNull.Value ? row["FisID"] : 0;
                        dataRow["StokID"] = row["StokID"] != DBNull.Value ? row["StokID"] : 0;
                        dataRow["CariHareketID"] = row["CariHareketID"] != DBNull.Value ? row["CariHareketID"] : 0;
                        dataRow["Tarih"] = Convert.ToDateTime(row["Tarih"]);
                        dataRow["Fiş No"] = row["FisNo"]?.ToString() ?? "";
                        dataRow["Hareket Türü"] = row["HareketTuru"]?.ToString() ?? "";
                        dataRow["Stok / Ürün Adı"] = row["Stok / Ürün Adı"]?.ToString() ?? "";
                        dataRow["Birim"] = row["Birim"]?.ToString() ?? "";
                        dataRow["Cari / Belge"] = row["Cari / Belge"]?.ToString() ?? "";
                        dataRow["Açıklama"] = row["Açıklama"]?.ToString() ?? "";

                        // Direction matching is exact and case-sensitive. A direction other than
                        // GİRİŞ or ÇIKIŞ still gets a row, but with empty quantity columns and an
                        // unchanged balance.
                        if (yon == "GİRİŞ")
                        {
                            dataRow["Giren Miktar"] = miktar;
                            dataRow["Giriş Fiyat"] = fiyat;
                            dataRow["Giriş Tutar"] = tutar;

                            liveMevcut += miktar;
                            donemGirenToplam += miktar;
                            donemGirisTutarToplam += tutar;
                        }
                        else if (yon == "ÇIKIŞ")
                        {
                            dataRow["Çıkan Miktar"] = miktar;
                            dataRow["Çıkış Fiyat"] = fiyat;
                            dataRow["Çıkış Tutar"] = tutar;

                            liveMevcut -= miktar;
                            donemCikanToplam += miktar;
                            donemCikisTutarToplam += tutar;
                        }

                        // Each row carries the on-hand after its own movement. For example, the
                        // balance reads 75, then 85 after a 10 entry, then 55 after a 30 exit.
                        dataRow["Kalan Depo Mevcudu"] = liveMevcut;
                        ekstreTablosu.Rows.Add(dataRow);
                    }

                    // SON BAKİYE (DÖNEM SONU) SATIRI EKLE
                    var sonBakiyeRow = ekstreTablosu.NewRow();
                    // The closing row shows only the period's listed entries and exits, not the
                    // carry-forward. Its balance is the carry-forward plus the net of all the
                    // period's movements, whichever type is listed. For example, 75 + 10 − 30 = 55.
                    sonBakiyeRow["HareketID"] = -1;
                    sonBakiyeRow["FisID"] = 0;
                    sonBakiyeRow["StokID"] = 0;
                    sonBakiyeRow["CariHareketID"] = 0;
                    // The closing row is dated at the upper bound, the last tick of the end date,
                    // so it sorts after every listed movement when the grid is ordered by date.
                    sonBakiyeRow["Tarih"] = bit;
                    sonBakiyeRow["Fiş No"] = "-";
                    sonBakiyeRow["Hareket Türü"] = "--- DÖNEM SONU BAKİYE ---";
                    sonBakiyeRow["Stok / Ürün Adı"] = "-";
                    sonBakiyeRow["Birim"] = "";
                    sonBakiyeRow["Giren Miktar"] = donemGirenToplam;
                    sonBakiyeRow["Giriş Tutar"] = donemGirisTutarToplam;
                    sonBakiyeRow["Çıkan Miktar"] = donemCikanToplam;
                    sonBakiyeRow["Çıkış Tutar"] = donemCikisTutarToplam;
                    sonBakiyeRow["Kalan Depo Mevcudu"] = liveMevcut;
                    sonBakiyeRow["Cari / Belge"] = "DÖNEM SONU";
                    sonBakiyeRow["Açıklama"] = $"Seçili dönem sonundaki ({bit:dd.MM.yyyy}) toplam mevcut";
                    ekstreTablosu.Rows.Add(sonBakiyeRow);

                    // Grid Kontrolüne Bağlama
                    gcEkstre.DataSource = ekstreTablosu;

                    // Sütun Format Ayarları
                    if (gvEkstre.Columns["HareketID"] != null) gvEkstre.Columns["HareketID"].Visible = false;
                    // Each column lookup is null-checked, so a column missing from the grid is
                    // skipped instead of throwing. The id columns stay in the data source for the
                    // handlers but are not shown.
                    if (gvEkstre.Columns["FisID"] != null) gvEkstre.Columns["FisID"].Visible = false;
                    if (gvEkstre.Columns["StokID"] != null) gvEkstre.Columns["StokID"].Visible = false;
                    if (gvEkstre.Columns["CariHareketID"] != null) gvEkstre.Columns["CariHareketID"].Visible = false;

                    if (gvEkstre.Columns["Tarih"] != null)
                    {
                        gvEkstre.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        gvEkstre.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                        gvEkstre.Columns["Tarih"].Width = 115;
                    }
                    if (gvEkstre.Columns["Birim"] != null)
                    {
                        gvEkstre.Columns["Birim"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        gvEkstre.Columns["Birim"].Width = 55;
                    }
                    // The grid footer adds only movement rows, skipping the carry-forward and
                    // closing rows, so it matches the period totals shown in the labels below.
                    if (gvEkstre.Columns["Giren Miktar"] != null)
                    {
                        gvEkstre.Columns["Giren Miktar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        gvEkstre.Columns["Giren Miktar"].DisplayFormat.FormatString = "N2";
                        gvEkstre.Columns["Giren Miktar"].AppearanceCell.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                        gvEkstre.Columns["Giren Miktar"].AppearanceCell.ForeColor = Color.ForestGreen;
                        // Clearing before adding stops repeated loads from stacking a second
                        // footer item on the column. The Custom type routes the total through the
                        // CustomSummaryCalculate handler.
                        gvEkstre.Columns["Giren Miktar"].Summary.Clear();
                        gvEkstre.Columns["Giren Miktar"].Summary.Add(DevExpress.Data.SummaryItemType.Custom, "Giren Miktar", "{0:N2}");
                    }
                    if (gvEkstre.Columns["Çıkan Miktar"] != null)
                    {
                        gvEkstre.Columns["Çıkan Miktar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        gvEkstre.Columns["Çıkan Miktar"].DisplayFormat.FormatString = "N2";
                        gvEkstre.Columns["Çıkan Miktar"].AppearanceCell.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                        gvEkstre.Columns["Çıkan Miktar"].AppearanceCell.ForeColor = Color.Firebrick;
                        gvEkstre.Columns["Çıkan Miktar"].Summary.Clear();
                        gvEkstre.Columns["Çıkan Miktar"].Summary.Add(DevExpress.Data.SummaryItemType.Custom, "Çıkan Miktar", "{0:N2}");
                    }
                    // The balance column is only formatted and gets no footer, because adding up
                    // running balances would double-count stock.
                    if (gvEkstre.Columns["Kalan Depo Mevcudu"] != null)
                    {
                        gvEkstre.Columns["Kalan Depo Mevcudu"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        gvEkstre.Columns["Kalan Depo Mevcudu"].DisplayFormat.FormatString = "N2";
                        gvEkstre.Columns["Kalan Depo Mevcudu"].AppearanceCell.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
                        gvEkstre.Columns["Kalan Depo Mevcudu"].AppearanceCell.ForeColor = Color.MidnightBlue;
                    }

                    // The labels use the listed movements' totals, the same figures as the closing
                    // row's in and out columns. So Net Değişim can differ from closing minus
                    // carry-forward when a type filter hides movements. For example, with a
                    // carry-forward of 75, listed movements of +10 and −30 and a hidden 5 exit,
                    // the label shows −20 while the balance drops by 25 to 50.
                    lblEkstreTopGiris.Text = $"Dönem Giriş: {donemGirenToplam:N2} ADET";
                    lblEkstreTopCikis.Text = $"Dönem Çıkış: {donemCikanToplam:N2} ADET";
                    lblEkstreNetBakiye.Text = $"Net Değişim: {donemGirenToplam - donemCikanToplam:N2} ADET";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failed connection or query, is reported in a message
                // box. A failure before the grid is bound leaves the earlier statement on screen.
                XtraMessageBox.Show("Depo hareket ekstresi yüklenemedi: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Builds a movement statement for one stock item and binds it to the gvHareketler grid. It adds an
 * opening carry-over row, one row per movement in the chosen date range, and a closing totals row.
 * Alongside it keeps a running quantity, a weighted average cost, the stock value and a cumulative
 * profit. EkstreHareketiAc sends the focused statement row to a voucher form, to the
 * account-movement editor, or to deletion. The other methods act on the focused gvStoklar row
 * through SeciliStokIdGetir, after permission and license checks. When a dialog returns OK, each
 * action calls Listele and, where the statement is involved, EkstreyiDoldur(_seciliStokID) again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraReports.UI;
using DevExpress.Utils.Menu;

namespace LORBETOR._4
{
    public partial class frmStokYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Runs three queries on one open connection: the totals before the range, the rows inside
        /// the range, and the item's AlisFiyati. It then builds the display table in memory. The
        /// opening row gets HareketID -1 and the closing row -2. Because EkstreHareketiAc ignores
        /// ids of zero or less, these two rows can never be opened or deleted.
        /// </summary>
        private void EkstreyiDoldur(int stokId)
        {
            // A non-positive id returns at once, so the grid keeps whatever it showed before and
            // no query runs.
            if (stokId <= 0) return;
            try
            {
                DateTime bas = dtBaslangic.DateTime.Date;
                // bit is one tick before the midnight after the dtBitis day. It is the inclusive
                // upper bound in the range query and its date is shown on the closing row.
                DateTime bit = dtBitis.DateTime.Date.AddDays(1).AddTicks(-1);
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();

                    // 1. DEVİR HESABI (Tarih başlangıçtan önceki toplam)
                    decimal dvrGirenMiktar = 0m, dvrGirisTutar = 0m, dvrCikanMiktar = 0m, dvrCikisTutar = 0m;
                    // Sums every movement strictly before the range start, split by direction.
                    // ISNULL turns an item with no earlier movements into four zeros instead of
                    // NULLs.
                    string devirSql = @"
                    SELECT 
                        ISNULL(SUM(CASE WHEN HareketYonu = N'GİRİŞ' THEN Miktar ELSE 0 END), 0) AS DevirGirenMiktar,
                        ISNULL(SUM(CASE WHEN HareketYonu = N'GİRİŞ' THEN ToplamTutar ELSE 0 END), 0) AS DevirGirisTutar,
                        ISNULL(SUM(CASE WHEN HareketYonu = N'ÇIKIŞ' THEN Miktar ELSE 0 END), 0) AS DevirCikanMiktar,
                        ISNULL(SUM(CASE WHEN HareketYonu = N'ÇIKIŞ' THEN ToplamTutar ELSE 0 END), 0) AS DevirCikisTutar
                    FROM dbo.StokHareketleri
                    WHERE StokID = @sid AND Tarih < @bas";
                    using (SqlCommand cmdDevir = new SqlCommand(devirSql, con))
                    {
                        cmdDevir.Parameters.AddWithValue("@sid", stokId);
                        cmdDevir.Parameters.AddWithValue("@bas", bas);
                        using (SqlDataReader rdr = cmdDevir.ExecuteReader())
                        {
                            // An aggregate without GROUP BY returns exactly one row. If reading
                            // fails to produce it, all four carry-over values stay 0.
                            if (rdr.Read())
                            {
                                dvrGirenMiktar = Convert.ToDecimal(rdr["DevirGirenMiktar"]);
                                dvrGirisTutar = Convert.ToDecimal(rdr["DevirGirisTutar"]);
                                dvrCikanMiktar = Convert.ToDecimal(rdr["DevirCikanMiktar"]);
                                dvrCikisTutar = Convert.ToDecimal(rdr["DevirCikisTutar"]);
                            }
                        }
                    }

                    // 2. EKSTRE SATIRLARINI ÇEK
                    string sql = @"
                    SELECT 
                        sh.HareketID,
                        sh.Tarih,
                        sh.HareketYonu,
                        sh.HareketTuru,
                        d.DepoAdi,
                        ISNULL(sh.Miktar, 0) AS Miktar,
                        ISNULL(sh.BirimFiyat, 0) AS BirimFiyat,
                        ISNULL(sh.ToplamTutar, 0) AS ToplamTutar,
                        ISNULL(c.AdSoyad, ISNULL(f.FisNo, '')) AS CariVeFis,
                        CASE 
                            WHEN ch.HareketID IS NOT NULL AND LTRIM(RTRIM(ISNULL(ch.Aciklama, ''))) <> '' THEN ch.Aciklama 
                            ELSE sh.Aciklama 
                        END AS Aciklama,
                        sh.FisID,
                        sh.CariHareketID
                    FROM dbo.StokHareketleri sh
                    LEFT JOIN dbo.Depolar d ON d.DepoID = sh.DepoID
                    LEFT JOIN dbo.Cariler c ON c.CariID = sh.CariID
                    LEFT JOIN dbo.Fisler f ON f.FisID = sh.FisID
                    LEFT JOIN dbo.CariHareketler ch ON ch.HareketID = sh.CariHareketID
                    WHERE sh.StokID = @sid AND sh.Tarih >= @bas AND sh.Tarih <= @bit
                    ORDER BY sh.Tarih ASC, sh.HareketID ASC";

                    // In the row query, a linked account movement's description replaces
                    // sh.Aciklama only when it exists and is not blank. CariVeFis prefers the
                    // account name and falls back to the voucher number. Ordering by date and then
                    // HareketID fixes the order in which the running balances are applied below.
                    using (SqlCommand cmd = new SqlCommand(sql, con))
                    {
                        cmd.Parameters.AddWithValue("@sid", stokId);
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        {
                            // dtIslenmis holds the raw rows and dtStokEkstre the rows shown to the
                            // user. The columns of dtStokEkstre are addressed by these exact names
                            // elsewhere, for example "Hareket Türü", "Açıklama", "FisID" and
                            // "CariHareketID" in EkstreHareketiAc. Renaming a column breaks those
                            // lookups.
                            DataTable dtIslenmis = new DataTable();
                            da.Fill(dtIslenmis);

                            DataTable dtStokEkstre = new DataTable();
                            dtStokEkstre.Columns.Add("HareketID", typeof(int));
                            dtStokEkstre.Columns.Add("FisID", typeof(int));
                            dtStokEkstre.Columns.Add("CariHareketID", typeof(int));
                            dtStokEkstre.Columns.Add("HareketYonu", typeof(string));
                            dtStokEkstre.Columns.Add("Tarih", typeof(DateTime));
                            dtStokEkstre.Columns.Add("Depo", typeof(string));
                            dtStokEkstre.Columns.Add("Hareket Türü", typeof(string));
                            dtStokEkstre.Columns.Add("Cari / Belge", typeof(string));
                            dtStokEkstre.Columns.Add("Açıklama", typeof(string));
                            dtStokEkstre.Columns.Add("Giren Miktar", typeof(decimal));
                            dtStokEkstre.Columns.Add("Giriş Fiyat", typeof(decimal));
                            dtStokEkstre.Columns.Add("Giriş Tutar", typeof(decimal));
                            dtStokEkstre.Columns.Add("Çıkan Miktar", typeof(decimal));
                            dtStokEkstre.Columns.Add("Çıkış Fiyat", typeof(decimal));
                            dtStokEkstre.Columns.Add("Çıkış Tutar", typeof(decimal));
                            dtStokEkstre.Columns.Add("Kalan Miktar", typeof(decimal));
                            dtStokEkstre.Columns.Add("Kalan Tutar", typeof(decimal));
                            dtStokEkstre.Columns.Add("Kâr Akışı", typeof(decimal));

                            // AlisFiyati is the fallback unit cost whenever no priced incoming
                            // data exists. It stays 0 if the item row is missing or the value is
                            // NULL.
                            decimal baslangicAlisFiyati = 0m;
                            using (SqlCommand cmdAlis = new SqlCommand("SELECT ISNULL(AlisFiyati, 0) FROM dbo.Stoklar WHERE StokID = @sid", con))
                            {
                                cmdAlis.Parameters.AddWithValue("@sid", stokId);
                                object oAlis = cmdAlis.ExecuteScalar();
                                if (oAlis != null && oAlis != DBNull.Value) baslangicAlisFiyati = Convert.ToDecimal(oAlis);
                            }

                            // Opening position. For example, 10 units in for 500 and 4 units out
                            // before the range give a balance of 6 and an average of 500 / 10 =
                            // 50.0000. With no priced incoming history, the average stays at
                            // AlisFiyati.
                            decimal bakiyeMiktar = dvrGirenMiktar - dvrCikanMiktar;
                            decimal avgCost = baslangicAlisFiyati;
                            if (dvrGirenMiktar > 0 && dvrGirisTutar > 0) avgCost = Math.Round(dvrGirisTutar / dvrGirenMiktar, 4);
                            decimal activeAvgCost = avgCost > 0 ? avgCost : baslangicAlisFiyati;

                            decimal bakiyeKalanMiktar = bakiyeMiktar;
                            // Stock value is quantity times average cost, rounded to 2 places. A
                            // zero or negative quantity is valued at 0 rather than at a negative
                            // amount.
                            decimal bakiyeKalanTutar = bakiyeKalanMiktar > 0 ? Math.Round(bakiyeKalanMiktar * activeAvgCost, 2) : 0m;
                            // Opening profit is outgoing revenue minus outgoing quantity at the
                            // current average. Continuing the example, 4 units out for 280 give
                            // 280 - 4 × 50 = 80. All earlier exits are costed at this single
                            // average, not at the cost in force at the time of each exit.
                            decimal donemKari = dvrCikisTutar - Math.Round(dvrCikanMiktar * activeAvgCost, 2);

                            // In/out columns on the opening row are filled only when positive, so
                            // zero values show as blanks rather than 0.
                            DataRow rDevir = dtStokEkstre.NewRow();
                            rDevir["HareketID"] = -1;
                            rDevir["Tarih"] = bas;
                            rDevir["Açıklama"] = "DÖNEM ÖNCESİ STOK DEVRİ";
                            if (dvrGirenMiktar > 0) rDevir["Giren Miktar"] = dvrGirenMiktar;
                            if (dvrGirisTutar > 0) rDevir["Giriş Tutar"] = dvrGirisTutar;
                            if (dvrCikanMiktar > 0) rDevir["Çıkan Miktar"] = dvrCikanMiktar;
                            if (dvrCikisTutar > 0) rDevir["Çıkış Tutar"] = dvrCikisTutar;
                            rDevir["Kalan Miktar"] = bakiyeKalanMiktar;
                            rDevir["Kalan Tutar"] = bakiyeKalanTutar;
                            rDevir["Kâr Akışı"] = donemKari;
                            dtStokEkstre.Rows.Add(rDevir);

                            // These period-only totals feed the closing row and, together with the
                            // carry-over, the summary labels.
                            decimal sumGiris = 0m, sumGirisTutar = 0m, sumCikis = 0m, sumCikisTutar = 0m;

                            foreach (DataRow r in dtIslenmis.Rows)
                            {
                                // The SQL ISNULL wrappers guarantee numeric values for quantity,
                                // price and total, so the conversions receive numbers.
                                string hrktYonu = r["HareketYonu"]?.ToString() ?? "";
                                decimal miktar = Convert.ToDecimal(r["Miktar"] ?? 0m);
                                decimal birimFiyat = Convert.ToDecimal(r["BirimFiyat"] ?? 0m);
                                decimal toplamTutar = Convert.ToDecimal(r["ToplamTutar"] ?? 0m);

                                // A movement stored with no total but with a quantity and a price
                                // gets one computed, e.g. 3 × 12.50 = 37.50. A stored non-zero
                                // total is kept even if it differs from quantity × price.
                                if (toplamTutar == 0 && miktar > 0 && birimFiyat > 0) toplamTutar = Math.Round(miktar * birimFiyat, 2);

                                decimal rGiren = 0m, rGirF = 0m, rGirT = 0m, rCikan = 0m, rCikF = 0m, rCikT = 0m;

                                // Directions are compared exactly to "GİRİŞ" and "ÇIKIŞ". A row
                                // with any other value is still listed, but with zero in/out
                                // amounts and unchanged balances and profit.
                                if (hrktYonu == "GİRİŞ")
                                {
                                    rGiren = miktar; rGirF = birimFiyat; rGirT = toplamTutar;
                                    sumGiris += rGiren; sumGirisTutar += rGirT;

                                    // When the balance is zero or negative, the old average is
                                    // dropped and restarts at this entry's unit price, or at
                                    // AlisFiyati if the price is not positive. Otherwise a
                                    // weighted average is used: a balance of 6 at 50 (value 300)
                                    // plus 4 in for 240 gives (300 + 240) / 10 = 54.0000.
                                    if (bakiyeKalanMiktar <= 0)
                                    {
                                        avgCost = rGirF > 0 ? rGirF : baslangicAlisFiyati;
                                    }
                                    else
                                    {
                                        decimal prevVal = bakiyeKalanMiktar * avgCost;
                                        decimal newCount = bakiyeKalanMiktar + rGiren;
                                        if (newCount > 0) avgCost = Math.Round((prevVal + rGirT) / newCount, 4);
                                    }
                                    // The balance is increased only after the average is computed,
                                    // because the weighting needs the quantity before this entry.
                                    bakiyeKalanMiktar += rGiren;
                                    bakiyeKalanTutar = bakiyeKalanMiktar > 0 ? Math.Round(bakiyeKalanMiktar * avgCost, 2) : 0m;
                                }
                                else if (hrktYonu == "ÇIKIŞ")
                                {
                                    rCikan = miktar; rCikF = birimFiyat; rCikT = toplamTutar;
                                    sumCikis += rCikan; sumCikisTutar += rCikT;

                                    // An exit never changes the average; it is only costed against
                                    // it. For example, 2 units out for 130 at an average of 54
                                    // cost 108, so this row adds 22 to the cumulative profit. If
                                    // both the average and AlisFiyati are 0, the whole revenue
                                    // counts as profit.
                                    decimal usingCost = (avgCost > 0 ? avgCost : (baslangicAlisFiyati > 0 ? baslangicAlisFiyati : 0m));
                                    decimal exactCost = Math.Round(rCikan * usingCost, 2);
                                    decimal rowKar = rCikT - exactCost;
                                    donemKari += rowKar;

                                    // The balance can go negative here. The stock value is then
                                    // shown as 0 until a later entry brings the quantity back
                                    // above zero.
                                    bakiyeKalanMiktar -= rCikan;
                                    bakiyeKalanTutar = bakiyeKalanMiktar > 0 ? Math.Round(bakiyeKalanMiktar * avgCost, 2) : 0m;
                                }

                                // Unlike the opening and closing rows, movement rows always carry
                                // numeric in/out values, with zeros where a side does not apply.
                                // FisID and CariHareketID stay DBNull when absent, and
                                // EkstreHareketiAc uses that to choose its path.
                                DataRow rNew = dtStokEkstre.NewRow();
                                rNew["HareketID"] = Convert.ToInt32(r["HareketID"]);
                                if (r["FisID"] != DBNull.Value) rNew["FisID"] = Convert.ToInt32(r["FisID"]);
                                if (r["CariHareketID"] != DBNull.Value) rNew["CariHareketID"] = Convert.ToInt32(r["CariHareketID"]);

                                rNew["HareketYonu"] = hrktYonu;
                                rNew["Tarih"] = Convert.ToDateTime(r["Tarih"]);
                                rNew["Depo"] = r["DepoAdi"]?.ToString() ?? "";
                                rNew["Hareket Türü"] = r["HareketTuru"]?.ToString() ?? "";
                                rNew["Cari / Belge"] = r["CariVeFis"]?.ToString() ?? "";
                                rNew["Açıklama"] = r["Aciklama"]?.ToString() ?? "";
                                rNew["Giren Miktar"] = rGiren;
                                rNew["Giriş Fiyat"] = rGirF;
                                rNew["Giriş Tutar"] = rGirT;
                                rNew["Çıkan Miktar"] = rCikan;
                                rNew["Çıkış Fiyat"] = rCikF;
                                rNew["Çıkış Tutar"] = rCikT;
                                rNew["Kalan Miktar"] = bakiyeKalanMiktar;
                                rNew["Kalan Tutar"] = bakiyeKalanTutar;
                                rNew["Kâr Akışı"] = donemKari;

                                dtStokEkstre.Rows.Add(rNew);
                            }

                            // The closing row repeats the final running balance, value and profit.
                            // Its in/out columns hold only the period sums, without the
                            // carry-over.
                            DataRow rSum = dtStokEkstre.NewRow();
                            rSum["HareketID"] = -2;
                            rSum["Tarih"] = bit.Date;
                            rSum["Açıklama"] = "DÖNEM SONU STOK BAKİYESİ";
                            if (sumGiris > 0) rSum["Giren Miktar"] = sumGiris;
                            if (sumGirisTutar > 0) rSum["Giriş Tutar"] = sumGirisTutar;
                            if (sumCikis > 0) rSum["Çıkan Miktar"] = sumCikis;
                            if (sumCikisTutar > 0) rSum["Çıkış Tutar"] = sumCikisTutar;
                            rSum["Kalan Miktar"] = bakiyeKalanMiktar;
                            rSum["Kalan Tutar"] = bakiyeKalanTutar;
                            rSum["Kâr Akışı"] = donemKari;
                            dtStokEkstre.Rows.Add(rSum);

                            // ForceInitialize makes the view create its columns before they are
                            // checked. If "Giren Miktar" is still missing, the columns are rebuilt
                            // from the table.
                            gcHareketler.DataSource = dtStokEkstre;
                            gcHareketler.ForceInitialize();

                            if (gvHareketler.Columns["Giren Miktar"] == null)
                            {
                                gvHareketler.Columns.Clear();
                                gvHareketler.PopulateColumns();
                            }

                            // The saved layout is restored first and the technical columns are
                            // hidden afterwards. This way a saved layout cannot make them visible
                            // again.
                            GridLayoutHelper.RestoreLayout(gvHareketler, this.Name, "gvHareketlerV4");
                            UygulaCariTarziGridGorunumu();

                            // The four technical columns are also removed from the customization
                            // form, so the user cannot show them again. They stay readable through
                            // GetRowCellValue.
                            foreach (string gzNames in new[] { "HareketID", "FisID", "CariHareketID", "HareketYonu" })
                            {
                                if (gvHareketler.Columns[gzNames] != null)
                                {
                                    gvHareketler.Columns[gzNames].Visible = false;
                                    gvHareketler.Columns[gzNames].OptionsColumn.ShowInCustomizationForm = false;
                                }
                            }

                            // Quantity columns are matched before the generic decimal check,
                            // because they are decimal too and would otherwise get the fixed
                            // two-decimal "N2" format.
                            foreach (GridColumn col in gvHareketler.Columns)
                            {
                                if (col.FieldName == "Tarih")
                                {
                                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                    col.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                                }
                                else if (col.FieldName == "Giren Miktar" || col.FieldName == "Çıkan Miktar" || col.FieldName == "Kalan Miktar")
                                {
                                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                    col.DisplayFormat.FormatString = "#,##0.##";
                                }
                                else if (col.ColumnType == typeof(decimal) || col.ColumnType == typeof(double))
                                {
                                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                    col.DisplayFormat.FormatString = "N2";
                                }
                            }
                            // Sorting is disabled because the running balance, value and profit
                            // columns only make sense in the date and HareketID order in which
                            // they were built.
                            gvHareketler.OptionsCustomization.AllowSort = false;

                            // The labels add the carry-over to the period sums, giving totals up
                            // to the end date. For example, 10 in before the range plus 4 in
                            // during it shows 14.
                            decimal displayGiris = dvrGirenMiktar + sumGiris;
                            decimal displayCikis = dvrCikanMiktar + sumCikis;
                            lblEkstreGiris.Text = $"Top. Giriş: {displayGiris:N2}";
                            lblEkstreCikis.Text = $"Top. Çıkış: {displayCikis:N2}";
                            lblEkstreBakiye.Text = $"Kalan Stok: {bakiyeKalanMiktar:N2}";
                            // A negative remaining stock is shown in dark red.
                            lblEkstreBakiye.ForeColor = bakiyeKalanMiktar >= 0 ? Color.DarkBlue : Color.DarkRed;

                            // With at least two rows, focus goes to the row before the closing
                            // row. That is the last movement, or the opening row when the period
                            // has no movements.
                            if (gvHareketler.RowCount > 1)
                            {
                                gvHareketler.FocusedRowHandle = gvHareketler.RowCount - 2;
                                gvHareketler.MakeRowVisible(gvHareketler.FocusedRowHandle);
                            }
                            else if (gvHareketler.RowCount > 0)
                            {
                                gvHareketler.FocusedRowHandle = gvHareketler.RowCount - 1;
                                gvHareketler.MakeRowVisible(gvHareketler.FocusedRowHandle);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any connection, query or conversion error is reported in a message box and not
                // rethrown.
                XtraMessageBox.Show("Ekstre yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The method does nothing for group or invalid row handles and for the synthetic opening
        /// and closing rows, whose ids are -1 and -2.
        /// </summary>
        private void EkstreHareketiAc()
        {
            if (gvHareketler.FocusedRowHandle < 0) return;
            object oHareketID = gvHareketler.GetRowCellValue(gvHareketler.FocusedRowHandle, "HareketID");
            if (oHareketID == null || oHareketID == DBNull.Value) return;
            int id = Convert.ToInt32(oHareketID);
            if (id <= 0) return;

            // 1. FİŞ HAREKETİ İSE FİŞ EKRANINI AÇ
            object oFisID = gvHareketler.GetRowCellValue(gvHareketler.FocusedRowHandle, "FisID");
            // The voucher type starts as the grid's "Hareket Türü" text, then "HareketTuru", then
            // "Fiş". A successful lookup in Fisler replaces it. Any error in that lookup is
            // swallowed and the grid value is kept.
            if (oFisID != null && oFisID != DBNull.Value && int.TryParse(oFisID.ToString(), out int fid) && fid > 0)
            {
                string fisTuru = gvHareketler.GetRowCellValue(gvHareketler.FocusedRowHandle, "Hareket Türü")?.ToString() ?? gvHareketler.GetRowCellValue(gvHareketler.FocusedRowHandle, "HareketTuru")?.ToString() ?? "Fiş";

                try
                {
                    using (SqlConnection conFis = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conFis.Open();
                        using (SqlCommand cmdFis = new SqlCommand("SELECT FisTuru FROM dbo.Fisler WHERE FisID = @fid", conFis))
                        {
                            cmdFis.Parameters.AddWithValue("@fid", fid);
                            object resFisTuru = cmdFis.ExecuteScalar();
                            if (resFisTuru != null && resFisTuru != DBNull.Value)
                                fisTuru = resFisTuru.ToString();
                        }
                    }
                }
                catch { }

                // Case-insensitive substring checks choose the form. "Sayım" is tested first, so a
                // type containing both words opens the count form. Both special forms require the
                // CokluDepoTransfer license feature.
                if (fisTuru.IndexOf("Sayım", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    if (!LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this))
                        return;

                    using (frmDepoSayimFisi fSayim = new frmDepoSayimFisi(0, fid))
                    {
                        if (fSayim.ShowDialog(this) == DialogResult.OK)
                        {
                            Listele();
                            EkstreyiDoldur(_seciliStokID);
                        }
                    }
                }
                else if (fisTuru.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    if (!LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this))
                        return;

                    using (frmDepoTransfer fTransfer = new frmDepoTransfer(0, fid, 0, 0, 0m))
                    {
                        if (fTransfer.ShowDialog(this) == DialogResult.OK)
                        {
                            Listele();
                            EkstreyiDoldur(_seciliStokID);
                        }
                    }
                }
                else
                {
                    // Any other type opens the general voucher form with that type and id. The
                    // finally block disposes it whether the dialog closes normally or throws.
                    frmFisGiris fFis = new frmFisGiris(fisTuru, fid, 0);
                    try
                    {
                        fFis.StartPosition = FormStartPosition.CenterParent;
                        if (fFis.ShowDialog(this) == DialogResult.OK)
                        {
                            Listele();
                            EkstreyiDoldur(_seciliStokID);
                        }
                    }
                    finally
                    {
                        if (fFis != null) fFis.Dispose();
                    }
                }
                // Returning here keeps voucher-linked rows from ever reaching the delete path
                // below.
                return;
            }


            // 2. CARİ HAREKET İSE CARİ HAREKET DEĞİŞTİR-SİL
            object oCariHareketID = gvHareketler.GetRowCellValue(gvHareketler.FocusedRowHandle, "CariHareketID");
            // The inner join finds nothing if the account movement or its account no longer
            // exists. cariId then stays 0, nothing opens, and the return still prevents deletion.
            // Errors in this lookup are not caught here.
            if (oCariHareketID != null && oCariHareketID != DBNull.Value && int.TryParse(oCariHareketID.ToString(), out int cHareketId) && cHareketId > 0)
            {
                int cariId = 0;
                string cariTipi = "";

                using (SqlConnection conS = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conS.Open();
                    using (SqlCommand cmdS = new SqlCommand("SELECT ch.CariID, c.CariTipi FROM CariHareketler ch INNER JOIN Cariler c ON c.CariID = ch.CariID WHERE ch.HareketID = @hid", conS))
                    {
                        cmdS.Parameters.AddWithValue("@hid", cHareketId);
                        using (SqlDataReader rdr = cmdS.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                cariId = Convert.ToInt32(rdr["CariID"]);
                                cariTipi = rdr["CariTipi"]?.ToString() ?? "";
                            }
                        }
                    }
                }

                if (cariId > 0)
                {
                    using (frmHareketGirDegistirSil f = new frmHareketGirDegistirSil(cariId, cariTipi, cHareketId, false, 0))
                    {
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            Listele();
                            EkstreyiDoldur(_seciliStokID);
                        }
                    }
                }
                return;
            }

            // 3. BAĞIMSIZ MANUEL STOK HAREKETİ İSE DOĞRUDAN SİL
            string hrktTuru = gvHareketler.GetRowCellValue(gvHareketler.FocusedRowHandle, "Hareket Türü")?.ToString() ?? "Manuel Hareket";
            string hrktAciklama = gvHareketler.GetRowCellValue(gvHareketler.FocusedRowHandle, "Açıklama")?.ToString() ?? "";

            if (XtraMessageBox.Show($"'{hrktTuru}' ({hrktAciklama}) kaydını silmek istiyor musunuz?", "Manuel Stok Hareketini Sil", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                using (SqlConnection conDel = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conDel.Open();
                    using (SqlCommand cmdDel = new SqlCommand("DELETE FROM StokHareketleri WHERE HareketID = @hid", conDel))
                    {
                        cmdDel.Parameters.AddWithValue("@hid", id);
                        cmdDel.ExecuteNonQuery();
                    }
                }
                Listele();
                EkstreyiDoldur(_seciliStokID);
            }
        }
        /// <summary>
        /// Uses the "ofis.stokSil" permission. The new state comes from the grid's "Durum" text:
        /// "Pasif" sets AktifMi to 1, and any other value, including a missing one that defaults to
        /// "Aktif", sets it to 0.
        /// </summary>
        private void PasifDurumDegistir()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.stokSil", null)) return;
            int id = SeciliStokIdGetir();
            if (id <= 0) return;

            int oldH = gvStoklar.FocusedRowHandle;
            string durum = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "Durum")?.ToString() ?? "Aktif";
            bool isPasif = durum == "Pasif";

            string msg = isPasif
                ? "Seçili stok kartı AKTİF duruma getirilecek. Emin misiniz?"
                : "Seçili stok kartı PASİF duruma getirilecek. Emin misiniz?";

            if (XtraMessageBox.Show(msg, "Durum Değiştir", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    using (SqlCommand cmd = new SqlCommand("UPDATE Stoklar SET AktifMi = @a WHERE StokID = @id", con))
                    {
                        cmd.Parameters.AddWithValue("@a", isPasif ? 1 : 0);
                        cmd.Parameters.AddWithValue("@id", id);
                        cmd.ExecuteNonQuery();
                    }
                }
                // Passing the id and the old row handle lets Listele restore the selection after
                // reloading.
                Listele(id, oldH);
            }
        }
        /// <summary>
        /// The current KirmiziListe value is read from the database rather than the grid, so a
        /// stale grid cannot cause a wrong toggle. A NULL value counts as false and becomes 1.
        /// </summary>
        private void KirmiziListeDegistir()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.stokSil", null)) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.KirmiziListeVeRisk, true, this)) return;
            int id = SeciliStokIdGetir();
            if (id <= 0) return;

            int oldH = gvStoklar.FocusedRowHandle;
            try
            {
                bool anlikDeger = false;
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    using (SqlCommand cmd = new SqlCommand("SELECT ISNULL(KirmiziListe, 0) FROM Stoklar WHERE StokID = @id", con))
                    {
                        cmd.Parameters.AddWithValue("@id", id);
                        object res = cmd.ExecuteScalar();
                        if (res != null && res != DBNull.Value) anlikDeger = Convert.ToBoolean(res);
                    }

                    // Veritabanındaki anlık değeri tersine çevirerek (Toggle) güncelleme yapar
                    using (SqlCommand cmdUpdate = new SqlCommand("UPDATE Stoklar SET KirmiziListe = @k WHERE StokID = @id", con))
                    {
                        cmdUpdate.Parameters.AddWithValue("@k", !anlikDeger ? 1 : 0);
                        cmdUpdate.Parameters.AddWithValue("@id", id);
                        cmdUpdate.ExecuteNonQuery();
                    }
                }
                Listele(id, oldH);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Kırmızı liste güncelleme hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Returns 0 when no data row is focused or the StokID value does not parse as an int.
        /// Every caller treats a value of 0 or less as "nothing selected".
        /// </summary>
        private int SeciliStokIdGetir()
        {
            if (gvStoklar.FocusedRowHandle >= 0)
            {
                object val = gvStoklar.GetRowCellValue(gvStoklar.FocusedRowHandle, "StokID");
                if (val != null && int.TryParse(val.ToString(), out int id)) return id;
            }
            return 0;
        }

        /// <summary>
        /// Passing 0 opens an empty card. After saving, the list reselects the new item, or keeps
        /// the current selection if the form reports no saved id.
        /// </summary>
        private void btnYeni_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.stokEkle", null)) return;
            using (frmStokKarti f = new frmStokKarti(0))
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    Listele(f.KaydedilenStokID > 0 ? f.KaydedilenStokID : _seciliStokID);
                }
            }
        }

        /// <summary>
        /// The old row handle is kept so the reloaded list can return to the same position.
        /// </summary>
        private void btnDuzenle_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.stokDuzenle", null)) return;
            int id = SeciliStokIdGetir();
            if (id <= 0) { XtraMessageBox.Show("Lütfen düzenlemek istediğiniz ürünü seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }

            int oldH = gvStoklar.FocusedRowHandle;
            using (frmStokKarti f = new frmStokKarti(id))
            {
                if (f.ShowDialog() == DialogResult.OK) Listele(f.KaydedilenStokID > 0 ? f.KaydedilenStokID : id, oldH);
            }
        }
        private void btnHareketler_Click(object sender, EventArgs e) { EkstreEkraninaGec(); }
        /// <summary>
        /// The selected id may be 0 when nothing is selected. The statement reloads only while the
        /// form is in statement mode and an item is chosen.
        /// </summary>
        private void btnHizliGirisCikis_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoSayim", null)) return;
            using (frmStokHizliGirisCikis frm = new frmStokHizliGirisCikis(SeciliStokIdGetir()))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    Listele();
                    if (_isEkstreModu && _seciliStokID > 0) EkstreyiDoldur(_seciliStokID);
                }
            }
        }

        /// <summary>
        /// A transfer is entered through the general voucher form with the "Depo Transferi" type.
        /// If an item is selected, its name is added first with a quantity of 1.
        /// </summary>
        private void btnDepoTransfer_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoTransfer", null)) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this)) return;

            string seciliUrun = !string.IsNullOrEmpty(_seciliStokAdi) ? _seciliStokAdi : "";
            using (frmFisGiris frmTransfer = new frmFisGiris("Depo Transferi", 0, 0))
            {
                if (!string.IsNullOrEmpty(seciliUrun))
                {
                    frmTransfer.UrunEkle(seciliUrun, 1m);
                }

                if (frmTransfer.ShowDialog() == DialogResult.OK)
                {
                    Listele();
                    if (_isEkstreModu && _seciliStokID > 0)
                    {
                        EkstreyiDoldur(_seciliStokID);
                    }
                }
            }
        }
    }
}

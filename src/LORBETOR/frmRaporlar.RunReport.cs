/*
 * Runs the report chosen on the reports form and shows its result in the grid. It reads the
 * selected report name, saves the outgoing report's grid layout, updates the header, then builds
 * one SQL Server query for that name and fills a DataTable that becomes the grid's data source.
 * The depot and variant builder gets the first chance to supply the SQL; only when it returns
 * nothing does the long if-else chain supply a fixed query, with the picked start and end dates
 * pasted in as yyyy-MM-dd literals. After loading, the two cash books get a synthetic row: an
 * opening balance at the top of the general one and a totals row at the bottom of the detailed
 * one. The grid is then rebuilt while _isLoadingReport is set, a saved layout is restored when a
 * file for it exists, and the display and detail-panel helpers run last. Any exception on this
 * path ends in an error message box.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;

// =========================================================================
// 1. WINFORMS SINIFLARINI TANIMLA (ÇAKIŞMAYI ÖNLEMEK İÇİN)
// =========================================================================
using WinFormsTextBox = System.Windows.Forms.TextBox;
using WinFormsLabel = System.Windows.Forms.Label;
using WinFormsButton = System.Windows.Forms.Button;

// =========================================================================
// 2. DEVEXPRESS SINIFLARINI TANIMLA (ÇAKIŞMAYI ÖNLEMEK İÇİN)
// =========================================================================
using DxColumn = DevExpress.XtraGrid.Columns.GridColumn;

namespace LORBETOR._4
{
    public partial class frmRaporlar : XtraForm
    {
        #region 4. RAPOR GETİRME (GÜNCELLENDİ: DEPO VE ALT DETAY FİLTRESİ EKLENDİ)

        /// <summary>
        /// Click handler that carries the whole report pipeline in order: pick a name, save the old
        /// layout, switch CurrentReportName, build SQL, fill dtMevcutRapor, add synthetic rows for
        /// the cash books, rebuild the grid and scroll. The steps before the try block (header
        /// text, CurrentReportName, depot and detail state) are not rolled back when the query
        /// later fails or when no SQL is found. In those cases the header can name a report whose
        /// data never loaded.
        /// </summary>
        private void BtnRaporGetir_Click(object? sender, EventArgs e)
        {
            // The name returned here is compared against the RAP_ constants in the chain below,
            // and every later decision in this method keys off this string.
            string seciliRaporAdi = GetSelectedReportName();
            // A null or empty name means nothing is selected. Returning here leaves the grid, the
            // header and CurrentReportName exactly as they were, and no layout is saved.
            if (string.IsNullOrEmpty(seciliRaporAdi)) return;

            // The outgoing report's layout is saved only when a report was shown before and its
            // grid still has columns, so the very first run skips it. It has to run before
            // CurrentReportName is reassigned on the next statement, because only at this point
            // does the field still name the report whose columns are on screen. Running the same
            // report again also saves first.
            if (!string.IsNullOrEmpty(CurrentReportName) && gvRaporlar.Columns.Count > 0) SaveCurrentReportLayout();

            // From this point CurrentReportName names the new report, even if the run later fails
            // or finds no SQL for it.
            CurrentReportName = seciliRaporAdi;
            // This runs before GetSeciliDepoId is read on the next statement, so anything it
            // changes in the depot filter is already in place when the id is taken.
            DepoVeAltDetayDurumunuAyarla(seciliRaporAdi);

            // The depot id is read once and used both for the header suffix and as an argument to
            // the depot and variant SQL builder.
            int seciliDepoId = GetSeciliDepoId();
            // The suffix is added only when all three conditions hold: a depot id above zero, a
            // depot lookup control that exists, and a report accepted by
            // SeciliRaporStokVeyaDepoMu. With depot id 3 and a qualifying report, the header
            // becomes the report name followed by two spaces and the lookup's display text in
            // brackets. A depot id of 0 or below, or a report the check rejects, gives an empty
            // suffix.
            string depoEki = (seciliDepoId > 0 && lueDepoFiltre != null && SeciliRaporStokVeyaDepoMu(seciliRaporAdi))
                             ? "  [" + lueDepoFiltre.Text + "]" : "";

            // The header is set before any query runs, so it already shows the new name even when
            // SQL building returns nothing or the query throws.
            lblAktifRaporBaslik.Text = "📊 " + seciliRaporAdi + depoEki;

            // Both dates are rendered as yyyy-MM-dd text and pasted into the SQL as literals, so
            // only the date part of each picker counts. The queries compare them with CAST(... AS
            // DATE) on both ends, which makes the range inclusive of whole days. A movement
            // stamped late in the evening of the end day still matches <= d2.
            string d1 = dateBaslangic.DateTime.ToString("yyyy-MM-dd");
            string d2 = dateBitis.DateTime.ToString("yyyy-MM-dd");

            // Everything from opening the connection to scrolling the grid is inside this try. Any
            // exception, whether from SQL or from the grid, is shown as 'Rapor Hatası' followed by
            // its message, and the method ends. Nothing is retried and the header and
            // CurrentReportName are not reset.
            try
            {
                // One connection serves every database call of this run: the depot and variant
                // builder, the carry-over scalar for the general cash book and the adapter fill.
                // The using block closes it on every exit, including the early return when no SQL
                // is found and any exception caught below.
                using (SqlConnection baglanti = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    baglanti.Open();
                    string sql = "";
                    // devir stays 0 for every report except the general cash book. That branch
                    // overwrites it with the balance before the start date, and the opening row
                    // added after the fill reads it again.
                    decimal devir = 0;

                    // The depot and variant builder gets the open connection, both dates and the
                    // depot id, and it is asked first for every report name. If it returns any
                    // non-empty text, the whole chain below is skipped: a name it handles never
                    // reaches a fixed branch here, and devir is left at 0.
                    sql = YeniDepoVeVaryantRaporSqlOlustur(seciliRaporAdi, baglanti, d1, d2, seciliDepoId);

                    if (string.IsNullOrEmpty(sql))
                    {
                        // The chain compares the selected name with one constant per branch, and
                        // the first equal constant wins. A name with no branch leaves sql empty,
                        // which ends the method at the check after the chain. Many branches paste
                        // d1 and d2 in. About half ignore the picked range entirely, among them
                        // the account-balance lists, the current-stock lists and the cheque and
                        // note lists.
                        if (seciliRaporAdi == RAP_GUN_SONU)
                        {
                            // This gives one row per calendar day. Sales are debit rows on
                            // customers and purchases are credit rows on suppliers. KASA_TIP
                            // accounts count in both collections and payments according to their
                            // transaction type; a cash row mirroring an account's collection or
                            // payment (REF_CARI_HRK:) is left out, as that account's row counts it.
                            // The net cash column repeats the two SUM expressions instead of using
                            // the aliases, because SQL Server cannot refer to aliases within the
                            // same SELECT.
                            sql = $@"SELECT CAST(h.Tarih AS DATE) AS [Tarih], 
                                SUM(CASE WHEN c.CariTipi = N'{MUSTERI}' AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END) AS [{COL_SATISLAR}],
                                SUM(CASE WHEN c.CariTipi = N'{TEDARIKCI}' AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) AS [{COL_ALISLAR}],
                                SUM(CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) AS [Tahsilatlar],
                                SUM(CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END) AS [{COL_OÖDEMELER}],
                                (SUM(CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) - 
                                 SUM(CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END)) AS [{COL_NETKASA}]
                         FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID
                         WHERE ISNULL(h.IslemNotu, '') NOT LIKE 'REF_CARI_HRK:%' AND h.Aciklama NOT LIKE '%İSKONTO%' AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                         GROUP BY CAST(h.Tarih AS DATE) ORDER BY [Tarih] DESC";
                        }
                        else if (seciliRaporAdi == RAP_AYLIK_FINANS_OZET)
                        {
                            // Holds the same six figures as the daily summary, grouped by the
                            // FORMAT(h.Tarih, 'yyyy-MM') key instead of by day. Because that key
                            // is zero-padded text, sorting it DESC puts the newest month first. A
                            // range that starts mid-month gives a partial first month, since the
                            // WHERE still filters by day.
                            sql = $@"SELECT FORMAT(h.Tarih, 'yyyy-MM') AS [Dönem (Yıl-Ay)],
                                SUM(CASE WHEN c.CariTipi = N'{MUSTERI}' AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END) AS [{COL_SATISLAR}],
                                SUM(CASE WHEN c.CariTipi = N'{TEDARIKCI}' AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) AS [{COL_ALISLAR}],
                                SUM(CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) AS [Tahsilatlar],
                                SUM(CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END) AS [{COL_OÖDEMELER}],
                                (SUM(CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) - 
                                 SUM(CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END)) AS [{COL_NETKASA}]
                         FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID
                         WHERE ISNULL(h.IslemNotu, '') NOT LIKE 'REF_CARI_HRK:%' AND h.Aciklama NOT LIKE '%İSKONTO%' AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                         GROUP BY FORMAT(h.Tarih, 'yyyy-MM') ORDER BY [Dönem (Yıl-Ay)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_ISLEMLER)
                        {
                            // Rows whose description contains İSKONTO are left out here, as they
                            // are in the cash and summary reports. They appear only in the
                            // discount report. Mirror cash rows (REF_CARI_HRK:) are left out too,
                            // as in the cash reports, since the account's own row lists that money.
                            sql = $@"SELECT h.HareketID, h.Tarih, c.CariID AS [Cari ID], c.CariKodu AS [Cari Kodu], c.CariTipi AS [Tipi], c.AdSoyad AS [{COL_FIRMA}], h.IslemTipi AS [{COL_ISLEM_TIPI}], h.Aciklama AS [{COL_ISLEM_DETAYI}], 
                                h.Miktar, h.BirimFiyat AS [Fiyat], h.Tutar AS [Toplam Tutar]
                         FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID 
                         WHERE ISNULL(h.IslemNotu, '') NOT LIKE 'REF_CARI_HRK:%' AND h.Aciklama NOT LIKE '%İSKONTO%' AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                         ORDER BY h.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_GENEL_KASA)
                        {
                            // Computes the carry-over for the general cash book: the same
                            // collections-minus-payments expression as the running column, with
                            // the same exclusions, summed over every row dated before d1. Unlike
                            // the report query it has no type test in its WHERE, but the CASE
                            // expressions already yield 0 for every other type and direction
                            // pairing. With no earlier rows both SUMs are NULL, the subtraction is
                            // NULL, and ISNULL turns it into 0.
                            using (SqlCommand cmdD = new SqlCommand($@"SELECT ISNULL(SUM(CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) - 
                                                    SUM(CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END), 0)
                                             FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID
                                             WHERE ISNULL(h.IslemNotu, '') NOT LIKE 'REF_CARI_HRK:%' AND h.Aciklama NOT LIKE '%İSKONTO%' AND CAST(h.Tarih AS DATE) < '{d1}'", baglanti))
                            {
                                // ExecuteScalar returns the one computed value. The ISNULL in the
                                // query keeps it from being DBNull, which Convert.ToDecimal would
                                // reject.
                                devir = Convert.ToDecimal(cmdD.ExecuteScalar());
                            }
                            // The carry-over goes into the next query as a numeric literal, so it
                            // is formatted with the invariant culture: 1234.5 stays 1234.5. A
                            // culture with a comma decimal separator, such as Turkish, would give
                            // 1234,5, which SQL Server would read as two select-list items.
                            string devirStr = devir.ToString(CultureInfo.InvariantCulture);

                            // Each row shows its own collection or payment. The running column
                            // adds the carry-over to a window SUM of collections minus payments,
                            // ordered by date and then HareketID, so rows with the same timestamp
                            // accumulate in a fixed order. The window sees only the rows left
                            // after the WHERE. With a carry-over of 500, a collection of 200 and
                            // then a payment of 50, the running column reads 700 and then 650.
                            // Rows come back oldest first.
                            sql = $@"SELECT h.HareketID, h.Tarih, c.CariID AS [Cari ID], c.CariKodu AS [Cari Kodu], c.CariTipi AS [Tipi], c.AdSoyad AS [{COL_FIRMA}], h.Aciklama AS [{COL_ISLEM_DETAYI}], 
                               CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END AS [Tahsilatlar],
                               CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END AS [{COL_OÖDEMELER}],
                               {devirStr} + SUM(
                                   (CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) - 
                                   (CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END)
                               ) OVER (ORDER BY h.Tarih ASC, h.HareketID ASC) AS [{COL_KASA_YURUYEN}]
                        FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID 
                        WHERE ISNULL(h.IslemNotu, '') NOT LIKE 'REF_CARI_HRK:%' AND h.Aciklama NOT LIKE '%İSKONTO%' AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                          AND (
                              (c.CariTipi = N'{MUSTERI}' AND h.IslemTipi = N'{ALACAK}') OR 
                              (c.CariTipi = N'{TEDARIKCI}' AND h.IslemTipi = N'{BORC}') OR
                              (c.CariTipi = N'{KASA_TIP}')
                          )
                        ORDER BY h.Tarih ASC, h.HareketID ASC";
                        }
                        else if (seciliRaporAdi == RAP_DETAYLI_KASA)
                        {
                            // This has the same columns and ordering as the general cash report,
                            // but the running sum starts from zero instead of a carry-over. It
                            // therefore shows only the movement inside the chosen range; mirror cash
                            // rows are left out as there. A totals row is appended after the query
                            // instead of an opening row.
                            sql = $@"SELECT h.HareketID, h.Tarih, c.CariID AS [Cari ID], c.CariKodu AS [Cari Kodu], c.CariTipi AS [Tipi], c.AdSoyad AS [{COL_FIRMA}], h.Aciklama AS [{COL_ISLEM_DETAYI}], 
                               CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END AS [Tahsilatlar],
                               CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END AS [{COL_OÖDEMELER}],
                               SUM(
                                   (CASE WHEN (c.CariTipi = N'{MUSTERI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{ALACAK}' THEN h.Tutar ELSE 0 END) - 
                                   (CASE WHEN (c.CariTipi = N'{TEDARIKCI}' OR c.CariTipi = N'{KASA_TIP}') AND h.IslemTipi = N'{BORC}' THEN h.Tutar ELSE 0 END)
                               ) OVER (ORDER BY h.Tarih ASC, h.HareketID ASC) AS [{COL_KASA_YURUYEN}]
                        FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID 
                        WHERE ISNULL(h.IslemNotu, '') NOT LIKE 'REF_CARI_HRK:%' AND h.Aciklama NOT LIKE '%İSKONTO%' AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                          AND (
                              (c.CariTipi = N'{MUSTERI}' AND h.IslemTipi = N'{ALACAK}') OR 
                              (c.CariTipi = N'{TEDARIKCI}' AND h.IslemTipi = N'{BORC}') OR
                              (c.CariTipi = N'{KASA_TIP}')
                          )
                        ORDER BY h.Tarih ASC, h.HareketID ASC";
                        }
                        else if (seciliRaporAdi == RAP_COK_SATIS)
                        {
                            // Lists the top 100 sales by total, grouped by description text, so
                            // each distinct description is one product line and two spellings of
                            // the same item are counted apart. Only customer debit rows in the
                            // range count. Descriptions containing the TAHSILAT_LIKE or
                            // OÖDEME_LIKE text are dropped from the grouping.
                            sql = $@"SELECT TOP 100 h.Aciklama AS [{COL_URUN_ISLEM}], 
                                COUNT(h.HareketID) AS [{COL_KAYIT_SAYISI}], 
                                SUM(h.Miktar) AS [{COL_SATILAN_ADET}], 
                                SUM(h.Tutar) AS [{COL_TOPLAM_CIRO}]
                         FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID
                         WHERE c.CariTipi = N'{MUSTERI}' AND h.IslemTipi = N'{BORC}' 
                         AND h.Aciklama NOT LIKE N'%{TAHSILAT_LIKE}%' AND h.Aciklama NOT LIKE N'%{OÖDEME_LIKE}%'
                         AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                         GROUP BY h.Aciklama ORDER BY SUM(h.Tutar) DESC";
                        }
                        else if (seciliRaporAdi == RAP_COK_ALIS)
                        {
                            // Mirrors the best-selling query for purchases: supplier credit rows,
                            // the same description filters and grouping, and the quantity under
                            // COL_ALINAN_ADET. The column name COL_TOPLAM_CIRO is reused here for
                            // the purchase total.
                            sql = $@"SELECT TOP 100 h.Aciklama AS [{COL_URUN_ISLEM}], 
                                COUNT(h.HareketID) AS [{COL_KAYIT_SAYISI}], 
                                SUM(h.Miktar) AS [{COL_ALINAN_ADET}], 
                                SUM(h.Tutar) AS [{COL_TOPLAM_CIRO}]
                         FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID
                         WHERE c.CariTipi = N'{TEDARIKCI}' AND h.IslemTipi = N'{ALACAK}' 
                         AND h.Aciklama NOT LIKE N'%{TAHSILAT_LIKE}%' AND h.Aciklama NOT LIKE N'%{OÖDEME_LIKE}%'
                         AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                         GROUP BY h.Aciklama ORDER BY SUM(h.Tutar) DESC";
                        }
                        else if (seciliRaporAdi == RAP_EN_COK_HAREKET)
                        {
                            // Ranks customers by the number of their debit rows in the range, top
                            // 100, with last transaction date, count and total per customer. Code,
                            // name and phone are added to the GROUP BY so they can be selected
                            // without aggregates; CariID alone already fixes each group.
                            sql = $@"SELECT TOP 100 c.CariID AS [Cari ID], c.CariKodu AS [Cari Kodu], c.AdSoyad AS [{COL_CARI_ADI}], c.Telefon, 
                                MAX(h.Tarih) AS [{COL_SON_ISLEM}],
                                COUNT(h.HareketID) AS [{COL_ISLEM_HACMI}], 
                                SUM(h.Tutar) AS [{COL_TOPLAM_KAZANC}] 
                         FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID 
                         WHERE c.CariTipi = N'{MUSTERI}' AND h.IslemTipi = N'{BORC}'
                         AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                         GROUP BY c.CariID, c.CariKodu, c.AdSoyad, c.Telefon ORDER BY COUNT(h.HareketID) DESC";
                        }
                        else if (seciliRaporAdi == RAP_EN_COK_CIRO)
                        {
                            // Identical to the busiest-customers query except for the name column
                            // alias and the ranking. Here the ranking uses SUM(h.Tutar), so
                            // customers with the highest debit total in the range come first.
                            sql = $@"SELECT TOP 100 c.CariID AS [Cari ID], c.CariKodu AS [Cari Kodu], c.AdSoyad AS [{COL_VIP}], c.Telefon, 
                                MAX(h.Tarih) AS [{COL_SON_ISLEM}],
                                COUNT(h.HareketID) AS [{COL_ISLEM_HACMI}], 
                                SUM(h.Tutar) AS [{COL_TOPLAM_KAZANC}] 
                         FROM CariHareketler h INNER JOIN Cariler c ON h.CariID = c.CariID 
                         WHERE c.CariTipi = N'{MUSTERI}' AND h.IslemTipi = N'{BORC}'
                         AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                         GROUP BY c.CariID, c.CariKodu, c.AdSoyad, c.Telefon ORDER BY SUM(h.Tutar) DESC";
                        }
                        else if (seciliRaporAdi == RAP_ACIK_HESAP)
                        {
                            // Lists current customer receivables from vw_CariListesi: active
                            // customers whose Güncel Bakiye is above zero, largest first, with no
                            // date range. This branch and several below compare with literal text
                            // such as N'Müşteri' instead of the MUSTERI constant, so changing the
                            // constants does not change these filters.
                            sql = "SELECT CariID AS [Cari ID], CariKodu AS [Cari Kodu], [Müşteri Adı], Telefon, [Güncel Bakiye] AS [Bekleyen Alacak (Veresiye)] FROM vw_CariListesi WHERE Tipi = N'Müşteri' AND [Güncel Bakiye] > 0 AND AktifMi = 1 ORDER BY [Güncel Bakiye] DESC";
                        }
                        else if (seciliRaporAdi == RAP_TEDARIKCI_BORC)
                        {
                            // Lists open supplier debts: active suppliers with a negative balance,
                            // shown as positive through ABS and ordered by that size. A balance of
                            // -2500 appears as 2500, ahead of -900 shown as 900.
                            sql = "SELECT CariID AS [Cari ID], CariKodu AS [Cari Kodu], [Müşteri Adı] AS [Tedarikçi Firma], Telefon, ABS([Güncel Bakiye]) AS [Kalanı Borcumuz] FROM vw_CariListesi WHERE Tipi = N'Tedarikçi' AND [Güncel Bakiye] < 0 AND AktifMi = 1 ORDER BY ABS([Güncel Bakiye]) DESC";
                        }
                        else if (seciliRaporAdi == RAP_ISLEM_GORMEYEN)
                        {
                            // The dormant-account cutoff comes from the client clock, two calendar
                            // months before now, pasted in as a yyyy-MM-dd literal, so the date
                            // pickers play no part. Accounts with no last-transaction date are
                            // included through the IS NULL test. Because SQL Server sorts NULL
                            // first in ascending order, those accounts head the list before the
                            // oldest dated ones.
                            sql = $"SELECT CariID AS [Cari ID], CariKodu AS [Cari Kodu], Tipi, [{COL_MUSTERI_ADI}], Telefon, [{COL_SON_ISLEM_T}] AS [{COL_SON_HAREKET}] FROM vw_CariListesi WHERE ([{COL_SON_ISLEM_T}] < '{DateTime.Now.AddMonths(-2):yyyy-MM-dd}' OR [{COL_SON_ISLEM_T}] IS NULL) AND AktifMi = 1 ORDER BY [{COL_SON_ISLEM_T}] ASC";
                        }
                        else if (seciliRaporAdi == RAP_RISKLI_CARILER)
                        {
                            // Lists active accounts that are red-listed or whose absolute balance
                            // exceeds a positive limit; ABS lets the test work for either sign of
                            // balance. With a limit of 1000 and a balance of -1500, the excess is
                            // 500 and the rate is 500 / 1000 * 100 = 50.0. Both CASEs compute only
                            // when Limiti > 0, so a zero limit gives 0. Delay counts days to now
                            // from the latest credit-type row, or from the first movement when
                            // none exists; with no movements it is 0. The ELSE label is reached
                            // only by rows that passed the WHERE through the limit test.
                            sql = @"SELECT 
                                 v.CariID AS [Cari ID], 
                                 v.CariKodu AS [Cari Kodu], 
                                 v.Tipi, 
                                 v.[Müşteri Adı], 
                                 v.Telefon,
                                 v.Limiti AS [Borç Limiti], 
                                 v.[Güncel Bakiye],
                                 CASE WHEN v.Limiti > 0 AND ABS(v.[Güncel Bakiye]) > v.Limiti 
                                      THEN (ABS(v.[Güncel Bakiye]) - v.Limiti) ELSE 0 END AS [Limit Aşım Tutarı],
                                 CASE WHEN v.Limiti > 0 AND ABS(v.[Güncel Bakiye]) > v.Limiti 
                                      THEN CAST(ROUND(((ABS(v.[Güncel Bakiye]) - v.Limiti) / v.Limiti) * 100.0, 1) AS DECIMAL(18,1)) ELSE 0 END AS [Aşım Oranı (%)],
                                 (SELECT MAX(h.Tarih) FROM CariHareketler h WHERE h.CariID = v.CariID AND (h.IslemTipi = N'Alacak' OR h.IslemTipi LIKE N'%Alacak%')) AS [Son Tahsilat T.],
                                 ISNULL(DATEDIFF(DAY, 
                                     COALESCE(
                                         (SELECT MAX(h.Tarih) FROM CariHareketler h WHERE h.CariID = v.CariID AND (h.IslemTipi = N'Alacak' OR h.IslemTipi LIKE N'%Alacak%')),
                                         (SELECT MIN(h.Tarih) FROM CariHareketler h WHERE h.CariID = v.CariID)
                                     ), GETDATE()), 0) AS [Gecikme (Gün)],
                                 CASE 
                                     WHEN v.KirmiziListe = 1 AND v.Limiti > 0 AND ABS(v.[Güncel Bakiye]) > v.Limiti THEN N'Kırmızı Liste + Limit Aşımı'
                                     WHEN v.KirmiziListe = 1 THEN N'Kırmızı Liste' 
                                     ELSE N'Limit Aşımı' 
                                 END AS [Risk Durumu]
                          FROM vw_CariListesi v
                          WHERE v.AktifMi = 1 AND (v.KirmiziListe = 1 OR (v.Limiti > 0 AND ABS(v.[Güncel Bakiye]) > v.Limiti))
                          ORDER BY [Limit Aşım Tutarı] DESC, ABS(v.[Güncel Bakiye]) DESC";
                        }
                        else if (seciliRaporAdi == RAP_ALACAK_YASLANDIRMA)
                        {
                            // Ages the receivables of active customers with a positive balance.
                            // The derived table T computes GecikmeGun once so the outer CASE can
                            // bucket it, since SQL Server cannot reuse a column alias within the
                            // same SELECT. Buckets are tested from the top: 95 days falls in the
                            // 90+ group, 45 in 30 - 59, and 29 stays in 0 - 29. Risk checks the
                            // red list before the limit, so unlike the risky-accounts report a row
                            // never shows both labels at once. Oldest delay comes first.
                            sql = @"SELECT 
                                 T.CariID AS [Cari ID],
                                 T.CariKodu AS [Cari Kodu],
                                 T.[Müşteri Adı],
                                 T.Telefon,
                                 T.Limiti AS [Borç Limiti],
                                 T.[Güncel Bakiye],
                                 CASE WHEN T.Limiti > 0 AND T.[Güncel Bakiye] > T.Limiti THEN (T.[Güncel Bakiye] - T.Limiti) ELSE 0 END AS [Limit Aşım Tutarı],
                                 T.SonSatisTarihi AS [Son Satış Tarihi],
                                 T.SonTahsilatTarihi AS [Son Tahsilat Tarihi],
                                 T.GecikmeGun AS [Gecikme (Gün)],
                                 CASE 
                                     WHEN T.GecikmeGun >= 90 THEN N'90+ Gün (Kritik Gecikme)'
                                     WHEN T.GecikmeGun >= 60 THEN N'60 - 89 Gün (Yüksek Gecikme)'
                                     WHEN T.GecikmeGun >= 30 THEN N'30 - 59 Gün (Gecikmede)'
                                     ELSE N'0 - 29 Gün (Normal / Güncel)'
                                 END AS [Yaşlandırma Grubu],
                                 CASE 
                                     WHEN T.KirmiziListe = 1 THEN N'Kırmızı Liste'
                                     WHEN T.Limiti > 0 AND T.[Güncel Bakiye] > T.Limiti THEN N'Limit Aşımı'
                                     ELSE N'Normal'
                                 END AS [Risk Durumu]
                          FROM (
                              SELECT 
                                  v.CariID,
                                  v.CariKodu,
                                  v.[Müşteri Adı],
                                  v.Telefon,
                                  v.Limiti,
                                  v.[Güncel Bakiye],
                                  v.KirmiziListe,
                                  (SELECT MAX(h.Tarih) FROM CariHareketler h WHERE h.CariID = v.CariID AND (h.IslemTipi = N'Borç' OR h.IslemTipi LIKE N'%Borç%')) AS SonSatisTarihi,
                                  (SELECT MAX(h.Tarih) FROM CariHareketler h WHERE h.CariID = v.CariID AND (h.IslemTipi = N'Alacak' OR h.IslemTipi LIKE N'%Alacak%')) AS SonTahsilatTarihi,
                                  ISNULL(DATEDIFF(DAY, 
                                      COALESCE(
                                          (SELECT MAX(h.Tarih) FROM CariHareketler h WHERE h.CariID = v.CariID AND (h.IslemTipi = N'Alacak' OR h.IslemTipi LIKE N'%Alacak%')),
                                          (SELECT MIN(h.Tarih) FROM CariHareketler h WHERE h.CariID = v.CariID)
                                      ), GETDATE()), 0) AS GecikmeGun
                              FROM vw_CariListesi v
                              WHERE v.AktifMi = 1 AND v.Tipi = N'Müşteri' AND v.[Güncel Bakiye] > 0
                          ) T
                          ORDER BY T.GecikmeGun DESC, T.[Güncel Bakiye] DESC";
                        }
                        else if (seciliRaporAdi == RAP_VADE_TAAHHUT)
                        {
                            // Lists payment promises whose promise date falls in the range. A
                            // delay is shown only for records still 'Bekliyor' whose date is
                            // before today. DATEDIFF(DAY) counts midnight boundaries, so a waiting
                            // promise dated three calendar days back reads 3, and fulfilled or
                            // future promises read 0.
                            sql = $@"SELECT r.HatirlatmaID AS [ID], c.CariID AS [Cari ID], c.CariKodu AS [Cari Kodu], c.CariTipi AS [Tipi],
                                 c.AdSoyad AS [Cari Adı], c.Telefon, r.TaahhutTarihi AS [Taahhüt Tarihi],
                                 r.AlinacakTutar AS [Taahhüt Tutarı], r.Durum,
                                 CASE WHEN r.Durum = 'Bekliyor' AND CAST(r.TaahhutTarihi AS DATE) < CAST(GETDATE() AS DATE)
                                      THEN DATEDIFF(DAY, r.TaahhutTarihi, GETDATE()) ELSE 0 END AS [Gecikme (Gün)]
                          FROM CariHatirlatmalar r
                          INNER JOIN Cariler c ON r.CariID = c.CariID
                          WHERE CAST(r.TaahhutTarihi AS DATE) >= '{d1}' AND CAST(r.TaahhutTarihi AS DATE) <= '{d2}'
                          ORDER BY r.TaahhutTarihi ASC";
                        }
                        else if (seciliRaporAdi == RAP_BOLGE_ANALIZI)
                        {
                            // Groups balances per city. The city text is trimmed, and NULL or
                            // blank becomes 'Belirtilmemiş', so every unnamed city falls into one
                            // group; the GROUP BY repeats the whole expression because the alias
                            // cannot be used there. Receivables sum only positive customer
                            // balances and debt only negative supplier balances. The net column
                            // adds every active account's signed balance, so a city with a
                            // customer at +300 and a supplier at -200 shows 300, 200 and 100.
                            sql = @"SELECT ISNULL(NULLIF(LTRIM(RTRIM(c.Il)), ''), N'Belirtilmemiş') AS [İl / Bölge],
                                 COUNT(v.CariID) AS [Cari Sayısı],
                                 SUM(CASE WHEN v.Tipi = N'Müşteri' AND v.[Güncel Bakiye] > 0 THEN v.[Güncel Bakiye] ELSE 0 END) AS [Toplam Alacak (TL)],
                                 SUM(CASE WHEN v.Tipi = N'Tedarikçi' AND v.[Güncel Bakiye] < 0 THEN ABS(v.[Güncel Bakiye]) ELSE 0 END) AS [Toplam Borç (TL)],
                                 SUM(v.[Güncel Bakiye]) AS [Net Bakiye (TL)]
                          FROM vw_CariListesi v
                          INNER JOIN Cariler c ON v.CariID = c.CariID
                          WHERE v.AktifMi = 1
                          GROUP BY ISNULL(NULLIF(LTRIM(RTRIM(c.Il)), ''), N'Belirtilmemiş')
                          ORDER BY [Toplam Alacak (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_STOK_ENVANTER)
                        {
                            // Values current inventory per active product. Cost, sale value and
                            // potential profit count only positive stock, so a product at -4
                            // contributes 0 instead of a negative value. With 10 in stock,
                            // purchase price 5 and sale price 8, the three columns read 50, 80 and
                            // 30.
                            sql = $@"SELECT StokID, StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                                 MevcutStok AS [Mevcut Stok], AlisFiyati AS [Alış Fiyatı], SatisFiyati AS [Satış Fiyatı],
                                 (CASE WHEN MevcutStok > 0 THEN MevcutStok * AlisFiyati ELSE 0 END) AS [Envanter Maliyeti (TL)],
                                 (CASE WHEN MevcutStok > 0 THEN MevcutStok * SatisFiyati ELSE 0 END) AS [Envanter Satış Değeri (TL)],
                                 (CASE WHEN MevcutStok > 0 THEN MevcutStok * (SatisFiyati - AlisFiyati) ELSE 0 END) AS [Potansiyel Kâr (TL)]
                          FROM vw_StokListesi
                          WHERE AktifMi = 1
                          ORDER BY [Envanter Satış Değeri (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_DEPO_BAZLI_STOK)
                        {
                            // Rebuilds per-depot stock from movements: GİRİŞ adds, ÇIKIŞ subtracts
                            // and any other direction counts 0. Because of the inner joins, a
                            // product appears in a depot only if it has at least one movement
                            // there, and zero or negative balances are still listed. Total value
                            // uses the sale price, and the balance expression is repeated because
                            // its alias cannot be reused. No date filter applies, so these are
                            // all-time balances.
                            sql = @"SELECT s.StokID, d.DepoKodu AS [Depo Kodu], d.DepoAdi AS [Depo Adı], s.StokKodu AS [Stok Kodu],
                                 s.StokAdi AS [Ürün Adı], s.Kategori, s.Birim,
                                 SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) AS [Depo Mevcudu],
                                 s.AlisFiyati AS [Birim Alış Fiyatı],
                                 s.SatisFiyati AS [Birim Satış Fiyatı],
                                 SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) * s.SatisFiyati AS [Toplam Değer (TL)]
                          FROM StokHareketleri sh
                          INNER JOIN Stoklar s ON sh.StokID = s.StokID
                          INNER JOIN Depolar d ON sh.DepoID = d.DepoID
                          WHERE s.AktifMi = 1
                          GROUP BY s.StokID, d.DepoKodu, d.DepoAdi, s.StokKodu, s.StokAdi, s.Kategori, s.Birim, s.AlisFiyati, s.SatisFiyati
                          ORDER BY d.DepoAdi ASC, s.StokAdi ASC";
                        }
                        else if (seciliRaporAdi == RAP_DEPO_OZET_DEGERLEME)
                        {
                            // Summarizes each depot in two steps. The CTE computes one balance per
                            // depot and product, and its LEFT JOINs keep an active depot with no
                            // movements as a single row with NULL product and NULL balance. The
                            // outer query counts products with a non-zero balance, so negative
                            // balances still raise the variety count, while quantity and value
                            // sums take positive balances only. For an empty depot, COUNT DISTINCT
                            // ignores the NULL and every CASE yields 0, so the depot shows zeros.
                            // A missing responsible person shows '-'.
                            sql = @"WITH DepoUrun AS (
                                    SELECT d.DepoID, d.DepoKodu, d.DepoAdi, d.Yetkili, s.StokID, s.AlisFiyati, s.SatisFiyati,
                                           SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) AS Bakiye
                                    FROM Depolar d
                                    LEFT JOIN StokHareketleri sh ON d.DepoID = sh.DepoID
                                    LEFT JOIN Stoklar s ON sh.StokID = s.StokID
                                    WHERE d.AktifMi = 1
                                    GROUP BY d.DepoID, d.DepoKodu, d.DepoAdi, d.Yetkili, s.StokID, s.AlisFiyati, s.SatisFiyati
                                )
                                SELECT DepoKodu AS [Depo Kodu], DepoAdi AS [Depo Adı], ISNULL(Yetkili, '-') AS [Depo Yetkilisi],
                                       COUNT(DISTINCT CASE WHEN Bakiye <> 0 THEN StokID END) AS [Aktif Ürün Çeşidi],
                                       ISNULL(SUM(CASE WHEN Bakiye > 0 THEN Bakiye ELSE 0 END), 0) AS [Toplam Stok Miktarı],
                                       ISNULL(SUM(CASE WHEN Bakiye > 0 THEN Bakiye * AlisFiyati ELSE 0 END), 0) AS [Envanter Maliyeti (TL)],
                                       ISNULL(SUM(CASE WHEN Bakiye > 0 THEN Bakiye * SatisFiyati ELSE 0 END), 0) AS [Envanter Satış Değeri (TL)],
                                       ISNULL(SUM(CASE WHEN Bakiye > 0 THEN Bakiye * (SatisFiyati - AlisFiyati) ELSE 0 END), 0) AS [Potansiyel Kâr (TL)]
                                FROM DepoUrun
                                GROUP BY DepoKodu, DepoAdi, Yetkili
                                ORDER BY [Envanter Satış Değeri (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_KATEGORI_BAZLI_STOK)
                        {
                            // Totals inventory per category, with NULL or blank categories grouped
                            // as 'Kategorisiz'. The product count includes every active product in
                            // the category, even at zero or negative stock, while quantity and
                            // value sums use positive stock only. A category with products at 5
                            // and -2 therefore shows a count of 2 and a quantity of 5.
                            sql = $@"SELECT ISNULL(NULLIF(LTRIM(RTRIM(Kategori)), ''), N'Kategorisiz') AS [Kategori / Ürün Grubu],
                                 COUNT(StokID) AS [Ürün Çeşidi Sayısı],
                                 SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) AS [Toplam Stok Miktarı],
                                 SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok * AlisFiyati ELSE 0 END) AS [Envanter Maliyeti (TL)],
                                 SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok * SatisFiyati ELSE 0 END) AS [Envanter Satış Değeri (TL)],
                                 SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok * (SatisFiyati - AlisFiyati) ELSE 0 END) AS [Potansiyel Kâr (TL)]
                          FROM vw_StokListesi
                          WHERE AktifMi = 1
                          GROUP BY ISNULL(NULLIF(LTRIM(RTRIM(Kategori)), ''), N'Kategorisiz')
                          ORDER BY [Envanter Satış Değeri (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_STOK_MIZANI)
                        {
                            // Builds a stock ledger per active product from correlated subqueries
                            // over StokHareketleri. Opening is the net of everything before d1, in
                            // and out are sums inside the range, and closing is the net up to d2.
                            // When every movement is GİRİŞ or ÇIKIŞ, opening + in − out = closing,
                            // for example 10 + 5 − 3 = 12. ISNULL turns a product with no
                            // movements into zeros, so every active product is listed.
                            sql = $@"SELECT s.StokID, s.StokKodu AS [Stok Kodu], s.StokAdi AS [Ürün Adı], ISNULL(s.Kategori, '-') AS [Kategori], s.Birim,
                                 ISNULL((SELECT SUM(CASE WHEN sh0.HareketYonu = N'GİRİŞ' THEN sh0.Miktar WHEN sh0.HareketYonu = N'ÇIKIŞ' THEN -sh0.Miktar ELSE 0 END)
                                         FROM StokHareketleri sh0 WHERE sh0.StokID = s.StokID AND CAST(sh0.Tarih AS DATE) < '{d1}'), 0) AS [Dönem Başı Devir],
                                 ISNULL((SELECT SUM(sh1.Miktar) FROM StokHareketleri sh1 WHERE sh1.StokID = s.StokID AND sh1.HareketYonu = N'GİRİŞ'
                                         AND CAST(sh1.Tarih AS DATE) >= '{d1}' AND CAST(sh1.Tarih AS DATE) <= '{d2}'), 0) AS [Dönem İçi Giriş],
                                 ISNULL((SELECT SUM(sh2.Miktar) FROM StokHareketleri sh2 WHERE sh2.StokID = s.StokID AND sh2.HareketYonu = N'ÇIKIŞ'
                                         AND CAST(sh2.Tarih AS DATE) >= '{d1}' AND CAST(sh2.Tarih AS DATE) <= '{d2}'), 0) AS [Dönem İçi Çıkış],
                                 ISNULL((SELECT SUM(CASE WHEN sh3.HareketYonu = N'GİRİŞ' THEN sh3.Miktar WHEN sh3.HareketYonu = N'ÇIKIŞ' THEN -sh3.Miktar ELSE 0 END)
                                         FROM StokHareketleri sh3 WHERE sh3.StokID = s.StokID AND CAST(sh3.Tarih AS DATE) <= '{d2}'), 0) AS [Dönem Sonu Kalan Stok],
                                 ISNULL((SELECT SUM(sh4.ToplamTutar) FROM StokHareketleri sh4 WHERE sh4.StokID = s.StokID AND sh4.HareketYonu = N'ÇIKIŞ'
                                         AND CAST(sh4.Tarih AS DATE) >= '{d1}' AND CAST(sh4.Tarih AS DATE) <= '{d2}'), 0) AS [Dönem İçi Çıkış Tutarı (TL)]
                          FROM Stoklar s
                          WHERE s.AktifMi = 1
                          ORDER BY s.StokAdi ASC";
                        }
                        else if (seciliRaporAdi == RAP_OTOMATIK_SIPARIS_IHTIYAC)
                        {
                            // Builds the reorder list in three CTEs. SatisHizi sums each product's
                            // ÇIKIŞ quantity over the last 30 days of server time, ignoring the
                            // pickers. SonGiris keeps, through rn = 1, each product's latest GİRİŞ
                            // from an account not of type 'Kasa'. Hesap derives EksikMiktar. The
                            // proposal is repeated in the cost column because aliases cannot be
                            // reused. With stock 4, critical level 10 and 30-day sales of 20, the
                            // shortage is 6 and the demand gap is 20 − 4 = 16, so 16 is proposed.
                            // With stock, critical level and sales all 0, the fallback proposes
                            // 10.
                            sql = @"WITH SatisHizi AS (
                                    SELECT sh.StokID,
                                           SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' AND sh.Tarih >= DATEADD(DAY, -30, GETDATE()) THEN sh.Miktar ELSE 0 END) AS Son30GunSatis
                                    FROM StokHareketleri sh
                                    GROUP BY sh.StokID
                                ),
                                SonGiris AS (
                                    SELECT sh.StokID, c.AdSoyad AS TedarikciAdi, sh.Tarih AS SonAlisTarihi,
                                           ROW_NUMBER() OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih DESC, sh.HareketID DESC) AS rn
                                    FROM StokHareketleri sh
                                    INNER JOIN Cariler c ON sh.CariID = c.CariID
                                    WHERE sh.HareketYonu = N'GİRİŞ' AND sh.CariID IS NOT NULL AND c.CariTipi <> N'Kasa'
                                ),
                                Hesap AS (
                                    SELECT v.StokID, v.StokKodu, v.Barkod, v.StokAdi, ISNULL(v.Kategori, N'-') AS Kategori, ISNULL(v.Birim, N'ADET') AS Birim,
                                           ISNULL(v.MevcutStok, 0) AS MevcutStok, ISNULL(v.KritikStok, 0) AS KritikStok,
                                           ISNULL(sh.Son30GunSatis, 0) AS Son30GunSatis,
                                           ISNULL(v.AlisFiyati, 0) AS AlisFiyati,
                                           ISNULL(sg.TedarikciAdi, N'-') AS SonTedarikciAdi,
                                           sg.SonAlisTarihi,
                                           CASE WHEN ISNULL(v.KritikStok, 0) > ISNULL(v.MevcutStok, 0) THEN (ISNULL(v.KritikStok, 0) - ISNULL(v.MevcutStok, 0))
                                                WHEN ISNULL(v.MevcutStok, 0) < 0 THEN ABS(ISNULL(v.MevcutStok, 0))
                                                ELSE 0 END AS EksikMiktar
                                    FROM vw_StokListesi v
                                    LEFT JOIN SatisHizi sh ON v.StokID = sh.StokID
                                    LEFT JOIN SonGiris sg ON v.StokID = sg.StokID AND sg.rn = 1
                                    WHERE v.AktifMi = 1
                                )
                                SELECT StokID,
                                       CASE WHEN MevcutStok <= 0 THEN N'Stok Tükendi / Ekside'
                                            WHEN KritikStok > 0 AND MevcutStok <= KritikStok THEN N'Kritik Seviye Altında'
                                            ELSE N'Hızlı Tüketim (Stok Yetersiz)' END AS [Aciliyet Durumu],
                                       StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                                       MevcutStok AS [Mevcut Stok], KritikStok AS [Kritik Stok Sınırı],
                                       Son30GunSatis AS [Son 30 Gün Satış],
                                       EksikMiktar AS [Net Açık Miktar],
                                       CASE WHEN EksikMiktar >= (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) AND EksikMiktar > 0 THEN EksikMiktar
                                            WHEN (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) > 0 THEN (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) + CASE WHEN MevcutStok < 0 THEN ABS(MevcutStok) ELSE 0 END
                                            ELSE ABS(MevcutStok) + CASE WHEN KritikStok > 0 THEN KritikStok ELSE 10 END END AS [Önerilen Sipariş Miktarı],
                                       AlisFiyati AS [Birim Alış Fiyatı],
                                       (CASE WHEN EksikMiktar >= (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) AND EksikMiktar > 0 THEN EksikMiktar
                                             WHEN (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) > 0 THEN (Son30GunSatis - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) + CASE WHEN MevcutStok < 0 THEN ABS(MevcutStok) ELSE 0 END
                                             ELSE ABS(MevcutStok) + CASE WHEN KritikStok > 0 THEN KritikStok ELSE 10 END END) * AlisFiyati AS [Tahmini Tedarik Maliyeti (TL)],
                                       SonTedarikciAdi AS [Son Alınan Tedarikçi],
                                       SonAlisTarihi AS [Son Alış Tarihi]
                                FROM Hesap
                                WHERE MevcutStok <= 0 OR (KritikStok > 0 AND MevcutStok <= KritikStok) OR (Son30GunSatis > MevcutStok AND Son30GunSatis > 0)
                                ORDER BY CASE WHEN MevcutStok <= 0 THEN 0 WHEN KritikStok > 0 AND MevcutStok <= KritikStok THEN 1 ELSE 2 END, MevcutStok ASC";
                        }
                        else if (seciliRaporAdi == RAP_KRITIK_STOK)
                        {
                            // Lists active products at or below a positive critical level, plus
                            // any at zero or below whatever their critical level. The needed
                            // quantity is critical minus current: critical 10 and stock 4 give 6,
                            // costing 6 times the purchase price. The cost CASE shows 0 whenever
                            // that difference is not positive. Lowest stock comes first.
                            sql = $@"SELECT StokID, StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                                 MevcutStok AS [Mevcut Stok], KritikStok AS [Kritik Stok Sınırı],
                                 (KritikStok - MevcutStok) AS [Sipariş Edilmesi Gereken Miktar],
                                 AlisFiyati AS [Birim Alış Fiyatı],
                                 CASE WHEN (KritikStok - MevcutStok) > 0 THEN (KritikStok - MevcutStok) * AlisFiyati ELSE 0 END AS [Tahmini Tedarik Maliyeti (TL)]
                          FROM vw_StokListesi
                          WHERE AktifMi = 1 AND ((KritikStok > 0 AND MevcutStok <= KritikStok) OR MevcutStok <= 0)
                          ORDER BY MevcutStok ASC";
                        }
                        else if (seciliRaporAdi == RAP_NEGATIF_STOKLAR)
                        {
                            // Lists negative stocks only. This query has no AktifMi condition, so
                            // inactive products with a negative balance appear as well. The
                            // missing quantity is the absolute stock valued at purchase price:
                            // stock -3 at a price of 12 gives 3 and 36.
                            sql = $@"SELECT StokID, StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                                 MevcutStok AS [Mevcut Stok (Ekside)],
                                 ABS(MevcutStok) AS [Açık (Eksik) Miktar],
                                 AlisFiyati AS [Alış Fiyatı], SatisFiyati AS [Satış Fiyatı],
                                 (ABS(MevcutStok) * AlisFiyati) AS [Eksik Stok Maliyeti (TL)]
                          FROM vw_StokListesi
                          WHERE MevcutStok < 0
                          ORDER BY MevcutStok ASC";
                        }
                        else if (seciliRaporAdi == RAP_STOK_HAREKETLERI)
                        {
                            // In the CTE, the window sums run over each product's whole history,
                            // ordered by date and HareketID with an explicit ROWS frame so
                            // same-time rows accumulate one by one. The date range is applied only
                            // in the outer query, so balances on the first day shown already
                            // include everything earlier. Kalan Tutar values a positive balance at
                            // the current purchase price, otherwise 0. Kâr Akışı accumulates
                            // amount minus quantity times current purchase price over ÇIKIŞ rows:
                            // selling 2 for 30 at a purchase price of 10 adds 10.
                            sql = $@"WITH Yuru AS (
                                    SELECT sh.HareketID, sh.StokID, sh.Tarih, d.DepoAdi AS [Depo], s.StokKodu AS [Stok Kodu], s.StokAdi AS [Ürün Adı],
                                           sh.HareketTuru AS [İşlem Türü], c.AdSoyad AS [Cari Adı], s.Birim AS [Birim],
                                           CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) ELSE 0 END AS [Giren Miktar],
                                           CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.BirimFiyat, 0) ELSE 0 END AS [Giriş Fiyat],
                                           CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.ToplamTutar, 0) ELSE 0 END AS [Giriş Tutar],
                                           CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.Miktar, 0) ELSE 0 END AS [Çıkan Miktar],
                                           CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.BirimFiyat, 0) ELSE 0 END AS [Çıkış Fiyat],
                                           CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.ToplamTutar, 0) ELSE 0 END AS [Çıkış Tutar],
                                           SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END)
                                               OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) AS [Kalan Miktar],
                                            CASE WHEN SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END) OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) <= 0 THEN 0 ELSE ROUND(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END) OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) * ISNULL(s.AlisFiyati, 0), 2) END AS [Kalan Tutar],
                                            SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN (ISNULL(sh.ToplamTutar, 0) - (ISNULL(sh.Miktar, 0) * ISNULL(s.AlisFiyati, 0))) ELSE 0 END) OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) AS [Kâr Akışı],
                                           sh.Aciklama AS [Açıklama]
                                    FROM StokHareketleri sh
                                    INNER JOIN Stoklar s ON sh.StokID = s.StokID
                                    INNER JOIN Depolar d ON sh.DepoID = d.DepoID
                                    LEFT JOIN Cariler c ON sh.CariID = c.CariID
                                 )
                                 SELECT HareketID, StokID, Tarih, [Depo], [Stok Kodu], [Ürün Adı], [İşlem Türü], [Cari Adı], [Birim],
                                        [Giren Miktar], [Giriş Fiyat], [Giriş Tutar], [Çıkan Miktar], [Çıkış Fiyat], [Çıkış Tutar],
                                         [Kalan Miktar], [Kalan Tutar], [Kâr Akışı], [Açıklama]
                                 FROM Yuru
                                 WHERE CAST(Tarih AS DATE) >= '{d1}' AND CAST(Tarih AS DATE) <= '{d2}'
                                 ORDER BY Tarih DESC, HareketID DESC";
                        }
                        else if (seciliRaporAdi == RAP_DEPO_ISLEM_TURU_OZET)
                        {
                            // Counts movements and sums quantities and amounts per depot,
                            // direction and movement type in the range. Within a depot, rows are
                            // ordered by direction text and then by amount, largest first.
                            sql = $@"SELECT d.DepoAdi AS [Depo Adı], sh.HareketYonu AS [Yön], sh.HareketTuru AS [İşlem Türü],
                                 COUNT(sh.HareketID) AS [İşlem Sayısı],
                                 SUM(sh.Miktar) AS [Toplam Miktar],
                                 SUM(sh.ToplamTutar) AS [Toplam Tutar (TL)]
                          FROM StokHareketleri sh
                          INNER JOIN Depolar d ON sh.DepoID = d.DepoID
                          WHERE CAST(sh.Tarih AS DATE) >= '{d1}' AND CAST(sh.Tarih AS DATE) <= '{d2}'
                          GROUP BY d.DepoAdi, sh.HareketYonu, sh.HareketTuru
                          ORDER BY d.DepoAdi ASC, sh.HareketYonu ASC, [Toplam Tutar (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_STOK_DEVIR_HIZI)
                        {
                            // Computes turnover per active product: the ÇIKIŞ quantity and amount
                            // within the range, and that quantity divided by current stock. An
                            // outflow of 30 against stock of 10 gives 3.00, while stock at 0 or
                            // below gives 0 instead of a division. The last out date looks at all
                            // history, not only the range. The range sum appears twice because its
                            // alias cannot be reused.
                            sql = $@"SELECT v.StokID, v.StokKodu AS [Stok Kodu], v.StokAdi AS [Ürün Adı], v.Kategori, v.Birim,
                                 v.MevcutStok AS [Mevcut Stok],
                                 ISNULL((SELECT SUM(sh.Miktar) FROM StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.HareketYonu = N'ÇIKIŞ'
                                         AND CAST(sh.Tarih AS DATE) >= '{d1}' AND CAST(sh.Tarih AS DATE) <= '{d2}'), 0) AS [Satılan / Çıkan Miktar],
                                 ISNULL((SELECT SUM(sh.ToplamTutar) FROM StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.HareketYonu = N'ÇIKIŞ'
                                         AND CAST(sh.Tarih AS DATE) >= '{d1}' AND CAST(sh.Tarih AS DATE) <= '{d2}'), 0) AS [Toplam Çıkış Ciro (TL)],
                                 (SELECT MAX(sh.Tarih) FROM StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.HareketYonu = N'ÇIKIŞ') AS [Son Çıkış Tarihi],
                                 CASE WHEN v.MevcutStok > 0 THEN
                                      ROUND(ISNULL((SELECT SUM(sh.Miktar) FROM StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.HareketYonu = N'ÇIKIŞ'
                                                    AND CAST(sh.Tarih AS DATE) >= '{d1}' AND CAST(sh.Tarih AS DATE) <= '{d2}'), 0) / v.MevcutStok, 2)
                                      ELSE 0 END AS [Devir Oranı]
                          FROM vw_StokListesi v
                          WHERE v.AktifMi = 1
                          ORDER BY [Satılan / Çıkan Miktar] DESC";
                        }
                        else if (seciliRaporAdi == RAP_TEDARIKCI_STOK_ALIS)
                        {
                            // Totals purchases per account and product from GİRİŞ movements in the
                            // range. The LEFT JOIN keeps movements without an account; they form
                            // one group with a NULL Cari ID under 'Cari Belirtilmemiş'. The
                            // average price is a plain mean over movements, not weighted by
                            // quantity: 1 unit at 10 and 9 units at 20 average 15. The account
                            // type is not tested here.
                            sql = $@"SELECT c.CariID AS [Cari ID], ISNULL(c.AdSoyad, N'Cari Belirtilmemiş') AS [Tedarikçi Adı],
                                 s.StokID, s.StokKodu AS [Stok Kodu], s.StokAdi AS [Ürün Adı], s.Birim,
                                 COUNT(sh.HareketID) AS [Alım Sayısı],
                                 SUM(sh.Miktar) AS [Alınan Miktar],
                                 AVG(sh.BirimFiyat) AS [Ort. Alış Fiyatı],
                                 MAX(sh.BirimFiyat) AS [En Yüksek Alış Fiyatı],
                                 SUM(sh.ToplamTutar) AS [Toplam Alış Tutarı (TL)],
                                 MAX(sh.Tarih) AS [Son Alış Tarihi]
                          FROM StokHareketleri sh
                          INNER JOIN Stoklar s ON sh.StokID = s.StokID
                          LEFT JOIN Cariler c ON sh.CariID = c.CariID
                          WHERE sh.HareketYonu = N'GİRİŞ'
                            AND CAST(sh.Tarih AS DATE) >= '{d1}' AND CAST(sh.Tarih AS DATE) <= '{d2}'
                          GROUP BY c.CariID, ISNULL(c.AdSoyad, N'Cari Belirtilmemiş'), s.StokID, s.StokKodu, s.StokAdi, s.Birim
                          ORDER BY [Toplam Alış Tutarı (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_MUSTERI_STOK_SATIS)
                        {
                            // Sales counterpart of the purchase-by-supplier query: ÇIKIŞ movements
                            // in the range grouped by account and product, with the same
                            // unnamed-account group and the same unweighted average price, and no
                            // highest-price column.
                            sql = $@"SELECT c.CariID AS [Cari ID], ISNULL(c.AdSoyad, N'Cari Belirtilmemiş') AS [Müşteri Adı],
                                 s.StokID, s.StokKodu AS [Stok Kodu], s.StokAdi AS [Ürün Adı], s.Birim,
                                 COUNT(sh.HareketID) AS [Satış Sayısı],
                                 SUM(sh.Miktar) AS [Satılan Miktar],
                                 AVG(sh.BirimFiyat) AS [Ort. Satış Fiyatı],
                                 SUM(sh.ToplamTutar) AS [Toplam Satış Tutarı (TL)],
                                 MAX(sh.Tarih) AS [Son Satış Tarihi]
                          FROM StokHareketleri sh
                          INNER JOIN Stoklar s ON sh.StokID = s.StokID
                          LEFT JOIN Cariler c ON sh.CariID = c.CariID
                          WHERE sh.HareketYonu = N'ÇIKIŞ'
                            AND CAST(sh.Tarih AS DATE) >= '{d1}' AND CAST(sh.Tarih AS DATE) <= '{d2}'
                          GROUP BY c.CariID, ISNULL(c.AdSoyad, N'Cari Belirtilmemiş'), s.StokID, s.StokKodu, s.StokAdi, s.Birim
                          ORDER BY [Toplam Satış Tutarı (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_FIYAT_MARJ_LISTESI)
                        {
                            // Lists prices and margins for active products. The margin is profit
                            // over purchase price: a purchase price of 80 and a sale price of 100
                            // give 20 profit and 25.00 percent. The status tests run in order, so
                            // a product with no purchase price is flagged as such even if its sale
                            // price is also 0. For that product the margin CASE shows 0 instead of
                            // dividing by the purchase price.
                            sql = $@"SELECT StokID, StokKodu AS [Stok Kodu], Barkod, StokAdi AS [Ürün Adı], Kategori, Birim,
                                 MevcutStok AS [Mevcut Stok],
                                 AlisFiyati AS [Alış Fiyatı], SatisFiyati AS [Satış Fiyatı], KdvOrani AS [KDV %],
                                 (SatisFiyati - AlisFiyati) AS [Birim Brüt Kâr (TL)],
                                 CASE WHEN AlisFiyati > 0 THEN ROUND(((SatisFiyati - AlisFiyati) / AlisFiyati) * 100, 2) ELSE 0 END AS [Kâr Marjı (%)],
                                 CASE WHEN AlisFiyati <= 0 THEN N'⚠ Alış Fiyatı Girilmemiş'
                                      WHEN SatisFiyati < AlisFiyati THEN N'❗ Zararına Satış Fiyatı'
                                      WHEN SatisFiyati = AlisFiyati THEN N'Başabaş Fiyat'
                                      ELSE N'Normal' END AS [Fiyat Durumu]
                          FROM vw_StokListesi
                          WHERE AktifMi = 1
                          ORDER BY [Birim Brüt Kâr (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_STOK_ABC_ANALIZI)
                        {
                            // Classes products A, B or C by sale value. The CTE keeps only active
                            // products with positive stock and attaches the grand total through
                            // SUM(...) OVER (), taken over those same rows. Each share is judged
                            // on its own, not cumulatively: with a total of 10000, values of 600,
                            // 300 and 50 give 6, 3 and 0.5 percent, so classes A, B and C. The > 0
                            // test prevents dividing by a zero total.
                            sql = $@"WITH StokDeger AS (
                                    SELECT StokID, StokKodu, StokAdi, Kategori, Birim, MevcutStok, AlisFiyati, SatisFiyati,
                                           (CASE WHEN MevcutStok > 0 THEN MevcutStok * SatisFiyati ELSE 0 END) AS SatisDegeri,
                                           SUM(CASE WHEN MevcutStok > 0 THEN MevcutStok * SatisFiyati ELSE 0 END) OVER () AS GenelToplamDeger
                                    FROM vw_StokListesi
                                    WHERE AktifMi = 1 AND MevcutStok > 0
                                )
                                SELECT StokID, StokKodu AS [Stok Kodu], StokAdi AS [Ürün Adı], Kategori, Birim,
                                       MevcutStok AS [Mevcut Stok], SatisFiyati AS [Satış Fiyatı],
                                       SatisDegeri AS [Envanter Satış Değeri (TL)],
                                       CASE WHEN GenelToplamDeger > 0 THEN ROUND((SatisDegeri / GenelToplamDeger) * 100, 2) ELSE 0 END AS [Envanter Payı (%)],
                                       CASE WHEN GenelToplamDeger > 0 AND (SatisDegeri / GenelToplamDeger) >= 0.05 THEN N'A Sınıfı (Yüksek Değer)'
                                            WHEN GenelToplamDeger > 0 AND (SatisDegeri / GenelToplamDeger) >= 0.01 THEN N'B Sınıfı (Orta Değer)'
                                            ELSE N'C Sınıfı (Standart)' END AS [ABC Sınıfı]
                                FROM StokDeger
                                ORDER BY SatisDegeri DESC";
                        }
                        else if (seciliRaporAdi == RAP_HAREKETSIZ_STOK)
                        {
                            // Lists idle stock: active products with positive stock and no ÇIKIŞ
                            // movement inside the range, found through NOT EXISTS. The last out
                            // date is looked up over all history, so it can fall before the range,
                            // or be NULL for a product never issued. Value is stock times sale
                            // price, largest first.
                            sql = $@"SELECT v.StokID, v.StokKodu AS [Stok Kodu], v.Barkod, v.StokAdi AS [Ürün Adı], v.Kategori, v.Birim,
                                 v.MevcutStok AS [Mevcut Stok], v.SatisFiyati AS [Satış Fiyatı],
                                 (v.MevcutStok * v.SatisFiyati) AS [Stok Değeri (TL)],
                                 (SELECT MAX(sh.Tarih) FROM StokHareketleri sh WHERE sh.StokID = v.StokID AND sh.HareketYonu = N'ÇIKIŞ') AS [Son Çıkış Tarihi]
                          FROM vw_StokListesi v
                          WHERE v.AktifMi = 1 AND v.MevcutStok > 0
                            AND NOT EXISTS (
                                SELECT 1 FROM StokHareketleri sh
                                WHERE sh.StokID = v.StokID AND sh.HareketYonu = N'ÇIKIŞ'
                                  AND CAST(sh.Tarih AS DATE) >= '{d1}' AND CAST(sh.Tarih AS DATE) <= '{d2}'
                            )
                          ORDER BY [Stok Değeri (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_KIRMIZI_PASIF_STOKLAR)
                        {
                            // Lists products that are inactive or red-listed. The red-list flag
                            // comes from Stoklar through the join, with NULL read as 0. The label
                            // tests the combined case first, so an inactive red-listed product
                            // shows both states instead of only one.
                            sql = $@"SELECT v.StokID, v.StokKodu AS [Stok Kodu], v.Barkod, v.StokAdi AS [Ürün Adı], v.Kategori, v.Birim,
                                 v.MevcutStok AS [Mevcut Stok], v.AlisFiyati AS [Alış Fiyatı], v.SatisFiyati AS [Satış Fiyatı],
                                 CASE WHEN ISNULL(s.KirmiziListe, 0) = 1 AND v.AktifMi = 0 THEN N'Kırmızı Liste + Pasif'
                                      WHEN ISNULL(s.KirmiziListe, 0) = 1 THEN N'Kırmızı Liste'
                                      ELSE N'Pasif Ürün' END AS [Durum]
                          FROM vw_StokListesi v
                          INNER JOIN Stoklar s ON v.StokID = s.StokID
                          WHERE v.AktifMi = 0 OR ISNULL(s.KirmiziListe, 0) = 1
                          ORDER BY v.StokAdi ASC";
                        }
                        else if (seciliRaporAdi == RAP_AYLIK_STOK_TREND)
                        {
                            // Shows one row per yyyy-MM key in the range, newest month first. Each
                            // movement adds to either the in columns or the out columns by its
                            // direction, while the movement count includes every direction.
                            sql = $@"SELECT FORMAT(sh.Tarih, 'yyyy-MM') AS [Dönem (Yıl-Ay)],
                                 COUNT(sh.HareketID) AS [Hareket Sayısı],
                                 SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END) AS [Toplam Giriş Miktarı],
                                 SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END) AS [Toplam Çıkış Miktarı],
                                 SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.ToplamTutar ELSE 0 END) AS [Giriş Tutarı (TL)],
                                 SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.ToplamTutar ELSE 0 END) AS [Çıkış Tutarı (TL)]
                          FROM StokHareketleri sh
                          WHERE CAST(sh.Tarih AS DATE) >= '{d1}' AND CAST(sh.Tarih AS DATE) <= '{d2}'
                          GROUP BY FORMAT(sh.Tarih, 'yyyy-MM')
                          ORDER BY [Dönem (Yıl-Ay)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_URUN_KARLILIK)
                        {
                            // Computes profitability from the lines of sales receipts, grouped by
                            // line name. A product joins when its stock id matches or its name
                            // equals the line's product name. Cost uses the product's current
                            // purchase price. A line with no matching product costs 0, so its
                            // whole amount appears as gross profit. Selling 5 for 100 against a
                            // purchase price of 12 gives a cost of 60 and a profit of 40.
                            sql = $@"SELECT fk.UrunAdi AS [Ürün Adı],
                                 SUM(fk.Miktar) AS [Satılan Adet],
                                 AVG(fk.BirimFiyat) AS [Ort. Satış Fiyatı],
                                 ISNULL(MAX(s.AlisFiyati), 0) AS [Birim Alış Maliyeti],
                                 SUM(fk.ToplamTutar) AS [Toplam Satış Ciro (TL)],
                                 SUM(fk.Miktar * ISNULL(s.AlisFiyati, 0)) AS [Toplam Maliyet (TL)],
                                 SUM(fk.ToplamTutar - (fk.Miktar * ISNULL(s.AlisFiyati, 0))) AS [Brüt Kâr (TL)]
                          FROM FisKalemleri fk
                          INNER JOIN Fisler f ON fk.FisID = f.FisID
                          LEFT JOIN Stoklar s ON (fk.StokID = s.StokID OR fk.UrunAdi = s.StokAdi)
                          WHERE f.FisTuru LIKE N'%Satış%' AND CAST(f.Tarih AS DATE) >= '{d1}' AND CAST(f.Tarih AS DATE) <= '{d2}'
                          GROUP BY fk.UrunAdi
                          ORDER BY [Brüt Kâr (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_SATIS_FATURALARI)
                        {
                            // Lists sales receipts: any receipt type containing 'Satış' in the
                            // range, newest first. The LEFT JOIN keeps receipts without an
                            // account, with a NULL customer name.
                            sql = $@"SELECT f.FisID AS [FisID], f.FisNo AS [Fiş No], f.Tarih, c.AdSoyad AS [Müşteri Adı], 
                                f.FisTuru AS [Fiş Türü], f.Aciklama AS [Açıklama], 
                                f.AraToplam AS [Ara Toplam], f.ToplamKdv AS [Toplam KDV], f.GenelToplam AS [Genel Toplam]
                         FROM Fisler f LEFT JOIN Cariler c ON f.CariID = c.CariID 
                         WHERE f.FisTuru LIKE N'%Satış%' AND CAST(f.Tarih AS DATE) >= '{d1}' AND CAST(f.Tarih AS DATE) <= '{d2}'
                         ORDER BY f.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_ALIS_FATURALARI)
                        {
                            // Lists purchase receipts, matched by a type containing 'Alış', with
                            // the same columns and order as the sales list.
                            sql = $@"SELECT f.FisID AS [FisID], f.FisNo AS [Fiş No], f.Tarih, c.AdSoyad AS [Tedarikçi Adı], 
                                f.FisTuru AS [Fiş Türü], f.Aciklama AS [Açıklama], 
                                f.AraToplam AS [Ara Toplam], f.ToplamKdv AS [Toplam KDV], f.GenelToplam AS [Genel Toplam]
                         FROM Fisler f LEFT JOIN Cariler c ON f.CariID = c.CariID 
                         WHERE f.FisTuru LIKE N'%Alış%' AND CAST(f.Tarih AS DATE) >= '{d1}' AND CAST(f.Tarih AS DATE) <= '{d2}'
                         ORDER BY f.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_TUM_FISLER)
                        {
                            // Lists every receipt in the range regardless of type, newest first,
                            // with the account name under a neutral heading.
                            sql = $@"SELECT f.FisID AS [FisID], f.FisNo AS [Fiş No], f.Tarih, c.AdSoyad AS [Cari Adı], 
                                f.FisTuru AS [Fiş Türü], f.Aciklama AS [Açıklama], 
                                f.AraToplam AS [Ara Toplam], f.ToplamKdv AS [Toplam KDV], f.GenelToplam AS [Genel Toplam]
                         FROM Fisler f LEFT JOIN Cariler c ON f.CariID = c.CariID 
                         WHERE CAST(f.Tarih AS DATE) >= '{d1}' AND CAST(f.Tarih AS DATE) <= '{d2}'
                         ORDER BY f.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_FIS_ARAMA)
                        {
                            // This query has no WHERE at all, so every receipt ever saved is
                            // loaded whatever range is picked. The result also carries the account
                            // code.
                            sql = $@"SELECT f.FisID AS [FisID], f.FisNo AS [Fiş No], f.Tarih, c.AdSoyad AS [Cari Adı], c.CariKodu AS [Cari Kodu],
                                f.FisTuru AS [Fiş Türü], f.Aciklama AS [Açıklama], 
                                f.AraToplam AS [Ara Toplam], f.ToplamKdv AS [Toplam KDV], f.GenelToplam AS [Genel Toplam]
                         FROM Fisler f LEFT JOIN Cariler c ON f.CariID = c.CariID 
                         ORDER BY f.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_EBELGE_DURUM)
                        {
                            // Shows the e-document state of each receipt in the range. A NULL
                            // status is shown as 'Bekliyor', so a receipt that has no status reads
                            // the same as one explicitly waiting.
                            sql = $@"SELECT f.FisID AS [FisID], f.FisNo AS [Fiş No], f.Tarih, c.AdSoyad AS [Cari Adı],
                                 f.FisTuru AS [Fiş Türü], ISNULL(f.EBelgeDurumu, N'Bekliyor') AS [e-Belge Durumu],
                                 f.EBelgeNo AS [e-Belge No], f.EBelgeTarihi AS [Gönderim Tarihi],
                                 f.AraToplam AS [Ara Toplam], f.ToplamKdv AS [Toplam KDV], f.GenelToplam AS [Genel Toplam],
                                 f.GonderimMesaji AS [Mesaj / Açıklama]
                          FROM Fisler f LEFT JOIN Cariler c ON f.CariID = c.CariID
                          WHERE CAST(f.Tarih AS DATE) >= '{d1}' AND CAST(f.Tarih AS DATE) <= '{d2}'
                          ORDER BY f.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_SAHA_ISLEMLERI)
                        {
                            // Called with null, null and false before the query is built, here and
                            // in the two other branches that read dbo.SahaTeklifleri or the
                            // loading-order tables. An exception from it lands in the catch below
                            // and the report does not run.
                            SahaSiparisYonetimi.Yol1SemasiniGarantile(null, null, false);
                            // RawData unions non-cancelled field quotes, receipts containing
                            // '(Saha)' and account rows matching 'Tahsilat...(Saha)', all in the
                            // range. The operator comes from the quote creator, from receipt text
                            // before ' (Saha)', or from collection text between the first '(' and
                            // ' (Saha)'. GrpTime is the quote time to the minute, or 16
                            // description characters after the '(' that follows 'Yükleme'. Rows
                            // with the same customer, operator and GrpTime merge into one line
                            // with summed amounts. When such a group has both a sale and a
                            // collection, the largest 'Tahsilat...' label wins, so 'Tahsilat
                            // (Nakit)' beats plain 'Tahsilat'.
                            sql = $@"WITH RawData AS (
                              SELECT st.TeklifNo AS [Fiş No], st.Tarih, ISNULL(NULLIF(LTRIM(RTRIM(c.AdSoyad)), N''), ISNULL(st.MobilCariAdi, N'')) AS [Müşteri Adı],
                                     CASE WHEN st.TeklifTuru = N'HariciTeklif' THEN N'Harici Teklif (Saha)'
                                          ELSE N'Satış (Veresiye)' END AS [İşlem Tipi],
                                     st.GenelToplam AS [Satış Tutarı], ISNULL(st.AlinanOdeme, 0) AS [Tahsilat Tutarı],
                                     ISNULL(NULLIF(LTRIM(RTRIM(st.Olusturan)), N''), st.Aciklama) AS [İşlemi Yapan (Mobil)],
                                     CONVERT(VARCHAR(16), st.Tarih, 120) AS GrpTime
                              FROM dbo.SahaTeklifleri st
                              LEFT JOIN Cariler c ON st.CariID = c.CariID
                              WHERE st.Durum NOT IN (N'Iptal', N'İptal') AND CAST(st.Tarih AS DATE) >= '{d1}' AND CAST(st.Tarih AS DATE) <= '{d2}'
                              UNION ALL
                              SELECT f.FisNo AS [Fiş No], f.Tarih, c.AdSoyad AS [Müşteri Adı], 
                                     'Satış (Veresiye)' AS [İşlem Tipi],
                                     f.GenelToplam AS [Satış Tutarı], 0.00 AS [Tahsilat Tutarı],
                                     CASE WHEN CHARINDEX(' (Saha)', f.Aciklama) > 0 
                                          THEN SUBSTRING(f.Aciklama, 1, CHARINDEX(' (Saha)', f.Aciklama) - 1)
                                          ELSE f.Aciklama 
                                     END AS [İşlemi Yapan (Mobil)],
                                     SUBSTRING(f.Aciklama, CASE WHEN CHARINDEX('Yükleme', f.Aciklama) > 0 THEN CHARINDEX('(', f.Aciklama, CHARINDEX('Yükleme', f.Aciklama)) + 1 ELSE 1 END, 16) as GrpTime
                              FROM Fisler f JOIN Cariler c ON f.CariID = c.CariID
                              WHERE f.Aciklama LIKE '%(Saha)%' AND f.FisTuru NOT LIKE '%İİİptal%' AND f.FisTuru NOT LIKE '%İptal%' AND f.FisTuru NOT LIKE '%Iptal%' AND CAST(f.Tarih AS DATE) >= '{d1}' AND CAST(f.Tarih AS DATE) <= '{d2}'
                              UNION ALL
                              SELECT '-' AS [Fiş No], h.Tarih, c.AdSoyad, 
                                     CASE 
                                         WHEN h.Aciklama LIKE '%Nakit%' THEN 'Tahsilat (Nakit)'
                                         WHEN h.Aciklama LIKE '%Kredi Kartı%' THEN 'Tahsilat (Kredi Kartı)'
                                         WHEN h.Aciklama LIKE '%Kredi K.%' THEN 'Tahsilat (Kredi Kartı)'
                                         WHEN h.Aciklama LIKE '%Havale%' THEN 'Tahsilat (Havale)'
                                         ELSE 'Tahsilat'
                                     END AS [İşlem Tipi],
                                     0.00 AS [Satış Tutarı], h.Tutar AS [Tahsilat Tutarı],
                                     CASE WHEN CHARINDEX('(', h.Aciklama) > 0 AND CHARINDEX(' (Saha)', h.Aciklama) > CHARINDEX('(', h.Aciklama)
                                          THEN SUBSTRING(h.Aciklama, CHARINDEX('(', h.Aciklama) + 1, CHARINDEX(' (Saha)', h.Aciklama) - CHARINDEX('(', h.Aciklama) - 1)
                                          ELSE h.Aciklama
                                     END AS [İşlemi Yapan (Mobil)],
                                     SUBSTRING(h.Aciklama, CASE WHEN CHARINDEX('Yükleme', h.Aciklama) > 0 THEN CHARINDEX('(', h.Aciklama, CHARINDEX('Yükleme', h.Aciklama)) + 1 ELSE 1 END, 16) as GrpTime
                              FROM CariHareketler h JOIN Cariler c ON h.CariID = c.CariID
                              WHERE h.Aciklama LIKE '%Tahsilat%(Saha)%' AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                          )
                          SELECT 
                              MAX(CASE WHEN [Fiş No] != '-' THEN [Fiş No] ELSE '-' END) AS [Fiş No],
                              MIN(Tarih) AS Tarih,
                              [Müşteri Adı],
                              CASE 
                                  WHEN COUNT(*) > 1 AND SUM([Satış Tutarı]) > 0 AND SUM([Tahsilat Tutarı]) > 0 THEN MAX(CASE WHEN [İşlem Tipi] LIKE 'Tahsilat%' THEN [İşlem Tipi] ELSE 'Tahsilat' END)
                                  ELSE MAX([İşlem Tipi])
                              END AS [İşlem Tipi],
                              SUM([Satış Tutarı]) AS [Satış Tutarı],
                              SUM([Tahsilat Tutarı]) AS [Tahsilat Tutarı],
                              [İşlemi Yapan (Mobil)]
                          FROM RawData
                          GROUP BY 
                              [Müşteri Adı], [İşlemi Yapan (Mobil)], GrpTime
                          ORDER BY Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_MOBIL_KULLANICI_OZET)
                        {
                            // As in the field-activity branch, this runs before dbo.SahaTeklifleri
                            // is queried, and an exception from it ends the run in the catch
                            // below.
                            SahaSiparisYonetimi.Yol1SemasiniGarantile(null, null, false);
                            // Totals each operator and payment method over the same three sources
                            // and the same operator extraction as the field-activity report, but
                            // without time grouping, so each quote, receipt or collection counts
                            // once in İşlem Adedi. A collection takes the first matching word in
                            // its text, so a description holding both 'Nakit' and 'Havale' counts
                            // as cash. The receipt part has no join to Cariler here.
                            sql = $@"SELECT 
                            [İşlemi Yapan (Mobil)] AS [Saha Asistanı],
                            [Ödeme Yöntemi],
                            COUNT(*) AS [İşlem Adedi],
                            SUM(Tutar) AS [Toplam Tutar (TL)]
                        FROM (
                            SELECT
                                ISNULL(NULLIF(LTRIM(RTRIM(st.Olusturan)), N''), st.Aciklama) AS [İşlemi Yapan (Mobil)],
                                CASE WHEN st.TeklifTuru = N'HariciTeklif' THEN 'Harici Teklif' ELSE 'Satış (Veresiye)' END AS [Ödeme Yöntemi],
                                st.GenelToplam AS Tutar
                            FROM dbo.SahaTeklifleri st
                            WHERE st.Durum NOT IN (N'Iptal', N'İptal') AND CAST(st.Tarih AS DATE) >= '{d1}' AND CAST(st.Tarih AS DATE) <= '{d2}'
                            UNION ALL
                            SELECT 
                                CASE WHEN CHARINDEX(' (Saha)', f.Aciklama) > 0 
                                    THEN SUBSTRING(f.Aciklama, 1, CHARINDEX(' (Saha)', f.Aciklama) - 1)
                                    ELSE f.Aciklama END AS [İşlemi Yapan (Mobil)],
                                'Satış (Veresiye)' AS [Ödeme Yöntemi],
                                f.GenelToplam AS Tutar
                            FROM Fisler f
                            WHERE f.Aciklama LIKE '%(Saha)%' AND f.FisTuru NOT LIKE '%İİİptal%' AND f.FisTuru NOT LIKE '%İptal%' AND f.FisTuru NOT LIKE '%Iptal%' AND CAST(f.Tarih AS DATE) >= '{d1}' AND CAST(f.Tarih AS DATE) <= '{d2}'
                            UNION ALL
                            SELECT 
                                CASE WHEN CHARINDEX('(', h.Aciklama) > 0 AND CHARINDEX(' (Saha)', h.Aciklama) > CHARINDEX('(', h.Aciklama)
                                    THEN SUBSTRING(h.Aciklama, CHARINDEX('(', h.Aciklama) + 1, CHARINDEX(' (Saha)', h.Aciklama) - CHARINDEX('(', h.Aciklama) - 1)
                                    ELSE h.Aciklama END AS [İşlemi Yapan (Mobil)],
                                CASE 
                                     WHEN h.Aciklama LIKE '%Nakit%' THEN 'Tahsilat (Nakit)'
                                     WHEN h.Aciklama LIKE '%Kredi Kartı%' THEN 'Tahsilat (Kredi Kartı)'
                                     WHEN h.Aciklama LIKE '%Kredi K.%' THEN 'Tahsilat (Kredi Kartı)'
                                     WHEN h.Aciklama LIKE '%Havale%' THEN 'Tahsilat (Havale)'
                                     ELSE 'Tahsilat'
                                END AS [Ödeme Yöntemi],
                                h.Tutar AS Tutar
                            FROM CariHareketler h
                            WHERE h.Aciklama LIKE '%Tahsilat%(Saha)%' AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                        ) AS Raw
                        GROUP BY [İşlemi Yapan (Mobil)], [Ödeme Yöntemi]
                        ORDER BY [İşlemi Yapan (Mobil)], [Ödeme Yöntemi]";
                        }
                        else if (seciliRaporAdi == RAP_BEKLEYEN_TESLIMAT)
                        {
                            // Runs before the loading-order tables are queried, as in the two
                            // field branches above.
                            SahaSiparisYonetimi.Yol1SemasiniGarantile(null, null, false);
                            sql = @"SELECT * FROM (
                                  SELECT
                                      ISNULL(yek.CariHareketID, -yek.EmirKalemID) AS HareketID,
                                      ye.Tarih,
                                      c.CariID AS [Cari ID],
                                      c.CariKodu AS [Cari Kodu],
                                      ISNULL(c.AdSoyad, N'Müşteri') AS [Müşteri Adı],
                                      yek.UrunAdi AS [Ürün / Açıklama],
                                      yek.PlanlananMiktar AS [Toplam Adet],
                                      yek.KalanMiktar AS [Kalan Teslim Adeti],
                                      yek.TeslimEdilenMiktar AS [Teslim Edilen Adet],
                                      CASE WHEN yek.Durum = N'KismiTeslim'
                                           THEN N'Kısmi Teslim (Yüklemede - Emir: ' + ISNULL(ye.EmirNo, N'') + N')'
                                           ELSE N'Yüklemede Bekliyor (Emir: ' + ISNULL(ye.EmirNo, N'') + N')'
                                      END AS [Teslimat Durumu],
                                      (yek.PlanlananMiktar * yek.BirimFiyat) AS [Toplam Tutar]
                                  FROM dbo.YuklemeEmriKalemleri yek
                                  INNER JOIN dbo.YuklemeEmirleri ye ON yek.EmirID = ye.EmirID
                                  LEFT JOIN Cariler c ON ye.CariID = c.CariID
                                  WHERE ye.Durum IN (N'Bekliyor', N'KismiTeslim')
                                    AND yek.Durum NOT IN (N'Iptal', N'İptal')
                                    AND yek.KalanMiktar > 0
                                  UNION ALL
                                  SELECT h.HareketID, h.Tarih, c.CariID AS [Cari ID], c.CariKodu AS [Cari Kodu], c.AdSoyad AS [Müşteri Adı],
                                         h.Aciklama AS [Ürün / Açıklama], ISNULL(h.Miktar, 1) AS [Toplam Adet],
                                         ISNULL(h.KalanTeslimMiktar, ISNULL(h.Miktar, 1)) AS [Kalan Teslim Adeti],
                                         (ISNULL(h.Miktar, 1) - ISNULL(h.KalanTeslimMiktar, ISNULL(h.Miktar, 1))) AS [Teslim Edilen Adet],
                                         h.TeslimAciklama AS [Teslimat Durumu], h.Tutar AS [Toplam Tutar]
                                  FROM CariHareketler h
                                  INNER JOIN Cariler c ON h.CariID = c.CariID
                                  WHERE ((h.KalanTeslimMiktar IS NOT NULL AND h.KalanTeslimMiktar > 0)
                                      OR (h.KalanTeslimMiktar IS NULL AND h.Aciklama LIKE N'%Yükleme Noktasına Gönderildi%' AND h.Aciklama NOT LIKE N'%Teslim Edildi%'))
                                    AND NOT EXISTS (
                                        SELECT 1 FROM dbo.YuklemeEmriKalemleri kEx
                                        WHERE kEx.CariHareketID = h.HareketID AND kEx.Durum NOT IN (N'Iptal', N'İptal')
                                    )
                              ) t
                              ORDER BY t.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_PERSONEL_PERFORMANS)
                        {
                            // Totals activity per user in the range; rows without a matching user
                            // fall into 'Sistem / Belirtilmemiş'. Sales and collection columns
                            // count only customer rows, matched by literal type text. The count
                            // and volume include every row, so volume exceeds the two columns
                            // combined whenever supplier or cash rows exist.
                            sql = $@"SELECT ISNULL(k.AdSoyad, N'Sistem / Belirtilmemiş') AS [Personel Adı],
                                 COUNT(h.HareketID) AS [Toplam İşlem Sayısı],
                                 SUM(CASE WHEN c.CariTipi = N'Müşteri' AND h.IslemTipi = N'Borç' THEN h.Tutar ELSE 0 END) AS [Satış Tutarı (TL)],
                                 SUM(CASE WHEN c.CariTipi = N'Müşteri' AND h.IslemTipi = N'Alacak' THEN h.Tutar ELSE 0 END) AS [Tahsilat Tutarı (TL)],
                                 SUM(h.Tutar) AS [Toplam İşlem Hacmi (TL)]
                          FROM CariHareketler h
                          INNER JOIN Cariler c ON h.CariID = c.CariID
                          LEFT JOIN Kullanicilar k ON h.KullaniciID = k.KullaniciID
                          WHERE CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                          GROUP BY ISNULL(k.AdSoyad, N'Sistem / Belirtilmemiş')
                          ORDER BY [Toplam İşlem Hacmi (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_ISKONTO_RAPORU)
                        {
                            // Lists only the rows whose description contains İSKONTO, the same
                            // rows the cash and summary reports leave out. The user name comes
                            // from a scalar subquery and is NULL when the row has no user.
                            sql = $@"SELECT c.AdSoyad AS [Cari Adı], h.Tarih, h.Aciklama AS [İşlem Detayı], h.Tutar AS [İskonto Tutarı], (SELECT AdSoyad FROM Kullanicilar WHERE KullaniciID = h.KullaniciID) AS [İşlemi Yapan] 
                                FROM CariHareketler h 
                                INNER JOIN Cariler c ON h.CariID = c.CariID 
                                WHERE h.Aciklama LIKE '%İSKONTO%' AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}' 
                                ORDER BY h.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_KDV_RAPORU)
                        {
                            // Lists account rows in the range with a VAT amount above zero; rows
                            // with 0 or NULL VAT fail the test and are left out.
                            sql = $@"SELECT c.AdSoyad AS [Cari Adı], h.IslemTipi, h.Tarih, h.Aciklama, h.NetTutar AS [Ara Toplam], h.KdvTutari AS [KDV Tutarı], h.Tutar AS [Genel Toplam]
                                FROM CariHareketler h
                                INNER JOIN Cariler c ON h.CariID = c.CariID
                                WHERE h.KdvTutari > 0 AND CAST(h.Tarih AS DATE) >= '{d1}' AND CAST(h.Tarih AS DATE) <= '{d2}'
                                ORDER BY h.Tarih DESC";
                        }
                        else if (seciliRaporAdi == RAP_EN_COK_SATAN)
                        {
                            // Ranks the top 100 products by revenue from sales receipt lines,
                            // grouped by line name. The receipt count uses DISTINCT, so a product
                            // on several lines of one receipt counts that receipt once.
                            sql = $@"SELECT TOP 100 fk.UrunAdi AS [Ürün Adı], 
                                SUM(fk.Miktar) AS [Satılan Adet], 
                                COUNT(DISTINCT f.FisID) AS [Fiş Sayısı],
                                SUM(fk.ToplamTutar) AS [Toplam Ciro (TL)]
                         FROM FisKalemleri fk INNER JOIN Fisler f ON fk.FisID = f.FisID 
                         WHERE f.FisTuru LIKE N'%Satış%' AND CAST(f.Tarih AS DATE) >= '{d1}' AND CAST(f.Tarih AS DATE) <= '{d2}'
                         GROUP BY fk.UrunAdi 
                         ORDER BY [Toplam Ciro (TL)] DESC";
                        }
                        else if (seciliRaporAdi == RAP_PORTFOY_CEKLER)
                        {
                            // Lists customer cheques in portfolio by due date, with no date range.
                            // Kalan Gün is DATEDIFF from today to the due date: a cheque due in 5
                            // days reads 5, and one due yesterday reads -1.
                            sql = @"SELECT 
                                    k.CekID, k.PortfoyNo AS [Portföy No], k.CekNo AS [Çek No], k.VadeTarihi AS [Vade Tarihi],
                                    DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(k.VadeTarihi AS DATE)) AS [Kalan Gün],
                                    k.Tutar, k.BankaAdi AS [Banka], k.SubeAdi AS [Şube], k.Kesideci AS [Keşideci (Borçlu)],
                                    c.AdSoyad AS [Alınan Cari / Müşteri], c.Telefon, k.GirisTarihi AS [Giriş Tarihi], k.Aciklama AS [Açıklama]
                                 FROM Cekler k
                                 LEFT JOIN Cariler c ON k.CariID = c.CariID
                                 WHERE k.CekTuru = N'Müşteri Çeki' AND k.Durum = N'Portföyde'
                                 ORDER BY k.VadeTarihi ASC";
                        }
                        else if (seciliRaporAdi == RAP_ODENECEK_FIRMA_CEKLER)
                        {
                            // Lists company cheques not yet paid or cancelled, with the same day
                            // count. This list shows bank account and IBAN in place of branch and
                            // drawer.
                            sql = $@"SELECT 
                                    k.CekID, k.PortfoyNo AS [Portföy No], k.CekNo AS [Çek No], k.VadeTarihi AS [Vade Tarihi],
                                    DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(k.VadeTarihi AS DATE)) AS [Kalan Gün],
                                    k.Tutar, k.BankaAdi AS [Banka], k.HesapNo AS [Hesap No], k.Iban AS [IBAN],
                                    c.AdSoyad AS [Verilen Tedarikçi / Cari], k.Durum, k.GirisTarihi AS [Tanzim Tarihi], k.Aciklama AS [Açıklama]
                                 FROM Cekler k
                                 LEFT JOIN Cariler c ON k.CariID = c.CariID
                                 WHERE k.CekTuru = N'Firma Çeki' AND k.Durum NOT IN (N'Ödendi', N'İptal')
                                 ORDER BY k.VadeTarihi ASC";
                        }
                        else if (seciliRaporAdi == RAP_PORTFOY_SENETLER)
                        {
                            // Lists customer notes in portfolio, laid out like the customer cheque
                            // list, with debtor, tax number, guarantor and place of payment.
                            sql = @"SELECT 
                                    s.SenetID, s.PortfoyNo AS [Portföy No], s.SenetNo AS [Senet No], s.VadeTarihi AS [Vade Tarihi],
                                    DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(s.VadeTarihi AS DATE)) AS [Kalan Gün],
                                    s.Tutar, s.Borclu AS [Asıl Borçlu], s.TcVergiNo AS [T.C. / Vergi No], s.Kefil, s.OdemeYeri AS [Ödeme Yeri],
                                    c.AdSoyad AS [Alınan Cari / Müşteri], c.Telefon, s.DuzenlemeTarihi AS [Tanzim Tarihi], s.Aciklama AS [Açıklama]
                                 FROM Senetler s
                                 LEFT JOIN Cariler c ON s.CariID = c.CariID
                                 WHERE s.SenetTuru = N'Müşteri Senedi' AND s.Durum = N'Portföyde'
                                 ORDER BY s.VadeTarihi ASC";
                        }
                        else if (seciliRaporAdi == RAP_ODENECEK_SENETLER)
                        {
                            // Lists company notes still open, that is not 'Ödendi' or 'İptal',
                            // ordered by due date, with the same day count.
                            sql = $@"SELECT 
                                    s.SenetID, s.PortfoyNo AS [Portföy No], s.SenetNo AS [Senet No], s.VadeTarihi AS [Vade Tarihi],
                                    DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(s.VadeTarihi AS DATE)) AS [Kalan Gün],
                                    s.Tutar, s.Borclu AS [Borçlu Firma], s.OdemeYeri AS [Ödeme Yeri],
                                    c.AdSoyad AS [Alacaklı Cari / Tedarikçi], s.Durum, s.DuzenlemeTarihi AS [Tanzim Tarihi], s.Aciklama AS [Açıklama]
                                 FROM Senetler s
                                 LEFT JOIN Cariler c ON s.CariID = c.CariID
                                 WHERE s.SenetTuru = N'Firma Senedi' AND s.Durum NOT IN (N'Ödendi', N'İptal')
                                 ORDER BY s.VadeTarihi ASC";
                        }
                        else if (seciliRaporAdi == RAP_YAKLASAN_CEK_SENET)
                        {
                            // Lists cheques and notes in portfolio or sent for collection that
                            // fall due from today through today + 30 days, both ends included.
                            // UNION ALL takes column names from the first SELECT, and the final
                            // ORDER BY on the alias sorts the combined result. Both directions
                            // appear; İşlem Yönü carries the cheque or note type.
                            sql = $@"SELECT 
                                    N'Çek' AS [Evrak Türü], k.PortfoyNo AS [Portföy No], k.CekNo AS [Evrak No], k.CekTuru AS [İşlem Yönü],
                                    k.VadeTarihi AS [Vade Tarihi], DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(k.VadeTarihi AS DATE)) AS [Kalan Gün],
                                    k.Tutar, ISNULL(k.BankaAdi, '-') AS [Banka / Kurum], ISNULL(k.Kesideci, '-') AS [Asıl Borçlu],
                                    c.AdSoyad AS [İlgili Cari], k.Durum
                                 FROM Cekler k
                                 LEFT JOIN Cariler c ON k.CariID = c.CariID
                                 WHERE (k.Durum = N'Portföyde' OR k.Durum = N'Tahsile Verildi')
                                   AND k.VadeTarihi >= CAST(GETDATE() AS DATE) AND k.VadeTarihi <= DATEADD(day, 30, CAST(GETDATE() AS DATE))
                                 UNION ALL
                                 SELECT 
                                    N'Senet' AS [Evrak Türü], s.PortfoyNo AS [Portföy No], s.SenetNo AS [Evrak No], s.SenetTuru AS [İşlem Yönü],
                                    s.VadeTarihi AS [Vade Tarihi], DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(s.VadeTarihi AS DATE)) AS [Kalan Gün],
                                    s.Tutar, ISNULL(s.OdemeYeri, '-') AS [Banka / Kurum], ISNULL(s.Borclu, '-') AS [Asıl Borçlu],
                                    c.AdSoyad AS [İlgili Cari], s.Durum
                                 FROM Senetler s
                                 LEFT JOIN Cariler c ON s.CariID = c.CariID
                                 WHERE (s.Durum = N'Portföyde' OR s.Durum = N'Tahsile Verildi')
                                   AND s.VadeTarihi >= CAST(GETDATE() AS DATE) AND s.VadeTarihi <= DATEADD(day, 30, CAST(GETDATE() AS DATE))
                                 ORDER BY [Vade Tarihi] ASC";
                        }
                        else if (seciliRaporAdi == RAP_GECIKMIS_CEK_SENET)
                        {
                            // Lists open cheques and notes due before today. ABS turns the
                            // negative day count into a positive delay, so paper due 12 days ago
                            // shows 12. Bounced cheques are included through 'Karşılıksız' and
                            // protested notes through 'Protestolu'.
                            sql = $@"SELECT 
                                    N'Çek' AS [Evrak Türü], k.PortfoyNo AS [Portföy No], k.CekNo AS [Evrak No], k.CekTuru AS [Yön],
                                    k.VadeTarihi AS [Vade Tarihi], ABS(DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(k.VadeTarihi AS DATE))) AS [Gecikme (Gün)],
                                    k.Tutar, k.BankaAdi AS [Banka / Detay], k.Kesideci AS [Borçlu / Keşideci],
                                    c.AdSoyad AS [İlgili Cari], c.Telefon, k.Durum, k.Aciklama AS [Açıklama]
                                 FROM Cekler k
                                 LEFT JOIN Cariler c ON k.CariID = c.CariID
                                 WHERE (k.Durum = N'Portföyde' OR k.Durum = N'Tahsile Verildi' OR k.Durum = N'Karşılıksız')
                                   AND k.VadeTarihi < CAST(GETDATE() AS DATE)
                                 UNION ALL
                                 SELECT 
                                    N'Senet' AS [Evrak Türü], s.PortfoyNo AS [Portföy No], s.SenetNo AS [Evrak No], s.SenetTuru AS [Yön],
                                    s.VadeTarihi AS [Vade Tarihi], ABS(DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(s.VadeTarihi AS DATE))) AS [Gecikme (Gün)],
                                    s.Tutar, s.OdemeYeri AS [Banka / Detay], s.Borclu AS [Borçlu / Keşideci],
                                    c.AdSoyad AS [İlgili Cari], c.Telefon, s.Durum, s.Aciklama AS [Açıklama]
                                 FROM Senetler s
                                 LEFT JOIN Cariler c ON s.CariID = c.CariID
                                 WHERE (s.Durum = N'Portföyde' OR s.Durum = N'Tahsile Verildi' OR s.Durum = N'Protestolu')
                                   AND s.VadeTarihi < CAST(GETDATE() AS DATE)
                                 ORDER BY [Vade Tarihi] ASC";
                        }
                        else if (seciliRaporAdi == RAP_TAHSILDE_CEK_SENET)
                        {
                            // Lists cheques and notes currently with the bank for collection, with
                            // days until due and the hand-over date taken from IslemTarihi.
                            sql = $@"SELECT 
                                    N'Çek' AS [Evrak], k.PortfoyNo AS [Portföy No], k.CekNo AS [Evrak No], k.VadeTarihi AS [Vade Tarihi],
                                    DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(k.VadeTarihi AS DATE)) AS [Kalan Gün],
                                    k.Tutar, k.BankaAdi AS [Banka / Takas Şubesi], k.Kesideci AS [Keşideci],
                                    c.AdSoyad AS [Alınan Müşteri], k.IslemTarihi AS [Tahsile Veriliş Tarihi], k.Aciklama AS [Açıklama]
                                 FROM Cekler k
                                 LEFT JOIN Cariler c ON k.CariID = c.CariID
                                 WHERE k.Durum = N'Tahsile Verildi'
                                 UNION ALL
                                 SELECT 
                                    N'Senet' AS [Evrak], s.PortfoyNo AS [Portföy No], s.SenetNo AS [Evrak No], s.VadeTarihi AS [Vade Tarihi],
                                    DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(s.VadeTarihi AS DATE)) AS [Kalan Gün],
                                    s.Tutar, s.OdemeYeri AS [Banka / Takas Şubesi], s.Borclu AS [Keşideci],
                                    c.AdSoyad AS [Alınan Müşteri], s.IslemTarihi AS [Tahsile Veriliş Tarihi], s.Aciklama AS [Açıklama]
                                 FROM Senetler s
                                 LEFT JOIN Cariler c ON s.CariID = c.CariID
                                 WHERE s.Durum = N'Tahsile Verildi'
                                 ORDER BY [Vade Tarihi] ASC";
                        }
                        else if (seciliRaporAdi == RAP_CIRO_CEK_SENET)
                        {
                            // Lists endorsed cheques and notes. Cariler is joined twice: once for
                            // the account the paper came from, and once, through CiroCariID, for
                            // the account it was endorsed to. Newest endorsement comes first.
                            sql = @"SELECT 
                                    N'Çek' AS [Evrak Türü], k.PortfoyNo AS [Portföy No], k.CekNo AS [Evrak No], k.VadeTarihi AS [Vade Tarihi],
                                    k.Tutar, k.BankaAdi AS [Banka], k.Kesideci AS [Keşideci],
                                    c.AdSoyad AS [Alınan Müşteri], ciro.AdSoyad AS [Ciro Edilen Tedarikçi / Cari],
                                    k.IslemTarihi AS [Ciro Tarihi], k.Aciklama AS [Açıklama]
                                 FROM Cekler k
                                 LEFT JOIN Cariler c ON k.CariID = c.CariID
                                 LEFT JOIN Cariler ciro ON k.CiroCariID = ciro.CariID
                                 WHERE k.Durum = N'Ciro Edildi'
                                 UNION ALL
                                 SELECT 
                                    N'Senet' AS [Evrak Türü], s.PortfoyNo AS [Portföy No], s.SenetNo AS [Evrak No], s.VadeTarihi AS [Vade Tarihi],
                                    s.Tutar, s.OdemeYeri AS [Banka], s.Borclu AS [Keşideci],
                                    c.AdSoyad AS [Alınan Müşteri], ciro.AdSoyad AS [Ciro Edilen Tedarikçi / Cari],
                                    s.IslemTarihi AS [Ciro Tarihi], s.Aciklama AS [Açıklama]
                                 FROM Senetler s
                                 LEFT JOIN Cariler c ON s.CariID = c.CariID
                                 LEFT JOIN Cariler ciro ON s.CiroCariID = ciro.CariID
                                 WHERE s.Durum = N'Ciro Edildi'
                                 ORDER BY [Ciro Tarihi] DESC";
                        }
                        else if (seciliRaporAdi == RAP_TAHSIL_EDILEN_CEK_SENET)
                        {
                            // Lists settled paper, meaning collected or paid cheques and notes,
                            // newest settlement first by IslemTarihi.
                            sql = $@"SELECT 
                                    N'Çek' AS [Evrak], k.PortfoyNo AS [Portföy No], k.CekNo AS [Evrak No], k.CekTuru AS [İşlem],
                                    k.VadeTarihi AS [Vade Tarihi], k.IslemTarihi AS [Tahsil / Ödeme Tarihi],
                                    k.Tutar, k.BankaAdi AS [Banka], k.Kesideci AS [Borçlu / Keşideci],
                                    c.AdSoyad AS [İlgili Cari], k.Aciklama AS [Açıklama]
                                 FROM Cekler k
                                 LEFT JOIN Cariler c ON k.CariID = c.CariID
                                 WHERE k.Durum = N'Tahsil Edildi' OR k.Durum = N'Ödendi'
                                 UNION ALL
                                 SELECT 
                                    N'Senet' AS [Evrak], s.PortfoyNo AS [Portföy No], s.SenetNo AS [Evrak No], s.SenetTuru AS [İşlem],
                                    s.VadeTarihi AS [Vade Tarihi], s.IslemTarihi AS [Tahsil / Ödeme Tarihi],
                                    s.Tutar, s.OdemeYeri AS [Banka], s.Borclu AS [Borçlu / Keşideci],
                                    c.AdSoyad AS [İlgili Cari], s.Aciklama AS [Açıklama]
                                 FROM Senetler s
                                 LEFT JOIN Cariler c ON s.CariID = c.CariID
                                 WHERE s.Durum = N'Tahsil Edildi' OR s.Durum = N'Ödendi'
                                 ORDER BY [Tahsil / Ödeme Tarihi] DESC";
                        }
                        else if (seciliRaporAdi == RAP_KARSILIKSIZ_PROTESTO)
                        {
                            // Lists problem paper: bounced cheques and protested notes, with a
                            // contact phone, latest due date first.
                            sql = @"SELECT 
                                    N'Çek' AS [Evrak Türü], k.PortfoyNo AS [Portföy No], k.CekNo AS [Evrak No], k.VadeTarihi AS [Vade Tarihi],
                                    k.Tutar, k.BankaAdi AS [Banka], k.Kesideci AS [Keşideci / Borçlu],
                                    c.AdSoyad AS [İlgili Cari / Müşteri], c.Telefon, k.Durum AS [Durum],
                                    k.IslemTarihi AS [Sorun Bildirim Tarihi], k.Aciklama AS [Açıklama]
                                 FROM Cekler k
                                 LEFT JOIN Cariler c ON k.CariID = c.CariID
                                 WHERE k.Durum = N'Karşılıksız'
                                 UNION ALL
                                 SELECT 
                                    N'Senet' AS [Evrak Türü], s.PortfoyNo AS [Portföy No], s.SenetNo AS [Evrak No], s.VadeTarihi AS [Vade Tarihi],
                                    s.Tutar, s.OdemeYeri AS [Banka], s.Borclu AS [Keşideci / Borçlu],
                                    c.AdSoyad AS [İlgili Cari / Müşteri], c.Telefon, s.Durum AS [Durum],
                                    s.IslemTarihi AS [Sorun Bildirim Tarihi], s.Aciklama AS [Açıklama]
                                 FROM Senetler s
                                 LEFT JOIN Cariler c ON s.CariID = c.CariID
                                 WHERE s.Durum = N'Protestolu'
                                 ORDER BY [Vade Tarihi] DESC";
                        }
                        else if (seciliRaporAdi == RAP_CARI_BAZLI_CEK_SENET)
                        {
                            // Totals cheques and notes per account across both tables. The union
                            // drops rows without an account, and the inner join drops ids with no
                            // Cariler row. Pending covers 'Portföyde' and 'Tahsile Verildi',
                            // collected covers only 'Tahsil Edildi', and risky covers
                            // 'Karşılıksız' and 'Protestolu'. The overall volume sums every
                            // status, so it can exceed those three columns combined.
                            sql = $@"SELECT 
                                    c.CariID, c.CariKodu AS [Cari Kodu], c.AdSoyad AS [Cari Ünvanı], c.CariTipi AS [Tipi],
                                    COUNT(t.EvrakNo) AS [Toplam Evrak Sayısı],
                                    SUM(CASE WHEN t.Durum IN (N'Portföyde', N'Tahsile Verildi') THEN t.Tutar ELSE 0 END) AS [Bekleyen Evrak Tutarı],
                                    SUM(CASE WHEN t.Durum = N'Tahsil Edildi' THEN t.Tutar ELSE 0 END) AS [Tahsil Edilen Tutar],
                                    SUM(CASE WHEN t.Durum IN (N'Karşılıksız', N'Protestolu') THEN t.Tutar ELSE 0 END) AS [Riskli (Sorunlu) Tutar],
                                    SUM(t.Tutar) AS [Genel Evrak Hacmi]
                                 FROM (
                                    SELECT CariID, CekNo AS EvrakNo, Tutar, Durum FROM Cekler WHERE CariID IS NOT NULL
                                    UNION ALL
                                    SELECT CariID, SenetNo AS EvrakNo, Tutar, Durum FROM Senetler WHERE CariID IS NOT NULL
                                 ) t
                                 INNER JOIN Cariler c ON t.CariID = c.CariID
                                 GROUP BY c.CariID, c.CariKodu, c.AdSoyad, c.CariTipi
                                 ORDER BY [Bekleyen Evrak Tutarı] DESC";
                        }
                        else if (seciliRaporAdi == RAP_AYLIK_VADE_DAGILIS)
                        {
                            // Plans cash by month of due date over every cheque and note. Incoming
                            // counts customer paper still pending, and outgoing counts company
                            // paper not paid or cancelled. The net is incoming minus outgoing:
                            // 5000 pending against 3000 to pay gives 2000. Months sort ascending
                            // as yyyy-MM text, and a NULL due date forms its own NULL month,
                            // listed first.
                            sql = $@"SELECT 
                                    FORMAT(t.VadeTarihi, 'yyyy-MM') AS [Vade Dönemi (Yıl-Ay)],
                                    SUM(CASE WHEN t.Tur = N'Müşteri Çeki' AND t.Durum IN (N'Portföyde', N'Tahsile Verildi') THEN t.Tutar ELSE 0 END) AS [Bekleyen Müşteri Çekleri],
                                    SUM(CASE WHEN t.Tur = N'Müşteri Senedi' AND t.Durum IN (N'Portföyde', N'Tahsile Verildi') THEN t.Tutar ELSE 0 END) AS [Bekleyen Senet Alacakları],
                                    SUM(CASE WHEN t.Tur IN (N'Müşteri Çeki', N'Müşteri Senedi') AND t.Durum IN (N'Portföyde', N'Tahsile Verildi') THEN t.Tutar ELSE 0 END) AS [Toplam Bekleyen Giriş],
                                    SUM(CASE WHEN t.Tur = N'Firma Çeki' AND t.Durum NOT IN (N'Ödendi', N'İptal') THEN t.Tutar ELSE 0 END) AS [Ödenecek Firma Çekleri],
                                    SUM(CASE WHEN t.Tur = N'Firma Senedi' AND t.Durum NOT IN (N'Ödendi', N'İptal') THEN t.Tutar ELSE 0 END) AS [Ödenecek Borç Senetleri],
                                    SUM(CASE WHEN t.Tur IN (N'Firma Çeki', N'Firma Senedi') AND t.Durum NOT IN (N'Ödendi', N'İptal') THEN t.Tutar ELSE 0 END) AS [Toplam Ödenecek Çıkış],
                                    (SUM(CASE WHEN t.Tur IN (N'Müşteri Çeki', N'Müşteri Senedi') AND t.Durum IN (N'Portföyde', N'Tahsile Verildi') THEN t.Tutar ELSE 0 END) -
                                     SUM(CASE WHEN t.Tur IN (N'Firma Çeki', N'Firma Senedi') AND t.Durum NOT IN (N'Ödendi', N'İptal') THEN t.Tutar ELSE 0 END)) AS [Net Nakit Pozisyonu]
                                 FROM (
                                    SELECT VadeTarihi, CekTuru AS Tur, Tutar, Durum FROM Cekler
                                    UNION ALL
                                    SELECT VadeTarihi, SenetTuru AS Tur, Tutar, Durum FROM Senetler
                                 ) t
                                 GROUP BY FORMAT(t.VadeTarihi, 'yyyy-MM')
                                 ORDER BY [Vade Dönemi (Yıl-Ay)] ASC";
                        }
                    }

                    // No branch matched and the builder returned nothing, so the method ends here.
                    // The previous grid data stays in place while the header and CurrentReportName
                    // already name the new report.
                    if (string.IsNullOrEmpty(sql)) return;

                    // Fill uses the already open connection. Each run replaces dtMevcutRapor with
                    // a fresh table. Fill creates the columns from the result schema even when no
                    // rows come back, so the column checks below see the query's columns.
                    SqlDataAdapter da = new SqlDataAdapter(sql, baglanti);
                    dtMevcutRapor = new DataTable();
                    da.Fill(dtMevcutRapor);

                    // GENEL KASADAN DEVREDEN BAKİYE (-1 SATIRI EKLEME)
                    if (seciliRaporAdi == RAP_GENEL_KASA && dtMevcutRapor.Columns.Contains(COL_KASA_YURUYEN))
                    {
                        // Builds the opening row for the general cash book. The Contains test
                        // keeps it from writing to a column the loaded table lacks. HareketID -1
                        // marks the row and its date is the picked start date. Collections and
                        // payments stay empty and the running column holds devir, so the first
                        // real row continues from it: 500 here, then 700 after a collection of
                        // 200.
                        DataRow drDevir = dtMevcutRapor.NewRow();
                        drDevir["HareketID"] = -1;
                        drDevir["Tarih"] = dateBaslangic.DateTime.Date;
                        drDevir["Tipi"] = DBNull.Value;
                        drDevir[COL_FIRMA] = DBNull.Value;
                        drDevir[COL_ISLEM_DETAYI] = "Dönem Öncesi Kasa Devri";
                        drDevir["Tahsilatlar"] = DBNull.Value;
                        drDevir[COL_OÖDEMELER] = DBNull.Value;
                        drDevir[COL_KASA_YURUYEN] = devir;

                        // Inserted at index 0 so it comes before the oldest movement, matching the
                        // query's ascending order. Cari ID and Cari Kodu are left DBNull.
                        dtMevcutRapor.Rows.InsertAt(drDevir, 0);
                    }
                    // YENİ: DETAYLI KASADAN DEVREDEN BAKİYE YOK, TOPLAM SATIRI EKLEME
                    else if (seciliRaporAdi == RAP_DETAYLI_KASA && dtMevcutRapor.Columns.Contains("Tahsilatlar"))
                    {
                        // Totals the detailed cash book. The sums are taken before the totals row
                        // is added, so the row never counts itself, and SafeDec reads each cell as
                        // a decimal. With collections of 300 and 200 and one payment of 100, the
                        // row shows 500, 100 and 400. Because the running sum started at 0, 400
                        // also equals the last running value.
                        decimal toplamTahsilat = 0;
                        decimal toplamOdeme = 0;

                        foreach (DataRow row in dtMevcutRapor.Rows)
                        {
                            toplamTahsilat += SafeDec(row["Tahsilatlar"]);
                            toplamOdeme += SafeDec(row[COL_OÖDEMELER]);
                        }

                        DataRow drToplam = dtMevcutRapor.NewRow();
                        // HareketID -2 and a null date set this row apart from movements. Add
                        // places it after the last movement, which is the bottom because rows
                        // arrive oldest first.
                        drToplam["HareketID"] = -2;
                        drToplam["Tarih"] = DBNull.Value;
                        drToplam["Tipi"] = DBNull.Value;
                        drToplam[COL_FIRMA] = DBNull.Value;
                        drToplam[COL_ISLEM_DETAYI] = "Toplam Kasa Hareketleri";
                        drToplam["Tahsilatlar"] = toplamTahsilat;
                        drToplam[COL_OÖDEMELER] = toplamOdeme;
                        drToplam[COL_KASA_YURUYEN] = toplamTahsilat - toplamOdeme;

                        dtMevcutRapor.Rows.Add(drToplam);
                    }

                    // _isLoadingReport is true only while columns are rebuilt and a layout is
                    // restored. The finally block resets it even if binding or restoring throws,
                    // so the flag is false again when this method goes on or ends.
                    _isLoadingReport = true;
                    try
                    {
                        // Clearing the columns drops those of the previous report, so the new
                        // table's schema alone decides which columns exist.
                        gvRaporlar.Columns.Clear();
                        gridRaporlar.DataSource = dtMevcutRapor;
                        // ForceInitialize makes the grid finish binding now, so the column count
                        // can be checked right after. If the view still has no columns,
                        // PopulateColumns creates them from the data source.
                        gridRaporlar.ForceInitialize();

                        if (gvRaporlar.Columns.Count == 0)
                            gvRaporlar.PopulateColumns();

                        // Runs after the columns exist and before any layout or formatting, so it
                        // works on the freshly created set.
                        EnsureColumnNames();

                        // A saved layout is used only when a file exists at GetLayoutPath for this
                        // report and the report is not RAP_DEPO_CAPRAZ_MATRIS. That report has no
                        // branch in the chain above, so it reaches this point only when the depot
                        // and variant builder supplied its SQL.
                        string layoutPath = GetLayoutPath(seciliRaporAdi);
                        bool customLayoutLoaded = (seciliRaporAdi != RAP_DEPO_CAPRAZ_MATRIS && File.Exists(layoutPath));

                        // GridiDuzenle receives true only when no saved layout will be applied
                        // afterwards.
                        GridiDuzenle(!customLayoutLoaded);

                        if (customLayoutLoaded)
                        {
                            // The layout is restored under the form name and the key from
                            // GetCleanReportKey, not under the path checked above.
                            // GridiDuzenle(false) then runs once more on the restored view.
                            GridLayoutHelper.RestoreLayout(gvRaporlar, "frmRaporlar", GetCleanReportKey(seciliRaporAdi));
                            GridiDuzenle(false);
                        }
                    }
                    finally
                    {
                        _isLoadingReport = false;
                    }

                    // These run after the flag is cleared and the layout has settled: first
                    // TabloyuEkranaBas with the view and report name, then
                    // AltDetayPaneliniGuncelle.
                    TabloyuEkranaBas(gvRaporlar, seciliRaporAdi);
                    AltDetayPaneliniGuncelle();

                    // RAPORLARIN SONUNA GİT (KASA RAPORLARI İÇİN)
                    if (seciliRaporAdi == RAP_GENEL_KASA || seciliRaporAdi == RAP_DETAYLI_KASA)
                    {
                        // The RowCount test skips an empty result, where the index computed below
                        // would be -1.
                        if (gvRaporlar.RowCount > 0)
                        {
                            // Both cash books come back oldest first, so making the last index the
                            // top row scrolls to the newest movements, and in the detailed book to
                            // the totals row.
                            gvRaporlar.TopRowIndex = gvRaporlar.RowCount - 1;
                        }
                    }
                }
            }
            catch (Exception ex) { XtraMessageBox.Show("Rapor Hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        #endregion
    }
}

/*
 * Loads the statement grid for the account in seciliCariID, lets the user send a statement line to
 * a loading point, and colors the rows. EkstreyiDoldur reads the balance carried in from before
 * the period and the period's movements, including summed loading-order quantities. It rewrites
 * each description into a shorter Açıklama plus a composed "İşlem Açıklaması", adds opening
 * (HareketID -1) and closing (HareketID -2) rows, binds the table to gcHareketler and restores
 * focus. BtnYolla_ButtonClick sends the focused movement through
 * SahaSiparisYonetimi.CariHareketYuklemeyeGonder and reloads focused on it. GvHareketler_RowStyle
 * reads the same result-set column names, so renaming a query alias affects both.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Net.Http;
using System.Text.Json;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace LORBETOR._4
{
    public partial class frmCariYonetimi : XtraForm
    {
        /// <summary>
        /// Rebuilds the whole statement on each call. focusHareketID above zero selects that
        /// movement afterwards. fallbackRowHandle is looked at only when focusHareketID is not
        /// positive. With neither, focus goes to the last movement.
        /// </summary>
        private void EkstreyiDoldur(int focusHareketID = -1, int fallbackRowHandle = -1)
        {
            // -1 means no account is selected, so the grid keeps whatever it already shows.
            if (seciliCariID == -1) return;
            // Any failure in the schema step, the queries or the grid setup is shown in a message
            // box with its stack trace instead of being rethrown to the caller.
            try
            {
                // Saha sipariş ambarı planlanan/teslim edilen/kalan miktarlarının ekstrede görünmesi için
                // kolonların garantiye alınması gerekir (modül salt açılmış olsa bile).
                SahaSiparisYonetimi.Yol1SemasiniGarantile(null, null, false);

                // The connection is disposed when the using block ends. EnsureIslemNotuColumn runs
                // on it before the period query, which selects h.IslemNotu.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                        EnsureIslemNotuColumn(conn);

                    // A missing start picker falls back to a fixed early date. The end is the last
                    // tick of the chosen day, so with the <= test below a movement timed late on
                    // the end date is still included.
                    DateTime start = dtBaslangic?.DateTime.Date ?? new DateTime(2000, 1, 1);
                    DateTime end = dtBitis?.DateTime.Date.AddDays(1).AddTicks(-1) ?? DateTime.Now.Date.AddDays(1).AddTicks(-1);

                    // 1. ADIM: Dönem başı devreden bakiyeyi direk vw_CariEkstre içinden bakiyeyi çek
                    decimal devredenBakiye = 0;
                    // Takes the KalanBakiye of the newest row before the start, ordered like the
                    // period query (Tarih, then HareketID), so the opening row continues from it.
                    // If there is no earlier row, devredenBakiye stays 0.
                    string devredenQuery = @"SELECT TOP 1 KalanBakiye FROM vw_CariEkstre
                                             WHERE CariID = @cariID AND Tarih < @start 
                                             ORDER BY Tarih DESC, HareketID DESC";
                    
                    using (var cmdD = new SqlCommand(devredenQuery, conn))
                    {
                        cmdD.Parameters.AddWithValue("@cariID", seciliCariID);
                        cmdD.Parameters.AddWithValue("@start", start);
                        // ExecuteScalar returns null when no row matches and DBNull when the value
                        // is NULL; both leave the balance at 0.
                        var res = cmdD.ExecuteScalar();
                        if(res != null && res != DBNull.Value)
                            devredenBakiye = Convert.ToDecimal(res);
                    }

                    // 2. ADIM: Dönem içi hareketleri tarih ve hareket sırasına göre çek
                    
                    string query = @"SELECT v.HareketID, v.[SıraNo], v.Tarih, v.[Açıklama], ISNULL(h.Miktar, 1) AS [Miktar],
                        v.[B.Fiyat], ISNULL(h.KdvOrani, 0) AS [KDV %], ISNULL(h.KdvTutari, 0) AS [KDV Tutarı],
                        ISNULL(h.NetTutar, v.Borc + v.Alacak) AS [Tutar], ISNULL(h.NetTutar + h.KdvTutari, v.Borc + v.Alacak) AS [Toplam Tutar],
                        v.Borc, v.Alacak, v.KalanBakiye, k.AdSoyad AS KullaniciAdSoyad,
                        h.KalanTeslimMiktar, h.TeslimAciklama, h.IslemNotu,
                        ISNULL(y1.Yol1EmirSayisi,0) AS Yol1EmirSayisi,
                        ISNULL(y1.Yol1Planlanan,0) AS Yol1Planlanan,
                        ISNULL(y1.Yol1TeslimEdilen,0) AS Yol1TeslimEdilen,
                        ISNULL(y1.Yol1Kalan,0) AS Yol1Kalan
FROM vw_CariEkstre v
JOIN CariHareketler h ON v.HareketID = h.HareketID
LEFT JOIN Kullanicilar k ON h.KullaniciID = k.KullaniciID
LEFT JOIN (
    SELECT h2.HareketID AS _HrkID,
           COUNT(*) AS Yol1EmirSayisi,
           SUM(ISNULL(yek.PlanlananMiktar,0)) AS Yol1Planlanan,
           SUM(ISNULL(yek.TeslimEdilenMiktar,0)) AS Yol1TeslimEdilen,
           SUM(ISNULL(yek.KalanMiktar,0)) AS Yol1Kalan
    FROM CariHareketler h2
    INNER JOIN YuklemeEmriKalemleri yek ON (yek.CariHareketID = h2.HareketID OR (h2.FisKalemID IS NOT NULL AND yek.FisKalemID = h2.FisKalemID))
    INNER JOIN YuklemeEmirleri ye ON yek.EmirID = ye.EmirID
    WHERE h2.CariID = @cariID AND yek.Durum <> N'Iptal' AND ye.Durum <> N'Iptal'
    GROUP BY h2.HareketID
) y1 ON y1._HrkID = h.HareketID
WHERE v.CariID = @cariID AND v.Tarih >= @start AND v.Tarih <= @end
ORDER BY v.Tarih ASC, v.HareketID ASC";

                    // Miktar defaults to 1 and Tutar falls back to Borc + Alacak when the movement
                    // lacks them. The inner join drops view rows with no CariHareketler match.
                    // Subquery y1 sums loading-order lines linked by CariHareketID or by a shared
                    // FisKalemID, skipping cancelled lines and orders. A movement with none gets
                    // zeros in the Yol1 columns.
                    var da = new SqlDataAdapter(query, conn);
                    da.SelectCommand.Parameters.AddWithValue("@cariID", seciliCariID);
                    da.SelectCommand.Parameters.AddWithValue("@start", start);
                    da.SelectCommand.Parameters.AddWithValue("@end", end);

                    DataTable dtEkstre = new DataTable();
                    // Fill creates the table's columns from the query aliases; every later lookup
                    // by name, here and in GvHareketler_RowStyle, depends on them.
                    da.Fill(dtEkstre);

                    // Devreden Bakiye Satırını Oluştur
                    DataRow drDevreden = dtEkstre.NewRow();
                    // Negative HareketIDs mark summary rows: the row styler paints them yellow,
                    // and BtnYolla rejects them. The row is inserted only after the loop below, so
                    // the description rewriting never touches it.
                    drDevreden["HareketID"] = -1;
                    drDevreden["Açıklama"] = "DÖNEM ÖNCESİ BAKİYE"; 
                    drDevreden["Tarih"] = start;
                    drDevreden["KalanBakiye"] = devredenBakiye;

                    // Added after Fill and moved to ordinal 4, directly after Açıklama (HareketID,
                    // SıraNo, Tarih, Açıklama come first).
                    dtEkstre.Columns.Add("İşlem Açıklaması", typeof(string));
                    dtEkstre.Columns["İşlem Açıklaması"].SetOrdinal(4);

                    foreach (DataRow r in dtEkstre.Rows)
                    {
                        // Rows with a NULL Açıklama are skipped entirely, so they get no İşlem
                        // Açıklaması and keep their stored delivery values.
                        if (r["Açıklama"] != DBNull.Value)
                        {
                            string rawAciklama = r["Açıklama"].ToString();
                            string saha = "";
                            
                            // The field part is cut at the first " (" only when "(Saha)" appears
                            // at or after it. For "Satış ABC (Saha)", saha becomes "(Saha)" and
                            // the description "Satış ABC". Everything from the first " (" moves,
                            // even earlier unrelated brackets.
                            int idxSaha = rawAciklama.IndexOf(" (");
                            if (idxSaha != -1 && rawAciklama.IndexOf("(Saha)", idxSaha) != -1)
                            {
                                saha = rawAciklama.Substring(idxSaha).Trim();
                                rawAciklama = rawAciklama.Substring(0, idxSaha).Trim();
                            }

                            string hizliSatis = "";
                            // Four quick-sale markers are tried in order, and the first found
                            // wins. A bracketed form loses its outer brackets and a dash form its
                            // leading "- ". For "Satış - Hızlı Satış FİŞ NO: 12", hizliSatis
                            // becomes "Hızlı Satış FİŞ NO: 12" and the description "Satış".
                            int idxHizli = rawAciklama.IndexOf("(Hızlı Satış");
                            if (idxHizli == -1) idxHizli = rawAciklama.IndexOf("(Parçalı Hızlı Satış");
                            if (idxHizli == -1) idxHizli = rawAciklama.IndexOf(" - Hızlı Satış FİŞ NO:");
                            if (idxHizli == -1) idxHizli = rawAciklama.IndexOf(" - Parçalı Hızlı Satış FİŞ NO:");
                            
                            if (idxHizli != -1)
                            {
                                hizliSatis = rawAciklama.Substring(idxHizli).Trim();
                                if (hizliSatis.StartsWith("(") && hizliSatis.EndsWith(")"))
                                    hizliSatis = hizliSatis.Substring(1, hizliSatis.Length - 2).Trim();
                                else if (hizliSatis.StartsWith("- "))
                                    hizliSatis = hizliSatis.Substring(2).Trim();
                                rawAciklama = rawAciklama.Substring(0, idxHizli).Trim();
                            }

                            // The cleaned text is written back into Açıklama, so the keyword
                            // checks in the row styler and in BtnYolla see this shortened form,
                            // not the stored description.
                            rawAciklama = SahaSiparisYonetimi.TemizleHareketAciklamasi(rawAciklama);
                            r["Açıklama"] = rawAciklama;

                            // Starts from the stored delivery text; it is replaced below only for
                            // rows that have loading-order lines.
                            string teslim = r.Table.Columns.Contains("TeslimAciklama") && r["TeslimAciklama"] != DBNull.Value
                                ? r["TeslimAciklama"].ToString().Trim()
                                : "";

                            // Yükleme noktasına gönderilen satırlarda teslim durumunu gerçek miktarlara göre kur
                            int yol1Emirs = r.Table.Columns.Contains("Yol1EmirSayisi") && r["Yol1EmirSayisi"] != DBNull.Value ? Convert.ToInt32(r["Yol1EmirSayisi"]) : 0;
                            // With at least one non-cancelled loading line, the text is rebuilt
                            // from the sums. Delivered 3 and remaining 2 give "3 Adet Teslim
                            // Edildi - Kalan 2 Adet". Remaining 5 alone gives the
                            // sent-with-remaining form. Delivered alone gives "Teslim Edildi".
                            // Both zero keeps the stored text.
                            if (yol1Emirs > 0)
                            {
                                decimal yt = r["Yol1TeslimEdilen"] != DBNull.Value ? Convert.ToDecimal(r["Yol1TeslimEdilen"]) : 0m;
                                decimal yk = r["Yol1Kalan"] != DBNull.Value ? Convert.ToDecimal(r["Yol1Kalan"]) : 0m;
                                if (yk > 0m && yt > 0m)
                                    teslim = $"{yt:0.##} Adet Teslim Edildi - Kalan {yk:0.##} Adet";
                                else if (yk > 0m)
                                    teslim = $"(Yükleme Noktasına Gönderildi) - kalan {yk:0.##}";
                                else if (yt > 0m)
                                    teslim = "Teslim Edildi";

                                // Hesaplamalar gridde dinamik update için UI satırına da yansıtılıyor
                                r["KalanTeslimMiktar"] = yk;
                                // Writing back KalanTeslimMiktar and TeslimAciklama keeps the
                                // hidden columns consistent with the composed text the grid shows.
                                r["TeslimAciklama"] = teslim;
                            }

                            string ekAdSoyad = "";
                            // The user suffix is built only for real movements (HareketID above
                            // zero) with a user name, as "(name (Ofis) - date)" with the row time
                            // formatted dd.MM.yyyy HH:mm.
                            if (r.Table.Columns.Contains("KullaniciAdSoyad") && r["KullaniciAdSoyad"] != DBNull.Value && r["HareketID"] != DBNull.Value && Convert.ToInt32(r["HareketID"]) > 0)
                            {
                                string adSoyad = r["KullaniciAdSoyad"].ToString();
                                DateTime tarih = Convert.ToDateTime(r["Tarih"]);
                                ekAdSoyad = "(" + adSoyad + " (Ofis) - " + tarih.ToString("dd.MM.yyyy HH:mm") + ")";
                            }

                            string notu = r.Table.Columns.Contains("IslemNotu") && r["IslemNotu"] != DBNull.Value
                                ? r["IslemNotu"].ToString().Trim()
                                : "";
                            // The quick-sale text stands in as the note only when no stored note
                            // exists.
                            if (string.IsNullOrWhiteSpace(notu) && !string.IsNullOrWhiteSpace(hizliSatis))
                            {
                                notu = hizliSatis;
                            }

                            // Precedence: delivery text first, then the field suffix, then the
                            // note with the user suffix, then the user suffix alone. For note "X"
                            // and delivery "Teslim Edildi" the result is "X - Teslim Edildi". The
                            // user suffix appears only when there is no delivery or field text.
                            if (!string.IsNullOrWhiteSpace(teslim))
                            {
                                r["İşlem Açıklaması"] = string.IsNullOrWhiteSpace(notu)
                                    ? teslim
                                    : notu + " - " + teslim;
                            }
                            else if (!string.IsNullOrEmpty(saha))
                            {
                                r["İşlem Açıklaması"] = string.IsNullOrWhiteSpace(notu)
                                    ? saha
                                    : notu + " " + saha;
                            }
                            else if (!string.IsNullOrWhiteSpace(notu))
                            {
                                r["İşlem Açıklaması"] = string.IsNullOrWhiteSpace(ekAdSoyad)
                                    ? notu
                                    : notu + " " + ekAdSoyad;
                            }
                            else if (!string.IsNullOrWhiteSpace(ekAdSoyad))
                            {
                                r["İşlem Açıklaması"] = ekAdSoyad;
                            }
                        }
                    }

                    // Inserted at position 0 only now, so it sits first and the loop above never
                    // processed it.
                    dtEkstre.Rows.InsertAt(drDevreden, 0);

                    // 3.1 ADIM: Hareket satırlarından canlı toplamları hesapla (Dönem sonu toplamı için)
                    decimal uiBorc = 0, uiAlacak = 0, uiMiktar = 0;
                    // Sums every movement row; the opening row is skipped by reference. Because
                    // Miktar defaults to 1 in the query, a movement with no quantity still adds 1.
                    foreach (DataRow r in dtEkstre.Rows)
                    {
                        if (r == drDevreden) continue;
                        if (r["Borc"] != DBNull.Value) uiBorc += Convert.ToDecimal(r["Borc"]);
                        if (r["Alacak"] != DBNull.Value) uiAlacak += Convert.ToDecimal(r["Alacak"]);
                        if (r["Miktar"] != DBNull.Value) uiMiktar += Convert.ToDecimal(r["Miktar"]);
                    }

                    // 3.2 ADIM: Hesaplanan miktar/borç/alacak toplamlarıyla dönem sonu bakiye satırı ekle
                    DataRow drDonemSonu = dtEkstre.NewRow();
                    // -2 marks the closing row for the styler and makes BtnYolla ignore it. Totals
                    // are written only when above zero, so a zero total leaves its cell blank.
                    drDonemSonu["HareketID"] = -2;
                    drDonemSonu["Açıklama"] = "DÖNEM SONU BAKİYE";
                    drDonemSonu["Tarih"] = end.Date;
                    // Toplamlar yalnızca sıfırdan büyükse yazılır
                    if (uiBorc > 0) drDonemSonu["Borc"] = uiBorc;
                    if (uiAlacak > 0) drDonemSonu["Alacak"] = uiAlacak;
                    if (uiMiktar > 0) drDonemSonu["Miktar"] = uiMiktar;
                    // The count still excludes the closing row here. Above 1 means at least one
                    // movement follows the opening row, so the closing balance is the last
                    // movement's KalanBakiye. With no movements it repeats the carried balance,
                    // e.g. 100 stays 100.
                    if (dtEkstre.Rows.Count > 1)
                        drDonemSonu["KalanBakiye"] = dtEkstre.Rows[dtEkstre.Rows.Count - 1]["KalanBakiye"];
                    else
                        drDonemSonu["KalanBakiye"] = devredenBakiye;
                    dtEkstre.Rows.Add(drDonemSonu);

                    // ForceInitialize makes the view build its columns from the new source before
                    // they are checked. PopulateColumns runs only when the view still has none.
                    gcHareketler.DataSource = dtEkstre;
                    gcHareketler.ForceInitialize();
                    
                    // Kolonlar oluşmamışsa oluştur
                    if (gvHareketler.Columns.Count == 0)
                    {
                        gvHareketler.PopulateColumns();
                    }

                    // Kayıtlı kolon düzenini (kaydırma, genişlik, format) geri yükle
                    GridLayoutHelper.RestoreLayout(gvHareketler, this.Name, null);

                    // HareketID kolonu kullanıcıya gösterilmemeli (teknik sistem anahtarı)
                    if (gvHareketler.Columns.Count > 0 && gvHareketler.Columns["HareketID"] != null)
                    {
                        // These columns are hidden after RestoreLayout, so a saved layout cannot
                        // show them again. They are also removed from the customization form. All
                        // of them are handled only when a HareketID column exists.
                        gvHareketler.Columns["HareketID"].Visible = false;
                        if (gvHareketler.Columns["KullaniciAdSoyad"] != null)
                        {
                            gvHareketler.Columns["KullaniciAdSoyad"].Visible = false;
                            gvHareketler.Columns["KullaniciAdSoyad"].OptionsColumn.ShowInCustomizationForm = false;
                        }
                        if (gvHareketler.Columns["KalanTeslimMiktar"] != null)
                        {
                            gvHareketler.Columns["KalanTeslimMiktar"].Visible = false;
                            gvHareketler.Columns["KalanTeslimMiktar"].OptionsColumn.ShowInCustomizationForm = false;
                        }
                        if (gvHareketler.Columns["TeslimAciklama"] != null)
                        {
                            gvHareketler.Columns["TeslimAciklama"].Visible = false;
                            gvHareketler.Columns["TeslimAciklama"].OptionsColumn.ShowInCustomizationForm = false;
                            // Teslim detayi ayri bir kolonla gosterilmiyor (İşlem Açıklaması ile birlestirildi)
                        }
                        if (gvHareketler.Columns["IslemNotu"] != null)
                        {
                            // Islem notu İşlem Açıklaması kolonunda gosteriliyor; ayrica kolon icin acilmaz.
                            gvHareketler.Columns["IslemNotu"].Visible = false;
                            gvHareketler.Columns["IslemNotu"].OptionsColumn.ShowInCustomizationForm = false;
                        }

                        // Yükleme planı sayaç kolonları gizlenir
                        if (gvHareketler.Columns["Yol1EmirSayisi"] != null)
                        {
                            gvHareketler.Columns["Yol1EmirSayisi"].Visible = false;
                            gvHareketler.Columns["Yol1EmirSayisi"].OptionsColumn.ShowInCustomizationForm = false;
                        }
                        if (gvHareketler.Columns["Yol1Planlanan"] != null)
                        {
                            gvHareketler.Columns["Yol1Planlanan"].Visible = false;
                            gvHareketler.Columns["Yol1Planlanan"].OptionsColumn.ShowInCustomizationForm = false;
                        }
                        if (gvHareketler.Columns["Yol1TeslimEdilen"] != null)
                        {
                            gvHareketler.Columns["Yol1TeslimEdilen"].Visible = false;
                            gvHareketler.Columns["Yol1TeslimEdilen"].OptionsColumn.ShowInCustomizationForm = false;
                        }
                        if (gvHareketler.Columns["Yol1Kalan"] != null)
                        {
                            gvHareketler.Columns["Yol1Kalan"].Visible = false;
                            gvHareketler.Columns["Yol1Kalan"].OptionsColumn.ShowInCustomizationForm = false;
                        }

                        // The branches are checked in order, so Miktar and KDV % keep their own
                        // formats even though they are numeric. Other decimal or double columns
                        // show two fixed decimals and up to three more.
                        foreach (GridColumn col in gvHareketler.Columns)
                        {
                            if (col.FieldName == "Tarih")
                            {
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                col.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                            }
                            else if (col.FieldName == "Miktar")
                            {
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                col.DisplayFormat.FormatString = "#,##0.#####";
                            }
                            else if (col.FieldName == "KDV %")
                            {
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                col.DisplayFormat.FormatString = "N0";
                            }
                            else if (col.ColumnType == typeof(decimal) || col.ColumnType == typeof(double))
                            {
                                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                col.DisplayFormat.FormatString = "#,##0.00###";
                            }
                        }
                    }
                    
                    // Ekstre İçerisindeki Sütun Üzerine Tıklama (Sıralama) Kapatıldı: Kullanıcılar kendi istediği işlem sırasını bozmamalı!
                    gvHareketler.OptionsCustomization.AllowSort = false;
                    
                    // Sorting is turned off just above, so row positions stay in query order and
                    // the fixed offsets below keep pointing at the intended rows. If
                    // focusHareketID is positive but not found, focus is left as the grid sets it.
                    if (focusHareketID > 0)
                    {
                        // LocateByValue returns InvalidRowHandle when no visible row has that
                        // HareketID.
                        int rh = gvHareketler.LocateByValue("HareketID", focusHareketID);
                        if (rh != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                        {
                            gvHareketler.FocusedRowHandle = rh;
                            gvHareketler.MakeRowVisible(rh);
                        }
                    }
                    else if (fallbackRowHandle >= 0)
                    {
                        // Eski hareket artık ekstrede yoksa (döviz farkı gibi), kullanıcının bulunduğu
                        // konum (satır sırası) korunur — en üste/en sona zıplamaz.
                        if (fallbackRowHandle < gvHareketler.RowCount)
                        {
                            gvHareketler.FocusedRowHandle = fallbackRowHandle;
                            gvHareketler.MakeRowVisible(fallbackRowHandle);
                        }
                        else if (gvHareketler.RowCount > 0)
                        {
                            // A remembered position past the end is clamped to the last row. A
                            // remembered 10 with 8 rows focuses row 7, the closing row.
                            gvHareketler.FocusedRowHandle = gvHareketler.RowCount - 1;
                            gvHareketler.MakeRowVisible(gvHareketler.RowCount - 1);
                        }
                    }
                    else if (focusHareketID <= 0 && gvHareketler.RowCount > 1)
                    {
                        // Dönem Sonu Bakiyesi satırından bir önceki satıra odaklanalım
                        gvHareketler.FocusedRowHandle = gvHareketler.RowCount - 2;
                        // RowCount - 2 is the row before the closing one: the last movement, or
                        // the opening row when the period is empty (2 rows, handle 0).
                        gvHareketler.MakeRowVisible(gvHareketler.RowCount - 2);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the failure instead of propagating it; the grid may already hold the new
                // source if binding had succeeded.
                XtraMessageBox.Show("Ekstre yüklenirken hata: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Requires either of two permissions; the warning shown names only ofis.mobilYukleme. A
        /// licence check for the MobilSaha feature must also pass. Summary rows (HareketID -1 and
        /// -2) and rows without an id are rejected by the hareketId &lt;= 0 check.
        /// </summary>
        private void BtnYolla_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (!KullaniciSession.YetkiVarMi("ofis.cariTopluIslem") && !KullaniciSession.YetkiVarMi("ofis.mobilYukleme"))
            {
                YetkiSistemi.UyariGosterIfYok("ofis.mobilYukleme", null);
                return;
            }

            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this))
                return;

            int focusedRowHandle = gvHareketler.FocusedRowHandle;
            if (focusedRowHandle < 0)
                return;

            // Açıklama here is the shortened text written by EkstreyiDoldur, so
            // FinansalVeyaSistemHareketiMi judges the cleaned description, not the stored one.
            string aciklama = (GetUnderlyingValue(gvHareketler, focusedRowHandle, "Açıklama")?.ToString() ?? "");
            object hareketIdObj = GetUnderlyingValue(gvHareketler, focusedRowHandle, "HareketID");
            int hareketId = hareketIdObj != null && hareketIdObj != DBNull.Value ? Convert.ToInt32(hareketIdObj) : 0;

            if (hareketId <= 0)
                return;

            if (FinansalVeyaSistemHareketiMi(aciklama))
            {
                XtraMessageBox.Show("Tahsilat, ödeme, iskonto, kasa veya sistem satırları yükleme noktasına gönderilemez.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The sender is recorded by full name, or by user name when the full name is blank.
            string gonderenKullanici = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;
            // The third tuple element is ignored; only the success flag and the message are used.
            var (ok, mesaj, _) = SahaSiparisYonetimi.CariHareketYuklemeyeGonder(hareketId, gonderenKullanici);
            if (ok)
            {
                XtraMessageBox.Show(mesaj, "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reloading with the sent movement's id rebuilds its delivery text from the new
                // loading lines and keeps it focused, so the orange style appears at once. On
                // failure the grid is not reloaded.
                EkstreyiDoldur(hareketId, -1);
                return;
            }
            XtraMessageBox.Show(mesaj, "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        // Tablodaki satırları hareket türüne göre renklendir
        private void GvHareketler_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Negative handles (group or special rows) are left with default appearance.
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (e.RowHandle < 0 || view == null) return;
            
            var hrkId = view.GetRowCellValue(e.RowHandle, "HareketID");
            if (hrkId == null || hrkId == DBNull.Value) return;
            
            // Devreden Bakiye ve Dönem Sonu Bakiye Satırı
            if (Convert.ToInt32(hrkId) <= 0)
            {
                e.Appearance.BackColor = Color.LightYellow;
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                e.HighPriority = true;
                return;
            }

            var aciklamaObj = GetUnderlyingValue(view, e.RowHandle, "Açıklama") ?? view.GetRowCellValue(e.RowHandle, "Açıklama");
            // Upper-casing with tr-TR turns "i" into "İ" and "ı" into "I". The keyword lists
            // therefore carry both the dotted and the plain-I spelling of each word.
            string aciklamaUpper = (aciklamaObj != null && aciklamaObj != DBNull.Value) ? aciklamaObj.ToString().Trim().ToUpper(new CultureInfo("tr-TR")) : string.Empty;

            // Matches a whole word: the neighbours must be non-letters or the text edges, and
            // \p{L} counts Turkish letters as letters. "ÖDEME" matches in "NAKİT ÖDEME 500" but
            // not in "ÖDEMELER".
            bool HasWord(string word)
            {
                if (string.IsNullOrWhiteSpace(aciklamaUpper) || string.IsNullOrWhiteSpace(word)) return false;
                return Regex.IsMatch(aciklamaUpper, @"(^|[^\p{L}])" + Regex.Escape(word) + @"([^\p{L}]|$)", RegexOptions.IgnoreCase);
            }

            // Turuncu — yükleme noktasına gönderilmiş, teslimi bekleyen satırlar
            var yol1EmirObj = GetUnderlyingValue(view, e.RowHandle, "Yol1EmirSayisi");
            // A row counts as sent when loading lines exist and something remains. Without loading
            // lines it counts as sent when KalanTeslimMiktar is above zero, or, when that column
            // is NULL, when the text says sent and not delivered. Sent rows return early, so the
            // orange overrides all debit/credit colors.
            int yol1Emirs = yol1EmirObj != null && yol1EmirObj != DBNull.Value ? Convert.ToInt32(yol1EmirObj) : 0;
            bool isGonderildi = false;

            if (yol1Emirs > 0)
            {
                var yol1KalanObj = GetUnderlyingValue(view, e.RowHandle, "Yol1Kalan");
                decimal yol1Kalan = yol1KalanObj != null && yol1KalanObj != DBNull.Value ? Convert.ToDecimal(yol1KalanObj) : 0m;
                if (yol1Kalan > 0m)
                {
                    isGonderildi = true;
                }
            }
            else
            {
                // Merkezi query üzerinden gelen "KalanTeslimMiktar" ve "TeslimAciklama" değerlerini geri oku
                var kalanTeslimObj = GetUnderlyingValue(view, e.RowHandle, "KalanTeslimMiktar");
                if (kalanTeslimObj != null && kalanTeslimObj != DBNull.Value)
                {
                    if (decimal.TryParse(kalanTeslimObj.ToString(), out decimal kalanTeslim) && kalanTeslim > 0m)
                    {
                        isGonderildi = true;
                    }
                }
                else if (aciklamaUpper.Contains("YÜKLEME NOKTASINA GÖNDERİLDİ") && !aciklamaUpper.Contains("TESLİM EDİLDİ"))
                {
                    isGonderildi = true;
                }
            }

            if (isGonderildi)
            {
                e.Appearance.ForeColor = Color.FromArgb(210, 95, 0);
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                e.Appearance.Options.UseFont = true;
                e.Appearance.Options.UseForeColor = true;
                e.HighPriority = true;
                return;
            }

            // Missing or unparseable amounts stay 0, so such a row gets no debit/credit color.
            var borcObj = GetUnderlyingValue(view, e.RowHandle, "Borc") ?? view.GetRowCellValue(e.RowHandle, "Borc");
            var alacakObj = GetUnderlyingValue(view, e.RowHandle, "Alacak") ?? view.GetRowCellValue(e.RowHandle, "Alacak");
            decimal b = 0, a = 0;
            if (borcObj != null && borcObj != DBNull.Value) decimal.TryParse(borcObj.ToString(), out b);
            if (alacakObj != null && alacakObj != DBNull.Value) decimal.TryParse(alacakObj.ToString(), out a);

            // The type comes from the label unless it is empty or "-", with "Müşteri" as the
            // default. The account-grid fallback below is reached only when the label's trimmed
            // text is "-", for example " - ".
            string cariTipi = lblTipi != null && !string.IsNullOrWhiteSpace(lblTipi.Text) && lblTipi.Text != "-" ? lblTipi.Text.Trim() : "Müşteri";
            if (string.IsNullOrWhiteSpace(cariTipi) || cariTipi == "-")
            {
                if (gvCariler != null && gvCariler.FocusedRowHandle >= 0)
                {
                    var tipDegeri = gvCariler.GetRowCellValue(gvCariler.FocusedRowHandle, "Tipi");
                    if (tipDegeri != null && tipDegeri != DBNull.Value)
                        cariTipi = tipDegeri.ToString().Trim();
                }
            }

            // Any type containing "Tedarik", in any case, uses the supplier color rules.
            bool tedarikciMi = cariTipi.IndexOf("Tedarik", StringComparison.OrdinalIgnoreCase) >= 0;

            Color cAlacakYesil = Color.FromArgb(0, 140, 20);
            Color cOdemeMavi = Color.DarkCyan;
            Color cBorcKirmizi = Color.FromArgb(235, 20, 20);
            Color cIndirimBordo = Color.FromArgb(145, 15, 35);

            // isTahsilat, isOdeme and isIndirim are evaluated independently, so one description
            // can satisfy several; the branches below decide which one wins.
            bool isTahsilat = HasWord("TAHSİLAT") || HasWord("TAHSILAT") ||
                              aciklamaUpper.Contains("NAKİT TAHSİLAT") || aciklamaUpper.Contains("NAKIT TAHSILAT") ||
                              aciklamaUpper.Contains("KREDİ KARTI") || aciklamaUpper.Contains("KREDI KARTI") ||
                              HasWord("GELİR") || HasWord("GELIR");

            bool isOdeme = HasWord("ÖDEME") || HasWord("ODEME") ||
                           aciklamaUpper.Contains("NAKİT ÖDEME") || aciklamaUpper.Contains("NAKIT ODEME") ||
                           aciklamaUpper.Contains("KREDİ KARTI ÖDEME") ||
                           HasWord("GİDER") || HasWord("GIDER") ||
                           aciklamaUpper.StartsWith("ÇIKIŞ ") || aciklamaUpper.Equals("ÇIKIŞ") || aciklamaUpper.Equals("CIKIS");

            bool isIndirim = HasWord("İSKONTO") || HasWord("ISKONTO") || HasWord("AVANS") ||
                             HasWord("VİRMAN") || HasWord("VIRMAN") || HasWord("İADE") || HasWord("IADE");

            // For suppliers the debit side is checked first. A debit is bordeaux when isIndirim
            // holds, otherwise red. A credit is green only with a collection keyword, and other
            // supplier credits keep the default color. A row with both amounts takes the debit
            // color.
            if (tedarikciMi)
            {
                if (b > 0)
                {
                    if (isIndirim)
                    {
                        e.Appearance.ForeColor = cIndirimBordo;
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                        e.Appearance.Options.UseFont = true;
                        e.Appearance.Options.UseForeColor = true;
                        e.HighPriority = true;
                        return;
                    }
                    else
                    {
                        e.Appearance.ForeColor = cBorcKirmizi;
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                        e.Appearance.Options.UseFont = true;
                        e.Appearance.Options.UseForeColor = true;
                        e.HighPriority = true;
                        return;
                    }
                }
                else if (a > 0 && isTahsilat)
                {
                    e.Appearance.ForeColor = cAlacakYesil;
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                    e.Appearance.Options.UseFont = true;
                    e.Appearance.Options.UseForeColor = true;
                    e.HighPriority = true;
                    return;
                }
            }
            else
            {
                // For other accounts the credit side is checked first. A credit is dark cyan with
                // a discount/return keyword, otherwise green; for example, Alacak 500 with "İADE"
                // is dark cyan. A debit is red with a payment keyword, bordeaux for debit notes or
                // late interest, and otherwise keeps the default color.
                if (a > 0)
                {
                    if (isIndirim)
                    {
                        e.Appearance.ForeColor = cOdemeMavi;
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                        e.Appearance.Options.UseFont = true;
                        e.Appearance.Options.UseForeColor = true;
                        e.HighPriority = true;
                        return;
                    }
                    else
                    {
                        e.Appearance.ForeColor = cAlacakYesil;
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                        e.Appearance.Options.UseFont = true;
                        e.Appearance.Options.UseForeColor = true;
                        e.HighPriority = true;
                        return;
                    }
                }
                else if (b > 0)
                {
                    if (isOdeme)
                    {
                        e.Appearance.ForeColor = cBorcKirmizi;
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                        e.Appearance.Options.UseFont = true;
                        e.Appearance.Options.UseForeColor = true;
                        e.HighPriority = true;
                        return;
                    }
                    else if (aciklamaUpper.Contains("BORÇ DEKONTU") || aciklamaUpper.Contains("BORC DEKONTU") || aciklamaUpper.Contains("GECİKME FAİZİ") || aciklamaUpper.Contains("GECIKME FAIZI"))
                    {
                        e.Appearance.ForeColor = cIndirimBordo;
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                        e.Appearance.Options.UseFont = true;
                        e.Appearance.Options.UseForeColor = true;
                        e.HighPriority = true;
                    }
                }
            }
        }
    }
}

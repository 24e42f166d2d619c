/*
 * Serves the detail view of one pending document as JSON. The handler reads a source type and a
 * numeric id from the request path. When the source type is SAHA_TEKLIF it reads the field-offer
 * tables; any other type reads the Fisler/FisKalemleri tables. It reads one header row, then every
 * line row with its current stock, and writes both in a single response together with the parsed
 * mobile collection data and the company info.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        private static async Task HandleBekleyenDetayAsync(string path, HttpListenerResponse resp, SqlConnection conn, string prefix = "/api/bekleyen/detay/")
        {
            // The path tail after the prefix is split on '/', and empty segments are dropped, so
            // doubled slashes collapse. For example, "/api/bekleyen/detay/SAHA_TEKLIF/42" gives
            // ["SAHA_TEKLIF", "42"]. If the path does not start with the given prefix, the cut
            // uses the length of the literal default prefix instead.
            string[] parcalar = (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? path.Substring(prefix.Length) : path.Substring("/api/bekleyen/detay/".Length))
                .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            int fisId;
            // A path needs at least a type segment and an integer id, or the handler answers 400.
            // Segments after the second are ignored.
            if (parcalar.Length < 2 || !int.TryParse(parcalar[1], out fisId))
            {
                WriteJson(resp, new { success = false, message = "Geçersiz parametre." }, 400);
                return;
            }

            // Upper-casing makes the comparison with "SAHA_TEKLIF" case-insensitive, and the
            // upper-cased value is the one echoed back in the response.
            string kaynakTipi = parcalar[0].ToUpperInvariant();
            string fisNo = "";
            string belgeTipi = "Bekleyen Teklif";
            string cariAdi = "";
            string aciklama = "";
            string odemeSekli = "";
            string olusturan = "";
            int cariId = 0;
            DateTime tarih = DateTime.Now;

            // Both header queries return the same column names, so one reader block serves both.
            // The Fisler query fills payment method, received amount and creator with blank or
            // zero constants. The offer query maps blank or sales-invoice style labels to
            // 'Bekleyen Teklif'. It also falls back to the offer's own mobile account name when no
            // Cariler row joins.
            string baslikSql = kaynakTipi == "SAHA_TEKLIF"
                ? @"SELECT st.TeklifNo AS FisNo,
                           CASE WHEN LTRIM(RTRIM(COALESCE(st.BelgeTipi, N''))) IN (N'', N'Satış Fatura', N'Satış Faturası', N'Bekleyen Teklif')
                                THEN N'Bekleyen Teklif'
                                ELSE st.BelgeTipi
                           END AS FisTuru,
                           ISNULL(st.CariID, 0) AS CariID, COALESCE(c.AdSoyad, st.MobilCariAdi, N'') AS CariAdi,
                           st.Tarih, ISNULL(st.Aciklama, N'') AS Aciklama, st.AraToplam, st.ToplamKdv, st.GenelToplam,
                           ISNULL(st.OdemeSekli, N'') AS OdemeSekli, ISNULL(st.AlinanOdeme, 0) AS AlinanOdeme, ISNULL(st.Olusturan, N'') AS Olusturan
                    FROM dbo.SahaTeklifleri st LEFT JOIN Cariler c ON st.CariID = c.CariID WHERE st.TeklifID = @id"
                : @"SELECT f.FisNo, f.FisTuru, ISNULL(f.CariID, 0) AS CariID, COALESCE(c.AdSoyad, N'') AS CariAdi,
                           f.Tarih, ISNULL(f.Aciklama, N'') AS Aciklama, f.AraToplam, f.ToplamKdv, f.GenelToplam,
                           N'' AS OdemeSekli, 0 AS AlinanOdeme, N'' AS Olusturan
                    FROM Fisler f LEFT JOIN Cariler c ON f.CariID = c.CariID WHERE f.FisID = @id";

            // These are assigned only after a header row is read; the early return on a missing
            // row keeps them definitely assigned.
            decimal araToplam, toplamKdv, genelToplam, alinanOdeme;
            using (var cmd = new SqlCommand(baslikSql, conn))
            {
                cmd.Parameters.AddWithValue("@id", fisId);
                using (var dr = await cmd.ExecuteReaderAsync())
                {
                    // Only the first row is read. When there is none, the handler answers 404 and
                    // never runs the line query.
                    if (!await dr.ReadAsync())
                    {
                        WriteJson(resp, new { success = false, message = "Kayıt bulunamadı." }, 404);
                        return;
                    }
                    fisNo = dr["FisNo"]?.ToString() ?? "";
                    belgeTipi = SahaSiparisYonetimi.NormalizeBelgeTipi(dr["FisTuru"]?.ToString());
                    cariId = Convert.ToInt32(dr["CariID"]);
                    cariAdi = dr["CariAdi"]?.ToString() ?? "";
                    tarih = Convert.ToDateTime(dr["Tarih"]);
                    aciklama = dr["Aciklama"]?.ToString() ?? "";
                    araToplam = Convert.ToDecimal(dr["AraToplam"]);
                    toplamKdv = Convert.ToDecimal(dr["ToplamKdv"]);
                    genelToplam = Convert.ToDecimal(dr["GenelToplam"]);
                    odemeSekli = dr["OdemeSekli"]?.ToString() ?? "";
                    alinanOdeme = Convert.ToDecimal(dr["AlinanOdeme"]);
                    olusturan = dr["Olusturan"]?.ToString() ?? "";
                }
            }

            bool mobVar;
            string mobYontem;
            decimal mobTutar;
            // The description, payment method and received amount are passed in. The results come
            // back through the three out values that are sent as the mobilTahsilat fields.
            ParseMobilTahsilatBilgisi(aciklama, odemeSekli, alinanOdeme, out mobVar, out mobYontem, out mobTutar);

            // MevcutStok adds GİRİŞ quantities and subtracts ÇIKIŞ quantities across all movements
            // of the stock item, whatever the depot; any other direction counts as 0. For example,
            // in 10 and out 3 gives 7, and an item with no movements gives 0. Fisler lines have no
            // unit column, so 'Adet' is returned as a constant.
            string kalemSql = kaynakTipi == "SAHA_TEKLIF"
                ? @"SELECT sk.TeklifKalemID AS KalemID, ISNULL(sk.StokID, 0) AS StokID, ISNULL(sk.DepoID, 0) AS DepoID,
                           ISNULL(sk.Barkod, N'') AS Barkod, sk.UrunAdi, ISNULL(sk.Birim, N'Adet') AS Birim,
                           sk.Miktar, sk.BirimFiyat, sk.IskontoOrani, sk.KdvOrani, sk.NetTutar, sk.KdvTutari, sk.ToplamTutar,
                           ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END)
                                   FROM dbo.StokHareketleri sh WHERE sh.StokID = sk.StokID), 0) AS MevcutStok
                    FROM dbo.SahaTeklifKalemleri sk WHERE sk.TeklifID = @id ORDER BY sk.TeklifKalemID"
                : @"SELECT fk.KalemID, ISNULL(fk.StokID, 0) AS StokID, ISNULL(fk.DepoID, 0) AS DepoID,
                           ISNULL(fk.Barkod, N'') AS Barkod, fk.UrunAdi, N'Adet' AS Birim,
                           fk.Miktar, fk.BirimFiyat, fk.IskontoOrani, fk.KdvOrani, fk.NetTutar, fk.KdvTutari, fk.ToplamTutar,
                           ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END)
                                   FROM dbo.StokHareketleri sh WHERE sh.StokID = fk.StokID), 0) AS MevcutStok
                    FROM FisKalemleri fk WHERE fk.FisID = @id ORDER BY fk.KalemID";

            // Lines are added in KalemID order. A document with no lines still succeeds, with an
            // empty list.
            var kalemler = new List<object>();
            using (var cmd = new SqlCommand(kalemSql, conn))
            {
                cmd.Parameters.AddWithValue("@id", fisId);
                using (var dr = await cmd.ExecuteReaderAsync())
                {
                    while (await dr.ReadAsync())
                    {
                        kalemler.Add(new
                        {
                            kalemID = Convert.ToInt32(dr["KalemID"]),
                            stokId = Convert.ToInt32(dr["StokID"]),
                            depoId = Convert.ToInt32(dr["DepoID"]),
                            barkod = dr["Barkod"]?.ToString() ?? "",
                            urunAdi = dr["UrunAdi"]?.ToString() ?? "",
                            birim = dr["Birim"]?.ToString() ?? "Adet",
                            miktar = Convert.ToDecimal(dr["Miktar"]),
                            birimFiyat = Convert.ToDecimal(dr["BirimFiyat"]),
                            iskontoOrani = Convert.ToDecimal(dr["IskontoOrani"]),
                            kdvOrani = Convert.ToDecimal(dr["KdvOrani"]),
                            netTutar = Convert.ToDecimal(dr["NetTutar"]),
                            kdvTutari = Convert.ToDecimal(dr["KdvTutari"]),
                            toplamTutar = Convert.ToDecimal(dr["ToplamTutar"]),
                            mevcutStok = Convert.ToDecimal(dr["MevcutStok"])
                        });
                    }
                }
            }

            // The date is sent twice, as a "yyyy-MM-ddTHH:mm" value for machine use and as a
            // day-first "dd.MM.yyyy HH:mm" value for display. fisTuru carries the normalized
            // document type.
            WriteJson(resp, new
            {
                success = true,
                fisId,
                kaynakTipi,
                fisNo,
                fisTuru = belgeTipi,
                cariId,
                cariAdi,
                tarihSql = tarih.ToString("yyyy-MM-ddTHH:mm"),
                tarihUi = tarih.ToString("dd.MM.yyyy HH:mm"),
                aciklama,
                araToplam,
                toplamKdv,
                genelToplam,
                odemeSekli,
                alinanOdeme,
                olusturan,
                mobilTahsilatVar = mobVar,
                mobilTahsilatYontemi = mobYontem,
                mobilTahsilatTutari = mobTutar,
                firma = FirmaConfig.FirmaBilgisiGetir(),
                kalemler
            }, 200);
        }
    }
}

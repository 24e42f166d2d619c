/*
 * Serves the mobile HTTP endpoints for stock cards and external quotes over an already open
 * SqlConnection, and sends replies through WriteJson with a status code. Stock detail reads one
 * card, its on-hand quantity computed from movement rows, and its barcode rows. Stock save runs
 * its uniqueness checks first, then inserts or updates the card and syncs its barcode rows inside
 * one transaction. Quick price updates only the price fields that were sent. The external quote
 * list merges two source tables into one filtered, newest-first result with a running total, and
 * the detail route hands off to HandleBekleyenDetayAsync with its own path prefix.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    /// <summary>
    /// Mobil Ticari Extension — ayrı partial class.
    /// 
    /// Takip:
    ///   GET  /api/stok/detay/{Id}        — Stok kartı detayı + barkodlar + kategoriler
    ///   POST /api/stok/kaydet            — Stok kartı oluştur/güncelle + barkodlar
    ///   POST /api/stok/hizli-fiyat       — Listeden direkt fiyat güncelle
    ///   GET  /api/harici-teklif/liste    — Bekleyen + Legacy harici teklifler
    ///   GET  /api/harici-teklif/detay/{Id} — Harici teklif detay
    /// </summary>
    public static partial class MobilApiExtSunucusu
    {
        // ══════════════════════════════════════════════════════════════
        // GET /api/stok/detay/{Id}
        // ══════════════════════════════════════════════════════════════
        private static async Task HandleStokDetayAsync(string path, HttpListenerResponse resp, SqlConnection conn)
        {
            // The id is whatever follows the fixed prefix, with slashes trimmed, so
            // "/api/stok/detay/42/" gives "42". Substring assumes the path starts with this prefix
            // and is at least as long as it.
            string idStr = path.Substring("/api/stok/detay/".Length).Trim('/');
            // A non-numeric id such as "abc" gets a 400 before any query runs.
            if (!int.TryParse(idStr, out int stokId))
            {
                WriteJson(resp, new { isSuccess = false, message = "Geçersiz stok ID." }, 400);
                return;
            }

            // Categories are loaded before the id branch because both the new-card template and
            // the existing-card reply include them. Values are trimmed, distinct, non-blank and
            // sorted.
            var kategoriler = new System.Collections.Generic.List<string>();
            using (var cmdK = new SqlCommand(
                "SELECT DISTINCT LTRIM(RTRIM(Kategori)) FROM Stoklar " +
                "WHERE Kategori IS NOT NULL AND LTRIM(RTRIM(Kategori)) <> N'' ORDER BY 1", conn))
            using (var drk = await cmdK.ExecuteReaderAsync())
                while (await drk.ReadAsync())
                    kategoriler.Add(drk[0]?.ToString() ?? "");

            // An id of zero or less means a new card. The reply is a blank template with defaults
            // (unit Adet, VAT 20, active, negative stock allowed) and codes from YeniStokKoduUret,
            // and no card row is read.
            if (stokId <= 0)
            {
                WriteJson(resp, new
                {
                    isSuccess = true,
                    otoKod = StokDepoServisi.YeniStokKoduUret(conn),
                    kategoriler,
                    urun = new
                    {
                        stokId = 0,
                        stokKodu = StokDepoServisi.YeniStokKoduUret(conn),
                        barkod = "",
                        stokAdi = "",
                        kisaAd = "",
                        kategori = "",
                        marka = "",
                        birim = "Adet",
                        rafKodu = "",
                        alisFiyati = 0m,
                        satisFiyati = 0m,
                        kdvOrani = 20m,
                        kritikStok = 0m,
                        notlar = "",
                        aktifMi = true,
                        satisaKapali = false,
                        alisaKapali = false,
                        negatifStokIzni = true,
                        mevcutStok = 0m,
                    },
                    barkodlar = Array.Empty<object>(),
                }, 200);
                return;
            }

            object urunObj;
            // MevcutStok sums the card's movement rows: GİRİŞ adds Miktar, ÇIKIŞ subtracts it, and
            // any other direction counts as 0. For example, in 10 and out 3 gives 7. A card with
            // no movements gets 0 through the outer ISNULL.
            using (var cmd = new SqlCommand(@"
                SELECT s.StokID, ISNULL(s.StokKodu, N'') AS StokKodu, ISNULL(s.Barkod, N'') AS Barkod,
                       s.StokAdi, ISNULL(s.KisaAd, N'') AS KisaAd, ISNULL(s.Kategori, N'') AS Kategori,
                       ISNULL(s.Marka, N'') AS Marka, ISNULL(s.Birim, N'Adet') AS Birim, ISNULL(s.RafKodu, N'') AS RafKodu,
                       ISNULL(s.AlisFiyati, 0) AS AlisFiyati, ISNULL(s.SatisFiyati, 0) AS SatisFiyati,
                       ISNULL(s.KdvOrani, 0) AS KdvOrani, ISNULL(s.KritikStok, 0) AS KritikStok,
                       ISNULL(s.Notlar, N'') AS Notlar, ISNULL(s.AktifMi, 1) AS AktifMi,
                       ISNULL(s.SatisaKapali, 0) AS SatisaKapali, ISNULL(s.AlisaKapali, 0) AS AlisaKapali,
                       ISNULL(s.NegatifStokIzni, 1) AS NegatifStokIzni,
                       ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END)
                               FROM dbo.StokHareketleri sh WHERE sh.StokID = s.StokID), 0) AS MevcutStok
                FROM dbo.Stoklar s WHERE s.StokID = @sid", conn))
            {
                cmd.Parameters.AddWithValue("@sid", stokId);
                using var dr = await cmd.ExecuteReaderAsync();
                // An id with no card row gets a 404. The using declaration disposes the reader on
                // that early return.
                if (!await dr.ReadAsync())
                {
                    WriteJson(resp, new { isSuccess = false, message = "Stok kartı bulunamadı." }, 404);
                    return;
                }

                // Most columns are ISNULL-wrapped in the query, so the conversions do not meet
                // DBNull. StokAdi is not wrapped, but DBNull.ToString() yields an empty string.
                urunObj = new
                {
                    stokId = Convert.ToInt32(dr["StokID"]),
                    stokKodu = dr["StokKodu"]?.ToString() ?? "",
                    barkod = dr["Barkod"]?.ToString() ?? "",
                    stokAdi = dr["StokAdi"]?.ToString() ?? "",
                    kisaAd = dr["KisaAd"]?.ToString() ?? "",
                    kategori = dr["Kategori"]?.ToString() ?? "",
                    marka = dr["Marka"]?.ToString() ?? "",
                    birim = dr["Birim"]?.ToString() ?? "Adet",
                    rafKodu = dr["RafKodu"]?.ToString() ?? "",
                    alisFiyati = Convert.ToDecimal(dr["AlisFiyati"]),
                    satisFiyati = Convert.ToDecimal(dr["SatisFiyati"]),
                    kdvOrani = Convert.ToDecimal(dr["KdvOrani"]),
                    kritikStok = Convert.ToDecimal(dr["KritikStok"]),
                    notlar = dr["Notlar"]?.ToString() ?? "",
                    aktifMi = Convert.ToBoolean(dr["AktifMi"]),
                    satisaKapali = Convert.ToBoolean(dr["SatisaKapali"]),
                    alisaKapali = Convert.ToBoolean(dr["AlisaKapali"]),
                    negatifStokIzni = Convert.ToBoolean(dr["NegatifStokIzni"]),
                    mevcutStok = Convert.ToDecimal(dr["MevcutStok"]),
                };
            }

            var barkodlar = new System.Collections.Generic.List<object>();
            // Default barcode rows come first and the rest follow by ascending id, so the first
            // element of barkodlar is a default row whenever one exists.
            using (var cmd = new SqlCommand(@"
                SELECT BarkodID, Barkod, ISNULL(Birim, N'Adet') AS Birim, ISNULL(Carpan, 1) AS Carpan,
                       ISNULL(OzelSatisFiyati, 0) AS OzelSatisFiyati, ISNULL(VarsayilanMi, 0) AS VarsayilanMi
                FROM dbo.StokBarkodlari WHERE StokID = @sid ORDER BY VarsayilanMi DESC, BarkodID ASC", conn))
            {
                cmd.Parameters.AddWithValue("@sid", stokId);
                using var dr = await cmd.ExecuteReaderAsync();
                while (await dr.ReadAsync())
                {
                    barkodlar.Add(new
                    {
                        barkodId = Convert.ToInt32(dr["BarkodID"]),
                        barkod = dr["Barkod"]?.ToString() ?? "",
                        birim = dr["Birim"]?.ToString() ?? "Adet",
                        carpan = Convert.ToDecimal(dr["Carpan"]),
                        ozelSatisFiyati = Convert.ToDecimal(dr["OzelSatisFiyati"]),
                        varsayilanMi = Convert.ToBoolean(dr["VarsayilanMi"]),
                    });
                }
            }

            // The shape matches the new-card template except that otoKod is absent.
            WriteJson(resp, new { isSuccess = true, kategoriler, urun = urunObj, barkodlar }, 200);
        }

        // ══════════════════════════════════════════════════════════════
        // POST /api/stok/kaydet
        // ══════════════════════════════════════════════════════════════
        private static async Task HandleStokKaydetAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            var body = await ReadBodyElementAsync(req);

            int stokId = GetInt(body, "stokId");
            string stokKodu = GetStr(body, "stokKodu").Trim();
            string barkod = GetStr(body, "barkod").Trim();
            // The name is trimmed and upper-cased with _trCulture before validation and storage,
            // so the name saved is always upper case.
            string stokAdi = GetStr(body, "stokAdi").Trim().ToUpper(_trCulture);
            string kisaAd = GetStr(body, "kisaAd").Trim();
            string kategori = GetStr(body, "kategori").Trim();
            string marka = GetStr(body, "marka").Trim();
            string birim = GetStr(body, "birim").Trim();
            // A blank unit becomes "Adet". This unit is also the fallback for list barcodes that
            // have no unit of their own, and it is the unit of the automatically added main
            // barcode row.
            if (string.IsNullOrWhiteSpace(birim)) birim = "Adet";
            string rafKodu = GetStr(body, "rafKodu").Trim();
            decimal alisFiyati = GetDec(body, "alisFiyati");
            decimal satisFiyati = GetDec(body, "satisFiyati");
            decimal kdvOrani = GetDec(body, "kdvOrani");
            decimal kritikStok = GetDec(body, "kritikStok");
            string notlar = GetStr(body, "notlar").Trim();
            // When the key is missing from the body, aktifMi and negatifStokIzni default to true.
            // The other two flags come straight from GetBool.
            bool aktifMi = body.TryGetProperty("aktifMi", out _) ? GetBool(body, "aktifMi") : true;
            bool satisaKapali = GetBool(body, "satisaKapali");
            bool alisaKapali = GetBool(body, "alisaKapali");
            bool negatifStokIzni = body.TryGetProperty("negatifStokIzni", out _) ? GetBool(body, "negatifStokIzni") : true;

            // This check runs after trimming, so a whitespace-only name is refused with a 400
            // before any database work.
            if (string.IsNullOrWhiteSpace(stokAdi))
            {
                WriteJson(resp, new { isSuccess = false, message = "Stok adı boş olamaz." }, 400);
                return;
            }
            // A blank code is replaced by a generated one. The final code is returned in the
            // success reply, so the client learns which code was used.
            if (string.IsNullOrWhiteSpace(stokKodu))
                stokKodu = StokDepoServisi.YeniStokKoduUret(conn);

            // The code must not belong to any other card (StokID <> @id). For a new card the id
            // sent is zero or less. The error names the product that already holds the code.
            using (var cmdDupKod = new SqlCommand("SELECT TOP 1 StokAdi FROM dbo.Stoklar WHERE StokKodu = @kod AND StokID <> @id", conn))
            {
                cmdDupKod.Parameters.AddWithValue("@kod", stokKodu);
                cmdDupKod.Parameters.AddWithValue("@id", stokId);
                var varMi = await cmdDupKod.ExecuteScalarAsync();
                if (varMi != null && varMi != DBNull.Value)
                {
                    WriteJson(resp, new { isSuccess = false, message = $"'{stokKodu}' stok kodu '{varMi}' ürününde zaten kullanılıyor." }, 400);
                    return;
                }
            }

            // A non-blank main barcode must not appear as another card's main barcode or in
            // another card's StokBarkodlari rows.
            if (!string.IsNullOrWhiteSpace(barkod))
            {
                using (var cmdDupKod = new SqlCommand(@"
                    SELECT TOP 1 s.StokAdi FROM dbo.Stoklar s
                    WHERE s.StokID <> @id
                      AND (s.Barkod = @b OR EXISTS (SELECT 1 FROM dbo.StokBarkodlari sb WHERE sb.StokID = s.StokID AND sb.Barkod = @b))", conn))
                {
                    cmdDupKod.Parameters.AddWithValue("@b", barkod);
                    cmdDupKod.Parameters.AddWithValue("@id", stokId);
                    var varMi = await cmdDupKod.ExecuteScalarAsync();
                    if (varMi != null && varMi != DBNull.Value)
                    {
                        WriteJson(resp, new { isSuccess = false, message = $"'{barkod}' barkodu '{varMi}' ürününde zaten kayıtlı." }, 400);
                        return;
                    }
                }
            }

            // The uniqueness checks above run outside the transaction. From here on every command
            // is given tran, which SqlClient requires while a local transaction is pending, so a
            // rollback undoes the card and barcode writes together.
            using var tran = conn.BeginTransaction();
            try
            {
                // OUTPUT INSERTED.StokID returns the new id, and stokId is overwritten with it so
                // the barcode steps and the reply use the real id.
                if (stokId <= 0)
                {
                    using var insCmd = new SqlCommand(@"
                        INSERT INTO dbo.Stoklar
                            (StokKodu, Barkod, StokAdi, KisaAd, Kategori, Marka, Birim, RafKodu,
                             AlisFiyati, SatisFiyati, KdvOrani, KritikStok, Notlar,
                             AktifMi, SatisaKapali, AlisaKapali, NegatifStokIzni)
                        OUTPUT INSERTED.StokID
                        VALUES
                            (@kod, @bar, @ad, @kisa, @kat, @marka, @birim, @raf,
                             @alis, @satis, @kdv, @kritik, @not,
                             @aktif, @satKapali, @alKapali, @negIzni);", conn, tran);
                    BindStokParams(insCmd, stokKodu, barkod, stokAdi, kisaAd, kategori, marka, birim, rafKodu,
                        alisFiyati, satisFiyati, kdvOrani, kritikStok, notlar,
                        aktifMi, satisaKapali, alisaKapali, negatifStokIzni);
                    stokId = Convert.ToInt32(insCmd.ExecuteScalar());
                }
                else
                {
                    using var updCmd = new SqlCommand(@"
                        UPDATE dbo.Stoklar
                        SET StokKodu = @kod, Barkod = @bar, StokAdi = @ad, KisaAd = @kisa, Kategori = @kat,
                            Marka = @marka, Birim = @birim, RafKodu = @raf, AlisFiyati = @alis, SatisFiyati = @satis,
                            KdvOrani = @kdv, KritikStok = @kritik, Notlar = @not, AktifMi = @aktif,
                            SatisaKapali = @satKapali, AlisaKapali = @alKapali, NegatifStokIzni = @negIzni
                        WHERE StokID = @id;", conn, tran);
                    // @id is bound here because BindStokParams binds only the field parameters
                    // shared with the INSERT.
                    updCmd.Parameters.AddWithValue("@id", stokId);
                    BindStokParams(updCmd, stokKodu, barkod, stokAdi, kisaAd, kategori, marka, birim, rafKodu,
                        alisFiyati, satisFiyati, kdvOrani, kritikStok, notlar,
                        aktifMi, satisaKapali, alisaKapali, negatifStokIzni);
                    updCmd.ExecuteNonQuery();
                }

                // Barcode rows are synced only when "barkodlar" is present and is a JSON array.
                // Otherwise existing rows are left as they are, apart from the main-barcode step
                // further down.
                if (body.TryGetProperty("barkodlar", out var barkodArr) && barkodArr.ValueKind == JsonValueKind.Array)
                {
                    // This case-insensitive set holds the barcodes the client wants to keep, and
                    // it decides which stored rows are deleted afterwards. Duplicates in the list
                    // collapse into one entry.
                    var yeniBarkodlar = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    foreach (var item in barkodArr.EnumerateArray())
                    {
                        string itemBar = GetStr(item, "barkod").Trim();
                        // Blank entries are skipped entirely and do not enter the keep set.
                        if (string.IsNullOrWhiteSpace(itemBar)) continue;
                        yeniBarkodlar.Add(itemBar);
                        string itemBirim = GetStr(item, "birim").Trim();
                        // An entry without a unit inherits the card's unit.
                        if (string.IsNullOrWhiteSpace(itemBirim)) itemBirim = birim;
                        decimal itemCarpan = GetDec(item, "carpan");
                        // A multiplier of zero or less is stored as 1, so a carpan of -2 is saved
                        // as 1.
                        if (itemCarpan <= 0) itemCarpan = 1m;
                        decimal itemFiyat = GetDec(item, "ozelSatisFiyati");
                        bool itemVarsayilan = GetBool(item, "varsayilanMi");

                        // A list barcode held by another item is refused the same way as the main
                        // barcode above, so the UPDATE branch below only meets this item's own rows.
                        using (var cmdDupBar = new SqlCommand(@"
                            SELECT TOP 1 s.StokAdi FROM dbo.Stoklar s
                            WHERE s.StokID <> @id
                              AND (s.Barkod = @b OR EXISTS (SELECT 1 FROM dbo.StokBarkodlari sb WHERE sb.StokID = s.StokID AND sb.Barkod = @b))", conn, tran))
                        {
                            cmdDupBar.Parameters.AddWithValue("@b", itemBar);
                            cmdDupBar.Parameters.AddWithValue("@id", stokId);
                            var varMi = cmdDupBar.ExecuteScalar();
                            if (varMi != null && varMi != DBNull.Value)
                            {
                                // Rolling back here discards the card insert or update already
                                // made in this transaction, so a refused list barcode leaves
                                // nothing half-saved.
                                tran.Rollback();
                                WriteJson(resp, new { isSuccess = false, message = $"'{itemBar}' barkodu '{varMi}' ürününde zaten kayıtlı." }, 400);
                                return;
                            }
                        }
                        // The upsert is keyed on the barcode text alone. If a row with it exists,
                        // that row is updated, including StokID. If not, a new row is inserted
                        // with Aciklama "Mobil".
                        using (var chkCmd = new SqlCommand("SELECT COUNT(1) FROM dbo.StokBarkodlari WHERE Barkod = @bar", conn, tran))
                        {
                            chkCmd.Parameters.AddWithValue("@bar", itemBar);
                            bool mevcut = Convert.ToInt32(chkCmd.ExecuteScalar() ?? 0) > 0;
                            using var sqlCmd = new SqlCommand(mevcut
                                ? @"UPDATE dbo.StokBarkodlari
                                SET StokID = @sid, Birim = @birim, Carpan = @carpan, OzelSatisFiyati = @fiy, VarsayilanMi = @vars
                                WHERE Barkod = @bar"
                                : @"INSERT INTO dbo.StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama)
                                VALUES (@sid, @bar, @birim, @carpan, @fiy, @vars, N'Mobil')", conn, tran);
                            sqlCmd.Parameters.AddWithValue("@sid", stokId);
                            sqlCmd.Parameters.AddWithValue("@bar", itemBar);
                            sqlCmd.Parameters.AddWithValue("@birim", itemBirim);
                            sqlCmd.Parameters.AddWithValue("@carpan", itemCarpan);
                            sqlCmd.Parameters.AddWithValue("@fiy", itemFiyat);
                            sqlCmd.Parameters.AddWithValue("@vars", itemVarsayilan);
                            sqlCmd.ExecuteNonQuery();
                        }
                    }

                    // Barcodes are read into a list first and deleted in a second pass because a
                    // connection cannot run other commands while a reader is still open, unless
                    // MARS is enabled.
                    var silinecek = new System.Collections.Generic.List<string>();
                    using (var selCmd = new SqlCommand("SELECT Barkod FROM dbo.StokBarkodlari WHERE StokID = @sid", conn, tran))
                    {
                        selCmd.Parameters.AddWithValue("@sid", stokId);
                        using var rdr = selCmd.ExecuteReader();
                        while (rdr.Read()) silinecek.Add(rdr[0]?.ToString() ?? "");
                    }
                    foreach (var sb in silinecek)
                    {
                        // A stored row is deleted only if it is non-blank, missing from the sent
                        // list, not equal to the main barcode (ignoring case), and
                        // BarkodHareketVarMi returns false. For example, with list [A], main B and
                        // stored A, B and C where C has no movements, only C is deleted.
                        if (!string.IsNullOrWhiteSpace(sb) && !yeniBarkodlar.Contains(sb) && !string.Equals(sb, barkod, StringComparison.OrdinalIgnoreCase)
                            && !StokDepoServisi.BarkodHareketVarMi(stokId, sb, conn, tran))
                        {
                            using var delCmd = new SqlCommand("DELETE FROM dbo.StokBarkodlari WHERE StokID = @sid AND Barkod = @bar", conn, tran);
                            delCmd.Parameters.AddWithValue("@sid", stokId);
                            delCmd.Parameters.AddWithValue("@bar", sb);
                            delCmd.ExecuteNonQuery();
                        }
                    }
                }

                // If no StokBarkodlari row holds the main barcode, one is added with multiplier 1,
                // price 0, the default flag set and the card's unit. This step also runs when no
                // barcode list was sent.
                if (!string.IsNullOrWhiteSpace(barkod))
                {
                    bool anaBarkodVar;
                    using (var chkCmd = new SqlCommand("SELECT COUNT(1) FROM dbo.StokBarkodlari WHERE Barkod = @bar", conn, tran))
                    {
                        chkCmd.Parameters.AddWithValue("@bar", barkod);
                        anaBarkodVar = Convert.ToInt32(chkCmd.ExecuteScalar() ?? 0) > 0;
                    }
                    if (!anaBarkodVar)
                    {
                        using var anaCmd = new SqlCommand(@"
                            INSERT INTO dbo.StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama)
                            VALUES (@sid, @bar, @birim, 1, 0, 1, N'Ana Barkod')", conn, tran);
                        anaCmd.Parameters.AddWithValue("@sid", stokId);
                        anaCmd.Parameters.AddWithValue("@bar", barkod);
                        anaCmd.Parameters.AddWithValue("@birim", birim);
                        anaCmd.ExecuteNonQuery();
                    }
                }

                // Commit comes before the reply, so success is reported only after the commit
                // itself has succeeded.
                tran.Commit();
                WriteJson(resp, new { isSuccess = true, stokId, stokKodu, message = "Stok kartı kaydedildi." }, 200);
            }
            catch (Exception ex)
            {
                // Rollback is wrapped because it can throw when the transaction is no longer
                // usable. Swallowing that exception keeps the 500 reply, which carries the
                // original exception message.
                try { tran.Rollback(); } catch { }
                WriteJson(resp, new { isSuccess = false, message = "Stok kayıt hatası: " + ex.Message }, 500);
            }
        }

        /// <summary>
        /// Binds the seventeen field parameters shared by the INSERT and UPDATE texts in
        /// HandleStokKaydetAsync, so these names must stay in step with both statements.
        /// </summary>
        private static void BindStokParams(SqlCommand cmd, string kod, string bar, string ad, string kisa, string kat,
            string marka, string birim, string raf, decimal alis, decimal satis, decimal kdv, decimal kritik, string not,
            bool aktif, bool satKapali, bool alKapali, bool negIzni)
        {
            cmd.Parameters.AddWithValue("@kod", kod);
            cmd.Parameters.AddWithValue("@bar", bar);
            cmd.Parameters.AddWithValue("@ad", ad);
            cmd.Parameters.AddWithValue("@kisa", kisa);
            cmd.Parameters.AddWithValue("@kat", kat);
            cmd.Parameters.AddWithValue("@marka", marka);
            cmd.Parameters.AddWithValue("@birim", birim);
            cmd.Parameters.AddWithValue("@raf", raf);
            cmd.Parameters.AddWithValue("@alis", alis);
            cmd.Parameters.AddWithValue("@satis", satis);
            cmd.Parameters.AddWithValue("@kdv", kdv);
            cmd.Parameters.AddWithValue("@kritik", kritik);
            cmd.Parameters.AddWithValue("@not", not);
            cmd.Parameters.AddWithValue("@aktif", aktif);
            cmd.Parameters.AddWithValue("@satKapali", satKapali);
            cmd.Parameters.AddWithValue("@alKapali", alKapali);
            cmd.Parameters.AddWithValue("@negIzni", negIzni);
        }

        // ══════════════════════════════════════════════════════════════
        // POST /api/stok/hizli-fiyat
        // ══════════════════════════════════════════════════════════════
        private static async Task HandleStokHizliFiyatAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // The nullable readers let a field that was not sent mean "leave this column
            // unchanged".
            var body = await ReadBodyElementAsync(req);
            int stokId = GetInt(body, "stokId");
            decimal? satisFiyati = GetDecN(body, "satisFiyati");
            decimal? alisFiyati = GetDecN(body, "alisFiyati");
            decimal? kdvOrani = GetDecN(body, "kdvOrani");

            // Requires a positive id and at least one price field. Without a field, the SET list
            // built below would be empty.
            if (stokId <= 0 || (!satisFiyati.HasValue && !alisFiyati.HasValue && !kdvOrani.HasValue))
            {
                WriteJson(resp, new { isSuccess = false, message = "Geçersiz stok ID veya fiyat bilgisi." }, 400);
                return;
            }

            // The SET clause is assembled only from fixed column texts for the fields present, and
            // the values travel as parameters.
            var sets = new System.Collections.Generic.List<string>();
            using var cmd = new SqlCommand { Connection = conn };
            cmd.Parameters.AddWithValue("@sid", stokId);
            if (satisFiyati.HasValue)
            {
                sets.Add("SatisFiyati = @satis");
                // Every value is clamped at zero, so a sent -5 is stored as 0. The same applies to
                // the purchase price and the VAT rate below.
                cmd.Parameters.AddWithValue("@satis", Math.Max(0m, satisFiyati.Value));
            }
            if (alisFiyati.HasValue)
            {
                sets.Add("AlisFiyati = @alis");
                cmd.Parameters.AddWithValue("@alis", Math.Max(0m, alisFiyati.Value));
            }
            if (kdvOrani.HasValue)
            {
                sets.Add("KdvOrani = @kdv");
                cmd.Parameters.AddWithValue("@kdv", Math.Max(0m, kdvOrani.Value));
            }
            // For example, sending only satisFiyati and kdvOrani gives "UPDATE dbo.Stoklar SET
            // SatisFiyati = @satis, KdvOrani = @kdv WHERE StokID = @sid".
            cmd.CommandText = "UPDATE dbo.Stoklar SET " + string.Join(", ", sets) + " WHERE StokID = @sid";
            await cmd.ExecuteNonQueryAsync();
            WriteJson(resp, new { isSuccess = true, message = "Fiyat bilgileri güncellendi." }, 200);
        }

        // ══════════════════════════════════════════════════════════════
        // GET /api/harici-teklif/liste
        // ══════════════════════════════════════════════════════════════
        private static async Task HandleHariciTeklifListeAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // All three query-string filters are optional. A missing or blank cari adds no text
            // condition.
            string cariFiltre = (req.QueryString["cari"] ?? "").Trim();
            DateTime? baslangic = ParseDateNullable(req.QueryString["baslangic"]);
            DateTime? bitis = ParseDateNullable(req.QueryString["bitis"]);

            var sb = new StringBuilder();
            // The query unions pending field quotes (TeklifTuru HariciTeklif, with a null Durum
            // treated as Bekliyor) with legacy Fisler rows whose FisTuru is 'Harici Teklif'. Both
            // halves alias their columns to the same names, so the outer filters apply to both,
            // and KaynakTipi tells the client which table a row came from. WHERE 1=1 lets each
            // optional filter start with AND.
            sb.Append(@"
                SELECT * FROM (
                    SELECT st.TeklifID AS FisID, st.TeklifNo AS FisNo,
                           COALESCE(c.AdSoyad, st.MobilCariAdi, N'Tanımsız Müşteri') AS CariAdi,
                           st.Tarih, st.GenelToplam, COALESCE(st.Aciklama, N'') AS Aciklama,
                           COALESCE(st.CariID, 0) AS CariID, COALESCE(st.Olusturan, N'') AS Olusturan,
                           (SELECT COUNT(1) FROM dbo.SahaTeklifKalemleri sk WHERE sk.TeklifID = st.TeklifID) AS KalemSayisi,
                           N'SAHA_TEKLIF' AS KaynakTipi
                    FROM dbo.SahaTeklifleri st
                    LEFT JOIN Cariler c ON st.CariID = c.CariID
                    WHERE st.TeklifTuru = N'HariciTeklif' AND COALESCE(st.Durum, N'Bekliyor') = N'Bekliyor'

                    UNION ALL

                    SELECT f.FisID, f.FisNo,
                           COALESCE(c.AdSoyad, N'Tanımsız Müşteri') AS CariAdi,
                           f.Tarih, f.GenelToplam, COALESCE(f.Aciklama, N'') AS Aciklama,
                           COALESCE(f.CariID, 0) AS CariID, N'' AS Olusturan,
                           (SELECT COUNT(1) FROM FisKalemleri fk WHERE fk.FisID = f.FisID) AS KalemSayisi,
                           N'LEGACY_FIS' AS KaynakTipi
                    FROM Fisler f
                    LEFT JOIN Cariler c ON f.CariID = c.CariID
                    WHERE f.FisTuru = N'Harici Teklif'
                ) AS HT WHERE 1=1");

            using var cmd = new SqlCommand { Connection = conn };
            if (!string.IsNullOrWhiteSpace(cariFiltre))
            {
                // One search text is matched as a substring against customer name, document number
                // and description. For example, "ali" becomes "%ali%".
                sb.Append(" AND (HT.CariAdi LIKE @cari OR HT.FisNo LIKE @cari OR HT.Aciklama LIKE @cari)");
                cmd.Parameters.AddWithValue("@cari", "%" + cariFiltre + "%");
            }
            if (baslangic.HasValue)
            {
                sb.Append(" AND HT.Tarih >= @bas");
                // The start date is truncated to midnight, so the whole first day is included.
                cmd.Parameters.AddWithValue("@bas", baslangic.Value.Date);
            }
            if (bitis.HasValue)
            {
                sb.Append(" AND HT.Tarih <= @bit");
                // The end is made inclusive to the last second of its day: Date, plus one day,
                // minus one second gives 23:59:59 of the given day.
                cmd.Parameters.AddWithValue("@bit", bitis.Value.Date.AddDays(1).AddSeconds(-1));
            }

            // Newest first, with the id breaking ties between rows that share the same timestamp.
            sb.Append(" ORDER BY HT.Tarih DESC, HT.FisID DESC");
            cmd.CommandText = sb.ToString();

            var liste = new System.Collections.Generic.List<object>();
            decimal toplamTutar = 0;
            using var dr = await cmd.ExecuteReaderAsync();
            while (await dr.ReadAsync())
            {
                // A null GenelToplam counts as 0 both in the row and in the running total.
                decimal tutar = dr["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(dr["GenelToplam"]) : 0m;
                toplamTutar += tutar;
                // The date goes out in two forms: ISO for parsing and sorting on the client, and
                // dd.MM.yyyy HH:mm for display.
                var tarih = Convert.ToDateTime(dr["Tarih"]);
                liste.Add(new
                {
                    fisId = Convert.ToInt32(dr["FisID"]),
                    fisNo = dr["FisNo"]?.ToString() ?? "",
                    cariId = Convert.ToInt32(dr["CariID"]),
                    cariAdi = dr["CariAdi"]?.ToString() ?? "",
                    tarihIso = tarih.ToString("yyyy-MM-ddTHH:mm:ss"),
                    tarih = tarih.ToString("dd.MM.yyyy HH:mm"),
                    genelToplam = tutar,
                    aciklama = dr["Aciklama"]?.ToString() ?? "",
                    olusturan = dr["Olusturan"]?.ToString() ?? "",
                    kalemSayisi = Convert.ToInt32(dr["KalemSayisi"]),
                    kaynakTipi = dr["KaynakTipi"]?.ToString() ?? "SAHA_TEKLIF",
                });
            }

            // adet and toplamTutar describe only the rows that passed the filters. For example,
            // two rows of 100 and 50 give adet 2 and toplamTutar 150.
            WriteJson(resp, new { isSuccess = true, adet = liste.Count, toplamTutar, liste }, 200);
        }

        // ══════════════════════════════════════════════════════════════
        // GET /api/harici-teklif/detay/{Id}
        // ══════════════════════════════════════════════════════════════
        private static Task HandleHariciTeklifDetayAsync(string path, HttpListenerResponse resp, SqlConnection conn)
            => HandleBekleyenDetayAsync(path, resp, conn, "/api/harici-teklif/detay/");
    }
}

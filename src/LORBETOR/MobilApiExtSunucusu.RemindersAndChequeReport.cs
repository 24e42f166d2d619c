/*
 * Serves JSON endpoints for customer-account collection reminders, a cheque and promissory-note
 * report, and a category and supplier lookup. The reminder handlers read the query string or a
 * JSON body and work on CariHatirlatmalar through the SqlConnection the caller passes in. They
 * join Cariler for name and phone and sum CariHareketler for the running balance. A reminder is
 * created as 'Bekliyor' by the save handler, moved to another status by the status handler, and
 * can be deleted only while it is still 'Bekliyor'. The cheque report does not use the connection;
 * it filters and totals DataTables returned by CekSenetServisi. Each handler answers through
 * WriteJson with an ok flag and an HTTP status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using System.Net;
using System.Text.Json;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        /// <summary>
        /// Builds the reminder list from optional filters and computes summary totals in the same
        /// pass over the reader, so the totals cover only the rows that passed the filters.
        /// </summary>
        private static async Task HandleHatirlatmaListeAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            string arama = (req.QueryString["arama"] ?? "").Trim();
            // A missing durum falls back to 'Tümü', which the filter step below treats as no
            // status filter.
            string durum = (req.QueryString["durum"] ?? "Tümü").Trim();
            DateTime? bas = ParseDateNullable(req.QueryString["baslangic"]);
            DateTime? bit = ParseDateNullable(req.QueryString["bitis"]);

            // Telefon is the first non-blank value of Telefon, then Gsm, else an empty string.
            // KalanGun is the number of days from today to the promised date, so a promise two
            // days ago gives -2. CariBakiye adds 'Borç' movements and subtracts every other
            // movement type; ISNULL turns a customer with no movements into 0. The trailing WHERE
            // 1=1 lets each filter below be appended as a plain AND clause.
            var sql = new StringBuilder(@"
                SELECT h.HatirlatmaID, h.CariID, c.AdSoyad AS CariAdi,
                       COALESCE(NULLIF(LTRIM(RTRIM(c.Telefon)), N''), NULLIF(LTRIM(RTRIM(c.Gsm)), N''), N'') AS Telefon,
                       h.AlinacakTutar, h.TaahhutTarihi, ISNULL(h.Durum, N'Bekliyor') AS Durum,
                       ISNULL(h.Aciklama, N'') AS Aciklama,
                       DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(h.TaahhutTarihi AS DATE)) AS KalanGun,
                       ISNULL((SELECT SUM(CASE WHEN ch.IslemTipi = N'Borç' THEN ch.Tutar ELSE -ch.Tutar END)
                               FROM CariHareketler ch WHERE ch.CariID = h.CariID), 0) AS CariBakiye
                FROM CariHatirlatmalar h
                INNER JOIN Cariler c ON h.CariID = c.CariID
                WHERE 1=1");

            using var cmd = new SqlCommand { Connection = conn };
            // The search term is wrapped in % on both sides, so it matches anywhere in the name,
            // the Telefon column or the description; the Gsm column is not searched.
            if (!string.IsNullOrEmpty(arama))
            {
                sql.Append(" AND (c.AdSoyad LIKE @ara OR ISNULL(c.Telefon,'') LIKE @ara OR ISNULL(h.Aciklama,'') LIKE @ara)");
                cmd.Parameters.AddWithValue("@ara", "%" + arama + "%");
            }
            // The 'Tümü' check ignores case, so 'tümü' also disables the status filter; any other
            // value must equal the stored Durum.
            if (!string.IsNullOrEmpty(durum) && !string.Equals(durum, "Tümü", StringComparison.OrdinalIgnoreCase))
            {
                sql.Append(" AND h.Durum = @durum");
                cmd.Parameters.AddWithValue("@durum", durum);
            }
            // Both date bounds compare only the date part of TaahhutTarihi and are inclusive, so a
            // single day is selected by passing the same date as start and end.
            if (bas.HasValue)
            {
                sql.Append(" AND CAST(h.TaahhutTarihi AS DATE) >= @bas");
                cmd.Parameters.AddWithValue("@bas", bas.Value.Date);
            }
            if (bit.HasValue)
            {
                sql.Append(" AND CAST(h.TaahhutTarihi AS DATE) <= @bit");
                cmd.Parameters.AddWithValue("@bit", bit.Value.Date);
            }
            // Pending rows (NULL Durum counts as pending) come first, and within each group the
            // earliest promise date comes first.
            sql.Append(" ORDER BY CASE WHEN ISNULL(h.Durum, N'Bekliyor') = N'Bekliyor' THEN 0 ELSE 1 END, h.TaahhutTarihi ASC");
            cmd.CommandText = sql.ToString();

            var liste = new List<object>();
            // These totals count only 'Bekliyor' rows; reminders in any other status are listed
            // but never added to the summary.
            decimal bekleyenToplam = 0, gecikenToplam = 0, bugunToplam = 0;
            int bekleyenAdet = 0, gecikenAdet = 0;
            using (var dr = await cmd.ExecuteReaderAsync())
            {
                while (await dr.ReadAsync())
                {
                    string st = dr["Durum"]?.ToString() ?? "Bekliyor";
                    decimal tutar = Convert.ToDecimal(dr["AlinacakTutar"]);
                    int kalan = Convert.ToInt32(dr["KalanGun"]);
                    DateTime tarih = Convert.ToDateTime(dr["TaahhutTarihi"]);

                    // Example: a pending row of 500 with KalanGun -3 adds 500 to both
                    // bekleyenToplam and gecikenToplam. With KalanGun 0 it adds 500 to
                    // bekleyenToplam and bugunToplam, and no count is kept for today's rows.
                    if (string.Equals(st, "Bekliyor", StringComparison.OrdinalIgnoreCase))
                    {
                        bekleyenToplam += tutar;
                        bekleyenAdet++;
                        if (kalan < 0) { gecikenToplam += tutar; gecikenAdet++; }
                        else if (kalan == 0) { bugunToplam += tutar; }
                    }

                    // waPhone is the same phone number passed through WhatsAppYardimcisi, so the
                    // client gets both the raw and the normalized form.
                    string tel = dr["Telefon"]?.ToString() ?? "";
                    liste.Add(new
                    {
                        hatirlatmaId = Convert.ToInt32(dr["HatirlatmaID"]),
                        cariId = Convert.ToInt32(dr["CariID"]),
                        cariAdi = dr["CariAdi"]?.ToString() ?? "",
                        telefon = tel,
                        waPhone = WhatsAppYardimcisi.NormalizePhoneForWhatsApp(tel),
                        tutar,
                        tarih = tarih.ToString("yyyy-MM-dd"),
                        tarihText = tarih.ToString("dd.MM.yyyy"),
                        durum = st,
                        aciklama = dr["Aciklama"]?.ToString() ?? "",
                        kalanGun = kalan,
                        cariBakiye = Convert.ToDecimal(dr["CariBakiye"])
                    });
                }
            }

            // The company title is added to the reply next to the list.
            var f = FirmaConfig.FirmaBilgisiGetir();
            WriteJson(resp, new
            {
                ok = true,
                ozet = new { bekleyenToplam, gecikenToplam, bugunToplam, bekleyenAdet, gecikenAdet },
                firmaUnvan = f.FirmaUnvan,
                items = liste
            }, 200);
        }

        /// <summary>
        /// Returns one customer's name, phone, balance and every reminder, newest promise date
        /// first, with no status filter.
        /// </summary>
        private static async Task HandleHatirlatmaCariOzetAsync(string path, HttpListenerResponse resp, SqlConnection conn)
        {
            // The id is the remainder of the path after the route prefix, with slashes trimmed, so
            // '/api/hatirlatma/cari-ozet/15/' yields 15.
            string segment = path.Substring("/api/hatirlatma/cari-ozet/".Length).Trim('/');
            if (!int.TryParse(segment, out int cariId) || cariId <= 0)
            {
                WriteJson(resp, new { ok = false, message = "Geçersiz cari." }, 400);
                return;
            }

            // If no Cariler row matches, name and phone stay empty and the handler still answers
            // 200 with the balance and reminders it finds for that id.
            string ad = "", tel = "";
            using (var cmdC = new SqlCommand(
                "SELECT AdSoyad, COALESCE(NULLIF(LTRIM(RTRIM(Telefon)), N''), NULLIF(LTRIM(RTRIM(Gsm)), N''), N'') AS Tel FROM Cariler WHERE CariID = @cid", conn))
            {
                cmdC.Parameters.AddWithValue("@cid", cariId);
                using var drc = await cmdC.ExecuteReaderAsync();
                if (await drc.ReadAsync())
                {
                    ad = drc["AdSoyad"]?.ToString() ?? "";
                    tel = drc["Tel"]?.ToString() ?? "";
                }
            }

            // The balance uses the same Borç-minus-others rule as the list query, so both
            // endpoints report the same figure for a customer.
            decimal bakiye;
            using (var cmdC = new SqlCommand(
                "SELECT ISNULL(SUM(CASE WHEN IslemTipi = N'Borç' THEN Tutar ELSE -Tutar END), 0) FROM CariHareketler WHERE CariID = @cid", conn))
            {
                cmdC.Parameters.AddWithValue("@cid", cariId);
                var o = await cmdC.ExecuteScalarAsync();
                // ISNULL already yields 0 for no movements; the null-coalesce also covers a null
                // scalar result.
                bakiye = Convert.ToDecimal(o ?? 0m);
            }

            var list = new List<object>();
            using var cmdH = new SqlCommand(
                @"SELECT HatirlatmaID, AlinacakTutar, TaahhutTarihi, ISNULL(Durum, N'Bekliyor') AS Durum, ISNULL(Aciklama, N'') AS Aciklama
                  FROM CariHatirlatmalar WHERE CariID = @cid ORDER BY TaahhutTarihi DESC", conn);
            cmdH.Parameters.AddWithValue("@cid", cariId);
            using (var dr = await cmdH.ExecuteReaderAsync())
            {
                while (await dr.ReadAsync())
                {
                    list.Add(new
                    {
                        hatirlatmaId = Convert.ToInt32(dr["HatirlatmaID"]),
                        tutar = Convert.ToDecimal(dr["AlinacakTutar"]),
                        tarih = Convert.ToDateTime(dr["TaahhutTarihi"]).ToString("yyyy-MM-dd"),
                        tarihText = Convert.ToDateTime(dr["TaahhutTarihi"]).ToString("dd.MM.yyyy"),
                        durum = dr["Durum"]?.ToString() ?? "Bekliyor",
                        aciklama = dr["Aciklama"]?.ToString() ?? ""
                    });
                }
            }

            WriteJson(resp, new
            {
                ok = true,
                cariId,
                cariAdi = ad,
                telefon = tel,
                cariBakiye = bakiye,
                hatirlatmalar = list
            }, 200);
        }

        /// <summary>
        /// A hatirlatmaId of zero or less means insert and any positive id means update, so one
        /// endpoint serves both.
        /// </summary>
        private static async Task HandleHatirlatmaKaydetAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn, AuthUserInfo authUser)
        {
            var body = await ReadBodyElementAsync(req);
            int hatirlatmaId = GetInt(body, "hatirlatmaId");
            int cariId = GetInt(body, "cariId");
            // Amount and date each accept two JSON key names, the longer one first.
            decimal tutar = GetDec(body, "alinacakTutar", "tutar");
            DateTime? tarih = ParseDateNullable(GetStr(body, "taahhutTarihi", "tarih"));
            string aciklama = GetStr(body, "aciklama");

            // Amount must be positive and the date must parse. A customer id is required only when
            // inserting; an update can omit cariId because the update statement never changes the
            // customer.
            if (tutar <= 0m || !tarih.HasValue || (hatirlatmaId <= 0 && cariId <= 0))
            {
                WriteJson(resp, new { ok = false, message = "Cari, tutar (>0) ve taahhüt tarihi zorunludur." }, 400);
                return;
            }

            if (hatirlatmaId <= 0)
            {
                // The insert always starts the reminder as 'Bekliyor' and records the signed-in
                // user's id. SCOPE_IDENTITY returns the new HatirlatmaID in the same batch, and it
                // is converted to int below.
                using var cmd = new SqlCommand(@"
                    INSERT INTO CariHatirlatmalar (CariID, AlinacakTutar, TaahhutTarihi, KullaniciID, Durum, Aciklama)
                    VALUES (@cid, @tutar, @tar, @uid, N'Bekliyor', @ack);
                    SELECT SCOPE_IDENTITY();", conn);
                cmd.Parameters.AddWithValue("@cid", cariId);
                cmd.Parameters.AddWithValue("@tutar", tutar);
                cmd.Parameters.AddWithValue("@tar", tarih.Value.Date);
                cmd.Parameters.AddWithValue("@uid", authUser.KullaniciID);
                // A blank or whitespace description is stored as NULL; otherwise it is stored
                // trimmed.
                cmd.Parameters.AddWithValue("@ack", !string.IsNullOrWhiteSpace(aciklama) ? (object)aciklama.Trim() : DBNull.Value);
                int yeniId = Convert.ToInt32(await cmd.ExecuteScalarAsync());
                WriteJson(resp, new { ok = true, hatirlatmaId = yeniId, message = "Tahsilat hatırlatması oluşturuldu." }, 200);
            }
            else
            {
                // Only amount, date and description change; customer, status and user stay as they
                // were.
                using var cmd = new SqlCommand(@"
                    UPDATE CariHatirlatmalar
                    SET AlinacakTutar = @tutar, TaahhutTarihi = @tar, Aciklama = @ack
                    WHERE HatirlatmaID = @id;", conn);
                cmd.Parameters.AddWithValue("@id", hatirlatmaId);
                cmd.Parameters.AddWithValue("@tutar", tutar);
                cmd.Parameters.AddWithValue("@tar", tarih.Value.Date);
                cmd.Parameters.AddWithValue("@ack", !string.IsNullOrWhiteSpace(aciklama) ? (object)aciklama.Trim() : DBNull.Value);
                await cmd.ExecuteNonQueryAsync();
                WriteJson(resp, new { ok = true, hatirlatmaId, message = "Tahsilat hatırlatması güncellendi." }, 200);
            }
        }

        /// <summary>
        /// Deletes a reminder only if it exists and is still pending, so collected or otherwise
        /// settled reminders stay in the table.
        /// </summary>
        private static async Task HandleHatirlatmaSilAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            var body = await ReadBodyElementAsync(req);
            int id = GetInt(body, "hatirlatmaId", "id");
            if (id <= 0)
            {
                WriteJson(resp, new { ok = false, message = "Geçersiz kayıt ID." }, 400);
                return;
            }
            // ISNULL makes a row with NULL Durum read as 'Bekliyor', so that row can be deleted. A
            // missing row returns no scalar, which is the 404 case below.
            using (var cmdChk = new SqlCommand("SELECT ISNULL(Durum, N'Bekliyor') FROM CariHatirlatmalar WHERE HatirlatmaID = @id", conn))
            {
                cmdChk.Parameters.AddWithValue("@id", id);
                var stO = await cmdChk.ExecuteScalarAsync();
                if (stO == null || stO == DBNull.Value)
                {
                    WriteJson(resp, new { ok = false, message = "Hatırlatma bulunamadı." }, 404);
                    return;
                }
                var st = stO.ToString() ?? "Bekliyor";
                // The status comparison ignores case, so 'bekliyor' also passes.
                if (!string.Equals(st, "Bekliyor", StringComparison.OrdinalIgnoreCase))
                {
                    WriteJson(resp, new { ok = false, message = "Sadece 'Bekliyor' durumundaki hatırlatmalar silinebilir." }, 400);
                    return;
                }
            }
            using (var cmdDel = new SqlCommand("DELETE FROM CariHatirlatmalar WHERE HatirlatmaID = @id", conn))
            {
                cmdDel.Parameters.AddWithValue("@id", id);
                await cmdDel.ExecuteNonQueryAsync();
            }
            WriteJson(resp, new { ok = true, message = "Hatırlatma silindi." }, 200);
        }

        /// <summary>
        /// Sets the status of one reminder. Any non-blank value is accepted and stored as sent,
        /// except 'TahsilEdildi'.
        /// </summary>
        private static async Task HandleHatirlatmaDurumAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            var body = await ReadBodyElementAsync(req);
            int id = GetInt(body, "hatirlatmaId", "id");
            string durum = GetStr(body, "durum").Trim();
            if (id <= 0 || string.IsNullOrWhiteSpace(durum))
            {
                WriteJson(resp, new { ok = false, message = "Geçersiz parametre." }, 400);
                return;
            }
            // TahsilEdildi gelirse tutarı da sıfırla
            string sql = string.Equals(durum, "TahsilEdildi", StringComparison.OrdinalIgnoreCase)
                ? "UPDATE CariHatirlatmalar SET Durum = N'TahsilEdildi', AlinacakTutar = 0 WHERE HatirlatmaID = @id"
                : "UPDATE CariHatirlatmalar SET Durum = @dur WHERE HatirlatmaID = @id";
            // When 'TahsilEdildi' matches in any letter case, the SQL writes the literal
            // 'TahsilEdildi', so the stored value has a fixed spelling.
            using var cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@dur", durum);
            await cmd.ExecuteNonQueryAsync();
            WriteJson(resp, new { ok = true, message = "Durum güncellendi." }, 200);
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. It combines cheque and promissory-note
        /// rows into one list and builds summary totals from the same rows.
        /// </summary>
        private static Task HandleCekSenetRaporAsync(HttpListenerRequest req, HttpListenerResponse resp)
        {
            string tur = (req.QueryString["tur"] ?? "Tümü").Trim();
            string durum = (req.QueryString["durum"] ?? "Tümü").Trim();
            string vadeDurum = (req.QueryString["vadeDurum"] ?? "Tümü").Trim();
            string arama = (req.QueryString["arama"] ?? "").Trim();

            DateTime? bas = null, bit = null;
            var bugun = DateTime.Today;

            // The due-date filter becomes a date range passed to the service. 'Gecikmiş' sets only
            // an upper bound of yesterday. 'Bugün' sets today to today. 'Bu Hafta' sets today to
            // seven days ahead. 'Bu Ay' sets the first to the last day of the current month; in a
            // 30-day month that is day 1 to day 30. Any other value leaves both bounds null.
            if (string.Equals(vadeDurum, "Gecikmiş", StringComparison.OrdinalIgnoreCase)) { bit = bugun.AddDays(-1); }
            else if (string.Equals(vadeDurum, "Bugün", StringComparison.OrdinalIgnoreCase)) { bas = bugun; bit = bugun; }
            else if (string.Equals(vadeDurum, "Bu Hafta", StringComparison.OrdinalIgnoreCase)) { bas = bugun; bit = bugun.AddDays(7); }
            else if (string.Equals(vadeDurum, "Bu Ay", StringComparison.OrdinalIgnoreCase)) { bas = new DateTime(bugun.Year, bugun.Month, 1); bit = bas.Value.AddMonths(1).AddDays(-1); }

            var items = new List<object>();
            decimal musteriCekToplam = 0m, musteriSenetToplam = 0m, gecikenToplam = 0m, yaklasanToplam = 0m, odenecekToplam = 0m;

            // 'Tümü' includes both kinds of document; 'Çek' or 'Senet' includes one kind, and any
            // other value includes neither, which gives an empty list and zero totals.
            bool cekDahil = string.Equals(tur, "Tümü", StringComparison.OrdinalIgnoreCase) || string.Equals(tur, "Çek", StringComparison.OrdinalIgnoreCase);
            bool senetDahil = string.Equals(tur, "Tümü", StringComparison.OrdinalIgnoreCase) || string.Equals(tur, "Senet", StringComparison.OrdinalIgnoreCase);

            if (cekDahil)
            {
                // Here only the exact string 'Tümü' turns the status filter off; any other value,
                // including a different letter case, is passed to the service as a status.
                var cekDt = CekSenetServisi.CekleriGetir(durum == "Tümü" ? null : durum, bas, bit);
                foreach (System.Data.DataRow dr in cekDt.Rows)
                {
                    // Each field is looked up under two or more column names, a display header
                    // first and then a plain name.
                    string nr = RowStr(dr, "Çek No", "CekNo");
                    string evrakTuru = RowStr(dr, "Tür", "CekTuru");
                    string kesideci = RowStr(dr, "Keşideci (Borçlu)", "Kesideci");
                    string cariAdi = RowStr(dr, "Cari Adı", "CariAdi");
                    string banka = RowStr(dr, "Banka", "BankaAdi");
                    string satirDurumu = RowStr(dr, "Durum");
                    decimal tutar = RowDec(dr, "Tutar");
                    int kalan = RowInt(dr, "Kalan Gün", "KalanGun");
                    DateTime tarih = RowDate(dr, "Vade Tarihi", "VadeTarihi");

                    // Rows that fail the text search are skipped before they reach either the
                    // totals or the item list.
                    if (!MatchesSearch(arama, nr, kesideci, cariAdi, banka)) continue;

                    // A document counts as open unless its status is one of three settled values;
                    // only open documents feed the totals.
                    bool acik = !string.Equals(satirDurumu, "Tahsil Edildi", StringComparison.OrdinalIgnoreCase) &&
                                !string.Equals(satirDurumu, "Ödendi", StringComparison.OrdinalIgnoreCase) &&
                                !string.Equals(satirDurumu, "İade Edildi", StringComparison.OrdinalIgnoreCase);
                    // A type containing 'Kendi' marks the firm's own document, whose amount goes
                    // to odenecekToplam instead of the customer totals.
                    bool kendisi = evrakTuru.IndexOf("Kendi", StringComparison.OrdinalIgnoreCase) >= 0;

                    if (acik)
                    {
                        if (kendisi) odenecekToplam += tutar; else musteriCekToplam += tutar;
                        // Example: an open own cheque of 1,000 with Kalan Gün -2 adds 1,000 to
                        // odenecekToplam and gecikenToplam. With Kalan Gün 5 it adds 1,000 to
                        // odenecekToplam and yaklasanToplam. The overdue and upcoming totals mix
                        // own and customer documents.
                        if (kalan < 0) gecikenToplam += tutar;
                        else if (kalan <= 7) yaklasanToplam += tutar;
                    }

                    // Cheque and note entries share one shape, so the client can render them in a
                    // single list told apart by tip.
                    items.Add(new
                    {
                        tip = "Çek",
                        id = RowInt(dr, "CekID"),
                        evrakNo = nr,
                        tur = evrakTuru,
                        tarih = tarih.ToString("yyyy-MM-dd"),
                        tarihText = tarih.ToString("dd.MM.yyyy"),
                        kalanGun = kalan,
                        tutar,
                        borclu = kesideci,
                        cariAdi,
                        bankaAdi = banka,
                        durum = satirDurumu
                    });
                }
            }

            if (senetDahil)
            {
                // Notes go through the same search, open-status and totals rules as cheques, but
                // the search has no bank field and they add to musteriSenetToplam.
                var senDt = CekSenetServisi.SenetleriGetir(durum == "Tümü" ? null : durum, bas, bit);
                foreach (System.Data.DataRow dr in senDt.Rows)
                {
                    string nr = RowStr(dr, "Senet No", "SenetNo");
                    string evrakTuru = RowStr(dr, "Tür", "SenetTuru");
                    // The debtor is looked up under three candidate column names.
                    string borclu = RowStr(dr, "Borçlu / Müşteri", "Borclu", "Kesideci");
                    string cariAdi = RowStr(dr, "Cari Adı", "CariAdi");
                    string satirDurumu = RowStr(dr, "Durum");
                    decimal tutar = RowDec(dr, "Tutar");
                    int kalan = RowInt(dr, "Kalan Gün", "KalanGun");
                    DateTime tarih = RowDate(dr, "Vade Tarihi", "VadeTarihi");

                    if (!MatchesSearch(arama, nr, borclu, cariAdi, "")) continue;

                    bool acik = !string.Equals(satirDurumu, "Tahsil Edildi", StringComparison.OrdinalIgnoreCase) &&
                                !string.Equals(satirDurumu, "Ödendi", StringComparison.OrdinalIgnoreCase) &&
                                !string.Equals(satirDurumu, "İade Edildi", StringComparison.OrdinalIgnoreCase);
                    bool kendisi = evrakTuru.IndexOf("Kendi", StringComparison.OrdinalIgnoreCase) >= 0;

                    if (acik)
                    {
                        if (kendisi) odenecekToplam += tutar; else musteriSenetToplam += tutar;
                        if (kalan < 0) gecikenToplam += tutar;
                        else if (kalan <= 7) yaklasanToplam += tutar;
                    }

                    items.Add(new
                    {
                        tip = "Senet",
                        id = RowInt(dr, "SenetID"),
                        evrakNo = nr,
                        tur = evrakTuru,
                        tarih = tarih.ToString("yyyy-MM-dd"),
                        tarihText = tarih.ToString("dd.MM.yyyy"),
                        kalanGun = kalan,
                        tutar,
                        borclu,
                        cariAdi,
                        bankaAdi = "",
                        durum = satirDurumu
                    });
                }
            }

            // toplamSayi is the number of listed items, including settled ones that add nothing to
            // the totals.
            WriteJson(resp, new
            {
                ok = true,
                ozet = new { musteriCekToplam, musteriSenetToplam, gecikenToplam, yaklasanToplam, odenecekToplam, toplamSayi = items.Count },
                items
            }, 200);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns lookup data in one reply: the distinct, trimmed category names of active stock
        /// items, and the active supplier accounts with the same Telefon-then-Gsm phone fallback.
        /// </summary>
        private static async Task HandleKritikStokKategorilerAsync(HttpListenerResponse resp, SqlConnection conn)
        {
            // Kategoriler
            var kategoriler = new List<string>();
            // Trimming happens before DISTINCT, so names that differ only in surrounding spaces
            // collapse to one entry; blank categories are excluded.
            using (var cmdK = new SqlCommand("SELECT DISTINCT LTRIM(RTRIM(Kategori)) AS Kat FROM Stoklar WHERE AktifMi = 1 AND Kategori IS NOT NULL AND LTRIM(RTRIM(Kategori)) <> N'' ORDER BY Kat", conn))
            using (var dr = await cmdK.ExecuteReaderAsync())
            { while (await dr.ReadAsync()) kategoriler.Add(dr[0].ToString() ?? ""); }

            // Tedarikçiler
            var tedarikciler = new List<object>();
            // Suppliers are the active Cariler rows whose CariTipi is exactly 'Tedarikçi', sorted
            // by name.
            using (var cmdK = new SqlCommand("SELECT CariID, AdSoyad, COALESCE(NULLIF(LTRIM(RTRIM(Telefon)),N''), NULLIF(LTRIM(RTRIM(Gsm)),N''), N'') AS Tel FROM Cariler WHERE AktifMi = 1 AND CariTipi = N'Tedarikçi' ORDER BY AdSoyad", conn))
            using (var dr = await cmdK.ExecuteReaderAsync())
            {
                while (await dr.ReadAsync())
                    tedarikciler.Add(new { cariId = Convert.ToInt32(dr["CariID"]), cariAdi = dr["AdSoyad"]?.ToString() ?? "", tel = dr["Tel"]?.ToString() ?? "" });
            }

            WriteJson(resp, new { ok = true, kategoriler, tedarikciler }, 200);
        }
    }
}

/*
 * Serves a set of mobile API endpoints as static handlers on a shared partial class. One handler
 * lists stock items that are out of stock, under their critical level or selling faster than they
 * are stocked. Another turns chosen items into a pending purchase invoice draft, and another
 * forwards questions to a per-user AI assistant. The rest look up an account's balance and limit
 * status, list its movements with debit and credit totals, and show one movement with a ready-made
 * WhatsApp receipt text. The database handlers run their queries on the SqlConnection they are
 * given, and every handler replies through WriteJson; the validation branches return right after
 * writing their error reply.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        // ─── GET /api/stok/kritik-stok-liste ───
        private static async Task HandleKritikStokListeAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // A missing filtre or kategori becomes "Tümü". Any filtre value other than Sifir,
            // Kritik or Hizli falls through to the combined condition further down.
            string filtre = (req.QueryString["filtre"] ?? "Tümü").Trim();
            string kategori = (req.QueryString["kategori"] ?? "Tümü").Trim();
            string arama = (req.QueryString["arama"] ?? "").Trim();
            // The target horizon in days defaults to 15. A query value replaces it only when it
            // parses as an integer from 1 to 365; anything else silently keeps 15.
            int hedefGun = 15;
            if (int.TryParse(req.QueryString["hedefGun"], out int hg) && hg >= 1 && hg <= 365) hedefGun = hg;

            // SatisHizi sums outgoing (ÇIKIŞ) quantities from the last 30 days for each stock.
            // SonGiris numbers incoming movements that have an account, newest first, and breaks
            // date ties by HareketID, so rn = 1 is the latest supplier. HamVeri projects demand
            // over the horizon: 45 sold in 30 days with hedefGun 15 gives 1.5 × 15 = 22.5, which
            // ROUND turns into 23. WHERE 1=1 lets the filters below be appended as plain AND
            // clauses.
            string sql = @"
                WITH SatisHizi AS (
                    SELECT sh.StokID,
                           SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' AND sh.Tarih >= DATEADD(DAY, -30, GETDATE()) THEN sh.Miktar ELSE 0 END) AS Son30GunSatis
                    FROM dbo.StokHareketleri sh
                    GROUP BY sh.StokID
                ),
                SonGiris AS (
                    SELECT sh.StokID, sh.CariID, c.AdSoyad AS TedarikciAdi,
                           COALESCE(NULLIF(LTRIM(RTRIM(c.Telefon)),N''), NULLIF(LTRIM(RTRIM(c.Gsm)),N''), N'') AS TedarikciTel,
                           ROW_NUMBER() OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih DESC, sh.HareketID DESC) AS rn
                    FROM dbo.StokHareketleri sh
                    LEFT JOIN dbo.Cariler c ON sh.CariID = c.CariID
                    WHERE sh.HareketYonu = N'GİRİŞ' AND sh.CariID IS NOT NULL
                ),
                HamVeri AS (
                    SELECT
                        v.StokID, v.StokKodu, v.Barkod, v.StokAdi,
                        ISNULL(v.Kategori, N'') AS Kategori,
                        ISNULL(v.Birim, N'Adet') AS Birim,
                        ISNULL(sg.CariID, 0) AS SonTedarikciID,
                        ISNULL(sg.TedarikciAdi, N'') AS SonTedarikciAdi,
                        ISNULL(sg.TedarikciTel, N'') AS SonTedarikciTel,
                        ISNULL(v.AlisFiyati, 0) AS AlisFiyati,
                        ISNULL(v.SatisFiyati, 0) AS SatisFiyati,
                        ISNULL(v.KdvOrani, 0) AS KdvOrani,
                        ISNULL(v.KritikStok, 0) AS KritikStok,
                        ISNULL(v.MevcutStok, 0) AS MevcutStok,
                        ISNULL(sh.Son30GunSatis, 0) AS Son30GunSatis,
                        ROUND((ISNULL(sh.Son30GunSatis, 0) / 30.0) * @hedefGun, 0) AS HedefGunIhtiyaci
                    FROM vw_StokListesi v
                    LEFT JOIN SatisHizi sh ON v.StokID = sh.StokID
                    LEFT JOIN SonGiris sg ON v.StokID = sg.StokID AND sg.rn = 1
                    WHERE v.AktifMi = 1
                )
                SELECT StokID, StokKodu, Barkod, StokAdi, Kategori, Birim,
                       SonTedarikciID, SonTedarikciAdi, SonTedarikciTel,
                       AlisFiyati, SatisFiyati, KdvOrani, KritikStok, MevcutStok,
                       Son30GunSatis, HedefGunIhtiyaci
                FROM HamVeri
                WHERE 1=1";

            // Sifir keeps stock at or below zero. Kritik also keeps stock at or below a positive
            // critical level. Hizli keeps items whose projected need exceeds stock and that had
            // sales. The default is the union of all three, so every returned row meets at least
            // one of them.
            if (string.Equals(filtre, "Sifir", StringComparison.OrdinalIgnoreCase))
                sql += " AND MevcutStok <= 0";
            else if (string.Equals(filtre, "Kritik", StringComparison.OrdinalIgnoreCase))
                sql += " AND (MevcutStok <= 0 OR (KritikStok > 0 AND MevcutStok <= KritikStok))";
            else if (string.Equals(filtre, "Hizli", StringComparison.OrdinalIgnoreCase))
                sql += " AND (HedefGunIhtiyaci > MevcutStok AND Son30GunSatis > 0)";
            else
                sql += " AND (MevcutStok <= 0 OR (KritikStok > 0 AND MevcutStok <= KritikStok) OR (HedefGunIhtiyaci > MevcutStok AND Son30GunSatis > 0))";

            // This clause and the @kat parameter below use the same condition. If they drift
            // apart, the command references an undeclared parameter or carries an unused one.
            if (!string.IsNullOrEmpty(kategori) && !string.Equals(kategori, "Tümü", StringComparison.OrdinalIgnoreCase))
                sql += " AND Kategori = @kat";
            // The search text is matched as a substring against the name, code, barcode and last
            // supplier name. Null code and barcode are turned into empty strings so they can take
            // part in the match.
            if (!string.IsNullOrEmpty(arama))
                sql += " AND (StokAdi LIKE @ara OR ISNULL(StokKodu,'') LIKE @ara OR ISNULL(Barkod,'') LIKE @ara OR SonTedarikciAdi LIKE @ara)";

            // Rows are ordered in the same priority the durum label uses: out of stock first, then
            // critical, then the rest. Inside each group, the lowest stock comes first, and then
            // the faster sellers over 30 days.
            sql += @" ORDER BY CASE WHEN MevcutStok <= 0 THEN 0 WHEN KritikStok > 0 AND MevcutStok <= KritikStok THEN 1 ELSE 2 END, MevcutStok ASC, Son30GunSatis DESC";

            using (var cmd = new SqlCommand(sql, conn))
            {
                // @hedefGun is always needed because HamVeri computes HedefGunIhtiyaci with it,
                // whatever filter is chosen.
                cmd.Parameters.AddWithValue("@hedefGun", hedefGun);
                if (!string.IsNullOrEmpty(kategori) && !string.Equals(kategori, "Tümü", StringComparison.OrdinalIgnoreCase))
                    cmd.Parameters.AddWithValue("@kat", kategori);
                if (!string.IsNullOrEmpty(arama))
                    cmd.Parameters.AddWithValue("@ara", "%" + arama + "%");

                var kalemler = new List<object>();
                int tukenenSayisi = 0;
                int kritikSayisi = 0;
                // This is the total of suggested quantity × purchase price over every returned
                // row. It is reported in the summary.
                decimal tahminiMaliyet = 0;

                using (var dr = await cmd.ExecuteReaderAsync())
                {
                    while (await dr.ReadAsync())
                    {
                        decimal mevcut = Convert.ToDecimal(dr["MevcutStok"]);
                        decimal kritik = Convert.ToDecimal(dr["KritikStok"]);
                        decimal hedef = Convert.ToDecimal(dr["HedefGunIhtiyaci"]);
                        decimal son30 = Convert.ToDecimal(dr["Son30GunSatis"]);
                        decimal alis = Convert.ToDecimal(dr["AlisFiyati"]);
                        // The refill target is the higher of the critical level and the projected
                        // need. The suggestion is the gap to that target, at least 1 and rounded
                        // up. For example, kritik 10, hedef 23 and mevcut 4 give 19. Mevcut 2.5
                        // with target 5 gives 3. Kritik 0, hedef 0 and mevcut -2 give 2.
                        decimal hedefAlt = Math.Max(kritik, hedef);
                        decimal oneriMiktar = Math.Ceiling(Math.Max(1, hedefAlt - mevcut));

                        // The two counters can overlap: a row at zero stock with a positive
                        // critical level counts as both out of stock and critical.
                        if (mevcut <= 0) tukenenSayisi++;
                        if (kritik > 0 && mevcut <= kritik) kritikSayisi++;
                        tahminiMaliyet += oneriMiktar * alis;

                        // The first matching condition wins. Any row that is neither out of stock
                        // nor critical can only be here through the fast-consumption rule, so it
                        // gets that label.
                        string durum = mevcut <= 0 ? "Tükendi" : (kritik > 0 && mevcut <= kritik ? "Kritik" : "Hızlı Tüketim");

                        kalemler.Add(new
                        {
                            stokId = Convert.ToInt32(dr["StokID"]),
                            stokKodu = dr["StokKodu"]?.ToString() ?? "",
                            barkod = dr["Barkod"]?.ToString() ?? "",
                            stokAdi = dr["StokAdi"]?.ToString() ?? "",
                            kategori = dr["Kategori"]?.ToString() ?? "",
                            birim = dr["Birim"]?.ToString() ?? "Adet",
                            sonTedarikciId = Convert.ToInt32(dr["SonTedarikciID"]),
                            sonTedarikciAdi = dr["SonTedarikciAdi"]?.ToString() ?? "",
                            sonTedarikciTel = dr["SonTedarikciTel"]?.ToString() ?? "",
                            alisFiyati = alis,
                            satisFiyati = Convert.ToDecimal(dr["SatisFiyati"]),
                            kdvOrani = Convert.ToDecimal(dr["KdvOrani"]),
                            kritikStok = kritik,
                            mevcutStok = mevcut,
                            son30GunSatis = son30,
                            hedefGunIhtiyaci = hedef,
                            onerilenSiparisMiktari = oneriMiktar,
                            durum = durum
                        });
                    }
                }

                // Company info is read after the rows are consumed. Only its title is sent,
                // together with the counts and the cost estimate.
                var firma = FirmaConfig.FirmaBilgisiGetir();
                WriteJson(resp, new
                {
                    success = true,
                    hedefGun,
                    ozet = new { kalemler = kalemler.Count, tukenen = tukenenSayisi, kritik = kritikSayisi, tahminiMaliyet = tahminiMaliyet },
                    firmaUnvan = firma.FirmaUnvan,
                    kalemler = kalemler
                }, 200);
            }
        }

        // ─── POST /api/stok/kritik-stok/siparis-olustur ───
        private static async Task HandleKritikStokSiparisOlusturAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn, AuthUserInfo authUser)
        {
            // The body must carry either a supplier name or a positive cariId, plus a non-empty
            // kalemler array.
            var root = await ReadBodyElementAsync(req);
            int? cariId = GetIntN(root, "cariId");
            string cariAdi = GetStr(root, "musteriAdi", "tedarikciAdi").Trim();
            string aciklama = GetStr(root, "aciklama");
            // A blank description falls back to a fixed mobile purchase note.
            if (string.IsNullOrWhiteSpace(aciklama)) aciklama = "Kritik stok tedarik siparişi (Mobil)";

            // A name alone is enough. A cariId that is null, zero or negative is accepted only
            // when a name is present.
            if (string.IsNullOrWhiteSpace(cariAdi) && (cariId == null || cariId <= 0))
            {
                WriteJson(resp, new { success = false, message = "Tedarikçi seçimi gereklidir." }, 400);
                return;
            }
            // A missing property, a non-array value and an empty array all get the same 400 reply.
            if (!root.TryGetProperty("kalemler", out var kl) || kl.ValueKind != JsonValueKind.Array || kl.GetArrayLength() == 0)
            {
                WriteJson(resp, new { success = false, message = "En az 1 ürün seçilmelidir." }, 400);
                return;
            }

            var kalemler = new List<SahaSiparisYonetimi.TeklifKalemDto>();
            foreach (var el in kl.EnumerateArray())
            {
                decimal miktar = GetDec(el, "miktar");
                string stokAdi = GetStr(el, "urunAdi", "stokAdi");
                // Items with a non-positive quantity or a blank name are skipped without error.
                // The check after the loop rejects the request only if every item was skipped.
                if (miktar <= 0 || string.IsNullOrWhiteSpace(stokAdi)) continue;
                decimal birimFiyat = GetDec(el, "birimFiyat", "alisFiyati");
                decimal kdv = GetDec(el, "kdvOrani");
                // The line amounts are derived here, not taken from the client. For example, 3 ×
                // 100 at 20% VAT gives a net of 300, VAT of 60 and a total of 360.
                decimal net = miktar * birimFiyat;
                decimal kdvTutari = net * (kdv / 100m);
                kalemler.Add(new SahaSiparisYonetimi.TeklifKalemDto
                {
                    StokID = GetIntN(el, "stokId"),
                    Barkod = GetStr(el, "barkod"),
                    UrunAdi = stokAdi,
                    Birim = string.IsNullOrWhiteSpace(GetStr(el, "birim")) ? "Adet" : GetStr(el, "birim"),
                    Miktar = miktar,
                    BirimFiyat = birimFiyat,
                    KdvOrani = kdv,
                    NetTutar = net,
                    KdvTutari = kdvTutari,
                    ToplamTutar = net + kdvTutari
                });
            }
            // This is reached when every submitted item failed the quantity or name check.
            if (kalemler.Count == 0)
            {
                WriteJson(resp, new { success = false, message = "Geçerli kalem seçilmedi." }, 400);
                return;
            }

            // The account name is looked up only when none was sent but a positive id was. If no
            // account row matches, "TEDARİKÇİ" is used as the name. CariID is still passed on
            // exactly as received, so it stays null when only a name was given.
            int hedefCariId = cariId ?? 0;
            string hedefCariAdi = cariAdi;
            if (string.IsNullOrWhiteSpace(hedefCariAdi) && hedefCariId > 0)
            {
                using (var cmdC = new SqlCommand("SELECT AdSoyad FROM Cariler WHERE CariID = @cid", conn))
                {
                    cmdC.Parameters.AddWithValue("@cid", hedefCariId);
                    hedefCariAdi = (await cmdC.ExecuteScalarAsync())?.ToString() ?? "TEDARİKÇİ";
                }
            }

            (int id, string evrak) = SahaSiparisYonetimi.TeklifOlustur(new SahaSiparisYonetimi.TeklifOlusturRequest
            {
                TeklifTuru = "BekleyenTeklif",
                BelgeTipi = "Alış Fatura",
                CariID = cariId,
                MusteriAdi = hedefCariAdi,
                Olusturan = authUser.DisplayName,
                Aciklama = aciklama,
                Kalemler = kalemler
            }, conn, null);

            // The id and document number come from TeklifOlustur, which records the draft as a
            // pending offer of document type "Alış Fatura", with the caller's display name as its
            // creator.
            WriteJson(resp, new
            {
                success = true,
                teklifId = id,
                evrakNo = evrak,
                message = $"Alış Fatura taslağı Bekleyen İşlemlere gönderildi ({evrak})."
            }, 200);
        }

        // ─── POST /api/ai/sor ───
        private static async Task HandleAiSorAsync(HttpListenerRequest req, HttpListenerResponse resp, AuthUserInfo authUser)
        {
            // The question is read from soru, and the message field is also listed in the same
            // lookup. A blank result gets a 400 reply before any assistant is created.
            var root = await ReadBodyElementAsync(req);
            string soru = GetStr(root, "soru", "message").Trim();
            if (string.IsNullOrWhiteSpace(soru))
            {
                WriteJson(resp, new { success = false, message = "Lütfen bir soru yazın." }, 400);
                return;
            }

            // Each user id keeps one assistant instance in _aiSessions, so later questions from
            // the same user go to the same instance. GetOrAdd may run the factory more than once
            // under a race, but only one instance is stored.
            var helper = _aiSessions.GetOrAdd(authUser.KullaniciID, _ => new AIAssistantHelper());
            // The question is prefixed with an instruction to answer only with analysis and tables
            // and no screen commands. A null reply is treated as empty.
            string raw = await helper.SendMessageAsync("[MOBİL YÖNETİCİ SORUSU - Yalnızca net Türkçe analiz ve tablo ver, ekran açma komutu kullanma]: " + soru) ?? "";
            // Any remaining [KOMUT:...] tags are stripped out. If nothing is left, a fixed "no
            // answer" message is returned instead of an empty string.
            string cevap = System.Text.RegularExpressions.Regex.Replace(raw, @"\[KOMUT:[^\]]*\]", "").Trim();
            WriteJson(resp, new
            {
                success = true,
                cevap = string.IsNullOrWhiteSpace(cevap) ? "Yanıt üretilemedi." : cevap,
                model = helper.CurrentModel
            }, 200);
        }

        // ─── GET /api/cari/ozet-durum ───
        private static async Task HandleCariOzetDurumAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // A cariId counts only as a positive integer; otherwise the lookup falls back to the
            // exact name.
            string ad = (req.QueryString["ad"] ?? "").Trim();
            int? cariId = int.TryParse(req.QueryString["cariId"], out int cId) && cId > 0 ? cId : (int?)null;
            // Having neither an id nor a name is not an error. The reply is a 200 with bulundu =
            // false, the same as an account that was not found.
            if (cariId == null && string.IsNullOrWhiteSpace(ad))
            {
                WriteJson(resp, new { success = true, bulundu = false }, 200);
                return;
            }

            // The two queries differ only in their WHERE clause. The id lookup ignores AktifMi,
            // while the name lookup needs an active account with an exactly equal name, and TOP 1
            // picks one if several match. Bakiye adds Borç rows and subtracts every other type, so
            // a positive balance means the account owes.
            string sql = cariId != null
                ? @"SELECT TOP 1 c.CariID, c.AdSoyad, ISNULL(c.CariTipi, N'Müşteri') AS CariTipi,
                           COALESCE(NULLIF(LTRIM(RTRIM(c.Telefon)),N''), NULLIF(LTRIM(RTRIM(c.Gsm)),N''), N'') AS Telefon,
                           ISNULL(c.BorcLimiti, 0) AS BorcLimiti, ISNULL(c.KirmiziListe, 0) AS KirmiziListe,
                           ISNULL((SELECT SUM(CASE WHEN ch.IslemTipi = N'Borç' THEN ch.Tutar ELSE -ch.Tutar END) FROM CariHareketler ch WHERE ch.CariID = c.CariID), 0) AS Bakiye
                    FROM Cariler c WHERE c.CariID = @cid"
                : @"SELECT TOP 1 c.CariID, c.AdSoyad, ISNULL(c.CariTipi, N'Müşteri') AS CariTipi,
                           COALESCE(NULLIF(LTRIM(RTRIM(c.Telefon)),N''), NULLIF(LTRIM(RTRIM(c.Gsm)),N''), N'') AS Telefon,
                           ISNULL(c.BorcLimiti, 0) AS BorcLimiti, ISNULL(c.KirmiziListe, 0) AS KirmiziListe,
                           ISNULL((SELECT SUM(CASE WHEN ch.IslemTipi = N'Borç' THEN ch.Tutar ELSE -ch.Tutar END) FROM CariHareketler ch WHERE ch.CariID = c.CariID), 0) AS Bakiye
                    FROM Cariler c WHERE c.AktifMi = 1 AND c.AdSoyad = @ad";

            using (var cmd = new SqlCommand(sql, conn))
            {
                if (cariId != null) cmd.Parameters.AddWithValue("@cid", cariId);
                else cmd.Parameters.AddWithValue("@ad", ad);
                using (var dr = await cmd.ExecuteReaderAsync())
                {
                    if (!await dr.ReadAsync())
                    {
                        WriteJson(resp, new { success = true, bulundu = false }, 200);
                        return;
                    }
                    decimal bakiye = Convert.ToDecimal(dr["Bakiye"]);
                    decimal limit = Convert.ToDecimal(dr["BorcLimiti"]);
                    bool kirmizi = Convert.ToBoolean(dr["KirmiziListe"]);
                    // A limit of zero or less means no limit. Otherwise the limit counts as
                    // exceeded once the balance reaches it. For example, limit 1000 and balance
                    // 1250 give an excess of 250, and a balance of exactly 1000 gives 0 while
                    // still being flagged.
                    bool limitAsildi = limit > 0 && bakiye >= limit;
                    decimal limitFark = limitAsildi ? bakiye - limit : 0;

                    WriteJson(resp, new
                    {
                        success = true,
                        bulundu = true,
                        cariId = Convert.ToInt32(dr["CariID"]),
                        adSoyad = dr["AdSoyad"]?.ToString() ?? "",
                        cariTipi = dr["CariTipi"]?.ToString() ?? "Müşteri",
                        telefon = dr["Telefon"]?.ToString() ?? "",
                        bakiye,
                        limit,
                        kirmiziListe = kirmizi,
                        limitAsildi,
                        limitAsimTutari = limitFark
                    }, 200);
                }
            }
        }


        /// <summary>
        /// The caller routes here only for paths with this prefix, since Substring needs the path
        /// to be at least that long. The rest, without slashes, must be a positive id; for example,
        /// "/api/cari/hareket-ozeti/42/" gives 42.
        /// </summary>
        private static async Task HandleCariHareketOzetiAsync(string path, HttpListenerResponse resp, SqlConnection conn)
        {
            if (!int.TryParse(path.Substring("/api/cari/hareket-ozeti/".Length).Trim('/'), out int cariId) || cariId <= 0)
            {
                WriteJson(resp, new { success = false, message = "Geçersiz cari ID." }, 400);
                return;
            }
            // These defaults are overwritten once the account row is read, and that read must
            // succeed before any movements are listed.
            string cariAdi = "", cariTipi = "Müşteri", tel = "";

            using (var cmdC = new SqlCommand(@"
                SELECT TOP 1 AdSoyad, ISNULL(CariTipi, N'Müşteri') AS CariTipi,
                       COALESCE(NULLIF(LTRIM(RTRIM(Telefon)),N''), NULLIF(LTRIM(RTRIM(Gsm)),N''), N'') AS Tel
                FROM Cariler WHERE CariID = @cid", conn))
            {
                cmdC.Parameters.AddWithValue("@cid", cariId);
                // The using declaration closes this reader when the block ends. That happens
                // before the movement query runs on the same connection.
                using var dr = await cmdC.ExecuteReaderAsync();
                if (!await dr.ReadAsync()) { WriteJson(resp, new { success = false, message = "Cari bulunamadı." }, 404); return; }
                cariAdi = dr["AdSoyad"]?.ToString() ?? "";
                cariTipi = dr["CariTipi"]?.ToString() ?? "Müşteri";
                tel = dr["Tel"]?.ToString() ?? "";
            }

            // Only rows typed exactly "Borç" or "Alacak" go into the totals. Rows of any other
            // type are still listed, but they affect neither total.
            decimal topBorc = 0, topAlacak = 0;
            var hareketler = new List<object>();

            // Missing quantity defaults to 1, and missing unit price and net amount fall back to
            // Tutar. Rows come newest first, with HareketID breaking ties.
            using (var cmdC = new SqlCommand(@"
                SELECT HareketID, Tarih, IslemTipi, ISNULL(Aciklama, N'') AS Aciklama,
                       ISNULL(Miktar, 1) AS Miktar, ISNULL(BirimFiyat, Tutar) AS BirimFiyat,
                       ISNULL(Tutar, 0) AS Tutar, ISNULL(KdvOrani, 0) AS KdvOrani,
                       ISNULL(KdvTutari, 0) AS KdvTutari, ISNULL(NetTutar, Tutar) AS NetTutar,
                       ISNULL(IslemNotu, N'') AS IslemNotu
                FROM CariHareketler
                WHERE CariID = @cid
                ORDER BY Tarih DESC, HareketID DESC;", conn))
            {
                cmdC.Parameters.AddWithValue("@cid", cariId);
                using var drc = await cmdC.ExecuteReaderAsync();
                while (await drc.ReadAsync())
                {
                    string tip = drc["IslemTipi"]?.ToString() ?? "";
                    decimal tutar = Convert.ToDecimal(drc["Tutar"]);
                    if (tip == "Borç") topBorc += tutar;
                    else if (tip == "Alacak") topAlacak += tutar;

                    hareketler.Add(new
                    {
                        id = Convert.ToInt32(drc["HareketID"]),
                        tarih = drc["Tarih"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(drc["Tarih"]),
                        tip,
                        aciklama = drc["Aciklama"]?.ToString() ?? "",
                        tutar,
                        miktar = Convert.ToDecimal(drc["Miktar"]),
                        birimFiyat = Convert.ToDecimal(drc["BirimFiyat"]),
                        kdvOrani = Convert.ToDecimal(drc["KdvOrani"]),
                        kdvTutari = Convert.ToDecimal(drc["KdvTutari"]),
                        netTutar = Convert.ToDecimal(drc["NetTutar"]),
                        notlar = drc["IslemNotu"]?.ToString() ?? ""
                    });
                }
            }

            // A positive balance means the account owes; a negative one means it is owed. For
            // example, total debits of 500 and credits of 200 give a balance of 300.
            decimal bakiye = topBorc - topAlacak;
            var firma = FirmaConfig.FirmaBilgisiGetir();
            WriteJson(resp, new
            {
                success = true,
                cariId,
                adSoyad = cariAdi,
                cariTipi = cariTipi,
                telefon = tel,
                digits = WhatsAppYardimcisi.NormalizePhoneForWhatsApp(tel),
                topBorc = topBorc,
                topAlacak = topAlacak,
                bakiye = bakiye,
                firma = firma,
                hareketler = hareketler
            }, 200);
        }

        /// <summary>
        /// The path is parsed the same way as in the movement list handler, here for a single
        /// movement id.
        /// </summary>
        private static async Task HandleCariHareketTekilAsync(string path, HttpListenerResponse resp, SqlConnection conn)
        {
            if (!int.TryParse(path.Substring("/api/cari/hareket-tekil/".Length).Trim('/'), out int hareketId) || hareketId <= 0)
            {
                WriteJson(resp, new { success = false, message = "Geçersiz hareket ID." }, 400);
                return;
            }

            // The inner join means that a movement whose account row is missing also gets the 404
            // "not found" reply. CariBakiye uses the same debit-minus-everything-else sum as the
            // summary query, computed for the movement's account.
            using (var cmd = new SqlCommand(@"
                SELECT ch.HareketID, ch.CariID, ch.IslemTipi, ISNULL(ch.Aciklama, N'') AS Aciklama,
                       ISNULL(ch.Miktar, 1) AS Miktar, ISNULL(ch.BirimFiyat, ch.Tutar) AS BirimFiyat,
                       ISNULL(ch.Tutar, 0) AS Tutar, ch.Tarih, ISNULL(ch.KdvOrani, 0) AS KdvOrani,
                       ISNULL(ch.KdvTutari, 0) AS KdvTutari, ISNULL(ch.NetTutar, ch.Tutar) AS NetTutar,
                       ISNULL(ch.IslemNotu, N'') AS IslemNotu, ISNULL(ch.DepoID, 0) AS DepoID, ISNULL(ch.StokID, 0) AS StokID,
                       c.AdSoyad AS CariAdi, ISNULL(c.CariTipi, N'Müşteri') AS CariTipi,
                       COALESCE(NULLIF(LTRIM(RTRIM(c.Telefon)),N''), NULLIF(LTRIM(RTRIM(c.Gsm)),N''), N'') AS CariTelefon,
                       ISNULL((SELECT SUM(CASE WHEN x.IslemTipi = N'Borç' THEN x.Tutar ELSE -x.Tutar END) FROM CariHareketler x WHERE x.CariID = ch.CariID), 0) AS CariBakiye
                FROM CariHareketler ch
                INNER JOIN Cariler c ON ch.CariID = c.CariID
                WHERE ch.HareketID = @id;", conn))
            {
                cmd.Parameters.AddWithValue("@id", hareketId);
                using var dr = await cmd.ExecuteReaderAsync();
                if (!await dr.ReadAsync()) { WriteJson(resp, new { success = false, message = "Hareket bulunamadı." }, 404); return; }

                int cId = Convert.ToInt32(dr["CariID"]);
                string cadi = dr["CariAdi"]?.ToString() ?? ""; string ctipi = dr["CariTipi"]?.ToString() ?? "Müşteri"; string ctel = dr["CariTelefon"]?.ToString() ?? "";
                decimal cbak = Convert.ToDecimal(dr["CariBakiye"]);

                string tip = dr["IslemTipi"]?.ToString() ?? "";
                string aciklama = dr["Aciklama"]?.ToString() ?? "";
                decimal miktar = Convert.ToDecimal(dr["Miktar"]);
                decimal bf = Convert.ToDecimal(dr["BirimFiyat"]);
                decimal tutar = Convert.ToDecimal(dr["Tutar"]);
                decimal kdvOr = Convert.ToDecimal(dr["KdvOrani"]);
                decimal kdvTut = Convert.ToDecimal(dr["KdvTutari"]);
                decimal net = Convert.ToDecimal(dr["NetTutar"]);
                DateTime tarih = Convert.ToDateTime(dr["Tarih"]);
                string notlar = dr["IslemNotu"]?.ToString() ?? "";

                var firma = FirmaConfig.FirmaBilgisiGetir();
                // Alacak from a supplier reads as a goods or service purchase, and Alacak from
                // anyone else as a collection. Any other type reads as a payment for suppliers and
                // as a sale or debit for everyone else.
                string yon = tip == "Alacak" ? (ctipi == "Tedarikçi" ? "Mal/Hizmet Alımı" : "Tahsilat") : (ctipi == "Tedarikçi" ? "Ödeme" : "Satış / Borç");
                // Balances within 0.01 of zero are shown as zero. For example, -250.5 is shown as
                // 250.50 TL Alacaklı. N2 uses the current culture's separators.
                string bakiyeTxt = Math.Abs(cbak) < 0.01m ? "Bakiyesi Sıfır" : (cbak > 0 ? $"{cbak:N2} TL Borçlu" : $"{Math.Abs(cbak):N2} TL Alacaklı");

                // The asterisks are WhatsApp bold markers. The quantity × unit price line appears
                // only when the quantity is not 1, and the contact line only when the company has
                // a phone number.
                string waKod = $"*{firma.FirmaUnvan}*\n" +
                    $"MAKBUZ / İŞLEM BİLGİSİ (#{hareketId})\n" +
                    $"Sayın *{cadi}*,\n" +
                    $"Tarih: {tarih:dd.MM.yyyy HH:mm}\n" +
                    $"İşlem: {yon} - {aciklama}\n" +
                    (miktar != 1m ? $"Miktar: {miktar:N2} x {bf:N2} TL\n" : "") +
                    $"Tutar: *{tutar:N2} TL*\n" +
                    $"Güncel Bakiye: *{bakiyeTxt}*\n" +
                    (string.IsNullOrWhiteSpace(firma.Telefon) ? "" : $"İletişim: {firma.Telefon}");

                // The date is sent twice: in a sortable ISO-like form for input fields, and in the
                // day-first form used in the receipt text. The digits field holds the phone number
                // converted for WhatsApp.
                WriteJson(resp, new
                {
                    success = true,
                    hareketId,
                    cariId = cId,
                    adSoyad = cadi,
                    cariTipi = ctipi,
                    telefon = ctel,
                    digits = WhatsAppYardimcisi.NormalizePhoneForWhatsApp(ctel),
                    cariBakiye = cbak,
                    tarihIso = tarih.ToString("yyyy-MM-ddTHH:mm"),
                    tarih = tarih.ToString("dd.MM.yyyy HH:mm"),
                    tip,
                    aciklama,
                    miktar,
                    birimFiyat = bf,
                    tutar,
                    kdvOrani = kdvOr,
                    kdvTutari = kdvTut,
                    netTutar = net,
                    notlar,
                    depoId = Convert.ToInt32(dr["DepoID"]),
                    stokId = Convert.ToInt32(dr["StokID"]),
                    firma,
                    waKod
                }, 200);
            }
        }
    }
}

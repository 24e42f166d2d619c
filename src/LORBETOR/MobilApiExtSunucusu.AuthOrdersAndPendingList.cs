/*
 * Handles the mobile API's login, logout and token checks, saving field orders or offers, and
 * listing pending documents. Login verifies the password and mobile access, issues a token and
 * records a session row keyed by the token's SHA-256 hash. It also seeds _sessionTouchMap and
 * _userCache. TryAuthenticate reads both caches and goes to the database only when an entry is
 * stale or missing. Logout drops the touch entry and marks the session row inactive. Offer
 * creation passes the parsed lines to SahaSiparisYonetimi.TeklifOlustur, and the pending list
 * merges field offers with older slips from Fisler.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        /// <summary>
        /// Reads the whole body as UTF-8, takes the document type from "belgeTipi" or "fisTuru" and
        /// normalizes it, then hands the parsed root to SaveOrderViaYol1Async. Every path returns
        /// true after a response has been written.
        /// </summary>
        private static async System.Threading.Tasks.Task<bool> TryHandleBelgeTipiTeklifOlusturAsync(HttpListenerRequest req, HttpListenerResponse resp,
                                                                                                    SqlConnection conn, AuthUserInfo authUser)
        {
            string body;
            using (StreamReader sr = new StreamReader(req.InputStream, Encoding.UTF8))
                body = await sr.ReadToEndAsync();

            if (string.IsNullOrWhiteSpace(body))
            {
                WriteJson(resp, new { success = false, offerSaved = false, message = "İstek gövdesi boş." }, 400);
                return true;
            }

            // JsonDocument.Parse throws on malformed text, and this method does not catch it, so
            // invalid JSON does not get the 400 answer used for an empty body.
            using var doc = JsonDocument.Parse(body);
            var root = doc.RootElement;
            string belgeTipi = GetStr(root, "belgeTipi", "fisTuru");
            if (string.IsNullOrWhiteSpace(belgeTipi))
                belgeTipi = "Alış Fatura"; // Varsayılan Alış Faturası

            // The normalized type is what the external-offer check in SaveOrderViaYol1Async
            // compares against, so it must be normalized before that call.
            string normalizedType = SahaSiparisYonetimi.NormalizeBelgeTipi(belgeTipi);
            return await SaveOrderViaYol1Async(root, normalizedType, resp, conn, authUser);
        }

        /// <summary>
        /// Turns the request into TeklifKalemDto lines, splits payment text, decides between a
        /// pending and an external offer, saves it and may print it. All work is synchronous, and a
        /// completed task is returned.
        /// </summary>
        private static Task<bool> SaveOrderViaYol1Async(JsonElement root, string belgeTipi, HttpListenerResponse resp,
                                                        SqlConnection conn, AuthUserInfo authUser)
        {
            string musteriAdi = GetStr(root, "musteriAdi", "customerName");
            string odemeTuru = GetStr(root, "odemeTuru", "odemeSekli");
            string aciklama = GetStr(root, "aciklama");
            string kullaniciAdi = GetStr(root, "kullaniciAdi", "olusturan");
            // When the client names no creator, the authenticated user's display name is stored
            // instead.
            if (string.IsNullOrWhiteSpace(kullaniciAdi)) kullaniciAdi = authUser.DisplayName;
            int? cariId = GetIntN(root, "cariId");
            int? depoId = GetIntN(root, "depoId");
            var kalemler = new List<SahaSiparisYonetimi.TeklifKalemDto>();
            if (root.TryGetProperty("kalemler", out JsonElement kalemDizisi) && kalemDizisi.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement kel in kalemDizisi.EnumerateArray())
                {
                    // A bare string item becomes a product line with that name, quantity 1 and no
                    // prices.
                    if (kel.ValueKind == JsonValueKind.String)
                    {
                        var str = kel.GetString() ?? "";
                        if (!string.IsNullOrWhiteSpace(str))
                            kalemler.Add(new SahaSiparisYonetimi.TeklifKalemDto { UrunAdi = str, Miktar = 1 });
                    }
                    else if (kel.ValueKind == JsonValueKind.Object)
                    {
                        var ua = GetStr(kel, "urunAdi", "ad", "name");
                        // Object items without a product name under any of the three keys are
                        // skipped rather than rejected.
                        if (string.IsNullOrWhiteSpace(ua)) continue;
                        // A missing, zero or negative quantity becomes 1, so the line still counts
                        // toward the required minimum.
                        decimal mik = GetDec(kel, "miktar", "qty"); if (mik <= 0) mik = 1;
                        decimal birimFiyat = GetDec(kel, "birimFiyat", "fiyat", "price");
                        decimal isk = GetDec(kel, "iskontoOrani");
                        decimal kdv = GetDec(kel, "kdvOrani", "kdv");
                        decimal net = GetDec(kel, "netTutar");
                        decimal kdvTutari = GetDec(kel, "kdvTutari");
                        decimal tot = GetDec(kel, "toplamTutar");
                        // Totals are derived only when the client sent no positive total but did
                        // send a unit price; a positive net or KDV amount from the client is kept
                        // as sent. Example: qty 2, price 100, discount 10, KDV 20 gives discounted
                        // 180, KDV 36 and total 216.
                        if (tot <= 0 && birimFiyat > 0)
                        {
                            decimal iskontoluTutar = mik * birimFiyat * (1m - isk / 100m);
                            net = net > 0 ? net : iskontoluTutar;
                            kdvTutari = kdvTutari > 0 ? kdvTutari : net * (kdv / 100m);
                            tot = net + kdvTutari;
                        }
                        kalemler.Add(new SahaSiparisYonetimi.TeklifKalemDto
                        {
                            StokID = GetIntN(kel, "stokId"),
                            DepoID = GetIntN(kel, "depoId"),
                            Barkod = GetStr(kel, "barkod"),
                            UrunAdi = ua,
                            Birim = string.IsNullOrWhiteSpace(GetStr(kel, "birim")) ? "Adet" : GetStr(kel, "birim"),
                            Miktar = mik,
                            BirimFiyat = birimFiyat,
                            IskontoOrani = isk,
                            KdvOrani = kdv,
                            NetTutar = net,
                            KdvTutari = kdvTutari,
                            ToplamTutar = tot
                        });
                    }
                }
            }

            // A customer name is required even when cariId is present, and items that were skipped
            // do not count toward the one required line.
            if (string.IsNullOrWhiteSpace(musteriAdi) || kalemler.Count == 0)
            {
                WriteJson(resp, new { success = false, message = "Cari adı ve en az 1 ürün kalemi zorunludur." }, 400);
                return Task.FromResult(true);
            }

            decimal alinanOdeme = 0m;
            string paymentType = odemeTuru;
            // Splits text like "Nakit - Alınan: 150,00" into the payment type before the dash and
            // the amount after it; the character class accepts both dotted and dotless i. Text
            // that does not match keeps odemeTuru whole and a received amount of 0.
            var mAl = System.Text.RegularExpressions.Regex.Match(odemeTuru ?? "", @"^(.*?)\s*-\s*Al[ıiİI]nan\s*:\s*([\d.,]+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (mAl.Success)
            {
                paymentType = mAl.Groups[1].Value.Trim();
                alinanOdeme = ParseDecimalFlexible(mAl.Groups[2].Value);
            }

            string aciklamaStr = aciklama ?? string.Empty;
            // The full payment text, including any received amount, is also appended in brackets
            // to the description; with an empty description the result is just "[text]".
            if (!string.IsNullOrWhiteSpace(odemeTuru)) aciklamaStr = (aciklamaStr + " [" + odemeTuru + "]").Trim();

            // An external offer needs both a qualifying normalized type and "Harici Teklif"
            // appearing anywhere in the payment text, compared without regard to case; every other
            // request is saved as a pending offer.
            bool hariciTeklifOlabilir = (belgeTipi == "Bekleyen Teklif" || belgeTipi == "Satış Fatura" || belgeTipi == "Harici Teklif");
            bool isHariciTeklif = hariciTeklifOlabilir && ((odemeTuru ?? "").IndexOf("Harici Teklif", StringComparison.OrdinalIgnoreCase) >= 0);

            var sonuc = SahaSiparisYonetimi.TeklifOlustur(new SahaSiparisYonetimi.TeklifOlusturRequest
            {
                TeklifTuru = isHariciTeklif ? "HariciTeklif" : "BekleyenTeklif",
                BelgeTipi = belgeTipi,
                CariID = cariId,
                MusteriAdi = musteriAdi,
                DepoID = depoId,
                Olusturan = kullaniciAdi,
                OdemeSekli = paymentType,
                AlinanOdeme = alinanOdeme,
                Aciklama = aciklamaStr,
                BilgiCarisizHariciMi = isHariciTeklif,
                Kalemler = kalemler
            }, conn, null);

            // The first tuple item is the new offer ID used for printing and the response, and the
            // second is its document number.
            int teklifId = sonuc.Item1;
            string teklifNo = sonuc.Item2;

            try
            {
                // Only a JSON true literal under "yazdir" turns on printing; a string "true" does
                // not.
                bool autoPrint = root.TryGetProperty("yazdir", out JsonElement pr) && pr.ValueKind == JsonValueKind.True;
                var sp = SistemParametreleri.Yukle();
                // External offers always print silently with the saved printer settings. Any
                // failure here, including loading the settings, is swallowed so the saved offer is
                // still reported as a success.
                if (isHariciTeklif || autoPrint)
                    RaporYardimcisi.SahaTeklifSessizYazdir(teklifId, sp.YazdirmaSablonAdi, sp.SecilenYaziciAdi, sp.KopyaSayisi);
            }
            catch { }

            WriteJson(resp, new
            {
                success = true,
                offerSaved = true,
                orderId = teklifId,
                teklifId = teklifId,
                orderNo = teklifNo,
                belgeTipi = belgeTipi,
                message = $"{belgeTipi} bekleyen işlemlere kaydedildi ({teklifNo})."
            }, 200);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Builds one query over pending field offers and legacy pending slips, adds optional
        /// filters as parameters, and returns the rows with a count and a summed total.
        /// </summary>
        private static async System.Threading.Tasks.Task HandleBekleyenListeAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            string cari = (req.QueryString["cari"] ?? "").Trim();
            string fisNo = (req.QueryString["fisNo"] ?? "").Trim();
            string belgeTipi = (req.QueryString["belgeTipi"] ?? "").Trim();
            DateTime? bas = ParseDateNullable(req.QueryString["baslangic"]);
            DateTime? bit = ParseDateNullable(req.QueryString["bitis"]);

            // The outer "WHERE 1=1" lets each filter below be appended with a plain AND. Field
            // offers with an empty, sales-invoice or pending-offer type are all reported as
            // "Bekleyen Teklif", so filtering by that type returns them together.
            var sb = new StringBuilder(@"
                SELECT * FROM (
                    SELECT st.TeklifID AS FisID, st.TeklifNo AS FisNo,
                           CASE WHEN LTRIM(RTRIM(COALESCE(st.BelgeTipi, N''))) IN (N'', N'Satış Fatura', N'Satış Faturası', N'Bekleyen Teklif')
                                THEN N'Bekleyen Teklif'
                                ELSE st.BelgeTipi
                           END AS FisTuru,
                           ISNULL(st.CariID, 0) AS CariID,
                           COALESCE(c.AdSoyad, st.MobilCariAdi, N'Tanımsız Cari') AS CariAdi,
                           st.Tarih, st.GenelToplam, ISNULL(st.Aciklama, N'') AS Aciklama,
                           ISNULL(st.OdemeSekli, N'') AS OdemeSekli, ISNULL(st.AlinanOdeme, 0) AS AlinanOdeme,
                           ISNULL(st.Olusturan, N'') AS Olusturan,
                           (SELECT COUNT(1) FROM dbo.SahaTeklifKalemleri sk WHERE sk.TeklifID = st.TeklifID) AS KalemSayisi,
                           N'SAHA_TEKLIF' AS KaynakTipi
                    FROM dbo.SahaTeklifleri st
                    LEFT JOIN Cariler c ON st.CariID = c.CariID
                    WHERE st.TeklifTuru = N'BekleyenTeklif' AND st.Durum = N'Bekliyor'

                    UNION ALL

                    SELECT f.FisID, f.FisNo, f.FisTuru,
                           ISNULL(f.CariID, 0) AS CariID,
                           COALESCE(c.AdSoyad, N'Tanımsız Cari') AS CariAdi,
                           f.Tarih, f.GenelToplam, ISNULL(f.Aciklama, N'') AS Aciklama,
                           N'' AS OdemeSekli, 0 AS AlinanOdeme,
                           N'' AS Olusturan,
                           (SELECT COUNT(1) FROM FisKalemleri fk WHERE fk.FisID = f.FisID) AS KalemSayisi,
                           N'LEGACY_FIS' AS KaynakTipi
                    FROM Fisler f
                    LEFT JOIN Cariler c ON f.CariID = c.CariID
                    WHERE f.FisTuru = N'Bekleyen Teklif'
                      AND f.FisTuru NOT LIKE N'%İptal%'
                      AND f.FisTuru <> N'Harici Teklif'
                ) AS B WHERE 1=1");
            // Parameters are added alongside each SQL fragment, so the command text only refers to
            // parameters that exist.
            using var cmd = new SqlCommand { Connection = conn };

            if (!string.IsNullOrEmpty(cari))
            {
                sb.Append(" AND B.CariAdi LIKE @cari");
                cmd.Parameters.AddWithValue("@cari", "%" + cari + "%");
            }
            if (!string.IsNullOrEmpty(fisNo))
            {
                sb.Append(" AND B.FisNo LIKE @fisNo");
                cmd.Parameters.AddWithValue("@fisNo", "%" + fisNo + "%");
            }
            // An empty value or "Tümü" in any letter case means no type filter; other values are
            // normalized the same way as stored types before the comparison.
            if (!string.IsNullOrEmpty(belgeTipi) && !string.Equals(belgeTipi, "Tümü", StringComparison.OrdinalIgnoreCase))
            {
                sb.Append(" AND B.FisTuru = @btipi");
                cmd.Parameters.AddWithValue("@btipi", SahaSiparisYonetimi.NormalizeBelgeTipi(belgeTipi));
            }
            if (bas.HasValue)
            {
                sb.Append(" AND B.Tarih >= @bas");
                cmd.Parameters.AddWithValue("@bas", bas.Value.Date);
            }
            if (bit.HasValue)
            {
                sb.Append(" AND B.Tarih <= @bit");
                // The end date covers its whole day: the value is moved to the next midnight minus
                // one second, i.e. 23:59:59 of the chosen day.
                cmd.Parameters.AddWithValue("@bit", bit.Value.Date.AddDays(1).AddSeconds(-1));
            }
            // Newest first; rows with the same timestamp are ordered by descending ID.
            sb.Append(" ORDER BY B.Tarih DESC, B.FisID DESC");

            cmd.CommandText = sb.ToString();
            var liste = new List<object>();
            decimal toplamTutar = 0;

            using var dr = await cmd.ExecuteReaderAsync();
            while (await dr.ReadAsync())
            {
                string aciklama = dr["Aciklama"]?.ToString() ?? "";
                string odemeTuru = dr["OdemeSekli"]?.ToString() ?? "";
                decimal alinanOdeme = dr["AlinanOdeme"] != DBNull.Value ? Convert.ToDecimal(dr["AlinanOdeme"]) : 0m;
                // Collection details for each row come from its description, payment text and
                // received amount, which are zero and empty for legacy slips.
                ParseMobilTahsilatBilgisi(aciklama, odemeTuru, alinanOdeme, out bool tahsilatAlindiMi, out string tahsilatSekli, out decimal tahsilatTutari);
                decimal tutar = dr["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(dr["GenelToplam"]) : 0m;
                // A null GenelToplam counts as 0 both in the row and in totalAmount.
                toplamTutar += tutar;
                string fisTuru = SahaSiparisYonetimi.NormalizeBelgeTipi(dr["FisTuru"]?.ToString());
                liste.Add(new
                {
                    fisId = Convert.ToInt32(dr["FisID"]),
                    fisNo = dr["FisNo"]?.ToString() ?? "",
                    fisTuru = fisTuru,
                    cariId = Convert.ToInt32(dr["CariID"]),
                    cariAdi = dr["CariAdi"]?.ToString() ?? "",
                    tarih = Convert.ToDateTime(dr["Tarih"]).ToString("yyyy-MM-ddTHH:mm:ss"),
                    tarihGoster = Convert.ToDateTime(dr["Tarih"]).ToString("dd.MM.yyyy HH:mm"),
                    genelToplam = tutar,
                    aciklama = aciklama,
                    odemeTuru = odemeTuru,
                    olusturan = dr["Olusturan"]?.ToString() ?? "",
                    kalemSayisi = Convert.ToInt32(dr["KalemSayisi"]),
                    kaynakTipi = dr["KaynakTipi"]?.ToString() ?? "SAHA_TEKLIF",
                    tahsilatAlindi = tahsilatAlindiMi,
                    tahsilatOdemeTuru = tahsilatSekli,
                    tahsilatTutari = tahsilatTutari
                });
            }

            WriteJson(resp, new { success = true, totalItems = liste.Count, totalAmount = toplamTutar, items = liste }, 200);
        }

        /// <summary>
        /// Checks the token signature, then the session row (at most every 20 seconds per token),
        /// then the user record (at most every 15 seconds per user ID). It returns the user only
        /// when the account is active and either admin or holding mobile access.
        /// </summary>
        private static bool TryAuthenticate(HttpListenerRequest req, SqlConnection conn, out AuthUserInfo? user, out string error, out int statusCode)
        {
            // These defaults are what every early false return reports, so a bad signature or a
            // missing user yields 401 with the expired-token message.
            user = null;
            error = "Oturum süresi doldu veya geçersiz token. Lütfen tekrar giriş yapın.";
            statusCode = 401;
            string rawToken = ExtractToken(req);
            if (!TryVerifySignature(rawToken, out TokenPayload? p)) return false;
            string tokenHash = YetkiSistemi.Sha256Hex(rawToken);

            // Aktif Oturumlar Heartbeat (Throttle 20 sn)
            if (!_sessionTouchMap.TryGetValue(tokenHash, out DateTime tLast) || (DateTime.UtcNow - tLast).TotalSeconds >= 20.0)
            {
                // Errors in the session check are swallowed, so a database failure here does not
                // block the request. If it happens before the map update, the next request retries
                // the check.
                try
                {
                    using var cmdTouch = new SqlCommand("SELECT AktifMi FROM MobilAktifOturumlar WHERE TokenHash = @th", conn);
                    cmdTouch.Parameters.AddWithValue("@th", tokenHash);
                    object? res = cmdTouch.ExecuteScalar();
                    // Only an existing row with AktifMi false ends the session; a token with no
                    // session row passes and is still throttled.
                    if (res != null && res != DBNull.Value && !Convert.ToBoolean(res))
                    {
                        _sessionTouchMap.TryRemove(tokenHash, out _);
                        error = "Oturumunuz sonlandırılmıştır. Lütfen tekrar giriş yapın.";
                        statusCode = 401;
                        return false;
                    }
                    _sessionTouchMap[tokenHash] = DateTime.UtcNow;
                    if (res != null && res != DBNull.Value)
                    {
                        using var cmdUp = new SqlCommand("UPDATE MobilAktifOturumlar SET SonGorulme = @now WHERE TokenHash = @th", conn);
                        // SonGorulme is stored in local time, while the throttle map uses UTC.
                        cmdUp.Parameters.AddWithValue("@now", DateTime.Now);
                        cmdUp.Parameters.AddWithValue("@th", tokenHash);
                        cmdUp.ExecuteNonQuery();
                    }
                }
                catch { }
            }

            // Hızlı cache kontrolü: kullanıcı 15 sn içinde zaten doğrulandıysa her istekte DB'ye gitme
            if (_userCache.TryGetValue(p.uid, out var cached) && (DateTime.UtcNow - cached.Item2).TotalSeconds < 15)
            {
                // An inactive account keeps status 401, while missing mobile permission switches
                // to 403.
                if (!cached.Item1.IsActive) { error = "Kullanıcı hesabınız pasif durumda."; return false; }
                if (!cached.Item1.IsAdmin && !HasPerm(cached.Item1, "mobil.erisimAktif")) { error = "Mobil Saha erişim yetkiniz kapalıdır."; statusCode = 403; return false; }
                user = cached.Item1; return true;
            }

            string query = DatabaseHelper.IsSqlite
                ? @"SELECT KullaniciID, KullaniciAdi, COALESCE(AdSoyad, KullaniciAdi) AS AdSoyad, COALESCE(Yetki, '') AS Yetki, COALESCE(YetkiDetay, '') AS YetkiDetay, IsActive
                       FROM Kullanicilar WHERE KullaniciID = @id LIMIT 1"
                : @"SELECT TOP 1 KullaniciID, KullaniciAdi, COALESCE(AdSoyad, KullaniciAdi) AS AdSoyad, COALESCE(Yetki, '') AS Yetki, COALESCE(YetkiDetay, '') AS YetkiDetay, IsActive
                       FROM Kullanicilar WHERE KullaniciID = @id";
            using var cmd = new SqlCommand(query, conn);
            cmd.Parameters.AddWithValue("@id", p.uid);
            using var dr = cmd.ExecuteReader();
            // When the user row is gone, the cached entry is dropped as well, so a deleted user is
            // not served from cache.
            if (!dr.Read()) { _userCache.TryRemove(p.uid, out _); return false; }
            bool isActive = dr["IsActive"] != DBNull.Value && Convert.ToBoolean(dr["IsActive"]);
            string kAdiVal = dr["KullaniciAdi"]?.ToString() ?? string.Empty;
            string yetkiVal = dr["Yetki"]?.ToString() ?? string.Empty;
            string yetkiDetayVal = dr["YetkiDetay"]?.ToString() ?? string.Empty;
            YetkiDetayModel model = YetkiSistemi.Coz(kAdiVal, yetkiVal, yetkiDetayVal);
            var fresh = new AuthUserInfo
            {
                KullaniciID = Convert.ToInt32(dr["KullaniciID"]),
                KullaniciAdi = kAdiVal,
                AdSoyad = dr["AdSoyad"]?.ToString() ?? kAdiVal,
                Yetki = yetkiVal,
                YetkiDetayJson = yetkiDetayVal,
                RolAdi = model.RolAdi,
                Permissions = model,
                MobilPermMap = YetkiSistemi.BuildMobilPermissionMap(model),
                IsActive = isActive,
                IsAdmin = isActive && model.TumYetkiler
            };
            // The result is cached before the checks below, so an inactive or unauthorized user is
            // rejected from cache for the next 15 seconds without a query.
            _userCache[fresh.KullaniciID] = (fresh, DateTime.UtcNow);
            if (!fresh.IsActive) { error = "Kullanıcı hesabınız pasif durumda."; return false; }
            if (!fresh.IsAdmin && !HasPerm(fresh, "mobil.erisimAktif")) { error = "Mobil Saha erişim yetkiniz kapalıdır."; statusCode = 403; return false; }
            user = fresh;
            return true;
        }

        /// <summary>
        /// Validates the credentials and mobile permission, issues a token, records a session row
        /// and seeds the user cache so the first authenticated calls skip the user query.
        /// </summary>
        private static async Task HandleLoginAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            JsonElement root = await ReadBodyElementAsync(req);
            // Only the username is trimmed; the password is checked exactly as sent.
            string username = GetStr(root, "username", "kullaniciAdi").Trim();
            string password = GetStr(root, "password", "sifre");
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                WriteJson(resp, new { success = false, message = "Kullanıcı adı ve şifre gereklidir." }, 400);
                return;
            }

            string query = DatabaseHelper.IsSqlite
                ? @"SELECT KullaniciID, KullaniciAdi, COALESCE(AdSoyad, KullaniciAdi) AS AdSoyad, COALESCE(Yetki, '') AS Yetki, COALESCE(YetkiDetay, '') AS YetkiDetay, IsActive, Sifre
                       FROM Kullanicilar WHERE KullaniciAdi = @u LIMIT 1"
                : @"SELECT TOP 1 KullaniciID, KullaniciAdi, COALESCE(AdSoyad, KullaniciAdi) AS AdSoyad, COALESCE(Yetki, '') AS Yetki, COALESCE(YetkiDetay, '') AS YetkiDetay, IsActive, Sifre
                       FROM Kullanicilar WHERE KullaniciAdi = @u";
            using SqlCommand cmd = new SqlCommand(query, conn);
            cmd.Parameters.AddWithValue("@u", username);
            using SqlDataReader dr = await cmd.ExecuteReaderAsync();
            bool duzSifre = false;
            // An unknown user and a wrong password get the same 401 message.
            if (!await dr.ReadAsync() || !KullaniciSession.SifreDogrula(password, dr["Sifre"]?.ToString(), out duzSifre))
            {
                WriteJson(resp, new { success = false, message = "Hatalı kullanıcı adı veya şifre." }, 401);
                return;
            }
            bool isActive = dr["IsActive"] != DBNull.Value && Convert.ToBoolean(dr["IsActive"]);
            if (!isActive)
            {
                WriteJson(resp, new { success = false, message = "Bu kullanıcı hesabı pasif edilmiştir." }, 403);
                return;
            }
            int uid = Convert.ToInt32(dr["KullaniciID"]);
            string kAdi = dr["KullaniciAdi"]?.ToString() ?? username;
            string adSoyad = dr["AdSoyad"]?.ToString() ?? kAdi;
            string yetki = dr["Yetki"]?.ToString() ?? string.Empty;
            string yetkiDetay = dr["YetkiDetay"]?.ToString() ?? string.Empty;
            // The reader is closed here so the connection is free for the hash update and the
            // session insert, since a SqlConnection allows only one open reader unless multiple
            // active result sets are enabled.
            dr.Close();
            // A row that still holds the plain password gets its hash now.
            if (duzSifre) KullaniciSession.SifreHashKaydet(conn, uid, password);
            YetkiDetayModel model = YetkiSistemi.Coz(kAdi, yetki, yetkiDetay);
            bool isAdmin = model.TumYetkiler;
            var permMap = YetkiSistemi.BuildMobilPermissionMap(model);
            // Non-admins need "mobil.erisimAktif" present and true in the permission map; a
            // missing key is treated as denied.
            if (!isAdmin && (!permMap.TryGetValue("mobil.erisimAktif", out bool mEr) || !mEr))
            {
                WriteJson(resp, new { success = false, message = "Bu kullanıcının Mobil Saha sistemine erişim yetkisi kapalıdır. Lütfen yöneticinizden izin isteyin." }, 403);
                return;
            }
            string token = IssueToken(uid, kAdi);
            string tokenHash = YetkiSistemi.Sha256Hex(token);

            // Aktif Oturumlar Kayıt İşlemi
            string ua = (req.Headers["User-Agent"] ?? "Mobil Tarayıcı").Trim();
            // The user agent and client address are cut to 280 and 70 characters before the
            // insert. The address is taken from X-Forwarded-For when that header is present.
            if (ua.Length > 280) ua = ua.Substring(0, 280);
            string remoteIp = (req.Headers["X-Forwarded-For"] ?? req.RemoteEndPoint?.Address?.ToString() ?? "").Trim();
            if (remoteIp.Length > 70) remoteIp = remoteIp.Substring(0, 70);
            try
            {
                using var cmdSes = new SqlCommand(@"
                    INSERT INTO MobilAktifOturumlar
                        (KullaniciID, KullaniciAdi, AdSoyad, Rol, CihazBilgisi, SonIp, GirisTarihi, SonGorulme, TokenHash, AktifMi)
                    VALUES
                        (@uid, @kadi, @ad, @rol, @cih, @ip, @now, @now, @th, 1)", conn);
                cmdSes.Parameters.AddWithValue("@uid", uid);
                cmdSes.Parameters.AddWithValue("@kadi", kAdi);
                cmdSes.Parameters.AddWithValue("@ad", adSoyad);
                cmdSes.Parameters.AddWithValue("@rol", model.RolAdi);
                cmdSes.Parameters.AddWithValue("@cih", ua);
                cmdSes.Parameters.AddWithValue("@ip", remoteIp);
                cmdSes.Parameters.AddWithValue("@now", DateTime.Now);
                cmdSes.Parameters.AddWithValue("@th", tokenHash);
                // If the insert fails, the login still succeeds; TryAuthenticate then finds no
                // session row and lets the token through.
                await cmdSes.ExecuteNonQueryAsync();
                // Recording the touch time lets the first authenticated request within 20 seconds
                // skip the session query.
                _sessionTouchMap[tokenHash] = DateTime.UtcNow;
            }
            catch { }

            _userCache[uid] = (new AuthUserInfo
            {
                KullaniciID = uid,
                KullaniciAdi = kAdi,
                AdSoyad = adSoyad,
                Yetki = yetki,
                YetkiDetayJson = yetkiDetay,
                RolAdi = model.RolAdi,
                Permissions = model,
                MobilPermMap = permMap,
                IsActive = true,
                IsAdmin = isAdmin
            }, DateTime.UtcNow);

            WriteJson(resp, new
            {
                success = true,
                token,
                kullaniciId = uid,
                kullaniciAdi = kAdi,
                adSoyad = adSoyad,
                yetki = yetki,
                rolAdi = model.RolAdi,
                isAdmin,
                permissions = permMap,
                message = "Giriş başarılı"
            }, 200);
        }
        /// <summary>
        /// Always answers 200, even without a token. Removing the touch entry forces the next
        /// TryAuthenticate for this token to query the session row, which then reads AktifMi 0 and
        /// rejects it, even though the user cache entry remains.
        /// </summary>
        private static async Task HandleLogoutAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            string rawToken = ExtractToken(req);
            if (!string.IsNullOrWhiteSpace(rawToken))
            {
                string tokenHash = YetkiSistemi.Sha256Hex(rawToken);
                _sessionTouchMap.TryRemove(tokenHash, out _);
                try
                {
                    using var cmd = new SqlCommand("UPDATE MobilAktifOturumlar SET AktifMi = 0 WHERE TokenHash = @th", conn);
                    cmd.Parameters.AddWithValue("@th", tokenHash);
                    await cmd.ExecuteNonQueryAsync();
                }
                catch { }
            }
            WriteJson(resp, new { success = true, message = "Çıkış yapıldı." }, 200);
        }
    }
}

/*
 * Serves the field-sales endpoints of the mobile API: it moves or removes external quotes, builds
 * a per-user or all-users daily summary, lists a collection route and serves announcements. Every
 * handler takes the request, response, an open SqlConnection and the authenticated user. Each
 * reads its input from the query string or a JSON body, runs parameterized SQL on the shared
 * connection, and writes a single JSON reply through WriteJson, with basarili as the success flag.
 * The route and announcement handlers share LoadUserDuyurularAsync, whose dictionary keys their
 * unread counts depend on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using LORBETOR._4;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        /// <summary>
        /// Applies one action (islem) to a quote held either in dbo.SahaTeklifleri or in Fisler,
        /// chosen by kaynakTipi. The id and action are checked first, then the permission for that
        /// action; each branch writes its own reply and returns.
        /// </summary>
        private static async Task HandleHariciTeklifIslemAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn, AuthUserInfo authUser)
        {
            var jsonElement = await ReadBodyElementAsync(req);
            int fisId = GetInt(jsonElement, "fisId");
            // A missing kaynakTipi defaults to SAHA_TEKLIF, and the value is upper-cased, so
            // "saha_teklif" matches too. Any other value, however spelled, sends the action to the
            // Fisler table.
            string kaynakTipi = (GetStr(jsonElement, "kaynakTipi") ?? "SAHA_TEKLIF").ToUpperInvariant();
            string islem = GetStr(jsonElement, "islem");

            // A missing or non-positive fisId, or a blank islem, is rejected with 400 before any
            // permission check or database work.
            if (fisId <= 0 || string.IsNullOrWhiteSpace(islem))
            {
                WriteJson(resp, new { basarili = false, hata = "Geçersiz işlem talebi." }, 400);
                return;
            }

            // Action names are compared case-sensitively, so "bekleyeneal" falls through to the
            // unsupported-action reply.
            if (islem == "BekleyeneAl")
            {
                // Either of the two permissions is enough. Without both, the reply is 403 with
                // yetki_yok set so the client can tell a permission failure from bad input.
                if (!HasPerm(authUser, "mobil.hariciTeklifListe") && !HasPerm(authUser, "mobil.bekleyenOnayla"))
                {
                    WriteJson(resp, new { basarili = false, yetki_yok = true, hata = "Teklifi siparişe/bekleyene çekme yetkiniz yok." }, 403);
                    return;
                }

                if (kaynakTipi == "SAHA_TEKLIF")
                {
                    // Turns the quote into a pending one by changing both type columns and
                    // clearing BilgiCarisizHariciMi in a single statement. No row check is made,
                    // so an unknown id still gets the success message.
                    using var cmd = new SqlCommand("UPDATE dbo.SahaTeklifleri SET TeklifTuru = N'BekleyenTeklif', BelgeTipi = N'Bekleyen Teklif', BilgiCarisizHariciMi = 0 WHERE TeklifID = @id", conn);
                    cmd.Parameters.AddWithValue("@id", fisId);
                    await cmd.ExecuteNonQueryAsync();
                }
                else
                {
                    using var cmd = new SqlCommand("UPDATE Fisler SET FisTuru = N'Bekleyen Teklif' WHERE FisID = @id", conn);
                    cmd.Parameters.AddWithValue("@id", fisId);
                    await cmd.ExecuteNonQueryAsync();
                }

                WriteJson(resp, new { basarili = true, mesaj = "Harici teklif 'Bekleyen İşlemler' listesine aktarıldı. Onaylayıp cari/tahsilat işlemi yapabilirsiniz." });
                return;
            }

            if (islem == "Sil" || islem == "Iptal")
            {
                // Delete and cancel share this gate, and either permission allows both actions.
                if (!HasPerm(authUser, "mobil.bekleyenIptalSil") && !HasPerm(authUser, "mobil.hariciTeklifListe"))
                {
                    WriteJson(resp, new { basarili = false, yetki_yok = true, hata = "Harici teklifi silme/iptal yetkiniz yok." }, 403);
                    return;
                }

                if (islem == "Sil")
                {
                    if (kaynakTipi == "SAHA_TEKLIF")
                    {
                        // Saha quotes are removed through SahaSiparisYonetimi.TeklifSil, called
                        // with the id and two null arguments rather than through SQL on this
                        // connection.
                        SahaSiparisYonetimi.TeklifSil(fisId, null, null);
                    }
                    else
                    {
                        // The line items are deleted before the header, and both deletes are
                        // guarded by FisTuru LIKE '%Teklif%'. Running them in one transaction
                        // commits them together, so a non-quote receipt is never touched and the
                        // header and its lines are removed as a pair.
                        using var tx = conn.BeginTransaction();
                        using var cmd = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @id AND EXISTS (SELECT 1 FROM Fisler WHERE FisID = @id AND FisTuru LIKE N'%Teklif%'); DELETE FROM Fisler WHERE FisID = @id AND FisTuru LIKE N'%Teklif%';", conn, tx);
                        cmd.Parameters.AddWithValue("@id", fisId);
                        await cmd.ExecuteNonQueryAsync();
                        tx.Commit();
                    }
                    WriteJson(resp, new { basarili = true, mesaj = "Harici teklif silindi." });
                }
                else
                {
                    if (kaynakTipi == "SAHA_TEKLIF")
                    {
                        SahaSiparisYonetimi.TeklifIptalEt(fisId, null, null);
                    }
                    else
                    {
                        // Cancelling a Fisler quote only renames its FisTuru. 'İptal Edilen
                        // Teklif' still contains 'Teklif', so the delete branch above can still
                        // remove it later.
                        using var cmd = new SqlCommand("UPDATE Fisler SET FisTuru = N'İptal Edilen Teklif' WHERE FisID = @id", conn);
                        cmd.Parameters.AddWithValue("@id", fisId);
                        await cmd.ExecuteNonQueryAsync();
                    }
                    WriteJson(resp, new { basarili = true, mesaj = "Harici teklif iptal edildi." });
                }
                return;
            }

            // Reached by any islem other than the three exact names handled above.
            WriteJson(resp, new { basarili = false, hata = "Desteklenmeyen işlem türü." }, 400);
        }

        /// <summary>
        /// Builds the summary for a date range: quotes, collections, a delivery count and, for
        /// users allowed to see everyone, the list of selectable salespeople. The target user is
        /// settled first, because all three queries filter on it.
        /// </summary>
        private static async Task HandlePlasiyerGunlukOzetAsync(
            HttpListenerRequest req,
            HttpListenerResponse resp,
            SqlConnection conn,
            AuthUserInfo authUser)
        {
            // Both bounds default from today. Without bitis, the range runs from the start day's
            // midnight to 23:59:59 of that same day, because AddDays(1).AddSeconds(-1) moves to
            // the last second before the next midnight.
            DateTime bas = (ParseDateNullable(req.QueryString["baslangic"]) ?? DateTime.Today).Date;
            DateTime bit = (ParseDateNullable(req.QueryString["bitis"]) ?? bas).Date.AddDays(1).AddSeconds(-1);

            bool canAll = HasPerm(authUser, "mobil.patronOzeti");
            int targetUid = authUser.KullaniciID;
            string targetAd = authUser.DisplayName;
            string targetKadi = authUser.KullaniciAdi;

            // Only users with mobil.patronOzeti may change the target. A missing or non-numeric
            // kullaniciId fails TryParse, and a negative value or the caller's own id leaves the
            // caller as target.
            if (canAll && int.TryParse(req.QueryString["kullaniciId"], out int qUid))
            {
                // targetUid 0 is the "everyone" marker: every query below skips its user filter
                // when targetUid is not positive.
                if (qUid == 0)
                {
                    // 0 -> Tüm kullanıcılar
                    targetUid = 0;
                    targetAd = "";
                    targetKadi = "";
                }
                else if (qUid > 0 && qUid != authUser.KullaniciID)
                {
                    targetUid = qUid;
                    // kullanıcı bilgisini DB'den çek
                    using var cmdU = new SqlCommand("SELECT KullaniciAdi, COALESCE(AdSoyad, KullaniciAdi) FROM Kullanicilar WHERE KullaniciID = @id", conn);
                    cmdU.Parameters.AddWithValue("@id", qUid);
                    // Both the username and the display name are loaded, because the quote and
                    // delivery queries match either one against free-text columns rather than by
                    // id.
                    using var dru = await cmdU.ExecuteReaderAsync();
                    if (await dru.ReadAsync())
                    {
                        targetKadi = dru[0]?.ToString() ?? "";
                        targetAd = dru[1]?.ToString() ?? targetKadi;
                    }
                }
            }

            // Plasiyer (kullanıcı) listesi — yalnızca tam yetkili kullanıcılar için
            var plasiyerler = new List<object>();
            if (canAll)
            {
                using var cmdU = new SqlCommand("SELECT KullaniciID, COALESCE(NULLIF(LTRIM(RTRIM(AdSoyad)), N''), KullaniciAdi) AS Ad FROM Kullanicilar WHERE IsActive = 1 ORDER BY Ad", conn);
                using var dru = await cmdU.ExecuteReaderAsync();
                while (await dru.ReadAsync())
                {
                    plasiyerler.Add(new { id = Convert.ToInt32(dru["KullaniciID"]), ad = dru["Ad"]?.ToString() ?? "" });
                }
            }

            // Harici / saha teklifler (SahaTeklifleri)
            var siparisler = new List<object>();
            decimal siparisToplam = 0;
            int bekleyenAdet = 0, onaylananAdet = 0;

            // Cancelled quotes (Durum 'Iptal') are left out in SQL, so the counts below never
            // include them. A NULL Durum is reported as 'Bekliyor'.
            StringBuilder sbS = new StringBuilder(@"
                    SELECT st.TeklifID, st.TeklifNo, st.TeklifTuru, COALESCE(c.AdSoyad, st.MobilCariAdi, N'Tanımsız') AS CariAdi,
                           st.Tarih, st.GenelToplam, COALESCE(st.OdemeSekli, N'') AS OdemeSekli,
                           COALESCE(st.Durum, N'Bekliyor') AS Durum, COALESCE(st.Olusturan, N'') AS Olusturan
                    FROM dbo.SahaTeklifleri st
                    LEFT JOIN Cariler c ON st.CariID = c.CariID
                    WHERE st.Tarih >= @bas AND st.Tarih <= @bit AND COALESCE(st.Durum, N'') <> N'Iptal'");

            using (var cmdS = new SqlCommand { Connection = conn })
            {
                cmdS.Parameters.AddWithValue("@bas", bas);
                cmdS.Parameters.AddWithValue("@bit", bit);

                if (targetUid > 0)
                {
                    // Quotes have no user-id filter here. A row counts for the target if Olusturan
                    // equals the display name or the username, or if Aciklama contains the display
                    // name anywhere.
                    sbS.Append(" AND (COALESCE(st.Olusturan, N'') = @ad OR COALESCE(st.Olusturan, N'') = @kadi OR COALESCE(st.Aciklama, N'') LIKE @adLike)");
                    cmdS.Parameters.AddWithValue("@ad", targetAd);
                    cmdS.Parameters.AddWithValue("@kadi", targetKadi);
                    cmdS.Parameters.AddWithValue("@adLike", "%" + targetAd + "%");
                }

                sbS.Append(" ORDER BY st.Tarih DESC, st.TeklifID DESC");
                cmdS.CommandText = sbS.ToString();

                using var drS = await cmdS.ExecuteReaderAsync();
                while (await drS.ReadAsync())
                {
                    decimal toplam = drS["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(drS["GenelToplam"]) : 0;
                    string tur = drS["TeklifTuru"]?.ToString() ?? "";
                    string durum = drS["Durum"]?.ToString() ?? "Bekliyor";

                    // HariciTeklif rows are left out of the money total but still appear in the
                    // list and in the pending and approved counts. For example, a 1,000
                    // HariciTeklif and a 500 normal quote give siparisToplam 500 and siparisAdet
                    // 2.
                    if (!string.Equals(tur, "HariciTeklif", StringComparison.OrdinalIgnoreCase))
                    {
                        siparisToplam += toplam;
                    }
                    // The match is exact and case-sensitive. Every Durum other than 'Bekliyor'
                    // counts as approved, because cancelled rows never reach this loop.
                    if (durum == "Bekliyor") bekleyenAdet++;
                    else onaylananAdet++;

                    DateTime tarih = Convert.ToDateTime(drS["Tarih"]);
                    siparisler.Add(new
                    {
                        teklifId = Convert.ToInt32(drS["TeklifID"]),
                        fisNo = drS["TeklifNo"]?.ToString() ?? "",
                        turu = tur,
                        cariAdi = drS["CariAdi"]?.ToString() ?? "",
                        tarih = tarih.ToString("dd.MM.yyyy HH:mm"),
                        toplam = toplam,
                        odemeSekli = drS["OdemeSekli"]?.ToString() ?? "",
                        durum = durum,
                        olusturan = drS["Olusturan"]?.ToString() ?? ""
                    });
                }
            }

            // Tahsilatlar (CariHareketler)
            var tahsilatlar = new List<object>();
            decimal tahsilatToplam = 0, nakitTahsilat = 0, kartHavaleTahsilat = 0;

            // Movements on Kasa accounts are excluded in SQL. Which of the remaining rows count as
            // collections is decided per row in the loop below.
            StringBuilder sbT = new StringBuilder(@"
                    SELECT h.HareketID, c.AdSoyad AS CariAdi, COALESCE(c.CariTipi, N'Müşteri') AS CariTipi,
                           h.IslemTipi, COALESCE(h.Aciklama, N'') AS Aciklama, h.Tutar, h.Tarih
                    FROM CariHareketler h
                    INNER JOIN Cariler c ON h.CariID = c.CariID
                    WHERE h.Tarih >= @bas AND h.Tarih <= @bit AND COALESCE(c.CariTipi, N'') <> N'Kasa'");

            using (var cmdT = new SqlCommand { Connection = conn })
            {
                cmdT.Parameters.AddWithValue("@bas", bas);
                cmdT.Parameters.AddWithValue("@bit", bit);

                if (targetUid > 0)
                {
                    // Collections, unlike quotes, are filtered by the numeric KullaniciID on the
                    // movement.
                    sbT.Append(" AND h.KullaniciID = @uid");
                    cmdT.Parameters.AddWithValue("@uid", targetUid);
                }

                sbT.Append(" ORDER BY h.Tarih DESC, h.HareketID DESC");
                cmdT.CommandText = sbT.ToString();

                using var drT = await cmdT.ExecuteReaderAsync();
                while (await drT.ReadAsync())
                {
                    string islemTipi = drT["IslemTipi"]?.ToString() ?? "";
                    string cariTipi = drT["CariTipi"]?.ToString() ?? "Müşteri";
                    string aciklama = drT["Aciklama"]?.ToString() ?? "";
                    // The description is upper-cased once, and every keyword test below runs
                    // against this copy.
                    string aciklamaUp = aciklama.ToUpper(_trCulture);

                    // A row is a collection if it is an Alacak entry on any account other than
                    // Tedarikçi, or if its description mentions collection. Both TAHSİL and TAHSIL
                    // are tested, so the match holds whichever way the i was upper-cased. A
                    // Tedarikçi Alacak row still counts when its description contains the word.
                    bool isTahsilat = (string.Equals(islemTipi, "Alacak", StringComparison.OrdinalIgnoreCase) && !string.Equals(cariTipi, "Tedarikçi", StringComparison.OrdinalIgnoreCase)) ||
                                      aciklamaUp.Contains("TAHSİL") || aciklamaUp.Contains("TAHSIL");

                    if (isTahsilat)
                    {
                        decimal tutar = Convert.ToDecimal(drT["Tutar"]);
                        tahsilatToplam += tutar;
                        // Keywords move a collection into the card/transfer bucket, and anything
                        // without one counts as cash. For example, "Kredi kartı ile tahsilat"
                        // contains KART and lands in kartHavaleTahsilat. nakitTahsilat plus
                        // kartHavaleTahsilat always equals tahsilatToplam.
                        bool isKart = aciklamaUp.Contains("KART") || aciklamaUp.Contains("POS") ||
                                      aciklamaUp.Contains("HAVALE") || aciklamaUp.Contains("EFT") ||
                                      aciklamaUp.Contains("ÇEK") || aciklamaUp.Contains("SENET");
                        if (isKart) kartHavaleTahsilat += tutar; else nakitTahsilat += tutar;

                        DateTime tarih = Convert.ToDateTime(drT["Tarih"]);
                        tahsilatlar.Add(new
                        {
                            hareketId = Convert.ToInt32(drT["HareketID"]),
                            cariAdi = drT["CariAdi"]?.ToString() ?? "",
                            aciklama = aciklama,
                            tutar = tutar,
                            odemeKategorisi = isKart ? "Kart / Havale" : "Nakit",
                            tarih = tarih.ToString("dd.MM.yyyy HH:mm")
                        });
                    }
                }
            }

            // Teslimatlar — sayı
            int teslimAdet = 0;
            // Any failure while counting deliveries is caught and ignored, leaving teslimAdet at 0
            // so the rest of the summary is still returned.
            try
            {
                StringBuilder sbTh = new StringBuilder(@"SELECT COUNT(1) FROM TeslimatHareketleri WHERE Tarih >= @bas AND Tarih <= @bit");
                using var cmdTh = new SqlCommand { Connection = conn };
                cmdTh.Parameters.AddWithValue("@bas", bas);
                cmdTh.Parameters.AddWithValue("@bit", bit);
                if (targetUid > 0)
                {
                    // Deliveries are matched by the Kullanici text column against the target's
                    // display name or username.
                    sbTh.Append(" AND (COALESCE(Kullanici, N'') = @ad OR COALESCE(Kullanici, N'') = @kadi)");
                    cmdTh.Parameters.AddWithValue("@ad", targetAd);
                    cmdTh.Parameters.AddWithValue("@kadi", targetKadi);
                }
                cmdTh.CommandText = sbTh.ToString();
                var th = await cmdTh.ExecuteScalarAsync();
                // COUNT always returns one row; the null fallback only guards the conversion.
                teslimAdet = Convert.ToInt32(th ?? 0);
            }
            catch { }

            WriteJson(resp, new
            {
                basarili = true,
                targetUserId = targetUid,
                targetUserName = targetUid == 0 ? "Tüm Kullanıcılar" : targetAd,
                canSelectUser = canAll,
                plasiyerler = plasiyerler,
                ozet = new
                {
                    siparisAdet = siparisler.Count,
                    siparisToplam = siparisToplam,
                    bekleyenSiparisAdet = bekleyenAdet,
                    onaylananSiparisAdet = onaylananAdet,
                    tahsilatAdet = tahsilatlar.Count,
                    tahsilatToplam = tahsilatToplam,
                    nakitTahsilat = nakitTahsilat,
                    kartHavaleTahsilat = kartHavaleTahsilat,
                    teslimatAdet = teslimAdet
                },
                siparisler = siparisler,
                tahsilatlar = tahsilatlar
            });
        }

        /// <summary>
        /// Lists pending payment reminders due within the next three days, including every overdue
        /// one, and attaches the caller's announcements. The reminder query has no user filter, so
        /// every pending reminder in the window is listed.
        /// </summary>
        private static async Task HandleSahaRotaAsync(
            HttpListenerRequest req,
            HttpListenerResponse resp,
            SqlConnection conn,
            AuthUserInfo authUser)
        {
            var rota = new List<object>();
            decimal toplamBeklenen = 0;
            var today = DateTime.Today;
            // The cutoff is 23:59:59 on the third day after today. There is no lower bound, so
            // reminders from any earlier date stay on the route until their Durum changes.
            var son = today.AddDays(3).AddDays(1).AddSeconds(-1);

            // Bakiye is the account's running balance over all its movements: Borç adds and Alacak
            // subtracts. For example, Borç 500 and Alacak 200 give 300, and an account with no
            // movements gives 0.
            using (var cmd = new SqlCommand(@"
                SELECT h.HatirlatmaID, h.CariID, h.AlinacakTutar, h.TaahhutTarihi, COALESCE(h.Aciklama, N'') AS Aciklama,
                       c.AdSoyad AS CariAdi, COALESCE(c.Telefon, N'') AS Telefon,
                       COALESCE(c.Adres, N'') AS Adres, COALESCE(c.Ilce, N'') AS Ilce, COALESCE(c.Il, N'') AS Il,
                       COALESCE((SELECT SUM(CASE WHEN ch.IslemTipi = N'Borç' THEN ch.Tutar WHEN ch.IslemTipi = N'Alacak' THEN -ch.Tutar ELSE 0 END)
                                 FROM CariHareketler ch WHERE ch.CariID = h.CariID), 0) AS Bakiye
                FROM CariHatirlatmalar h
                INNER JOIN Cariler c ON h.CariID = c.CariID
                WHERE h.Durum = N'Bekliyor' AND h.TaahhutTarihi <= @son
                ORDER BY h.TaahhutTarihi ASC", conn))
            {
                cmd.Parameters.AddWithValue("@son", son);
                using var dr = await cmd.ExecuteReaderAsync();
                while (await dr.ReadAsync())
                {
                    decimal tutar = Convert.ToDecimal(dr["AlinacakTutar"]);
                    toplamBeklenen += tutar;
                    DateTime taahhut = Convert.ToDateTime(dr["TaahhutTarihi"]);
                    // Positive means overdue, zero means due today and negative means upcoming. A
                    // promise made two days ago gives diffDay 2, "2 gün gecikmiş" and
                    // taahhutGirdiMi true; one due tomorrow gives -1 and "1 gün sonra".
                    var diffDay = (DateTime.Today - taahhut.Date).Days;
                    string durumAciklama = diffDay > 0 ? $"{diffDay} gün gecikmiş" : (diffDay == 0 ? "Bugün" : $"{-diffDay} gün sonra");
                    // Blank address parts are dropped, so a customer with only Il set gets just
                    // that city, with no stray commas.
                    string adres = string.Join(", ", new[] {
                        dr["Adres"]?.ToString(),
                        dr["Ilce"]?.ToString(),
                        dr["Il"]?.ToString()
                    }.Where(x => !string.IsNullOrWhiteSpace(x)));

                    rota.Add(new
                    {
                        hatirlatmaId = Convert.ToInt32(dr["HatirlatmaID"]),
                        cariId = Convert.ToInt32(dr["CariID"]),
                        cariAdi = dr["CariAdi"]?.ToString() ?? "",
                        telefon = dr["Telefon"]?.ToString() ?? "",
                        telefonWa = WhatsAppYardimcisi.NormalizePhoneForWhatsApp(dr["Telefon"]?.ToString() ?? ""),
                        adres = adres,
                        tutar = tutar,
                        bakiye = Convert.ToDecimal(dr["Bakiye"]),
                        taahhutTarihi = taahhut.ToString("dd.MM.yyyy"),
                        taahhutGirdiMi = diffDay > 0,
                        bugun = diffDay == 0,
                        durumAciklama = durumAciklama,
                        not = dr["Aciklama"]?.ToString() ?? ""
                    });
                }
            }

            // Kullanıcıya özel veya genel duyurular
            var duyurular = await LoadUserDuyurularAsync(conn, authUser.KullaniciID);
            // The casts rely on LoadUserDuyurularAsync storing tamamlandi as bool and okunduTarihi
            // as a string that is empty when unread. Changing those value types would make these
            // casts throw.
            int okunmamis = duyurular.Count(d => (bool)d["tamamlandi"] == false && string.IsNullOrEmpty((string)d["okunduTarihi"]));

            WriteJson(resp, new
            {
                basarili = true,
                ozet = new
                {
                    adet = rota.Count,
                    toplamBeklenenTahsilat = toplamBeklenen,
                    aktifGorev = duyurular.Count(d => (bool)d["tamamlandi"] == false),
                    okunmayanDuyuru = okunmamis
                },
                rota = rota,
                duyurular = duyurular
            });
        }

        /// <summary>
        /// Loads the active announcements meant for everyone (HedefKullaniciID 0) or for the given
        /// user. Unfinished ones come first, newest first within each group. Each row becomes a
        /// dictionary with fixed keys.
        /// </summary>
        private static async Task<List<Dictionary<string, object>>> LoadUserDuyurularAsync(SqlConnection conn, int uid)
        {
            var list = new List<Dictionary<string, object>>();
            // The customer name prefers a non-blank HedefCariAdi, then the joined customer's name,
            // then an empty string. The LEFT JOIN keeps announcements that have no matching
            // customer.
            using var cmd = new SqlCommand(@"
                SELECT d.DuyuruID, d.Baslik, d.Mesaj, d.HedefKullaniciID, d.HedefCariID,
                       COALESCE(NULLIF(LTRIM(RTRIM(d.HedefCariAdi)), N''), c.AdSoyad, N'') AS CariAdi,
                       COALESCE(c.Telefon, N'') AS CariTelefon,
                       COALESCE(c.Adres, N'') AS CariAdres,
                       d.Oncelik, COALESCE(d.Olusturan, N'Ofis') AS Olusturan,
                       d.Tarih, d.OkunduTarihi, d.TamamlandiMi, COALESCE(d.ZiyaretNotu, N'') AS ZiyaretNotu
                FROM MobilSahaDuyurulari d
                LEFT JOIN Cariler c ON d.HedefCariID = c.CariID
                WHERE d.AktifMi = 1 AND (d.HedefKullaniciID = 0 OR d.HedefKullaniciID = @uid)
                ORDER BY d.TamamlandiMi ASC, d.DuyuruID DESC", conn);
            cmd.Parameters.AddWithValue("@uid", uid);
            using var dr = await cmd.ExecuteReaderAsync();
            while (await dr.ReadAsync())
            {
                DateTime tarih = Convert.ToDateTime(dr["Tarih"]);
                // A NULL read date becomes an empty string; the unread counters treat that as
                // unread.
                string okunduTarihi = dr["OkunduTarihi"] != DBNull.Value ? Convert.ToDateTime(dr["OkunduTarihi"]).ToString("dd.MM.yyyy HH:mm") : "";
                // A NULL TamamlandiMi counts as not completed.
                bool tamamlandi = dr["TamamlandiMi"] != DBNull.Value && Convert.ToBoolean(dr["TamamlandiMi"]);
                list.Add(new Dictionary<string, object>
                {
                    ["duyuruId"] = Convert.ToInt32(dr["DuyuruID"]),
                    ["baslik"] = dr["Baslik"]?.ToString() ?? "",
                    ["mesaj"] = dr["Mesaj"]?.ToString() ?? "",
                    ["hedefCariId"] = Convert.ToInt32(dr["HedefCariID"]),
                    ["cariAdi"] = dr["CariAdi"]?.ToString() ?? "",
                    ["cariTelefon"] = dr["CariTelefon"]?.ToString() ?? "",
                    ["cariAdres"] = dr["CariAdres"]?.ToString() ?? "",
                    ["oncelik"] = dr["Oncelik"]?.ToString() ?? "Normal",
                    ["olusturan"] = dr["Olusturan"]?.ToString() ?? "Ofis",
                    ["tarihText"] = tarih.ToString("dd.MM.yyyy HH:mm"),
                    ["okunduTarihi"] = okunduTarihi,
                    ["tamamlandi"] = tamamlandi,
                    ["ziyaretNotu"] = dr["ZiyaretNotu"]?.ToString() ?? ""
                });
            }
            return list;
        }

        /// <summary>
        /// Returns the caller's announcements with the unread count (not completed and never read)
        /// and the total.
        /// </summary>
        private static async Task HandleSahaDuyurularAsync(
            HttpListenerRequest req,
            HttpListenerResponse resp,
            SqlConnection conn,
            AuthUserInfo authUser)
        {
            var duyurular = await LoadUserDuyurularAsync(conn, authUser.KullaniciID);
            int okunmamis = duyurular.Count(d => (bool)d["tamamlandi"] == false && string.IsNullOrEmpty((string)d["okunduTarihi"]));
            WriteJson(resp, new { basarili = true, okunmayan = okunmamis, toplam = duyurular.Count, duyurular = duyurular });
        }

        /// <summary>
        /// Marks one announcement as completed, with an optional visit note, or simply as read.
        /// Both updates are limited to announcements addressed to everyone or to the caller.
        /// </summary>
        private static async Task HandleSahaDuyuruIslemAsync(
            HttpListenerRequest req,
            HttpListenerResponse resp,
            SqlConnection conn,
            AuthUserInfo authUser)
        {
            var json = await ReadBodyElementAsync(req);
            int id = GetInt(json, "duyuruId");
            string islem = GetStr(json, "islem");
            // The note is read through GetStr with the keys not and ziyaretNotu and then trimmed;
            // a missing note becomes an empty string.
            string not = (GetStr(json, "not", "ziyaretNotu") ?? "").Trim();

            if (id <= 0)
            {
                WriteJson(resp, new { basarili = false, hata = "Geçersiz duyuru ID." }, 400);
                return;
            }

            // "Tamamla" is matched case-insensitively. Any other value, including a missing islem,
            // takes the mark-as-read path.
            if (string.Equals(islem, "Tamamla", StringComparison.OrdinalIgnoreCase))
            {
                // COALESCE keeps the first read time, so completing an item that was already read
                // does not move its OkunduTarihi. The HedefKullaniciID condition stops a user from
                // changing an announcement aimed at someone else; in that case zero rows change
                // and success is still reported.
                using var cmd = new SqlCommand(@"
                    UPDATE MobilSahaDuyurulari
                    SET TamamlandiMi = 1,
                        OkunduTarihi = COALESCE(OkunduTarihi, @now),
                        ZiyaretNotu = @not
                    WHERE DuyuruID = @id AND (HedefKullaniciID = 0 OR HedefKullaniciID = @uid);", conn);
                cmd.Parameters.AddWithValue("@now", DateTime.Now);
                // A blank note is stored as NULL and replaces any earlier note.
                cmd.Parameters.AddWithValue("@not", string.IsNullOrWhiteSpace(not) ? DBNull.Value : (object)not);
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@uid", authUser.KullaniciID);
                await cmd.ExecuteNonQueryAsync();
                WriteJson(resp, new { basarili = true, mesaj = "Görev tamamlandı olarak işaretlendi." });
            }
            else
            {
                // Only fills OkunduTarihi if it is still NULL, so repeated calls leave the first
                // read time in place.
                using var cmd = new SqlCommand(@"
                UPDATE MobilSahaDuyurulari
                SET OkunduTarihi = COALESCE(OkunduTarihi, @now)
                WHERE DuyuruID = @id AND (HedefKullaniciID = 0 OR HedefKullaniciID = @uid);", conn);
                cmd.Parameters.AddWithValue("@now", DateTime.Now);
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@uid", authUser.KullaniciID);
                await cmd.ExecuteNonQueryAsync();
                WriteJson(resp, new { basarili = true, mesaj = "Okundu olarak işaretlendi." });
            }
        }
    }
}

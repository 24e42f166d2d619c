/*
 * HTTP handlers for the mobile field app: each one reads its input from the query string, the path
 * or a JSON body, and runs parameterized SQL on the connection it is given through the shared
 * Tablo, Skaler and Calistir helpers. Each writes its result with WriteJson, or sends Hata with a
 * status code. Every success reply carries ok = true, and list replies add totalItems and items.
 * Account balances use the same Borç-minus-the-rest subquery in the account list and in the single
 * card.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using static LORBETOR._4.MobilApiExtSunucusu;

namespace LORBETOR._4
{
    /// <summary>Lists the field app picks from (accounts, products, depots, parameters), barcode lookup and account cards.</summary>
    public static partial class MobilTeklifSunucusu
    {
        // ════════════════════════════════════════════════════════════════════
        // LİSTELER
        // ════════════════════════════════════════════════════════════════════

        /// <summary>
        /// Accounts with their balance (Borç minus the rest, as the account screens add it up), the cash account
        /// left out. ?q= searches name, code and phones; /api/cari/liste also takes ?pasif=1 for inactive ones.
        /// </summary>
        private static void HandleCariListe(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn, bool pasifSecilebilir)
        {
            // The "ara" key is a fallback for "q". After trimming, an empty value turns the filter
            // off, because the SQL tests @q = N'' before any LIKE.
            string q = (req.QueryString["q"] ?? req.QueryString["ara"] ?? "").Trim();
            // Inactive accounts are shown only when the route allows it (pasifSecilebilir) and
            // pasif is "1" or "true" in any case. Any other value lists only active accounts.
            bool pasifDahil = pasifSecilebilir && (req.QueryString["pasif"] == "1" || string.Equals(req.QueryString["pasif"], "true", StringComparison.OrdinalIgnoreCase));
            // Bakiye adds Borç rows and subtracts every other IslemTipi: Borç 500 and Alacak 200
            // gives 300, and an account with no movements gets 0 from ISNULL. Telefon falls back
            // to Gsm when it is blank. Kasa accounts are excluded even when inactive ones are
            // included. The search wraps q in % on name, code and both phones.
            DataTable dt = Tablo(conn, @"
                SELECT c.CariID, ISNULL(c.CariKodu, N'') AS CariKodu, c.AdSoyad, ISNULL(c.CariTipi, N'Müşteri') AS CariTipi,
                       COALESCE(NULLIF(LTRIM(RTRIM(c.Telefon)), N''), NULLIF(LTRIM(RTRIM(c.Gsm)), N''), N'') AS Telefon,
                       ISNULL(c.Il, N'') AS Il, ISNULL(c.Ilce, N'') AS Ilce, ISNULL(c.Adres, N'') AS Adres,
                       ISNULL(c.BorcLimiti, 0) AS BorcLimiti, ISNULL(c.KirmiziListe, 0) AS KirmiziListe, c.AktifMi,
                       ISNULL((SELECT SUM(CASE WHEN ch.IslemTipi = N'Borç' THEN ch.Tutar ELSE -ch.Tutar END) FROM CariHareketler ch WHERE ch.CariID = c.CariID), 0) AS Bakiye
                FROM Cariler c
                WHERE (@pasif = 1 OR c.AktifMi = 1) AND ISNULL(c.CariTipi, N'') <> N'Kasa'
                  AND (@q = N'' OR c.AdSoyad LIKE @ara OR c.CariKodu LIKE @ara OR c.Telefon LIKE @ara OR c.Gsm LIKE @ara)
                ORDER BY c.AdSoyad",
                ("@pasif", pasifDahil ? 1 : 0), ("@q", q), ("@ara", "%" + q + "%"));

            // Each row is projected to camelCase JSON. Flag columns become booleans by a non-zero
            // test, so NULL-safe ISNULL defaults feed false.
            var items = dt.Rows.Cast<DataRow>().Select(r => new
            {
                cariId = Tam(r["CariID"]),
                cariKodu = Metin(r["CariKodu"]),
                adSoyad = Metin(r["AdSoyad"]),
                cariTipi = Metin(r["CariTipi"]),
                telefon = Metin(r["Telefon"]),
                il = Metin(r["Il"]),
                ilce = Metin(r["Ilce"]),
                adres = Metin(r["Adres"]),
                borcLimiti = Ondalik(r["BorcLimiti"]),
                kirmiziListe = Tam(r["KirmiziListe"]) != 0,
                aktif = Tam(r["AktifMi"]) != 0,
                bakiye = Ondalik(r["Bakiye"])
            }).ToList();
            // No paging is applied: totalItems is simply the number of rows returned.
            WriteJson(resp, new { ok = true, totalItems = items.Count, items });
        }

        /// <summary>
        /// Active sellable cards (variant main cards hold no stock and are left out) with their barcodes and the
        /// stock on hand, in ?depoId= or in all depots.
        /// </summary>
        private static void HandleUrunler(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            string q = (req.QueryString["q"] ?? req.QueryString["ara"] ?? "").Trim();
            // A missing or non-numeric depoId becomes 0, and the query reads @did <= 0 as all
            // depots.
            int depoId = int.TryParse(req.QueryString["depoId"], out int d) ? d : 0;
            // StokMiktari adds movements whose HareketYonu equals StokDepoServisi.Giris and
            // subtracts those equal to Cikis; others count as 0. For example, 10 in and 3 out
            // gives 7. Cards closed to sale are still listed, with satisaKapali set, so the app
            // can show but block them.
            DataTable dt = Tablo(conn, @"
                SELECT s.StokID, ISNULL(s.StokKodu, N'') AS StokKodu, ISNULL(s.Barkod, N'') AS Barkod, s.StokAdi,
                       ISNULL(NULLIF(s.Birim, N''), N'Adet') AS Birim, s.SatisFiyati, s.KdvOrani, ISNULL(s.Kategori, N'') AS Kategori,
                       ISNULL(s.Marka, N'') AS Marka, s.SatisaKapali,
                       ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = @giris THEN sh.Miktar WHEN sh.HareketYonu = @cikis THEN -sh.Miktar ELSE 0 END)
                               FROM StokHareketleri sh WHERE sh.StokID = s.StokID AND (@did <= 0 OR sh.DepoID = @did)), 0) AS StokMiktari
                FROM Stoklar s
                WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                  AND (@q = N'' OR s.StokAdi LIKE @ara OR s.StokKodu LIKE @ara OR s.Barkod LIKE @ara)
                ORDER BY s.StokAdi",
                ("@giris", StokDepoServisi.Giris), ("@cikis", StokDepoServisi.Cikis), ("@did", depoId), ("@q", q), ("@ara", "%" + q + "%"));

            // All barcodes are fetched in one query and grouped by StokID, not queried per
            // product. The default barcode comes first, then BarkodID order. A Carpan of zero or
            // less is reported as 1.
            var barkodlar = Tablo(conn, "SELECT StokID, Barkod, Birim, Carpan, OzelSatisFiyati FROM StokBarkodlari ORDER BY VarsayilanMi DESC, BarkodID")
                .Rows.Cast<DataRow>().ToLookup(r => Tam(r["StokID"]), r => new
                {
                    barkod = Metin(r["Barkod"]),
                    birim = Metin(r["Birim"]),
                    carpan = Ondalik(r["Carpan"]) > 0 ? Ondalik(r["Carpan"]) : 1m,
                    ozelFiyat = Ondalik(r["OzelSatisFiyati"])
                });

            // Indexing the lookup with a StokID that has no barcode rows yields an empty sequence,
            // so such products get an empty barkodlar array.
            var items = dt.Rows.Cast<DataRow>().Select(r => new
            {
                stokId = Tam(r["StokID"]),
                stokKodu = Metin(r["StokKodu"]),
                barkod = Metin(r["Barkod"]),
                stokAdi = Metin(r["StokAdi"]),
                birim = Metin(r["Birim"]),
                satisFiyati = Ondalik(r["SatisFiyati"]),
                kdvOrani = Ondalik(r["KdvOrani"]),
                kategori = Metin(r["Kategori"]),
                marka = Metin(r["Marka"]),
                satisaKapali = Tam(r["SatisaKapali"]) != 0,
                stokMiktari = Ondalik(r["StokMiktari"]),
                barkodlar = barkodlar[Tam(r["StokID"])].ToList()
            }).ToList();
            WriteJson(resp, new { ok = true, totalItems = items.Count, items });
        }

        /// <summary>The field options saved on the desktop's "Saha & Yazıcı Parametreleri" screen, read fresh from its file.</summary>
        private static void HandleParametreler(HttpListenerResponse resp)
        {
            // Only these three parameters are exposed to the app.
            var p = SistemParametreleri.Yukle();
            WriteJson(resp, new
            {
                ok = true,
                sahaSabitFiyatKullan = p.SahaSabitFiyatKullan,
                mobilSiparisOtomatikYazdir = p.MobilSiparisOtomatikYazdir,
                mobildeYazdirmaSorulsunMu = p.MobildeYazdirmaSorulsunMu
            });
        }

        /// <summary>
        /// Lists depots with the default depot flagged: the default id is read once and compared
        /// against each row's DepoID.
        /// </summary>
        private static void HandleDepoListe(HttpListenerResponse resp, SqlConnection conn)
        {
            int varsayilan = StokDepoServisi.VarsayilanDepoIdGetir(conn);
            var items = StokDepoServisi.DepoListesiGetir(true, conn).Rows.Cast<DataRow>().Select(r => new
            {
                depoId = Tam(r["DepoID"]),
                depoKodu = Metin(r["DepoKodu"]),
                depoAdi = Metin(r["DepoAdi"]),
                varsayilan = Tam(r["DepoID"]) == varsayilan
            }).ToList();
            WriteJson(resp, new { ok = true, varsayilanDepoId = varsayilan, items });
        }

        // ════════════════════════════════════════════════════════════════════
        // BARKOD / FİYAT SORGULAMA
        // ════════════════════════════════════════════════════════════════════

        /// <summary>
        /// One scanned barcode or typed stock code, resolved by StokDepoServisi.BarkodVeyaKodCozumle, with the
        /// stock on hand (?depoId= or all depots). With ?cariId= and the fixed-price parameter off, the price is
        /// that account's last price for the product (the field pricing rule), else the card's.
        /// </summary>
        private static void HandleBarkodAra(string path, HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // First throws when no prefix matches, so this handler must only be routed paths that
            // start with one of these three aliases.
            string onEk = new[] { "/api/barkod/ara", "/api/stok/barkod-ara", "/api/stok/fiyat-sorgula" }.First(x => Yol(path, x));
            // The code comes from the path after the matched prefix, or from the barkod, kod or q
            // query keys, through YolVeyaSorgu.
            string kod = YolVeyaSorgu(path, onEk, req, "barkod", "kod", "q");
            if (kod.Length == 0)
            {
                Hata(resp, "Barkod veya stok kodu zorunludur.", 400);
                return;
            }

            var s = StokDepoServisi.BarkodVeyaKodCozumle(kod, conn);
            // A miss returns 404 with bulundu = false, and the same text in both message and
            // error, so the client can tell "not found" apart from a bad request.
            if (!s.Bulundu)
            {
                string m = $"'{kod}' barkodlu / kodlu stok bulunamadı.";
                WriteJson(resp, new { ok = false, bulundu = false, message = m, error = m }, 404);
                return;
            }

            int depoId = int.TryParse(req.QueryString["depoId"], out int d) ? d : 0;
            int cariId = int.TryParse(req.QueryString["cariId"], out int c) ? c : 0;
            // The card's effective unit price is the default. It switches to the account's last
            // movement price only when cariId > 0, fixed pricing is off and a last price exists.
            // For example, a card price of 100 and a last sale at 95 give fiyat 95 and
            // fiyatKaynagi "SonHareket". Parameters are loaded only when cariId > 0, because &&
            // short-circuits. The last-price lookup is keyed by StokAdi, and its VAT output is
            // discarded.
            decimal fiyat = s.EfektifBirimSatisFiyati;
            string fiyatKaynagi = "StokKarti";
            if (cariId > 0 && !SistemParametreleri.Yukle().SahaSabitFiyatKullan
                && StokDepoServisi.SonHareketFiyatiVeKdvGetir(s.StokAdi, cariId, false, out decimal sonFiyat, out _, conn))
            {
                fiyat = sonFiyat;
                fiyatKaynagi = "SonHareket";
            }

            WriteJson(resp, new
            {
                ok = true,
                bulundu = true,
                stokId = s.StokID,
                stokKodu = s.StokKodu,
                stokAdi = s.StokAdi,
                barkod = s.OkutulanBarkod,
                anaBarkod = s.AnaBarkod,
                birim = s.AnaBirim,
                carpan = s.Carpan,
                satisFiyati = s.BirimSatisFiyati,
                ozelPaketFiyati = s.OzelPaketFiyati,
                efektifFiyat = s.EfektifBirimSatisFiyati,
                fiyat,
                fiyatKaynagi,
                kdvOrani = s.KdvOrani,
                kategori = s.Kategori,
                marka = s.Marka,
                rafKodu = s.RafKodu,
                varyant = s.VaryantOzet,
                satisaKapali = s.SatisaKapali,
                stokMiktari = StokDepoServisi.StokBakiyeGetir(s.StokID, depoId > 0 ? depoId : (int?)null, conn)
            });
        }

        // ════════════════════════════════════════════════════════════════════
        // CARİ KART
        // ════════════════════════════════════════════════════════════════════

        private static void HandleCariGetir(string path, HttpListenerResponse resp, SqlConnection conn)
        {
            // There is no AktifMi or CariTipi filter here, so inactive and Kasa accounts can be
            // fetched by id.
            DataTable dt = Tablo(conn, @"
                SELECT c.CariID, c.CariKodu, c.AdSoyad, ISNULL(c.CariTipi, N'Müşteri') AS CariTipi, c.Yetkili, c.VergiDairesi, c.VergiNo,
                       c.Telefon, c.Gsm, c.Fax, c.Eposta, c.WebSite, c.Il, c.Ilce, c.Adres, ISNULL(c.BorcLimiti, 0) AS BorcLimiti,
                       c.AktifMi, ISNULL(c.KirmiziListe, 0) AS KirmiziListe,
                       ISNULL((SELECT SUM(CASE WHEN ch.IslemTipi = N'Borç' THEN ch.Tutar ELSE -ch.Tutar END) FROM CariHareketler ch WHERE ch.CariID = c.CariID), 0) AS Bakiye
                FROM Cariler c WHERE c.CariID = @id", ("@id", YolId(path, "/api/cari/getir/")));
            // An id with no matching row answers 404.
            if (dt.Rows.Count == 0)
            {
                Hata(resp, "Cari bulunamadı.", 404);
                return;
            }
            DataRow r = dt.Rows[0];
            WriteJson(resp, new
            {
                ok = true,
                cariId = Tam(r["CariID"]),
                cariKodu = Metin(r["CariKodu"]),
                adSoyad = Metin(r["AdSoyad"]),
                cariTipi = Metin(r["CariTipi"]),
                yetkili = Metin(r["Yetkili"]),
                vergiDairesi = Metin(r["VergiDairesi"]),
                vergiNo = Metin(r["VergiNo"]),
                telefon = Metin(r["Telefon"]),
                gsm = Metin(r["Gsm"]),
                fax = Metin(r["Fax"]),
                eposta = Metin(r["Eposta"]),
                webSite = Metin(r["WebSite"]),
                il = Metin(r["Il"]),
                ilce = Metin(r["Ilce"]),
                adres = Metin(r["Adres"]),
                borcLimiti = Ondalik(r["BorcLimiti"]),
                aktif = Tam(r["AktifMi"]) != 0,
                kirmiziListe = Tam(r["KirmiziListe"]) != 0,
                bakiye = Ondalik(r["Bakiye"])
            });
        }

        /// <summary>
        /// A new account card with frmCariEkleDuzenle's checks: the title is required, the code must be unique
        /// and an empty code gets the next M/T code (M for customers, T for suppliers, six digits).
        /// </summary>
        private static async Task HandleCariEkleAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // The title may arrive under adSoyad, unvan or cariAdi.
            JsonElement root = await ReadBodyElementAsync(req);
            string ad = GetStr(root, "adSoyad", "unvan", "cariAdi");
            if (string.IsNullOrWhiteSpace(ad))
            {
                Hata(resp, "Lütfen 'Ünvan / Ad Soyad' alanını boş bırakmayınız!", 400);
                return;
            }
            // Only "Tedarikçi" (any case) makes a supplier; any other value, including an empty
            // one, becomes "Müşteri". The type also picks the letter of a generated code.
            string tip = string.Equals(GetStr(root, "cariTipi"), "Tedarikçi", StringComparison.OrdinalIgnoreCase) ? "Tedarikçi" : "Müşteri";
            // Supplied codes are uppercased before the uniqueness check, so "m000005" and
            // "M000005" count as the same code.
            string kod = GetStr(root, "cariKodu").ToUpperInvariant();
            if (kod.Length == 0) kod = YeniCariKodu(conn, tip);
            // The uniqueness check also runs on generated codes and rejects them the same way.
            if (Tam(Skaler(conn, "SELECT COUNT(*) FROM Cariler WHERE CariKodu = @kod", ("@kod", kod))) > 0)
            {
                Hata(resp, "'" + kod + "' cari kodu başka bir caride zaten kullanılıyor. Lütfen farklı bir kod giriniz.", 400);
                return;
            }

            // OUTPUT INSERTED.CariID returns the new id from the INSERT itself. The card is always
            // created active. Fax, WebSite and KirmiziListe are not set here.
            int cariId = Tam(Skaler(conn, @"
                INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, Yetkili, VergiDairesi, VergiNo, Telefon, Gsm, Eposta, Il, Ilce, Adres, BorcLimiti, AktifMi)
                OUTPUT INSERTED.CariID
                VALUES (@kod, @ad, @tip, @yetkili, @vd, @vn, @tel, @gsm, @eposta, @il, @ilce, @adres, @limit, 1)",
                ("@kod", kod), ("@ad", ad), ("@tip", tip), ("@yetkili", GetStr(root, "yetkili")), ("@vd", GetStr(root, "vergiDairesi")),
                ("@vn", GetStr(root, "vergiNo")), ("@tel", GetStr(root, "telefon")), ("@gsm", GetStr(root, "gsm")), ("@eposta", GetStr(root, "eposta")),
                ("@il", GetStr(root, "il")), ("@ilce", GetStr(root, "ilce")), ("@adres", GetStr(root, "adres")), ("@limit", GetDec(root, "borcLimiti"))));
            WriteJson(resp, new { ok = true, cariId, cariKodu = kod, message = "Cari kaydedildi." });
        }

        /// <summary>frmCariEkleDuzenle's code rule: one above the highest numeric code of the letter (M000041 gives M000042).</summary>
        private static string YeniCariKodu(SqlConnection conn, string tip)
        {
            string harf = tip == "Tedarikçi" ? "T" : "M";
            int sira = 1;
            // Every code starting with the letter is scanned, because the highest number is
            // computed in C# rather than by SQL ordering.
            foreach (DataRow r in Tablo(conn, "SELECT CariKodu FROM Cariler WHERE CariKodu LIKE @harf", ("@harf", harf + "%")).Rows)
            {
                string k = Metin(r[0]).Trim();
                // Codes whose tail after the first character is not an integer are skipped. For
                // example, M000041, M7 and MX1 give sira 42. With no numeric codes, sira stays 1
                // and the result is M000001.
                if (k.Length > 1 && int.TryParse(k.Substring(1), out int n) && n >= sira) sira = n + 1;
            }
            // D6 pads to six digits. Numbers above 999999 simply come out longer.
            return harf + sira.ToString("D6");
        }

        /// <summary>Deactivation only sets AktifMi to 0, as the account screen's "Pasif Yap" does. Id from the path or cariId.</summary>
        private static async Task HandleCariPasifYapAsync(string path, HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            int cariId = await CariIdAsync(path, "/api/cari/pasif-yap", req);
            if (cariId <= 0) { Hata(resp, "Geçersiz cari.", 400); return; }
            // Calistir's result is used as the affected-row count: 0 means no such id and gives
            // 404. An account that is already inactive still counts as one row and gets ok.
            if (Calistir(conn, null, "UPDATE Cariler SET AktifMi = 0 WHERE CariID = @cid", ("@cid", cariId)) == 0) { Hata(resp, "Cari bulunamadı.", 404); return; }
            WriteJson(resp, new { ok = true, cariId, message = "Cari kart pasife alındı." });
        }

        /// <summary>As the account screen's "Sil": an account with any movement is refused and pointed to deactivation.</summary>
        private static async Task HandleCariSilAsync(string path, HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            int cariId = await CariIdAsync(path, "/api/cari/sil", req);
            if (cariId <= 0) { Hata(resp, "Geçersiz cari.", 400); return; }
            // Any single CariHareketler row blocks deletion, and the message points the user to
            // making the account inactive instead.
            if (Tam(Skaler(conn, "SELECT COUNT(1) FROM CariHareketler WHERE CariID = @cid", ("@cid", cariId))) > 0)
            {
                Hata(resp, "Bu cariye ait hareket kaydı bulunduğu için silinemez!\nÖnce hareketlerini temizleyiniz veya cariyi Pasife alınız.", 400);
                return;
            }
            // A zero row count on delete means the id vanished or never existed, and the reply is
            // 404.
            if (Calistir(conn, null, "DELETE FROM Cariler WHERE CariID = @cid", ("@cid", cariId)) == 0) { Hata(resp, "Cari bulunamadı.", 404); return; }
            WriteJson(resp, new { ok = true, cariId, message = "Cari kart silindi." });
        }

        /// <summary>
        /// The path segment after uc + "/" is tried first. The body is read, and its cariId or id
        /// key used, only when the path gives no positive id. A result of 0 or less is rejected by
        /// the callers as invalid.
        /// </summary>
        private static async Task<int> CariIdAsync(string path, string uc, HttpListenerRequest req)
        {
            int id = YolId(path, uc + "/");
            return id > 0 ? id : GetInt(await ReadBodyElementAsync(req), "cariId", "id");
        }
    }
}

/*
 * Routes the mobile field API: each request first goes to MobilApiExtSunucusu.TryHandleAsync and,
 * if that does not take it, to a handler chosen here by path and, for writes, by POST. Handlers
 * read the JSON body or query string, run SQL through the Tablo, Skaler and Calistir helpers on
 * the connection passed in, and answer with WriteJson, errors going out through Hata as ok=false
 * with a status code. Orders and external quotes are handed to SahaSiparisYonetimi and deliveries
 * to TeslimatYonetimi, while the quote detail, open loading orders and delivered lists are read
 * straight from their tables. The acting user is taken from the request token through
 * TryCheckRequestPermission.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using static LORBETOR._4.MobilApiExtSunucusu;

namespace LORBETOR._4
{
    /// <summary>
    /// Mobil saha sunucusunun uçları. HandleRequestAsync önce MobilApiExtSunucusu.TryHandleAsync'i çağırır:
    /// giriş, token ve uç yetkisi (GetRequiredEndpointPermissions) orada doğrulanır; onun almadığı yollar burada
    /// işlenir. Hiçbir uç almazsa false döner.
    ///   GET  /api/teklif/musteriler, /api/teklif/urunler, /api/teklif/parametreler, /api/depo/liste
    ///   POST /api/teklif/olustur            — saha siparişi veya harici teklif (SahaTeklifleri, "Bekliyor")
    ///   GET  /api/teklif/detay/{teklifId}   — teklif, kalemleri ve yükleme/teslim durumu
    ///   GET  /api/teklif/yukleme-bekleyenler, POST /api/teklif/teslim-et, GET /api/teklif/teslim-edilenler
    ///   GET  /api/barkod/ara, /api/stok/barkod-ara, /api/stok/fiyat-sorgula   (?barkod= veya /{kod})
    ///   GET  /api/cari/liste, /api/cari/getir/{id}; POST /api/cari/ekle, /api/cari/pasif-yap, /api/cari/sil
    ///   POST /api/mobilsayim/kaydet, GET /api/mobilsayim/liste
    ///   GET  /api/depotransfer/stok-bakiye (?stokId= / ?barkod= veya /{stokId}), POST /api/depotransfer/kaydet
    /// </summary>
    public static partial class MobilTeklifSunucusu
    {
        /// <summary>
        /// Serializes JSON stored in the database, such as a count's KalemlerJson; property names
        /// are camel-cased, so StokID is written as stokID.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOpts = new() { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };
        /// <summary>
        /// Turkish culture, the second try when Tarih parses a query date.
        /// </summary>
        private static readonly CultureInfo _tr = new CultureInfo("tr-TR");

        public static async Task<bool> HandleRequestAsync(string path, HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // The extension server gets the first chance; a true from it ends routing here.
            if (await MobilApiExtSunucusu.TryHandleAsync(path, req, resp, conn)) return true;
            // Only the write routes test the method; paths without a post test are answered for
            // any method.
            bool post = req.HttpMethod == "POST";

            // Exact paths compare case-sensitively, while the prefix and Yol routes ignore case.
            // This route and /api/cari/liste share one handler and differ only in the last flag.
            if (path == "/api/teklif/musteriler") { HandleCariListe(req, resp, conn, false); return true; }
            if (path == "/api/teklif/urunler") { HandleUrunler(req, resp, conn); return true; }
            if (path == "/api/teklif/parametreler") { HandleParametreler(resp); return true; }
            if (path == "/api/depo/liste") { HandleDepoListe(resp, conn); return true; }
            if (path == "/api/teklif/olustur" && post) { await HandleTeklifOlusturAsync(req, resp, conn); return true; }
            // The id after the prefix is parsed inside the handler, where a non-numeric id ends in
            // 404.
            if (path.StartsWith("/api/teklif/detay/", StringComparison.OrdinalIgnoreCase)) { HandleTeklifDetay(path, resp, conn); return true; }
            if (path == "/api/teklif/yukleme-bekleyenler") { HandleYuklemeBekleyenler(resp, conn); return true; }
            if (path == "/api/teklif/teslim-et" && post) { await HandleTeslimEtAsync(req, resp, conn); return true; }
            if (path == "/api/teklif/teslim-edilenler") { HandleTeslimEdilenler(req, resp, conn); return true; }

            // These three paths share one handler and also accept the code as a trailing segment.
            if (Yol(path, "/api/barkod/ara") || Yol(path, "/api/stok/barkod-ara") || Yol(path, "/api/stok/fiyat-sorgula")) { HandleBarkodAra(path, req, resp, conn); return true; }

            if (path == "/api/cari/liste") { HandleCariListe(req, resp, conn, true); return true; }
            if (path.StartsWith("/api/cari/getir/", StringComparison.OrdinalIgnoreCase)) { HandleCariGetir(path, resp, conn); return true; }
            if (path == "/api/cari/ekle" && post) { await HandleCariEkleAsync(req, resp, conn); return true; }
            if (Yol(path, "/api/cari/pasif-yap") && post) { await HandleCariPasifYapAsync(path, req, resp, conn); return true; }
            if (Yol(path, "/api/cari/sil") && post) { await HandleCariSilAsync(path, req, resp, conn); return true; }

            if (path == "/api/mobilsayim/kaydet" && post) { await HandleMobilSayimKaydetAsync(req, resp, conn); return true; }
            if (path == "/api/mobilsayim/liste") { HandleMobilSayimListe(req, resp, conn); return true; }
            if (Yol(path, "/api/depotransfer/stok-bakiye")) { HandleStokBakiye(path, req, resp, conn); return true; }
            if (path == "/api/depotransfer/kaydet" && post) { await HandleDepoTransferKaydetAsync(req, resp, conn); return true; }

            // False tells the caller that no route matched and the response is still untouched.
            return false;
        }

        // ════════════════════════════════════════════════════════════════════
        // SİPARİŞ / HARİCİ TEKLİF
        // ════════════════════════════════════════════════════════════════════

        /// <summary>
        /// Saves the order as belge-olustur does (SahaSiparisYonetimi.TeklifOlustur, "Bekliyor"), so that the
        /// desktop's pending and external quote screens approve it. It is an external quote when teklifTuru says
        /// so or the payment text names "Harici Teklif"; that needs mobil.hariciTeklifGonder, an order
        /// mobil.siparisGiris.
        /// </summary>
        private static async Task HandleTeklifOlusturAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            JsonElement root = await ReadBodyElementAsync(req);
            string musteriAdi = GetStr(root, "musteriAdi", "customerName", "cariAdi");
            int cariId = GetInt(root, "cariId");
            string odemeTuru = GetStr(root, "odemeTuru", "odemeSekli");
            string teklifTuru = GetStr(root, "teklifTuru");
            // Spaces are removed before the case-insensitive comparison, so "Harici Teklif" counts
            // as well as "HariciTeklif"; the payment text only needs to contain the phrase.
            bool harici = teklifTuru.Replace(" ", "").Equals("HariciTeklif", StringComparison.OrdinalIgnoreCase)
                          || odemeTuru.IndexOf("Harici Teklif", StringComparison.OrdinalIgnoreCase) >= 0;

            // The right checked depends on the kind, and a failed check ends with 403 before any
            // line is read.
            if (!MobilApiExtSunucusu.TryCheckRequestPermission(req, conn, harici ? "mobil.hariciTeklifGonder" : "mobil.siparisGiris", out string yetkiHata, out string kullanici, out _))
            {
                Hata(resp, yetkiHata, 403);
                return;
            }

            var kalemler = new List<SahaSiparisYonetimi.TeklifKalemDto>();
            foreach (JsonElement k in Dizi(root, "kalemler"))
            {
                string urunAdi = GetStr(k, "urunAdi", "stokAdi", "ad");
                // Lines without a name under any of the three keys are dropped; a missing or
                // non-positive quantity becomes 1.
                if (string.IsNullOrWhiteSpace(urunAdi)) continue;
                decimal miktar = GetDec(k, "miktar");
                int stokId = GetInt(k, "stokId"), depoId = GetInt(k, "depoId");
                kalemler.Add(new SahaSiparisYonetimi.TeklifKalemDto
                {
                    StokID = stokId > 0 ? stokId : (int?)null,
                    DepoID = depoId > 0 ? depoId : (int?)null,
                    Barkod = GetStr(k, "barkod"),
                    UrunAdi = urunAdi,
                    Birim = string.IsNullOrWhiteSpace(GetStr(k, "birim")) ? "Adet" : GetStr(k, "birim"),
                    Miktar = miktar > 0 ? miktar : 1,
                    BirimFiyat = GetDec(k, "birimFiyat", "fiyat"),
                    IskontoOrani = GetDec(k, "iskontoOrani"),
                    KdvOrani = GetDec(k, "kdvOrani", "kdv")
                });
            }

            // A customer is needed either as a positive cariId or as a name, together with at
            // least one named line.
            if ((cariId <= 0 && string.IsNullOrWhiteSpace(musteriAdi)) || kalemler.Count == 0)
            {
                Hata(resp, "Cari adı ve en az 1 ürün kalemi zorunludur.", 400);
                return;
            }

            // "Nakit - Alınan: 150" carries the payment taken in the field, as belge-olustur reads it.
            string odemeSekli = odemeTuru;
            decimal alinan = 0m;
            // For "Nakit - Alınan: 150" the regex gives odemeSekli "Nakit" and alinan 150, and
            // Ondalik turns "1.250,50" into 1250.50. Text that does not match is kept whole as the
            // payment form, with 0 taken.
            var mAl = System.Text.RegularExpressions.Regex.Match(odemeTuru, @"^(.*?)\s*-\s*Al[ıiİI]nan\s*:\s*([\d.,]+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (mAl.Success)
            {
                odemeSekli = mAl.Groups[1].Value.Trim();
                alinan = Ondalik(mAl.Groups[2].Value);
            }
            string aciklama = GetStr(root, "aciklama");
            // The full payment text, taken amount included, is appended in brackets to the
            // description.
            if (!string.IsNullOrWhiteSpace(odemeTuru)) aciklama = (aciklama + " [" + odemeTuru + "]").Trim();
            // A creator name in the body wins over the token user.
            string olusturan = GetStr(root, "kullaniciAdi", "olusturan");
            int depo = GetInt(root, "depoId");

            var sonuc = SahaSiparisYonetimi.TeklifOlustur(new SahaSiparisYonetimi.TeklifOlusturRequest
            {
                TeklifTuru = harici ? "HariciTeklif" : "BekleyenTeklif",
                BelgeTipi = "Bekleyen Teklif",
                CariID = cariId > 0 ? cariId : (int?)null,
                MusteriAdi = musteriAdi,
                DepoID = depo > 0 ? depo : (int?)null,
                Olusturan = string.IsNullOrWhiteSpace(olusturan) ? kullanici : olusturan,
                OdemeSekli = odemeSekli,
                AlinanOdeme = alinan,
                Aciklama = aciklama,
                BilgiCarisizHariciMi = harici,
                Kalemler = kalemler
            }, conn, null);

            // External quotes are always printed and orders only when yazdir is set; any print
            // error is swallowed, so the saved record and the success reply stand.
            if (harici || GetBool(root, "yazdir"))
            {
                try
                {
                    var sp = SistemParametreleri.Yukle();
                    RaporYardimcisi.SahaTeklifSessizYazdir(sonuc.OlusanTeklifID, sp.YazdirmaSablonAdi, sp.SecilenYaziciAdi, sp.KopyaSayisi);
                }
                catch { }
            }

            string mesaj = (harici ? "Harici teklif kaydedildi" : "Sipariş ofise gönderildi") + $" ({sonuc.TeklifNo}).";
            // teklifTuru in the reply is the same value passed to TeklifOlustur.
            WriteJson(resp, new { ok = true, teklifId = sonuc.OlusanTeklifID, teklifNo = sonuc.TeklifNo, teklifTuru = harici ? "HariciTeklif" : "BekleyenTeklif", message = mesaj });
        }

        /// <summary>The quote with its lines and, once approved to loading, its loading lines (planned / delivered / left).</summary>
        private static void HandleTeklifDetay(string path, HttpListenerResponse resp, SqlConnection conn)
        {
            // A missing or non-numeric id becomes 0, which matches no row and ends in 404.
            int teklifId = YolId(path, "/api/teklif/detay/");
            // The customer name comes from Cariler when linked, else from MobilCariAdi stored on
            // the quote.
            DataTable dtB = Tablo(conn, @"
                SELECT st.TeklifID, st.TeklifNo, st.TeklifTuru, ISNULL(st.BelgeTipi, N'Bekleyen Teklif') AS BelgeTipi, st.Tarih, st.Durum,
                       ISNULL(st.CariID, 0) AS CariID, COALESCE(c.AdSoyad, st.MobilCariAdi, N'') AS CariAdi, ISNULL(st.DepoID, 0) AS DepoID,
                       st.AraToplam, st.ToplamKdv, st.GenelToplam, ISNULL(st.OdemeSekli, N'') AS OdemeSekli, st.AlinanOdeme,
                       ISNULL(st.Olusturan, N'') AS Olusturan, ISNULL(st.Aciklama, N'') AS Aciklama
                FROM dbo.SahaTeklifleri st LEFT JOIN Cariler c ON st.CariID = c.CariID
                WHERE st.TeklifID = @id", ("@id", teklifId));
            if (dtB.Rows.Count == 0)
            {
                Hata(resp, "Kayıt bulunamadı.", 404);
                return;
            }
            DataRow b = dtB.Rows[0];

            var kalemler = Tablo(conn, @"
                SELECT TeklifKalemID, ISNULL(StokID, 0) AS StokID, ISNULL(Barkod, N'') AS Barkod, UrunAdi, ISNULL(Birim, N'Adet') AS Birim,
                       Miktar, BirimFiyat, IskontoOrani, KdvOrani, ToplamTutar
                FROM dbo.SahaTeklifKalemleri WHERE TeklifID = @id ORDER BY TeklifKalemID", ("@id", teklifId)).Rows.Cast<DataRow>()
                .Select(r => new
                {
                    teklifKalemId = Tam(r["TeklifKalemID"]),
                    stokId = Tam(r["StokID"]),
                    barkod = Metin(r["Barkod"]),
                    urunAdi = Metin(r["UrunAdi"]),
                    birim = Metin(r["Birim"]),
                    miktar = Ondalik(r["Miktar"]),
                    birimFiyat = Ondalik(r["BirimFiyat"]),
                    iskontoOrani = Ondalik(r["IskontoOrani"]),
                    kdvOrani = Ondalik(r["KdvOrani"]),
                    toplamTutar = Ondalik(r["ToplamTutar"])
                }).ToList();

            // Loading lines come from orders whose source is this quote, cancelled lines left out;
            // while no such order exists the list is empty.
            var yukleme = Tablo(conn, @"
                SELECT k.EmirKalemID, k.EmirID, e.EmirNo, e.Durum AS EmirDurum, k.UrunAdi, ISNULL(k.Birim, N'Adet') AS Birim,
                       k.PlanlananMiktar, k.TeslimEdilenMiktar, k.KalanMiktar, k.BirimFiyat, k.Durum
                FROM dbo.YuklemeEmriKalemleri k INNER JOIN dbo.YuklemeEmirleri e ON k.EmirID = e.EmirID
                WHERE e.KaynakTeklifID = @id AND k.Durum <> N'Iptal'
                ORDER BY k.EmirID, k.EmirKalemID", ("@id", teklifId)).Rows.Cast<DataRow>()
                .Select(r => new
                {
                    emirId = Tam(r["EmirID"]),
                    emirKalemId = Tam(r["EmirKalemID"]),
                    emirNo = Metin(r["EmirNo"]),
                    emirDurum = Metin(r["EmirDurum"]),
                    urunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(Metin(r["UrunAdi"])),
                    birim = Metin(r["Birim"]),
                    planlananMiktar = Ondalik(r["PlanlananMiktar"]),
                    teslimEdilenMiktar = Ondalik(r["TeslimEdilenMiktar"]),
                    kalanMiktar = Ondalik(r["KalanMiktar"]),
                    birimFiyat = Ondalik(r["BirimFiyat"]),
                    durum = Metin(r["Durum"])
                }).ToList();

            // The date goes out twice: sortable ISO-style and day.month.year for display.
            DateTime tarih = Convert.ToDateTime(b["Tarih"]);
            WriteJson(resp, new
            {
                ok = true,
                teklifId,
                teklifNo = Metin(b["TeklifNo"]),
                teklifTuru = Metin(b["TeklifTuru"]),
                belgeTipi = SahaSiparisYonetimi.NormalizeBelgeTipi(Metin(b["BelgeTipi"])),
                durum = Metin(b["Durum"]),
                cariId = Tam(b["CariID"]),
                cariAdi = Metin(b["CariAdi"]),
                depoId = Tam(b["DepoID"]),
                tarih = tarih.ToString("yyyy-MM-ddTHH:mm:ss"),
                tarihGoster = tarih.ToString("dd.MM.yyyy HH:mm"),
                araToplam = Ondalik(b["AraToplam"]),
                toplamKdv = Ondalik(b["ToplamKdv"]),
                genelToplam = Ondalik(b["GenelToplam"]),
                odemeSekli = Metin(b["OdemeSekli"]),
                alinanOdeme = Ondalik(b["AlinanOdeme"]),
                olusturan = Metin(b["Olusturan"]),
                aciklama = Metin(b["Aciklama"]),
                kalemler,
                yukleme
            });
        }

        // ════════════════════════════════════════════════════════════════════
        // YÜKLEME NOKTASI / TESLİMAT
        // ════════════════════════════════════════════════════════════════════

        /// <summary>Open loading orders (the Yükleme Noktası's order rows), one entry per order with its open lines.</summary>
        private static void HandleYuklemeBekleyenler(HttpListenerResponse resp, SqlConnection conn)
        {
            // One row per open line: the order must be waiting or partly delivered, and the line
            // neither cancelled nor without a remaining quantity.
            DataTable dt = Tablo(conn, @"
                SELECT ye.EmirID, ye.EmirNo, ISNULL(ye.KaynakTeklifID, 0) AS TeklifID, ISNULL(ye.CariID, 0) AS CariID,
                       ISNULL(c.AdSoyad, N'Bilinmeyen Cari') AS CariAdi, ye.Tarih, ye.Durum, ISNULL(ye.Aciklama, N'') AS Aciklama,
                       yek.EmirKalemID, ISNULL(yek.StokID, 0) AS StokID, yek.UrunAdi, ISNULL(yek.Birim, N'Adet') AS Birim,
                       yek.PlanlananMiktar, yek.TeslimEdilenMiktar, yek.KalanMiktar, yek.BirimFiyat
                FROM dbo.YuklemeEmirleri ye
                INNER JOIN dbo.YuklemeEmriKalemleri yek ON ye.EmirID = yek.EmirID
                LEFT JOIN Cariler c ON ye.CariID = c.CariID
                WHERE ye.Durum IN (N'Bekliyor', N'KismiTeslim') AND yek.Durum <> N'Iptal' AND yek.KalanMiktar > 0
                ORDER BY ye.Tarih DESC, ye.EmirID DESC, yek.EmirKalemID ASC");

            // Rows are grouped into one entry per order; GroupBy keeps the order of first
            // appearance, so the newest order stays first.
            var items = dt.Rows.Cast<DataRow>().GroupBy(r => Tam(r["EmirID"])).Select(g =>
            {
                DataRow h = g.First();
                // Header fields come from the group's first row; kalanTutar sums remaining
                // quantity times unit price, so lines of 3 × 10 and 1.5 × 4 give 36.
                return new
                {
                    emirId = g.Key,
                    emirNo = Metin(h["EmirNo"]),
                    teklifId = Tam(h["TeklifID"]),
                    cariId = Tam(h["CariID"]),
                    cariAdi = Metin(h["CariAdi"]),
                    tarih = Convert.ToDateTime(h["Tarih"]).ToString("dd.MM.yyyy HH:mm"),
                    durum = Metin(h["Durum"]),
                    aciklama = Metin(h["Aciklama"]),
                    kalanTutar = g.Sum(r => Ondalik(r["KalanMiktar"]) * Ondalik(r["BirimFiyat"])),
                    kalemler = g.Select(r => new
                    {
                        emirKalemId = Tam(r["EmirKalemID"]),
                        stokId = Tam(r["StokID"]),
                        urunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(Metin(r["UrunAdi"])),
                        birim = Metin(r["Birim"]),
                        planlananMiktar = Ondalik(r["PlanlananMiktar"]),
                        teslimEdilenMiktar = Ondalik(r["TeslimEdilenMiktar"]),
                        kalanMiktar = Ondalik(r["KalanMiktar"]),
                        birimFiyat = Ondalik(r["BirimFiyat"])
                    }).ToList()
                };
            }).ToList();

            WriteJson(resp, new { ok = true, totalItems = items.Count, items });
        }

        /// <summary>
        /// Delivers a loading order through TeslimatYonetimi.TeslimatYap as frmKismiTeslimat does: with no lines,
        /// every open line of emirId in full; with lines (emirKalemId, teslimMiktar), those quantities.
        /// </summary>
        private static async Task HandleTeslimEtAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            JsonElement root = await ReadBodyElementAsync(req);
            int emirId = GetInt(root, "emirId");
            // Every line is tagged with the body's emirId and stamped with the current time; a
            // line without emirKalemId gets 0.
            var kalemler = Dizi(root, "kalemler").Select(k => new TeslimatYonetimi.TeslimKalemModel
            {
                EmirID = emirId,
                EmirKalemID = GetInt(k, "emirKalemId"),
                TeslimMiktar = GetDec(k, "teslimMiktar", "miktar"),
                TeslimTarihi = DateTime.Now
            }).ToList();

            // A request needs either the order id or at least one line id.
            if (emirId <= 0 && !kalemler.Any(k => k.EmirKalemID > 0))
            {
                Hata(resp, "Teslim edilecek yükleme emri (emirId) zorunludur.", 400);
                return;
            }
            // When lines are sent, their positive quantities must add up to more than zero; lines
            // of -2 and 0 sum to 0 and are refused.
            if (kalemler.Count > 0 && kalemler.Sum(k => Math.Max(0, k.TeslimMiktar)) <= 0)
            {
                Hata(resp, "Teslim edilecek en az 1 ürün miktarı girilmelidir!", 400);
                return;
            }

            // Only the user name is used here; the permission result is ignored.
            MobilApiExtSunucusu.TryCheckRequestPermission(req, conn, "", out _, out string kullanici, out _);
            // The order key is "EMR_" plus the id, or empty when only line ids were sent; lines
            // with no positive quantity are left out, so an empty line list in the body passes an
            // empty list.
            if (!TeslimatYonetimi.TeslimatYap(emirId > 0 ? "EMR_" + emirId : "", kullanici, kalemler.Where(k => k.TeslimMiktar > 0).ToList(), out string hata))
            {
                Hata(resp, hata, 400);
                return;
            }

            // The remaining quantity over the order's non-cancelled lines picks the message;
            // without an emirId it is reported as 0.
            decimal kalan = emirId > 0 ? Ondalik(Skaler(conn, "SELECT ISNULL(SUM(KalanMiktar), 0) FROM dbo.YuklemeEmriKalemleri WHERE EmirID = @eid AND Durum <> N'Iptal'", ("@eid", emirId))) : 0m;
            WriteJson(resp, new { ok = true, emirId, kalanMiktar = kalan, message = kalan > 0 ? "Kısmi teslimat kaydedildi; kalanlar yükleme noktasında." : "Teslimat tamamlandı." });
        }

        /// <summary>Deliveries made on loading orders, one entry per delivery group (as the Teslim Edilenler list groups them).</summary>
        private static void HandleTeslimEdilenler(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // Parameters are added only for the date limits that were given.
            var prm = new List<(string, object)>();
            // Only movements with a group number and a positive quantity are listed; the customer
            // comes from the order, else from the movement itself.
            string sql = @"
                SELECT th.TeslimatGrupNo, th.Tarih, th.UrunAdi, th.TeslimMiktar, th.BirimFiyat, th.TeslimTutar, ISNULL(th.Kullanici, N'') AS Kullanici,
                       ye.EmirID, ye.EmirNo, ISNULL(ye.KaynakTeklifID, 0) AS TeklifID, ISNULL(c.AdSoyad, N'Müşteri') AS CariAdi
                FROM dbo.TeslimatHareketleri th
                INNER JOIN dbo.YuklemeEmriKalemleri yek ON th.EmirKalemID = yek.EmirKalemID
                INNER JOIN dbo.YuklemeEmirleri ye ON yek.EmirID = ye.EmirID
                LEFT JOIN Cariler c ON ISNULL(ye.CariID, th.CariID) = c.CariID
                WHERE th.TeslimatGrupNo IS NOT NULL AND th.TeslimatGrupNo <> N'' AND ISNULL(th.TeslimMiktar, 0) > 0";
            // Both limits are optional; text that cannot be parsed is ignored instead of refused.
            DateTime? bas = Tarih(req.QueryString["baslangic"]), bit = Tarih(req.QueryString["bitis"]);
            if (bas.HasValue) { sql += " AND th.Tarih >= @bas"; prm.Add(("@bas", bas.Value.Date)); }
            // The end day is inclusive: its limit moves to 23:59:59 of that day, while the start
            // limit is its midnight.
            if (bit.HasValue) { sql += " AND th.Tarih <= @bit"; prm.Add(("@bit", bit.Value.Date.AddDays(1).AddSeconds(-1))); }
            sql += " ORDER BY th.Tarih DESC, th.TeslimatID";

            // Grouped by delivery group number, newest first; header fields come from the group's
            // first row and toplamTutar sums its line amounts.
            var items = Tablo(conn, sql, prm.ToArray()).Rows.Cast<DataRow>().GroupBy(r => Metin(r["TeslimatGrupNo"])).Select(g =>
            {
                DataRow h = g.First();
                return new
                {
                    teslimatGrupNo = g.Key,
                    emirId = Tam(h["EmirID"]),
                    emirNo = Metin(h["EmirNo"]),
                    teklifId = Tam(h["TeklifID"]),
                    cariAdi = Metin(h["CariAdi"]),
                    tarih = Convert.ToDateTime(h["Tarih"]).ToString("dd.MM.yyyy HH:mm"),
                    kullanici = Metin(h["Kullanici"]),
                    toplamTutar = g.Sum(r => Ondalik(r["TeslimTutar"])),
                    kalemler = g.Select(r => new
                    {
                        urunAdi = Metin(r["UrunAdi"]),
                        teslimMiktar = Ondalik(r["TeslimMiktar"]),
                        birimFiyat = Ondalik(r["BirimFiyat"]),
                        teslimTutar = Ondalik(r["TeslimTutar"])
                    }).ToList()
                };
            }).ToList();

            WriteJson(resp, new { ok = true, totalItems = items.Count, items });
        }

        // ════════════════════════════════════════════════════════════════════
        // YARDIMCILAR
        // ════════════════════════════════════════════════════════════════════

        /// <summary>The path itself or the path with a further segment (/api/cari/sil or /api/cari/sil/5).</summary>
        private static bool Yol(string path, string uc)
            => path.Equals(uc, StringComparison.OrdinalIgnoreCase) || path.StartsWith(uc + "/", StringComparison.OrdinalIgnoreCase);

        /// <summary>The number after the prefix (/api/cari/getir/12 gives 12); 0 when there is none.</summary>
        private static int YolId(string path, string onEk)
            => path.Length > onEk.Length && int.TryParse(path.Substring(onEk.Length).Trim('/'), out int id) ? id : 0;

        /// <summary>The segment after the prefix, or the first of the given query keys.</summary>
        private static string YolVeyaSorgu(string path, string onEk, HttpListenerRequest req, params string[] anahtarlar)
        {
            // Query keys are tried in order and win over the path; the segment after the prefix is
            // URL-unescaped, so .../stok-bakiye/15 gives "15" and an encoded barcode comes back
            // decoded.
            foreach (string a in anahtarlar)
                if (!string.IsNullOrWhiteSpace(req.QueryString[a])) return req.QueryString[a].Trim();
            return path.Length > onEk.Length ? Uri.UnescapeDataString(path.Substring(onEk.Length).Trim('/')).Trim() : "";
        }

        /// <summary>
        /// The message goes out under both the message and error keys.
        /// </summary>
        private static void Hata(HttpListenerResponse resp, string mesaj, int statusCode)
            => WriteJson(resp, new { ok = false, message = mesaj, error = mesaj }, statusCode);

        /// <summary>
        /// Non-object elements inside the array are skipped; a missing key, a non-object parent or
        /// a non-array value gives an empty sequence.
        /// </summary>
        private static IEnumerable<JsonElement> Dizi(JsonElement el, string anahtar)
            => el.ValueKind == JsonValueKind.Object && el.TryGetProperty(anahtar, out JsonElement d) && d.ValueKind == JsonValueKind.Array
                ? d.EnumerateArray().Where(x => x.ValueKind == JsonValueKind.Object) : Enumerable.Empty<JsonElement>();

        /// <summary>
        /// Returns the first key present with a non-null value, so an explicit JSON null falls
        /// through to the next key; null when none qualifies or el is not an object.
        /// </summary>
        private static JsonElement? Deger(JsonElement el, string[] anahtarlar)
        {
            if (el.ValueKind != JsonValueKind.Object) return null;
            foreach (string a in anahtarlar)
                if (el.TryGetProperty(a, out JsonElement p) && p.ValueKind != JsonValueKind.Null) return p;
            return null;
        }

        /// <summary>
        /// The invariant culture is tried first, then Turkish; text that neither accepts, null or
        /// empty included, gives null.
        /// </summary>
        private static DateTime? Tarih(string raw)
            => DateTime.TryParse(raw, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime d) || DateTime.TryParse(raw, _tr, DateTimeStyles.AssumeLocal, out d) ? d : (DateTime?)null;

        /// <summary>The request's user as TryCheckRequestPermission reads the token (name and id).</summary>
        private static string Kullanici(HttpListenerRequest req, SqlConnection conn, out int kullaniciId)
        {
            // The error text is discarded; only the name and id read from the token are used.
            MobilApiExtSunucusu.TryCheckRequestPermission(req, conn, "", out _, out string ad, out kullaniciId);
            return ad;
        }

        /// <summary>Numbers from the database or from text: "12,5" and "12.5" both give 12.5.</summary>
        private static decimal Ondalik(object o)
        {
            // Null and DBNull give 0; other non-string values go through Convert in the invariant
            // culture.
            if (o == null || o == DBNull.Value) return 0m;
            if (!(o is string s)) return Convert.ToDecimal(o, CultureInfo.InvariantCulture);
            s = s.Trim();
            // A comma is taken as the decimal mark and dots as thousands separators, so "1.250,5"
            // becomes 1250.5 while "12.5" stays as is; text that still does not parse gives 0.
            if (s.Contains(",")) s = s.Replace(".", "").Replace(",", ".");
            return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal d) ? d : 0m;
        }

        /// <summary>
        /// Null and DBNull give 0; any other value must be convertible to Int32 or Convert throws.
        /// </summary>
        private static int Tam(object o) => o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o, CultureInfo.InvariantCulture);

        /// <summary>
        /// Null and DBNull give an empty string.
        /// </summary>
        private static string Metin(object o) => o == null || o == DBNull.Value ? string.Empty : o.ToString();

        private static SqlCommand Komut(SqlConnection conn, SqlTransaction tran, string sql, (string Ad, object Deger)[] prm)
        {
            // While a transaction is open on the connection, SqlClient requires each command to
            // carry it, which is why the Tx helpers pass one and the others pass null.
            var cmd = new SqlCommand(sql, conn, tran);
            // A null parameter value is sent as DBNull, so it is written as SQL NULL.
            foreach (var p in prm) cmd.Parameters.AddWithValue(p.Ad, p.Deger ?? DBNull.Value);
            return cmd;
        }

        private static DataTable Tablo(SqlConnection conn, string sql, params (string Ad, object Deger)[] prm)
        {
            using var cmd = Komut(conn, null, sql, prm);
            using var da = new SqlDataAdapter(cmd);
            var dt = new DataTable();
            // The table receives every row the query returns.
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Runs with no transaction, so it belongs before or after a transaction on the same
        /// connection, never inside one.
        /// </summary>
        private static object Skaler(SqlConnection conn, string sql, params (string Ad, object Deger)[] prm) => SkalerTx(conn, null, sql, prm);

        private static object SkalerTx(SqlConnection conn, SqlTransaction tran, string sql, params (string Ad, object Deger)[] prm)
        {
            using var cmd = Komut(conn, tran, sql, prm);
            // ExecuteScalar returns the first column of the first row, or null with no row; here
            // that is an OUTPUT INSERTED key or a count.
            return cmd.ExecuteScalar();
        }

        private static int Calistir(SqlConnection conn, SqlTransaction tran, string sql, params (string Ad, object Deger)[] prm)
        {
            using var cmd = Komut(conn, tran, sql, prm);
            // Returns the number of affected rows.
            return cmd.ExecuteNonQuery();
        }
    }
}

/*
 * Takes depot counts and depot-to-depot transfers posted from the mobile client and answers the
 * related queries, all on the one SqlConnection passed in. A count is stored as a header in
 * tblMobilSayimlari plus one row per line inside a single transaction, and is left as "Bekliyor";
 * the list handler reads those headers back for the calling user. A transfer writes a 'Depo
 * Transferi' receipt in Fisler with its lines and, for each line, an outgoing and an incoming
 * stock movement, again in one transaction. The count save, the transfer save and the balance
 * query resolve products through UrunBilgisiDoldur, which looks up by id first and then by barcode
 * or code.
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
    /// <summary>Depot work from the field: counts sent to the office and transfers between depots.</summary>
    public static partial class MobilTeklifSunucusu
    {
        // ════════════════════════════════════════════════════════════════════
        // MOBİL DEPO SAYIMI
        // ════════════════════════════════════════════════════════════════════

        /// <summary>
        /// Stores a count as "Bekliyor" in tblMobilSayimlari with its lines in tblMobilSayimKalemleri and, as
        /// frmMobilSayimListesi reads first, in KalemlerJson; the office processes it into a Depo Sayım Fişi there.
        /// A line names its product by urunAdi, stokId or barcode; no depoId means the default depot.
        /// </summary>
        private static async Task HandleMobilSayimKaydetAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            JsonElement root = await ReadBodyElementAsync(req);
            var kalemler = new List<MobilSayimKalemModel>();
            // Dizi yields only the object elements of "kalemler"; a missing or non-array value
            // gives no lines, which ends in the 400 below.
            foreach (JsonElement k in Dizi(root, "kalemler"))
            {
                // Quantity defaults to 1 only when neither sayilanMiktar nor miktar is present
                // with a non-null value; an explicit 0 stays 0 and is kept, because only negatives
                // are dropped below. Unit defaults to "Adet".
                var kalem = new MobilSayimKalemModel
                {
                    StokID = GetInt(k, "stokId"),
                    Barkod = GetStr(k, "barkod"),
                    StokKodu = GetStr(k, "stokKodu"),
                    UrunAdi = GetStr(k, "urunAdi", "stokAdi"),
                    Birim = string.IsNullOrWhiteSpace(GetStr(k, "birim")) ? "Adet" : GetStr(k, "birim"),
                    SayilanMiktar = Deger(k, new[] { "sayilanMiktar", "miktar" }) == null ? 1m : GetDec(k, "sayilanMiktar", "miktar"),
                    BirimFiyat = GetDec(k, "birimFiyat")
                };
                // The card is looked up only when no name was sent; its id, code, name and unit
                // then replace the sent ones, and a line whose card cannot be found is skipped.
                // When a name is sent, the sent stokId and code are stored as they are.
                if (kalem.UrunAdi.Length == 0 && !UrunBilgisiDoldur(conn, kalem.StokID, kalem.Barkod, (id, kod, ad, birim, _) =>
                    { kalem.StokID = id; kalem.StokKodu = kod; kalem.UrunAdi = ad; kalem.Birim = birim; })) continue;
                if (kalem.SayilanMiktar < 0) continue;
                kalemler.Add(kalem);
            }
            // Dropped lines count as not sent, so a body whose every line was dropped also gets
            // this 400.
            if (kalemler.Count == 0)
            {
                Hata(resp, "Sayım için en az 1 kalem (ürün) gönderilmelidir.", 400);
                return;
            }

            // The user name comes from the request token and is what the list handler filters on,
            // so it decides who sees this count later.
            string kullanici = Kullanici(req, conn, out _);
            int depoId = GetInt(root, "depoId");
            // With no depoId, or 0, the default depot is used; if that is also not positive,
            // DepoID is written as NULL below.
            if (depoId <= 0) depoId = StokDepoServisi.VarsayilanDepoIdGetir(conn);
            string mod = GetStr(root, "sayimModu", "mod");
            DateTime tarih = DateTime.Now;
            string onEk = $"MSY-{tarih:yyyyMMdd}-";
            // The number is a per-day sequence: the count of existing numbers with today's prefix
            // plus one, padded to four digits; with three counts already saved today the new one
            // ends in -0004.
            string fisNo = onEk + (Tam(Skaler(conn, "SELECT COUNT(*) FROM tblMobilSayimlari WHERE SayimFisNo LIKE @desen", ("@desen", onEk + "%"))) + 1).ToString("D4");
            // ToplamMiktar is the sum of counted quantities over all lines, while ToplamKalem
            // below is the number of lines.
            decimal toplam = kalemler.Sum(k => k.SayilanMiktar);

            int sayimId;
            // Header and lines share one transaction; if any insert throws, the transaction is
            // disposed without Commit and rolled back, so no header is left without its lines.
            using (var tran = conn.BeginTransaction())
            {
                // OUTPUT INSERTED.SayimID returns the new key in the same statement, and the line
                // inserts need it as their parent id. The whole line list is also stored as
                // camel-cased JSON in KalemlerJson, and SayimModu falls back to "Miktarsız".
                sayimId = Tam(SkalerTx(conn, tran, @"
                    INSERT INTO tblMobilSayimlari (SayimFisNo, Tarih, DepoID, DepoAdi, KullaniciAdi, Aciklama, SayimModu, ToplamKalem, ToplamMiktar, Durum, KalemlerJson)
                    OUTPUT INSERTED.SayimID
                    VALUES (@no, @tar, @did, @dadi, @kul, @ack, @mod, @kalem, @toplam, N'Bekliyor', @json)",
                    ("@no", fisNo), ("@tar", tarih), ("@did", depoId > 0 ? (object)depoId : DBNull.Value), ("@dadi", StokDepoServisi.DepoAdiGetir(depoId, conn, tran)),
                    ("@kul", kullanici), ("@ack", GetStr(root, "aciklama")), ("@mod", mod.Length > 0 ? mod : "Miktarsız"),
                    ("@kalem", kalemler.Count), ("@toplam", toplam), ("@json", JsonSerializer.Serialize(kalemler, _jsonOpts))));
                foreach (var k in kalemler)
                {
                    // StokID is written as NULL when the line holds no positive id, as when a name
                    // was sent without an id.
                    Calistir(conn, tran, @"
                        INSERT INTO tblMobilSayimKalemleri (SayimID, StokID, Barkod, StokKodu, UrunAdi, Birim, SayilanMiktar, BirimFiyat)
                        VALUES (@sid, @stok, @barkod, @kod, @ad, @birim, @mik, @bf)",
                        ("@sid", sayimId), ("@stok", k.StokID > 0 ? (object)k.StokID : DBNull.Value), ("@barkod", k.Barkod), ("@kod", k.StokKodu),
                        ("@ad", k.UrunAdi), ("@birim", k.Birim), ("@mik", k.SayilanMiktar), ("@bf", k.BirimFiyat));
                }
                tran.Commit();
            }

            // The reply echoes the new id and number and the same totals that were stored.
            WriteJson(resp, new { ok = true, sayimId, sayimFisNo = fisNo, toplamKalem = kalemler.Count, toplamMiktar = toplam, message = $"Sayım fişi ofise gönderildi ({fisNo})." });
        }

        /// <summary>The counts this user sent, newest first, with the office's state (Bekliyor / İşlendi). ?durum= filters.</summary>
        private static void HandleMobilSayimListe(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // An empty or missing durum matches every state, through the @durum = N'' test in the
            // query.
            string durum = (req.QueryString["durum"] ?? "").Trim();
            // Only counts stored under the caller's token user are returned; NULL depot, text and
            // processed-receipt columns come back as 0 or an empty string.
            DataTable dt = Tablo(conn, @"
                SELECT SayimID, SayimFisNo, Tarih, ISNULL(DepoID, 0) AS DepoID, ISNULL(DepoAdi, N'') AS DepoAdi, ISNULL(SayimModu, N'') AS SayimModu,
                       ToplamKalem, ToplamMiktar, ISNULL(Aciklama, N'') AS Aciklama, Durum, IslemTarihi, ISNULL(IslenenFisID, 0) AS IslenenFisID
                FROM tblMobilSayimlari
                WHERE KullaniciAdi = @kul AND (@durum = N'' OR Durum = @durum)
                ORDER BY Tarih DESC, SayimID DESC",
                ("@kul", Kullanici(req, conn, out _)), ("@durum", durum));

            var items = dt.Rows.Cast<DataRow>().Select(r => new
            {
                sayimId = Tam(r["SayimID"]),
                sayimFisNo = Metin(r["SayimFisNo"]),
                tarih = Convert.ToDateTime(r["Tarih"]).ToString("dd.MM.yyyy HH:mm"),
                depoId = Tam(r["DepoID"]),
                depoAdi = Metin(r["DepoAdi"]),
                sayimModu = Metin(r["SayimModu"]),
                toplamKalem = Tam(r["ToplamKalem"]),
                toplamMiktar = Ondalik(r["ToplamMiktar"]),
                aciklama = Metin(r["Aciklama"]),
                durum = Metin(r["Durum"]),
                islemTarihi = r["IslemTarihi"] == DBNull.Value ? "" : Convert.ToDateTime(r["IslemTarihi"]).ToString("dd.MM.yyyy HH:mm"),
                islenenFisId = Tam(r["IslenenFisID"])
            }).ToList();
            WriteJson(resp, new { ok = true, totalItems = items.Count, items });
        }

        // ════════════════════════════════════════════════════════════════════
        // DEPOLAR ARASI TRANSFER
        // ════════════════════════════════════════════════════════════════════

        /// <summary>A product's stock on hand in each active depot and in total (GİRİŞ minus ÇIKIŞ, StokDepoServisi).</summary>
        private static void HandleStokBakiye(string path, HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // A stokId query value wins over a trailing path segment; text that is not an integer
            // yields 0, leaving the barcode as the only key.
            int stokId = int.TryParse(YolVeyaSorgu(path, "/api/depotransfer/stok-bakiye", req, "stokId"), out int id) ? id : 0;
            string barkod = (req.QueryString["barkod"] ?? "").Trim();
            // At least one usable key is required before any database work is done.
            if (stokId <= 0 && barkod.Length == 0)
            {
                Hata(resp, "Stok (stokId) veya barkod zorunludur.", 400);
                return;
            }
            string kod = "", ad = "", birim = "";
            // The callback overwrites stokId with the id of the found card, so a request by
            // barcode alone still gets its balances for the right id below.
            if (!UrunBilgisiDoldur(conn, stokId, barkod, (i, k, a, b, _) => { stokId = i; kod = k; ad = a; birim = b; }))
            {
                Hata(resp, "Stok bulunamadı.", 404);
                return;
            }

            // One balance per depot in the list StokDepoServisi returns for the argument true,
            // each read by its own call.
            var depolar = StokDepoServisi.DepoListesiGetir(true, conn).Rows.Cast<DataRow>().Select(r => new
            {
                depoId = Tam(r["DepoID"]),
                depoKodu = Metin(r["DepoKodu"]),
                depoAdi = Metin(r["DepoAdi"]),
                bakiye = StokDepoServisi.StokBakiyeGetir(stokId, Tam(r["DepoID"]), conn)
            }).ToList();
            // Passing null as the depot asks StokDepoServisi for the balance over all depots.
            WriteJson(resp, new { ok = true, stokId, stokKodu = kod, stokAdi = ad, birim, toplam = StokDepoServisi.StokBakiyeGetir(stokId, null, conn), depolar });
        }

        /// <summary>
        /// Saves a transfer as frmDepoTransfer does (a 'Depo Transferi' receipt numbered TRF-yyyyMMdd-nnnn on the
        /// source depot, its lines, an ÇIKIŞ from the source and a GİRİŞ into the target per line) with a
        /// description starting "Mobil Transfer", which is how Mobil Depo Transferleri tells mobile ones apart.
        /// Lines: stokId or barkod, miktar in the card's unit; no price takes the purchase price, else the sale price.
        /// </summary>
        private static async Task HandleDepoTransferKaydetAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            JsonElement root = await ReadBodyElementAsync(req);
            // Each depot id also accepts an alternate key, cikisDepoId or girisDepoId.
            int kaynakDepoId = GetInt(root, "kaynakDepoId", "cikisDepoId");
            int hedefDepoId = GetInt(root, "hedefDepoId", "girisDepoId");
            if (kaynakDepoId <= 0) { Hata(resp, "Lütfen çıkış yapılacak Kaynak Depoyu seçiniz.", 400); return; }
            if (hedefDepoId <= 0) { Hata(resp, "Lütfen giriş yapılacak Hedef Depoyu seçiniz.", 400); return; }
            // Equal depots are refused, since each line posts an ÇIKIŞ and a GİRİŞ that would then
            // land in the same depot.
            if (kaynakDepoId == hedefDepoId) { Hata(resp, "Kaynak Depo ile Hedef Depo aynı olamaz! Lütfen farklı depolar seçiniz.", 400); return; }
            string kaynakAdi = StokDepoServisi.DepoAdiGetir(kaynakDepoId, conn), hedefAdi = StokDepoServisi.DepoAdiGetir(hedefDepoId, conn);
            // An empty name from DepoAdiGetir is taken to mean the depot does not exist.
            if (kaynakAdi.Length == 0 || hedefAdi.Length == 0) { Hata(resp, "Depo bulunamadı.", 400); return; }

            var satirlar = new List<(int StokId, string Barkod, string Ad, decimal Miktar, decimal Fiyat)>();
            foreach (JsonElement k in Dizi(root, "kalemler"))
            {
                int stokId = GetInt(k, "stokId");
                string barkod = GetStr(k, "barkod"), ad = GetStr(k, "urunAdi", "stokAdi");
                decimal miktar = GetDec(k, "miktar"), fiyat = GetDec(k, "birimFiyat"), kartFiyati = 0m;
                // The card is looked up only when an id or barcode was sent; a failed lookup sets
                // stokId to 0 so the line is matched or created by name later. A sent name is kept
                // over the card's name.
                if ((stokId > 0 || barkod.Length > 0)
                    && !UrunBilgisiDoldur(conn, stokId, barkod, (i, _, a, _, f) => { stokId = i; if (ad.Length == 0) ad = a; kartFiyati = f; }))
                    stokId = 0;
                // Lines with no positive quantity, or still without a name after the lookup, are
                // dropped without an error.
                if (miktar <= 0 || ad.Length == 0) continue;
                // A positive sent price wins; otherwise the card price is used (purchase price,
                // else sale price), which stays 0 when no card was found.
                satirlar.Add((stokId, barkod, ad, miktar, fiyat > 0 ? fiyat : kartFiyati));
            }
            if (satirlar.Count == 0) { Hata(resp, "Transfer edilecek en az bir ürün ve miktar girmelisiniz.", 400); return; }

            string kullanici = Kullanici(req, conn, out int kullaniciId);
            DateTime tarih = DateTime.Now;
            string onEk = $"TRF-{tarih:yyyyMMdd}-";
            // Numbering works as for counts but counts only 'Depo Transferi' rows in Fisler: with
            // two TRF numbers already today the new one ends in -0003.
            string fisNo = onEk + (Tam(Skaler(conn, "SELECT COUNT(*) FROM Fisler WHERE FisTuru = 'Depo Transferi' AND FisNo LIKE @desen", ("@desen", onEk + "%"))) + 1).ToString("D4");
            string aciklama = GetStr(root, "aciklama");
            // The "Mobil Transfer (user): " prefix is always added; without a sent description the
            // text names both depots.
            aciklama = $"Mobil Transfer ({kullanici}): " + (aciklama.Length > 0 ? aciklama : $"{kaynakAdi} -> {hedefAdi} Transferi");
            // Each line total is rounded to 2 places before summing, with Math.Round's default
            // to-even rule: 3 × 1.255 = 3.765 gives 3.76. The header total thus equals the sum of
            // the stored line totals.
            decimal genelToplam = satirlar.Sum(s => Math.Round(s.Miktar * s.Fiyat, 2));

            int fisId;
            using (var tran = conn.BeginTransaction())
            {
                // The header sits on the source depot with no customer and zero VAT, so AraToplam
                // and GenelToplam get the same value.
                fisId = Tam(SkalerTx(conn, tran, @"
                    INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, GenelToplam)
                    OUTPUT INSERTED.FisID
                    VALUES ('Depo Transferi', @no, @tar, NULL, @did, @ack, @top, 0, @top)",
                    ("@no", fisNo), ("@tar", tarih), ("@did", kaynakDepoId), ("@ack", aciklama), ("@top", genelToplam)));
                foreach (var s in satirlar)
                {
                    // A line with no resolved card gets one found or created from its name, price
                    // and barcode, with the open transaction passed along.
                    int stokId = s.StokId > 0 ? s.StokId : StokDepoServisi.StokIdBulVeyaOlustur(s.Ad, s.Fiyat, 0, s.Barkod, conn, tran);
                    decimal tutar = Math.Round(s.Miktar * s.Fiyat, 2);
                    // The line is tied to the source depot, and its KalemID links both stock
                    // movements to it.
                    int kalemId = Tam(SkalerTx(conn, tran, @"
                        INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar, DepoID, StokID)
                        OUTPUT INSERTED.KalemID
                        VALUES (@fid, @bar, @u, @mik, @bf, 0, 0, @tt, 0, @tt, @did, @sid)",
                        ("@fid", fisId), ("@bar", s.Barkod), ("@u", s.Ad), ("@mik", s.Miktar), ("@bf", s.Fiyat), ("@tt", tutar), ("@did", kaynakDepoId), ("@sid", stokId)));
                    // Each line posts an ÇIKIŞ from the source and a GİRİŞ into the target with
                    // the same quantity, price and amount, so the product's total over all depots
                    // does not change.
                    StokDepoServisi.StokHareketiKaydet(stokId, kaynakDepoId, "ÇIKIŞ", "Depo Transferi", s.Miktar, s.Fiyat, tutar, 0,
                        fisId, kalemId, null, $"{kaynakAdi} -> {hedefAdi} Transfer Çıkışı ({fisNo})", kullaniciId, conn, tran, null, tarih);
                    StokDepoServisi.StokHareketiKaydet(stokId, hedefDepoId, "GİRİŞ", "Depo Transferi", s.Miktar, s.Fiyat, tutar, 0,
                        fisId, kalemId, null, $"{kaynakAdi} -> {hedefAdi} Transfer Girişi ({fisNo})", kullaniciId, conn, tran, null, tarih);
                }
                // Commit covers header, lines and all movements; the log entry below is written
                // only after it succeeds.
                tran.Commit();
            }
            Logger.Kaydet("Depo Transferi", "Mobil Saha", $"{kaynakAdi} -> {hedefAdi} transferi kaydedildi. Fiş No: {fisNo}, Toplam: {genelToplam:N2} TL ({kullanici})");

            WriteJson(resp, new { ok = true, fisId, fisNo, kalemSayisi = satirlar.Count, genelToplam, message = $"Depo transfer fişi kaydedildi ({fisNo})." });
        }

        /// <summary>
        /// Finds the card by id, else by barcode or code (StokDepoServisi.BarkodVeyaKodCozumle), and hands over its
        /// id, code, name, unit and transfer price (purchase price, else sale price). False when nothing matches.
        /// </summary>
        private static bool UrunBilgisiDoldur(SqlConnection conn, int stokId, string barkod, Action<int, string, string, string, decimal> doldur)
        {
            // A positive id is tried first; if no row has it, the search falls through to the
            // barcode.
            if (stokId > 0)
            {
                // An empty or NULL unit comes back as "Adet".
                DataTable dt = Tablo(conn, "SELECT StokID, StokKodu, StokAdi, ISNULL(NULLIF(Birim, N''), N'Adet') AS Birim, AlisFiyati, SatisFiyati FROM Stoklar WHERE StokID = @id", ("@id", stokId));
                if (dt.Rows.Count > 0)
                {
                    DataRow r = dt.Rows[0];
                    decimal alis = Ondalik(r["AlisFiyati"]);
                    // The price handed over is the purchase price when positive, else the sale
                    // price.
                    doldur(stokId, Metin(r["StokKodu"]), Metin(r["StokAdi"]), Metin(r["Birim"]), alis > 0 ? alis : Ondalik(r["SatisFiyati"]));
                    return true;
                }
            }
            // With no id match, a blank barcode means no match.
            if (string.IsNullOrWhiteSpace(barkod)) return false;
            var s = StokDepoServisi.BarkodVeyaKodCozumle(barkod, conn);
            if (!s.Bulundu) return false;
            // The same price rule applies to the resolved card, with its AnaBirim as the unit.
            doldur(s.StokID, s.StokKodu, s.StokAdi, s.AnaBirim, s.AlisFiyati > 0 ? s.AlisFiyati : s.BirimSatisFiyati);
            return true;
        }
    }
}

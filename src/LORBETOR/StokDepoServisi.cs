using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace LORBETOR._4
{
    /// <summary>
    /// Stok kartı, depo ve stok hareketi işlemlerini yöneten iş katmanı (Service Layer).
    /// Every method takes an optional connection and transaction: when the caller gives them they
    /// are used as they are (and left open), otherwise the method opens and disposes its own
    /// connection. Stock on hand is the sum of GİRİŞ minus ÇIKIŞ quantities in StokHareketleri.
    /// </summary>
    public static class StokDepoServisi
    {
        public const string Giris = "GİRİŞ";
        public const string Cikis = "ÇIKIŞ";

        private static readonly CultureInfo TrCulture = new CultureInfo("tr-TR");
        private static readonly Random _rastgele = new Random();
        private static readonly object _rastgeleKilit = new object();

        /// <summary>
        /// Barkod / stok kodu çözümleme sonucu. Quantities scanned with this code are multiplied by
        /// Carpan to get base units (AnaBirim); prices are per base unit unless named otherwise.
        /// </summary>
        public class BarkodCozumSonucu
        {
            public bool Bulundu { get; set; }
            public int StokID { get; set; }
            public string StokKodu { get; set; } = string.Empty;
            public string StokAdi { get; set; } = string.Empty;
            /// <summary>How many base units one scan of the code stands for (1 for a unit code).</summary>
            public decimal Carpan { get; set; } = 1m;
            public string AnaBirim { get; set; } = "Adet";
            public string AnaBarkod { get; set; } = string.Empty;
            public string OkutulanBarkod { get; set; } = string.Empty;
            public decimal AlisFiyati { get; set; }
            /// <summary>The card's sale price of one base unit.</summary>
            public decimal BirimSatisFiyati { get; set; }
            /// <summary>The special price of the whole package (StokBarkodlari.OzelSatisFiyati), 0 when none.</summary>
            public decimal OzelPaketFiyati { get; set; }
            /// <summary>Sale price of one base unit after the package price: OzelPaketFiyati / Carpan when set.</summary>
            public decimal EfektifBirimSatisFiyati { get; set; }
            public decimal KdvOrani { get; set; }
            public string Kategori { get; set; } = string.Empty;
            public string Marka { get; set; } = string.Empty;
            public string Model { get; set; } = string.Empty;
            public string Sezon { get; set; } = string.Empty;
            public string RafKodu { get; set; } = string.Empty;
            public bool SatisaKapali { get; set; }
            public bool AlisaKapali { get; set; }
            public string VaryantOzet { get; set; } = string.Empty;
            public string VaryantRenk { get; set; } = string.Empty;
            public string VaryantBeden { get; set; } = string.Empty;
            public string VaryantKavala { get; set; } = string.Empty;
        }

        // ------------------------------------------------------------------
        // Bağlantı yardımcıları
        // ------------------------------------------------------------------

        /// <summary>
        /// Runs the work on the caller's connection (and transaction) when one is given, or on a
        /// connection opened here and disposed afterwards. A transaction without a connection
        /// brings its own connection.
        /// </summary>
        private static T BaglantiIle<T>(SqlConnection conn, SqlTransaction tran, Func<SqlConnection, SqlTransaction, T> islem)
        {
            if (conn == null && tran != null) conn = tran.Connection;
            if (conn != null)
            {
                if (conn.State != ConnectionState.Open) conn.Open();
                return islem(conn, tran);
            }
            using (SqlConnection yeni = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                yeni.Open();
                return islem(yeni, null);
            }
        }

        private static SqlCommand Komut(string sql, SqlConnection conn, SqlTransaction tran, params (string Ad, object Deger)[] parametreler)
        {
            var cmd = new SqlCommand(sql, conn, tran);
            foreach (var p in parametreler)
                cmd.Parameters.AddWithValue(p.Ad, p.Deger ?? DBNull.Value);
            return cmd;
        }

        private static object Skaler(string sql, SqlConnection conn, SqlTransaction tran, params (string Ad, object Deger)[] parametreler)
        {
            using (var cmd = Komut(sql, conn, tran, parametreler))
            {
                return cmd.ExecuteScalar();
            }
        }

        private static DataTable Tablo(string sql, SqlConnection conn, SqlTransaction tran, params (string Ad, object Deger)[] parametreler)
        {
            using (var cmd = Komut(sql, conn, tran, parametreler))
            using (var da = new SqlDataAdapter(cmd))
            {
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        private static int IntDeger(object o) => o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o, CultureInfo.InvariantCulture);
        private static decimal DecDeger(object o) => o == null || o == DBNull.Value ? 0m : Convert.ToDecimal(o, CultureInfo.InvariantCulture);
        private static string StrDeger(object o) => o == null || o == DBNull.Value ? string.Empty : o.ToString();
        private static bool BoolDeger(object o)
        {
            if (o == null || o == DBNull.Value) return false;
            if (o is bool b) return b;
            string s = o.ToString().Trim();
            return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
        private static object DbDeger(int? deger) => deger.HasValue ? (object)deger.Value : DBNull.Value;

        // ------------------------------------------------------------------
        // Şema
        // ------------------------------------------------------------------

        /// <summary>
        /// Brings the stock tables up to date at start: the shared SQLite schema first, then the
        /// lookup indexes the stock movements need and a default depot when none is marked.
        /// </summary>
        public static void VeritabaniSemasiniGuncelle()
        {
            SqliteSchemaInitializer.EnsureDatabaseInitialized(false);
            BaglantiIle<object>(null, null, (conn, tran) =>
            {
                using (var cmd = Komut(@"
CREATE INDEX IF NOT EXISTS IX_StokHareketleri_Stok_Depo ON StokHareketleri(StokID, DepoID);
CREATE INDEX IF NOT EXISTS IX_StokHareketleri_FisID ON StokHareketleri(FisID);
CREATE INDEX IF NOT EXISTS IX_StokHareketleri_CariHareketID ON StokHareketleri(CariHareketID);
CREATE INDEX IF NOT EXISTS IX_Stoklar_StokKodu ON Stoklar(StokKodu);", conn, tran))
                {
                    cmd.ExecuteNonQuery();
                }

                // Exactly one depot should carry the default mark; when none does, the first
                // active one (or the first one at all) gets it.
                if (IntDeger(Skaler("SELECT COUNT(*) FROM Depolar WHERE VarsayilanMi = 1", conn, tran)) == 0)
                {
                    object ilk = Skaler("SELECT TOP 1 DepoID FROM Depolar ORDER BY AktifMi DESC, DepoID", conn, tran);
                    if (IntDeger(ilk) > 0)
                    {
                        using (var cmd = Komut("UPDATE Depolar SET VarsayilanMi = 1 WHERE DepoID = @id", conn, tran, ("@id", IntDeger(ilk))))
                            cmd.ExecuteNonQuery();
                    }
                }
                return null;
            });
        }

        // ------------------------------------------------------------------
        // Depolar
        // ------------------------------------------------------------------

        /// <summary>
        /// The default depot: the one marked VarsayilanMi among active depots, else the first
        /// active depot, else the first depot. 0 when there is no depot at all.
        /// </summary>
        public static int VarsayilanDepoIdGetir(SqlConnection conn = null, SqlTransaction tran = null)
        {
            return BaglantiIle(conn, tran, (c, t) => IntDeger(Skaler(
                "SELECT TOP 1 DepoID FROM Depolar ORDER BY AktifMi DESC, VarsayilanMi DESC, DepoID", c, t)));
        }

        /// <summary>Depots for pickers (DepoID, DepoKodu, DepoAdi), the default one first.</summary>
        public static DataTable DepoListesiGetir(bool sadeceAktifler = true, SqlConnection conn = null, SqlTransaction tran = null)
        {
            return BaglantiIle(conn, tran, (c, t) => Tablo(@"
SELECT DepoID, DepoKodu, DepoAdi
FROM Depolar
WHERE (@hepsi = 1 OR AktifMi = 1)
ORDER BY VarsayilanMi DESC, DepoAdi", c, t, ("@hepsi", sadeceAktifler ? 0 : 1)));
        }

        /// <summary>The depot's name, or an empty string when it does not exist.</summary>
        public static string DepoAdiGetir(int depoId, SqlConnection conn = null, SqlTransaction tran = null)
        {
            if (depoId <= 0) return string.Empty;
            return BaglantiIle(conn, tran, (c, t) => StrDeger(Skaler(
                "SELECT DepoAdi FROM Depolar WHERE DepoID = @id", c, t, ("@id", depoId))));
        }

        // ------------------------------------------------------------------
        // Stok kartları
        // ------------------------------------------------------------------

        /// <summary>
        /// Finds a stock card by barcode (any of its barcodes) or, failing that, by exact name
        /// (Turkish, case-insensitive); creates a new card when nothing matches. The new card
        /// gets a generated STK- code, the price as its sale price, the VAT rate and, when given,
        /// the barcode as its main barcode. Returns 0 when both name and barcode are blank.
        /// </summary>
        public static int StokIdBulVeyaOlustur(string stokAdi, decimal fiyat, decimal kdvOrani, string barkod = null, SqlConnection conn = null, SqlTransaction tran = null)
        {
            string ad = (stokAdi ?? string.Empty).Trim();
            string bk = (barkod ?? string.Empty).Trim();
            if (ad.Length == 0 && bk.Length == 0) return 0;

            return BaglantiIle(conn, tran, (c, t) =>
            {
                if (bk.Length > 0)
                {
                    int bulunan = BarkoddanStokIdBul(bk, c, t);
                    if (bulunan > 0) return bulunan;
                }

                if (ad.Length > 0)
                {
                    // A variant main card (which holds no stock itself) is taken only when no
                    // ordinary card has the name.
                    int bulunan = IntDeger(Skaler(@"
SELECT TOP 1 StokID FROM Stoklar
WHERE StokAdi = @ad
ORDER BY VaryantAnaKartiMi ASC, AktifMi DESC, StokID", c, t, ("@ad", ad)));
                    if (bulunan > 0) return bulunan;
                }
                else
                {
                    // Only a barcode was given and it is unknown: the barcode names the card.
                    ad = bk;
                }

                string kod = YeniStokKoduUret(c, t);
                int yeniId = IntDeger(Skaler(@"
INSERT INTO Stoklar (StokKodu, Barkod, StokAdi, Birim, AlisFiyati, SatisFiyati, KdvOrani, AktifMi)
OUTPUT INSERTED.StokID
VALUES (@kod, @barkod, @ad, 'Adet', 0, @fiyat, @kdv, 1)", c, t,
                    ("@kod", kod), ("@barkod", bk.Length > 0 ? (object)bk : DBNull.Value), ("@ad", ad),
                    ("@fiyat", fiyat < 0 ? 0m : fiyat), ("@kdv", kdvOrani < 0 ? 0m : kdvOrani)));

                if (yeniId > 0 && bk.Length > 0)
                {
                    using (var cmd = Komut(@"
INSERT INTO StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama)
VALUES (@sid, @barkod, 'Adet', 1, 0, 1, 'Ana Barkod')", c, t, ("@sid", yeniId), ("@barkod", bk)))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                return yeniId;
            });
        }

        private static int BarkoddanStokIdBul(string barkod, SqlConnection c, SqlTransaction t)
        {
            int id = IntDeger(Skaler("SELECT TOP 1 StokID FROM StokBarkodlari WHERE Barkod = @b ORDER BY VarsayilanMi DESC, BarkodID", c, t, ("@b", barkod)));
            if (id > 0) return id;
            return IntDeger(Skaler("SELECT TOP 1 StokID FROM Stoklar WHERE Barkod = @b ORDER BY AktifMi DESC, StokID", c, t, ("@b", barkod)));
        }

        /// <summary>
        /// The next free stock code of the form STK-nnnnn: one above the highest numeric suffix
        /// of the existing STK- codes (STK-00041 gives STK-00042). Nothing is reserved, so two
        /// calls without an insert in between give the same code.
        /// </summary>
        public static string YeniStokKoduUret(SqlConnection conn = null, SqlTransaction tran = null)
        {
            return BaglantiIle(conn, tran, (c, t) =>
            {
                var kodlar = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                int enBuyuk = 0;
                DataTable dt = Tablo("SELECT StokKodu FROM Stoklar WHERE StokKodu LIKE @desen", c, t, ("@desen", "STK-%"));
                foreach (DataRow r in dt.Rows)
                {
                    string kod = StrDeger(r[0]).Trim();
                    kodlar.Add(kod);
                    if (kod.Length > 4 && int.TryParse(kod.Substring(4), NumberStyles.None, CultureInfo.InvariantCulture, out int n) && n > enBuyuk)
                        enBuyuk = n;
                }
                string yeni;
                do
                {
                    enBuyuk++;
                    yeni = "STK-" + enBuyuk.ToString("D5", CultureInfo.InvariantCulture);
                } while (kodlar.Contains(yeni));
                return yeni;
            });
        }

        /// <summary>
        /// A new EAN-13 barcode in the in-store range (prefix 200) with a valid check digit, that
        /// no stock card or barcode row holds and that is not among haricTutulanlar (codes on
        /// screen that are not saved yet).
        /// </summary>
        public static string YeniEan13BarkodUret(SqlConnection conn = null, IEnumerable<string> haricTutulanlar = null, SqlTransaction tran = null)
        {
            var haric = new HashSet<string>(
                (haricTutulanlar ?? Enumerable.Empty<string>()).Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()),
                StringComparer.OrdinalIgnoreCase);

            return BaglantiIle(conn, tran, (c, t) =>
            {
                for (int deneme = 0; deneme < 10000; deneme++)
                {
                    char[] govde = new char[12];
                    govde[0] = '2'; govde[1] = '0'; govde[2] = '0';
                    lock (_rastgeleKilit)
                    {
                        for (int i = 3; i < 12; i++) govde[i] = (char)('0' + _rastgele.Next(10));
                    }
                    string aday = new string(govde) + Ean13KontrolBasamagi(new string(govde));
                    if (haric.Contains(aday)) continue;
                    int kullanan = IntDeger(Skaler(
                        "SELECT COUNT(*) FROM (SELECT Barkod FROM StokBarkodlari WHERE Barkod = @b UNION ALL SELECT Barkod FROM Stoklar WHERE Barkod = @b) x",
                        c, t, ("@b", aday)));
                    if (kullanan == 0) return aday;
                }
                throw new InvalidOperationException("Boş bir EAN-13 barkod numarası üretilemedi.");
            });
        }

        /// <summary>
        /// The EAN-13 check digit of the first 12 digits: weights 1 and 3 alternate from the left,
        /// and the digit brings the weighted sum up to a multiple of 10.
        /// </summary>
        private static char Ean13KontrolBasamagi(string onIkiBasamak)
        {
            int toplam = 0;
            for (int i = 0; i < 12; i++)
                toplam += (onIkiBasamak[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return (char)('0' + (10 - toplam % 10) % 10);
        }

        /// <summary>"AD - RENK - BEDEN - KAVALA", leaving out the empty parts.</summary>
        public static string VaryantGorunumAdiOlustur(string anaAd, string renk, string beden, string kavala)
        {
            var parcalar = new List<string>();
            if (!string.IsNullOrWhiteSpace(anaAd)) parcalar.Add(anaAd.Trim());
            foreach (var p in new[] { renk, beden, kavala })
                if (!string.IsNullOrWhiteSpace(p)) parcalar.Add(p.Trim());
            return string.Join(" - ", parcalar);
        }

        /// <summary>
        /// The product name inside an account movement description, without the delivery status
        /// tags the program appends (SahaSiparisYonetimi's cleanup).
        /// </summary>
        public static string TemizUrunAdiGetir(string aciklama) => SahaSiparisYonetimi.TemizleHareketAciklamasi(aciklama).Trim();

        /// <summary>Whether the stock card may go below zero (Stoklar.NegatifStokIzni).</summary>
        public static bool NegatifStokIzniVarMi(int stokId, SqlConnection conn = null, SqlTransaction tran = null)
        {
            if (stokId <= 0) return false;
            return BaglantiIle(conn, tran, (c, t) => BoolDeger(Skaler(
                "SELECT NegatifStokIzni FROM Stoklar WHERE StokID = @id", c, t, ("@id", stokId))));
        }

        // ------------------------------------------------------------------
        // Barkod / kod çözümleme
        // ------------------------------------------------------------------

        private const string CozumSecimi = @"
SELECT TOP 1 s.StokID, s.StokKodu, s.StokAdi, s.Barkod AS KartBarkodu, s.Birim, s.AlisFiyati, s.SatisFiyati, s.KdvOrani,
       s.Kategori, s.Marka, s.Model, s.Sezon, s.RafKodu, s.SatisaKapali, s.AlisaKapali,
       s.VaryantRenk, s.VaryantBeden, s.VaryantKavala, {0}
FROM {1}
WHERE {2} AND (@pasif = 1 OR s.AktifMi = 1)
ORDER BY s.AktifMi DESC, s.StokID";

        /// <summary>
        /// Resolves a scanned barcode or a typed stock code: first the barcode rows (with their
        /// multiplier and package price), then the card's own barcode, then the stock code.
        /// Inactive cards are skipped unless pasifDahil is set. Never returns null: Bulundu tells
        /// whether anything matched.
        /// </summary>
        public static BarkodCozumSonucu BarkodVeyaKodCozumle(string kod, SqlConnection conn = null, SqlTransaction tran = null, bool pasifDahil = false)
        {
            var sonuc = new BarkodCozumSonucu();
            string aranan = (kod ?? string.Empty).Trim();
            if (aranan.Length == 0) return sonuc;

            return BaglantiIle(conn, tran, (c, t) =>
            {
                var prm = new[] { ("@kod", (object)aranan), ("@pasif", (object)(pasifDahil ? 1 : 0)) };

                DataTable dt = Tablo(string.Format(CozumSecimi,
                    "sb.Barkod AS OkutulanBarkod, sb.Carpan, sb.OzelSatisFiyati",
                    "StokBarkodlari sb INNER JOIN Stoklar s ON s.StokID = sb.StokID",
                    "sb.Barkod = @kod"), c, t, prm);
                if (dt.Rows.Count == 0)
                    dt = Tablo(string.Format(CozumSecimi,
                        "s.Barkod AS OkutulanBarkod, 1 AS Carpan, 0 AS OzelSatisFiyati",
                        "Stoklar s", "s.Barkod = @kod"), c, t, prm);
                if (dt.Rows.Count == 0)
                    dt = Tablo(string.Format(CozumSecimi,
                        "s.Barkod AS OkutulanBarkod, 1 AS Carpan, 0 AS OzelSatisFiyati",
                        "Stoklar s", "s.StokKodu = @kod"), c, t, prm);
                if (dt.Rows.Count == 0) return sonuc;

                DataRow r = dt.Rows[0];
                sonuc.Bulundu = true;
                sonuc.StokID = IntDeger(r["StokID"]);
                sonuc.StokKodu = StrDeger(r["StokKodu"]);
                sonuc.StokAdi = StrDeger(r["StokAdi"]);
                sonuc.AnaBirim = string.IsNullOrWhiteSpace(StrDeger(r["Birim"])) ? "Adet" : StrDeger(r["Birim"]).Trim();
                sonuc.Carpan = DecDeger(r["Carpan"]) > 0 ? DecDeger(r["Carpan"]) : 1m;
                sonuc.OkutulanBarkod = StrDeger(r["OkutulanBarkod"]);
                sonuc.AlisFiyati = DecDeger(r["AlisFiyati"]);
                sonuc.BirimSatisFiyati = DecDeger(r["SatisFiyati"]);
                sonuc.OzelPaketFiyati = DecDeger(r["OzelSatisFiyati"]);
                sonuc.EfektifBirimSatisFiyati = sonuc.OzelPaketFiyati > 0
                    ? Math.Round(sonuc.OzelPaketFiyati / sonuc.Carpan, 4)
                    : sonuc.BirimSatisFiyati;
                sonuc.KdvOrani = DecDeger(r["KdvOrani"]);
                sonuc.Kategori = StrDeger(r["Kategori"]);
                sonuc.Marka = StrDeger(r["Marka"]);
                sonuc.Model = StrDeger(r["Model"]);
                sonuc.Sezon = StrDeger(r["Sezon"]);
                sonuc.RafKodu = StrDeger(r["RafKodu"]);
                sonuc.SatisaKapali = BoolDeger(r["SatisaKapali"]);
                sonuc.AlisaKapali = BoolDeger(r["AlisaKapali"]);
                sonuc.VaryantRenk = StrDeger(r["VaryantRenk"]);
                sonuc.VaryantBeden = StrDeger(r["VaryantBeden"]);
                sonuc.VaryantKavala = StrDeger(r["VaryantKavala"]);
                sonuc.VaryantOzet = string.Join(" / ", new[] { sonuc.VaryantRenk, sonuc.VaryantBeden, sonuc.VaryantKavala }
                    .Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));

                // The main barcode: the card's own, else its default barcode row.
                string ana = StrDeger(r["KartBarkodu"]).Trim();
                if (ana.Length == 0)
                    ana = StrDeger(Skaler("SELECT TOP 1 Barkod FROM StokBarkodlari WHERE StokID = @id ORDER BY VarsayilanMi DESC, BarkodID",
                        c, t, ("@id", sonuc.StokID)));
                sonuc.AnaBarkod = ana;
                if (string.IsNullOrWhiteSpace(sonuc.OkutulanBarkod)) sonuc.OkutulanBarkod = ana;
                return sonuc;
            });
        }

        // ------------------------------------------------------------------
        // Stok hareketleri
        // ------------------------------------------------------------------

        /// <summary>
        /// Writes one stock movement. hareketTipi is the direction (GİRİŞ / ÇIKIŞ), kaynak the kind
        /// of movement (e.g. "Hızlı Satış", "Depo Transferi"). A movement made for a receipt line
        /// carries fisId / fisKalemId, one made for an account movement carries cariHareketId
        /// (referansId is the same link under the name some callers use). A negative quantity
        /// reverses the direction; a depot of 0 means the default depot.
        /// </summary>
        public static void StokHareketiKaydet(int stokId, int depoId, string hareketTipi, string kaynak,
            decimal miktar, decimal birimFiyat, decimal toplamTutar, decimal kdvOrani,
            int? fisId, int? fisKalemId, int? cariId, string aciklama, int kullaniciId,
            SqlConnection conn = null, SqlTransaction tran = null, int? cariHareketId = null,
            DateTime? islemTarihi = null, int? referansId = null)
        {
            if (stokId <= 0) throw new ArgumentOutOfRangeException(nameof(stokId), "Stok hareketi için geçerli bir stok seçilmelidir.");

            string yon = YonNormallestir(hareketTipi);
            if (miktar < 0)
            {
                miktar = -miktar;
                toplamTutar = Math.Abs(toplamTutar);
                yon = yon == Giris ? Cikis : Giris;
            }
            int? bagliCariHareket = cariHareketId.HasValue && cariHareketId.Value > 0 ? cariHareketId
                : (referansId.HasValue && referansId.Value > 0 ? referansId : null);

            BaglantiIle<object>(conn, tran, (c, t) =>
            {
                int depo = depoId > 0 ? depoId : VarsayilanDepoIdGetir(c, t);
                if (depo <= 0) throw new InvalidOperationException("Stok hareketi için tanımlı bir depo bulunamadı.");

                using (var cmd = Komut(@"
INSERT INTO StokHareketleri (StokID, DepoID, Tarih, HareketYonu, HareketTuru, Miktar, BirimFiyat, ToplamTutar, KdvOrani, FisID, KalemID, CariID, CariHareketID, Aciklama, KullaniciID)
VALUES (@sid, @did, @tarih, @yon, @tur, @mik, @bf, @tt, @kdv, @fid, @kid, @cid, @chid, @ack, @kul)", c, t,
                    ("@sid", stokId), ("@did", depo), ("@tarih", islemTarihi ?? DateTime.Now),
                    ("@yon", yon), ("@tur", string.IsNullOrWhiteSpace(kaynak) ? "Stok Hareketi" : kaynak.Trim()),
                    ("@mik", miktar), ("@bf", birimFiyat), ("@tt", toplamTutar), ("@kdv", kdvOrani),
                    ("@fid", DbDeger(fisId > 0 ? fisId : null)), ("@kid", DbDeger(fisKalemId > 0 ? fisKalemId : null)),
                    ("@cid", DbDeger(cariId > 0 ? cariId : null)), ("@chid", DbDeger(bagliCariHareket)),
                    ("@ack", aciklama ?? string.Empty), ("@kul", kullaniciId > 0 ? (object)kullaniciId : DBNull.Value)))
                {
                    cmd.ExecuteNonQuery();
                }
                return null;
            });
        }

        /// <summary>
        /// The same movement under the names the count receipt uses: hareketYonu is the
        /// direction and hareketTipi the kind. The count carries no VAT, and the discount is
        /// already inside toplamTutar. sessionId is not stored.
        /// </summary>
        public static void StokHareketiKaydet(int stokId, int depoId, string hareketYonu, string hareketTipi,
            decimal miktar, decimal birimFiyat, decimal toplamTutar, decimal iskontoOrani,
            int? fisId, int? fisKalemId, int? cariId, string aciklama, int kullaniciId,
            SqlConnection con, SqlTransaction tx, string sessionId, DateTime tarih)
        {
            StokHareketiKaydet(stokId, depoId, hareketYonu, hareketTipi, miktar, birimFiyat, toplamTutar, 0m,
                fisId, fisKalemId, cariId, aciklama, kullaniciId, con, tx, cariHareketId: null, islemTarihi: tarih);
        }

        /// <summary>The same movement under the names the bulk approval uses (hareketYonu, hareketTuru, kalemId).</summary>
        public static void StokHareketiKaydet(int stokId, int depoId, string hareketYonu, string hareketTuru,
            decimal miktar, decimal birimFiyat, decimal toplamTutar, decimal kdvOrani,
            int? fisId, int? kalemId, int? cariId, string aciklama, int kullaniciId,
            SqlConnection conn, SqlTransaction tran)
        {
            StokHareketiKaydet(stokId, depoId, hareketYonu, hareketTuru, miktar, birimFiyat, toplamTutar, kdvOrani,
                fisId, kalemId, cariId, aciklama, kullaniciId, conn, tran, cariHareketId: null, islemTarihi: null);
        }

        /// <summary>Maps any spelling of the direction ("Giriş", "GIRIS", "çıkış" …) onto GİRİŞ / ÇIKIŞ.</summary>
        private static string YonNormallestir(string yon)
        {
            string y = (yon ?? string.Empty).Trim().ToUpper(TrCulture)
                .Replace('İ', 'I').Replace('Ş', 'S').Replace('Ç', 'C');
            if (y.StartsWith("GIR", StringComparison.Ordinal)) return Giris;
            if (y.StartsWith("CIK", StringComparison.Ordinal)) return Cikis;
            throw new ArgumentException("Stok hareket yönü GİRİŞ veya ÇIKIŞ olmalıdır: '" + yon + "'", nameof(yon));
        }

        /// <summary>Deletes every stock movement written for the receipt, so its effect on stock is undone.</summary>
        public static void FisStokHareketleriniSil(int fisId, SqlConnection conn = null, SqlTransaction tran = null)
        {
            if (fisId <= 0) return;
            BaglantiIle<object>(conn, tran, (c, t) =>
            {
                using (var cmd = Komut("DELETE FROM StokHareketleri WHERE FisID = @id", c, t, ("@id", fisId)))
                    cmd.ExecuteNonQuery();
                return null;
            });
        }

        /// <summary>Deletes the stock movements written for the account movement.</summary>
        public static void CariHareketStokHareketiniSil(int cariHareketId, SqlConnection conn = null, SqlTransaction tran = null)
        {
            if (cariHareketId <= 0) return;
            BaglantiIle<object>(conn, tran, (c, t) =>
            {
                using (var cmd = Komut("DELETE FROM StokHareketleri WHERE CariHareketID = @id", c, t, ("@id", cariHareketId)))
                    cmd.ExecuteNonQuery();
                return null;
            });
        }

        /// <summary>How many stock movements the card has, in all depots.</summary>
        public static int StokHareketSayisiGetir(int stokId, SqlConnection conn = null, SqlTransaction tran = null)
        {
            if (stokId <= 0) return 0;
            return BaglantiIle(conn, tran, (c, t) => IntDeger(Skaler(
                "SELECT COUNT(*) FROM StokHareketleri WHERE StokID = @id", c, t, ("@id", stokId))));
        }

        /// <summary>
        /// Whether the barcode has been used on a receipt line for this stock (or on a line with
        /// no stock recorded), which locks it against change or deletion.
        /// </summary>
        public static bool BarkodHareketVarMi(int stokId, string barkod, SqlConnection conn = null, SqlTransaction tran = null)
        {
            string b = (barkod ?? string.Empty).Trim();
            if (b.Length == 0) return false;
            return BaglantiIle(conn, tran, (c, t) => IntDeger(Skaler(
                "SELECT COUNT(*) FROM FisKalemleri WHERE Barkod = @b AND (StokID = @sid OR StokID IS NULL OR @sid <= 0)",
                c, t, ("@b", b), ("@sid", stokId))) > 0);
        }

        /// <summary>
        /// Stock on hand: GİRİŞ minus ÇIKIŞ quantities of the card, in one depot or (depoId null
        /// or not positive) in all depots. The movements of haricFisId are left out, so a receipt
        /// being edited sees the balance from before it.
        /// </summary>
        public static decimal StokBakiyeGetir(int stokId, int? depoId = null, SqlConnection conn = null, SqlTransaction tran = null, int haricFisId = 0)
        {
            if (stokId <= 0) return 0m;
            int depo = depoId ?? 0;
            return BaglantiIle(conn, tran, (c, t) => DecDeger(Skaler(@"
SELECT ISNULL(SUM(CASE WHEN HareketYonu = @giris THEN Miktar WHEN HareketYonu = @cikis THEN -Miktar ELSE 0 END), 0)
FROM StokHareketleri
WHERE StokID = @sid AND (@did <= 0 OR DepoID = @did) AND (@hfid <= 0 OR FisID IS NULL OR FisID <> @hfid)", c, t,
                ("@giris", Giris), ("@cikis", Cikis), ("@sid", stokId), ("@did", depo), ("@hfid", haricFisId))));
        }

        /// <summary>
        /// The unit price and VAT of the last movement of the product named by urun (its name,
        /// code or barcode): for an account (cariId &gt; 0) first that account's own last entry
        /// with this description, then the last purchase (alisMi, GİRİŞ) or sale (ÇIKIŞ)
        /// movement of the stock, that account's first. Counts and transfers do not count as
        /// prices. False when no priced movement is found.
        /// </summary>
        public static bool SonHareketFiyatiVeKdvGetir(string urun, int cariId, bool alisMi, out decimal fiyat, out int kdvOrani,
            SqlConnection conn = null, SqlTransaction tran = null)
        {
            fiyat = 0m;
            kdvOrani = 0;
            string ad = (urun ?? string.Empty).Trim();
            if (ad.Length == 0) return false;

            var bulunan = BaglantiIle(conn, tran, (c, t) =>
            {
                DataTable dt = null;
                if (cariId > 0)
                {
                    dt = Tablo(@"
SELECT TOP 1 BirimFiyat, KdvOrani FROM CariHareketler
WHERE CariID = @cid AND Aciklama = @ad AND ISNULL(BirimFiyat, 0) > 0
ORDER BY Tarih DESC, HareketID DESC", c, t, ("@cid", cariId), ("@ad", ad));
                }

                if (dt == null || dt.Rows.Count == 0)
                {
                    int stokId = IntDeger(Skaler(@"
SELECT TOP 1 StokID FROM Stoklar WHERE StokAdi = @ad OR StokKodu = @ad OR Barkod = @ad
ORDER BY CASE WHEN StokAdi = @ad THEN 0 WHEN StokKodu = @ad THEN 1 ELSE 2 END, VaryantAnaKartiMi, StokID", c, t, ("@ad", ad)));
                    if (stokId <= 0) stokId = BarkoddanStokIdBul(ad, c, t);
                    if (stokId <= 0) return null;

                    dt = Tablo(@"
SELECT TOP 1 BirimFiyat, KdvOrani FROM StokHareketleri
WHERE StokID = @sid AND HareketYonu = @yon AND BirimFiyat > 0
  AND HareketTuru NOT LIKE '%Sayım%' AND HareketTuru NOT LIKE '%Transfer%'
ORDER BY CASE WHEN @cid > 0 AND CariID = @cid THEN 0 ELSE 1 END, Tarih DESC, HareketID DESC", c, t,
                        ("@sid", stokId), ("@yon", alisMi ? Giris : Cikis), ("@cid", cariId));
                }
                return dt.Rows.Count > 0 ? dt.Rows[0] : null;
            });

            if (bulunan == null) return false;
            fiyat = DecDeger(bulunan["BirimFiyat"]);
            kdvOrani = (int)Math.Round(DecDeger(bulunan["KdvOrani"]), MidpointRounding.AwayFromZero);
            return fiyat > 0;
        }

        // ------------------------------------------------------------------
        // Geçmiş hareketlerin depoya aktarımı
        // ------------------------------------------------------------------

        /// <summary>
        /// Writes the stock movements that older records lack, in one transaction: receipt lines
        /// (sales, purchases and their returns) with no movement for their line, and account
        /// movements that name a product (StokID, or a description equal to a stock card's name)
        /// with no movement linked to them. Each goes to its own depot, else the receipt's, else
        /// the default depot, dated as its record. Records already moved are skipped, so a second
        /// run adds nothing. Returns the counts of receipt IN, receipt OUT, account IN and
        /// account OUT movements written.
        /// </summary>
        public static (int FisGiris, int FisCikis, int CariGiris, int CariCikis) GecmisHareketleriDepoyaAktar()
        {
            int fisGiris = 0, fisCikis = 0, cariGiris = 0, cariCikis = 0;

            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    int varsayilanDepo = VarsayilanDepoIdGetir(conn, tran);
                    if (varsayilanDepo <= 0) throw new InvalidOperationException("Aktarım için tanımlı bir depo bulunamadı.");

                    // 1. Fiş kalemleri
                    DataTable kalemler = Tablo(@"
SELECT k.KalemID, k.FisID, k.Barkod, k.UrunAdi, k.Miktar, k.BirimFiyat, k.KdvOrani, k.ToplamTutar, k.DepoID AS KalemDepoID, k.StokID,
       f.FisTuru, f.FisNo, f.Tarih, f.CariID, f.DepoID AS FisDepoID
FROM FisKalemleri k
INNER JOIN Fisler f ON f.FisID = k.FisID
WHERE k.Miktar > 0
  AND NOT EXISTS (SELECT 1 FROM StokHareketleri sh WHERE sh.KalemID = k.KalemID)
ORDER BY f.Tarih, k.KalemID", conn, tran);

                    foreach (DataRow r in kalemler.Rows)
                    {
                        string tur = StrDeger(r["FisTuru"]);
                        string yon = FisTuruYonu(tur);
                        if (yon == null) continue;

                        int stokId = IntDeger(r["StokID"]);
                        if (stokId <= 0)
                            stokId = StokIdBulVeyaOlustur(StrDeger(r["UrunAdi"]), DecDeger(r["BirimFiyat"]), DecDeger(r["KdvOrani"]), StrDeger(r["Barkod"]), conn, tran);
                        if (stokId <= 0) continue;

                        int depoId = IntDeger(r["KalemDepoID"]);
                        if (depoId <= 0) depoId = IntDeger(r["FisDepoID"]);
                        if (depoId <= 0) depoId = varsayilanDepo;

                        int kalemId = IntDeger(r["KalemID"]);
                        using (var cmd = Komut("UPDATE FisKalemleri SET StokID = @sid, DepoID = @did WHERE KalemID = @kid", conn, tran,
                            ("@sid", stokId), ("@did", depoId), ("@kid", kalemId)))
                            cmd.ExecuteNonQuery();

                        StokHareketiKaydet(stokId, depoId, yon, tur, DecDeger(r["Miktar"]), DecDeger(r["BirimFiyat"]), DecDeger(r["ToplamTutar"]), DecDeger(r["KdvOrani"]),
                            IntDeger(r["FisID"]), kalemId, IntDeger(r["CariID"]), tur + " - " + StrDeger(r["FisNo"]), 1, conn, tran, null,
                            r["Tarih"] is DateTime ft ? ft : (DateTime?)null);
                        if (yon == Giris) fisGiris++; else fisCikis++;
                    }

                    // 2. Cari hareketler (kasa hesapları ve fişe bağlı satırlar hariç)
                    DataTable cariler = Tablo(@"
SELECT ch.HareketID, ch.CariID, ch.Tarih, ch.IslemTipi, ch.Aciklama, ch.Miktar, ch.BirimFiyat, ch.Tutar, ch.KdvOrani, ch.DepoID,
       ISNULL(ch.StokID, (SELECT TOP 1 s.StokID FROM Stoklar s WHERE s.StokAdi = ch.Aciklama ORDER BY s.VaryantAnaKartiMi, s.StokID)) AS BulunanStokID
FROM CariHareketler ch
INNER JOIN Cariler c ON c.CariID = ch.CariID
WHERE c.CariTipi <> 'Kasa'
  AND ch.IslemTipi IN ('Borç', 'Alacak')
  AND ISNULL(ch.Miktar, 0) > 0
  AND ch.FisKalemID IS NULL
  AND NOT EXISTS (SELECT 1 FROM StokHareketleri sh WHERE sh.CariHareketID = ch.HareketID)
ORDER BY ch.Tarih, ch.HareketID", conn, tran);

                    foreach (DataRow r in cariler.Rows)
                    {
                        int stokId = IntDeger(r["BulunanStokID"]);
                        if (stokId <= 0) continue;
                        string aciklama = StrDeger(r["Aciklama"]);
                        string ustAck = aciklama.ToUpper(TrCulture);
                        if (ustAck.Contains("FİŞ NO:") || ustAck.Contains("TAHSİLAT") || ustAck.Contains("ÖDEME")) continue;

                        // Borç is a sale (or a return to a supplier) and takes stock out; Alacak
                        // is a purchase (or a customer's return) and brings it in.
                        bool borc = string.Equals(StrDeger(r["IslemTipi"]), "Borç", StringComparison.OrdinalIgnoreCase);
                        string yon = borc ? Cikis : Giris;
                        string tur = borc ? "Cari Satış" : "Cari İade / Alış";

                        int depoId = IntDeger(r["DepoID"]);
                        if (depoId <= 0) depoId = varsayilanDepo;
                        int hareketId = IntDeger(r["HareketID"]);
                        decimal miktar = DecDeger(r["Miktar"]);
                        decimal birimFiyat = DecDeger(r["BirimFiyat"]);
                        decimal tutar = DecDeger(r["Tutar"]);
                        if (birimFiyat <= 0 && miktar > 0) birimFiyat = Math.Round(tutar / miktar, 4);

                        using (var cmd = Komut("UPDATE CariHareketler SET StokID = @sid, DepoID = @did WHERE HareketID = @hid", conn, tran,
                            ("@sid", stokId), ("@did", depoId), ("@hid", hareketId)))
                            cmd.ExecuteNonQuery();

                        StokHareketiKaydet(stokId, depoId, yon, tur, miktar, birimFiyat, tutar, DecDeger(r["KdvOrani"]),
                            null, null, IntDeger(r["CariID"]), aciklama, 1, conn, tran, hareketId,
                            r["Tarih"] is DateTime ct ? ct : (DateTime?)null);
                        if (yon == Giris) cariGiris++; else cariCikis++;
                    }

                    tran.Commit();
                }
            }
            return (fisGiris, fisCikis, cariGiris, cariCikis);
        }

        /// <summary>
        /// The stock direction of a receipt type, as the receipt screen posts it: sales and
        /// purchase returns go out, purchases and sales returns come in. Quotes, counts and
        /// transfers (whose movements are written by their own screens) give null.
        /// </summary>
        private static string FisTuruYonu(string fisTuru)
        {
            string tur = fisTuru ?? string.Empty;
            if (tur.Contains("Teklif") || tur.Contains("Sayım") || tur.Contains("Transfer")) return null;
            if ((tur.Contains("Satış") && !tur.Contains("İade")) || tur.Contains("Alış İade")) return Cikis;
            if ((tur.Contains("Alış") && !tur.Contains("İade")) || tur.Contains("Satış İade")) return Giris;
            return null;
        }
    }
}

/*
 * Handles field quotes and loading orders on SQL Server. Yol1SemasiniGarantile adds the extra
 * tables and columns, once per connection string per process, before the entry points that open
 * their own connections do any work. TeklifOlustur stores a mobile quote and its lines.
 * TeklifOnayla later either posts that quote as a fiş with stock and ledger rows, or turns each
 * line into a customer ledger debit, and can hand lines to FisYuklemeEmriOlustur.
 * CariHareketYuklemeyeGonder queues a single ledger movement for loading, while
 * CariHareketMiktarSenkronizeEt and GetCariHareketYuklemeDurumu keep and report delivered and
 * remaining quantities. TemizleHareketAciklamasi strips delivery tags like those
 * CariHareketMiktarSenkronizeEt writes.
 */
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
    /// The only shared state is the schema cache below. Each database method either works on a
    /// connection it creates and disposes itself, or on one the caller owns and keeps.
    /// </summary>
    public static class SahaSiparisYonetimi
    {
        /// <summary>
        /// Serializes schema checks between threads of this process. The guard across processes is
        /// the SQL application lock taken inside the batch itself.
        /// </summary>
        private static readonly object _schemaLock = new object();
        /// <summary>
        /// Connection string whose schema has already been verified in this process. Repeated calls
        /// for the same database compare against it and return without touching the server. It is
        /// written only after a successful run, and on SQL Server it is not written for calls that
        /// pass a custom string.
        /// </summary>
        private static string _lastGuaranteedConnStr = string.Empty;

        // Açıklama cleanup regex'leri
        private static readonly Regex _rxYuklemeTag = new Regex(
            @"(?:\s*-\s*)?\(?\s*[yY][üuÜU][kK][lL][eE][mM][eE]\s+[nN][oO][kK][tT][aA][sS][ıiİI][nN][aA]\s+[gG][öoÖO][nN][dD][eE][rR][iİIı][lL][dD][iİIı]\s*\)?(?:\s*-\s*[kK][aA][lL][aA][nN]\s*[\d.,]+)?", 
            RegexOptions.Compiled);
            
        /// <summary>
        /// Matches the delivery-complete tag, with or without parentheses and a leading dash. It
        /// accepts both dotted and dotless i forms, so text typed with or without Turkish letters
        /// is caught. CariHareketMiktarSenkronizeEt writes this exact wording into TeslimAciklama
        /// for legacy movements.
        /// </summary>
        private static readonly Regex _rxTeslimTamamTag = new Regex(
            @"(?:\s*-\s*)?\(?\s*[tT][eE][sS][lL][iİIı][mM][aA][tT]\s+[tT][aA][mM][aA][mM][lL][aA][nN][dD][ıiİI]\s*\)?", 
            RegexOptions.Compiled);

        /// <summary>
        /// Normalize montaj/belge tipi.
        /// Tüm Fatura/İrsaliye eski formatlarını yeni formata çevirir.
        /// Mali kasa/rapor/bakiye kodu bu fonksiyonu kullanmalıdır.
        /// </summary>
        public static string NormalizeBelgeTipi(string raw)
        {
            // The value is trimmed before comparing, so stray spaces around a stored value do not
            // defeat the match. Null becomes an empty string and then falls into the first branch.
            var t = (raw ?? string.Empty).Trim();
            // Empty input, the two pending labels and all three sales-invoice spellings collapse
            // to Bekleyen Teklif. A quote tagged as a sales invoice is therefore handled
            // downstream like a plain quote, and TeklifOnayla sends Bekleyen Teklif down its order
            // path.
            if (string.IsNullOrWhiteSpace(t) || t.Equals("Bekleyen Teklif", StringComparison.OrdinalIgnoreCase) || t.Equals("Bekleyen Sipariş", StringComparison.OrdinalIgnoreCase) || 
                t.Equals("Satış Fatura", StringComparison.OrdinalIgnoreCase) || t.Equals("Satis Fatura", StringComparison.OrdinalIgnoreCase) || t.Equals("Satış Faturası", StringComparison.OrdinalIgnoreCase))
                return "Bekleyen Teklif";
            // Each remaining branch maps the Turkish-lettered and ASCII spellings of one document
            // kind to a single label. For example, Satis Irsaliye becomes Satış İrsaliye. Matching
            // is ordinal and ignores case.
            if (t.Equals("Satış İrsaliye", StringComparison.OrdinalIgnoreCase) || t.Equals("Satis Irsaliye", StringComparison.OrdinalIgnoreCase))
                return "Satış İrsaliye";
            if (t.Equals("Alış Fatura", StringComparison.OrdinalIgnoreCase) || t.Equals("Alis Fatura", StringComparison.OrdinalIgnoreCase) || t.Equals("Alış Faturası", StringComparison.OrdinalIgnoreCase))
                return "Alış Fatura";
            if (t.Equals("Alış İrsaliye", StringComparison.OrdinalIgnoreCase) || t.Equals("Alis Irsaliye", StringComparison.OrdinalIgnoreCase))
                return "Alış İrsaliye";
            // Return kinds spelled with or without the word Fatura map to the full Fatura label.
            // This matters because TeklifOnayla posts balance rows only for labels that contain
            // Fatura.
            if (t.Equals("Satış İade Fatura", StringComparison.OrdinalIgnoreCase) || t.Equals("Satış İade", StringComparison.OrdinalIgnoreCase) || t.Equals("Satis Iade", StringComparison.OrdinalIgnoreCase))
                return "Satış İade Fatura";
            if (t.Equals("Alış İade Fatura", StringComparison.OrdinalIgnoreCase) || t.Equals("Alış İade", StringComparison.OrdinalIgnoreCase) || t.Equals("Alis Iade", StringComparison.OrdinalIgnoreCase))
                return "Alış İade Fatura";
            // Anything not recognized, including Harici Teklif, passes through trimmed but
            // otherwise unchanged. Callers must not assume the result is one of the labels above.
            return t;
        }

        /// <summary>
        /// Used to derive product names for quote, fiş and loading lines, and the cleaned movement
        /// description. Null or blank input yields an empty string, so callers can test the result
        /// with IsNullOrWhiteSpace to reject rows that had only a tag.
        /// </summary>
        public static string TemizleHareketAciklamasi(string aciklama)
        {
            if (string.IsNullOrWhiteSpace(aciklama)) return string.Empty;
            
            // The first pattern covers Yükleme Noktasına Gönderildi in any mix of Turkish and
            // ASCII letters, optionally in parentheses, after a dash and followed by a "- kalan
            // <number>" tail. Example: "VIDA 10MM - (Yükleme Noktasına Gönderildi) - kalan 3"
            // becomes "VIDA 10MM " here. Tags are replaced with a space rather than removed, so
            // the words on either side of a tag do not fuse.
            var temiz = _rxYuklemeTag.Replace(aciklama, " ");
            temiz = _rxTeslimTamamTag.Replace(temiz, " ");
            
            // Temizlik sonrası artakalan fazla boşluklar ve satır sonu ayraçlarını düzelt
            temiz = Regex.Replace(temiz, @"\s{2,}", " ").Trim();
            // After whitespace runs are collapsed and trimmed, trailing dash, comma, pipe and
            // space characters left by a removed tag are dropped. For example, "CIVATA -" becomes
            // "CIVATA". Leading punctuation is kept.
            return temiz.TrimEnd(' ', '-', ',', '|');
        }

        /// <summary>
        /// Creates the CariHareketler columns, the TeslimatHareketleri, SahaTeklifleri,
        /// SahaTeklifKalemleri, YuklemeEmirleri and YuklemeEmriKalemleri tables, and their indexes
        /// when they are absent. Every statement first checks for existence, so rerunning it leaves
        /// an up-to-date database unchanged. force bypasses the per-process cache but still only
        /// adds what is missing.
        /// </summary>
        public static void Yol1SemasiniGarantile(SqlConnection extConn = null, string customConnStr = null, bool force = false)
        {
            // The connection string is chosen as the custom string first, then the given
            // connection's string, then the application default. The same string doubles as the
            // cache key, so any connection with an identical string counts as the same, already
            // verified, database.
            var connStr = customConnStr ?? (extConn?.ConnectionString ?? DatabaseHelper.BaglantiDizesiAl());
            // Lock-free fast path; an empty string never counts as verified. The same test is
            // repeated inside the lock, so two threads that both miss here run the batch only
            // once, one after the other.
            if (!force && !string.IsNullOrEmpty(connStr) && _lastGuaranteedConnStr == connStr) return;

            lock (_schemaLock)
            {
                if (!force && !string.IsNullOrEmpty(connStr) && _lastGuaranteedConnStr == connStr) return;

                // SQLite databases get their schema from SqliteSchemaInitializer instead of the
                // T-SQL batch below. They are marked verified right away, whether or not a custom
                // string was given.
                if (DatabaseHelper.IsSqlite)
                {
                    SqliteSchemaInitializer.EnsureDatabaseInitialized(false);
                    _lastGuaranteedConnStr = connStr;
                    return;
                }

                // ownConn records whether this method created the connection, so the finally block
                // disposes only that one. A caller's connection that arrives closed is opened here
                // and left open afterwards.
                var ownConn = false;
                SqlConnection conn = extConn;
                try
                {
                    if (conn == null)
                    {
                        conn = new SqlConnection(connStr);
                        ownConn = true;
                    }

                    if (conn.State != ConnectionState.Open)
                        conn.Open();

                    // sp_getapplock with a session owner serializes this batch across every client
                    // sharing the database, waiting up to 10 seconds. It returns a negative code
                    // when the lock is not granted, which is why each release is conditional on
                    // @lockRes >= 0. The filtered indexes on the newer TeslimatHareketleri columns
                    // are created through EXEC so they compile only after the ALTER TABLE
                    // statements before them have run. BelgeTipi is added with a default, but
                    // existing rows keep NULL there.
                    var sql = @"
DECLARE @lockRes INT;
EXEC @lockRes = sp_getapplock @Resource = N'VELRELOR_YOL1_SCHEMA', @LockMode = N'Exclusive', @LockOwner = N'Session', @LockTimeout = 10000;

BEGIN TRY
    IF COL_LENGTH('dbo.CariHareketler', 'DepoID') IS NULL ALTER TABLE [dbo].[CariHareketler] ADD [DepoID] [int] NULL;
    IF COL_LENGTH('dbo.CariHareketler', 'StokID') IS NULL ALTER TABLE [dbo].[CariHareketler] ADD [StokID] [int] NULL;
    IF COL_LENGTH('dbo.CariHareketler', 'KalanTeslimMiktar') IS NULL ALTER TABLE [dbo].[CariHareketler] ADD [KalanTeslimMiktar] [decimal](18, 4) NULL;
    IF COL_LENGTH('dbo.CariHareketler', 'TeslimAciklama') IS NULL ALTER TABLE [dbo].[CariHareketler] ADD [TeslimAciklama] [nvarchar](500) NULL;
    IF COL_LENGTH('dbo.CariHareketler', 'FisKalemID') IS NULL ALTER TABLE [dbo].[CariHareketler] ADD [FisKalemID] [int] NULL;
    IF COL_LENGTH('dbo.CariHareketler', 'IslemNotu') IS NULL ALTER TABLE [dbo].[CariHareketler] ADD [IslemNotu] [nvarchar](max) NULL;

    IF OBJECT_ID('dbo.TeslimatHareketleri', 'U') IS NULL
    BEGIN
        CREATE TABLE [dbo].[TeslimatHareketleri](
            [TeslimatID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
            [HareketID] [int] NULL,
            [FisKalemID] [int] NULL,
            [FisID] [int] NULL,
            [CariID] [int] NULL,
            [Tarih] [datetime] NOT NULL DEFAULT(GETDATE()),
            [IslemTuru] [nvarchar](50) NOT NULL,
            [UrunAdi] [nvarchar](250) NULL,
            [SiparisMiktar] [decimal](18, 4) NOT NULL DEFAULT(0),
            [TeslimMiktar] [decimal](18, 4) NOT NULL DEFAULT(0),
            [KalanMiktar] [decimal](18, 4) NOT NULL DEFAULT(0),
            [BirimFiyat] [decimal](18, 4) NOT NULL DEFAULT(0),
            [TeslimTutar] [decimal](18, 4) NOT NULL DEFAULT(0),
            [Kullanici] [nvarchar](100) NULL,
            [Aciklama] [nvarchar](500) NULL,
            [EmirID] [int] NULL,
            [EmirKalemID] [int] NULL,
            [TeslimatGrupNo] [nvarchar](50) NULL
        );
        CREATE NONCLUSTERED INDEX [IX_TeslimatHareketleri_HareketID] ON [dbo].[TeslimatHareketleri]([HareketID]);
        CREATE NONCLUSTERED INDEX [IX_TeslimatHareketleri_FisKalemID] ON [dbo].[TeslimatHareketleri]([FisKalemID]);
        CREATE NONCLUSTERED INDEX [IX_TeslimatHareketleri_FisID] ON [dbo].[TeslimatHareketleri]([FisID]);
    END

    IF COL_LENGTH('dbo.TeslimatHareketleri', 'EmirID') IS NULL ALTER TABLE [dbo].[TeslimatHareketleri] ADD [EmirID] [int] NULL;
    IF COL_LENGTH('dbo.TeslimatHareketleri', 'EmirKalemID') IS NULL ALTER TABLE [dbo].[TeslimatHareketleri] ADD [EmirKalemID] [int] NULL;
    IF COL_LENGTH('dbo.TeslimatHareketleri', 'TeslimatGrupNo') IS NULL ALTER TABLE [dbo].[TeslimatHareketleri] ADD [TeslimatGrupNo] [nvarchar](50) NULL;

    IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = 'IX_TeslimatHareketleri_EmirID' AND object_id = OBJECT_ID('dbo.TeslimatHareketleri'))
        EXEC('CREATE NONCLUSTERED INDEX [IX_TeslimatHareketleri_EmirID] ON [dbo].[TeslimatHareketleri]([EmirID]) WHERE [EmirID] IS NOT NULL');
    IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = 'IX_TeslimatHareketleri_EmirKalemID' AND object_id = OBJECT_ID('dbo.TeslimatHareketleri'))
        EXEC('CREATE NONCLUSTERED INDEX [IX_TeslimatHareketleri_EmirKalemID] ON [dbo].[TeslimatHareketleri]([EmirKalemID]) WHERE [EmirKalemID] IS NOT NULL');
    IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = 'IX_TeslimatHareketleri_TeslimatGrupNo' AND object_id = OBJECT_ID('dbo.TeslimatHareketleri'))
        EXEC('CREATE NONCLUSTERED INDEX [IX_TeslimatHareketleri_TeslimatGrupNo] ON [dbo].[TeslimatHareketleri]([TeslimatGrupNo]) WHERE [TeslimatGrupNo] IS NOT NULL');

    IF OBJECT_ID('dbo.SahaTeklifleri', 'U') IS NULL
    BEGIN
        CREATE TABLE [dbo].[SahaTeklifleri](
            [TeklifID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
            [TeklifNo] [nvarchar](50) NOT NULL,
            [TeklifTuru] [nvarchar](50) NOT NULL DEFAULT(N'BekleyenTeklif'),
            [Tarih] [datetime] NOT NULL DEFAULT(GETDATE()),
            [CariID] [int] NULL REFERENCES [dbo].[Cariler]([CariID]),
            [MobilCariAdi] [nvarchar](200) NULL,
            [DepoID] [int] NULL,
            [AraToplam] [decimal](18, 2) NOT NULL DEFAULT(0),
            [ToplamKdv] [decimal](18, 2) NOT NULL DEFAULT(0),
            [GenelToplam] [decimal](18, 2) NOT NULL DEFAULT(0),
            [OdemeSekli] [nvarchar](50) NULL,
            [AlinanOdeme] [decimal](18, 2) NOT NULL DEFAULT(0),
            [Olusturan] [nvarchar](100) NULL,
            [Aciklama] [nvarchar](500) NULL,
            [Durum] [nvarchar](50) NOT NULL DEFAULT(N'Bekliyor'),
            [OnayTarihi] [datetime] NULL,
            [OnaylananFisID] [int] NULL
        );
        CREATE NONCLUSTERED INDEX [IX_SahaTeklifleri_Durum_Tur] ON [dbo].[SahaTeklifleri]([Durum], [TeklifTuru]);
        CREATE NONCLUSTERED INDEX [IX_SahaTeklifleri_CariID] ON [dbo].[SahaTeklifleri]([CariID]);
        CREATE NONCLUSTERED INDEX [IX_SahaTeklifleri_Tarih] ON [dbo].[SahaTeklifleri]([Tarih] DESC);
    END

    IF COL_LENGTH('dbo.SahaTeklifleri', 'BelgeTipi') IS NULL
        ALTER TABLE [dbo].[SahaTeklifleri] ADD [BelgeTipi] [nvarchar](60) NULL CONSTRAINT [DF_SahaTeklifleri_BelgeTipi] DEFAULT(N'Bekleyen Teklif');

    IF OBJECT_ID('dbo.SahaTeklifKalemleri', 'U') IS NULL
    BEGIN
        CREATE TABLE [dbo].[SahaTeklifKalemleri](
            [TeklifKalemID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
            [TeklifID] [int] NOT NULL REFERENCES [dbo].[SahaTeklifleri]([TeklifID]) ON DELETE CASCADE,
            [StokID] [int] NULL,
            [DepoID] [int] NULL,
            [Barkod] [nvarchar](50) NULL,
            [UrunAdi] [nvarchar](250) NOT NULL,
            [Birim] [nvarchar](50) NULL DEFAULT(N'Adet'),
            [Miktar] [decimal](18, 4) NOT NULL DEFAULT(1),
            [BirimFiyat] [decimal](18, 4) NOT NULL DEFAULT(0),
            [IskontoOrani] [decimal](18, 2) NOT NULL DEFAULT(0),
            [KdvOrani] [decimal](18, 2) NOT NULL DEFAULT(0),
            [NetTutar] [decimal](18, 2) NOT NULL DEFAULT(0),
            [KdvTutari] [decimal](18, 2) NOT NULL DEFAULT(0),
            [ToplamTutar] [decimal](18, 2) NOT NULL DEFAULT(0)
        );
        CREATE NONCLUSTERED INDEX [IX_SahaTeklifKalemleri_TeklifID] ON [dbo].[SahaTeklifKalemleri]([TeklifID]);
    END

    IF OBJECT_ID('dbo.YuklemeEmirleri', 'U') IS NULL
    BEGIN
        CREATE TABLE [dbo].[YuklemeEmirleri](
            [EmirID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
            [EmirNo] [nvarchar](50) NOT NULL,
            [KaynakTuru] [nvarchar](50) NOT NULL,
            [KaynakFisID] [int] NULL,
            [KaynakTeklifID] [int] NULL,
            [CariID] [int] NULL REFERENCES [dbo].[Cariler]([CariID]),
            [Tarih] [datetime] NOT NULL DEFAULT(GETDATE()),
            [Olusturan] [nvarchar](100) NULL,
            [Aciklama] [nvarchar](500) NULL,
            [Durum] [nvarchar](50) NOT NULL DEFAULT(N'Bekliyor'),
            [TamamlanmaTarihi] [datetime] NULL
        );
        CREATE NONCLUSTERED INDEX [IX_YuklemeEmirleri_Durum_Tarih] ON [dbo].[YuklemeEmirleri]([Durum], [Tarih] DESC);
        CREATE NONCLUSTERED INDEX [IX_YuklemeEmirleri_CariID] ON [dbo].[YuklemeEmirleri]([CariID]);
        CREATE NONCLUSTERED INDEX [IX_YuklemeEmirleri_KaynakFisID] ON [dbo].[YuklemeEmirleri]([KaynakFisID]) WHERE [KaynakFisID] IS NOT NULL;
        CREATE NONCLUSTERED INDEX [IX_YuklemeEmirleri_KaynakTeklifID] ON [dbo].[YuklemeEmirleri]([KaynakTeklifID]) WHERE [KaynakTeklifID] IS NOT NULL;
    END

    IF OBJECT_ID('dbo.YuklemeEmriKalemleri', 'U') IS NULL
    BEGIN
        CREATE TABLE [dbo].[YuklemeEmriKalemleri](
            [EmirKalemID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
            [EmirID] [int] NOT NULL REFERENCES [dbo].[YuklemeEmirleri]([EmirID]) ON DELETE CASCADE,
            [CariHareketID] [int] NULL,
            [FisID] [int] NULL,
            [FisKalemID] [int] NULL,
            [TeklifKalemID] [int] NULL,
            [StokID] [int] NULL,
            [DepoID] [int] NULL,
            [UrunAdi] [nvarchar](250) NOT NULL,
            [Birim] [nvarchar](50) NULL DEFAULT(N'Adet'),
            [PlanlananMiktar] [decimal](18, 4) NOT NULL DEFAULT(0),
            [TeslimEdilenMiktar] [decimal](18, 4) NOT NULL DEFAULT(0),
            [KalanMiktar] [decimal](18, 4) NOT NULL DEFAULT(0),
            [BirimFiyat] [decimal](18, 4) NOT NULL DEFAULT(0),
            [KdvOrani] [decimal](18, 2) NOT NULL DEFAULT(0),
            [Durum] [nvarchar](50) NOT NULL DEFAULT(N'Bekliyor')
        );
        CREATE NONCLUSTERED INDEX [IX_YuklemeEmriKalemleri_EmirID] ON [dbo].[YuklemeEmriKalemleri]([EmirID]);
        CREATE NONCLUSTERED INDEX [IX_YuklemeEmriKalemleri_CariHareketID] ON [dbo].[YuklemeEmriKalemleri]([CariHareketID]) WHERE [CariHareketID] IS NOT NULL;
        CREATE NONCLUSTERED INDEX [IX_YuklemeEmriKalemleri_FisKalemID] ON [dbo].[YuklemeEmriKalemleri]([FisKalemID]) WHERE [FisKalemID] IS NOT NULL;
        CREATE NONCLUSTERED INDEX [IX_YuklemeEmriKalemleri_FisID] ON [dbo].[YuklemeEmriKalemleri]([FisID]) WHERE [FisID] IS NOT NULL;
    END

    IF @lockRes >= 0 EXEC sp_releaseapplock @Resource = N'VELRELOR_YOL1_SCHEMA', @LockOwner = N'Session';
END TRY
BEGIN CATCH
    IF @lockRes >= 0 EXEC sp_releaseapplock @Resource = N'VELRELOR_YOL1_SCHEMA', @LockOwner = N'Session';
    THROW;
END CATCH";

                    // The whole batch is a single command with a 30 second timeout. That leaves
                    // room for the 10 second lock wait plus the DDL on a large table.
                    using (var cmd = new SqlCommand(sql, conn))
                    {
                        cmd.CommandTimeout = 30;
                        cmd.ExecuteNonQuery();
                    }

                    // Only calls without a custom string are cached. A custom string therefore
                    // reruns the batch every time.
                    if (string.IsNullOrEmpty(customConnStr))
                        _lastGuaranteedConnStr = connStr;
                }
                catch (Exception ex)
                {
                    // Failures are logged under the class name and rethrown. Nothing is cached, so
                    // the next call retries the whole batch.
                    Logger.Kaydet("Hata", "SahaSiparisYonetimi", "Yol 1 şema garantileme hatası: " + ex.Message);
                    throw;
                }
                finally
                {
                    if (ownConn && conn != null)
                        conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Müşteri bulur, yoksa yeni cari kartı oluşturur (belgeTipi'ne göre varsayılan tipi belirler).
        /// Tamamen izole, conn/tran tabanlıdır.
        /// </summary>
        public static int MusteriBulVeyaOlustur(string musteriAdi, SqlConnection conn, SqlTransaction tran = null, string varsayilanCariTipi = "Müşteri")
        {
            // Names are trimmed and uppercased with Turkish casing, so "ali" is stored and matched
            // as "ALİ" rather than "ALI". TeklifOlustur uses the same casing for MobilCariAdi. A
            // blank name returns 0 without touching the database.
            string ad = (musteriAdi ?? "").Trim().ToUpper(new CultureInfo("tr-TR"));
            if (string.IsNullOrWhiteSpace(ad)) return 0;

            // 1. Önce ada tam eşleşme ara
            using (var cmd = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE AdSoyad = @ad", conn, tran))
            {
                cmd.Parameters.AddWithValue("@ad", ad);
                var res = cmd.ExecuteScalar();
                // The lookup does not filter on CariTipi. An existing card of any type with the
                // same name is returned, even when a different type was requested.
                if (res != null && res != DBNull.Value) return Convert.ToInt32(res);
            }

            // 2. Yoksa, varsayılan cari tipine göre eşsiz bir kod ile yeni kart aç
            string tip = string.Equals(varsayilanCariTipi, "Tedarikçi", StringComparison.OrdinalIgnoreCase) ? "Tedarikçi" : "Müşteri";
            // Supplier cards take the T prefix and everything else takes M. Any requested type
            // other than Tedarikçi is treated as Müşteri.
            string prefix = tip == "Tedarikçi" ? "T" : "M";

            // Müşteri/Tedarikçi üst kartı dışındaki alt müşteriler de uygun sıra koduyla üretilsin.
            string yeniKod = prefix + "000001";
            // The next code is one past the highest numeric suffix among cards of the same type
            // whose code starts with the prefix, padded to six digits. For example, with M000041
            // highest, maxNum is 41 and the new code is M000042. With no such card, ISNULL yields
            // 0 and the code is M000001. Codes whose tail is not numeric are skipped through
            // ISNUMERIC.
            using (var maxCmd = new SqlCommand(
                "SELECT ISNULL(MAX(CAST(SUBSTRING(CariKodu, 2, LEN(CariKodu)) AS INT)), 0) FROM Cariler WHERE CariTipi = @tip AND CariKodu LIKE @pat " +
                "AND ISNUMERIC(SUBSTRING(CariKodu, 2, LEN(CariKodu))) = 1", conn, tran))
            {
                maxCmd.Parameters.AddWithValue("@tip", tip);
                maxCmd.Parameters.AddWithValue("@pat", prefix + "%");
                int maxNum = Convert.ToInt32(maxCmd.ExecuteScalar());
                yeniKod = prefix + (maxNum + 1).ToString("D6");
            }

            // Inserts an active card and reads its identity with SCOPE_IDENTITY in the same batch.
            // It runs on the caller's transaction, so the new card rolls back together with the
            // surrounding work.
            using (var insertCmd = new SqlCommand(
                "INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) VALUES (@kod, @ad, @tip, 1); SELECT SCOPE_IDENTITY();", conn, tran))
            {
                insertCmd.Parameters.AddWithValue("@kod", yeniKod);
                insertCmd.Parameters.AddWithValue("@ad", ad);
                insertCmd.Parameters.AddWithValue("@tip", tip);
                return Convert.ToInt32(insertCmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Saha/Mobil tarafından şu an gönderilen teklifi doğrudan SahaTeklifleri'ne "Bekliyor" durumunda kaydeder.
        /// Transaction'sız veya tranlı conn geçirilebilir.
        /// </summary>
        public static (int OlusanTeklifID, string TeklifNo) TeklifOlustur(TeklifOlusturRequest req, SqlConnection extConn = null, SqlTransaction extTran = null)
        {
            // A null request or an empty line list is a caller error and throws before any
            // database work, including schema upkeep.
            if (req == null) throw new ArgumentNullException(nameof(req));
            if (req.Kalemler == null || req.Kalemler.Count == 0) throw new InvalidOperationException("Teklif kalemleri boş olamaz.");

            // Schema upkeep runs before this method opens or enlists its own transaction, on the
            // caller's connection when one is given without a transaction. With a caller's
            // transaction the batch cannot join it, so it runs on a separate connection.
            Yol1SemasiniGarantile(extTran == null ? extConn : null, null, false);

            // Ownership of the connection and the transaction is tracked separately. A caller's
            // connection without a transaction still gets a transaction begun and committed here.
            // A caller's transaction is never committed or rolled back by this method.
            bool ownConn = extConn == null;
            bool ownTran = extTran == null;
            SqlConnection conn = extConn;
            SqlTransaction tran = extTran;

            try
            {
                if (conn == null)
                {
                    conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                    conn.Open();
                }
                else if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                if (tran == null)
                {
                    tran = conn.BeginTransaction();
                }

                // Both spellings of the external-quote type are accepted. The flag is cleared
                // whenever the normalized document type is anything other than Bekleyen Teklif, so
                // only plain quotes, including ones sent as sales invoices, can become external
                // quotes.
                bool isHarici = string.Equals(req.TeklifTuru, "HariciTeklif", StringComparison.OrdinalIgnoreCase) ||
                                string.Equals(req.TeklifTuru, "Harici Teklif", StringComparison.OrdinalIgnoreCase);
                string belgeTipi = NormalizeBelgeTipi(req.BelgeTipi);
                if (!string.Equals(belgeTipi, "Bekleyen Teklif", StringComparison.OrdinalIgnoreCase))
                {
                    isHarici = false;
                }
                
                // External quotes are stored with BelgeTipi Harici Teklif and TeklifTuru
                // HariciTeklif. All others use BekleyenTeklif as TeklifTuru and keep the
                // normalized BelgeTipi, which TeklifOnayla later uses to choose its path.
                if (isHarici) belgeTipi = "Harici Teklif";
                string dbTur = isHarici ? "HariciTeklif" : "BekleyenTeklif";

                string cleanCariAdi = (req.MusteriAdi ?? "").Trim().ToUpper(new CultureInfo("tr-TR"));
                // Document types beginning with Alış make any newly created card a Tedarikçi; all
                // others make it a Müşteri.
                string defaultCariTipi = belgeTipi.StartsWith("Alış", StringComparison.OrdinalIgnoreCase) ? "Tedarikçi" : "Müşteri";

                // CariID çözümle (bilgi amaçlı harici ise CariID atama!)
                int? cariId = (req.CariID.HasValue && req.CariID.Value > 0) ? req.CariID.Value : (int?)null;
                // A blank name with no CariID leaves the quote without a card. Informational
                // external quotes (BilgiCarisizHariciMi together with an external type) only look
                // the name up and keep CariID null when no card matches. Every other named quote
                // finds or creates a card through MusteriBulVeyaOlustur on this transaction.
                if (cariId == null && !string.IsNullOrWhiteSpace(cleanCariAdi))
                {
                    if (req.BilgiCarisizHariciMi && isHarici)
                    {
                        using (var findCmd = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE AdSoyad = @ad", conn, tran))
                        {
                            findCmd.Parameters.AddWithValue("@ad", cleanCariAdi);
                            var res = findCmd.ExecuteScalar();
                            if (res != null && res != DBNull.Value) cariId = Convert.ToInt32(res);
                        }
                    }
                    else
                    {
                        int bulunanId = MusteriBulVeyaOlustur(cleanCariAdi, conn, tran, defaultCariTipi);
                        if (bulunanId > 0) cariId = bulunanId;
                    }
                }

                // The header depot is the request's positive DepoID, otherwise the default from
                // StokDepoServisi. A value of zero or less is stored as NULL further down.
                int depoId = req.DepoID.HasValue && req.DepoID.Value > 0 ? req.DepoID.Value : StokDepoServisi.VarsayilanDepoIdGetir(conn, tran);
                decimal araToplam = 0, toplamKdv = 0, genelToplam = 0;

                foreach (var k in req.Kalemler)
                {
                    // Each amount takes the client's value when it is positive, otherwise it is
                    // derived. For 2 units at 50 with 10% discount and 20% VAT: net is 2 × 50 ×
                    // 0.9 = 90, VAT is 90 × 0.2 = 18, and the total is 108. A value sent as zero
                    // is treated exactly like one not sent.
                    decimal net = k.NetTutar > 0 ? k.NetTutar : (k.Miktar * k.BirimFiyat) * (1 - (k.IskontoOrani / 100m));
                    decimal kdv = k.KdvTutari > 0 ? k.KdvTutari : (net * (k.KdvOrani / 100m));
                    decimal toplam = k.ToplamTutar > 0 ? k.ToplamTutar : (net + kdv);

                    araToplam += net;
                    toplamKdv += kdv;
                    genelToplam += toplam;
                }

                string prefix = isHarici ? "HTEK-" : "TEK-";
                // The quote number is the prefix plus local time to the millisecond in
                // yyyyMMddHHmmssfff form, which is 17 digits. TeklifOnayla reuses it as FisNo and
                // EmirNo, and in ledger descriptions.
                string teklifNo = prefix + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                // A missing Tarih falls back to now. The same date later becomes the fiş date when
                // a document-type quote is approved.
                DateTime tarih = req.Tarih ?? DateTime.Now;

                int teklifId;
                // The header goes in as Bekliyor, the only status TeklifOnayla accepts. Its
                // identity comes back through SCOPE_IDENTITY so the lines can reference it. Blank
                // optional text fields are stored as NULL.
                using (var cmd = new SqlCommand(@"
                    INSERT INTO dbo.SahaTeklifleri
                        (TeklifNo, TeklifTuru, BelgeTipi, Tarih, CariID, MobilCariAdi, DepoID, AraToplam, ToplamKdv, GenelToplam, OdemeSekli, AlinanOdeme, Olusturan, Aciklama, Durum)
                    VALUES
                        (@tno, @ttur, @btipi, @tar, @cid, @mcari, @did, @ara, @kdv, @genel, @odm, @alinan, @olusturan, @ack, N'Bekliyor');
                    SELECT SCOPE_IDENTITY();", conn, tran))
                {
                    cmd.Parameters.AddWithValue("@tno", teklifNo);
                    cmd.Parameters.AddWithValue("@ttur", dbTur);
                    cmd.Parameters.AddWithValue("@btipi", belgeTipi);
                    cmd.Parameters.AddWithValue("@tar", tarih);
                    cmd.Parameters.AddWithValue("@cid", (object)cariId ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@mcari", string.IsNullOrWhiteSpace(cleanCariAdi) ? (object)DBNull.Value : cleanCariAdi);
                    cmd.Parameters.AddWithValue("@did", depoId > 0 ? (object)depoId : DBNull.Value);
                    cmd.Parameters.AddWithValue("@ara", araToplam);
                    cmd.Parameters.AddWithValue("@kdv", toplamKdv);
                    cmd.Parameters.AddWithValue("@genel", genelToplam);
                    cmd.Parameters.AddWithValue("@odm", string.IsNullOrWhiteSpace(req.OdemeSekli) ? (object)DBNull.Value : req.OdemeSekli);
                    cmd.Parameters.AddWithValue("@alinan", req.AlinanOdeme);
                    cmd.Parameters.AddWithValue("@olusturan", string.IsNullOrWhiteSpace(req.Olusturan) ? (object)DBNull.Value : req.Olusturan);
                    cmd.Parameters.AddWithValue("@ack", string.IsNullOrWhiteSpace(req.Aciklama) ? (object)DBNull.Value : req.Aciklama);

                    teklifId = Convert.ToInt32(cmd.ExecuteScalar());
                }

                foreach (var k in req.Kalemler)
                {
                    // Line names are cleaned of delivery tags and uppercased with Turkish rules. A
                    // line whose name is empty after cleaning is not inserted.
                    string urunAdi = TemizleHareketAciklamasi(k.UrunAdi).ToUpper(new CultureInfo("tr-TR"));
                    if (string.IsNullOrWhiteSpace(urunAdi)) continue;

                    int? sId = (k.StokID.HasValue && k.StokID.Value > 0) ? k.StokID.Value : (int?)null;
                    // Without a positive StokID, the stock is looked up by exact name or, when a
                    // barcode is given, by barcode; the empty-string test keeps a blank barcode
                    // from matching. No stock card is created here, so an unmatched line is saved
                    // with a NULL StokID. TeklifOnayla resolves or creates that stock when the
                    // quote is approved.
                    if (sId == null)
                    {
                        // Stok bul/oluştur
                        using (var sCmd = new SqlCommand("SELECT TOP 1 StokID FROM Stoklar WHERE StokAdi = @ad OR (@barkod <> '' AND Barkod = @barkod)", conn, tran))
                        {
                            sCmd.Parameters.AddWithValue("@ad", urunAdi);
                            sCmd.Parameters.AddWithValue("@barkod", (k.Barkod ?? "").Trim());
                            var res = sCmd.ExecuteScalar();
                            if (res != null && res != DBNull.Value) sId = Convert.ToInt32(res);
                        }
                    }

                    // The line depot replaces the header depot only when it is positive. Otherwise
                    // the header depot, possibly the default, is stored on the line.
                    int kDepoId = (k.DepoID.HasValue && k.DepoID.Value > 0) ? k.DepoID.Value : depoId;
                    // Uses the same rules as the totals loop, so each stored line carries the
                    // amounts that were summed into the header.
                    decimal kNet = k.NetTutar > 0 ? k.NetTutar : (k.Miktar * k.BirimFiyat) * (1 - (k.IskontoOrani / 100m));
                    decimal kKdv = k.KdvTutari > 0 ? k.KdvTutari : (kNet * (k.KdvOrani / 100m));
                    decimal kToplam = k.ToplamTutar > 0 ? k.ToplamTutar : (kNet + kKdv);

                    using (var kCmd = new SqlCommand(@"
                        INSERT INTO dbo.SahaTeklifKalemleri
                            (TeklifID, StokID, DepoID, Barkod, UrunAdi, Birim, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar)
                        VALUES
                            (@tid, @sid, @did, @barkod, @urun, @birim, @mik, @bf, @isk, @kdvO, @net, @kdvT, @tut);", conn, tran))
                    {
                        kCmd.Parameters.AddWithValue("@tid", teklifId);
                        kCmd.Parameters.AddWithValue("@sid", (object)sId ?? DBNull.Value);
                        kCmd.Parameters.AddWithValue("@did", kDepoId > 0 ? (object)kDepoId : DBNull.Value);
                        kCmd.Parameters.AddWithValue("@barkod", string.IsNullOrWhiteSpace(k.Barkod) ? (object)DBNull.Value : k.Barkod.Trim());
                        kCmd.Parameters.AddWithValue("@urun", urunAdi);
                        kCmd.Parameters.AddWithValue("@birim", string.IsNullOrWhiteSpace(k.Birim) ? "Adet" : k.Birim);
                        kCmd.Parameters.AddWithValue("@mik", k.Miktar);
                        kCmd.Parameters.AddWithValue("@bf", k.BirimFiyat);
                        kCmd.Parameters.AddWithValue("@isk", k.IskontoOrani);
                        kCmd.Parameters.AddWithValue("@kdvO", k.KdvOrani);
                        kCmd.Parameters.AddWithValue("@net", kNet);
                        kCmd.Parameters.AddWithValue("@kdvT", kKdv);
                        kCmd.Parameters.AddWithValue("@tut", kToplam);
                        kCmd.ExecuteNonQuery();
                    }
                }

                // Commits only when this method began the transaction. A caller's transaction
                // stays open, and the returned ids are valid only once the caller commits.
                if (ownTran) tran.Commit();
                return (teklifId, teklifNo);
            }
            catch
            {
                // Any error from Rollback is swallowed, so the exception rethrown is the original
                // one.
                if (ownTran && tran != null)
                {
                    try { tran.Rollback(); } catch { }
                }
                throw;
            }
            finally
            {
                if (ownConn && conn != null) conn.Dispose();
            }
        }

        /// <summary>
        /// Deletes a quote's lines and then its header in one batch, whatever the quote's status.
        /// Ids of zero or less are ignored. A given connection is used as it is, without being
        /// opened, and the optional transaction is attached to the command.
        /// </summary>
        public static void TeklifSil(int teklifId, SqlConnection extConn = null, SqlTransaction extTran = null)
        {
            if (teklifId <= 0) return;
            var ownConn = extConn == null;
            SqlConnection conn = extConn;
            try
            {
                if (conn == null)
                {
                    conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                    conn.Open();
                }
                using (var cmd = new SqlCommand("DELETE FROM dbo.SahaTeklifKalemleri WHERE TeklifID = @id; DELETE FROM dbo.SahaTeklifleri WHERE TeklifID = @id;", conn, extTran))
                {
                    cmd.Parameters.AddWithValue("@id", teklifId);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (ownConn && conn != null) conn.Dispose();
            }
        }

        /// <summary>
        /// Marks a quote Iptal only while it is still Bekliyor, in a single conditional update.
        /// Approved or already cancelled quotes are left unchanged. The method reports nothing
        /// either way, so a caller that needs the outcome must re-read the status.
        /// </summary>
        public static void TeklifIptalEt(int teklifId, SqlConnection extConn = null, SqlTransaction extTran = null)
        {
            if (teklifId <= 0) return;
            var ownConn = extConn == null;
            SqlConnection conn = extConn;
            try
            {
                if (conn == null)
                {
                    conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                    conn.Open();
                }
                using (var cmd = new SqlCommand("UPDATE dbo.SahaTeklifleri SET Durum = N'Iptal' WHERE TeklifID = @id AND Durum = N'Bekliyor';", conn, extTran))
                {
                    cmd.Parameters.AddWithValue("@id", teklifId);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (ownConn && conn != null) conn.Dispose();
            }
        }

        /// <summary>
        /// One quote line, either sent by the client or read back from SahaTeklifKalemleri. A zero
        /// NetTutar, KdvTutari or ToplamTutar tells the calculations in this class to derive that
        /// amount from quantity, price and rates. Miktar defaults to 1 and Birim to Adet.
        /// </summary>
        public class TeklifKalemDto
        {
            public int TeklifKalemID { get; set; }
            public int? StokID { get; set; }
            public int? DepoID { get; set; }
            public decimal BirimFiyat { get; set; }
            public decimal IskontoOrani { get; set; }
            public decimal KdvOrani { get; set; }
            public decimal NetTutar { get; set; }
            public decimal KdvTutari { get; set; }
            public decimal ToplamTutar { get; set; }
            public string Barkod { get; set; } = string.Empty;
            public string UrunAdi { get; set; } = string.Empty;
            public string Birim { get; set; } = "Adet";
            public decimal Miktar { get; set; } = 1m;
        }

        /// <summary>
        /// Input to TeklifOlustur. CariID and DepoID count only when positive, BelgeTipi is
        /// normalized before use, and BilgiCarisizHariciMi stops an external quote from creating a
        /// new customer card. TeklifTuru decides external status only for plain quote types.
        /// </summary>
        public class TeklifOlusturRequest
        {
            public int? CariID { get; set; }
            public int? DepoID { get; set; }
            public decimal AlinanOdeme { get; set; }
            public DateTime? Tarih { get; set; }
            public bool BilgiCarisizHariciMi { get; set; }
            public string TeklifTuru { get; set; } = "BekleyenTeklif";
            public string BelgeTipi { get; set; } = "Bekleyen Teklif";
            public string MusteriAdi { get; set; } = string.Empty;
            public string Olusturan { get; set; } = string.Empty;
            public string OdemeSekli { get; set; } = string.Empty;
            public string Aciklama { get; set; } = string.Empty;
            public List<TeklifKalemDto> Kalemler { get; set; } = new List<TeklifKalemDto>();
        }

        /// <summary>
        /// One planned loading line for FisYuklemeEmriOlustur. Each id links the line back to a
        /// ledger movement, fiş, fiş line or quote line, and is stored as NULL when absent. Lines
        /// with Miktar of zero or less are dropped before anything is written.
        /// </summary>
        public class YuklemeKalemInput
        {
            public int? CariHareketID { get; set; }
            public int? FisID { get; set; }
            public int? FisKalemID { get; set; }
            public int? TeklifKalemID { get; set; }
            public int? StokID { get; set; }
            public int? DepoID { get; set; }
            public string UrunAdi { get; set; } = string.Empty;
            public string Birim { get; set; } = "Adet";
            public decimal Miktar { get; set; }
            public decimal BirimFiyat { get; set; }
            public decimal KdvOrani { get; set; }
        }

        /// <summary>
        /// Writes a loading order header and its lines on the caller's connection and transaction,
        /// without opening, committing or rolling back. It returns the new EmirID, or 0 when no
        /// usable line was given, in which case nothing is written at all.
        /// </summary>
        public static int FisYuklemeEmriOlustur(
            int? fisId,
            int? teklifId,
            int? cariId,
            string kaynakTuru,
            string emirNo,
            DateTime tarih,
            string olusturan,
            string aciklama,
            IEnumerable<YuklemeKalemInput> kalemler,
            SqlConnection conn,
            SqlTransaction tran)
        {
            if (conn == null) throw new ArgumentNullException(nameof(conn));
            
            // Null entries and non-positive quantities are filtered before the header insert, so
            // an order is never created without at least one line. A null sequence is treated as
            // empty.
            var liste = (kalemler?.Where(k => k != null && k.Miktar > 0).ToList()) ?? new List<YuklemeKalemInput>();
            if (liste.Count == 0) return 0;

            int emirId;
            using (var cmd = new SqlCommand(@"
                INSERT INTO dbo.YuklemeEmirleri
                    (EmirNo, KaynakTuru, KaynakFisID, KaynakTeklifID, CariID, Tarih, Olusturan, Aciklama, Durum)
                VALUES
                    (@eno, @kaynak, @fid, @tid, @cid, @tar, @olusturan, @ack, N'Bekliyor');
                SELECT SCOPE_IDENTITY();", conn, tran))
            {
                // A blank order number becomes EMR- plus a millisecond timestamp, and a blank
                // source type becomes Fis. TeklifOnayla passes the quote number and either Fis or
                // SahaTeklif.
                cmd.Parameters.AddWithValue("@eno", string.IsNullOrWhiteSpace(emirNo) ? "EMR-" + DateTime.Now.ToString("yyyyMMddHHmmssfff") : emirNo);
                cmd.Parameters.AddWithValue("@kaynak", string.IsNullOrWhiteSpace(kaynakTuru) ? "Fis" : kaynakTuru);
                cmd.Parameters.AddWithValue("@fid", (object)fisId ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@tid", (object)teklifId ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@cid", (object)cariId ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@tar", tarih);
                cmd.Parameters.AddWithValue("@olusturan", string.IsNullOrWhiteSpace(olusturan) ? (object)DBNull.Value : olusturan);
                cmd.Parameters.AddWithValue("@ack", string.IsNullOrWhiteSpace(aciklama) ? (object)DBNull.Value : aciklama);
                emirId = Convert.ToInt32(cmd.ExecuteScalar());
            }

            foreach (var k in liste)
            {
                var urunAdi = TemizleHareketAciklamasi(k.UrunAdi);
                // Names are cleaned of tags but keep their case. Each line starts with planned and
                // remaining equal to the quantity and nothing delivered, in Bekliyor. For example,
                // 5 planned gives TeslimEdilenMiktar 0 and KalanMiktar 5.
                using (var cmd = new SqlCommand(@"
                    INSERT INTO dbo.YuklemeEmriKalemleri
                        (EmirID, CariHareketID, FisID, FisKalemID, TeklifKalemID, StokID, DepoID, UrunAdi, Birim, PlanlananMiktar, TeslimEdilenMiktar, KalanMiktar, BirimFiyat, KdvOrani, Durum)
                    VALUES
                        (@eid, @chid, @fid, @fkid, @tkid, @sid, @did, @urun, @birim, @mik, 0, @mik, @bf, @kdv, N'Bekliyor');", conn, tran))
                {
                    cmd.Parameters.AddWithValue("@eid", emirId);
                    cmd.Parameters.AddWithValue("@chid", (object)k.CariHareketID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@fid", (object)k.FisID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@fkid", (object)k.FisKalemID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@tkid", (object)k.TeklifKalemID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@sid", (object)k.StokID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@did", (object)k.DepoID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@urun", urunAdi);
                    cmd.Parameters.AddWithValue("@birim", string.IsNullOrWhiteSpace(k.Birim) ? "Adet" : k.Birim);
                    cmd.Parameters.AddWithValue("@mik", k.Miktar);
                    cmd.Parameters.AddWithValue("@bf", k.BirimFiyat);
                    cmd.Parameters.AddWithValue("@kdv", k.KdvOrani);
                    cmd.ExecuteNonQuery();
                }
            }

            // The id is the header identity read above. It is meaningful only if the caller
            // commits the transaction.
            return emirId;
        }

        /// <summary>
        /// Teklifi onaylar ve teslimat emri/stok/cari hareketleri atomik islemle olusturur.
        /// </summary>
        public static (bool OK, string Mesaj, int EmirID) TeklifOnayla(
            int teklifId,
            string secilenYontem,
            decimal tahsilTutar,
            bool iskontoUygula,
            decimal iskontoTutar,
            bool yuklemeyeGonder,
            string onaylayanKullanici,
            int kullaniciId = 1)
        {
            // An invalid id returns a failure tuple. Schema upkeep runs before the connection
            // opens and sits outside the try block, so a failure there throws instead of becoming
            // a tuple.
            if (teklifId <= 0) return (false, "Geçersiz teklif seçimi.", 0);
            Yol1SemasiniGarantile(null, null, false);

            using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                // Everything from the header read to the status update shares this transaction, so
                // an approval posts either all of its rows or none of them. Each early return
                // rolls back first.
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        // 1) Teklifi oku
                        string teklifNo = string.Empty;
                        string belgeTipi = "Bekleyen Teklif";
                        int cariId = 0;
                        string cariOzel = string.Empty;
                        int? depoId = null;
                        string aciklama = string.Empty;
                        string durum = string.Empty;
                        decimal ara = 0, kdv = 0, genel = 0;
                        DateTime teklifTarih = DateTime.Now;

                        // UPDLOCK with HOLDLOCK keeps the quote row locked until the transaction
                        // ends. A second approval of the same quote therefore waits, then sees a
                        // status other than Bekliyor. Blank or NULL BelgeTipi, which rows that
                        // predate the column hold, is read as Bekleyen Teklif.
                        using (var cmd = new SqlCommand(@"
                    SELECT TeklifNo, TeklifTuru, COALESCE(NULLIF(LTRIM(RTRIM(BelgeTipi)), N''), N'Bekleyen Teklif') AS BelgeTipi,
                           Tarih, CariID, MobilCariAdi, DepoID, Aciklama, Durum, AraToplam, ToplamKdv, GenelToplam
                    FROM dbo.SahaTeklifleri WITH (UPDLOCK, HOLDLOCK)
                    WHERE TeklifID = @tid", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@tid", teklifId);
                            using (var rd = cmd.ExecuteReader())
                            {
                                if (!rd.Read())
                                {
                                    tran.Rollback();
                                    return (false, "Teklif kaydı bulunamadı.", 0);
                                }

                                teklifNo = rd["TeklifNo"]?.ToString() ?? "";
                                // The stored type is normalized again, so older spellings still
                                // pick the right path below.
                                belgeTipi = NormalizeBelgeTipi(rd["BelgeTipi"]?.ToString());
                                if (rd["Tarih"] != DBNull.Value) teklifTarih = Convert.ToDateTime(rd["Tarih"]);
                                cariId = rd["CariID"] != DBNull.Value ? Convert.ToInt32(rd["CariID"]) : 0;
                                cariOzel = rd["MobilCariAdi"]?.ToString() ?? "";
                                depoId = rd["DepoID"] != DBNull.Value ? Convert.ToInt32(rd["DepoID"]) : (int?)null;
                                aciklama = rd["Aciklama"]?.ToString() ?? "";
                                durum = rd["Durum"]?.ToString() ?? "";
                                ara = rd["AraToplam"] != DBNull.Value ? Convert.ToDecimal(rd["AraToplam"]) : 0;
                                kdv = rd["ToplamKdv"] != DBNull.Value ? Convert.ToDecimal(rd["ToplamKdv"]) : 0;
                                genel = rd["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(rd["GenelToplam"]) : 0;
                            }
                        }

                        // Only Bekliyor quotes can be approved. Approved or cancelled ones return
                        // a failure naming the current status, and nothing is written.
                        if (!string.Equals(durum, "Bekliyor", StringComparison.OrdinalIgnoreCase))
                        {
                            tran.Rollback();
                            return (false, "Bu teklif zaten '" + durum + "' durumundadır.", 0);
                        }

                        // Quote-like types take the order path further down, and every other
                        // normalized type takes the document path that creates a fiş. Harici
                        // Teklif arrives here exactly as TeklifOlustur stored it, since
                        // NormalizeBelgeTipi passes it through unchanged.
                        bool istekOzelDurumu = string.IsNullOrWhiteSpace(belgeTipi) ||
                            string.Equals(belgeTipi, "Bekleyen Teklif", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(belgeTipi, "Harici Teklif", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(belgeTipi, "Satış Fatura", StringComparison.OrdinalIgnoreCase);
                        string defaultCariTipi = belgeTipi.StartsWith("Alış", StringComparison.OrdinalIgnoreCase) ? "Tedarikçi" : "Müşteri";

                        // Cari yoksa, standart MusteriBulVeyaOlustur ile otomatik oluştur/bul
                        if (cariId <= 0)
                        {
                            // A quote without a card gets one by its recorded name, or the card
                            // GENEL MÜŞTERİ when no name was stored. Alış types make a new card a
                            // Tedarikçi. On this path cariId is positive from here on.
                            int bulunanCari = MusteriBulVeyaOlustur(string.IsNullOrWhiteSpace(cariOzel) ? "GENEL MÜŞTERİ" : cariOzel, conn, tran, defaultCariTipi);
                            if (bulunanCari <= 0)
                            {
                                tran.Rollback();
                                return (false, "Cari kartı oluşturulamadı.", 0);
                            }
                            cariId = bulunanCari;
                        }

                        // 2) Teklif kalemleri
                        var kalemler = new List<TeklifKalemDto>();
                        // Lines are read in insertion order, so fiş lines, ledger rows and loading
                        // lines follow the quote's original line order.
                        using (var cmd = new SqlCommand(@"
                    SELECT TeklifKalemID, StokID, DepoID, Barkod, UrunAdi, Birim, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar
                    FROM dbo.SahaTeklifKalemleri
                    WHERE TeklifID = @tid
                    ORDER BY TeklifKalemID", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@tid", teklifId);
                            using (var rd = cmd.ExecuteReader())
                            {
                                while (rd.Read())
                                {
                                    kalemler.Add(new TeklifKalemDto
                                    {
                                        TeklifKalemID = Convert.ToInt32(rd["TeklifKalemID"]),
                                        StokID = rd["StokID"] != DBNull.Value ? Convert.ToInt32(rd["StokID"]) : (int?)null,
                                        DepoID = rd["DepoID"] != DBNull.Value ? Convert.ToInt32(rd["DepoID"]) : (int?)null,
                                        Barkod = rd["Barkod"]?.ToString() ?? "",
                                        UrunAdi = rd["UrunAdi"]?.ToString() ?? "",
                                        Birim = rd["Birim"]?.ToString() ?? "Adet",
                                        Miktar = Convert.ToDecimal(rd["Miktar"]),
                                        BirimFiyat = Convert.ToDecimal(rd["BirimFiyat"]),
                                        IskontoOrani = rd["IskontoOrani"] != DBNull.Value ? Convert.ToDecimal(rd["IskontoOrani"]) : 0,
                                        KdvOrani = rd["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(rd["KdvOrani"]) : 0,
                                        NetTutar = rd["NetTutar"] != DBNull.Value ? Convert.ToDecimal(rd["NetTutar"]) : 0,
                                        KdvTutari = rd["KdvTutari"] != DBNull.Value ? Convert.ToDecimal(rd["KdvTutari"]) : 0,
                                        ToplamTutar = rd["ToplamTutar"] != DBNull.Value ? Convert.ToDecimal(rd["ToplamTutar"]) : 0
                                    });
                                }
                            }
                        }

                        // A missing header depot falls back to the default depot. A blank payment
                        // method is recorded as Veresiye on ledger rows and on the quote.
                        int resolvedDepoId = depoId ?? StokDepoServisi.VarsayilanDepoIdGetir(conn, tran);
                        string dbOdemeSekli = string.IsNullOrWhiteSpace(secilenYontem) ? "Veresiye" : secilenYontem.Trim();
                        
                        DateTime islemZamani = DateTime.Now;
                        string islemZamaniText = islemZamani.ToString("dd.MM.yyyy HH:mm");
                        // The shared note drops external-quote markers, adds (Saha) once, and
                        // appends the method and the approval time. For example, description
                        // "Acil" with method Nakit gives "Acil (Saha) [Nakit] (dd.MM.yyyy HH:mm)"
                        // with the current time filled in. Every fiş, ledger and loading row from
                        // this approval carries it.
                        string cleanReason = (aciklama ?? "").Replace("[Harici Teklif]", "").Replace("Harici Teklif", "").Trim();
                        if (!cleanReason.Contains("(Saha)")) cleanReason += " (Saha)";
                        cleanReason = cleanReason.Trim();
                        string finalNotu = $"{cleanReason} [{dbOdemeSekli}] ({islemZamaniText})".Trim();

                        var teslimatKalemleri = new List<YuklemeKalemInput>();

                        // Document path: a fiş header and lines, stock movements, balance rows for
                        // invoice types, payment and discount rows, and an optional loading order
                        // for sales dispatch notes. The quote is then marked approved with the new
                        // fiş id.
                        if (!istekOzelDurumu)
                        {
                            bool isAlis = string.Equals(belgeTipi, "Alış Fatura", StringComparison.OrdinalIgnoreCase);
                            bool isAlisIrs = string.Equals(belgeTipi, "Alış İrsaliye", StringComparison.OrdinalIgnoreCase);
                            bool isSatisIade = string.Equals(belgeTipi, "Satış İade Fatura", StringComparison.OrdinalIgnoreCase);
                            bool isAlisIade = string.Equals(belgeTipi, "Alış İade Fatura", StringComparison.OrdinalIgnoreCase);
                            bool isSatisIrs = string.Equals(belgeTipi, "Satış İrsaliye", StringComparison.OrdinalIgnoreCase);

                            // Stock enters for purchase invoices, purchase dispatch notes and
                            // sales returns. Sales dispatch notes and purchase returns remove
                            // stock.
                            string depoHareketTipi = (isAlis || isAlisIrs || isSatisIade) ? "GİRİŞ" : "ÇIKIŞ";

                            decimal fAra = 0, fKdv = 0, fGenel = 0;
                            foreach (var k in kalemler)
                            {
                                decimal net = k.NetTutar > 0 ? k.NetTutar : (k.Miktar * k.BirimFiyat) * (1 - (k.IskontoOrani / 100m));
                                decimal kdvT = k.KdvTutari > 0 ? k.KdvTutari : (net * (k.KdvOrani / 100m));
                                decimal top = k.ToplamTutar > 0 ? k.ToplamTutar : (net + kdvT);
                                fAra += net; fKdv += kdvT; fGenel += top;
                            }
                            // Fiş totals are the sums of the line amounts, derived as in
                            // TeklifOlustur. Each sum that is zero or less is replaced by the
                            // total stored on the quote header. For example, lines summing to 0
                            // fall back to GenelToplam read above.
                            if (fGenel <= 0) fGenel = genel;
                            if (fAra <= 0) fAra = ara;
                            if (fKdv <= 0) fKdv = kdv;

                            // 1) Fatura Başlığı Ekle
                            int yeniFisId;
                            // FisNo reuses the quote number and Tarih the quote date, not the
                            // approval time. OUTPUT INSERTED.FisID returns the identity in the
                            // same statement.
                            using (var cmdFis = new SqlCommand(@"
                        INSERT INTO dbo.Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, GenelToplam)
                        OUTPUT INSERTED.FisID
                        VALUES (@tur, @no, @tar, @cid, @depoId, @ack, @ara, @kdv, @genel);", conn, tran))
                            {
                                cmdFis.Parameters.AddWithValue("@tur", belgeTipi);
                                cmdFis.Parameters.AddWithValue("@no", teklifNo);
                                cmdFis.Parameters.AddWithValue("@tar", teklifTarih);
                                cmdFis.Parameters.AddWithValue("@cid", cariId > 0 ? (object)cariId : DBNull.Value);
                                cmdFis.Parameters.AddWithValue("@depoId", resolvedDepoId > 0 ? (object)resolvedDepoId : DBNull.Value);
                                cmdFis.Parameters.AddWithValue("@ack", finalNotu);
                                cmdFis.Parameters.AddWithValue("@ara", fAra);
                                cmdFis.Parameters.AddWithValue("@kdv", fKdv);
                                cmdFis.Parameters.AddWithValue("@genel", fGenel);
                                yeniFisId = Convert.ToInt32(cmdFis.ExecuteScalar());
                            }

                            // 2) Stok/Depo Hareketleri ve FisKalemleri Ekle (Faturanın Sol Tarafı / Müşteri Ekstresi)
                            foreach (var k in kalemler)
                            {
                                string urun = TemizleHareketAciklamasi(k.UrunAdi);
                                // Names are cleaned of tags and cut to 250 characters to fit the
                                // line columns.
                                if (urun.Length > 250) urun = urun.Substring(0, 250);

                                int depo = (k.DepoID.HasValue && k.DepoID.Value > 0) ? k.DepoID.Value : resolvedDepoId;
                                // A stock id missing from the quote line is found or created by
                                // StokDepoServisi on this transaction, so lines saved without a
                                // match in TeklifOlustur get a card here.
                                int sId = (k.StokID.HasValue && k.StokID.Value > 0) ? k.StokID.Value : StokDepoServisi.StokIdBulVeyaOlustur(urun, k.BirimFiyat, k.KdvOrani, k.Barkod, conn, tran);

                                decimal net = k.NetTutar > 0 ? k.NetTutar : (k.Miktar * k.BirimFiyat) * (1 - (k.IskontoOrani / 100m));
                                decimal kdvT = k.KdvTutari > 0 ? k.KdvTutari : (net * (k.KdvOrani / 100m));
                                decimal top = k.ToplamTutar > 0 ? k.ToplamTutar : (net + kdvT);

                                int yeniFisKalemId;
                                using (var cmdK = new SqlCommand(@"
                            INSERT INTO dbo.FisKalemleri
                                (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar, DepoID, StokID)
                            OUTPUT INSERTED.KalemID
                            VALUES
                                (@fid, @barkod, @urun, @mik, @fiy, @isk, @kdvO, @net, @kdvT, @top, @did, @sid);", conn, tran))
                                {
                                    cmdK.Parameters.AddWithValue("@fid", yeniFisId);
                                    cmdK.Parameters.AddWithValue("@barkod", k.Barkod ?? "");
                                    cmdK.Parameters.AddWithValue("@urun", urun);
                                    cmdK.Parameters.AddWithValue("@mik", k.Miktar);
                                    cmdK.Parameters.AddWithValue("@fiy", k.BirimFiyat);
                                    cmdK.Parameters.AddWithValue("@isk", k.IskontoOrani);
                                    cmdK.Parameters.AddWithValue("@kdvO", k.KdvOrani);
                                    cmdK.Parameters.AddWithValue("@net", net);
                                    cmdK.Parameters.AddWithValue("@kdvT", kdvT);
                                    cmdK.Parameters.AddWithValue("@top", top);
                                    cmdK.Parameters.AddWithValue("@did", depo > 0 ? (object)depo : (object)DBNull.Value);
                                    cmdK.Parameters.AddWithValue("@sid", sId > 0 ? (object)sId : (object)DBNull.Value);
                                    // KalemID comes back through OUTPUT. It links the stock
                                    // movement and any loading line to this fiş line.
                                    yeniFisKalemId = Convert.ToInt32(cmdK.ExecuteScalar());
                                }

                                // Stok Hareketi Ekle (SOH)
                                if (sId > 0 && depo > 0 && k.Miktar > 0)
                                {
                                    // A stock movement is written only when stock, depot and
                                    // quantity are all positive. It goes in the direction chosen
                                    // above, referencing the new fiş and fiş line and the
                                    // customer.
                                    StokDepoServisi.StokHareketiKaydet(
                                        sId, depo, depoHareketTipi, belgeTipi, k.Miktar, k.BirimFiyat, top, k.KdvOrani,
                                        yeniFisId, yeniFisKalemId, cariId > 0 ? cariId : (int?)null, belgeTipi + " - " + teklifNo,
                                        (kullaniciId > 0 ? kullaniciId : 1), conn, tran
                                    );
                                }

                                // Sadece yüklemeye gönderilen Satış İrsaliyesi kalemleri Yükleme Noktasına düşer
                                if (isSatisIrs && yuklemeyeGonder)
                                {
                                    // Only lines of a sales dispatch note sent to loading are
                                    // collected. Each is keyed to the fiş, its fiş line and the
                                    // original quote line.
                                    teslimatKalemleri.Add(new YuklemeKalemInput
                                    {
                                        FisID = yeniFisId,
                                        FisKalemID = yeniFisKalemId,
                                        TeklifKalemID = k.TeklifKalemID,
                                        StokID = sId > 0 ? (int?)sId : null,
                                        DepoID = depo > 0 ? (int?)depo : null,
                                        UrunAdi = urun,
                                        Birim = k.Birim,
                                        Miktar = k.Miktar,
                                        BirimFiyat = k.BirimFiyat,
                                        KdvOrani = k.KdvOrani
                                    });
                                }
                            }

                            // 3) Cari Fatura Ekstresi İşleme (İKİ TARAFLI MUHASEBE - RENKLİ EKSTRE)
                            if (belgeTipi.Contains("Fatura", StringComparison.OrdinalIgnoreCase) && cariId > 0)
                            {
                                // Fatura ana bakiye hareketi
                                string chIslem = isAlisIade ? "Borç" : "Alacak";
                                // Balance rows are written only for types containing Fatura, so
                                // dispatch notes change stock but not balances. The amount is the
                                // fiş total, dated with the quote date. Purchase returns post as
                                // Borç, while purchase invoices and sales returns post as Alacak.
                                using (var cmdCh = new SqlCommand(@"
                            INSERT INTO dbo.CariHareketler
                                (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                            VALUES
                                (@cid, @islem, @ack, 1, @tutar, @tutar, @tar, 0, 0, @tutar, @uid, @notu);", conn, tran))
                                {
                                    cmdCh.Parameters.AddWithValue("@cid", cariId);
                                    cmdCh.Parameters.AddWithValue("@islem", chIslem);
                                    cmdCh.Parameters.AddWithValue("@ack", belgeTipi + " - Fiş No: " + teklifNo);
                                    cmdCh.Parameters.AddWithValue("@tutar", fGenel);
                                    cmdCh.Parameters.AddWithValue("@tar", teklifTarih);
                                    cmdCh.Parameters.AddWithValue("@uid", kullaniciId > 0 ? kullaniciId : 1);
                                    cmdCh.Parameters.AddWithValue("@notu", finalNotu);
                                    cmdCh.ExecuteNonQuery();
                                }
                            }

                            // Tahsilatlar/Ödemeler:
                            if (tahsilTutar > 0)
                            {
                                // Payment direction: purchase invoices, purchase dispatch notes
                                // and sales returns are outgoing payments, posted as Borç with
                                // ÖDEMESİ in the text. Everything else is a collection, posted as
                                // Alacak with TAHSİLATI. Descriptions are capped at 250
                                // characters.
                                bool debitIsaretle = isAlis || isAlisIrs || isSatisIade;
                                string chIslemCash = debitIsaretle ? "Borç" : "Alacak";
                                string chAck = debitIsaretle ? $"{belgeTipi.ToUpper(new CultureInfo("tr-TR"))} ÖDEMESİ ({dbOdemeSekli}) - {teklifNo}" : $"{belgeTipi.ToUpper(new CultureInfo("tr-TR"))} TAHSİLATI ({dbOdemeSekli}) - {teklifNo}";
                                if (chAck.Length > 250) chAck = chAck.Substring(0, 250);

                                using (var cmdCh = new SqlCommand(@"
                            INSERT INTO dbo.CariHareketler
                                (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                            VALUES
                                (@cid, @itip, @ack, 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @notu);", conn, tran))
                                {
                                    cmdCh.Parameters.AddWithValue("@cid", cariId);
                                    cmdCh.Parameters.AddWithValue("@itip", chIslemCash);
                                    cmdCh.Parameters.AddWithValue("@ack", chAck);
                                    cmdCh.Parameters.AddWithValue("@tutar", tahsilTutar);
                                    cmdCh.Parameters.AddWithValue("@uid", kullaniciId > 0 ? kullaniciId : 1);
                                    cmdCh.Parameters.AddWithValue("@notu", finalNotu);
                                    cmdCh.ExecuteNonQuery();
                                }

                                // Karşı Muhasebe Kasa Hareketi (GERÇEK KASA KARTI)
                                using (var cmdFindKasa = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE CariTipi = N'Kasa' AND AdSoyad = N'MERKEZ KASA'", conn, tran))
                                {
                                    // The cash side is mirrored onto the Kasa-type card named
                                    // MERKEZ KASA, with the same direction and amount, tagged
                                    // TEKLIF-<id> in IslemNotu. When no such card exists, only the
                                    // customer side is written and approval continues.
                                    var kasaRes = cmdFindKasa.ExecuteScalar();
                                    if (kasaRes != null && kasaRes != DBNull.Value)
                                    {
                                        int kasaCid = Convert.ToInt32(kasaRes);
                                        string kAck = debitIsaretle ? $"Ödeme - {belgeTipi} ({dbOdemeSekli} - {teklifNo})" : $"Tahsilat - {belgeTipi} ({dbOdemeSekli} - {teklifNo})";
                                        using (var cmdKh = new SqlCommand(@"
                                    INSERT INTO dbo.CariHareketler
                                        (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                                    VALUES
                                        (@kcid, @kitip, @kack, 1, @ktutar, @ktutar, GETDATE(), 0, 0, @ktutar, @uid, @ref);", conn, tran))
                                        {
                                            cmdKh.Parameters.AddWithValue("@kcid", kasaCid);
                                            cmdKh.Parameters.AddWithValue("@kitip", chIslemCash);
                                            cmdKh.Parameters.AddWithValue("@kack", kAck.Length > 250 ? kAck.Substring(0, 250) : kAck);
                                            cmdKh.Parameters.AddWithValue("@ktutar", tahsilTutar);
                                            cmdKh.Parameters.AddWithValue("@uid", kullaniciId > 0 ? kullaniciId : 1);
                                            cmdKh.Parameters.AddWithValue("@ref", $"TEKLIF-{teklifId}");
                                            cmdKh.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }

                            // Fatura / Harici Fatura İskonto
                            if (iskontoUygula && iskontoTutar > 0)
                            {
                                // Discount is Borç for purchase invoices and sales returns and
                                // Alacak otherwise. This is a narrower set than the payment rule,
                                // which also counts purchase dispatch notes.
                                string iTip = (isAlis || isSatisIade) ? "Borç" : "Alacak";
                                using (var cmdIs = new SqlCommand(@"
                            INSERT INTO dbo.CariHareketler
                                (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                            VALUES
                                (@cid, @itip, N'İSKONTO', 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @notu);", conn, tran))
                                {
                                    cmdIs.Parameters.AddWithValue("@cid", cariId);
                                    cmdIs.Parameters.AddWithValue("@itip", iTip);
                                    cmdIs.Parameters.AddWithValue("@tutar", iskontoTutar);
                                    cmdIs.Parameters.AddWithValue("@uid", kullaniciId > 0 ? kullaniciId : 1);
                                    cmdIs.Parameters.AddWithValue("@notu", $"{belgeTipi} {teklifNo} İskontosu".Trim());
                                    cmdIs.ExecuteNonQuery();
                                }
                            }

                            int emirID = 0;
                            // A loading order is created only for a sales dispatch note sent to
                            // loading that collected at least one line. EmirID stays 0 otherwise
                            // and is returned as such.
                            if (isSatisIrs && yuklemeyeGonder && teslimatKalemleri.Count > 0)
                            {
                                emirID = FisYuklemeEmriOlustur(yeniFisId, teklifId, (cariId > 0 ? cariId : (int?)null), "Fis", teklifNo, teklifTarih, onaylayanKullanici, finalNotu, teslimatKalemleri, conn, tran);
                            }

                            // Marks the quote approved and records the payment method, the
                            // collected amount and the fiş created, all inside the transaction.
                            using (var cmdConv = new SqlCommand(@"
                        UPDATE dbo.SahaTeklifleri
                        SET CariID = @cid,
                            Durum = N'Onaylandi',
                            OnayTarihi = GETDATE(),
                            OdemeSekli = @yontem,
                            AlinanOdeme = @alinan,
                            OnaylananFisID = @ofis
                        WHERE TeklifID = @tid;", conn, tran))
                            {
                                cmdConv.Parameters.AddWithValue("@cid", cariId);
                                cmdConv.Parameters.AddWithValue("@yontem", dbOdemeSekli);
                                cmdConv.Parameters.AddWithValue("@alinan", tahsilTutar);
                                cmdConv.Parameters.AddWithValue("@ofis", yeniFisId);
                                cmdConv.Parameters.AddWithValue("@tid", teklifId);
                                cmdConv.ExecuteNonQuery();
                            }

                            tran.Commit();
                            // Returning here means the order path below runs only for quote-like
                            // types.
                            return (true, $"{belgeTipi} onaylandı ve Fişler ({teklifNo}) ile stok/cari kayıtlarına işlendi.", emirID);
                        }

                        // 3) Tekliflerin/Siparişlerin Canlıya Alınması (Onay Anı Yaklaşımı)
                        foreach (var k in kalemler)
                        {
                            // Order path: each line becomes a customer Borç ledger row carrying
                            // product, stock and depot, plus an outgoing stock movement. No fiş is
                            // created. Names are cleaned and cut to 250 characters as in the
                            // document path.
                            string urun = TemizleHareketAciklamasi(k.UrunAdi);
                            if (urun.Length > 250) urun = urun.Substring(0, 250);

                            int depo = (k.DepoID.HasValue && k.DepoID.Value > 0) ? k.DepoID.Value : resolvedDepoId;
                            // Missing stock ids are found or created as in the document path.
                            int sId = (k.StokID.HasValue && k.StokID.Value > 0) ? k.StokID.Value : StokDepoServisi.StokIdBulVeyaOlustur(urun, k.BirimFiyat, k.KdvOrani, k.Barkod, conn, tran);

                            // Here the line total falls back to plain quantity times price,
                            // without discount or VAT. For example, 3 units at 40 with no stored
                            // total give 120. A positive stored NetTutar is recorded as net;
                            // otherwise the same total is used.
                            decimal top = k.ToplamTutar > 0 ? k.ToplamTutar : k.Miktar * k.BirimFiyat;

                            // KalanTeslimMiktar starts at the full quantity when the order is sent
                            // to loading, and at 0 otherwise. CariHareketMiktarSenkronizeEt and
                            // GetCariHareketYuklemeDurumu later read this field.
                            decimal kKalan = yuklemeyeGonder ? k.Miktar : 0;
                            int chId;
                            // SCOPE_IDENTITY returns the new movement id. The stock movement and
                            // the loading line use it to point back at this ledger row.
                            using (var cmdCh = new SqlCommand(@"
                        INSERT INTO dbo.CariHareketler
                            (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, DepoID, StokID, KalanTeslimMiktar, TeslimAciklama, IslemNotu)
                        VALUES
                            (@cid, N'Borç', @ack, @mik, @bf, @tutar, GETDATE(), @kdvO, @kdvT, @net, @uid, @did, @sid, @kalan, NULL, @notu);
                        SELECT SCOPE_IDENTITY();", conn, tran))
                            {
                                cmdCh.Parameters.AddWithValue("@cid", cariId);
                                cmdCh.Parameters.AddWithValue("@ack", urun);
                                cmdCh.Parameters.AddWithValue("@mik", k.Miktar);
                                cmdCh.Parameters.AddWithValue("@bf", k.BirimFiyat);
                                cmdCh.Parameters.AddWithValue("@tutar", top);
                                cmdCh.Parameters.AddWithValue("@kdvO", k.KdvOrani);
                                cmdCh.Parameters.AddWithValue("@kdvT", k.KdvTutari);
                                cmdCh.Parameters.AddWithValue("@net", k.NetTutar > 0 ? k.NetTutar : top);
                                cmdCh.Parameters.AddWithValue("@uid", kullaniciId > 0 ? kullaniciId : 1);
                                cmdCh.Parameters.AddWithValue("@did", depo > 0 ? (object)depo : DBNull.Value);
                                cmdCh.Parameters.AddWithValue("@sid", sId > 0 ? (object)sId : DBNull.Value);
                                cmdCh.Parameters.AddWithValue("@kalan", kKalan);
                                cmdCh.Parameters.AddWithValue("@notu", finalNotu);
                                chId = Convert.ToInt32(cmdCh.ExecuteScalar());
                            }

                            // Stok Hareketi Ekle (SOH)
                            if (sId > 0 && depo > 0 && k.Miktar > 0)
                            {
                                // Always an ÇIKIŞ movement of type Saha Siparişi, with no fiş
                                // reference and chId as the last argument. The description adds
                                // the approval note unless that would exceed 250 characters, in
                                // which case only the product name is used. Every line is
                                // collected for loading below, but the order is written only when
                                // yuklemeyeGonder is set.
                                StokDepoServisi.StokHareketiKaydet(
                                    sId, depo,
                                    "ÇIKIŞ", "Saha Siparişi", k.Miktar, k.BirimFiyat, top, k.KdvOrani,
                                    null, null, cariId,
                                    (urun + " (" + finalNotu + ")").Length > 250 ? urun : (urun + " (" + finalNotu + ")"),
                                    kullaniciId > 0 ? kullaniciId : 1,
                                    conn, tran, chId
                                );
                            }

                            // Sadece ŞAHA TEKLİF/SİPARİŞ olanlar Yükleme Noktasına düşer.
                            teslimatKalemleri.Add(new YuklemeKalemInput
                            {
                                CariHareketID = chId,
                                TeklifKalemID = k.TeklifKalemID,
                                StokID = sId > 0 ? (int?)sId : null,
                                DepoID = depo > 0 ? (int?)depo : null,
                                UrunAdi = urun,
                                Birim = k.Birim,
                                Miktar = k.Miktar,
                                BirimFiyat = k.BirimFiyat,
                                KdvOrani = k.KdvOrani
                            });
                        }

                        // Teklifin Onay anında saha/cari ekstresini canlı tutması için Tahsilat/Ödeme ve İskontoyu işle
                        if (tahsilTutar > 0)
                        {
                            // On the order path a collection is always Alacak on the customer. It
                            // is mirrored as Alacak on MERKEZ KASA when that card exists. The
                            // customer row's note names the payment method, and the cash row
                            // carries TEKLIF-<id>.
                            string refNo = $"TEKLIF-{teklifId}";
                            string izahNot = $"SAHA TEKLİF TAHSİLATI ({dbOdemeSekli}) - {teklifNo}";
                            if (izahNot.Length > 250) izahNot = izahNot.Substring(0, 250);

                            using (var cmdCh = new SqlCommand(@"
                        INSERT INTO dbo.CariHareketler
                            (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                        VALUES
                            (@cid, N'Alacak', @ack, 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @notu);", conn, tran))
                            {
                                cmdCh.Parameters.AddWithValue("@cid", cariId);
                                cmdCh.Parameters.AddWithValue("@ack", izahNot);
                                cmdCh.Parameters.AddWithValue("@tutar", tahsilTutar);
                                cmdCh.Parameters.AddWithValue("@uid", kullaniciId > 0 ? kullaniciId : 1);
                                cmdCh.Parameters.AddWithValue("@notu", (cleanReason + " (" + dbOdemeSekli + " Tahsilat)").Trim());
                                cmdCh.ExecuteNonQuery();
                            }

                            // Muhasebe Karşı Kasa Tahsilatı
                            using (var cmdFindKasa = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE CariTipi = N'Kasa' AND AdSoyad = N'MERKEZ KASA'", conn, tran))
                            {
                                var kasaRes = cmdFindKasa.ExecuteScalar();
                                if (kasaRes != null && kasaRes != DBNull.Value)
                                {
                                    int kasaCid = Convert.ToInt32(kasaRes);
                                    using (var cmdKh = new SqlCommand(@"
                                INSERT INTO dbo.CariHareketler
                                    (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                                VALUES
                                    (@kcid, N'Alacak', @kack, 1, @ktutar, @ktutar, GETDATE(), 0, 0, @ktutar, @uid, @ref);", conn, tran))
                                    {
                                        cmdKh.Parameters.AddWithValue("@kcid", kasaCid);
                                        cmdKh.Parameters.AddWithValue("@kack", $"Tahsilat - {dbOdemeSekli} (Teklif: {teklifNo})");
                                        cmdKh.Parameters.AddWithValue("@ktutar", tahsilTutar);
                                        cmdKh.Parameters.AddWithValue("@uid", kullaniciId > 0 ? kullaniciId : 1);
                                        cmdKh.Parameters.AddWithValue("@ref", refNo);
                                        cmdKh.ExecuteNonQuery();
                                    }
                                }
                            }
                        }

                        // On the order path a discount is always Alacak on the customer, with the
                        // quote number and cleaned reason in the note.
                        if (iskontoUygula && iskontoTutar > 0)
                        {
                            using (var cmdIs = new SqlCommand(@"
                        INSERT INTO dbo.CariHareketler
                            (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                        VALUES
                            (@cid, N'Alacak', N'İSKONTO', 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @notu);", conn, tran))
                            {
                                cmdIs.Parameters.AddWithValue("@cid", cariId);
                                cmdIs.Parameters.AddWithValue("@tutar", iskontoTutar);
                                cmdIs.Parameters.AddWithValue("@uid", kullaniciId > 0 ? kullaniciId : 1);
                                cmdIs.Parameters.AddWithValue("@notu", $"Teklif {teklifNo} İskontosu ({cleanReason})".Trim());
                                cmdIs.ExecuteNonQuery();
                            }
                        }

                        // Yükleme Noktası (Saha Teslimatı)
                        int finalEmirID = 0;
                        if (yuklemeyeGonder && teslimatKalemleri.Count > 0)
                        {
                            // This order has no fiş id and source type SahaTeklif, and is dated
                            // with the approval time. Each of its lines points at the ledger
                            // movement created for it above.
                            finalEmirID = FisYuklemeEmriOlustur(
                                null,
                                teklifId,
                                cariId,
                                "SahaTeklif",
                                teklifNo,
                                DateTime.Now,
                                onaylayanKullanici,
                                finalNotu,
                                teslimatKalemleri,
                                conn,
                                tran);
                        }

                        // Teklifi Onayla olarak güncelle
                        using (var cmdConv = new SqlCommand(@"
                    UPDATE dbo.SahaTeklifleri
                    SET CariID = @cid,
                        Durum = N'Onaylandi',
                        OnayTarihi = GETDATE(),
                        OdemeSekli = @yontem,
                        AlinanOdeme = @alinan
                    WHERE TeklifID = @tid;", conn, tran))
                        {
                            // Unlike the document path, OnaylananFisID is left untouched here,
                            // because no fiş exists.
                            cmdConv.Parameters.AddWithValue("@cid", cariId);
                            cmdConv.Parameters.AddWithValue("@yontem", dbOdemeSekli);
                            cmdConv.Parameters.AddWithValue("@alinan", tahsilTutar);
                            cmdConv.Parameters.AddWithValue("@tid", teklifId);
                            cmdConv.ExecuteNonQuery();
                        }

                        tran.Commit();
                        // The returned EmirID is 0 when nothing was sent to loading.
                        return (true, yuklemeyeGonder ? "Sipariş onaylandı ve Yükleme Noktasına gönderildi." : "Sipariş başarıyla onaylandı.", finalEmirID);
                    }
                    catch (Exception ex)
                    {
                        // A failure inside the transaction is rolled back, logged and returned as
                        // a failure tuple carrying the exception message. Callers must check OK
                        // rather than catch.
                        try { tran.Rollback(); } catch { }
                        Logger.Kaydet("Hata", "SahaSiparisYonetimi", "TeklifOnayla hata: " + ex.Message);
                        return (false, "Onay sırasında hata oluştu: " + ex.Message, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Queues one ledger movement for loading. It validates the movement, creates a one-line
        /// loading order for the quantity not yet delivered, and writes that remainder back to the
        /// movement, all in one transaction. Failures come back as a tuple, except those thrown by
        /// schema upkeep before the try block.
        /// </summary>
        public static (bool OK, string Mesaj, int EmirID) CariHareketYuklemeyeGonder(int hareketId, string kullaniciAdi)
        {
            if (hareketId <= 0) return (false, "Geçersiz cari hareket.", 0);
            Yol1SemasiniGarantile(null, null, false);

            using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        int cariId = 0;
                        DateTime tarih = DateTime.Now;
                        string islemTipi = "";
                        string aciklama = "";
                        decimal miktar = 0;
                        decimal birimFiyat = 0;
                        decimal kdvOrani = 0;
                        int? stokId = null;
                        int? depoId = null;

                        // The movement row stays locked until the transaction ends. Two concurrent
                        // requests for the same movement therefore run one after another, and the
                        // second is stopped by the active-order check.
                        using (var cmd = new SqlCommand(@"
                    SELECT CariID, Tarih, IslemTipi, ISNULL(Aciklama, ''), ISNULL(Miktar, 0), ISNULL(BirimFiyat, 0), ISNULL(KdvOrani, 0), StokID, DepoID
                    FROM dbo.CariHareketler WITH (UPDLOCK, HOLDLOCK)
                    WHERE HareketID = @hid", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@hid", hareketId);
                            using (var rd = cmd.ExecuteReader())
                            {
                                if (!rd.Read())
                                {
                                    tran.Rollback();
                                    return (false, "Cari hareket bulunamadı.", 0);
                                }
                                cariId = Convert.ToInt32(rd[0]);
                                tarih = Convert.ToDateTime(rd[1]);
                                islemTipi = rd[2]?.ToString() ?? "";
                                aciklama = rd[3]?.ToString() ?? "";
                                miktar = Convert.ToDecimal(rd[4]);
                                birimFiyat = Convert.ToDecimal(rd[5]);
                                kdvOrani = Convert.ToDecimal(rd[6]);
                                stokId = rd[7] != DBNull.Value ? Convert.ToInt32(rd[7]) : (int?)null;
                                depoId = rd[8] != DBNull.Value ? Convert.ToInt32(rd[8]) : (int?)null;
                            }
                        }

                        string cleanUrunAdi = TemizleHareketAciklamasi(aciklama);
                        // The tag-free description serves as the product name. Turkish uppercasing
                        // turns "tahsilat" into "TAHSİLAT", while the ASCII keywords catch text
                        // typed without Turkish letters. Blank descriptions and descriptions
                        // containing any financial keyword are rejected before anything is
                        // written.
                        string checkUpper = cleanUrunAdi.ToUpper(new CultureInfo("tr-TR"));
                        // Finansal hareketler (Tahsilat, Ödeme, Gelir, Gider, İskonto, Devir) yüklemeye gönderilmez
                        if (string.IsNullOrWhiteSpace(cleanUrunAdi) ||
                            checkUpper.Contains("TAHSİL") || checkUpper.Contains("TAHSIL") ||
                            checkUpper.Contains("ÖDEME") || checkUpper.Contains("ODEME") ||
                            checkUpper.Contains("GELİR") || checkUpper.Contains("GELIR") ||
                            checkUpper.Contains("GİDER") || checkUpper.Contains("GIDER") ||
                            checkUpper.Contains("İSKONTO") || checkUpper.Contains("ISKONTO") ||
                            checkUpper.Contains("DÖNEM ÖNCESİ") || checkUpper.Contains("DÖNEM SONU"))
                        {
                            tran.Rollback();
                            return (false, "Finansal hareketler (Tahsilat, Ödeme, Gelir/Gider, İskonto) yükleme noktasına gönderilemez.", 0);
                        }

                        // A loading line in Bekliyor or KismiTeslim for this movement blocks a
                        // second order. Lines in any other status, such as TeslimEdildi or Iptal,
                        // do not.
                        using (var cmdX = new SqlCommand("SELECT COUNT(1) FROM dbo.YuklemeEmriKalemleri WHERE CariHareketID = @hid AND Durum IN (N'Bekliyor', N'KismiTeslim')", conn, tran))
                        {
                            cmdX.Parameters.AddWithValue("@hid", hareketId);
                            if (Convert.ToInt32(cmdX.ExecuteScalar()) > 0)
                            {
                                tran.Rollback();
                                return (false, "Bu hareket zaten Yükleme Noktasında aktif olarak beklemektedir!", 0);
                            }
                        }

                        decimal mevcutTeslim = 0;
                        // Delivered quantity is the sum of the positive TeslimMiktar rows recorded
                        // against this movement.
                        using (var cmdT = new SqlCommand("SELECT ISNULL(SUM(TeslimMiktar), 0) FROM dbo.TeslimatHareketleri WHERE HareketID = @hid AND TeslimMiktar > 0", conn, tran))
                        {
                            cmdT.Parameters.AddWithValue("@hid", hareketId);
                            mevcutTeslim = Convert.ToDecimal(cmdT.ExecuteScalar());
                        }

                        if (miktar <= 0)
                        {
                            tran.Rollback();
                            return (false, "Miktarı 0 veya negatif olan hareket yüklemeye gönderilemez.", 0);
                        }

                        // The remainder is quantity minus delivered, floored at zero. For example,
                        // 10 with 4 delivered leaves 6, and the order starts as KismiTeslim; with
                        // nothing delivered it leaves 10 and starts as Bekliyor. A fully delivered
                        // movement is rejected.
                        decimal kalanMiktar = Math.Max(0, miktar - mevcutTeslim);
                        if (kalanMiktar <= 0)
                        {
                            tran.Rollback();
                            return (false, "Bu hareketin tüm miktarı zaten teslim edilmiştir!", 0);
                        }

                        int resolvedDepoId = depoId.HasValue && depoId.Value > 0 ? depoId.Value : StokDepoServisi.VarsayilanDepoIdGetir(conn, tran);
                        // A missing depot falls back to the default. A missing stock is found or
                        // created from the cleaned name, with no barcode.
                        int resolvedStokId = stokId.HasValue && stokId.Value > 0 ? stokId.Value : StokDepoServisi.StokIdBulVeyaOlustur(cleanUrunAdi, birimFiyat, kdvOrani, null, conn, tran);

                        string initialStatus = mevcutTeslim > 0 ? "KismiTeslim" : "Bekliyor";

                        int emirId;
                        using (var cmdE = new SqlCommand(@"
                    INSERT INTO dbo.YuklemeEmirleri
                        (EmirNo, KaynakTuru, CariID, Tarih, Olusturan, Aciklama, Durum)
                    VALUES
                        (@eno, N'CariHareket', @cid, @tar, @olusturan, @ack, @durum);
                    SELECT SCOPE_IDENTITY();", conn, tran))
                        {
                            // EmirNo is HRK- plus the movement id, and the header keeps the
                            // movement's own date rather than the current time. A blank user
                            // becomes Ofis.
                            cmdE.Parameters.AddWithValue("@eno", $"HRK-{hareketId}");
                            cmdE.Parameters.AddWithValue("@cid", cariId);
                            cmdE.Parameters.AddWithValue("@tar", tarih);
                            cmdE.Parameters.AddWithValue("@olusturan", string.IsNullOrWhiteSpace(kullaniciAdi) ? "Ofis" : kullaniciAdi);
                            cmdE.Parameters.AddWithValue("@ack", cleanUrunAdi + " (" + islemTipi + ")");
                            cmdE.Parameters.AddWithValue("@durum", initialStatus);
                            emirId = Convert.ToInt32(cmdE.ExecuteScalar());
                        }

                        // The single line records the full quantity as planned and the delivered
                        // and remaining amounts computed above, with unit Adet. Header and line
                        // share the initial status.
                        using (var cmdK = new SqlCommand(@"
                    INSERT INTO dbo.YuklemeEmriKalemleri
                        (EmirID, CariHareketID, StokID, DepoID, UrunAdi, Birim, PlanlananMiktar, TeslimEdilenMiktar, KalanMiktar, BirimFiyat, KdvOrani, Durum)
                    VALUES
                        (@eid, @hid, @sid, @did, @urun, N'Adet', @plan, @teslim, @kalan, @bf, @kdv, @durum);", conn, tran))
                        {
                            cmdK.Parameters.AddWithValue("@eid", emirId);
                            cmdK.Parameters.AddWithValue("@hid", hareketId);
                            cmdK.Parameters.AddWithValue("@sid", resolvedStokId > 0 ? (object)resolvedStokId : DBNull.Value);
                            cmdK.Parameters.AddWithValue("@did", resolvedDepoId > 0 ? (object)resolvedDepoId : DBNull.Value);
                            cmdK.Parameters.AddWithValue("@urun", cleanUrunAdi);
                            cmdK.Parameters.AddWithValue("@plan", miktar);
                            cmdK.Parameters.AddWithValue("@teslim", mevcutTeslim);
                            cmdK.Parameters.AddWithValue("@kalan", kalanMiktar);
                            cmdK.Parameters.AddWithValue("@bf", birimFiyat);
                            cmdK.Parameters.AddWithValue("@kdv", kdvOrani);
                            cmdK.Parameters.AddWithValue("@durum", initialStatus);
                            cmdK.ExecuteNonQuery();
                        }

                        // The movement's description is replaced by its tag-free form, at most 250
                        // characters. Stock and depot are filled only where empty.
                        // KalanTeslimMiktar is set to the remainder so the legacy checks elsewhere
                        // see the movement as queued.
                        using (var cmdU = new SqlCommand(@"
                    UPDATE dbo.CariHareketler
                    SET Aciklama = @temizAck,
                        StokID = COALESCE(StokID, @sid),
                        DepoID = COALESCE(DepoID, @did),
                        KalanTeslimMiktar = @kalan
                    WHERE HareketID = @hid;", conn, tran))
                        {
                            cmdU.Parameters.AddWithValue("@temizAck", cleanUrunAdi.Length > 250 ? cleanUrunAdi.Substring(0, 250) : cleanUrunAdi);
                            cmdU.Parameters.AddWithValue("@sid", resolvedStokId > 0 ? (object)resolvedStokId : DBNull.Value);
                            cmdU.Parameters.AddWithValue("@did", resolvedDepoId > 0 ? (object)resolvedDepoId : DBNull.Value);
                            cmdU.Parameters.AddWithValue("@kalan", kalanMiktar);
                            cmdU.Parameters.AddWithValue("@hid", hareketId);
                            cmdU.ExecuteNonQuery();
                        }

                        tran.Commit();
                        return (true, "Hareket başarıyla Yükleme Noktasına gönderildi!", emirId);
                    }
                    catch (Exception ex)
                    {
                        // Rollback errors are swallowed, and the original failure is logged and
                        // returned as a failure tuple.
                        try { tran.Rollback(); } catch { }
                        Logger.Kaydet("Hata", "SahaSiparisYonetimi", "CariHareketYuklemeyeGonder hata: " + ex.Message);
                        return (false, "Yükleme noktasına gönderilirken hata oluştu: " + ex.Message, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Re-aligns the loading lines and the movement's remaining quantity after the movement's
        /// quantity changes. It runs on the caller's transaction (if any), never commits, and throws if the
        /// new quantity falls below what has already been delivered.
        /// </summary>
        public static void CariHareketMiktarSenkronizeEt(int hareketId, string yeniTemizAciklama, decimal yeniMiktar, decimal yeniBirimFiyat, int? depoId, int? stokId, SqlConnection conn, SqlTransaction tran = null)
        {
            // A non-positive id or a null connection returns quietly, without any check or
            // exception.
            if (hareketId <= 0 || conn == null) return;

            decimal teslimatToplam = 0;
            // First source of delivered quantity: the positive rows in TeslimatHareketleri for
            // this movement.
            using (var cmdTeslim = new SqlCommand("SELECT ISNULL(SUM(TeslimMiktar), 0) FROM dbo.TeslimatHareketleri WHERE HareketID = @hid AND TeslimMiktar > 0", conn, tran))
            {
                cmdTeslim.Parameters.AddWithValue("@hid", hareketId);
                teslimatToplam = Convert.ToDecimal(cmdTeslim.ExecuteScalar());
            }

            decimal yukSevkiyatToplam = 0;
            var emirIds = new List<int>();
            // Second source: TeslimEdilenMiktar on each non-cancelled loading line of this
            // movement. The distinct order ids are kept for the header status refresh below.
            using (var cmdEmir = new SqlCommand("SELECT EmirID, ISNULL(TeslimEdilenMiktar, 0) FROM dbo.YuklemeEmriKalemleri WHERE CariHareketID = @hid AND Durum <> N'Iptal'", conn, tran))
            {
                cmdEmir.Parameters.AddWithValue("@hid", hareketId);
                using (var rd = cmdEmir.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        int eId = Convert.ToInt32(rd[0]);
                        if (!emirIds.Contains(eId)) emirIds.Add(eId);
                        yukSevkiyatToplam += Convert.ToDecimal(rd[1]);
                    }
                }
            }

            decimal dbMiktar = 0;
            decimal dbKalan = 0;
            string dbTeslimAck = "";
            // Current quantity, remainder and delivery note of the movement. A missing row leaves
            // them at zero and empty.
            using (var cmdCur = new SqlCommand("SELECT ISNULL(Miktar, 0), ISNULL(KalanTeslimMiktar, 0), ISNULL(TeslimAciklama, '') FROM dbo.CariHareketler WHERE HareketID = @hid", conn, tran))
            {
                cmdCur.Parameters.AddWithValue("@hid", hareketId);
                using (var rd = cmdCur.ExecuteReader())
                {
                    if (rd.Read())
                    {
                        dbMiktar = Convert.ToDecimal(rd[0]);
                        dbKalan = Convert.ToDecimal(rd[1]);
                        dbTeslimAck = rd[2]?.ToString() ?? "";
                    }
                }
            }

            // LEGACY ONARIMI: Eski legacy kayıtlar (Teslimat Hareketleri tablosu olmadan veya elle 'Teslimat Tamamlandı' denilerek)
            // teslimatToplam=0 keyi nedeniyle kalan/miktar doğrulamasını atlatıyordu. Legacy tanı!
            bool isLegacyComplete = (emirIds.Count == 0) && (dbKalan > 0 || dbTeslimAck.IndexOf("Yükleme", StringComparison.OrdinalIgnoreCase) >= 0 || dbTeslimAck.IndexOf("Yukleme", StringComparison.OrdinalIgnoreCase) >= 0 || dbTeslimAck.IndexOf("Teslim Edildi", StringComparison.OrdinalIgnoreCase) >= 0 || dbTeslimAck.IndexOf("Teslimat", StringComparison.OrdinalIgnoreCase) >= 0);

            // A movement counts as legacy when it has no loading lines but shows a positive
            // remainder, or a delivery note mentioning Yükleme, Yukleme, Teslim Edildi or
            // Teslimat. Delivered is the larger of the two sums, so a quantity recorded in only
            // one place still counts.
            decimal oldTeslimToplam = Math.Max(teslimatToplam, yukSevkiyatToplam);

            // A legacy movement with no recorded deliveries has its delivered quantity inferred as
            // quantity minus remainder. For example, Miktar 10 with KalanTeslimMiktar 4 means 6
            // delivered.
            if (oldTeslimToplam <= 0 && isLegacyComplete && dbMiktar > dbKalan && dbKalan >= 0)
            {
                oldTeslimToplam = dbMiktar - dbKalan;
            }

            // Continuing that example, a new quantity of 5 throws, while 8 goes on with a new
            // remainder of 2. With nothing delivered, any quantity is accepted.
            if (oldTeslimToplam > 0 && yeniMiktar < oldTeslimToplam)
            {
                throw new InvalidOperationException($"Bu hareketten daha önce {oldTeslimToplam:0.##} adet teslimat yapılmıştır. Hareket miktarı teslim edilen adetten ({oldTeslimToplam:0.##}) az olamaz!");
            }

            // The new remainder is floored at zero. For example, a new quantity of 6 with 6
            // delivered gives 0.
            decimal yeniKalan = Math.Max(0, yeniMiktar - oldTeslimToplam);
            string cleanUrunAdi = TemizleHareketAciklamasi(yeniTemizAciklama);

            if (emirIds.Count > 0)
            {
                // Line status: nothing remaining gives TeslimEdildi, something remaining with some
                // delivery gives KismiTeslim, and otherwise Bekliyor.
                string newDurum = yeniKalan <= 0 ? "TeslimEdildi" : (oldTeslimToplam > 0 ? "KismiTeslim" : "Bekliyor");
                // Every non-cancelled line of the movement gets the same planned, delivered and
                // remaining values. An empty cleaned name keeps the old name, and a null depot or
                // stock keeps the stored one.
                using (var cmdUpdEmir = new SqlCommand(@"
                    UPDATE dbo.YuklemeEmriKalemleri
                    SET UrunAdi = CASE WHEN @urun <> '' THEN @urun ELSE UrunAdi END,
                        DepoID = COALESCE(@did, DepoID),
                        StokID = COALESCE(@sid, StokID),
                        BirimFiyat = @bf,
                        PlanlananMiktar = @plan,
                        TeslimEdilenMiktar = @teslim,
                        KalanMiktar = @kalan,
                        Durum = @durum
                    WHERE CariHareketID = @hid AND Durum <> N'Iptal';", conn, tran))
                {
                    cmdUpdEmir.Parameters.AddWithValue("@urun", cleanUrunAdi);
                    cmdUpdEmir.Parameters.AddWithValue("@did", depoId.HasValue ? (object)depoId.Value : DBNull.Value);
                    cmdUpdEmir.Parameters.AddWithValue("@sid", stokId.HasValue ? (object)stokId.Value : DBNull.Value);
                    cmdUpdEmir.Parameters.AddWithValue("@bf", yeniBirimFiyat);
                    cmdUpdEmir.Parameters.AddWithValue("@plan", yeniMiktar);
                    cmdUpdEmir.Parameters.AddWithValue("@teslim", oldTeslimToplam);
                    cmdUpdEmir.Parameters.AddWithValue("@kalan", yeniKalan);
                    cmdUpdEmir.Parameters.AddWithValue("@durum", newDurum);
                    cmdUpdEmir.Parameters.AddWithValue("@hid", hareketId);
                    cmdUpdEmir.ExecuteNonQuery();
                }

                foreach (int emId in emirIds)
                {
                    // Each affected order header is re-derived from its non-cancelled lines. With
                    // no line still holding a remainder it becomes TeslimEdildi and gets a
                    // completion time. Otherwise it becomes KismiTeslim when any line has a
                    // delivery, else Bekliyor, and the completion time is cleared. Cancelled
                    // headers are not touched.
                    using (var cmdCheck = new SqlCommand(@"
                        UPDATE dbo.YuklemeEmirleri
                        SET Durum = CASE
                                WHEN NOT EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri WHERE EmirID = @eid AND Durum <> N'Iptal' AND KalanMiktar > 0) THEN N'TeslimEdildi'
                                WHEN EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri WHERE EmirID = @eid AND Durum <> N'Iptal' AND TeslimEdilenMiktar > 0) THEN N'KismiTeslim'
                                ELSE N'Bekliyor'
                            END,
                            TamamlanmaTarihi = CASE
                                WHEN NOT EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri WHERE EmirID = @eid AND Durum <> N'Iptal' AND KalanMiktar > 0) THEN GETDATE()
                                ELSE NULL
                            END
                        WHERE EmirID = @eid AND Durum <> N'Iptal';", conn, tran))
                    {
                        cmdCheck.Parameters.AddWithValue("@eid", emId);
                        cmdCheck.ExecuteNonQuery();
                    }
                }

                // Keeps the movement's own remainder equal to the value just written to its lines.
                using (var cmdSyncTeslim = new SqlCommand("UPDATE dbo.CariHareketler SET KalanTeslimMiktar = @kalan WHERE HareketID = @hid;", conn, tran))
                {
                    cmdSyncTeslim.Parameters.AddWithValue("@kalan", yeniKalan);
                    cmdSyncTeslim.Parameters.AddWithValue("@hid", hareketId);
                    cmdSyncTeslim.ExecuteNonQuery();
                }
            }
            else if (isLegacyComplete)
            {
                // Legacy movements have no lines, so the state lives on the movement. A remainder
                // of 2 gives "(Yükleme Noktasına Gönderildi) - kalan 2", and zero gives "Teslimat
                // Tamamlandı"; the two regexes match both texts. A movement with no lines that is
                // not legacy gets no write at all.
                string resyncAck = yeniKalan > 0 ? $"(Yükleme Noktasına Gönderildi) - kalan {yeniKalan:0.##}" : "Teslimat Tamamlandı";
                using (var cmdSyncLegacy = new SqlCommand("UPDATE dbo.CariHareketler SET KalanTeslimMiktar = @kalan, TeslimAciklama = @tack WHERE HareketID = @hid;", conn, tran))
                {
                    cmdSyncLegacy.Parameters.AddWithValue("@kalan", yeniKalan);
                    cmdSyncLegacy.Parameters.AddWithValue("@tack", resyncAck);
                    cmdSyncLegacy.Parameters.AddWithValue("@hid", hareketId);
                    cmdSyncLegacy.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Loading status of one ledger movement, as filled by GetCariHareketYuklemeDurumu. At most
        /// one flag is set: HasYol1Order for a real loading line, or HasLegacyOrder when the status
        /// is inferred from the movement's own fields. With neither set, the ids and quantities
        /// stay zero.
        /// </summary>
        public class CariHareketYuklemeDurumu
        {
            public int HareketID { get; set; }
            public bool HasYol1Order { get; set; }
            public bool HasLegacyOrder { get; set; }
            public bool HasAnyOrder => HasYol1Order || HasLegacyOrder;
            public int EmirID { get; set; }
            public int EmirKalemID { get; set; }
            public string EmirNo { get; set; } = string.Empty;
            public string Durum { get; set; } = string.Empty;
            public decimal PlanlananMiktar { get; set; }
            public decimal TeslimEdilenMiktar { get; set; }
            public decimal KalanMiktar { get; set; }
        }

        /// <summary>
        /// Prefers the newest active loading line for the movement and falls back to the movement's
        /// own fields. An id of zero or less returns an empty result without touching the database.
        /// </summary>
        public static CariHareketYuklemeDurumu GetCariHareketYuklemeDurumu(int hareketId, SqlConnection extConn = null)
        {
            var result = new CariHareketYuklemeDurumu { HareketID = hareketId };
            if (hareketId <= 0) return result;
            // The schema check runs on the given connection. The queries below carry no
            // transaction, so the connection must not have a pending local transaction, or
            // SqlClient rejects the commands.
            Yol1SemasiniGarantile(extConn, null, false);

            var ownConn = false;
            SqlConnection conn = extConn;
            try
            {
                if (conn == null)
                {
                    conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
                    conn.Open();
                    ownConn = true;
                }

                // Ordering by EmirKalemID descending picks the most recent line when a movement
                // was queued more than once. A line counts only when neither it nor its header is
                // in Iptal.
                using (var cmd = new SqlCommand(@"
                    SELECT TOP 1 k.EmirKalemID, k.EmirID, e.EmirNo, k.Durum, k.PlanlananMiktar, k.TeslimEdilenMiktar, k.KalanMiktar
                    FROM dbo.YuklemeEmriKalemleri k
                    INNER JOIN dbo.YuklemeEmirleri e ON k.EmirID = e.EmirID
                    WHERE k.CariHareketID = @hid AND k.Durum <> N'Iptal' AND e.Durum <> N'Iptal'
                    ORDER BY k.EmirKalemID DESC;", conn))
                {
                    cmd.Parameters.AddWithValue("@hid", hareketId);
                    using (var rd = cmd.ExecuteReader())
                    {
                        if (rd.Read())
                        {
                            result.HasYol1Order = true;
                            result.EmirKalemID = Convert.ToInt32(rd["EmirKalemID"]);
                            result.EmirID = Convert.ToInt32(rd["EmirID"]);
                            result.EmirNo = rd["EmirNo"]?.ToString() ?? "";
                            result.Durum = rd["Durum"]?.ToString() ?? "";
                            result.PlanlananMiktar = Convert.ToDecimal(rd["PlanlananMiktar"]);
                            result.TeslimEdilenMiktar = Convert.ToDecimal(rd["TeslimEdilenMiktar"]);
                            result.KalanMiktar = Convert.ToDecimal(rd["KalanMiktar"]);
                            // Returns as soon as a real line is found, so the legacy fallback
                            // applies only to movements without one.
                            return result;
                        }
                    }
                }

                using (var cmdLegacy = new SqlCommand(@"
                    SELECT ISNULL(Miktar, 0), ISNULL(KalanTeslimMiktar, 0), ISNULL(TeslimAciklama, ''), ISNULL(Aciklama, '')
                    FROM dbo.CariHareketler WHERE HareketID = @hid;", conn))
                {
                    cmdLegacy.Parameters.AddWithValue("@hid", hareketId);
                    using (var rd = cmdLegacy.ExecuteReader())
                    {
                        if (rd.Read())
                        {
                            decimal miktar = Convert.ToDecimal(rd[0]);
                            decimal kalan = Convert.ToDecimal(rd[1]);
                            string teslimAck = rd[2]?.ToString() ?? "";
                            string aciklama = rd[3]?.ToString() ?? "";

                            // Legacy detection uses a positive remainder, a Yükleme mention in
                            // either text, or a Teslim mention in the delivery note. Delivered is
                            // quantity minus remainder. For example, Miktar 10 with nothing
                            // remaining and the note "Teslimat Tamamlandı" reports 10 delivered
                            // and TeslimEdildi, while any positive remainder reports KismiTeslim.
                            if (kalan > 0 || teslimAck.IndexOf("Yükleme", StringComparison.OrdinalIgnoreCase) >= 0 ||
                                aciklama.IndexOf("Yükleme", StringComparison.OrdinalIgnoreCase) >= 0 ||
                                teslimAck.IndexOf("Teslim", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                result.HasLegacyOrder = true;
                                result.PlanlananMiktar = miktar;
                                result.KalanMiktar = kalan;
                                result.TeslimEdilenMiktar = Math.Max(0, miktar - kalan);
                                result.Durum = kalan > 0 ? "KismiTeslim" : "TeslimEdildi";
                            }
                        }
                    }
                }
            }
            finally
            {
                if (ownConn && conn != null) conn.Dispose();
            }

            return result;
        }
    }
}

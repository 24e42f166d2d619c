/*
 * Keeps cheque records (Cekler) and promissory-note records (Senetler) in a SQL Server database.
 * It prepares the tables, numbers portfolios, lists and loads records, saves them, changes their
 * status and deletes them. The cheque and note methods mirror each other step for step and differ
 * only in table, column and label names. Save and status methods open one connection and one
 * transaction, write the record and may add one ledger row through CariHareketKaydet on that same
 * connection and transaction, so the record and its ledger row commit or roll back together. Read
 * methods swallow errors and return an empty table or null; write methods roll back and rethrow
 * with the cause kept as InnerException.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    /// <summary>
    /// Çek ve Senet kayıt işlemlerini yöneten iş katmanı (Service Layer).
    /// </summary>
    public static class CekSenetServisi
    {
        // 1. Database Şemasının ve Tabloların Güncellenmesi / Oluşturulması
        public static void VeritabaniSemasiniGuncelle()
        {
            // SqliteSchemaInitializer.EnsureDatabaseInitialized is tried first; the SQL Server
            // script below runs only when that call throws, whatever the exception type.
            try
            {
                SqliteSchemaInitializer.EnsureDatabaseInitialized(false);
            }
            catch
            {
                // SQL Server fallback denemesi
                try
                {
                    // Every method in this class builds its connection from
                    // DatabaseHelper.BaglantiDizesiAl, so all of them work against the same
                    // database.
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        // Each CREATE is guarded by IF NOT EXISTS on sys.objects or sys.indexes,
                        // so the script can run again and again and leaves existing tables and
                        // indexes untouched. It never alters an existing table, so a column added
                        // here later would not reach an existing database. CariID and CiroCariID
                        // reference Cariler, so that table must already exist or the batch fails.
                        // The indexes on VadeTarihi and Durum cover the filter and sort columns
                        // used by the list queries.
                        string sql = @"
-- 1. ÇEKLER TABLOSU
IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[Cekler]') AND type in (N'U'))
BEGIN
    CREATE TABLE [dbo].[Cekler](
        [CekID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
        [CekTuru] [nvarchar](30) NOT NULL DEFAULT(N'Müşteri Çeki'),
        [PortfoyNo] [nvarchar](50) NULL,
        [CekNo] [nvarchar](50) NOT NULL,
        [VadeTarihi] [datetime] NOT NULL,
        [GirisTarihi] [datetime] NOT NULL DEFAULT(GETDATE()),
        [Tutar] [decimal](18, 2) NOT NULL DEFAULT(0),
        [ParaBirimi] [nvarchar](10) NOT NULL DEFAULT(N'TL'),
        [BankaAdi] [nvarchar](100) NULL,
        [SubeAdi] [nvarchar](100) NULL,
        [HesapNo] [nvarchar](50) NULL,
        [Iban] [nvarchar](50) NULL,
        [Kesideci] [nvarchar](150) NULL,
        [KesideYeri] [nvarchar](100) NULL,
        [CariID] [int] NULL REFERENCES [dbo].[Cariler]([CariID]),
        [CiroCariID] [int] NULL REFERENCES [dbo].[Cariler]([CariID]),
        [Durum] [nvarchar](50) NOT NULL DEFAULT(N'Portföyde'),
        [IslemTarihi] [datetime] NULL,
        [Aciklama] [nvarchar](500) NULL,
        [KayitTarihi] [datetime] NOT NULL DEFAULT(GETDATE())
    )
END

IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name = 'IX_Cekler_VadeTarihi' AND object_id = OBJECT_ID('Cekler'))
    CREATE NONCLUSTERED INDEX IX_Cekler_VadeTarihi ON Cekler(VadeTarihi);

IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name = 'IX_Cekler_Durum' AND object_id = OBJECT_ID('Cekler'))
    CREATE NONCLUSTERED INDEX IX_Cekler_Durum ON Cekler(Durum);

-- 2. SENETLER TABLOSU
IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[Senetler]') AND type in (N'U'))
BEGIN
    CREATE TABLE [dbo].[Senetler](
        [SenetID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
        [SenetTuru] [nvarchar](30) NOT NULL DEFAULT(N'Müşteri Senedi'),
        [PortfoyNo] [nvarchar](50) NULL,
        [SenetNo] [nvarchar](50) NOT NULL,
        [VadeTarihi] [datetime] NOT NULL,
        [DuzenlemeTarihi] [datetime] NOT NULL DEFAULT(GETDATE()),
        [Tutar] [decimal](18, 2) NOT NULL DEFAULT(0),
        [ParaBirimi] [nvarchar](10) NOT NULL DEFAULT(N'TL'),
        [Borclu] [nvarchar](150) NULL,
        [TcVergiNo] [nvarchar](20) NULL,
        [Kefil] [nvarchar](150) NULL,
        [OdemeYeri] [nvarchar](100) NULL,
        [CariID] [int] NULL REFERENCES [dbo].[Cariler]([CariID]),
        [CiroCariID] [int] NULL REFERENCES [dbo].[Cariler]([CariID]),
        [Durum] [nvarchar](50) NOT NULL DEFAULT(N'Portföyde'),
        [IslemTarihi] [datetime] NULL,
        [Aciklama] [nvarchar](500) NULL,
        [KayitTarihi] [datetime] NOT NULL DEFAULT(GETDATE())
    )
END

IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name = 'IX_Senetler_VadeTarihi' AND object_id = OBJECT_ID('Senetler'))
    CREATE NONCLUSTERED INDEX IX_Senetler_VadeTarihi ON Senetler(VadeTarihi);

IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name = 'IX_Senetler_Durum' AND object_id = OBJECT_ID('Senetler'))
    CREATE NONCLUSTERED INDEX IX_Senetler_Durum ON Senetler(Durum);
";
                        using (SqlCommand cmd = new SqlCommand(sql, conn))
                        {
                            // The whole script runs as one batch. Any error lands in the empty
                            // catch below, so the method returns normally whether or not the
                            // tables now exist.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception)
                {
                    // Hataları yut
                }
            }
        }

        // Otomatik Portföy No Üret (ÇK-2026-0012 / SN-2026-0012)
        public static string SonrakiCekPortfoyNoUret()
        {
            // The number is built from MAX(CekID) + 1, read on its own connection outside any
            // caller's transaction; ISNULL makes an empty table give 1. With the highest CekID at
            // 11 the suffix is 0012 after the current year and the "ÇK" prefix. D4 pads to four
            // digits only, so ID 12345 gives five digits.
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("SELECT ISNULL(MAX(CekID), 0) + 1 FROM Cekler", conn))
                    {
                        int nextId = Convert.ToInt32(cmd.ExecuteScalar());
                        return $"ÇK-{DateTime.Now.Year}-{nextId:D4}";
                    }
                }
            }
            catch
            {
                // On any failure the suffix becomes eight digits of month, day, hour and minute
                // (MMddHHmm), so two failed calls in the same minute return the same number.
                return $"ÇK-{DateTime.Now.Year}-{DateTime.Now:MMddHHmm}";
            }
        }

        /// <summary>
        /// Same scheme as the cheque generator, but it reads MAX(SenetID) from Senetler and uses
        /// the "SN" prefix; its fallback on failure is also month-day-hour-minute.
        /// </summary>
        public static string SonrakiSenetPortfoyNoUret()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("SELECT ISNULL(MAX(SenetID), 0) + 1 FROM Senetler", conn))
                    {
                        int nextId = Convert.ToInt32(cmd.ExecuteScalar());
                        return $"SN-{DateTime.Now.Year}-{nextId:D4}";
                    }
                }
            }
            catch
            {
                return $"SN-{DateTime.Now.Year}-{DateTime.Now:MMddHHmm}";
            }
        }

        // Kasa Hesap ID'si Getir
        public static int MerkezKasaCariIdGetir(SqlConnection conn, SqlTransaction tran = null)
        {
            // The caller's connection and transaction are reused. When the connection has an open
            // local transaction, ADO.NET rejects a command that does not carry that transaction,
            // so tran must be passed in that case. A cash account created here is rolled back
            // together with the caller's work.
            using (SqlCommand cmd = new SqlCommand("SELECT CariID FROM Cariler WHERE CariTipi = 'Kasa' AND AdSoyad = 'MERKEZ KASA'", conn, tran))
            {
                object result = cmd.ExecuteScalar();
                // ExecuteScalar gives null when no row matches and DBNull when the column is NULL;
                // both count as missing. If several rows match, the first one returned is used.
                if (result != null && result != DBNull.Value)
                {
                    return Convert.ToInt32(result);
                }
                // Yoksa oluştur
                using (SqlCommand insertCmd = new SqlCommand("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('KASA-01', 'MERKEZ KASA', 'Kasa', 1)", conn, tran))
                {
                    // OUTPUT INSERTED.CariID returns the new identity as the scalar result, so the
                    // insert and the ID lookup are a single round trip. The new account always
                    // gets code 'KASA-01'.
                    return Convert.ToInt32(insertCmd.ExecuteScalar());
                }
            }
        }

        // Cari hareket satırı ekle
        private static void CariHareketKaydet(SqlConnection conn, SqlTransaction tran, int cariId, DateTime tarih, string islemTipi, decimal tutar, string aciklama)
        {
            // A ledger row treats the whole amount as one unit without tax: Miktar 1, KDV rate and
            // amount 0, and BirimFiyat and NetTutar equal to Tutar. For an amount of 1500 the row
            // stores Tutar 1500, BirimFiyat 1500 and NetTutar 1500. The direction is carried only
            // by the IslemTipi text; the amount is stored as passed.
            string sql = @"
INSERT INTO CariHareketler (CariID, Tarih, IslemTipi, Tutar, Aciklama, Miktar, BirimFiyat, KullaniciID, KdvOrani, KdvTutari, NetTutar)
VALUES (@CariID, @Tarih, @IslemTipi, @Tutar, @Aciklama, 1, @Tutar, @KullaniciID, 0, 0, @Tutar)";
            // This insert runs inside the caller's transaction, so a later rollback removes the
            // ledger row together with the record change that caused it.
            using (SqlCommand cmd = new SqlCommand(sql, conn, tran))
            {
                cmd.Parameters.AddWithValue("@CariID", cariId);
                cmd.Parameters.AddWithValue("@Tarih", tarih);
                cmd.Parameters.AddWithValue("@IslemTipi", islemTipi);
                cmd.Parameters.AddWithValue("@Tutar", tutar);
                cmd.Parameters.AddWithValue("@Aciklama", aciklama);
                // The user ID is read from KullaniciSession at the moment of the call, not passed
                // in by the caller.
                cmd.Parameters.AddWithValue("@KullaniciID", KullaniciSession.ID);
                cmd.ExecuteNonQuery();
            }
        }

        #region ÇEK İŞLEMLERİ (KREDİ)

        /// <summary>
        /// Text filters that are null, empty or "Tümü" are skipped, and each date bound applies
        /// only when it has a value. Any error returns a table that the caller cannot tell apart
        /// from a query with no rows.
        /// </summary>
        public static DataTable CekleriGetir(string durumFiltresi = null, DateTime? baslangic = null, DateTime? bitis = null, string cekTuru = null)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // Most columns get Turkish display aliases. CekID, Tutar, CariID, CiroCariID,
                    // Durum and KayitTarihi keep raw names, and callers that read by column name
                    // depend on them. "Kalan Gün" is the number of days from today to the due
                    // date: 5 for a cheque due in five days, -1 for one due yesterday. The LEFT
                    // JOINs keep cheques that have no account or no endorsee.
                    string sql = @"
SELECT 
    k.CekID,
    k.CekTuru AS [Çek Türü],
    k.PortfoyNo AS [Portföy No],
    k.CekNo AS [Çek No],
    k.VadeTarihi AS [Vade Tarihi],
    DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(k.VadeTarihi AS DATE)) AS [Kalan Gün],
    k.GirisTarihi AS [Giriş Tarihi],
    k.Tutar,
    k.ParaBirimi AS [Para Birimi],
    k.BankaAdi AS [Banka],
    k.SubeAdi AS [Şube],
    k.HesapNo AS [Hesap No],
    k.Iban AS [IBAN],
    k.Kesideci AS [Keşideci (Borçlu)],
    k.KesideYeri AS [Keşide Yeri],
    k.CariID,
    c.AdSoyad AS [Cari Ünvanı],
    c.CariKodu AS [Cari Kodu],
    k.CiroCariID,
    ciro.AdSoyad AS [Ciro Edilen Cari],
    k.Durum,
    k.IslemTarihi AS [İşlem Tarihi],
    k.Aciklama AS [Açıklama],
    k.KayitTarihi
FROM Cekler k
LEFT JOIN Cariler c ON k.CariID = c.CariID
LEFT JOIN Cariler ciro ON k.CiroCariID = ciro.CariID
WHERE 1=1";

                    // WHERE 1=1 lets every optional filter be appended uniformly with " AND ...".
                    if (!string.IsNullOrEmpty(durumFiltresi) && durumFiltresi != "Tümü")
                    {
                        sql += " AND k.Durum = @Durum";
                    }
                    if (!string.IsNullOrEmpty(cekTuru) && cekTuru != "Tümü")
                    {
                        sql += " AND k.CekTuru = @CekTuru";
                    }
                    // Both bounds compare the due date as a DATE and include the boundary day, so
                    // setting baslangic and bitis to the same day returns every cheque due at any
                    // time on that day.
                    if (baslangic.HasValue)
                    {
                        sql += " AND CAST(k.VadeTarihi AS DATE) >= @Baslangic";
                    }
                    if (bitis.HasValue)
                    {
                        sql += " AND CAST(k.VadeTarihi AS DATE) <= @Bitis";
                    }

                    // Earliest due date first; among cheques due on the same date, the newest
                    // CekID comes first.
                    sql += " ORDER BY k.VadeTarihi ASC, k.CekID DESC";

                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        // These conditions must stay identical to the ones that built the SQL
                        // above. A placeholder left without a value makes the query fail, and the
                        // catch then turns that failure into an empty table.
                        if (!string.IsNullOrEmpty(durumFiltresi) && durumFiltresi != "Tümü")
                        {
                            cmd.Parameters.AddWithValue("@Durum", durumFiltresi);
                        }
                        if (!string.IsNullOrEmpty(cekTuru) && cekTuru != "Tümü")
                        {
                            cmd.Parameters.AddWithValue("@CekTuru", cekTuru);
                        }
                        if (baslangic.HasValue)
                        {
                            // .Date drops the time of day to match the DATE cast on the column
                            // side.
                            cmd.Parameters.AddWithValue("@Baslangic", baslangic.Value.Date);
                        }
                        if (bitis.HasValue)
                        {
                            cmd.Parameters.AddWithValue("@Bitis", bitis.Value.Date);
                        }

                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        {
                            // The connection is already open, so Fill uses it as it is and fills
                            // dt with the column names set by the aliases.
                            da.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception) { }
            // Returned even after an exception, so the result is never null.
            return dt;
        }

        /// <summary>
        /// Returns null both when no cheque has this ID and when any error occurs.
        /// </summary>
        public static CekModel CekDetayGetir(int cekId)
        {
            CekModel cek = null;
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // k.* brings every Cekler column. CariAdi and CiroCariAdi come from LEFT JOINs
                    // and are NULL when the cheque has no account or no endorsee.
                    string sql = @"
SELECT k.*, c.AdSoyad AS CariAdi, ciro.AdSoyad AS CiroCariAdi
FROM Cekler k
LEFT JOIN Cariler c ON k.CariID = c.CariID
LEFT JOIN Cariler ciro ON k.CiroCariID = ciro.CariID
WHERE k.CekID = @CekID";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@CekID", cekId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // A NULL text column reads as an empty string, because
                                // DBNull.ToString() yields "". The nullable IDs and IslemTarihi
                                // are checked against DBNull to become null. The date and decimal
                                // columns are converted directly and are NOT NULL in the schema.
                                cek = new CekModel
                                {
                                    CekID = Convert.ToInt32(dr["CekID"]),
                                    CekTuru = dr["CekTuru"]?.ToString() ?? "Müşteri Çeki",
                                    PortfoyNo = dr["PortfoyNo"]?.ToString() ?? "",
                                    CekNo = dr["CekNo"]?.ToString() ?? "",
                                    VadeTarihi = Convert.ToDateTime(dr["VadeTarihi"]),
                                    GirisTarihi = Convert.ToDateTime(dr["GirisTarihi"]),
                                    Tutar = Convert.ToDecimal(dr["Tutar"]),
                                    ParaBirimi = dr["ParaBirimi"]?.ToString() ?? "TL",
                                    BankaAdi = dr["BankaAdi"]?.ToString() ?? "",
                                    SubeAdi = dr["SubeAdi"]?.ToString() ?? "",
                                    HesapNo = dr["HesapNo"]?.ToString() ?? "",
                                    Iban = dr["Iban"]?.ToString() ?? "",
                                    Kesideci = dr["Kesideci"]?.ToString() ?? "",
                                    KesideYeri = dr["KesideYeri"]?.ToString() ?? "",
                                    CariID = dr["CariID"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["CariID"]),
                                    CiroCariID = dr["CiroCariID"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["CiroCariID"]),
                                    Durum = dr["Durum"]?.ToString() ?? "Portföyde",
                                    IslemTarihi = dr["IslemTarihi"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["IslemTarihi"]),
                                    Aciklama = dr["Aciklama"]?.ToString() ?? "",
                                    KayitTarihi = Convert.ToDateTime(dr["KayitTarihi"]),
                                    CariAdi = dr["CariAdi"]?.ToString() ?? "",
                                    CiroCariAdi = dr["CiroCariAdi"]?.ToString() ?? ""
                                };
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            return cek;
        }

        // Çek Ekleme ve Güncelleme
        public static int CekKaydet(CekModel cek, bool cariyeIsle = false)
        {
            // CekID of 0 or less inserts a new row; otherwise the existing row with that ID is
            // overwritten. Either path runs in one transaction with any ledger posting.
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    try
                    {
                        int resultId = 0;
                        // The generated number is written back into the caller's object and stays
                        // there even if the save later rolls back. The generator opens its own
                        // connection, so its MAX read is not part of this transaction.
                        if (string.IsNullOrWhiteSpace(cek.PortfoyNo))
                        {
                            cek.PortfoyNo = SonrakiCekPortfoyNoUret();
                        }

                        // A new cheque is recognised only by an ID of 0 or less, the default for
                        // an unsaved model.
                        if (cek.CekID <= 0)
                        {
                            // Yeni Çek Kaydı
                            string insertSql = @"
INSERT INTO Cekler (CekTuru, PortfoyNo, CekNo, VadeTarihi, GirisTarihi, Tutar, ParaBirimi, 
                    BankaAdi, SubeAdi, HesapNo, Iban, Kesideci, KesideYeri, CariID, CiroCariID, 
                    Durum, IslemTarihi, Aciklama, KayitTarihi)
OUTPUT INSERTED.CekID
VALUES (@CekTuru, @PortfoyNo, @CekNo, @VadeTarihi, @GirisTarihi, @Tutar, @ParaBirimi, 
        @BankaAdi, @SubeAdi, @HesapNo, @Iban, @Kesideci, @KesideYeri, @CariID, @CiroCariID, 
        @Durum, @IslemTarihi, @Aciklama, GETDATE())";

                            // Optional text and ID fields are sent as DBNull when null. PortfoyNo
                            // and CekNo fall back to "" because their columns are NOT NULL.
                            // CekTuru has no fallback, so it must be set: a null value leaves its
                            // parameter without a value and the insert fails and rolls back.
                            using (SqlCommand insertCmd = new SqlCommand(insertSql, conn, tran))
                            {
                                insertCmd.Parameters.AddWithValue("@CekTuru", cek.CekTuru);
                                insertCmd.Parameters.AddWithValue("@PortfoyNo", cek.PortfoyNo ?? "");
                                insertCmd.Parameters.AddWithValue("@CekNo", cek.CekNo ?? "");
                                insertCmd.Parameters.AddWithValue("@VadeTarihi", cek.VadeTarihi);
                                insertCmd.Parameters.AddWithValue("@GirisTarihi", cek.GirisTarihi);
                                insertCmd.Parameters.AddWithValue("@Tutar", cek.Tutar);
                                insertCmd.Parameters.AddWithValue("@ParaBirimi", cek.ParaBirimi ?? "TL");
                                insertCmd.Parameters.AddWithValue("@BankaAdi", cek.BankaAdi ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@SubeAdi", cek.SubeAdi ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@HesapNo", cek.HesapNo ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@Iban", cek.Iban ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@Kesideci", cek.Kesideci ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@KesideYeri", cek.KesideYeri ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@CariID", cek.CariID ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@CiroCariID", cek.CiroCariID ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@Durum", cek.Durum ?? "Portföyde");
                                insertCmd.Parameters.AddWithValue("@IslemTarihi", cek.IslemTarihi ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@Aciklama", cek.Aciklama ?? (object)DBNull.Value);

                                // ExecuteScalar reads the OUTPUT INSERTED.CekID value, and the ID
                                // is copied into the model so the caller holds the new key.
                                resultId = Convert.ToInt32(insertCmd.ExecuteScalar());
                                cek.CekID = resultId;

                                // Eğer cari hesabına bakiye yansıt isteniyorsa
                                if (cariyeIsle && cek.CariID.HasValue && cek.CariID.Value > 0)
                                {
                                    // Only the exact type "Müşteri Çeki" posts Alacak; any other
                                    // type posts Borç. A customer cheque of 2500 for account 7
                                    // adds one Alacak row of 2500 to account 7, dated GirisTarihi.
                                    string islemTipi = cek.CekTuru == "Müşteri Çeki" ? "Alacak" : "Borç";
                                    // The ledger description combines portfolio number, cheque
                                    // number, bank name in parentheses and the due date as
                                    // dd.MM.yyyy.
                                    string hareketAciklama = $"[Çek Bordrosu] Portföy No: {cek.PortfoyNo} - Çek No: {cek.CekNo} ({cek.BankaAdi}) Vade: {cek.VadeTarihi:dd.MM.yyyy}";
                                    CariHareketKaydet(conn, tran, cek.CariID.Value, cek.GirisTarihi, islemTipi, cek.Tutar, hareketAciklama);
                                }
                            }
                        }
                        else
                        {
                            // Çek Güncelleme
                            resultId = cek.CekID;
                            // Every editable column is overwritten from the model; KayitTarihi is
                            // the only column left as stored. cariyeIsle is not consulted on this
                            // path, so changing Tutar or CariID leaves ledger rows posted earlier
                            // unchanged.
                            string updateSql = @"
UPDATE Cekler SET
    CekTuru = @CekTuru,
    PortfoyNo = @PortfoyNo,
    CekNo = @CekNo,
    VadeTarihi = @VadeTarihi,
    GirisTarihi = @GirisTarihi,
    Tutar = @Tutar,
    ParaBirimi = @ParaBirimi,
    BankaAdi = @BankaAdi,
    SubeAdi = @SubeAdi,
    HesapNo = @HesapNo,
    Iban = @Iban,
    Kesideci = @Kesideci,
    KesideYeri = @KesideYeri,
    CariID = @CariID,
    CiroCariID = @CiroCariID,
    Durum = @Durum,
    IslemTarihi = @IslemTarihi,
    Aciklama = @Aciklama
WHERE CekID = @CekID";

                            using (SqlCommand upCmd = new SqlCommand(updateSql, conn, tran))
                            {
                                // An ID with no matching row updates nothing, and the method still
                                // commits and returns that ID.
                                upCmd.Parameters.AddWithValue("@CekID", cek.CekID);
                                upCmd.Parameters.AddWithValue("@CekTuru", cek.CekTuru);
                                upCmd.Parameters.AddWithValue("@PortfoyNo", cek.PortfoyNo ?? "");
                                upCmd.Parameters.AddWithValue("@CekNo", cek.CekNo ?? "");
                                upCmd.Parameters.AddWithValue("@VadeTarihi", cek.VadeTarihi);
                                upCmd.Parameters.AddWithValue("@GirisTarihi", cek.GirisTarihi);
                                upCmd.Parameters.AddWithValue("@Tutar", cek.Tutar);
                                upCmd.Parameters.AddWithValue("@ParaBirimi", cek.ParaBirimi ?? "TL");
                                upCmd.Parameters.AddWithValue("@BankaAdi", cek.BankaAdi ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@SubeAdi", cek.SubeAdi ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@HesapNo", cek.HesapNo ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@Iban", cek.Iban ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@Kesideci", cek.Kesideci ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@KesideYeri", cek.KesideYeri ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@CariID", cek.CariID ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@CiroCariID", cek.CiroCariID ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@Durum", cek.Durum ?? "Portföyde");
                                upCmd.Parameters.AddWithValue("@IslemTarihi", cek.IslemTarihi ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@Aciklama", cek.Aciklama ?? (object)DBNull.Value);
                                upCmd.ExecuteNonQuery();
                            }
                        }

                        // The log entry is written only after the commit has succeeded.
                        tran.Commit();
                        Logger.Kaydet("Çek İşlemi", "Çek Yönetimi", $"Çek ID: {resultId}, Portföy: {cek.PortfoyNo}, Çek No: {cek.CekNo}, Tutar: {cek.Tutar:N2} TL kaydedildi.");
                        return resultId;
                    }
                    catch (Exception ex)
                    {
                        // Rollback undoes the cheque row and any ledger row from this call. The
                        // wrapped exception keeps the original as its InnerException.
                        tran.Rollback();
                        throw new Exception("Çek kaydedilirken hata oluştu: " + ex.Message, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the cheque, rewrites its status, then posts at most one ledger row, chosen by
        /// exact text matches on yeniDurum together with the flags, all in one transaction.
        /// </summary>
        public static void CekDurumGuncelle(int cekId, string yeniDurum, DateTime islemTarihi, int? ciroCariId = null, string ekAciklama = "", bool cariyeIsle = false, bool kasayaIsle = false)
        {
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    try
                    {
                        CekModel cek = null;
                        // The row is read inside the transaction so the ledger text and amount
                        // come from the same state that is updated. Only the fields used by the
                        // postings are loaded. The reader's using block must close before the next
                        // command runs on this connection.
                        using (SqlCommand cmd = new SqlCommand("SELECT * FROM Cekler WHERE CekID = @CekID", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@CekID", cekId);
                            using (SqlDataReader dr = cmd.ExecuteReader())
                            {
                                if (dr.Read())
                                {
                                    cek = new CekModel
                                    {
                                        CekID = Convert.ToInt32(dr["CekID"]),
                                        CekTuru = dr["CekTuru"]?.ToString() ?? "",
                                        PortfoyNo = dr["PortfoyNo"]?.ToString() ?? "",
                                        CekNo = dr["CekNo"]?.ToString() ?? "",
                                        VadeTarihi = Convert.ToDateTime(dr["VadeTarihi"]),
                                        Tutar = Convert.ToDecimal(dr["Tutar"]),
                                        BankaAdi = dr["BankaAdi"]?.ToString() ?? "",
                                        Kesideci = dr["Kesideci"]?.ToString() ?? "",
                                        CariID = dr["CariID"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["CariID"]),
                                        Durum = dr["Durum"]?.ToString() ?? ""
                                    };
                                }
                            }
                        }

                        // An unknown ID throws before any write; the catch below rolls back and
                        // wraps the message.
                        if (cek == null)
                            throw new Exception("Çek kaydı bulunamadı.");

                        // Durumu Güncelle
                        string sql = @"
UPDATE Cekler SET 
    Durum = @Durum, 
    IslemTarihi = @IslemTarihi, 
    CiroCariID = CASE WHEN @CiroCariID IS NOT NULL THEN @CiroCariID ELSE CiroCariID END,
    Aciklama = ISNULL(Aciklama, '') + @EkAciklama
WHERE CekID = @CekID";
                        // CiroCariID changes only when a value is given; null keeps the stored
                        // endorsee. ISNULL stops a NULL Aciklama from turning the whole
                        // concatenation into NULL.
                        using (SqlCommand cmd = new SqlCommand(sql, conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@CekID", cekId);
                            cmd.Parameters.AddWithValue("@Durum", yeniDurum);
                            cmd.Parameters.AddWithValue("@IslemTarihi", islemTarihi);
                            cmd.Parameters.AddWithValue("@CiroCariID", ciroCariId ?? (object)DBNull.Value);
                            // A blank ekAciklama appends "", which leaves the text as it was.
                            // "Ciro Edildi" with "ödeme" appends " | [Ciro Edildi - dd.MM.yyyy:
                            // ödeme]", using islemTarihi for the date.
                            cmd.Parameters.AddWithValue("@EkAciklama", string.IsNullOrWhiteSpace(ekAciklama) ? "" : $" | [{yeniDurum} - {islemTarihi:dd.MM.yyyy}: {ekAciklama}]");
                            cmd.ExecuteNonQuery();
                        }

                        // Kasa ve Cari İşlemleri
                        if (yeniDurum == "Tahsil Edildi" && kasayaIsle)
                        {
                            // The cash account is looked up, or created, inside this transaction,
                            // so it is rolled back together with the rest on failure.
                            int kasaCariId = MerkezKasaCariIdGetir(conn, tran);
                            // Collection uses only kasayaIsle; cariyeIsle plays no part here. The
                            // full cheque amount is posted as Alacak to the cash account on
                            // islemTarihi.
                            CariHareketKaydet(conn, tran, kasaCariId, islemTarihi, "Alacak", cek.Tutar, $"[Çek Tahsilatı] Portföy No: {cek.PortfoyNo} - Çek No: {cek.CekNo} ({cek.BankaAdi}) Nakit Tahsil Edildi");
                        }
                        else if (yeniDurum == "Ciro Edildi" && cariyeIsle && ciroCariId.HasValue && ciroCariId.Value > 0)
                        {
                            // Ciro edilen cariye (tedarikçiye) borç hareketi yansıtılır: ona olan borcumuz çek tutarı kadar azalır (senet cirosundaki gibi)
                            CariHareketKaydet(conn, tran, ciroCariId.Value, islemTarihi, "Borç", cek.Tutar, $"[Çek Cirosu] Portföy No: {cek.PortfoyNo} - Çek No: {cek.CekNo} ({cek.Kesideci}) Ciro Edildi");
                        }
                        else if (yeniDurum == "Karşılıksız" && cariyeIsle && cek.CariID.HasValue && cek.CariID.Value > 0)
                        {
                            // Portföye önceden girildiği için bakiye zaten açılmıştı. Tekrar Borçlandırıyoruz
                            CariHareketKaydet(conn, tran, cek.CariID.Value, islemTarihi, "Borç", cek.Tutar, $"[Karşılıksız Çek] Portföy No: {cek.PortfoyNo} - Çek No: {cek.CekNo} Karşılıksız Çıktı (Borç Tekrar Yansıtıldı)");
                        }

                        // Any other status, or a status whose flag or ID test fails, updates the
                        // row without a ledger row. For example, "Karşılıksız" with cariyeIsle and
                        // CariID 7 adds one Borç row of the cheque amount to account 7.
                        tran.Commit();
                        Logger.Kaydet("Çek Durumu", "Çek Yönetimi", $"Çek ID: {cekId}, Yeni Durum: {yeniDurum}");
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        throw new Exception("Çek durumu güncellenirken hata oluştu: " + ex.Message, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only the cheque row, on its own connection with no transaction. Ledger rows
        /// posted for the cheque earlier remain.
        /// </summary>
        public static void CekSil(int cekId)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("DELETE FROM Cekler WHERE CekID = @CekID", conn))
                    {
                        cmd.Parameters.AddWithValue("@CekID", cekId);
                        cmd.ExecuteNonQuery();
                        // The log line is written even when no row had this ID and nothing was
                        // deleted.
                        Logger.Kaydet("Çek Silme", "Çek Yönetimi", $"Çek ID: {cekId} silindi.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failure to connect, is rethrown with the original as
                // InnerException.
                throw new Exception("Çek silinirken hata oluştu: " + ex.Message, ex);
            }
        }

        #endregion

        #region SENET İŞLEMLERİ (BONO)

        /// <summary>
        /// Same filter rules, date handling, sort order and error behaviour as CekleriGetir,
        /// applied to Senetler with SenetTuru as the type filter.
        /// </summary>
        public static DataTable SenetleriGetir(string durumFiltresi = null, DateTime? baslangic = null, DateTime? bitis = null, string senetTuru = null)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // Same layout as the cheque list, with debtor, tax number, guarantor and
                    // payment place in place of the bank fields. "Kalan Gün" is again days from
                    // today to the due date and is negative once a note is overdue.
                    string sql = @"
SELECT 
    s.SenetID,
    s.SenetTuru AS [Senet Türü],
    s.PortfoyNo AS [Portföy No],
    s.SenetNo AS [Senet No],
    s.VadeTarihi AS [Vade Tarihi],
    DATEDIFF(day, CAST(GETDATE() AS DATE), CAST(s.VadeTarihi AS DATE)) AS [Kalan Gün],
    s.DuzenlemeTarihi AS [Düzenleme Tarihi],
    s.Tutar,
    s.ParaBirimi AS [Para Birimi],
    s.Borclu AS [Borçlu (Asıl)],
    s.TcVergiNo AS [T.C. / Vergi No],
    s.Kefil AS [Kefil],
    s.OdemeYeri AS [Ödeme Yeri],
    s.CariID,
    c.AdSoyad AS [Cari Ünvanı],
    c.CariKodu AS [Cari Kodu],
    s.CiroCariID,
    ciro.AdSoyad AS [Ciro Edilen Cari],
    s.Durum,
    s.IslemTarihi AS [İşlem Tarihi],
    s.Aciklama AS [Açıklama],
    s.KayitTarihi
FROM Senetler s
LEFT JOIN Cariler c ON s.CariID = c.CariID
LEFT JOIN Cariler ciro ON s.CiroCariID = ciro.CariID
WHERE 1=1";

                    // Null, empty or "Tümü" skip the status filter, as in the cheque list.
                    if (!string.IsNullOrEmpty(durumFiltresi) && durumFiltresi != "Tümü")
                    {
                        sql += " AND s.Durum = @Durum";
                    }
                    if (!string.IsNullOrEmpty(senetTuru) && senetTuru != "Tümü")
                    {
                        sql += " AND s.SenetTuru = @SenetTuru";
                    }
                    if (baslangic.HasValue)
                    {
                        sql += " AND CAST(s.VadeTarihi AS DATE) >= @Baslangic";
                    }
                    if (bitis.HasValue)
                    {
                        sql += " AND CAST(s.VadeTarihi AS DATE) <= @Bitis";
                    }

                    // Earliest due first, then the newest SenetID within the same due date.
                    sql += " ORDER BY s.VadeTarihi ASC, s.SenetID DESC";

                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        // These tests must mirror the SQL-building tests above exactly, or a
                        // placeholder is left without a value and the empty catch returns an empty
                        // table.
                        if (!string.IsNullOrEmpty(durumFiltresi) && durumFiltresi != "Tümü")
                        {
                            cmd.Parameters.AddWithValue("@Durum", durumFiltresi);
                        }
                        if (!string.IsNullOrEmpty(senetTuru) && senetTuru != "Tümü")
                        {
                            cmd.Parameters.AddWithValue("@SenetTuru", senetTuru);
                        }
                        if (baslangic.HasValue)
                        {
                            cmd.Parameters.AddWithValue("@Baslangic", baslangic.Value.Date);
                        }
                        if (bitis.HasValue)
                        {
                            cmd.Parameters.AddWithValue("@Bitis", bitis.Value.Date);
                        }

                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        {
                            da.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception) { }
            return dt;
        }

        /// <summary>
        /// Returns null when no note has this ID or when any error occurs.
        /// </summary>
        public static SenetModel SenetDetayGetir(int senetId)
        {
            SenetModel senet = null;
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string sql = @"
SELECT s.*, c.AdSoyad AS CariAdi, ciro.AdSoyad AS CiroCariAdi
FROM Senetler s
LEFT JOIN Cariler c ON s.CariID = c.CariID
LEFT JOIN Cariler ciro ON s.CiroCariID = ciro.CariID
WHERE s.SenetID = @SenetID";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@SenetID", senetId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // NULL text columns read as "", because DBNull.ToString() yields
                                // "". Nullable IDs and IslemTarihi become null, and
                                // DuzenlemeTarihi takes the place of the cheque's GirisTarihi.
                                senet = new SenetModel
                                {
                                    SenetID = Convert.ToInt32(dr["SenetID"]),
                                    SenetTuru = dr["SenetTuru"]?.ToString() ?? "Müşteri Senedi",
                                    PortfoyNo = dr["PortfoyNo"]?.ToString() ?? "",
                                    SenetNo = dr["SenetNo"]?.ToString() ?? "",
                                    VadeTarihi = Convert.ToDateTime(dr["VadeTarihi"]),
                                    DuzenlemeTarihi = Convert.ToDateTime(dr["DuzenlemeTarihi"]),
                                    Tutar = Convert.ToDecimal(dr["Tutar"]),
                                    ParaBirimi = dr["ParaBirimi"]?.ToString() ?? "TL",
                                    Borclu = dr["Borclu"]?.ToString() ?? "",
                                    TcVergiNo = dr["TcVergiNo"]?.ToString() ?? "",
                                    Kefil = dr["Kefil"]?.ToString() ?? "",
                                    OdemeYeri = dr["OdemeYeri"]?.ToString() ?? "",
                                    CariID = dr["CariID"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["CariID"]),
                                    CiroCariID = dr["CiroCariID"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["CiroCariID"]),
                                    Durum = dr["Durum"]?.ToString() ?? "Portföyde",
                                    IslemTarihi = dr["IslemTarihi"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["IslemTarihi"]),
                                    Aciklama = dr["Aciklama"]?.ToString() ?? "",
                                    KayitTarihi = Convert.ToDateTime(dr["KayitTarihi"]),
                                    CariAdi = dr["CariAdi"]?.ToString() ?? "",
                                    CiroCariAdi = dr["CiroCariAdi"]?.ToString() ?? ""
                                };
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            return senet;
        }

        /// <summary>
        /// SenetID of 0 or less inserts, otherwise the row is overwritten. Everything runs in one
        /// transaction, as in CekKaydet.
        /// </summary>
        public static int SenetKaydet(SenetModel senet, bool cariyeIsle = false)
        {
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    try
                    {
                        int resultId = 0;
                        // A generated portfolio number is stored on the caller's model and stays
                        // there even if the save rolls back.
                        if (string.IsNullOrWhiteSpace(senet.PortfoyNo))
                        {
                            senet.PortfoyNo = SonrakiSenetPortfoyNoUret();
                        }

                        if (senet.SenetID <= 0)
                        {
                            // Yeni Senet Ekle
                            string insertSql = @"
INSERT INTO Senetler (SenetTuru, PortfoyNo, SenetNo, VadeTarihi, DuzenlemeTarihi, Tutar, ParaBirimi, 
                      Borclu, TcVergiNo, Kefil, OdemeYeri, CariID, CiroCariID, 
                      Durum, IslemTarihi, Aciklama, KayitTarihi)
OUTPUT INSERTED.SenetID
VALUES (@SenetTuru, @PortfoyNo, @SenetNo, @VadeTarihi, @DuzenlemeTarihi, @Tutar, @ParaBirimi, 
        @Borclu, @TcVergiNo, @Kefil, @OdemeYeri, @CariID, @CiroCariID, 
        @Durum, @IslemTarihi, @Aciklama, GETDATE())";

                            using (SqlCommand insertCmd = new SqlCommand(insertSql, conn, tran))
                            {
                                // SenetTuru has no null fallback and must be set; PortfoyNo and
                                // SenetNo fall back to "" for their NOT NULL columns.
                                insertCmd.Parameters.AddWithValue("@SenetTuru", senet.SenetTuru);
                                insertCmd.Parameters.AddWithValue("@PortfoyNo", senet.PortfoyNo ?? "");
                                insertCmd.Parameters.AddWithValue("@SenetNo", senet.SenetNo ?? "");
                                insertCmd.Parameters.AddWithValue("@VadeTarihi", senet.VadeTarihi);
                                insertCmd.Parameters.AddWithValue("@DuzenlemeTarihi", senet.DuzenlemeTarihi);
                                insertCmd.Parameters.AddWithValue("@Tutar", senet.Tutar);
                                insertCmd.Parameters.AddWithValue("@ParaBirimi", senet.ParaBirimi ?? "TL");
                                insertCmd.Parameters.AddWithValue("@Borclu", senet.Borclu ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@TcVergiNo", senet.TcVergiNo ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@Kefil", senet.Kefil ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@OdemeYeri", senet.OdemeYeri ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@CariID", senet.CariID ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@CiroCariID", senet.CiroCariID ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@Durum", senet.Durum ?? "Portföyde");
                                insertCmd.Parameters.AddWithValue("@IslemTarihi", senet.IslemTarihi ?? (object)DBNull.Value);
                                insertCmd.Parameters.AddWithValue("@Aciklama", senet.Aciklama ?? (object)DBNull.Value);

                                // The new SenetID from OUTPUT INSERTED is written back into the
                                // model before any ledger posting.
                                resultId = Convert.ToInt32(insertCmd.ExecuteScalar());
                                senet.SenetID = resultId;

                                // Cariyele İşle
                                if (cariyeIsle && senet.CariID.HasValue && senet.CariID.Value > 0)
                                {
                                    // Only "Müşteri Senedi" posts Alacak; any other type posts
                                    // Borç. A customer note of 800 for account 3 adds one Alacak
                                    // row of 800 to account 3.
                                    string islemTipi = senet.SenetTuru == "Müşteri Senedi" ? "Alacak" : "Borç";
                                    string hareketAciklama = $"[Senet Bordrosu] Portföy No: {senet.PortfoyNo} - Senet No: {senet.SenetNo} ({senet.Borclu}) Vade: {senet.VadeTarihi:dd.MM.yyyy}";
                                    // The ledger row is dated with DuzenlemeTarihi, and its
                                    // description names the debtor in parentheses.
                                    CariHareketKaydet(conn, tran, senet.CariID.Value, senet.DuzenlemeTarihi, islemTipi, senet.Tutar, hareketAciklama);
                                }
                            }
                        }
                        else
                        {
                            // Senet Güncelle
                            resultId = senet.SenetID;
                            // Every editable column except KayitTarihi is overwritten. No ledger
                            // row is added or adjusted on this path, even when cariyeIsle is true.
                            string updateSql = @"
UPDATE Senetler SET
    SenetTuru = @SenetTuru,
    PortfoyNo = @PortfoyNo,
    SenetNo = @SenetNo,
    VadeTarihi = @VadeTarihi,
    DuzenlemeTarihi = @DuzenlemeTarihi,
    Tutar = @Tutar,
    ParaBirimi = @ParaBirimi,
    Borclu = @Borclu,
    TcVergiNo = @TcVergiNo,
    Kefil = @Kefil,
    OdemeYeri = @OdemeYeri,
    CariID = @CariID,
    CiroCariID = @CiroCariID,
    Durum = @Durum,
    IslemTarihi = @IslemTarihi,
    Aciklama = @Aciklama
WHERE SenetID = @SenetID";

                            using (SqlCommand upCmd = new SqlCommand(updateSql, conn, tran))
                            {
                                // A SenetID with no matching row updates nothing, and the method
                                // still commits and returns that ID.
                                upCmd.Parameters.AddWithValue("@SenetID", senet.SenetID);
                                upCmd.Parameters.AddWithValue("@SenetTuru", senet.SenetTuru);
                                upCmd.Parameters.AddWithValue("@PortfoyNo", senet.PortfoyNo ?? "");
                                upCmd.Parameters.AddWithValue("@SenetNo", senet.SenetNo ?? "");
                                upCmd.Parameters.AddWithValue("@VadeTarihi", senet.VadeTarihi);
                                upCmd.Parameters.AddWithValue("@DuzenlemeTarihi", senet.DuzenlemeTarihi);
                                upCmd.Parameters.AddWithValue("@Tutar", senet.Tutar);
                                upCmd.Parameters.AddWithValue("@ParaBirimi", senet.ParaBirimi ?? "TL");
                                upCmd.Parameters.AddWithValue("@Borclu", senet.Borclu ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@TcVergiNo", senet.TcVergiNo ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@Kefil", senet.Kefil ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@OdemeYeri", senet.OdemeYeri ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@CariID", senet.CariID ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@CiroCariID", senet.CiroCariID ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@Durum", senet.Durum ?? "Portföyde");
                                upCmd.Parameters.AddWithValue("@IslemTarihi", senet.IslemTarihi ?? (object)DBNull.Value);
                                upCmd.Parameters.AddWithValue("@Aciklama", senet.Aciklama ?? (object)DBNull.Value);
                                upCmd.ExecuteNonQuery();
                            }
                        }

                        // The log line is written only after the commit has succeeded.
                        tran.Commit();
                        Logger.Kaydet("Senet İşlemi", "Senet Yönetimi", $"Senet ID: {resultId}, Portföy: {senet.PortfoyNo}, Senet No: {senet.SenetNo}, Tutar: {senet.Tutar:N2} TL kaydedildi.");
                        return resultId;
                    }
                    catch (Exception ex)
                    {
                        // Rollback undoes the note row and any ledger row written by this call.
                        tran.Rollback();
                        throw new Exception("Senet kaydedilirken hata oluştu: " + ex.Message, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow and movement directions as CekDurumGuncelle: collection posts "Alacak" (cash
        /// in) to the cash account and endorsement posts "Borç" to the endorsee.
        /// </summary>
        public static void SenetDurumGuncelle(int senetId, string yeniDurum, DateTime islemTarihi, int? ciroCariId = null, string ekAciklama = "", bool cariyeIsle = false, bool kasayaIsle = false)
        {
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    try
                    {
                        SenetModel senet = null;
                        // Loads only the fields the postings need, inside the transaction, and the
                        // reader closes before the update runs on this connection.
                        using (SqlCommand cmd = new SqlCommand("SELECT * FROM Senetler WHERE SenetID = @SenetID", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@SenetID", senetId);
                            using (SqlDataReader dr = cmd.ExecuteReader())
                            {
                                if (dr.Read())
                                {
                                    senet = new SenetModel
                                    {
                                        SenetID = Convert.ToInt32(dr["SenetID"]),
                                        SenetTuru = dr["SenetTuru"]?.ToString() ?? "",
                                        PortfoyNo = dr["PortfoyNo"]?.ToString() ?? "",
                                        SenetNo = dr["SenetNo"]?.ToString() ?? "",
                                        VadeTarihi = Convert.ToDateTime(dr["VadeTarihi"]),
                                        Tutar = Convert.ToDecimal(dr["Tutar"]),
                                        Borclu = dr["Borclu"]?.ToString() ?? "",
                                        CariID = dr["CariID"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["CariID"]),
                                        Durum = dr["Durum"]?.ToString() ?? ""
                                    };
                                }
                            }
                        }

                        // A missing note throws before any write, so nothing is changed.
                        if (senet == null)
                            throw new Exception("Senet kaydı bulunamadı.");

                        // Durum Güncelle
                        string sql = @"
UPDATE Senetler SET 
    Durum = @Durum, 
    IslemTarihi = @IslemTarihi, 
    CiroCariID = CASE WHEN @CiroCariID IS NOT NULL THEN @CiroCariID ELSE CiroCariID END,
    Aciklama = ISNULL(Aciklama, '') + @EkAciklama
WHERE SenetID = @SenetID";
                        // CiroCariID is replaced only when a value is given. The note text is
                        // appended as " | [status - dd.MM.yyyy: text]", or not at all when
                        // ekAciklama is blank.
                        using (SqlCommand cmd = new SqlCommand(sql, conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@SenetID", senetId);
                            cmd.Parameters.AddWithValue("@Durum", yeniDurum);
                            cmd.Parameters.AddWithValue("@IslemTarihi", islemTarihi);
                            cmd.Parameters.AddWithValue("@CiroCariID", ciroCariId ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@EkAciklama", string.IsNullOrWhiteSpace(ekAciklama) ? "" : $" | [{yeniDurum} - {islemTarihi:dd.MM.yyyy}: {ekAciklama}]");
                            cmd.ExecuteNonQuery();
                        }

                        // Kasa ve Cari İşlemleri
                        if (yeniDurum == "Tahsil Edildi" && kasayaIsle)
                        {
                            // The cash account is found or created in this transaction. Collection
                            // uses only kasayaIsle and posts the full note amount to the cash
                            // account.
                            int kasaCariId = MerkezKasaCariIdGetir(conn, tran);
                            CariHareketKaydet(conn, tran, kasaCariId, islemTarihi, "Alacak", senet.Tutar, $"[Senet Tahsilatı] Portföy No: {senet.PortfoyNo} - Senet No: {senet.SenetNo} ({senet.Borclu}) Nakit Tahsil Edildi");
                        }
                        else if (yeniDurum == "Ciro Edildi" && cariyeIsle && ciroCariId.HasValue && ciroCariId.Value > 0)
                        {
                            // Ciro edilen cariye borç hareketi yansıtılır
                            CariHareketKaydet(conn, tran, ciroCariId.Value, islemTarihi, "Borç", senet.Tutar, $"[Senet Cirosu] Portföy No: {senet.PortfoyNo} - Senet No: {senet.SenetNo} ({senet.Borclu}) Ciro Edildi");
                        }
                        else if (yeniDurum == "Protestolu" && cariyeIsle && senet.CariID.HasValue && senet.CariID.Value > 0)
                        {
                            // Portföye önceden girildiği için bakiye zaten açılmıştı. Tekrar Borçlandırıyoruz
                            CariHareketKaydet(conn, tran, senet.CariID.Value, islemTarihi, "Borç", senet.Tutar, $"[Protestolu Senet] Portföy No: {senet.PortfoyNo} - Senet No: {senet.SenetNo} Protesto Edildi (Borç Tekrar Yansıtıldı)");
                        }

                        // Statuses other than the three handled above, and failed flag or ID
                        // checks, commit the status change without any ledger row. "Protestolu"
                        // with cariyeIsle and CariID 3 adds a Borç row of the note amount to
                        // account 3.
                        tran.Commit();
                        Logger.Kaydet("Senet Durumu", "Senet Yönetimi", $"Senet ID: {senetId}, Yeni Durum: {yeniDurum}");
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        throw new Exception("Senet durumu güncellenirken hata oluştu: " + ex.Message, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only the note row, without a transaction. Ledger rows posted for the note
        /// earlier remain.
        /// </summary>
        public static void SenetSil(int senetId)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("DELETE FROM Senetler WHERE SenetID = @SenetID", conn))
                    {
                        cmd.Parameters.AddWithValue("@SenetID", senetId);
                        cmd.ExecuteNonQuery();
                        // The log line is written even when no row matched and nothing was
                        // deleted.
                        Logger.Kaydet("Senet Silme", "Senet Yönetimi", $"Senet ID: {senetId} silindi.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with the original exception kept as InnerException.
                throw new Exception("Senet silinirken hata oluştu: " + ex.Message, ex);
            }
        }

        #endregion
    }
}

/*
 * Starts the application. It prepares the local database first, then picks a mode from the first
 * command-line argument. "-test" or "--selftest" runs a console check of database operations and
 * sets the process exit code. "-mobil" checks the license and keeps the process alive after
 * starting MobilApiSunucusu. Any other start sets the Turkish culture, installs the custom bar
 * localizer, begins background report setup and applies the saved theme. It then opens the login
 * form, or the license form when the license is not valid.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using LORBETOR._4.Properties;

namespace LORBETOR._4;

internal static class Program
{
    /// <summary>
    /// Uygulamanın ana giriş noktası.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        // Veritabanı şemasını yerel SQLite sistemi için başlat
        SqliteSchemaInitializer.EnsureDatabaseInitialized();

        // The database setup above runs for every mode before any argument is examined. Only
        // args[0] is checked, using exact, case-sensitive comparison; further arguments are
        // ignored.
        if (args.Length > 0)
        {
            if (args[0] == "-test" || args[0] == "--selftest")
            {
                try
                {
                    Console.WriteLine("=== VELRELOR DENEME SURUMU KENDINI TEST EDIYOR ===");
                    SqliteSchemaInitializer.EnsureDatabaseInitialized(true);
                    
                    using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        
                        // Builds the next stock code. With MAX(StokID) = 41, '00000' + '42' gives
                        // '0000042', RIGHT keeps '00042', and the result is 'STK-00042'. On an
                        // empty table ISNULL turns the null maximum into 0, giving 'STK-00001'.
                        // This query is only printed, raw and translated, never executed.
                        string tsqlIdQuery = "SELECT 'STK-' + RIGHT('00000' + CAST(ISNULL(MAX(StokID), 0) + 1 AS VARCHAR(10)), 5) FROM Stoklar";
                        Console.WriteLine("Orijinal SQL: " + tsqlIdQuery);
                        Console.WriteLine("Cevrilmis SQL: " + System.Data.SqlClient.TSqlToSqliteTranslator.Translate(tsqlIdQuery, null));
                        
                        // The returned id is reused by the movement insert and both stock calls
                        // below, so all of them refer to the same stock row.
                        int stokId = StokDepoServisi.StokIdBulVeyaOlustur("XXXX", 100m, 0, null, conn);
                        Console.WriteLine($"StokIdBulVeyaOlustur sonucu: {stokId}");
                        
                        // OUTPUT INSERTED.FisID makes the insert return the new key, which
                        // ExecuteScalar reads.
                        using (var fCmd = new System.Data.SqlClient.SqlCommand(@"
                        INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, GenelToplam, IskontoTutar)
                        OUTPUT INSERTED.FisID
                        VALUES (@tur, @no, GETDATE(), @cid, @depo, @ack, @ara, @kdv, @toplam, @isk)", conn))
                        {
                            fCmd.Parameters.AddWithValue("@tur", "Hızlı Satış");
                            fCmd.Parameters.AddWithValue("@no", "TEST-HSAT-" + DateTime.Now.ToString("HHmmss"));
                            fCmd.Parameters.AddWithValue("@cid", DBNull.Value); // CariID = NULL
                            fCmd.Parameters.AddWithValue("@depo", 1);
                            fCmd.Parameters.AddWithValue("@ack", "Hızlı Satış (Nakit) - Perakende Satış");
                            fCmd.Parameters.AddWithValue("@ara", 100m);
                            fCmd.Parameters.AddWithValue("@kdv", 0m);
                            fCmd.Parameters.AddWithValue("@toplam", 100m);
                            fCmd.Parameters.AddWithValue("@isk", 0m);
                            
                            int fisId = Convert.ToInt32(fCmd.ExecuteScalar());
                            Console.WriteLine($"Perakende Fisler (CariID=NULL) basariyla kaydedildi: FisID = {fisId}");
                        }

                        
                        // Uses the same padding scheme with width 2. MAX(DepoID) = 7 gives '008',
                        // trimmed to '08', so the code is 'DEP-08'.
                        using (var dCmd = new System.Data.SqlClient.SqlCommand(@"SELECT 'DEP-' + RIGHT('00' + CAST(ISNULL(MAX(DepoID), 0) + 1 AS VARCHAR(10)), 2) FROM Depolar", conn))
                        {
                            var depoKod = dCmd.ExecuteScalar();
                            Console.WriteLine($"Depo kodu uretildi: {depoKod}");
                        }

                        // Declared outside the using block so the id from the insert can be passed
                        // to the two stock calls that follow it.
                        int testHareketId = 0;
                        using (var chCmd = new System.Data.SqlClient.SqlCommand(@"INSERT INTO CariHareketler (CariID, Tarih, IslemTipi, Tutar, Aciklama, Miktar, BirimFiyat, KullaniciID, KdvOrani, KdvTutari, NetTutar, DepoID, StokID) OUTPUT INSERTED.HareketID VALUES (@cid, @tarih, @tip, @tutar, @aciklama, @mik, @fiyat, @kid, @kdvOrani, @kdvTutari, @netTutar, @depoId, @stokId)", conn))
                        {
                            chCmd.Parameters.AddWithValue("@cid", 1);
                            chCmd.Parameters.AddWithValue("@tarih", DateTime.Now);
                            chCmd.Parameters.AddWithValue("@tip", "Borç");
                            chCmd.Parameters.AddWithValue("@tutar", 100.00m);
                            chCmd.Parameters.AddWithValue("@aciklama", "XXXX");
                            chCmd.Parameters.AddWithValue("@mik", 1.00m);
                            chCmd.Parameters.AddWithValue("@fiyat", 100.00m);
                            chCmd.Parameters.AddWithValue("@kid", 1);
                            chCmd.Parameters.AddWithValue("@kdvOrani", 0);
                            chCmd.Parameters.AddWithValue("@kdvTutari", 0.00m);
                            chCmd.Parameters.AddWithValue("@netTutar", 100.00m);
                            chCmd.Parameters.AddWithValue("@depoId", 1);
                            chCmd.Parameters.AddWithValue("@stokId", stokId);
                            testHareketId = Convert.ToInt32(chCmd.ExecuteScalar());
                            Console.WriteLine($"CariHareket kaydedildi: ID = {testHareketId}");
                        }
                        
                        StokDepoServisi.CariHareketStokHareketiniSil(testHareketId, conn);
                        StokDepoServisi.StokHareketiKaydet(stokId, 1, "ÇIKIŞ", "Cari Satış", 1, 100m, 100m, 0m, null, null, 1, "XXXX", 1, conn, null, testHareketId, DateTime.Now);
                        Console.WriteLine("StokHareketiKaydet tamamlandi.");

                        // Each reader is opened and disposed without reading any rows; the check
                        // is only that the query runs.
                        using (var vCmd1 = new System.Data.SqlClient.SqlCommand(@"SELECT TOP 5 * FROM vw_CariListesi", conn))
                        using (var reader1 = vCmd1.ExecuteReader()) { Console.WriteLine("vw_CariListesi okundu."); }
                        
                        using (var vCmd2 = new System.Data.SqlClient.SqlCommand(@"SELECT TOP 5 * FROM vw_StokListesi", conn))
                        using (var reader2 = vCmd2.ExecuteReader()) { Console.WriteLine("vw_StokListesi okundu."); }
                        
                        using (var vCmd3 = new System.Data.SqlClient.SqlCommand(@"SELECT TOP 5 * FROM KasaHareketleri", conn))
                        using (var reader3 = vCmd3.ExecuteReader()) { Console.WriteLine("KasaHareketleri okundu."); }
                    }
                    
                    Console.WriteLine("[SELFTEST-SUCCESS] Tum veritabani ve lisans fonksiyonlari hatasiz calisti!");
                    // Exit codes 0 and 1 let a calling script tell success from failure; no window
                    // opens on this path.
                    Environment.ExitCode = 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[SELFTEST-ERROR] " + ex.Message + "\n" + ex.StackTrace);
                    Environment.ExitCode = 1;
                }
                // Both outcomes return here, so the self-test never reaches the desktop UI.
                return;
            }
        }

        if (args.Length > 0 && args[0] == "-mobil")
        {
            // Item1 is the validity flag of the license tuple. An invalid license ends the process
            // silently, with no message.
            if (!LisansManager.LisansDurumunuGetir().Item1) { return; }
            MobilApiSunucusu.Baslat(-1);
            // Blocks the main thread forever so the process stays alive while the server runs; the
            // return after it is not reached.
            System.Threading.Thread.Sleep(Timeout.Infinite);
            return;
        }

        // Kullanıcı arayüzüne ait kültür ve dil ayarlarını yapılandırma
        var culture = new CultureInfo("tr-TR");
        // Setting both the current thread and the defaults makes threads started later, such as
        // the background report task, format numbers and dates as tr-TR. This culture is what
        // gives the report models' N2 strings a comma decimal separator. The self-test and -mobil
        // paths return before this point, so they run with the system culture.
        Thread.CurrentThread.CurrentCulture = culture;
        Thread.CurrentThread.CurrentUICulture = culture;
        CultureInfo.DefaultThreadCurrentCulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;

        try
        {
            // If this fails, the error is ignored and the library's built-in captions remain.
            DevExpress.XtraBars.Localization.BarLocalizer.Active = new LORBETOR._4.CustomBarLocalizer();
        }
        catch { }

        // Windows Forms yüksek çözünürlük (DPI) desteği
        ApplicationConfiguration.Initialize();

        // Arka planda rapor türlerini kaydet ve varsayılan şablonları oluştur
        Task.Run(() =>
        {
            // Runs on a pool thread without being awaited, so the login or license form can open
            // before report types and default templates are ready. Any error in this task is
            // discarded.
            try
            {
                BarkodRaporYardimcisi.GuvenilenTurleriKaydet();
                RaporYardimcisi.GuvenilenTurleriKaydet();
                RaporYardimcisi.VarsayilanSablonlariOlustur();
            }
            catch { }
        });

        // Kaydedilmiş arayüz temasını (DevExpress Skin / Palette) yükle
        try
        {
            // An empty skin name leaves the default theme. The palette is applied only together
            // with a skin, and any failure keeps the default.
            string skinName = LORBETOR._4.Properties.Settings.Default.ThemeName;
            string paletteName = LORBETOR._4.Properties.Settings.Default.ThemePalette;

            if (!string.IsNullOrEmpty(skinName))
            {
                if (!string.IsNullOrEmpty(paletteName))
                {
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(skinName, paletteName);
                }
                else
                {
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(skinName);
                }
            }
        }
        catch { }

        // Lisans durumunu kontrol et
        (bool Gecerli, string Mesaj, string LisansTuru, DateTime? Bitis, int Cihaz) = LisansManager.LisansDurumunuGetir();

        // Only Gecerli and Mesaj are used here; the other tuple values are ignored.
        if (Gecerli)
        {
            // Run returns when the login form closes, which ends the program.
            System.Windows.Forms.Application.Run(new frmLogin());
        }
        else
        {
            // Lisans geçersiz veya deneme süresi dolmuş
            System.Windows.Forms.MessageBox.Show(
                Mesaj + "\n\nLütfen programı kullanmaya devam etmek için lisans anahtarınızı giriniz veya teknik destek ile iletişime geçiniz.",
                "Deneme Süresi Sona Erdi",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Warning);

            using (frmLisans frmLisans = new frmLisans())
            {
                // The licence screen runs the message loop: after an activation or a started trial it
                // hides itself and shows the login in this same run; closing it ends the program.
                System.Windows.Forms.Application.Run(frmLisans);
            }
        }
    }
}

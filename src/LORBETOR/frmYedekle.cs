/*
 * Backup, restore, repair and auto-backup-folder settings for the database. Backup hands the
 * chosen path to AutoBackupManager.ExecuteSafeBackup. Restore copies a .bak file over the SQLite
 * file at SqliteSchemaInitializer.DatabaseFilePath, keeps a rollback copy while it does so,
 * re-runs schema initialization, then exits the program. Repair re-runs the same initialization on
 * the current file. The auto-backup folder is kept under one current-user registry key: the folder
 * dialog writes it and the Load handler reads it back.
 */
using DevExpress.XtraEditors;
using System.Data.SqlClient;
using System;
using System.IO;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmYedekle : DevExpress.XtraEditors.XtraForm
    {
        public frmYedekle()
        {
            InitializeComponent();
        }

        private void BtnBackupBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // Only proposes a path, and nothing is written until BtnBackup_Click. The file
                    // name carries the local time as yyyyMMdd_HHmmss, so browsing again a second
                    // later gives a different name in the same folder.
                    txtBackupPath.Text = Path.Combine(fbd.SelectedPath, $"VELRELOR_Yedek_{DateTime.Now:yyyyMMdd_HHmmss}.bak");
                }
            }
        }

        private void BtnRestoreBrowse_Click(object sender, EventArgs e)
        {
            // The filter only narrows what the dialog shows. BtnRestore_Click still checks that
            // the file exists, because the text box can also be typed into.
            using (OpenFileDialog ofd = new OpenFileDialog { Filter = "Yedek Dosyası (*.bak)|*.bak" })
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    txtRestorePath.Text = ofd.FileName;
                }
            }
        }

        private void BtnAutoBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // The text box is updated before the registry write. If that write fails, the
                    // error is swallowed: the new folder shows now but is not restored on the next
                    // Load.
                    txtAutoBackupPath.Text = fbd.SelectedPath;
                    try
                    {
                        // CreateSubKey opens the key or creates it. The key path and value name
                        // must match the ones read in FrmYedekle_Load.
                        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELRELOR_DENEME");
                        key.SetValue("AutoBackupPath", fbd.SelectedPath);
                    }
                    catch { }
                }
            }
        }

        private void FrmYedekle_Load(object sender, EventArgs e)
        {
            try
            {
                // The default is set first and replaced only by a registry value that is present
                // and not blank. An exception keeps whatever text was already set.
                txtAutoBackupPath.Text = @"C:\ProgramData\VELRELOR_DENEME";
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VELRELOR_DENEME");
                if (key != null)
                {
                    object val = key.GetValue("AutoBackupPath");
                    if (val != null && !string.IsNullOrWhiteSpace(val.ToString()))
                    {
                        txtAutoBackupPath.Text = val.ToString();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the Database part parsed from the connection string without opening the
        /// connection. If building the connection throws, it falls back to a fixed name.
        /// </summary>
        private string GetDbName()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    return conn.Database;
                }
            }
            catch
            {
                return "VELRELOR";
            }
        }

        private void BtnBackup_Click(object sender, EventArgs e)
        {
            // Only blank input is rejected here. A missing folder or bad file name surfaces as an
            // exception from ExecuteSafeBackup and is shown by the catch below.
            if (string.IsNullOrWhiteSpace(txtBackupPath.Text))
            {
                XtraMessageBox.Show("Lütfen yedeğin kaydedileceği klasörü ve dosya adını seçin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                AutoBackupManager.ExecuteSafeBackup(txtBackupPath.Text);
                XtraMessageBox.Show("Yedekleme işlemi başarıyla tamamlandı!", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Clearing the box makes a second click hit the blank check until a new path is
                // browsed or typed.
                txtBackupPath.Text = "";
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Yedekleme sırasında bir hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnRestore_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtRestorePath.Text) || !File.Exists(txtRestorePath.Text))
            {
                XtraMessageBox.Show("Lütfen geçerli bir yedek (.bak) dosyası seçin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Button2 (No) is the default, so pressing Enter cancels the restore.
            if (XtraMessageBox.Show("DİKKAT: Sistemi bu yedekten geri yüklerseniz, yedek tarihinden sonra girilen TÜM VERİLER SİLİNECEKTİR!\n\nYine de devam etmek istiyor musunuz?", "Kritik Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                string backupPath = txtRestorePath.Text;

                // Aktif tüm bağlantıları temizle, dosya kilitlerini serbest bırak
                SqlConnection.ClearAllPools();

                // SQLite keeps write-ahead-log and shared-memory files beside the database, named
                // with -wal and -shm suffixes. Both are handled together with the main file.
                string dbFilePath = SqliteSchemaInitializer.DatabaseFilePath;
                string walFile = dbFilePath + "-wal";
                string shmFile = dbFilePath + "-shm";
                string tempRollbackFile = dbFilePath + ".bak_before_restore";
                string tempRollbackWal = tempRollbackFile + "-wal";

                // Mevcut veritabanını yedekle (Güvenlik için)
                if (File.Exists(dbFilePath))
                {
                    // Overwrite is on, so a rollback file left by an earlier restore is replaced.
                    // If no database file exists yet, no rollback copy is made, and a failure
                    // below just rethrows.
                    File.Copy(dbFilePath, tempRollbackFile, true);
                    if (File.Exists(walFile))
                    {
                        File.Copy(walFile, tempRollbackWal, true);
                    }
                    else if (File.Exists(tempRollbackWal))
                    {
                        // Removes a stale rollback WAL so a later rollback never pairs this
                        // database copy with an unrelated log.
                        File.Delete(tempRollbackWal);
                    }
                }

                try
                {
                    // Asıl veritabanı dosyasının üstüne yedeği yaz
                    File.Copy(backupPath, dbFilePath, true);

                    // Eski yedeğin (veya mevcut) WAL dosyaları yeni basit veritabanı dosyasıyla çakışabilir, sil
                    if (File.Exists(walFile))
                    {
                        try { File.Delete(walFile); } catch { }
                    }
                    if (File.Exists(shmFile))
                    {
                        try { File.Delete(shmFile); } catch { }
                    }

                    // Şemayı başlat/güncelle
                    SqliteSchemaInitializer.ResetInitializationFlag();
                    // The flag is reset first so initialization runs again against the newly
                    // copied file instead of counting as already done.
                    SqliteSchemaInitializer.EnsureDatabaseInitialized(true);

                    // Başarılıysa güvenlik dosyasını sil
                    if (File.Exists(tempRollbackFile))
                    {
                        // Cleanup failures are ignored, so a leftover rollback file never turns a
                        // finished restore into an error.
                        try { File.Delete(tempRollbackFile); } catch { }
                        try { if (File.Exists(tempRollbackWal)) File.Delete(tempRollbackWal); } catch { }
                    }
                }
                catch
                {
                    // Hata olursa geri al
                    if (File.Exists(tempRollbackFile))
                    {
                        // Puts back the saved database and its WAL, or deletes a WAL that had no
                        // saved copy. A leftover -shm file is removed as well.
                        File.Copy(tempRollbackFile, dbFilePath, true);
                        if (File.Exists(tempRollbackWal))
                        {
                            File.Copy(tempRollbackWal, walFile, true);
                        }
                        else if (File.Exists(walFile))
                        {
                            File.Delete(walFile);
                        }
                        if (File.Exists(shmFile))
                        {
                            try { File.Delete(shmFile); } catch { }
                        }
                    }
                    // Rethrows so the outer catch reports the failure, and the success message and
                    // exit are skipped.
                    throw;
                }

                XtraMessageBox.Show("Sistem başarıyla seçilen yedeğe geri döndürüldü!\n\nDeğişikliklerin uygulanması için program şimdi kapanacak. Lütfen yeniden başlatın.", "Geri Yükleme Tamamlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The program closes right after a successful restore, and the user restarts it to
                // work on the restored file.
                Application.Exit();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Geri yükleme sırasında kritik hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnRepair_Click(object sender, EventArgs e)
        {
            try
            {
                // Same reset-then-initialize pair as the restore path, run on the current database
                // file without copying anything.
                SqliteSchemaInitializer.ResetInitializationFlag();
                SqliteSchemaInitializer.EnsureDatabaseInitialized(true);
                XtraMessageBox.Show("Veritabanı yapısı başarıyla kontrol edildi ve tüm tablolar/görünümler güncellendi.", "Sistem Onarımı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Onarım sırasında hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

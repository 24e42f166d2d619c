/*
 * Shows a fixed-size dialog whose four text fields are filled with fixed SQLite values and made
 * read-only when it loads. These values replace the server-style designer defaults. The test
 * button initializes the database, opens a connection with the stored connection string, counts
 * the rows in Kullanicilar and shows that count with the database file path. The save button
 * initializes the database, writes the default connection string through DatabaseHelper and closes
 * the form with DialogResult.OK. An error in either button is shown in a message box.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Krypton.Toolkit;

namespace LORBETOR._4
{
    public class Form_Config : KryptonForm
    {
        private System.ComponentModel.IContainer components = null;
        private KryptonLabel lblSunucu;
        private KryptonTextBox txtSunucu;
        private KryptonLabel lblVeritabani;
        private KryptonTextBox txtVeritabani;
        private KryptonLabel lblKullanici;
        private KryptonTextBox txtKullanici;
        private KryptonLabel lblSifre;
        private KryptonTextBox txtSifre;
        private KryptonButton btnTest;
        private KryptonButton btnKaydet;

        public Form_Config()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load runs after InitializeComponent, so these values overwrite the designer's texts.
        /// </summary>
        private void Form_Config_Load(object sender, EventArgs e)
        {
            // Artık SQLite kullanıldığı için sistem uyarı/bilgi gösterir
            lblSunucu.Values.Text = "Veritabanı Türü:";
            txtSunucu.Text = "Yerel Gömülü (SQLite - SQL Server Gerektirmez)";
            txtSunucu.ReadOnly = true;

            txtVeritabani.Text = "velrelor_deneme.db";
            txtVeritabani.ReadOnly = true;

            txtKullanici.Text = "admin";
            txtKullanici.ReadOnly = true;

            txtSifre.Text = "1234";
            txtSifre.ReadOnly = true;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                SqliteSchemaInitializer.EnsureDatabaseInitialized();
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM Kullanicilar", conn))
                    {
                        // ExecuteScalar returns the COUNT(*) result, which is converted to int for
                        // the message.
                        int kayitSayisi = Convert.ToInt32(cmd.ExecuteScalar());
                        MessageBox.Show($"Yerel SQLite veritabanı aktif ve hazır!\n\nDosya Yolu:\n{SqliteSchemaInitializer.DatabaseFilePath}\n\nKullanıcı Kayıt Sayısı: {kayitSayisi}", "Bağlantı Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show("Hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                SqliteSchemaInitializer.EnsureDatabaseInitialized();
                string sqliteConn = SqliteSchemaInitializer.GetDefaultConnectionString();
                DatabaseHelper.BaglantiDizesiKaydet(sqliteConn);
                // DialogResult is set to OK only after the save call returns. An exception skips
                // this, and the form stays open with an error message.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex) { MessageBox.Show("Hata: " + ex.Message); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// ControlBox is turned off near the end, so the title bar has no close button. Within this
        /// form, only the save button's success path closes it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSunucu = new Krypton.Toolkit.KryptonLabel();
            this.txtSunucu = new Krypton.Toolkit.KryptonTextBox();
            this.lblVeritabani = new Krypton.Toolkit.KryptonLabel();
            this.txtVeritabani = new Krypton.Toolkit.KryptonTextBox();
            this.lblKullanici = new Krypton.Toolkit.KryptonLabel();
            this.txtKullanici = new Krypton.Toolkit.KryptonTextBox();
            this.lblSifre = new Krypton.Toolkit.KryptonLabel();
            this.txtSifre = new Krypton.Toolkit.KryptonTextBox();
            this.btnTest = new Krypton.Toolkit.KryptonButton();
            this.btnKaydet = new Krypton.Toolkit.KryptonButton();
            this.SuspendLayout();

            // 
            // lblSunucu
            // 
            this.lblSunucu.Location = new System.Drawing.Point(30, 30);
            this.lblSunucu.Name = "lblSunucu";
            this.lblSunucu.Size = new System.Drawing.Size(98, 20);
            this.lblSunucu.TabIndex = 0;
            this.lblSunucu.Values.Text = "Sunucu (Server):";

            // 
            // txtSunucu
            // 
            this.txtSunucu.Location = new System.Drawing.Point(30, 55);
            this.txtSunucu.Name = "txtSunucu";
            this.txtSunucu.Size = new System.Drawing.Size(320, 27);
            this.txtSunucu.TabIndex = 0;
            this.txtSunucu.Text = ".";
            this.txtSunucu.StateCommon.Border.Rounding = 5f;

            // 
            // lblVeritabani
            // 
            this.lblVeritabani.Location = new System.Drawing.Point(30, 95);
            this.lblVeritabani.Name = "lblVeritabani";
            this.lblVeritabani.Size = new System.Drawing.Size(96, 20);
            this.lblVeritabani.TabIndex = 2;
            this.lblVeritabani.Values.Text = "Veritabanı (DB):";

            // 
            // txtVeritabani
            // 
            this.txtVeritabani.Location = new System.Drawing.Point(30, 120);
            this.txtVeritabani.Name = "txtVeritabani";
            this.txtVeritabani.Size = new System.Drawing.Size(320, 27);
            this.txtVeritabani.TabIndex = 1;
            this.txtVeritabani.Text = "VELRELOR";
            this.txtVeritabani.StateCommon.Border.Rounding = 5f;

            // 
            // lblKullanici
            // 
            this.lblKullanici.Location = new System.Drawing.Point(30, 160);
            this.lblKullanici.Name = "lblKullanici";
            this.lblKullanici.Size = new System.Drawing.Size(80, 20);
            this.lblKullanici.TabIndex = 4;
            this.lblKullanici.Values.Text = "Kullanıcı Adı:";

            // 
            // txtKullanici
            // 
            this.txtKullanici.Location = new System.Drawing.Point(30, 185);
            this.txtKullanici.Name = "txtKullanici";
            this.txtKullanici.Size = new System.Drawing.Size(320, 27);
            this.txtKullanici.TabIndex = 2;
            this.txtKullanici.Text = "sa";
            this.txtKullanici.StateCommon.Border.Rounding = 5f;

            // 
            // lblSifre
            // 
            this.lblSifre.Location = new System.Drawing.Point(30, 225);
            this.lblSifre.Name = "lblSifre";
            this.lblSifre.Size = new System.Drawing.Size(38, 20);
            this.lblSifre.TabIndex = 6;
            this.lblSifre.Values.Text = "Şifre:";

            // 
            // txtSifre
            // 
            this.txtSifre.Location = new System.Drawing.Point(30, 250);
            this.txtSifre.Name = "txtSifre";
            this.txtSifre.PasswordChar = '*';
            this.txtSifre.Size = new System.Drawing.Size(320, 27);
            this.txtSifre.TabIndex = 3;
            this.txtSifre.Text = "PASSWORD_PLACEHOLDER";
            this.txtSifre.UseSystemPasswordChar = true;
            this.txtSifre.StateCommon.Border.Rounding = 5f;

            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(30, 305);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(150, 40);
            this.btnTest.TabIndex = 4;
            this.btnTest.Values.DropDownArrowColor = System.Drawing.Color.Empty;
            this.btnTest.Values.Text = "Bağlantıyı Test Et";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            this.btnTest.StateCommon.Border.Rounding = 5f;

            // 
            // btnKaydet
            // 
            this.btnKaydet.Location = new System.Drawing.Point(200, 305);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(150, 40);
            this.btnKaydet.TabIndex = 5;
            this.btnKaydet.Values.DropDownArrowColor = System.Drawing.Color.Empty;
            this.btnKaydet.Values.Text = "Kaydet ve Başlat";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);

            // YEŞİL BUTON AYARI
            this.btnKaydet.StateCommon.Back.Color1 = System.Drawing.Color.SeaGreen;
            this.btnKaydet.StateCommon.Back.Color2 = System.Drawing.Color.SeaGreen;
            this.btnKaydet.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnKaydet.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.StateCommon.Border.Rounding = 5f;

            // 
            // Form_Config
            // 
            this.ClientSize = new System.Drawing.Size(380, 380);
            this.Controls.Add(this.btnKaydet);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.txtSifre);
            this.Controls.Add(this.lblSifre);
            this.Controls.Add(this.txtKullanici);
            this.Controls.Add(this.lblKullanici);
            this.Controls.Add(this.txtVeritabani);
            this.Controls.Add(this.lblVeritabani);
            this.Controls.Add(this.txtSunucu);
            this.Controls.Add(this.lblSunucu);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Config";
            this.Text = "Veritabanı Ayarları";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ControlBox = false;
            this.Load += new System.EventHandler(this.Form_Config_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

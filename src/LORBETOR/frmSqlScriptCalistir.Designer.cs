using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System.Drawing;
using System.Windows.Forms;

namespace LORBETOR._4
{
    partial class frmSqlScriptCalistir
    {
        private System.ComponentModel.IContainer components = null;
        private MemoEdit txtSql;
        private SimpleButton btnCalistir;
        private SimpleButton btnTemizle;
        private SimpleButton btnExcel;
        private ComboBoxEdit cmbSablonlar;
        private LabelControl lblBilgi;
        private XtraTabControl tabControl;
        private XtraTabPage tabSonuclar;
        private XtraTabPage tabMesajlar;
        private GridControl gcSonuc;
        private GridView gvSonuc;
        private MemoEdit txtMesajlar;
        private SplitContainerControl splitContainer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Text = "SQL Script & Sorgu Yöneticisi (SQL Executor)";
            this.ShowIcon = true;
            this.KeyPreview = true;
            this.KeyDown += FrmSqlScriptCalistir_KeyDown;

            // Üst Toolbar
            var topPanel = new PanelControl { Dock = DockStyle.Top, Height = 50 };
            
            // Çalıştır butonu
            btnCalistir = new SimpleButton { Text = "Çalıştır (F5)", Font = new Font("Tahoma", 9F, FontStyle.Bold), Size = new Size(130, 32), Location = new Point(10, 9) };
            btnCalistir.Appearance.BackColor = Color.FromArgb(16, 185, 129);
            btnCalistir.Appearance.ForeColor = Color.White;
            btnCalistir.Appearance.Options.UseBackColor = true;
            btnCalistir.Appearance.Options.UseForeColor = true;
            try { btnCalistir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply"); } catch { }
            btnCalistir.Click += (s, e) => SorguCalistir();

            // Temizle butonu
            btnTemizle = new SimpleButton { Text = "Temizle", Font = new Font("Tahoma", 8.5F), Size = new Size(95, 32), Location = new Point(147, 9) };
            try { btnTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/clear"); } catch { }
            btnTemizle.Click += (s, e) => { txtSql.Text = string.Empty; txtSql.Focus(); };

            // Şablonlar Combo
            cmbSablonlar = new ComboBoxEdit { Location = new Point(250, 13), Size = new Size(410, 24) };
            cmbSablonlar.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbSablonlar.Properties.Items.AddRange(new object[] {
                "-- Hazır SQL Şablonları Seçin --",
                "1. Cari Hareket Açıklaması / Ürün Adı Değiştir (UPDATE CariHareketler)",
                "2. Fiş Kalemleri Ürün Adı Değiştir (UPDATE FisKalemleri)",
                "3. Stok Kartı Adı Değiştir (UPDATE Stoklar)",
                "4. Cari Bakiyeleri Listele (İlk 50)",
                "5. Son 50 Cari Hareket",
                "6. Tablolar ve Kayıt Sayıları",
                "7. Yükleme Noktasında Bekleyenleri Sorgula",
                "8. TÜM CARİLERİ BÜYÜK HARFE ÇEVİR (Ad, İl, İlçe, Adres, Yetkili, V.Dairesi)",
                "9. SADECE CARİ İL VE İLÇE ALANLARINI BÜYÜK HARFE ÇEVİR",
                "10. TÜM STOKLARI BÜYÜK HARFE ÇEVİR (Stok Adı, Kodu, Kategori, Birim)",
                "11. CARİLER + STOKLAR TÜMÜNÜ TEK SEFERDE BÜYÜK HARFE ÇEVİR",
                "12. [YOL 1] Yükleme Bekleyen Cari Hareketleri Ön İzle & Kontrol Et (Salt Okunur)",
                "13. [YOL 1] Açık Cari Hareketleri Güvenli Şekilde Yol 1 Tablolarına Geçir (Rollback Korumalı)"
            });
            cmbSablonlar.SelectedIndex = 0;
            cmbSablonlar.SelectedIndexChanged += CmbSablonlar_SelectedIndexChanged;

            // Excel'e Aktar butonu
            btnExcel = new SimpleButton { Text = "Excel'e Aktar", Font = new Font("Tahoma", 8.5F), Size = new Size(120, 32), Location = new Point(670, 9) };
            try { btnExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx"); } catch { }
            btnExcel.Click += BtnExcel_Click;

            lblBilgi = new LabelControl { Text = "F5: Çalıştır | Seçili metin varsa sadece seçileni yürütür", Font = new Font("Tahoma", 8F), ForeColor = Color.Gray, Location = new Point(800, 17) };

            topPanel.Controls.Add(btnCalistir);
            topPanel.Controls.Add(btnTemizle);
            topPanel.Controls.Add(cmbSablonlar);
            topPanel.Controls.Add(btnExcel);
            topPanel.Controls.Add(lblBilgi);
            this.Controls.Add(topPanel);

            // Bölünmüş ekran: Üstte SQL Editörü, Altta Sonuçlar/Mesajlar
            splitContainer = new SplitContainerControl
            {
                Dock = DockStyle.Fill,
                Horizontal = false,
                SplitterPosition = 260
            };
            this.Controls.Add(splitContainer);
            splitContainer.BringToFront();

            // SQL Editörü (Üst Panel)
            txtSql = new MemoEdit
            {
                Dock = DockStyle.Fill,
                Font = new Font("Consolas", 10.5F),
                Text = "-- SQL Sorgusu veya Scriptinizi buraya yazıp F5 veya 'Çalıştır' butonuna basınız.\r\nSELECT TOP 50 CariID, CariKodu, AdSoyad, Telefon, Bakiye FROM Cariler ORDER BY CariID DESC;\r\n"
            };
            txtSql.Properties.WordWrap = false;
            txtSql.Properties.ScrollBars = ScrollBars.Both;
            splitContainer.Panel1.Controls.Add(txtSql);

            // Alt panel Data Sekmeleri (Sonuçlar & Mesajlar)
            tabControl = new XtraTabControl { Dock = DockStyle.Fill };

            tabSonuclar = new XtraTabPage { Text = "Sonuçlar" };
            try { tabSonuclar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report"); } catch { }
            gcSonuc = new GridControl { Dock = DockStyle.Fill };
            gvSonuc = new GridView(gcSonuc);
            gcSonuc.MainView = gvSonuc;
            gvSonuc.OptionsView.ShowAutoFilterRow = true;
            gvSonuc.OptionsView.ShowFooter = true;
            gvSonuc.OptionsView.EnableAppearanceEvenRow = true;
            gvSonuc.RowHeight = 24;
            tabSonuclar.Controls.Add(gcSonuc);
            tabControl.TabPages.Add(tabSonuclar);

            tabMesajlar = new XtraTabPage { Text = "Mesajlar & Çıktı" };
            try { tabMesajlar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("support/support"); } catch { }
            txtMesajlar = new MemoEdit { Dock = DockStyle.Fill, ReadOnly = true, Font = new Font("Consolas", 9.5F) };
            txtMesajlar.Properties.ScrollBars = ScrollBars.Both;
            tabMesajlar.Controls.Add(txtMesajlar);
            tabControl.TabPages.Add(tabMesajlar);

            splitContainer.Panel2.Controls.Add(tabControl);
        }
    }
}

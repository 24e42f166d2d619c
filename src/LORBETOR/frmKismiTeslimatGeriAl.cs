/*
 * Shows a dialog for taking back all or part of the delivered quantity of one sales movement and
 * returning it to the loading point. On Load, BilgileriYukle reads quantities in stages: the
 * movement row, the newest non-cancelled load order line, an optional receipt, and the latest
 * delivery movement. It then fills the three info cards and seeds the spin editor. Editing the
 * spin value refreshes a preview of the delivered and waiting amounts after the operation. Both
 * action buttons pass a quantity to TeslimatYonetimi.TeslimatiKismiGeriAlByHareketId and close
 * with OK on success. The quantity fields are shared state, so the handlers depend on Load having
 * filled them first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public class frmKismiTeslimatGeriAl : DevExpress.XtraEditors.XtraForm
    {
        private readonly int _hareketId;
        /// <summary>
        /// Optional receipt id. When it is positive, the sum of its lines replaces the delivered
        /// amount, and it is passed on to the take-back call.
        /// </summary>
        private readonly int? _fisId;
        private readonly string _cariAdi;

        private decimal _anaMiktar = 0; // Toplam Sipariş
        private decimal _mevcutKalan = 0; // Yükleme Noktasında Bekleyen
        /// <summary>
        /// Upper bound for the spin editor and the amount sent by the full take-back; if it is
        /// still zero after loading, the form closes.
        /// </summary>
        private decimal _teslimEdilen = 0; // Geri Alınabilecek Olan
        private decimal _birimFiyat = 0;
        /// <summary>
        /// Set first from the receipt sum, then overwritten by the newest delivery movement if one
        /// exists.
        /// </summary>
        private decimal _sonIslemMiktari = 0; // Son yapılan teslimat miktarı
        private string _urunAdi = "";

        private System.ComponentModel.IContainer components;
        DevExpress.XtraEditors.PanelControl pnlTop, pnlCenter, pnlBottom, pnlCard1, pnlCard2, pnlCard3;
        DevExpress.XtraEditors.LabelControl lblTitle, lblSub, lblT1, lblBilgiSiparis, lblT2, lblBilgiTeslim, lblT3, lblBilgiKalan, lblInputTitle, lblInfo;
        DevExpress.XtraEditors.LabelControl lblOnizleme;
        DevExpress.XtraEditors.SpinEdit spinIade;
        DevExpress.XtraEditors.SimpleButton btnKismiIade, btnTumunuIade, btnVazgec, btnSonIslemiSec, btnTumuSec;

        /// <summary>
        /// Passing id 0 makes Load skip the database, so the form can be built without data.
        /// </summary>
        public frmKismiTeslimatGeriAl() : this(0, "") { }

        public frmKismiTeslimatGeriAl(int hareketId, string cariAdi, int? fisId = null)
        {
            _hareketId = hareketId;
            _cariAdi = cariAdi;
            _fisId = fisId;

            // Must run before OlaylariVeBasligiBagla, which attaches handlers to controls created
            // here.
            InitializeComponent();
            OlaylariVeBasligiBagla();

            this.Load += FrmKismiTeslimatGeriAl_Load;
        }

        private void OlaylariVeBasligiBagla()
        {
            lblSub.Text = "Müşteri: " + _cariAdi;
            spinIade.EditValueChanged += (s, e) => GuncelleOnizleme();

            btnSonIslemiSec.Click += (s, e) =>
            {
                // Copies the last amount only when it is positive and within the delivered total;
                // otherwise the spin value is left unchanged.
                if (_sonIslemMiktari > 0 && _sonIslemMiktari <= _teslimEdilen)
                    spinIade.Value = _sonIslemMiktari;
            };

            btnTumuSec.Click += (s, e) =>
            {
                if (_teslimEdilen > 0)
                    spinIade.Value = _teslimEdilen;
            };

            pnlBottom.Resize += (s, e) =>
            {
                // Keeps the cancel button 15 pixels from the right edge at the same top offset as
                // the other bottom buttons.
                btnVazgec.Location = new Point(pnlBottom.ClientSize.Width - btnVazgec.Width - 15, 11);
            };
        }

        private void FrmKismiTeslimatGeriAl_Load(object sender, EventArgs e)
        {
            // Skips database access in the designer and when no movement id was given.
            if (this.DesignMode || _hareketId <= 0) return;
            BilgileriYukle();
        }

        private void BilgileriYukle()
        {
            try
            {
                using (var conn = new System.Data.SqlClient.SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // 1. Ana sipariş ve birim fiyat
                    using (var cmdH = new System.Data.SqlClient.SqlCommand("SELECT ISNULL(Miktar, 1) as AnaMiktar, ISNULL(KalanTeslimMiktar, 0) as KalanMiktar, ISNULL(Aciklama, '') as Aciklama, CASE WHEN ISNULL(Miktar, 1) > 0 THEN Tutar / ISNULL(Miktar, 1) ELSE Tutar END as BirimFiyat FROM CariHareketler WHERE HareketID = @hid", conn))
                    {
                        cmdH.Parameters.AddWithValue("@hid", _hareketId);
                        using (var rH = cmdH.ExecuteReader())
                        {
                            // If the movement row is missing, the fields keep their zero defaults.
                            if (rH.Read())
                            {
                                _anaMiktar = Convert.ToDecimal(rH["AnaMiktar"]);
                                _mevcutKalan = Convert.ToDecimal(rH["KalanMiktar"]);
                                _birimFiyat = Convert.ToDecimal(rH["BirimFiyat"]);
                                string tamAciklamaH = rH["Aciklama"]?.ToString() ?? "";
                                _urunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(tamAciklamaH);
                            }
                        }
                    }

                    // 2. İlişkili sevk emri üzerinden teslimat miktarı
                    using (var cmdY = new System.Data.SqlClient.SqlCommand(
                        "SELECT TOP 1 PlanlananMiktar, TeslimEdilenMiktar, KalanMiktar, UrunAdi FROM dbo.YuklemeEmriKalemleri WHERE CariHareketID = @hid AND Durum <> N'Iptal' ORDER BY EmirKalemID DESC", conn))
                    {
                        cmdY.Parameters.AddWithValue("@hid", _hareketId);
                        using (var rY = cmdY.ExecuteReader())
                        {
                            if (rY.Read())
                            {
                                // A matching load order line replaces the order and remaining
                                // amounts from step 1; ordering by EmirKalemID DESC picks the
                                // newest non-cancelled line.
                                _anaMiktar = Convert.ToDecimal(rY["PlanlananMiktar"]);
                                _teslimEdilen = Convert.ToDecimal(rY["TeslimEdilenMiktar"]);
                                _mevcutKalan = Convert.ToDecimal(rY["KalanMiktar"]);
                                string tamAciklamaY = rY["UrunAdi"]?.ToString() ?? "";
                                // Keeps the name from the movement description when the load order
                                // line has a blank product name.
                                if (!string.IsNullOrWhiteSpace(tamAciklamaY)) _urunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(tamAciklamaY);
                            }
                        }
                    }

                    // Eğer sevk emri üzerinden teslimat 0 ise analiz et
                    if (_teslimEdilen <= 0 && _anaMiktar > _mevcutKalan)
                    {
                        // Derives the delivered amount from the order minus what still waits, e.g.
                        // 10 ordered and 4 waiting gives 6 delivered.
                        _teslimEdilen = Math.Max(0, _anaMiktar - _mevcutKalan);
                    }

                    // 3. Fişten direkt o anki teslimat miktarını çek
                    if (_fisId.HasValue && _fisId.Value > 0)
                    {
                        // Totals every line of the receipt. A positive sum replaces the delivered
                        // amount and becomes the default last-operation amount.
                        using (var cmdFis = new System.Data.SqlClient.SqlCommand("SELECT ISNULL(SUM(Miktar), 0) FROM FisKalemleri WHERE FisID = @fid", conn))
                        {
                            cmdFis.Parameters.AddWithValue("@fid", _fisId.Value);
                            object resFis = cmdFis.ExecuteScalar();
                            if (resFis != null && resFis != DBNull.Value)
                            {
                                decimal fisMiktar = Convert.ToDecimal(resFis);
                                if (fisMiktar > 0)
                                {
                                    _teslimEdilen = fisMiktar;
                                    _sonIslemMiktari = fisMiktar;
                                }
                            }
                        }
                    }

                    // 4. Son Aktif Teslimat Hareketini (TeslimatHareketleri) Bul
                    using (var cmdT = new System.Data.SqlClient.SqlCommand(
                        "SELECT TOP 1 TeslimMiktar FROM dbo.TeslimatHareketleri WHERE HareketID = @hid AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' ORDER BY Tarih DESC, TeslimatID DESC", conn))
                    {
                        // Takes the newest positive, non-cancelled delivery for this movement
                        // (latest Tarih, then highest TeslimatID) as the last operation.
                        cmdT.Parameters.AddWithValue("@hid", _hareketId);
                        object resTesl = cmdT.ExecuteScalar();
                        if (resTesl != null && resTesl != DBNull.Value)
                        {
                            _sonIslemMiktari = Convert.ToDecimal(resTesl);
                        }
                    }
                }

                // Arayüzü Doldur
                lblBilgiSiparis.Text = $"{_anaMiktar:N2} Adet";
                lblBilgiTeslim.Text = $"{_teslimEdilen:N2} Adet";
                lblBilgiKalan.Text = $"{_mevcutKalan:N2} Adet";

                // Nothing was delivered, so there is nothing to take back; the user is told and
                // the form closes during Load.
                if (_teslimEdilen <= 0)
                {
                    XtraMessageBox.Show("Bu satışa ait teslim edilmiş bir miktar bulunmuyor.\n(Ürünlerin tamamı zaten yükleme noktasında bekliyor.)", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }

                // Caps the editor so the user cannot type more than the delivered total.
                spinIade.Properties.MaxValue = _teslimEdilen;
                
                // Son Teslimi otomatik input'a at (eğer varsa)
                decimal varsayilanMiktar = (_sonIslemMiktari > 0 && _sonIslemMiktari <= _teslimEdilen) ? _sonIslemMiktari : _teslimEdilen;
                spinIade.Value = varsayilanMiktar;

                if (_sonIslemMiktari > 0)
                {
                    // Format 0.## drops trailing zeros, so 2.50 shows as 2.5.
                    btnSonIslemiSec.Text = $"Son İşlemi Seç ({_sonIslemMiktari:0.##} Adet)";
                    btnSonIslemiSec.Enabled = true;
                }
                else
                {
                    btnSonIslemiSec.Enabled = false;
                }

                btnTumuSec.Text = $"Tümünü Seç ({_teslimEdilen:0.##} Adet)";
                btnTumunuIade.Text = $"✔ Tümünü Geri Al ({_teslimEdilen:0.##} Adet)";

                GuncelleOnizleme();
            }
            catch (Exception ex)
            {
                // On a query failure the form stays open, showing whatever values were read before
                // the error.
                XtraMessageBox.Show("Bilgiler alınırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GuncelleOnizleme()
        {
            // Clamps into 0 to delivered for the preview only. Example: 6 delivered, 4 waiting,
            // input 2 shows 4 delivered and 6 waiting.
            decimal iadeMiktari = spinIade.Value;
            if (iadeMiktari < 0) iadeMiktari = 0;
            if (iadeMiktari > _teslimEdilen) iadeMiktari = _teslimEdilen;

            decimal kalanTeslim = _teslimEdilen - iadeMiktari;
            decimal yeniYuklenecek = _mevcutKalan + iadeMiktari;

            lblOnizleme.Text = $"İşlem Sonrası:  Teslim Edilmiş: {kalanTeslim:N2} Adet   |   Yükleme Noktasına Aktarılacak (Kalan): {yeniYuklenecek:N2} Adet";
        }

        private void BtnKismiIade_Click(object sender, EventArgs e)
        {
            decimal iadeMiktari = spinIade.Value;
            // Rejects zero or negative input before any confirmation is shown.
            if (iadeMiktari <= 0)
            {
                XtraMessageBox.Show("Geri alınacak miktar 0'dan büyük olmalıdır.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Second guard against exceeding the delivered total, in addition to the editor's
            // MaxValue.
            if (iadeMiktari > _teslimEdilen)
            {
                XtraMessageBox.Show($"Geri alınacak miktar, teslim edilmiş miktardan ({_teslimEdilen:N2}) fazla olamaz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            decimal yeniYuklenecek = _mevcutKalan + iadeMiktari;
            decimal yeniTeslimEdilen = _teslimEdilen - iadeMiktari;

            var dr = XtraMessageBox.Show(
                $"Bu üründen {iadeMiktari:N2} adet teslimat geri alınıp Yükleme Noktasına iade edilecektir.\n\n" +
                $"• Teslim Edilmiş Olarak Kalacak: {yeniTeslimEdilen:N2} Adet\n" +
                $"• Yükleme Noktasına Aktarılacak: {yeniYuklenecek:N2} Adet\n\n" +
                $"Kısmi teslimatı geri alma işlemini onaylıyor musunuz?",
                "Kısmi Teslimatı Geri Al", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dr != DialogResult.Yes) return;

            // Records the user's full name, falling back to the login name when the full name is
            // blank.
            string kullanici = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;
            string hata;
            // On failure, the out parameter carries the message shown in the error box below.
            bool basarili = TeslimatYonetimi.TeslimatiKismiGeriAlByHareketId(_hareketId, iadeMiktari, kullanici, _fisId, out hata);

            if (basarili)
            {
                XtraMessageBox.Show($"{iadeMiktari:N2} adet ürün teslimattan geri alındı ve Yükleme Noktasına başarıyla aktarıldı.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // OK tells the caller that data changed; on failure the form stays open so the
                // user can retry.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                XtraMessageBox.Show("Teslimat geri alınırken hata oluştu:\n" + hata, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends the whole delivered amount to the same take-back method, ignoring the spin value.
        /// </summary>
        private void BtnTumunuIade_Click(object sender, EventArgs e)
        {
            var dr = XtraMessageBox.Show(
                $"Bu ürüne ait teslimatın TAMAMI ({_teslimEdilen:N2} Adet) geri alınacak ve Yükleme Noktasına iade edilecektir.\n\n" +
                $"Tüm teslimatı geri almayı onaylıyor musunuz?",
                "Tüm Teslimatı Geri Al", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dr != DialogResult.Yes) return;

            string kullanici = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : KullaniciSession.KullaniciAdi;
            string hata;
            bool basarili = TeslimatYonetimi.TeslimatiKismiGeriAlByHareketId(_hareketId, _teslimEdilen, kullanici, _fisId, out hata);

            if (basarili)
            {
                XtraMessageBox.Show($"Teslimatın tamamı geri alındı ve ürünler Yükleme Noktasına aktarıldı.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                XtraMessageBox.Show("Teslimat geri alınırken hata oluştu:\n" + hata, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Releases the designer component container, if one was created, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed dialog with a top panel (title and customer), a filling centre panel
        /// (three cards, input and preview) and a bottom panel with the action buttons. Each
        /// panel's layout is suspended while its children are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblSub = new DevExpress.XtraEditors.LabelControl();

            this.pnlCenter = new DevExpress.XtraEditors.PanelControl();

            this.pnlCard1 = new DevExpress.XtraEditors.PanelControl();
            this.lblT1 = new DevExpress.XtraEditors.LabelControl();
            this.lblBilgiSiparis = new DevExpress.XtraEditors.LabelControl();

            this.pnlCard2 = new DevExpress.XtraEditors.PanelControl();
            this.lblT2 = new DevExpress.XtraEditors.LabelControl();
            this.lblBilgiTeslim = new DevExpress.XtraEditors.LabelControl();

            this.pnlCard3 = new DevExpress.XtraEditors.PanelControl();
            this.lblT3 = new DevExpress.XtraEditors.LabelControl();
            this.lblBilgiKalan = new DevExpress.XtraEditors.LabelControl();

            this.lblInputTitle = new DevExpress.XtraEditors.LabelControl();
            this.spinIade = new DevExpress.XtraEditors.SpinEdit();
            this.btnSonIslemiSec = new DevExpress.XtraEditors.SimpleButton();
            this.btnTumuSec = new DevExpress.XtraEditors.SimpleButton();
            this.lblOnizleme = new DevExpress.XtraEditors.LabelControl();

            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnKismiIade = new DevExpress.XtraEditors.SimpleButton();
            this.btnTumunuIade = new DevExpress.XtraEditors.SimpleButton();
            this.btnVazgec = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCenter)).BeginInit();
            this.pnlCenter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCard1)).BeginInit();
            this.pnlCard1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCard2)).BeginInit();
            this.pnlCard2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCard3)).BeginInit();
            this.pnlCard3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinIade.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();

            // Top Panel
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Controls.Add(this.lblSub);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(624, 70);
            this.pnlTop.TabIndex = 2;

            // Title & Sub
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Location = new System.Drawing.Point(15, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(312, 17);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "📦 Teslimatı Geri Al / Yükleme Noktasına İade";

            this.lblSub.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblSub.Appearance.ForeColor = System.Drawing.Color.FromArgb(71, 85, 105);
            this.lblSub.Appearance.Options.UseFont = true;
            this.lblSub.Appearance.Options.UseForeColor = true;
            this.lblSub.Location = new System.Drawing.Point(15, 38);
            this.lblSub.Name = "lblSub";
            this.lblSub.Size = new System.Drawing.Size(43, 14);
            this.lblSub.TabIndex = 1;
            this.lblSub.Text = "Müşteri:";

            // Center Panel
            this.pnlCenter.Controls.Add(this.pnlCard1);
            this.pnlCenter.Controls.Add(this.pnlCard2);
            this.pnlCenter.Controls.Add(this.pnlCard3);
            this.pnlCenter.Controls.Add(this.lblInputTitle);
            this.pnlCenter.Controls.Add(this.spinIade);
            this.pnlCenter.Controls.Add(this.btnSonIslemiSec);
            this.pnlCenter.Controls.Add(this.btnTumuSec);
            this.pnlCenter.Controls.Add(this.lblOnizleme);
            this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenter.Location = new System.Drawing.Point(0, 70);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(624, 291);
            this.pnlCenter.TabIndex = 0;

            // Card 1: Toplam Sipariş
            this.pnlCard1.Controls.Add(this.lblT1);
            this.pnlCard1.Controls.Add(this.lblBilgiSiparis);
            this.pnlCard1.Location = new System.Drawing.Point(15, 15);
            this.pnlCard1.Name = "pnlCard1";
            this.pnlCard1.Size = new System.Drawing.Size(185, 65);
            this.pnlCard1.TabIndex = 0;
            this.lblT1.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblT1.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblT1.Appearance.Options.UseFont = true;
            this.lblT1.Appearance.Options.UseForeColor = true;
            this.lblT1.Location = new System.Drawing.Point(10, 8);
            this.lblT1.Name = "lblT1";
            this.lblT1.Size = new System.Drawing.Size(68, 13);
            this.lblT1.TabIndex = 0;
            this.lblT1.Text = "Toplam Sipariş";
            this.lblBilgiSiparis.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblBilgiSiparis.Appearance.Options.UseFont = true;
            this.lblBilgiSiparis.Location = new System.Drawing.Point(10, 28);
            this.lblBilgiSiparis.Name = "lblBilgiSiparis";
            this.lblBilgiSiparis.Size = new System.Drawing.Size(73, 18);
            this.lblBilgiSiparis.TabIndex = 1;
            this.lblBilgiSiparis.Text = "0.00 Adet";

            // Card 2: Teslim Edilmiş
            this.pnlCard2.Controls.Add(this.lblT2);
            this.pnlCard2.Controls.Add(this.lblBilgiTeslim);
            this.pnlCard2.Appearance.BackColor = System.Drawing.Color.FromArgb(240, 253, 244);
            this.pnlCard2.Appearance.Options.UseBackColor = true;
            this.pnlCard2.Location = new System.Drawing.Point(215, 15);
            this.pnlCard2.Name = "pnlCard2";
            this.pnlCard2.Size = new System.Drawing.Size(190, 65);
            this.pnlCard2.TabIndex = 1;
            this.lblT2.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblT2.Appearance.ForeColor = System.Drawing.Color.FromArgb(22, 101, 52);
            this.lblT2.Appearance.Options.UseFont = true;
            this.lblT2.Appearance.Options.UseForeColor = true;
            this.lblT2.Location = new System.Drawing.Point(10, 8);
            this.lblT2.Name = "lblT2";
            this.lblT2.Size = new System.Drawing.Size(88, 13);
            this.lblT2.TabIndex = 0;
            this.lblT2.Text = "Teslim Edilmiş Olan";
            this.lblBilgiTeslim.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblBilgiTeslim.Appearance.ForeColor = System.Drawing.Color.FromArgb(22, 101, 52);
            this.lblBilgiTeslim.Appearance.Options.UseFont = true;
            this.lblBilgiTeslim.Appearance.Options.UseForeColor = true;
            this.lblBilgiTeslim.Location = new System.Drawing.Point(10, 28);
            this.lblBilgiTeslim.Name = "lblBilgiTeslim";
            this.lblBilgiTeslim.Size = new System.Drawing.Size(73, 18);
            this.lblBilgiTeslim.TabIndex = 1;
            this.lblBilgiTeslim.Text = "0.00 Adet";

            // Card 3: Yüklemede Kalan
            this.pnlCard3.Controls.Add(this.lblT3);
            this.pnlCard3.Controls.Add(this.lblBilgiKalan);
            this.pnlCard3.Appearance.BackColor = System.Drawing.Color.FromArgb(254, 252, 232);
            this.pnlCard3.Appearance.Options.UseBackColor = true;
            this.pnlCard3.Location = new System.Drawing.Point(420, 15);
            this.pnlCard3.Name = "pnlCard3";
            this.pnlCard3.Size = new System.Drawing.Size(185, 65);
            this.pnlCard3.TabIndex = 2;
            this.lblT3.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblT3.Appearance.ForeColor = System.Drawing.Color.FromArgb(133, 77, 14);
            this.lblT3.Appearance.Options.UseFont = true;
            this.lblT3.Appearance.Options.UseForeColor = true;
            this.lblT3.Location = new System.Drawing.Point(10, 8);
            this.lblT3.Name = "lblT3";
            this.lblT3.Size = new System.Drawing.Size(80, 13);
            this.lblT3.TabIndex = 0;
            this.lblT3.Text = "Yüklemede Kalan";
            this.lblBilgiKalan.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblBilgiKalan.Appearance.ForeColor = System.Drawing.Color.FromArgb(133, 77, 14);
            this.lblBilgiKalan.Appearance.Options.UseFont = true;
            this.lblBilgiKalan.Appearance.Options.UseForeColor = true;
            this.lblBilgiKalan.Location = new System.Drawing.Point(10, 28);
            this.lblBilgiKalan.Name = "lblBilgiKalan";
            this.lblBilgiKalan.Size = new System.Drawing.Size(73, 18);
            this.lblBilgiKalan.TabIndex = 1;
            this.lblBilgiKalan.Text = "0.00 Adet";

            // Input Section
            this.lblInputTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblInputTitle.Appearance.Options.UseFont = true;
            this.lblInputTitle.Location = new System.Drawing.Point(15, 105);
            this.lblInputTitle.Name = "lblInputTitle";
            this.lblInputTitle.Size = new System.Drawing.Size(358, 16);
            this.lblInputTitle.TabIndex = 3;
            this.lblInputTitle.Text = "Yükleme Noktasına Geri Alınacak (İade Edilecek) Miktar:";

            this.spinIade.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinIade.Location = new System.Drawing.Point(15, 130);
            this.spinIade.Name = "spinIade";
            this.spinIade.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.spinIade.Properties.Appearance.Options.UseFont = true;
            this.spinIade.Properties.DisplayFormat.FormatString = "N2";
            this.spinIade.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinIade.Properties.EditFormat.FormatString = "N2";
            this.spinIade.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinIade.Properties.MaxValue = new decimal(new int[] { 999999, 0, 0, 0 });
            this.spinIade.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 131072 });
            this.spinIade.Size = new System.Drawing.Size(220, 26);
            this.spinIade.TabIndex = 4;

            this.btnSonIslemiSec.Appearance.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.btnSonIslemiSec.Appearance.Options.UseFont = true;
            this.btnSonIslemiSec.Location = new System.Drawing.Point(245, 130);
            this.btnSonIslemiSec.Name = "btnSonIslemiSec";
            this.btnSonIslemiSec.Size = new System.Drawing.Size(170, 36);
            this.btnSonIslemiSec.TabIndex = 5;
            this.btnSonIslemiSec.Text = "Son Teslimatı Seç";

            this.btnTumuSec.Appearance.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.btnTumuSec.Appearance.Options.UseFont = true;
            this.btnTumuSec.Location = new System.Drawing.Point(425, 130);
            this.btnTumuSec.Name = "btnTumuSec";
            this.btnTumuSec.Size = new System.Drawing.Size(180, 36);
            this.btnTumuSec.TabIndex = 6;
            this.btnTumuSec.Text = "Tüm Teslimatı Seç";

            this.lblOnizleme.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblOnizleme.Appearance.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            this.lblOnizleme.Appearance.Options.UseFont = true;
            this.lblOnizleme.Appearance.Options.UseForeColor = true;
            this.lblOnizleme.Location = new System.Drawing.Point(15, 185);
            this.lblOnizleme.Name = "lblOnizleme";
            this.lblOnizleme.Size = new System.Drawing.Size(12, 14);
            this.lblOnizleme.TabIndex = 7;
            this.lblOnizleme.Text = "...";

            // Bottom Panel
            this.pnlBottom.Controls.Add(this.btnKismiIade);
            this.pnlBottom.Controls.Add(this.btnTumunuIade);
            this.pnlBottom.Controls.Add(this.btnVazgec);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 361);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(624, 60);
            this.pnlBottom.TabIndex = 1;

            this.btnKismiIade.Appearance.BackColor = System.Drawing.Color.FromArgb(245, 158, 11);
            this.btnKismiIade.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnKismiIade.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnKismiIade.Appearance.Options.UseBackColor = true;
            this.btnKismiIade.Appearance.Options.UseFont = true;
            this.btnKismiIade.Appearance.Options.UseForeColor = true;
            this.btnKismiIade.Location = new System.Drawing.Point(15, 11);
            this.btnKismiIade.Name = "btnKismiIade";
            this.btnKismiIade.Size = new System.Drawing.Size(220, 38);
            this.btnKismiIade.TabIndex = 0;
            this.btnKismiIade.Text = "⚡   Belirtilen Miktarı Geri Al";
            this.btnKismiIade.Click += new System.EventHandler(this.BtnKismiIade_Click);

            this.btnTumunuIade.Appearance.BackColor = System.Drawing.Color.FromArgb(220, 38, 38);
            this.btnTumunuIade.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnTumunuIade.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnTumunuIade.Appearance.Options.UseBackColor = true;
            this.btnTumunuIade.Appearance.Options.UseFont = true;
            this.btnTumunuIade.Appearance.Options.UseForeColor = true;
            this.btnTumunuIade.Location = new System.Drawing.Point(245, 11);
            this.btnTumunuIade.Name = "btnTumunuIade";
            this.btnTumunuIade.Size = new System.Drawing.Size(220, 38);
            this.btnTumunuIade.TabIndex = 1;
            this.btnTumunuIade.Text = "✔  Tüm Teslimatı Geri Al";
            this.btnTumunuIade.Click += new System.EventHandler(this.BtnTumunuIade_Click);

            this.btnVazgec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVazgec.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.btnVazgec.Appearance.Options.UseFont = true;
            this.btnVazgec.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnVazgec.Location = new System.Drawing.Point(499, 11);
            this.btnVazgec.Name = "btnVazgec";
            this.btnVazgec.Size = new System.Drawing.Size(110, 38);
            this.btnVazgec.TabIndex = 2;
            this.btnVazgec.Text = "Vazgeç";

            // Form Settings
            this.ClientSize = new System.Drawing.Size(624, 421);
            this.Controls.Add(this.pnlCenter);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(620, 440);
            this.Name = "frmKismiTeslimatGeriAl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Teslimatı Geri Al / Yükleme Noktasına İade";

            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCenter)).EndInit();
            this.pnlCenter.ResumeLayout(false);
            this.pnlCenter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCard1)).EndInit();
            this.pnlCard1.ResumeLayout(false);
            this.pnlCard1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCard2)).EndInit();
            this.pnlCard2.ResumeLayout(false);
            this.pnlCard2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCard3)).EndInit();
            this.pnlCard3.ResumeLayout(false);
            this.pnlCard3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinIade.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

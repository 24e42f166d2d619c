/*
 * Shows a payment dialog for one account: it loads the account's details and debit and credit
 * totals, lets the user enter an amount, sends it to a POS terminal through frmPosIslem, and
 * records the movement only after the terminal approves. The constructor builds the controls,
 * loads the account, fills the POS status line and shows the balance preview, in that order.
 * Account data in fields is shared by the preview, the "Aktar" button and saving. _cariTipi
 * decides through IsTedarikci whether the form runs as a supplier payment (balance rises) or a
 * customer collection (balance falls).
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Globalization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace LORBETOR._4
{
    public class frmCariPosOdeme : XtraForm
    {
        /// <summary>
        /// Account key used by both loading queries and passed to the save call.
        /// </summary>
        private readonly int _cariId;

        /// <summary>
        /// Loaded from the database in CariBilgileriniYukle. The balance is debit total minus
        /// credit total, so it is positive when debits exceed credits.
        /// </summary>
        private decimal _borcLimiti = 0;
        private decimal _topBorc = 0;
        private decimal _topAlacak = 0;
        private decimal _guncelBakiye = 0;

        private IContainer components;
        private PanelControl pnlCariOzet;
        private LabelControl lblCariAdi;
        private LabelControl lblCariTipBadge;
        private LabelControl lblCariDetay;
        private PanelControl pnlCardBorc;
        private LabelControl lblCardBorcBaslik;
        private LabelControl lblTopBorc;
        private PanelControl pnlCardAlacak;
        private LabelControl lblCardAlacakBaslik;
        private LabelControl lblTopAlacak;
        private PanelControl pnlCardBakiye;
        private LabelControl lblCardBakiyeBaslik;
        private LabelControl lblGuncelBakiye;
        private SimpleButton btnBakiyeAktar;
        private PanelControl pnlGiris;
        private LabelControl lblIslemYonuBanner;
        private LabelControl lblTarih;
        private DateEdit dtpTarih;
        private TimeEdit dtpSaat;
        private LabelControl lblAciklama;
        private TextEdit txtAciklama;
        private LabelControl lblTutarBaslik;
        private TextEdit txtTutar;
        private LabelControl lblSonrasiBakiye;
        private LabelControl lblPosBilgi;
        private SimpleButton btnPosAyarlar;
        private CheckEdit chkOtomatikDekont;
        private PanelControl pnlAlt;
        private SimpleButton btnPosaGonder;
        private SimpleButton btnIptal;

        // Dış formdan erişmek için (POS işleminde kaydedilen HareketID)
        public int KaydedilenHareketID { get; private set; } = -1;

        // Tedarikçi kontrolü (cari tipinden tespit edilir)
        private bool IsTedarikci() { return PosTerminalServisi.IsTedarikciTipi(_cariTipi); }

        /// <summary>
        /// These defaults stay in place when the account row is missing or loading fails. _cariTipi
        /// then still selects the customer branch of every IsTedarikci check.
        /// </summary>
        private string _cariAdi = "";
        private string _cariTipi = "Müşteri";
        private string _telefon = "";

        public frmCariPosOdeme(int cariId)
        {
            _cariId = cariId;

            InitializeComponent();

            dtpTarih.EditValue = DateTime.Now.Date;
            dtpSaat.EditValue = DateTime.Now;

            // Otomatik dekont tercihi kayıtlı ayardan gelir (kullanıcı değiştirebilir)
            chkOtomatikDekont.Checked = frmHareketGirDegistirSil.GetOtomatikDekontAyari();

            // Loading must come before the preview, because SonrasiBakiyeyiGuncelle reads
            // _guncelBakiye and _cariTipi, which CariBilgileriniYukle sets.
            CariBilgileriniYukle();
            PosBilgisiniGuncelle();
            SonrasiBakiyeyiGuncelle();

            // Tutar yazıldıkça/değiştikçe işlem sonrası bakiyeyi otomatik hesapla
            txtTutar.EditValueChanged += (s, e) => SonrasiBakiyeyiGuncelle();

            txtTutar.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    // SuppressKeyPress stops the Enter key from reaching the editor after it has
                    // started the POS flow.
                    e.SuppressKeyPress = true;
                    // Tutar kutusunda ENTER doğrudan POS işlemini başlatır.
                    PosaGonderVeKaydet();
                }
            };

            btnBakiyeAktar.Click += (s, e) =>
            {
                // Prefers the side the user would normally settle: a positive balance for
                // customers, a negative balance for suppliers. Otherwise it falls back to the
                // absolute balance. Example: a customer at -300 gets 0 here and then 300 from the
                // fallback.
                decimal borc = IsTedarikci() ? (_guncelBakiye < 0 ? Math.Abs(_guncelBakiye) : 0) : (_guncelBakiye > 0 ? _guncelBakiye : 0);
                if (borc <= 0)
                {
                    borc = Math.Abs(_guncelBakiye);
                }
                txtTutar.EditValue = borc;
                txtTutar.Focus();
                txtTutar.SelectAll();
            };

            btnPosAyarlar.Click += (s, e) =>
            {
                using (frmParametreAyarlari frm = new frmParametreAyarlari(true))
                {
                    frm.ShowDialog(this);
                    // Runs after the settings dialog closes, so the label shows the parameters as
                    // they were saved.
                    PosBilgisiniGuncelle();
                }
            };

            btnPosaGonder.Click += (s, e) => PosaGonderVeKaydet();

            btnIptal.Click += (s, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };

            // Kısayollar (ESC iptal, F2 POS'a gönder)
            KeyPreview = true;
            // KeyPreview lets the form see Esc and F2 before the focused control, so both
            // shortcuts work from any field.
            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
                else if (e.KeyCode == Keys.F2)
                {
                    PosaGonderVeKaydet();
                }
            };

            // Form açıldığında tutar kutusu odaklanır ve metni seçili gelir.
            Shown += (s, e) =>
            {
                txtTutar.Focus();
                txtTutar.SelectAll();
            };
        }

        private void CariBilgileriniYukle()
        {
            try
            {
                // One connection serves both queries in sequence. Each reader is disposed before
                // the next command runs.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    string qInfo = "SELECT AdSoyad, CariTipi, Telefon, ISNULL(BorcLimiti, 0) AS BorcLimiti FROM Cariler WHERE CariID = @cid";
                    using (SqlCommand cmd = new SqlCommand(qInfo, conn))
                    {
                        cmd.Parameters.AddWithValue("@cid", _cariId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // A NULL column comes back as DBNull, whose ToString is an empty
                                // string, so the "Cari" fallback does not apply to it. The label
                                // later shows "Cari Seçilmedi" instead.
                                _cariAdi = dr["AdSoyad"]?.ToString()?.Trim() ?? "Cari";
                                _cariTipi = dr["CariTipi"]?.ToString()?.Trim() ?? "Müşteri";
                                _telefon = dr["Telefon"]?.ToString()?.Trim() ?? "";
                                if (dr["BorcLimiti"] != DBNull.Value) _borcLimiti = Convert.ToDecimal(dr["BorcLimiti"]);
                            }
                        }
                    }

                    // Movement types are matched by substring. Any type containing "Borç" counts
                    // as debit and any containing "Alacak" counts as credit.
                    string qBakiye = @"SELECT 
                        ISNULL(SUM(CASE WHEN IslemTipi = 'Borç' OR IslemTipi LIKE '%Borç%' THEN Tutar ELSE 0 END), 0) AS TopBorc,
                        ISNULL(SUM(CASE WHEN IslemTipi = 'Alacak' OR IslemTipi LIKE '%Alacak%' THEN Tutar ELSE 0 END), 0) AS TopAlacak
                        FROM CariHareketler WHERE CariID = @cid";
                    using (SqlCommand cmd = new SqlCommand(qBakiye, conn))
                    {
                        cmd.Parameters.AddWithValue("@cid", _cariId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                _topBorc = dr["TopBorc"] != DBNull.Value ? Convert.ToDecimal(dr["TopBorc"]) : 0m;
                                _topAlacak = dr["TopAlacak"] != DBNull.Value ? Convert.ToDecimal(dr["TopAlacak"]) : 0m;
                            }
                        }
                    }

                    _guncelBakiye = _topBorc - _topAlacak;
                }
            }
            catch (Exception ex)
            {
                // The error is only shown; the method goes on to fill the labels with whatever the
                // fields hold, defaults or partial data.
                XtraMessageBox.Show("Cari bilgileri yüklenemedi: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            lblCariAdi.Text = string.IsNullOrWhiteSpace(_cariAdi) ? "Cari Seçilmedi" : _cariAdi;
            string telefonMetni = string.IsNullOrWhiteSpace(_telefon) ? "-" : _telefon;
            // A limit of zero or less is shown as "-".
            string limitMetni = _borcLimiti > 0 ? $"{_borcLimiti:N2} TL" : "-";
            lblCariDetay.Text = "Telefon: " + telefonMetni + "  •  Açık Hesap Limiti: " + limitMetni;

            lblTopBorc.Text = $"{_topBorc:N2} TL";
            lblTopAlacak.Text = $"{_topAlacak:N2} TL";
            lblGuncelBakiye.Text = $"{_guncelBakiye:N2} TL";
            lblGuncelBakiye.Appearance.ForeColor = _guncelBakiye < 0 ? Color.DarkRed : (_guncelBakiye > 0 ? Color.DarkGreen : Color.Black);

            bool ge = IsTedarikci();
            // The transfer button is hidden when the balance is exactly zero, because there is
            // nothing to copy into the amount box.
            btnBakiyeAktar.Visible = Math.Abs(_guncelBakiye) > 0;

            if (ge)
            {
                Text = "POS ile Ödeme Yap (Tedarikçi)";
                lblCariTipBadge.Text = "TEDARİKÇİ";
                lblCariTipBadge.Appearance.BackColor = Color.FromArgb(254, 243, 199);
                lblCariTipBadge.Appearance.ForeColor = Color.FromArgb(180, 83, 9);
                lblIslemYonuBanner.Text = "💳 Tedarikçiye POS (Kredi Kartı) ile Ödeme Çıkışı";
                lblIslemYonuBanner.Appearance.BackColor = Color.FromArgb(254, 242, 242);
                lblIslemYonuBanner.Appearance.ForeColor = Color.FromArgb(153, 27, 27);
                // The description and captions are set once, at load. Later edits by the user to
                // txtAciklama are kept and saved as typed.
                txtAciklama.Text = "ÖDEME (POS / Kredi Kartı)";
                lblTutarBaslik.Text = "POS Cihazından Ödenecek Tutar (TL):";
                btnPosaGonder.Text = "💳 POS'a Gönder ve Ödemeyi Kaydet [F2]";
            }
            else
            {
                Text = "POS ile Tahsilat Al (Müşteri)";
                lblCariTipBadge.Text = "MÜŞTERİ";
                lblCariTipBadge.Appearance.BackColor = Color.FromArgb(219, 234, 254);
                lblCariTipBadge.Appearance.ForeColor = Color.FromArgb(29, 78, 216);
                lblIslemYonuBanner.Text = "💳 Müşteriden POS (Kredi Kartı) ile Tahsilat Girişi";
                lblIslemYonuBanner.Appearance.BackColor = Color.FromArgb(236, 253, 245);
                lblIslemYonuBanner.Appearance.ForeColor = Color.FromArgb(6, 95, 70);
                txtAciklama.Text = "TAHSİLAT (POS / Kredi Kartı)";
                lblTutarBaslik.Text = "POS Cihazından Tahsil Edilecek Tutar (TL):";
                btnPosaGonder.Text = "💳 POS'a Gönder ve Tahsilatı Kaydet [F2]";
            }
        }

        private void PosBilgisiniGuncelle()
        {
            // Reads the current system parameters each time, so calling this again after the
            // settings dialog picks up the changes.
            SistemParametreleri prm = SistemParametreleri.Guncel;
            // Önce POS simülasyon modu (test modu) kontrolü yapılıyor — aktifse gerçek cihaz bağlantı bilgileri
            // gösterilmez, test onayı yapılacağı kullanıcıya kısaca bildirilir.
            if (PosTerminalServisi.SimulasyonModuMu(prm.PosModeli))
            {
                lblPosBilgi.Text = "POS Modu: Test / Simülasyon Modu (Gerçek POS cihazı olmadan test onayı)";
                lblPosBilgi.Appearance.ForeColor = Color.FromArgb(180, 83, 9);
                // In simulation mode the connection summary is skipped entirely.
                return;
            }

            // An empty model name is shown as the generic default caption.
            string model = string.IsNullOrWhiteSpace(prm.PosModeli) ? "Standart POS (GMP-3)" : prm.PosModeli;
            lblPosBilgi.Text = "POS Cihazı: " + model + "  •  " + PosTerminalServisi.KisaBaglantiOzeti(prm);
            lblPosBilgi.Appearance.ForeColor = Color.FromArgb(71, 85, 105);
        }

        /// <summary>
        /// Returns the amount as a decimal, or 0 when nothing usable is entered. The caller treats
        /// 0 as invalid input.
        /// </summary>
        private decimal ParseTutar()
        {
            // Önce editörün EditValue değeri, yoksa metin tr-TR kültürüyle çözülür.
            var editUpValue = txtTutar.EditValue;
            if (editUpValue is decimal) return (decimal)editUpValue;
            if (editUpValue is double) return Convert.ToDecimal((double)editUpValue);
            if (editUpValue is int) return (decimal)(int)editUpValue;

            // Fallback when EditValue is not numeric. The text is parsed with the Turkish culture,
            // where comma is the decimal separator and dot groups thousands, so "1.234,50" parses
            // as 1234.50.
            if (!string.IsNullOrWhiteSpace(txtTutar.Text))
            {
                decimal d;
                if (decimal.TryParse(txtTutar.Text, NumberStyles.Any, new CultureInfo("tr-TR"), out d))
                {
                    return d;
                }
            }
            return 0m;
        }

        private void SonrasiBakiyeyiGuncelle()
        {
            decimal yeniTutar = ParseTutar();
            // Customer example: a balance of 1,500 and an amount of 400 gives 1,100 (debtor).
            // Supplier example: -2,000 plus 500 gives -1,500, shown as 1,500 creditor.
            decimal sonrasi = IsTedarikci() ? (_guncelBakiye + yeniTutar) : (_guncelBakiye - yeniTutar);
            string sonuc;

            if (sonrasi > 0)
            {
                sonuc = $"{sonrasi:N2} TL (Borçlu)";
                // Text colour depends on both the sign and the account type; the zero case uses a
                // single colour for both types.
                lblSonrasiBakiye.Appearance.ForeColor = IsTedarikci() ? Color.DarkRed : Color.FromArgb(15, 23, 42);
            }
            else if (sonrasi < 0)
            {
                sonuc = $"{Math.Abs(sonrasi):N2} TL (Alacaklı)";
                lblSonrasiBakiye.Appearance.ForeColor = IsTedarikci() ? Color.FromArgb(15, 23, 42) : Color.DarkGreen;
            }
            else
            {
                sonuc = "0,00 TL (Bakiye Sıfırlandı)";
                lblSonrasiBakiye.Appearance.ForeColor = Color.ForestGreen;
            }

            lblSonrasiBakiye.Text = "İşlem Sonrası Bakiye:\n" + sonuc;
        }

        /// <summary>
        /// Validates the amount, asks the POS dialog for approval, then records the movement.
        /// Nothing is written unless the dialog returns OK and its result reports success.
        /// </summary>
        private void PosaGonderVeKaydet()
        {
            decimal tutar = ParseTutar();
            if (tutar <= 0)
            {
                XtraMessageBox.Show("Lütfen POS cihazına gönderilecek 0'dan büyük bir tutar giriniz.", "Geçersiz Tutar", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtTutar.Focus();
                txtTutar.SelectAll();
                return;
            }

            // Takes the calendar date from dtpTarih and the time of day from dtpSaat. A chosen
            // date with a 14:35 time becomes that date at 14:35. Either editor falls back to now
            // if it is empty.
            DateTime tarih = dtpTarih.EditValue is DateTime d ? d.Date : DateTime.Now.Date;
            DateTime saat = dtpSaat.EditValue is DateTime t ? t : DateTime.Now;
            DateTime birlesikTarih = tarih.Add(saat.TimeOfDay);

            string posAciklama = _cariAdi + " • " + (IsTedarikci() ? "POS Ödeme" : "POS Tahsilat");

            using (frmPosIslem frmPos = new frmPosIslem(tutar, true, posAciklama))
            {
                // Declining or closing the POS dialog leaves the form open, so the user can retry
                // or cancel.
                if (frmPos.ShowDialog(this) != DialogResult.OK || !frmPos.Sonuc.Basarili)
                {
                    XtraMessageBox.Show("POS cihazından onay alınamadığı için cari hareketi kaydedilmedi.", "POS Onayı Alınamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                try
                {
                    // The returned ID is exposed to callers. It stays -1 if this call throws.
                    KaydedilenHareketID = PosTerminalServisi.CariPosHareketKaydet(_cariId, _cariTipi, tutar, birlesikTarih, txtAciklama.Text, frmPos.Sonuc, null, 0);

                    // The receipt preference is stored only after a successful save, so a failed
                    // save leaves the stored setting unchanged.
                    frmHareketGirDegistirSil.SetOtomatikDekontAyari(chkOtomatikDekont.Checked);

                    // Printing needs both the checkbox and a positive movement ID.
                    if (chkOtomatikDekont.Checked && KaydedilenHareketID > 0)
                    {
                        RaporYardimcisi.DekontSecVeYazdir(KaydedilenHareketID, this);
                    }

                    string yazilacakDekontDondur = IsTedarikci() ? "ödeme" : "tahsilat";
                    XtraMessageBox.Show(
                        $"✓ POS işlemi onaylandı ve cariye otomatik {yazilacakDekontDondur} hareketi işlendi.\n\nCari: {_cariAdi}\nTutar: {tutar:N2} TL\nOnay Kodu: {frmPos.Sonuc.OnayKodu}",
                        "POS İşlemi Tamamlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // OK is set only on the success path; every failure path leaves the dialog
                    // open.
                    DialogResult = DialogResult.OK;
                    Close();
                }
                catch (Exception ex)
                {
                    // Reached after POS approval, so the card transaction has already happened. If
                    // printing or the message threw, the movement may already be recorded and the
                    // ID set.
                    XtraMessageBox.Show("POS onayı alındı ancak hareket kaydedilirken hata oluştu:\n" + ex.Message, "Kayıt Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Disposes the component container when one exists, then lets the base form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three docked panels: account summary on top, input in the middle (fill) and
        /// buttons at the bottom. The numeric mask on txtTutar with an initial value of 0m normally
        /// gives ParseTutar a decimal EditValue. The constructor overwrites the date and time set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            pnlCariOzet = new PanelControl();
            lblCariAdi = new LabelControl();
            lblCariTipBadge = new LabelControl();
            lblCariDetay = new LabelControl();
            pnlCardBorc = new PanelControl();
            lblCardBorcBaslik = new LabelControl();
            lblTopBorc = new LabelControl();
            pnlCardAlacak = new PanelControl();
            lblCardAlacakBaslik = new LabelControl();
            lblTopAlacak = new LabelControl();
            pnlCardBakiye = new PanelControl();
            lblCardBakiyeBaslik = new LabelControl();
            lblGuncelBakiye = new LabelControl();
            btnBakiyeAktar = new SimpleButton();
            pnlGiris = new PanelControl();
            lblIslemYonuBanner = new LabelControl();
            lblTarih = new LabelControl();
            dtpTarih = new DateEdit();
            dtpSaat = new TimeEdit();
            lblAciklama = new LabelControl();
            txtAciklama = new TextEdit();
            lblTutarBaslik = new LabelControl();
            txtTutar = new TextEdit();
            lblSonrasiBakiye = new LabelControl();
            lblPosBilgi = new LabelControl();
            btnPosAyarlar = new SimpleButton();
            chkOtomatikDekont = new CheckEdit();
            pnlAlt = new PanelControl();
            btnPosaGonder = new SimpleButton();
            btnIptal = new SimpleButton();
            ((ISupportInitialize)pnlCariOzet).BeginInit();
            pnlCariOzet.SuspendLayout();
            ((ISupportInitialize)pnlCardBorc).BeginInit();
            pnlCardBorc.SuspendLayout();
            ((ISupportInitialize)pnlCardAlacak).BeginInit();
            pnlCardAlacak.SuspendLayout();
            ((ISupportInitialize)pnlCardBakiye).BeginInit();
            pnlCardBakiye.SuspendLayout();
            ((ISupportInitialize)pnlGiris).BeginInit();
            pnlGiris.SuspendLayout();
            ((ISupportInitialize)dtpTarih.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)dtpTarih.Properties).BeginInit();
            ((ISupportInitialize)dtpSaat.Properties).BeginInit();
            ((ISupportInitialize)txtAciklama.Properties).BeginInit();
            ((ISupportInitialize)txtTutar.Properties).BeginInit();
            ((ISupportInitialize)chkOtomatikDekont.Properties).BeginInit();
            ((ISupportInitialize)pnlAlt).BeginInit();
            pnlAlt.SuspendLayout();
            SuspendLayout();
            // 
            // pnlCariOzet
            // 
            pnlCariOzet.Appearance.BackColor = Color.FromArgb(248, 250, 252);
            pnlCariOzet.Appearance.Options.UseBackColor = true;
            pnlCariOzet.BorderStyle = BorderStyles.Simple;
            pnlCariOzet.Controls.Add(lblCariAdi);
            pnlCariOzet.Controls.Add(lblCariTipBadge);
            pnlCariOzet.Controls.Add(lblCariDetay);
            pnlCariOzet.Controls.Add(pnlCardBorc);
            pnlCariOzet.Controls.Add(pnlCardAlacak);
            pnlCariOzet.Controls.Add(pnlCardBakiye);
            pnlCariOzet.Dock = DockStyle.Top;
            pnlCariOzet.Location = new Point(0, 0);
            pnlCariOzet.Name = "pnlCariOzet";
            pnlCariOzet.Size = new Size(616, 138);
            pnlCariOzet.TabIndex = 0;
            // 
            // lblCariAdi
            // 
            lblCariAdi.Appearance.Font = new Font("Segoe UI", 12.5F, FontStyle.Bold);
            lblCariAdi.Appearance.ForeColor = Color.FromArgb(15, 23, 42);
            lblCariAdi.Appearance.Options.UseFont = true;
            lblCariAdi.Appearance.Options.UseForeColor = true;
            lblCariAdi.AutoEllipsis = true;
            lblCariAdi.AutoSizeMode = LabelAutoSizeMode.None;
            lblCariAdi.Location = new Point(16, 12);
            lblCariAdi.Name = "lblCariAdi";
            lblCariAdi.Size = new Size(470, 25);
            lblCariAdi.Text = "Cari Adı";
            // 
            // lblCariTipBadge
            // 
            lblCariTipBadge.Appearance.BackColor = Color.FromArgb(219, 234, 254);
            lblCariTipBadge.Appearance.Font = new Font("Segoe UI", 8.75F, FontStyle.Bold);
            lblCariTipBadge.Appearance.ForeColor = Color.FromArgb(29, 78, 216);
            lblCariTipBadge.Appearance.Options.UseBackColor = true;
            lblCariTipBadge.Appearance.Options.UseFont = true;
            lblCariTipBadge.Appearance.Options.UseForeColor = true;
            lblCariTipBadge.Appearance.Options.UseTextOptions = true;
            lblCariTipBadge.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            lblCariTipBadge.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblCariTipBadge.AutoSizeMode = LabelAutoSizeMode.None;
            lblCariTipBadge.Location = new Point(496, 13);
            lblCariTipBadge.Name = "lblCariTipBadge";
            lblCariTipBadge.Size = new Size(104, 24);
            lblCariTipBadge.Text = "MÜŞTERİ";
            // 
            // lblCariDetay
            // 
            lblCariDetay.Appearance.Font = new Font("Segoe UI", 8.75F, FontStyle.Regular);
            lblCariDetay.Appearance.ForeColor = Color.FromArgb(71, 85, 105);
            lblCariDetay.Appearance.Options.UseFont = true;
            lblCariDetay.Appearance.Options.UseForeColor = true;
            lblCariDetay.AutoSizeMode = LabelAutoSizeMode.None;
            lblCariDetay.Location = new Point(16, 40);
            lblCariDetay.Name = "lblCariDetay";
            lblCariDetay.Size = new Size(584, 18);
            lblCariDetay.Text = "Telefon: -  •  Açık Hesap Limiti: -";
            // 
            // pnlCardBorc
            // 
            pnlCardBorc.Appearance.BackColor = Color.White;
            pnlCardBorc.Appearance.Options.UseBackColor = true;
            pnlCardBorc.BorderStyle = BorderStyles.Simple;
            pnlCardBorc.Controls.Add(lblCardBorcBaslik);
            pnlCardBorc.Controls.Add(lblTopBorc);
            pnlCardBorc.Location = new Point(16, 66);
            pnlCardBorc.Name = "pnlCardBorc";
            pnlCardBorc.Size = new Size(174, 58);
            // 
            // lblCardBorcBaslik
            // 
            lblCardBorcBaslik.Appearance.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            lblCardBorcBaslik.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            lblCardBorcBaslik.Appearance.Options.UseFont = true;
            lblCardBorcBaslik.Appearance.Options.UseForeColor = true;
            lblCardBorcBaslik.Location = new Point(10, 7);
            lblCardBorcBaslik.Text = "TOPLAM BORÇ";
            // 
            // lblTopBorc
            // 
            lblTopBorc.Appearance.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            lblTopBorc.Appearance.ForeColor = Color.FromArgb(30, 41, 59);
            lblTopBorc.Appearance.Options.UseFont = true;
            lblTopBorc.Appearance.Options.UseForeColor = true;
            lblTopBorc.AutoSizeMode = LabelAutoSizeMode.None;
            lblTopBorc.Location = new Point(10, 27);
            lblTopBorc.Size = new Size(154, 22);
            lblTopBorc.Text = "0,00 TL";
            // 
            // pnlCardAlacak
            // 
            pnlCardAlacak.Appearance.BackColor = Color.White;
            pnlCardAlacak.Appearance.Options.UseBackColor = true;
            pnlCardAlacak.BorderStyle = BorderStyles.Simple;
            pnlCardAlacak.Controls.Add(lblCardAlacakBaslik);
            pnlCardAlacak.Controls.Add(lblTopAlacak);
            pnlCardAlacak.Location = new Point(200, 66);
            pnlCardAlacak.Name = "pnlCardAlacak";
            pnlCardAlacak.Size = new Size(174, 58);
            // 
            // lblCardAlacakBaslik
            // 
            lblCardAlacakBaslik.Appearance.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            lblCardAlacakBaslik.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            lblCardAlacakBaslik.Appearance.Options.UseFont = true;
            lblCardAlacakBaslik.Appearance.Options.UseForeColor = true;
            lblCardAlacakBaslik.Location = new Point(10, 7);
            lblCardAlacakBaslik.Text = "TOPLAM ALACAK";
            // 
            // lblTopAlacak
            // 
            lblTopAlacak.Appearance.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            lblTopAlacak.Appearance.ForeColor = Color.FromArgb(30, 41, 59);
            lblTopAlacak.Appearance.Options.UseFont = true;
            lblTopAlacak.Appearance.Options.UseForeColor = true;
            lblTopAlacak.AutoSizeMode = LabelAutoSizeMode.None;
            lblTopAlacak.Location = new Point(10, 27);
            lblTopAlacak.Size = new Size(154, 22);
            lblTopAlacak.Text = "0,00 TL";
            // 
            // pnlCardBakiye
            // 
            pnlCardBakiye.Appearance.BackColor = Color.White;
            pnlCardBakiye.Appearance.Options.UseBackColor = true;
            pnlCardBakiye.BorderStyle = BorderStyles.Simple;
            pnlCardBakiye.Controls.Add(lblCardBakiyeBaslik);
            pnlCardBakiye.Controls.Add(lblGuncelBakiye);
            pnlCardBakiye.Controls.Add(btnBakiyeAktar);
            pnlCardBakiye.Location = new Point(384, 66);
            pnlCardBakiye.Name = "pnlCardBakiye";
            pnlCardBakiye.Size = new Size(216, 58);
            // 
            // lblCardBakiyeBaslik
            // 
            lblCardBakiyeBaslik.Appearance.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            lblCardBakiyeBaslik.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            lblCardBakiyeBaslik.Appearance.Options.UseFont = true;
            lblCardBakiyeBaslik.Appearance.Options.UseForeColor = true;
            lblCardBakiyeBaslik.Location = new Point(10, 7);
            lblCardBakiyeBaslik.Text = "GÜNCEL BAKİYE";
            // 
            // lblGuncelBakiye
            // 
            lblGuncelBakiye.Appearance.Font = new Font("Segoe UI", 11.5F, FontStyle.Bold);
            lblGuncelBakiye.Appearance.ForeColor = Color.DarkGreen;
            lblGuncelBakiye.Appearance.Options.UseFont = true;
            lblGuncelBakiye.Appearance.Options.UseForeColor = true;
            lblGuncelBakiye.AutoSizeMode = LabelAutoSizeMode.None;
            lblGuncelBakiye.Location = new Point(10, 27);
            lblGuncelBakiye.Size = new Size(142, 23);
            lblGuncelBakiye.Text = "0,00 TL";
            // 
            // btnBakiyeAktar
            // 
            btnBakiyeAktar.Appearance.BackColor = Color.FromArgb(239, 246, 255);
            btnBakiyeAktar.Appearance.ForeColor = Color.FromArgb(29, 78, 216);
            btnBakiyeAktar.Appearance.Font = new Font("Segoe UI", 7.75F, FontStyle.Bold);
            btnBakiyeAktar.Appearance.Options.UseBackColor = true;
            btnBakiyeAktar.Appearance.Options.UseForeColor = true;
            btnBakiyeAktar.Appearance.Options.UseFont = true;
            btnBakiyeAktar.Location = new Point(154, 24);
            btnBakiyeAktar.Name = "btnBakiyeAktar";
            btnBakiyeAktar.Size = new Size(54, 25);
            btnBakiyeAktar.TabIndex = 10;
            btnBakiyeAktar.Text = "Aktar";
            btnBakiyeAktar.ToolTip = "Güncel bakiyeyi tutar kutusuna aktarır";
            // 
            // pnlAlt
            // 
            pnlAlt.Appearance.BackColor = Color.FromArgb(248, 250, 252);
            pnlAlt.Appearance.Options.UseBackColor = true;
            pnlAlt.BorderStyle = BorderStyles.Simple;
            pnlAlt.Controls.Add(btnPosaGonder);
            pnlAlt.Controls.Add(btnIptal);
            pnlAlt.Dock = DockStyle.Bottom;
            pnlAlt.Location = new Point(0, 392);
            pnlAlt.Name = "pnlAlt";
            pnlAlt.Size = new Size(616, 58);
            pnlAlt.TabIndex = 2;
            // 
            // btnIptal
            // 
            btnIptal.Appearance.BackColor = Color.FromArgb(100, 116, 139);
            btnIptal.Appearance.ForeColor = Color.White;
            btnIptal.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            btnIptal.Appearance.Options.UseBackColor = true;
            btnIptal.Appearance.Options.UseForeColor = true;
            btnIptal.Appearance.Options.UseFont = true;
            btnIptal.Location = new Point(16, 10);
            btnIptal.Name = "btnIptal";
            btnIptal.Size = new Size(120, 38);
            btnIptal.TabIndex = 6;
            btnIptal.Text = "İptal [ESC]";
            // 
            // btnPosaGonder
            // 
            btnPosaGonder.Appearance.BackColor = Color.FromArgb(22, 163, 74);
            btnPosaGonder.Appearance.ForeColor = Color.White;
            btnPosaGonder.Appearance.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            btnPosaGonder.Appearance.Options.UseBackColor = true;
            btnPosaGonder.Appearance.Options.UseForeColor = true;
            btnPosaGonder.Appearance.Options.UseFont = true;
            btnPosaGonder.Location = new Point(320, 10);
            btnPosaGonder.Name = "btnPosaGonder";
            btnPosaGonder.Size = new Size(280, 38);
            btnPosaGonder.TabIndex = 5;
            btnPosaGonder.Text = "💳 POS Cihazına Gönder ve Kaydet [F2]";
            // 
            // pnlGiris
            // 
            pnlGiris.Appearance.BackColor = Color.White;
            pnlGiris.Appearance.Options.UseBackColor = true;
            pnlGiris.BorderStyle = BorderStyles.NoBorder;
            pnlGiris.Controls.Add(lblIslemYonuBanner);
            pnlGiris.Controls.Add(lblTarih);
            pnlGiris.Controls.Add(dtpTarih);
            pnlGiris.Controls.Add(dtpSaat);
            pnlGiris.Controls.Add(lblAciklama);
            pnlGiris.Controls.Add(txtAciklama);
            pnlGiris.Controls.Add(lblTutarBaslik);
            pnlGiris.Controls.Add(txtTutar);
            pnlGiris.Controls.Add(lblSonrasiBakiye);
            pnlGiris.Controls.Add(lblPosBilgi);
            pnlGiris.Controls.Add(btnPosAyarlar);
            pnlGiris.Controls.Add(chkOtomatikDekont);
            pnlGiris.Dock = DockStyle.Fill;
            pnlGiris.Location = new Point(0, 138);
            pnlGiris.Name = "pnlGiris";
            pnlGiris.Size = new Size(616, 254);
            pnlGiris.TabIndex = 1;
            // 
            // lblIslemYonuBanner
            // 
            lblIslemYonuBanner.Appearance.BackColor = Color.FromArgb(236, 253, 245);
            lblIslemYonuBanner.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            lblIslemYonuBanner.Appearance.ForeColor = Color.FromArgb(6, 95, 70);
            lblIslemYonuBanner.Appearance.Options.UseBackColor = true;
            lblIslemYonuBanner.Appearance.Options.UseFont = true;
            lblIslemYonuBanner.Appearance.Options.UseForeColor = true;
            lblIslemYonuBanner.Appearance.Options.UseTextOptions = true;
            lblIslemYonuBanner.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblIslemYonuBanner.AutoSizeMode = LabelAutoSizeMode.None;
            lblIslemYonuBanner.Padding = new Padding(10, 0, 10, 0);
            lblIslemYonuBanner.Location = new Point(16, 12);
            lblIslemYonuBanner.Size = new Size(584, 30);
            lblIslemYonuBanner.Text = "💳 Müşteriden POS (Kredi Kartı) ile Tahsilat Girişi";
            // 
            // lblTarih
            // 
            lblTarih.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblTarih.Location = new Point(16, 54);
            lblTarih.Text = "Tarih / Saat:";
            // 
            // dtpTarih
            // 
            dtpTarih.Location = new Point(16, 75);
            dtpTarih.Name = "dtpTarih";
            dtpTarih.Properties.Appearance.Font = new Font("Segoe UI", 9.5F);
            dtpTarih.Properties.Appearance.Options.UseFont = true;
            dtpTarih.Size = new Size(128, 24);
            dtpTarih.TabIndex = 2;
            // 
            // dtpSaat
            // 
            dtpSaat.EditValue = new DateTime(2026, 1, 1, 0, 0, 0, 0);
            dtpSaat.Location = new Point(150, 75);
            dtpSaat.Name = "dtpSaat";
            dtpSaat.Properties.Appearance.Font = new Font("Segoe UI", 9.5F);
            dtpSaat.Properties.Appearance.Options.UseFont = true;
            dtpSaat.Properties.EditMask = "HH:mm";
            dtpSaat.Size = new Size(84, 24);
            dtpSaat.TabIndex = 3;
            // 
            // lblAciklama
            // 
            lblAciklama.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblAciklama.Location = new Point(248, 54);
            lblAciklama.Text = "Açıklama:";
            // 
            // txtAciklama
            // 
            txtAciklama.Location = new Point(248, 75);
            txtAciklama.Name = "txtAciklama";
            txtAciklama.Properties.Appearance.Font = new Font("Segoe UI", 9.5F);
            txtAciklama.Properties.Appearance.Options.UseFont = true;
            txtAciklama.Size = new Size(352, 24);
            txtAciklama.TabIndex = 4;
            // 
            // lblTutarBaslik
            // 
            lblTutarBaslik.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            lblTutarBaslik.Appearance.ForeColor = Color.FromArgb(30, 41, 59);
            lblTutarBaslik.Appearance.Options.UseFont = true;
            lblTutarBaslik.Appearance.Options.UseForeColor = true;
            lblTutarBaslik.Location = new Point(16, 114);
            lblTutarBaslik.Text = "POS Cihazına Gönderilecek Tutar (TL):";
            // 
            // txtTutar
            // 
            txtTutar.EditValue = 0m;
            txtTutar.Location = new Point(16, 136);
            txtTutar.Name = "txtTutar";
            txtTutar.Properties.Appearance.BackColor = Color.FromArgb(248, 250, 252);
            txtTutar.Properties.Appearance.Font = new Font("Segoe UI", 17F, FontStyle.Bold);
            txtTutar.Properties.Appearance.ForeColor = Color.FromArgb(29, 78, 216);
            txtTutar.Properties.Appearance.Options.UseBackColor = true;
            txtTutar.Properties.Appearance.Options.UseFont = true;
            txtTutar.Properties.Appearance.Options.UseForeColor = true;
            txtTutar.Properties.Appearance.Options.UseTextOptions = true;
            txtTutar.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            txtTutar.Properties.DisplayFormat.FormatString = "#,##0.00###";
            txtTutar.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            txtTutar.Properties.Mask.EditMask = "###,###,###,##0.#####";
            txtTutar.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            txtTutar.Properties.Mask.UseMaskAsDisplayFormat = false;
            txtTutar.Size = new Size(270, 38);
            txtTutar.TabIndex = 1;
            // 
            // lblSonrasiBakiye
            // 
            lblSonrasiBakiye.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            lblSonrasiBakiye.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            lblSonrasiBakiye.Appearance.Options.UseFont = true;
            lblSonrasiBakiye.Appearance.Options.UseForeColor = true;
            lblSonrasiBakiye.Appearance.Options.UseTextOptions = true;
            lblSonrasiBakiye.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblSonrasiBakiye.AutoSizeMode = LabelAutoSizeMode.None;
            lblSonrasiBakiye.Location = new Point(300, 136);
            lblSonrasiBakiye.Size = new Size(300, 38);
            lblSonrasiBakiye.Text = "İşlem Sonrası Bakiye: 0,00 TL";
            // 
            // lblPosBilgi
            // 
            lblPosBilgi.Appearance.Font = new Font("Segoe UI", 8.5F);
            lblPosBilgi.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            lblPosBilgi.Appearance.Options.UseFont = true;
            lblPosBilgi.Appearance.Options.UseForeColor = true;
            lblPosBilgi.AutoEllipsis = true;
            lblPosBilgi.AutoSizeMode = LabelAutoSizeMode.None;
            lblPosBilgi.Location = new Point(16, 186);
            lblPosBilgi.Size = new Size(470, 22);
            lblPosBilgi.Text = "POS Cihazı: Bağlantı Ayarlanıyor...";
            // 
            // btnPosAyarlar
            // 
            btnPosAyarlar.Appearance.BackColor = Color.FromArgb(241, 245, 249);
            btnPosAyarlar.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            btnPosAyarlar.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
            btnPosAyarlar.Appearance.Options.UseBackColor = true;
            btnPosAyarlar.Appearance.Options.UseForeColor = true;
            btnPosAyarlar.Appearance.Options.UseFont = true;
            btnPosAyarlar.Location = new Point(494, 183);
            btnPosAyarlar.Name = "btnPosAyarlar";
            btnPosAyarlar.Size = new Size(106, 26);
            btnPosAyarlar.TabIndex = 7;
            btnPosAyarlar.Text = "⚙ POS Ayarları";
            // 
            // chkOtomatikDekont
            // 
            chkOtomatikDekont.Location = new Point(16, 216);
            chkOtomatikDekont.Name = "chkOtomatikDekont";
            chkOtomatikDekont.Properties.Appearance.Font = new Font("Segoe UI", 9F);
            chkOtomatikDekont.Properties.Appearance.Options.UseFont = true;
            chkOtomatikDekont.Properties.Caption = "POS onayı alınınca otomatik dekont / makbuz yazdır";
            chkOtomatikDekont.Size = new Size(420, 24);
            chkOtomatikDekont.TabIndex = 8;
            // 
            // frmCariPosOdeme
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnIptal;
            ClientSize = new Size(616, 450);
            Controls.Add(pnlGiris);
            Controls.Add(pnlCariOzet);
            Controls.Add(pnlAlt);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCariPosOdeme";
            StartPosition = FormStartPosition.CenterParent;
            Text = "POS ile Tahsilat / Ödeme";
            ((ISupportInitialize)pnlCariOzet).EndInit();
            pnlCariOzet.ResumeLayout(false);
            pnlCariOzet.PerformLayout();
            ((ISupportInitialize)pnlCardBorc).EndInit();
            pnlCardBorc.ResumeLayout(false);
            pnlCardBorc.PerformLayout();
            ((ISupportInitialize)pnlCardAlacak).EndInit();
            pnlCardAlacak.ResumeLayout(false);
            pnlCardAlacak.PerformLayout();
            ((ISupportInitialize)pnlCardBakiye).EndInit();
            pnlCardBakiye.ResumeLayout(false);
            pnlCardBakiye.PerformLayout();
            ((ISupportInitialize)pnlGiris).EndInit();
            pnlGiris.ResumeLayout(false);
            pnlGiris.PerformLayout();
            ((ISupportInitialize)dtpTarih.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)dtpTarih.Properties).EndInit();
            ((ISupportInitialize)dtpSaat.Properties).EndInit();
            ((ISupportInitialize)txtAciklama.Properties).EndInit();
            ((ISupportInitialize)txtTutar.Properties).EndInit();
            ((ISupportInitialize)chkOtomatikDekont.Properties).EndInit();
            ((ISupportInitialize)pnlAlt).EndInit();
            pnlAlt.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

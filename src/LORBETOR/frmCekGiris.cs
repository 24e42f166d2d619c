/*
 * Shows a dialog for entering a new check or editing an existing one, chosen by the constructor's
 * id, where 0 means new. The constructor builds every control in code and loads the selectable
 * accounts into the search lookup. It then either fills the fields from the stored check or sets
 * defaults: a generated portfolio number, today's entry date and a due date 30 days out. On save,
 * the required fields are checked and a model is built from the controls. The service then stores
 * it, possibly posting an automatic account movement, and the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    public class frmCekGiris : XtraForm
    {
        private int _cekId = 0; // 0 = Yeni Kayıt, >0 = Düzenleme
        private string _varsayilanTur = "Müşteri Çeki";

        // Form bileşenleri
        private DevExpress.XtraEditors.ComboBoxEdit cmbCekTuru;
        private DevExpress.XtraEditors.TextEdit txtPortfoyNo;
        private DevExpress.XtraEditors.TextEdit txtCekNo;
        private DevExpress.XtraEditors.DateEdit dtVade;
        private DevExpress.XtraEditors.DateEdit dtGiris;
        private DevExpress.XtraEditors.SpinEdit spinTutar;
        private DevExpress.XtraEditors.ComboBoxEdit cmbBanka;
        private DevExpress.XtraEditors.TextEdit txtSube;
        private DevExpress.XtraEditors.TextEdit txtHesapNo;
        private DevExpress.XtraEditors.TextEdit txtIban;
        private DevExpress.XtraEditors.TextEdit txtKesideci;
        private DevExpress.XtraEditors.TextEdit txtKesideYeri; // Keşide Yeri (İl/İlçe)
        private DevExpress.XtraEditors.SearchLookUpEdit sluCari; // Cari seçimi için arama listesi
        private DevExpress.XtraEditors.CheckEdit chkCariyeIsle;
        private DevExpress.XtraEditors.MemoEdit txtAciklama;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnIptal;

        /// <summary>
        /// InitializeComponent must run first, because both loaders write to controls it creates.
        /// CarileriYukle sets the lookup to 0, and the edit path may then overwrite that with the
        /// stored account.
        /// </summary>
        public frmCekGiris(int cekId = 0, string varsayilanTur = "Müşteri Çeki")
        {
            _cekId = cekId;
            _varsayilanTur = varsayilanTur;
            InitializeComponent();
            CarileriYukle();

            // Düzenleme ise verileri doldur
            if (_cekId > 0)
            {
                this.Text = "Çek Bilgilerini Düzenle";
                // The save logic also requires _cekId == 0 before posting, so the box's state has
                // no effect when editing.
                chkCariyeIsle.Visible = false; // Düzenlemede tekrar cariye işletilmez
                CekBilgileriniDoldur();
            }
            else
            {
                this.Text = "Yeni Çek Girişi";

                // 1. Portföy No Otomatik Üretimi
                txtPortfoyNo.Text = CekSenetServisi.SonrakiCekPortfoyNoUret();

                // When the value matches one of the two items, the selection change rewrites the
                // checkbox caption with customer or supplier wording.
                cmbCekTuru.SelectedItem = _varsayilanTur;
                dtGiris.DateTime = DateTime.Today;
                dtVade.DateTime = DateTime.Today.AddDays(30);
                chkCariyeIsle.Checked = true;
            }
        }

        /// <summary>
        /// Loads active accounts except those of type 'Kasa', ordered by name, and inserts a
        /// made-up row with id 0 at the top so "no account" can be chosen. On any error a message
        /// is shown and the lookup gets no data source.
        /// </summary>
        private void CarileriYukle()
        {
            try
            {
                using (SqlConnection baglanti = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    baglanti.Open();
                    // Sadece aktif ve normal cariler listelenir
                    string sql = "SELECT CariID, CariKodu AS [Cari Kodu], AdSoyad AS [Cari Ünvanı], CariTipi AS [Tipi], Telefon FROM Cariler WHERE AktifMi = 1 AND CariTipi <> 'Kasa' ORDER BY AdSoyad ASC";
                    using (SqlDataAdapter da = new SqlDataAdapter(sql, baglanti))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        da.Fill(dt);

                        // 'Cari Bağlantısız' satırı - cari seçmeden kaydet
                        System.Data.DataRow genelKayit = dt.NewRow();
                        genelKayit["CariID"] = 0;
                        genelKayit["Cari Kodu"] = "-";
                        genelKayit["Cari Ünvanı"] = "(Cari Bağlantısız / Bağımsız)";
                        genelKayit["Tipi"] = "-";
                        dt.Rows.InsertAt(genelKayit, 0);

                        sluCari.Properties.DataSource = dt;
                        sluCari.Properties.DisplayMember = "Cari Ünvanı";
                        sluCari.Properties.ValueMember = "CariID";
                        // Zero selects the unlinked row; the lookup's change handler ignores
                        // values of 0 or less, so the drawer field is not auto-filled.
                        sluCari.EditValue = 0; // Varsayılan sifir = bağımsız
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Cari listesi yüklenemedi: " + ex.Message);
            }
        }

        /// <summary>
        /// If the service returns null, nothing is filled and the fields keep their empty control
        /// values. A null CariID leaves the lookup at 0, the unlinked row.
        /// </summary>
        private void CekBilgileriniDoldur()
        {
            CekModel cek = CekSenetServisi.CekDetayGetir(_cekId);
            if (cek != null)
            {
                cmbCekTuru.SelectedItem = cek.CekTuru;
                txtPortfoyNo.Text = cek.PortfoyNo;
                txtCekNo.Text = cek.CekNo;
                dtGiris.DateTime = cek.GirisTarihi;
                dtVade.DateTime = cek.VadeTarihi;
                spinTutar.Value = cek.Tutar;
                cmbBanka.Text = cek.BankaAdi;
                txtSube.Text = cek.SubeAdi;
                txtHesapNo.Text = cek.HesapNo;
                txtIban.Text = cek.Iban;
                txtKesideci.Text = cek.Kesideci;
                txtKesideYeri.Text = cek.KesideYeri;
                txtAciklama.Text = cek.Aciklama;
                if (cek.CariID.HasValue)
                {
                    sluCari.EditValue = cek.CariID.Value;
                }
            }
        }

        private void BtnKaydet_Click(object sender, EventArgs e)
        {
            // Validasyonlar
            if (string.IsNullOrWhiteSpace(txtCekNo.Text))
            {
                XtraMessageBox.Show("Lütfen Çek Numarasını giriniz.", "Eksik Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCekNo.Focus();
                return;
            }
            // The spin editor's minimum is 0, so this rejects a zero amount.
            if (spinTutar.Value <= 0)
            {
                XtraMessageBox.Show("Lütfen geçerli bir Çek Tutarı giriniz.", "Eksik Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                spinTutar.Focus();
                return;
            }

            try
            {
                // When editing, the status is re-read from the database so that saving does not
                // reset it, falling back to "Portföyde" if the record or its status is missing.
                // New checks always start as "Portföyde".
                CekModel cek = new CekModel
                {
                    CekID = _cekId,
                    CekTuru = cmbCekTuru.Text,
                    PortfoyNo = txtPortfoyNo.Text.Trim(),
                    CekNo = txtCekNo.Text.Trim(),
                    GirisTarihi = dtGiris.DateTime,
                    VadeTarihi = dtVade.DateTime,
                    Tutar = spinTutar.Value,
                    ParaBirimi = "TL", // Sabit olarak TL
                    BankaAdi = cmbBanka.Text.Trim(),
                    SubeAdi = txtSube.Text.Trim(),
                    HesapNo = txtHesapNo.Text.Trim(),
                    Iban = txtIban.Text.Trim(),
                    Kesideci = txtKesideci.Text.Trim(),
                    KesideYeri = txtKesideYeri.Text.Trim(),
                    Aciklama = txtAciklama.Text.Trim(),
                    Durum = _cekId > 0 ? (CekSenetServisi.CekDetayGetir(_cekId)?.Durum ?? "Portföyde") : "Portföyde"
                };

                // Cari ID - SearchLookUpEdit'ten EditValue oku (ValueMember = CariID, int tipi)
                object cariSecili = sluCari.EditValue;
                // A null value or 0 gives 0; for example, EditValue 17 sets CariID to 17, while 0
                // leaves CariID unset.
                int secilenCariID = (cariSecili != null && Convert.ToInt32(cariSecili) > 0)
                    ? Convert.ToInt32(cariSecili)
                    : 0;
                if (secilenCariID > 0)
                    cek.CariID = secilenCariID;

                // Sadece yeni girişlerde ve cari seçilmişse otomatik cari hareketi atılır
                bool otomatikCariHareket = (_cekId == 0 && chkCariyeIsle.Checked && secilenCariID > 0);

                CekSenetServisi.CekKaydet(cek, otomatikCariHareket);

                XtraMessageBox.Show("Çek kaydı başarıyla tamamlandı.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult before Close makes ShowDialog return OK to the opener.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // On failure the dialog stays open with its entered values, so the user can
                // correct them and save again.
                XtraMessageBox.Show("Kaydetme hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Geliştirilmiş / Modernize Edilmiş Çek Giriş Tasarımı

        /// <summary>
        /// Lays out the controls by hand with a running vertical position: most rows advance 32 px,
        /// and the due-date shortcut strip, amount row, memo and checkbox use their own offsets.
        /// KeyPreview lets the form see keys before the focused editor, so Escape cancels and F2
        /// saves from any field. Each due-date shortcut copies its loop value into a local, so each
        /// click adds its own number of days to today. Picking an account fills the drawer field
        /// with its title only while that field is empty. Icon loading failures are swallowed,
        /// leaving the buttons without images.
        /// </summary>
        private void InitializeComponent()
        {
            this.Size = new System.Drawing.Size(580, 570);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.KeyPreview = true;
            this.KeyDown += (s, e) => {
                if (e.KeyCode == System.Windows.Forms.Keys.Escape) { DialogResult = System.Windows.Forms.DialogResult.Cancel; Close(); }
                else if (e.KeyCode == System.Windows.Forms.Keys.F2) btnKaydet.PerformClick();
            };

            int row = 18;
            int step = 32;
            int labelX = 20;
            int fieldX = 145;
            int fieldW = 390;

            // Row 1: Çek Türü
            var lblTur = new DevExpress.XtraEditors.LabelControl { Text = "Çek Türü:", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            cmbCekTuru = new DevExpress.XtraEditors.ComboBoxEdit { Location = new System.Drawing.Point(fieldX, row), Width = fieldW, Parent = this };
            cmbCekTuru.Properties.Items.AddRange(new object[] { "Müşteri Çeki", "Firma Çeki" });
            cmbCekTuru.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbCekTuru.SelectedIndexChanged += (s, e) => {
                // Çek türüne göre cari işleme seçeneğinin metnini güncelle
                bool musteri = cmbCekTuru.Text == "Müşteri Çeki";
                chkCariyeIsle.Text = musteri ? "Müşteri Cari Hesabına Alacak Olarak İşle (Borcunu Düş)" : "Tedarikçi Cari Hesabına Borç Olarak İşle (Alacağını Düş)";
            };
            row += step;

            // Row 2: Portföy No (Otomatik) ve Çek No
            var lblPortNo = new DevExpress.XtraEditors.LabelControl { Text = "Portföy No:", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            txtPortfoyNo = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(fieldX, row), Width = 150, Parent = this };
            txtPortfoyNo.Properties.ReadOnly = true;

            var lblCekNo = new DevExpress.XtraEditors.LabelControl { Text = "Çek No (*):", Location = new System.Drawing.Point(310, row + 3), Parent = this };
            txtCekNo = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(380, row), Width = 155, Parent = this };
            row += step;

            // Row 3: Giriş Tarihi ve Vade Tarihi + kısayol butonları
            var lblGiris = new DevExpress.XtraEditors.LabelControl { Text = "Giriş / Tanzim:", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            dtGiris = new DevExpress.XtraEditors.DateEdit { Location = new System.Drawing.Point(fieldX, row), Width = 150, Parent = this };

            var lblVade = new DevExpress.XtraEditors.LabelControl { Text = "Vade Tarihi (*):", Location = new System.Drawing.Point(310, row + 3), Parent = this };
            dtVade = new DevExpress.XtraEditors.DateEdit { Location = new System.Drawing.Point(380, row), Width = 155, Parent = this };

            // Vade kısayol butonları (30, 45, 60, 90, 120 Gün)
            row += 26;
            var panelVadeShortcuts = new System.Windows.Forms.Panel { Location = new System.Drawing.Point(fieldX, row), Size = new System.Drawing.Size(fieldW, 24), Parent = this };
            int sbtnX = 0;
            foreach (int gun in new[] { 30, 45, 60, 90, 120 })
            {
                var sbtn = new DevExpress.XtraEditors.SimpleButton { Text = $"+{gun} Gün", Size = new System.Drawing.Size(65, 22), Location = new System.Drawing.Point(sbtnX, 0), Parent = panelVadeShortcuts };
                int gunVal = gun;
                sbtn.Click += (s, e) => { dtVade.DateTime = DateTime.Today.AddDays(gunVal); };
                sbtnX += 70;
            }
            row += 28;

            // Row 4: Tutar
            var lblTutar = new DevExpress.XtraEditors.LabelControl { Text = "Çek Tutarı (*):", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            lblTutar.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            spinTutar = new DevExpress.XtraEditors.SpinEdit { Location = new System.Drawing.Point(fieldX, row), Width = 200, Parent = this };
            spinTutar.Properties.Mask.EditMask = "n2";
            spinTutar.Properties.Mask.UseMaskAsDisplayFormat = true;
            spinTutar.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            spinTutar.Properties.DisplayFormat.FormatString = "N2";
            spinTutar.Properties.MinValue = 0;
            spinTutar.Properties.MaxValue = 999999999;
            spinTutar.Font = new System.Drawing.Font("Segoe UI", 10.5f, System.Drawing.FontStyle.Bold);

            var lblTl = new DevExpress.XtraEditors.LabelControl { Text = "TL", Location = new System.Drawing.Point(fieldX + 210, row + 5), Parent = this };
            lblTl.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            row += step + 4;

            // Row 5: Cari Seçimi
            var lblCari = new DevExpress.XtraEditors.LabelControl { Text = "İlgili Cari (Müşteri/Firma):", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            sluCari = new DevExpress.XtraEditors.SearchLookUpEdit { Location = new System.Drawing.Point(fieldX, row), Width = fieldW, Parent = this };
            sluCari.EditValueChanged += (s, e) => {
                if (string.IsNullOrWhiteSpace(txtKesideci.Text) && sluCari.EditValue != null && Convert.ToInt32(sluCari.EditValue) > 0)
                {
                    if (sluCari.Properties.GetRowByKeyValue(sluCari.EditValue) is System.Data.DataRowView drv)
                    {
                        txtKesideci.Text = drv["Cari Ünvanı"]?.ToString() ?? "";
                    }
                }
            };
            row += step;

            // Row 6: Banka - Şube - Hesap No
            var lblBanka = new DevExpress.XtraEditors.LabelControl { Text = "Banka Adı:", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            cmbBanka = new DevExpress.XtraEditors.ComboBoxEdit { Location = new System.Drawing.Point(fieldX, row), Width = 180, Parent = this };
            cmbBanka.Properties.Items.AddRange(new object[] { "Ziraat Bankası", "Türkiye İş Bankası", "Garanti BBVA", "Akbank", "Yapı Kredi", "VakıfBank", "Halkbank", "QNB Finansbank", "TEB", "Denizbank", "Kuveyt Türk", "Albaraka Türk", "Türkiye Finans" });

            var lblSube = new DevExpress.XtraEditors.LabelControl { Text = "Şube:", Location = new System.Drawing.Point(335, row + 3), Parent = this };
            txtSube = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(380, row), Width = 155, Parent = this };
            row += step;

            var lblHesap = new DevExpress.XtraEditors.LabelControl { Text = "Hesap No:", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            txtHesapNo = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(fieldX, row), Width = 150, Parent = this };

            var lblIban = new DevExpress.XtraEditors.LabelControl { Text = "IBAN:", Location = new System.Drawing.Point(310, row + 3), Parent = this };
            txtIban = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(350, row), Width = 185, Parent = this };
            row += step;

            // Row 7: Keşideci - Keşide Yeri
            var lblKesideci = new DevExpress.XtraEditors.LabelControl { Text = "Keşideci (Borçlu):", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            txtKesideci = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(fieldX, row), Width = 230, Parent = this };

            var lblKesiden = new DevExpress.XtraEditors.LabelControl { Text = "Keşide Yeri:", Location = new System.Drawing.Point(385, row + 3), Parent = this };
            txtKesideYeri = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(450, row), Width = 85, Parent = this };
            row += step;

            // Row 8: Açıklama
            var lblAciklama = new DevExpress.XtraEditors.LabelControl { Text = "Açıklama / Not:", Location = new System.Drawing.Point(labelX, row + 3), Parent = this };
            txtAciklama = new DevExpress.XtraEditors.MemoEdit { Location = new System.Drawing.Point(fieldX, row), Size = new System.Drawing.Size(fieldW, 50), Parent = this };
            row += 58;

            // Cari işlemi yaz seçeneği
            chkCariyeIsle = new DevExpress.XtraEditors.CheckEdit { Location = new System.Drawing.Point(fieldX, row), Width = fieldW, Parent = this };
            chkCariyeIsle.Text = "Cari Hesabına Otomatik Alacak/Borç İşle";
            row += 36;

            // Buttons
            btnKaydet = new DevExpress.XtraEditors.SimpleButton { Text = "Kaydet [F2]", Location = new System.Drawing.Point(fieldX + 130, row), Size = new System.Drawing.Size(125, 36), Parent = this };
            btnKaydet.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            btnKaydet.Click += new System.EventHandler(this.BtnKaydet_Click);

            btnIptal = new DevExpress.XtraEditors.SimpleButton { Text = "İptal [ESC]", Location = new System.Drawing.Point(fieldX + 265, row), Size = new System.Drawing.Size(125, 36), Parent = this };
            btnIptal.Click += (s, e) => { this.DialogResult = System.Windows.Forms.DialogResult.Cancel; this.Close(); };

            // İkonlar
            try
            {
                _ = DevExpress.Images.ImageResourceCache.Default;
                btnKaydet.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/save");
                btnKaydet.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnIptal.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                btnIptal.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
            }
            catch { }
        }

        #endregion
    }
}

/*
 * Collects a promissory note's details in a dialog and saves them through CekSenetServisi. The
 * constructor builds the controls in code and fills the account lookup from the Cariler table,
 * with a leading row whose ID is 0. It then either loads an existing note by ID or sets defaults
 * and a generated portfolio number for a new one. Saving checks the note number and amount, builds
 * a SenetModel, and asks the service to post to the account only for a new note with a chosen
 * account and the box ticked. Success closes with OK; Escape or İptal closes with Cancel, and F2
 * triggers save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Images;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace LORBETOR._4
{
    public class frmSenetGiris : XtraForm
    {
        /// <summary>
        /// Zero means a new note and a positive value is the edited note's ID; it decides title,
        /// defaults, kept status and whether account posting can happen.
        /// </summary>
        private int _senetId;
        private System.ComponentModel.IContainer components;
        private ComboBoxEdit cmbSenetTuru;
        private TextEdit txtPortfoyNo;
        private TextEdit txtSenetNo;
        private DateEdit dtVade;
        private DateEdit dtDuzenleme;
        private SpinEdit spinTutar;
        private TextEdit txtBorclu;
        private TextEdit txtTcVergiNo;
        private TextEdit txtKefil;
        private TextEdit txtOdemeYeri;
        private SearchLookUpEdit sluCari;
        private CheckEdit chkCariyeIsle;
        private MemoEdit txtAciklama;
        private SimpleButton btnKaydet;
        private SimpleButton btnIptal;
        /// <summary>
        /// Used only to preselect the type combo for a new note.
        /// </summary>
        private string _varsayilanTur = "Müşteri Senedi";

        public frmSenetGiris(int senetId = 0, string varsayilanTur = "Müşteri Senedi")
        {
            _senetId = senetId;
            _varsayilanTur = varsayilanTur;

            // Controls must exist before CarileriYukle and the branches below assign to them.
            InitializeComponent();
            CarileriYukle();

            if (_senetId > 0)
            {
                this.Text = "Senet Bilgilerini Düzenle";
                chkCariyeIsle.Visible = false; // Düzenlemede cari tekrar işlenmez
                SenetBilgileriniDoldur();
            }
            else
            {
                this.Text = "Yeni Senet Girişi";
                txtPortfoyNo.Text = CekSenetServisi.SonrakiSenetPortfoyNoUret();
                cmbSenetTuru.SelectedItem = _varsayilanTur;
                dtDuzenleme.DateTime = DateTime.Today;
                // The default due date of today plus 30 days matches the first quick-date button.
                dtVade.DateTime = DateTime.Today.AddDays(30);
                // Ticked by default, but posting on save still needs an account with an ID above
                // 0.
                chkCariyeIsle.Checked = true;
            }
        }

        private void CarileriYukle()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The aliases become the column names used by the blank row below and by the
                    // lookup's EditValueChanged handler that copies "Cari Ünvanı" into the debtor
                    // field.
                    string sql = "SELECT CariID, CariKodu AS [Cari Kodu], AdSoyad AS [Cari Ünvanı], CariTipi AS [Tipi], Telefon FROM Cariler WHERE AktifMi = 1 AND CariTipi <> 'Kasa' ORDER BY AdSoyad ASC";
                    using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        // 'Cari Bağlantısız' boş satırı ekle
                        DataRow emptyRow = dt.NewRow();
                        // ID 0 stands for "no account"; it is inserted at index 0 to head the
                        // list, and Telefon stays unset.
                        emptyRow["CariID"] = 0;
                        emptyRow["Cari Kodu"] = "-";
                        emptyRow["Cari Ünvanı"] = "(Cari Bağlantısız / Bağımsız)";
                        emptyRow["Tipi"] = "-";
                        dt.Rows.InsertAt(emptyRow, 0);

                        sluCari.Properties.DataSource = dt;
                        sluCari.Properties.DisplayMember = "Cari Ünvanı";
                        sluCari.Properties.ValueMember = "CariID";
                        sluCari.EditValue = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // If loading fails, the lookup has no data source but the form still opens.
                XtraMessageBox.Show("Cari listesi yüklenemedi: " + ex.Message);
            }
        }

        private void SenetBilgileriniDoldur()
        {
            var senet = CekSenetServisi.SenetDetayGetir(_senetId);
            if (senet == null) return;

            cmbSenetTuru.SelectedItem = senet.SenetTuru;
            txtPortfoyNo.Text = senet.PortfoyNo;
            txtSenetNo.Text = senet.SenetNo;
            dtDuzenleme.DateTime = senet.DuzenlemeTarihi;
            dtVade.DateTime = senet.VadeTarihi;
            spinTutar.Value = senet.Tutar;
            txtBorclu.Text = senet.Borclu;
            txtTcVergiNo.Text = senet.TcVergiNo;
            txtKefil.Text = senet.Kefil;
            txtOdemeYeri.Text = senet.OdemeYeri;
            txtAciklama.Text = senet.Aciklama;
            // txtBorclu is filled before the lookup changes, so its EditValueChanged handler sees
            // a non-empty debtor and won't overwrite it.
            if (senet.CariID.HasValue)
            {
                sluCari.EditValue = senet.CariID.Value;
            }
        }

        private void BtnKaydet_Click(object sender, EventArgs e)
        {
            // Only the note number and a positive amount are checked; other fields are saved as
            // entered.
            if (string.IsNullOrWhiteSpace(txtSenetNo.Text))
            {
                XtraMessageBox.Show("Lütfen Senet Numarasını giriniz.", "Eksik Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSenetNo.Focus();
                return;
            }
            if (spinTutar.Value <= 0)
            {
                XtraMessageBox.Show("Lütfen geçerli bir Senet Tutarı giriniz.", "Eksik Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                spinTutar.Focus();
                return;
            }

            try
            {
                // A new note starts as "Portföyde"; an edit reloads the stored note to keep its
                // status, falling back to "Portföyde" if it is gone.
                SenetModel senet = new SenetModel
                {
                    SenetID = _senetId,
                    SenetTuru = cmbSenetTuru.Text,
                    PortfoyNo = txtPortfoyNo.Text.Trim(),
                    SenetNo = txtSenetNo.Text.Trim(),
                    DuzenlemeTarihi = dtDuzenleme.DateTime,
                    VadeTarihi = dtVade.DateTime,
                    Tutar = spinTutar.Value,
                    ParaBirimi = "TL",
                    Borclu = txtBorclu.Text.Trim(),
                    TcVergiNo = txtTcVergiNo.Text.Trim(),
                    Kefil = txtKefil.Text.Trim(),
                    OdemeYeri = txtOdemeYeri.Text.Trim(),
                    Aciklama = txtAciklama.Text.Trim(),
                    Durum = _senetId <= 0 ? "Portföyde" : (CekSenetServisi.SenetDetayGetir(_senetId)?.Durum ?? "Portföyde")
                };

                // Null and non-positive values, including the blank row's 0, give 0 and leave
                // CariID unset.
                int cariId = sluCari.EditValue != null && Convert.ToInt32(sluCari.EditValue) > 0 ? Convert.ToInt32(sluCari.EditValue) : 0;
                if (cariId > 0)
                {
                    senet.CariID = cariId;
                }

                // Only a note whose ID is exactly 0 can post, so an edit never posts to the
                // account again.
                bool otomatikCarileIsle = (_senetId == 0 && chkCariyeIsle.Checked && cariId > 0);
                CekSenetServisi.SenetKaydet(senet, otomatikCarileIsle);

                XtraMessageBox.Show("Senet kaydı başarıyla tamamlandı.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // The dialog stays open so the user can correct and retry.
                XtraMessageBox.Show("Kaydetme hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out rows with y advancing 32 pixels per row and labels 3 pixels lower than their
        /// editors. The type handler uses chkCariyeIsle, created further down, which works because
        /// no selection is made until the constructor runs. Each quick-date button captures its own
        /// day count in gunVal. Icon loading failures are ignored.
        /// </summary>
        private void InitializeComponent()
        {
            this.Size = new Size(580, 540);
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.KeyPreview = true;
            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }
                if (e.KeyCode == Keys.F2)
                {
                    btnKaydet.PerformClick();
                }
            };

            int y = 18;
            int satirAraligi = 32;
            int girisX = 145;
            int girisGenislik = 390;

            LabelControl lblSenetTuru = new LabelControl();
            lblSenetTuru.Text = "Senet Türü:";
            lblSenetTuru.Location = new Point(20, y + 3);
            lblSenetTuru.Parent = this;
            cmbSenetTuru = new ComboBoxEdit { Location = new Point(girisX, y), Width = girisGenislik, Parent = this };
            cmbSenetTuru.Properties.Items.AddRange(new object[] { "Müşteri Senedi", "Firma Senedi" });
            cmbSenetTuru.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            cmbSenetTuru.SelectedIndexChanged += (s, e) =>
            {
                bool musteriSenedi = cmbSenetTuru.Text == "Müşteri Senedi";
                chkCariyeIsle.Text = musteriSenedi ? "Müşteri Cari Hesabına Alacak Olarak İşle (Borcunu Düş)" : "Tedarikçi Cari Hesabına Borç Olarak İşle (Alacağını Düş)";
            };
            y += satirAraligi;

            LabelControl lblPortfoyNo = new LabelControl();
            lblPortfoyNo.Text = "Portföy No:";
            lblPortfoyNo.Location = new Point(20, y + 3);
            lblPortfoyNo.Parent = this;
            txtPortfoyNo = new TextEdit { Location = new Point(girisX, y), Width = 150, Parent = this };
            txtPortfoyNo.Properties.ReadOnly = true;

            LabelControl lblSenetNo = new LabelControl();
            lblSenetNo.Text = "Senet No (*):";
            lblSenetNo.Location = new Point(310, y + 3);
            lblSenetNo.Parent = this;
            txtSenetNo = new TextEdit { Location = new Point(380, y), Width = 155, Parent = this };
            y += satirAraligi;

            LabelControl lblDuzenleme = new LabelControl();
            lblDuzenleme.Text = "Tanzim Tarihi:";
            lblDuzenleme.Location = new Point(20, y + 3);
            lblDuzenleme.Parent = this;
            dtDuzenleme = new DateEdit { Location = new Point(girisX, y), Width = 150, Parent = this };

            LabelControl lblVade = new LabelControl();
            lblVade.Text = "Vade Tarihi (*):";
            lblVade.Location = new Point(310, y + 3);
            lblVade.Parent = this;
            dtVade = new DateEdit { Location = new Point(380, y), Width = 155, Parent = this };
            y += 26;

            Panel pnlVadeButonlari = new Panel { Location = new Point(girisX, y), Size = new Size(girisGenislik, 24), Parent = this };
            int butonX = 0;
            foreach (int gun in new int[] { 30, 45, 60, 90, 120 })
            {
                SimpleButton btnGun = new SimpleButton();
                btnGun.Text = $"+{gun} Gün";
                btnGun.Size = new Size(65, 22);
                btnGun.Location = new Point(butonX, 0);
                btnGun.Parent = pnlVadeButonlari;
                int gunVal = gun;
                btnGun.Click += (s, e) =>
                {
                    dtVade.DateTime = DateTime.Today.AddDays(gunVal);
                };
                butonX += 70;
            }
            y += 28;

            LabelControl lblTutar = new LabelControl();
            lblTutar.Text = "Senet Tutarı (*):";
            lblTutar.Location = new Point(20, y + 3);
            lblTutar.Parent = this;
            lblTutar.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            spinTutar = new SpinEdit { Location = new Point(girisX, y), Width = 200, Parent = this };
            spinTutar.Properties.Mask.EditMask = "n2";
            spinTutar.Properties.Mask.UseMaskAsDisplayFormat = true;
            spinTutar.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            spinTutar.Properties.DisplayFormat.FormatString = "N2";
            spinTutar.Properties.MinValue = 0m;
            spinTutar.Properties.MaxValue = 999999999m;
            spinTutar.Font = new Font("Segoe UI", 10.5f, FontStyle.Bold);

            LabelControl lblParaBirimi = new LabelControl();
            lblParaBirimi.Text = "TL";
            lblParaBirimi.Location = new Point(girisX + 210, y + 5);
            lblParaBirimi.Parent = this;
            lblParaBirimi.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            y += satirAraligi + 4;

            LabelControl lblCari = new LabelControl();
            lblCari.Text = "İlgili Cari (Müşteri/Firma):";
            lblCari.Location = new Point(20, y + 3);
            lblCari.Parent = this;
            sluCari = new SearchLookUpEdit { Location = new Point(girisX, y), Width = girisGenislik, Parent = this };
            sluCari.EditValueChanged += (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(txtBorclu.Text) && sluCari.EditValue != null && Convert.ToInt32(sluCari.EditValue) > 0)
                {
                    DataRowView satir = sluCari.Properties.GetRowByKeyValue(sluCari.EditValue) as DataRowView;
                    if (satir != null)
                    {
                        txtBorclu.Text = satir["Cari Ünvanı"]?.ToString() ?? "";
                    }
                }
            };
            y += satirAraligi;

            LabelControl lblBorclu = new LabelControl();
            lblBorclu.Text = "Asıl Borçlu:";
            lblBorclu.Location = new Point(20, y + 3);
            lblBorclu.Parent = this;
            txtBorclu = new TextEdit { Location = new Point(girisX, y), Width = 230, Parent = this };

            LabelControl lblTcVergiNo = new LabelControl();
            lblTcVergiNo.Text = "T.C. / Vergi No:";
            lblTcVergiNo.Location = new Point(385, y + 3);
            lblTcVergiNo.Parent = this;
            txtTcVergiNo = new TextEdit { Location = new Point(470, y), Width = 65, Parent = this };
            y += satirAraligi;

            LabelControl lblKefil = new LabelControl();
            lblKefil.Text = "Kefil Bilgisi:";
            lblKefil.Location = new Point(20, y + 3);
            lblKefil.Parent = this;
            txtKefil = new TextEdit { Location = new Point(girisX, y), Width = 200, Parent = this };

            LabelControl lblOdemeYeri = new LabelControl();
            lblOdemeYeri.Text = "Ödeme Yeri:";
            lblOdemeYeri.Location = new Point(355, y + 3);
            lblOdemeYeri.Parent = this;
            txtOdemeYeri = new TextEdit { Location = new Point(425, y), Width = 110, Parent = this };
            y += satirAraligi;

            LabelControl lblAciklama = new LabelControl();
            lblAciklama.Text = "Açıklama / Not:";
            lblAciklama.Location = new Point(20, y + 3);
            lblAciklama.Parent = this;
            txtAciklama = new MemoEdit { Location = new Point(girisX, y), Size = new Size(girisGenislik, 50), Parent = this };
            y += 58;

            chkCariyeIsle = new CheckEdit { Location = new Point(girisX, y), Width = girisGenislik, Parent = this };
            chkCariyeIsle.Text = "Cari Hesabına Otomatik Alacak/Borç İşle";
            y += 36;

            btnKaydet = new SimpleButton { Text = "Kaydet [F2]", Location = new Point(girisX + 130, y), Size = new Size(125, 36), Parent = this };
            btnKaydet.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            btnKaydet.Click += BtnKaydet_Click;

            btnIptal = new SimpleButton { Text = "İptal [ESC]", Location = new Point(girisX + 265, y), Size = new Size(125, 36), Parent = this };
            btnIptal.Click += (s, e) =>
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            };

            try
            {
                _ = ImageResourceCache.Default;
                btnKaydet.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/save");
                btnKaydet.ImageOptions.SvgImageSize = new Size(18, 18);
                btnIptal.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                btnIptal.ImageOptions.SvgImageSize = new Size(18, 18);
            }
            catch
            {
            }
        }
    }
}

/*
 * Records a discount against one account in a modal dialog. It shows the account's name and
 * balance and keeps a percentage editor and an amount editor in step, both measured against that
 * balance. On confirmation it writes a movement row and, if it is missing, an 'İSKONTO' row in
 * GizliAciklamalar, both in one transaction. The constructor supplies all account data before Load
 * runs, and the caller reads the outcome from DialogResult OK or Cancel.
 */
using DevExpress.XtraEditors;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public class frmIskonto : DevExpress.XtraEditors.XtraForm
    {
        private int _cariID;
        private string _cariAdi;
        /// <summary>
        /// Base for both percentage conversions; when it is zero, the conversions and the
        /// full-balance button are disabled.
        /// </summary>
        private decimal _bakiye;
        /// <summary>
        /// Only the exact value "Tedarikçi" changes the movement type written in btnIsle_Click.
        /// </summary>
        private string _cariTipi;
        /// <summary>
        /// Set while one editor writes into the other, so the second EditValueChanged returns at
        /// once instead of recomputing the first editor.
        /// </summary>
        private bool _isUpdating = false; // Sonsuz döngüyü önlemek için

        public frmIskonto(int cariID, string cariAdi, decimal bakiye, string cariTipi)
        {
            InitializeComponent();
            _cariID = cariID;
            _cariAdi = cariAdi;
            _bakiye = bakiye;
            _cariTipi = cariTipi;
        }
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblCariAdi = new DevExpress.XtraEditors.LabelControl();
            lblBakiye = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            txtYuzde = new DevExpress.XtraEditors.SpinEdit();
            txtTutar = new DevExpress.XtraEditors.SpinEdit();
            btnTumBakiye = new DevExpress.XtraEditors.SimpleButton();
            btnIsle = new DevExpress.XtraEditors.SimpleButton();
            btnIptal = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)txtYuzde.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtTutar.Properties).BeginInit();
            SuspendLayout();
            // 
            // lblCariAdi
            // 
            lblCariAdi.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 162);
            lblCariAdi.Appearance.ForeColor = System.Drawing.Color.DarkRed;
            lblCariAdi.Appearance.Options.UseFont = true;
            lblCariAdi.Appearance.Options.UseForeColor = true;
            lblCariAdi.Appearance.Options.UseTextOptions = true;
            lblCariAdi.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblCariAdi.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblCariAdi.Location = new System.Drawing.Point(12, 12);
            lblCariAdi.Name = "lblCariAdi";
            lblCariAdi.Size = new System.Drawing.Size(360, 30);
            lblCariAdi.TabIndex = 0;
            lblCariAdi.Text = "Cari Adı";
            // 
            // lblBakiye
            // 
            lblBakiye.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
            lblBakiye.Appearance.ForeColor = System.Drawing.Color.Green;
            lblBakiye.Appearance.Options.UseFont = true;
            lblBakiye.Appearance.Options.UseForeColor = true;
            lblBakiye.Appearance.Options.UseTextOptions = true;
            lblBakiye.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblBakiye.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblBakiye.Location = new System.Drawing.Point(12, 48);
            lblBakiye.Name = "lblBakiye";
            lblBakiye.Size = new System.Drawing.Size(360, 20);
            lblBakiye.TabIndex = 1;
            lblBakiye.Text = "Mevcut Bakiye: 0.00 TL";
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            labelControl1.Appearance.Options.UseFont = true;
            labelControl1.Location = new System.Drawing.Point(52, 93);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(65, 16);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "İskonto %";
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            labelControl2.Appearance.Options.UseFont = true;
            labelControl2.Location = new System.Drawing.Point(232, 93);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(36, 16);
            labelControl2.TabIndex = 3;
            labelControl2.Text = "Tutar";
            // 
            // txtYuzde
            // 
            txtYuzde.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            txtYuzde.Location = new System.Drawing.Point(52, 115);
            txtYuzde.Name = "txtYuzde";
            txtYuzde.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
            txtYuzde.Properties.Appearance.Options.UseFont = true;
            txtYuzde.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            txtYuzde.Size = new System.Drawing.Size(100, 26);
            txtYuzde.TabIndex = 4;
            // 
            // txtTutar
            // 
            txtTutar.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            txtTutar.Location = new System.Drawing.Point(232, 115);
            txtTutar.Name = "txtTutar";
            txtTutar.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
            txtTutar.Properties.Appearance.Options.UseFont = true;
            txtTutar.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            txtTutar.Size = new System.Drawing.Size(100, 26);
            txtTutar.TabIndex = 5;
            // 
            // btnTumBakiye
            // 
            btnTumBakiye.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 162);
            btnTumBakiye.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            btnTumBakiye.Appearance.Options.UseFont = true;
            btnTumBakiye.Appearance.Options.UseForeColor = true;
            btnTumBakiye.Location = new System.Drawing.Point(12, 175);
            btnTumBakiye.Name = "btnTumBakiye";
            btnTumBakiye.Size = new System.Drawing.Size(120, 40);
            btnTumBakiye.TabIndex = 6;
            btnTumBakiye.Text = "Tüm Bakiyeyi İşle";
            btnTumBakiye.Click += btnTumBakiye_Click;
            // 
            // btnIsle
            // 
            btnIsle.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 162);
            btnIsle.Appearance.ForeColor = System.Drawing.Color.Green;
            btnIsle.Appearance.Options.UseFont = true;
            btnIsle.Appearance.Options.UseForeColor = true;
            btnIsle.Location = new System.Drawing.Point(145, 175);
            btnIsle.Name = "btnIsle";
            btnIsle.Size = new System.Drawing.Size(110, 40);
            btnIsle.TabIndex = 7;
            btnIsle.Text = "İşle";
            btnIsle.Click += btnIsle_Click;
            // 
            // btnIptal
            // 
            btnIptal.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 162);
            btnIptal.Appearance.ForeColor = System.Drawing.Color.DarkRed;
            btnIptal.Appearance.Options.UseFont = true;
            btnIptal.Appearance.Options.UseForeColor = true;
            btnIptal.Location = new System.Drawing.Point(265, 175);
            btnIptal.Name = "btnIptal";
            btnIptal.Size = new System.Drawing.Size(107, 40);
            btnIptal.TabIndex = 8;
            btnIptal.Text = "İptal";
            btnIptal.Click += btnIptal_Click;
            // 
            // frmIskonto
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(384, 231);
            Controls.Add(btnIptal);
            Controls.Add(btnIsle);
            Controls.Add(btnTumBakiye);
            Controls.Add(txtTutar);
            Controls.Add(txtYuzde);
            Controls.Add(labelControl2);
            Controls.Add(labelControl1);
            Controls.Add(lblBakiye);
            Controls.Add(lblCariAdi);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmIskonto";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "İskonto İşle";
            Load += frmIskonto_Load;
            ((System.ComponentModel.ISupportInitialize)txtYuzde.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtTutar.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The editors' change handlers are attached here, after InitializeComponent has set both
        /// editors to 0, so those initial zeros trigger no conversion.
        /// </summary>
        private void frmIskonto_Load(object sender, EventArgs e)
        {
            lblCariAdi.Text = _cariAdi;
            lblBakiye.Text = "Mevcut Bakiye: " + _bakiye.ToString("N2") + " TL";

            if (_bakiye == 0)
            {
                btnTumBakiye.Visible = false;
            }

            // Event handler'ları manuel olarak bağla
            txtYuzde.EditValueChanged += TxtYuzde_EditValueChanged;
            txtTutar.EditValueChanged += TxtTutar_EditValueChanged;
        }

        /// <summary>
        /// Converts a percentage to an amount: with balance 2500 and 10 it gives 250. A null value
        /// counts as 0. A negative balance yields a negative amount, which btnIsle_Click then
        /// rejects.
        /// </summary>
        private void TxtYuzde_EditValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating) return;
            if (_bakiye == 0) return;

            _isUpdating = true;
            decimal yuzde = Convert.ToDecimal(txtYuzde.EditValue ?? 0);
            decimal tutar = (_bakiye * yuzde) / 100;
            txtTutar.EditValue = tutar;
            _isUpdating = false;
        }

        /// <summary>
        /// Converts an amount to a percentage rounded to two places: with balance 3000 and amount
        /// 1000 it gives 33.333…, shown as 33.33. The amount the user typed is kept unrounded.
        /// </summary>
        private void TxtTutar_EditValueChanged(object sender, EventArgs e)
        {
            if (_isUpdating) return;
            if (_bakiye == 0) return;

            _isUpdating = true;
            decimal tutar = Convert.ToDecimal(txtTutar.EditValue ?? 0);
            decimal yuzde = (tutar * 100) / _bakiye;
            txtYuzde.EditValue = Math.Round(yuzde, 2);
            _isUpdating = false;
        }

        /// <summary>
        /// Sets the absolute balance and 100 together, with the flag raised so neither assignment
        /// recomputes the other editor.
        /// </summary>
        private void btnTumBakiye_Click(object sender, EventArgs e)
        {
            if (_bakiye != 0)
            {
                _isUpdating = true;
                txtTutar.EditValue = Math.Abs(_bakiye);
                txtYuzde.EditValue = 100m;
                _isUpdating = false;
            }
        }

        private void btnIptal_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Rejects zero or negative amounts and asks for confirmation. Only after the commit does
        /// the dialog close with OK. If anything throws, the error is shown, the form stays open,
        /// and the uncommitted transaction is rolled back when it is disposed.
        /// </summary>
        private void btnIsle_Click(object sender, EventArgs e)
        {
            decimal tutar = Convert.ToDecimal(txtTutar.EditValue ?? 0);
            if (tutar <= 0)
            {
                XtraMessageBox.Show("Geçerli bir tutar giriniz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (XtraMessageBox.Show(tutar.ToString("N2") + " TL İskonto işlenecek. Onaylıyor musunuz?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {
                        // Alacak = İskonto yapan alır
                        // Borç = İskonto alan borçlanır

                        string query = "INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID) " +
                                       "VALUES (@cid, @tip, 'İSKONTO', 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, 1)";

                        using (SqlCommand cmd = new SqlCommand(query, conn, trans))
                        {
                            cmd.Parameters.AddWithValue("@cid", _cariID);
                            // Supplier accounts get "Borç"; every other account type gets
                            // "Alacak".
                            string islem = (_cariTipi == "Tedarikçi") ? "Borç" : "Alacak";
                            cmd.Parameters.AddWithValue("@tip", islem);
                            // One value fills BirimFiyat, Tutar and NetTutar because the quantity
                            // is fixed at 1.
                            cmd.Parameters.AddWithValue("@tutar", tutar);
                            cmd.ExecuteNonQuery();
                        }

                        // Gizli Açıklamalara 'İSKONTO' ekle
                        string queryAciklama = "IF NOT EXISTS (SELECT 1 FROM GizliAciklamalar WHERE Aciklama = 'İSKONTO') INSERT INTO GizliAciklamalar (Aciklama) VALUES ('İSKONTO')";
                        using (SqlCommand cmdAciklama = new SqlCommand(queryAciklama, conn, trans))
                        {
                            cmdAciklama.ExecuteNonQuery();
                        }

                        trans.Commit();
                    }
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        private LabelControl lblCariAdi;
        private LabelControl lblBakiye;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private SpinEdit txtYuzde;
        private SpinEdit txtTutar;
        private SimpleButton btnTumBakiye;
        private SimpleButton btnIsle;
        private SimpleButton btnIptal;
    }
}

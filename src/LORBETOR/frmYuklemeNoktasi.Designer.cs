namespace LORBETOR._4
{
    partial class frmYuklemeNoktasi
    {
        private System.ComponentModel.IContainer components = null;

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
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.lblCari = new DevExpress.XtraEditors.LabelControl();
            this.txtCariFiltre = new DevExpress.XtraEditors.TextEdit();
            this.lblBaslangic = new DevExpress.XtraEditors.LabelControl();
            this.deBaslangic = new DevExpress.XtraEditors.DateEdit();
            this.lblBitis = new DevExpress.XtraEditors.LabelControl();
            this.deBitis = new DevExpress.XtraEditors.DateEdit();
            this.lblFisNo = new DevExpress.XtraEditors.LabelControl();
            this.txtFisNoFiltre = new DevExpress.XtraEditors.TextEdit();
            this.btnFiltrele = new DevExpress.XtraEditors.SimpleButton();
            this.btnTemizle = new DevExpress.XtraEditors.SimpleButton();
            this.btnYenile = new DevExpress.XtraEditors.SimpleButton();
            this.btnTeslimEt = new DevExpress.XtraEditors.SimpleButton();
            this.gcYukleme = new DevExpress.XtraGrid.GridControl();
            this.gvYukleme = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariFiltre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFisNoFiltre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcYukleme)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvYukleme)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblCari);
            this.pnlTop.Controls.Add(this.txtCariFiltre);
            this.pnlTop.Controls.Add(this.lblBaslangic);
            this.pnlTop.Controls.Add(this.deBaslangic);
            this.pnlTop.Controls.Add(this.lblBitis);
            this.pnlTop.Controls.Add(this.deBitis);
            this.pnlTop.Controls.Add(this.lblFisNo);
            this.pnlTop.Controls.Add(this.txtFisNoFiltre);
            this.pnlTop.Controls.Add(this.btnFiltrele);
            this.pnlTop.Controls.Add(this.btnTemizle);
            this.pnlTop.Controls.Add(this.btnYenile);
            this.pnlTop.Controls.Add(this.btnTeslimEt);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1050, 50);
            this.pnlTop.TabIndex = 0;
            // 
            // lblCari
            // 
            this.lblCari.Location = new System.Drawing.Point(12, 18);
            this.lblCari.Name = "lblCari";
            this.lblCari.Size = new System.Drawing.Size(23, 13);
            this.lblCari.TabIndex = 0;
            this.lblCari.Text = "Cari:";
            // 
            // txtCariFiltre
            // 
            this.txtCariFiltre.Location = new System.Drawing.Point(42, 15);
            this.txtCariFiltre.Name = "txtCariFiltre";
            this.txtCariFiltre.Size = new System.Drawing.Size(120, 20);
            this.txtCariFiltre.TabIndex = 1;
            // 
            // lblBaslangic
            // 
            this.lblBaslangic.Location = new System.Drawing.Point(175, 18);
            this.lblBaslangic.Name = "lblBaslangic";
            this.lblBaslangic.Size = new System.Drawing.Size(48, 13);
            this.lblBaslangic.TabIndex = 2;
            this.lblBaslangic.Text = "Başlangıç:";
            // 
            // deBaslangic
            // 
            this.deBaslangic.EditValue = null;
            this.deBaslangic.Location = new System.Drawing.Point(228, 15);
            this.deBaslangic.Name = "deBaslangic";
            this.deBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBaslangic.Size = new System.Drawing.Size(100, 20);
            this.deBaslangic.TabIndex = 3;
            // 
            // lblBitis
            // 
            this.lblBitis.Location = new System.Drawing.Point(340, 18);
            this.lblBitis.Name = "lblBitis";
            this.lblBitis.Size = new System.Drawing.Size(23, 13);
            this.lblBitis.TabIndex = 4;
            this.lblBitis.Text = "Bitiş:";
            // 
            // deBitis
            // 
            this.deBitis.EditValue = null;
            this.deBitis.Location = new System.Drawing.Point(368, 15);
            this.deBitis.Name = "deBitis";
            this.deBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBitis.Size = new System.Drawing.Size(100, 20);
            this.deBitis.TabIndex = 5;
            // 
            // lblFisNo
            // 
            this.lblFisNo.Location = new System.Drawing.Point(480, 18);
            this.lblFisNo.Name = "lblFisNo";
            this.lblFisNo.Size = new System.Drawing.Size(33, 13);
            this.lblFisNo.TabIndex = 6;
            this.lblFisNo.Text = "Fiş No:";
            // 
            // txtFisNoFiltre
            // 
            this.txtFisNoFiltre.Location = new System.Drawing.Point(520, 15);
            this.txtFisNoFiltre.Name = "txtFisNoFiltre";
            this.txtFisNoFiltre.Size = new System.Drawing.Size(90, 20);
            this.txtFisNoFiltre.TabIndex = 7;
            // 
            // btnFiltrele
            // 
            this.btnFiltrele.Location = new System.Drawing.Point(625, 12);
            this.btnFiltrele.Name = "btnFiltrele";
            this.btnFiltrele.Size = new System.Drawing.Size(75, 26);
            this.btnFiltrele.TabIndex = 8;
            this.btnFiltrele.Text = "Filtrele";
            // 
            // btnTemizle
            // 
            this.btnTemizle.Location = new System.Drawing.Point(705, 12);
            this.btnTemizle.Name = "btnTemizle";
            this.btnTemizle.Size = new System.Drawing.Size(75, 26);
            this.btnTemizle.TabIndex = 9;
            this.btnTemizle.Text = "Temizle";
            // 
            // btnYenile
            // 
            this.btnYenile.Location = new System.Drawing.Point(785, 12);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new System.Drawing.Size(75, 26);
            this.btnYenile.TabIndex = 10;
            this.btnYenile.Text = "Yenile";
            // 
            // btnTeslimEt
            // 
            this.btnTeslimEt.Appearance.BackColor = System.Drawing.Color.FromArgb(16, 185, 129);
            this.btnTeslimEt.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnTeslimEt.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnTeslimEt.Appearance.Options.UseBackColor = true;
            this.btnTeslimEt.Appearance.Options.UseForeColor = true;
            this.btnTeslimEt.Appearance.Options.UseFont = true;
            this.btnTeslimEt.Location = new System.Drawing.Point(865, 12);
            this.btnTeslimEt.Name = "btnTeslimEt";
            this.btnTeslimEt.Size = new System.Drawing.Size(135, 26);
            this.btnTeslimEt.TabIndex = 11;
            this.btnTeslimEt.Text = "✓ Teslim Edildi İşaretle";
            // 
            // gcYukleme
            // 
            this.gcYukleme.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcYukleme.Location = new System.Drawing.Point(0, 50);
            this.gcYukleme.MainView = this.gvYukleme;
            this.gcYukleme.Name = "gcYukleme";
            this.gcYukleme.Size = new System.Drawing.Size(1050, 500);
            this.gcYukleme.TabIndex = 1;
            this.gcYukleme.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvYukleme});
            // 
            // gvYukleme
            // 
            this.gvYukleme.GridControl = this.gcYukleme;
            this.gvYukleme.Name = "gvYukleme";
            // 
            // frmYuklemeNoktasi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1050, 550);
            this.Controls.Add(this.gcYukleme);
            this.Controls.Add(this.pnlTop);
            this.Name = "frmYuklemeNoktasi";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Yükleme Noktası Listesi";
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariFiltre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFisNoFiltre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcYukleme)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvYukleme)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.LabelControl lblCari;
        private DevExpress.XtraEditors.TextEdit txtCariFiltre;
        private DevExpress.XtraEditors.LabelControl lblBaslangic;
        private DevExpress.XtraEditors.DateEdit deBaslangic;
        private DevExpress.XtraEditors.LabelControl lblBitis;
        private DevExpress.XtraEditors.DateEdit deBitis;
        private DevExpress.XtraEditors.LabelControl lblFisNo;
        private DevExpress.XtraEditors.TextEdit txtFisNoFiltre;
        private DevExpress.XtraEditors.SimpleButton btnFiltrele;
        private DevExpress.XtraEditors.SimpleButton btnTemizle;
        private DevExpress.XtraEditors.SimpleButton btnYenile;
        private DevExpress.XtraEditors.SimpleButton btnTeslimEt;
        private DevExpress.XtraGrid.GridControl gcYukleme;
        private DevExpress.XtraGrid.Views.Grid.GridView gvYukleme;
    }
}

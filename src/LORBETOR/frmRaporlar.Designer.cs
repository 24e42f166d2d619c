namespace LORBETOR._4
{
    public partial class frmRaporlar : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Builds the fixed part of the screen: the report tree on the left, the filter bar, the
        /// report grid and the totals bar on the right. The events, the warehouse filter and the
        /// lower detail grid are added by the constructor and the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            btnExcel = new DevExpress.XtraBars.BarButtonItem();
            btnPdf = new DevExpress.XtraBars.BarButtonItem();
            btnYazdir = new DevExpress.XtraBars.BarButtonItem();
            popupMenu1 = new DevExpress.XtraBars.PopupMenu(components);
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            pnlLeftTop = new DevExpress.XtraEditors.PanelControl();
            lblLeftHeader = new DevExpress.XtraEditors.LabelControl();
            btnExpandAll = new DevExpress.XtraEditors.SimpleButton();
            btnCollapseAll = new DevExpress.XtraEditors.SimpleButton();
            searchTree = new DevExpress.XtraEditors.SearchControl();
            treeRaporlar = new DevExpress.XtraTreeList.TreeList();
            panelControlTop = new DevExpress.XtraEditors.PanelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            dateBaslangic = new DevExpress.XtraEditors.DateEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            dateBitis = new DevExpress.XtraEditors.DateEdit();
            btnBugun = new DevExpress.XtraEditors.SimpleButton();
            btnBuHafta = new DevExpress.XtraEditors.SimpleButton();
            btnBuAy = new DevExpress.XtraEditors.SimpleButton();
            btnBuYil = new DevExpress.XtraEditors.SimpleButton();
            btnTumu = new DevExpress.XtraEditors.SimpleButton();
            btnRaporGetir = new DevExpress.XtraEditors.SimpleButton();
            btnTopYazdir = new DevExpress.XtraEditors.SimpleButton();
            btnTopExcel = new DevExpress.XtraEditors.SimpleButton();
            searchControl1 = new DevExpress.XtraEditors.SearchControl();
            lblAktifRaporBaslik = new DevExpress.XtraEditors.LabelControl();
            gridRaporlar = new DevExpress.XtraGrid.GridControl();
            gvRaporlar = new DevExpress.XtraGrid.Views.Grid.GridView();
            panelControlBottom = new DevExpress.XtraEditors.PanelControl();
            lblKayitSayisi = new DevExpress.XtraEditors.LabelControl();
            lblTopBorc = new DevExpress.XtraEditors.LabelControl();
            lblTopAlacak = new DevExpress.XtraEditors.LabelControl();
            lblNetBakiye = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).BeginInit();
            splitContainerControl1.Panel1.SuspendLayout();
            splitContainerControl1.Panel2.SuspendLayout();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlLeftTop).BeginInit();
            ((System.Windows.Forms.Control)pnlLeftTop).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)searchTree.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)treeRaporlar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControlTop).BeginInit();
            ((System.Windows.Forms.Control)panelControlTop).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dateBaslangic.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateBaslangic.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateBitis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateBitis.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)searchControl1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridRaporlar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvRaporlar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControlBottom).BeginInit();
            ((System.Windows.Forms.Control)panelControlBottom).SuspendLayout();
            SuspendLayout();
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { btnExcel, btnPdf, btnYazdir });
            barManager1.MaxItemId = 3;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new System.Drawing.Size(1360, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 760);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new System.Drawing.Size(1360, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new System.Drawing.Size(0, 760);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(1360, 0);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new System.Drawing.Size(0, 760);
            // 
            // btnExcel
            // 
            btnExcel.Caption = "Excel'e Aktar";
            btnExcel.Id = 0;
            btnExcel.Name = "btnExcel";
            // 
            // btnPdf
            // 
            btnPdf.Caption = "PDF Olarak Kaydet";
            btnPdf.Id = 1;
            btnPdf.Name = "btnPdf";
            // 
            // btnYazdir
            // 
            btnYazdir.Caption = "Yazdır";
            btnYazdir.Id = 2;
            btnYazdir.Name = "btnYazdir";
            // 
            // popupMenu1
            // 
            popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnExcel), new DevExpress.XtraBars.LinkPersistInfo(btnPdf), new DevExpress.XtraBars.LinkPersistInfo(btnYazdir) });
            popupMenu1.Manager = barManager1;
            popupMenu1.Name = "popupMenu1";
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(treeRaporlar);
            splitContainerControl1.Panel1.Controls.Add(pnlLeftTop);
            splitContainerControl1.Panel1.Text = "Panel1";
            splitContainerControl1.Panel2.Controls.Add(gridRaporlar);
            splitContainerControl1.Panel2.Controls.Add(panelControlBottom);
            splitContainerControl1.Panel2.Controls.Add(panelControlTop);
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new System.Drawing.Size(1360, 760);
            splitContainerControl1.SplitterPosition = 320;
            splitContainerControl1.TabIndex = 0;
            // 
            // pnlLeftTop
            // 
            pnlLeftTop.Controls.Add(lblLeftHeader);
            pnlLeftTop.Controls.Add(btnExpandAll);
            pnlLeftTop.Controls.Add(btnCollapseAll);
            pnlLeftTop.Controls.Add(searchTree);
            pnlLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
            pnlLeftTop.Location = new System.Drawing.Point(0, 0);
            pnlLeftTop.Name = "pnlLeftTop";
            pnlLeftTop.Size = new System.Drawing.Size(320, 76);
            pnlLeftTop.TabIndex = 0;
            // 
            // lblLeftHeader
            // 
            lblLeftHeader.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblLeftHeader.Appearance.ForeColor = System.Drawing.Color.FromArgb(25, 65, 120);
            lblLeftHeader.Appearance.Options.UseFont = true;
            lblLeftHeader.Appearance.Options.UseForeColor = true;
            lblLeftHeader.Location = new System.Drawing.Point(10, 12);
            lblLeftHeader.Name = "lblLeftHeader";
            lblLeftHeader.Size = new System.Drawing.Size(120, 17);
            lblLeftHeader.TabIndex = 0;
            lblLeftHeader.Text = "Rapor Kategorileri";
            // 
            // btnExpandAll
            // 
            btnExpandAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnExpandAll.Location = new System.Drawing.Point(180, 8);
            btnExpandAll.Name = "btnExpandAll";
            btnExpandAll.Size = new System.Drawing.Size(64, 24);
            btnExpandAll.TabIndex = 1;
            btnExpandAll.Text = "Aç";
            btnExpandAll.ToolTip = "Tüm kategorileri aç";
            // 
            // btnCollapseAll
            // 
            btnCollapseAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnCollapseAll.Location = new System.Drawing.Point(248, 8);
            btnCollapseAll.Name = "btnCollapseAll";
            btnCollapseAll.Size = new System.Drawing.Size(64, 24);
            btnCollapseAll.TabIndex = 2;
            btnCollapseAll.Text = "Kapat";
            btnCollapseAll.ToolTip = "Tüm kategorileri kapat";
            // 
            // searchTree
            // 
            searchTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            searchTree.Client = treeRaporlar;
            searchTree.Location = new System.Drawing.Point(10, 42);
            searchTree.Name = "searchTree";
            searchTree.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Repository.ClearButton(), new DevExpress.XtraEditors.Repository.SearchButton() });
            searchTree.Properties.Client = treeRaporlar;
            searchTree.Properties.NullValuePrompt = "Rapor ara...";
            searchTree.Size = new System.Drawing.Size(302, 24);
            searchTree.TabIndex = 3;
            // 
            // treeRaporlar
            // 
            treeRaporlar.Dock = System.Windows.Forms.DockStyle.Fill;
            treeRaporlar.Location = new System.Drawing.Point(0, 76);
            treeRaporlar.Name = "treeRaporlar";
            treeRaporlar.Size = new System.Drawing.Size(320, 684);
            treeRaporlar.TabIndex = 1;
            // 
            // panelControlTop
            // 
            panelControlTop.Controls.Add(labelControl1);
            panelControlTop.Controls.Add(dateBaslangic);
            panelControlTop.Controls.Add(labelControl2);
            panelControlTop.Controls.Add(dateBitis);
            panelControlTop.Controls.Add(btnBugun);
            panelControlTop.Controls.Add(btnBuHafta);
            panelControlTop.Controls.Add(btnBuAy);
            panelControlTop.Controls.Add(btnBuYil);
            panelControlTop.Controls.Add(btnTumu);
            panelControlTop.Controls.Add(btnRaporGetir);
            panelControlTop.Controls.Add(btnTopYazdir);
            panelControlTop.Controls.Add(btnTopExcel);
            panelControlTop.Controls.Add(searchControl1);
            panelControlTop.Controls.Add(lblAktifRaporBaslik);
            panelControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            panelControlTop.Location = new System.Drawing.Point(0, 0);
            panelControlTop.Name = "panelControlTop";
            panelControlTop.Size = new System.Drawing.Size(1030, 80);
            panelControlTop.TabIndex = 0;
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(12, 16);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(54, 13);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Başlangıç:";
            // 
            // dateBaslangic
            // 
            dateBaslangic.EditValue = null;
            dateBaslangic.Location = new System.Drawing.Point(72, 12);
            dateBaslangic.Name = "dateBaslangic";
            dateBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateBaslangic.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateBaslangic.Size = new System.Drawing.Size(110, 24);
            dateBaslangic.TabIndex = 1;
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(192, 16);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(28, 13);
            labelControl2.TabIndex = 2;
            labelControl2.Text = "Bitiş:";
            // 
            // dateBitis
            // 
            dateBitis.EditValue = null;
            dateBitis.Location = new System.Drawing.Point(226, 12);
            dateBitis.Name = "dateBitis";
            dateBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateBitis.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateBitis.Size = new System.Drawing.Size(110, 24);
            dateBitis.TabIndex = 3;
            // 
            // btnBugun
            // 
            btnBugun.Location = new System.Drawing.Point(346, 11);
            btnBugun.Name = "btnBugun";
            btnBugun.Size = new System.Drawing.Size(64, 26);
            btnBugun.TabIndex = 4;
            btnBugun.Text = "Bugün";
            // 
            // btnBuHafta
            // 
            btnBuHafta.Location = new System.Drawing.Point(414, 11);
            btnBuHafta.Name = "btnBuHafta";
            btnBuHafta.Size = new System.Drawing.Size(72, 26);
            btnBuHafta.TabIndex = 5;
            btnBuHafta.Text = "Bu Hafta";
            // 
            // btnBuAy
            // 
            btnBuAy.Location = new System.Drawing.Point(490, 11);
            btnBuAy.Name = "btnBuAy";
            btnBuAy.Size = new System.Drawing.Size(60, 26);
            btnBuAy.TabIndex = 6;
            btnBuAy.Text = "Bu Ay";
            // 
            // btnBuYil
            // 
            btnBuYil.Location = new System.Drawing.Point(554, 11);
            btnBuYil.Name = "btnBuYil";
            btnBuYil.Size = new System.Drawing.Size(60, 26);
            btnBuYil.TabIndex = 7;
            btnBuYil.Text = "Bu Yıl";
            // 
            // btnTumu
            // 
            btnTumu.Location = new System.Drawing.Point(618, 11);
            btnTumu.Name = "btnTumu";
            btnTumu.Size = new System.Drawing.Size(60, 26);
            btnTumu.TabIndex = 8;
            btnTumu.Text = "Tümü";
            // 
            // btnRaporGetir
            // 
            btnRaporGetir.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnRaporGetir.Appearance.Options.UseFont = true;
            btnRaporGetir.Location = new System.Drawing.Point(688, 11);
            btnRaporGetir.Name = "btnRaporGetir";
            btnRaporGetir.Size = new System.Drawing.Size(120, 26);
            btnRaporGetir.TabIndex = 9;
            btnRaporGetir.Text = "Raporu Getir (F5)";
            // 
            // btnTopYazdir
            // 
            btnTopYazdir.Location = new System.Drawing.Point(814, 11);
            btnTopYazdir.Name = "btnTopYazdir";
            btnTopYazdir.Size = new System.Drawing.Size(88, 26);
            btnTopYazdir.TabIndex = 10;
            btnTopYazdir.Text = "Yazdır";
            // 
            // btnTopExcel
            // 
            btnTopExcel.Location = new System.Drawing.Point(908, 11);
            btnTopExcel.Name = "btnTopExcel";
            btnTopExcel.Size = new System.Drawing.Size(98, 26);
            btnTopExcel.TabIndex = 11;
            btnTopExcel.Text = "Dışa Aktar";
            // 
            // searchControl1
            // 
            searchControl1.Client = gridRaporlar;
            searchControl1.Location = new System.Drawing.Point(12, 46);
            searchControl1.Name = "searchControl1";
            searchControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Repository.ClearButton(), new DevExpress.XtraEditors.Repository.SearchButton() });
            searchControl1.Properties.Client = gridRaporlar;
            searchControl1.Properties.NullValuePrompt = "Raporda ara...";
            searchControl1.Size = new System.Drawing.Size(265, 24);
            searchControl1.TabIndex = 12;
            // 
            // lblAktifRaporBaslik
            // 
            lblAktifRaporBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblAktifRaporBaslik.Appearance.ForeColor = System.Drawing.Color.FromArgb(25, 65, 120);
            lblAktifRaporBaslik.Appearance.Options.UseFont = true;
            lblAktifRaporBaslik.Appearance.Options.UseForeColor = true;
            lblAktifRaporBaslik.Location = new System.Drawing.Point(658, 48);
            lblAktifRaporBaslik.Name = "lblAktifRaporBaslik";
            lblAktifRaporBaslik.Size = new System.Drawing.Size(360, 22);
            lblAktifRaporBaslik.TabIndex = 13;
            lblAktifRaporBaslik.Text = "📊 Rapor seçiniz";
            // 
            // gridRaporlar
            // 
            gridRaporlar.Dock = System.Windows.Forms.DockStyle.Fill;
            gridRaporlar.Location = new System.Drawing.Point(0, 80);
            gridRaporlar.MainView = gvRaporlar;
            gridRaporlar.Name = "gridRaporlar";
            gridRaporlar.Size = new System.Drawing.Size(1030, 644);
            gridRaporlar.TabIndex = 1;
            gridRaporlar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvRaporlar });
            // 
            // gvRaporlar
            // 
            gvRaporlar.GridControl = gridRaporlar;
            gvRaporlar.Name = "gvRaporlar";
            gvRaporlar.OptionsBehavior.Editable = false;
            gvRaporlar.OptionsBehavior.ReadOnly = true;
            gvRaporlar.OptionsView.ShowFooter = true;
            // 
            // panelControlBottom
            // 
            panelControlBottom.Controls.Add(lblNetBakiye);
            panelControlBottom.Controls.Add(lblTopAlacak);
            panelControlBottom.Controls.Add(lblTopBorc);
            panelControlBottom.Controls.Add(lblKayitSayisi);
            panelControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControlBottom.Location = new System.Drawing.Point(0, 724);
            panelControlBottom.Name = "panelControlBottom";
            panelControlBottom.Size = new System.Drawing.Size(1030, 36);
            panelControlBottom.TabIndex = 2;
            // 
            // lblKayitSayisi
            // 
            lblKayitSayisi.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblKayitSayisi.Appearance.Options.UseFont = true;
            lblKayitSayisi.Dock = System.Windows.Forms.DockStyle.Left;
            lblKayitSayisi.Name = "lblKayitSayisi";
            lblKayitSayisi.Padding = new System.Windows.Forms.Padding(10, 9, 20, 0);
            lblKayitSayisi.TabIndex = 0;
            lblKayitSayisi.Text = "Listelenen Kayıt: 0";
            // 
            // lblTopBorc
            // 
            lblTopBorc.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblTopBorc.Appearance.ForeColor = System.Drawing.Color.FromArgb(185, 28, 28);
            lblTopBorc.Appearance.Options.UseFont = true;
            lblTopBorc.Appearance.Options.UseForeColor = true;
            lblTopBorc.Dock = System.Windows.Forms.DockStyle.Left;
            lblTopBorc.Name = "lblTopBorc";
            lblTopBorc.Padding = new System.Windows.Forms.Padding(0, 9, 20, 0);
            lblTopBorc.TabIndex = 1;
            // 
            // lblTopAlacak
            // 
            lblTopAlacak.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblTopAlacak.Appearance.ForeColor = System.Drawing.Color.FromArgb(22, 101, 52);
            lblTopAlacak.Appearance.Options.UseFont = true;
            lblTopAlacak.Appearance.Options.UseForeColor = true;
            lblTopAlacak.Dock = System.Windows.Forms.DockStyle.Left;
            lblTopAlacak.Name = "lblTopAlacak";
            lblTopAlacak.Padding = new System.Windows.Forms.Padding(0, 9, 20, 0);
            lblTopAlacak.TabIndex = 2;
            // 
            // lblNetBakiye
            // 
            lblNetBakiye.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblNetBakiye.Appearance.Options.UseFont = true;
            lblNetBakiye.Dock = System.Windows.Forms.DockStyle.Left;
            lblNetBakiye.Name = "lblNetBakiye";
            lblNetBakiye.Padding = new System.Windows.Forms.Padding(0, 8, 10, 0);
            lblNetBakiye.TabIndex = 3;
            // 
            // frmRaporlar
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1360, 760);
            Controls.Add(splitContainerControl1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "frmRaporlar";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Veri Ambarı & Gelişmiş Raporlar";
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlLeftTop).EndInit();
            ((System.Windows.Forms.Control)pnlLeftTop).ResumeLayout(false);
            ((System.Windows.Forms.Control)pnlLeftTop).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)searchTree.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)treeRaporlar).EndInit();
            ((System.ComponentModel.ISupportInitialize)dateBaslangic.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dateBaslangic.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dateBitis.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dateBitis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)searchControl1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControlTop).EndInit();
            ((System.Windows.Forms.Control)panelControlTop).ResumeLayout(false);
            ((System.Windows.Forms.Control)panelControlTop).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gridRaporlar).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvRaporlar).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControlBottom).EndInit();
            ((System.Windows.Forms.Control)panelControlBottom).ResumeLayout(false);
            ((System.Windows.Forms.Control)panelControlBottom).PerformLayout();
            splitContainerControl1.Panel1.ResumeLayout(false);
            splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

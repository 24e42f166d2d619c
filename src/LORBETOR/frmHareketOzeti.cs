/*
 * Designer part of the summary form. It creates one grid filling the form with a single
 * non-editable, read-only view, and hides the group panel and footer. The form starts at 784×461,
 * centred on its parent. The other part fills the data and changes the styling.
 */
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;
using System.Data.SqlClient;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    public partial class frmHareketOzeti : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gcOzet;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOzet;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gcOzet = new DevExpress.XtraGrid.GridControl();
            this.gvOzet = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gcOzet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOzet)).BeginInit();
            this.SuspendLayout();
            // 
            // gcOzet
            // 
            this.gcOzet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcOzet.Location = new System.Drawing.Point(0, 0);
            this.gcOzet.MainView = this.gvOzet;
            this.gcOzet.Name = "gcOzet";
            this.gcOzet.Size = new System.Drawing.Size(784, 461);
            this.gcOzet.TabIndex = 0;
            this.gcOzet.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOzet});
            // 
            // gvOzet
            // 
            this.gvOzet.GridControl = this.gcOzet;
            this.gvOzet.Name = "gvOzet";
            this.gvOzet.OptionsBehavior.Editable = false;
            this.gvOzet.OptionsBehavior.ReadOnly = true;
            this.gvOzet.OptionsView.ShowGroupPanel = false;
            this.gvOzet.OptionsView.ShowFooter = false;
            // 
            // frmHareketOzeti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.gcOzet);
            this.Name = "frmHareketOzeti";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hareket Özeti";
            ((System.ComponentModel.ISupportInitialize)(this.gcOzet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOzet)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

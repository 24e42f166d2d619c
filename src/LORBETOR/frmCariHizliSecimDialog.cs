/*
 * Shows a modal picker that loads active customer accounts, each with a computed balance, into a
 * grid, filters them as the user types and returns the chosen one. The constructor builds the
 * controls, then loads the data; saved grid layout is applied after the columns are configured,
 * and window bounds are restored on Load and saved with the layout on FormClosing. Enter,
 * double-click or the select button all go through SecimYap, which copies the focused row into the
 * read-only properties and closes with DialogResult.OK.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    public class frmCariHizliSecimDialog : XtraForm
    {
        /// <summary>
        /// Stays null if loading fails; Filtrele checks for that before touching the view.
        /// </summary>
        private DataTable? dtCariler;

        /// <summary>
        /// Only SecimYap sets these three values, so callers should read them only after ShowDialog
        /// returns OK.
        /// </summary>
        public int SecilenCariId { get; private set; }
        public string SecilenCariAdi { get; private set; } = "";
        public decimal SecilenCariBakiye { get; private set; }

        public frmCariHizliSecimDialog()
        {
            InitializeComponent();
            // Must follow InitializeComponent because loading writes to gcCariler and gvCariler.
            CarileriYukle();

            this.Load += (s, e) =>
            {
                GridLayoutHelper.RestoreFormBounds(this);
            };
            this.FormClosing += (s, e) =>
            {
                GridLayoutHelper.SaveLayout(gvCariler, this.Name, "gvCariler");
                GridLayoutHelper.SaveFormBounds(this);
            };
        }

        private void CarileriYukle()
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    cn.Open();
                    // A balance adds Tutar for movements whose IslemTipi contains Çıkış, Satış or
                    // Borç and subtracts every other movement. For example, a 100 sale and a 40
                    // payment give 60, and an account with no movements gets 0. A null CariTipi
                    // counts as Müşteri, so such rows are kept.
                    string sql = @"
                    SELECT 
                        c.CariID, 
                        ISNULL(c.CariKodu, '') AS CariKodu, 
                        c.AdSoyad, 
                        ISNULL(c.Telefon, '') AS Telefon, 
                        ISNULL(c.CariTipi, 'Müşteri') AS CariTipi,
                        ISNULL((SELECT SUM(CASE WHEN IslemTipi LIKE '%Çıkış%' OR IslemTipi LIKE '%Satış%' OR IslemTipi LIKE '%Borç%' THEN Tutar ELSE -Tutar END) 
                                FROM CariHareketler WHERE CariID = c.CariID), 0) AS Bakiye
                    FROM Cariler c 
                    WHERE c.AktifMi = 1 AND ISNULL(c.CariTipi, 'Müşteri') <> 'Kasa' AND ISNULL(c.CariTipi, 'Müşteri') NOT LIKE '%Tedarik%' AND c.AdSoyad NOT IN ('.NAKİT SATIŞLAR', 'PERAKENDE SATIŞ')
                    ORDER BY c.AdSoyad";

                    using (SqlDataAdapter da = new SqlDataAdapter(sql, cn))
                    {
                        dtCariler = new DataTable();
                        da.Fill(dtCariler);
                        gcCariler.DataSource = dtCariler;

                        // The grid builds its columns from the DataTable, and the null checks let
                        // a missing column be skipped instead of throwing.
                        if (gvCariler.Columns["CariID"] != null) gvCariler.Columns["CariID"].Visible = false;
                        if (gvCariler.Columns["CariKodu"] != null) gvCariler.Columns["CariKodu"].Width = 90;
                        if (gvCariler.Columns["AdSoyad"] != null) { gvCariler.Columns["AdSoyad"].Caption = "Müşteri / Cari Adı"; gvCariler.Columns["AdSoyad"].Width = 240; }
                        if (gvCariler.Columns["Telefon"] != null) gvCariler.Columns["Telefon"].Width = 110;
                        if (gvCariler.Columns["Bakiye"] != null)
                        {
                            gvCariler.Columns["Bakiye"].Caption = "Güncel Bakiye";
                            gvCariler.Columns["Bakiye"].Width = 110;
                            gvCariler.Columns["Bakiye"].DisplayFormat.FormatType = FormatType.Numeric;
                            gvCariler.Columns["Bakiye"].DisplayFormat.FormatString = "N2";
                        }

                        // Runs after the default captions and widths are set, so a saved user
                        // layout overrides them.
                        GridLayoutHelper.RestoreLayout(gvCariler, this.Name, "gvCariler");
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error is shown and the dialog still opens, with an empty or
                // unbound grid.
                XtraMessageBox.Show("Cariler yüklenirken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Filtrele(string ara)
        {
            if (dtCariler == null) return;
            if (string.IsNullOrWhiteSpace(ara))
            {
                dtCariler.DefaultView.RowFilter = "";
                return;
            }
            // Doubling quotes keeps the RowFilter string literal closed. Each *, %, [ or ] is
            // wrapped in brackets so it matches itself, so "50%" becomes "50[%]".
            string temiz = ara.Replace("'", "''");
            var sb = new System.Text.StringBuilder();
            foreach (char ch in temiz)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']') sb.Append('[').Append(ch).Append(']');
                else sb.Append(ch);
            }
            temiz = sb.ToString();
            // A row is kept if the text appears anywhere in the name, phone or code.
            dtCariler.DefaultView.RowFilter = $"AdSoyad LIKE '%{temiz}%' OR Telefon LIKE '%{temiz}%' OR CariKodu LIKE '%{temiz}%'";
        }

        private void SecimYap()
        {
            // A negative handle means no data row is focused, for example in an empty grid, so
            // nothing happens.
            if (gvCariler.FocusedRowHandle >= 0)
            {
                DataRow? row = gvCariler.GetDataRow(gvCariler.FocusedRowHandle);
                if (row != null)
                {
                    string tip = row["CariTipi"]?.ToString() ?? "";
                    // Supplier accounts are refused case-insensitively, and the dialog stays open
                    // for another choice.
                    if (tip.IndexOf("Tedarik", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        XtraMessageBox.Show("Hızlı Satış terminalinde sadece Müşteri carilerine satış yapılabilir!\nTedarikçi cariler seçilemez.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    SecilenCariId = Convert.ToInt32(row["CariID"]);
                    SecilenCariAdi = row["AdSoyad"]?.ToString() ?? "";
                    // A DBNull balance is returned as 0.
                    SecilenCariBakiye = row["Bakiye"] != DBNull.Value ? Convert.ToDecimal(row["Bakiye"]) : 0m;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        #region UI
        private System.ComponentModel.IContainer? components = null;

        protected override void Dispose(bool disposing)
        {
            // Frees designer components, if any, before the base form cleanup.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private DevExpress.XtraEditors.PanelControl pnlUst;
        private DevExpress.XtraEditors.TextEdit txtArama;
        private DevExpress.XtraEditors.LabelControl lblArama;
        private DevExpress.XtraGrid.GridControl gcCariler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCariler;
        private DevExpress.XtraEditors.PanelControl pnlAlt;
        private DevExpress.XtraEditors.SimpleButton btnSec;
        private DevExpress.XtraEditors.SimpleButton btnVazgec;

        private void InitializeComponent()
        {
            this.Text = "Hızlı Cari / Müşteri Seçimi (Enter: Seç, Esc: Kapat)";
            this.Name = "frmCariHizliSecimDialog";
            this.Size = new System.Drawing.Size(650, 480);
            this.StartPosition = FormStartPosition.CenterParent;
            this.KeyPreview = true;

            // Üst
            pnlUst = new PanelControl() { Dock = DockStyle.Top, Height = 55, Padding = new Padding(10) };
            lblArama = new LabelControl() { Text = "Müşteri Adı, Telefon veya Kod ile Ara:", Location = new Point(12, 8), Font = new Font("Segoe UI", 9F, FontStyle.Bold) };
            txtArama = new TextEdit() { Location = new Point(12, 26), Size = new Size(610, 24), Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right), Font = new Font("Segoe UI", 10F) };
            txtArama.Properties.NullValuePrompt = "Müşteri ara... (Yazdıkça filtreler, Enter veya Çift Tıkla seç)";
            txtArama.EditValueChanged += (s, e) => Filtrele(txtArama.Text);
            txtArama.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Down) { gvCariler.Focus(); if (gvCariler.RowCount > 0) gvCariler.FocusedRowHandle = 0; e.Handled = true; }
                else if (e.KeyCode == Keys.Enter) { SecimYap(); e.Handled = true; }
            };
            pnlUst.Controls.Add(lblArama);
            pnlUst.Controls.Add(txtArama);

            // Grid
            gcCariler = new GridControl() { Dock = DockStyle.Fill };
            gvCariler = new GridView(gcCariler) { Name = "gvCariler" };
            gcCariler.MainView = gvCariler;
            gvCariler.OptionsBehavior.Editable = false;
            gvCariler.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvCariler.OptionsView.ShowGroupPanel = false;
            gvCariler.OptionsView.ShowIndicator = false;
            gvCariler.RowHeight = 28;
            gvCariler.DoubleClick += (s, e) => SecimYap();
            gvCariler.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { SecimYap(); e.Handled = true; } };

            // Alt
            pnlAlt = new PanelControl() { Dock = DockStyle.Bottom, Height = 50, Padding = new Padding(8) };
            btnSec = new SimpleButton()
            {
                Text = "Seç [Enter]",
                Width = 110,
                Height = 34,
                Dock = DockStyle.Right,
                Font = new Font("Segoe UI", 9.5F, FontStyle.Bold)
            };
            btnSec.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            btnSec.ImageOptions.SvgImageSize = new Size(18, 18);
            btnSec.Click += (s, e) => SecimYap();
            
            btnVazgec = new SimpleButton()
            {
                Text = "Vazgeç [Esc]",
                Width = 100,
                Height = 34,
                Dock = DockStyle.Left,
                Font = new Font("Segoe UI", 9F)
            };
            btnVazgec.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };
            pnlAlt.Controls.Add(btnVazgec);
            pnlAlt.Controls.Add(btnSec);

            this.Controls.Add(gcCariler);
            this.Controls.Add(pnlUst);
            this.Controls.Add(pnlAlt);
            this.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) { this.DialogResult = DialogResult.Cancel; this.Close(); } };
        }
        #endregion
    }
}

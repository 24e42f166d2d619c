/*
 * Shows a stock picker: on load it fills a checkbox multi-select grid with active stock rows that
 * are not variant master cards, and restores the saved grid layout and window size. In quick-sale
 * mode it also hides items closed to sale and relabels the form. Enter, a double-click or the
 * select button turn the chosen rows into BarkodEtiketRaporModel items in SecilenUrunler and close
 * with OK. Esc or the close button returns Cancel. Callers should read SecilenUrunler only after
 * an OK result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    public partial class frmStokSecimDialog : XtraForm
    {
        /// <summary>
        /// Set only by the two-argument constructor. When true, the query skips rows with
        /// SatisaKapali set, and the form's captions change on load.
        /// </summary>
        private readonly bool _hizliSatisModu;

        /// <summary>
        /// Filled only by SeciliSatirlariAktar, right before it closes the dialog with OK. Each
        /// successful selection clears the list and builds it again.
        /// </summary>
        public List<BarkodEtiketRaporModel> SecilenUrunler { get; private set; } = new List<BarkodEtiketRaporModel>();

        public frmStokSecimDialog()
        {
            InitializeComponent();

            // Errors while saving the layout are swallowed, so a failed save never stops the form
            // from closing.
            this.FormClosing += (s, e) =>
            {
                try
                {
                    GridLayoutHelper.SaveLayout(gvStoklar, this.Name, "gvStokSecim");
                    GridLayoutHelper.SaveFormBounds(this);
                }
                catch { }
            };
        }

        private readonly string _baslangicArama = "";
        /// <summary>
        /// Chains to the parameterless constructor, so the controls and the closing handler exist
        /// before these fields are set. A null search text becomes empty.
        /// </summary>
        public frmStokSecimDialog(string baslangicArama, bool hizliSatisModu = false) : this()
        {
            _baslangicArama = baslangicArama ?? "";
            _hizliSatisModu = hizliSatisModu;
        }

        private void FrmStokSecimDialog_Load(object sender, EventArgs e)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Only a fixed filter string is appended depending on the mode; no user text
                    // reaches the SQL. ISNULL turns missing variant and descriptive fields into
                    // empty strings, and the results are sorted by name.
                    string sql = @"
                    SELECT 
                        s.StokID,
                        s.Barkod,
                        s.StokKodu,
                        s.StokAdi,
                        s.Kategori,
                        s.Birim,
                        s.SatisFiyati,
                        s.KdvOrani,
                        ISNULL(s.VaryantRenk, '') AS [Renk],
                        ISNULL(s.VaryantBeden, '') AS [Beden],
                        ISNULL(s.VaryantKavala, '') AS [Kavala],
                        ISNULL(s.Marka, '') AS [Marka],
                        ISNULL(s.Model, '') AS [Model],
                        ISNULL(s.Sezon, '') AS [Sezon],
                        ISNULL(s.RafKodu, '') AS [RafKodu]
                    FROM dbo.Stoklar s
                    WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0" + (_hizliSatisModu ? " AND ISNULL(s.SatisaKapali, 0) = 0" : "") + @"
                    ORDER BY s.StokAdi ASC";

                    using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        gcStoklar.DataSource = dt;

                        // The grid builds its columns from the DataTable, so each column is
                        // checked before use. StokID stays in the data for the model but is hidden
                        // from view.
                        if (gvStoklar.Columns["StokID"] != null) gvStoklar.Columns["StokID"].Visible = false;

                        if (gvStoklar.Columns["SatisFiyati"] != null)
                        {
                            gvStoklar.Columns["SatisFiyati"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvStoklar.Columns["SatisFiyati"].DisplayFormat.FormatString = "N2";
                        }
                        if (gvStoklar.Columns["KdvOrani"] != null)
                        {
                            gvStoklar.Columns["KdvOrani"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            // Displays a rate of 18 as "%18".
                            gvStoklar.Columns["KdvOrani"].DisplayFormat.FormatString = "%{0:0}";
                        }

                        // The saved layout is restored only after the data is bound, so it applies
                        // to the columns that now exist.
                        GridLayoutHelper.RestoreFormBounds(this);

                        if (_hizliSatisModu)
                        {
                            this.Text = "Hızlı Satış - Ürün Rehberi (Enter: Sepete Ekle, Esc: Kapat)";
                            lblAdet.Text = "Eklenecek Adet:";
                            btnSec.Text = "Seçilenleri Sepete Ekle [Enter]";
                        }

                        GridLayoutHelper.RestoreLayout(gvStoklar, this.Name, "gvStokSecim");

                        if (!string.IsNullOrWhiteSpace(_baslangicArama))
                        {
                            // SearchControl's client is gcStoklar, so setting its text filters the
                            // loaded rows at once.
                            searchControl.Text = _baslangicArama;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the grid stays empty and the dialog remains open.
                XtraMessageBox.Show("Stoklar yüklenirken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SeciliSatirlariAktar()
        {
            // Ticked checkbox rows are used first. With none ticked, the focused row counts as the
            // selection, so Enter on a highlighted row still works.
            int[] seciliSatirlar = gvStoklar.GetSelectedRows();
            if (seciliSatirlar == null || seciliSatirlar.Length == 0)
            {
                // Negative handles are not data rows, so they are never taken as a selection.
                if (gvStoklar.FocusedRowHandle >= 0)
                {
                    seciliSatirlar = new int[] { gvStoklar.FocusedRowHandle };
                }
            }

            if (seciliSatirlar == null || seciliSatirlar.Length == 0)
            {
                XtraMessageBox.Show("Lütfen en az bir ürün seçin.", "Seçim Yapılmadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SecilenUrunler.Clear();
            // A null value falls back to 1, and anything below 1 is raised to 1. The same count is
            // given to every selected item.
            int adet = Convert.ToInt32(spnVarsayilanAdet.EditValue ?? 1);
            if (adet < 1) adet = 1;

            foreach (int handle in seciliSatirlar)
            {
                if (handle < 0) continue;
                DataRow row = gvStoklar.GetDataRow(handle);
                if (row != null)
                {
                    // A DBNull price or rate counts as 0. Example: a price of 100 with a rate of
                    // 18 gives 100 × 1.18 = 118.00, rounded to two decimals.
                    decimal tutar = row["SatisFiyati"] != DBNull.Value ? Convert.ToDecimal(row["SatisFiyati"]) : 0m;
                    decimal kdvOran = row["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(row["KdvOrani"]) : 0m;
                    decimal kdvDahil = Math.Round(tutar * (1 + (kdvOran / 100.0m)), 2);

                    // Each optional column is checked before it is read, so a missing column gives
                    // an empty string instead of an exception.
                    string renk = row.Table.Columns.Contains("Renk") ? (row["Renk"]?.ToString() ?? "") : "";
                    string beden = row.Table.Columns.Contains("Beden") ? (row["Beden"]?.ToString() ?? "") : "";
                    string kavala = row.Table.Columns.Contains("Kavala") ? (row["Kavala"]?.ToString() ?? "") : "";
                    string marka = row.Table.Columns.Contains("Marka") ? (row["Marka"]?.ToString() ?? "") : "";
                    string model = row.Table.Columns.Contains("Model") ? (row["Model"]?.ToString() ?? "") : "";
                    string sezon = row.Table.Columns.Contains("Sezon") ? (row["Sezon"]?.ToString() ?? "") : "";
                    string raf = row.Table.Columns.Contains("RafKodu") ? (row["RafKodu"]?.ToString() ?? "") : "";

                    // Only non-blank parts are joined. For example, Red, blank and 42 give "Red /
                    // 42", and all blanks give an empty summary.
                    var parcalar = new List<string>();
                    if (!string.IsNullOrWhiteSpace(renk)) parcalar.Add(renk);
                    if (!string.IsNullOrWhiteSpace(beden)) parcalar.Add(beden);
                    if (!string.IsNullOrWhiteSpace(kavala)) parcalar.Add(kavala);
                    string varyantOzet = string.Join(" / ", parcalar);

                    // Carpan is always 1. Tarih holds the current date as dd.MM.yyyy text, and
                    // Birim defaults to "Adet" only when the value is null.
                    SecilenUrunler.Add(new BarkodEtiketRaporModel
                    {
                        StokID = Convert.ToInt32(row["StokID"]),
                        Barkod = row["Barkod"]?.ToString() ?? "",
                        StokKodu = row["StokKodu"]?.ToString() ?? "",
                        StokAdi = row["StokAdi"]?.ToString() ?? "",
                        Renk = renk,
                        Beden = beden,
                        Kavala = kavala,
                        VaryantOzet = varyantOzet,
                        Marka = marka,
                        Model = model,
                        Sezon = sezon,
                        RafKodu = raf,
                        Carpan = 1m,
                        Kategori = row["Kategori"]?.ToString() ?? "",
                        Birim = row["Birim"]?.ToString() ?? "Adet",
                        SatisFiyati = tutar,
                        FiyatMetin = tutar.ToString("N2") + " TL",
                        KdvOrani = kdvOran,
                        KdvDahilFiyat = kdvDahil,
                        KdvDahilFiyatMetin = kdvDahil.ToString("N2") + " TL",
                        Tarih = DateTime.Now.ToString("dd.MM.yyyy"),
                        BasimAdedi = adet
                    });
                }
            }

            try
            {
                // The layout is saved here as well, and any error is ignored so the selection
                // still completes.
                GridLayoutHelper.SaveLayout(gvStoklar, this.Name, "gvStokSecim");
            }
            catch { }

            // The OK result is what tells the caller that SecilenUrunler is valid. Close also
            // raises FormClosing, which saves the layout and bounds.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

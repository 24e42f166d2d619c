/*
 * Lets the user enter or edit a stock transfer slip that moves goods out of a source warehouse and
 * into a target warehouse. The constructor stores optional start values and builds the grid and
 * lookups in InitData. It then either loads a saved slip through FisiYukle or seeds one line
 * through StokEkleById. Lines live in dtKalemler, which is bound to the grid; they arrive by
 * barcode entry, by picking a stock in the grid or by loading a slip, and each change recalculates
 * line totals and the footer through HesaplaOzet. Saving runs FisBittiIslemi, which validates and
 * asks frmFisBitti for an outcome. It then calls FisiKaydetInternal, which in one SQL transaction
 * writes the header, the lines, and an exit plus an entry stock movement for each line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;

namespace LORBETOR._4
{
    public partial class frmDepoTransfer : XtraForm
    {
        /// <summary>
        /// Zero means the slip is new; a positive value is the saved slip being edited.
        /// FisiKaydetInternal updates that slip instead of inserting one. The value is set after
        /// each successful save and after a slip is picked from the list, and YeniFisSifirla sets
        /// it back to zero.
        /// </summary>
        private int _duzenlenenFisId = 0;
        /// <summary>
        /// Start values passed to the constructor, where zero means none. InitData reads the two
        /// warehouse values to preselect the lookups, and the constructor reads the stock and
        /// quantity values to seed a first line.
        /// </summary>
        private int _baslangicStokId = 0;
        private int _baslangicKaynakDepoId = 0;
        private int _baslangicHedefDepoId = 0;
        private decimal _baslangicMiktar = 0m;
        /// <summary>
        /// Replaced by a fresh table in InitData before it is bound to the grid; the grid rows and
        /// the save logic both read from this table.
        /// </summary>
        private DataTable dtKalemler = new DataTable();
        /// <summary>
        /// Cache of active stocks filled once in InitData; RepoStok_EditValueChanged and
        /// StokEkleById resolve stock names and IDs against it rather than querying again.
        /// </summary>
        private DataTable dtStoklar = new DataTable();

        /// <summary>
        /// Fields are assigned before InitializeComponent and InitData because InitData reads the
        /// start warehouse IDs. When both fisId and stokId are positive, the saved slip is loaded
        /// and stokId is ignored.
        /// </summary>
        public frmDepoTransfer(int stokId = 0, int fisId = 0, int kaynakDepoId = 0, int hedefDepoId = 0, decimal baslangicMiktar = 0m)
        {
            _baslangicStokId = stokId;
            _duzenlenenFisId = fisId;
            _baslangicKaynakDepoId = kaynakDepoId;
            _baslangicHedefDepoId = hedefDepoId;
            _baslangicMiktar = baslangicMiktar;

            InitializeComponent();
            // Must run after InitializeComponent, since it configures the controls created there,
            // and before FisiYukle or StokEkleById, which need dtKalemler, dtStoklar and a
            // selected source warehouse.
            InitData();

            if (_duzenlenenFisId > 0)
            {
                FisiYukle(_duzenlenenFisId);
            }
            else if (_baslangicStokId > 0)
            {
                StokEkleById(_baslangicStokId, _baslangicMiktar);
            }
        }

        /// <summary>
        /// Builds the line table, fills both warehouse lookups and picks defaults, and loads the
        /// stock cache. It then creates the in-grid editors, defines the grid columns in display
        /// order, wires the recalculation events and generates a slip number.
        /// </summary>
        private void InitData()
        {
            // Kalemler DataTable
            dtKalemler = new DataTable();
            dtKalemler.Columns.Add("StokID", typeof(int));
            dtKalemler.Columns.Add("Barkod", typeof(string));
            dtKalemler.Columns.Add("StokAdi", typeof(string));
            dtKalemler.Columns.Add("KaynakStok", typeof(decimal));
            dtKalemler.Columns.Add("Miktar", typeof(decimal));
            dtKalemler.Columns.Add("Birim", typeof(string));
            dtKalemler.Columns.Add("BirimFiyat", typeof(decimal));
            dtKalemler.Columns.Add("ToplamTutar", typeof(decimal));

            // The grid is bound before columns are defined; the columns added below map onto these
            // DataTable fields by name.
            gcKalemler.DataSource = dtKalemler;

            // Depoları Yükle
            DataTable dtDepolar = StokDepoServisi.DepoListesiGetir(true);

            // 1. Kaynak Depo
            sluKaynakDepo.Properties.DataSource = dtDepolar;
            sluKaynakDepo.Properties.DisplayMember = "DepoAdi";
            sluKaynakDepo.Properties.ValueMember = "DepoID";
            sluKaynakDepo.Properties.PopulateViewColumns();
            // The ID stays as the value member but is hidden from the popup list so users search
            // by warehouse name.
            if (sluKaynakDepo.Properties.View.Columns["DepoID"] != null) sluKaynakDepo.Properties.View.Columns["DepoID"].Visible = false;
            
            // Each lookup gets its own copy of the warehouse rows, so the source and target
            // editors do not share one DataTable instance.
            DataTable dtDepolarKopya = dtDepolar.Copy();

            // 2. Hedef Depo
            sluHedefDepo.Properties.DataSource = dtDepolarKopya;
            sluHedefDepo.Properties.DisplayMember = "DepoAdi";
            sluHedefDepo.Properties.ValueMember = "DepoID";
            sluHedefDepo.Properties.PopulateViewColumns();
            if (sluHedefDepo.Properties.View.Columns["DepoID"] != null) sluHedefDepo.Properties.View.Columns["DepoID"].Visible = false;

            // Varsayılan Depoları Seç (Başlangıçta kaynak depo varsayılan, hedef depo farklı)
            int varsayilanKaynakDepo = _baslangicKaynakDepoId > 0 ? _baslangicKaynakDepoId : StokDepoServisi.VarsayilanDepoIdGetir();
            // Assigning EditValue raises SluKaynakDepo_EditValueChanged; at this point the grid
            // has no rows, so the stock refresh does nothing.
            sluKaynakDepo.EditValue = varsayilanKaynakDepo;
            
            // Target choice: a positive start target that differs from the source wins. Otherwise
            // the first warehouse whose ID differs from the source is used; with a single
            // warehouse that warehouse is used. Example: warehouses 1, 2 and 3 with source 1 and
            // start target 0 or 1 gives target 2.
            if (_baslangicHedefDepoId > 0 && _baslangicHedefDepoId != varsayilanKaynakDepo)
            {
                sluHedefDepo.EditValue = _baslangicHedefDepoId;
            }
            else if (dtDepolarKopya.Rows.Count > 1)
            {
                foreach (DataRow r in dtDepolarKopya.Rows)
                {
                    int depoId = Convert.ToInt32(r["DepoID"]);
                    if (depoId != varsayilanKaynakDepo)
                    {
                        sluHedefDepo.EditValue = depoId;
                        break;
                    }
                }
            }
            else if (dtDepolarKopya.Rows.Count > 0)
            {
                // Reached only with exactly one warehouse, so target equals source; FisBittiIslemi
                // rejects a save in that state until the user changes a warehouse.
                sluHedefDepo.EditValue = dtDepolarKopya.Rows[0]["DepoID"];
            }

            // Tüm Stokları Yükle
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                // Only active stocks are cached, and variant master cards are excluded; ISNULL
                // makes a NULL flag count as not a master. Rows come sorted by name for the lookup
                // list.
                using (SqlDataAdapter da = new SqlDataAdapter("SELECT StokID, Barkod, StokKodu, StokAdi, Birim, AlisFiyati, SatisFiyati FROM Stoklar WHERE AktifMi = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0 ORDER BY StokAdi ASC", conn))
                {
                    dtStoklar = new DataTable();
                    da.Fill(dtStoklar);
                }
            }

            // Stok Arama Araçları (SearchLookUpEdit)
            repoStok = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
            repoStok.DataSource = dtStoklar;
            repoStok.DisplayMember = "StokAdi";
            // The value member is the stock name, not the ID, so the grid cell stores the name.
            // RepoStok_EditValueChanged maps it back to a row with dtStoklar.Select, taking the
            // first match when names repeat.
            repoStok.ValueMember = "StokAdi";
            repoStok.NullText = "Ürün / Stok Seçiniz...";
            repoStok.EditValueChanged += RepoStok_EditValueChanged;

            // Spin Edits
            repoMiktar = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit { MinValue = 0.01M, MaxValue = 1000000 };
            repoMiktar.DisplayFormat.FormatType = FormatType.Numeric;
            repoMiktar.DisplayFormat.FormatString = "N2";

            repoBirimFiyat = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit { MinValue = 0, MaxValue = 1000000 };
            repoBirimFiyat.DisplayFormat.FormatType = FormatType.Numeric;
            repoBirimFiyat.DisplayFormat.FormatString = "N2";

            repoSil = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit { TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor };
            repoSil.Buttons.Clear();
            DevExpress.XtraEditors.Controls.EditorButton silButonu = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete);
            repoSil.Buttons.Add(silButonu);
            // Acts on the focused row handle; negative handles, such as the new item row or no
            // focus, are ignored. The summary is recalculated right after the delete.
            repoSil.ButtonClick += (s, e) => {
                int index = gvKalemler.FocusedRowHandle;
                if (index >= 0)
                {
                    gvKalemler.DeleteRow(index);
                    HesaplaOzet();
                }
            };

            // Registers the editors with the grid control so the columns below can use them as
            // ColumnEdit.
            gcKalemler.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repoStok, repoMiktar, repoBirimFiyat, repoSil });

            // Grid Ayarları
            gvKalemler.Columns.Clear();

            // The "Sil" field has no matching column in dtKalemler; this column only hosts the
            // delete button.
            GridColumn colSil = gvKalemler.Columns.AddField("Sil");
            colSil.Caption = " ";
            colSil.ColumnEdit = repoSil;
            colSil.VisibleIndex = 0;
            colSil.Width = 35;
            colSil.OptionsColumn.FixedWidth = true;

            GridColumn colBarkod = gvKalemler.Columns.AddField("Barkod");
            colBarkod.Caption = "Barkod";
            colBarkod.VisibleIndex = 1;
            colBarkod.Width = 110;

            GridColumn colStokAdi = gvKalemler.Columns.AddField("StokAdi");
            colStokAdi.Caption = "Ürün / Stok Adı";
            // Uses the search lookup, so choosing a product fires RepoStok_EditValueChanged, which
            // fills the rest of the row.
            colStokAdi.ColumnEdit = repoStok;
            colStokAdi.VisibleIndex = 2;
            colStokAdi.Width = 260;

            GridColumn colKaynakStok = gvKalemler.Columns.AddField("KaynakStok");
            colKaynakStok.Caption = "Kaynak Depodaki Stok";
            colKaynakStok.VisibleIndex = 3;
            colKaynakStok.Width = 130;
            colKaynakStok.DisplayFormat.FormatType = FormatType.Numeric;
            colKaynakStok.DisplayFormat.FormatString = "N2";
            // Read-only; its value comes from StokDepoServisi.StokBakiyeGetir for the selected
            // source warehouse and is refreshed by GuncelleKaynakStoklar.
            colKaynakStok.OptionsColumn.AllowEdit = false;

            GridColumn colMiktar = gvKalemler.Columns.AddField("Miktar");
            colMiktar.Caption = "Transfer Miktarı";
            colMiktar.ColumnEdit = repoMiktar;
            colMiktar.VisibleIndex = 4;
            colMiktar.Width = 110;

            GridColumn colBirim = gvKalemler.Columns.AddField("Birim");
            colBirim.Caption = "Birim";
            colBirim.VisibleIndex = 5;
            colBirim.Width = 70;
            colBirim.OptionsColumn.AllowEdit = false;

            GridColumn colFiyat = gvKalemler.Columns.AddField("BirimFiyat");
            colFiyat.Caption = "Birim Maliyet / Fiyat";
            colFiyat.ColumnEdit = repoBirimFiyat;
            colFiyat.VisibleIndex = 6;
            colFiyat.Width = 120;

            // Read-only; computed as quantity times unit price whenever either of those changes or
            // a product is picked.
            GridColumn colTutar = gvKalemler.Columns.AddField("ToplamTutar");
            colTutar.Caption = "Toplam Tutar";
            colTutar.VisibleIndex = 7;
            colTutar.Width = 120;
            colTutar.DisplayFormat.FormatType = FormatType.Numeric;
            colTutar.DisplayFormat.FormatString = "N2";
            colTutar.OptionsColumn.AllowEdit = false;

            // Hidden but kept in the view, since every line carries the StokID used at save time
            // and for the balance refresh.
            GridColumn colStokID = gvKalemler.Columns.AddField("StokID");
            colStokID.Visible = false;

            // Event'ler
            gvKalemler.CellValueChanged += GvKalemler_CellValueChanged;
            // Adding, deleting or clearing rows refreshes the footer totals.
            gvKalemler.RowCountChanged += (s, e) => HesaplaOzet();

            // Fiş No Üret
            txtFisNo.Text = YeniTransferFisNoUret();
        }

        /// <summary>
        /// Counts the day's transfer slips whose number starts with TRF-yyyyMMdd-, adds one and
        /// pads the result to four digits. For example, two existing slips give the suffix 0003. On
        /// any error it falls back to a number built from the current date and time to the second.
        /// </summary>
        private string YeniTransferFisNoUret()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string date = DateTime.Now.ToString("yyyyMMdd");
                    string sql = $"SELECT COUNT(*) FROM Fisler WHERE FisTuru = 'Depo Transferi' AND FisNo LIKE 'TRF-{date}-%'";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        int count = Convert.ToInt32(cmd.ExecuteScalar()) + 1;
                        return $"TRF-{date}-{count:D4}";
                    }
                }
            }
            catch
            {
                return $"TRF-{DateTime.Now:yyyyMMdd-HHmmss}";
            }
        }

        /// <summary>
        /// Returns the fallback for null, DBNull or any value Convert.ToDecimal cannot handle; for
        /// example "abc" gives 0 and "2,5" is parsed with the current culture.
        /// </summary>
        private decimal SafeDecimal(object val, decimal varsayilan = 0)
        {
            if (val == null || val == DBNull.Value) return varsayilan;
            try { return Convert.ToDecimal(val); } catch { return varsayilan; }
        }

        /// <summary>
        /// Same pattern as SafeDecimal, for integers: null, DBNull or an unconvertible value gives
        /// the fallback instead of throwing.
        /// </summary>
        private int SafeInt(object val, int varsayilan = 0)
        {
            if (val == null || val == DBNull.Value) return varsayilan;
            try { return Convert.ToInt32(val); } catch { return varsayilan; }
        }

        /// <summary>
        /// The sender is the in-place grid editor created from repoStok, and its value is a stock
        /// name. Single quotes are doubled so the name is valid inside a DataTable filter literal.
        /// The price is AlisFiyati, or SatisFiyati when that is zero. An existing positive quantity
        /// is kept, otherwise 1 is used. Example: quantity 5 at price 12.50 gives a total of 62.50.
        /// </summary>
        private void RepoStok_EditValueChanged(object sender, EventArgs e)
        {
            var edit = sender as DevExpress.XtraEditors.SearchLookUpEdit;
            if (edit != null && edit.EditValue != null && edit.EditValue != DBNull.Value)
            {
                string stokAdi = edit.EditValue.ToString();
                DataRow[] rows = dtStoklar.Select($"StokAdi = '{stokAdi.Replace("'", "''")}'");
                if (rows.Length > 0)
                {
                    DataRow stokRow = rows[0];
                    int stokId = SafeInt(stokRow["StokID"]);
                    string barkod = stokRow["Barkod"]?.ToString() ?? "";
                    string birim = stokRow["Birim"]?.ToString() ?? "Adet";
                    decimal fiyat = SafeDecimal(stokRow["AlisFiyati"], 0);
                    if (fiyat == 0 && stokRow.Table.Columns.Contains("SatisFiyati"))
                    {
                        fiyat = SafeDecimal(stokRow["SatisFiyati"], 0);
                    }

                    // Values are written to the focused row, which is the row whose stock cell is
                    // being edited.
                    int focusedRow = gvKalemler.FocusedRowHandle;
                    
                    int kaynakDepoId = SafeInt(sluKaynakDepo.EditValue, 0);
                    // The warehouse balance is fetched only when a source warehouse is selected;
                    // otherwise 0 is shown.
                    decimal kaynakStok = kaynakDepoId > 0 ? StokDepoServisi.StokBakiyeGetir(stokId, kaynakDepoId) : 0m;

                    gvKalemler.SetRowCellValue(focusedRow, "StokID", stokId);
                    gvKalemler.SetRowCellValue(focusedRow, "Barkod", barkod);
                    gvKalemler.SetRowCellValue(focusedRow, "Birim", birim);
                    gvKalemler.SetRowCellValue(focusedRow, "BirimFiyat", fiyat);
                    gvKalemler.SetRowCellValue(focusedRow, "KaynakStok", kaynakStok);
                    
                    object mikObj = gvKalemler.GetRowCellValue(focusedRow, "Miktar");
                    // Missing quantity becomes 1 through the fallback, and a zero or negative
                    // quantity is also forced to 1 on the next line.
                    decimal mevcutMiktar = SafeDecimal(mikObj, 1);
                    if (mevcutMiktar <= 0) mevcutMiktar = 1;
                    gvKalemler.SetRowCellValue(focusedRow, "Miktar", mevcutMiktar);
                    
                    gvKalemler.SetRowCellValue(focusedRow, "ToplamTutar", mevcutMiktar * fiyat);

                    HesaplaOzet();
                }
            }
        }

        private void GvKalemler_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only quantity and price edits trigger the recalculation; writing ToplamTutar raises
            // this event again, but that field is not in the check, so it does not loop. Example:
            // 3 × 4.25 = 12.75.
            if (e.Column.FieldName == "Miktar" || e.Column.FieldName == "BirimFiyat")
            {
                decimal mik = SafeDecimal(gvKalemler.GetRowCellValue(e.RowHandle, "Miktar"));
                decimal fiy = SafeDecimal(gvKalemler.GetRowCellValue(e.RowHandle, "BirimFiyat"));
                gvKalemler.SetRowCellValue(e.RowHandle, "ToplamTutar", mik * fiy);
                HesaplaOzet();
            }
        }

        private void SluKaynakDepo_EditValueChanged(object sender, EventArgs e)
        {
            GuncelleKaynakStoklar();
        }

        private void GuncelleKaynakStoklar()
        {
            // Nothing is refreshed while no positive source warehouse is selected, so the old
            // balances remain on screen.
            int kaynakDepoId = SafeInt(sluKaynakDepo.EditValue);
            if (kaynakDepoId <= 0) return;

            // Makes one balance call per row that has a positive StokID; rows without a stock ID
            // keep their current value.
            for (int i = 0; i < gvKalemler.RowCount; i++)
            {
                object stokIdObj = gvKalemler.GetRowCellValue(i, "StokID");
                if (stokIdObj != null && stokIdObj != DBNull.Value)
                {
                    int stokId = SafeInt(stokIdObj);
                    if (stokId > 0)
                    {
                        decimal stok = StokDepoServisi.StokBakiyeGetir(stokId, kaynakDepoId);
                        gvKalemler.SetRowCellValue(i, "KaynakStok", stok);
                    }
                }
            }
        }

        private void TxtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter with non-empty trimmed text adds a line; the box is then cleared and the
            // key is marked handled. Enter on an empty box is left unhandled.
            if (e.KeyCode == Keys.Enter)
            {
                string barkodVeyaKod = txtBarkod.Text.Trim();
                if (!string.IsNullOrEmpty(barkodVeyaKod))
                {
                    BarkodlaEkle(barkodVeyaKod);
                    txtBarkod.Text = "";
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The code is resolved through StokDepoServisi.BarkodVeyaKodCozumle. The quantity step is
        /// the returned Carpan, or 1 when that is not positive. A barcode for a stock already in
        /// the list increases that line instead of adding a duplicate. Example: a line with
        /// quantity 2 at price 1.50 and Carpan 6 becomes 8 with a total of 12.00.
        /// </summary>
        private void BarkodlaEkle(string barkod)
        {
            StokDepoServisi.BarkodCozumSonucu sonuc = StokDepoServisi.BarkodVeyaKodCozumle(barkod);

            if (sonuc.Bulundu)
            {
                int stokId = sonuc.StokID;
                string stokAdi = sonuc.StokAdi;
                decimal carpan = sonuc.Carpan > 0 ? sonuc.Carpan : 1m;

                for (int i = 0; i < dtKalemler.Rows.Count; i++)
                {
                    DataRow r = dtKalemler.Rows[i];
                    // Fields of rows in the Deleted state cannot be read from a DataRow and would
                    // throw, so they are skipped.
                    if (r.RowState == DataRowState.Deleted) continue;
                    if (r["StokID"] != DBNull.Value && SafeInt(r["StokID"]) == stokId)
                    {
                        decimal yeniMik = SafeDecimal(r["Miktar"]) + carpan;
                        r["Miktar"] = yeniMik;
                        r["ToplamTutar"] = yeniMik * SafeDecimal(r["BirimFiyat"]);
                        // The row is changed directly in the DataTable, so the summary is
                        // refreshed explicitly before returning.
                        HesaplaOzet();
                        return;
                    }
                }

                int kaynakDepoId = SafeInt(sluKaynakDepo.EditValue);
                decimal stokMiktar = kaynakDepoId > 0 ? StokDepoServisi.StokBakiyeGetir(stokId, kaynakDepoId) : 0m;
                // The purchase price is preferred; the unit sales price is used only when the
                // purchase price is not positive.
                decimal fiyat = sonuc.AlisFiyati > 0 ? sonuc.AlisFiyati : sonuc.BirimSatisFiyati;

                DataRow row = dtKalemler.NewRow();
                row["StokID"] = stokId;
                row["Barkod"] = sonuc.OkutulanBarkod;
                row["StokAdi"] = stokAdi;
                row["KaynakStok"] = stokMiktar;
                row["Miktar"] = carpan;
                row["Birim"] = sonuc.AnaBirim;
                row["BirimFiyat"] = fiyat;
                // New rows start with quantity equal to Carpan, and the total is rounded to two
                // decimals.
                row["ToplamTutar"] = Math.Round(carpan * fiyat, 2);
                dtKalemler.Rows.Add(row);
                HesaplaOzet();
            }
            else
            {
                // An unresolved code adds nothing and only shows a warning.
                XtraMessageBox.Show($"'{barkod}' barkodlu / kodlu stok bulunamadı.", "Bulunamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Works only for stocks in the dtStoklar cache, so an inactive or variant-master ID adds
        /// no line and shows no message. The price rule matches RepoStok_EditValueChanged, and a
        /// non-positive start quantity becomes 1.
        /// </summary>
        private void StokEkleById(int stokId, decimal baslangicMiktar = 1)
        {
            DataRow[] rows = dtStoklar.Select($"StokID = {stokId}");
            if (rows.Length > 0)
            {
                DataRow stok = rows[0];
                int kaynakDepoId = SafeInt(sluKaynakDepo.EditValue);
                decimal stokMiktar = kaynakDepoId > 0 ? StokDepoServisi.StokBakiyeGetir(stokId, kaynakDepoId) : 0m;
                decimal fiyat = SafeDecimal(stok["AlisFiyati"], 0);
                if (fiyat == 0 && stok.Table.Columns.Contains("SatisFiyati"))
                {
                    fiyat = SafeDecimal(stok["SatisFiyati"], 0);
                }

                decimal miktar = baslangicMiktar > 0 ? baslangicMiktar : 1m;

                DataRow row = dtKalemler.NewRow();
                row["StokID"] = stokId;
                row["Barkod"] = stok["Barkod"]?.ToString() ?? "";
                row["StokAdi"] = stok["StokAdi"].ToString();
                row["KaynakStok"] = stokMiktar;
                row["Miktar"] = miktar;
                row["Birim"] = stok["Birim"]?.ToString() ?? "Adet";
                row["BirimFiyat"] = fiyat;
                row["ToplamTutar"] = Math.Round(miktar * fiyat, 2);
                dtKalemler.Rows.Add(row);

                HesaplaOzet();
            }
        }

        private void HesaplaOzet()
        {
            // Commits any value still in an open cell editor to the data row so the totals include
            // the user's last keystrokes.
            gvKalemler.CloseEditor();
            gvKalemler.UpdateCurrentRow();

            int toplamKalem = 0;
            decimal toplamMiktar = 0;
            decimal genelToplam = 0;

            // The new item row and rows whose quantity is missing or not positive are skipped.
            // Example: a row of 2 totalling 10 plus a row of 0 gives 1 line, 2.00 quantity and
            // 10.00 total.
            for (int i = 0; i < gvKalemler.RowCount; i++)
            {
                if (gvKalemler.IsNewItemRow(i)) continue;

                decimal mik = SafeDecimal(gvKalemler.GetRowCellValue(i, "Miktar"));
                if (mik <= 0) continue;

                toplamKalem++;
                decimal tt = SafeDecimal(gvKalemler.GetRowCellValue(i, "ToplamTutar"));
                toplamMiktar += mik;
                genelToplam += tt;
            }

            lblOzetKalem.Text = $"Kalem Sayısı: {toplamKalem}";
            lblOzetMiktar.Text = $"Toplam Miktar: {toplamMiktar:N2}";
            lblOzetTutar.Text = $"Genel Toplam: {genelToplam:N2} TL";
        }

        private void TxtFisNo_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Opens the slip list restricted to the "Depo Transferi" type; only an OK result with
            // a positive ID loads a slip, which replaces the form's contents.
            using (frmFislerListesi f = new frmFislerListesi("Depo Transferi"))
            {
                if (f.ShowDialog(this) == DialogResult.OK && f.SecilenFisID > 0)
                {
                    _duzenlenenFisId = f.SecilenFisID;
                    FisiYukle(_duzenlenenFisId);
                }
            }
        }

        /// <summary>
        /// The header comes from Fisler, where DepoID holds the source warehouse as saved by
        /// FisiKaydetInternal. The target is read from the first GİRİŞ movement of the slip. Lines
        /// come from FisKalemleri. If the slip row is missing, the header fields stay unchanged but
        /// the lines are still reloaded. Any error shows a message and leaves whatever was already
        /// loaded.
        /// </summary>
        private void FisiYukle(int fisId)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string sqlInfo = "SELECT FisNo, Tarih, DepoID, Aciklama FROM Fisler WHERE FisID = @fid";
                    using (SqlCommand cmd = new SqlCommand(sqlInfo, conn))
                    {
                        cmd.Parameters.AddWithValue("@fid", fisId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                txtFisNo.Text = dr["FisNo"]?.ToString() ?? "";
                                if (dr["Tarih"] != DBNull.Value) deTarih.DateTime = Convert.ToDateTime(dr["Tarih"]);
                                // Setting the source here also fires the balance refresh for the
                                // rows still shown; the new lines get their balances from the call
                                // after loading.
                                if (dr["DepoID"] != DBNull.Value) sluKaynakDepo.EditValue = Convert.ToInt32(dr["DepoID"]);
                                txtAciklama.Text = dr["Aciklama"]?.ToString() ?? "";
                            }
                        }
                    }

                    // Hedef depoyu giriş satırından bul
                    string sqlHedef = "SELECT TOP 1 DepoID FROM StokHareketleri WHERE FisID = @fid AND HareketYonu = N'GİRİŞ' AND HareketTuru = 'Depo Transferi'";
                    using (SqlCommand cmd = new SqlCommand(sqlHedef, conn))
                    {
                        cmd.Parameters.AddWithValue("@fid", fisId);
                        var result = cmd.ExecuteScalar();
                        if (result != null && result != DBNull.Value)
                        {
                            sluHedefDepo.EditValue = Convert.ToInt32(result);
                        }
                    }

                    // The old lines are cleared before the reload, and the row count change
                    // updates the footer.
                    dtKalemler.Clear();
                    string sqlKalemler = "SELECT StokID, Barkod, UrunAdi, Miktar, BirimFiyat, ToplamTutar FROM FisKalemleri WHERE FisID = @fid";
                    using (SqlCommand cmd = new SqlCommand(sqlKalemler, conn))
                    {
                        cmd.Parameters.AddWithValue("@fid", fisId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                DataRow row = dtKalemler.NewRow();
                                int stokId = dr["StokID"] != DBNull.Value ? Convert.ToInt32(dr["StokID"]) : 0;
                                
                                row["StokID"] = stokId;
                                row["Barkod"] = dr["Barkod"]?.ToString() ?? "";
                                row["StokAdi"] = dr["UrunAdi"]?.ToString() ?? "";
                                row["Miktar"] = dr["Miktar"] != DBNull.Value ? Convert.ToDecimal(dr["Miktar"]) : 1m;
                                // The unit is not stored with the line, so loaded lines show
                                // "Adet", and KaynakStok starts at 0 until GuncelleKaynakStoklar
                                // runs.
                                row["Birim"] = "Adet";
                                row["BirimFiyat"] = dr["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(dr["BirimFiyat"]) : 0m;
                                row["ToplamTutar"] = dr["ToplamTutar"] != DBNull.Value ? Convert.ToDecimal(dr["ToplamTutar"]) : 0m;
                                row["KaynakStok"] = 0m;
                                
                                dtKalemler.Rows.Add(row);
                            }
                        }
                    }

                    this.Text = "Depo Transfer Fişi Düzenle - " + txtFisNo.Text;
                    // Balances are fetched for the loaded lines against the now-selected source
                    // warehouse before the totals are recalculated.
                    GuncelleKaynakStoklar();
                    HesaplaOzet();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Transfer fişi yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Forwards to FisBittiIslemi; true skips the outcome dialog and saves with preview.
        /// </summary>
        private void Kaydet(bool yazdir = false)
        {
            FisBittiIslemi(yazdir);
        }

        /// <summary>
        /// Checks run in order: a source is selected, a target is selected, the two differ, the
        /// open edit is committed and at least one valid line exists. Each failure shows a warning
        /// and returns without saving. With direktYazdir the outcome dialog is skipped and
        /// save-and-preview is used.
        /// </summary>
        private void FisBittiIslemi(bool direktYazdir = false)
        {
            if (sluKaynakDepo.EditValue == null || SafeInt(sluKaynakDepo.EditValue) <= 0)
            {
                XtraMessageBox.Show("Lütfen çıkış yapılacak Kaynak Depoyu seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sluKaynakDepo.Focus();
                return;
            }
            if (sluHedefDepo.EditValue == null || SafeInt(sluHedefDepo.EditValue) <= 0)
            {
                XtraMessageBox.Show("Lütfen giriş yapılacak Hedef Depoyu seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sluHedefDepo.Focus();
                return;
            }

            int kaynakDepoId = SafeInt(sluKaynakDepo.EditValue);
            int hedefDepoId = SafeInt(sluHedefDepo.EditValue);

            if (kaynakDepoId == hedefDepoId)
            {
                XtraMessageBox.Show("Kaynak Depo ile Hedef Depo aynı olamaz! Lütfen farklı depolar seçiniz.", "Geçersiz Transfer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sluHedefDepo.Focus();
                return;
            }

            gvKalemler.CloseEditor();
            gvKalemler.UpdateCurrentRow();

            // A valid line needs a quantity above zero and a non-empty name; a null quantity fails
            // the comparison. Lines without a StokID still pass and get an ID during the save.
            DataRow[] gecerliSatirlar = dtKalemler.Select("Miktar > 0 AND StokAdi IS NOT NULL AND StokAdi <> ''");
            if (gecerliSatirlar.Length == 0)
            {
                XtraMessageBox.Show("Transfer edilecek en az bir ürün ve miktar girmelisiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Totals are summed only over the valid lines, so they can differ from the footer when
            // the grid holds rows without a name.
            decimal toplamMiktar = 0, genelToplam = 0;
            foreach (DataRow r in gecerliSatirlar)
            {
                toplamMiktar += SafeDecimal(r["Miktar"]);
                genelToplam += SafeDecimal(r["ToplamTutar"]);
            }

            FisBittiSonuc sonuc = FisBittiSonuc.Kaydet;

            if (!direktYazdir)
            {
                using (frmFisBitti fisBitti = new frmFisBitti(toplamMiktar, genelToplam, 0, 0, genelToplam, "Depo Transferi", false))
                {
                    // Closing the outcome dialog with anything but OK abandons the save; nothing
                    // is written.
                    if (fisBitti.ShowDialog(this) != DialogResult.OK)
                        return;
                    sonuc = fisBitti.Sonuc;
                }
            }
            else
            {
                sonuc = FisBittiSonuc.KaydetVeOnizle;
            }

            int kaydedilenFisId = FisiKaydetInternal(gecerliSatirlar, kaynakDepoId, hedefDepoId, genelToplam);
            // A failed save has already shown its error in FisiKaydetInternal, and the form stays
            // open with its data.
            if (kaydedilenFisId <= 0) return;

            // Storing the ID makes a later save from this form update the same slip instead of
            // inserting a new one.
            _duzenlenenFisId = kaydedilenFisId;

            if (sonuc == FisBittiSonuc.KaydetVeOnizle || sonuc == FisBittiSonuc.KaydetOnizleVeYeniFis)
            {
                TransferOnizlemeAc(kaydedilenFisId);
            }

            // With this choice the form stays open and is reset for a new slip.
            if (sonuc == FisBittiSonuc.KaydetOnizleVeYeniFis)
            {
                YeniFisSifirla();
                return;
            }

            // Only the plain save outcome shows a confirmation; after that, every outcome other
            // than starting a new slip closes the form with OK.
            if (sonuc == FisBittiSonuc.Kaydet)
            {
                XtraMessageBox.Show("Depo transfer fişi başarıyla kaydedildi.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The slip number falls back to a generated one when blank. The description defaults to
        /// "source -&gt; target Transferi", and a document number is appended when given. Example:
        /// an empty description with a document number of A12 gives "Merkez -&gt; Şube Transferi
        /// (Belge No: A12)". Returns the slip ID, or -1 after showing the error.
        /// </summary>
        private int FisiKaydetInternal(DataRow[] gecerliSatirlar, int kaynakDepoId, int hedefDepoId, decimal genelToplam)
        {
            string fisNo = txtFisNo.Text.Trim();
            if (string.IsNullOrEmpty(fisNo)) fisNo = YeniTransferFisNoUret();
            DateTime tarih = deTarih.DateTime;
            string kaynakAdi = sluKaynakDepo.Text;
            string hedefAdi = sluHedefDepo.Text;
            string aciklama = txtAciklama.Text.Trim();
            if (string.IsNullOrEmpty(aciklama)) aciklama = $"{kaynakAdi} -> {hedefAdi} Transferi";
            if (!string.IsNullOrEmpty(txtBelgeNo.Text.Trim()))
            {
                aciklama += " (Belge No: " + txtBelgeNo.Text.Trim() + ")";
            }

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // All writes share one transaction; an exception before Commit leaves the
                    // using block, and the uncommitted transaction is rolled back when disposed.
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {
                        int fisId = _duzenlenenFisId;

                        // Editing replaces the slip completely: old stock movements and old lines
                        // are deleted, the header is updated, and all current lines and movements
                        // are written again below.
                        if (fisId > 0)
                        {
                            // Eski hareketleri sil
                            StokDepoServisi.FisStokHareketleriniSil(fisId, conn, trans);

                            // Başlık Güncelle
                            string sqlUpd = @"
                        UPDATE Fisler 
                        SET FisTuru = 'Depo Transferi', 
                            FisNo = @no, 
                            Tarih = @tar, 
                            DepoID = @did, 
                            Aciklama = @ack, 
                            AraToplam = @top, 
                            GenelToplam = @top 
                        WHERE FisID = @fid";
                            using (SqlCommand cmd = new SqlCommand(sqlUpd, conn, trans))
                            {
                                cmd.Parameters.AddWithValue("@no", fisNo);
                                cmd.Parameters.AddWithValue("@tar", tarih);
                                cmd.Parameters.AddWithValue("@did", kaynakDepoId);
                                cmd.Parameters.AddWithValue("@ack", aciklama);
                                cmd.Parameters.AddWithValue("@top", genelToplam);
                                cmd.Parameters.AddWithValue("@fid", fisId);
                                cmd.ExecuteNonQuery();

                                // Eski kalemleri temizle
                                using (SqlCommand cmdDel = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @fid", conn, trans))
                                {
                                    cmdDel.Parameters.AddWithValue("@fid", fisId);
                                    cmdDel.ExecuteNonQuery();
                                }
                            }
                        }
                        else
                        {
                            // Yeni Fiş Başlığı oluştur
                            string sqlIns = @"
                        INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, GenelToplam)
                        OUTPUT INSERTED.FisID
                        VALUES ('Depo Transferi', @no, @tar, NULL, @did, @ack, @top, 0, @top)";
                            using (SqlCommand cmd = new SqlCommand(sqlIns, conn, trans))
                            {
                                cmd.Parameters.AddWithValue("@no", fisNo);
                                cmd.Parameters.AddWithValue("@tar", tarih);
                                cmd.Parameters.AddWithValue("@did", kaynakDepoId);
                                cmd.Parameters.AddWithValue("@ack", aciklama);
                                cmd.Parameters.AddWithValue("@top", genelToplam);
                                // OUTPUT INSERTED.FisID returns the new slip ID, which the lines
                                // and movements below reference.
                                fisId = Convert.ToInt32(cmd.ExecuteScalar());
                            }
                        }

                        // Kalemleri ve Hareketleri Kaydet
                        foreach (DataRow r in gecerliSatirlar)
                        {
                            string stokAdi = r["StokAdi"].ToString();
                            decimal miktar = SafeDecimal(r["Miktar"]);
                            decimal birimFiyat = SafeDecimal(r["BirimFiyat"]);
                            decimal toplamTutar = SafeDecimal(r["ToplamTutar"]);
                            string barkod = r["Barkod"]?.ToString() ?? "";
                            int productId = 0;

                            // Stok ID Bul veya Oluştur
                            if (r["StokID"] != DBNull.Value && SafeInt(r["StokID"]) > 0)
                            {
                                productId = SafeInt(r["StokID"]);
                            }
                            else
                            {
                                // The price, zero and barcode are passed along; what the service
                                // does with them is decided inside StokDepoServisi.
                                productId = StokDepoServisi.StokIdBulVeyaOlustur(stokAdi, birimFiyat, 0, barkod, conn, trans);
                            }

                            // Kalem Ekle
                            int detayId = 0;
                            // Lines are stored with zero discount and VAT, net equal to total, and
                            // the source warehouse as DepoID.
                            string sqlKln = @"
                        INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar, DepoID, StokID)
                        OUTPUT INSERTED.KalemID
                        VALUES (@fid, @bar, @u, @mik, @bf, 0, 0, @tt, 0, @tt, @did, @sid)";
                            using (SqlCommand cmd = new SqlCommand(sqlKln, conn, trans))
                            {
                                cmd.Parameters.AddWithValue("@fid", fisId);
                                cmd.Parameters.AddWithValue("@bar", barkod);
                                cmd.Parameters.AddWithValue("@u", stokAdi);
                                cmd.Parameters.AddWithValue("@mik", miktar);
                                cmd.Parameters.AddWithValue("@bf", birimFiyat);
                                cmd.Parameters.AddWithValue("@tt", toplamTutar);
                                cmd.Parameters.AddWithValue("@did", kaynakDepoId);
                                cmd.Parameters.AddWithValue("@sid", productId);
                                // The returned KalemID links the line to the two movements written
                                // next: an ÇIKIŞ from the source warehouse and a GİRİŞ into the
                                // target warehouse, each with the same quantity, price, total and
                                // slip date.
                                detayId = Convert.ToInt32(cmd.ExecuteScalar());
                            }

                            // Kaynak Depodan Çıkış Hareketi
                            StokDepoServisi.StokHareketiKaydet(
                                productId, kaynakDepoId, "ÇIKIŞ", "Depo Transferi",
                                miktar, birimFiyat, toplamTutar, 0,
                                fisId, detayId, null,
                                $"{kaynakAdi} -> {hedefAdi} Transfer Çıkışı ({fisNo})",
                                KullaniciSession.ID, conn, trans, null, tarih);

                            // Hedef Depoya Giriş Hareketi
                            StokDepoServisi.StokHareketiKaydet(
                                productId, hedefDepoId, "GİRİŞ", "Depo Transferi",
                                miktar, birimFiyat, toplamTutar, 0,
                                fisId, detayId, null,
                                $"{kaynakAdi} -> {hedefAdi} Transfer Girişi ({fisNo})",
                                KullaniciSession.ID, conn, trans, null, tarih);
                        }

                        // The commit happens only after every line and both of its movements are
                        // written, so a failure part-way stores nothing.
                        trans.Commit();

                        // The log entry is written after the commit, so a failed save produces no
                        // log entry.
                        Logger.Kaydet("Depo Transferi", "Transfer Fişi", $"{kaynakAdi} -> {hedefAdi} transferi kaydedildi. Fiş No: {fisNo}, Toplam: {genelToplam:N2} TL");
                        return fisId;
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Transfer kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// Lets the user pick a "Depo Transferi" print template; printing runs only on OK with a
        /// non-empty template name. Errors are only shown, and the slip stays saved.
        /// </summary>
        private void TransferOnizlemeAc(int fisId)
        {
            try
            {
                using (frmFisTasarimlari f = new frmFisTasarimlari(true, "Depo Transferi"))
                {
                    if (f.ShowDialog(this) == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(f.SecilenSablon))
                        {
                            RaporYardimcisi.FisYazdir(fisId, f.SecilenSablon, this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Önizleme açılırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears the lines and slip-specific fields for a fresh slip while keeping both warehouse
        /// selections. Setting the ID to zero makes the next save insert a new slip, and focus
        /// moves to the barcode box for scanning.
        /// </summary>
        private void YeniFisSifirla()
        {
            _duzenlenenFisId = 0;
            _baslangicStokId = 0;
            _baslangicMiktar = 0;
            dtKalemler.Clear();
            txtFisNo.Text = YeniTransferFisNoUret();
            deTarih.DateTime = DateTime.Now;
            txtBelgeNo.Text = "";
            txtAciklama.Text = "";
            txtBarkod.Text = "";
            HesaplaOzet();
            txtBarkod.Focus();
        }

        private void FrmDepoTransfer_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees these keys before the
            // focused control: F2 runs the same save flow as the button and Escape closes the
            // form.
            if (e.KeyCode == Keys.F2)
            {
                FisBittiIslemi();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }
    }
}

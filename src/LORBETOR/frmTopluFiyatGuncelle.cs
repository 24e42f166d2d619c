/*
 * A bulk price-update dialog: it loads active stock cards into a DataTable, shows them in an
 * editable preview grid, and recomputes each row's new purchase price, sale price and VAT from the
 * controls at the top. Control events call HesaplaVeOnizle, which always starts again from the
 * stored old prices, while the filter and selection decide which rows count. FiyatlariKaydet
 * writes every selected, visible row in one transaction. All methods share _dtStoklar and the
 * _isCalculating guard, which stops programmatic grid writes from re-entering the handlers. After
 * a DialogResult of OK, the caller reads EtiketBasimiIstendi and GuncellenenStokIdler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.Utils.Svg;

namespace LORBETOR._4
{
    public class frmTopluFiyatGuncelle : XtraForm
    {
        /// <summary>
        /// Re-entrancy guard. It is set while HesaplaVeOnizle, GorunenSatirlariSec and the
        /// manual-edit handler write cells, so GvOnizleme_CellValueChanged ignores those writes and
        /// a nested HesaplaVeOnizle call returns at once.
        /// </summary>
        private bool _isCalculating = false;

        // Designer Variables
        private System.ComponentModel.IContainer components = null;
        private PanelControl pnlUst;
        private ComboBoxEdit cboKategori;
        private TextEdit txtArama;
        private ComboBoxEdit cboHedefFiyat;
        private ComboBoxEdit cboIslemTuru;
        private SpinEdit spinDeger;
        private ComboBoxEdit cboYuvarlama;
        private CheckEdit chkKdvGuncelle;
        private ComboBoxEdit cboYeniKdv;
        private SimpleButton btnTumunuSec;
        private SimpleButton btnSecimiKaldir;
        private SimpleButton btnSifirla;

        private GridControl gcOnizleme;
        private GridView gvOnizleme;
        /// <summary>
        /// Stays null until StoklariYukle fills it, and the methods that use it return early while
        /// it is null. Each reload replaces it with a new table, so manual edits and selections are
        /// lost.
        /// </summary>
        private DataTable _dtStoklar;

        // Alt Panel
        private PanelControl pnlAlt;
        private LabelControl lblOzetBilgi;
        private SimpleButton btnUygula;
        private SimpleButton btnUygulaVeEtiketBas;
        private SimpleButton btnKapat;

        /// <summary>
        /// Set only after the transaction commits, just before the form closes with OK.
        /// </summary>
        public bool EtiketBasimiIstendi { get; private set; } = false;
        private string _baslangicKategori = "";
        /// <summary>
        /// Cleared at the start of each save attempt and extended with one id per executed UPDATE.
        /// </summary>
        public List<int> GuncellenenStokIdler { get; private set; } = new List<int>();

        public frmTopluFiyatGuncelle(string baslangicKategori = "")
        {
            // Null becomes empty, so the category preselect in KategorileriYukle falls through to
            // the first item.
            _baslangicKategori = baslangicKategori ?? "";
            InitializeComponent();
        }

        private void frmTopluFiyatGuncelle_Load(object sender, EventArgs e)
        {
            // Categories load first. Setting the combo's index fires FiltreyiUygula, which returns
            // because _dtStoklar is still null. StoklariYukle then applies the filter once the
            // grid is bound.
            KategorileriYukle();
            StoklariYukle();
            // Focus goes to the value box so the user can type a rate or amount straight away.
            spinDeger.Focus();
            spinDeger.SelectAll();
        }

        private void KategorileriYukle()
        {
            try
            {
                cboKategori.Properties.Items.Clear();
                // This sentinel is matched literally in FiltreyiUygula and means "no category
                // filter"; it is always item 0.
                cboKategori.Properties.Items.Add("TÜM KATEGORİLER");

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Only active cards (a null AktifMi counts as active) with a non-blank
                    // category are listed, each distinct value once.
                    using (SqlCommand cmd = new SqlCommand("SELECT DISTINCT Kategori FROM dbo.Stoklar WHERE ISNULL(AktifMi, 1) = 1 AND Kategori IS NOT NULL AND LTRIM(RTRIM(Kategori)) <> '' ORDER BY Kategori", conn))
                    {
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                cboKategori.Properties.Items.Add(dr["Kategori"].ToString());
                            }
                            // The preselect is applied only when the passed category matches an
                            // item exactly; otherwise the sentinel is chosen.
                            if (!string.IsNullOrWhiteSpace(_baslangicKategori) && cboKategori.Properties.Items.Contains(_baslangicKategori))
                            {
                                cboKategori.SelectedItem = _baslangicKategori;
                            }
                            else
                            {
                                cboKategori.SelectedIndex = 0;
                            }
                        }
                    }
                }
            }
            catch
            {
                // A load error is swallowed, and whatever items were already added stay. The
                // sentinel is selected if it exists.
                if (cboKategori.Properties.Items.Count > 0)
                {
                    cboKategori.SelectedIndex = 0;
                }
            }
        }

        private void StoklariYukle()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Each price is read twice: the Eski* columns are the fixed baseline and the
                    // Yeni* columns are the working copy the calculation overwrites. Sec starts
                    // true, so every row begins selected. A null VAT reads as 20, and variant
                    // master cards and inactive cards are left out.
                    string sql = @"
                    SELECT 
                        CAST(1 AS bit) AS Sec,
                        StokID,
                        StokKodu,
                        Barkod,
                        StokAdi,
                        ISNULL(Kategori, '') AS Kategori,
                        ISNULL(Birim, 'Adet') AS Birim,
                        ISNULL(AlisFiyati, 0) AS EskiAlis,
                        ISNULL(AlisFiyati, 0) AS YeniAlis,
                        ISNULL(SatisFiyati, 0) AS EskiSatis,
                        ISNULL(SatisFiyati, 0) AS YeniSatis,
                        CAST(0 AS decimal(18,2)) AS SatisFarki,
                        ISNULL(KdvOrani, 20) AS EskiKdv,
                        ISNULL(KdvOrani, 20) AS YeniKdv
                    FROM dbo.Stoklar
                    WHERE ISNULL(AktifMi, 1) = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0
                    ORDER BY StokAdi ASC";

                    using (SqlDataAdapter adap = new SqlDataAdapter(sql, conn))
                    {
                        _dtStoklar = new DataTable();
                        adap.Fill(_dtStoklar);
                        gcOnizleme.DataSource = _dtStoklar;

                        // Columns must exist before the filter string is applied. HesaplaVeOnizle
                        // then fills the Yeni* columns from the current control values.
                        GridSutunlariniAyarla();
                        FiltreyiUygula();
                        HesaplaVeOnizle();
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Stok listesi yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GridSutunlariniAyarla()
        {
            // Clearing prevents duplicate columns, because this method runs on every reload.
            gvOnizleme.Columns.Clear();

            GridColumn colSec = gvOnizleme.Columns.AddVisible("Sec", "Seç");
            colSec.Width = 50;
            colSec.OptionsColumn.FixedWidth = true;
            RepositoryItemCheckEdit chk = new RepositoryItemCheckEdit();
            // The checkbox value is posted to the row right away, so the summary counts the new
            // state without waiting for the cell to lose focus.
            chk.EditValueChanged += (s, e) => {
                gvOnizleme.PostEditor();
                OzetBilgiyiGuncelle();
            };
            gcOnizleme.RepositoryItems.Add(chk);
            colSec.ColumnEdit = chk;

            GridColumn colKod = gvOnizleme.Columns.AddVisible("StokKodu", "Stok Kodu");
            colKod.Width = 100;
            colKod.OptionsColumn.AllowEdit = false;

            GridColumn colBarkod = gvOnizleme.Columns.AddVisible("Barkod", "Barkod");
            colBarkod.Width = 120;
            colBarkod.OptionsColumn.AllowEdit = false;

            GridColumn colAd = gvOnizleme.Columns.AddVisible("StokAdi", "Stok / Ürün Adı");
            colAd.Width = 250;
            colAd.OptionsColumn.AllowEdit = false;
            // The footer count follows the rows left visible by the active filter.
            colAd.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
            colAd.SummaryItem.DisplayFormat = "Toplam: {0} Ürün";

            GridColumn colKat = gvOnizleme.Columns.AddVisible("Kategori", "Kategori");
            colKat.Width = 120;
            colKat.OptionsColumn.AllowEdit = false;

            GridColumn colEskiAlis = gvOnizleme.Columns.AddVisible("EskiAlis", "Mevcut Alış");
            colEskiAlis.Width = 100;
            colEskiAlis.OptionsColumn.AllowEdit = false;
            colEskiAlis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colEskiAlis.DisplayFormat.FormatString = "N2";

            // Editing this cell does not recompute anything. The row is still counted as changed
            // in the summary when it differs from EskiAlis, but the next HesaplaVeOnizle run
            // overwrites it.
            GridColumn colYeniAlis = gvOnizleme.Columns.AddVisible("YeniAlis", "Yeni Alış (Düzenlenebilir)");
            colYeniAlis.Width = 125;
            colYeniAlis.OptionsColumn.AllowEdit = true;
            colYeniAlis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colYeniAlis.DisplayFormat.FormatString = "N2";

            GridColumn colEskiSatis = gvOnizleme.Columns.AddVisible("EskiSatis", "Mevcut Satış");
            colEskiSatis.Width = 105;
            colEskiSatis.OptionsColumn.AllowEdit = false;
            colEskiSatis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colEskiSatis.DisplayFormat.FormatString = "N2";

            GridColumn colYeniSatis = gvOnizleme.Columns.AddVisible("YeniSatis", "Yeni Satış (Düzenlenebilir)");
            colYeniSatis.Width = 130;
            colYeniSatis.OptionsColumn.AllowEdit = true;
            colYeniSatis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colYeniSatis.DisplayFormat.FormatString = "N2";

            GridColumn colFark = gvOnizleme.Columns.AddVisible("SatisFarki", "Satış Farkı (TL)");
            colFark.Width = 105;
            colFark.OptionsColumn.AllowEdit = false;
            colFark.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // The sign is shown explicitly: 2.5 shows as "+2.50", -1 as "-1.00" and 0 as "0.00".
            colFark.DisplayFormat.FormatString = "+#,##0.00;-#,##0.00;0.00";

            // Editable, with no list editor attached. HesaplaVeOnizle overwrites any value typed
            // here with the old or chosen VAT.
            GridColumn colYeniKdv = gvOnizleme.Columns.AddVisible("YeniKdv", "KDV %");
            colYeniKdv.Width = 65;
            colYeniKdv.OptionsColumn.AllowEdit = true;
        }

        private void FiltreyiUygula()
        {
            if (_dtStoklar == null) return;

            List<string> filtreler = new List<string>();

            // A null selection is treated as the sentinel, so no category filter is added.
            string kategoriSecimi = cboKategori.SelectedItem?.ToString() ?? "TÜM KATEGORİLER";
            if (!string.IsNullOrWhiteSpace(kategoriSecimi) && kategoriSecimi != "TÜM KATEGORİLER")
            {
                // Doubling apostrophes keeps a value that contains one from breaking the quoted
                // criteria literal.
                string kEsc = kategoriSecimi.Replace("'", "''");
                filtreler.Add($"[Kategori] = '{kEsc}'");
            }

            string araMetni = txtArama.Text?.Trim() ?? "";
            if (!string.IsNullOrWhiteSpace(araMetni))
            {
                string esc = araMetni.Replace("'", "''");
                // The text may match the name, the barcode or the stock code. This group is joined
                // to the category filter with AND.
                filtreler.Add($"(Contains([StokAdi], '{esc}') OR Contains([Barkod], '{esc}') OR Contains([StokKodu], '{esc}'))");
            }

            // An empty list gives an empty string, which clears the filter. The summary is
            // refreshed because it only counts visible rows.
            gvOnizleme.ActiveFilterString = string.Join(" AND ", filtreler);
            OzetBilgiyiGuncelle();
        }

        /// <summary>
        /// Sets the checkbox only on rows that pass the current filter; hidden rows keep their Sec
        /// value. The guard suppresses the per-cell summary refresh, and one refresh runs at the
        /// end instead.
        /// </summary>
        private void GorunenSatirlariSec(bool secili)
        {
            if (_dtStoklar == null) return;
            _isCalculating = true;
            try
            {
                for (int i = 0; i < gvOnizleme.DataRowCount; i++)
                {
                    int rowHandle = gvOnizleme.GetVisibleRowHandle(i);
                    if (rowHandle >= 0)
                    {
                        gvOnizleme.SetRowCellValue(rowHandle, "Sec", secili);
                    }
                }
            }
            finally
            {
                _isCalculating = false;
            }
            OzetBilgiyiGuncelle();
        }

        // =========================================================================
        // SIHİRBAZ HESAPLAMA ENGİNE
        // =========================================================================
        private void HesaplaVeOnizle()
        {
            // The flag check also blocks recursion when RefreshData or a cell write raises events
            // during the loop.
            if (_dtStoklar == null || _isCalculating) return;

            _isCalculating = true;
            try
            {
                int hedefFiyatIdx = cboHedefFiyat.SelectedIndex;
                int islemTuruIdx = cboIslemTuru.SelectedIndex;
                // A cleared spin box gives a null EditValue, which is treated as 0.
                decimal degerInput = Convert.ToDecimal(spinDeger.EditValue ?? 0m);
                int yuvarlamaIdx = cboYuvarlama.SelectedIndex;
                bool kdvGuncellensin = chkKdvGuncelle.Checked;

                int yeniKdvDegeri = 20;
                // Falls back to 20 when nothing is selected or the item is not numeric.
                if (int.TryParse(cboYeniKdv.SelectedItem?.ToString() ?? "20", out int selKdv))
                {
                    yeniKdvDegeri = selKdv;
                }

                // Every row is recomputed, hidden and unselected rows included, and always from
                // the Eski* values. Changing the rate from 10 to 15 therefore gives old × 1.15,
                // not a compounded rise, and manual grid edits are discarded.
                foreach (DataRow row in _dtStoklar.Rows)
                {
                    decimal eskiAlis = Convert.ToDecimal(row["EskiAlis"]);
                    decimal eskiSatis = Convert.ToDecimal(row["EskiSatis"]);
                    int eskiKdv = Convert.ToInt32(row["EskiKdv"]);

                    decimal hesaplanmisAlis = eskiAlis;
                    decimal hesaplanmisSatis = eskiSatis;

                    if (hedefFiyatIdx == 0) // Sadece Satış Fiyatı
                    {
                        hesaplanmisSatis = UygulaFiyatFormulu(eskiSatis, islemTuruIdx, degerInput, yuvarlamaIdx);
                    }
                    else if (hedefFiyatIdx == 1) // Sadece Alış Fiyatı
                    {
                        hesaplanmisAlis = UygulaFiyatFormulu(eskiAlis, islemTuruIdx, degerInput, yuvarlamaIdx);
                    }
                    else if (hedefFiyatIdx == 2) // Hem Alış Hem Satış
                    {
                        hesaplanmisAlis = UygulaFiyatFormulu(eskiAlis, islemTuruIdx, degerInput, yuvarlamaIdx);
                        hesaplanmisSatis = UygulaFiyatFormulu(eskiSatis, islemTuruIdx, degerInput, yuvarlamaIdx);
                    }
                    else if (hedefFiyatIdx == 3) // Alış Fiyatına Göre Otomatik Satış (Kâr Marjı %)
                    {
                        // Margin mode: purchase 80 with value 25 gives 80 × 1.25 = 100, which is
                        // then rounded. A row with purchase price 0 keeps its old sale price. The
                        // operation combo is ignored here.
                        if (eskiAlis > 0)
                        {
                            decimal hedefSatis = eskiAlis * (1 + (degerInput / 100m));
                            hesaplanmisSatis = Yuvarla(hedefSatis, yuvarlamaIdx);
                        }
                    }

                    row["YeniAlis"] = hesaplanmisAlis;
                    row["YeniSatis"] = hesaplanmisSatis;
                    // The difference is always measured from the loaded sale price.
                    row["SatisFarki"] = hesaplanmisSatis - eskiSatis;
                    // With the checkbox off, VAT returns to the loaded value, which also undoes
                    // manual VAT edits.
                    row["YeniKdv"] = kdvGuncellensin ? yeniKdvDegeri : eskiKdv;
                }

                // The rows were written directly, so the view is refreshed to repaint styles and
                // the footer.
                gvOnizleme.RefreshData();
                OzetBilgiyiGuncelle();
            }
            finally
            {
                _isCalculating = false;
            }
        }

        private decimal UygulaFiyatFormulu(decimal mevcutFiyat, int islemIdx, decimal deger, int yuvarlamaIdx)
        {
            // A value of 0 with any operation except fixed price still applies the rounding rule;
            // for example, 12.34 under the ",90" rule becomes 12.90. A fixed price of 0 gives 0.
            if (deger == 0 && islemIdx != 4) // 4 = Sabit Fiyat Ata
                return Yuvarla(mevcutFiyat, yuvarlamaIdx);

            decimal sonuc = mevcutFiyat;

            switch (islemIdx)
            {
                case 0: // % Oranında Artış
                    // Example: 100 with value 10 gives 110. The discount branch below gives 90
                    // from the same inputs.
                    sonuc = mevcutFiyat * (1 + (deger / 100m));
                    break;
                case 1: // % Oranında İndirim
                    sonuc = mevcutFiyat * (1 - (deger / 100m));
                    break;
                case 2: // TL Tutar Olarak Artış
                    sonuc = mevcutFiyat + deger;
                    break;
                case 3: // TL Tutar Olarak İndirim
                    sonuc = mevcutFiyat - deger;
                    break;
                case 4: // Sabit Fiyat Ata
                    sonuc = deger;
                    break;
            }

            // A negative result is clamped to 0; for example, 5 TL minus 8 TL gives 0 rather than
            // -3.
            if (sonuc < 0) sonuc = 0;

            return Yuvarla(sonuc, yuvarlamaIdx);
        }

        private decimal Yuvarla(decimal tutar, int yuvarlamaIdx)
        {
            // Zero or negative amounts return 0 before any rule, so the ",90" and ",99" rules
            // never turn 0 into 0.90 or 0.99.
            if (tutar <= 0) return 0m;

            switch (yuvarlamaIdx)
            {
                case 1: // 0.50 TL ve Katları
                    // Nearest half lira: 12.30 → 24.6 → 25 → 12.50, and 12.20 → 24.4 → 24 → 12.00.
                    return Math.Round(tutar * 2, MidpointRounding.AwayFromZero) / 2;
                case 2: // 1 TL'ye Yuvarla
                    return Math.Round(tutar, 0, MidpointRounding.AwayFromZero);
                case 3: // Yukarı Tam TL
                    // Any fraction rounds up: 12.01 becomes 13.
                    return Math.Ceiling(tutar);
                case 4: // Sonu ,90 TL (Market Tarzı)
                    // Keeps the whole lira and replaces the fraction, which can lower the price
                    // (12.95 → 12.90) or raise it (12.10 → 12.90).
                    return Math.Floor(tutar) + 0.90m;
                case 5: // Sonu ,99 TL (Market Tarzı)
                    return Math.Floor(tutar) + 0.99m;
                default: // Kuruşlu (0.01)
                    // Index 0, and any index not listed, rounds to two decimals, with midpoints
                    // going away from zero.
                    return Math.Round(tutar, 2, MidpointRounding.AwayFromZero);
            }
        }

        private void GvOnizleme_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Skips programmatic writes (guard set) and non-data rows such as the auto-filter row,
            // which have negative handles.
            if (_isCalculating || e.RowHandle < 0) return;

            // KULLANICI GRIDDE ELLE YAZARAK FİYAT DEĞİŞTİRİRSE
            if (e.Column.FieldName == "YeniSatis")
            {
                _isCalculating = true;
                try
                {
                    // A manual sale-price edit recomputes only this row's difference and ticks its
                    // checkbox, so the edited row will be saved. The guard keeps these two writes
                    // from re-entering this handler.
                    decimal eskiSatis = Convert.ToDecimal(gvOnizleme.GetRowCellValue(e.RowHandle, "EskiSatis") ?? 0m);
                    decimal yeniSatis = Convert.ToDecimal(gvOnizleme.GetRowCellValue(e.RowHandle, "YeniSatis") ?? 0m);
                    gvOnizleme.SetRowCellValue(e.RowHandle, "SatisFarki", yeniSatis - eskiSatis);
                    gvOnizleme.SetRowCellValue(e.RowHandle, "Sec", true);
                }
                finally
                {
                    _isCalculating = false;
                }
            }
            
            // Runs for any user edit, including Sec, YeniAlis and YeniKdv, so the counts stay
            // current.
            OzetBilgiyiGuncelle();
        }

        /// <summary>
        /// Colours the sale price and difference cells by the sign of SatisFarki, green for a rise
        /// and orange for a fall. YeniAlis turns blue whenever it differs from the loaded purchase
        /// price.
        /// </summary>
        private void GvOnizleme_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.RowHandle < 0) return;

            if (e.Column.FieldName == "YeniSatis" || e.Column.FieldName == "SatisFarki")
            {
                decimal satisFarki = Convert.ToDecimal(gvOnizleme.GetRowCellValue(e.RowHandle, "SatisFarki") ?? 0m);
                if (satisFarki > 0)
                {
                    e.Appearance.ForeColor = Color.FromArgb(21, 128, 61); // Yeşil (Artış)
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                }
                else if (satisFarki < 0)
                {
                    e.Appearance.ForeColor = Color.FromArgb(194, 65, 12); // Turuncu/Kırmızı (Düşüş)
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                }
            }
            else if (e.Column.FieldName == "YeniAlis")
            {
                decimal eskiAlis = Convert.ToDecimal(gvOnizleme.GetRowCellValue(e.RowHandle, "EskiAlis") ?? 0m);
                decimal yeniAlis = Convert.ToDecimal(gvOnizleme.GetRowCellValue(e.RowHandle, "YeniAlis") ?? 0m);
                if (yeniAlis != eskiAlis)
                {
                    e.Appearance.ForeColor = Color.FromArgb(29, 78, 216); // Mavi
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Returns only rows that pass the current filter and have Sec true. A selected row hidden
        /// by the filter is neither counted nor saved.
        /// </summary>
        private List<DataRow> SeciliVeGorunenSatirlariGetir()
        {
            List<DataRow> hedeflenenSatirlar = new List<DataRow>();
            if (_dtStoklar == null) return hedeflenenSatirlar;

            for (int i = 0; i < gvOnizleme.DataRowCount; i++)
            {
                int rowHandle = gvOnizleme.GetVisibleRowHandle(i);
                if (rowHandle >= 0)
                {
                    DataRow row = gvOnizleme.GetDataRow(rowHandle);
                    if (row != null && Convert.ToBoolean(row["Sec"]))
                    {
                        hedeflenenSatirlar.Add(row);
                    }
                }
            }
            return hedeflenenSatirlar;
        }

        private void OzetBilgiyiGuncelle()
        {
            List<DataRow> seciliSatirlar = SeciliVeGorunenSatirlariGetir();
            // A row counts as changing when its sale price, purchase price or VAT differs from the
            // loaded value.
            int degisecekSayisi = seciliSatirlar.Count(r => 
                Convert.ToDecimal(r["YeniSatis"]) != Convert.ToDecimal(r["EskiSatis"]) ||
                Convert.ToDecimal(r["YeniAlis"]) != Convert.ToDecimal(r["EskiAlis"]) ||
                Convert.ToInt32(r["YeniKdv"]) != Convert.ToInt32(r["EskiKdv"]));

            lblOzetBilgi.Text = $"Listede Seçili: {seciliSatirlar.Count} Ürün  |  Fiyatı Değişecek: {degisecekSayisi} Ürün";
        }

        private void FiyatlariKaydet(bool etiketBas)
        {
            // Commits a cell still being edited, so the value being typed is included in the save.
            gvOnizleme.PostEditor();
            gvOnizleme.UpdateCurrentRow();

            // Every selected, visible row gets an UPDATE, even one whose values did not change.
            List<DataRow> hedeflenenSatirlar = SeciliVeGorunenSatirlariGetir();
            if (hedeflenenSatirlar.Count == 0)
            {
                XtraMessageBox.Show("Lütfen güncellenecek en az bir ürün seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string onayMesaji = $"Seçili {hedeflenenSatirlar.Count} adet ürünün yeni fiyatları veritabanına kaydedilecektir.\n\n" +
                                $"İşlemi onaylıyor musunuz?";
            if (XtraMessageBox.Show(onayMesaji, "Toplu Fiyat Güncelleme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                GuncellenenStokIdler.Clear();
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // All updates share one transaction. The first failure rolls back every row,
                    // and the rethrow reaches the outer catch, which shows the error and leaves
                    // the form open.
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {
                        try
                        {
                            string sql = @"
                                UPDATE dbo.Stoklar 
                                SET AlisFiyati = @alis, 
                                    SatisFiyati = @satis, 
                                    KdvOrani = @kdv 
                                WHERE StokID = @id";

                            // One command is prepared once, and its parameter values are rebound
                            // for each row.
                            using (SqlCommand cmd = new SqlCommand(sql, conn, trans))
                            {
                                cmd.Parameters.Add("@alis", SqlDbType.Decimal);
                                cmd.Parameters.Add("@satis", SqlDbType.Decimal);
                                cmd.Parameters.Add("@kdv", SqlDbType.Int);
                                cmd.Parameters.Add("@id", SqlDbType.Int);

                                foreach (DataRow row in hedeflenenSatirlar)
                                {
                                    int sId = Convert.ToInt32(row["StokID"]);
                                    cmd.Parameters["@alis"].Value = Convert.ToDecimal(row["YeniAlis"]);
                                    cmd.Parameters["@satis"].Value = Convert.ToDecimal(row["YeniSatis"]);
                                    cmd.Parameters["@kdv"].Value = Convert.ToInt32(row["YeniKdv"]);
                                    cmd.Parameters["@id"].Value = sId;
                                    
                                    cmd.ExecuteNonQuery();
                                    GuncellenenStokIdler.Add(sId);
                                }
                            }
                            trans.Commit();
                        }
                        catch
                        {
                            trans.Rollback();
                            throw;
                        }
                    }
                }

                // Reached only after a successful commit. The log text uses the current combo and
                // spin texts.
                Logger.Kaydet("Toplu Fiyat Güncelleme", "Stok Yönetimi", $"{GuncellenenStokIdler.Count} adet ürünün fiyatı toplu olarak güncellendi ({cboHedefFiyat.Text} - {cboIslemTuru.Text}: {spinDeger.Text}).");

                // When label printing is requested, no success message is shown here.
                EtiketBasimiIstendi = etiketBas;
                if (!etiketBas)
                {
                    XtraMessageBox.Show($"{GuncellenenStokIdler.Count} adet ürünün fiyatları başarıyla güncellendi.", "İşlem Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // OK signals a completed save to the caller. The Esc key and the cancel button
                // close the form without setting a result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Fiyatlar güncellenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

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
        /// Builds every control in code. Initial selections made before a handler is attached do
        /// not trigger it. Choosing margin mode forces the operation to index 0 and disables it.
        /// The reset button resets the value, the rounding rule and the VAT checkbox, then reloads
        /// from the database, discarding edits. The grid is added first so its Fill dock takes the
        /// space left between the top and bottom panels. KeyPreview lets Escape close the form from
        /// any control.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "Toplu Fiyat Güncelleme Sihirbazı (Zam / İndirim & Etiket)";
            this.Size = new Size(1180, 680);
            this.MinimumSize = new Size(1020, 560);
            this.StartPosition = FormStartPosition.CenterParent;
            this.KeyPreview = true;
            this.IconOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");

            // 1. ÜST KONTROLLER PANELİ
            pnlUst = new PanelControl
            {
                Dock = DockStyle.Top,
                Height = 132,
                Padding = new Padding(10)
            };

            // Satır 1 Kontroller
            LabelControl lblKat = new LabelControl { Text = "Kategori / Grup Filtresi:", Location = new Point(14, 12), Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold) };
            cboKategori = new ComboBoxEdit { Location = new Point(14, 32), Size = new Size(210, 26) };
            cboKategori.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cboKategori.SelectedIndexChanged += (s, e) => FiltreyiUygula();

            LabelControl lblAra = new LabelControl { Text = "Ürün Adı / Barkod Filtresi:", Location = new Point(236, 12), Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold) };
            txtArama = new TextEdit { Location = new Point(236, 32), Size = new Size(220, 26) };
            txtArama.Properties.NullValuePrompt = "İçeren kelime yazın...";
            txtArama.Properties.NullValuePromptShowForEmptyValue = true;
            txtArama.EditValueChanged += (s, e) => FiltreyiUygula();

            LabelControl lblHedef = new LabelControl { Text = "Güncellenecek Hedef Fiyat:", Location = new Point(468, 12), Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold) };
            cboHedefFiyat = new ComboBoxEdit { Location = new Point(468, 32), Size = new Size(310, 26) };
            cboHedefFiyat.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cboHedefFiyat.Properties.Items.AddRange(new object[] { 
                "Sadece Satış Fiyatını Güncelle", 
                "Sadece Alış Fiyatını Güncelle", 
                "Hem Alış Hem Satış Fiyatını Güncelle", 
                "Alış Fiyatı Üzerine % Kâr Koyarak Satış Fiyatı Belirle" 
            });
            cboHedefFiyat.SelectedIndex = 0;
            cboHedefFiyat.SelectedIndexChanged += (s, e) => {
                if (cboHedefFiyat.SelectedIndex == 3)
                {
                    cboIslemTuru.SelectedIndex = 0;
                    cboIslemTuru.Enabled = false;
                }
                else
                {
                    cboIslemTuru.Enabled = true;
                }
                HesaplaVeOnizle();
            };

            LabelControl lblIslem = new LabelControl { Text = "Uygulanacak İşlem Türü:", Location = new Point(790, 12), Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold) };
            cboIslemTuru = new ComboBoxEdit { Location = new Point(790, 32), Size = new Size(230, 26) };
            cboIslemTuru.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cboIslemTuru.Properties.Items.AddRange(new object[] { "% Oranında Artış (Zam)", "% Oranında İndirim", "TL Tutar Olarak Artış (+ TL)", "TL Tutar Olarak İndirim (- TL)", "Sabit Fiyat Ata (= TL)" });
            cboIslemTuru.SelectedIndex = 0;
            cboIslemTuru.SelectedIndexChanged += (s, e) => HesaplaVeOnizle();

            LabelControl lblDeger = new LabelControl { Text = "Oran (%) veya Tutar (TL):", Location = new Point(1032, 12), Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold), ForeColor = Color.FromArgb(180, 40, 40) };
            spinDeger = new SpinEdit { Location = new Point(1032, 32), Size = new Size(120, 26) };
            spinDeger.Properties.MinValue = 0m;
            spinDeger.Properties.MaxValue = 1000000m;
            spinDeger.Properties.Increment = 5m;
            spinDeger.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            spinDeger.Properties.DisplayFormat.FormatString = "N2";
            spinDeger.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            spinDeger.Properties.EditFormat.FormatString = "N2";
            spinDeger.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Bold);
            spinDeger.Properties.Appearance.ForeColor = Color.FromArgb(180, 40, 40);
            spinDeger.EditValue = 0m;
            spinDeger.EditValueChanged += (s, e) => HesaplaVeOnizle();

            // Satır 2 Kontroller
            LabelControl lblYuvarlama = new LabelControl { Text = "Fiyat Yuvarlama Kuralı:", Location = new Point(14, 70), Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold) };
            cboYuvarlama = new ComboBoxEdit { Location = new Point(14, 90), Size = new Size(270, 26) };
            cboYuvarlama.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cboYuvarlama.Properties.Items.AddRange(new object[] { "Yuvarlama Yok (Kuruşlu - 0,01 TL)", "Buçuklu Yuvarla (0,50 TL ve Katları)", "Tam Liraya Yuvarla (1,00 TL)", "Yukarı Tam Liraya Yuvarla", "Market Fiyatı Yap (Sonu ,90 TL)", "Market Fiyatı Yap (Sonu ,99 TL)" });
            cboYuvarlama.SelectedIndex = 0;
            cboYuvarlama.SelectedIndexChanged += (s, e) => HesaplaVeOnizle();

            chkKdvGuncelle = new CheckEdit { Text = "KDV Oranını da Değiştir:", Location = new Point(300, 92), Size = new Size(165, 24), Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold) };
            chkKdvGuncelle.CheckedChanged += (s, e) => {
                cboYeniKdv.Enabled = chkKdvGuncelle.Checked;
                HesaplaVeOnizle();
            };

            cboYeniKdv = new ComboBoxEdit { Location = new Point(468, 90), Size = new Size(90, 26), Enabled = false };
            cboYeniKdv.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cboYeniKdv.Properties.Items.AddRange(new object[] { "0", "1", "10", "20" });
            cboYeniKdv.SelectedIndex = 3;
            cboYeniKdv.SelectedIndexChanged += (s, e) => HesaplaVeOnizle();

            // Satır 2 Hızlı Seçim Butonları
            btnTumunuSec = new SimpleButton { Text = "Listeyi Tümünü Seç", Location = new Point(580, 88), Size = new Size(150, 30), Font = new System.Drawing.Font("Segoe UI", 8.75f) };
            btnTumunuSec.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/check");
            btnTumunuSec.ImageOptions.SvgImageSize = new Size(16, 16);
            btnTumunuSec.Click += (s, e) => GorunenSatirlariSec(true);

            btnSecimiKaldir = new SimpleButton { Text = "Seçimi Kaldır", Location = new Point(738, 88), Size = new Size(130, 30), Font = new System.Drawing.Font("Segoe UI", 8.75f) };
            btnSecimiKaldir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnSecimiKaldir.ImageOptions.SvgImageSize = new Size(16, 16);
            btnSecimiKaldir.Click += (s, e) => GorunenSatirlariSec(false);

            btnSifirla = new SimpleButton { Text = "Hesaplamayı Sıfırla", Location = new Point(876, 88), Size = new Size(150, 30), Font = new System.Drawing.Font("Segoe UI", 8.75f) };
            btnSifirla.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            btnSifirla.ImageOptions.SvgImageSize = new Size(16, 16);
            btnSifirla.Click += (s, e) => {
                spinDeger.EditValue = 0m;
                cboYuvarlama.SelectedIndex = 0;
                chkKdvGuncelle.Checked = false;
                StoklariYukle();
            };

            pnlUst.Controls.AddRange(new Control[] {
                lblKat, cboKategori,
                lblAra, txtArama,
                lblHedef, cboHedefFiyat,
                lblIslem, cboIslemTuru, lblDeger, spinDeger,
                lblYuvarlama, cboYuvarlama, chkKdvGuncelle, cboYeniKdv,
                btnTumunuSec, btnSecimiKaldir, btnSifirla
            });

            // 2. ÖNİZLEME GRIDİ
            gcOnizleme = new GridControl { Dock = DockStyle.Fill };
            gvOnizleme = new GridView(gcOnizleme);
            gcOnizleme.MainView = gvOnizleme;
            gvOnizleme.Name = "gvTopluFiyatOnizleme";

            gvOnizleme.OptionsView.ShowGroupPanel = false;
            gvOnizleme.OptionsView.ShowAutoFilterRow = true;
            gvOnizleme.OptionsView.ShowFooter = true;
            gvOnizleme.OptionsView.EnableAppearanceEvenRow = true;
            gvOnizleme.OptionsBehavior.Editable = true;
            gvOnizleme.RowHeight = 28;
            gvOnizleme.ColumnPanelRowHeight = 32;

            gvOnizleme.CellValueChanged += GvOnizleme_CellValueChanged;
            gvOnizleme.RowCellStyle += GvOnizleme_RowCellStyle;

            // 3. ALT COMMAND PALETTE PANELİ
            pnlAlt = new PanelControl
            {
                Dock = DockStyle.Bottom,
                Height = 52,
                Padding = new Padding(12, 7, 12, 7)
            };

            lblOzetBilgi = new LabelControl
            {
                Text = "Seçili 0 ürün güncellenecek.",
                Dock = DockStyle.Left,
                AutoSizeMode = LabelAutoSizeMode.Vertical,
                Width = 420,
                Font = new System.Drawing.Font("Segoe UI", 9.50f, System.Drawing.FontStyle.Bold),
                ForeColor = Color.FromArgb(30, 64, 175)
            };
            lblOzetBilgi.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

            btnKapat = new SimpleButton
            {
                Text = "Vazgeç (Esc)",
                Dock = DockStyle.Right,
                Width = 120,
                Font = new System.Drawing.Font("Segoe UI", 9.50f)
            };
            btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);
            btnKapat.Click += (s, e) => this.Close();

            Panel sep1 = new Panel { Dock = DockStyle.Right, Width = 8 };

            btnUygulaVeEtiketBas = new SimpleButton
            {
                Text = "Uygula ve Barkod Etiketi Bas",
                Dock = DockStyle.Right,
                Width = 245,
                Font = new System.Drawing.Font("Segoe UI", 9.50f, System.Drawing.FontStyle.Bold)
            };
            btnUygulaVeEtiketBas.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("barcode/barcode");
            btnUygulaVeEtiketBas.ImageOptions.SvgImageSize = new Size(18, 18);
            btnUygulaVeEtiketBas.Click += (s, e) => FiyatlariKaydet(true);

            Panel sep2 = new Panel { Dock = DockStyle.Right, Width = 8 };

            btnUygula = new SimpleButton
            {
                Text = "Fiyatları Uygula ve Kaydet",
                Dock = DockStyle.Right,
                Width = 225,
                Font = new System.Drawing.Font("Segoe UI", 9.50f, System.Drawing.FontStyle.Bold),
                ForeColor = Color.DarkGreen
            };
            btnUygula.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            btnUygula.ImageOptions.SvgImageSize = new Size(18, 18);
            btnUygula.Click += (s, e) => FiyatlariKaydet(false);

            pnlAlt.Controls.Add(lblOzetBilgi);
            pnlAlt.Controls.Add(btnUygula);
            pnlAlt.Controls.Add(sep2);
            pnlAlt.Controls.Add(btnUygulaVeEtiketBas);
            pnlAlt.Controls.Add(sep1);
            pnlAlt.Controls.Add(btnKapat);

            this.Controls.Add(gcOnizleme);
            this.Controls.Add(pnlUst);
            this.Controls.Add(pnlAlt);

            this.Load += frmTopluFiyatGuncelle_Load;
            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                    e.Handled = true;
                }
            };
        }

        #endregion
    }
}

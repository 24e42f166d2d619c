/*
 * Shows the warehouse list and each warehouse's per-product stock, working out every quantity from
 * stock-movement rows rather than from a stored balance. ListeleDepolar fills the warehouse grid
 * using the status filter. DepoIceriginiAc and DepoEkstresiniAc record the chosen warehouse in
 * _seciliDepoID, switch the view, and then load that view's data. UstBilgiPaneliniGuncelle fills
 * the header labels for the same _seciliDepoID. The count, transfer and count-slip actions open
 * other forms, and once they succeed they reload the affected lists so the grids match the new
 * movements.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    /// <summary>
    /// Depo Yönetimi Ana Paneli.
    /// </summary>
    public partial class frmDepoYonetimi : XtraForm
    {
        /// <summary>
        /// Fills the header labels for the warehouse in _seciliDepoID from a single query row. Any
        /// exception is caught and discarded, so on failure, or when no row matches, the labels
        /// keep whatever they showed before.
        /// </summary>
        private void UstBilgiPaneliniGuncelle()
        {
            // An ID of zero or less means no warehouse is selected, so the method returns without
            // touching the database or the labels.
            if (_seciliDepoID <= 0) return;
            try
            {
                // Each subquery runs for this one warehouse, and ISNULL turns "no movements" into
                // 0. Movements whose HareketYonu is neither GİRİŞ nor ÇIKIŞ add 0 to both totals.
                // Cesit counts every distinct stock that has ever moved here, including stocks
                // whose balance is now zero.
                string sql = @"
                    SELECT 
                        d.DepoID, d.DepoKodu, d.DepoAdi, d.Yetkili, d.Telefon, d.Adres, d.VarsayilanMi,
                        ISNULL((SELECT COUNT(DISTINCT sh.StokID) FROM StokHareketleri sh WHERE sh.DepoID = d.DepoID), 0) AS Cesit,
                        ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END) FROM StokHareketleri sh WHERE sh.DepoID = d.DepoID), 0) AS TopGiris,
                        ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END) FROM StokHareketleri sh WHERE sh.DepoID = d.DepoID), 0) AS TopCikis
                    FROM Depolar d
                    WHERE d.DepoID = @id";

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@id", _seciliDepoID);
                    conn.Open();
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            // The name and code are stored in fields as well as labels, so other
                            // parts of the form can use the selected warehouse's identity without
                            // querying again.
                            _seciliDepoAdi = dr["DepoAdi"].ToString();
                            _seciliDepoKodu = dr["DepoKodu"].ToString();
                            lblDepoAdi.Text = _seciliDepoAdi;
                            lblDepoKodu.Text = _seciliDepoKodu;
                            lblYetkili.Text = dr["Yetkili"]?.ToString() ?? "-";
                            lblTelefon.Text = dr["Telefon"]?.ToString() ?? "-";
                            lblKonum.Text = dr["Adres"]?.ToString() ?? "-";
                            lblVarsayilanBadge.Visible = Convert.ToBoolean(dr["VarsayilanMi"] ?? false);

                            decimal topGiris = Convert.ToDecimal(dr["TopGiris"]);
                            decimal topCikis = Convert.ToDecimal(dr["TopCikis"]);
                            // The on-hand figure is the difference of the two totals, for example
                            // 120 in and 150 out gives -30, shown as "-30.00 ADET".
                            decimal mevcut = topGiris - topCikis;
                            int cesit = Convert.ToInt32(dr["Cesit"]);

                            lblTopGiris.Text = $"Top. Giriş: {topGiris:N2} ADET";
                            lblTopCikis.Text = $"Top. Çıkış: {topCikis:N2} ADET";
                            lblMevcutMiktar.Text = $"{mevcut:N2} ADET";
                            // A zero balance counts as non-negative and is shown in green; only a
                            // negative balance turns red.
                            lblMevcutMiktar.ForeColor = mevcut >= 0 ? System.Drawing.Color.ForestGreen : System.Drawing.Color.Firebrick;
                            lblCesitSayisi.Text = $"{cesit:N0} Çeşit Kayıtlı Ürün";
                        }
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Public refresh entry point; it currently reloads only the warehouse list.
        /// </summary>
        public void Listele()
        {
            ListeleDepolar();
        }

        /// <summary>
        /// Rebuilds the warehouse grid from the database and then re-applies column visibility,
        /// formats and footer totals. It ends by calling DepoSeciminiGuncelle so the
        /// selection-dependent parts of the form follow the new rows.
        /// </summary>
        public void ListeleDepolar()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // If the radio group has no value, the filter falls back to "Aktifler". The
                    // SQL recognises only 'Tümü', 'Aktifler' and 'Pasifler', and any other text
                    // matches no rows.
                    string filtre = radioDepolar.EditValue?.ToString() ?? "Aktifler";

                    // Toplam Stok Miktarı is a signed sum: GİRİŞ adds and ÇIKIŞ subtracts. The
                    // default warehouse is sorted first, and the rest follow by name.
                    string sql = @"
                    SELECT 
                        d.DepoID,
                        d.DepoKodu AS [Depo Kodu],
                        d.DepoAdi AS [Depo Adı],
                        d.Yetkili AS [Yetkili],
                        d.Telefon AS [Telefon],
                        d.Adres AS [Adres / Konum],
                        d.VarsayilanMi,
                        CASE WHEN d.VarsayilanMi = 1 THEN 'EVET' ELSE 'HAYIR' END AS [Varsayılan mı?],
                        CASE WHEN d.AktifMi = 1 THEN 'Aktif' ELSE 'Pasif' END AS [Durum],
                        ISNULL((SELECT COUNT(DISTINCT sh.StokID) FROM StokHareketleri sh WHERE sh.DepoID = d.DepoID), 0) AS [Ürün Çeşidi],
                        ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END) FROM StokHareketleri sh WHERE sh.DepoID = d.DepoID), 0) AS [Toplam Giriş],
                        ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END) FROM StokHareketleri sh WHERE sh.DepoID = d.DepoID), 0) AS [Toplam Çıkış],
                        ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) FROM StokHareketleri sh WHERE sh.DepoID = d.DepoID), 0) AS [Toplam Stok Miktarı]
                    FROM Depolar d
                    WHERE (@filtre = 'Tümü' 
                        OR (@filtre = 'Aktifler' AND d.AktifMi = 1) 
                        OR (@filtre = 'Pasifler' AND d.AktifMi = 0))
                    ORDER BY d.VarsayilanMi DESC, d.DepoAdi ASC";

                    using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                    {
                        // The filter is sent as a parameter rather than joined into the SQL text.
                        da.SelectCommand.Parameters.AddWithValue("@filtre", filtre);
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        // The grid columns are generated from the DataTable's column aliases, so
                        // every lookup by name below has to run after binding. The null checks
                        // skip any column that is not present.
                        gcDepolar.DataSource = dt;

                        // Grid yapılandırması
                        if (gvDepolar.Columns["DepoID"] != null) gvDepolar.Columns["DepoID"].Visible = false;
                        if (gvDepolar.Columns["VarsayilanMi"] != null) gvDepolar.Columns["VarsayilanMi"].Visible = false;
                        
                        if (gvDepolar.Columns["Varsayılan mı?"] != null)
                        {
                            gvDepolar.Columns["Varsayılan mı?"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            gvDepolar.Columns["Varsayılan mı?"].Width = 85;
                        }

                        if (gvDepolar.Columns["Durum"] != null)
                        {
                            gvDepolar.Columns["Durum"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            gvDepolar.Columns["Durum"].Width = 65;
                        }

                        if (gvDepolar.Columns["Ürün Çeşidi"] != null)
                        {
                            gvDepolar.Columns["Ürün Çeşidi"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvDepolar.Columns["Ürün Çeşidi"].DisplayFormat.FormatString = "N0";
                            // The summaries are cleared before they are added, so repeated reloads
                            // do not stack duplicate footer items.
                            gvDepolar.Columns["Ürün Çeşidi"].Summary.Clear();
                            // The footer adds the per-warehouse variety counts, so a product that
                            // has moved in two warehouses is counted twice.
                            gvDepolar.Columns["Ürün Çeşidi"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Ürün Çeşidi", "{0:N0} Çeşit");
                        }

                        if (gvDepolar.Columns["Toplam Giriş"] != null)
                        {
                            gvDepolar.Columns["Toplam Giriş"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvDepolar.Columns["Toplam Giriş"].DisplayFormat.FormatString = "N2";
                            gvDepolar.Columns["Toplam Giriş"].Summary.Clear();
                            gvDepolar.Columns["Toplam Giriş"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Toplam Giriş", "{0:N2}");
                        }

                        if (gvDepolar.Columns["Toplam Çıkış"] != null)
                        {
                            gvDepolar.Columns["Toplam Çıkış"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvDepolar.Columns["Toplam Çıkış"].DisplayFormat.FormatString = "N2";
                            gvDepolar.Columns["Toplam Çıkış"].Summary.Clear();
                            gvDepolar.Columns["Toplam Çıkış"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Toplam Çıkış", "{0:N2}");
                        }

                        if (gvDepolar.Columns["Toplam Stok Miktarı"] != null)
                        {
                            gvDepolar.Columns["Toplam Stok Miktarı"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvDepolar.Columns["Toplam Stok Miktarı"].DisplayFormat.FormatString = "N2";
                            // A new bold font is assigned to the stock total column on every
                            // reload.
                            gvDepolar.Columns["Toplam Stok Miktarı"].AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
                            gvDepolar.Columns["Toplam Stok Miktarı"].Summary.Clear();
                            gvDepolar.Columns["Toplam Stok Miktarı"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Toplam Stok Miktarı", "Toplam: {0:N2}");
                        }

                        // Called only after a successful load, so selection-dependent UI is
                        // refreshed against the rows that are now bound.
                        DepoSeciminiGuncelle();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in connecting, querying or configuring the grid is shown to the
                // user, and the grid keeps its previous data source.
                XtraMessageBox.Show("Depo listesi yüklenemedi: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the content view for a warehouse. A depoId of 0 or less falls back to the
        /// warehouse selected in the grid, and if there is still none the user is told to pick one.
        /// </summary>
        public void DepoIceriginiAc(int depoId = 0)
        {
            if (depoId <= 0) depoId = SeciliDepoIdGetir();
            if (depoId <= 0)
            {
                XtraMessageBox.Show("Lütfen içeriğini görmek istediğiniz depoyu seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The ID is stored before the view switch because GorunumuDegistir, the header panel
            // and later refreshes such as IcerikSayimAc read _seciliDepoID rather than a
            // parameter.
            _seciliDepoID = depoId;
            GorunumuDegistir(DepoGorunumModu.DepoIcerigi);
            ListeleDepoIcerigi(depoId);
        }

        /// <summary>
        /// Lists every product that has at least one movement in the given warehouse, one row per
        /// product, with balances, values and a stock status. It returns at once for an ID of zero
        /// or less.
        /// </summary>
        public void ListeleDepoIcerigi(int depoId)
        {
            if (depoId <= 0) return;

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The default filter is "Mevcutlar". The SQL recognises 'Tumu', 'Mevcutlar'
                    // and 'SifirEksi', and any other value returns no rows.
                    string filtre = radioIcerik.EditValue?.ToString() ?? "Mevcutlar";

                    // The inner join means a product with no movement in this warehouse never
                    // appears. Status is checked in order against KritikStok: with KritikStok 10,
                    // a balance of 15 is Normal, 10 or 4 is Kritik Seviye, 0 is Tükendi, and -3 is
                    // Eksi Bakiye. Value columns are balance times price rounded to 2 places, for
                    // example 12 × 7.50 = 90.00. HAVING repeats the balance expression because it
                    // cannot refer to the SELECT alias.
                    string sql = @"
                    SELECT 
                        s.StokID,
                        s.Barkod AS [Barkod],
                        s.StokKodu AS [Stok Kodu],
                        s.StokAdi AS [Stok / Ürün Adı],
                        s.Kategori AS [Kategori],
                        s.Birim AS [Birim],
                        ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Toplam Giriş],
                        ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Toplam Çıkış],
                        ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS [Depodaki Mevcut Stok],
                        s.AlisFiyati AS [Alış Fiyatı],
                        s.SatisFiyati AS [Satış Fiyatı],
                        ROUND(ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * s.AlisFiyati, 2) AS [Toplam Değer (Alış)],
                        ROUND(ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) * s.SatisFiyati, 2) AS [Toplam Değer (Satış)],
                        CASE 
                            WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > s.KritikStok THEN 'Normal'
                            WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0 THEN 'Kritik Seviye'
                            WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) = 0 THEN 'Tükendi (Sıfır)'
                            ELSE 'Eksi Bakiye'
                        END AS [Stok Durumu]
                    FROM StokHareketleri sh
                    INNER JOIN Stoklar s ON s.StokID = sh.StokID
                    WHERE sh.DepoID = @depoId
                    GROUP BY s.StokID, s.Barkod, s.StokKodu, s.StokAdi, s.Kategori, s.Birim, s.AlisFiyati, s.SatisFiyati, s.KritikStok
                    HAVING (@filtre = 'Tumu' 
                            OR (@filtre = 'Mevcutlar' AND ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) > 0)
                            OR (@filtre = 'SifirEksi' AND ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) <= 0))
                    ORDER BY [Depodaki Mevcut Stok] DESC, s.StokAdi ASC";

                    using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                    {
                        // Both values are bound as parameters; @depoId limits the movements to
                        // this warehouse before grouping.
                        da.SelectCommand.Parameters.AddWithValue("@depoId", depoId);
                        da.SelectCommand.Parameters.AddWithValue("@filtre", filtre);
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        // Binding replaces the previous content rows, and the column setup below
                        // must follow it because the columns come from the query aliases.
                        gcIcerik.DataSource = dt;

                        if (gvIcerik.Columns["StokID"] != null) gvIcerik.Columns["StokID"].Visible = false;
                        
                        if (gvIcerik.Columns["Birim"] != null)
                        {
                            gvIcerik.Columns["Birim"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            gvIcerik.Columns["Birim"].Width = 60;
                        }

                        if (gvIcerik.Columns["Stok Durumu"] != null)
                        {
                            gvIcerik.Columns["Stok Durumu"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            gvIcerik.Columns["Stok Durumu"].Width = 90;
                        }

                        if (gvIcerik.Columns["Stok / Ürün Adı"] != null)
                        {
                            gvIcerik.Columns["Stok / Ürün Adı"].AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
                            gvIcerik.Columns["Stok / Ürün Adı"].Summary.Clear();
                            // The product name footer uses Count, so it shows how many product
                            // rows pass the current filter.
                            gvIcerik.Columns["Stok / Ürün Adı"].Summary.Add(DevExpress.Data.SummaryItemType.Count, "Stok / Ürün Adı", "Çeşit: {0:N0} Ürün");
                        }

                        if (gvIcerik.Columns["Toplam Giriş"] != null)
                        {
                            gvIcerik.Columns["Toplam Giriş"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvIcerik.Columns["Toplam Giriş"].DisplayFormat.FormatString = "N2";
                            gvIcerik.Columns["Toplam Giriş"].Summary.Clear();
                            gvIcerik.Columns["Toplam Giriş"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Toplam Giriş", "{0:N2}");
                        }

                        if (gvIcerik.Columns["Toplam Çıkış"] != null)
                        {
                            gvIcerik.Columns["Toplam Çıkış"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvIcerik.Columns["Toplam Çıkış"].DisplayFormat.FormatString = "N2";
                            gvIcerik.Columns["Toplam Çıkış"].Summary.Clear();
                            gvIcerik.Columns["Toplam Çıkış"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Toplam Çıkış", "{0:N2}");
                        }

                        if (gvIcerik.Columns["Depodaki Mevcut Stok"] != null)
                        {
                            gvIcerik.Columns["Depodaki Mevcut Stok"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvIcerik.Columns["Depodaki Mevcut Stok"].DisplayFormat.FormatString = "N2";
                            gvIcerik.Columns["Depodaki Mevcut Stok"].AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
                            gvIcerik.Columns["Depodaki Mevcut Stok"].Summary.Clear();
                            // The total sums signed balances, so products with a negative balance
                            // lower it.
                            gvIcerik.Columns["Depodaki Mevcut Stok"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Depodaki Mevcut Stok", "Top: {0:N2}");
                        }

                        if (gvIcerik.Columns["Alış Fiyatı"] != null)
                        {
                            gvIcerik.Columns["Alış Fiyatı"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvIcerik.Columns["Alış Fiyatı"].DisplayFormat.FormatString = "N2";
                        }
                        if (gvIcerik.Columns["Satış Fiyatı"] != null)
                        {
                            gvIcerik.Columns["Satış Fiyatı"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvIcerik.Columns["Satış Fiyatı"].DisplayFormat.FormatString = "N2";
                        }
                        if (gvIcerik.Columns["Toplam Değer (Alış)"] != null)
                        {
                            gvIcerik.Columns["Toplam Değer (Alış)"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvIcerik.Columns["Toplam Değer (Alış)"].DisplayFormat.FormatString = "N2";
                            gvIcerik.Columns["Toplam Değer (Alış)"].Summary.Clear();
                            // The cost and sale value totals add each row's rounded value, so
                            // negative balances reduce these totals as well.
                            gvIcerik.Columns["Toplam Değer (Alış)"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Toplam Değer (Alış)", "Maliyet: {0:N2} TL");
                        }
                        if (gvIcerik.Columns["Toplam Değer (Satış)"] != null)
                        {
                            gvIcerik.Columns["Toplam Değer (Satış)"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvIcerik.Columns["Toplam Değer (Satış)"].DisplayFormat.FormatString = "N2";
                            gvIcerik.Columns["Toplam Değer (Satış)"].Summary.Clear();
                            gvIcerik.Columns["Toplam Değer (Satış)"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Toplam Değer (Satış)", "Satış: {0:N2} TL");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Depo içeriği yüklenemedi: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the quick stock in/out form after a permission check. If a data row is focused it
        /// passes that row's StokID; otherwise it passes 0. After OK, the content grid and the
        /// header are both reloaded so their totals agree.
        /// </summary>
        private void IcerikSayimAc()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoSayim", null)) return;

            // A negative handle means no data row is focused, so the code falls through to the
            // form that has no stock preselected.
            if (gvIcerik.FocusedRowHandle >= 0)
            {
                object id = gvIcerik.GetRowCellValue(gvIcerik.FocusedRowHandle, "StokID");
                if (id != null && int.TryParse(id.ToString(), out int stokId))
                {
                    using (frmStokHizliGirisCikis frmHzl = new frmStokHizliGirisCikis(stokId))
                    {
                        if (frmHzl.ShowDialog() == DialogResult.OK)
                        {
                            ListeleDepoIcerigi(_seciliDepoID);
                            UstBilgiPaneliniGuncelle();
                        }
                    }
                    // Returning here stops the second, unpreselected dialog from opening after the
                    // first one closes.
                    return;
                }
            }

            using (frmStokHizliGirisCikis frmHzlNew = new frmStokHizliGirisCikis(0))
            {
                if (frmHzlNew.ShowDialog() == DialogResult.OK)
                {
                    ListeleDepoIcerigi(_seciliDepoID);
                    UstBilgiPaneliniGuncelle();
                }
            }
        }

        /// <summary>
        /// Opens the transfer form after both the permission check and the licence-feature check
        /// pass. A stock is preselected only when the content view is active and a row is focused;
        /// the warehouse selected in the grid is passed along with it.
        /// </summary>
        private void IcerikTransferAc()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoTransfer", null)) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this)) return;

            int preselStokId = 0;
            if (_aktifMod == DepoGorunumModu.DepoIcerigi && gvIcerik.FocusedRowHandle >= 0)
            {
                object id = gvIcerik.GetRowCellValue(gvIcerik.FocusedRowHandle, "StokID");
                if (id != null && int.TryParse(id.ToString(), out int stokId))
                {
                    preselStokId = stokId;
                }
            }

            int mevcutDepoId = SeciliDepoIdGetir();
            using (frmDepoTransfer frmTr = new frmDepoTransfer(preselStokId, 0, mevcutDepoId, 0, 0m))
            {
                if (frmTr.ShowDialog(this) == DialogResult.OK)
                {
                    // YenileAktifMod reloads whichever view is showing, because a transfer may
                    // have been started from the list, the content or the statement view.
                    YenileAktifMod();
                }
            }
        }

        /// <summary>
        /// Opens the count slip form. Inside the MDI main form it reuses an open instance instead
        /// of creating a second one; outside it, the form is shown modally. The licence gate checks
        /// the CokluDepoTransfer feature.
        /// </summary>
        public void SayimFisiOlusturAc(int fisId = 0)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoSayim", null)) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this)) return;

            int preselDepoId = SeciliDepoIdGetir();
            AnaForm mainForm = this.MdiParent as AnaForm;
            if (mainForm != null)
            {
                frmDepoSayimFisi? existingForm = null;
                // Takes the first non-disposed count slip child, so there is at most one MDI
                // instance to hand the request to.
                foreach (Form child in mainForm.MdiChildren)
                {
                    if (child is frmDepoSayimFisi frmSayim && !frmSayim.IsDisposed)
                    {
                        existingForm = frmSayim;
                        break;
                    }
                }

                if (existingForm != null)
                {
                    // A given slip ID takes precedence: the slip is loaded and the warehouse
                    // preselection is ignored. With neither value, the existing form is only
                    // brought to the front.
                    if (fisId > 0)
                        existingForm.FisiDisaridanYukle(fisId);
                    else if (preselDepoId > 0)
                        existingForm.DepoDisaridanSec(preselDepoId);

                    existingForm.Activate();
                }
                else
                {
                    frmDepoSayimFisi frmSayimNew = new frmDepoSayimFisi(preselDepoId, fisId);
                    // The count form can outlive this one, so the handler checks IsDisposed and
                    // swallows any exception instead of letting a closed manager form break the
                    // count form's event.
                    frmSayimNew.SayimDegisti += (s, e) => { 
                        try { 
                            if (!this.IsDisposed) YenileAktifMod(); 
                        } catch { } 
                    };
                    // The form is shown modelessly as an MDI child, and refreshes come through the
                    // SayimDegisti event instead of a dialog result.
                    frmSayimNew.MdiParent = mainForm;
                    frmSayimNew.Show();
                }
            }
            else
            {
                // Used when this form is not hosted in AnaForm: the form is modal, and the view
                // refreshes only when it closes with OK.
                using (frmDepoSayimFisi frmSayim = new frmDepoSayimFisi(preselDepoId, fisId))
                {
                    if (frmSayim.ShowDialog(this) == DialogResult.OK)
                    {
                        YenileAktifMod();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the statement view, following the same pattern as DepoIceriginiAc: fall back to
        /// the grid selection, store _seciliDepoID, switch the view, then load. seciliStokId is
        /// passed through unchanged to the listing, and 0 is its default.
        /// </summary>
        public void DepoEkstresiniAc(int depoId = 0, int seciliStokId = 0)
        {
            if (depoId <= 0) depoId = SeciliDepoIdGetir();
            if (depoId <= 0)
            {
                XtraMessageBox.Show("Lütfen ekstresini görmek istediğiniz depoyu seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            _seciliDepoID = depoId;
            GorunumuDegistir(DepoGorunumModu.DepoEkstresi);
            ListeleDepoEkstresi(depoId, seciliStokId);
        }
    }
}

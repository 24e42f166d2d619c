/*
 * Builds a purchase-needs list of active stock items and turns the user's selection into a
 * purchase invoice form or a WhatsApp order message. On load the form fills its category, supplier
 * and depot pickers, restores saved grid layout and runs one SQL query that computes current
 * stock, 30-day outgoing quantity, shortage and a suggested order quantity per item. The resulting
 * DataTable is bound to a checkbox-select grid; rows with a positive suggestion start selected,
 * and editing quantity or price recomputes that row's estimated amount. Summary labels are
 * recomputed after each load, edit and selection change, and both export actions read only the
 * selected rows with a positive quantity.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Text;
using System.Diagnostics;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    /// <summary>
    /// WinForms form with all of its layout built in code; there is no separate designer file, so
    /// every control is created and placed in InitializeComponent.
    /// </summary>
    public class frmKritikStokSiparis : XtraForm
    {
        /// <summary>
        /// Table bound to the grid; it is replaced with a new instance on every load and stays null
        /// until the first successful load, which KpiKartlariniGuncelle checks before reading it.
        /// </summary>
        private DataTable _dtSiparis;
        /// <summary>
        /// Set while Load assigns initial filter values so that the change events on the status,
        /// category and day controls do not each start a database reload.
        /// </summary>
        private bool _isUpdating = false;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl grpFiltreVeOzet;
        private TableLayoutPanel tlpFilter;
        private DevExpress.XtraEditors.LabelControl lblDurumFiltre;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDurumFiltre;
        private DevExpress.XtraEditors.LabelControl lblKategoriFiltre;
        private DevExpress.XtraEditors.ComboBoxEdit cmbKategoriFiltre;
        private DevExpress.XtraEditors.LabelControl lblHedefGun;
        private DevExpress.XtraEditors.SpinEdit spnHedefGun;
        private DevExpress.XtraEditors.SimpleButton btnYenile;
        private DevExpress.XtraEditors.LabelControl lblTedarikci;
        private DevExpress.XtraEditors.LookUpEdit lueTedarikci;
        private DevExpress.XtraEditors.LabelControl lblHedefDepo;
        private DevExpress.XtraEditors.LookUpEdit lueHedefDepo;
        private DevExpress.XtraEditors.SearchControl searchControlSiparis;
        private DevExpress.XtraEditors.PanelControl pnlOzetBilgi;
        private DevExpress.XtraEditors.LabelControl lblKpiTukenenAdet;
        private DevExpress.XtraEditors.LabelControl lblKpiKritikAdet;
        private DevExpress.XtraEditors.LabelControl lblKpiSeciliKalem;
        private DevExpress.XtraEditors.LabelControl lblKpiTahminiMaliyet;
        private DevExpress.XtraGrid.GridControl gcSiparis;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSiparis;
        private DevExpress.XtraGrid.Columns.GridColumn colStokID;
        private DevExpress.XtraGrid.Columns.GridColumn colSonTedarikciID;
        private DevExpress.XtraGrid.Columns.GridColumn colAciliyetDurumu;
        private DevExpress.XtraGrid.Columns.GridColumn colStokKodu;
        private DevExpress.XtraGrid.Columns.GridColumn colBarkod;
        private DevExpress.XtraGrid.Columns.GridColumn colStokAdi;
        private DevExpress.XtraGrid.Columns.GridColumn colKategori;
        private DevExpress.XtraGrid.Columns.GridColumn colBirim;
        private DevExpress.XtraGrid.Columns.GridColumn colMevcutStok;
        private DevExpress.XtraGrid.Columns.GridColumn colKritikStok;
        private DevExpress.XtraGrid.Columns.GridColumn colSon30GunSatis;
        private DevExpress.XtraGrid.Columns.GridColumn colEksikMiktar;
        private DevExpress.XtraGrid.Columns.GridColumn colSiparisMiktar;
        private DevExpress.XtraGrid.Columns.GridColumn colBirimAlisFiyati;
        private DevExpress.XtraGrid.Columns.GridColumn colTahminiTutar;
        private DevExpress.XtraGrid.Columns.GridColumn colSonTedarikciAdi;
        private DevExpress.XtraGrid.Columns.GridColumn colSonAlisTarihi;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repoSpinSiparisMiktar;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repoSpinAlisFiyat;
        private DevExpress.XtraEditors.PanelControl pnlBottomBar;
        private DevExpress.XtraEditors.SimpleButton btnAlisFisiOlustur;
        private DevExpress.XtraEditors.SimpleButton btnWhatsAppSiparis;
        private DevExpress.XtraEditors.SimpleButton btnSifirlaOnerilen;
        private DevExpress.XtraEditors.SimpleButton btnTumunuSec;
        private DevExpress.XtraEditors.SimpleButton btnYazdir;
        private DevExpress.XtraEditors.SimpleButton btnExcel;
        private DevExpress.XtraEditors.SimpleButton btnKapat;

        /// <summary>
        /// InitializeComponent must run first because both following calls touch controls it
        /// creates.
        /// </summary>
        public frmKritikStokSiparis()
        {
            InitializeComponent();
            UygulaDevExpressIkonlar();
            BaglaOlaylar();
        }

        /// <summary>
        /// All icon assignments share one try block, so a failure on any icon leaves the buttons
        /// after it without an icon and shows nothing to the user.
        /// </summary>
        private void UygulaDevExpressIkonlar()
        {
            try
            {
                btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                btnYenile.ImageOptions.SvgImageSize = new Size(16, 16);

                btnAlisFisiOlustur.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                btnAlisFisiOlustur.ImageOptions.SvgImageSize = new Size(16, 16);

                // Falls back to a generic send icon when the WhatsApp helper returns null.
                btnWhatsAppSiparis.ImageOptions.SvgImage = WhatsAppYardimcisi.GetWhatsAppSvgIcon() ?? MenuIconHelper.GetSvgImage("mail/send");
                btnWhatsAppSiparis.ImageOptions.SvgImageSize = new Size(16, 16);

                btnTumunuSec.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
                btnTumunuSec.ImageOptions.SvgImageSize = new Size(16, 16);

                btnSifirlaOnerilen.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/reset");
                btnSifirlaOnerilen.ImageOptions.SvgImageSize = new Size(16, 16);

                btnYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
                btnYazdir.ImageOptions.SvgImageSize = new Size(16, 16);

                btnExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
                btnExcel.ImageOptions.SvgImageSize = new Size(16, 16);

                btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);
            }
            catch { }
        }

        /// <summary>
        /// Wires every event handler once; the constructor calls this after the controls exist.
        /// </summary>
        private void BaglaOlaylar()
        {
            this.Load += FrmKritikStokSiparis_Load;
            // Saves the grid layout under the form name and the key "gvSiparis", the same pair
            // Load uses to restore it, so changing either side breaks layout persistence.
            this.FormClosing += (s, e) =>
            {
                GridLayoutHelper.SaveLayout(gvSiparis, this.Name, "gvSiparis");
                GridLayoutHelper.SaveFormBounds(this);
            };
            this.KeyDown += FrmKritikStokSiparis_KeyDown;

            // Filter changes reload immediately, except while _isUpdating is set during Load.
            cmbDurumFiltre.SelectedIndexChanged += (s, e) => { if (!_isUpdating) VerileriYukle(); };
            cmbKategoriFiltre.SelectedIndexChanged += (s, e) => { if (!_isUpdating) VerileriYukle(); };
            spnHedefGun.EditValueChanged += (s, e) => { if (!_isUpdating) VerileriYukle(); };
            btnYenile.Click += (s, e) => VerileriYukle();

            gvSiparis.CellValueChanged += GvSiparis_CellValueChanged;
            // Selection changes only update the summary labels; they do not touch the data.
            gvSiparis.SelectionChanged += (s, e) => KpiKartlariniGuncelle();
            gvSiparis.CustomDrawCell += GvSiparis_CustomDrawCell;

            btnTumunuSec.Click += BtnTumunuSec_Click;
            // Reloads from the database, which discards every quantity and price edited in the
            // grid and brings back the query's suggested quantities and the default selection.
            btnSifirlaOnerilen.Click += (s, e) => VerileriYukle();
            btnAlisFisiOlustur.Click += BtnAlisFisiOlustur_Click;
            btnWhatsAppSiparis.Click += BtnWhatsAppSiparis_Click;
            btnYazdir.Click += (s, e) => GridExportYardimcisi.Yazdir(gcSiparis, gvSiparis, "Kritik Stok ve Sipariş İhtiyaç Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"));
            btnExcel.Click += (s, e) => GridExportYardimcisi.ExportGrid(gcSiparis, $"TedarikSiparisListesi_{DateTime.Now:yyyyMMdd}");
            btnKapat.Click += (s, e) => this.Close();
        }

        /// <summary>
        /// Initial values are assigned under _isUpdating so that setting the status index and the
        /// category list (which selects its first entry) does not trigger reloads; the finally
        /// block clears the flag before the single VerileriYukle call, so the flag is cleared even
        /// if a step throws.
        /// </summary>
        private void FrmKritikStokSiparis_Load(object sender, EventArgs e)
        {
            _isUpdating = true;
            try
            {
                if (cmbDurumFiltre.Properties.Items.Count > 0)
                    cmbDurumFiltre.SelectedIndex = 0;

                KategorileriYukle();
                TedarikcileriYukle();
                DepolariYukle();

                GridLayoutHelper.RestoreFormBounds(this);
                GridLayoutHelper.RestoreLayout(gvSiparis, this.Name, "gvSiparis");
            }
            finally
            {
                _isUpdating = false;
            }
            VerileriYukle();
        }

        /// <summary>
        /// The first entry, "Tüm Kategoriler", is the text VerileriYukle treats as no category
        /// filter, so it must stay at index 0. Errors are swallowed; on failure the combo keeps
        /// only the entries added before the exception and no item may be selected.
        /// </summary>
        private void KategorileriYukle()
        {
            try
            {
                cmbKategoriFiltre.Properties.Items.Clear();
                cmbKategoriFiltre.Properties.Items.Add("Tüm Kategoriler");

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Null and whitespace-only categories are excluded, and values are trimmed
                    // before being added.
                    string sql = "SELECT DISTINCT Kategori FROM Stoklar WHERE AktifMi = 1 AND Kategori IS NOT NULL AND LTRIM(RTRIM(Kategori)) <> '' ORDER BY Kategori ASC";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            cmbKategoriFiltre.Properties.Items.Add(dr[0].ToString().Trim());
                        }
                        cmbKategoriFiltre.SelectedIndex = 0;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Loads the supplier lookup; Telefon is fetched even though it is not a visible column
        /// because the WhatsApp action reads it from the selected row. Rows with CariTipi
        /// 'Tedarikçi' sort first, then all by name. Load errors are swallowed and leave the lookup
        /// empty.
        /// </summary>
        private void TedarikcileriYukle()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string sql = @"
                    SELECT CariID, CariKodu, AdSoyad, CariTipi, Telefon
                    FROM Cariler
                    WHERE AktifMi = 1 AND AdSoyad <> N'.NAKİT SATIŞLAR' AND CariTipi <> N'Kasa'
                    ORDER BY CASE WHEN CariTipi = N'Tedarikçi' THEN 0 ELSE 1 END, AdSoyad ASC";

                    using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                    {
                        DataTable dtCari = new DataTable();
                        da.Fill(dtCari);
                        lueTedarikci.Properties.DataSource = dtCari;
                        lueTedarikci.Properties.DisplayMember = "AdSoyad";
                        lueTedarikci.Properties.ValueMember = "CariID";

                        lueTedarikci.Properties.Columns.Clear();
                        lueTedarikci.Properties.Columns.Add(new LookUpColumnInfo("CariKodu", "Kod", 70));
                        lueTedarikci.Properties.Columns.Add(new LookUpColumnInfo("AdSoyad", "Tedarikçi / Cari Ünvanı", 200));
                        lueTedarikci.Properties.Columns.Add(new LookUpColumnInfo("CariTipi", "Tipi", 75));
                        lueTedarikci.Properties.PopupWidth = 360;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills the target depot lookup and preselects the default depot;
        /// SeciliSiparisKalemleriniAl also falls back to that default when nothing valid is chosen
        /// here.
        /// </summary>
        private void DepolariYukle()
        {
            try
            {
                DataTable dtDepo = StokDepoServisi.DepoListesiGetir(true);
                lueHedefDepo.Properties.DataSource = dtDepo;
                lueHedefDepo.Properties.DisplayMember = "DepoAdi";
                lueHedefDepo.Properties.ValueMember = "DepoID";

                lueHedefDepo.Properties.Columns.Clear();
                lueHedefDepo.Properties.Columns.Add(new LookUpColumnInfo("DepoKodu", "Kod", 65));
                lueHedefDepo.Properties.Columns.Add(new LookUpColumnInfo("DepoAdi", "Depo Adı", 160));
                lueHedefDepo.Properties.PopupWidth = 240;

                lueHedefDepo.EditValue = StokDepoServisi.VarsayilanDepoIdGetir();
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds the whole list from the database using the current status filter, category and
        /// target-day count, then rebinds the grid, preselects rows and refreshes the summary. Any
        /// failure is reported in a message box and the previous table stays bound.
        /// </summary>
        public void VerileriYukle()
        {
            try
            {
                // The spin editor is limited to 1–365, but a non-positive value still falls back
                // to 30 days.
                int hedefGun = Convert.ToInt32(spnHedefGun.Value > 0 ? spnHedefGun.Value : 30);
                int durumIndex = cmbDurumFiltre.SelectedIndex;
                string secilenKat = cmbKategoriFiltre.Text;

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // The category text is never concatenated into the SQL; only the fixed
                    // condition is appended, and the value goes in as the @kat parameter.
                    string filterKat = "";
                    if (!string.IsNullOrWhiteSpace(secilenKat) && secilenKat != "Tüm Kategoriler")
                    {
                        filterKat = " AND v.Kategori = @kat ";
                    }

                    // SatisHizi sums ÇIKIŞ quantities from the last 30 days per stock item.
                    // SonGiris ranks GİRİŞ movements that have a cari (excluding CariTipi 'Kasa')
                    // newest first, with HareketID breaking date ties, and the join keeps only rn
                    // = 1. Hesap applies defaults for missing values and computes EksikMiktar
                    // (critical minus current when current is below critical, else the absolute
                    // value of a negative stock, else 0) and HedefGunIhtiyaci = ROUND(sales / 30 ×
                    // target days); for example 60 sold and 30 days gives 60.
                    string sql = @"
                    WITH SatisHizi AS (
                        SELECT sh.StokID,
                               SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' AND sh.Tarih >= DATEADD(DAY, -30, GETDATE()) THEN sh.Miktar ELSE 0 END) AS Son30GunSatis
                        FROM StokHareketleri sh
                        GROUP BY sh.StokID
                    ),
                    SonGiris AS (
                        SELECT sh.StokID, sh.CariID, c.AdSoyad AS TedarikciAdi, sh.Tarih AS SonAlisTarihi,
                               ROW_NUMBER() OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih DESC, sh.HareketID DESC) AS rn
                        FROM StokHareketleri sh
                        INNER JOIN Cariler c ON sh.CariID = c.CariID
                        WHERE sh.HareketYonu = N'GİRİŞ' AND sh.CariID IS NOT NULL AND c.CariTipi <> N'Kasa'
                    ),
                    Hesap AS (
                        SELECT 
                            v.StokID,
                            ISNULL(sg.CariID, 0) AS SonTedarikciID,
                            v.StokKodu,
                            v.Barkod,
                            v.StokAdi,
                            ISNULL(v.Kategori, N'-') AS Kategori,
                            ISNULL(v.Birim, N'ADET') AS Birim,
                            ISNULL(v.MevcutStok, 0) AS MevcutStok,
                            ISNULL(v.KritikStok, 0) AS KritikStok,
                            ISNULL(sh.Son30GunSatis, 0) AS Son30GunSatis,
                            ISNULL(v.AlisFiyati, 0) AS BirimAlisFiyati,
                            ISNULL(sg.TedarikciAdi, N'-') AS SonTedarikciAdi,
                            sg.SonAlisTarihi,
                            CASE 
                                WHEN ISNULL(v.KritikStok, 0) > ISNULL(v.MevcutStok, 0) THEN (ISNULL(v.KritikStok, 0) - ISNULL(v.MevcutStok, 0))
                                WHEN ISNULL(v.MevcutStok, 0) < 0 THEN ABS(ISNULL(v.MevcutStok, 0))
                                ELSE 0 
                            END AS EksikMiktar,
                            ROUND((ISNULL(sh.Son30GunSatis, 0) / 30.0) * @hedefGun, 0) AS HedefGunIhtiyaci
                        FROM vw_StokListesi v
                        LEFT JOIN SatisHizi sh ON v.StokID = sh.StokID
                        LEFT JOIN SonGiris sg ON v.StokID = sg.StokID AND sg.rn = 1
                        WHERE v.AktifMi = 1 " + filterKat + @"
                    )
                    SELECT 
                        StokID,
                        SonTedarikciID,
                        CASE 
                            WHEN MevcutStok <= 0 THEN N'Stok Tükendi / Ekside'
                            WHEN KritikStok > 0 AND MevcutStok <= KritikStok THEN N'Kritik Seviye Altında'
                            WHEN HedefGunIhtiyaci > MevcutStok THEN N'Hızlı Tüketim'
                            ELSE N'Stok Yeterli'
                        END AS AciliyetDurumu,
                        StokKodu,
                        Barkod,
                        StokAdi,
                        Kategori,
                        Birim,
                        MevcutStok,
                        KritikStok,
                        Son30GunSatis,
                        EksikMiktar,
                        CAST(
                            CASE 
                                WHEN EksikMiktar >= (HedefGunIhtiyaci - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) AND EksikMiktar > 0 THEN EksikMiktar
                                WHEN (HedefGunIhtiyaci - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) > 0 THEN (HedefGunIhtiyaci - CASE WHEN MevcutStok > 0 THEN MevcutStok ELSE 0 END) + CASE WHEN MevcutStok < 0 THEN ABS(MevcutStok) ELSE 0 END
                                WHEN MevcutStok <= 0 THEN ABS(MevcutStok) + CASE WHEN KritikStok > 0 THEN KritikStok ELSE 10 END
                                ELSE 0
                            END AS DECIMAL(18,2)
                        ) AS SiparisMiktar,
                        BirimAlisFiyati,
                        CAST(0 AS DECIMAL(18,2)) AS TahminiTutar,
                        SonTedarikciAdi,
                        SonAlisTarihi
                    FROM Hesap
                    WHERE 1=1
                ";

                    // The index follows the order of the items added to cmbDurumFiltre in
                    // InitializeComponent: 0 is the union of the three conditions, 1–3 apply one
                    // each, and index 4 (all active cards) adds no condition. The fast-consumption
                    // filter also requires sales in the last 30 days, which the AciliyetDurumu
                    // text does not check.
                    if (durumIndex == 0)
                    {
                        sql += " AND (MevcutStok <= 0 OR (KritikStok > 0 AND MevcutStok <= KritikStok) OR (HedefGunIhtiyaci > MevcutStok AND Son30GunSatis > 0)) ";
                    }
                    else if (durumIndex == 1)
                    {
                        sql += " AND (MevcutStok <= 0) ";
                    }
                    else if (durumIndex == 2)
                    {
                        sql += " AND (KritikStok > 0 AND MevcutStok <= KritikStok) ";
                    }
                    else if (durumIndex == 3)
                    {
                        sql += " AND (HedefGunIhtiyaci > MevcutStok AND Son30GunSatis > 0) ";
                    }

                    // Sort groups match the status ranks: stock at or below zero first, then at or
                    // below the critical level, then the rest; within a group the lowest stock
                    // comes first, then the highest 30-day sales.
                    sql += " ORDER BY CASE WHEN MevcutStok <= 0 THEN 0 WHEN KritikStok > 0 AND MevcutStok <= KritikStok THEN 1 ELSE 2 END, MevcutStok ASC, Son30GunSatis DESC";

                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        // @hedefGun is always needed by the query; @kat is added only when its
                        // condition was appended, otherwise the command would carry an unused
                        // parameter.
                        cmd.Parameters.AddWithValue("@hedefGun", hedefGun);
                        if (!string.IsNullOrWhiteSpace(filterKat))
                        {
                            cmd.Parameters.AddWithValue("@kat", secilenKat);
                        }

                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        {
                            _dtSiparis = new DataTable();
                            // SiparisMiktar arrives already computed by the query. With stock 4,
                            // critical 10 and need 60, shortage 6 is below 60 − 4 = 56, so 56 is
                            // suggested. With stock −3, critical 0 and no sales, shortage 3 wins.
                            // With stock 0, critical 0 and no sales, every earlier branch yields
                            // nothing, so the fixed fallback of 10 applies.
                            da.Fill(_dtSiparis);

                            // Columns read-only settings
                            foreach (DataColumn dc in _dtSiparis.Columns)
                            {
                                // Only the two editable values and TahminiTutar stay writable;
                                // TahminiTutar must be writable because this code writes it, while
                                // the grid column itself disallows user edits.
                                dc.ReadOnly = !(dc.ColumnName == "SiparisMiktar" || dc.ColumnName == "BirimAlisFiyati" || dc.ColumnName == "TahminiTutar");
                            }

                            // Initial estimates computation
                            foreach (DataRow row in _dtSiparis.Rows)
                            {
                                // The query returns TahminiTutar as 0, so each row's estimate is
                                // filled here: 56 × 12.50 = 700.00, rounded to two decimals.
                                decimal miktar = Convert.ToDecimal(row["SiparisMiktar"] ?? 0m);
                                decimal fiyat = Convert.ToDecimal(row["BirimAlisFiyati"] ?? 0m);
                                row["TahminiTutar"] = Math.Round(miktar * fiyat, 2);
                            }

                            // The grid is bound before selecting because selection works on grid
                            // row handles, not on DataTable rows.
                            gcSiparis.DataSource = _dtSiparis;

                            // Initially select items that need purchase (SiparisMiktar > 0)
                            gvSiparis.BeginSelection();
                            try
                            {
                                gvSiparis.ClearSelection();
                                for (int i = 0; i < gvSiparis.RowCount; i++)
                                {
                                    decimal orderAmount = Convert.ToDecimal(gvSiparis.GetRowCellValue(i, "SiparisMiktar") ?? 0m);
                                    if (orderAmount > 0)
                                    {
                                        gvSiparis.SelectRow(i);
                                    }
                                }
                            }
                            finally
                            {
                                gvSiparis.EndSelection();
                            }

                            KpiKartlariniGuncelle();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Kritik stok ve tedarik listesi yüklenirken hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Recomputes a row's estimated amount when quantity or price changes and keeps the summary
        /// current. Negative handles (group or special rows) are ignored.
        /// </summary>
        private void GvSiparis_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.RowHandle < 0) return;

            if (e.Column.FieldName == "SiparisMiktar" || e.Column.FieldName == "BirimAlisFiyati")
            {
                decimal miktar = Convert.ToDecimal(gvSiparis.GetRowCellValue(e.RowHandle, "SiparisMiktar") ?? 0m);
                decimal fiyat = Convert.ToDecimal(gvSiparis.GetRowCellValue(e.RowHandle, "BirimAlisFiyati") ?? 0m);
                decimal tutar = Math.Round(miktar * fiyat, 2);

                // Writing TahminiTutar raises CellValueChanged again, but that field is not one of
                // the two checked names, so the handler does not recurse.
                gvSiparis.SetRowCellValue(e.RowHandle, "TahminiTutar", tutar);

                // Auto select row if order quantity is updated
                if (miktar > 0 && !gvSiparis.IsRowSelected(e.RowHandle))
                {
                    gvSiparis.SelectRow(e.RowHandle);
                }

                KpiKartlariniGuncelle();
            }
        }

        /// <summary>
        /// The out-of-stock and below-critical counts come from every row in _dtSiparis, ignoring
        /// the grid's search and auto-filter, while the selected-row totals come from the grid's
        /// current selection.
        /// </summary>
        private void KpiKartlariniGuncelle()
        {
            if (_dtSiparis == null) return;

            int countUkenen = 0;
            int countKritik = 0;

            foreach (DataRow dr in _dtSiparis.Rows)
            {
                decimal currentStockVal = Convert.ToDecimal(dr["MevcutStok"] ?? 0m);
                decimal criticalStockVal = Convert.ToDecimal(dr["KritikStok"] ?? 0m);

                // The two counts are exclusive: an item with stock ≤ 0 is counted only as out of
                // stock, even if it is also below its critical level.
                if (currentStockVal <= 0)
                    countUkenen++;
                else if (criticalStockVal > 0 && currentStockVal <= criticalStockVal)
                    countKritik++;
            }

            int[] selectedHandles = gvSiparis.GetSelectedRows();
            int countSelected = 0;
            decimal totalSelectedQuantity = 0m;
            decimal totalEstimatedCost = 0m;

            foreach (int h in selectedHandles)
            {
                // Negative handles from the selection list are skipped, so group rows never add to
                // the totals.
                if (h >= 0)
                {
                    decimal orderAmount = Convert.ToDecimal(gvSiparis.GetRowCellValue(h, "SiparisMiktar") ?? 0m);
                    decimal rowTotalEstimated = Convert.ToDecimal(gvSiparis.GetRowCellValue(h, "TahminiTutar") ?? 0m);
                    countSelected++;
                    totalSelectedQuantity += orderAmount;
                    totalEstimatedCost += rowTotalEstimated;
                }
            }

            lblKpiTukenenAdet.Text = $"Tükenen / Ekside: {countUkenen} Ürün";
            lblKpiKritikAdet.Text = $"Kritik Seviye Altında: {countKritik} Ürün";
            // N2 uses the current culture's number format, matching the "0,00" placeholder text
            // set in InitializeComponent.
            lblKpiSeciliKalem.Text = $"Seçili Sipariş: {countSelected} Kalem ({totalSelectedQuantity:N2} Adet)";
            lblKpiTahminiMaliyet.Text = $"Tahmini Tedarik Maliyeti: {totalEstimatedCost:N2} TL";
        }

        /// <summary>
        /// Bolds urgent status cells and non-positive stock cells; only the font changes and the
        /// cell is still drawn by the grid.
        /// </summary>
        private void GvSiparis_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle < 0) return;

            if (e.Column.FieldName == "AciliyetDurumu")
            {
                string status = e.CellValue?.ToString() ?? "";
                // Matches substrings of the status texts produced by the query's CASE, so renaming
                // those texts in SQL silently stops the highlighting.
                if (status.Contains("Tükendi") || status.Contains("Ekside") || status.Contains("Kritik"))
                {
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
            }
            else if (e.Column.FieldName == "MevcutStok")
            {
                decimal mevcutStok = Convert.ToDecimal(e.CellValue ?? 0m);
                if (mevcutStok <= 0)
                {
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Acts as a toggle: when every row is already selected (and there is at least one), it
        /// clears the selection; otherwise it selects all rows.
        /// </summary>
        private void BtnTumunuSec_Click(object sender, EventArgs e)
        {
            if (gvSiparis.SelectedRowsCount == gvSiparis.RowCount && gvSiparis.RowCount > 0)
            {
                gvSiparis.ClearSelection();
            }
            else
            {
                gvSiparis.SelectAll();
            }
            KpiKartlariniGuncelle();
        }

        /// <summary>
        /// Collects the selected rows with a name and a positive quantity as tuples. Every item
        /// gets the same depot: the lookup value when it parses to a positive integer, otherwise
        /// the default depot. TedarikciID is 0 when the item has no recorded last supplier.
        /// </summary>
        private List<(string StokAdi, string Birim, decimal Miktar, decimal BirimFiyat, int DepoID, int TedarikciID)> SeciliSiparisKalemleriniAl()
        {
            var liste = new List<(string, string, decimal, decimal, int, int)>();

            // Commits any value still open in the cell editor so a quantity typed but not yet
            // confirmed is included.
            gvSiparis.PostEditor();
            gvSiparis.UpdateCurrentRow();

            int hedefDepoID = 0;
            if (lueHedefDepo.EditValue != null && int.TryParse(lueHedefDepo.EditValue.ToString(), out int did) && did > 0)
                hedefDepoID = did;
            else
                hedefDepoID = StokDepoServisi.VarsayilanDepoIdGetir();

            int[] handles = gvSiparis.GetSelectedRows();
            foreach (int h in handles)
            {
                if (h >= 0)
                {
                    string stokAdi = gvSiparis.GetRowCellValue(h, "StokAdi")?.ToString() ?? "";
                    string birim = gvSiparis.GetRowCellValue(h, "Birim")?.ToString() ?? "ADET";
                    decimal miktar = Convert.ToDecimal(gvSiparis.GetRowCellValue(h, "SiparisMiktar") ?? 0m);
                    decimal fiyat = Convert.ToDecimal(gvSiparis.GetRowCellValue(h, "BirimAlisFiyati") ?? 0m);
                    int tedID = Convert.ToInt32(gvSiparis.GetRowCellValue(h, "SonTedarikciID") ?? 0);

                    // Selected rows with a zero quantity are dropped here, so an empty result can
                    // mean either nothing selected or nothing ordered.
                    if (!string.IsNullOrWhiteSpace(stokAdi) && miktar > 0)
                    {
                        liste.Add((stokAdi, birim, miktar, fiyat, hedefDepoID, tedID));
                    }
                }
            }
            return liste;
        }

        /// <summary>
        /// Opens a purchase invoice form prefilled with the selected items; F2 also routes here.
        /// </summary>
        private void BtnAlisFisiOlustur_Click(object sender, EventArgs e)
        {
            var seciliKalemler = SeciliSiparisKalemleriniAl();
            if (seciliKalemler.Count == 0)
            {
                XtraMessageBox.Show("Lütfen alış faturası oluşturmak istediğiniz ürünleri tablodan seçiniz ve sipariş miktarının 0'dan büyük olduğundan emin olunuz.", "Ürün Seçilmedi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Try retrieving selected custom supplier from lookup edit
            int? cariID = null;
            // A supplier chosen in the lookup always wins over the items' own last suppliers.
            if (lueTedarikci.EditValue != null && int.TryParse(lueTedarikci.EditValue.ToString(), out int cId) && cId > 0)
            {
                cariID = cId;
            }
            else
            {
                // Try fallback to most frequent supplier among selected items
                var mostFrequent = seciliKalemler
                    .Where(x => x.TedarikciID > 0)
                    .GroupBy(x => x.TedarikciID)
                    .OrderByDescending(g => g.Count())
                    .FirstOrDefault();
                if (mostFrequent != null)
                {
                    cariID = mostFrequent.Key;
                }
            }

            // Convert to expected format (StokAdi, Miktar, Fiyat, DepoID)
            var frmList = seciliKalemler.Select(k => (k.StokAdi, k.Miktar, k.BirimFiyat, k.DepoID)).ToList();
            string aciklama = $"Tedarik Planlama ({seciliKalemler.Count} Kalem Kritik Stok Siparişi)";

            var frm = new frmFisGiris("Alış Fatura");
            frm.TedarikSiparisYukle(cariID, aciklama, frmList);

            // Inside the MDI parent the invoice opens as a tab and this list is not refreshed;
            // only the modal path reloads after the invoice form closes.
            if (this.MdiParent is AnaForm anaFrm)
                anaFrm.OpenFormInTab(frm);
            else
            {
                frm.ShowDialog(this);
                // Recalculate critical stock values upon closing
                VerileriYukle();
            }
        }

        /// <summary>
        /// Builds a plain-text order from the selected items, copies it to the clipboard and tries
        /// to open WhatsApp with it. The supplier name and phone come only from the lookup; without
        /// a choice the message uses a generic greeting and no phone number.
        /// </summary>
        private void BtnWhatsAppSiparis_Click(object sender, EventArgs e)
        {
            var seciliKalemler = SeciliSiparisKalemleriniAl();
            if (seciliKalemler.Count == 0)
            {
                XtraMessageBox.Show("Lütfen WhatsApp sipariş listesine eklemek istediğiniz ürünleri seçiniz.", "Ürün Seçilmedi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string tedarikciAdi = "Sayın Yetkili";
            string telefon = "";

            if (lueTedarikci.EditValue != null && int.TryParse(lueTedarikci.EditValue.ToString(), out int cId) && cId > 0)
            {
                tedarikciAdi = lueTedarikci.Text;
                var drv = lueTedarikci.GetSelectedDataRow() as DataRowView;
                if (drv != null && drv.Row.Table.Columns.Contains("Telefon"))
                {
                    // Telefon is read from the lookup's data row, which exists because
                    // TedarikcileriYukle selects that column.
                    telefon = drv["Telefon"]?.ToString() ?? "";
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"*TEDARİK SİPARİŞ LİSTESİ ({DateTime.Now:dd.MM.yyyy})*");
            sb.AppendLine($"Sayın *{tedarikciAdi}*,");
            sb.AppendLine("Aşağıdaki ürünler için sipariş talebimizdir:");
            sb.AppendLine("----------------------------------------");

            int idx = 1;
            foreach (var k in seciliKalemler)
            {
                // Asterisks are WhatsApp bold markers. N0 rounds the quantity, so 2.5 is written
                // as 3 even though the grid shows two decimals.
                sb.AppendLine($"{idx}. *{k.StokAdi}* - *{k.Miktar:N0} {k.Birim}*");
                idx++;
            }

            sb.AppendLine("----------------------------------------");
            sb.AppendLine($"Toplam: *{seciliKalemler.Count} Kalem Ürün*");
            sb.AppendLine("İyi çalışmalar dileriz.");

            string orderText = sb.ToString();

            try
            {
                // Clipboard access can fail when another process holds it; the error is ignored
                // and the URL launch still runs.
                Clipboard.SetText(orderText);
            }
            catch { }

            string normalizedPhone = WhatsAppYardimcisi.NormalizePhoneForWhatsApp(telefon);
            string encodedText = Uri.EscapeDataString(orderText);
            // The phone parameter is included only when normalization returns a non-empty number;
            // otherwise WhatsApp opens without a preset recipient.
            string waUrl = !string.IsNullOrEmpty(normalizedPhone) ? $"whatsapp://send?phone={normalizedPhone}&text={encodedText}" : $"whatsapp://send?text={encodedText}";

            try
            {
                Process.Start(new ProcessStartInfo(waUrl) { UseShellExecute = true });
            }
            catch
            {
                // This fallback reports that the list was copied even if the clipboard step
                // failed.
                XtraMessageBox.Show("Sipariş listesi panoya kopyalandı!\nWhatsApp'ta Ctrl+V yaparak gönderebilirsiniz.\n\n" + orderText, "Sipariş Listesi Kopyalandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Receives keys from child controls because KeyPreview is set in InitializeComponent. F5
        /// reloads, F2 creates the invoice and Esc closes; each marks the key as handled.
        /// </summary>
        private void FrmKritikStokSiparis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                VerileriYukle();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F2)
            {
                BtnAlisFisiOlustur_Click(sender, e);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Disposes the components container; the controls themselves are disposed through the
        /// form's Controls collection by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Hücrede Ayrıntılı Ayrı Ayrı Yazılan Arayüz (GUI) Kısım Kodları

        /// <summary>
        /// Builds the layout: a top group holding an eight-column, two-row filter table with the
        /// summary labels docked at its bottom, the grid filling the middle, and a bottom button
        /// bar. The grid uses checkbox multi-selection, and only the quantity and price columns are
        /// editable, through spin editors limited to 0–1,000,000 and 0–10,000,000. The order of
        /// cmbDurumFiltre items defines the status indexes used by VerileriYukle, and the search
        /// control is attached to the grid, so its text filters rows without reloading.
        /// </summary>
        private void InitializeComponent()
        {
            grpFiltreVeOzet = new DevExpress.XtraEditors.GroupControl();
            tlpFilter = new TableLayoutPanel();
            lblDurumFiltre = new DevExpress.XtraEditors.LabelControl();
            cmbDurumFiltre = new DevExpress.XtraEditors.ComboBoxEdit();
            lblKategoriFiltre = new DevExpress.XtraEditors.LabelControl();
            cmbKategoriFiltre = new DevExpress.XtraEditors.ComboBoxEdit();
            lblHedefGun = new DevExpress.XtraEditors.LabelControl();
            spnHedefGun = new DevExpress.XtraEditors.SpinEdit();
            btnYenile = new DevExpress.XtraEditors.SimpleButton();
            lblTedarikci = new DevExpress.XtraEditors.LabelControl();
            lueTedarikci = new DevExpress.XtraEditors.LookUpEdit();
            lblHedefDepo = new DevExpress.XtraEditors.LabelControl();
            lueHedefDepo = new DevExpress.XtraEditors.LookUpEdit();
            searchControlSiparis = new DevExpress.XtraEditors.SearchControl();
            pnlOzetBilgi = new DevExpress.XtraEditors.PanelControl();
            lblKpiTukenenAdet = new DevExpress.XtraEditors.LabelControl();
            lblKpiKritikAdet = new DevExpress.XtraEditors.LabelControl();
            lblKpiSeciliKalem = new DevExpress.XtraEditors.LabelControl();
            lblKpiTahminiMaliyet = new DevExpress.XtraEditors.LabelControl();

            gcSiparis = new DevExpress.XtraGrid.GridControl();
            gvSiparis = new DevExpress.XtraGrid.Views.Grid.GridView();
            colStokID = new DevExpress.XtraGrid.Columns.GridColumn();
            colSonTedarikciID = new DevExpress.XtraGrid.Columns.GridColumn();
            colAciliyetDurumu = new DevExpress.XtraGrid.Columns.GridColumn();
            colStokKodu = new DevExpress.XtraGrid.Columns.GridColumn();
            colBarkod = new DevExpress.XtraGrid.Columns.GridColumn();
            colStokAdi = new DevExpress.XtraGrid.Columns.GridColumn();
            colKategori = new DevExpress.XtraGrid.Columns.GridColumn();
            colBirim = new DevExpress.XtraGrid.Columns.GridColumn();
            colMevcutStok = new DevExpress.XtraGrid.Columns.GridColumn();
            colKritikStok = new DevExpress.XtraGrid.Columns.GridColumn();
            colSon30GunSatis = new DevExpress.XtraGrid.Columns.GridColumn();
            colEksikMiktar = new DevExpress.XtraGrid.Columns.GridColumn();
            colSiparisMiktar = new DevExpress.XtraGrid.Columns.GridColumn();
            colBirimAlisFiyati = new DevExpress.XtraGrid.Columns.GridColumn();
            colTahminiTutar = new DevExpress.XtraGrid.Columns.GridColumn();
            colSonTedarikciAdi = new DevExpress.XtraGrid.Columns.GridColumn();
            colSonAlisTarihi = new DevExpress.XtraGrid.Columns.GridColumn();
            repoSpinSiparisMiktar = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            repoSpinAlisFiyat = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();

            pnlBottomBar = new DevExpress.XtraEditors.PanelControl();
            btnAlisFisiOlustur = new DevExpress.XtraEditors.SimpleButton();
            btnWhatsAppSiparis = new DevExpress.XtraEditors.SimpleButton();
            btnSifirlaOnerilen = new DevExpress.XtraEditors.SimpleButton();
            btnTumunuSec = new DevExpress.XtraEditors.SimpleButton();
            btnYazdir = new DevExpress.XtraEditors.SimpleButton();
            btnExcel = new DevExpress.XtraEditors.SimpleButton();
            btnKapat = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)grpFiltreVeOzet).BeginInit();
            grpFiltreVeOzet.SuspendLayout();
            tlpFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cmbDurumFiltre.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbKategoriFiltre.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spnHedefGun.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lueTedarikci.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lueHedefDepo.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)searchControlSiparis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlOzetBilgi).BeginInit();
            pnlOzetBilgi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcSiparis).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvSiparis).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoSpinSiparisMiktar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoSpinAlisFiyat).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlBottomBar).BeginInit();
            pnlBottomBar.SuspendLayout();
            this.SuspendLayout();

            // grpFiltreVeOzet
            grpFiltreVeOzet.Controls.Add(tlpFilter);
            grpFiltreVeOzet.Controls.Add(pnlOzetBilgi);
            grpFiltreVeOzet.Dock = DockStyle.Top;
            grpFiltreVeOzet.Location = new Point(0, 0);
            grpFiltreVeOzet.Name = "grpFiltreVeOzet";
            grpFiltreVeOzet.Padding = new Padding(4);
            grpFiltreVeOzet.Size = new Size(1240, 128);
            grpFiltreVeOzet.TabIndex = 0;
            grpFiltreVeOzet.Text = "Filtre Kriterleri ve Tedarik Özeti";

            // tlpFilter
            tlpFilter.BackColor = Color.Transparent;
            tlpFilter.ColumnCount = 8;
            tlpFilter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 105F));
            tlpFilter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 290F));
            tlpFilter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 85F));
            tlpFilter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 175F));
            tlpFilter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 115F));
            tlpFilter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            tlpFilter.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFilter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 145F));

            // Row 1
            tlpFilter.Controls.Add(lblDurumFiltre, 0, 0);
            tlpFilter.Controls.Add(cmbDurumFiltre, 1, 0);
            tlpFilter.Controls.Add(lblKategoriFiltre, 2, 0);
            tlpFilter.Controls.Add(cmbKategoriFiltre, 3, 0);
            tlpFilter.Controls.Add(lblHedefGun, 4, 0);
            tlpFilter.Controls.Add(spnHedefGun, 5, 0);
            tlpFilter.Controls.Add(btnYenile, 7, 0);

            // Row 2
            tlpFilter.Controls.Add(lblTedarikci, 0, 1);
            tlpFilter.Controls.Add(lueTedarikci, 1, 1);
            tlpFilter.Controls.Add(lblHedefDepo, 2, 1);
            tlpFilter.Controls.Add(lueHedefDepo, 3, 1);
            tlpFilter.Controls.Add(searchControlSiparis, 4, 1);
            tlpFilter.SetColumnSpan(searchControlSiparis, 4);

            tlpFilter.Dock = DockStyle.Top;
            tlpFilter.Location = new Point(6, 25);
            tlpFilter.Name = "tlpFilter";
            tlpFilter.RowCount = 2;
            tlpFilter.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tlpFilter.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tlpFilter.Size = new Size(1228, 64);
            tlpFilter.TabIndex = 0;

            // Labels
            lblDurumFiltre.Anchor = AnchorStyles.Left;
            lblDurumFiltre.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblDurumFiltre.Appearance.Options.UseFont = true;
            lblDurumFiltre.Name = "lblDurumFiltre";
            lblDurumFiltre.Text = "Liste Kapsamı:";

            cmbDurumFiltre.Dock = DockStyle.Fill;
            cmbDurumFiltre.Margin = new Padding(3, 4, 8, 4);
            cmbDurumFiltre.Name = "cmbDurumFiltre";
            cmbDurumFiltre.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cmbDurumFiltre.Properties.Items.AddRange(new object[] {
                "Tüm İhtiyaç Listesi (Kritik + Tükenen + Hızlı)",
                "Sadece Stoğu Tükenen / Eksideki Ürünler (<= 0)",
                "Sadece Kritik Seviye Altındaki Ürünler",
                "Son 30 Günde Satış Hızı Stoğu Aşan Ürünler",
                "Tüm Aktif Stok Kartları"
            });
            cmbDurumFiltre.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cmbDurumFiltre.TabIndex = 0;

            lblKategoriFiltre.Anchor = AnchorStyles.Left;
            lblKategoriFiltre.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblKategoriFiltre.Appearance.Options.UseFont = true;
            lblKategoriFiltre.Name = "lblKategoriFiltre";
            lblKategoriFiltre.Text = "Kategori:";

            cmbKategoriFiltre.Dock = DockStyle.Fill;
            cmbKategoriFiltre.Margin = new Padding(3, 4, 8, 4);
            cmbKategoriFiltre.Name = "cmbKategoriFiltre";
            cmbKategoriFiltre.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cmbKategoriFiltre.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cmbKategoriFiltre.TabIndex = 1;

            lblHedefGun.Anchor = AnchorStyles.Left;
            lblHedefGun.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblHedefGun.Appearance.Options.UseFont = true;
            lblHedefGun.Name = "lblHedefGun";
            lblHedefGun.Text = "Kaç Günlük Stok?:";

            spnHedefGun.Dock = DockStyle.Fill;
            spnHedefGun.EditValue = 30M;
            spnHedefGun.Margin = new Padding(3, 4, 8, 4);
            spnHedefGun.Name = "spnHedefGun";
            spnHedefGun.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            spnHedefGun.Properties.IsFloatValue = false;
            spnHedefGun.Properties.Mask.EditMask = "N0";
            spnHedefGun.Properties.MaxValue = 365M;
            spnHedefGun.Properties.MinValue = 1M;
            spnHedefGun.TabIndex = 2;

            btnYenile.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnYenile.Appearance.Options.UseFont = true;
            btnYenile.Dock = DockStyle.Fill;
            btnYenile.Margin = new Padding(3, 2, 3, 2);
            btnYenile.Name = "btnYenile";
            btnYenile.TabIndex = 3;
            btnYenile.Text = "Hesapla / Yenile (F5)";

            lblTedarikci.Anchor = AnchorStyles.Left;
            lblTedarikci.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblTedarikci.Appearance.Options.UseFont = true;
            lblTedarikci.Name = "lblTedarikci";
            lblTedarikci.Text = "Tedarikçi Cari:";

            lueTedarikci.Dock = DockStyle.Fill;
            lueTedarikci.Margin = new Padding(3, 4, 8, 4);
            lueTedarikci.Name = "lueTedarikci";
            lueTedarikci.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            lueTedarikci.Properties.NullText = "Tedarikçi Seçiniz (İsteğe Bağlı)...";
            lueTedarikci.TabIndex = 4;

            lblHedefDepo.Anchor = AnchorStyles.Left;
            lblHedefDepo.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblHedefDepo.Appearance.Options.UseFont = true;
            lblHedefDepo.Name = "lblHedefDepo";
            lblHedefDepo.Text = "Giriş Deposu:";

            lueHedefDepo.Dock = DockStyle.Fill;
            lueHedefDepo.Margin = new Padding(3, 4, 8, 4);
            lueHedefDepo.Name = "lueHedefDepo";
            lueHedefDepo.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            lueHedefDepo.Properties.NullText = "Depo Seçiniz...";
            lueHedefDepo.TabIndex = 5;

            // searchControlSiparis
            searchControlSiparis.Client = gcSiparis;
            searchControlSiparis.Dock = DockStyle.Fill;
            searchControlSiparis.Margin = new Padding(3, 4, 3, 4);
            searchControlSiparis.Name = "searchControlSiparis";
            searchControlSiparis.Properties.Buttons.AddRange(new EditorButton[] {
                new DevExpress.XtraEditors.Repository.ClearButton(),
                new DevExpress.XtraEditors.Repository.SearchButton()
            });
            searchControlSiparis.Properties.Client = gcSiparis;
            searchControlSiparis.Properties.NullValuePrompt = "Tabloda Ürün Adı, Stok Kodu, Barkod veya Tedarikçi Ara...";
            searchControlSiparis.TabIndex = 6;

            // pnlOzetBilgi
            pnlOzetBilgi.BorderStyle = BorderStyles.NoBorder;
            pnlOzetBilgi.Controls.Add(lblKpiTukenenAdet);
            pnlOzetBilgi.Controls.Add(lblKpiKritikAdet);
            pnlOzetBilgi.Controls.Add(lblKpiSeciliKalem);
            pnlOzetBilgi.Controls.Add(lblKpiTahminiMaliyet);
            pnlOzetBilgi.Dock = DockStyle.Bottom;
            pnlOzetBilgi.Location = new Point(6, 96);
            pnlOzetBilgi.Name = "pnlOzetBilgi";
            pnlOzetBilgi.Size = new Size(1228, 24);
            pnlOzetBilgi.TabIndex = 1;

            lblKpiTukenenAdet.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblKpiTukenenAdet.Appearance.Options.UseFont = true;
            lblKpiTukenenAdet.Dock = DockStyle.Left;
            lblKpiTukenenAdet.Padding = new Padding(4, 2, 18, 2);
            lblKpiTukenenAdet.Name = "lblKpiTukenenAdet";
            lblKpiTukenenAdet.Text = "Tükenen / Ekside: 0 Ürün";

            lblKpiKritikAdet.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblKpiKritikAdet.Appearance.Options.UseFont = true;
            lblKpiKritikAdet.Dock = DockStyle.Left;
            lblKpiKritikAdet.Padding = new Padding(4, 2, 18, 2);
            lblKpiKritikAdet.Name = "lblKpiKritikAdet";
            lblKpiKritikAdet.Text = "Kritik Seviye Altında: 0 Ürün";

            lblKpiSeciliKalem.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblKpiSeciliKalem.Appearance.Options.UseFont = true;
            lblKpiSeciliKalem.Dock = DockStyle.Left;
            lblKpiSeciliKalem.Padding = new Padding(4, 2, 18, 2);
            lblKpiSeciliKalem.Name = "lblKpiSeciliKalem";
            lblKpiSeciliKalem.Text = "Seçili Sipariş: 0 Kalem (0,00 Adet)";

            lblKpiTahminiMaliyet.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            lblKpiTahminiMaliyet.Appearance.Options.UseFont = true;
            lblKpiTahminiMaliyet.Dock = DockStyle.Right;
            lblKpiTahminiMaliyet.Padding = new Padding(10, 2, 6, 2);
            lblKpiTahminiMaliyet.Name = "lblKpiTahminiMaliyet";
            lblKpiTahminiMaliyet.Text = "Tahmini Tedarik Maliyeti: 0,00 TL";

            pnlOzetBilgi.Controls.SetChildIndex(lblKpiSeciliKalem, 0);
            pnlOzetBilgi.Controls.SetChildIndex(lblKpiKritikAdet, 1);
            pnlOzetBilgi.Controls.SetChildIndex(lblKpiTukenenAdet, 2);

            // gcSiparis
            gcSiparis.Dock = DockStyle.Fill;
            gcSiparis.Location = new Point(0, 118);
            gcSiparis.MainView = gvSiparis;
            gcSiparis.Name = "gcSiparis";
            gcSiparis.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                repoSpinSiparisMiktar,
                repoSpinAlisFiyat
            });
            gcSiparis.Size = new Size(1240, 486);
            gcSiparis.TabIndex = 1;
            gcSiparis.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvSiparis });

            // gvSiparis
            gvSiparis.ColumnPanelRowHeight = 32;
            gvSiparis.Columns.AddRange(new GridColumn[] {
                colStokID,
                colSonTedarikciID,
                colAciliyetDurumu,
                colStokKodu,
                colBarkod,
                colStokAdi,
                colKategori,
                colBirim,
                colMevcutStok,
                colKritikStok,
                colSon30GunSatis,
                colEksikMiktar,
                colSiparisMiktar,
                colBirimAlisFiyati,
                colTahminiTutar,
                colSonTedarikciAdi,
                colSonAlisTarihi
            });
            gvSiparis.GridControl = gcSiparis;
            gvSiparis.Name = "gvSiparis";
            gvSiparis.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            gvSiparis.OptionsSelection.CheckBoxSelectorColumnWidth = 35;
            gvSiparis.OptionsSelection.MultiSelect = true;
            gvSiparis.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            gvSiparis.OptionsView.EnableAppearanceEvenRow = true;
            gvSiparis.OptionsView.ShowAutoFilterRow = true;
            gvSiparis.OptionsView.ShowFooter = true;
            gvSiparis.OptionsView.ShowGroupPanel = false;
            gvSiparis.RowHeight = 28;

            // colStokID
            colStokID.Caption = "StokID";
            colStokID.FieldName = "StokID";
            colStokID.Name = "colStokID";
            colStokID.Visible = false;

            // colSonTedarikciID
            colSonTedarikciID.Caption = "SonTedarikciID";
            colSonTedarikciID.FieldName = "SonTedarikciID";
            colSonTedarikciID.Name = "colSonTedarikciID";
            colSonTedarikciID.Visible = false;

            // colAciliyetDurumu
            colAciliyetDurumu.Caption = "Durum";
            colAciliyetDurumu.FieldName = "AciliyetDurumu";
            colAciliyetDurumu.Name = "colAciliyetDurumu";
            colAciliyetDurumu.OptionsColumn.AllowEdit = false;
            colAciliyetDurumu.Visible = true;
            colAciliyetDurumu.VisibleIndex = 0;
            colAciliyetDurumu.Width = 140;

            // colStokKodu
            colStokKodu.Caption = "Stok Kodu";
            colStokKodu.FieldName = "StokKodu";
            colStokKodu.Name = "colStokKodu";
            colStokKodu.OptionsColumn.AllowEdit = false;
            colStokKodu.Visible = true;
            colStokKodu.VisibleIndex = 1;
            colStokKodu.Width = 85;

            // colBarkod
            colBarkod.Caption = "Barkod";
            colBarkod.FieldName = "Barkod";
            colBarkod.Name = "colBarkod";
            colBarkod.OptionsColumn.AllowEdit = false;
            colBarkod.Visible = true;
            colBarkod.VisibleIndex = 2;
            colBarkod.Width = 95;

            // colStokAdi
            colStokAdi.Caption = "Ürün / Stok Adı";
            colStokAdi.FieldName = "StokAdi";
            colStokAdi.Name = "colStokAdi";
            colStokAdi.OptionsColumn.AllowEdit = false;
            colStokAdi.Visible = true;
            colStokAdi.VisibleIndex = 3;
            colStokAdi.Width = 220;

            // colKategori
            colKategori.Caption = "Kategori";
            colKategori.FieldName = "Kategori";
            colKategori.Name = "colKategori";
            colKategori.OptionsColumn.AllowEdit = false;
            colKategori.Visible = true;
            colKategori.VisibleIndex = 4;
            colKategori.Width = 95;

            // colBirim
            colBirim.Caption = "Birim";
            colBirim.FieldName = "Birim";
            colBirim.Name = "colBirim";
            colBirim.OptionsColumn.AllowEdit = false;
            colBirim.Visible = true;
            colBirim.VisibleIndex = 5;
            colBirim.Width = 55;

            // colMevcutStok
            colMevcutStok.Caption = "Mevcut Stok";
            colMevcutStok.DisplayFormat.FormatString = "N2";
            colMevcutStok.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colMevcutStok.FieldName = "MevcutStok";
            colMevcutStok.Name = "colMevcutStok";
            colMevcutStok.OptionsColumn.AllowEdit = false;
            colMevcutStok.Visible = true;
            colMevcutStok.VisibleIndex = 6;
            colMevcutStok.Width = 95;

            // colKritikStok
            colKritikStok.Caption = "Kritik Sınır";
            colKritikStok.DisplayFormat.FormatString = "N2";
            colKritikStok.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colKritikStok.FieldName = "KritikStok";
            colKritikStok.Name = "colKritikStok";
            colKritikStok.OptionsColumn.AllowEdit = false;
            colKritikStok.Visible = true;
            colKritikStok.VisibleIndex = 7;
            colKritikStok.Width = 80;

            // colSon30GunSatis
            colSon30GunSatis.Caption = "Son 30G Satış";
            colSon30GunSatis.DisplayFormat.FormatString = "N2";
            colSon30GunSatis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colSon30GunSatis.FieldName = "Son30GunSatis";
            colSon30GunSatis.Name = "colSon30GunSatis";
            colSon30GunSatis.OptionsColumn.AllowEdit = false;
            colSon30GunSatis.Visible = true;
            colSon30GunSatis.VisibleIndex = 8;
            colSon30GunSatis.Width = 85;

            // colEksikMiktar
            colEksikMiktar.Caption = "Eksik Adet";
            colEksikMiktar.DisplayFormat.FormatString = "N2";
            colEksikMiktar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colEksikMiktar.FieldName = "EksikMiktar";
            colEksikMiktar.Name = "colEksikMiktar";
            colEksikMiktar.OptionsColumn.AllowEdit = false;
            colEksikMiktar.Visible = true;
            colEksikMiktar.VisibleIndex = 9;
            colEksikMiktar.Width = 80;

            // colSiparisMiktar
            colSiparisMiktar.AppearanceCell.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            colSiparisMiktar.AppearanceCell.Options.UseFont = true;
            colSiparisMiktar.AppearanceHeader.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            colSiparisMiktar.AppearanceHeader.Options.UseFont = true;
            colSiparisMiktar.Caption = "Alınacak Miktar";
            colSiparisMiktar.ColumnEdit = repoSpinSiparisMiktar;
            colSiparisMiktar.DisplayFormat.FormatString = "N2";
            colSiparisMiktar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colSiparisMiktar.FieldName = "SiparisMiktar";
            colSiparisMiktar.Name = "colSiparisMiktar";
            colSiparisMiktar.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "SiparisMiktar", "Top: {0:N2}")
            });
            colSiparisMiktar.Visible = true;
            colSiparisMiktar.VisibleIndex = 10;
            colSiparisMiktar.Width = 115;

            // colBirimAlisFiyati
            colBirimAlisFiyati.AppearanceCell.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            colBirimAlisFiyati.AppearanceCell.Options.UseFont = true;
            colBirimAlisFiyati.Caption = "Alış Fiyatı";
            colBirimAlisFiyati.ColumnEdit = repoSpinAlisFiyat;
            colBirimAlisFiyati.DisplayFormat.FormatString = "N2";
            colBirimAlisFiyati.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colBirimAlisFiyati.FieldName = "BirimAlisFiyati";
            colBirimAlisFiyati.Name = "colBirimAlisFiyati";
            colBirimAlisFiyati.Visible = true;
            colBirimAlisFiyati.VisibleIndex = 11;
            colBirimAlisFiyati.Width = 90;

            // colTahminiTutar
            colTahminiTutar.AppearanceCell.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            colTahminiTutar.AppearanceCell.Options.UseFont = true;
            colTahminiTutar.Caption = "Tahmini Tutar (TL)";
            colTahminiTutar.DisplayFormat.FormatString = "N2";
            colTahminiTutar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colTahminiTutar.FieldName = "TahminiTutar";
            colTahminiTutar.Name = "colTahminiTutar";
            colTahminiTutar.OptionsColumn.AllowEdit = false;
            colTahminiTutar.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TahminiTutar", "{0:N2} TL")
            });
            colTahminiTutar.Visible = true;
            colTahminiTutar.VisibleIndex = 12;
            colTahminiTutar.Width = 115;

            // colSonTedarikciAdi
            colSonTedarikciAdi.Caption = "Son Alınan Tedarikçi";
            colSonTedarikciAdi.FieldName = "SonTedarikciAdi";
            colSonTedarikciAdi.Name = "colSonTedarikciAdi";
            colSonTedarikciAdi.OptionsColumn.AllowEdit = false;
            colSonTedarikciAdi.Visible = true;
            colSonTedarikciAdi.VisibleIndex = 13;
            colSonTedarikciAdi.Width = 150;

            // colSonAlisTarihi
            colSonAlisTarihi.Caption = "Son Alış Tarihi";
            colSonAlisTarihi.DisplayFormat.FormatString = "dd.MM.yyyy";
            colSonAlisTarihi.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            colSonAlisTarihi.FieldName = "SonAlisTarihi";
            colSonAlisTarihi.Name = "colSonAlisTarihi";
            colSonAlisTarihi.OptionsColumn.AllowEdit = false;
            colSonAlisTarihi.Visible = true;
            colSonAlisTarihi.VisibleIndex = 14;
            colSonAlisTarihi.Width = 95;

            // repoSpinSiparisMiktar
            repoSpinSiparisMiktar.AutoHeight = false;
            repoSpinSiparisMiktar.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            repoSpinSiparisMiktar.Mask.EditMask = "N2";
            repoSpinSiparisMiktar.Mask.UseMaskAsDisplayFormat = true;
            repoSpinSiparisMiktar.MaxValue = 1000000M;
            repoSpinSiparisMiktar.MinValue = 0M;
            repoSpinSiparisMiktar.Name = "repoSpinSiparisMiktar";

            // repoSpinAlisFiyat
            repoSpinAlisFiyat.AutoHeight = false;
            repoSpinAlisFiyat.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            repoSpinAlisFiyat.Mask.EditMask = "N2";
            repoSpinAlisFiyat.Mask.UseMaskAsDisplayFormat = true;
            repoSpinAlisFiyat.MaxValue = 10000000M;
            repoSpinAlisFiyat.MinValue = 0M;
            repoSpinAlisFiyat.Name = "repoSpinAlisFiyat";

            // pnlBottomBar
            pnlBottomBar.Controls.Add(btnExcel);
            pnlBottomBar.Controls.Add(btnYazdir);
            pnlBottomBar.Controls.Add(btnSifirlaOnerilen);
            pnlBottomBar.Controls.Add(btnTumunuSec);
            pnlBottomBar.Controls.Add(btnWhatsAppSiparis);
            pnlBottomBar.Controls.Add(btnAlisFisiOlustur);
            pnlBottomBar.Controls.Add(btnKapat);
            pnlBottomBar.Dock = DockStyle.Bottom;
            pnlBottomBar.Location = new Point(0, 604);
            pnlBottomBar.Name = "pnlBottomBar";
            pnlBottomBar.Padding = new Padding(4);
            pnlBottomBar.Size = new Size(1240, 46);
            pnlBottomBar.TabIndex = 2;

            // btnAlisFisiOlustur
            btnAlisFisiOlustur.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            btnAlisFisiOlustur.Appearance.Options.UseFont = true;
            btnAlisFisiOlustur.Dock = DockStyle.Left;
            btnAlisFisiOlustur.Name = "btnAlisFisiOlustur";
            btnAlisFisiOlustur.Size = new Size(288, 38);
            btnAlisFisiOlustur.TabIndex = 0;
            btnAlisFisiOlustur.Text = "Seçilenlerden Alış Faturası Oluştur (F2)";

            // btnWhatsAppSiparis
            btnWhatsAppSiparis.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            btnWhatsAppSiparis.Appearance.Options.UseFont = true;
            btnWhatsAppSiparis.Dock = DockStyle.Left;
            btnWhatsAppSiparis.Name = "btnWhatsAppSiparis";
            btnWhatsAppSiparis.Size = new Size(220, 38);
            btnWhatsAppSiparis.TabIndex = 1;
            btnWhatsAppSiparis.Text = "WhatsApp Sipariş Emri Gönder";

            // btnTumunuSec
            btnTumunuSec.Appearance.Font = new Font("Segoe UI", 9F);
            btnTumunuSec.Appearance.Options.UseFont = true;
            btnTumunuSec.Dock = DockStyle.Left;
            btnTumunuSec.Name = "btnTumunuSec";
            btnTumunuSec.Size = new Size(145, 38);
            btnTumunuSec.TabIndex = 2;
            btnTumunuSec.Text = "Tümünü Seç / Bırak";

            // btnSifirlaOnerilen
            btnSifirlaOnerilen.Appearance.Font = new Font("Segoe UI", 9F);
            btnSifirlaOnerilen.Appearance.Options.UseFont = true;
            btnSifirlaOnerilen.Dock = DockStyle.Left;
            btnSifirlaOnerilen.Name = "btnSifirlaOnerilen";
            btnSifirlaOnerilen.Size = new Size(165, 38);
            btnSifirlaOnerilen.TabIndex = 3;
            btnSifirlaOnerilen.Text = "Önerilen Miktarları Doldur";

            // btnYazdir
            btnYazdir.Appearance.Font = new Font("Segoe UI", 9F);
            btnYazdir.Appearance.Options.UseFont = true;
            btnYazdir.Dock = DockStyle.Left;
            btnYazdir.Name = "btnYazdir";
            btnYazdir.Size = new Size(120, 38);
            btnYazdir.TabIndex = 4;
            btnYazdir.Text = "Listeyi Yazdır";

            // btnExcel
            btnExcel.Appearance.Font = new Font("Segoe UI", 9F);
            btnExcel.Appearance.Options.UseFont = true;
            btnExcel.Dock = DockStyle.Left;
            btnExcel.Name = "btnExcel";
            btnExcel.Size = new Size(120, 38);
            btnExcel.TabIndex = 5;
            btnExcel.Text = "Dışa Aktar";

            // btnKapat
            btnKapat.Appearance.Font = new Font("Segoe UI", 9.5F);
            btnKapat.Appearance.Options.UseFont = true;
            btnKapat.Dock = DockStyle.Right;
            btnKapat.Name = "btnKapat";
            btnKapat.Size = new Size(115, 38);
            btnKapat.TabIndex = 6;
            btnKapat.Text = "Kapat (Esc)";

            // frmKritikStokSiparis
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1240, 650);
            Controls.Add(gcSiparis);
            Controls.Add(grpFiltreVeOzet);
            Controls.Add(pnlBottomBar);
            KeyPreview = true;
            Name = "frmKritikStokSiparis";
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "Kritik Stok ve Sipariş İhtiyaç Listesi";

            ((System.ComponentModel.ISupportInitialize)grpFiltreVeOzet).EndInit();
            grpFiltreVeOzet.ResumeLayout(false);
            tlpFilter.ResumeLayout(false);
            tlpFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)cmbDurumFiltre.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbKategoriFiltre.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)spnHedefGun.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)lueTedarikci.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)lueHedefDepo.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)searchControlSiparis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlOzetBilgi).EndInit();
            pnlOzetBilgi.ResumeLayout(false);
            pnlOzetBilgi.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gcSiparis).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvSiparis).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoSpinSiparisMiktar).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoSpinAlisFiyat).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlBottomBar).EndInit();
            pnlBottomBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

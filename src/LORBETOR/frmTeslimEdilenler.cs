/*
 * Lists completed deliveries in a grid by merging three sources into one result set: delivery
 * movements grouped by delivery group number, slips of type 'Teslim Edilen', and account movements
 * whose descriptions mark a delivery. VerileriGetir builds the query with optional customer, slip
 * number and date filters, binds a new DataTable, and then has FormatColumns hide the helper
 * columns and apply formats. The sign of FisID marks where a row came from: positive for slips,
 * zero for groups and negative for account movements. The double-click and context-menu handlers
 * branch on that sign together with KaynakTipi and TeslimatGrupNo. The grid layout is restored on
 * load and saved on closing or on request.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Utils;

namespace LORBETOR._4
{
    public class frmTeslimEdilenler : XtraForm
    {
        private System.ComponentModel.IContainer components;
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
        private DevExpress.XtraGrid.GridControl gcTeslim;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTeslim;
        /// <summary>
        /// Set when a load fails and cleared by the next Activated event, so exactly one reload is
        /// skipped after an error message.
        /// </summary>
        private bool yuklemeHatasiGosterildi;

        public frmTeslimEdilenler()
        {
            InitializeComponent();
            // Saves the grid layout under the form's Name whenever the form closes, passing
            // kapanis: true; the menu items below call the same helper without that argument.
            this.FormClosing += (s, e) => GridLayoutHelper.SaveLayout(gvTeslim, this.Name, kapanis: true);

            this.Text = "Teslim Edilenler Listesi";
            this.Load += FrmTeslimEdilenler_Load;
            this.Activated += FrmTeslimEdilenler_Activated;
            btnYenile.Click += (s, e) => VerileriGetir();
            btnFiltrele.Click += (s, e) => VerileriGetir();
            btnTemizle.Click += BtnTemizle_Click;
            gvTeslim.DoubleClick += GvTeslim_DoubleClick;

            // Button icons are assigned only when the DevExpress image cache is available;
            // otherwise the buttons keep their text without icons.
            if (DevExpress.Images.ImageResourceCache.Default != null)
            {
                btnFiltrele.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/filter");
                btnFiltrele.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                btnTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/clear");
                btnTemizle.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                btnYenile.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            }

            // The grid is read-only and single-select, and the double-click and context-menu
            // actions each work on the one focused row.
            gvTeslim.OptionsBehavior.Editable = false;
            gvTeslim.OptionsSelection.MultiSelect = false;
            gvTeslim.OptionsSelection.EnableAppearanceFocusedRow = true;
            gvTeslim.OptionsView.ShowAutoFilterRow = true;
            gvTeslim.OptionsView.ShowGroupPanel = false;
            gvTeslim.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            gvTeslim.Appearance.Row.Options.UseFont = true;

            // The row-area context menu is built once here and shown by the PopupMenuShowing
            // handler below in place of the grid's default menu.
            var rightClickMenu = new DevExpress.Utils.Menu.DXPopupMenu();
            var itemRefresh = new DevExpress.Utils.Menu.DXMenuItem("Yenile", (s, e) => VerileriGetir());
            MenuIconHelper.SetIcon(itemRefresh, "refresh");
            rightClickMenu.Items.Add(itemRefresh);

            // Reuses the double-click handler, which reads the focused row and ignores the click
            // arguments passed to it.
            var itemOpen = new DevExpress.Utils.Menu.DXMenuItem("Detay / Fişi Aç", (s, e) => GvTeslim_DoubleClick(s, e));
            MenuIconHelper.SetIcon(itemOpen, "edit");
            rightClickMenu.Items.Add(itemOpen);

            var itemGeriAl = new DevExpress.Utils.Menu.DXMenuItem(
                "Teslimatı Geri Al / İptal Et (Yükleme Noktasına Geri Döndür)",
                (s, e) => SeciliTeslimatiGeriAl())
            {
                BeginGroup = true
            };
            MenuIconHelper.SetIcon(itemGeriAl, "cancel");
            rightClickMenu.Items.Add(itemGeriAl);

            // The print title carries the current date as dd.MM.yyyy, and the export file name
            // carries it as yyyyMMdd.
            var itemPrint = new DevExpress.Utils.Menu.DXMenuItem("Listeyi Yazdır", (s, e) => GridExportYardimcisi.Yazdir(gcTeslim, gvTeslim, "Teslim Edilenler Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"))) { BeginGroup = true };
            MenuIconHelper.SetIcon(itemPrint, "print");
            rightClickMenu.Items.Add(itemPrint);

            var itemExport = new DevExpress.Utils.Menu.DXMenuItem("Dışa Aktar", (s, e) => GridExportYardimcisi.ExportGrid(gcTeslim, $"TeslimEdilenler_{DateTime.Now:yyyyMMdd}"));
            MenuIconHelper.SetIcon(itemExport, "export");
            rightClickMenu.Items.Add(itemExport);
            
            // The same Save/Reset pair is also appended to the column header menu below; each
            // action confirms with a message box.
            var itemMenuSave = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, e) => { GridLayoutHelper.SaveLayout(gvTeslim, this.Name); XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); }) { BeginGroup = true };
            MenuIconHelper.SetIcon(itemMenuSave, "save");
            var itemMenuReset = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, e) => { GridLayoutHelper.ResetLayout(gvTeslim, this.Name); XtraMessageBox.Show("Görünüm sıfırlandı. Lütfen ekranı kapatıp açın.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); });
            MenuIconHelper.SetIcon(itemMenuReset, "reset");
            rightClickMenu.Items.Add(itemMenuSave);
            rightClickMenu.Items.Add(itemMenuReset);

            // Column header menus get Save/Reset items appended, and these are created anew each
            // time the menu opens. A click in a row, in a cell or anywhere outside a column header
            // suppresses the default menu (e.Allow = false) and shows rightClickMenu at the click
            // point instead.
            gvTeslim.PopupMenuShowing += (s, e) =>
            {
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    var saveItem = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) => { GridLayoutHelper.SaveLayout(gvTeslim, this.Name); XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(saveItem, "save");
                    var resetItem = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) => { GridLayoutHelper.ResetLayout(gvTeslim, this.Name); XtraMessageBox.Show("Görünüm sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); });
                    MenuIconHelper.SetIcon(resetItem, "reset");

                    e.Menu.Items.Add(saveItem);
                    e.Menu.Items.Add(resetItem);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    e.Allow = false;
                    MenuIconHelper.ShowMenu(rightClickMenu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcTeslim, e.Point);
                }
            };

            // Only the text shown in the cell changes, not the bound values, so the detail dialogs
            // still read the raw query values from the DataRow.
            gvTeslim.CustomColumnDisplayText += (s, e) =>
            {
                if (e.Column.FieldName == "GenelToplam" && e.Value != null && e.Value != DBNull.Value)
                {
                    // The value is parsed from its string form, so a value that does not parse
                    // keeps its default display text.
                    if (decimal.TryParse(e.Value.ToString(), out decimal val))
                    {
                        e.DisplayText = val.ToString("N2");
                    }
                }
                else if (e.Column.FieldName == "Aciklama")
                {
                    string raw = e.Value?.ToString() ?? "";
                    int kalemSayisi = 1;
                    if (e.ListSourceRowIndex >= 0)
                    {
                        // ListSourceRowIndex indexes the DataTable, so it is mapped to a row
                        // handle before the DataRow is fetched. KalemSayisi stays 1 when that
                        // column is missing or null.
                        DataRow row = gvTeslim.GetDataRow(gvTeslim.GetRowHandle(e.ListSourceRowIndex));
                        if (row != null && row.Table.Columns.Contains("KalemSayisi") && row["KalemSayisi"] != DBNull.Value)
                        {
                            kalemSayisi = Convert.ToInt32(row["KalemSayisi"]);
                        }
                    }
                    // The description built by the SQL is replaced entirely. For example, a group
                    // row "Grup: G1 - Urun" with KalemSayisi 3 and no person markers shows as "(3
                    // Kalem) Teslim Edildi".
                    e.DisplayText = TemizleTeslimEdilenlerGorunumu(raw, kalemSayisi);
                }
            };
        }

        /// <summary>
        /// Data is bound first so the grid's columns exist when the saved layout is restored.
        /// FormatColumns runs last so the hidden helper columns and the role-based price column
        /// override whatever visibility the restored layout carries.
        /// </summary>
        private void FrmTeslimEdilenler_Load(object sender, EventArgs e)
        {
            VerileriGetir();
            GridLayoutHelper.RestoreLayout(gvTeslim, this.Name);
            FormatColumns();
        }

        /// <summary>
        /// Reloads when the form regains focus, for example when returning from another
        /// screen, except for the activation that follows closing a load error message.
        /// Data changed elsewhere then appears without pressing Refresh.
        /// </summary>
        private void FrmTeslimEdilenler_Activated(object sender, EventArgs e)
        {
            // Without this check, closing the error message would reactivate the form, the reload
            // could fail again, and the message would reappear in a loop.
            if (yuklemeHatasiGosterildi)
            {
                yuklemeHatasiGosterildi = false;
                return;
            }
            VerileriGetir();
        }

        /// <summary>
        /// Clears all four filters and reloads the unfiltered list.
        /// </summary>
        private void BtnTemizle_Click(object sender, EventArgs e)
        {
            txtCariFiltre.Text = "";
            txtFisNoFiltre.Text = "";
            deBaslangic.EditValue = null;
            deBitis.EditValue = null;
            VerileriGetir();
        }

        /// <summary>
        /// Each source is kept from repeating the others. A slip is skipped when any
        /// TeslimatHareketleri row links it to a non-blank group. An account movement is skipped
        /// when a delivery movement links it to a slip or a group, or when a 'Teslim Edilen' slip
        /// is numbered HRK-&lt;id&gt; or HRK-&lt;id&gt;-&lt;suffix&gt;; for HareketID 57 that
        /// matches 'HRK-57' and 'HRK-57-2' but not 'HRK-570'. Any failure leaves the previous grid
        /// data in place, because DataSource is set only after Fill succeeds.
        /// </summary>
        private void VerileriGetir()
        {
            try
            {
                // Runs on every reload before the query; an exception from it is caught below like
                // a query failure.
                SahaSiparisYonetimi.Yol1SemasiniGarantile();

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // The outer SELECT over alias t lets the optional filters and ORDER BY apply
                    // to all three branches alike. The group branch gives one row per non-blank
                    // TeslimatGrupNo with positive TeslimMiktar: FisID 0, the largest EmirNo as
                    // FisNo (the group number when empty), and KalemSayisi as the count of
                    // distinct TeslimatID. Its FisTuru is 'Kısmi Teslim Edildi' when any linked
                    // order item still has KalanMiktar above 0 in state Bekliyor or KismiTeslim.
                    // The movement branch turns HareketID 57 of account 12 into FisID -57 and
                    // FisNo 'CARI-12'.
                    string sql = @"
                        SELECT * FROM (
                            SELECT
                                0 AS FisID,
                                ISNULL(NULLIF(MAX(ye.EmirNo), N''), th.TeslimatGrupNo) AS FisNo,
                                CASE WHEN COUNT(DISTINCT CASE WHEN yek.KalanMiktar > 0 AND yek.Durum IN (N'Bekliyor', N'KismiTeslim') THEN yek.EmirKalemID END) > 0
                                     THEN N'Kısmi Teslim Edildi' ELSE N'Teslim Edilen' END AS FisTuru,
                                ISNULL(MAX(c.AdSoyad), N'Müşteri') AS CariAdi,
                                MAX(th.Tarih) AS Tarih,
                                ISNULL(SUM(th.TeslimTutar), 0) AS GenelToplam,
                                N'Grup: ' + th.TeslimatGrupNo
                                    + CASE WHEN NULLIF(LTRIM(RTRIM(MAX(th.Kullanici))), N'') IS NOT NULL THEN N' (' + MAX(th.Kullanici) + N')' ELSE N'' END
                                    + CASE WHEN COUNT(DISTINCT th.UrunAdi) = 1 THEN N' - ' + MAX(th.UrunAdi) ELSE N' - ' + CAST(COUNT(DISTINCT th.UrunAdi) AS NVARCHAR(10)) + N' Kalem Ürün' END AS Aciklama,
                                COUNT(DISTINCT th.TeslimatID) AS KalemSayisi,
                                th.TeslimatGrupNo AS TeslimatGrupNo,
                                N'YOL1_GRUP' AS KaynakTipi
                            FROM dbo.TeslimatHareketleri th
                            INNER JOIN dbo.YuklemeEmriKalemleri yek ON th.EmirKalemID = yek.EmirKalemID
                            INNER JOIN dbo.YuklemeEmirleri ye ON yek.EmirID = ye.EmirID
                            LEFT JOIN dbo.Cariler c ON ISNULL(ye.CariID, th.CariID) = c.CariID
                            WHERE th.TeslimatGrupNo IS NOT NULL
                              AND LTRIM(RTRIM(th.TeslimatGrupNo)) <> N''
                              AND ISNULL(th.TeslimMiktar, 0) > 0
                            GROUP BY th.TeslimatGrupNo
                            UNION ALL
                            SELECT f.FisID, f.FisNo, f.FisTuru, c.AdSoyad AS CariAdi, f.Tarih, f.GenelToplam, f.Aciklama,
                                   ISNULL((SELECT COUNT(*) FROM FisKalemleri fk WHERE fk.FisID = f.FisID), 1) AS KalemSayisi,
                                   CAST(NULL AS NVARCHAR(64)) AS TeslimatGrupNo,
                                   N'FIS' AS KaynakTipi
                            FROM Fisler f
                            LEFT JOIN Cariler c ON f.CariID = c.CariID
                            WHERE f.FisTuru = 'Teslim Edilen'
                              AND f.Aciklama NOT LIKE '%Kalanlar Y%klemede%'
                              AND f.Aciklama NOT LIKE '%Kalanlar Yuklemede%'
                              AND f.FisTuru NOT LIKE '%Iptal%'
                              AND f.FisTuru NOT LIKE '%İptal%'
                              AND NOT EXISTS (
                                  SELECT 1 FROM dbo.TeslimatHareketleri thY1
                                  WHERE thY1.FisID = f.FisID
                                    AND thY1.TeslimatGrupNo IS NOT NULL
                                    AND LTRIM(RTRIM(thY1.TeslimatGrupNo)) <> N''
                              )
                            UNION ALL
                            SELECT -h.HareketID AS FisID, 'CARI-' + CAST(h.CariID AS VARCHAR(20)) AS FisNo, N'Teslim Edilen' AS FisTuru, c.AdSoyad AS CariAdi, h.Tarih, h.Tutar AS GenelToplam, h.Aciklama,
                                   1 AS KalemSayisi,
                                   CAST(NULL AS NVARCHAR(64)) AS TeslimatGrupNo,
                                   N'HAREKET' AS KaynakTipi
                            FROM CariHareketler h
                            LEFT JOIN Cariler c ON h.CariID = c.CariID
                            WHERE h.Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%'
                              AND h.Aciklama LIKE '%Teslim Edildi%'
                              AND h.Aciklama NOT LIKE '%Fi% No:%'
                              AND h.Aciklama NOT LIKE '%Fis No:%'
                              AND NOT EXISTS (
                                  SELECT 1 FROM dbo.TeslimatHareketleri th
                                  WHERE th.HareketID = h.HareketID AND (th.FisID IS NOT NULL OR (th.TeslimatGrupNo IS NOT NULL AND LTRIM(RTRIM(th.TeslimatGrupNo)) <> N''))
                              )
                              AND NOT EXISTS (
                                  SELECT 1 FROM Fisler f2
                                  WHERE f2.FisTuru = 'Teslim Edilen'
                                    AND (f2.FisNo LIKE 'HRK-' + CAST(h.HareketID AS VARCHAR(20)) + '-%'
                                         OR f2.FisNo LIKE 'HRK-' + CAST(h.HareketID AS VARCHAR(20)))
                              )
                        ) t
                        WHERE 1 = 1";

                    // WHERE 1 = 1 lets every filter be appended with a leading AND. Each condition
                    // here must match the condition that adds its parameter below, or the command
                    // references an undeclared parameter.
                    if (!string.IsNullOrWhiteSpace(txtCariFiltre.Text))
                    {
                        sql += " AND t.CariAdi LIKE @cari";
                    }

                    if (!string.IsNullOrWhiteSpace(txtFisNoFiltre.Text))
                    {
                        sql += " AND t.FisNo LIKE @fisNo";
                    }

                    // A date filter applies only when the editor holds a value other than
                    // DateTime.MinValue.
                    if (deBaslangic.EditValue != null && deBaslangic.DateTime != DateTime.MinValue)
                    {
                        sql += " AND t.Tarih >= @bas";
                    }

                    if (deBitis.EditValue != null && deBitis.DateTime != DateTime.MinValue)
                    {
                        sql += " AND t.Tarih <= @bit";
                    }

                    // Newest rows come first; rows with equal timestamps then place slips
                    // (positive FisID) before groups (0) and groups before account movements
                    // (negative).
                    sql += " ORDER BY t.Tarih DESC, t.FisID DESC";

                    SqlCommand cmd = new SqlCommand(sql, conn);

                    if (!string.IsNullOrWhiteSpace(txtCariFiltre.Text))
                    {
                        // The trimmed text is wrapped in % so the filter matches anywhere in the
                        // customer name.
                        cmd.Parameters.AddWithValue("@cari", "%" + txtCariFiltre.Text.Trim() + "%");
                    }

                    if (!string.IsNullOrWhiteSpace(txtFisNoFiltre.Text))
                    {
                        cmd.Parameters.AddWithValue("@fisNo", "%" + txtFisNoFiltre.Text.Trim() + "%");
                    }

                    if (deBaslangic.EditValue != null && deBaslangic.DateTime != DateTime.MinValue)
                    {
                        // The start bound is midnight of the chosen day.
                        cmd.Parameters.AddWithValue("@bas", deBaslangic.DateTime.Date);
                    }

                    if (deBitis.EditValue != null && deBitis.DateTime != DateTime.MinValue)
                    {
                        // The end bound is the last second of the chosen day, so a day D becomes D
                        // 23:59:59 and the whole day is included.
                        cmd.Parameters.AddWithValue("@bit", deBitis.DateTime.Date.AddDays(1).AddSeconds(-1));
                    }

                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    // SqlDataAdapter.Fill opens the closed connection itself and closes it again
                    // afterwards.
                    adapter.Fill(dt);

                    // Binding a new table replaces the previous one, and FormatColumns is applied
                    // again to the columns of the new source.
                    gcTeslim.DataSource = dt;
                    FormatColumns();
                }
            }
            catch (Exception ex)
            {
                // The flag is set before the message box is shown, so the activation that follows
                // its closing is skipped.
                yuklemeHatasiGosterildi = true;
                XtraMessageBox.Show("Veriler yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Every column lookup is null-checked because columns exist only after a DataTable has
        /// been bound.
        /// </summary>
        private void FormatColumns()
        {
            // KalemSayisi, FisID, TeslimatGrupNo and KaynakTipi stay in the data for the display
            // text and the row handlers but are hidden from view.
            if (gvTeslim.Columns["KalemSayisi"] != null)
            {
                gvTeslim.Columns["KalemSayisi"].Visible = false;
            }

            if (gvTeslim.Columns["FisID"] != null)
            {
                gvTeslim.Columns["FisID"].Visible = false;
            }

            if (gvTeslim.Columns["TeslimatGrupNo"] != null)
            {
                gvTeslim.Columns["TeslimatGrupNo"].Visible = false;
            }
            if (gvTeslim.Columns["KaynakTipi"] != null)
            {
                gvTeslim.Columns["KaynakTipi"].Visible = false;
            }

            if (gvTeslim.Columns["GenelToplam"] != null)
            {
                // The total column is visible only to users holding the Admin, Yönetici or
                // Yonetici permission; both spellings of the second are checked.
                bool canSeePrice = KullaniciSession.YetkiVarMi("Admin") || KullaniciSession.YetkiVarMi("Yönetici") || KullaniciSession.YetkiVarMi("Yonetici");
                gvTeslim.Columns["GenelToplam"].Visible = canSeePrice;
                gvTeslim.Columns["GenelToplam"].Caption = "Genel Toplam";
                gvTeslim.Columns["GenelToplam"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                gvTeslim.Columns["GenelToplam"].DisplayFormat.FormatString = "N2";
            }

            if (gvTeslim.Columns["Tarih"] != null)
            {
                gvTeslim.Columns["Tarih"].Caption = "Tarih / Saat";
                gvTeslim.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gvTeslim.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
            }
        }

        /// <summary>
        /// Branches on where the row came from. Group rows show a summary built from their delivery
        /// movements, slip rows (FisID above 0) open the slip form read-only, and account movement
        /// rows show a summary of that movement.
        /// </summary>
        private void GvTeslim_DoubleClick(object sender, EventArgs e)
        {
            DataRow row = gvTeslim.GetFocusedDataRow();
            if (row == null || row["FisID"] == DBNull.Value)
            {
                return;
            }

            string kaynak = row.Table.Columns.Contains("KaynakTipi") ? row["KaynakTipi"]?.ToString() ?? "" : "";
            // Both values fall back to an empty string when the column is absent.
            string grupNo = row.Table.Columns.Contains("TeslimatGrupNo") ? row["TeslimatGrupNo"]?.ToString() ?? "" : "";

            // Yol 1.0 sentetik grup kayıtları için KOPYA EKRAN TETİKLENMEZ
            if (kaynak == "YOL1_GRUP" || !string.IsNullOrWhiteSpace(grupNo))
            {
                // The detail query uses the same positive TeslimMiktar filter as the list query,
                // so the lines shown are the ones counted in the group row's KalemSayisi.
                if (!string.IsNullOrWhiteSpace(grupNo))
                {
                    try
                    {
                        StringBuilder sb = new StringBuilder();
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(@"
                            SELECT UrunAdi, ISNULL(TeslimMiktar, 0) AS TeslimMiktar, ISNULL(BirimFiyat, 0) AS BirimFiyat, ISNULL(TeslimTutar, 0) AS TeslimTutar
                            FROM dbo.TeslimatHareketleri
                            WHERE TeslimatGrupNo = @gno AND ISNULL(TeslimMiktar, 0) > 0
                            ORDER BY TeslimatID ASC", conn))
                            {
                                cmd.Parameters.AddWithValue("@gno", grupNo);
                                using (var r = cmd.ExecuteReader())
                                {
                                    while (r.Read())
                                    {
                                        string uad = SahaSiparisYonetimi.TemizleHareketAciklamasi(r["UrunAdi"]?.ToString() ?? "");
                                        decimal miktar = Convert.ToDecimal(r["TeslimMiktar"]);
                                        decimal tutar = Convert.ToDecimal(r["TeslimTutar"]);
                                        // Each line reads like "- Urun : 2.5 Adet (150.00 TL)",
                                        // with the current culture's separators. The 0.## format
                                        // drops trailing zeros, so 2.50 prints as 2.5 and 3 prints
                                        // as 3.
                                        sb.AppendLine($"- {uad} : {miktar:0.##} Adet ({tutar:N2} TL)");
                                    }
                                }
                            }
                        }
                        // The item section is added only when at least one line was read.
                        string kalemlerStr = sb.Length > 0 ? "\n\nTeslim Kalemleri:\n" + sb.ToString().TrimEnd() : "";
                        XtraMessageBox.Show(
                            $"Cari: {row["CariAdi"]}\nSipariş / Fiş No: {row["FisNo"]}\nTeslim Grup No: {grupNo}\nTarih: {row["Tarih"]}\nToplam Tutar: {Convert.ToDecimal(row["GenelToplam"]):N2} TL{kalemlerStr}",
                            "Teslimat Grup Detayı",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show("Teslimat detayı okunamadı: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Rows with a group number return here, also after an error, so they never
                    // reach the slip form below.
                    return;
                }
            }

            // Reached by slip rows and account movement rows; group rows from the query always
            // have a non-blank group number and have already returned above.
            int fisId = Convert.ToInt32(row["FisID"]);
            if (fisId > 0)
            {
                // The slip opens read-only as a modal dialog, and the list reloads after the
                // dialog closes.
                frmFisGiris frm = new frmFisGiris("", fisId);
                frm.MakeReadOnly();
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowDialog();
                VerileriGetir();
            }
            else
            {
                // Falls back to the raw description when cleaning leaves nothing.
                string cleanDesc = SahaSiparisYonetimi.TemizleHareketAciklamasi(row["Aciklama"]?.ToString() ?? "");
                if (string.IsNullOrWhiteSpace(cleanDesc))
                {
                    cleanDesc = row["Aciklama"]?.ToString() ?? "";
                }

                XtraMessageBox.Show(
                    $"Cari: {row["CariAdi"]}\nFiş No: {row["FisNo"]}\nTarih: {row["Tarih"]}\nTutar: {Convert.ToDecimal(row["GenelToplam"]):N2} TL\nAçıklama: {cleanDesc}",
                    "Teslim Edilen Hareket Detayı",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Works on the focused row and hands the whole DataRow to frmKismiTeslimat with isGeriAl:
        /// true. The using block disposes the dialog, and the list reloads only when it returns
        /// DialogResult.OK.
        /// </summary>
        private void SeciliTeslimatiGeriAl()
        {
            DataRow row = gvTeslim.GetFocusedDataRow();
            if (row == null || row["FisID"] == DBNull.Value)
            {
                return;
            }

            using (var kisisi = new frmKismiTeslimat(row, isGeriAl: true))
            {
                if (kisisi.ShowDialog() == DialogResult.OK)
                {
                    VerileriGetir();
                }
            }
        }

        /// <summary>
        /// Rewrites a delivery description into the form "[name tarafından ](N Kalem) ... Teslim
        /// Edildi". Text already in that form is returned unchanged, so applying the method twice
        /// gives the same result. Partial return (Kısmi İade) is checked before partial delivery,
        /// so text that contains both is shown as a return.
        /// </summary>
        private string TemizleTeslimEdilenlerGorunumu(string raw, int kalemSayisi)
        {
            if (string.IsNullOrWhiteSpace(raw)) return "";
            if (Regex.IsMatch(raw, @"taraf[ıiIİ]ndan\s+\(\d+\s+Kalem\)", RegexOptions.IgnoreCase)) return raw;

            bool isKısmi = Regex.IsMatch(raw, @"K[ıiIİ]smi\s+Teslim", RegexOptions.IgnoreCase);
            bool isIade = Regex.IsMatch(raw, @"K[ıiIİ]smi\s+[İI]ade", RegexOptions.IgnoreCase);

            // No person is named when the text does not name the person who made the delivery.
            string personName = "";
            // The name is the run of word characters, spaces and parentheses just before
            // "tarafından", after a dash or whitespace. "Sevk - Depo Ekibi tarafından Kısmi
            // Teslim" yields "Depo Ekibi", and with kalemSayisi 2 the result is "Depo Ekibi
            // tarafından (2 Kalem) Kısmi Teslim Edildi".
            var m = Regex.Match(raw, @"(?:\s*-\s*|\s+|^)([\w\s\(\)]+?)\s+taraf[ıiIİ]ndan", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                personName = m.Groups[1].Value.Trim();
                if (personName.Contains("-")) personName = personName.Substring(personName.LastIndexOf("-") + 1).Trim();
            }
            else if (Regex.IsMatch(raw, @"([\w\s]+?\((?:Saha|Ofis)\))"))
            {
                personName = Regex.Match(raw, @"([\w\s]+?\((?:Saha|Ofis)\))").Groups[1].Value.Trim();
            }

            // A zero or negative item count is shown as 1.
            int ks = kalemSayisi > 0 ? kalemSayisi : 1;
            string kim = string.IsNullOrWhiteSpace(personName) ? "" : personName + " tarafından ";
            if (isIade) return $"{kim}({ks} Kalem) Teslim Edildi (Kısmi İade)";
            if (isKısmi) return $"{kim}({ks} Kalem) Kısmi Teslim Edildi";
            return $"{kim}({ks} Kalem) Teslim Edildi";
        }
        /// <summary>
        /// Disposes the designer components when present, then the base form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// The grid is added before the top panel, so the panel docks first along the top and the
        /// Fill-docked grid takes the remaining area.
        /// </summary>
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
            this.gcTeslim = new DevExpress.XtraGrid.GridControl();
            this.gvTeslim = new DevExpress.XtraGrid.Views.Grid.GridView();

            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariFiltre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFisNoFiltre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTeslim)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTeslim)).BeginInit();
            this.SuspendLayout();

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
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1000, 50);
            this.pnlTop.TabIndex = 0;

            this.lblCari.Location = new System.Drawing.Point(12, 18);
            this.lblCari.Name = "lblCari";
            this.lblCari.Size = new System.Drawing.Size(23, 13);
            this.lblCari.TabIndex = 0;
            this.lblCari.Text = "Cari:";

            this.txtCariFiltre.Location = new System.Drawing.Point(42, 15);
            this.txtCariFiltre.Name = "txtCariFiltre";
            this.txtCariFiltre.Size = new System.Drawing.Size(120, 20);
            this.txtCariFiltre.TabIndex = 1;

            this.lblBaslangic.Location = new System.Drawing.Point(175, 18);
            this.lblBaslangic.Name = "lblBaslangic";
            this.lblBaslangic.Size = new System.Drawing.Size(48, 13);
            this.lblBaslangic.TabIndex = 2;
            this.lblBaslangic.Text = "Başlangıç:";

            this.deBaslangic.EditValue = null;
            this.deBaslangic.Location = new System.Drawing.Point(228, 15);
            this.deBaslangic.Name = "deBaslangic";
            this.deBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.deBaslangic.Size = new System.Drawing.Size(100, 20);
            this.deBaslangic.TabIndex = 3;

            this.lblBitis.Location = new System.Drawing.Point(340, 18);
            this.lblBitis.Name = "lblBitis";
            this.lblBitis.Size = new System.Drawing.Size(23, 13);
            this.lblBitis.TabIndex = 4;
            this.lblBitis.Text = "Bitiş:";

            this.deBitis.EditValue = null;
            this.deBitis.Location = new System.Drawing.Point(368, 15);
            this.deBitis.Name = "deBitis";
            this.deBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.deBitis.Size = new System.Drawing.Size(100, 20);
            this.deBitis.TabIndex = 5;

            this.lblFisNo.Location = new System.Drawing.Point(480, 18);
            this.lblFisNo.Name = "lblFisNo";
            this.lblFisNo.Size = new System.Drawing.Size(33, 13);
            this.lblFisNo.TabIndex = 6;
            this.lblFisNo.Text = "Fiş No:";

            this.txtFisNoFiltre.Location = new System.Drawing.Point(520, 15);
            this.txtFisNoFiltre.Name = "txtFisNoFiltre";
            this.txtFisNoFiltre.Size = new System.Drawing.Size(90, 20);
            this.txtFisNoFiltre.TabIndex = 7;

            this.btnFiltrele.Location = new System.Drawing.Point(625, 12);
            this.btnFiltrele.Name = "btnFiltrele";
            this.btnFiltrele.Size = new System.Drawing.Size(75, 26);
            this.btnFiltrele.TabIndex = 8;
            this.btnFiltrele.Text = "Filtrele";

            this.btnTemizle.Location = new System.Drawing.Point(705, 12);
            this.btnTemizle.Name = "btnTemizle";
            this.btnTemizle.Size = new System.Drawing.Size(75, 26);
            this.btnTemizle.TabIndex = 9;
            this.btnTemizle.Text = "Temizle";

            this.btnYenile.Location = new System.Drawing.Point(785, 12);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new System.Drawing.Size(75, 26);
            this.btnYenile.TabIndex = 10;
            this.btnYenile.Text = "Yenile";

            this.gcTeslim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcTeslim.Location = new System.Drawing.Point(0, 50);
            this.gcTeslim.MainView = this.gvTeslim;
            this.gcTeslim.Name = "gcTeslim";
            this.gcTeslim.Size = new System.Drawing.Size(1000, 500);
            this.gcTeslim.TabIndex = 1;
            this.gcTeslim.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvTeslim });

            this.gvTeslim.GridControl = this.gcTeslim;
            this.gvTeslim.Name = "gvTeslim";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 550);
            this.Controls.Add(this.gcTeslim);
            this.Controls.Add(this.pnlTop);
            this.Name = "frmTeslimEdilenler";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Teslim Edilenler Listesi";
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariFiltre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFisNoFiltre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTeslim)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTeslim)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

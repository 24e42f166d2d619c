/*
 * Opens a modal report that splits a stock item's movements by warehouse. The upper grid shows
 * incoming, outgoing and remaining quantities per active warehouse. The lower grid breaks the
 * focused warehouse down per stock card. A few short queries first settle the family root
 * (rootStokId), whether the item belongs to a variant family, and the header texts. The form is
 * then built in code, and several lambdas share those locals plus two guard flags, ustYukleniyor
 * and kapsamDegisiyor. The upper load always finishes by loading the lower grid, and user focus
 * changes reload the lower grid too. The method returns the StokID picked for a statement, or 0
 * when the dialog is closed otherwise or any step throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils.Svg;

namespace LORBETOR._4
{
    public partial class frmStokYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Secilen stokun Depo x Urun x Giren/Cikan/Kalan dagilim penceresini acar.
        /// Ekstresine gidilmesi istenen stokun ID'sini, yoksa 0 dondurur.
        /// </summary>
        public static int DepoDagilimiDialogGoster(IWin32Window owner, int id, string urunAdi = "")
        {
            // A non-positive id skips all database work and returns 0, which is the same value the
            // caller gets when no statement is requested.
            if (id <= 0)
            {
                return 0;
            }

            // Any exception from the header queries, the form construction or the first grid load
            // lands in the catch at the end, which shows a message box and returns 0.
            try
            {
                // Every later query filters by rootStokId, never by id directly. If id is a
                // variant whose AnaStokID is 12, the root becomes 12. A stock card without a
                // parent stays its own root.
                int rootStokId = id;
                string baslikUrunAdi = urunAdi;
                bool varyantliAileMi = false;
                // Stays 1 for items without variants; it is only used in the window title and
                // header label text.
                int aileVaryantSayisi = 1;

                // This connection serves only the header lookups and is disposed before the form
                // is built; each grid load opens its own connection.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // Secilen satirin ana kartini bul
                    using (SqlCommand cmd = new SqlCommand("SELECT AnaStokID, StokAdi FROM dbo.Stoklar WHERE StokID = @id", conn))
                    {
                        cmd.Parameters.AddWithValue("@id", id);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // The name passed by the caller wins; the database name is used
                                // only when the argument is blank.
                                if (string.IsNullOrWhiteSpace(baslikUrunAdi) && dr["StokAdi"] != DBNull.Value)
                                {
                                    baslikUrunAdi = dr["StokAdi"].ToString() ?? "";
                                }
                                // A positive AnaStokID marks id as a child variant. A value of 0
                                // or NULL, or no matching row, leaves id as its own root with no
                                // family.
                                if (dr["AnaStokID"] != DBNull.Value && Convert.ToInt32(dr["AnaStokID"]) > 0)
                                {
                                    rootStokId = Convert.ToInt32(dr["AnaStokID"]);
                                    varyantliAileMi = true;
                                }
                            }
                        }
                    }

                    // Kendisi varyant olmasa bile cocugu varsa root kendisidir
                    if (!varyantliAileMi)
                    {
                        // Covers the case where id is itself a parent card: any row pointing back
                        // at it makes the item a variant family even though its own AnaStokID is
                        // empty.
                        using (SqlCommand cmd = new SqlCommand("SELECT COUNT(1) FROM dbo.Stoklar WHERE AnaStokID = @rid", conn))
                        {
                            cmd.Parameters.AddWithValue("@rid", rootStokId);
                            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            {
                                varyantliAileMi = true;
                            }
                        }
                    }

                    // Aile varyantli ise ana kartin adini baslikta goster + varyant sayisi
                    if (varyantliAileMi)
                    {
                        // For families the parent's name replaces the caller's or child's name,
                        // unless the parent name is blank.
                        using (SqlCommand cmd = new SqlCommand("SELECT StokAdi FROM dbo.Stoklar WHERE StokID = @rid", conn))
                        {
                            cmd.Parameters.AddWithValue("@rid", rootStokId);
                            object nameObj = cmd.ExecuteScalar();
                            if (nameObj != null && nameObj != DBNull.Value && !string.IsNullOrWhiteSpace(nameObj.ToString()))
                            {
                                baslikUrunAdi = nameObj.ToString();
                            }
                        }
                        // Counts the children plus the root itself, but the root only when it is
                        // not flagged VaryantAnaKartiMi. This is the same set the grid filters
                        // use. For example, a flagged root with 3 children gives 3 and an
                        // unflagged root with 3 children gives 4. Math.Max keeps the count at
                        // least 1.
                        using (SqlCommand cmd = new SqlCommand("SELECT COUNT(1) FROM dbo.Stoklar WHERE AnaStokID = @rid OR (StokID = @rid AND ISNULL(VaryantAnaKartiMi, 0) = 0)", conn))
                        {
                            cmd.Parameters.AddWithValue("@rid", rootStokId);
                            aileVaryantSayisi = Math.Max(1, Convert.ToInt32(cmd.ExecuteScalar()));
                        }
                    }
                }

                // Captured by ekstreGitAction and read after ShowDialog returns. It stays 0 unless
                // a lower-grid row carrying a StokID is chosen.
                int ekstreyeGidilecekStokId = 0;

                using DevExpress.XtraEditors.XtraForm popup = new DevExpress.XtraEditors.XtraForm
                {
                    Text = varyantliAileMi ? $"Depo ve Varyant Dağılım Raporu: {baslikUrunAdi} ({aileVaryantSayisi} Varyant)" : $"Depo Dağılım Raporu: {baslikUrunAdi}",
                    Size = new Size(1000, 650),
                    MinimumSize = new Size(840, 520),
                    StartPosition = FormStartPosition.CenterParent,
                    MaximizeBox = true,
                    MinimizeBox = false,
                    KeyPreview = true
                };

                // 1) USTTE: Aile varyant bilgisi + kapsam secimi
                DevExpress.XtraEditors.PanelControl topPanel = new DevExpress.XtraEditors.PanelControl
                {
                    Dock = DockStyle.Top,
                    Size = new Size(984, 46),
                    Height = 46,
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
                };
                // Shows the same product or family text as the window title, so it stays visible
                // when the title bar is cut off.
                DevExpress.XtraEditors.LabelControl lblUrunBaslik = new DevExpress.XtraEditors.LabelControl
                {
                    Location = new Point(14, 13),
                    Text = varyantliAileMi ? $"Ürün Ailesi: {baslikUrunAdi}  ({aileVaryantSayisi} Varyant)" : $"Ürün: {baslikUrunAdi}"
                };
                lblUrunBaslik.Appearance.Font = new Font("Segoe UI", 10.5f, FontStyle.Bold);
                lblUrunBaslik.Appearance.Options.UseFont = true;

                // EditValue holds the item values "URUN" or "DEPO_TUMU". Both load actions compare
                // it case-insensitively to "DEPO_TUMU", so any other value means product scope. It
                // starts in product scope.
                DevExpress.XtraEditors.RadioGroup rgKapsam = new DevExpress.XtraEditors.RadioGroup
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    Location = new Point(540, 7),
                    Size = new Size(432, 32),
                    EditValue = "URUN"
                };
                rgKapsam.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
                // Two columns place both scope options side by side in the 32 px high group.
                rgKapsam.Properties.Columns = 2;
                rgKapsam.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("URUN", "Bu Ürün / Varyantları"));
                rgKapsam.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("DEPO_TUMU", "Seçili Depodaki Tüm Ürünler"));

                topPanel.Controls.Add(lblUrunBaslik);
                topPanel.Controls.Add(rgKapsam);

                // 2) EN ALTTA: Kapat + ekstre butonu
                DevExpress.XtraEditors.PanelControl bottomPanel = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Bottom, Size = new Size(984, 46), Height = 46 };

                // Shares ekstreGitAction with a double-click on the lower grid, so both paths set
                // the same return value.
                DevExpress.XtraEditors.SimpleButton btnEkstre = new DevExpress.XtraEditors.SimpleButton
                {
                    Text = "Seçili Satırın Stok Ekstresi",
                    Size = new Size(195, 32),
                    Location = new Point(12, 7)
                };
                btnEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
                btnEkstre.ImageOptions.SvgImageSize = new Size(16, 16);

                // Prints only the lower grid; the upper warehouse summary has no print button.
                DevExpress.XtraEditors.SimpleButton btnDepoGridPrint = new DevExpress.XtraEditors.SimpleButton
                {
                    Text = "Alt Tabloyu Yazdır",
                    Size = new Size(145, 32),
                    Location = new Point(214, 7)
                };
                btnDepoGridPrint.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/print");
                btnDepoGridPrint.ImageOptions.SvgImageSize = new Size(16, 16);

                // Closes without touching ekstreyeGidilecekStokId, so closing this way makes the
                // method return 0.
                DevExpress.XtraEditors.SimpleButton btnKapat = new DevExpress.XtraEditors.SimpleButton
                {
                    Text = "Kapat (Esc)",
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    Size = new Size(115, 32),
                    Location = new Point(857, 7)
                };
                // The Escape handler on the form does the same thing, which gives the "(Esc)" in
                // the caption its effect.
                btnKapat.Click += (s, e) => popup.Close();

                bottomPanel.Controls.Add(btnEkstre);
                bottomPanel.Controls.Add(btnDepoGridPrint);
                bottomPanel.Controls.Add(btnKapat);

                // 3) ORTA ALANDA ZORUNLU SPLIT CONTAINER (Slider)
                DevExpress.XtraEditors.SplitContainerControl splitMain = new DevExpress.XtraEditors.SplitContainerControl
                {
                    Dock = DockStyle.Fill,
                    Horizontal = false,
                    SplitterPosition = 215
                };
                // Both panes stay visible: Panel1 (215 px initially) holds the warehouse summary
                // and Panel2 holds the per-item detail.
                splitMain.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;

                // --- GRID 1: USTTE DEPO OZETLERI ---
                DevExpress.XtraEditors.PanelControl depoHeaderPanel = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Top, Height = 28, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
                DevExpress.XtraEditors.LabelControl lblDepoMasterAciklama = new DevExpress.XtraEditors.LabelControl
                {
                    Location = new Point(10, 6),
                    Text = "1. DEPOLAR ÖZETİ — Detayını görmek istediğiniz depoyu seçiniz:"
                };
                lblDepoMasterAciklama.Appearance.Font = new Font("Segoe UI", 8.75f, FontStyle.Bold);
                lblDepoMasterAciklama.Appearance.ForeColor = Color.FromArgb(30, 64, 175);
                lblDepoMasterAciklama.Appearance.Options.UseFont = true;
                lblDepoMasterAciklama.Appearance.Options.UseForeColor = true;
                depoHeaderPanel.Controls.Add(lblDepoMasterAciklama);

                // No columns are defined here; the upper load creates them from the query result
                // with PopulateColumns on every load.
                GridControl gcUst = new GridControl { Dock = DockStyle.Fill };
                GridView gvUst = new GridView(gcUst) { Name = "gvStokDepoDagilimiUst" };
                gcUst.MainView = gvUst;
                gvUst.OptionsBehavior.Editable = false;
                gvUst.OptionsView.ShowGroupPanel = false;
                gvUst.OptionsView.ShowFooter = true;
                gvUst.OptionsSelection.EnableAppearanceFocusedCell = false;
                gvUst.ColumnPanelRowHeight = 30;
                gvUst.RowHeight = 26;

                // The fill grid is added before its top header because WinForms docks controls
                // starting from the end of the Controls collection. With the opposite order the
                // grid would take the whole panel and cover the header.
                splitMain.Panel1.Controls.Add(gcUst);
                splitMain.Panel1.Controls.Add(depoHeaderPanel);

                // --- GRID 2: ALTTA SADECE SECILI DEPONUN HESAPLANMIS STOK DETAYI ---
                DevExpress.XtraEditors.PanelControl altHeaderPanel = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Top, Size = new Size(984, 36), Height = 36, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
                DevExpress.XtraEditors.LabelControl lblAltAciklama = new DevExpress.XtraEditors.LabelControl
                {
                    Location = new Point(10, 9),
                    Text = "2. SEÇİLİ DEPO DETAYI"
                };
                lblAltAciklama.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                lblAltAciklama.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
                lblAltAciklama.Appearance.Options.UseFont = true;
                lblAltAciklama.Appearance.Options.UseForeColor = true;

                // Adds a HAVING clause to the lower query when checked. It starts unchecked, and
                // the scope handler sets it to match DEPO_TUMU.
                DevExpress.XtraEditors.CheckEdit chkSadeceHareketli = new DevExpress.XtraEditors.CheckEdit
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    Location = new Point(560, 7),
                    Size = new Size(205, 22),
                    EditValue = false
                };
                chkSadeceHareketli.Properties.Caption = "Sıfır / hareketsizleri gizle";

                // Once bound to gcAlt, the search box filters the rows already loaded in the lower
                // grid and does not rerun the query.
                DevExpress.XtraEditors.SearchControl searchAlt = new DevExpress.XtraEditors.SearchControl
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    Location = new Point(772, 6),
                    Size = new Size(200, 24)
                };
                searchAlt.Properties.NullValuePrompt = "Alt listede ara...";

                altHeaderPanel.Controls.Add(lblAltAciklama);
                altHeaderPanel.Controls.Add(chkSadeceHareketli);
                altHeaderPanel.Controls.Add(searchAlt);

                GridControl gcAlt = new GridControl { Dock = DockStyle.Fill };
                GridView gvAlt = new GridView(gcAlt) { Name = "gvStokDepoDagilimiAlt" };
                gcAlt.MainView = gvAlt;
                gvAlt.OptionsBehavior.Editable = false;
                gvAlt.OptionsView.ShowGroupPanel = false;
                gvAlt.OptionsView.ShowFooter = true;
                gvAlt.OptionsView.ColumnAutoWidth = true;
                // With auto width on and horizontal scrolling off, all columns are squeezed into
                // the visible width. The widths set after each load therefore act as relative
                // proportions, not exact pixels.
                gvAlt.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
                gvAlt.OptionsSelection.EnableAppearanceFocusedCell = false;
                gvAlt.ColumnPanelRowHeight = 30;
                gvAlt.RowHeight = 26;

                searchAlt.Client = gcAlt;

                splitMain.Panel2.Controls.Add(gcAlt);
                splitMain.Panel2.Controls.Add(altHeaderPanel);

                // The same dock ordering applies here: the fill split container first, then the
                // bottom and top bars, so both bars keep their strips.
                popup.Controls.Add(splitMain);
                popup.Controls.Add(bottomPanel);
                popup.Controls.Add(topPanel);

                // Dinamik Hucre Stilleri
                RowCellStyleEventHandler hucreStilEvent = (s, e) =>
                {
                    // Negative row handles are non-data rows, such as group rows, and get the
                    // default style.
                    if (e.RowHandle < 0) return;
                    // One handler serves both views, so the sender decides which view the value is
                    // read from. Both queries alias the quantity columns with the same names.
                    GridView gv = (GridView)s;
                    if (e.Column.FieldName == "Giren")
                    {
                        // A null cell counts as 0 and is shown grey; only a positive incoming
                        // total is shown green.
                        decimal val = Convert.ToDecimal(gv.GetRowCellValue(e.RowHandle, "Giren") ?? 0m);
                        if (val > 0) e.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
                        else e.Appearance.ForeColor = Color.Gray;
                    }
                    else if (e.Column.FieldName == "Çıkan")
                    {
                        // Outgoing totals above zero are shown amber, and zero or negative ones
                        // grey.
                        decimal val = Convert.ToDecimal(gv.GetRowCellValue(e.RowHandle, "Çıkan") ?? 0m);
                        if (val > 0) e.Appearance.ForeColor = Color.FromArgb(180, 83, 9);
                        else e.Appearance.ForeColor = Color.Gray;
                    }
                    else if (e.Column.FieldName == "Kalan")
                    {
                        decimal val = Convert.ToDecimal(gv.GetRowCellValue(e.RowHandle, "Kalan") ?? 0m);
                        // The balance is always bold. It is green on a light green background when
                        // positive, red on a light red background when negative, and plain grey at
                        // exactly zero.
                        e.Appearance.Font = new Font("Segoe UI", 9.25f, FontStyle.Bold);
                        if (val > 0)
                        {
                            e.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
                            e.Appearance.BackColor = Color.FromArgb(240, 253, 244);
                        }
                        else if (val < 0)
                        {
                            e.Appearance.ForeColor = Color.FromArgb(185, 28, 28);
                            e.Appearance.BackColor = Color.FromArgb(254, 242, 242);
                        }
                        else e.Appearance.ForeColor = Color.Gray;
                    }
                };

                // Attaching the same handler to both views keeps the colour rules identical in the
                // summary and the detail.
                gvUst.RowCellStyle += hucreStilEvent;
                gvAlt.RowCellStyle += hucreStilEvent;

                // Stays true while the upper grid is rebound. Setting DataSource and
                // FocusedRowHandle fires FocusedRowChanged, and without this flag every such event
                // would reload the lower grid against a half-built upper grid. The upper load
                // instead calls altGridYukle once at its end.
                bool ustYukleniyor = false;

                // Grid 2'yi odaklanan depo satırına göre yükle
                Action altGridYukle = () =>
                {
                    // With no focused warehouse (empty upper grid, or a load in progress) the
                    // lower grid keeps its previous contents.
                    if (ustYukleniyor || gvUst.FocusedRowHandle < 0) return;

                    object depoVal = gvUst.GetRowCellValue(gvUst.FocusedRowHandle, "DepoID");
                    // A focused row without a DepoID also leaves the lower grid unchanged.
                    if (depoVal == null || depoVal == DBNull.Value) return;
                    int seciliDepoId = Convert.ToInt32(depoVal);
                    string seciliDepoAdi = gvUst.GetRowCellValue(gvUst.FocusedRowHandle, "Depo Adı")?.ToString() ?? "";

                    // Scope and the hide-zero option are read on every call, so the lower grid
                    // always follows the current controls and not the state at form creation.
                    bool depoTumuMu = string.Equals(rgKapsam.EditValue?.ToString(), "DEPO_TUMU", StringComparison.OrdinalIgnoreCase);
                    bool sifirHareketGizle = chkSadeceHareketli.Checked;

                    lblAltAciklama.Text = $"2. {seciliDepoAdi} — {(varyantliAileMi ? "'" + baslikUrunAdi + "' Varyant Kırılımı" : "Ürün Detayı")} (Giren / Çıkan / Kalan)";
                    // Overrides the caption set on the line above when the scope covers every
                    // product in the warehouse.
                    if (depoTumuMu) lblAltAciklama.Text = $"2. {seciliDepoAdi} — Depodaki Tüm Ürünler (Varyantlı / Varyantsız)";

                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();

                        // There are three cases. Warehouse-wide scope takes every active stock
                        // card that is not a variant master card. A family takes its children plus
                        // the root when the root is not a master card. Otherwise it takes just the
                        // root, which equals id for stand-alone items.
                        string urunFilter = depoTumuMu
                            ? "ISNULL(s.VaryantAnaKartiMi, 0) = 0 AND s.AktifMi = 1"
                            : (varyantliAileMi ? "(s.AnaStokID = @rootId OR (s.StokID = @rootId AND ISNULL(s.VaryantAnaKartiMi, 0) = 0))" : "s.StokID = @rootId");

                        // Drops items whose incoming and outgoing sums in this warehouse are both
                        // zero. An item with 5 in and 5 out, and so a balance of 0, is still
                        // listed. An empty string keeps every matched card, including ones with no
                        // movement at all.
                        string sifirFilter = sifirHareketGizle
                            ? @"HAVING (ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) <> 0
                                 OR ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) <> 0)"
                            : "";

                        // The query starts from Stoklar and LEFT JOINs movements, so cards without
                        // movements in the chosen warehouse still appear, with ISNULL turning
                        // their sums into 0. Only HareketYonu values GİRİŞ and ÇIKIŞ count, and
                        // any other direction adds 0. The balance is incoming minus outgoing: 10
                        // in and 3 out gives 7. Rows with a non-zero balance sort first, then rows
                        // are ordered by name. @did = 0 would count movements from all warehouses.
                        string q = $@"
                        SELECT
                            s.StokID,
                            ISNULL(s.StokKodu, '') AS [Stok Kodu],
                            ISNULL(s.Barkod, '') AS [Barkod],
                            s.StokAdi AS [Stok / Ürün Adı],
                            CASE WHEN s.AnaStokID IS NOT NULL THEN N'Varyant' ELSE N'Standart' END AS [Tip],
                            ISNULL(s.VaryantRenk, '') AS [Renk],
                            ISNULL(s.VaryantBeden, '') AS [Beden / Boyut],
                            ISNULL(s.VaryantKavala, '') AS [Kavala],
                            ISNULL(NULLIF(s.Birim, ''), 'Adet') AS [Birim],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Giren],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Çıkan],
                            ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS [Kalan]
                        FROM dbo.Stoklar s
                        LEFT JOIN dbo.StokHareketleri sh ON sh.StokID = s.StokID AND (@did = 0 OR sh.DepoID = @did)
                        WHERE {urunFilter}
                        GROUP BY s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.AnaStokID, s.VaryantRenk, s.VaryantBeden, s.VaryantKavala, s.Birim
                        {sifirFilter}
                        ORDER BY
                            CASE WHEN ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) <> 0 THEN 0 ELSE 1 END,
                            s.StokAdi ASC";

                        using (SqlCommand cmd = new SqlCommand(q, conn))
                        {
                            // Both parameters are always added, whichever filter text was chosen
                            // above.
                            cmd.Parameters.AddWithValue("@did", seciliDepoId);
                            cmd.Parameters.AddWithValue("@rootId", rootStokId);
                            using SqlDataAdapter da = new SqlDataAdapter(cmd);
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            // PopulateColumns rebuilds the columns from the SQL aliases on every
                            // reload, so the width, visibility, format and summary settings below
                            // must be applied again each time.
                            gcAlt.DataSource = dt;
                            gvAlt.PopulateColumns(dt);

                            // StokID is hidden but stays in the data, because ekstreGitAction and
                            // LocateByValue read it.
                            if (gvAlt.Columns["StokID"] != null) gvAlt.Columns["StokID"].Visible = false;
                            if (gvAlt.Columns["Stok Kodu"] != null) gvAlt.Columns["Stok Kodu"].Width = 95;
                            if (gvAlt.Columns["Barkod"] != null) gvAlt.Columns["Barkod"].Width = 105;
                            if (gvAlt.Columns["Stok / Ürün Adı"] != null)
                            {
                                gvAlt.Columns["Stok / Ürün Adı"].Width = 220;
                                gvAlt.Columns["Stok / Ürün Adı"].AppearanceCell.Font = new Font("Segoe UI", 9.0f, FontStyle.Bold);
                                gvAlt.Columns["Stok / Ürün Adı"].Summary.Clear();
                                // The footer shows how many item rows are listed. The summary is
                                // cleared first so that repeated loads do not stack summary items.
                                gvAlt.Columns["Stok / Ürün Adı"].Summary.Add(DevExpress.Data.SummaryItemType.Count, "Stok / Ürün Adı", "Kalem: {0:N0}");
                            }
                            if (gvAlt.Columns["Tip"] != null)
                            {
                                gvAlt.Columns["Tip"].Width = 60;
                                gvAlt.Columns["Tip"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            }
                            if (gvAlt.Columns["Renk"] != null)
                            {
                                // The colour column is always visible for a variant family;
                                // otherwise it appears only when at least one loaded row has a
                                // non-blank colour.
                                bool renkVar = dt.AsEnumerable().Any(r => !string.IsNullOrWhiteSpace(r["Renk"]?.ToString()));
                                gvAlt.Columns["Renk"].Visible = varyantliAileMi || renkVar;
                                gvAlt.Columns["Renk"].Width = 70;
                            }
                            if (gvAlt.Columns["Beden / Boyut"] != null)
                            {
                                bool bedenVar = dt.AsEnumerable().Any(r => !string.IsNullOrWhiteSpace(r["Beden / Boyut"]?.ToString()));
                                // The size column uses the same rule as the colour column: always
                                // shown for families, otherwise only when some row has a value.
                                gvAlt.Columns["Beden / Boyut"].Visible = varyantliAileMi || bedenVar;
                                gvAlt.Columns["Beden / Boyut"].Width = 75;
                            }
                            if (gvAlt.Columns["Kavala"] != null)
                            {
                                bool kavalaVar = dt.AsEnumerable().Any(r => !string.IsNullOrWhiteSpace(r["Kavala"]?.ToString()));
                                // Unlike colour and size, this column depends only on the data, so
                                // it is hidden even for families when every value is blank.
                                gvAlt.Columns["Kavala"].Visible = kavalaVar;
                                gvAlt.Columns["Kavala"].Width = 70;
                            }
                            if (gvAlt.Columns["Birim"] != null)
                            {
                                gvAlt.Columns["Birim"].Width = 55;
                                gvAlt.Columns["Birim"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            }

                            // All three quantity columns get the same width, two-decimal display
                            // and a footer sum, matching the names used by the style handler.
                            foreach (string qty in new[] { "Giren", "Çıkan", "Kalan" })
                            {
                                if (gvAlt.Columns[qty] != null)
                                {
                                    gvAlt.Columns[qty].Width = 82;
                                    gvAlt.Columns[qty].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                    gvAlt.Columns[qty].DisplayFormat.FormatString = "N2";
                                    gvAlt.Columns[qty].Summary.Clear();
                                    gvAlt.Columns[qty].Summary.Add(DevExpress.Data.SummaryItemType.Sum, qty, "{0:N2}");
                                }
                            }

                            // Looks for the originally passed id, not the root, so the variant the
                            // user started from is focused when it is listed. A negative result,
                            // for example when the HAVING clause removed it, leaves the grid's own
                            // focus in place.
                            int idx = gvAlt.LocateByValue("StokID", id);
                            if (idx >= 0) gvAlt.FocusedRowHandle = idx;
                        }
                    }
                };

                // Ana depo gridini yukle
                Action ustGridYukle = () =>
                {
                    // Remembers the focused warehouse so that a reload after a scope change stays
                    // on the same warehouse when it is still listed.
                    int prevDepoId = -1;
                    if (gvUst.FocusedRowHandle >= 0)
                    {
                        object d = gvUst.GetRowCellValue(gvUst.FocusedRowHandle, "DepoID");
                        if (d != null && d != DBNull.Value) prevDepoId = Convert.ToInt32(d);
                    }

                    bool depoTumuMu = string.Equals(rgKapsam.EditValue?.ToString(), "DEPO_TUMU", StringComparison.OrdinalIgnoreCase);

                    // Set before any rebinding and cleared in finally, so an exception cannot
                    // leave lower-grid loading permanently suppressed.
                    ustYukleniyor = true;
                    try
                    {
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();

                            // Mirrors the lower grid's product sets as a StokID condition on the
                            // movement rows, since this query groups by warehouse and not by item.
                            string urunExpr = depoTumuMu
                                ? "sh.StokID IN (SELECT s2.StokID FROM dbo.Stoklar s2 WHERE ISNULL(s2.VaryantAnaKartiMi, 0) = 0)"
                                : (varyantliAileMi ? "sh.StokID IN (SELECT s2.StokID FROM dbo.Stoklar s2 WHERE s2.AnaStokID = @rootId OR (s2.StokID = @rootId AND ISNULL(s2.VaryantAnaKartiMi, 0) = 0))" : "sh.StokID = @rootId");

                            // Starts from active warehouses and LEFT JOINs movements with the
                            // product condition in the ON clause. A warehouse with no matching
                            // movements therefore still appears with zero totals instead of being
                            // dropped. The default warehouse comes first, then the others by name.
                            string q = $@"
                            SELECT
                                d.DepoID,
                                d.DepoKodu AS [Depo Kodu],
                                d.DepoAdi AS [Depo Adı],
                                CASE WHEN d.VarsayilanMi = 1 THEN N'EVET' ELSE N'HAYIR' END AS [Varsayılan mı?],
                                ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Giren],
                                ISNULL(SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN sh.Miktar ELSE 0 END), 0) AS [Çıkan],
                                ISNULL(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END), 0) AS [Kalan]
                            FROM dbo.Depolar d
                            LEFT JOIN dbo.StokHareketleri sh ON sh.DepoID = d.DepoID AND {urunExpr}
                            WHERE d.AktifMi = 1
                            GROUP BY d.DepoID, d.DepoKodu, d.DepoAdi, d.VarsayilanMi
                            ORDER BY d.VarsayilanMi DESC, d.DepoAdi ASC";

                            using (SqlCommand cmd = new SqlCommand(q, conn))
                            {
                                // @rootId is the only parameter here; the warehouse-wide variant
                                // of the filter does not reference it.
                                cmd.Parameters.AddWithValue("@rootId", rootStokId);
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {
                                    DataTable dt = new DataTable();
                                    da.Fill(dt);

                                    gcUst.DataSource = dt;
                                    // Columns are regenerated from the aliases on each load, so
                                    // the settings below are reapplied every time.
                                    gvUst.PopulateColumns(dt);

                                    // DepoID is hidden but still read by both load actions to
                                    // identify the focused warehouse.
                                    if (gvUst.Columns["DepoID"] != null) gvUst.Columns["DepoID"].Visible = false;
                                    if (gvUst.Columns["Depo Adı"] != null)
                                    {
                                        gvUst.Columns["Depo Adı"].AppearanceCell.Font = new Font("Segoe UI", 9.25f, FontStyle.Bold);
                                        gvUst.Columns["Depo Adı"].Summary.Clear();
                                        // The footer counts the listed warehouses; the summary is
                                        // cleared first so reloads do not duplicate it.
                                        gvUst.Columns["Depo Adı"].Summary.Add(DevExpress.Data.SummaryItemType.Count, "Depo Adı", "Depo: {0:N0}");
                                    }
                                    if (gvUst.Columns["Varsayılan mı?"] != null)
                                    {
                                        gvUst.Columns["Varsayılan mı?"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                                    }
                                    // The footer totals add up all warehouses. Because the
                                    // per-warehouse join is limited to matching warehouses, these
                                    // totals equal the item's figures over active warehouses.
                                    foreach (string qty in new[] { "Giren", "Çıkan", "Kalan" })
                                    {
                                        if (gvUst.Columns[qty] != null)
                                        {
                                            gvUst.Columns[qty].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                            gvUst.Columns[qty].DisplayFormat.FormatString = "N2";
                                            gvUst.Columns[qty].Summary.Clear();
                                            gvUst.Columns[qty].Summary.Add(DevExpress.Data.SummaryItemType.Sum, qty, "Toplam: {0:N2}");
                                        }
                                    }

                                    // Focus is chosen in this order: the previously focused
                                    // warehouse if it is still listed, otherwise the first
                                    // warehouse with any incoming or outgoing movement, otherwise
                                    // the first row. For rows A (0 in, 0 out) and B (5 in, 2 out)
                                    // with nothing remembered, B gets focus.
                                    int curHandle = -1;
                                    if (prevDepoId > 0) curHandle = gvUst.LocateByValue("DepoID", prevDepoId);
                                    if (curHandle < 0)
                                    {
                                        // ilk hareketli depoya odaklan
                                        for (int i = 0; i < gvUst.DataRowCount; i++)
                                        {
                                            // Null cells are treated as 0. A warehouse whose in
                                            // and out cancel to a zero balance still counts as
                                            // active because each side is checked separately.
                                            decimal ag = Convert.ToDecimal(gvUst.GetRowCellValue(i, "Giren") ?? 0m);
                                            decimal ac = Convert.ToDecimal(gvUst.GetRowCellValue(i, "Çıkan") ?? 0m);
                                            if (ag != 0m || ac != 0m) { curHandle = i; break; }
                                        }
                                    }
                                    // An empty result leaves no focused row, and the lower load
                                    // that follows then returns without changing the lower grid.
                                    if (curHandle >= 0) gvUst.FocusedRowHandle = curHandle;
                                    else if (gvUst.DataRowCount > 0) gvUst.FocusedRowHandle = 0;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Cleared before the explicit lower-grid load, because altGridYukle
                        // returns immediately while the flag is set.
                        ustYukleniyor = false;
                    }

                    // Üst grid odak yüklendiğinde alt grid yüklenmesi garantilenir
                    altGridYukle();
                };

                // Lower-grid reloads on user navigation; during an upper load the flag blocks this
                // path.
                gvUst.FocusedRowChanged += (s, e) => altGridYukle();

                // Lets the scope handler set the checkbox without triggering a separate lower
                // reload, because the upper reload it starts ends with a lower reload anyway.
                bool kapsamDegisiyor = false;

                rgKapsam.SelectedIndexChanged += (s, e) =>
                {
                    // DEPO_TUMU secilince sifir/hareketsiz gizleme varsayilan olarak acik gelir
                    // (kullanici ihtiyaca gore sonradan kapatabilir)
                    kapsamDegisiyor = true;
                    try
                    {
                        var kapsam = rgKapsam.EditValue?.ToString();
                        var depoTumuMu = string.Equals(kapsam, "DEPO_TUMU", StringComparison.OrdinalIgnoreCase);
                        // Setting Checked from the scope also unchecks the option when the user
                        // switches back to product scope.
                        chkSadeceHareketli.Checked = depoTumuMu;
                    }
                    finally
                    {
                        kapsamDegisiyor = false;
                    }
                    // Reloads both grids for the new scope; prevDepoId keeps the user on the same
                    // warehouse when possible.
                    ustGridYukle();
                };

                chkSadeceHareketli.CheckedChanged += (s, e) =>
                {
                    // Only a user toggle reaches this point with the flag clear, and it reloads
                    // just the lower grid because the upper totals do not depend on this option.
                    if (!kapsamDegisiyor) altGridYukle();
                };

                // Does nothing without a focused data row or a StokID. Otherwise it stores the ID
                // as the return value and closes the dialog.
                Action ekstreGitAction = () =>
                {
                    if (gvAlt.FocusedRowHandle < 0) return;
                    object sid = gvAlt.GetRowCellValue(gvAlt.FocusedRowHandle, "StokID");
                    if (sid != null && sid != DBNull.Value)
                    {
                        ekstreyeGidilecekStokId = Convert.ToInt32(sid);
                        popup.Close();
                    }
                };

                btnEkstre.Click += (s, e) => ekstreGitAction();
                // The double-click acts on the focused row, so it behaves the same as pressing the
                // statement button.
                gvAlt.DoubleClick += (s, e) => ekstreGitAction();
                // Opens a print preview of the lower grid only.
                btnDepoGridPrint.Click += (s, e) => gcAlt.ShowRibbonPrintPreview();

                // KeyPreview is on, so Escape reaches this form handler even while a grid or the
                // search box has focus.
                popup.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) popup.Close(); };

                // The first load runs before the dialog is shown, so the form opens already
                // filled. A failure here goes to the catch and the dialog is never shown.
                ustGridYukle();
                // Blocks until the dialog closes; the using declaration disposes the popup when
                // the method returns.
                popup.ShowDialog(owner);

                // This is 0 unless ekstreGitAction ran with a valid row before the dialog closed.
                return ekstreyeGidilecekStokId;
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Depo dağılımı alınamadı: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Errors yield the same 0 as a plain close, so the caller cannot tell a failure
                // from a cancel by the return value.
                return 0;
            }
        }
    }
}

/*
 * Shows pending quotes and field orders in one filtered grid and lets the user delete, collect and
 * approve, approve on credit, or cancel the focused row. VerileriGetir builds the grid from a
 * UNION of SahaTeklifleri rows and Fisler rows, and each row carries a KaynakTipi tag that decides
 * which path an action takes. IslemYap handles every row button and right-click action. It hands
 * SAHA_TEKLIF rows to SahaSiparisYonetimi. For LEGACY_FIS rows it updates the Fisler row and posts
 * customer, stock and cash movements inside one SQL transaction. The islemSuruyor and
 * yuklemeHatasiGosterildi fields decide whether the Activated event reloads the grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;

namespace LORBETOR._4
{
    /// <summary>
    /// Grid form whose actions always work on the single focused row; no action reads more than one
    /// row at a time.
    /// </summary>
    public class frmTopluOnay : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Three-button cell editor (collect, approve on credit, cancel) for rows whose payment
        /// type can't be recognised; it is also the default ColumnEdit of the Islemler column.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repoButtons;
        /// <summary>
        /// Two-button editor (collect, cancel) for rows already marked as cash, card or bank
        /// transfer, so credit approval is not offered.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repoTahsilIptal;
        /// <summary>
        /// Two-button editor (approve on credit, cancel) for rows marked as credit or open account.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repoVeresiyeIptal;
        /// <summary>
        /// Built once in the constructor; its items read the focused row only when clicked, so one
        /// menu serves every row.
        /// </summary>
        private DevExpress.Utils.Menu.DXPopupMenu rightClickMenu;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlUst;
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
        private DevExpress.XtraGrid.GridControl gcTeklifler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTeklifler;
        /// <summary>
        /// True only while the LEGACY_FIS posting transaction in IslemYap is open. The discount
        /// message box shown inside that transaction deactivates and then reactivates the form, and
        /// this flag keeps that reactivation from starting a reload.
        /// </summary>
        private bool islemSuruyor;
        /// <summary>
        /// Set when VerileriGetir shows its error box. Closing that box reactivates the form, so
        /// the next Activated clears the flag and skips one reload; without this, a load that keeps
        /// failing would reopen the error box again and again.
        /// </summary>
        private bool yuklemeHatasiGosterildi;

        public frmTopluOnay()
        {
            // Must run first, because every handler hookup below uses controls that are created
            // here.
            this.InitializeComponent();

            // Saves the grid layout on every close, separately from the manual save item in the
            // right-click menu.
            this.FormClosing += (s, e) => GridLayoutHelper.SaveLayout(gvTeklifler, this.Name, kapanis: true);

            // Runs after InitializeComponent, so this caption replaces the one set there.
            this.Text = "Bekleyen Teklifler";

            // Events
            this.Load += new EventHandler(FrmTopluOnay_Load); // Load is called only once
            // This reloads on every activation, including returning from a dialog this form
            // opened, except while a posting transaction is open. The selection and any unsaved
            // filter typing are refreshed with it.
            this.Activated += (s, e) => { if (yuklemeHatasiGosterildi) yuklemeHatasiGosterildi = false; else if (!islemSuruyor) VerileriGetir(); }; // Called every time form is focused/opened
            // Refresh and Filter do the same thing: VerileriGetir reads the filter editors each
            // time it runs, so Filter needs no logic of its own.
            btnYenile.Click += (s, e) => VerileriGetir();
            btnFiltrele.Click += (s, e) => VerileriGetir();
            btnTemizle.Click += BtnTemizle_Click;
            // Double-click opens the focused document in frmFisGiris; the Düzenle menu item uses
            // the same handler.
            gvTeklifler.DoubleClick += GvTeklifler_DoubleClick;

            // Tabloyu Düzenlenebilir Yap (Sütunlar için)
            gvTeklifler.OptionsBehavior.Editable = true; 
            // Single selection, because IslemYap and the double-click handler act only on
            // GetFocusedDataRow.
            gvTeklifler.OptionsSelection.MultiSelect = false;
            gvTeklifler.OptionsSelection.EnableAppearanceFocusedRow = true;
            // The auto filter row filters only the rows already loaded, on top of the server-side
            // filters in the top panel.
            gvTeklifler.OptionsView.ShowAutoFilterRow = true;
            gvTeklifler.OptionsView.ShowGroupPanel = false;

            // Sağ Tık Olayı
            gvTeklifler.PopupMenuShowing += GvTeklifler_PopupMenuShowing;

            // Repository ve Menü Oluştur
            CreateGridButtons();
            // Must run after CreateGridButtons; the menu items call the same IslemYap keys as the
            // cell buttons.
            CreateRightClickMenu();
        }

        /// <summary>
        /// Builds the three cell editors and the CustomRowCellEdit hook that picks one per row. The
        /// same three EditorButton objects are added to more than one editor, and all editors share
        /// one click handler, so a click is routed by button Kind and not by which editor raised
        /// it.
        /// </summary>
        private void CreateGridButtons()
        {
            repoButtons = new RepositoryItemButtonEdit();
            // Hides the text part of the editor, so the cell shows only buttons and never the
            // unbound column's value.
            repoButtons.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

            // Clears the buttons a new editor may start with, so only the buttons added below
            // appear.
            repoButtons.Buttons.Clear();

            // The Plus kind is what RepoButtons_ButtonClick maps to "Tahsil"; changing the
            // predefined kind changes the routing, while the caption plays no part in it.
            var btnTahsil = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
            {
                Caption = "Tahsil Et / Onayla",
                ToolTip = "Tahsilatı onayla"
            };
            btnTahsil.Appearance.ForeColor = System.Drawing.Color.Green;
            btnTahsil.Appearance.Options.UseForeColor = true;

            // The OK kind routes to "Veresiye" in RepoButtons_ButtonClick.
            var btnOnayVeresiye = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.OK)
            {
                Caption = "Siparişi Onayla",
                ToolTip = "Siparişi veresiye olarak onayla"
            };
            btnOnayVeresiye.Appearance.ForeColor = System.Drawing.Color.Blue;
            btnOnayVeresiye.Appearance.Options.UseForeColor = true;

            // The Delete kind routes to "Iptal" (cancel), not to the "Sil" delete action; that one
            // is only in the right-click menu.
            var btnIptalAll = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                Caption = "İptal Et",
                ToolTip = "İptal et"
            };
            btnIptalAll.Appearance.ForeColor = System.Drawing.Color.Red;
            btnIptalAll.Appearance.Options.UseForeColor = true;

            repoButtons.Buttons.Add(btnTahsil);
            repoButtons.Buttons.Add(btnOnayVeresiye);
            repoButtons.Buttons.Add(btnIptalAll);

            // Every editor gets this same handler, because the grid raises the click on whichever
            // editor the cell is using.
            repoButtons.ButtonClick += RepoButtons_ButtonClick;
            // Registering the editor with the grid lets CustomRowCellEdit assign it to cells.
            gcTeklifler.RepositoryItems.Add(repoButtons);

            // Used for rows CustomRowCellEdit recognises as cash, card or transfer.
            repoTahsilIptal = new RepositoryItemButtonEdit();
            repoTahsilIptal.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            repoTahsilIptal.Buttons.Clear();
            repoTahsilIptal.Buttons.Add(btnTahsil);
            repoTahsilIptal.Buttons.Add(btnIptalAll);
            repoTahsilIptal.ButtonClick += RepoButtons_ButtonClick;
            gcTeklifler.RepositoryItems.Add(repoTahsilIptal);

            // Used for rows recognised as credit or open account.
            repoVeresiyeIptal = new RepositoryItemButtonEdit();
            repoVeresiyeIptal.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            repoVeresiyeIptal.Buttons.Clear();
            repoVeresiyeIptal.Buttons.Add(btnOnayVeresiye);
            repoVeresiyeIptal.Buttons.Add(btnIptalAll);
            repoVeresiyeIptal.ButtonClick += RepoButtons_ButtonClick;
            gcTeklifler.RepositoryItems.Add(repoVeresiyeIptal);

            // Satırlara göre dinamik buton atama
            gvTeklifler.CustomRowCellEdit += (s, e) =>
            {
                // Only the unbound Islemler column gets a per-row editor; all other cells keep
                // their normal editors.
                if (e.Column.FieldName == "Islemler")
                {
                    // Missing columns or DBNull cells become "" so the IndexOf and StartsWith
                    // checks below never run on null.
                    string aciklama = gvTeklifler.GetRowCellValue(e.RowHandle, "Aciklama")?.ToString() ?? "";
                    string odemeSekli = gvTeklifler.GetRowCellValue(e.RowHandle, "OdemeSekli")?.ToString() ?? "";
                    // Cash, card and transfer are checked first, so they win when both kinds
                    // appear. For example, OdemeSekli "Kredi Kartı" starts with "Kredi Kart" and
                    // gets repoTahsilIptal even if Aciklama also mentions "Açık Hesap". Aciklama
                    // must contain the opening bracket (e.g. "[Nakit"), while OdemeSekli must
                    // start with the word.
                    if (aciklama.IndexOf("[Nakit", System.StringComparison.OrdinalIgnoreCase) >= 0 || 
                        aciklama.IndexOf("[Kredi Kart", System.StringComparison.OrdinalIgnoreCase) >= 0 || 
                        aciklama.IndexOf("[Havale", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                        odemeSekli.StartsWith("Nakit", System.StringComparison.OrdinalIgnoreCase) ||
                        odemeSekli.StartsWith("Kredi Kart", System.StringComparison.OrdinalIgnoreCase) ||
                        odemeSekli.StartsWith("Havale", System.StringComparison.OrdinalIgnoreCase))
                    {
                        e.RepositoryItem = repoTahsilIptal;
                    }
                    else if (aciklama.IndexOf("[Veresiye", System.StringComparison.OrdinalIgnoreCase) >= 0 || 
                             aciklama.IndexOf("Açık Hesap", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                             odemeSekli.IndexOf("Veresiye", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                             odemeSekli.IndexOf("Açık Hesap", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        e.RepositoryItem = repoVeresiyeIptal;
                    }
                    else
                    {
                        // LEGACY_FIS rows always come back with an empty OdemeSekli from
                        // VerileriGetir, so for them only Aciklama can move them out of this
                        // three-button fallback.
                        e.RepositoryItem = repoButtons;
                    }
                }
            };
        }

        /// <summary>
        /// Builds the row menu. Item order and BeginGroup flags set the separators: view actions,
        /// delete, the three approval actions, output, and then layout.
        /// </summary>
        private void CreateRightClickMenu()
        {
            rightClickMenu = new DevExpress.Utils.Menu.DXPopupMenu();
            var itemYenile = new DevExpress.Utils.Menu.DXMenuItem("Yenile", (s, e) => VerileriGetir())
            {
                ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/refresh") }
            };
            // Reuses the double-click handler with null arguments; that handler ignores both
            // sender and e.
            var itemDuzenle = new DevExpress.Utils.Menu.DXMenuItem("Düzenle", (s, e) => GvTeklifler_DoubleClick(null, null))
            {
                ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/edit") }
            };
            // "Sil" deletes the record itself and exists only here, not among the cell buttons.
            var itemSil = new DevExpress.Utils.Menu.DXMenuItem("Sil", (s, e) => IslemYap("Sil"))
            {
                BeginGroup = true,
                ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/delete") }
            };
            // Uses the same action keys as RepoButtons_ButtonClick, so a menu choice and a cell
            // button run identical code.
            var itemTahsilEt = new DevExpress.Utils.Menu.DXMenuItem("Tahsil et ve onayla", (s, e) => IslemYap("Tahsil"))
            {
                BeginGroup = true,
                ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("business-objects/bo_sale") }
            };
            var itemOnayVeresiye = new DevExpress.Utils.Menu.DXMenuItem("Siparişi onayla (Veresiye)", (s, e) => IslemYap("Veresiye"))
            {
                ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("business-objects/bo_customer") }
            };
            var itemIptal = new DevExpress.Utils.Menu.DXMenuItem("İptal et", (s, e) => IslemYap("Iptal"))
            {
                ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/cancel") }
            };
            // The print title carries today's date in dd.MM.yyyy form.
            var itemYazdir = new DevExpress.Utils.Menu.DXMenuItem("Yazdır", (s, e) => GridExportYardimcisi.Yazdir(this.gcTeklifler, this.gvTeklifler, "Bekleyen Mobil Siparişler ve Teklifler - " + DateTime.Now.ToString("dd.MM.yyyy")))
            {
                BeginGroup = true,
                ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/print") }
            };
            // The export file name gets today's date as yyyyMMdd, so exports made on different
            // days get different names.
            var itemExcel = new DevExpress.Utils.Menu.DXMenuItem("Dışa Aktar", (s, e) => GridExportYardimcisi.ExportGrid(this.gcTeklifler, $"BekleyenMobilTeklifler_{DateTime.Now:yyyyMMdd}"))
            {
                ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx") }
            };

            rightClickMenu.Items.Add(itemYenile);
            rightClickMenu.Items.Add(itemDuzenle);
            rightClickMenu.Items.Add(itemSil);
            rightClickMenu.Items.Add(itemTahsilEt);
            rightClickMenu.Items.Add(itemOnayVeresiye);
            rightClickMenu.Items.Add(itemIptal);
            rightClickMenu.Items.Add(itemYazdir);
            rightClickMenu.Items.Add(itemExcel);
            // Manual save of the current columns, sort and filters, in addition to the save done
            // on close.
            var itemSaveLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, e) => {
                GridLayoutHelper.SaveLayout(gvTeklifler, this.Name);
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }) { BeginGroup = true, ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("save/save") } };
            // Resets the stored layout; the message asks for a reopen because the grid currently
            // on screen is not rebuilt here.
            var itemResetLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, e) => {
                GridLayoutHelper.ResetLayout(gvTeklifler, this.Name);
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Lütfen ekranı kapatıp açın.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/reset") } };
            rightClickMenu.Items.Add(itemSaveLayout);
            rightClickMenu.Items.Add(itemResetLayout);
        }

        /// <summary>
        /// Asks for a target path, writes the grid view to .xlsx, then opens the file.
        /// </summary>
        private void ExportExcel()
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Excel Çalışma Kitabı|*.xlsx";
                sfd.FileName = "BekleyenTeklifler.xlsx";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    gvTeklifler.ExportToXlsx(sfd.FileName);
                    // UseShellExecute is needed to open a document file through its associated
                    // program; with it false, Process.Start would try to run the .xlsx file as an
                    // executable.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sfd.FileName) { UseShellExecute = true });
                }
            }
        }

        private void GvTeklifler_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // The custom menu replaces the default only over data rows; column headers, the footer
            // and empty space keep DevExpress's own menus.
            if (e.HitInfo.InRow)
            {
                e.Allow = false; // Varsayılan menüyü engelle
                // Shown at the click point on the grid control.
                MenuIconHelper.ShowMenu(this.rightClickMenu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, this.gcTeklifler, e.Point);
            }
        }

        private void RepoButtons_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Routes by button Kind, as set in CreateGridButtons; a button of any other kind does
            // nothing.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
                IslemYap("Tahsil");
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.OK)
                IslemYap("Veresiye");
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
                IslemYap("Iptal");
        }

        /// <summary>
        /// Runs one action ("Sil", "Tahsil", "Veresiye", "Iptal") on the focused row. It checks
        /// permission, then deletes or gathers confirmations, the payment method, the loading-point
        /// choice and stock approvals, and only after that writes anything. SAHA_TEKLIF rows end in
        /// SahaSiparisYonetimi; LEGACY_FIS rows are posted by the transaction below. Every exit
        /// that follows a write reloads the grid.
        /// </summary>
        private void IslemYap(string islem)
        {
            // Stops when YetkiSistemi.UyariGosterIfYok returns false for this permission key,
            // before any row is read.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilBekleyenOnay", null)) return;

            DataRow row = gvTeklifler.GetFocusedDataRow();
            // No focused data row, or a row without FisID, ends the action without a message.
            if (row == null || row["FisID"] == DBNull.Value) return;

            int fisId = Convert.ToInt32(row["FisID"]);
            // If the KaynakTipi column is missing or empty, the row is treated as LEGACY_FIS.
            string kaynakTipi = row.Table.Columns.Contains("KaynakTipi") && row["KaynakTipi"] != DBNull.Value ? row["KaynakTipi"].ToString() : "LEGACY_FIS";
            // The grid total is used only on the SAHA_TEKLIF path; the LEGACY_FIS path recomputes
            // its total from FisKalemleri.
            decimal tutar = row.Table.Columns.Contains("GenelToplam") && row["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(row["GenelToplam"]) : 0m;
            string yeniTur = "";
            string ekAcik = "";
            string secilenYontem = "";
            
            // Stock direction is taken from the original FisTuru text. "Alış Faturası" gives
            // isAlis, so shouldIncreaseStock is true. "Satış İade" gives isSatisIade and isIade,
            // so it also increases stock. "Bekleyen Teklif" matches none, so shouldDecreaseStock
            // is true. "Alış İade" leaves both flags false.
            string originalTur = row.Table.Columns.Contains("FisTuru") && row["FisTuru"] != DBNull.Value ? row["FisTuru"].ToString() : "";
            bool isAlis = originalTur.StartsWith("Alış", StringComparison.OrdinalIgnoreCase) && !originalTur.Contains("İade", StringComparison.OrdinalIgnoreCase);
            bool isSatisIade = originalTur.Contains("Satış", StringComparison.OrdinalIgnoreCase) && originalTur.Contains("İade", StringComparison.OrdinalIgnoreCase);
            bool isIade = originalTur.Contains("İade", StringComparison.OrdinalIgnoreCase);
            bool shouldIncreaseStock = isAlis || isSatisIade;
            bool shouldDecreaseStock = !isAlis && !isIade;

            string mobilOdemeSekli;
            decimal mobilAlinanTutar;
            // Read once, before any dialog, so the Tahsil method, the confirmation text and the
            // amounts below all come from the same data.
            bool mobilTahsilatVar = MobilTahsilatOku(fisId, kaynakTipi, out mobilOdemeSekli, out mobilAlinanTutar);
            // Becomes true only if the user agrees to send the goods to the loading point; it is
            // asked only for stock-decreasing approvals.
            bool onActivasizOnay = false;

            // Delete has its own confirmation and returns without reaching the shared confirmation
            // or any stock check.
            if (islem == "Sil")
            {
                if (XtraMessageBox.Show("Bu kaydı silmek istediğinize emin misiniz?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // SAHA_TEKLIF deletion is handed to SahaSiparisYonetimi; only LEGACY_FIS rows
                    // are deleted with SQL here.
                    if (kaynakTipi == "SAHA_TEKLIF")
                    {
                        SahaSiparisYonetimi.TeklifSil(fisId);
                    }
                    else
                    {
                        try
                        {
                            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                            {
                                conn.Open();
                                // Items and header are deleted in one batch inside one
                                // transaction, items first. If the command throws, Commit is never
                                // reached and disposing the transaction rolls it back, so either
                                // both tables lose the rows or neither does.
                                using (var trans = conn.BeginTransaction())
                                using (SqlCommand cmd = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @id; DELETE FROM Fisler WHERE FisID = @id;", conn, trans))
                                {
                                    cmd.Parameters.AddWithValue("@id", fisId);
                                    cmd.ExecuteNonQuery();
                                    trans.Commit();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            XtraMessageBox.Show("Kayıt silinirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // Reloads even after a failed delete, so the grid matches the database.
                    VerileriGetir();
                }
                return;
            }
            else if (islem == "Tahsil")
            {
                // A payment method found in the mobile collection text is used as is; the method
                // popup opens only when there is none.
                if (mobilTahsilatVar)
                {
                    secilenYontem = mobilOdemeSekli;
                }
                else
                {
                    using (frmTahsilatPopup pop = new frmTahsilatPopup(""))
                    {
                        if (pop.ShowDialog() == DialogResult.OK)
                        {
                            secilenYontem = pop.SecilenYontem;
                        }
                        else
                        {
                            return; // İptal edildiğinde durdur
                        }
                    }
                }
            }

            // The mobile amount line is added to the confirmation for Tahsil and Veresiye, not for
            // a cancel.
            string mesaj = (mobilTahsilatVar && islem != "Iptal")
                ? "\n\nMobilde alınan/ödenen: " + mobilAlinanTutar.ToString("N2") + " TL (" + mobilOdemeSekli + ")\nBu tutar cariye işlenecek."
                : "";

            // The question shows the raw action key ("Tahsil", "Veresiye" or "Iptal"); answering
            // anything but Yes ends the action with nothing written.
            if (XtraMessageBox.Show("Bu kayıt için '" + islem + "' işlemi uygulanacak. Onaylıyor musunuz?" + mesaj, "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // The loading-point question comes before the stock check. For other cases
            // onActivasizOnay stays false, which later leaves the delivery fields empty.
            if (shouldDecreaseStock && (islem == "Tahsil" || islem == "Veresiye"))
            {
                onActivasizOnay = XtraMessageBox.Show(
                    "Sipariş onaylandı.\n\nSiparişteki ürünler Yükleme Noktasına gönderilsin mi?",
                    "Yükleme Noktası Onayı",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes;
            }

            // The stock check runs for every approval except purchases and sales returns; "Alış
            // İade" is included because it does not increase stock. It runs on its own connection
            // with no transaction, before anything is written.
            if (!shouldIncreaseStock && (islem == "Veresiye" || islem == "Tahsil"))
            {
                // Fetched once and used for every item whose DepoID is NULL or not positive.
                int varsayilanDepo = StokDepoServisi.VarsayilanDepoIdGetir();
                using (SqlConnection checkConn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    checkConn.Open();
                    // All items are read into a list and the reader is closed before
                    // StokDepoServisi is called on the same connection, because a SqlConnection
                    // can have only one open reader unless MARS is on.
                    var kalemler = new System.Collections.Generic.List<(string UrunAdi, decimal Miktar, int DepoID, int StokID)>();
                    // Items come from SahaTeklifKalemleri for field quotes and from FisKalemleri
                    // otherwise, both keyed by the row's FisID value.
                    using (SqlCommand cmd = new SqlCommand(
                        kaynakTipi == "SAHA_TEKLIF"
                            ? "SELECT UrunAdi, Miktar, DepoID, StokID FROM dbo.SahaTeklifKalemleri WHERE TeklifID = @id"
                            : "SELECT UrunAdi, Miktar, DepoID, StokID FROM FisKalemleri WHERE FisID = @id", checkConn))
                    {
                        cmd.Parameters.AddWithValue("@id", fisId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                string urunAd = dr["UrunAdi"]?.ToString() ?? "";
                                decimal miktar = Convert.ToDecimal(dr["Miktar"]);
                                int depoId = dr["DepoID"] != DBNull.Value && Convert.ToInt32(dr["DepoID"]) > 0 ? Convert.ToInt32(dr["DepoID"]) : varsayilanDepo;
                                // A StokID of 0 means "not linked"; the loop below then looks up
                                // the stock card by product name.
                                int stokId = dr["StokID"] != DBNull.Value && Convert.ToInt32(dr["StokID"]) > 0 ? Convert.ToInt32(dr["StokID"]) : 0;
                                kalemler.Add((urunAd, miktar, depoId, stokId));
                            }
                        }
                    }

                    foreach(var k in kalemler)
                    {
                        // Unlinked items are resolved by product name through StokIdBulVeyaOlustur
                        // before reading the balance of the item's depot.
                        decimal mevcutStok = StokDepoServisi.StokBakiyeGetir(k.StokID > 0 ? k.StokID : StokDepoServisi.StokIdBulVeyaOlustur(k.UrunAdi, 0, 0, null, checkConn), k.DepoID, checkConn);

                        // Equal stock passes. For example, a balance of 3 against a quantity of 5
                        // shows "Kalan Bakiye: -2,00" and asks whether the balance may go
                        // negative; each short item is asked about separately.
                        if (mevcutStok < k.Miktar)
                        {
                            DialogResult dr = XtraMessageBox.Show(
                                $"'{k.UrunAdi}' ürünü için depoda yeterli stok bulunmuyor!\n\n" +
                                $"Mevcut Stok: {mevcutStok:N2}\n" +
                                $"Çıkılmak İstenen: {k.Miktar:N2}\n" +
                                $"Kalan Bakiye: {mevcutStok - k.Miktar:N2}\n\n" +
                                $"Stok miktarının EKSİYE (-) düşmesine izin verilsin mi?",
                                "Yetersiz Stok Uyarısı",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question
                            );
                            // A single No stops the whole action; nothing has been written to the
                            // database at this point.
                            if (dr != DialogResult.Yes)
                                return; // İşlemi durdur
                        }
                    }
                }
            }

            // Field quotes are approved or cancelled by SahaSiparisYonetimi; none of the Fisler
            // SQL below runs for them.
            if (kaynakTipi == "SAHA_TEKLIF")
            {
                if (islem == "Iptal")
                {
                    // Cancelling a field quote skips the amount, discount and approver steps.
                    SahaSiparisYonetimi.TeklifIptalEt(fisId);
                    VerileriGetir();
                    return;
                }

                // A mobile amount always wins. Without one, Tahsil takes the full grid total and
                // Veresiye takes 0. For example, a total of 1000 with a mobile "Alinan: 800" gives
                // alinan 800.
                decimal alinan = mobilTahsilatVar ? mobilAlinanTutar : (islem == "Tahsil" ? tutar : 0m);
                // A Veresiye with no mobile amount has alinan 0, so no collection is recorded.
                bool tahsilYapilacak = alinan > 0m && (islem == "Tahsil" || islem == "Veresiye");
                // Payment method order: the mobile method, then the popup choice for Tahsil,
                // otherwise "Veresiye".
                string odemeSekli = mobilTahsilatVar && !string.IsNullOrEmpty(mobilOdemeSekli)
                    ? mobilOdemeSekli
                    : (islem == "Tahsil" ? secilenYontem : "Veresiye");

                // With the example above, iskonto is 1000 - 800 = 200. The question is asked only
                // for Tahsil, so a short mobile amount on a Veresiye leaves the difference on the
                // customer balance without asking.
                decimal iskonto = tutar - alinan;
                bool iskontoYansit = false;
                // If the user says No, or the question is never asked, iskontoYansit stays false
                // and TeklifOnayla receives a discount of 0.
                if (tahsilYapilacak && iskonto > 0m && islem == "Tahsil")
                {
                    if (XtraMessageBox.Show(
                        $"Fatura toplamı {tutar:N2} TL, tahsil edilen tutar {alinan:N2} TL.\nAradaki {iskonto:N2} TL fark İSKONTO olarak işlensin mi?\n\n(Evet derseniz İSKONTO hareketi girilir, Hayır derseniz bakiyeye yansır)",
                        "İskonto İşlemi",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        iskontoYansit = true;
                    }
                }

                // Approver name order: full name, then user name, then the literal "Admin".
                string onaylayici = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad)
                    ? KullaniciSession.AdSoyad
                    : (!string.IsNullOrWhiteSpace(KullaniciSession.KullaniciAdi) ? KullaniciSession.KullaniciAdi : "Admin");
                // A session ID of 0 or less is sent as 1.
                int onaylayanId = KullaniciSession.ID > 0 ? KullaniciSession.ID : 1;
                // TeklifOnayla returns a pair: Item1 tells success and Item2 holds the text shown
                // to the user in either case.
                var onayResult = SahaSiparisYonetimi.TeklifOnayla(
                    fisId,
                    odemeSekli,
                    alinan,
                    iskontoYansit,
                    iskontoYansit ? iskonto : 0m,
                    onActivasizOnay,
                    onaylayici,
                    onaylayanId);

                if (onayResult.Item1)
                {
                    XtraMessageBox.Show(onayResult.Item2, "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show("Hata: " + onayResult.Item2, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Reloads after both success and failure; an approved quote drops out of the list.
                VerileriGetir();
                return;
            }

            // Only LEGACY_FIS rows reach here, with islem "Tahsil", "Veresiye" or "Iptal". The new
            // FisTuru takes the row out of VerileriGetir's list, because that query shows only
            // FisTuru 'Bekleyen Teklif'.
            if (islem == "Tahsil")
            {
                yeniTur = "Saha Siparişi";
                // The suffix is added to the existing Aciklama with a dd.MM.yyyy HH:mm time stamp.
                // The loading-point phrase is later removed again from the text used for item
                // descriptions.
                ekAcik = " - Tahsil Edildi" + (onActivasizOnay ? " ve Yükleme Noktasına Gönderildi" : "") + " (" + DateTime.Now.ToString("dd.MM.yyyy HH:mm") + ")";
            }
            else if (islem == "Veresiye")
            {
                yeniTur = "Saha Siparişi";
                if (mobilTahsilatVar)
                {
                    // With a mobile collection, a credit approval still records the mobile method
                    // as collected; the collection and cash entries below are posted for it as
                    // well.
                    ekAcik = " - " + mobilOdemeSekli + " tahsil edildi" + (onActivasizOnay ? " ve Yükleme Noktasına Gönderildi" : "") + " (" + DateTime.Now.ToString("dd.MM.yyyy HH:mm") + ")";
                }
                else
                {
                    ekAcik = " - Veresiye işlendi" + (onActivasizOnay ? " ve Yükleme Noktasına Gönderildi" : "") + " (" + DateTime.Now.ToString("dd.MM.yyyy HH:mm") + ")";
                }
            }
            else if (islem == "Iptal")
            {
                // A cancel changes only the type and text here; the stock movements of the
                // document are removed inside the transaction below.
                yeniTur = "İptal Edilen Teklif";
                ekAcik = " - Sipariş İptal Edildi";
            }

            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                // Every command below passes tran. The catch rolls back everything, including the
                // stock calls that receive conn and tran.
                SqlTransaction tran = conn.BeginTransaction();
                // Set before the first step that can show a message box inside the open
                // transaction.
                islemSuruyor = true;
                try
                {
                    // 1) Fişi güncelle
                    using (SqlCommand cmd = new SqlCommand("UPDATE Fisler SET FisTuru = @tur, Aciklama = ISNULL(Aciklama,'') + @ack WHERE FisID = @id", conn, tran))
                    {
                        cmd.Parameters.AddWithValue("@tur", yeniTur);
                        cmd.Parameters.AddWithValue("@ack", ekAcik);
                        cmd.Parameters.AddWithValue("@id", fisId);
                        cmd.ExecuteNonQuery();
                    }

                    if (islem == "Iptal")
                    {
                        // Runs in the same transaction as the status change, so a cancel either
                        // removes the stock movements and changes the type, or does neither.
                        StokDepoServisi.FisStokHareketleriniSil(fisId, conn, tran);
                    }

                    // 2) Fiş bilgilerini çek
                    int cariId = 0;
                    decimal toplamTutar = 0;
                    string aciklama = "";
                    // The total is recomputed as SUM(Miktar * BirimFiyat) over FisKalemleri, not
                    // taken from GenelToplam, and a document without items gives 0. Aciklama is
                    // read after the UPDATE, so it already contains the suffix just added.
                    using (SqlCommand cmd = new SqlCommand("SELECT CariID, Aciklama, ISNULL((SELECT SUM(Miktar * BirimFiyat) FROM FisKalemleri WHERE FisID = f.FisID), 0) as ToplamTutar FROM Fisler f WHERE FisID = @id", conn, tran))
                    {
                        cmd.Parameters.AddWithValue("@id", fisId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                cariId = Convert.ToInt32(dr["CariID"]);
                                toplamTutar = Convert.ToDecimal(dr["ToplamTutar"]);
                                aciklama = dr["Aciklama"] != DBNull.Value ? dr["Aciklama"].ToString() : "";
                            }
                        }
                    }

                    // For a LEGACY_FIS row the mobile amount wins. Otherwise Tahsil collects the
                    // recomputed total and Veresiye collects 0; for example, items worth 1000 with
                    // no mobile text give 1000 for Tahsil and 0 for Veresiye.
                    decimal tahsilEdilecek = mobilTahsilatVar ? mobilAlinanTutar : (islem == "Tahsil" ? toplamTutar : 0m);
                    // A collection entry is posted only for approvals with a positive amount; a
                    // cancel never posts one.
                    bool cariyeIslenecek = tahsilEdilecek > 0 && (islem == "Tahsil" || islem == "Veresiye");

                    // The Veresiye path never set a method, so the mobile method is copied here
                    // for the collection and cash descriptions.
                    if (mobilTahsilatVar && string.IsNullOrEmpty(secilenYontem))
                    {
                        secilenYontem = mobilOdemeSekli;
                    }

                    if (islem == "Veresiye" || islem == "Tahsil")
                    {
                        // Posting needs a customer and a positive item total. Otherwise only
                        // FisTuru and Aciklama change, and no debit, stock or collection entries
                        // are written.
                        if (cariId > 0 && toplamTutar > 0)
                        {
                            // The items are fully read and the reader closed before any insert
                            // runs on the same connection, for the same one-open-reader reason as
                            // in the stock check.
                            var kalemler = new System.Collections.Generic.List<dynamic>();
                            using (SqlCommand cmdFis = new SqlCommand("SELECT KalemID, UrunAdi, Miktar, BirimFiyat, (Miktar * BirimFiyat) as Tutar, DepoID, StokID FROM FisKalemleri WHERE FisID = @id", conn, tran))
                            {
                                cmdFis.Parameters.AddWithValue("@id", fisId);
                                using (SqlDataReader readerFis = cmdFis.ExecuteReader())
                                {
                                    while (readerFis.Read())
                                    {
                                        kalemler.Add(new { 
                                            KalemID = Convert.ToInt32(readerFis["KalemID"]), 
                                            UrunAdi = readerFis["UrunAdi"].ToString(), 
                                            Miktar = Convert.ToDecimal(readerFis["Miktar"]), 
                                            BirimFiyat = Convert.ToDecimal(readerFis["BirimFiyat"]),
                                            Tutar = Convert.ToDecimal(readerFis["Tutar"]),
                                            DepoID = readerFis["DepoID"] != DBNull.Value && Convert.ToInt32(readerFis["DepoID"]) > 0 ? Convert.ToInt32(readerFis["DepoID"]) : 0,
                                            StokID = readerFis["StokID"] != DBNull.Value && Convert.ToInt32(readerFis["StokID"]) > 0 ? Convert.ToInt32(readerFis["StokID"]) : 0
                                        });
                                    }
                                }
                            }

                            // Removes the loading-point wording from the item descriptions. The
                            // longer phrases are replaced first, so "X - Tahsil Edildi ve Yükleme
                            // Noktasına Gönderildi (time)" becomes "X - Tahsil Edildi (time)"
                            // before the shorter removals could leave a stray " - ".
                            string kalemAciklamaBase = aciklama
                                .Replace(" - Veresiye işlendi ve Yükleme Noktasına Gönderildi", " - Veresiye")
                                .Replace(" - Tahsil Edildi ve Yükleme Noktasına Gönderildi", " - Tahsil Edildi")
                                .Replace(" ve Yükleme Noktasına Gönderildi", "")
                                .Replace(" - Yükleme Noktasına Gönderildi", "")
                                .Replace("Yükleme Noktasına Gönderildi", "")
                                .Trim();

                            foreach (var item in kalemler)
                            {
                                // Each item description is the product name followed by the
                                // cleaned document text in parentheses, cut to 250 characters.
                                string kalemAciklama = item.UrunAdi + (string.IsNullOrWhiteSpace(kalemAciklamaBase) ? "" : " (" + kalemAciklamaBase + ")");
                                if (kalemAciklama.Length > 250) kalemAciklama = kalemAciklama.Substring(0, 250);
                                decimal miktar = Convert.ToDecimal(item.Miktar);
                                // When the goods go to the loading point, the full quantity is
                                // recorded as still to deliver, with a note such as "kalan 5".
                                // Otherwise 0 and a NULL note are stored.
                                string teslimAciklama = onActivasizOnay ? $"(Yükleme Noktasına Gönderildi) - kalan {miktar:0.##}" : "";
                                decimal kalanTeslimMiktar = onActivasizOnay ? miktar : 0m;

                                // One debit ("Borç") line per item, linked by FisKalemID. VAT is
                                // 0, NetTutar equals Tutar, and KullaniciID is written as 1.
                                using (SqlCommand cmd = new SqlCommand("INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, FisKalemID, KalanTeslimMiktar, TeslimAciklama) VALUES (@cid, @islem, @ack, @mik, @bf, @tutar, GETDATE(), 0, 0, @tutar, 1, @fkid, @kalanMik, @tesAck)", conn, tran))
                                {
                                    cmd.Parameters.AddWithValue("@cid", cariId);
                                    cmd.Parameters.AddWithValue("@islem", "Borç");
                                    cmd.Parameters.AddWithValue("@ack", kalemAciklama);
                                    cmd.Parameters.AddWithValue("@mik", item.Miktar);
                                    cmd.Parameters.AddWithValue("@bf", item.BirimFiyat);
                                    cmd.Parameters.AddWithValue("@tutar", item.Tutar);
                                    cmd.Parameters.AddWithValue("@fkid", Convert.ToInt32(item.KalemID));
                                    cmd.Parameters.AddWithValue("@kalanMik", kalanTeslimMiktar);
                                    cmd.Parameters.AddWithValue("@tesAck", !string.IsNullOrEmpty(teslimAciklama) ? (object)teslimAciklama : DBNull.Value);
                                    cmd.ExecuteNonQuery();
                                }

                                // Stores each distinct description text once; IF NOT EXISTS skips
                                // a text that is already there.
                                using (SqlCommand cmdGizli = new SqlCommand("IF NOT EXISTS (SELECT 1 FROM GizliAciklamalar WHERE Aciklama = @ack) INSERT INTO GizliAciklamalar (Aciklama) VALUES (@ack)", conn, tran))
                                {
                                    cmdGizli.Parameters.AddWithValue("@ack", kalemAciklama);
                                    cmdGizli.ExecuteNonQuery();
                                }

                                // Stok Azaltma (İşlem Yapıldığında)
                                int stokHareketDepoId = item.DepoID > 0 ? item.DepoID : StokDepoServisi.VarsayilanDepoIdGetir(conn, tran);
                                // An unlinked item gets its stock card from the product name and
                                // unit price inside the transaction, so a rollback also undoes
                                // anything created there.
                                int stokHareketStokId = item.StokID > 0 ? item.StokID : StokDepoServisi.StokIdBulVeyaOlustur(item.UrunAdi, item.BirimFiyat, 0, null, conn, tran);

                                // The movement is written only when both the stock and depot ids
                                // resolved to positive values and the quantity is positive.
                                if (stokHareketStokId > 0 && stokHareketDepoId > 0 && miktar > 0)
                                {
                                    // Every approved item gets an outgoing ("ÇIKIŞ") movement
                                    // here, whatever the stock-direction flags were; those flags
                                    // only decided which dialogs were shown.
                                    StokDepoServisi.StokHareketiKaydet(
                                        stokId: stokHareketStokId,
                                        depoId: stokHareketDepoId,
                                        hareketYonu: "ÇIKIŞ",
                                        hareketTuru: "Saha Siparişi",
                                        miktar: item.Miktar,
                                        birimFiyat: item.BirimFiyat,
                                        toplamTutar: item.Tutar,
                                        kdvOrani: 0,
                                        fisId: fisId,
                                        kalemId: item.KalemID,
                                        cariId: cariId,
                                        aciklama: kalemAciklama,
                                        kullaniciId: 1,
                                        conn: conn,
                                        tran: tran);
                                }
                            }

                            // The collection is posted as one credit ("Alacak") line for the whole
                            // amount, after all item debits.
                            if (cariyeIslenecek)
                            {
                                using (SqlCommand cmd = new SqlCommand("INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID) VALUES (@cid, @islem, @ack, @mik, @bf, @tutar, GETDATE(), 0, 0, @tutar, 1)", conn, tran))
                                {
                                    cmd.Parameters.AddWithValue("@cid", cariId);
                                    cmd.Parameters.AddWithValue("@islem", "Alacak");
                                    string tahsilatAciklama = "Mobilden Gelen Teklif - " + secilenYontem + " Tahsilat" +
                                               (string.IsNullOrWhiteSpace(kalemAciklamaBase) ? "" : " (" + kalemAciklamaBase + ")");
                                    if (tahsilatAciklama.Length > 250) tahsilatAciklama = tahsilatAciklama.Substring(0, 250);
                                    cmd.Parameters.AddWithValue("@ack", tahsilatAciklama);
                                    // Quantity 1 with unit price and amount both equal to the
                                    // collected sum, following the layout of the item lines.
                                    cmd.Parameters.AddWithValue("@mik", 1);
                                    cmd.Parameters.AddWithValue("@bf", tahsilEdilecek);
                                    cmd.Parameters.AddWithValue("@tutar", tahsilEdilecek);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }

                    // Computed for every action but used only for Tahsil; with items worth 1000
                    // and a mobile amount of 800 it is 200.
                    decimal iskonto = toplamTutar - tahsilEdilecek;
                    bool iskontoYansit = false;

                    // This question is asked inside the open transaction, which is why
                    // islemSuruyor has to block the reload on reactivation.
                    if (cariyeIslenecek && iskonto > 0 && islem == "Tahsil")
                    {
                        if (XtraMessageBox.Show(
                            $"Fatura toplamı {toplamTutar:N2} TL, tahsil edilen tutar {tahsilEdilecek:N2} TL.\nAradaki {iskonto:N2} TL fark İSKONTO olarak işlensin mi?\n\n(Evet derseniz İSKONTO hareketi girilir, Hayır derseniz bakiyeye yansır)",
                            "İskonto İşlemi",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            iskontoYansit = true;
                        }
                    }

                    if (iskontoYansit)
                    {
                        // The discount is a second credit line. Its description uses the full
                        // Aciklama, including the loading-point wording, and is cut to 250
                        // characters.
                        using (SqlCommand cmd = new SqlCommand("INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID) VALUES (@cid, @islem, @ack, @mik, @bf, @tutar, GETDATE(), 0, 0, @tutar, 1)", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@cid", cariId);
                            cmd.Parameters.AddWithValue("@islem", "Alacak");
                            string ackIskonto = "İSKONTO (" + aciklama + ")";
                            if (ackIskonto.Length > 250) ackIskonto = ackIskonto.Substring(0, 250);
                            cmd.Parameters.AddWithValue("@ack", ackIskonto);
                            cmd.Parameters.AddWithValue("@mik", 1);
                            cmd.Parameters.AddWithValue("@bf", iskonto);
                            cmd.Parameters.AddWithValue("@tutar", iskonto);
                            cmd.ExecuteNonQuery();

                            using (SqlCommand cmdGizli = new SqlCommand("IF NOT EXISTS (SELECT 1 FROM GizliAciklamalar WHERE Aciklama = @ack) INSERT INTO GizliAciklamalar (Aciklama) VALUES (@ack)", conn, tran))
                            {
                                cmdGizli.Parameters.AddWithValue("@ack", ackIskonto);
                                cmdGizli.ExecuteNonQuery();
                            }
                        }
                    }

                    // Kasa Kaydı
                    if (cariyeIslenecek && cariId > 0)
                    {
                        int kasaId = 0;
                        // The cash account is looked up by the fixed type 'Kasa' and the name
                        // 'MERKEZ KASA'. If none exists, kasaId stays 0 and the cash entry is
                        // skipped with no message.
                        using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE CariTipi = 'Kasa' AND AdSoyad = 'MERKEZ KASA'", conn, tran))
                        {
                            object kObj = cmd.ExecuteScalar();
                            if (kObj != null && kObj != DBNull.Value) kasaId = Convert.ToInt32(kObj);
                        }
                        if (kasaId > 0)
                        {
                            // Credits the cash account with the collected amount. The description
                            // records the method and the customer's CariID in parentheses.
                            using (SqlCommand cmdKasa = new SqlCommand(@"INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID)
                                                      VALUES (@kcid, @kislem, @kack, 1, @ktutar, @ktutar, GETDATE(), 0, 0, @ktutar, 1)", conn, tran))
                            {
                                cmdKasa.Parameters.AddWithValue("@kcid", kasaId);
                                cmdKasa.Parameters.AddWithValue("@kislem", "Alacak");
                                cmdKasa.Parameters.AddWithValue("@kack", "Tahsilat - " + secilenYontem + " (" + cariId.ToString() + ")");
                                cmdKasa.Parameters.AddWithValue("@ktutar", tahsilEdilecek);
                                cmdKasa.ExecuteNonQuery();
                            }
                        }
                    }

                    // The success message is shown only after the commit, so once it appears the
                    // posting is saved; a cancel shows no message.
                    tran.Commit();

                    if (islem == "Tahsil" || islem == "Veresiye")
                    {
                        if (onActivasizOnay) 
                        {
                            XtraMessageBox.Show("Sipariş başarıyla onaylandı ve Yükleme Noktasına sevk edildi.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            XtraMessageBox.Show("Sipariş başarıyla onaylandı.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in any step undoes every write of this action, including the
                    // status change, and shows the exception text.
                    tran.Rollback();
                    XtraMessageBox.Show("Hata: " + ex.Message);
                }
                finally
                {
                    // Cleared in finally, so later activations reload again whether the
                    // transaction committed or not.
                    islemSuruyor = false;
                }
            }
            // Runs after the connection is closed, on success and on failure alike.
            VerileriGetir();
        }

        /// <summary>
        /// Looks for a collection made on the mobile side, written into the record's text as
        /// "[method - Alinan: amount TL]". It returns true only when such text is found and parses
        /// to a positive amount, and it returns the method and amount through the out parameters.
        /// </summary>
        private bool MobilTahsilatOku(int fisId, string kaynakTipi, out string yontem, out decimal tutar)
        {
            yontem = "";
            tutar = 0;

            try
            {
                string aciklama = "";
                string odemeSekli = "";

                using (var connection = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    connection.Open();

                    // Field quotes are searched in both Aciklama and OdemeSekli, while LEGACY_FIS
                    // documents are searched only in Aciklama.
                    if (kaynakTipi == "SAHA_TEKLIF")
                    {
                        using (var cmd = new SqlCommand("SELECT ISNULL(Aciklama, ''), ISNULL(OdemeSekli, '') FROM dbo.SahaTeklifleri WHERE TeklifID = @id", connection))
                        {
                            cmd.Parameters.AddWithValue("@id", fisId);
                            using (var reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    aciklama = reader.GetString(0);
                                    odemeSekli = reader.GetString(1);
                                }
                            }
                        }
                    }
                    else
                    {
                        // ExecuteScalar gives null for a missing row and DBNull for a NULL column;
                        // both leave aciklama as "".
                        using (var cmd = new SqlCommand("SELECT Aciklama FROM Fisler WHERE FisID = @id", connection))
                        {
                            cmd.Parameters.AddWithValue("@id", fisId);
                            var result = cmd.ExecuteScalar();
                            if (result != null && result != DBNull.Value)
                            {
                                aciklama = result.ToString();
                            }
                        }
                    }
                }

                // Eşleşme için hem Açıklama hem de ÖdemeŞekli alanlarını birleştirip aratıyoruz
                var match = Regex.Match(aciklama + " [" + odemeSekli + "]", @"\[([^\[\]]+?)\s*-\s*Alinan:\s*([0-9.,]+)\s*TL\]");

                // Without a match, the out values stay "" and 0.
                if (!match.Success)
                {
                    return false;
                }

                // The method is the text before the dash, with any trailing spaces trimmed.
                yontem = match.Groups[1].Value.Trim();
                // Dots are dropped as thousands separators when a comma is present. Commas are
                // then turned into dots before parsing with the invariant culture. For example,
                // "250,50" becomes 250.50 and "1.250,50" 1250.50.
                string tutarMetni = match.Groups[2].Value;
                if (tutarMetni.Contains(",")) tutarMetni = tutarMetni.Replace(".", "");
                if (!decimal.TryParse(tutarMetni.Replace(",", "."), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out tutar))
                {
                    return false;
                }

                // A parsed amount of 0 returns false, while yontem keeps the method already found.
                return tutar > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs once, after the first Activated-driven load; the grid's columns exist only after a
        /// DataTable has been bound.
        /// </summary>
        private void FrmTopluOnay_Load(object sender, EventArgs e)
        {
            VerileriGetir();

            if(gvTeklifler.Columns["GenelToplam"] != null) {
                // Shows the total with two decimals and thousands grouping in the current culture.
                gvTeklifler.Columns["GenelToplam"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                gvTeklifler.Columns["GenelToplam"].DisplayFormat.FormatString = "n2";
            }

            // Sıralamayı Tarihe göre (Yeniden Eskiye) yapalım
            if(gvTeklifler.Columns["Tarih"] != null) {
                gvTeklifler.Columns["Tarih"].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            }

            // Restored after the default format and sort, so a saved layout can override both.
            // KaynakTipi is hidden after the restore, so no saved layout can bring it back.
            GridLayoutHelper.RestoreLayout(gvTeklifler, this.Name);
            if(gvTeklifler.Columns["KaynakTipi"] != null)
            {
                gvTeklifler.Columns["KaynakTipi"].Visible = false;
                gvTeklifler.Columns["KaynakTipi"].OptionsColumn.ShowInCustomizationForm = false;
            }
            
            // Çoklu buton için sütun ekle (Tahsil Et, Siparişi Veresiye Onayla, İptal et)
            if (gvTeklifler.Columns["Islemler"] == null)
            {
                var colDynamic = new GridColumn();
                colDynamic.FieldName = "Islemler";
                colDynamic.Caption = "İşlemler (Kısayollar)";
                // An unbound string column, so it needs no data column; VisibleIndex 99 puts it
                // after the bound columns.
                colDynamic.UnboundType = DevExpress.Data.UnboundColumnType.String;
                colDynamic.Visible = true;
                colDynamic.VisibleIndex = 99;
                // Default editor; CustomRowCellEdit replaces it per row with one of the other two
                // editors when the payment text matches.
                colDynamic.ColumnEdit = repoButtons;
                colDynamic.Width = 150;
                // The column must be editable, or its buttons would not take clicks.
                colDynamic.OptionsColumn.AllowEdit = true; // Butonlu sütunu düzenlenebilir yap

                gvTeklifler.Columns.Add(colDynamic);
            }

            // Sadece İşlemler hariç diğer sütunları kilitle
            foreach(GridColumn col in gvTeklifler.Columns)
            {
                // The view is editable only so that the Islemler buttons work; every data column
                // is locked here.
                if(col.FieldName != "Islemler")
                {
                    col.OptionsColumn.AllowEdit = false;
                }
            }
        }

        /// <summary>
        /// Empties every filter and reloads the full list.
        /// </summary>
        private void BtnTemizle_Click(object sender, EventArgs e)
        {
            txtCariFiltre.Text = "";
            txtFisNoFiltre.Text = "";
            // A null EditValue makes VerileriGetir skip that date condition.
            deBaslangic.EditValue = null;
            deBitis.EditValue = null;
            VerileriGetir();
        }

        /// <summary>
        /// Rebuilds the grid from the database each time, applying the top-panel filters on the
        /// server and replacing the DataSource, which resets the focused row. On failure it shows
        /// an error and sets yuklemeHatasiGosterildi instead of throwing.
        /// </summary>
        private void VerileriGetir()
        {
            try
            {
                // Called before every load, ahead of the query against the SahaTeklifleri tables.
                SahaSiparisYonetimi.Yol1SemasiniGarantile();

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // Field quotes are included only when TeklifTuru is 'BekleyenTeklif' and Durum
                    // is 'Bekliyor'. A blank BelgeTipi or a 'Satış Fatura'-type value is shown as
                    // 'Bekleyen Teklif'. The customer name falls back to the mobile name, then to
                    // 'Tanımsız Müşteri'. Fisler rows are included only with FisTuru 'Bekleyen
                    // Teklif' and have no customer fallback. KaynakTipi tells the two apart for
                    // IslemYap.
                    string query = @"
                SELECT * FROM (
                    SELECT st.TeklifID AS FisID, st.TeklifNo AS FisNo,
                           CASE WHEN LTRIM(RTRIM(COALESCE(st.BelgeTipi, N''))) IN (N'', N'Satış Fatura', N'Satış Faturası', N'Bekleyen Teklif')
                                THEN N'Bekleyen Teklif'
                                ELSE st.BelgeTipi
                           END AS FisTuru,
                           COALESCE(c.AdSoyad, st.MobilCariAdi, N'Tanımsız Müşteri') AS CariAdi,
                           st.Tarih, st.GenelToplam, st.Aciklama,
                           COALESCE(st.OdemeSekli, N'') AS OdemeSekli,
                           N'SAHA_TEKLIF' AS KaynakTipi
                    FROM dbo.SahaTeklifleri st
                    LEFT JOIN Cariler c ON st.CariID = c.CariID
                    WHERE st.TeklifTuru = N'BekleyenTeklif' AND st.Durum = N'Bekliyor'

                    UNION ALL

                    SELECT f.FisID, f.FisNo, f.FisTuru, c.AdSoyad AS CariAdi,
                           f.Tarih, f.GenelToplam, f.Aciklama,
                           N'' AS OdemeSekli,
                           N'LEGACY_FIS' AS KaynakTipi
                    FROM Fisler f
                    LEFT JOIN Cariler c ON f.CariID = c.CariID
                    WHERE f.FisTuru = 'Bekleyen Teklif'
                      AND f.FisTuru NOT LIKE '%İptal%'
                      AND f.FisTuru <> 'Harici Teklif'
                ) AS Birlesik
                WHERE 1=1";

                    // Each condition is added only when its editor has a value. The parameter
                    // block below uses the same checks, so every placeholder in the SQL gets a
                    // matching parameter.
                    if (!string.IsNullOrWhiteSpace(txtCariFiltre.Text))
                    {
                        query += " AND Birlesik.CariAdi LIKE @cari";
                    }
                    if (!string.IsNullOrWhiteSpace(txtFisNoFiltre.Text))
                    {
                        query += " AND Birlesik.FisNo LIKE @fisNo";
                    }
                    // EditValue is checked along with DateTime, because a cleared DateEdit reports
                    // DateTime.MinValue.
                    if (deBaslangic.EditValue != null && deBaslangic.DateTime != DateTime.MinValue)
                    {
                        query += " AND Birlesik.Tarih >= @bas";
                    }
                    if (deBitis.EditValue != null && deBitis.DateTime != DateTime.MinValue)
                    {
                        query += " AND Birlesik.Tarih <= @bit";
                    }

                    query += " ORDER BY Birlesik.Tarih DESC, Birlesik.FisID DESC";

                    SqlCommand cmd = new SqlCommand(query, conn);
                    if (!string.IsNullOrWhiteSpace(txtCariFiltre.Text))
                    {
                        // Wraps the trimmed text in %, so the customer filter matches the text
                        // anywhere in the name.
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
                        // The end bound covers the whole chosen day: D + 1 day - 1 second gives D
                        // 23:59:59.
                        cmd.Parameters.AddWithValue("@bit", deBitis.DateTime.Date.AddDays(1).AddSeconds(-1));
                    }

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    // A new DataTable is bound on each load, so the focused row and any grid edits
                    // are lost.
                    gcTeklifler.DataSource = dt;
                }
            }
            catch (Exception ex)
            {
                // Set before the message box, so the Activated event that follows its closing sees
                // the flag and skips one reload.
                yuklemeHatasiGosterildi = true;
                XtraMessageBox.Show("Veriler yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the focused record in frmFisGiris and reloads once that modal window closes.
        /// </summary>
        private void GvTeklifler_DoubleClick(object sender, EventArgs e)
        {
            DataRow row = gvTeklifler.GetFocusedDataRow();
            if (row == null || row["FisID"] == DBNull.Value) return;

            int fisId = Convert.ToInt32(row["FisID"]);
            // Follows the same KaynakTipi fallback as IslemYap.
            string kaynakTipi = row.Table.Columns.Contains("KaynakTipi") && row["KaynakTipi"] != DBNull.Value ? row["KaynakTipi"].ToString() : "LEGACY_FIS";
            
            // Direk fiş açma (Faturayı Aç)
            if (kaynakTipi == "SAHA_TEKLIF")
            {
                // For field quotes the id goes in the third argument, and for LEGACY_FIS documents
                // in the second.
                frmFisGiris formFis = new frmFisGiris("", 0, fisId);
                formFis.ShowDialog();
            }
            else
            {
                frmFisGiris formFis = new frmFisGiris("", fisId, 0);
                formFis.ShowDialog();
            }
            // Reloads after the editor closes, so the list shows any status change made there.
            VerileriGetir();
        }

        /// <summary>
        /// Releases the designer container's components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the filter panel and the docked grid; the caption set here is later
        /// replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlUst = new DevExpress.XtraEditors.PanelControl();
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
            this.gcTeklifler = new DevExpress.XtraGrid.GridControl();
            this.gvTeklifler = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).BeginInit();
            this.pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariFiltre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFisNoFiltre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTeklifler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTeklifler)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlUst
            // 
            this.pnlUst.Controls.Add(this.lblCari);
            this.pnlUst.Controls.Add(this.txtCariFiltre);
            this.pnlUst.Controls.Add(this.lblBaslangic);
            this.pnlUst.Controls.Add(this.deBaslangic);
            this.pnlUst.Controls.Add(this.lblBitis);
            this.pnlUst.Controls.Add(this.deBitis);
            this.pnlUst.Controls.Add(this.lblFisNo);
            this.pnlUst.Controls.Add(this.txtFisNoFiltre);
            this.pnlUst.Controls.Add(this.btnFiltrele);
            this.pnlUst.Controls.Add(this.btnTemizle);
            this.pnlUst.Controls.Add(this.btnYenile);
            this.pnlUst.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUst.Location = new System.Drawing.Point(0, 0);
            this.pnlUst.Name = "pnlUst";
            this.pnlUst.Size = new System.Drawing.Size(1000, 50);
            this.pnlUst.TabIndex = 0;
            // 
            // lblCari
            // 
            this.lblCari.Location = new System.Drawing.Point(12, 18);
            this.lblCari.Name = "lblCari";
            this.lblCari.Size = new System.Drawing.Size(23, 13);
            this.lblCari.Text = "Cari:";
            // 
            // txtCariFiltre
            // 
            this.txtCariFiltre.Location = new System.Drawing.Point(42, 15);
            this.txtCariFiltre.Name = "txtCariFiltre";
            this.txtCariFiltre.Size = new System.Drawing.Size(120, 20);
            // 
            // lblBaslangic
            // 
            this.lblBaslangic.Location = new System.Drawing.Point(175, 18);
            this.lblBaslangic.Name = "lblBaslangic";
            this.lblBaslangic.Size = new System.Drawing.Size(48, 13);
            this.lblBaslangic.Text = "Başlangıç:";
            // 
            // deBaslangic
            // 
            this.deBaslangic.EditValue = null;
            this.deBaslangic.Location = new System.Drawing.Point(228, 15);
            this.deBaslangic.Name = "deBaslangic";
            this.deBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBaslangic.Size = new System.Drawing.Size(100, 20);
            // 
            // lblBitis
            // 
            this.lblBitis.Location = new System.Drawing.Point(340, 18);
            this.lblBitis.Name = "lblBitis";
            this.lblBitis.Size = new System.Drawing.Size(23, 13);
            this.lblBitis.Text = "Bitiş:";
            // 
            // deBitis
            // 
            this.deBitis.EditValue = null;
            this.deBitis.Location = new System.Drawing.Point(368, 15);
            this.deBitis.Name = "deBitis";
            this.deBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBitis.Size = new System.Drawing.Size(100, 20);
            // 
            // lblFisNo
            // 
            this.lblFisNo.Location = new System.Drawing.Point(480, 18);
            this.lblFisNo.Name = "lblFisNo";
            this.lblFisNo.Size = new System.Drawing.Size(33, 13);
            this.lblFisNo.Text = "Fiş No:";
            // 
            // txtFisNoFiltre
            // 
            this.txtFisNoFiltre.Location = new System.Drawing.Point(520, 15);
            this.txtFisNoFiltre.Name = "txtFisNoFiltre";
            this.txtFisNoFiltre.Size = new System.Drawing.Size(90, 20);
            // 
            // btnFiltrele
            // 
            this.btnFiltrele.Location = new System.Drawing.Point(625, 12);
            this.btnFiltrele.Name = "btnFiltrele";
            this.btnFiltrele.Size = new System.Drawing.Size(75, 26);
            this.btnFiltrele.Text = "Filtrele";
            // 
            // btnTemizle
            // 
            this.btnTemizle.Location = new System.Drawing.Point(705, 12);
            this.btnTemizle.Name = "btnTemizle";
            this.btnTemizle.Size = new System.Drawing.Size(75, 26);
            this.btnTemizle.Text = "Temizle";
            // 
            // btnYenile
            // 
            this.btnYenile.Location = new System.Drawing.Point(785, 12);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new System.Drawing.Size(75, 26);
            this.btnYenile.Text = "Yenile";
            // 
            // gcTeklifler
            // 
            this.gcTeklifler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcTeklifler.Location = new System.Drawing.Point(0, 50);
            this.gcTeklifler.MainView = this.gvTeklifler;
            this.gcTeklifler.Name = "gcTeklifler";
            this.gcTeklifler.Size = new System.Drawing.Size(1000, 500);
            this.gcTeklifler.TabIndex = 1;
            this.gcTeklifler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTeklifler});
            // 
            // gvTeklifler
            // 
            this.gvTeklifler.GridControl = this.gcTeklifler;
            this.gvTeklifler.Name = "gvTeklifler";
            // 
            // frmTopluOnay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 550);
            this.Controls.Add(this.gcTeklifler);
            this.Controls.Add(this.pnlUst);
            this.Name = "frmTopluOnay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bekleyen Teklifler Listesi";
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).EndInit();
            this.pnlUst.ResumeLayout(false);
            this.pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariFiltre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFisNoFiltre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTeklifler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTeklifler)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

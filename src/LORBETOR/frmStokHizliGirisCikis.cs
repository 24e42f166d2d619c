/*
 * Records one manual stock movement, in or out, for a product in a warehouse from a modal dialog.
 * On construction, two grid lookups are filled: one with active products and their balance summed
 * over all warehouses, one with active warehouses. Each change of either lookup reads that
 * warehouse's balance through StokDepoServisi and may prefill the unit price from the last
 * movement. Saving checks the selections and the quantity, re-reads the balance for outgoing
 * movements, and writes one movement row on a fresh connection before closing with OK. F2 and Esc
 * run the same handlers as the two buttons.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    /// <summary>
    /// Dialog that records one manual stock movement, in or out, for a chosen product and
    /// warehouse. Passing a stock id preselects that product; otherwise the first listed product is
    /// chosen.
    /// </summary>
    public class frmStokHizliGirisCikis : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the product id to preselect. It is read only while the lookups are filled. The
        /// default 0 means none, and a negative id is treated the same because only values above 0
        /// are used.
        /// </summary>
        private int _seciliStokId;

        public frmStokHizliGirisCikis(int stokId = 0)
        {
            // This is stored before FiltreleriDoldur runs, because that method reads it to decide
            // the initial product.
            _seciliStokId = stokId;
            // InitializeComponent creates the editors and attaches the EditValueChanged handlers,
            // so the lookup values set during the fill below already trigger refreshes.
            InitializeComponent();

            // With a minimum of 0, negative quantities and prices cannot be entered. The direction
            // comes from the radio group instead of the sign.
            spinMiktar.Properties.MinValue = 0m;
            spinMiktar.Properties.MaxValue = 0m; // 0 sınırsız demektir
            spinBirimFiyat.Properties.MinValue = 0m;
            spinBirimFiyat.Properties.MaxValue = 0m; // 0 sınırsız demektir

            // İçine tıklanınca yazının tamamen seçili gelmesi için Enter anında seçim tetiklenir.
            spinMiktar.Enter += (s, e) => BeginInvoke(new Action(() => spinMiktar.SelectAll()));
            // SelectAll is queued with BeginInvoke so it runs after the editor finishes handling
            // focus; a mouse click would otherwise reset the selection to a caret.
            spinBirimFiyat.Enter += (s, e) => BeginInvoke(new Action(() => spinBirimFiyat.SelectAll()));

            // Filling the lookups sets their EditValue, which already fires the balance refresh.
            // The explicit call below repeats it once both stock and warehouse are set.
            FiltreleriDoldur();
            GuncelStokBilgisiGoster();
        }

        /// <summary>
        /// Loads the active products and warehouses into both lookups and picks initial values. Any
        /// error is swallowed, so the lookups can stay empty and saving then stops at the "select a
        /// product" warning.
        /// </summary>
        private void FiltreleriDoldur()
        {
            try
            {
                // One open connection serves both queries and the default-warehouse lookup. It
                // closes when this using block ends.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // 1. STOK / ÜRÜNLERİ DOLDUR
                    string sqlStok = @"
                    SELECT 
                        s.StokID, 
                        s.StokKodu,
                        s.StokAdi,
                        ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) 
                                FROM dbo.StokHareketleri sh WHERE sh.StokID = s.StokID), 0) AS MevcutStok,
                        s.AlisFiyati, 
                        s.SatisFiyati 
                    FROM Stoklar s 
                    WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0 
                    ORDER BY s.StokAdi";

                    // MevcutStok here is the total over all warehouses. Movements whose direction
                    // is neither GİRİŞ nor ÇIKIŞ count as 0, and a product with no movements shows
                    // 0 through ISNULL. Variant master cards are excluded.
                    using (SqlDataAdapter adapterStok = new SqlDataAdapter(sqlStok, conn))
                    {
                        DataTable dtStok = new DataTable();
                        // Fill runs on the already open connection and leaves it open, so the
                        // warehouse query can reuse it.
                        adapterStok.Fill(dtStok);

                        // DataSource, DisplayMember and ValueMember are set before EditValue
                        // below, so the chosen id is matched against the StokID values in these
                        // rows.
                        sluStok.Properties.DataSource = dtStok;
                        sluStok.Properties.DisplayMember = "StokAdi";
                        sluStok.Properties.ValueMember = "StokID";
                        sluStok.Properties.NullText = "Stok / Ürün Seçiniz...";
                        sluStok.Properties.PopupFormSize = new Size(480, 280);

                        // Clearing first keeps the popup to exactly these four columns. StokID,
                        // AlisFiyati and the rest stay in the table but are not shown.
                        gvStokPopup.Columns.Clear();
                        GridColumn colKod3 = gvStokPopup.Columns.AddVisible("StokKodu", "Stok Kodu");
                        colKod3.Width = 85;

                        GridColumn colAd3 = gvStokPopup.Columns.AddVisible("StokAdi", "Ürün / Stok Adı");
                        colAd3.Width = 200;

                        GridColumn colMevcutStok = gvStokPopup.Columns.AddVisible("MevcutStok", "Mevcut Stok");
                        colMevcutStok.Width = 90;
                        colMevcutStok.DisplayFormat.FormatType = FormatType.Numeric;
                        colMevcutStok.DisplayFormat.FormatString = "N2";

                        GridColumn colSatisFiyati = gvStokPopup.Columns.AddVisible("SatisFiyati", "Satış Fiyatı");
                        colSatisFiyati.Width = 90;
                        colSatisFiyati.DisplayFormat.FormatType = FormatType.Numeric;
                        colSatisFiyati.DisplayFormat.FormatString = "N2";

                        // A passed-in id is used even if it is not among the active rows loaded
                        // above.
                        if (_seciliStokId > 0)
                        {
                            sluStok.EditValue = _seciliStokId;
                        }
                        else if (dtStok.Rows.Count > 0)
                        {
                            // Setting EditValue here fires sluStok_EditValueChanged. The warehouse
                            // lookup is still empty at this point, so the refresh takes its
                            // zero-label branch.
                            sluStok.EditValue = dtStok.Rows[0]["StokID"];
                        }
                    }

                    // 2. DEPOLARI DOLDUR
                    string sqlDepo = @"SELECT DepoID, DepoKodu, DepoAdi, CAST(ISNULL(VarsayilanMi, 0) AS BIT) AS VarsayilanMi FROM Depolar WHERE AktifMi = 1 ORDER BY VarsayilanMi DESC, DepoAdi ASC";

                    // Default warehouses sort first. VarsayilanMi is cast to BIT so the check
                    // editor below can show it as a checkbox.
                    using (SqlDataAdapter adapterDepo = new SqlDataAdapter(sqlDepo, conn))
                    {
                        DataTable dtDepo = new DataTable();
                        adapterDepo.Fill(dtDepo);

                        sluDepo.Properties.DataSource = dtDepo;
                        sluDepo.Properties.DisplayMember = "DepoAdi";
                        sluDepo.Properties.ValueMember = "DepoID";
                        sluDepo.Properties.NullText = "İşlem Deposu Seçiniz...";
                        sluDepo.Properties.PopupFormSize = new Size(370, 220);

                        gvDepoPopup.Columns.Clear();
                        GridColumn colDepoKod = gvDepoPopup.Columns.AddVisible("DepoKodu", "Depo Kodu");
                        colDepoKod.Width = 85;

                        GridColumn colDepoAd = gvDepoPopup.Columns.AddVisible("DepoAdi", "Depo Adı");
                        colDepoAd.Width = 185;

                        GridColumn colVarsayilan = gvDepoPopup.Columns.AddVisible("VarsayilanMi", "Varsayılan");
                        colVarsayilan.Width = 80;
                        // The check editor shows the boolean column as a tick box instead of
                        // True/False text.
                        colVarsayilan.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();

                        // The selection comes from the service, not from the first row, so it can
                        // differ from the list order.
                        sluDepo.EditValue = StokDepoServisi.VarsayilanDepoIdGetir(conn, null);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Refreshes the balance label for the current product and warehouse pair. When a last
        /// movement price is found, it also fills in the unit price. Runs on every change of either
        /// lookup.
        /// </summary>
        private void GuncelStokBilgisiGoster()
        {
            // A null EditValue becomes 0, which is treated as "nothing selected".
            int stokId = Convert.ToInt32(sluStok.EditValue ?? 0);
            int depoId = Convert.ToInt32(sluDepo.EditValue ?? 0);

            if (stokId > 0 && depoId > 0)
            {
                // This is the balance for the selected warehouse only. The MevcutStok column in
                // the product popup sums every warehouse, so the two figures can differ.
                decimal mevcut = StokDepoServisi.StokBakiyeGetir(stokId, depoId, null, null, 0);
                lblMevcutStok.Text = $"Seçili Depodaki Mevcut Stok: {mevcut:N2}";

                // A failure while reading the last price is ignored. The balance label is already
                // updated and the price editor keeps its value.
                try
                {
                    // Stok kartı seçimi mevcut maliyet satırına dokunmadan son stok hareket fiyatını ve KDV oranını okur
                    string stokKodu = sluStok.Text?.Trim() ?? "";
                    // With no radio value, the price lookup assumes an incoming movement.
                    bool isGiris = (rgIslemTuru.EditValue?.ToString() ?? "GİRİŞ") == "GİRİŞ";
                    decimal sonFiyat;
                    int sonKdv;

                    // The price is overwritten only when a positive last price exists; otherwise
                    // whatever the user typed is kept. Changing the in/out choice alone does not
                    // re-run this.
                    if (!string.IsNullOrWhiteSpace(stokKodu) && StokDepoServisi.SonHareketFiyatiVeKdvGetir(stokKodu, 0, isGiris, out sonFiyat, out sonKdv, null) && sonFiyat > 0)
                    {
                        // No handler is attached to the price editor, so this assignment does not
                        // start another refresh.
                        spinBirimFiyat.Value = sonFiyat;
                    }
                }
                catch { }
            }
            else
            {
                // This branch runs whenever either lookup is empty. That includes the product
                // refresh during the first fill, before a warehouse is set.
                lblMevcutStok.Text = "Seçili Depodaki Mevcut Stok: 0.00";
            }
        }

        /// <summary>
        /// Both lookups share one refresh. Choosing a warehouse after a product re-reads the
        /// balance and may overwrite a typed price again.
        /// </summary>
        private void sluStok_EditValueChanged(object sender, EventArgs e) => GuncelStokBilgisiGoster();
        private void sluDepo_EditValueChanged(object sender, EventArgs e) => GuncelStokBilgisiGoster();

        /// <summary>
        /// Validates the input, asks for confirmation before stock goes negative, then records a
        /// single movement.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e)
        {
            // The same null-to-0 rule as the refresh applies, so an empty lookup fails the checks
            // below.
            int stokId = Convert.ToInt32(sluStok.EditValue ?? 0);
            int depoId = Convert.ToInt32(sluDepo.EditValue ?? 0);
            decimal miktar = spinMiktar.Value;
            decimal birimFiyat = spinBirimFiyat.Value;
            // The designer starts the radio group at GİRİŞ. The fallback only matters if its value
            // is cleared.
            string hareketYonu = rgIslemTuru.EditValue?.ToString() ?? "GİRİŞ";
            // The movement type is derived only from the direction, so the two values always
            // agree.
            string hareketTuru = hareketYonu == "GİRİŞ" ? "Manuel Sayım Girişi" : "Manuel Sayım Çıkışı";
            string aciklama = txtAciklama.Text.Trim();

            // The checks stop at the first failure and move focus to that editor, so nothing
            // reaches the database until the product, the warehouse and the quantity are all
            // valid.
            if (stokId <= 0)
            {
                XtraMessageBox.Show("Lütfen bir stok/ürün seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sluStok.Focus();
                return;
            }
            if (depoId <= 0)
            {
                XtraMessageBox.Show("Lütfen bir işlem deposu seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sluDepo.Focus();
                return;
            }
            // Zero is rejected here even though the spin editor allows it as its minimum.
            if (miktar <= 0)
            {
                XtraMessageBox.Show("Miktar 0'dan büyük olmalıdır.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                spinMiktar.Focus();
                return;
            }

            // Stok yetersizliği kontrolü ve eksiye düşme onaylatması (Sadece Çıkış işlemlerinde)
            if (hareketYonu == "ÇIKIŞ")
            {
                // The balance is re-read at save time instead of taken from the label, so it
                // reflects movements recorded since the lookup changed.
                decimal mevcutStok = StokDepoServisi.StokBakiyeGetir(stokId, depoId, null, null, 0);
                // Example: balance 3, out 5 shows an after-balance of -2.00, and saving goes ahead
                // only when the user answers Yes. Incoming movements are never checked.
                if (mevcutStok < miktar)
                {
                    DialogResult dialogResult = XtraMessageBox.Show($"Seçilen depoda yeterli stok bulunmuyor!\n\n" +
                                      $"Mevcut Stok: {mevcutStok:N2}\n" +
                                      $"Çıkılmak İstenen: {miktar:N2}\n" +
                                      $"İşlem Sonrası Bakiye: {(mevcutStok - miktar):N2}\n\n" +
                                      $"Stok miktarının EKSİYE (-) düşmesine izin verilsin mi?", "Yetersiz Stok Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    // Any answer other than Yes, including closing the box, leaves the method
                    // before a connection is opened.
                    if (dialogResult != DialogResult.Yes)
                        return;
                }
            }

            try
            {
                // A new connection is used, separate from the one that filled the lookups. It is
                // opened here and handed to StokHareketiKaydet.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The line total is quantity times unit price, e.g. 2.5 × 40 = 100. An empty
                    // note is replaced by the movement type plus " - Manuel İşlem".
                    StokDepoServisi.StokHareketiKaydet(
                        stokId, depoId, hareketYonu, hareketTuru,
                        miktar, birimFiyat, miktar * birimFiyat,
                        0, null, null, null,
                        string.IsNullOrWhiteSpace(aciklama) ? hareketTuru + " - Manuel İşlem" : aciklama,
                        1, conn, null, null, null);

                    // The success message is modal, so the dialog closes only after the user
                    // dismisses it.
                    XtraMessageBox.Show("Stok hareketi başarıyla kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // OK is set only after a successful save, so the caller can use it to decide
                    // whether to refresh.
                    this.DialogResult = DialogResult.OK;
                    // When the form is shown with ShowDialog, Close ends the modal loop and the
                    // caller receives the DialogResult set above.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // On failure the dialog stays open with the entered values, so the user can retry.
                XtraMessageBox.Show("İşlem kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnIptal_Click(object sender, EventArgs e)
        {
            // Cancel tells a ShowDialog caller that no movement was written.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// This works because KeyPreview is enabled, letting the form see F2 and Esc before the
        /// focused editor does.
        /// </summary>
        private void frmStokHizliGirisCikis_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 calls the save handler directly, so every validation step and the negative-stock
            // confirmation still apply.
            if (e.KeyCode == Keys.F2)
            {
                btnKaydet_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Esc takes the same path as the cancel button and returns Cancel.
                btnIptal_Click(sender, e);
            }
        }

        /// <summary>
        /// Only the designer container is disposed here. The controls are released by the base form
        /// as children.
        /// </summary>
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
        /// InitializeComponent never assigns this container, so it stays null and the Dispose check
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnIptal;
        private DevExpress.XtraEditors.LabelControl lblStok;
        /// <summary>
        /// The product lookup shows its rows through gvStokPopup, whose columns FiltreleriDoldur
        /// rebuilds.
        /// </summary>
        private DevExpress.XtraEditors.GridLookUpEdit sluStok;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStokPopup;
        private DevExpress.XtraEditors.LabelControl lblDepo;
        private DevExpress.XtraEditors.GridLookUpEdit sluDepo;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDepoPopup;
        private DevExpress.XtraEditors.LabelControl lblMevcutStok;
        private DevExpress.XtraEditors.LabelControl lblIslemTuru;
        /// <summary>
        /// The item values GİRİŞ and ÇIKIŞ are the strings compared in the refresh and in save.
        /// They also become the stored direction.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rgIslemTuru;
        private DevExpress.XtraEditors.LabelControl lblMiktar;
        private DevExpress.XtraEditors.SpinEdit spinMiktar;
        private DevExpress.XtraEditors.LabelControl lblBirimFiyat;
        private DevExpress.XtraEditors.SpinEdit spinBirimFiyat;
        private DevExpress.XtraEditors.LabelControl lblAciklama;
        private DevExpress.XtraEditors.MemoEdit txtAciklama;

        /// <summary>
        /// Each BeginInit is paired with an EndInit at the end, so property changes are applied as
        /// one batch. The designer also sets the starting values: quantity 1, price 0 and direction
        /// GİRİŞ. KeyPreview is set to true so the form's KeyDown sees F2 and Esc first.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton();
            this.lblStok = new DevExpress.XtraEditors.LabelControl();
            this.sluStok = new DevExpress.XtraEditors.GridLookUpEdit();
            this.gvStokPopup = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblDepo = new DevExpress.XtraEditors.LabelControl();
            this.sluDepo = new DevExpress.XtraEditors.GridLookUpEdit();
            this.gvDepoPopup = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblMevcutStok = new DevExpress.XtraEditors.LabelControl();
            this.lblIslemTuru = new DevExpress.XtraEditors.LabelControl();
            this.rgIslemTuru = new DevExpress.XtraEditors.RadioGroup();
            this.lblMiktar = new DevExpress.XtraEditors.LabelControl();
            this.spinMiktar = new DevExpress.XtraEditors.SpinEdit();
            this.lblBirimFiyat = new DevExpress.XtraEditors.LabelControl();
            this.spinBirimFiyat = new DevExpress.XtraEditors.SpinEdit();
            this.lblAciklama = new DevExpress.XtraEditors.LabelControl();
            this.txtAciklama = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluStok.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStokPopup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluDepo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDepoPopup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgIslemTuru.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMiktar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinBirimFiyat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAciklama.Properties)).BeginInit();
            this.SuspendLayout();

            // pnlBottom
            this.pnlBottom.Controls.Add(this.btnKaydet);
            this.pnlBottom.Controls.Add(this.btnIptal);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 392);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(540, 48);
            this.pnlBottom.TabIndex = 7;

            // btnKaydet
            this.btnKaydet.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.Location = new System.Drawing.Point(285, 8);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(120, 32);
            this.btnKaydet.TabIndex = 0;
            this.btnKaydet.Text = "Kaydet (F2)";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);

            // btnIptal
            this.btnIptal.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnIptal.Appearance.Options.UseFont = true;
            this.btnIptal.Location = new System.Drawing.Point(415, 8);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new System.Drawing.Size(100, 32);
            this.btnIptal.TabIndex = 1;
            this.btnIptal.Text = "İptal (Esc)";
            this.btnIptal.Click += new System.EventHandler(this.btnIptal_Click);

            // lblStok
            this.lblStok.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblStok.Appearance.Options.UseFont = true;
            this.lblStok.Location = new System.Drawing.Point(20, 20);
            this.lblStok.Name = "lblStok";
            this.lblStok.Size = new System.Drawing.Size(81, 17);
            this.lblStok.TabIndex = 8;
            this.lblStok.Text = "Stok / Ürün *:";

            // sluStok
            this.sluStok.Location = new System.Drawing.Point(145, 16);
            this.sluStok.Name = "sluStok";
            this.sluStok.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.sluStok.Properties.Appearance.Options.UseFont = true;
            this.sluStok.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sluStok.Properties.PopupView = this.gvStokPopup;
            this.sluStok.Size = new System.Drawing.Size(370, 26);
            this.sluStok.TabIndex = 0;
            this.sluStok.EditValueChanged += new System.EventHandler(this.sluStok_EditValueChanged);

            // gvStokPopup
            this.gvStokPopup.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvStokPopup.Name = "gvStokPopup";
            this.gvStokPopup.OptionsBehavior.Editable = false;
            this.gvStokPopup.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvStokPopup.OptionsView.ShowGroupPanel = false;
            this.gvStokPopup.OptionsView.ShowIndicator = false;

            // lblDepo
            this.lblDepo.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblDepo.Appearance.Options.UseFont = true;
            this.lblDepo.Location = new System.Drawing.Point(20, 56);
            this.lblDepo.Name = "lblDepo";
            this.lblDepo.Size = new System.Drawing.Size(100, 17);
            this.lblDepo.TabIndex = 9;
            this.lblDepo.Text = "İşlem Deposu *:";

            // sluDepo
            this.sluDepo.Location = new System.Drawing.Point(145, 52);
            this.sluDepo.Name = "sluDepo";
            this.sluDepo.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.sluDepo.Properties.Appearance.Options.UseFont = true;
            this.sluDepo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sluDepo.Properties.PopupView = this.gvDepoPopup;
            this.sluDepo.Size = new System.Drawing.Size(370, 26);
            this.sluDepo.TabIndex = 1;
            this.sluDepo.EditValueChanged += new System.EventHandler(this.sluDepo_EditValueChanged);

            // gvDepoPopup
            this.gvDepoPopup.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvDepoPopup.Name = "gvDepoPopup";
            this.gvDepoPopup.OptionsBehavior.Editable = false;
            this.gvDepoPopup.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvDepoPopup.OptionsView.ShowGroupPanel = false;
            this.gvDepoPopup.OptionsView.ShowIndicator = false;

            // lblMevcutStok
            this.lblMevcutStok.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblMevcutStok.Appearance.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.lblMevcutStok.Appearance.Options.UseFont = true;
            this.lblMevcutStok.Appearance.Options.UseForeColor = true;
            this.lblMevcutStok.Location = new System.Drawing.Point(145, 88);
            this.lblMevcutStok.Name = "lblMevcutStok";
            this.lblMevcutStok.Size = new System.Drawing.Size(193, 17);
            this.lblMevcutStok.TabIndex = 10;
            this.lblMevcutStok.Text = "Seçili Depodaki Mevcut Stok: 0,00";

            // lblIslemTuru
            this.lblIslemTuru.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblIslemTuru.Appearance.Options.UseFont = true;
            this.lblIslemTuru.Location = new System.Drawing.Point(20, 126);
            this.lblIslemTuru.Name = "lblIslemTuru";
            this.lblIslemTuru.Size = new System.Drawing.Size(68, 17);
            this.lblIslemTuru.TabIndex = 11;
            this.lblIslemTuru.Text = "İşlem Türü:";

            // rgIslemTuru
            this.rgIslemTuru.EditValue = "GİRİŞ";
            this.rgIslemTuru.Location = new System.Drawing.Point(145, 114);
            this.rgIslemTuru.Name = "rgIslemTuru";
            this.rgIslemTuru.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.rgIslemTuru.Properties.Appearance.Options.UseFont = true;
            this.rgIslemTuru.Properties.Columns = 1;
            this.rgIslemTuru.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("GİRİŞ", "Giriş (Sayım Fazlası / Devir / Hediye)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("ÇIKIŞ", "Çıkış (Sayım Eksiği / Zayi / Fire)")});
            this.rgIslemTuru.Size = new System.Drawing.Size(370, 64);
            this.rgIslemTuru.TabIndex = 2;

            // lblMiktar
            this.lblMiktar.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblMiktar.Appearance.Options.UseFont = true;
            this.lblMiktar.Location = new System.Drawing.Point(20, 194);
            this.lblMiktar.Name = "lblMiktar";
            this.lblMiktar.Size = new System.Drawing.Size(51, 17);
            this.lblMiktar.TabIndex = 12;
            this.lblMiktar.Text = "Miktar *:";

            // spinMiktar
            this.spinMiktar.EditValue = 1m;
            this.spinMiktar.Location = new System.Drawing.Point(145, 190);
            this.spinMiktar.Name = "spinMiktar";
            this.spinMiktar.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.spinMiktar.Properties.Appearance.Options.UseFont = true;
            this.spinMiktar.Properties.DisplayFormat.FormatString = "N2";
            this.spinMiktar.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinMiktar.Properties.EditFormat.FormatString = "N2";
            this.spinMiktar.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinMiktar.Properties.IsFloatValue = true;
            this.spinMiktar.Properties.Mask.EditMask = "n2";
            this.spinMiktar.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinMiktar.Size = new System.Drawing.Size(370, 26);
            this.spinMiktar.TabIndex = 3;

            // lblBirimFiyat
            this.lblBirimFiyat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblBirimFiyat.Appearance.Options.UseFont = true;
            this.lblBirimFiyat.Location = new System.Drawing.Point(20, 230);
            this.lblBirimFiyat.Name = "lblBirimFiyat";
            this.lblBirimFiyat.Size = new System.Drawing.Size(61, 17);
            this.lblBirimFiyat.TabIndex = 13;
            this.lblBirimFiyat.Text = "Birim Fiyat:";

            // spinBirimFiyat
            this.spinBirimFiyat.EditValue = 0m;
            this.spinBirimFiyat.Location = new System.Drawing.Point(145, 226);
            this.spinBirimFiyat.Name = "spinBirimFiyat";
            this.spinBirimFiyat.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.spinBirimFiyat.Properties.Appearance.Options.UseFont = true;
            this.spinBirimFiyat.Properties.DisplayFormat.FormatString = "N2";
            this.spinBirimFiyat.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinBirimFiyat.Properties.EditFormat.FormatString = "N2";
            this.spinBirimFiyat.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinBirimFiyat.Properties.IsFloatValue = true;
            this.spinBirimFiyat.Properties.Mask.EditMask = "n2";
            this.spinBirimFiyat.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinBirimFiyat.Size = new System.Drawing.Size(370, 26);
            this.spinBirimFiyat.TabIndex = 4;

            // lblAciklama
            this.lblAciklama.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblAciklama.Appearance.Options.UseFont = true;
            this.lblAciklama.Location = new System.Drawing.Point(20, 266);
            this.lblAciklama.Name = "lblAciklama";
            this.lblAciklama.Size = new System.Drawing.Size(54, 17);
            this.lblAciklama.TabIndex = 14;
            this.lblAciklama.Text = "Açıklama:";

            // txtAciklama
            this.txtAciklama.Location = new System.Drawing.Point(145, 262);
            this.txtAciklama.Name = "txtAciklama";
            this.txtAciklama.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtAciklama.Properties.Appearance.Options.UseFont = true;
            this.txtAciklama.Size = new System.Drawing.Size(370, 105);
            this.txtAciklama.TabIndex = 5;

            // frmStokHizliGirisCikis
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 440);
            this.Controls.Add(this.txtAciklama);
            this.Controls.Add(this.lblAciklama);
            this.Controls.Add(this.spinBirimFiyat);
            this.Controls.Add(this.lblBirimFiyat);
            this.Controls.Add(this.spinMiktar);
            this.Controls.Add(this.lblMiktar);
            this.Controls.Add(this.rgIslemTuru);
            this.Controls.Add(this.lblIslemTuru);
            this.Controls.Add(this.lblMevcutStok);
            this.Controls.Add(this.sluDepo);
            this.Controls.Add(this.lblDepo);
            this.Controls.Add(this.sluStok);
            this.Controls.Add(this.lblStok);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStokHizliGirisCikis";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hızlı Stok Sayım / Manuel Giriş - Çıkış";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStokHizliGirisCikis_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sluStok.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStokPopup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluDepo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDepoPopup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgIslemTuru.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMiktar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinBirimFiyat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAciklama.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

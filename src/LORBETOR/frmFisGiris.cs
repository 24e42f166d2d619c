/*
 * Provides a DevExpress slip-entry form whose layout and pricing depend on the slip type text held
 * in _fisTuru. Line items live in the dtKalemler DataTable shown through gvKalemler, and they can
 * come from three paths: the barcode dialog, a single product name, or a purchase order. Each path
 * fills product, quantity, depot, unit price, discount and VAT, passes each row's grid handle to
 * HesaplaSatir, and finishes with Hesapla. Transfer types swap the customer picker for source and
 * target depot lookups, and MakeReadOnly locks the whole form for viewing. The constructor sets up
 * UI logic, then the popup, then the item table, in that order.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmFisGiris : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Slip type text, matched exactly in IsTransferFisi and by substring in IsStokCikisiFisi
        /// and the barcode path; after construction, only FisTurunuGuncelle changes it.
        /// </summary>
        private string _fisTuru;
        /// <summary>
        /// Line-item table behind the grid; it may hold rows in Deleted state, so loops skip those,
        /// and each entry point creates it through InitKalemTablosu when it is still null.
        /// </summary>
        private DataTable dtKalemler;

        // --- POPUP DEĞİŞKENLERİ ---
        private NoFocusPopup? _popupForm; // 'NoFocusPopup' artik global sinif
        private GridControl? _popupGrid;
        private GridView? _popupGridView;
        // ------------------------------------

        private bool _isPopupOpen = false;
        /// <summary>
        /// Zero means a new, unsaved slip: FisTurunuGuncelle allows a type change only then, and
        /// the constructor runs Hesapla only when both this and _sahaTeklifId are zero.
        /// </summary>
        private int _fisId;
        private int _sahaTeklifId;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlMaster;
        private DevExpress.XtraEditors.LabelControl lblCari;
        private DevExpress.XtraEditors.LabelControl lblCikisDepo;
        private LookUpEdit sluCikisDepo;
        private DevExpress.XtraEditors.LabelControl lblGirisDepo;
        private LookUpEdit sluGirisDepo;
        private bool _isCheckingStock = false;
        private DevExpress.XtraEditors.LabelControl lblTarih;
        private DevExpress.XtraEditors.LabelControl lblFisNo;
        private DevExpress.XtraEditors.LabelControl lblAciklama;
        private DevExpress.XtraEditors.PanelControl pnlAlt;
        private DevExpress.XtraEditors.PanelControl pnlButonlar;
        private DevExpress.XtraEditors.GroupControl gcFisToplami;
        private DevExpress.XtraEditors.LabelControl lblTopMik;
        private DevExpress.XtraEditors.LabelControl lblAra;
        private DevExpress.XtraEditors.LabelControl lblKdvT;
        private DevExpress.XtraEditors.LabelControl lblIskT;
        private DevExpress.XtraEditors.LabelControl lblGenel;
        private GroupControl gcCariBakiye;
        private LabelControl lblBorcB;
        private TextEdit txtBorcBakiye;
        private LabelControl lblAlacakB;
        private TextEdit txtAlacakBakiye;
        private LabelControl lblKalanB;
        private TextEdit txtKalanBakiye;
        private SimpleButton btnBarkodOkuyucu;
        private SimpleButton btnYeniFis;
        private DevExpress.XtraEditors.SimpleButton btnDetayGetir;
        private DevExpress.XtraEditors.SimpleButton btnFisiSil;
        private DevExpress.XtraEditors.SimpleButton btnFisBitti;
        private DevExpress.XtraEditors.SimpleButton btnKapat;
        private DevExpress.XtraGrid.GridControl gcKalemler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvKalemler;
        private DevExpress.XtraGrid.Columns.GridColumn colUrunAdi;
        private DevExpress.XtraGrid.Columns.GridColumn colMiktar;
        private DevExpress.XtraGrid.Columns.GridColumn colDepo;
        private RepositoryItemLookUpEdit repoDepo;
        private DevExpress.XtraGrid.Columns.GridColumn colBirimFiyat;
        private DevExpress.XtraGrid.Columns.GridColumn colIskontoOrani;
        private DevExpress.XtraGrid.Columns.GridColumn colKdvOrani;
        private DevExpress.XtraGrid.Columns.GridColumn colNetTutar;
        private DevExpress.XtraGrid.Columns.GridColumn colKdvTutari;
        private DevExpress.XtraGrid.Columns.GridColumn colToplamTutar;
        private DevExpress.XtraGrid.Columns.GridColumn colSil;
        private RepositoryItemButtonEdit repositoryItemButtonEditSil;
        private SearchLookUpEdit sluCari;
        private GridView sluCariView;
        private DateEdit deTarih;
        private ButtonEdit txtFisNo;
        private TextEdit txtGenelAciklama;
        private CheckEdit chkStokKontrolu;
        private TextEdit txtAraToplam;
        private TextEdit txtToplamKdv;
        private TextEdit txtGenelToplam;
        private TextEdit txtToplamMiktar;
        private TextEdit txtToplamIskonto;
        /// <summary>
        /// Set by MakeReadOnly; barcode entry returns at once and F8 is ignored while it is true.
        /// </summary>
        private bool _isReadOnly = false;
        private string _eskiFisNo = "";

        /// <summary>
        /// Locks the form for viewing in two passes: it first disables the action buttons, grid
        /// editing and header editors, then hides the action buttons and the delete column.
        /// </summary>
        public void MakeReadOnly()
        {
            if (this.btnBarkodOkuyucu != null)
                this.btnBarkodOkuyucu.Enabled = false;

            if (this.btnFisBitti != null)
                this.btnFisBitti.Enabled = false;

            if (this.btnFisiSil != null)
                this.btnFisiSil.Enabled = false;

            if (this.btnDetayGetir != null)
                this.btnDetayGetir.Enabled = false;

            if (this.gvKalemler != null)
            {
                gvKalemler.OptionsBehavior.Editable = false;
            }

            // Cari Seçim
            if (this.sluCari != null)
            {
                this.sluCari.Properties.ReadOnly = true; // Sadece okunur
            }
            if (this.deTarih != null) this.deTarih.Properties.ReadOnly = true;
            if (this.txtGenelAciklama != null) this.txtGenelAciklama.Properties.ReadOnly = true;
            if (this.chkStokKontrolu != null) this.chkStokKontrolu.Properties.ReadOnly = true;

            // --- FİŞ NO VE BUTONLARI ---
            if (this.txtFisNo != null)
            {
                this.txtFisNo.Properties.ReadOnly = true;

                // Setting ReadOnly on the editor leaves its embedded buttons alone, so each button
                // of the slip-number field is disabled one by one; the date and customer editors
                // get the same loop below.
                foreach (DevExpress.XtraEditors.Controls.EditorButton btn in this.txtFisNo.Properties.Buttons)
                {
                    btn.Enabled = false;
                }
            }

            // Tarih Butonu
            if (this.deTarih != null)
            {
                foreach (DevExpress.XtraEditors.Controls.EditorButton btn in this.deTarih.Properties.Buttons)
                {
                    btn.Enabled = false;
                }
            }

            // Cari Seç Butonu (sluCari)
            if (this.sluCari != null)
            {
                foreach (DevExpress.XtraEditors.Controls.EditorButton btn in this.sluCari.Properties.Buttons)
                {
                    btn.Enabled = false;
                }
            }
            // ---------------------------

            this.Text += " (Sadece Okuma)";
            // Setting the flag here makes BtnBarkodOkuyucu_Click and the F8 shortcut do nothing
            // from now on.
            _isReadOnly = true;

            // Butonları Gizle
            if (this.btnBarkodOkuyucu != null)
                this.btnBarkodOkuyucu.Visible = false;

            this.btnYeniFis.Visible = false;
            this.btnFisBitti.Visible = false;
            this.btnFisiSil.Visible = false;
            this.btnDetayGetir.Visible = false;

            // Grid'deki Sil Sütunu
            this.colSil.Visible = false;
            // The delete column is both hidden and made non-editable, so its button cell cannot be
            // used even if the column is shown again.
            this.colSil.OptionsColumn.AllowEdit = false;
        }
        /// <summary>
        /// Exact, case-sensitive match against the two transfer type names; any other spelling
        /// counts as a non-transfer slip.
        /// </summary>
        public bool IsTransferFisi()
        {
            return this._fisTuru == "Depo Transferi" || this._fisTuru == "Depo Transfer Fişi";
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the first clause means sales but not returns.
        /// "Satış Fatura" gives true, "Satış İade" gives false unless it also contains "Çıkış",
        /// "Alış İade" gives true, and "Alış Fatura" gives false.
        /// </summary>
        public bool IsStokCikisiFisi()
        {
            return this._fisTuru.Contains("Satış") && !this._fisTuru.Contains("İade") ||
                   this._fisTuru.Contains("Alış İade") ||
                   this._fisTuru.Contains("Çıkış") ||
                   this.IsTransferFisi();
        }
        /// <summary>
        /// Changes the type only for a new slip (_fisId 0) whose item table exists, has no rows and
        /// has no customer chosen; in any other case the call is ignored.
        /// </summary>
        public void FisTurunuGuncelle(string yeniTuru)
        {
            // Sadece yeni ve boş bir fiş ise türü değiştir
            if (this._fisId == 0 && this.dtKalemler != null && this.dtKalemler.Rows.Count == 0)
            {
                if (this.sluCari.EditValue == null || string.IsNullOrEmpty(this.sluCari.EditValue.ToString()))
                {
                    this._fisTuru = yeniTuru;
                    this.Text = "Fiş Girişi - " + this._fisTuru;
                    // Transfer arayüzünü yeni tür için güncelle.
                    this.GuncelleTransferModu();
                }
            }
        }
        /// <summary>
        /// Switches the header between customer mode and transfer mode: it flips visibility and
        /// then moves and resizes the shared header fields for that mode.
        /// </summary>
        public void GuncelleTransferModu()
        {
            bool transfer = this.IsTransferFisi();
            // Returns before any visibility change when the depot controls do not exist yet, so it
            // can run early without a null reference.
            if (this.lblCikisDepo == null || this.sluCikisDepo == null)
            {
                return; // Transfer nesneleri henüz oluşturulmadı.
            }
            this.lblCari.Visible = !transfer;
            this.sluCari.Visible = !transfer;
            if (this.gcCariBakiye != null) this.gcCariBakiye.Visible = !transfer;
            this.lblCikisDepo.Visible = transfer;
            this.sluCikisDepo.Visible = transfer;
            this.lblGirisDepo.Visible = transfer;
            this.sluGirisDepo.Visible = transfer;
            // In transfer mode the per-row depot column is hidden, and new rows take the source
            // depot from sluCikisDepo.
            if (this.colDepo != null) this.colDepo.Visible = !transfer;
            // Transfer layout puts both depot lookups on the first row and shifts the slip number
            // to x=550. The normal layout keeps the customer picker at x=100 with width 260, and
            // the slip number at x=430.
            if (transfer)
            {
                // Transfer Düzeni
                this.lblCikisDepo.Location = new System.Drawing.Point(20, 15);
                this.sluCikisDepo.Location = new System.Drawing.Point(90, 12);
                this.sluCikisDepo.Size = new System.Drawing.Size(180, 20);

                this.lblGirisDepo.Location = new System.Drawing.Point(285, 15);
                this.sluGirisDepo.Location = new System.Drawing.Point(355, 12);
                this.sluGirisDepo.Size = new System.Drawing.Size(180, 20);

                this.lblFisNo.Location = new System.Drawing.Point(550, 15);
                this.txtFisNo.Location = new System.Drawing.Point(600, 12);
                this.txtFisNo.Size = new System.Drawing.Size(150, 20);

                this.lblTarih.Location = new System.Drawing.Point(20, 45);
                this.deTarih.Location = new System.Drawing.Point(90, 42);
                this.deTarih.Size = new System.Drawing.Size(130, 20);

                this.lblAciklama.Location = new System.Drawing.Point(285, 45);
                this.txtGenelAciklama.Location = new System.Drawing.Point(355, 42);
                this.txtGenelAciklama.Size = new System.Drawing.Size(350, 20);
                if (this.chkStokKontrolu != null) this.chkStokKontrolu.Location = new System.Drawing.Point(715, 42);

                // Transfere geçince depoları çek
                this.DepolariYukle();
            }
            else
            {
                // Normal Düzen
                this.lblCari.Location = new System.Drawing.Point(20, 15);
                this.sluCari.Location = new System.Drawing.Point(100, 12);
                this.sluCari.Size = new System.Drawing.Size(260, 20);

                this.lblFisNo.Location = new System.Drawing.Point(380, 15);
                this.txtFisNo.Location = new System.Drawing.Point(430, 12);
                this.txtFisNo.Size = new System.Drawing.Size(160, 20);

                this.lblTarih.Location = new System.Drawing.Point(20, 45);
                this.deTarih.Location = new System.Drawing.Point(100, 42);
                this.deTarih.Size = new System.Drawing.Size(130, 20);

                this.lblAciklama.Location = new System.Drawing.Point(380, 45);
                this.txtGenelAciklama.Location = new System.Drawing.Point(430, 42);
                this.txtGenelAciklama.Size = new System.Drawing.Size(275, 20);
                if (this.chkStokKontrolu != null) this.chkStokKontrolu.Location = new System.Drawing.Point(715, 42);
            }
        }

        /// <summary>
        /// Loads the depot list once and binds it to both depot lookups, with code and name
        /// columns.
        /// </summary>
        private void DepolariYukle()
        {
            try
            {
                // True -> Transfer veya Depo Yönetimi ekranı için çağrılır
                DataTable dt = StokDepoServisi.DepoListesiGetir(true);

                if (this.sluCikisDepo != null)
                {
                    // The lookup shows DepoAdi but stores DepoID, so EditValue is the integer
                    // depot id that the item rows use.
                    this.sluCikisDepo.Properties.DataSource = dt;
                    this.sluCikisDepo.Properties.DisplayMember = "DepoAdi";
                    this.sluCikisDepo.Properties.ValueMember = "DepoID";
                    this.sluCikisDepo.Properties.NullText = "Çıkış Deposu Seçiniz";

                    this.sluCikisDepo.Properties.Columns.Clear();
                    this.sluCikisDepo.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DepoKodu", "Kod", 65));
                    this.sluCikisDepo.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DepoAdi", "Depo Adı", 185));
                    this.sluCikisDepo.Properties.PopupFormMinSize = new System.Drawing.Size(260, 150);
                    this.sluCikisDepo.Properties.PopupWidth = 260;
                    this.sluCikisDepo.Properties.ShowFooter = false;

                    // Fills the source depot with the service default only when it is empty or not
                    // positive, so a depot the user already picked survives a reload.
                    if (this.sluCikisDepo.EditValue == null || Convert.ToInt32(this.sluCikisDepo.EditValue) <= 0)
                    {
                        this.sluCikisDepo.EditValue = StokDepoServisi.VarsayilanDepoIdGetir();
                    }
                }

                if (this.sluGirisDepo != null)
                {
                    // Each lookup gets its own DataTable copy instead of sharing one instance with
                    // the source lookup.
                    this.sluGirisDepo.Properties.DataSource = dt.Copy();
                    this.sluGirisDepo.Properties.DisplayMember = "DepoAdi";
                    this.sluGirisDepo.Properties.ValueMember = "DepoID";
                    this.sluGirisDepo.Properties.NullText = "Giriş Deposu Seçiniz";

                    this.sluGirisDepo.Properties.Columns.Clear();
                    this.sluGirisDepo.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DepoKodu", "Kod", 65));
                    this.sluGirisDepo.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DepoAdi", "Depo Adı", 185));
                    this.sluGirisDepo.Properties.PopupFormMinSize = new System.Drawing.Size(260, 150);
                    this.sluGirisDepo.Properties.PopupWidth = 260;
                    this.sluGirisDepo.Properties.ShowFooter = false;

                    // The target depot defaults to the second depot in the list, so it differs
                    // from the first. For depots with ids 1, 2 and 3 in that order, it gets 2;
                    // with a single depot it falls back to that one.
                    if (this.sluGirisDepo.EditValue == null || Convert.ToInt32(this.sluGirisDepo.EditValue) <= 0)
                    {
                        if (dt.Rows.Count > 1) this.sluGirisDepo.EditValue = Convert.ToInt32(dt.Rows[1]["DepoID"]);
                        else if (dt.Rows.Count > 0) this.sluGirisDepo.EditValue = Convert.ToInt32(dt.Rows[0]["DepoID"]);
                    }
                }
            }
            catch { }
        }
        // BARKOD OKUYUCU BUTON TIKLAMA
        private void BtnBarkodOkuyucu_Click(object sender, EventArgs e)
        {
            if (_isReadOnly) return;
            // Any type containing "Alış" prices scanned items at purchase price rather than sale
            // price.
            bool alisFisi = this._fisTuru != null && this._fisTuru.Contains("Alış");
            using (frmBarkodOkuyucuGiris frm = new frmBarkodOkuyucuGiris(false, true, alisFisi))
            {
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                // A cancelled dialog or an empty scan list leaves the grid untouched.
                if (frm.OkutulanUrunler.Count == 0) return;

                if (this.dtKalemler == null) InitKalemTablosu();

                // Commits any cell edit in progress into dtKalemler before the rows are scanned
                // and pruned; without this, a half-typed value would be missed or overwritten.
                this.gvKalemler.CloseEditor();
                this.gvKalemler.UpdateCurrentRow();

                // Sadece adı dolu satırları koru
                for (int k = this.dtKalemler.Rows.Count - 1; k >= 0; k--)
                {
                    DataRow row = this.dtKalemler.Rows[k];
                    if (row.RowState != DataRowState.Deleted)
                    {
                        if (string.IsNullOrWhiteSpace(row["UrunAdi"]?.ToString()))
                            this.dtKalemler.Rows.RemoveAt(k);
                    }
                }

                // A transfer slip with a positive source depot puts scanned items there; every
                // other case uses the service's default depot.
                int depoId = (this.sluCikisDepo != null && IsTransferFisi() && this.sluCikisDepo.EditValue != null && Convert.ToInt32(this.sluCikisDepo.EditValue) > 0)
                    ? Convert.ToInt32(this.sluCikisDepo.EditValue)
                    : StokDepoServisi.VarsayilanDepoIdGetir();

                // Stays at -1 unless a row is added or changed, so focus moves only when something
                // happened.
                int lastAffectedRowHandle = -1;

                foreach (var urun in frm.OkutulanUrunler)
                {
                    string urunAdi = (urun.StokAdi ?? "").Trim();
                    // A print count of zero or less counts as one unit.
                    decimal adet = urun.BasimAdedi > 0 ? urun.BasimAdedi : 1m;

                    if (!string.IsNullOrWhiteSpace(urunAdi))
                    {
                        // Birim fiyat belirleme mantığı
                        decimal urunFiyati = alisFisi
                            ? (urun.AlisFiyati > 0 ? urun.AlisFiyati : urun.SatisFiyati)
                            : urun.SatisFiyati;

                        // Satır KDV oranı (etikette varsa al, yoksa varsayılan 20)
                        // Transfer fişinde KDV 0
                        int satirKdv = IsTransferFisi() ? 0 : (urun.KdvOrani > 0 ? (int)Math.Round(urun.KdvOrani) : 20);

                        // Etikette fiyat yoksa son hareketten fiyat ve KDV tamamla.
                        if (urunFiyati <= 0m && StokDepoServisi
                            .SonHareketFiyatiVeKdvGetir(urunAdi, urun.StokID, alisFisi, out decimal sonFiyat, out int barkodKdv))
                        {
                            if (sonFiyat > 0m)
                                urunFiyati = sonFiyat;
                            if (!IsTransferFisi() && urun.KdvOrani <= 0 && barkodKdv > 0)
                                satirKdv = barkodKdv;
                        }

                        // Aynı ürün + aynı depoda satır varsa miktar artır, yoksa yeni satır ekle
                        DataRow hedef = null;
                        for (int i = 0; i < this.dtKalemler.Rows.Count; i++)
                        {
                            DataRow row = this.dtKalemler.Rows[i];
                            if (row.RowState == DataRowState.Deleted) continue;

                            string satirUrunAdi = (row["UrunAdi"]?.ToString() ?? "").Trim();
                            int satirDepoId = ToIntSafe(row["DepoID"], depoId);
                            // Merging uses the trimmed name without regard to case, plus the depot
                            // id, so the same product in another depot gets its own row.
                            if (string.Equals(satirUrunAdi, urunAdi, StringComparison.OrdinalIgnoreCase) && satirDepoId == depoId)
                            {
                                hedef = row;
                                break;
                            }
                        }

                        // A matching row adds to its quantity: 2 plus a scan of 3 gives 5. Its
                        // price is filled only if it was still zero, and its VAT is left as it
                        // was.
                        if (hedef != null)
                        {
                            decimal mevcutMiktar = ToDecimalSafe(hedef["Miktar"], 0m);
                            hedef["Miktar"] = mevcutMiktar + adet;
                            if (ToDecimalSafe(hedef["BirimFiyat"], 0m) <= 0m && urunFiyati > 0m)
                                hedef["BirimFiyat"] = urunFiyati;

                            // GetRowHandle turns the data-table index into the grid's row handle,
                            // which can differ from the index when the grid is sorted or filtered.
                            int hedefIndex = this.dtKalemler.Rows.IndexOf(hedef);
                            lastAffectedRowHandle = gvKalemler.GetRowHandle(hedefIndex);
                            this.HesaplaSatir(lastAffectedRowHandle);
                        }
                        else
                        {
                            DataRow row = this.dtKalemler.NewRow();
                            row["UrunAdi"] = urunAdi;
                            row["Miktar"] = adet;
                            row["DepoID"] = depoId;
                            row["BirimFiyat"] = urunFiyati;
                            row["IskontoOrani"] = 0m;
                            row["KdvOrani"] = satirKdv;
                            row["Sil"] = "✕";
                            this.dtKalemler.Rows.Add(row);

                            // The row just added is the last one in the table, so its index is
                            // Rows.Count - 1.
                            lastAffectedRowHandle = this.gvKalemler.GetRowHandle(this.dtKalemler.Rows.Count - 1);
                            this.HesaplaSatir(lastAffectedRowHandle);
                        }
                    }
                }

                if (lastAffectedRowHandle >= 0)
                    this.gvKalemler.FocusedRowHandle = lastAffectedRowHandle;

                // Recomputes the slip totals once, after all scanned rows have been handled.
                this.Hesapla();
            }
        }

        /// <summary>
        /// Ürün adını listeye satır olarak ekler, son fiyat ve KDV ile tutarları hesaplar.
        /// </summary>
        public void UrunEkle(string urunAdi, decimal miktar = 1m)
        {
            // Blank names are ignored. Unlike the barcode path, this method always adds a new row
            // and never merges into an existing one.
            if (string.IsNullOrWhiteSpace(urunAdi)) return;
            if (this.dtKalemler == null) InitKalemTablosu();

            DataRow row = this.dtKalemler.NewRow();
            row["UrunAdi"] = urunAdi.Trim();
            row["Miktar"] = miktar > 0 ? miktar : 1m;
            // Uses the same depot rule as barcode entry: the source depot on a valid transfer,
            // otherwise the default depot.
            int varsayilanDepoId = (this.sluCikisDepo != null && IsTransferFisi() && this.sluCikisDepo.EditValue != null && Convert.ToInt32(this.sluCikisDepo.EditValue) > 0) ? Convert.ToInt32(this.sluCikisDepo.EditValue) : StokDepoServisi.VarsayilanDepoIdGetir();
            row["DepoID"] = varsayilanDepoId;
            // The price starts at zero so that SonFiyatiVeKdvGetirSatir, called below, can fill it
            // from the last movement before HesaplaSatir runs.
            row["BirimFiyat"] = 0m;
            row["IskontoOrani"] = 0m;
            // Transfer fişi değilse otomatik 20 ver, transferse 0 ver.
            row["KdvOrani"] = IsTransferFisi() ? 0 : 20;
            row["Sil"] = "✕";
            this.dtKalemler.Rows.Add(row);

            int newRowHandle = this.gvKalemler.GetRowHandle(this.dtKalemler.Rows.Count - 1);
            this.SonFiyatiVeKdvGetirSatir(newRowHandle, urunAdi.Trim());
            this.HesaplaSatir(newRowHandle);
        }

        /// <summary>
        /// Satın alma siparişinden fatura doldurma için ürünleri (ve isteğe bağlı cari, açıklama) yükler.
        /// </summary>
        public void TedarikSiparisYukle(int? cariId, string? aciklama, List<(string urunAdi, decimal miktar, decimal birimFiyat, int depoId)>? kalemler)
        {
            if (this.dtKalemler == null) InitKalemTablosu();
            // Replaces the whole item list; existing rows are cleared before the order lines are
            // added.
            this.dtKalemler.Rows.Clear();

            // The customer and description are set only when a positive id or a non-blank text is
            // given; otherwise the current values stay.
            if (cariId.HasValue && cariId.Value > 0 && this.sluCari != null)
                this.sluCari.EditValue = cariId.Value;
            if (!string.IsNullOrWhiteSpace(aciklama) && this.txtGenelAciklama != null)
                this.txtGenelAciklama.Text = aciklama;

            int varsayilanDepoId = StokDepoServisi.VarsayilanDepoIdGetir();
            if (kalemler != null)
            {
                foreach (var k in kalemler)
                {
                    if (string.IsNullOrWhiteSpace(k.urunAdi)) continue;
                    DataRow row = this.dtKalemler.NewRow();
                    row["UrunAdi"] = k.urunAdi.Trim();
                    row["Miktar"] = k.miktar > 0 ? k.miktar : 1m;
                    // Lines without a positive depot go to the default depot, and negative prices
                    // become zero. VAT is fixed at 20 for every line.
                    row["DepoID"] = k.depoId > 0 ? k.depoId : varsayilanDepoId;
                    row["BirimFiyat"] = k.birimFiyat >= 0 ? k.birimFiyat : 0m;
                    row["IskontoOrani"] = 0m;
                    row["KdvOrani"] = 20;
                    row["Sil"] = "✕";
                    this.dtKalemler.Rows.Add(row);

                    int handle = this.gvKalemler.GetRowHandle(this.dtKalemler.Rows.Count - 1);
                    // Only lines priced at zero or less look up the last movement: a line at 0 is
                    // looked up, while one at 12.5 keeps its order price.
                    if (k.birimFiyat <= 0m)
                        this.SonFiyatiVeKdvGetirSatir(handle, k.urunAdi.Trim());
                    this.HesaplaSatir(handle);
                }
            }

            this.Hesapla();
        }
        public frmFisGiris(string fisTuru = "Satış Fatura", int fisId = 0, int sahaTeklifId = 0)
        {
            InitializeComponent();
            if (this.chkStokKontrolu != null)
            {
                // The stored stock-check setting is applied before the handler is attached, so the
                // initial load does not write it straight back.
                this.chkStokKontrolu.Checked = GetStokKontroluAyari();
                this.chkStokKontrolu.CheckedChanged += (s, e) => SetStokKontroluAyari(this.chkStokKontrolu.Checked);
            }
            this.StartPosition = FormStartPosition.CenterScreen;
            _fisTuru = fisTuru;
            _fisId = fisId;
            _sahaTeklifId = sahaTeklifId;

            this.Text = "Fiş Girişi - " + _fisTuru;

            // Klavye Olayları (F2 vs.)
            this.KeyPreview = true;
            this.KeyDown += FrmFisGiris_KeyDown;
            this.Load += FrmFisGiris_Load;
            this.FormClosing += FrmFisGiris_FormClosing;

            // InitUI_Logic and InitPopup run before InitKalemTablosu, and all three run after
            // InitializeComponent has created the controls they use.
            InitUI_Logic(); // Veri tabanı bağlantıları
            InitPopup();    // Popup AutoComplete Tablo
            InitKalemTablosu();

            // Only a brand-new slip with no offer id computes totals here.
            if (_fisId == 0 && _sahaTeklifId == 0)
            {
                Hesapla();
            }
        }

        //  Tuş Yakalama 
        private void FrmFisGiris_KeyDown(object? sender, KeyEventArgs e)
        {
            // F2 clicks the finish button and F8 opens barcode entry unless the form is read-only.
            // Escape first hides a visible popup, and only when none is showing does it close the
            // form.
            if (e.KeyCode == Keys.F2)
            {
                e.Handled = true;
                btnFisBitti.PerformClick();
            }
            else if (e.KeyCode == Keys.F8 && !_isReadOnly)
            {
                e.Handled = true;
                BtnBarkodOkuyucu_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (this._popupForm != null && this._popupForm.Visible)
                {
                    this._popupForm.Hide();
                    e.Handled = true;
                }
                else
                {
                    this.Close();
                }
            }
        }
    }
}

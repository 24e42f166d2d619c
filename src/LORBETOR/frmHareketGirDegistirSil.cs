/*
 * Adds, edits or deletes one CariHareketler row for a customer, supplier or cash account, with
 * optional stock, POS and receipt side effects. The constructor sets up the editors and events.
 * FrmLoad re-reads the account type, applies permissions and transaction types, builds the
 * description suggestion popup and, when editing, fills the fields from the stored row. Hesapla
 * recomputes the totals, and the save reads them back from the editors. BtnKaydet_Click finishes
 * its checks before writing, then syncs cash, stock, reminders and hidden descriptions on one
 * connection, while BtnSil_Click deletes inside a transaction.
 */
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    /// <summary>
    /// The dialog keeps its state in a few fields set by the constructor and in the editors
    /// themselves. Save and delete both close it with DialogResult.OK, so a caller tells them apart
    /// through IslemSilindi and reads the new or edited row's key from KaydedilenHareketID. Closing
    /// through Cancel or Escape leaves both properties at their initial values.
    /// </summary>
    public class frmHareketGirDegistirSil : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Tries the typed edit values first and falls back to parsing the text with the tr-TR
        /// culture. A blank or unparseable value yields 0.
        /// </summary>
        private decimal ParseVal(object editValue, string text)
        {
            // Typed edit values come first because the constructor, MuvcutHareketiGetir and
            // SonFiyatiGetir store boxed numbers rather than text, so in those cases no
            // culture-dependent parsing happens.
            if (editValue is decimal d) return d;
            // The explicit cast from double throws an OverflowException for NaN, infinity or a
            // value beyond the decimal range, and that exception reaches the caller.
            if (editValue is double db) return (decimal)db;
            if (editValue is int i) return (decimal)i;
            // tr-TR uses a comma as the decimal separator and a dot for grouping, so "1.234,5"
            // parses as 1234.5.
            if (!string.IsNullOrWhiteSpace(text) && decimal.TryParse(text, System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("tr-TR"), out decimal res)) return res;
            // Every caller treats 0 as "nothing entered". Hesapla then shows zero totals, and
            // BtnKaydet_Click rejects a zero total in collection mode or when the description is
            // also empty.
            return 0m;
        }

        /// <summary>
        /// Key of the Cariler row this dialog works on. It is used by the type refresh, the limit
        /// check, the POS name lookup, the insert and the follow-up services.
        /// </summary>
        private int _cariId;
        /// <summary>
        /// A value of 0 or less means a new entry, and a positive value names the CariHareketler
        /// row being edited. Nearly every branch between new and edit behaviour, including the
        /// delete button, the price refresh and the POS prompt, tests this field.
        /// </summary>
        private int _hareketId;
        /// <summary>
        /// Set by the caller for a collection or payment entry. It locks quantity, VAT and depot,
        /// suppresses price lookups and forces a positive total on save.
        /// </summary>
        private bool _isTahsilat;
        /// <summary>
        /// Starts as the caller's value and is replaced in FrmLoad by the trimmed CariTipi from the
        /// database when that read succeeds. Some checks compare it exactly with "Müşteri",
        /// "Tedarikçi" or "Kasa", and others compare it case-insensitively, so its spelling affects
        /// which branch runs.
        /// </summary>
        private string _cariTipi;
        /// <summary>
        /// Any cari type starting with "T" counts as a supplier, whatever its case.
        /// </summary>
        private bool IsTedarikci() => !string.IsNullOrEmpty(_cariTipi) && _cariTipi.StartsWith("T", StringComparison.OrdinalIgnoreCase);

        // Yeni Eklenen: Silme Kontrolü için
        public bool IslemSilindi { get; private set; } = false;
        /// <summary>
        /// Stays -1 until a save reaches the database. A new row sets it from the ID returned by
        /// the insert, and an edit sets it to _hareketId.
        /// </summary>
        public int KaydedilenHareketID { get; private set; } = -1;

        /// <summary>
        /// Passed unchanged to the reminder settlement after a new collection is saved. The default
        /// 0 is passed along as well.
        /// </summary>
        private int _hatirlatmaId;
        /// <summary>
        /// The popup fields are created in AutoCompleteYukle, which FrmLoad calls, so they are null
        /// before the form loads. Frm_KeyDown checks _popupForm for null because it is attached in
        /// the constructor, while the popup handlers are attached together with the popup and use
        /// it directly.
        /// </summary>
        private NoFocusPopup _popupForm;
        private DevExpress.XtraGrid.GridControl _popupGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _popupGridView;

        /// <summary>
        /// InitializeComponent must run first, because every statement below configures or
        /// subscribes to designer-created controls.
        /// </summary>
        public frmHareketGirDegistirSil(int cariId, string cariTipi, int hareketId = 0, bool isTahsilat = false, int hatirlatmaId = 0)
        {
            InitializeComponent();
            // The stored setting is applied before the CheckedChanged handler is attached, so
            // loading it does not immediately write it back to the registry.
            chkOtomatikDekont.Checked = GetOtomatikDekontAyari();
            chkOtomatikDekont.CheckedChanged += (s, e) => SetOtomatikDekontAyari(chkOtomatikDekont.Checked);

            chkMiktarKontrolu.Checked = GetMiktarKontroluAyari();
            chkMiktarKontrolu.CheckedChanged += (s, e) => SetMiktarKontroluAyari(chkMiktarKontrolu.Checked);

            // Mask editörlerini tasarım aşamasında set edemediğimiz için runtime'da zorunlu yapıyoruz
            txtAdet.EditValue = 1m;
            txtFiyat.EditValue = 0m;
            txtNetTutar.EditValue = 0m;
            txtKdvTutari.EditValue = 0m;
            txtTutar.EditValue = 0m;

            // The four money editors get the same numeric mask at runtime. The loop's null check
            // skips any editor the designer did not create.
            TextEdit[] moneyEdits = new TextEdit[] { txtFiyat, txtNetTutar, txtKdvTutari, txtTutar };
            foreach (var me in moneyEdits)
            {
                if (me != null)
                {
                    // Max 12 digits integer, up to 5 decimals
                    me.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    // The edit mask allows up to twelve integer digits and five decimals. The
                    // display format shows at least two and at most five decimals, so 1234.5
                    // appears as 1,234.50, with separators that follow the current culture.
                    me.Properties.Mask.EditMask = "###,###,###,##0.#####";
                    me.Properties.Mask.UseMaskAsDisplayFormat = false;
                    me.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    me.Properties.DisplayFormat.FormatString = "#,##0.00###";
                }
            }

            // The quantity editor gets the same mask as the money fields, so fractional quantities
            // such as 2.5 can be entered.
            if (txtAdet != null)
            {
                txtAdet.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                txtAdet.Properties.Mask.EditMask = "###,###,###,##0.#####";
                txtAdet.Properties.Mask.UseMaskAsDisplayFormat = false;
                txtAdet.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                txtAdet.Properties.DisplayFormat.FormatString = "#,##0.00###";
            }

            // Set larger global font for all controls
            this.Appearance.Options.UseFont = true;
            // The form font is set here, and the loop below sets editor, label and button fonts
            // one by one, since each of those controls sets UseFont on its own appearance.
            this.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);

            // The loop visits this.Controls only, without recursion. InitializeComponent adds
            // every control directly to the form, so the loop reaches all of them.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DevExpress.XtraEditors.BaseEdit be)
                {
                    be.Properties.Appearance.Options.UseFont = true;
                    be.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
                }
                else if (ctrl is DevExpress.XtraEditors.LabelControl lbl)
                {
                    // lblTutar keeps its designer font.
                    if (lbl.Name != "lblTutar")
                    {
                        lbl.Appearance.Options.UseFont = true;
                        lbl.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
                    }
                }
                else if (ctrl is DevExpress.XtraEditors.SimpleButton sb)
                {
                    sb.Appearance.Options.UseFont = true;
                    sb.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
                }
            }

            // The constructor arguments are stored after the UI setup. Nothing above reads them,
            // and the Shown and Load handlers that do read them run later.
            _cariId = cariId;
            _cariTipi = cariTipi;
            _hareketId = hareketId;
            _isTahsilat = isTahsilat;
            _hatirlatmaId = hatirlatmaId;

            // Only FrmLoad is attached to Load. frmHareketGirDegistirSil_Load runs from inside
            // FrmLoad, after the account type has been refreshed.
            this.Load += FrmLoad;

            // Event Wire-ups (Hesaplama)
            this.txtAdet.EditValueChanged += Hesapla;
            this.txtFiyat.EditValueChanged += Hesapla;
            this.cmbKdv.EditValueChanged += Hesapla;
            this.cmbKdv.TextChanged += Hesapla;

            // Buttonlar
            this.btnIptal.Click += (s, e) => this.Close();
            this.btnKaydet.Click += BtnKaydet_Click;
            this.btnSil.Click += BtnSil_Click;

            // KeyPreview lets the form's KeyDown see Escape first, whichever editor has focus.
            this.KeyPreview = true;
            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                    this.Close();
            };

            // These editors share one Enter handler that moves focus through date, time,
            // transaction type, description, quantity, price and VAT. Enter on VAT then triggers
            // the save.
            this.dtpTarih.KeyDown += Frm_KeyDown;
            this.dtpSaat.KeyDown += Frm_KeyDown;
            this.cmbIslemTipi.KeyDown += Frm_KeyDown;
            this.txtAciklama.KeyDown += Frm_KeyDown;
            this.txtAdet.KeyDown += Frm_KeyDown;
            this.txtFiyat.KeyDown += Frm_KeyDown;
            this.cmbKdv.KeyDown += Frm_KeyDown;

            // Depo seçimi açılınca Enter/Ok tuşlarıyla gezinmeyi "Açıklama"ya yönlendir.
            if (sluDepo != null)
            {
                sluDepo.KeyDown += Frm_KeyDown;
            }

            // Focus logic inside Shown
            this.Shown += (s, e) =>
            {
                // Payment-style entries start on the amount field. All others start on the
                // description field.
                if (_isTahsilat || txtAciklama.Text.Contains("TAHSİLAT") || txtAciklama.Text.Contains("ÖDEME"))
                {
                    txtFiyat.Focus();
                    txtFiyat.SelectAll();
                }
                else
                {
                    txtAciklama.Focus();
                    txtAciklama.SelectAll();
                }
            };
        }

        /// <summary>
        /// Binds the depot lookup to the table from StokDepoServisi. DisplayMember shows the depot
        /// name, and ValueMember makes EditValue hold the DepoID integer that BtnKaydet_Click
        /// converts. The method returns early when the lookup was not created.
        /// </summary>
        private void DepolariYukle()
        {
            if (sluDepo == null)
            {
                return;
            }

            try
            {
                DataTable dtDepolar = StokDepoServisi.DepoListesiGetir(true);
                sluDepo.Properties.DataSource = dtDepolar;
                sluDepo.Properties.DisplayMember = "DepoAdi";
                sluDepo.Properties.ValueMember = "DepoID";
                sluDepo.Properties.NullText = "Depo Seçiniz...";
                sluDepo.Properties.ShowHeader = true;
                sluDepo.Properties.ShowFooter = false;
                sluDepo.Properties.PopupWidth = 260;
                // Columns are cleared before the code and name columns are added, so a second call
                // does not duplicate them.
                sluDepo.Properties.Columns.Clear();
                sluDepo.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DepoKodu", "Kod", 70));
                sluDepo.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DepoAdi", "Depo Adı", 180));

                int fallbackDepoId = StokDepoServisi.VarsayilanDepoIdGetir();
                // The default depot is preselected only when a positive ID is returned. Any load
                // error leaves the picker empty.
                if (fallbackDepoId > 0)
                {
                    sluDepo.EditValue = fallbackDepoId;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs from FrmLoad with null arguments. The permission key depends on whether the row is
        /// new or edited and on whether the account is a cash account, and the delete permission is
        /// checked separately. Here "Kasa" is matched case-insensitively, while the
        /// transaction-type lists below match the exact spelling.
        /// </summary>
        private void frmHareketGirDegistirSil_Load(object sender, EventArgs e)
        {
            bool cariKasaMi = string.Equals(_cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase);
            bool gerekliYetki = _hareketId > 0
                ? KullaniciSession.YetkiVarMi(cariKasaMi ? "ofis.kasaDuzenle" : "ofis.cariDuzenle")
                : KullaniciSession.YetkiVarMi(cariKasaMi ? "ofis.kasaEkle" : "ofis.cariHareket");
            bool silYetkisi = KullaniciSession.YetkiVarMi(cariKasaMi ? "ofis.kasaSil" : "ofis.cariSil");

            // Disabling the button is only the first gate, because BtnKaydet_Click checks the same
            // permission keys again through YetkiSistemi before saving.
            if (btnKaydet != null) btnKaydet.Enabled = gerekliYetki;
            // Delete is enabled only for existing entries and only with permission.
            if (btnSil != null) btnSil.Enabled = silYetkisi && _hareketId > 0;

            // The date defaults to today and the time to the current moment. MuvcutHareketiGetir
            // overwrites both when an existing row is edited.
            dtpTarih.EditValue = DateTime.Now.Date;
            dtpSaat.EditValue = DateTime.Now;
            
            DepolariYukle();

            // Each known account type gets its own two items and a default: customers start on
            // Borç, suppliers on Alacak, and cash accounts on Gelir. Any other spelling keeps the
            // designer's Borç/Alacak items with no value selected, even when IsTedarikci would
            // treat the account as a supplier.
            if (_cariTipi == "Müşteri")
            {
                cmbIslemTipi.Properties.Items.Clear();
                cmbIslemTipi.Properties.Items.Add("Alacak");
                cmbIslemTipi.Properties.Items.Add("Borç");
                cmbIslemTipi.EditValue = "Borç";
            }
            else if (_cariTipi == "Tedarikçi")
            {
                cmbIslemTipi.Properties.Items.Clear();
                cmbIslemTipi.Properties.Items.Add("Borç");
                cmbIslemTipi.Properties.Items.Add("Alacak");
                cmbIslemTipi.EditValue = "Alacak";
            }
            else if (_cariTipi == "Kasa")
            {
                cmbIslemTipi.Properties.Items.Clear();
                cmbIslemTipi.Properties.Items.Add("Gelir");
                cmbIslemTipi.Properties.Items.Add("Gider");
                cmbIslemTipi.EditValue = "Gelir";
                // The depot picker is disabled for cash accounts. BtnKaydet_Click also turns stock
                // integration off for them, so no depot is stored.
                if (sluDepo != null) sluDepo.Enabled = false;
            }
        }

        /// <summary>
        /// Handles Enter only. Setting Handled and SuppressKeyPress keeps the key from reaching the
        /// editor, so focus moves forward without the editor also acting on Enter.
        /// </summary>
        private void Frm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (sender == dtpTarih)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    dtpSaat.Focus();
                }
                else if (sender == dtpSaat)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    // In collection mode FrmLoad disables the type combo, so Enter on the time
                    // field skips straight to the description.
                    if (cmbIslemTipi.Enabled)
                        cmbIslemTipi.Focus();
                    else
                        txtAciklama.Focus();
                }
                else if (sender == cmbIslemTipi)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    txtAciklama.Focus();
                }
                else if (sender == sluDepo)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    txtAciklama.Focus();
                }
                else if (sender == txtAciklama)
                {
                    // While the suggestion popup is open, Enter belongs to TxtAciklama_KeyDown,
                    // which picks the row.
                    if (_popupForm != null && _popupForm.Visible) return;
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    // A read-only quantity means collection or payment mode, so focus skips to the
                    // amount, which the price label then calls "Tutar TL".
                    if (txtAdet.ReadOnly) txtFiyat.Focus();
                    else txtAdet.Focus();
                }
                else if (sender == txtAdet)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    txtFiyat.Focus();
                }
                else if (sender == txtFiyat)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    cmbKdv.Focus();
                }
                else if (sender == cmbKdv)
                {
                    // Focus moves to the save button before PerformClick, so the VAT editor loses
                    // focus before the save reads its text.
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    btnKaydet.Focus();
                    btnKaydet.PerformClick();
                }
            }
        }

        /// <summary>
        /// Sets the form up in a fixed order: refresh the account type, apply permissions and
        /// transaction types, build the suggestion popup, then load the stored row for an edit or
        /// set the collection or payment defaults for a new entry. A failed type read is swallowed
        /// and keeps the constructor's value.
        /// </summary>
        private void FrmLoad(object sender, EventArgs e)
        {
            // Aktif cari tipini en güvenilir kaynakten (Cariler tablosu) yeniden oku
            using (var c = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                try
                {
                    c.Open();
                    var cmd = new SqlCommand("SELECT CariTipi FROM Cariler WHERE CariID = @cid", c);
                    cmd.Parameters.AddWithValue("@cid", _cariId);
                    var obj = cmd.ExecuteScalar();
                    // Trimming keeps exact comparisons such as _cariTipi == "Kasa" working when
                    // the stored value carries surrounding spaces.
                    if (obj != null && obj != DBNull.Value)
                    {
                        _cariTipi = obj.ToString().Trim();
                    }
                }
                catch { }
            }

            // The load logic is called only after the type has been refreshed, so the
            // transaction-type items match the stored type.
            frmHareketGirDegistirSil_Load(null, null);
            // The popup and its handlers must exist before MuvcutHareketiGetir fills the
            // description. That fill does not open the popup, because TxtAciklama_TextChanged
            // ignores text changes while the box lacks focus.
            AutoCompleteYukle();

            // In edit mode the delete button is made visible here, but
            // frmHareketGirDegistirSil_Load has already enabled it only when the user has delete
            // permission.
            if (_hareketId > 0)
            {
                btnSil.Visible = true;
                this.Text = "Hareketi Düzenle veya Sil";
                MuvcutHareketiGetir();

                // Editing an existing collection or payment locks quantity, VAT and depot just as
                // a new one does, but the transaction type stays editable for cash accounts.
                if (txtAciklama.Text.ToUpper().Contains("TAHSİLAT") || txtAciklama.Text.ToUpper().Contains("ÖDEME"))
                {
                    // Prevent changes in isTahsilat mode if needed, but flexible is better
                    if (_cariTipi != "Kasa") cmbIslemTipi.Enabled = false;
                    txtAdet.ReadOnly = true;
                    txtAdet.Properties.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
                    lblFiyat.Text = "Tutar TL";
                    cmbKdv.EditValue = "0";
                    cmbKdv.ReadOnly = true;
                    if (sluDepo != null) sluDepo.Enabled = false;
                }
            }
            else if (_isTahsilat)
            {
                if (IsTedarikci())
                {
                    this.Text = "Ödeme Çıkışı (Tedarikçiye Ödeme)";
                    cmbIslemTipi.EditValue = "Borç";
                    txtAciklama.Text = "ÖDEME";
                }
                else
                {
                    this.Text = "Tahsilat Girişi (Müşteriden Tahsilat)";
                    cmbIslemTipi.EditValue = "Alacak";
                    txtAciklama.Text = "TAHSİLAT";
                }

                cmbIslemTipi.Enabled = false;
                // An int 1 is stored here, and ParseVal accepts it through its int branch.
                txtAdet.EditValue = 1;
                txtAdet.ReadOnly = true;
                txtAdet.Properties.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
                lblFiyat.Text = "Tutar TL";

                // VAT is fixed at 0 and read-only, so the total equals the amount typed into the
                // price field.
                cmbKdv.EditValue = "0";
                cmbKdv.ReadOnly = true;
                if (sluDepo != null) sluDepo.Enabled = false;

                // Force start with empty fiyat for tahsilat/odeme
                txtFiyat.EditValue = 0m;
                txtTutar.EditValue = 0m;

                // Focus is deferred until the form has finished loading; otherwise a focus change
                // during load could be lost.
                this.BeginInvoke(new Action(() =>
                {
                    txtFiyat.Focus();
                    txtFiyat.SelectAll();
                }));
            }
        }

        /// <summary>
        /// Builds the suggestion UI once per load: a read-only grid with no headers inside a
        /// separate borderless popup form under the description box. Its handlers keep the popup in
        /// step with typing, the arrow keys, clicks, leaving the field, moving the form and closing
        /// it.
        /// </summary>
        private void AutoCompleteYukle()
        {
            // Advanced mode is turned off for the description editor before the popup is wired to
            // it.
            txtAciklama.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.False;

            // GridControl Initialize
            _popupGridControl = new DevExpress.XtraGrid.GridControl();
            _popupGridView = new DevExpress.XtraGrid.Views.Grid.GridView();

            // Satır Fontlarını Büyütme
            _popupGridView.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            _popupGridView.Appearance.Row.Options.UseFont = true;

            _popupGridControl.MainView = _popupGridView;
            _popupGridControl.ViewCollection.Add(_popupGridView);

            _popupGridView.OptionsView.ShowGroupPanel = false;
            _popupGridView.OptionsView.ShowIndicator = false;
            _popupGridView.OptionsView.ShowColumnHeaders = false;
            _popupGridView.OptionsBehavior.Editable = false;
            _popupGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            _popupGridView.OptionsSelection.MultiSelect = false;
            // Focus is drawn as a cell rectangle, and the focused-cell highlight is turned off, so
            // the arrow keys show which row is current.
            _popupGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;

            _popupGridControl.Dock = DockStyle.Fill;
            _popupGridControl.TabStop = false; // popup'a focus gitmesin

            _popupGridView.RowCellClick += PopupGrid_RowCellClick;

            // NoFocusPopup
            _popupForm = new NoFocusPopup
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                BackColor = System.Drawing.Color.DimGray,
                Padding = new Padding(1),
                TopMost = true
            };
            _popupForm.Controls.Add(_popupGridControl);

            // Events
            txtAciklama.TextChanged += TxtAciklama_TextChanged;
            txtAciklama.KeyDown += TxtAciklama_KeyDown;
            txtAciklama.DoubleClick += TxtAciklama_DoubleClick;
            // Leaving the description hides the popup and tries a price lookup without forcing it,
            // so in edit mode or when a price is already set for the same text nothing changes.
            txtAciklama.Leave += (s, e) =>
            {
                _popupForm.Hide();
                SonFiyatiGetir();
            };

            // The popup's location is set in screen coordinates when it opens, so moving the form
            // would leave it behind. Hiding it avoids that.
            this.LocationChanged += (s, e) =>
            {
                if (_popupForm.Visible) _popupForm.Hide();
            };
            // The popup is a separate form that is not among this form's controls, so it is
            // disposed explicitly when this form closes.
            this.FormClosed += (s, e) =>
            {
                _popupForm.Dispose();
            };
        }

        /// <summary>
        /// Arrow keys move the grid's focused row while typing continues in the box. The row index
        /// is clamped, so Down on the last row and Up on the first do nothing. Frm_KeyDown was
        /// attached earlier in the constructor and returns early for Enter while the popup is
        /// visible, leaving the choice to this handler.
        /// </summary>
        private void TxtAciklama_KeyDown(object sender, KeyEventArgs e)
        {
            if (_popupForm.Visible && _popupGridView.RowCount > 0)
            {
                if (e.KeyCode == Keys.Down)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (_popupGridView.FocusedRowHandle < _popupGridView.RowCount - 1)
                        _popupGridView.FocusedRowHandle++;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (_popupGridView.FocusedRowHandle > 0)
                        _popupGridView.FocusedRowHandle--;
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    if (_popupForm.Visible && _popupGridView.FocusedRowHandle >= 0)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        // The handler is detached while the text is set, so that choosing a row
                        // does not reopen the popup.
                        txtAciklama.TextChanged -= TxtAciklama_TextChanged;
                        // The chosen row's "İşlem Adı" value replaces the typed text, and the
                        // caret goes to its end.
                        txtAciklama.Text = _popupGridView.GetRowCellValue(_popupGridView.FocusedRowHandle, "İşlem Adı").ToString();
                        txtAciklama.SelectionStart = txtAciklama.Text.Length;
                        txtAciklama.TextChanged += TxtAciklama_TextChanged;
                        _popupForm.Hide();
                        // A forced lookup replaces the price even in edit mode, because the user
                        // picked a new description explicitly.
                        SonFiyatiGetir(true);
                        if (txtAdet.ReadOnly) txtFiyat.Focus(); else txtAdet.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Double-clicking an empty description shows the whole list, since PopupGoster with true
        /// skips the minimum-length check and the LIKE filter.
        /// </summary>
        private void TxtAciklama_DoubleClick(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtAciklama.Text))
            {
                PopupGoster(true);
            }
        }

        private void TxtAciklama_TextChanged(object sender, EventArgs e)
        {
            // Only user typing opens the popup. Text set from code while focus is elsewhere does
            // not.
            if (!txtAciklama.ContainsFocus) return;
            PopupGoster();
        }

        /// <summary>
        /// Queries the database on each call, so typing runs one query per text change. The result
        /// becomes the grid's source, the columns are styled, and the popup is shown, refreshed or
        /// hidden depending on whether any rows came back.
        /// </summary>
        private void PopupGoster(bool tumunuGoster = false)
        {
            if (!tumunuGoster && txtAciklama.Text.Length < 1)
            {
                _popupForm.Hide();
                return;
            }

            // The caret position is saved because showing the popup can move focus. It is restored
            // in the deferred call below.
            int cursorPos = txtAciklama.SelectionStart;

            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                // Suggestions come from three sources merged by UNION: active, non-variant stock
                // card names open for sale (or for purchase when the account is a supplier),
                // product names from receipt lines, and earlier movement descriptions. Each source
                // excludes payment, transfer, delivery and similar keywords and anything in
                // GizliAciklamalar, and this extra filter also drops names of variant master
                // cards.
                string ozelFiltre = @"t.Aciklama NOT IN (SELECT s_va.StokAdi FROM dbo.Stoklar s_va WHERE ISNULL(s_va.VaryantAnaKartiMi, 0) = 1 AND s_va.StokAdi IS NOT NULL)";
                // The default view shows every suggestion. A search adds a substring match on the
                // typed text.
                string whereClause = tumunuGoster ? $"WHERE " + ozelFiltre : $"WHERE t.Aciklama LIKE @ara AND " + ozelFiltre;

                // Each suggestion's last price is the newest of three candidates: the latest entry
                // price, the latest receipt-line price and the stock card price. The stock card
                // uses the 1900 date, so it wins only when no dated price exists, and ties are
                // broken by source priority.
                SqlCommand cmd = new SqlCommand($@"
                    SELECT DISTINCT 
                        t.Aciklama AS [İşlem Adı],
                        ISNULL((
                            SELECT TOP 1 x.BirimFiyat
                            FROM (
                                SELECT TOP 1 CAST(ch.Tarih AS DATE) AS Gun, ch.Tarih, ch.HareketID AS Sira, 1 AS Oncelik, ch.BirimFiyat
                                FROM CariHareketler ch
                                LEFT JOIN Stoklar s0 ON s0.StokID = ch.StokID
                                WHERE (ch.Aciklama = t.Aciklama
                                       OR ch.Aciklama LIKE t.Aciklama + N' (%'
                                       OR ch.Aciklama LIKE t.Aciklama + N' - %'
                                       OR s0.StokAdi = t.Aciklama)
                                  AND ch.BirimFiyat > 0
                                  AND ch.Aciklama NOT LIKE N'Mobilden Gelen Teklif - %Tahsilat%'
                                ORDER BY CAST(ch.Tarih AS DATE) DESC, ch.HareketID DESC
                                UNION ALL
                                SELECT TOP 1 CAST(f.Tarih AS DATE) AS Gun, f.Tarih, fk.KalemID AS Sira, 2 AS Oncelik, fk.BirimFiyat
                                FROM FisKalemleri fk
                                INNER JOIN Fisler f ON f.FisID = fk.FisID
                                LEFT JOIN Stoklar s1 ON s1.StokID = fk.StokID
                                WHERE (fk.UrunAdi = t.Aciklama
                                       OR fk.UrunAdi LIKE t.Aciklama + N' (%'
                                       OR fk.UrunAdi LIKE t.Aciklama + N' - %'
                                       OR s1.StokAdi = t.Aciklama)
                                  AND fk.BirimFiyat > 0
                                  AND f.FisTuru NOT IN (N'İptal Edilen Teklif', N'İptal Edilen Teslimat')
                                ORDER BY CAST(f.Tarih AS DATE) DESC, fk.KalemID DESC
                                UNION ALL
                                SELECT TOP 1 CAST('1900-01-01' AS DATE) AS Gun, CAST('1900-01-01' AS DATETIME) AS Tarih, s2.StokID AS Sira, 3 AS Oncelik,
                                       CASE WHEN @isTed = 1 AND s2.AlisFiyati > 0 THEN s2.AlisFiyati
                                            WHEN s2.SatisFiyati > 0 THEN s2.SatisFiyati
                                            ELSE s2.AlisFiyati END AS BirimFiyat
                                FROM Stoklar s2
                                WHERE s2.StokAdi = t.Aciklama AND s2.AktifMi = 1 AND (s2.SatisFiyati > 0 OR s2.AlisFiyati > 0)
                            ) x
                            ORDER BY x.Gun DESC, x.Tarih DESC, x.Oncelik ASC, x.Sira DESC
                        ), 0) AS [Son Fiyat],
                        N'X' AS [Sil] 
                    FROM (
                        SELECT DISTINCT StokAdi AS Aciklama FROM Stoklar
                        WHERE AktifMi = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0 AND (@isTed = 1 OR ISNULL(SatisaKapali, 0) = 0) AND (@isTed = 0 OR ISNULL(AlisaKapali, 0) = 0)
                          AND StokAdi IS NOT NULL AND StokAdi <> ''
                          AND StokAdi NOT LIKE '%Mobilden Gelen%'
                          AND StokAdi NOT LIKE '%(Saha)%'
                          AND StokAdi NOT LIKE '%saha asistan%'
                          AND StokAdi NOT LIKE '%Yükleme Noktasına%'
                          AND StokAdi NOT LIKE '%Ykleme Noktasna%'
                          AND StokAdi NOT LIKE '%Teslim Edildi%'
                          AND StokAdi NOT LIKE '%Çek%'
                          AND StokAdi NOT LIKE '%Senet%'
                          AND StokAdi NOT LIKE '%AVANS%'
                          AND StokAdi NOT LIKE '%BORÇ%'
                          AND StokAdi NOT LIKE '%TAHSİLAT%'
                          AND StokAdi NOT LIKE '%ÖDEME%'
                          AND StokAdi NOT LIKE '%VİRMAN%'
                          AND StokAdi NOT LIKE '%BAKİYE%'
                          AND StokAdi NOT LIKE '%KISMİ%'
                          AND StokAdi NOT LIKE '%NAKİT%'
                          AND StokAdi NOT LIKE '%KREDİ KARTI%'
                          AND StokAdi NOT LIKE '%BANKA%'
                          AND StokAdi NOT IN (SELECT Aciklama FROM GizliAciklamalar WHERE Aciklama IS NOT NULL)
                        UNION
                        SELECT DISTINCT UrunAdi AS Aciklama FROM FisKalemleri 
                        WHERE UrunAdi IS NOT NULL AND UrunAdi <> '' 
                          AND UrunAdi NOT LIKE '%Mobilden Gelen%' 
                          AND UrunAdi NOT LIKE '%(Saha)%' 
                          AND UrunAdi NOT LIKE '%saha asistan%'
                          AND UrunAdi NOT LIKE '%Yükleme Noktasına%' 
                          AND UrunAdi NOT LIKE '%Ykleme Noktasna%' 
                          AND UrunAdi NOT LIKE '%Teslim Edildi%'
                          AND UrunAdi NOT LIKE '%Çek%'
                          AND UrunAdi NOT LIKE '%Senet%'
                          AND UrunAdi NOT LIKE '%AVANS%'
                          AND UrunAdi NOT LIKE '%BORÇ%'
                          AND UrunAdi NOT LIKE '%TAHSİLAT%'
                          AND UrunAdi NOT LIKE '%ÖDEME%'
                          AND UrunAdi NOT LIKE '%VİRMAN%'
                          AND UrunAdi NOT IN (SELECT Aciklama FROM GizliAciklamalar WHERE Aciklama IS NOT NULL)
                        UNION
                        SELECT DISTINCT Aciklama FROM CariHareketler 
                        WHERE Aciklama IS NOT NULL AND Aciklama <> '' 
                          AND Aciklama NOT IN ('TAHSİLAT', 'ÖDEME', 'GELİR', 'GİDER', 'ÇIKIŞ') 
                          AND Aciklama NOT LIKE '%Fatura%' 
                          AND Aciklama NOT LIKE '%Tahsilat%' 
                          AND Aciklama NOT LIKE '%Ödeme%' 
                          AND Aciklama NOT LIKE '%Odeme%' 
                          AND Aciklama NOT LIKE '%TAHSİLAT%' 
                          AND Aciklama NOT LIKE '%ÖDEME%' 
                          AND Aciklama NOT LIKE '%Mobilden Gelen%' 
                          AND Aciklama NOT LIKE '%(Saha)%' 
                          AND Aciklama NOT LIKE '%saha asistan%'
                          AND Aciklama NOT LIKE '%Yükleme Noktasına%' 
                          AND Aciklama NOT LIKE '%Ykleme Noktasna%' 
                          AND Aciklama NOT LIKE '%Teslim Edildi%'
                          AND Aciklama NOT LIKE '%Fiş No:%' 
                          AND Aciklama NOT LIKE '%Fİ%'
                          AND Aciklama NOT LIKE '%İrsaliye%' 
                          AND Aciklama NOT LIKE '%DEVİR%'
                          AND Aciklama NOT LIKE '%Çek%'
                          AND Aciklama NOT LIKE '%Senet%'
                          AND Aciklama NOT LIKE '%AVANS%'
                          AND Aciklama NOT LIKE '%BORÇ%'
                          AND Aciklama NOT LIKE '%VİRMAN%'
                          AND Aciklama NOT LIKE '%BAKİYE%'
                          AND Aciklama NOT LIKE '%KISMİ%'
                          AND Aciklama NOT LIKE '%NAKİT%'
                          AND Aciklama NOT LIKE '%KREDİ KARTI%'
                          AND Aciklama NOT LIKE '%BANKA%'
                          AND Aciklama NOT IN (SELECT Aciklama FROM GizliAciklamalar WHERE Aciklama IS NOT NULL)
                    ) t
                    {whereClause}
                    ORDER BY t.Aciklama ASC", conn);

                // Tedarikçide alış fiyatı önceliği ve alışa kapalı stok filtresi için @isTed parametresi
                cmd.Parameters.AddWithValue("@isTed", IsTedarikci() ? 1 : 0);

                // The typed text is wrapped in % wildcards, so typing "vida" matches any
                // description that contains it. Characters such as % or _ typed by the user act as
                // LIKE wildcards too.
                if (!tumunuGoster)
                    cmd.Parameters.AddWithValue("@ara", "%" + txtAciklama.Text + "%");

                // The column aliases become the DataTable column names, and the grid code below
                // looks up "İşlem Adı", "Son Fiyat" and "Sil" by those exact names.
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);

                if (dt.Rows.Count > 0)
                {
                    _popupGridControl.DataSource = dt;
                    // PopulateColumns rebuilds the columns on each query, which is why the widths
                    // and formats below are applied again every time.
                    _popupGridView.PopulateColumns();

                    if (_popupGridView.Columns["İşlem Adı"] != null)
                        _popupGridView.Columns["İşlem Adı"].Width = 210;

                    if (_popupGridView.Columns["Son Fiyat"] != null)
                    {
                        _popupGridView.Columns["Son Fiyat"].Width = 95;
                        _popupGridView.Columns["Son Fiyat"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        _popupGridView.Columns["Son Fiyat"].DisplayFormat.FormatString = "N2";
                        _popupGridView.Columns["Son Fiyat"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        _popupGridView.Columns["Son Fiyat"].AppearanceCell.ForeColor = System.Drawing.Color.FromArgb(16, 185, 129);
                        _popupGridView.Columns["Son Fiyat"].AppearanceCell.Options.UseForeColor = true;
                        _popupGridView.Columns["Son Fiyat"].AppearanceCell.Options.UseTextOptions = true;
                    }

                    // The query returns a constant "X" in this column for every row, so it acts as
                    // a per-row hide button that PopupGrid_RowCellClick recognises by the field
                    // name "Sil".
                    if (_popupGridView.Columns["Sil"] != null)
                    {
                        _popupGridView.Columns["Sil"].Width = 35;
                        _popupGridView.Columns["Sil"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        _popupGridView.Columns["Sil"].AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);
                        _popupGridView.Columns["Sil"].AppearanceCell.ForeColor = System.Drawing.Color.Crimson;
                        _popupGridView.Columns["Sil"].AppearanceCell.Options.UseFont = true;
                        _popupGridView.Columns["Sil"].AppearanceCell.Options.UseForeColor = true;
                    }

                    // The point at the bottom-left corner of the description box, converted to
                    // screen coordinates, places the popup directly below it.
                    var p = txtAciklama.PointToScreen(new System.Drawing.Point(0, txtAciklama.Height));
                    int rowHeight = 32;
                    // The popup uses 32 pixels per row plus 10, capped at 200. For example, 3 rows
                    // give 106 and 10 rows give 200.
                    int dynamicHeight = Math.Min((dt.Rows.Count * rowHeight) + 10, 200);

                    _popupForm.Location = p;
                    // The popup is at least 350 pixels wide, or as wide as the description box
                    // when that is wider.
                    _popupForm.Width = Math.Max(txtAciklama.Width, 350);
                    _popupForm.Height = dynamicHeight;

                    // An already visible popup is refreshed rather than shown again, so typing
                    // only updates the grid.
                    if (!_popupForm.Visible)
                    {
                        _popupForm.Show();
                    }
                    else
                    {
                        _popupForm.Refresh();
                    }

                    this.BeginInvoke(new Action(() =>
                    {
                        if (!txtAciklama.Focused) txtAciklama.Focus();
                        txtAciklama.SelectionStart = cursorPos;
                    }));
                }
                else
                {
                    // With no matching rows the popup is hidden instead of showing an empty grid.
                    _popupForm.Hide();
                }
            }
        }

        /// <summary>
        /// Handles a click on a grid row. The "Sil" column hides a description, and any other
        /// column selects it the same way Enter does. Clicks on non-row areas, where the handle is
        /// negative, only run the deferred focus step at the end.
        /// </summary>
        private void PopupGrid_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                // Clicking the "X" column hides that description permanently by adding it to
                // GizliAciklamalar, then refreshes the list.
                if (e.Column.FieldName == "Sil")
                {
                    string metin = _popupGridView.GetRowCellValue(e.RowHandle, "İşlem Adı").ToString();
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        using (SqlCommand sqlCmd = new SqlCommand("IF NOT EXISTS (SELECT 1 FROM GizliAciklamalar WHERE Aciklama = @metin) INSERT INTO GizliAciklamalar (Aciklama) VALUES (@metin)", conn))
                        {
                            sqlCmd.Parameters.AddWithValue("@metin", metin);
                            // A failed insert is swallowed, so the list is refreshed either way
                            // and the description may still appear.
                            try { sqlCmd.ExecuteNonQuery(); } catch { }
                        }
                    }
                    // The refresh keeps the current mode: an empty box reloads the full list, and
                    // otherwise the typed filter is applied again.
                    PopupGoster(string.IsNullOrWhiteSpace(txtAciklama.Text));
                }
                else
                {
                    // TextChanged is detached while the text is replaced, so the pick does not run
                    // a new query and reopen the popup.
                    txtAciklama.TextChanged -= TxtAciklama_TextChanged;
                    txtAciklama.Text = _popupGridView.GetRowCellValue(e.RowHandle, "İşlem Adı").ToString();
                    txtAciklama.SelectionStart = txtAciklama.Text.Length;
                    txtAciklama.TextChanged += TxtAciklama_TextChanged;
                    _popupForm.Hide();
                    SonFiyatiGetir(true);
                    if (txtAdet.ReadOnly) txtFiyat.Focus();
                    else txtAdet.Focus();
                }
            }
            // Deferred so that, after a click on the popup, focus returns to the description
            // unless it was sent to quantity or price.
            this.BeginInvoke(new Action(() =>
            {
                if (!txtFiyat.Focused && !txtAdet.Focused)
                {
                    txtAciklama.Focus();
                }
            }));
        }

        /// <summary>
        /// Fills the editors from the stored row when editing. If no row matches, the defaults from
        /// frmHareketGirDegistirSil_Load remain. Both date editors receive the full stored
        /// timestamp, and the time editor shows its time part.
        /// </summary>
        private void MuvcutHareketiGetir()
        {
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                var cmd = new SqlCommand("SELECT * FROM CariHareketler WHERE HareketID = @id", conn);
                cmd.Parameters.AddWithValue("@id", _hareketId);
                conn.Open();
                using (var dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        dtpTarih.EditValue = Convert.ToDateTime(dr["Tarih"]);
                        dtpSaat.EditValue = Convert.ToDateTime(dr["Tarih"]); // Saat bilgisini fallback olarak aynı tarihten alır
                        string dbTip = dr["IslemTipi"].ToString();
                        // Cash rows are shown as Gelir or Gider from the stored Alacak or Borç.
                        // Any other stored value is shown as it is.
                        if (_cariTipi == "Kasa")
                        {
                            if (dbTip == "Alacak") cmbIslemTipi.EditValue = "Gelir";
                            else if (dbTip == "Borç") cmbIslemTipi.EditValue = "Gider";
                            else cmbIslemTipi.EditValue = dbTip;
                        }
                        else
                        {
                            cmbIslemTipi.EditValue = dbTip;
                        }

                        // The loaded description is stored as the last queried one, so leaving the
                        // field does not overwrite the saved price.
                        txtAciklama.Text = SahaSiparisYonetimi.TemizleHareketAciklamasi(dr["Aciklama"]?.ToString() ?? "");
                        _sonFiyatSorgulananAciklama = txtAciklama.Text.Trim();
                        // Quantity and price get the raw database values. ParseVal reads them
                        // through its decimal branch when the provider returns decimals.
                        txtAdet.EditValue = dr["Miktar"];
                        txtFiyat.EditValue = dr["BirimFiyat"];
                        // Hesaplanmış net tutar ve kdv değil sadece ana değerleri alıyoruz. Hesaplama onların üzerine gelir.
                        if (dr["KdvOrani"] != DBNull.Value) cmbKdv.Text = dr["KdvOrani"].ToString();

                        try
                        {
                            // A stored positive depot replaces the default chosen by
                            // DepolariYukle. A conversion error is swallowed and keeps that
                            // default.
                            if (sluDepo != null && dr["DepoID"] != DBNull.Value && Convert.ToInt32(dr["DepoID"]) > 0)
                            {
                                sluDepo.EditValue = Convert.ToInt32(dr["DepoID"]);
                            }
                        }
                        catch
                        {
                        }

                        // UI tetiklesin
                        Hesapla(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the description whose price was last filled by a lookup or loaded from the stored
        /// row. SonFiyatiGetir compares against it, ignoring case, to avoid overwriting a price the
        /// user already has for the same text.
        /// </summary>
        private string _sonFiyatSorgulananAciklama = "";

        // Son Fiyatı Getir
        private void SonFiyatiGetir(bool forceUpdate = false)
        {
            // In edit mode the price is refreshed only when a suggestion is picked explicitly.
            if (_hareketId > 0 && !forceUpdate) return; // Düzenlemesi durumunda return, ama Popup'tan seçim yapılırsa forceUpdate=true ile güncelle
            if (string.IsNullOrWhiteSpace(txtAciklama.Text)) return;
            if (_isTahsilat) return; // Tahsilat/Ödeme işlemiyse dokunma

            string aciklamaTam = txtAciklama.Text.Trim();
            var trCulture = new System.Globalization.CultureInfo("tr-TR");
            // Uppercasing with tr-TR maps "i" to "İ", so "tahsilat" becomes "TAHSİLAT". The
            // dotless spellings are listed as well for text typed without Turkish letters.
            string aciklamaUp = aciklamaTam.ToUpper(trCulture);

            // Tahsilat, Ödeme veya Nakit kelimelerini atla (Fiyat 0 kalsın)
            if (aciklamaUp.Contains("TAHSİLAT") || aciklamaUp.Contains("TAHSILAT") || aciklamaUp.Contains("ÖDEME") || aciklamaUp.Contains("ODEME") ||
                aciklamaUp.Contains("NAKİT") || aciklamaUp.Contains("NAKIT") || aciklamaUp.Contains("KREDİ KARTI") || aciklamaUp.Contains("KREDI KARTI") ||
                aciklamaUp.Contains("HAVALE") || aciklamaUp.Contains("EFT") || aciklamaUp.Contains("AVANS") || aciklamaUp.Contains("VİRMAN") || aciklamaUp.Contains("VIRMAN") ||
                aciklamaUp.Contains("DEKONT")) return;

            // The current price is read so that a positive price for the same description is kept.
            // For example, a price of 150 typed for "VIDA" survives leaving the field again
            // without a forced refresh.
            decimal mevcutFiyat = ParseVal(txtFiyat.EditValue, txtFiyat.Text);
            // A price already entered for the same description is kept, unless a refresh is
            // forced.
            if (!forceUpdate && mevcutFiyat > 0m && string.Equals(_sonFiyatSorgulananAciklama, aciklamaTam, StringComparison.OrdinalIgnoreCase)) return;

            try
            {
                if (StokDepoServisi.SonHareketFiyatiVeKdvGetir(aciklamaTam, _cariId, IsTedarikci(), out decimal fiyat, out int kdv))
                {
                    _sonFiyatSorgulananAciklama = aciklamaTam;
                    txtFiyat.EditValue = fiyat;
                    // VAT follows the looked-up rate unless the description is a collection or
                    // payment.
                    if (!_isTahsilat && !aciklamaUp.Contains("TAHSİLAT") && !aciklamaUp.Contains("ÖDEME")) cmbKdv.Text = kdv.ToString();
                    // UI tetiklesin
                    Hesapla(null, null);
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes the results only to the read-only net, VAT and total editors. BtnKaydet_Click
        /// later reads those editors back instead of recomputing, so the saved amounts are whatever
        /// this method last produced.
        /// </summary>
        private void Hesapla(object sender, EventArgs e)
        {
            try
            {
                decimal adet = ParseVal(txtAdet.EditValue, txtAdet.Text);

                decimal fiyat = 0m;
                fiyat = ParseVal(txtFiyat.EditValue, txtFiyat.Text);

                decimal kdvOrani = 0m;
                // The VAT rate is parsed with the current culture. Unparseable text leaves the
                // rate at 0, so the total equals the net amount.
                if (!string.IsNullOrWhiteSpace(cmbKdv.Text))
                    decimal.TryParse(cmbKdv.Text, out kdvOrani);

                decimal netTutar = adet * fiyat;
                // For example, 3 × 100 at 20% VAT gives a net of 300, VAT of 60 and a total of
                // 360.
                decimal kdvTutari = (netTutar * kdvOrani) / 100m;
                decimal toplam = netTutar + kdvTutari;

                txtNetTutar.EditValue = netTutar;
                txtKdvTutari.EditValue = kdvTutari;
                txtTutar.EditValue = toplam;
            }
            catch
            {
                txtNetTutar.EditValue = 0;
                txtKdvTutari.EditValue = 0;
                txtTutar.EditValue = 0;
            }
        }

        /// <summary>
        /// Cari Açık Hesap Limitini (Borç Limiti) kontrol eder. Aşılırsa uyarı verip true/false döndürür.
        /// </summary>
        private bool LimitKontroluGecerMi(decimal yeniTutar, string yeniIslemTipi)
        {
            // A worked example: with a limit of 1000 and a balance of 800, a new Borç of 300 gives
            // 1100 and triggers the warning. Editing an existing Borç of 300 to 400 gives 800 -
            // 300 + 400 = 900 and passes.
            decimal limit = 0;
            decimal mevcutToplamBakiye = 0;
            decimal eskiIslemTutar = 0;
            string eskiIslemTipi = "";

            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();

                // 1. Cari Borç Limitini Çek (Resmi Veritabanı Standardı: BorcLimiti)
                SqlCommand limCmd = new SqlCommand("SELECT ISNULL(BorcLimiti, 0) FROM Cariler WHERE CariID = @cid", conn);
                limCmd.Parameters.AddWithValue("@cid", _cariId);
                // When the account row does not exist, ExecuteScalar returns null,
                // Convert.ToDecimal turns it into 0, and the check passes without a limit.
                limit = Convert.ToDecimal(limCmd.ExecuteScalar());

                // Limit tanımlı değilse işleme devam et
                if (limit <= 0) return true;

                // 2. Cari Toplam Bakiyeyi Çek (Borç arttırır, Alacak azaltır)
                var bakCmd = new SqlCommand("SELECT ISNULL(SUM(CASE WHEN IslemTipi = 'Borç' THEN Tutar ELSE -Tutar END), 0) FROM CariHareketler WHERE CariID = @cid", conn);
                bakCmd.Parameters.AddWithValue("@cid", _cariId);
                mevcutToplamBakiye = Convert.ToDecimal(bakCmd.ExecuteScalar());

                // 3. Eskiyi Çek
                if (_hareketId > 0)
                {
                    var eskiCmd = new SqlCommand("SELECT IslemTipi, Tutar FROM CariHareketler WHERE HareketID = @hid", conn);
                    eskiCmd.Parameters.AddWithValue("@hid", _hareketId);
                    using (var dr = eskiCmd.ExecuteReader())
                    {
                        // If the edited row is not found, the old type stays empty and the old
                        // amount stays 0, so subtracting its effect changes nothing.
                        if (dr.Read())
                        {
                            eskiIslemTipi = dr["IslemTipi"].ToString();
                            eskiIslemTutar = Convert.ToDecimal(dr["Tutar"]);
                        }
                    }
                }
            }

            // 4. Yeni Cari Bakiye Hesaplaması: (Mevcut - Eski) + Yeni
            decimal eskiEffect = eskiIslemTipi == "Borç" ? eskiIslemTutar : -eskiIslemTutar;
            decimal yeniEffect = yeniIslemTipi == "Borç" ? yeniTutar : -yeniTutar;

            // Yeni Muhtemel Bakiye
            decimal yeniMuhtemelBakiye = mevcutToplamBakiye - eskiEffect + yeniEffect;

            // Tedarikçide mutlak bakiye, müşteride borç bakiyesi limitle karşılaştırılır.
            decimal bakiyeKiyas = IsTedarikci() ? Math.Abs(yeniMuhtemelBakiye) : yeniMuhtemelBakiye;

            if (bakiyeKiyas > limit)
            {
                string aciklamaBakiye = IsTedarikci() ? Math.Abs(yeniMuhtemelBakiye).ToString("N2") + " TL (Alacaklı)" : yeniMuhtemelBakiye.ToString("N2") + "  TL (Borçlu)";

                var result = System.Windows.Forms.MessageBox.Show(
                    $"Bu işlem sonucunda carinin bakiyesi {aciklamaBakiye} olacak ve \nTanımlı Açık Hesap Limitini ({limit:N2}  TL) aşacaktır.\n\nYine de işlemi kaydetmek istiyor musunuz?",
                    "Açık Hesap Limiti Aşıldı",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                // Only an explicit Yes lets the save continue. No or closing the box aborts it
                // with nothing written.
                return result == DialogResult.Yes;
            }

            return true; // Limit aşılmamışsa devam et
        }

        /// <summary>
        /// Runs its checks in order: permission, amount, description, credit limit, quantity,
        /// stock, delivered quantity and the POS prompt. Every check that stops the save returns
        /// before the first database write. Then the row is inserted or updated and the cash,
        /// stock, reminder and hidden-description follow-ups run on the same connection, followed
        /// by the POS message, settings and optional receipt printing.
        /// </summary>
        private void BtnKaydet_Click(object sender, EventArgs e)
        {
            bool cariKasaMi = string.Equals(_cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase);
            if (!YetkiSistemi.UyariGosterIfYok(_hareketId > 0
                    ? (cariKasaMi ? "ofis.kasaDuzenle" : "ofis.cariDuzenle")
                    : (cariKasaMi ? "ofis.kasaEkle" : "ofis.cariHareket")))
                return;

            // The total comes from the editor filled by Hesapla. A zero total is accepted outside
            // collection mode as long as the description is filled.
            decimal tutar = ParseVal(txtTutar.EditValue, txtTutar.Text);

            // Tahsilat modunda tutar 0 ise kaydetmeye gerek yok
            if ((_isTahsilat && tutar <= 0m) || (tutar <= 0m && string.IsNullOrWhiteSpace(txtAciklama.Text)))
            {
                MessageBox.Show("Tutar 0'dan büyük olmalıdır!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrWhiteSpace(txtAciklama.Text))
            {
                MessageBox.Show("Açıklama boş bırakılamaz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Borç Limit Denetimi
            string yeniIslemTipi = cmbIslemTipi.EditValue?.ToString() ?? "";
            // The limit check receives the type shown in the combo. Gelir and Gider have not been
            // mapped to Alacak and Borç at this point.
            if (!LimitKontroluGecerMi(tutar, yeniIslemTipi)) return;

            // The stored description is cleaned and uppercased with tr-TR. The later checks
            // therefore look for uppercase forms such as "TAHSİLAT" and "FİŞ NO:".
            string aciklama = SahaSiparisYonetimi.TemizleHareketAciklamasi(txtAciklama.Text).ToUpper(new System.Globalization.CultureInfo("tr-TR"));
            bool tedarikciMi = IsTedarikci();

            bool posIslemiYapildi = false;
            PosSonuc posSonuc = null;
            // The word used in the POS prompt and messages is "Ödeme" for suppliers and "Tahsilat"
            // for everyone else.
            string aciklamaIslemTipi = tedarikciMi ? "Ödeme" : "Tahsilat";

            // The connection is opened lazily: by the POS name lookup if that runs, or otherwise
            // just before the write.
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                string islemTipi = yeniIslemTipi;
                // Cash accounts show "Gelir" and "Gider", but they are stored as "Alacak" and
                // "Borç" respectively. MuvcutHareketiGetir reverses this mapping when loading.
                if (_cariTipi == "Kasa")
                {
                    if (islemTipi == "Gelir") islemTipi = "Alacak";
                    else if (islemTipi == "Gider") islemTipi = "Borç";
                }

                // With the quantity check on, a zero or negative quantity stops the save here.
                // With it off, only zero is replaced below, and a negative quantity is saved as it
                // is.
                decimal mik = ParseVal(txtAdet.EditValue, txtAdet.Text);
                if (chkMiktarKontrolu.Checked && mik <= 0m)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Miktar 0'dan büyük olmalıdır!", "Miktar Uyarısı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtAdet.Focus();
                    return;
                }
                // With the quantity check turned off, a quantity of 0 is stored as 1, so net
                // amount and stock movements never use 0.
                if (mik == 0m) mik = 1m; // Fallback (toggle kapalıyken 0 gelebilir)
                // The VAT rate is parsed as an integer with the current culture. Text such as
                // "1,5" fails and stores 0.
                decimal fiyat = ParseVal(txtFiyat.EditValue, txtFiyat.Text);
                int kdv = 0;
                if (!string.IsNullOrWhiteSpace(cmbKdv.Text))
                    int.TryParse(cmbKdv.Text, out kdv);
                // The net and VAT amounts are taken from the display editors, so they match what
                // the user saw rather than being recomputed from the values above.
                decimal kdvTutari = ParseVal(txtKdvTutari.EditValue, txtKdvTutari.Text);
                decimal netTutar = ParseVal(txtNetTutar.EditValue, txtNetTutar.Text);
                string stokAdi = StokDepoServisi.TemizUrunAdiGetir(aciklama);
                // Stock integration is skipped for payments, cash accounts and receipt-linked
                // lines, so those save with null depot and stock IDs.
                bool stokEntegrasyonuAktif = !_isTahsilat &&
                                            _cariTipi != "Kasa" &&
                                            !string.IsNullOrWhiteSpace(stokAdi) &&
                                            !aciklama.Contains("TAHSİLAT") &&
                                            !aciklama.Contains("ÖDEME") &&
                                            !aciklama.Contains("FİŞ NO:") &&
                                            !aciklama.Contains("Fİ NO:");
                // These defaults stay in place when stock integration is off. The parameters
                // further down then store null for the depot and stock.
                int selectedDepoId = 0;
                int stokId = 0;
                string stokMovementTipi = string.Empty;
                string stokResmiIslemTipi = string.Empty;

                if (stokEntegrasyonuAktif)
                {
                    // An explicit picker value wins. A missing or non-positive one falls back to
                    // the default depot from the service.
                    if (sluDepo != null && sluDepo.EditValue != null && sluDepo.EditValue != DBNull.Value)
                    {
                        selectedDepoId = Convert.ToInt32(sluDepo.EditValue);
                    }

                    if (selectedDepoId <= 0)
                    {
                        selectedDepoId = StokDepoServisi.VarsayilanDepoIdGetir();
                    }

                    // The cleaned product name, unit price and VAT rate go to
                    // StokIdBulVeyaOlustur, which returns the stock key used for both the movement
                    // and the stored row.
                    stokId = StokDepoServisi.StokIdBulVeyaOlustur(stokAdi, fiyat, kdv);

                    // For customers, "Borç" is a sale and moves stock out, while "Alacak" is a
                    // return and moves stock in. For suppliers it is the reverse: "Alacak" is a
                    // purchase and moves stock in.
                    if (!IsTedarikci())
                    {
                        if (string.Equals(islemTipi, "Borç", StringComparison.OrdinalIgnoreCase))
                        {
                            stokMovementTipi = "ÇIKIŞ";
                            stokResmiIslemTipi = "Cari Satış";
                        }
                        else if (string.Equals(islemTipi, "Alacak", StringComparison.OrdinalIgnoreCase))
                        {
                            stokMovementTipi = "GİRİŞ";
                            stokResmiIslemTipi = "Cari İade / Alış";
                        }
                    }
                    else
                    {
                        if (string.Equals(islemTipi, "Alacak", StringComparison.OrdinalIgnoreCase))
                        {
                            stokMovementTipi = "GİRİŞ";
                            stokResmiIslemTipi = "Cari Alış";
                        }
                        else if (string.Equals(islemTipi, "Borç", StringComparison.OrdinalIgnoreCase))
                        {
                            stokMovementTipi = "ÇIKIŞ";
                            stokResmiIslemTipi = "Cari İade / Çıkış";
                        }
                    }

                    // --- YETERSİZ STOK KONTROLÜ ---
                    if (string.Equals(stokMovementTipi, "ÇIKIŞ", StringComparison.OrdinalIgnoreCase))
                    {
                        // Hedef depodaki mevcut stoğu getir
                        decimal mevcutStok = StokDepoServisi.StokBakiyeGetir(stokId, selectedDepoId);

                        // Eğer düzenleme modundaysak ve bu hareket önceden bu depoda çıkış yapmışsa, mevcut stoğu o adetle geri iade et (freeUp)
                        if (_hareketId > 0)
                        {
                            // A separate connection is opened for this lookup while the outer
                            // connection is still unused.
                            using (SqlConnection optConn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                            {
                                optConn.Open();
                                using (SqlCommand optCmd = new SqlCommand("SELECT ISNULL(Miktar, 0), ISNULL(DepoID, 0) FROM CariHareketler WHERE HareketID = @hid", optConn))
                                {
                                    optCmd.Parameters.AddWithValue("@hid", _hareketId);
                                    using (SqlDataReader optRdr = optCmd.ExecuteReader())
                                    {
                                        if (optRdr.Read())
                                        {
                                            decimal oldMiktar = Convert.ToDecimal(optRdr[0]);
                                            int oldDepoId = Convert.ToInt32(optRdr[1]);
                                            if (oldDepoId == 0 || oldDepoId == selectedDepoId)
                                            {
                                                // In edit mode the quantity this entry already took
                                                // out is added back before comparing, so raising 5
                                                // to 7 on a depot holding 2 checks 2 + 5 = 7 against
                                                // 7 and passes. An old depot ID of 0 is treated as
                                                // the same depot.
                                                mevcutStok += oldMiktar;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // A shortage only warns. Answering Yes lets stock go negative, and with
                        // the quantity check off no warning appears. For example, a stock of 2 and
                        // a quantity of 5 shows a remaining balance of -3.
                        if (chkMiktarKontrolu.Checked && mevcutStok < mik)
                        {
                            // The depot name shown in the warning comes from the picker's text, or
                            // from the service when the picker is empty.
                            string hedefDepoAdi = sluDepo != null && !string.IsNullOrWhiteSpace(sluDepo.Text) ? sluDepo.Text : StokDepoServisi.DepoAdiGetir(selectedDepoId);
                            DialogResult onay = DevExpress.XtraEditors.XtraMessageBox.Show(
                                $"'{aciklama}' ürünü için '{hedefDepoAdi}' deposunda yeterli stok bulunmuyor!\n\n" +
                                $"İşlem Deposu: {hedefDepoAdi}\n" +
                                $"İşlem Yönü: {stokMovementTipi} ({stokResmiIslemTipi})\n" +
                                $"Mevcut Stok: {mevcutStok:N2}\n" +
                                $"Çıkılmak İstenen: {mik:N2}\n" +
                                $"Kalan Bakiye: {mevcutStok - mik:N2}\n\n" +
                                $"Stok miktarının EKSİYE (-) düşmesine izin verilsin mi?",
                                "Yetersiz Stok Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            if (onay != DialogResult.Yes) return;
                        }
                    }
                }

                // --- SAHA YÜKLEME KANALI SİLME/KÜÇÜLTME STOK KONTROLÜ ---
                bool nakliyeYuklemeEmriBagliMi = false;
                // For edits only, the new quantity must not fall below what has already been
                // delivered from this row. Deliveries are counted from loading-order lines and
                // from delivery movements.
                if (_hareketId > 0)
                {
                    using (SqlConnection chkConn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        chkConn.Open();
                        decimal yuklemeEmriTeslimEdilen = 0m;

                        // Counts active loading-order lines for the row, where neither the order
                        // nor the line is cancelled under either spelling, and sums their
                        // delivered quantities. The SQL Server variant first checks that both
                        // tables exist and returns zeros otherwise.
                        using (SqlCommand chkEmirCmd = new SqlCommand(DatabaseHelper.IsSqlite ?
                            @"SELECT COUNT(1) AS Sayi, ISNULL(SUM(yek.TeslimEdilenMiktar), 0) AS TeslimEdilen
                                FROM dbo.YuklemeEmriKalemleri yek
                                INNER JOIN dbo.YuklemeEmirleri ye ON ye.EmirID = yek.EmirID
                                WHERE yek.CariHareketID = @id AND ye.Durum NOT IN (N'Iptal', N'İptal') AND yek.Durum NOT IN (N'Iptal', N'İptal');" :
                            @"IF OBJECT_ID('dbo.YuklemeEmriKalemleri', 'U') IS NOT NULL AND OBJECT_ID('dbo.YuklemeEmirleri', 'U') IS NOT NULL
                            BEGIN
                                SELECT COUNT(1) AS Sayi, ISNULL(SUM(yek.TeslimEdilenMiktar), 0) AS TeslimEdilen
                                FROM dbo.YuklemeEmriKalemleri yek
                                INNER JOIN dbo.YuklemeEmirleri ye ON ye.EmirID = yek.EmirID
                                WHERE yek.CariHareketID = @id AND ye.Durum NOT IN (N'Iptal', N'İptal') AND yek.Durum NOT IN (N'Iptal', N'İptal');
                            END
                            ELSE
                                SELECT 0 AS Sayi, CAST(0 AS DECIMAL(18,4)) AS TeslimEdilen;", chkConn))
                        {
                            chkEmirCmd.Parameters.AddWithValue("@id", _hareketId);
                            using (var rdr = chkEmirCmd.ExecuteReader())
                            {
                                // Count is checked before reading delivered totals, so entries
                                // without loading orders keep 0.
                                if (rdr.Read() && Convert.ToInt32(rdr["Sayi"]) > 0)
                                {
                                    nakliyeYuklemeEmriBagliMi = true;
                                    yuklemeEmriTeslimEdilen = Convert.ToDecimal(rdr["TeslimEdilen"]);
                                }
                            }
                        }

                        // The delivery-movement sum is queried only when the row is tied to a
                        // loading order, has a non-null remaining-delivery quantity, or mentions
                        // the loading-point text in its description or delivery note.
                        using (SqlCommand chkCmd = new SqlCommand("SELECT KalanTeslimMiktar, TeslimAciklama, Aciklama FROM CariHareketler WHERE HareketID = @id", chkConn))
                        {
                            chkCmd.Parameters.AddWithValue("@id", _hareketId);
                            using (SqlDataReader rdr = chkCmd.ExecuteReader())
                            {
                                if (rdr.Read())
                                {
                                    object kalanObj = rdr["KalanTeslimMiktar"];
                                    string aktarilanNotu = rdr["TeslimAciklama"]?.ToString() ?? "";
                                    string hareketAciklamasi = rdr["Aciklama"]?.ToString() ?? "";

                                    if (nakliyeYuklemeEmriBagliMi
                                        || (kalanObj != null && kalanObj != DBNull.Value)
                                        || hareketAciklamasi.Contains("Yükleme Noktasına Gönderildi")
                                        || aktarilanNotu.Contains("Yükleme Noktasına Gönderildi"))
                                    {
                                        // The reader must be closed before the next command runs
                                        // on the same connection, because an open SqlDataReader
                                        // blocks any other command on that connection.
                                        rdr.Close();
                                        decimal teslimEdilenMiktar = 0m;
                                        // Sums positive delivery quantities for the row, skipping
                                        // movements whose type marks a cancellation or an undo. As
                                        // above, the SQL Server variant returns 0 when the table
                                        // is missing.
                                        using (SqlCommand tslCmd = new SqlCommand(DatabaseHelper.IsSqlite ?
                                            @"SELECT ISNULL(SUM(TeslimMiktar), 0)
                                                FROM dbo.TeslimatHareketleri
                                                WHERE HareketID = @id AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%';" :
                                            @"IF OBJECT_ID('dbo.TeslimatHareketleri', 'U') IS NOT NULL
                                                SELECT ISNULL(SUM(TeslimMiktar), 0)
                                                FROM dbo.TeslimatHareketleri
                                                WHERE HareketID = @id AND TeslimMiktar > 0 AND IslemTuru NOT LIKE N'%İptal%' AND IslemTuru NOT LIKE N'%Geri Al%';
                                            ELSE
                                                SELECT CAST(0 AS DECIMAL(18,4));", chkConn))
                                        {
                                            tslCmd.Parameters.AddWithValue("@id", _hareketId);
                                            object tslObj = tslCmd.ExecuteScalar();
                                            if (tslObj != null && tslObj != DBNull.Value)
                                                teslimEdilenMiktar = Convert.ToDecimal(tslObj);
                                        }

                                        // The lower bound is the larger of the two delivered
                                        // totals, one from loading orders and one from delivery
                                        // movements. With 3 delivered through one and 4 through
                                        // the other, the quantity may not go below 4.
                                        decimal limitdenAz = Math.Max(teslimEdilenMiktar, yuklemeEmriTeslimEdilen);
                                        // When nothing has been delivered, the lower bound is 0
                                        // and any quantity passes.
                                        if (limitdenAz > 0m && mik < limitdenAz)
                                        {
                                            DevExpress.XtraEditors.XtraMessageBox.Show(
                                                $"Bu hareketten daha önce {limitdenAz:0.##} adet teslimat yapılmıştır. Hareket miktarı teslim edilen adetten ({limitdenAz:0.##}) az olamaz!",
                                                "Geçersiz Miktar", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // --- POS ENTEGRASYONU ---
                bool tahsilatMiOdemeMi = (tedarikciMi && string.Equals(islemTipi, "Borç", StringComparison.OrdinalIgnoreCase)) ||
                                         (!tedarikciMi && string.Equals(islemTipi, "Alacak", StringComparison.OrdinalIgnoreCase));

                // The POS is offered only for new entries. Edits never reach the terminal and
                // never change the POS tag.
                if (_hareketId <= 0 && (_isTahsilat || (tahsilatMiOdemeMi && (aciklama.Contains("TAHSİLAT") || aciklama.Contains("ÖDEME")))))
                {
                    // The POS question is asked for a new collection or payment that is not on a
                    // cash account and has a positive total. Descriptions mentioning a cheque,
                    // note, discount or quick sale are excluded. A customer Alacak of 500 with
                    // "TAHSİLAT" is asked, but "ÇEK TAHSİLAT" is not.
                    bool kasaDegilMi = !string.Equals(_cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase);
                    bool cekMi = aciklama.Contains("ÇEK");
                    bool senetMi = aciklama.Contains("SENET");
                    bool iskontoMu = aciklama.Contains("İSKONTO") || aciklama.Contains("ISKONTO");
                    bool hizliSatisMi = aciklama.Contains("HSAT-") || aciklama.Contains("HIZLI SATIŞ");

                    // Sadece Kasa tahsilatı/ödemesi, Çek/Senet, İskonto veya Hızlı Satış değilse POS sorulsun
                    if (kasaDegilMi && !cekMi && !senetMi && !iskontoMu && !hizliSatisMi && tutar > 0m)
                    {
                        var cultureInfo = new System.Globalization.CultureInfo("tr-TR");
                        DialogResult posOnay = DevExpress.XtraEditors.XtraMessageBox.Show(
                            $"{tutar:N2} TL tutarındaki {aciklamaIslemTipi.ToLower(cultureInfo)} işlemi POS cihazına gönderilsin mi?\n\n" +
                            "• Evet: POS cihazı bağlantı ekranı açılır (onay alınmazsa hareket kaydedilmez).\n" +
                            "• Hayır: Nakit / normal hareket olarak kaydedilir.",
                            "POS Cihazına Gönder",
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question);

                        // Cancel stops the save with nothing written. No saves the entry as an
                        // ordinary movement without any POS step.
                        if (posOnay == DialogResult.Cancel)
                        {
                            return;
                        }

                        if (posOnay == DialogResult.Yes)
                        {
                            // ÖNEMLİ KURAL: Kullanıcı POS'a GÖNDER derse, fiziksel POS cihazından onay (response) kodu ALINIRSA kaydet, ALINAMAZSA KAYDETME.

                            string cariUnvan = "";
                            // The account's name is added to the text sent to the terminal. A
                            // failed lookup is swallowed, and the text is then just "Tahsilat" or
                            // "Ödeme".
                            try
                            {
                                if (conn.State != System.Data.ConnectionState.Open)
                                    conn.Open();
                                using (var cmdCari = new SqlCommand("SELECT AdSoyad FROM Cariler WHERE CariID = @cid", conn))
                                {
                                    cmdCari.Parameters.AddWithValue("@cid", _cariId);
                                    var objCari = cmdCari.ExecuteScalar();
                                    if (objCari != null && objCari != DBNull.Value)
                                    {
                                        cariUnvan = objCari.ToString()?.Trim() ?? "";
                                    }
                                }
                            }
                            catch { }

                            string posAciklama = string.IsNullOrWhiteSpace(cariUnvan) ? aciklamaIslemTipi : cariUnvan + " - " + aciklamaIslemTipi;

                            // Success needs three things: the dialog returning OK, a non-null
                            // result and a successful flag on that result. Anything else shows the
                            // failure message and leaves the database untouched.
                            using (var frmPos = new frmPosIslem(tutar, true, posAciklama))
                            {
                                if (frmPos.ShowDialog(this) == DialogResult.OK && frmPos.Sonuc != null && frmPos.Sonuc.Basarili)
                                {
                                    posIslemiYapildi = true;
                                    posSonuc = frmPos.Sonuc;
                                }
                                else
                                {
                                    string hataMesaji = frmPos.Sonuc?.Mesaj ?? "POS işlemi iptal edildi veya onay alınamadı.";
                                    DevExpress.XtraEditors.XtraMessageBox.Show(
                                        "POS cihazından onay alınamadığı için hareket kaydedilmedi!\n\n" + "Detay: " + hataMesaji,
                                        "POS Onayı Alınamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    // If POS approval is missing, nothing has been written yet, so
                                    // returning here leaves the database untouched.
                                    return; // Onay alınamazsa hareketi kaydetme!
                                }
                            }

                            // POS üzerinden başarıyla tahsilat alındıysa açıklamaya etiket ekle
                            if (string.Equals(aciklama, "TAHSİLAT", StringComparison.OrdinalIgnoreCase) || string.Equals(aciklama, "TAHSILAT", StringComparison.OrdinalIgnoreCase))
                            {
                                // A description that is exactly the collection or payment word is
                                // replaced by the tagged form. Other descriptions get the tag
                                // appended in the last branch, unless they already mention POS or
                                // a credit card. For example, "KASIM TAHSİLAT" becomes "KASIM
                                // TAHSİLAT (POS / Kredi Kartı)".
                                aciklama = "TAHSİLAT (POS / Kredi Kartı)";
                            }
                            else if (string.Equals(aciklama, "ÖDEME", StringComparison.OrdinalIgnoreCase) || string.Equals(aciklama, "ODEME", StringComparison.OrdinalIgnoreCase))
                            {
                                aciklama = "ÖDEME (POS / Kredi Kartı)";
                            }
                            else if (!aciklama.Contains("POS") && !aciklama.Contains("KREDİ KARTI") && !aciklama.Contains("KREDI KARTI"))
                            {
                                aciklama += " (POS / Kredi Kartı)";
                            }
                        }
                    }
                }

                SqlCommand cmd;

                // A new row is inserted with OUTPUT INSERTED.HareketID so that its key comes back
                // from the same command. The POS variant adds the IslemNotu column.
                if (_hareketId <= 0)
                {
                    // The IslemNotu column is written only after a POS sale, which is why
                    // EnsureIslemNotuKolonu is called before execution in that case only.
                    cmd = new SqlCommand(posIslemiYapildi 
                        ? "INSERT INTO CariHareketler (CariID, Tarih, IslemTipi, Tutar, Aciklama, Miktar, BirimFiyat, KullaniciID, KdvOrani, KdvTutari, NetTutar, DepoID, StokID, IslemNotu) OUTPUT INSERTED.HareketID VALUES (@cid, @tarih, @tip, @tutar, @aciklama, @mik, @fiyat, @kid, @kdvOrani, @kdvTutari, @netTutar, @depoId, @stokId, @islemNotu)"
                        : "INSERT INTO CariHareketler (CariID, Tarih, IslemTipi, Tutar, Aciklama, Miktar, BirimFiyat, KullaniciID, KdvOrani, KdvTutari, NetTutar, DepoID, StokID) OUTPUT INSERTED.HareketID VALUES (@cid, @tarih, @tip, @tutar, @aciklama, @mik, @fiyat, @kid, @kdvOrani, @kdvTutari, @netTutar, @depoId, @stokId)", conn);

                    // The note built from the POS result is stored, or NULL when the note is
                    // blank.
                    if (posIslemiYapildi && posSonuc != null)
                    {
                        string posIslemNotu = PosTerminalServisi.BuildPosIslemNotu(posSonuc);
                        cmd.Parameters.AddWithValue("@islemNotu", string.IsNullOrWhiteSpace(posIslemNotu) ? (object)DBNull.Value : posIslemNotu);
                    }

                    Logger.Kaydet("Yeni Hareket Girdi", "Hareket/Tahsilat Ekranı", $"Cari ID: {_cariId} -> {yeniIslemTipi} işlemi eklendi. Toplam Tutar: {tutar:N2}  TL");
                }
                else
                {
                    // The update leaves CariID and IslemNotu as they are, so an edit keeps the
                    // original account and any POS note.
                    cmd = new SqlCommand("UPDATE CariHareketler SET Tarih=@tarih, IslemTipi=@tip, Tutar=@tutar, Aciklama=@aciklama, Miktar=@mik, BirimFiyat=@fiyat, KullaniciID=@kid, KdvOrani=@kdvOrani, KdvTutari=@kdvTutari, NetTutar=@netTutar, DepoID=@depoId, StokID=@stokId WHERE HareketID=@id", conn);
                    cmd.Parameters.AddWithValue("@id", _hareketId);
                    Logger.Kaydet("Hareket Güncelledi", "Hareket/Tahsilat Ekranı", $"Hareket ID: {_hareketId} güncellendi. Yeni Toplam Tutar: {tutar:N2}  TL");
                }

                DateTime pickedTarih = (DateTime)dtpTarih.EditValue;
                DateTime pickedSaat = (DateTime)dtpSaat.EditValue;
                // The date comes from the date editor and the time of day from the time editor.
                // For example, 2024-05-10 and 14:30 combine into 2024-05-10 14:30.
                DateTime fullDate = pickedTarih.Date.Add(pickedSaat.TimeOfDay);

                // The shared parameters are added after the command is chosen, so the insert and
                // the update bind the same values.
                cmd.Parameters.AddWithValue("@cid", _cariId);
                cmd.Parameters.AddWithValue("@tarih", fullDate);
                // The mapped type is stored, so a cash row saved as Gelir is written as Alacak.
                cmd.Parameters.AddWithValue("@tip", islemTipi);
                cmd.Parameters.AddWithValue("@tutar", tutar);
                cmd.Parameters.AddWithValue("@aciklama", aciklama);
                cmd.Parameters.AddWithValue("@mik", mik);
                cmd.Parameters.AddWithValue("@fiyat", fiyat);
                cmd.Parameters.AddWithValue("@kid", KullaniciSession.ID);
                cmd.Parameters.AddWithValue("@kdvOrani", kdv);
                cmd.Parameters.AddWithValue("@kdvTutari", kdvTutari);
                cmd.Parameters.AddWithValue("@netTutar", netTutar);
                // The depot and stock IDs are stored only when stock integration applied and they
                // are positive; otherwise null is stored.
                cmd.Parameters.AddWithValue("@depoId", stokEntegrasyonuAktif && selectedDepoId > 0 ? selectedDepoId : (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@stokId", stokEntegrasyonuAktif && stokId > 0 ? stokId : (object)DBNull.Value);

                // The connection may already be open from the POS name lookup, so it is opened
                // here only if needed.
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                if (posIslemiYapildi)
                {
                    PosTerminalServisi.EnsureIslemNotuKolonu(conn);
                }

                // ExecuteScalar returns the new key, and Convert.ToInt32 turns it into
                // KaydedilenHareketID.
                if (_hareketId <= 0)
                {
                    // OUTPUT INSERTED.HareketID makes ExecuteScalar return the new ID.
                    KaydedilenHareketID = Convert.ToInt32(cmd.ExecuteScalar());
                }
                else
                {
                    // After an update, CariHareketMiktarSenkronizeEt receives the row key,
                    // description, quantity, price and any depot and stock keys on the same
                    // connection. New rows skip this call.
                    cmd.ExecuteNonQuery();
                    KaydedilenHareketID = _hareketId;
                    SahaSiparisYonetimi.CariHareketMiktarSenkronizeEt(
                        KaydedilenHareketID,
                        aciklama,
                        mik,
                        fiyat,
                        stokEntegrasyonuAktif && selectedDepoId > 0 ? selectedDepoId : (int?)null,
                        stokEntegrasyonuAktif && stokId > 0 ? stokId : (int?)null,
                        conn);
                }

                // Cash synchronisation receives the stored type after mapping, the total, the
                // combined date and time, and both the collection-mode and POS flags.
                PosTerminalServisi.KasaSenkronizasyonuYap(conn, KaydedilenHareketID, _cariId, _cariTipi, islemTipi, aciklama, tutar, fullDate, KullaniciSession.ID, _isTahsilat, posIslemiYapildi);
                // The stock movement linked to this entry is always deleted and then re-recorded
                // below only when stock integration applies, so an edit that turns a product line
                // into a payment also drops its old stock movement. This runs for new entries too,
                // where there is nothing to delete yet.
                StokDepoServisi.CariHareketStokHareketiniSil(KaydedilenHareketID, conn);

                // A stock movement is recorded only when the direction was resolved. A type other
                // than Borç or Alacak, a missing stock or depot key, or a non-positive quantity
                // skips it. The movement gets the quantity, unit price, total, VAT rate, account,
                // description, user, row key and date.
                if (stokEntegrasyonuAktif && !string.IsNullOrEmpty(stokMovementTipi) && stokId > 0 && selectedDepoId > 0 && mik > 0m)
                {
                    StokDepoServisi.StokHareketiKaydet(
                        stokId,
                        selectedDepoId,
                        stokMovementTipi,
                        stokResmiIslemTipi,
                        mik,
                        fiyat,
                        tutar,
                        kdv,
                        null,
                        null,
                        _cariId,
                        aciklama,
                        KullaniciSession.ID,
                        conn,
                        null,
                        KaydedilenHareketID,
                        fullDate);
                }

                // Reminder settlement is applied only to new collections: "Alacak" for customers
                // and "Borç" for suppliers.
                if (_hareketId <= 0 && ((!IsTedarikci() && string.Equals(islemTipi, "Alacak", StringComparison.OrdinalIgnoreCase)) || (IsTedarikci() && string.Equals(islemTipi, "Borç", StringComparison.OrdinalIgnoreCase))))
                {
                    // Only the date part of the chosen moment is passed, together with the
                    // reminder ID the dialog was opened with.
                    PosTerminalServisi.HatirlatmaTahsilatiniUygula(_cariId, tutar, conn, _hatirlatmaId, fullDate.Date);
                }

                // --- Gizli Açıklama (Sanal Silme) Yönetimi ---
                if (aciklama.IndexOf("Fiş No:", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // A description containing "Fiş No:", compared ordinally and ignoring case, is
                    // added to GizliAciklamalar once. Any other saved description is removed from
                    // that table, so a previously hidden suggestion shows again after it is used.
                    using (SqlCommand bufCmd = new SqlCommand("IF NOT EXISTS (SELECT 1 FROM GizliAciklamalar WHERE Aciklama = @aciklama) INSERT INTO GizliAciklamalar (Aciklama) VALUES (@aciklama)", conn))
                    {
                        bufCmd.Parameters.AddWithValue("@aciklama", aciklama);
                        bufCmd.ExecuteNonQuery();
                    }
                }
                else
                {
                    using (SqlCommand cekCmd = new SqlCommand("DELETE FROM GizliAciklamalar WHERE Aciklama = @aciklama", conn))
                    {
                        cekCmd.Parameters.AddWithValue("@aciklama", aciklama);
                        cekCmd.ExecuteNonQuery();
                    }
                }
            } // using (conn) sonu

            // The steps after the save need a stored row key. KaydedilenHareketID stays -1 when
            // the write never ran.
            if (KaydedilenHareketID > 0)
            {
                // POS cihazından onay kodu alındı, kasaya/tahsilata işlendi bilgisi
                if (posIslemiYapildi && posSonuc != null)
                {
                    var cultureInfo = new System.Globalization.CultureInfo("tr-TR");
                    // The approval code line is added to the message only when the POS result has
                    // one.
                    string posBilgiMesaji = string.IsNullOrWhiteSpace(posSonuc.OnayKodu)
                        ? $"POS işlemi onaylandı ve {aciklamaIslemTipi.ToLower(cultureInfo)} kaydedildi.\n\nTutar: {tutar:N2} TL"
                        : $"POS işlemi onaylandı ve {aciklamaIslemTipi.ToLower(cultureInfo)} kaydedildi.\n\nTutar: {tutar:N2} TL\nOnay Kodu: {posSonuc.OnayKodu}";
                    
                    DevExpress.XtraEditors.XtraMessageBox.Show(posBilgiMesaji, "POS İşlemi Tamamlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Checkbox durumunu registry'e kaydet (bir sonraki açılışta hatırlansın)
                SetOtomatikDekontAyari(chkOtomatikDekont.Checked);
                SetMiktarKontroluAyari(chkMiktarKontrolu.Checked);

                // Receipt selection and printing run only while the automatic-receipt box is
                // ticked, and they use the saved row's key.
                if (chkOtomatikDekont.Checked)
                {
                    // Yeni Standart Seçim Penceresi Üzerinden Dekont / Makbuz Soruları ve Önizleme
                    RaporYardimcisi.DekontSecVeYazdir(KaydedilenHareketID, this);
                }
            }

            // DialogResult is set even when the save ends with an ID of 0 or less.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Deletes the edited row after a permission check, a check for linked loading or delivery
        /// records and a confirmation. The log values are captured from the editors before the
        /// delete, since the form shows the row as loaded.
        /// </summary>
        private void BtnSil_Click(object sender, EventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok(string.Equals(_cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase) ? "ofis.kasaSil" : "ofis.cariSil"))
                return;

            // KURAL: Teslimat / yükleme noktasında bekleyen satışlar silinemez!
            if (_hareketId > 0 && TeslimatYonetimi.CariHareketeBagliSahaYuklemeFisiVarMi(_hareketId, out string blokajMesaji))
            {
                MessageBox.Show("Bu cari hareket silinemez!\n\nEngelleme Nedeni:\n" + blokajMesaji +
                    "\n\nİşleme devam etmek için lütfen önce ilgili fişleri/emirleri temizleyiniz:\n" +
                    "• Teslim edilmiş ise: 'Teslim Edilenler' ekranından teslimatı geri alınız.\n" +
                    "• Yükleme noktasında bekliyor ise: 'Yükleme Noktası' ekranından yükleme emrini iptal ediniz.",
                    "Silme İşlemi Engellendi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Answering No leaves both the database and the dialog unchanged.
            if (MessageBox.Show("Bu hareketi kalıcı olarak silmek istediğinize emin misiniz?", "Kritik Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Log için gerekli değerleri form metinlerinden al (silmeden önce yakalayıp saklayalım)
                string silinenIslemTipi = cmbIslemTipi.Text;
                string silinenTutar = txtTutar.Text;
                string silinenAciklama = txtAciklama.Text;

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Every delete below runs inside this transaction. If an exception is thrown
                    // before Commit, disposing the connection rolls the uncommitted work back.
                    SqlTransaction tran = conn.BeginTransaction();

                    // --- 1. FİŞ SENKRONİZASYONU (FİŞ TUTARINI DÜZELTME) ---
                    if (silinenAciklama.Contains("Fiş No: ") || silinenAciklama.Contains("Fi No: "))
                    {
                        // The receipt number is the rest of the description after the prefix. For
                        // example, "SATIŞ Fiş No: F-102" yields "F-102".
                        string prefix = silinenAciklama.Contains("Fiş No: ") ? "Fiş No: " : "Fi No: ";
                        string fisNo = silinenAciklama.Substring(silinenAciklama.IndexOf(prefix) + prefix.Length).Trim();

                        int fisId = 0;
                        using (SqlCommand fidCmd = new SqlCommand("SELECT FisID FROM Fisler WHERE FisNo=@fno", conn, tran))
                        {
                            fidCmd.Parameters.AddWithValue("@fno", fisNo);
                            object resFis = fidCmd.ExecuteScalar();
                            if (resFis != null && resFis != DBNull.Value)
                            {
                                fisId = Convert.ToInt32(resFis);
                            }
                        }

                        if (fisId > 0)
                        {
                            decimal silinenTutarDeger = 0m;
                            // The total is parsed from the displayed text using the current
                            // culture. If parsing fails, the value stays 0 and only a line
                            // totalling under 0.05 would match.
                            decimal.TryParse(silinenTutar, out silinenTutarDeger);

                            // 1. Fiş kalemlerinden bu tutarlı kalemi bul ve SİL
                            using (SqlCommand dCmd = new SqlCommand(@"
                                WITH cte AS (
                                    SELECT TOP 1 * FROM FisKalemleri 
                                    WHERE FisID = @fid AND ABS((Miktar * BirimFiyat) - @tutar) < 0.05
                                )
                                DELETE FROM cte;", conn, tran))
                            {
                                // Deletes at most one line of that receipt whose quantity times
                                // price is within 0.05 of the displayed total. For example, a
                                // total of 120 matches a line of 2 × 59.99 = 119.98. The displayed
                                // total includes VAT, while the line value does not.
                                dCmd.Parameters.AddWithValue("@fid", fisId);
                                dCmd.Parameters.AddWithValue("@tutar", silinenTutarDeger);
                                dCmd.ExecuteNonQuery();
                            }

                            // 2. Fiş genel toplamını kalemlerden yeniden hesaplayıp güncelle
                            using (SqlCommand uCmd = new SqlCommand(@"
                                UPDATE Fisler 
                                SET GenelToplam = ISNULL((SELECT SUM(Miktar*BirimFiyat) FROM FisKalemleri WHERE FisID=@fid), 0)
                                WHERE FisID=@fid", conn, tran))
                            {
                                // The receipt's grand total is rebuilt from its remaining lines,
                                // or set to 0 when none remain.
                                uCmd.Parameters.AddWithValue("@fid", fisId);
                                uCmd.ExecuteNonQuery();
                            }
                        }
                    }
                    // ----------------------------------------------------------------------

                    StokDepoServisi.CariHareketStokHareketiniSil(_hareketId, conn, tran);

                    // Önce bu carihareketten türeyen diğer (alıcı/satıcı) cari hareketleri sil
                    using (SqlCommand cmdRefSil = new SqlCommand("DELETE FROM CariHareketler WHERE IslemNotu = @ref", conn, tran))
                    {
                        // Rows derived from this one carry "REF_CARI_HRK:" followed by its key in
                        // IslemNotu, for example "REF_CARI_HRK:57". They are removed before the
                        // row itself.
                        cmdRefSil.Parameters.AddWithValue("@ref", "REF_CARI_HRK:" + _hareketId.ToString());
                        cmdRefSil.ExecuteNonQuery();
                    }

                    SqlCommand cmd = new SqlCommand("DELETE FROM CariHareketler WHERE HareketID=@id", conn, tran);
                    cmd.Parameters.AddWithValue("@id", _hareketId);
                    cmd.ExecuteNonQuery();
                    // Commit makes the receipt change, the stock movement removal and both deletes
                    // take effect together.
                    tran.Commit();
                }

                // Logla
                Logger.Kaydet("Hareket Sildi", "Hareket/Tahsilat Ekranı", $"Cari ID: {_cariId} ait '{silinenAciklama}' açıklamalı {silinenTutar}  TL tutarındaki {silinenIslemTipi} işlemi silindi.");

                // IslemSilindi lets the caller tell a deletion apart from a save, since both set
                // the result to OK.
                this.DialogResult = DialogResult.OK;
                this.IslemSilindi = true; // Doğrudan silindiğini tanıt
            }
        }

        /// <summary>
        /// Reads the automatic-receipt setting from the current user's registry key. A missing key
        /// or value, or any error, yields false. The value is written as a boolean's text, which
        /// Convert.ToBoolean reads back.
        /// </summary>
        internal static bool GetOtomatikDekontAyari()
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VELRELOR"))
                {
                    if (key != null)
                    {
                        var val = key.GetValue("OtomatikDekontYazdir");
                        if (val != null) return Convert.ToBoolean(val);
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// CreateSubKey opens the key, creating it if needed, so the first write works on a fresh
        /// profile. Errors are swallowed and the setting is simply not kept.
        /// </summary>
        internal static void SetOtomatikDekontAyari(bool secili)
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELRELOR"))
                {
                    if (key != null)
                        key.SetValue("OtomatikDekontYazdir", secili);
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads the quantity-check setting from the same key. That setting is stored as a DWORD 1
        /// or 0, and Convert.ToBoolean turns 0 into false and any other number into true.
        /// </summary>
        private static bool GetMiktarKontroluAyari()
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VELRELOR"))
                {
                    if (key != null)
                    {
                        var val = key.GetValue("MiktarKontroluYap");
                        if (val != null) return Convert.ToBoolean(val);
                    }
                }
            }
            catch { }
            // The quantity check defaults to on when no registry value exists, while automatic
            // receipt printing defaults to off.
            return true; // Varsayılan: Açık
        }

        /// <summary>
        /// Writes the quantity check as a DWORD, unlike the receipt setting, which is stored as
        /// text. Errors are swallowed.
        /// </summary>
        private static void SetMiktarKontroluAyari(bool secili)
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELRELOR"))
                {
                    if (key != null)
                        key.SetValue("MiktarKontroluYap", secili ? 1 : 0, Microsoft.Win32.RegistryValueKind.DWord);
                }
            }
            catch { }
        }

        /// <summary>
        /// InitializeComponent does not assign this container, so Dispose skips it. The popup form
        /// is disposed by the FormClosed handler instead.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblTarih;
        private DevExpress.XtraEditors.DateEdit dtpTarih;
        private DevExpress.XtraEditors.TimeEdit dtpSaat;
        private DevExpress.XtraEditors.LabelControl lblIslem;
        private DevExpress.XtraEditors.ComboBoxEdit cmbIslemTipi;
        private DevExpress.XtraEditors.LabelControl lblAciklama;
        private DevExpress.XtraEditors.TextEdit txtAciklama;
        private DevExpress.XtraEditors.LabelControl lblAdet;
        private DevExpress.XtraEditors.TextEdit txtAdet;
        private DevExpress.XtraEditors.LabelControl lblFiyat;
        private DevExpress.XtraEditors.TextEdit txtFiyat;
        private DevExpress.XtraEditors.LabelControl lblKdv;
        private DevExpress.XtraEditors.ComboBoxEdit cmbKdv;
        private DevExpress.XtraEditors.LabelControl lblNetTutar;
        private DevExpress.XtraEditors.TextEdit txtNetTutar;
        private DevExpress.XtraEditors.LabelControl lblKdvTutari;
        private DevExpress.XtraEditors.TextEdit txtKdvTutari;
        private DevExpress.XtraEditors.LabelControl lblTutar;
        private DevExpress.XtraEditors.TextEdit txtTutar;
        private DevExpress.XtraEditors.LabelControl lblDepo;
        /// <summary>
        /// A lookup editor whose EditValue holds a DepoID after DepolariYukle binds it.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit sluDepo;
        private DevExpress.XtraEditors.CheckEdit chkOtomatikDekont;
        private DevExpress.XtraEditors.CheckEdit chkMiktarKontrolu;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnIptal;
        private DevExpress.XtraEditors.SimpleButton btnSil;

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form dispose its
        /// controls.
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
        /// Creates the controls and lays them out in one row of editors with the checkboxes and
        /// buttons below. BeginInit and EndInit wrap the property changes. The designer gives the
        /// number editors string values, which the constructor replaces with decimals. The type
        /// combo accepts list items only, the VAT combo also accepts typed rates, and the delete
        /// button starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTarih = new DevExpress.XtraEditors.LabelControl();
            this.dtpTarih = new DevExpress.XtraEditors.DateEdit();
            this.dtpSaat = new DevExpress.XtraEditors.TimeEdit();
            this.lblIslem = new DevExpress.XtraEditors.LabelControl();
            this.cmbIslemTipi = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblAciklama = new DevExpress.XtraEditors.LabelControl();
            this.txtAciklama = new DevExpress.XtraEditors.TextEdit();
            this.lblAdet = new DevExpress.XtraEditors.LabelControl();
            this.txtAdet = new DevExpress.XtraEditors.TextEdit();
            this.lblFiyat = new DevExpress.XtraEditors.LabelControl();
            this.txtFiyat = new DevExpress.XtraEditors.TextEdit();
            this.lblKdv = new DevExpress.XtraEditors.LabelControl();
            this.cmbKdv = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblNetTutar = new DevExpress.XtraEditors.LabelControl();
            this.txtNetTutar = new DevExpress.XtraEditors.TextEdit();
            this.lblKdvTutari = new DevExpress.XtraEditors.LabelControl();
            this.txtKdvTutari = new DevExpress.XtraEditors.TextEdit();
            this.lblTutar = new DevExpress.XtraEditors.LabelControl();
            this.txtTutar = new DevExpress.XtraEditors.TextEdit();
            this.btnKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton();
            this.btnSil = new DevExpress.XtraEditors.SimpleButton();
            this.lblDepo = new DevExpress.XtraEditors.LabelControl();
            this.sluDepo = new DevExpress.XtraEditors.LookUpEdit();
            this.chkOtomatikDekont = new DevExpress.XtraEditors.CheckEdit();
            this.chkMiktarKontrolu = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMiktarKontrolu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOtomatikDekont.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTarih.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTarih.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpSaat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIslemTipi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAciklama.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAdet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFiyat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbKdv.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNetTutar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKdvTutari.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTutar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluDepo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTarih
            // 
            this.lblTarih.Location = new System.Drawing.Point(17, 17);
            this.lblTarih.Name = "lblTarih";
            this.lblTarih.Size = new System.Drawing.Size(64, 14);
            this.lblTarih.TabIndex = 20;
            this.lblTarih.Text = "Tarih / Saat";
            // 
            // dtpTarih
            // 
            this.dtpTarih.EditValue = null;
            this.dtpTarih.Location = new System.Drawing.Point(17, 46);
            this.dtpTarih.Name = "dtpTarih";
            this.dtpTarih.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpTarih.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpTarih.Size = new System.Drawing.Size(103, 23);
            this.dtpTarih.TabIndex = 0;
            // 
            // dtpSaat
            // 
            this.dtpSaat.EditValue = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpSaat.Location = new System.Drawing.Point(126, 46);
            this.dtpSaat.Name = "dtpSaat";
            this.dtpSaat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpSaat.Properties.MaskSettings.Set("mask", "HH:mm");
            this.dtpSaat.Size = new System.Drawing.Size(80, 23);
            this.dtpSaat.TabIndex = 1;
            // 
            // lblIslem
            // 
            this.lblIslem.Location = new System.Drawing.Point(212, 17);
            this.lblIslem.Name = "lblIslem";
            this.lblIslem.Size = new System.Drawing.Size(50, 14);
            this.lblIslem.TabIndex = 21;
            this.lblIslem.Text = "İşlem Tipi";
            // 
            // cmbIslemTipi
            // 
            this.cmbIslemTipi.Location = new System.Drawing.Point(212, 46);
            this.cmbIslemTipi.Name = "cmbIslemTipi";
            this.cmbIslemTipi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbIslemTipi.Properties.Items.AddRange(new object[] {
            "Borç",
            "Alacak"});
            this.cmbIslemTipi.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbIslemTipi.Size = new System.Drawing.Size(103, 23);
            this.cmbIslemTipi.TabIndex = 2;
            // 
            // lblAciklama
            // 
            this.lblAciklama.Location = new System.Drawing.Point(322, 17);
            this.lblAciklama.Name = "lblAciklama";
            this.lblAciklama.Size = new System.Drawing.Size(47, 14);
            this.lblAciklama.TabIndex = 22;
            this.lblAciklama.Text = "Açıklama";
            // 
            // txtAciklama
            // 
            this.txtAciklama.Location = new System.Drawing.Point(322, 46);
            this.txtAciklama.Name = "txtAciklama";
            this.txtAciklama.Size = new System.Drawing.Size(253, 23);
            this.txtAciklama.TabIndex = 3;
            // 
            // lblAdet
            // 
            this.lblAdet.Location = new System.Drawing.Point(580, 17);
            this.lblAdet.Name = "lblAdet";
            this.lblAdet.Size = new System.Drawing.Size(33, 14);
            this.lblAdet.TabIndex = 23;
            this.lblAdet.Text = "Miktar";
            // 
            // txtAdet
            // 
            this.txtAdet.EditValue = "1";
            this.txtAdet.Location = new System.Drawing.Point(580, 46);
            this.txtAdet.Name = "txtAdet";
            this.txtAdet.Properties.Appearance.Options.UseTextOptions = true;
            this.txtAdet.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtAdet.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.txtAdet.Properties.MaskSettings.Set("mask", "###,###,###,##0.#####");
            this.txtAdet.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtAdet.Properties.DisplayFormat.FormatString = "#,##0.00###";
            this.txtAdet.Properties.UseMaskAsDisplayFormat = false;
            this.txtAdet.Size = new System.Drawing.Size(80, 23);
            this.txtAdet.TabIndex = 4;
            // 
            // lblFiyat
            // 
            this.lblFiyat.Location = new System.Drawing.Point(667, 17);
            this.lblFiyat.Name = "lblFiyat";
            this.lblFiyat.Size = new System.Drawing.Size(27, 14);
            this.lblFiyat.TabIndex = 24;
            this.lblFiyat.Text = "Fiyat";
            // 
            // txtFiyat
            // 
            this.txtFiyat.EditValue = "0";
            this.txtFiyat.Location = new System.Drawing.Point(667, 46);
            this.txtFiyat.Name = "txtFiyat";
            this.txtFiyat.Properties.Appearance.Options.UseTextOptions = true;
            this.txtFiyat.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtFiyat.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.txtFiyat.Properties.MaskSettings.Set("mask", "###,###,###,##0.#####");
            this.txtFiyat.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFiyat.Properties.DisplayFormat.FormatString = "#,##0.00###";
            this.txtFiyat.Properties.UseMaskAsDisplayFormat = false;
            this.txtFiyat.Size = new System.Drawing.Size(92, 23);
            this.txtFiyat.TabIndex = 5;
            // 
            // lblKdv
            // 
            this.lblKdv.Location = new System.Drawing.Point(764, 17);
            this.lblKdv.Name = "lblKdv";
            this.lblKdv.Size = new System.Drawing.Size(37, 14);
            this.lblKdv.TabIndex = 25;
            this.lblKdv.Text = "KDV %";
            // 
            // cmbKdv
            // 
            this.cmbKdv.EditValue = "0";
            this.cmbKdv.Location = new System.Drawing.Point(764, 46);
            this.cmbKdv.Name = "cmbKdv";
            this.cmbKdv.Properties.Appearance.Options.UseTextOptions = true;
            this.cmbKdv.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cmbKdv.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbKdv.Properties.Items.AddRange(new object[] {
            "0",
            "1",
            "10",
            "20"});
            this.cmbKdv.Size = new System.Drawing.Size(69, 23);
            this.cmbKdv.TabIndex = 6;
            // 
            // lblNetTutar
            // 
            this.lblNetTutar.Location = new System.Drawing.Point(839, 17);
            this.lblNetTutar.Name = "lblNetTutar";
            this.lblNetTutar.Size = new System.Drawing.Size(30, 14);
            this.lblNetTutar.TabIndex = 26;
            this.lblNetTutar.Text = "Tutar";
            // 
            // txtNetTutar
            // 
            this.txtNetTutar.EditValue = "0";
            this.txtNetTutar.Location = new System.Drawing.Point(839, 46);
            this.txtNetTutar.Name = "txtNetTutar";
            this.txtNetTutar.Properties.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtNetTutar.Properties.Appearance.Options.UseBackColor = true;
            this.txtNetTutar.Properties.Appearance.Options.UseTextOptions = true;
            this.txtNetTutar.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtNetTutar.Properties.ReadOnly = true;
            this.txtNetTutar.Size = new System.Drawing.Size(92, 23);
            this.txtNetTutar.TabIndex = 7;
            // 
            // lblKdvTutari
            // 
            this.lblKdvTutari.Location = new System.Drawing.Point(937, 17);
            this.lblKdvTutari.Name = "lblKdvTutari";
            this.lblKdvTutari.Size = new System.Drawing.Size(37, 14);
            this.lblKdvTutari.TabIndex = 27;
            this.lblKdvTutari.Text = "KDV T.";
            // 
            // txtKdvTutari
            // 
            this.txtKdvTutari.EditValue = "0";
            this.txtKdvTutari.Location = new System.Drawing.Point(937, 46);
            this.txtKdvTutari.Name = "txtKdvTutari";
            this.txtKdvTutari.Properties.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtKdvTutari.Properties.Appearance.Options.UseBackColor = true;
            this.txtKdvTutari.Properties.Appearance.Options.UseTextOptions = true;
            this.txtKdvTutari.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtKdvTutari.Properties.ReadOnly = true;
            this.txtKdvTutari.Size = new System.Drawing.Size(92, 23);
            this.txtKdvTutari.TabIndex = 8;
            // 
            // lblTutar
            // 
            this.lblTutar.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblTutar.Appearance.Options.UseFont = true;
            this.lblTutar.Location = new System.Drawing.Point(1035, 17);
            this.lblTutar.Name = "lblTutar";
            this.lblTutar.Size = new System.Drawing.Size(100, 14);
            this.lblTutar.TabIndex = 28;
            this.lblTutar.Text = "TOPLAM TUTAR ";
            // 
            // txtTutar
            // 
            this.txtTutar.EditValue = "0";
            this.txtTutar.Location = new System.Drawing.Point(1035, 46);
            this.txtTutar.Name = "txtTutar";
            this.txtTutar.Properties.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtTutar.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 10.4F, System.Drawing.FontStyle.Bold);
            this.txtTutar.Properties.Appearance.Options.UseBackColor = true;
            this.txtTutar.Properties.Appearance.Options.UseFont = true;
            this.txtTutar.Properties.Appearance.Options.UseTextOptions = true;
            this.txtTutar.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtNetTutar.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.txtNetTutar.Properties.MaskSettings.Set("mask", "###,###,###,##0.#####");
            this.txtNetTutar.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtNetTutar.Properties.DisplayFormat.FormatString = "#,##0.00###";
            this.txtNetTutar.Properties.UseMaskAsDisplayFormat = false;
            this.txtKdvTutari.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.txtKdvTutari.Properties.MaskSettings.Set("mask", "###,###,###,##0.#####");
            this.txtKdvTutari.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtKdvTutari.Properties.DisplayFormat.FormatString = "#,##0.00###";
            this.txtKdvTutari.Properties.UseMaskAsDisplayFormat = false;
            this.txtTutar.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.txtTutar.Properties.MaskSettings.Set("mask", "###,###,###,##0.#####");
            this.txtTutar.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtTutar.Properties.DisplayFormat.FormatString = "#,##0.00###";
            this.txtTutar.Properties.UseMaskAsDisplayFormat = false;
            this.txtTutar.Properties.ReadOnly = true;
            this.txtTutar.Size = new System.Drawing.Size(115, 25);
            this.txtTutar.TabIndex = 9;
            // 
            // lblDepo
            // 
            this.lblDepo.Location = new System.Drawing.Point(17, 85);
            this.lblDepo.Name = "lblDepo";
            this.lblDepo.Size = new System.Drawing.Size(92, 15);
            this.lblDepo.TabIndex = 29;
            this.lblDepo.Text = "İşlem Deposu:";
            // 
            // sluDepo
            // 
            this.sluDepo.Location = new System.Drawing.Point(112, 81);
            this.sluDepo.Name = "sluDepo";
            this.sluDepo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sluDepo.Properties.NullText = "Depo Seçiniz...";
            this.sluDepo.Size = new System.Drawing.Size(210, 23);
            this.sluDepo.TabIndex = 10;
            // 
            // chkOtomatikDekont
            // 
            this.chkOtomatikDekont.Location = new System.Drawing.Point(17, 115);
            this.chkOtomatikDekont.Name = "chkOtomatikDekont";
            this.chkOtomatikDekont.Properties.Caption = "Her işlem kaydedildiğinde otomatik dekont / fiş yazdır";
            this.chkOtomatikDekont.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.25F);
            this.chkOtomatikDekont.Properties.Appearance.Options.UseFont = true;
            this.chkOtomatikDekont.Size = new System.Drawing.Size(355, 24);
            this.chkOtomatikDekont.TabIndex = 14;
            // 
            // chkMiktarKontrolu
            // 
            this.chkMiktarKontrolu.Location = new System.Drawing.Point(380, 115);
            this.chkMiktarKontrolu.Name = "chkMiktarKontrolu";
            this.chkMiktarKontrolu.Properties.Caption = "Her işlemde stok / miktar kontrolü yap";
            this.chkMiktarKontrolu.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.25F);
            this.chkMiktarKontrolu.Properties.Appearance.Options.UseFont = true;
            this.chkMiktarKontrolu.Size = new System.Drawing.Size(280, 24);
            this.chkMiktarKontrolu.TabIndex = 15;
            // 
            // btnKaydet
            // 
            this.btnKaydet.Appearance.BackColor = System.Drawing.Color.SeaGreen;
            this.btnKaydet.Appearance.Font = new System.Drawing.Font("Segoe UI", 10.4F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnKaydet.Appearance.Options.UseBackColor = true;
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.Appearance.Options.UseForeColor = true;
            this.btnKaydet.Location = new System.Drawing.Point(1000, 103);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(149, 40);
            this.btnKaydet.TabIndex = 11;
            this.btnKaydet.Text = "İşlemi &Kaydet";
            // 
            // btnIptal
            // 
            this.btnIptal.Appearance.BackColor = System.Drawing.Color.Gray;
            this.btnIptal.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnIptal.Appearance.Options.UseBackColor = true;
            this.btnIptal.Appearance.Options.UseForeColor = true;
            this.btnIptal.Location = new System.Drawing.Point(878, 103);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new System.Drawing.Size(115, 40);
            this.btnIptal.TabIndex = 12;
            this.btnIptal.Text = "&İptal";
            // 
            // btnSil
            // 
            this.btnSil.Appearance.BackColor = System.Drawing.Color.Crimson;
            this.btnSil.Appearance.Font = new System.Drawing.Font("Segoe UI", 10.4F, System.Drawing.FontStyle.Bold);
            this.btnSil.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnSil.Appearance.Options.UseBackColor = true;
            this.btnSil.Appearance.Options.UseFont = true;
            this.btnSil.Appearance.Options.UseForeColor = true;
            this.btnSil.Location = new System.Drawing.Point(722, 103);
            this.btnSil.Name = "btnSil";
            this.btnSil.Size = new System.Drawing.Size(149, 40);
            this.btnSil.TabIndex = 13;
            this.btnSil.Text = "İşlemi Sil";
            this.btnSil.Visible = false;
            // 
            // frmHareketGirDegistirSil
            // 
            this.ClientSize = new System.Drawing.Size(1167, 161);
            this.Controls.Add(this.sluDepo);
            this.Controls.Add(this.lblDepo);
            this.Controls.Add(this.chkOtomatikDekont);
            this.Controls.Add(this.chkMiktarKontrolu);
            this.Controls.Add(this.btnSil);
            this.Controls.Add(this.btnIptal);
            this.Controls.Add(this.btnKaydet);
            this.Controls.Add(this.txtTutar);
            this.Controls.Add(this.lblTutar);
            this.Controls.Add(this.txtKdvTutari);
            this.Controls.Add(this.lblKdvTutari);
            this.Controls.Add(this.txtNetTutar);
            this.Controls.Add(this.lblNetTutar);
            this.Controls.Add(this.cmbKdv);
            this.Controls.Add(this.lblKdv);
            this.Controls.Add(this.txtFiyat);
            this.Controls.Add(this.lblFiyat);
            this.Controls.Add(this.txtAdet);
            this.Controls.Add(this.lblAdet);
            this.Controls.Add(this.txtAciklama);
            this.Controls.Add(this.lblAciklama);
            this.Controls.Add(this.cmbIslemTipi);
            this.Controls.Add(this.lblIslem);
            this.Controls.Add(this.dtpSaat);
            this.Controls.Add(this.dtpTarih);
            this.Controls.Add(this.lblTarih);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHareketGirDegistirSil";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hareket Girişi / Düzenleme";
            ((System.ComponentModel.ISupportInitialize)(this.dtpTarih.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTarih.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpSaat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIslemTipi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAciklama.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAdet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFiyat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbKdv.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNetTutar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKdvTutari.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTutar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluDepo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOtomatikDekont.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMiktarKontrolu.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Loads a root stock record, its child variant records and all their barcodes from SQL Server into
 * three in-memory tables bound to two grids, then writes everything back when the user saves.
 * Barcode rows point at their owner through session keys, either "MAIN" or "VAR:" plus a variant's
 * TempKey. The save step turns those keys into real StokIDs only after any new variants are
 * inserted. The constructor must build the tables before binding events and loading data, and one
 * shared flag mutes the change handlers while code writes values itself. Saving validates the
 * data, checks other products for barcode clashes, and then deletes, inserts and updates rows,
 * optionally moves movement history and syncs card barcodes, all inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;

namespace LORBETOR._4
{
    /// <summary>
    /// Stock card editor. The main card, its barcode rows and its variants are held in memory
    /// tables until save, and all writes happen in one transaction.
    /// </summary>
    public class frmStokKarti : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// ID of the card being written. It is 0 for a new card until the root INSERT returns the
        /// generated ID. After a variant was opened it holds that variant's root, so every save
        /// writes to the root.
        /// </summary>
        private int _stokId = 0;
        /// <summary>
        /// A variant ID only when the form was opened with a variant. Otherwise 0.
        /// </summary>
        private int _baslangicVaryantStokId = 0; // Dışarıdan açıldığında odaklanacak asıl varyant
        /// <summary>
        /// The counter only grows, so keys stay unique even after rows are deleted.
        /// </summary>
        private int _tempSayac = 1; // Eklenecek yeni varyantlar için geçici benzersiz key
        /// <summary>
        /// Read on load. A card that was already a variant parent skips the movement question when
        /// saving.
        /// </summary>
        private bool _eskiVaryantAnaKartiMi = false; // Düzenleme açıldığındaki varyant durumu

        // Bellek (DataTables)
        private DataTable _dtBarkodlar = new DataTable();
        /// <summary>
        /// One row per variant. VaryantStokID is 0 for rows not yet saved, and TempKey is the value
        /// that barcode rows reference through their "VAR:" target keys.
        /// </summary>
        private DataTable _dtVaryantlar = new DataTable();
        /// <summary>
        /// Backing rows for the target lookup in the barcode grid. HedefSecenekleriniYenile clears
        /// and refills it whenever the variants or the product name change.
        /// </summary>
        private DataTable _dtHedefSecenekleri = new DataTable();

        // Silinecek kayıt ID listeleri
        private readonly List<int> _silinecekBarkodIdler = new List<int>();
        /// <summary>
        /// Saved variant IDs removed from the grid. The save deletes them, with their barcode rows,
        /// only after checking movements again inside the transaction.
        /// </summary>
        private readonly List<int> _silinecekVaryantStokIdler = new List<int>();

        // Combobox ve Repository Item Referansları
        private RepositoryItemLookUpEdit _repoBarkodHedef;
        private RepositoryItemComboBox _repoBarkodBirim;
        private RepositoryItemSpinEdit _repoBarkodCarpan;
        /// <summary>
        /// One spin editor is shared by the barcode pack-price column and by the variant price and
        /// critical stock columns. A range change here affects all of them.
        /// </summary>
        private RepositoryItemSpinEdit _repoFiyat;
        private RepositoryItemComboBox _repoRenk;
        private RepositoryItemComboBox _repoBeden;
        private RepositoryItemComboBox _repoKavala;
        /// <summary>
        /// While true, text and cell change handlers skip their side effects. Code sets it around
        /// programmatic writes to txtBarkod so the write does not echo back into the barcode table.
        /// </summary>
        private bool _yukleniyor = false; // Form yüklenirken event tetiklenmesin diye

        /// <summary>
        /// Exposes the stock ID decided by the save, through _sonKaydedilenStokId, and falls back
        /// to _stokId before any save.
        /// </summary>
        public int KaydedilenStokID
        {
            get
            {
                // Returns the ID picked during the last successful save. Before any save it
                // returns the ID being edited, which is the root's ID when a variant was opened.
                if (_sonKaydedilenStokId > 0) return _sonKaydedilenStokId;
                return _stokId;
            }
        }
        /// <summary>
        /// Assigned only after the transaction commits. A save that fails or is cancelled leaves it
        /// at 0.
        /// </summary>
        private int _sonKaydedilenStokId = 0;

        /// <summary>
        /// A stockId of 0 opens a blank new card. Any other value loads that card, or its root when
        /// it is a variant.
        /// </summary>
        public frmStokKarti(int stokId = 0)
        {
            // Creates every control that the setup methods below configure and read.
            InitializeComponent();
            _stokId = stokId;

            // Tables and grids must exist before events are bound and data is loaded, because the
            // handlers and the loader write into them.
            TablolariVeGridleriHazirla();
            OlaylariBagla();
            // Fills the category and brand drop-downs with distinct values already in use. This
            // runs before loading, so loaded text is simply set into editable combos.
            KategoriVeMarkalariYukle();

            if (_stokId > 0)
            {
                // Loading may replace _stokId with the root's ID when a variant was opened.
                StokBilgileriniYukle();
            }
            else
            {
                this.Text = "Yeni Stok Kartı";
                lblHeaderTitle.Text = "Yeni Stok Kartı Tanımlama";
                cmbUrunTipi.Text = "Ticari Mal";
                cmbBirim.Text = "Adet";
                // The text "0" parses to a VAT rate of 0 when the form is saved.
                cmbKdv.Text = "0";
                chkAktif.Checked = true;
                // The generated code is only a suggestion. If the box is emptied, a code is
                // generated again when saving.
                txtStokKodu.Text = StokDepoServisi.YeniStokKoduUret();

                // With no variants yet, this leaves only the "MAIN" entry in the target list.
                HedefSecenekleriniYenile();
                SekmeBasliklariniGuncelle();
            }
        }

        /// <summary>
        /// Defines the columns of the three memory tables, creates the grid editors and binds both
        /// grid views with explicit columns. These column names are the keys that every handler,
        /// the loader and the save step use, so renaming one here means renaming it everywhere.
        /// </summary>
        private void TablolariVeGridleriHazirla()
        {
            // Hedef Seçenekleri
            _dtHedefSecenekleri.Columns.Add("HedefAnahtar", typeof(string));
            // HedefAdi is what the lookup shows, and HedefAnahtar is the value stored in the
            // barcode row.
            _dtHedefSecenekleri.Columns.Add("HedefAdi", typeof(string));

            // Barkodlar
            _dtBarkodlar.Columns.Add("BarkodID", typeof(int));
            // Holds "MAIN" or "VAR:" plus a variant TempKey, never a database ID. The save
            // resolves it to a StokID.
            _dtBarkodlar.Columns.Add("HedefAnahtar", typeof(string));
            _dtBarkodlar.Columns.Add("Barkod", typeof(string));
            _dtBarkodlar.Columns.Add("Birim", typeof(string));
            _dtBarkodlar.Columns.Add("Carpan", typeof(decimal));
            _dtBarkodlar.Columns.Add("OzelSatisFiyati", typeof(decimal));
            // Marks the default barcode per target. The VarsayilanMi handler keeps at most one
            // ticked per key when the user ticks one.
            _dtBarkodlar.Columns.Add("VarsayilanMi", typeof(bool));
            _dtBarkodlar.Columns.Add("Aciklama", typeof(string));
            // True for saved barcodes that have movements. The editor guard and the delete button
            // both read it.
            _dtBarkodlar.Columns.Add("HareketKilitli", typeof(bool));
            // Display-only status text. It is written to the database nowhere.
            _dtBarkodlar.Columns.Add("DurumBilgi", typeof(string));

            // Varyantlar
            _dtVaryantlar.Columns.Add("VaryantStokID", typeof(int));
            // Key that exists only for this session, assigned at load or when a row is added. It
            // is written to no table.
            _dtVaryantlar.Columns.Add("TempKey", typeof(string));
            _dtVaryantlar.Columns.Add("StokKodu", typeof(string));
            _dtVaryantlar.Columns.Add("Barkod", typeof(string));
            _dtVaryantlar.Columns.Add("Renk", typeof(string));
            _dtVaryantlar.Columns.Add("Beden", typeof(string));
            _dtVaryantlar.Columns.Add("Kavala", typeof(string));
            _dtVaryantlar.Columns.Add("GorunumAdi", typeof(string));
            _dtVaryantlar.Columns.Add("AlisFiyati", typeof(decimal));
            _dtVaryantlar.Columns.Add("SatisFiyati", typeof(decimal));
            _dtVaryantlar.Columns.Add("KritikStok", typeof(decimal));
            // Balance computed at load from movements. New rows start at 0 and are not
            // recalculated until the form is reopened.
            _dtVaryantlar.Columns.Add("MevcutStok", typeof(decimal));
            _dtVaryantlar.Columns.Add("AktifMi", typeof(bool));
            // Movement count used as a lock flag by the editor guard and the delete button.
            _dtVaryantlar.Columns.Add("HareketSayisi", typeof(int));
            _dtVaryantlar.Columns.Add("DurumBilgi", typeof(string));

            // 1. Repository Items
            _repoBarkodHedef = new RepositoryItemLookUpEdit();
            // The lookup reads the live target table, so refilling that table changes the
            // drop-down contents immediately.
            _repoBarkodHedef.DataSource = _dtHedefSecenekleri;
            // The key string is stored in the cell and the name is shown. A cell whose key has no
            // matching entry shows no name from this list.
            _repoBarkodHedef.ValueMember = "HedefAnahtar";
            _repoBarkodHedef.DisplayMember = "HedefAdi";
            // NullText shows rows with no target as the main product. The save step treats an
            // empty key as "MAIN" too.
            _repoBarkodHedef.NullText = "(Ana Ürün)";
            _repoBarkodHedef.ShowHeader = false;
            _repoBarkodHedef.Columns.Add(new LookUpColumnInfo("HedefAdi", "Hedef Ürün / Varyant"));

            _repoBarkodBirim = new RepositoryItemComboBox();
            // Suggested units for barcode rows. Only "Düzine" has behaviour attached, in the
            // CellValueChanged handler.
            _repoBarkodBirim.Items.AddRange(new object[] { "Adet", "Paket", "Koli", "Kutu", "Çuval", "Teneke", "Düzine", "Palet", "Kg", "Gram", "Litre", "Metre" });

            _repoBarkodCarpan = new RepositoryItemSpinEdit();
            // The multiplier cannot be zero or negative in the grid. The save step also replaces
            // non-positive values with 1.
            _repoBarkodCarpan.MinValue = 0.0001m;
            // A pack multiplier above 100000 cannot be entered through the grid.
            _repoBarkodCarpan.MaxValue = 100000m;
            _repoBarkodCarpan.DisplayFormat.FormatType = FormatType.Numeric;
            _repoBarkodCarpan.DisplayFormat.FormatString = "0.####";

            _repoFiyat = new RepositoryItemSpinEdit();
            _repoFiyat.MinValue = 0m;
            // Price and critical stock values range from 0 to 100000000 in the grid.
            _repoFiyat.MaxValue = 100000000m;
            _repoFiyat.DisplayFormat.FormatType = FormatType.Numeric;
            _repoFiyat.DisplayFormat.FormatString = "N2";

            _repoRenk = new RepositoryItemComboBox();
            // Suggested colours only. The matrix dialog can put any text into a variant's colour.
            _repoRenk.Items.AddRange(new object[] { "SİYAH", "BEYAZ", "LACİVERT", "MAVİ", "GRİ", "ANTRASİT", "KIRMIZI", "YEŞİL", "KAHVE", "BEJ", "SARI", "TURUNCU", "STANDART" });

            _repoBeden = new RepositoryItemComboBox();
            _repoBeden.Items.AddRange(new object[] { "XS", "S", "M", "L", "XL", "XXL", "3XL", "36", "37", "38", "39", "40", "41", "42", "43", "44", "45", "46", "STANDART" });

            _repoKavala = new RepositoryItemComboBox();
            _repoKavala.Items.AddRange(new object[] { "NORMAL", "DAR KALIP", "GENİŞ KALIP", "UZUN", "KISA", "SLIM FIT", "REGULAR" });

            // An editor must be in the RepositoryItems of the GridControl whose columns use it.
            // That is why _repoFiyat is added to both grids.
            gcBarkodlar.RepositoryItems.AddRange(new RepositoryItem[] { _repoBarkodHedef, _repoBarkodBirim, _repoBarkodCarpan, _repoFiyat });
            gcVaryantlar.RepositoryItems.AddRange(new RepositoryItem[] { _repoFiyat, _repoRenk, _repoBeden, _repoKavala });

            // 2. Grid Bindings
            gcBarkodlar.DataSource = _dtBarkodlar;
            // Clears any columns already present, so the grid shows only the columns added below.
            gvBarkodlar.Columns.Clear();
            gvBarkodlar.OptionsView.ColumnAutoWidth = false;
            gvBarkodlar.RowHeight = 26;

            // The ID column stays hidden but bound. Rows created on screen carry 0 here until the
            // save inserts them.
            EkleKolon(gvBarkodlar, "BarkodID", "ID", 50, false);
            // Target column. Its lookup translates "MAIN" or "VAR:key" into the product or variant
            // name.
            EkleKolon(gvBarkodlar, "HedefAnahtar", "Bağlı Ürün / Varyant", 205, true).ColumnEdit = _repoBarkodHedef;
            var colBarkod = EkleKolon(gvBarkodlar, "Barkod", "Barkod No *", 155, true);
            colBarkod.AppearanceCell.Font = new System.Drawing.Font("Consolas", 9.5f, System.Drawing.FontStyle.Bold);
            colBarkod.AppearanceCell.Options.UseFont = true;
            EkleKolon(gvBarkodlar, "Birim", "Birim / Paket", 105, true).ColumnEdit = _repoBarkodBirim;
            var colCarpan = EkleKolon(gvBarkodlar, "Carpan", "Çarpan (İç Adet)", 115, true);
            colCarpan.ColumnEdit = _repoBarkodCarpan;
            colCarpan.ToolTip = "Örn: Tekli ürün için 1, 12'li Koli barkodu için 12 giriniz.";
            // Special price for this barcode. The save writes it as entered, and a null becomes 0.
            var colPaketFiyat = EkleKolon(gvBarkodlar, "OzelSatisFiyati", "Özel Paket Fiyatı", 120, true);
            colPaketFiyat.ColumnEdit = _repoFiyat;
            colPaketFiyat.DisplayFormat.FormatType = FormatType.Numeric;
            colPaketFiyat.DisplayFormat.FormatString = "N2";
            // A price of 0 means no special pack price. Any other value overrides the computed
            // price for that barcode.
            colPaketFiyat.ToolTip = "0 bırakılırsa otomatik (Çarpan × Birim Satış Fiyatı) uygulanır.";
            EkleKolon(gvBarkodlar, "VarsayilanMi", "Ana Barkod", 80, true);
            EkleKolon(gvBarkodlar, "Aciklama", "Açıklama (Örn: 12'li Koli)", 170, true);
            // Hidden lock flag. It is set on load and is false for rows created on screen.
            EkleKolon(gvBarkodlar, "HareketKilitli", "Kilit", 50, false);
            // Visible but not editable, because the code writes the status text.
            var colBarkodDurum = EkleKolon(gvBarkodlar, "DurumBilgi", "Hareket / Kilit Durumu", 145, true, false);
            colBarkodDurum.AppearanceCell.ForeColor = System.Drawing.Color.DimGray;
            colBarkodDurum.AppearanceCell.Options.UseForeColor = true;

            // Varyant Grid
            gcVaryantlar.DataSource = _dtVaryantlar;
            gvVaryantlar.Columns.Clear();
            gvVaryantlar.OptionsView.ColumnAutoWidth = false;
            // The footer is needed for the stock sum on the balance column below.
            gvVaryantlar.OptionsView.ShowFooter = true;
            gvVaryantlar.RowHeight = 26;

            // Hidden ID. A value of 0 tells the save to INSERT this variant rather than UPDATE it.
            EkleKolon(gvVaryantlar, "VaryantStokID", "ID", 50, false);
            // Hidden TempKey. It is the link between a variant row and its barcode rows.
            EkleKolon(gvVaryantlar, "TempKey", "Key", 50, false);
            EkleKolon(gvVaryantlar, "StokKodu", "Varyant Kodu", 115, true);
            var colVarBarkod = EkleKolon(gvVaryantlar, "Barkod", "Barkod (Opsiyonel)", 135, true);
            colVarBarkod.AppearanceCell.Font = new System.Drawing.Font("Consolas", 9f, System.Drawing.FontStyle.Regular);
            colVarBarkod.AppearanceCell.Options.UseFont = true;
            EkleKolon(gvVaryantlar, "Renk", "Renk", 105, true).ColumnEdit = _repoRenk;
            EkleKolon(gvVaryantlar, "Beden", "Beden / Boyut", 105, true).ColumnEdit = _repoBeden;
            EkleKolon(gvVaryantlar, "Kavala", "Kavala / Özellik", 110, true).ColumnEdit = _repoKavala;
            // Read-only. It is rebuilt from the product name and the row's colour, size and fit
            // whenever any of them change, and again at save.
            var colVarGorunum = EkleKolon(gvVaryantlar, "GorunumAdi", "Liste Görünüm Adı (Otomatik)", 230, true, false);
            colVarGorunum.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold);
            colVarGorunum.AppearanceCell.ForeColor = System.Drawing.Color.FromArgb(30, 64, 175);
            colVarGorunum.AppearanceCell.Options.UseFont = true;
            colVarGorunum.AppearanceCell.Options.UseForeColor = true;
            var colVarAlis = EkleKolon(gvVaryantlar, "AlisFiyati", "Alış Fiyatı", 95, true);
            colVarAlis.ColumnEdit = _repoFiyat;
            colVarAlis.DisplayFormat.FormatType = FormatType.Numeric;
            colVarAlis.DisplayFormat.FormatString = "N2";

            var colVarSatis = EkleKolon(gvVaryantlar, "SatisFiyati", "Satış Fiyatı", 95, true);
            colVarSatis.ColumnEdit = _repoFiyat;
            colVarSatis.DisplayFormat.FormatType = FormatType.Numeric;
            colVarSatis.DisplayFormat.FormatString = "N2";

            var colVarKritik = EkleKolon(gvVaryantlar, "KritikStok", "Kritik Stok", 85, true);
            colVarKritik.ColumnEdit = _repoFiyat;
            colVarKritik.DisplayFormat.FormatType = FormatType.Numeric;
            colVarKritik.DisplayFormat.FormatString = "N2";

            // Read-only, because the balance comes only from movement rows.
            var colVarMevcut = EkleKolon(gvVaryantlar, "MevcutStok", "Mevcut Stok", 95, true, false);
            colVarMevcut.DisplayFormat.FormatType = FormatType.Numeric;
            colVarMevcut.DisplayFormat.FormatString = "N2";
            // The footer total adds the per-variant balances read from movements.
            colVarMevcut.Summary.Add(DevExpress.Data.SummaryItemType.Sum, "MevcutStok", "Top: {0:N2}");

            EkleKolon(gvVaryantlar, "AktifMi", "Aktif", 55, true);
            // Hidden. The editor guard and the delete button read this count.
            EkleKolon(gvVaryantlar, "HareketSayisi", "HareketSayisi", 50, false);
            var colVarDurum = EkleKolon(gvVaryantlar, "DurumBilgi", "Durum", 140, true, false);
            colVarDurum.AppearanceCell.ForeColor = System.Drawing.Color.DimGray;
            colVarDurum.AppearanceCell.Options.UseForeColor = true;
        }

        /// <summary>
        /// Adds a bound column. allowEdit false makes a visible read-only column, which is used for
        /// computed fields.
        /// </summary>
        private static DevExpress.XtraGrid.Columns.GridColumn EkleKolon(GridView view, string fieldName, string caption, int width, bool visible, bool allowEdit = true)
        {
            // AddField creates a column bound to the given table field. The column is returned so
            // callers can attach editors, formats or tooltips.
            var col = view.Columns.AddField(fieldName);
            col.Caption = caption;
            col.Width = width;
            col.Visible = visible;
            col.OptionsColumn.AllowEdit = allowEdit;
            return col;
        }

        /// <summary>
        /// Wires the button and grid handlers. The constructor calls it once, after the tables
        /// exist. A second call would attach every handler twice.
        /// </summary>
        private void OlaylariBagla()
        {
            // Replaces whatever code is in the box with a freshly generated one.
            btnKodUret.Click += (s, e) => {
                txtStokKodu.Text = StokDepoServisi.YeniStokKoduUret();
            };

            btnAnaBarkodUret.Click += (s, e) => {
                // The generator gets no connection and a set of every barcode now on screen, so it
                // avoids values that are not saved yet.
                string uretilen = StokDepoServisi.YeniEan13BarkodUret(null, EkrandakiTumBarkodlariTopla());
                txtBarkod.Text = uretilen;
                // Setting Text in code does not raise Validated, so the new value is copied into
                // the barcode table here.
                AnaBarkoduTabloyaYansit(uretilen);
            };

            // Validated runs when focus leaves the box. An emptied box changes nothing in the
            // table.
            txtBarkod.Validated += (s, e) => {
                if (!_yukleniyor && !string.IsNullOrWhiteSpace(txtBarkod.Text))
                {
                    AnaBarkoduTabloyaYansit(txtBarkod.Text.Trim());
                }
            };

            // A new product name changes every variant display name and the "(Ana Ürün)" caption
            // in the target list.
            txtStokAdi.EditValueChanged += (s, e) => {
                if (_yukleniyor) return;
                TumVaryantGorunumAdlariniGuncelle();
                HedefSecenekleriniYenile();
            };

            btnBarkodEkle.Click += BtnBarkodEkle_Click;
            btnBarkodSil.Click += BtnBarkodSil_Click;
            btnBarkodEan13Uret.Click += BtnBarkodEan13Uret_Click;

            // Saved barcodes with movements keep their number, multiplier and target locked. Unit,
            // price, default flag and description stay editable.
            gvBarkodlar.ShowingEditor += (s, e) => {
                // The handler reads the focused row, because the editor opens on the focused cell.
                DataRow row = gvBarkodlar.GetFocusedDataRow();
                if (row == null) return;
                // A missing lock value counts as unlocked.
                bool kilitli = row["HareketKilitli"] != DBNull.Value && Convert.ToBoolean(row["HareketKilitli"]);
                if (kilitli && (gvBarkodlar.FocusedColumn.FieldName == "Barkod" || gvBarkodlar.FocusedColumn.FieldName == "Carpan" || gvBarkodlar.FocusedColumn.FieldName == "HedefAnahtar"))
                {
                    e.Cancel = true;
                }
            };

            gvBarkodlar.CellValueChanged += (s, e) => {
                if (_yukleniyor) return;
                DataRow row = gvBarkodlar.GetDataRow(e.RowHandle);
                if (row == null) return;

                // Only unit changes and default-flag changes have side effects. Edits to other
                // columns only store the value.
                if (e.Column.FieldName == "Birim")
                {
                    string birim = row["Birim"]?.ToString() ?? "Adet";
                    decimal carpan = row["Carpan"] != DBNull.Value ? Convert.ToDecimal(row["Carpan"]) : 1;

                    // Düzine seçildiyse ve çarpan hala 1 ise otomatik 12'ye çek
                    if (string.Equals(birim, "Düzine", StringComparison.OrdinalIgnoreCase) && carpan == 1)
                    {
                        // Only a multiplier still at 1 is replaced, so a value the user typed is
                        // kept. Switching away from Düzine later leaves the 12 in place.
                        row["Carpan"] = 12m;
                    }
                }
                else if (e.Column.FieldName == "VarsayilanMi")
                {
                    // Only one default barcode per target. Ticking one clears the others under the
                    // same key. A default on "MAIN" is also copied to the main barcode box.
                    if (row["VarsayilanMi"] != DBNull.Value && Convert.ToBoolean(row["VarsayilanMi"]))
                    {
                        // The key of the row just ticked decides which other rows lose their
                        // default flag.
                        string hedef = row["HedefAnahtar"]?.ToString() ?? "MAIN";
                        foreach (DataRow other in _dtBarkodlar.Rows)
                        {
                            if (other != row && string.Equals(other["HedefAnahtar"]?.ToString(), hedef, StringComparison.OrdinalIgnoreCase))
                                other["VarsayilanMi"] = false;
                        }
                        // The comparison with "MAIN" is exact here, while the loop above ignores
                        // letter case.
                        if (hedef == "MAIN")
                        {
                            string b = row["Barkod"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(b))
                            {
                                // The flag stops the write to txtBarkod from pushing the value
                                // back into the table.
                                _yukleniyor = true;
                                txtBarkod.Text = b.Trim();
                                _yukleniyor = false;
                            }
                        }
                    }
                }
            };

            btnVaryantEkle.Click += BtnVaryantEkle_Click;
            btnVaryantSil.Click += BtnVaryantSil_Click;
            btnHizliMatris.Click += BtnHizliMatris_Click;
            btnVaryantBarkodUret.Click += BtnVaryantBarkodUret_Click;

            // A saved variant with movements and a barcode cannot have its barcode edited. A
            // variant with movements but no barcode can still get one.
            gvVaryantlar.ShowingEditor += (s, e) => {
                // The guard reads the focused row's saved ID, movement count and current barcode.
                DataRow row = gvVaryantlar.GetFocusedDataRow();
                if (row == null) return;
                // Rows not yet saved have ID 0 and are never locked by this guard.
                int vId = row["VaryantStokID"] != DBNull.Value ? Convert.ToInt32(row["VaryantStokID"]) : 0;
                // Load stores at least 1 here for any locked variant, so this count also covers
                // barcode-only locks.
                int hareketSayisi = row["HareketSayisi"] != DBNull.Value ? Convert.ToInt32(row["HareketSayisi"]) : 0;
                string barkod = row["Barkod"]?.ToString() ?? "";
                if (vId > 0 && hareketSayisi > 0 && gvVaryantlar.FocusedColumn.FieldName == "Barkod" && !string.IsNullOrWhiteSpace(barkod))
                {
                    e.Cancel = true;
                }
            };

            // Reacts only to edits made on screen. Load and code writes are muted by _yukleniyor.
            gvVaryantlar.CellValueChanged += (s, e) => {
                if (_yukleniyor) return;
                DataRow row = gvVaryantlar.GetDataRow(e.RowHandle);
                if (row == null) return;
                // Price, code and active edits fall through without side effects.
                if (e.Column.FieldName == "Renk" || e.Column.FieldName == "Beden" || e.Column.FieldName == "Kavala")
                {
                    // Changing colour, size or fit rebuilds the display name and refreshes the
                    // barcode target list, so the lookup shows the new name.
                    row["GorunumAdi"] = StokDepoServisi.VaryantGorunumAdiOlustur(txtStokAdi.Text, row["Renk"]?.ToString(), row["Beden"]?.ToString(), row["Kavala"]?.ToString());
                    // Variant names are also the lookup captions, so the target list is rebuilt
                    // after each attribute change.
                    HedefSecenekleriniYenile();
                }
            };
        }

        /// <summary>
        /// Collects every barcode on screen, case-insensitively, so the generator avoids values
        /// that are not saved yet.
        /// </summary>
        private HashSet<string> EkrandakiTumBarkodlariTopla()
        {
            // The set ignores case and trims values, so " abc" in the box and "ABC" in a grid
            // count as one barcode.
            var liste = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrWhiteSpace(txtBarkod.Text)) liste.Add(txtBarkod.Text.Trim());

            foreach (DataRow r in _dtBarkodlar.Rows)
            {
                // Deleted rows are skipped, because reading fields of a Deleted row would throw.
                if (r.RowState == DataRowState.Deleted) continue;
                if (!string.IsNullOrWhiteSpace(r["Barkod"]?.ToString())) liste.Add(r["Barkod"].ToString().Trim());
            }
            foreach (DataRow r in _dtVaryantlar.Rows)
            {
                if (r.RowState == DataRowState.Deleted) continue;
                if (!string.IsNullOrWhiteSpace(r["Barkod"]?.ToString())) liste.Add(r["Barkod"].ToString().Trim());
            }
            return liste;
        }

        /// <summary>
        /// Writes the main barcode to the main default row unless that row is locked. With no
        /// default row, a row is created only while there are no variants, because a card with
        /// variants keeps its main barcode on the first variant instead.
        /// </summary>
        private void AnaBarkoduTabloyaYansit(string barkod)
        {
            if (string.IsNullOrWhiteSpace(barkod)) return;
            // Finds the first live row that targets "MAIN" and is flagged as default. Other MAIN
            // rows are not considered.
            DataRow row = _dtBarkodlar.AsEnumerable().FirstOrDefault(r => r.RowState != DataRowState.Deleted && string.Equals(r["HedefAnahtar"]?.ToString(), "MAIN", StringComparison.OrdinalIgnoreCase) && r["VarsayilanMi"] != DBNull.Value && Convert.ToBoolean(r["VarsayilanMi"]));
            if (row != null)
            {
                bool kilitli = row["HareketKilitli"] != DBNull.Value && Convert.ToBoolean(row["HareketKilitli"]);
                // A locked row keeps its stored value, even though the box now shows another
                // number.
                if (!kilitli) row["Barkod"] = barkod;
            }
            else
            {
                // When variants exist and no default MAIN row is present, no row is added here.
                if (_dtVaryantlar.Rows.Count == 0)
                {
                    DataRow r = _dtBarkodlar.NewRow();
                    r["BarkodID"] = 0;
                    r["HedefAnahtar"] = "MAIN";
                    r["Barkod"] = barkod;
                    // A created row takes the card's main unit, or "Adet" when the unit box is
                    // empty.
                    r["Birim"] = string.IsNullOrWhiteSpace(cmbBirim.Text) ? "Adet" : cmbBirim.Text.Trim();
                    r["Carpan"] = 1.0m;
                    r["OzelSatisFiyati"] = 0m;
                    r["VarsayilanMi"] = true;
                    r["Aciklama"] = "Ana Barkod";
                    r["HareketKilitli"] = false;
                    r["DurumBilgi"] = "Yeni";
                    _dtBarkodlar.Rows.Add(r);
                    SekmeBasliklariniGuncelle();
                }
            }
        }

        /// <summary>
        /// Rebuilds the barcode target list. "MAIN" always comes first, followed by one "VAR:key"
        /// entry per live variant. A variant with no display name shows its key instead.
        /// </summary>
        private void HedefSecenekleriniYenile()
        {
            // Clearing first means a deleted variant's entry disappears from the lookup.
            _dtHedefSecenekleri.Rows.Clear();
            // The MAIN caption includes the product name when one is typed.
            string anaAd = string.IsNullOrWhiteSpace(txtStokAdi.Text) ? "(Ana Ürün)" : "(Ana Ürün) " + txtStokAdi.Text.Trim();
            _dtHedefSecenekleri.Rows.Add("MAIN", anaAd);

            foreach (DataRow var in _dtVaryantlar.Rows)
            {
                if (var.RowState == DataRowState.Deleted) continue;
                // Rows without a TempKey get no entry, so barcode rows cannot target them.
                string tKey = var["TempKey"]?.ToString() ?? "";
                string gorunum = var["GorunumAdi"]?.ToString() ?? "";
                if (!string.IsNullOrWhiteSpace(tKey))
                    _dtHedefSecenekleri.Rows.Add("VAR:" + tKey, string.IsNullOrWhiteSpace(gorunum) ? tKey : gorunum);
            }
        }

        /// <summary>
        /// Rebuilds every live variant's display name from the current product name and that row's
        /// colour, size and fit. It runs on a name change and again at save.
        /// </summary>
        private void TumVaryantGorunumAdlariniGuncelle()
        {
            string ana = txtStokAdi.Text?.Trim() ?? "";
            foreach (DataRow r in _dtVaryantlar.Rows)
            {
                if (r.RowState == DataRowState.Deleted) continue;
                // Each name comes from the same builder that the save uses, so the grid shows
                // exactly what will be written.
                r["GorunumAdi"] = StokDepoServisi.VaryantGorunumAdiOlustur(ana, r["Renk"]?.ToString(), r["Beden"]?.ToString(), r["Kavala"]?.ToString());
            }
        }

        /// <summary>
        /// The tab titles show counts. Barcode rows with an empty value are not counted.
        /// </summary>
        private void SekmeBasliklariniGuncelle()
        {
            // Counts live barcode rows that have a value, so a new blank row does not raise the
            // count.
            int brk = _dtBarkodlar.AsEnumerable().Count(r => r.RowState != DataRowState.Deleted && !string.IsNullOrWhiteSpace(r["Barkod"]?.ToString()));
            // Counts every live variant, including rows that are still blank.
            int varC = _dtVaryantlar.AsEnumerable().Count(r => r.RowState != DataRowState.Deleted);

            // The extra spaces pad the tab captions.
            tabBarkodlar.Text = brk > 0 ? $"  Çoklu Barkod & Birimler ({brk})  " : "  Çoklu Barkod & Birimler  ";
            tabVaryantlar.Text = varC > 0 ? $"  Varyant Matrisi ({varC})  " : "  Varyant Matrisi (Renk / Beden / Kavala)  ";
        }

        /// <summary>Veritabanındaki mevcut kategorileri ve markaları getirir</summary>
        private void KategoriVeMarkalariYukle()
        {
            // Any failure while filling the lists is swallowed. The lists stay as far as they were
            // filled and the form still opens.
            try
            {
                // Opens its own connection, separate from the loader, because it runs for new
                // cards too.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // Kategoriler
                    cmbKategori.Properties.Items.Clear();
                    // Returns each non-blank category once, in sorted order.
                    string katSql = "SELECT DISTINCT Kategori FROM dbo.Stoklar WHERE Kategori IS NOT NULL AND LTRIM(RTRIM(Kategori)) <> '' ORDER BY Kategori";
                    // Reader and command are closed before the brand query reuses the same
                    // connection.
                    using (SqlCommand cmd = new SqlCommand(katSql, conn))
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read()) cmbKategori.Properties.Items.Add(dr[0].ToString());
                    }

                    // Markalar
                    cmbMarka.Properties.Items.Clear();
                    string marSql = "SELECT DISTINCT Marka FROM dbo.Stoklar WHERE Marka IS NOT NULL AND LTRIM(RTRIM(Marka)) <> '' ORDER BY Marka";
                    using (SqlCommand cmd = new SqlCommand(marSql, conn))
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read()) cmbMarka.Properties.Items.Add(dr[0].ToString());
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills the form in four steps on one connection: resolve the root, read the root card,
        /// read the variants with balances and locks, then read the barcodes of the root and its
        /// variants. _yukleniyor stays true throughout, so text and grid handlers ignore the writes
        /// made here.
        /// </summary>
        private void StokBilgileriniYukle()
        {
            // Set before any control is filled, so the name box and grid handlers do not react to
            // loaded values.
            _yukleniyor = true;
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // 1. Asıl güncellenecek kök/ana stok kartını tespit et
                    using (SqlCommand cmdAnaCek = new SqlCommand("SELECT AnaStokID FROM dbo.Stoklar WHERE StokID = @id", conn))
                    {
                        cmdAnaCek.Parameters.AddWithValue("@id", _stokId);
                        // ExecuteScalar returns null when no row matches and DBNull when AnaStokID
                        // is null. Both cases mean the ID is already a root.
                        object anaStokIdObj = cmdAnaCek.ExecuteScalar();
                        // Opening a variant card edits its root instead. The variant ID is kept so
                        // its grid row can be focused and returned after saving.
                        if (anaStokIdObj != null && anaStokIdObj != DBNull.Value && Convert.ToInt32(anaStokIdObj) > 0)
                        {
                            // Bu bir varyant kartı, odaklanma hedefi olarak sakla ve kök ana karta ışınlan
                            _baslangicVaryantStokId = _stokId;
                            // From here on every query and the later save use the root's ID.
                            _stokId = Convert.ToInt32(anaStokIdObj);
                        }
                    }

                    // 2. Ana stok kaydını yükle
                    string sqlAna = @"
                    SELECT StokKodu, Barkod, StokAdi, KisaAd, UrunTipi, Kategori, Marka, Model, Sezon,
                           Birim, RafKodu, AlisFiyati, SatisFiyati, KdvOrani, KritikStok, Notlar,
                           AktifMi, ISNULL(SatisaKapali, 0) AS SatisaKapali, ISNULL(AlisaKapali, 0) AS AlisaKapali,
                           ISNULL(ETicareteKapali, 0) AS ETicareteKapali, ISNULL(NegatifStokIzni, 0) AS NegatifStokIzni,
                           ISNULL(AgirlikKg, 0) AS AgirlikKg, ISNULL(HacimDesi, 0) AS HacimDesi,
                           ISNULL(VaryantAnaKartiMi, 0) AS VaryantAnaKartiMi
                    FROM dbo.Stoklar
                    WHERE StokID = @id";

                    // Reads the root card. Nullable flags and measures come back as 0 through
                    // ISNULL in the query.
                    using (SqlCommand cmd = new SqlCommand(sqlAna, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", _stokId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // When the ID matches no row, the fields keep their designer values
                            // and the grids are still filled from the queries below.
                            if (dr.Read())
                            {
                                // DBNull.ToString returns an empty string, so null text columns
                                // show as blank boxes.
                                txtStokKodu.Text = dr["StokKodu"]?.ToString() ?? "";
                                txtBarkod.Text = dr["Barkod"]?.ToString() ?? "";
                                txtStokAdi.Text = dr["StokAdi"]?.ToString() ?? "";
                                txtKisaAd.Text = dr["KisaAd"]?.ToString() ?? "";
                                // Empty product type and unit fall back to the same defaults that
                                // a new card uses.
                                cmbUrunTipi.Text = string.IsNullOrWhiteSpace(dr["UrunTipi"]?.ToString()) ? "Ticari Mal" : dr["UrunTipi"].ToString();
                                cmbKategori.Text = dr["Kategori"]?.ToString() ?? "";
                                cmbMarka.Text = dr["Marka"]?.ToString() ?? "";
                                txtModel.Text = dr["Model"]?.ToString() ?? "";
                                txtSezon.Text = dr["Sezon"]?.ToString() ?? "";
                                cmbBirim.Text = string.IsNullOrWhiteSpace(dr["Birim"]?.ToString()) ? "Adet" : dr["Birim"].ToString();
                                txtRafKodu.Text = dr["RafKodu"]?.ToString() ?? "";
                                spnAlisFiyat.Value = dr["AlisFiyati"] != DBNull.Value ? Convert.ToDecimal(dr["AlisFiyati"]) : 0m;
                                spnSatisFiyat.Value = dr["SatisFiyati"] != DBNull.Value ? Convert.ToDecimal(dr["SatisFiyati"]) : 0m;
                                // The rate is formatted with invariant culture and up to two
                                // decimals, so 18.50 shows as "18.5" and 20 shows as "20".
                                cmbKdv.Text = (dr["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(dr["KdvOrani"]) : 0m).ToString("0.##", CultureInfo.InvariantCulture);
                                spnKritikStok.Value = dr["KritikStok"] != DBNull.Value ? Convert.ToDecimal(dr["KritikStok"]) : 0m;
                                memoNotlar.Text = dr["Notlar"]?.ToString() ?? "";
                                // A null active flag counts as active.
                                chkAktif.Checked = dr["AktifMi"] == DBNull.Value || Convert.ToBoolean(dr["AktifMi"]);
                                // These columns cannot be null here because of the ISNULL in the
                                // SELECT, so a direct conversion is used.
                                chkSatisaKapali.Checked = Convert.ToBoolean(dr["SatisaKapali"]);
                                chkAlisaKapali.Checked = Convert.ToBoolean(dr["AlisaKapali"]);
                                chkETicareteKapali.Checked = Convert.ToBoolean(dr["ETicareteKapali"]);
                                chkNegatifStokIzni.Checked = Convert.ToBoolean(dr["NegatifStokIzni"]);
                                spnAgirlikKg.Value = Convert.ToDecimal(dr["AgirlikKg"]);
                                spnHacimDesi.Value = Convert.ToDecimal(dr["HacimDesi"]);

                                // Remembered so the save can tell a card that was already a
                                // variant parent from a plain card that is becoming one.
                                _eskiVaryantAnaKartiMi = Convert.ToBoolean(dr["VaryantAnaKartiMi"]);

                                // The window and header titles use the name as loaded. Later edits
                                // to the name do not update them.
                                this.Text = "Stok Kartı Düzenle - " + txtStokAdi.Text;
                                lblHeaderTitle.Text = "Stok Kartı: " + txtStokAdi.Text;
                            }
                        }
                    }

                    // 3. Bağlı Ürün / Varyant Satırlarını Yükle
                    _dtVaryantlar.Rows.Clear();
                    // Maps each variant's StokID to its session key. The barcode step uses it to
                    // turn StokIDs back into "VAR:" targets.
                    var tempKeyMap = new Dictionary<int, string>();
                    // The balance subquery adds GİRİŞ quantities and subtracts ÇIKIŞ quantities.
                    // Any other direction adds 0. For example, 10 in and 3 out give 7.
                    string sqlVarlar = @"
                    SELECT s.StokID, s.StokKodu, s.Barkod, s.StokAdi,
                           s.VaryantRenk, s.VaryantBeden, s.VaryantKavala,
                           s.AlisFiyati, s.SatisFiyati, s.KritikStok, s.AktifMi,
                           ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END)
                                   FROM dbo.StokHareketleri sh WHERE sh.StokID = s.StokID), 0) AS MevcutStok
                    FROM dbo.Stoklar s
                    WHERE s.AnaStokID = @anaId
                    ORDER BY s.StokID ASC";

                    // Only direct children of the root are read, oldest first, which also fixes
                    // which variant counts as the first one.
                    using (SqlCommand cmdV = new SqlCommand(sqlVarlar, conn))
                    {
                        cmdV.Parameters.AddWithValue("@anaId", _stokId);
                        using (SqlDataAdapter adV = new SqlDataAdapter(cmdV))
                        {
                            DataTable dtV = new DataTable();
                            // The rows are buffered into a table first, so the open connection is
                            // free for the per-row lock queries below.
                            adV.Fill(dtV);
                            foreach (DataRow row in dtV.Rows)
                            {
                                // The database ID. Barcode rows and the save both find this
                                // variant through it.
                                int vId = Convert.ToInt32(row["StokID"]);
                                // Loaded variants get session-only keys "V1", "V2", and so on,
                                // from the same counter used for new rows. Loaded and new rows
                                // therefore never share a key.
                                string tKey = "V" + (_tempSayac++).ToString();
                                tempKeyMap[vId] = tKey;

                                // Movement and barcode checks run per variant on the open
                                // connection, so a large matrix costs two queries per row on load.
                                int hareketSayisi = StokDepoServisi.StokHareketSayisiGetir(vId, conn);
                                bool barkodKilitli = StokDepoServisi.BarkodHareketVarMi(vId, row["Barkod"]?.ToString(), conn);
                                // A variant is locked when either the card has movements or its
                                // own barcode has movements.
                                bool kilitli = hareketSayisi > 0 || barkodKilitli;

                                DataRow nr = _dtVaryantlar.NewRow();
                                nr["VaryantStokID"] = vId;
                                nr["TempKey"] = tKey;
                                nr["StokKodu"] = row["StokKodu"]?.ToString() ?? "";
                                nr["Barkod"] = row["Barkod"]?.ToString() ?? "";
                                nr["Renk"] = row["VaryantRenk"]?.ToString() ?? "";
                                nr["Beden"] = row["VaryantBeden"]?.ToString() ?? "";
                                nr["Kavala"] = row["VaryantKavala"]?.ToString() ?? "";
                                // The name is taken as stored, not rebuilt, so the grid shows what
                                // the database holds until an attribute or the product name
                                // changes.
                                nr["GorunumAdi"] = row["StokAdi"]?.ToString() ?? "";
                                nr["AlisFiyati"] = row["AlisFiyati"] != DBNull.Value ? Convert.ToDecimal(row["AlisFiyati"]) : 0m;
                                nr["SatisFiyati"] = row["SatisFiyati"] != DBNull.Value ? Convert.ToDecimal(row["SatisFiyati"]) : 0m;
                                nr["KritikStok"] = row["KritikStok"] != DBNull.Value ? Convert.ToDecimal(row["KritikStok"]) : 0m;
                                nr["MevcutStok"] = row["MevcutStok"] != DBNull.Value ? Convert.ToDecimal(row["MevcutStok"]) : 0m;
                                // A null active flag counts as active, as it does for the root.
                                nr["AktifMi"] = row["AktifMi"] == DBNull.Value || Convert.ToBoolean(row["AktifMi"]);
                                // A variant locked only by a barcode movement still gets a count
                                // of at least 1. The editor and delete checks then treat it as
                                // locked.
                                nr["HareketSayisi"] = kilitli ? Math.Max(1, hareketSayisi) : 0;
                                // Status text only. The lock itself is the count in HareketSayisi.
                                nr["DurumBilgi"] = kilitli ? "🔒 Hareketli (Silinemez)" : "Kayıtlı";
                                _dtVaryantlar.Rows.Add(nr);
                            }
                        }
                    }

                    // The target list is built before the barcodes load, so their "VAR:" keys
                    // already have captions in the lookup.
                    HedefSecenekleriniYenile();

                    // 4. Barkodlar — Ana + tüm varyant barkodlarını çek
                    _dtBarkodlar.Rows.Clear();
                    // The barcode query covers the root plus every loaded variant. The IN list
                    // contains only integers taken from the database.
                    var idListe = new List<int> { _stokId };
                    // The keys of the map are the variant StokIDs, so the list becomes the root
                    // plus each loaded variant.
                    idListe.AddRange(tempKeyMap.Keys);
                    // For example, root 12 with variants 40 and 41 gives "12,40,41".
                    string idStr = string.Join(",", idListe);

                    // Root barcodes sort first, then default rows, then by ID, which fixes the row
                    // order in the grid.
                    string sqlB = $@"
                    SELECT BarkodID, StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama
                    FROM dbo.StokBarkodlari
                    WHERE StokID IN ({idStr})
                    ORDER BY CASE WHEN StokID = {_stokId} THEN 0 ELSE 1 END, VarsayilanMi DESC, BarkodID ASC";

                    using (SqlCommand cmdB = new SqlCommand(sqlB, conn))
                    using (SqlDataAdapter adB = new SqlDataAdapter(cmdB))
                    {
                        DataTable dtB = new DataTable();
                        adB.Fill(dtB);
                        foreach (DataRow row in dtB.Rows)
                        {
                            int bId = Convert.ToInt32(row["BarkodID"]);
                            int sId = Convert.ToInt32(row["StokID"]);
                            string barkodVal = row["Barkod"]?.ToString() ?? "";
                            // One movement query runs per barcode row, with the row's own StokID
                            // and value.
                            bool kilitli = StokDepoServisi.BarkodHareketVarMi(sId, barkodVal, conn);

                            string targetKey;
                            // A barcode whose StokID matches no loaded variant is shown under the
                            // main product rather than dropped.
                            if (sId == _stokId) targetKey = "MAIN";
                            else targetKey = tempKeyMap.TryGetValue(sId, out string tk) ? "VAR:" + tk : "MAIN";

                            DataRow br = _dtBarkodlar.NewRow();
                            br["BarkodID"] = bId;
                            br["HedefAnahtar"] = targetKey;
                            br["Barkod"] = barkodVal;
                            // An empty unit shows as "Adet". A null multiplier shows as 1.
                            br["Birim"] = string.IsNullOrWhiteSpace(row["Birim"]?.ToString()) ? "Adet" : row["Birim"].ToString();
                            br["Carpan"] = row["Carpan"] != DBNull.Value ? Convert.ToDecimal(row["Carpan"]) : 1.0m;
                            br["OzelSatisFiyati"] = row["OzelSatisFiyati"] != DBNull.Value ? Convert.ToDecimal(row["OzelSatisFiyati"]) : 0m;
                            // A null default flag counts as not default.
                            br["VarsayilanMi"] = row["VarsayilanMi"] != DBNull.Value && Convert.ToBoolean(row["VarsayilanMi"]);
                            br["Aciklama"] = row["Aciklama"]?.ToString() ?? "";
                            br["HareketKilitli"] = kilitli;
                            br["DurumBilgi"] = kilitli ? "🔒 Hareketli (Silinemez)" : "Kayıtlı";
                            _dtBarkodlar.Rows.Add(br);
                        }
                    }

                    // Ana ürün barkod hareket kilidi (tabloya yüklendikten sonra tek seferlik kontrol ediyoruz)
                    if (!string.IsNullOrWhiteSpace(txtBarkod.Text))
                    {
                        // Checked against the root's ID. Only the main box is locked by this,
                        // while barcode rows carry their own flags.
                        bool anaBarkodKilitli = StokDepoServisi.BarkodHareketVarMi(_stokId, txtBarkod.Text, conn);
                        if (anaBarkodKilitli)
                        {
                            // Read-only blocks typing. The generate button is disabled as well so
                            // code cannot replace the value either.
                            txtBarkod.Properties.ReadOnly = true;
                            txtBarkod.ToolTip = "Bu ürüne ait hareket kaydı bulunduğu için ana barkod değiştirilemez / silinemez.";
                            btnAnaBarkodUret.Enabled = false;
                        }
                    }

                    // Tab counts reflect the loaded rows.
                    SekmeBasliklariniGuncelle();

                    // Listelerken tıklanan varyantın olduğu satırı focus et
                    if (_baslangicVaryantStokId > 0)
                    {
                        // LocateByValue returns a negative handle when the row is not found, and
                        // the focus is then left unchanged.
                        int handle = gvVaryantlar.LocateByValue("VaryantStokID", _baslangicVaryantStokId);
                        // Row handles from LocateByValue follow the grid's current sort order.
                        if (handle >= 0) gvVaryantlar.FocusedRowHandle = handle;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an error the form stays open with whatever was filled before the failure.
                DevExpress.XtraEditors.XtraMessageBox.Show("Stok bilgileri yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The flag is cleared in finally so a load error does not leave grid and text
                // events muted for the rest of the session.
                _yukleniyor = false;
            }
        }

        /// <summary>
        /// Adds an empty barcode row and opens its Barkod cell for typing.
        /// </summary>
        private void BtnBarkodEkle_Click(object sender, EventArgs e)
        {
            // Closing the editor and posting the row first makes the table reflect the cell the
            // user was editing.
            gvBarkodlar.CloseEditor();
            gvBarkodlar.UpdateCurrentRow();

            // A new row targets the first live variant when variants exist, otherwise the main
            // product. It becomes the default only if its target has no row yet.
            string varsayilanHedef = "MAIN";
            // Rows.Count includes no deleted rows, because deletions in this form are always
            // followed by AcceptChanges.
            if (_dtVaryantlar.Rows.Count > 0)
            {
                DataRow ilkVar = _dtVaryantlar.AsEnumerable().FirstOrDefault(r => r.RowState != DataRowState.Deleted);
                if (ilkVar != null) varsayilanHedef = "VAR:" + ilkVar["TempKey"]?.ToString();
            }

            // For example, with variant V1 already owning one barcode row, a second row added for
            // V1 is not flagged as default.
            bool makeDefault = !_dtBarkodlar.AsEnumerable().Any(r => r.RowState != DataRowState.Deleted && string.Equals(r["HedefAnahtar"]?.ToString(), varsayilanHedef, StringComparison.OrdinalIgnoreCase));

            DataRow nr = _dtBarkodlar.NewRow();
            nr["BarkodID"] = 0;
            nr["HedefAnahtar"] = varsayilanHedef;
            nr["Barkod"] = "";
            // A new row takes the card's main unit, or "Adet".
            nr["Birim"] = string.IsNullOrWhiteSpace(cmbBirim.Text) ? "Adet" : cmbBirim.Text.Trim();
            nr["Carpan"] = 1.0m;
            nr["OzelSatisFiyati"] = 0m;
            nr["VarsayilanMi"] = makeDefault;
            nr["Aciklama"] = "";
            nr["HareketKilitli"] = false;
            nr["DurumBilgi"] = "Yeni";
            _dtBarkodlar.Rows.Add(nr);
            SekmeBasliklariniGuncelle();

            // The new row is last in the table. The grid maps that index to a handle, so focus
            // lands on it even when the grid is sorted.
            int handle = gvBarkodlar.GetRowHandle(_dtBarkodlar.Rows.Count - 1);
            gvBarkodlar.FocusedRowHandle = handle;
            gvBarkodlar.FocusedColumn = gvBarkodlar.Columns["Barkod"];
            // Opens the editor on the new row's Barkod cell right away.
            gvBarkodlar.ShowEditor();
        }

        /// <summary>
        /// Puts a generated EAN-13 either into the focused row when that row is empty and unlocked,
        /// or into a new row. It takes the same target and default choice as the add button.
        /// </summary>
        private void BtnBarkodEan13Uret_Click(object sender, EventArgs e)
        {
            // Pending grid edits are posted first, so the collected barcode set includes them.
            gvBarkodlar.CloseEditor();
            gvBarkodlar.UpdateCurrentRow();

            // No connection is passed, and every barcode already on screen is excluded.
            string uretilen = StokDepoServisi.YeniEan13BarkodUret(null, EkrandakiTumBarkodlariTopla());

            // Mevcut odaklanan satır boşsa oraya yaz, yoksa yeni satır ekle
            DataRow focusRow = gvBarkodlar.GetFocusedDataRow();
            // With no focused row, a new row is always added.
            if (focusRow != null)
            {
                bool kilitliMi = focusRow["HareketKilitli"] != DBNull.Value && Convert.ToBoolean(focusRow["HareketKilitli"]);
                // Locked rows and rows that already hold a value are never overwritten.
                if (string.IsNullOrWhiteSpace(focusRow["Barkod"]?.ToString()) && !kilitliMi)
                {
                    focusRow["Barkod"] = uretilen;
                    // Only a default MAIN row is mirrored into the main barcode box.
                    if (string.Equals(focusRow["HedefAnahtar"]?.ToString(), "MAIN", StringComparison.OrdinalIgnoreCase) && focusRow["VarsayilanMi"] != DBNull.Value && Convert.ToBoolean(focusRow["VarsayilanMi"]))
                    {
                        _yukleniyor = true;
                        txtBarkod.Text = uretilen;
                        _yukleniyor = false;
                    }
                    SekmeBasliklariniGuncelle();
                    // Returns early, so no second row is added when the focused row was filled.
                    return;
                }
            }

            // Yeni satır olarak ekle
            string varsayilanHedef = "MAIN";
            // The same target choice as the add button: the first live variant if any, otherwise
            // MAIN.
            if (_dtVaryantlar.Rows.Count > 0)
            {
                DataRow ilkVar = _dtVaryantlar.AsEnumerable().FirstOrDefault(r => r.RowState != DataRowState.Deleted);
                if (ilkVar != null) varsayilanHedef = "VAR:" + ilkVar["TempKey"]?.ToString();
            }

            // Default only when the chosen target has no live row yet.
            bool makeDefault = !_dtBarkodlar.AsEnumerable().Any(r => r.RowState != DataRowState.Deleted && string.Equals(r["HedefAnahtar"]?.ToString(), varsayilanHedef, StringComparison.OrdinalIgnoreCase));

            DataRow nr = _dtBarkodlar.NewRow();
            nr["BarkodID"] = 0;
            nr["HedefAnahtar"] = varsayilanHedef;
            nr["Barkod"] = uretilen;
            nr["Birim"] = string.IsNullOrWhiteSpace(cmbBirim.Text) ? "Adet" : cmbBirim.Text.Trim();
            nr["Carpan"] = 1.0m;
            nr["OzelSatisFiyati"] = 0m;
            nr["VarsayilanMi"] = makeDefault;
            // The description reflects whether the row became the default.
            nr["Aciklama"] = makeDefault ? "Ana Barkod" : "Ek Barkod";
            nr["HareketKilitli"] = false;
            nr["DurumBilgi"] = "Yeni";
            _dtBarkodlar.Rows.Add(nr);
            // The main box gets the number only when it was empty, so an existing main barcode is
            // not overwritten.
            if (varsayilanHedef == "MAIN" && makeDefault && string.IsNullOrWhiteSpace(txtBarkod.Text))
            {
                _yukleniyor = true;
                txtBarkod.Text = uretilen;
                _yukleniyor = false;
            }
            SekmeBasliklariniGuncelle();
            // Focus moves to the new row without opening an editor.
            gvBarkodlar.FocusedRowHandle = gvBarkodlar.GetRowHandle(_dtBarkodlar.Rows.Count - 1);
        }

        /// <summary>
        /// Removes the focused barcode row. Saved rows are checked for movements, confirmed and
        /// queued for deletion at save. Unsaved rows are dropped at once.
        /// </summary>
        private void BtnBarkodSil_Click(object sender, EventArgs e)
        {
            gvBarkodlar.CloseEditor();
            // CloseEditor without UpdateCurrentRow. The delete acts on the row as it is stored.
            DataRow row = gvBarkodlar.GetFocusedDataRow();
            if (row == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen silmek istediğiniz barkod satırını seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A row created on screen has ID 0.
            int bId = row["BarkodID"] != DBNull.Value ? Convert.ToInt32(row["BarkodID"]) : 0;
            // The trimmed value is used for the movement check, the messages and the match with
            // the main box.
            string barkodVal = row["Barkod"]?.ToString()?.Trim() ?? "";
            bool kilitliMi = row["HareketKilitli"] != DBNull.Value && Convert.ToBoolean(row["HareketKilitli"]);

            // Only saved rows (ID greater than 0) are checked against movements and queued for
            // deletion. Unsaved rows are just removed from the grid.
            if (bId > 0)
            {
                // Finds the StokID that the movement check should use for this row's target.
                int hedefStokId = HedefAnahtardanMevcutStokIdBul(row["HedefAnahtar"]?.ToString());
                // Checks both the flag from load and the database, so a movement recorded since
                // load also blocks the delete.
                if (kilitliMi || StokDepoServisi.BarkodHareketVarMi(hedefStokId, barkodVal))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("'" + barkodVal + "' barkoduna (veya bağlı olduğu stok/varyant kartına) ait hareket kaydı bulunduğu için bu barkod SİLİNEMEZ!", "Hareket Koruması — Silme Engellendi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Any answer other than Yes leaves the row and the queue unchanged.
                if (DevExpress.XtraEditors.XtraMessageBox.Show("'" + barkodVal + "' barkodunu silmek istediğinize emin misiniz?", "Barkod Sil", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // The database delete waits for the save, and the save checks movements again
                // inside the transaction.
                _silinecekBarkodIdler.Add(bId);
            }

            // When the deleted value is the main barcode, the box is cleared too, unless it is
            // locked.
            if (string.Equals(txtBarkod.Text.Trim(), barkodVal, StringComparison.OrdinalIgnoreCase) && !txtBarkod.Properties.ReadOnly)
            {
                _yukleniyor = true;
                txtBarkod.Text = "";
                _yukleniyor = false;
            }

            // The row is marked Deleted and then removed by the AcceptChanges that follows.
            row.Delete();
            // AcceptChanges removes the row outright. Database deletes are driven by the ID list,
            // not by row state.
            _dtBarkodlar.AcceptChanges();
            SekmeBasliklariniGuncelle();
        }

        /// <summary>
        /// Resolves a target key to a real StokID. An empty key, "MAIN", an unknown key or an
        /// unsaved variant (ID 0) all give the root's ID.
        /// </summary>
        private int HedefAnahtardanMevcutStokIdBul(string hedefAnahtar)
        {
            // "MAIN" is compared exactly here, so "main" in lower case goes on to the VAR check
            // and ends at the root ID as well.
            if (string.IsNullOrWhiteSpace(hedefAnahtar) || hedefAnahtar == "MAIN") return _stokId;
            if (hedefAnahtar.StartsWith("VAR:", StringComparison.OrdinalIgnoreCase))
            {
                // Drops the "VAR:" prefix. For example, "VAR:V3" gives "V3".
                string tKey = hedefAnahtar.Substring(4);
                var vRow = _dtVaryantlar.AsEnumerable().FirstOrDefault(r => r.RowState != DataRowState.Deleted && string.Equals(r["TempKey"]?.ToString(), tKey, StringComparison.OrdinalIgnoreCase));
                // An unsaved variant row stores 0 in VaryantStokID, and that 0 is what this
                // returns.
                if (vRow != null && vRow["VaryantStokID"] != DBNull.Value) return Convert.ToInt32(vRow["VaryantStokID"]);
            }
            return _stokId;
        }

        /// <summary>
        /// Adds one blank variant row with a generated code and the root's current prices, then
        /// opens its colour cell.
        /// </summary>
        private void BtnVaryantEkle_Click(object sender, EventArgs e)
        {
            // A name is required because the display name of the variant is built from it.
            if (string.IsNullOrWhiteSpace(txtStokAdi.Text))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Varyant eklemeden önce lütfen 'Genel Bilgiler' sekmesinden 'Stok / Ürün Adı' alanını doldurunuz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tabMain.SelectedTabPage = tabGenel;
                txtStokAdi.Focus();
                return;
            }

            // Pending variant edits are posted before the row count is read.
            gvVaryantlar.CloseEditor();
            gvVaryantlar.UpdateCurrentRow();

            // Takes the next counter value and advances it, so the key is never reused in this
            // session.
            string tKey = "V" + (_tempSayac++).ToString();
            // The sequence is the table row count plus one. For example, with code "ABC100" and
            // two rows already present, the new code is "ABC100-V03".
            int sira = _dtVaryantlar.Rows.Count + 1;
            // An empty code box makes the base "STK".
            string baseCode = string.IsNullOrWhiteSpace(txtStokKodu.Text) ? "STK" : txtStokKodu.Text.Trim();

            DataRow nr = _dtVaryantlar.NewRow();
            nr["VaryantStokID"] = 0;
            nr["TempKey"] = tKey;
            // D2 pads to at least two digits, so sequence 9 becomes "V09" and 100 becomes "V100".
            nr["StokKodu"] = $"{baseCode}-V{sira:D2}";
            nr["Barkod"] = "";
            nr["Renk"] = "";
            nr["Beden"] = "";
            nr["Kavala"] = "";
            // The display name starts as the bare product name. The save rejects the row until a
            // colour, size or fit is filled.
            nr["GorunumAdi"] = txtStokAdi.Text.Trim();
            // Prices and critical stock are copied once. Later edits to the root's values do not
            // flow into this row.
            nr["AlisFiyati"] = spnAlisFiyat.Value;
            nr["SatisFiyati"] = spnSatisFiyat.Value;
            nr["KritikStok"] = spnKritikStok.Value;
            nr["MevcutStok"] = 0m;
            nr["AktifMi"] = true;
            nr["HareketSayisi"] = 0;
            nr["DurumBilgi"] = "Yeni";
            _dtVaryantlar.Rows.Add(nr);

            HedefSecenekleriniYenile();
            SekmeBasliklariniGuncelle();

            // The new row is last in the table, and GetRowHandle maps that index to its grid
            // handle.
            int handle = gvVaryantlar.GetRowHandle(_dtVaryantlar.Rows.Count - 1);
            gvVaryantlar.FocusedRowHandle = handle;
            // Focus lands on the colour cell, the first attribute to fill.
            gvVaryantlar.FocusedColumn = gvVaryantlar.Columns["Renk"];
            gvVaryantlar.ShowEditor();
        }

        /// <summary>
        /// Removes the focused variant and every barcode row that targets it. Saved variants are
        /// checked against movements and queued for deletion at save.
        /// </summary>
        private void BtnVaryantSil_Click(object sender, EventArgs e)
        {
            gvVaryantlar.CloseEditor();
            // Like the barcode delete, the row is not posted before it is read.
            DataRow row = gvVaryantlar.GetFocusedDataRow();
            if (row == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen silmek istediğiniz varyant satırını seçiniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A value of 0 means the variant was never saved, so no database checks or queue entry
            // are needed.
            int vId = row["VaryantStokID"] != DBNull.Value ? Convert.ToInt32(row["VaryantStokID"]) : 0;
            string varAdi = row["GorunumAdi"]?.ToString() ?? "Seçili Varyant";
            string vBarkod = row["Barkod"]?.ToString() ?? "";
            // The count from load or add. A locked variant always has a count above 0.
            int hareketSayi = row["HareketSayisi"] != DBNull.Value ? Convert.ToInt32(row["HareketSayisi"]) : 0;

            if (vId > 0)
            {
                // The row counter may be stale, so the database is queried again before a saved
                // variant is allowed to be deleted.
                int dbHareketSayisi = StokDepoServisi.StokHareketSayisiGetir(vId);
                // Checks the variant's current barcode value against movements as well.
                bool vBarkodKilitli = StokDepoServisi.BarkodHareketVarMi(vId, vBarkod);
                // Any one of the three signals blocks the delete.
                if (hareketSayi > 0 || dbHareketSayisi > 0 || vBarkodKilitli)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("'" + varAdi + "' varyantına ait stok, fiş veya cari hareketi bulunduğu için SİLİNEMEZ!\n\nSatış listelerinde görünmemesi için satırdaki 'Aktif' kutucuğunun işaretini kaldırarak pasife alabilirsiniz.", "Hareket Koruması — Varyant Silinemez", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (DevExpress.XtraEditors.XtraMessageBox.Show("'" + varAdi + "' varyantını silmek istediğinize emin misiniz?", "Varyant Sil", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // The database rows are removed only at save. The save checks movements again and
                // aborts if one appears.
                _silinecekVaryantStokIdler.Add(vId);
            }

            // Bu varyantla ilişkili barkodları sil
            string tKey = "VAR:" + row["TempKey"]?.ToString();
            // The loop walks backwards because rows are deleted inside it.
            for (int i = _dtBarkodlar.Rows.Count - 1; i >= 0; i--)
            {
                DataRow bRow = _dtBarkodlar.Rows[i];
                if (bRow.RowState == DataRowState.Deleted) continue;
                if (string.Equals(bRow["HedefAnahtar"]?.ToString(), tKey, StringComparison.OrdinalIgnoreCase))
                {
                    int bId = bRow["BarkodID"] != DBNull.Value ? Convert.ToInt32(bRow["BarkodID"]) : 0;
                    // Saved barcode IDs are queued for deletion. Unsaved rows simply go away.
                    if (bId > 0) _silinecekBarkodIdler.Add(bId);
                    bRow.Delete();
                }
            }
            // Removes the deleted barcode rows from the table before the variant row is removed.
            _dtBarkodlar.AcceptChanges();

            row.Delete();
            // AcceptChanges removes the variant row outright, so later row counts no longer
            // include it.
            _dtVaryantlar.AcceptChanges();

            // The deleted variant's entry leaves the target lookup.
            HedefSecenekleriniYenile();
            SekmeBasliklariniGuncelle();
        }

        /// <summary>
        /// Fills in a generated EAN-13 for every live variant that has no barcode and reports how
        /// many were made.
        /// </summary>
        private void BtnVaryantBarkodUret_Click(object sender, EventArgs e)
        {
            gvVaryantlar.CloseEditor();
            gvVaryantlar.UpdateCurrentRow();

            // An empty variant table stops here, before any connection opens.
            if (_dtVaryantlar.Rows.Count == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Önce varyant satırı ekleyiniz veya Hızlı Matris ile oluşturunuz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Counted so the message can tell whether anything was generated.
            int uretilenSayisi = 0;
            // One set is shared across the loop, and each new number is added to it. Barcodes
            // generated within the same run then never repeat.
            var tumBarkodlar = EkrandakiTumBarkodlariTopla();

            // One connection serves the whole run and is passed to each generator call.
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                conn.Open();
                foreach (DataRow row in _dtVaryantlar.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    // Variants that already have a barcode keep it.
                    if (string.IsNullOrWhiteSpace(row["Barkod"]?.ToString()))
                    {
                        // Each value is generated against the on-screen set, which grows by one
                        // per variant.
                        string ean = StokDepoServisi.YeniEan13BarkodUret(conn, tumBarkodlar);
                        row["Barkod"] = ean;
                        tumBarkodlar.Add(ean);
                        uretilenSayisi++;
                    }
                }
                // The message is shown while the connection is still open, inside the using block.
                if (uretilenSayisi > 0)
                    DevExpress.XtraEditors.XtraMessageBox.Show($"{uretilenSayisi} adet varyant için benzersiz EAN-13 barkod üretildi.", "Barkod Üretildi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    DevExpress.XtraEditors.XtraMessageBox.Show("Barkodu eksik olan varyant bulunmuyor.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Builds a small dialog in code where the user types comma-separated colours, sizes and
        /// fits. Every combination not already in the grid becomes a new variant row, optionally
        /// with a generated barcode.
        /// </summary>
        private void BtnHizliMatris_Click(object sender, EventArgs e)
        {
            // A name is required for the display names and the preview.
            if (string.IsNullOrWhiteSpace(txtStokAdi.Text))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Varyant matrisi oluşturmadan önce lütfen 'Stok / Ürün Adı' alanını giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tabMain.SelectedTabPage = tabGenel;
                txtStokAdi.Focus();
                return;
            }

            // The using block disposes the dialog and its controls once ShowDialog returns.
            using (var dlg = new DevExpress.XtraEditors.XtraForm())
            {
                dlg.Text = "⚡ Hızlı Renk / Beden / Kavala Matrisi Oluşturucu";
                dlg.ClientSize = new System.Drawing.Size(560, 320);
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.MaximizeBox = false;
                dlg.MinimizeBox = false;
                dlg.StartPosition = FormStartPosition.CenterParent;

                var lbl = new DevExpress.XtraEditors.LabelControl { Location = new System.Drawing.Point(16, 14), AutoSizeMode = LabelAutoSizeMode.Vertical, Size = new System.Drawing.Size(525, 36), Text = "Değerleri virgül (,) ile ayırarak yazınız. Boş bırakılan kırılımlar atlanır.\nListe görünümü otomatik olarak 'ÜRÜN ADI - RENK - BEDEN (- KAVALA)' şeklinde oluşturulur." };
                lbl.Appearance.ForeColor = System.Drawing.Color.DimGray;

                var lblR = new DevExpress.XtraEditors.LabelControl { Location = new System.Drawing.Point(16, 62), Text = "Renkler:" };
                var txtRenkler = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(155, 59), Size = new System.Drawing.Size(385, 24) };
                txtRenkler.Properties.NullValuePrompt = "Örn: SİYAH, BEYAZ, LACİVERT";
                txtRenkler.Properties.NullValuePromptShowForEmptyValue = true;

                var lblB = new DevExpress.XtraEditors.LabelControl { Location = new System.Drawing.Point(16, 100), Text = "Beden / Boyutlar:" };
                var txtBedenler = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(155, 97), Size = new System.Drawing.Size(385, 24) };
                txtBedenler.Properties.NullValuePrompt = "Örn: S, M, L, XL veya 40, 41, 42, 43";
                txtBedenler.Properties.NullValuePromptShowForEmptyValue = true;

                var lblK = new DevExpress.XtraEditors.LabelControl { Location = new System.Drawing.Point(16, 138), Text = "Kavala / Özellik:" };
                var txtKavalalar = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(155, 135), Size = new System.Drawing.Size(385, 24) };
                txtKavalalar.Properties.NullValuePrompt = "Opsiyonel (Örn: DAR KALIP, NORMAL, GENİŞ)";
                txtKavalalar.Properties.NullValuePromptShowForEmptyValue = true;

                // The checkbox starts ticked, so generated barcodes are the default.
                var chkOtoBarkod = new DevExpress.XtraEditors.CheckEdit { Location = new System.Drawing.Point(155, 174), Size = new System.Drawing.Size(385, 24) };
                chkOtoBarkod.Properties.Caption = "Oluşturulan varyantlara otomatik EAN-13 barkod üret";
                chkOtoBarkod.EditValue = true;

                // The preview starts with a fixed example and switches to the user's own values as
                // they type.
                var lblOrnek = new DevExpress.XtraEditors.LabelControl { Location = new System.Drawing.Point(16, 212), Size = new System.Drawing.Size(525, 22), AutoSizeMode = LabelAutoSizeMode.None, Text = "Örnek Görünüm: " + txtStokAdi.Text.Trim() + " - SİYAH - M" };
                lblOrnek.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold);
                lblOrnek.Appearance.ForeColor = System.Drawing.Color.FromArgb(30, 64, 175);

                // The preview uses only the first entry of each list.
                EventHandler refreshExample = (s2, e2) => {
                    string r = IlkDegerAl(txtRenkler.Text);
                    string b = IlkDegerAl(txtBedenler.Text);
                    string k = IlkDegerAl(txtKavalalar.Text);
                    lblOrnek.Text = "Örnek Görünüm: " + StokDepoServisi.VaryantGorunumAdiOlustur(txtStokAdi.Text.Trim(), r, b, k);
                };
                txtRenkler.EditValueChanged += refreshExample;
                txtBedenler.EditValueChanged += refreshExample;
                txtKavalalar.EditValueChanged += refreshExample;

                // DialogResult None keeps a click from closing the dialog, so the handler can
                // reject empty input and leave the dialog open.
                var btnOlustur = new DevExpress.XtraEditors.SimpleButton { Text = "⚡ Varyantları Oluştur", Location = new System.Drawing.Point(282, 265), Size = new System.Drawing.Size(155, 34), DialogResult = DialogResult.None };
                btnOlustur.Appearance.BackColor = System.Drawing.Color.FromArgb(16, 150, 72);
                btnOlustur.Appearance.ForeColor = System.Drawing.Color.White;
                btnOlustur.Appearance.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);
                btnOlustur.Appearance.Options.UseBackColor = true;
                btnOlustur.Appearance.Options.UseForeColor = true;
                btnOlustur.Appearance.Options.UseFont = true;
                btnOlustur.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;

                // Cancel closes the dialog without adding anything.
                var btnCancel = new DevExpress.XtraEditors.SimpleButton { Text = "Vazgeç", Location = new System.Drawing.Point(445, 265), Size = new System.Drawing.Size(95, 34), DialogResult = DialogResult.Cancel };

                // Splits all three lists, builds the cross product and adds the new rows. The
                // dialog closes only after a successful run.
                btnOlustur.Click += (s2, e2) => {
                    // Each list is split, trimmed and de-duplicated by VirgulAyir.
                    var renkListe = VirgulAyir(txtRenkler.Text);
                    var bedenListe = VirgulAyir(txtBedenler.Text);
                    var kavalaListe = VirgulAyir(txtKavalalar.Text);

                    // At least one list must have values. Empty lists get a single "" so the
                    // nested loops still run once for that dimension. For example, colours "SİYAH,
                    // BEYAZ" with sizes "S, M" and no fit give four rows.
                    if (renkListe.Count == 0 && bedenListe.Count == 0 && kavalaListe.Count == 0)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen en az bir Renk, Beden veya Kavala değeri giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // A single empty string keeps the loop running once for a missing dimension,
                    // so that dimension stays blank on the rows.
                    if (renkListe.Count == 0) renkListe.Add("");
                    if (bedenListe.Count == 0) bedenListe.Add("");
                    if (kavalaListe.Count == 0) kavalaListe.Add("");

                    // A set of the barcodes on screen, updated as barcodes are generated, so the
                    // new rows do not repeat one another.
                    var tumBarkodlar = EkrandakiTumBarkodlariTopla();
                    // The connection is opened even when auto-barcode is off.
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        // Same base code rule as the add button: the code box, or "STK".
                        string baseCode = string.IsNullOrWhiteSpace(txtStokKodu.Text) ? "STK" : txtStokKodu.Text.Trim();
                        int eklenenSayisi = 0;

                        foreach (var r in renkListe)
                        {
                            foreach (var b in bedenListe)
                            {
                                foreach (var k in kavalaListe)
                                {
                                    // Combinations already in the grid are skipped after trimming
                                    // and ignoring letter case, so running the matrix again adds
                                    // only the new ones.
                                    bool varZaten = _dtVaryantlar.AsEnumerable().Any(row => row.RowState != DataRowState.Deleted && string.Equals(row["Renk"]?.ToString()?.Trim() ?? "", r, StringComparison.OrdinalIgnoreCase) && string.Equals(row["Beden"]?.ToString()?.Trim() ?? "", b, StringComparison.OrdinalIgnoreCase) && string.Equals(row["Kavala"]?.ToString()?.Trim() ?? "", k, StringComparison.OrdinalIgnoreCase));
                                    if (varZaten) continue;

                                    // A fresh key for each added row.
                                    string tKey = "V" + (_tempSayac++).ToString();
                                    // The sequence grows as rows are added, and it is used only
                                    // when all three attributes are empty.
                                    int sira = _dtVaryantlar.Rows.Count + 1;
                                    // For example, colour "LACİVERT", size "X L" and fit "DAR
                                    // KALIP" give "LAC-XL-DA".
                                    string kisaKod = VaryantKisaKodUret(r, b, k, sira);
                                    // A barcode is generated only when the checkbox is ticked.
                                    // Otherwise the barcode stays empty.
                                    string varBarkod = chkOtoBarkod.Checked ? StokDepoServisi.YeniEan13BarkodUret(conn, tumBarkodlar) : "";
                                    // Each generated value joins the set before the next one is
                                    // made.
                                    if (!string.IsNullOrEmpty(varBarkod)) tumBarkodlar.Add(varBarkod);

                                    DataRow nr = _dtVaryantlar.NewRow();
                                    nr["VaryantStokID"] = 0;
                                    nr["TempKey"] = tKey;
                                    // With base code "ABC100" this gives, for example,
                                    // "ABC100-LAC-XL-DA".
                                    nr["StokKodu"] = baseCode + "-" + kisaKod;
                                    nr["Barkod"] = varBarkod;
                                    nr["Renk"] = r;
                                    nr["Beden"] = b;
                                    nr["Kavala"] = k;
                                    // The same name builder as the grid and the save, using the
                                    // trimmed product name.
                                    nr["GorunumAdi"] = StokDepoServisi.VaryantGorunumAdiOlustur(txtStokAdi.Text.Trim(), r, b, k);
                                    nr["AlisFiyati"] = spnAlisFiyat.Value;
                                    nr["SatisFiyati"] = spnSatisFiyat.Value;
                                    nr["KritikStok"] = spnKritikStok.Value;
                                    nr["MevcutStok"] = 0m;
                                    nr["AktifMi"] = true;
                                    nr["HareketSayisi"] = 0;
                                    nr["DurumBilgi"] = "Yeni";
                                    // Rows are added without refreshing the lookup. The refresh
                                    // happens once after the loops.
                                    _dtVaryantlar.Rows.Add(nr);
                                    eklenenSayisi++;
                                }
                            }
                        }
                        HedefSecenekleriniYenile();
                        SekmeBasliklariniGuncelle();
                        // The dialog closes before the summary message, so the message is shown
                        // over the stock form.
                        dlg.DialogResult = DialogResult.OK;
                        dlg.Close();
                        // A run that adds nothing closes the dialog without any message.
                        if (eklenenSayisi > 0) DevExpress.XtraEditors.XtraMessageBox.Show($"{eklenenSayisi} adet varyant kombinasyonu matrise eklendi.", "Matris Oluşturuldu", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                };

                // The dialog's controls are added in one call.
                dlg.Controls.AddRange(new System.Windows.Forms.Control[] { lbl, lblR, txtRenkler, lblB, txtBedenler, lblK, txtKavalalar, chkOtoBarkod, lblOrnek, btnOlustur, btnCancel });
                // Esc triggers the cancel button.
                dlg.CancelButton = btnCancel;
                // The dialog is modal with this form as owner, which also lets CenterParent
                // position it.
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Splits on comma, semicolon and slash. Entries are trimmed, blanks are dropped and
        /// repeats are removed ignoring case. For example, "S, m;M / L" gives S, m, L.
        /// </summary>
        private static List<string> VirgulAyir(string metin)
        {
            // An empty or blank input gives an empty list.
            if (string.IsNullOrWhiteSpace(metin)) return new List<string>();
            // Distinct keeps the first spelling of each value, so "m" entered before "M" stays
            // lower case.
            return metin.Split(new[] { ',', ';', '/' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim())
                        .Where(x => !string.IsNullOrWhiteSpace(x))
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .ToList();
        }

        /// <summary>
        /// Returns the first cleaned entry, used only for the preview label.
        /// </summary>
        private static string IlkDegerAl(string metin)
        {
            var liste = VirgulAyir(metin);
            // An empty input gives "", which the name builder receives as a missing attribute.
            return liste.Count > 0 ? liste[0] : "";
        }

        /// <summary>
        /// Builds the code suffix from the first three letters of the colour, the size with spaces
        /// removed, and the first two letters of the fit. For example, "LACİVERT", "X L", "DAR
        /// KALIP" give "LAC-XL-DA". With all three empty the suffix is "V" plus a two-digit
        /// sequence.
        /// </summary>
        private static string VaryantKisaKodUret(string renk, string beden, string kavala, int sira)
        {
            // Parts are added only for attributes that are not blank, and are joined with "-".
            var parts = new List<string>();
            // Colours of three letters or fewer are used whole, in upper case.
            if (!string.IsNullOrWhiteSpace(renk)) parts.Add(renk.Length > 3 ? renk.Substring(0, 3).ToUpperInvariant() : renk.ToUpperInvariant());
            // The whole size is kept, without spaces. Its length is not limited.
            if (!string.IsNullOrWhiteSpace(beden)) parts.Add(beden.ToUpperInvariant().Replace(" ", ""));
            if (!string.IsNullOrWhiteSpace(kavala)) parts.Add(kavala.Length > 2 ? kavala.Substring(0, 2).ToUpperInvariant() : kavala.ToUpperInvariant());
            string kodPart = string.Join("-", parts);
            // For example, sequence 4 with all attributes empty gives "V04".
            return string.IsNullOrWhiteSpace(kodPart) ? $"V{sira:D2}" : kodPart;
        }

        /// <summary>
        /// Validates the form in memory, checks barcodes against other products, decides whether
        /// the card becomes a variant parent, and then writes everything in one transaction. Every
        /// validation failure returns before the transaction starts. Any exception inside the
        /// transaction rolls back and keeps the form open.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e)
        {
            // Both grids post their pending edits so the checks below see the latest cell values.
            gvBarkodlar.CloseEditor();
            gvBarkodlar.UpdateCurrentRow();
            gvVaryantlar.CloseEditor();
            gvVaryantlar.UpdateCurrentRow();

            // The trimmed name is used for the card and as the base of every variant name.
            string anaAdi = txtStokAdi.Text.Trim();
            if (string.IsNullOrWhiteSpace(anaAdi))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen 'Stok / Ürün Adı' alanını boş bırakmayınız!", "Zorunlu Alan", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tabMain.SelectedTabPage = tabGenel;
                txtStokAdi.Focus();
                return;
            }

            // Display names are rebuilt from the current product name before validation. A name
            // typed after the variants were created then reaches every row.
            TumVaryantGorunumAdlariniGuncelle();
            // This is a snapshot of the live variant rows. The checks and the save loop below all
            // work on this same list.
            var validVaryantlar = _dtVaryantlar.AsEnumerable().Where(r => r.RowState != DataRowState.Deleted).ToList();

            // 1. Varyant kombinasyon kontrolü
            var combSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Each live variant needs an attribute and a display name no other variant shares.
            foreach (var row in validVaryantlar)
            {
                // Attributes are trimmed before the checks, so a value made only of spaces counts
                // as empty.
                string r = row["Renk"]?.ToString()?.Trim() ?? "";
                string b = row["Beden"]?.ToString()?.Trim() ?? "";
                string k = row["Kavala"]?.ToString()?.Trim() ?? "";

                // A variant needs at least one of colour, size or fit. Otherwise its display name
                // would equal the product name, and the variant would be indistinguishable from
                // the product.
                if (string.IsNullOrWhiteSpace(r) && string.IsNullOrWhiteSpace(b) && string.IsNullOrWhiteSpace(k))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Varyant matrisinde Renk, Beden ve Kavala alanlarının tamamı boş olan bir satır var!\nLütfen en az bir özellik giriniz veya boş satırı siliniz.", "Varyant Doğrulama", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabMain.SelectedTabPage = tabVaryantlar;
                    return;
                }
                // The name is built from the trimmed name and attributes, the same way the write
                // below builds it.
                string gorunum = StokDepoServisi.VaryantGorunumAdiOlustur(anaAdi, r, b, k);
                // The rebuilt name is also stored on the row, so the grid shows what will be
                // saved.
                row["GorunumAdi"] = gorunum;

                // Uniqueness is checked on the built display name, not on the raw fields. Two rows
                // that differ only in letter case or surrounding spaces therefore count as the
                // same combination.
                if (!combSet.Add(gorunum))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Aynı varyant kombinasyonu birden fazla kez girilmiş:\n'" + gorunum + "'", "Mükerrer Varyant", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabMain.SelectedTabPage = tabVaryantlar;
                    return;
                }
            }

            // 2. Boş Barkod Satırlarını Temizle
            for (int i = _dtBarkodlar.Rows.Count - 1; i >= 0; i--)
            {
                // Rows are inspected from the end, so deleting one does not shift the rows still
                // to be checked.
                DataRow r = _dtBarkodlar.Rows[i];
                if (r.RowState == DataRowState.Deleted) continue;
                int bId = r["BarkodID"] != DBNull.Value ? Convert.ToInt32(r["BarkodID"]) : 0;
                // Only unsaved blank rows are dropped. A saved row left blank reaches the check
                // below and stops the save.
                if (bId == 0 && string.IsNullOrWhiteSpace(r["Barkod"]?.ToString()))
                    r.Delete();
            }
            // AcceptChanges removes the deleted rows from the table, so later loops never see
            // Deleted rows from this step.
            _dtBarkodlar.AcceptChanges();

            // 3. Barkod global çakışma ve açıklama içi benzersizlik taraması
            var barkodSet = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // barkodSet maps each barcode value to its owner key, "MAIN" or "VAR:key". It feeds
            // both the ownership checks here and the clash query against other products.
            if (!string.IsNullOrWhiteSpace(txtBarkod.Text))
            {
                // The main barcode counts as its own owner only when there are no variants. With
                // variants it belongs to no row, so a barcode-table row with the same value is not
                // reported as a duplicate.
                if (validVaryantlar.Count == 0) barkodSet[txtBarkod.Text.Trim()] = "MAIN";
            }
            // Variant card barcodes are registered first, so barcode-table rows can be checked
            // against them.
            foreach (DataRow row in validVaryantlar)
            {
                // Blank variant barcodes are allowed and skipped.
                string bVal = row["Barkod"]?.ToString()?.Trim() ?? "";
                if (!string.IsNullOrWhiteSpace(bVal))
                {
                    string key = "VAR:" + row["TempKey"]?.ToString();
                    // The same barcode on two different variants is rejected. A repeat under the
                    // same owner key is allowed and just overwrites the entry.
                    if (barkodSet.TryGetValue(bVal, out string owner) && !string.Equals(owner, key, StringComparison.OrdinalIgnoreCase))
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("'" + bVal + "' barkodu birden fazla varyantta kullanılmış! Her barkod benzersiz olmalıdır.", "Mükerrer Barkod", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tabMain.SelectedTabPage = tabVaryantlar;
                        return;
                    }
                    // Registers or overwrites the owner for this value.
                    barkodSet[bVal] = key;
                }
            }

            // Catches the same value typed twice in the barcode table, whatever the targets.
            var aciklamaBarkodSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Deleted rows were accepted out above, so this loop sees only live rows.
            foreach (DataRow row in _dtBarkodlar.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                string bVal = row["Barkod"]?.ToString()?.Trim() ?? "";
                // A blank value here can only be a saved row, because unsaved blank rows were
                // dropped earlier.
                if (string.IsNullOrWhiteSpace(bVal))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Çoklu Barkod sekmesinde barkod numarası boş bırakılmış kayıtlı satır olamaz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabMain.SelectedTabPage = tabBarkodlar;
                    return;
                }
                // The barcode-table check is case-insensitive. "abc" and "ABC" on two rows count
                // as a repeat.
                if (!aciklamaBarkodSet.Add(bVal))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Çoklu Barkod tablosunda '" + bVal + "' barkodu birden fazla satırda tekrarlanmış!", "Mükerrer Barkod", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabMain.SelectedTabPage = tabBarkodlar;
                    return;
                }
                // A DBNull target gives an empty key, not "MAIN". That empty key is also what gets
                // stored in barkodSet.
                string tKey = row["HedefAnahtar"]?.ToString() ?? "MAIN";
                // A barcode-table row clashes when the same value is already owned by a different
                // target key. For example, a row under "MAIN" whose value is also the barcode of
                // variant "VAR:V3" is rejected.
                if (barkodSet.TryGetValue(bVal, out string o) && !string.Equals(o, tKey, StringComparison.OrdinalIgnoreCase))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("'" + bVal + "' barkodu hem başka bir varyantta hem de bu satırda tanımlanmış!", "Mükerrer Barkod", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabMain.SelectedTabPage = tabBarkodlar;
                    return;
                }
                // Rows under the same owner as an earlier entry are accepted and recorded again.
                barkodSet[bVal] = tKey;
            }

            // 4. Veritabanı Kaydı
            try
            {
                // A single connection serves the clash checks, the structure question and the
                // transaction.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // The IDs that belong to this product family and are excluded from the clash
                    // search.
                    var eskiVarIdler = new HashSet<int>();
                    // A new card has no ID yet, so only deleted variants can make the set
                    // non-empty.
                    if (_stokId > 0) eskiVarIdler.Add(_stokId);
                    foreach (var row in validVaryantlar)
                    {
                        int vId = row["VaryantStokID"] != DBNull.Value ? Convert.ToInt32(row["VaryantStokID"]) : 0;
                        if (vId > 0) eskiVarIdler.Add(vId);
                    }
                    // Deleted variants are excluded too, so their barcodes can move to other rows
                    // of this product.
                    foreach (int dId in _silinecekVaryantStokIdler) eskiVarIdler.Add(dId);
                    // The root, every loaded variant and every variant queued for deletion are
                    // left out of the conflict search. A barcode moving between rows of this same
                    // product is then not reported as a clash. "0" keeps the NOT IN list valid
                    // when the set would otherwise be empty.
                    string excludeCsv = eskiVarIdler.Count > 0 ? string.Join(",", eskiVarIdler) : "0";

                    // Every barcode collected in barkodSet is checked against other products, both
                    // on the card column and in the barcode table. The first clash stops the save
                    // before any transaction is opened.
                    foreach (var kvp in barkodSet)
                    {
                        // The ID list is built only from integers, so concatenating it into the
                        // SQL text is limited to digits and commas. The barcode itself is passed
                        // as a parameter.
                        string sqlBarkodCakismaKontrol = "SELECT TOP 1 s.StokAdi FROM dbo.Stoklar s WHERE s.StokID NOT IN (" + excludeCsv + ") AND (s.Barkod = @b OR EXISTS (SELECT 1 FROM dbo.StokBarkodlari sb WHERE sb.StokID = s.StokID AND sb.Barkod = @b))";
                        // One query runs per collected barcode, before any write.
                        using (SqlCommand cmdB = new SqlCommand(sqlBarkodCakismaKontrol, conn))
                        {
                            cmdB.Parameters.AddWithValue("@b", kvp.Key);
                            // The query returns the name of the first other product holding the
                            // value, or nothing.
                            object conflictObj = cmdB.ExecuteScalar();
                            if (conflictObj != null && conflictObj != DBNull.Value)
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show($"'{kvp.Key}' barkodu zaten '{conflictObj}' isimli başka bir üründe kayıtlıdır!", "Barkod Çakışması", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // Returning here closes the connection with nothing written.
                                return;
                            }
                        }
                    }

                    // yapiDegisiyorMu means the root becomes a variant parent. hareketleriTasi
                    // means its history moves to the first variant.
                    bool yapiDegisiyorMu = false;
                    bool hareketleriTasi = false;

                    // With no live variants both flags stay false, so the root is written as a
                    // plain card even if it was a variant parent before.
                    if (validVaryantlar.Count > 0)
                    {
                        // The structure changes without asking when the card is new or was already
                        // a variant parent. An existing plain card with no movements also changes
                        // without asking. A plain card that has movements needs the user to
                        // choose: move its history to the first variant, keep it alongside the
                        // variants, or cancel.
                        if (_stokId == 0 || _eskiVaryantAnaKartiMi)
                        {
                            yapiDegisiyorMu = true;
                        }
                        else
                        {
                            // Counts the root's movements on the open connection, outside any
                            // transaction.
                            int hareketSayi = StokDepoServisi.StokHareketSayisiGetir(_stokId, conn);
                            if (hareketSayi == 0)
                            {
                                yapiDegisiyorMu = true;
                            }
                            else
                            {
                                // The current balance appears in the prompt so the user can see
                                // how much stock would move with the history.
                                decimal anaBakiye = StokDepoServisi.StokBakiyeGetir(_stokId, null, conn);
                                // The first live variant in grid order, which is also the first
                                // one the save loop writes.
                                string ilkVarAdi = validVaryantlar[0]["GorunumAdi"]?.ToString() ?? "";
                                var dlgRes = DevExpress.XtraEditors.XtraMessageBox.Show($"'{anaAdi}' kartına ait geçmiş stok/fiş/cari hareketleri bulundu (Mevcut Bakiye: {anaBakiye:N2}).\n\n" +
                                    $"Varyant yapısına geçerken mevcut hareketler ve stok bakiyesi nasıl korunsun?\n\n" +
                                    $"• [EVET] : Mevcut tüm hareketleri ve bakiyeyi ilk varyanta ('{ilkVarAdi}') aktar (Önerilen).\n" +
                                    $"• [HAYIR] : Mevcut ana ürünü kendi bakiyesiyle listede tutmaya devam et, yeni varyantları ek olarak aç.\n" +
                                    $"• [İPTAL] : Kaydetmekten vazgeç.",
                                    "Mevcut Stok Hareketleri Tespit Edildi", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                // Cancel returns before the transaction starts, so nothing has
                                // been written yet.
                                if (dlgRes == DialogResult.Cancel) return;
                                // Yes turns the root into a parent and moves its history.
                                if (dlgRes == DialogResult.Yes)
                                {
                                    yapiDegisiyorMu = true;
                                    hareketleriTasi = true;
                                }
                                else
                                {
                                    // No keeps the root as a plain card with its own barcode and
                                    // balance. The new variants are added under it, and the parent
                                    // flag is written false.
                                    yapiDegisiyorMu = false;
                                }
                            }
                        }
                    }

                    // Commas are swapped for dots so both "18,5" and "18.5" parse as 18.5 with the
                    // invariant culture. Text that does not parse leaves the rate at 0.
                    decimal.TryParse(cmbKdv.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal kdv);
                    // An empty code box gets a fresh code through the open connection, just before
                    // the write.
                    string anaKod = string.IsNullOrWhiteSpace(txtStokKodu.Text) ? StokDepoServisi.YeniStokKoduUret(conn) : txtStokKodu.Text.Trim();
                    // The root's unit also becomes the unit of every variant and the fallback unit
                    // for barcode rows.
                    string anaBirim = string.IsNullOrWhiteSpace(cmbBirim.Text) ? "Adet" : cmbBirim.Text.Trim();
                    // A root card that becomes a variant parent keeps no main barcode. Its barcode
                    // is carried to the first variant further down, when movements are moved.
                    string anaBarkod = yapiDegisiyorMu || string.IsNullOrWhiteSpace(txtBarkod.Text) ? null : txtBarkod.Text.Trim();

                    // Every write below uses this transaction, and the catch rolls all of them
                    // back on any exception.
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // Each queued barcode ID is looked up again inside the transaction. A
                            // barcode that gained a movement since it was queued is skipped
                            // without an error, and its row stays in the database.
                            foreach (int delBId in _silinecekBarkodIdler.Distinct())
                            {
                                // The stock and value of each queued barcode are read again,
                                // because the grid row no longer exists.
                                string delBarkod = null;
                                int hedefSId = 0;
                                using (SqlCommand cmdBInfo = new SqlCommand("SELECT StokID, Barkod FROM dbo.StokBarkodlari WHERE BarkodID = @bid", conn, tran))
                                {
                                    cmdBInfo.Parameters.AddWithValue("@bid", delBId);
                                    using (SqlDataReader drInfo = cmdBInfo.ExecuteReader())
                                    {
                                        // An ID that is no longer in the table leaves hedefSId at
                                        // 0.
                                        if (drInfo.Read()) { hedefSId = Convert.ToInt32(drInfo["StokID"]); delBarkod = drInfo["Barkod"]?.ToString(); }
                                    }
                                }
                                // hedefSId 0 means the row is already gone, so it is skipped.
                                if (hedefSId > 0 && !StokDepoServisi.BarkodHareketVarMi(hedefSId, delBarkod, conn, tran))
                                {
                                    // Deletes by ID only.
                                    using (SqlCommand cmdDelB = new SqlCommand("DELETE FROM dbo.StokBarkodlari WHERE BarkodID = @bid", conn, tran))
                                    {
                                        cmdDelB.Parameters.AddWithValue("@bid", delBId);
                                        cmdDelB.ExecuteNonQuery();
                                    }
                                }
                            }

                            // Distinct avoids running the same deletion twice for an ID queued
                            // twice.
                            foreach (int delVId in _silinecekVaryantStokIdler.Distinct())
                            {
                                // Throwing here lands in the catch below, which rolls back every
                                // write made so far in this save.
                                if (StokDepoServisi.StokHareketSayisiGetir(delVId, conn, tran) > 0) throw new InvalidOperationException("Hareketi olan bir varyant silinemez!");
                                // Barcode rows go first, then the card row.
                                using (SqlCommand cmdDelB = new SqlCommand("DELETE FROM dbo.StokBarkodlari WHERE StokID = @sid", conn, tran))
                                {
                                    cmdDelB.Parameters.AddWithValue("@sid", delVId);
                                    cmdDelB.ExecuteNonQuery();
                                }
                                // The AnaStokID condition limits the delete to variants of this
                                // root, so a stray ID cannot remove another product's card.
                                using (SqlCommand cmdDelV = new SqlCommand("DELETE FROM dbo.Stoklar WHERE StokID = @sid AND AnaStokID = @anaId", conn, tran))
                                {
                                    cmdDelV.Parameters.AddWithValue("@sid", delVId);
                                    cmdDelV.Parameters.AddWithValue("@anaId", _stokId);
                                    cmdDelV.ExecuteNonQuery();
                                }
                            }

                            // The old root name is read before the UPDATE overwrites it. It is
                            // needed both for renaming text in movements and for matching
                            // descriptions when history is moved.
                            string eskiAnaAd = "";
                            // A new card has no old name to read.
                            if (_stokId > 0)
                            {
                                using (SqlCommand cmdOldName = new SqlCommand("SELECT StokAdi FROM dbo.Stoklar WHERE StokID = @id", conn, tran))
                                {
                                    cmdOldName.Parameters.AddWithValue("@id", _stokId);
                                    // A missing row gives "".
                                    eskiAnaAd = cmdOldName.ExecuteScalar()?.ToString() ?? "";
                                }
                            }

                            // A new card is inserted with AnaStokID NULL, so it is a root.
                            if (_stokId == 0)
                            {
                                string sqlInsAna = @"
                            INSERT INTO dbo.Stoklar
                            (StokKodu, Barkod, StokAdi, KisaAd, UrunTipi, Kategori, Marka, Model, Sezon,
                             Birim, RafKodu, AlisFiyati, SatisFiyati, KdvOrani, KritikStok, Notlar,
                             AktifMi, SatisaKapali, AlisaKapali, ETicareteKapali, NegatifStokIzni,
                             AgirlikKg, HacimDesi, AnaStokID, VaryantAnaKartiMi)
                            OUTPUT INSERTED.StokID
                            VALUES
                            (@kod, @bar, @ad, @kisa, @tip, @kat, @marka, @model, @sezon,
                             @birim, @raf, @alis, @satis, @kdv, @kritik, @not,
                             @aktif, @satKapali, @alKapali, @eticKapali, @negIzni,
                             @agirlik, @hacim, NULL, @varAnaMi)";
                                using (SqlCommand cmdIns = new SqlCommand(sqlInsAna, conn, tran))
                                {
                                    // yapiDegisiyorMu becomes the parent flag, and anaBarkod is
                                    // already null when the card becomes a parent.
                                    AnaParametreleriEkle(cmdIns, anaKod, anaBarkod, anaAdi, anaBirim, kdv, yapiDegisiyorMu);
                                    // OUTPUT INSERTED.StokID gives the new root ID. Every variant
                                    // insert that follows uses it as AnaStokID.
                                    _stokId = Convert.ToInt32(cmdIns.ExecuteScalar());
                                }
                            }
                            else
                            {
                                // The UPDATE leaves AnaStokID untouched, so a root stays a root.
                                string sqlUpdAna = @"
                            UPDATE dbo.Stoklar
                            SET StokKodu = @kod, Barkod = @bar, StokAdi = @ad, KisaAd = @kisa, UrunTipi = @tip,
                                Kategori = @kat, Marka = @marka, Model = @model, Sezon = @sezon,
                                Birim = @birim, RafKodu = @raf, AlisFiyati = @alis, SatisFiyati = @satis,
                                KdvOrani = @kdv, KritikStok = @kritik, Notlar = @not,
                                AktifMi = @aktif, SatisaKapali = @satKapali, AlisaKapali = @alKapali,
                                ETicareteKapali = @eticKapali, NegatifStokIzni = @negIzni,
                                AgirlikKg = @agirlik, HacimDesi = @hacim, VaryantAnaKartiMi = @varAnaMi
                            WHERE StokID = @id";
                                using (SqlCommand cmdUpd = new SqlCommand(sqlUpdAna, conn, tran))
                                {
                                    // Parameters can be added in any order, because SqlClient
                                    // binds them by name.
                                    cmdUpd.Parameters.AddWithValue("@id", _stokId);
                                    AnaParametreleriEkle(cmdUpd, anaKod, anaBarkod, anaAdi, anaBirim, kdv, yapiDegisiyorMu);
                                    // Writes every field of the root, including a cleared barcode
                                    // when the card becomes a parent.
                                    cmdUpd.ExecuteNonQuery();

                                    // Movement texts are renamed only when the root keeps its own
                                    // identity. After a structure change the history either moves
                                    // to a variant, which is renamed through the variant's own
                                    // path, or stays under the old name.
                                    if (!yapiDegisiyorMu && !string.IsNullOrWhiteSpace(eskiAnaAd) && !string.Equals(eskiAnaAd, anaAdi, StringComparison.Ordinal))
                                    {
                                        // Runs in the same transaction, so a rollback also undoes
                                        // the renamed texts.
                                        StokAdiniHareketlerdeSenkronizeEt(_stokId, eskiAnaAd, anaAdi, conn, tran);
                                    }
                                }
                            }

                            // Each TempKey maps to the real StokID written in this save. It
                            // resolves "VAR:" barcode targets below.
                            var mapVaryantIdsByTempKey = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                            // The first variant's ID and name. It receives moved history and,
                            // after a structure change, the MAIN barcode rows.
                            int hedeflenenYeniVarId = 0;
                            string hedeflenenYeniVarAdi = "";

                            // Walks the same snapshot that was validated, in grid order.
                            foreach (DataRow row in validVaryantlar)
                            {
                                // A value of 0 means INSERT, and anything else means UPDATE of
                                // that ID.
                                int vIdRaw = row["VaryantStokID"] != DBNull.Value ? Convert.ToInt32(row["VaryantStokID"]) : 0;
                                // The fallback builds a new temp key only if the row somehow has
                                // none. The key is still stored in the map, so barcodes that point
                                // to it can resolve.
                                string tKeyRaw = row["TempKey"]?.ToString() ?? ("V" + (_tempSayac++).ToString());
                                // The code typed in the grid, trimmed.
                                string vKodu = row["StokKodu"]?.ToString()?.Trim() ?? "";
                                // An empty variant code gets a generated code inside the
                                // transaction, so the code lookup sees the rows already written in
                                // this save.
                                if (string.IsNullOrWhiteSpace(vKodu)) vKodu = StokDepoServisi.YeniStokKoduUret(conn, tran);

                                // A blank barcode is written as NULL by the parameter helper.
                                string vBarkod = row["Barkod"]?.ToString()?.Trim() ?? "";
                                string vR = row["Renk"]?.ToString()?.Trim() ?? "";
                                string vB = row["Beden"]?.ToString()?.Trim() ?? "";
                                string vK = row["Kavala"]?.ToString()?.Trim() ?? "";
                                // Rebuilt from the current name, so renaming the product renames
                                // every variant.
                                string vAdi = StokDepoServisi.VaryantGorunumAdiOlustur(anaAdi, vR, vB, vK);

                                // A null price on a variant row falls back to the root's current
                                // spin value, not to zero.
                                decimal vAlis = row["AlisFiyati"] != DBNull.Value ? Convert.ToDecimal(row["AlisFiyati"]) : spnAlisFiyat.Value;
                                decimal vSatis = row["SatisFiyati"] != DBNull.Value ? Convert.ToDecimal(row["SatisFiyati"]) : spnSatisFiyat.Value;
                                decimal vKritik = row["KritikStok"] != DBNull.Value ? Convert.ToDecimal(row["KritikStok"]) : spnKritikStok.Value;
                                // A null active flag counts as active.
                                bool vAktif = row["AktifMi"] == DBNull.Value || Convert.ToBoolean(row["AktifMi"]);

                                // New variants are inserted with AnaStokID set to the root and the
                                // parent flag set to 0.
                                if (vIdRaw == 0)
                                {
                                    string sqlInsV = @"
                                INSERT INTO dbo.Stoklar
                                (StokKodu, Barkod, StokAdi, KisaAd, UrunTipi, Kategori, Marka, Model, Sezon,
                                 Birim, RafKodu, AlisFiyati, SatisFiyati, KdvOrani, KritikStok, Notlar,
                                 AktifMi, SatisaKapali, AlisaKapali, ETicareteKapali, NegatifStokIzni,
                                 AgirlikKg, HacimDesi, AnaStokID, VaryantAnaKartiMi,
                                 VaryantRenk, VaryantBeden, VaryantKavala)
                                OUTPUT INSERTED.StokID
                                VALUES
                                (@kod, @bar, @ad, @kisa, @tip, @kat, @marka, @model, @sezon,
                                 @birim, @raf, @alis, @satis, @kdv, @kritik, @not,
                                 @aktif, @satKapali, @alKapali, @eticKapali, @negIzni,
                                 @agirlik, @hacim, @anaId, 0,
                                 @renk, @beden, @kavala)";
                                    using (SqlCommand cmdInsV = new SqlCommand(sqlInsV, conn, tran))
                                    {
                                        // The shared parameter helper fills the root values first.
                                        // Price, critical stock and active flag are then
                                        // overwritten per variant, and the rest (category, VAT,
                                        // flags, weight) is copied from the root.
                                        AnaParametreleriEkle(cmdInsV, vKodu, string.IsNullOrWhiteSpace(vBarkod) ? null : vBarkod, vAdi, anaBirim, kdv, false);
                                        // These four overwrite the root values that the helper
                                        // just added under the same names.
                                        cmdInsV.Parameters["@alis"].Value = vAlis;
                                        cmdInsV.Parameters["@satis"].Value = vSatis;
                                        cmdInsV.Parameters["@kritik"].Value = vKritik;
                                        cmdInsV.Parameters["@aktif"].Value = vAktif;
                                        // The root's ID, which was just inserted when the card is
                                        // new.
                                        cmdInsV.Parameters.AddWithValue("@anaId", _stokId);
                                        // Blank attributes are stored as NULL rather than empty
                                        // strings.
                                        cmdInsV.Parameters.AddWithValue("@renk", string.IsNullOrWhiteSpace(vR) ? (object)DBNull.Value : vR);
                                        cmdInsV.Parameters.AddWithValue("@beden", string.IsNullOrWhiteSpace(vB) ? (object)DBNull.Value : vB);
                                        cmdInsV.Parameters.AddWithValue("@kavala", string.IsNullOrWhiteSpace(vK) ? (object)DBNull.Value : vK);
                                        // The OUTPUT clause returns the new variant's ID.
                                        vIdRaw = Convert.ToInt32(cmdInsV.ExecuteScalar());
                                    }
                                }
                                else
                                {
                                    // Read before the UPDATE, so a name change can be carried into
                                    // the movement texts.
                                    string eskiVarAdi = "";
                                    using (SqlCommand cmdEskiVar = new SqlCommand("SELECT StokAdi FROM dbo.Stoklar WHERE StokID = @vid", conn, tran))
                                    { cmdEskiVar.Parameters.AddWithValue("@vid", vIdRaw); eskiVarAdi = cmdEskiVar.ExecuteScalar()?.ToString() ?? ""; }
                                    string sqlUpdV = @"
                                UPDATE dbo.Stoklar
                                SET StokKodu = @kod, Barkod = @bar, StokAdi = @ad, KisaAd = @kisa, UrunTipi = @tip,
                                    Kategori = @kat, Marka = @marka, Model = @model, Sezon = @sezon,
                                    Birim = @birim, RafKodu = @raf, AlisFiyati = @alis, SatisFiyati = @satis,
                                    KdvOrani = @kdv, KritikStok = @kritik, Notlar = @not,
                                    AktifMi = @aktif, SatisaKapali = @satKapali, AlisaKapali = @alKapali,
                                    ETicareteKapali = @eticKapali, NegatifStokIzni = @negIzni,
                                    AgirlikKg = @agirlik, HacimDesi = @hacim,
                                    AnaStokID = @anaId, VaryantAnaKartiMi = 0,
                                    VaryantRenk = @renk, VaryantBeden = @beden, VaryantKavala = @kavala
                                WHERE StokID = @vid";
                                    using (SqlCommand cmdUpdV = new SqlCommand(sqlUpdV, conn, tran))
                                    {
                                        // Identifies the variant row to update.
                                        cmdUpdV.Parameters.AddWithValue("@vid", vIdRaw);
                                        AnaParametreleriEkle(cmdUpdV, vKodu, string.IsNullOrWhiteSpace(vBarkod) ? null : vBarkod, vAdi, anaBirim, kdv, false);
                                        cmdUpdV.Parameters["@alis"].Value = vAlis;
                                        cmdUpdV.Parameters["@satis"].Value = vSatis;
                                        cmdUpdV.Parameters["@kritik"].Value = vKritik;
                                        cmdUpdV.Parameters["@aktif"].Value = vAktif;
                                        // AnaStokID is written again, which also re-links the
                                        // variant to this root.
                                        cmdUpdV.Parameters.AddWithValue("@anaId", _stokId);
                                        cmdUpdV.Parameters.AddWithValue("@renk", string.IsNullOrWhiteSpace(vR) ? (object)DBNull.Value : vR);
                                        cmdUpdV.Parameters.AddWithValue("@beden", string.IsNullOrWhiteSpace(vB) ? (object)DBNull.Value : vB);
                                        cmdUpdV.Parameters.AddWithValue("@kavala", string.IsNullOrWhiteSpace(vK) ? (object)DBNull.Value : vK);
                                        cmdUpdV.ExecuteNonQuery();

                                        // Because variant names include the product name, renaming
                                        // the product renames each saved variant's movement texts
                                        // here too.
                                        if (!string.IsNullOrWhiteSpace(eskiVarAdi) && !string.Equals(eskiVarAdi, vAdi, StringComparison.Ordinal))
                                        {
                                            StokAdiniHareketlerdeSenkronizeEt(vIdRaw, eskiVarAdi, vAdi, conn, tran);
                                        }
                                    }
                                }
                                // The temp key maps to the real StokID, whether just inserted or
                                // already existing. Barcode rows targeting "VAR:key" resolve
                                // through this map.
                                mapVaryantIdsByTempKey[tKeyRaw] = vIdRaw;

                                // The first variant in grid order becomes the target for moved
                                // history and for the root's barcode rows.
                                if (hedeflenenYeniVarId == 0)
                                {
                                    // Set only once, by the first row of the loop.
                                    hedeflenenYeniVarId = vIdRaw;
                                    hedeflenenYeniVarAdi = vAdi;
                                }
                            }

                            // Hareket Eski Ana Karttan Yeni Varyanta Aktar
                            if (hareketleriTasi && hedeflenenYeniVarId > 0)
                            {
                                // In one batch: movements, receipt lines with their product names,
                                // account lines whose description equals the old name exactly, and
                                // the root's barcode rows all move to the first variant.
                                string sqlMoveHareket = @"
                            UPDATE dbo.StokHareketleri SET StokID = @hedefId WHERE StokID = @kaynakId;
                            UPDATE dbo.FisKalemleri SET StokID = @hedefId, UrunAdi = @hedefAdi WHERE StokID = @kaynakId;
                            UPDATE dbo.CariHareketler SET StokID = @hedefId, Aciklama = CASE WHEN Aciklama = @eskiAd THEN @hedefAdi ELSE Aciklama END WHERE StokID = @kaynakId;
                            UPDATE dbo.StokBarkodlari SET StokID = @hedefId WHERE StokID = @kaynakId;";
                                using (SqlCommand cmdMove = new SqlCommand(sqlMoveHareket, conn, tran))
                                {
                                    // The target is the first variant and the source is the root.
                                    cmdMove.Parameters.AddWithValue("@hedefId", hedeflenenYeniVarId);
                                    cmdMove.Parameters.AddWithValue("@kaynakId", _stokId);
                                    cmdMove.Parameters.AddWithValue("@hedefAdi", hedeflenenYeniVarAdi);
                                    // Account lines are renamed only when their description equals
                                    // the old root name exactly. The current name is used when no
                                    // old name was read.
                                    cmdMove.Parameters.AddWithValue("@eskiAd", string.IsNullOrWhiteSpace(eskiAnaAd) ? anaAdi : eskiAnaAd);
                                    // The barcode rows that moved here are updated again by ID in
                                    // the loop below, which may change their target.
                                    cmdMove.ExecuteNonQuery();

                                    // The root's barcode comes from the box, because the card
                                    // column was already cleared by the UPDATE above.
                                    if (!string.IsNullOrWhiteSpace(txtBarkod.Text))
                                    {
                                        // The root barcode is copied to the target variant only if
                                        // that variant has no barcode of its own yet.
                                        string sqlUpdVarBarkod = "UPDATE dbo.Stoklar SET Barkod = CASE WHEN Barkod IS NULL OR Barkod = '' THEN @b ELSE Barkod END WHERE StokID = @vid";
                                        using (SqlCommand cmdVB = new SqlCommand(sqlUpdVarBarkod, conn, tran))
                                        {
                                            // The value is trimmed the same way as everywhere
                                            // else.
                                            cmdVB.Parameters.AddWithValue("@b", txtBarkod.Text.Trim());
                                            cmdVB.Parameters.AddWithValue("@vid", hedeflenenYeniVarId);
                                            cmdVB.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }

                            // Barkod Kayıtları
                            foreach (DataRow row in _dtBarkodlar.Rows)
                            {
                                // No deleted rows remain after the earlier AcceptChanges. This
                                // check stays as a guard.
                                if (row.RowState == DataRowState.Deleted) continue;
                                // ID 0 rows are merged by value, and other rows are updated by ID.
                                int bId = row["BarkodID"] != DBNull.Value ? Convert.ToInt32(row["BarkodID"]) : 0;
                                string bVal = row["Barkod"]?.ToString()?.Trim() ?? "";
                                // Rows without a value are skipped. Validation has already
                                // rejected blank saved rows.
                                if (string.IsNullOrWhiteSpace(bVal)) continue;

                                // An empty target key falls through to the root, like "MAIN".
                                string tKey = row["HedefAnahtar"]?.ToString() ?? "MAIN";
                                // Barcode rows under "MAIN" go to the root. After a structure
                                // change they go to the first variant instead, because the root no
                                // longer holds stock. A "VAR:" key missing from the map falls back
                                // to the root.
                                int hedefSId = _stokId;
                                if (tKey.StartsWith("VAR:", StringComparison.OrdinalIgnoreCase))
                                {
                                    string rawTKey = tKey.Substring(4);
                                    // A key missing from the map leaves the row on the root.
                                    if (mapVaryantIdsByTempKey.TryGetValue(rawTKey, out int mappedVid)) hedefSId = mappedVid;
                                }
                                else if (yapiDegisiyorMu && hedeflenenYeniVarId > 0)
                                {
                                    // After a structure change, MAIN rows follow the moved history
                                    // to the first variant.
                                    hedefSId = hedeflenenYeniVarId;
                                }

                                // A blank unit takes the root's unit.
                                string bBirim = string.IsNullOrWhiteSpace(row["Birim"]?.ToString()) ? anaBirim : row["Birim"].ToString().Trim();
                                // A multiplier of zero, a negative multiplier or a null is saved
                                // as 1. For example, a pack row left at 0 becomes a single-unit
                                // barcode.
                                decimal bCarpan = row["Carpan"] != DBNull.Value && Convert.ToDecimal(row["Carpan"]) > 0 ? Convert.ToDecimal(row["Carpan"]) : 1.0m;
                                // A null special price is written as 0, which means no special
                                // price.
                                decimal bOzelFiyat = row["OzelSatisFiyati"] != DBNull.Value ? Convert.ToDecimal(row["OzelSatisFiyati"]) : 0m;
                                bool bVars = row["VarsayilanMi"] != DBNull.Value && Convert.ToBoolean(row["VarsayilanMi"]);
                                string bAck = row["Aciklama"]?.ToString()?.Trim() ?? "";

                                // New rows merge by value rather than always inserting.
                                if (bId == 0)
                                {
                                    // A new row whose barcode already exists in the table takes
                                    // over that row, including moving it to this stock. No
                                    // duplicate is inserted. This covers barcodes moved between
                                    // targets in this session and rows added by the sync below on
                                    // an earlier save.
                                    string sqlMergeB = @"
                                IF EXISTS (SELECT 1 FROM dbo.StokBarkodlari WHERE Barkod = @bar)
                                    UPDATE dbo.StokBarkodlari
                                    SET StokID = @sid, Birim = @birim, Carpan = @carpan, OzelSatisFiyati = @fiy, VarsayilanMi = @vars, Aciklama = @ack
                                    WHERE Barkod = @bar;
                                ELSE
                                    INSERT INTO dbo.StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama)
                                    VALUES (@sid, @bar, @birim, @carpan, @fiy, @vars, @ack);";
                                    // Every row holding this value is updated, whichever stock it
                                    // belonged to. The clash check above allowed that only within
                                    // this product family.
                                    using (SqlCommand cmdMergeB = new SqlCommand(sqlMergeB, conn, tran))
                                    {
                                        cmdMergeB.Parameters.AddWithValue("@sid", hedefSId);
                                        cmdMergeB.Parameters.AddWithValue("@bar", bVal);
                                        cmdMergeB.Parameters.AddWithValue("@birim", bBirim);
                                        cmdMergeB.Parameters.AddWithValue("@carpan", bCarpan);
                                        cmdMergeB.Parameters.AddWithValue("@fiy", bOzelFiyat);
                                        cmdMergeB.Parameters.AddWithValue("@vars", bVars);
                                        // A blank description is stored as NULL.
                                        cmdMergeB.Parameters.AddWithValue("@ack", string.IsNullOrWhiteSpace(bAck) ? (object)DBNull.Value : bAck);
                                        cmdMergeB.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    // Existing rows are updated by their ID, and the target stock
                                    // may change here when the user picks another variant.
                                    string sqlUpdB = @"
                                UPDATE dbo.StokBarkodlari
                                SET StokID = @sid, Barkod = @bar, Birim = @birim, Carpan = @carpan, OzelSatisFiyati = @fiy, VarsayilanMi = @vars, Aciklama = @ack
                                WHERE BarkodID = @bid";
                                    // Updated by ID. The value itself may change too, unless the
                                    // row is locked in the grid.
                                    using (SqlCommand cmdUpdB = new SqlCommand(sqlUpdB, conn, tran))
                                    {
                                        cmdUpdB.Parameters.AddWithValue("@bid", bId);
                                        // The target stock comes from the key resolution above.
                                        cmdUpdB.Parameters.AddWithValue("@sid", hedefSId);
                                        cmdUpdB.Parameters.AddWithValue("@bar", bVal);
                                        cmdUpdB.Parameters.AddWithValue("@birim", bBirim);
                                        cmdUpdB.Parameters.AddWithValue("@carpan", bCarpan);
                                        cmdUpdB.Parameters.AddWithValue("@fiy", bOzelFiyat);
                                        cmdUpdB.Parameters.AddWithValue("@vars", bVars);
                                        cmdUpdB.Parameters.AddWithValue("@ack", string.IsNullOrWhiteSpace(bAck) ? (object)DBNull.Value : bAck);
                                        cmdUpdB.ExecuteNonQuery();
                                    }
                                }
                            }

                            // ŞEMA TUTARLILIĞI (CONSISTENCY): Ana ve Varyant Stoklarının ana barkodunu Stoklar kartına yaz
                            var allStockIds = new List<int>();
                            // When the card switches to the variant structure, the root is written
                            // with a null barcode and is left out of this sync. Syncing it would
                            // pull a barcode back onto the root from its leftover barcode rows,
                            // and the root would act as a sellable stock line again.
                            if (!yapiDegisiyorMu) allStockIds.Add(_stokId);
                            // Every variant written in this save takes part in the sync.
                            allStockIds.AddRange(mapVaryantIdsByTempKey.Values);

                            // Per stock: a card barcode missing from the barcode table gets a row,
                            // and a card without a barcode takes one from the table.
                            foreach (int sidTaraf in allStockIds.Distinct())
                            {
                                // Defaults used when the card row cannot be read.
                                string kartBarkod = null;
                                string kartBirim = "Adet";
                                using (SqlCommand cmdInfo = new SqlCommand("SELECT Barkod, Birim FROM dbo.Stoklar WHERE StokID = @sid", conn, tran))
                                {
                                    cmdInfo.Parameters.AddWithValue("@sid", sidTaraf);
                                    using (SqlDataReader drInfo = cmdInfo.ExecuteReader())
                                    {
                                        if (drInfo.Read())
                                        {
                                            // A DBNull barcode gives "", which counts as no
                                            // barcode.
                                            kartBarkod = drInfo["Barkod"]?.ToString()?.Trim();
                                            string kBirim = drInfo["Birim"]?.ToString()?.Trim();
                                            // A blank unit falls back to "Adet".
                                            if (!string.IsNullOrEmpty(kBirim)) kartBirim = kBirim;
                                        }
                                    }
                                }

                                // When the card has a barcode that is missing from the barcode
                                // table, it is added as a default row with multiplier 1. Scanning
                                // by the card barcode then resolves the same way as scanning by a
                                // table barcode.
                                if (!string.IsNullOrWhiteSpace(kartBarkod))
                                {
                                    // The search covers the whole barcode table, not just this
                                    // stock's rows.
                                    bool barkodZatenVar = false;
                                    using (SqlCommand cmdExist = new SqlCommand("SELECT COUNT(1) FROM dbo.StokBarkodlari WHERE Barkod = @kartBar", conn, tran))
                                    {
                                        cmdExist.Parameters.AddWithValue("@kartBar", kartBarkod);
                                        // COUNT returns a number even when nothing matches, so the
                                        // conversion always has a value.
                                        barkodZatenVar = Convert.ToInt32(cmdExist.ExecuteScalar()) > 0;
                                    }
                                    // The inserted row is a default, single-unit row with price 0
                                    // and the description "Ana Barkod".
                                    if (!barkodZatenVar)
                                    {
                                        using (SqlCommand cmdIsB = new SqlCommand(@"
                                    INSERT INTO dbo.StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama)
                                    VALUES (@sid, @kartBar, @kartBirim, 1, 0, 1, 'Ana Barkod')", conn, tran))
                                        {
                                            // The row is attached to the stock being synced.
                                            cmdIsB.Parameters.AddWithValue("@sid", sidTaraf);
                                            cmdIsB.Parameters.AddWithValue("@kartBar", kartBarkod);
                                            cmdIsB.Parameters.AddWithValue("@kartBirim", kartBirim);
                                            cmdIsB.ExecuteNonQuery();
                                        }
                                    }
                                }
                                else
                                {
                                    // When the card has no barcode, it takes the best table
                                    // barcode: a default row first, then a multiplier of 1, then
                                    // the oldest ID. For example, a card with only a 12-pack row
                                    // and a single row gets the single one.
                                    using (SqlCommand cmdBestB = new SqlCommand(@"
                                SELECT TOP 1 Barkod FROM dbo.StokBarkodlari
                                WHERE StokID = @sid
                                ORDER BY VarsayilanMi DESC, CASE WHEN Carpan = 1 THEN 0 ELSE 1 END, BarkodID ASC", conn, tran))
                                    {
                                        cmdBestB.Parameters.AddWithValue("@sid", sidTaraf);
                                        // ExecuteScalar returns null when the stock has no barcode
                                        // rows.
                                        object bScalar = cmdBestB.ExecuteScalar();
                                        // A blank table value is not copied to the card.
                                        if (bScalar != null && bScalar != DBNull.Value && !string.IsNullOrWhiteSpace(bScalar.ToString()))
                                        {
                                            // Writes the chosen table barcode onto the card
                                            // column.
                                            using (SqlCommand cmdUpSynB = new SqlCommand("UPDATE dbo.Stoklar SET Barkod = @varsBar WHERE StokID = @sid", conn, tran))
                                            {
                                                cmdUpSynB.Parameters.AddWithValue("@varsBar", bScalar.ToString().Trim());
                                                cmdUpSynB.Parameters.AddWithValue("@sid", sidTaraf);
                                                cmdUpSynB.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                }
                            }

                            // Commit happens only after every step. Any exception before it
                            // reaches the rollback, and the form stays open with the user's edits
                            // intact.
                            tran.Commit();
                            // After a structure change the root card stops being a stock line of
                            // its own, so the caller gets a variant ID instead. If the form was
                            // opened from a variant that still exists after the save, that variant
                            // is returned. Otherwise the first saved variant is returned. Without
                            // a structure change the root ID is returned.
                            _sonKaydedilenStokId = yapiDegisiyorMu ? ((_baslangicVaryantStokId > 0 && mapVaryantIdsByTempKey.Values.Contains(_baslangicVaryantStokId)) ? _baslangicVaryantStokId : hedeflenenYeniVarId) : _stokId;
                            // Marks the save as successful for the caller.
                            this.DialogResult = DialogResult.OK;
                            // Close shuts the form even when it was not shown as a modal dialog.
                            this.Close();
                        }
                        catch
                        {
                            // The exception is rethrown so the outer handler shows the message.
                            // The form is not closed.
                            tran.Rollback();
                            // The form stays open with every edit and queue intact, so the user
                            // can correct the data and save again.
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the message of whatever error stopped the load, the checks or the
                // transaction.
                DevExpress.XtraEditors.XtraMessageBox.Show("Stok kartı kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds every card parameter from the root's form fields. Callers that save variants
        /// overwrite price, critical stock and active flag after this call.
        /// </summary>
        private void AnaParametreleriEkle(SqlCommand cmd, string kod, string barkod, string stokAdi, string birim, decimal kdv, bool varyantAnaKartiMi)
        {
            // Fills the parameters shared by the root INSERT, the root UPDATE and the variant
            // statements. Text boxes that are blank become NULL, except type and unit, which have
            // defaults.
            cmd.Parameters.AddWithValue("@kod", kod);
            // A blank barcode is stored as NULL. The sync step then treats the card as having no
            // barcode.
            cmd.Parameters.AddWithValue("@bar", string.IsNullOrWhiteSpace(barkod) ? (object)DBNull.Value : barkod);
            cmd.Parameters.AddWithValue("@ad", stokAdi);
            cmd.Parameters.AddWithValue("@kisa", string.IsNullOrWhiteSpace(txtKisaAd.Text) ? (object)DBNull.Value : txtKisaAd.Text.Trim());
            // An empty product type is saved as "Ticari Mal".
            cmd.Parameters.AddWithValue("@tip", string.IsNullOrWhiteSpace(cmbUrunTipi.Text) ? "Ticari Mal" : cmbUrunTipi.Text.Trim());
            cmd.Parameters.AddWithValue("@kat", string.IsNullOrWhiteSpace(cmbKategori.Text) ? (object)DBNull.Value : cmbKategori.Text.Trim());
            cmd.Parameters.AddWithValue("@marka", string.IsNullOrWhiteSpace(cmbMarka.Text) ? (object)DBNull.Value : cmbMarka.Text.Trim());
            cmd.Parameters.AddWithValue("@model", string.IsNullOrWhiteSpace(txtModel.Text) ? (object)DBNull.Value : txtModel.Text.Trim());
            cmd.Parameters.AddWithValue("@sezon", string.IsNullOrWhiteSpace(txtSezon.Text) ? (object)DBNull.Value : txtSezon.Text.Trim());
            cmd.Parameters.AddWithValue("@birim", birim);
            cmd.Parameters.AddWithValue("@raf", string.IsNullOrWhiteSpace(txtRafKodu.Text) ? (object)DBNull.Value : txtRafKodu.Text.Trim());
            cmd.Parameters.AddWithValue("@alis", spnAlisFiyat.Value);
            cmd.Parameters.AddWithValue("@satis", spnSatisFiyat.Value);
            // The VAT rate parsed by the caller. Variants always share the root's rate.
            cmd.Parameters.AddWithValue("@kdv", kdv);
            cmd.Parameters.AddWithValue("@kritik", spnKritikStok.Value);
            cmd.Parameters.AddWithValue("@not", string.IsNullOrWhiteSpace(memoNotlar.Text) ? (object)DBNull.Value : memoNotlar.Text.Trim());
            cmd.Parameters.AddWithValue("@aktif", chkAktif.Checked);
            cmd.Parameters.AddWithValue("@satKapali", chkSatisaKapali.Checked);
            cmd.Parameters.AddWithValue("@alKapali", chkAlisaKapali.Checked);
            cmd.Parameters.AddWithValue("@eticKapali", chkETicareteKapali.Checked);
            cmd.Parameters.AddWithValue("@negIzni", chkNegatifStokIzni.Checked);
            cmd.Parameters.AddWithValue("@agirlik", spnAgirlikKg.Value);
            cmd.Parameters.AddWithValue("@hacim", spnHacimDesi.Value);
            // Variant statements pass false here, and the variant SQL also writes 0 for this
            // column directly.
            cmd.Parameters.AddWithValue("@varAnaMi", varyantAnaKartiMi);
        }

        private static void StokAdiniHareketlerdeSenkronizeEt(int stokId, string eskiAd, string yeniAd, SqlConnection conn, SqlTransaction tran)
        {
            // Renames product names and descriptions in movement tables. The two LIKE updates keep
            // the tail after the old name. For example, with old name "Gömlek" and new name
            // "Gömlek Slim", "Gömlek (3 adet)" becomes "Gömlek Slim (3 adet)". At most 500
            // characters of the tail are kept.
            string sqlUpdTxt = @"
                UPDATE dbo.FisKalemleri SET UrunAdi = @yeni WHERE StokID = @id OR (ISNULL(StokID, 0) = 0 AND UrunAdi = @eski);
                UPDATE dbo.CariHareketler SET Aciklama = @yeni WHERE StokID = @id AND Aciklama = @eski;
                UPDATE dbo.CariHareketler SET Aciklama = @yeni + SUBSTRING(Aciklama, LEN(@eski) + 1, 500) WHERE ISNULL(StokID, 0) IN (0, @id) AND Aciklama LIKE @eski + N' (%';
                UPDATE dbo.CariHareketler SET Aciklama = @yeni + SUBSTRING(Aciklama, LEN(@eski) + 1, 500) WHERE ISNULL(StokID, 0) IN (0, @id) AND Aciklama LIKE @eski + N' - Yükleme%';
                UPDATE dbo.StokHareketleri SET Aciklama = @yeni WHERE StokID = @id AND Aciklama = @eski;";
            // Receipt lines linked to the stock are renamed whatever their current text. Unlinked
            // lines change only when their text equals the old name exactly. Account lines with no
            // StokID are matched by text alone.
            using (SqlCommand cmd = new SqlCommand(sqlUpdTxt, conn, tran))
            {
                // Runs on the caller's connection and transaction, so it commits or rolls back
                // with the rest of the save.
                cmd.Parameters.AddWithValue("@id", stokId);
                cmd.Parameters.AddWithValue("@eski", eskiAd);
                cmd.Parameters.AddWithValue("@yeni", yeniAd);
                cmd.ExecuteNonQuery();
            }
        }

        private void btnIptal_Click(object sender, EventArgs e)
        {
            // Closes without saving. The queued deletions and table edits are simply dropped.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// F2 saves. Esc cancels only when neither grid is in edit mode, so Esc first closes an
        /// open cell editor.
        /// </summary>
        private void frmStokKarti_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form receives these keys before the
            // focused control does.
            if (e.KeyCode == Keys.F2)
            {
                // F2 runs the same method as the save button, with every check.
                btnKaydet_Click(sender, e);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // While a grid cell is being edited, Esc goes to the editor and the form stays
                // open.
                if (gvBarkodlar.IsEditing || gvVaryantlar.IsEditing) return;
                btnIptal_Click(sender, e);
                e.Handled = true;
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container if one was created, then lets the base form dispose its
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
        /// Layout code that creates the controls, places them and sets their appearance. It wires
        /// only the save, cancel and key handlers. OlaylariBagla attaches every other handler, and
        /// grid columns are added at run time by TablolariVeGridleriHazirla.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new DevExpress.XtraEditors.PanelControl();
            this.lblHeaderTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblHeaderSub = new DevExpress.XtraEditors.LabelControl();
            this.pnlFooter = new DevExpress.XtraEditors.PanelControl();
            this.lblFooterBilgi = new DevExpress.XtraEditors.LabelControl();
            this.btnKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton();
            this.tabMain = new DevExpress.XtraTab.XtraTabControl();
            this.tabGenel = new DevExpress.XtraTab.XtraTabPage();
            this.tabBarkodlar = new DevExpress.XtraTab.XtraTabPage();
            this.tabVaryantlar = new DevExpress.XtraTab.XtraTabPage();
            this.grpGenelKimlik = new DevExpress.XtraEditors.GroupControl();
            this.lblStokKodu = new DevExpress.XtraEditors.LabelControl();
            this.txtStokKodu = new DevExpress.XtraEditors.TextEdit();
            this.btnKodUret = new DevExpress.XtraEditors.SimpleButton();
            this.lblAnaBarkod = new DevExpress.XtraEditors.LabelControl();
            this.txtBarkod = new DevExpress.XtraEditors.TextEdit();
            this.btnAnaBarkodUret = new DevExpress.XtraEditors.SimpleButton();
            this.lblStokAdi = new DevExpress.XtraEditors.LabelControl();
            this.txtStokAdi = new DevExpress.XtraEditors.TextEdit();
            this.lblKisaAd = new DevExpress.XtraEditors.LabelControl();
            this.txtKisaAd = new DevExpress.XtraEditors.TextEdit();
            this.lblUrunTipi = new DevExpress.XtraEditors.LabelControl();
            this.cmbUrunTipi = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblKategori = new DevExpress.XtraEditors.LabelControl();
            this.cmbKategori = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblMarka = new DevExpress.XtraEditors.LabelControl();
            this.cmbMarka = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblModel = new DevExpress.XtraEditors.LabelControl();
            this.txtModel = new DevExpress.XtraEditors.TextEdit();
            this.lblSezon = new DevExpress.XtraEditors.LabelControl();
            this.txtSezon = new DevExpress.XtraEditors.TextEdit();
            this.lblBirim = new DevExpress.XtraEditors.LabelControl();
            this.cmbBirim = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblRafKodu = new DevExpress.XtraEditors.LabelControl();
            this.txtRafKodu = new DevExpress.XtraEditors.TextEdit();
            this.grpFiyatKdv = new DevExpress.XtraEditors.GroupControl();
            this.lblAlisFiyat = new DevExpress.XtraEditors.LabelControl();
            this.spnAlisFiyat = new DevExpress.XtraEditors.SpinEdit();
            this.lblSatisFiyat = new DevExpress.XtraEditors.LabelControl();
            this.spnSatisFiyat = new DevExpress.XtraEditors.SpinEdit();
            this.lblKdv = new DevExpress.XtraEditors.LabelControl();
            this.cmbKdv = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblKritikStok = new DevExpress.XtraEditors.LabelControl();
            this.spnKritikStok = new DevExpress.XtraEditors.SpinEdit();
            this.lblNotlar = new DevExpress.XtraEditors.LabelControl();
            this.memoNotlar = new DevExpress.XtraEditors.MemoEdit();
            this.grpDurumIzin = new DevExpress.XtraEditors.GroupControl();
            this.chkAktif = new DevExpress.XtraEditors.CheckEdit();
            this.chkSatisaKapali = new DevExpress.XtraEditors.CheckEdit();
            this.chkAlisaKapali = new DevExpress.XtraEditors.CheckEdit();
            this.chkETicareteKapali = new DevExpress.XtraEditors.CheckEdit();
            this.chkNegatifStokIzni = new DevExpress.XtraEditors.CheckEdit();
            this.pnlBarkodTop = new DevExpress.XtraEditors.PanelControl();
            this.btnBarkodEkle = new DevExpress.XtraEditors.SimpleButton();
            this.btnBarkodSil = new DevExpress.XtraEditors.SimpleButton();
            this.btnBarkodEan13Uret = new DevExpress.XtraEditors.SimpleButton();
            this.lblAgirlikKg = new DevExpress.XtraEditors.LabelControl();
            this.spnAgirlikKg = new DevExpress.XtraEditors.SpinEdit();
            this.lblHacimDesi = new DevExpress.XtraEditors.LabelControl();
            this.spnHacimDesi = new DevExpress.XtraEditors.SpinEdit();
            this.gcBarkodlar = new DevExpress.XtraGrid.GridControl();
            this.gvBarkodlar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlVaryantTop = new DevExpress.XtraEditors.PanelControl();
            this.btnVaryantEkle = new DevExpress.XtraEditors.SimpleButton();
            this.btnVaryantSil = new DevExpress.XtraEditors.SimpleButton();
            this.btnHizliMatris = new DevExpress.XtraEditors.SimpleButton();
            this.btnVaryantBarkodUret = new DevExpress.XtraEditors.SimpleButton();
            this.gcVaryantlar = new DevExpress.XtraGrid.GridControl();
            this.gvVaryantlar = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).BeginInit();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFooter)).BeginInit();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            this.tabGenel.SuspendLayout();
            this.tabBarkodlar.SuspendLayout();
            this.tabVaryantlar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpGenelKimlik)).BeginInit();
            this.grpGenelKimlik.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFiyatKdv)).BeginInit();
            this.grpFiyatKdv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDurumIzin)).BeginInit();
            this.grpDurumIzin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBarkodTop)).BeginInit();
            this.pnlBarkodTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcBarkodlar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBarkodlar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlVaryantTop)).BeginInit();
            this.pnlVaryantTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcVaryantlar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVaryantlar)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHeader.Controls.Add(this.lblHeaderTitle);
            this.pnlHeader.Controls.Add(this.lblHeaderSub);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Size = new System.Drawing.Size(920, 56);
            this.pnlHeader.Padding = new System.Windows.Forms.Padding(14, 8, 14, 6);
            // 
            // lblHeaderTitle
            // 
            this.lblHeaderTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Bold);
            this.lblHeaderTitle.Location = new System.Drawing.Point(14, 7);
            this.lblHeaderTitle.Name = "lblHeaderTitle";
            this.lblHeaderTitle.Text = "Stok Kartı Yönetimi";
            // 
            // lblHeaderSub
            // 
            this.lblHeaderSub.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Regular);
            this.lblHeaderSub.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.lblHeaderSub.Appearance.Options.UseFont = true;
            this.lblHeaderSub.Appearance.Options.UseForeColor = true;
            this.lblHeaderSub.Location = new System.Drawing.Point(15, 32);
            this.lblHeaderSub.Name = "lblHeaderSub";
            this.lblHeaderSub.Text = "Genel Özellikler, Çoklu Barkod / Koli Çarpanı ve Varyant Matrisi (Renk / Beden / Kavala)";
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.lblFooterBilgi);
            this.pnlFooter.Controls.Add(this.btnKaydet);
            this.pnlFooter.Controls.Add(this.btnIptal);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Size = new System.Drawing.Size(920, 50);
            // 
            // lblFooterBilgi
            // 
            this.lblFooterBilgi.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Italic);
            this.lblFooterBilgi.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.lblFooterBilgi.Appearance.Options.UseFont = true;
            this.lblFooterBilgi.Appearance.Options.UseForeColor = true;
            this.lblFooterBilgi.Location = new System.Drawing.Point(14, 17);
            this.lblFooterBilgi.Name = "lblFooterBilgi";
            this.lblFooterBilgi.Text = "İpucu: Ana barkod zorunlu değildir; barkod ve koli çarpanlarını 2. sekmeden de tanımlayabilirsiniz.";
            // 
            // btnKaydet
            // 
            this.btnKaydet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKaydet.Appearance.BackColor = System.Drawing.Color.FromArgb(16, 150, 72);
            this.btnKaydet.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnKaydet.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Appearance.Options.UseBackColor = true;
            this.btnKaydet.Appearance.Options.UseForeColor = true;
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnKaydet.Location = new System.Drawing.Point(658, 8);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(135, 34);
            this.btnKaydet.TabIndex = 100;
            this.btnKaydet.Text = "Kaydet (F2)";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);
            // 
            // btnIptal
            // 
            this.btnIptal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIptal.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Regular);
            this.btnIptal.Appearance.Options.UseFont = true;
            this.btnIptal.Location = new System.Drawing.Point(801, 8);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new System.Drawing.Size(105, 34);
            this.btnIptal.TabIndex = 101;
            this.btnIptal.Text = "İptal (Esc)";
            this.btnIptal.Click += new System.EventHandler(this.btnIptal_Click);
            // 
            // tabMain
            // 
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedTabPage = this.tabGenel;
            this.tabMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.tabGenel, this.tabBarkodlar, this.tabVaryantlar });
            // 
            // tabGenel
            // 
            this.tabGenel.Name = "tabGenel";
            this.tabGenel.Text = "  Genel Bilgiler  ";
            this.tabGenel.Padding = new System.Windows.Forms.Padding(8);
            this.tabGenel.Controls.Add(this.grpDurumIzin);
            this.tabGenel.Controls.Add(this.grpFiyatKdv);
            this.tabGenel.Controls.Add(this.grpGenelKimlik);
            // 
            // grpGenelKimlik
            // 
            this.grpGenelKimlik.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.grpGenelKimlik.AppearanceCaption.Options.UseFont = true;
            this.grpGenelKimlik.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpGenelKimlik.Name = "grpGenelKimlik";
            this.grpGenelKimlik.Size = new System.Drawing.Size(898, 232);
            this.grpGenelKimlik.Text = "Ürün Kimlik ve Tanımları";
            // 
            // lblStokKodu
            // 
            this.lblStokKodu.Location = new System.Drawing.Point(16, 34);
            this.lblStokKodu.Text = "Stok Kodu:";
            // 
            // txtStokKodu
            // 
            this.txtStokKodu.Location = new System.Drawing.Point(135, 31);
            this.txtStokKodu.Size = new System.Drawing.Size(185, 24);
            this.txtStokKodu.TabIndex = 0;
            // 
            // btnKodUret
            // 
            this.btnKodUret.Location = new System.Drawing.Point(326, 30);
            this.btnKodUret.Size = new System.Drawing.Size(92, 26);
            this.btnKodUret.TabIndex = 1;
            this.btnKodUret.Text = "⚡ Kod Üret";
            // 
            // lblAnaBarkod
            // 
            this.lblAnaBarkod.Location = new System.Drawing.Point(450, 34);
            this.lblAnaBarkod.Text = "Ana Barkod:";
            // 
            // txtBarkod
            // 
            this.txtBarkod.Location = new System.Drawing.Point(565, 31);
            this.txtBarkod.Size = new System.Drawing.Size(205, 24);
            this.txtBarkod.Properties.NullValuePrompt = "Opsiyonel (Şart değil)";
            this.txtBarkod.Properties.NullValuePromptShowForEmptyValue = true;
            this.txtBarkod.TabIndex = 2;
            // 
            // btnAnaBarkodUret
            // 
            this.btnAnaBarkodUret.Location = new System.Drawing.Point(776, 30);
            this.btnAnaBarkodUret.Size = new System.Drawing.Size(106, 26);
            this.btnAnaBarkodUret.TabIndex = 3;
            this.btnAnaBarkodUret.Text = "⚡ Barkod Üret";
            // 
            // lblStokAdi
            // 
            this.lblStokAdi.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblStokAdi.Appearance.Options.UseFont = true;
            this.lblStokAdi.Location = new System.Drawing.Point(16, 67);
            this.lblStokAdi.Text = "Stok / Ürün Adı: *";
            // 
            // txtStokAdi
            // 
            this.txtStokAdi.Location = new System.Drawing.Point(135, 64);
            this.txtStokAdi.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.txtStokAdi.Properties.Appearance.Options.UseFont = true;
            this.txtStokAdi.Size = new System.Drawing.Size(747, 24);
            this.txtStokAdi.TabIndex = 4;
            // 
            // lblKisaAd
            // 
            this.lblKisaAd.Location = new System.Drawing.Point(16, 100);
            this.lblKisaAd.Text = "Kısa Adı (Etiket):";
            // 
            // txtKisaAd
            // 
            this.txtKisaAd.Location = new System.Drawing.Point(135, 97);
            this.txtKisaAd.Size = new System.Drawing.Size(283, 24);
            this.txtKisaAd.TabIndex = 5;
            // 
            // lblUrunTipi
            // 
            this.lblUrunTipi.Location = new System.Drawing.Point(450, 100);
            this.lblUrunTipi.Text = "Ürün Tipi:";
            // 
            // cmbUrunTipi
            // 
            this.cmbUrunTipi.Location = new System.Drawing.Point(565, 97);
            this.cmbUrunTipi.Size = new System.Drawing.Size(317, 24);
            this.cmbUrunTipi.Properties.Items.AddRange(new object[] { "Ticari Mal", "Hammadde", "Yarı Mamul", "Mamul", "Hizmet", "Sarf Malzemesi", "Demirbaş" });
            this.cmbUrunTipi.TabIndex = 6;
            // 
            // lblKategori
            // 
            this.lblKategori.Location = new System.Drawing.Point(16, 133);
            this.lblKategori.Text = "Kategori / Bölüm:";
            // 
            // cmbKategori
            // 
            this.cmbKategori.Location = new System.Drawing.Point(135, 130);
            this.cmbKategori.Size = new System.Drawing.Size(283, 24);
            this.cmbKategori.TabIndex = 7;
            // 
            // lblMarka
            // 
            this.lblMarka.Location = new System.Drawing.Point(450, 133);
            this.lblMarka.Text = "Marka:";
            // 
            // cmbMarka
            // 
            this.cmbMarka.Location = new System.Drawing.Point(565, 130);
            this.cmbMarka.Size = new System.Drawing.Size(317, 24);
            this.cmbMarka.TabIndex = 8;
            // 
            // lblModel
            // 
            this.lblModel.Location = new System.Drawing.Point(16, 166);
            this.lblModel.Text = "Model:";
            // 
            // txtModel
            // 
            this.txtModel.Location = new System.Drawing.Point(135, 163);
            this.txtModel.Size = new System.Drawing.Size(283, 24);
            this.txtModel.TabIndex = 9;
            // 
            // lblSezon
            // 
            this.lblSezon.Location = new System.Drawing.Point(450, 166);
            this.lblSezon.Text = "Sezon / Koleksiyon:";
            // 
            // txtSezon
            // 
            this.txtSezon.Location = new System.Drawing.Point(565, 163);
            this.txtSezon.Size = new System.Drawing.Size(317, 24);
            this.txtSezon.TabIndex = 10;
            // 
            // lblBirim
            // 
            this.lblBirim.Location = new System.Drawing.Point(16, 199);
            this.lblBirim.Text = "Ana Birim:";
            // 
            // cmbBirim
            // 
            this.cmbBirim.Location = new System.Drawing.Point(135, 196);
            this.cmbBirim.Size = new System.Drawing.Size(283, 24);
            this.cmbBirim.Properties.Items.AddRange(new object[] { "Adet", "Kg", "Gram", "Ton", "Litre", "Metre", "Paket", "Koli", "Kutu", "Çuval", "Teneke", "Palet" });
            this.cmbBirim.TabIndex = 11;
            // 
            // lblRafKodu
            // 
            this.lblRafKodu.Location = new System.Drawing.Point(450, 199);
            this.lblRafKodu.Text = "Raf / Lokasyon Kodu:";
            // 
            // txtRafKodu
            // 
            this.txtRafKodu.Location = new System.Drawing.Point(565, 196);
            this.txtRafKodu.Size = new System.Drawing.Size(317, 24);
            this.txtRafKodu.TabIndex = 12;
            this.grpGenelKimlik.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblStokKodu, this.txtStokKodu, this.btnKodUret, this.lblAnaBarkod, this.txtBarkod, this.btnAnaBarkodUret,
                this.lblStokAdi, this.txtStokAdi, this.lblKisaAd, this.txtKisaAd, this.lblUrunTipi, this.cmbUrunTipi,
                this.lblKategori, this.cmbKategori, this.lblMarka, this.cmbMarka, this.lblModel, this.txtModel,
                this.lblSezon, this.txtSezon, this.lblBirim, this.cmbBirim, this.lblRafKodu, this.txtRafKodu });
            // 
            // grpFiyatKdv
            // 
            this.grpFiyatKdv.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.grpFiyatKdv.AppearanceCaption.Options.UseFont = true;
            this.grpFiyatKdv.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpFiyatKdv.Name = "grpFiyatKdv";
            this.grpFiyatKdv.Size = new System.Drawing.Size(898, 128);
            this.grpFiyatKdv.Text = "Fiyat, KDV, Kritik Stok ve Açıklama";
            // 
            // lblAlisFiyat
            // 
            this.lblAlisFiyat.Location = new System.Drawing.Point(16, 34);
            this.lblAlisFiyat.Text = "Alış Fiyatı:";
            // 
            // spnAlisFiyat
            // 
            this.spnAlisFiyat.Location = new System.Drawing.Point(135, 31);
            this.spnAlisFiyat.Size = new System.Drawing.Size(135, 24);
            this.spnAlisFiyat.Properties.DisplayFormat.FormatString = "N2";
            this.spnAlisFiyat.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spnAlisFiyat.Properties.EditFormat.FormatString = "N2";
            this.spnAlisFiyat.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spnAlisFiyat.Properties.MaxValue = 100000000m;
            this.spnAlisFiyat.TabIndex = 13;
            // 
            // lblSatisFiyat
            // 
            this.lblSatisFiyat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblSatisFiyat.Appearance.Options.UseFont = true;
            this.lblSatisFiyat.Location = new System.Drawing.Point(288, 34);
            this.lblSatisFiyat.Text = "Satış Fiyatı:";
            // 
            // spnSatisFiyat
            // 
            this.spnSatisFiyat.Location = new System.Drawing.Point(368, 31);
            this.spnSatisFiyat.Size = new System.Drawing.Size(140, 24);
            this.spnSatisFiyat.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Bold);
            this.spnSatisFiyat.Properties.Appearance.Options.UseFont = true;
            this.spnSatisFiyat.Properties.DisplayFormat.FormatString = "N2";
            this.spnSatisFiyat.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spnSatisFiyat.Properties.EditFormat.FormatString = "N2";
            this.spnSatisFiyat.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spnSatisFiyat.Properties.MaxValue = 100000000m;
            this.spnSatisFiyat.TabIndex = 14;
            // 
            // lblKdv
            // 
            this.lblKdv.Location = new System.Drawing.Point(526, 34);
            this.lblKdv.Text = "KDV (%):";
            // 
            // cmbKdv
            // 
            this.cmbKdv.Location = new System.Drawing.Point(588, 31);
            this.cmbKdv.Size = new System.Drawing.Size(80, 24);
            this.cmbKdv.Properties.Items.AddRange(new object[] { "0", "1", "10", "20" });
            this.cmbKdv.TabIndex = 15;
            // 
            // lblKritikStok
            // 
            this.lblKritikStok.Location = new System.Drawing.Point(686, 34);
            this.lblKritikStok.Text = "Kritik Stok:";
            // 
            // spnKritikStok
            // 
            this.spnKritikStok.Location = new System.Drawing.Point(756, 31);
            this.spnKritikStok.Size = new System.Drawing.Size(126, 24);
            this.spnKritikStok.Properties.DisplayFormat.FormatString = "N2";
            this.spnKritikStok.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spnKritikStok.Properties.MaxValue = 100000000m;
            this.spnKritikStok.TabIndex = 16;
            // 
            // lblNotlar
            // 
            this.lblNotlar.Location = new System.Drawing.Point(16, 68);
            this.lblNotlar.Text = "Açıklama / Not:";
            // 
            // memoNotlar
            // 
            this.memoNotlar.Location = new System.Drawing.Point(135, 65);
            this.memoNotlar.Size = new System.Drawing.Size(747, 50);
            this.memoNotlar.TabIndex = 17;
            this.grpFiyatKdv.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblAlisFiyat, this.spnAlisFiyat, this.lblSatisFiyat, this.spnSatisFiyat, this.lblKdv, this.cmbKdv,
                this.lblKritikStok, this.spnKritikStok, this.lblNotlar, this.memoNotlar });
            // 
            // grpDurumIzin
            // 
            this.grpDurumIzin.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.grpDurumIzin.AppearanceCaption.Options.UseFont = true;
            this.grpDurumIzin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpDurumIzin.Name = "grpDurumIzin";
            this.grpDurumIzin.Text = "Ürün Durum ve Satış İzinleri";
            // 
            // chkAktif
            // 
            this.chkAktif.Location = new System.Drawing.Point(16, 32);
            this.chkAktif.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.chkAktif.Properties.Appearance.Options.UseFont = true;
            this.chkAktif.Properties.Caption = "Aktif Ürün (Sistemde görünür)";
            this.chkAktif.Size = new System.Drawing.Size(215, 22);
            this.chkAktif.EditValue = true;
            this.chkAktif.TabIndex = 18;
            // 
            // chkSatisaKapali
            // 
            this.chkSatisaKapali.Location = new System.Drawing.Point(248, 32);
            this.chkSatisaKapali.Properties.Caption = "Satışa Kapalı (Fatura/POS kesilemez)";
            this.chkSatisaKapali.Size = new System.Drawing.Size(245, 22);
            this.chkSatisaKapali.TabIndex = 19;
            // 
            // chkAlisaKapali
            // 
            this.chkAlisaKapali.Location = new System.Drawing.Point(510, 32);
            this.chkAlisaKapali.Properties.Caption = "Alışa Kapalı";
            this.chkAlisaKapali.Size = new System.Drawing.Size(115, 22);
            this.chkAlisaKapali.TabIndex = 20;
            // 
            // chkETicareteKapali
            // 
            this.chkETicareteKapali.Location = new System.Drawing.Point(640, 32);
            this.chkETicareteKapali.Properties.Caption = "E-Ticarete Kapalı";
            this.chkETicareteKapali.Size = new System.Drawing.Size(145, 22);
            this.chkETicareteKapali.TabIndex = 21;
            // 
            // chkNegatifStokIzni
            // 
            this.chkNegatifStokIzni.Location = new System.Drawing.Point(16, 60);
            this.chkNegatifStokIzni.Properties.Caption = "Negatif Stok İzni (Stok kontrolünde eksiye düşebilir)";
            this.chkNegatifStokIzni.Size = new System.Drawing.Size(340, 22);
            this.chkNegatifStokIzni.TabIndex = 22;
            this.grpDurumIzin.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.chkAktif, this.chkSatisaKapali, this.chkAlisaKapali, this.chkETicareteKapali, this.chkNegatifStokIzni });
            // 
            // tabBarkodlar
            // 
            this.tabBarkodlar.Name = "tabBarkodlar";
            this.tabBarkodlar.Text = "  Çoklu Barkod & Birimler  ";
            this.tabBarkodlar.Padding = new System.Windows.Forms.Padding(6);
            this.tabBarkodlar.Controls.Add(this.gcBarkodlar);
            this.tabBarkodlar.Controls.Add(this.pnlBarkodTop);
            // 
            // pnlBarkodTop
            // 
            this.pnlBarkodTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBarkodTop.Size = new System.Drawing.Size(902, 44);
            this.pnlBarkodTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // btnBarkodEkle
            // 
            this.btnBarkodEkle.Location = new System.Drawing.Point(4, 7);
            this.btnBarkodEkle.Size = new System.Drawing.Size(125, 30);
            this.btnBarkodEkle.Text = "+ Barkod Ekle";
            // 
            // btnBarkodSil
            // 
            this.btnBarkodSil.Location = new System.Drawing.Point(135, 7);
            this.btnBarkodSil.Size = new System.Drawing.Size(90, 30);
            this.btnBarkodSil.Appearance.ForeColor = System.Drawing.Color.FromArgb(185, 28, 28);
            this.btnBarkodSil.Appearance.Options.UseForeColor = true;
            this.btnBarkodSil.Text = "🗑 Sil";
            // 
            // btnBarkodEan13Uret
            // 
            this.btnBarkodEan13Uret.Location = new System.Drawing.Point(231, 7);
            this.btnBarkodEan13Uret.Size = new System.Drawing.Size(135, 30);
            this.btnBarkodEan13Uret.Text = "⚡ EAN-13 Üret";
            // 
            // lblAgirlikKg
            // 
            this.lblAgirlikKg.Location = new System.Drawing.Point(430, 14);
            this.lblAgirlikKg.Text = "Ağırlık (Kg):";
            // 
            // spnAgirlikKg
            // 
            this.spnAgirlikKg.Location = new System.Drawing.Point(505, 10);
            this.spnAgirlikKg.Size = new System.Drawing.Size(105, 24);
            this.spnAgirlikKg.Properties.DisplayFormat.FormatString = "N3";
            this.spnAgirlikKg.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spnAgirlikKg.Properties.MaxValue = 1000000m;
            // 
            // lblHacimDesi
            // 
            this.lblHacimDesi.Location = new System.Drawing.Point(635, 14);
            this.lblHacimDesi.Text = "Hacim (Desi):";
            // 
            // spnHacimDesi
            // 
            this.spnHacimDesi.Location = new System.Drawing.Point(718, 10);
            this.spnHacimDesi.Size = new System.Drawing.Size(105, 24);
            this.spnHacimDesi.Properties.DisplayFormat.FormatString = "N2";
            this.spnHacimDesi.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spnHacimDesi.Properties.MaxValue = 1000000m;
            this.pnlBarkodTop.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.btnBarkodEkle, this.btnBarkodSil, this.btnBarkodEan13Uret, this.lblAgirlikKg, this.spnAgirlikKg, this.lblHacimDesi, this.spnHacimDesi });
            // 
            // gcBarkodlar
            // 
            this.gcBarkodlar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcBarkodlar.MainView = this.gvBarkodlar;
            this.gcBarkodlar.Name = "gcBarkodlar";
            // 
            // gvBarkodlar
            // 
            this.gvBarkodlar.GridControl = this.gcBarkodlar;
            this.gvBarkodlar.Name = "gvBarkodlar";
            this.gvBarkodlar.OptionsView.ShowGroupPanel = false;
            // 
            // tabVaryantlar
            // 
            this.tabVaryantlar.Name = "tabVaryantlar";
            this.tabVaryantlar.Text = "  Varyant Matrisi (Renk / Beden / Kavala)  ";
            this.tabVaryantlar.Padding = new System.Windows.Forms.Padding(6);
            this.tabVaryantlar.Controls.Add(this.gcVaryantlar);
            this.tabVaryantlar.Controls.Add(this.pnlVaryantTop);
            // 
            // pnlVaryantTop
            // 
            this.pnlVaryantTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlVaryantTop.Size = new System.Drawing.Size(902, 44);
            this.pnlVaryantTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // btnVaryantEkle
            // 
            this.btnVaryantEkle.Location = new System.Drawing.Point(4, 7);
            this.btnVaryantEkle.Size = new System.Drawing.Size(130, 30);
            this.btnVaryantEkle.Text = "+ Varyant Ekle";
            // 
            // btnVaryantSil
            // 
            this.btnVaryantSil.Location = new System.Drawing.Point(140, 7);
            this.btnVaryantSil.Size = new System.Drawing.Size(90, 30);
            this.btnVaryantSil.Appearance.ForeColor = System.Drawing.Color.FromArgb(185, 28, 28);
            this.btnVaryantSil.Appearance.Options.UseForeColor = true;
            this.btnVaryantSil.Text = "🗑 Sil";
            // 
            // btnHizliMatris
            // 
            this.btnHizliMatris.Location = new System.Drawing.Point(236, 7);
            this.btnHizliMatris.Size = new System.Drawing.Size(235, 30);
            this.btnHizliMatris.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnHizliMatris.Appearance.Options.UseFont = true;
            this.btnHizliMatris.Text = "⚡ Hızlı Renk-Beden-Kavala Matrisi";
            // 
            // btnVaryantBarkodUret
            // 
            this.btnVaryantBarkodUret.Location = new System.Drawing.Point(477, 7);
            this.btnVaryantBarkodUret.Size = new System.Drawing.Size(195, 30);
            this.btnVaryantBarkodUret.Text = "⚡ Eksik Barkodları Üret";
            this.pnlVaryantTop.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.btnVaryantEkle, this.btnVaryantSil, this.btnHizliMatris, this.btnVaryantBarkodUret });
            // 
            // gcVaryantlar
            // 
            this.gcVaryantlar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcVaryantlar.MainView = this.gvVaryantlar;
            this.gcVaryantlar.Name = "gcVaryantlar";
            // 
            // gvVaryantlar
            // 
            this.gvVaryantlar.GridControl = this.gcVaryantlar;
            this.gvVaryantlar.Name = "gvVaryantlar";
            this.gvVaryantlar.OptionsView.ShowGroupPanel = false;
            // 
            // frmStokKarti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 600);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(880, 580);
            this.KeyPreview = true;
            this.MaximizeBox = true;
            this.MinimizeBox = false;
            this.Name = "frmStokKarti";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Stok Kartı";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStokKarti_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFooter)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            this.tabGenel.ResumeLayout(false);
            this.tabBarkodlar.ResumeLayout(false);
            this.tabVaryantlar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpGenelKimlik)).EndInit();
            this.grpGenelKimlik.ResumeLayout(false);
            this.grpGenelKimlik.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFiyatKdv)).EndInit();
            this.grpFiyatKdv.ResumeLayout(false);
            this.grpFiyatKdv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDurumIzin)).EndInit();
            this.grpDurumIzin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBarkodTop)).EndInit();
            this.pnlBarkodTop.ResumeLayout(false);
            this.pnlBarkodTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcBarkodlar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBarkodlar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlVaryantTop)).EndInit();
            this.pnlVaryantTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcVaryantlar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVaryantlar)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl pnlHeader;
        private DevExpress.XtraEditors.LabelControl lblHeaderTitle;
        private DevExpress.XtraEditors.LabelControl lblHeaderSub;
        private DevExpress.XtraEditors.PanelControl pnlFooter;
        private DevExpress.XtraEditors.LabelControl lblFooterBilgi;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnIptal;
        private DevExpress.XtraTab.XtraTabControl tabMain;
        private DevExpress.XtraTab.XtraTabPage tabGenel;
        private DevExpress.XtraTab.XtraTabPage tabBarkodlar;
        private DevExpress.XtraTab.XtraTabPage tabVaryantlar;
        private DevExpress.XtraEditors.GroupControl grpGenelKimlik;
        private DevExpress.XtraEditors.LabelControl lblStokKodu;
        private DevExpress.XtraEditors.TextEdit txtStokKodu;
        private DevExpress.XtraEditors.SimpleButton btnKodUret;
        private DevExpress.XtraEditors.LabelControl lblAnaBarkod;
        /// <summary>
        /// The main barcode box. StokBilgileriniYukle makes it read-only when the main barcode has
        /// movements, and several handlers write it with _yukleniyor set.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtBarkod;
        private DevExpress.XtraEditors.SimpleButton btnAnaBarkodUret;
        private DevExpress.XtraEditors.LabelControl lblStokAdi;
        /// <summary>
        /// The product name box. Its changes rebuild variant names and lookup captions through the
        /// EditValueChanged handler.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtStokAdi;
        private DevExpress.XtraEditors.LabelControl lblKisaAd;
        private DevExpress.XtraEditors.TextEdit txtKisaAd;
        private DevExpress.XtraEditors.LabelControl lblUrunTipi;
        private DevExpress.XtraEditors.ComboBoxEdit cmbUrunTipi;
        private DevExpress.XtraEditors.LabelControl lblKategori;
        private DevExpress.XtraEditors.ComboBoxEdit cmbKategori;
        private DevExpress.XtraEditors.LabelControl lblMarka;
        private DevExpress.XtraEditors.ComboBoxEdit cmbMarka;
        private DevExpress.XtraEditors.LabelControl lblModel;
        private DevExpress.XtraEditors.TextEdit txtModel;
        private DevExpress.XtraEditors.LabelControl lblSezon;
        private DevExpress.XtraEditors.TextEdit txtSezon;
        private DevExpress.XtraEditors.LabelControl lblBirim;
        private DevExpress.XtraEditors.ComboBoxEdit cmbBirim;
        private DevExpress.XtraEditors.LabelControl lblRafKodu;
        private DevExpress.XtraEditors.TextEdit txtRafKodu;
        private DevExpress.XtraEditors.GroupControl grpFiyatKdv;
        private DevExpress.XtraEditors.LabelControl lblAlisFiyat;
        private DevExpress.XtraEditors.SpinEdit spnAlisFiyat;
        private DevExpress.XtraEditors.LabelControl lblSatisFiyat;
        private DevExpress.XtraEditors.SpinEdit spnSatisFiyat;
        private DevExpress.XtraEditors.LabelControl lblKdv;
        private DevExpress.XtraEditors.ComboBoxEdit cmbKdv;
        private DevExpress.XtraEditors.LabelControl lblKritikStok;
        private DevExpress.XtraEditors.SpinEdit spnKritikStok;
        private DevExpress.XtraEditors.LabelControl lblNotlar;
        private DevExpress.XtraEditors.MemoEdit memoNotlar;
        private DevExpress.XtraEditors.GroupControl grpDurumIzin;
        private DevExpress.XtraEditors.CheckEdit chkAktif;
        private DevExpress.XtraEditors.CheckEdit chkSatisaKapali;
        private DevExpress.XtraEditors.CheckEdit chkAlisaKapali;
        private DevExpress.XtraEditors.CheckEdit chkETicareteKapali;
        private DevExpress.XtraEditors.CheckEdit chkNegatifStokIzni;
        private DevExpress.XtraEditors.PanelControl pnlBarkodTop;
        private DevExpress.XtraEditors.SimpleButton btnBarkodEkle;
        private DevExpress.XtraEditors.SimpleButton btnBarkodSil;
        private DevExpress.XtraEditors.SimpleButton btnBarkodEan13Uret;
        private DevExpress.XtraEditors.LabelControl lblAgirlikKg;
        private DevExpress.XtraEditors.SpinEdit spnAgirlikKg;
        private DevExpress.XtraEditors.LabelControl lblHacimDesi;
        private DevExpress.XtraEditors.SpinEdit spnHacimDesi;
        private DevExpress.XtraGrid.GridControl gcBarkodlar;
        /// <summary>
        /// Barcode grid view, bound to _dtBarkodlar. Its columns are created in code.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvBarkodlar;
        private DevExpress.XtraEditors.PanelControl pnlVaryantTop;
        private DevExpress.XtraEditors.SimpleButton btnVaryantEkle;
        private DevExpress.XtraEditors.SimpleButton btnVaryantSil;
        private DevExpress.XtraEditors.SimpleButton btnHizliMatris;
        private DevExpress.XtraEditors.SimpleButton btnVaryantBarkodUret;
        private DevExpress.XtraGrid.GridControl gcVaryantlar;
        /// <summary>
        /// Variant grid view, bound to _dtVaryantlar. Its columns and footer sum are created in
        /// code.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvVaryantlar;
    }
}

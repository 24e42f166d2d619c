/*
 * Provides a DevExpress window for creating many stock cards at once. Rows come from a file, the
 * clipboard or manual entry into an in-memory DataTable shown in an editable grid, and are then
 * checked against the database and written in one SQL transaction. A load runs DosyadanYukle or
 * PanodanYapistir, then HamSatirlariIsleVeAktar, then EslestirmeyeGoreTabloyuDoldur, which maps
 * raw cells through the column map held in _sonOkunanDosya, fills missing codes and runs the
 * check. ListeyiKontrolEt marks each row as new or existing by barcode, name or code.
 * VeritabaninaKaydet repeats that matching inside the transaction to insert or update Stoklar,
 * link barcodes in StokBarkodlari, and trim and reuse a single opening-balance (devir) movement
 * per stock and depot. The mode combo's SelectedIndex decides whether existing cards are updated
 * with their opening movement, updated without it, or skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;

namespace LORBETOR._4
{
    /// <summary>
    /// Handlers share two pieces of state: the row buffer _dtStoklar and the last parsed source
    /// _sonOkunanDosya. Most buttons read or rebuild one of them, and the save step clears both
    /// after a successful commit.
    /// </summary>
    public class frmTopluStokAc : XtraForm
    {
        /// <summary>
        /// Editable row buffer behind the grid. Its column names are the field names every method
        /// reads and writes, so renaming one means changing BuildTablo, the grid columns and the
        /// save step's parameter mapping together.
        /// </summary>
        private System.Data.DataTable _dtStoklar;
        private GridControl _gc;
        private GridView _gv;
        private ComboBoxEdit _cmbMevcutModu;
        private LookUpEdit _lueDepo;
        private LabelControl _lblOzet;
        private LabelControl _lblEslestirmeBilgi;
        private SimpleButton _btnDosyaYukle, _btnPanodanYapistir, _btnSutunEslestir, _btnSatirEkle, _btn10SatirEkle, _btnSatirSil, _btnTemizle, _btnKodDoldur, _btnBarkodUret, _btnKontrolEt, _btnKaydet, _btnKapat;

        /// <summary>
        /// Result of the last file or clipboard parse: raw rows, detected header row index,
        /// field-to-column map and source name. It is null until something is loaded and is reset
        /// to null after a successful save.
        /// </summary>
        private DosyaOkumaSonucu _sonOkunanDosya = null;

        /// <summary>
        /// Turkish casing rules for names, categories and brands, so that 'istanbul' becomes
        /// 'İSTANBUL' rather than the 'ISTANBUL' that ToUpperInvariant gives. Stock codes use the
        /// invariant form instead.
        /// </summary>
        private static readonly CultureInfo TrCulture = new CultureInfo("tr-TR");

        public frmTopluStokAc()
        {
            this.Text = "Toplu Stok Kartı Açma & İçe Aktarım Merkezi";
            this.Size = new Size(1320, 740);
            this.StartPosition = FormStartPosition.CenterScreen;

            // The table must exist before BuildUi, because the grid binds to _dtStoklar as its
            // DataSource there.
            BuildTablo();
            BuildUi();

            // Database work is deferred to Load, so constructing the form runs no queries. The
            // schema update runs before the duplicate-devir cleanup, and both run before the depot
            // lookup is filled.
            this.Load += (s, e) =>
            {
                StokDepoServisi.VeritabaniSemasiniGuncelle();
                MukerrerDevirStoklariniTemizle();
                DepolariYukle();
                OzetGuncelle();
            };
        }

        /// <summary>
        /// Defines the row schema. Text columns hold codes and names, decimal columns hold prices,
        /// VAT rate and quantities for the spin editors and the save step's Convert.ToDecimal
        /// calls, and Durum holds the status text written by the check and save steps.
        /// </summary>
        private void BuildTablo()
        {
            _dtStoklar = new System.Data.DataTable("TopluStokTablosu");
            _dtStoklar.Columns.Add("StokKodu", typeof(string));
            _dtStoklar.Columns.Add("Barkod", typeof(string));
            _dtStoklar.Columns.Add("StokAdi", typeof(string));
            _dtStoklar.Columns.Add("Kategori", typeof(string));
            _dtStoklar.Columns.Add("Marka", typeof(string));
            _dtStoklar.Columns.Add("Birim", typeof(string));
            _dtStoklar.Columns.Add("AlisFiyati", typeof(decimal));
            _dtStoklar.Columns.Add("SatisFiyati", typeof(decimal));
            _dtStoklar.Columns.Add("KdvOrani", typeof(decimal));
            _dtStoklar.Columns.Add("AcilisStokMiktari", typeof(decimal));
            _dtStoklar.Columns.Add("KritikStok", typeof(decimal));
            _dtStoklar.Columns.Add("RafKodu", typeof(string));
            _dtStoklar.Columns.Add("KoliBarkodu", typeof(string));
            _dtStoklar.Columns.Add("KoliIciAdet", typeof(decimal));
            _dtStoklar.Columns.Add("Notlar", typeof(string));
            _dtStoklar.Columns.Add("Durum", typeof(string));
        }

        /// <summary>
        /// Lays out a fixed-position top toolbar, a bottom bar with the summary label and the
        /// save/close buttons, and the grid between them, then wires each button to its handler.
        /// </summary>
        private void BuildUi()
        {
            // --- Üst Panel ---
            PanelControl pTop = new PanelControl { Dock = DockStyle.Top, Height = 108, Padding = new Padding(10) };
            _lblEslestirmeBilgi = new LabelControl { Location = new Point(12, 9), AutoSizeMode = LabelAutoSizeMode.None, Size = new Size(1280, 22), Text = "💡 Eski programdan veya toptancıdan gelen Excel (.xlsx/.xls), Metin (.txt/.csv) veya PDF (.pdf) fiyat/stok listesini doğrudan yükleyin. Sütun sırası farklı olsa da otomatik tanınır." };
            _lblEslestirmeBilgi.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            _lblEslestirmeBilgi.Appearance.ForeColor = Color.FromArgb(30, 64, 175);

            _btnDosyaYukle = CreateBtn("📂 Dosya Seç ve Yükle (Excel / TXT / CSV / PDF)", new Point(12, 35), new Size(285, 32), Color.FromArgb(37, 99, 235));
            _btnPanodanYapistir = CreateBtn("📋 Panodan Yapıştır (Ctrl+V)", new Point(303, 35), new Size(188, 32), Color.FromArgb(109, 40, 217));
            _btnSutunEslestir = CreateBtn("🔗 Sütun Eşleştir", new Point(497, 35), new Size(140, 32), Color.FromArgb(15, 118, 110));
            // HamSatirlariIsleVeAktar enables this button once a source has been parsed, and a
            // successful save disables it again, so it is usable only while _sonOkunanDosya holds
            // rows.
            _btnSutunEslestir.Enabled = false;

            _btnSatirEkle = CreateBtn("➕ Satır Ekle", new Point(643, 35), new Size(90, 32));
            _btn10SatirEkle = CreateBtn("➕ 10 Satır", new Point(738, 35), new Size(84, 32));
            _btnKodDoldur = CreateBtn("🔢 Eksik Kod Üret", new Point(827, 35), new Size(125, 32));
            _btnBarkodUret = CreateBtn("🎲 Barkodsuzlara EAN-13 Üret", new Point(957, 35), new Size(190, 32), Color.FromArgb(217, 119, 6));
            _btnSatirSil = CreateBtn("🗑️ Sil", new Point(1152, 35), new Size(60, 32), Color.Crimson);
            _btnTemizle = CreateBtn("🧹 Temizle", new Point(1217, 35), new Size(72, 32));

            LabelControl lblDepo = new LabelControl { Text = "Devir Stok Hedef Depo:", Location = new Point(12, 76) };
            _lueDepo = new LookUpEdit { Location = new Point(148, 73), Width = 185 };
            // This text is shown while EditValue matches no depot, for example when DepolariYukle
            // fails and leaves the lookup without data.
            _lueDepo.Properties.NullText = "MERKEZ DEPO";
            _lueDepo.Properties.ShowHeader = false;

            LabelControl lblMevcut = new LabelControl { Text = "Mevcut Stok Varsa:", Location = new Point(348, 76) };
            _cmbMevcutModu = new ComboBoxEdit { Location = new Point(462, 73), Width = 415 };
            // The item order matters because the check and save code test SelectedIndex. Index 0
            // updates existing cards and their opening movement, 1 updates cards but leaves the
            // movement alone, and 2 skips existing cards.
            _cmbMevcutModu.Properties.Items.AddRange(new[] { 
                "Fiyat/Bilgileri Güncelle (Devir Stoğunu Tekil Güncelle - Mükerrer Ekleme)", 
                "Sadece Fiyat ve Bilgileri Güncelle (Mevcut Devir Stoğuna Dokunma)", 
                "Mevcut Stoku Atla (Sadece Yeni Stok Kartlarını Aç)" 
            });
            // Disabling text entry keeps the selection on one of the three items, so SelectedIndex
            // cannot drift from the list through typed text.
            _cmbMevcutModu.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            _cmbMevcutModu.SelectedIndex = 0;

            _btnKontrolEt = CreateBtn("🔍 Listeyi Kontrol Et & Doğrula", new Point(888, 71), new Size(215, 28));

            pTop.Controls.AddRange(new Control[] { _lblEslestirmeBilgi, _btnDosyaYukle, _btnPanodanYapistir, _btnSutunEslestir, _btnSatirEkle, _btn10SatirEkle, _btnKodDoldur, _btnBarkodUret, _btnSatirSil, _btnTemizle, lblDepo, _lueDepo, lblMevcut, _cmbMevcutModu, _btnKontrolEt });

            // --- Alt Panel ---
            PanelControl pBottom = new PanelControl { Dock = DockStyle.Bottom, Height = 54, Padding = new Padding(10, 8, 10, 8) };
            _lblOzet = new LabelControl { Dock = DockStyle.Fill, Text = "Tablo boş — Dosya yükleyin, panodan yapıştırın veya '+ Satır Ekle' ile manuel satır açın.", AutoSizeMode = LabelAutoSizeMode.Horizontal };
            _lblOzet.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);

            _btnKapat = CreateBtn("Kapat", Point.Empty, new Size(95, 36));
            _btnKapat.Dock = DockStyle.Right;
            Panel spacerBtn = new Panel { Dock = DockStyle.Right, Width = 8 };
            _btnKaydet = CreateBtn("💾 TÜM STOK KARTLARINI VERİTABANINA KAYDET (İÇE AKTAR)", new Point(0, 0), new Size(390, 36), Color.SeaGreen);
            _btnKaydet.Dock = DockStyle.Right;

            // Right-docked controls are laid out in reverse order of addition. _btnKapat therefore
            // sits at the far right, then the spacer, then _btnKaydet, and the fill-docked label
            // takes the remaining width.
            pBottom.Controls.Add(_lblOzet);
            pBottom.Controls.Add(_btnKaydet);
            pBottom.Controls.Add(spacerBtn);
            pBottom.Controls.Add(_btnKapat);

            // --- Grid ---
            _gc = new GridControl { Dock = DockStyle.Fill, DataSource = _dtStoklar };
            // The grid is bound to the DataTable itself, so grid edits, DeleteRow and
            // _dtStoklar.Clear all act on the same rows.
            _gv = new GridView(_gc);
            _gc.MainView = _gv;
            _gv.OptionsView.ShowGroupPanel = false;
            // Columns keep the fixed widths given in AddCol instead of being squeezed to fit the
            // window across all sixteen fields.
            _gv.OptionsView.ColumnAutoWidth = false;
            _gv.OptionsView.ShowFooter = true;
            _gv.RowHeight = 26;

            RepositoryItemComboBox rpBirim = new RepositoryItemComboBox();
            rpBirim.Items.AddRange(new object[] { "Adet", "Paket", "Koli", "Kutu", "Çuval", "Teneke", "Kg", "Gram", "Litre", "Metre", "Palet" });
            // Shared numeric editor for prices and quantities. Values typed in the grid are
            // limited to 0 through 1,000,000,000 and shown with two decimals.
            RepositoryItemSpinEdit rpSayi = new RepositoryItemSpinEdit { MinValue = 0, MaxValue = 1000000000 };
            rpSayi.DisplayFormat.FormatType = FormatType.Numeric;
            rpSayi.DisplayFormat.FormatString = "N2";
            RepositoryItemComboBox rpKdv = new RepositoryItemComboBox();
            // The VAT choices are decimals so they match the decimal KdvOrani column.
            rpKdv.Items.AddRange(new object[] { 0m, 1m, 10m, 20m });

            _gc.RepositoryItems.AddRange(new RepositoryItem[] { rpBirim, rpSayi, rpKdv });

            AddCol("StokKodu", "Stok Kodu (Boşsa Oto)", 130, true);
            AddCol("Barkod", "Ana Barkod No", 145, true).AppearanceCell.Font = new Font("Consolas", 9.25f, FontStyle.Bold);
            AddCol("StokAdi", "Stok / Ürün Adı *", 240, true).AppearanceCell.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            AddCol("Kategori", "Kategori / Grup", 120, true);
            AddCol("Marka", "Marka", 110, true);
            AddCol("Birim", "Birim", 80, true).ColumnEdit = rpBirim;
            var cAlis = AddCol("AlisFiyati", "Alış Fiyatı", 95, true);
            cAlis.ColumnEdit = rpSayi;
            cAlis.DisplayFormat.FormatType = FormatType.Numeric;
            cAlis.DisplayFormat.FormatString = "N2";
            var cSatis = AddCol("SatisFiyati", "Satış Fiyatı", 95, true);
            cSatis.ColumnEdit = rpSayi;
            cSatis.DisplayFormat.FormatType = FormatType.Numeric;
            cSatis.DisplayFormat.FormatString = "N2";
            AddCol("KdvOrani", "KDV %", 68, true).ColumnEdit = rpKdv;
            var cStok = AddCol("AcilisStokMiktari", "Açılış / Devir Stok", 120, true);
            cStok.ColumnEdit = rpSayi;
            cStok.DisplayFormat.FormatType = FormatType.Numeric;
            cStok.DisplayFormat.FormatString = "N2";
            // The footer totals opening quantities over every grid row, including rows without a
            // name. The summary label counts only named rows, so the two totals can differ.
            cStok.Summary.Add(DevExpress.Data.SummaryItemType.Sum, "AcilisStokMiktari", "Top: {0:N2}");
            AddCol("KritikStok", "Kritik Stok", 88, true).ColumnEdit = rpSayi;
            AddCol("RafKodu", "Raf Kodu", 85, true);
            AddCol("KoliBarkodu", "Koli Barkodu (Ops.)", 135, true);
            AddCol("KoliIciAdet", "Koli İç Adet", 88, true).ColumnEdit = rpSayi;
            AddCol("Notlar", "Not / Açıklama", 140, true);
            // Durum is read-only in the grid. BosSatirEkle, the loader, ListeyiKontrolEt and the
            // save loop set it.
            AddCol("Durum", "Kontrol Durumu", 175, false).AppearanceCell.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);

            // Colours Durum text by prefix: 'Hata' is red, 'Mevcut' is orange, and 'Hazır' or '✅'
            // is green. Other statuses, such as 'Bekliyor' or '⏭️ Atlandı (Mevcut)', keep the
            // default colour, and these checks depend on the exact prefixes written elsewhere in
            // this class.
            _gv.RowCellStyle += (s, e) =>
            {
                if (e.Column.FieldName == "Durum")
                {
                    string v = _gv.GetRowCellValue(e.RowHandle, "Durum")?.ToString() ?? "";
                    if (v.StartsWith("Hata", StringComparison.OrdinalIgnoreCase)) e.Appearance.ForeColor = Color.Crimson;
                    else if (v.StartsWith("Mevcut", StringComparison.OrdinalIgnoreCase)) e.Appearance.ForeColor = Color.DarkOrange;
                    else if (v.StartsWith("Hazır", StringComparison.OrdinalIgnoreCase) || v.StartsWith("✅", StringComparison.OrdinalIgnoreCase)) e.Appearance.ForeColor = Color.SeaGreen;
                }
            };

            // Adding the fill-docked grid before the panels lets the later-added top and bottom
            // panels claim their edges first, so the grid fills only the remaining area.
            this.Controls.Add(_gc);
            this.Controls.Add(pTop);
            this.Controls.Add(pBottom);

            // --- Buton Etkinlikleri ---
            _btnDosyaYukle.Click += (s, e) => DosyadanYukle();
            _btnPanodanYapistir.Click += (s, e) => PanodanYapistir();
            _btnSutunEslestir.Click += (s, e) => SutunEslestirmeSihirbaziniAc();
            // New rows are blank and nameless, so the refreshed summary does not count them until
            // a name is typed.
            _btnSatirEkle.Click += (s, e) => { BosSatirEkle(1); OzetGuncelle(); };
            _btn10SatirEkle.Click += (s, e) => { BosSatirEkle(10); OzetGuncelle(); };
            // Only row handles of 0 or more are data rows. Deleting through the view removes the
            // bound DataRow from _dtStoklar.
            _btnSatirSil.Click += (s, e) => { if (_gv.FocusedRowHandle >= 0) { _gv.DeleteRow(_gv.FocusedRowHandle); OzetGuncelle(); } };
            // Confirmation is asked only when rows exist. Clear empties the table but keeps
            // _sonOkunanDosya, so the mapping button can still rebuild the rows from the last
            // source.
            _btnTemizle.Click += (s, e) => { if (_dtStoklar.Rows.Count > 0 && XtraMessageBox.Show("Tablodaki tüm stok satırları temizlensin mi?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) { _dtStoklar.Clear(); OzetGuncelle(); } };
            _btnKodDoldur.Click += (s, e) => EksikStokKodlariniUret();
            _btnBarkodUret.Click += (s, e) => BarkodsuzlaraEan13Uret();
            // Only this button shows the result box. Loading and saving call the same check with
            // showMsg false.
            _btnKontrolEt.Click += (s, e) => ListeyiKontrolEt(true);
            _btnKaydet.Click += (s, e) => VeritabaninaKaydet();
            _btnKapat.Click += (s, e) => this.Close();
        }

        /// <summary>
        /// Adds a bound column for an existing DataTable field and returns it, so callers can
        /// attach an editor, a display format or a font.
        /// </summary>
        private GridColumn AddCol(string field, string caption, int width, bool allowEdit = true)
        {
            GridColumn c = _gv.Columns.AddField(field);
            c.Caption = caption;
            c.Width = width;
            c.Visible = true;
            c.OptionsColumn.AllowEdit = allowEdit;
            return c;
        }

        /// <summary>
        /// Custom colours are applied only when backColor is given, always with white bold text.
        /// The Use* flags make the appearance override the skin, and buttons without a colour keep
        /// the skin's look.
        /// </summary>
        private static SimpleButton CreateBtn(string text, Point loc, Size size, Color? backColor = null)
        {
            var btn = new SimpleButton { Text = text, Location = loc, Size = size };
            if (backColor.HasValue)
            {
                btn.Appearance.BackColor = backColor.Value;
                btn.Appearance.ForeColor = Color.White;
                btn.Appearance.Font = new Font("Segoe UI", 8.75f, FontStyle.Bold);
                btn.Appearance.Options.UseBackColor = true;
                btn.Appearance.Options.UseForeColor = true;
                btn.Appearance.Options.UseFont = true;
            }
            return btn;
        }

        /// <summary>
        /// Fills the depot lookup with active depots, default depots first, and preselects the id
        /// that VarsayilanDepoIdGetir returns. Any failure is swallowed and leaves the lookup
        /// without data. VeritabaninaKaydet then falls back to the default depot id because
        /// EditValue stays null.
        /// </summary>
        private void DepolariYukle()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                using (SqlDataAdapter da = new SqlDataAdapter("SELECT DepoID, DepoAdi FROM Depolar WHERE AktifMi = 1 ORDER BY VarsayilanMi DESC, DepoID ASC", conn))
                {
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    // DepoID is the stored value and DepoAdi the visible text. The single lookup
                    // column shows only the name, with the header hidden above.
                    _lueDepo.Properties.DataSource = dt;
                    _lueDepo.Properties.ValueMember = "DepoID";
                    _lueDepo.Properties.DisplayMember = "DepoAdi";
                    _lueDepo.Properties.Columns.Clear();
                    _lueDepo.Properties.Columns.Add(new LookUpColumnInfo("DepoAdi", "Depo"));
                    int varDepo = StokDepoServisi.VarsayilanDepoIdGetir();
                    _lueDepo.EditValue = varDepo;
                }
            }
            catch { }
        }

        /// <summary>
        /// Appends blank rows. The unit, VAT, critical stock and case quantity defaults (Adet, 20,
        /// 5, 1) match the save step's fallbacks for empty cells. StokAdi stays empty, so these
        /// rows are ignored by the summary and code generation and are removed at save unless a
        /// name is typed.
        /// </summary>
        private void BosSatirEkle(int adet)
        {
            for (int i = 0; i < adet; i++)
            {
                DataRow r = _dtStoklar.NewRow();
                r["StokKodu"] = "";
                r["Barkod"] = "";
                r["StokAdi"] = "";
                r["Kategori"] = "GENEL";
                r["Marka"] = "";
                r["Birim"] = "Adet";
                r["AlisFiyati"] = 0m;
                r["SatisFiyati"] = 0m;
                r["KdvOrani"] = 20m;
                r["AcilisStokMiktari"] = 0m;
                r["KritikStok"] = 5m;
                r["RafKodu"] = "";
                r["KoliBarkodu"] = "";
                r["KoliIciAdet"] = 1m;
                r["Notlar"] = "";
                r["Durum"] = "Bekliyor";
                _dtStoklar.Rows.Add(r);
            }
        }

        // =========================================================================
        // AKILLI SÜTUN EŞLEŞTİRMELİ AKTARIM ÇEKİRDEĞİ (WIZARD DESTEKLİ)
        // =========================================================================
        private void DosyadanYukle()
        {
            // Lets the user pick a file and passes its path to
            // TopluVeriDosyaOkuyucu.DosyadanSatirlariOku. That method returns the rows as lists of
            // cell strings and an information note through the out parameter.
            using (OpenFileDialog ofd = new OpenFileDialog
            {
                Title = "Dış Program veya Toptancı Stok Listesini Seçin (Excel, TXT, CSV, PDF, Görsel)",
                Filter = "Tüm Desteklenen Dosyalar (*.xlsx;*.xls;*.csv;*.txt;*.pdf;*.xml;*.html;*.png;*.jpg)|*.xlsx;*.xls;*.csv;*.txt;*.pdf;*.xml;*.html;*.png;*.jpg|Excel Dosyaları (*.xlsx;*.xls)|*.xlsx;*.xls|Metin ve CSV (*.txt;*.csv)|*.txt;*.csv|PDF Belgeleri (*.pdf)|*.pdf|Tüm Dosyalar (*.*)|*.*"
            })
            {
                if (ofd.ShowDialog() != DialogResult.OK) return;
                try
                {
                    // The wait cursor is reset before HamSatirlariIsleVeAktar runs, because that
                    // method can open message boxes and the mapping dialog. The catch resets it as
                    // well, so a read error does not leave the wait cursor showing.
                    Cursor.Current = Cursors.WaitCursor;
                    string notu;
                    List<List<string>> rows = TopluVeriDosyaOkuyucu.DosyadanSatirlariOku(ofd.FileName, out notu);
                    Cursor.Current = Cursors.Default;

                    // Only the file name, without its folder, is kept as the source name shown
                    // later in the info label.
                    HamSatirlariIsleVeAktar(rows, Path.GetFileName(ofd.FileName), notu);
                }
                catch (Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    XtraMessageBox.Show("Dosya okunurken hata oluştu:\n" + ex.Message, "Dosya Okuma Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Reads table or text rows from the clipboard. An empty result gets its own warning before
        /// reaching the shared processing path.
        /// </summary>
        private void PanodanYapistir()
        {
            try
            {
                string notu;
                List<List<string>> rows = TopluVeriDosyaOkuyucu.PanodanSatirlariOku(out notu);
                if (rows.Count == 0)
                {
                    XtraMessageBox.Show("Panoda yapıştırılacak tablo veya metin verisi bulunamadı.\nLütfen Excel, PDF veya metin belgesinden satırları kopyalayıp (Ctrl+C) tekrar deneyin.", "Pano Boş", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                HamSatirlariIsleVeAktar(rows, "Pano (Ctrl+V)", notu);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Panodan veri aktarılırken hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shared step after any read. It parses the raw rows into _sonOkunanDosya, opens the
        /// mapping dialog only when no StokAdi column was auto-detected, and then rebuilds the
        /// table. Cancelling that dialog leaves the table unchanged, while the mapping button stays
        /// enabled for another try.
        /// </summary>
        private void HamSatirlariIsleVeAktar(List<List<string>> rows, string kaynakAdi, string bilgiNotu)
        {
            if (rows == null || rows.Count == 0)
            {
                XtraMessageBox.Show("Seçilen kaynakta okunabilir stok satırı bulunamadı.\n" + bilgiNotu, "Veri Bulunamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Replaces any earlier parse, so from here on the mapping button and the table rebuild
            // work only on this source.
            _sonOkunanDosya = TopluVeriDosyaOkuyucu.AkilliAnalizVeEslestir(rows, TopluVeriDosyaOkuyucu.StokAlanTanimlari, kaynakAdi, bilgiNotu);
            _btnSutunEslestir.Enabled = true;

            // Eğer Stok Adı sütunu otomatik bulunamadıysa, sihirbazı manuel olarak aç
            bool stokAdiBulundu = _sonOkunanDosya.AlanSutunHaritasi.ContainsKey("StokAdi");
            if (!stokAdiBulundu)
            {
                using (frmSutunEslestirmeDialog dlg = new frmSutunEslestirmeDialog(_sonOkunanDosya, TopluVeriDosyaOkuyucu.StokAlanTanimlari))
                {
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                }
            }

            EslestirmeyeGoreTabloyuDoldur();
        }

        /// <summary>
        /// Reopens the mapping dialog for the last source. On OK the whole table is rebuilt from
        /// that source, which discards manual edits made since the load.
        /// </summary>
        private void SutunEslestirmeSihirbaziniAc()
        {
            if (_sonOkunanDosya == null || _sonOkunanDosya.HamSatirlar.Count == 0) return;

            using (frmSutunEslestirmeDialog dlg = new frmSutunEslestirmeDialog(_sonOkunanDosya, TopluVeriDosyaOkuyucu.StokAlanTanimlari))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    EslestirmeyeGoreTabloyuDoldur();
            }
        }

        /// <summary>
        /// Rebuilds _dtStoklar from _sonOkunanDosya: it clears the table, walks every raw row after
        /// the detected header, and maps cells to fields through AlanSutunHaritasi.
        /// </summary>
        private void EslestirmeyeGoreTabloyuDoldur()
        {
            if (_sonOkunanDosya == null) return;
            // Loading replaces the table contents, manually added rows included, instead of
            // appending to them.
            _dtStoklar.Clear();

            Dictionary<string, int> map = _sonOkunanDosya.AlanSutunHaritasi;
            List<List<string>> rows = _sonOkunanDosya.HamSatirlar;
            // Data starts on the row after the detected header. For example, AlgilananBaslikSatiri
            // = 2 starts at raw row 3, and a negative value, meaning no header was found, starts
            // at row 0.
            int baslangic = _sonOkunanDosya.AlgilananBaslikSatiri >= 0 ? _sonOkunanDosya.AlgilananBaslikSatiri + 1 : 0;

            int eklenen = 0;
            for (int i = baslangic; i < rows.Count; i++)
            {
                List<string> row = rows[i];
                // Local helper bound to the current row. It returns the trimmed cell for a mapped
                // field, or an empty string when the field is unmapped, its index is negative, or
                // the row is shorter than the index.
                string Get(string field)
                {
                    if (map.TryGetValue(field, out int idx) && idx >= 0 && idx < row.Count)
                        return (row[idx] ?? "").Trim();
                    return "";
                }

                string stokAdi = Get("StokAdi");
                string barkod = Get("Barkod");
                string stokKodu = Get("StokKodu");

                // A row needs at least a name or a barcode to be imported.
                if (string.IsNullOrWhiteSpace(stokAdi) && string.IsNullOrWhiteSpace(barkod)) continue;
                // Total lines are dropped: a name equal to TOPLAM, or one starting with GENEL
                // TOPLAM or SAYFA TOPLAM, in any letter case.
                if (stokAdi.Equals("TOPLAM", StringComparison.OrdinalIgnoreCase) || stokAdi.StartsWith("GENEL TOPLAM", StringComparison.OrdinalIgnoreCase) || stokAdi.StartsWith("SAYFA TOPLAM", StringComparison.OrdinalIgnoreCase)) continue;

                // A barcode-only row gets a placeholder name, so barcode 12345 gives 'ÜRÜN 12345'.
                // The row then passes the name checks in the later steps.
                if (string.IsNullOrWhiteSpace(stokAdi)) stokAdi = "ÜRÜN " + barkod;

                // Unit text goes through NormalizeBirimAdi, and an empty category falls back to
                // GENEL, as on a blank row.
                string birim = TopluVeriDosyaOkuyucu.NormalizeBirimAdi(Get("Birim"));
                string kat = Get("Kategori");
                if (string.IsNullOrWhiteSpace(kat)) kat = "GENEL";

                DataRow r = _dtStoklar.NewRow();
                // Codes are upper-cased with invariant rules, while names, categories and brands
                // use Turkish rules.
                r["StokKodu"] = stokKodu.ToUpperInvariant();
                r["Barkod"] = barkod;
                r["StokAdi"] = stokAdi.ToUpper(TrCulture);
                r["Kategori"] = kat.ToUpper(TrCulture);
                r["Marka"] = Get("Marka").ToUpper(TrCulture);
                r["Birim"] = birim;
                // Numeric cells go through ParseDecimalSafe. VAT, critical stock and case quantity
                // pass 20, 5 and 1, the values a blank row starts with, while prices and opening
                // quantity pass no second argument.
                r["AlisFiyati"] = TopluVeriDosyaOkuyucu.ParseDecimalSafe(Get("AlisFiyati"));
                r["SatisFiyati"] = TopluVeriDosyaOkuyucu.ParseDecimalSafe(Get("SatisFiyati"));
                r["KdvOrani"] = TopluVeriDosyaOkuyucu.ParseDecimalSafe(Get("KdvOrani"), 20m);
                r["AcilisStokMiktari"] = TopluVeriDosyaOkuyucu.ParseDecimalSafe(Get("AcilisStokMiktari"));
                r["KritikStok"] = TopluVeriDosyaOkuyucu.ParseDecimalSafe(Get("KritikStok"), 5m);
                r["RafKodu"] = Get("RafKodu");
                r["KoliBarkodu"] = Get("KoliBarkodu");
                r["KoliIciAdet"] = TopluVeriDosyaOkuyucu.ParseDecimalSafe(Get("KoliIciAdet"), 1m);
                r["Notlar"] = Get("Notlar");
                // Provisional status. ListeyiKontrolEt below replaces it with new, existing or
                // error.
                r["Durum"] = "Hazır";

                _dtStoklar.Rows.Add(r);
                eklenen++;
            }

            // Generates codes for rows that lack one, then classifies the rows silently, so Durum
            // colours and the summary are current right after the load.
            EksikStokKodlariniUret();
            ListeyiKontrolEt(false);
            
            // Collects the display names of the fields present in the map, with the ' *' marker
            // for required fields removed, for the info label.
            var eslesenAlanIsimleri = TopluVeriDosyaOkuyucu.StokAlanTanimlari.Where(h => map.ContainsKey(h.FieldName)).Select(h => h.DisplayName.Replace(" *", "")).ToList();
            _lblEslestirmeBilgi.Text = $"✅ {_sonOkunanDosya.KaynakAdi}: {eklenen} stok yüklendi. Otomatik Eşleşen ({eslesenAlanIsimleri.Count} alan): {string.Join(", ", eslesenAlanIsimleri)}";
            _lblEslestirmeBilgi.Appearance.ForeColor = Color.SeaGreen;
        }

        /// <summary>
        /// Fills empty StokKodu cells with sequential STK- codes. Numbering starts one above the
        /// highest numeric STK- code in Stoklar, and any candidate that collides with a code in the
        /// database or the table is skipped. For example, if Stoklar holds STK-00041 and STK-ABC,
        /// the second fails int.TryParse and is ignored, so the first generated code is STK-00042.
        /// </summary>
        private void EksikStokKodlariniUret()
        {
            // Commits an in-progress cell edit to the DataTable before rows are read, so a code or
            // name still being typed is included.
            _gv.CloseEditor();
            _gv.UpdateCurrentRow();

            // Starting at 1 means that with no STK- codes in the database, the first code issued
            // is STK-00001.
            int maxNum = 1;
            // The set is case-insensitive, so stk-00005 in the table blocks STK-00005 from being
            // generated.
            HashSet<string> mevcutKodlar = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("SELECT StokKodu FROM Stoklar WHERE StokKodu IS NOT NULL", conn))
                    using (SqlDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            string kod = r[0]?.ToString()?.Trim() ?? "";
                            if (!string.IsNullOrEmpty(kod))
                            {
                                mevcutKodlar.Add(kod);
                                // The prefix test ignores case, and Substring(4) takes the text
                                // after 'STK-'. STK-00120 raises maxNum to 121, while a code such
                                // as STK-12A does not parse and leaves it unchanged.
                                if (kod.StartsWith("STK-", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (int.TryParse(kod.Substring(4), out int num) && num >= maxNum)
                                        maxNum = num + 1;
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            // If reading Stoklar failed, the error is ignored and numbering continues from
            // whatever was read before the failure. Codes already present in the table are then
            // reserved, so generated codes never repeat them.
            foreach (DataRow r in _dtStoklar.Rows)
            {
                string kod = r["StokKodu"]?.ToString()?.Trim() ?? "";
                if (!string.IsNullOrEmpty(kod)) mevcutKodlar.Add(kod);
            }

            // Rows without a name get no code. The check reports them as errors and the save step
            // drops them.
            foreach (DataRow r in _dtStoklar.Rows)
            {
                if (string.IsNullOrEmpty(r["StokAdi"]?.ToString()?.Trim() ?? "")) continue;

                string kod = r["StokKodu"]?.ToString()?.Trim() ?? "";
                if (string.IsNullOrEmpty(kod))
                {
                    string yeniKod;
                    do
                    {
                        // D5 pads to five digits, so 42 gives STK-00042, and numbers above 99999
                        // just grow longer. maxNum advances after every candidate, rejected ones
                        // included.
                        yeniKod = $"STK-{maxNum++:D5}";
                    }
                    while (mevcutKodlar.Contains(yeniKod));

                    // Adding the new code to the set keeps later rows in the same pass from
                    // receiving it.
                    r["StokKodu"] = yeniKod;
                    mevcutKodlar.Add(yeniKod);
                }
            }

            OzetGuncelle();
        }

        /// <summary>
        /// Gives each named row with an empty Barkod a barcode from
        /// StokDepoServisi.YeniEan13BarkodUret, passing an open connection and the set of barcodes
        /// already in use. It then reports how many were produced.
        /// </summary>
        private void BarkodsuzlaraEan13Uret()
        {
            // Commits the pending cell edit first, as EksikStokKodlariniUret does.
            _gv.CloseEditor();
            _gv.UpdateCurrentRow();

            // Both item and case barcodes from the table go into the set, so a generated code
            // cannot repeat either of them, even before they exist in the database.
            HashSet<string> mevcutBarkodlar = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow r in _dtStoklar.Rows)
            {
                string bc = r["Barkod"]?.ToString()?.Trim() ?? "";
                if (!string.IsNullOrEmpty(bc)) mevcutBarkodlar.Add(bc);
                string koliBarkodu = r["KoliBarkodu"]?.ToString()?.Trim() ?? "";
                if (!string.IsNullOrEmpty(koliBarkodu)) mevcutBarkodlar.Add(koliBarkodu);
            }

            int uretilen = 0;
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    foreach (DataRow r in _dtStoklar.Rows)
                    {
                        string ad = r["StokAdi"]?.ToString()?.Trim() ?? "";
                        if (string.IsNullOrEmpty(ad)) continue;

                        string bc = r["Barkod"]?.ToString()?.Trim() ?? "";
                        if (string.IsNullOrEmpty(bc))
                        {
                            // Each new code joins the set, so the next call in the loop sees it as
                            // taken.
                            string eanBarkod = StokDepoServisi.YeniEan13BarkodUret(conn, mevcutBarkodlar);
                            r["Barkod"] = eanBarkod;
                            mevcutBarkodlar.Add(eanBarkod);
                            uretilen++;
                        }
                    }
                }
            }
            catch (Exception ex) { XtraMessageBox.Show("Barkod üretimi hatası: " + ex.Message); }

            // After an error, barcodes assigned earlier in the loop stay in the table. The summary
            // is refreshed in both cases, and the count box appears only when at least one barcode
            // was produced.
            OzetGuncelle();
            if (uretilen > 0)
            {
                XtraMessageBox.Show($"{uretilen} adet barkodsuz ürüne benzersiz EAN-13 barkod numarası üretildi.", "Barkod Üretildi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Deletes duplicate opening-balance movements. Among StokHareketleri rows whose type
        /// starts with Devir or whose description matches the bulk-import devir text, it keeps the
        /// lowest HareketID per stock and depot and removes the rest, with NULL and 0 DepoID in one
        /// group. For example, devir rows 10, 15 and 22 for stock 7 in depot 1 leave only row 10.
        /// Errors are ignored, so loading continues.
        /// </summary>
        private static void MukerrerDevirStoklariniTemizle()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(@"
                    DELETE FROM StokHareketleri
                    WHERE (HareketTuru LIKE N'Devir%' OR Aciklama LIKE N'%TOPLU STOK%DEVİR%')
                      AND HareketID NOT IN (
                          SELECT MIN(HareketID)
                          FROM StokHareketleri
                          WHERE HareketTuru LIKE N'Devir%' OR Aciklama LIKE N'%TOPLU STOK%DEVİR%'
                          GROUP BY StokID, COALESCE(DepoID, 0)
                      )", conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Classifies every row against the database and returns the counts. Rows without a name
        /// are errors, rows whose barcode, name or code already exists are existing, and the rest
        /// are new. Missing codes are generated first, so freshly issued codes also take part in
        /// the code match.
        /// </summary>
        private (int yeni, int eslesen, int hatali) ListeyiKontrolEt(bool showMsg)
        {
            // Commits the pending cell edit first, as EksikStokKodlariniUret does.
            _gv.CloseEditor();
            _gv.UpdateCurrentRow();

            EksikStokKodlariniUret();

            // These case-insensitive lookups are built from Stoklar and StokBarkodlari. Only key
            // presence is tested below, so which StokID wins when keys repeat does not change the
            // result.
            Dictionary<string, int> dbIdByAd = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, int> dbIdByBarkod = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, int> dbIdByKod = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("SELECT StokID, StokKodu, Barkod, StokAdi FROM Stoklar", conn))
                    using (SqlDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            int id = Convert.ToInt32(r["StokID"]);
                            string kod = r["StokKodu"]?.ToString()?.Trim() ?? "";
                            string bc = r["Barkod"]?.ToString()?.Trim() ?? "";
                            string ad = r["StokAdi"]?.ToString()?.Trim() ?? "";

                            if (!string.IsNullOrEmpty(kod)) dbIdByKod[kod] = id;
                            if (!string.IsNullOrEmpty(bc)) dbIdByBarkod[bc] = id;
                            if (!string.IsNullOrEmpty(ad)) dbIdByAd[ad] = id;
                        }
                    }
                    // An alternative barcode is added only when it is not already a main barcode
                    // in Stoklar, so a main barcode keeps its own StokID.
                    using (SqlCommand cmd = new SqlCommand("SELECT StokID, Barkod FROM StokBarkodlari", conn))
                    using (SqlDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            int sid = Convert.ToInt32(r["StokID"]);
                            string bc = r["Barkod"]?.ToString()?.Trim() ?? "";
                            if (!string.IsNullOrEmpty(bc) && !dbIdByBarkod.ContainsKey(bc)) dbIdByBarkod[bc] = sid;
                        }
                    }
                }
            }
            catch { }

            // If the database cannot be read, the lookups stay empty or partly filled, and the
            // affected rows are classified as new instead of being reported as failures.
            int yeni = 0, eslesen = 0, hatali = 0;

            foreach (DataRow r in _dtStoklar.Rows)
            {
                // The name is compared in Turkish upper case and written back to the row, so the
                // grid shows the same form the save step uses.
                string ad = (r["StokAdi"]?.ToString() ?? "").Trim().ToUpper(TrCulture);
                string barkod = (r["Barkod"]?.ToString() ?? "").Trim();
                string kod = (r["StokKodu"]?.ToString() ?? "").Trim().ToUpperInvariant();

                if (string.IsNullOrWhiteSpace(ad))
                {
                    r["Durum"] = "Hata: Stok Adı Boş";
                    hatali++;
                    continue;
                }

                r["StokAdi"] = ad;

                // One match is enough: a non-empty barcode in either barcode source, the name
                // compared without regard to case, or a non-empty code. For example, a row with an
                // unknown barcode but a name already in Stoklar still counts as existing.
                bool mevcutStok = (!string.IsNullOrEmpty(barkod) && dbIdByBarkod.ContainsKey(barkod)) || dbIdByAd.ContainsKey(ad) || (!string.IsNullOrEmpty(kod) && dbIdByKod.ContainsKey(kod));

                if (mevcutStok)
                {
                    // The status text follows the mode selected at the time of the check. Changing
                    // the combo afterwards does not update it until the check runs again.
                    r["Durum"] = _cmbMevcutModu.SelectedIndex == 2 ? "Mevcut (Atlanacak)" : "Mevcut (Güncellenecek)";
                    eslesen++;
                }
                else
                {
                    r["Durum"] = "Hazır (Yeni Açılacak)";
                    yeni++;
                }
            }

            OzetGuncelle();

            if (showMsg)
            {
                XtraMessageBox.Show($"Stok Listesi Kontrol Sonucu:\n\n" +
                                   $"✅ Yeni Açılacak Stok Kartı: {yeni}\n" +
                                   $"🔄 Mevcut Eşleşen Stok Kartı: {eslesen}\n" +
                                   $"❌ Hatalı / Eksik Satır: {hatali}",
                               "Doğrulama Özeti", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // VeritabaninaKaydet uses these counts only to decide whether anything is left to
            // import, while its own loop repeats the matching row by row.
            return (yeni, eslesen, hatali);
        }

        /// <summary>
        /// Counts rows with a non-blank name and sums their opening quantities, treating DBNull as
        /// 0. For example, named rows of 10 and 2.5 plus a nameless row of 100 give 2 rows and
        /// 12.50.
        /// </summary>
        private void OzetGuncelle()
        {
            int toplamSatir = _dtStoklar.AsEnumerable().Count(r => !string.IsNullOrWhiteSpace(r["StokAdi"]?.ToString()));
            if (toplamSatir == 0)
            {
                _lblOzet.Text = "Tablo boş — 'Dosya Seç ve Yükle' veya 'Panodan Yapıştır' ile verilerinizi içeri aktarın.";
                return;
            }
            decimal toplamStok = _dtStoklar.AsEnumerable().Where(r => !string.IsNullOrWhiteSpace(r["StokAdi"]?.ToString())).Sum(r => r["AcilisStokMiktari"] != DBNull.Value ? Convert.ToDecimal(r["AcilisStokMiktari"]) : 0);
            _lblOzet.Text = $"Geçerli Stok Satırı: {toplamSatir}  |  Toplam Devir Stok Miktarı: {toplamStok:N2}";
        }

        /// <summary>
        /// Writes all named rows in one transaction. The order is: permission check, removal of
        /// nameless rows, a silent check for the counts, depot choice, then inside the transaction
        /// the devir cleanup followed by each row's match, insert or update, barcode links and
        /// opening movement. On success the table is cleared. On any exception the transaction is
        /// disposed uncommitted, so no row is saved.
        /// </summary>
        private void VeritabaninaKaydet()
        {
            // Users with ofis.stokEkle continue directly. Otherwise the import goes ahead only if
            // YetkiSistemi.UyariGosterIfYok returns true for ofis.sistemAyarlari.
            if (!KullaniciSession.YetkiVarMi("ofis.stokEkle"))
                if (!YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari", "Toplu Stok Kartı Açma")) return;

            // Iterating backwards keeps RemoveAt from shifting rows that have not been visited
            // yet.
            for (int i = _dtStoklar.Rows.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrWhiteSpace(_dtStoklar.Rows[i]["StokAdi"]?.ToString()))
                    _dtStoklar.Rows.RemoveAt(i);
            }

            if (_dtStoklar.Rows.Count == 0)
            {
                XtraMessageBox.Show("Kaydedilecek stok satırı bulunamadı. Lütfen önce dosya yükleyin veya satır ekleyin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Runs the check for its counts. As a side effect it also fills missing codes, which
            // the INSERT below stores as StokKodu.
            var check = ListeyiKontrolEt(false);
            int yeniSayisi = check.yeni;
            int mevcutSayisi = check.eslesen;

            bool mevcutAtla = (_cmbMevcutModu.SelectedIndex == 2);
            bool mevcutGuncelle = !mevcutAtla;
            // Only index 0 lets existing cards receive an opening movement. Index 1 updates card
            // fields without one, and index 2 makes mevcutGuncelle false, so existing cards are
            // skipped entirely.
            bool modFiyatGuncelleSadece = (_cmbMevcutModu.SelectedIndex == 0);

            // There is nothing to do when no row is new and existing rows are either absent or set
            // to be skipped. For example, five rows that all exist, with mode 2 selected, stop
            // here.
            if (yeniSayisi == 0 && (mevcutSayisi == 0 || mevcutAtla))
            {
                XtraMessageBox.Show("İçe aktarılacak uygun stok satırı bulunamadı.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The selected depot is used when its value parses to a positive int. Otherwise the
            // default depot id from the service is used.
            int depoId = (_lueDepo.EditValue != null && int.TryParse(_lueDepo.EditValue.ToString(), out int did) && did > 0) ? did : StokDepoServisi.VarsayilanDepoIdGetir();
            int islenenSatir = 0, atlananSatir = 0, yeniEklenen = 0, devirHareketSayisi = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlTransaction tx = conn.BeginTransaction())
                    {
                        // The same duplicate-devir cleanup as at load now runs inside the
                        // transaction. As a result, the earliest-movement lookup below starts from
                        // at most one devir movement per stock and depot.
                        using (SqlCommand cleanCmd = new SqlCommand(@"
                    DELETE FROM StokHareketleri
                    WHERE (HareketTuru LIKE N'Devir%' OR Aciklama LIKE N'%TOPLU STOK%DEVİR%')
                      AND HareketID NOT IN (
                          SELECT MIN(HareketID)
                          FROM StokHareketleri
                          WHERE HareketTuru LIKE N'Devir%' OR Aciklama LIKE N'%TOPLU STOK%DEVİR%'
                          GROUP BY StokID, COALESCE(DepoID, 0)
                      )", conn, tx))
                        {
                            cleanCmd.ExecuteNonQuery();
                        }

                        // Matching is repeated against the database inside the transaction, where
                        // cards inserted by earlier rows are visible. A name that repeats later in
                        // the list therefore matches the card just inserted and is handled as an
                        // update.
                        foreach (DataRow r in _dtStoklar.Rows)
                        {
                            string ad = (r["StokAdi"]?.ToString() ?? "").Trim().ToUpper(TrCulture);
                            if (string.IsNullOrWhiteSpace(ad)) continue;

                            string kod = (r["StokKodu"]?.ToString() ?? "").Trim().ToUpperInvariant();
                            string barkod = (r["Barkod"]?.ToString() ?? "").Trim();
                            // An empty category or brand reaches the UPDATE as '' and leaves the
                            // stored value unchanged.
                            string kat = (r["Kategori"]?.ToString() ?? "GENEL").Trim().ToUpper(TrCulture);
                            string marka = (r["Marka"]?.ToString() ?? "").Trim().ToUpper(TrCulture);
                            string birim = (r["Birim"]?.ToString() ?? "Adet").Trim();
                            if (string.IsNullOrEmpty(birim)) birim = "Adet";

                            // DBNull cells fall back to 0 for prices and quantity, 20 for VAT, 5
                            // for critical stock and 1 for case quantity. A case quantity of 0 or
                            // less is also forced to 1, because it becomes the case barcode's
                            // multiplier.
                            decimal alis = r["AlisFiyati"] != DBNull.Value ? Convert.ToDecimal(r["AlisFiyati"]) : 0m;
                            decimal satis = r["SatisFiyati"] != DBNull.Value ? Convert.ToDecimal(r["SatisFiyati"]) : 0m;
                            decimal kdv = r["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(r["KdvOrani"]) : 20m;
                            decimal devirMiktar = r["AcilisStokMiktari"] != DBNull.Value ? Convert.ToDecimal(r["AcilisStokMiktari"]) : 0m;
                            decimal kritik = r["KritikStok"] != DBNull.Value ? Convert.ToDecimal(r["KritikStok"]) : 5m;
                            string raf = (r["RafKodu"]?.ToString() ?? "").Trim();
                            string koliBarkodu = (r["KoliBarkodu"]?.ToString() ?? "").Trim();
                            decimal koliIciAdet = r["KoliIciAdet"] != DBNull.Value ? Convert.ToDecimal(r["KoliIciAdet"]) : 1m;
                            if (koliIciAdet <= 0) koliIciAdet = 1m;
                            string not = (r["Notlar"]?.ToString() ?? "").Trim();

                            // The lookup order is: main barcode in Stoklar, then StokBarkodlari,
                            // then name or code. A barcode match wins even when the name differs,
                            // and TOP 1 with no ORDER BY returns one of several matches in no set
                            // order.
                            int sId = 0;
                            if (!string.IsNullOrEmpty(barkod))
                            {
                                using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 StokID FROM Stoklar WHERE Barkod = @b", conn, tx))
                                {
                                    cmd.Parameters.AddWithValue("@b", barkod);
                                    object resVal = cmd.ExecuteScalar();
                                    if (resVal != null && resVal != DBNull.Value) sId = Convert.ToInt32(resVal);
                                }
                                if (sId <= 0)
                                {
                                    using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 StokID FROM StokBarkodlari WHERE Barkod = @b", conn, tx))
                                    {
                                        cmd.Parameters.AddWithValue("@b", barkod);
                                        object resVal = cmd.ExecuteScalar();
                                        if (resVal != null && resVal != DBNull.Value) sId = Convert.ToInt32(resVal);
                                    }
                                }
                            }
                            if (sId <= 0)
                            {
                                // The @kod <> '' guard keeps an empty code from matching cards
                                // stored with an empty code, while the name can still match.
                                using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 StokID FROM Stoklar WHERE StokAdi = @ad OR (StokKodu = @kod AND @kod <> '')", conn, tx))
                                {
                                    cmd.Parameters.AddWithValue("@ad", ad);
                                    cmd.Parameters.AddWithValue("@kod", kod);
                                    object resVal = cmd.ExecuteScalar();
                                    if (resVal != null && resVal != DBNull.Value) sId = Convert.ToInt32(resVal);
                                }
                            }

                            bool isUpdate = (sId > 0);

                            if (isUpdate)
                            {
                                // In skip mode the row is only marked, and no barcode or movement
                                // work is done for it.
                                if (!mevcutGuncelle)
                                {
                                    r["Durum"] = "⏭️ Atlandı (Mevcut)";
                                    atlananSatir++;
                                    continue;
                                }
                                // Only non-empty text and positive numbers overwrite stored
                                // values. The barcode is written only when the card has none, so
                                // an existing main barcode is never replaced. KdvOrani is always
                                // overwritten, even with 0, AktifMi is set to 1, and StokKodu and
                                // StokAdi are left as stored.
                                using (SqlCommand cmd = new SqlCommand(@"
                            UPDATE Stoklar SET
                                Barkod = CASE WHEN @b <> '' AND (Barkod IS NULL OR Barkod = '') THEN @b ELSE Barkod END,
                                Kategori = CASE WHEN @kat <> '' THEN @kat ELSE Kategori END,
                                Marka = CASE WHEN @marka <> '' THEN @marka ELSE Marka END,
                                Birim = CASE WHEN @birim <> '' THEN @birim ELSE Birim END,
                                AlisFiyati = CASE WHEN @alis > 0 THEN @alis ELSE AlisFiyati END,
                                SatisFiyati = CASE WHEN @satis > 0 THEN @satis ELSE SatisFiyati END,
                                KdvOrani = @kdv,
                                KritikStok = CASE WHEN @kritik > 0 THEN @kritik ELSE KritikStok END,
                                RafKodu = CASE WHEN @raf <> '' THEN @raf ELSE RafKodu END,
                                Notlar = CASE WHEN @not <> '' THEN @not ELSE Notlar END,
                                AktifMi = 1
                            WHERE StokID = @id", conn, tx))
                                {
                                    cmd.Parameters.AddWithValue("@b", barkod);
                                    cmd.Parameters.AddWithValue("@kat", kat);
                                    cmd.Parameters.AddWithValue("@marka", marka);
                                    cmd.Parameters.AddWithValue("@birim", birim);
                                    cmd.Parameters.AddWithValue("@alis", alis);
                                    cmd.Parameters.AddWithValue("@satis", satis);
                                    cmd.Parameters.AddWithValue("@kdv", kdv);
                                    cmd.Parameters.AddWithValue("@kritik", kritik);
                                    cmd.Parameters.AddWithValue("@raf", raf);
                                    cmd.Parameters.AddWithValue("@not", not);
                                    cmd.Parameters.AddWithValue("@id", sId);
                                    cmd.ExecuteNonQuery();
                                    r["Durum"] = "✅ Güncellendi";
                                    islenenSatir++;
                                }
                            }
                            else
                            {
                                // Inserts a new card with a fixed UrunTipi and the server's
                                // current time. OUTPUT INSERTED.StokID returns the new id through
                                // ExecuteScalar for the barcode and movement steps.
                                using (SqlCommand cmd = new SqlCommand(@"
                            INSERT INTO Stoklar (StokKodu, Barkod, StokAdi, Kategori, Marka, Birim, AlisFiyati, SatisFiyati, KdvOrani, KritikStok, RafKodu, Notlar, UrunTipi, AktifMi, KayitTarihi)
                            OUTPUT INSERTED.StokID
                            VALUES (@kod, @b, @ad, @kat, @marka, @birim, @alis, @satis, @kdv, @kritik, @raf, @not, N'Ticari Mal', 1, GETDATE())", conn, tx))
                                {
                                    cmd.Parameters.AddWithValue("@kod", kod);
                                    // An empty barcode is stored as NULL, not as ''.
                                    cmd.Parameters.AddWithValue("@b", string.IsNullOrWhiteSpace(barkod) ? (object)DBNull.Value : barkod);
                                    cmd.Parameters.AddWithValue("@ad", ad);
                                    cmd.Parameters.AddWithValue("@kat", kat);
                                    cmd.Parameters.AddWithValue("@marka", marka);
                                    cmd.Parameters.AddWithValue("@birim", birim);
                                    cmd.Parameters.AddWithValue("@alis", alis);
                                    cmd.Parameters.AddWithValue("@satis", satis);
                                    cmd.Parameters.AddWithValue("@kdv", kdv);
                                    cmd.Parameters.AddWithValue("@kritik", kritik);
                                    cmd.Parameters.AddWithValue("@raf", raf);
                                    cmd.Parameters.AddWithValue("@not", not);
                                    sId = Convert.ToInt32(cmd.ExecuteScalar());
                                    r["Durum"] = "✅ Yeni Eklendi";
                                    yeniEklenen++;
                                }
                            }

                            // Links the main barcode in StokBarkodlari as the default entry with
                            // multiplier 1, unless that barcode is already present there for any
                            // stock.
                            if (sId > 0 && !string.IsNullOrWhiteSpace(barkod))
                            {
                                using (SqlCommand cmd = new SqlCommand("SELECT COUNT(1) FROM StokBarkodlari WHERE Barkod = @b", conn, tx))
                                {
                                    cmd.Parameters.AddWithValue("@b", barkod);
                                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                                    {
                                        using (SqlCommand bcCmd = new SqlCommand(@"
                                INSERT INTO StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama)
                                VALUES (@sid, @b, @birim, 1, 0, 1, N'Ana Barkod')", conn, tx))
                                        {
                                            bcCmd.Parameters.AddWithValue("@sid", sId);
                                            bcCmd.Parameters.AddWithValue("@b", barkod);
                                            bcCmd.Parameters.AddWithValue("@birim", birim);
                                            bcCmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                            // Adds the case barcode with unit Koli and the case quantity as its
                            // multiplier, again only if the barcode is not yet in StokBarkodlari.
                            // The description uses format 0.##, so 12 gives "12'li Koli Barkodu"
                            // and 2.5 keeps its fraction with the current culture's separator.
                            if (sId > 0 && !string.IsNullOrWhiteSpace(koliBarkodu))
                            {
                                using (SqlCommand cmd = new SqlCommand("SELECT COUNT(1) FROM StokBarkodlari WHERE Barkod = @kb", conn, tx))
                                {
                                    cmd.Parameters.AddWithValue("@kb", koliBarkodu);
                                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                                    {
                                        using (SqlCommand bcCmd = new SqlCommand(@"
                                INSERT INTO StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi, Aciklama)
                                VALUES (@sid, @kb, N'Koli', @carpan, 0, 0, @ack)", conn, tx))
                                        {
                                            bcCmd.Parameters.AddWithValue("@sid", sId);
                                            bcCmd.Parameters.AddWithValue("@kb", koliBarkodu);
                                            bcCmd.Parameters.AddWithValue("@carpan", koliIciAdet);
                                            bcCmd.Parameters.AddWithValue("@ack", koliIciAdet.ToString("0.##") + "'li Koli Barkodu");
                                            bcCmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }

                            // Opening movements are written for new cards, and for existing cards
                            // only in mode 0. A quantity of zero or less writes nothing and leaves
                            // any existing devir movement as it is.
                            if (sId > 0 && devirMiktar > 0 && (!isUpdate || modFiyatGuncelleSadece))
                            {
                                // The movement price is the purchase price, or the sale price when
                                // no purchase price is given. The total is rounded to 2 places
                                // with the default to-even rule, so 7 × 1.255 = 8.785 becomes
                                // 8.78.
                                decimal hareketBirimFiyat = alis > 0 ? alis : satis;
                                decimal hareketTutar = Math.Round(devirMiktar * hareketBirimFiyat, 2);

                                // Tekil Devir Stoğu Akıllı Yönetimi
                                int existingHareketId = 0;
                                decimal existingMiktar = 0m;
                                decimal existingFiyat = 0m;

                                // Finds the earliest devir movement for this stock in the chosen
                                // depot. ISNULL maps a NULL depot to 0, matching the cleanup's
                                // grouping.
                                using (SqlCommand cmd = new SqlCommand(@"
                            SELECT TOP 1 HareketID, Miktar, BirimFiyat
                            FROM StokHareketleri
                            WHERE StokID = @sid AND ISNULL(DepoID, 0) = @did
                              AND (HareketTuru LIKE N'Devir%' OR Aciklama LIKE N'%TOPLU STOK%DEVİR%')
                            ORDER BY HareketID ASC", conn, tx))
                                {
                                    cmd.Parameters.AddWithValue("@sid", sId);
                                    cmd.Parameters.AddWithValue("@did", depoId);
                                    using (SqlDataReader r2 = cmd.ExecuteReader())
                                    {
                                        if (r2.Read())
                                        {
                                            existingHareketId = Convert.ToInt32(r2["HareketID"]);
                                            existingMiktar = r2["Miktar"] != DBNull.Value ? Convert.ToDecimal(r2["Miktar"]) : 0m;
                                            existingFiyat = r2["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(r2["BirimFiyat"]) : 0m;
                                        }
                                    }
                                }

                                if (existingHareketId > 0)
                                {
                                    // The movement is updated only when quantity or unit price
                                    // changed, so re-importing the same list neither touches nor
                                    // counts it. Date, description and user stay as first
                                    // recorded.
                                    if (existingMiktar != devirMiktar || existingFiyat != hareketBirimFiyat)
                                    {
                                        using (SqlCommand cmd = new SqlCommand(@"
                                    UPDATE StokHareketleri
                                    SET Miktar = @mik, BirimFiyat = @bf, ToplamTutar = @top, KdvOrani = @kdv
                                    WHERE HareketID = @hid", conn, tx))
                                        {
                                            cmd.Parameters.AddWithValue("@mik", devirMiktar);
                                            cmd.Parameters.AddWithValue("@bf", hareketBirimFiyat);
                                            cmd.Parameters.AddWithValue("@top", hareketTutar);
                                            cmd.Parameters.AddWithValue("@kdv", kdv);
                                            cmd.Parameters.AddWithValue("@hid", existingHareketId);
                                            cmd.ExecuteNonQuery();
                                            devirHareketSayisi++;
                                        }
                                    }
                                }
                                else
                                {
                                    // When no devir movement exists yet, this inserts an incoming
                                    // one. Its type and description both match the patterns the
                                    // lookup and the cleanup search for, so later imports find and
                                    // reuse it.
                                    using (SqlCommand cmd = new SqlCommand(@"
                                INSERT INTO StokHareketleri (StokID, DepoID, Tarih, HareketYonu, HareketTuru, Miktar, BirimFiyat, ToplamTutar, KdvOrani, Aciklama, KullaniciID)
                                VALUES (@sid, @did, @tar, N'GİRİŞ', N'Devir / Açılış Stoğu', @mik, @bf, @top, @kdv, N'TOPLU STOK AKTARIMI (DEVİR STOĞU)', @uid)", conn, tx))
                                    {
                                        cmd.Parameters.AddWithValue("@sid", sId);
                                        cmd.Parameters.AddWithValue("@did", depoId);
                                        cmd.Parameters.AddWithValue("@tar", DateTime.Now);
                                        cmd.Parameters.AddWithValue("@mik", devirMiktar);
                                        cmd.Parameters.AddWithValue("@bf", hareketBirimFiyat);
                                        cmd.Parameters.AddWithValue("@top", hareketTutar);
                                        cmd.Parameters.AddWithValue("@kdv", kdv);
                                        cmd.Parameters.AddWithValue("@uid", KullaniciSession.ID);
                                        cmd.ExecuteNonQuery();
                                        devirHareketSayisi++;
                                    }
                                }
                            }
                        }

                        // The commit comes only after every row has succeeded, and the log entry,
                        // table clear and state reset happen only after the commit.
                        tx.Commit();
                        Logger.Kaydet("Toplu Stok Aktarımı", "Sistem İşlemleri", $"{yeniEklenen} yeni stok açıldı, {islenenSatir} stok güncellendi, {devirHareketSayisi} ürüne devir stoğu işlendi.");

                        // Clearing the table and _sonOkunanDosya after the commit keeps a second
                        // click from importing the same list again. The mapping button stays
                        // disabled until a new source is read.
                        _dtStoklar.Clear();
                        _sonOkunanDosya = null;
                        _btnSutunEslestir.Enabled = false;
                        _lblEslestirmeBilgi.Text = $"✅ Son İçe Aktarım Başarılı ({yeniEklenen} yeni stok, {islenenSatir} güncellenen, {devirHareketSayisi} devir stoğu) — Tablo temizlendi.";
                        _lblEslestirmeBilgi.Appearance.ForeColor = Color.SeaGreen;

                        OzetGuncelle();
                        XtraMessageBox.Show($"Toplu Stok Kartı İçe Aktarımı Başarıyla Tamamlandı!\n\n" +
                                           $"✅ Yeni Açılan Stok Kartı: {yeniEklenen}\n" +
                                           $"🔄 Güncellenen Mevcut Stok: {islenenSatir}\n" +
                                           $"📦 Devir Stoğu İşlenen/Güncellenen: {devirHareketSayisi}\n" +
                                           $"⏭️ Atlanan Kayıt: {atlananSatir}\n\n" +
                                           "ℹ️ Aktarılan liste mükerrer kaydı önlemek için tablodan temizlendi.",
                                       "İçe Aktarım Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the loop ends here with the transaction rolled back.
                // The table keeps its rows, including the Durum text set on rows processed before
                // the error.
                XtraMessageBox.Show("Toplu stok kaydı sırasında hata oluştu:\n" + ex.Message, "Veritabanı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Runs a bulk import of customer and supplier accounts into the Cariler table from a file, the
 * clipboard or hand-typed rows. Raw rows are read by TopluVeriDosyaOkuyucu into _sonOkunanDosya,
 * columns are matched to fields (automatically, or through frmSutunEslestirmeDialog when the name
 * column is not found), and EslestirmeyeGoreTabloyuDoldur turns them into rows of the _dtCariler
 * grid table. EksikCariKodlariniUret fills blank codes and ListeyiKontrolEt writes a status on
 * each row; both read the database directly and are called again before every save.
 * VeritabaninaKaydet inserts or updates each valid row and its opening-balance movement in one SQL
 * transaction, then clears the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace LORBETOR._4
{
    public class frmTopluCariAc : XtraForm
    {
        // Sihirbaz durumu
        private DataTable _dtCariler;
        /// <summary>
        /// Grid control bound to _dtCariler; _gv is its only view and is used for editor commits,
        /// focus and deletion.
        /// </summary>
        private GridControl _gc;
        private GridView _gv;
        /// <summary>
        /// Turkish culture for upper-casing names, provinces and districts, so that a dotted
        /// lowercase i becomes İ (for example "istanbul" gives "İSTANBUL" rather than "ISTANBUL").
        /// Codes use invariant upper-casing instead.
        /// </summary>
        private static readonly System.Globalization.CultureInfo TrCulture = new System.Globalization.CultureInfo("tr-TR");
        /// <summary>
        /// Existing-record mode: index 0 updates info and the opening balance, index 1 updates info
        /// only, index 2 skips existing records; ListeyiKontrolEt and VeritabaninaKaydet both read
        /// SelectedIndex.
        /// </summary>
        private ComboBoxEdit _cmbMevcutModu;
        private LabelControl _lblOzet;
        /// <summary>
        /// Top info line; after a load or save it is rewritten with a result text and turned green.
        /// </summary>
        private LabelControl _lblEslestirmeBilgi;
        private SimpleButton _btnDosyaYukle;
        private SimpleButton _btnPanodanYapistir;
        private SimpleButton _btnSutunEslestir;
        private SimpleButton _btnSatirEkle;
        private SimpleButton _btn10SatirEkle;
        private SimpleButton _btnSatirSil;
        private SimpleButton _btnTemizle;
        private SimpleButton _btnKodDoldur;
        private SimpleButton _btnKontrolEt;
        private SimpleButton _btnKaydet;
        private SimpleButton _btnKapat;

        /// <summary>
        /// Last raw read result, shared by the fill, the mapping dialog and the mapping button;
        /// null until a source has been read and set back to null after a successful save.
        /// </summary>
        private DosyaOkumaSonucu _sonOkunanDosya;

        public frmTopluCariAc()
        {
            Text = "Toplu Cari Kart Açma & İçe Aktarım Merkezi";
            Size = new Size(1280, 720);
            StartPosition = FormStartPosition.CenterScreen;
            // The table must exist before BuildUi, because the grid takes it as its DataSource
            // when it is created.
            TabloOlustur();
            BuildUi();

            Load += delegate
            {
                // On load the label is replaced with OzetGuncelle's text for the current table,
                // which is empty at this point.
                OzetGuncelle();
            };
        }

        /// <summary>
        /// Defines the grid columns; field names match the keys used by the column map, the Cariler
        /// columns and the grid columns, so renaming one means renaming it everywhere.
        /// </summary>
        private void TabloOlustur()
        {
            _dtCariler = new DataTable("TopluCariTablosu");
            _dtCariler.Columns.Add("CariKodu", typeof(string));
            _dtCariler.Columns.Add("AdSoyad", typeof(string));
            _dtCariler.Columns.Add("CariTipi", typeof(string));          // Müşteri / Tedarikçi
            _dtCariler.Columns.Add("Telefon", typeof(string));
            _dtCariler.Columns.Add("Gsm", typeof(string));
            _dtCariler.Columns.Add("Yetkili", typeof(string));
            _dtCariler.Columns.Add("VergiDairesi", typeof(string));
            _dtCariler.Columns.Add("VergiNo", typeof(string));
            _dtCariler.Columns.Add("Il", typeof(string));
            _dtCariler.Columns.Add("Ilce", typeof(string));
            _dtCariler.Columns.Add("Adres", typeof(string));
            // The two amount columns are decimal; all other fields are kept as text, including
            // phone and tax numbers.
            _dtCariler.Columns.Add("BorcLimiti", typeof(decimal));
            _dtCariler.Columns.Add("AcilisBakiyesi", typeof(decimal));
            _dtCariler.Columns.Add("BakiyeYonu", typeof(string));         // Borçlu / Alacaklı
            _dtCariler.Columns.Add("Eposta", typeof(string));
            _dtCariler.Columns.Add("Not1", typeof(string));
            // Status text written by the checks and the save; its first word drives the cell
            // colour and the skipping of "Hata" rows during save.
            _dtCariler.Columns.Add("Durum", typeof(string));
        }

        /// <summary>
        /// Builds the top toolbar, the bottom summary bar and the grid, then wires every button to
        /// its handler.
        /// </summary>
        private void BuildUi()
        {
            // Üst Butonlar ve Bilgilendirme Paneli
            PanelControl panelUst = new PanelControl
            {
                Dock = DockStyle.Top,
                Height = 108,
                Padding = new Padding(10)
            };

            _lblEslestirmeBilgi = new LabelControl
            {
                Location = new Point(12, 9),
                AutoSizeMode = LabelAutoSizeMode.Vertical,
                Size = new Size(1240, 22),
                Text = "💡 Herhangi bir muhasebe programından alınan Excel (.xlsx/.xls), Metin (.txt/.csv) veya PDF (.pdf) dosyasını doğrudan yükleyebilirsiniz. Sütun sırası veya başlıkları farklı olsa bile sistem otomatik tanır."
            };
            _lblEslestirmeBilgi.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            _lblEslestirmeBilgi.Appearance.ForeColor = Color.FromArgb(30, 64, 175);

            _btnDosyaYukle = CreateBtn("📂 Dosya Seç ve Yükle (Excel / TXT / CSV / PDF)", new Point(12, 35), new Size(295, 32), Color.FromArgb(37, 99, 235));
            _btnPanodanYapistir = CreateBtn("📋 Panodan Yapıştır (Ctrl+V)", new Point(313, 35), new Size(195, 32), Color.FromArgb(109, 40, 217));
            _btnSutunEslestir = CreateBtn("🔗 Sütun Eşleştirmesini Düzenle", new Point(514, 35), new Size(205, 32), Color.FromArgb(15, 118, 110));
            // Stays disabled until a source has been read, since the mapping dialog needs
            // _sonOkunanDosya.
            _btnSutunEslestir.Enabled = false; // Dosya yüklenince aktif olur

            _btnSatirEkle = CreateBtn("➕ Satır Ekle", new Point(727, 35), new Size(95, 32));
            _btn10SatirEkle = CreateBtn("➕ 10 Satır", new Point(828, 35), new Size(88, 32));
            _btnKodDoldur = CreateBtn("🔢 Eksik Kod Üret", new Point(922, 35), new Size(132, 32));
            _btnSatirSil = CreateBtn("🗑️ Satır Sil", new Point(1060, 35), new Size(92, 32), Color.Crimson);
            _btnTemizle = CreateBtn("🧹 Temizle", new Point(1158, 35), new Size(88, 32));

            LabelControl lblMod = new LabelControl { Text = "Mevcut Cari Varsa:", Location = new Point(12, 76) };
            _cmbMevcutModu = new ComboBoxEdit { Location = new Point(125, 73), Width = 420 };
            _cmbMevcutModu.Properties.Items.AddRange(new[]
            {
                "Bilgileri Güncelle (Devir Bakiyesini Tekil Güncelle - Mükerrer Ekleme)",
                "Sadece İletişim/Vergi Bilgilerini Güncelle (Devir Bakiyesine Dokunma)",
                "Mevcut Kaydı Atla (Sadece Yeni Carileri Aç)"
            });
            // Disabling text entry means SelectedIndex is always one of the three items, so the
            // index checks in the check and the save cover every case.
            _cmbMevcutModu.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            _cmbMevcutModu.SelectedIndex = 0;

            _btnKontrolEt = CreateBtn("🔍 Listeyi Kontrol Et & Doğrula", new Point(555, 71), new Size(220, 28));

            panelUst.Controls.AddRange(new Control[]
            {
                _lblEslestirmeBilgi,
                _btnDosyaYukle, _btnPanodanYapistir, _btnSutunEslestir, _btnSatirEkle, _btn10SatirEkle, _btnKodDoldur, _btnSatirSil, _btnTemizle,
                lblMod, _cmbMevcutModu, _btnKontrolEt
            });

            // Alt Buton Çubuğu
            PanelControl panelAlt = new PanelControl
            {
                Dock = DockStyle.Bottom,
                Height = 54,
                Padding = new Padding(10, 8, 10, 8)
            };

            _lblOzet = new LabelControl
            {
                Dock = DockStyle.Fill,
                Text = "Tablo boş — Dosya yükleyin, panodan yapıştırın veya '+ Satır Ekle' ile manuel satır açın.",
                AutoSizeMode = LabelAutoSizeMode.Horizontal
            };
            _lblOzet.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);

            // The bottom-bar controls are docked right in this add order; WinForms docks
            // later-added controls first, so Kapat sits at the far right, the spacer next, Kaydet
            // left of it and the label fills what remains.
            _btnKapat = CreateBtn("Kapat", Point.Empty, new Size(95, 36));
            _btnKapat.Dock = DockStyle.Right;

            Panel spacerR = new Panel { Dock = DockStyle.Right, Width = 8 };

            _btnKaydet = CreateBtn("💾 TÜM CARİLERİ VERİTABANINA KAYDET (İÇE AKTAR)", Point.Empty, new Size(365, 36), Color.SeaGreen);
            _btnKaydet.Dock = DockStyle.Right;

            panelAlt.Controls.Add(_lblOzet);
            panelAlt.Controls.Add(_btnKaydet);
            panelAlt.Controls.Add(spacerR);
            panelAlt.Controls.Add(_btnKapat);

            // Grid Control
            _gc = new GridControl
            {
                Dock = DockStyle.Fill,
                DataSource = _dtCariler
            };

            _gv = new GridView(_gc);
            _gc.MainView = _gv;
            _gv.OptionsView.ShowGroupPanel = false;
            _gv.OptionsView.ColumnAutoWidth = false;
            _gv.OptionsView.ShowFooter = true;
            _gv.RowHeight = 26;

            // Combo editors with text entry turned off, so the type and balance-direction cells
            // only take the listed values; the save checks these exact texts.
            var riType = new RepositoryItemComboBox();
            riType.Items.AddRange(new object[] { "Müşteri", "Tedarikçi" });
            riType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            var riBakiye = new RepositoryItemComboBox();
            riBakiye.Items.AddRange(new object[] { "Borçlu (Bize Borcu Var)", "Alacaklı (Bizim Borcumuz Var)" });
            riBakiye.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            // Amount editor limited to 0 through 1,000,000,000, so negative amounts cannot be
            // typed in the grid; the direction column carries the sign instead.
            var riCurr = new RepositoryItemSpinEdit { MinValue = 0, MaxValue = 1000000000 };
            riCurr.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            riCurr.DisplayFormat.FormatString = "N2";

            // Editors must be in the grid's repository before columns reference them through
            // ColumnEdit.
            _gc.RepositoryItems.AddRange(new RepositoryItem[] { riType, riBakiye, riCurr });

            AddCol("CariKodu", "Cari Kodu (Boşsa Otomatik)", 145);
            // AddCol returns the column, which lets the editor or font be set on the same line.
            AddCol("AdSoyad", "Ad Soyad / Firma Ünvanı *", 230).AppearanceCell.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            AddCol("CariTipi", "Cari Tipi", 95).ColumnEdit = riType;
            AddCol("Telefon", "Sabit Telefon", 115);
            AddCol("Gsm", "Cep (GSM)", 115);
            AddCol("Yetkili", "Yetkili Kişi", 130);
            AddCol("VergiDairesi", "Vergi Dairesi", 115);
            AddCol("VergiNo", "Vergi / TC No", 115);
            AddCol("Il", "İl", 85);
            AddCol("Ilce", "İlçe", 95);
            AddCol("Adres", "Açık Adres", 180);
            AddCol("BorcLimiti", "Risk / Borç Limiti", 115).ColumnEdit = riCurr;
            GridColumn colDisplayFormat = _gv.Columns["BorcLimiti"];
            if (colDisplayFormat != null) { colDisplayFormat.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric; colDisplayFormat.DisplayFormat.FormatString = "N2"; }
            AddCol("AcilisBakiyesi", "Devir / Açılış Bakiyesi", 135).ColumnEdit = riCurr;
            var colAB = _gv.Columns["AcilisBakiyesi"];
            // Adds a footer sum of the opening balance column; the footer is turned on above with
            // ShowFooter.
            if (colAB != null) { colAB.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric; colAB.DisplayFormat.FormatString = "N2"; colAB.Summary.Add(DevExpress.Data.SummaryItemType.Sum, "AcilisBakiyesi", "Top: {0:N2}"); }
            AddCol("BakiyeYonu", "Devir Bakiye Yönü", 165).ColumnEdit = riBakiye;
            AddCol("Eposta", "E-Posta", 135);
            AddCol("Not1", "Özel Not", 140);
            // The status column is read-only, since only the checks and the save write it.
            AddCol("Durum", "Kontrol Durumu", 175, false).AppearanceCell.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);

            // Colours only the status cell by its leading word: "Hata" crimson, "Mevcut" orange,
            // "Hazır" or "✅" green; other texts such as "Bekliyor" or "⏭️ Atlandı" keep the
            // default colour.
            _gv.RowCellStyle += (s, e) =>
            {
                if (e.Column.FieldName == "Durum")
                {
                    string val = _gv.GetRowCellValue(e.RowHandle, "Durum")?.ToString() ?? "";
                    if (val.StartsWith("Hata", StringComparison.OrdinalIgnoreCase))
                    {
                        e.Appearance.ForeColor = Color.Crimson;
                    }
                    else if (val.StartsWith("Mevcut", StringComparison.OrdinalIgnoreCase))
                    {
                        e.Appearance.ForeColor = Color.DarkOrange;
                    }
                    else if (val.StartsWith("Hazır", StringComparison.OrdinalIgnoreCase) || val.StartsWith("✅", StringComparison.OrdinalIgnoreCase))
                    {
                        e.Appearance.ForeColor = Color.SeaGreen;
                    }
                }
            };

            // The grid is added first so it is docked last and fills the space left between the
            // two panels.
            Controls.Add(_gc);
            Controls.Add(panelUst);
            Controls.Add(panelAlt);

            _btnDosyaYukle.Click += delegate { DosyadanYukle(); };
            _btnPanodanYapistir.Click += delegate { PanodanYapistir(); };
            _btnSutunEslestir.Click += delegate { SutunEslestirmeSihirbaziniAc(); };
            _btnSatirEkle.Click += delegate { BosSatirEkle(1); OzetGuncelle(); };
            _btn10SatirEkle.Click += delegate { BosSatirEkle(10); OzetGuncelle(); };
            _btnSatirSil.Click += delegate
            {
                // Only runs for a real data row; negative handles, which the grid uses for special
                // rows or no focus, are ignored.
                if (_gv.FocusedRowHandle >= 0)
                {
                    _gv.DeleteRow(_gv.FocusedRowHandle);
                    OzetGuncelle();
                }
            };
            _btnTemizle.Click += delegate
            {
                // Nothing to clear, so no confirmation is asked.
                if (_dtCariler.Rows.Count == 0) return;
                if (XtraMessageBox.Show("Tablodaki tüm satırlar temizlensin mi?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _dtCariler.Clear();
                    OzetGuncelle();
                }
            };
            _btnKodDoldur.Click += delegate { EksikCariKodlariniUret(); };
            // Only the toolbar button passes true, so only a user-started check shows the count
            // message.
            _btnKontrolEt.Click += delegate { ListeyiKontrolEt(true); };
            _btnKaydet.Click += delegate { VeritabaninaKaydet(); };
            _btnKapat.Click += delegate { Close(); };
        }

        /// <summary>
        /// Adds a visible grid column bound to a _dtCariler field with the given caption and width;
        /// allowEdit false makes it read-only.
        /// </summary>
        private GridColumn AddCol(string field, string caption, int width, bool allowEdit = true)
        {
            GridColumn col = _gv.Columns.AddField(field);
            col.Caption = caption;
            col.Width = width;
            col.Visible = true;
            col.OptionsColumn.AllowEdit = allowEdit;
            return col;
        }

        /// <summary>
        /// Builds a toolbar button; when a colour is given it also sets white bold text, and the
        /// Use flags are needed for DevExpress to apply these appearance values instead of the skin
        /// defaults.
        /// </summary>
        private static SimpleButton CreateBtn(string text, Point loc, Size size, Color? backColor = null)
        {
            SimpleButton btn = new SimpleButton { Text = text, Location = loc, Size = size };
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
        /// Appends the given number of blank rows with the same defaults the file fill uses when a
        /// field is empty: customer type, 10,000 limit, zero balance and debtor direction.
        /// </summary>
        private void BosSatirEkle(int adet)
        {
            for (int i = 0; i < adet; i++)
            {
                DataRow row = _dtCariler.NewRow();
                row["CariKodu"] = "";
                row["AdSoyad"] = "";
                row["CariTipi"] = "Müşteri";
                row["Telefon"] = "";
                row["Gsm"] = "";
                row["Yetkili"] = "";
                row["VergiDairesi"] = "";
                row["VergiNo"] = "";
                row["Il"] = "";
                row["Ilce"] = "";
                row["Adres"] = "";
                row["BorcLimiti"] = 10000m;
                row["AcilisBakiyesi"] = 0m;
                row["BakiyeYonu"] = "Borçlu (Bize Borcu Var)";
                row["Eposta"] = "";
                row["Not1"] = "";
                // Rows start as "Bekliyor" until a check or save writes a real status.
                row["Durum"] = "Bekliyor";
                _dtCariler.Rows.Add(row);
            }
        }

        /// <summary>
        /// Lets the user pick a file, reads it into raw rows and passes them on; read errors are
        /// shown to the user and leave the grid untouched.
        /// </summary>
        private void DosyadanYukle()
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "Dış Program Cari Listesini Seçin (Excel, TXT, CSV, PDF, Görsel)";
                ofd.Filter = "Tüm Desteklenen Dosyalar (*.xlsx;*.xls;*.csv;*.txt;*.pdf;*.xml;*.html;*.png;*.jpg)|*.xlsx;*.xls;*.csv;*.txt;*.pdf;*.xml;*.html;*.png;*.jpg|Excel Dosyaları (*.xlsx;*.xls)|*.xlsx;*.xls|Metin ve CSV (*.txt;*.csv)|*.txt;*.csv|PDF Belgeleri (*.pdf)|*.pdf|Tüm Dosyalar (*.*)|*.*";
                if (ofd.ShowDialog() != DialogResult.OK) return;

                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The reader also returns a note, which is shown to the user if no rows come
                    // back.
                    List<List<string>> rows = TopluVeriDosyaOkuyucu.DosyadanSatirlariOku(ofd.FileName, out string bilgiNotu);
                    // The cursor is reset both here and in the catch so it never stays busy after
                    // an error.
                    Cursor.Current = Cursors.Default;

                    HamSatirlariIsleVeAktar(rows, Path.GetFileName(ofd.FileName), bilgiNotu);
                }
                catch (Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    XtraMessageBox.Show("Dosya okunurken hata oluştu:\n" + ex.Message, "Dosya Okuma Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Reads raw rows from the clipboard; an empty result is reported here with a
        /// clipboard-specific message before the shared processing is reached.
        /// </summary>
        private void PanodanYapistir()
        {
            try
            {
                List<List<string>> rows = TopluVeriDosyaOkuyucu.PanodanSatirlariOku(out string bilgiNotu);
                if (rows.Count == 0)
                {
                    XtraMessageBox.Show("Panoda yapıştırılacak tablo veya metin verisi bulunamadı.\nLütfen Excel, PDF veya metin belgesinden satırları kopyalayıp (Ctrl+C) tekrar deneyin.", "Pano Boş", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                HamSatirlariIsleVeAktar(rows, "Pano (Ctrl+V)", bilgiNotu);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Panodan veri aktarılırken hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shared step for file and clipboard input: analyses the rows, matches columns to the
        /// field definitions and fills the grid.
        /// </summary>
        private void HamSatirlariIsleVeAktar(List<List<string>> rows, string kaynakAdi, string bilgiNotu)
        {
            if (rows == null || rows.Count == 0)
            {
                XtraMessageBox.Show("Seçilen kaynakta okunabilir veri satırı bulunamadı.\n" + bilgiNotu, "Veri Bulunamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The analysis result replaces any earlier source, so the mapping button from now on
            // edits this data.
            _sonOkunanDosya = TopluVeriDosyaOkuyucu.AkilliAnalizVeEslestir(rows, TopluVeriDosyaOkuyucu.CariAlanTanimlari, kaynakAdi, bilgiNotu);
            _btnSutunEslestir.Enabled = true;

            // The name column is the only field the fill cannot do without, because rows with an
            // empty name are dropped; if it was not found the user must map it first.
            bool otomatikKritikAlanEslesti = _sonOkunanDosya.AlanSutunHaritasi.ContainsKey("AdSoyad");
            if (!otomatikKritikAlanEslesti)
            {
                using (frmSutunEslestirmeDialog dlg = new frmSutunEslestirmeDialog(_sonOkunanDosya, TopluVeriDosyaOkuyucu.CariAlanTanimlari))
                {
                    // On cancel the grid keeps its old rows, but _sonOkunanDosya already holds the
                    // new source, so the mapping button can reopen it later.
                    if (dlg.ShowDialog(this) != DialogResult.OK) return;
                }
            }
            EslestirmeyeGoreTabloyuDoldur();
        }

        /// <summary>
        /// Reopens the mapping dialog for the current source and, on OK, refills the grid from the
        /// mapping it leaves in _sonOkunanDosya.
        /// </summary>
        private void SutunEslestirmeSihirbaziniAc()
        {
            if (_sonOkunanDosya == null || _sonOkunanDosya.HamSatirlar.Count == 0) return;
            using (frmSutunEslestirmeDialog dlg = new frmSutunEslestirmeDialog(_sonOkunanDosya, TopluVeriDosyaOkuyucu.CariAlanTanimlari))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    EslestirmeyeGoreTabloyuDoldur();
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole grid from the raw rows using the field-to-column map; any rows typed
        /// or edited by hand are cleared first.
        /// </summary>
        private void EslestirmeyeGoreTabloyuDoldur()
        {
            if (_sonOkunanDosya == null) return;
            _dtCariler.Clear();

            var map = _sonOkunanDosya.AlanSutunHaritasi;
            List<List<string>> satirlar = _sonOkunanDosya.HamSatirlar;
            // Rows from the detected header onward are skipped; with no header (a negative index)
            // reading starts at row 0.
            int baslangicIdx = _sonOkunanDosya.AlgilananBaslikSatiri >= 0 ? _sonOkunanDosya.AlgilananBaslikSatiri + 1 : 0;

            int yuklenen = 0;
            for (int i = baslangicIdx; i < satirlar.Count; i++)
            {
                List<string> row = satirlar[i];
                // Returns the trimmed cell for a field, or "" when the field is unmapped or its
                // index is past the end of this row, so short rows never throw.
                string Get(string field) => map.TryGetValue(field, out int idx) && idx >= 0 && idx < row.Count ? (row[idx] ?? "").Trim() : "";

                string adSoyad = Get("AdSoyad");
                string kod = Get("CariKodu");

                // Rows without a name are dropped, which also removes blank and spacer lines from
                // the source.
                if (string.IsNullOrWhiteSpace(adSoyad)) continue;
                // Drops total lines that report programs often add: an exact "TOPLAM", or names
                // starting with "GENEL TOPLAM" or "SAYFA TOPLAM".
                if (adSoyad.Equals("TOPLAM", StringComparison.OrdinalIgnoreCase) || adSoyad.StartsWith("GENEL TOPLAM", StringComparison.OrdinalIgnoreCase) || adSoyad.StartsWith("SAYFA TOPLAM", StringComparison.OrdinalIgnoreCase)) continue;

                string rawTipi = Get("CariTipi");
                // A row becomes a supplier when the type text contains "Tedarik", "Satıcı" or
                // "Satici", or the code starts with "T" or "320"; for example code "320.01.005" or
                // "T0012" gives Tedarikçi, and anything else gives Müşteri.
                string tip = (rawTipi.IndexOf("Tedarik", StringComparison.OrdinalIgnoreCase) >= 0 || rawTipi.IndexOf("Satıcı", StringComparison.OrdinalIgnoreCase) >= 0 || rawTipi.IndexOf("Satici", StringComparison.OrdinalIgnoreCase) >= 0 || kod.StartsWith("T", StringComparison.OrdinalIgnoreCase) || kod.StartsWith("320", StringComparison.OrdinalIgnoreCase)) ? "Tedarikçi" : "Müşteri";

                string acilis = Get("AcilisBakiyesi");
                string yon = Get("BakiyeYonu");
                // The balance is creditor when the direction is "A" or contains "Alacak", or the
                // amount text contains "(A)", ends with " A" or starts with "-"; for example
                // "1.250,00 A" or "-500" give creditor, "1.250,00" gives debtor.
                bool alacakli = yon.Equals("A", StringComparison.OrdinalIgnoreCase) || yon.IndexOf("Alacak", StringComparison.OrdinalIgnoreCase) >= 0 || acilis.IndexOf("(A)", StringComparison.OrdinalIgnoreCase) >= 0 || acilis.EndsWith(" A", StringComparison.OrdinalIgnoreCase) || acilis.TrimStart().StartsWith("-");

                DataRow r = _dtCariler.NewRow();
                r["CariKodu"] = kod.ToUpperInvariant();
                r["AdSoyad"] = adSoyad.ToUpper(TrCulture);
                r["CariTipi"] = tip;
                r["Telefon"] = Get("Telefon");
                r["Gsm"] = Get("Gsm");
                r["Yetkili"] = Get("Yetkili");
                r["VergiDairesi"] = Get("VergiDairesi");
                r["VergiNo"] = Get("VergiNo");
                r["Il"] = Get("Il").ToUpper(TrCulture);
                r["Ilce"] = Get("Ilce").ToUpper(TrCulture);
                r["Adres"] = Get("Adres");
                // Unparseable or empty values fall back to a 10,000 limit and a zero balance, the
                // same defaults as BosSatirEkle.
                r["BorcLimiti"] = TopluVeriDosyaOkuyucu.ParseDecimalSafe(Get("BorcLimiti"), 10000m);
                r["AcilisBakiyesi"] = TopluVeriDosyaOkuyucu.ParseDecimalSafe(acilis, 0m);
                r["BakiyeYonu"] = alacakli ? "Alacaklı (Bizim Borcumuz Var)" : "Borçlu (Bize Borcu Var)";
                r["Eposta"] = Get("Eposta");
                r["Not1"] = Get("Not1");
                // This status is temporary; ListeyiKontrolEt below overwrites it for every row.
                r["Durum"] = "Hazır";

                _dtCariler.Rows.Add(r);
                yuklenen++;
            }

            // Blank codes are filled before the check, so the check also sees the new codes;
            // ListeyiKontrolEt runs code filling again, which finds nothing left to fill.
            EksikCariKodlariniUret();
            ListeyiKontrolEt(false);

            // Lists the display names of the fields that ended up in the map, with the " *"
            // required marker removed, for the info line.
            List<string> basariliAlanlar = TopluVeriDosyaOkuyucu.CariAlanTanimlari.Where(h => map.ContainsKey(h.FieldName)).Select(h => h.DisplayName.Replace(" *", "")).ToList();
            _lblEslestirmeBilgi.Text = $"✅ {_sonOkunanDosya.KaynakAdi}: {yuklenen} cari yüklendi. Otomatik Eşleşen ({basariliAlanlar.Count} alan): {string.Join(", ", basariliAlanlar)}";
            _lblEslestirmeBilgi.Appearance.ForeColor = Color.SeaGreen;
        }

        /// <summary>
        /// Gives every named row with a blank code a new code: "M" plus six digits for customers
        /// and "T" plus six digits for suppliers, continuing after the highest number already used
        /// in the database.
        /// </summary>
        private void EksikCariKodlariniUret()
        {
            // Commits the cell being edited to the DataTable, so a code or name typed just now is
            // seen by the loops below.
            _gv.CloseEditor();
            _gv.UpdateCurrentRow();

            int seqM = 1;
            int seqT = 1;
            // Case-insensitive, so "m000005" and "M000005" count as the same code.
            HashSet<string> kullanilanKodlar = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // 1. Veritabanındaki mevcut maksimum cari kodlarını tespit et
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Reads codes of all cards, active or not, so a new code never repeats one
                    // held by an inactive record.
                    using (SqlCommand cmd = new SqlCommand("SELECT CariKodu FROM Cariler WHERE CariKodu IS NOT NULL", conn))
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string vKod = reader[0]?.ToString()?.Trim() ?? "";
                            if (!string.IsNullOrEmpty(vKod))
                            {
                                kullanilanKodlar.Add(vKod);
                                // Tracks one counter per prefix; for example with M000041 and
                                // T000007 in the database the next codes become M000042 and
                                // T000008, while codes whose rest is not an integer (such as
                                // "MX1") are only added to the used set.
                                if (vKod.StartsWith("M", StringComparison.OrdinalIgnoreCase) && int.TryParse(vKod.Substring(1), out int n) && n >= seqM)
                                    seqM = n + 1;
                                else if (vKod.StartsWith("T", StringComparison.OrdinalIgnoreCase) && int.TryParse(vKod.Substring(1), out int t) && t >= seqT)
                                    seqT = t + 1;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Without the database codes no safe sequence is known, so no codes are produced.
                OzetGuncelle();
                return;
            }

            // 2. Grid üzerindeki mevcut kodları topla
            foreach (DataRow r0 in _dtCariler.Rows)
            {
                // Codes already in the grid are reserved too, so a generated code cannot clash
                // with one the user typed.
                string kod = r0["CariKodu"]?.ToString()?.Trim() ?? "";
                if (!string.IsNullOrEmpty(kod))
                    kullanilanKodlar.Add(kod);
            }

            // 3. Boş olan kodları benzersiz şekilde doldur
            foreach (DataRow r in _dtCariler.Rows)
            {
                string ad = r["AdSoyad"]?.ToString()?.Trim() ?? "";
                // Rows without a name get no code, matching the rule that only named rows are
                // imported.
                if (string.IsNullOrEmpty(ad)) continue;

                string mevcutKod = r["CariKodu"]?.ToString()?.Trim() ?? "";
                if (string.IsNullOrEmpty(mevcutKod))
                {
                    // Only the exact text "Tedarikçi" (ignoring case) selects the T series; every
                    // other type value gets an M code.
                    bool tedarikci = string.Equals(r["CariTipi"]?.ToString(), "Tedarikçi", StringComparison.OrdinalIgnoreCase);
                    string yeniKod;
                    do
                    {
                        // D6 pads to six digits, so 42 becomes "M000042"; the loop keeps counting
                        // past any code already in use, so duplicates are skipped rather than
                        // reused.
                        yeniKod = tedarikci ? $"T{seqT++:D6}" : $"M{seqM++:D6}";
                    } while (kullanilanKodlar.Contains(yeniKod));

                    r["CariKodu"] = yeniKod;
                    kullanilanKodlar.Add(yeniKod);
                }
            }
            OzetGuncelle();
        }

        /// <summary>
        /// Normalises names, fills missing codes and writes a status on every row, returning the
        /// number of new, existing and invalid rows; the save relies on this to mark rows to skip.
        /// </summary>
        private (int yeni, int guncellenecek, int hatali) ListeyiKontrolEt(bool showMsg)
        {
            _gv.CloseEditor();
            _gv.UpdateCurrentRow();

            EksikCariKodlariniUret();

            // Mevcut cari adlarını ve kodlarını veritabanından getir
            Dictionary<string, int> mevcutAdlar = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, int> mevcutKodlar = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Only active cards count as existing here, unlike code generation, which
                    // reads every card.
                    using (SqlCommand cmd = new SqlCommand("SELECT CariID, CariKodu, AdSoyad FROM Cariler WHERE AktifMi = 1", conn))
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int cID = Convert.ToInt32(reader["CariID"]);
                            string vKod = reader["CariKodu"]?.ToString()?.Trim() ?? "";
                            string vAd = reader["AdSoyad"]?.ToString()?.Trim() ?? "";
                            // Indexer assignment keeps the last ID when the database holds the
                            // same name or code twice, instead of throwing as Add would.
                            if (!string.IsNullOrEmpty(vKod)) mevcutKodlar[vKod] = cID;
                            if (!string.IsNullOrEmpty(vAd)) mevcutAdlar[vAd] = cID;
                        }
                    }
                }
            }
            catch { }

            // If the database read above failed, both dictionaries stay empty, so every named row
            // is counted as new.
            int yeni = 0, guncellenecek = 0, hatali = 0;
            HashSet<string> gridOnTanimlar = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (DataRow r in _dtCariler.Rows)
            {
                // Names are compared after trimming and Turkish upper-casing, the same form the
                // fill and the save use.
                string ad = (r["AdSoyad"]?.ToString() ?? "").Trim().ToUpper(TrCulture);
                string kod = (r["CariKodu"]?.ToString() ?? "").Trim().ToUpperInvariant();

                if (string.IsNullOrWhiteSpace(ad))
                {
                    r["Durum"] = "Hata: Ad Soyad Boş";
                    hatali++;
                    continue;
                }

                // The normalised name is written back, so the grid and the save use the same
                // spelling.
                r["AdSoyad"] = ad;

                // The first row with a name passes and each later row with the same name becomes
                // an error; for example three "ACME" rows give one valid row and two errors.
                if (!gridOnTanimlar.Add(ad))
                {
                    r["Durum"] = "Hata: Liste İçi Mükerrer İsim";
                    hatali++;
                    continue;
                }

                bool varOlanAdVar = mevcutAdlar.ContainsKey(ad);
                bool varOlanKodVar = !string.IsNullOrEmpty(kod) && mevcutKodlar.ContainsKey(kod);

                // A row counts as existing when either its name or its code is found; the label
                // wording follows the skip mode selected at this moment.
                if (varOlanAdVar || varOlanKodVar)
                {
                    r["Durum"] = _cmbMevcutModu.SelectedIndex == 2 ? "Mevcut (Atlanacak)" : "Mevcut (Güncellenecek)";
                    guncellenecek++;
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
                XtraMessageBox.Show($"Kontrol Sonucu:\n\n✅ Yeni Açılacak Cari: {yeni}\n🔄 Mevcut Eşleşen Cari: {guncellenecek}\n❌ Hatalı / Eksik Satır: {hatali}", "Doğrulama Özeti", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return (yeni, guncellenecek, hatali);
        }

        /// <summary>
        /// Shows how many rows have a name and the sum of their opening balances; the sum adds
        /// plain amounts and does not take the debtor or creditor direction into account.
        /// </summary>
        private void OzetGuncelle()
        {
            int adet = _dtCariler.AsEnumerable().Count(r => !string.IsNullOrWhiteSpace(r["AdSoyad"]?.ToString()));
            if (adet == 0)
            {
                _lblOzet.Text = "Tablo boş — 'Dosya Seç ve Yükle' veya 'Panodan Yapıştır' ile verilerinizi içeri aktarın.";
                return;
            }
            // Empty (DBNull) balances count as zero, so a row cleared in the grid does not break
            // the sum.
            decimal topBakiye = _dtCariler.AsEnumerable().Where(r => !string.IsNullOrWhiteSpace(r["AdSoyad"]?.ToString())).Sum(r => r["AcilisBakiyesi"] != DBNull.Value ? Convert.ToDecimal(r["AcilisBakiyesi"]) : 0m);
            _lblOzet.Text = $"Geçerli Cari Satırı: {adet}  |  Toplam Devir Bakiyesi: {topBakiye:N2} TL";
        }

        /// <summary>
        /// Writes all non-error rows to Cariler and records their opening balances in
        /// CariHareketler inside one transaction; on success the grid is emptied so the same list
        /// cannot be imported twice.
        /// </summary>
        private void VeritabaninaKaydet()
        {
            // The save goes on when the user has "ofis.cariEkle", or otherwise only when
            // YetkiSistemi.UyariGosterIfYok for "ofis.sistemAyarlari" returns true.
            if (!KullaniciSession.YetkiVarMi("ofis.cariEkle") && !YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari", "Toplu Cari Açma"))
            {
                return;
            }

            // Removes nameless rows from the table itself, walking backwards so that RemoveAt does
            // not shift rows that have not been visited yet.
            for (int i = _dtCariler.Rows.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrWhiteSpace(_dtCariler.Rows[i]["AdSoyad"]?.ToString()))
                {
                    _dtCariler.Rows.RemoveAt(i);
                }
            }

            if (_dtCariler.Rows.Count == 0)
            {
                XtraMessageBox.Show("Kaydedilecek cari satırı bulunamadı. Lütfen önce dosya yükleyin veya satır ekleyin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Re-runs the check so statuses match the current grid and mode, even if the user
            // edited rows after the last check.
            var kontrolSonuc = ListeyiKontrolEt(false);
            int gridHazirYeni = kontrolSonuc.yeni;
            int gridHazirMevcut = kontrolSonuc.guncellenecek;

            bool atla = _cmbMevcutModu.SelectedIndex == 2;
            bool guncelle = !atla;
            // Only mode 0 lets an existing card's opening balance be changed; mode 1 updates info
            // only and mode 2 skips existing cards entirely.
            bool devirGuncelle = _cmbMevcutModu.SelectedIndex == 0; // Bilgi güncellerken devir bakiyesini de tekil güncelle (ekleme yapma)

            // Stops when there is nothing new and nothing existing that would be updated; for
            // example all rows existing with mode 2 ends here.
            if (gridHazirYeni == 0 && (gridHazirMevcut == 0 || atla))
            {
                XtraMessageBox.Show("İçe aktarılacak uygun satır bulunamadı. Lütfen kontrol durumunu inceleyiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int eklenen = 0;
            int guncellenen = 0;
            int atlanan = 0;
            int devirSatirlariIslenen = 0;

            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    using (SqlTransaction tx = conn.BeginTransaction())
                    {
                        foreach (DataRow r in _dtCariler.Rows)
                        {
                            string ad = (r["AdSoyad"]?.ToString() ?? "").Trim().ToUpper(TrCulture);
                            string kod = (r["CariKodu"]?.ToString() ?? "").Trim().ToUpperInvariant();

                            if (string.IsNullOrWhiteSpace(ad)) continue;
                            // Rows flagged as errors by the check (empty or duplicate name) are
                            // never written.
                            if ((r["Durum"]?.ToString() ?? "").StartsWith("Hata", StringComparison.OrdinalIgnoreCase)) continue;

                            string tip = string.Equals(r["CariTipi"]?.ToString(), "Tedarikçi", StringComparison.OrdinalIgnoreCase) ? "Tedarikçi" : "Müşteri";
                            string tel = (r["Telefon"]?.ToString() ?? "").Trim();
                            string gsm = (r["Gsm"]?.ToString() ?? "").Trim();
                            string yetkili = (r["Yetkili"]?.ToString() ?? "").Trim();
                            string vd = (r["VergiDairesi"]?.ToString() ?? "").Trim();
                            string vn = (r["VergiNo"]?.ToString() ?? "").Trim();
                            string il = (r["Il"]?.ToString() ?? "").Trim();
                            string ilce = (r["Ilce"]?.ToString() ?? "").Trim();
                            string adres = (r["Adres"]?.ToString() ?? "").Trim();
                            // Empty amounts fall back to the same defaults used when rows are
                            // created.
                            decimal limit = r["BorcLimiti"] != DBNull.Value ? Convert.ToDecimal(r["BorcLimiti"]) : 10000m;
                            decimal devir = r["AcilisBakiyesi"] != DBNull.Value ? Convert.ToDecimal(r["AcilisBakiyesi"]) : 0m;
                            string devirYonu = r["BakiyeYonu"]?.ToString() ?? "Borçlu";
                            string eposta = (r["Eposta"]?.ToString() ?? "").Trim();
                            string not1 = (r["Not1"]?.ToString() ?? "").Trim();

                            // Mevcut cari ID'sini bul
                            int cariId = 0;
                            // Looks up the card again inside the transaction, matching an active
                            // record by name or by a non-empty code, so cards inserted earlier in
                            // this loop are found as well.
                            using (SqlCommand cmdCheck = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE (AdSoyad = @ad OR (CariKodu = @kod AND @kod <> '')) AND AktifMi = 1", conn, tx))
                            {
                                cmdCheck.Parameters.AddWithValue("@ad", ad);
                                cmdCheck.Parameters.AddWithValue("@kod", kod);
                                object chkRes = cmdCheck.ExecuteScalar();
                                if (chkRes != null && chkRes != DBNull.Value) cariId = Convert.ToInt32(chkRes);
                            }
                            // Keeps the lookup result, because cariId is overwritten with the new
                            // ID after an insert and the balance step needs to know whether the
                            // card already existed.
                            int mevcutCariId = cariId;

                            if (cariId > 0)
                            {
                                // Skip mode: the existing card and its balance are left unchanged.
                                if (!guncelle)
                                {
                                    r["Durum"] = "⏭️ Atlandı (Mevcut)";
                                    atlanan++;
                                    continue;
                                }

                                // Each CASE keeps the stored value when the grid cell is empty, so
                                // a sparse import never blanks out existing data; the limit is
                                // only replaced when greater than zero, and type, name and code
                                // are not changed.
                                using (SqlCommand cmdUpdate = new SqlCommand(@"
                            UPDATE Cariler SET
                                Telefon = CASE WHEN @tel <> '' THEN @tel ELSE Telefon END,
                                Gsm = CASE WHEN @gsm <> '' THEN @gsm ELSE Gsm END,
                                Yetkili = CASE WHEN @yetkili <> '' THEN @yetkili ELSE Yetkili END,
                                VergiDairesi = CASE WHEN @vd <> '' THEN @vd ELSE VergiDairesi END,
                                VergiNo = CASE WHEN @vn <> '' THEN @vn ELSE VergiNo END,
                                Il = CASE WHEN @il <> '' THEN @il ELSE Il END,
                                Ilce = CASE WHEN @ilce <> '' THEN @ilce ELSE Ilce END,
                                Adres = CASE WHEN @adres <> '' THEN @adres ELSE Adres END,
                                BorcLimiti = CASE WHEN @limit > 0 THEN @limit ELSE BorcLimiti END,
                                Eposta = CASE WHEN @eposta <> '' THEN @eposta ELSE Eposta END,
                                Not1 = CASE WHEN @n1 <> '' THEN @n1 ELSE Not1 END
                            WHERE CariID = @id", conn, tx))
                                {
                                    cmdUpdate.Parameters.AddWithValue("@tel", tel);
                                    cmdUpdate.Parameters.AddWithValue("@gsm", gsm);
                                    cmdUpdate.Parameters.AddWithValue("@yetkili", yetkili);
                                    cmdUpdate.Parameters.AddWithValue("@vd", vd);
                                    cmdUpdate.Parameters.AddWithValue("@vn", vn);
                                    cmdUpdate.Parameters.AddWithValue("@il", il);
                                    cmdUpdate.Parameters.AddWithValue("@ilce", ilce);
                                    cmdUpdate.Parameters.AddWithValue("@adres", adres);
                                    cmdUpdate.Parameters.AddWithValue("@limit", limit);
                                    cmdUpdate.Parameters.AddWithValue("@eposta", eposta);
                                    cmdUpdate.Parameters.AddWithValue("@n1", not1);
                                    cmdUpdate.Parameters.AddWithValue("@id", cariId);
                                    cmdUpdate.ExecuteNonQuery();
                                }
                                r["Durum"] = "✅ Güncellendi";
                                guncellenen++;
                            }
                            else
                            {
                                // New cards are active, the columns the grid does not carry (Fax,
                                // WebSite, Not2 to Not5) get empty strings, and OUTPUT returns the
                                // new CariID for the balance step.
                                using (SqlCommand cmdInsert = new SqlCommand(@"
                            INSERT INTO Cariler (CariKodu, AdSoyad, Telefon, CariTipi, BorcLimiti, AktifMi,
                                                 VergiDairesi, VergiNo, Yetkili, Gsm, Fax, Il, Ilce, Adres, Eposta, WebSite,
                                                 Not1, Not2, Not3, Not4, Not5)
                            OUTPUT INSERTED.CariID
                            VALUES (@kod, @ad, @tel, @tip, @limit, 1,
                                    @vd, @vn, @yetkili, @gsm, '', @il, @ilce, @adres, @eposta, '',
                                    @n1, '', '', '', '')", conn, tx))
                                {
                                    cmdInsert.Parameters.AddWithValue("@kod", kod);
                                    cmdInsert.Parameters.AddWithValue("@ad", ad);
                                    cmdInsert.Parameters.AddWithValue("@tel", tel);
                                    cmdInsert.Parameters.AddWithValue("@tip", tip);
                                    cmdInsert.Parameters.AddWithValue("@limit", limit);
                                    cmdInsert.Parameters.AddWithValue("@vd", vd);
                                    cmdInsert.Parameters.AddWithValue("@vn", vn);
                                    cmdInsert.Parameters.AddWithValue("@yetkili", yetkili);
                                    cmdInsert.Parameters.AddWithValue("@gsm", gsm);
                                    cmdInsert.Parameters.AddWithValue("@il", il);
                                    cmdInsert.Parameters.AddWithValue("@ilce", ilce);
                                    cmdInsert.Parameters.AddWithValue("@adres", adres);
                                    cmdInsert.Parameters.AddWithValue("@eposta", eposta);
                                    cmdInsert.Parameters.AddWithValue("@n1", not1);

                                    cariId = Convert.ToInt32(cmdInsert.ExecuteScalar());
                                    r["Durum"] = "✅ Yeni Eklendi";
                                    eklenen++;
                                }
                            }

                            // Açılış Bakiyesi İşle (Devir / Açılış Bakiyesi)
                            if (devir > 0 && cariId > 0 && (mevcutCariId == 0 || devirGuncelle))
                            {
                                // Any direction text containing "Alacak" gives a credit movement;
                                // everything else is recorded as a debit.
                                string islemTipi = devirYonu.IndexOf("Alacak", StringComparison.OrdinalIgnoreCase) >= 0 ? "Alacak" : "Borç";

                                // Önceki/fazla mükerrer açılış bakiyesi hareketlerini bu cari için tek satıra indir
                                using (SqlCommand cmdCleanup = new SqlCommand(@"
                            DELETE FROM CariHareketler
                            WHERE CariID = @cid AND Aciklama LIKE N'DEVİR / AÇILIŞ BAKİYESİ%'
                              AND HareketID NOT IN (
                                  SELECT MIN(HareketID)
                                  FROM CariHareketler
                                  WHERE CariID = @cid AND Aciklama LIKE N'DEVİR / AÇILIŞ BAKİYESİ%'
                              )", conn, tx))
                                {
                                    cmdCleanup.Parameters.AddWithValue("@cid", cariId);
                                    cmdCleanup.ExecuteNonQuery();
                                }

                                int existingHareketId = 0;
                                decimal existingTutar = 0m;
                                string existingIslemTipi = "";
                                using (SqlCommand cmdDevirCheck = new SqlCommand(@"
                            SELECT TOP 1 HareketID, IslemTipi, Tutar
                            FROM CariHareketler
                            WHERE CariID = @cid AND Aciklama LIKE N'DEVİR / AÇILIŞ BAKİYESİ%'
                            ORDER BY HareketID ASC", conn, tx))
                                {
                                    cmdDevirCheck.Parameters.AddWithValue("@cid", cariId);
                                    using (var readerDevir = cmdDevirCheck.ExecuteReader())
                                    {
                                        if (readerDevir.Read())
                                        {
                                            existingHareketId = Convert.ToInt32(readerDevir["HareketID"]);
                                            existingIslemTipi = readerDevir["IslemTipi"]?.ToString() ?? "";
                                            existingTutar = readerDevir["Tutar"] != DBNull.Value ? Convert.ToDecimal(readerDevir["Tutar"]) : 0m;
                                        }
                                    }
                                }

                                // An existing movement is rewritten only when its amount or type
                                // differ, so re-importing the same balance changes nothing and is
                                // not counted.
                                if (existingHareketId > 0)
                                {
                                    if (existingTutar != devir || !string.Equals(existingIslemTipi, islemTipi, StringComparison.OrdinalIgnoreCase))
                                    {
                                        using (SqlCommand cmdDevirUpdate = new SqlCommand(@"
                                    UPDATE CariHareketler
                                    SET IslemTipi = @tip, BirimFiyat = @tut, Tutar = @tut
                                    WHERE HareketID = @hid", conn, tx))
                                        {
                                            cmdDevirUpdate.Parameters.AddWithValue("@tip", islemTipi);
                                            cmdDevirUpdate.Parameters.AddWithValue("@tut", devir);
                                            cmdDevirUpdate.Parameters.AddWithValue("@hid", existingHareketId);
                                            cmdDevirUpdate.ExecuteNonQuery();
                                            devirSatirlariIslenen++;
                                        }
                                    }
                                }
                                else
                                {
                                    // The movement is dated now and tagged with the current user;
                                    // quantity 1 with unit price equal to the amount keeps Tutar
                                    // consistent with BirimFiyat.
                                    using (SqlCommand cmdDevir = new SqlCommand(@"
                                INSERT INTO CariHareketler (CariID, Tarih, IslemTipi, Aciklama, Miktar, BirimFiyat, KdvOrani, Tutar, KullaniciID)
                                VALUES (@cid, @tar, @tip, N'DEVİR / AÇILIŞ BAKİYESİ (TOPLU AKTARIM)', 1, @tut, 0, @tut, @uid)", conn, tx))
                                    {
                                        cmdDevir.Parameters.AddWithValue("@cid", cariId);
                                        cmdDevir.Parameters.AddWithValue("@tar", DateTime.Now);
                                        cmdDevir.Parameters.AddWithValue("@tip", islemTipi);
                                        cmdDevir.Parameters.AddWithValue("@tut", devir);
                                        cmdDevir.Parameters.AddWithValue("@uid", KullaniciSession.ID);
                                        cmdDevir.ExecuteNonQuery();
                                        devirSatirlariIslenen++;
                                    }
                                }
                            }
                        }

                        // Nothing is stored until this commit; if any command throws, the
                        // transaction is disposed uncommitted and the catch below shows the error
                        // while the grid keeps its rows.
                        tx.Commit();
                        Logger.Kaydet("Toplu Cari Aktarımı", "Sistem İşlemleri", $"{eklenen} yeni cari eklendi, {guncellenen} cari güncellendi, {devirSatirlariIslenen} devir bakiyesi işlendi.");

                        // After commit the table, the source and the mapping button are reset so
                        // the same list cannot be imported a second time.
                        _dtCariler.Clear();
                        _sonOkunanDosya = null;
                        _btnSutunEslestir.Enabled = false;
                        _lblEslestirmeBilgi.Text = $"✅ Son İçe Aktarım Başarılı ({eklenen} yeni cari, {guncellenen} güncellenen, {devirSatirlariIslenen} devir bakiyesi) — Tablo temizlendi.";
                        _lblEslestirmeBilgi.Appearance.ForeColor = Color.SeaGreen;
                        OzetGuncelle();

                        XtraMessageBox.Show(
                            $"Toplu Cari İçe Aktarım Başarıyla Tamamlandı!\n\n" +
                            $"✅ Yeni Açılan Cari Kart: {eklenen}\n" +
                            $"🔄 Güncellenen Mevcut Cari: {guncellenen}\n" +
                            $"💰 Devir Bakiyesi İşlenen/Güncellenen: {devirSatirlariIslenen}\n" +
                            $"⏭️ Atlanan Kayıt: {atlanan}\n\n" +
                            $"ℹ️ Aktarılan liste mükerrer kaydı önlemek için tablodan temizlendi.",
                            "İçe Aktarım Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Database errors during the save are only reported; the method does not retry or
                // partially keep any rows.
                XtraMessageBox.Show("Toplu cari kaydı sırasında hata oluştu:\n" + ex.Message, "Veritabanı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Builds and posts a warehouse stock count slip: the user picks a depot and fills a grid with
 * counted quantities, and each row shows the difference against the system balance. Rows come from
 * barcode scans, the stock picker, bulk fetches from the depot, another slip's lines, a saved slip
 * or a mobile count session. The table bound to the grid is the shared state, and SatirHesapla
 * keeps each row's derived columns current while HesaplaGenelOzet totals the table into the
 * summary boxes. Two flags, _yukleniyor and _hesaplaniyor, silence the depot and cell handlers
 * while code writes values itself. Load must run first: it builds the table, loads depots and the
 * stock guide, then opens a saved slip, applies pending mobile lines or prepares an empty slip.
 * Kaydet then writes the header, the lines and a GİRİŞ or ÇIKIŞ movement for every non-zero
 * difference in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    public class frmDepoSayimFisi : XtraForm
    {
        /// <summary>
        /// Id of the slip on screen in dbo.Fisler; 0 means not yet saved. Kaydet uses it to choose
        /// update or insert. Balance queries also get it as the slip to leave out, so a reopened
        /// slip is compared with stock as it was before its own movements.
        /// </summary>
        private int _fisId = 0;
        /// <summary>
        /// Depot to preselect, set by the constructor and by MobilSayimYukle. When it is 0,
        /// DepolariYukle falls back to the service's default depot.
        /// </summary>
        private int _baslangicDepoId = 0;
        /// <summary>
        /// Id of the mobile count session this slip is linked to; 0 means no link. A positive value
        /// changes the title and captions, makes the save mark the session as processed, and closes
        /// the form after saving. YeniFisHazirla with its default argument and FisiYukle reset it.
        /// </summary>
        private int _bagliMobilSayimId = 0;
        /// <summary>
        /// Slip id the mobile session was already turned into. UygulaMobilSayimVerisi adopts it as
        /// _fisId only if that slip still exists, so re-processing a session updates the same slip.
        /// </summary>
        private int _bagliMobilIslenenFisId = 0;
        /// <summary>
        /// Mobile slip number shown in the title, the default description and the save messages;
        /// when it is empty, "#" plus the session id is shown instead.
        /// </summary>
        private string _bagliMobilFisNo = "";
        /// <summary>
        /// Description sent with the mobile session. When it is not blank, it takes priority over
        /// the generated "Mobil Sayım" description.
        /// </summary>
        private string _bekleyenMobilAciklama = "";

        /// <summary>
        /// Data source of the grid. OlusturKalemTablosu creates and binds a new instance, while
        /// other code uses Clear so the bound instance stays the same. Column names here must match
        /// the grid columns' FieldName values.
        /// </summary>
        private DataTable dtKalemler = new DataTable();
        /// <summary>
        /// Active stock cards that are not variant master cards, ordered by name. Each
        /// StokRehberiniYukle call replaces the instance, so DataRow objects taken from an older
        /// load no longer belong to it. The grid's stock picker is bound to it.
        /// </summary>
        private DataTable dtStoklar = new DataTable();

        // Mobil sayımdan gelen kalemleri geçici tutar; form yüklendiğinde işlenir
        private List<MobilSayimKalemModel> _bekleyenMobilKalemler;

        /// <summary>
        /// Set only at the end of Load. MobilSayimYukle reads it to decide whether to apply the
        /// lines now or leave them for Load.
        /// </summary>
        private bool _formYuklendi = false;
        /// <summary>
        /// While true, LueDepo_EditValueChanged and GvKalemler_CellValueChanged return at once.
        /// Setup and slip loading set it so that assigning the depot or filling rows does not start
        /// a balance refresh.
        /// </summary>
        private bool _yukleniyor = false;
        /// <summary>
        /// Set while code writes row values itself. CellValueChanged returns at once while it is
        /// set, so these writes do not run the row logic a second time.
        /// </summary>
        private bool _hesaplaniyor = false;
        /// <summary>
        /// Set only by MakeReadOnly and never cleared. Every editing handler checks it, because
        /// keys, context-menu items and print-menu items can reach those handlers without a button.
        /// </summary>
        private bool _saltOkunur = false;

        private System.ComponentModel.IContainer components = null;
        private PanelControl pnlMaster;
        private LabelControl lblDepo;
        private LookUpEdit lueDepo;
        private LabelControl lblFisNo;
        private ButtonEdit txtFisNo;
        private LabelControl lblBarkod;
        private ButtonEdit txtBarkod;
        private LabelControl lblTarih;
        private DateEdit deTarih;
        private LabelControl lblAciklama;
        private TextEdit txtGenelAciklama;
        private CheckEdit chkSifirFarkGizle;
        private DevExpress.XtraGrid.GridControl gcKalemler;
        private GridView gvKalemler;
        private GridColumn colBarkod;
        private GridColumn colStokKodu;
        private GridColumn colStokAdi;
        private GridColumn colBirim;
        private GridColumn colMevcutStok;
        private GridColumn colSayilanMiktar;
        private GridColumn colFarkMiktar;
        private GridColumn colDurum;
        private GridColumn colBirimFiyat;
        private GridColumn colSayilanTutar;
        private GridColumn colFarkTutari;
        private GridColumn colSil;
        private RepositoryItemSearchLookUpEdit repoStok;
        private GridView repoStokView;
        private RepositoryItemSpinEdit repoSpinSayilan;
        private RepositoryItemSpinEdit repoSpinFiyat;
        private RepositoryItemButtonEdit repoBtnSil;
        private PanelControl pnlAlt;
        private GroupControl gcFarkOzeti;
        private LabelControl lblFazla;
        private TextEdit txtFazlaTutar;
        private LabelControl lblEksik;
        private TextEdit txtEksikTutar;
        private LabelControl lblKalemDurum;
        private TextEdit txtKalemDurumOzeti;
        private LabelControl lblNetFark;
        private TextEdit txtNetFarkTutari;
        private GroupControl gcEnvanterToplam;
        private LabelControl lblSistemTop;
        private TextEdit txtSistemToplamMiktar;
        private LabelControl lblSayilanTop;
        private TextEdit txtSayilanToplamMiktar;
        private LabelControl lblMiktarFarkTop;
        private TextEdit txtNetMiktarFarki;
        private LabelControl lblEnvanterDeger;
        private TextEdit txtEnvanterDegeri;
        private PanelControl pnlButonlar;
        private SimpleButton btnBarkodOkuyucu;
        private SimpleButton btnStokRehberi;
        private SimpleButton btnYazdir;
        private SimpleButton btnYeniFis;
        private SimpleButton btnDetayGetir;
        private SimpleButton btnFisiSil;
        private SimpleButton btnFisBitti;
        private SimpleButton btnKapat;

        /// <summary>
        /// Mobil Sayım ekranından sayım onaylanarak iletildiğinde çağrılır; eşleşen stoklar otomatik sayım satırlarına yüklenir.
        /// </summary>
        public void MobilSayimYukle(int sayimId, int depoId, string aciklama, List<MobilSayimKalemModel> kalemler, string mobilFisNo = "", int mevcutIslenenFisId = 0)
        {
            // Null inputs are turned into empty values here, so the code after this never has to
            // check the description, slip number or line list for null.
            _bagliMobilSayimId = sayimId;
            _bagliMobilIslenenFisId = mevcutIslenenFisId;
            _bagliMobilFisNo = mobilFisNo ?? "";
            _bekleyenMobilAciklama = aciklama ?? "";
            _bekleyenMobilKalemler = kalemler ?? new List<MobilSayimKalemModel>();
            // A depot of 0 or less keeps the depot that was given to the constructor.
            if (depoId > 0) _baslangicDepoId = depoId;

            // Applies the data at once only after Load. Before that, Load picks up the pending
            // lines itself.
            if (_formYuklendi)
            {
                // False keeps the link fields just stored. The call still sets _fisId to 0 and
                // clears the rows, and UygulaMobilSayimVerisi then refills them and may adopt an
                // already processed slip id.
                YeniFisHazirla(_baslangicDepoId, false);
                UygulaMobilSayimVerisi();
                // The title is rebuilt after the lines are applied, because adopting an existing
                // slip switches it from the mobile label to the "Düzenleme" label.
                BaslikGuncelle();
                HesaplaGenelOzet();
            }
        }

        /// <summary>
        /// Fills the grid from the pending mobile lines. Each line is resolved to a stock id in
        /// this order: id in the active list, then barcode, stock code and name in the list, then
        /// the service by barcode, then by code, and finally a card found or created by name. The
        /// previous loading flag is restored afterwards, because this can run inside the Load
        /// handler.
        /// </summary>
        private void UygulaMobilSayimVerisi()
        {
            // Without a linked session there is nothing to apply, so a call here with no mobile
            // link changes nothing.
            if (_bagliMobilSayimId <= 0) return;

            bool eski = _yukleniyor;
            // Holding the flag keeps the depot assignment below from triggering a full balance
            // refresh on a table that is about to be cleared.
            _yukleniyor = true;
            try
            {
                // Called from MobilSayimYukle it may run before Load, when the table and stock
                // list are still empty.
                if (dtKalemler == null || dtKalemler.Columns.Count == 0)
                    OlusturKalemTablosu();
                    
                // With an empty guide the list-based matching steps below are skipped, and only
                // the service lookups and card creation by name can resolve a line.
                if (dtStoklar == null || dtStoklar.Rows.Count == 0)
                    StokRehberiniYukle();

                // Mobil oturumun ait olduğu depoyu formda seç
                if (_baslangicDepoId > 0 && lueDepo != null) lueDepo.EditValue = _baslangicDepoId;

                // Eğer mobil oturum daha önce işlendiyse mevcut Fiş ID'sini forma yükle
                if (_bagliMobilIslenenFisId > 0)
                {
                    // Any failure while reading the linked slip is ignored. _fisId then stays 0,
                    // and the save inserts a new slip instead of updating one.
                    try
                    {
                        using (SqlConnection bCon = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            bCon.Open();
                            using (SqlCommand bCmd = new SqlCommand("SELECT FisNo FROM dbo.Fisler WHERE FisID = @fid", bCon))
                            {
                                bCmd.Parameters.AddWithValue("@fid", _bagliMobilIslenenFisId);
                                object r = bCmd.ExecuteScalar();
                                // The linked slip id is adopted only if that slip still exists.
                                // Otherwise the save inserts a new slip.
                                if (r != null && r != DBNull.Value)
                                {
                                    _fisId = _bagliMobilIslenenFisId;
                                    if (txtFisNo != null) txtFisNo.Text = r.ToString();
                                }
                            }
                        }
                    }
                    catch { }
                }

                // Açıklama ekle
                if (txtGenelAciklama != null)
                {
                    // Order of choice: mobile description, then the mobile slip number, then the
                    // session id. Example: session 15 with no description and no number gives
                    // "Mobil Sayım #15".
                    if (!string.IsNullOrWhiteSpace(_bekleyenMobilAciklama))
                        txtGenelAciklama.Text = _bekleyenMobilAciklama.Trim();
                    else if (!string.IsNullOrWhiteSpace(_bagliMobilFisNo))
                        txtGenelAciklama.Text = $"Mobil Sayım ({_bagliMobilFisNo})";
                    else
                        txtGenelAciklama.Text = $"Mobil Sayım #{_bagliMobilSayimId}";
                }

                // Only the caption changes; the button still calls Kaydet. YeniFisHazirla with the
                // link reset, and FisiYukle, put the normal caption back.
                if (btnFisBitti != null) btnFisBitti.Text = "Sayımı Onayla / İşle [F2]";

                // Sayım listesini temiz başla
                dtKalemler.Rows.Clear();

                // Lines are handled in the order received. A later line for a stock already in the
                // grid is added to that row, because StokSatiriEkleVeyaGuncelle is called with
                // uzerineEkle true.
                if (_bekleyenMobilKalemler != null && _bekleyenMobilKalemler.Count > 0)
                {
                    foreach (var k in _bekleyenMobilKalemler)
                    {
                        // Stok kartını önce stok listesinde TAM UYUMLU olarak bul (StokID > Barkod > StokKodu > UrunAdi)
                        int stokId = k.StokID;

                        // 1) Gelen StokID aktif stok listesinde yoksa sıfırla
                        if (stokId > 0 && dtStoklar != null && dtStoklar.Rows.Count > 0)
                        {
                            // An id from the mobile side that is inactive or not in the list is
                            // discarded and the line is matched again by text.
                            bool varMi = dtStoklar.AsEnumerable().Any(r => Convert.ToInt32(r["StokID"]) == stokId);
                            if (!varMi) stokId = 0;
                        }

                        // 2) Barkod ile stok listesinde ara
                        if (stokId <= 0 && dtStoklar != null && dtStoklar.Rows.Count > 0)
                        {
                            // Each step runs only if the one before found nothing. Both sides are
                            // trimmed and case is ignored, and FirstOrDefault returns the first
                            // card in the guide's name order when two cards match.
                            DataRow match = null;
                            if (!string.IsNullOrWhiteSpace(k.Barkod))
                            {
                                string bTrim = k.Barkod.Trim();
                                match = dtStoklar.AsEnumerable().FirstOrDefault(r => string.Equals(r["Barkod"]?.ToString()?.Trim(), bTrim, StringComparison.OrdinalIgnoreCase));
                            }
                            // 3) Barkod eşleşmezse Stok Kodu ile ara
                            if (match == null && !string.IsNullOrWhiteSpace(k.StokKodu))
                            {
                                string kTrim = k.StokKodu.Trim();
                                match = dtStoklar.AsEnumerable().FirstOrDefault(r => string.Equals(r["StokKodu"]?.ToString()?.Trim(), kTrim, StringComparison.OrdinalIgnoreCase));
                            }
                            // 4) Kod ile de bulunamazsa Ürün Adı ile ara
                            if (match == null && !string.IsNullOrWhiteSpace(k.UrunAdi))
                            {
                                string uTrim = k.UrunAdi.Trim();
                                match = dtStoklar.AsEnumerable().FirstOrDefault(r => string.Equals(r["StokAdi"]?.ToString()?.Trim(), uTrim, StringComparison.OrdinalIgnoreCase));
                            }

                            if (match != null)
                            {
                                stokId = Convert.ToInt32(match["StokID"]);
                            }
                        }

                        // 5) Listede bulunamadıysa stok servisinden çözümle, gerekirse stok kartı oluştur
                        if (stokId <= 0 && !string.IsNullOrWhiteSpace(k.Barkod))
                        {
                            // The service is asked only when the in-memory guide gave no match.
                            // Its result is used only when it reports a match and a positive id,
                            // and the multiplier it returns is not used here.
                            var bcRes = StokDepoServisi.BarkodVeyaKodCozumle(k.Barkod.Trim());
                            if (bcRes.Bulundu && bcRes.StokID > 0)
                            {
                                stokId = bcRes.StokID;
                            }
                        }
                        if (stokId <= 0 && !string.IsNullOrWhiteSpace(k.StokKodu))
                        {
                            var kcRes = StokDepoServisi.BarkodVeyaKodCozumle(k.StokKodu.Trim());
                            if (kcRes.Bulundu && kcRes.StokID > 0)
                            {
                                stokId = kcRes.StokID;
                            }
                        }
                        if (stokId <= 0 && !string.IsNullOrWhiteSpace(k.UrunAdi))
                        {
                            // The name, the mobile line's price, 0 and the barcode go to the
                            // service without a connection or transaction from this form, so this
                            // card is created at import time, not at save time.
                            stokId = StokDepoServisi.StokIdBulVeyaOlustur(k.UrunAdi.Trim(), k.BirimFiyat, 0m, k.Barkod ?? "", null, null);
                            // The stock guide is reloaded so the newly created card can be found
                            // when the row is added.
                            if (stokId > 0) StokRehberiniYukle();
                        }

                        // Passing the mobile line as a fallback lets a row be added from its own
                        // fields even when stokId is still 0. Duplicates are summed.
                        StokSatiriEkleVeyaGuncelle(stokId, k.SayilanMiktar, true, k.BirimFiyat, k);
                    }
                }
                // Redraws the grid once after all lines are in, since the loop changes the table
                // while _yukleniyor is set.
                gvKalemler.RefreshData();
            }
            finally
            {
                // Restoring the old value instead of clearing it matters when this runs inside
                // Load, whose own finally block clears the flag later.
                _yukleniyor = eski;
            }
        }

        /// <summary>
        /// Depot 0 lets DepolariYukle pick the default depot, and slip 0 makes Load prepare a new
        /// slip.
        /// </summary>
        public frmDepoSayimFisi() : this(0) { }

        /// <summary>
        /// Only stores the values. Nothing is read from the database until Load, and a positive
        /// fisId makes Load open that saved slip.
        /// </summary>
        public frmDepoSayimFisi(int depoId, int fisId = 0)
        {
            _baslangicDepoId = depoId;
            _fisId = fisId;
            InitializeComponent();
            // Handlers are attached after InitializeComponent because they refer to controls it
            // creates.
            BaglaOlaylarVeIkonlar();
        }

        /// <summary>
        /// Sets 16-pixel SVG icons, taking a second icon name when the first returns null, then
        /// attaches every form, editor, grid and button handler. Calling it a second time would
        /// attach each handler twice.
        /// </summary>
        private void BaglaOlaylarVeIkonlar()
        {
            btnBarkodOkuyucu.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/barcode") ?? MenuIconHelper.GetSvgImage("actions/add");
            btnBarkodOkuyucu.ImageOptions.SvgImageSize = new Size(16, 16);
            btnStokRehberi.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/search") ?? MenuIconHelper.GetSvgImage("business/package");
            btnStokRehberi.ImageOptions.SvgImageSize = new Size(16, 16);
            btnYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
            btnYazdir.ImageOptions.SvgImageSize = new Size(16, 16);
            btnYeniFis.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/new");
            btnYeniFis.ImageOptions.SvgImageSize = new Size(16, 16);
            btnDetayGetir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
            btnDetayGetir.ImageOptions.SvgImageSize = new Size(16, 16);
            btnFisiSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
            btnFisiSil.ImageOptions.SvgImageSize = new Size(16, 16);
            btnFisBitti.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            btnFisBitti.ImageOptions.SvgImageSize = new Size(16, 16);
            btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);

            // KeyPreview is turned on in InitializeComponent, so the form's KeyDown sees F2, F8,
            // F9 and Esc before the focused control does.
            Load += FrmDepoSayimFisi_Load;
            FormClosing += FrmDepoSayimFisi_FormClosing;
            KeyDown += FrmDepoSayimFisi_KeyDown;

            lueDepo.EditValueChanged += LueDepo_EditValueChanged;
            txtFisNo.ButtonClick += TxtFisNo_ButtonClick;
            txtBarkod.KeyDown += TxtBarkod_KeyDown;
            // The plus button in the barcode box does the same as pressing Enter there.
            txtBarkod.ButtonClick += (s, e) => BarkodKutuIsle();
            chkSifirFarkGizle.CheckedChanged += ChkSifirFarkGizle_CheckedChanged;

            gvKalemler.InitNewRow += GvKalemler_InitNewRow;
            gvKalemler.CellValueChanged += GvKalemler_CellValueChanged;
            gvKalemler.RowCellStyle += GvKalemler_RowCellStyle;
            gvKalemler.KeyDown += GvKalemler_KeyDown;

            // Posting on every spin change updates the totals while the user is typing, not only
            // when the cell loses focus.
            repoSpinSayilan.EditValueChanged += (s, e) => { gvKalemler.PostEditor(); gvKalemler.UpdateCurrentRow(); };
            repoSpinFiyat.EditValueChanged += (s, e) => { gvKalemler.PostEditor(); gvKalemler.UpdateCurrentRow(); };

            // The handler checks _saltOkunur itself, because the grid column stays clickable even
            // in read-only mode.
            repoBtnSil.ButtonClick += RepoBtnSil_ButtonClick;

            btnBarkodOkuyucu.Click += BtnBarkodOkuyucu_Click;
            btnStokRehberi.Click += BtnStokRehberi_Click;
            btnYazdir.Click += BtnYazdir_Click;
            btnYeniFis.Click += BtnYeniFis_Click;
            btnDetayGetir.Click += BtnDetayGetir_Click;
            btnFisiSil.Click += BtnFisiSil_Click;
            btnFisBitti.Click += BtnFisBitti_Click;
            // Close raises FormClosing, which saves the grid layout.
            btnKapat.Click += (s, e) => Close();
        }

        /// <summary>
        /// The loading flag is held so the depot assignment made during setup does not trigger a
        /// balance refresh on an empty table.
        /// </summary>
        private void FrmDepoSayimFisi_Load(object sender, EventArgs e)
        {
            _yukleniyor = true;
            try
            {
                // Order matters: the table must exist before rows are loaded, depots before a slip
                // sets its depot, and the stock guide before mobile lines are matched. The context
                // menu is built once here.
                OlusturKalemTablosu();
                DepolariYukle();
                StokRehberiniYukle();
                SetupContextMenu();

                // The layout key "gvSayimKalemler" with the form name is the same key used when
                // saving on close and by the context menu items.
                GridLayoutHelper.RestoreLayout(gvKalemler, this.Name, "gvSayimKalemler");

                // A slip id from the constructor wins over a pending mobile import; in that case
                // the pending lines are not applied.
                if (_fisId > 0)
                {
                    FisiYukle(_fisId);
                }
                else
                {
                    // A pending mobile import starts a new slip without clearing the mobile link
                    // fields, then applies the lines.
                    if (_bagliMobilSayimId > 0 && _bekleyenMobilKalemler != null)
                    {
                        YeniFisHazirla(_baslangicDepoId, false);
                        UygulaMobilSayimVerisi();
                    }
                    else
                    {
                        // The default argument also clears any mobile link fields.
                        YeniFisHazirla(_baslangicDepoId);
                    }
                }
            }
            finally
            {
                // YeniFisHazirla and FisiYukle clear the flag in their own finally blocks, so it
                // may already be false here. It is cleared again, and _formYuklendi is set even if
                // loading threw.
                _yukleniyor = false;
                _formYuklendi = true;
            }

            // The title and totals are computed after the flag is down, from whatever the branch
            // above loaded.
            BaslikGuncelle();
            HesaplaGenelOzet();
            // Focus is deferred until the form is shown, because a control cannot take focus
            // before then.
            BeginInvoke(new Action(() => txtBarkod.Focus()));
        }

        /// <summary>
        /// Errors while saving the layout are ignored so they never stop the form from closing.
        /// </summary>
        private void FrmDepoSayimFisi_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The filter is cleared before the layout is saved, so the "differences only"
                // filter is not restored next time.
                gvKalemler.ActiveFilter.Clear();
                GridLayoutHelper.SaveLayout(gvKalemler, this.Name, "gvSayimKalemler", kapanis: true);
            }
            catch { }
        }

        /// <summary>
        /// Creates a new table and binds it, dropping any rows of the old one. SatirHesapla,
        /// HesaplaGenelOzet, Kaydet and the grid columns all read these exact column names. Sil
        /// only holds "X" so the delete button column has a value.
        /// </summary>
        private void OlusturKalemTablosu()
        {
            dtKalemler = new DataTable("SayimKalemleri");
            dtKalemler.Columns.Add("StokID", typeof(int));
            dtKalemler.Columns.Add("Barkod", typeof(string));       // 1. Barkod (Kodu)
            dtKalemler.Columns.Add("StokKodu", typeof(string));     // 2. Stok Kodu
            dtKalemler.Columns.Add("StokAdi", typeof(string));      // 3. Ürün / Stok Adı
            dtKalemler.Columns.Add("Birim", typeof(string));        // 4. Birim (Adet, Kg vb.)
            dtKalemler.Columns.Add("MevcutStok", typeof(decimal));  // 5. Sistem Stok (Mevcut)
            dtKalemler.Columns.Add("SayilanMiktar", typeof(decimal)); // 6. Sayılan Miktar
            dtKalemler.Columns.Add("FarkMiktar", typeof(decimal));  // 7. Sayım Farkı (+/- Adet)
            dtKalemler.Columns.Add("Durum", typeof(string));        // 8. Sayım Durumu (Fazla/Eksik/Tam)
            dtKalemler.Columns.Add("BirimFiyat", typeof(decimal));   // 9. Birim Maliyet / Fiyat
            dtKalemler.Columns.Add("SayilanTutar", typeof(decimal)); // 10. Sayılan Değer
            dtKalemler.Columns.Add("FarkTutari", typeof(decimal));  // 11. Fark Tutarı (+/-)
            dtKalemler.Columns.Add("Sil", typeof(string));          // Silme kolonu
            // Assigning the new instance rebinds the grid; any other reference to the old table no
            // longer reaches the grid.
            gcKalemler.DataSource = dtKalemler;
        }

        /// <summary>
        /// Fills the depot lookup with code and name columns; DepoID is the stored value and
        /// DepoAdi the shown text, which BaslikGuncelle and Kaydet read through lueDepo.Text.
        /// </summary>
        private void DepolariYukle()
        {
            DataTable dt = StokDepoServisi.DepoListesiGetir(true);
            lueDepo.Properties.DataSource = dt;
            lueDepo.Properties.DisplayMember = "DepoAdi";
            lueDepo.Properties.ValueMember = "DepoID";
            lueDepo.Properties.Columns.Clear();
            lueDepo.Properties.Columns.Add(new LookUpColumnInfo("DepoKodu", "Kod", 70));
            lueDepo.Properties.Columns.Add(new LookUpColumnInfo("DepoAdi", "Depo Adı", 180));

            // Example: with depot 0 from the constructor, the service's default depot is chosen.
            // Setting EditValue raises EditValueChanged, which does nothing during Load because
            // _yukleniyor is set.
            int defId = _baslangicDepoId > 0 ? _baslangicDepoId : StokDepoServisi.VarsayilanDepoIdGetir();
            lueDepo.EditValue = defId;
        }

        /// <summary>
        /// Reads active cards that are not variant masters, ordered by name. NULL barcode, code and
        /// category become empty, a NULL unit becomes "Adet" and NULL prices become 0, so code
        /// reading these columns needs no DBNull checks. It then rebinds and reformats the picker's
        /// popup columns.
        /// </summary>
        private void StokRehberiniYukle()
        {
            using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                con.Open();
                string sorgu = @"
                SELECT 
                    s.StokID,
                    ISNULL(s.Barkod, '') AS Barkod,
                    ISNULL(s.StokKodu, '') AS StokKodu,
                    s.StokAdi,
                    ISNULL(s.Kategori, '') AS Kategori,
                    ISNULL(s.Birim, 'Adet') AS Birim,
                    ISNULL(s.AlisFiyati, 0) AS AlisFiyati,
                    ISNULL(s.SatisFiyati, 0) AS SatisFiyati
                FROM dbo.Stoklar s
                WHERE s.AktifMi = 1 AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                ORDER BY s.StokAdi ASC";

                using (SqlDataAdapter da = new SqlDataAdapter(sorgu, con))
                {
                    // A new table each time: rows taken from an earlier guide are not found by
                    // IndexOf in this one.
                    dtStoklar = new DataTable();
                    da.Fill(dtStoklar);

                    repoStok.DataSource = dtStoklar;
                    // PopulateColumns rebuilds every popup column from the table on each reload,
                    // so the captions and widths below must be set again each time.
                    repoStokView.PopulateColumns(dtStoklar);
                    // StokID is hidden. The picker stores StokAdi as its value, as set in
                    // InitializeComponent, so the name is what reaches the grid row.
                    if (repoStokView.Columns["StokID"] != null) repoStokView.Columns["StokID"].Visible = false;
                    
                    if (repoStokView.Columns["Barkod"] != null) { repoStokView.Columns["Barkod"].Caption = "Barkod"; repoStokView.Columns["Barkod"].Width = 100; }
                    if (repoStokView.Columns["StokKodu"] != null) { repoStokView.Columns["StokKodu"].Caption = "Stok Kodu"; repoStokView.Columns["StokKodu"].Width = 90; }
                    if (repoStokView.Columns["StokAdi"] != null) { repoStokView.Columns["StokAdi"].Caption = "Ürün / Stok Adı"; repoStokView.Columns["StokAdi"].Width = 220; }
                    if (repoStokView.Columns["Kategori"] != null) { repoStokView.Columns["Kategori"].Caption = "Kategori"; repoStokView.Columns["Kategori"].Width = 95; }
                    if (repoStokView.Columns["Birim"] != null) { repoStokView.Columns["Birim"].Caption = "Birim"; repoStokView.Columns["Birim"].Width = 60; }
                    
                    // The purchase price column is shown as cost, which matches how new rows take
                    // their price: purchase price first, sale price only when purchase is 0.
                    if (repoStokView.Columns["AlisFiyati"] != null)
                    {
                        repoStokView.Columns["AlisFiyati"].Caption = "Maliyet";
                        repoStokView.Columns["AlisFiyati"].DisplayFormat.FormatType = FormatType.Numeric;
                        repoStokView.Columns["AlisFiyati"].DisplayFormat.FormatString = "N2";
                        repoStokView.Columns["AlisFiyati"].Width = 80;
                    }
                    if (repoStokView.Columns["SatisFiyati"] != null)
                    {
                        repoStokView.Columns["SatisFiyati"].Caption = "Satış Fiyatı";
                        repoStokView.Columns["SatisFiyati"].DisplayFormat.FormatType = FormatType.Numeric;
                        repoStokView.Columns["SatisFiyati"].DisplayFormat.FormatString = "N2";
                        repoStokView.Columns["SatisFiyati"].Width = 80;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when nothing is selected or the value is not an integer. Every caller treats 0
        /// as "no depot".
        /// </summary>
        private int SeciliDepoIdAl()
        {
            if (lueDepo.EditValue != null && lueDepo.EditValue != DBNull.Value && int.TryParse(lueDepo.EditValue.ToString(), out int depoId))
                return depoId;
            return 0;
        }

        /// <summary>
        /// The suffix shows the slip number when editing a saved slip, otherwise the mobile label
        /// when linked, otherwise nothing. Example: a new slip from session 15 with no mobile
        /// number ends with " [Mobil Sayım Onayı: #15]".
        /// </summary>
        private void BaslikGuncelle()
        {
            string depoAdi = string.IsNullOrWhiteSpace(lueDepo.Text) ? "Depo Seçilmedi" : lueDepo.Text;
            string duzenleme = _fisId > 0 ? $" [Düzenleme: {txtFisNo.Text}]" : (_bagliMobilSayimId > 0 ? $" [Mobil Sayım Onayı: {(string.IsNullOrWhiteSpace(_bagliMobilFisNo) ? "#" + _bagliMobilSayimId : _bagliMobilFisNo)}]" : "");
            this.Text = $"Fiş Girişi - Depo Sayım Fişi ({depoAdi}){duzenleme}";
        }

        /// <summary>
        /// Next number is today's prefix plus a 4-digit sequence. Example: last SYM-20240105-0007
        /// gives SYM-20240105-0008. It takes the newest matching FisNo by FisID, and any failure or
        /// unparsable suffix gives 0001.
        /// </summary>
        private string YeniSayimFisNoUret()
        {
            // The date part uses the local clock at the moment the number is made, not the slip
            // date chosen later.
            string prefix = $"SYM-{DateTime.Now:yyyyMMdd}-";
            int sira = 1;
            try
            {
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    // The prefix holds only letters, digits and hyphens, so LIKE matches it
                    // literally; the trailing '%' allows any suffix.
                    using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 FisNo FROM dbo.Fisler WHERE FisNo LIKE @p + '%' ORDER BY FisID DESC", con))
                    {
                        cmd.Parameters.AddWithValue("@p", prefix);
                        object r = cmd.ExecuteScalar();
                        if (r != null && r != DBNull.Value)
                        {
                            string son = r.ToString().Substring(prefix.Length);
                            if (int.TryParse(son, out int k)) sira = k + 1;
                        }
                    }
                }
            }
            catch { }
            return $"{prefix}{sira:D4}";
        }

        /// <summary>
        /// The depot is set while _yukleniyor is true, so LueDepo_EditValueChanged does not refresh
        /// balances here. Passing false keeps the mobile link for an import.
        /// </summary>
        public void YeniFisHazirla(int depoId = 0, bool sifirlaMobilBaglanti = true)
        {
            // The flag is set to false in the finally block rather than restored, so when Load
            // calls this it is already off when the call returns.
            _yukleniyor = true;
            try
            {
                // With _fisId back to 0, the next save inserts a new slip instead of updating the
                // previous one.
                _fisId = 0;

                if (sifirlaMobilBaglanti)
                {
                    _bagliMobilSayimId = 0;
                    _bagliMobilIslenenFisId = 0;
                    _bagliMobilFisNo = "";
                    _bekleyenMobilAciklama = "";
                    _bekleyenMobilKalemler = null;
                    if (btnFisBitti != null) btnFisBitti.Text = "Fiş Bitti [F2]";
                }

                // A positive argument wins, then the current selection, then the default depot.
                // Example: called with 0 while depot 3 is selected, depot 3 stays.
                if (depoId > 0) lueDepo.EditValue = depoId;
                else if (SeciliDepoIdAl() <= 0) lueDepo.EditValue = StokDepoServisi.VarsayilanDepoIdGetir();

                // A database query runs on every call. The number is fixed now, and Kaydet keeps
                // it unless the box is left blank.
                txtFisNo.Text = YeniSayimFisNoUret();
                deTarih.DateTime = DateTime.Now;
                txtGenelAciklama.Text = "";
                txtBarkod.Text = "";
                // Unchecking raises CheckedChanged, which also clears the filter; the explicit
                // clear covers the case where the box was already unchecked.
                chkSifirFarkGizle.Checked = false;
                gvKalemler.ActiveFilter.Clear();

                // Clear keeps the same bound table instance, so the grid needs no rebinding.
                dtKalemler.Clear();
            }
            finally { _yukleniyor = false; }

            // Runs after the flag is down, so the title and the empty totals reflect the reset
            // state.
            BaslikGuncelle();
            HesaplaGenelOzet();
            // Focus goes to the barcode box so scanning can start right away.
            txtBarkod.Focus();
        }

        /// <summary>
        /// Empty means a slip that was never saved and has no rows.
        /// </summary>
        public bool IsFisBosMu() => _fisId == 0 && (dtKalemler == null || dtKalemler.Rows.Count == 0);

        /// <summary>
        /// Ignores ids of 0 or less. A saved slip or one with rows asks for confirmation, and No
        /// leaves both the slip and the depot unchanged. Yes always opens a new slip and clears any
        /// mobile link, rather than only switching the depot.
        /// </summary>
        public void DepoDisaridanSec(int depoId)
        {
            if (depoId <= 0) return;
            if (!IsFisBosMu())
            {
                if (XtraMessageBox.Show("Açık olan sayım fişinde satırlar bulunuyor. Yeni depo için temiz bir sayım fişi açılsın mı?", "Açık Sayım Fişi", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
            }
            YeniFisHazirla(depoId, true);
        }

        /// <summary>
        /// Dışarıdan (Kapsamlı Stok Sayım) belirli bir FisID'ye göre yükleme yapar
        /// </summary>
        public void FisiDisaridanYukle(int fisId)
        {
            // Ids of 0 or less are ignored. Otherwise the screen is replaced with no confirmation,
            // even if it has unsaved rows.
            if (fisId <= 0) return;
            FisiYukle(fisId);
        }

        /// <summary>
        /// Dışarıdan belirli bir Sayım Fiş Numarası (FisNo) ile veritabanından doğrudan yükleme yapar.
        /// </summary>
        public void FisNoIleYukle(string fisNo)
        {
            // A blank number does nothing. The number is trimmed and must match exactly; when no
            // slip has it, nothing changes and no message is shown.
            if (string.IsNullOrWhiteSpace(fisNo)) return;

            using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 FisID FROM dbo.Fisler WHERE FisNo = @fno", con))
                {
                    cmd.Parameters.AddWithValue("@fno", fisNo.Trim());
                    object r = cmd.ExecuteScalar();
                    if (r != null && int.TryParse(r.ToString(), out int fisId) && fisId > 0)
                    {
                        FisiYukle(fisId);
                    }
                }
            }
        }

        /// <summary>
        /// Dışarıdan (Kapsamlı Sayım) açıldığında ekranı düzenleme/silme/yenileme yapılamayacak GÖRÜNTÜLEME (Read-Only) moduna sokar.
        /// </summary>
        public void MakeReadOnly()
        {
            // Editing is blocked both here and by _saltOkunur checks in the handlers, because keys
            // and menu commands reach those handlers without going through the disabled buttons.
            _saltOkunur = true;

            // Tüm giriş kontrollerini kilitle
            ((RepositoryItem)lueDepo.Properties).ReadOnly = true;
            ((RepositoryItem)txtFisNo.Properties).ReadOnly = true;
            ((RepositoryItem)deTarih.Properties).ReadOnly = true;
            ((RepositoryItem)txtGenelAciklama.Properties).ReadOnly = true;
            // Disabling the box also disables its plus button, and BarkodKutuIsle checks
            // _saltOkunur as well.
            txtBarkod.Enabled = false;

            // Izgara (Grid) kalem düzenlemelerini kapat
            gvKalemler.OptionsBehavior.Editable = false;
            // Removing the new-item row means a blank row can no longer be started.
            gvKalemler.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;

            // Araç butonlarını gizle/pasifleştir
            btnBarkodOkuyucu.Enabled = false;
            btnStokRehberi.Enabled = false;
            btnYeniFis.Enabled = false;
            btnDetayGetir.Enabled = false;
            btnFisiSil.Enabled = false;
            // The print and close buttons stay enabled. The "save and print" item in the print
            // menu checks _saltOkunur before calling Kaydet.
            btnFisBitti.Enabled = false;
        }

        /// <summary>
        /// Turns the sign of a difference into the status text: positive is surplus, negative is
        /// shortage, zero is equal. InitNewRow writes the zero text directly, so both places must
        /// stay in step.
        /// </summary>
        private static string DurumMetniHesapla(decimal fark)
        {
            if (fark > 0) return "Sayım Fazlası (+)";
            if (fark < 0) return "Sayım Eksiği (-)";
            return "Tam (Eşit)";
        }

        /// <summary>
        /// Recomputes a row's derived columns: difference = counted − system, and values are
        /// rounded to 2 places. Example: system 10, counted 12.5, price 3.333 gives difference
        /// +2.5, counted value 41.66 and difference value 8.33. A negative count is forced to 0.
        /// </summary>
        private void SatirHesapla(DataRow row)
        {
            // Reading a field of a deleted row throws, so deleted rows are left as they are.
            if (row == null || row.RowState == DataRowState.Deleted) return;

            decimal sistem = row["MevcutStok"] != DBNull.Value ? Convert.ToDecimal(row["MevcutStok"]) : 0;
            decimal sayilan = row["SayilanMiktar"] != DBNull.Value ? Convert.ToDecimal(row["SayilanMiktar"]) : 0;
            // The clamp is written back to the row, so a negative value set in code shows as 0 and
            // is saved as 0.
            if (sayilan < 0) { sayilan = 0; row["SayilanMiktar"] = 0m; }
            decimal fiyat = row["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(row["BirimFiyat"]) : 0;

            // The quantity difference is not rounded; only the two money amounts are rounded to 2
            // places.
            decimal fark = sayilan - sistem;
            decimal sayilanTutar = Math.Round(sayilan * fiyat, 2);
            decimal farkTutar = Math.Round(fark * fiyat, 2);

            row["FarkMiktar"] = fark;
            row["Durum"] = DurumMetniHesapla(fark);
            row["SayilanTutar"] = sayilanTutar;
            row["FarkTutari"] = farkTutar;
            row["Sil"] = "X";
        }

        /// <summary>
        /// Totals skip deleted rows and rows with no name, such as the new-item row. The net value
        /// is surplus value minus shortage value; shortages are summed as absolute values.
        /// </summary>
        private void HesaplaGenelOzet()
        {
            decimal toplamSistem = 0;
            decimal toplamSayilan = 0;
            decimal toplamFazlaMiktar = 0;
            decimal toplamEksikMiktar = 0;
            decimal toplamFazlaTutar = 0;
            decimal toplamEksikTutar = 0;
            decimal toplamDeger = 0;

            int aktifKalemSayisi = 0;
            int fazlaSayisi = 0;
            int eksikSayisi = 0;
            int tamSayisi = 0;

            foreach (DataRow row in dtKalemler.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;

                string ad = row["StokAdi"]?.ToString();
                if (string.IsNullOrWhiteSpace(ad)) continue;

                // Counts only rows with a name, so the "Kalem" figure can be lower than the
                // table's row count.
                aktifKalemSayisi++;

                decimal sistem = row["MevcutStok"] != DBNull.Value ? Convert.ToDecimal(row["MevcutStok"]) : 0;
                decimal sayilan = row["SayilanMiktar"] != DBNull.Value ? Convert.ToDecimal(row["SayilanMiktar"]) : 0;
                // A missing FarkMiktar falls back to counted − system.
                decimal fark = row["FarkMiktar"] != DBNull.Value ? Convert.ToDecimal(row["FarkMiktar"]) : (sayilan - sistem);
                decimal sayilanTutar = row["SayilanTutar"] != DBNull.Value ? Convert.ToDecimal(row["SayilanTutar"]) : 0;
                decimal farkTutar = row["FarkTutari"] != DBNull.Value ? Convert.ToDecimal(row["FarkTutari"]) : 0;

                toplamSistem += sistem;
                toplamSayilan += sayilan;
                // Inventory value is the sum of counted values, not system values.
                toplamDeger += sayilanTutar;

                if (fark > 0)
                {
                    fazlaSayisi++;
                    toplamFazlaMiktar += fark;
                    toplamFazlaTutar += farkTutar;
                }
                else if (fark < 0)
                {
                    eksikSayisi++;
                    // Shortage quantity and value are summed as positive numbers, so the shortage
                    // box can show them with a fixed minus sign.
                    toplamEksikMiktar += Math.Abs(fark);
                    toplamEksikTutar += Math.Abs(farkTutar);
                }
                else
                {
                    tamSayisi++;
                }
            }

            // Net quantity comes from the two totals rather than from the per-row difference
            // column.
            decimal netMiktarFarki = toplamSayilan - toplamSistem;
            // Example: rows with differences +2 and −3 at unit price 5 give surplus 10.00,
            // shortage 15.00 and a net of −5.00, shown in red.
            decimal netTutarFarki = toplamFazlaTutar - toplamEksikTutar;

            // Financial Summary UI Updates
            txtFazlaTutar.Text = $"+{toplamFazlaTutar:N2} TL ({fazlaSayisi} Kalem)";
            txtEksikTutar.Text = $"-{toplamEksikTutar:N2} TL ({eksikSayisi} Kalem)";
            // "Fark" is surplus rows plus shortage rows; rows with no difference are counted as
            // "Tam".
            txtKalemDurumOzeti.Text = $"{aktifKalemSayisi} Kalem ({tamSayisi} Tam, {fazlaSayisi+eksikSayisi} Fark)";

            // Inventory Totals UI Updates
            txtSistemToplamMiktar.Text = $"{toplamSistem:N2}";
            txtSayilanToplamMiktar.Text = $"{toplamSayilan:N2}";
            txtNetMiktarFarki.Text = netMiktarFarki > 0 ? $"+{netMiktarFarki:N2}" : $"{netMiktarFarki:N2}";
            txtEnvanterDegeri.Text = $"{toplamDeger:N2} TL";

            if (netTutarFarki > 0)
            {
                txtNetFarkTutari.Text = $"+{netTutarFarki:N2} TL";
                txtNetFarkTutari.Properties.Appearance.ForeColor = Color.FromArgb(22, 101, 52); // Emerald Green
            }
            else if (netTutarFarki < 0)
            {
                txtNetFarkTutari.Text = $"{netTutarFarki:N2} TL";
                txtNetFarkTutari.Properties.Appearance.ForeColor = Color.FromArgb(185, 28, 28); // Scarlet Red
            }
            else
            {
                // The zero case writes fixed text instead of formatting the value, so it does not
                // follow the N2 culture format used above.
                txtNetFarkTutari.Text = $"0,00 TL";
                txtNetFarkTutari.Properties.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            }
        }

        /// <summary>
        /// Does nothing while loading. Otherwise a depot change keeps every counted quantity and
        /// recalculates each row's system balance and difference for the new depot.
        /// </summary>
        private void LueDepo_EditValueChanged(object sender, EventArgs e)
        {
            if (_yukleniyor) return;
            BaslikGuncelle();
            TumSatirlarinMevcutStogunuYenile();
        }

        /// <summary>
        /// Re-reads balances for every line after a depot change or before a save. The
        /// _hesaplaniyor flag stops the row writes from re-entering CellValueChanged.
        /// </summary>
        private void TumSatirlarinMevcutStogunuYenile()
        {
            // With no depot or no rows there is nothing to refresh, and the totals are left as
            // they were.
            int depoId = SeciliDepoIdAl();
            if (depoId <= 0 || dtKalemler.Rows.Count == 0) return;

            _hesaplaniyor = true;
            try
            {
                // One query loads balances for the whole depot, so the number of rows does not
                // change the number of database calls.
                var bakiyeMap = DepodakiTumBakiyeHaritasiniGetir(depoId, _fisId);
                foreach (DataRow row in dtKalemler.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    int stokId = row["StokID"] != DBNull.Value ? Convert.ToInt32(row["StokID"]) : 0;
                    // Rows without a stock id keep their current system quantity.
                    if (stokId <= 0) continue;

                    // An item with no movement in this depot gets 0, not the balance from the
                    // previous depot.
                    if (!bakiyeMap.TryGetValue(stokId, out decimal yeniMevcut))
                        yeniMevcut = 0;

                    row["MevcutStok"] = yeniMevcut;
                    SatirHesapla(row);
                }
            }
            finally { _hesaplaniyor = false; }

            gvKalemler.RefreshData();
            // Totals are recomputed once after all rows are updated, not once per row.
            HesaplaGenelOzet();
        }

        /// <summary>
        /// Builds each item's net balance in a depot as GİRİŞ minus ÇIKIŞ; any other direction
        /// counts as 0. When haricFisId &gt; 0, that slip's movements are left out so a reopened
        /// count compares against stock before itself. Items with no movement are absent from the
        /// map, and callers treat that as 0.
        /// </summary>
        private Dictionary<int, decimal> DepodakiTumBakiyeHaritasiniGetir(int depoId, int haricFisId)
        {
            var map = new Dictionary<int, decimal>();
            // Depot 0 gives an empty map, so every item reads as balance 0.
            if (depoId <= 0) return map;

            using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                con.Open();
                string sql = @"
                SELECT StokID,
                       ISNULL(SUM(CASE WHEN HareketYonu = N'GİRİŞ' THEN Miktar WHEN HareketYonu = N'ÇIKIŞ' THEN -Miktar ELSE 0 END), 0) AS Bakiye
                FROM dbo.StokHareketleri
                WHERE DepoID = @did";
                // Movements with a NULL FisID are kept, because a NULL compared with <> would
                // otherwise drop them.
                if (haricFisId > 0) sql += " AND (FisID IS NULL OR FisID <> @hfid)";
                sql += " GROUP BY StokID";

                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("@did", depoId);
                    if (haricFisId > 0) cmd.Parameters.AddWithValue("@hfid", haricFisId);
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Movements with a NULL StokID are left out of the map.
                            if (dr["StokID"] != DBNull.Value)
                                map[Convert.ToInt32(dr["StokID"])] = Convert.ToDecimal(dr["Bakiye"]);
                        }
                        // Returning inside the using blocks still disposes the reader, command and
                        // connection.
                        return map;
                    }
                }
            }
        }

        /// <summary>
        /// Defaults for a row started in the new-item row: count 1 and every amount 0. When a name
        /// is picked, CellValueChanged replaces the count with the item's system balance.
        /// </summary>
        private void GvKalemler_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            DataRow row = gvKalemler.GetDataRow(e.RowHandle);
            if (row != null)
            {
                row["MevcutStok"] = 0m;
                row["SayilanMiktar"] = 1m;
                row["FarkMiktar"] = 0m;
                row["BirimFiyat"] = 0m;
                row["SayilanTutar"] = 0m;
                row["FarkTutari"] = 0m;
                row["Durum"] = "Tam (Eşit)";
                row["Sil"] = "X";
            }
        }

        /// <summary>
        /// Picking a name in the grid fills the row from the stock card. If the same item already
        /// exists in another row, that row's count goes up by 1 instead, and the temporary row is
        /// cancelled.
        /// </summary>
        private void GvKalemler_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Returns at once while loading or while code is writing rows, so only changes made by
            // the user reach the logic below.
            if (_yukleniyor || _hesaplaniyor) return;

            DataRow row = gvKalemler.GetDataRow(e.RowHandle);
            if (row == null) return;

            // Held while row fields are written below, so those writes do not come back into this
            // handler.
            _hesaplaniyor = true;
            try
            {
                if (e.Column.FieldName == "StokAdi")
                {
                    // A blank or unknown name finds no card; the row is then left as it is and
                    // only the totals are refreshed.
                    string secilenAd = e.Value?.ToString()?.Trim() ?? "";
                    // repoStok uses StokAdi as its value member, so items are matched by name. Two
                    // cards with the same name resolve to the first one.
                    DataRow stokKart = dtStoklar.AsEnumerable()
                        .FirstOrDefault(r => string.Equals(r["StokAdi"]?.ToString(), secilenAd, StringComparison.OrdinalIgnoreCase));

                    if (stokKart != null)
                    {
                        int secilenStokId = Convert.ToInt32(stokKart["StokID"]);

                        // 1) Aynı ürün daha önce yukarıdaki satırlarda eklenmiş mi?
                        DataRow mevcutSatir = dtKalemler.AsEnumerable()
                            .FirstOrDefault(r => r.RowState != DataRowState.Deleted && r != row && r["StokID"] != DBNull.Value && Convert.ToInt32(r["StokID"]) == secilenStokId);

                        if (mevcutSatir != null)
                        {
                            // Example: an existing row with count 4 becomes 5 when the same item
                            // is picked again in the new-item row.
                            decimal mevcutMiktar = mevcutSatir["SayilanMiktar"] != DBNull.Value ? Convert.ToDecimal(mevcutSatir["SayilanMiktar"]) : 0;
                            mevcutSatir["SayilanMiktar"] = mevcutMiktar + 1m;
                            SatirHesapla(mevcutSatir);
                            
                            // Geçici satırı iptal et, gerekiyorsa sil ve mevcut satıra odaklan
                            BeginInvoke(new Action(() => { 
                                try 
                                { 
                                    gvKalemler.CancelUpdateCurrentRow();
                                    // CancelUpdateCurrentRow may already have removed the new row,
                                    // so it is deleted only if it is still attached and not
                                    // deleted.
                                    if (row.Table != null && row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                                    {
                                        row.Delete();
                                    }

                                    int idx = dtKalemler.Rows.IndexOf(mevcutSatir);
                                    if (idx >= 0)
                                    {
                                        int handle = gvKalemler.GetRowHandle(idx);
                                        gvKalemler.FocusedRowHandle = handle;
                                        gvKalemler.FocusedColumn = colSayilanMiktar;
                                    }
                                    HesaplaGenelOzet(); 
                                } 
                                catch { } 
                            }));
                            // Returns early without the total refresh at the end; the deferred
                            // block refreshes the totals itself.
                            return;
                        }

                        // 2) İlk defa ekleniyorsa özellikleri doldur
                        int depoId = SeciliDepoIdAl();
                        // The current slip is excluded, so a reopened slip shows the balance from
                        // before it.
                        decimal mevcutStok = (depoId > 0) ? StokDepoServisi.StokBakiyeGetir(secilenStokId, depoId, null, null, _fisId) : 0m;

                        decimal alisFiyat = Convert.ToDecimal(stokKart["AlisFiyati"]);
                        decimal satisFiyat = Convert.ToDecimal(stokKart["SatisFiyati"]);
                        // Example: purchase price 0 and sale price 12.50 give a unit price of
                        // 12.50; if both are 0 the price is 0.
                        decimal otomatikFiyat = alisFiyat > 0 ? alisFiyat : satisFiyat;

                        row["StokID"] = secilenStokId;
                        row["Barkod"] = stokKart["Barkod"]?.ToString() ?? "";
                        row["StokKodu"] = stokKart["StokKodu"]?.ToString() ?? "";
                        row["Birim"] = stokKart["Birim"]?.ToString() ?? "Adet";
                        row["MevcutStok"] = mevcutStok;
                        // A new row starts with counted equal to system, floored at 0, so it shows
                        // no difference until it is edited.
                        row["SayilanMiktar"] = mevcutStok >= 0 ? mevcutStok : 0m;
                        row["BirimFiyat"] = otomatikFiyat;

                        SatirHesapla(row);

                        // Deferred so the grid first finishes the name change; then the row is
                        // committed and the count editor opens for typing.
                        BeginInvoke(new Action(() => {
                            gvKalemler.UpdateCurrentRow();
                            gvKalemler.FocusedColumn = colSayilanMiktar;
                            gvKalemler.ShowEditor();
                        }));
                    }
                }
                else if (e.Column.FieldName == "SayilanMiktar" || e.Column.FieldName == "BirimFiyat")
                {
                    // Count and price edits recalculate only this row; edits to other columns
                    // change no derived value.
                    SatirHesapla(row);
                }
            }
            finally { _hesaplaniyor = false; }

            // Totals are refreshed after every handled change, whichever column it was in.
            HesaplaGenelOzet();
        }

        /// <summary>
        /// Only sets cell appearance at paint time; nothing is written to the data.
        /// </summary>
        private void GvKalemler_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Negative handles are group and new-item rows. They get no styling.
            if (e.RowHandle < 0) return;

            if (e.Column.FieldName == "SayilanMiktar")
            {
                e.Appearance.BackColor = Color.FromArgb(254, 252, 232); // Açık Sarı/Krem
                e.Appearance.ForeColor = Color.FromArgb(15, 23, 42);
                e.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            }
            else if (e.Column.FieldName == "MevcutStok")
            {
                e.Appearance.BackColor = Color.FromArgb(248, 250, 252); // Açık Gri/Mavi
                e.Appearance.Font = new Font("Segoe UI", 9.25f, FontStyle.Bold);
            }
            else if (e.Column.FieldName == "FarkMiktar" || e.Column.FieldName == "Durum" || e.Column.FieldName == "FarkTutari")
            {
                // The difference is read from the row at paint time, so the colours follow the
                // current value without a stored style.
                object rowFarkObj = gvKalemler.GetRowCellValue(e.RowHandle, colFarkMiktar);
                decimal fark = rowFarkObj != null && rowFarkObj != DBNull.Value ? Convert.ToDecimal(rowFarkObj) : 0;

                if (fark > 0)
                {
                    e.Appearance.BackColor = Color.FromArgb(240, 253, 244); // Açık Zümrüt Yeşili
                    e.Appearance.ForeColor = Color.FromArgb(22, 101, 52); // Koyu Zümrüt
                    e.Appearance.Font = new Font("Segoe UI", 9.25f, FontStyle.Bold);
                }
                else if (fark < 0)
                {
                    e.Appearance.BackColor = Color.FromArgb(254, 242, 242); // Açık Kırmızı
                    e.Appearance.ForeColor = Color.FromArgb(185, 28, 28); // Koyu Kırmızı
                    e.Appearance.Font = new Font("Segoe UI", 9.25f, FontStyle.Bold);
                }
                else
                {
                    e.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
                }
            }
        }

        /// <summary>
        /// Enter in the count column commits the value and opens the count editor on the next row,
        /// so a list can be counted top to bottom from the keyboard.
        /// </summary>
        private void GvKalemler_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && gvKalemler.FocusedColumn == colSayilanMiktar)
            {
                gvKalemler.PostEditor();
                gvKalemler.UpdateCurrentRow();
                
                int nextRowHandle = gvKalemler.FocusedRowHandle + 1;
                // On the last row, Enter is left to the grid.
                if (nextRowHandle < gvKalemler.DataRowCount)
                {
                    gvKalemler.FocusedRowHandle = nextRowHandle;
                    gvKalemler.FocusedColumn = colSayilanMiktar;
                    BeginInvoke(new Action(() => {
                        gvKalemler.ShowEditor();
                    }));
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Delete && !gvKalemler.IsEditing && !_saltOkunur)
            {
                SeciliSatiriSil();
                e.Handled = true;
            }
        }

        private void RepoBtnSil_ButtonClick(object sender, ButtonPressedEventArgs e) { if (_saltOkunur) return; SeciliSatiriSil(); }

        /// <summary>
        /// Deletes the focused row; a negative handle, such as the new-item row, does nothing.
        /// AcceptChanges commits every pending change in the table, not only this delete.
        /// </summary>
        private void SeciliSatiriSil()
        {
            int rowHandle = gvKalemler.FocusedRowHandle;
            if (rowHandle < 0) return;
            DataRow row = gvKalemler.GetDataRow(rowHandle);
            // AcceptChanges removes the row at once, so Rows.Count and IsFisBosMu do not see it
            // afterwards.
            if (row != null) { row.Delete(); dtKalemler.AcceptChanges(); HesaplaGenelOzet(); }
        }

        private void TxtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // SuppressKeyPress keeps the Enter from reaching the editor as a key press after the
            // code is handled.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                BarkodKutuIsle();
            }
        }

        /// <summary>
        /// Each Enter adds one unit, or the service's multiplier. On success the box is cleared for
        /// the next scan. On failure the text is selected so the next scan overwrites it.
        /// </summary>
        private void BarkodKutuIsle()
        {
            if (_saltOkunur) return;
            string kod = txtBarkod.Text.Trim();
            if (string.IsNullOrEmpty(kod)) return;

            if (UrunEkleVeyaArtirBarkodIle(kod, 1m))
            {
                System.Media.SystemSounds.Beep.Play();
                txtBarkod.Text = "";
                txtBarkod.Focus();
            }
            else
            {
                System.Media.SystemSounds.Asterisk.Play();
                XtraMessageBox.Show($"'{kod}' barkod veya stok koduna ait aktif bir ürün bulunamadı!", "Ürün Bulunamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtBarkod.SelectAll();
                txtBarkod.Focus();
            }
        }

        /// <summary>
        /// The service is tried first, and its multiplier scales the quantity. Example: a
        /// multiplier of 12 turns one scan into 12. If the service finds nothing, a row already in
        /// the grid with the same barcode or code is increased by the unscaled amount.
        /// </summary>
        private bool UrunEkleVeyaArtirBarkodIle(string kod, decimal eklenecekMiktar)
        {
            var res = StokDepoServisi.BarkodVeyaKodCozumle(kod);
            if (res.Bulundu)
            {
                // A multiplier of 0 or less is treated as 1.
                decimal miktar = eklenecekMiktar * (res.Carpan > 0 ? res.Carpan : 1);
                StokSatiriEkleVeyaGuncelle(res.StokID, miktar);
                return true;
            }

            // This fallback compares the code with rows already in the grid without trimming them,
            // ignoring case.
            DataRow mevcut = dtKalemler.AsEnumerable().FirstOrDefault(r =>
                r.RowState != DataRowState.Deleted &&
                (string.Equals(r["Barkod"]?.ToString(), kod, StringComparison.OrdinalIgnoreCase) ||
                 string.Equals(r["StokKodu"]?.ToString(), kod, StringComparison.OrdinalIgnoreCase)));
            
            if (mevcut != null)
            {
                decimal mevcutMiktar = mevcut["SayilanMiktar"] != DBNull.Value ? Convert.ToDecimal(mevcut["SayilanMiktar"]) : 0;
                mevcut["SayilanMiktar"] = mevcutMiktar + eklenecekMiktar;
                SatirHesapla(mevcut);
                OdaklaSatira(mevcut);
                HesaplaGenelOzet();
                return true;
            }

            // False only when neither the service nor any grid row knows the code.
            return false;
        }

        /// <summary>
        /// Adds a line or updates an existing one. Existing lines are matched by stock id, or by
        /// name when only a fallback mobile line is given. When uzerineEkle is true the count is
        /// added; otherwise it replaces the old count. The price changes only for a positive
        /// override. Price order: override, then purchase price, then sale price, then the mobile
        /// line's price.
        /// </summary>
        private void StokSatiriEkleVeyaGuncelle(int stokId, decimal sayilanMiktar, bool uzerineEkle = true, decimal? ozelBirimFiyat = null, MobilSayimKalemModel yedekKalem = null)
        {
            // With no stock id and no fallback line there is nothing to build a row from.
            if (stokId <= 0 && yedekKalem == null) return;

            DataRow mevcut = null;
            if (stokId > 0)
            {
                mevcut = dtKalemler.AsEnumerable().FirstOrDefault(r => r.RowState != DataRowState.Deleted && r["StokID"] != DBNull.Value && Convert.ToInt32(r["StokID"]) == stokId);
            }
            else if (yedekKalem != null && !string.IsNullOrWhiteSpace(yedekKalem.UrunAdi))
            {
                // Rows are matched by trimmed name with case ignored, so two mobile lines that
                // have no id but share a name end up in one row.
                mevcut = dtKalemler.AsEnumerable().FirstOrDefault(r => r.RowState != DataRowState.Deleted && string.Equals(r["StokAdi"]?.ToString()?.Trim(), yedekKalem.UrunAdi.Trim(), StringComparison.OrdinalIgnoreCase));
            }

            if (mevcut != null)
            {
                decimal mevcutMiktar = mevcut["SayilanMiktar"] != DBNull.Value ? Convert.ToDecimal(mevcut["SayilanMiktar"]) : 0;
                // Example: an existing count of 3 plus 2 gives 5 when uzerineEkle is true, and 2
                // when it is false.
                mevcut["SayilanMiktar"] = uzerineEkle ? mevcutMiktar + sayilanMiktar : sayilanMiktar;
                
                if (ozelBirimFiyat.HasValue && ozelBirimFiyat.Value > 0)
                    mevcut["BirimFiyat"] = ozelBirimFiyat.Value;

                SatirHesapla(mevcut);
                // The updated row is focused and scrolled into view before the totals refresh.
                OdaklaSatira(mevcut);
                HesaplaGenelOzet();
                return;
            }

            DataRow yeniStok = null;
            if (stokId > 0 && dtStoklar != null)
            {
                yeniStok = dtStoklar.AsEnumerable()
                    .FirstOrDefault(r => Convert.ToInt32(r["StokID"]) == stokId);

                // Liste güncel değilse stok rehberini yeniden yükleyip tekrar ara
                if (yeniStok == null)
                {
                    // A stock card created after the guide was loaded is not in the list yet, so
                    // the guide is reloaded once.
                    StokRehberiniYukle();
                    yeniStok = dtStoklar.AsEnumerable()
                        .FirstOrDefault(r => Convert.ToInt32(r["StokID"]) == stokId);
                }
            }

            // An id that is unknown even after the reload, with no fallback line, adds nothing.
            if (yeniStok == null && yedekKalem == null) return;

            int depoId = SeciliDepoIdAl();
            // The balance leaves out the current slip's movements through _fisId. Rows with no
            // stock id or no depot get 0.
            decimal mevcutStok = (stokId > 0 && depoId > 0) ? StokDepoServisi.StokBakiyeGetir(stokId, depoId, null, null, _fisId) : 0m;
            decimal alisFiyat = yeniStok != null ? Convert.ToDecimal(yeniStok["AlisFiyati"]) : 0m;
            decimal satisFiyat = yeniStok != null ? Convert.ToDecimal(yeniStok["SatisFiyati"]) : 0m;
            
            // Example: no override, purchase 0, sale 0 and a mobile line price of 4 give 4.
            // Without a fallback line the price ends at 0.
            decimal aktarilanFiyat = ozelBirimFiyat.HasValue && ozelBirimFiyat.Value > 0 
                ? ozelBirimFiyat.Value 
                : (alisFiyat > 0 ? alisFiyat : (satisFiyat > 0 ? satisFiyat : yedekKalem?.BirimFiyat ?? 0m));

            _hesaplaniyor = true;

            DataRow newRow = dtKalemler.NewRow();
            try
            {
                // An id of 0 is stored for mobile lines that could not be resolved; Kaydet finds
                // or creates their cards by name when saving.
                newRow["StokID"] = stokId;
                newRow["Barkod"] = yeniStok != null ? (yeniStok["Barkod"]?.ToString() ?? "") : (yedekKalem?.Barkod ?? "");
                newRow["StokKodu"] = yeniStok != null ? (yeniStok["StokKodu"]?.ToString() ?? "") : (yedekKalem?.StokKodu ?? "");
                newRow["StokAdi"] = yeniStok != null ? (yeniStok["StokAdi"]?.ToString() ?? "") : (yedekKalem?.UrunAdi ?? "");
                newRow["Birim"] = yeniStok != null ? (yeniStok["Birim"]?.ToString() ?? "Adet") : (!string.IsNullOrWhiteSpace(yedekKalem?.Birim) ? yedekKalem.Birim : "Adet");
                newRow["MevcutStok"] = mevcutStok;
                newRow["SayilanMiktar"] = sayilanMiktar;
                newRow["BirimFiyat"] = aktarilanFiyat;

                // The row is calculated before it is added, and _hesaplaniyor is set, so adding it
                // does not start a recalculation through the cell events.
                SatirHesapla(newRow);
                dtKalemler.Rows.Add(newRow);
            }
            finally { _hesaplaniyor = false; }

            // Focusing the new row moves the grid to it; a row hidden by the filter is not
            // focused.
            OdaklaSatira(newRow);
            HesaplaGenelOzet();
        }

        /// <summary>
        /// Turns the table position into a grid handle. A row not in the table, or one the grid
        /// gives a negative handle for, leaves focus unchanged.
        /// </summary>
        private void OdaklaSatira(DataRow row)
        {
            int idx = dtKalemler.Rows.IndexOf(row);
            if (idx >= 0)
            {
                int handle = gvKalemler.GetRowHandle(idx);
                if (handle >= 0)
                {
                    gvKalemler.FocusedRowHandle = handle;
                    gvKalemler.MakeRowVisible(handle);
                }
            }
        }

        private void ChkSifirFarkGizle_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking clears every active filter, including one the user set in the column
            // headers.
            if (chkSifirFarkGizle.Checked) gvKalemler.ActiveFilterString = "[FarkMiktar] <> 0";
            else gvKalemler.ActiveFilter.Clear();
        }

        /// <summary>
        /// Each item's BasimAdedi is used as the counted amount and added to any matching row.
        /// </summary>
        private void BtnBarkodOkuyucu_Click(object sender, EventArgs e)
        {
            if (_saltOkunur) return;
            using (frmBarkodOkuyucuGiris dialog = new frmBarkodOkuyucuGiris(true, false, false))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.OkutulanUrunler.Count > 0)
                {
                    foreach (BarkodEtiketRaporModel item in dialog.OkutulanUrunler)
                    {
                        // A failed or cancelled dialog adds nothing.
                        StokSatiriEkleVeyaGuncelle(item.StokID, item.BasimAdedi);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the barcode dialog: each selected item is added or summed with BasimAdedi as
        /// its count.
        /// </summary>
        private void BtnStokRehberi_Click(object sender, EventArgs e)
        {
            if (_saltOkunur) return;
            using (frmStokSecimDialog dialog = new frmStokSecimDialog("", false))
            {
                dialog.Text = "Depo Sayım Fişi - Stok Rehberinden Ürün Seç";
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SecilenUrunler.Count > 0)
                {
                    foreach (BarkodEtiketRaporModel item in dialog.SecilenUrunler)
                    {
                        StokSatiriEkleVeyaGuncelle(item.StokID, item.BasimAdedi);
                    }
                }
            }
        }

        /// <summary>
        /// Raised after a save or delete has committed, so other screens can refresh.
        /// </summary>
        public event EventHandler SayimDegisti;

        /// <summary>
        /// Loading the chosen slip replaces the screen with no confirmation.
        /// </summary>
        private void TxtFisNo_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (_saltOkunur) return;
            using (frmFislerListesi dialog = new frmFislerListesi("Depo Sayım Fişi"))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SecilenFisID > 0) FisiYukle(dialog.SecilenFisID);
            }
        }

        /// <summary>
        /// Each entry holds text, icon name, action, bold flag and an optional text colour. The
        /// first two fetch depot stock with counts set to the balance or to 0, then come all moved
        /// items, all active cards and lines from another slip.
        /// </summary>
        private void BtnDetayGetir_Click(object sender, EventArgs e)
        {
            if (_saltOkunur) return;

            var items = new (string text, string icon, Action act, bool bold, Color? color)[]
            {
                ("Depodaki Mevcut Ürünleri Getir (Sayılan = Mevcut)", "actions/apply", () => DepoUrunleriniGetir(true, true), true, Color.FromArgb(22, 101, 52)),
                ("Depodaki Mevcut Ürünleri Getir (Sıfırdan Sayım: 0)", "business/barcode", () => DepoUrunleriniGetir(true, false), false, Color.FromArgb(30, 64, 175)),
                ("Depoda Hareket Görmüş Tüm Ürünleri Getir", "actions/refresh", () => DepoHareketGorenUrunleriGetir(), false, null),
                ("Tüm Aktif Stok Kartlarını Getir", "business/package", () => TumAktifStoklariGetir(), false, null),
                ("Başka Fişten Detay Getir...", "actions/open", () => BaskaFistenDetayGetir(), true, null)
            };

            // The menu opens upward from the button; see AcilirButonMenusuGoster.
            AcilirButonMenusuGoster(btnDetayGetir, items);
        }

        /// <summary>
        /// When sadeceStoktaOlanlar is true, items with a balance of 0 are skipped, but negative
        /// balances are kept. When it is false, only items with any movement in the depot are
        /// added. Items already in the list are always skipped. A count set equal to system is
        /// floored at 0.
        /// </summary>
        private void DepoUrunleriniGetir(bool sadeceStoktaOlanlar, bool sayilanEsitleMevcuda)
        {
            int depoId = SeciliDepoIdAl();
            if (depoId <= 0)
            {
                XtraMessageBox.Show("Lütfen önce sayım yapılacak depoyu seçiniz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The question is asked only when rows exist; with an empty list the fetch starts at
            // once.
            if (dtKalemler.Rows.Count > 0)
            {
                var result = XtraMessageBox.Show("Mevcut sayım listesindeki satırlar temizlenip seçili deponun ürünleri yüklensin mi?\n\n('Hayır' derseniz sadece listede olmayan ürünler eklenir.)", "Detay Getir", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel) return;
                // Answering No keeps the current lines and adds only the missing items.
                if (result == DialogResult.Yes) dtKalemler.Clear();
            }

            // The guide is reloaded so cards created since the form opened are included.
            StokRehberiniYukle();
            var bakiyeHaritasi = DepodakiTumBakiyeHaritasiniGetir(depoId, _fisId);

            // The map's keys are every item with at least one movement in the depot, whatever its
            // balance.
            HashSet<int> depodakiStokIdler = new HashSet<int>(bakiyeHaritasi.Keys);

            _hesaplaniyor = true;
            int eklenenler = 0;
            try
            {
                HashSet<int> listeStokIdler = new HashSet<int>(
                    dtKalemler.AsEnumerable().Where(r => r.RowState != DataRowState.Deleted && r["StokID"] != DBNull.Value).Select(r => Convert.ToInt32(r["StokID"]))
                );

                foreach (DataRow stokRow in dtStoklar.Rows)
                {
                    int stokId = Convert.ToInt32(stokRow["StokID"]);
                    if (listeStokIdler.Contains(stokId)) continue;

                    // An item without movement is not in the map, so its balance reads as 0.
                    bakiyeHaritasi.TryGetValue(stokId, out decimal depodakiMevcutMiktar);

                    // Eğer sadece stoklu ürünler isteniyorsa ve bu ürün depoda 0 ise atla
                    if (sadeceStoktaOlanlar && depodakiMevcutMiktar == 0) continue;

                    // Eğer "Depoda hareket görmüş" yöntemiyse ve bu üründe hareket yoksa atla
                    if (!sadeceStoktaOlanlar && !depodakiStokIdler.Contains(stokId)) continue;

                    decimal alisFiyat = Convert.ToDecimal(stokRow["AlisFiyati"]);
                    decimal satisFiyat = Convert.ToDecimal(stokRow["SatisFiyati"]);
                    decimal fiyat = alisFiyat > 0 ? alisFiyat : satisFiyat;

                    // Example: a balance of −2 with counts set to balance gives count 0 and
                    // difference +2; with counts set to 0, the count is 0 whatever the balance.
                    decimal sayilan = sayilanEsitleMevcuda ? Math.Max(0m, depodakiMevcutMiktar) : 0m;

                    DataRow newRow = dtKalemler.NewRow();
                    newRow["StokID"] = stokId;
                    newRow["Barkod"] = stokRow["Barkod"]?.ToString() ?? "";
                    newRow["StokKodu"] = stokRow["StokKodu"]?.ToString() ?? "";
                    newRow["StokAdi"] = stokRow["StokAdi"]?.ToString() ?? "";
                    newRow["Birim"] = stokRow["Birim"]?.ToString() ?? "Adet";
                    newRow["MevcutStok"] = depodakiMevcutMiktar;
                    newRow["SayilanMiktar"] = sayilan;
                    newRow["BirimFiyat"] = fiyat;

                    SatirHesapla(newRow);
                    // _hesaplaniyor is held for the whole loop, so adding rows does not run the
                    // cell logic.
                    dtKalemler.Rows.Add(newRow);
                    eklenenler++;
                }
            }
            finally { _hesaplaniyor = false; }

            gvKalemler.RefreshData();
            HesaplaGenelOzet();

            // The message also appears when every matching item was already in the list.
            if (eklenenler == 0)
            {
                XtraMessageBox.Show("Seçili depoda eklenecek stoklu ürün bulunamadı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Every item with any movement in the depot, including zero and negative balances, with
        /// the count set to the balance floored at 0.
        /// </summary>
        private void DepoHareketGorenUrunleriGetir()
        {
            DepoUrunleriniGetir(false, true);
        }

        /// <summary>
        /// Adds every active card not already listed, with no option to clear the list first. Here
        /// Yes and No choose the starting count, not whether rows are cleared. Cards without
        /// movement get system 0.
        /// </summary>
        private void TumAktifStoklariGetir()
        {
            int depoId = SeciliDepoIdAl();
            if (depoId <= 0)
            {
                XtraMessageBox.Show("Lütfen önce sayım yapılacak depoyu seçiniz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var sorgu = XtraMessageBox.Show("Tüm aktif stok kartları sayım listesine aktarılacaktır.\n\n• 'Evet' -> Sayılan miktarlar sistemdeki mevcut stoğa eşitlensin\n• 'Hayır' -> Sayılan miktarlar 0 (sıfırdan sayım) olarak gelsin", "Tüm Aktif Stokları Getir", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (sorgu == DialogResult.Cancel) return;
            bool mevcutaEsitle = (sorgu == DialogResult.Yes);

            StokRehberiniYukle();
            var bakiyeHaritasi = DepodakiTumBakiyeHaritasiniGetir(depoId, _fisId);

            HashSet<int> listeStokIdler = new HashSet<int>(
                dtKalemler.AsEnumerable().Where(r => r.RowState != DataRowState.Deleted && r["StokID"] != DBNull.Value).Select(r => Convert.ToInt32(r["StokID"]))
            );

            _hesaplaniyor = true;
            try
            {
                foreach (DataRow stokRow in dtStoklar.Rows)
                {
                    int stokId = Convert.ToInt32(stokRow["StokID"]);
                    if (listeStokIdler.Contains(stokId)) continue;

                    bakiyeHaritasi.TryGetValue(stokId, out decimal mevcutBakiye);

                    decimal alisFiyat = Convert.ToDecimal(stokRow["AlisFiyati"]);
                    decimal satisFiyat = Convert.ToDecimal(stokRow["SatisFiyati"]);
                    decimal fiyat = alisFiyat > 0 ? alisFiyat : satisFiyat;

                    DataRow newRow = dtKalemler.NewRow();
                    newRow["StokID"] = stokId;
                    newRow["Barkod"] = stokRow["Barkod"]?.ToString() ?? "";
                    newRow["StokKodu"] = stokRow["StokKodu"]?.ToString() ?? "";
                    newRow["StokAdi"] = stokRow["StokAdi"]?.ToString() ?? "";
                    newRow["Birim"] = stokRow["Birim"]?.ToString() ?? "Adet";
                    newRow["MevcutStok"] = mevcutBakiye;
                    // Example: balance 7 with Yes gives count 7; balance −1 with Yes gives 0; any
                    // balance with No gives 0.
                    newRow["SayilanMiktar"] = mevcutaEsitle ? Math.Max(0m, mevcutBakiye) : 0m;
                    newRow["BirimFiyat"] = fiyat;

                    SatirHesapla(newRow);
                    dtKalemler.Rows.Add(newRow);
                }
            }
            finally { _hesaplaniyor = false; }

            gvKalemler.RefreshData();
            HesaplaGenelOzet();
        }

        /// <summary>
        /// Copies the lines of a slip picked from the list into this one, after asking how to
        /// merge.
        /// </summary>
        private void BaskaFistenDetayGetir()
        {
            using (frmFislerListesi dialog = new frmFislerListesi())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SecilenFisID > 0)
                {
                    // Importing the open slip into itself is blocked.
                    if (dialog.SecilenFisID == _fisId) { XtraMessageBox.Show("Şu an açık olan sayım fişini seçemezsiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                    using (frmDetayAktarimSecenekleri aktarimDialog = new frmDetayAktarimSecenekleri())
                    {
                        if (aktarimDialog.ShowDialog(this) == DialogResult.OK)
                        {
                            // Lines are added on top of matching rows unless the "merge, keep old
                            // price" option is picked while the list is empty; in that case counts
                            // replace the old ones. A new price is applied only for the "merge,
                            // new price" option.
                            bool boş = (aktarimDialog.SecilenAktarim != frmDetayAktarimSecenekleri.AktarimSecenegi.BirlestirEskiFiyatKoru || dtKalemler.Rows.Count > 0);
                            bool yeniFiyat = (aktarimDialog.SecilenAktarim == frmDetayAktarimSecenekleri.AktarimSecenegi.BirlestirYeniFiyat);

                            using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                            {
                                con.Open();
                                // Lines are read from whatever slip was picked; the query does not
                                // check its slip type.
                                using (SqlCommand cmd = new SqlCommand("SELECT StokID, Barkod, UrunAdi, Miktar, BirimFiyat FROM dbo.FisKalemleri WHERE FisID = @fid", con))
                                {
                                    cmd.Parameters.AddWithValue("@fid", dialog.SecilenFisID);
                                    using (SqlDataReader dr = cmd.ExecuteReader())
                                    {
                                        while (dr.Read())
                                        {
                                            int stokId = dr["StokID"] != DBNull.Value ? Convert.ToInt32(dr["StokID"]) : 0;
                                            string urunAdi = dr["UrunAdi"]?.ToString() ?? "";
                                            string barkod = dr["Barkod"]?.ToString() ?? "";
                                            decimal miktar = dr["Miktar"] != DBNull.Value ? Convert.ToDecimal(dr["Miktar"]) : 0;
                                            decimal birimFiyat = dr["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(dr["BirimFiyat"]) : 0;

                                            // Lines without a stock id are matched to a card by
                                            // name or barcode. Lines still unresolved are skipped.
                                            if (stokId <= 0 && !string.IsNullOrWhiteSpace(urunAdi))
                                            {
                                                // Matches by name or barcode, and takes the first
                                                // card in the guide's name order.
                                                DataRow stokKart = dtStoklar.AsEnumerable().FirstOrDefault(r =>
                                                    string.Equals(r["StokAdi"]?.ToString(), urunAdi, StringComparison.OrdinalIgnoreCase) ||
                                                    (!string.IsNullOrWhiteSpace(barkod) && string.Equals(r["Barkod"]?.ToString(), barkod, StringComparison.OrdinalIgnoreCase)));
                                                if (stokKart != null) stokId = Convert.ToInt32(stokKart["StokID"]);
                                            }
                                            // Repeated stock ids in the source slip meet in one
                                            // row: with boş true their amounts add up, with boş
                                            // false the later line's amount replaces the earlier
                                            // one.
                                            if (stokId > 0)
                                                StokSatiriEkleVeyaGuncelle(stokId, miktar, boş, yeniFiyat ? birimFiyat : null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the header first and changes nothing if it is missing. It then resets the form
        /// fields under both flags and rebuilds the rows from the slip's lines in KalemID order.
        /// </summary>
        private void FisiYukle(int fisId)
        {
            try
            {
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    // These defaults are used only if the header row exists; a missing slip
                    // returns before they are applied.
                    int depoId = 0; string fisNo = ""; DateTime tar = DateTime.Now; string aciklama = "";

                    using (SqlCommand cmd = new SqlCommand("SELECT FisNo, Tarih, DepoID, Aciklama FROM dbo.Fisler WHERE FisID = @fid", con))
                    {
                        cmd.Parameters.AddWithValue("@fid", fisId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Returns before any field is changed, so a missing slip leaves the
                            // current screen as it was.
                            if (!dr.Read()) { XtraMessageBox.Show("Sayım fişi kaydı bulunamadı!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                            fisNo = dr["FisNo"]?.ToString() ?? "";
                            tar = dr["Tarih"] != DBNull.Value ? Convert.ToDateTime(dr["Tarih"]) : DateTime.Now;
                            // A NULL depot falls back to the default depot.
                            depoId = dr["DepoID"] != DBNull.Value ? Convert.ToInt32(dr["DepoID"]) : StokDepoServisi.VarsayilanDepoIdGetir();
                            aciklama = dr["Aciklama"]?.ToString() ?? "";
                        }
                    }

                    // Both flags stay set while rows are filled, so the depot change and cell
                    // events do not recalculate or refetch in the middle of loading.
                    _yukleniyor = true;
                    _hesaplaniyor = true;
                    try
                    {
                        // Loading a saved slip drops any mobile link, so saving it later does not
                        // touch a mobile session.
                        _fisId = fisId;
                        _bagliMobilSayimId = 0;
                        _bagliMobilFisNo = "";
                        _bekleyenMobilAciklama = "";
                        _bekleyenMobilKalemler = null;
                        if (btnFisBitti != null) btnFisBitti.Text = "Fiş Bitti [F2]";
                        // Set while _yukleniyor is held, so the depot change does not start a
                        // second balance refresh.
                        lueDepo.EditValue = depoId;
                        txtFisNo.Text = fisNo;
                        deTarih.DateTime = tar;
                        txtGenelAciklama.Text = aciklama;
                        chkSifirFarkGizle.Checked = false;
                        gvKalemler.ActiveFilter.Clear();
                        // Clear keeps the bound instance, so the grid needs no rebinding.
                        dtKalemler.Clear();

                        // Balances leave out this slip's own movements, so MevcutStok shows stock
                        // as it was before this count was applied. The stored MevcutStok is used
                        // only for items that have no movement in the depot.
                        var bakiyeHaritasi = DepodakiTumBakiyeHaritasiniGetir(depoId, fisId);

                        using (SqlCommand cmd = new SqlCommand(@"
                        SELECT fk.StokID, fk.Barkod, fk.UrunAdi, fk.Miktar, fk.BirimFiyat, fk.MevcutStok,
                               s.StokKodu, s.Birim
                        FROM dbo.FisKalemleri fk
                        LEFT JOIN dbo.Stoklar s ON s.StokID = fk.StokID
                        WHERE fk.FisID = @fid
                        ORDER BY fk.KalemID ASC", con))
                        {
                            cmd.Parameters.AddWithValue("@fid", fisId);
                            using (SqlDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    int stokId = dr["StokID"] != DBNull.Value ? Convert.ToInt32(dr["StokID"]) : 0;
                                    decimal miktar = dr["Miktar"] != DBNull.Value ? Convert.ToDecimal(dr["Miktar"]) : 0;
                                    decimal fiyat = dr["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(dr["BirimFiyat"]) : 0;
                                    
                                    // Example: if the depot's other movements give item 7 a
                                    // balance of 12, system shows 12 whatever was stored; an item
                                    // with no movement shows the stored value, or 0 if that is
                                    // NULL.
                                    decimal guncelMevcut = (stokId > 0 && bakiyeHaritasi.TryGetValue(stokId, out decimal bk))
                                        ? bk
                                        : (dr["MevcutStok"] != DBNull.Value ? Convert.ToDecimal(dr["MevcutStok"]) : 0);

                                    DataRow newRow = dtKalemler.NewRow();
                                    newRow["StokID"] = stokId;
                                    newRow["Barkod"] = dr["Barkod"]?.ToString() ?? "";
                                    // The LEFT JOIN keeps lines whose stock card is gone; their
                                    // code and unit then come through as empty text.
                                    newRow["StokKodu"] = dr["StokKodu"]?.ToString() ?? "";
                                    newRow["StokAdi"] = dr["UrunAdi"]?.ToString() ?? "";
                                    newRow["Birim"] = dr["Birim"]?.ToString() ?? "Adet";
                                    newRow["MevcutStok"] = guncelMevcut;
                                    newRow["SayilanMiktar"] = miktar;
                                    newRow["BirimFiyat"] = fiyat;

                                    SatirHesapla(newRow);
                                    // Each row is calculated before it is added, like the other
                                    // bulk loaders.
                                    dtKalemler.Rows.Add(newRow);
                                }
                            }
                        }
                    }
                    finally { _hesaplaniyor = false; _yukleniyor = false; }

                    BaslikGuncelle();
                    HesaplaGenelOzet();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Sayım fişi yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks only when rows exist and keeps the currently selected depot for the new slip.
        /// </summary>
        private void BtnYeniFis_Click(object sender, EventArgs e)
        {
            if (_saltOkunur) return;
            if (dtKalemler.Rows.Count > 0)
            {
                if (XtraMessageBox.Show("Ekrandaki sayım listesi temizlenip yeni fiş açılacak. Devam edilsin mi?", "Yeni Sayım Fişi", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            }
            YeniFisHazirla(SeciliDepoIdAl());
        }

        /// <summary>
        /// Works only on a saved slip. It deletes movements, lines and header, then frees any
        /// mobile session that pointed at this slip, all in one transaction.
        /// </summary>
        private void BtnFisiSil_Click(object sender, EventArgs e)
        {
            if (_saltOkunur) return;
            if (_fisId <= 0)
            {
                XtraMessageBox.Show("Silinecek kaydedilmiş bir sayım fişi bulunmuyor.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (XtraMessageBox.Show($"'{txtFisNo.Text}' numaralı Depo Sayım Fişi ve bu fişin oluşturduğu tüm sayım farkı (Giriş/Çıkış) stok hareketleri geri alınarak silinecektir.\n\nOnaylıyor musunuz?", "Sayım Fişini Sil", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;

            try
            {
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    // The movements are deleted before the slip, so stock balances go back in the
                    // same transaction. Resetting the mobile session happens in that transaction
                    // too, and an error there is ignored so the delete still goes ahead.
                    using (SqlTransaction tx = con.BeginTransaction())
                    {
                        StokDepoServisi.FisStokHareketleriniSil(_fisId, con, tx);

                        using (SqlCommand cmdK = new SqlCommand("DELETE FROM dbo.FisKalemleri WHERE FisID = @fid", con, tx))
                        { cmdK.Parameters.AddWithValue("@fid", _fisId); cmdK.ExecuteNonQuery(); }

                        using (SqlCommand cmdF = new SqlCommand("DELETE FROM dbo.Fisler WHERE FisID = @fid", con, tx))
                        { cmdF.Parameters.AddWithValue("@fid", _fisId); cmdF.ExecuteNonQuery(); }

                        // Eğer bu fiş bir mobil sayımdan işlenmişse, mobil kaydı tekrar "Bekliyor" durumuna al
                        try
                        {
                            // Only a session whose processed slip id is this slip goes back to
                            // waiting, so it can be processed again.
                            using (SqlCommand cmdM = new SqlCommand("UPDATE tblMobilSayimlari SET Durum = 'Bekliyor', IslenenFisID = NULL, IslemTarihi = NULL WHERE IslenenFisID = @fid", con, tx))
                            {
                                cmdM.Parameters.AddWithValue("@fid", _fisId);
                                cmdM.ExecuteNonQuery();
                            }
                        }
                        catch { }

                        // Logging, the change event and the message run only after the commit.
                        tx.Commit();
                        Logger.Kaydet("Depo Sayımı Silme", "Depo Sayım Fişi", "Sayım fişi silindi ve stok farkları geri alındı. Fiş No: " + txtFisNo.Text);
                        SayimDegisti?.Invoke(this, EventArgs.Empty);
                        XtraMessageBox.Show("Sayım fişi başarıyla silindi ve stok bakiyeleri önceki haline döndürüldü.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // A new slip opens on the same depot, and its default argument clears any
                        // mobile link.
                        YeniFisHazirla(SeciliDepoIdAl());
                    }
                }
            }
            catch (Exception ex) { XtraMessageBox.Show("Sayım fişi silinirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void BtnFisBitti_Click(object sender, EventArgs e) { if (_saltOkunur) return; Kaydet(false); }

        /// <summary>
        /// Saves the slip inside one transaction. Order: drop the slip's old stock movements and
        /// lines, upsert the header, then insert each line with its movement. Any exception rolls
        /// the whole save back, and the form stays as it was.
        /// </summary>
        private void Kaydet(bool yazdir)
        {
            // Closing the editor pushes a value still being typed into the table before checks and
            // totals read it.
            gvKalemler.CloseEditor();
            gvKalemler.UpdateCurrentRow();

            int depoId = SeciliDepoIdAl();
            // The save stops here without changing anything if no depot is chosen.
            if (depoId <= 0) { XtraMessageBox.Show("Lütfen sayım yapılacak depoyu seçiniz!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); lueDepo.Focus(); return; }

            // Runs backwards so that deleting rows does not shift the indexes still to be visited.
            // Rows with no name are dropped, and AcceptChanges then removes them physically, so
            // Rows.Count afterwards holds only real lines.
            for (int i = dtKalemler.Rows.Count - 1; i >= 0; i--)
            {
                if (dtKalemler.Rows[i].RowState != DataRowState.Deleted)
                {
                    string ad = dtKalemler.Rows[i]["StokAdi"]?.ToString()?.Trim() ?? "";
                    if (string.IsNullOrWhiteSpace(ad)) dtKalemler.Rows[i].Delete();
                }
            }
            dtKalemler.AcceptChanges();

            // Checked after blank rows are removed, so a grid holding only unnamed rows counts as
            // empty.
            if (dtKalemler.Rows.Count == 0) { XtraMessageBox.Show("Sayım fişini kaydetmek için en az 1 ürün satırı bulunmalıdır!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }

            // Takes fresh balances before the confirm dialog, so the surplus and shortage totals
            // shown there match what will be posted.
            TumSatirlarinMevcutStogunuYenile();

            int toplamKalem = dtKalemler.Rows.Count;
            int fazlaSayisi = 0, eksikSayisi = 0, tamSayisi = 0;
            decimal toplamFazla = 0, toplamEksik = 0, toplamSayilanDeger = 0;

            foreach (DataRow row in dtKalemler.Rows)
            {
                decimal fark = Convert.ToDecimal(row["FarkMiktar"]);
                toplamSayilanDeger += Convert.ToDecimal(row["SayilanTutar"]);
                if (fark > 0) { fazlaSayisi++; toplamFazla += fark; }
                else if (fark < 0) { eksikSayisi++; toplamEksik += Math.Abs(fark); }
                else { tamSayisi++; }
            }

            string depoAdi = lueDepo.Text;
            // Decides the confirmation title, the success message and whether the form closes
            // after saving.
            bool eskiMobilBaglanti = (_bagliMobilSayimId > 0);
            string mobilEtiket = !string.IsNullOrWhiteSpace(_bagliMobilFisNo) ? _bagliMobilFisNo : $"#{_bagliMobilSayimId}";
            string mobilOnayEki = eskiMobilBaglanti ? "Mobil Sayım Fişi: " + mobilEtiket + "\n" : "";

            if (XtraMessageBox.Show(
                mobilOnayEki +
                "Depo: " + depoAdi + "\n" +
                $"Toplam Sayılan Kalem: {toplamKalem} ({tamSayisi} Tam, {fazlaSayisi} Fazla, {eksikSayisi} Eksik)\n\n" +
                $"• Sayım Fazlası (+): {toplamFazla:N2} Adet ({fazlaSayisi} kalem depoya GİRİŞ işlenecek)\n" +
                $"• Sayım Eksiği (-): {toplamEksik:N2} Adet ({eksikSayisi} kalem depodan ÇIKIŞ işlenecek)\n\n" +
                "Sayım fişini onaylayıp '" + depoAdi + "' stoklarını sayılan fiili miktarlara eşitlemek istiyor musunuz?",
                eskiMobilBaglanti ? "Mobil Depo Sayım Onayı" : "Depo Sayım Onayı",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

            string fisNo = txtFisNo.Text.Trim();
            // A blank number gets a freshly generated one at save time.
            if (string.IsNullOrWhiteSpace(fisNo)) fisNo = YeniSayimFisNoUret();
            DateTime tarih = deTarih.DateTime;
            string aciklama = txtGenelAciklama.Text.Trim();
            // Example: depot "A" with 3 lines, 1 surplus and 1 shortage gives "A Envanter Sayımı
            // (3 Kalem | +1 Fazla, -1 Eksik)".
            if (string.IsNullOrWhiteSpace(aciklama))
                aciklama = $"{depoAdi} Envanter Sayımı ({toplamKalem} Kalem | +{fazlaSayisi} Fazla, -{eksikSayisi} Eksik)";

            try
            {
                // Starts as the current id; the insert branch replaces it with the new id. _fisId
                // itself is not changed here.
                int fisIdSon = _fisId;
                using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    con.Open();
                    using (SqlTransaction tx = con.BeginTransaction())
                    {
                        // When editing, the old movements are deleted before the balance is read.
                        // If this order is reversed, the earlier adjustment is counted twice and
                        // the new difference comes out wrong.
                        if (fisIdSon > 0)
                        {
                            StokDepoServisi.FisStokHareketleriniSil(fisIdSon, con, tx);
                            using (SqlCommand cmdDel = new SqlCommand("DELETE FROM dbo.FisKalemleri WHERE FisID = @fid", con, tx))
                            { cmdDel.Parameters.AddWithValue("@fid", fisIdSon); cmdDel.ExecuteNonQuery(); }

                            // The update rewrites the whole header: no account, VAT and discount
                            // 0, and both subtotal and grand total set to the counted value sum.
                            using (SqlCommand cmdUpd = new SqlCommand(@"
                            UPDATE dbo.Fisler
                            SET FisTuru = N'Depo Sayım Fişi',
                                FisNo = @no,
                                Tarih = @tar,
                                CariID = NULL,
                                DepoID = @did,
                                Aciklama = @ack,
                                AraToplam = @top,
                                ToplamKdv = 0,
                                IskontoTutar = 0,
                                GenelToplam = @top
                            WHERE FisID = @fid", con, tx))
                            {
                                cmdUpd.Parameters.AddWithValue("@no", fisNo);
                                cmdUpd.Parameters.AddWithValue("@tar", tarih);
                                cmdUpd.Parameters.AddWithValue("@did", depoId);
                                cmdUpd.Parameters.AddWithValue("@ack", aciklama);
                                cmdUpd.Parameters.AddWithValue("@top", toplamSayilanDeger);
                                cmdUpd.Parameters.AddWithValue("@fid", fisIdSon);
                                cmdUpd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            using (SqlCommand cmdIns = new SqlCommand(@"
                            INSERT INTO dbo.Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, IskontoTutar, GenelToplam)
                            OUTPUT INSERTED.FisID
                            VALUES (N'Depo Sayım Fişi', @no, @tar, NULL, @did, @ack, @top, 0, 0, @top)", con, tx))
                            {
                                cmdIns.Parameters.AddWithValue("@no", fisNo);
                                cmdIns.Parameters.AddWithValue("@tar", tarih);
                                cmdIns.Parameters.AddWithValue("@did", depoId);
                                cmdIns.Parameters.AddWithValue("@ack", aciklama);
                                cmdIns.Parameters.AddWithValue("@top", toplamSayilanDeger);
                                // OUTPUT INSERTED.FisID returns the new id from the same
                                // statement, inside the transaction.
                                fisIdSon = Convert.ToInt32(cmdIns.ExecuteScalar());
                            }
                        }

                        // The grid's system and difference columns are not saved as shown; both
                        // are computed again below against the database.
                        foreach (DataRow row in dtKalemler.Rows)
                        {
                            string stokAdi = row["StokAdi"]?.ToString() ?? "";
                            string barkod = row["Barkod"]?.ToString() ?? "";
                            decimal sayilan = Convert.ToDecimal(row["SayilanMiktar"]);
                            decimal fiyat = Convert.ToDecimal(row["BirimFiyat"]);
                            // Example: count 2.5 at price 3.333 gives a line amount of 8.33.
                            decimal tutar = Math.Round(sayilan * fiyat, 2);

                            int stokId = row["StokID"] != DBNull.Value ? Convert.ToInt32(row["StokID"]) : 0;
                            // A line with no stock id gets a stock card found or created by name
                            // within the same transaction, so a failed save also leaves no new
                            // card behind.
                            if (stokId <= 0)
                            {
                                stokId = StokDepoServisi.StokIdBulVeyaOlustur(stokAdi, fiyat, 0m, barkod, con, tx);
                            }

                            // The system quantity is read again inside the transaction with
                            // exclusion id 0, so the slip's own movements, already deleted above,
                            // do not count. FarkMiktar is taken from this value, not from the
                            // grid. Example: system 12, counted 10 gives a 2-unit ÇIKIŞ movement.
                            decimal systemMevcut = StokDepoServisi.StokBakiyeGetir(stokId, depoId, con, tx, 0);
                            decimal farkMiktar = sayilan - systemMevcut;

                            int kalemId;
                            using (SqlCommand cmdKalem = new SqlCommand(@"
                            INSERT INTO dbo.FisKalemleri
                            (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar, DepoID, StokID, MevcutStok, FarkMiktar)
                            OUTPUT INSERTED.KalemID
                            VALUES
                            (@fid, @bar, @u, @mik, @bf, 0, 0, @tt, 0, @tt, @did, @sid, @mevcut, @fark)", con, tx))
                            {
                                cmdKalem.Parameters.AddWithValue("@fid", fisIdSon);
                                cmdKalem.Parameters.AddWithValue("@bar", barkod);
                                cmdKalem.Parameters.AddWithValue("@u", stokAdi);
                                cmdKalem.Parameters.AddWithValue("@mik", sayilan);
                                cmdKalem.Parameters.AddWithValue("@bf", fiyat);
                                cmdKalem.Parameters.AddWithValue("@tt", tutar);
                                cmdKalem.Parameters.AddWithValue("@did", depoId);
                                cmdKalem.Parameters.AddWithValue("@sid", stokId);
                                cmdKalem.Parameters.AddWithValue("@mevcut", systemMevcut);
                                cmdKalem.Parameters.AddWithValue("@fark", farkMiktar);
                                // The new line id is passed to the stock movement so each movement
                                // points at its line.
                                kalemId = Convert.ToInt32(cmdKalem.ExecuteScalar());
                            }

                            // A difference of zero writes a line but no stock movement.
                            if (farkMiktar > 0)
                            {
                                // Example: system 10 and count 12.5 at price 4 give a 2.5-unit
                                // GİRİŞ movement of 10.00 dated with the slip date.
                                decimal hTutar = Math.Round(farkMiktar * fiyat, 2);
                                StokDepoServisi.StokHareketiKaydet(
                                    stokId: stokId,
                                    depoId: depoId,
                                    hareketYonu: "GİRİŞ",
                                    hareketTipi: "Sayım Fazlası",
                                    miktar: farkMiktar,
                                    birimFiyat: fiyat,
                                    toplamTutar: hTutar,
                                    iskontoOrani: 0,
                                    fisId: fisIdSon,
                                    fisKalemId: kalemId,
                                    cariId: null,
                                    aciklama: $"Depo Sayım Fazlası ({fisNo} | Sistem: {systemMevcut:N2} -> Sayılan: {sayilan:N2})",
                                    kullaniciId: KullaniciSession.ID,
                                    con: con,
                                    tx: tx,
                                    sessionId: null,
                                    tarih: tarih
                                );
                            }
                            else if (farkMiktar < 0)
                            {
                                // A shortage is stored as a positive quantity with direction
                                // ÇIKIŞ, which the balance query subtracts.
                                decimal miktarAbs = Math.Abs(farkMiktar);
                                decimal hTutar = Math.Round(miktarAbs * fiyat, 2);
                                StokDepoServisi.StokHareketiKaydet(
                                    stokId: stokId,
                                    depoId: depoId,
                                    hareketYonu: "ÇIKIŞ",
                                    hareketTipi: "Sayım Eksiği",
                                    miktar: miktarAbs,
                                    birimFiyat: fiyat,
                                    toplamTutar: hTutar,
                                    iskontoOrani: 0,
                                    fisId: fisIdSon,
                                    fisKalemId: kalemId,
                                    cariId: null,
                                    aciklama: $"Depo Sayım Eksiği ({fisNo} | Sistem: {systemMevcut:N2} -> Sayılan: {sayilan:N2})",
                                    kullaniciId: KullaniciSession.ID,
                                    con: con,
                                    tx: tx,
                                    sessionId: null,
                                    tarih: tarih
                                );
                            }
                        }

                        // Eğer pencere Mobil Sayım'dan açıldıysa mobil oturumun durumunu ve işlenen fiş kimliğini güncelle
                        if (_bagliMobilSayimId > 0)
                        {
                            // The SQL text depends on the backend because the current-time
                            // function differs between SQLite and SQL Server.
                            using (SqlCommand cmdMobilUpd = new SqlCommand(
                                DatabaseHelper.IsSqlite
                                ? "UPDATE tblMobilSayimlari SET Durum = 'İşlendi', IslenenFisID = @fid, IslemTarihi = datetime('now', 'localtime') WHERE SayimID = @mid"
                                : "UPDATE tblMobilSayimlari SET Durum = 'İşlendi', IslenenFisID = @fid, IslemTarihi = GETDATE() WHERE SayimID = @mid", con, tx))
                            {
                                cmdMobilUpd.Parameters.AddWithValue("@fid", fisIdSon);
                                cmdMobilUpd.Parameters.AddWithValue("@mid", _bagliMobilSayimId);
                                cmdMobilUpd.ExecuteNonQuery();
                            }
                            Logger.Kaydet("Mobil Sayım İşleme", "Depo Sayım Fişi", $"Mobil Sayım #{_bagliMobilSayimId} başarıyla Depo Sayım Fişine dönüştürüldü (FişID: {fisIdSon}).");
                        }

                        // Nothing above is kept unless this commit runs; an exception leaves the
                        // transaction uncommitted and it is rolled back when disposed.
                        tx.Commit();
                    }
                }

                // Logged after the commit, so a failed save leaves no log entry.
                Logger.Kaydet("Depo Sayımı", "Depo Sayım Fişi", $"{depoAdi} sayım fişi kaydedildi. Fiş No: {fisNo}, Kalem: {toplamKalem}, Fazla: +{toplamFazla:N2}, Eksik: -{toplamEksik:N2}");
                SayimDegisti?.Invoke(this, EventArgs.Empty);

                // Printing happens only when the save came from the print menu.
                if (yazdir) GridExportYardimcisi.Yazdir(gcKalemler, gvKalemler, depoAdi + " - Depo Sayım Tutanağı (" + fisNo + ")");

                XtraMessageBox.Show(eskiMobilBaglanti ? $"Mobil sayım fişi ({mobilEtiket}) onaylanarak '{fisNo}' numaralı Depo Sayım Fişi olarak kaydedildi ve '{depoAdi}' stokları güncellendi." : $"Depo sayım fişi ({fisNo}) başarıyla kaydedildi ve '{depoAdi}' stokları güncellendi.", "Sayım Tamamlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // A modal caller gets OK; a mobile-linked window closes; otherwise a fresh slip
                // opens on the same depot.
                if (this.Modal) { this.DialogResult = DialogResult.OK; this.Close(); }
                else if (eskiMobilBaglanti) { this.Close(); }
                else { YeniFisHazirla(depoId); }
            }
            catch (Exception ex) { XtraMessageBox.Show("Sayım fişi kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// The depot name and slip number are read when the button is clicked and used in every
        /// report title in the menu.
        /// </summary>
        private void BtnYazdir_Click(object sender, EventArgs e)
        {
            string depoAdi = lueDepo.Text; string fisNo = txtFisNo.Text.Trim();

            var items = new (string text, string icon, Action act, bool bold, Color? color)[]
            {
                ("Sayım Tutanağı Yazdır / Önizle", "actions/print", () => GridExportYardimcisi.Yazdir(gcKalemler, gvKalemler, depoAdi + " - Depo Sayım Tutanağı (" + fisNo + ")"), true, null),
                ("Sadece Fark Olanları Yazdır", "actions/filter", () => { 
                    // The user's filter is put back even if printing fails.
                    string originalFilter = gvKalemler.ActiveFilterString;
                    try {
                        gvKalemler.ActiveFilterString = "[FarkMiktar] <> 0";
                        GridExportYardimcisi.Yazdir(gcKalemler, gvKalemler, depoAdi + " - Sayım Fark Raporu (" + fisNo + ")");
                    } finally {
                        gvKalemler.ActiveFilterString = originalFilter;
                    }
                }, false, null),
                ("Excel / PDF Olarak Dışa Aktar", "export/exporttoxlsx", () => GridExportYardimcisi.ExportGrid(gcKalemler, "DepoSayim_" + fisNo), false, null),
                ("Kaydet ve Tutanağı Yazdır", "actions/apply", () => { if (!_saltOkunur) Kaydet(true); }, true, Color.FromArgb(22, 101, 52))
            };

            AcilirButonMenusuGoster(btnYazdir, items);
        }

        /// <summary>
        /// Builds a single popup menu once and shows it for right-clicks on rows and empty grid
        /// space.
        /// </summary>
        private void SetupContextMenu()
        {
            DevExpress.Utils.Menu.DXPopupMenu menu = new DevExpress.Utils.Menu.DXPopupMenu();
            var itemBarkodEkle = new DevExpress.Utils.Menu.DXMenuItem("Hızlı Barkod Okuyucu ile Ekle [F8]", (s, e) => BtnBarkodOkuyucu_Click(s, e));
            itemBarkodEkle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/barcode") ?? MenuIconHelper.GetSvgImage("actions/add");

            var itemStokSec = new DevExpress.Utils.Menu.DXMenuItem("Stok Rehberinden Ürün Seç [F9]", (s, e) => BtnStokRehberi_Click(s, e));
            itemStokSec.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/search");

            // Example: a system balance of −3 sets the count to 0, giving difference +3; a balance
            // of 5 sets 5 and difference 0.
            var itemMevcuda = new DevExpress.Utils.Menu.DXMenuItem("Seçili Satırı Sistem Stoğuna Eşitle", (s, e) => { if (_saltOkunur || gvKalemler.FocusedRowHandle < 0) return; var row = gvKalemler.GetDataRow(gvKalemler.FocusedRowHandle); if (row != null) { decimal sistem = row["MevcutStok"] != DBNull.Value ? Convert.ToDecimal(row["MevcutStok"]) : 0; row["SayilanMiktar"] = Math.Max(0, sistem); SatirHesapla(row); HesaplaGenelOzet(); } }) { BeginGroup = true };
            itemMevcuda.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");

            var itemSadeceFarklari = new DevExpress.Utils.Menu.DXMenuItem("Fark Olmayan (Tam / Eşit) Satırları Listeden Çıkar", (s, e) =>
            {
                if (_saltOkunur) return;
                // Runs backwards so deleting does not shift rows still to be visited. A row with
                // no stored difference counts as 0 and is removed.
                for (int i = dtKalemler.Rows.Count - 1; i >= 0; i--)
                {
                    if (dtKalemler.Rows[i].RowState == DataRowState.Deleted) continue;
                    decimal f = dtKalemler.Rows[i]["FarkMiktar"] != DBNull.Value ? Convert.ToDecimal(dtKalemler.Rows[i]["FarkMiktar"]) : 0;
                    if (f == 0) dtKalemler.Rows[i].Delete();
                }
                // AcceptChanges removes the deleted rows from the table so counts and totals no
                // longer see them.
                dtKalemler.AcceptChanges();
                HesaplaGenelOzet();
            });
            itemSadeceFarklari.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/filter");

            var itemDelRow = new DevExpress.Utils.Menu.DXMenuItem("Seçili Satırı Sil [Del]", (s, e) => { if (!_saltOkunur) SeciliSatiriSil(); }) { BeginGroup = true };
            itemDelRow.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");

            // Asks only when rows exist; Clear keeps the bound table instance.
            var itemClearAll = new DevExpress.Utils.Menu.DXMenuItem("Tüm Listeyi Temizle", (s, e) => { if (_saltOkunur) return; if (dtKalemler.Rows.Count > 0) { if (XtraMessageBox.Show("Listedeki tüm satırlar temizlensin mi?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) { dtKalemler.Clear(); HesaplaGenelOzet(); } } });
            itemClearAll.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");

            // Saves under the same key that Load restores and FormClosing writes.
            var itemSaveLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, e) => { GridLayoutHelper.SaveLayout(gvKalemler, this.Name, "gvSayimKalemler"); XtraMessageBox.Show("Tablo görünümü kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); }) { BeginGroup = true };
            itemSaveLayout.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/save");

            var itemResetLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, e) => { GridLayoutHelper.ResetLayout(gvKalemler, this.Name, "gvSayimKalemler"); XtraMessageBox.Show("Tablo görünümü sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); });
            itemResetLayout.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/reset");

            menu.Items.Add(itemBarkodEkle); menu.Items.Add(itemStokSec); menu.Items.Add(itemMevcuda); menu.Items.Add(itemSadeceFarklari); menu.Items.Add(itemDelRow); menu.Items.Add(itemClearAll); menu.Items.Add(itemSaveLayout); menu.Items.Add(itemResetLayout);

            // The custom menu replaces the grid menu on rows and empty space; column headers keep
            // the default menu.
            gvKalemler.PopupMenuShowing += (s, e) => { if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn) { e.Allow = false; MenuIconHelper.ShowMenu(menu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcKalemler, e.Point); } };
        }

        /// <summary>
        /// The drop-down opens upward by its own height, above the button. Height = (36 + 2) per
        /// item + 6. Example: 5 items give 196 px.
        /// </summary>
        private void AcilirButonMenusuGoster(SimpleButton kaynakButon, params (string text, string icon, Action act, bool bold, Color? color)[] maddeler)
        {
            // Nothing is shown for a missing button or an empty list.
            if (kaynakButon == null || maddeler == null || maddeler.Length == 0) return;

            ToolStripDropDown dropDown = new ToolStripDropDown
            {
                AutoClose = true,
                DropShadowEnabled = true,
                Padding = Padding.Empty,
                Margin = Padding.Empty
            };

            int itemH = 36;
            // The menu is at least 335 pixels wide, and wider when the button is.
            int w = Math.Max(335, kaynakButon.Width);
            int h = (itemH + 2) * maddeler.Length + 6;

            PanelControl container = new PanelControl
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple,
                Size = new Size(w, h),
                Padding = new Padding(3)
            };

            // Items start inside the container's 3-pixel padding and are stacked with a 2-pixel
            // gap.
            int y = 3;
            foreach (var m in maddeler)
            {
                SimpleButton dxBtn = new SimpleButton
                {
                    Text = "  " + m.text,
                    Location = new Point(3, y),
                    Size = new Size(w - 6, itemH)
                };
                dxBtn.Appearance.Font = new Font("Segoe UI", 9.25f, m.bold ? FontStyle.Bold : FontStyle.Regular);
                dxBtn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                dxBtn.Appearance.Options.UseFont = true;
                dxBtn.Appearance.Options.UseTextOptions = true;

                if (m.color.HasValue)
                {
                    dxBtn.Appearance.ForeColor = m.color.Value;
                    dxBtn.Appearance.Options.UseForeColor = true;
                }

                if (!string.IsNullOrEmpty(m.icon))
                {
                    dxBtn.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage(m.icon);
                    dxBtn.ImageOptions.SvgImageSize = new Size(16, 16);
                }

                // Copying the action to a local gives each button's handler its own item action.
                var act = m.act;
                dxBtn.Click += (s, ev) =>
                {
                    // The drop-down closes before the action runs, so any dialog the action opens
                    // is not covered by it.
                    dropDown.Close();
                    act?.Invoke();
                };
                container.Controls.Add(dxBtn);
                y += itemH + 2;
            }

            ToolStripControlHost host = new ToolStripControlHost(container)
            {
                Padding = Padding.Empty,
                Margin = Padding.Empty
            };
            dropDown.Items.Add(host);

            // A negative y offset equal to the menu height places the menu directly above the
            // button.
            dropDown.Show(kaynakButon, new Point(0, -h));
        }

        /// <summary>
        /// F2, F8 and F9 are ignored in read-only mode. F2 saves even while a cell is being edited,
        /// because Kaydet closes the editor first.
        /// </summary>
        private void FrmDepoSayimFisi_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form only when no cell is being edited, so while editing it
            // cancels the edit instead.
            if (e.KeyCode == Keys.F2 && !_saltOkunur) { e.Handled = true; Kaydet(false); }
            else if (e.KeyCode == Keys.F8 && !_saltOkunur) { e.Handled = true; BtnBarkodOkuyucu_Click(sender, e); }
            else if (e.KeyCode == Keys.F9 && !_saltOkunur) { e.Handled = true; BtnStokRehberi_Click(sender, e); }
            else if (e.KeyCode == Keys.Escape && !gvKalemler.IsEditing) { e.Handled = true; Close(); }
        }

        /// <summary>
        /// Disposes the designer container, if one was set, before the base form releases the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control. The grid columns bind by FieldName to the table's
        /// column names, and the stock picker stores StokAdi as its value, which is why
        /// CellValueChanged matches cards by name. Both spin editors have a minimum of 0, and
        /// KeyPreview is turned on for the form's shortcut keys.
        /// </summary>
        private void InitializeComponent()
        {
            pnlMaster = new PanelControl();
            lblDepo = new LabelControl();
            lueDepo = new LookUpEdit();
            lblFisNo = new LabelControl();
            txtFisNo = new ButtonEdit();
            lblBarkod = new LabelControl();
            txtBarkod = new ButtonEdit();
            lblTarih = new LabelControl();
            deTarih = new DateEdit();
            lblAciklama = new LabelControl();
            txtGenelAciklama = new TextEdit();
            chkSifirFarkGizle = new CheckEdit();
            gcKalemler = new DevExpress.XtraGrid.GridControl();
            gvKalemler = new GridView();
            colBarkod = new GridColumn();
            colStokKodu = new GridColumn();
            colStokAdi = new GridColumn();
            colBirim = new GridColumn();
            colMevcutStok = new GridColumn();
            colSayilanMiktar = new GridColumn();
            colFarkMiktar = new GridColumn();
            colDurum = new GridColumn();
            colBirimFiyat = new GridColumn();
            colSayilanTutar = new GridColumn();
            colFarkTutari = new GridColumn();
            colSil = new GridColumn();
            repoStok = new RepositoryItemSearchLookUpEdit();
            repoStokView = new GridView();
            repoSpinSayilan = new RepositoryItemSpinEdit();
            repoSpinFiyat = new RepositoryItemSpinEdit();
            repoBtnSil = new RepositoryItemButtonEdit();
            pnlAlt = new PanelControl();
            gcFarkOzeti = new GroupControl();
            lblFazla = new LabelControl();
            txtFazlaTutar = new TextEdit();
            lblEksik = new LabelControl();
            txtEksikTutar = new TextEdit();
            lblKalemDurum = new LabelControl();
            txtKalemDurumOzeti = new TextEdit();
            lblNetFark = new LabelControl();
            txtNetFarkTutari = new TextEdit();
            gcEnvanterToplam = new GroupControl();
            lblSistemTop = new LabelControl();
            txtSistemToplamMiktar = new TextEdit();
            lblSayilanTop = new LabelControl();
            txtSayilanToplamMiktar = new TextEdit();
            lblMiktarFarkTop = new LabelControl();
            txtNetMiktarFarki = new TextEdit();
            lblEnvanterDeger = new LabelControl();
            txtEnvanterDegeri = new TextEdit();
            pnlButonlar = new PanelControl();
            btnBarkodOkuyucu = new SimpleButton();
            btnStokRehberi = new SimpleButton();
            btnYazdir = new SimpleButton();
            btnYeniFis = new SimpleButton();
            btnDetayGetir = new SimpleButton();
            btnFisiSil = new SimpleButton();
            btnFisBitti = new SimpleButton();
            btnKapat = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)pnlMaster).BeginInit();
            pnlMaster.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lueDepo.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtFisNo.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtBarkod.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deTarih.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deTarih.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtGenelAciklama.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkSifirFarkGizle.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcKalemler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvKalemler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoStok).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoStokView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoSpinSayilan).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoSpinFiyat).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoBtnSil).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlAlt).BeginInit();
            pnlAlt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcFarkOzeti).BeginInit();
            gcFarkOzeti.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtFazlaTutar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtEksikTutar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtKalemDurumOzeti.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtNetFarkTutari.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcEnvanterToplam).BeginInit();
            gcEnvanterToplam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtSistemToplamMiktar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtSayilanToplamMiktar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtNetMiktarFarki.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtEnvanterDegeri.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlButonlar).BeginInit();
            pnlButonlar.SuspendLayout();
            SuspendLayout();
            // 
            // pnlMaster
            // 
            pnlMaster.Dock = DockStyle.Top;
            pnlMaster.Location = new Point(0, 0);
            pnlMaster.Name = "pnlMaster";
            pnlMaster.Size = new Size(1060, 78);
            pnlMaster.Controls.Add(lblDepo);
            pnlMaster.Controls.Add(lueDepo);
            pnlMaster.Controls.Add(lblFisNo);
            pnlMaster.Controls.Add(txtFisNo);
            pnlMaster.Controls.Add(lblBarkod);
            pnlMaster.Controls.Add(txtBarkod);
            pnlMaster.Controls.Add(lblTarih);
            pnlMaster.Controls.Add(deTarih);
            pnlMaster.Controls.Add(lblAciklama);
            pnlMaster.Controls.Add(txtGenelAciklama);
            pnlMaster.Controls.Add(chkSifirFarkGizle);
            // 
            // lblDepo
            // 
            lblDepo.Text = "Sayım Deposu:";
            lblDepo.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            lblDepo.Appearance.Options.UseFont = true;
            lblDepo.Location = new Point(16, 15);
            // 
            // lueDepo
            // 
            lueDepo.Location = new Point(108, 12);
            lueDepo.Name = "lueDepo";
            lueDepo.Size = new Size(240, 22);
            lueDepo.Properties.NullText = "Depo Seçiniz...";
            lueDepo.Properties.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            lueDepo.Properties.Appearance.Options.UseFont = true;
            // 
            // lblFisNo
            // 
            lblFisNo.Text = "Fiş No:";
            lblFisNo.Location = new Point(365, 15);
            // 
            // txtFisNo
            // 
            txtFisNo.Location = new Point(415, 12);
            txtFisNo.Name = "txtFisNo";
            txtFisNo.Size = new Size(185, 22);
            txtFisNo.Properties.Buttons.Clear();
            txtFisNo.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis) { ToolTip = "Kayıtlı Sayım Fişlerini Aç / Seç" });
            // 
            // lblBarkod
            // 
            lblBarkod.Text = "Hızlı Barkod:";
            lblBarkod.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            lblBarkod.Appearance.ForeColor = Color.FromArgb(30, 64, 175);
            lblBarkod.Appearance.Options.UseFont = true;
            lblBarkod.Appearance.Options.UseForeColor = true;
            lblBarkod.Location = new Point(618, 15);
            // 
            // txtBarkod
            // 
            txtBarkod.Location = new Point(700, 11);
            txtBarkod.Name = "txtBarkod";
            txtBarkod.Size = new Size(344, 24);
            txtBarkod.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtBarkod.Properties.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            txtBarkod.Properties.Appearance.Options.UseFont = true;
            txtBarkod.Properties.NullValuePrompt = "Barkod / stok kodu okutun ve Enter'a basın (+1)...";
            txtBarkod.Properties.NullValuePromptShowForEmptyValue = true;
            txtBarkod.Properties.Buttons.Clear();
            txtBarkod.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Plus) { ToolTip = "Barkodu Ekle (Enter)" });
            // 
            // lblTarih
            // 
            lblTarih.Text = "Tarih:";
            lblTarih.Location = new Point(16, 46);
            // 
            // deTarih
            // 
            deTarih.Location = new Point(108, 43);
            deTarih.Name = "deTarih";
            deTarih.Size = new Size(145, 22);
            deTarih.Properties.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
            deTarih.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            deTarih.Properties.EditFormat.FormatString = "dd.MM.yyyy HH:mm";
            deTarih.Properties.EditFormat.FormatType = FormatType.DateTime;
            deTarih.Properties.Mask.EditMask = "dd.MM.yyyy HH:mm";
            // 
            // lblAciklama
            // 
            lblAciklama.Text = "Açıklama:";
            lblAciklama.Location = new Point(365, 46);
            // 
            // txtGenelAciklama
            // 
            txtGenelAciklama.Location = new Point(415, 43);
            txtGenelAciklama.Name = "txtGenelAciklama";
            txtGenelAciklama.Size = new Size(415, 22);
            txtGenelAciklama.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtGenelAciklama.Properties.NullValuePrompt = "Sayım açıklaması / tutanak notu...";
            txtGenelAciklama.Properties.NullValuePromptShowForEmptyValue = true;
            // 
            // chkSifirFarkGizle
            // 
            chkSifirFarkGizle.Location = new Point(845, 43);
            chkSifirFarkGizle.Name = "chkSifirFarkGizle";
            chkSifirFarkGizle.Size = new Size(205, 22);
            chkSifirFarkGizle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkSifirFarkGizle.Properties.Caption = "Sadece Fark Olanları Göster";
            chkSifirFarkGizle.Properties.Appearance.Font = new Font("Segoe UI", 8.75f);
            chkSifirFarkGizle.Properties.Appearance.Options.UseFont = true;
            // 
            // gcKalemler
            // 
            gcKalemler.Dock = DockStyle.Fill;
            gcKalemler.Location = new Point(0, 78);
            gcKalemler.MainView = gvKalemler;
            gcKalemler.Name = "gcKalemler";
            gcKalemler.Size = new Size(1060, 360);
            gcKalemler.RepositoryItems.AddRange(new RepositoryItem[] { repoStok, repoSpinSayilan, repoSpinFiyat, repoBtnSil });
            gcKalemler.ViewCollection.AddRange(new BaseView[] { gvKalemler });
            // 
            // gvKalemler
            // 
            gvKalemler.GridControl = gcKalemler;
            gvKalemler.Name = "gvKalemler";
            gvKalemler.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
            gvKalemler.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
            gvKalemler.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gvKalemler.OptionsView.ShowGroupPanel = false;
            gvKalemler.OptionsView.ShowFooter = false;
            gvKalemler.OptionsNavigation.EnterMoveNextColumn = false;
            gvKalemler.RowHeight = 26;
            gvKalemler.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            gvKalemler.Appearance.HeaderPanel.Options.UseFont = true;
            gvKalemler.Appearance.Row.Font = new Font("Segoe UI", 9.25f);
            gvKalemler.Appearance.Row.Options.UseFont = true;
            // 
            // repoStok
            // 
            repoStok.AutoHeight = false;
            repoStok.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            repoStok.DisplayMember = "StokAdi";
            repoStok.ValueMember = "StokAdi";
            repoStok.NullText = "Ürün / Stok Seçiniz...";
            repoStok.PopupView = repoStokView;
            repoStok.PopupFormMinSize = new Size(620, 340);
            // 
            // repoStokView
            // 
            repoStokView.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            repoStokView.Name = "repoStokView";
            repoStokView.OptionsSelection.EnableAppearanceFocusedCell = false;
            repoStokView.OptionsView.ShowAutoFilterRow = true;
            repoStokView.OptionsView.ShowGroupPanel = false;
            // 
            // repoSpinSayilan
            // 
            repoSpinSayilan.AutoHeight = false;
            repoSpinSayilan.IsFloatValue = true;
            repoSpinSayilan.MinValue = 0m;
            repoSpinSayilan.MaxValue = 999999999m;
            repoSpinSayilan.Mask.EditMask = "N2";
            repoSpinSayilan.Mask.UseMaskAsDisplayFormat = false;
            // 
            // repoSpinFiyat
            // 
            repoSpinFiyat.AutoHeight = false;
            repoSpinFiyat.IsFloatValue = true;
            repoSpinFiyat.MinValue = 0m;
            repoSpinFiyat.MaxValue = 999999999m;
            repoSpinFiyat.Mask.EditMask = "N2";
            // 
            // repoBtnSil
            // 
            repoBtnSil.AutoHeight = false;
            repoBtnSil.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Delete) });
            repoBtnSil.TextEditStyle = TextEditStyles.HideTextEditor;
            // 
            // colBarkod
            // 
            colBarkod.Caption = "Barkod";
            colBarkod.FieldName = "Barkod";
            colBarkod.Name = "colBarkod";
            colBarkod.OptionsColumn.AllowEdit = false;
            colBarkod.Visible = true;
            colBarkod.VisibleIndex = 0;
            colBarkod.Width = 105;
            // 
            // colStokKodu
            // 
            colStokKodu.Caption = "Stok Kodu";
            colStokKodu.FieldName = "StokKodu";
            colStokKodu.Name = "colStokKodu";
            colStokKodu.OptionsColumn.AllowEdit = false;
            colStokKodu.Visible = true;
            colStokKodu.VisibleIndex = 1;
            colStokKodu.Width = 90;
            // 
            // colStokAdi
            // 
            colStokAdi.Caption = "Ürün / Stok Adı";
            colStokAdi.FieldName = "StokAdi";
            colStokAdi.Name = "colStokAdi";
            colStokAdi.ColumnEdit = repoStok;
            colStokAdi.Visible = true;
            colStokAdi.VisibleIndex = 2;
            colStokAdi.Width = 230;
            // 
            // colBirim
            // 
            colBirim.Caption = "Birim";
            colBirim.FieldName = "Birim";
            colBirim.Name = "colBirim";
            colBirim.OptionsColumn.AllowEdit = false;
            colBirim.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            colBirim.AppearanceCell.Options.UseTextOptions = true;
            colBirim.Visible = true;
            colBirim.VisibleIndex = 3;
            colBirim.Width = 60;
            // 
            // colMevcutStok
            // 
            colMevcutStok.Caption = "Sistem Stok";
            colMevcutStok.FieldName = "MevcutStok";
            colMevcutStok.Name = "colMevcutStok";
            colMevcutStok.DisplayFormat.FormatType = FormatType.Numeric;
            colMevcutStok.DisplayFormat.FormatString = "#,##0.##";
            colMevcutStok.OptionsColumn.AllowEdit = false;
            colMevcutStok.Visible = true;
            colMevcutStok.VisibleIndex = 4;
            colMevcutStok.Width = 90;
            // 
            // colSayilanMiktar
            // 
            colSayilanMiktar.Caption = "Sayılan Miktar";
            colSayilanMiktar.FieldName = "SayilanMiktar";
            colSayilanMiktar.Name = "colSayilanMiktar";
            colSayilanMiktar.ColumnEdit = repoSpinSayilan;
            colSayilanMiktar.DisplayFormat.FormatType = FormatType.Numeric;
            colSayilanMiktar.DisplayFormat.FormatString = "#,##0.##";
            colSayilanMiktar.Visible = true;
            colSayilanMiktar.VisibleIndex = 5;
            colSayilanMiktar.Width = 100;
            // 
            // colFarkMiktar
            // 
            colFarkMiktar.Caption = "Sayım Farkı";
            colFarkMiktar.FieldName = "FarkMiktar";
            colFarkMiktar.Name = "colFarkMiktar";
            colFarkMiktar.DisplayFormat.FormatType = FormatType.Numeric;
            colFarkMiktar.DisplayFormat.FormatString = "+#,##0.##;-#,##0.##;0";
            colFarkMiktar.OptionsColumn.AllowEdit = false;
            colFarkMiktar.Visible = true;
            colFarkMiktar.VisibleIndex = 6;
            colFarkMiktar.Width = 88;
            // 
            // colDurum
            // 
            colDurum.Caption = "Sayım Durumu";
            colDurum.FieldName = "Durum";
            colDurum.Name = "colDurum";
            colDurum.OptionsColumn.AllowEdit = false;
            colDurum.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            colDurum.AppearanceCell.Options.UseTextOptions = true;
            colDurum.Visible = true;
            colDurum.VisibleIndex = 7;
            colDurum.Width = 115;
            // 
            // colBirimFiyat
            // 
            colBirimFiyat.Caption = "Birim Maliyet";
            colBirimFiyat.FieldName = "BirimFiyat";
            colBirimFiyat.Name = "colBirimFiyat";
            colBirimFiyat.ColumnEdit = repoSpinFiyat;
            colBirimFiyat.DisplayFormat.FormatType = FormatType.Numeric;
            colBirimFiyat.DisplayFormat.FormatString = "#,##0.00";
            colBirimFiyat.Visible = true;
            colBirimFiyat.VisibleIndex = 8;
            colBirimFiyat.Width = 88;
            // 
            // colSayilanTutar
            // 
            colSayilanTutar.Caption = "Sayılan Değer";
            colSayilanTutar.FieldName = "SayilanTutar";
            colSayilanTutar.Name = "colSayilanTutar";
            colSayilanTutar.DisplayFormat.FormatType = FormatType.Numeric;
            colSayilanTutar.DisplayFormat.FormatString = "#,##0.00";
            colSayilanTutar.OptionsColumn.AllowEdit = false;
            colSayilanTutar.Visible = true;
            colSayilanTutar.VisibleIndex = 9;
            colSayilanTutar.Width = 95;
            // 
            // colFarkTutari
            // 
            colFarkTutari.Caption = "Fark Tutarı";
            colFarkTutari.FieldName = "FarkTutari";
            colFarkTutari.Name = "colFarkTutari";
            colFarkTutari.DisplayFormat.FormatType = FormatType.Numeric;
            colFarkTutari.DisplayFormat.FormatString = "+#,##0.00;-#,##0.00;0.00";
            colFarkTutari.OptionsColumn.AllowEdit = false;
            colFarkTutari.Visible = true;
            colFarkTutari.VisibleIndex = 10;
            colFarkTutari.Width = 95;
            // 
            // colSil
            // 
            colSil.Caption = "Sil";
            colSil.FieldName = "Sil";
            colSil.Name = "colSil";
            colSil.ColumnEdit = repoBtnSil;
            colSil.OptionsColumn.FixedWidth = true;
            colSil.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            colSil.Visible = true;
            colSil.VisibleIndex = 11;
            colSil.Width = 40;
            gvKalemler.Columns.AddRange(new GridColumn[] { colBarkod, colStokKodu, colStokAdi, colBirim, colMevcutStok, colSayilanMiktar, colFarkMiktar, colDurum, colBirimFiyat, colSayilanTutar, colFarkTutari, colSil });
            // 
            // pnlAlt
            // 
            pnlAlt.Dock = DockStyle.Bottom;
            pnlAlt.Location = new Point(0, 438);
            pnlAlt.Name = "pnlAlt";
            pnlAlt.Size = new Size(1060, 116);
            pnlAlt.Controls.Add(gcFarkOzeti);
            pnlAlt.Controls.Add(gcEnvanterToplam);
            pnlAlt.Controls.Add(lblNetFark);
            pnlAlt.Controls.Add(txtNetFarkTutari);
            // 
            // gcFarkOzeti
            // 
            gcFarkOzeti.Dock = DockStyle.Left;
            gcFarkOzeti.Location = new Point(2, 2);
            gcFarkOzeti.Name = "gcFarkOzeti";
            gcFarkOzeti.Size = new Size(295, 112);
            gcFarkOzeti.Text = "Sayım Fark Özeti";
            gcFarkOzeti.Controls.Add(lblFazla);
            gcFarkOzeti.Controls.Add(txtFazlaTutar);
            gcFarkOzeti.Controls.Add(lblEksik);
            gcFarkOzeti.Controls.Add(txtEksikTutar);
            gcFarkOzeti.Controls.Add(lblKalemDurum);
            gcFarkOzeti.Controls.Add(txtKalemDurumOzeti);
            // 
            // lblFazla
            // 
            lblFazla.Text = "Sayım Fazlası (+):";
            lblFazla.Location = new Point(12, 30);
            // 
            // txtFazlaTutar
            // 
            txtFazlaTutar.Location = new Point(112, 27);
            txtFazlaTutar.Size = new Size(170, 20);
            txtFazlaTutar.Properties.ReadOnly = true;
            txtFazlaTutar.Properties.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
            txtFazlaTutar.Properties.Appearance.Font = new Font("Segoe UI", 8.75f, FontStyle.Bold);
            txtFazlaTutar.Properties.Appearance.Options.UseForeColor = true;
            txtFazlaTutar.Properties.Appearance.Options.UseFont = true;
            // 
            // lblEksik
            // 
            lblEksik.Text = "Sayım Eksiği (-):";
            lblEksik.Location = new Point(12, 55);
            // 
            // txtEksikTutar
            // 
            txtEksikTutar.Location = new Point(112, 52);
            txtEksikTutar.Size = new Size(170, 20);
            txtEksikTutar.Properties.ReadOnly = true;
            txtEksikTutar.Properties.Appearance.ForeColor = Color.FromArgb(185, 28, 28);
            txtEksikTutar.Properties.Appearance.Font = new Font("Segoe UI", 8.75f, FontStyle.Bold);
            txtEksikTutar.Properties.Appearance.Options.UseForeColor = true;
            txtEksikTutar.Properties.Appearance.Options.UseFont = true;
            // 
            // lblKalemDurum
            // 
            lblKalemDurum.Text = "Kalem Dağılımı:";
            lblKalemDurum.Location = new Point(12, 80);
            // 
            // txtKalemDurumOzeti
            // 
            txtKalemDurumOzeti.Location = new Point(112, 77);
            txtKalemDurumOzeti.Size = new Size(170, 20);
            txtKalemDurumOzeti.Properties.ReadOnly = true;
            // 
            // lblNetFark
            // 
            lblNetFark.Text = "Net Sayım Farkı:";
            lblNetFark.Appearance.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            lblNetFark.Appearance.ForeColor = Color.FromArgb(30, 41, 59);
            lblNetFark.Appearance.Options.UseFont = true;
            lblNetFark.Appearance.Options.UseForeColor = true;
            lblNetFark.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblNetFark.Location = new Point(445, 84);
            // 
            // txtNetFarkTutari
            // 
            txtNetFarkTutari.Location = new Point(588, 80);
            txtNetFarkTutari.Name = "txtNetFarkTutari";
            txtNetFarkTutari.Size = new Size(165, 28);
            txtNetFarkTutari.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            txtNetFarkTutari.Properties.ReadOnly = true;
            txtNetFarkTutari.Properties.Appearance.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            txtNetFarkTutari.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            txtNetFarkTutari.Properties.Appearance.Options.UseFont = true;
            txtNetFarkTutari.Properties.Appearance.Options.UseTextOptions = true;
            // 
            // gcEnvanterToplam
            // 
            gcEnvanterToplam.Dock = DockStyle.Right;
            gcEnvanterToplam.Location = new Point(768, 2);
            gcEnvanterToplam.Name = "gcEnvanterToplam";
            gcEnvanterToplam.Size = new Size(290, 112);
            gcEnvanterToplam.Text = "Envanter Genel Toplamları";
            gcEnvanterToplam.Controls.Add(lblSistemTop);
            gcEnvanterToplam.Controls.Add(txtSistemToplamMiktar);
            gcEnvanterToplam.Controls.Add(lblSayilanTop);
            gcEnvanterToplam.Controls.Add(txtSayilanToplamMiktar);
            gcEnvanterToplam.Controls.Add(lblMiktarFarkTop);
            gcEnvanterToplam.Controls.Add(txtNetMiktarFarki);
            gcEnvanterToplam.Controls.Add(lblEnvanterDeger);
            gcEnvanterToplam.Controls.Add(txtEnvanterDegeri);
            // 
            // lblSistemTop
            // 
            lblSistemTop.Text = "Sistem Stok Top.:";
            lblSistemTop.Location = new Point(14, 25);
            // 
            // txtSistemToplamMiktar
            // 
            txtSistemToplamMiktar.Location = new Point(122, 22);
            txtSistemToplamMiktar.Size = new Size(154, 20);
            txtSistemToplamMiktar.Properties.ReadOnly = true;
            txtSistemToplamMiktar.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            txtSistemToplamMiktar.Properties.Appearance.Options.UseTextOptions = true;
            // 
            // lblSayilanTop
            // 
            lblSayilanTop.Text = "Sayılan Fiili Top.:";
            lblSayilanTop.Location = new Point(14, 47);
            // 
            // txtSayilanToplamMiktar
            // 
            txtSayilanToplamMiktar.Location = new Point(122, 44);
            txtSayilanToplamMiktar.Size = new Size(154, 20);
            txtSayilanToplamMiktar.Properties.ReadOnly = true;
            txtSayilanToplamMiktar.Properties.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            txtSayilanToplamMiktar.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            txtSayilanToplamMiktar.Properties.Appearance.Options.UseFont = true;
            txtSayilanToplamMiktar.Properties.Appearance.Options.UseTextOptions = true;
            // 
            // lblMiktarFarkTop
            // 
            lblMiktarFarkTop.Text = "Net Miktar Farkı:";
            lblMiktarFarkTop.Location = new Point(14, 69);
            // 
            // txtNetMiktarFarki
            // 
            txtNetMiktarFarki.Location = new Point(122, 66);
            txtNetMiktarFarki.Size = new Size(154, 20);
            txtNetMiktarFarki.Properties.ReadOnly = true;
            txtNetMiktarFarki.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            txtNetMiktarFarki.Properties.Appearance.Options.UseTextOptions = true;
            // 
            // lblEnvanterDeger
            // 
            lblEnvanterDeger.Text = "Envanter Değeri:";
            lblEnvanterDeger.Location = new Point(14, 91);
            // 
            // txtEnvanterDegeri
            // 
            txtEnvanterDegeri.Location = new Point(122, 88);
            txtEnvanterDegeri.Size = new Size(154, 20);
            txtEnvanterDegeri.Properties.ReadOnly = true;
            txtEnvanterDegeri.Properties.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            txtEnvanterDegeri.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            txtEnvanterDegeri.Properties.Appearance.Options.UseFont = true;
            txtEnvanterDegeri.Properties.Appearance.Options.UseTextOptions = true;
            // 
            // pnlButonlar
            // 
            pnlButonlar.Dock = DockStyle.Bottom;
            pnlButonlar.Location = new Point(0, 554);
            pnlButonlar.Name = "pnlButonlar";
            pnlButonlar.Padding = new Padding(4);
            pnlButonlar.Size = new Size(1060, 46);
            pnlButonlar.Controls.Add(btnYazdir);
            pnlButonlar.Controls.Add(btnStokRehberi);
            pnlButonlar.Controls.Add(btnBarkodOkuyucu);
            pnlButonlar.Controls.Add(btnYeniFis);
            pnlButonlar.Controls.Add(btnDetayGetir);
            pnlButonlar.Controls.Add(btnFisiSil);
            pnlButonlar.Controls.Add(btnFisBitti);
            pnlButonlar.Controls.Add(btnKapat);
            // 
            // btnBarkodOkuyucu
            // 
            btnBarkodOkuyucu.Dock = DockStyle.Left;
            btnBarkodOkuyucu.Name = "btnBarkodOkuyucu";
            btnBarkodOkuyucu.Size = new Size(150, 34);
            btnBarkodOkuyucu.Text = "Barkod Okuyucu [F8]";
            btnBarkodOkuyucu.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            btnBarkodOkuyucu.Appearance.Options.UseFont = true;
            // 
            // btnStokRehberi
            // 
            btnStokRehberi.Dock = DockStyle.Left;
            btnStokRehberi.Name = "btnStokRehberi";
            btnStokRehberi.Size = new Size(132, 34);
            btnStokRehberi.Text = "Stok Rehberi [F9]";
            // 
            // btnYazdir
            // 
            btnYazdir.Dock = DockStyle.Left;
            btnYazdir.Name = "btnYazdir";
            btnYazdir.Size = new Size(128, 34);
            btnYazdir.Text = "Yazdır / Tutanak ▲";
            // 
            // btnYeniFis
            // 
            btnYeniFis.Dock = DockStyle.Right;
            btnYeniFis.Name = "btnYeniFis";
            btnYeniFis.Size = new Size(95, 34);
            btnYeniFis.Text = "Yeni Fiş";
            // 
            // btnDetayGetir
            // 
            btnDetayGetir.Dock = DockStyle.Right;
            btnDetayGetir.Name = "btnDetayGetir";
            btnDetayGetir.Size = new Size(118, 34);
            btnDetayGetir.Text = "Detay Getir ▲";
            btnDetayGetir.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            btnDetayGetir.Appearance.Options.UseFont = true;
            // 
            // btnFisiSil
            // 
            btnFisiSil.Dock = DockStyle.Right;
            btnFisiSil.Name = "btnFisiSil";
            btnFisiSil.Size = new Size(92, 34);
            btnFisiSil.Text = "Fişi Sil";
            btnFisiSil.Appearance.ForeColor = Color.Crimson;
            btnFisiSil.Appearance.Options.UseForeColor = true;
            // 
            // btnFisBitti
            // 
            btnFisBitti.Dock = DockStyle.Right;
            btnFisBitti.Name = "btnFisBitti";
            btnFisBitti.Size = new Size(138, 34);
            btnFisBitti.Text = "Fiş Bitti [F2]";
            btnFisBitti.ButtonStyle = BorderStyles.HotFlat;
            btnFisBitti.Appearance.BackColor = Color.FromArgb(46, 125, 50);
            btnFisBitti.Appearance.ForeColor = Color.White;
            btnFisBitti.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            btnFisBitti.Appearance.Options.UseBackColor = true;
            btnFisBitti.Appearance.Options.UseForeColor = true;
            btnFisBitti.Appearance.Options.UseFont = true;
            // 
            // btnKapat
            // 
            btnKapat.Dock = DockStyle.Right;
            btnKapat.Name = "btnKapat";
            btnKapat.Size = new Size(98, 34);
            btnKapat.Text = "Kapat [Esc]";
            // 
            // frmDepoSayimFisi
            // 
            ClientSize = new Size(1060, 600);
            Controls.Add(gcKalemler);
            Controls.Add(pnlMaster);
            Controls.Add(pnlAlt);
            Controls.Add(pnlButonlar);
            KeyPreview = true;
            Name = "frmDepoSayimFisi";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Fiş Girişi - Depo Sayım Fişi";
            ((System.ComponentModel.ISupportInitialize)pnlMaster).EndInit();
            pnlMaster.ResumeLayout(false);
            pnlMaster.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)lueDepo.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtFisNo.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtBarkod.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deTarih.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deTarih.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtGenelAciklama.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkSifirFarkGizle.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcKalemler).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvKalemler).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoStok).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoStokView).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoSpinSayilan).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoSpinFiyat).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoBtnSil).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlAlt).EndInit();
            pnlAlt.ResumeLayout(false);
            pnlAlt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gcFarkOzeti).EndInit();
            gcFarkOzeti.ResumeLayout(false);
            gcFarkOzeti.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtFazlaTutar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtEksikTutar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtKalemDurumOzeti.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtNetFarkTutari.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcEnvanterToplam).EndInit();
            gcEnvanterToplam.ResumeLayout(false);
            gcEnvanterToplam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtSistemToplamMiktar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtSayilanToplamMiktar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtNetMiktarFarki.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtEnvanterDegeri.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlButonlar).EndInit();
            pnlButonlar.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

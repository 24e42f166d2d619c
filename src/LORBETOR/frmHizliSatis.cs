/*
 * A quick-sale till screen: it restores the user's saved preferences from
 * SistemParametreleri.Guncel, wires the form's button and editor events, loads active warehouses
 * into a lookup, and keeps the cart grid, cash box, showcase tile scale and a sideways-scrolled
 * category strip in step. The _yukleniyor flag stays true from the constructor until the Shown
 * event. Handlers that persist preferences or refresh the showcase check that flag, so restoring
 * settings neither writes them back nor starts refreshes. Preferences are saved through
 * KaydetSessiz as soon as they change, and again in GorunumuKaydet when the form closes. Cart
 * buttons act on the focused grid row, recompute its line total, and then refresh the sale totals.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmHizliSatis : DevExpress.XtraEditors.XtraForm
    {
        // ── Aktif cari bilgileri ──────────────────────────────────
        private int _seciliCariId = 0;
        /// <summary>
        /// The selected customer starts as id 0 with this walk-in label, and its balance and credit
        /// limit both start at zero.
        /// </summary>
        private string _seciliCariAdi = "Perakende Satış";
        private decimal _seciliCariBakiye = 0m;
        private decimal _seciliCariBorcLimiti = 0m;

        // ── Sepet toplamları ──────────────────────────────────────
        private decimal _genelToplam;
        /// <summary>
        /// Running figures for the current receipt; _genelToplam is also what the exact-amount
        /// banknote button writes into the cash box.
        /// </summary>
        private decimal _araToplam;
        private decimal _toplamKdv;
        private decimal _genelIskontoTutar;
        private int _toplamAdet;

        // ── Aktif depo ────────────────────────────────────────────
        private int _seciliDepoId = 1;

        // ── Geçerli fiş numarası ──────────────────────────────────
        private string _fisNo = "";

        // ── Hızlı ürün kategorileri ───────────────────────────────
        private string _aktifKategori = "Vitrin";

        // ── Vitrin ölçeği (%65-%175, kademeli) ────────────────────
        private int _vitrinOlcekYuzde = 100;

        // Kategori şeridi kaydırma uzaklığı (piksel)
        private int _katScrollOffset;

        // Açılış anında kayıtlı ayarlar (Load) geri yüklenirken olay zincirini tetikleme
        private bool _yukleniyor = true;

        // ── DevExpress Grafik Veri Tabloları ──────────────────────
        private DataTable _dtSepet = new DataTable();

        // ── Tile ölçeğine göre ölçülendirilmiş Font cache (_kartBicimle her çağrıda
        // font üretip temizlemesin — render pahalıydı)
        private readonly System.Collections.Generic.Dictionary<int,
            (Font Fiyat, Font Stok, Font Alt)> _tileFontCache = new();

        // ── Bekleyen Fişler (Part-Tempering / Fiş Bekletme) ───────
        private readonly System.Collections.Generic.List<BekleyenFisModel> _bekleyenFisler = new();

        // ── Form denetimleri ──────────────────────────────────────
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Control references filled by InitializeComponent; the constructor calls it before any
        /// other step touches them.
        /// </summary>
        private PanelControl pnlHeader;
        private TableLayoutPanel tlpHeader;
        private LabelControl lblCariKartBaslik;
        private SimpleButton btnMusteriDegistir;
        private SimpleButton btnMusteriTemizle;
        private LabelControl lblMusteriBakiye;
        private LabelControl lblDepoBaslik;
        private LookUpEdit lueDepo;
        private LabelControl lblGunlukCiro;
        private LabelControl lblFisNo;
        private LabelControl lblKasiyer;
        private LabelControl lblSaat;
        private SimpleButton btnBeklet;
        private SimpleButton btnSonSatislar;
        private SimpleButton btnIptal;
        private System.Windows.Forms.Timer timerSaat;
        private SplitContainerControl splitMain;
        private GroupControl grpSepet;
        private PanelControl pnlBarkod;
        private TableLayoutPanel tlpBarkodBar;
        private LabelControl lblCarpanBaslik;
        private SpinEdit spnHizliMiktar;
        private TextEdit txtBarkod;
        private SimpleButton btnUrunBul;
        private SimpleButton btnSepetTemizle;
        private GridControl gcSepet;
        private GridView gvSepet;
        private GridColumn colSira;
        private GridColumn colStokID;
        private GridColumn colBarkod;
        private GridColumn colStokAdi;
        private GridColumn colMiktar;
        private GridColumn colBirim;
        private GridColumn colBirimFiyat;
        private GridColumn colIskontoOrani;
        private GridColumn colKdvOrani;
        private GridColumn colToplamTutar;
        private GridColumn colSil;
        private RepositoryItemButtonEdit repoBtnSil;
        private PanelControl pnlCartToolbar;
        private TableLayoutPanel tlpCartToolbar;
        private SimpleButton btnMiktarArtir;
        private SimpleButton btnMiktarAzalt;
        private SimpleButton btnMiktar10;
        private SimpleButton btnSatirSil;
        private SimpleButton btnDuzHesap;
        private PanelControl pnlRight;
        private GroupControl grpHizliUrunler;
        private PanelControl pnlVitrinTop;
        private PanelControl pnlKategoriViewport;
        private FlowLayoutPanel flpKategoriler;
        private CheckButton btnKatVitrin;
        private CheckButton btnKatTumUrunler;
        private SimpleButton btnKatSola;
        private SimpleButton btnKatSaga;
        private PanelControl pnlVitrinSagBar;
        private SimpleButton btnTileBuyut;
        private LabelControl lblTileOlcek;
        private SimpleButton btnTileKucult;
        private SimpleButton btnTileSifirla;
        private SimpleButton btnHizliUrunAyar;
        private TileControl tileHizliUrunler;
        private TileGroup tileGroupHizli;
        private GroupControl grpTahsilat;
        private PanelControl pnlSummaryCard;
        private TableLayoutPanel tlpDigitalDisplay;
        private PanelControl pnlDigitalLeft;
        private LabelControl lblKalemBilgi;
        private LabelControl lblOzetDetay;
        private PanelControl pnlDigitalRight;
        private LabelControl lblGenelToplamBaslik;
        private LabelControl lblGenelToplamTutar;
        private PanelControl pnlCashInput;
        private TableLayoutPanel tlpCashRow;
        private LabelControl lblAlinanBaslik;
        private TextEdit txtAlinanPara;
        private SimpleButton btnBanknot10;
        private SimpleButton btnBanknot20;
        private SimpleButton btnBanknot50;
        private SimpleButton btnBanknot100;
        private SimpleButton btnBanknot200;
        private SimpleButton btnBanknotTam;
        private SimpleButton btnBanknotSifirla;
        private LabelControl lblParaUstuAmount;
        private LabelControl lblParaUstuDurum;
        private PanelControl pnlBottomChecks;
        private TableLayoutPanel tlpOptions;
        private CheckEdit chkFisYazdir;
        private CheckEdit chkYuklemeNoktasi;
        private PanelControl pnlActionButtons;
        private TableLayoutPanel tlpBottom;
        private SimpleButton btnNakit;
        private SimpleButton btnKrediKarti;
        private SimpleButton btnVeresiye;
        private SimpleButton btnParcali;


        public frmHizliSatis()
        {
            // The field already starts true, but setting it again makes the guard explicit: every
            // restore step below runs with persistence and refresh handlers suppressed until Shown
            // clears it.
            _yukleniyor = true;
            InitializeComponent();
            UygulaDevExpressIkonlar();

            // ── Kayıtlı ayarlar (kullanıcı tercihi, form kapanınca saklanır) ──
            var p = SistemParametreleri.Guncel;
            // A saved value of zero or less falls back to 100, and the result is clamped to
            // 65..175, so 0 becomes 100, 50 becomes 65 and 200 becomes 175.
            _vitrinOlcekYuzde = Math.Min(Math.Max(p.HizliSatisVitrinOlcekYuzde > 0 ? p.HizliSatisVitrinOlcekYuzde : 100, 65), 175);
            _aktifKategori = string.IsNullOrWhiteSpace(p.HizliSatisSonKategori) ? "Vitrin" : p.HizliSatisSonKategori;
            // The checkboxes are set before OlaylariBagla attaches their CheckedChanged handlers,
            // so restoring them saves nothing.
            chkFisYazdir.Checked = p.HizliSatisFisYazdirVarsayilan;
            chkYuklemeNoktasi.Checked = p.HizliSatisYuklemeNoktasiVarsayilan;

            // Handlers are attached before the warehouse lookup gets its value, so lueDepo's
            // EditValueChanged does fire then, but it returns early while _yukleniyor is true.
            OlaylariBagla();
            DepolariYukle();
            KategorileriYukle();
            InitializeSepetGrid();
            MusteriTemizle();
            YeniFisNoUret();
            // With kaydet false and loading still on, this only applies the clamped scale and
            // fills the showcase; it neither saves nor moves focus.
            VitrinOlcekUygula(_vitrinOlcekYuzde, false);
            GunlukCiroGuncelle();
            KasiyerBilgisiGuncelle();

            this.KeyDown += FrmHizliSatis_KeyDown;
            // Window bounds are restored on Load, and the splitter is restored later in Shown,
            // once ClientSize reflects the real window size.
            this.Load += (s, e) => GridLayoutHelper.RestoreFormBounds(this, null);
            this.Shown += FrmHizliSatis_Shown;
            // Preferences are also written on close, so a value that changed without going through
            // an immediate save is still kept.
            this.FormClosing += (s, e) => GorunumuKaydet();
        }

        private void FrmHizliSatis_Shown(object sender, EventArgs e)
        {
            try
            {
                // A saved splitter below 300 is ignored, and so is any value when the window is
                // 700 px wide or less. Otherwise it is capped so at least 320 px remain on the
                // right: saved 900 in a 1000 px client becomes 680.
                int kayitliSplitter = SistemParametreleri.Guncel.HizliSatisSplitterKonum;
                if (kayitliSplitter >= 300 && ClientSize.Width > 700)
                {
                    int maxOlasi = Math.Max(300, ClientSize.Width - 320);
                    splitMain.SplitterPosition = Math.Min(Math.Max(kayitliSplitter, 300), maxOlasi);
                }
            }
            catch { }

            // From here on, control events count as user actions and persist their values.
            _yukleniyor = false;
            KategoriKaydirmaButonlariniGuncelle();
            txtBarkod.Focus();
        }

        // ── Aktif görünüm / kullanıcı tercihlerini sistem parametrelerine yaz ──
        private void GorunumuKaydet()
        {
            // Every step is inside one try, so a failure while saving never stops the form from
            // closing; steps after the failing one are simply skipped.
            try
            {
                GridLayoutHelper.SaveLayout(gvSepet, this.Name, "gvSepet");
                GridLayoutHelper.SaveFormBounds(this, null);

                var p = SistemParametreleri.Guncel;
                p.HizliSatisVitrinOlcekYuzde = _vitrinOlcekYuzde;
                p.HizliSatisSonKategori = _aktifKategori;
                p.HizliSatisSonDepoId = _seciliDepoId;
                p.HizliSatisFisYazdirVarsayilan = chkFisYazdir.Checked;
                p.HizliSatisYuklemeNoktasiVarsayilan = chkYuklemeNoktasi.Checked;
                // Splitter sadece tam boyutta (gerçek layout) anlamlı — küçükte kenarlara kenetlenir
                if (ClientSize.Width > 700 && splitMain.SplitterPosition >= 260)
                    p.HizliSatisSplitterKonum = splitMain.SplitterPosition;
                SistemParametreleri.KaydetSessiz(p);
            }
            catch { }
        }

        private void UygulaDevExpressIkonlar()
        {
            // Icons are cosmetic, so any failure while looking one up is swallowed and the buttons
            // keep their designer look.
            try
            {
                // ── Üst bar ──
                btnMusteriDegistir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business-objects/bo_customer");
                btnMusteriDegistir.ImageOptions.SvgImageSize = new Size(16, 16);
                btnMusteriTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                btnMusteriTemizle.ImageOptions.SvgImageSize = new Size(14, 14);

                btnBeklet.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("scheduling/time");
                btnBeklet.ImageOptions.SvgImageSize = new Size(16, 16);
                btnSonSatislar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report");
                btnSonSatislar.ImageOptions.SvgImageSize = new Size(16, 16);
                btnIptal.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                btnIptal.ImageOptions.SvgImageSize = new Size(16, 16);

                // ── Sepet toolbar ──
                btnUrunBul.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/search");
                btnUrunBul.ImageOptions.SvgImageSize = new Size(16, 16);
                btnSepetTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/clear");
                btnSepetTemizle.ImageOptions.SvgImageSize = new Size(16, 16);

                btnMiktarArtir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                btnMiktarArtir.ImageOptions.SvgImageSize = new Size(16, 16);
                btnMiktarAzalt.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/remove");
                btnMiktarAzalt.ImageOptions.SvgImageSize = new Size(16, 16);
                btnSatirSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                btnSatirSil.ImageOptions.SvgImageSize = new Size(16, 16);

                btnDuzHesap.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/percentage");
                btnDuzHesap.ImageOptions.SvgImageSize = new Size(16, 16);
                btnHizliUrunAyar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("programming/ide");
                btnHizliUrunAyar.ImageOptions.SvgImageSize = new Size(16, 16);

                // ── Hızlı Ödeme Paneli ──
                btnNakit.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/currency"); // Nakit ikonu
                btnNakit.ImageOptions.SvgImageSize = new Size(20, 20);

                btnKrediKarti.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business-objects/bo_sale"); // İşlem ikonu
                btnKrediKarti.ImageOptions.SvgImageSize = new Size(20, 20);

                btnVeresiye.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business-objects/bo_customer"); // Müşteri ikonu
                btnVeresiye.ImageOptions.SvgImageSize = new Size(20, 20);

                btnParcali.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("chart/chartpie"); // Bölünmüş ikonu
                btnParcali.ImageOptions.SvgImageSize = new Size(20, 20);
            }
            catch { }
        }

        /// <summary>
        /// Called once from the constructor; calling it again would attach every handler twice, so
        /// one click would run its action twice.
        /// </summary>
        private void OlaylariBagla()
        {
            btnMusteriDegistir.Click += (s, e) => MusteriSecimDialogAc();
            btnMusteriTemizle.Click += (s, e) => MusteriTemizle();
            timerSaat.Tick += tmrSaat_Tick;

            // Ödeme ve fiş
            btnNakit.Click += (s, e) => SatisTamamla("Nakit", "");
            btnKrediKarti.Click += (s, e) => KrediKartiSatisBaslat();
            btnVeresiye.Click += (s, e) => SatisTamamla("Veresiye", "");
            btnParcali.Click += (s, e) => ParcaliOdemeYap();

            btnBeklet.Click += (s, e) => FisiBekletVeyaCagir();
            // The cancel button and the clear-cart button both go through the same confirmed
            // clear.
            btnIptal.Click += (s, e) => FisiTemizleOnayli();

            // Ürün ekleme ve sepet operasyonları
            btnUrunBul.Click += (s, e) => UrunAramaDialogAc(txtBarkod.Text);
            btnSepetTemizle.Click += (s, e) => FisiTemizleOnayli();
            btnHizliUrunAyar.Click += (s, e) => HizliUrunAyarDialogAc();
            btnDuzHesap.Click += (s, e) => DuzHesapUygula();
            btnSonSatislar.Click += (s, e) => SonSatislariAc();

            // Every change to the received amount, whether typed or set by the banknote buttons,
            // recomputes the change due.
            txtAlinanPara.EditValueChanged += (s, e) => ParaUstuHesapla();

            // The toolbar offers +1, -1 and +10. A step that takes the quantity to zero or below
            // deletes the line instead.
            btnMiktarArtir.Click += (s, e) => SeciliSatirMiktarDegistir(1m);
            btnMiktarAzalt.Click += (s, e) => SeciliSatirMiktarDegistir(-1m);
            btnMiktar10.Click += (s, e) => SeciliSatirMiktarDegistir(10m);
            btnSatirSil.Click += (s, e) => SeciliSatiriSil();

            // ── Vitrin: kategori şeridi ──
            btnKatVitrin.Click += (s, e) => KategoriSec("Vitrin");
            btnKatTumUrunler.Click += (s, e) => KategoriSec("TUM");
            // The arrows move the strip 200 px at a time; KategoriKaydir clamps the offset, so
            // repeated clicks stop at either end.
            btnKatSola.Click += (s, e) => KategoriKaydir(-200);
            btnKatSaga.Click += (s, e) => KategoriKaydir(200);
            pnlKategoriViewport.Resize += (s, e) => KategoriKaydirmaButonlariniGuncelle();

            // ── Vitrin: kademeli ölçekleme ──
            btnTileBuyut.Click += (s, e) => VitrinOlcekKademeDegistir(1);
            btnTileKucult.Click += (s, e) => VitrinOlcekKademeDegistir(-1);
            // Reset and a double-click on the scale label both go to 100 with saving on.
            btnTileSifirla.Click += (s, e) => VitrinOlcekUygula(100, true);
            lblTileOlcek.DoubleClick += (s, e) => VitrinOlcekUygula(100, true);

            // Mouse tekeri / trackpad kaydırma şeritlerde de çalışsın.
            pnlKategoriViewport.MouseWheel += (s, e) => KategoriKaydir(e.Delta > 0 ? -200 : 200);
            flpKategoriler.MouseWheel += (s, e) => KategoriKaydir(e.Delta > 0 ? -200 : 200);
            // Wheel scrolling over the tiles moves MaximumCustomScrolling by half a tile per
            // 120-unit notch, kept within 0..(tiles - columns). For example, with 110 px tiles in
            // a 440-wide control and 10 tiles there are 4 columns and a limit of 6, and one notch
            // moves the value by 55. The value is set only when it actually changes.
            tileHizliUrunler.MouseWheel += (s, e) =>
            {
                // Returning when ItemSize is zero keeps the column division below from dividing by
                // zero.
                if (tileHizliUrunler.ItemSize <= 0 || tileGroupHizli.Tiles.Count == 0) return;
                int kolon = Math.Max(1, tileHizliUrunler.Width / tileHizliUrunler.ItemSize);
                int kayan = tileGroupHizli.Tiles.Count - kolon;
                if (kayan <= 0) return;
                int satirAdim = Math.Max(1, tileHizliUrunler.ItemSize / 2);
                int miktar = Math.Max(1, Math.Abs(e.Delta) / 120) * satirAdim;
                int yeniMax = e.Delta > 0
                    ? Math.Max(0, tileHizliUrunler.MaximumCustomScrolling - miktar)
                    : Math.Min(kayan, tileHizliUrunler.MaximumCustomScrolling + miktar);
                if (yeniMax != tileHizliUrunler.MaximumCustomScrolling)
                    tileHizliUrunler.MaximumCustomScrolling = yeniMax;
            };

            // Splitter sürüklemesi debounce ile kaydedilir (FormClosing'de de yazılır)
            splitMain.SplitterPositionChanged += (s, e) =>
            {
                // While hidden or minimized the splitter reports positions that don't match the
                // real layout, so they are not stored.
                if (!this.Visible || WindowState == FormWindowState.Minimized) return;
                int pos = splitMain.SplitterPosition;
                if (pos < 260 || ClientSize.Width <= 700) return; // küçük moddaki sapmaları yazma
                // pos is captured when the event fires, so the delayed save writes the position as
                // it was then, even if the splitter moves again.
                LayoutSaveScheduler.ScheduleSave(this, () =>
                {
                    var p = SistemParametreleri.Guncel;
                    p.HizliSatisSplitterKonum = pos;
                    SistemParametreleri.KaydetSessiz(p);
                }, 1500);
            };

            // Kullanıcı tercihleri — değiştiği an sistem parametrelerine kaydedilir
            chkFisYazdir.CheckedChanged += (s, e) =>
            {
                // Skipped while loading so that the value restored in the constructor isn't
                // written straight back.
                if (_yukleniyor) return;
                var p = SistemParametreleri.Guncel;
                p.HizliSatisFisYazdirVarsayilan = chkFisYazdir.Checked;
                SistemParametreleri.KaydetSessiz(p);
            };
            chkYuklemeNoktasi.CheckedChanged += (s, e) =>
            {
                if (_yukleniyor) return;
                var p = SistemParametreleri.Guncel;
                p.HizliSatisYuklemeNoktasiVarsayilan = chkYuklemeNoktasi.Checked;
                SistemParametreleri.KaydetSessiz(p);
            };

            // Depo seçimi değişince grid + vitrin stokları o depoya göre yenilenir
            lueDepo.EditValueChanged += (s, e) =>
            {
                if (_yukleniyor) return;
                // A cleared lookup leaves the previous warehouse selected instead of failing in
                // Convert.ToInt32.
                if (lueDepo.EditValue == null || lueDepo.EditValue == DBNull.Value) return;

                _seciliDepoId = Convert.ToInt32(lueDepo.EditValue);

                SistemParametreleri p = SistemParametreleri.Guncel;
                // Parameters are written only when the warehouse really changed, so reselecting
                // the same one costs no save.
                if (p.HizliSatisSonDepoId != _seciliDepoId)
                {
                    p.HizliSatisSonDepoId = _seciliDepoId;
                    SistemParametreleri.KaydetSessiz(p);
                }

                // Cart stock figures are refreshed first, then the showcase tiles are rebuilt for
                // the new warehouse.
                SepettekiStoklariYenile();
                HizliUrunleriDoldur();
            };

            // Hızlı Banknot Butonlarının Olayları
            btnBanknot10.Click += (s, e) => BanknotSec(10m);
            btnBanknot20.Click += (s, e) => BanknotSec(20m);
            btnBanknot50.Click += (s, e) => BanknotSec(50m);
            btnBanknot100.Click += (s, e) => BanknotSec(100m);
            btnBanknot200.Click += (s, e) => BanknotSec(200m);
            btnBanknotTam.Click += (s, e) =>
            {
                // Writing the text fires EditValueChanged, so the change display updates with no
                // extra call here.
                txtAlinanPara.Text = _genelToplam.ToString("N2");
                txtBarkod.Focus();
            };
            btnBanknotSifirla.Click += (s, e) =>
            {
                txtAlinanPara.Text = "0.00";
                txtBarkod.Focus();
            };
        }

        // ─────────────────────────────────────────────────────────────
        //  VİTRİN ÖLÇEĞİ — granüler (%65-%175) kademeli büyüt/küçült
        // ─────────────────────────────────────────────────────────────
        private void VitrinOlcekKademeDegistir(int yon)
        {
            // Stepping works on the indexes of _olcekKademeleri; a value not in that array (such
            // as a clamped saved value) first snaps to the nearest step.
            int idx = Array.IndexOf(_olcekKademeleri, _vitrinOlcekYuzde);
            if (idx < 0)
            {
                // Ara bir değerdeyse en yakın kademeden başla
                idx = 0;
                int fark = int.MaxValue;
                for (int i = 0; i < _olcekKademeleri.Length; i++)
                {
                    int f = Math.Abs(_olcekKademeleri[i] - _vitrinOlcekYuzde);
                    // The strict less-than keeps the first of two equally near steps, which is the
                    // lower one when the array is ascending.
                    if (f < fark) { fark = f; idx = i; }
                }
            }
            // The new index is clamped to the array, so stepping past either end re-applies the
            // end value instead of throwing.
            int yeniIdx = Math.Min(Math.Max(idx + yon, 0), _olcekKademeleri.Length - 1);
            VitrinOlcekUygula(_olcekKademeleri[yeniIdx], true);
        }

        private void VitrinOlcekUygula(int yeniYuzde, bool kaydet)
        {
            // The clamp makes this the single place that enforces the 65..175 range, whatever the
            // caller passes.
            _vitrinOlcekYuzde = Math.Min(Math.Max(yeniYuzde, 65), 175);
            lblTileOlcek.Text = $"%{_vitrinOlcekYuzde}";
            // The grow and shrink buttons switch off exactly at the range limits, so the user
            // can't step past them.
            btnTileBuyut.Enabled = _vitrinOlcekYuzde < 175;
            btnTileKucult.Enabled = _vitrinOlcekYuzde > 65;

            // Saving needs both the caller's request and the end of loading; the constructor's
            // call passes false and also runs while loading.
            if (kaydet && !_yukleniyor)
            {
                var p = SistemParametreleri.Guncel;
                p.HizliSatisVitrinOlcekYuzde = _vitrinOlcekYuzde;
                SistemParametreleri.KaydetSessiz(p);
            }

            HizliUrunleriDoldur();   // grup sayısı/ölçüsü buna göre yeniden kurulur
            // Focus goes back to the barcode box only after loading, so the constructor's call
            // doesn't steal focus before the form is shown.
            if (!_yukleniyor) txtBarkod.Focus();
        }

        // ── Kategori şeridi: aktif kategoriyi değiştirir, seçimi kaydeder ──
        private void KategoriSec(string kategoriTag, bool kaydet = true)
        {
            // An empty or blank tag means the showcase category; any other tag is trimmed before
            // matching.
            string kat = string.IsNullOrWhiteSpace(kategoriTag) ? "Vitrin" : kategoriTag.Trim();

            CheckButton hedef = null;
            foreach (Control c in flpKategoriler.Controls)
            {
                // A button matches by its Tag, or by its Text when Tag is null, ignoring case; the
                // first match in strip order wins.
                if (c is CheckButton cb &&
                    string.Equals(cb.Tag?.ToString() ?? cb.Text, kat, StringComparison.OrdinalIgnoreCase))
                {
                    hedef = cb;
                    break;
                }
            }

            // An unknown category, such as a saved one that no longer exists, falls back to the
            // showcase button.
            if (hedef == null) { kat = "Vitrin"; hedef = btnKatVitrin; }

            _aktifKategori = kat;
            // The Checked setter runs only when needed, so choosing the active category again does
            // not toggle it.
            if (!hedef.Checked) hedef.Checked = true; // grup altındaki kardeşleri (Tüm Ürünler vb.) sıfırlar
            KategoriButonunuGorunurYap(hedef);

            if (kaydet && !_yukleniyor)
            {
                var p = SistemParametreleri.Guncel;
                p.HizliSatisSonKategori = _aktifKategori;
                SistemParametreleri.KaydetSessiz(p);
            }

            // While loading, only the selection and strip position change; the tiles are filled
            // later by the constructor's VitrinOlcekUygula call.
            if (!_yukleniyor)
            {
                HizliUrunleriDoldur();
                txtBarkod.Focus();
            }
        }

        // ── Kategori şeridi kaydırma (◀ ▶ ve mouse tekeri) ──
        private void KategoriKaydir(int delta)
        {
            // Worked case: a 900 px strip in a 600 px viewport allows offsets 0..300, so an offset
            // of 200 plus 200 stops at 300.
            int maxOffset = Math.Max(0, flpKategoriler.PreferredSize.Width - pnlKategoriViewport.ClientSize.Width);
            _katScrollOffset = Math.Min(Math.Max(_katScrollOffset + delta, 0), maxOffset);
            // The strip is moved by a negative Left inside the viewport panel rather than by a
            // scroll bar.
            flpKategoriler.Left = -_katScrollOffset;
            KategoriKaydirmaButonlariniGuncelle();
        }

        private void KategoriButonunuGorunurYap(Control btn)
        {
            try
            {
                int genislik = pnlKategoriViewport.ClientSize.Width;
                if (genislik <= 0) return;

                // gorsel is the button's left edge in viewport coordinates. A button cut off on
                // the left is aligned 4 px from the left edge, and one cut off on the right is
                // aligned 4 px from the right edge.
                int gorsel = btn.Left - _katScrollOffset;
                if (gorsel < 0)
                    _katScrollOffset = Math.Max(0, btn.Left - 4);
                else if (gorsel + btn.Width > genislik)
                    _katScrollOffset = Math.Max(0, (btn.Left + btn.Width) - genislik + 4);

                // The clamp stops a button near the end of the strip from scrolling past the last
                // possible offset.
                int maxOffset = Math.Max(0, flpKategoriler.PreferredSize.Width - genislik);
                _katScrollOffset = Math.Min(Math.Max(_katScrollOffset, 0), maxOffset);
                flpKategoriler.Left = -_katScrollOffset;
            }
            catch { }
        }

        private void KategoriKaydirmaButonlariniGuncelle()
        {
            try
            {
                int toplamGenislik = flpKategoriler.PreferredSize.Width;
                int gorunen = pnlKategoriViewport.ClientSize.Width;
                // The 4 px slack keeps the arrows hidden when the strip overflows the viewport by
                // only a few pixels.
                bool kaydirmaGerekli = toplamGenislik > gorunen + 4;

                if (btnKatSola.Visible != kaydirmaGerekli || btnKatSaga.Visible != kaydirmaGerekli)
                {
                    btnKatSola.Visible = kaydirmaGerekli;
                    btnKatSaga.Visible = kaydirmaGerekli;
                    // Showing or hiding the arrows changes the viewport width, so it is read again
                    // before the maximum offset is computed.
                    gorunen = pnlKategoriViewport.ClientSize.Width; // buton gizlenince alan genişler
                }

                int maxOffset = Math.Max(0, toplamGenislik - gorunen);
                _katScrollOffset = Math.Min(Math.Max(_katScrollOffset, 0), maxOffset);
                flpKategoriler.Left = -_katScrollOffset;
                // Each arrow is disabled at its own end, so at offset 0 only the right arrow
                // works.
                btnKatSola.Enabled = _katScrollOffset > 0;
                btnKatSaga.Enabled = _katScrollOffset < maxOffset;
            }
            catch { }
        }

        // ── Hızlı banknot tuşu: verilen tutarı alınan paraya ekler ──
        private void BanknotSec(decimal eklenecekTutar)
        {
            decimal mevcut = 0;
            // The lira sign is stripped, and TryParse's default number style reads the N2 text
            // back in the current culture, group separators included. Text that won't parse counts
            // as 0 instead of throwing.
            decimal.TryParse(txtAlinanPara.Text.Replace("₺", "").Trim(), out mevcut);
            decimal toplam = mevcut + eklenecekTutar;
            txtAlinanPara.Text = toplam.ToString("N2");
            txtBarkod.Focus();
        }

        // ── Sepet toolbar: seçili satır miktar/silme ──
        private void SeciliSatirMiktarDegistir(decimal fark)
        {
            // A negative handle means no data row is focused, for example when the cart is empty.
            if (gvSepet.FocusedRowHandle < 0) return;
            DataRow dr = gvSepet.GetDataRow(gvSepet.FocusedRowHandle);
            if (dr == null) return;

            decimal yeniMiktar = Convert.ToDecimal(dr["Miktar"]) + fark;
            // Worked case: a quantity of 1 with -1 reaches 0, so the row is deleted and the
            // remaining rows are renumbered.
            if (yeniMiktar <= 0m)
            {
                gvSepet.DeleteRow(gvSepet.FocusedRowHandle);
                YenidenNumaralandir();
            }
            else
            {
                dr["Miktar"] = yeniMiktar;
                decimal bFiyat = Convert.ToDecimal(dr["BirimFiyat"]);
                decimal iskOran = Convert.ToDecimal(dr["IskontoOrani"]);
                // The line total is quantity times unit price less the line discount, rounded to 2
                // places: 3 × 12.50 at 10% gives 33.75.
                dr["ToplamTutar"] = Math.Round(yeniMiktar * bFiyat * (1m - iskOran / 100m), 2);
            }

            // Totals are recomputed on both paths, because a deletion also changes the sale
            // totals.
            HesaplaGenelToplam();
            txtBarkod.Focus();
        }

        private void SeciliSatiriSil()
        {
            if (gvSepet.FocusedRowHandle < 0) return;
            // Deletion leaves a gap in the row numbers, so renumbering must come before the totals
            // are redisplayed.
            gvSepet.DeleteRow(gvSepet.FocusedRowHandle);
            YenidenNumaralandir();
            HesaplaGenelToplam();
            txtBarkod.Focus();
        }

        private void DepolariYukle()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Only active warehouses are loaded, with rows flagged as default listed first
                    // and the rest sorted by name.
                    using (SqlDataAdapter da = new SqlDataAdapter("SELECT DepoID, DepoAdi, VarsayilanMi FROM Depolar WHERE AktifMi = 1 ORDER BY VarsayilanMi DESC, DepoAdi ASC", conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        lueDepo.Properties.DataSource = dt;
                        lueDepo.Properties.ValueMember = "DepoID";
                        lueDepo.Properties.DisplayMember = "DepoAdi";
                        lueDepo.Properties.Columns.Clear();
                        lueDepo.Properties.Columns.Add(new LookUpColumnInfo("DepoAdi", "Depo Adı"));

                        // Kayıtlı (son seçilen) depo varsa onu, yoksa varsayılan depoyu seçili getir
                        int kayitliDepoId = SistemParametreleri.Guncel.HizliSatisSonDepoId;
                        // The last-used warehouse is kept only if it is still in the active list;
                        // a deactivated one falls through to the default.
                        if (kayitliDepoId > 0 && dt.AsEnumerable().Any(r => Convert.ToInt32(r["DepoID"]) == kayitliDepoId))
                        {
                            _seciliDepoId = kayitliDepoId;
                            // This runs while _yukleniyor is true, so the lookup's change handler
                            // returns early, which is why _seciliDepoId is set by hand here.
                            lueDepo.EditValue = kayitliDepoId;
                        }
                        else
                        {
                            // When the service gives no positive id, the first row is used; thanks
                            // to the ordering, that row is a default-flagged warehouse if any
                            // exists.
                            int varsayilanDepoId = StokDepoServisi.VarsayilanDepoIdGetir(conn, null);
                            if (varsayilanDepoId > 0)
                            {
                                _seciliDepoId = varsayilanDepoId;
                                lueDepo.EditValue = varsayilanDepoId;
                            }
                            else if (dt.Rows.Count > 0)
                            {
                                _seciliDepoId = Convert.ToInt32(dt.Rows[0]["DepoID"]);
                                lueDepo.EditValue = _seciliDepoId;
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }
}

/*
 * A report browser form that wires its controls to handlers in the constructor and builds a
 * category tree of report names through RaporAgaciniOlustur. Each quick date button sets the start
 * and end editors and then calls BtnRaporGetir_Click directly, so any range change reloads the
 * report at once. CurrentReportName holds the active report's name and drives which action a grid
 * double-click takes. The shared _isLoadingReport flag keeps grid events from refreshing the lower
 * detail panel or saving the layout while a report is being filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Speech.Synthesis;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;

namespace LORBETOR._4
{
    public partial class frmRaporlar : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// All event wiring lives in the constructor after InitializeComponent, because every
        /// control used in the lambdas must already exist. Each subscription is made once per form
        /// instance.
        /// </summary>
        public frmRaporlar()
        {
            InitializeComponent();

            this.Load += FrmRaporlar_Load;
            this.FormClosing += FrmRaporlar_FormClosing;

            // Ekran üzerindeki tüm KeyDown hareketlerini ana pencere seviyesinden yakala
            this.KeyPreview = true;
            this.KeyDown += FrmRaporlar_KeyDown;

            // Kısayol Buton Tıklamaları
            this.btnBugun.Click += (s, ev) =>
            {
                // Starts at midnight today and ends at the current moment, so the range holds
                // every record of today up to now.
                dateBaslangic.DateTime = DateTime.Today;
                dateBitis.DateTime = DateTime.Now;
                // The shortcut buttons call the report handler with a null sender and null args,
                // so BtnRaporGetir_Click must not depend on either.
                BtnRaporGetir_Click(null, null);
            };
            this.btnBuHafta.Click += (s, ev) =>
            {
                // Turns DayOfWeek, where Sunday is 0, into days since Monday. Sunday gives (0+6)%7
                // = 6, Monday gives (1+6)%7 = 0 and Wednesday gives (3+6)%7 = 2, so subtracting
                // that count always lands on this week's Monday.
                int dayOfWeek = ((int)DateTime.Today.DayOfWeek + 6) % 7; // Pazartesi için
                dateBaslangic.DateTime = DateTime.Today.AddDays(-dayOfWeek);
                dateBitis.DateTime = DateTime.Now;
                BtnRaporGetir_Click(null, null);
            };
            this.btnBuAy.Click += (s, ev) =>
            {
                // First day of the current month at midnight. The end is always the current
                // moment, not the month's end.
                dateBaslangic.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                dateBitis.DateTime = DateTime.Now;
                BtnRaporGetir_Click(null, null);
            };
            this.btnBuYil.Click += (s, ev) =>
            {
                // First day of the current year at midnight, ending now.
                dateBaslangic.DateTime = new DateTime(DateTime.Now.Year, 1, 1);
                dateBitis.DateTime = DateTime.Now;
                BtnRaporGetir_Click(null, null);
            };
            this.btnTumu.Click += (s, ev) =>
            {
                // A fixed early start plus an end one year past now, so records dated up to a year
                // ahead also fall inside the "all" range.
                dateBaslangic.DateTime = new DateTime(2000, 1, 1);
                dateBitis.DateTime = DateTime.Now.AddYears(1);
                BtnRaporGetir_Click(null, null);
            };

            this.btnRaporGetir.Click += BtnRaporGetir_Click;
            // The top Excel button is hidden but still wired. Both top buttons forward to the
            // bar-button handlers with null arguments, so both paths share one export and print
            // routine.
            this.btnTopExcel.Visible = false;
            this.btnTopExcel.Click += (s, ev) => BtnExcel_ItemClick(null, null);
            this.btnTopYazdir.Click += (s, ev) => BtnYazdir_ItemClick(null, null);

            this.btnExpandAll.Click += (s, ev) => treeRaporlar.ExpandAll();
            this.btnCollapseAll.Click += (s, ev) => treeRaporlar.CollapseAll();

            // Tree focus changes and clicks are handled separately. Clicking a node that is
            // already focused raises MouseClick but not FocusedNodeChanged.
            treeRaporlar.FocusedNodeChanged += TreeRaporlar_FocusedNodeChanged;
            this.treeRaporlar.MouseClick += TreeRaporlar_MouseClick;

            this.treeRaporlar.NodeCellStyle += TreeRaporlar_NodeCellStyle;

            // The grid's MouseWheel is routed to its own handler instead of relying only on
            // default scrolling.
            this.gvRaporlar.MouseWheel += GvRaporlar_MouseWheel;

            // Grid Çift Tıklama İşlemleri (Evrak Aç Kısayol)
            this.gvRaporlar.DoubleClick += (s, e) =>
            {
                // For the day-end summary, a double-click opens the Z report for the row's date. A
                // row handle below zero is a group or other non-data row, so those rows fall
                // through to the else branch.
                if (CurrentReportName == RAP_GUN_SONU && gvRaporlar.FocusedRowHandle >= 0)
                {
                    object cellValue = gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "Tarih");
                    // Falls back to today when the Tarih cell is missing or its text does not
                    // parse as a date. TryParse reads the cell's ToString text under the current
                    // culture.
                    DateTime tarih = DateTime.Today;
                    if (cellValue != null && DateTime.TryParse(cellValue.ToString(), out DateTime parsedTarih))
                    {
                        tarih = parsedTarih;
                    }

                    // The dialog is modal to this form, and the using block disposes it as soon as
                    // ShowDialog returns.
                    using (var frm = new LORBETOR._4.frmGunSonuZRaporu(tarih))
                    {
                        frm.ShowDialog(this);
                    }
                }
                else
                {
                    // Actions are checked in a fixed order: the depot balancing report opens a
                    // transfer, then a receipt is opened if the row has one, then stock movements
                    // if it has a stock id. Any other row still goes to the receipt handler.
                    if (CurrentReportName == RAP_DEPO_AKILLI_DENGELEME)
                    {
                        BtnCtxDepoTransferAc_ItemClick(null, null);
                    }
                    else if (GetFisIdFromFocusedRow() > 0 || (gvRaporlar.Columns["Fiş No"] != null && !string.IsNullOrWhiteSpace(gvRaporlar.GetRowCellValue(gvRaporlar.FocusedRowHandle, "Fiş No")?.ToString())))
                    {
                        // A receipt is chosen when the row yields a positive receipt id, or when a
                        // "Fiş No" column exists and its cell text is not blank. The ?. keeps a
                        // null cell value from throwing before the blank check.
                        BtnCtxFiseGit_ItemClick(null, null);
                    }
                    else if (GetStokIdFromFocusedRow() > 0)
                    {
                        // Reached only when neither a receipt id nor a receipt number is found but
                        // a positive stock id is.
                        BtnCtxStokHareket_ItemClick(null, null);
                    }
                    else
                    {
                        BtnCtxFiseGit_ItemClick(null, null); // Fallback
                    }
                }
            };

            // Grid Sağ Tıklama (Bağlam Menüsü)
            this.gvRaporlar.PopupMenuShowing += GvRaporlar_PopupMenuShowing;
            // Cell-level and row-level styling both come from handlers, so colouring rules for a
            // report live there rather than in the grid's designer settings.
            this.gvRaporlar.RowCellStyle += GvRaporlar_RowCellStyle;
            this.gvRaporlar.RowStyle += GvRaporlar_RowStyle;

            // DevExpress Rapor Seçimi Değişimi ve Seçili Rapor Detayları
            this.gvRaporlar.FocusedRowChanged += (s, e) =>
            {
                // While a report is loading, the grid refocuses rows many times. Skipping the
                // detail refresh here avoids one refresh per row during the fill.
                if (!_isLoadingReport)
                {
                    AltDetayPaneliniGuncelle();
                }
            };
            this.gvRaporlar.ColumnFilterChanged += (s, e) =>
            {
                // TabloyuEkranaBas runs on every filter change, even during loading, with the
                // current report name. Only the detail panel refresh after it is held back by the
                // loading flag.
                TabloyuEkranaBas(this.gvRaporlar, CurrentReportName);
                if (!_isLoadingReport)
                {
                    AltDetayPaneliniGuncelle();
                }
            };

            // Kullanıcı düzen değişikliklerini otomatik kaydet (Sütun Sürükle/Boyutlandır/Gruplama/Sıralama)
            this.gvRaporlar.ColumnWidthChanged += (s, e) => { if (!_isLoadingReport) SaveCurrentReportLayout(); };
            // Column moves, grouping and sorting made while a report loads do not trigger a save,
            // so only changes the user makes afterwards are persisted per report.
            this.gvRaporlar.ColumnPositionChanged += (s, e) => { if (!_isLoadingReport) SaveCurrentReportLayout(); };
            this.gvRaporlar.EndGrouping += (s, e) => { if (!_isLoadingReport) SaveCurrentReportLayout(); };
            this.gvRaporlar.EndSorting += (s, e) => { if (!_isLoadingReport) SaveCurrentReportLayout(); };

            // Splitter kaydırma boyutlarını otomatik kaydet
            this.splitContainerControl1.SplitterMoved += (s, e) => { if (!_isLoadingReport) SaveSplitterPosition(); };

            // Bar Buton Eventleri
            this.btnExcel.ItemClick += BtnExcel_ItemClick;
            // Export and print run from both these bar items and the top buttons above, which pass
            // null arguments into the same handlers.
            this.btnPdf.ItemClick += BtnPdf_ItemClick;
            this.btnYazdir.ItemClick += BtnYazdir_ItemClick;
        }

        /// <summary>
        /// Builds the report tree: each category is a root node and each report constant is added
        /// beneath it through RaporDugumuEkle with a null third argument. Calling it again clears
        /// and rebuilds everything, then focuses the day-end summary node.
        /// </summary>
        private void RaporAgaciniOlustur()
        {
            // Local helper so each category is created the same way. The folder prefix is part of
            // the displayed text, and the "CATEGORY" tag marks the node as a category rather than
            // a report.
            TreeListNode AddCategory(string title)
            {
                // The explicit (TreeListNode)null cast picks the AppendNode overload that takes a
                // parent node, and a null parent makes the node a root.
                TreeListNode kategoriNode = treeRaporlar.AppendNode(new object[] { "📁 " + title }, (TreeListNode)null);
                kategoriNode.Tag = "CATEGORY";
                return kategoriNode;
            }

            // BeginUnboundLoad and EndUnboundLoad must stay paired around the node additions so
            // the tree updates once. Clearing first keeps a rebuild from duplicating categories.
            treeRaporlar.BeginUnboundLoad();
            treeRaporlar.Nodes.Clear();

            TreeListNode finansKategori = AddCategory("Finans & Kasa Raporları");
            // The day-end node is kept so it can be focused once the tree is built.
            TreeListNode gunSonuNode = RaporDugumuEkle(finansKategori, RAP_GUN_SONU, null);
            RaporDugumuEkle(finansKategori, RAP_GENEL_KASA, null);
            RaporDugumuEkle(finansKategori, RAP_DETAYLI_KASA, null);
            RaporDugumuEkle(finansKategori, RAP_ISLEMLER, null);
            RaporDugumuEkle(finansKategori, RAP_AYLIK_FINANS_OZET, null);

            TreeListNode cariKategori = AddCategory("Cari & Risk Analiz Raporları");
            RaporDugumuEkle(cariKategori, RAP_ACIK_HESAP, null);
            RaporDugumuEkle(cariKategori, RAP_TEDARIKCI_BORC, null);
            RaporDugumuEkle(cariKategori, RAP_EN_COK_CIRO, null);
            RaporDugumuEkle(cariKategori, RAP_EN_COK_HAREKET, null);
            RaporDugumuEkle(cariKategori, RAP_ISLEM_GORMEYEN, null);
            RaporDugumuEkle(cariKategori, RAP_RISKLI_CARILER, null);
            RaporDugumuEkle(cariKategori, RAP_ALACAK_YASLANDIRMA, null);
            RaporDugumuEkle(cariKategori, RAP_VADE_TAAHHUT, null);
            RaporDugumuEkle(cariKategori, RAP_BOLGE_ANALIZI, null);

            TreeListNode depoKategori = AddCategory("Depo, Sayım & Lojistik Analizleri");
            RaporDugumuEkle(depoKategori, RAP_DEPO_CAPRAZ_MATRIS, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_OZET_DEGERLEME, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_BAZLI_STOK, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_DONEMSEL_MIZAN, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_NEGATIF_KRITIK, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_AKILLI_DENGELEME, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_TRANSFER_ANALIZI, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_TRANSFER_MATRIS_OZET, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_SAYIM_FARKLARI, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_TONAJ_HACIM_RAF, null);
            RaporDugumuEkle(depoKategori, RAP_DEPO_ISLEM_TURU_OZET, null);

            TreeListNode stokKategori = AddCategory("Stok, Varyant & Değerleme Raporları");
            RaporDugumuEkle(stokKategori, RAP_STOK_ENVANTER, null);
            RaporDugumuEkle(stokKategori, RAP_VARYANT_AILE_PERFORMANS, null);
            RaporDugumuEkle(stokKategori, RAP_MARKA_SEZON_ANALIZI, null);
            RaporDugumuEkle(stokKategori, RAP_SON_ALIS_YASLANDIRMA, null);
            RaporDugumuEkle(stokKategori, RAP_COKLU_BARKOD_BIRIM_LISTESI, null);
            RaporDugumuEkle(stokKategori, RAP_KATEGORI_BAZLI_STOK, null);
            RaporDugumuEkle(stokKategori, RAP_STOK_MIZANI, null);
            RaporDugumuEkle(stokKategori, RAP_KRITIK_STOK, null);
            RaporDugumuEkle(stokKategori, RAP_OTOMATIK_SIPARIS_IHTIYAC, null);
            RaporDugumuEkle(stokKategori, RAP_NEGATIF_STOKLAR, null);
            RaporDugumuEkle(stokKategori, RAP_STOK_HAREKETLERI, null);
            RaporDugumuEkle(stokKategori, RAP_STOK_DEVIR_HIZI, null);
            RaporDugumuEkle(stokKategori, RAP_TEDARIKCI_STOK_ALIS, null);
            RaporDugumuEkle(stokKategori, RAP_MUSTERI_STOK_SATIS, null);
            RaporDugumuEkle(stokKategori, RAP_FIYAT_MARJ_LISTESI, null);
            RaporDugumuEkle(stokKategori, RAP_STOK_ABC_ANALIZI, null);
            RaporDugumuEkle(stokKategori, RAP_HAREKETSIZ_STOK, null);
            RaporDugumuEkle(stokKategori, RAP_KIRMIZI_PASIF_STOKLAR, null);
            RaporDugumuEkle(stokKategori, RAP_AYLIK_STOK_TREND, null);

            TreeListNode satisKategori = AddCategory("Satış, Alış & Kârlılık Analizleri");
            RaporDugumuEkle(satisKategori, RAP_EN_COK_SATAN, null);
            RaporDugumuEkle(satisKategori, RAP_COK_SATIS, null);
            RaporDugumuEkle(satisKategori, RAP_COK_ALIS, null);
            RaporDugumuEkle(satisKategori, RAP_URUN_KARLILIK, null);

            TreeListNode faturaKategori = AddCategory("Fatura, Fiş & e-Belge Raporları");
            RaporDugumuEkle(faturaKategori, RAP_SATIS_FATURALARI, null);
            RaporDugumuEkle(faturaKategori, RAP_ALIS_FATURALARI, null);
            RaporDugumuEkle(faturaKategori, RAP_TUM_FISLER, null);
            RaporDugumuEkle(faturaKategori, RAP_FIS_ARAMA, null);
            RaporDugumuEkle(faturaKategori, RAP_EBELGE_DURUM, null);

            TreeListNode sahaKategori = AddCategory("Saha (Mobil) & Teslimat Raporları");
            RaporDugumuEkle(sahaKategori, RAP_SAHA_ISLEMLERI, null);
            RaporDugumuEkle(sahaKategori, RAP_MOBIL_KULLANICI_OZET, null);
            RaporDugumuEkle(sahaKategori, RAP_BEKLEYEN_TESLIMAT, null);
            RaporDugumuEkle(sahaKategori, RAP_PERSONEL_PERFORMANS, null);

            TreeListNode vergiKategori = AddCategory("Vergi (KDV) & İskonto Raporları");
            RaporDugumuEkle(vergiKategori, RAP_ISKONTO_RAPORU, null);
            RaporDugumuEkle(vergiKategori, RAP_KDV_RAPORU, null);

            TreeListNode cekSenetKategori = AddCategory("Çek & Senet Portföy Raporları");
            RaporDugumuEkle(cekSenetKategori, RAP_PORTFOY_CEKLER, null);
            RaporDugumuEkle(cekSenetKategori, RAP_ODENECEK_FIRMA_CEKLER, null);
            RaporDugumuEkle(cekSenetKategori, RAP_PORTFOY_SENETLER, null);
            RaporDugumuEkle(cekSenetKategori, RAP_ODENECEK_SENETLER, null);
            RaporDugumuEkle(cekSenetKategori, RAP_YAKLASAN_CEK_SENET, null);
            RaporDugumuEkle(cekSenetKategori, RAP_GECIKMIS_CEK_SENET, null);
            RaporDugumuEkle(cekSenetKategori, RAP_TAHSILDE_CEK_SENET, null);
            RaporDugumuEkle(cekSenetKategori, RAP_CIRO_CEK_SENET, null);
            RaporDugumuEkle(cekSenetKategori, RAP_TAHSIL_EDILEN_CEK_SENET, null);
            RaporDugumuEkle(cekSenetKategori, RAP_KARSILIKSIZ_PROTESTO, null);
            RaporDugumuEkle(cekSenetKategori, RAP_CARI_BAZLI_CEK_SENET, null);
            RaporDugumuEkle(cekSenetKategori, RAP_AYLIK_VADE_DAGILIS, null);

            treeRaporlar.EndUnboundLoad();
            // Expanding after EndUnboundLoad shows every report under its category at start.
            treeRaporlar.ExpandAll();

            // Setting FocusedNode raises FocusedNodeChanged when focus actually moves, so the
            // initial report selection goes through the same handler as a user click.
            if (gunSonuNode != null)
            {
                treeRaporlar.FocusedNode = gunSonuNode;
            }
        }

        /// <summary>
        /// Starts empty, meaning no report is active. The RAP_ constants are compared against it by
        /// exact, case-sensitive string equality.
        /// </summary>
        private string CurrentReportName = "";
        /// <summary>
        /// The DataTable of the report currently shown.
        /// </summary>
        private DataTable dtMevcutRapor;
        private bool _isLoadingReport = false; // Rapor yükleme (Grid dolduruluyor fırtınasını engeller)

        /// <summary>
        /// The field is readonly, but the list's contents can still be cleared and refilled for
        /// each matrix report.
        /// </summary>
        private readonly List<string> _dinamikDepoSutunlari = new List<string>(); // Çapraz Matris için dinamik kolon havuzu

        // Rapor Tipleri
        private const string MUSTERI = "Müşteri";
        private const string TEDARIKCI = "Tedarikçi";
        private const string KASA_TIP = "Kasa";
        private const string BORC = "Borç";
        private const string ALACAK = "Alacak";
        private const string TAHSILAT_LIKE = "TAHSİLAT";
        private const string OÖDEME_LIKE = "ÖÖDEME";

        // Ortak Sütun ve Rapor Adları (Sabitleme ile Yazım Hatalarını Engelleme)
        private const string COL_SATISLAR = "Satışlar";
        /// <summary>
        /// Column captions shared across report builders. A header is written once here, so every
        /// report uses identical text for the same column.
        /// </summary>
        private const string COL_ALISLAR = "Alışlar";
        private const string COL_OÖDEMELER = "Ödemeler";
        private const string COL_NETKASA = "Net Kasa";
        private const string COL_FIRMA = "Firma / Müşteri";
        private const string COL_ISLEM_DETAYI = "İşlem Detayı";
        private const string COL_ISLEM_TIPI = "İşİşlem Tipi";
        private const string COL_KASA_YURUYEN = "Kasa (Yürüyen)";
        private const string COL_URUN_ISLEM = "Ürün / İşlem Adı";
        private const string COL_KAYIT_SAYISI = "Kayıt Sayısı";
        private const string COL_SATILAN_ADET = "Satılan Adet";
        private const string COL_ALINAN_ADET = "Alınan Adet";
        private const string COL_TOPLAM_CIRO = "Toplam Ciro (TL)";
        private const string COL_CARI_ADI = "Cari Adı";
        private const string COL_SON_ISLEM = "Son İşlem Tarihi";
        private const string COL_ISLEM_HACMI = "İşlem Hacmi (Adet)";
        private const string COL_TOPLAM_KAZANC = "Toplam Kazanç (Ciro)";
        private const string COL_VIP = "VIP Müşteri";
        private const string COL_MUSTERI_ADI = "Müşteri Adı";
        private const string COL_GUNCEL_BAKIYE = "Güncel Bakiye";
        private const string COL_BEKLEYEN = "Bekleyen Alacak (Veresiye)";
        private const string COL_TEDARIKCI_FIRMA = "Tedarikçi Firma";
        private const string COL_KALAN_BORC = "Kalanı Borcumuz";
        private const string COL_SON_HAREKET = "Son Hareket";
        private const string COL_SON_ISLEM_T = "Son İşlem T.";

        /// <summary>
        /// Report names double as identifiers: handlers such as the grid double-click compare
        /// CurrentReportName to these strings. Editing a string's text changes which branch that
        /// report takes.
        /// </summary>
        private const string RAP_GUN_SONU = "Gün Sonu Özeti";
        private const string RAP_GENEL_KASA = "Genel Kasa Akışı";
        private const string RAP_DETAYLI_KASA = "Detaylı Kasa Akışı";
        private const string RAP_COK_SATIS = "Çok İşlem Gören Ürünler (Satış)";
        private const string RAP_COK_ALIS = "Çok İşlem Gören Ürünler (Alış)";
        private const string RAP_EN_COK_HAREKET = "En Çok Hareket Yapan Müşteriler";
        private const string RAP_EN_COK_CIRO = "En Çok Ciro Yapan Müşteriler";
        private const string RAP_ACIK_HESAP = "Açık Hesap Özeti";
        private const string RAP_TEDARIKCI_BORC = "Tedarikçi Borç (Ödenecekler)";
        private const string RAP_ISKONTO_RAPORU = "İskonto Raporları (Detaylı)";
        private const string RAP_ISLEM_GORMEYEN = "İşlem Görmeyen Cariler";
        private const string RAP_KDV_RAPORU = "KDV Raporları";
        private const string RAP_ISLEMLER = "İşlemler Listesi";
        private const string RAP_SATIS_FATURALARI = "Satış Faturaları Listesi";
        private const string RAP_ALIS_FATURALARI = "Alış Faturaları Listesi";
        private const string RAP_TUM_FISLER = "Tüm Fişler Listesi";
        private const string RAP_FIS_ARAMA = "Fiş Arama Motoru";
        private const string RAP_SAHA_ISLEMLERI = "Saha (Mobil) İşlemleri Raporu";
        private const string RAP_MOBIL_KULLANICI_OZET = "Mobil Kullanıcı Performans Özeti";
        private const string RAP_EN_COK_SATAN = "En Çok Satılan Ürünler (Fişlerden)";
        private const string RAP_STOK_ENVANTER = "Genel Stok Envanter & Değerleme Raporu";
        private const string RAP_DEPO_BAZLI_STOK = "Depo Bazlı Stok Dağılım Raporu";
        private const string RAP_DEPO_OZET_DEGERLEME = "Depo Özet & Kapasite Değerleme Raporu";
        private const string RAP_KATEGORI_BAZLI_STOK = "Kategori / Grup Bazlı Stok ve Değer Analizi";
        private const string RAP_STOK_MIZANI = "Ürün Bazlı Dönemsel Giriş / Çıkış / Devir Özeti (Stok Mizanı)";
        private const string RAP_KRITIK_STOK = "Kritik Stok Seviyesi Altındaki Ürünler";
        private const string RAP_OTOMATIK_SIPARIS_IHTIYAC = "Kritik Stok & Otomatik Sipariş İhtiyaç Listesi (Tedarik Planlama)";
        private const string RAP_NEGATIF_STOKLAR = "Negatif (Eksiye Düşen) Stoklar Raporu";
        private const string RAP_STOK_HAREKETLERI = "Stok Giriş / Çıkış Hareketleri Detay Raporu";
        private const string RAP_DEPO_ISLEM_TURU_OZET = "Depo ve İşlem Türü Bazlı Hareket Özeti";
        private const string RAP_STOK_DEVIR_HIZI = "Stok Devir Hızı & Satış Performans Raporu";
        private const string RAP_TEDARIKCI_STOK_ALIS = "Tedarikçi Bazlı Ürün Alış (Giriş) Analizi";
        private const string RAP_MUSTERI_STOK_SATIS = "Müşteri Bazlı Ürün Satış (Çıkış) Dağılım Raporu";
        private const string RAP_FIYAT_MARJ_LISTESI = "Alış / Satış Fiyat Marjı ve Kâr Oranı Listesi";
        private const string RAP_STOK_ABC_ANALIZI = "En Yüksek Envanter Değerine Sahip Ürünler (ABC Analizi)";
        private const string RAP_HAREKETSIZ_STOK = "Hareketsiz (Atıl) Stoklar Raporu";
        private const string RAP_KIRMIZI_PASIF_STOKLAR = "Kırmızı Liste & Pasif Stoklar Raporu";
        private const string RAP_AYLIK_STOK_TREND = "Aylık Stok Giriş / Çıkış Trend Raporu";
        private const string RAP_DEPO_CAPRAZ_MATRIS = "Depolar Arası Çapraz Stok Matrisi (Ürün × Depolar)";
        private const string RAP_DEPO_DONEMSEL_MIZAN = "Depo & Ürün Bazlı Dönemsel Stok Mizanı (Detaylı)";
        private const string RAP_DEPO_NEGATIF_KRITIK = "Depo Bazlı Negatif & Kritik Stok Alarm Raporu";
        private const string RAP_DEPO_AKILLI_DENGELEME = "Akıllı Depolar Arası Dengeleme (İç Transfer Önerisi)";
        private const string RAP_DEPO_TRANSFER_ANALIZI = "Depolar Arası Transfer Hareketleri & Sevk Raporu";
        private const string RAP_DEPO_TRANSFER_MATRIS_OZET = "Depo Çiftleri Bazında Sevk (Kaynak → Hedef) Özeti";
        private const string RAP_DEPO_SAYIM_FARKLARI = "Depo Sayım Farkları (Fire / Sayım Fazlası) Analizi";
        private const string RAP_DEPO_TONAJ_HACIM_RAF = "Depo Tonaj (Kg / Ton), Hacim (Desi) & Raf Raporu";
        private const string RAP_VARYANT_AILE_PERFORMANS = "Varyant Ailesi (Renk / Beden / Boyut) Envanter & Satış Analizi";
        private const string RAP_MARKA_SEZON_ANALIZI = "Marka, Model & Sezon Bazlı Envanter ve Kârlılık Analizi";
        private const string RAP_SON_ALIS_YASLANDIRMA = "Son Alış Fiyatı Değerleme & Stok Yaşlandırma (Yatan Sermaye)";
        private const string RAP_COKLU_BARKOD_BIRIM_LISTESI = "Çoklu Barkod, Koli / Paket Çarpanı & Birim Stok Listesi";
        private const string RAP_AYLIK_FINANS_OZET = "Aylık Finans & Nakit Akış Özeti";
        private const string RAP_RISKLI_CARILER = "Borç Limitini Aşan & Kırmızı Liste Cariler";
        private const string RAP_ALACAK_YASLANDIRMA = "Alacak Yaşlandırma & Geciken Tahsilat Analizi (30-60-90+ Gün)";
        private const string RAP_VADE_TAAHHUT = "Vade & Tahsilat Taahhüt Raporu";
        private const string RAP_BOLGE_ANALIZI = "İl / Bölge Bazlı Cari Bakiye Analizi";
        private const string RAP_URUN_KARLILIK = "Ürün Bazlı Satış & Kârlılık Analizi";
        private const string RAP_EBELGE_DURUM = "e-Fatura / e-Arşiv Durum Raporu";
        private const string RAP_BEKLEYEN_TESLIMAT = "Bekleyen & Kısmi Teslimat Raporu";
        private const string RAP_PERSONEL_PERFORMANS = "Personel İşlem Performans Raporu";

        // Çek & Senet Yönetim Modülü Raporları
        private const string RAP_PORTFOY_CEKLER = "Portföydeki Müşteri Çekleri (Bekleyen Tahsilatlar)";
        private const string RAP_ODENECEK_FIRMA_CEKLER = "Ödenecek Firma Çekleri (Borç Çeklerimiz)";
        private const string RAP_PORTFOY_SENETLER = "Portföydeki Senetler (Alacak Senetlerimiz)";
        private const string RAP_ODENECEK_SENETLER = "Ödenecek Firma Senetleri (Borç Senetlerimiz)";
        private const string RAP_YAKLASAN_CEK_SENET = "Vadesi Yaklaşan Çek & Senetler (Gelecek 30 Gün)";
        private const string RAP_GECIKMIS_CEK_SENET = "Vadesi Geçmiş / Gecikmedeki Çek & Senetler";
        private const string RAP_TAHSILDE_CEK_SENET = "Bankada Tahsilde Olan Çek & Senetler";
        private const string RAP_CIRO_CEK_SENET = "Tedarikçiye Ciro Edilen Çek & Senetler";
        private const string RAP_TAHSIL_EDILEN_CEK_SENET = "Tahsil Edilmiş Çek & Senet Arşivi";
        private const string RAP_KARSILIKSIZ_PROTESTO = "Karşılıksız & Protestolu Çek/Senet Listesi";
        private const string RAP_CARI_BAZLI_CEK_SENET = "Cari Bazında Çek & Senet Risk Dağılımı";
        private const string RAP_AYLIK_VADE_DAGILIS = "Aylık Vade Dağılım ve Nakit Akış Projeksiyonu";

        /// <summary>
        /// Context-menu items for the grid's right-click menu are held as fields so one handler can
        /// show, hide or act on them per report.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnCtxTahsilat;
        private DevExpress.XtraBars.BarButtonItem btnCtxOdeme;
        private DevExpress.XtraBars.BarButtonItem btnCtxWhatsApp;
        private DevExpress.XtraBars.BarButtonItem btnCtxMutabakat;
        private DevExpress.XtraBars.BarButtonItem btnCtxPasif;
        private DevExpress.XtraBars.BarButtonItem btnCtxFiseGit;
        private DevExpress.XtraBars.BarButtonItem btnCtxStokHareket;
        private DevExpress.XtraBars.BarButtonItem btnCtxGorunumKaydet;
        private DevExpress.XtraBars.BarButtonItem btnCtxGorunumSifirla;
        private DevExpress.XtraBars.BarButtonItem btnCtxGunSonuZRaporu;

        private DevExpress.XtraBars.BarButtonItem btnCtxTedarikPlanlama;

        /// <summary>
        /// Depot filter controls. The lookup supplies a depot choice to reports that can be
        /// narrowed by depot.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblDepoFiltre;
        private DevExpress.XtraEditors.LookUpEdit lueDepoFiltre;
        private DevExpress.XtraBars.BarButtonItem btnCtxDepoDagilimi;

        /// <summary>
        /// Controls of the lower detail panel: a toggle, a container with a splitter, a caption, a
        /// hide-zero option, a search box and its own grid and view. AltDetayPaneliniGuncelle
        /// refreshes this panel for the focused row.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkAltDetayPanel;
        private DevExpress.XtraEditors.PanelControl pnlAltDetayContainer;
        private DevExpress.XtraEditors.SplitterControl splitterAltDetay;
        private DevExpress.XtraEditors.LabelControl lblAltDetayBaslik;
        private DevExpress.XtraEditors.CheckEdit chkAltSifirGizle;
        private DevExpress.XtraEditors.SearchControl searchAltDetay;
        private DevExpress.XtraGrid.GridControl gcAltDetay;
        private DevExpress.XtraGrid.Views.Grid.GridView gvAltDetay;
        private DevExpress.XtraBars.BarButtonItem btnCtxStokKartiAc;
        private DevExpress.XtraBars.BarButtonItem btnCtxDepoTransferAc;
        private DevExpress.XtraBars.BarButtonItem btnCtxDepoSayimAc;

        /// <summary>
        /// Designer-managed controls of the main layout: the split container with the report tree
        /// on the left, the top date bar and the result grid.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.PanelControl pnlLeftTop;
        private DevExpress.XtraEditors.LabelControl lblLeftHeader;
        private DevExpress.XtraEditors.SimpleButton btnExpandAll;
        private DevExpress.XtraEditors.SimpleButton btnCollapseAll;
        private DevExpress.XtraEditors.SearchControl searchTree;
        private DevExpress.XtraTreeList.TreeList treeRaporlar;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colRaporAdi;
        private DevExpress.XtraEditors.ListBoxControl lstRaporlar;
        private DevExpress.XtraGrid.GridControl gridRaporlar;
        private DevExpress.XtraGrid.Views.Grid.GridView gvRaporlar;
        private DevExpress.XtraEditors.PanelControl panelControlTop;
        private DevExpress.XtraEditors.LabelControl lblAktifRaporBaslik;
        private DevExpress.XtraEditors.SimpleButton btnTopYazdir;
        private DevExpress.XtraEditors.SimpleButton btnTopExcel;
        private DevExpress.XtraEditors.SimpleButton btnBuHafta;
        private DevExpress.XtraEditors.SearchControl searchControl1;
        private DevExpress.XtraEditors.SimpleButton btnRaporGetir;
        private DevExpress.XtraEditors.SimpleButton btnTumu;
        private DevExpress.XtraEditors.SimpleButton btnBuYil;
        private DevExpress.XtraEditors.SimpleButton btnBuAy;
        private DevExpress.XtraEditors.SimpleButton btnBugun;
        private DevExpress.XtraEditors.DateEdit dateBitis;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit dateBaslangic;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControlBottom;
        /// <summary>
        /// Bottom summary labels for the net balance, total receivables, total payables and the
        /// record count.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblNetBakiye;
        private DevExpress.XtraEditors.LabelControl lblTopAlacak;
        private DevExpress.XtraEditors.LabelControl lblTopBorc;
        private DevExpress.XtraEditors.LabelControl lblKayitSayisi;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnExcel;
        private DevExpress.XtraBars.BarButtonItem btnPdf;
        private DevExpress.XtraBars.BarButtonItem btnYazdir;
        /// <summary>
        /// The popup menu shown for grid right-clicks. GvRaporlar_PopupMenuShowing is subscribed to
        /// the grid's PopupMenuShowing event for this.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenu1;
    }
}

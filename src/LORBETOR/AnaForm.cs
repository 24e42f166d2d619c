/*
 * Main MDI window of the application: it builds the ribbon, fills in missing button icons, hosts
 * child forms as tabs and manages the reports ribbon page. Permission and license checks guard
 * that page, the e-document buttons and the assistant panel. When a child tab is activated, the
 * window refreshes it by calling a known data-loading method through reflection. Each time the
 * ribbon's right-click menu opens, it is rebuilt: default captions are translated, and the menu
 * offers to hide a button, restore hidden buttons or reset the ribbon. The docked assistant panel
 * is created on first use, and its visibility is saved to a text file when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Net.Sockets;
using System.IO;
using System.Text.Json;
using Certes.Acme;
using Open.Nat;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    public partial class AnaForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Assigned in the constructor after the ribbon setup, so code that reads it during the
        /// earlier constructor steps does not yet see this form.
        /// </summary>
        public static AnaForm Instance { get; private set; }
        /// <summary>
        /// A Windows Forms timer, so its Tick events run on the UI thread and may touch controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer hatirlatmaTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Maps each child form to its open time; the MdiChildActivate handler compares entries
        /// against DateTime.UtcNow, so stored times must be UTC for the 2-second check to work.
        /// </summary>
        private readonly Dictionary<Form, DateTime> _childOpenTimes = new Dictionary<Form, DateTime>();
        private DevExpress.XtraBars.Alerter.AlertControl alertControlHatirlatma;
        private static DateTime? genelGizlemeTarihi = null;

        // AI Assistant Panel
        private DevExpress.XtraBars.Docking.DockManager _aiDockManager;
        /// <summary>
        /// A null value means the panel has not been created yet; InitializeAIAssistant and the
        /// button handler both rely on this.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel _aiDockPanel;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.Ribbon.RibbonPage pageModuller;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupModuller;
        private DevExpress.XtraBars.BarButtonItem btnCariYonetimi;
        private DevExpress.XtraBars.BarButtonItem btnKasaYonetimi;
        private DevExpress.XtraBars.BarButtonItem btnCekYonetimi;
        private DevExpress.XtraBars.BarButtonItem btnSenetYonetimi;
        private DevExpress.XtraBars.BarButtonItem btnStokYonetimi;
        private DevExpress.XtraBars.BarButtonItem btnDepoYonetimi;
        private DevExpress.XtraBars.BarButtonItem btnFisIslemleri;
        private DevExpress.XtraBars.BarButtonItem btnGelismisRaporlar;
        private DevExpress.XtraBars.BarButtonItem btnBekleyenIslemler;
        private DevExpress.XtraBars.BarButtonItem btnHariciTeklifler;
        private DevExpress.XtraBars.BarButtonItem btnMobilSayimlar;
        private DevExpress.XtraBars.BarButtonItem btnTeslimEdilenler;
        private DevExpress.XtraBars.BarButtonItem btnMobilAyarlar;
        private DevExpress.XtraBars.BarButtonItem btnDashboard;
        private DevExpress.XtraBars.BarButtonItem btnGunSonuZRaporu;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupRaporlar;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupSistem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupTemalar;
        private DevExpress.XtraBars.BarButtonItem btnYedekle;
        private DevExpress.XtraBars.BarButtonItem btnLoglar;
        private DevExpress.XtraBars.BarButtonItem btnSqlScript;
        private DevExpress.XtraBars.BarButtonItem btnStokBirlestir;
        private DevExpress.XtraBars.BarButtonItem btnCariBirlestir;
        private DevExpress.XtraBars.BarButtonItem btnFirmaBilgileri;
        private DevExpress.XtraBars.BarButtonItem btnParametreAyarlari;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupFirmaAyarlari;
        private DevExpress.XtraBars.BarButtonItem btnAyarlar;
        private DevExpress.XtraBars.BarButtonItem btnFisTasarimlari;
        private DevExpress.XtraBars.BarButtonItem btnBarkodEtiket;
        private DevExpress.XtraBars.BarButtonItem btnBarkodTasarimlari;
        private DevExpress.XtraBars.BarButtonItem btnSeritSifirla;
        private DevExpress.XtraBars.BarButtonItem _btnRibbonKaldir;
        private DevExpress.XtraBars.BarSubItem _mnuRibbonGizlenenler;
        private DevExpress.XtraBars.BarButtonItem _btnRibbonOzellestir;
        private DevExpress.XtraBars.BarItem _currentRightClickedRibbonItem;
        private DevExpress.XtraBars.BarButtonItem btnRibbonHizliSatis;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu _appMenu;
        private DevExpress.XtraBars.BarButtonItem btnAIAssistan;
        private DevExpress.XtraBars.BarButtonItem btnAIAyarlari;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupKullaniciAyarlari;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupTasarimAyarlari;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupEntegrasyonAyarlari;
        private DevExpress.XtraBars.BarStaticItem bsiTelif;
        private DevExpress.XtraBars.BarStaticItem bsiVeritabani;
        private DevExpress.XtraBars.BarStaticItem bsiKullanici;
        private DevExpress.XtraBars.BarStaticItem bsiTarihSaat;
        private DevExpress.XtraBars.BarStaticItem bsiSonYedek;
        private DevExpress.XtraBars.BarButtonItem btnYedekDiziniAc;
        private DevExpress.XtraBars.BarButtonItem btnLisansVePaketler;
        private DevExpress.XtraBars.BarButtonItem btnGuncelSurumIndir;
        private DevExpress.XtraBars.BarButtonItem btnKlavyeKisayollari;
        private DevExpress.XtraBars.BarButtonItem btnTeknikDestek;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupYardimRehberi;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupDestekIletisim;
        private System.Windows.Forms.Timer statusTimer;
        private DevExpress.XtraBars.SkinRibbonGalleryBarItem skinRibbonGalleryBarItem1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.BarButtonItem btnHakkinda;
        private DevExpress.XtraBars.BarButtonItem btnKullanimKilavuzu;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem btnEIslemler;
        private DevExpress.XtraBars.BarButtonItem btnEEntegrasyonAyarlari;
        private DevExpress.XtraBars.BarButtonItem btnYuklemeNoktasi;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage4;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup _groupMobilTakip;
        private DevExpress.XtraBars.BarButtonItem _btnMobilTransferler;
        private DevExpress.XtraBars.BarButtonItem _btnPlasiyerMutabakat;
        private DevExpress.XtraBars.BarButtonItem _btnMobilDuyuru;
        private DevExpress.XtraBars.BarButtonItem _btnMobilBaglanti;
        private DevExpress.XtraBars.BarButtonItem _btnMobilAyarlarKisayol;
        private DevExpress.XtraBars.BarButtonItem _btnMobilParametreKisayol;
        private DevExpress.XtraBars.BarButtonItem _btnTopluCariAc;
        private DevExpress.XtraBars.BarButtonItem _btnTopluStokAc;
        private bool _mobilMenulerKuruldu;
        /// <summary>
        /// Set to true around programmatic SelectedPage changes so that SelectedPageChanged returns
        /// at once, instead of repeating the permission checks or opening a second reports form.
        /// </summary>
        private bool _suppressRibbonPageChanged;

        public AnaForm()
        {
            // Must run first, because every later step dereferences fields that are created here.
            InitializeComponent();
            this.btnYedekle.ItemClick += btnYedekle_ItemClick;

            // İkon Güvencesi: Kritik öğeler için SVG ata
            try
            {
                // Fallback icons are assigned only when the image cache exists, and a button is
                // patched only when it has no SVG, small or large image. Where two names are
                // joined with ??, the second is tried if the first lookup returns null. A failure
                // here skips the remaining buttons in the block.
                var cache = DevExpress.Images.ImageResourceCache.Default;
                if (cache != null)
                {
                    // Only SvgImage is checked for this button, so it gets an SVG even if a raster
                    // image was set in the designer.
                    if (btnRibbonHizliSatis != null && btnRibbonHizliSatis.ImageOptions.SvgImage == null) 
                        btnRibbonHizliSatis.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/shoppingcart") ?? MenuIconHelper.GetSvgImage("business/cash");
                    
                    if (btnBarkodEtiket.ImageOptions.SvgImage == null && btnBarkodEtiket.ImageOptions.Image == null && btnBarkodEtiket.ImageOptions.LargeImage == null)
                        btnBarkodEtiket.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("barcode/barcode");
                    
                    if (btnBarkodTasarimlari.ImageOptions.SvgImage == null && btnBarkodTasarimlari.ImageOptions.Image == null && btnBarkodTasarimlari.ImageOptions.LargeImage == null)
                        btnBarkodTasarimlari.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("icon%20builder/security_customrule");
                    
                    if (btnFisTasarimlari.ImageOptions.SvgImage == null && btnFisTasarimlari.ImageOptions.Image == null && btnFisTasarimlari.ImageOptions.LargeImage == null)
                        btnFisTasarimlari.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/reportlayout");

                    if (btnAIAyarlari.ImageOptions.SvgImage == null && btnAIAyarlari.ImageOptions.Image == null && btnAIAyarlari.ImageOptions.LargeImage == null)
                        btnAIAyarlari.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("programming/ide");

                    if (btnMobilSayimlar != null && btnMobilSayimlar.ImageOptions.SvgImage == null && btnMobilSayimlar.ImageOptions.Image == null && btnMobilSayimlar.ImageOptions.LargeImage == null)
                        btnMobilSayimlar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("svgimages/outlook%20inspired/task.svg") ?? MenuIconHelper.GetSvgImage("actions/apply");
                }
            }
            catch { }

            // The application menu, mobile menus and structure enforcement run in this order
            // before the ribbon source state is recorded.
            InitializeApplicationMenu();

            // Mobil Saha Tedarikçi Takip Menüleri (lisans yoksa gizli)
            MobilSahaMenuleriniKur(false);

            // Ribbon Yapısını Katı Kurallarla Zorla
            EnforceRibbonStructure(true);
            
            GridLayoutHelper.EnsureRibbonSourceState(this.ribbon, true);

            // Set only after the ribbon and its menus exist.
            Instance = this;
            this.Load += AnaForm_Load;
            // Closing the main window ends the whole application, including any other open
            // top-level forms.
            this.FormClosed += (s, e) => Application.Exit();
            // Must be an MDI container before the DocumentManager below takes it as MdiParent; the
            // tabbed view then shows each MDI child as a tab.
            this.IsMdiContainer = true;

            // MDI alt pencereleri ana pencere sekmesinden nasıl açtır:
            var dm = new DevExpress.XtraBars.Docking2010.DocumentManager();
            var tabbedView = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView();
            dm.MdiParent = this;
            dm.View = tabbedView;
            dm.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] { tabbedView });
            this.MdiChildActivate += (s, e) =>
            {
                // Keeps the ribbon in step with the active tab. A reports child forces ribbonPage2
                // and collapses the ribbon. Leaving it while that page is shown collapsed restores
                // the ribbon and returns to pageModuller. These SelectedPage changes are not
                // wrapped in the suppress flag, so the SelectedPageChanged handler also runs for
                // them.
                if (this.ActiveMdiChild != null)
                {
                    // Raporlar modulu acildiginda Veri Ambari otomatik secilsin
                    if (this.ActiveMdiChild is frmRaporlar)
                    {
                        if (ribbon.SelectedPage != ribbonPage2)
                            ribbon.SelectedPage = ribbonPage2;
                        if (!ribbon.Minimized)
                            ribbon.Minimized = true;
                    }
                    else if (ribbon.SelectedPage == ribbonPage2 && ribbon.Minimized)
                    {
                        ribbon.Minimized = false;
                        ribbon.SelectedPage = pageModuller;
                    }

                    // Guncelleme penceresi kapanma aninda MdiChildActivate'i tetikliyor.
                    // Bu durumda otomatik "Getir" calismamali; yoksa DB lock olustugunda
                    // "Veri Alinamadi" hatasi tekrar aciliyor.
                    if (_childOpenTimes.TryGetValue(this.ActiveMdiChild, out var openTime))
                    {
                        // A child opened at t=0 and activated at t=1.5 s returns here without
                        // refreshing; at t=2.0 s or later it is refreshed. Children with no
                        // recorded open time are always refreshed.
                        if ((DateTime.UtcNow - openTime).TotalSeconds < 2)
                            return;
                    }

                    try
                    {
                        // The first method found, in this fixed order, is invoked.
                        // BtnFiltrele_Click and LoadLogs are searched only among non-public
                        // methods. A two-parameter method gets (null, null) as sender and event
                        // args; any other method is called with no arguments. Mismatched
                        // signatures, overload ambiguity and exceptions inside the refresh are all
                        // swallowed by the catch.
                        var activeType = this.ActiveMdiChild.GetType();
                        var m = activeType.GetMethod("BtnFiltrele_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) ??
                                activeType.GetMethod("Listele", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) ??
                                activeType.GetMethod("LoadLogs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) ??
                                activeType.GetMethod("RefreshData", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        if (m != null)
                        {
                            if (m.GetParameters().Length == 2) m.Invoke(this.ActiveMdiChild, new object[] { null, null });
                            else m.Invoke(this.ActiveMdiChild, null);
                        }
                    }
                    catch { }
                }
            };

            ribbon.MouseDown += (s, e) =>
            {
                try
                {
                    // Only clicks on a page header are handled. For the reports page, denial by
                    // either the permission check or the license check sets Handled so the ribbon
                    // does not switch to that page.
                    var hi = ribbon.CalcHitInfo(e.Location);
                    // Sekme butonuna tıklanmışsa (PageHeader)
                    if (hi.HitTest == DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitTest.PageHeader && hi.Page != null)
                    {
                        if (hi.Page == ribbonPage2)
                        {
                            // Yetki Kontrolü
                            if (!KullaniciSession.YetkiVarMi("ofis.raporlarGor") && !KullaniciSession.YetkiVarMi("Raporlar"))
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show("Bu modüle erişim yetkiniz yok.", "Yetki Engeli", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true; // Sekmenin açılmasını engelle
                                return;
                            }

                            if (!LisansManager.OzellikIzinliMi(LisansOzellik.VeriAmbariRapor, true, this)) { DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true; return; }
                            // The page is selected under the suppress flag so SelectedPageChanged
                            // does not also open a reports form; this handler opens one itself
                            // below.
                            _suppressRibbonPageChanged = true;
                            try
                            {
                                ribbon.SelectedPage = ribbonPage2;
                                ribbon.Minimized = true; // Otomatik Kapat
                            }
                            finally { _suppressRibbonPageChanged = false; }
                            OpenFormInTab(new frmRaporlar()); 
                            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Veri Ambarı ekranı açıldı.");
                            // Marked handled so the ribbon's own header click behaviour, such as
                            // toggling minimized state, does not undo the collapse.
                            DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true; // Normal folding tepkisini engelle
                        }
                        else
                        {
                            // Normal sekmelerde folding isteniyorsa
                            if (ribbon.Minimized) ribbon.Minimized = false;
                        }
                    }
                }
                catch { }
            };

            // Ribbon Sekmesi Değiştiğinde (Zaten seçili sekmeye tekrar basılsa bile)
            ribbon.SelectedPageChanged += (s, e) =>
            {
                // Skips changes made by this form's own code under the flag.
                if (_suppressRibbonPageChanged) return;
                try
                {
                    // Repeats the same permission and license checks as MouseDown for selections
                    // that reach this handler without the flag.
                    if (ribbon.SelectedPage == ribbonPage2)
                    {
                        // Yetki Kontrolü
                        if (!KullaniciSession.YetkiVarMi("ofis.raporlarGor") && !KullaniciSession.YetkiVarMi("Raporlar"))
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show("Bu modüle erişim yetkiniz yok.", "Yetki Engeli", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // On denial the selection is moved back to pageModuller under the
                            // flag, so this handler is not re-entered for that change.
                            _suppressRibbonPageChanged = true;
                            try
                            {
                                ribbon.Minimized = false;
                                ribbon.SelectedPage = pageModuller;
                            }
                            finally { _suppressRibbonPageChanged = false; }
                            return;
                        }

                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.VeriAmbariRapor, true, this))
                        {
                            _suppressRibbonPageChanged = true;
                            try
                            {
                                ribbon.Minimized = false;
                                ribbon.SelectedPage = pageModuller;
                            }
                            finally { _suppressRibbonPageChanged = false; }
                            return;
                        }
                        ribbon.Minimized = true; // Otomatik Kapat
                        OpenFormInTab(new frmRaporlar());
                    }
                    else
                    {
                        // Diğer tüm sekmelere geçildiğinde Ribbon'u geri aç
                        if (ribbon.Minimized) ribbon.Minimized = false;
                    }
                }
                catch { }
            };

            // Özel Ribbon Öğeleri (Gizle-Göster) Kurulumu
            InitializeCustomRibbonItems();

            // Ribbon'a Önce Setup Et ve Menü Açılınca Yenile
            ribbon.ShowCustomizationMenu += (s, e) =>
            {
                try
                {
                    // Rerun on each opening so the custom items exist before they are referenced
                    // below.
                    InitializeCustomRibbonItems();
                    
                    // Standart menü öğelerini temizle/çevir
                    for (int i = e.CustomizationMenu.ItemLinks.Count - 1; i >= 0; i--)
                    {
                        var link = e.CustomizationMenu.ItemLinks[i];
                        if (link?.Item == null) continue;
                        
                        string caption = link.Item.Caption ?? "";
                        if (link.Item == _btnRibbonKaldir || link.Item == _mnuRibbonGizlenenler || link.Item == _btnRibbonOzellestir || link.Item == btnSeritSifirla ||
                            link.Item.Tag?.Equals("CustomRibbonMenu") == true ||
                            caption == "Şeritten Kaldır" || caption == "Şerit Görünümünü Sıfırla" ||
                            caption.StartsWith("Gizlenen Butonlar") || caption.StartsWith("Şeriti Özelleştir") || caption.StartsWith("Şeriti ve Butonları"))
                        {
                            e.CustomizationMenu.ItemLinks.RemoveAt(i);
                        }
                    }

                    // Captions are matched by substring and overwritten in place on the default
                    // items.
                    foreach (BarItemLink link in e.CustomizationMenu.ItemLinks)
                    {
                        if (link?.Item == null) continue;
                        string cap = link.Item.Caption ?? "";
                        
                        // Sadece DevExpress'in orijinal textlerini değiştir.
                        if (cap.Contains("Add to Quick Access Toolbar"))
                            link.Item.Caption = "Hızlı Erişim Çubuğuna Kısayol Ekle";
                        else if (cap.Contains("Remove from Quick Access Toolbar"))
                            link.Item.Caption = "Hızlı Erişim Çubuğundan Kısayolu Kaldır";
                        else if (cap.Contains("Show Quick Access Toolbar Below"))
                            link.Item.Caption = "Hızlı Erişim Çubuğunu Şeritin Altında Göster";
                        else if (cap.Contains("Show Quick Access Toolbar Above"))
                            link.Item.Caption = "Hızlı Erişim Çubuğunu Şeritin Üstünde Göster";
                        else if (cap.Contains("Minimize the Ribbon"))
                            link.Item.Caption = "Şeriti Simge Durumuna Küçült";
                    }

                    // An item is remembered only when the right-click hit a real item other than
                    // the reset, remove and customize commands, and only then is the remove entry
                    // offered.
                    _currentRightClickedRibbonItem = null; // Eski seçimi sıfırla
                    
                    var clickedLink = e.HitInfo?.Item; // BarItemLink
                    if (clickedLink?.Item != null && clickedLink.Item != btnSeritSifirla && clickedLink.Item != _btnRibbonKaldir && clickedLink.Item != _btnRibbonOzellestir)
                    {
                        _currentRightClickedRibbonItem = clickedLink.Item;
                        e.CustomizationMenu.ItemLinks.Add(_btnRibbonKaldir);
                    }

                    // Gizlenen butonları hesapla
                    _mnuRibbonGizlenenler.ItemLinks.Clear();
                    // A hidden item is one whose Visibility is Never, with a non-blank caption
                    // that contains neither "System" nor "Sıfırla", and that is not tagged as a
                    // custom menu entry. The submenu is cleared first so its entries do not pile
                    // up across openings.
                    var hiddenItems = ribbon.Items.Cast<BarItem>()
                        .Where(itm => itm != null && itm.Visibility == BarItemVisibility.Never && 
                                      !string.IsNullOrWhiteSpace(itm.Caption) && 
                                      !itm.Caption.Contains("System") && !itm.Caption.Contains("Sıfırla") && 
                                      itm.Tag?.Equals("CustomRibbonMenu") != true)
                        .ToList();

                    foreach (var hItem in hiddenItems)
                    {
                        var mi = new BarButtonItem { Caption = hItem.Caption };
                        // Each closure captures its own hItem, since a foreach variable is fresh
                        // per iteration. The click makes that item visible again and saves the
                        // layout under the key AnaForm.
                        mi.ItemClick += (gs, ge) => {
                            hItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            GridLayoutHelper.SaveRibbonLayout(ribbon, "AnaForm");
                        };
                        _mnuRibbonGizlenenler.ItemLinks.Add(mi);
                    }

                    // The submenu is shown only when at least one hidden item exists.
                    if (_mnuRibbonGizlenenler.ItemLinks.Count > 0)
                        e.CustomizationMenu.ItemLinks.Add(_mnuRibbonGizlenenler);

                    e.CustomizationMenu.ItemLinks.Add(_btnRibbonOzellestir);
                    // The tag is set on every opening so the backward removal loop recognises the
                    // item the next time the menu opens.
                    btnSeritSifirla.Tag = "CustomRibbonMenu"; // Bunu her girilişte ekle
                    e.CustomizationMenu.ItemLinks.Add(btnSeritSifirla);
                }
                catch { }
            };

            // Runs after all ribbon handlers are attached.
            InitializeRibbonMenu();
            InitializeHatirlatmaSistemi();

            if (this.btnEEntegrasyonAyarlari != null)
                this.btnEEntegrasyonAyarlari.ItemClick += (s, e) =>
                {
                    // The ofis.eIslemler right alone is enough. Without it, the
                    // ofis.sistemAyarlari check decides, and a false result stops here. The
                    // license check follows, and the dialog is modal.
                    if (!KullaniciSession.YetkiVarMi("ofis.eIslemler") && !YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari", null)) return;
                    if (!LisansManager.OzellikIzinliMi(LisansOzellik.EBelge, true, this)) return;
                    frmEEntegrasyonAyarlari dlg = new frmEEntegrasyonAyarlari();
                    dlg.ShowDialog();
                };

            if (this.btnEIslemler != null)
                this.btnEIslemler.ItemClick += (s, e) =>
                {
                    // The permission check comes before the license check; the form opens as a tab
                    // only if both pass.
                    if (!YetkiSistemi.UyariGosterIfYok("ofis.eIslemler", null)) return;
                    if (!LisansManager.OzellikIzinliMi(LisansOzellik.EBelge, true, this)) return;
                    OpenFormInTab(new frmEIslemler());
                };

            // Depo Yönetimi ikon güvencesi
            try
            {
                // Runs last in its own try block, so a failure here does not affect the earlier
                // setup.
                if (btnDepoYonetimi.ImageOptions.SvgImage == null && btnDepoYonetimi.ImageOptions.Image == null && btnDepoYonetimi.ImageOptions.LargeImage == null)
                    btnDepoYonetimi.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/home");
            }
            catch { }
        }


        /// <summary>
        /// Returns early if the panel already exists, so the FormClosing handler is attached only
        /// once. The panel docks on the right at 350 px wide, hosts an ucAIAssistant with a
        /// reference back to this form, and starts Hidden before any saved state is applied.
        /// </summary>
        private void InitializeAIAssistant()
        {
            if (_aiDockPanel != null) return;

            _aiDockManager = new DevExpress.XtraBars.Docking.DockManager(this);

            _aiDockPanel = _aiDockManager.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Right);
            _aiDockPanel.Text = "🤖 Velrelor Asistanı";
            _aiDockPanel.Width = 350;

            var aiControl = new ucAIAssistant();
            aiControl.MainForm = this;
            aiControl.Dock = System.Windows.Forms.DockStyle.Fill;

            _aiDockPanel.ControlContainer.Controls.Add(aiControl);
            _aiDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;

            // CommonApplicationData is shared by all users of the machine, so the saved panel
            // state is machine-wide.
            string stateFile = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "AI_PanelState.txt");
            string dir = System.IO.Path.GetDirectoryName(stateFile);
            if (!System.IO.Directory.Exists(dir))
            {
                // A failure is swallowed; the read below then finds no file, and the write on
                // close fails silently.
                try { System.IO.Directory.CreateDirectory(dir); } catch { }
            }

            if (System.IO.File.Exists(stateFile))
            {
                try
                {
                    // Only "AutoHide" and "Visible" change the state. "Hidden", unknown text or a
                    // failed read leave the panel hidden. The values match what the enum's
                    // ToString writes when the form closes.
                    string st = System.IO.File.ReadAllText(stateFile).Trim();
                    if (st == "AutoHide")
                    {
                        _aiDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                    }
                    else if (st == "Visible")
                    {
                        _aiDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                        _aiDockPanel.BringToFront();
                    }
                }
                catch { }
            }

            // The enum name is saved on close so the next InitializeAIAssistant call restores it.
            this.FormClosing += (s, e) =>
            {
                try
                {
                    if (_aiDockPanel != null)
                        System.IO.File.WriteAllText(stateFile, _aiDockPanel.Visibility.ToString());
                }
                catch { }
            };
        }

        /// <summary>
        /// Permission is checked before the license. The panel is created on first use, then
        /// toggled: Hidden becomes Visible, and any other state, including AutoHide, becomes
        /// Hidden.
        /// </summary>
        private void btnAIAssistan_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.aiAsistan", null)) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MasauastuAiVePatronZ, true, this)) return;
            try
            {
                if (_aiDockPanel == null)
                {
                    InitializeAIAssistant();
                }

                if (_aiDockPanel != null)
                {
                    if (_aiDockPanel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                    {
                        _aiDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                        _aiDockPanel.BringToFront();
                        // Called after the panel is made visible so the dock layout is applied at
                        // once.
                        if (_aiDockManager != null) _aiDockManager.ForceInitialize();
                    }
                    else
                    {
                        _aiDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the silent catches elsewhere in the form, failures while creating or
                // toggling the panel are shown to the user.
                DevExpress.XtraEditors.XtraMessageBox.Show("Panel açılırken bir hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

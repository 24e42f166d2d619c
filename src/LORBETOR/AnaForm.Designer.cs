using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Helpers;

namespace LORBETOR._4
{
    public partial class AnaForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnaForm));
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnRibbonHizliSatis = new DevExpress.XtraBars.BarButtonItem();
            this.btnHakkinda = new DevExpress.XtraBars.BarButtonItem();
            this.btnKullanimKilavuzu = new DevExpress.XtraBars.BarButtonItem();
            this.btnCariYonetimi = new DevExpress.XtraBars.BarButtonItem();
            this.btnKasaYonetimi = new DevExpress.XtraBars.BarButtonItem();
            this.btnCekYonetimi = new DevExpress.XtraBars.BarButtonItem();
            this.btnSenetYonetimi = new DevExpress.XtraBars.BarButtonItem();
            this.btnStokYonetimi = new DevExpress.XtraBars.BarButtonItem();
            this.btnDepoYonetimi = new DevExpress.XtraBars.BarButtonItem();
            this.btnFisIslemleri = new DevExpress.XtraBars.BarButtonItem();
            this.btnBarkodEtiket = new DevExpress.XtraBars.BarButtonItem();
            this.btnGelismisRaporlar = new DevExpress.XtraBars.BarButtonItem();
            this.btnDashboard = new DevExpress.XtraBars.BarButtonItem();
            this.btnGunSonuZRaporu = new DevExpress.XtraBars.BarButtonItem();
            this.btnYedekle = new DevExpress.XtraBars.BarButtonItem();
            this.btnLoglar = new DevExpress.XtraBars.BarButtonItem();
            this.btnSqlScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnStokBirlestir = new DevExpress.XtraBars.BarButtonItem();
            this.btnCariBirlestir = new DevExpress.XtraBars.BarButtonItem();
            this.btnFirmaBilgileri = new DevExpress.XtraBars.BarButtonItem();
            this.btnParametreAyarlari = new DevExpress.XtraBars.BarButtonItem();
            this.btnAyarlar = new DevExpress.XtraBars.BarButtonItem();
            this.btnFisTasarimlari = new DevExpress.XtraBars.BarButtonItem();
            this.btnBarkodTasarimlari = new DevExpress.XtraBars.BarButtonItem();
            this.skinRibbonGalleryBarItem1 = new DevExpress.XtraBars.SkinRibbonGalleryBarItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.btnAIAssistan = new DevExpress.XtraBars.BarButtonItem();
            this.btnAIAyarlari = new DevExpress.XtraBars.BarButtonItem();
            this.btnBekleyenIslemler = new DevExpress.XtraBars.BarButtonItem();
            this.btnHariciTeklifler = new DevExpress.XtraBars.BarButtonItem();
            this.btnMobilSayimlar = new DevExpress.XtraBars.BarButtonItem();
            this.btnTeslimEdilenler = new DevExpress.XtraBars.BarButtonItem();
            this.btnMobilAyarlar = new DevExpress.XtraBars.BarButtonItem();
            this.btnEIslemler = new DevExpress.XtraBars.BarButtonItem();
            this.btnEEntegrasyonAyarlari = new DevExpress.XtraBars.BarButtonItem();
            this.btnYuklemeNoktasi = new DevExpress.XtraBars.BarButtonItem();
            this.bsiTelif = new DevExpress.XtraBars.BarStaticItem();
            this.bsiVeritabani = new DevExpress.XtraBars.BarStaticItem();
            this.bsiKullanici = new DevExpress.XtraBars.BarStaticItem();
            this.bsiTarihSaat = new DevExpress.XtraBars.BarStaticItem();
            this.btnSeritSifirla = new DevExpress.XtraBars.BarButtonItem();
            this.btnLisansVePaketler = new DevExpress.XtraBars.BarButtonItem();
            this.btnGuncelSurumIndir = new DevExpress.XtraBars.BarButtonItem();
            this.btnKlavyeKisayollari = new DevExpress.XtraBars.BarButtonItem();
            this.btnTeknikDestek = new DevExpress.XtraBars.BarButtonItem();
            this.bsiSonYedek = new DevExpress.XtraBars.BarStaticItem();
            this.btnYedekDiziniAc = new DevExpress.XtraBars.BarButtonItem();
            this.pageModuller = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.groupModuller = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupRaporlar = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage3 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage4 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.groupFirmaAyarlari = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupSistem = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupKullaniciAyarlari = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupTasarimAyarlari = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupEntegrasyonAyarlari = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupTemalar = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupYardimRehberi = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupDestekIletisim = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonText = "MENÜ";
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.btnRibbonHizliSatis,
            this.btnHakkinda,
            this.btnKullanimKilavuzu,
            this.btnCariYonetimi,
            this.btnKasaYonetimi,
            this.btnCekYonetimi,
            this.btnSenetYonetimi,
            this.btnStokYonetimi,
            this.btnDepoYonetimi,
            this.btnFisIslemleri,
            this.btnBarkodEtiket,
            this.btnGelismisRaporlar,
            this.btnDashboard,
            this.btnGunSonuZRaporu,
            this.btnYedekle,
            this.btnLoglar,
            this.btnSqlScript,
            this.btnStokBirlestir,
            this.btnCariBirlestir,
            this.btnFirmaBilgileri,
            this.btnParametreAyarlari,
            this.btnAyarlar,
            this.btnFisTasarimlari,
            this.btnBarkodTasarimlari,
            this.skinRibbonGalleryBarItem1,
            this.barButtonItem2,
            this.barButtonItem3,
            this.barSubItem1,
            this.barButtonItem4,
            this.barSubItem2,
            this.barButtonItem5,
            this.barButtonItem6,
            this.barButtonItem7,
            this.barButtonItem8,
            this.btnAIAssistan,
            this.btnAIAyarlari,
            this.btnBekleyenIslemler,
            this.btnHariciTeklifler,
            this.btnMobilSayimlar,
            this.btnTeslimEdilenler,
            this.btnMobilAyarlar,
            this.btnEIslemler,
            this.btnEEntegrasyonAyarlari,
            this.btnYuklemeNoktasi,
            this.bsiTelif,
            this.bsiVeritabani,
            this.bsiKullanici,
            this.bsiTarihSaat,
            this.btnSeritSifirla,
            this.btnLisansVePaketler,
            this.btnGuncelSurumIndir,
            this.btnKlavyeKisayollari,
            this.btnTeknikDestek,
            this.bsiSonYedek,
            this.btnYedekDiziniAc});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 2010;
            this.ribbon.Name = "ribbon";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.pageModuller,
            this.ribbonPage3,
            this.ribbonPage2,
            this.ribbonPage4,
            this.ribbonPage1});
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbon.Size = new System.Drawing.Size(1043, 177);
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Above;
            // 
            // btnRibbonHizliSatis
            // 
            this.btnRibbonHizliSatis.Caption = "Hızlı Satış [F10]";
            this.btnRibbonHizliSatis.Id = 180;
            this.btnRibbonHizliSatis.ImageOptions.ImageUri.Uri = "ShoppingCart";
            this.btnRibbonHizliSatis.Name = "btnRibbonHizliSatis";
            this.btnRibbonHizliSatis.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnRibbonHizliSatis.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRibbonHizliSatis_ItemClick);
            // 
            // btnHakkinda
            // 
            this.btnHakkinda.Caption = "Program Hakkında";
            this.btnHakkinda.Id = 901;
            this.btnHakkinda.ImageOptions.ImageUri.Uri = "About";
            this.btnHakkinda.Name = "btnHakkinda";
            this.btnHakkinda.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHakkinda_ItemClick);
            // 
            // btnKullanimKilavuzu
            // 
            this.btnKullanimKilavuzu.Caption = "Sistem ve Yardım Rehberi";
            this.btnKullanimKilavuzu.Id = 902;
            this.btnKullanimKilavuzu.ImageOptions.ImageUri.Uri = "Support";
            this.btnKullanimKilavuzu.Name = "btnKullanimKilavuzu";
            this.btnKullanimKilavuzu.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnKullanimKilavuzu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnKullanimKilavuzu_ItemClick);
            // 
            // btnCariYonetimi
            // 
            this.btnCariYonetimi.Caption = "Cari Hesap Yönetimi";
            this.btnCariYonetimi.Id = 1;
            this.btnCariYonetimi.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnCariYonetimi.ImageOptions.SvgImage")));
            this.btnCariYonetimi.Name = "btnCariYonetimi";
            this.btnCariYonetimi.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnCariYonetimi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCariYonetimi_ItemClick);
            // 
            // btnKasaYonetimi
            // 
            this.btnKasaYonetimi.Caption = "Kasa Yönetimi";
            this.btnKasaYonetimi.Id = 2;
            this.btnKasaYonetimi.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnKasaYonetimi.ImageOptions.SvgImage")));
            this.btnKasaYonetimi.Name = "btnKasaYonetimi";
            this.btnKasaYonetimi.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnKasaYonetimi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnKasaYonetimi_ItemClick);
            // 
            // btnCekYonetimi
            // 
            this.btnCekYonetimi.Caption = "Çek Yönetimi";
            this.btnCekYonetimi.Id = 160;
            this.btnCekYonetimi.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnCekYonetimi.ImageOptions.SvgImage")));
            this.btnCekYonetimi.Name = "btnCekYonetimi";
            this.btnCekYonetimi.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnCekYonetimi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCekYonetimi_ItemClick);
            // 
            // btnSenetYonetimi
            // 
            this.btnSenetYonetimi.Caption = "Senet Yönetimi";
            this.btnSenetYonetimi.Id = 161;
            this.btnSenetYonetimi.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnSenetYonetimi.ImageOptions.SvgImage")));
            this.btnSenetYonetimi.Name = "btnSenetYonetimi";
            this.btnSenetYonetimi.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnSenetYonetimi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSenetYonetimi_ItemClick);
            // 
            // btnStokYonetimi
            // 
            this.btnStokYonetimi.Caption = "Stok Yönetimi";
            this.btnStokYonetimi.Id = 150;
            this.btnStokYonetimi.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnStokYonetimi.ImageOptions.SvgImage")));
            this.btnStokYonetimi.Name = "btnStokYonetimi";
            this.btnStokYonetimi.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnStokYonetimi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStokYonetimi_ItemClick);
            // 
            // btnDepoYonetimi
            // 
            this.btnDepoYonetimi.Caption = "Depo Yönetimi";
            this.btnDepoYonetimi.Id = 151;
            this.btnDepoYonetimi.ImageOptions.ImageUri.Uri = "Home";
            this.btnDepoYonetimi.Name = "btnDepoYonetimi";
            this.btnDepoYonetimi.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnDepoYonetimi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDepoYonetimi_ItemClick);
            // 
            // btnFisIslemleri
            // 
            this.btnFisIslemleri.Caption = "Fiş İşlemleri";
            this.btnFisIslemleri.Id = 99;
            this.btnFisIslemleri.ImageOptions.ImageUri.Uri = "ListBullets";
            this.btnFisIslemleri.Name = "btnFisIslemleri";
            this.btnFisIslemleri.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnFisIslemleri.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnFisIslemleri_ItemClick);
            // 
            // btnBarkodEtiket
            // 
            this.btnBarkodEtiket.Caption = "Barkod & Etiket";
            this.btnBarkodEtiket.Id = 150;
            this.btnBarkodEtiket.ImageOptions.ImageUri.Uri = "AddItem";
            this.btnBarkodEtiket.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnBarkodEtiket.ImageOptions.SvgImage")));
            this.btnBarkodEtiket.Name = "btnBarkodEtiket";
            this.btnBarkodEtiket.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnBarkodEtiket.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBarkodEtiket_ItemClick);
            // 
            // btnGelismisRaporlar
            // 
            this.btnGelismisRaporlar.Caption = "Gelişmiş Raporlar";
            this.btnGelismisRaporlar.Id = 3;
            this.btnGelismisRaporlar.ImageOptions.ImageUri.Uri = "Chart";
            this.btnGelismisRaporlar.Name = "btnGelismisRaporlar";
            this.btnGelismisRaporlar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnGelismisRaporlar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGelismisRaporlar_ItemClick);
            // 
            // btnDashboard
            // 
            this.btnDashboard.Caption = "Akış Paneli";
            this.btnDashboard.Id = 21;
            this.btnDashboard.ImageOptions.ImageUri.Uri = "Pie";
            this.btnDashboard.Name = "btnDashboard";
            this.btnDashboard.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnDashboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDashboard_ItemClick);
            // 
            // btnGunSonuZRaporu
            // 
            this.btnGunSonuZRaporu.Caption = "Gün Sonu Z Raporu";
            this.btnGunSonuZRaporu.Id = 985;
            this.btnGunSonuZRaporu.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnGunSonuZRaporu.ImageOptions.SvgImage")));
            this.btnGunSonuZRaporu.Name = "btnGunSonuZRaporu";
            this.btnGunSonuZRaporu.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
            this.btnGunSonuZRaporu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGunSonuZRaporu_ItemClick);
            // 
            // btnYedekle
            // 
            this.btnYedekle.Caption = "Yedekle & Geri Yükle";
            this.btnYedekle.Id = 4;
            this.btnYedekle.ImageOptions.ImageUri.Uri = "Save";
            this.btnYedekle.Name = "btnYedekle";
            this.btnYedekle.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // btnLoglar
            // 
            this.btnLoglar.Caption = "Sistem Logları";
            this.btnLoglar.Id = 5;
            this.btnLoglar.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnLoglar.ImageOptions.Image")));
            this.btnLoglar.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnLoglar.ImageOptions.LargeImage")));
            this.btnLoglar.Name = "btnLoglar";
            this.btnLoglar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnLoglar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnLoglar_ItemClick);
            // 
            // btnSqlScript
            // 
            this.btnSqlScript.Caption = "SQL Script Çalıştır";
            this.btnSqlScript.Id = 45;
            this.btnSqlScript.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnSqlScript.ImageOptions.SvgImage")));
            this.btnSqlScript.Name = "btnSqlScript";
            this.btnSqlScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnSqlScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSqlScript_ItemClick);
            // 
            // btnStokBirlestir
            // 
            this.btnStokBirlestir.Caption = "Stok Birleştir";
            this.btnStokBirlestir.Id = 46;
            this.btnStokBirlestir.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnStokBirlestir.ImageOptions.SvgImage")));
            this.btnStokBirlestir.Name = "btnStokBirlestir";
            this.btnStokBirlestir.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnStokBirlestir.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStokBirlestir_ItemClick);
            // 
            // btnCariBirlestir
            // 
            this.btnCariBirlestir.Caption = "Cari Birleştir";
            this.btnCariBirlestir.Id = 47;
            this.btnCariBirlestir.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnCariBirlestir.ImageOptions.SvgImage")));
            this.btnCariBirlestir.Name = "btnCariBirlestir";
            this.btnCariBirlestir.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnCariBirlestir.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCariBirlestir_ItemClick);
            // 
            // btnFirmaBilgileri
            // 
            this.btnFirmaBilgileri.Caption = "Firma Bilgileri";
            this.btnFirmaBilgileri.Id = 160;
            this.btnFirmaBilgileri.ImageOptions.ImageUri.Uri = "Home";
            this.btnFirmaBilgileri.Name = "btnFirmaBilgileri";
            this.btnFirmaBilgileri.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnFirmaBilgileri.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFirmaBilgileri_ItemClick);
            // 
            // btnParametreAyarlari
            // 
            this.btnParametreAyarlari.Caption = "Parametre Ayarları";
            this.btnParametreAyarlari.Id = 161;
            this.btnParametreAyarlari.ImageOptions.ImageUri.Uri = "Customization";
            this.btnParametreAyarlari.Name = "btnParametreAyarlari";
            this.btnParametreAyarlari.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnParametreAyarlari.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnParametreAyarlari_ItemClick);
            // 
            // btnAyarlar
            // 
            this.btnAyarlar.Caption = "Kullanıcı Ayarları";
            this.btnAyarlar.Id = 7;
            this.btnAyarlar.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAyarlar.ImageOptions.Image")));
            this.btnAyarlar.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAyarlar.ImageOptions.LargeImage")));
            this.btnAyarlar.Name = "btnAyarlar";
            this.btnAyarlar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnAyarlar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAyarlar_ItemClick);
            // 
            // btnFisTasarimlari
            // 
            this.btnFisTasarimlari.Caption = "Fiş Tasarımları";
            this.btnFisTasarimlari.Id = 18;
            this.btnFisTasarimlari.ImageOptions.ImageUri.Uri = "Edit";
            this.btnFisTasarimlari.Name = "btnFisTasarimlari";
            this.btnFisTasarimlari.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnFisTasarimlari.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFisTasarimlari_ItemClick);
            // 
            // btnBarkodTasarimlari
            // 
            this.btnBarkodTasarimlari.Caption = "Barkod Tasarımları";
            this.btnBarkodTasarimlari.Id = 151;
            this.btnBarkodTasarimlari.ImageOptions.ImageUri.Uri = "Edit";
            this.btnBarkodTasarimlari.Name = "btnBarkodTasarimlari";
            this.btnBarkodTasarimlari.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnBarkodTasarimlari.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBarkodTasarimlari_ItemClick);
            // 
            // skinRibbonGalleryBarItem1
            // 
            this.skinRibbonGalleryBarItem1.Caption = "Temalar";
            this.skinRibbonGalleryBarItem1.Id = 6;
            this.skinRibbonGalleryBarItem1.Name = "skinRibbonGalleryBarItem1";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "barButtonItem2";
            this.barButtonItem2.Id = 8;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "barButtonItem3";
            this.barButtonItem3.Id = 9;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Alış Satış Faturası";
            this.barSubItem1.Id = 10;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "barButtonItem4";
            this.barButtonItem4.Id = 11;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "Fiş İşlemleri";
            this.barSubItem2.Id = 13;
            this.barSubItem2.ImageOptions.ImageUri.Uri = "Spreadsheet";
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem5), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem6), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem7), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem8)});
            this.barSubItem2.Name = "barSubItem2";
            this.barSubItem2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 14;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "barButtonItem6";
            this.barButtonItem6.Id = 15;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.Caption = "barButtonItem7";
            this.barButtonItem7.Id = 16;
            this.barButtonItem7.Name = "barButtonItem7";
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "barButtonItem8";
            this.barButtonItem8.Id = 17;
            this.barButtonItem8.Name = "barButtonItem8";
            // 
            // btnAIAssistan
            // 
            this.btnAIAssistan.Caption = "AI Asistan";
            this.btnAIAssistan.Id = 200;
            this.btnAIAssistan.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAIAssistan.ImageOptions.Image")));
            this.btnAIAssistan.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAIAssistan.ImageOptions.LargeImage")));
            this.btnAIAssistan.Name = "btnAIAssistan";
            this.btnAIAssistan.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnAIAssistan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAIAssistan_ItemClick);
            // 
            // btnAIAyarlari
            // 
            this.btnAIAyarlari.Caption = "AI Ayarları";
            this.btnAIAyarlari.Id = 201;
            this.btnAIAyarlari.ImageOptions.ImageUri.Uri = "Edit";
            this.btnAIAyarlari.Name = "btnAIAyarlari";
            this.btnAIAyarlari.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnAIAyarlari.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAIAyarlari_ItemClick);
            // 
            // btnBekleyenIslemler
            // 
            this.btnBekleyenIslemler.Caption = "Bekleyen İşlemler";
            this.btnBekleyenIslemler.Id = 1001;
            this.btnBekleyenIslemler.ImageOptions.ImageUri.Uri = "Time";
            this.btnBekleyenIslemler.Name = "btnBekleyenIslemler";
            this.btnBekleyenIslemler.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnBekleyenIslemler.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBekleyenIslemler_ItemClick);
            // 
            // btnHariciTeklifler
            // 
            this.btnHariciTeklifler.Caption = "Harici Teklif Fişleri";
            this.btnHariciTeklifler.Id = 1005;
            this.btnHariciTeklifler.ImageOptions.ImageUri.Uri = "ListBullets";
            this.btnHariciTeklifler.Name = "btnHariciTeklifler";
            this.btnHariciTeklifler.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnHariciTeklifler.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHariciTeklifler_ItemClick);
            // 
            // btnMobilSayimlar
            // 
            this.btnMobilSayimlar.Caption = "Mobil Depo Sayım Fişleri";
            this.btnMobilSayimlar.Id = 1008;
            this.btnMobilSayimlar.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnMobilSayimlar.ImageOptions.SvgImage")));
            this.btnMobilSayimlar.Name = "btnMobilSayimlar";
            this.btnMobilSayimlar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnMobilSayimlar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMobilSayimlar_ItemClick);
            // 
            // btnTeslimEdilenler
            // 
            this.btnTeslimEdilenler.Caption = "Teslim Edilenler";
            this.btnTeslimEdilenler.Id = 1002;
            this.btnTeslimEdilenler.ImageOptions.ImageUri.Uri = "Apply";
            this.btnTeslimEdilenler.Name = "btnTeslimEdilenler";
            this.btnTeslimEdilenler.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnTeslimEdilenler.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTeslimEdilenler_ItemClick);
            // 
            // btnMobilAyarlar
            // 
            this.btnMobilAyarlar.Caption = "Mobil Ayarlar";
            this.btnMobilAyarlar.Id = 1003;
            this.btnMobilAyarlar.ImageOptions.ImageUri.Uri = "Network";
            this.btnMobilAyarlar.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnMobilAyarlar.ImageOptions.SvgImage")));
            this.btnMobilAyarlar.Name = "btnMobilAyarlar";
            this.btnMobilAyarlar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnMobilAyarlar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMobilAyarlar_ItemClick);
            // 
            // btnEIslemler
            // 
            this.btnEIslemler.Caption = "e-Belge İşlemleri";
            this.btnEIslemler.Id = 20;
            this.btnEIslemler.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnEIslemler.ImageOptions.SvgImage")));
            this.btnEIslemler.Name = "btnEIslemler";
            this.btnEIslemler.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // btnEEntegrasyonAyarlari
            // 
            this.btnEEntegrasyonAyarlari.Caption = "e-Entegrasyon Ayarları";
            this.btnEEntegrasyonAyarlari.Id = 21;
            this.btnEEntegrasyonAyarlari.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnEEntegrasyonAyarlari.ImageOptions.SvgImage")));
            this.btnEEntegrasyonAyarlari.Name = "btnEEntegrasyonAyarlari";
            this.btnEEntegrasyonAyarlari.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // btnYuklemeNoktasi
            // 
            this.btnYuklemeNoktasi.Caption = "Yükleme Noktası";
            this.btnYuklemeNoktasi.Id = 22;
            this.btnYuklemeNoktasi.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnYuklemeNoktasi.ImageOptions.SvgImage")));
            this.btnYuklemeNoktasi.Name = "btnYuklemeNoktasi";
            this.btnYuklemeNoktasi.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnYuklemeNoktasi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnYuklemeNoktasi_ItemClick);
            // 
            // bsiTelif
            // 
            this.bsiTelif.Caption = "© 2026 VELRELOR v1.4 | Tüm Hakları Saklıdır";
            this.bsiTelif.Id = 910;
            this.bsiTelif.Name = "bsiTelif";
            // 
            // bsiVeritabani
            // 
            this.bsiVeritabani.Caption = "Veritabanı: Aktif (SQL Server)";
            this.bsiVeritabani.Id = 911;
            this.bsiVeritabani.Name = "bsiVeritabani";
            // 
            // bsiKullanici
            // 
            this.bsiKullanici.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bsiKullanici.Caption = "Kullanıcı: Sistem Yöneticisi";
            this.bsiKullanici.Id = 912;
            this.bsiKullanici.Name = "bsiKullanici";
            // 
            // bsiTarihSaat
            // 
            this.bsiTarihSaat.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bsiTarihSaat.Caption = "19.10.2026 02:50:43";
            this.bsiTarihSaat.Id = 913;
            this.bsiTarihSaat.Name = "bsiTarihSaat";
            // 
            // btnSeritSifirla
            // 
            this.btnSeritSifirla.Caption = "Şerit Görünümünü Sıfırla";
            this.btnSeritSifirla.Id = 2005;
            this.btnSeritSifirla.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnSeritSifirla.ImageOptions.SvgImage")));
            this.btnSeritSifirla.Name = "btnSeritSifirla";
            this.btnSeritSifirla.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnSeritSifirla.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSeritSifirla_ItemClick);
            // 
            // btnLisansVePaketler
            // 
            this.btnLisansVePaketler.Caption = "Lisans & Paketler";
            this.btnLisansVePaketler.Id = 903;
            this.btnLisansVePaketler.ImageOptions.ImageUri.Uri = "Currency";
            this.btnLisansVePaketler.Name = "btnLisansVePaketler";
            this.btnLisansVePaketler.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnLisansVePaketler.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnLisansVePaketler_ItemClick);
            // 
            // btnGuncelSurumIndir
            // 
            this.btnGuncelSurumIndir.Caption = "Güncel Sürümü İndir";
            this.btnGuncelSurumIndir.Id = 906;
            this.btnGuncelSurumIndir.ImageOptions.ImageUri.Uri = "Download";
            this.btnGuncelSurumIndir.Name = "btnGuncelSurumIndir";
            this.btnGuncelSurumIndir.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnGuncelSurumIndir.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGuncelSurumIndir_ItemClick);
            // 
            // btnKlavyeKisayollari
            // 
            this.btnKlavyeKisayollari.Caption = "Klavye Kısayolları";
            this.btnKlavyeKisayollari.Id = 904;
            this.btnKlavyeKisayollari.ImageOptions.ImageUri.Uri = "Index";
            this.btnKlavyeKisayollari.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnKlavyeKisayollari.ImageOptions.SvgImage")));
            this.btnKlavyeKisayollari.Name = "btnKlavyeKisayollari";
            this.btnKlavyeKisayollari.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnKlavyeKisayollari.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnKlavyeKisayollari_ItemClick);
            // 
            // btnTeknikDestek
            // 
            this.btnTeknikDestek.Caption = "Teknik Destek & İletişim";
            this.btnTeknikDestek.Id = 905;
            this.btnTeknikDestek.ImageOptions.ImageUri.Uri = "CustomerService";
            this.btnTeknikDestek.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnTeknikDestek.ImageOptions.SvgImage")));
            this.btnTeknikDestek.Name = "btnTeknikDestek";
            this.btnTeknikDestek.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnTeknikDestek.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTeknikDestek_ItemClick);
            // 
            // bsiSonYedek
            // 
            this.bsiSonYedek.Caption = "💾 Son Yedek: Hesaplanıyor...";
            this.bsiSonYedek.Id = 906;
            this.bsiSonYedek.Name = "bsiSonYedek";
            this.bsiSonYedek.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnYedekDiziniAc_ItemClick);
            // 
            // btnYedekDiziniAc
            // 
            this.btnYedekDiziniAc.Caption = "📂 Yedek Klasörünü Aç";
            this.btnYedekDiziniAc.Id = 907;
            this.btnYedekDiziniAc.Name = "btnYedekDiziniAc";
            this.btnYedekDiziniAc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnYedekDiziniAc_ItemClick);
            // 
            // pageModuller
            // 
            this.pageModuller.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.groupModuller,
            this.groupRaporlar});
            this.pageModuller.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pageModuller.ImageOptions.Image")));
            this.pageModuller.Name = "pageModuller";
            this.pageModuller.Text = "Genel Modüller";
            // 
            // groupModuller
            // 
            this.groupModuller.ItemLinks.Add(this.btnRibbonHizliSatis);
            this.groupModuller.ItemLinks.Add(this.btnCariYonetimi);
            this.groupModuller.ItemLinks.Add(this.btnKasaYonetimi);
            this.groupModuller.ItemLinks.Add(this.btnCekYonetimi);
            this.groupModuller.ItemLinks.Add(this.btnSenetYonetimi);
            this.groupModuller.ItemLinks.Add(this.btnStokYonetimi);
            this.groupModuller.ItemLinks.Add(this.btnDepoYonetimi);
            this.groupModuller.ItemLinks.Add(this.btnFisIslemleri);
            this.groupModuller.ItemLinks.Add(this.btnBarkodEtiket);
            this.groupModuller.ItemLinks.Add(this.btnEIslemler);
            this.groupModuller.Name = "groupModuller";
            this.groupModuller.Text = "Temel Modüller";
            // 
            // groupRaporlar
            // 
            this.groupRaporlar.ItemLinks.Add(this.btnDashboard);
            this.groupRaporlar.ItemLinks.Add(this.btnGunSonuZRaporu);
            this.groupRaporlar.Name = "groupRaporlar";
            this.groupRaporlar.Text = "Özet Panel";
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup4});
            this.ribbonPage2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ribbonPage2.ImageOptions.Image")));
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "Veri Ambarı";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.btnGelismisRaporlar);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Veri Ambarı Raporları";
            // 
            // ribbonPage3
            // 
            this.ribbonPage3.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup5});
            this.ribbonPage3.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("ribbonPage3.ImageOptions.SvgImage")));
            this.ribbonPage3.Name = "ribbonPage3";
            this.ribbonPage3.Text = "Mobil Saha Yönetimi";
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.ItemLinks.Add(this.btnBekleyenIslemler);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnHariciTeklifler);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnTeslimEdilenler);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnYuklemeNoktasi);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnMobilSayimlar);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.Text = "Mobil Saha İşlemleri";
            // 
            // ribbonPage4
            // 
            this.ribbonPage4.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.groupFirmaAyarlari,
            this.groupSistem,
            this.groupKullaniciAyarlari,
            this.groupTasarimAyarlari,
            this.groupEntegrasyonAyarlari,
            this.groupTemalar});
            this.ribbonPage4.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("ribbonPage4.ImageOptions.SvgImage")));
            this.ribbonPage4.Name = "ribbonPage4";
            this.ribbonPage4.Text = "Sistem Ve Ayarlar";
            // 
            // groupFirmaAyarlari
            // 
            this.groupFirmaAyarlari.ItemLinks.Add(this.btnFirmaBilgileri);
            this.groupFirmaAyarlari.ItemLinks.Add(this.btnParametreAyarlari);
            this.groupFirmaAyarlari.Name = "groupFirmaAyarlari";
            this.groupFirmaAyarlari.Text = "Firma & Şirket";
            // 
            // groupSistem
            // 
            this.groupSistem.ItemLinks.Add(this.btnYedekle);
            this.groupSistem.ItemLinks.Add(this.btnLoglar);
            this.groupSistem.ItemLinks.Add(this.btnSqlScript);
            this.groupSistem.ItemLinks.Add(this.btnStokBirlestir);
            this.groupSistem.ItemLinks.Add(this.btnCariBirlestir);
            this.groupSistem.Name = "groupSistem";
            this.groupSistem.Text = "Sistem İşlemleri";
            // 
            // groupKullaniciAyarlari
            // 
            this.groupKullaniciAyarlari.ItemLinks.Add(this.btnAyarlar);
            this.groupKullaniciAyarlari.Name = "groupKullaniciAyarlari";
            this.groupKullaniciAyarlari.Text = "Kullanıcı & Güvenlik";
            // 
            // groupTasarimAyarlari
            // 
            this.groupTasarimAyarlari.ItemLinks.Add(this.btnFisTasarimlari);
            this.groupTasarimAyarlari.ItemLinks.Add(this.btnBarkodTasarimlari);
            this.groupTasarimAyarlari.Name = "groupTasarimAyarlari";
            this.groupTasarimAyarlari.Text = "Tasarım Ayarları";
            // 
            // groupEntegrasyonAyarlari
            // 
            this.groupEntegrasyonAyarlari.ItemLinks.Add(this.btnEEntegrasyonAyarlari);
            this.groupEntegrasyonAyarlari.ItemLinks.Add(this.btnMobilAyarlar);
            this.groupEntegrasyonAyarlari.ItemLinks.Add(this.btnAIAyarlari);
            this.groupEntegrasyonAyarlari.ItemLinks.Add(this.btnAIAssistan);
            this.groupEntegrasyonAyarlari.Name = "groupEntegrasyonAyarlari";
            this.groupEntegrasyonAyarlari.Text = "Entegrasyon & AI";
            // 
            // groupTemalar
            // 
            this.groupTemalar.ItemLinks.Add(this.skinRibbonGalleryBarItem1);
            this.groupTemalar.ItemLinks.Add(this.btnSeritSifirla);
            this.groupTemalar.Name = "groupTemalar";
            this.groupTemalar.Text = "Görünüm";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup2,
            this.groupYardimRehberi,
            this.groupDestekIletisim});
            this.ribbonPage1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ribbonPage1.ImageOptions.Image")));
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Hakkında";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.btnHakkinda);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnLisansVePaketler);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnGuncelSurumIndir);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Bilgi & Lisans";
            // 
            // groupYardimRehberi
            // 
            this.groupYardimRehberi.ItemLinks.Add(this.btnKullanimKilavuzu);
            this.groupYardimRehberi.ItemLinks.Add(this.btnKlavyeKisayollari);
            this.groupYardimRehberi.Name = "groupYardimRehberi";
            this.groupYardimRehberi.Text = "Yardım & Kılavuz";
            // 
            // groupDestekIletisim
            // 
            this.groupDestekIletisim.ItemLinks.Add(this.btnTeknikDestek);
            this.groupDestekIletisim.Name = "groupDestekIletisim";
            this.groupDestekIletisim.Text = "Destek & İletişim";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.bsiTelif);
            this.ribbonStatusBar.ItemLinks.Add(this.bsiVeritabani);
            this.ribbonStatusBar.ItemLinks.Add(this.bsiSonYedek);
            this.ribbonStatusBar.ItemLinks.Add(this.btnYedekDiziniAc);
            this.ribbonStatusBar.ItemLinks.Add(this.bsiKullanici);
            this.ribbonStatusBar.ItemLinks.Add(this.bsiTarihSaat);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 441);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1043, 24);
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // ribbonPageGroup6
            // 
            this.ribbonPageGroup6.Name = "ribbonPageGroup6";
            this.ribbonPageGroup6.Text = "ribbonPageGroup6";
            // 
            // AnaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1043, 465);
            this.Controls.Add(this.ribbon);
            this.Controls.Add(this.ribbonStatusBar);
            this.Name = "AnaForm";
            this.Ribbon = this.ribbon;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "VELRELOR 1.4";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Manages warehouses in one form with three panels: the warehouse list, the selected warehouse's
 * inventory and its movement statement. The constructor wires every button, filter and shortcut
 * and sets button permissions. Load sets the date and type filters, styles and grid behaviours,
 * shows the list view, fills it and restores the three saved grid layouts. GorunumuDegistir
 * switches panels and captions, while DepoSeciminiGuncelle copies the focused list row into the
 * _secili fields that the inventory, statement, export and caption code read. On closing, the grid
 * filters are cleared and the three layouts are saved.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    public partial class frmDepoYonetimi : XtraForm
    {
        /// <summary>
        /// Current view. YenileAktifMod, KapatVeyaGeriDon and SeciliDepoIdGetir branch on it, and
        /// only GorunumuDegistir changes it.
        /// </summary>
        private DepoGorunumModu _aktifMod = DepoGorunumModu.DepolarListesi;
        /// <summary>
        /// Stays 0, with an empty name and code, until DepoSeciminiGuncelle reads a valid row.
        /// Until then, refreshes pass 0, captions show an empty name and export file names have an
        /// empty code part.
        /// </summary>
        private int _seciliDepoID = 0;
        private string _seciliDepoAdi = "";
        private string _seciliDepoKodu = "";

        public frmDepoYonetimi()
        {
            // Must run first, because every handler and permission check below uses the designer's
            // controls.
            this.InitializeComponent();
            
            // Runs after the constructor, so every handler below is already attached when these
            // first values are set. Layouts are restored only after grid setup and the first list
            // load.
            this.Load += (s, e) =>
            {
                // Tarih filtreleri başlangıç değerleri
                dtEkstreBaslangic.DateTime = new DateTime(2000, 1, 1);
                // Today at 00:00, plus one day, minus one tick, gives today at 23:59:59.9999999,
                // so records from late today still fall inside the range.
                dtEkstreBitis.DateTime = DateTime.Now.Date.AddDays(1).AddTicks(-1);
                // cmbEkstreTur.SelectedIndexChanged is already wired. If this assignment changes
                // the index, ListeleDepoEkstresi runs here with _seciliDepoID still 0.
                cmbEkstreTur.SelectedIndex = 0;

                // İkon boyut ve stillerini ayarla
                SetupIconStyles();

                // Sağ tık menüsünü kur
                SetupContextMenu();

                // Form yüklendiğinde standart Grid davranışlarını (Group, Filter, Summary) ata
                SetupGridBehaviors();

                // Başlangıç görünümü
                GorunumuDegistir(DepoGorunumModu.DepolarListesi);
                ListeleDepolar();

                GridLayoutHelper.RestoreLayout(gvDepolar, this.Name, "gvDepolar");
                GridLayoutHelper.RestoreLayout(gvIcerik, this.Name, "gvIcerik");
                GridLayoutHelper.RestoreLayout(gvEkstre, this.Name, "gvEkstre");
            };

            // Filters are cleared before saving, so a filter left on by the user is not in the
            // views when their layouts are saved. Any exception is swallowed, so a failed save
            // never stops the form from closing.
            this.FormClosing += (s, e) =>
            {
                try
                {
                    if (gvDepolar != null) gvDepolar.ActiveFilter.Clear();
                    if (gvIcerik != null) gvIcerik.ActiveFilter.Clear();
                    if (gvEkstre != null) gvEkstre.ActiveFilter.Clear();
                    GridLayoutHelper.SaveLayout(gvDepolar, this.Name, "gvDepolar", kapanis: true);
                    GridLayoutHelper.SaveLayout(gvIcerik, this.Name, "gvIcerik", kapanis: true);
                    GridLayoutHelper.SaveLayout(gvEkstre, this.Name, "gvEkstre", kapanis: true);
                }
                catch { }
            };

            // Navigasyon Düğmeleri Olayları
            btnNavDepolar.Click += (s, e) => GorunumuDegistir(DepoGorunumModu.DepolarListesi);
            // The navigation buttons and the bottom panel buttons call the same methods with the
            // same arguments, so both routes behave alike.
            btnNavIcerik.Click += (s, e) => DepoIceriginiAc(0);
            btnNavEkstre.Click += (s, e) => DepoEkstresiniAc(0, 0);

            // Geri Düğmeleri Olayları
            btnGeriDepolar1.Click += (s, e) => GorunumuDegistir(DepoGorunumModu.DepolarListesi);
            btnGeriDepolar2.Click += (s, e) => GorunumuDegistir(DepoGorunumModu.DepolarListesi);

            // Üst Filtreler
            radioDepolar.SelectedIndexChanged += (s, e) => ListeleDepolar();
            // Filter changes reload with the last stored warehouse, not the focused row. The
            // statement always passes 0 as its second argument, the same as YenileAktifMod.
            radioIcerik.SelectedIndexChanged += (s, e) => ListeleDepoIcerigi(_seciliDepoID);
            btnEkstreFiltrele.Click += (s, e) => ListeleDepoEkstresi(_seciliDepoID, 0);
            cmbEkstreTur.SelectedIndexChanged += (s, e) => ListeleDepoEkstresi(_seciliDepoID, 0);

            // Alt Buton Panel Olayları
            btnYenile.Click += (s, e) => YenileAktifMod();
            // Each lambda forwards to a named handler. btnKapat goes through KapatVeyaGeriDon, so
            // in a sub-view it acts as Back rather than Close.
            btnSil.Click += (s, e) => btnSil_Click(s, e);
            btnVarsayilanYap.Click += (s, e) => btnVarsayilanYap_Click(s, e);
            btnDepoIslemleri.Click += (s, e) => btnDepoIslemleri_Click(s, e);
            btnDepoIcerigi.Click += (s, e) => DepoIceriginiAc(0);
            btnDepoEkstresi.Click += (s, e) => DepoEkstresiniAc(0, 0);
            btnDuzenle.Click += (s, e) => btnDuzenle_Click(s, e);
            btnYeni.Click += (s, e) => btnYeni_Click(s, e);
            btnKapat.Click += (s, e) => KapatVeyaGeriDon();

            // Diğer Otomatik Toolbar Butonları
            btnIcerikSayim.Click += (s, e) =>
            {
                // Opens a list of two actions above the button. Each tuple gives the text, icon
                // key, action, a default flag and an optional colour. Only the first entry is
                // marked default and given a green colour.
                YukariAcilanButonListesiGoster(btnIcerikSayim, new (string Metin, string IconKey, Action Islem, bool Varsayilan, Color? Renk)[]
                {
                    ("Sayım Fişi Oluştur", "actions/new", () => SayimFisiOlusturAc(0), true, Color.FromArgb(22, 101, 52)),
                    ("Tek Ürün Hızlı Giriş / Çıkış", "actions/open", () => IcerikSayimAc(), false, null)
                });
            };
            btnIcerikTransfer.Click += (s, e) => IcerikTransferAc();
            // Titles and file names come from the stored selection. For example, code D01 exports
            // as DepoIcerik_D01_ followed by today's date as eight digits (yyyyMMdd).
            btnIcerikYazdir.Click += (s, e) => GridExportYardimcisi.Yazdir(gcIcerik, gvIcerik, $"{_seciliDepoAdi} - Depo Stok Envanteri");
            btnIcerikExcel.Click += (s, e) => GridExportYardimcisi.ExportGrid(gcIcerik, $"DepoIcerik_{_seciliDepoKodu}_{DateTime.Now:yyyyMMdd}");
            btnEkstreYazdir.Click += (s, e) => GridExportYardimcisi.Yazdir(gcEkstre, gvEkstre, $"{_seciliDepoAdi} - Depo Hareket Ekstresi");
            btnEkstreExcel.Click += (s, e) => GridExportYardimcisi.ExportGrid(gcEkstre, $"DepoEkstre_{_seciliDepoKodu}_{DateTime.Now:yyyyMMdd}");

            // Klavye Kısayolları
            this.KeyDown += frmDepoYonetimi_KeyDown;

            // Permissions are checked once, at construction. Add, edit and set-default share one
            // permission key, while delete, count and transfer each have their own. A missing
            // permission only disables the button.
            if (btnYeni != null) btnYeni.Enabled = KullaniciSession.YetkiVarMi("ofis.depoEkleDuzenle");
            if (btnDuzenle != null) btnDuzenle.Enabled = KullaniciSession.YetkiVarMi("ofis.depoEkleDuzenle");
            if (btnVarsayilanYap != null) btnVarsayilanYap.Enabled = KullaniciSession.YetkiVarMi("ofis.depoEkleDuzenle");
            if (btnSil != null) btnSil.Enabled = KullaniciSession.YetkiVarMi("ofis.depoSil");
            if (btnIcerikSayim != null) btnIcerikSayim.Enabled = KullaniciSession.YetkiVarMi("ofis.depoSayim");
            if (btnIcerikTransfer != null) btnIcerikTransfer.Enabled = KullaniciSession.YetkiVarMi("ofis.depoTransfer");
        }

        /// <summary>
        /// If the image cache is null, the method returns before any icon is set, and every button
        /// stays without an image. Bottom and navigation buttons use 16x16 icons, and the smaller
        /// toolbar buttons inside the views use 14x14.
        /// </summary>
        private void SetupIconStyles()
        {
            if (DevExpress.Images.ImageResourceCache.Default == null) return;

            // Tüm DevExpress basit düğmelerine SVG resimlerini ve 16x16 boyut kilidini uygula (küçük ve iç içe girmeyi engeller)
            btnYeni.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
            btnYeni.ImageOptions.SvgImageSize = new Size(16, 16);
            
            btnDuzenle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
            btnDuzenle.ImageOptions.SvgImageSize = new Size(16, 16);

            btnVarsayilanYap.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            btnVarsayilanYap.ImageOptions.SvgImageSize = new Size(16, 16);

            btnSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
            btnSil.ImageOptions.SvgImageSize = new Size(16, 16);

            btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            btnYenile.ImageOptions.SvgImageSize = new Size(16, 16);

            btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);

            btnDepoIslemleri.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
            btnDepoIslemleri.ImageOptions.SvgImageSize = new Size(16, 16);

            btnDepoIcerigi.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");
            btnDepoIcerigi.ImageOptions.SvgImageSize = new Size(16, 16);

            btnDepoEkstresi.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report");
            btnDepoEkstresi.ImageOptions.SvgImageSize = new Size(16, 16);

            btnGeriDepolar1.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/undo");
            btnGeriDepolar1.ImageOptions.SvgImageSize = new Size(16, 16);
            
            btnGeriDepolar2.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/undo");
            btnGeriDepolar2.ImageOptions.SvgImageSize = new Size(16, 16);

            btnIcerikSayim.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
            btnIcerikSayim.ImageOptions.SvgImageSize = new Size(14, 14);
            
            btnIcerikTransfer.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("navigation");
            btnIcerikTransfer.ImageOptions.SvgImageSize = new Size(14, 14);

            btnIcerikYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
            btnIcerikYazdir.ImageOptions.SvgImageSize = new Size(14, 14);

            btnIcerikExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            btnIcerikExcel.ImageOptions.SvgImageSize = new Size(14, 14);

            btnEkstreFiltrele.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/filter");
            btnEkstreFiltrele.ImageOptions.SvgImageSize = new Size(14, 14);

            btnEkstreYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
            btnEkstreYazdir.ImageOptions.SvgImageSize = new Size(14, 14);

            btnEkstreExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            btnEkstreExcel.ImageOptions.SvgImageSize = new Size(14, 14);

            // Navigasyon ikonları
            btnNavDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/home");
            btnNavDepolar.ImageOptions.SvgImageSize = new Size(16, 16);

            btnNavIcerik.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");
            btnNavIcerik.ImageOptions.SvgImageSize = new Size(16, 16);

            btnNavEkstre.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report");
            btnNavEkstre.ImageOptions.SvgImageSize = new Size(16, 16);
        }

        /// <summary>
        /// Exactly one of the three panels is visible for each of the three modes. Captions read
        /// _seciliDepoAdi, so the selection must be stored before switching to the inventory or
        /// statement view. No data is reloaded here; only the header panel is refreshed at the end.
        /// </summary>
        public void GorunumuDegistir(DepoGorunumModu yeniMod)
        {
            _aktifMod = yeniMod;

            // View panellerinin görünürlüklerini ayarla
            pnlViewDepolar.Visible = (yeniMod == DepoGorunumModu.DepolarListesi);
            pnlViewIcerik.Visible = (yeniMod == DepoGorunumModu.DepoIcerigi);
            pnlViewEkstre.Visible = (yeniMod == DepoGorunumModu.DepoEkstresi);

            // Navigasyon Düğme Stillerini Güncelle (Aktif olanı vurgula)
            AyarlaNavButonStili(btnNavDepolar, yeniMod == DepoGorunumModu.DepolarListesi);
            AyarlaNavButonStili(btnNavIcerik, yeniMod == DepoGorunumModu.DepoIcerigi);
            AyarlaNavButonStili(btnNavEkstre, yeniMod == DepoGorunumModu.DepoEkstresi);

            switch (yeniMod)
            {
                case DepoGorunumModu.DepolarListesi:
                    lblAktifGorunum.Text = "Aktif Mod: Depolar Listesi";
                    this.Text = "Depo ve Envanter Yönetimi";
                    btnDepoIcerigi.Text = "📦 Depo İçeriği";
                    btnDepoEkstresi.Text = "📋 Depo Ekstresi";
                    break;
                case DepoGorunumModu.DepoIcerigi:
                    lblAktifGorunum.Text = $"Aktif Mod: {_seciliDepoAdi} - Depo İçeriği (Envanter)";
                    this.Text = $"Depo İçeriği: {_seciliDepoAdi}";
                    btnDepoIcerigi.Text = "✔ Depo İçeriği (Aktif)";
                    btnDepoEkstresi.Text = "📋 Depo Ekstresi";
                    break;
                case DepoGorunumModu.DepoEkstresi:
                    lblAktifGorunum.Text = $"Aktif Mod: {_seciliDepoAdi} - Hareket Ekstresi";
                    this.Text = $"Depo Ekstresi: {_seciliDepoAdi}";
                    btnDepoIcerigi.Text = "📦 Depo İçeriği";
                    btnDepoEkstresi.Text = "✔ Depo Ekstresi (Aktif)";
                    break;
            }

            UstBilgiPaneliniGuncelle();
        }

        /// <summary>
        /// Both branches set all three Use flags to true, so the explicit font and colours override
        /// the skin in either state. A new Font object is created on every call.
        /// </summary>
        private void AyarlaNavButonStili(SimpleButton btn, bool aktif)
        {
            if (aktif)
            {
                btn.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
                btn.Appearance.ForeColor = Color.MidnightBlue;
                btn.Appearance.BackColor = Color.FromArgb(224, 242, 254); // #e0f2fe
                btn.Appearance.Options.UseFont = true;
                btn.Appearance.Options.UseForeColor = true;
                btn.Appearance.Options.UseBackColor = true;
            }
            else
            {
                btn.Appearance.Font = new Font("Segoe UI", 9.5F, FontStyle.Regular);
                btn.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
                btn.Appearance.BackColor = Color.Transparent;
                btn.Appearance.Options.UseFont = true;
                btn.Appearance.Options.UseForeColor = true;
                btn.Appearance.Options.UseBackColor = true;
            }
        }

        /// <summary>
        /// Reloads only the visible view, using the stored warehouse ID outside the list view, then
        /// refreshes the header panel.
        /// </summary>
        private void YenileAktifMod()
        {
            switch (_aktifMod)
            {
                case DepoGorunumModu.DepolarListesi:
                    ListeleDepolar();
                    break;
                case DepoGorunumModu.DepoIcerigi:
                    ListeleDepoIcerigi(_seciliDepoID);
                    break;
                case DepoGorunumModu.DepoEkstresi:
                    ListeleDepoEkstresi(_seciliDepoID, 0);
                    break;
            }
            UstBilgiPaneliniGuncelle();
        }

        /// <summary>
        /// Acts as Back while a sub-view is open; only in the list view does it close the form.
        /// </summary>
        private void KapatVeyaGeriDon()
        {
            if (_aktifMod != DepoGorunumModu.DepolarListesi)
            {
                GorunumuDegistir(DepoGorunumModu.DepolarListesi);
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// In list view, this returns the focused row's DepoID without storing it. Otherwise, or
        /// when no data row is focused (a negative handle such as a group row) or the value is not
        /// an integer, it falls back to the stored ID. For example, a focused value of "7" returns
        /// 7, while a null value returns _seciliDepoID.
        /// </summary>
        private int SeciliDepoIdGetir()
        {
            if (_aktifMod == DepoGorunumModu.DepolarListesi && gvDepolar.FocusedRowHandle >= 0)
            {
                var val = gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "DepoID");
                if (val != null && int.TryParse(val.ToString(), out int id))
                {
                    return id;
                }
            }
            return _seciliDepoID;
        }

        /// <summary>
        /// Stores the focused row's warehouse and fills the header labels. If no valid row or ID is
        /// found, nothing changes and the previous selection and labels remain.
        /// </summary>
        private void DepoSeciminiGuncelle()
        {
            if (gvDepolar.FocusedRowHandle >= 0)
            {
                var val = gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "DepoID");
                if (val != null && int.TryParse(val.ToString(), out int id))
                {
                    _seciliDepoID = id;
                    // Cells are read by their display field names, such as "Depo Adı", so these
                    // strings must match the data source's column names exactly. A null cell
                    // becomes an empty string.
                    _seciliDepoAdi = gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Depo Adı")?.ToString() ?? "";
                    _seciliDepoKodu = gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Depo Kodu")?.ToString() ?? "";

                    lblDepoAdi.Text = _seciliDepoAdi;
                    lblDepoKodu.Text = _seciliDepoKodu;
                    // Contact and location fields show "-" when the cell is null, unlike the name
                    // and code, which become empty.
                    lblYetkili.Text = gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Yetkili")?.ToString() ?? "-";
                    lblTelefon.Text = gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Telefon")?.ToString() ?? "-";
                    lblKonum.Text = gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Adres / Konum")?.ToString() ?? "-";
                    
                    // Only a null cell is replaced by false before the conversion. The default
                    // badge is shown only for a true value.
                    bool vars = Convert.ToBoolean(gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "VarsayilanMi") ?? false);
                    lblVarsayilanBadge.Visible = vars;

                    // Totals are converted to decimal, with a null cell treated as 0. Product
                    // variety is converted to an int in the same way.
                    decimal topGiris = Convert.ToDecimal(gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Toplam Giriş") ?? (decimal)0);
                    decimal topCikis = Convert.ToDecimal(gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Toplam Çıkış") ?? (decimal)0);
                    decimal mevcut = Convert.ToDecimal(gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Toplam Stok Miktarı") ?? (decimal)0);
                    int cesit = Convert.ToInt32(gvDepolar.GetRowCellValue(gvDepolar.FocusedRowHandle, "Ürün Çeşidi") ?? 0);

                    // Uses the current culture with two decimals. For example, 1234.5 prints as
                    // 1,234.50 under an English culture.
                    lblTopGiris.Text = $"Top. Giriş: {topGiris:N2} ADET";
                    lblTopCikis.Text = $"Top. Çıkış: {topCikis:N2} ADET";
                    lblMevcutMiktar.Text = $"{mevcut:N2} ADET";
                    // Zero or a positive stock is shown green, and a negative one red. For
                    // example, 0 is green and -2.5 is red.
                    lblMevcutMiktar.ForeColor = mevcut >= 0 ? Color.ForestGreen : Color.Firebrick;
                    // N0 formats the variety count with no decimals and a thousands separator; for
                    // example, 1500 prints as 1,500 under an English culture.
                    lblCesitSayisi.Text = $"{cesit:N0} Çeşit Kayıtlı Ürün";
                }
            }
        }
    }
}

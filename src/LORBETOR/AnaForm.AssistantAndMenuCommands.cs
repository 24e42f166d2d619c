/*
 * Opens application screens from two entry points: a text-driven method that matches keywords in a
 * module name, and ribbon button handlers. Both paths check permissions before showing a form, and
 * the ribbon handlers also check license features and write view logs. Most screens go through
 * OpenFormInTab, which reuses an open MDI child of the same type and records each new child's open
 * time in _childOpenTimes. Other screens are modal dialogs that are disposed on close. The search
 * helpers open a management screen and pass the search text to it, and the backup helpers open the
 * backup folder and show the last backup time.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using System;
using System.Linq;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class AnaForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Matches the module text against keyword groups in a fixed order and opens the first
        /// screen whose group matches, returning a status message for the caller to show. A failed
        /// permission check returns a message starting with ⛔. If no keyword matches it returns
        /// null, and if opening throws it returns a warning with the exception text. arg is used
        /// only by the cari and stok branches, as search text.
        /// </summary>
        public string AsistanModulAc(string modulAdi, string arg = null)
        {
            try
            {
                // Lowercasing uses Turkish culture, so "İ" becomes "i" and "I" becomes "ı". A null
                // name becomes "", which matches no branch and yields null. Example: "  Kasa "
                // becomes "kasa" and opens the kasa screen.
                string m = (modulAdi ?? "").Trim().ToLower(new System.Globalization.CultureInfo("tr-TR"));
                // This group is checked first, so any text containing "mobil" lands here even when
                // it also contains "ayar". The later ayar branch also excludes "mobil".
                if (m.Contains("mobil") || m.Contains("saha") || m.Contains("vds"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ Mobil Saha ve VDS Ayarlarına sadece Sistem Yöneticisi erişebilir.";
                    // The dialog is modal, so the success message is returned only after it
                    // closes, and the using block disposes it.
                    using (frmMobilAyarlar frm = new frmMobilAyarlar())
                    {
                        frm.ShowDialog(this);
                    }
                    return "✅ Mobil Saha ve VDS Bağlantı Ayarları ekranı açıldı.";
                }
                // Texts containing a merge phrase are excluded here so they fall through to the
                // admin-only cari merge branch further down. Without the exclusion, "cari
                // birleştir" would open the ordinary cari screen.
                if ((m.Contains("cari") || m.Contains("müşteri") || m.Contains("musteri") || m.Contains("tedarikçi") || m.Contains("tedarikci")) && !m.Contains("cari birleştir") && !m.Contains("cari birlestir") && !m.Contains("caribirlestir"))
                {
                    if (!KullaniciSession.YetkiVarMi("Cari")) return "⛔ Cari Hesap Yönetimine erişim yetkiniz bulunmamaktadır.";
                    // AsistanCariAramaVeIslem opens the screen again itself. Its boolean result is
                    // ignored, so the message reports a search even when no record was selected.
                    OpenCariYonetimi();
                    if (!string.IsNullOrWhiteSpace(arg))
                    {
                        AsistanCariAramaVeIslem(arg);
                        return $"✅ Cari Hesap Yönetimi açıldı ve '{arg}' arandı.";
                    }
                    return "✅ Cari Hesap Yönetimi ekranı açıldı.";
                }
                if (m.Contains("kasa") || m.Contains("nakit"))
                {
                    if (!KullaniciSession.YetkiVarMi("Kasa")) return "⛔ Kasa Yönetimine erişim yetkiniz bulunmamaktadır.";
                    OpenKasaYonetimi();
                    return "✅ Kasa Yönetimi ekranı açıldı.";
                }
                // Branch order decides overlaps. "stok raporu" opens the stock screen because this
                // check comes before the rapor branch, and "depo stok" also lands here rather than
                // in the depo branch.
                if ((m.Contains("stok") || m.Contains("ürün") || m.Contains("urun") || m.Contains("envanter")) && !m.Contains("stok birleştir") && !m.Contains("stok birlestir") && !m.Contains("stokbirlestir"))
                {
                    if (!KullaniciSession.YetkiVarMi("Stok")) return "⛔ Stok Yönetimine erişim yetkiniz bulunmamaktadır.";
                    OpenStokYonetimi();
                    if (!string.IsNullOrWhiteSpace(arg))
                    {
                        AsistanStokAramaVeIslem(arg);
                        return $"✅ Stok Yönetimi açıldı ve '{arg}' arandı.";
                    }
                    return "✅ Stok Yönetimi ekranı açıldı.";
                }
                if (m.Contains("depo"))
                {
                    // Either the Stok or the Depo permission is enough.
                    if (!KullaniciSession.YetkiVarMi("Stok") && !KullaniciSession.YetkiVarMi("Depo")) return "⛔ Depo Yönetimine erişim yetkiniz bulunmamaktadır.";
                    OpenFormInTab(new frmDepoYonetimi());
                    return "✅ Çoklu Depo ve Envanter Yönetimi ekranı açıldı.";
                }
                // Z report and end-of-day phrases are excluded so they reach their own branch
                // below, which opens the Z report instead of the general report screen.
                if ((m.Contains("rapor") || m.Contains("veri ambar") || m.Contains("ambar") || m.Contains("analiz")) && !m.Contains("z rapor") && !m.Contains("zrapor") && !m.Contains("gün sonu") && !m.Contains("gun sonu"))
                {
                    if (!KullaniciSession.YetkiVarMi("Raporlar")) return "⛔ Gelişmiş Raporlar ve Veri Ambarına erişim yetkiniz bulunmamaktadır.";
                    OpenRaporlar();
                    return "✅ Veri Ambarı ve Gelişmiş Raporlar ekranı açıldı.";
                }
                // This screen has no permission check here. The same is true for the help,
                // shortcut, support, quote, pending, delivered, loading and voucher branches.
                if (m.Contains("hızlı satış") || m.Contains("hizli satis") || m.Contains("pos"))
                {
                    OpenFormInTab(new frmHizliSatis());
                    return "✅ Hızlı Satış POS ekranı açıldı.";
                }
                if (m.Contains("çek") || m.Contains("cek"))
                {
                    // Either the Cari or the Cek permission is enough. The senet branch below
                    // follows the same pattern with Senet.
                    if (!KullaniciSession.YetkiVarMi("Cari") && !KullaniciSession.YetkiVarMi("Cek")) return "⛔ Çek Yönetimine erişim yetkiniz bulunmamaktadır.";
                    OpenCekYonetimi();
                    return "✅ Çek Yönetimi ekranı açıldı.";
                }
                if (m.Contains("senet"))
                {
                    if (!KullaniciSession.YetkiVarMi("Cari") && !KullaniciSession.YetkiVarMi("Senet")) return "⛔ Senet Yönetimine erişim yetkiniz bulunmamaktadır.";
                    OpenSenetYonetimi();
                    return "✅ Senet Yönetimi ekranı açıldı.";
                }
                if (m.Contains("z rapor") || m.Contains("zrapor") || m.Contains("gün sonu") || m.Contains("gun sonu"))
                {
                    if (!KullaniciSession.YetkiVarMi("Raporlar")) return "⛔ Gün Sonu Z Raporuna erişim yetkiniz bulunmamaktadır.";
                    OpenGunSonuZRaporu();
                    return "✅ Gün Sonu Z Raporu ekranı açıldı.";
                }
                if (m.Contains("barkod") || m.Contains("etiket"))
                {
                    // This path checks "ofis.stokFiyat" through YetkiVarMi only. The ribbon
                    // handler for the same screen also checks the BarkodEtiket license.
                    if (!KullaniciSession.YetkiVarMi("ofis.stokFiyat")) return "⛔ Barkod & Etiket Basımına erişim yetkiniz bulunmamaktadır.";
                    OpenFormInTab(new frmBarkodEtiketBasimi());
                    return "✅ Barkod & Etiket Basım ekranı açıldı.";
                }
                if (m.Contains("yedek") || m.Contains("backup"))
                {
                    if (!KullaniciSession.YetkiVarMi("Yedekle")) return "⛔ Veritabanı Yedekleme modülüne erişim yetkiniz bulunmamaktadır.";
                    OpenFormInTab(new frmYedekle());
                    return "✅ Veritabanı Yedekleme ve Geri Yükleme ekranı açıldı.";
                }
                // This branch can be reached only because the stok branch above excludes these
                // phrases.
                if (m.Contains("stok birleştir") || m.Contains("stok birlestir") || m.Contains("stokbirlestir"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ Stok Birleştirme aracına sadece Sistem Yöneticisi erişebilir.";
                    OpenFormInTab(new frmStokBirlestir());
                    return "✅ Stok Birleştirme ekranı açıldı.";
                }
                if (m.Contains("cari birleştir") || m.Contains("cari birlestir") || m.Contains("caribirlestir"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ Cari Birleştirme aracına sadece Sistem Yöneticisi erişebilir.";
                    OpenFormInTab(new frmCariBirlestir());
                    return "✅ Cari Birleştirme ekranı açıldı.";
                }
                if (m.Contains("firma") || m.Contains("şirket") || m.Contains("sirket"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ Firma ve Şirket bilgilerine sadece Sistem Yöneticisi erişebilir.";
                    OpenFormInTab(new frmFirmaBilgileri(false));
                    return "✅ Firma ve Şirket Bilgileri ekranı açıldı.";
                }
                if (m.Contains("parametre"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ Parametre Ayarlarına sadece Sistem Yöneticisi erişebilir.";
                    OpenFormInTab(new frmParametreAyarlari());
                    return "✅ Sistem Parametre Ayarları ekranı açıldı.";
                }
                // Texts containing "parametre" are already taken by the branch above, so that
                // exclusion only matters if the branches are reordered.
                if (m.Contains("ayar") && !m.Contains("mobil") && !m.Contains("parametre"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ Ayarlar ekranına sadece Sistem Yöneticisi erişebilir.";
                    OpenFormInTab(new frmAyarlar());
                    return "✅ Sistem Genel Ayarlar ekranı açıldı.";
                }
                if (m.Contains("log"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ Sistem Denetim Loglarına sadece Sistem Yöneticisi erişebilir.";
                    OpenFormInTab(new frmLoglar());
                    return "✅ Sistem Denetim Logları ekranı açıldı.";
                }
                if (m.Contains("sql") || m.Contains("script"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ SQL Script Konsoluna sadece Sistem Yöneticisi erişebilir.";
                    OpenFormInTab(new frmSqlScriptCalistir());
                    return "✅ SQL Script Çalıştırma Konsolu açıldı.";
                }
                // Opens the same frmAyarlar screen as the ayar branch, with a different message.
                if (m.Contains("kullanıcı") || m.Contains("kullanici") || m.Contains("yetki"))
                {
                    if (!KullaniciSession.YetkiVarMi("Admin")) return "⛔ Kullanıcı ve Yetki Yönetimine sadece Sistem Yöneticisi erişebilir.";
                    OpenFormInTab(new frmAyarlar());
                    return "✅ Kullanıcı ve Yetki Yönetimi ekranı açıldı.";
                }
                if (m.Contains("dashboard") || m.Contains("gösterge") || m.Contains("gosterge") || m.Contains("finansal özet"))
                {
                    // Looking up an existing dashboard first avoids building a new frmDashboard
                    // only for OpenFormInTab to activate the old one.
                    Form existingDash = MdiChildren.OfType<frmDashboard>().FirstOrDefault();
                    if (existingDash != null) existingDash.Activate();
                    else OpenFormInTab(new frmDashboard());
                    return "✅ Finansal Gösterge Paneli açıldı.";
                }
                if (m.Contains("güncelle") || m.Contains("guncelle") || m.Contains("sürüm indir") || m.Contains("surum indir"))
                {
                    using (frmGuncelleme frm = new frmGuncelleme())
                    {
                        frm.ShowDialog(this);
                    }
                    return "✅ Sürüm Güncelleme ve İndirme Merkezi açıldı.";
                }
                if (m.Contains("yardım") || m.Contains("yardim") || m.Contains("rehber") || m.Contains("kılavuz") || m.Contains("kilavuz"))
                {
                    OpenFormInTab(new frmYardimRehberi());
                    return "✅ Sistem ve Yardım Rehberi açıldı.";
                }
                if (m.Contains("kısayol") || m.Contains("kisayol"))
                {
                    OpenFormInTab(new frmKlavyeKisayollari());
                    return "✅ Klavye Kısayolları ekranı açıldı.";
                }
                if (m.Contains("destek") || m.Contains("iletişim") || m.Contains("iletisim"))
                {
                    OpenFormInTab(new frmTeknikDestek());
                    return "✅ Teknik Destek ve İletişim ekranı açıldı.";
                }
                if (m.Contains("teklif"))
                {
                    OpenFormInTab(new frmHariciTeklifler());
                    return "✅ Harici Teklif Fişleri açıldı.";
                }
                if (m.Contains("bekleyen") || m.Contains("toplu onay"))
                {
                    OpenFormInTab(new frmTopluOnay());
                    return "✅ Bekleyen İşlemler ve Toplu Onay ekranı açıldı.";
                }
                if (m.Contains("teslim"))
                {
                    OpenFormInTab(new frmTeslimEdilenler());
                    return "✅ Teslim Edilenler ekranı açıldı.";
                }
                if (m.Contains("yükleme") || m.Contains("yukleme"))
                {
                    OpenFormInTab(new frmYuklemeNoktasi());
                    return "✅ Yükleme Noktası ekranı açıldı.";
                }
                if (m.Contains("fiş") || m.Contains("fis") || m.Contains("fatura"))
                {
                    using (frmFisSihirbazi frm = new frmFisSihirbazi())
                    {
                        // The wizard is modal, and a screen opens only when it closes with OK, yet
                        // the success message below is returned whatever the result. The cast to
                        // Form gives the conditional expression one type for its two form
                        // branches. If a frmFisGiris is already an MDI child, OpenFormInTab
                        // activates that one and does not show the newly built form with the
                        // chosen type.
                        if (frm.ShowDialog(this) == DialogResult.OK)
                            OpenFormInTab(frm.SecilenFisTuru == "Depo Sayım Fişi" ? (Form)new frmDepoSayimFisi() : new frmFisGiris(frm.SecilenFisTuru, 0, 0));
                    }
                    return "✅ Yeni Fiş Sihirbazı açıldı.";
                }

                // Returning null tells the caller that no keyword group matched, as distinct from
                // a denial or a failure message.
                return null;
            }
            catch (Exception ex)
            {
                // Exceptions from any branch, including form construction, are caught here and
                // turned into a message instead of propagating.
                return $"⚠\uFE0F Modül açılırken hata oluştu: {ex.Message}";
            }
        }

        /// <summary>
        /// Cari Yönetimi formunu açar ve aranan cariyi bulup seçmesi için forma iletir.
        /// </summary>
        public bool AsistanCariAramaVeIslem(string aramaMetni, int cariId = -1, string islemTuru = null)
        {
            // Returns true only when a cari form is found and its AsistanCariAramaVeSecim returns
            // true; any exception yields false. The defaults cariId -1 and null islemTuru are
            // passed through unchanged.
            try
            {
                OpenCariYonetimi();
                var frm = MdiChildren.OfType<frmCariYonetimi>().FirstOrDefault();
                if (frm == null)
                {
                    // Fallback for a frmCariYonetimi that is open but not among the MDI children;
                    // the first one found in Application.OpenForms is used.
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f is frmCariYonetimi cari)
                        {
                            frm = cari;
                            break;
                        }
                    }
                }

                if (frm != null)
                {
                    // The form is activated before the search so the user sees the form that
                    // receives the selection.
                    frm.Activate();
                    return frm.AsistanCariAramaVeSecim(aramaMetni, cariId, islemTuru);
                }
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Stok Yönetimi formunu açar ve aranan ürünü bulup seçmesi için forma iletir.
        /// </summary>
        public bool AsistanStokAramaVeIslem(string aramaMetni, int stokId = -1)
        {
            // Follows the same flow as the cari helper, for stock. It opens the screen, looks for
            // the first frmStokYonetimi among the MDI children and then among all open forms,
            // activates it and delegates. It returns false when none is found or on any exception.
            try
            {
                OpenStokYonetimi();
                var frm = MdiChildren.OfType<frmStokYonetimi>().FirstOrDefault();
                if (frm == null)
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f is frmStokYonetimi stk)
                        {
                            frm = stk;
                            break;
                        }
                    }
                }

                if (frm != null)
                {
                    frm.Activate();
                    return frm.AsistanStokAramaVeSecim(aramaMetni, stokId);
                }
                return false;
            }
            catch { return false; }
        }

        private void btnStokYonetimi_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenStokYonetimi();
        }

        private void btnDepoYonetimi_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each guard returns early, so the form opens and the view is logged only after both
            // the depoGor permission and the StokVeFis license pass. This form is passed as the
            // owner for the license check.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.depoGor")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.StokVeFis, true, this)) return;
            OpenFormInTab(new frmDepoYonetimi());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Depo Yönetimi ekranı açıldı.");
        }

        private void BtnFisIslemleri_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The fisEkle check is evaluated only when ofis.fisGor is missing, so the handler
            // continues when the user holds either permission.
            if (!KullaniciSession.YetkiVarMi("ofis.fisGor") && !YetkiSistemi.UyariGosterIfYok("ofis.fisEkle")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.StokVeFis, true, this)) return;

            using (var frm = new frmFisSihirbazi())
            {
                // The wizard is shown without an owner argument, unlike the dialogs the assistant
                // opens.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string tur = frm.SecilenFisTuru;

                    // Depo Sayım
                    if (tur == "Depo Sayım Fişi")
                    {
                        // A depo sayım slip needs its own permission and the CokluDepoTransfer
                        // license on top of the checks above. It returns before the transfer and
                        // reuse logic below.
                        if (!YetkiSistemi.UyariGosterIfYok("ofis.depoSayim")) return;
                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this)) return;
                        OpenFormInTab(new frmDepoSayimFisi());
                        return;
                    }

                    // Transfer fişi için lisans kontrolü
                    bool transferMi = !string.IsNullOrEmpty(tur) && (tur.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0);
                    if (transferMi && !LisansManager.OzellikIzinliMi(LisansOzellik.CokluDepoTransfer, true, this))
                        return;

                    // Açık fiş formunu bul (tüm fiş türleri MDI child)
                    var mevcutForm = MdiChildren.OfType<frmFisGiris>().FirstOrDefault();

                    // Only one frmFisGiris is kept. An open one is switched to the chosen type
                    // with FisTurunuGuncelle and activated instead of opening a second.
                    if (mevcutForm != null)
                    {
                        mevcutForm.FisTurunuGuncelle(tur);
                        mevcutForm.Activate();
                    }
                    else
                    {
                        var yeniFisForm = new frmFisGiris(tur);
                        // The open time is recorded before MdiParent and Show, in the same order
                        // as OpenFormInTab, so the new child has an open time once it appears.
                        _childOpenTimes[yeniFisForm] = DateTime.UtcNow;
                        yeniFisForm.MdiParent = this;
                        yeniFisForm.Show();
                    }
                }
            }
        }

        private void btnFirmaBilgileri_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;

            // Opened modally with this form as owner and disposed on close, whereas the assistant
            // opens the same form in a tab.
            using (var frm = new frmFirmaBilgileri(false))
            {
                frm.ShowDialog(this);
            }
        }

        private void btnParametreAyarlari_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;

            OpenFormInTab(new frmParametreAyarlari());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Sistem & Saha Parametre Ayarları ekranı açıldı.");
        }

        private void btnAyarlar_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.kullaniciYonetimi")) return;
            OpenFormInTab(new frmAyarlar());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Ayarlar ekranı açıldı.");
        }

        private void btnFisTasarimlari_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.StokVeFis, true, this)) return;
            // The constructor arguments false and "" are passed as they stand.
            using (var frm = new frmFisTasarimlari(false, ""))
            {
                frm.ShowDialog();
            }
        }

        private void btnBarkodEtiket_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.stokFiyat")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.BarkodEtiket, true, this)) return;
            OpenFormInTab(new frmBarkodEtiketBasimi());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Barkod & Etiket Basımı ekranı açıldı.");
        }

        private void btnBarkodTasarimlari_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.BarkodEtiket, true, this)) return;

            using (var frm = new frmBarkodTasarimlari())
            {
                frm.ShowDialog();
            }
        }

        private void btnSeritSifirla_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing is reset unless the user answers Yes.
            if (XtraMessageBox.Show("Şerit menü ve Çabuk Erişim Araç Çubuğu görünümünü varsayılana sıfırlamak istiyor musunuz?", "Şerit Görünümünü Sıfırla", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Every ribbon item is forced visible before the reset. Errors in this loop
                    // are swallowed so the reset steps below still run.
                    foreach (DevExpress.XtraBars.BarItem item in ribbon.Items)
                        item.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                catch { }

                // The following calls rebuild menus and ribbon structure on the reset layout.
                // YetkileriYenidenUygula runs last, so permission-based visibility is applied
                // after every item was forced visible above.
                GridLayoutHelper.ResetRibbonLayout(ribbon, "AnaForm");
                MobilSahaMenuleriniKur(true);
                EnforceRibbonStructure(true);
                GridLayoutHelper.EnsureRibbonSourceState(ribbon, true);
                YetkileriYenidenUygula();
                XtraMessageBox.Show("Şerit görünümü varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Keeps one MDI child per exact runtime type. If a child of the same type is open, it is
        /// activated and childForm is neither shown nor added. Otherwise the open time is stored in
        /// _childOpenTimes keyed by the form, then the form becomes an MDI child and is shown.
        /// Callers pass a freshly built form, so its constructor runs even when an existing one is
        /// reused.
        /// </summary>
        public void OpenFormInTab(Form childForm)
        {
            foreach (Form f in this.MdiChildren)
            {
                // GetType equality is exact, so a subclass counts as a different type.
                if (f.GetType() == childForm.GetType())
                {
                    f.Activate();
                    return;
                }
            }
            _childOpenTimes[childForm] = DateTime.UtcNow;
            childForm.MdiParent = this;
            childForm.Show();
        }

        private void btnHakkinda_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFormInTab(new frmHakkinda());
        }

        private void btnKullanimKilavuzu_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFormInTab(new frmYardimRehberi());
        }

        private void btnLisansVePaketler_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFormInTab(new frmLisansVePaketler());
        }

        private void btnGuncelSurumIndir_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var frm = new frmGuncelleme())
            {
                frm.ShowDialog(this);
            }
        }

        private void btnKlavyeKisayollari_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFormInTab(new frmKlavyeKisayollari());
        }

        private void btnTeknikDestek_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFormInTab(new frmTeknikDestek());
        }

        private void btnYedekDiziniAc_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // When the last backup file still exists, Explorer opens with /select so that file
                // is highlighted. The path is quoted so spaces in it do not break the argument.
                if (AutoBackupManager.GetLastBackupInfo(out string filePath, out DateTime? lastDate) && System.IO.File.Exists(filePath))
                {
                    System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{filePath}\"");
                }
                else
                {
                    // Otherwise the backup folder is created if missing and then opened, so the
                    // button still works before the first backup.
                    string dir = AutoBackupManager.GetAutoBackupFolder();
                    if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);
                    System.Diagnostics.Process.Start("explorer.exe", $"\"{dir}\"");
                }
            }
            catch (Exception ex)
            {
                // Failures from the backup lookup or from starting Explorer are shown to the user
                // rather than thrown.
                XtraMessageBox.Show("Yedek klasörü açılırken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Updates the bsiSonYedek status item from the last backup record. The caption shows the
        /// time to the minute, and the hint adds seconds and the file path. A successful lookup
        /// without a date falls through to the not-yet-taken text, and errors are swallowed,
        /// leaving the item unchanged.
        /// </summary>
        private void GuncelleSonYedekDurumu()
        {
            try
            {
                if (AutoBackupManager.GetLastBackupInfo(out string filePath, out DateTime? lastDate) && lastDate.HasValue)
                {
                    string timeAlt = lastDate.Value.ToString("dd.MM.yyyy HH:mm");
                    bsiSonYedek.Caption = $"💾 Son Yedek: {timeAlt}";
                    bsiSonYedek.Hint = $"Son Yedekleme Zamanı: {lastDate.Value:dd.MM.yyyy HH:mm:ss}\nDosya: {filePath}\n(Klasörü açmak için tıklayın)";
                }
                else
                {
                    bsiSonYedek.Caption = "💾 Son Yedek: Henüz Alınmadı";
                    bsiSonYedek.Hint = $"Yedek klasörü: {AutoBackupManager.GetAutoBackupFolder()}\n(Klasörü açmak için tıklayın)";
                }
            }
            catch { }
        }

        /// <summary>
        /// Disposes the designer components container only on an explicit dispose, then calls the
        /// base method in every case so the form's own resources are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

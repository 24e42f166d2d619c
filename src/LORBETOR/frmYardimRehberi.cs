/*
 * Implements an in-memory help browser. The list of topics is built once in the constructor. The
 * search box fills the left list with matching titles. Picking a title rebuilds the right pane as
 * group boxes stacked from top to bottom, and the button opens the topic's screen in the main
 * form. The fields `_tumKonular`, `_seciliKonu` and `_isUpdatingLayout` carry state between the
 * list, the resize handler set up in the designer part and the renderer. The topic list must exist
 * before the first filter call, which needs both the topics and the list box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace LORBETOR._4
{
    public partial class frmYardimRehberi : DevExpress.XtraEditors.XtraForm
    {
        #region Veri Modeli
        /// <summary>
        /// One help topic. Its strings feed the header labels and the search. Each array is
        /// optional: a null or empty array just drops that section from the detail pane. Baslik
        /// also acts as the lookup key between list items and topics.
        /// </summary>
        public class YardimKonusu
        {
            public string Id { get; set; }
            public string Kategori { get; set; }
            public string Baslik { get; set; }
            /// <summary>
            /// Shown in the header after a tag emoji, for example "TEMEL MODÜL" becomes "🏷️ TEMEL
            /// MODÜL".
            /// </summary>
            public string Rozet { get; set; }
            /// <summary>
            /// Optional. When empty, the shortcut label is blanked instead of showing a bare
            /// prefix.
            /// </summary>
            public string Kisayol { get; set; }
            /// <summary>
            /// Must match one of the case labels in BtnOpenModule_Click to open anything. An empty
            /// value hides the button, and an unmatched value leaves the button visible but doing
            /// nothing on click.
            /// </summary>
            public string ModulAdi { get; set; }
            /// <summary>
            /// Always rendered as the first group and always searched. It must not be null once a
            /// search term is typed, or ToLowerInvariant throws.
            /// </summary>
            public string Aciklama { get; set; }
            /// <summary>
            /// Searched as well as shown. Each entry gets its own number label, starting at "1.".
            /// </summary>
            public string[] Adimlar { get; set; }
            /// <summary>
            /// Rendered as bullets, but not part of the search, unlike Adimlar.
            /// </summary>
            public string[] Ipuclari { get; set; }
            public string[] Uyarilar { get; set; }
            /// <summary>
            /// Question/answer pairs rendered as a bold question with an indented answer beneath
            /// it. Not searched.
            /// </summary>
            public (string Soru, string Cevap)[] SSS { get; set; }
        }
        #endregion

        #region Alanlar
        /// <summary>
        /// The full topic set. It is filled once by InitializeData and only read afterwards;
        /// filtering builds the list box contents from it rather than changing it.
        /// </summary>
        private List<YardimKonusu> _tumKonular;
        /// <summary>
        /// The topic currently in the detail pane. The resize handler uses it to re-render at the
        /// new width. It stays null until the first successful selection, so an early resize
        /// renders nothing.
        /// </summary>
        private YardimKonusu _seciliKonu;
        /// <summary>
        /// Re-entry guard for the resize handler. Re-rendering can change the scrollable panel's
        /// client size, for example when a scrollbar appears, and that raises Resize again. While
        /// the flag is set, that nested event is ignored instead of rebuilding the pane
        /// recursively.
        /// </summary>
        private bool _isUpdatingLayout = false;
        #endregion

        /// <summary>
        /// InitializeData runs first so that _tumKonular is ready before anything in the form can
        /// filter. InitializeComponent must run before FiltreleKonulari because that method writes
        /// to lbKonular.
        /// </summary>
        public frmYardimRehberi()
        {
            InitializeData();
            InitializeComponent();
            
            // An empty filter matches every topic, so the list starts with all titles in the order
            // they were declared.
            FiltreleKonulari("");
            if (lbKonular.ItemCount > 0)
            {
                lbKonular.SelectedIndex = 0;
            }
        }

        private void InitializeData()
        {
            // The order of the seven entries here is the order shown in the list. Kategori values
            // appear only in the header and the search; the list itself is not grouped by
            // category.
            _tumKonular = new List<YardimKonusu>
            {
                // ----------------------------------------------------
                // 1. TEMEL MODÜLLER
                // ----------------------------------------------------
                new YardimKonusu
                {
                    Id = "CARI_YONETIMI",
                    Kategori = "Temel Modüller",
                    Baslik = "Cari Hesap Yönetimi & Bakiye Takibi",
                    Rozet = "TEMEL MODÜL",
                    Kisayol = "F2 / F3",
                    ModulAdi = "frmCariYonetimi",
                    Aciklama = "Müşteri ve tedarikçilerin borç, alacak, bakiye, vade ve iletişim bilgilerinin eksiksiz yönetildiği merkezi paneldir.",
                    Adimlar = new[]
                    {
                        "Modüller sekmesinden 'Cari Hesap Yönetimi' butonuna tıklayın veya F3 tuşuna basın.",
                        "Yeni cari eklemek için 'Yeni Cari Kart' butonuna basarak firma adı, vergi/TC no, telefon ve adres girin.",
                        "Seçili cariye borç veya alacak hareketi girmek için 'Hareket Gir' butonunu kullanın.",
                        "İşlem tipine göre (Nakit, Havale/EFT, Kredi Kartı, Çek, Senet) seçim yapıp tutarı kaydedin.",
                        "Cari ekstresini yazdırmak veya PDF almak için sağ tık menüsünden 'Cari Ekstresi Yazdır' seçeneğini tıklayın."
                    },
                    Ipuclari = new[]
                    {
                        "Bakiyesi sıfır olan veya pasif carileri üstteki filtre kutusundan tek tıkla gizleyebilirsiniz.",
                        "Cari hareket girerken ürün seçebilir, işlem deposunu belirleyebilir ve virgülden sonra detaylı tutar girebilirsiniz."
                    },
                    Uyarilar = new[]
                    {
                        "Silinen cari hareketleri denetim kaydı (Log) altına alınır. Hatalı silmelerde hareket geri alma yetkisi yalnızca Yöneticidedir."
                    },
                    SSS = new[]
                    {
                        ("Müşterinin geçmiş bütün işlemlerini nasıl görürüm?", "Cari kartını çift tıklayarak veya 'Cari Ekstresi' sekmesine geçerek tarih aralıklı tüm hesap ekstresini listeleyebilirsiniz."),
                        ("Borç ve Alacak renkleri ne anlama gelir?", "Borçlu cariler kırmızı, alacaklılar yeşil, bakiyesi kapalı olanlar nötr renk ile listelenir.")
                    }
                },

                new YardimKonusu
                {
                    Id = "STOK_YONETIMI",
                    Kategori = "Temel Modüller",
                    Baslik = "Stok Kartları, Depolar & Kritik Seviye",
                    Rozet = "STOK & DEPO",
                    Kisayol = "F6",
                    ModulAdi = "frmStokYonetimi",
                    Aciklama = "Ürünlerin tanımlanması, barkodlanması, depo bazında miktar takibi ve kritik stok uyarılarının yönetildiği modüldür.",
                    Adimlar = new[]
                    {
                        "Modüller sekmesinden 'Stok Yönetimi' butonuna tıklayın.",
                        "'Yeni Stok Kartı' butonuna basarak ürün adı, barkod, birim, alış ve satış fiyatlarını belirleyin.",
                        "Kritik stok seviyesi belirleyerek azalan ürünler için sistemin otomatik uyarı vermesini sağlayın.",
                        "Sağ tık menüsünden 'Stok Ekstresi' açarak ürünün tüm giriş ve çıkış geçmişini inceleyin."
                    },
                    Ipuclari = new[]
                    {
                        "Stok listesinde ürün silindiğinde veya güncellendiğinde liste konumu korunur; en başa dönmeden kaldığınız yerden devam edebilirsiniz.",
                        "Çoklu depo kullanan işletmelerde her deponun anlık stok miktarı ayrı ayrı raporlanır."
                    },
                    Uyarilar = new[]
                    {
                        "Hareketi olan stok kartları doğrudan silinemez; önce bağlı fiş veya cari hareketlerin temizlenmesi gereklidir."
                    },
                    SSS = new[]
                    {
                        ("Yeni eklediğim stok neden fiş ekranındaki açılır kutuda görünmedi?", "Stok yönetimi sayfasında listeyi F5 ile yenilediğinizde veya fiş ekranını yeniden açtığınızda tüm güncel kartlar otomatik listelenir.")
                    }
                },

                // ----------------------------------------------------
                // 2. LOJİSTİK & TESLİMAT (YENİ ÖZELLİK)
                // ----------------------------------------------------
                new YardimKonusu
                {
                    Id = "KISMI_TESLIMAT",
                    Kategori = "Sevkiyat & Lojistik",
                    Baslik = "Yükleme Noktası, Teslimat Ekstresi & Kısmi Teslimat",
                    Rozet = "YENİ ÖZELLİK",
                    Kisayol = "Ctrl + T",
                    ModulAdi = "frmYuklemeNoktasi",
                    Aciklama = "Müşteriye sevk edilecek siparişlerin yükleme noktasına alınması, geçmiş teslimatların tarih tarih ekstre şeklinde izlenmesi ve son satırda kısmi/tam teslimat yapılması akışıdır.",
                    Adimlar = new[]
                    {
                        "Fiş girişi veya cari hareket ekranında 'Yükleme Noktasına Gönder' seçeneğiyle ürünleri sevkiyata hazırlayın.",
                        "'Mobil Saha' sekmesindeki 'Yükleme Noktası' veya 'Teslimat Yönetimi' butonunu açın.",
                        "İlgili sipariş kartında 'Teslimat Yap' butonuna basarak teslimat ekranına geçin.",
                        "Ekranın üst bölümünde siparişin yüklemeye alınma tarihi ve geçmiş tüm teslimatları bir ekstre akışı gibi kronolojik olarak izleyin.",
                        "En alttaki '⚡ Yeni Teslimat Girişi' satırında teslim edilecek miktarı [-], [+] veya doğrudan yazarak girin.",
                        "Kısmi teslimat yapıldığında kalan miktar Yükleme Noktasında tutulmaya devam eder; cari hareketlerde teslim açıklaması virgüllerle güncellenir."
                    },
                    Ipuclari = new[]
                    {
                        "Mobil saha uygulamasında da teslimat akışı ve ekstre görünümü tam uyumlu çalışır; araç personeli sahada cep telefonundan kısmi teslimat girebilir.",
                        "Cari hareketler ekranında ilgili satırın üzerine geldiğinizde (Tooltip) tüm teslimat tarihleri ve adetleri ayrıntılı olarak görüntülenir."
                    },
                    Uyarilar = new[]
                    {
                        "Kısmi teslimat yalnızca en son satırdan girilebilir. Geçmiş teslimat satırları değiştirilemez, denetim kaydı altında korunur."
                    },
                    SSS = new[]
                    {
                        ("Müşteri 100 adet sipariş verdi, 30 adedini bugün teslim ettim, kalan 70 adet ne olur?", "Kalan 70 adet Yükleme Noktası ekranında 'Kalan: 70' olarak beklemeye devam eder. Kalan kısmı teslim ettiğinizde işlem tamamlanmış olur.")
                    }
                },

                // ----------------------------------------------------
                // 3. FİŞ & FATURA GİRİŞİ
                // ----------------------------------------------------
                new YardimKonusu
                {
                    Id = "FIS_FATURA",
                    Kategori = "Alış & Satış",
                    Baslik = "Satış, Alış & Fiş/Fatura İşlemleri",
                    Rozet = "TİCARİ",
                    Kisayol = "F7",
                    ModulAdi = "frmFisGiris",
                    Aciklama = "Perakende ve toptan satış/alış işlemlerinin barkodlu veya manuel olarak hızlıca kaydedildiği ve dekont çıktısının alındığı bölümdür.",
                    Adimlar = new[]
                    {
                        "Modüller > 'Fiş İşlemleri' veya F7 tuşuna basarak fiş ekranını açın.",
                        "Fiş tipini (Perakende Satış, Toptan Satış, Alış Fişi vb.) seçin.",
                        "Cari kartını belirleyin (Perakende satış için Genel Müşteri otomatik seçilir).",
                        "Barkod okuyucu ile ürün barkodunu okutun veya arama kutusundan ürünü seçin.",
                        "Miktar, birim fiyat, iskonto ve KDV değerlerini girin.",
                        "İşlemi tamamladıktan sonra 'Kaydet & Yazdır' diyerek doğrudan fiş veya dekont çıktısı alın."
                    },
                    Ipuclari = new[]
                    {
                        "Hazır fiş yazdırma şablonları arasından 'Dekont Şablonu' seçilerek tahsilat ve teslimat dekontları yazdırılabilir.",
                        "Fiş kaydedildikten sonra 'Dekont Yazdırılsın mı?' sorusuna Evet diyerek hızlı çıktı alabilirsiniz."
                    },
                    Uyarilar = new[]
                    {
                        "Kayıtlı fişlerde düzenleme yaparken stoğun anlık hareket gördüğünü unutmayınız; miktar değişimleri stok hareketlerine otomatik yansır."
                    },
                    SSS = new[]
                    {
                        ("Fiş şablonunu kendim özelleştirebilir miyim?", "Evet, Sistem ve Ayarlar > 'Fiş Tasarımları' bölümünden kendi logonuzu ve kurumsal metinlerinizi ekleyebilirsiniz.")
                    }
                },

                // ----------------------------------------------------
                // 4. SQL SCRIPT KONSOLU
                // ----------------------------------------------------
                new YardimKonusu
                {
                    Id = "SQL_SCRIPT",
                    Kategori = "Veri Ambarı & Sistem",
                    Baslik = "SQL Script Çalıştır Konsolu (Gelişmiş Veri Müdahalesi)",
                    Rozet = "UZMAN",
                    Kisayol = "Ctrl + Shift + S",
                    ModulAdi = "frmSqlScriptCalistir",
                    Aciklama = "Veritabanı üzerinde toplu güncelleme, veri düzeltme, özel sorgulamalar ve teknik bakım işlemlerini gerçekleştirebileceğiniz SQL yönetim aracıdır.",
                    Adimlar = new[]
                    {
                        "Sistem ve Ayarlar sekmesindeki Sistem İşlemleri grubundan 'SQL Script Çalıştır' butonuna basın.",
                        "Açılan konsola çalıştırmak istediğiniz SQL komutunu yazın (Örn: SELECT, UPDATE, DELETE).",
                        "'⚡ Scripti Çalıştır' butonuna basarak sorguyu yürütün.",
                        "SELECT sorgularının sonuçları alt gridde Excel benzeri bir tabloda listelenir; etkilenen satır sayısı raporlanır."
                    },
                    Ipuclari = new[]
                    {
                        "Konsolda 'Örnek Scriptler' açılır menüsünden hazır sorguları tek tıkla yükleyebilirsiniz."
                    },
                    Uyarilar = new[]
                    {
                        "⚠️ UPDATE veya DELETE gibi veri değiştiren komutları çalıştırmadan önce mutlaka veritabanı yedeği alınız!"
                    },
                    SSS = new[]
                    {
                        ("Müşteri yüzlerce carideki ürün adını tek seferde değiştirmek istiyor, nasıl yaparız?", "'Örnek Scriptler' menüsünden 'Toplu Ürün Adı Güncelleme' kalıbını seçip eski ve yeni ürün adını yazarak Çalıştır'a basmanız yeterlidir.")
                    }
                },

                // ----------------------------------------------------
                // 5. OTOMATİK YEDEKLEME
                // ----------------------------------------------------
                new YardimKonusu
                {
                    Id = "OTOMATIK_YEDEK",
                    Kategori = "Güvenlik & Yedekleme",
                    Baslik = "Veritabanı Yedekleme & Güvenlik Politikası",
                    Rozet = "GÜVENLİK",
                    Kisayol = "Ctrl + B",
                    ModulAdi = "frmYedekle",
                    Aciklama = "Veri kaybını önlemek için sistemin saatlik periyotlarla ve manuel olarak SQL Server veritabanı yedeğini güvenle alması işlemidir.",
                    Adimlar = new[]
                    {
                        "Sistem ve Ayarlar > 'Yedekleme & Geri Yükleme' menüsünü açın.",
                        "Yedek klasörünü seçin.",
                        "'Yedek Al' butonuna basarak anında manuel yedek oluşturun.",
                        "Ana Form alt durum çubuğunda son yedek bilgisini canlı olarak takip edin."
                    },
                    Ipuclari = new[]
                    {
                        "VELRELOR arka planda her saat başı otomatik yedek alır."
                    },
                    Uyarilar = new[]
                    {
                        "Yedeklerinizi düzenli olarak harici bir USB belleğe veya buluta kopyalamanız önerilir."
                    },
                    SSS = new[]
                    {
                        ("Yedeği başka bir bilgisayara nasıl yüklerim?", "Yedekleme ekranındaki 'Yedekten Geri Yükle' sekmesini kullanarak tek tıkla yükleme yapabilirsiniz.")
                    }
                },

                // ----------------------------------------------------
                // 6. VERİMLİLİK & KLAVYE KISAYOLLARI
                // ----------------------------------------------------
                new YardimKonusu
                {
                    Id = "KLAVYE_KISAYOLLARI",
                    Kategori = "Hızlı İpuçları",
                    Baslik = "Klavye Kısayolları Rehberi",
                    Rozet = "PRATİK",
                    Kisayol = "F Tuşları",
                    ModulAdi = "frmKlavyeKisayollari",
                    Aciklama = "Fare kullanmadan klavyeyle en hızlı şekilde işlem yapmanızı sağlayan tuş kombinasyonlarıdır.",
                    Adimlar = new[]
                    {
                        "F2: Hızlı Tahsilat / Ödeme Girişi",
                        "F3: Cari Hareket Ekle (Ürünlü veya genel hareket)",
                        "F4: Vade Tarihi Belirleme & Takvim",
                        "F5: Açık Listeleri ve Raporları Yenile",
                        "F6: Yeni Stok Kartı Tanımlama",
                        "F7: Fiş / Fatura Giriş Ekranı",
                        "Ctrl + F: Hızlı Cari ve Stok Arama",
                        "Ctrl + S: Formdaki Verileri Kaydet",
                        "Esc: Açık Formu veya Pencereyi Kapat"
                    },
                    Ipuclari = new[]
                    {
                        "Klavye Kısayolları ekranından tüm kısayolları detaylarıyla listeleyebilirsiniz."
                    },
                    Uyarilar = new[]
                    {
                        "Formdaki zorunlu alanlar doldurulmadan kaydetme işlemi yapılamaz."
                    },
                    SSS = new[]
                    {
                        ("Hızlı arama için hangi tuşu kullanmalıyım?", "Ctrl + F tuşu ile arama kutusuna odaklanabilirsiniz.")
                    }
                },

                // ----------------------------------------------------
                // 7. LİSANS & PAKETLER
                // ----------------------------------------------------
                new YardimKonusu
                {
                    Id = "LISANS_PAKETLER",
                    Kategori = "Lisans & Aktivasyon",
                    Baslik = "Lisans Paketleri & Aktivasyon",
                    Rozet = "LİSANS",
                    Kisayol = "Paketler",
                    ModulAdi = "frmLisansVePaketler",
                    Aciklama = "VELRELOR lisans paketlerinin (1 Aylık, 3 Aylık, 6 Aylık, 1 Yıllık ve Sınırsız VIP) incelendiği ve kurulum koduyla aktivasyon yapıldığı alandır.",
                    Adimlar = new[]
                    {
                        "Hakkında sekmesinden 'Lisans & Paketler' butonunu açın.",
                        "Kurulum kodunuzu kopyalayın.",
                        "Paketi seçerek NEFBİM YAZILIM destek hattından lisans anahtarı temin edin.",
                        "Anahtarı yapıştırıp '⚡ Etkinleştir' butonuna basın."
                    },
                    Ipuclari = new[]
                    {
                        "Sınırsız VIP Paket ömür boyu geçerlidir, yenileme ücreti yoktur."
                    },
                    Uyarilar = new[]
                    {
                        "Her lisans anahtarı donanım kimliğinize özeldir."
                    },
                    SSS = new[]
                    {
                        ("Format atarsam lisansım yanar mı?", "Donanım parçaları değişmediği sürece aynı kod oluşur ve lisans korunur.")
                    }
                }
            };
        }

        /// <summary>
        /// Rebuilds the list box from _tumKonular for a search term, called on each edit of the
        /// search box. The term is trimmed and compared case-insensitively through ToLowerInvariant
        /// against title, category, description and steps. A null or blank term matches every topic
        /// because of the IsNullOrEmpty short-circuit. Example: "  Stok " becomes "stok", which
        /// matches the stock topic by its title and the keyboard topic through its steps "F6: Yeni
        /// Stok Kartı Tanımlama" and "Ctrl + F: Hızlı Cari ve Stok Arama".
        /// </summary>
        private void FiltreleKonulari(string filter)
        {
            // If clearing raises a selection change, the handler's negative-index check makes it
            // return without touching the detail pane.
            lbKonular.Items.Clear();
            string filterLower = (filter ?? "").Trim().ToLowerInvariant();
            
            var filtered = _tumKonular.Where(k =>
                string.IsNullOrEmpty(filterLower) ||
                k.Baslik.ToLowerInvariant().Contains(filterLower) ||
                k.Kategori.ToLowerInvariant().Contains(filterLower) ||
                k.Aciklama.ToLowerInvariant().Contains(filterLower) ||
                (k.Adimlar != null && k.Adimlar.Any(a => a.ToLowerInvariant().Contains(filterLower)))
            ).ToList();

            // Only titles are added, so the selection handler has to map a title back to its topic
            // by searching _tumKonular.
            foreach (var konu in filtered)
            {
                lbKonular.Items.Add(konu.Baslik);
            }

            // Selecting the first match makes the detail pane follow the filter. With no match the
            // list is empty, and the pane keeps showing whichever topic was shown before.
            if (lbKonular.ItemCount > 0)
            {
                lbKonular.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Maps the selected title back to its topic and renders it. Titles must be unique:
        /// FirstOrDefault returns the first topic with an equal Baslik, so a second topic with the
        /// same title could never be shown.
        /// </summary>
        private void LbKonular_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative index occurs when the list has no selection, for example after clearing.
            // The handler bails out before reading SelectedItem.
            if (lbKonular.SelectedIndex < 0) return;
            string secilenBaslik = lbKonular.SelectedItem?.ToString();
            var konu = _tumKonular.FirstOrDefault(k => k.Baslik == secilenBaslik);
            if (konu != null)
            {
                // _seciliKonu is updated only here, so later resize renders always replay the last
                // topic picked from the list.
                _seciliKonu = konu;
                GosterKonuDetay(konu);
            }
        }

        /// <summary>
        /// Replaces the whole detail pane for topic k. It fills the header labels, disposes the
        /// previous groups and their label fonts, then builds up to five GroupControls. Each group
        /// is sized to its wrapped labels and placed below the previous one using the running
        /// yOffset. It is called both on selection and on resize, so everything except the header
        /// is rebuilt each time rather than updated in place.
        /// </summary>
        private void GosterKonuDetay(YardimKonusu k)
        {
            // ToUpper uses the current culture, so "Temel Modüller" becomes "TEMEL MODÜLLER" here.
            // Under a Turkish culture a lowercase "i" maps to "İ".
            lblDocCategory.Text = k.Kategori.ToUpper();
            lblDocTitle.Text = k.Baslik;
            lblDocBadge.Text = "🏷️ " + k.Rozet;
            lblDocShortcut.Text = !string.IsNullOrEmpty(k.Kisayol) ? "⌨️ Kısayol: " + k.Kisayol : "";

            // Only hides the button for an empty module name. Whether a click does anything
            // depends on the switch in BtnOpenModule_Click.
            btnOpenModule.Visible = !string.IsNullOrEmpty(k.ModulAdi);

            // The children are copied to a list before Clear, because Clear empties the live
            // collection that would otherwise be iterated.
            var eskiGruplar = pnlContentContainer.Controls.Cast<Control>().ToList();
            pnlContentContainer.Controls.Clear();
            foreach (var eski in eskiGruplar)
            {
                // Each label got its own new Font when it was built. The fonts are collected
                // before the group is disposed, because the child labels go away with it, and are
                // then disposed one by one.
                var eskiFontlar = eski.Controls.OfType<LabelControl>().Select(l => l.Font).ToList();
                eski.Dispose();
                foreach (var f in eskiFontlar) f?.Dispose();
            }
            // Suspending layout here lets all new groups be added without a layout pass after each
            // Add. ResumeLayout at the end does a single pass.
            pnlContentContainer.SuspendLayout();

            int yOffset = 6;
            const int minWidth = 260;
            // About 24 px are kept for the panel's padding and a possible scrollbar. A 700 px
            // client width gives groups 676 px wide. Below 284 px the 260 px floor applies and
            // AutoScroll provides horizontal scrolling.
            int viewportWidth = Math.Max(minWidth, pnlContentContainer.ClientSize.Width - 24);

            // Genel Açıklama
            GroupControl grpAciklama = new GroupControl
            {
                Text = "📌 GENEL AÇIKLAMA",
                Width = viewportWidth
            };
            // With vertical auto-size and a fixed width, the label wraps its text and grows in
            // height, so its Bottom reflects the number of wrapped lines. The group heights below
            // rely on that.
            LabelControl lblAciklama = new LabelControl
            {
                Text = k.Aciklama,
                Font = new Font("Segoe UI", 9f),
                Location = new Point(12, 30),
                AutoSizeMode = LabelAutoSizeMode.Vertical,
                Width = viewportWidth - 24
            };
            grpAciklama.Controls.Add(lblAciklama);
            // The group is sized to its content: the label starts at y=30, under the group
            // caption, and 12 px of margin are left below it.
            grpAciklama.Height = lblAciklama.Bottom + 12;
            grpAciklama.Location = new Point(6, yOffset);
            pnlContentContainer.Controls.Add(grpAciklama);
            // Groups are stacked with an 8 px gap. Each later group is placed at the running
            // yOffset and then advances it by its own height plus the gap.
            yOffset += grpAciklama.Height + 8;

            // Adımlar
            if (k.Adimlar != null && k.Adimlar.Length > 0)
            {
                GroupControl grpAdimlar = new GroupControl
                {
                    Text = "📋 ADIM ADIM İŞLEM REHBERİ",
                    Width = viewportWidth
                };
                // The same pattern is used in every list section: rows start at y=30 below the
                // caption, each row's height comes from the wrapped label's Bottom, and the group
                // height is the final itemY plus 10.
                int itemY = 30;
                for (int i = 0; i < k.Adimlar.Length; i++)
                {
                    // The number sits at x=12 and the step text at x=32. With a width of
                    // viewportWidth - 44, the text's right edge is viewportWidth - 12, the same
                    // margin as the description label (12 + (viewportWidth - 24)).
                    LabelControl lblNum = new LabelControl
                    {
                        Text = $"{i + 1}.",
                        Font = new Font("Segoe UI", 8.5f, FontStyle.Bold),
                        Location = new Point(12, itemY)
                    };
                    LabelControl lblStep = new LabelControl
                    {
                        Text = k.Adimlar[i],
                        Font = new Font("Segoe UI", 8.5f),
                        Location = new Point(32, itemY),
                        AutoSizeMode = LabelAutoSizeMode.Vertical,
                        Width = viewportWidth - 44
                    };
                    grpAdimlar.Controls.Add(lblNum);
                    grpAdimlar.Controls.Add(lblStep);
                    // Only the step label decides the row height, because it is the one that
                    // wraps. If every step label were 15 px tall, two steps would sit at y=30 and
                    // y=50, giving itemY=70 and a group height of 80.
                    itemY = lblStep.Bottom + 5;
                }
                grpAdimlar.Height = itemY + 10;
                grpAdimlar.Location = new Point(6, yOffset);
                pnlContentContainer.Controls.Add(grpAdimlar);
                yOffset += grpAdimlar.Height + 8;
            }

            // İpuçları
            if (k.Ipuclari != null && k.Ipuclari.Length > 0)
            {
                GroupControl grpIpucu = new GroupControl
                {
                    Text = "💡 PÜF NOKTALARI VE TAVSİYELER",
                    Width = viewportWidth
                };
                // Tips use one bullet label per entry, spanning the full inner width. The "• "
                // prefix is part of the label text, so wrapped lines are not indented under the
                // bullet.
                int itemY = 30;
                foreach (var ip in k.Ipuclari)
                {
                    LabelControl lblIp = new LabelControl
                    {
                        Text = "• " + ip,
                        Font = new Font("Segoe UI", 8.5f),
                        Location = new Point(12, itemY),
                        AutoSizeMode = LabelAutoSizeMode.Vertical,
                        Width = viewportWidth - 24
                    };
                    grpIpucu.Controls.Add(lblIp);
                    itemY = lblIp.Bottom + 5;
                }
                grpIpucu.Height = itemY + 10;
                grpIpucu.Location = new Point(6, yOffset);
                pnlContentContainer.Controls.Add(grpIpucu);
                yOffset += grpIpucu.Height + 8;
            }

            // Uyarılar
            if (k.Uyarilar != null && k.Uyarilar.Length > 0)
            {
                GroupControl grpUyari = new GroupControl
                {
                    Text = "⚠️ ÖNEMLİ DİKKAT EDİLECEKLER",
                    Width = viewportWidth
                };
                // Warnings follow exactly the same layout as tips. Only the caption differs.
                int itemY = 30;
                foreach (var uy in k.Uyarilar)
                {
                    LabelControl lblUy = new LabelControl
                    {
                        Text = "• " + uy,
                        Font = new Font("Segoe UI", 8.5f),
                        Location = new Point(12, itemY),
                        AutoSizeMode = LabelAutoSizeMode.Vertical,
                        Width = viewportWidth - 24
                    };
                    grpUyari.Controls.Add(lblUy);
                    itemY = lblUy.Bottom + 5;
                }
                grpUyari.Height = itemY + 10;
                grpUyari.Location = new Point(6, yOffset);
                pnlContentContainer.Controls.Add(grpUyari);
                yOffset += grpUyari.Height + 8;
            }

            // SSS
            if (k.SSS != null && k.SSS.Length > 0)
            {
                GroupControl grpSSS = new GroupControl
                {
                    Text = "❓ SIKÇA SORULAN SORULAR",
                    Width = viewportWidth
                };
                // Each question/answer pair takes two labels. The answer is indented 10 px further
                // (x=22) and narrowed by the same 10 px, so both share the right edge at
                // viewportWidth - 12.
                int itemY = 30;
                foreach (var sss in k.SSS)
                {
                    LabelControl lblSoru = new LabelControl
                    {
                        Text = "Soru: " + sss.Soru,
                        Font = new Font("Segoe UI", 8.5f, FontStyle.Bold),
                        Location = new Point(12, itemY),
                        AutoSizeMode = LabelAutoSizeMode.Vertical,
                        Width = viewportWidth - 24
                    };
                    grpSSS.Controls.Add(lblSoru);
                    itemY = lblSoru.Bottom + 3;

                    LabelControl lblCevap = new LabelControl
                    {
                        Text = "Cevap: " + sss.Cevap,
                        Font = new Font("Segoe UI", 8.5f),
                        Location = new Point(22, itemY),
                        AutoSizeMode = LabelAutoSizeMode.Vertical,
                        Width = viewportWidth - 34
                    };
                    grpSSS.Controls.Add(lblCevap);
                    itemY = lblCevap.Bottom + 6;
                }
                grpSSS.Height = itemY + 10;
                grpSSS.Location = new Point(6, yOffset);
                pnlContentContainer.Controls.Add(grpSSS);
                yOffset += grpSSS.Height + 12;
            }

            // The single layout pass here lets the scrollable container recompute its scroll area
            // from the new children. If that adds or removes a scrollbar, the resulting Resize
            // event triggers another render, which the _isUpdatingLayout guard limits to one
            // level.
            pnlContentContainer.ResumeLayout(true);
        }

        /// <summary>
        /// Opens the module tied to the selected topic. It resolves the topic again from the list
        /// selection, the same way the selection handler does, rather than reading _seciliKonu.
        /// </summary>
        private void BtnOpenModule_Click(object sender, EventArgs e)
        {
            if (lbKonular.SelectedIndex < 0) return;
            string secilenBaslik = lbKonular.SelectedItem?.ToString();
            var konu = _tumKonular.FirstOrDefault(k => k.Baslik == secilenBaslik);

            // Returns silently when nothing is selected, the title matches no topic, or the topic
            // has no module name.
            if (konu == null || string.IsNullOrEmpty(konu.ModulAdi)) return;

            try
            {
                // Application.OpenForms looks up an open form by its Name. If no form is named
                // "AnaForm", or it is of another type, the cast gives null and the click does
                // nothing.
                var anaForm = Application.OpenForms["AnaForm"] as AnaForm;
                if (anaForm != null)
                {
                    // Each case builds a new form instance per click and passes it to
                    // OpenFormInTab. A ModulAdi missing from this switch falls through without any
                    // message.
                    switch (konu.ModulAdi)
                    {
                        case "frmCariYonetimi":
                            anaForm.OpenFormInTab(new frmCariYonetimi());
                            break;
                        case "frmStokYonetimi":
                            anaForm.OpenFormInTab(new frmStokYonetimi());
                            break;
                        case "frmKasaYonetimi":
                            anaForm.OpenFormInTab(new frmKasaYonetimi());
                            break;
                        case "frmFisGiris":
                            // This is the only module built with constructor arguments, using the
                            // fixed values shown.
                            anaForm.OpenFormInTab(new frmFisGiris("Satış Fatura", 0, 0));
                            break;
                        case "frmYedekle":
                            anaForm.OpenFormInTab(new frmYedekle());
                            break;
                        case "frmSqlScriptCalistir":
                            anaForm.OpenFormInTab(new frmSqlScriptCalistir());
                            break;
                        case "frmYuklemeNoktasi":
                            anaForm.OpenFormInTab(new frmYuklemeNoktasi());
                            break;
                        case "frmKlavyeKisayollari":
                            anaForm.OpenFormInTab(new frmKlavyeKisayollari());
                            break;
                        case "frmLisansVePaketler":
                            anaForm.OpenFormInTab(new frmLisansVePaketler());
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from building or opening the module is reported with only its
                // Message in an error box. The help form itself stays open.
                XtraMessageBox.Show("Modül açılırken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

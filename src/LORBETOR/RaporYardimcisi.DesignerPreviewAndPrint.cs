/*
 * Builds the report data for receipts and invoices and opens the DevExpress ribbon designer or
 * preview windows on .repx templates stored under RaporKlasoru. GetOrnekVeri makes one fixed
 * sample record whose titles and texts change with the document type. TasarimciyiAc binds that
 * sample to a template picked by name. FisModeliniGetir reads a saved receipt's header, its
 * optional warehouse pair and its lines from SQL Server into a FisRaporModel. FisYazdir passes
 * that model to OnizlemeAc, which loads the template and binds the real data. Both window paths
 * first try to regenerate the default templates when the file is missing, and both add an empty
 * Detail band when the template lacks one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.SqlClient;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        /// <summary>
        /// Önizleme veya Tasarım yaparken tasarımcının hata vermemesi (boş kalmaması) için
        /// tüm alanları doldurulmuş profesyonel ÖRNEK VERİ düzenekleri üretir.
        /// </summary>
        public static List<FisRaporModel> GetOrnekVeri(string fisTuru = "Satış Faturası")
        {
            // The company title falls back from FirmaUnvan to KisaAd and then to a fixed
            // placeholder, so a header field bound to FirmaUnvan is never blank even when no
            // company has been configured.
            var firma = FirmaConfig.FirmaBilgisiGetir();
            string fUnvan = !string.IsNullOrEmpty(firma.FirmaUnvan) ? firma.FirmaUnvan : (!string.IsNullOrEmpty(firma.KisaAd) ? firma.KisaAd : "FİRMA TANIMLANMADI");
            string fAdres = firma.TamAdres;
            string fTel = !string.IsNullOrEmpty(firma.Telefon) ? firma.Telefon : firma.Gsm;
            string fVergiDairesiVeNo = firma.VergiDairesiVeNo;

            // The type is found by an ordinal, case-insensitive substring search, and the first
            // match in the chain below wins: Dekont or Makbuz, then Transfer, İrsaliye and Teklif,
            // with a sales invoice otherwise. For example "Depo Transferi" matches only Transfer
            // and gets the transfer title. A name holding both Makbuz and Transfer is treated as a
            // receipt.
            bool isMakbuz = fisTuru.IndexOf("Dekont", StringComparison.OrdinalIgnoreCase) >= 0 ||
                            fisTuru.IndexOf("Makbuz", StringComparison.OrdinalIgnoreCase) >= 0;
            bool isTransfer = fisTuru.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0;
            bool isIrsaliye = fisTuru.IndexOf("İrsaliye", StringComparison.OrdinalIgnoreCase) >= 0;
            bool isTeklif = fisTuru.IndexOf("Teklif", StringComparison.OrdinalIgnoreCase) >= 0;
            string belgeBasligi = isMakbuz ? "CARİ İŞLEM / TAHSİLAT DEKONTU" :
                                  isTransfer ? "DEPOLAR ARASI TRANSFER FİŞİ" :
                                  isIrsaliye ? "SEVK İRSALİYESİ" :
                                  isTeklif ? "FİYAT TEKLİF FORMU" : "SATIŞ FATURASI";

            // The nested blocks without "new" are member initializers, so they set properties on
            // the sub-objects that FisRaporModel already holds. If the constructor left any of
            // them null, this would throw. The totals agree with each other: 5250 subtotal minus
            // 250 discount plus 1000 VAT gives 6000. Paying 2000 leaves 4000, and the receipt
            // moves the balance from 10500 by 6000 to 4500, which matches Cari.Bakiye.
            var model = new FisRaporModel
            {
                Firma =
                {
                    FirmaUnvan = fUnvan,
                    KisaAd = firma.KisaAd,
                    Yetkili = firma.Yetkili,
                    VergiDairesi = firma.VergiDairesi,
                    VergiNo = firma.VergiNo,
                    VergiDairesiVeNo = fVergiDairesiVeNo,
                    Adres = firma.Adres,
                    Ilce = firma.Ilce,
                    Il = firma.Il,
                    TamAdres = fAdres,
                    Telefon = firma.Telefon,
                    Gsm = firma.Gsm,
                    Eposta = firma.Eposta,
                    WebSitesi = firma.WebSitesi,
                    BankaAdi = firma.BankaAdi,
                    Iban = firma.Iban,
                    TicaretSicilNo = firma.TicaretSicilNo,
                    MersisNo = firma.MersisNo
                },
                Cari =
                {
                    CariKodu = "M-10024",
                    CariAdi = isTransfer ? "Merkez Ana Depo -> Kadıköy Şube Depo" : "ÖRNEK TİCARET A.Ş. (AHMET YILMAZ)",
                    CariTipi = isTransfer ? "Depo" : "Müşteri",
                    Yetkili = "Ahmet Yılmaz",
                    VergiDairesi = "Beyoğlu Vergi Dairesi",
                    VergiNo = "9876543210",
                    VergiDairesiVeNo = "Beyoğlu V.D. / 9876543210",
                    Adres = "İstiklal Cad. Çiçek Pasajı No:45 Kat:2",
                    Ilce = "Beyoğlu",
                    Il = "İstanbul",
                    Telefon = "0 (212) 555 44 33",
                    Gsm = "0 (532) 111 22 33",
                    Eposta = "muhasebe@ornekticaret.com",
                    Bakiye = 4500.00m,
                    BakiyeDurum = "(Borçlu)",
                    BakiyeStr = "4.500,00 ₺ (Borçlu)",
                    OzelKod = "VIP-01"
                },
                Belge =
                {
                    FisNo = isTransfer ? "TRF-" + DateTime.Now.ToString("yyyyMMdd") + "-01" :
                            isMakbuz ? "DKT-" + DateTime.Now.ToString("yyyyMMdd") + "-01" : "FTR-" + DateTime.Now.ToString("yyyyMMdd") + "-001",
                    Tarih = DateTime.Now.ToString("dd.MM.yyyy"),
                    Saat = DateTime.Now.ToString("HH:mm"),
                    FisTuru = fisTuru,
                    BelgeBasligi = belgeBasligi,
                    BelgeNo = "A-10254",
                    VadeTarihi = DateTime.Now.AddDays(30).ToString("dd.MM.yyyy"),
                    Aciklama = isTransfer ? "Kadıköy şubesi acil stok transfer sevk fişidir." :
                               isMakbuz ? "Cari hesap borcuna mahsuben tahsilat yapılmıştır." : "Vadesi 30 gündür. Ödemeler banka hesabımıza yapılacaktır. Teşekkür ederiz.",
                    Kasiyer = "Yönetici",
                    DepoAdi = "Merkez Ana Depo"
                },
                FinansalToplamlar =
                {
                    AraToplam = 5250.00m,
                    ToplamIskonto = 250.00m,
                    ToplamKdv = 1000.00m,
                    NetToplam = 6000.00m,
                    YaziylaTutar = YaziyaCevir(6000.00m),
                    OdenenTutar = 2000.00m,
                    KalanTutar = 4000.00m,
                    OdemeTipi = "Nakit & Kredi Kartı"
                },
                DepoTransfer =
                {
                    CikisDepoKodu = "DEP-01",
                    CikisDepoAdi = "Merkez Ana Depo",
                    VarisDepoKodu = "DEP-02",
                    VarisDepoAdi = "Kadıköy Şube Deposu",
                    SevkTarihi = DateTime.Now.ToString("dd.MM.yyyy HH:mm"),
                    SevkEdenPersonel = "Ahmet Yılmaz (Depo Sorumlusu)",
                    TeslimAlanPersonel = "Mehmet Demir (Şube Yetkilisi)",
                    AracPlaka = "34 ABC 789",
                    SoforAdi = "Ali Kılıç",
                    TransferNotu = "Şube stok yenileme sevkidir.",
                    ToplamKalemAdedi = 3,
                    ToplamMiktar = 19m
                },
                Dekont =
                {
                    DekontNo = "DKT-" + DateTime.Now.ToString("yyyyMMdd") + "-01",
                    Tarih = DateTime.Now.ToString("dd.MM.yyyy HH:mm"),
                    IslemTipi = "Tahsilat (Nakit)",
                    IslemYonu = "Tahsilat",
                    KasaBankaAdi = "Merkez TL Nakit Kasası",
                    MakbuzTipi = isMakbuz ? "CARİ İŞLEM / TAHSİLAT MAKBUZU" : "CARİ İŞLEM DEKONTU",
                    Tutar = 6000.00m,
                    OncekiBakiye = 10500.00m,
                    SonrakiBakiye = 4500.00m,
                    BakiyeDurum = "(Borçlu)"
                }
            };

            // These fields are copied from other members of the same model. An object initializer
            // cannot read the object it is still building, so they are set after it, and this
            // keeps the receipt's amount in words and its note equal to the invoice values.
            model.Belge.TarihSaat = model.Belge.Tarih + " " + model.Belge.Saat;
            model.Dekont.YaziylaTutar = model.FinansalToplamlar.YaziylaTutar;
            model.Dekont.IslemAciklamasi = model.Belge.Aciklama;

            // Kalem Satırları
            model.Kalemler.Add(new FisKalemRaporModel
            {
                SiraNo = 1, Barkod = "8690001001", UrunKodu = "UR-101", UrunAdi = "Polo Yaka Pamuklu Tişört",
                Renk = "SİYAH", Beden = "L", Kavala = "", VaryantOzet = "SİYAH / L", Marka = "DEFTER MODA", Model = "Slim Fit", Sezon = "2026 Yaz", RafKodu = "A-12",
                Kategori = "Tekstil / Üst Giyim", Birim = "Adet",
                Miktar = 3m, BirimFiyat = 250.00m, KdvOrani = 20m, KdvTutari = 150.00m, Tutar = 750.00m,
                DepoAdi = "Merkez Ana Depo"
            });
            // Each sample line keeps Tutar equal to Miktar times BirimFiyat, with KdvTutari at the
            // 20 percent rate. For example, 2 × 250 = 500 gives 100 of VAT, and the first line
            // gives 3 × 250 = 750 with 150 of VAT.
            model.Kalemler.Add(new FisKalemRaporModel
            {
                SiraNo = 2, Barkod = "8690001002", UrunKodu = "UR-102", UrunAdi = "Polo Yaka Pamuklu Tişört",
                Renk = "BEYAZ", Beden = "M", Kavala = "", VaryantOzet = "BEYAZ / M", Marka = "DEFTER MODA", Model = "Slim Fit", Sezon = "2026 Yaz", RafKodu = "A-12",
                Kategori = "Tekstil / Üst Giyim", Birim = "Adet",
                Miktar = 2m, BirimFiyat = 250.00m, KdvOrani = 20m, KdvTutari = 100.00m, Tutar = 500.00m,
                DepoAdi = "Merkez Ana Depo"
            });
            // This line has empty colour, size and variant fields, so a template shows in the
            // designer how rows without variants look next to rows that have them.
            model.Kalemler.Add(new FisKalemRaporModel
            {
                SiraNo = 3, Barkod = "8690001003", UrunKodu = "UR-103", UrunAdi = "Doğal Çam Balı 850g Cam Kavanoz",
                Renk = "", Beden = "", Kavala = "", VaryantOzet = "", Marka = "YAYLA GIDA", Model = "Süzme Bal", Sezon = "", RafKodu = "G-04",
                Kategori = "Gıda / Bal", Birim = "Adet",
                Miktar = 5m, BirimFiyat = 350.00m, KdvOrani = 20m, KdvTutari = 350.00m, Tutar = 1750.00m,
                DepoAdi = "Merkez Ana Depo"
            });

            // The report binds to a list. Returning a one-element list gives the designer a single
            // document record, and the Kalemler collection nested inside it supplies the line
            // rows.
            return new List<FisRaporModel> { model };
        }

        /// <summary>
        /// Gelişmiş DevExpress Ribbon Report Tasarımcısını (Designer) çalıştırır.
        /// </summary>
        public static void TasarimciyiAc(string sablonAdi = null, IWin32Window owner = null)
        {
            // With no template name, GetVarsayilanSablonAdi is asked for the default with a null
            // document type, and the name it returns is used for the path, the window title and
            // the sample type choice below.
            if (string.IsNullOrEmpty(sablonAdi))
            {
                sablonAdi = GetVarsayilanSablonAdi(null);
            }

            // The name is combined with RaporKlasoru. A caller can pass a relative subpath, and
            // Path.Combine keeps it relative to that folder.
            string tamYol = Path.Combine(RaporKlasoru, sablonAdi);

            // Dosya yoksa varsayılanları yeniden oluştur
            if (!File.Exists(tamYol))
            {
                // Regeneration runs only when the file is missing. Because it may not create a
                // file with this exact name, the existence test is repeated before loading.
                VarsayilanSablonlariOlustur(false);
            }

            XtraReport rapor;
            if (File.Exists(tamYol))
            {
                // FromFile is tried first. If it throws, the file is read again as an XML layout
                // into a new empty report, so the designer still opens on a template that one
                // loader rejects. If the file is still missing, a blank report is designed
                // instead.
                try
                {
                    rapor = XtraReport.FromFile(tamYol, true);
                }
                catch
                {
                    rapor = new XtraReport();
                    rapor.LoadLayoutFromXml(tamYol);
                }
            }
            else
            {
                rapor = new XtraReport();
            }

            // The report's display name is the template file name without its extension, so
            // "Fatura.repx" appears as "Fatura" in the designer.
            rapor.DisplayName = Path.GetFileNameWithoutExtension(sablonAdi);

            // Designer'da "Data Binding" yapılabilmesi veya boş kalmaması için Detail Bandı yoksa oluştur
            if (rapor.Bands[BandKind.Detail] == null)
            {
                // The band is zero height and copies the report's Dpi, so its units match the
                // other bands and it adds no visible space. Without it the designer would have no
                // detail area for binding the line rows.
                rapor.Bands.Add(new DetailBand { Dpi = rapor.Dpi, HeightF = 0 });
            }

            // Şablon ismine göre uygun örnek veriler verilir
            string ornekTuri = "Satış Faturası";
            // The template name picks the sample type string that GetOrnekVeri expects, first
            // match winning in the order Dekont/Makbuz, Transfer, Irsaliye and Teklif. The
            // Irsaliye check uses the plain ASCII spelling of the name, while the value passed on
            // is "Sevk İrsaliyesi", which GetOrnekVeri recognises.
            if (sablonAdi.IndexOf("Dekont", StringComparison.OrdinalIgnoreCase) >= 0 || sablonAdi.IndexOf("Makbuz", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                ornekTuri = "Dekont";
            }
            else if (sablonAdi.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                ornekTuri = "Depo Transferi";
            }
            else if (sablonAdi.IndexOf("Irsaliye", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                ornekTuri = "Sevk İrsaliyesi";
            }
            else if (sablonAdi.IndexOf("Teklif", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                ornekTuri = "Fiyat Teklifi";
            }

            // Tasarımcıda zengin önizleme sunmak için Örnek Veri ataması
            rapor.DataSource = GetOrnekVeri(ornekTuri);

            // The window title and the save handler are set only when the tool's form is an
            // XRDesignRibbonForm. The handler gets the full template path, so the designer's save
            // commands are tied to the file that was opened, and not to the blank report's display
            // name.
            var designTool = new ReportDesignTool(rapor);
            if (designTool.DesignRibbonForm is XRDesignRibbonForm designRibbonForm)
            {
                designRibbonForm.Text = $"Fiş & Fatura Tasarımcısı - [{sablonAdi}]";
                designRibbonForm.DesignMdiController.AddCommandHandler(new RepxSaveCommandHandler(designRibbonForm.DesignMdiController, tamYol));
            }
            // The ribbon designer opens as a dialog, so this call returns only after the user
            // closes it. No state from the session is read back afterwards.
            designTool.ShowRibbonDesignerDialog();
        }

        /// <summary>
        /// Şablon seçerek hazırlanan verileri Ribbon Önizleme Penceresinde (Preview) açar.
        /// </summary>
        public static void OnizlemeAc(string sablonAdi, List<FisRaporModel> veri, IWin32Window owner = null)
        {
            // Without a template name, the default is chosen from the first record's FisTuru. A
            // null or empty list gives a null type, the same default that TasarimciyiAc uses.
            if (string.IsNullOrEmpty(sablonAdi))
            {
                sablonAdi = GetVarsayilanSablonAdi(veri?.FirstOrDefault()?.FisTuru);
            }

            string tamYol = Path.Combine(RaporKlasoru, sablonAdi);

            if (!File.Exists(tamYol))
            {
                VarsayilanSablonlariOlustur(false);
            }

            // If regenerating the defaults still did not produce the file, the user sees the full
            // path, and no preview opens.
            if (!File.Exists(tamYol))
            {
                MessageBox.Show("Şablon dosyası bulunamadı: " + tamYol, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Unlike the designer path there is no XML fallback here. A load exception goes to the
            // caller, and FisYazdir catches it and reports it.
            var rapor = XtraReport.FromFile(tamYol, true);

            // BANT KONTROLÜ: Eğer üst banttaki ham kaydet vb. nedeniyle Detail alanı silinmişse geri oluştur
            if (rapor.Bands[BandKind.Detail] == null)
            {
                rapor.Bands.Add(new DetailBand { Dpi = rapor.Dpi, HeightF = 0 });
            }

            // Veri kaynağını ata
            rapor.DataSource = veri;
            
            // Alt bantlardaki data source doğrulaması
            foreach (var band in rapor.Bands)
            {
                // Detail report bands with their own null data source get the same list. Bands
                // that already have a source keep it. Only the report's top-level bands are
                // visited, so nested detail reports are not changed.
                if (band is DetailReportBand detailRbBand && detailRbBand.DataSource == null)
                {
                    detailRbBand.DataSource = veri;
                }
            }

            // A non-null owner opens the preview as a dialog, and otherwise the preview opens as a
            // window that does not block. The owner value itself is not passed to either call.
            if (owner != null)
            {
                rapor.ShowRibbonPreviewDialog();
            }
            else
            {
                rapor.ShowRibbonPreview();
            }
        }

        /// <summary>
        /// Veritabanından FisID'ye ait Cari ve Kalem detaylarını SQL ile çekip firma bilgisiyle birlikte model oluşturur.
        /// </summary>
        public static FisRaporModel FisModeliniGetir(int fisId)
        {
            try
            {
                // One connection serves the header, transfer and line queries in turn. Each reader
                // is disposed before the next command runs, because a connection without multiple
                // active result sets allows only one open reader.
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string query = @"SELECT F.FisID, F.FisNo, F.Tarih, F.FisTuru, F.AraToplam, F.ToplamKdv, F.GenelToplam, F.Aciklama,
                                       C.CariKodu, C.AdSoyad AS Unvan, C.VergiNo AS VKN, C.VergiDairesi, C.Adres, C.Telefon
                                FROM Fisler F
                                LEFT JOIN Cariler C ON F.CariID = C.CariID
                                WHERE F.FisID = @id";

                    // The model stays null when no receipt has this id, and the method then
                    // returns null before any further query is run.
                    FisRaporModel model = null;

                    using (var cmd = new SqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", fisId);
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // Firma Bilgisi
                                var firma = FirmaConfig.FirmaBilgisiGetir();
                                string fUnvan = !string.IsNullOrEmpty(firma.FirmaUnvan) ? firma.FirmaUnvan : (!string.IsNullOrEmpty(firma.KisaAd) ? firma.KisaAd : "FİRMA TANIMLANMADI");
                                string fAdres = firma.TamAdres;
                                string fTel = !string.IsNullOrEmpty(firma.Telefon) ? firma.Telefon : firma.Gsm;
                                string fVergiDairesiVeNo = firma.VergiDairesiVeNo;

                                // Belge Bilgileri
                                string fisTuru = reader["FisTuru"]?.ToString() ?? "Satış Faturası";
                                // This title chain differs from the sample one: it has no receipt
                                // branch and adds "Saha" for field orders. The first match wins,
                                // so a type containing both Transfer and Teklif gets the transfer
                                // title.
                                string belgeBasligi = fisTuru.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0 ? "DEPOLAR ARASI TRANSFER FİŞİ" :
                                                     fisTuru.IndexOf("İrsaliye", StringComparison.OrdinalIgnoreCase) >= 0 ? "SEVK İRSALİYESİ" :
                                                     fisTuru.IndexOf("Teklif", StringComparison.OrdinalIgnoreCase) >= 0 ? "FİYAT TEKLİF FORMU" :
                                                     fisTuru.IndexOf("Saha", StringComparison.OrdinalIgnoreCase) >= 0 ? "SAHA SİPARİŞ FİŞİ" : "SATIŞ FATURASI";

                                // A NULL amount becomes 0 and a NULL date becomes the current
                                // time, so the line totals, the amount in words and the dates
                                // always have a value to format.
                                decimal araToplam = reader["AraToplam"] != DBNull.Value ? Convert.ToDecimal(reader["AraToplam"]) : 0m;
                                decimal toplamKdv = reader["ToplamKdv"] != DBNull.Value ? Convert.ToDecimal(reader["ToplamKdv"]) : 0m;
                                decimal genelToplam = reader["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(reader["GenelToplam"]) : 0m;
                                DateTime belgeTarihi = reader["Tarih"] != DBNull.Value ? Convert.ToDateTime(reader["Tarih"]) : DateTime.Now;

                                // An account missing from the LEFT JOIN yields DBNull columns,
                                // whose ToString is an empty string, so the account fields become
                                // empty and not null. VergiDairesiVeNo trims spaces and slashes
                                // from the ends: an office "Kadıköy" with no number becomes
                                // "Kadıköy", and two empty parts become "".
                                model = new FisRaporModel
                                {
                                    Firma =
                                    {
                                        FirmaUnvan = fUnvan,
                                        KisaAd = firma.KisaAd,
                                        Yetkili = firma.Yetkili,
                                        VergiDairesi = firma.VergiDairesi,
                                        VergiNo = firma.VergiNo,
                                        VergiDairesiVeNo = fVergiDairesiVeNo,
                                        Adres = firma.Adres,
                                        Ilce = firma.Ilce,
                                        Il = firma.Il,
                                        TamAdres = fAdres,
                                        Telefon = firma.Telefon,
                                        Gsm = firma.Gsm,
                                        Eposta = firma.Eposta,
                                        WebSitesi = firma.WebSitesi,
                                        BankaAdi = firma.BankaAdi,
                                        Iban = firma.Iban,
                                        TicaretSicilNo = firma.TicaretSicilNo,
                                        MersisNo = firma.MersisNo
                                    },
                                    Cari =
                                    {
                                        CariKodu = reader["CariKodu"]?.ToString() ?? "",
                                        CariAdi = reader["Unvan"]?.ToString() ?? "",
                                        VergiDairesi = reader["VergiDairesi"]?.ToString() ?? "",
                                        VergiNo = reader["VKN"]?.ToString() ?? "",
                                        VergiDairesiVeNo = ((reader["VergiDairesi"]?.ToString() ?? "") + " / " + (reader["VKN"]?.ToString() ?? "")).Trim(' ', '/'),
                                        Adres = reader["Adres"]?.ToString() ?? "",
                                        Telefon = reader["Telefon"]?.ToString() ?? ""
                                    },
                                    Belge =
                                    {
                                        FisNo = reader["FisNo"]?.ToString() ?? "",
                                        Tarih = belgeTarihi.ToString("dd.MM.yyyy"),
                                        Saat = belgeTarihi.ToString("HH:mm"),
                                        TarihSaat = belgeTarihi.ToString("dd.MM.yyyy HH:mm"),
                                        FisTuru = fisTuru,
                                        BelgeBasligi = belgeBasligi,
                                        Aciklama = reader["Aciklama"]?.ToString() ?? ""
                                    },
                                    FinansalToplamlar =
                                    {
                                        AraToplam = araToplam,
                                        ToplamKdv = toplamKdv,
                                        NetToplam = genelToplam,
                                        ToplamIskonto = 0m,
                                        YaziylaTutar = YaziyaCevir(genelToplam)
                                    }
                                };
                            }
                        }
                    }

                    // A null return means the receipt was not found. FisYazdir shows that to the
                    // user as a warning.
                    if (model == null) return null;

                    // 2) Depo Transfer bilgilerini stok hareketlerinden çek
                    bool isTransfer = model.Belge.FisTuru.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0;
                    if (isTransfer)
                    {
                        try
                        {
                            // MAX over CASE turns the ÇIKIŞ and GİRİŞ stock movements into one row
                            // holding the source and target warehouse. An aggregate with no GROUP
                            // BY returns one row even when no movements match, with NULL columns
                            // that read back as empty strings.
                            string transferQuery = @"
                            SELECT 
                                MAX(CASE WHEN SH.HareketYonu = N'ÇIKIŞ' THEN D.DepoKodu END) AS CikisKodu,
                                MAX(CASE WHEN SH.HareketYonu = N'ÇIKIŞ' THEN D.DepoAdi END) AS CikisAdi,
                                MAX(CASE WHEN SH.HareketYonu = N'GİRİŞ' THEN D.DepoKodu END) AS VarisKodu,
                                MAX(CASE WHEN SH.HareketYonu = N'GİRİŞ' THEN D.DepoAdi END) AS VarisAdi
                            FROM StokHareketleri SH
                            LEFT JOIN Depolar D ON SH.DepoID = D.DepoID
                            WHERE SH.FisID = @id";

                            using (var cmd = new SqlCommand(transferQuery, conn))
                            {
                                cmd.Parameters.AddWithValue("@id", fisId);
                                using (var reader = cmd.ExecuteReader())
                                {
                                    if (reader.Read())
                                    {
                                        model.DepoTransfer.CikisDepoKodu = reader["CikisKodu"]?.ToString() ?? "";
                                        model.DepoTransfer.CikisDepoAdi = reader["CikisAdi"]?.ToString() ?? "Merkez Depo";
                                        model.DepoTransfer.VarisDepoKodu = reader["VarisKodu"]?.ToString() ?? "";
                                        model.DepoTransfer.VarisDepoAdi = reader["VarisAdi"]?.ToString() ?? "Hedef Depo";
                                    }
                                }
                            }
                        }
                        catch { }

                        // These assignments run even if the warehouse query failed, because its
                        // exception is swallowed. In that case the preview still opens, the
                        // warehouse codes and names keep the model's defaults, and the dispatch
                        // date and note come from the document.
                        model.DepoTransfer.SevkTarihi = model.Belge.TarihSaat;
                        model.DepoTransfer.TransferNotu = model.Belge.Aciklama;
                        model.DepoTransfer.SevkEdenPersonel = "Depo Sorumlusu";
                        model.DepoTransfer.TeslimAlanPersonel = "Yetkili Personel";
                        
                        // Cari adı boşsa çıkış ve varış depolarını yaz
                        if (string.IsNullOrEmpty(model.Cari.CariAdi))
                        {
                            // CariAdi is empty when the receipt has no matching account. For a
                            // transfer it then shows the route, for example "Merkez -> Şube".
                            model.Cari.CariAdi = model.DepoTransfer.CikisDepoAdi + " -> " + model.DepoTransfer.VarisDepoAdi;
                        }
                    }

                    // 3) Fiş Kalemlerini Stok, Barkod ve Varyant kayıtlarından Zenginleştirerek Topla
                    string detailQuery = @"SELECT 
                                        FK.Barkod, 
                                        ISNULL(S.StokKodu, '') AS UrunKodu, 
                                        FK.UrunAdi, 
                                        ISNULL(S.Birim, 'Adet') AS Birim, 
                                        FK.Miktar, 
                                        FK.BirimFiyat, 
                                        FK.KdvOrani, 
                                        FK.ToplamTutar,
                                        ISNULL(S.VaryantRenk, '') AS VaryantRenk,
                                        ISNULL(S.VaryantBeden, '') AS VaryantBeden,
                                        ISNULL(S.VaryantKavala, '') AS VaryantKavala,
                                        ISNULL(S.Marka, '') AS Marka,
                                        ISNULL(S.Model, '') AS Model,
                                        ISNULL(S.Sezon, '') AS Sezon,
                                        ISNULL(S.RafKodu, '') AS RafKodu,
                                        ISNULL(S.Kategori, '') AS Kategori,
                                        ISNULL(SB.Carpan, 1) AS Carpan
                                     FROM FisKalemleri FK
                                     LEFT JOIN Stoklar S ON S.StokID = COALESCE(
                                                  (SELECT TOP 1 S0.StokID FROM Stoklar S0 WHERE FK.StokID > 0 AND FK.StokID = S0.StokID),
                                                  (SELECT TOP 1 S0.StokID FROM Stoklar S0 WHERE S0.Barkod <> '' AND S0.Barkod = FK.Barkod ORDER BY S0.StokID),
                                                  (SELECT TOP 1 S0.StokID FROM Stoklar S0 WHERE S0.StokAdi = FK.UrunAdi ORDER BY S0.StokID))
                                     LEFT JOIN StokBarkodlari SB ON (SB.Barkod = FK.Barkod AND FK.Barkod IS NOT NULL AND FK.Barkod <> '')
                                     WHERE FK.FisID = @id
                                     ORDER BY FK.KalemID";

                    // Each line's stock record is matched by StokID when it is positive, then by a
                    // non-empty barcode, then by an exact product name, taking the lowest StokID.
                    // Stock columns left unmatched default to empty text, or to "Adet" for the
                    // unit. Carpan comes from StokBarkodlari by barcode and defaults to 1.
                    using (var cmd2 = new SqlCommand(detailQuery, conn))
                    {
                        cmd2.Parameters.AddWithValue("@id", fisId);
                        using (var reader2 = cmd2.ExecuteReader())
                        {
                            // Row numbers start at 1 and follow KalemID order, so SiraNo is
                            // independent of the stored ids.
                            int sira = 1;
                            while (reader2.Read())
                            {
                                decimal miktar = reader2["Miktar"] != DBNull.Value ? Convert.ToDecimal(reader2["Miktar"]) : 0m;
                                decimal bFiyat = reader2["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(reader2["BirimFiyat"]) : 0m;
                                decimal kdvOrani = reader2["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(reader2["KdvOrani"]) : 0m;
                                decimal toplam = reader2["ToplamTutar"] != DBNull.Value ? Convert.ToDecimal(reader2["ToplamTutar"]) : 0m;
                                // A missing multiplier becomes 1, unlike the amounts, which
                                // default to 0.
                                decimal carpan = reader2["Carpan"] != DBNull.Value ? Convert.ToDecimal(reader2["Carpan"]) : 1m;

                                string vRenk = reader2["VaryantRenk"]?.ToString() ?? "";
                                string vBeden = reader2["VaryantBeden"]?.ToString() ?? "";
                                string vKavala = reader2["VaryantKavala"]?.ToString() ?? "";
                                string stokMarka = reader2["Marka"]?.ToString() ?? "";
                                string stokModel = reader2["Model"]?.ToString() ?? "";
                                string stokSezon = reader2["Sezon"]?.ToString() ?? "";
                                string stokRaf = reader2["RafKodu"]?.ToString() ?? "";
                                string stokKategori = reader2["Kategori"]?.ToString() ?? "";

                                // Only non-blank variant parts are joined. Colour "KIRMIZI", size
                                // "M" and a blank third field give "KIRMIZI / M", and three blanks
                                // give "".
                                var parts = new List<string>();
                                if (!string.IsNullOrWhiteSpace(vRenk)) parts.Add(vRenk);
                                if (!string.IsNullOrWhiteSpace(vBeden)) parts.Add(vBeden);
                                if (!string.IsNullOrWhiteSpace(vKavala)) parts.Add(vKavala);
                                string varyantOzet = string.Join(" / ", parts);

                                string rawName = reader2["UrunAdi"]?.ToString() ?? "";
                                string liveName = rawName;
                                // The variant summary is appended only when the stored name does
                                // not already contain it. "Tişört" becomes "Tişört (KIRMIZI / M)",
                                // while "Tişört KIRMIZI / M" is left as it is.
                                if (!string.IsNullOrWhiteSpace(varyantOzet) && !rawName.Contains(varyantOzet))
                                {
                                    liveName = rawName + " (" + varyantOzet + ")";
                                }

                                model.Kalemler.Add(new FisKalemRaporModel
                                {
                                    SiraNo = sira++,
                                    Barkod = reader2["Barkod"]?.ToString() ?? "",
                                    UrunKodu = reader2["UrunKodu"]?.ToString() ?? "",
                                    UrunAdi = liveName,
                                    Renk = vRenk,
                                    Beden = vBeden,
                                    Kavala = vKavala,
                                    VaryantOzet = varyantOzet,
                                    Marka = stokMarka,
                                    Model = stokModel,
                                    Sezon = stokSezon,
                                    RafKodu = stokRaf,
                                    Carpan = carpan,
                                    Kategori = stokKategori,
                                    Birim = reader2["Birim"]?.ToString() ?? "Adet",
                                    Miktar = miktar,
                                    BirimFiyat = bFiyat,
                                    KdvOrani = kdvOrani,
                                    Tutar = toplam
                                });
                            }
                        }
                    }

                    if (isTransfer)
                    {
                        // The transfer totals are computed after all lines are loaded. They count
                        // the rows and add up Miktar as stored, without applying Carpan.
                        model.DepoTransfer.ToplamKalemAdedi = model.Kalemler.Count;
                        model.DepoTransfer.ToplamMiktar = model.Kalemler.Sum(k => k.Miktar);
                    }

                    return model;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the three queries is logged, and null is returned, so callers
                // cannot tell a database error from a receipt that does not exist.
                Logger.Kaydet("Hata", "Rapor Yardimcisi", "FisModeliniGetir hata: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// FisID ile kaydedilmiş gerçek fiş/cari hareket/transfer verisini çeker ve önizlemeyi şablon üzerinden açar.
        /// </summary>
        public static void FisYazdir(int fisId, string sablonAdi = null, IWin32Window owner = null)
        {
            try
            {
                // The model is built from the database first. The template is chosen only after
                // that, because the default depends on the receipt's stored type.
                var model = FisModeliniGetir(fisId);
                if (model == null)
                {
                    MessageBox.Show("Fiş bulunamadı.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(sablonAdi))
                {
                    // With no template given, the default follows the stored FisTuru, so
                    // transfers, dispatch notes and quotes each use their own layout.
                    sablonAdi = GetVarsayilanSablonAdi(model.Belge.FisTuru);
                }

                // The single record is wrapped in a list because OnizlemeAc binds the report to a
                // list.
                OnizlemeAc(sablonAdi, new List<FisRaporModel> { model }, owner);
            }
            catch (Exception ex)
            {
                // Any exception from loading the template or showing the preview ends up here and
                // is shown to the user. Database errors do not reach this point, because
                // FisModeliniGetir turns them into a null model.
                MessageBox.Show("Fiş yazdırılırken bir hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

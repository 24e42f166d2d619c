/*
 * Builds FisRaporModel records for field quotes and for account-movement receipts, then hands them
 * to DevExpress reports either as an on-screen preview through OnizlemeAc or as a silent print.
 * SahaTeklifModeliniGetir and DekontYazdir each read a header row over one open SqlConnection,
 * then read line rows or a running balance. PopulateFirmaVeFinans and YaziyaCevir fill the company
 * block and the amount in Turkish words. The silent entry points run on a thread-pool task and
 * resolve a .repx template through the fallback chain in SessizYazdirModel. They log their outcome
 * and show no dialogs, while the preview entry points report problems with message boxes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        /// <summary>
        /// Loads one field quote into a report model in two queries on the same connection: first
        /// the header with its customer data, then the ordered lines. Returns null when no header
        /// row exists, and also when any step throws, because the catch below logs and falls
        /// through. Callers therefore cannot tell "not found" apart from a database error.
        /// </summary>
        public static FisRaporModel SahaTeklifModeliniGetir(int teklifId)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // A LEFT JOIN keeps the quote even when its CariID matches no Cariler row; in
                    // that case the customer columns come back NULL and the name falls back to
                    // MobilCariAdi further down.
                    string headerSql = @"SELECT T.TeklifID, T.TeklifNo, T.Tarih, T.TeklifTuru, T.AraToplam, T.ToplamKdv, T.GenelToplam,
                                       T.Aciklama, T.Olusturan, T.MobilCariAdi,
                                       C.CariKodu, C.AdSoyad AS Unvan, C.VergiNo AS VKN, C.VergiDairesi, C.Adres, C.Telefon
                                FROM dbo.SahaTeklifleri T
                                LEFT JOIN Cariler C ON T.CariID = C.CariID
                                WHERE T.TeklifID = @id";

                    // Stays null unless the header row is read. That is the signal used after the
                    // reader closes to skip the line query entirely.
                    FisRaporModel model = null;
                    using (SqlCommand cmd = new SqlCommand(headerSql, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", teklifId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // The document heading and the quote type use different tests. The
                                // heading checks for "Harici" anywhere in the value, ignoring
                                // case, while FisTuru below needs the exact text "HariciTeklif";
                                // any other value gives "Bekleyen Teklif".
                                string tur = dr["TeklifTuru"]?.ToString() ?? "BekleyenTeklif";
                                string belgeBasligi = (tur.IndexOf("Harici", StringComparison.OrdinalIgnoreCase) >= 0) 
                                    ? "HARİCİ TEKLİF FORMU" 
                                    : "SAHA SİPARİŞ FİŞİ";

                                // NULL totals become 0 so the financial block and the
                                // amount-in-words never receive DBNull.
                                decimal ara = dr["AraToplam"] != DBNull.Value ? Convert.ToDecimal(dr["AraToplam"]) : 0;
                                decimal kdv = dr["ToplamKdv"] != DBNull.Value ? Convert.ToDecimal(dr["ToplamKdv"]) : 0;
                                decimal net = dr["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(dr["GenelToplam"]) : 0;

                                model = new FisRaporModel();
                                // Must run right after the model is created, because it fills
                                // Firma and FinansalToplamlar before the customer and document
                                // fields are set.
                                PopulateFirmaVeFinans(model, ara, kdv, net);

                                model.Cari.CariKodu = dr["CariKodu"]?.ToString() ?? "";
                                // Prefers the linked customer's title, and uses the mobile-entered
                                // customer name when the title is blank, for example when the join
                                // found no customer.
                                model.Cari.CariAdi = !string.IsNullOrWhiteSpace(dr["Unvan"]?.ToString()) ? dr["Unvan"].ToString() : (dr["MobilCariAdi"]?.ToString() ?? "");
                                model.Cari.VergiDairesi = dr["VergiDairesi"]?.ToString() ?? "";
                                model.Cari.VergiNo = dr["VKN"]?.ToString() ?? "";
                                // Trim('/', ' ') removes the separator when one side is empty.
                                // "Kadıköy" with an empty number gives "Kadıköy / ", which trims
                                // to "Kadıköy"; both sides empty give " / ", which trims to "".
                                model.Cari.VergiDairesiVeNo = (model.Cari.VergiDairesi + " / " + model.Cari.VergiNo).Trim('/', ' ');
                                model.Cari.Adres = dr["Adres"]?.ToString() ?? "";
                                model.Cari.Telefon = dr["Telefon"]?.ToString() ?? "";

                                model.Belge.FisNo = dr["TeklifNo"]?.ToString() ?? "";
                                // A NULL quote date prints as the current moment, so the date and
                                // time fields are never left empty.
                                DateTime t = dr["Tarih"] != DBNull.Value ? Convert.ToDateTime(dr["Tarih"]) : DateTime.Now;
                                model.Belge.Tarih = t.ToString("dd.MM.yyyy");
                                model.Belge.Saat = t.ToString("HH:mm");
                                model.Belge.TarihSaat = t.ToString("dd.MM.yyyy HH:mm");
                                model.Belge.FisTuru = tur == "HariciTeklif" ? "Harici Teklif" : "Bekleyen Teklif";
                                model.Belge.BelgeBasligi = belgeBasligi;
                                model.Belge.Aciklama = dr["Aciklama"]?.ToString() ?? dr["Olusturan"]?.ToString() ?? "";
                            }
                        }
                    }

                    // Without a header there is nothing to attach lines to, so the item query is
                    // not run at all.
                    if (model == null) return null;

                    // Each line is matched to a stock record by its StokID when that is positive.
                    // Otherwise the lowest StokID whose name equals the line's product name is
                    // used. Stock-only fields default to '' and the barcode multiplier defaults to
                    // 1 when no barcode row matches. The unit comes from the line first, then from
                    // the stock record, then "Adet".
                    string kalemSql = @"SELECT K.Barkod, ISNULL(S.StokKodu, '') AS UrunKodu, K.UrunAdi,
                                       COALESCE(K.Birim, S.Birim, 'Adet') AS Birim, K.Miktar, K.BirimFiyat, K.KdvOrani, K.ToplamTutar,
                                       ISNULL(S.VaryantRenk, '') AS VaryantRenk, ISNULL(S.VaryantBeden, '') AS VaryantBeden,
                                       ISNULL(S.VaryantKavala, '') AS VaryantKavala, ISNULL(S.Marka, '') AS Marka,
                                       ISNULL(S.Model, '') AS Model, ISNULL(S.Sezon, '') AS Sezon,
                                       ISNULL(S.RafKodu, '') AS RafKodu, ISNULL(S.Kategori, '') AS Kategori,
                                       ISNULL(SB.Carpan, 1) AS Carpan
                                FROM dbo.SahaTeklifKalemleri K
                                LEFT JOIN Stoklar S ON S.StokID = COALESCE(
                                             (SELECT TOP 1 S0.StokID FROM Stoklar S0 WHERE K.StokID > 0 AND K.StokID = S0.StokID),
                                             (SELECT TOP 1 S0.StokID FROM Stoklar S0 WHERE S0.StokAdi = K.UrunAdi ORDER BY S0.StokID))
                                LEFT JOIN StokBarkodlari SB ON (SB.Barkod = K.Barkod AND K.Barkod IS NOT NULL AND K.Barkod <> '')
                                WHERE K.TeklifID = @id
                                ORDER BY K.TeklifKalemID";

                    using (SqlCommand cmd = new SqlCommand(kalemSql, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", teklifId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Row numbers start at 1 and follow the TeklifKalemID order of the
                            // query, not any number stored on the line.
                            int sira = 1;
                            while (dr.Read())
                            {
                                decimal miktar = dr["Miktar"] != DBNull.Value ? Convert.ToDecimal(dr["Miktar"]) : 0;
                                decimal birimF = dr["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(dr["BirimFiyat"]) : 0;
                                decimal kdvOrani = dr["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(dr["KdvOrani"]) : 0;
                                decimal tutar = dr["ToplamTutar"] != DBNull.Value ? Convert.ToDecimal(dr["ToplamTutar"]) : 0;
                                // The multiplier defaults to 1 here as well as in SQL, so a line
                                // with no barcode reads as a single-unit barcode.
                                decimal carpan = dr["Carpan"] != DBNull.Value ? Convert.ToDecimal(dr["Carpan"]) : 1;

                                string renk = dr["VaryantRenk"]?.ToString() ?? "";
                                string beden = dr["VaryantBeden"]?.ToString() ?? "";
                                string kavala = dr["VaryantKavala"]?.ToString() ?? "";
                                // Only non-blank variant parts are joined, so no empty separators
                                // appear. Colour "Kırmızı", an empty size and kavala "32" give
                                // "Kırmızı / 32".
                                List<string> parcalar = new List<string>();
                                if (!string.IsNullOrWhiteSpace(renk)) parcalar.Add(renk);
                                if (!string.IsNullOrWhiteSpace(beden)) parcalar.Add(beden);
                                if (!string.IsNullOrWhiteSpace(kavala)) parcalar.Add(kavala);
                                string varyantOzet = string.Join(" / ", parcalar);

                                string dbUrunAdi = dr["UrunAdi"]?.ToString() ?? "";
                                // The variant summary is appended in brackets only when the stored
                                // name does not already contain it. "Pantolon" becomes "Pantolon
                                // (Kırmızı / 32)", while "Pantolon Kırmızı / 32" stays unchanged.
                                string tamUrunAdi = (!string.IsNullOrWhiteSpace(varyantOzet) && !dbUrunAdi.Contains(varyantOzet)) ? $"{dbUrunAdi} ({varyantOzet})" : dbUrunAdi;

                                model.Kalemler.Add(new FisKalemRaporModel
                                {
                                    SiraNo = sira++,
                                    Barkod = dr["Barkod"]?.ToString() ?? "",
                                    UrunKodu = dr["UrunKodu"]?.ToString() ?? "",
                                    UrunAdi = tamUrunAdi,
                                    Renk = renk,
                                    Beden = beden,
                                    Kavala = kavala,
                                    VaryantOzet = varyantOzet,
                                    Marka = dr["Marka"]?.ToString() ?? "",
                                    Model = dr["Model"]?.ToString() ?? "",
                                    Sezon = dr["Sezon"]?.ToString() ?? "",
                                    RafKodu = dr["RafKodu"]?.ToString() ?? "",
                                    Carpan = carpan,
                                    Kategori = dr["Kategori"]?.ToString() ?? "",
                                    Birim = dr["Birim"]?.ToString() ?? "Adet",
                                    Miktar = miktar,
                                    BirimFiyat = birimF,
                                    KdvOrani = kdvOrani,
                                    Tutar = tutar
                                });
                            }
                        }
                    }

                    return model;
                }
            }
            catch (Exception ex) { Logger.Kaydet("Hata", "Rapor Yardimcisi", "SahaTeklifModeliniGetir hata: " + ex.Message); }
            // Reached only after an exception has been logged; the normal paths return inside the
            // using block.
            return null;
        }

        /// <summary>
        /// Copies the configured company details into the model and stores the header totals. The
        /// discount is fixed at 0, and the amount in words is derived from the net total through
        /// YaziyaCevir.
        /// </summary>
        private static void PopulateFirmaVeFinans(FisRaporModel model, decimal ara, decimal kdv, decimal net)
        {
            FirmaBilgisi f = FirmaConfig.FirmaBilgisiGetir();
            // The title falls back to the short name, then to a placeholder, so the report header
            // is never blank even when no company is configured.
            model.Firma.FirmaUnvan = !string.IsNullOrEmpty(f.FirmaUnvan) ? f.FirmaUnvan : (!string.IsNullOrEmpty(f.KisaAd) ? f.KisaAd : "FİRMA TANIMLANMADI");
            model.Firma.KisaAd = f.KisaAd;
            model.Firma.Yetkili = f.Yetkili;
            model.Firma.VergiDairesi = f.VergiDairesi;
            model.Firma.VergiNo = f.VergiNo;
            model.Firma.VergiDairesiVeNo = f.VergiDairesiVeNo;
            model.Firma.Adres = f.Adres;
            model.Firma.Ilce = f.Ilce;
            model.Firma.Il = f.Il;
            model.Firma.TamAdres = f.TamAdres;
            model.Firma.Telefon = f.Telefon;
            model.Firma.Gsm = f.Gsm;
            model.Firma.Eposta = f.Eposta;
            model.Firma.WebSitesi = f.WebSitesi;
            model.Firma.BankaAdi = f.BankaAdi;
            model.Firma.Iban = f.Iban;
            model.Firma.TicaretSicilNo = f.TicaretSicilNo;
            model.Firma.MersisNo = f.MersisNo;

            model.FinansalToplamlar.AraToplam = ara;
            model.FinansalToplamlar.ToplamKdv = kdv;
            model.FinansalToplamlar.NetToplam = net;
            model.FinansalToplamlar.ToplamIskonto = 0;
            model.FinansalToplamlar.YaziylaTutar = YaziyaCevir(net);
        }

        /// <summary>
        /// Prints one model without a preview dialog. It resolves the template, binds the model,
        /// picks the printer and copy count, then logs success. Exceptions are not caught here; the
        /// calling task catches and logs them.
        /// </summary>
        private static void SessizYazdirModel(FisRaporModel model, string etiket, string sablonAdi, string yaziciAdi, int kopya)
        {
            // Called before any template path is checked, so the lookups below run only after this
            // step has completed.
            VarsayilanSablonlariOlustur(false);

            // Template precedence is the explicit argument, then the system print-template
            // parameter, then the 80 mm thermal receipt name.
            if (string.IsNullOrWhiteSpace(sablonAdi))
            {
                sablonAdi = SistemParametreleri.Guncel.YazdirmaSablonAdi;
                if (string.IsNullOrWhiteSpace(sablonAdi))
                    sablonAdi = "Termal_80mm_Dekont.repx";
            }

            string path = System.IO.Path.Combine(RaporKlasoru, sablonAdi);
            // When the chosen file is missing, the thermal receipt template is tried, then the
            // thermal info-slip template. If neither exists, path keeps the last name tried and
            // the File.Exists check below fails.
            if (!System.IO.File.Exists(path))
            {
                path = System.IO.Path.Combine(RaporKlasoru, "Termal_80mm_Dekont.repx");
                if (!System.IO.File.Exists(path))
                    path = System.IO.Path.Combine(RaporKlasoru, "Termal_80mm_Bilgi_Fisi.repx");
            }

            XtraReport report;
            if (System.IO.File.Exists(path))
            {
                report = XtraReport.FromFile(path, true);
            }
            else
            {
                // With no template file on disk, a thermal receipt layout is built in code at the
                // report's own DPI, so printing still works on a fresh installation.
                report = new XtraReport();
                OlusturTermalDekont(report, report.Dpi);
            }

            // The data source is a one-element list, so the report renders exactly one document
            // for this model.
            report.DataSource = new List<FisRaporModel> { model };

            ReportPrintTool printTool = new ReportPrintTool(report, false);

            // Null becomes empty, and both "default printer" labels offered in the settings are
            // mapped to empty. Empty means the Windows default printer is used.
            string hedefYazici = (yaziciAdi ?? "").Trim();
            if (hedefYazici == "(Varsayılan Windows Yazıcısı)" || hedefYazici == "Varsayılan Yazıcı")
            {
                hedefYazici = "";
            }

            if (!string.IsNullOrEmpty(hedefYazici))
            {
                printTool.PrinterSettings.PrinterName = hedefYazici;
            }

            // Copies are clamped to at least 1; a kopya of 0 or -3 prints one copy.
            printTool.PrinterSettings.Copies = (short)Math.Max(1, kopya);

            // A named printer is passed to Print explicitly as well as set in PrinterSettings;
            // otherwise the parameterless overload uses the default printer.
            if (!string.IsNullOrEmpty(hedefYazici))
                printTool.Print(hedefYazici);
            else
                printTool.Print();

            // For the default printer the logged name shows as empty quotes, because hedefYazici
            // was cleared above.
            Logger.Kaydet("Sessiz Yazdırma", "Yazıcı", $"{etiket} ({model.Belge.FisNo}) '{hedefYazici}' yazıcısına başarıyla gönderildi.");
        }

        /// <summary>
        /// Fire-and-forget silent print of a receipt. The method returns at once, and both loading
        /// and printing happen on a thread-pool task. A missing receipt or any exception is only
        /// written to the log, so the caller gets no error back.
        /// </summary>
        public static void FisSessizYazdir(int fisId, string sablonAdi = null, string yaziciAdi = null, int kopya = 1)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    FisRaporModel model = FisModeliniGetir(fisId);
                    if (model == null)
                    {
                        Logger.Kaydet("Hata", "Sessiz Yazdırma", $"Fiş bulunamadı: ID={fisId}");
                        return;
                    }

                    // The label only appears in the success log line written by SessizYazdirModel.
                    SessizYazdirModel(model, $"Fiş #{fisId}", sablonAdi, yaziciAdi, kopya);
                }
                catch (Exception ex)
                {
                    Logger.Kaydet("Hata", "Sessiz Yazdırma", $"Fiş #{fisId} yazdırılırken hata: {ex.Message}");
                }
            });
        }

        /// <summary>
        /// Opens a quote in the report preview on the calling UI thread. A null model, whether from
        /// a missing quote or from an error already logged by the loader, shows the same "not
        /// found" warning.
        /// </summary>
        public static void SahaTeklifYazdir(int teklifId, string sablonAdi = null, System.Windows.Forms.IWin32Window owner = null)
        {
            try
            {
                FisRaporModel model = SahaTeklifModeliniGetir(teklifId);
                if (model == null)
                {
                    System.Windows.Forms.MessageBox.Show("Teklif bulunamadı.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                // Without an explicit template, the default is chosen by the quote type set in the
                // model, so external quotes and pending quotes can use different layouts.
                if (string.IsNullOrEmpty(sablonAdi))
                    sablonAdi = GetVarsayilanSablonAdi(model.Belge.FisTuru);

                OnizlemeAc(sablonAdi, new System.Collections.Generic.List<FisRaporModel> { model }, owner);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Teklif yazdırılırken bir hata oluştu: " + ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Background silent print for a field quote. Its flow matches FisSessizYazdir, but it
        /// loads through SahaTeklifModeliniGetir and logs with a quote-specific label.
        /// </summary>
        public static void SahaTeklifSessizYazdir(int teklifId, string sablonAdi = null, string yaziciAdi = null, int kopya = 1)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    FisRaporModel model = SahaTeklifModeliniGetir(teklifId);
                    if (model == null)
                    {
                        Logger.Kaydet("Hata", "Sessiz Yazdırma", $"Saha teklifi bulunamadı: ID={teklifId}");
                        return;
                    }

                    SessizYazdirModel(model, $"Saha Teklif #{teklifId}", sablonAdi, yaziciAdi, kopya);
                }
                catch (Exception ex)
                {
                    Logger.Kaydet("Hata", "Sessiz Yazdırma", $"Saha Teklif #{teklifId} yazdırılırken hata: {ex.Message}");
                }
            });
        }

        /// <summary>
        /// Prints a fixed sample document to check printer and template settings. It runs
        /// synchronously on the caller's thread and, unlike the silent paths, rethrows failures
        /// wrapped with a message. It sets no copy count, and it does not write a success log line.
        /// </summary>
        public static void TestFisiYazdir(string yaziciAdi = null, string sablonAdi = null)
        {
            try
            {
                FirmaBilgisi f = FirmaConfig.FirmaBilgisiGetir();

                // Only a few company fields are copied here, so a template that shows bank, tax
                // office or address parts separately prints them blank on the test slip.
                FisRaporModel model = new FisRaporModel();
                model.Firma.FirmaUnvan = !string.IsNullOrEmpty(f.FirmaUnvan) ? f.FirmaUnvan : (!string.IsNullOrEmpty(f.KisaAd) ? f.KisaAd : "VELRELOR ERP");
                model.Firma.TamAdres = f.TamAdres;
                model.Firma.Telefon = f.Telefon;
                model.Firma.VergiDairesiVeNo = f.VergiDairesiVeNo;

                model.Cari.CariKodu = "TEST-01";
                model.Cari.CariAdi = "TEST MÜŞTERİSİ (OFİS YAZICI TESTİ)";
                model.Cari.Telefon = "0555 000 00 00";

                // The HHmmss suffix gives each test print a distinct number, for example
                // "TEST-143205".
                model.Belge.FisNo = "TEST-" + DateTime.Now.ToString("HHmmss");
                model.Belge.Tarih = DateTime.Now.ToString("dd.MM.yyyy");
                model.Belge.Saat = DateTime.Now.ToString("HH:mm");
                model.Belge.TarihSaat = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                model.Belge.FisTuru = "Test Fişi / Dekont";
                model.Belge.BelgeBasligi = "VELRELOR OFİS YAZICI TESTİ";
                model.Belge.Aciklama = "Bu fiş, VELRELOR 1.4 parametre ayarları üzerinden yazıcı bağlantısını test etmek amacıyla yazdırılmıştır. Bağlantı başarılı!";

                // The sample lines are consistent with each other: 2 × 150.00 = 300.00 and 1 ×
                // 250.00 = 250.00, and the two add up to the 550.00 subtotal and net total set
                // below, with zero VAT.
                model.Kalemler.Add(new FisKalemRaporModel
                {
                    SiraNo = 1,
                    UrunAdi = "TEST ÜRÜNÜ 1 (ÖRNEK KALEM)",
                    Miktar = 2,
                    Birim = "Adet",
                    BirimFiyat = 150.00M,
                    Tutar = 300.00M
                });
                model.Kalemler.Add(new FisKalemRaporModel
                {
                    SiraNo = 2,
                    UrunAdi = "TEST ÜRÜNÜ 2 (ÖRNEK KALEM)",
                    Miktar = 1,
                    Birim = "Paket",
                    BirimFiyat = 250.00M,
                    Tutar = 250.00M
                });

                model.FinansalToplamlar.AraToplam = 550.00M;
                model.FinansalToplamlar.ToplamKdv = 0.00M;
                model.FinansalToplamlar.NetToplam = 550.00M;
                // The words are fixed text rather than a call to YaziyaCevir, so changing the
                // sample totals also means changing this string.
                model.FinansalToplamlar.YaziylaTutar = "YALNIZ BEŞYÜZELLİ TÜRK LİRASI";

                VarsayilanSablonlariOlustur(false);

                // Template fallback is shorter than in SessizYazdirModel: there is no system
                // parameter and no info-slip step. A missing file goes straight to the layout
                // built in code.
                if (string.IsNullOrWhiteSpace(sablonAdi))
                    sablonAdi = "Termal_80mm_Dekont.repx";

                string path = System.IO.Path.Combine(RaporKlasoru, sablonAdi);
                XtraReport report;
                if (System.IO.File.Exists(path))
                {
                    report = XtraReport.FromFile(path, true);
                }
                else
                {
                    report = new XtraReport();
                    OlusturTermalDekont(report, report.Dpi);
                }

                report.DataSource = new List<FisRaporModel> { model };

                ReportPrintTool printTool = new ReportPrintTool(report, false);

                // Printer selection repeats SessizYazdirModel: the default-printer labels and
                // empty input both mean the Windows default.
                string hedefYazici = (yaziciAdi ?? "").Trim();
                if (hedefYazici == "(Varsayılan Windows Yazıcısı)" || hedefYazici == "Varsayılan Yazıcı")
                {
                    hedefYazici = "";
                }

                if (!string.IsNullOrEmpty(hedefYazici))
                {
                    printTool.PrinterSettings.PrinterName = hedefYazici;
                }

                if (!string.IsNullOrEmpty(hedefYazici))
                    printTool.Print(hedefYazici);
                else
                    printTool.Print();
            }
            catch (Exception ex)
            {
                // The inner exception is kept, so a caller showing the message still has the
                // original stack available.
                throw new Exception("Test fişi yazdırılamadı: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Rejects a non-positive movement id with a warning, then lets the user pick a receipt
        /// template in the design form. Printing happens only on OK and when a template name was
        /// actually selected; cancelling does nothing.
        /// </summary>
        public static void DekontSecVeYazdir(int hareketId, System.Windows.Forms.IWin32Window owner = null)
        {
            if (hareketId <= 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen dekont yazdırılacak geçerli bir işlem seçiniz.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            using (frmFisTasarimlari tasarimForm = new frmFisTasarimlari(true, "Dekont"))
            {
                // The dialog is parented to the owner when one is given, so it stays on top of the
                // calling form.
                var res = owner != null ? tasarimForm.ShowDialog(owner) : tasarimForm.ShowDialog();
                if (res == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(tasarimForm.SecilenSablon))
                {
                    DekontYazdir(hareketId, tasarimForm.SecilenSablon, owner);
                }
            }
        }

        /// <summary>
        /// Builds a receipt for one account movement and opens it in preview. It reads the movement
        /// and its account, classifies it as collection, payment or cash in/out, and derives any
        /// missing amounts. For a non-cash account it adds the account's running balance. Every
        /// error is shown in a message box and nothing is thrown to the caller.
        /// </summary>
        public static void DekontYazdir(int hareketId, string sablonAdi = null, System.Windows.Forms.IWin32Window owner = null)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // The SQL fills gaps before C# sees them. Quantity defaults to 1, and the unit
                    // price and net amount fall back to Tutar. VAT rate and VAT amount default to
                    // 0.
                    string sql = @"SELECT CH.HareketID, CH.CariID, CH.Tarih, CH.IslemTipi, CH.Aciklama,
                                       ISNULL(CH.Miktar, 1) AS Miktar,
                                       ISNULL(CH.BirimFiyat, CH.Tutar) AS BirimFiyat,
                                       ISNULL(CH.KdvOrani, 0) AS KdvOrani,
                                       ISNULL(CH.KdvTutari, 0) AS KdvTutari,
                                       ISNULL(CH.NetTutar, CH.Tutar) AS NetTutar,
                                       CH.Tutar,
                                       C.CariKodu, C.AdSoyad, C.CariTipi, C.VergiNo, C.VergiDairesi, C.Adres, C.Telefon
                                FROM CariHareketler CH
                                LEFT JOIN Cariler C ON CH.CariID = C.CariID
                                WHERE CH.HareketID = @id";

                    FisRaporModel model = null;
                    // cariId and cariTipi are kept outside the reader because the balance query
                    // below runs only after this reader is closed.
                    int cariId = 0;
                    string cariTipi = "";

                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", hareketId);

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                FirmaBilgisi f = FirmaConfig.FirmaBilgisiGetir();
                                string fUnvan = !string.IsNullOrEmpty(f.FirmaUnvan) ? f.FirmaUnvan : (!string.IsNullOrEmpty(f.KisaAd) ? f.KisaAd : "FİRMA TANIMLANMADI");
                                string fAdres = f.TamAdres;
                                string fVD = f.VergiDairesiVeNo;

                                cariId = dr["CariID"] != DBNull.Value ? Convert.ToInt32(dr["CariID"]) : 0;
                                cariTipi = dr["CariTipi"]?.ToString() ?? "Müşteri";

                                string islemTipi = dr["IslemTipi"]?.ToString() ?? "";
                                string aciklamaText = dr["Aciklama"]?.ToString() ?? "";

                                // The description is matched in upper case. TAHSİLAT wins first,
                                // then ÖDEME or ODEME; only when neither is present does a
                                // Kasa-type account decide between income and expense. Any other
                                // case keeps the generic heading, with the raw movement type as
                                // direction.
                                string aciklamaUpper = aciklamaText.ToUpperInvariant();
                                string makbuzBaslik = "CARİ İŞLEM DEKONTU";
                                string makbuzIslemYonu = islemTipi;

                                if (aciklamaUpper.Contains("TAHSİLAT"))
                                {
                                    makbuzBaslik = "TAHSİLAT MAKBUZU / DEKONTU";
                                    makbuzIslemYonu = "TAHSİLAT (" + islemTipi + ")";
                                }
                                else if (aciklamaUpper.Contains("ÖDEME") || aciklamaUpper.Contains("ODEME"))
                                {
                                    makbuzBaslik = "ÖDEME MAKBUZU / DEKONTU";
                                    makbuzIslemYonu = "ÖDEME (" + islemTipi + ")";
                                }
                                else if (string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase))
                                {
                                    // For cash accounts "Alacak" means income and every other type
                                    // is reported as expense.
                                    makbuzBaslik = islemTipi == "Alacak" ? "KASA GELİR / TAHSİLAT DEKONTU" : "KASA GİDER / TEDİYE DEKONTU";
                                    makbuzIslemYonu = islemTipi == "Alacak" ? "GELİR" : "GİDER";
                                }

                                decimal hMiktar = dr["Miktar"] != DBNull.Value ? Convert.ToDecimal(dr["Miktar"]) : 1m;
                                // A zero quantity is treated as 1 so the unit-price division below
                                // can never divide by zero.
                                if (hMiktar == 0) hMiktar = 1m;
                                decimal hBirimFiyat = dr["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(dr["BirimFiyat"]) : 0;
                                decimal hKdvOrani = dr["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(dr["KdvOrani"]) : 0;
                                decimal hKdvTutari = dr["KdvTutari"] != DBNull.Value ? Convert.ToDecimal(dr["KdvTutari"]) : 0;
                                decimal hNetTutar = dr["NetTutar"] != DBNull.Value ? Convert.ToDecimal(dr["NetTutar"]) : 0;
                                decimal hTutar = dr["Tutar"] != DBNull.Value ? Convert.ToDecimal(dr["Tutar"]) : 0;

                                // When both net and VAT are zero the net falls back to the gross
                                // amount, and a missing unit price is derived from it. Tutar 500
                                // with quantity 0 becomes quantity 1 and unit price 500.
                                if (hNetTutar == 0 && hKdvTutari == 0) hNetTutar = hTutar;
                                if (hBirimFiyat == 0) hBirimFiyat = hTutar / hMiktar;

                                model = new FisRaporModel();
                                model.Firma.FirmaUnvan = fUnvan;
                                model.Firma.KisaAd = f.KisaAd;
                                model.Firma.Yetkili = f.Yetkili;
                                model.Firma.VergiDairesi = f.VergiDairesi;
                                model.Firma.VergiNo = f.VergiNo;
                                model.Firma.VergiDairesiVeNo = fVD;
                                model.Firma.Adres = f.Adres;
                                model.Firma.Ilce = f.Ilce;
                                model.Firma.Il = f.Il;
                                model.Firma.TamAdres = fAdres;
                                model.Firma.Telefon = f.Telefon;
                                model.Firma.Gsm = f.Gsm;
                                model.Firma.Eposta = f.Eposta;
                                model.Firma.WebSitesi = f.WebSitesi;
                                model.Firma.BankaAdi = f.BankaAdi;
                                model.Firma.Iban = f.Iban;
                                model.Firma.TicaretSicilNo = f.TicaretSicilNo;
                                model.Firma.MersisNo = f.MersisNo;

                                model.Cari.CariKodu = dr["CariKodu"]?.ToString() ?? "";
                                model.Cari.CariAdi = dr["AdSoyad"]?.ToString() ?? "";
                                model.Cari.CariTipi = cariTipi;
                                model.Cari.VergiDairesi = dr["VergiDairesi"]?.ToString() ?? "";
                                model.Cari.VergiNo = dr["VergiNo"]?.ToString() ?? "";
                                model.Cari.VergiDairesiVeNo = (model.Cari.VergiDairesi + " / " + model.Cari.VergiNo).Trim('/', ' ');
                                model.Cari.Adres = dr["Adres"]?.ToString() ?? "";
                                model.Cari.Telefon = dr["Telefon"]?.ToString() ?? "";

                                // The receipt number is the movement id zero-padded to six digits:
                                // 42 gives "DKT-000042".
                                model.Belge.FisNo = $"DKT-{hareketId:D6}";
                                // Unlike the quote model, Tarih carries both date and time here,
                                // and Saat and TarihSaat are left unset.
                                model.Belge.Tarih = dr["Tarih"] != DBNull.Value ? Convert.ToDateTime(dr["Tarih"]).ToString("dd.MM.yyyy HH:mm") : DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                                model.Belge.FisTuru = "Dekont";
                                model.Belge.BelgeBasligi = makbuzBaslik;
                                model.Belge.Aciklama = aciklamaText;

                                // AraToplam holds the net amount, and NetToplam holds the gross
                                // Tutar, which is also the amount spelled out in words.
                                model.FinansalToplamlar.AraToplam = hNetTutar;
                                model.FinansalToplamlar.ToplamKdv = hKdvTutari;
                                model.FinansalToplamlar.NetToplam = hTutar;
                                model.FinansalToplamlar.ToplamIskonto = 0m;
                                model.FinansalToplamlar.YaziylaTutar = RaporYardimcisi.YaziyaCevir(hTutar);

                                // The Dekont block mirrors the document fields so receipt
                                // templates can bind to either set.
                                model.Dekont.DekontNo = model.Belge.FisNo;
                                model.Dekont.Tarih = model.Belge.Tarih;
                                model.Dekont.IslemTipi = islemTipi;
                                model.Dekont.IslemYonu = makbuzIslemYonu;
                                model.Dekont.MakbuzTipi = makbuzBaslik;
                                model.Dekont.Tutar = hTutar;
                                model.Dekont.YaziylaTutar = model.FinansalToplamlar.YaziylaTutar;
                                model.Dekont.KasaBankaAdi = "Merkez TL Kasası";
                                model.Dekont.IslemAciklamasi = aciklamaText;

                                // The receipt has a single line. The movement id goes into the
                                // barcode slot, the direction into the product code and the
                                // description into the product name, so item-style templates can
                                // still print it.
                                model.Kalemler.Add(new FisKalemRaporModel
                                {
                                    SiraNo = 1,
                                    Barkod = hareketId.ToString(),
                                    UrunKodu = makbuzIslemYonu,
                                    UrunAdi = aciklamaText,
                                    Birim = "İşlem",
                                    Miktar = hMiktar,
                                    BirimFiyat = hBirimFiyat,
                                    KdvOrani = hKdvOrani,
                                    Tutar = hTutar
                                });
                            }
                        }
                    }

                    if (model == null)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("Hareket kaydı bulunamadı!", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }

                    // The balance is only added for a real account. It is skipped when the
                    // movement has no account, and for cash accounts.
                    if (cariId > 0 && !string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase))
                    {
                        // Sums all movements of the account, with Borç counted as plus and every
                        // other type as minus. Borç 1000 and Alacak 400 give 600 "(Borçlu)"; a
                        // negative sum is "(Alacaklı)"; zero is "(Hesap Kapalı)". The figure is
                        // shown as an absolute value together with that label.
                        using (SqlCommand cmd2 = new SqlCommand("SELECT ISNULL(SUM(CASE WHEN IslemTipi = 'Borç' THEN Tutar ELSE -Tutar END), 0) FROM CariHareketler WHERE CariID = @cid", conn))
                        {
                            cmd2.Parameters.AddWithValue("@cid", cariId);
                            decimal bakiye = Convert.ToDecimal(cmd2.ExecuteScalar());
                            string bakiyeDurum = bakiye > 0 ? "(Borçlu)" : (bakiye < 0 ? "(Alacaklı)" : "(Hesap Kapalı)");

                            model.Dekont.SonrakiBakiye = Math.Abs(bakiye);
                            model.Dekont.BakiyeDurum = bakiyeDurum;
                            
                            model.Cari.Bakiye = Math.Abs(bakiye);
                            model.Cari.BakiyeDurum = bakiyeDurum;
                            model.Cari.BakiyeStr = $"{Math.Abs(bakiye):N2} ₺ {bakiyeDurum}";

                            // The balance line is appended after the original description,
                            // separated by a newline, so the slip shows both texts.
                            model.Belge.Aciklama = $"İşlem Açıklaması: {model.Belge.Aciklama}\nİşlem Sonrası Güncel Cari Bakiye: {Math.Abs(bakiye):N2} TL {bakiyeDurum}";
                        }
                    }

                    // Without an explicit template, the default receipt layout is used.
                    if (string.IsNullOrEmpty(sablonAdi))
                        sablonAdi = GetVarsayilanSablonAdi("Dekont");

                    OnizlemeAc(sablonAdi, new System.Collections.Generic.List<FisRaporModel> { model }, owner);
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Dekont yazdırılırken bir hata oluştu: " + ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Spells a money amount in Turkish words as "Yalnız … TL", followed by kuruş in words when
        /// present. The integer part is processed in groups of three digits from the lowest group
        /// up. Any exception makes the method return an empty string instead of throwing.
        /// </summary>
        public static string YaziyaCevir(decimal tutar)
        {
            try
            {
                // Index 0 in each table is empty, so zero digits and the lowest group add no word.
                string[] birlikler = { "", "Bir", "İki", "Üç", "Dört", "Beş", "Altı", "Yedi", "Sekiz", "Dokuz" };
                string[] onlukler = { "", "On", "Yirmi", "Otuz", "Kırk", "Elli", "Altmış", "Yetmiş", "Seksen", "Doksan" };
                // Group names run only up to Milyar. An amount of a trillion or more reaches group
                // 4, the index goes out of range, and the catch below returns "".
                string[] binliklerArray = { "", "Bin", "Milyon", "Milyar" };

                long sayiInt = (long)Math.Floor(tutar);
                // Kuruş are rounded from the fractional part with Math.Round's default to-even
                // rule: 12.345 gives 1234.5 / 100, so 34.5 rounds to 34.
                int kurus = (int)Math.Round((tutar - sayiInt) * 100);

                // Zero lira and zero kuruş is the only case that returns a fixed "Yalnız Sıfır
                // TL".
                if (sayiInt == 0 && kurus == 0) return "Yalnız Sıfır TL";

                string sonuc = "";
                int grupNo = 0;

                while (sayiInt > 0)
                {
                    // Example 1250.75: group 0 is 250, giving "İki Yüz Elli", and group 1 is 1,
                    // giving "Bin". They join as "Yalnız Bin İki Yüz Elli TL Yetmiş Beş Kr".
                    int grup = (int)(sayiInt % 1000);
                    if (grup > 0)
                    {
                        string grupMetni = "";
                        int yuzler = grup / 100;
                        int onlar = (grup % 100) / 10;
                        int birler = grup % 10;

                        if (yuzler > 0)
                        {
                            // Turkish says "Yüz", not "Bir Yüz", for one hundred, so the digit
                            // word is dropped only when the hundreds digit is 1.
                            if (yuzler == 1)
                                grupMetni += "Yüz ";
                            else
                                grupMetni += birlikler[yuzler] + " Yüz ";
                        }

                        if (onlar > 0)
                            grupMetni += onlukler[onlar] + " ";

                        if (birler > 0)
                        {
                            // A thousands group equal to exactly 1 drops "Bir", giving "Bin", but
                            // 21 thousand still reads "Yirmi Bir Bin" and one million still reads
                            // "Bir Milyon".
                            if (!(grupNo == 1 && grup == 1))
                                grupMetni += birlikler[birler] + " ";
                        }

                        grupMetni += binliklerArray[grupNo] + " ";

                        // Groups are found from lowest to highest, so each new group's text is
                        // prepended. Trailing spaces added along the way are removed by the Trim
                        // below.
                        sonuc = grupMetni + sonuc;
                    }

                    sayiInt /= 1000;
                    grupNo++;
                }

                sonuc = "Yalnız " + sonuc.Trim() + " TL";

                if (kurus > 0)
                {
                    // Kuruş are spelled as tens plus units without a hundreds part: 75 gives
                    // "Yetmiş Beş" and 5 gives "Beş" after trimming.
                    int kurusOnluk = kurus / 10;
                    int kurusBirleri = kurus % 10;
                    string kurusMetni = onlukler[kurusOnluk] + " " + birlikler[kurusBirleri];
                    sonuc += " " + kurusMetni.Trim() + " Kr";
                }

                return sonuc;
            }
            catch
            {
                return "";
            }
        }
    }
}

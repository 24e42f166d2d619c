/*
 * Keeps barcode label report templates (.repx) in a shared application-data folder and turns them
 * into DevExpress reports. The folder getter creates the folder on demand. Six built-in layouts
 * are regenerated whenever they are missing or their XML matches known bad-size patterns, and
 * varsayilan.cfg records which template is the default. The designer path loads a template with
 * one sample record, while preview and print load it with the caller's rows expanded to one object
 * per printed label. The static constructor registers the label model types for layout
 * deserialization before any member runs. Plain data classes for an account reconciliation report
 * follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.Native;

namespace LORBETOR._4
{
    /// <summary>
    /// Stateless apart from files on disk, so every call re-reads the folder and config file
    /// instead of caching.
    /// </summary>
    public static class BarkodRaporYardimcisi
    {
        /// <summary>
        /// Runs once before the first member is used, so even a direct call to GetSablonlar or
        /// Yazdir happens after the registrations.
        /// </summary>
        static BarkodRaporYardimcisi()
        {
            GuvenilenTurleriKaydet();
        }

        /// <summary>
        /// Adds the five label model classes to DevExpress deserialization settings, both as types
        /// and as namespace-qualified names under _4 and _3 plus one _2 name, along with the model
        /// assembly and three assembly names. Saved layouts that refer to those names can then
        /// load. One try covers every call, so the first exception skips all later registrations
        /// without any error. Besides the static constructor, TasarimciyiAc and RaporHazirla call
        /// it again.
        /// </summary>
        public static void GuvenilenTurleriKaydet()
        {
            try
            {
                // LORBETOR.2, LORBETOR.3 ve LORBETOR.4 assembly isimleri için deserializasyon güvenliğini etkinleştiriyoruz.
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(BarkodEtiketRaporModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(BarkodUrunModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(BarkodFiyatModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(BarkodFirmaModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(BarkodEtiketDetayModel));

                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly(typeof(BarkodEtiketRaporModel).Assembly);
                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly("LORBETOR.4");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly("LORBETOR.3");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly("LORBETOR.2");

                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.BarkodEtiketRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.BarkodUrunModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.BarkodFiyatModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.BarkodFirmaModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.BarkodEtiketDetayModel");

                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.BarkodEtiketRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.BarkodUrunModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.BarkodFiyatModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.BarkodFirmaModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.BarkodEtiketDetayModel");

                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._2.BarkodEtiketRaporModel");
            }
            catch { }
        }

        /// <summary>
        /// Resolves to CommonApplicationData\VELRELOR\BarkodSablonlari and creates it if absent on
        /// every read, so callers can combine paths and write without checking. A CreateDirectory
        /// failure is thrown from the getter. Callers wrapped in try/catch swallow it, but
        /// YeniSablonOlustur does not.
        /// </summary>
        public static string BarkodSablonKlasoru
        {
            get
            {
                string path = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "VELRELOR", "BarkodSablonlari");
                
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                    
                return path;
            }
        }

        /// <summary>
        /// Varsayılan barkod şablonunun dosya adını döndürür
        /// </summary>
        public static string GetVarsayilanSablonAdi()
        {
            // The cfg entry wins only when it is non-empty after trimming and names a file that
            // exists in the folder. An empty, stale or unreadable entry falls through to the
            // listing below.
            try
            {
                string cfgPath = Path.Combine(BarkodSablonKlasoru, "varsayilan.cfg");
                if (File.Exists(cfgPath))
                {
                    string ad = File.ReadAllText(cfgPath).Trim();
                    if (!string.IsNullOrEmpty(ad) && File.Exists(Path.Combine(BarkodSablonKlasoru, ad)))
                    {
                        return ad;
                    }
                }
            }
            catch { }
            
            // Hiçbir şablon yoksa veya config dosyası okunamadıysa Standart_50x30mm.repx'i varsay
            var sablonlar = GetSablonlar();
            // GetSablonlar regenerates the built-ins first, so the list is normally non-empty and
            // its first entry comes in Directory.GetFiles order. The hard-coded name is returned
            // only when the listing is empty or failed.
            return sablonlar.Count > 0 ? sablonlar[0] : "Standart_50x30mm.repx";
        }

        /// <summary>
        /// Varsayılan barkod şablonunu ayarlar
        /// </summary>
        public static void SetVarsayilanSablonAdi(string sablonAdi)
        {
            try
            {
                string cfgPath = Path.Combine(BarkodSablonKlasoru, "varsayilan.cfg");
                // The name is stored without checking that the file exists; null becomes an empty
                // file, which GetVarsayilanSablonAdi then ignores. Write errors are swallowed.
                File.WriteAllText(cfgPath, sablonAdi ?? "");
            }
            catch { }
        }

        /// <summary>
        /// Returns bare file names without folder, so callers pass them back as sablonAdi. An
        /// enumeration error returns whatever was collected before it, possibly an empty list.
        /// </summary>
        public static List<string> GetSablonlar()
        {
            VarsayilanSablonlariOlustur();
            
            List<string> sablonlar = new List<string>();
            try
            {
                foreach (var file in Directory.GetFiles(BarkodSablonKlasoru, "*.repx"))
                    sablonlar.Add(Path.GetFileName(file));
            }
            catch { }
            return sablonlar;
        }

        /// <summary>
        /// Şablon dosyası bozuk, şişmiş veya eski içerikler taşıyorsa true döndürür.
        /// HeightF="2xxx" (2000 ve üzeri) değerleri ve B5 (SizeF="584.2") şablon içeriği bozuk sayılır.
        /// </summary>
        private static bool SablonGecersizMi(string tamYol)
        {
            // A missing file counts as invalid, which is how VarsayilanSablonlariOlustur creates
            // built-ins on first run.
            if (!File.Exists(tamYol))
                return true;
            try
            {
                string icerik = File.ReadAllText(tamYol);
                // These are plain checks on the raw XML. Only a height of four or more digits
                // starting with 2 (2000 and up) marks the file invalid, so the generator's own 280
                // and heights such as 20 or 250 stay. A file that exists but cannot be read counts
                // as valid.
                if (System.Text.RegularExpressions.Regex.IsMatch(icerik, "HeightF=\"2\\d{3}") ||   // HeightF=2xxx → bozuk (çok büyük)
                    icerik.Contains("SizeF=\"584.2") ||    // B5 yatay boyutları → bozuk kalıntı
                    icerik.Contains("SizeF=\"1219.2") ||   // B5 dikey boyutları → bozuk kalıntı
                    icerik.Contains("SizeF=\"965.2"))      // Sabit 96.5mm şişmesi → bozuk
                    return true;
            }
            catch { }
            // Reached when no pattern matched or reading threw, so a locked file is left alone
            // rather than rewritten.
            return false;
        }

        /// <summary>
        /// Checks the six built-in names in a fixed order and rewrites only the ones judged
        /// invalid; user-created templates are never touched. A single try covers all six, so an
        /// exception while saving one skips the rest. GetSablonlar, TasarimciyiAc and RaporHazirla
        /// call this, so a built-in edited into a matching bad size is replaced on the next listing
        /// or load.
        /// </summary>
        public static void VarsayilanSablonlariOlustur()
        {
            try
            {
                // Bozuk/eski/şişmiş şablonları tespit edip yeniden oluştur
                if (SablonGecersizMi(Path.Combine(BarkodSablonKlasoru, "Standart_50x30mm.repx")))
                    YeniSablonOlustur("Standart_50x30mm.repx", 50, 30, false);

                if (SablonGecersizMi(Path.Combine(BarkodSablonKlasoru, "Standart_60x40mm.repx")))
                    YeniSablonOlustur("Standart_60x40mm.repx", 60, 40, false);

                if (SablonGecersizMi(Path.Combine(BarkodSablonKlasoru, "TekSutun_40x50mm.repx")))
                    YeniSablonOlustur("TekSutun_40x50mm.repx", 40, 50, false);

                if (SablonGecersizMi(Path.Combine(BarkodSablonKlasoru, "TekSutun_25x50mm.repx")))
                    YeniSablonOlustur("TekSutun_25x50mm.repx", 25, 50, false);

                if (SablonGecersizMi(Path.Combine(BarkodSablonKlasoru, "Kucuk_40x20mm.repx")))
                    YeniSablonOlustur("Kucuk_40x20mm.repx", 40, 20, false);

                // The only built-in created with qrMi true; it shares the 50x30 size with the
                // first Code128 layout.
                if (SablonGecersizMi(Path.Combine(BarkodSablonKlasoru, "Karekod_QR_50x30mm.repx")))
                    YeniSablonOlustur("Karekod_QR_50x30mm.repx", 50, 30, true);
            }
            catch { }
        }

        /// <summary>
        /// Builds a one-band label layout and saves it as XML, overwriting any file of that name.
        /// An empty name returns with nothing written. A missing .repx extension is appended, so
        /// "Etiket" becomes Etiket.repx. Sizes come in millimetres and are scaled by 10 into report
        /// units.
        /// </summary>
        public static void YeniSablonOlustur(string sablonAdi, int genislikMm = 50, int yukseklikMm = 30, bool qrMi = false)
        {
            if (string.IsNullOrEmpty(sablonAdi)) return;
            if (!sablonAdi.EndsWith(".repx", StringComparison.OrdinalIgnoreCase))
                sablonAdi += ".repx";

            string tamYol = Path.Combine(BarkodSablonKlasoru, sablonAdi);
            
            XtraReport rapor = new XtraReport();
            // Working in tenths of a millimetre lets every millimetre size be multiplied by 10 to
            // get the unit values used below.
            rapor.ReportUnit = ReportUnit.TenthsOfAMillimeter; // 1 unit = 1/10 mm
            rapor.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            rapor.PageWidth = genislikMm * 10;
            rapor.PageHeight = yukseklikMm * 10;

            // Kenar boşlukları - Küçük ve dar etiketler için optimize edilmiş
            int margin = (genislikMm <= 30 || yukseklikMm <= 25) ? 5 : 10;
            // The 5-unit (0.5 mm) margin applies when either side is small: 25x50 gets 5 because
            // its width is at most 30, and 40x20 gets 5 because its height is at most 25. 50x30
            // and 60x40 get 10.
            rapor.Margins = new DevExpress.Drawing.DXMargins(margin, margin, margin, margin);
            rapor.ShowPrintMarginsWarning = false;

            // DPI (varsayılan 96 DPI)
            float dpi = rapor.Dpi;

            // Yeni net DPI uyumlu boyutlar (1 birim = 1/10 mm olduğu için 1 mm = 10 unit)
            // 1 mm = 10.0 unit’tir.
            int paperWidthUnits = genislikMm * 10;
            int paperHeightUnits = yukseklikMm * 10;
            
            // Printable size is the paper minus margins on both sides. For example, 50x30 with
            // margin 10 gives 480 x 280 units, and 25x50 with margin 5 gives 240 x 490.
            int printableWidth = paperWidthUnits - (margin * 2);
            int printableHeight = paperHeightUnits - (margin * 2);

            // Detail Band (printable area height)
            DetailBand detail = new DetailBand();
            detail.Dpi = dpi;
            rapor.Bands.Add(detail);

            // Dinamik ölçeklendirme
            float storeFontSize = printableWidth <= 260 ? 7.5f : (printableWidth <= 420 ? 8.5f : 9.0f);
            float barcodeFontSize = printableWidth <= 260 ? 9.5f : (printableWidth <= 420 ? 11.0f : 12.0f);
            float detailFontSize = printableWidth <= 260 ? 6.5f : 7.5f;

            // The name strip takes 24% of printable height but no more than 85 units. That is 280
            // × 0.24 = 67.2 for 50x30 and 190 × 0.24 = 45.6 for 40x20. For 25x50, 490 × 0.24 =
            // 117.6 is capped to 85.
            float storeH = Math.Min(printableHeight * 0.24f, 85f);

            XRLabel storeLabel = new XRLabel();
            storeLabel.Dpi = dpi;
            detail.Controls.Add(storeLabel);
            // The text is filled from the StokAdi field of the current data row when the control
            // prints, so the saved layout holds the expression, not a value.
            storeLabel.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[StokAdi]"));
            storeLabel.LocationF = new System.Drawing.PointF(0, 0);
            storeLabel.SizeF = new System.Drawing.SizeF(printableWidth, storeH);
            storeLabel.Font = new DevExpress.Drawing.DXFont("Segoe UI", storeFontSize, DevExpress.Drawing.DXFontStyle.Bold);
            storeLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            storeLabel.WordWrap = true;
            // With CanGrow off, a long name wraps inside the fixed storeH strip instead of pushing
            // the barcode below it further down the label.
            storeLabel.CanGrow = false;

            if (qrMi)
            {
                // KAREKOD / QR HIZLI ETİKET
                float qrSize = Math.Min(printableWidth * 0.48f, (printableHeight - storeH) * 0.85f);

                XRBarCode qr = new XRBarCode();
                qr.Dpi = dpi;
                detail.Controls.Add(qr);
                qr.Symbology = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
                qr.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Barkod]"));
                // Placed 4 units under the name strip, so y = 71.2 in the 50x30 example.
                qr.LocationF = new System.Drawing.PointF(5, storeLabel.Bottom + 4);
                qr.SizeF = new System.Drawing.SizeF(qrSize, qrSize);
                qr.AutoModule = true;
                qr.ShowText = false;

                XRLabel priceLabel = new XRLabel();
                priceLabel.Dpi = dpi;
                detail.Controls.Add(priceLabel);
                priceLabel.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[FiyatMetin]"));
                priceLabel.LocationF = new System.Drawing.PointF(qr.Right + 5, storeLabel.Bottom + 4);
                // The price sits right of the QR. For 50x30, qr.Right is 185.88, so x = 190.88 and
                // width = 480 − 185.88 − 8 = 286.12, which ends at 477, inside the 480 printable
                // width.
                priceLabel.SizeF = new System.Drawing.SizeF(printableWidth - qr.Right - 8, qrSize * 0.65f);
                priceLabel.Font = new DevExpress.Drawing.DXFont("Segoe UI", barcodeFontSize, DevExpress.Drawing.DXFontStyle.Bold);
                priceLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

                XRLabel kdvLabel = new XRLabel();
                kdvLabel.Dpi = dpi;
                detail.Controls.Add(kdvLabel);
                // Builds the VAT text from literal pieces around KdvOrani when printed. Its 0.35
                // height together with the price label's 0.65 equals the QR height, so both stack
                // beside the code.
                kdvLabel.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('KDV Dahil (', [KdvOrani], '%)')"));
                kdvLabel.LocationF = new System.Drawing.PointF(qr.Right + 5, priceLabel.Bottom);
                kdvLabel.SizeF = new System.Drawing.SizeF(printableWidth - qr.Right - 8, qrSize * 0.35f);
                kdvLabel.Font = new DevExpress.Drawing.DXFont("Segoe UI", detailFontSize, DevExpress.Drawing.DXFontStyle.Regular);
                kdvLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            }
            else
            {
                // YATAY BARKOD & FiyatMetin
                float barcodeH = Math.Min(Math.Max(printableHeight * 0.44f, 50f), 200f);

                // Bant genişliğini sığdırma hesaplamaları
                int totalBarWidth = printableWidth - 4;

                XRBarCode barcode = new XRBarCode();
                barcode.Dpi = dpi;
                detail.Controls.Add(barcode);
                // The automatic character set lets Code128 choose its subsets from the content,
                // for example all digits versus mixed text.
                barcode.Symbology = new DevExpress.XtraPrinting.BarCode.Code128Generator { CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetAuto };
                barcode.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Barkod]"));
                barcode.LocationF = new System.Drawing.PointF(2, storeLabel.Bottom + 3);

                barcode.SizeF = new System.Drawing.SizeF(totalBarWidth, barcodeH);
                // AutoModule lets the control pick the bar module width to fill SizeF instead of
                // using a fixed module.
                barcode.AutoModule = true; // Undersized area'da daralmayı önler!
                barcode.ShowText = true;  // Barkodun hemen altındaki sayı daha okunaklı
                barcode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
                barcode.Font = new DevExpress.Drawing.DXFont("Segoe UI", detailFontSize, DevExpress.Drawing.DXFontStyle.Regular);

                float priceLabelY = barcode.Bottom + 2;
                // The price label gets the height left under the barcode, but never less than 30.
                // For 50x30: the barcode spans 70.2 to 193.4, the label starts at 195.4, and its
                // height is 280 − 193.4 − 4 = 82.6. For 40x20 it is 190 − 132.2 − 4 = 53.8.
                float availHeight = Math.Max(printableHeight - barcode.Bottom - 4, 30f);

                XRLabel priceLabel = new XRLabel();
                priceLabel.Dpi = dpi;
                detail.Controls.Add(priceLabel);
                priceLabel.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[FiyatMetin]"));
                priceLabel.LocationF = new System.Drawing.PointF(0, priceLabelY);
                priceLabel.SizeF = new System.Drawing.SizeF(printableWidth, availHeight);
                priceLabel.Font = new DevExpress.Drawing.DXFont("Segoe UI", barcodeFontSize, DevExpress.Drawing.DXFontStyle.Bold);
                priceLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            }

            // Detay bandı yüksekliğini yazdırılabilir alana ayarla
            detail.HeightF = printableHeight;
            
            // DataSource = null KALMALI
            rapor.DataSource = null; 

            // Exceptions from saving are not caught here. VarsayilanSablonlariOlustur swallows
            // them, while TasarimciyiAc and RaporHazirla let them reach their caller.
            rapor.SaveLayoutToXml(tamYol);
        }

        /// <summary>
        /// Opens the DevExpress ribbon designer on one template. It resolves the name as
        /// RaporHazirla does, creates a 50x30 Code128 layout if the file is absent, loads it, and
        /// binds sample data so bindings show values while editing.
        /// </summary>
        public static void TasarimciyiAc(string sablonAdi = null)
        {
            // DevExpress __TypedProxy_LORBETOR.3 çözümlemesi için statik tipleri kaydet
            GuvenilenTurleriKaydet();

            // Regenerating built-ins first means opening one of them never loads a layout matching
            // the bad-size patterns.
            VarsayilanSablonlariOlustur();
            XtraReport report = new XtraReport();
            if (string.IsNullOrEmpty(sablonAdi))
                sablonAdi = GetVarsayilanSablonAdi();
            // As in YeniSablonOlustur, "Etiket" names the file "Etiket.repx".
            if (!sablonAdi.EndsWith(".repx", StringComparison.OrdinalIgnoreCase))
                sablonAdi += ".repx";
            
            string tamYol = Path.Combine(BarkodSablonKlasoru, sablonAdi);
            if (!File.Exists(tamYol))
                YeniSablonOlustur(sablonAdi, 50, 30, false);
            
            bool ok = false;
            // If XML loading throws, the partly loaded instance is discarded and
            // XtraReport.FromFile builds a fresh report from the same path.
            try { report.LoadLayoutFromXml(tamYol); ok = true; } catch { }
            if (!ok)
                report = XtraReport.FromFile(tamYol, true);

            report.DisplayName = Path.GetFileNameWithoutExtension(sablonAdi);

            // Detay bandı şablon yüksekliğiyle sınırla
            float totalH = report.PageHeight - report.Margins.Top - report.Margins.Bottom;
            // The cast yields null when the layout has no detail band, and the clamp is then
            // skipped.
            DetailBand db = report.Bands[BandKind.Detail] as DetailBand;
            if (db != null && db.HeightF > totalH)
                db.HeightF = totalH;

            // Tasarım için örnek veri set et
            report.DataSource = GetOrnekVeri();

            // The sample list is attached after loading and before the design tool is created, so
            // the saved layout from YeniSablonOlustur keeps no data source of its own.
            ReportDesignTool tool = new ReportDesignTool(report);

            // Ribbon formunu bul ve ayarla
            XRDesignRibbonForm ribbonForm = tool.DesignRibbonForm as XRDesignRibbonForm;
            // The form is null when DesignRibbonForm is not an XRDesignRibbonForm; the title and
            // save handler are then skipped, but the designer still opens.
            if (ribbonForm != null)
            {
                ribbonForm.Text = "Barkod & Etiket Tasarımcısı - [" + sablonAdi + "]";
                // DevExpress MdiController'a özel kaydetme komutu ekle
                ribbonForm.DesignMdiController.AddCommandHandler(
                    new RepxSaveCommandHandler(ribbonForm.DesignMdiController, tamYol));
            }

            // DevExpress'in varsayılan ShowRibbonDesignerDialog'unu kullan
            tool.ShowRibbonDesignerDialog();
        }

        /// <summary>
        /// Qty > 1 olan satırları BasimAdedi kadar tekrar eden listeye serileştirir.
        /// Firma bilgisini FirmaConfig'ten enjekte eder.
        /// </summary>
        public static List<BarkodEtiketRaporModel> Duzlestir(List<BarkodEtiketRaporModel> veriler)
        {
            // A null input yields an empty list rather than an exception.
            List<BarkodEtiketRaporModel> yeni = new List<BarkodEtiketRaporModel>();
            if (veriler == null) return yeni;

            FirmaBilgisi firma = FirmaConfig.FirmaBilgisiGetir();
            // The company name falls back from the legal title to the short name to an empty
            // string; a row's own FirmaAdi still overrides it below.
            string firmaAdi = !string.IsNullOrEmpty(firma.FirmaUnvan) ? firma.FirmaUnvan
                            : (!string.IsNullOrEmpty(firma.KisaAd) ? firma.KisaAd : "");

            // Sequence numbers run across the whole output, not per row. Rows with BasimAdedi 3
            // and 0 produce four objects numbered 1 to 4, since zero or negative counts print
            // once.
            int seriNo = 1;
            foreach (BarkodEtiketRaporModel v in veriler)
            {
                int kopya = v.BasimAdedi > 0 ? v.BasimAdedi : 1;

                // Barkod sızıntısı ve no-read hatası önleyici
                string guvenliBarkod = !string.IsNullOrWhiteSpace(v.Barkod) ? v.Barkod.Trim()
                                     : (!string.IsNullOrWhiteSpace(v.StokKodu) ? v.StokKodu.Trim() : "0");

                for (int i = 0; i < kopya; i++)
                {
                    BarkodEtiketRaporModel kopyaObj = new BarkodEtiketRaporModel();
                    // Ürün
                    kopyaObj.Urun.StokID = v.StokID;
                    kopyaObj.Urun.StokKodu = v.StokKodu;
                    kopyaObj.Urun.Barkod = guvenliBarkod;
                    kopyaObj.Urun.StokAdi = v.StokAdi;
                    kopyaObj.Urun.Renk = v.Renk ?? "";
                    kopyaObj.Urun.Beden = v.Beden ?? "";
                    kopyaObj.Urun.Kavala = v.Kavala ?? "";
                    kopyaObj.Urun.VaryantOzet = v.VaryantOzet ?? "";
                    kopyaObj.Urun.Marka = v.Marka ?? "";
                    kopyaObj.Urun.Model = v.Model ?? "";
                    kopyaObj.Urun.Sezon = v.Sezon ?? "";
                    // A multiplier of zero or less is replaced by 1.
                    kopyaObj.Urun.Carpan = v.Carpan > 0 ? v.Carpan : 1M;
                    kopyaObj.Urun.Kategori = v.Kategori;
                    kopyaObj.Urun.Birim = string.IsNullOrWhiteSpace(v.Birim) ? "Adet" : v.Birim;
                    // Origin and shelf code are read partly from the row's nested Urun object,
                    // with null-conditional access, so a row without it still gets "Türkiye" and
                    // an empty shelf code.
                    kopyaObj.Urun.Mensei = !string.IsNullOrWhiteSpace(v.Urun?.Mensei) ? v.Urun.Mensei : "Türkiye";
                    kopyaObj.Urun.RafKodu = !string.IsNullOrWhiteSpace(v.RafKodu) ? v.RafKodu : (v.Urun?.RafKodu ?? "");
                    
                    // Fiyat
                    kopyaObj.Fiyat.SatisFiyati = v.SatisFiyati;
                    kopyaObj.Fiyat.FiyatMetin = v.FiyatMetin;
                    kopyaObj.Fiyat.KdvOrani = v.KdvOrani;
                    kopyaObj.Fiyat.KdvDahilFiyat = v.KdvDahilFiyat;
                    kopyaObj.Fiyat.KdvDahilFiyatMetin = v.KdvDahilFiyatMetin;
                    // The purchase price comes only from the nested Fiyat object and defaults to 0
                    // when that is null.
                    kopyaObj.Fiyat.AlisFiyati = v.Fiyat?.AlisFiyati ?? 0M;

                    // Firma
                    kopyaObj.Firma.FirmaAdi = !string.IsNullOrWhiteSpace(v.FirmaAdi) ? v.FirmaAdi : firmaAdi;
                    kopyaObj.Firma.KisaAd = firma.KisaAd;
                    // Uses the mobile number when the landline is empty or whitespace.
                    kopyaObj.Firma.Telefon = !string.IsNullOrWhiteSpace(firma.Telefon) ? firma.Telefon : firma.Gsm;
                    kopyaObj.Firma.WebSitesi = firma.WebSitesi;

                    // Etiket
                    kopyaObj.Etiket.Tarih = !string.IsNullOrWhiteSpace(v.Tarih) ? v.Tarih : DateTime.Now.ToString("dd.MM.yyyy");
                    // Each expanded object stands for one physical label, so its own count is
                    // reset to 1.
                    kopyaObj.Etiket.BasimAdedi = 1;
                    kopyaObj.Etiket.SiraNo = seriNo++;

                    yeni.Add(kopyaObj);
                }
            }
            return yeni;
        }

        /// <summary>
        /// Şablonu XML olarak okuyup veri bağlamış XtraReport nesnesi döndürür.
        /// </summary>
        public static XtraReport RaporHazirla(string sablonAdi, List<BarkodEtiketRaporModel> veriler)
        {
            // Resolves the template the same way as the designer: an empty name means the
            // configured default, .repx is appended, and a missing file is created at 50x30. The
            // returned report is bound to the flattened rows but is neither shown nor printed
            // here.
            GuvenilenTurleriKaydet();
            VarsayilanSablonlariOlustur();
            
            if (string.IsNullOrEmpty(sablonAdi))
                sablonAdi = GetVarsayilanSablonAdi();
            // As in YeniSablonOlustur, "Etiket" names the file "Etiket.repx".
            if (!sablonAdi.EndsWith(".repx", StringComparison.OrdinalIgnoreCase))
                sablonAdi += ".repx";
            
            string tamYol = Path.Combine(BarkodSablonKlasoru, sablonAdi);
            if (!File.Exists(tamYol))
                YeniSablonOlustur(sablonAdi, 50, 30, false);

            XtraReport rapor = new XtraReport();
            bool loaded = false;
            try { rapor.LoadLayoutFromXml(tamYol); loaded = true; } catch { }
            if (!loaded)
                rapor = XtraReport.FromFile(tamYol, true);

            // Templates from other sources may not carry this flag, so it is set again after
            // loading.
            rapor.ShowPrintMarginsWarning = false;

            // Detay bandı şablon yüksekliğiyle sınırla
            float totalH = rapor.PageHeight - rapor.Margins.Top - rapor.Margins.Bottom;
            DetailBand db = rapor.Bands[BandKind.Detail] as DetailBand;
            if (db != null && db.HeightF > totalH)
                db.HeightF = totalH;

            // Binding the flattened list makes each detail band pass print one copy of one
            // product.
            List<BarkodEtiketRaporModel> flatVeriler = Duzlestir(veriler);
            rapor.DataSource = flatVeriler;

            return rapor;
        }

        public static void OnizlemeAc(string sablonAdi, List<BarkodEtiketRaporModel> veriler, System.Windows.Forms.IWin32Window owner = null)
        {
            // The warning returns before any template is loaded or created.
            if (veriler == null || veriler.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Yazdırılacak ürün listesi boş! Lütfen önce ürün ekleyin.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            XtraReport rapor = RaporHazirla(sablonAdi, veriler);
            // Shows the report in DevExpress's ribbon preview window, from which the user can
            // print.
            ReportPrintTool tool = new ReportPrintTool(rapor, false);
            tool.ShowRibbonPreviewDialog();
        }

        public static void Yazdir(string sablonAdi, List<BarkodEtiketRaporModel> veriler, string yaziciAdi = null, int kopya = 1)
        {
            if (veriler == null || veriler.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Yazdırılacak ürün listesi boş! Lütfen önce ürün ekleyin.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            XtraReport rapor = RaporHazirla(sablonAdi, veriler);
            ReportPrintTool tool = new ReportPrintTool(rapor, false);

            // The printer name is set only when one is given; otherwise the printer settings keep
            // their existing name.
            if (!string.IsNullOrEmpty(yaziciAdi))
                tool.PrinterSettings.PrinterName = yaziciAdi;

            // Values below 1 become 1. This repeats the whole document, so two rows with
            // BasimAdedi 3 and kopya 2 print the six labels twice.
            tool.PrinterSettings.Copies = (short)Math.Max(1, kopya);
            tool.Print(yaziciAdi);
        }

        /// <summary>
        /// Örnek / Test verisi (Tasarımcı önizlemesi için gerekli)
        /// </summary>
        public static List<BarkodEtiketRaporModel> GetOrnekVeri()
        {
            // Builds one fixed sample row for the designer. The company name falls back to "ÖRNEK
            // TİCARET" when neither title nor short name is set.
            FirmaBilgisi firma = FirmaConfig.FirmaBilgisiGetir();
            string firmaAdi = !string.IsNullOrEmpty(firma.FirmaUnvan) ? firma.FirmaUnvan 
                            : (!string.IsNullOrEmpty(firma.KisaAd) ? firma.KisaAd : "ÖRNEK TİCARET");

            BarkodEtiketRaporModel o = new BarkodEtiketRaporModel();

            // Ürün
            o.Urun.StokID = 1;
            o.Urun.StokKodu = "STK-001";
            o.Urun.Barkod = "8690123456789";
            o.Urun.StokAdi = "Örnek Test Ürünü (Polo Yaka Tişört)";
            o.Urun.Renk = "SİYAH";
            o.Urun.Beden = "L";
            o.Urun.Kavala = "";
            o.Urun.VaryantOzet = "SİYAH / L";
            o.Urun.Marka = "DEFTER MODA";
            o.Urun.Model = "Slim Fit";
            o.Urun.Sezon = "2026 İlkbahar/Yaz";
            o.Urun.Carpan = 1M;
            o.Urun.Kategori = "Tekstil / Üst Giyim";
            o.Urun.Birim = "Adet";
            o.Urun.Mensei = "Türkiye";
            o.Urun.RafKodu = "R-12 / A-3";

            // Fiyat
            o.Fiyat.SatisFiyati = 149.90M;
            o.Fiyat.FiyatMetin = "149,90 TL";
            o.Fiyat.KdvOrani = 20M;
            // The sample VAT-inclusive price matches the 20% rate: 149.90 × 1.20 = 179.88.
            o.Fiyat.KdvDahilFiyat = 179.88M;
            o.Fiyat.KdvDahilFiyatMetin = "179,88 TL";
            o.Fiyat.AlisFiyati = 100.00M;

            // Firma
            o.Firma.FirmaAdi = firmaAdi;
            o.Firma.KisaAd = firma.KisaAd;
            o.Firma.Telefon = !string.IsNullOrWhiteSpace(firma.Telefon) ? firma.Telefon : firma.Gsm;
            o.Firma.WebSitesi = firma.WebSitesi;

            // Etiket / Sayfa
            o.Etiket.Tarih = DateTime.Now.ToString("dd.MM.yyyy");
            o.Etiket.BasimAdedi = 1;
            // The sample is a single label with sequence number 1, matching what Duzlestir yields
            // for one row.
            o.Etiket.SiraNo = 1;

            return new List<BarkodEtiketRaporModel> { o };
        }
    }

    // ─────────────────────────────────────────────────────────────
    //  Cari Mutabakat Raporu – Veri Modeli
    // ─────────────────────────────────────────────────────────────
    public class CariMutabakatModel
    {
        // Firma Bilgileri
        public string FirmaUnvan       { get; set; } = "";
        /// <summary>
        /// Company text properties start as empty strings rather than null, as do the other string
        /// properties in both classes.
        /// </summary>
        public string FirmaAdres       { get; set; } = "";
        public string FirmaTelefon     { get; set; } = "";
        public string FirmaVergiDairesi { get; set; } = "";
        public string FirmaVkn         { get; set; } = "";

        // Cari Bilgileri
        public int    CariID           { get; set; }
        public string CariKodu         { get; set; } = "";
        public string CariUnvan        { get; set; } = "";
        public string CariYetkili      { get; set; } = "";
        public string CariAdres        { get; set; } = "";
        public string CariIlIlce       { get; set; } = "";
        public string CariVergiDairesi { get; set; } = "";
        public string CariVergiNo      { get; set; } = "";
        public string CariTelefon      { get; set; } = "";
        public string CariEposta       { get; set; } = "";
        /// <summary>
        /// Defaults to "Müşteri" when the creator sets nothing.
        /// </summary>
        public string CariTipi         { get; set; } = "Müşteri";

        // Mutabakat Tarihi
        public DateTime MutabakatTarihi { get; set; } = DateTime.Today;

        // Bakiye
        public decimal ToplamBorc      { get; set; }
        public decimal ToplamAlacak    { get; set; }
        /// <summary>
        /// Bakiye is stored as given; nothing in this class derives it from ToplamBorc and
        /// ToplamAlacak or keeps BakiyeYonu in step with its sign.
        /// </summary>
        public decimal Bakiye          { get; set; }
        public string  BakiyeYonu      { get; set; } = "Borç"; // Borç | Alacak
        public string  BakiyeYaziyla   { get; set; } = "";
        /// <summary>
        /// Stored separately from Hareketler; nothing here keeps it equal to Hareketler.Count.
        /// </summary>
        public int     IslemAdedi      { get; set; }

        // Hareketler
        public List<CariMutabakatHareketModel> Hareketler { get; set; } = new List<CariMutabakatHareketModel>();
    }

    /// <summary>
    /// One movement line of the reconciliation; the list on CariMutabakatModel starts empty, not
    /// null.
    /// </summary>
    public class CariMutabakatHareketModel
    {
        public DateTime Tarih        { get; set; }
        public string   IslemTuru    { get; set; } = "";
        public string   Aciklama     { get; set; } = "";
        public decimal  Borc         { get; set; }
        public decimal  Alacak       { get; set; }
        /// <summary>
        /// The running balance is stored per line; nothing here computes it from earlier Borc and
        /// Alacak values.
        /// </summary>
        public decimal  KalanBakiye  { get; set; }
    }
}

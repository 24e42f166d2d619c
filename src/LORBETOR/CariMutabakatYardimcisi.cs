/*
 * Builds a Turkish current-account balance confirmation letter for one account in three forms: an
 * amount-in-words string, a DevExpress A4 report that can be exported to PDF, and a plain-text
 * chat message. MutabakatVerisiHazirla gathers the data. It reads the company settings, then the
 * account row, its debit and credit totals, and its ten newest movements up to the end of the
 * chosen day. It stores all of this in a CariMutabakatModel, together with the balance direction
 * and the balance in words from SayiyiYaziyaCevir. The report builder, the PDF exporter and the
 * message builder only read that model, so it must be filled first; MutabakatPdfOlustur calls
 * MutabakatRaporuOlustur itself. The class keeps no state between calls, and two of its methods
 * turn failures into fallback return values instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Krypton.Toolkit;

namespace LORBETOR._4
{
    /// <summary>
    /// Cari Mutabakat Mektubu Yardımcı Sınıfı.
    /// Sayı-metin (Yalnız ... TL) çevrimleri, mutabakat verilerini çeken metotlar,
    /// profesyonel bir A4 cari mutabakat mektubu şablon üreten DevExpress XtraReport metotları
    /// ve WhatsApp paylaşım metni oluşturucuları içerir.
    /// </summary>
    public static class CariMutabakatYardimcisi
    {
        /// <summary>
        /// Verilen tutarı ("Yalnız Bin İki Yüz Otuz TL Elli Kr" formatında) metne dönüştürür.
        /// </summary>
        public static string SayiyiYaziyaCevir(decimal tutar)
        {
            // Any exception inside the conversion, such as an index past the end of one of the
            // word arrays, is swallowed and the numeric fallback at the bottom is returned
            // instead.
            try
            {
                // Index 0 of each array is empty so that a zero digit adds no word; the arrays are
                // indexed directly by digit value 0 to 9.
                string[] birler = { "", "Bir", "İki", "Üç", "Dört", "Beş", "Altı", "Yedi", "Sekiz", "Dokuz" };
                string[] onlar = { "", "On", "Yirmi", "Otuz", "Kırk", "Elli", "Altmış", "Yetmiş", "Seksen", "Doksan" };
                // Scale words for successive three-digit groups: group 0 has no suffix, then
                // thousand, million, billion. A fifth group (amounts of a trillion or more)
                // indexes past this array and ends in the catch.
                string[] binler = { "", "Bin", "Milyon", "Milyar" };

                // The sign is dropped here, so a negative amount is spelled like its absolute
                // value; MutabakatVerisiHazirla passes Bakiye, which is already absolute.
                decimal abs = Math.Abs(tutar);
                long tamKisim = (long)Math.Floor(abs);
                // Kuruş is the fractional part times 100, rounded with decimal's default banker's
                // rounding: 0.125 gives 12.5, which rounds to 12, while 0.135 gives 13.5, which
                // rounds to 14.
                int kurusKisim = (int)Math.Round((abs - (decimal)tamKisim) * 100m);

                // Only an exact zero takes this early path; a value such as 0.50 continues with an
                // empty whole part.
                if (tamKisim == 0 && kurusKisim == 0)
                    return "Yalnız Sıfır TL";

                string metin = "";
                int binlikIndex = 0;

                long kalan = tamKisim;
                // Walks the whole part from the lowest three-digit group upward, prepending each
                // group's words so the highest group ends up first. Trace for 1230: the first pass
                // has uclu 230 and gives İki Yüz Otuz; the second pass has uclu 1 at binlikIndex 1
                // and gives just Bin; the result is Bin İki Yüz Otuz.
                while (kalan > 0)
                {
                    // A group of zero writes nothing, not even its scale word, so 1000000 reads
                    // Bir Milyon without an empty Bin group.
                    int uclu = (int)(kalan % 1000);
                    if (uclu > 0)
                    {
                        string grupMetni = "";
                        // Splits the group into hundreds, tens and units; for 230 these are 2, 3
                        // and 0.
                        int yuzler = uclu / 100;
                        int onlarBasamak = (uclu % 100) / 10;
                        int birlerBasamak = uclu % 10;

                        if (yuzler > 0)
                        {
                            // A single hundred is written as Yüz rather than Bir Yüz, so values
                            // 100 to 199 in a group start with Yüz.
                            if (yuzler == 1)
                                grupMetni += "Yüz ";
                            else
                                grupMetni += birler[yuzler] + " Yüz ";
                        }

                        if (onlarBasamak > 0)
                            grupMetni += onlar[onlarBasamak] + " ";

                        // The unit word is skipped only when the whole thousands group equals 1,
                        // so 1000 reads Bin but 21000 still reads Yirmi Bir Bin and 1000000 reads
                        // Bir Milyon.
                        if (birlerBasamak > 0)
                        {
                            // "Bin" yerine "Bir Bin" dememek için 1000-1999 aralığında ilk basamağı yazma
                            if (!(binlikIndex == 1 && uclu == 1))
                                grupMetni += birler[birlerBasamak] + " ";
                        }

                        // Every group gets its scale word plus a space, including group 0 whose
                        // word is empty; the extra trailing spaces this leaves are removed by the
                        // Trim calls below.
                        grupMetni += binler[binlikIndex] + " ";
                        metin = grupMetni + metin;
                    }
                    // Integer division moves to the next group, and the scale index advances even
                    // when the group was zero, keeping index and magnitude aligned.
                    kalan /= 1000;
                    binlikIndex++;
                }

                // The whole part is wrapped as Yalnız ... TL, and the kuruş words are appended
                // after TL, so 1230.50 ends as Yalnız Bin İki Yüz Otuz TL Elli Kr.
                metin = "Yalnız " + metin.Trim() + " TL";

                if (kurusKisim > 0)
                {
                    int kOnlar = kurusKisim / 10;
                    int kBirler = kurusKisim % 10;
                    // Two-digit kuruş uses only the tens and units arrays: 5 gives Beş, 50 gives
                    // Elli, 75 gives Yetmiş Beş. Trim removes the leading space left when the tens
                    // digit is 0.
                    string kurusA = onlar[kOnlar] + " " + birler[kBirler];
                    metin += " " + kurusA.Trim() + " Kr";
                }

                return metin.Trim();
            }
            catch
            {
                // The fallback is the original amount, sign included, formatted with N2 in the
                // current culture.
                return tutar.ToString("N2") + " TL";
            }
        }

        /// <summary>
        /// Belirtilen cari için veritabanından mutabakata uygun bakiye, firma, hareket detaylarını toplar.
        /// </summary>
        public static CariMutabakatModel MutabakatVerisiHazirla(int cariId, DateTime mutabakatTarihi)
        {
            // The date is cut to midnight, and both the model's date and the end-of-day bound
            // below are derived from it.
            var model = new CariMutabakatModel
            {
                CariID = cariId,
                MutabakatTarihi = mutabakatTarihi.Date
            };

            // 1. Firma Bilgilerini çek
            var firma = FirmaConfig.FirmaBilgisiGetir();
            // The company title falls back to the short name and then to a fixed placeholder, so
            // the report's ToUpper and letter text get a non-empty title.
            model.FirmaUnvan = !string.IsNullOrWhiteSpace(firma.FirmaUnvan) ? firma.FirmaUnvan : (!string.IsNullOrWhiteSpace(firma.KisaAd) ? firma.KisaAd : "FİRMA TANIMLANMADI");
            model.FirmaAdres = firma.TamAdres;
            // For the company the landline is preferred over the mobile, the reverse of the order
            // used for the account's phone below.
            model.FirmaTelefon = !string.IsNullOrWhiteSpace(firma.Telefon) ? firma.Telefon : firma.Gsm;
            model.FirmaVergiDairesi = firma.VergiDairesi;
            model.FirmaVkn = firma.VergiNo;

            // Inclusive upper bound for the day, one tick before the next midnight, so movements
            // timed anywhere on the chosen date are counted and later days are not.
            DateTime bitis = mutabakatTarihi.Date.AddDays(1).AddTicks(-1);

            // One connection serves all three queries, run one after another; each reader is
            // disposed before the next command runs on the same connection.
            using (var baglanti = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                baglanti.Open();

                // 2. Cari Bilgilerini ve Bakiyesini çek
                using (var cmd = new SqlCommand(@"
                    SELECT CariKodu, AdSoyad, Yetkili, Telefon, Gsm, Adres, Il, Ilce, VergiDairesi, VergiNo, Eposta, CariTipi
                    FROM Cariler
                    WHERE CariID = @cid", baglanti))
                {
                    // If no account row matches, Read returns false and the account fields stay at
                    // the model's defaults, while the totals and movements below are still
                    // queried.
                    cmd.Parameters.AddWithValue("@cid", cariId);
                    using (var rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            // A NULL column comes back as DBNull, whose ToString is empty, so
                            // these fields become empty strings; the ?? fallbacks apply only if
                            // the indexer itself returned null.
                            model.CariKodu = rdr["CariKodu"]?.ToString() ?? "";
                            model.CariUnvan = rdr["AdSoyad"]?.ToString() ?? "";
                            model.CariYetkili = rdr["Yetkili"]?.ToString() ?? "";
                            // The mobile number is preferred, and the landline is used when the
                            // mobile is empty or whitespace.
                            model.CariTelefon = !string.IsNullOrWhiteSpace(rdr["Gsm"]?.ToString()) ? rdr["Gsm"].ToString() : (rdr["Telefon"]?.ToString() ?? "");
                            model.CariAdres = rdr["Adres"]?.ToString() ?? "";
                            string il = rdr["Il"]?.ToString() ?? "";
                            string ilce = rdr["Ilce"]?.ToString() ?? "";
                            // District comes before province, and blank parts are dropped so no
                            // dangling separator appears: Kadıköy and İstanbul give Kadıköy /
                            // İstanbul, and İstanbul alone gives İstanbul.
                            model.CariIlIlce = string.Join(" / ", new[] { ilce, il }.Where(s => !string.IsNullOrWhiteSpace(s)));
                            model.CariVergiDairesi = rdr["VergiDairesi"]?.ToString() ?? "";
                            model.CariVergiNo = rdr["VergiNo"]?.ToString() ?? "";
                            model.CariEposta = rdr["Eposta"]?.ToString() ?? "";
                            // The report and message builders treat an empty CariTipi the same as
                            // Müşteri, so an empty value and this default produce the same
                            // wording.
                            model.CariTipi = rdr["CariTipi"]?.ToString() ?? "Müşteri";
                        }
                    }
                }

                // 3. Bakiye ve Toplamları Hesapla
                using (var cmdBakiye = new SqlCommand(@"
                    SELECT 
                        ISNULL(SUM(CASE WHEN IslemTipi = 'Borç' THEN Tutar ELSE 0 END), 0) AS ToplamBorc,
                        ISNULL(SUM(CASE WHEN IslemTipi = 'Alacak' THEN Tutar ELSE 0 END), 0) AS ToplamAlacak,
                        COUNT(1) AS IslemAdedi
                    FROM CariHareketler
                    WHERE CariID = @cid AND Tarih <= @bit", baglanti))
                {
                    // The totals use the same end-of-day bound as the movement list, so the
                    // summary table and the printed movements cover the same period.
                    cmdBakiye.Parameters.AddWithValue("@cid", cariId);
                    cmdBakiye.Parameters.AddWithValue("@bit", bitis);

                    using (var rdr = cmdBakiye.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            // ISNULL in the query turns an empty movement set into 0, so these
                            // conversions get numbers even for an account with no movements; COUNT
                            // gives 0 in that case.
                            model.ToplamBorc = Convert.ToDecimal(rdr["ToplamBorc"]);
                            model.ToplamAlacak = Convert.ToDecimal(rdr["ToplamAlacak"]);
                            model.IslemAdedi = Convert.ToInt32(rdr["IslemAdedi"]);
                        }
                    }
                }

                // A positive difference means debits exceed credits. Example: borç 1500 and alacak
                // 2000 give -500, so Bakiye is 500 and BakiyeYonu is Alacak.
                decimal bakiyeFark = model.ToplamBorc - model.ToplamAlacak;
                model.Bakiye = Math.Abs(bakiyeFark);

                // The three direction strings Borç, Alacak and Sıfır are compared literally by the
                // report and message builders, so their spelling must match those checks.
                if (bakiyeFark > 0)
                    model.BakiyeYonu = "Borç";
                else if (bakiyeFark < 0)
                    model.BakiyeYonu = "Alacak";
                else
                    model.BakiyeYonu = "Sıfır";

                // The words describe the absolute balance; the direction is carried separately in
                // BakiyeYonu.
                model.BakiyeYaziyla = SayiyiYaziyaCevir(model.Bakiye);

                // 4. Son 10 Hesap Hareketi (Mutabakat Mektubunda özet döküm)
                using (var cmdHareket = new SqlCommand(@"
                    SELECT TOP 10 
                        Tarih, 
                        IslemTipi, 
                        Aciklama,
                        CASE WHEN IslemTipi = 'Borç' THEN Tutar ELSE 0 END AS Borc,
                        CASE WHEN IslemTipi = 'Alacak' THEN Tutar ELSE 0 END AS Alacak
                    FROM CariHareketler
                    WHERE CariID = @cid AND Tarih <= @bit
                    ORDER BY Tarih DESC, HareketID DESC", baglanti))
                {
                    // Rows come newest first, with HareketID as tie-breaker, so movements with the
                    // same timestamp come out in a fixed order and TOP 10 picks a stable set.
                    cmdHareket.Parameters.AddWithValue("@cid", cariId);
                    cmdHareket.Parameters.AddWithValue("@bit", bitis);

                    using (var rdr = cmdHareket.ExecuteReader())
                    {
                        // The list is left empty rather than null when there are no movements, so
                        // the report's Count check simply skips the movement table.
                        var list = new List<CariMutabakatHareketModel>();
                        while (rdr.Read())
                        {
                            list.Add(new CariMutabakatHareketModel
                            {
                                Tarih = Convert.ToDateTime(rdr["Tarih"]),
                                IslemTuru = rdr["IslemTipi"]?.ToString() ?? "",
                                Aciklama = rdr["Aciklama"]?.ToString() ?? "",
                                Borc = Convert.ToDecimal(rdr["Borc"]),
                                Alacak = Convert.ToDecimal(rdr["Alacak"])
                            });
                        }
                        // After reversing, the ten newest movements run oldest to newest; the
                        // report relies on this when it takes the last five as the most recent
                        // ones.
                        list.Reverse(); // Eskiden yeniye doğru göstermek için
                        model.Hareketler = list;
                    }
                }
            }

            return model;
        }

        /// <summary>
        /// DevExpress XtraReport kullanarak profesyonel bir Cari Mutabakat Mektubu tasarımı oluşturur.
        /// </summary>
        public static XtraReport MutabakatRaporuOlustur(CariMutabakatModel model)
        {
            XtraReport rapor = new XtraReport();
            // All coordinates and sizes below are in tenths of a millimetre, so 2100 means 210 mm.
            // Dpi is read after the unit is set so every control is created on the same scale.
            rapor.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            float dpi = rapor.Dpi;

            rapor.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            rapor.Landscape = false;
            rapor.PageWidth = 2100; // A4 Enli (mm x 10)
            rapor.PageHeight = 2970; // A4 Boyu
            
            // Margins are left, right, top and bottom: 10 mm on each side and 8 mm at top and
            // bottom. That leaves 2100 - 200 = 1900 of printable width, which baseWidth matches.
            rapor.Margins = new DevExpress.Drawing.DXMargins(100f, 100f, 80f, 80f);
            rapor.ShowPrintMarginsWarning = false;

            // Every full-width control is sized from this value; changing the side margins without
            // changing it would push content past the printable area or leave it short.
            float baseWidth = 1900f;

            // 1. Üst Kenar Boşluğu
            TopMarginBand topMargin = new TopMarginBand() { Dpi = dpi, HeightF = 40f };
            // The bottom margin band carries a fixed one-line notice printed on each page; the
            // margin bands' heights are set separately from the Margins values above.
            BottomMarginBand bottomMargin = new BottomMarginBand() { Dpi = dpi, HeightF = 50f };

            // Alt Marjına İmzasız / Profesyonel Alt Bilgi (Footer) ekleyelim
            XRLabel lblBottomFooter = new XRLabel
            {
                Dpi = dpi,
                LocationF = new System.Drawing.PointF(0, 10),
                SizeF = new System.Drawing.SizeF(baseWidth, 35),
                Font = new DXFont("Segoe UI", 8f),
                ForeColor = System.Drawing.Color.FromArgb(148, 163, 184),
                Text = "Bu resmi mutabakat mektubu VELRELOR Cari Takip Sistemi tarafından elektronik ortamda üretilmiştir.",
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter
            };
            bottomMargin.Controls.Add(lblBottomFooter);

            // 2. Detay Bandı
            DetailBand detail = new DetailBand() { Dpi = dpi, HeightF = 0 };

            // 3. Üst Bilgi Bandı (ReportHeader)
            ReportHeaderBand reportHeader = new ReportHeaderBand() { Dpi = dpi };

            // Sayfa altına basılan Onay Şerhi bandı
            ReportFooterBand footer = new ReportFooterBand() { Dpi = dpi, HeightF = 380f, PrintAtBottom = true };

            // The report has no data source and the detail band is zero height, so all content is
            // static: the header holds the letter, tables and movements, and the footer holds the
            // reply form.
            rapor.Bands.AddRange(new Band[] { topMargin, bottomMargin, reportHeader, detail, footer });

            // --- BAŞLIK KISMI TASARIMI (REPORT HEADER) ---
            float curY = 0f;

            // Firma Adı
            XRLabel lblFirmaUnvan = new XRLabel
            {
                Dpi = dpi,
                Text = model.FirmaUnvan.ToUpper(),
                LocationF = new System.Drawing.PointF(0, curY),
                SizeF = new System.Drawing.SizeF(baseWidth, 65f),
                Font = new DXFont("Segoe UI", 16f, DevExpress.Drawing.DXFontStyle.Bold),
                ForeColor = System.Drawing.Color.FromArgb(30, 58, 138),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter
            };
            // Header controls are placed by hand with a running curY offset; each step adds the
            // control's height plus a gap, so a height of 65 plus a gap of 5 gives 70.
            reportHeader.Controls.Add(lblFirmaUnvan);
            curY += 70f;

            // Firma Adres / Telefon
            string firmaIletisimStr = $"{model.FirmaAdres}  |  Tel: {model.FirmaTelefon}";
            // Tax office and number are appended when either one is present, so one of them may
            // print blank beside its V.D. label.
            if (!string.IsNullOrWhiteSpace(model.FirmaVergiDairesi) || !string.IsNullOrWhiteSpace(model.FirmaVkn))
            {
                firmaIletisimStr += $"  |  {model.FirmaVergiDairesi} V.D. - {model.FirmaVkn}";
            }
            XRLabel lblFirmaIletisim = new XRLabel
            {
                Dpi = dpi,
                Text = firmaIletisimStr,
                LocationF = new System.Drawing.PointF(0, curY),
                SizeF = new System.Drawing.SizeF(baseWidth, 40f),
                Font = new DXFont("Segoe UI", 8.5f),
                ForeColor = System.Drawing.Color.FromArgb(100, 116, 139),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter
            };
            reportHeader.Controls.Add(lblFirmaIletisim);
            curY += 48f;

            // İnce Çizgi (Dekoratif)
            var lineHeader = new XRLine
            {
                Dpi = dpi,
                LocationF = new System.Drawing.PointF(0, curY),
                SizeF = new System.Drawing.SizeF(baseWidth, 4f),
                LineWidth = 2f,
                ForeColor = System.Drawing.Color.FromArgb(59, 130, 246)
            };
            reportHeader.Controls.Add(lineHeader);
            curY += 20f;

            // Tarih ve Başlık
            XRLabel lblMektupTarihi = new XRLabel
            {
                Dpi = dpi,
                Text = $"Tarih: {model.MutabakatTarihi:dd.MM.yyyy}",
                LocationF = new System.Drawing.PointF(baseWidth - 350f, curY),
                SizeF = new System.Drawing.SizeF(350f, 40f),
                Font = new DXFont("Segoe UI", 10f, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight
            };
            // The date label sits right-aligned in the last 350 units of the row where the title
            // begins 35 units lower; curY advances only after both are placed.
            reportHeader.Controls.Add(lblMektupTarihi);

            XRLabel lblMakbuzBaslik = new XRLabel
            {
                Dpi = dpi,
                Text = "CARİ HESAP BAKİYE MUTABAKAT MEKTUBU",
                LocationF = new System.Drawing.PointF(0, curY + 35f),
                SizeF = new System.Drawing.SizeF(baseWidth, 50f),
                Font = new DXFont("Segoe UI", 13.5f, DevExpress.Drawing.DXFontStyle.Bold),
                ForeColor = System.Drawing.Color.FromArgb(15, 23, 42),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter
            };
            reportHeader.Controls.Add(lblMakbuzBaslik);
            // 105 covers the title's 35 offset, its 50 height and a 20 gap.
            curY += 105f;

            // --- ALICI MÜŞTERİ CARİ BİLGİLERİ BLOĞU ---
            XRPanel panelCari = new XRPanel
            {
                Dpi = dpi,
                LocationF = new System.Drawing.PointF(0, curY),
                SizeF = new System.Drawing.SizeF(baseWidth, 145f),
                Borders = DevExpress.XtraPrinting.BorderSide.All,
                BorderColor = System.Drawing.Color.FromArgb(203, 213, 225),
                BorderWidth = 1f,
                BackColor = System.Drawing.Color.FromArgb(248, 250, 252)
            };

            // Labels inside the panel use coordinates relative to the panel, not to the header.
            XRLabel lblCariBaslik = new XRLabel
            {
                Dpi = dpi,
                Text = "SAYIN:",
                LocationF = new System.Drawing.PointF(15f, 12f),
                SizeF = new System.Drawing.SizeF(140f, 30f),
                Font = new DXFont("Segoe UI", 9.5f, DevExpress.Drawing.DXFontStyle.Bold),
                Borders = DevExpress.XtraPrinting.BorderSide.None
            };

            XRLabel lblCariAdi = new XRLabel
            {
                Dpi = dpi,
                Text = model.CariUnvan,
                LocationF = new System.Drawing.PointF(160f, 10f),
                SizeF = new System.Drawing.SizeF(baseWidth - 190f, 35f),
                Font = new DXFont("Segoe UI", 11.5f, DevExpress.Drawing.DXFontStyle.Bold),
                Borders = DevExpress.XtraPrinting.BorderSide.None,
                ForeColor = System.Drawing.Color.FromArgb(15, 23, 42)
            };

            // The tax line appears only when a tax number exists; otherwise a dash is shown even
            // if a tax office is filled in.
            string vdVrgStr = !string.IsNullOrWhiteSpace(model.CariVergiNo) ? $"{model.CariVergiDairesi} V.D. - No: {model.CariVergiNo}" : "-";

            XRLabel lblCariVdBaslik = new XRLabel
            {
                Dpi = dpi,
                Text = "Vergi Dairesi / No:",
                LocationF = new System.Drawing.PointF(15f, 50f),
                SizeF = new System.Drawing.SizeF(140f, 25f),
                Font = new DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold),
                Borders = DevExpress.XtraPrinting.BorderSide.None
            };

            XRLabel lblCariVd = new XRLabel
            {
                Dpi = dpi,
                Text = vdVrgStr,
                LocationF = new System.Drawing.PointF(160f, 50f),
                SizeF = new System.Drawing.SizeF(700f, 25f),
                Font = new DXFont("Segoe UI", 8.5f),
                Borders = DevExpress.XtraPrinting.BorderSide.None
            };

            XRLabel lblCariAdresBaslik = new XRLabel
            {
                Dpi = dpi,
                Text = "Adres / İletişim:",
                LocationF = new System.Drawing.PointF(15f, 80f),
                SizeF = new System.Drawing.SizeF(140f, 25f),
                Font = new DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold),
                Borders = DevExpress.XtraPrinting.BorderSide.None
            };

            // The address line is not checked for blanks, so an account with no address or phone
            // still prints the separator and Tel label. Multiline lets long addresses wrap inside
            // the 50-high box.
            string cariAdresTelStr = $"{model.CariAdres} {model.CariIlIlce}  |  Tel: {model.CariTelefon}";
            XRLabel lblCariAdresTel = new XRLabel
            {
                Dpi = dpi,
                Text = cariAdresTelStr,
                LocationF = new System.Drawing.PointF(160f, 80f),
                SizeF = new System.Drawing.SizeF(baseWidth - 190f, 50f),
                Font = new DXFont("Segoe UI", 8.5f),
                Borders = DevExpress.XtraPrinting.BorderSide.None,
                Multiline = true
            };

            // The labels are added to the panel so they move with it; only the panel itself is
            // added to the header.
            panelCari.Controls.AddRange(new XRControl[] { lblCariBaslik, lblCariAdi, lblCariVdBaslik, lblCariVd, lblCariAdresBaslik, lblCariAdresTel });
            reportHeader.Controls.Add(panelCari);
            // 165 is the panel's 145 height plus a 20 gap.
            curY += 165f;

            // --- MUTABAKAT MEKTUP METNİ ---
            bool isMusteri = string.IsNullOrWhiteSpace(model.CariTipi) || model.CariTipi.Trim().Equals("Müşteri", StringComparison.OrdinalIgnoreCase);
            // The wording depends on the balance direction and on whether the account is a
            // customer, with an empty type counted as a customer. A Borç balance on a customer
            // says the customer owes the company; on any other type it says the company owes them.
            string bakiyeYonuMetni = "";
            if (model.BakiyeYonu == "Borç")
            {
                bakiyeYonuMetni = isMusteri ? "firmanızın şirketimize BORÇ bakiyesi bulunmaktadır." : "şirketimizin firmanıza BORÇ bakiyesi bulunmaktadır.";
            }
            else if (model.BakiyeYonu == "Alacak")
            {
                bakiyeYonuMetni = isMusteri ? "şirketimizin firmanıza ALACAK (fazla ödeme / avans) bakiyesi bulunmaktadır." : "firmanızdan şirketimize ALACAK bakiyemiz bulunmaktadır.";
            }
            else
            {
                bakiyeYonuMetni = "hesabımız SIFIR (BAKİYESİZ) olarak mutabıktır.";
            }

            // The letter body separates paragraphs with explicit newlines and ends with the
            // company title as signature. The amount uses N2 in the current culture and is
            // followed by the words from BakiyeYaziyla.
            string mektupContent = $"Şirketimiz nezdinde tutulan cari hesap muhasebe kayıtlarımıza göre, {model.MutabakatTarihi:dd.MM.yyyy} tarihi itibarıyla " +
                                   $"cari hesap bakiyeniz {model.Bakiye:N2} TL ({model.BakiyeYaziyla}) olup, {bakiyeYonuMetni}\n\n" +
                                   $"Muhasebe kayıtlarınızın şirketimiz kayıtlarıyla mutabık olup olmadığını kontrol ederek; mutabakat durumunu mektubun alt kısmında yer alan " +
                                   $"onay şerhini yetkili kaşe ve imzanız ile onaylayarak faks, e-posta veya WhatsApp yoluyla tarafımıza ivedilikle iletmenizi rica ederiz.\n\n" +
                                   $"Saygılarımızla,\n{model.FirmaUnvan}";

            // Inset by 10 on each side of the body width, so the text spans 1880 units.
            XRLabel lblMektupMetni = new XRLabel
            {
                Dpi = dpi,
                Text = mektupContent,
                LocationF = new System.Drawing.PointF(10f, curY),
                SizeF = new System.Drawing.SizeF(baseWidth - 20f, 180f),
                Font = new DXFont("Segoe UI", 9.5f),
                Multiline = true,
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
            };
            reportHeader.Controls.Add(lblMektupMetni);
            // 200 is the 180-high text box plus a 20 gap.
            curY += 200f;

            // --- BİLANÇO ÖZET TABLOSU ---
            XRTable tblOzet = new XRTable
            {
                Dpi = dpi,
                LocationF = new System.Drawing.PointF(0, curY),
                SizeF = new System.Drawing.SizeF(baseWidth, 110f),
                Borders = DevExpress.XtraPrinting.BorderSide.All,
                BorderColor = System.Drawing.Color.FromArgb(148, 163, 184),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter
            };

            // The summary table has one header row and one value row, and its 110 height equals 50
            // plus 60.
            XRTableRow rowHeaders = new XRTableRow { Dpi = dpi, HeightF = 50f, BackColor = System.Drawing.Color.FromArgb(241, 245, 249), Font = new DXFont("Segoe UI", 9f, DevExpress.Drawing.DXFontStyle.Bold) };
            // Four equal columns of 1900 / 4 = 475 units each.
            rowHeaders.Cells.Add(new XRTableCell { Dpi = dpi, Text = "TOPLAM BORÇ (TL)", WidthF = baseWidth / 4f });
            rowHeaders.Cells.Add(new XRTableCell { Dpi = dpi, Text = "TOPLAM ALACAK (TL)", WidthF = baseWidth / 4f });
            rowHeaders.Cells.Add(new XRTableCell { Dpi = dpi, Text = "BAKİYE YÖNÜ", WidthF = baseWidth / 4f });
            rowHeaders.Cells.Add(new XRTableCell { Dpi = dpi, Text = "MUTABAKAT BAKİYESİ", WidthF = baseWidth / 4f, ForeColor = System.Drawing.Color.FromArgb(30, 58, 138) });

            XRTableRow rowValues = new XRTableRow { Dpi = dpi, HeightF = 60f, Font = new DXFont("Segoe UI", 11f, DevExpress.Drawing.DXFontStyle.Bold) };
            rowValues.Cells.Add(new XRTableCell { Dpi = dpi, Text = $"{model.ToplamBorc:N2} TL", WidthF = baseWidth / 4f });
            rowValues.Cells.Add(new XRTableCell { Dpi = dpi, Text = $"{model.ToplamAlacak:N2} TL", WidthF = baseWidth / 4f });
            // The cell text is the direction word plus Bakiyesi, for example Sıfır Bakiyesi for a
            // zero balance.
            rowValues.Cells.Add(new XRTableCell { Dpi = dpi, Text = model.BakiyeYonu + " Bakiyesi", WidthF = baseWidth / 4f });
            // The balance is red only for a Borç direction; Alacak and Sıfır both use green.
            rowValues.Cells.Add(new XRTableCell { Dpi = dpi, Text = $"{model.Bakiye:N2} TL", WidthF = baseWidth / 4f, ForeColor = model.BakiyeYonu == "Borç" ? System.Drawing.Color.FromArgb(185, 28, 28) : System.Drawing.Color.FromArgb(21, 128, 61) });

            tblOzet.Rows.AddRange(new XRTableRow[] { rowHeaders, rowValues });
            reportHeader.Controls.Add(tblOzet);
            // 135 is the table's 110 height plus a 25 gap.
            curY += 135f;

            // --- HAREKET ÖZET DÖKÜM TABLOSU (Son 5 İşlem gösterelim) ---
            if (model.Hareketler != null && model.Hareketler.Count > 0)
            {
                // Takes the last five of the oldest-to-newest list, which are the five newest.
                // With 10 movements it skips 5; with 3 it skips 0 and shows all three.
                var displayHareketler = model.Hareketler.Skip(Math.Max(0, model.Hareketler.Count - 5)).ToList();

                XRLabel lblHareketBaslik = new XRLabel
                {
                    Dpi = dpi,
                    Text = $"HESAP EKSTRESİNDEN SON {displayHareketler.Count} İŞLEM (ÖZET)",
                    LocationF = new System.Drawing.PointF(0, curY),
                    SizeF = new System.Drawing.SizeF(baseWidth, 35f),
                    Font = new DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold),
                    ForeColor = System.Drawing.Color.FromArgb(71, 85, 105)
                };
                reportHeader.Controls.Add(lblHareketBaslik);
                curY += 40f;

                // The height is the 55-high header row plus 50 per movement row, so five rows give
                // 305.
                float tableHeight = 55f + (displayHareketler.Count * 50f);
                XRTable tblHareket = new XRTable
                {
                    Dpi = dpi,
                    LocationF = new System.Drawing.PointF(0, curY),
                    SizeF = new System.Drawing.SizeF(baseWidth, tableHeight),
                    Borders = DevExpress.XtraPrinting.BorderSide.All,
                    BorderColor = System.Drawing.Color.FromArgb(203, 213, 225)
                };

                // Column widths 220 + 250 + 830 + 300 + 300 add up to 1900, the full body width.
                // The value rows repeat the same widths so the columns line up.
                XRTableRow rowH = new XRTableRow { Dpi = dpi, HeightF = 55f, BackColor = System.Drawing.Color.FromArgb(248, 250, 252), Font = new DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold) };
                rowH.Cells.Add(new XRTableCell { Dpi = dpi, Text = "Tarih", WidthF = 220f, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter });
                rowH.Cells.Add(new XRTableCell { Dpi = dpi, Text = "İşlem Türü", WidthF = 250f });
                rowH.Cells.Add(new XRTableCell { Dpi = dpi, Text = "Açıklama", WidthF = 830f });
                rowH.Cells.Add(new XRTableCell { Dpi = dpi, Text = "Borç (TL)", WidthF = 300f, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight });
                rowH.Cells.Add(new XRTableCell { Dpi = dpi, Text = "Alacak (TL)", WidthF = 300f, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight });
                tblHareket.Rows.Add(rowH);

                foreach (var h in displayHareketler)
                {
                    XRTableRow rowH_Val = new XRTableRow { Dpi = dpi, HeightF = 50f, Font = new DXFont("Segoe UI", 8.0f) };
                    rowH_Val.Cells.Add(new XRTableCell { Dpi = dpi, Text = h.Tarih.ToString("dd.MM.yyyy"), WidthF = 220f, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter });
                    rowH_Val.Cells.Add(new XRTableCell { Dpi = dpi, Text = h.IslemTuru, WidthF = 250f });
                    rowH_Val.Cells.Add(new XRTableCell { Dpi = dpi, Text = h.Aciklama, WidthF = 830f });
                    // Zero amounts print as a dash, so each row shows its value only in the column
                    // that matches its type.
                    rowH_Val.Cells.Add(new XRTableCell { Dpi = dpi, Text = h.Borc > 0 ? $"{h.Borc:N2}" : "-", WidthF = 300f, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight });
                    rowH_Val.Cells.Add(new XRTableCell { Dpi = dpi, Text = h.Alacak > 0 ? $"{h.Alacak:N2}" : "-", WidthF = 300f, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight });
                    tblHareket.Rows.Add(rowH_Val);
                }
                reportHeader.Controls.Add(tblHareket);
                // Header height trace: without movements curY ends at 70 + 48 + 20 + 105 + 165 +
                // 200 + 135 = 743, so the band is 753 high. With five movements it adds 40 + 305 +
                // 20, giving 1108 and a band of 1118.
                curY += tableHeight + 20f;
            }

            // Rapor boyunu sabitleyelim
            reportHeader.HeightF = curY + 10f;

            // --- RAPOR ALT BÖLÜMÜ (FOOTER) OLARAK ONAY ŞERHİ ÇERTEVESİ ---
            // Firmadan kesilerek alıcı tarafından doldurulacak Cevap/Onay Şerhi
            XRLine lineCut = new XRLine
            {
                Dpi = dpi,
                LocationF = new System.Drawing.PointF(0, 5f),
                SizeF = new System.Drawing.SizeF(baseWidth, 4f),
                LineStyle = DevExpress.Drawing.DXDashStyle.Dash,
                ForeColor = System.Drawing.Color.FromArgb(148, 163, 184)
            };
            // Footer coordinates start at the band's top. PrintAtBottom on the 380-high band
            // pushes this reply form to the bottom of the last page.
            footer.Controls.Add(lineCut);

            XRLabel lblCevapBaslik = new XRLabel
            {
                Dpi = dpi,
                Text = "MUTABAKAT CEVAP VE ONAY ŞERHİ",
                LocationF = new System.Drawing.PointF(0, 15f),
                SizeF = new System.Drawing.SizeF(baseWidth, 35f),
                Font = new DXFont("Segoe UI", 10f, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                ForeColor = System.Drawing.Color.FromArgb(30, 58, 138)
            };
            footer.Controls.Add(lblCevapBaslik);

            // The panel runs from 55 to 345, inside the band's 380 height.
            XRPanel panelCevap = new XRPanel
            {
                Dpi = dpi,
                LocationF = new System.Drawing.PointF(0, 55f),
                SizeF = new System.Drawing.SizeF(baseWidth, 290f),
                Borders = DevExpress.XtraPrinting.BorderSide.All,
                BorderColor = System.Drawing.Color.FromArgb(148, 163, 184),
                BorderWidth = 1f,
                BackColor = System.Drawing.Color.FromArgb(254, 252, 232) // Çok açık sarı/krem not kartı
            };

            // The first option repeats the date and the absolute balance from the model; the box
            // is bracket text to be ticked by hand.
            XRLabel lblOnayText1 = new XRLabel
            {
                Dpi = dpi,
                Text = $"[   ]  Yukarıda belirtilen {model.MutabakatTarihi:dd.MM.yyyy} tarihi itibarıyla {model.Bakiye:N2} TL tutarındaki bakiye ile MUTABIKIZ.",
                LocationF = new System.Drawing.PointF(25f, 20f),
                SizeF = new System.Drawing.SizeF(baseWidth - 50f, 35f),
                Font = new DXFont("Segoe UI", 9.5f, DevExpress.Drawing.DXFontStyle.Bold),
                Borders = DevExpress.XtraPrinting.BorderSide.None
            };

            // The second option leaves blank underscores for the other party to write their own
            // balance and the reason for the difference.
            XRLabel lblOnayText2 = new XRLabel
            {
                Dpi = dpi,
                Text = "[   ]  MUTABIK DEĞİLİZ. Kayıtlarımıza göre bakiyemiz: ____________________ TL'dir. (Fark Açıklaması: ____________________________)",
                LocationF = new System.Drawing.PointF(25f, 65f),
                SizeF = new System.Drawing.SizeF(baseWidth - 50f, 35f),
                Font = new DXFont("Segoe UI", 9f),
                Borders = DevExpress.XtraPrinting.BorderSide.None
            };

            // İmza alanları
            XRLabel lblImzaFirma = new XRLabel
            {
                Dpi = dpi,
                Text = model.FirmaUnvan + "\n(Kaşe & İmza)",
                LocationF = new System.Drawing.PointF(50f, 130f),
                SizeF = new System.Drawing.SizeF(700f, 140f),
                Font = new DXFont("Segoe UI", 9f, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter,
                Borders = DevExpress.XtraPrinting.BorderSide.Top,
                BorderColor = System.Drawing.Color.FromArgb(100, 116, 139),
                BorderWidth = 1f,
                Multiline = true
            };

            // There are two 700-wide signature blocks: the company's at x 50 and the account's at
            // 1900 - 750 = 1150. Both use a top border as the signing line and keep a 50 gap to
            // the panel edges.
            XRLabel lblImzaCari = new XRLabel
            {
                Dpi = dpi,
                Text = model.CariUnvan + "\nYetkili İsim / Kaşe / İmza / Tarih",
                LocationF = new System.Drawing.PointF(baseWidth - 750f, 130f),
                SizeF = new System.Drawing.SizeF(700f, 140f),
                Font = new DXFont("Segoe UI", 9f, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter,
                Borders = DevExpress.XtraPrinting.BorderSide.Top,
                BorderColor = System.Drawing.Color.FromArgb(100, 116, 139),
                BorderWidth = 1f,
                Multiline = true
            };

            // Only the panel is added to the footer; the four labels move with it and use
            // panel-relative coordinates.
            panelCevap.Controls.AddRange(new XRControl[] { lblOnayText1, lblOnayText2, lblImzaFirma, lblImzaCari });
            footer.Controls.Add(panelCevap);

            // The report is returned without being built; callers preview it or export it.
            return rapor;
        }

        /// <summary>
        /// XtraReport oluşturarak mutabakat PDF raporunu Belgelerim altına kaydeder ve tam yolunu döner.
        /// </summary>
        public static string MutabakatPdfOlustur(CariMutabakatModel model)
        {
            // Any failure in folder creation, report building or export is swallowed and signalled
            // by an empty string, so callers must check for it before using the path.
            try
            {
                // Files go to a fixed subfolder of the user's Documents folder, which is created
                // on first use.
                string pdfKlasor = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "VELRELOR_Mutabakatlar");
                if (!Directory.Exists(pdfKlasor))
                    Directory.CreateDirectory(pdfKlasor);

                // Characters other than word characters, digits, hyphen, underscore and space are
                // removed, and spaces become underscores. \w keeps Turkish letters, so ABC Ltd.
                // Şti. becomes ABC_Ltd_Şti.
                string cariAd = System.Text.RegularExpressions.Regex.Replace(model.CariUnvan ?? "Cari", @"[^\w\d\-_ ]", "").Trim().Replace(" ", "_");
                // If nothing usable remains, the account ID names the file, for example Cari_42.
                if (string.IsNullOrEmpty(cariAd)) cariAd = "Cari_" + model.CariID.ToString();
                
                string tarihStr = model.MutabakatTarihi.ToString("yyyyMMdd");
                // The name combines the account, the letter date and the current hour and minute,
                // so a second export for the same account and date in the same minute writes to
                // the same path.
                string dosyaYol = Path.Combine(pdfKlasor, $"Mutabakat_{cariAd}_{tarihStr}_{DateTime.Now:HHmm}.pdf");

                XtraReport rapor = MutabakatRaporuOlustur(model);
                // Exports straight from the unbuilt report; DevExpress creates the document as
                // part of the export.
                rapor.ExportToPdf(dosyaYol);

                return dosyaYol;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Müşteriye WhatsApp paylaşım için hazır formatlı profesyonel metin döndürür
        /// </summary>
        public static string WhatsAppMesajMetniOlustur(CariMutabakatModel model)
        {
            // Asterisks and underscores are chat markers for bold and italic; the result is plain
            // text with line breaks from AppendLine.
            var sb = new System.Text.StringBuilder();

            // The header and closing lines are fixed text; only the names, date and amounts come
            // from the model.
            sb.AppendLine("*CARİ HESAP BAKİYE MUTABAKAT BİLGİLENDİRMESİ*");
            sb.AppendLine("──────────────────────");
            sb.AppendLine($"Sayın *{model.CariUnvan}*,");
            sb.AppendLine();
            sb.AppendLine($"Şirketimiz *{model.FirmaUnvan}* nezdindeki muhasebe kayıtlarımıza göre, *{model.MutabakatTarihi:dd.MM.yyyy}* tarihi itibarıyla cari hesap mutabakat özetiniz aşağıdadır:");
            sb.AppendLine();
            sb.AppendLine($"*HESAP BAKİYE DURUMU*");
            sb.AppendLine($"  - Toplam Borç: {model.ToplamBorc:N2} TL");
            sb.AppendLine($"  - Toplam Alacak: {model.ToplamAlacak:N2} TL");
            
            // Uses the same customer test as the report, so the message and the PDF describe the
            // balance direction in the same terms.
            bool isMusteri = string.IsNullOrWhiteSpace(model.CariTipi) || model.CariTipi.Trim().Equals("Müşteri", StringComparison.OrdinalIgnoreCase);
            if (model.BakiyeYonu == "Borç")
            {
                string suffix = isMusteri ? "(Borç Bakiyesi - Firmanız Şirketimize Borçludur)" : "(Borç Bakiyesi - Şirketimiz Firmanıza Borçludur)";
                sb.AppendLine($"  - *GÜNCEL BAKİYE:* *{model.Bakiye:N2} TL* {suffix}");
            }
            else if (model.BakiyeYonu == "Alacak")
            {
                string suffix = isMusteri ? "(Alacak Bakiyesi - Fazla Ödeme / Avans)" : "(Alacak Bakiyesi - Firmanızdan Şirketimize Alacak)";
                sb.AppendLine($"  - *GÜNCEL BAKİYE:* *{model.Bakiye:N2} TL* {suffix}");
            }
            else
            {
                // The zero line writes 0,00 as fixed text instead of formatting Bakiye, so it
                // keeps the comma decimal separator whatever the current culture.
                sb.AppendLine($"  - *GÜNCEL BAKİYE:* *0,00 TL* (Hesap Bakiyesiz / Tam Mutabık)");
            }

            // Reuses the words already stored in the model, so the model must come from
            // MutabakatVerisiHazirla or have BakiyeYaziyla filled by hand.
            sb.AppendLine($"  - Yazı ile: _{model.BakiyeYaziyla}_");
            sb.AppendLine();
            sb.AppendLine("Kayıtlarınızı kontrol ederek bakiyenizde mutabık olup olmadığınızı bildirmenizi rica ederiz.");
            sb.AppendLine("Resmi kaşe ve imzalı Mutabakat Mektubu PDF belgesi ekte bilgilerinize sunulmuştur.");
            sb.AppendLine("──────────────────────");
            sb.AppendLine("İyi çalışmalar dileriz.");

            // The method only builds the text; it sends nothing and does not attach the PDF the
            // message mentions.
            return sb.ToString();
        }
    }
}

/*
 * Lays out an A4 portrait document on the report passed in by adding margin, header, detail and
 * footer bands. Their labels take text from data fields through BeforePrint expressions, so the
 * report holds only layout and the values arrive at print time. The item table sits in a detail
 * report bound to the Kalemler member. Its header and detail rows are filled side by side by
 * A4SutunEkle, one call per column, and the totals table is filled row by row by
 * A4ToplamSatiriEkle. The two flags derived from the template type choose the captions, the column
 * set, the footer height and whether totals or signature boxes are drawn.
 */
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Drawing;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        /// <summary>
        /// Builds the A4 portrait layout shared by the invoice, the delivery note and the quote
        /// (every template type without a builder of its own). The type picks the fallback title
        /// and the captions; the delivery note, like the transfer slip, lists quantities only and
        /// ends with signature boxes instead of price totals.
        /// </summary>
        private static void OlusturA4Belge(XtraReport report, float repDpi, FisSablonTipi tip)
        {
            // Any type other than A4Irsaliye and A4Teklif leaves both flags false and falls
            // through to the invoice wording, so an unexpected value still gives a complete
            // invoice layout.
            bool irsaliye = tip == FisSablonTipi.A4Irsaliye;
            bool teklif = tip == FisSablonTipi.A4Teklif;
            // These captions are spliced into expression text inside single quotes below, so they
            // must not contain a single quote.
            string varsayilanBaslik = irsaliye ? "SEVK İRSALİYESİ" : teklif ? "FİYAT TEKLİFİ" : "FATURA";
            string noEtiketi = irsaliye ? "İrsaliye No: " : teklif ? "Teklif No: " : "Fatura No: ";
            string tarihEtiketi = irsaliye ? "Sevk Tarihi: " : teklif ? "Teklif Tarihi: " : "Fatura Tarihi: ";

            // A4 Dikey (210mm x 297mm): 2100 x 2970 in tenths of a millimetre, as in the A4
            // transfer slip; margins of 100 leave 1900 units of printable width.
            report.PaperKind = DXPaperKind.A4;
            // Portrait follows from the width of 2100 being smaller than the height of 2970.
            report.Landscape = false;
            report.PageWidth = 2100;
            report.PageHeight = 2970;
            int kM = 100;
            // All four margins are equal, so the argument order of DXMargins does not matter here.
            report.Margins = new DXMargins(kM, kM, kM, kM);
            report.ShowPrintMarginsWarning = false;

            // This is a fixed number, not computed from PageWidth and kM, so it has to be changed
            // by hand if either of them changes.
            float kullanilabilirGenislik = 1900f; // Usable width ((2100 - 100 - 100) = 1900)

            TopMarginBand topMargin = new TopMarginBand { Dpi = repDpi, HeightF = 50f };
            BottomMarginBand bottomMargin = new BottomMarginBand { Dpi = repDpi, HeightF = 60f };
            report.Bands.AddRange(new Band[] { topMargin, bottomMargin });

            // The page label spans x 1600 to 1900 (1900 - 300), so its right edge lines up with
            // the right edge of the usable width.
            XRLabel lblSayfa = new XRLabel { Dpi = repDpi, LocationF = new PointF(kullanilabilirGenislik - 300, 10), SizeF = new SizeF(300, 40), Font = new DXFont("Segoe UI", 8f), TextAlignment = TextAlignment.MiddleRight };
            // PrintOnPage is used because the page index and count are only known per page;
            // PageIndex starts at zero, hence the + 1, so the first of three pages reads "Sayfa: 1
            // / 3".
            lblSayfa.ExpressionBindings.Add(new ExpressionBinding("PrintOnPage", "Text", "Concat('Sayfa: ', ToStr([Arguments.PageIndex] + 1), ' / ', ToStr([Arguments.PageCount]))"));
            bottomMargin.Controls.Add(lblSayfa);

            // The main detail band has zero height; the item rows come from the "Kalemler" detail
            // report below.
            DetailBand detail = new DetailBand { Dpi = repDpi, HeightF = 0f };
            report.Bands.Add(detail);

            // --- BAŞLIK ALANI ---
            ReportHeaderBand headerBand = new ReportHeaderBand { Dpi = repDpi, HeightF = 360f };
            report.Bands.Add(headerBand);

            // The firm block is 1100 wide, which leaves a gap of 50 before the title box starts at
            // x 1150.
            XRLabel lblFirma = new XRLabel { Dpi = repDpi, LocationF = new PointF(0, 10), SizeF = new SizeF(1100, 60), Font = new DXFont("Segoe UI", 15f, DXFontStyle.Bold), ForeColor = Color.FromArgb(31, 78, 121), TextAlignment = TextAlignment.MiddleLeft };
            lblFirma.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[FirmaAdi]"));
            headerBand.Controls.Add(lblFirma);

            XRLabel lblFirmaAdres = new XRLabel { Dpi = repDpi, LocationF = new PointF(0, 75), SizeF = new SizeF(1100, 65), Font = new DXFont("Segoe UI", 9f), ForeColor = Color.FromArgb(80, 80, 80), Multiline = true, TextAlignment = TextAlignment.TopLeft };
            lblFirmaAdres.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat([FirmaAdres], '\nTel: ', [FirmaTelefon], '  |  ', [FirmaVergiDairesiNo])"));
            headerBand.Controls.Add(lblFirmaAdres);

            // Belge başlığı kutusu: sağ kenara yaslı (1150 - 1900)
            XRPanel panelBaslik = new XRPanel { Dpi = repDpi, LocationF = new PointF(kullanilabilirGenislik - 750, 5), SizeF = new SizeF(750, 140), Borders = BorderSide.All, BorderColor = Color.FromArgb(31, 78, 121), BorderWidth = 1 };
            headerBand.Controls.Add(panelBaslik);

            // The data's own title (e.g. ALIŞ FATURASI) wins; the type's title stands in when
            // the record carries none.
            XRLabel lblBaslik = new XRLabel { Dpi = repDpi, LocationF = new PointF(10, 8), SizeF = new SizeF(730, 45), Font = new DXFont("Segoe UI", 13f, DXFontStyle.Bold), ForeColor = Color.FromArgb(31, 78, 121), TextAlignment = TextAlignment.MiddleCenter };
            // The fallback title is a literal inside the expression, so it is fixed when the
            // layout is built, while BelgeBasligi is read per record.
            lblBaslik.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Iif(IsNullOrEmpty([BelgeBasligi]), '" + varsayilanBaslik + "', [BelgeBasligi])"));
            panelBaslik.Controls.Add(lblBaslik);

            XRLabel lblFisNo = new XRLabel { Dpi = repDpi, LocationF = new PointF(15, 60), SizeF = new SizeF(720, 35), Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleLeft };
            // The prefix chosen from the type is joined to FisNo, so a receipt number of 12 on a
            // quote reads "Teklif No: 12".
            lblFisNo.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('" + noEtiketi + "', [FisNo])"));
            panelBaslik.Controls.Add(lblFisNo);

            XRLabel lblTarih = new XRLabel { Dpi = repDpi, LocationF = new PointF(15, 95), SizeF = new SizeF(720, 35), Font = new DXFont("Segoe UI", 9f), TextAlignment = TextAlignment.MiddleLeft };
            lblTarih.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('" + tarihEtiketi + "', [Tarih])"));
            panelBaslik.Controls.Add(lblTarih);

            // Cari bilgi kutusu (tablo ile aynı genişlikte)
            XRPanel panelCari = new XRPanel { Dpi = repDpi, LocationF = new PointF(0, 170), SizeF = new SizeF(kullanilabilirGenislik, 170), Borders = BorderSide.All, BorderColor = Color.FromArgb(220, 220, 220), BackColor = Color.FromArgb(250, 252, 255) };
            headerBand.Controls.Add(panelCari);

            // Unlike the other labels, this caption is static text chosen at build time and has no
            // binding.
            XRLabel lblCariBaslik = new XRLabel { Dpi = repDpi, LocationF = new PointF(20, 10), SizeF = new SizeF(800, 35), Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold), ForeColor = Color.FromArgb(31, 78, 121), Text = irsaliye ? "TESLİM ALAN / ALICI" : teklif ? "TEKLİF VERİLEN" : "SAYIN" };
            panelCari.Controls.Add(lblCariBaslik);

            // A width of 1300 starting at x 20 stays inside the 1900-wide panel.
            XRLabel lblCariAdi = new XRLabel { Dpi = repDpi, LocationF = new PointF(20, 48), SizeF = new SizeF(1300, 40), Font = new DXFont("Segoe UI", 10.5f, DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleLeft };
            lblCariAdi.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat([CariKodu], '  ', [CariAdi])"));
            panelCari.Controls.Add(lblCariAdi);

            // The width of 1900 - 40 leaves 20 units clear on each side of the panel.
            XRLabel lblCariAdres = new XRLabel { Dpi = repDpi, LocationF = new PointF(20, 92), SizeF = new SizeF(kullanilabilirGenislik - 40, 70), Font = new DXFont("Segoe UI", 8.5f), Multiline = true, TextAlignment = TextAlignment.TopLeft };
            lblCariAdres.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('V.D./No: ', [VergiDairesi], ' / ', [VergiNo], '  |  Tel: ', [Telefon], '\nAdres: ', [Adres])"));
            panelCari.Controls.Add(lblCariAdres);

            // --- DETAY TABLOSU ---
            DetailReportBand detailReport = new DetailReportBand { Dpi = repDpi, DataMember = "Kalemler" };
            report.Bands.Add(detailReport);

            // RepeatEveryPage reprints the column titles when the items run onto another page.
            GroupHeaderBand grpHeader = new GroupHeaderBand { Dpi = repDpi, HeightF = 70f, RepeatEveryPage = true };
            detailReport.Bands.Add(grpHeader);

            // The header table starts at y 10 and is 60 high, so it exactly fills the 70-unit
            // group header.
            XRTable tblHeader = new XRTable { Dpi = repDpi, LocationF = new PointF(0, 10), SizeF = new SizeF(kullanilabilirGenislik, 60), BackColor = Color.FromArgb(31, 78, 121), ForeColor = Color.White, Font = new DXFont("Segoe UI", 9f, DXFontStyle.Bold) };
            grpHeader.Controls.Add(tblHeader);
            XRTableRow rowHead = new XRTableRow { Dpi = repDpi };
            tblHeader.Rows.Add(rowHead);

            // The band height matches the 55-unit item table, so rows follow one another with no
            // gap.
            DetailBand detailBand = new DetailBand { Dpi = repDpi, HeightF = 55f };
            detailReport.Bands.Add(detailBand);

            XRTable tblDetail = new XRTable { Dpi = repDpi, LocationF = new PointF(0, 0), SizeF = new SizeF(kullanilabilirGenislik, 55), Font = new DXFont("Segoe UI", 9f), Borders = BorderSide.Bottom, BorderColor = Color.FromArgb(230, 230, 230) };
            detailBand.Controls.Add(tblDetail);
            XRTableRow rowDet = new XRTableRow { Dpi = repDpi };
            tblDetail.Rows.Add(rowDet);

            if (irsaliye)
            {
                // The transfer slip's columns: 80+280+240+800+160+340 = 1900, no prices.
                A4SutunEkle(rowHead, rowDet, repDpi, "Sıra", "[SiraNo]", 80f, TextAlignment.MiddleCenter, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Barkod", "[Barkod]", 280f, TextAlignment.MiddleCenter, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Ürün Kodu", "[UrunKodu]", 240f, TextAlignment.MiddleCenter, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Ürün Adı", "[UrunAdi]", 800f, TextAlignment.MiddleLeft, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Birim", "[Birim]", 160f, TextAlignment.MiddleCenter, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Sevk Miktarı", "[Miktar]", 340f, TextAlignment.MiddleRight, "{0:N2}");
            }
            else
            {
                // 80+220+640+160+120+220+160+300 = 1900
                A4SutunEkle(rowHead, rowDet, repDpi, "Sıra", "[SiraNo]", 80f, TextAlignment.MiddleCenter, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Ürün Kodu", "[UrunKodu]", 220f, TextAlignment.MiddleCenter, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Ürün / Hizmet Açıklaması", "[UrunAdi]", 640f, TextAlignment.MiddleLeft, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Miktar", "[Miktar]", 160f, TextAlignment.MiddleRight, "{0:N2}");
                A4SutunEkle(rowHead, rowDet, repDpi, "Birim", "[Birim]", 120f, TextAlignment.MiddleCenter, null);
                A4SutunEkle(rowHead, rowDet, repDpi, "Birim Fiyat", "[BirimFiyat]", 220f, TextAlignment.MiddleRight, "{0:N2} ₺");
                // The rate is shown with no decimals after a percent sign, so a value of 18 prints
                // as "%18".
                A4SutunEkle(rowHead, rowDet, repDpi, "KDV", "[KdvOrani]", 160f, TextAlignment.MiddleCenter, "%{0:0}");
                // The returned cell is used to make only the amount column bold.
                XRTableCell cellTutar = A4SutunEkle(rowHead, rowDet, repDpi, "Tutar", "[Tutar]", 300f, TextAlignment.MiddleRight, "{0:N2} ₺");
                cellTutar.Font = new DXFont("Segoe UI", 9f, DXFontStyle.Bold);
            }

            // --- ALT ALAN ---
            ReportFooterBand footerBand = new ReportFooterBand { Dpi = repDpi, HeightF = irsaliye ? 380f : 460f };
            report.Bands.Add(footerBand);

            // Açıklama spans x 10 to 1110, clear of the totals table that begins at 1900 - 700.
            XRLabel lblAciklama = new XRLabel { Dpi = repDpi, LocationF = new PointF(10, 70), SizeF = new SizeF(1100, 90), Font = new DXFont("Segoe UI", 8.5f), ForeColor = Color.FromArgb(80, 80, 80), Multiline = true, TextAlignment = TextAlignment.TopLeft };
            // An empty description prints nothing, rather than a bare "Açıklama:" caption.
            lblAciklama.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Iif(IsNullOrEmpty([Aciklama]), '', Concat('Açıklama: ', [Aciklama]))"));
            footerBand.Controls.Add(lblAciklama);

            // The delivery note keeps this starting height; the other types move the signature
            // area down to 240, below the totals table that ends at y 210 (10 + 200).
            float imzaY = 120f;
            if (!irsaliye)
            {
                // The amount in words sits at the top, above the description label that starts at
                // y 70.
                XRLabel lblYazi = new XRLabel { Dpi = repDpi, LocationF = new PointF(10, 15), SizeF = new SizeF(1100, 45), Font = new DXFont("Segoe UI", 9f, DXFontStyle.Bold), Multiline = true };
                lblYazi.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[YaziylaTutar]"));
                footerBand.Controls.Add(lblYazi);

                // 300 + 400 = 700 wide, four rows of 50 = 200 high.
                XRTable tblFooter = new XRTable { Dpi = repDpi, LocationF = new PointF(kullanilabilirGenislik - 700, 10), SizeF = new SizeF(700, 200), Font = new DXFont("Segoe UI", 9f), Borders = BorderSide.All, BorderColor = Color.FromArgb(210, 210, 210) };
                footerBand.Controls.Add(tblFooter);
                A4ToplamSatiriEkle(tblFooter, repDpi, "Ara Toplam", "[AraToplam]");
                A4ToplamSatiriEkle(tblFooter, repDpi, "Toplam İskonto", "[ToplamIskonto]");
                A4ToplamSatiriEkle(tblFooter, repDpi, "Toplam KDV", "[ToplamKdv]");
                // The grand total is the data's NetToplam, not computed here.
                XRTableRow fGenel = A4ToplamSatiriEkle(tblFooter, repDpi, teklif ? "TEKLİF TOPLAMI" : "GENEL TOPLAM", "[NetToplam]");
                fGenel.BackColor = Color.FromArgb(31, 78, 121);
                fGenel.ForeColor = Color.White;
                fGenel.Font = new DXFont("Segoe UI", 10.5f, DXFontStyle.Bold);
                imzaY = 240f;
            }

            // An invoice matches neither flag, so it ends with the totals and gets no signature
            // boxes.
            if (irsaliye || teklif)
            {
                // Signature boxes: the delivery note is signed by both sides of the shipment, the
                // quote by the issuer and by the customer who accepts it.
                XRPanel panelImza = new XRPanel { Dpi = repDpi, LocationF = new PointF(10, imzaY), SizeF = new SizeF(kullanilabilirGenislik - 20, 180), Borders = BorderSide.All, BorderColor = Color.FromArgb(220, 220, 220) };
                footerBand.Controls.Add(panelImza);
                XRLabel lblSolImza = new XRLabel { Dpi = repDpi, LocationF = new PointF(50, 15), SizeF = new SizeF(750, 50), Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold), Text = irsaliye ? "Teslim Eden / Sevk Eden\n(Kaşe - İmza)" : "Teklifi Veren Firma\n(Kaşe - İmza)", TextAlignment = TextAlignment.MiddleCenter, Multiline = true };
                panelImza.Controls.Add(lblSolImza);
                // The right box spans x 1050 (1900 - 850) to 1800, inside the 1880-wide panel and
                // clear of the left box at 50 to 800.
                XRLabel lblSagImza = new XRLabel { Dpi = repDpi, LocationF = new PointF(kullanilabilirGenislik - 850, 15), SizeF = new SizeF(750, 50), Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold), Text = irsaliye ? "Teslim Alan\n(Kaşe - İmza)" : "Müşteri Onayı\n(Kaşe - İmza)", TextAlignment = TextAlignment.MiddleCenter, Multiline = true };
                panelImza.Controls.Add(lblSagImza);
            }
        }

        /// <summary>
        /// Adds one column: its title cell to the header row and its bound cell to the detail row,
        /// both of the same width so titles and values stay in line.
        /// </summary>
        private static XRTableCell A4SutunEkle(XRTableRow baslikSatiri, XRTableRow detaySatiri, float repDpi, string baslik, string alan, float genislik, TextAlignment hiza, string bicim)
        {
            // Padding of 10 goes only on the side the text leans to; centred columns get none.
            PaddingInfo dolgu = hiza == TextAlignment.MiddleLeft ? new PaddingInfo(10, 0, 0, 0, repDpi)
                              : hiza == TextAlignment.MiddleRight ? new PaddingInfo(0, 10, 0, 0, repDpi)
                              : new PaddingInfo(0, 0, 0, 0, repDpi);
            // The title cell copies the width and alignment of the value cell, so each title sits
            // right above its column.
            baslikSatiri.Cells.Add(new XRTableCell { Dpi = repDpi, Text = baslik, WidthF = genislik, TextAlignment = hiza, Padding = dolgu });

            // Only left-aligned columns wrap, so long product names break onto new lines while
            // codes and numbers stay on one line.
            XRTableCell hucre = new XRTableCell { Dpi = repDpi, WidthF = genislik, TextAlignment = hiza, Padding = dolgu, WordWrap = hiza == TextAlignment.MiddleLeft };
            // A null format leaves the bound value shown as its plain text.
            if (bicim != null) hucre.TextFormatString = bicim;
            // alan is an expression such as "[Miktar]" and is evaluated against the current item
            // row each time the cell prints.
            hucre.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", alan));
            detaySatiri.Cells.Add(hucre);
            return hucre;
        }

        /// <summary>
        /// Adds one row to the totals table: a caption cell of 300 and a value cell of 400, giving
        /// the 700-unit table width.
        /// </summary>
        private static XRTableRow A4ToplamSatiriEkle(XRTable tablo, float repDpi, string baslik, string alan)
        {
            XRTableRow satir = new XRTableRow { Dpi = repDpi };
            // Each call appends its row, so the order of calls is the top-to-bottom order of the
            // totals.
            tablo.Rows.Add(satir);
            satir.Cells.Add(new XRTableCell { Dpi = repDpi, Text = baslik, WidthF = 300f, Padding = new PaddingInfo(10, 0, 0, 0, repDpi) });
            // Every total gets two decimals with group separators and the lira sign, so 1234.5
            // prints with the digits 1234 grouped and ",50" or ".50" as the culture decides.
            XRTableCell deger = new XRTableCell { Dpi = repDpi, WidthF = 400f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Padding = new PaddingInfo(0, 10, 0, 0, repDpi) };
            deger.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", alan));
            satir.Cells.Add(deger);
            return satir;
        }
    }
}

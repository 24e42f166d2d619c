/*
 * Builds a landscape A5 invoice layout inside a report passed in by the caller, setting page size
 * and margins and then adding bands and controls. A report header shows the company, document
 * title and number, date and a bordered customer box. A nested detail report bound to "Kalemler"
 * prints a column header and then one row per line item. A report footer shows the amount-in-words
 * text and a three-row totals table. All text comes from BeforePrint expression bindings, so the
 * data source must supply every field name used here, and totals are read from fields rather than
 * summed in the report.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Drawing;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        /// <summary>
        /// Changes the given report in place and returns nothing. Bands are appended with
        /// Add/AddRange, and each band and control gets the same repDpi so that positions and sizes
        /// are read in one unit system.
        /// </summary>
        private static void OlusturA5Fatura(XtraReport report, float repDpi)
        {
            // A5 Yatay Boyutları (210mm x 148mm)
            report.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A5;
            report.Landscape = true;
            // Width is the long edge because Landscape is true. The values match A5's 210 x 148 mm
            // when one unit is a tenth of a millimetre.
            report.PageWidth = 2100;
            report.PageHeight = 1480;

            // One value for all four margins. kullanilabilirGenislik is a hard-coded 1940, so
            // changing kM, for example to 100, also needs that width changed to 1900, or
            // right-aligned blocks will overrun the margin.
            int kM = 80;
            report.Margins = new DevExpress.Drawing.DXMargins(kM, kM, kM, kM);
            // Suppresses DevExpress's warning when margins fall outside the printer's printable
            // area, which can happen with these 8 mm margins on some printers.
            report.ShowPrintMarginsWarning = false;

            // Every horizontal position and width below depends on this value. The item and header
            // columns sum to it (80+840+180+140+220+160+320 = 1940), and right-aligned blocks are
            // placed at kullanilabilirGenislik minus their own width so they end flush with the right margin.
            float kullanilabilirGenislik = 1940f; // Usable width ((2100 - 80 - 80) = 1940)

            // --- BAŞLIK ALANI KAPAK ---
            TopMarginBand topMargin = new TopMarginBand { Dpi = repDpi, HeightF = 40f };
            // Both heights stay below the 80-unit margins, so the margin bands fit inside them.
            BottomMarginBand bottomMargin = new BottomMarginBand { Dpi = repDpi, HeightF = 50f };
            report.Bands.AddRange(new Band[] { topMargin, bottomMargin });

            // The main detail band has zero height, so records of the main data source add no
            // space. All per-item output comes from the nested detail report further down.
            DetailBand detail = new DetailBand { Dpi = repDpi, HeightF = 0f };
            report.Bands.Add(detail);

            // Height 260 holds the customer panel, which starts at y=105 and is 140 tall, ending
            // at 245 and leaving 15 units of space below it.
            ReportHeaderBand headerBand = new ReportHeaderBand { Dpi = repDpi, HeightF = 260f };
            report.Bands.Add(headerBand);

            // Şirket Adı
            XRLabel lblFirma = new XRLabel { Dpi = repDpi, LocationF = new PointF(0, 5), SizeF = new SizeF(1100, 50), Font = new DevExpress.Drawing.DXFont("Segoe UI", 13.0f, DevExpress.Drawing.DXFontStyle.Bold), ForeColor = Color.FromArgb(31, 78, 121), TextAlignment = TextAlignment.MiddleLeft };
            // The company label spans x=0 to 1100. The document labels start at 1940-750=1190, so
            // there is a 90-unit gap and no overlap.
            lblFirma.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[FirmaAdi]"));
            headerBand.Controls.Add(lblFirma);

            // Belge Bilgileri
            XRLabel lblFisNo = new XRLabel { Dpi = repDpi, LocationF = new PointF(kullanilabilirGenislik - 750, 5), SizeF = new SizeF(750, 45), Font = new DevExpress.Drawing.DXFont("Segoe UI", 11.0f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleRight };
            // Concat joins the title and number; for example, a title "FATURA" and number 123 give
            // "FATURA | No: 123".
            lblFisNo.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat([BelgeBasligi], ' | No: ', [FisNo])"));
            headerBand.Controls.Add(lblFisNo);

            // Placed at y=55, just under the title label, which ends at 5+45=50, and right-aligned
            // to the same edge.
            XRLabel lblTarih = new XRLabel { Dpi = repDpi, LocationF = new PointF(kullanilabilirGenislik - 750, 55), SizeF = new SizeF(750, 35), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f), TextAlignment = TextAlignment.MiddleRight };
            lblTarih.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Tarih: ', [Tarih])"));
            headerBand.Controls.Add(lblTarih);

            // Cari Bilgi Kutusu (Kapak Tablosu)
            XRPanel panelCari = new XRPanel { Dpi = repDpi, LocationF = new PointF(0, 105), SizeF = new SizeF(kullanilabilirGenislik, 140), Borders = DevExpress.XtraPrinting.BorderSide.All, BorderColor = Color.FromArgb(220, 220, 220), BackColor = Color.FromArgb(250, 252, 255) };
            headerBand.Controls.Add(panelCari);

            XRLabel lblCariAdi = new XRLabel { Dpi = repDpi, LocationF = new PointF(15, 10), SizeF = new SizeF(1100, 40), Font = new DevExpress.Drawing.DXFont("Segoe UI", 10.0f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleLeft };
            lblCariAdi.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('SAYIN: ', [CariAdi])"));
            panelCari.Controls.Add(lblCariAdi);

            // Width 1940-40=1900 from x=15 ends at 1915, inside the 1940-wide panel. Multiline
            // lets a long address wrap within the 70-unit height, which ends at 125 of the panel's
            // 140.
            XRLabel lblCariAdres = new XRLabel { Dpi = repDpi, LocationF = new PointF(15, 55), SizeF = new SizeF(kullanilabilirGenislik - 40, 70), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f), Multiline = true, TextAlignment = TextAlignment.TopLeft };
            lblCariAdres.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('V.D./No: ', [VergiDairesi], ' / ', [VergiNo], '  |  Tel: ', [Telefon], '  |  Adres: ', [Adres])"));
            panelCari.Controls.Add(lblCariAdres);

            // --- DETAY TABLOSU (A5 DEVEXPRESS DETAIL REPORT KARTOTEK ÜZERİNDEN) ---
            DetailReportBand detailReport = new DetailReportBand { Dpi = repDpi, DataMember = "Kalemler" };
            report.Bands.Add(detailReport);

            // With no group fields set, this group header acts as the column header printed before
            // the item rows of the nested report.
            GroupHeaderBand grpHeader = new GroupHeaderBand { Dpi = repDpi, HeightF = 55f };
            detailReport.Bands.Add(grpHeader);

            XRTable tblHeader = new XRTable { Dpi = repDpi, LocationF = new PointF(0, 5), SizeF = new SizeF(kullanilabilirGenislik, 50), BackColor = Color.FromArgb(31, 78, 121), ForeColor = Color.White, Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold) };
            grpHeader.Controls.Add(tblHeader);

            XRTableRow rowHead = new XRTableRow { Dpi = repDpi };
            tblHeader.Rows.Add(rowHead);

            // Header widths match the detail cell widths one to one (80, 840, 180, 140, 220, 160,
            // 320), so both tables must change together or the columns will stop lining up.
            rowHead.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Sıra", WidthF = 80f, TextAlignment = TextAlignment.MiddleCenter });
            // The 10-unit left padding matches cellUrun so that the header text and the product
            // names start at the same x.
            rowHead.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Ürün / Hizmet Açıklaması", WidthF = 840f, TextAlignment = TextAlignment.MiddleLeft, Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, repDpi) });
            rowHead.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Miktar", WidthF = 180f, TextAlignment = TextAlignment.MiddleRight });
            rowHead.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Birim", WidthF = 140f, TextAlignment = TextAlignment.MiddleCenter });
            rowHead.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Fiyat", WidthF = 220f, TextAlignment = TextAlignment.MiddleRight });
            rowHead.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "KDV", WidthF = 160f, TextAlignment = TextAlignment.MiddleCenter });
            // The 10-unit right padding matches cellTutar so that right-aligned amounts line up
            // with their heading.
            rowHead.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Tutar", WidthF = 320f, TextAlignment = TextAlignment.MiddleRight, Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, repDpi) });

            DetailBand detailBand = new DetailBand { Dpi = repDpi, HeightF = 50f };
            detailReport.Bands.Add(detailBand);

            // Only the bottom border is drawn, which gives a light separator line under each item
            // row instead of a full grid.
            XRTable tblDetail = new XRTable { Dpi = repDpi, LocationF = new PointF(0, 0), SizeF = new SizeF(kullanilabilirGenislik, 50), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f), Borders = DevExpress.XtraPrinting.BorderSide.Bottom, BorderColor = Color.FromArgb(235, 235, 235) };
            detailBand.Controls.Add(tblDetail);

            XRTableRow rowDet = new XRTableRow { Dpi = repDpi };
            tblDetail.Rows.Add(rowDet);

            XRTableCell cellSira = new XRTableCell { Dpi = repDpi, WidthF = 80f, TextAlignment = TextAlignment.MiddleCenter };
            cellSira.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[SiraNo]"));
            rowDet.Cells.Add(cellSira);

            XRTableCell cellUrun = new XRTableCell { Dpi = repDpi, WidthF = 840f, TextAlignment = TextAlignment.MiddleLeft, Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, repDpi) };
            cellUrun.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[UrunAdi]"));
            rowDet.Cells.Add(cellUrun);

            // N2 always shows two decimals with culture-dependent separators; for example, 1234.5
            // prints as "1,234.50" in invariant culture or "1.234,50" in Turkish.
            XRTableCell cellMiktar = new XRTableCell { Dpi = repDpi, WidthF = 180f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2}" };
            cellMiktar.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Miktar]"));
            rowDet.Cells.Add(cellMiktar);

            XRTableCell cellBirim = new XRTableCell { Dpi = repDpi, WidthF = 140f, TextAlignment = TextAlignment.MiddleCenter };
            cellBirim.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Birim]"));
            rowDet.Cells.Add(cellBirim);

            XRTableCell cellFiyat = new XRTableCell { Dpi = repDpi, WidthF = 220f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺" };
            cellFiyat.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[BirimFiyat]"));
            rowDet.Cells.Add(cellFiyat);

            // The rate is printed as a whole number after a percent sign, so 18 gives "%18". A
            // fractional rate such as 0.18 would round to "%0", so KdvOrani must hold the
            // percentage value.
            XRTableCell cellKdv = new XRTableCell { Dpi = repDpi, WidthF = 160f, TextAlignment = TextAlignment.MiddleCenter, TextFormatString = "%{0:0}" };
            cellKdv.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[KdvOrani]"));
            rowDet.Cells.Add(cellKdv);

            // The only bold detail cell, which sets the line total apart. Its padding mirrors the
            // "Tutar" header cell.
            XRTableCell cellTutar = new XRTableCell { Dpi = repDpi, WidthF = 320f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold), Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, repDpi) };
            cellTutar.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Tutar]"));
            rowDet.Cells.Add(cellTutar);

            // --- ALT TOPLAM ALANI ---
            ReportFooterBand footerBand = new ReportFooterBand { Dpi = repDpi, HeightF = 220f };
            report.Bands.Add(footerBand);

            // The label spans x=10 to 1110 and the totals table starts at 1940-700=1240, so the
            // amount text and the table never overlap.
            XRLabel lblYazi = new XRLabel { Dpi = repDpi, LocationF = new PointF(10, 15), SizeF = new SizeF(1100, 35), Font = new DevExpress.Drawing.DXFont("Segoe UI", 9.0f, DevExpress.Drawing.DXFontStyle.Bold) };
            lblYazi.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[YaziylaTutar]"));
            footerBand.Controls.Add(lblYazi);

            // Cell widths 300+400 equal the table's 700, and the table's x plus its width gives
            // exactly 1940, so it ends at the right margin. Its three rows share the 150 height,
            // about 50 each.
            XRTable tblFooter = new XRTable { Dpi = repDpi, LocationF = new PointF(kullanilabilirGenislik - 700, 10), SizeF = new SizeF(700, 150), Font = new DevExpress.Drawing.DXFont("Segoe UI", 9.0f), Borders = DevExpress.XtraPrinting.BorderSide.All, BorderColor = Color.FromArgb(210, 210, 210) };
            footerBand.Controls.Add(tblFooter);

            XRTableRow f1 = new XRTableRow { Dpi = repDpi };
            tblFooter.Rows.Add(f1);
            f1.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Ara Toplam", WidthF = 300f, Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, repDpi) });
            // The value is bound directly from AraToplam; no summary is computed over the items,
            // so the data source must provide the subtotal already calculated.
            var f1C2 = new XRTableCell { Dpi = repDpi, WidthF = 400f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, repDpi) };
            f1C2.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[AraToplam]"));
            f1.Cells.Add(f1C2);

            XRTableRow f2 = new XRTableRow { Dpi = repDpi };
            tblFooter.Rows.Add(f2);
            f2.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Toplam KDV", WidthF = 300f, Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, repDpi) });
            var f2C2 = new XRTableCell { Dpi = repDpi, WidthF = 400f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, repDpi) };
            f2C2.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[ToplamKdv]"));
            f2.Cells.Add(f2C2);

            // Colors and font set on the row pass to its cells, so both cells of the grand-total
            // row get the dark fill and bold white text without setting them per cell.
            XRTableRow f3 = new XRTableRow { Dpi = repDpi, BackColor = Color.FromArgb(31, 78, 121), ForeColor = Color.White, Font = new DevExpress.Drawing.DXFont("Segoe UI", 10.5f, DevExpress.Drawing.DXFontStyle.Bold) };
            tblFooter.Rows.Add(f3);
            f3.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "GENEL TOPLAM", WidthF = 300f, Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, repDpi) });
            var f3C2 = new XRTableCell { Dpi = repDpi, WidthF = 400f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, repDpi) };
            // The grand total also comes straight from NetToplam. Nothing in the template checks
            // that it equals AraToplam plus ToplamKdv.
            f3C2.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[NetToplam]"));
            f3.Cells.Add(f3C2);
        }
    }
}

/*
 * Builds, in code, a thermal roll-paper layout for a warehouse transfer slip on an XtraReport
 * supplied by the caller. The method sets a custom page 800 units wide with 20-unit margins. It
 * then adds bands in this order: margins, an empty detail band, a report header, a detail report
 * over the "Kalemler" collection and a report footer. The header holds the company name, title,
 * slip number, date and both warehouse names; the detail report has a repeating column header and
 * one row per item; the footer has signature blanks. Data fields are filled by expression bindings
 * evaluated at BeforePrint, so this code only shapes the layout and assigns no data.
 */
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Drawing;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        /// <summary>
        /// Every band and control gets repDpi, so the sizes and positions written here use the same
        /// units as the page settings.
        /// </summary>
        private static void OlusturDepoTransferTermal(XtraReport report, float repDpi)
        {
            report.PaperKind = DXPaperKind.Custom;
            report.PageWidth = 800;
            // RollPaper on the next line makes the output one continuous strip instead of
            // fixed-height pages.
            report.PageHeight = 1600;  // Roll paper
            report.RollPaper = true;
            int margin = 20;
            report.Margins = new DevExpress.Drawing.DXMargins(margin, margin, margin, margin);
            // Turns off the designer/preview warning that appears when these narrow margins fall
            // outside the printer's printable area.
            report.ShowPrintMarginsWarning = false;

            // With 20 on each side, 800 - 40 = 760. Every full-width control uses this value so
            // nothing crosses the right margin.
            float contentWidth = 800f - (margin * 2); // 760

            // 1. Bantlar
            TopMarginBand topMargin = new TopMarginBand { Dpi = repDpi, HeightF = 15F };
            BottomMarginBand bottomMargin = new BottomMarginBand { Dpi = repDpi, HeightF = 30F };
            report.Bands.AddRange(new Band[] { topMargin, bottomMargin });

            // At zero height, the master detail band prints nothing per record. All visible
            // content sits in the header, footer and nested detail report.
            DetailBand detail = new DetailBand { Dpi = repDpi, HeightF = 0F };
            report.Bands.Add(detail);

            // 2. Rapor Başlığı
            ReportHeaderBand reportHeader = new ReportHeaderBand { Dpi = repDpi, HeightF = 320F };
            report.Bands.Add(reportHeader);

            XRLabel lblSirket = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 5F),
                SizeF = new SizeF(contentWidth, 40F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 10.5F, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleCenter
            };
            // FirmaAdi is read from the master record when the label prints.
            lblSirket.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[FirmaAdi]"));
            reportHeader.Controls.Add(lblSirket);

            // Dashed separator at y=50, just below the company label, which ends at 5 + 40 = 45.
            XRLine line1 = new XRLine { Dpi = repDpi, LocationF = new PointF(0F, 50F), SizeF = new SizeF(contentWidth, 6F), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            reportHeader.Controls.Add(line1);

            XRLabel lblBaslik = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 60F),
                SizeF = new SizeF(contentWidth, 35F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 11.5F, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleCenter,
                Text = "DEPO TRANSFER FİŞİ"
            };
            reportHeader.Controls.Add(lblBaslik);

            XRLabel lblFisNo = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 100F),
                SizeF = new SizeF(contentWidth, 30F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5F, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleLeft
            };
            // Concat prefixes the bound slip number with a fixed caption, producing one string in
            // a single label.
            lblFisNo.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Fiş No: ', [FisNo])"));
            reportHeader.Controls.Add(lblFisNo);

            XRLabel lblTarih = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 130F),
                SizeF = new SizeF(contentWidth, 30F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5F),
                TextAlignment = TextAlignment.MiddleLeft
            };
            lblTarih.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Tarih: ', [Tarih])"));
            reportHeader.Controls.Add(lblTarih);

            XRLabel lblCikis = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 165F),
                SizeF = new SizeF(contentWidth, 35F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 9F, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleLeft
            };
            // The dotted path reads CikisDepoAdi from the nested DepoTransfer member of the master
            // record.
            lblCikis.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Çıkış Deposu: ', [DepoTransfer.CikisDepoAdi])"));
            reportHeader.Controls.Add(lblCikis);

            XRLabel lblVaris = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 202F),
                SizeF = new SizeF(contentWidth, 35F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 9F, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleLeft
            };
            lblVaris.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Hedef Depo: ', [DepoTransfer.VarisDepoAdi])"));
            reportHeader.Controls.Add(lblVaris);

            // Second separator at y=245. The header's 320 height leaves space below it before the
            // item table starts.
            XRLine line2 = new XRLine { Dpi = repDpi, LocationF = new PointF(0F, 245F), SizeF = new SizeF(contentWidth, 6F), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            reportHeader.Controls.Add(line2);

            // 3. Ürünler
            DetailReportBand detRepLines = new DetailReportBand { Dpi = repDpi, DataMember = "Kalemler" };
            report.Bands.Add(detRepLines);

            // RepeatEveryPage reprints the column captions if the output splits across pages.
            GroupHeaderBand grpLinesHeader = new GroupHeaderBand { Dpi = repDpi, HeightF = 40F, RepeatEveryPage = true };
            detRepLines.Bands.Add(grpLinesHeader);

            XRTable colHeaderTable = new XRTable
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 5F),
                SizeF = new SizeF(contentWidth, 35F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8F, DevExpress.Drawing.DXFontStyle.Bold)
            };
            grpLinesHeader.Controls.Add(colHeaderTable);
            XRTableRow colHeaderRow = new XRTableRow { Dpi = repDpi };
            colHeaderTable.Rows.Add(colHeaderRow);
            // Column widths 460 + 180 + 120 = 760 equal the table width. Keeping them identical to
            // the data row's cells keeps captions aligned over values.
            colHeaderRow.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Ürün Adı", WidthF = 460F, TextAlignment = TextAlignment.MiddleLeft });
            colHeaderRow.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Miktar", WidthF = 180F, TextAlignment = TextAlignment.MiddleRight });
            colHeaderRow.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Birim", WidthF = 120F, TextAlignment = TextAlignment.MiddleCenter });

            DetailBand detailLines = new DetailBand { Dpi = repDpi, HeightF = 45F };
            detRepLines.Bands.Add(detailLines);
            XRTable dataTable = new XRTable
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 2F),
                SizeF = new SizeF(contentWidth, 40F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8F)
            };
            detailLines.Controls.Add(dataTable);
            XRTableRow dataRow = new XRTableRow { Dpi = repDpi };
            dataTable.Rows.Add(dataRow);

            // WordWrap lets long product names break onto more lines within the 460-wide column
            // instead of being cut at the cell edge.
            XRTableCell cellUrunAdi = new XRTableCell { Dpi = repDpi, WidthF = 460F, TextAlignment = TextAlignment.MiddleLeft, WordWrap = true };
            cellUrunAdi.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[UrunAdi]"));
            dataRow.Cells.Add(cellUrunAdi);

            // "{0:0.##}" shows at most two decimals and drops trailing zeros. For example, 3
            // prints as "3", 12.50 as "12.5" and 1.256 as "1.26". The decimal separator follows
            // the current culture.
            XRTableCell cellMiktar = new XRTableCell { Dpi = repDpi, WidthF = 180F, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:0.##}", Font = new DevExpress.Drawing.DXFont("Segoe UI", 8F, DevExpress.Drawing.DXFontStyle.Bold) };
            cellMiktar.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Miktar]"));
            dataRow.Cells.Add(cellMiktar);

            XRTableCell cellBirim = new XRTableCell { Dpi = repDpi, WidthF = 120F, TextAlignment = TextAlignment.MiddleCenter };
            cellBirim.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Birim]"));
            dataRow.Cells.Add(cellBirim);

            // 4. Footer
            ReportFooterBand footerBand = new ReportFooterBand { Dpi = repDpi, HeightF = 180F };
            report.Bands.Add(footerBand);

            XRLine bottomLine = new XRLine { Dpi = repDpi, LocationF = new PointF(0F, 10F), SizeF = new SizeF(contentWidth, 6F), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            footerBand.Controls.Add(bottomLine);

            XRLabel lblImza = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0F, 30F),
                SizeF = new SizeF(contentWidth, 40F),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8F),
                TextAlignment = TextAlignment.MiddleCenter,
                Text = "Sevk Eden: ....................    Teslim Alan: ...................."
            };
            // The signature line is static text. It uses dotted blanks for handwriting and needs
            // no binding.
            footerBand.Controls.Add(lblImza);
        }
    }
}

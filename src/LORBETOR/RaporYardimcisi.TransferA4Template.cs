/*
 * Builds, entirely in code, the A4 layout of a transfer slip between warehouses on a DevExpress
 * report passed in by the caller. The method first fixes the page size and margins. It then adds
 * bands in order: a page counter in the bottom margin, a report header with company data, the slip
 * title box and a shipping and warehouse panel, a nested detail report listing the item rows of
 * Kalemler, and a footer with two signature boxes. No data is read here. Every changing text is an
 * expression evaluated at print time, so the report's data source must expose FirmaAdi, FisNo,
 * Tarih, the DepoTransfer fields, Aciklama and the Kalemler rows. Each control gets the caller's
 * repDpi, so all coordinates are read in the same unit as the page size.
 */
using DevExpress.Drawing;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        // DEPOLAR ARASI TRANSFER FİŞİ (A4)
        private static void OlusturDepoTransferA4(XtraReport report, float repDpi)
        {
            // Width and height are set explicitly alongside the paper kind. 2100 by 2970 keeps the
            // 210 by 297 ratio of A4, and every horizontal position below is laid out against this
            // 2100 width.
            report.PaperKind = DXPaperKind.A4;
            report.PageWidth = 2100;
            report.PageHeight = 2970;
            int ozelMarj = 100;
            report.Margins = new DXMargins(ozelMarj, ozelMarj, ozelMarj, ozelMarj);
            // Suppresses the warning shown when these margins fall outside the printer's printable
            // area.
            report.ShowPrintMarginsWarning = false;

            // Usable width is the 2100 page width minus the 100 left and 100 right margins.
            // Right-aligned controls are placed at contentWidth minus their own width, so they end
            // exactly at the right margin; the margin value and this number must change together.
            float contentWidth = 1900;

            TopMarginBand topBand = new TopMarginBand() { Dpi = repDpi, HeightF = 50 };
            BottomMarginBand bottomBand = new BottomMarginBand() { Dpi = repDpi, HeightF = 60 };
            report.Bands.AddRange(new Band[] { topBand, bottomBand });
            // This band has zero height and no controls. The item rows are printed by the nested
            // detail report further down, so the main report's own detail adds no space between
            // the header and the table.
            DetailBand mainDetailBand = new DetailBand() { Dpi = repDpi, HeightF = 0 };
            report.Bands.Add(mainDetailBand);
            // The counter sits right-aligned from 1600 to 1900. On the second of three pages
            // PageIndex is 1, so it reads "Sayfa: 2 / 3".
            var xrlCurrentPage = new XRLabel() { Dpi = repDpi, LocationF = new PointF(contentWidth - 300, 10), SizeF = new SizeF(300, 40), Font = new DXFont("Segoe UI", 8f), TextAlignment = TextAlignment.MiddleRight };
            // The page index and page count are known only when each page is printed, so the text is
            // set through a PrintOnPage expression rather than a fixed string.
            xrlCurrentPage.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("PrintOnPage", "Text", "Concat('Sayfa: ', ToStr([Arguments.PageIndex] + 1), ' / ', ToStr([Arguments.PageCount]))"));
            bottomBand.Controls.Add(xrlCurrentPage);

            // Height 430 must enclose the lowest child. The transfer panel starts at 175 and is
            // 230 high, ending at 405, so enlarging that panel means enlarging this band.
            ReportHeaderBand header = new ReportHeaderBand() { Dpi = repDpi, HeightF = 430 };
            report.Bands.Add(header);
            // Company name and address take the left 1100 units. The title box starts at 1900 -
            // 750 = 1150, which leaves a 50-unit gap so the two never overlap.
            var xrlFirmaAdi = new XRLabel() { Dpi = repDpi, LocationF = new PointF(0, 10), SizeF = new SizeF(1100, 60), Font = new DXFont("Segoe UI", 15f, DXFontStyle.Bold), ForeColor = Color.FromArgb(31, 78, 121), TextAlignment = TextAlignment.MiddleLeft };
            xrlFirmaAdi.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FirmaAdi]")); header.Controls.Add(xrlFirmaAdi);
            var xrlFirmaAdres = new XRLabel() { Dpi = repDpi, LocationF = new PointF(0, 75), SizeF = new SizeF(1100, 65), Font = new DXFont("Segoe UI", 9f), ForeColor = Color.FromArgb(80, 80, 80), Multiline = true, TextAlignment = TextAlignment.TopLeft };
            // The \n in this C# string becomes a real line break inside the expression literal.
            // Multiline lets the label show the phone and tax line under the address.
            xrlFirmaAdres.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat([FirmaAdres], '\nTel: ', [FirmaTelefon], '  |  ', [FirmaVergiDairesiNo])")); header.Controls.Add(xrlFirmaAdres);

            // Child positions inside this panel are relative to its own corner, so the title label
            // at x 10 lies at 1160 from the left margin.
            var xrPanelBaslik = new XRPanel() { Dpi = repDpi, LocationF = new PointF(contentWidth - 750, 5), SizeF = new SizeF(750, 140), Borders = BorderSide.All, BorderColor = Color.FromArgb(31, 78, 121), BorderWidth = 1 };
            header.Controls.Add(xrPanelBaslik);
            var xrlFisTipi = new XRLabel() { Dpi = repDpi, LocationF = new PointF(10, 8), SizeF = new SizeF(730, 45), Font = new DXFont("Segoe UI", 13f, DXFontStyle.Bold), ForeColor = Color.FromArgb(31, 78, 121), TextAlignment = TextAlignment.MiddleCenter, Text = "DEPOLAR ARASI TRANSFER FİŞİ" };
            xrPanelBaslik.Controls.Add(xrlFisTipi);
            var xrlFisNo = new XRLabel() { Dpi = repDpi, LocationF = new PointF(15, 60), SizeF = new SizeF(720, 35), Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleLeft };
            xrlFisNo.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat('Transfer Fiş No: ', [FisNo])")); xrPanelBaslik.Controls.Add(xrlFisNo);
            var xrlTarih = new XRLabel() { Dpi = repDpi, LocationF = new PointF(15, 95), SizeF = new SizeF(720, 35), Font = new DXFont("Segoe UI", 9f), TextAlignment = TextAlignment.MiddleLeft };
            xrlTarih.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat('Sevk Tarihi: ', [Tarih])")); xrPanelBaslik.Controls.Add(xrlTarih);

            // TRANSFER LOJİSTİK KUTUCUĞU (Tablo ile aynı genişlikte)
            var xrPanelTransferDetay = new XRPanel() { Dpi = repDpi, LocationF = new PointF(0, 175), SizeF = new SizeF(contentWidth, 230), Borders = BorderSide.All, BorderColor = Color.FromArgb(210, 210, 210), BackColor = Color.FromArgb(250, 252, 255) };
            header.Controls.Add(xrPanelTransferDetay);

            var xrlTransInfoHeader = new XRLabel() { Dpi = repDpi, LocationF = new PointF(20, 10), SizeF = new SizeF(800, 35), Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold), ForeColor = Color.FromArgb(31, 78, 121), Text = "SEVK & DEPO BİLGİLERİ" };
            xrPanelTransferDetay.Controls.Add(xrlTransInfoHeader);
            // Departure and destination form two columns, at x 20 and x 940, each 900 wide. The
            // right column therefore ends at 1840 inside the 1900-wide panel.
            var xrlCikisDepo = new XRLabel() { Dpi = repDpi, LocationF = new PointF(20, 48), SizeF = new SizeF(900, 40), Font = new DXFont("Segoe UI", 10.5f, DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleLeft };
            // IsNullOrEmpty treats both null and an empty name as missing, so a transfer without a
            // departure warehouse name prints "Merkez Ana Depo". The destination uses "Hedef Depo"
            // the same way.
            xrlCikisDepo.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat('ÇIKIŞ DEPOSU: ', Iif(IsNullOrEmpty([DepoTransfer.CikisDepoAdi]), 'Merkez Ana Depo', [DepoTransfer.CikisDepoAdi]))"));
            xrPanelTransferDetay.Controls.Add(xrlCikisDepo);
            var xrlVarisDepo = new XRLabel() { Dpi = repDpi, LocationF = new PointF(940, 48), SizeF = new SizeF(900, 40), Font = new DXFont("Segoe UI", 10.5f, DXFontStyle.Bold), ForeColor = Color.FromArgb(0, 100, 0), TextAlignment = TextAlignment.MiddleLeft };
            xrlVarisDepo.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat('HEDEF / VARIŞ DEPOSU: ', Iif(IsNullOrEmpty([DepoTransfer.VarisDepoAdi]), 'Hedef Depo', [DepoTransfer.VarisDepoAdi]))"));
            xrPanelTransferDetay.Controls.Add(xrlVarisDepo);
            var xrlPersonel = new XRLabel() { Dpi = repDpi, LocationF = new PointF(20, 95), SizeF = new SizeF(900, 35), Font = new DXFont("Segoe UI", 9f), TextAlignment = TextAlignment.MiddleLeft };
            xrlPersonel.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat('Sevk Eden: ', [DepoTransfer.SevkEdenPersonel])")); xrPanelTransferDetay.Controls.Add(xrlPersonel);
            var xrlTeslimPersonel = new XRLabel() { Dpi = repDpi, LocationF = new PointF(940, 95), SizeF = new SizeF(900, 35), Font = new DXFont("Segoe UI", 9f), TextAlignment = TextAlignment.MiddleLeft };
            xrlTeslimPersonel.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat('Teslim Alan: ', [DepoTransfer.TeslimAlanPersonel])")); xrPanelTransferDetay.Controls.Add(xrlTeslimPersonel);
            var xrlArac = new XRLabel() { Dpi = repDpi, LocationF = new PointF(20, 135), SizeF = new SizeF(900, 35), Font = new DXFont("Segoe UI", 9f), TextAlignment = TextAlignment.MiddleLeft };
            xrlArac.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat('Araç Plaka: ', [DepoTransfer.AracPlaka], '  |  Şoför: ', [DepoTransfer.SoforAdi])")); xrPanelTransferDetay.Controls.Add(xrlArac);
            // The note spans the panel minus 20 on each side (1900 - 40 = 1860) and ends at 220 of
            // the panel's 230 height.
            var xrlTransNotu = new XRLabel() { Dpi = repDpi, LocationF = new PointF(20, 175), SizeF = new SizeF(contentWidth - 40, 45), Font = new DXFont("Segoe UI", 8.5f), ForeColor = Color.FromArgb(80, 80, 80), Multiline = true, TextAlignment = TextAlignment.TopLeft };
            // The transfer's own note takes priority. Only when it is null or empty does the slip
            // fall back to the top-level Aciklama field.
            xrlTransNotu.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Concat('Transfer Notu: ', Iif(IsNullOrEmpty([DepoTransfer.TransferNotu]), [Aciklama], [DepoTransfer.TransferNotu]))")); xrPanelTransferDetay.Controls.Add(xrlTransNotu);

            // Rows come from the Kalemler member of the data source. Plain field names in the
            // bands inside, such as [SiraNo] and [Miktar], are resolved against each Kalemler row,
            // while the header's DepoTransfer paths are resolved against the top-level record.
            DetailReportBand detailReport = new DetailReportBand() { Dpi = repDpi, DataMember = "Kalemler" };
            report.Bands.Add(detailReport);
            // RepeatEveryPage reprints the column headings at the top of each page when the item
            // list runs over. The table at y 10 with height 65 fills the band's 75 exactly.
            GroupHeaderBand groupHeader = new GroupHeaderBand() { Dpi = repDpi, HeightF = 75, RepeatEveryPage = true };
            detailReport.Bands.Add(groupHeader);
            var xrTableHead = new XRTable() { Dpi = repDpi, LocationF = new PointF(0, 10), SizeF = new SizeF(contentWidth, 65), BackColor = Color.FromArgb(31, 78, 121), ForeColor = Color.White, Font = new DXFont("Segoe UI", 9f, DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleCenter };
            groupHeader.Controls.Add(xrTableHead);
            XRTableRow headerRow = new XRTableRow() { Dpi = repDpi }; xrTableHead.Rows.Add(headerRow);
            // Widths 80 + 280 + 240 + 800 + 160 + 340 add up to 1900, the content width. The data
            // row repeats the same widths in the same order, so a change here must be mirrored
            // there or the columns no longer line up.
            headerRow.Cells.Add(new XRTableCell() { Dpi = repDpi, Text = "Sıra", WidthF = 80 });
            headerRow.Cells.Add(new XRTableCell() { Dpi = repDpi, Text = "Barkod", WidthF = 280 });
            headerRow.Cells.Add(new XRTableCell() { Dpi = repDpi, Text = "Ürün Kodu", WidthF = 240 });
            headerRow.Cells.Add(new XRTableCell() { Dpi = repDpi, Text = "Ürün Adı", WidthF = 800, TextAlignment = TextAlignment.MiddleLeft, Padding = new PaddingInfo(10, 0, 0, 0, repDpi) });
            headerRow.Cells.Add(new XRTableCell() { Dpi = repDpi, Text = "Birim", WidthF = 160 });
            headerRow.Cells.Add(new XRTableCell() { Dpi = repDpi, Text = "Transfer Miktarı", WidthF = 340, TextAlignment = TextAlignment.MiddleRight, Padding = new PaddingInfo(0, 15, 0, 0, repDpi) });

            DetailBand detail = new DetailBand() { Dpi = repDpi, HeightF = 60 };
            detailReport.Bands.Add(detail);
            // Each item gets one row 60 high, separated from the next only by a light bottom
            // border.
            XRTable tableRow = new XRTable() { Dpi = repDpi, LocationF = new PointF(0, 0), SizeF = new SizeF(contentWidth, 60), Font = new DXFont("Segoe UI", 9f), TextAlignment = TextAlignment.MiddleCenter, Borders = BorderSide.Bottom, BorderColor = Color.FromArgb(230, 230, 230) };
            detail.Controls.Add(tableRow);
            XRTableRow fixedRow = new XRTableRow() { Dpi = repDpi }; tableRow.Rows.Add(fixedRow);

            var xrSiraNo = new XRTableCell() { Dpi = repDpi, WidthF = 80 }; xrSiraNo.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SiraNo]")); fixedRow.Cells.Add(xrSiraNo);
            var xrBarkod = new XRTableCell() { Dpi = repDpi, WidthF = 280 }; xrBarkod.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Barkod]")); fixedRow.Cells.Add(xrBarkod);
            var xrUrunKodu = new XRTableCell() { Dpi = repDpi, WidthF = 240 }; xrUrunKodu.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[UrunKodu]")); fixedRow.Cells.Add(xrUrunKodu);
            // WordWrap lets long product names break inside the 800-wide cell. The 10-unit left
            // padding matches the heading cell, so text and heading start at the same x.
            var xrUrunAdi = new XRTableCell() { Dpi = repDpi, WidthF = 800, TextAlignment = TextAlignment.MiddleLeft, Padding = new PaddingInfo(10, 0, 0, 0, repDpi), WordWrap = true }; xrUrunAdi.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[UrunAdi]")); fixedRow.Cells.Add(xrUrunAdi);
            var xrBirim = new XRTableCell() { Dpi = repDpi, WidthF = 160 }; xrBirim.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Birim]")); fixedRow.Cells.Add(xrBirim);
            // N2 prints two decimals with the current culture's separators, so 1234.5 becomes
            // 1,234.50 under an English culture. Right alignment and 15 right padding match the
            // "Transfer Miktarı" heading.
            var xrMiktar = new XRTableCell() { Dpi = repDpi, WidthF = 340, TextAlignment = TextAlignment.MiddleRight, Padding = new PaddingInfo(0, 15, 0, 0, repDpi), TextFormatString = "{0:N2}", Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold) }; xrMiktar.ExpressionBindings.Add(new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Miktar]")); fixedRow.Cells.Add(xrMiktar);

            // The footer prints once after the last item row. Its 320 height holds the signature
            // panel from y 80 to 80 + 180 = 260.
            ReportFooterBand footerBand = new ReportFooterBand() { Dpi = repDpi, HeightF = 320 };
            report.Bands.Add(footerBand);
            // The panel is inset 10 on each side, giving a width of 1900 - 20 = 1880.
            var xrPanelImza = new XRPanel() { Dpi = repDpi, LocationF = new PointF(10, 80), SizeF = new SizeF(contentWidth - 20, 180), Borders = BorderSide.All, BorderColor = Color.FromArgb(220, 220, 220) };
            footerBand.Controls.Add(xrPanelImza);
            var xrlSolImza = new XRLabel() { Dpi = repDpi, LocationF = new PointF(50, 15), SizeF = new SizeF(750, 50), Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold), Text = "Çıkış Yapan Depo / Sevk Eden Personel\n(Kaşe - İmza)", TextAlignment = TextAlignment.MiddleCenter, Multiline = true };
            xrPanelImza.Controls.Add(xrlSolImza);
            // Relative to the panel, this label starts at 1900 - 850 = 1050 and ends at 1800,
            // while the left one spans 50 to 800. Both texts contain \n, so Multiline must stay on
            // for the stamp line to appear.
            var xrlSagImza = new XRLabel() { Dpi = repDpi, LocationF = new PointF(contentWidth - 850, 15), SizeF = new SizeF(750, 50), Font = new DXFont("Segoe UI", 9.5f, DXFontStyle.Bold), Text = "Hedef Depo / Teslim Alan Yetkili\n(Kaşe - İmza)", TextAlignment = TextAlignment.MiddleCenter, Multiline = true };
            xrPanelImza.Controls.Add(xrlSagImza);
        }
    }
}

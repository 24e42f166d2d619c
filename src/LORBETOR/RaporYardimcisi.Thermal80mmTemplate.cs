/*
 * Builds an 80 mm thermal-receipt layout into a caller-supplied DevExpress report, setting its
 * custom page geometry and adding its bands and controls in place. The data is bound later: each
 * control carries an expression binding that fills its text at BeforePrint from fields such as
 * FirmaAdi, FisNo or NetToplam. Header fields and footer totals come from the report's own data
 * source. Line items come from its Kalemler member through a detail report band. Everything is
 * positioned against one content width, cw, so the table columns, rules and labels line up edge to
 * edge.
 */
using DevExpress.Drawing.Printing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Drawing;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        /// <summary>
        /// Mutates the given report and returns nothing. repDpi is copied onto every band and
        /// control so their positions and sizes use the same resolution as the caller's report.
        /// </summary>
        private static void OlusturTermal80mm(XtraReport report, float repDpi)
        {
            report.PaperKind = DXPaperKind.Custom;
            report.PageWidth = 800;
            report.PageHeight = 2200;
            // The same margin value is applied to all four sides and also fixes the content width
            // below.
            int m = 40;
            report.Margins = new DevExpress.Drawing.DXMargins(m, m, m, m);
            // Turns off the designer and print warning that would otherwise fire for this narrow
            // custom page and its margins.
            report.ShowPrintMarginsWarning = false;
            // Content width is the page width minus both side margins: 800 - 40 - 40 = 720. Every
            // full-width control and the sum of the table columns must stay at this value.
            float cw = 720f;

            var th = new TopMarginBand { Dpi = repDpi, HeightF = 20 };
            var bh = new BottomMarginBand { Dpi = repDpi, HeightF = 20 };
            report.Bands.AddRange(new Band[] { th, bh });

            // The main detail band is empty with zero height, so the base data source adds no
            // per-row output. Item rows come only from the Kalemler detail report below.
            var detail = new DetailBand { Dpi = repDpi, HeightF = 0 };
            report.Bands.Add(detail);

            // A height of 360 leaves room for the lowest header control, the rule at 300 with
            // height 8, which ends at 308.
            var rh = new ReportHeaderBand { Dpi = repDpi, HeightF = 360 };
            report.Bands.Add(rh);

            var lblFirma = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0, 10),
                SizeF = new SizeF(cw, 55),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 12, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleCenter
            };
            // The binding is evaluated at BeforePrint and writes the field value into Text, so the
            // label has no static text of its own.
            lblFirma.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[FirmaAdi]"));
            rh.Controls.Add(lblFirma);

            var lblAdres = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0, 70),
                SizeF = new SizeF(cw, 70),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 7.5f),
                Multiline = true,
                TextAlignment = TextAlignment.MiddleCenter
            };
            // The expression contains a real newline character from the C# string, and Multiline
            // lets the label break there. The address therefore prints on one line and "Tel: ..."
            // on the next.
            lblAdres.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat([FirmaAdres], '\nTel: ', [FirmaTelefon])"));
            rh.Controls.Add(lblAdres);

            var xr1 = new XRLine { Dpi = repDpi, LocationF = new PointF(0, 145), SizeF = new SizeF(cw, 8), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            rh.Controls.Add(xr1);

            var lblBaslik = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0, 158),
                SizeF = new SizeF(cw, 45),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 10.5f, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleCenter
            };
            // Falls back to the fixed title when BelgeBasligi is null or an empty string, so the
            // title line is never blank.
            lblBaslik.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Iif(IsNullOrEmpty([BelgeBasligi]), 'BİLGİ FİŞİ', [BelgeBasligi])"));
            rh.Controls.Add(lblBaslik);

            var lblFisDate = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0, 210),
                SizeF = new SizeF(cw, 35),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8),
                TextAlignment = TextAlignment.MiddleLeft
            };
            lblFisDate.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Fiş No: ', [FisNo], '  |  ', [Tarih])"));
            rh.Controls.Add(lblFisDate);

            var lblMusteri = new XRLabel
            {
                Dpi = repDpi,
                LocationF = new PointF(0, 250),
                SizeF = new SizeF(cw, 45),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleLeft
            };
            lblMusteri.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Müşteri: ', [CariAdi])"));
            rh.Controls.Add(lblMusteri);

            var xr2 = new XRLine { Dpi = repDpi, LocationF = new PointF(0, 300), SizeF = new SizeF(cw, 8), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            rh.Controls.Add(xr2);

            // Iterates the Kalemler collection of the data source, printing its detail band once
            // for each item.
            var dr = new DetailReportBand { Dpi = repDpi, DataMember = "Kalemler" };
            report.Bands.Add(dr);

            // Holds the column titles for the item table, which are static text rather than bound
            // fields.
            var gh = new GroupHeaderBand { Dpi = repDpi, HeightF = 45 };
            dr.Bands.Add(gh);

            var tblHd = new XRTable { Dpi = repDpi, LocationF = new PointF(0, 0), SizeF = new SizeF(cw, 42), Font = new DevExpress.Drawing.DXFont("Segoe UI", 7.5f, DevExpress.Drawing.DXFontStyle.Bold) };
            gh.Controls.Add(tblHd);
            var trHd = new XRTableRow { Dpi = repDpi };
            tblHd.Rows.Add(trHd);
            // Header cell widths 320 + 110 + 130 + 160 = 720 match cw and the data row widths
            // below. Change them together or the columns will drift apart.
            trHd.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Ürün", WidthF = 320, TextAlignment = TextAlignment.MiddleLeft });
            trHd.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Miktar", WidthF = 110, TextAlignment = TextAlignment.MiddleCenter });
            trHd.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Fiyat", WidthF = 130, TextAlignment = TextAlignment.MiddleRight });
            trHd.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Tutar", WidthF = 160, TextAlignment = TextAlignment.MiddleRight });

            var db = new DetailBand { Dpi = repDpi, HeightF = 45 };
            dr.Bands.Add(db);

            var t = new XRTable { Dpi = repDpi, LocationF = new PointF(0, 0), SizeF = new SizeF(cw, 42), Font = new DevExpress.Drawing.DXFont("Segoe UI", 7.5f) };
            db.Controls.Add(t);
            var r = new XRTableRow { Dpi = repDpi };
            t.Rows.Add(r);

            // WordWrap lets long product names wrap inside the fixed 320-wide column instead of
            // being cut off or spilling over.
            var c1 = new XRTableCell { Dpi = repDpi, WidthF = 320, TextAlignment = TextAlignment.MiddleLeft, WordWrap = true };
            c1.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[UrunAdi]"));
            r.Cells.Add(c1);

            // The "0.##" format drops trailing zeros, so 2.50 prints as "2.5" and 3 prints as "3",
            // keeping up to two decimals.
            var c2 = new XRTableCell { Dpi = repDpi, WidthF = 110, TextAlignment = TextAlignment.MiddleCenter, TextFormatString = "{0:0.##}" };
            c2.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Miktar]"));
            r.Cells.Add(c2);

            // N2 gives two fixed decimals with group separators, for example 1234.5 becomes
            // "1,234.50" under a culture that uses those separators.
            var c3 = new XRTableCell { Dpi = repDpi, WidthF = 130, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2}" };
            c3.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[BirimFiyat]"));
            r.Cells.Add(c3);

            // The line total uses the same N2 format plus a lira sign and is bolded to stand out
            // from the unit price.
            var c4 = new XRTableCell { Dpi = repDpi, WidthF = 160, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Font = new DevExpress.Drawing.DXFont("Segoe UI", 7.5f, DevExpress.Drawing.DXFontStyle.Bold) };
            c4.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Tutar]"));
            r.Cells.Add(c4);

            // The footer prints once after all items. A height of 340 contains its lowest control,
            // the thank-you label at 250 with height 35, which ends at 285.
            var rf = new ReportFooterBand { Dpi = repDpi, HeightF = 340 };
            report.Bands.Add(rf);

            var xr3 = new XRLine { Dpi = repDpi, LocationF = new PointF(0, 10), SizeF = new SizeF(cw, 8), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            rf.Controls.Add(xr3);

            var lblAraToplam = new XRLabel { Dpi = repDpi, LocationF = new PointF(0, 30), SizeF = new SizeF(cw, 35), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8f), TextAlignment = TextAlignment.MiddleRight };
            // FormatString is applied inside the expression because the label mixes literal text
            // with the number, so a TextFormatString on the control would not fit here.
            lblAraToplam.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Ara Toplam: ', FormatString('{0:N2} ₺', [AraToplam]))"));
            rf.Controls.Add(lblAraToplam);

            var lblKDV = new XRLabel { Dpi = repDpi, LocationF = new PointF(0, 70), SizeF = new SizeF(cw, 35), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8f), TextAlignment = TextAlignment.MiddleRight };
            lblKDV.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('KDV Toplam: ', FormatString('{0:N2} ₺', [ToplamKdv]))"));
            rf.Controls.Add(lblKDV);

            var xr4 = new XRLine { Dpi = repDpi, LocationF = new PointF(0, 115), SizeF = new SizeF(cw, 8), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            rf.Controls.Add(xr4);

            // The grand total uses the largest font in the layout and is centered, set off by
            // dashed rules above and below.
            var lblGenel = new XRLabel { Dpi = repDpi, LocationF = new PointF(0, 130), SizeF = new SizeF(cw, 60), Font = new DevExpress.Drawing.DXFont("Segoe UI", 13, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleCenter };
            lblGenel.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('GENEL TOPLAM: ', FormatString('{0:N2} ₺', [NetToplam]))"));
            rf.Controls.Add(lblGenel);

            var xr5 = new XRLine { Dpi = repDpi, LocationF = new PointF(0, 200), SizeF = new SizeF(cw, 8), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            rf.Controls.Add(xr5);

            // Both closing labels use fixed Text with no binding, so they print identically on
            // every receipt.
            var lblMaliDeger = new XRLabel { Dpi = repDpi, LocationF = new PointF(0, 215), SizeF = new SizeF(cw, 30), Font = new DevExpress.Drawing.DXFont("Segoe UI", 7.5f, DevExpress.Drawing.DXFontStyle.Italic), TextAlignment = TextAlignment.MiddleCenter, Text = "MALİ DEĞERİ YOKTUR - BİLGİ FİŞİDİR" };
            rf.Controls.Add(lblMaliDeger);

            var lblTesekkur = new XRLabel { Dpi = repDpi, LocationF = new PointF(0, 250), SizeF = new SizeF(cw, 35), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = TextAlignment.MiddleCenter, Text = "Bizi Tercih Ettiğiniz İçin Teşekkür Ederiz!" };
            rf.Controls.Add(lblTesekkur);
        }
    }
}

/*
 * Builds a receipt layout for roll-paper thermal printing on a DevExpress XtraReport that the
 * caller passes in. It sets a custom page size and equal margins, then adds empty margin bands, a
 * zero-height detail band, a report header with company, slip, party and amount details, and a
 * report footer with a description and a signature line. All variable text comes from expression
 * bindings that are evaluated at BeforePrint against the report's data source, including nested
 * Dekont fields. The method binds no data source itself. Every control gets repDpi and sits at
 * absolute coordinates across the printable width.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
       
        /// <summary>
        /// Changes the given report in place and only adds bands and controls. It removes nothing
        /// already present, so the report is expected to lack these bands before the call.
        /// </summary>
        private static void OlusturTermalDekont(XtraReport report, float repDpi)
        {
            report.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            report.PageWidth = 800;
            report.PageHeight = 1600;
            // With roll paper, the report prints as one continuous page whose length follows its
            // content, so the 1600 height acts as a design-time size rather than a cut length.
            report.RollPaper = true;
            int marjin = 20;
            report.Margins = new DevExpress.Drawing.DXMargins(marjin, marjin, marjin, marjin);
            report.ShowPrintMarginsWarning = false;

            // Printable width is the page width minus the left and right margins: 800 - 2 * 20 =
            // 760. Every control uses this width, so each spans edge to edge between the margins.
            // If PageWidth changes, the literal 800 here must change with it.
            float secSeritGenisligi = 800.0f - (marjin * 2); // 760 float

            // --- HEADER ---
            DevExpress.XtraReports.UI.TopMarginBand topMargin = new TopMarginBand() { Dpi = repDpi, HeightF = 15.0f };
            DevExpress.XtraReports.UI.BottomMarginBand bottomMargin = new BottomMarginBand() { Dpi = repDpi, HeightF = 30.0f };
            report.Bands.AddRange(new Band[] { topMargin, bottomMargin });

            // A zero-height detail band with no controls means nothing repeats per record. All
            // visible content lives in the report header and footer, which print once.
            DevExpress.XtraReports.UI.DetailBand detailBand = new DetailBand() { Dpi = repDpi, HeightF = 0f };
            report.Bands.Add(detailBand);

            // The header height has to reach the lowest control: the last dashed line sits at 415
            // and is 6 high, so it ends at 421, inside 460.
            DevExpress.XtraReports.UI.ReportHeaderBand reportHeader = new ReportHeaderBand() { Dpi = repDpi, HeightF = 460 };
            report.Bands.Add(reportHeader);

            // Firma Unvanı
            XRLabel lblFirma = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 5), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 40), Font = new DevExpress.Drawing.DXFont("Segoe UI", 10.5f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter };
            // The label's text is replaced at BeforePrint with the FirmaAdi field of the current
            // data row.
            lblFirma.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[FirmaAdi]"));
            reportHeader.Controls.Add(lblFirma);

            // Firma Adres ve Telefon
            XRLabel lblAdres = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 48), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 45), Font = new DevExpress.Drawing.DXFont("Segoe UI", 7.5f), Multiline = true, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter };
            // The '\n' inside the expression puts the phone number on a second line. Multiline
            // lets that break show within the 45-unit-high label.
            lblAdres.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat([FirmaAdres], '\nTel: ', [FirmaTelefon])"));
            reportHeader.Controls.Add(lblAdres);

            // Üst Çizgi
            XRLine ustCizgi = new XRLine() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 98), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 6), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            reportHeader.Controls.Add(ustCizgi);

            // "TAHSILAT / ODEME MAKBUZU" Başlığı
            XRLabel lblBaslik = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 108), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 42), Font = new DevExpress.Drawing.DXFont("Segoe UI", 11.5f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter };
            // A null or empty Dekont.MakbuzTipi falls back to the fixed title. Any other value
            // replaces the title entirely.
            lblBaslik.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Iif(IsNullOrEmpty([Dekont.MakbuzTipi]), 'TAHSİLAT / ÖDEME MAKBUZU', [Dekont.MakbuzTipi])"));
            reportHeader.Controls.Add(lblBaslik);

            // Fiş No
            XRLabel lblFisNo = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 155), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 30), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft };
            // Header rows are stacked by hand: this label spans 155 to 185, and the date label
            // starts exactly at 185. Moving one control means shifting the ones below it.
            lblFisNo.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Makbuz No: ', [FisNo])"));
            reportHeader.Controls.Add(lblFisNo);

            // Tarih
            XRLabel lblTarih = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 185), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 30), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft };
            lblTarih.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Tarih: ', [Tarih])"));
            reportHeader.Controls.Add(lblTarih);

            // Cari / Muhatap Ünvanı
            XRLabel lblCari = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 218), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 45), Font = new DevExpress.Drawing.DXFont("Segoe UI", 9.5f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Multiline = true };
            // Counterparty names get 45 units and Multiline so a long name can wrap onto a second
            // line. The label ends at 263, just above the cash/bank row at 265.
            lblCari.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Muhatap: ', [CariAdi])"));
            reportHeader.Controls.Add(lblCari);

            // Kasa/Banka Adı
            XRLabel lblKasa = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 265), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 30), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8f), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft };
            lblKasa.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Kasa/Banka: ', [Dekont.KasaBankaAdi])"));
            reportHeader.Controls.Add(lblKasa);

            // Alt Çizgi
            XRLine altCizgi = new XRLine() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 300), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 6), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            reportHeader.Controls.Add(altCizgi);

            // Odenen Tutar (çok büyük / bold)
            XRLabel lblTutar = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 312), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 60), Font = new DevExpress.Drawing.DXFont("Segoe UI", 15f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter };
            // N2 gives two decimal places with group separators, taken from the culture in effect,
            // and the lira sign is appended. For example, 1234.5 prints as 1,234.50 ₺ under a
            // culture that uses commas for grouping.
            lblTutar.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "FormatString('{0:N2} ₺', [NetToplam])"));
            reportHeader.Controls.Add(lblTutar);

            // Yazıyla
            XRLabel lblYaziyla = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 375), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 35), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8f, DevExpress.Drawing.DXFontStyle.Italic), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter };
            // The amount in words comes straight from the YaziylaTutar field. Nothing here derives
            // it from NetToplam, so the two values agree only if the data source keeps them in
            // step.
            lblYaziyla.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[YaziylaTutar]"));
            reportHeader.Controls.Add(lblYaziyla);

            // Alt Çizgi 2
            XRLine altCizgi2 = new XRLine() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 415), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 6), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            reportHeader.Controls.Add(altCizgi2);

            // --- FOOTER ---
            DevExpress.XtraReports.UI.ReportFooterBand reportFooter = new ReportFooterBand() { Dpi = repDpi, HeightF = 260f };
            report.Bands.Add(reportFooter);

            // Açıklama
            XRLabel lblAciklama = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 10), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 55), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8f), Multiline = true, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft };
            // Top-left alignment keeps multi-line descriptions reading from the first line in the
            // 55-unit box.
            lblAciklama.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Aciklama]"));
            reportFooter.Controls.Add(lblAciklama);

            // Ayırıcı
            XRLine aciklamaCizgi = new XRLine() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 75), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 6), LineStyle = DevExpress.Drawing.DXDashStyle.Dash };
            reportFooter.Controls.Add(aciklamaCizgi);

            // İmza Satırı 1
            XRLabel lblImza1 = new XRLabel() { Dpi = repDpi, LocationF = new System.Drawing.PointF(0, 100), SizeF = new System.Drawing.SizeF(secSeritGenisligi, 40), Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, Text = "Tahsil Eden / Düzenleyen\n(Kaşe - İmza)" };

            // This is the only control with fixed text instead of a binding. Its top at 100 leaves
            // a gap below the separator, which ends at 81.
            reportFooter.Controls.Add(lblImza1);

        }



    }
}

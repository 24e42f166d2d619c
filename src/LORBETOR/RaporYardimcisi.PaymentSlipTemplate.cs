/*
 * Builds an A5 landscape account-slip layout in code on an XtraReport passed in by the caller.
 * OlusturDekont fills the report in a fixed order. First come the page setup, the margin bands and
 * an empty detail band. Then comes a report header with firm, banner and account blocks, followed
 * by a nested detail report that prints one table row per item of the Kalemler member. Last is a
 * report footer with the amount in words, a note, signature boxes and a totals table. No values
 * are computed here: every shown value comes from an expression binding evaluated at BeforePrint,
 * so each field name used in the expressions has to exist in the data source the caller attaches.
 */
using DevExpress.Data.Filtering;
using DevExpress.Drawing.Printing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Drawing;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        /// <summary>
        /// Cari Hesap Dekontu - A5 yatay (banner + cari blok + tutar kutusu)
        /// </summary>
        private static void OlusturDekont(XtraReport report, float repDpi)
        {
            // A5 is 210 by 148 mm, and with Landscape set the long side runs across. The values
            // 2100 by 1480 match those sides at ten units per millimetre, and every coordinate
            // below is laid out on that scale.
            report.PaperKind = DXPaperKind.A5;
            report.Landscape = true;
            report.PageWidth = 2100;
            report.PageHeight = 1480;

            // The same margin is used on all four sides. The left and right pair take 160 of the
            // 2100 width, which leaves the 1940 held in W.
            int marj = 80;
            report.Margins = new DevExpress.Drawing.DXMargins(marj, marj, marj, marj);
            // Suppresses the warning shown when the margins fall outside the printer's printable
            // area.
            report.ShowPrintMarginsWarning = false;

            // W is the usable width. Right-aligned blocks are placed at W minus their own width,
            // so their right edge lands exactly on the right margin.
            float W = 1940f;

            var topMargin = new TopMarginBand { Dpi = repDpi, HeightF = 40f };
            var botMargin = new BottomMarginBand { Dpi = repDpi, HeightF = 50f };
            report.Bands.Add(topMargin);
            report.Bands.Add(botMargin);

            // The main detail band has zero height and no controls, so the master row prints
            // nothing here; all visible content comes from the header, the nested Kalemler band
            // and the footer.
            var detailBand = new DetailBand { Dpi = repDpi, HeightF = 0f };
            report.Bands.Add(detailBand);

            // -------- BASLIK (ReportHeaderBand) --------
            var header = new ReportHeaderBand { Dpi = repDpi, HeightF = 330f };
            // The header is 330 high. Its last block, the account box, ends at 145 + 165 = 310,
            // leaving 20 of space above the item table.
            report.Bands.Add(header);
            
            // --- FİRMA BİLGİLERİ (Banner) ---
            var lblFirma = new XRLabel {
                Dpi = repDpi,
                LocationF = new PointF(0, 5),
                SizeF = new SizeF(1100f, 55f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 14f, DevExpress.Drawing.DXFontStyle.Bold),
                ForeColor = Color.FromArgb(31, 78, 121),
                TextAlignment = TextAlignment.MiddleLeft
            };
            // The firm fields are read from the master row. The left column is 1100 wide and ends
            // 80 units before the banner, which starts at 1180.
            lblFirma.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[FirmaAdi]"));
            header.Controls.Add(lblFirma);

            var lblFirmaAlt = new XRLabel {
                Dpi = repDpi,
                LocationF = new PointF(0, 62f),
                SizeF = new SizeF(1100f, 65f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f),
                ForeColor = Color.FromArgb(80, 80, 80),
                Multiline = true,
                TextAlignment = TextAlignment.TopLeft
            };
            // The '\n' inside the C# string is a real line break in the expression text, and
            // Multiline lets the label render it, so the address sits on the first line and phone
            // and tax office on the second.
            lblFirmaAlt.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat([FirmaAdres], '\nTel: ', [FirmaTelefon], '  |  ', [FirmaVergiDairesiNo])"));
            header.Controls.Add(lblFirmaAlt);

            // Banner Panel (Cari Hesap Dekontu)
            var bannerPanel = new XRPanel {
                Dpi = repDpi,
                LocationF = new PointF(W - 760f, 5),
                SizeF = new SizeF(760f, 125f),
                Borders = BorderSide.All, BorderColor = Color.FromArgb(31, 78, 121), BorderWidth = 1f
            };
            // The banner starts at W - 760 = 1180, so its 760 width ends at the right margin. The
            // labels added to it use coordinates relative to the panel.
            header.Controls.Add(bannerPanel);
            
            var lblBaslik = new XRLabel {
                Dpi = repDpi,
                LocationF = new PointF(10, 6),
                SizeF = new SizeF(740f, 42f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 12f, DevExpress.Drawing.DXFontStyle.Bold),
                ForeColor = Color.FromArgb(31, 78, 121),
                TextAlignment = TextAlignment.MiddleCenter
            };
            // Falls back to the fixed title when BelgeBasligi is null or empty, so the banner
            // title is never blank; any other value replaces the title entirely.
            lblBaslik.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Iif(IsNullOrEmpty([BelgeBasligi]), 'CARİ İŞLEM / TAHSİLAT DEKONTU', [BelgeBasligi])"));
            bannerPanel.Controls.Add(lblBaslik);

            // The title, number and date rows occupy 6–48, 52–84 and 86–118 inside the 125-high
            // panel, so they stack without overlapping.
            var lblFisNo = new XRLabel {
                Dpi = repDpi,
                LocationF = new PointF(15, 52),
                SizeF = new SizeF(730f, 32f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 9.5f, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleLeft
            };
            lblFisNo.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('Dekont / İşlem No: ', [FisNo])"));
            bannerPanel.Controls.Add(lblFisNo);

            var lblTarih = new XRLabel {
                Dpi = repDpi,
                LocationF = new PointF(15, 86),
                SizeF = new SizeF(730f, 32f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 9f),
                TextAlignment = TextAlignment.MiddleLeft
            };
            // No format string is set here, so the date appears in the text form that Concat gives
            // the field.
            lblTarih.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('İşlem Tarihi: ', [Tarih])"));
            bannerPanel.Controls.Add(lblTarih);

            // Cari Bilgileri Kutusu
            var cariBox = new XRPanel {
                Dpi = repDpi,
                LocationF = new PointF(0, 145),
                SizeF = new SizeF(W, 165f),
                Borders = BorderSide.All, BorderColor = Color.FromArgb(210, 210, 210),
                BackColor = Color.FromArgb(250, 252, 255)
            };
            // The account box spans the full width W. Its labels sit 15 in from the left and are W
            // - 30 wide, which keeps a 15 inset on both sides.
            header.Controls.Add(cariBox);

            var lblCariBaslik = new XRLabel {
                Dpi = repDpi, LocationF = new PointF(15, 8), SizeF = new SizeF(800f, 32f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f, DevExpress.Drawing.DXFontStyle.Bold),
                ForeColor = Color.FromArgb(31, 78, 121),
                Text = "CARİ HESAP / MUHATAP BİLGİLERİ"
            };
            cariBox.Controls.Add(lblCariBaslik);

            var lblCariAd = new XRLabel {
                Dpi = repDpi,
                LocationF = new PointF(15, 42),
                SizeF = new SizeF(W - 30, 45f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 11f, DevExpress.Drawing.DXFontStyle.Bold),
                TextAlignment = TextAlignment.MiddleLeft
            };
            // The code is appended in parentheses only when CariKodu is non-empty. For example,
            // name ABC with code C01 prints "ABC  (C01)", and with no code it prints just "ABC".
            lblCariAd.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat([CariAdi], Iif(IsNullOrEmpty([CariKodu]), '', Concat('  (', [CariKodu], ')')))"));
            cariBox.Controls.Add(lblCariAd);

            var lblCariDetay = new XRLabel {
                Dpi = repDpi,
                LocationF = new PointF(15, 92),
                SizeF = new SizeF(W - 30, 62f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 8.5f),
                Multiline = true,
                TextAlignment = TextAlignment.TopLeft
            };
            // Tax data and phone go on one line and the address on a second, through the embedded
            // line break that Multiline renders.
            lblCariDetay.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "Concat('V.D./No: ', [VergiDairesi], ' / ', [VergiNo], '  |  Tel: ', [Telefon], '\nAdres: ', [Adres])"));
            cariBox.Controls.Add(lblCariDetay);

            // -------- KALEMLER (DetailReport) --------
            var detailReport = new DetailReportBand { Dpi = repDpi, DataMember = "Kalemler" };
            // DataMember names the child collection this nested band walks. dBand below prints
            // once per item in that collection, and the group header table is drawn above those
            // rows.
            report.Bands.Add(detailReport);

            var gHeader = new GroupHeaderBand { Dpi = repDpi, HeightF = 60f };
            detailReport.Bands.Add(gHeader);

            // The header table and the data table both span W and use the same column widths and
            // paddings, so each heading lines up over its values.
            var tHeader = new XRTable { Dpi = repDpi, LocationF = new PointF(0, 5), SizeF = new SizeF(W, 55f), BackColor = Color.FromArgb(31, 78, 121), ForeColor = Color.White, Font = new DevExpress.Drawing.DXFont("Segoe UI", 9f, DevExpress.Drawing.DXFontStyle.Bold) };
            gHeader.Controls.Add(tHeader);

            var rH = new XRTableRow { Dpi = repDpi };
            tHeader.Rows.Add(rH);

            // Sutun genislikleri (toplam 1940)
            rH.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "İşlem Yönü", WidthF = 240f, TextAlignment = TextAlignment.MiddleCenter });
            // The description heading gets the same 10 left padding as its data cell, and the
            // numeric headings get right padding that matches their right-aligned values.
            rH.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "İşlem / Hareket Açıklaması", WidthF = 800f, TextAlignment = TextAlignment.MiddleLeft, Padding = new PaddingInfo(10, 0, 0, 0, repDpi) });
            rH.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Miktar", WidthF = 180f, TextAlignment = TextAlignment.MiddleRight, Padding = new PaddingInfo(0, 10, 0, 0, repDpi) });
            rH.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Birim Tutar", WidthF = 240f, TextAlignment = TextAlignment.MiddleRight, Padding = new PaddingInfo(0, 10, 0, 0, repDpi) });
            rH.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "KDV", WidthF = 140f, TextAlignment = TextAlignment.MiddleCenter });
            rH.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Toplam Tutar", WidthF = 340f, TextAlignment = TextAlignment.MiddleRight, Padding = new PaddingInfo(0, 15, 0, 0, repDpi) });

            // Each item row is 65 high, the same as its table, so consecutive rows stack without
            // gaps.
            var dBand = new DetailBand { Dpi = repDpi, HeightF = 65f };
            detailReport.Bands.Add(dBand);

            // Borders on every side give each item row its own light grey box.
            var tData = new XRTable { Dpi = repDpi, LocationF = new PointF(0, 0), SizeF = new SizeF(W, 65f), Font = new DevExpress.Drawing.DXFont("Segoe UI", 9.5f), Borders = BorderSide.All, BorderColor = Color.FromArgb(220, 220, 220) };
            dBand.Controls.Add(tData);

            var rD = new XRTableRow { Dpi = repDpi };
            tData.Rows.Add(rD);

            var cDir = new XRTableCell { Dpi = repDpi, WidthF = 240f, TextAlignment = TextAlignment.MiddleCenter, Font = new DevExpress.Drawing.DXFont("Segoe UI", 9.5f, DevExpress.Drawing.DXFontStyle.Bold) };
            // The first column sits under the direction heading and shows UrunKodu, centred and in
            // bold.
            cDir.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[UrunKodu]"));
            rD.Cells.Add(cDir);

            // WordWrap lets long UrunAdi text wrap inside the 800-wide cell instead of running
            // past it.
            var cIs = new XRTableCell { Dpi = repDpi, WidthF = 800f, TextAlignment = TextAlignment.MiddleLeft, Padding = new PaddingInfo(10, 0, 0, 0, repDpi), WordWrap = true };
            cIs.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[UrunAdi]"));
            rD.Cells.Add(cIs);

            // The quantity format adds group separators and up to five decimals, dropping trailing
            // zeros. For example, 1234.5 shows as 1,234.5 and 3 shows as 3, with separators
            // following the current culture.
            var cMik = new XRTableCell { Dpi = repDpi, WidthF = 180f, TextAlignment = TextAlignment.MiddleRight, Padding = new PaddingInfo(0, 10, 0, 0, repDpi), TextFormatString = "{0:#,##0.#####}" };
            cMik.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Miktar]"));
            rD.Cells.Add(cMik);

            // N2 gives two decimals with group separators and then appends the lira sign, so 1500
            // becomes 1,500.00 ₺.
            var cBir = new XRTableCell { Dpi = repDpi, WidthF = 240f, TextAlignment = TextAlignment.MiddleRight, Padding = new PaddingInfo(0, 10, 0, 0, repDpi), TextFormatString = "{0:N2} ₺" };
            cBir.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[BirimFiyat]"));
            rD.Cells.Add(cBir);

            // The percent sign is literal text placed before a whole-number rate. A rate of 18
            // prints as %18, and a fractional rate is rounded to no decimals.
            var cKdvR = new XRTableCell { Dpi = repDpi, WidthF = 140f, TextAlignment = TextAlignment.MiddleCenter, TextFormatString = "%{0:0}" };
            cKdvR.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[KdvOrani]"));
            rD.Cells.Add(cKdvR);

            // The line total gets a larger bold font and 15 right padding, matching its heading
            // cell.
            var cTop = new XRTableCell { Dpi = repDpi, WidthF = 340f, TextAlignment = TextAlignment.MiddleRight, Padding = new PaddingInfo(0, 15, 0, 0, repDpi), TextFormatString = "{0:N2} ₺", Font = new DevExpress.Drawing.DXFont("Segoe UI", 10f, DevExpress.Drawing.DXFontStyle.Bold) };
            cTop.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Tutar]"));
            rD.Cells.Add(cTop);

            // -------- DİPNOTLAR --------
            var fBand = new ReportFooterBand { Dpi = repDpi, HeightF = 360f };
            // The footer prints once after all item rows. It is 360 high and holds a left stack
            // 1150 wide (from 10 to 1160) with the totals table on the right.
            report.Bands.Add(fBand);

            // Yaziyla Tutar
            var lblTutarYazi = new XRLabel {
                Dpi = repDpi, LocationF = new PointF(10, 15), SizeF = new SizeF(1150f, 40f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 9.5f, DevExpress.Drawing.DXFontStyle.Bold), ForeColor = Color.FromArgb(40, 40, 40)
            };
            // YaziylaTutar is shown exactly as supplied; no number-to-words conversion happens in
            // this layout.
            lblTutarYazi.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[YaziylaTutar]"));
            fBand.Controls.Add(lblTutarYazi);

            // Aciklama
            var lblAciklama = new XRLabel {
                Dpi = repDpi, LocationF = new PointF(10, 60), SizeF = new SizeF(1150f, 75f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 9f), ForeColor = Color.FromArgb(60, 60, 60),
                Multiline = true
            };
            // Multiline with a 75 height gives the note room for several lines below the
            // amount-in-words text.
            lblAciklama.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[Aciklama]"));
            fBand.Controls.Add(lblAciklama);

            // Imza Alanlari
            var imzaPanel = new XRPanel {
                Dpi = repDpi, LocationF = new PointF(10, 155), SizeF = new SizeF(1150f, 165f),
                Borders = BorderSide.All, BorderColor = Color.FromArgb(220, 220, 220)
            };
            // The signature panel starts at 155 and ends at 320, inside the 360-high footer.
            fBand.Controls.Add(imzaPanel);

            // Sol - Duzenleyen
            var lblSol = new XRLabel {
                Dpi = repDpi, LocationF = new PointF(30, 15), SizeF = new SizeF(480, 40f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 9f, DevExpress.Drawing.DXFontStyle.Bold), Text = "Düzenleyen / Tahsil Eden (Kaşe - İmza)", TextAlignment = TextAlignment.MiddleCenter
            };
            imzaPanel.Controls.Add(lblSol);

            // Sag - Muhatap
            var lblSag = new XRLabel {
                Dpi = repDpi, LocationF = new PointF(630, 15), SizeF = new SizeF(480, 40f),
                Font = new DevExpress.Drawing.DXFont("Segoe UI", 9f, DevExpress.Drawing.DXFontStyle.Bold), Text = "Muhatap / Ödeyen - Teslim Alan (İmza)", TextAlignment = TextAlignment.MiddleCenter
            };
            // The two captions, at 30–510 and 630–1110, split the 1150-wide panel into left and
            // right halves. Their text ends at 55, leaving about 110 blank beneath for stamps and
            // signatures.
            imzaPanel.Controls.Add(lblSag);

            // Toplam Kutusu Sag Altta
            var tToplam = new XRTable { Dpi = repDpi, LocationF = new PointF(W - 720f, 15), SizeF = new SizeF(720f, 180f), Font = new DevExpress.Drawing.DXFont("Segoe UI", 9.5f), Borders = BorderSide.All, BorderColor = Color.FromArgb(210, 210, 210) };
            // The totals table starts at W - 720 = 1220 and ends at the right margin, 60 units
            // clear of the left stack. Its three rows share the 180 height.
            fBand.Controls.Add(tToplam);

            var rAra = new XRTableRow { Dpi = repDpi };
            tToplam.Rows.Add(rAra);
            rAra.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "Net Tutar", WidthF = 320f, Padding = new PaddingInfo(12, 0, 0, 0, repDpi), TextAlignment = TextAlignment.MiddleLeft });
            // The amount is the second cell of its row, so Cells[1] can only receive the binding
            // after both Add calls. Indexing Cells[1] before the second Add would be out of range.
            rAra.Cells.Add(new XRTableCell { Dpi = repDpi, WidthF = 400f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Padding = new PaddingInfo(0, 12, 0, 0, repDpi) }); rAra.Cells[1].ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[AraToplam]"));

            var rKdv = new XRTableRow { Dpi = repDpi };
            tToplam.Rows.Add(rKdv);
            rKdv.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "KDV Tutarı", WidthF = 320f, Padding = new PaddingInfo(12, 0, 0, 0, repDpi), TextAlignment = TextAlignment.MiddleLeft });
            rKdv.Cells.Add(new XRTableCell { Dpi = repDpi, WidthF = 400f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Padding = new PaddingInfo(0, 12, 0, 0, repDpi) }); rKdv.Cells[1].ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[ToplamKdv]"));

            // Font and colours set on the row carry down to both of its cells, so the final total
            // row prints white on the banner blue.
            var rNet = new XRTableRow { Dpi = repDpi, BackColor = Color.FromArgb(31, 78, 121), ForeColor = Color.White, Font = new DevExpress.Drawing.DXFont("Segoe UI", 11f, DevExpress.Drawing.DXFontStyle.Bold) };
            tToplam.Rows.Add(rNet);
            rNet.Cells.Add(new XRTableCell { Dpi = repDpi, Text = "İŞLEM TUTARI", WidthF = 320f, Padding = new PaddingInfo(12, 0, 0, 0, repDpi), TextAlignment = TextAlignment.MiddleLeft });
            // NetToplam, like AraToplam and ToplamKdv, is bound directly and not summed from the
            // item rows here, so the three totals have to already agree with the items in the
            // data.
            rNet.Cells.Add(new XRTableCell { Dpi = repDpi, WidthF = 400f, TextAlignment = TextAlignment.MiddleRight, TextFormatString = "{0:N2} ₺", Padding = new PaddingInfo(0, 12, 0, 0, repDpi) }); rNet.Cells[1].ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[NetToplam]"));
        }
    }
}

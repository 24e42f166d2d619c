/*
 * Turns a DevExpress grid into either a file or a print preview. Both paths render the grid in
 * landscape through a PrintingSystem and a PrintableComponentLink, with a bold page header.
 * ExportGrid asks for a target with a SaveFileDialog, builds a title from the default file name
 * plus today's date, writes the format picked by the dialog's filter index, then opens the written
 * file through the shell. Yazdir sets grid lines and fonts, and shows a ribbon preview with a date
 * and page-count footer. Both first call FormatlaSayisalKolonlar, which sets display formats on
 * the live columns, so the on-screen grid keeps those formats afterwards.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraGrid;

namespace LORBETOR._4
{
    public static class GridExportYardimcisi
    {
        public static void ExportGrid(GridControl gridControl, string defaultFileName)
        {
            // Runs before the dialog opens, so the entry is written even when the user cancels.
            Logger.Kaydet("Ekran Görüntüleme", "Raporlar / Listeler", $"'{defaultFileName}' belgesi dışa aktarıldı.");
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // FilterIndex is 1-based and follows this order: 1 is xlsx, 2 csv, 3 txt, 4 xml, 5
                // html, 6 pdf. Reordering this string changes which branch of the switch below
                // runs.
                dialog.Filter = "Excel Çalışma Kitabı (*.xlsx)|*.xlsx|Excel Uyumlu (CSV) (*.csv)|*.csv|Metin Belgesi (TXT) (*.txt)|*.txt|XML Dosyası (XML) (*.xml)|*.xml|Web Sayfası (HTML) (*.html)|*.html|PDF Belgesi (PDF) (*.pdf)|*.pdf";
                dialog.FileName = defaultFileName;

                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                try
                {
                    // When MainView is some other view type, print options and column formats are
                    // left alone and the export still goes ahead.
                    GridView view = gridControl.MainView as GridView;
                    if (view != null)
                    {
                        view.OptionsPrint.AutoWidth = true;
                        view.OptionsPrint.UsePrintStyles = true;
                        // Makes a bold copy of the current print header font, keeping its family
                        // and size.
                        view.AppearancePrint.HeaderPanel.Font = new Font(
                            view.AppearancePrint.HeaderPanel.Font,
                            FontStyle.Bold
                        );

                        FormatlaSayisalKolonlar(view);
                    }
  
                    // Strips a trailing underscore plus eight digits, then turns the remaining
                    // underscores into spaces. For example, "StokListe_12345678" becomes
                    // "StokListe".
                    string cleanBaslik = System.Text.RegularExpressions.Regex.Replace(defaultFileName, @"_\d{8}$", "").Replace("_", " ");
                    // Puts a space at each lowercase-to-uppercase boundary and upper-cases the
                    // result. "StokListe" becomes "STOK LISTE", so the final title is "STOK LISTE
                    // - " followed by today's date as dd.MM.yyyy.
                    cleanBaslik = System.Text.RegularExpressions.Regex.Replace(cleanBaslik, @"([a-z])([A-Z])", "$1 $2").ToUpper();
                    string formattedDate = DateTime.Now.ToString("dd.MM.yyyy");
                    string finalTitle = $"{cleanBaslik} - {formattedDate}";

                    using (PrintingSystem ps = new PrintingSystem())
                    using (PrintableComponentLink link = new PrintableComponentLink(ps))
                    {
                        link.Component = gridControl;
                        link.Landscape = true;

                        PageHeaderArea header = new PageHeaderArea();
                        header.Content.Add(finalTitle);
                        header.Font = new Font("Tahoma", 16F, FontStyle.Bold);
                        header.LineAlignment = BrickAlignment.Center;

                        // A null footer area means exported files have no page footer, unlike the
                        // preview in Yazdir.
                        link.PageHeaderFooter = new PageHeaderFooter(header, null);

                        // The export calls below write this built document, so it must be created
                        // before any of them.
                        link.CreateDocument();

                        switch (dialog.FilterIndex)
                        {
                            case 1:
                                link.ExportToXlsx(dialog.FileName);
                                break;

                            case 2:
                                link.ExportToCsv(dialog.FileName);
                                break;

                            case 3:
                                link.ExportToText(dialog.FileName);
                                break;

                            case 4:
                                // XML skips the link and writes the bound DataTable directly, so
                                // the header and display formats do not apply. With any other
                                // DataSource type this case writes nothing.
                                if (gridControl.DataSource is DataTable dt)
                                {
                                    dt.WriteXml(dialog.FileName);
                                }
                                else if (gridControl.DataSource is DataView dv)
                                {
                                    // Writes the whole underlying table, including rows the
                                    // DataView filters out.
                                    dv.Table.WriteXml(dialog.FileName);
                                }
                                break;

                            case 5:
                                link.ExportToHtml(dialog.FileName);
                                break;

                            case 6:
                                link.ExportToPdf(dialog.FileName);
                                break;
                        }
                    }

                    // UseShellExecute makes the OS open the file with whatever program is tied to
                    // its extension.
                    Process.Start(new ProcessStartInfo(dialog.FileName)
                    {
                        UseShellExecute = true
                    });

                }
                catch (Exception ex)
                {
                    // Any failure from formatting, building, writing or opening ends here as a
                    // message box; nothing more is logged.
                    MessageBox.Show(
                        $"Dışa aktarılırken bir hata oluştu: {ex.Message}",
                        "Hata",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                }
            }
        }

        /// <summary>
        /// Returns silently if either the control or the view is null. Unlike ExportGrid, it uses
        /// the title exactly as given, with no date appended, and it replaces the fonts outright
        /// instead of deriving them.
        /// </summary>
        public static void Yazdir(GridControl gc, GridView gv, string baslik)
        {
            if (gv == null || gc == null) return;

            gv.OptionsPrint.AutoWidth = true;
            gv.OptionsPrint.UsePrintStyles = true;
            gv.OptionsPrint.PrintHorzLines = true;
            gv.OptionsPrint.PrintVertLines = true;

            gv.AppearancePrint.HeaderPanel.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            gv.AppearancePrint.Row.Font = new Font("Segoe UI", 9F);

            FormatlaSayisalKolonlar(gv);

            // Logged once, before the preview opens; the same entry covers both opening and
            // closing.
            Logger.Kaydet("Önizleme Görüntülendi", "Raporlar / Listeler", $"'{baslik}' belgesi için önizleme açıldı/kapatıldı.");

            using (PrintingSystem ps = new PrintingSystem())
            using (PrintableComponentLink link = new PrintableComponentLink(ps))
            {
                link.Component = gc;
                link.Landscape = true;

                PageHeaderArea rptHeader = new PageHeaderArea();
                rptHeader.Content.Add(baslik);
                rptHeader.Font = new Font("Segoe UI", 15F, FontStyle.Bold);
                rptHeader.LineAlignment = BrickAlignment.Center;

                // The three entries fill the left, middle and right footer sections. The empty
                // middle entry pushes the page counter to the right-hand section.
                PageFooterArea rptFooter = new PageFooterArea();
                rptFooter.Content.Add("[Date Printed]");
                rptFooter.Content.Add("");
                rptFooter.Content.Add("[Page # of Pages #]");
                rptFooter.Font = new Font("Segoe UI", 8.5F);

                link.PageHeaderFooter = new PageHeaderFooter(rptHeader, rptFooter);

                link.CreateDocument();

                // The dialog is modal, so the using blocks dispose the printing objects only after
                // the preview closes.
                link.ShowRibbonPreviewDialog(gc.LookAndFeel);
            }
        }


        /// <summary>
        /// Public, and also called by both methods above. It changes only DisplayFormat and touches
        /// no data.
        /// </summary>
        public static void FormatlaSayisalKolonlar(GridView gv)
        {
            if (gv == null) return;

            foreach (GridColumn col in gv.Columns)
            {

                // Lower-cased with invariant rules so that the name checks below ignore case.
                string cName = col.FieldName.ToLowerInvariant();

                // A column qualifies by a floating or decimal type, or by a money-like word in its
                // field name. An int column whose name contains none of these words is left
                // unchanged.
                if (col.ColumnType == typeof(decimal) || col.ColumnType == typeof(double) || col.ColumnType == typeof(float) ||
                    cName.Contains("bakiye") || cName.Contains("tutar") || cName.Contains("borc") || cName.Contains("borç") ||
                    cName.Contains("alacak") || cName.Contains("limiti") || cName.Contains("fiyat") || cName.Contains("toplam"))
                {
                    // Inside the money branch, count-like names get no decimals. For example, a
                    // decimal "StokMiktari" contains "miktar" and gets N0, while "ToplamTutar"
                    // gets N2. Numeric formats overwrite any earlier format.
                    if (cName.Contains("adet") || cName.Contains("miktar") || cName.Contains("sayisi") || cName.Contains("sayısı") || cName.Contains("sırano") || cName.Contains("sirano"))
                    {
                        col.DisplayFormat.FormatType = FormatType.Numeric;
                        col.DisplayFormat.FormatString = "N0";
                    }
                    else
                    {
                        col.DisplayFormat.FormatType = FormatType.Numeric;
                        col.DisplayFormat.FormatString = "N2";
                    }
                }
                else if (col.ColumnType == typeof(DateTime) || cName.Contains("tarih"))
                {
                    // Keeps a date format that was already set and fills one in only when none
                    // exists.
                    if (string.IsNullOrEmpty(col.DisplayFormat.FormatString))
                    {
                        col.DisplayFormat.FormatType = FormatType.DateTime;
                        col.DisplayFormat.FormatString = "dd.MM.yyyy";
                    }
                }
            }
        }
    }
}

// Stand-in for DevExpress (not served here): prints a plain page through System.Drawing.Printing and shows it in a preview window. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Native
{
    internal static class PlainPrinter
    {
        /// <summary>
        /// Sends the page to the printer. With no printer installed, or an unknown printer name, it
        /// throws an InvalidOperationException with a readable message; callers catch and report it.
        /// </summary>
        public static void Print(PlainDocument doc, PrinterSettings settings, string printerName = null)
        {
            EnsureAnyPrinter();
            var ps = settings ?? new PrinterSettings();
            if (!string.IsNullOrEmpty(printerName))
            {
                // Mono fails inside the setter for a printer it does not know, so the name is checked first.
                if (!PrinterSettings.InstalledPrinters.Cast<string>().Any(p => string.Equals(p, printerName, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException("'" + printerName + "' yazıcısı bulunamadı veya kullanılamıyor.");
                ps.PrinterName = printerName;
            }
            EnsurePrinter(ps);

            using (var pd = new PrintDocument())
            {
                pd.PrinterSettings = ps;
                pd.DocumentName = string.IsNullOrEmpty(doc.Title) ? "Belge" : doc.Title;
                pd.DefaultPageSettings.Landscape = doc.Landscape;
                var lines = doc.ToLines();
                int next = 0, page = 0, pages = 0;
                using (var font = new Font(FontFamily.GenericMonospace, 9f))
                using (var headFont = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold))
                using (var footFont = new Font(FontFamily.GenericSansSerif, 7.5f))
                {
                    pd.BeginPrint += (s, e) => { next = 0; page = 0; pages = 0; };
                    pd.PrintPage += (s, e) =>
                    {
                        var g = e.Graphics;
                        var area = e.MarginBounds;
                        float lineH = font.GetHeight(g);
                        float headH = doc.HeaderLines.Count * headFont.GetHeight(g) + (doc.HeaderLines.Count > 0 ? lineH : 0);
                        float footH = doc.FooterLines.Count > 0 ? footFont.GetHeight(g) + lineH : 0;
                        int perPage = Math.Max(1, (int)((area.Height - headH - footH) / lineH));
                        if (pages == 0) pages = Math.Max(1, (lines.Count + perPage - 1) / perPage);
                        page++;

                        float y = area.Top;
                        foreach (var h in doc.HeaderLines)
                        {
                            g.DrawString(PlainDocument.FillPlaceholders(h, page, pages), headFont, Brushes.Black, area.Left, y);
                            y += headFont.GetHeight(g);
                        }
                        if (doc.HeaderLines.Count > 0) y += lineH;

                        var fmt = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter };
                        for (int i = 0; i < perPage && next < lines.Count; i++, next++)
                        {
                            g.DrawString(lines[next], font, Brushes.Black, new RectangleF(area.Left, y, area.Width, lineH), fmt);
                            y += lineH;
                        }

                        if (doc.FooterLines.Count > 0)
                        {
                            string foot = string.Join("   ", doc.FooterLines.Select(f => PlainDocument.FillPlaceholders(f, page, pages)).Where(f => f.Length > 0));
                            g.DrawString(foot, footFont, Brushes.Black, area.Left, area.Bottom - footFont.GetHeight(g));
                        }
                        e.HasMorePages = next < lines.Count;
                    };
                    pd.Print();
                }
            }
        }

        /// <summary>Asks for the printer in the standard print dialog, then prints. Returns false when the user cancels.</summary>
        public static bool PrintWithDialog(PlainDocument doc, PrinterSettings settings, IWin32Window owner)
        {
            var ps = settings ?? new PrinterSettings();
            EnsureAnyPrinter();
            using (var dlg = new PrintDialog { PrinterSettings = ps, UseEXDialog = true, AllowSomePages = false })
            {
                if ((owner != null ? dlg.ShowDialog(owner) : dlg.ShowDialog()) != DialogResult.OK) return false;
                Print(doc, dlg.PrinterSettings);
                return true;
            }
        }

        private static void EnsureAnyPrinter()
        {
            int count = 0;
            try { count = PrinterSettings.InstalledPrinters.Count; } catch { count = 0; }
            if (count == 0)
                throw new InvalidOperationException("Sistemde kurulu bir yazıcı bulunamadı; belge yazdırılamadı.");
        }

        private static void EnsurePrinter(PrinterSettings ps)
        {
            EnsureAnyPrinter();
            bool valid;
            try { valid = ps.IsValid; } catch { valid = false; }
            if (!valid)
                throw new InvalidOperationException("'" + ps.PrinterName + "' yazıcısı bulunamadı veya kullanılamıyor.");
        }
    }

    /// <summary>Preview window: the page as text, with print and export buttons.</summary>
    internal sealed class PlainPreviewForm : Form
    {
        private readonly PlainDocument _doc;
        private readonly PrinterSettings _settings;

        public PlainPreviewForm(PlainDocument doc, PrinterSettings settings)
        {
            _doc = doc;
            _settings = settings;
            Text = "Baskı Önizleme" + (string.IsNullOrEmpty(doc.Title) ? "" : " - " + doc.Title);
            Size = new Size(900, 700);
            StartPosition = FormStartPosition.CenterParent;
            KeyPreview = true;

            var text = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                BackColor = Color.White,
                Font = new Font(FontFamily.GenericMonospace, 10f),
                Text = doc.ToText().Replace("\r\n", "\n").Replace("\n", Environment.NewLine)
            };

            var bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            bar.Items.Add(new ToolStripButton("Yazdır...", null, (s, e) => Yazdir()));
            bar.Items.Add(new ToolStripButton("PDF Olarak Kaydet...", null, (s, e) => DisaAktar(true)));
            bar.Items.Add(new ToolStripButton("Dışa Aktar...", null, (s, e) => DisaAktar(false)));
            bar.Items.Add(new ToolStripSeparator());
            bar.Items.Add(new ToolStripButton("Kapat", null, (s, e) => Close()));

            Controls.Add(text);
            Controls.Add(bar);
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            // The text box gets focus on opening; nothing is selected so the page reads plainly.
            Shown += (s, e) => { text.SelectionStart = 0; text.SelectionLength = 0; };
        }

        private void Yazdir()
        {
            try
            {
                PlainPrinter.PrintWithDialog(_doc, _settings, this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Yazdırma sırasında hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DisaAktar(bool sadecePdf)
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = sadecePdf
                    ? "PDF Belgesi (*.pdf)|*.pdf"
                    : "PDF Belgesi (*.pdf)|*.pdf|Excel Çalışma Kitabı (*.xlsx)|*.xlsx|CSV (*.csv)|*.csv|Web Sayfası (*.html)|*.html|Metin Belgesi (*.txt)|*.txt";
                // A title such as "Tahsilat/Ödeme" holds characters a file name can't.
                sfd.FileName = string.IsNullOrEmpty(_doc.Title) ? "Belge" : System.Text.RegularExpressions.Regex.Replace(_doc.Title, @"[\\/:*?""<>|\x00-\x1f]", "_");
                if (sfd.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    string ext = System.IO.Path.GetExtension(sfd.FileName).ToLowerInvariant();
                    // A name that ends in a date ("… 13.12.2026") has ".2026" for an extension, so the dialog adds none:
                    // the chosen type's goes on.
                    if (!new[] { ".pdf", ".xlsx", ".csv", ".html", ".htm", ".txt" }.Contains(ext))
                        sfd.FileName += ext = sfd.Filter.Split('|')[sfd.FilterIndex * 2 - 1].Substring(1);
                    switch (ext)
                    {
                        case ".xlsx": _doc.WriteXlsx(sfd.FileName); break;
                        case ".csv": _doc.WriteCsv(sfd.FileName); break;
                        case ".html":
                        case ".htm": _doc.WriteHtml(sfd.FileName); break;
                        case ".txt": _doc.WriteText(sfd.FileName); break;
                        default: _doc.WritePdf(sfd.FileName); break;
                    }
                    MessageBox.Show(this, "Belge kaydedildi: " + sfd.FileName, "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Dışa aktarılırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>Shows the preview; modal when asked, otherwise it stays open beside the caller.</summary>
        public static void Show(PlainDocument doc, PrinterSettings settings, bool modal, IWin32Window owner = null)
        {
            var f = new PlainPreviewForm(doc, settings);
            if (modal)
            {
                using (f)
                {
                    if (owner != null) f.ShowDialog(owner); else f.ShowDialog();
                }
            }
            else
            {
                f.Show();
            }
        }
    }
}

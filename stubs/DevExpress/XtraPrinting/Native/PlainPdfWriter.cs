// Stand-in for DevExpress (not served here): writes a plain page as a small PDF by hand (text lines in Courier, Turkish letters through a Windows-1254 style encoding). Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DevExpress.XtraPrinting.Native
{
    internal static class PlainPdfWriter
    {
        private const float Margin = 40f;

        public static void Write(PlainDocument doc, string path)
        {
            // The page is always A4 in points (595 by 842), only turned on its side for Landscape.
            // DevExpress PDF export uses the page size and margins set on the document.
            float pageW = doc.Landscape ? 842f : 595f;
            float pageH = doc.Landscape ? 595f : 842f;
            float usableW = pageW - 2 * Margin;

            // The PDF holds only the plain text lines, in one Courier size, with long lines cut at
            // a fixed character count. DevExpress PDF export draws the report layout with the
            // report's own fonts.
            List<string> body = doc.ToLines();
            int longest = Math.Max(1, body.Select(l => l.Length).DefaultIfEmpty(1).Max());
            // Courier is 0.6 em wide; the size shrinks (down to 5 pt) so the longest line fits.
            float size = Math.Max(5f, Math.Min(9f, usableW / (0.6f * longest)));
            float leading = size * 1.25f;
            int perLine = Math.Max(10, (int)(usableW / (0.6f * size)));

            var wrapped = new List<string>();
            foreach (var l in body)
            {
                if (l.Length <= perLine) { wrapped.Add(l); continue; }
                for (int i = 0; i < l.Length; i += perLine)
                    wrapped.Add(l.Substring(i, Math.Min(perLine, l.Length - i)));
            }

            float headerH = doc.HeaderLines.Count * 16f + (doc.HeaderLines.Count > 0 ? 8f : 0f);
            float footerH = doc.FooterLines.Any(f => !string.IsNullOrEmpty(f)) ? 20f : 0f;
            int linesPerPage = Math.Max(1, (int)((pageH - 2 * Margin - headerH - footerH) / leading));
            int pages = Math.Max(1, (wrapped.Count + linesPerPage - 1) / linesPerPage);

            var contents = new List<string>();
            for (int p = 0; p < pages; p++)
            {
                var sb = new StringBuilder();
                float y = pageH - Margin;
                foreach (var h in doc.HeaderLines)
                {
                    y -= 14f;
                    sb.Append("BT /F2 12 Tf ").Append(N(Margin)).Append(' ').Append(N(y)).Append(" Td (")
                      .Append(Esc(PlainDocument.FillPlaceholders(h, p + 1, pages))).Append(") Tj ET\n");
                    y -= 2f;
                }
                if (doc.HeaderLines.Count > 0) y -= 8f;

                sb.Append("BT /F1 ").Append(N(size)).Append(" Tf ").Append(N(leading)).Append(" TL ")
                  .Append(N(Margin)).Append(' ').Append(N(y - size)).Append(" Td\n");
                foreach (var l in wrapped.Skip(p * linesPerPage).Take(linesPerPage))
                    sb.Append('(').Append(Esc(l)).Append(") Tj T*\n");
                sb.Append("ET\n");

                var footer = string.Join("   ", doc.FooterLines.Select(f => PlainDocument.FillPlaceholders(f, p + 1, pages)).Where(f => f.Length > 0));
                if (footer.Length > 0)
                    sb.Append("BT /F1 8 Tf ").Append(N(Margin)).Append(' ').Append(N(Margin - 10f)).Append(" Td (")
                      .Append(Esc(footer)).Append(") Tj ET\n");
                contents.Add(sb.ToString());
            }

            var objects = new List<string>();
            // 1 catalog, 2 pages, 3 regular font, 4 bold font, then page/content pairs.
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            var kids = string.Join(" ", Enumerable.Range(0, pages).Select(i => (5 + i * 2) + " 0 R"));
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
            const string enc = "<< /Type /Encoding /BaseEncoding /WinAnsiEncoding /Differences [208 /Gbreve 221 /Idotaccent 222 /Scedilla 240 /gbreve 253 /dotlessi 254 /scedilla] >>";
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding " + enc + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding " + enc + " >>");
            for (int p = 0; p < pages; p++)
            {
                int contentId = 6 + p * 2;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + N(pageW) + " " + N(pageH) + "] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + contentId + " 0 R >>");
                byte[] data = Encode(contents[p]);
                objects.Add("<< /Length " + data.Length + " >>\nstream\n" + contents[p] + "\nendstream");
            }

            using (var ms = new MemoryStream())
            {
                var offsets = new List<long>();
                WriteRaw(ms, "%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(ms.Position);
                    WriteRaw(ms, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = ms.Position;
                var x = new StringBuilder();
                x.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
                foreach (var o in offsets) x.Append(o.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
                x.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
                WriteRaw(ms, x.ToString());
                File.WriteAllBytes(path, ms.ToArray());
            }
        }

        private static string N(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);

        /// <summary>Text already mapped to one byte per char (see Map); parentheses and backslashes escaped.</summary>
        private static string Esc(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in Map(s ?? ""))
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Maps Unicode text to the byte codes of the font encoding (Latin-1 plus the six Turkish letters).</summary>
        private static string Map(string s)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case 'Ğ': sb.Append((char)208); continue;
                    case 'İ': sb.Append((char)221); continue;
                    case 'Ş': sb.Append((char)222); continue;
                    case 'ğ': sb.Append((char)240); continue;
                    case 'ı': sb.Append((char)253); continue;
                    case 'ş': sb.Append((char)254); continue;
                    case '₺': sb.Append("TL"); continue;
                    case '€': sb.Append((char)128); continue;
                    case '\t': sb.Append("    "); continue;
                }
                // Any other character outside printable ASCII and Latin-1 prints as '?', because
                // the two standard fonts are referenced but not embedded. DevExpress embeds the
                // fonts it uses, so such characters keep their glyphs.
                if (c >= 32 && c < 127) sb.Append(c);
                else if (c >= 160 && c <= 255 && c != 208 && c != 221 && c != 222 && c != 240 && c != 253 && c != 254) sb.Append(c);
                else sb.Append('?');
            }
            return sb.ToString();
        }

        private static byte[] Encode(string s)
        {
            var b = new byte[s.Length];
            for (int i = 0; i < s.Length; i++) b[i] = (byte)s[i];
            return b;
        }

        private static void WriteRaw(Stream st, string s)
        {
            var b = Encode(s);
            st.Write(b, 0, b.Length);
        }
    }
}

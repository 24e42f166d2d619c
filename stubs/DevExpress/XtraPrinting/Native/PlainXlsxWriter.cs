// Stand-in for DevExpress (not served here): writes a plain page as a minimal .xlsx (one sheet, inline strings and numbers) packed in a stored zip written by hand. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;

namespace DevExpress.XtraPrinting.Native
{
    internal static class PlainXlsxWriter
    {
        public static void Write(PlainDocument doc, string path)
        {
            var sheet = new StringBuilder();
            sheet.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
            sheet.Append("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            int r = 0;
            foreach (var h in doc.HeaderLines)
                AppendRow(sheet, ++r, new List<string> { PlainDocument.FillPlaceholders(h, 1, 1) }, null, true);
            foreach (var row in doc.Rows)
            {
                if (row.Kind == PlainRowKind.Separator) continue;
                AppendRow(sheet, ++r, row.Cells, row.Values, row.Kind == PlainRowKind.Header);
            }
            sheet.Append("</sheetData></worksheet>");

            var files = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("[Content_Types].xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
                    "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>" +
                    "<Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/></Types>"),
                new KeyValuePair<string, string>("_rels/.rels",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
                new KeyValuePair<string, string>("xl/workbook.xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                    "<sheets><sheet name=\"" + SheetName(doc.Title) + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
                new KeyValuePair<string, string>("xl/_rels/workbook.xml.rels",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/>" +
                    "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles\" Target=\"styles.xml\"/></Relationships>"),
                // Style 0 is plain, style 1 is bold (header rows).
                new KeyValuePair<string, string>("xl/styles.xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">" +
                    "<fonts count=\"2\"><font><sz val=\"10\"/><name val=\"Arial\"/></font><font><b/><sz val=\"10\"/><name val=\"Arial\"/></font></fonts>" +
                    "<fills count=\"2\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill></fills>" +
                    "<borders count=\"1\"><border><left/><right/><top/><bottom/><diagonal/></border></borders>" +
                    "<cellStyleXfs count=\"1\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\"/></cellStyleXfs>" +
                    "<cellXfs count=\"2\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\"/><xf numFmtId=\"0\" fontId=\"1\" fillId=\"0\" borderId=\"0\" xfId=\"0\" applyFont=\"1\"/></cellXfs>" +
                    "</styleSheet>"),
                new KeyValuePair<string, string>("xl/worksheets/sheet1.xml", sheet.ToString())
            };
            StoredZip.Write(path, files);
        }

        private static string SheetName(string title)
        {
            string s = string.IsNullOrWhiteSpace(title) ? "Sayfa1" : title;
            foreach (char c in "[]:*?/\\") s = s.Replace(c, ' ');
            if (s.Length > 31) s = s.Substring(0, 31);
            return SecurityElement.Escape(s.Trim().Length == 0 ? "Sayfa1" : s.Trim());
        }

        private static void AppendRow(StringBuilder sb, int r, List<string> cells, List<object> values, bool bold)
        {
            sb.Append("<row r=\"").Append(r).Append("\">");
            for (int i = 0; i < cells.Count; i++)
            {
                string refName = ColumnName(i) + r;
                object v = values != null && i < values.Count ? values[i] : null;
                string style = bold ? " s=\"1\"" : "";
                if (!bold && IsNumber(v))
                {
                    sb.Append("<c r=\"").Append(refName).Append('"').Append(style).Append("><v>")
                      .Append(Convert.ToDecimal(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)).Append("</v></c>");
                }
                else if (!string.IsNullOrEmpty(cells[i]))
                {
                    sb.Append("<c r=\"").Append(refName).Append("\" t=\"inlineStr\"").Append(style).Append("><is><t xml:space=\"preserve\">")
                      .Append(XmlText(cells[i])).Append("</t></is></c>");
                }
            }
            sb.Append("</row>");
        }

        private static bool IsNumber(object v)
        {
            return v is int || v is long || v is short || v is byte || v is decimal || v is double || v is float;
        }

        private static string XmlText(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in SecurityElement.Escape(s) ?? "")
                if (c == '\t' || c == '\n' || c == '\r' || c >= 0x20) sb.Append(c);
            return sb.ToString();
        }

        private static string ColumnName(int index)
        {
            string name = "";
            index++;
            while (index > 0)
            {
                int m = (index - 1) % 26;
                name = (char)('A' + m) + name;
                index = (index - 1) / 26;
            }
            return name;
        }
    }

    /// <summary>A zip archive whose entries are stored without compression (enough for small office files).</summary>
    internal static class StoredZip
    {
        private static uint[] _crcTable;

        public static void Write(string path, List<KeyValuePair<string, string>> files)
        {
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (var w = new BinaryWriter(fs))
            {
                var central = new List<Tuple<byte[], uint, int, uint>>();
                foreach (var f in files)
                {
                    byte[] name = Encoding.UTF8.GetBytes(f.Key);
                    byte[] data = new UTF8Encoding(false).GetBytes(f.Value);
                    uint crc = Crc32(data);
                    uint offset = (uint)fs.Position;
                    w.Write(0x04034b50u); w.Write((ushort)20); w.Write((ushort)0x0800); w.Write((ushort)0);
                    w.Write((ushort)0); w.Write((ushort)0x21); // time 00:00, date 1980-01-01
                    w.Write(crc); w.Write((uint)data.Length); w.Write((uint)data.Length);
                    w.Write((ushort)name.Length); w.Write((ushort)0);
                    w.Write(name); w.Write(data);
                    central.Add(Tuple.Create(name, crc, data.Length, offset));
                }
                uint cdStart = (uint)fs.Position;
                foreach (var c in central)
                {
                    w.Write(0x02014b50u); w.Write((ushort)20); w.Write((ushort)20); w.Write((ushort)0x0800); w.Write((ushort)0);
                    w.Write((ushort)0); w.Write((ushort)0x21);
                    w.Write(c.Item2); w.Write((uint)c.Item3); w.Write((uint)c.Item3);
                    w.Write((ushort)c.Item1.Length); w.Write((ushort)0); w.Write((ushort)0);
                    w.Write((ushort)0); w.Write((ushort)0); w.Write(0u); w.Write(c.Item4);
                    w.Write(c.Item1);
                }
                uint cdSize = (uint)fs.Position - cdStart;
                w.Write(0x06054b50u); w.Write((ushort)0); w.Write((ushort)0);
                w.Write((ushort)central.Count); w.Write((ushort)central.Count);
                w.Write(cdSize); w.Write(cdStart); w.Write((ushort)0);
            }
        }

        private static uint Crc32(byte[] data)
        {
            if (_crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                _crcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data) crc = _crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace LORBETOR._4
{
    /// <summary>
    /// One free-text product line split into quantity, unit and product name.
    /// </summary>
    public class ParsedItem
    {
        public string UrunAdi { get; set; } = "";
        public decimal Miktar { get; set; } = 1m;
        public string Birim { get; set; } = "Adet";
    }

    /// <summary>
    /// Reads free-text order lines such as "5 kg domates" or "domates 2,5 koli" and matches a typed
    /// product name against the known product names.
    /// </summary>
    public class TextParserService : ITextParserService
    {
        private static readonly CultureInfo Tr = CultureInfo.GetCultureInfo("tr-TR");
        private static readonly Regex MiktarBirim = new Regex(
            @"(?<![\p{L}\d])(?<miktar>\d+(?:[.,]\d+)?)\s*(?<birim>adet|ad|kg|gr|g|lt|l|koli|kutu|paket|pk|m|metre)?(?![\p{L}\d])",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public ParsedItem Parse(string line)
        {
            var item = new ParsedItem();
            string metin = (line ?? "").Trim();
            var m = MiktarBirim.Match(metin);
            if (m.Success)
            {
                item.Miktar = TopluVeriDosyaOkuyucu.ParseDecimalSafe(m.Groups["miktar"].Value, 1m);
                if (m.Groups["birim"].Success)
                    item.Birim = TopluVeriDosyaOkuyucu.NormalizeBirimAdi(m.Groups["birim"].Value);
                metin = metin.Remove(m.Index, m.Length);
            }
            item.UrunAdi = Regex.Replace(metin, @"\s+", " ").Trim(' ', '-', 'x', 'X', '*');
            return item;
        }

        public string MatchProduct(string inputUrunAdi, IEnumerable<string> existingProducts)
        {
            string aranan = (inputUrunAdi ?? "").Trim().ToUpper(Tr);
            if (aranan.Length == 0 || existingProducts == null) return null;
            var kelimeler = aranan.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            string enIyi = null;
            int enIyiPuan = 0;
            foreach (string urun in existingProducts)
            {
                if (string.IsNullOrWhiteSpace(urun)) continue;
                string aday = urun.Trim().ToUpper(Tr);
                if (aday == aranan) return urun;
                // One point per typed word found in the product name; a name that holds every
                // word wins over one that holds only some.
                int puan = kelimeler.Count(k => aday.Contains(k));
                if (puan > enIyiPuan) { enIyiPuan = puan; enIyi = urun; }
            }
            return enIyi;
        }
    }
}

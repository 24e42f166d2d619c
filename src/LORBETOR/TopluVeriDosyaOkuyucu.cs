using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ExcelDataReader;

namespace LORBETOR._4
{
    /// <summary>
    /// One field of the program that an imported column can be mapped to. The required field must
    /// be mapped before the bulk-import grids are filled.
    /// </summary>
    public class HedefAlanTanimi
    {
        public string FieldName { get; set; }
        public string DisplayName { get; set; }
        public bool IsRequired { get; set; }
        /// <summary>Header words (upper case, tr-TR) that name this field in other programs' files.</summary>
        internal string[] Basliklar { get; set; } = new string[0];
    }

    /// <summary>
    /// The raw rows read from a file or the clipboard, the detected header row (-1: none) and the
    /// field-to-column map (zero-based column numbers) that the import screens fill their grids from.
    /// </summary>
    public class DosyaOkumaSonucu
    {
        public List<List<string>> HamSatirlar { get; set; } = new List<List<string>>();
        public int AlgilananBaslikSatiri { get; set; } = -1;
        public Dictionary<string, int> AlanSutunHaritasi { get; set; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        public string KaynakAdi { get; set; } = "";
        public string BilgiNotu { get; set; } = "";
    }

    /// <summary>
    /// Reads account and stock lists that other programs or wholesalers hand over (Excel, CSV/TSV,
    /// text, or rows copied to the clipboard), finds the header row and maps its columns to the
    /// program's fields.
    /// </summary>
    public static class TopluVeriDosyaOkuyucu
    {
        private static readonly CultureInfo Tr = CultureInfo.GetCultureInfo("tr-TR");

        private static HedefAlanTanimi Alan(string field, string display, bool required, params string[] basliklar)
            => new HedefAlanTanimi { FieldName = field, DisplayName = required ? display + " *" : display, IsRequired = required, Basliklar = basliklar };

        public static List<HedefAlanTanimi> CariAlanTanimlari { get; } = new List<HedefAlanTanimi>
        {
            Alan("AdSoyad", "Cari Adı / Ünvan", true, "AD SOYAD", "ADI SOYADI", "ÜNVAN", "UNVAN", "ÜNVANI", "CARİ ADI", "CARI ADI", "CARİ", "MÜŞTERİ", "FİRMA", "FIRMA ADI", "HESAP ADI", "ADI"),
            Alan("CariKodu", "Cari Kodu", false, "CARİ KODU", "CARI KODU", "KOD", "KODU", "HESAP KODU"),
            Alan("CariTipi", "Cari Tipi", false, "CARİ TİPİ", "TİP", "TIP", "TÜRÜ", "TURU", "GRUP"),
            Alan("Telefon", "Telefon", false, "TELEFON", "TEL", "TELEFON 1", "İŞ TEL"),
            Alan("Gsm", "GSM", false, "GSM", "CEP", "CEP TEL", "CEP TELEFONU", "MOBİL"),
            Alan("Yetkili", "Yetkili", false, "YETKİLİ", "YETKILI", "İLGİLİ KİŞİ"),
            Alan("VergiDairesi", "Vergi Dairesi", false, "VERGİ DAİRESİ", "VERGI DAIRESI", "V.D.", "VD"),
            Alan("VergiNo", "Vergi No / TCKN", false, "VERGİ NO", "VERGI NO", "VKN", "TCKN", "TC KİMLİK NO", "VERGİ NUMARASI"),
            Alan("Il", "İl", false, "İL", "IL", "ŞEHİR", "SEHIR"),
            Alan("Ilce", "İlçe", false, "İLÇE", "ILCE"),
            Alan("Adres", "Adres", false, "ADRES", "AÇIK ADRES"),
            Alan("BorcLimiti", "Borç Limiti", false, "BORÇ LİMİTİ", "RİSK LİMİTİ", "LİMİT", "LIMIT"),
            Alan("AcilisBakiyesi", "Açılış Bakiyesi", false, "BAKİYE", "BAKIYE", "AÇILIŞ BAKİYESİ", "DEVİR", "TUTAR"),
            Alan("BakiyeYonu", "Bakiye Yönü (B/A)", false, "B/A", "BAKİYE YÖNÜ", "YÖN", "DURUM"),
            Alan("Eposta", "E-Posta", false, "E-POSTA", "EPOSTA", "E-MAIL", "EMAIL", "MAİL"),
            Alan("Not1", "Not", false, "NOT", "NOTLAR", "AÇIKLAMA"),
        };

        public static List<HedefAlanTanimi> StokAlanTanimlari { get; } = new List<HedefAlanTanimi>
        {
            Alan("StokAdi", "Stok Adı", true, "STOK ADI", "ÜRÜN ADI", "URUN ADI", "ÜRÜN", "MALZEME ADI", "MAL ADI", "AÇIKLAMA", "ADI", "CİNSİ"),
            Alan("Barkod", "Barkod", false, "BARKOD", "BARKOD NO", "EAN", "BARCODE"),
            Alan("StokKodu", "Stok Kodu", false, "STOK KODU", "ÜRÜN KODU", "MALZEME KODU", "KOD", "KODU"),
            Alan("Birim", "Birim", false, "BİRİM", "BIRIM", "BR"),
            Alan("Kategori", "Kategori", false, "KATEGORİ", "KATEGORI", "GRUP", "GRUBU", "ANA GRUP"),
            Alan("Marka", "Marka", false, "MARKA", "ÜRETİCİ"),
            Alan("AlisFiyati", "Alış Fiyatı", false, "ALIŞ FİYATI", "ALIS FIYATI", "ALIŞ", "MALİYET"),
            Alan("SatisFiyati", "Satış Fiyatı", false, "SATIŞ FİYATI", "SATIS FIYATI", "SATIŞ", "FİYAT", "FIYAT", "PERAKENDE"),
            Alan("KdvOrani", "KDV %", false, "KDV", "KDV ORANI", "KDV %", "VERGİ ORANI"),
            Alan("AcilisStokMiktari", "Açılış Miktarı", false, "MİKTAR", "MIKTAR", "STOK", "STOK MİKTARI", "ADET", "MEVCUT"),
            Alan("KritikStok", "Kritik Stok", false, "KRİTİK STOK", "KRITIK STOK", "MİN STOK", "MİNİMUM"),
            Alan("RafKodu", "Raf Kodu", false, "RAF", "RAF KODU", "RAF NO"),
            Alan("KoliBarkodu", "Koli Barkodu", false, "KOLİ BARKODU", "KOLI BARKODU"),
            Alan("KoliIciAdet", "Koli İçi Adet", false, "KOLİ İÇİ", "KOLİ İÇİ ADET", "KOLI ICI ADET"),
            Alan("Notlar", "Notlar", false, "NOTLAR", "NOT"),
        };

        /// <summary>
        /// Reads the rows of an Excel (.xlsx/.xls), CSV/TSV or text file. Other kinds (PDF, images)
        /// can't be read here: they give no rows, and the info note says so.
        /// </summary>
        public static List<List<string>> DosyadanSatirlariOku(string path, out string bilgiNotu)
        {
            string uzanti = Path.GetExtension(path ?? "").ToLowerInvariant();
            switch (uzanti)
            {
                case ".xlsx":
                case ".xls":
                    var excel = ExceldenOku(path);
                    bilgiNotu = $"Excel dosyası okundu ({excel.Count} satır).";
                    return excel;
                case ".csv":
                case ".tsv":
                case ".txt":
                    var metin = MetindenOku(File.ReadAllText(path, MetinKodlamasi(path)));
                    bilgiNotu = $"Metin dosyası okundu ({metin.Count} satır).";
                    return metin;
                default:
                    bilgiNotu = $"'{uzanti}' türündeki dosyalar bu bilgisayarda okunamıyor. Lütfen listeyi Excel, CSV veya metin olarak kaydedip tekrar deneyin ya da satırları kopyalayıp panodan yapıştırın.";
                    return new List<List<string>>();
            }
        }

        /// <summary>Reads the text on the clipboard (for example cells copied from Excel, tab-separated).</summary>
        public static List<List<string>> PanodanSatirlariOku(out string bilgiNotu)
        {
            string metin = Clipboard.ContainsText() ? Clipboard.GetText() : "";
            var satirlar = MetindenOku(metin);
            bilgiNotu = satirlar.Count > 0 ? $"Panodan {satirlar.Count} satır alındı." : "Panoda metin bulunamadı.";
            return satirlar;
        }

        /// <summary>
        /// Finds the header row among the first rows (the row whose cells name the most fields) and
        /// maps each field to the column whose header names it. Without a header row, the column
        /// holding the longest texts is taken as the required name field.
        /// </summary>
        public static DosyaOkumaSonucu AkilliAnalizVeEslestir(List<List<string>> rows, List<HedefAlanTanimi> alanTanimlari, string kaynakAdi, string bilgiNotu)
        {
            var sonuc = new DosyaOkumaSonucu { HamSatirlar = rows ?? new List<List<string>>(), KaynakAdi = kaynakAdi ?? "", BilgiNotu = bilgiNotu ?? "" };
            int enIyiSatir = -1;
            Dictionary<string, int> enIyiHarita = null;
            for (int i = 0; i < Math.Min(15, sonuc.HamSatirlar.Count); i++)
            {
                var harita = BasliklariEslestir(sonuc.HamSatirlar[i], alanTanimlari);
                if (harita.Count >= 2 && (enIyiHarita == null || harita.Count > enIyiHarita.Count))
                {
                    enIyiSatir = i;
                    enIyiHarita = harita;
                }
            }

            if (enIyiHarita != null)
            {
                sonuc.AlgilananBaslikSatiri = enIyiSatir;
                sonuc.AlanSutunHaritasi = enIyiHarita;
                return sonuc;
            }

            var zorunlu = alanTanimlari.FirstOrDefault(a => a.IsRequired);
            int sutun = EnUzunMetinSutunu(sonuc.HamSatirlar);
            if (zorunlu != null && sutun >= 0) sonuc.AlanSutunHaritasi[zorunlu.FieldName] = sutun;
            return sonuc;
        }

        /// <summary>Turns a unit written in any common form (AD, KG., lt, Pk…) into the program's unit name.</summary>
        public static string NormalizeBirimAdi(string birim)
        {
            string b = (birim ?? "").Trim().TrimEnd('.').ToUpper(Tr);
            switch (b)
            {
                case "": case "AD": case "ADT": case "ADET": case "AD.": case "PCS": case "PC": case "ST": return "Adet";
                case "KG": case "KILO": case "KİLO": case "KILOGRAM": case "KİLOGRAM": return "Kg";
                case "G": case "GR": case "GRAM": return "Gram";
                case "L": case "LT": case "LİTRE": case "LITRE": return "Litre";
                case "M": case "MT": case "METRE": return "Metre";
                case "PK": case "PKT": case "PAKET": return "Paket";
                case "KL": case "KOLİ": case "KOLI": return "Koli";
                case "KT": case "KUTU": return "Kutu";
                case "ÇUVAL": case "CUVAL": return "Çuval";
                case "TNK": case "TENEKE": return "Teneke";
                case "DZ": case "DÜZİNE": case "DUZINE": return "Düzine";
                case "PLT": case "PALET": return "Palet";
                case "TON": return "Ton";
                default: return Tr.TextInfo.ToTitleCase(b.ToLower(Tr));
            }
        }

        /// <summary>
        /// Parses an amount written the Turkish way (1.250,50) or the invariant way (1,250.50),
        /// with currency signs or letters around it; gives the default when no number is found.
        /// </summary>
        public static decimal ParseDecimalSafe(string metin, decimal varsayilan = 0m)
        {
            string s = Regex.Replace(metin ?? "", @"[^\d.,\-]", "");
            if (s.Replace("-", "").Length == 0) return varsayilan;
            bool negatif = s.StartsWith("-");
            s = s.Replace("-", "");

            int sonVirgul = s.LastIndexOf(','), sonNokta = s.LastIndexOf('.');
            if (sonVirgul >= 0 && sonNokta >= 0)
            {
                // Both marks: the later one separates the decimals.
                char ondalik = sonVirgul > sonNokta ? ',' : '.';
                s = s.Replace(ondalik == ',' ? "." : ",", "").Replace(ondalik, '.');
            }
            else if (sonVirgul >= 0)
            {
                s = s.Count(c => c == ',') > 1 ? s.Replace(",", "") : s.Replace(',', '.');
            }
            else if (sonNokta >= 0 && (s.Count(c => c == '.') > 1 || s.Length - sonNokta - 1 == 3))
            {
                // "1.250" and "1.250.000" are Turkish thousands.
                s = s.Replace(".", "");
            }

            if (!decimal.TryParse(s, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal deger)) return varsayilan;
            return negatif ? -deger : deger;
        }

        private static Dictionary<string, int> BasliklariEslestir(List<string> satir, List<HedefAlanTanimi> alanlar)
        {
            var harita = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int c = 0; c < satir.Count; c++)
            {
                string baslik = Regex.Replace((satir[c] ?? "").Trim().ToUpper(Tr), @"\s+", " ").TrimEnd(':', '*', ' ');
                if (baslik.Length == 0) continue;
                // An exact header name wins over a header that only contains the name.
                var alan = alanlar.FirstOrDefault(a => !harita.ContainsKey(a.FieldName) && a.Basliklar.Contains(baslik))
                           ?? alanlar.FirstOrDefault(a => !harita.ContainsKey(a.FieldName) && a.Basliklar.Any(b => b.Length > 3 && baslik.Contains(b)));
                if (alan != null) harita[alan.FieldName] = c;
            }
            return harita;
        }

        private static int EnUzunMetinSutunu(List<List<string>> rows)
        {
            int enIyi = -1;
            double enUzun = 0;
            int sutunSayisi = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
            for (int c = 0; c < sutunSayisi; c++)
            {
                var hucreler = rows.Where(r => c < r.Count).Select(r => r[c] ?? "").Where(h => h.Any(char.IsLetter)).ToList();
                double ortalama = hucreler.Count == 0 ? 0 : hucreler.Average(h => h.Length) * hucreler.Count;
                if (ortalama > enUzun) { enUzun = ortalama; enIyi = c; }
            }
            return enIyi;
        }

        private static List<List<string>> ExceldenOku(string path)
        {
            var satirlar = new List<List<string>>();
            using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    while (reader.Read())
                    {
                        var satir = new List<string>();
                        for (int c = 0; c < reader.FieldCount; c++)
                            satir.Add(Convert.ToString(reader.GetValue(c), Tr) ?? "");
                        if (satir.Any(h => !string.IsNullOrWhiteSpace(h))) satirlar.Add(satir);
                    }
                } while (satirlar.Count == 0 && reader.NextResult());
            }
            return satirlar;
        }

        private static Encoding MetinKodlamasi(string path)
        {
            // Files without a BOM that are not valid UTF-8 are taken as Turkish Windows text (1254).
            byte[] bytes = File.ReadAllBytes(path);
            try { new UTF8Encoding(false, true).GetString(bytes); return Encoding.UTF8; }
            catch (DecoderFallbackException) { return Encoding.GetEncoding(1254); }
        }

        /// <summary>
        /// Splits text into rows and cells. The separator is the one (tab, semicolon, comma or
        /// pipe) that appears most evenly over the lines; CSV quotes are honoured.
        /// </summary>
        private static List<List<string>> MetindenOku(string metin)
        {
            var satirlar = (metin ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n')
                .Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
            if (satirlar.Count == 0) return new List<List<string>>();

            char ayirici = new[] { '\t', ';', ',', '|' }
                .OrderByDescending(a => satirlar.Count(s => s.IndexOf(a) >= 0))
                .ThenByDescending(a => satirlar.Sum(s => s.Count(c => c == a)))
                .First();
            if (!satirlar.Any(s => s.IndexOf(ayirici) >= 0))
                return satirlar.Select(s => Regex.Split(s.Trim(), @"\s{2,}").ToList()).ToList();

            return satirlar.Select(s => HucrelereBol(s, ayirici)).ToList();
        }

        private static List<string> HucrelereBol(string satir, char ayirici)
        {
            var hucreler = new List<string>();
            var sb = new StringBuilder();
            bool tirnakta = false;
            for (int i = 0; i < satir.Length; i++)
            {
                char ch = satir[i];
                if (ch == '"')
                {
                    if (tirnakta && i + 1 < satir.Length && satir[i + 1] == '"') { sb.Append('"'); i++; }
                    else tirnakta = !tirnakta;
                }
                else if (ch == ayirici && !tirnakta) { hucreler.Add(sb.ToString().Trim()); sb.Clear(); }
                else sb.Append(ch);
            }
            hucreler.Add(sb.ToString().Trim());
            return hucreler;
        }
    }
}

/*
 * Holds one document line's quantities, prices, discount, VAT and product and variant details as
 * settable properties for report binding, with DisplayName attributes supplying the captions. Four
 * read-only string properties format the numeric values on every read, so they always reflect the
 * current numbers. String properties start as empty strings rather than null, except Birim, which
 * starts as "Adet"; Carpan starts at 1.
 */
using System.Linq.Expressions;
using DevExpress.XtraReports.UI; // DevExpress Raporlama
using System.ComponentModel; // DisplayName

namespace LORBETOR._4
{
    /// <summary>
    /// Faturanın içinde bulunan tek bir ürün/hizmet satırının raporlama modelidir.
    /// </summary>
    [DisplayName("Belge Kalem / Satır Bilgisi")]
    public class FisKalemRaporModel
    {
        // --- MİKTAR VE FİYAT BİLGİLERİ ---

        [DisplayName("Sıra No")]
        public int SiraNo { get; set; }

        [DisplayName("Miktar")]
        public decimal Miktar { get; set; }

        [DisplayName("Birim Fiyat")]
        public decimal BirimFiyat { get; set; }

        /// <summary>
        /// The percentage and the discount amount below are stored independently; nothing here
        /// derives one from the other, so whoever fills the model must keep them consistent.
        /// </summary>
        [DisplayName("İskonto %")]
        public decimal IskontoYuzde { get; set; }

        [DisplayName("İskonto Tutarı")]
        public decimal IskontoTutari { get; set; }

        [DisplayName("KDV Oranı %")]
        public decimal KdvOrani { get; set; }

        [DisplayName("KDV Tutarı")]
        public decimal KdvTutari { get; set; }

        /// <summary>
        /// Stored as given, not computed from Miktar, BirimFiyat, discount or VAT in this class.
        /// </summary>
        [DisplayName("Satır Net Tutarı")]
        public decimal Tutar { get; set; }

        // --- FORMATLANMIŞ ÖZET ALANLAR (Ekranda direkt bas) ---

        [DisplayName("Miktar Formatlı")]
        public string MiktarStr => Miktar.ToString("N2");

        /// <summary>
        /// "N2" rounds to two decimals with the current culture's separators, so 1234.5 becomes
        /// "1,234.50 ₺" under an English culture and "1.234,50 ₺" under Turkish.
        /// </summary>
        [DisplayName("Birim Fiyat Formatlı")]
        public string BirimFiyatStr => BirimFiyat.ToString("N2") + " ₺";

        [DisplayName("KDV Tutarı Formatlı")]
        public string KdvTutariStr => KdvTutari.ToString("N2") + " ₺";

        [DisplayName("Satır Tutarı Formatlı")]
        public string TutarStr => Tutar.ToString("N2") + " ₺";

        // --- ÜRÜN KİMLİK BİLGİLERİ ---

        [DisplayName("Barkod")]
        public string Barkod { get; set; } = string.Empty;

        [DisplayName("Ürün Kodu")]
        public string UrunKodu { get; set; } = string.Empty;

        [DisplayName("Ürün / Hizmet Adı")]
        public string UrunAdi { get; set; } = string.Empty;

        // --- TEKSTİL & VARYANT DETAYLARI ---

        [DisplayName("Varyant Renk")]
        public string Renk { get; set; } = string.Empty;

        [DisplayName("Varyant Beden")]
        public string Beden { get; set; } = string.Empty;

        [DisplayName("Varyant Kavala")]
        public string Kavala { get; set; } = string.Empty;

        /// <summary>
        /// Kept as its own value, not built from Renk and Beden here.
        /// </summary>
        [DisplayName("Varyant Özeti (Renk/Beden)")]
        public string VaryantOzet { get; set; } = string.Empty;

        [DisplayName("Marka")]
        public string Marka { get; set; } = string.Empty;

        [DisplayName("Model")]
        public string Model { get; set; } = string.Empty;

        [DisplayName("Sezon")]
        public string Sezon { get; set; } = string.Empty;

        [DisplayName("Raf Kodu")]
        public string RafKodu { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to 1 rather than 0, so a line that never sets it still has a non-zero
        /// multiplier.
        /// </summary>
        [DisplayName("Paket İçi Adet (Çarpan)")]
        public decimal Carpan { get; set; } = 1m;

        [DisplayName("Kategori")]
        public string Kategori { get; set; } = string.Empty;

        [DisplayName("Birim (Adet, Koli, Kg vb.)")]
        public string Birim { get; set; } = "Adet";

        [DisplayName("Satır Açıklaması")]
        public string Aciklama { get; set; } = string.Empty;

        [DisplayName("Depo")]
        public string DepoAdi { get; set; } = string.Empty;
    }
}

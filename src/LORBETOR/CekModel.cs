/*
 * Holds one cheque record as plain settable properties with no logic of its own; strings start
 * empty or at a fixed default, so a new instance has no null strings until a caller assigns one.
 */
using System;

namespace LORBETOR._4
{
    // --- ÇEK MODELİ ---
    public class CekModel
    {
        public int CekID { get; set; }
        public string CekTuru { get; set; } = "Müşteri Çeki";
        public string PortfoyNo { get; set; } = string.Empty;
        public string CekNo { get; set; } = string.Empty;
        public decimal Tutar { get; set; }
        /// <summary>
        /// VadeTarihi and GirisTarihi default to DateTime.Today, the creation date at midnight,
        /// whereas KayitTarihi takes DateTime.Now and so keeps the time of day.
        /// </summary>
        public DateTime VadeTarihi { get; set; } = DateTime.Today;
        public DateTime GirisTarihi { get; set; } = DateTime.Today;
        public string ParaBirimi { get; set; } = "TL";
        public string BankaAdi { get; set; } = string.Empty;
        public string SubeAdi { get; set; } = string.Empty;
        public string HesapNo { get; set; } = string.Empty;
        public string Iban { get; set; } = string.Empty;
        public string Kesideci { get; set; } = string.Empty;
        public string KesideYeri { get; set; } = string.Empty;
        public string Durum { get; set; } = "Portföyde";
        public string Aciklama { get; set; } = string.Empty;
        public DateTime KayitTarihi { get; set; } = DateTime.Now;
        /// <summary>
        /// CariID, CiroCariID and IslemTarihi are nullable, so null means no value was set, which
        /// is distinct from zero or a default date.
        /// </summary>
        public int? CariID { get; set; }
        public string CariAdi { get; set; } = string.Empty;

        // CİRO ALANLARI
        public int? CiroCariID { get; set; }
        public string CiroCariAdi { get; set; } = string.Empty;
        public DateTime? IslemTarihi { get; set; }
    }
}

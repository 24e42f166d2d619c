/*
 * Holds one note record parallel to CekModel, as plain settable properties with fixed defaults for
 * type, currency and status and empty strings elsewhere, so no string is null on a new instance.
 */
using System;

namespace LORBETOR._4
{
    // --- SENET MODELİ ---
    public class SenetModel
    {
        public int SenetID { get; set; }
        public string SenetTuru { get; set; } = "Müşteri Senedi";
        public string PortfoyNo { get; set; } = string.Empty;
        public string SenetNo { get; set; } = string.Empty;
        public decimal Tutar { get; set; }
        public DateTime VadeTarihi { get; set; } = DateTime.Today;
        /// <summary>
        /// DuzenlemeTarihi and VadeTarihi default to midnight of the creation day through
        /// DateTime.Today, while KayitTarihi uses DateTime.Now.
        /// </summary>
        public DateTime DuzenlemeTarihi { get; set; } = DateTime.Today;
        public string ParaBirimi { get; set; } = "TL";
        public string Borclu { get; set; } = string.Empty;
        public string TcVergiNo { get; set; } = string.Empty;
        public string Kefil { get; set; } = string.Empty;
        public string OdemeYeri { get; set; } = string.Empty;
        public string Durum { get; set; } = "Portföyde";
        public string Aciklama { get; set; } = string.Empty;
        public DateTime KayitTarihi { get; set; } = DateTime.Now;
        public int? CariID { get; set; }
        public string CariAdi { get; set; } = string.Empty;

        // CİRO ALANLARI
        public int? CiroCariID { get; set; }
        public string CiroCariAdi { get; set; } = string.Empty;
        /// <summary>
        /// IslemTarihi stays null until assigned, unlike the non-nullable dates above, which always
        /// carry a default.
        /// </summary>
        public DateTime? IslemTarihi { get; set; }
    }
}

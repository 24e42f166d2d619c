namespace LORBETOR._4
{
    public class MobilSayimKalemModel
    {
        /// <summary>
        /// String properties start empty rather than null, unless a default is given.
        /// </summary>
        public string Barkod { get; set; } = "";
        public int StokID { get; set; }
        public string StokKodu { get; set; } = "";
        public string UrunAdi { get; set; } = "";
        public string Birim { get; set; } = "Adet";
        /// <summary>
        /// Starts at 1, so a new item counts as one unit until set otherwise.
        /// </summary>
        public decimal SayilanMiktar { get; set; } = 1;
        public decimal BirimFiyat { get; set; }
    }
}

/*
 * Holds one barcode label row in four parts (product, price, company and label), and the row's
 * flat properties pass each read and write straight through to those parts. Nothing is computed or
 * checked, and every value is stored exactly as set. Strings start empty and numbers start at
 * zero, except the unit, the multiplier and the copy count. A few part members have no flat
 * property and are reached only through the nested path.
 */
using System;

namespace LORBETOR._4
{
    /// <summary>
    /// One label row for the barcode label reports. The label screens fill the flat properties;
    /// the reports read them by name (for example [StokAdi], [FiyatMetin]). The flat properties are
    /// kept in the nested product, price, company and label parts, which the label templates can
    /// also bind to (for example [Urun.StokAdi]).
    /// </summary>
    public class BarkodEtiketRaporModel
    {
        /// <summary>
        /// Each part is created with the row, so the flat properties never meet a null part unless
        /// a caller sets one to null. Assigning a new part changes at once every flat property that
        /// reads from it.
        /// </summary>
        public BarkodUrunModel Urun { get; set; } = new BarkodUrunModel();
        public BarkodFiyatModel Fiyat { get; set; } = new BarkodFiyatModel();
        public BarkodFirmaModel Firma { get; set; } = new BarkodFirmaModel();
        public BarkodEtiketDetayModel Etiket { get; set; } = new BarkodEtiketDetayModel();

        /// <summary>
        /// The flat properties hold no value of their own: setting StokAdi writes Urun.StokAdi, so
        /// [StokAdi] and [Urun.StokAdi] always show the same value.
        /// </summary>
        public int StokID { get => Urun.StokID; set => Urun.StokID = value; }
        public string StokKodu { get => Urun.StokKodu; set => Urun.StokKodu = value; }
        public string StokAdi { get => Urun.StokAdi; set => Urun.StokAdi = value; }
        public string Barkod { get => Urun.Barkod; set => Urun.Barkod = value; }
        public string Beden { get => Urun.Beden; set => Urun.Beden = value; }
        public string Renk { get => Urun.Renk; set => Urun.Renk = value; }
        public string Kavala { get => Urun.Kavala; set => Urun.Kavala = value; }
        public string Birim { get => Urun.Birim; set => Urun.Birim = value; }
        public decimal Carpan { get => Urun.Carpan; set => Urun.Carpan = value; }
        public string Kategori { get => Urun.Kategori; set => Urun.Kategori = value; }
        public string Marka { get => Urun.Marka; set => Urun.Marka = value; }
        public string Model { get => Urun.Model; set => Urun.Model = value; }
        public string Sezon { get => Urun.Sezon; set => Urun.Sezon = value; }
        public string RafKodu { get => Urun.RafKodu; set => Urun.RafKodu = value; }
        public string VaryantOzet { get => Urun.VaryantOzet; set => Urun.VaryantOzet = value; }

        /// <summary>
        /// Prices and their texts are stored as given. Nothing here derives KdvDahilFiyat from
        /// SatisFiyati and KdvOrani or formats FiyatMetin, so the caller must set each one.
        /// </summary>
        public decimal SatisFiyati { get => Fiyat.SatisFiyati; set => Fiyat.SatisFiyati = value; }
        public decimal AlisFiyati { get => Fiyat.AlisFiyati; set => Fiyat.AlisFiyati = value; }
        public decimal KdvOrani { get => Fiyat.KdvOrani; set => Fiyat.KdvOrani = value; }
        public string FiyatMetin { get => Fiyat.FiyatMetin; set => Fiyat.FiyatMetin = value; }
        public decimal KdvDahilFiyat { get => Fiyat.KdvDahilFiyat; set => Fiyat.KdvDahilFiyat = value; }
        public string KdvDahilFiyatMetin { get => Fiyat.KdvDahilFiyatMetin; set => Fiyat.KdvDahilFiyatMetin = value; }

        /// <summary>
        /// Only the company name has a flat property; KisaAd, Telefon and WebSitesi are reached
        /// only through the Firma part, for example [Firma.Telefon].
        /// </summary>
        public string FirmaAdi { get => Firma.FirmaAdi; set => Firma.FirmaAdi = value; }

        public int BasimAdedi { get => Etiket.BasimAdedi; set => Etiket.BasimAdedi = value; }
        public string Tarih { get => Etiket.Tarih; set => Etiket.Tarih = value; }
    }

    public class BarkodUrunModel
    {
        public int StokID { get; set; }
        public string StokKodu { get; set; } = "";
        public string StokAdi { get; set; } = "";
        public string Barkod { get; set; } = "";
        public string Beden { get; set; } = "";
        public string Renk { get; set; } = "";
        public string Kavala { get; set; } = "";
        /// <summary>
        /// When a screen sets no unit, a label shows "Adet" with a multiplier of 1 rather than an
        /// empty unit and zero.
        /// </summary>
        public string Birim { get; set; } = "Adet";
        public decimal Carpan { get; set; } = 1m;
        public string Kategori { get; set; } = "";
        public string Marka { get; set; } = "";
        /// <summary>
        /// Mensei has no flat property on the row, so a template reaches it only as [Urun.Mensei].
        /// </summary>
        public string Mensei { get; set; } = "";
        public string Model { get; set; } = "";
        public string Sezon { get; set; } = "";
        public string RafKodu { get; set; } = "";
        public string VaryantOzet { get; set; } = "";
    }

    public class BarkodFiyatModel
    {
        public decimal AlisFiyati { get; set; }
        public decimal SatisFiyati { get; set; }
        public decimal KdvOrani { get; set; }
        public decimal KdvDahilFiyat { get; set; }
        public string FiyatMetin { get; set; } = "";
        public string KdvDahilFiyatMetin { get; set; } = "";
    }

    public class BarkodFirmaModel
    {
        public string FirmaAdi { get; set; } = "";
        public string KisaAd { get; set; } = "";
        public string Telefon { get; set; } = "";
        public string WebSitesi { get; set; } = "";
    }

    public class BarkodEtiketDetayModel
    {
        /// <summary>
        /// A new label defaults to one copy. SiraNo has no flat property and stays 0 unless it is
        /// set through Etiket.
        /// </summary>
        public int BasimAdedi { get; set; } = 1;
        public int SiraNo { get; set; }
        public string Tarih { get; set; } = "";
    }
}

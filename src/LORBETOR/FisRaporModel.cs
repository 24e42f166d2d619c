/*
 * Defines the data shape that report templates read. A root model groups company, account,
 * document, totals, warehouse transfer and receipt details as nested objects, plus a list of line
 * items. DisplayName attributes give each group and field the Turkish label a designer shows. The
 * root also exposes flat properties that read and write straight through to some of the nested
 * objects. Every nested object and the line list are created together with the root, so callers
 * fill fields in place instead of assigning new objects.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace LORBETOR._4;

/// <summary>
/// Company header data. Every field is a plain string that starts empty, so an unset field is blank
/// rather than null.
/// </summary>
[DisplayName("Firma Bilgileri")]
public class FirmaRaporModel
{
    [DisplayName("Firma Tam Ünvanı")]
    public string FirmaUnvan { get; set; } = string.Empty;

    [DisplayName("Firma Kısa Adı")]
    public string KisaAd { get; set; } = string.Empty;

    [DisplayName("Yetkili Ad Soyad")]
    public string Yetkili { get; set; } = string.Empty;

    [DisplayName("Vergi Dairesi")]
    public string VergiDairesi { get; set; } = string.Empty;

    [DisplayName("Vergi Numarası / TCKN")]
    public string VergiNo { get; set; } = string.Empty;

    /// <summary>
    /// This is stored on its own and is not built from VergiDairesi and VergiNo. Setting those two
    /// leaves it unchanged, so the caller fills it separately.
    /// </summary>
    [DisplayName("Vergi Dairesi ve No")]
    public string VergiDairesiVeNo { get; set; } = string.Empty;

    [DisplayName("Adres / Cadde Sokak")]
    public string Adres { get; set; } = string.Empty;

    [DisplayName("İlçe")]
    public string Ilce { get; set; } = string.Empty;

    [DisplayName("İl")]
    public string Il { get; set; } = string.Empty;

    /// <summary>
    /// Like the combined tax field, this is not assembled from Adres, Ilce and Il. It holds only
    /// what the caller assigns.
    /// </summary>
    [DisplayName("Tam Adres (İlçe/İl)")]
    public string TamAdres { get; set; } = string.Empty;

    [DisplayName("Sabit Telefon")]
    public string Telefon { get; set; } = string.Empty;

    [DisplayName("GSM / Cep Telefonu")]
    public string Gsm { get; set; } = string.Empty;

    [DisplayName("E-Posta")]
    public string Eposta { get; set; } = string.Empty;

    [DisplayName("Web Sitesi")]
    public string WebSitesi { get; set; } = string.Empty;

    [DisplayName("Banka Adı")]
    public string BankaAdi { get; set; } = string.Empty;

    [DisplayName("IBAN Numarası")]
    public string Iban { get; set; } = string.Empty;

    [DisplayName("Ticaret Sicil No")]
    public string TicaretSicilNo { get; set; } = string.Empty;

    [DisplayName("Mersis No")]
    public string MersisNo { get; set; } = string.Empty;
}

/// <summary>
/// Counterparty data for the document. CariTipi is the only field in this class with a non-empty
/// default, which prints unless it is overwritten.
/// </summary>
[DisplayName("Cari Bilgileri")]
public class CariRaporModel
{
    [DisplayName("Cari Kodu")]
    public string CariKodu { get; set; } = string.Empty;

    [DisplayName("Cari Adı / Ünvanı")]
    public string CariAdi { get; set; } = string.Empty;

    [DisplayName("Cari Tipi")]
    public string CariTipi { get; set; } = "Müşteri";

    [DisplayName("Yetkili")]
    public string Yetkili { get; set; } = string.Empty;

    [DisplayName("Vergi Dairesi")]
    public string VergiDairesi { get; set; } = string.Empty;

    [DisplayName("Vergi No / TCKN")]
    public string VergiNo { get; set; } = string.Empty;

    [DisplayName("Vergi Dairesi ve No")]
    public string VergiDairesiVeNo { get; set; } = string.Empty;

    [DisplayName("Adres")]
    public string Adres { get; set; } = string.Empty;

    [DisplayName("İlçe")]
    public string Ilce { get; set; } = string.Empty;

    [DisplayName("İl")]
    public string Il { get; set; } = string.Empty;

    [DisplayName("Telefon")]
    public string Telefon { get; set; } = string.Empty;

    [DisplayName("GSM / Cep Telefonu")]
    public string Gsm { get; set; } = string.Empty;

    [DisplayName("E-Posta")]
    public string Eposta { get; set; } = string.Empty;

    /// <summary>
    /// Unlike the totals model, BakiyeStr and BakiyeDurum are independent stored strings, not
    /// derived from Bakiye. All three must be set together to stay consistent.
    /// </summary>
    [DisplayName("Güncel Bakiye Tutarı")]
    public decimal Bakiye { get; set; }

    [DisplayName("Bakiye Durumu (Borçlu/Alacaklı)")]
    public string BakiyeDurum { get; set; } = string.Empty;

    [DisplayName("Formatlı Bakiye")]
    public string BakiyeStr { get; set; } = string.Empty;

    [DisplayName("Özel Kod")]
    public string OzelKod { get; set; } = string.Empty;
}

/// <summary>
/// Document header. Dates and times are held as already formatted strings, so their format is
/// decided by whoever fills them. BelgeBasligi defaults to a sales-invoice title, so other document
/// kinds must overwrite it.
/// </summary>
[DisplayName("Belge Bilgileri")]
public class BelgeRaporModel
{
    [DisplayName("Fiş / Fatura No")]
    public string FisNo { get; set; } = string.Empty;

    [DisplayName("Belge Tarihi")]
    public string Tarih { get; set; } = string.Empty;

    [DisplayName("Belge Saati")]
    public string Saat { get; set; } = string.Empty;

    /// <summary>
    /// Independent of Tarih and Saat; it is not combined from them.
    /// </summary>
    [DisplayName("Tarih ve Saat")]
    public string TarihSaat { get; set; } = string.Empty;

    [DisplayName("Fiş / İşlem Türü")]
    public string FisTuru { get; set; } = string.Empty;

    [DisplayName("Belge Başlığı")]
    public string BelgeBasligi { get; set; } = "SATIŞ FATURASI";

    [DisplayName("Özel Belge / Fatura No")]
    public string BelgeNo { get; set; } = string.Empty;

    [DisplayName("Vade Tarihi")]
    public string VadeTarihi { get; set; } = string.Empty;

    [DisplayName("Genel Not / Açıklama")]
    public string Aciklama { get; set; } = string.Empty;

    [DisplayName("İşlemi Yapan Kasiyer / Personel")]
    public string Kasiyer { get; set; } = string.Empty;

    [DisplayName("Depo Adı")]
    public string DepoAdi { get; set; } = string.Empty;

    [DisplayName("Özel Kod")]
    public string OzelKod { get; set; } = string.Empty;
}

/// <summary>
/// Each decimal total has a paired read-only string, computed on every read from the N2 format of
/// the current culture plus a lira sign. Under the tr-TR culture set at startup, AraToplam = 1234.5
/// reads as "1.234,50 ₺" and -5 reads as "-5,00 ₺".
/// </summary>
[DisplayName("Finansal Toplamlar")]
public class FinansalToplamlarRaporModel
{
    [DisplayName("Ara Toplam")]
    public decimal AraToplam { get; set; }

    /// <summary>
    /// There is no setter. To change the text, change AraToplam, so the string cannot drift from
    /// the number.
    /// </summary>
    [DisplayName("Ara Toplam Formatlı")]
    public string AraToplamStr => AraToplam.ToString("N2") + " ₺";

    [DisplayName("Toplam İskonto")]
    public decimal ToplamIskonto { get; set; }

    [DisplayName("Toplam İskonto Formatlı")]
    public string ToplamIskontoStr => ToplamIskonto.ToString("N2") + " ₺";

    [DisplayName("Toplam KDV")]
    public decimal ToplamKdv { get; set; }

    [DisplayName("Toplam KDV Formatlı")]
    public string ToplamKdvStr => ToplamKdv.ToString("N2") + " ₺";

    [DisplayName("Genel Net Toplam")]
    public decimal NetToplam { get; set; }

    [DisplayName("Genel Net Toplam Formatlı")]
    public string NetToplamStr => NetToplam.ToString("N2") + " ₺";

    [DisplayName("Ödenen Tutar")]
    public decimal OdenenTutar { get; set; }

    [DisplayName("Ödenen Tutar Formatlı")]
    public string OdenenTutarStr => OdenenTutar.ToString("N2") + " ₺";

    [DisplayName("Kalan Tutar")]
    public decimal KalanTutar { get; set; }

    [DisplayName("Kalan Tutar Formatlı")]
    public string KalanTutarStr => KalanTutar.ToString("N2") + " ₺";

    /// <summary>
    /// Not derived from NetToplam. The amount in words is whatever the caller assigns, so it must
    /// be refreshed whenever the totals change.
    /// </summary>
    [DisplayName("Yazıyla Tutar")]
    public string YaziylaTutar { get; set; } = string.Empty;

    [DisplayName("Ödeme Yöntemi")]
    public string OdemeTipi { get; set; } = "Nakit";
}

/// <summary>
/// Warehouse transfer header. ToplamKalemAdedi and ToplamMiktar are stored values, not computed
/// from the root's Kalemler list, so the caller keeps them in step with the lines.
/// </summary>
[DisplayName("Depo Transfer Bilgileri")]
public class DepoTransferRaporModel
{
    [DisplayName("Çıkış Yapan Depo Kodu")]
    public string CikisDepoKodu { get; set; } = string.Empty;

    [DisplayName("Çıkış Yapan Depo Adı")]
    public string CikisDepoAdi { get; set; } = string.Empty;

    [DisplayName("Varış / Hedef Depo Kodu")]
    public string VarisDepoKodu { get; set; } = string.Empty;

    [DisplayName("Varış / Hedef Depo Adı")]
    public string VarisDepoAdi { get; set; } = string.Empty;

    [DisplayName("Sevk Tarihi")]
    public string SevkTarihi { get; set; } = string.Empty;

    [DisplayName("Toplam Kalem Çeşidi")]
    public int ToplamKalemAdedi { get; set; }

    [DisplayName("Toplam Ürün Adedi")]
    public decimal ToplamMiktar { get; set; }

    [DisplayName("Sevk Eden / Teslim Eden")]
    public string SevkEdenPersonel { get; set; } = string.Empty;

    [DisplayName("Teslim Alan Personel")]
    public string TeslimAlanPersonel { get; set; } = string.Empty;

    [DisplayName("Taşıyıcı Araç Plakası")]
    public string AracPlaka { get; set; } = string.Empty;

    [DisplayName("Şoför Ad Soyad")]
    public string SoforAdi { get; set; } = string.Empty;

    [DisplayName("Transfer Notu")]
    public string TransferNotu { get; set; } = string.Empty;
}

/// <summary>
/// Receipt data. Tutar, OncekiBakiye and SonrakiBakiye each get a formatted string built the same
/// way as in the totals model. The three amounts are stored independently, so the caller keeps the
/// before and after balances consistent with Tutar.
/// </summary>
[DisplayName("Dekont / Makbuz Bilgileri")]
public class DekontRaporModel
{
    [DisplayName("Dekont / Makbuz No")]
    public string DekontNo { get; set; } = string.Empty;

    [DisplayName("İşlem Tarihi")]
    public string Tarih { get; set; } = string.Empty;

    [DisplayName("İşlem Tipi (Tahsilat/Ödeme/Virman)")]
    public string IslemTipi { get; set; } = string.Empty;

    [DisplayName("İşlem Yönü (Borç / Alacak)")]
    public string IslemYonu { get; set; } = string.Empty;

    [DisplayName("Dekont Tutarı")]
    public decimal Tutar { get; set; }

    [DisplayName("Dekont Tutarı Formatlı")]
    public string TutarStr => Tutar.ToString("N2") + " ₺";

    [DisplayName("Kasa / Banka / Hesap Adı")]
    public string KasaBankaAdi { get; set; } = string.Empty;

    [DisplayName("Makbuz Başlığı")]
    public string MakbuzTipi { get; set; } = "CARİ İŞLEM DEKONTU";

    [DisplayName("Yazıyla Dekont Tutarı")]
    public string YaziylaTutar { get; set; } = string.Empty;

    [DisplayName("İşlem Öncesi Bakiye")]
    public decimal OncekiBakiye { get; set; }

    [DisplayName("İşlem Öncesi Bakiye Formatlı")]
    public string OncekiBakiyeStr => OncekiBakiye.ToString("N2") + " ₺";

    [DisplayName("İşlem Sonrası Güncel Bakiye")]
    public decimal SonrakiBakiye { get; set; }

    [DisplayName("İşlem Sonrası Güncel Bakiye Formatlı")]
    public string SonrakiBakiyeStr => SonrakiBakiye.ToString("N2") + " ₺";

    [DisplayName("Bakiye Durumu (Borçlu/Alacaklı)")]
    public string BakiyeDurum { get; set; } = string.Empty;

    [DisplayName("Dekont Açıklaması")]
    public string IslemAciklamasi { get; set; } = string.Empty;
}

/// <summary>
/// Root of the report data. Only Belge, Cari, Firma and FinansalToplamlar have flat forwarding
/// properties; DepoTransfer, Dekont and Kalemler are reached only through their own members.
/// </summary>
[DisplayName("VELRELOR Rapor Veri Modeli")]
public class FisRaporModel
{
    // Geriye dönük uyumluluk (Backward Compatibility) için flat property'ler:
    [Browsable(false)]
    public string FisNo { get => Belge.FisNo; set => Belge.FisNo = value; }

    /// <summary>
    /// Each flat property forwards to the nested object on every access, without copying. Setting
    /// Tarih here writes Belge.Tarih, and replacing Belge with a new object changes what Tarih
    /// returns. Because each getter dereferences the nested object, assigning null to Belge, Cari,
    /// Firma or FinansalToplamlar makes these accessors throw NullReferenceException.
    /// </summary>
    [Browsable(false)]
    public string Tarih { get => Belge.Tarih; set => Belge.Tarih = value; }

    [Browsable(false)]
    public string FisTuru { get => Belge.FisTuru; set => Belge.FisTuru = value; }

    [Browsable(false)]
    public string BelgeBasligi { get => Belge.BelgeBasligi; set => Belge.BelgeBasligi = value; }

    [Browsable(false)]
    public string CariKodu { get => Cari.CariKodu; set => Cari.CariKodu = value; }

    [Browsable(false)]
    public string CariAdi { get => Cari.CariAdi; set => Cari.CariAdi = value; }
    
    [Browsable(false)]
    public string VergiDairesi { get => Cari.VergiDairesi; set => Cari.VergiDairesi = value; }

    [Browsable(false)]
    public string VergiNo { get => Cari.VergiNo; set => Cari.VergiNo = value; }

    [Browsable(false)]
    public string Adres { get => Cari.Adres; set => Cari.Adres = value; }

    [Browsable(false)]
    public string Telefon { get => Cari.Telefon; set => Cari.Telefon = value; }
    
    [Browsable(false)]
    public string Aciklama { get => Belge.Aciklama; set => Belge.Aciklama = value; }

    /// <summary>
    /// The flat name differs from the nested one: FirmaAdi maps to Firma.FirmaUnvan, the full
    /// title, not to KisaAd.
    /// </summary>
    [Browsable(false)]
    public string FirmaAdi { get => Firma.FirmaUnvan; set => Firma.FirmaUnvan = value; }

    [Browsable(false)]
    public string FirmaAdres { get => Firma.Adres; set => Firma.Adres = value; }

    [Browsable(false)]
    public string FirmaTelefon { get => Firma.Telefon; set => Firma.Telefon = value; }
    
    /// <summary>
    /// Maps to the stored combined field, not to the separate VergiDairesi and VergiNo of Firma.
    /// </summary>
    [Browsable(false)]
    public string FirmaVergiDairesiNo { get => Firma.VergiDairesiVeNo; set => Firma.VergiDairesiVeNo = value; }

    [Browsable(false)]
    public string YaziylaTutar { get => FinansalToplamlar.YaziylaTutar; set => FinansalToplamlar.YaziylaTutar = value; }

    [Browsable(false)]
    public decimal AraToplam { get => FinansalToplamlar.AraToplam; set => FinansalToplamlar.AraToplam = value; }

    [Browsable(false)]
    public decimal ToplamIskonto { get => FinansalToplamlar.ToplamIskonto; set => FinansalToplamlar.ToplamIskonto = value; }
    
    [Browsable(false)]
    public decimal ToplamKdv { get => FinansalToplamlar.ToplamKdv; set => FinansalToplamlar.ToplamKdv = value; }
    
    [Browsable(false)]
    public decimal NetToplam { get => FinansalToplamlar.NetToplam; set => FinansalToplamlar.NetToplam = value; }

    /// <summary>
    /// Read-only because the nested string is computed. Set AraToplam to change it.
    /// </summary>
    [Browsable(false)]
    public string AraToplamStr => FinansalToplamlar.AraToplamStr;

    [Browsable(false)]
    public string ToplamIskontoStr => FinansalToplamlar.ToplamIskontoStr;

    [Browsable(false)]
    public string ToplamKdvStr => FinansalToplamlar.ToplamKdvStr;

    [Browsable(false)]
    public string NetToplamStr => FinansalToplamlar.NetToplamStr;

    // Geriye dönük uyumluluk alanları Browsable(false) ile şablon tasarımcısında gizlenir.
    // Kurumsal / Nested (İç İçe) Alt Modeller — Tasarımcı şablonunda alt başlıklar halinde gösterilecek:
    [DisplayName("Firma Bilgileri")]
    public FirmaRaporModel Firma { get; set; } = new FirmaRaporModel();

    [DisplayName("Cari Bilgileri")]
    public CariRaporModel Cari { get; set; } = new CariRaporModel();

    [DisplayName("Belge Bilgileri")]
    public BelgeRaporModel Belge { get; set; } = new BelgeRaporModel();

    [DisplayName("Finansal Toplamlar")]
    public FinansalToplamlarRaporModel FinansalToplamlar { get; set; } = new FinansalToplamlarRaporModel();

    [DisplayName("Depo Transfer Bilgileri")]
    public DepoTransferRaporModel DepoTransfer { get; set; } = new DepoTransferRaporModel();

    [DisplayName("Dekont Bilgileri")]
    public DekontRaporModel Dekont { get; set; } = new DekontRaporModel();

    /// <summary>
    /// Starts as an empty list, so a new instance never has null lines. Rows are added by callers.
    /// </summary>
    [DisplayName("Kalemler / Satırlar Tablosu")]
    public List<FisKalemRaporModel> Kalemler { get; set; } = new List<FisKalemRaporModel>();
}

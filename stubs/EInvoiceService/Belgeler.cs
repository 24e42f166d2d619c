// Stand-in for the e-invoice web service (not available here): the documents file it serves from. A JSON file with
// the users who may log in for a company (VKN), the integrators the VDS gateway lists, and each company's incoming
// invoices and despatch advices (dates as yyyy-MM-dd). It is read again on every request, so edits apply at once.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace EInvoiceService
{
    [DataContract]
    public class Belgeler
    {
        [DataMember] public Kullanici[] Kullanicilar { get; set; } = new Kullanici[0];
        [DataMember] public string[] Entegratorler { get; set; } = new string[0];
        [DataMember] public GelenFatura[] Faturalar { get; set; } = new GelenFatura[0];
        [DataMember] public GelenIrsaliye[] Irsaliyeler { get; set; } = new GelenIrsaliye[0];

        public static Belgeler Oku(string dosya)
        {
            using (var akis = File.OpenRead(dosya))
                return (Belgeler)new DataContractJsonSerializer(typeof(Belgeler)).ReadObject(akis);
        }

        public static DateTime Tarih(string metin) => DateTime.ParseExact(metin, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    [DataContract]
    public class Kullanici
    {
        [DataMember] public string Vkn { get; set; }
        [DataMember] public string KullaniciAdi { get; set; }
        [DataMember] public string Sifre { get; set; }
    }

    [DataContract]
    public class GelenFatura
    {
        /// <summary>The receiving company's VKN: the invoice lies in that company's inbox.</summary>
        [DataMember] public string AliciVkn { get; set; }
        [DataMember] public string FaturaNo { get; set; }
        [DataMember] public string Tarih { get; set; }
        [DataMember] public string GondericiVkn { get; set; }
        [DataMember] public string GondericiUnvan { get; set; }
        [DataMember] public decimal Tutar { get; set; }
        [DataMember] public string Durum { get; set; }
    }

    [DataContract]
    public class GelenIrsaliye
    {
        [DataMember] public string AliciVkn { get; set; }
        [DataMember] public string IrsaliyeNo { get; set; }
        [DataMember] public string Tarih { get; set; }
        [DataMember] public string GondericiVkn { get; set; }
        [DataMember] public string GondericiUnvan { get; set; }
        [DataMember] public string Durum { get; set; }
    }
}

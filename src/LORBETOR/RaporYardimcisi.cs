/*
 * Manages the .repx report templates kept in one folder under the common application data
 * directory. A static constructor first registers the report model types with DevExpress
 * deserialization settings so that saved layouts naming them can be loaded. GetVarsayilanSablonAdi
 * picks a template by receipt type, then by a saved config file, then from the folder listing.
 * GetSablonlar lists the folder, but first calls VarsayilanSablonlariOlustur. That method rebuilds
 * any missing or malformed built-in template through YeniSablonOlustur, which hands an empty
 * pixel-unit report to a layout builder chosen by FisSablonTipi. Every path is built from
 * RaporKlasoru, which creates the folder on demand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

namespace LORBETOR._4
{
    public static partial class RaporYardimcisi
    {
        /// <summary>
        /// A static constructor runs once, before the first access to any static member, so the
        /// registrations are in place before this class loads or saves any layout.
        /// </summary>
        static RaporYardimcisi()
        {
            GuvenilenTurleriKaydet();
        }

        /// <summary>
        /// Each model is registered three ways: by Type, by its containing assembly (as an object
        /// and by name), and by full type-name string for the _4, _3 and _2 namespaces. Layouts
        /// that record any of these names can then resolve. A single catch covers every call, so an
        /// exception ends all the registrations after the failing one.
        /// </summary>
        public static void GuvenilenTurleriKaydet()
        {
            try
            {
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(FisRaporModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(FirmaRaporModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(CariRaporModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(BelgeRaporModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(FinansalToplamlarRaporModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(DepoTransferRaporModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(DekontRaporModel));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(typeof(FisKalemRaporModel));
                
                // Assembly üzerinden kaydet (daha garanti)
                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly(typeof(FisRaporModel).Assembly);
                // Registration by assembly name covers assemblies that are not referenced here as
                // Type objects.
                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly("LORBETOR.4");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly("LORBETOR.3");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly("LORBETOR.2");

                // String üzerinden kaydet
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.FisRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.FirmaRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.CariRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.BelgeRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.FinansalToplamlarRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.DepoTransferRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.DekontRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._4.FisKalemRaporModel");

                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.FisRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.FirmaRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.CariRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.BelgeRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.FinansalToplamlarRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.DepoTransferRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.DekontRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._3.FisKalemRaporModel");

                // Only two model names are registered under the _2 namespace, against eight each
                // for _4 and _3.
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._2.FisRaporModel");
                DevExpress.Utils.DeserializationSettings.RegisterTrustedClass("LORBETOR._2.FisKalemRaporModel");
            }
            catch { }
        }
        /// <summary>
        /// The path is rebuilt and the directory is checked on every get, so each File.Exists call
        /// in this class touches the disk twice. Exceptions from CreateDirectory are not caught
        /// here and reach the caller.
        /// </summary>
        public static string RaporKlasoru
        {
            get
            {
                // ProgramData içinde uygulamaya özel bir klasör
                string klasor = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "RaporSablonlari");
                if (!Directory.Exists(klasor)) Directory.CreateDirectory(klasor);

                return klasor;
            }
        }

        /// <summary>
        /// The search runs in this order: a template matched by keyword, the name saved in
        /// varsayilan.cfg, A4_Standart_Fatura.repx if it is listed, and then the first .repx found.
        /// If the folder is empty, the A4 name is returned even though no such file exists.
        /// </summary>
        public static string GetVarsayilanSablonAdi(string fisTuru = null)
        {
            if (!string.IsNullOrEmpty(fisTuru))
            {
                // The chain uses else-if, so a type containing both "Makbuz" and "Transfer" only
                // tries the dekont template. If that template is missing, the code skips the
                // transfer check and falls through to the config file.
                if (fisTuru.IndexOf("Dekont", StringComparison.OrdinalIgnoreCase) >= 0 || 
                    fisTuru.IndexOf("Makbuz", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    string dekont = "A5_Cari_Islem_Dekontu.repx";
                    if (File.Exists(Path.Combine(RaporKlasoru, dekont))) return dekont;
                }
                else if (fisTuru.IndexOf("Transfer", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    string transfer = "A4_Depolar_Arasi_Transfer.repx";
                    if (File.Exists(Path.Combine(RaporKlasoru, transfer))) return transfer;
                }
                else if (fisTuru.IndexOf("İrsaliye", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    string irsaliye = "A4_Sevk_Irsaliyesi.repx";
                    if (File.Exists(Path.Combine(RaporKlasoru, irsaliye))) return irsaliye;
                }
                else if (fisTuru.IndexOf("Teklif", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    string teklif = "A4_Fiyat_Teklifi.repx";
                    if (File.Exists(Path.Combine(RaporKlasoru, teklif))) return teklif;
                }
            }

            // The config holds one file name, which is trimmed. It is ignored when empty or when
            // the named file is missing. Read errors are swallowed so the fallback steps still
            // run.
            try
            {
                string cfg = Path.Combine(RaporKlasoru, "varsayilan.cfg");
                if (File.Exists(cfg))
                {
                    string sablon = File.ReadAllText(cfg).Trim();
                    if (!string.IsNullOrEmpty(sablon) && File.Exists(Path.Combine(RaporKlasoru, sablon)))
                        return sablon;
                }
            }
            catch { }

            // Eğer varsayılan yapılandırma yoksa A4 Standardı öncelikli yap
            var sablonlar = GetSablonlar();
            // GetSablonlar has just regenerated the built-ins, so this name is normally present
            // unless it could not be written.
            if (sablonlar.Contains("A4_Standart_Fatura.repx")) return "A4_Standart_Fatura.repx";
            
            // A4 Standardı yoksa ilk repx'i dön
            return sablonlar.Count > 0 ? sablonlar[0] : "A4_Standart_Fatura.repx";
        }

        /// <summary>
        /// The name is written exactly as given, without checking that the file exists, because the
        /// reader does that check. A null writes an empty file, which GetVarsayilanSablonAdi treats
        /// as no choice.
        /// </summary>
        public static void SetVarsayilanSablonAdi(string sablonAdi)
        {
            try 
            {
                string cfg = Path.Combine(RaporKlasoru, "varsayilan.cfg");
                File.WriteAllText(cfg, sablonAdi ?? "");
            }
            catch { }
        }
        /// <summary>
        /// Each call rewrites any built-in template that is missing or malformed, so listing has
        /// disk side effects. Only file names are returned, in Directory.GetFiles order. On an
        /// error the list holds whatever was collected before it, and may be empty.
        /// </summary>
        public static List<string> GetSablonlar()
        {
            VarsayilanSablonlariOlustur();
            var liste = new List<string>();
            try
            {
                foreach (var file in Directory.GetFiles(RaporKlasoru, "*.repx"))
                {
                    liste.Add(Path.GetFileName(file));
                }
            }
            catch { }
            return liste;
        }

        /// <summary>
        /// There are nine built-in templates. Each one is rebuilt when forceRecreate is true, when
        /// its file is missing, or when SablonGecerliMi rejects it. One try wraps all nine, so an
        /// exception while building one skips the rest.
        /// </summary>
        public static void VarsayilanSablonlariOlustur(bool forceRecreate = false)
        {
            try
            {
                string varsayilan1 = Path.Combine(RaporKlasoru, "A4_Standart_Fatura.repx");
                // For example, with forceRecreate false and the file present but lacking a detail
                // band, the condition is false || false || true, so the template is rebuilt.
                if (forceRecreate || !File.Exists(varsayilan1) || !SablonGecerliMi(varsayilan1))
                {
                    YeniSablonOlustur("A4_Standart_Fatura.repx", FisSablonTipi.A4Fatura);
                }

                string varsayilan2 = Path.Combine(RaporKlasoru, "Termal_80mm_Bilgi_Fisi.repx");
                if (forceRecreate || !File.Exists(varsayilan2) || !SablonGecerliMi(varsayilan2))
                {
                    YeniSablonOlustur("Termal_80mm_Bilgi_Fisi.repx", FisSablonTipi.Termal80mm);
                }

                string varsayilan3 = Path.Combine(RaporKlasoru, "A4_Sevk_Irsaliyesi.repx");
                if (forceRecreate || !File.Exists(varsayilan3) || !SablonGecerliMi(varsayilan3))
                {
                    YeniSablonOlustur("A4_Sevk_Irsaliyesi.repx", FisSablonTipi.A4Irsaliye);
                }

                string varsayilan4 = Path.Combine(RaporKlasoru, "A4_Fiyat_Teklifi.repx");
                if (forceRecreate || !File.Exists(varsayilan4) || !SablonGecerliMi(varsayilan4))
                {
                    YeniSablonOlustur("A4_Fiyat_Teklifi.repx", FisSablonTipi.A4Teklif);
                }

                string varsayilan5 = Path.Combine(RaporKlasoru, "A5_Yarim_Sayfa_Fatura.repx");
                if (forceRecreate || !File.Exists(varsayilan5) || !SablonGecerliMi(varsayilan5))
                {
                    YeniSablonOlustur("A5_Yarim_Sayfa_Fatura.repx", FisSablonTipi.A5Fatura);
                }

                string varsayilan6 = Path.Combine(RaporKlasoru, "A5_Cari_Islem_Dekontu.repx");
                if (forceRecreate || !File.Exists(varsayilan6) || !SablonGecerliMi(varsayilan6))
                {
                    YeniSablonOlustur("A5_Cari_Islem_Dekontu.repx", FisSablonTipi.Dekont);
                }

                string varsayilan7 = Path.Combine(RaporKlasoru, "Termal_80mm_Dekont.repx");
                if (forceRecreate || !File.Exists(varsayilan7) || !SablonGecerliMi(varsayilan7))
                {
                    YeniSablonOlustur("Termal_80mm_Dekont.repx", FisSablonTipi.TermalDekont);
                }

                string varsayilan8 = Path.Combine(RaporKlasoru, "A4_Depolar_Arasi_Transfer.repx");
                if (forceRecreate || !File.Exists(varsayilan8) || !SablonGecerliMi(varsayilan8))
                {
                    YeniSablonOlustur("A4_Depolar_Arasi_Transfer.repx", FisSablonTipi.DepoTransferA4);
                }

                string varsayilan9 = Path.Combine(RaporKlasoru, "Termal_80mm_Transfer.repx");
                if (forceRecreate || !File.Exists(varsayilan9) || !SablonGecerliMi(varsayilan9))
                {
                    YeniSablonOlustur("Termal_80mm_Transfer.repx", FisSablonTipi.DepoTransferTermal);
                }
            }
            catch { }
        }

        /// <summary>
        /// Validity is a plain text search of the layout XML for a DetailBand control. A missing
        /// file counts as invalid, but a read failure counts as valid.
        /// </summary>
        private static bool SablonGecerliMi(string dosyaYolu)
        {
            try
            {
                if (!File.Exists(dosyaYolu)) return false;
                string icerik = File.ReadAllText(dosyaYolu);
                // Detay bandı yoksa bozuktur
                return icerik.Contains("ControlType=\"DetailBand\"");
            }
            catch 
            { 
                return true; // Okunamıyorsa ellemeyelim
            }
        }
        /// <summary>
        /// An empty or null name does nothing. A name without the extension gets one, so "Ozel"
        /// becomes "Ozel.repx". An existing file with that name is overwritten.
        /// </summary>
        public static void YeniSablonOlustur(string sablonAdi, FisSablonTipi tip)
        {
            if (string.IsNullOrEmpty(sablonAdi)) return;
            if (!sablonAdi.EndsWith(".repx", StringComparison.OrdinalIgnoreCase))
                sablonAdi += ".repx";

            string fullPath = Path.Combine(RaporKlasoru, sablonAdi);
            
            XtraReport report = new XtraReport();
            // The unit is set before Dpi is read, so the value passed to the builders matches
            // pixel units.
            report.ReportUnit = ReportUnit.Pixels;
            float dpi = report.Dpi;
            
            if (tip == FisSablonTipi.Termal80mm)
            {
                OlusturTermal80mm(report, dpi);
            }
            else if (tip == FisSablonTipi.A5Fatura)
            {
                OlusturA5Fatura(report, dpi);
            }
            else if (tip == FisSablonTipi.Dekont)
            {
                OlusturDekont(report, dpi);
            }
            else if (tip == FisSablonTipi.TermalDekont)
            {
                OlusturTermalDekont(report, dpi);
            }
            else if (tip == FisSablonTipi.DepoTransferA4)
            {
                OlusturDepoTransferA4(report, dpi);
            }
            else if (tip == FisSablonTipi.DepoTransferTermal)
            {
                OlusturDepoTransferTermal(report, dpi);
            }
            else
            {
                // Any FisSablonTipi not handled above, such as A4Fatura, A4Irsaliye or A4Teklif,
                // goes to the shared A4 builder, which receives the type.
                OlusturA4Belge(report, dpi, tip);
            }

            // An empty FisRaporModel list gives the saved layout that type as its data source
            // without any rows.
            report.DataSource = new List<FisRaporModel> { };
            report.SaveLayoutToXml(fullPath);
        }
    }
}

/*
 * Defines two enums: licensable features, numbered implicitly, and license packages, numbered
 * explicitly from 0 to 5.
 */
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using System.IO.Ports;
using System.Security.Cryptography;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data.Mask;
using System.Resources;
using System.Management;
using DevExpress.XtraReports.UI;
using DevExpress.Utils.Serializing.Helpers;
using System.Net.Mail;

namespace LORBETOR._4
{
    /// <summary>
    /// The members have no explicit values, so each takes its position from 0 (Yedekleme) to 21
    /// (MobilSaha), and inserting or reordering members shifts every later number.
    /// </summary>
    public enum LisansOzellik
    {
        Yedekleme,
        CariTemel,
        KasaYonetimi,
        StokVeFis,
        HizliSatisVeZ,
        WhatsAppEkstreVeMutabakat,
        TahsilatPlanVeHatirlatma,
        KirmiziListeVeRisk,
        IskontoIslemi,
        Dashboard,
        CekVeSenet,
        BarkodEtiket,
        CokluDepoTransfer,
        VeriAmbariRapor,
        TopluFiyatGuncelle,
        StokCariBirlestir,
        SistemLoglari,
        FizikiPos,
        EBelge,
        SqlScript,
        MasauastuAiVePatronZ,
        MobilSaha
    }

    public enum LisansPaketi
    {
        /// <summary>
        /// Because this is 0, it is the value of any LisansPaketi that is never assigned.
        /// </summary>
        SuresizDolmus = 0,
        Baslangic = 1,
        Esnaf = 2,
        Avantajli = 3,
        ProErp = 4,
        Vip = 5
    }
}

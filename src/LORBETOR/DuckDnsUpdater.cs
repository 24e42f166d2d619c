/*
 * Start only writes a log entry saying the automatic IP updater is disabled, and Stop does
 * nothing.
 */
using System.Net.Http;
using System.Net.NetworkInformation;

namespace LORBETOR._4
{
    public static class DuckDnsUpdater
    {
        public static void Baslat()
        {
            Logger.Kaydet("Sistem", "DuckDNS", "VDS Tünel mimarisine geçildiği için otomatik IP güncelleyici devre dışı bırakıldı.");
        }

        public static void Durdur()
        {
        }
    }
}

using System;
using System.Data;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    public class NorroRaServiceHelper
    {
        /// <summary>
        /// Returns fixed sample rows after a 1.5 second delay. It makes no service call.
        /// </summary>
        public static async Task<DataTable> GetGelenFaturalarAsync(string vkn, string user, string pass)
        {
            await Task.Delay(1500);

            DataTable dt = new DataTable();
            // Every column except Tutar is untyped string, so Tarih holds dd.MM.yyyy text and not
            // DateTime values.
            dt.Columns.Add("Tarih");
            dt.Columns.Add("Fatura No");
            dt.Columns.Add("Cari Ünvan");
            dt.Columns.Add("Tutar", typeof(decimal));
            dt.Columns.Add("Durum");

            // If a credential is missing, the user is warned and an empty table with the same
            // columns is returned, never null.
            if (string.IsNullOrEmpty(vkn) || string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pass))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen e-Entegrasyon ayarlarından İşNet VKN, Kullanıcı Adı ve Şifre bilgilerinizi eksiksiz girin.",
                    "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return dt;
            }

            dt.Rows.Add(DateTime.Now.AddDays(-1).ToString("dd.MM.yyyy"), "ISN2026000000123", "ÖRNEK TEKNOLOJİ A.Ş.", 15250.50m, "Onaylandı");
            dt.Rows.Add(DateTime.Now.AddDays(-2).ToString("dd.MM.yyyy"), "ISN2026000000124", "TOPTAN GIDA SAN. TİC.", 3400.00m, "Bekliyor");
            dt.Rows.Add(DateTime.Now.AddDays(-3).ToString("dd.MM.yyyy"), "ISN2026000000125", "BİLGİ İŞLEM HİZMETLERİ", 750.00m, "İptal");

            return dt;
        }
    }
}

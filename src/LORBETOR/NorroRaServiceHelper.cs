using System;
using System.Data;
using System.Threading.Tasks;
using AllaRel;

namespace LORBETOR._4
{
    public class NorroRaServiceHelper
    {
        /// <summary>
        /// Fetches the company's incoming invoices from the e-invoice service through AllaRel's InvoiceServiceClient.
        /// </summary>
        public static async Task<DataTable> GetGelenFaturalarAsync(string vkn, string user, string pass)
        {
            DataTable dt = new DataTable();
            // Every column except Tutar is untyped string, so Tarih holds dd.MM.yyyy text and not
            // DateTime values.
            dt.Columns.Add("Tarih");
            dt.Columns.Add("Fatura No");
            dt.Columns.Add("Cari Ünvan");
            dt.Columns.Add("Tutar", typeof(decimal));
            dt.Columns.Add("Durum");

            var yanit = await ServisCagirAsync(vkn, user, pass, c => c.SearchInvoice(new SearchInvoiceRequest { CompanyTaxCode = vkn, InvoiceDirection = InvoiceDirectionType.Incoming }));
            // In an incoming invoice the contract's one party (Receiver) is the other side: the sender.
            foreach (var f in yanit?.Invoices ?? new AllaRel.Invoice[0])
                dt.Rows.Add(f.InvoiceDate.ToString("dd.MM.yyyy"), f.InvoiceNumber, f.Receiver?.ReceiverName, f.TotalPayableAmount, f.Status?.ToString().Replace('_', ' '));

            return dt;
        }

        /// <summary>
        /// Fetches the company's incoming despatch advices, in the columns of the E-İrsaliyeler grid.
        /// </summary>
        public static async Task<DataTable> GetGelenIrsaliyelerAsync(string vkn, string user, string pass)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Tarih");
            dt.Columns.Add("İrsaliye No");
            dt.Columns.Add("Cari Ünvan");
            dt.Columns.Add("Durum");

            var yanit = await ServisCagirAsync(vkn, user, pass, c => c.SearchDespatchAdvice(new SearchDespatchAdviceRequest { CompanyTaxCode = vkn, DespatchAdviceDirection = InvoiceDirectionType.Incoming }));
            foreach (var i in yanit?.DespatchAdvices ?? new AllaRel.DespatchAdvice[0])
                dt.Rows.Add(i.DespatchAdviceDate.ToString("dd.MM.yyyy"), i.DespatchAdviceNumber, i.DespatchSupplierParty?.ReceiverName, i.Status?.ToString().Replace('_', ' '));

            return dt;
        }

        /// <summary>
        /// Logs in with ValidateUserCompany (the contract's place for the user and password), then runs the search.
        /// A missing credential, a refusal or a connection error is shown to the user and gives null, so the
        /// callers return an empty table with the same columns, never null.
        /// </summary>
        private static async Task<T> ServisCagirAsync<T>(string vkn, string user, string pass, Func<InvoiceServiceClient, T> arama) where T : BaseResponse
        {
            if (string.IsNullOrEmpty(vkn) || string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pass))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Lütfen e-Entegrasyon ayarlarından İşNet VKN, Kullanıcı Adı ve Şifre bilgilerinizi eksiksiz girin.",
                    "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return null;
            }

            string hata;
            try
            {
                // An empty ServisAdresi keeps the generated endpoint's own address.
                string adres = EEntegrasyonConfig.AyarlariGetir().ServisAdresi?.Trim() ?? "";
                var uc = adres.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                    ? InvoiceServiceClient.EndpointConfiguration.InvoiceServiceBasicHttpEndpoint
                    : InvoiceServiceClient.EndpointConfiguration.InvoiceServiceBasicHttpsEndpoint;
                var (giris, sonuc) = await Task.Run(() =>
                {
                    var client = adres == "" ? new InvoiceServiceClient(uc) : new InvoiceServiceClient(uc, adres);
                    try
                    {
                        var g = client.ValidateUserCompany(new ValidateUserCompanyRequest { CompanyTaxCode = vkn, UserTaxCode = user, UserPassword = pass });
                        return (g, g.Result == ResultType.Success ? arama(client) : null);
                    }
                    finally { client.Abort(); }
                });
                if (giris.Result == ResultType.Success && sonuc.Result == ResultType.Success) return sonuc;
                hata = giris.Result != ResultType.Success ? giris.ErrorMessage : sonuc.ErrorMessage;
            }
            catch (Exception ex) { hata = ex.Message; }

            DevExpress.XtraEditors.XtraMessageBox.Show("e-Belge servisinden bilgi alınamadı:\n\n" + hata,
                "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            return null;
        }
    }
}

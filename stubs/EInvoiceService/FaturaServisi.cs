// Stand-in for the e-invoice web service (not available here): answers ValidateUserCompany, SearchInvoice and
// SearchDespatchAdvice over SOAP (BasicHttpBinding, WCF self-hosted) from the documents file it is started with.
// A login is refused unless the file holds that user and password for the company's VKN; a search returns the
// company's incoming documents (the file holds incoming documents only, so an outgoing search finds none).
using System;
using System.Linq;
using System.ServiceModel;

namespace EInvoiceService
{
    /// <summary>
    /// One instance serves all calls concurrently. Baslat opens a ServiceHost on Adres with a
    /// BasicHttpBinding. Each operation filters the parsed file by CompanyTaxCode (and, for
    /// searches, by direction), maps the matching entries and logs the outcome to the console.
    /// Dispose closes the host, aborting it if closing throws.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class FaturaServisi : IInvoiceService, IDisposable
    {
        /// <summary>The path the generated client's endpoints use (InvoiceServiceClient.GetEndpointAddress).</summary>
        public const string Yol = "/InvoiceService/ServiceContract/InvoiceService.svc";

        private readonly string _dosya;
        private ServiceHost _host;

        public string Adres { get; }

        public FaturaServisi(string belgeDosyasi, int port)
        {
            _dosya = belgeDosyasi;
            Adres = "http://127.0.0.1:" + port + Yol;
        }

        public void Baslat()
        {
            _host = new ServiceHost(this, new Uri(Adres));
            _host.AddServiceEndpoint(typeof(IInvoiceService), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, "");
            _host.Open();
        }

        public ValidateUserCompanyResponse ValidateUserCompany(ValidateUserCompanyRequest request)
        {
            bool gecerli = Belgeler.Oku(_dosya).Kullanicilar.Any(k => k.Vkn == request.CompanyTaxCode && k.KullaniciAdi == request.UserTaxCode && k.Sifre == request.UserPassword);
            Console.WriteLine($"ValidateUserCompany VKN={request.CompanyTaxCode} user={request.UserTaxCode}: {(gecerli ? "ok" : "refused")}");
            return gecerli
                ? new ValidateUserCompanyResponse { Result = ResultType.Success }
                : new ValidateUserCompanyResponse { Result = ResultType.Failed, ErrorMessage = "Kullanıcı adı veya şifre hatalı (VKN " + request.CompanyTaxCode + ")." };
        }

        public SearchInvoiceResponse SearchInvoice(SearchInvoiceRequest request)
        {
            var faturalar = Belgeler.Oku(_dosya).Faturalar
                .Where(f => request.InvoiceDirection == InvoiceDirectionType.Incoming && f.AliciVkn == request.CompanyTaxCode)
                .Select(f => new Invoice
                {
                    InvoiceDate = Belgeler.Tarih(f.Tarih),
                    InvoiceNumber = f.FaturaNo,
                    Receiver = new AddressBookEntry { ReceiverName = f.GondericiUnvan, ReceiverTaxCode = f.GondericiVkn },
                    Status = f.Durum,
                    TotalPayableAmount = f.Tutar,
                }).ToArray();
            Console.WriteLine($"SearchInvoice VKN={request.CompanyTaxCode} {request.InvoiceDirection}: {faturalar.Length} invoice(s)");
            return new SearchInvoiceResponse { Result = ResultType.Success, Invoices = faturalar };
        }

        public SearchDespatchAdviceResponse SearchDespatchAdvice(SearchDespatchAdviceRequest request)
        {
            var irsaliyeler = Belgeler.Oku(_dosya).Irsaliyeler
                .Where(i => request.DespatchAdviceDirection == InvoiceDirectionType.Incoming && i.AliciVkn == request.CompanyTaxCode)
                .Select(i => new DespatchAdvice
                {
                    DespatchAdviceDate = Belgeler.Tarih(i.Tarih),
                    DespatchAdviceNumber = i.IrsaliyeNo,
                    DespatchSupplierParty = new AddressBookEntry { ReceiverName = i.GondericiUnvan, ReceiverTaxCode = i.GondericiVkn },
                    Status = i.Durum,
                }).ToArray();
            Console.WriteLine($"SearchDespatchAdvice VKN={request.CompanyTaxCode} {request.DespatchAdviceDirection}: {irsaliyeler.Length} despatch advice(s)");
            return new SearchDespatchAdviceResponse { Result = ResultType.Success, DespatchAdvices = irsaliyeler };
        }

        public void Dispose()
        {
            if (_host == null) return;
            try { _host.Close(); } catch { _host.Abort(); }
            _host = null;
        }
    }
}

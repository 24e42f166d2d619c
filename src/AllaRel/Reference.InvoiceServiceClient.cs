namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchInsurance", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataTypes")]
    public class SearchInsurance {
        
        private bool CopyIndicatorField;
        
        private decimal CrossRateField;
        
        private System.DateTime CrossRateDateField;
        
        private string CurrencyCodeField;

        private System.DateTime DocumentDateField;
        
        private System.DateTime DocumentTimeField;
        
        private string EttnField;
        
        private string ExternalInsuranceCodeField;

        private string ExternalUrlField;
        
        private InsuranceDetail[] InsuranceDetailsField;
        
        private string InsuranceDocumentNumberField;
        
        private byte[] InsurancePdfField;

        private System.DateTime InsurancePeriodEndDateField;
        
        private System.DateTime InsurancePeriodStartDateField;
        
        private InsuranceType InsuranceTypeField;
        
        private byte[] InsuranceXmlField;

        private string[] NotesField;
        
        private AddressBookEntry ReceiverField;
        
        private DocumentReportSendingStatus ReportSendingStatusField;
        
        private DocumentSendingStatus SendingStatusField;

        private DocumentStatus StatusField;
        
        private decimal TotalAllowanceAmountField;
        
        private decimal TotalAmountField;
        
        private decimal TotalChargeAmountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CopyIndicator {
            get {
                return this.CopyIndicatorField;
            }
            set {
                this.CopyIndicatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CrossRate {
            get {
                return this.CrossRateField;
            }
            set {
                this.CrossRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CrossRateDate {
            get {
                return this.CrossRateDateField;
            }
            set {
                this.CrossRateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                this.CurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DocumentDate {
            get {
                return this.DocumentDateField;
            }
            set {
                this.DocumentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DocumentTime {
            get {
                return this.DocumentTimeField;
            }
            set {
                this.DocumentTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalInsuranceCode {
            get {
                return this.ExternalInsuranceCodeField;
            }
            set {
                this.ExternalInsuranceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalUrl {
            get {
                return this.ExternalUrlField;
            }
            set {
                this.ExternalUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InsuranceDetail[] InsuranceDetails {
            get {
                return this.InsuranceDetailsField;
            }
            set {
                this.InsuranceDetailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InsuranceDocumentNumber {
            get {
                return this.InsuranceDocumentNumberField;
            }
            set {
                this.InsuranceDocumentNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] InsurancePdf {
            get {
                return this.InsurancePdfField;
            }
            set {
                this.InsurancePdfField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime InsurancePeriodEndDate {
            get {
                return this.InsurancePeriodEndDateField;
            }
            set {
                this.InsurancePeriodEndDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime InsurancePeriodStartDate {
            get {
                return this.InsurancePeriodStartDateField;
            }
            set {
                this.InsurancePeriodStartDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InsuranceType InsuranceType {
            get {
                return this.InsuranceTypeField;
            }
            set {
                this.InsuranceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] InsuranceXml {
            get {
                return this.InsuranceXmlField;
            }
            set {
                this.InsuranceXmlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Notes {
            get {
                return this.NotesField;
            }
            set {
                this.NotesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AddressBookEntry Receiver {
            get {
                return this.ReceiverField;
            }
            set {
                this.ReceiverField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReportSendingStatus ReportSendingStatus {
            get {
                return this.ReportSendingStatusField;
            }
            set {
                this.ReportSendingStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentSendingStatus SendingStatus {
            get {
                return this.SendingStatusField;
            }
            set {
                this.SendingStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentStatus Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalAllowanceAmount {
            get {
                return this.TotalAllowanceAmountField;
            }
            set {
                this.TotalAllowanceAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalAmount {
            get {
                return this.TotalAmountField;
            }
            set {
                this.TotalAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalChargeAmount {
            get {
                return this.TotalChargeAmountField;
            }
            set {
                this.TotalChargeAmountField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReturnInvoiceItemResult", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ReturnInvoiceItemResult {
        
        private string ErrorMessageField;
        
        private string EttnField;
        
        private string InvoiceNumberField;
        
        private bool SuccessField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                this.ErrorMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceNumber {
            get {
                return this.InvoiceNumberField;
            }
            set {
                this.InvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Success {
            get {
                return this.SuccessField;
            }
            set {
                this.SuccessField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentViewerLinkRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DocumentViewerLinkRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;

        private string EttnField;
        
        private InvoiceDirectionType InvoiceDirectionField;
        
        private InvoiceDocumentType InvoiceDocumentTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyTaxCode {
            get {
                return this.CompanyTaxCodeField;
            }
            set {
                this.CompanyTaxCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyVendorNumber {
            get {
                return this.CompanyVendorNumberField;
            }
            set {
                this.CompanyVendorNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceDirectionType InvoiceDirection {
            get {
                return this.InvoiceDirectionField;
            }
            set {
                this.InvoiceDirectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceDocumentType InvoiceDocumentType {
            get {
                return this.InvoiceDocumentTypeField;
            }
            set {
                this.InvoiceDocumentTypeField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentViewerLinkResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DocumentViewerLinkResponse {
        
        private string DocumentViewerLinkField;
        
        private string ErrorMessageField;

        private ResultType ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentViewerLink {
            get {
                return this.DocumentViewerLinkField;
            }
            set {
                this.DocumentViewerLinkField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                this.ErrorMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ResultType Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    public class InvoiceServiceClient : System.ServiceModel.ClientBase<IInvoiceService>, IInvoiceService {
        
        public InvoiceServiceClient(EndpointConfiguration endpointConfiguration) : 
                base(GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public InvoiceServiceClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public InvoiceServiceClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public InvoiceServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Threading.Tasks.Task<string> HealthCheckAsync() {
            return base.Channel.HealthCheckAsync();
        }
        
        public System.Threading.Tasks.Task<SendInvoiceResponse> SendInvoiceAsync(SendInvoiceRequest request) {
            return base.Channel.SendInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceResponse> SendInvoiceApiAsync(SendInvoiceRequest request) {
            return base.Channel.SendInvoiceApiAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceXmlResponse> SendInvoiceXmlAsync(SendInvoiceXmlRequest request) {
            return base.Channel.SendInvoiceXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceXmlWithoutInvoiceNumberResponse> SendInvoiceXmlWithoutInvoiceNumberAsync(SendInvoiceXmlWithoutInvoiceNumberRequest request) {
            return base.Channel.SendInvoiceXmlWithoutInvoiceNumberAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceResponse> SendCurrencyInvoiceAsync(SendCurrencyInvoiceRequest request) {
            return base.Channel.SendCurrencyInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceResponse> SendCurrencyInvoiceApiAsync(SendCurrencyInvoiceRequest request) {
            return base.Channel.SendCurrencyInvoiceApiAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendInsuranceResponse> SendInsuranceAsync(SendInsuranceRequest request) {
            return base.Channel.SendInsuranceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendArchiveInvoiceResponse> SendArchiveInvoiceAsync(SendArchiveInvoiceRequest request) {
            return base.Channel.SendArchiveInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendArchiveInvoiceResponse> SendArchiveInvoiceApiAsync(SendArchiveInvoiceRequest request) {
            return base.Channel.SendArchiveInvoiceApiAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendArchiveInvoiceXmlResponse> SendArchiveInvoiceXmlAsync(SendArchiveInvoiceXmlRequest request) {
            return base.Channel.SendArchiveInvoiceXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendArchiveInvoiceXmlWithoutInvoiceNumberResponse> SendArchiveInvoiceXmlWithoutInvoiceNumberAsync(SendArchiveInvoiceXmlWithoutInvoiceNumberRequest request) {
            return base.Channel.SendArchiveInvoiceXmlWithoutInvoiceNumberAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceReplyResponse> SendInvoiceReplyAsync(SendInvoiceReplyRequest request) {
            return base.Channel.SendInvoiceReplyAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateInvoiceStateResponse> UpdateInvoiceStateAsync(UpdateInvoiceStateRequest request) {
            return base.Channel.UpdateInvoiceStateAsync(request);
        }
        
        public System.Threading.Tasks.Task<DirectInvoiceResponse> DirectInvoiceAsync(DirectInvoiceRequest request) {
            return base.Channel.DirectInvoiceAsync(request);
        }
        
        public SearchInvoiceResponse SearchInvoice(SearchInvoiceRequest request) {
            return base.Channel.SearchInvoice(request);
        }
        
        public System.Threading.Tasks.Task<SearchInvoiceResponse> SearchInvoiceAsync(SearchInvoiceRequest request) {
            return base.Channel.SearchInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchAllInvoiceResponse> SearchAllInvoiceAsync(SearchAllInvoiceRequest request) {
            return base.Channel.SearchAllInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchExternalInvoiceResponse> SearchExternalInvoiceAsync(SearchExternalInvoiceRequest request) {
            return base.Channel.SearchExternalInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchArchiveInvoiceResponse> SearchArchiveInvoiceAsync(SearchArchiveInvoiceRequest request) {
            return base.Channel.SearchArchiveInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<ArchiveInvoiceResponse> ArchiveInvoiceAsync(ArchiveInvoiceRequest request) {
            return base.Channel.ArchiveInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeArchiveInvoiceResponse> DeArchiveInvoiceAsync(DeArchiveInvoiceRequest request) {
            return base.Channel.DeArchiveInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<CancelArchiveInvoiceResponse> CancelArchiveInvoiceAsync(CancelArchiveInvoiceRequest request) {
            return base.Channel.CancelArchiveInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<ContestArchiveInvoiceResponse> ContestArchiveInvoiceAsync(ContestArchiveInvoiceRequest request) {
            return base.Channel.ContestArchiveInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<CancelInsuranceResponse> CancelInsuranceAsync(CancelInsuranceRequest request) {
            return base.Channel.CancelInsuranceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendArchiveInvoiceReportResponse> SendArchiveInvoiceReportAsync(SendArchiveInvoiceReportRequest request) {
            return base.Channel.SendArchiveInvoiceReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchArchiveInvoiceReportResponse> SearchArchiveInvoiceReportAsync(SearchArchiveInvoiceReportRequest request) {
            return base.Channel.SearchArchiveInvoiceReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendArchiveInvoiceMailResponse> SendArchiveInvoiceMailAsync(SendArchiveInvoiceMailRequest request) {
            return base.Channel.SendArchiveInvoiceMailAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEttnListResponse> GetEttnListAsync(SearchAllInvoiceRequest request) {
            return base.Channel.GetEttnListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAbbreviationReportResponse> GetAbbreviationReportAsync(GetAbbreviationReportRequest request) {
            return base.Channel.GetAbbreviationReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAbbreviationDetailReportResponse> GetAbbreviationDetailReportAsync(GetAbbreviationDetailReportRequest request) {
            return base.Channel.GetAbbreviationDetailReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<CreateReturnReceiptResponse> CreateReturnReceiptAsync(CreateReturnReceiptRequest request) {
            return base.Channel.CreateReturnReceiptAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendDespatchAdviceResponse> SendDespatchAdviceAsync(SendDespatchAdviceRequest request) {
            return base.Channel.SendDespatchAdviceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendDespatchAdviceXmlResponse> SendDespatchAdviceXmlAsync(SendDespatchAdviceXmlRequest request) {
            return base.Channel.SendDespatchAdviceXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendDespatchAdviceXmlWithoutDespatchAdviceNumberResponse> SendDespatchAdviceXmlWithoutDespatchAdviceNumberAsync(SendDespatchAdviceXmlWithoutDespatchAdviceNumberRequest request) {
            return base.Channel.SendDespatchAdviceXmlWithoutDespatchAdviceNumberAsync(request);
        }
        
        public SearchDespatchAdviceResponse SearchDespatchAdvice(SearchDespatchAdviceRequest request) {
            return base.Channel.SearchDespatchAdvice(request);
        }
        
        public System.Threading.Tasks.Task<SearchDespatchAdviceResponse> SearchDespatchAdviceAsync(SearchDespatchAdviceRequest request) {
            return base.Channel.SearchDespatchAdviceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendReceiptAdviceResponse> SendReceiptAdviceAsync(SendReceiptAdviceRequest request) {
            return base.Channel.SendReceiptAdviceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendReceiptAdviceXmlResponse> SendReceiptAdviceXmlAsync(SendReceiptAdviceXmlRequest request) {
            return base.Channel.SendReceiptAdviceXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendReceiptAdviceXmlWithoutReceiptAdviceNumberResponse> SendReceiptAdviceXmlWithoutReceiptAdviceNumberAsync(SendReceiptAdviceXmlWithoutReceiptAdviceNumberRequest request) {
            return base.Channel.SendReceiptAdviceXmlWithoutReceiptAdviceNumberAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchReceiptAdviceResponse> SearchReceiptAdviceAsync(SearchReceiptAdviceRequest request) {
            return base.Channel.SearchReceiptAdviceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendESMMResponse> SendESMMAsync(SendESMMRequest request) {
            return base.Channel.SendESMMAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendESMMXmlResponse> SendESMMXmlAsync(SendESMMXmlRequest request) {
            return base.Channel.SendESMMXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchESMMResponse> SearchESMMAsync(SearchESMMRequest request) {
            return base.Channel.SearchESMMAsync(request);
        }
        
        public System.Threading.Tasks.Task<CancelESMMResponse> CancelESMMAsync(CancelESMMRequest request) {
            return base.Channel.CancelESMMAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetBalanceResponse> GetCompanyBalanceAsync(GetBalanceRequest request) {
            return base.Channel.GetCompanyBalanceAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetVendorResponse> GetCompanyVendorAsync(GetVendorRequest request) {
            return base.Channel.GetCompanyVendorAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetCompanyApiResponse> GetCompanyAsync(GetCompanyApiRequest request) {
            return base.Channel.GetCompanyAsync(request);
        }
        
        public ValidateUserCompanyResponse ValidateUserCompany(ValidateUserCompanyRequest request) {
            return base.Channel.ValidateUserCompany(request);
        }
        
        public System.Threading.Tasks.Task<ValidateUserCompanyResponse> ValidateUserCompanyAsync(ValidateUserCompanyRequest request) {
            return base.Channel.ValidateUserCompanyAsync(request);
        }
        
        public System.Threading.Tasks.Task<DocumentViewerLinkResponse> GetDocumentViewerLinkAsync(DocumentViewerLinkRequest request) {
            return base.Channel.GetDocumentViewerLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchInsuranceResponse> SearchInsuranceAsync(SearchInsuranceRequest request) {
            return base.Channel.SearchInsuranceAsync(request);
        }
        
        public System.Threading.Tasks.Task<CreateReturnInvoiceResponse> CreateReturnInvoiceAsync(CreateReturnInvoiceRequest request) {
            return base.Channel.CreateReturnInvoiceAsync(request);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.InvoiceServiceBasicHttpEndpoint)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.InvoiceServiceBasicHttpsEndpoint)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("\'{0}\' adlı uç nokta bulunamadı.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.InvoiceServiceBasicHttpEndpoint)) {
                return new System.ServiceModel.EndpointAddress("http://einvoiceservicetest.norrora.net.tr/InvoiceService/ServiceContract/InvoiceServ" +
                        "ice.svc");
            }
            if ((endpointConfiguration == EndpointConfiguration.InvoiceServiceBasicHttpsEndpoint)) {
                return new System.ServiceModel.EndpointAddress("https://einvoiceservicetest.norrora.net.tr/InvoiceService/ServiceContract/InvoiceSer" +
                        "vice.svc");
            }
            throw new System.InvalidOperationException(string.Format("\'{0}\' adlı uç nokta bulunamadı.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            InvoiceServiceBasicHttpEndpoint,
            
            InvoiceServiceBasicHttpsEndpoint,
        }
    }
}

namespace AllaRel {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchAllInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SearchAllInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CurrencyCodeField;
        
        private string EnvelopeIdField;
        
        private string EttnField;
        
        private string[] ExcludeCompanyVendorNumberListField;
        
        private InvoiceDetailStatus[] ExcludeDetailStatusListField;
        
        private string[] ExcludeReceiverTaxCodeListField;
        
        private InvoiceStatus[] ExcludeStatusListField;
        
        private string ExternalInvoiceCodeField;
        
        private string[] IncludeCompanyVendorNumberListField;
        
        private InvoiceDetailStatus[] IncludeDetailStatusListField;
        
        private System.Nullable<bool> IncludeMainCompanyField;
        
        private string[] IncludeReceiverTaxCodeListField;
        
        private InvoiceStatus[] IncludeStatusListField;
        
        private InvoiceDirectionType InvoiceDirectionField;
        
        private System.Nullable<InvoiceType> InvoiceTypeField;
        
        private System.Nullable<bool> IsInvoicePaidField;
        
        private System.Nullable<System.DateTime> MaxApprovalDateField;
        
        private string MaxDirectionDateField;
        
        private System.Nullable<System.DateTime> MaxInvoiceCreationDateField;
        
        private System.Nullable<System.DateTime> MaxInvoiceDateField;
        
        private string MaxInvoiceNumberField;
        
        private System.Nullable<System.DateTime> MaxLastPaymentDateField;
        
        private System.Nullable<System.DateTime> MaxOrderDateField;
        
        private System.Nullable<System.DateTime> MaxPaymentDateField;
        
        private System.Nullable<decimal> MaxTotalPayableAmountField;
        
        private System.Nullable<System.DateTime> MinApprovalDateField;
        
        private string MinDirectionDateField;
        
        private System.Nullable<System.DateTime> MinInvoiceCreationDateField;
        
        private System.Nullable<System.DateTime> MinInvoiceDateField;
        
        private string MinInvoiceNumberField;
        
        private System.Nullable<System.DateTime> MinLastPaymentDateField;
        
        private System.Nullable<System.DateTime> MinOrderDateField;
        
        private System.Nullable<System.DateTime> MinPaymentDateField;
        
        private System.Nullable<decimal> MinTotalPayableAmountField;
        
        private string OrderNumberField;
        
        private PaginationInfoRequest PagingRequestField;
        
        private string ReceiverNameField;
        
        private string ReceiverTaxCodeField;
        
        private InvoiceResultSet ResultSetField;
        
        private System.Nullable<ScenarioType> ScenarioTypeField;
        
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
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                this.CurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EnvelopeId {
            get {
                return this.EnvelopeIdField;
            }
            set {
                this.EnvelopeIdField = value;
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
        public string[] ExcludeCompanyVendorNumberList {
            get {
                return this.ExcludeCompanyVendorNumberListField;
            }
            set {
                this.ExcludeCompanyVendorNumberListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceDetailStatus[] ExcludeDetailStatusList {
            get {
                return this.ExcludeDetailStatusListField;
            }
            set {
                this.ExcludeDetailStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ExcludeReceiverTaxCodeList {
            get {
                return this.ExcludeReceiverTaxCodeListField;
            }
            set {
                this.ExcludeReceiverTaxCodeListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceStatus[] ExcludeStatusList {
            get {
                return this.ExcludeStatusListField;
            }
            set {
                this.ExcludeStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalInvoiceCode {
            get {
                return this.ExternalInvoiceCodeField;
            }
            set {
                this.ExternalInvoiceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] IncludeCompanyVendorNumberList {
            get {
                return this.IncludeCompanyVendorNumberListField;
            }
            set {
                this.IncludeCompanyVendorNumberListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceDetailStatus[] IncludeDetailStatusList {
            get {
                return this.IncludeDetailStatusListField;
            }
            set {
                this.IncludeDetailStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IncludeMainCompany {
            get {
                return this.IncludeMainCompanyField;
            }
            set {
                this.IncludeMainCompanyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] IncludeReceiverTaxCodeList {
            get {
                return this.IncludeReceiverTaxCodeListField;
            }
            set {
                this.IncludeReceiverTaxCodeListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceStatus[] IncludeStatusList {
            get {
                return this.IncludeStatusListField;
            }
            set {
                this.IncludeStatusListField = value;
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
        public System.Nullable<InvoiceType> InvoiceType {
            get {
                return this.InvoiceTypeField;
            }
            set {
                this.InvoiceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsInvoicePaid {
            get {
                return this.IsInvoicePaidField;
            }
            set {
                this.IsInvoicePaidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxApprovalDate {
            get {
                return this.MaxApprovalDateField;
            }
            set {
                this.MaxApprovalDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaxDirectionDate {
            get {
                return this.MaxDirectionDateField;
            }
            set {
                this.MaxDirectionDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxInvoiceCreationDate {
            get {
                return this.MaxInvoiceCreationDateField;
            }
            set {
                this.MaxInvoiceCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxInvoiceDate {
            get {
                return this.MaxInvoiceDateField;
            }
            set {
                this.MaxInvoiceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaxInvoiceNumber {
            get {
                return this.MaxInvoiceNumberField;
            }
            set {
                this.MaxInvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxLastPaymentDate {
            get {
                return this.MaxLastPaymentDateField;
            }
            set {
                this.MaxLastPaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxOrderDate {
            get {
                return this.MaxOrderDateField;
            }
            set {
                this.MaxOrderDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxPaymentDate {
            get {
                return this.MaxPaymentDateField;
            }
            set {
                this.MaxPaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> MaxTotalPayableAmount {
            get {
                return this.MaxTotalPayableAmountField;
            }
            set {
                this.MaxTotalPayableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinApprovalDate {
            get {
                return this.MinApprovalDateField;
            }
            set {
                this.MinApprovalDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinDirectionDate {
            get {
                return this.MinDirectionDateField;
            }
            set {
                this.MinDirectionDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinInvoiceCreationDate {
            get {
                return this.MinInvoiceCreationDateField;
            }
            set {
                this.MinInvoiceCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinInvoiceDate {
            get {
                return this.MinInvoiceDateField;
            }
            set {
                this.MinInvoiceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinInvoiceNumber {
            get {
                return this.MinInvoiceNumberField;
            }
            set {
                this.MinInvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinLastPaymentDate {
            get {
                return this.MinLastPaymentDateField;
            }
            set {
                this.MinLastPaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinOrderDate {
            get {
                return this.MinOrderDateField;
            }
            set {
                this.MinOrderDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinPaymentDate {
            get {
                return this.MinPaymentDateField;
            }
            set {
                this.MinPaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> MinTotalPayableAmount {
            get {
                return this.MinTotalPayableAmountField;
            }
            set {
                this.MinTotalPayableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                this.OrderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PaginationInfoRequest PagingRequest {
            get {
                return this.PagingRequestField;
            }
            set {
                this.PagingRequestField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverName {
            get {
                return this.ReceiverNameField;
            }
            set {
                this.ReceiverNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverTaxCode {
            get {
                return this.ReceiverTaxCodeField;
            }
            set {
                this.ReceiverTaxCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceResultSet ResultSet {
            get {
                return this.ResultSetField;
            }
            set {
                this.ResultSetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ScenarioType> ScenarioType {
            get {
                return this.ScenarioTypeField;
            }
            set {
                this.ScenarioTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchExternalInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SearchExternalInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;

        private string CompanyVendorNumberField;

        private InvoiceDirectionType InvoiceDirectionField;

        private string InvoiceNumberField;

        private System.Nullable<System.DateTime> MaxInvoiceDateField;

        private System.Nullable<System.DateTime> MinInvoiceDateField;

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
        public InvoiceDirectionType InvoiceDirection {
            get {
                return this.InvoiceDirectionField;
            }
            set {
                this.InvoiceDirectionField = value;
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
        public System.Nullable<System.DateTime> MaxInvoiceDate {
            get {
                return this.MaxInvoiceDateField;
            }
            set {
                this.MaxInvoiceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinInvoiceDate {
            get {
                return this.MinInvoiceDateField;
            }
            set {
                this.MinInvoiceDateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchArchiveInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SearchArchiveInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private string CurrencyCodeField;
        
        private string EttnField;
        
        private ArchiveInvoiceApprovalStatus[] ExcludeApprovalStatusListField;
        
        private CanceledArchiveInvoiceReportSendingStatus[] ExcludeCancellationReportSendingStatusListField;
        
        private ArchiveInvoiceReportSendingStatus[] ExcludeReportSendingStatusListField;
        
        private ArchiveInvoiceSendingStatus[] ExcludeSendingStatusListField;
        
        private ArchiveInvoiceStatus[] ExcludeStatusListField;
        
        private string ExternalArchiveInvoiceCodeField;
        
        private ArchiveInvoiceApprovalStatus[] IncludeApprovalStatusListField;
        
        private CanceledArchiveInvoiceReportSendingStatus[] IncludeCancellationReportSendingStatusListField;
        
        private ArchiveInvoiceReportSendingStatus[] IncludeReportSendingStatusListField;
        
        private ArchiveInvoiceSendingStatus[] IncludeSendingStatusListField;
        
        private ArchiveInvoiceStatus[] IncludeStatusListField;
        
        private System.Nullable<InvoiceType> InvoiceTypeField;
        
        private System.Nullable<bool> IsCancelledField;
        
        private System.Nullable<bool> IsContestedField;
        
        private System.Nullable<bool> IsInvoicePaidField;
        
        private System.Nullable<System.DateTime> MaxApprovalDateField;
        
        private System.Nullable<System.DateTime> MaxInvoiceCreationDateField;
        
        private System.Nullable<System.DateTime> MaxInvoiceDateField;
        
        private string MaxInvoiceNumberField;
        
        private System.Nullable<System.DateTime> MaxLastPaymentDateField;
        
        private System.Nullable<System.DateTime> MaxOrderDateField;
        
        private System.Nullable<System.DateTime> MaxPaymentDateField;
        
        private System.Nullable<decimal> MaxTotalPayableAmountField;
        
        private System.Nullable<System.DateTime> MinApprovalDateField;

        private System.Nullable<System.DateTime> MinInvoiceCreationDateField;

        private System.Nullable<System.DateTime> MinInvoiceDateField;

        private string MinInvoiceNumberField;

        private System.Nullable<System.DateTime> MinLastPaymentDateField;

        private System.Nullable<System.DateTime> MinOrderDateField;

        private System.Nullable<System.DateTime> MinPaymentDateField;

        private System.Nullable<decimal> MinTotalPayableAmountField;

        private string OrderNumberField;

        private PaginationInfoRequest PagingRequestField;

        private string ReceiverNameField;

        private string ReceiverTaxCodeField;

        private InvoiceResultSet ResultSetField;

        private System.Nullable<SendingType> SendingTypeField;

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
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                this.CurrencyCodeField = value;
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
        public ArchiveInvoiceApprovalStatus[] ExcludeApprovalStatusList {
            get {
                return this.ExcludeApprovalStatusListField;
            }
            set {
                this.ExcludeApprovalStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CanceledArchiveInvoiceReportSendingStatus[] ExcludeCancellationReportSendingStatusList {
            get {
                return this.ExcludeCancellationReportSendingStatusListField;
            }
            set {
                this.ExcludeCancellationReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceReportSendingStatus[] ExcludeReportSendingStatusList {
            get {
                return this.ExcludeReportSendingStatusListField;
            }
            set {
                this.ExcludeReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceSendingStatus[] ExcludeSendingStatusList {
            get {
                return this.ExcludeSendingStatusListField;
            }
            set {
                this.ExcludeSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceStatus[] ExcludeStatusList {
            get {
                return this.ExcludeStatusListField;
            }
            set {
                this.ExcludeStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalArchiveInvoiceCode {
            get {
                return this.ExternalArchiveInvoiceCodeField;
            }
            set {
                this.ExternalArchiveInvoiceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceApprovalStatus[] IncludeApprovalStatusList {
            get {
                return this.IncludeApprovalStatusListField;
            }
            set {
                this.IncludeApprovalStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CanceledArchiveInvoiceReportSendingStatus[] IncludeCancellationReportSendingStatusList {
            get {
                return this.IncludeCancellationReportSendingStatusListField;
            }
            set {
                this.IncludeCancellationReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceReportSendingStatus[] IncludeReportSendingStatusList {
            get {
                return this.IncludeReportSendingStatusListField;
            }
            set {
                this.IncludeReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceSendingStatus[] IncludeSendingStatusList {
            get {
                return this.IncludeSendingStatusListField;
            }
            set {
                this.IncludeSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceStatus[] IncludeStatusList {
            get {
                return this.IncludeStatusListField;
            }
            set {
                this.IncludeStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<InvoiceType> InvoiceType {
            get {
                return this.InvoiceTypeField;
            }
            set {
                this.InvoiceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsCancelled {
            get {
                return this.IsCancelledField;
            }
            set {
                this.IsCancelledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsContested {
            get {
                return this.IsContestedField;
            }
            set {
                this.IsContestedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsInvoicePaid {
            get {
                return this.IsInvoicePaidField;
            }
            set {
                this.IsInvoicePaidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxApprovalDate {
            get {
                return this.MaxApprovalDateField;
            }
            set {
                this.MaxApprovalDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxInvoiceCreationDate {
            get {
                return this.MaxInvoiceCreationDateField;
            }
            set {
                this.MaxInvoiceCreationDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxInvoiceDate {
            get {
                return this.MaxInvoiceDateField;
            }
            set {
                this.MaxInvoiceDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaxInvoiceNumber {
            get {
                return this.MaxInvoiceNumberField;
            }
            set {
                this.MaxInvoiceNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxLastPaymentDate {
            get {
                return this.MaxLastPaymentDateField;
            }
            set {
                this.MaxLastPaymentDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxOrderDate {
            get {
                return this.MaxOrderDateField;
            }
            set {
                this.MaxOrderDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxPaymentDate {
            get {
                return this.MaxPaymentDateField;
            }
            set {
                this.MaxPaymentDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> MaxTotalPayableAmount {
            get {
                return this.MaxTotalPayableAmountField;
            }
            set {
                this.MaxTotalPayableAmountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinApprovalDate {
            get {
                return this.MinApprovalDateField;
            }
            set {
                this.MinApprovalDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinInvoiceCreationDate {
            get {
                return this.MinInvoiceCreationDateField;
            }
            set {
                this.MinInvoiceCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinInvoiceDate {
            get {
                return this.MinInvoiceDateField;
            }
            set {
                this.MinInvoiceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinInvoiceNumber {
            get {
                return this.MinInvoiceNumberField;
            }
            set {
                this.MinInvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinLastPaymentDate {
            get {
                return this.MinLastPaymentDateField;
            }
            set {
                this.MinLastPaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinOrderDate {
            get {
                return this.MinOrderDateField;
            }
            set {
                this.MinOrderDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinPaymentDate {
            get {
                return this.MinPaymentDateField;
            }
            set {
                this.MinPaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> MinTotalPayableAmount {
            get {
                return this.MinTotalPayableAmountField;
            }
            set {
                this.MinTotalPayableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                this.OrderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PaginationInfoRequest PagingRequest {
            get {
                return this.PagingRequestField;
            }
            set {
                this.PagingRequestField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverName {
            get {
                return this.ReceiverNameField;
            }
            set {
                this.ReceiverNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverTaxCode {
            get {
                return this.ReceiverTaxCodeField;
            }
            set {
                this.ReceiverTaxCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceResultSet ResultSet {
            get {
                return this.ResultSetField;
            }
            set {
                this.ResultSetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<SendingType> SendingType {
            get {
                return this.SendingTypeField;
            }
            set {
                this.SendingTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ArchiveInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private InvoiceDirectionType InvoiceDirectionField;
        
        private string[] InvoiceETTNListField;
        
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
        public InvoiceDirectionType InvoiceDirection {
            get {
                return this.InvoiceDirectionField;
            }
            set {
                this.InvoiceDirectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] InvoiceETTNList {
            get {
                return this.InvoiceETTNListField;
            }
            set {
                this.InvoiceETTNListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeArchiveInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DeArchiveInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private InvoiceDirectionType InvoiceDirectionField;
        
        private string[] InvoiceETTNListField;
        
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
        public InvoiceDirectionType InvoiceDirection {
            get {
                return this.InvoiceDirectionField;
            }
            set {
                this.InvoiceDirectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] InvoiceETTNList {
            get {
                return this.InvoiceETTNListField;
            }
            set {
                this.InvoiceETTNListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CancelArchiveInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class CancelArchiveInvoiceRequest : BaseRequest {
        
        private ArchiveInvoiceCancellation[] ArchiveInvoiceListField;
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceCancellation[] ArchiveInvoiceList {
            get {
                return this.ArchiveInvoiceListField;
            }
            set {
                this.ArchiveInvoiceListField = value;
            }
        }
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContestArchiveInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ContestArchiveInvoiceRequest : BaseRequest {
        
        private ArchiveInvoiceContest[] ArchiveInvoiceListField;
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceContest[] ArchiveInvoiceList {
            get {
                return this.ArchiveInvoiceListField;
            }
            set {
                this.ArchiveInvoiceListField = value;
            }
        }
        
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
    }
}

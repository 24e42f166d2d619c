namespace AllaRel {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchReceiptAdviceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchReceiptAdviceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private string CurrencyCodeField;
        
        private string EnvelopeIdField;
        
        private string EttnField;
        
        private InvoiceDetailStatus[] ExcludeDetailStatusListField;
        
        private InvoiceStatus[] ExcludeStatusListField;
        
        private string ExternalReceiptAdviceCodeField;
        
        private InvoiceDetailStatus[] IncludeDetailStatusListField;
        
        private InvoiceStatus[] IncludeStatusListField;
        
        private System.Nullable<System.DateTime> MaxOrderDateField;
        
        private System.Nullable<System.DateTime> MaxReceiptAdviceCreationDateField;
        
        private System.Nullable<System.DateTime> MaxReceiptAdviceDateField;
        
        private string MaxReceiptAdviceNumberField;
        
        private System.Nullable<System.DateTime> MinOrderDateField;
        
        private System.Nullable<System.DateTime> MinReceiptAdviceCreationDateField;
        
        private System.Nullable<System.DateTime> MinReceiptAdviceDateField;
        
        private string MinReceiptAdviceNumberField;
        
        private string OrderNumberField;
        
        private PaginationInfoRequest PagingRequestField;
        
        private InvoiceDirectionType ReceiptAdviceDirectionField;
        
        private System.Nullable<AllaRel.ReceiptAdviceType> ReceiptAdviceTypeField;
        
        private string ReceiverNameField;
        
        private string ReceiverTaxCodeField;
        
        private ReceiptAdviceResultSet ResultSetField;
        
        private System.Nullable<DespatchAdviceScenarioType> ScenarioTypeField;
        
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
        public InvoiceDetailStatus[] ExcludeDetailStatusList {
            get {
                return this.ExcludeDetailStatusListField;
            }
            set {
                this.ExcludeDetailStatusListField = value;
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
        public string ExternalReceiptAdviceCode {
            get {
                return this.ExternalReceiptAdviceCodeField;
            }
            set {
                this.ExternalReceiptAdviceCodeField = value;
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
        public InvoiceStatus[] IncludeStatusList {
            get {
                return this.IncludeStatusListField;
            }
            set {
                this.IncludeStatusListField = value;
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
        public System.Nullable<System.DateTime> MaxReceiptAdviceCreationDate {
            get {
                return this.MaxReceiptAdviceCreationDateField;
            }
            set {
                this.MaxReceiptAdviceCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxReceiptAdviceDate {
            get {
                return this.MaxReceiptAdviceDateField;
            }
            set {
                this.MaxReceiptAdviceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaxReceiptAdviceNumber {
            get {
                return this.MaxReceiptAdviceNumberField;
            }
            set {
                this.MaxReceiptAdviceNumberField = value;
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
        public System.Nullable<System.DateTime> MinReceiptAdviceCreationDate {
            get {
                return this.MinReceiptAdviceCreationDateField;
            }
            set {
                this.MinReceiptAdviceCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinReceiptAdviceDate {
            get {
                return this.MinReceiptAdviceDateField;
            }
            set {
                this.MinReceiptAdviceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinReceiptAdviceNumber {
            get {
                return this.MinReceiptAdviceNumberField;
            }
            set {
                this.MinReceiptAdviceNumberField = value;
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
        public InvoiceDirectionType ReceiptAdviceDirection {
            get {
                return this.ReceiptAdviceDirectionField;
            }
            set {
                this.ReceiptAdviceDirectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<AllaRel.ReceiptAdviceType> ReceiptAdviceType {
            get {
                return this.ReceiptAdviceTypeField;
            }
            set {
                this.ReceiptAdviceTypeField = value;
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
        public ReceiptAdviceResultSet ResultSet {
            get {
                return this.ResultSetField;
            }
            set {
                this.ResultSetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<DespatchAdviceScenarioType> ScenarioType {
            get {
                return this.ScenarioTypeField;
            }
            set {
                this.ScenarioTypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendESMMRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendESMMRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private ESMM ESMMField;
        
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
        public ESMM ESMM {
            get {
                return this.ESMMField;
            }
            set {
                this.ESMMField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendESMMXmlRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendESMMXmlRequest : BaseRequest {
        
        private byte[] ESMMField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ESMM {
            get {
                return this.ESMMField;
            }
            set {
                this.ESMMField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchESMMRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchESMMRequest : BaseRequest {
        
        private System.Nullable<bool> ArchivedField;
        
        private decimal CompanyIdField;
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private string DocumentNumberField;
        
        private string EttnField;
        
        private DocumentApprovalStatus[] ExcludeApprovalStatusListField;
        
        private CanceledDocumentReportSendingStatus[] ExcludeCancellationReportSendingStatusListField;
        
        private DocumentReportSendingStatus[] ExcludeReportSendingStatusListField;
        
        private DocumentSendingStatus[] ExcludeSendingStatusListField;
        
        private DocumentStatus[] ExcludeStatusListField;
        
        private string ExternalDocumentNumberField;
        
        private decimal IdMainCompanyField;
        
        private DocumentApprovalStatus[] IncludeApprovalStatusListField;
        
        private CanceledDocumentReportSendingStatus[] IncludeCancellationReportSendingStatusListField;
        
        private DocumentReportSendingStatus[] IncludeReportSendingStatusListField;
        
        private DocumentSendingStatus[] IncludeSendingStatusListField;
        
        private DocumentStatus[] IncludeStatusListField;
        
        private System.Nullable<bool> IsCanceledField;
        
        private System.Nullable<bool> IsDeletedField;
        
        private System.Nullable<decimal> MaxCostField;
        
        private System.Nullable<System.DateTime> MaxDocumentCreationDateField;
        
        private System.Nullable<System.DateTime> MaxDocumentDateField;
        
        private System.Nullable<decimal> MinCostField;
        
        private System.Nullable<System.DateTime> MinDocumentCreationDateField;
        
        private System.Nullable<System.DateTime> MinDocumentDateField;
        
        private PaginationInfoRequest PagingRequestField;
        
        private string ReceiverNameField;
        
        private ESMMResultSet ResultSetField;
        
        private string SchemaNameField;
        
        private string VNKTCKNField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Archived {
            get {
                return this.ArchivedField;
            }
            set {
                this.ArchivedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CompanyId {
            get {
                return this.CompanyIdField;
            }
            set {
                this.CompanyIdField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentNumber {
            get {
                return this.DocumentNumberField;
            }
            set {
                this.DocumentNumberField = value;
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
        public DocumentApprovalStatus[] ExcludeApprovalStatusList {
            get {
                return this.ExcludeApprovalStatusListField;
            }
            set {
                this.ExcludeApprovalStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CanceledDocumentReportSendingStatus[] ExcludeCancellationReportSendingStatusList {
            get {
                return this.ExcludeCancellationReportSendingStatusListField;
            }
            set {
                this.ExcludeCancellationReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReportSendingStatus[] ExcludeReportSendingStatusList {
            get {
                return this.ExcludeReportSendingStatusListField;
            }
            set {
                this.ExcludeReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentSendingStatus[] ExcludeSendingStatusList {
            get {
                return this.ExcludeSendingStatusListField;
            }
            set {
                this.ExcludeSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentStatus[] ExcludeStatusList {
            get {
                return this.ExcludeStatusListField;
            }
            set {
                this.ExcludeStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalDocumentNumber {
            get {
                return this.ExternalDocumentNumberField;
            }
            set {
                this.ExternalDocumentNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdMainCompany {
            get {
                return this.IdMainCompanyField;
            }
            set {
                this.IdMainCompanyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentApprovalStatus[] IncludeApprovalStatusList {
            get {
                return this.IncludeApprovalStatusListField;
            }
            set {
                this.IncludeApprovalStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CanceledDocumentReportSendingStatus[] IncludeCancellationReportSendingStatusList {
            get {
                return this.IncludeCancellationReportSendingStatusListField;
            }
            set {
                this.IncludeCancellationReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReportSendingStatus[] IncludeReportSendingStatusList {
            get {
                return this.IncludeReportSendingStatusListField;
            }
            set {
                this.IncludeReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentSendingStatus[] IncludeSendingStatusList {
            get {
                return this.IncludeSendingStatusListField;
            }
            set {
                this.IncludeSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentStatus[] IncludeStatusList {
            get {
                return this.IncludeStatusListField;
            }
            set {
                this.IncludeStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsCanceled {
            get {
                return this.IsCanceledField;
            }
            set {
                this.IsCanceledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsDeleted {
            get {
                return this.IsDeletedField;
            }
            set {
                this.IsDeletedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> MaxCost {
            get {
                return this.MaxCostField;
            }
            set {
                this.MaxCostField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxDocumentCreationDate {
            get {
                return this.MaxDocumentCreationDateField;
            }
            set {
                this.MaxDocumentCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxDocumentDate {
            get {
                return this.MaxDocumentDateField;
            }
            set {
                this.MaxDocumentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> MinCost {
            get {
                return this.MinCostField;
            }
            set {
                this.MinCostField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinDocumentCreationDate {
            get {
                return this.MinDocumentCreationDateField;
            }
            set {
                this.MinDocumentCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinDocumentDate {
            get {
                return this.MinDocumentDateField;
            }
            set {
                this.MinDocumentDateField = value;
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
        public ESMMResultSet ResultSet {
            get {
                return this.ResultSetField;
            }
            set {
                this.ResultSetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SchemaName {
            get {
                return this.SchemaNameField;
            }
            set {
                this.SchemaNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VNKTCKN {
            get {
                return this.VNKTCKNField;
            }
            set {
                this.VNKTCKNField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CancelESMMRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CancelESMMRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private ESMMCancellation ESMMField;
        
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
        public ESMMCancellation ESMM {
            get {
                return this.ESMMField;
            }
            set {
                this.ESMMField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetBalanceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetBalanceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyTaxCode {
            get {
                return this.CompanyTaxCodeField;
            }
            set {
                this.CompanyTaxCodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetVendorRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetVendorRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyTaxCode {
            get {
                return this.CompanyTaxCodeField;
            }
            set {
                this.CompanyTaxCodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCompanyApiRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetCompanyApiRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateUserCompanyRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ValidateUserCompanyRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private string UserPasswordField;
        
        private string UserTaxCodeField;
        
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
        public string UserPassword {
            get {
                return this.UserPasswordField;
            }
            set {
                this.UserPasswordField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserTaxCode {
            get {
                return this.UserTaxCodeField;
            }
            set {
                this.UserTaxCodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchInsuranceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchInsuranceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private string EttnField;
        
        private CanceledDocumentReportSendingStatus[] ExcludeCancellationReportSendingStatusListField;
        
        private DocumentReportSendingStatus[] ExcludeReportSendingStatusListField;
        
        private DocumentSendingStatus[] ExcludeSendingStatusListField;
        
        private DocumentStatus[] ExcludeStatusListField;
        
        private string ExternalDocumentNumberField;
        
        private CanceledDocumentReportSendingStatus[] IncludeCancellationReportSendingStatusListField;
        
        private DocumentReportSendingStatus[] IncludeReportSendingStatusListField;
        
        private DocumentSendingStatus[] IncludeSendingStatusListField;
        
        private DocumentStatus[] IncludeStatusListField;
        
        private System.Nullable<System.DateTime> MaxDocumentCreationDateField;
        
        private System.Nullable<System.DateTime> MaxDocumentDateField;
        
        private string MaxDocumentNumberField;
        
        private System.Nullable<System.DateTime> MinDocumentCreationDateField;
        
        private System.Nullable<System.DateTime> MinDocumentDateField;
        
        private string MinDocumentNumberField;
        
        private PaginationInfoRequest PagingRequestField;
        
        private string ReceiverNameField;
        
        private string ReceiverTaxCodeField;
        
        private InsuranceResultSet ResultSetField;
        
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
        public CanceledDocumentReportSendingStatus[] ExcludeCancellationReportSendingStatusList {
            get {
                return this.ExcludeCancellationReportSendingStatusListField;
            }
            set {
                this.ExcludeCancellationReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReportSendingStatus[] ExcludeReportSendingStatusList {
            get {
                return this.ExcludeReportSendingStatusListField;
            }
            set {
                this.ExcludeReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentSendingStatus[] ExcludeSendingStatusList {
            get {
                return this.ExcludeSendingStatusListField;
            }
            set {
                this.ExcludeSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentStatus[] ExcludeStatusList {
            get {
                return this.ExcludeStatusListField;
            }
            set {
                this.ExcludeStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalDocumentNumber {
            get {
                return this.ExternalDocumentNumberField;
            }
            set {
                this.ExternalDocumentNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CanceledDocumentReportSendingStatus[] IncludeCancellationReportSendingStatusList {
            get {
                return this.IncludeCancellationReportSendingStatusListField;
            }
            set {
                this.IncludeCancellationReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReportSendingStatus[] IncludeReportSendingStatusList {
            get {
                return this.IncludeReportSendingStatusListField;
            }
            set {
                this.IncludeReportSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentSendingStatus[] IncludeSendingStatusList {
            get {
                return this.IncludeSendingStatusListField;
            }
            set {
                this.IncludeSendingStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentStatus[] IncludeStatusList {
            get {
                return this.IncludeStatusListField;
            }
            set {
                this.IncludeStatusListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxDocumentCreationDate {
            get {
                return this.MaxDocumentCreationDateField;
            }
            set {
                this.MaxDocumentCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxDocumentDate {
            get {
                return this.MaxDocumentDateField;
            }
            set {
                this.MaxDocumentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaxDocumentNumber {
            get {
                return this.MaxDocumentNumberField;
            }
            set {
                this.MaxDocumentNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinDocumentCreationDate {
            get {
                return this.MinDocumentCreationDateField;
            }
            set {
                this.MinDocumentCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinDocumentDate {
            get {
                return this.MinDocumentDateField;
            }
            set {
                this.MinDocumentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinDocumentNumber {
            get {
                return this.MinDocumentNumberField;
            }
            set {
                this.MinDocumentNumberField = value;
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
        public InsuranceResultSet ResultSet {
            get {
                return this.ResultSetField;
            }
            set {
                this.ResultSetField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateReturnInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CreateReturnInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private ReturnInvoice[] ReturnInvoiceListField;
        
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
        public ReturnInvoice[] ReturnInvoiceList {
            get {
                return this.ReturnInvoiceListField;
            }
            set {
                this.ReturnInvoiceListField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private Invoice[] InvoicesField;
        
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
        public Invoice[] Invoices {
            get {
                return this.InvoicesField;
            }
            set {
                this.InvoicesField = value;
            }
        }
    }
}

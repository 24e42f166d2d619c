namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CancelInsuranceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CancelInsuranceRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private string CompanyVendorNumberField;

        private InsuranceCancellation[] InsuranceListField;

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
        public InsuranceCancellation[] InsuranceList {
            get {
                return this.InsuranceListField;
            }
            set {
                this.InsuranceListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceReportRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendArchiveInvoiceReportRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private string CompanyVendorNumberField;

        private System.DateTime LastDateField;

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
        public System.DateTime LastDate {
            get {
                return this.LastDateField;
            }
            set {
                this.LastDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchArchiveInvoiceReportRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchArchiveInvoiceReportRequest : BaseRequest {

        private string ArchiveInvoiceReportGroupNumberField;

        private string ArchiveInvoiceReportNumberField;

        private string CompanyTaxCodeField;

        private string CompanyVendorNumberField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveInvoiceReportGroupNumber {
            get {
                return this.ArchiveInvoiceReportGroupNumberField;
            }
            set {
                this.ArchiveInvoiceReportGroupNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveInvoiceReportNumber {
            get {
                return this.ArchiveInvoiceReportNumberField;
            }
            set {
                this.ArchiveInvoiceReportNumberField = value;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceMailRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendArchiveInvoiceMailRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private string EmailField;

        private string EttnField;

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
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                this.EmailField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAbbreviationReportRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetAbbreviationReportRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private System.DateTime InvoiceDateField;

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
        public System.DateTime InvoiceDate {
            get {
                return this.InvoiceDateField;
            }
            set {
                this.InvoiceDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAbbreviationDetailReportRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetAbbreviationDetailReportRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private System.DateTime InvoiceDateField;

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
        public System.DateTime InvoiceDate {
            get {
                return this.InvoiceDateField;
            }
            set {
                this.InvoiceDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateReturnReceiptRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CreateReturnReceiptRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private string CompanyVendorNumberField;

        private string EttnField;

        private string ExternalReturnReceiptNumberField;

        private string ReceiverAddressField;

        private string ReceiverNameField;

        private string ReceiverTaxCodeField;

        private string ReceiverTaxOfficeField;

        private System.Nullable<decimal> ReturnReceiptAmountField;

        private string ReturnReceiptCurrencyCodeField;

        private System.Nullable<System.DateTime> ReturnReceiptDateField;

        private string ReturnReceiptKdvBsmvNoteField;

        private string ReturnReceiptOperationPlaceField;

        private string ReturnReceiptReasonField;

        private System.Nullable<decimal> ReturnReceiptTaxRateField;

        private System.Nullable<decimal> TotalReturnReceiptAmountField;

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
        public string ExternalReturnReceiptNumber {
            get {
                return this.ExternalReturnReceiptNumberField;
            }
            set {
                this.ExternalReturnReceiptNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverAddress {
            get {
                return this.ReceiverAddressField;
            }
            set {
                this.ReceiverAddressField = value;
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
        public string ReceiverTaxOffice {
            get {
                return this.ReceiverTaxOfficeField;
            }
            set {
                this.ReceiverTaxOfficeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> ReturnReceiptAmount {
            get {
                return this.ReturnReceiptAmountField;
            }
            set {
                this.ReturnReceiptAmountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnReceiptCurrencyCode {
            get {
                return this.ReturnReceiptCurrencyCodeField;
            }
            set {
                this.ReturnReceiptCurrencyCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ReturnReceiptDate {
            get {
                return this.ReturnReceiptDateField;
            }
            set {
                this.ReturnReceiptDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnReceiptKdvBsmvNote {
            get {
                return this.ReturnReceiptKdvBsmvNoteField;
            }
            set {
                this.ReturnReceiptKdvBsmvNoteField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnReceiptOperationPlace {
            get {
                return this.ReturnReceiptOperationPlaceField;
            }
            set {
                this.ReturnReceiptOperationPlaceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnReceiptReason {
            get {
                return this.ReturnReceiptReasonField;
            }
            set {
                this.ReturnReceiptReasonField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> ReturnReceiptTaxRate {
            get {
                return this.ReturnReceiptTaxRateField;
            }
            set {
                this.ReturnReceiptTaxRateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalReturnReceiptAmount {
            get {
                return this.TotalReturnReceiptAmountField;
            }
            set {
                this.TotalReturnReceiptAmountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendDespatchAdviceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendDespatchAdviceRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private string CompanyVendorNumberField;

        private DespatchAdvice[] DespatchAdvicesField;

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
        public DespatchAdvice[] DespatchAdvices {
            get {
                return this.DespatchAdvicesField;
            }
            set {
                this.DespatchAdvicesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendDespatchAdviceXmlRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendDespatchAdviceXmlRequest : BaseRequest {

        private DespatchAdviceXml[] DespatchAdvicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DespatchAdviceXml[] DespatchAdvices {
            get {
                return this.DespatchAdvicesField;
            }
            set {
                this.DespatchAdvicesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendDespatchAdviceXmlWithoutDespatchAdviceNumberRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendDespatchAdviceXmlWithoutDespatchAdviceNumberRequest : BaseRequest {

        private string CompanyVendorNumberField;

        private DespatchAdviceXml[] DespatchAdvicesField;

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
        public DespatchAdviceXml[] DespatchAdvices {
            get {
                return this.DespatchAdvicesField;
            }
            set {
                this.DespatchAdvicesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchDespatchAdviceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchDespatchAdviceRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private string CompanyVendorNumberField;

        private string CurrencyCodeField;

        private InvoiceDirectionType DespatchAdviceDirectionField;

        private string[] DespatchAdviceNumberListField;

        private System.Nullable<DespatchAdviceType> DespatchAdviceTypeField;

        private string EnvelopeIdField;

        private string EttnField;

        private InvoiceDetailStatus[] ExcludeDetailStatusListField;

        private InvoiceStatus[] ExcludeStatusListField;

        private string ExternalDespatchAdviceCodeField;

        private InvoiceDetailStatus[] IncludeDetailStatusListField;

        private InvoiceStatus[] IncludeStatusListField;

        private System.Nullable<System.DateTime> MaxDespatchAdviceCreationDateField;

        private System.Nullable<System.DateTime> MaxDespatchAdviceDateField;

        private string MaxDespatchAdviceNumberField;

        private System.Nullable<System.DateTime> MaxOrderDateField;

        private System.Nullable<System.DateTime> MinDespatchAdviceCreationDateField;

        private System.Nullable<System.DateTime> MinDespatchAdviceDateField;

        private string MinDespatchAdviceNumberField;

        private System.Nullable<System.DateTime> MinOrderDateField;

        private string OrderNumberField;

        private PaginationInfoRequest PagingRequestField;

        private string ReceiverNameField;

        private string ReceiverTaxCodeField;

        private DespatchAdviceResultSet ResultSetField;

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
        public InvoiceDirectionType DespatchAdviceDirection {
            get {
                return this.DespatchAdviceDirectionField;
            }
            set {
                this.DespatchAdviceDirectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] DespatchAdviceNumberList {
            get {
                return this.DespatchAdviceNumberListField;
            }
            set {
                this.DespatchAdviceNumberListField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<DespatchAdviceType> DespatchAdviceType {
            get {
                return this.DespatchAdviceTypeField;
            }
            set {
                this.DespatchAdviceTypeField = value;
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
        public string ExternalDespatchAdviceCode {
            get {
                return this.ExternalDespatchAdviceCodeField;
            }
            set {
                this.ExternalDespatchAdviceCodeField = value;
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
        public System.Nullable<System.DateTime> MaxDespatchAdviceCreationDate {
            get {
                return this.MaxDespatchAdviceCreationDateField;
            }
            set {
                this.MaxDespatchAdviceCreationDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MaxDespatchAdviceDate {
            get {
                return this.MaxDespatchAdviceDateField;
            }
            set {
                this.MaxDespatchAdviceDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaxDespatchAdviceNumber {
            get {
                return this.MaxDespatchAdviceNumberField;
            }
            set {
                this.MaxDespatchAdviceNumberField = value;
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
        public System.Nullable<System.DateTime> MinDespatchAdviceCreationDate {
            get {
                return this.MinDespatchAdviceCreationDateField;
            }
            set {
                this.MinDespatchAdviceCreationDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> MinDespatchAdviceDate {
            get {
                return this.MinDespatchAdviceDateField;
            }
            set {
                this.MinDespatchAdviceDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinDespatchAdviceNumber {
            get {
                return this.MinDespatchAdviceNumberField;
            }
            set {
                this.MinDespatchAdviceNumberField = value;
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
        public DespatchAdviceResultSet ResultSet {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendReceiptAdviceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendReceiptAdviceRequest : BaseRequest {

        private string CompanyTaxCodeField;

        private string CompanyVendorNumberField;

        private ReceiptAdvice[] ReceiptAdvicesField;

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
        public ReceiptAdvice[] ReceiptAdvices {
            get {
                return this.ReceiptAdvicesField;
            }
            set {
                this.ReceiptAdvicesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendReceiptAdviceXmlRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendReceiptAdviceXmlRequest : BaseRequest {

        private ReceiptAdviceXml[] ReceiptAdvicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReceiptAdviceXml[] ReceiptAdvices {
            get {
                return this.ReceiptAdvicesField;
            }
            set {
                this.ReceiptAdvicesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendReceiptAdviceXmlWithoutReceiptAdviceNumberRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendReceiptAdviceXmlWithoutReceiptAdviceNumberRequest : BaseRequest {

        private string CompanyVendorNumberField;

        private ReceiptAdviceXml[] ReceiptAdvicesField;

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
        public ReceiptAdviceXml[] ReceiptAdvices {
            get {
                return this.ReceiptAdvicesField;
            }
            set {
                this.ReceiptAdvicesField = value;
            }
        }
    }
}

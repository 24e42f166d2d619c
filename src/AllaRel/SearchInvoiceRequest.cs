namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SearchInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private string CurrencyCodeField;
        
        private string[] DispatchNumberListField;
        
        private string EnvelopeIdField;
        
        private string EttnField;
        
        private InvoiceDetailStatus[] ExcludeDetailStatusListField;
        
        private InvoiceStatus[] ExcludeStatusListField;
        
        private string ExternalInvoiceCodeField;
        
        private InvoiceDetailStatus[] IncludeDetailStatusListField;
        
        private InvoiceStatus[] IncludeStatusListField;
        
        private InvoiceDirectionType InvoiceDirectionField;
        
        private System.Nullable<InvoiceType> InvoiceTypeField;
        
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
        
        private string[] OrderNumberListField;
        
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
        public string[] DispatchNumberList {
            get {
                return this.DispatchNumberListField;
            }
            set {
                this.DispatchNumberListField = value;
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
        public string ExternalInvoiceCode {
            get {
                return this.ExternalInvoiceCodeField;
            }
            set {
                this.ExternalInvoiceCodeField = value;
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
        public string[] OrderNumberList {
            get {
                return this.OrderNumberListField;
            }
            set {
                this.OrderNumberListField = value;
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
}

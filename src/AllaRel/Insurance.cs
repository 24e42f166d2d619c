namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Insurance", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataTypes")]
    public class Insurance {
        private string BuyerDealerNumberField;
        
        private Address CompanyBranchAddressField;
        
        private bool CopyIndicatorField;
        
        private decimal CrossRateField;
        
        private System.DateTime CrossRateDateField;
        
        private string CurrencyCodeField;
        
        private string EttnField;
        
        private string ExternalInsuranceCodeField;
        
        private InvoiceAttachment[] InsuranceAttachmentsField;
        
        private InsuranceDetail[] InsuranceDetailsField;
        
        private string InsuranceDocumentNumberField;
        
        private System.DateTime InsurancePeriodEndDateField;
        
        private System.DateTime InsurancePeriodStartDateField;
        
        private InsuranceType InsuranceTypeField;
        
        private System.DateTime IssueDateField;
        
        private System.DateTime IssueTimeField;
        
        private string[] NotesField;
        
        private AddressBookEntry ReceiverField;

        private Address ReceiverBranchAddressField;

        private decimal TotalAllowanceAmountField;
        
        private decimal TotalChargeAmountField;
        
        private byte[] XsltTemplateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BuyerDealerNumber {
            get {
                return this.BuyerDealerNumberField;
            }
            set {
                this.BuyerDealerNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Address CompanyBranchAddress {
            get {
                return this.CompanyBranchAddressField;
            }
            set {
                this.CompanyBranchAddressField = value;
            }
        }
        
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
        public InvoiceAttachment[] InsuranceAttachments {
            get {
                return this.InsuranceAttachmentsField;
            }
            set {
                this.InsuranceAttachmentsField = value;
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
        public System.DateTime IssueDate {
            get {
                return this.IssueDateField;
            }
            set {
                this.IssueDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime IssueTime {
            get {
                return this.IssueTimeField;
            }
            set {
                this.IssueTimeField = value;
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
        public Address ReceiverBranchAddress {
            get {
                return this.ReceiverBranchAddressField;
            }
            set {
                this.ReceiverBranchAddressField = value;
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
        public decimal TotalChargeAmount {
            get {
                return this.TotalChargeAmountField;
            }
            set {
                this.TotalChargeAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] XsltTemplate {
            get {
                return this.XsltTemplateField;
            }
            set {
                this.XsltTemplateField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DirectInvoiceRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DirectInvoiceRequest : BaseRequest {
        
        private string CompanyTaxCodeField;
        
        private string CompanyVendorNumberField;
        
        private string[] InvoiceEttnListField;
        
        private string NewCompanyVendorNumberField;
        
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
        public string[] InvoiceEttnList {
            get {
                return this.InvoiceEttnListField;
            }
            set {
                this.InvoiceEttnListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewCompanyVendorNumber {
            get {
                return this.NewCompanyVendorNumberField;
            }
            set {
                this.NewCompanyVendorNumberField = value;
            }
        }
    }
}

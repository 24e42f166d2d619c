namespace AllaRel {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompanyVendor", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CompanyVendor : object {
        
        private string companyVendorNameField;
        
        private string companyVendorNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string companyVendorName {
            get {
                return this.companyVendorNameField;
            }
            set {
                this.companyVendorNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string companyVendorNumber {
            get {
                return this.companyVendorNumberField;
            }
            set {
                this.companyVendorNumberField = value;
            }
        }
    }
}

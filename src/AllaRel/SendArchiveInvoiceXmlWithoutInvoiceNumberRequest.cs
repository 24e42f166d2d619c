namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceXmlWithoutInvoiceNumberRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendArchiveInvoiceXmlWithoutInvoiceNumberRequest : BaseRequest {
        
        private ArchiveInvoiceXml[] ArchiveInvoicesField;
        
        private string CompanyVendorNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceXml[] ArchiveInvoices {
            get {
                return this.ArchiveInvoicesField;
            }
            set {
                this.ArchiveInvoicesField = value;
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

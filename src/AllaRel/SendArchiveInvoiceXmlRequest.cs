namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceXmlRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendArchiveInvoiceXmlRequest : BaseRequest {
        
        private ArchiveInvoiceXml[] ArchiveInvoicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceXml[] ArchiveInvoices {
            get {
                return this.ArchiveInvoicesField;
            }
            set {
                this.ArchiveInvoicesField = value;
            }
        }
    }
}

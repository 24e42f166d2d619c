namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DigitalSignatureAttachment", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class DigitalSignatureAttachment {
        
        private ExternalReference ExternalReferenceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExternalReference ExternalReference {
            get {
                return this.ExternalReferenceField;
            }
            set {
                this.ExternalReferenceField = value;
            }
        }
    }
}

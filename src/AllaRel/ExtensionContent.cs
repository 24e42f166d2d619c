namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtensionContent", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ExtensionContent {
        
        private ExtensionsSignature SignatureField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExtensionsSignature Signature {
            get {
                return this.SignatureField;
            }
            set {
                this.SignatureField = value;
            }
        }
    }
}

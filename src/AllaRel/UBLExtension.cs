namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UBLExtension", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class UBLExtension {
        
        private ExtensionContent ExtensionContentField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExtensionContent ExtensionContent {
            get {
                return this.ExtensionContentField;
            }
            set {
                this.ExtensionContentField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyInfo", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class KeyInfo {
        
        private KeyValue KeyValueField;
        
        private X509Data X509DataField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public KeyValue KeyValue {
            get {
                return this.KeyValueField;
            }
            set {
                this.KeyValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public X509Data X509Data {
            get {
                return this.X509DataField;
            }
            set {
                this.X509DataField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtensionsSignature", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ExtensionsSignature {
        
        private string IdField;
        
        private KeyInfo KeyInfoField;
        
        private Object ObjectField;
        
        private SignatureValue SignatureValueField;
        
        private SignedInfo SignedInfoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public KeyInfo KeyInfo {
            get {
                return this.KeyInfoField;
            }
            set {
                this.KeyInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Object Object {
            get {
                return this.ObjectField;
            }
            set {
                this.ObjectField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SignatureValue SignatureValue {
            get {
                return this.SignatureValueField;
            }
            set {
                this.SignatureValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SignedInfo SignedInfo {
            get {
                return this.SignedInfoField;
            }
            set {
                this.SignedInfoField = value;
            }
        }
    }
}

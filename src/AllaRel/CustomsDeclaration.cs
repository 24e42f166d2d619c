namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomsDeclaration", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class CustomsDeclaration {
        
        private ID IDField;
        
        private Party1 IssuerPartyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID ID {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 IssuerParty {
            get {
                return this.IssuerPartyField;
            }
            set {
                this.IssuerPartyField = value;
            }
        }
    }
}

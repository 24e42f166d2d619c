namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SignatoryParty", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class SignatoryParty {
        
        private PartyIdentification PartyIdentificationField;
        
        private PartyName PartyNameField;
        
        private PostalAddress1 PostalAddressField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PartyIdentification PartyIdentification {
            get {
                return this.PartyIdentificationField;
            }
            set {
                this.PartyIdentificationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PartyName PartyName {
            get {
                return this.PartyNameField;
            }
            set {
                this.PartyNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PostalAddress1 PostalAddress {
            get {
                return this.PostalAddressField;
            }
            set {
                this.PostalAddressField = value;
            }
        }
    }
}

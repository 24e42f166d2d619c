namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddressBookEntry", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class AddressBookEntry {
        private Address AddressField;
        
        private string ExternalReceiverCodeField;
        
        private string InstallationNumberField;
        
        private string ReceiverNameField;
        
        private string ReceiverTaxCodeField;
        
        private RecipientType RecipientTypeField;
        
        private SendingType SendingTypeField;
        
        private string VendorNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Address Address {
            get {
                return this.AddressField;
            }
            set {
                this.AddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalReceiverCode {
            get {
                return this.ExternalReceiverCodeField;
            }
            set {
                this.ExternalReceiverCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstallationNumber {
            get {
                return this.InstallationNumberField;
            }
            set {
                this.InstallationNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverName {
            get {
                return this.ReceiverNameField;
            }
            set {
                this.ReceiverNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverTaxCode {
            get {
                return this.ReceiverTaxCodeField;
            }
            set {
                this.ReceiverTaxCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RecipientType RecipientType {
            get {
                return this.RecipientTypeField;
            }
            set {
                this.RecipientTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SendingType SendingType {
            get {
                return this.SendingTypeField;
            }
            set {
                this.SendingTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VendorNumber {
            get {
                return this.VendorNumberField;
            }
            set {
                this.VendorNumberField = value;
            }
        }
    }
}

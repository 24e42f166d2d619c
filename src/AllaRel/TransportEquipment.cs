namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TransportEquipment", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class TransportEquipment {
        
        private string DescriptionField;
        
        private ID IDField;
        
        private string TransportEquipmentTypeCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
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
        public string TransportEquipmentTypeCode {
            get {
                return this.TransportEquipmentTypeCodeField;
            }
            set {
                this.TransportEquipmentTypeCodeField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ItemPropertyRange", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ItemPropertyRange {
        
        private string MaximumValueField;
        
        private string MinimumValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaximumValue {
            get {
                return this.MaximumValueField;
            }
            set {
                this.MaximumValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinimumValue {
            get {
                return this.MinimumValueField;
            }
            set {
                this.MinimumValueField = value;
            }
        }
    }
}

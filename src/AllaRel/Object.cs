namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Object", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Object {
        
        private string IdField;
        
        private QualifyingProperties QualifyingPropertiesField;
        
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
        public QualifyingProperties QualifyingProperties {
            get {
                return this.QualifyingPropertiesField;
            }
            set {
                this.QualifyingPropertiesField = value;
            }
        }
    }
}

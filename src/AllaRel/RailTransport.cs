namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RailTransport", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class RailTransport {
        
        private string RailCarIDField;
        
        private ID TrainIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RailCarID {
            get {
                return this.RailCarIDField;
            }
            set {
                this.RailCarIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID TrainID {
            get {
                return this.TrainIDField;
            }
            set {
                this.TrainIDField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaritimeTransport", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class MaritimeTransport {
        
        private string RadioCallSignIDField;
        
        private ID VesselIDField;
        
        private string VesselNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RadioCallSignID {
            get {
                return this.RadioCallSignIDField;
            }
            set {
                this.RadioCallSignIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID VesselID {
            get {
                return this.VesselIDField;
            }
            set {
                this.VesselIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VesselName {
            get {
                return this.VesselNameField;
            }
            set {
                this.VesselNameField = value;
            }
        }
    }
}

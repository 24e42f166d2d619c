namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AirTransport", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class AirTransport {
        
        private ID AircraftIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID AircraftID {
            get {
                return this.AircraftIDField;
            }
            set {
                this.AircraftIDField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RoadTransport", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class RoadTransport {
        
        private ID LicensePlateIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID LicensePlateID {
            get {
                return this.LicensePlateIDField;
            }
            set {
                this.LicensePlateIDField = value;
            }
        }
    }
}

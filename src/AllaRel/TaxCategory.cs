namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaxCategory", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class TaxCategory {
        
        private string TaxExemptionReasonField;
        
        private string TaxExemptionReasonCodeField;
        
        private TaxScheme TaxSchemeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxExemptionReason {
            get {
                return this.TaxExemptionReasonField;
            }
            set {
                this.TaxExemptionReasonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxExemptionReasonCode {
            get {
                return this.TaxExemptionReasonCodeField;
            }
            set {
                this.TaxExemptionReasonCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TaxScheme TaxScheme {
            get {
                return this.TaxSchemeField;
            }
            set {
                this.TaxSchemeField = value;
            }
        }
    }
}

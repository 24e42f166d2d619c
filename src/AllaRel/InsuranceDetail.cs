namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InsuranceDetail", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataTypes")]
    public class InsuranceDetail {
        
        private decimal CancelAllowanceChargeAmountField;
        
        private string DescriptionField;
        
        private decimal ProcureAllowanceChargeAmountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CancelAllowanceChargeAmount {
            get {
                return this.CancelAllowanceChargeAmountField;
            }
            set {
                this.CancelAllowanceChargeAmountField = value;
            }
        }
        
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
        public decimal ProcureAllowanceChargeAmount {
            get {
                return this.ProcureAllowanceChargeAmountField;
            }
            set {
                this.ProcureAllowanceChargeAmountField = value;
            }
        }
    }
}

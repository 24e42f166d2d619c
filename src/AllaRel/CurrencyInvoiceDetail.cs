namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CurrencyInvoiceDetail", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class CurrencyInvoiceDetail {
        private Tax[] AdditionalTaxesField;
        
        private decimal CalculationRateField;
        
        private System.DateTime CrossDateField;
        
        private string CurrencyCodeField;
        
        private decimal PayableAmountField;
        
        private decimal UsdCalculationRateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Tax[] AdditionalTaxes {
            get {
                return this.AdditionalTaxesField;
            }
            set {
                this.AdditionalTaxesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CalculationRate {
            get {
                return this.CalculationRateField;
            }
            set {
                this.CalculationRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CrossDate {
            get {
                return this.CrossDateField;
            }
            set {
                this.CrossDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                this.CurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PayableAmount {
            get {
                return this.PayableAmountField;
            }
            set {
                this.PayableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal UsdCalculationRate {
            get {
                return this.UsdCalculationRateField;
            }
            set {
                this.UsdCalculationRateField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaxSubtotal", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class TaxSubtotal {
        
        private string BaseUnitMeasureField;
        
        private string CalculationSequenceNumericField;
        
        private Amount PerUnitAmountField;
        
        private string PercentField;
        
        private Amount TaxAmountField;
        
        private TaxCategory TaxCategoryField;
        
        private Amount TaxableAmountField;
        
        private Amount TransactionCurrencyTaxAmountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BaseUnitMeasure {
            get {
                return this.BaseUnitMeasureField;
            }
            set {
                this.BaseUnitMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CalculationSequenceNumeric {
            get {
                return this.CalculationSequenceNumericField;
            }
            set {
                this.CalculationSequenceNumericField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount PerUnitAmount {
            get {
                return this.PerUnitAmountField;
            }
            set {
                this.PerUnitAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Percent {
            get {
                return this.PercentField;
            }
            set {
                this.PercentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount TaxAmount {
            get {
                return this.TaxAmountField;
            }
            set {
                this.TaxAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TaxCategory TaxCategory {
            get {
                return this.TaxCategoryField;
            }
            set {
                this.TaxCategoryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount TaxableAmount {
            get {
                return this.TaxableAmountField;
            }
            set {
                this.TaxableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount TransactionCurrencyTaxAmount {
            get {
                return this.TransactionCurrencyTaxAmountField;
            }
            set {
                this.TransactionCurrencyTaxAmountField = value;
            }
        }
    }
}

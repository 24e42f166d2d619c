namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FinancialAccount", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class FinancialAccount {
        private string CurrencyField;
        
        private string IbanField;
        
        private string PaymentNoteField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency {
            get {
                return this.CurrencyField;
            }
            set {
                this.CurrencyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Iban {
            get {
                return this.IbanField;
            }
            set {
                this.IbanField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentNote {
            get {
                return this.PaymentNoteField;
            }
            set {
                this.PaymentNoteField = value;
            }
        }
    }
}

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PayeeFinancialAccount", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class PayeeFinancialAccount {
        
        private string CurrencyCodeField;
        
        private FinancialInstitutionBranch FinancialInstitutionBranchField;
        
        private ID IDField;
        
        private string PaymentNoteField;
        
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
        public FinancialInstitutionBranch FinancialInstitutionBranch {
            get {
                return this.FinancialInstitutionBranchField;
            }
            set {
                this.FinancialInstitutionBranchField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID ID {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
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

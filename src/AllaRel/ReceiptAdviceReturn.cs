namespace AllaRel {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiptAdviceReturn", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ReceiptAdviceReturn : object {
        
        private string EttnField;
        
        private string ExternalReceiptAdviceCodeField;
        
        private string ReceiptAdviceNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalReceiptAdviceCode {
            get {
                return this.ExternalReceiptAdviceCodeField;
            }
            set {
                this.ExternalReceiptAdviceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiptAdviceNumber {
            get {
                return this.ReceiptAdviceNumberField;
            }
            set {
                this.ReceiptAdviceNumberField = value;
            }
        }
    }
}

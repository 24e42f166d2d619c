namespace AllaRel {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceReturn", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class DespatchAdviceReturn : object {
        
        private string DespatchAdviceNumberField;
        
        private string EttnField;
        
        private string ExternalDespatchAdviceCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DespatchAdviceNumber {
            get {
                return this.DespatchAdviceNumberField;
            }
            set {
                this.DespatchAdviceNumberField = value;
            }
        }
        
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
        public string ExternalDespatchAdviceCode {
            get {
                return this.ExternalDespatchAdviceCodeField;
            }
            set {
                this.ExternalDespatchAdviceCodeField = value;
            }
        }
    }
}

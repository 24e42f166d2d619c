namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentReference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DocumentReference {
        private string CountryOfOriginField;
        
        private System.DateTime CustomsDeclarationDateField;
        
        private decimal CustomsDeclarationNumberField;
        
        private System.DateTime CustomsOfficeConfirmationLetterDateField;
        
        private decimal CustomsOfficeConfirmationLetterNumberField;
        
        private string CustomsOfficeInvoiceNumberField;
        
        private string DocumentDescriptionField;
        
        private string DocumentReferenceIdField;
        
        private string DocumentTypeField;
        
        private string DocumentTypeCodeField;
        
        private System.DateTime ForeignCurrencyStatementDateField;
        
        private decimal ForeignCurrencyStatementNumberField;
        
        private string IdField;
        
        private System.DateTime IssueDateField;
        
        private GelisNedeni ReasonForComingField;
        
        private string StatisticsNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CountryOfOrigin {
            get {
                return this.CountryOfOriginField;
            }
            set {
                this.CountryOfOriginField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CustomsDeclarationDate {
            get {
                return this.CustomsDeclarationDateField;
            }
            set {
                this.CustomsDeclarationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CustomsDeclarationNumber {
            get {
                return this.CustomsDeclarationNumberField;
            }
            set {
                this.CustomsDeclarationNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CustomsOfficeConfirmationLetterDate {
            get {
                return this.CustomsOfficeConfirmationLetterDateField;
            }
            set {
                this.CustomsOfficeConfirmationLetterDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CustomsOfficeConfirmationLetterNumber {
            get {
                return this.CustomsOfficeConfirmationLetterNumberField;
            }
            set {
                this.CustomsOfficeConfirmationLetterNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomsOfficeInvoiceNumber {
            get {
                return this.CustomsOfficeInvoiceNumberField;
            }
            set {
                this.CustomsOfficeInvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentDescription {
            get {
                return this.DocumentDescriptionField;
            }
            set {
                this.DocumentDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentReferenceId {
            get {
                return this.DocumentReferenceIdField;
            }
            set {
                this.DocumentReferenceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentType {
            get {
                return this.DocumentTypeField;
            }
            set {
                this.DocumentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentTypeCode {
            get {
                return this.DocumentTypeCodeField;
            }
            set {
                this.DocumentTypeCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ForeignCurrencyStatementDate {
            get {
                return this.ForeignCurrencyStatementDateField;
            }
            set {
                this.ForeignCurrencyStatementDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ForeignCurrencyStatementNumber {
            get {
                return this.ForeignCurrencyStatementNumberField;
            }
            set {
                this.ForeignCurrencyStatementNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime IssueDate {
            get {
                return this.IssueDateField;
            }
            set {
                this.IssueDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GelisNedeni ReasonForComing {
            get {
                return this.ReasonForComingField;
            }
            set {
                this.ReasonForComingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatisticsNumber {
            get {
                return this.StatisticsNumberField;
            }
            set {
                this.StatisticsNumberField = value;
            }
        }
    }
}

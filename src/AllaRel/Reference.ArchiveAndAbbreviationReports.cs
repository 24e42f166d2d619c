namespace AllaRel {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceReport", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ArchiveInvoiceReport : object {
        
        private string ArchiveInvoiceReportGroupNumberField;
        
        private string ArchiveInvoiceReportNumberField;
        
        private string[] InvoiceEttnListField;
        
        private ArchiveInvoiceReportStatus StatusField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveInvoiceReportGroupNumber {
            get {
                return this.ArchiveInvoiceReportGroupNumberField;
            }
            set {
                this.ArchiveInvoiceReportGroupNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveInvoiceReportNumber {
            get {
                return this.ArchiveInvoiceReportNumberField;
            }
            set {
                this.ArchiveInvoiceReportNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] InvoiceEttnList {
            get {
                return this.InvoiceEttnListField;
            }
            set {
                this.InvoiceEttnListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceReportStatus Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AbbreviationReport", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class AbbreviationReport : object {
        
        private bool CancelStatusField;
        
        private decimal InvoiceCountField;
        
        private System.DateTime ReportDateField;
        
        private string ReportNoField;
        
        private decimal TotalField;
        
        private decimal TotalTax0Field;
        
        private decimal TotalTax1Field;
        
        private decimal TotalTax10Field;
        
        private decimal TotalTax18Field;
        
        private decimal TotalTax20Field;
        
        private decimal TotalTax8Field;
        
        private decimal TotalTaxBasis0Field;
        
        private decimal TotalTaxBasis1Field;
        
        private decimal TotalTaxBasis10Field;
        
        private decimal TotalTaxBasis18Field;
        
        private decimal TotalTaxBasis20Field;
        
        private decimal TotalTaxBasis8Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CancelStatus {
            get {
                return this.CancelStatusField;
            }
            set {
                this.CancelStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal InvoiceCount {
            get {
                return this.InvoiceCountField;
            }
            set {
                this.InvoiceCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReportDate {
            get {
                return this.ReportDateField;
            }
            set {
                this.ReportDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportNo {
            get {
                return this.ReportNoField;
            }
            set {
                this.ReportNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Total {
            get {
                return this.TotalField;
            }
            set {
                this.TotalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax0 {
            get {
                return this.TotalTax0Field;
            }
            set {
                this.TotalTax0Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax1 {
            get {
                return this.TotalTax1Field;
            }
            set {
                this.TotalTax1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax10 {
            get {
                return this.TotalTax10Field;
            }
            set {
                this.TotalTax10Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax18 {
            get {
                return this.TotalTax18Field;
            }
            set {
                this.TotalTax18Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax20 {
            get {
                return this.TotalTax20Field;
            }
            set {
                this.TotalTax20Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax8 {
            get {
                return this.TotalTax8Field;
            }
            set {
                this.TotalTax8Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis0 {
            get {
                return this.TotalTaxBasis0Field;
            }
            set {
                this.TotalTaxBasis0Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis1 {
            get {
                return this.TotalTaxBasis1Field;
            }
            set {
                this.TotalTaxBasis1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis10 {
            get {
                return this.TotalTaxBasis10Field;
            }
            set {
                this.TotalTaxBasis10Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis18 {
            get {
                return this.TotalTaxBasis18Field;
            }
            set {
                this.TotalTaxBasis18Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis20 {
            get {
                return this.TotalTaxBasis20Field;
            }
            set {
                this.TotalTaxBasis20Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis8 {
            get {
                return this.TotalTaxBasis8Field;
            }
            set {
                this.TotalTaxBasis8Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AbbreviationDetailReport", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class AbbreviationDetailReport : object {
        
        private string InvoiceNumberField;
        
        private string ReportNoField;
        
        private decimal TotalField;
        
        private decimal TotalTax0Field;
        
        private decimal TotalTax1Field;
        
        private decimal TotalTax10Field;
        
        private decimal TotalTax18Field;
        
        private decimal TotalTax20Field;
        
        private decimal TotalTax8Field;
        
        private decimal TotalTaxBasis0Field;
        
        private decimal TotalTaxBasis1Field;
        
        private decimal TotalTaxBasis10Field;
        
        private decimal TotalTaxBasis18Field;
        
        private decimal TotalTaxBasis20Field;
        
        private decimal TotalTaxBasis8Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceNumber {
            get {
                return this.InvoiceNumberField;
            }
            set {
                this.InvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportNo {
            get {
                return this.ReportNoField;
            }
            set {
                this.ReportNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Total {
            get {
                return this.TotalField;
            }
            set {
                this.TotalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax0 {
            get {
                return this.TotalTax0Field;
            }
            set {
                this.TotalTax0Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax1 {
            get {
                return this.TotalTax1Field;
            }
            set {
                this.TotalTax1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax10 {
            get {
                return this.TotalTax10Field;
            }
            set {
                this.TotalTax10Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax18 {
            get {
                return this.TotalTax18Field;
            }
            set {
                this.TotalTax18Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax20 {
            get {
                return this.TotalTax20Field;
            }
            set {
                this.TotalTax20Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTax8 {
            get {
                return this.TotalTax8Field;
            }
            set {
                this.TotalTax8Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis0 {
            get {
                return this.TotalTaxBasis0Field;
            }
            set {
                this.TotalTaxBasis0Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis1 {
            get {
                return this.TotalTaxBasis1Field;
            }
            set {
                this.TotalTaxBasis1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis10 {
            get {
                return this.TotalTaxBasis10Field;
            }
            set {
                this.TotalTaxBasis10Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis18 {
            get {
                return this.TotalTaxBasis18Field;
            }
            set {
                this.TotalTaxBasis18Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis20 {
            get {
                return this.TotalTaxBasis20Field;
            }
            set {
                this.TotalTaxBasis20Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxBasis8 {
            get {
                return this.TotalTaxBasis8Field;
            }
            set {
                this.TotalTaxBasis8Field = value;
            }
        }
    }
}

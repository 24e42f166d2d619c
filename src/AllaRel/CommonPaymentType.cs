// Rebuilt from its uses: svcutil's declarations of these enums are not in this folder. Each is written
// from the members that name it; the contract namespace is that of the service-model classes using them
// (EInvoice.Service.Model). No value of these enums is named anywhere, so they carry no members, except
// CommonPaymentType: ESMM.cs notes that its property is not Nullable, so its default (zero) value is always
// serialized and must be a member of the contract ("callers who mean none get the enum's default member").
// Used by ESMM, Invoice and ArchiveInvoice (CommonPaymentType), CurrencyInvoice (CurrencyInvoiceType,
// CustomerType: CompanyType), InvoiceExpense.Type (ExpenseType), BaseInvoiceReply.BaseInvoiceResponse
// (BaseInvoiceResponseType) and DocumentReference.ReasonForComing (GelisNedeni).
#pragma warning disable 1591

namespace AllaRel {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommonPaymentType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum CommonPaymentType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CurrencyInvoiceType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum CurrencyInvoiceType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompanyType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum CompanyType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExpenseType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ExpenseType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseInvoiceResponseType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum BaseInvoiceResponseType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GelisNedeni", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum GelisNedeni : int {
    }
}

#pragma warning restore 1591

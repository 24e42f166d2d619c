// Rebuilt from its uses: svcutil's declarations of these enums are not in this folder. Each is written
// from the members that name it; the contract namespace is that of the service-model classes using them
// (EInvoice.Service.Model). No value of these enums is named anywhere, so they carry no members.
// Used by SearchDespatchAdviceRequest (Reference.ReportDespatchAndReceiptRequests.cs), SearchReceiptAdviceRequest
// (Reference.ESMMInsuranceAndCompanyRequests.cs), DespatchAdvice (Reference.DespatchAdvice.cs) and ReceiptAdvice
// (SentryInvoiceProcessorFromXml.cs).
#pragma warning disable 1591

namespace AllaRel {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceScenarioType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum DespatchAdviceScenarioType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum DespatchAdviceType : int {
    }
}

#pragma warning restore 1591

// Rebuilt from its uses: svcutil's declarations of these enums are not in this folder. Each is written
// from the members that name it; the contract namespace is that of the service-model classes using them
// (EInvoice.Service.Model). No value of these enums is named anywhere, so they carry no members.
// Used by ESMM (Status, SendingStatus, ReportStatus, CancelReportStatus, ApprovalStatus, ContestReportStatus),
// the Include/Exclude...StatusList arrays of SearchESMMRequest, SearchInsuranceRequest and SearchInsurance.
#pragma warning disable 1591

namespace AllaRel {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum DocumentStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentSendingStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum DocumentSendingStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentReportSendingStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum DocumentReportSendingStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CanceledDocumentReportSendingStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum CanceledDocumentReportSendingStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentApprovalStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum DocumentApprovalStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContestedDocumentReportSendingStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ContestedDocumentReportSendingStatus : int {
    }
}

#pragma warning restore 1591

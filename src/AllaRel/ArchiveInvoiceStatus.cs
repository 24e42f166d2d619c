// Rebuilt from its uses: svcutil's declarations of these enums are not in this folder. Each is written
// from the members that name it; the contract namespace is that of the service-model classes using them
// (EInvoice.Service.Model). No value of these enums is named anywhere, so they carry no members.
// Used by ArchiveInvoice (Reference.ArchiveInvoiceAndParts.cs), the status lists of
// SearchArchiveInvoiceRequest (Reference.cs) and ArchiveInvoiceReport.Status
// (Reference.ArchiveAndAbbreviationReports.cs).
#pragma warning disable 1591

namespace AllaRel {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ArchiveInvoiceStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceSendingStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ArchiveInvoiceSendingStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceReportSendingStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ArchiveInvoiceReportSendingStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceApprovalStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ArchiveInvoiceApprovalStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CanceledArchiveInvoiceReportSendingStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum CanceledArchiveInvoiceReportSendingStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContestedArchiveInvoiceReportSendingStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ContestedArchiveInvoiceReportSendingStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceReportStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ArchiveInvoiceReportStatus : int {
    }
}

#pragma warning restore 1591

// Rebuilt from its uses: svcutil's declarations of these data contracts are not in this folder. Each is
// written from the members that name it, in the EInvoice.Data.GIB contract namespace of the UBL classes
// using them. No file reads or writes a member of them, so they carry no data members.
// The "1" suffix is svcutil's: the contract names Shipment, Despatch and DeliveryTerms are also used by
// classes of EInvoice.Service.Model. Used by Delivery1.Shipment, Delivery1.Despatch, Delivery1.DeliveryTerms.
namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Shipment", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Shipment1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Despatch", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Despatch1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeliveryTerms", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class DeliveryTerms1 {
    }
}

// Rebuilt from its uses: svcutil's declarations of these data contracts are not in this folder. Each is
// written from the members that name it, in the EInvoice.Data.GIB contract namespace of the UBL classes
// using them. No file reads or writes a member of them, so they carry no data members.
// Signature: InvoiceSchema.Signature (without it the name bound to a framework type of that name).
// Attachment: DocumentReference1.Attachment and DocumentReference1.ValidityPeriod. ExternalReference:
// DigitalSignatureAttachment.ExternalReference.
namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Signature", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Signature {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Attachment", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Attachment {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExternalReference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ExternalReference {
    }
}

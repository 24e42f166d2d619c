// Rebuilt from its uses: svcutil's declarations of these data contracts are not in this folder. Each is
// written from the members that name it, in the EInvoice.Data.GIB contract namespace of the UBL classes
// using them. No file reads or writes a member of them, so they carry no data members.
// The parts of InvoiceSchema (Reference.InvoiceSchema.cs) that it names: AdditionalDocumentReference, AllowanceCharge
// (also GoodsItem.FreightAllowanceCharge), BillingReference, InvoiceLine (also GoodsItem.InvoiceLine),
// OrderReference (also OrderLineReference.OrderReference), ExchangeRate, PaymentMeans, PaymentTerms,
// SellerSupplierParty, TaxTotal, UBLExtensions; and TaxScheme (TaxCategory.TaxScheme).
namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdditionalDocumentReference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class AdditionalDocumentReference {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AllowanceCharge", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class AllowanceCharge {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BillingReference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class BillingReference {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceLine", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class InvoiceLine {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderReference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class OrderReference {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExchangeRate", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ExchangeRate {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PaymentMeans", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class PaymentMeans {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PaymentTerms", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class PaymentTerms {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SellerSupplierParty", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class SellerSupplierParty {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaxTotal", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class TaxTotal {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaxScheme", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class TaxScheme {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UBLExtensions", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class UBLExtensions {
    }
}

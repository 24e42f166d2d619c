// Rebuilt from its uses: svcutil's declarations of these data contracts are not in this folder. Each is
// written from the members that name it, in the EInvoice.Data.GIB contract namespace of the UBL classes
// using them. No file reads or writes a member of them, so they carry no data members.
// Amount: LegalMonetaryTotal, GoodsItem, Price.PriceAmount, TaxSubtotal. Measure: GoodsItem.GrossVolumeMeasure
// and GrossWeightMeasure.
namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Amount", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Amount {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Measure", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Measure {
    }
}

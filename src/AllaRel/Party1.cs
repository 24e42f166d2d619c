// Rebuilt from its uses: svcutil's declarations of these data contracts are not in this folder. Each is
// written from the members that name it, in the EInvoice.Data.GIB contract namespace of the UBL classes
// using them. No file reads or writes a member of them, so they carry no data members.
// The "1" suffix is svcutil's: the contract names Party, PostalAddress and Person are also used by classes of
// EInvoice.Service.Model (Party, PostalAddress, Person), so these keep the name and take another CLR name.
// Party1: CustomsDeclaration.IssuerParty, InvoiceSchema.TaxRepresentativeParty, Accounting*Party.Party,
// BuyerCustomerParty.Party, Delivery1.CarrierParty/DeliveryParty, TransportMeans. PostalAddress1:
// Delivery1.DeliveryAddress, GoodsItem.OriginAddress, SignatoryParty.PostalAddress. Person1:
// ShipmentStage1.DriverPerson. PartyName, PartyIdentification: SignatoryParty. Location:
// Delivery1.AlternativeDeliveryLocation. FinancialInstitutionBranch: PayeeFinancialAccount.
namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Party", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Party1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PostalAddress", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class PostalAddress1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Person", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Person1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PartyName", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class PartyName {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PartyIdentification", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class PartyIdentification {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Location", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Location {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FinancialInstitutionBranch", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class FinancialInstitutionBranch {
    }
}

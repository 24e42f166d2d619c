// Stand-in for the e-invoice web service (not available here): the part of its SOAP contract that the program calls
// (src/AllaRel: IInvoiceService, namespace EInvoice.Service.Model). Same action, element and type names and
// namespaces as the generated client, so the messages on the wire are the same; each data contract holds only the
// members this stand-in reads or fills (the client leaves the others empty), in the contract's order.
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace EInvoiceService
{
    [ServiceContract(Name = "IInvoiceService", Namespace = "http://tempuri.org/")]
    public interface IInvoiceService
    {
        [OperationContract(Action = "http://tempuri.org/IInvoiceService/ValidateUserCompany", ReplyAction = "http://tempuri.org/IInvoiceService/ValidateUserCompanyResponse")]
        ValidateUserCompanyResponse ValidateUserCompany(ValidateUserCompanyRequest request);

        [OperationContract(Action = "http://tempuri.org/IInvoiceService/SearchInvoice", ReplyAction = "http://tempuri.org/IInvoiceService/SearchInvoiceResponse")]
        SearchInvoiceResponse SearchInvoice(SearchInvoiceRequest request);

        [OperationContract(Action = "http://tempuri.org/IInvoiceService/SearchDespatchAdvice", ReplyAction = "http://tempuri.org/IInvoiceService/SearchDespatchAdviceResponse")]
        SearchDespatchAdviceResponse SearchDespatchAdvice(SearchDespatchAdviceRequest request);
    }

    internal static class Ns
    {
        public const string Model = "http://schemas.datacontract.org/2004/07/EInvoice.Service.Model";
    }

    [DataContract(Namespace = Ns.Model)]
    public enum InvoiceDirectionType
    {
        [EnumMember] Incoming = 1,
        [EnumMember] Outgoing = 2,
    }

    [DataContract(Namespace = Ns.Model)]
    public enum ResultType
    {
        [EnumMember] Success = 0,
        [EnumMember] Failed = 1,
    }

    [DataContract(Namespace = Ns.Model)]
    public class ValidateUserCompanyRequest
    {
        [DataMember] public string CompanyTaxCode { get; set; }
        [DataMember] public string UserPassword { get; set; }
        [DataMember] public string UserTaxCode { get; set; }
    }

    [DataContract(Namespace = Ns.Model)]
    public class SearchInvoiceRequest
    {
        [DataMember] public string CompanyTaxCode { get; set; }
        [DataMember] public InvoiceDirectionType InvoiceDirection { get; set; }
    }

    [DataContract(Namespace = Ns.Model)]
    public class SearchDespatchAdviceRequest
    {
        [DataMember] public string CompanyTaxCode { get; set; }
        [DataMember] public InvoiceDirectionType DespatchAdviceDirection { get; set; }
    }

    [DataContract(Namespace = Ns.Model)]
    public class BaseResponse
    {
        [DataMember] public string ErrorMessage { get; set; }
        [DataMember] public ResultType Result { get; set; }
    }

    [DataContract(Namespace = Ns.Model)]
    public class ValidateUserCompanyResponse : BaseResponse { }

    [DataContract(Namespace = Ns.Model)]
    public class SearchInvoiceResponse : BaseResponse
    {
        [DataMember] public Invoice[] Invoices { get; set; }
    }

    [DataContract(Namespace = Ns.Model)]
    public class SearchDespatchAdviceResponse : BaseResponse
    {
        [DataMember] public DespatchAdvice[] DespatchAdvices { get; set; }
    }

    [DataContract(Namespace = Ns.Model)]
    public class AddressBookEntry
    {
        [DataMember] public string ReceiverName { get; set; }
        [DataMember] public string ReceiverTaxCode { get; set; }
    }

    /// <summary>An incoming invoice: Receiver is the contract's one party of an invoice; here it names the other party (the sender).</summary>
    [DataContract(Namespace = Ns.Model)]
    public class Invoice
    {
        [DataMember] public DateTime InvoiceDate { get; set; }
        [DataMember] public string InvoiceNumber { get; set; }
        [DataMember] public AddressBookEntry Receiver { get; set; }
        /// <summary>An InvoiceStatus name (Onaylandi, Onay_Bekliyor, Reddedildi …): on the wire an enum is its name.</summary>
        [DataMember] public string Status { get; set; }
        [DataMember] public decimal TotalPayableAmount { get; set; }
    }

    [DataContract(Namespace = Ns.Model)]
    public class DespatchAdvice
    {
        [DataMember] public DateTime DespatchAdviceDate { get; set; }
        [DataMember] public string DespatchAdviceNumber { get; set; }
        [DataMember] public AddressBookEntry DespatchSupplierParty { get; set; }
        [DataMember] public string Status { get; set; }
    }
}

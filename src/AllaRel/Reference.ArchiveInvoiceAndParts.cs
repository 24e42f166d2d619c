namespace AllaRel {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoice", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ArchiveInvoice : object {
        
        private string AccountingCostField;
        
        private DocumentReference[] AdditionalDocumentReferencesField;
        
        private System.Nullable<System.DateTime> ApprovalDateField;
        
        private System.Nullable<ArchiveInvoiceApprovalStatus> ApprovalStatusField;
        
        private string ArchiveCancellationReportNumberField;
        
        private System.Nullable<System.DateTime> ArchiveDateField;
        
        private string ArchiveInvoiceExternalUrlField;
        
        private string ArchiveReportNumberField;
        
        private decimal[] BankAccountListField;
        
        private System.Nullable<CanceledArchiveInvoiceReportSendingStatus> CancellationReportSendingStatusField;
        
        private CommonPaymentType CommonPaymentTypeField;
        
        private Address CompanyBranchAddressField;
        
        private System.Nullable<ContestedArchiveInvoiceReportSendingStatus> ContestedReportSendingStatusField;
        
        private decimal CrossRateField;
        
        private System.Nullable<System.DateTime> CrossRateDateField;
        
        private string CurrencyCodeField;
        
        private Dispatch[] DispatchListField;
        
        private string DocumentViewerLinkField;
        
        private string ETTNField;
        
        private string ExportRegisteredReasonCodeField;
        
        private string ExternalArchiveInvoiceCodeField;
        
        private string InstallationNumberField;
        
        private InvoiceAdditionalIdentityInfo InvoiceAdditionalIdentityInfoField;
        
        private InvoiceAttachment[] InvoiceAttachmentsField;
        
        private System.Nullable<System.DateTime> InvoiceCreationDateField;
        
        private System.DateTime InvoiceDateField;
        
        private ArchiveInvoiceDetail[] InvoiceDetailsField;
        
        private InvoiceExpense[] InvoiceExpensesField;
        
        private string InvoiceNumberField;
        
        private byte[] InvoicePdfField;
        
        private Tax[] InvoiceTotalTaxListField;
        
        private InvoiceType InvoiceTypeField;
        
        private byte[] InvoiceXmlField;
        
        private bool IsArchivedField;
        
        private bool IsCanceledField;
        
        private bool IsCommonPaymentField;
        
        private bool IsContestedField;
        
        private System.Nullable<System.DateTime> LastPaymentDateField;
        
        private string[] NotesField;
        
        private System.Nullable<System.DateTime> OrderDateField;
        
        private string OrderNumberField;
        
        private Payment PaymentField;
        
        private AddressBookEntry ReceiverField;
        
        private Address ReceiverBranchAddressField;
        
        private System.Nullable<ArchiveInvoiceReportSendingStatus> ReportSendingStatusField;
        
        private System.Nullable<System.DateTime> ReturnInvoiceDateField;
        
        private string ReturnInvoiceNumberField;
        
        private string ReturnReasonField;
        
        private bool SendMailAutomaticallyField;
        
        private System.Nullable<ArchiveInvoiceSendingStatus> SendingStatusField;
        
        private System.Nullable<ArchiveInvoiceStatus> StatusField;
        
        private string TaxExemptionReasonField;
        
        private decimal TotalDiscountAmountField;
        
        private decimal TotalLineExtensionAmountField;
        
        private decimal TotalPayableAmountField;
        
        private decimal TotalTaxInclusiveAmountField;
        
        private decimal TotalVATAmountField;
        
        private WebSellingInfo WebSellingInfoField;
        
        private byte[] XsltTemplateField;
        
        private System.DateTime YtbContractDateField;
        
        private string YtbContractNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccountingCost {
            get {
                return this.AccountingCostField;
            }
            set {
                this.AccountingCostField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReference[] AdditionalDocumentReferences {
            get {
                return this.AdditionalDocumentReferencesField;
            }
            set {
                this.AdditionalDocumentReferencesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ApprovalDate {
            get {
                return this.ApprovalDateField;
            }
            set {
                this.ApprovalDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ArchiveInvoiceApprovalStatus> ApprovalStatus {
            get {
                return this.ApprovalStatusField;
            }
            set {
                this.ApprovalStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveCancellationReportNumber {
            get {
                return this.ArchiveCancellationReportNumberField;
            }
            set {
                this.ArchiveCancellationReportNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ArchiveDate {
            get {
                return this.ArchiveDateField;
            }
            set {
                this.ArchiveDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveInvoiceExternalUrl {
            get {
                return this.ArchiveInvoiceExternalUrlField;
            }
            set {
                this.ArchiveInvoiceExternalUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveReportNumber {
            get {
                return this.ArchiveReportNumberField;
            }
            set {
                this.ArchiveReportNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal[] BankAccountList {
            get {
                return this.BankAccountListField;
            }
            set {
                this.BankAccountListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<CanceledArchiveInvoiceReportSendingStatus> CancellationReportSendingStatus {
            get {
                return this.CancellationReportSendingStatusField;
            }
            set {
                this.CancellationReportSendingStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CommonPaymentType CommonPaymentType {
            get {
                return this.CommonPaymentTypeField;
            }
            set {
                this.CommonPaymentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Address CompanyBranchAddress {
            get {
                return this.CompanyBranchAddressField;
            }
            set {
                this.CompanyBranchAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ContestedArchiveInvoiceReportSendingStatus> ContestedReportSendingStatus {
            get {
                return this.ContestedReportSendingStatusField;
            }
            set {
                this.ContestedReportSendingStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CrossRate {
            get {
                return this.CrossRateField;
            }
            set {
                this.CrossRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CrossRateDate {
            get {
                return this.CrossRateDateField;
            }
            set {
                this.CrossRateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                this.CurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dispatch[] DispatchList {
            get {
                return this.DispatchListField;
            }
            set {
                this.DispatchListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentViewerLink {
            get {
                return this.DocumentViewerLinkField;
            }
            set {
                this.DocumentViewerLinkField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ETTN {
            get {
                return this.ETTNField;
            }
            set {
                this.ETTNField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExportRegisteredReasonCode {
            get {
                return this.ExportRegisteredReasonCodeField;
            }
            set {
                this.ExportRegisteredReasonCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalArchiveInvoiceCode {
            get {
                return this.ExternalArchiveInvoiceCodeField;
            }
            set {
                this.ExternalArchiveInvoiceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstallationNumber {
            get {
                return this.InstallationNumberField;
            }
            set {
                this.InstallationNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceAdditionalIdentityInfo InvoiceAdditionalIdentityInfo {
            get {
                return this.InvoiceAdditionalIdentityInfoField;
            }
            set {
                this.InvoiceAdditionalIdentityInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceAttachment[] InvoiceAttachments {
            get {
                return this.InvoiceAttachmentsField;
            }
            set {
                this.InvoiceAttachmentsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> InvoiceCreationDate {
            get {
                return this.InvoiceCreationDateField;
            }
            set {
                this.InvoiceCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime InvoiceDate {
            get {
                return this.InvoiceDateField;
            }
            set {
                this.InvoiceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceDetail[] InvoiceDetails {
            get {
                return this.InvoiceDetailsField;
            }
            set {
                this.InvoiceDetailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceExpense[] InvoiceExpenses {
            get {
                return this.InvoiceExpensesField;
            }
            set {
                this.InvoiceExpensesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceNumber {
            get {
                return this.InvoiceNumberField;
            }
            set {
                this.InvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] InvoicePdf {
            get {
                return this.InvoicePdfField;
            }
            set {
                this.InvoicePdfField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Tax[] InvoiceTotalTaxList {
            get {
                return this.InvoiceTotalTaxListField;
            }
            set {
                this.InvoiceTotalTaxListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceType InvoiceType {
            get {
                return this.InvoiceTypeField;
            }
            set {
                this.InvoiceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] InvoiceXml {
            get {
                return this.InvoiceXmlField;
            }
            set {
                this.InvoiceXmlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsArchived {
            get {
                return this.IsArchivedField;
            }
            set {
                this.IsArchivedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCanceled {
            get {
                return this.IsCanceledField;
            }
            set {
                this.IsCanceledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCommonPayment {
            get {
                return this.IsCommonPaymentField;
            }
            set {
                this.IsCommonPaymentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsContested {
            get {
                return this.IsContestedField;
            }
            set {
                this.IsContestedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> LastPaymentDate {
            get {
                return this.LastPaymentDateField;
            }
            set {
                this.LastPaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Notes {
            get {
                return this.NotesField;
            }
            set {
                this.NotesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> OrderDate {
            get {
                return this.OrderDateField;
            }
            set {
                this.OrderDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                this.OrderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Payment Payment {
            get {
                return this.PaymentField;
            }
            set {
                this.PaymentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AddressBookEntry Receiver {
            get {
                return this.ReceiverField;
            }
            set {
                this.ReceiverField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Address ReceiverBranchAddress {
            get {
                return this.ReceiverBranchAddressField;
            }
            set {
                this.ReceiverBranchAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ArchiveInvoiceReportSendingStatus> ReportSendingStatus {
            get {
                return this.ReportSendingStatusField;
            }
            set {
                this.ReportSendingStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ReturnInvoiceDate {
            get {
                return this.ReturnInvoiceDateField;
            }
            set {
                this.ReturnInvoiceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnInvoiceNumber {
            get {
                return this.ReturnInvoiceNumberField;
            }
            set {
                this.ReturnInvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnReason {
            get {
                return this.ReturnReasonField;
            }
            set {
                this.ReturnReasonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SendMailAutomatically {
            get {
                return this.SendMailAutomaticallyField;
            }
            set {
                this.SendMailAutomaticallyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ArchiveInvoiceSendingStatus> SendingStatus {
            get {
                return this.SendingStatusField;
            }
            set {
                this.SendingStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ArchiveInvoiceStatus> Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxExemptionReason {
            get {
                return this.TaxExemptionReasonField;
            }
            set {
                this.TaxExemptionReasonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalDiscountAmount {
            get {
                return this.TotalDiscountAmountField;
            }
            set {
                this.TotalDiscountAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalLineExtensionAmount {
            get {
                return this.TotalLineExtensionAmountField;
            }
            set {
                this.TotalLineExtensionAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalPayableAmount {
            get {
                return this.TotalPayableAmountField;
            }
            set {
                this.TotalPayableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalTaxInclusiveAmount {
            get {
                return this.TotalTaxInclusiveAmountField;
            }
            set {
                this.TotalTaxInclusiveAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalVATAmount {
            get {
                return this.TotalVATAmountField;
            }
            set {
                this.TotalVATAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebSellingInfo WebSellingInfo {
            get {
                return this.WebSellingInfoField;
            }
            set {
                this.WebSellingInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] XsltTemplate {
            get {
                return this.XsltTemplateField;
            }
            set {
                this.XsltTemplateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime YtbContractDate {
            get {
                return this.YtbContractDateField;
            }
            set {
                this.YtbContractDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string YtbContractNumber {
            get {
                return this.YtbContractNumberField;
            }
            set {
                this.YtbContractNumberField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceAdditionalIdentityInfo", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class InvoiceAdditionalIdentityInfo : object {
        
        private string BranchNoField;
        
        private string CommercialRegisterNoField;
        
        private string CounterNoField;
        
        private string CustomerNoField;
        
        private string DistributorNoField;
        
        private string EpdkNoField;
        
        private string FarmerNoField;
        
        private string FileNoField;
        
        private string IntermediaryCorporationTagField;
        
        private string IntermediaryCorporationVknField;
        
        private string ManufacturerNoField;
        
        private string MersisNoField;
        
        private string PasaportNoField;
        
        private string PatientNoField;
        
        private string PhoneNoField;
        
        private string PlumbingNoField;
        
        private string ProducerNoField;
        
        private string SellerNoField;
        
        private string ServiceNoField;
        
        private string ShipmentNoField;
        
        private string SubscriberNoField;
        
        private string TapdkNoField;
        
        private string TcknField;
        
        private string VknField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BranchNo {
            get {
                return this.BranchNoField;
            }
            set {
                this.BranchNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CommercialRegisterNo {
            get {
                return this.CommercialRegisterNoField;
            }
            set {
                this.CommercialRegisterNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CounterNo {
            get {
                return this.CounterNoField;
            }
            set {
                this.CounterNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerNo {
            get {
                return this.CustomerNoField;
            }
            set {
                this.CustomerNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DistributorNo {
            get {
                return this.DistributorNoField;
            }
            set {
                this.DistributorNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EpdkNo {
            get {
                return this.EpdkNoField;
            }
            set {
                this.EpdkNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FarmerNo {
            get {
                return this.FarmerNoField;
            }
            set {
                this.FarmerNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileNo {
            get {
                return this.FileNoField;
            }
            set {
                this.FileNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IntermediaryCorporationTag {
            get {
                return this.IntermediaryCorporationTagField;
            }
            set {
                this.IntermediaryCorporationTagField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IntermediaryCorporationVkn {
            get {
                return this.IntermediaryCorporationVknField;
            }
            set {
                this.IntermediaryCorporationVknField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManufacturerNo {
            get {
                return this.ManufacturerNoField;
            }
            set {
                this.ManufacturerNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MersisNo {
            get {
                return this.MersisNoField;
            }
            set {
                this.MersisNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PasaportNo {
            get {
                return this.PasaportNoField;
            }
            set {
                this.PasaportNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientNo {
            get {
                return this.PatientNoField;
            }
            set {
                this.PatientNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhoneNo {
            get {
                return this.PhoneNoField;
            }
            set {
                this.PhoneNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlumbingNo {
            get {
                return this.PlumbingNoField;
            }
            set {
                this.PlumbingNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProducerNo {
            get {
                return this.ProducerNoField;
            }
            set {
                this.ProducerNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerNo {
            get {
                return this.SellerNoField;
            }
            set {
                this.SellerNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServiceNo {
            get {
                return this.ServiceNoField;
            }
            set {
                this.ServiceNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShipmentNo {
            get {
                return this.ShipmentNoField;
            }
            set {
                this.ShipmentNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriberNo {
            get {
                return this.SubscriberNoField;
            }
            set {
                this.SubscriberNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TapdkNo {
            get {
                return this.TapdkNoField;
            }
            set {
                this.TapdkNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tckn {
            get {
                return this.TcknField;
            }
            set {
                this.TcknField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Vkn {
            get {
                return this.VknField;
            }
            set {
                this.VknField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Payment", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class Payment : object {
        
        private string InvoiceETTNField;
        
        private Account PaymentAccountField;
        
        private PaymentChannel PaymentChannelField;
        
        private string PaymentChannelCodeField;
        
        private System.DateTime PaymentDateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceETTN {
            get {
                return this.InvoiceETTNField;
            }
            set {
                this.InvoiceETTNField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Account PaymentAccount {
            get {
                return this.PaymentAccountField;
            }
            set {
                this.PaymentAccountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PaymentChannel PaymentChannel {
            get {
                return this.PaymentChannelField;
            }
            set {
                this.PaymentChannelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentChannelCode {
            get {
                return this.PaymentChannelCodeField;
            }
            set {
                this.PaymentChannelCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PaymentDate {
            get {
                return this.PaymentDateField;
            }
            set {
                this.PaymentDateField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebSellingInfo", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class WebSellingInfo : object {
        
        private Carrier CarrierField;
        
        private string OtherPaymentTypeField;
        
        private System.DateTime PaymentDateField;
        
        private string PaymentMediatorNameField;
        
        private PaymentType PaymentTypeField;
        
        private System.DateTime SendingDateField;
        
        private string WebAddressField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Carrier Carrier {
            get {
                return this.CarrierField;
            }
            set {
                this.CarrierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OtherPaymentType {
            get {
                return this.OtherPaymentTypeField;
            }
            set {
                this.OtherPaymentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PaymentDate {
            get {
                return this.PaymentDateField;
            }
            set {
                this.PaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentMediatorName {
            get {
                return this.PaymentMediatorNameField;
            }
            set {
                this.PaymentMediatorNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PaymentType PaymentType {
            get {
                return this.PaymentTypeField;
            }
            set {
                this.PaymentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime SendingDate {
            get {
                return this.SendingDateField;
            }
            set {
                this.SendingDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WebAddress {
            get {
                return this.WebAddressField;
            }
            set {
                this.WebAddressField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Dispatch", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class Dispatch : object {
        
        private System.DateTime DispatchDateField;
        
        private string DispatchNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DispatchDate {
            get {
                return this.DispatchDateField;
            }
            set {
                this.DispatchDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DispatchNumber {
            get {
                return this.DispatchNumberField;
            }
            set {
                this.DispatchNumberField = value;
            }
        }
    }
}

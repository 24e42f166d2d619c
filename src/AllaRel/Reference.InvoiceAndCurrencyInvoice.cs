namespace AllaRel {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Invoice", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class Invoice {
        
        private string AccountingCostField;
        
        private System.Nullable<System.DateTime> ActualExportDateField;
        
        private AllaRel.DocumentReference[] AdditionalDocumentReferencesField;
        
        private string AliciBayiNoField;
        
        private string ApplicationResponseDescriptionField;
        
        private System.Nullable<AllaRel.InvoiceStatus> ApplicationResponseStatusField;
        
        private System.Nullable<System.DateTime> ApprovalDateField;
        
        private System.Nullable<System.DateTime> ArchiveDateField;
        
        private decimal[] BankAccountListField;
        
        private AllaRel.CommonPaymentType CommonPaymentTypeField;
        
        private AllaRel.Address CompanyBranchAddressField;
        
        private string CompanyVendorNumberField;
        
        private decimal CrossRateField;
        
        private System.Nullable<System.DateTime> CrossRateDateField;
        
        private string CurrencyCodeField;
        
        private AllaRel.Delivery DeliveryField;
        
        private System.Nullable<AllaRel.InvoiceDetailStatus> DetailStatusField;

        private System.Nullable<System.DateTime> DirectionDateField;

        private AllaRel.Dispatch[] DispatchListField;

        private string ETTNField;

        private string EnvelopeIdField;

        private AllaRel.Exemption[] ExemptionsField;

        private AllaRel.ExportAddressBookEntry ExportReceiverField;

        private string ExportRegisteredReasonCodeField;

        private string ExternalInvoiceCodeField;

        private string EydepBilgisiField;

        private AllaRel.FinancialAccount[] FinancialAccountField;

        private string GcbRegistrationNumberField;

        private string GtbReferenceNumberField;

        private decimal IdRepresentativeField;

        private AllaRel.InvoiceAdditionalIdentityInfo InvoiceAdditionalIdentityInfoField;

        private AllaRel.InvoiceAttachment[] InvoiceAttachmentsField;

        private System.Nullable<System.DateTime> InvoiceCreationDateField;

        private System.DateTime InvoiceDateField;

        private AllaRel.InvoiceDetail[] InvoiceDetailsField;

        private AllaRel.InvoiceExpense[] InvoiceExpensesField;

        private string InvoiceExternalUrlField;

        private byte[] InvoiceHtmlField;

        private string InvoiceNumberField;

        private byte[] InvoicePdfField;

        private System.Nullable<System.DateTime> InvoicePeriodEndDateField;

        private System.Nullable<System.DateTime> InvoicePeriodStartDateField;

        private AllaRel.InvoiceAdditionalIdentityInfo InvoiceSenderAdditionalIdentityInfoField;

        private AllaRel.Tax[] InvoiceTotalTaxListField;

        private AllaRel.InvoiceType InvoiceTypeField;

        private byte[] InvoiceXmlField;

        private string IptalItirazAciklamaField;

        private string IptalItirazDurumuField;

        private bool IsArchivedField;

        private bool IsCommonPaymentField;

        private System.Nullable<bool> IsFreeOfChargeField;

        private System.Nullable<bool> KismiIadeMiField;

        private decimal KobiBilgisiField;

        private System.Nullable<System.DateTime> LastPaymentDateField;

        private string[] NotesField;

        private System.Nullable<System.DateTime> OrderDateField;

        private string OrderNumberField;

        private AllaRel.Payment PaymentField;

        private AllaRel.PublicReceiver PublicReceiverField;

        private AllaRel.AddressBookEntry ReceiverField;

        private AllaRel.Address ReceiverBranchAddressField;

        private string ReceiverInboxTagField;

        private string ReceiverResponseDescriptionField;

        private string RejectReasonField;

        private AllaRel.RepresentativeParty RepresentativePartyField;

        private System.Nullable<System.DateTime> ReturnInvoiceDateField;

        private string ReturnInvoiceETTNField;

        private string ReturnInvoiceNumberField;

        private string ReturnNoteField;

        private string ScacCodeField;

        private AllaRel.ScenarioType ScenarioTypeField;

        private System.Nullable<AllaRel.InvoiceStatus> StatusField;

        private string SystemResponseDescriptionField;

        private string TaxExemptionReasonField;

        private decimal TotalDiscountAmountField;

        private decimal TotalLineExtensionAmountField;

        private decimal TotalPayableAmountField;

        private decimal TotalTaxInclusiveAmountField;

        private decimal TotalVATAmountField;

        private AllaRel.Tourist TouristField;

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
        public System.Nullable<System.DateTime> ActualExportDate {
            get {
                return this.ActualExportDateField;
            }
            set {
                this.ActualExportDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.DocumentReference[] AdditionalDocumentReferences {
            get {
                return this.AdditionalDocumentReferencesField;
            }
            set {
                this.AdditionalDocumentReferencesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AliciBayiNo {
            get {
                return this.AliciBayiNoField;
            }
            set {
                this.AliciBayiNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationResponseDescription {
            get {
                return this.ApplicationResponseDescriptionField;
            }
            set {
                this.ApplicationResponseDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<AllaRel.InvoiceStatus> ApplicationResponseStatus {
            get {
                return this.ApplicationResponseStatusField;
            }
            set {
                this.ApplicationResponseStatusField = value;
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
        public System.Nullable<System.DateTime> ArchiveDate {
            get {
                return this.ArchiveDateField;
            }
            set {
                this.ArchiveDateField = value;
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
        public AllaRel.CommonPaymentType CommonPaymentType {
            get {
                return this.CommonPaymentTypeField;
            }
            set {
                this.CommonPaymentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Address CompanyBranchAddress {
            get {
                return this.CompanyBranchAddressField;
            }
            set {
                this.CompanyBranchAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyVendorNumber {
            get {
                return this.CompanyVendorNumberField;
            }
            set {
                this.CompanyVendorNumberField = value;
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
        public AllaRel.Delivery Delivery {
            get {
                return this.DeliveryField;
            }
            set {
                this.DeliveryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<AllaRel.InvoiceDetailStatus> DetailStatus {
            get {
                return this.DetailStatusField;
            }
            set {
                this.DetailStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DirectionDate {
            get {
                return this.DirectionDateField;
            }
            set {
                this.DirectionDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Dispatch[] DispatchList {
            get {
                return this.DispatchListField;
            }
            set {
                this.DispatchListField = value;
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
        public string EnvelopeId {
            get {
                return this.EnvelopeIdField;
            }
            set {
                this.EnvelopeIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Exemption[] Exemptions {
            get {
                return this.ExemptionsField;
            }
            set {
                this.ExemptionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ExportAddressBookEntry ExportReceiver {
            get {
                return this.ExportReceiverField;
            }
            set {
                this.ExportReceiverField = value;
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
        public string ExternalInvoiceCode {
            get {
                return this.ExternalInvoiceCodeField;
            }
            set {
                this.ExternalInvoiceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EydepBilgisi {
            get {
                return this.EydepBilgisiField;
            }
            set {
                this.EydepBilgisiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.FinancialAccount[] FinancialAccount {
            get {
                return this.FinancialAccountField;
            }
            set {
                this.FinancialAccountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GcbRegistrationNumber {
            get {
                return this.GcbRegistrationNumberField;
            }
            set {
                this.GcbRegistrationNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GtbReferenceNumber {
            get {
                return this.GtbReferenceNumberField;
            }
            set {
                this.GtbReferenceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdRepresentative {
            get {
                return this.IdRepresentativeField;
            }
            set {
                this.IdRepresentativeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.InvoiceAdditionalIdentityInfo InvoiceAdditionalIdentityInfo {
            get {
                return this.InvoiceAdditionalIdentityInfoField;
            }
            set {
                this.InvoiceAdditionalIdentityInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.InvoiceAttachment[] InvoiceAttachments {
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
        public AllaRel.InvoiceDetail[] InvoiceDetails {
            get {
                return this.InvoiceDetailsField;
            }
            set {
                this.InvoiceDetailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.InvoiceExpense[] InvoiceExpenses {
            get {
                return this.InvoiceExpensesField;
            }
            set {
                this.InvoiceExpensesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceExternalUrl {
            get {
                return this.InvoiceExternalUrlField;
            }
            set {
                this.InvoiceExternalUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] InvoiceHtml {
            get {
                return this.InvoiceHtmlField;
            }
            set {
                this.InvoiceHtmlField = value;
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
        public System.Nullable<System.DateTime> InvoicePeriodEndDate {
            get {
                return this.InvoicePeriodEndDateField;
            }
            set {
                this.InvoicePeriodEndDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> InvoicePeriodStartDate {
            get {
                return this.InvoicePeriodStartDateField;
            }
            set {
                this.InvoicePeriodStartDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.InvoiceAdditionalIdentityInfo InvoiceSenderAdditionalIdentityInfo {
            get {
                return this.InvoiceSenderAdditionalIdentityInfoField;
            }
            set {
                this.InvoiceSenderAdditionalIdentityInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Tax[] InvoiceTotalTaxList {
            get {
                return this.InvoiceTotalTaxListField;
            }
            set {
                this.InvoiceTotalTaxListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.InvoiceType InvoiceType {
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
        public string IptalItirazAciklama {
            get {
                return this.IptalItirazAciklamaField;
            }
            set {
                this.IptalItirazAciklamaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IptalItirazDurumu {
            get {
                return this.IptalItirazDurumuField;
            }
            set {
                this.IptalItirazDurumuField = value;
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
        public bool IsCommonPayment {
            get {
                return this.IsCommonPaymentField;
            }
            set {
                this.IsCommonPaymentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsFreeOfCharge {
            get {
                return this.IsFreeOfChargeField;
            }
            set {
                this.IsFreeOfChargeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> KismiIadeMi {
            get {
                return this.KismiIadeMiField;
            }
            set {
                this.KismiIadeMiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal KobiBilgisi {
            get {
                return this.KobiBilgisiField;
            }
            set {
                this.KobiBilgisiField = value;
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
        public AllaRel.Payment Payment {
            get {
                return this.PaymentField;
            }
            set {
                this.PaymentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.PublicReceiver PublicReceiver {
            get {
                return this.PublicReceiverField;
            }
            set {
                this.PublicReceiverField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AddressBookEntry Receiver {
            get {
                return this.ReceiverField;
            }
            set {
                this.ReceiverField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Address ReceiverBranchAddress {
            get {
                return this.ReceiverBranchAddressField;
            }
            set {
                this.ReceiverBranchAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverInboxTag {
            get {
                return this.ReceiverInboxTagField;
            }
            set {
                this.ReceiverInboxTagField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverResponseDescription {
            get {
                return this.ReceiverResponseDescriptionField;
            }
            set {
                this.ReceiverResponseDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RejectReason {
            get {
                return this.RejectReasonField;
            }
            set {
                this.RejectReasonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.RepresentativeParty RepresentativeParty {
            get {
                return this.RepresentativePartyField;
            }
            set {
                this.RepresentativePartyField = value;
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
        public string ReturnInvoiceETTN {
            get {
                return this.ReturnInvoiceETTNField;
            }
            set {
                this.ReturnInvoiceETTNField = value;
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
        public string ReturnNote {
            get {
                return this.ReturnNoteField;
            }
            set {
                this.ReturnNoteField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScacCode {
            get {
                return this.ScacCodeField;
            }
            set {
                this.ScacCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ScenarioType ScenarioType {
            get {
                return this.ScenarioTypeField;
            }
            set {
                this.ScenarioTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<AllaRel.InvoiceStatus> Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SystemResponseDescription {
            get {
                return this.SystemResponseDescriptionField;
            }
            set {
                this.SystemResponseDescriptionField = value;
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
        public AllaRel.Tourist Tourist {
            get {
                return this.TouristField;
            }
            set {
                this.TouristField = value;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceXml", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class InvoiceXml {
        
        private byte[] InvoiceContentField;
        
        private string ReceiverTagField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] InvoiceContent {
            get {
                return this.InvoiceContentField;
            }
            set {
                this.InvoiceContentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverTag {
            get {
                return this.ReceiverTagField;
            }
            set {
                this.ReceiverTagField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CurrencyInvoice", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CurrencyInvoice {
        
        private AllaRel.DocumentReference[] AdditionalDocumentReferencesField;
        
        private string AliciBayiNoField;
        
        private string AuthorizedInstitutionFileNumberField;
        
        private decimal[] BankAccountListField;
        
        private AllaRel.Address CompanyBranchAddressField;
        
        private bool CopyIndicatorField;
        
        private System.Nullable<System.DateTime> CrossRateDateField;
        
        private AllaRel.CurrencyInvoiceDetail[] CurrencyInvoiceDetailsField;
        
        private AllaRel.CurrencyInvoiceType CurrencyInvoiceTypeField;
        
        private AllaRel.CompanyType CustomerTypeField;
        
        private string EttnField;
        
        private string ExternalInvoiceCodeField;
        
        private AllaRel.FinancialAccount[] FinancialAccountField;
        
        private AllaRel.InvoiceAttachment[] InvoiceAttachmentsField;
        
        private System.DateTime InvoiceIssueDateField;
        
        private System.DateTime InvoiceIssueTimeField;
        
        private string InvoiceNumberField;
        
        private string[] NotesField;
        
        private AllaRel.AddressBookEntry ReceiverField;
        
        private AllaRel.Address ReceiverBranchAddressField;
        
        private string ReceiverInboxTagField;
        
        private decimal TotalPayableAmountField;
        
        private decimal TotalTaxInclusiveAmountField;
        
        private decimal TotalTurkishCurrencyEquivalentField;
        
        private byte[] XsltTemplateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.DocumentReference[] AdditionalDocumentReferences {
            get {
                return this.AdditionalDocumentReferencesField;
            }
            set {
                this.AdditionalDocumentReferencesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AliciBayiNo {
            get {
                return this.AliciBayiNoField;
            }
            set {
                this.AliciBayiNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuthorizedInstitutionFileNumber {
            get {
                return this.AuthorizedInstitutionFileNumberField;
            }
            set {
                this.AuthorizedInstitutionFileNumberField = value;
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
        public AllaRel.Address CompanyBranchAddress {
            get {
                return this.CompanyBranchAddressField;
            }
            set {
                this.CompanyBranchAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CopyIndicator {
            get {
                return this.CopyIndicatorField;
            }
            set {
                this.CopyIndicatorField = value;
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
        public AllaRel.CurrencyInvoiceDetail[] CurrencyInvoiceDetails {
            get {
                return this.CurrencyInvoiceDetailsField;
            }
            set {
                this.CurrencyInvoiceDetailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.CurrencyInvoiceType CurrencyInvoiceType {
            get {
                return this.CurrencyInvoiceTypeField;
            }
            set {
                this.CurrencyInvoiceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.CompanyType CustomerType {
            get {
                return this.CustomerTypeField;
            }
            set {
                this.CustomerTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalInvoiceCode {
            get {
                return this.ExternalInvoiceCodeField;
            }
            set {
                this.ExternalInvoiceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.FinancialAccount[] FinancialAccount {
            get {
                return this.FinancialAccountField;
            }
            set {
                this.FinancialAccountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.InvoiceAttachment[] InvoiceAttachments {
            get {
                return this.InvoiceAttachmentsField;
            }
            set {
                this.InvoiceAttachmentsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime InvoiceIssueDate {
            get {
                return this.InvoiceIssueDateField;
            }
            set {
                this.InvoiceIssueDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime InvoiceIssueTime {
            get {
                return this.InvoiceIssueTimeField;
            }
            set {
                this.InvoiceIssueTimeField = value;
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
        public string[] Notes {
            get {
                return this.NotesField;
            }
            set {
                this.NotesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AddressBookEntry Receiver {
            get {
                return this.ReceiverField;
            }
            set {
                this.ReceiverField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Address ReceiverBranchAddress {
            get {
                return this.ReceiverBranchAddressField;
            }
            set {
                this.ReceiverBranchAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverInboxTag {
            get {
                return this.ReceiverInboxTagField;
            }
            set {
                this.ReceiverInboxTagField = value;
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
        public decimal TotalTurkishCurrencyEquivalent {
            get {
                return this.TotalTurkishCurrencyEquivalentField;
            }
            set {
                this.TotalTurkishCurrencyEquivalentField = value;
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Address", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class Address {
        
        private string BoulevardAveneuStreetNameField;
        
        private string BuildingNameField;
        
        private string BuildingNumberField;
        
        private decimal CityCodeField;
        
        private string CityNameField;
        
        private string EMailField;
        
        private string FaxNumberField;
        
        private decimal PostalCodeField;
        
        private decimal TaxOfficeCodeField;
        
        private string TaxOfficeNameField;
        
        private string TelephoneNumberField;
        
        private decimal TownCodeField;
        
        private string TownNameField;
        
        private string WebSiteField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BoulevardAveneuStreetName {
            get {
                return this.BoulevardAveneuStreetNameField;
            }
            set {
                this.BoulevardAveneuStreetNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BuildingName {
            get {
                return this.BuildingNameField;
            }
            set {
                this.BuildingNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BuildingNumber {
            get {
                return this.BuildingNumberField;
            }
            set {
                this.BuildingNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CityCode {
            get {
                return this.CityCodeField;
            }
            set {
                this.CityCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CityName {
            get {
                return this.CityNameField;
            }
            set {
                this.CityNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EMail {
            get {
                return this.EMailField;
            }
            set {
                this.EMailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FaxNumber {
            get {
                return this.FaxNumberField;
            }
            set {
                this.FaxNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PostalCode {
            get {
                return this.PostalCodeField;
            }
            set {
                this.PostalCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TaxOfficeCode {
            get {
                return this.TaxOfficeCodeField;
            }
            set {
                this.TaxOfficeCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxOfficeName {
            get {
                return this.TaxOfficeNameField;
            }
            set {
                this.TaxOfficeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TelephoneNumber {
            get {
                return this.TelephoneNumberField;
            }
            set {
                this.TelephoneNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TownCode {
            get {
                return this.TownCodeField;
            }
            set {
                this.TownCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TownName {
            get {
                return this.TownNameField;
            }
            set {
                this.TownNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WebSite {
            get {
                return this.WebSiteField;
            }
            set {
                this.WebSiteField = value;
            }
        }
    }
}

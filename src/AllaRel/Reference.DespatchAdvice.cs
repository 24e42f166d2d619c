namespace AllaRel {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdvice", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DespatchAdvice : object {
        
        private DocumentReference[] AdditionalDocumentReferencesField;
        
        private string AliciBayiNoField;
        
        private System.Nullable<System.DateTime> ArchiveDateField;
        
        private AddressBookEntry BuyerCustomerPartyField;
        
        private string CompanyVendorNumberField;
        
        private decimal CrossRateField;
        
        private System.Nullable<System.DateTime> CrossRateDateField;
        
        private string CurrencyCodeField;
        
        private AddressBookEntry DeliveryCustomerPartyField;
        
        private DespatchAdditionalIdentityInfo DespatchAdditionalIdentityInfoField;
        
        private InvoiceAttachment[] DespatchAdviceAttachmentsField;
        
        private System.Nullable<System.DateTime> DespatchAdviceCreationDateField;
        
        private System.DateTime DespatchAdviceDateField;
        
        private DespatchAdviceDetail[] DespatchAdviceDetailsField;
        
        private string DespatchAdviceExternalUrlField;
        
        private byte[] DespatchAdviceHtmlField;
        
        private string DespatchAdviceNumberField;

        private byte[] DespatchAdvicePdfField;

        private DespatchAdviceScenarioType DespatchAdviceScenarioTypeField;

        private DespatchAdviceType DespatchAdviceTypeField;

        private byte[] DespatchAdviceXmlField;

        private AddressBookEntry DespatchSupplierPartyField;

        private System.Nullable<InvoiceDetailStatus> DetailStatusField;
        
        private string ETTNField;
        
        private string EnvelopeIdField;
        
        private string ExternalDespatchAdviceCodeField;
        
        private FinancialAccount[] FinancialAccountField;
        
        private bool IsArchivedField;
        
        private string[] NotesField;
        
        private System.Nullable<System.DateTime> OrderDateField;
        
        private string OrderNumberField;
        
        private AddressBookEntry OriginatorCustomerPartyField;
        
        private PrintedDocumentInfo PrintedDocumentInfoField;
        
        private string ReceiverInboxTagField;
        
        private string RejectReasonField;
        
        private AddressBookEntry SellerSupplierPartyField;
        
        private DespatchAdviceShipment ShipmentField;
        
        private System.Nullable<InvoiceStatus> StatusField;
        
        private string SystemResponseDescriptionField;
        
        private byte[] XsltTemplateField;
        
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
        public string AliciBayiNo {
            get {
                return this.AliciBayiNoField;
            }
            set {
                this.AliciBayiNoField = value;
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
        public AddressBookEntry BuyerCustomerParty {
            get {
                return this.BuyerCustomerPartyField;
            }
            set {
                this.BuyerCustomerPartyField = value;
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
        public AddressBookEntry DeliveryCustomerParty {
            get {
                return this.DeliveryCustomerPartyField;
            }
            set {
                this.DeliveryCustomerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DespatchAdditionalIdentityInfo DespatchAdditionalIdentityInfo {
            get {
                return this.DespatchAdditionalIdentityInfoField;
            }
            set {
                this.DespatchAdditionalIdentityInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceAttachment[] DespatchAdviceAttachments {
            get {
                return this.DespatchAdviceAttachmentsField;
            }
            set {
                this.DespatchAdviceAttachmentsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DespatchAdviceCreationDate {
            get {
                return this.DespatchAdviceCreationDateField;
            }
            set {
                this.DespatchAdviceCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DespatchAdviceDate {
            get {
                return this.DespatchAdviceDateField;
            }
            set {
                this.DespatchAdviceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DespatchAdviceDetail[] DespatchAdviceDetails {
            get {
                return this.DespatchAdviceDetailsField;
            }
            set {
                this.DespatchAdviceDetailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DespatchAdviceExternalUrl {
            get {
                return this.DespatchAdviceExternalUrlField;
            }
            set {
                this.DespatchAdviceExternalUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] DespatchAdviceHtml {
            get {
                return this.DespatchAdviceHtmlField;
            }
            set {
                this.DespatchAdviceHtmlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DespatchAdviceNumber {
            get {
                return this.DespatchAdviceNumberField;
            }
            set {
                this.DespatchAdviceNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] DespatchAdvicePdf {
            get {
                return this.DespatchAdvicePdfField;
            }
            set {
                this.DespatchAdvicePdfField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DespatchAdviceScenarioType DespatchAdviceScenarioType {
            get {
                return this.DespatchAdviceScenarioTypeField;
            }
            set {
                this.DespatchAdviceScenarioTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DespatchAdviceType DespatchAdviceType {
            get {
                return this.DespatchAdviceTypeField;
            }
            set {
                this.DespatchAdviceTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] DespatchAdviceXml {
            get {
                return this.DespatchAdviceXmlField;
            }
            set {
                this.DespatchAdviceXmlField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public AddressBookEntry DespatchSupplierParty {
            get {
                return this.DespatchSupplierPartyField;
            }
            set {
                this.DespatchSupplierPartyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<InvoiceDetailStatus> DetailStatus {
            get {
                return this.DetailStatusField;
            }
            set {
                this.DetailStatusField = value;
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
        public string ExternalDespatchAdviceCode {
            get {
                return this.ExternalDespatchAdviceCodeField;
            }
            set {
                this.ExternalDespatchAdviceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FinancialAccount[] FinancialAccount {
            get {
                return this.FinancialAccountField;
            }
            set {
                this.FinancialAccountField = value;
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
        public AddressBookEntry OriginatorCustomerParty {
            get {
                return this.OriginatorCustomerPartyField;
            }
            set {
                this.OriginatorCustomerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrintedDocumentInfo PrintedDocumentInfo {
            get {
                return this.PrintedDocumentInfoField;
            }
            set {
                this.PrintedDocumentInfoField = value;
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
        public string RejectReason {
            get {
                return this.RejectReasonField;
            }
            set {
                this.RejectReasonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AddressBookEntry SellerSupplierParty {
            get {
                return this.SellerSupplierPartyField;
            }
            set {
                this.SellerSupplierPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DespatchAdviceShipment Shipment {
            get {
                return this.ShipmentField;
            }
            set {
                this.ShipmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<InvoiceStatus> Status {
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
        public byte[] XsltTemplate {
            get {
                return this.XsltTemplateField;
            }
            set {
                this.XsltTemplateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdditionalIdentityInfo", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DespatchAdditionalIdentityInfo : object {
        
        private string ShipmentNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShipmentNo {
            get {
                return this.ShipmentNoField;
            }
            set {
                this.ShipmentNoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PrintedDocumentInfo", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class PrintedDocumentInfo : object {
        
        private System.Nullable<System.DateTime> PrintedDocumentDateField;
        
        private string PrintedDocumentOrderNumberField;
        
        private string PrintedDocumentSerialNumberField;
        
        private string PrintedStaticValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> PrintedDocumentDate {
            get {
                return this.PrintedDocumentDateField;
            }
            set {
                this.PrintedDocumentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrintedDocumentOrderNumber {
            get {
                return this.PrintedDocumentOrderNumberField;
            }
            set {
                this.PrintedDocumentOrderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrintedDocumentSerialNumber {
            get {
                return this.PrintedDocumentSerialNumberField;
            }
            set {
                this.PrintedDocumentSerialNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrintedStaticValue {
            get {
                return this.PrintedStaticValueField;
            }
            set {
                this.PrintedStaticValueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceShipment", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DespatchAdviceShipment : object {
        
        private DespatchAdviceDelivery DeliveryField;
        
        private DespatchAdviceShipmentStage[] ShipmentStageListField;
        
        private System.Nullable<decimal> TotalValueAmountField;
        
        private string[] TransportEquipmentPlateListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DespatchAdviceDelivery Delivery {
            get {
                return this.DeliveryField;
            }
            set {
                this.DeliveryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DespatchAdviceShipmentStage[] ShipmentStageList {
            get {
                return this.ShipmentStageListField;
            }
            set {
                this.ShipmentStageListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalValueAmount {
            get {
                return this.TotalValueAmountField;
            }
            set {
                this.TotalValueAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] TransportEquipmentPlateList {
            get {
                return this.TransportEquipmentPlateListField;
            }
            set {
                this.TransportEquipmentPlateListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceDetail", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DespatchAdviceDetail : object {
        
        private string CurrencyCodeField;
        
        private Delivery[] DeliveryListField;
        
        private IdisTag[] IdisTagNumberListField;
        
        private string ImprintNumberField;
        
        private string NoteField;
        
        private decimal OverSentQuantityField;
        
        private Product ProductField;
        
        private string RelatedOrderLineNumberField;
        
        private decimal SentQuantityField;
        
        private string StockDescriptionField;
        
        private decimal ToBeSentQuantityField;
        
        private string ToBeSentQuantityReasonField;
        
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
        public Delivery[] DeliveryList {
            get {
                return this.DeliveryListField;
            }
            set {
                this.DeliveryListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IdisTag[] IdisTagNumberList {
            get {
                return this.IdisTagNumberListField;
            }
            set {
                this.IdisTagNumberListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImprintNumber {
            get {
                return this.ImprintNumberField;
            }
            set {
                this.ImprintNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Note {
            get {
                return this.NoteField;
            }
            set {
                this.NoteField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal OverSentQuantity {
            get {
                return this.OverSentQuantityField;
            }
            set {
                this.OverSentQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Product Product {
            get {
                return this.ProductField;
            }
            set {
                this.ProductField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelatedOrderLineNumber {
            get {
                return this.RelatedOrderLineNumberField;
            }
            set {
                this.RelatedOrderLineNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SentQuantity {
            get {
                return this.SentQuantityField;
            }
            set {
                this.SentQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StockDescription {
            get {
                return this.StockDescriptionField;
            }
            set {
                this.StockDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ToBeSentQuantity {
            get {
                return this.ToBeSentQuantityField;
            }
            set {
                this.ToBeSentQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ToBeSentQuantityReason {
            get {
                return this.ToBeSentQuantityReasonField;
            }
            set {
                this.ToBeSentQuantityReasonField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Delivery", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class Delivery : object {
        
        private System.Nullable<System.DateTime> ActualDeliveryDateField;
        
        private DeliveryAddress DeliveryAddressField;
        
        private Party DeliveryPartyField;
        
        private string DeliveryTermCodeField;
        
        private DeliveryTerms DeliveryTermsField;
        
        private Despatch DespatchField;
        
        private System.Nullable<System.DateTime> LatestDeliveryDateField;
        
        private string ProductTraceIdField;
        
        private Shipment ShipmentField;
        
        private string TrackingIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ActualDeliveryDate {
            get {
                return this.ActualDeliveryDateField;
            }
            set {
                this.ActualDeliveryDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DeliveryAddress DeliveryAddress {
            get {
                return this.DeliveryAddressField;
            }
            set {
                this.DeliveryAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party DeliveryParty {
            get {
                return this.DeliveryPartyField;
            }
            set {
                this.DeliveryPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeliveryTermCode {
            get {
                return this.DeliveryTermCodeField;
            }
            set {
                this.DeliveryTermCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DeliveryTerms DeliveryTerms {
            get {
                return this.DeliveryTermsField;
            }
            set {
                this.DeliveryTermsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Despatch Despatch {
            get {
                return this.DespatchField;
            }
            set {
                this.DespatchField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> LatestDeliveryDate {
            get {
                return this.LatestDeliveryDateField;
            }
            set {
                this.LatestDeliveryDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductTraceId {
            get {
                return this.ProductTraceIdField;
            }
            set {
                this.ProductTraceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Shipment Shipment {
            get {
                return this.ShipmentField;
            }
            set {
                this.ShipmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrackingId {
            get {
                return this.TrackingIdField;
            }
            set {
                this.TrackingIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="IdisTag", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class IdisTag : object {
        
        private string IdisTagNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdisTagNumber {
            get {
                return this.IdisTagNumberField;
            }
            set {
                this.IdisTagNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeliveryAddress", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DeliveryAddress : object {
        
        private string BuildingNumberField;
        
        private string CityNameField;
        
        private string CitySubdivisionNameField;
        
        private string CountryNameField;
        
        private string PostalCodeField;
        
        private string RegionField;
        
        private string StreetNameField;
        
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
        public string CityName {
            get {
                return this.CityNameField;
            }
            set {
                this.CityNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CitySubdivisionName {
            get {
                return this.CitySubdivisionNameField;
            }
            set {
                this.CitySubdivisionNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CountryName {
            get {
                return this.CountryNameField;
            }
            set {
                this.CountryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostalCode {
            get {
                return this.PostalCodeField;
            }
            set {
                this.PostalCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Region {
            get {
                return this.RegionField;
            }
            set {
                this.RegionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StreetName {
            get {
                return this.StreetNameField;
            }
            set {
                this.StreetNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Party", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class Party : object {
        
        private string PartyNameField;
        
        private string PartyTaxCodeField;

        private PostalAddress PostalAddressField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyName {
            get {
                return this.PartyNameField;
            }
            set {
                this.PartyNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyTaxCode {
            get {
                return this.PartyTaxCodeField;
            }
            set {
                this.PartyTaxCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PostalAddress PostalAddress {
            get {
                return this.PostalAddressField;
            }
            set {
                this.PostalAddressField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeliveryTerms", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DeliveryTerms : object {
        
        private string SpecialTermsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SpecialTerms {
            get {
                return this.SpecialTermsField;
            }
            set {
                this.SpecialTermsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Despatch", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class Despatch : object {

        private Party DespatchPartyField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party DespatchParty {
            get {
                return this.DespatchPartyField;
            }
            set {
                this.DespatchPartyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Shipment", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class Shipment : object {
        
        private string GrossVolumeMeasureField;
        
        private string GrossVolumeMeasureUnitCodeField;
        
        private string GrossWeightMeasureField;
        
        private string GrossWeightMeasureUnitCodeField;
        
        private string[] GtipNoListField;
        
        private ShipmentPackage[] ShipmentPackageListField;
        
        private ShipmentStage[] ShipmentStageListField;
        
        private ShipmentTransportMeans[] ShipmentTransportMeansListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GrossVolumeMeasure {
            get {
                return this.GrossVolumeMeasureField;
            }
            set {
                this.GrossVolumeMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GrossVolumeMeasureUnitCode {
            get {
                return this.GrossVolumeMeasureUnitCodeField;
            }
            set {
                this.GrossVolumeMeasureUnitCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GrossWeightMeasure {
            get {
                return this.GrossWeightMeasureField;
            }
            set {
                this.GrossWeightMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GrossWeightMeasureUnitCode {
            get {
                return this.GrossWeightMeasureUnitCodeField;
            }
            set {
                this.GrossWeightMeasureUnitCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] GtipNoList {
            get {
                return this.GtipNoListField;
            }
            set {
                this.GtipNoListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ShipmentPackage[] ShipmentPackageList {
            get {
                return this.ShipmentPackageListField;
            }
            set {
                this.ShipmentPackageListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ShipmentStage[] ShipmentStageList {
            get {
                return this.ShipmentStageListField;
            }
            set {
                this.ShipmentStageListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ShipmentTransportMeans[] ShipmentTransportMeansList {
            get {
                return this.ShipmentTransportMeansListField;
            }
            set {
                this.ShipmentTransportMeansListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PostalAddress", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class PostalAddress : object {
        
        private string BuildingNumberField;
        
        private string CityNameField;
        
        private string CitySubdivisionNameField;
        
        private string CountryNameField;
        
        private string PostalCodeField;
        
        private string RegionField;
        
        private string StreetNameField;
        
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
        public string CityName {
            get {
                return this.CityNameField;
            }
            set {
                this.CityNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CitySubdivisionName {
            get {
                return this.CitySubdivisionNameField;
            }
            set {
                this.CitySubdivisionNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CountryName {
            get {
                return this.CountryNameField;
            }
            set {
                this.CountryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostalCode {
            get {
                return this.PostalCodeField;
            }
            set {
                this.PostalCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Region {
            get {
                return this.RegionField;
            }
            set {
                this.RegionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StreetName {
            get {
                return this.StreetNameField;
            }
            set {
                this.StreetNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ShipmentPackage", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ShipmentPackage : object {
        
        private string PackageIdField;
        
        private System.Nullable<decimal> PackageQuantityField;
        
        private string PackagingTypeCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PackageId {
            get {
                return this.PackageIdField;
            }
            set {
                this.PackageIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> PackageQuantity {
            get {
                return this.PackageQuantityField;
            }
            set {
                this.PackageQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PackagingTypeCode {
            get {
                return this.PackagingTypeCodeField;
            }
            set {
                this.PackagingTypeCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ShipmentStage", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ShipmentStage : object {
        
        private string TransportModeCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransportModeCode {
            get {
                return this.TransportModeCodeField;
            }
            set {
                this.TransportModeCodeField = value;
            }
        }
    }
}

namespace AllaRel
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ShipmentTransportMeans", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ShipmentTransportMeans : object
    {
        
        private string AirCraftIdField;
        
        private bool IsForeignLicensePlateField;
        
        private string LicensePlateIdField;
        
        private string TrainIdField;
        
        private string VesselIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AirCraftId
        {
            get
            {
                return this.AirCraftIdField;
            }
            set
            {
                this.AirCraftIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsForeignLicensePlate
        {
            get
            {
                return this.IsForeignLicensePlateField;
            }
            set
            {
                this.IsForeignLicensePlateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicensePlateId
        {
            get
            {
                return this.LicensePlateIdField;
            }
            set
            {
                this.LicensePlateIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrainId
        {
            get
            {
                return this.TrainIdField;
            }
            set
            {
                this.TrainIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VesselId
        {
            get
            {
                return this.VesselIdField;
            }
            set
            {
                this.VesselIdField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceDelivery", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class DespatchAdviceDelivery : object
    {
        
        private System.DateTime ActualDespatchDateField;
        
        private AllaRel.AddressBookEntry CarrierPartyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ActualDespatchDate
        {
            get
            {
                return this.ActualDespatchDateField;
            }
            set
            {
                this.ActualDespatchDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AddressBookEntry CarrierParty
        {
            get
            {
                return this.CarrierPartyField;
            }
            set
            {
                this.CarrierPartyField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceShipmentStage", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class DespatchAdviceShipmentStage : object
    {
        
        private AllaRel.Person[] DriverPersonListField;
        
        private AllaRel.ShipmentTransportMeans ShipmentTransportMeansField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Person[] DriverPersonList
        {
            get
            {
                return this.DriverPersonListField;
            }
            set
            {
                this.DriverPersonListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ShipmentTransportMeans ShipmentTransportMeans
        {
            get
            {
                return this.ShipmentTransportMeansField;
            }
            set
            {
                this.ShipmentTransportMeansField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Person", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class Person : object
    {
        
        private string FamilyNameField;
        
        private string FirstNameField;
        
        private string NationalityIdField;
        
        private string TitleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FamilyName
        {
            get
            {
                return this.FamilyNameField;
            }
            set
            {
                this.FamilyNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName
        {
            get
            {
                return this.FirstNameField;
            }
            set
            {
                this.FirstNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NationalityId
        {
            get
            {
                return this.NationalityIdField;
            }
            set
            {
                this.NationalityIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title
        {
            get
            {
                return this.TitleField;
            }
            set
            {
                this.TitleField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceXml", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class DespatchAdviceXml : object
    {
        
        private byte[] DespatchAdviceContentField;
        
        private string ReceiverTagField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] DespatchAdviceContent
        {
            get
            {
                return this.DespatchAdviceContentField;
            }
            set
            {
                this.DespatchAdviceContentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverTag
        {
            get
            {
                return this.ReceiverTagField;
            }
            set
            {
                this.ReceiverTagField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DespatchAdviceResultSet", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class DespatchAdviceResultSet : object
    {
        
        private bool IsArchiveIncludedField;
        
        private bool IsAttachmentIncludedField;
        
        private bool IsDespatchAdviceDetailIncludedField;
        
        private bool IsExternalUrlIncludedField;
        
        private bool IsHtmlIncludedField;
        
        private bool IsPDFIncludedField;
        
        private bool IsXMLIncludedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsArchiveIncluded
        {
            get
            {
                return this.IsArchiveIncludedField;
            }
            set
            {
                this.IsArchiveIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAttachmentIncluded
        {
            get
            {
                return this.IsAttachmentIncludedField;
            }
            set
            {
                this.IsAttachmentIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDespatchAdviceDetailIncluded
        {
            get
            {
                return this.IsDespatchAdviceDetailIncludedField;
            }
            set
            {
                this.IsDespatchAdviceDetailIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExternalUrlIncluded
        {
            get
            {
                return this.IsExternalUrlIncludedField;
            }
            set
            {
                this.IsExternalUrlIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHtmlIncluded
        {
            get
            {
                return this.IsHtmlIncludedField;
            }
            set
            {
                this.IsHtmlIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPDFIncluded
        {
            get
            {
                return this.IsPDFIncludedField;
            }
            set
            {
                this.IsPDFIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsXMLIncluded
        {
            get
            {
                return this.IsXMLIncludedField;
            }
            set
            {
                this.IsXMLIncludedField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiptAdvice", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ReceiptAdvice : object
    {
        
        private AllaRel.DocumentReference[] AdditionalDocumentReferencesField;
        
        private System.Nullable<System.DateTime> ArchiveDateField;
        
        private AllaRel.AddressBookEntry BuyerCustomerPartyField;
        
        private string CompanyVendorNumberField;
        
        private decimal CrossRateField;
        
        private System.Nullable<System.DateTime> CrossRateDateField;
        
        private string CurrencyCodeField;
        
        private AllaRel.AddressBookEntry DeliveryCustomerPartyField;
        
        private AllaRel.AddressBookEntry DespatchSupplierPartyField;
        
        private System.Nullable<AllaRel.InvoiceDetailStatus> DetailStatusField;
        
        private string ETTNField;
        
        private string EnvelopeIdField;
        
        private string ExternalReceiptAdviceCodeField;
        
        private bool IsArchivedField;
        
        private string[] NotesField;
        
        private System.Nullable<System.DateTime> OrderDateField;
        
        private string OrderNumberField;
        
        private AllaRel.InvoiceAttachment[] ReceiptAdviceAttachmentsField;
        
        private System.Nullable<System.DateTime> ReceiptAdviceCreationDateField;
        
        private System.DateTime ReceiptAdviceDateField;
        
        private AllaRel.ReceiptAdviceDetail[] ReceiptAdviceDetailsField;
        
        private byte[] ReceiptAdviceHtmlField;
        
        private string ReceiptAdviceNumberField;
        
        private byte[] ReceiptAdvicePdfField;
        
        private AllaRel.DespatchAdviceScenarioType ReceiptAdviceScenarioTypeField;
        
        private AllaRel.ReceiptAdviceType ReceiptAdviceTypeField;
        
        private byte[] ReceiptAdviceXmlField;
        
        private string ReceiverInboxTagField;
        
        private string RelatedDespatchAdviceEttnField;
        
        private AllaRel.AddressBookEntry SellerSupplierPartyField;
        
        private AllaRel.ReceiptAdviceShipment ShipmentField;
        
        private System.Nullable<AllaRel.InvoiceStatus> StatusField;
        
        private string SystemResponseDescriptionField;
        
        private byte[] XsltTemplateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.DocumentReference[] AdditionalDocumentReferences
        {
            get
            {
                return this.AdditionalDocumentReferencesField;
            }
            set
            {
                this.AdditionalDocumentReferencesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ArchiveDate
        {
            get
            {
                return this.ArchiveDateField;
            }
            set
            {
                this.ArchiveDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AddressBookEntry BuyerCustomerParty
        {
            get
            {
                return this.BuyerCustomerPartyField;
            }
            set
            {
                this.BuyerCustomerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyVendorNumber
        {
            get
            {
                return this.CompanyVendorNumberField;
            }
            set
            {
                this.CompanyVendorNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CrossRate
        {
            get
            {
                return this.CrossRateField;
            }
            set
            {
                this.CrossRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CrossRateDate
        {
            get
            {
                return this.CrossRateDateField;
            }
            set
            {
                this.CrossRateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyCode
        {
            get
            {
                return this.CurrencyCodeField;
            }
            set
            {
                this.CurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AddressBookEntry DeliveryCustomerParty
        {
            get
            {
                return this.DeliveryCustomerPartyField;
            }
            set
            {
                this.DeliveryCustomerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AddressBookEntry DespatchSupplierParty
        {
            get
            {
                return this.DespatchSupplierPartyField;
            }
            set
            {
                this.DespatchSupplierPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<AllaRel.InvoiceDetailStatus> DetailStatus
        {
            get
            {
                return this.DetailStatusField;
            }
            set
            {
                this.DetailStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ETTN
        {
            get
            {
                return this.ETTNField;
            }
            set
            {
                this.ETTNField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EnvelopeId
        {
            get
            {
                return this.EnvelopeIdField;
            }
            set
            {
                this.EnvelopeIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalReceiptAdviceCode
        {
            get
            {
                return this.ExternalReceiptAdviceCodeField;
            }
            set
            {
                this.ExternalReceiptAdviceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsArchived
        {
            get
            {
                return this.IsArchivedField;
            }
            set
            {
                this.IsArchivedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Notes
        {
            get
            {
                return this.NotesField;
            }
            set
            {
                this.NotesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> OrderDate
        {
            get
            {
                return this.OrderDateField;
            }
            set
            {
                this.OrderDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrderNumber
        {
            get
            {
                return this.OrderNumberField;
            }
            set
            {
                this.OrderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.InvoiceAttachment[] ReceiptAdviceAttachments
        {
            get
            {
                return this.ReceiptAdviceAttachmentsField;
            }
            set
            {
                this.ReceiptAdviceAttachmentsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ReceiptAdviceCreationDate
        {
            get
            {
                return this.ReceiptAdviceCreationDateField;
            }
            set
            {
                this.ReceiptAdviceCreationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReceiptAdviceDate
        {
            get
            {
                return this.ReceiptAdviceDateField;
            }
            set
            {
                this.ReceiptAdviceDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReceiptAdviceDetail[] ReceiptAdviceDetails
        {
            get
            {
                return this.ReceiptAdviceDetailsField;
            }
            set
            {
                this.ReceiptAdviceDetailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ReceiptAdviceHtml
        {
            get
            {
                return this.ReceiptAdviceHtmlField;
            }
            set
            {
                this.ReceiptAdviceHtmlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiptAdviceNumber
        {
            get
            {
                return this.ReceiptAdviceNumberField;
            }
            set
            {
                this.ReceiptAdviceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ReceiptAdvicePdf
        {
            get
            {
                return this.ReceiptAdvicePdfField;
            }
            set
            {
                this.ReceiptAdvicePdfField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.DespatchAdviceScenarioType ReceiptAdviceScenarioType
        {
            get
            {
                return this.ReceiptAdviceScenarioTypeField;
            }
            set
            {
                this.ReceiptAdviceScenarioTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReceiptAdviceType ReceiptAdviceType
        {
            get
            {
                return this.ReceiptAdviceTypeField;
            }
            set
            {
                this.ReceiptAdviceTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ReceiptAdviceXml
        {
            get
            {
                return this.ReceiptAdviceXmlField;
            }
            set
            {
                this.ReceiptAdviceXmlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverInboxTag
        {
            get
            {
                return this.ReceiverInboxTagField;
            }
            set
            {
                this.ReceiverInboxTagField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelatedDespatchAdviceEttn
        {
            get
            {
                return this.RelatedDespatchAdviceEttnField;
            }
            set
            {
                this.RelatedDespatchAdviceEttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AddressBookEntry SellerSupplierParty
        {
            get
            {
                return this.SellerSupplierPartyField;
            }
            set
            {
                this.SellerSupplierPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReceiptAdviceShipment Shipment
        {
            get
            {
                return this.ShipmentField;
            }
            set
            {
                this.ShipmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<AllaRel.InvoiceStatus> Status
        {
            get
            {
                return this.StatusField;
            }
            set
            {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SystemResponseDescription
        {
            get
            {
                return this.SystemResponseDescriptionField;
            }
            set
            {
                this.SystemResponseDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] XsltTemplate
        {
            get
            {
                return this.XsltTemplateField;
            }
            set
            {
                this.XsltTemplateField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiptAdviceShipment", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ReceiptAdviceShipment : object
    {
        
        private AllaRel.ReceiptAdviceDelivery DeliveryField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReceiptAdviceDelivery Delivery
        {
            get
            {
                return this.DeliveryField;
            }
            set
            {
                this.DeliveryField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiptAdviceDetail", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ReceiptAdviceDetail : object
    {
        
        private string CurrencyCodeField;
        
        private AllaRel.Delivery[] DeliveryListField;
        
        private string[] NotesField;
        
        private decimal OversupplyQuantityField;

        private AllaRel.Product ProductField;
        
        private System.DateTime ReceivedDateField;
        
        private decimal ReceivedQuantityField;
        
        private string RejectReasonCodeField;
        
        private string[] RejectReasonsField;
        
        private decimal RejectedQuantityField;

        private string RelatedDespatchLineNumberField;
        
        private string RelatedOrderLineNumberField;
        
        private decimal ShortQuantityField;
        
        private string StockDescriptionField;

        private string TimingComplaintField;
        
        private string TimingComplaintCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyCode
        {
            get
            {
                return this.CurrencyCodeField;
            }
            set
            {
                this.CurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Delivery[] DeliveryList
        {
            get
            {
                return this.DeliveryListField;
            }
            set
            {
                this.DeliveryListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Notes
        {
            get
            {
                return this.NotesField;
            }
            set
            {
                this.NotesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal OversupplyQuantity
        {
            get
            {
                return this.OversupplyQuantityField;
            }
            set
            {
                this.OversupplyQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.Product Product
        {
            get
            {
                return this.ProductField;
            }
            set
            {
                this.ProductField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReceivedDate
        {
            get
            {
                return this.ReceivedDateField;
            }
            set
            {
                this.ReceivedDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ReceivedQuantity
        {
            get
            {
                return this.ReceivedQuantityField;
            }
            set
            {
                this.ReceivedQuantityField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RejectReasonCode
        {
            get
            {
                return this.RejectReasonCodeField;
            }
            set
            {
                this.RejectReasonCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] RejectReasons
        {
            get
            {
                return this.RejectReasonsField;
            }
            set
            {
                this.RejectReasonsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal RejectedQuantity
        {
            get
            {
                return this.RejectedQuantityField;
            }
            set
            {
                this.RejectedQuantityField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelatedDespatchLineNumber
        {
            get
            {
                return this.RelatedDespatchLineNumberField;
            }
            set
            {
                this.RelatedDespatchLineNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelatedOrderLineNumber
        {
            get
            {
                return this.RelatedOrderLineNumberField;
            }
            set
            {
                this.RelatedOrderLineNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ShortQuantity
        {
            get
            {
                return this.ShortQuantityField;
            }
            set
            {
                this.ShortQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StockDescription
        {
            get
            {
                return this.StockDescriptionField;
            }
            set
            {
                this.StockDescriptionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TimingComplaint
        {
            get
            {
                return this.TimingComplaintField;
            }
            set
            {
                this.TimingComplaintField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TimingComplaintCode
        {
            get
            {
                return this.TimingComplaintCodeField;
            }
            set
            {
                this.TimingComplaintCodeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiptAdviceDelivery", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ReceiptAdviceDelivery : object
    {
        
        private System.DateTime ActualDespatchDateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ActualDespatchDate
        {
            get
            {
                return this.ActualDespatchDateField;
            }
            set
            {
                this.ActualDespatchDateField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiptAdviceXml", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ReceiptAdviceXml : object
    {
        
        private byte[] ReceiptAdviceContentField;
        
        private string ReceiverTagField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ReceiptAdviceContent
        {
            get
            {
                return this.ReceiptAdviceContentField;
            }
            set
            {
                this.ReceiptAdviceContentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverTag
        {
            get
            {
                return this.ReceiverTagField;
            }
            set
            {
                this.ReceiverTagField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiptAdviceResultSet", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ReceiptAdviceResultSet : object
    {
        
        private bool IsArchiveIncludedField;
        
        private bool IsAttachmentIncludedField;
        
        private bool IsHtmlIncludedField;
        
        private bool IsPDFIncludedField;
        
        private bool IsReceiptAdviceDetailIncludedField;

        private bool IsXMLIncludedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsArchiveIncluded
        {
            get
            {
                return this.IsArchiveIncludedField;
            }
            set
            {
                this.IsArchiveIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAttachmentIncluded
        {
            get
            {
                return this.IsAttachmentIncludedField;
            }
            set
            {
                this.IsAttachmentIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHtmlIncluded
        {
            get
            {
                return this.IsHtmlIncludedField;
            }
            set
            {
                this.IsHtmlIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPDFIncluded
        {
            get
            {
                return this.IsPDFIncludedField;
            }
            set
            {
                this.IsPDFIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsReceiptAdviceDetailIncluded
        {
            get
            {
                return this.IsReceiptAdviceDetailIncludedField;
            }
            set
            {
                this.IsReceiptAdviceDetailIncludedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsXMLIncluded
        {
            get
            {
                return this.IsXMLIncludedField;
            }
            set
            {
                this.IsXMLIncludedField = value;
            }
        }
    }
}

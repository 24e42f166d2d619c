namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceSchema", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class InvoiceSchema : object {
        
        private string SchemaLocationField;
        
        private string AccountingCostField;
        
        private AccountingCustomerParty AccountingCustomerPartyField;
        
        private AccountingSupplierParty AccountingSupplierPartyField;
        
        private AdditionalDocumentReference[] AdditionalDocumentReferenceField;
        
        private AllowanceCharge[] AllowanceChargeField;
        
        private BillingReference[] BillingReferenceField;
        
        private BuyerCustomerParty BuyerCustomerPartyField;
        
        private DocumentReference1 ContractDocumentReferenceField;
        
        private bool CopyIndicatorField;
        
        private string CustomizationIDField;
        
        private Delivery1 DeliveryField;
        
        private DocumentReference1[] DespatchDocumentReferenceField;
        
        private DocumentCurrencyCode DocumentCurrencyCodeField;
        
        private ID IDField;
        
        private InvoiceLine[] InvoiceLineField;
        
        private Period InvoicePeriodField;
        
        private string InvoiceTypeCodeField;
        
        private string IssueDateField;
        
        private string IssueTimeField;
        
        private LegalMonetaryTotal LegalMonetaryTotalField;
        
        private string LineCountNumericField;
        
        private string NoteMergeField;

        private string[] NotesField;

        private OrderReference OrderReferenceField;
        
        private DocumentReference1 OriginatorDocumentReferenceField;
        
        private string PaymentAlternativeCurrencyCodeField;
        
        private ExchangeRate PaymentAlternativeExchangeRateField;
        
        private string PaymentCurrencyCodeField;
        
        private ExchangeRate PaymentExchangeRateField;
        
        private PaymentMeans[] PaymentMeansField;
        
        private PaymentTerms PaymentTermsField;
        
        private string PricingCurrencyCodeField;
        
        private ExchangeRate PricingExchangeRateField;
        
        private string ProfileIDField;
        
        private DocumentReference1[] ReceiptDocumentReferenceField;
        
        private SellerSupplierParty SellerSupplierPartyField;
        
        private Signature SignatureField;
        
        private string TaxCurrencyCodeField;
        
        private ExchangeRate TaxExchangeRateField;
        
        private Party1 TaxRepresentativePartyField;
        
        private TaxTotal[] TaxTotalField;
        
        private UBLExtensions UBLExtensionsField;
        
        private string UBLVersionIDField;
        
        private string UUIDField;
        
        private TaxTotal WithholdingTaxTotalField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string SchemaLocation {
            get {
                return this.SchemaLocationField;
            }
            set {
                this.SchemaLocationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<AccountingCost>k__BackingField", IsRequired=true)]
        public string AccountingCostk__BackingField {
            get {
                return this.AccountingCostField;
            }
            set {
                this.AccountingCostField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<AccountingCustomerParty>k__BackingField", IsRequired=true)]
        public AccountingCustomerParty AccountingCustomerPartyk__BackingField {
            get {
                return this.AccountingCustomerPartyField;
            }
            set {
                this.AccountingCustomerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<AccountingSupplierParty>k__BackingField", IsRequired=true)]
        public AccountingSupplierParty AccountingSupplierPartyk__BackingField {
            get {
                return this.AccountingSupplierPartyField;
            }
            set {
                this.AccountingSupplierPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<AdditionalDocumentReference>k__BackingField", IsRequired=true)]
        public AdditionalDocumentReference[] AdditionalDocumentReferencek__BackingField {
            get {
                return this.AdditionalDocumentReferenceField;
            }
            set {
                this.AdditionalDocumentReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<AllowanceCharge>k__BackingField", IsRequired=true)]
        public AllowanceCharge[] AllowanceChargek__BackingField {
            get {
                return this.AllowanceChargeField;
            }
            set {
                this.AllowanceChargeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<BillingReference>k__BackingField", IsRequired=true)]
        public BillingReference[] BillingReferencek__BackingField {
            get {
                return this.BillingReferenceField;
            }
            set {
                this.BillingReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<BuyerCustomerParty>k__BackingField", IsRequired=true)]
        public BuyerCustomerParty BuyerCustomerPartyk__BackingField {
            get {
                return this.BuyerCustomerPartyField;
            }
            set {
                this.BuyerCustomerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<ContractDocumentReference>k__BackingField", IsRequired=true)]
        public DocumentReference1 ContractDocumentReferencek__BackingField {
            get {
                return this.ContractDocumentReferenceField;
            }
            set {
                this.ContractDocumentReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<CopyIndicator>k__BackingField", IsRequired=true)]
        public bool CopyIndicatork__BackingField {
            get {
                return this.CopyIndicatorField;
            }
            set {
                this.CopyIndicatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<CustomizationID>k__BackingField", IsRequired=true)]
        public string CustomizationIDk__BackingField {
            get {
                return this.CustomizationIDField;
            }
            set {
                this.CustomizationIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<Delivery>k__BackingField", IsRequired=true)]
        public Delivery1 Deliveryk__BackingField {
            get {
                return this.DeliveryField;
            }
            set {
                this.DeliveryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<DespatchDocumentReference>k__BackingField", IsRequired=true)]
        public DocumentReference1[] DespatchDocumentReferencek__BackingField {
            get {
                return this.DespatchDocumentReferenceField;
            }
            set {
                this.DespatchDocumentReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<DocumentCurrencyCode>k__BackingField", IsRequired=true)]
        public DocumentCurrencyCode DocumentCurrencyCodek__BackingField {
            get {
                return this.DocumentCurrencyCodeField;
            }
            set {
                this.DocumentCurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<ID>k__BackingField", IsRequired=true)]
        public ID IDk__BackingField {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<InvoiceLine>k__BackingField", IsRequired=true)]
        public InvoiceLine[] InvoiceLinek__BackingField {
            get {
                return this.InvoiceLineField;
            }
            set {
                this.InvoiceLineField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<InvoicePeriod>k__BackingField", IsRequired=true)]
        public Period InvoicePeriodk__BackingField {
            get {
                return this.InvoicePeriodField;
            }
            set {
                this.InvoicePeriodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<InvoiceTypeCode>k__BackingField", IsRequired=true)]
        public string InvoiceTypeCodek__BackingField {
            get {
                return this.InvoiceTypeCodeField;
            }
            set {
                this.InvoiceTypeCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<IssueDate>k__BackingField", IsRequired=true)]
        public string IssueDatek__BackingField {
            get {
                return this.IssueDateField;
            }
            set {
                this.IssueDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<IssueTime>k__BackingField", IsRequired=true)]
        public string IssueTimek__BackingField {
            get {
                return this.IssueTimeField;
            }
            set {
                this.IssueTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<LegalMonetaryTotal>k__BackingField", IsRequired=true)]
        public LegalMonetaryTotal LegalMonetaryTotalk__BackingField {
            get {
                return this.LegalMonetaryTotalField;
            }
            set {
                this.LegalMonetaryTotalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<LineCountNumeric>k__BackingField", IsRequired=true)]
        public string LineCountNumerick__BackingField {
            get {
                return this.LineCountNumericField;
            }
            set {
                this.LineCountNumericField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<NoteMerge>k__BackingField", IsRequired=true)]
        public string NoteMergek__BackingField {
            get {
                return this.NoteMergeField;
            }
            set {
                this.NoteMergeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<Notes>k__BackingField", IsRequired=true)]
        public string[] Notesk__BackingField {
            get {
                return this.NotesField;
            }
            set {
                this.NotesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<OrderReference>k__BackingField", IsRequired=true)]
        public OrderReference OrderReferencek__BackingField {
            get {
                return this.OrderReferenceField;
            }
            set {
                this.OrderReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<OriginatorDocumentReference>k__BackingField", IsRequired=true)]
        public DocumentReference1 OriginatorDocumentReferencek__BackingField {
            get {
                return this.OriginatorDocumentReferenceField;
            }
            set {
                this.OriginatorDocumentReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<PaymentAlternativeCurrencyCode>k__BackingField", IsRequired=true)]
        public string PaymentAlternativeCurrencyCodek__BackingField {
            get {
                return this.PaymentAlternativeCurrencyCodeField;
            }
            set {
                this.PaymentAlternativeCurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<PaymentAlternativeExchangeRate>k__BackingField", IsRequired=true)]
        public ExchangeRate PaymentAlternativeExchangeRatek__BackingField {
            get {
                return this.PaymentAlternativeExchangeRateField;
            }
            set {
                this.PaymentAlternativeExchangeRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<PaymentCurrencyCode>k__BackingField", IsRequired=true)]
        public string PaymentCurrencyCodek__BackingField {
            get {
                return this.PaymentCurrencyCodeField;
            }
            set {
                this.PaymentCurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<PaymentExchangeRate>k__BackingField", IsRequired=true)]
        public ExchangeRate PaymentExchangeRatek__BackingField {
            get {
                return this.PaymentExchangeRateField;
            }
            set {
                this.PaymentExchangeRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<PaymentMeans>k__BackingField", IsRequired=true)]
        public PaymentMeans[] PaymentMeansk__BackingField {
            get {
                return this.PaymentMeansField;
            }
            set {
                this.PaymentMeansField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<PaymentTerms>k__BackingField", IsRequired=true)]
        public PaymentTerms PaymentTermsk__BackingField {
            get {
                return this.PaymentTermsField;
            }
            set {
                this.PaymentTermsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<PricingCurrencyCode>k__BackingField", IsRequired=true)]
        public string PricingCurrencyCodek__BackingField {
            get {
                return this.PricingCurrencyCodeField;
            }
            set {
                this.PricingCurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<PricingExchangeRate>k__BackingField", IsRequired=true)]
        public ExchangeRate PricingExchangeRatek__BackingField {
            get {
                return this.PricingExchangeRateField;
            }
            set {
                this.PricingExchangeRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<ProfileID>k__BackingField", IsRequired=true)]
        public string ProfileIDk__BackingField {
            get {
                return this.ProfileIDField;
            }
            set {
                this.ProfileIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<ReceiptDocumentReference>k__BackingField", IsRequired=true)]
        public DocumentReference1[] ReceiptDocumentReferencek__BackingField {
            get {
                return this.ReceiptDocumentReferenceField;
            }
            set {
                this.ReceiptDocumentReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<SellerSupplierParty>k__BackingField", IsRequired=true)]
        public SellerSupplierParty SellerSupplierPartyk__BackingField {
            get {
                return this.SellerSupplierPartyField;
            }
            set {
                this.SellerSupplierPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<Signature>k__BackingField", IsRequired=true)]
        public Signature Signaturek__BackingField {
            get {
                return this.SignatureField;
            }
            set {
                this.SignatureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<TaxCurrencyCode>k__BackingField", IsRequired=true)]
        public string TaxCurrencyCodek__BackingField {
            get {
                return this.TaxCurrencyCodeField;
            }
            set {
                this.TaxCurrencyCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<TaxExchangeRate>k__BackingField", IsRequired=true)]
        public ExchangeRate TaxExchangeRatek__BackingField {
            get {
                return this.TaxExchangeRateField;
            }
            set {
                this.TaxExchangeRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<TaxRepresentativeParty>k__BackingField", IsRequired=true)]
        public Party1 TaxRepresentativePartyk__BackingField {
            get {
                return this.TaxRepresentativePartyField;
            }
            set {
                this.TaxRepresentativePartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<TaxTotal>k__BackingField", IsRequired=true)]
        public TaxTotal[] TaxTotalk__BackingField {
            get {
                return this.TaxTotalField;
            }
            set {
                this.TaxTotalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<UBLExtensions>k__BackingField", IsRequired=true)]
        public UBLExtensions UBLExtensionsk__BackingField {
            get {
                return this.UBLExtensionsField;
            }
            set {
                this.UBLExtensionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<UBLVersionID>k__BackingField", IsRequired=true)]
        public string UBLVersionIDk__BackingField {
            get {
                return this.UBLVersionIDField;
            }
            set {
                this.UBLVersionIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<UUID>k__BackingField", IsRequired=true)]
        public string UUIDk__BackingField {
            get {
                return this.UUIDField;
            }
            set {
                this.UUIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<WithholdingTaxTotal>k__BackingField", IsRequired=true)]
        public TaxTotal WithholdingTaxTotalk__BackingField {
            get {
                return this.WithholdingTaxTotalField;
            }
            set {
                this.WithholdingTaxTotalField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccountingCustomerParty", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class AccountingCustomerParty : object {
        
        private Party1 PartyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 Party {
            get {
                return this.PartyField;
            }
            set {
                this.PartyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccountingSupplierParty", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class AccountingSupplierParty : object {
        
        private Party1 PartyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 Party {
            get {
                return this.PartyField;
            }
            set {
                this.PartyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BuyerCustomerParty", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class BuyerCustomerParty : object {
        
        private Party1 PartyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 Party {
            get {
                return this.PartyField;
            }
            set {
                this.PartyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentReference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class DocumentReference1 : object {
        
        private Attachment AttachmentField;
        
        private string DocumentDescriptionField;
        
        private string DocumentTypeField;
        
        private string DocumentTypeCodeField;
        
        private ID IDField;
        
        private string IssueDateField;
        
        private string IssuerPartyField;
        
        private Attachment ValidityPeriodField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Attachment Attachment {
            get {
                return this.AttachmentField;
            }
            set {
                this.AttachmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentDescription {
            get {
                return this.DocumentDescriptionField;
            }
            set {
                this.DocumentDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentType {
            get {
                return this.DocumentTypeField;
            }
            set {
                this.DocumentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentTypeCode {
            get {
                return this.DocumentTypeCodeField;
            }
            set {
                this.DocumentTypeCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID ID {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IssueDate {
            get {
                return this.IssueDateField;
            }
            set {
                this.IssueDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IssuerParty {
            get {
                return this.IssuerPartyField;
            }
            set {
                this.IssuerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Attachment ValidityPeriod {
            get {
                return this.ValidityPeriodField;
            }
            set {
                this.ValidityPeriodField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Delivery", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Delivery1 : object {
        
        private string ActualDeliveryDateField;
        
        private string ActualDeliveryTimeField;
        
        private Location AlternativeDeliveryLocationField;
        
        private Party1 CarrierPartyField;
        
        private PostalAddress1 DeliveryAddressField;
        
        private Party1 DeliveryPartyField;
        
        private DeliveryTerms1[] DeliveryTermsField;
        
        private Despatch1 DespatchField;
        
        private Period EstimatedDeliveryPeriodField;
        
        private ID IDField;
        
        private string LatestDeliveryDateField;
        
        private string LatestDeliveryTimeField;
        
        private string QuantityField;
        
        private Shipment1 ShipmentField;
        
        private string TrackingIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActualDeliveryDate {
            get {
                return this.ActualDeliveryDateField;
            }
            set {
                this.ActualDeliveryDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActualDeliveryTime {
            get {
                return this.ActualDeliveryTimeField;
            }
            set {
                this.ActualDeliveryTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Location AlternativeDeliveryLocation {
            get {
                return this.AlternativeDeliveryLocationField;
            }
            set {
                this.AlternativeDeliveryLocationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 CarrierParty {
            get {
                return this.CarrierPartyField;
            }
            set {
                this.CarrierPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PostalAddress1 DeliveryAddress {
            get {
                return this.DeliveryAddressField;
            }
            set {
                this.DeliveryAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 DeliveryParty {
            get {
                return this.DeliveryPartyField;
            }
            set {
                this.DeliveryPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DeliveryTerms1[] DeliveryTerms {
            get {
                return this.DeliveryTermsField;
            }
            set {
                this.DeliveryTermsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Despatch1 Despatch {
            get {
                return this.DespatchField;
            }
            set {
                this.DespatchField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Period EstimatedDeliveryPeriod {
            get {
                return this.EstimatedDeliveryPeriodField;
            }
            set {
                this.EstimatedDeliveryPeriodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID ID {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LatestDeliveryDate {
            get {
                return this.LatestDeliveryDateField;
            }
            set {
                this.LatestDeliveryDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LatestDeliveryTime {
            get {
                return this.LatestDeliveryTimeField;
            }
            set {
                this.LatestDeliveryTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Quantity {
            get {
                return this.QuantityField;
            }
            set {
                this.QuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Shipment1 Shipment {
            get {
                return this.ShipmentField;
            }
            set {
                this.ShipmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrackingID {
            get {
                return this.TrackingIDField;
            }
            set {
                this.TrackingIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentCurrencyCode", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class DocumentCurrencyCode : object {
        
        private string ValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ID", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ID : object {
        
        private string SchemeIDField;
        
        private string ValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SchemeID {
            get {
                return this.SchemeIDField;
            }
            set {
                this.SchemeIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Period", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Period : object {
        
        private string DescriptionField;
        
        private string DurationMeasureField;
        
        private string EndDateField;
        
        private string EndTimeField;
        
        private string StartDateField;
        
        private string StartTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DurationMeasure {
            get {
                return this.DurationMeasureField;
            }
            set {
                this.DurationMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EndDate {
            get {
                return this.EndDateField;
            }
            set {
                this.EndDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EndTime {
            get {
                return this.EndTimeField;
            }
            set {
                this.EndTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StartDate {
            get {
                return this.StartDateField;
            }
            set {
                this.StartDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StartTime {
            get {
                return this.StartTimeField;
            }
            set {
                this.StartTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LegalMonetaryTotal", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class LegalMonetaryTotal : object {
        
        private Amount AllowanceTotalAmountField;
        
        private Amount ChargeTotalAmountField;
        
        private Amount LineExtensionAmountField;
        
        private Amount PayableAmountField;
        
        private Amount PayableRoundingAmountField;
        
        private Amount TaxExclusiveAmountField;
        
        private Amount TaxInclusiveAmountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount AllowanceTotalAmount {
            get {
                return this.AllowanceTotalAmountField;
            }
            set {
                this.AllowanceTotalAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount ChargeTotalAmount {
            get {
                return this.ChargeTotalAmountField;
            }
            set {
                this.ChargeTotalAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount LineExtensionAmount {
            get {
                return this.LineExtensionAmountField;
            }
            set {
                this.LineExtensionAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount PayableAmount {
            get {
                return this.PayableAmountField;
            }
            set {
                this.PayableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount PayableRoundingAmount {
            get {
                return this.PayableRoundingAmountField;
            }
            set {
                this.PayableRoundingAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount TaxExclusiveAmount {
            get {
                return this.TaxExclusiveAmountField;
            }
            set {
                this.TaxExclusiveAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount TaxInclusiveAmount {
            get {
                return this.TaxInclusiveAmountField;
            }
            set {
                this.TaxInclusiveAmountField = value;
            }
        }
    }
}

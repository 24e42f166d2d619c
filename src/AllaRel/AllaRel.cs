namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Exemption", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class Exemption {
        
        private string TaxExemptionReasonCodeField;
        
        private string TaxExemptionReasonNameField;
        
        private string TaxExemptionReasonTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxExemptionReasonCode {
            get {
                return this.TaxExemptionReasonCodeField;
            }
            set {
                this.TaxExemptionReasonCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxExemptionReasonName {
            get {
                return this.TaxExemptionReasonNameField;
            }
            set {
                this.TaxExemptionReasonNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxExemptionReasonType {
            get {
                return this.TaxExemptionReasonTypeField;
            }
            set {
                this.TaxExemptionReasonTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceDetail", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class InvoiceDetail {
        
        private Tax[] AdditionalTaxesField;
        
        private System.DateTime ChargingEndDateField;

        private System.DateTime ChargingStartDateField;

        private string ChargingUnitSerialNumberField;
        
        private string CurrencyCodeField;
        
        private string[] CustomsTrackingNumberListField;
        
        private Delivery[] DeliveryListField;
        
        private System.Nullable<decimal> DiscountAmountField;
        
        private System.Nullable<decimal> DiscountRateField;
        
        private ExpenditureUnit ExpenditureUnitField;
        
        private string ExportRegisteredDibRawCodeField;
        
        private string ExportRegisteredGtipNumberField;
        
        private decimal IdMenseiField;
        
        private decimal IdSiniflandirmaKoduField;
        
        private IdisTag[] IdisTagNumberListField;
        
        private IlacTibbiCihaz[] IlacTibbiCihazListField;
        
        private decimal KalemNumarasiField;
        
        private decimal LineExtensionAmountField;
        
        private string LineIdField;
        
        private string MenseiField;
        
        private string NoteField;
        
        private string OwnerIdentificationNumberField;
        
        private string OwnerNameField;
        
        private string PackageBrandField;
        
        private string PlateField;
        
        private Product ProductField;
        
        private decimal QuantityField;
        
        private string SalesOrderLineIdField;
        
        private string SellerExportRegisteredDibRawCodeField;
        
        private string SiniflandirmaKoduField;
        
        private decimal SpecialBasisAmountField;
        
        private string SpecialBasisReasonCodeField;
        
        private string StockDescriptionField;
        
        private string TagNumberField;
        
        private string TaxExemptionReasonField;
        
        private string TaxExemptionReasonCodeField;
        
        private string UUIDField;
        
        private System.Nullable<decimal> VATAmountField;
        
        private System.Nullable<decimal> VATRateField;
        
        private string VehicleIdNumberField;
        
        private Tax[] WitholdingTaxesField;
        
        private decimal YerlilikOraniField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Tax[] AdditionalTaxes {
            get {
                return this.AdditionalTaxesField;
            }
            set {
                this.AdditionalTaxesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ChargingEndDate {
            get {
                return this.ChargingEndDateField;
            }
            set {
                this.ChargingEndDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ChargingStartDate {
            get {
                return this.ChargingStartDateField;
            }
            set {
                this.ChargingStartDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChargingUnitSerialNumber {
            get {
                return this.ChargingUnitSerialNumberField;
            }
            set {
                this.ChargingUnitSerialNumberField = value;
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
        public string[] CustomsTrackingNumberList {
            get {
                return this.CustomsTrackingNumberListField;
            }
            set {
                this.CustomsTrackingNumberListField = value;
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
        public System.Nullable<decimal> DiscountAmount {
            get {
                return this.DiscountAmountField;
            }
            set {
                this.DiscountAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> DiscountRate {
            get {
                return this.DiscountRateField;
            }
            set {
                this.DiscountRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExpenditureUnit ExpenditureUnit {
            get {
                return this.ExpenditureUnitField;
            }
            set {
                this.ExpenditureUnitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExportRegisteredDibRawCode {
            get {
                return this.ExportRegisteredDibRawCodeField;
            }
            set {
                this.ExportRegisteredDibRawCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExportRegisteredGtipNumber {
            get {
                return this.ExportRegisteredGtipNumberField;
            }
            set {
                this.ExportRegisteredGtipNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdMensei {
            get {
                return this.IdMenseiField;
            }
            set {
                this.IdMenseiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdSiniflandirmaKodu {
            get {
                return this.IdSiniflandirmaKoduField;
            }
            set {
                this.IdSiniflandirmaKoduField = value;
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
        public IlacTibbiCihaz[] IlacTibbiCihazList {
            get {
                return this.IlacTibbiCihazListField;
            }
            set {
                this.IlacTibbiCihazListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal KalemNumarasi {
            get {
                return this.KalemNumarasiField;
            }
            set {
                this.KalemNumarasiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal LineExtensionAmount {
            get {
                return this.LineExtensionAmountField;
            }
            set {
                this.LineExtensionAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LineId {
            get {
                return this.LineIdField;
            }
            set {
                this.LineIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mensei {
            get {
                return this.MenseiField;
            }
            set {
                this.MenseiField = value;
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
        public string OwnerIdentificationNumber {
            get {
                return this.OwnerIdentificationNumberField;
            }
            set {
                this.OwnerIdentificationNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OwnerName {
            get {
                return this.OwnerNameField;
            }
            set {
                this.OwnerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PackageBrand {
            get {
                return this.PackageBrandField;
            }
            set {
                this.PackageBrandField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Plate {
            get {
                return this.PlateField;
            }
            set {
                this.PlateField = value;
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
        public decimal Quantity {
            get {
                return this.QuantityField;
            }
            set {
                this.QuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SalesOrderLineId {
            get {
                return this.SalesOrderLineIdField;
            }
            set {
                this.SalesOrderLineIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SellerExportRegisteredDibRawCode {
            get {
                return this.SellerExportRegisteredDibRawCodeField;
            }
            set {
                this.SellerExportRegisteredDibRawCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SiniflandirmaKodu {
            get {
                return this.SiniflandirmaKoduField;
            }
            set {
                this.SiniflandirmaKoduField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SpecialBasisAmount {
            get {
                return this.SpecialBasisAmountField;
            }
            set {
                this.SpecialBasisAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SpecialBasisReasonCode {
            get {
                return this.SpecialBasisReasonCodeField;
            }
            set {
                this.SpecialBasisReasonCodeField = value;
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
        public string TagNumber {
            get {
                return this.TagNumberField;
            }
            set {
                this.TagNumberField = value;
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
        public string TaxExemptionReasonCode {
            get {
                return this.TaxExemptionReasonCodeField;
            }
            set {
                this.TaxExemptionReasonCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UUID {
            get {
                return this.UUIDField;
            }
            set {
                this.UUIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> VATAmount {
            get {
                return this.VATAmountField;
            }
            set {
                this.VATAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> VATRate {
            get {
                return this.VATRateField;
            }
            set {
                this.VATRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VehicleIdNumber {
            get {
                return this.VehicleIdNumberField;
            }
            set {
                this.VehicleIdNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Tax[] WitholdingTaxes {
            get {
                return this.WitholdingTaxesField;
            }
            set {
                this.WitholdingTaxesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal YerlilikOrani {
            get {
                return this.YerlilikOraniField;
            }
            set {
                this.YerlilikOraniField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="IlacTibbiCihaz", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class IlacTibbiCihaz {
        
        private string GtinField;
        
        private decimal IlacTibbicihazField;
        
        private string LotNumarasiField;
        
        private string PartiNumarasiField;
        
        private string SeriNumarasiField;
        
        private string SiraNumarasiField;
        
        private System.DateTime SonKullanimTarihiField;
        
        private System.DateTime UretimTarihiField;
        
        private string UrunNumarasiField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Gtin {
            get {
                return this.GtinField;
            }
            set {
                this.GtinField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IlacTibbicihaz {
            get {
                return this.IlacTibbicihazField;
            }
            set {
                this.IlacTibbicihazField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LotNumarasi {
            get {
                return this.LotNumarasiField;
            }
            set {
                this.LotNumarasiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartiNumarasi {
            get {
                return this.PartiNumarasiField;
            }
            set {
                this.PartiNumarasiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SeriNumarasi {
            get {
                return this.SeriNumarasiField;
            }
            set {
                this.SeriNumarasiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SiraNumarasi {
            get {
                return this.SiraNumarasiField;
            }
            set {
                this.SiraNumarasiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime SonKullanimTarihi {
            get {
                return this.SonKullanimTarihiField;
            }
            set {
                this.SonKullanimTarihiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UretimTarihi {
            get {
                return this.UretimTarihiField;
            }
            set {
                this.UretimTarihiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UrunNumarasi {
            get {
                return this.UrunNumarasiField;
            }
            set {
                this.UrunNumarasiField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendInvoiceXmlResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendInvoiceXmlWithoutInvoiceNumberResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendInsuranceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendArchiveInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendArchiveInvoiceXmlResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendArchiveInvoiceXmlWithoutInvoiceNumberResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendInvoiceReplyResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UpdateInvoiceStateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DirectInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchAllInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchExternalInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchArchiveInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ArchiveInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeArchiveInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CancelArchiveInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ContestArchiveInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CancelInsuranceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendArchiveInvoiceReportResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchArchiveInvoiceReportResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendArchiveInvoiceMailResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetEttnListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetAbbreviationReportResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetAbbreviationDetailReportResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CreateReturnReceiptResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendDespatchAdviceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendDespatchAdviceXmlResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendDespatchAdviceXmlWithoutDespatchAdviceNumberResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchDespatchAdviceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendReceiptAdviceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendReceiptAdviceXmlResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendReceiptAdviceXmlWithoutReceiptAdviceNumberResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchReceiptAdviceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendESMMResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendESMMXmlResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchESMMResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CancelESMMResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetBalanceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetVendorResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetCompanyApiResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ValidateUserCompanyResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchInsuranceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CreateReturnInvoiceResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SendInvoiceResponse))]
    public class BaseResponse {
        
        private string ErrorMessageField;
        
        private ResultType ResultField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                this.ErrorMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ResultType Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendInvoiceXmlResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendInvoiceXmlResponse : BaseResponse {
        
        private InvoiceReturn[] InvoicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceReturn[] Invoices {
            get {
                return this.InvoicesField;
            }
            set {
                this.InvoicesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendInvoiceXmlWithoutInvoiceNumberResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendInvoiceXmlWithoutInvoiceNumberResponse : BaseResponse {
        
        private InvoiceReturn[] InvoicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceReturn[] Invoices {
            get {
                return this.InvoicesField;
            }
            set {
                this.InvoicesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendInsuranceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendInsuranceResponse : BaseResponse {
        
        private InvoiceReturn[] InsurancesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceReturn[] Insurances {
            get {
                return this.InsurancesField;
            }
            set {
                this.InsurancesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendArchiveInvoiceResponse : BaseResponse {
        
        private ArchiveInvoiceReturn[] ArchiveInvoicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceReturn[] ArchiveInvoices {
            get {
                return this.ArchiveInvoicesField;
            }
            set {
                this.ArchiveInvoicesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceXmlResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendArchiveInvoiceXmlResponse : BaseResponse {
        
        private ArchiveInvoiceReturn[] ArchiveInvoicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceReturn[] ArchiveInvoices {
            get {
                return this.ArchiveInvoicesField;
            }
            set {
                this.ArchiveInvoicesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceXmlWithoutInvoiceNumberResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendArchiveInvoiceXmlWithoutInvoiceNumberResponse : BaseResponse {
        
        private ArchiveInvoiceReturn[] ArchiveInvoicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoiceReturn[] ArchiveInvoices {
            get {
                return this.ArchiveInvoicesField;
            }
            set {
                this.ArchiveInvoicesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendInvoiceReplyResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SendInvoiceReplyResponse : BaseResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateInvoiceStateResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class UpdateInvoiceStateResponse : BaseResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DirectInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DirectInvoiceResponse : BaseResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SearchInvoiceResponse : BaseResponse {
        
        private Invoice[] InvoicesField;
        
        private PaginationInfoResponse PagingResponseField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Invoice[] Invoices {
            get {
                return this.InvoicesField;
            }
            set {
                this.InvoicesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PaginationInfoResponse PagingResponse {
            get {
                return this.PagingResponseField;
            }
            set {
                this.PagingResponseField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchAllInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SearchAllInvoiceResponse : BaseResponse {
        
        private Invoice[] InvoicesField;
        
        private PaginationInfoResponse PagingResponseField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Invoice[] Invoices {
            get {
                return this.InvoicesField;
            }
            set {
                this.InvoicesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PaginationInfoResponse PagingResponse {
            get {
                return this.PagingResponseField;
            }
            set {
                this.PagingResponseField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchExternalInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SearchExternalInvoiceResponse : BaseResponse {
        
        private InvoiceSchema[] InvoicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceSchema[] Invoices {
            get {
                return this.InvoicesField;
            }
            set {
                this.InvoicesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchArchiveInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class SearchArchiveInvoiceResponse : BaseResponse {
        
        private ArchiveInvoice[] ArchiveInvoicesField;
        
        private PaginationInfoResponse PagingResponseField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ArchiveInvoice[] ArchiveInvoices {
            get {
                return this.ArchiveInvoicesField;
            }
            set {
                this.ArchiveInvoicesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PaginationInfoResponse PagingResponse {
            get {
                return this.PagingResponseField;
            }
            set {
                this.PagingResponseField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ArchiveInvoiceResponse : BaseResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeArchiveInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class DeArchiveInvoiceResponse : BaseResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CancelArchiveInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class CancelArchiveInvoiceResponse : BaseResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContestArchiveInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ContestArchiveInvoiceResponse : BaseResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CancelInsuranceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class CancelInsuranceResponse : BaseResponse {
    }
}

namespace AllaRel {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceDetail", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ArchiveInvoiceDetail {
        
        private Tax[] AdditionalTaxesField;
        
        private System.DateTime ChargingEndDateField;
        
        private System.DateTime ChargingStartDateField;
        
        private string ChargingUnitSerialNumberField;
        
        private string CurrencyCodeField;
        
        private System.Nullable<decimal> DiscountAmountField;
        
        private System.Nullable<decimal> DiscountRateField;
        
        private ExpenditureUnit ExpenditureUnitField;
        
        private string ExportRegisteredDibRawCodeField;
        
        private string ExportRegisteredGtipNumberField;
        
        private string GTipNoArcvhField;
        
        private string Imei1Field;
        
        private string Imei2Field;
        
        private System.Nullable<decimal> IsDeviceTypeField;
        
        private decimal LineExtensionAmountField;
        
        private string NoteField;
        
        private string OwnerIdentificationNumberField;
        
        private string OwnerNameField;
        
        private string PlateField;
        
        private Product ProductField;
        
        private decimal QuantityField;
        
        private string SellerExportRegisteredDibRawCodeField;
        
        private decimal SpecialBasisAmountField;
        
        private string SpecialBasisReasonCodeField;
        
        private string StockDescriptionField;
        
        private string TagNumberField;
        
        private string TaxExemptionReasonField;
        
        private string TaxExemptionReasonCodeField;
        
        private System.Nullable<decimal> VATAmountField;
        
        private System.Nullable<decimal> VATRateField;
        
        private string VehicleIdNumberField;
        
        private Tax[] WitholdingTaxesField;
        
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
        public string GTipNoArcvh {
            get {
                return this.GTipNoArcvhField;
            }
            set {
                this.GTipNoArcvhField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Imei1 {
            get {
                return this.Imei1Field;
            }
            set {
                this.Imei1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Imei2 {
            get {
                return this.Imei2Field;
            }
            set {
                this.Imei2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> IsDeviceType {
            get {
                return this.IsDeviceTypeField;
            }
            set {
                this.IsDeviceTypeField = value;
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
        public string SellerExportRegisteredDibRawCode {
            get {
                return this.SellerExportRegisteredDibRawCodeField;
            }
            set {
                this.SellerExportRegisteredDibRawCodeField = value;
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
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceExpense", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class InvoiceExpense {
        
        private decimal DeductionPriceField;
        
        private decimal DeductionRatioField;
        
        private decimal TaxPriceField;
        
        private decimal TaxRatioField;
        
        private ExpenseType TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DeductionPrice {
            get {
                return this.DeductionPriceField;
            }
            set {
                this.DeductionPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DeductionRatio {
            get {
                return this.DeductionRatioField;
            }
            set {
                this.DeductionRatioField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TaxPrice {
            get {
                return this.TaxPriceField;
            }
            set {
                this.TaxPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TaxRatio {
            get {
                return this.TaxRatioField;
            }
            set {
                this.TaxRatioField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExpenseType Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExpenditureUnit", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ExpenditureUnit {
        
        private string CodeField;
        
        private string MachineNameField;
        
        private string ProductTraceIdField;
        
        private string SerialIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Code {
            get {
                return this.CodeField;
            }
            set {
                this.CodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MachineName {
            get {
                return this.MachineNameField;
            }
            set {
                this.MachineNameField = value;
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
        public string SerialId {
            get {
                return this.SerialIdField;
            }
            set {
                this.SerialIdField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Product", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class Product {
        
        private string DmoBarcodeField;
        
        private string DmoProductCodeField;
        
        private string ExternalProductCodeField;
        
        private string MeasureUnitField;
        
        private string ProductCodeField;
        
        private string ProductNameField;
        
        private string ReceiverProductCodeField;
        
        private System.Nullable<decimal> UnitPriceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DmoBarcode {
            get {
                return this.DmoBarcodeField;
            }
            set {
                this.DmoBarcodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DmoProductCode {
            get {
                return this.DmoProductCodeField;
            }
            set {
                this.DmoProductCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalProductCode {
            get {
                return this.ExternalProductCodeField;
            }
            set {
                this.ExternalProductCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MeasureUnit {
            get {
                return this.MeasureUnitField;
            }
            set {
                this.MeasureUnitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCode {
            get {
                return this.ProductCodeField;
            }
            set {
                this.ProductCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName {
            get {
                return this.ProductNameField;
            }
            set {
                this.ProductNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverProductCode {
            get {
                return this.ReceiverProductCodeField;
            }
            set {
                this.ReceiverProductCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> UnitPrice {
            get {
                return this.UnitPriceField;
            }
            set {
                this.UnitPriceField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Account", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class Account {
        
        private int BranchCodeField;
        
        private string IbanField;
        
        private string NumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BranchCode {
            get {
                return this.BranchCodeField;
            }
            set {
                this.BranchCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Iban {
            get {
                return this.IbanField;
            }
            set {
                this.IbanField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Number {
            get {
                return this.NumberField;
            }
            set {
                this.NumberField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Carrier", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class Carrier {
        
        private int CarrierIdField;
        
        private string CarrierNameField;
        
        private string VknTcknField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CarrierId {
            get {
                return this.CarrierIdField;
            }
            set {
                this.CarrierIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CarrierName {
            get {
                return this.CarrierNameField;
            }
            set {
                this.CarrierNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VknTckn {
            get {
                return this.VknTcknField;
            }
            set {
                this.VknTcknField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceXml", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ArchiveInvoiceXml {
        
        private byte[] ArchiveInvoiceContentField;
        
        private bool SendMailAutomaticallyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ArchiveInvoiceContent {
            get {
                return this.ArchiveInvoiceContentField;
            }
            set {
                this.ArchiveInvoiceContentField = value;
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
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceReply", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class InvoiceReply {
        
        private string InvoiceETTNField;
        
        private InvoiceResponseType InvoiceResponseField;
        
        private string InvoiceResponseDescriptionField;
        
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
        public InvoiceResponseType InvoiceResponse {
            get {
                return this.InvoiceResponseField;
            }
            set {
                this.InvoiceResponseField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceResponseDescription {
            get {
                return this.InvoiceResponseDescriptionField;
            }
            set {
                this.InvoiceResponseDescriptionField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseInvoiceReply", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class BaseInvoiceReply {
        
        private BaseInvoiceResponseType BaseInvoiceResponseField;
        
        private string InvoiceETTNField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BaseInvoiceResponseType BaseInvoiceResponse {
            get {
                return this.BaseInvoiceResponseField;
            }
            set {
                this.BaseInvoiceResponseField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceETTN {
            get {
                return this.InvoiceETTNField;
            }
            set {
                this.InvoiceETTNField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PaginationInfoRequest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class PaginationInfoRequest {
        
        private int PageNumberField;
        
        private int RecordsPerPageField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageNumber {
            get {
                return this.PageNumberField;
            }
            set {
                this.PageNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RecordsPerPage {
            get {
                return this.RecordsPerPageField;
            }
            set {
                this.RecordsPerPageField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceResultSet", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class InvoiceResultSet {
        
        private bool IsAdditionalTaxIncludedField;
        
        private bool IsArchiveIncludedField;
        
        private bool IsAttachmentIncludedField;
        
        private bool IsExternalUrlIncludedField;
        
        private bool IsHtmlIncludedField;
        
        private bool IsInvoiceDetailIncludedField;
        
        private bool IsPDFIncludedField;
        
        private bool IsXMLIncludedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAdditionalTaxIncluded {
            get {
                return this.IsAdditionalTaxIncludedField;
            }
            set {
                this.IsAdditionalTaxIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsArchiveIncluded {
            get {
                return this.IsArchiveIncludedField;
            }
            set {
                this.IsArchiveIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAttachmentIncluded {
            get {
                return this.IsAttachmentIncludedField;
            }
            set {
                this.IsAttachmentIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExternalUrlIncluded {
            get {
                return this.IsExternalUrlIncludedField;
            }
            set {
                this.IsExternalUrlIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHtmlIncluded {
            get {
                return this.IsHtmlIncludedField;
            }
            set {
                this.IsHtmlIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsInvoiceDetailIncluded {
            get {
                return this.IsInvoiceDetailIncludedField;
            }
            set {
                this.IsInvoiceDetailIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPDFIncluded {
            get {
                return this.IsPDFIncludedField;
            }
            set {
                this.IsPDFIncludedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsXMLIncluded {
            get {
                return this.IsXMLIncludedField;
            }
            set {
                this.IsXMLIncludedField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceCancellation", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ArchiveInvoiceCancellation {
        
        private string CancellationReasonField;
        
        private string ETTNField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CancellationReason {
            get {
                return this.CancellationReasonField;
            }
            set {
                this.CancellationReasonField = value;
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
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceContest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class ArchiveInvoiceContest {
        
        private string ContestDocumentNoField;
        
        private string ContestMethodField;
        
        private string ContestReasonField;
        
        private string ETTNField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContestDocumentNo {
            get {
                return this.ContestDocumentNoField;
            }
            set {
                this.ContestDocumentNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContestMethod {
            get {
                return this.ContestMethodField;
            }
            set {
                this.ContestMethodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContestReason {
            get {
                return this.ContestReasonField;
            }
            set {
                this.ContestReasonField = value;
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
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InsuranceCancellation", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public class InsuranceCancellation {
        
        private string CancellationReasonField;
        
        private string ETTNField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CancellationReason {
            get {
                return this.CancellationReasonField;
            }
            set {
                this.CancellationReasonField = value;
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
    }
}

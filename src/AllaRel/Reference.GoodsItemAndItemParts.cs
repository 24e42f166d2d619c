#pragma warning disable 1591

namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GoodsItem", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class GoodsItem {
        
        private string ChargableWeightMeasureField;
        
        private string ChargeableQuantityField;
        
        private string CustomsImportClassifiedIndicatorField;
        
        private string CustomsStatusCodeField;
        
        private string CustomsTariffQuantityField;
        
        private Amount DeclaredCustomsValueAmountField;
        
        private Amount DeclaredForCarriageValueAmountField;
        
        private Amount DeclaredStatisticsValueAmountField;
        
        private string[] DescriptionField;

        private Amount FreeOnBoardValueAmountField;
        
        private AllowanceCharge[] FreightAllowanceChargeField;
        
        private Measure GrossVolumeMeasureField;
        
        private Measure GrossWeightMeasureField;
        
        private string HazardousRiskIndicatorField;
        
        private ID IDField;
        
        private Amount InsuranceValueAmountField;
        
        private InvoiceLine[] InvoiceLineField;
        
        private Item[] ItemField;
        
        private Dimension[] MeasurementDimensionField;
        
        private string NetVolumeMeasureField;
        
        private string NetWeightMeasureField;
        
        private PostalAddress1 OriginAddressField;
        
        private string QuantityField;
        
        private string RequiredCustomsIDField;
        
        private string ReturnableQuantityField;
        
        private Temperature[] TemperatureField;
        
        private string TraceIDField;
        
        private Amount ValueAmountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChargableWeightMeasure {
            get {
                return this.ChargableWeightMeasureField;
            }
            set {
                this.ChargableWeightMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChargeableQuantity {
            get {
                return this.ChargeableQuantityField;
            }
            set {
                this.ChargeableQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomsImportClassifiedIndicator {
            get {
                return this.CustomsImportClassifiedIndicatorField;
            }
            set {
                this.CustomsImportClassifiedIndicatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomsStatusCode {
            get {
                return this.CustomsStatusCodeField;
            }
            set {
                this.CustomsStatusCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomsTariffQuantity {
            get {
                return this.CustomsTariffQuantityField;
            }
            set {
                this.CustomsTariffQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount DeclaredCustomsValueAmount {
            get {
                return this.DeclaredCustomsValueAmountField;
            }
            set {
                this.DeclaredCustomsValueAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount DeclaredForCarriageValueAmount {
            get {
                return this.DeclaredForCarriageValueAmountField;
            }
            set {
                this.DeclaredForCarriageValueAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount DeclaredStatisticsValueAmount {
            get {
                return this.DeclaredStatisticsValueAmountField;
            }
            set {
                this.DeclaredStatisticsValueAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount FreeOnBoardValueAmount {
            get {
                return this.FreeOnBoardValueAmountField;
            }
            set {
                this.FreeOnBoardValueAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllowanceCharge[] FreightAllowanceCharge {
            get {
                return this.FreightAllowanceChargeField;
            }
            set {
                this.FreightAllowanceChargeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Measure GrossVolumeMeasure {
            get {
                return this.GrossVolumeMeasureField;
            }
            set {
                this.GrossVolumeMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Measure GrossWeightMeasure {
            get {
                return this.GrossWeightMeasureField;
            }
            set {
                this.GrossWeightMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HazardousRiskIndicator {
            get {
                return this.HazardousRiskIndicatorField;
            }
            set {
                this.HazardousRiskIndicatorField = value;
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
        public Amount InsuranceValueAmount {
            get {
                return this.InsuranceValueAmountField;
            }
            set {
                this.InsuranceValueAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InvoiceLine[] InvoiceLine {
            get {
                return this.InvoiceLineField;
            }
            set {
                this.InvoiceLineField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Item[] Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dimension[] MeasurementDimension {
            get {
                return this.MeasurementDimensionField;
            }
            set {
                this.MeasurementDimensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NetVolumeMeasure {
            get {
                return this.NetVolumeMeasureField;
            }
            set {
                this.NetVolumeMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NetWeightMeasure {
            get {
                return this.NetWeightMeasureField;
            }
            set {
                this.NetWeightMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PostalAddress1 OriginAddress {
            get {
                return this.OriginAddressField;
            }
            set {
                this.OriginAddressField = value;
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
        public string RequiredCustomsID {
            get {
                return this.RequiredCustomsIDField;
            }
            set {
                this.RequiredCustomsIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnableQuantity {
            get {
                return this.ReturnableQuantityField;
            }
            set {
                this.ReturnableQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Temperature[] Temperature {
            get {
                return this.TemperatureField;
            }
            set {
                this.TemperatureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TraceID {
            get {
                return this.TraceIDField;
            }
            set {
                this.TraceIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount ValueAmount {
            get {
                return this.ValueAmountField;
            }
            set {
                this.ValueAmountField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ShipmentStage", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class ShipmentStage1 {
        
        private Person1[] DriverPersonField;
        
        private ID IDField;
        
        private string[] InstructionsField;
        
        private string TransitDirectionCodeField;
        
        private Period TransitPeriodField;
        
        private TransportMeans TransportMeansField;
        
        private string TransportMeansTypeCodeField;
        
        private string TransportModeCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Person1[] DriverPerson {
            get {
                return this.DriverPersonField;
            }
            set {
                this.DriverPersonField = value;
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
        public string[] Instructions {
            get {
                return this.InstructionsField;
            }
            set {
                this.InstructionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransitDirectionCode {
            get {
                return this.TransitDirectionCodeField;
            }
            set {
                this.TransitDirectionCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Period TransitPeriod {
            get {
                return this.TransitPeriodField;
            }
            set {
                this.TransitPeriodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TransportMeans TransportMeans {
            get {
                return this.TransportMeansField;
            }
            set {
                this.TransportMeansField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransportMeansTypeCode {
            get {
                return this.TransportMeansTypeCodeField;
            }
            set {
                this.TransportMeansTypeCodeField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TransportHandlingUnit", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class TransportHandlingUnit {
        
        private Package[] ActualPackageField;
        
        private CustomsDeclaration[] CustomsDeclarationField;
        
        private string DamageRemarksField;
        
        private Dimension FloorSpaceMeasurementDimensionField;
        
        private string HandlingCodeField;
        
        private string HandlingInstructionsField;
        
        private HazardousGoodsTransit HazardousGoodsTransitField;

        private string HazardousRiskIndicatorField;
        
        private ID IDField;
        
        private Temperature MaximumTemperatureField;
        
        private Dimension MeasurementDimensionField;
        
        private Temperature MinimumTemperatureField;
        
        private Dimension PalletSpaceMeasurementDimensionField;
        
        private DocumentReference1 ShipmentDocumentReferenceField;
        
        private string TotalGoodsItemQuantityField;
        
        private string TotalPackageQuantityField;
        
        private string TraceIDField;
        
        private TransportEquipment[] TransportEquipmentField;
        
        private string TransportHandlingUnitTypeCodeField;
        
        private TransportMeans[] TransportMeansField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Package[] ActualPackage {
            get {
                return this.ActualPackageField;
            }
            set {
                this.ActualPackageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomsDeclaration[] CustomsDeclaration {
            get {
                return this.CustomsDeclarationField;
            }
            set {
                this.CustomsDeclarationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DamageRemarks {
            get {
                return this.DamageRemarksField;
            }
            set {
                this.DamageRemarksField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dimension FloorSpaceMeasurementDimension {
            get {
                return this.FloorSpaceMeasurementDimensionField;
            }
            set {
                this.FloorSpaceMeasurementDimensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HandlingCode {
            get {
                return this.HandlingCodeField;
            }
            set {
                this.HandlingCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HandlingInstructions {
            get {
                return this.HandlingInstructionsField;
            }
            set {
                this.HandlingInstructionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HazardousGoodsTransit HazardousGoodsTransit {
            get {
                return this.HazardousGoodsTransitField;
            }
            set {
                this.HazardousGoodsTransitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HazardousRiskIndicator {
            get {
                return this.HazardousRiskIndicatorField;
            }
            set {
                this.HazardousRiskIndicatorField = value;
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
        public Temperature MaximumTemperature {
            get {
                return this.MaximumTemperatureField;
            }
            set {
                this.MaximumTemperatureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dimension MeasurementDimension {
            get {
                return this.MeasurementDimensionField;
            }
            set {
                this.MeasurementDimensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Temperature MinimumTemperature {
            get {
                return this.MinimumTemperatureField;
            }
            set {
                this.MinimumTemperatureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dimension PalletSpaceMeasurementDimension {
            get {
                return this.PalletSpaceMeasurementDimensionField;
            }
            set {
                this.PalletSpaceMeasurementDimensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReference1 ShipmentDocumentReference {
            get {
                return this.ShipmentDocumentReferenceField;
            }
            set {
                this.ShipmentDocumentReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TotalGoodsItemQuantity {
            get {
                return this.TotalGoodsItemQuantityField;
            }
            set {
                this.TotalGoodsItemQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TotalPackageQuantity {
            get {
                return this.TotalPackageQuantityField;
            }
            set {
                this.TotalPackageQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TraceID {
            get {
                return this.TraceIDField;
            }
            set {
                this.TraceIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TransportEquipment[] TransportEquipment {
            get {
                return this.TransportEquipmentField;
            }
            set {
                this.TransportEquipmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransportHandlingUnitTypeCode {
            get {
                return this.TransportHandlingUnitTypeCodeField;
            }
            set {
                this.TransportHandlingUnitTypeCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TransportMeans[] TransportMeans {
            get {
                return this.TransportMeansField;
            }
            set {
                this.TransportMeansField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Item", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class Item {
        
        private ItemIdentification[] AdditionalItemIdentificationField;
        
        private string BrandNameField;
        
        private ItemIdentification BuyersItemIdentificationField;
        
        private CommodityClassification[] CommodityClassificationField;
        
        private string DescriptionField;
        
        private ItemInstance[] ItemInstanceField;
        
        private string KeywordField;
        
        private ItemIdentification ManufacturersItemIdentificationField;
        
        private string ModelNameField;
        
        private string NameField;
        
        private OriginCountry[] OriginCountryField;
        
        private ItemIdentification SellersItemIdentificationField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemIdentification[] AdditionalItemIdentification {
            get {
                return this.AdditionalItemIdentificationField;
            }
            set {
                this.AdditionalItemIdentificationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BrandName {
            get {
                return this.BrandNameField;
            }
            set {
                this.BrandNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemIdentification BuyersItemIdentification {
            get {
                return this.BuyersItemIdentificationField;
            }
            set {
                this.BuyersItemIdentificationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CommodityClassification[] CommodityClassification {
            get {
                return this.CommodityClassificationField;
            }
            set {
                this.CommodityClassificationField = value;
            }
        }
        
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
        public ItemInstance[] ItemInstance {
            get {
                return this.ItemInstanceField;
            }
            set {
                this.ItemInstanceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Keyword {
            get {
                return this.KeywordField;
            }
            set {
                this.KeywordField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemIdentification ManufacturersItemIdentification {
            get {
                return this.ManufacturersItemIdentificationField;
            }
            set {
                this.ManufacturersItemIdentificationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModelName {
            get {
                return this.ModelNameField;
            }
            set {
                this.ModelNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OriginCountry[] OriginCountry {
            get {
                return this.OriginCountryField;
            }
            set {
                this.OriginCountryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemIdentification SellersItemIdentification {
            get {
                return this.SellersItemIdentificationField;
            }
            set {
                this.SellersItemIdentificationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Dimension", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class Dimension {
        
        private ID AttributeIDField;
        
        private string[] DescriptionField;
        
        private string MaximumMeasureField;
        
        private string MeasureField;
        
        private string MinimumMeasureField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID AttributeID {
            get {
                return this.AttributeIDField;
            }
            set {
                this.AttributeIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaximumMeasure {
            get {
                return this.MaximumMeasureField;
            }
            set {
                this.MaximumMeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Measure {
            get {
                return this.MeasureField;
            }
            set {
                this.MeasureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinimumMeasure {
            get {
                return this.MinimumMeasureField;
            }
            set {
                this.MinimumMeasureField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Temperature", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class Temperature {
        
        private ID AttributeIDField;
        
        private string[] DescriptionField;
        
        private string MeasureField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID AttributeID {
            get {
                return this.AttributeIDField;
            }
            set {
                this.AttributeIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Measure {
            get {
                return this.MeasureField;
            }
            set {
                this.MeasureField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LineReference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class LineReference {
        
        private DocumentReference1 DocumentReferenceField;
        
        private ID LineIDField;
        
        private string LineStatusCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReference1 DocumentReference {
            get {
                return this.DocumentReferenceField;
            }
            set {
                this.DocumentReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID LineID {
            get {
                return this.LineIDField;
            }
            set {
                this.LineIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LineStatusCode {
            get {
                return this.LineStatusCodeField;
            }
            set {
                this.LineStatusCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoicedQuantity", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class InvoicedQuantity {
        
        private string UnitCodeField;
        
        private string ValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitCode {
            get {
                return this.UnitCodeField;
            }
            set {
                this.UnitCodeField = value;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderLineReference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class OrderLineReference {
        
        private ID LineIDField;
        
        private string LineStatusCodeField;
        
        private OrderReference OrderReferenceField;
        
        private ID SalesOrderLineIDField;
        
        private string UUIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID LineID {
            get {
                return this.LineIDField;
            }
            set {
                this.LineIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LineStatusCode {
            get {
                return this.LineStatusCodeField;
            }
            set {
                this.LineStatusCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OrderReference OrderReference {
            get {
                return this.OrderReferenceField;
            }
            set {
                this.OrderReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID SalesOrderLineID {
            get {
                return this.SalesOrderLineIDField;
            }
            set {
                this.SalesOrderLineIDField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Price", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class Price {
        
        private Amount PriceAmountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Amount PriceAmount {
            get {
                return this.PriceAmountField;
            }
            set {
                this.PriceAmountField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ItemIdentification", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class ItemIdentification {
        
        private ID IDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID ID {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommodityClassification", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class CommodityClassification {
        
        private ItemClassificationCode ItemClassificationCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemClassificationCode ItemClassificationCode {
            get {
                return this.ItemClassificationCodeField;
            }
            set {
                this.ItemClassificationCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ItemInstance", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class ItemInstance {
        
        private ItemProperty[] AdditionalItemPropertyField;
        
        private string BestBeforeDateField;
        
        private ID LotIdentificationField;
        
        private string ManufacturedDateField;
        
        private string ManufacturedTimeField;
        
        private ID ProductTraceIDField;
        
        private ID RegistrationIDField;
        
        private ID SerialIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemProperty[] AdditionalItemProperty {
            get {
                return this.AdditionalItemPropertyField;
            }
            set {
                this.AdditionalItemPropertyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BestBeforeDate {
            get {
                return this.BestBeforeDateField;
            }
            set {
                this.BestBeforeDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID LotIdentification {
            get {
                return this.LotIdentificationField;
            }
            set {
                this.LotIdentificationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManufacturedDate {
            get {
                return this.ManufacturedDateField;
            }
            set {
                this.ManufacturedDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManufacturedTime {
            get {
                return this.ManufacturedTimeField;
            }
            set {
                this.ManufacturedTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID ProductTraceID {
            get {
                return this.ProductTraceIDField;
            }
            set {
                this.ProductTraceIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID RegistrationID {
            get {
                return this.RegistrationIDField;
            }
            set {
                this.RegistrationIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID SerialID {
            get {
                return this.SerialIDField;
            }
            set {
                this.SerialIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="OriginCountry", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class OriginCountry {
        
        private string IdentificationCodeField;
        
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificationCode {
            get {
                return this.IdentificationCodeField;
            }
            set {
                this.IdentificationCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ItemClassificationCode", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public class ItemClassificationCode {
        
        private string ListNameField;
        
        private string ListVersionIDField;
        
        private string ValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ListName {
            get {
                return this.ListNameField;
            }
            set {
                this.ListNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ListVersionID {
            get {
                return this.ListVersionIDField;
            }
            set {
                this.ListVersionIDField = value;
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
}

#pragma warning restore 1591

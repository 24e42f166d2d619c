namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Package", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB.ShipmentPackage")]
    public partial class Package {
        
        private Package[] ContainedPackageField;
        
        private GoodsItem[] GoodsItemField;
        
        private ID IDField;
        
        private Dimension[] MeasurementDimensionField;
        
        private string PackageLevelCodeField;
        
        private string[] PackagingMaterialField;
        
        private string PackagingTypeCodeField;
        
        private string QuantityField;
        
        private string ReturnableMaterialIndicatorField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Package[] ContainedPackage {
            get {
                return this.ContainedPackageField;
            }
            set {
                this.ContainedPackageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GoodsItem[] GoodsItem {
            get {
                return this.GoodsItemField;
            }
            set {
                this.GoodsItemField = value;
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
        public Dimension[] MeasurementDimension {
            get {
                return this.MeasurementDimensionField;
            }
            set {
                this.MeasurementDimensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PackageLevelCode {
            get {
                return this.PackageLevelCodeField;
            }
            set {
                this.PackageLevelCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] PackagingMaterial {
            get {
                return this.PackagingMaterialField;
            }
            set {
                this.PackagingMaterialField = value;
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
        public string ReturnableMaterialIndicator {
            get {
                return this.ReturnableMaterialIndicatorField;
            }
            set {
                this.ReturnableMaterialIndicatorField = value;
            }
        }
    }
}

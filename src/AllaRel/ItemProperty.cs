namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ItemProperty", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ItemProperty {
        
        private ID IDField;
        
        private string ImportanceCodeField;
        
        private ItemPropertyGroup ItemPropertyGroupField;
        
        private ItemPropertyRange ItemPropertyRangeField;
        
        private string ListValueField;
        
        private string NameField;
        
        private string NameCodeField;
        
        private Dimension RangeDimensionField;
        
        private string TestMethodField;
        
        private Period UsabilityPeriodField;
        
        private string ValueField;
        
        private string ValueQualifierField;
        
        private string ValueQuantityField;
        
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
        public string ImportanceCode {
            get {
                return this.ImportanceCodeField;
            }
            set {
                this.ImportanceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemPropertyGroup ItemPropertyGroup {
            get {
                return this.ItemPropertyGroupField;
            }
            set {
                this.ItemPropertyGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemPropertyRange ItemPropertyRange {
            get {
                return this.ItemPropertyRangeField;
            }
            set {
                this.ItemPropertyRangeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ListValue {
            get {
                return this.ListValueField;
            }
            set {
                this.ListValueField = value;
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
        public string NameCode {
            get {
                return this.NameCodeField;
            }
            set {
                this.NameCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dimension RangeDimension {
            get {
                return this.RangeDimensionField;
            }
            set {
                this.RangeDimensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TestMethod {
            get {
                return this.TestMethodField;
            }
            set {
                this.TestMethodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Period UsabilityPeriod {
            get {
                return this.UsabilityPeriodField;
            }
            set {
                this.UsabilityPeriodField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValueQualifier {
            get {
                return this.ValueQualifierField;
            }
            set {
                this.ValueQualifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValueQuantity {
            get {
                return this.ValueQuantityField;
            }
            set {
                this.ValueQuantityField = value;
            }
        }
    }
}

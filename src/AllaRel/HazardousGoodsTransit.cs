namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HazardousGoodsTransit", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class HazardousGoodsTransit {
        
        private string HazardousRegulationCodeField;
        
        private string InhalationToxicityZoneCodeField;
        
        private Temperature MaximumTemperatureField;
        
        private Temperature MinimumTemperatureField;
        
        private string PackagingCriteriaCodeField;
        
        private string TransportAuthorizationCodeField;
        
        private string TransportEmergencyCardCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HazardousRegulationCode {
            get {
                return this.HazardousRegulationCodeField;
            }
            set {
                this.HazardousRegulationCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InhalationToxicityZoneCode {
            get {
                return this.InhalationToxicityZoneCodeField;
            }
            set {
                this.InhalationToxicityZoneCodeField = value;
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
        public Temperature MinimumTemperature {
            get {
                return this.MinimumTemperatureField;
            }
            set {
                this.MinimumTemperatureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PackagingCriteriaCode {
            get {
                return this.PackagingCriteriaCodeField;
            }
            set {
                this.PackagingCriteriaCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransportAuthorizationCode {
            get {
                return this.TransportAuthorizationCodeField;
            }
            set {
                this.TransportAuthorizationCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransportEmergencyCardCode {
            get {
                return this.TransportEmergencyCardCodeField;
            }
            set {
                this.TransportEmergencyCardCodeField = value;
            }
        }
    }
}

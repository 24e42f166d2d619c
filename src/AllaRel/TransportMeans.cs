namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TransportMeans", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class TransportMeans {
        
        private AirTransport AirTransportField;
        
        private string DirectionCodeField;
        
        private Party1 DriverPartyField;
        
        private ID JourneyIDField;
        
        private MaritimeTransport MaritimeTransportField;
        
        private Dimension MeasurementDimensionField;
        
        private Party1 OwnerPartyField;
        
        private Party1 PassengerPartyField;
        
        private RailTransport RailTransportField;
        
        private string[] RegistrationNationalityField;
        
        private ID RegistrationNationalityIDField;
        
        private Party1 ReportingPartyField;
        
        private RoadTransport RoadTransportField;
        
        private Stowage StowageField;
        
        private string TradeServiceCodeField;
        
        private string TransportMeansTypeCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AirTransport AirTransport {
            get {
                return this.AirTransportField;
            }
            set {
                this.AirTransportField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DirectionCode {
            get {
                return this.DirectionCodeField;
            }
            set {
                this.DirectionCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 DriverParty {
            get {
                return this.DriverPartyField;
            }
            set {
                this.DriverPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID JourneyID {
            get {
                return this.JourneyIDField;
            }
            set {
                this.JourneyIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MaritimeTransport MaritimeTransport {
            get {
                return this.MaritimeTransportField;
            }
            set {
                this.MaritimeTransportField = value;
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
        public Party1 OwnerParty {
            get {
                return this.OwnerPartyField;
            }
            set {
                this.OwnerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 PassengerParty {
            get {
                return this.PassengerPartyField;
            }
            set {
                this.PassengerPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RailTransport RailTransport {
            get {
                return this.RailTransportField;
            }
            set {
                this.RailTransportField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] RegistrationNationality {
            get {
                return this.RegistrationNationalityField;
            }
            set {
                this.RegistrationNationalityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ID RegistrationNationalityID {
            get {
                return this.RegistrationNationalityIDField;
            }
            set {
                this.RegistrationNationalityIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Party1 ReportingParty {
            get {
                return this.ReportingPartyField;
            }
            set {
                this.ReportingPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RoadTransport RoadTransport {
            get {
                return this.RoadTransportField;
            }
            set {
                this.RoadTransportField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Stowage Stowage {
            get {
                return this.StowageField;
            }
            set {
                this.StowageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TradeServiceCode {
            get {
                return this.TradeServiceCodeField;
            }
            set {
                this.TradeServiceCodeField = value;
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
    }
}

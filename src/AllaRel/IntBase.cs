namespace AllaRel {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SignedInfo", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class SignedInfo : object {
        
        private Method CanonicalizationMethodField;
        
        private string IdField;
        
        private Reference[] ReferenceField;
        
        private Method SignatureMethodField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Method CanonicalizationMethod {
            get {
                return this.CanonicalizationMethodField;
            }
            set {
                this.CanonicalizationMethodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Reference[] Reference {
            get {
                return this.ReferenceField;
            }
            set {
                this.ReferenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Method SignatureMethod {
            get {
                return this.SignatureMethodField;
            }
            set {
                this.SignatureMethodField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyValue", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class KeyValue : object {
        
        private RSAKeyValue RSAKeyValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RSAKeyValue RSAKeyValue {
            get {
                return this.RSAKeyValueField;
            }
            set {
                this.RSAKeyValueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="X509Data", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class X509Data : object {
        
        private string X509CertificateField;
        
        private string X509SubjectNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string X509Certificate {
            get {
                return this.X509CertificateField;
            }
            set {
                this.X509CertificateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string X509SubjectName {
            get {
                return this.X509SubjectNameField;
            }
            set {
                this.X509SubjectNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RSAKeyValue", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class RSAKeyValue : object {
        
        private string ExponentField;
        
        private string ModulusField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Exponent {
            get {
                return this.ExponentField;
            }
            set {
                this.ExponentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Modulus {
            get {
                return this.ModulusField;
            }
            set {
                this.ModulusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QualifyingProperties", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class QualifyingProperties : object {
        
        private SignedProperties SignedPropertiesField;
        
        private string TargetField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SignedProperties SignedProperties {
            get {
                return this.SignedPropertiesField;
            }
            set {
                this.SignedPropertiesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Target {
            get {
                return this.TargetField;
            }
            set {
                this.TargetField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SignedProperties", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class SignedProperties : object {
        
        private string IdField;
        
        private SignedDataObjectProperties SignedDataObjectPropertiesField;
        
        private SignedSignatureProperties SignedSignaturePropertiesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SignedDataObjectProperties SignedDataObjectProperties {
            get {
                return this.SignedDataObjectPropertiesField;
            }
            set {
                this.SignedDataObjectPropertiesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SignedSignatureProperties SignedSignatureProperties {
            get {
                return this.SignedSignaturePropertiesField;
            }
            set {
                this.SignedSignaturePropertiesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SignedDataObjectProperties", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class SignedDataObjectProperties : object {
        
        private DataObjectFormat DataObjectFormatField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DataObjectFormat DataObjectFormat {
            get {
                return this.DataObjectFormatField;
            }
            set {
                this.DataObjectFormatField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SignedSignatureProperties", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class SignedSignatureProperties : object {
        
        private SignerRole SignerRoleField;
        
        private SigningCertificate SigningCertificateField;
        
        private string SigningTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SignerRole SignerRole {
            get {
                return this.SignerRoleField;
            }
            set {
                this.SignerRoleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SigningCertificate SigningCertificate {
            get {
                return this.SigningCertificateField;
            }
            set {
                this.SigningCertificateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SigningTime {
            get {
                return this.SigningTimeField;
            }
            set {
                this.SigningTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataObjectFormat", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class DataObjectFormat : object {
        
        private string MimeTypeField;
        
        private string ObjectReferenceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MimeType {
            get {
                return this.MimeTypeField;
            }
            set {
                this.MimeTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ObjectReference {
            get {
                return this.ObjectReferenceField;
            }
            set {
                this.ObjectReferenceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SignerRole", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class SignerRole : object {
        
        private ClaimedRoles ClaimedRolesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClaimedRoles ClaimedRoles {
            get {
                return this.ClaimedRolesField;
            }
            set {
                this.ClaimedRolesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SigningCertificate", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class SigningCertificate : object {
        
        private Cert CertField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cert Cert {
            get {
                return this.CertField;
            }
            set {
                this.CertField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClaimedRoles", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ClaimedRoles : object {
        
        private ClaimedRole[] ClaimedRoleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClaimedRole[] ClaimedRole {
            get {
                return this.ClaimedRoleField;
            }
            set {
                this.ClaimedRoleField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClaimedRole", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class ClaimedRole : object {
        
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
    [System.Runtime.Serialization.DataContractAttribute(Name="Cert", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Cert : object {
        
        private CertDigest CertDigestField;
        
        private IssuerSerial IssuerSerialField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CertDigest CertDigest {
            get {
                return this.CertDigestField;
            }
            set {
                this.CertDigestField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IssuerSerial IssuerSerial {
            get {
                return this.IssuerSerialField;
            }
            set {
                this.IssuerSerialField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CertDigest", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class CertDigest : object {
        
        private Method DigestMethodField;
        
        private string DigestValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Method DigestMethod {
            get {
                return this.DigestMethodField;
            }
            set {
                this.DigestMethodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DigestValue {
            get {
                return this.DigestValueField;
            }
            set {
                this.DigestValueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="IssuerSerial", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class IssuerSerial : object {
        
        private string X509IssuerNameField;
        
        private string X509SerialNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string X509IssuerName {
            get {
                return this.X509IssuerNameField;
            }
            set {
                this.X509IssuerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string X509SerialNumber {
            get {
                return this.X509SerialNumberField;
            }
            set {
                this.X509SerialNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Method", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Method : object {
        
        private string AlgorithmField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Algorithm {
            get {
                return this.AlgorithmField;
            }
            set {
                this.AlgorithmField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Reference", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Reference : object {
        
        private string AddressField;
        
        private Method DigestMethodField;
        
        private string DigestValueField;
        
        private string IdField;
        
        private Transforms TransformsField;
        
        private string TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                this.AddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Method DigestMethod {
            get {
                return this.DigestMethodField;
            }
            set {
                this.DigestMethodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DigestValue {
            get {
                return this.DigestValueField;
            }
            set {
                this.DigestValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Transforms Transforms {
            get {
                return this.TransformsField;
            }
            set {
                this.TransformsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Transforms", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Data.GIB")]
    public partial class Transforms : object {
        
        private Method TransformField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Method Transform {
            get {
                return this.TransformField;
            }
            set {
                this.TransformField = value;
            }
        }
    }
}

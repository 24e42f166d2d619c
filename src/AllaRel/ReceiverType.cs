#pragma warning disable 1591

namespace AllaRel {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ResultType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiptAdviceType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ReceiptAdviceType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SEVK = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScenarioType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum ScenarioType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TEMELFATURA = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TICARIFATURA = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IHRACAT = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YOLCUBERABERFATURA = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HKS = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KAMU = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENERJI = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ILAC_TIBBICIHAZ = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YATIRIMTESVIK = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IDIS = 12,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiverType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataTypes.Enums" +
        "")]
    public enum ReceiverType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bireysel = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kurumsal = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PaymentType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataTypes.Enums" +
        "")]
    public enum PaymentType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KREDIKARTI_BANKAKARTI = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EFT_HAVALE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KAPIDA_ODEME = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ODEME_ARACISI = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DIGER = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecipientType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataTypes.Enums" +
        "")]
    public enum RecipientType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EFATURA = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EARSIV = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EIRSALIYE = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EIRSALIYEMUKELLEFOLMAYAN = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDOVIZ = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendingType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataTypes.Enums" +
        "")]
    public enum SendingType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ELEKTRONIK = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KAGIT = 2,
    }
}

#pragma warning restore 1591

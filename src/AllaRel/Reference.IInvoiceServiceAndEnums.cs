namespace AllaRel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AllaRel.IInvoiceService")]
    public interface IInvoiceService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/HealthCheck", ReplyAction="http://tempuri.org/IInvoiceService/HealthCheckResponse")]
        System.Threading.Tasks.Task<string> HealthCheckAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendInvoice", ReplyAction="http://tempuri.org/IInvoiceService/SendInvoiceResponse")]
        System.Threading.Tasks.Task<SendInvoiceResponse> SendInvoiceAsync(SendInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendInvoiceApi", ReplyAction="http://tempuri.org/IInvoiceService/SendInvoiceApiResponse")]
        System.Threading.Tasks.Task<SendInvoiceResponse> SendInvoiceApiAsync(SendInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendInvoiceXml", ReplyAction="http://tempuri.org/IInvoiceService/SendInvoiceXmlResponse")]
        System.Threading.Tasks.Task<SendInvoiceXmlResponse> SendInvoiceXmlAsync(SendInvoiceXmlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendInvoiceXmlWithoutInvoiceNumber", ReplyAction="http://tempuri.org/IInvoiceService/SendInvoiceXmlWithoutInvoiceNumberRespo" +
            "nse")]
        System.Threading.Tasks.Task<SendInvoiceXmlWithoutInvoiceNumberResponse> SendInvoiceXmlWithoutInvoiceNumberAsync(SendInvoiceXmlWithoutInvoiceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendCurrencyInvoice", ReplyAction="http://tempuri.org/IInvoiceService/SendCurrencyInvoiceResponse")]
        System.Threading.Tasks.Task<SendInvoiceResponse> SendCurrencyInvoiceAsync(SendCurrencyInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendCurrencyInvoiceApi", ReplyAction="http://tempuri.org/IInvoiceService/SendCurrencyInvoiceApiResponse")]
        System.Threading.Tasks.Task<SendInvoiceResponse> SendCurrencyInvoiceApiAsync(SendCurrencyInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendInsurance", ReplyAction="http://tempuri.org/IInvoiceService/SendInsuranceResponse")]
        System.Threading.Tasks.Task<SendInsuranceResponse> SendInsuranceAsync(SendInsuranceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendArchiveInvoice", ReplyAction="http://tempuri.org/IInvoiceService/SendArchiveInvoiceResponse")]
        System.Threading.Tasks.Task<SendArchiveInvoiceResponse> SendArchiveInvoiceAsync(SendArchiveInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendArchiveInvoiceApi", ReplyAction="http://tempuri.org/IInvoiceService/SendArchiveInvoiceApiResponse")]
        System.Threading.Tasks.Task<SendArchiveInvoiceResponse> SendArchiveInvoiceApiAsync(SendArchiveInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendArchiveInvoiceXml", ReplyAction="http://tempuri.org/IInvoiceService/SendArchiveInvoiceXmlResponse")]
        System.Threading.Tasks.Task<SendArchiveInvoiceXmlResponse> SendArchiveInvoiceXmlAsync(SendArchiveInvoiceXmlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendArchiveInvoiceXmlWithoutInvoiceNumber", ReplyAction="http://tempuri.org/IInvoiceService/SendArchiveInvoiceXmlWithoutInvoiceNumberRe" +
            "sponse")]
        System.Threading.Tasks.Task<SendArchiveInvoiceXmlWithoutInvoiceNumberResponse> SendArchiveInvoiceXmlWithoutInvoiceNumberAsync(SendArchiveInvoiceXmlWithoutInvoiceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendInvoiceReply", ReplyAction="http://tempuri.org/IInvoiceService/SendInvoiceReplyResponse")]
        System.Threading.Tasks.Task<SendInvoiceReplyResponse> SendInvoiceReplyAsync(SendInvoiceReplyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/UpdateInvoiceState", ReplyAction="http://tempuri.org/IInvoiceService/UpdateInvoiceStateResponse")]
        System.Threading.Tasks.Task<UpdateInvoiceStateResponse> UpdateInvoiceStateAsync(UpdateInvoiceStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/DirectInvoice", ReplyAction="http://tempuri.org/IInvoiceService/DirectInvoiceResponse")]
        System.Threading.Tasks.Task<DirectInvoiceResponse> DirectInvoiceAsync(DirectInvoiceRequest request);
        
        // The synchronous form, as svcutil --sync emits it: Mono's WCF client cannot call Task-based operations.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchInvoice", ReplyAction="http://tempuri.org/IInvoiceService/SearchInvoiceResponse")]
        SearchInvoiceResponse SearchInvoice(SearchInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchInvoice", ReplyAction="http://tempuri.org/IInvoiceService/SearchInvoiceResponse")]
        System.Threading.Tasks.Task<SearchInvoiceResponse> SearchInvoiceAsync(SearchInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchAllInvoice", ReplyAction="http://tempuri.org/IInvoiceService/SearchAllInvoiceResponse")]
        System.Threading.Tasks.Task<SearchAllInvoiceResponse> SearchAllInvoiceAsync(SearchAllInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchExternalInvoice", ReplyAction="http://tempuri.org/IInvoiceService/SearchExternalInvoiceResponse")]
        System.Threading.Tasks.Task<SearchExternalInvoiceResponse> SearchExternalInvoiceAsync(SearchExternalInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchArchiveInvoice", ReplyAction="http://tempuri.org/IInvoiceService/SearchArchiveInvoiceResponse")]
        System.Threading.Tasks.Task<SearchArchiveInvoiceResponse> SearchArchiveInvoiceAsync(SearchArchiveInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/ArchiveInvoice", ReplyAction="http://tempuri.org/IInvoiceService/ArchiveInvoiceResponse")]
        System.Threading.Tasks.Task<ArchiveInvoiceResponse> ArchiveInvoiceAsync(ArchiveInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/DeArchiveInvoice", ReplyAction="http://tempuri.org/IInvoiceService/DeArchiveInvoiceResponse")]
        System.Threading.Tasks.Task<DeArchiveInvoiceResponse> DeArchiveInvoiceAsync(DeArchiveInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/CancelArchiveInvoice", ReplyAction="http://tempuri.org/IInvoiceService/CancelArchiveInvoiceResponse")]
        System.Threading.Tasks.Task<CancelArchiveInvoiceResponse> CancelArchiveInvoiceAsync(CancelArchiveInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/ContestArchiveInvoice", ReplyAction="http://tempuri.org/IInvoiceService/ContestArchiveInvoiceResponse")]
        System.Threading.Tasks.Task<ContestArchiveInvoiceResponse> ContestArchiveInvoiceAsync(ContestArchiveInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/CancelInsurance", ReplyAction="http://tempuri.org/IInvoiceService/CancelInsuranceResponse")]
        System.Threading.Tasks.Task<CancelInsuranceResponse> CancelInsuranceAsync(CancelInsuranceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendArchiveInvoiceReport", ReplyAction="http://tempuri.org/IInvoiceService/SendArchiveInvoiceReportResponse")]
        System.Threading.Tasks.Task<SendArchiveInvoiceReportResponse> SendArchiveInvoiceReportAsync(SendArchiveInvoiceReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchArchiveInvoiceReport", ReplyAction="http://tempuri.org/IInvoiceService/SearchArchiveInvoiceReportResponse")]
        System.Threading.Tasks.Task<SearchArchiveInvoiceReportResponse> SearchArchiveInvoiceReportAsync(SearchArchiveInvoiceReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendArchiveInvoiceMail", ReplyAction="http://tempuri.org/IInvoiceService/SendArchiveInvoiceMailResponse")]
        System.Threading.Tasks.Task<SendArchiveInvoiceMailResponse> SendArchiveInvoiceMailAsync(SendArchiveInvoiceMailRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/GetEttnList", ReplyAction="http://tempuri.org/IInvoiceService/GetEttnListResponse")]
        System.Threading.Tasks.Task<GetEttnListResponse> GetEttnListAsync(SearchAllInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/GetAbbreviationReport", ReplyAction="http://tempuri.org/IInvoiceService/GetAbbreviationReportResponse")]
        System.Threading.Tasks.Task<GetAbbreviationReportResponse> GetAbbreviationReportAsync(GetAbbreviationReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/GetAbbreviationDetailReport", ReplyAction="http://tempuri.org/IInvoiceService/GetAbbreviationDetailReportResponse")]
        System.Threading.Tasks.Task<GetAbbreviationDetailReportResponse> GetAbbreviationDetailReportAsync(GetAbbreviationDetailReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/CreateReturnReceipt", ReplyAction="http://tempuri.org/IInvoiceService/CreateReturnReceiptResponse")]
        System.Threading.Tasks.Task<CreateReturnReceiptResponse> CreateReturnReceiptAsync(CreateReturnReceiptRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendDespatchAdvice", ReplyAction="http://tempuri.org/IInvoiceService/SendDespatchAdviceResponse")]
        System.Threading.Tasks.Task<SendDespatchAdviceResponse> SendDespatchAdviceAsync(SendDespatchAdviceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendDespatchAdviceXml", ReplyAction="http://tempuri.org/IInvoiceService/SendDespatchAdviceXmlResponse")]
        System.Threading.Tasks.Task<SendDespatchAdviceXmlResponse> SendDespatchAdviceXmlAsync(SendDespatchAdviceXmlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendDespatchAdviceXmlWithoutDespatchAdviceNumb" +
            "er", ReplyAction="http://tempuri.org/IInvoiceService/SendDespatchAdviceXmlWithoutDespatchAdviceNumb" +
            "erResponse")]
        System.Threading.Tasks.Task<SendDespatchAdviceXmlWithoutDespatchAdviceNumberResponse> SendDespatchAdviceXmlWithoutDespatchAdviceNumberAsync(SendDespatchAdviceXmlWithoutDespatchAdviceNumberRequest request);
        
        // The synchronous form, as svcutil --sync emits it: Mono's WCF client cannot call Task-based operations.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchDespatchAdvice", ReplyAction="http://tempuri.org/IInvoiceService/SearchDespatchAdviceResponse")]
        SearchDespatchAdviceResponse SearchDespatchAdvice(SearchDespatchAdviceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchDespatchAdvice", ReplyAction="http://tempuri.org/IInvoiceService/SearchDespatchAdviceResponse")]
        System.Threading.Tasks.Task<SearchDespatchAdviceResponse> SearchDespatchAdviceAsync(SearchDespatchAdviceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendReceiptAdvice", ReplyAction="http://tempuri.org/IInvoiceService/SendReceiptAdviceResponse")]
        System.Threading.Tasks.Task<SendReceiptAdviceResponse> SendReceiptAdviceAsync(SendReceiptAdviceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendReceiptAdviceXml", ReplyAction="http://tempuri.org/IInvoiceService/SendReceiptAdviceXmlResponse")]
        System.Threading.Tasks.Task<SendReceiptAdviceXmlResponse> SendReceiptAdviceXmlAsync(SendReceiptAdviceXmlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendReceiptAdviceXmlWithoutReceiptAdviceNumb" +
            "er", ReplyAction="http://tempuri.org/IInvoiceService/SendReceiptAdviceXmlWithoutReceiptAdviceNumb" +
            "erResponse")]
        System.Threading.Tasks.Task<SendReceiptAdviceXmlWithoutReceiptAdviceNumberResponse> SendReceiptAdviceXmlWithoutReceiptAdviceNumberAsync(SendReceiptAdviceXmlWithoutReceiptAdviceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchReceiptAdvice", ReplyAction="http://tempuri.org/IInvoiceService/SearchReceiptAdviceResponse")]
        System.Threading.Tasks.Task<SearchReceiptAdviceResponse> SearchReceiptAdviceAsync(SearchReceiptAdviceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendESMM", ReplyAction="http://tempuri.org/IInvoiceService/SendESMMResponse")]
        System.Threading.Tasks.Task<SendESMMResponse> SendESMMAsync(SendESMMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SendESMMXml", ReplyAction="http://tempuri.org/IInvoiceService/SendESMMXmlResponse")]
        System.Threading.Tasks.Task<SendESMMXmlResponse> SendESMMXmlAsync(SendESMMXmlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchESMM", ReplyAction="http://tempuri.org/IInvoiceService/SearchESMMResponse")]
        System.Threading.Tasks.Task<SearchESMMResponse> SearchESMMAsync(SearchESMMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/CancelESMM", ReplyAction="http://tempuri.org/IInvoiceService/CancelESMMResponse")]
        System.Threading.Tasks.Task<CancelESMMResponse> CancelESMMAsync(CancelESMMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/GetCompanyBalance", ReplyAction="http://tempuri.org/IInvoiceService/GetCompanyBalanceResponse")]
        System.Threading.Tasks.Task<GetBalanceResponse> GetCompanyBalanceAsync(GetBalanceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/GetCompanyVendor", ReplyAction="http://tempuri.org/IInvoiceService/GetCompanyVendorResponse")]
        System.Threading.Tasks.Task<GetVendorResponse> GetCompanyVendorAsync(GetVendorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/GetCompany", ReplyAction="http://tempuri.org/IInvoiceService/GetCompanyResponse")]
        System.Threading.Tasks.Task<GetCompanyApiResponse> GetCompanyAsync(GetCompanyApiRequest request);
        
        // The synchronous form, as svcutil --sync emits it: Mono's WCF client cannot call Task-based operations.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/ValidateUserCompany", ReplyAction="http://tempuri.org/IInvoiceService/ValidateUserCompanyResponse")]
        ValidateUserCompanyResponse ValidateUserCompany(ValidateUserCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/ValidateUserCompany", ReplyAction="http://tempuri.org/IInvoiceService/ValidateUserCompanyResponse")]
        System.Threading.Tasks.Task<ValidateUserCompanyResponse> ValidateUserCompanyAsync(ValidateUserCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/GetDocumentViewerLink", ReplyAction="http://tempuri.org/IInvoiceService/GetDocumentViewerLinkResponse")]
        System.Threading.Tasks.Task<DocumentViewerLinkResponse> GetDocumentViewerLinkAsync(DocumentViewerLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/SearchInsurance", ReplyAction="http://tempuri.org/IInvoiceService/SearchInsuranceResponse")]
        System.Threading.Tasks.Task<SearchInsuranceResponse> SearchInsuranceAsync(SearchInsuranceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInvoiceService/CreateReturnInvoice", ReplyAction="http://tempuri.org/IInvoiceService/CreateReturnInvoiceResponse")]
        System.Threading.Tasks.Task<CreateReturnInvoiceResponse> CreateReturnInvoiceAsync(CreateReturnInvoiceRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InsuranceType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum InsuranceType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SIGORTAKOMISYONGIDERBELGESI = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceDetailStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum InvoiceDetailStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zarflanmadi = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zarf_Kuyruga_Eklendi = 1000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zarf_Isleniyor = 1100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zip_Dosyasi_Degil = 1110,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZarfId_Uzunlugu_Gecersiz = 1111,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zarf_Arsivden_Kopyalanamadi = 1120,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zip_Acilamadi = 1130,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zip_Bir_Dosya_Icermeli = 1131,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XML_Dosyasi_Degil = 1132,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zarf_ID_Ve_XML_Dosyasinin_Adi_Ayni_Olmali = 1133,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dokuman_Ayristirilamadi = 1140,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zarf_ID_Yok = 1141,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zarf_ID_VE_Zip_Dosyasi_Adi_Ayni_Olmali = 1142,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gecersiz_Versiyon = 1143,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Schematron_Kontrol_Sonucu_Hatali = 1150,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xml_Sema_Kontrolundan_Gecemedi = 1160,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Imza_Sahibi_TCKN_VKN_Alinamadi = 1161,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Imza_Kaydedilemedi = 1162,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gonderilen_Zarf_Kayitli_bir_Fatura_Icermelidir = 1163,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gonderilen_Zarf_Kayitli_bir_Belge_Icermektedir = 1164,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Yetki_Kontrol_Edilemedi = 1170,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gonderici_Birim_Yetkisi_Yok = 1171,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Posta_Kutusu_Yetkisi_Yok = 1172,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Islem_Yetkisi_Yok = 1173,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fatura_Islem_Yetkisi_Yok = 1174,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Imza_Yetkisi_Kontrol_Edilemedi = 1175,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Imza_Sahibi_Yetkisi = 1176,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gecersiz_Imza = 1177,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Adres_Kontrol_Edilemedi = 1180,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Adres_Bulunamadi = 1181,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kullanici_Eklenemedi = 1182,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kullanici_Silinemedi = 1183,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sistem_Yaniti_Hazirlanamadi = 1190,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sistem_Hatasi = 1195,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zarf_Basariyla_Islendi = 1200,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dokuman_Bulunan_Adrese_Gonderilemedi = 1210,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dokuman_Gonderimi_Basarisiz_Tekrar_Gonderme_Sonlandi = 1215,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hedeften_Sistem_Yaniti_Gelmedi = 1220,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hedeften_Sistem_Yaniti_Basarisiz_Geldi = 1230,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fatura_Iptale_Konu_Edildi = 1235,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Basariyla_Tamamlandi = 1300,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceDirectionType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum InvoiceDirectionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Incoming = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Outgoing = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceDocumentType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.Enums")]
    public enum InvoiceDocumentType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EInvoice = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EArchiveInvoice = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMM = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Despatch = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ESMM = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceResponseType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum InvoiceResponseType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KABUL = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RED = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceStatus", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum InvoiceStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Onay_Bekliyor = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Onaylandi = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reddedildi = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Onay_Akisinda = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Iade_Edildi = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gonderildi = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ziplendi = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gibe_Iletildi = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Imza_Bekliyor = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gib_Tarafinda_Hata_Olustu = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sistem_Hatasi = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Alici_Kabul_Etti = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Alici_Reddetti = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Alici_Iade_Etti = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Otomatik_Onaylandi = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Otomatik_Alici_Kabul_Etti = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Uygulama_Yaniti_Yollaniyor = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Uygulama_Yaniti_Hata_Aldi = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Irsaliye_Yaniti_Yollaniyor = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Irsaliye_Yaniti_Hata_Aldi = 42,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceType", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum InvoiceType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SATIS = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IADE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ISTISNA = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TEVKIFAT = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OZELMATRAH = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IHRACKAYITLI = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SGK = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KOMISYONCU = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TEVKIFATIADE = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KONAKLAMAVERGISI = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HKSSATIS = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HKSKOMISYONCU = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SARJ = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SARJANLIK = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TEKNOLOJIDESTEK = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YTBSATIS = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YTBISTISNA = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YTBIADE = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YTBTEVKIFAT = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YTBTEVKIFATIADE = 23,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PaymentChannel", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public enum PaymentChannel : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommercialBanking = 1,
    }
}

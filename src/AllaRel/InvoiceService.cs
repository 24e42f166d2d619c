namespace AllaRel {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceReportResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendArchiveInvoiceReportResponse : AllaRel.BaseResponse {
        
        private string ArchiveInvoiceReportGroupNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveInvoiceReportGroupNumber {
            get {
                return this.ArchiveInvoiceReportGroupNumberField;
            }
            set {
                this.ArchiveInvoiceReportGroupNumberField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchArchiveInvoiceReportResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchArchiveInvoiceReportResponse : AllaRel.BaseResponse {
        
        private AllaRel.ArchiveInvoiceReport[] ArchiveInvoiceReportListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ArchiveInvoiceReport[] ArchiveInvoiceReportList {
            get {
                return this.ArchiveInvoiceReportListField;
            }
            set {
                this.ArchiveInvoiceReportListField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendArchiveInvoiceMailResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendArchiveInvoiceMailResponse : AllaRel.BaseResponse {
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEttnListResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetEttnListResponse : AllaRel.BaseResponse {
        
        private int CountField;
        
        private string[] EttnListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count {
            get {
                return this.CountField;
            }
            set {
                this.CountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] EttnList {
            get {
                return this.EttnListField;
            }
            set {
                this.EttnListField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAbbreviationReportResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetAbbreviationReportResponse : AllaRel.BaseResponse {
        
        private AllaRel.AbbreviationReport[] ReportsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AbbreviationReport[] Reports {
            get {
                return this.ReportsField;
            }
            set {
                this.ReportsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAbbreviationDetailReportResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetAbbreviationDetailReportResponse : AllaRel.BaseResponse {
        
        private AllaRel.AbbreviationDetailReport[] ReportsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.AbbreviationDetailReport[] Reports {
            get {
                return this.ReportsField;
            }
            set {
                this.ReportsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateReturnReceiptResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CreateReturnReceiptResponse : AllaRel.BaseResponse {
        
        private byte[] PdfFileField;
        
        private byte[] ReturnReceiptHtmlField;
        
        private string ReturnReceiptNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] PdfFile {
            get {
                return this.PdfFileField;
            }
            set {
                this.PdfFileField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ReturnReceiptHtml {
            get {
                return this.ReturnReceiptHtmlField;
            }
            set {
                this.ReturnReceiptHtmlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnReceiptNumber {
            get {
                return this.ReturnReceiptNumberField;
            }
            set {
                this.ReturnReceiptNumberField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendDespatchAdviceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendDespatchAdviceResponse : AllaRel.BaseResponse {
        
        private AllaRel.DespatchAdviceReturn[] DespatchAdvicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.DespatchAdviceReturn[] DespatchAdvices {
            get {
                return this.DespatchAdvicesField;
            }
            set {
                this.DespatchAdvicesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendDespatchAdviceXmlResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendDespatchAdviceXmlResponse : AllaRel.BaseResponse {
        
        private AllaRel.DespatchAdviceReturn[] DespatchAdvicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.DespatchAdviceReturn[] DespatchAdvices {
            get {
                return this.DespatchAdvicesField;
            }
            set {
                this.DespatchAdvicesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendDespatchAdviceXmlWithoutDespatchAdviceNumberResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendDespatchAdviceXmlWithoutDespatchAdviceNumberResponse : AllaRel.BaseResponse {
        
        private AllaRel.DespatchAdviceReturn[] DespatchAdvicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.DespatchAdviceReturn[] DespatchAdvices {
            get {
                return this.DespatchAdvicesField;
            }
            set {
                this.DespatchAdvicesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchDespatchAdviceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchDespatchAdviceResponse : AllaRel.BaseResponse {
        
        private AllaRel.DespatchAdvice[] DespatchAdvicesField;
        
        private AllaRel.PaginationInfoResponse PagingResponseField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.DespatchAdvice[] DespatchAdvices {
            get {
                return this.DespatchAdvicesField;
            }
            set {
                this.DespatchAdvicesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.PaginationInfoResponse PagingResponse {
            get {
                return this.PagingResponseField;
            }
            set {
                this.PagingResponseField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendReceiptAdviceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendReceiptAdviceResponse : AllaRel.BaseResponse {
        
        private AllaRel.ReceiptAdviceReturn[] ReceiptAdvicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReceiptAdviceReturn[] ReceiptAdvices {
            get {
                return this.ReceiptAdvicesField;
            }
            set {
                this.ReceiptAdvicesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendReceiptAdviceXmlResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendReceiptAdviceXmlResponse : AllaRel.BaseResponse {
        
        private AllaRel.ReceiptAdviceReturn[] ReceiptAdvicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReceiptAdviceReturn[] ReceiptAdvices {
            get {
                return this.ReceiptAdvicesField;
            }
            set {
                this.ReceiptAdvicesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendReceiptAdviceXmlWithoutReceiptAdviceNumberResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendReceiptAdviceXmlWithoutReceiptAdviceNumberResponse : AllaRel.BaseResponse {
        
        private AllaRel.ReceiptAdviceReturn[] ReceiptAdvicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReceiptAdviceReturn[] ReceiptAdvices {
            get {
                return this.ReceiptAdvicesField;
            }
            set {
                this.ReceiptAdvicesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchReceiptAdviceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchReceiptAdviceResponse : AllaRel.BaseResponse {
        
        private AllaRel.PaginationInfoResponse PagingResponseField;
        
        private AllaRel.ReceiptAdvice[] ReceiptAdvicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.PaginationInfoResponse PagingResponse {
            get {
                return this.PagingResponseField;
            }
            set {
                this.PagingResponseField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReceiptAdvice[] ReceiptAdvices {
            get {
                return this.ReceiptAdvicesField;
            }
            set {
                this.ReceiptAdvicesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendESMMResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendESMMResponse : AllaRel.BaseResponse {
        
        private string DocumentNumberField;
        
        private string EttnField;
        
        private string ExternalESMMCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentNumber {
            get {
                return this.DocumentNumberField;
            }
            set {
                this.DocumentNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalESMMCode {
            get {
                return this.ExternalESMMCodeField;
            }
            set {
                this.ExternalESMMCodeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendESMMXmlResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendESMMXmlResponse : AllaRel.BaseResponse {
        
        private string DocumentNumberField;
        
        private string EttnField;
        
        private string ExternalESMMCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentNumber {
            get {
                return this.DocumentNumberField;
            }
            set {
                this.DocumentNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalESMMCode {
            get {
                return this.ExternalESMMCodeField;
            }
            set {
                this.ExternalESMMCodeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchESMMResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchESMMResponse : AllaRel.BaseResponse {
        
        private AllaRel.ESMM[] ESMMField;
        
        private AllaRel.PaginationInfoResponse PagingResponseField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ESMM[] ESMM {
            get {
                return this.ESMMField;
            }
            set {
                this.ESMMField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.PaginationInfoResponse PagingResponse {
            get {
                return this.PagingResponseField;
            }
            set {
                this.PagingResponseField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CancelESMMResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CancelESMMResponse : AllaRel.BaseResponse {
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetBalanceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetBalanceResponse : AllaRel.BaseResponse {
        
        private int BalanceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Balance {
            get {
                return this.BalanceField;
            }
            set {
                this.BalanceField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetVendorResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetVendorResponse : AllaRel.BaseResponse {
        
        private AllaRel.CompanyVendor[] VendorsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.CompanyVendor[] Vendors {
            get {
                return this.VendorsField;
            }
            set {
                this.VendorsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCompanyApiResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class GetCompanyApiResponse : AllaRel.BaseResponse {
        
        private bool BayiMiField;
        
        private string BayiNoField;
        
        private bool EArsivEkleyebilirField;
        
        private string EArsivSeriField;
        
        private string EArsivWebSeriField;
        
        private bool EIrsaliyeEkleyebilirField;
        
        private bool EMMEkleyebilirField;
        
        private string EMMSeriField;
        
        private string EMailField;
        
        private bool ESMMEkleyebilirField;
        
        private string ESMMSeriField;
        
        private bool FaturaKesebilirField;
        
        private string FirmaAdiField;
        
        private decimal IdAliciTipiField;
        
        private decimal IdFaturaPaketField;
        
        private string IrsaliyeSeriField;
        
        private string IrsaliyeYanitiSeriField;
        
        private string SeriField;
        
        private decimal StateField;
        
        private string TelefonField;
        
        private string VknTcknField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BayiMi {
            get {
                return this.BayiMiField;
            }
            set {
                this.BayiMiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BayiNo {
            get {
                return this.BayiNoField;
            }
            set {
                this.BayiNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EArsivEkleyebilir {
            get {
                return this.EArsivEkleyebilirField;
            }
            set {
                this.EArsivEkleyebilirField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EArsivSeri {
            get {
                return this.EArsivSeriField;
            }
            set {
                this.EArsivSeriField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EArsivWebSeri {
            get {
                return this.EArsivWebSeriField;
            }
            set {
                this.EArsivWebSeriField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EIrsaliyeEkleyebilir {
            get {
                return this.EIrsaliyeEkleyebilirField;
            }
            set {
                this.EIrsaliyeEkleyebilirField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EMMEkleyebilir {
            get {
                return this.EMMEkleyebilirField;
            }
            set {
                this.EMMEkleyebilirField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EMMSeri {
            get {
                return this.EMMSeriField;
            }
            set {
                this.EMMSeriField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EMail {
            get {
                return this.EMailField;
            }
            set {
                this.EMailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ESMMEkleyebilir {
            get {
                return this.ESMMEkleyebilirField;
            }
            set {
                this.ESMMEkleyebilirField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ESMMSeri {
            get {
                return this.ESMMSeriField;
            }
            set {
                this.ESMMSeriField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FaturaKesebilir {
            get {
                return this.FaturaKesebilirField;
            }
            set {
                this.FaturaKesebilirField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmaAdi {
            get {
                return this.FirmaAdiField;
            }
            set {
                this.FirmaAdiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdAliciTipi {
            get {
                return this.IdAliciTipiField;
            }
            set {
                this.IdAliciTipiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdFaturaPaket {
            get {
                return this.IdFaturaPaketField;
            }
            set {
                this.IdFaturaPaketField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IrsaliyeSeri {
            get {
                return this.IrsaliyeSeriField;
            }
            set {
                this.IrsaliyeSeriField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IrsaliyeYanitiSeri {
            get {
                return this.IrsaliyeYanitiSeriField;
            }
            set {
                this.IrsaliyeYanitiSeriField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Seri {
            get {
                return this.SeriField;
            }
            set {
                this.SeriField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal State {
            get {
                return this.StateField;
            }
            set {
                this.StateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Telefon {
            get {
                return this.TelefonField;
            }
            set {
                this.TelefonField = value;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateUserCompanyResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ValidateUserCompanyResponse : AllaRel.BaseResponse {
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchInsuranceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SearchInsuranceResponse : AllaRel.BaseResponse {
        
        private AllaRel.SearchInsurance[] InsurancesField;
        
        private AllaRel.PaginationInfoResponse PagingResponseField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.SearchInsurance[] Insurances {
            get {
                return this.InsurancesField;
            }
            set {
                this.InsurancesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.PaginationInfoResponse PagingResponse {
            get {
                return this.PagingResponseField;
            }
            set {
                this.PagingResponseField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateReturnInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CreateReturnInvoiceResponse : AllaRel.BaseResponse {
        
        private AllaRel.ReturnInvoiceItemResult[] ItemsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.ReturnInvoiceItemResult[] Items {
            get {
                return this.ItemsField;
            }
            set {
                this.ItemsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendInvoiceResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class SendInvoiceResponse : AllaRel.BaseResponse {
        
        private AllaRel.InvoiceReturn[] InvoicesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AllaRel.InvoiceReturn[] Invoices {
            get {
                return this.InvoicesField;
            }
            set {
                this.InvoicesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceReturn", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class InvoiceReturn {
        
        private string EttnField;
        
        private string ExternalInvoiceCodeField;
        
        private string InvoiceNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalInvoiceCode {
            get {
                return this.ExternalInvoiceCodeField;
            }
            set {
                this.ExternalInvoiceCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvoiceNumber {
            get {
                return this.InvoiceNumberField;
            }
            set {
                this.InvoiceNumberField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveInvoiceReturn", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ArchiveInvoiceReturn {
        
        private string ArchiveInvoiceNumberField;
        
        private string EttnField;
        
        private string ExternalArchiveInvoiceCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveInvoiceNumber {
            get {
                return this.ArchiveInvoiceNumberField;
            }
            set {
                this.ArchiveInvoiceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ettn {
            get {
                return this.EttnField;
            }
            set {
                this.EttnField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalArchiveInvoiceCode {
            get {
                return this.ExternalArchiveInvoiceCodeField;
            }
            set {
                this.ExternalArchiveInvoiceCodeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PaginationInfoResponse", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class PaginationInfoResponse {
        
        private int PageNumberField;
        
        private int RecordsPerPageField;
        
        private int TotalNumberOfPagesField;
        
        private int TotalNumberOfRecordsField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalNumberOfPages {
            get {
                return this.TotalNumberOfPagesField;
            }
            set {
                this.TotalNumberOfPagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalNumberOfRecords {
            get {
                return this.TotalNumberOfRecordsField;
            }
            set {
                this.TotalNumberOfRecordsField = value;
            }
        }
    }
}

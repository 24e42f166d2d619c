/*
 * Defines the data contracts that carry an ESMM document, its related requests and its party
 * records through a DataContractSerializer exchange, mapping each class and property to a named
 * XML element. Each property here only reads or writes its private backing field, so these objects
 * do no validation, conversion or calculation: what a caller stores is what gets serialized, and
 * what a message holds is what a reader sees. ESMM is the aggregate, holding an ESMMDetail array,
 * a CommonPaymentTransaction, a Receiver, account lists and binary file payloads; the other
 * classes stand alone as flag sets, cancellation and return requests, and party descriptions. No
 * member declares an Order, so each class is written and read in alphabetical member order, which
 * the declarations already follow.
 */
namespace AllaRel {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ESMM", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataModels")]
    public partial class ESMM : object {
        
        /// <summary>
        /// Null means no value was supplied. The DataMember attributes leave EmitDefaultValue at
        /// true, so a null is still written as an element marked nil rather than left out; the same
        /// holds for the Nullable and reference-typed fields throughout these classes.
        /// </summary>
        private System.Nullable<DocumentApprovalStatus> ApprovalStatusField;
        
        /// <summary>
        /// Holds the caller's array itself, and the property hands back that same instance, so
        /// changing an element after assignment changes what is later serialized. A null array and
        /// an empty one produce different output: a nil element versus an empty collection element.
        /// </summary>
        private decimal[] BankAccountListField;
        
        /// <summary>
        /// Nullable requires this and the other status types used below to be value types, so an
        /// unset status can only be expressed through null in these fields.
        /// </summary>
        private System.Nullable<CanceledDocumentReportSendingStatus> CancelReportStatusField;
        
        /// <summary>
        /// Serialized by value as a child element of ESMM. The wrapping element uses ESMM's
        /// contract namespace while the members inside it use CommonPaymentTransaction's own, so
        /// both namespaces must match the service for the nested values to be read. Null means no
        /// transaction is attached.
        /// </summary>
        private CommonPaymentTransaction CommonPaymentTransactionField;
        
        /// <summary>
        /// Not wrapped in Nullable, unlike the status fields, so it can express "no value" only if
        /// CommonPaymentType is a reference type; otherwise an unset field is sent as that type's
        /// default.
        /// </summary>
        private CommonPaymentType CommonPaymentTypeField;
        
        private System.Nullable<ContestedDocumentReportSendingStatus> ContestReportStatusField;
        
        /// <summary>
        /// Nullable, so an unknown creation time stays null instead of falling back to
        /// DateTime.MinValue as IsCommonPaymentDate does.
        /// </summary>
        private System.Nullable<System.DateTime> CreatedDateField;
        
        /// <summary>
        /// Decimal keeps decimal digits exactly, so a rate such as 1.2345 is written and read back
        /// as 1.2345, without the binary rounding a double could introduce.
        /// </summary>
        private System.Nullable<decimal> CrossRateField;
        
        /// <summary>
        /// Free text; nothing in this class checks it against a currency list or relates it to
        /// CrossRate.
        /// </summary>
        private string CurrencyCodeField;
        
        /// <summary>
        /// Holds the line-level amounts. The header totals further down are separate fields that
        /// nothing recomputes: two details with GrossAmount 100 and 50 leave ESMM.GrossAmount at
        /// whatever the caller stored, not 150.
        /// </summary>
        private ESMMDetail[] DetailListField;
        
        /// <summary>
        /// DocumentDate, CreatedDate and SignatureTime are independent; this class enforces no
        /// ordering among the three.
        /// </summary>
        private System.Nullable<System.DateTime> DocumentDateField;
        
        /// <summary>
        /// DocumentNumber and ExternalDocumentNumber are independent strings; this class checks
        /// neither uniqueness nor format.
        /// </summary>
        private string DocumentNumberField;
        
        /// <summary>
        /// Stored exactly as given. The same concept is named ETTN here and on ESMMCancellation and
        /// ReturnInvoice, but Ettn on CommonPaymentTransaction; XML names are case-sensitive, so
        /// those are distinct element names and renaming either side would break matching.
        /// </summary>
        private string ETTNField;
        
        private string ExternalDocumentNumberField;
        
        /// <summary>
        /// Behaves like BankAccountList: the stored array is the caller's instance, and its
        /// elements are serialized by value in array order.
        /// </summary>
        private FinancialAccount[] FinancialAccountListField;
        
        /// <summary>
        /// Nullable, so "not supplied" (null) and an amount of zero stay distinguishable on the
        /// wire.
        /// </summary>
        private System.Nullable<decimal> GrossAmountField;
        
        /// <summary>
        /// A plain bool. The serializer does not run constructors when reading, so a missing
        /// element leaves false, which cannot be told apart from an explicit false.
        /// </summary>
        private bool IsCommonPaymentField;
        
        /// <summary>
        /// Not Nullable: an unset value is DateTime.MinValue and is serialized like a real date, so
        /// a reader cannot tell "no date" from that value. IsCommonPayment does not control whether
        /// this value is sent.
        /// </summary>
        private System.DateTime IsCommonPaymentDateField;
        
        /// <summary>
        /// A string kept next to the typed CommonPaymentType field; nothing here keeps the two in
        /// step.
        /// </summary>
        private string IsCommonPaymentTypeField;
        
        /// <summary>
        /// Plain bool that defaults to false and behaves on a missing element the same way as
        /// IsCommonPayment.
        /// </summary>
        private bool IsPreparedForKDVTahakkukField;
        
        /// <summary>
        /// The Kdv and Tvkf values are strings rather than numbers, so this class does no parsing,
        /// rounding or culture formatting on them; callers decide the text format.
        /// </summary>
        private string Kdv1Field;
        
        private string Kdv10Field;
        
        private string Kdv18Field;
        
        private string Kdv20Field;
        
        private string Kdv8Field;
        
        /// <summary>
        /// Free text with no length limit set in this class.
        /// </summary>
        private string NoteField;
        
        /// <summary>
        /// Like the other Nullable decimal amounts, null and zero serialize differently.
        /// </summary>
        private System.Nullable<decimal> PayableAmountField;
        
        /// <summary>
        /// The whole file content is held in memory. In XML the bytes travel as base64 text, about
        /// four characters for every three bytes, so a 3 MB file adds roughly 4 MB to the message.
        /// </summary>
        private byte[] PdfFileField;
        
        /// <summary>
        /// Receiver and ReceiverVkntckn are separate members; setting one does not fill or check
        /// the other.
        /// </summary>
        private AddressBookEntry ReceiverField;
        
        private string ReceiverVkntcknField;
        
        private System.Nullable<DocumentReportSendingStatus> ReportStatusField;
        
        private System.Nullable<DocumentSendingStatus> SendingStatusField;
        
        private System.Nullable<System.DateTime> SignatureTimeField;
        
        private System.Nullable<DocumentStatus> StatusField;
        
        /// <summary>
        /// The six totals are independent Nullable decimals. None is derived from another or from
        /// DetailList, and no total is checked against another before sending.
        /// </summary>
        private System.Nullable<decimal> TotalAmountField;
        
        private System.Nullable<decimal> TotalCollectedVatAmountField;
        
        private System.Nullable<decimal> TotalStoppageAmountField;
        
        private System.Nullable<decimal> TotalTaxAmountField;
        
        private System.Nullable<decimal> TotalVatAmountField;
        
        private System.Nullable<decimal> TotalWitholdingAmountField;
        
        /// <summary>
        /// Each Tvkf field is independent; filling one does not clear or constrain the others.
        /// </summary>
        private string Tvkf20Field;
        
        private string Tvkf30Field;
        
        private string Tvkf40Field;
        
        private string Tvkf50Field;
        
        private string Tvkf60Field;
        
        private string Tvkf70Field;
        
        private string Tvkf80Field;
        
        private string Tvkf90Field;
        
        /// <summary>
        /// XmlFile and XsltFile are separate byte arrays; this class neither applies the XSLT nor
        /// checks that the XML is well formed.
        /// </summary>
        private byte[] XmlFileField;
        
        private byte[] XsltFileField;
        
        /// <summary>
        /// With no arguments the attribute uses the property name as the element name and leaves
        /// IsRequired false, so a message without ApprovalStatus is read with this property null
        /// rather than failing. Renaming any property in these classes changes its element name and
        /// breaks matching with the service unless a Name argument keeps the old one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<DocumentApprovalStatus> ApprovalStatus {
            get {
                // The serializer reads and writes through these accessors, not the field directly;
                // because they do no other work, the field and the serialized value match exactly.
                return this.ApprovalStatusField;
            }
            set {
                this.ApprovalStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal[] BankAccountList {
            get {
                // Returns the stored array, not a copy.
                return this.BankAccountListField;
            }
            set {
                // Keeps the reference passed in, including null.
                this.BankAccountListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<CanceledDocumentReportSendingStatus> CancelReportStatus {
            get {
                return this.CancelReportStatusField;
            }
            set {
                this.CancelReportStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CommonPaymentTransaction CommonPaymentTransaction {
            get {
                return this.CommonPaymentTransactionField;
            }
            set {
                this.CommonPaymentTransactionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CommonPaymentType CommonPaymentType {
            get {
                return this.CommonPaymentTypeField;
            }
            set {
                this.CommonPaymentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ContestedDocumentReportSendingStatus> ContestReportStatus {
            get {
                return this.ContestReportStatusField;
            }
            set {
                this.ContestReportStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CreatedDate {
            get {
                return this.CreatedDateField;
            }
            set {
                this.CreatedDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> CrossRate {
            get {
                return this.CrossRateField;
            }
            set {
                this.CrossRateField = value;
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
        
        /// <summary>
        /// ESMMDetail entries are written in array order, so the order of the details is kept on a
        /// round trip.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ESMMDetail[] DetailList {
            get {
                return this.DetailListField;
            }
            set {
                this.DetailListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DocumentDate {
            get {
                return this.DocumentDateField;
            }
            set {
                this.DocumentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentNumber {
            get {
                return this.DocumentNumberField;
            }
            set {
                this.DocumentNumberField = value;
            }
        }
        
        /// <summary>
        /// In alphabetical order ETTN comes before ExternalDocumentNumber, because uppercase 'T'
        /// has a lower character code than lowercase 'x'.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ETTN {
            get {
                return this.ETTNField;
            }
            set {
                this.ETTNField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalDocumentNumber {
            get {
                return this.ExternalDocumentNumberField;
            }
            set {
                this.ExternalDocumentNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FinancialAccount[] FinancialAccountList {
            get {
                return this.FinancialAccountListField;
            }
            set {
                this.FinancialAccountListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> GrossAmount {
            get {
                return this.GrossAmountField;
            }
            set {
                this.GrossAmountField = value;
            }
        }
        
        /// <summary>
        /// Alphabetical order puts IsCommonPayment, IsCommonPaymentDate and IsCommonPaymentType in
        /// that sequence, then IsPreparedForKDVTahakkuk. A name that is a prefix of a longer one
        /// sorts first.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCommonPayment {
            get {
                return this.IsCommonPaymentField;
            }
            set {
                this.IsCommonPaymentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime IsCommonPaymentDate {
            get {
                return this.IsCommonPaymentDateField;
            }
            set {
                this.IsCommonPaymentDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsCommonPaymentType {
            get {
                return this.IsCommonPaymentTypeField;
            }
            set {
                this.IsCommonPaymentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPreparedForKDVTahakkuk {
            get {
                return this.IsPreparedForKDVTahakkukField;
            }
            set {
                this.IsPreparedForKDVTahakkukField = value;
            }
        }
        
        /// <summary>
        /// Sorting compares characters, not numeric values, so the order is Kdv1, Kdv10, Kdv18,
        /// Kdv20, Kdv8. A new Kdv5 member would therefore be written between Kdv20 and Kdv8, not
        /// right after Kdv1.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Kdv1 {
            get {
                return this.Kdv1Field;
            }
            set {
                this.Kdv1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Kdv10 {
            get {
                return this.Kdv10Field;
            }
            set {
                this.Kdv10Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Kdv18 {
            get {
                return this.Kdv18Field;
            }
            set {
                this.Kdv18Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Kdv20 {
            get {
                return this.Kdv20Field;
            }
            set {
                this.Kdv20Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Kdv8 {
            get {
                return this.Kdv8Field;
            }
            set {
                this.Kdv8Field = value;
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
        public System.Nullable<decimal> PayableAmount {
            get {
                return this.PayableAmountField;
            }
            set {
                this.PayableAmountField = value;
            }
        }
        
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
        public AddressBookEntry Receiver {
            get {
                return this.ReceiverField;
            }
            set {
                this.ReceiverField = value;
            }
        }
        
        /// <summary>
        /// ReceiverVkntckn sorts after Receiver because Receiver is its prefix, and before
        /// ReportStatus because 'c' precedes 'p'.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverVkntckn {
            get {
                return this.ReceiverVkntcknField;
            }
            set {
                this.ReceiverVkntcknField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<DocumentReportSendingStatus> ReportStatus {
            get {
                return this.ReportStatusField;
            }
            set {
                this.ReportStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<DocumentSendingStatus> SendingStatus {
            get {
                return this.SendingStatusField;
            }
            set {
                this.SendingStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> SignatureTime {
            get {
                return this.SignatureTimeField;
            }
            set {
                this.SignatureTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<DocumentStatus> Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        /// <summary>
        /// The totals are ordered by the letter after "Total": Amount, CollectedVat, Stoppage, Tax,
        /// Vat, Witholding. All six precede the Tvkf members because 'o' sorts before 'v'.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalAmount {
            get {
                return this.TotalAmountField;
            }
            set {
                this.TotalAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalCollectedVatAmount {
            get {
                return this.TotalCollectedVatAmountField;
            }
            set {
                this.TotalCollectedVatAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalStoppageAmount {
            get {
                return this.TotalStoppageAmountField;
            }
            set {
                this.TotalStoppageAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalTaxAmount {
            get {
                return this.TotalTaxAmountField;
            }
            set {
                this.TotalTaxAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalVatAmount {
            get {
                return this.TotalVatAmountField;
            }
            set {
                this.TotalVatAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalWitholdingAmount {
            get {
                return this.TotalWitholdingAmountField;
            }
            set {
                this.TotalWitholdingAmountField = value;
            }
        }
        
        /// <summary>
        /// Tvkf20 through Tvkf90 all have two-digit suffixes, so character order and numeric order
        /// agree here, unlike in the Kdv group.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tvkf20 {
            get {
                return this.Tvkf20Field;
            }
            set {
                this.Tvkf20Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tvkf30 {
            get {
                return this.Tvkf30Field;
            }
            set {
                this.Tvkf30Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tvkf40 {
            get {
                return this.Tvkf40Field;
            }
            set {
                this.Tvkf40Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tvkf50 {
            get {
                return this.Tvkf50Field;
            }
            set {
                this.Tvkf50Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tvkf60 {
            get {
                return this.Tvkf60Field;
            }
            set {
                this.Tvkf60Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tvkf70 {
            get {
                return this.Tvkf70Field;
            }
            set {
                this.Tvkf70Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tvkf80 {
            get {
                return this.Tvkf80Field;
            }
            set {
                this.Tvkf80Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tvkf90 {
            get {
                return this.Tvkf90Field;
            }
            set {
                this.Tvkf90Field = value;
            }
        }
        
        /// <summary>
        /// XmlFile is written before XsltFile because 'm' precedes 's'.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] XmlFile {
            get {
                return this.XmlFileField;
            }
            set {
                this.XmlFileField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] XsltFile {
            get {
                return this.XsltFileField;
            }
            set {
                this.XsltFileField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommonPaymentTransaction", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class CommonPaymentTransaction : object {
        
        /// <summary>
        /// Stored as given; this class neither computes nor checks any hash.
        /// </summary>
        private string CodeForHashField;
        
        /// <summary>
        /// Its element name differs from ESMM's ETTN only by case, and XML treats that as a
        /// different element.
        /// </summary>
        private string EttnField;
        
        /// <summary>
        /// Non-nullable decimal: when the element is missing the field stays 0, and an unset value
        /// is always written as 0. Zero therefore cannot mean "unknown" apart from an explicit
        /// zero. The Id fields below behave the same way.
        /// </summary>
        private decimal FaturaTipiField;
        
        /// <summary>
        /// Identifiers are held as decimal. A value such as 12345 round-trips exactly, but nothing
        /// here stops a fractional value such as 12.5 from being stored and sent.
        /// </summary>
        private decimal IdCommonTransactionField;
        
        private decimal IdCompanyField;
        
        private decimal IdFaturaField;
        
        /// <summary>
        /// Defaults to false, both on a new instance and when the element is missing from a
        /// message.
        /// </summary>
        private bool IsPaidField;
        
        /// <summary>
        /// Plain string; no link format or reachability is checked here.
        /// </summary>
        private string OdemeLinkField;
        
        private string OtherTrxCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodeForHash {
            get {
                return this.CodeForHashField;
            }
            set {
                this.CodeForHashField = value;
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
        public decimal FaturaTipi {
            get {
                return this.FaturaTipiField;
            }
            set {
                this.FaturaTipiField = value;
            }
        }
        
        /// <summary>
        /// IdCommonTransaction sorts before IdCompany because, after "IdCom", 'm' precedes 'p'.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdCommonTransaction {
            get {
                return this.IdCommonTransactionField;
            }
            set {
                this.IdCommonTransactionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdCompany {
            get {
                return this.IdCompanyField;
            }
            set {
                this.IdCompanyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal IdFatura {
            get {
                return this.IdFaturaField;
            }
            set {
                this.IdFaturaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPaid {
            get {
                return this.IsPaidField;
            }
            set {
                this.IsPaidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OdemeLink {
            get {
                return this.OdemeLinkField;
            }
            set {
                this.OdemeLinkField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OtherTrxCode {
            get {
                return this.OtherTrxCodeField;
            }
            set {
                this.OtherTrxCodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ESMMDetail", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataModels")]
    public partial class ESMMDetail : object {
        
        /// <summary>
        /// Each detail's amounts are independent Nullable decimals. Nothing here combines NetAmount
        /// and the tax amounts into GrossAmount or PayableAmount.
        /// </summary>
        private System.Nullable<decimal> GrossAmountField;
        
        private System.Nullable<decimal> NetAmountField;
        
        private System.Nullable<decimal> PayableAmountField;
        
        private string ProductDescriptionField;
        
        private string ProductNameField;
        
        /// <summary>
        /// Stoppage, Vat and Witholding each come as an amount, a rate and a taxable amount, and
        /// none is computed from the others. Setting VatTaxableAmount to 100 and VatTaxRate to 20
        /// leaves VatTaxAmount null until a caller stores a value. The class does not fix whether
        /// rates are percentages or fractions.
        /// </summary>
        private System.Nullable<decimal> StoppageTaxAmountField;
        
        private System.Nullable<decimal> StoppageTaxRateField;
        
        private System.Nullable<decimal> StoppageTaxableAmountField;
        
        /// <summary>
        /// A stored value, not a sum of the stoppage, VAT and witholding amounts.
        /// </summary>
        private System.Nullable<decimal> TotalTaxAmountField;
        
        private System.Nullable<decimal> VatTaxAmountField;
        
        private System.Nullable<decimal> VatTaxRateField;
        
        private System.Nullable<decimal> VatTaxableAmountField;
        
        private System.Nullable<decimal> WitholdingTaxAmountField;
        
        /// <summary>
        /// Free text kept next to the numeric witholding values; it is not checked against
        /// WitholdingTaxRate.
        /// </summary>
        private string WitholdingTaxCodeField;
        
        private System.Nullable<decimal> WitholdingTaxRateField;
        
        private System.Nullable<decimal> WitholdingTaxableAmountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> GrossAmount {
            get {
                return this.GrossAmountField;
            }
            set {
                this.GrossAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> NetAmount {
            get {
                return this.NetAmountField;
            }
            set {
                this.NetAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> PayableAmount {
            get {
                return this.PayableAmountField;
            }
            set {
                this.PayableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductDescription {
            get {
                return this.ProductDescriptionField;
            }
            set {
                this.ProductDescriptionField = value;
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
        
        /// <summary>
        /// Alphabetical order gives StoppageTaxAmount, StoppageTaxRate, StoppageTaxableAmount,
        /// because uppercase 'A' and 'R' sort before lowercase 'a'. The Vat and Witholding triplets
        /// order the same way.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> StoppageTaxAmount {
            get {
                return this.StoppageTaxAmountField;
            }
            set {
                this.StoppageTaxAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> StoppageTaxRate {
            get {
                return this.StoppageTaxRateField;
            }
            set {
                this.StoppageTaxRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> StoppageTaxableAmount {
            get {
                return this.StoppageTaxableAmountField;
            }
            set {
                this.StoppageTaxableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> TotalTaxAmount {
            get {
                return this.TotalTaxAmountField;
            }
            set {
                this.TotalTaxAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> VatTaxAmount {
            get {
                return this.VatTaxAmountField;
            }
            set {
                this.VatTaxAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> VatTaxRate {
            get {
                return this.VatTaxRateField;
            }
            set {
                this.VatTaxRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> VatTaxableAmount {
            get {
                return this.VatTaxableAmountField;
            }
            set {
                this.VatTaxableAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> WitholdingTaxAmount {
            get {
                return this.WitholdingTaxAmountField;
            }
            set {
                this.WitholdingTaxAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WitholdingTaxCode {
            get {
                return this.WitholdingTaxCodeField;
            }
            set {
                this.WitholdingTaxCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> WitholdingTaxRate {
            get {
                return this.WitholdingTaxRateField;
            }
            set {
                this.WitholdingTaxRateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> WitholdingTaxableAmount {
            get {
                return this.WitholdingTaxableAmountField;
            }
            set {
                this.WitholdingTaxableAmountField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ESMMResultSet", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataModels")]
    public partial class ESMMResultSet : object {
        
        /// <summary>
        /// A new instance has all three flags false, and a message missing a flag also reads as
        /// false. The class only carries the flags; what the receiving side does with them is not
        /// decided here.
        /// </summary>
        private bool IsDetailsIncludedField;
        
        private bool IsPDFIncludedField;
        
        private bool IsXMLIncludedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDetailsIncluded {
            get {
                return this.IsDetailsIncludedField;
            }
            set {
                this.IsDetailsIncludedField = value;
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ESMMCancellation", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ESMMCancellation : object {
        
        /// <summary>
        /// Both members are unchecked strings; a null or empty reason is serialized as is.
        /// </summary>
        private string CancellationReasonField;
        
        /// <summary>
        /// Same element name as ESMM's ETTN, but this class's contract namespace differs from
        /// ESMM's, so the two elements are not interchangeable by name alone.
        /// </summary>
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InsuranceResultSet", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model.DataModels")]
    public partial class InsuranceResultSet : object {
        
        /// <summary>
        /// Has the same three flag names as ESMMResultSet plus IsExternalUrlIncluded, but the two
        /// classes share no base type other than object. An instance of one cannot be passed where
        /// the other is expected, so code that fills both must set each one separately.
        /// </summary>
        private bool IsDetailsIncludedField;
        
        private bool IsExternalUrlIncludedField;
        
        private bool IsPDFIncludedField;
        
        private bool IsXMLIncludedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDetailsIncluded {
            get {
                return this.IsDetailsIncludedField;
            }
            set {
                this.IsDetailsIncludedField = value;
            }
        }
        
        /// <summary>
        /// IsExternalUrlIncluded sorts between IsDetailsIncluded and IsPDFIncluded ('E' lies
        /// between 'D' and 'P').
        /// </summary>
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReturnInvoice", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ReturnInvoice : object {
        
        /// <summary>
        /// Same shape as ESMMCancellation, an ETTN plus a text reason, but a distinct contract
        /// name, so the serializer never reads one as the other.
        /// </summary>
        private string ETTNField;
        
        private string ReasonField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ETTN {
            get {
                return this.ETTNField;
            }
            set {
                this.ETTNField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reason {
            get {
                return this.ReasonField;
            }
            set {
                this.ReasonField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExportAddressBookEntry", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class ExportAddressBookEntry : object {
        
        /// <summary>
        /// Each address part is a separate string; nothing here joins them into one address line or
        /// checks their format.
        /// </summary>
        private string BoulevardAveneuStreetNameField;
        
        private string BuildingNumberField;
        
        private string CityNameField;
        
        private string CountryNameField;
        
        private string ExternalReceiverCodeField;
        
        private string OfficialReceiverNameField;
        
        private string PostalCodeField;
        
        private string ReceiverNameField;
        
        private string ReceiverTaxCodeField;
        
        /// <summary>
        /// Not Nullable, so unless ReceiverType is a reference type, an unset value is sent as that
        /// type's default rather than omitted.
        /// </summary>
        private ReceiverType ReceiverTypeField;
        
        private string TownNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BoulevardAveneuStreetName {
            get {
                return this.BoulevardAveneuStreetNameField;
            }
            set {
                this.BoulevardAveneuStreetNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BuildingNumber {
            get {
                return this.BuildingNumberField;
            }
            set {
                this.BuildingNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CityName {
            get {
                return this.CityNameField;
            }
            set {
                this.CityNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CountryName {
            get {
                return this.CountryNameField;
            }
            set {
                this.CountryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalReceiverCode {
            get {
                return this.ExternalReceiverCodeField;
            }
            set {
                this.ExternalReceiverCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficialReceiverName {
            get {
                return this.OfficialReceiverNameField;
            }
            set {
                this.OfficialReceiverNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PostalCode {
            get {
                return this.PostalCodeField;
            }
            set {
                this.PostalCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverName {
            get {
                return this.ReceiverNameField;
            }
            set {
                this.ReceiverNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReceiverTaxCode {
            get {
                return this.ReceiverTaxCodeField;
            }
            set {
                this.ReceiverTaxCodeField = value;
            }
        }
        
        /// <summary>
        /// ReceiverTaxCode sorts before ReceiverType because, after "ReceiverT", 'a' precedes 'y'.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReceiverType ReceiverType {
            get {
                return this.ReceiverTypeField;
            }
            set {
                this.ReceiverTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TownName {
            get {
                return this.TownNameField;
            }
            set {
                this.TownNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublicReceiver", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class PublicReceiver : object {
        
        /// <summary>
        /// The city is held as a decimal while the country is a string. A city value such as 7 is
        /// written as 7, and an unset one is written as 0 rather than left out.
        /// </summary>
        private decimal PublicReceiverCityField;
        
        private string PublicReceiverCountryField;
        
        private string PublicReceiverTitleField;
        
        /// <summary>
        /// Plain string with no format check in this class.
        /// </summary>
        private string PublicReceiverVknField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PublicReceiverCity {
            get {
                return this.PublicReceiverCityField;
            }
            set {
                this.PublicReceiverCityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PublicReceiverCountry {
            get {
                return this.PublicReceiverCountryField;
            }
            set {
                this.PublicReceiverCountryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PublicReceiverTitle {
            get {
                return this.PublicReceiverTitleField;
            }
            set {
                this.PublicReceiverTitleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PublicReceiverVkn {
            get {
                return this.PublicReceiverVknField;
            }
            set {
                this.PublicReceiverVknField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RepresentativeParty", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class RepresentativeParty : object {
        
        /// <summary>
        /// Three independent strings; nothing checks InboxTag or TaxCode against any format, and
        /// null values are sent as nil elements.
        /// </summary>
        private string InboxTagField;
        
        private string NameField;
        
        private string TaxCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InboxTag {
            get {
                return this.InboxTagField;
            }
            set {
                this.InboxTagField = value;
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
        public string TaxCode {
            get {
                return this.TaxCodeField;
            }
            set {
                this.TaxCodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Tourist", Namespace="http://schemas.datacontract.org/2004/07/EInvoice.Service.Model")]
    public partial class Tourist : object {
        
        /// <summary>
        /// Bank details are strings, so leading zeros in account or branch numbers survive, where a
        /// numeric type would drop them.
        /// </summary>
        private string BankAccountNumberField;
        
        private string BankBranchNumberField;
        
        private string BankNameField;
        
        private string CityField;
        
        private string CountryField;
        
        /// <summary>
        /// Name sorts before NationalityCode ('m' precedes 't'), and SurName is written last of all
        /// the members.
        /// </summary>
        private string NameField;
        
        private string NationalityCodeField;
        
        /// <summary>
        /// Nullable, so a missing passport date stays null instead of becoming DateTime.MinValue.
        /// </summary>
        private System.Nullable<System.DateTime> PassportDateField;
        
        private string PassportNumberField;
        
        private string SurNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BankAccountNumber {
            get {
                return this.BankAccountNumberField;
            }
            set {
                this.BankAccountNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BankBranchNumber {
            get {
                return this.BankBranchNumberField;
            }
            set {
                this.BankBranchNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BankName {
            get {
                return this.BankNameField;
            }
            set {
                this.BankNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string City {
            get {
                return this.CityField;
            }
            set {
                this.CityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Country {
            get {
                return this.CountryField;
            }
            set {
                this.CountryField = value;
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
        public string NationalityCode {
            get {
                return this.NationalityCodeField;
            }
            set {
                this.NationalityCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> PassportDate {
            get {
                return this.PassportDateField;
            }
            set {
                this.PassportDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PassportNumber {
            get {
                return this.PassportNumberField;
            }
            set {
                this.PassportNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SurName {
            get {
                return this.SurNameField;
            }
            set {
                this.SurNameField = value;
            }
        }
    }
}

using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.SepaRequestToPay.ActivationRequest
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    [System.Xml.Serialization.XmlRootAttribute("Document", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07", IsNullable = false)]
    public partial class Document_EPC13320_V20_DS01 {

        private CreditorPaymentActivationRequestV07 cdtrPmtActvtnReqField;

        public CreditorPaymentActivationRequestV07 CdtrPmtActvtnReq {
            get {
                return this.cdtrPmtActvtnReqField;
            }
            set {
                this.cdtrPmtActvtnReqField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class CreditorPaymentActivationRequestV07 {

        private GroupHeader78 grpHdrField;

        private PaymentInstruction31[] pmtInfField;

        public GroupHeader78 GrpHdr {
            get {
                return this.grpHdrField;
            }
            set {
                this.grpHdrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PmtInf")]
        public PaymentInstruction31[] PmtInf {
            get {
                return this.pmtInfField;
            }
            set {
                this.pmtInfField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class GroupHeader78 {

        private string msgIdField;

        private System.DateTime creDtTmField;

        private string nbOfTxsField;

        private decimal ctrlSumField;

        private bool ctrlSumSpecifiedField;

        private PartyIdentification135 initgPtyField;

        public string MsgId {
            get {
                return this.msgIdField;
            }
            set {
                this.msgIdField = value;
            }
        }

        public System.DateTime CreDtTm {
            get {
                return this.creDtTmField;
            }
            set {
                this.creDtTmField = value;
            }
        }

        public string NbOfTxs {
            get {
                return this.nbOfTxsField;
            }
            set {
                this.nbOfTxsField = value;
            }
        }

        public decimal CtrlSum {
            get {
                return this.ctrlSumField;
            }
            set {
                this.ctrlSumField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CtrlSumSpecified {
            get {
                return this.ctrlSumSpecifiedField;
            }
            set {
                this.ctrlSumSpecifiedField = value;
            }
        }

        public PartyIdentification135 InitgPty {
            get {
                return this.initgPtyField;
            }
            set {
                this.initgPtyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class PaymentInstruction31 {

        private string pmtInfIdField;

        private PaymentMethod7Code pmtMtdField;

        private DateAndDateTime2Choice reqdExctnDtField;

        private DateAndDateTime2Choice xpryDtField;

        private PartyIdentification135 dbtrField;

        private CashAccount38 dbtrAcctField;

        private BranchAndFinancialInstitutionIdentification6 dbtrAgtField;

        private CreditTransferTransaction35[] cdtTrfTxField;

        public string PmtInfId {
            get {
                return this.pmtInfIdField;
            }
            set {
                this.pmtInfIdField = value;
            }
        }

        public PaymentMethod7Code PmtMtd {
            get {
                return this.pmtMtdField;
            }
            set {
                this.pmtMtdField = value;
            }
        }

        public DateAndDateTime2Choice ReqdExctnDt {
            get {
                return this.reqdExctnDtField;
            }
            set {
                this.reqdExctnDtField = value;
            }
        }

        public DateAndDateTime2Choice XpryDt {
            get {
                return this.xpryDtField;
            }
            set {
                this.xpryDtField = value;
            }
        }

        public PartyIdentification135 Dbtr {
            get {
                return this.dbtrField;
            }
            set {
                this.dbtrField = value;
            }
        }

        public CashAccount38 DbtrAcct {
            get {
                return this.dbtrAcctField;
            }
            set {
                this.dbtrAcctField = value;
            }
        }

        public BranchAndFinancialInstitutionIdentification6 DbtrAgt {
            get {
                return this.dbtrAgtField;
            }
            set {
                this.dbtrAgtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CdtTrfTx")]
        public CreditTransferTransaction35[] CdtTrfTx {
            get {
                return this.cdtTrfTxField;
            }
            set {
                this.cdtTrfTxField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public enum PaymentMethod7Code {

        TRF,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class CreditTransferTransaction35 {

        private PaymentIdentification6 pmtIdField;

        private PaymentTypeInformation26 pmtTpInfField;

        private PaymentCondition1 pmtCondField;

        private AmountType4Choice amtField;

        private ChargeBearerType1Code chrgBrField;

        private BranchAndFinancialInstitutionIdentification6 cdtrAgtField;

        private PartyIdentification135 cdtrField;

        private CashAccount38 cdtrAcctField;

        private InstructionForCreditorAgent1[] instrForCdtrAgtField;

        private RemittanceInformation16 rmtInfField;

        private Document12[] nclsdFileField;

        public PaymentIdentification6 PmtId {
            get {
                return this.pmtIdField;
            }
            set {
                this.pmtIdField = value;
            }
        }

        public PaymentTypeInformation26 PmtTpInf {
            get {
                return this.pmtTpInfField;
            }
            set {
                this.pmtTpInfField = value;
            }
        }

        public PaymentCondition1 PmtCond {
            get {
                return this.pmtCondField;
            }
            set {
                this.pmtCondField = value;
            }
        }

        public AmountType4Choice Amt {
            get {
                return this.amtField;
            }
            set {
                this.amtField = value;
            }
        }

        public ChargeBearerType1Code ChrgBr {
            get {
                return this.chrgBrField;
            }
            set {
                this.chrgBrField = value;
            }
        }

        public BranchAndFinancialInstitutionIdentification6 CdtrAgt {
            get {
                return this.cdtrAgtField;
            }
            set {
                this.cdtrAgtField = value;
            }
        }

        public PartyIdentification135 Cdtr {
            get {
                return this.cdtrField;
            }
            set {
                this.cdtrField = value;
            }
        }

        public CashAccount38 CdtrAcct {
            get {
                return this.cdtrAcctField;
            }
            set {
                this.cdtrAcctField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("InstrForCdtrAgt")]
        public InstructionForCreditorAgent1[] InstrForCdtrAgt {
            get {
                return this.instrForCdtrAgtField;
            }
            set {
                this.instrForCdtrAgtField = value;
            }
        }

        public RemittanceInformation16 RmtInf {
            get {
                return this.rmtInfField;
            }
            set {
                this.rmtInfField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NclsdFile")]
        public Document12[] NclsdFile {
            get {
                return this.nclsdFileField;
            }
            set {
                this.nclsdFileField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public enum ChargeBearerType1Code {

        SLEV,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class PaymentIdentification6 {

        private string endToEndIdField;

        public string EndToEndId {
            get {
                return this.endToEndIdField;
            }
            set {
                this.endToEndIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class PaymentCondition1 {

        private bool amtModAllwdField;

        private bool earlyPmtAllwdField;

        private bool grntedPmtReqdField;

        public bool AmtModAllwd {
            get {
                return this.amtModAllwdField;
            }
            set {
                this.amtModAllwdField = value;
            }
        }

        public bool EarlyPmtAllwd {
            get {
                return this.earlyPmtAllwdField;
            }
            set {
                this.earlyPmtAllwdField = value;
            }
        }

        public bool GrntedPmtReqd {
            get {
                return this.grntedPmtReqdField;
            }
            set {
                this.grntedPmtReqdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class LocalInstrument2Choice {

        private string itemField;

        private ItemChoiceType2 itemElementNameField;

        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Prtry", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType2 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07", IncludeInSchema = false)]
    public enum ItemChoiceType2 {

        Cd,

        Prtry,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class InstructionForCreditorAgent1 {

        private string instrInfField;

        public string InstrInf {
            get {
                return this.instrInfField;
            }
            set {
                this.instrInfField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class RemittanceInformation16 {

        private string[] ustrdField;

        private StructuredRemittanceInformation16[] strdField;

        [System.Xml.Serialization.XmlElementAttribute("Ustrd")]
        public string[] Ustrd {
            get {
                return this.ustrdField;
            }
            set {
                this.ustrdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Strd")]
        public StructuredRemittanceInformation16[] Strd {
            get {
                return this.strdField;
            }
            set {
                this.strdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class StructuredRemittanceInformation16 {

        private CreditorReferenceInformation2 cdtrRefInfField;

        public CreditorReferenceInformation2 CdtrRefInf {
            get {
                return this.cdtrRefInfField;
            }
            set {
                this.cdtrRefInfField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class CreditorReferenceInformation2 {

        private CreditorReferenceType2 tpField;

        private string refField;

        public CreditorReferenceType2 Tp {
            get {
                return this.tpField;
            }
            set {
                this.tpField = value;
            }
        }

        public string Ref {
            get {
                return this.refField;
            }
            set {
                this.refField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class CreditorReferenceType2 {

        private CreditorReferenceType1Choice cdOrPrtryField;

        public CreditorReferenceType1Choice CdOrPrtry {
            get {
                return this.cdOrPrtryField;
            }
            set {
                this.cdOrPrtryField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class CreditorReferenceType1Choice {

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(DocumentType3Code))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public enum DocumentType3Code {

        SCOR,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class Document12 {

        private DocumentType1Choice tpField;

        private string idField;

        private DateAndDateTime2Choice isseDtField;

        private string nmField;

        private DocumentFormat1Choice frmtField;

        private string nclsrField;

        public DocumentType1Choice Tp {
            get {
                return this.tpField;
            }
            set {
                this.tpField = value;
            }
        }

        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public DateAndDateTime2Choice IsseDt {
            get {
                return this.isseDtField;
            }
            set {
                this.isseDtField = value;
            }
        }

        public string Nm {
            get {
                return this.nmField;
            }
            set {
                this.nmField = value;
            }
        }

        public DocumentFormat1Choice Frmt {
            get {
                return this.frmtField;
            }
            set {
                this.frmtField = value;
            }
        }

        public string Nclsr {
            get {
                return this.nclsrField;
            }
            set {
                this.nclsrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class DocumentType1Choice {

        private string itemField;

        [System.Xml.Serialization.XmlElementAttribute("Cd")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class DocumentFormat1Choice {

        private string itemField;

        [System.Xml.Serialization.XmlElementAttribute("Cd")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class DateAndDateTime2Choice {

        private System.DateTime itemField;

        private ItemChoiceType4 itemElementNameField;

        [System.Xml.Serialization.XmlElementAttribute("DtTm", typeof(System.DateTime))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public System.DateTime Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType4 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07", IncludeInSchema = false)]
    public enum ItemChoiceType4 {

        [System.Xml.Serialization.XmlEnumAttribute("DtTm")]
        DateTime,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class PartyIdentification135 {

        private string nmField;

        private Party38Choice idField;

        public string Nm {
            get {
                return this.nmField;
            }
            set {
                this.nmField = value;
            }
        }

        public Party38Choice Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class Party38Choice {

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("OrgId", typeof(OrganisationIdentification29))]
        [System.Xml.Serialization.XmlElementAttribute("PrvtId", typeof(PersonIdentification13))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class OrganisationIdentification29 {

        private GenericOrganisationIdentification1[] othrField;

        [System.Xml.Serialization.XmlElementAttribute("Othr")]
        public GenericOrganisationIdentification1[] Othr {
            get {
                return this.othrField;
            }
            set {
                this.othrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class GenericOrganisationIdentification1 {

        private string idField;

        private OrganisationIdentificationSchemeName1Choice schmeNmField;

        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public OrganisationIdentificationSchemeName1Choice SchmeNm {
            get {
                return this.schmeNmField;
            }
            set {
                this.schmeNmField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class OrganisationIdentificationSchemeName1Choice {

        private string itemField;

        private ItemChoiceType itemElementNameField;

        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07", IncludeInSchema = false)]
    public enum ItemChoiceType {

        Cd,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class PersonIdentification13 {

        private GenericPersonIdentification1[] othrField;

        [System.Xml.Serialization.XmlElementAttribute("Othr")]
        public GenericPersonIdentification1[] Othr {
            get {
                return this.othrField;
            }
            set {
                this.othrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class GenericPersonIdentification1 {

        private string idField;

        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class CashAccount38 {

        private AccountIdentification4Choice idField;

        public AccountIdentification4Choice Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class AccountIdentification4Choice {

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("IBAN", typeof(string))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class BranchAndFinancialInstitutionIdentification6 {

        private FinancialInstitutionIdentification18 finInstnIdField;

        public FinancialInstitutionIdentification18 FinInstnId {
            get {
                return this.finInstnIdField;
            }
            set {
                this.finInstnIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class FinancialInstitutionIdentification18 {

        private string bICFIField;

        public string BICFI {
            get {
                return this.bICFIField;
            }
            set {
                this.bICFIField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class AmountType4Choice {

        private ActiveOrHistoricCurrencyAndAmount itemField;

        [System.Xml.Serialization.XmlElementAttribute("InstdAmt")]
        public ActiveOrHistoricCurrencyAndAmount Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class ActiveOrHistoricCurrencyAndAmount {

        private string ccyField;

        private decimal valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ccy {
            get {
                return this.ccyField;
            }
            set {
                this.ccyField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class PaymentTypeInformation26 {

        private ServiceLevel8Choice[] svcLvlField;

        private LocalInstrument2Choice lclInstrmField;

        [System.Xml.Serialization.XmlElementAttribute("SvcLvl")]
        public ServiceLevel8Choice[] SvcLvl {
            get {
                return this.svcLvlField;
            }
            set {
                this.svcLvlField = value;
            }
        }

        public LocalInstrument2Choice LclInstrm {
            get {
                return this.lclInstrmField;
            }
            set {
                this.lclInstrmField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.013.001.07")]
    public partial class ServiceLevel8Choice {

        private string itemField;

        [System.Xml.Serialization.XmlElementAttribute("Cd")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}

using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.SepaRequestToPay.StatusReport
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    [System.Xml.Serialization.XmlRootAttribute("Document", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07", IsNullable = false)]
    public partial class Document_EPC13320_V20_GBIC4 {

        private CreditorPaymentActivationRequestStatusReportV07 cdtrPmtActvtnReqStsRptField;

        public CreditorPaymentActivationRequestStatusReportV07 CdtrPmtActvtnReqStsRpt {
            get {
                return this.cdtrPmtActvtnReqStsRptField;
            }
            set {
                this.cdtrPmtActvtnReqStsRptField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class CreditorPaymentActivationRequestStatusReportV07 {

        private GroupHeader87 grpHdrField;

        private OriginalGroupInformation30 orgnlGrpInfAndStsField;

        private OriginalPaymentInstruction31[] orgnlPmtInfAndStsField;

        public GroupHeader87 GrpHdr {
            get {
                return this.grpHdrField;
            }
            set {
                this.grpHdrField = value;
            }
        }

        public OriginalGroupInformation30 OrgnlGrpInfAndSts {
            get {
                return this.orgnlGrpInfAndStsField;
            }
            set {
                this.orgnlGrpInfAndStsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("OrgnlPmtInfAndSts")]
        public OriginalPaymentInstruction31[] OrgnlPmtInfAndSts {
            get {
                return this.orgnlPmtInfAndStsField;
            }
            set {
                this.orgnlPmtInfAndStsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class GroupHeader87 {

        private string msgIdField;

        private System.DateTime creDtTmField;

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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class OriginalGroupInformation30 {

        private string orgnlMsgIdField;

        private string orgnlMsgNmIdField;

        private System.DateTime orgnlCreDtTmField;

        public string OrgnlMsgId {
            get {
                return this.orgnlMsgIdField;
            }
            set {
                this.orgnlMsgIdField = value;
            }
        }

        public string OrgnlMsgNmId {
            get {
                return this.orgnlMsgNmIdField;
            }
            set {
                this.orgnlMsgNmIdField = value;
            }
        }

        public System.DateTime OrgnlCreDtTm {
            get {
                return this.orgnlCreDtTmField;
            }
            set {
                this.orgnlCreDtTmField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class OriginalPaymentInstruction31 {

        private string orgnlPmtInfIdField;

        private PaymentTransaction104[] txInfAndStsField;

        public string OrgnlPmtInfId {
            get {
                return this.orgnlPmtInfIdField;
            }
            set {
                this.orgnlPmtInfIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TxInfAndSts")]
        public PaymentTransaction104[] TxInfAndSts {
            get {
                return this.txInfAndStsField;
            }
            set {
                this.txInfAndStsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class PaymentTransaction104 {

        private string orgnlEndToEndIdField;

        private string txStsField;

        private StatusReasonInformation12[] stsRsnInfField;

        private PaymentConditionStatus1 pmtCondStsField;

        private System.DateTime dbtrDcsnDtTmField;

        private bool dbtrDcsnDtTmSpecifiedField;

        private System.DateTime accptncDtTmField;

        private bool accptncDtTmSpecifiedField;

        private OriginalTransactionReference29 orgnlTxRefField;

        public string OrgnlEndToEndId {
            get {
                return this.orgnlEndToEndIdField;
            }
            set {
                this.orgnlEndToEndIdField = value;
            }
        }

        public string TxSts {
            get {
                return this.txStsField;
            }
            set {
                this.txStsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("StsRsnInf")]
        public StatusReasonInformation12[] StsRsnInf {
            get {
                return this.stsRsnInfField;
            }
            set {
                this.stsRsnInfField = value;
            }
        }

        public PaymentConditionStatus1 PmtCondSts {
            get {
                return this.pmtCondStsField;
            }
            set {
                this.pmtCondStsField = value;
            }
        }

        public System.DateTime DbtrDcsnDtTm {
            get {
                return this.dbtrDcsnDtTmField;
            }
            set {
                this.dbtrDcsnDtTmField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DbtrDcsnDtTmSpecified {
            get {
                return this.dbtrDcsnDtTmSpecifiedField;
            }
            set {
                this.dbtrDcsnDtTmSpecifiedField = value;
            }
        }

        public System.DateTime AccptncDtTm {
            get {
                return this.accptncDtTmField;
            }
            set {
                this.accptncDtTmField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccptncDtTmSpecified {
            get {
                return this.accptncDtTmSpecifiedField;
            }
            set {
                this.accptncDtTmSpecifiedField = value;
            }
        }

        public OriginalTransactionReference29 OrgnlTxRef {
            get {
                return this.orgnlTxRefField;
            }
            set {
                this.orgnlTxRefField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class StatusReasonInformation12 {

        private PartyIdentification135 orgtrField;

        private StatusReason6Choice rsnField;

        public PartyIdentification135 Orgtr {
            get {
                return this.orgtrField;
            }
            set {
                this.orgtrField = value;
            }
        }

        public StatusReason6Choice Rsn {
            get {
                return this.rsnField;
            }
            set {
                this.rsnField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class StatusReason6Choice {

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(ExternalStatusReason1Code_EPC13320_V20_GBIC4))]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public enum ExternalStatusReason1Code_EPC13320_V20_GBIC4 {

        AM04,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class PaymentConditionStatus1 {

        private ActiveCurrencyAndAmount accptdAmtField;

        private bool grntedPmtField;

        private bool earlyPmtField;

        public ActiveCurrencyAndAmount AccptdAmt {
            get {
                return this.accptdAmtField;
            }
            set {
                this.accptdAmtField = value;
            }
        }

        public bool GrntedPmt {
            get {
                return this.grntedPmtField;
            }
            set {
                this.grntedPmtField = value;
            }
        }

        public bool EarlyPmt {
            get {
                return this.earlyPmtField;
            }
            set {
                this.earlyPmtField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class ActiveCurrencyAndAmount {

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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class OriginalTransactionReference29 {

        private AmountType4Choice amtField;

        private DateAndDateTime2Choice reqdExctnDtField;

        private DateAndDateTime2Choice xpryDtField;

        private PaymentTypeInformation26 pmtTpInfField;

        private RemittanceInformation16 rmtInfField;

        private CashAccount38 dbtrAcctField;

        private BranchAndFinancialInstitutionIdentification6 dbtrAgtField;

        private BranchAndFinancialInstitutionIdentification6 cdtrAgtField;

        private PartyIdentification135 cdtrField;

        private CashAccount38 cdtrAcctField;

        public AmountType4Choice Amt {
            get {
                return this.amtField;
            }
            set {
                this.amtField = value;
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

        public PaymentTypeInformation26 PmtTpInf {
            get {
                return this.pmtTpInfField;
            }
            set {
                this.pmtTpInfField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class LocalInstrument2Choice {

        private string itemField;

        private ItemChoiceType4 itemElementNameField;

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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07", IncludeInSchema = false)]
    public enum ItemChoiceType4 {

        Cd,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class RemittanceInformation16 {

        private string[] ustrdField;

        [System.Xml.Serialization.XmlElementAttribute("Ustrd")]
        public string[] Ustrd {
            get {
                return this.ustrdField;
            }
            set {
                this.ustrdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class DateAndDateTime2Choice {

        private System.DateTime itemField;

        private ItemChoiceType3 itemElementNameField;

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
        public ItemChoiceType3 ItemElementName {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07", IncludeInSchema = false)]
    public enum ItemChoiceType3 {

        DtTm,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07", IncludeInSchema = false)]
    public enum ItemChoiceType {

        Cd,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class GenericPersonIdentification1 {

        private string idField;

        private PersonIdentificationSchemeName1Choice schmeNmField;

        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public PersonIdentificationSchemeName1Choice SchmeNm {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
    public partial class PersonIdentificationSchemeName1Choice {

        private string itemField;

        private ItemChoiceType1 itemElementNameField;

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
        public ItemChoiceType1 ItemElementName {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07", IncludeInSchema = false)]
    public enum ItemChoiceType1 {

        Cd,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.014.001.07")]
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

using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.VerificationOfPayee
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10", IsNullable = false)]
    public partial class Document {

        private CustomerPaymentStatusReportV10 cstmrPmtStsRptField;

        public CustomerPaymentStatusReportV10 CstmrPmtStsRpt {
            get {
                return this.cstmrPmtStsRptField;
            }
            set {
                this.cstmrPmtStsRptField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class CustomerPaymentStatusReportV10 {

        private OriginalGroupHeader17 orgnlGrpInfAndStsField;

        private OriginalPaymentInstruction32[] orgnlPmtInfAndStsField;

        public OriginalGroupHeader17 OrgnlGrpInfAndSts {
            get {
                return this.orgnlGrpInfAndStsField;
            }
            set {
                this.orgnlGrpInfAndStsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("OrgnlPmtInfAndSts")]
        public OriginalPaymentInstruction32[] OrgnlPmtInfAndSts {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class OriginalGroupHeader17 {

        private string orgnlMsgIdField;

        private string orgnlNbOfTxsField;

        private decimal orgnlCtrlSumField;

        private StatusReasonInformation12[] stsRsnInfField;

        public string OrgnlMsgId {
            get {
                return this.orgnlMsgIdField;
            }
            set {
                this.orgnlMsgIdField = value;
            }
        }

        public string OrgnlNbOfTxs {
            get {
                return this.orgnlNbOfTxsField;
            }
            set {
                this.orgnlNbOfTxsField = value;
            }
        }

        public decimal OrgnlCtrlSum {
            get {
                return this.orgnlCtrlSumField;
            }
            set {
                this.orgnlCtrlSumField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class StatusReasonInformation12 {

        private StatusReason6Choice rsnField;

        private string[] addtlInfField;

        public StatusReason6Choice Rsn {
            get {
                return this.rsnField;
            }
            set {
                this.rsnField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("AddtlInf")]
        public string[] AddtlInf {
            get {
                return this.addtlInfField;
            }
            set {
                this.addtlInfField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class StatusReason6Choice {

        private string itemField;

        private ItemChoiceType itemElementNameField;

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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10", IncludeInSchema = false)]
    public enum ItemChoiceType {

        Cd,

        Prtry,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class OriginalPaymentInstruction32 {

        private NumberOfTransactionsPerStatus5[] nbOfTxsPerStsField;

        private PaymentTransaction105[] txInfAndStsField;

        [System.Xml.Serialization.XmlElementAttribute("NbOfTxsPerSts")]
        public NumberOfTransactionsPerStatus5[] NbOfTxsPerSts {
            get {
                return this.nbOfTxsPerStsField;
            }
            set {
                this.nbOfTxsPerStsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TxInfAndSts")]
        public PaymentTransaction105[] TxInfAndSts {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class NumberOfTransactionsPerStatus5 {

        private string dtldNbOfTxsField;

        private string dtldStsField;

        public string DtldNbOfTxs {
            get {
                return this.dtldNbOfTxsField;
            }
            set {
                this.dtldNbOfTxsField = value;
            }
        }

        public string DtldSts {
            get {
                return this.dtldStsField;
            }
            set {
                this.dtldStsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class PaymentTransaction105 {

        private string orgnlEndToEndIdField;

        private string txStsField;

        private StatusReasonInformation12[] stsRsnInfField;

        private OriginalTransactionReference28 orgnlTxRefField;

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

        public OriginalTransactionReference28 OrgnlTxRef {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class OriginalTransactionReference28 {

        private Party40Choice cdtrField;

        private CashAccount38 cdtrAcctField;

        public Party40Choice Cdtr {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class Party40Choice {

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("Agt", typeof(BranchAndFinancialInstitutionIdentification6))]
        [System.Xml.Serialization.XmlElementAttribute("Pty", typeof(PartyIdentification135))]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class PartyIdentification135 {

        private string nmField;

        public string Nm {
            get {
                return this.nmField;
            }
            set {
                this.nmField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class GenericAccountIdentification1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class GenericIdentification30 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class Frequency36Choice {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class MandateSetupReason1Choice {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class EquivalentAmount2 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class ActiveOrHistoricCurrencyAndAmount {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class FinancialInstitutionIdentification18 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class PostalAddress24 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public enum AddressType2Code {
    }
}

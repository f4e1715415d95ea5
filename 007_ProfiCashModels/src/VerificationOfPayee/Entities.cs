namespace ProfiCash.Models.VerificationOfPayee {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class AccountIdentification4Choice {
        
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IBAN", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Othr", typeof(GenericAccountIdentification1))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class AddressType3Choice {
        
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(AddressType2Code))]
        [System.Xml.Serialization.XmlElementAttribute("Prtry", typeof(GenericIdentification30))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class AmendmentInformationDetails13 {
        
        private string orgnlMndtIdField;
        
        private PartyIdentification135 orgnlCdtrSchmeIdField;
        
        private BranchAndFinancialInstitutionIdentification6 orgnlCdtrAgtField;
        
        private CashAccount38 orgnlCdtrAgtAcctField;
        
        private PartyIdentification135 orgnlDbtrField;
        
        private CashAccount38 orgnlDbtrAcctField;
        
        private BranchAndFinancialInstitutionIdentification6 orgnlDbtrAgtField;
        
        private CashAccount38 orgnlDbtrAgtAcctField;
        
        private System.DateTime orgnlFnlColltnDtField;
        
        private bool orgnlFnlColltnDtFieldSpecified;
        
        private Frequency36Choice orgnlFrqcyField;
        
        private MandateSetupReason1Choice orgnlRsnField;
        
        private string orgnlTrckgDaysField;
        
        /// <remarks/>
        public string OrgnlMndtId {
            get {
                return this.orgnlMndtIdField;
            }
            set {
                this.orgnlMndtIdField = value;
            }
        }
        
        /// <remarks/>
        public PartyIdentification135 OrgnlCdtrSchmeId {
            get {
                return this.orgnlCdtrSchmeIdField;
            }
            set {
                this.orgnlCdtrSchmeIdField = value;
            }
        }
        
        /// <remarks/>
        public BranchAndFinancialInstitutionIdentification6 OrgnlCdtrAgt {
            get {
                return this.orgnlCdtrAgtField;
            }
            set {
                this.orgnlCdtrAgtField = value;
            }
        }
        
        /// <remarks/>
        public CashAccount38 OrgnlCdtrAgtAcct {
            get {
                return this.orgnlCdtrAgtAcctField;
            }
            set {
                this.orgnlCdtrAgtAcctField = value;
            }
        }
        
        /// <remarks/>
        public PartyIdentification135 OrgnlDbtr {
            get {
                return this.orgnlDbtrField;
            }
            set {
                this.orgnlDbtrField = value;
            }
        }
        
        /// <remarks/>
        public CashAccount38 OrgnlDbtrAcct {
            get {
                return this.orgnlDbtrAcctField;
            }
            set {
                this.orgnlDbtrAcctField = value;
            }
        }
        
        /// <remarks/>
        public BranchAndFinancialInstitutionIdentification6 OrgnlDbtrAgt {
            get {
                return this.orgnlDbtrAgtField;
            }
            set {
                this.orgnlDbtrAgtField = value;
            }
        }
        
        /// <remarks/>
        public CashAccount38 OrgnlDbtrAgtAcct {
            get {
                return this.orgnlDbtrAgtAcctField;
            }
            set {
                this.orgnlDbtrAgtAcctField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime OrgnlFnlColltnDt {
            get {
                return this.orgnlFnlColltnDtField;
            }
            set {
                this.orgnlFnlColltnDtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrgnlFnlColltnDtSpecified {
            get {
                return this.orgnlFnlColltnDtFieldSpecified;
            }
            set {
                this.orgnlFnlColltnDtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public Frequency36Choice OrgnlFrqcy {
            get {
                return this.orgnlFrqcyField;
            }
            set {
                this.orgnlFrqcyField = value;
            }
        }
        
        /// <remarks/>
        public MandateSetupReason1Choice OrgnlRsn {
            get {
                return this.orgnlRsnField;
            }
            set {
                this.orgnlRsnField = value;
            }
        }
        
        /// <remarks/>
        public string OrgnlTrckgDays {
            get {
                return this.orgnlTrckgDaysField;
            }
            set {
                this.orgnlTrckgDaysField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class AmountType4Choice {
        
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EqvtAmt", typeof(EquivalentAmount2))]
        [System.Xml.Serialization.XmlElementAttribute("InstdAmt", typeof(ActiveOrHistoricCurrencyAndAmount))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class BranchAndFinancialInstitutionIdentification6 {
        
        private FinancialInstitutionIdentification18 finInstnIdField;
        
        private BranchData3 brnchIdField;
        
        /// <remarks/>
        public FinancialInstitutionIdentification18 FinInstnId {
            get {
                return this.finInstnIdField;
            }
            set {
                this.finInstnIdField = value;
            }
        }
        
        /// <remarks/>
        public BranchData3 BrnchId {
            get {
                return this.brnchIdField;
            }
            set {
                this.brnchIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class BranchData3 {
        
        private string idField;
        
        private string lEIField;
        
        private string nmField;
        
        private PostalAddress24 pstlAdrField;
        
        /// <remarks/>
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string LEI {
            get {
                return this.lEIField;
            }
            set {
                this.lEIField = value;
            }
        }
        
        /// <remarks/>
        public string Nm {
            get {
                return this.nmField;
            }
            set {
                this.nmField = value;
            }
        }
        
        /// <remarks/>
        public PostalAddress24 PstlAdr {
            get {
                return this.pstlAdrField;
            }
            set {
                this.pstlAdrField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class Charges7 {
        
        private ActiveOrHistoricCurrencyAndAmount amtField;
        
        private BranchAndFinancialInstitutionIdentification6 agtField;
        
        /// <remarks/>
        public ActiveOrHistoricCurrencyAndAmount Amt {
            get {
                return this.amtField;
            }
            set {
                this.amtField = value;
            }
        }
        
        /// <remarks/>
        public BranchAndFinancialInstitutionIdentification6 Agt {
            get {
                return this.agtField;
            }
            set {
                this.agtField = value;
            }
        }
    }
}

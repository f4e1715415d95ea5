using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.ExternalSectorReport
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class meldepflichtiger {

        private string mELDENUMMERField;

        private string[] itemsField;

        private ItemsChoiceType[] itemsElementNameField;

        private string oRTField;

        private string pLZField;

        public string MELDENUMMER {
            get {
                return this.mELDENUMMERField;
            }
            set {
                this.mELDENUMMERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NAME1", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        public string ORT {
            get {
                return this.oRTField;
            }
            set {
                this.oRTField = value;
            }
        }

        public string PLZ {
            get {
                return this.pLZField;
            }
            set {
                this.pLZField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class einreicher {

        private string mELDENUMMERField;

        private string[] itemsField;

        private ItemsChoiceType1[] itemsElementNameField;

        private string[] items1Field;

        private Items1ChoiceType[] items1ElementNameField;

        public string MELDENUMMER {
            get {
                return this.mELDENUMMERField;
            }
            set {
                this.mELDENUMMERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NAME1", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType1[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("LAND", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ORT", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("POSTLEITZAHL", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("POSTLEITZAHL-AUSLAND", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("Items1ElementName")]
        public string[] Items1 {
            get {
                return this.items1Field;
            }
            set {
                this.items1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Items1ElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Items1ChoiceType[] Items1ElementName {
            get {
                return this.items1ElementNameField;
            }
            set {
                this.items1ElementNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class ansprechpartner {

        private string nUTZERKENNUNGField;

        private string aNREDEField;

        private string nACHNAMEField;

        private string vORNAMEField;

        private string eMAILField;

        private string tELEFONField;

        public string NUTZERKENNUNG {
            get {
                return this.nUTZERKENNUNGField;
            }
            set {
                this.nUTZERKENNUNGField = value;
            }
        }

        public string ANREDE {
            get {
                return this.aNREDEField;
            }
            set {
                this.aNREDEField = value;
            }
        }

        public string NACHNAME {
            get {
                return this.nACHNAMEField;
            }
            set {
                this.nACHNAMEField = value;
            }
        }

        public string VORNAME {
            get {
                return this.vORNAMEField;
            }
            set {
                this.vORNAMEField = value;
            }
        }

        public string EMAIL {
            get {
                return this.eMAILField;
            }
            set {
                this.eMAILField = value;
            }
        }

        public string TELEFON {
            get {
                return this.tELEFONField;
            }
            set {
                this.tELEFONField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1", IncludeInSchema = false)]
    public enum ItemsChoiceType {

        NAME1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1", IncludeInSchema = false)]
    public enum ItemsChoiceType1 {

        NAME1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1", IncludeInSchema = false)]
    public enum Items1ChoiceType {

        LAND,

        ORT,

        POSTLEITZAHL,

        [System.Xml.Serialization.XmlEnumAttribute("POSTLEITZAHL-AUSLAND")]
        POSTLEITZAHLAUSLAND,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class fehlanzeige {
    }
}

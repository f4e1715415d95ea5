using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.ExternalSectorReport
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "zabil-c3-meldung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3")]
    [System.Xml.Serialization.XmlRootAttribute("AWV-MELDUNG-ZABILC3", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3", IsNullable = false)]
    public partial class zabilc3meldung {

        private string iDField;

        private string vORGAENGERIDField;

        private System.DateTime zEITSTEMPELField;

        private string mELDEMONATField;

        private meldepflichtiger3 mELDEPFLICHTIGERField;

        private einreicher3 eINREICHERField;

        private ansprechpartner3 eINREICHERPERSONField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("VORGAENGER-ID", DataType = "token")]
        public string VORGAENGERID {
            get {
                return this.vORGAENGERIDField;
            }
            set {
                this.vORGAENGERIDField = value;
            }
        }

        public System.DateTime ZEITSTEMPEL {
            get {
                return this.zEITSTEMPELField;
            }
            set {
                this.zEITSTEMPELField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "gYearMonth")]
        public string MELDEMONAT {
            get {
                return this.mELDEMONATField;
            }
            set {
                this.mELDEMONATField = value;
            }
        }

        public meldepflichtiger3 MELDEPFLICHTIGER {
            get {
                return this.mELDEPFLICHTIGERField;
            }
            set {
                this.mELDEPFLICHTIGERField = value;
            }
        }

        public einreicher3 EINREICHER {
            get {
                return this.eINREICHERField;
            }
            set {
                this.eINREICHERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("EINREICHER-PERSON")]
        public ansprechpartner3 EINREICHERPERSON {
            get {
                return this.eINREICHERPERSONField;
            }
            set {
                this.eINREICHERPERSONField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3")]
    public partial class meldepflichtiger3 {

        private string mELDENUMMERField;

        private string[] itemsField;

        private ItemsChoiceType3[] itemsElementNameField;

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
        public ItemsChoiceType3[] ItemsElementName {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3")]
    public partial class einreicher3 {

        private string mELDENUMMERField;

        private string[] itemsField;

        private ItemsChoiceType3_1[] itemsElementNameField;

        private string[] items1Field;

        private Items1ChoiceType3[] items1ElementNameField;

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
        public ItemsChoiceType3_1[] ItemsElementName {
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
        public Items1ChoiceType3[] Items1ElementName {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3")]
    public partial class ansprechpartner3 {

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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3", IncludeInSchema = false)]
    public enum ItemsChoiceType3 {

        NAME1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3", IncludeInSchema = false)]
    public enum ItemsChoiceType3_1 {

        NAME1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3", IncludeInSchema = false)]
    public enum Items1ChoiceType3 {

        LAND,

        ORT,

        POSTLEITZAHL,

        [System.Xml.Serialization.XmlEnumAttribute("POSTLEITZAHL-AUSLAND")]
        POSTLEITZAHLAUSLAND,
    }
}
